namespace GarlaBex
{
    partial class WiredDistributionNetwork
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WiredDistributionNetwork));
            this.label1 = new System.Windows.Forms.Label();
            this.txtWiFiname = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtWifipassword = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cmbSerialPort = new System.Windows.Forms.ComboBox();
            this.btnDistributionNetwork = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.txtDvIp = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.panel5 = new System.Windows.Forms.Panel();
            this.lblTipMsg = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel7 = new System.Windows.Forms.Panel();
            this.radioUDP = new System.Windows.Forms.RadioButton();
            this.radioTCP = new System.Windows.Forms.RadioButton();
            this.panel6 = new System.Windows.Forms.Panel();
            this.radioCustomServer = new System.Windows.Forms.RadioButton();
            this.radioCurHostComputer = new System.Windows.Forms.RadioButton();
            this.radioWitServer = new System.Windows.Forms.RadioButton();
            this.label9 = new System.Windows.Forms.Label();
            this.panel4 = new System.Windows.Forms.Panel();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.txtPort = new System.Windows.Forms.TextBox();
            this.txtIPAddress = new System.Windows.Forms.TextBox();
            this.lblProtocol = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label5 = new System.Windows.Forms.Label();
            this.btnPCIPSetUp = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnMagneticFieldCalibration = new System.Windows.Forms.Button();
            this.btnAccrualCalibration = new System.Windows.Forms.Button();
            this.cmbReturnFrequency = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.timerReadData = new System.Windows.Forms.Timer(this.components);
            this.groupBox2.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel7.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // txtWiFiname
            // 
            resources.ApplyResources(this.txtWiFiname, "txtWiFiname");
            this.txtWiFiname.Name = "txtWiFiname";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // txtWifipassword
            // 
            resources.ApplyResources(this.txtWifipassword, "txtWifipassword");
            this.txtWifipassword.Name = "txtWifipassword";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // cmbSerialPort
            // 
            this.cmbSerialPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSerialPort.FormattingEnabled = true;
            resources.ApplyResources(this.cmbSerialPort, "cmbSerialPort");
            this.cmbSerialPort.Name = "cmbSerialPort";
            this.cmbSerialPort.SelectedIndexChanged += new System.EventHandler(this.cmbSerialport_SelectedIndexChanged);
            this.cmbSerialPort.Click += new System.EventHandler(this.cmbSerialPort_Click);
            // 
            // btnDistributionNetwork
            // 
            resources.ApplyResources(this.btnDistributionNetwork, "btnDistributionNetwork");
            this.btnDistributionNetwork.Name = "btnDistributionNetwork";
            this.btnDistributionNetwork.UseVisualStyleBackColor = true;
            this.btnDistributionNetwork.Click += new System.EventHandler(this.btnDistributionNetwork_Click);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // txtDvIp
            // 
            resources.ApplyResources(this.txtDvIp, "txtDvIp");
            this.txtDvIp.Name = "txtDvIp";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.panel5);
            this.groupBox2.Controls.Add(this.btnDistributionNetwork);
            this.groupBox2.Controls.Add(this.panel3);
            this.groupBox2.Controls.Add(this.panel2);
            this.groupBox2.Controls.Add(this.panel1);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.lblTipMsg);
            resources.ApplyResources(this.panel5, "panel5");
            this.panel5.Name = "panel5";
            // 
            // lblTipMsg
            // 
            this.lblTipMsg.BackColor = System.Drawing.Color.LightSkyBlue;
            resources.ApplyResources(this.lblTipMsg, "lblTipMsg");
            this.lblTipMsg.Name = "lblTipMsg";
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.White;
            this.panel3.Controls.Add(this.panel7);
            this.panel3.Controls.Add(this.panel6);
            this.panel3.Controls.Add(this.label9);
            this.panel3.Controls.Add(this.panel4);
            this.panel3.Controls.Add(this.lblProtocol);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // panel7
            // 
            this.panel7.Controls.Add(this.radioUDP);
            this.panel7.Controls.Add(this.radioTCP);
            resources.ApplyResources(this.panel7, "panel7");
            this.panel7.Name = "panel7";
            // 
            // radioUDP
            // 
            resources.ApplyResources(this.radioUDP, "radioUDP");
            this.radioUDP.Name = "radioUDP";
            this.radioUDP.UseVisualStyleBackColor = true;
            this.radioUDP.CheckedChanged += new System.EventHandler(this.radioUDP_CheckedChanged);
            // 
            // radioTCP
            // 
            resources.ApplyResources(this.radioTCP, "radioTCP");
            this.radioTCP.Checked = true;
            this.radioTCP.Name = "radioTCP";
            this.radioTCP.TabStop = true;
            this.radioTCP.UseVisualStyleBackColor = true;
            this.radioTCP.CheckedChanged += new System.EventHandler(this.radioTCP_CheckedChanged);
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.radioCustomServer);
            this.panel6.Controls.Add(this.radioCurHostComputer);
            this.panel6.Controls.Add(this.radioWitServer);
            resources.ApplyResources(this.panel6, "panel6");
            this.panel6.Name = "panel6";
            // 
            // radioCustomServer
            // 
            resources.ApplyResources(this.radioCustomServer, "radioCustomServer");
            this.radioCustomServer.Name = "radioCustomServer";
            this.radioCustomServer.UseVisualStyleBackColor = true;
            this.radioCustomServer.CheckedChanged += new System.EventHandler(this.radioCustomServer_CheckedChanged);
            // 
            // radioCurHostComputer
            // 
            resources.ApplyResources(this.radioCurHostComputer, "radioCurHostComputer");
            this.radioCurHostComputer.Name = "radioCurHostComputer";
            this.radioCurHostComputer.UseVisualStyleBackColor = true;
            this.radioCurHostComputer.CheckedChanged += new System.EventHandler(this.radioCurHostComputer_CheckedChanged);
            // 
            // radioWitServer
            // 
            resources.ApplyResources(this.radioWitServer, "radioWitServer");
            this.radioWitServer.Checked = true;
            this.radioWitServer.Name = "radioWitServer";
            this.radioWitServer.TabStop = true;
            this.radioWitServer.UseVisualStyleBackColor = true;
            this.radioWitServer.CheckedChanged += new System.EventHandler(this.radioWitServer_CheckedChanged);
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.label6);
            this.panel4.Controls.Add(this.label7);
            this.panel4.Controls.Add(this.txtPort);
            this.panel4.Controls.Add(this.txtIPAddress);
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.Name = "panel4";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // txtPort
            // 
            resources.ApplyResources(this.txtPort, "txtPort");
            this.txtPort.Name = "txtPort";
            this.txtPort.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtPort_KeyPress);
            // 
            // txtIPAddress
            // 
            resources.ApplyResources(this.txtIPAddress, "txtIPAddress");
            this.txtIPAddress.Name = "txtIPAddress";
            // 
            // lblProtocol
            // 
            resources.ApplyResources(this.lblProtocol, "lblProtocol");
            this.lblProtocol.Name = "lblProtocol";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.txtWifipassword);
            this.panel2.Controls.Add(this.txtWiFiname);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.label1);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.cmbSerialPort);
            this.panel1.Controls.Add(this.label3);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label5);
            this.groupBox3.Controls.Add(this.btnPCIPSetUp);
            this.groupBox3.Controls.Add(this.txtDvIp);
            this.groupBox3.Controls.Add(this.label4);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.ForeColor = System.Drawing.Color.Gray;
            this.label5.Name = "label5";
            // 
            // btnPCIPSetUp
            // 
            resources.ApplyResources(this.btnPCIPSetUp, "btnPCIPSetUp");
            this.btnPCIPSetUp.Name = "btnPCIPSetUp";
            this.btnPCIPSetUp.UseVisualStyleBackColor = true;
            this.btnPCIPSetUp.Click += new System.EventHandler(this.btnPCIPSetUp_Click);
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnMagneticFieldCalibration);
            this.groupBox1.Controls.Add(this.btnAccrualCalibration);
            this.groupBox1.Controls.Add(this.cmbReturnFrequency);
            this.groupBox1.Controls.Add(this.label10);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // btnMagneticFieldCalibration
            // 
            resources.ApplyResources(this.btnMagneticFieldCalibration, "btnMagneticFieldCalibration");
            this.btnMagneticFieldCalibration.Name = "btnMagneticFieldCalibration";
            this.btnMagneticFieldCalibration.UseVisualStyleBackColor = true;
            this.btnMagneticFieldCalibration.Click += new System.EventHandler(this.btnMagneticFieldCalibration_Click);
            // 
            // btnAccrualCalibration
            // 
            resources.ApplyResources(this.btnAccrualCalibration, "btnAccrualCalibration");
            this.btnAccrualCalibration.Name = "btnAccrualCalibration";
            this.btnAccrualCalibration.UseVisualStyleBackColor = true;
            this.btnAccrualCalibration.Click += new System.EventHandler(this.btnAccrualCalibration_Click);
            // 
            // cmbReturnFrequency
            // 
            this.cmbReturnFrequency.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbReturnFrequency.FormattingEnabled = true;
            resources.ApplyResources(this.cmbReturnFrequency, "cmbReturnFrequency");
            this.cmbReturnFrequency.Name = "cmbReturnFrequency";
            this.cmbReturnFrequency.SelectedIndexChanged += new System.EventHandler(this.cmbReturnFrequency_SelectedIndexChanged);
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // timerReadData
            // 
            this.timerReadData.Interval = 300;
            this.timerReadData.Tick += new System.EventHandler(this.timerReadData_Tick);
            // 
            // WiredDistributionNetwork
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WiredDistributionNetwork";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.WiredDistributionNetwork_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.WiredDistributionNetwork_FormClosed);
            this.Load += new System.EventHandler(this.WiredDistributionNetwork_Load);
            this.groupBox2.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel7.ResumeLayout(false);
            this.panel7.PerformLayout();
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtWiFiname;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtWifipassword;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cmbSerialPort;
        private System.Windows.Forms.Button btnDistributionNetwork;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtDvIp;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Button btnPCIPSetUp;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox txtPort;
        private System.Windows.Forms.TextBox txtIPAddress;
        private System.Windows.Forms.Label lblProtocol;
        private System.Windows.Forms.RadioButton radioUDP;
        private System.Windows.Forms.RadioButton radioTCP;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Label lblTipMsg;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.RadioButton radioCustomServer;
        private System.Windows.Forms.RadioButton radioCurHostComputer;
        private System.Windows.Forms.RadioButton radioWitServer;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox cmbReturnFrequency;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Button btnAccrualCalibration;
        private System.Windows.Forms.Button btnMagneticFieldCalibration;
        private System.Windows.Forms.Timer timerReadData;
    }
}
