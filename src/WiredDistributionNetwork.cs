/*
 * Configures a serial-attached device from a form: it sends the WiFi name and password, then a
 * server and protocol command, then a start command. After each send it polls the port until an
 * acknowledgement text arrives or a deadline passes. Only when all three steps succeed does it
 * open a data window, and timerReadData then feeds that window the CR LF-terminated lines read
 * from the port. Other buttons send fixed five-byte commands for calibration and return rate
 * without reading a reply. Every action first reopens the port through OpenComOK and polls it
 * instead of using receive events. Settings are read from ReadWriteInI at load and written back
 * after successful steps.
 */
using System;
using System.IO.Ports;
using System.Threading;
using System.Collections.Generic;
using System.Net;
using System.Windows.Forms;
using ConfigHelper;
using ISerialPort;
using System.Text;

namespace GarlaBex
{
    /// <summary>
    /// 有线配网
    /// </summary>
    public partial class WiredDistributionNetwork : Form
    {
        /// <summary>
        /// 配网流程是否完成
        /// </summary>
        private bool bolResultOK = false;//配网流程是否完成
        /// <summary>
        /// 是否退出
        /// </summary>
        private bool IsClose = false;//关闭状态
        /// <summary>
        /// Created only after a full successful configuration. It is closed at the start of the
        /// next run and when the form closes.
        /// </summary>
        private FrmTmpData tmpDataFrm = null;//显示数据状态窗口
        /// <summary>
        /// The case-1 wait loop in MangageDataAsync reads this to end early, and SendData resets it
        /// to false before queuing the work item.
        /// </summary>
        private bool IsExitAsync = false;//异步线程状态检测参数
        /// <summary>
        /// Holds received bytes between timerReadData ticks until a full CR LF line is present. The
        /// configuration run clears it before it starts reading.
        /// </summary>
        private List<byte> _TempDataArr = new List<byte>();//临时存储

        /// <summary>
        /// SerialCom is not created here but in the Load handler, so no handler may use the port
        /// before Load has run.
        /// </summary>
        public WiredDistributionNetwork()
        {
            InitializeComponent();
        }
        /// <summary>
        /// A single port object shared by all handlers. OpenComOK closes and reopens it with the
        /// selected port name before each action.
        /// </summary>
        SPort SerialCom;//串口对象

        /// <summary>
        /// Raised with 1 only after the device reports a successful server connection. It is
        /// null-checked, so having no subscriber is allowed.
        /// </summary>
        public delegate void ChangeStatuMessageHanddler(int MType);//定义委托类型 接受到命令后修改状态提示信息

        /// <summary>
        /// 接受到命令后修改状态提示信息
        /// </summary>
        public event ChangeStatuMessageHanddler ChangeStatuMessage;

        /// <summary>
        /// 初始化界面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WiredDistributionNetwork_Load(object sender, EventArgs e)
        {
            // Made before readIni and before any button can be used, because every later handler
            // calls methods on it.
            SerialCom = new SPort();//初始化串口
            // Received data is fetched by polling IsReadComData in the wait loops and in
            // timerReadData, so receive events are switched off.
            SerialCom.IsEventDataReceived = false;//开关事件更改为非事件方式
            // timer1 fires every 1000 ms and refreshes the port list, which starts empty.
            timer1.Enabled = true;

            readIni();//读取缓存值

            ShowMsg("就绪......");
        }

        /// <summary>
        /// 读取缓存值
        /// </summary>
        private void readIni()
        {
            cmbSerialPort.Text = ReadWriteInI.ReadString("WiFiConfiguration", "SerialPort", cmbSerialPort.Text);//串口
            txtWiFiname.Text = ReadWriteInI.ReadString("WiFiConfiguration", "WIFIName", txtWiFiname.Text);//WiFi名称
            txtWifipassword.Text = ReadWriteInI.ReadString("WiFiConfiguration", "WIFIPwd", txtWifipassword.Text);//WiFi密码

            // Any stored value other than "0" selects UDP. The handler is called directly because
            // radioTCP is already checked by the designer, so setting it true raises no
            // CheckedChanged and would leave the rate list unfilled.
            if (ReadWriteInI.ReadString("WiFiConfiguration", "AtMode", "0") == "0")//0:TCP  1:udp
            {
                radioTCP.Checked = true;
                radioUDP.Checked = false;
                radioTCP_CheckedChanged(null, null);
            }
            else
            {
                radioTCP.Checked = false;
                radioUDP.Checked = true;
                radioUDP_CheckedChanged(null, null);
            }

            // int.Parse throws if the stored text is not a number. Any number other than 0 or 1
            // selects the custom server. Because this runs after the protocol is restored, the
            // official server forces TCP and the local computer forces UDP, overriding the saved
            // AtMode.
            int tempVal = int.Parse(ReadWriteInI.ReadString("WiFiConfiguration", "ServerType", "0"));//0:官方服务器  1：本机服务器  2:自定义服务器
            if (tempVal == 0)
            {
                radioWitServer.Checked = true;
                radioCurHostComputer.Checked = false;
                radioCustomServer.Checked = false;
                radioWitServer_CheckedChanged(null, null);
            }
            else if (tempVal == 1)
            {
                radioWitServer.Checked = false;
                radioCurHostComputer.Checked = true;
                radioCustomServer.Checked = false;
                radioCurHostComputer_CheckedChanged(null, null);
            }
            else
            {
                radioWitServer.Checked = false;
                radioCurHostComputer.Checked = false;
                radioCustomServer.Checked = true;
                radioCustomServer_CheckedChanged(null, null);
            }


            // Restored for every server type, even when the address panel stays hidden, so
            // switching to the custom server shows the last saved values.
            txtIPAddress.Text = ReadWriteInI.ReadString("WiFiConfiguration", "AtDefineIP", txtIPAddress.Text);
            txtPort.Text = ReadWriteInI.ReadString("WiFiConfiguration", "AtDefinePort", txtPort.Text);

            // Kept in its own section, separate from the WiFi settings, and written by
            // btnPCIPSetUp_Click.
            txtDvIp.Text = ReadWriteInI.ReadString("PCConfiguration", "DvIp", txtDvIp.Text);
        }

        /// <summary>
        /// 获取当前可用串口列表
        /// </summary>
        private void Get_Serialport()
        {
            //检测串口
            List<string> arr = new List<string>();
            //获得本机的串口
            foreach (string sPortName in System.IO.Ports.SerialPort.GetPortNames())
            {
                // Collects the names present now, so that the loop below can tell which listed
                // entries have gone away.
                arr.Add(sPortName);

                // Only new names are added, so the entry already shown is not disturbed on each
                // one-second refresh.
                if (!cmbSerialPort.Items.Contains(sPortName))
                {
                    cmbSerialPort.Items.Add(sPortName);
                }
            }
            // Drops entries for ports that are no longer reported by the system.
            for (int i = 0; i < cmbSerialPort.Items.Count; i++)
            {
                if (!arr.Contains(cmbSerialPort.Items[i].ToString()))
                {
                    cmbSerialPort.Items.Remove(cmbSerialPort.Items[i].ToString());
                }
            }
        }

        /// <summary>
        /// 异步线程检测数据
        /// </summary>
        /// <param name="DType"></param>
        private void SendData(int DType)
        {
            // Must be reset before queuing, or a value left at true would end the new wait loop at
            // once.
            IsExitAsync = false;//异步线程状态检测参数

            ThreadPool.QueueUserWorkItem(new WaitCallback(MangageDataAsync), DType);
        }
        /// <summary>
        /// 异步线程执行方法1
        /// </summary>
        /// <param name="oStatu"></param>
        private void MangageDataAsync(object oStatu)
        {
            // The state object is turned into text and parsed, so anything whose ToString is not
            // an integer throws on the pool thread.
            switch (int.Parse(oStatu.ToString()))
            {
                case 1:

                    // Case 1 waits up to 10000 ms in 15 ms sleeps, stopping early once IsExitAsync
                    // is true. Case 2 and other values return at once.
                    DateTime EndTime = DateTime.Now.AddMilliseconds(10000);
                    while (EndTime > DateTime.Now)
                    {
                        if (IsExitAsync) break;//异步线程状态检测参数

                        Thread.Sleep(15);
                    }
                    break;
                case 2:
                    break;
            }
        }

        /// <summary>
        /// 在源数据中查找指定字节序列是否存在
        /// </summary>
        /// <param name="sourceData"></param>
        /// <param name="byteFinds"></param>
        /// <param name="IStartIndex"></param>
        /// <returns></returns>
        private bool bolFindBytes(byte[] sourceData, byte[] byteFinds, out int IStartIndex)
        {
            // Returns true once every byte of byteFinds has been seen back to back. byteFinds must
            // hold at least one byte, and an empty sourceData gives false. On a match IStartIndex
            // is the index of the byte just before it, -1 when the match starts the data. For
            // "AB\r\n" searched for CR LF it ends at 1, the index of 'B'.
            bool Result = false;
            int TempIndex = 0;
            IStartIndex = 0;
            for (int i = 0; i < sourceData.Length; i++)
            {
                if (sourceData[i] == byteFinds[TempIndex])
                {
                    TempIndex++;
                    if (TempIndex == byteFinds.Length)
                    {
                        Result = true;
                        IStartIndex = i - TempIndex;
                        break;
                    }
                }
                else
                {
                    // The byte that broke a partial match may start a new one, as the second CR
                    // of CR CR LF does.
                    TempIndex = sourceData[i] == byteFinds[0] ? 1 : 0;
                    // When there is no match, this leaves the index of the last byte that broke a
                    // partial match, or 0 if none did. Callers use the index only when the result
                    // is true.
                    IStartIndex = i;
                }
            }

            return Result;
        }

        /// <summary>
        /// 配置WiFi
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDistributionNetwork_Click(object sender, EventArgs e)
        {
            // Closes a data window left from an earlier run so that only one is open.
            if (tmpDataFrm != null && !tmpDataFrm.IsDisposed)
            {
                tmpDataFrm.Close();
            }

            ShowMsg("就绪......");

            string SSID = txtWiFiname.Text.Trim();
            string PassWord = txtWifipassword.Text.Trim();//密码长度不固定

            // Only the name is required. An empty password is sent as an empty quoted field.
            if (SSID.Length == 0) { ShowMsg("WIFI名称不可为空", 2, true); return; }


            // Both this method and timerReadData read from the same port. Stopping the timer keeps
            // it from consuming the acknowledgement bytes.
            timerReadData.Stop();
            if (!OpenComOK()) return;
            // The form stays disabled for the whole exchange, and each failure branch below
            // re-enables it before returning.
            this.Enabled = false;
            bolResultOK = false;

            #region 发送WiFi名称和密码
            // The SSID and password are each wrapped in double quotes and separated by a comma.
            // For example, name Home and password 1234 give WITWIFI:"Home","1234" followed by CR
            // LF.
            byte[] SendBuf = Encoding.Default.GetBytes("WITWIFI:" + '\"' + SSID + '\"' + "," + '\"' + PassWord + '\"' + "\r\n");
            int index = 0;
            _TempDataArr.Clear();
            ShowMsg("正在配置WIFI网络...");
            bool bolFind = false;//是否已经找到字符
            List<byte> tempData = new List<byte>();
            byte[] bufWifi = Encoding.Default.GetBytes("WIFI_SET_OK");
            // The device has 5000 ms to answer before the step counts as failed.
            DateTime EndTime = DateTime.Now.AddMilliseconds(5000);
            // A return value of 0 from iWrite is treated as a successful write, and any other
            // value goes to the port-error branch.
            if (SerialCom.iWrite(SendBuf) == 0)
            {
                while (EndTime > DateTime.Now)//循环读数据直到接收完成或超时
                {
                    //增加退出动作
                    if (IsClose)
                    {
                        return;
                    }

                    byte[] recBuf;
                    if (SerialCom.IsReadComData(out recBuf))
                    {
                        Console.WriteLine(Encoding.Default.GetString(recBuf));

                        // Chunks are appended rather than searched one at a time, so a reply split
                        // over several reads still matches. Past 300 bytes the buffer is emptied
                        // to keep it bounded.
                        tempData.AddRange(recBuf);
                        if (bolFindBytes(tempData.ToArray(), bufWifi, out index))
                        {
                            bolFind = true;
                            break;
                        }
                        if (tempData.Count > 300)
                        {
                            tempData.Clear();
                        }
                    }
                    Thread.Sleep(50);
                }

                // The port, name and password are stored only after the device has acknowledged
                // them.
                if (bolFind)//配置成功
                {
                    ShowMsg("配置WIFI网络成功");
                    ReadWriteInI.WriteString("WiFiConfiguration", "SerialPort", cmbSerialPort.Text, "");
                    ReadWriteInI.WriteString("WiFiConfiguration", "WIFIName", SSID, "");
                    ReadWriteInI.WriteString("WiFiConfiguration", "WIFIPwd", PassWord, "");
                }
                else
                {
                    ShowMsg("WIFI配置失败,请重试！", 2, true);
                    this.Enabled = true;
                    return;
                }
            }
            else
            {
                ShowMsg("WIFI配置失败,请检查串口！", 2, true);
                this.Enabled = true;
                return;
            }
            #endregion

            #region 发送配网协议类型和IP
            //设备通信协议配置
            string IPTemp = txtIPAddress.Text.Trim();
            string PortTemp = txtPort.Text.Trim();

            // MType uses the same codes as ServerType in the ini: 0 official, 1 local computer, 2
            // custom. AtMode uses 0 for TCP and 1 for UDP.
            int MType = 0;
            int AtMode = 0;
            if (radioCurHostComputer.Checked) MType = 1;
            else if (radioCustomServer.Checked) MType = 2;//自定义地址

            if (MType == 2)
            {
                #region 获取定制的IP和端口
                if (IPTemp == string.Empty) { ShowMsg("请输入自定义服务器IP地址！", 2, true); this.Enabled = true; return; }
                IPAddress address;
                if (!IPAddress.TryParse(IPTemp, out address)) { ShowMsg("非法IP地址", 2, true); this.Enabled = true; return; }


                if (PortTemp == string.Empty) { ShowMsg("请输入自定义通信端口！"); this.Enabled = true; return; }
                int iPortTemp;
                // The port only has to parse as an int, and it is sent as the parsed number. For
                // example, 0080 goes out as 80.
                if (!int.TryParse(PortTemp, out iPortTemp)) { ShowMsg("自定义通信端口不合法！", 2, true); this.Enabled = true; return; }
                #endregion

                //自定义ip和端口
                if (radioTCP.Checked)
                {
                    SendBuf = Encoding.Default.GetBytes("TCPIP:" + IPTemp + "," + iPortTemp + "\r\n");
                    AtMode = 0;
                }
                else
                {
                    SendBuf = Encoding.Default.GetBytes("UDPIP:" + IPTemp + "," + iPortTemp + "\r\n");
                    AtMode = 1;
                }
            }
            else
            {
                if (radioTCP.Checked)
                {
                    // For the official and local-computer servers no address is sent, only the
                    // protocol keyword.
                    SendBuf = Encoding.Default.GetBytes("WITTCP" + "\r\n");
                    AtMode = 0;
                }
                else
                {
                    SendBuf = Encoding.Default.GetBytes("WITUDP" + "\r\n");
                    AtMode = 1;
                }
            }
            bolFind = false;
            //发送ip配置协议，最长响应时间为5秒
            ShowMsg("正在配置通信协议......");
            // The reply IP_SET_OK must arrive within 5000 ms, collected the same way as in the
            // WiFi step.
            if (SerialCom.iWrite(SendBuf) == 0)
            {
                bufWifi = Encoding.Default.GetBytes("IP_SET_OK");
                tempData.Clear();
                EndTime = DateTime.Now.AddMilliseconds(5000);
                while (EndTime > DateTime.Now)//循环读数据直到接收完成或超时
                {
                    //增加退出动作
                    if (IsClose)
                    {
                        return;
                    }

                    byte[] recBuf;
                    if (SerialCom.IsReadComData(out recBuf))
                    {
                        Console.WriteLine(Encoding.Default.GetString(recBuf));

                        tempData.AddRange(recBuf);
                        if (bolFindBytes(tempData.ToArray(), bufWifi, out index))
                        {
                            bolFind = true;
                            break;
                        }
                        if (tempData.Count > 300)
                        {
                            tempData.Clear();
                        }
                    }
                    Thread.Sleep(50);
                }

                // Writes a millisecond timestamp to the console when the protocol wait ends.
                Console.WriteLine("1=" + DateTime.Now.ToString("HH:mm:ss.fff"));
                if (!bolFind)
                {
                    ShowMsg("设备通信协议配置失败,请重试！", 2, true);
                    this.Enabled = true;
                    return;
                }
            }
            else
            {
                ShowMsg("设备通信协议配置失败,请检查串口！", 2, true);
                this.Enabled = true;
                return;
            }
            // These are written only after IP_SET_OK, so a failed step leaves the earlier stored
            // protocol and server in place.
            ReadWriteInI.WriteString("WiFiConfiguration", "AtMode", AtMode.ToString(), "");
            ReadWriteInI.WriteString("WiFiConfiguration", "ServerType", MType.ToString(), "");
            ReadWriteInI.WriteString("WiFiConfiguration", "AtDefineIP", IPTemp, "");
            ReadWriteInI.WriteString("WiFiConfiguration", "AtDefinePort", PortTemp, "");
            ShowMsg("通信协议配置成功！", 1);
            #endregion

            #region 连接服务器
            // Waits about 300 ms while still pumping messages, so the status label repaints before
            // the next blocking wait.
            delayTimes(300);
            bolFind = false;
            bool bolFindEx = false;//连接是否成功的标志位
            ShowMsg("正在测试连接服务器，请稍后......");
            SendBuf = Encoding.Default.GetBytes("WITSTART\r\n");
            if (SerialCom.iWrite(SendBuf) == 0)
            {
                bolFind = false;
                tempData.Clear();
                // The connect step allows 10000 ms, twice as long as the earlier steps.
                EndTime = DateTime.Now.AddMilliseconds(10000);
                while (EndTime > DateTime.Now)//循环读数据直到接收完成或超时
                {
                    //增加退出动作
                    if (IsClose)
                    {
                        return;
                    }

                    byte[] recBuf;
                    if (SerialCom.IsReadComData(out recBuf))
                    {
                        Console.WriteLine(Encoding.Default.GetString(recBuf));

                        tempData.AddRange(recBuf);

                        if (!bolFind)
                        {
                            // The module's echo of WITSTART is noted, and the wait goes on for the
                            // connect reply that may follow it.
                            bufWifi = Encoding.Default.GetBytes("WITSTART");
                            if (bolFindBytes(tempData.ToArray(), bufWifi, out index))
                            {
                                bolFind = true;
                            }
                        }

                        // The success text checked depends on the protocol radio. Only bolFindEx
                        // decides the result, and seeing the WITSTART echo alone does not count as
                        // success.
                        if (radioTCP.Checked)
                        {
                            bufWifi = Encoding.Default.GetBytes("SERVER_TCP_CONNECT_OK");
                            if (bolFindBytes(tempData.ToArray(), bufWifi, out index))
                            {
                                bolFindEx = true;
                                break;
                            }
                        }
                        if (radioUDP.Checked)
                        {
                            bufWifi = Encoding.Default.GetBytes("SERVER_UDP_CONNECT_OK");
                            if (bolFindBytes(tempData.ToArray(), bufWifi, out index))
                            {
                                bolFindEx = true;
                                break;
                            }
                        }
                        if (tempData.Count > 300)
                        {
                            tempData.Clear();
                        }
                    }
                    Thread.Sleep(50);
                }
                if (bolFindEx)//配置成功
                {
                    ShowMsg("服务器连接成功！", 1);
                    if (ChangeStatuMessage != null)
                    {
                        ChangeStatuMessage(1);
                    }
                }
                else
                {
                    ShowMsg("连接服务器失败,请重试！", 2, true);
                    this.Enabled = true;
                    return;
                }
            }
            else
            {
                ShowMsg("设备通信协议配置失败,请检查串口！", 2, true);
                this.Enabled = true;
                return;
            }
            #endregion

            // Set only here, after all three stages have been acknowledged.
            bolResultOK = true;
            this.Enabled = true;

            //显示数据状态窗口
            tmpDataFrm = new FrmTmpData();
            tmpDataFrm.Icon = this.Icon;
            tmpDataFrm.Show();

            timerReadData.Start();
        }

        /// <summary>
        /// Runs ceil(msTimes / 15) passes of DoEvents plus a 15 ms sleep. For example, 300 gives 20
        /// passes and 10 gives one. Zero or a negative value returns at once.
        /// </summary>
        private void delayTimes(int msTimes)
        {
            int tempTimes = msTimes;
            while (tempTimes > 0)
            {
                tempTimes -= 15;
                Application.DoEvents();
                Thread.Sleep(15);
            }
        }

        /// <summary>
        /// 串口选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbSerialport_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void WiredDistributionNetwork_FormClosed(object sender, FormClosedEventArgs e)
        {
            // IsClose lets the wait loops in btnDistributionNetwork_Click stop. The read timer is
            // stopped before the port is closed, so no tick reads a closed port.
            IsClose = true;
            timerReadData.Stop();

            SerialCom.CloseSerialPort();

            if (tmpDataFrm != null && !tmpDataFrm.IsDisposed)
            {
                tmpDataFrm.Close();
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // The flag and timer are set before Close, and FormClosed repeats both and then closes
            // the port.
            IsClose = true;
            timerReadData.Stop();
            Close();
        }

        private void btnPCIPSetUp_Click(object sender, EventArgs e)
        {
            // An empty port choice is caught here before IP validation. OpenComOK checks it again.
            if (cmbSerialPort.Text.Trim() == "") { ShowMsg("请选择串口", 2, true); return; }

            string IPTemp = txtDvIp.Text.Trim();
            if (IPTemp.Length > 0)
            {
                IPAddress address;
                if (!IPAddress.TryParse(IPTemp, out address))
                {
                    ShowMsg("非法IP地址", 2, true);
                    return;
                }
            }
            else
            {
                ShowMsg("请正确输入IP地址", 2, true);
                return;
            }
            if (!OpenComOK()) return;
            this.Enabled = false;
            byte[] SendBuf = Encoding.Default.GetBytes("WIT" + IPTemp + "\r\n");
            if (SerialCom.iWrite(SendBuf) == 0)
            {
                ShowMsg("配置信息已发送", 1);
            }
            else
            {
                ShowMsg("配置信息发送失败", 2, true);
            }
            // The address is saved whether or not the write succeeded.
            ReadWriteInI.WriteString("PCConfiguration", "DvIp", txtDvIp.Text, "");
            this.Enabled = true;
        }

        /// <summary>
        /// 输出提示信息
        /// </summary>
        /// <param name="MsgTxt"></param>
        /// <param name="bcolor"></param>
        private void ShowMsg(string MsgTxt, byte bcolor = 0, bool bolPopuMsg = false)
        {
            // The text goes through CommonInfo.get_English before it is shown, and the popup uses
            // the same converted text.
            lblTipMsg.Text = CommonInfo.get_English(MsgTxt);
            // A bcolor of 0 gives black, 1 gives blue, and any other value gives red.
            if (bcolor == 0)
                lblTipMsg.ForeColor = System.Drawing.Color.Black;
            else if (bcolor == 1)
                lblTipMsg.ForeColor = System.Drawing.Color.Blue;
            else
                lblTipMsg.ForeColor = System.Drawing.Color.Red;

            if (bolPopuMsg)
            {
                MessageBox.Show(CommonInfo.get_English(MsgTxt));
            }
        }

        private void cmbSerialPort_Click(object sender, EventArgs e)
        {

        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // Runs every 1000 ms while timer1 is enabled, from Load until FormClosing.
            Get_Serialport();
        }

        private void WiredDistributionNetwork_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stops the port refresh before the form's controls are disposed.
            timer1.Enabled = false;
        }

        /// <summary>
        /// Returns true when the key must be rejected, because the result is used as
        /// KeyPressEventArgs.Handled. Backspace (8) is always allowed. Type 0 allows only digits,
        /// and type 1 allows digits and each '.'. Any other type rejects every key except
        /// backspace, since bolTemp stays true.
        /// </summary>
        private bool BolInputBox(char KeyChar, byte dataType)
        {
            if (KeyChar == 8)//BackSpace
            {
                return false;//显示
            }
            else
            {
                bool bolTemp = true;

                switch (dataType)//dataType//0:Int 1:Float  2:Other
                {
                    case 0://Int
                        bolTemp = (KeyChar < '0') || (KeyChar > '9');
                        break;
                    case 1://Float
                        if (KeyChar == '.') return false;
                        bolTemp = (KeyChar < '0') || (KeyChar > '9');
                        break;

                    default:
                        break;
                }
                return bolTemp;
            }


        }


        /// <summary>
        /// 输入数据控制
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtPort_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Type 0, so the port box accepts only digits and backspace from the keyboard.
            e.Handled = BolInputBox(e.KeyChar, 0);
        }

        /// <summary>
        /// 连接官方云服务
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radioWitServer_CheckedChanged(object sender, EventArgs e)
        {
            // The official server always uses TCP and the local computer always UDP, so the
            // protocol choice is locked. Only the custom server unlocks it and shows the address
            // fields. Being unchecked changes nothing, so a saved custom protocol stays.
            if (!radioWitServer.Checked) return;
            radioTCP.Checked = true;
            radioUDP.Checked = false;
            panel7.Enabled = false;
            panel4.Visible = false;
        }

        private void radioCurHostComputer_CheckedChanged(object sender, EventArgs e)
        {
            // Locks the protocol to UDP and hides the address fields, the mirror of the
            // official-server case.
            if (!radioCurHostComputer.Checked) return;
            radioTCP.Checked = false;
            radioUDP.Checked = true;
            panel7.Enabled = false;
            panel4.Visible = false;
        }

        /// <summary>
        /// Has no Checked test, so it runs both when this button becomes checked and when it
        /// becomes unchecked.
        /// </summary>
        private void radioCustomServer_CheckedChanged(object sender, EventArgs e)
        {
            panel7.Enabled = true;
            panel4.Visible = true;
            panel4.Enabled = true;
        }

        private void radioTCP_CheckedChanged(object sender, EventArgs e)
        {
            // List positions line up with the cases in cmbReturnFrequency_SelectedIndexChanged.
            // With TCP only indices 0 to 2 exist, so the 10 Hz and 20 Hz commands can be chosen
            // only under UDP. Clearing the list also clears the current selection.
            if (radioTCP.Checked)//tcp
            {
                cmbReturnFrequency.Items.Clear();
                cmbReturnFrequency.Items.Add("1 Hz");
                cmbReturnFrequency.Items.Add("2 Hz");
                cmbReturnFrequency.Items.Add("5 Hz");
            }
        }

        private void radioUDP_CheckedChanged(object sender, EventArgs e)
        {
            if (radioUDP.Checked)//udp
            {
                cmbReturnFrequency.Items.Clear();
                cmbReturnFrequency.Items.Add("1 Hz");
                cmbReturnFrequency.Items.Add("2 Hz");
                cmbReturnFrequency.Items.Add("5 Hz");
                cmbReturnFrequency.Items.Add("10 Hz");
                cmbReturnFrequency.Items.Add("20 Hz");
            }
        }

        private bool OpenComOK()
        {
            // Returns false before touching the port if none is chosen.
            if (cmbSerialPort.Text.Trim() == "") { ShowMsg("请选择串口", 0, true); return false; }
            // Closes any port left open so that the open below uses the current selection, always
            // at 9600 baud.
            SerialCom.CloseSerialPort();
            string strErrorMsg;
            // The error text from bOpenSerialPort is not shown; the user sees only a fixed
            // message.
            if (!SerialCom.bOpenSerialPort(cmbSerialPort.Text, 9600, out strErrorMsg))
            {
                ShowMsg("串口打开失败", 2, true);
                return false;
            }
            // Set again after each open so that reads stay in polling mode.
            SerialCom.IsEventDataReceived = false;//开关事件更改为非事件方式
            return true;
        }

        /// <summary>
        /// 加速度校准
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAccrualCalibration_Click(object sender, EventArgs e)
        {
            if (!OpenComOK()) return;
            this.Enabled = false;

            List<byte[]> Commands = new List<byte[]>();
            // Both commands go out in order with a 100 ms pause after each. A failed write skips
            // the rest, and no reply is read.
            Commands.Add(new byte[] { 0xff, 0xaa, 0x01, 0x01, 0x00 });//加速度校准
            Commands.Add(new byte[] { 0xff, 0xaa, 0x00, 0x00, 0x00 });//保存到内部flash
            for (int i = 0; i < Commands.Count; i++)
            {
                if (SerialCom.iWrite(Commands[i]) == 0)
                {
                    System.Threading.Thread.Sleep(100);
                }
                else
                {
                    ShowMsg("设置失败", 2, true);
                    break;
                }
            }
            this.Enabled = true;
        }


        /// <summary>
        /// 发送命令改变回传频率
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbReturnFrequency_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!OpenComOK()) return;

            List<byte[]> Commands = new List<byte[]>();
            // The selected index picks one command, and a negative index or any index past 4
            // returns without sending anything. The port is already open by then, because
            // OpenComOK runs first.
            switch (cmbReturnFrequency.SelectedIndex)
            {
                case 0: Commands.Add(new byte[] { 0xff, 0xaa, 0x68, 0xe8, 0x03 }); break;//1HZ
                case 1: Commands.Add(new byte[] { 0xff, 0xaa, 0x68, 0xf4, 0x01 }); break;//2HZ
                case 2: Commands.Add(new byte[] { 0xff, 0xaa, 0x68, 0xc8, 0x00 }); break;//5hz
                case 3: Commands.Add(new byte[] { 0xff, 0xaa, 0x68, 0x64, 0x00 }); break;//10HZ
                case 4: Commands.Add(new byte[] { 0xff, 0xaa, 0x68, 0x32, 0x00 }); break;//20HZ
                default: return;
            }
            this.Enabled = false;
            // Appended after the rate command, so it is always sent second.
            Commands.Add(new byte[] { 0xff, 0xaa, 0x00, 0x00, 0x00 });//保存到内部flash
            for (int i = 0; i < Commands.Count; i++)
            {
                if (SerialCom.iWrite(Commands[i]) == 0)
                {
                    System.Threading.Thread.Sleep(100);
                }
                else
                {
                    ShowMsg("设置失败", 2, true);
                    break;
                }
            }
            this.Enabled = true;
        }

        /// <summary>
        /// 磁场校准
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnMagneticFieldCalibration_Click(object sender, EventArgs e)
        {
            if (!OpenComOK()) return;
            this.Enabled = false;

            List<byte[]> Commands = new List<byte[]>();
            // If this write fails, the method returns at once and the later commands are not sent.
            Commands.Add(new byte[] { 0xff, 0xaa, 0x01, 0x07, 0x00 });//磁场校准
            for (int i = 0; i < Commands.Count; i++)
            {
                if (SerialCom.iWrite(Commands[i]) == 0)
                {
                    System.Threading.Thread.Sleep(100);
                }
                else
                {
                    ShowMsg("设置失败", 2, true);
                    this.Enabled = true;
                    return;
                }
            }

            // The modal popup blocks here until the user confirms, and only then are the next two
            // commands sent.
            ShowMsg("请分别绕XYZ轴均匀转动圆圈,操作完成后点击[确定]退出！", 2, true);

            Commands.Clear();
            // Sent in order with 100 ms pauses, and a failed write skips what is left.
            Commands.Add(new byte[] { 0xff, 0xaa, 0x01, 0x00, 0x00 });//默认状态
            Commands.Add(new byte[] { 0xff, 0xaa, 0x00, 0x00, 0x00 });//保存到内部flash
            for (int i = 0; i < Commands.Count; i++)
            {
                if (SerialCom.iWrite(Commands[i]) == 0)
                {
                    System.Threading.Thread.Sleep(100);
                }
                else
                {
                    ShowMsg("设置失败", 2, true);
                    break;
                }
            }
            this.Enabled = true;
        }

        /// <summary>
        /// 显示原始数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timerReadData_Tick(object sender, EventArgs e)
        {
            byte[] recBuf;
            if (SerialCom.IsReadComData(out recBuf))
            {
                _TempDataArr.AddRange(recBuf);

                int index;
                // Incoming bytes build up across ticks until a CR LF appears. Each whole line is
                // taken from the front of the buffer with its CR LF, and the bytes after it stay
                // for the next line. The buffer is cleared past 300 bytes.
                while (bolFindBytes(_TempDataArr.ToArray(), new byte[] { 0x0d, 0x0a }, out index))
                {
                    // Takes index + 1 bytes, the line without its CR LF. For example, "OK\r\nX"
                    // gives index 1, the string "OK", and removes 4 bytes, leaving "X". When CR LF
                    // opens the buffer, index is -1, so an empty string is produced and 2 bytes
                    // are removed.
                    string recVal = Encoding.Default.GetString(_TempDataArr.ToArray(), 0, index + 1);
                    _TempDataArr.RemoveRange(0, index + 3);
                    // If no data window is open, the line is dropped but still removed from the
                    // buffer.
                    if (tmpDataFrm != null && !tmpDataFrm.IsDisposed)
                    {
                        tmpDataFrm.setData(recVal);
                    }
                }
                if (_TempDataArr.Count > 300)
                {
                    _TempDataArr.Clear();
                }
            }
        }
    }
}
