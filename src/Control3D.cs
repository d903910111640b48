/*
 * Shows a window that embeds an external 3D program and sends it orientation updates. On load the
 * form sets its icon, starts the program from the "3D" folder if that file exists, and creates the
 * sender. Refresh3D turns roll, pitch and yaw in degrees into a quaternion and sends an 81-byte
 * message through that sender.
 */
using SmileWei.EmbeddedApp;
using System;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace GarlaBex
{
    #region 容器组保存解析消息体
    internal class SRTIMessage
    {
        public const ushort MAX_RTI_MESSAGE_LENGTH = 250;//最大消息长度
        public ushort usLength;//消息体长度
        public byte[] chrMessage;//消息存储对像
        public SRTIMessage()
        {
            this.usLength = 0;
            this.chrMessage = new byte[MAX_RTI_MESSAGE_LENGTH];
        }

    }


    #endregion
    /// <summary>
    /// Window that hosts the 3D view. CommonInfo keeps a shared reference to it in FrmControl3D.
    /// </summary>
    public class Control3D : Form
    {
        private clsRTISender udpRTISender; //3D驱动操作对像
        private AppContainer appBox;
        private IContainer components = null;
        public Control3D()
        {
            InitializeComponent();
        }
        private void InitUnity()
        {
            try
            {
                // The 3D program is looked for under the startup folder. If it is missing nothing
                // is started, and exceptions are swallowed so the form still opens.
                string AppPath = System.Windows.Forms.Application.StartupPath + @"\3D\run.exe";
                if (File.Exists(AppPath))
                {
                    appBox.AppFilename = AppPath;
                    appBox.Start();
                }
            }
            catch (Exception)
            {

            }
        }
        private void Control3D_Load(object sender, EventArgs e)
        {
            this.Icon = CommonInfo.MainIco;
            InitUnity();
            try
            {
                // If creating the sender fails, udpRTISender stays null and Refresh3D silently
                // skips sending.
                udpRTISender = new clsRTISender(1, 3, 2008);
            }
            catch (Exception)
            {

            }
        }
        public void setTilte()
        {
            this.Text = "3D - " + CommonInfo.curDeviceNo;
        }
        /// <summary>
        /// Builds a unit quaternion from half-angle sines and cosines of eA, which holds roll,
        /// pitch and yaw in radians. Q[0] is the scalar part, so all-zero angles give (1, 0, 0, 0).
        /// </summary>
        private void EularXYZToQuaternion(double[] eA, double[] Q)
        {
            double c0 = Math.Sin(eA[2] / 2);
            double c1 = Math.Cos(eA[2] / 2);
            double c2 = Math.Sin(eA[1] / 2);
            double c3 = Math.Cos(eA[1] / 2);
            double c4 = Math.Sin(eA[0] / 2);
            double c5 = Math.Cos(eA[0] / 2);
            Q[0] = c5 * c3 * c1 + c4 * c2 * c0;
            Q[1] = c4 * c3 * c1 - c5 * c2 * c0;
            Q[2] = c5 * c2 * c1 + c4 * c3 * c0;
            Q[3] = c5 * c3 * c0 - c4 * c2 * c1;
        }
        public void Refresh3D(double Roll, double Pitch, double Yaw)//三方驱动数据
        {
            byte TotalNumOfBytes = 0;
            // The layout is one leading byte followed by ten 8-byte doubles: position X, Y, Z,
            // then scale X, Y, Z, then Q[0] to Q[3]. That is 1 + 10 × 8 = 81 bytes, which is
            // exactly the array size.
            byte[] messageContent = new byte[81];
            messageContent[0] = 12;
            TotalNumOfBytes++;

            //数据块体开始
            double SX = 0;
            double SY = 0;
            double SZ = 0;
            double[] eA = new double[3];
            double[] Scale = new double[3];
            double[] Q = new double[4];
            Scale[0] = 1;
            Scale[1] = 1;
            Scale[2] = 1;

            SX = 60000; //固定X轴
            SY = 60000; //固定Y轴
            SZ = 60000; //固定Z轴

            // Degrees become radians: 90 becomes π/2.
            eA[0] = Roll * Math.PI / 180;
            eA[1] = Pitch * Math.PI / 180;
            eA[2] = Yaw * Math.PI / 180;
            EularXYZToQuaternion(eA, Q);
            // BitConverter writes each double in the machine's native byte order.
            BitConverter.GetBytes(SX).CopyTo(messageContent, TotalNumOfBytes);
            TotalNumOfBytes += 8;
            BitConverter.GetBytes(SY).CopyTo(messageContent, TotalNumOfBytes);
            TotalNumOfBytes += 8;
            BitConverter.GetBytes(SZ).CopyTo(messageContent, TotalNumOfBytes);

            TotalNumOfBytes += 8;
            BitConverter.GetBytes(Scale[0]).CopyTo(messageContent, TotalNumOfBytes);
            TotalNumOfBytes += 8;
            BitConverter.GetBytes(Scale[1]).CopyTo(messageContent, TotalNumOfBytes);
            TotalNumOfBytes += 8;
            BitConverter.GetBytes(Scale[2]).CopyTo(messageContent, TotalNumOfBytes);

            TotalNumOfBytes += 8;
            BitConverter.GetBytes(Q[0]).CopyTo(messageContent, TotalNumOfBytes);
            TotalNumOfBytes += 8;
            BitConverter.GetBytes(Q[1]).CopyTo(messageContent, TotalNumOfBytes);
            TotalNumOfBytes += 8;
            BitConverter.GetBytes(Q[2]).CopyTo(messageContent, TotalNumOfBytes);
            TotalNumOfBytes += 8;
            BitConverter.GetBytes(Q[3]).CopyTo(messageContent, TotalNumOfBytes);
            TotalNumOfBytes += 8;

            // Sends the full 81 bytes that TotalNumOfBytes now counts.
            if (udpRTISender != null) udpRTISender.SendRTIMessage(messageContent, TotalNumOfBytes);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Makes appBox fill the form and wires Control3D_Load, so the 3D program and the sender
        /// are only set up when the form loads.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.appBox = new SmileWei.EmbeddedApp.AppContainer(this.components);
            this.SuspendLayout();
            // 
            // appBox
            // 
            this.appBox.AppFilename = "";
            this.appBox.AppProcess = null;
            this.appBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.appBox.Location = new System.Drawing.Point(0, 0);
            this.appBox.Name = "appBox";
            this.appBox.Size = new System.Drawing.Size(681, 444);
            this.appBox.TabIndex = 1;
            // 
            // Control3D
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(681, 444);
            this.Controls.Add(this.appBox);
            this.Name = "Control3D";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Control3D";
            this.Load += new System.EventHandler(this.Control3D_Load);
            this.ResumeLayout(false);
        }
    }
}
