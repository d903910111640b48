/*
 * Builds the main window around a device list view. It also builds a right-click menu whose
 * entries come from CommonInfo.CommandList, and a filter submenu built from CommonInfo.ColumnList.
 * Menu actions become UDP hex sends through socketudp, using the selected row's Tag as key and its
 * second column as device number. Modal dialogs report back through the shared CommonInfo.bEnterOK
 * and CommonInfo.sEnterVal, which callers read right after ShowDialog returns. socketudp is only
 * assigned in FrmMain_Shown, after Load has created and placed LstView, so every handler that
 * touches it depends on Shown having run.
 */
using ConfigHelper;
using SocketCommunication;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using static GarlaBex.CommonInfo;

namespace GarlaBex
    {
    public partial class FrmMain : Form
        {
        /// <summary>
        /// Created in FrmMain_Shown around LstView; all sends, search, accept start and stop, and
        /// CloseSock go through this one instance.
        /// </summary>
        SocketUdp socketudp;

        /// <summary>
        /// 右键菜单 命令操作
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip RihgtMenu;

        /// <summary>
        /// 过滤菜单ID
        /// </summary>
        int Filter_Mnid = 0;

        /// <summary>
        /// 列表框
        /// </summary>
        myListView LstView;

        /// <summary>
        /// Listens from Load; its MessageStatu and AcceptData events are routed to the two handlers
        /// further down in this class.
        /// </summary>
        Tcp_Server TcpServer;

        /// <summary>
        /// Only the designer controls are built here; the list view, menus and sockets are set up
        /// later in Load and Shown.
        /// </summary>
        public FrmMain()
            {
            InitializeComponent();
            }

        private void FrmMain_Load(object sender, EventArgs e)
            {
            // IPAddress.Broadcast prints as 255.255.255.255.
            Console.WriteLine(IPAddress.Broadcast.ToString());

            // CommonInfo.Init is called before anything below reads CommonInfo, including the
            // command menu and column setup.
            CommonInfo.Init(javaMethoth1);
            LoadCommandMenu();

            CommonInfo.MainIco = Icon;

            cmdToolStripMenuItem.Visible = false;
            // The list view is created in code rather than in the designer. Right mouse down opens
            // the command menu, and double click opens the details window.
            LstView = new myListView();
            LstView.MouseDown += new MouseEventHandler(LstView_MouseDown);
            LstView.MouseMove += new MouseEventHandler(LstView_MouseMove);
            LstView.DoubleClick += LstView_DoubleClick;

            groupBox2.Controls.Add(LstView);

            CommonInfo.LoadlistViewColInfo(LstView, true);

            var versionParts = Assembly.GetExecutingAssembly().GetName().Version.ToString().Replace(" ", "").Split('.');
            this.Text = this.Text + "(V" + versionParts[0] + "." + versionParts[1] + "." + versionParts[2] + ")";

            statusStrip1.Items[0].Text = CommonInfo.get_English("系统启动时间") + " - " + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            statusStrip1.Items[1].Text = CommonInfo.get_English("就绪") + "...... ";

            // The language submenu is hidden when en.txt exists in the application path. The
            // checked item is what the language handlers test to ignore a click on the current
            // language.
            languageToolStripMenuItem.Visible = !File.Exists(CommonInfo.strAppPath + "\\en.txt");
            if (CommonInfo.LanguageType == 1)
                americanEnglishToolStripMenuItem.Checked = true;
            else
                simplifiedChineseToolStripMenuItem.Checked = true;
            colToolStripMenuItem.Visible = false;


            TcpServer = new Tcp_Server();
            // Listens on port 1399 with 30 as the third argument; the error text is returned
            // through strErrMsg.
            TcpServer.StartListen(1399, out string strErrMsg, 30);
            TcpServer.MessageStatu += TcpServer_MessageStatu;
            TcpServer.AcceptData += TcpServer_AcceptData;





            // Overrides the false set earlier: the 3D item shows only when bolViewGroup[2] is set
            // and 3D\run.exe exists under the startup path.
            colToolStripMenuItem.Visible = CommonInfo.bolViewGroup[2] && File.Exists(Application.StartupPath + "\\3D\\run.exe");
            
            }

        private void LstView_DoubleClick(object sender, EventArgs e)
            {
            // Without a selection nothing happens; otherwise the same details path as the menu
            // item is used.
            if (LstView.SelectedItems.Count < 1)
                {
                return;
                }
            toolStripMenuItemDetails_Click(null, null);
            }

        /// <summary>
        /// 取命令列表，创建右键菜单命令列表
        /// </summary>
        void LoadCommandMenu()
            {
            // Clearing instead of recreating lets this run again after the command editor changes
            // the list, while keeping the same menu object.
            if (RihgtMenu != null)
                RihgtMenu.Items.Clear();
            else
                RihgtMenu = new System.Windows.Forms.ContextMenuStrip();

            // repid is the menu index of the most recent top-level entry. An entry with a
            // non-empty strKey becomes a child of that entry, so a child must follow its parent.
            // For example, [A, B(key), C] gives A at 0 with child B, and C at 1.
            int repid = -1;
            for (int ii = 0; ii < CommonInfo.CommandList.Count; ii++)
                {
                if (CommonInfo.CommandList[ii].strKey.Length > 0)
                    {//子菜单
                    System.Windows.Forms.ToolStripItem tsmt = new System.Windows.Forms.ToolStripMenuItem(CommonInfo.CommandList[ii].name);
                    tsmt.Click += new System.EventHandler(RihgtMenuItemClick);
                    // The Tag holds the CommandList index as text. RihgtMenuItemClick parses it
                    // back and treats values below 100 as command indices.
                    tsmt.Tag = ii.ToString();
                    ((ToolStripDropDownItem)(RihgtMenu.Items[repid])).DropDownItems.Add(tsmt);
                    }
                else
                    {//主菜单
                    repid++;
                    // A top-level entry gets a click handler only if it has hex commands or a
                    // popup type above 2. Otherwise it only groups its children.
                    if (CommonInfo.CommandList[ii].hexcmd.Count > 0 || CommonInfo.CommandList[ii].bPopuBoxType > 2)
                        RihgtMenu.Items.Add(CommonInfo.CommandList[ii].name, null, new System.EventHandler(RihgtMenuItemClick));
                    else
                        RihgtMenu.Items.Add(CommonInfo.CommandList[ii].name, null, null);
                    RihgtMenu.Items[repid].Tag = ii.ToString();
                    // Popup types 2 and 4 stay hidden until factoryTestToolStripMenuItem_Click
                    // reveals them.
                    if (CommonInfo.CommandList[ii].bPopuBoxType == 2 || CommonInfo.CommandList[ii].bPopuBoxType == 4)
                        {
                        RihgtMenu.Items[repid].Visible = false;
                        }
                    }
                }
            ///添加 修改转发服务器
            RihgtMenu.Items.Add(get_English("修改转发服务器"), null, RihgtMenuItemClick);
            // The fixed tags 100, 103 and 200 sit above the command indices. That keeps them apart
            // only while CommandList has fewer than 100 entries.
            RihgtMenu.Items[RihgtMenu.Items.Count - 1].Tag = "100";

            RihgtMenu.Items.Add(get_English("数据详情"), null, RihgtMenuItemClick);
            RihgtMenu.Items[RihgtMenu.Items.Count - 1].Tag = "103";

            ///数据过滤
            RihgtMenu.Items.Add(get_English("筛选"));
            RihgtMenu.Items[RihgtMenu.Items.Count - 1].Tag = "200";
            // Each filter child is checked from the column's bShow flag and tagged with its
            // ColumnList index.
            Filter_Mnid = RihgtMenu.Items.Count - 1;
            ToolStripDropDownItem tspar = (ToolStripDropDownItem)RihgtMenu.Items[Filter_Mnid];
            for (int ii = 0; ii < CommonInfo.ColumnList.Count; ii++)
                {
                ToolStripMenuItem tsmt = new System.Windows.Forms.ToolStripMenuItem(CommonInfo.ColumnList[ii].name);
                tsmt.Checked = CommonInfo.ColumnList[ii].bShow;
                tsmt.Click += new System.EventHandler(ColRihgtMenuItemClick);
                tsmt.Tag = ii.ToString();
                tspar.DropDownItems.Add(tsmt);
                }
            }

        /// <summary>
        /// 筛选菜单 选项改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ColRihgtMenuItemClick(object sender, System.EventArgs e)
            {
            // The check is flipped by hand. Showing a column restores the saved colWidth, or 60 if
            // that is below 1. Hiding first saves the current width and then sets it to 0. For
            // example, hiding a 120-wide column stores 120, and showing it again restores 120.
            ToolStripMenuItem tx = (ToolStripMenuItem)sender;
            tx.Checked = !tx.Checked;
            int tspid = int.Parse(tx.Tag.ToString());
            if (tx.Checked)
                LstView.Columns[CommonInfo.ColumnList[tspid].vwColId].Width = CommonInfo.ColumnList[tspid].colWidth < 1 ? 60 : CommonInfo.ColumnList[tspid].colWidth;
            else
                {
                CommonInfo.ColumnList[tspid].colWidth = LstView.Columns[CommonInfo.ColumnList[tspid].vwColId].Width;
                LstView.Columns[CommonInfo.ColumnList[tspid].vwColId].Width = 0;
                }
            CommonInfo.ColumnList[tspid].bShow = tx.Checked;
            // Passes 1 or 0 as the new shown state for this column index.
            CommonInfo.setlistVwColShow(tspid, tx.Checked ? 1 : 0);
            }


        /// <summary>
        /// 右键菜单项点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RihgtMenuItemClick(object sender, System.EventArgs e)
            {
            // The selected row's Tag is used as the socket key, and SubItems[1] as the device
            // number.
            if (LstView.SelectedItems.Count < 1)
                {
                MessageBox.Show(get_English("请选择传感器模块！"));
                return;
                }
            if (LstView.SelectedItems.Count > 0)
                {
                string strKey = LstView.SelectedItems[0].Tag.ToString();
                string deviceNo = LstView.SelectedItems[0].SubItems[1].Text;
                int repid = int.Parse(((System.Windows.Forms.ToolStripItem)sender).Tag.ToString());
                // Tag 103 opens the details window. Any other tag of 100 or more opens
                // FrmSetIpPort with 100 - repid, which is 0 for tag 100. After that, it sends "04"
                // with ":" plus the entered value, waits 350 ms, and sends "02" with a fixed
                // payload.
                if (repid >= 100)
                    {
                    if (repid == 103)
                        {
                        toolStripMenuItemDetails_Click(null, null);
                        return;
                        }
                    FrmSetIpPort frm = new FrmSetIpPort(100 - repid);
                    frm.Icon = this.Icon;
                    frm.ShowDialog();
                    frm = null;
                    if (!CommonInfo.bEnterOK)
                        return;
                    socketudp.sendUdp_Hex(strKey, deviceNo, "04", ":" + CommonInfo.sEnterVal);
                    statusStrip1.Items[1].Text = CommonInfo.get_English("正在执行") + "【" + ((System.Windows.Forms.ToolStripItem)sender).Text + "】," + CommonInfo.get_English("请稍后") + "...... ";
                    // The 350 ms sleep blocks the UI thread between the two sends.
                    Thread.Sleep(350);
                    socketudp.sendUdp_Hex(strKey, deviceNo, "02", "FF AA 00 00 00");
                    // Sets the key's status to 0 after both sends.
                    socketudp.Set_Udp_Statu(strKey, 0);
                    statusStrip1.Items[1].Text = CommonInfo.get_English("就绪") + "...... ";
                    }
                else
                    {
                    // Commands with no hex strings and a popup type below 3 do nothing. Type 1
                    // asks for a Yes/No confirmation. Types 3 and 4 open FrmEqNo with the command
                    // name, 12 and the current device number. A cancelled dialog leaves bEnterOK
                    // false and stops the command.
                    if (CommonInfo.CommandList[repid].hexcmd.Count == 0 && CommonInfo.CommandList[repid].bPopuBoxType < 3)
                        return;
                    if (CommonInfo.CommandList[repid].bPopuBoxType == 1)
                        {
                        if (MessageBox.Show(CommonInfo.get_English("确定要") + "【" + CommonInfo.CommandList[repid].name + "】？", CommonInfo.get_English("系统提示"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                            return;
                        }
                    else if (CommonInfo.CommandList[repid].bPopuBoxType == 3)
                        {
                        FrmEqNo frm = new FrmEqNo(CommonInfo.CommandList[repid].name, 12, deviceNo);
                        frm.Icon = this.Icon;
                        frm.ShowDialog();
                        frm = null;
                        if (!CommonInfo.bEnterOK)
                            return;
                        }
                    else if (CommonInfo.CommandList[repid].bPopuBoxType == 4)
                        {
                        FrmEqNo frm = new FrmEqNo(CommonInfo.CommandList[repid].name, 12, deviceNo);
                        frm.Icon = this.Icon;
                        frm.ShowDialog();
                        frm = null;
                        if (!CommonInfo.bEnterOK)
                            return;
                        }

                    statusStrip1.Items[1].Text = CommonInfo.get_English("正在执行") + "【" + CommonInfo.CommandList[repid].name + "】," + CommonInfo.get_English("请稍后") + "...... ";
                    // isOK starts true, so a command that does not wait for a reply always reports
                    // success.
                    bool isOK = true;
                    // Commands that wait for a reply set the key's status to 1 before sending. It
                    // is set back to 0 at the end, whatever the result.
                    if (CommonInfo.CommandList[repid].bWaitReturn == 1)
                        socketudp.Set_Udp_Statu(strKey, 1);
                    // For popup types above 2, "01" carries the entered value. The following "02"
                    // send then uses the entered value in place of the old device number.
                    if (CommonInfo.CommandList[repid].bPopuBoxType > 2)
                        {
                        socketudp.sendUdp_Hex(strKey, deviceNo, "01", CommonInfo.sEnterVal);
                        Thread.Sleep(350);
                        socketudp.sendUdp_Hex(strKey, CommonInfo.sEnterVal, "02", "FF AA 00 00 00");
                        }
                    else
                        {
                        // Each hex string is sent with "02" and followed by a pause of jkTimes ms,
                        // taken in 10 ms slices with DoEvents between them. For example, jkTimes
                        // 35 loops at 35, 25, 15 and 5, so the pause is four 10 ms slices. A value
                        // of 0 or less gives no pause.
                        for (int ii = 0; ii < CommonInfo.CommandList[repid].hexcmd.Count; ii++)
                            {
                            socketudp.sendUdp_Hex(strKey, deviceNo, "02", CommonInfo.CommandList[repid].hexcmd[ii].strHex);
                            int tims = CommonInfo.CommandList[repid].hexcmd[ii].jkTimes;
                            while (tims > 0) //必须要有延时，否则出错
                                {
                                tims -= 10;
                                Application.DoEvents();

                                Thread.Sleep(10);
                                }
                            }
                        }
                    if (CommonInfo.CommandList[repid].bWaitReturn == 1)
                        {
                        isOK = false;
                        // Polls Get_Return_OK up to 120 times, with a 1 ms sleep and message
                        // pumping between polls. If no reply is seen, Get_ReturnAcc_OK gives the
                        // final answer.
                        int timeout = 120;
                        while (timeout > 0)
                            {
                            timeout--;
                            if (socketudp.Get_Return_OK(strKey))
                                {
                                isOK = true;
                                break;
                                }
                            Application.DoEvents();

                            Thread.Sleep(1);
                            }
                        if (!isOK)
                            isOK = socketudp.Get_ReturnAcc_OK(strKey);
                        }
                    if (isOK)
                        MessageBox.Show("[" + ((System.Windows.Forms.ToolStripItem)sender).Text + "]" + CommonInfo.get_English("设置成功") + "！");
                    else
                        MessageBox.Show("[" + ((System.Windows.Forms.ToolStripItem)sender).Text + "]" + CommonInfo.get_English("设置失败") + "！");
                    socketudp.Set_Udp_Statu(strKey, 0);
                    statusStrip1.Items[1].Text = CommonInfo.get_English("就绪") + "...... ";
                    }
                }
            }


        private void colToolStripMenuItem_Click(object sender, EventArgs e)
            {

            if (LstView.SelectedItems.Count < 1)
                {
                MessageBox.Show(get_English("请选择传感器模块！"));
                return;
                }

            // The device number is stored in CommonInfo.curDeviceNo before the window is shown.
            // One Control3D instance is shared and is only rebuilt once it has been disposed.
            CommonInfo.curDeviceNo = LstView.SelectedItems[0].SubItems[1].Text;
            if (CommonInfo.FrmControl3D == null || CommonInfo.FrmControl3D.IsDisposed)
                CommonInfo.FrmControl3D = new Control3D();

            CommonInfo.FrmControl3D.Show();
            // Setting TopMost briefly and then clearing it brings the window to the front without
            // leaving it always on top.
            CommonInfo.FrmControl3D.TopMost = true;
            Thread.Sleep(50);
            CommonInfo.FrmControl3D.TopMost = false;
            CommonInfo.FrmControl3D.setTilte();
            }

        private void cmdToolStripMenuItem_Click(object sender, EventArgs e)
            {
            FrmCommandInfo frm = new FrmCommandInfo();
            frm.Icon = this.Icon;
            frm.ShowDialog();
            frm.Dispose();
            // After the editor closes, the command data is reread and the right-click menu is
            // rebuilt from it.
            CommonInfo.ReadCommanInfo();
            LoadCommandMenu();
            }

        private void LstView_MouseDown(object sender, MouseEventArgs e)
            {
            // The command menu works only while the mode item is red, which is set by
            // curToolStripMenuItem_Click, and only when the list has rows.
            if (curToolStripMenuItem.ForeColor != Color.Red)
                return;
            if (e.Button == MouseButtons.Right)
                {
                if (LstView.Items.Count == 0)
                    return;
                this.RihgtMenu.Show(LstView, e.Location);
                }

            }

        private void curToolStripMenuItem_Click(object sender, EventArgs e)
            {
            // The item's colour holds the mode. Turning red selects list view type 0, and turning
            // black selects type 1 and hides the tooltip. Both ways stop receiving, wait 200 ms,
            // switch, restart receiving, and reset the pause item's text to match.
            if (curToolStripMenuItem.ForeColor != Color.Red)
                {
                curToolStripMenuItem.ForeColor = Color.Red;
                socketudp.StopAccept();
                Thread.Sleep(200);
                socketudp.showLstViewType(0);
                }
            else
                {
                curToolStripMenuItem.ForeColor = Color.Black;
                toolTip1.Hide(this);
                socketudp.StopAccept();
                Thread.Sleep(200);
                socketudp.showLstViewType(1);
                }
            socketudp.StartAccept();
            StopAcceptToolStripMenuItem.Text = get_English("暂停接收");
            }

        private void viewToolStripMenuItem_Click(object sender, EventArgs e)
            {
            // Red means recording is on. Stopping clears the flag first, then flushes and closes
            // the writer and offers to open the file in Notepad.
            if (viewToolStripMenuItem.ForeColor == Color.Red)
                {
                CommonInfo.bolRecordData = false;
                viewToolStripMenuItem.ForeColor = Color.Black;
                viewToolStripMenuItem.Text = get_English("开始记录");
                if (CommonInfo.RecordFileName != string.Empty)
                    {
                    CommonInfo.writeDataFile.Flush();
                    CommonInfo.writeDataFile.Close();
                    if (MessageBox.Show("Open the recorded file？", "Infomation", MessageBoxButtons.OKCancel) == DialogResult.OK)
                        {
                        Process.Start("notepad.exe", CommonInfo.RecordFileName);
                        }
                    }
                }
            else
                {
                viewToolStripMenuItem.Text = get_English("结束记录");
                viewToolStripMenuItem.ForeColor = Color.Red;

                // Starting creates a data folder under the startup path and names the file with
                // the yyyyMMddHHmmss pattern. The first line is the receive-time label followed by
                // the tab-separated column names.
                CommonInfo.RecordFileName = Application.StartupPath + "\\data";
                if (!Directory.Exists(CommonInfo.RecordFileName))
                    Directory.CreateDirectory(CommonInfo.RecordFileName);
                //目录
                CommonInfo.RecordFileName = CommonInfo.RecordFileName + "\\" + System.DateTime.Now.ToString("yyyyMMddHHmmss") + ".txt";
                CommonInfo.writeDataFile = new StreamWriter(CommonInfo.RecordFileName);
                StringBuilder sb = new StringBuilder();
                sb.Append(CommonInfo.get_English("接收时间"));
                for (int ii = 0; ii < CommonInfo.ColumnList.Count; ii++)
                    sb.Append("\t" + CommonInfo.ColumnList[ii].name);
                CommonInfo.writeDataFile.Write(sb.ToString() + "\r\n");
                // The flag is raised only after the header line has been written.
                CommonInfo.bolRecordData = true;
                }
            }

        private void FrmMain_FormClosed(object sender, FormClosedEventArgs e)
            {
            // Stops the timer, ends the process with the stored update-program id, and closes the
            // UDP socket, so that no timer tick runs after closing.
            timerAD.Enabled = false;
            CommonInfo.KillProgramPid(CommonInfo.UpdateProgram_ProcceseId, 10);
            socketudp.CloseSock();
            // A recording still running is ended so its buffered rows reach the file.
            if (CommonInfo.bolRecordData)
                {
                CommonInfo.bolRecordData = false;
                CommonInfo.writeDataFile.Close();
                }
            }

        private void LstView_MouseMove(object sender, MouseEventArgs e)
            {
            }

        private void FrmMain_Shown(object sender, EventArgs e)
            {
            
            // Runs after Load, so LstView already exists and sits in groupBox2. It toggles auto
            // search, starts the service, toggles the list mode once, and then arms the 5-second
            // timer.
            socketudp = new SocketUdp(LstView);
            AutoSearchToolStripMenuItem_Click(null, null);
            socketudp.StartService();
            curToolStripMenuItem_Click(null, null);
            timerAD.Enabled = true;

            }

        private void button1_Click(object sender, EventArgs e)
            {
            // Adds a row with three sub items and the tag 127.0.0.1. It then sends each hex string
            // of CommandList[1] to a fixed address and device number, 100 ms apart, counting
            // successful sends in tims. Exceptions are swallowed.
            LstView.Items.Add("");
            LstView.Items[0].SubItems.Add("12");
            LstView.Items[0].SubItems.Add("22");
            LstView.Items[0].SubItems.Add("33223");
            LstView.Items[0].Tag = "127.0.0.1";
            try
                {
                int tims = 0;
                for (int ii = 0; ii < CommonInfo.CommandList[1].hexcmd.Count; ii++)
                    {
                    if (socketudp.sendUdp_HexTest("192.168.0.218", "WT4700000000", CommonInfo.CommandList[1].hexcmd[ii].strHex))
                        tims++;
                    Thread.Sleep(100);//必须睡眠，否则线程栈不够用 
                    }
                
                }
            catch (Exception ex)
                {

                }
            }

        private void AutoSearchToolStripMenuItem_Click(object sender, EventArgs e)
            {
            // The menu text doubles as state, so the comparison only works if get_English returns
            // the same text each time.
            if (AutoSearchToolStripMenuItem.Text == get_English("自动搜索"))
                {
                AutoSearchToolStripMenuItem.Text = get_English("停止搜索");
                socketudp.Start_AutoSearch();
                }
            else
                {
                AutoSearchToolStripMenuItem.Text = get_English("自动搜索");
                socketudp.Stop_AutoSearch();
                }
            }

        private void StopAcceptToolStripMenuItem_Click(object sender, EventArgs e)
            {
            // curToolStripMenuItem_Click also resets this text after restarting receiving, which
            // keeps it in step with the socket.
            if (StopAcceptToolStripMenuItem.Text == get_English("暂停接收"))
                {
                socketudp.StopAccept();
                StopAcceptToolStripMenuItem.Text = get_English("接收数据");
                }
            else
                {
                socketudp.StartAccept();
                StopAcceptToolStripMenuItem.Text = get_English("暂停接收");
                }
            }

        private void simplifiedChineseToolStripMenuItem_Click(object sender, EventArgs e)
            {
            // Clicking the language already checked does nothing. Otherwise it writes "0" under
            // System/language in config.ini beside the executable, closes the socket and exits.
            // The new setting takes effect on the next start.
            if (simplifiedChineseToolStripMenuItem.Checked)
                return;
            ///修改配置文件
            ReadWriteInI.Init(Application.StartupPath + "\\config.ini");
            ReadWriteInI.WriteString("System", "language", "0", "");
            socketudp.CloseSock();
            MessageBox.Show("系统重新启动才生效");
            Application.Exit();
            }

        private void americanEnglishToolStripMenuItem_Click(object sender, EventArgs e)
            {
            // Same as the Chinese handler but writes "1", which Load reads back as English through
            // LanguageType.
            if (americanEnglishToolStripMenuItem.Checked)
                return;
            ///修改配置文件
            ReadWriteInI.Init(Application.StartupPath + "\\config.ini");
            ReadWriteInI.WriteString("System", "language", "1", "");
            socketudp.CloseSock();
            MessageBox.Show("System restart to take effect");
            Application.Exit();
            }

        private void wiredDistributionNetworkToolStripMenuItem_Click(object sender, EventArgs e)
            {
            // While the modal dialog is open, each ChangeStatuMessage it raises restarts the local
            // address search.
            WiredDistributionNetwork wired = new WiredDistributionNetwork();
            wired.ChangeStatuMessage += wired_ChangeStatuMessage;
            wired.Icon = Icon;

            wired.ShowDialog();
            wired.Dispose();
            }

        private void wired_ChangeStatuMessage(int MType)
            {
            // Clears the stored local address and starts auto search again, whatever value MType
            // has.
            socketudp.strLocalIpAddress = "";
            socketudp.Start_AutoSearch();
            }


        /// <summary>
        /// 实现接收TcpServer事件
        /// </summary>
        /// <param name="sIpAdress"></param>
        /// <param name="iStatu"></param>
        /// <param name="sMessage"></param>
        /// <param name="ListenPort"></param>
        private void TcpServer_MessageStatu(string sIpAdress, int iStatu, string sMessage, int ListenPort)
            {
           
            }


      

        /// <summary>
        /// 实现接收TcpServer事件
        /// </summary>
        /// <param name="sIpAdress"></param>
        /// <param name="iStatu"></param>
        /// <param name="packData"></param>
        /// <param name="datalen"></param>
        /// <param name="ListenPort"></param>
        private void TcpServer_AcceptData(string sIpAdress, int iStatu, byte[] packData, int datalen, int ListenPort)
            {

            }

     

        private void timerAD_Tick(object sender, EventArgs e)
            {
            // The 5000 ms timer fires only once, because it disables itself before ending the
            // stored update-program process. FormClosed repeats the same call.
            timerAD.Enabled = false;
            CommonInfo.KillProgramPid(CommonInfo.UpdateProgram_ProcceseId, 10);
            }

        private void factoryTestToolStripMenuItem_Click(object sender, EventArgs e)
            {
            // The command editor item appears only after the password dialog sets bEnterOK. That
            // same unlock also reveals the hidden top-level commands of popup types 2 and 4.
            FrmCheckPwd frmPwd = new FrmCheckPwd(0, "", "");
            frmPwd.Icon = this.Icon;
            frmPwd.ShowDialog();
            frmPwd = null;
            if (!CommonInfo.bEnterOK)
                {
                return;
                }
            cmdToolStripMenuItem.Visible = true;
            try
                {
                for (int ii = 0; ii < RihgtMenu.Items.Count; ii++)
                    {
                    // Only top-level items are checked, and tags of 100 or more are skipped, so
                    // only command indices reach CommandList. Parse errors are swallowed.
                    int repid = int.Parse(RihgtMenu.Items[ii].Tag.ToString());
                    if (repid < 100)
                        {
                        if (CommonInfo.CommandList[repid].bPopuBoxType == 2 || CommonInfo.CommandList[repid].bPopuBoxType == 4)
                            {
                            RihgtMenu.Items[ii].Visible = true;
                            }
                        }
                    }
                }
            catch (Exception ex)
                {
                }
            }


        /// <summary>
        /// 详情
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripMenuItemDetails_Click(object sender, EventArgs e)
            {
            // With no selection, the first row is selected. That lets a double click or menu open
            // work even when no row is highlighted.
            if (LstView.Items.Count == 0)
                {
                MessageBox.Show(get_English("请选择传感器模块！"));
                return;
                }
            if(LstView.SelectedItems.Count < 1)
                {
                LstView.Items[0].Selected = true;
                }
          
            string deviceNo = LstView.SelectedItems[0].SubItems[1].Text;
            // One FrmDetails is kept per device number. A missing, null or disposed entry is
            // replaced, and if TryAdd fails the method returns without showing a window.
            if (!CommonInfo.frmDetailsKeyConn.ContainsKey(deviceNo))
                {
                if (!CommonInfo.frmDetailsKeyConn.TryAdd(deviceNo, new FrmDetails(deviceNo)))
                    return;         
                }
            else
                {
                if(CommonInfo.frmDetailsKeyConn[deviceNo] == null || CommonInfo.frmDetailsKeyConn[deviceNo].IsDisposed)
                    CommonInfo.frmDetailsKeyConn[deviceNo] = new FrmDetails(deviceNo);
                }
            // The same TopMost toggle used for the 3D window brings this window to the front
            // without pinning it.
            CommonInfo.frmDetailsKeyConn[deviceNo].Show();
            CommonInfo.frmDetailsKeyConn[deviceNo].TopMost = true;
            Thread.Sleep(50);
            CommonInfo.frmDetailsKeyConn[deviceNo].TopMost = false;

            }
        }
    }
