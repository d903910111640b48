namespace GarlaBex
    {
    partial class FrmMain
        {
        /// <summary>
        /// 必需的设计器变量
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
            {
            if (disposing && (components != null))
                {
                components.Dispose();
                }
            base.Dispose(disposing);
            }

        private void InitializeComponent()
            {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMain));
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.button1 = new System.Windows.Forms.Button();
            this.javaMethoth1 = new WebJavaMethod.JavaMethoth();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.curToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemDetails = new System.Windows.Forms.ToolStripMenuItem();
            this.colToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.AutoSearchToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.StopAcceptToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.systemSetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.wiredDistributionNetworkToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.languageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.simplifiedChineseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.americanEnglishToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.factoryTestToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.timerAD = new System.Windows.Forms.Timer(this.components);
            this.statusStrip1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.toolStripStatusLabel2});
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Name = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            resources.ApplyResources(this.toolStripStatusLabel1, "toolStripStatusLabel1");
            // 
            // toolStripStatusLabel2
            // 
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            resources.ApplyResources(this.toolStripStatusLabel2, "toolStripStatusLabel2");
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "1.png");
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.button1);
            this.groupBox2.Controls.Add(this.javaMethoth1);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // javaMethoth1
            // 
            this.javaMethoth1.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.javaMethoth1, "javaMethoth1");
            this.javaMethoth1.Name = "javaMethoth1";
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.curToolStripMenuItem,
            this.viewToolStripMenuItem,
            this.toolStripMenuItemDetails,
            this.colToolStripMenuItem,
            this.cmdToolStripMenuItem,
            this.AutoSearchToolStripMenuItem,
            this.StopAcceptToolStripMenuItem,
            this.systemSetupToolStripMenuItem});
            resources.ApplyResources(this.menuStrip1, "menuStrip1");
            this.menuStrip1.Name = "menuStrip1";
            // 
            // curToolStripMenuItem
            // 
            this.curToolStripMenuItem.Name = "curToolStripMenuItem";
            resources.ApplyResources(this.curToolStripMenuItem, "curToolStripMenuItem");
            this.curToolStripMenuItem.Click += new System.EventHandler(this.curToolStripMenuItem_Click);
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            resources.ApplyResources(this.viewToolStripMenuItem, "viewToolStripMenuItem");
            this.viewToolStripMenuItem.Click += new System.EventHandler(this.viewToolStripMenuItem_Click);
            // 
            // toolStripMenuItemDetails
            // 
            this.toolStripMenuItemDetails.Name = "toolStripMenuItemDetails";
            resources.ApplyResources(this.toolStripMenuItemDetails, "toolStripMenuItemDetails");
            this.toolStripMenuItemDetails.Click += new System.EventHandler(this.toolStripMenuItemDetails_Click);
            // 
            // colToolStripMenuItem
            // 
            this.colToolStripMenuItem.Name = "colToolStripMenuItem";
            resources.ApplyResources(this.colToolStripMenuItem, "colToolStripMenuItem");
            this.colToolStripMenuItem.Click += new System.EventHandler(this.colToolStripMenuItem_Click);
            // 
            // cmdToolStripMenuItem
            // 
            this.cmdToolStripMenuItem.Name = "cmdToolStripMenuItem";
            resources.ApplyResources(this.cmdToolStripMenuItem, "cmdToolStripMenuItem");
            this.cmdToolStripMenuItem.Click += new System.EventHandler(this.cmdToolStripMenuItem_Click);
            // 
            // AutoSearchToolStripMenuItem
            // 
            this.AutoSearchToolStripMenuItem.Name = "AutoSearchToolStripMenuItem";
            resources.ApplyResources(this.AutoSearchToolStripMenuItem, "AutoSearchToolStripMenuItem");
            this.AutoSearchToolStripMenuItem.Click += new System.EventHandler(this.AutoSearchToolStripMenuItem_Click);
            // 
            // StopAcceptToolStripMenuItem
            // 
            this.StopAcceptToolStripMenuItem.Name = "StopAcceptToolStripMenuItem";
            resources.ApplyResources(this.StopAcceptToolStripMenuItem, "StopAcceptToolStripMenuItem");
            this.StopAcceptToolStripMenuItem.Click += new System.EventHandler(this.StopAcceptToolStripMenuItem_Click);
            // 
            // systemSetupToolStripMenuItem
            // 
            this.systemSetupToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.wiredDistributionNetworkToolStripMenuItem,
            this.languageToolStripMenuItem,
            this.factoryTestToolStripMenuItem});
            this.systemSetupToolStripMenuItem.Name = "systemSetupToolStripMenuItem";
            resources.ApplyResources(this.systemSetupToolStripMenuItem, "systemSetupToolStripMenuItem");
            // 
            // wiredDistributionNetworkToolStripMenuItem
            // 
            this.wiredDistributionNetworkToolStripMenuItem.Name = "wiredDistributionNetworkToolStripMenuItem";
            resources.ApplyResources(this.wiredDistributionNetworkToolStripMenuItem, "wiredDistributionNetworkToolStripMenuItem");
            this.wiredDistributionNetworkToolStripMenuItem.Click += new System.EventHandler(this.wiredDistributionNetworkToolStripMenuItem_Click);
            // 
            // languageToolStripMenuItem
            // 
            this.languageToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.simplifiedChineseToolStripMenuItem,
            this.americanEnglishToolStripMenuItem});
            this.languageToolStripMenuItem.Name = "languageToolStripMenuItem";
            resources.ApplyResources(this.languageToolStripMenuItem, "languageToolStripMenuItem");
            // 
            // simplifiedChineseToolStripMenuItem
            // 
            this.simplifiedChineseToolStripMenuItem.Name = "simplifiedChineseToolStripMenuItem";
            resources.ApplyResources(this.simplifiedChineseToolStripMenuItem, "simplifiedChineseToolStripMenuItem");
            this.simplifiedChineseToolStripMenuItem.Click += new System.EventHandler(this.simplifiedChineseToolStripMenuItem_Click);
            // 
            // americanEnglishToolStripMenuItem
            // 
            this.americanEnglishToolStripMenuItem.Name = "americanEnglishToolStripMenuItem";
            resources.ApplyResources(this.americanEnglishToolStripMenuItem, "americanEnglishToolStripMenuItem");
            this.americanEnglishToolStripMenuItem.Click += new System.EventHandler(this.americanEnglishToolStripMenuItem_Click);
            // 
            // factoryTestToolStripMenuItem
            // 
            this.factoryTestToolStripMenuItem.Name = "factoryTestToolStripMenuItem";
            resources.ApplyResources(this.factoryTestToolStripMenuItem, "factoryTestToolStripMenuItem");
            this.factoryTestToolStripMenuItem.Click += new System.EventHandler(this.factoryTestToolStripMenuItem_Click);
            // 
            // timerAD
            // 
            this.timerAD.Interval = 5000;
            this.timerAD.Tick += new System.EventHandler(this.timerAD_Tick);
            // 
            // FrmMain
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.Name = "FrmMain";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmMain_FormClosed);
            this.Load += new System.EventHandler(this.FrmMain_Load);
            this.Shown += new System.EventHandler(this.FrmMain_Shown);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

            }

        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel2;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem curToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem colToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cmdToolStripMenuItem;
        private System.Windows.Forms.ToolTip toolTip1;
        private WebJavaMethod.JavaMethoth javaMethoth1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.ToolStripMenuItem AutoSearchToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem StopAcceptToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem systemSetupToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem wiredDistributionNetworkToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem languageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem simplifiedChineseToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem americanEnglishToolStripMenuItem;
        private System.Windows.Forms.Timer timerAD;
        private System.Windows.Forms.ToolStripMenuItem factoryTestToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemDetails;
        }
    }
