/*
 * Drives the main window end to end over loopback, with the test's own UdpClient module playing
 * the sensor module. Show sends that socket's reading and waits until the matching row appears.
 * Commands reads the window's commands on a pool thread and can echo their first 13 bytes as a
 * reply. The constructor calls Start(true) and Restart calls Start(false), so each test begins
 * with a new window. Dispose closes the module socket before stopping the window and calling
 * Ui.CheckAnswers.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using ConfigHelper;
using Xunit;

namespace GarlaBex.Tests
{
    /// <summary>
    /// The main window's work, each from the program's start, with the test as the modules.
    /// </summary>
    public class MainWindowTests : IDisposable
    {
        private FrmMain frm;
        private ListView lst;
        /// <summary>
        /// One socket per test instance: Show sends readings from it and Commands reads the
        /// window's commands on it. Tests that need a second module open their own socket.
        /// </summary>
        private readonly UdpClient module = Ui.Module();

        public MainWindowTests()
        {
            // Cleared first because tests index Ui.Messages by position, as in Messages[1] or
            // Skip(3), counting from this test's start.
            Ui.Messages.Clear();
            Start(true);
        }

        public void Dispose()
        {
            module.Close();
            Ui.Stop(frm);
            Ui.CheckAnswers();
        }

        /// <summary>
        /// The constructor passes true and Restart passes false; the filter and language tests rely
        /// on this to check that their settings survive a restart.
        /// </summary>
        private void Start(bool bFreshIni)
        {
            frm = Ui.Start(bFreshIni);
            lst = Ui.Field<ListView>(frm, "LstView");
        }

        private void Restart()
        {
            Ui.Stop(frm);
            Start(false);
        }

        private ToolStripMenuItem Menu(string name)
        {
            return Ui.Field<ToolStripMenuItem>(frm, name);
        }

        private ToolStripItem RightMenu(params string[] path)
        {
            ToolStripItemCollection items = Ui.Field<ContextMenuStrip>(frm, "RihgtMenu").Items;
            ToolStripItem item = null;
            // Each name is looked up among the previous item's drop-down items. An item that is
            // not a ToolStripMenuItem leaves items null for any further name.
            foreach (string text in path)
            {
                item = Ui.MenuItem(items, text);
                items = item is ToolStripMenuItem ? ((ToolStripMenuItem)item).DropDownItems : null;
            }
            return item;
        }

        /// <summary>
        /// Sends a reading as module no (acceleration X, angle X/Y/Z raw) and waits for its row.
        /// </summary>
        private ListViewItem Show(string no, short accX = 8192, short roll = 0, short pitch = 0, short yaw = 0, UdpClient from = null)
        {
            // Acceleration Z is fixed at 16384 and the last five values at 100, 200, 300, 2550 and
            // 370. The first decoding test expects these as 100, 200, 300, 25.50 and 3.70.
            Ui.Send(from ?? module, Ui.Reading(no, accX, 0, 16384, 0, 0, 0, roll, pitch, yaw, 100, 200, 300, 2550, 370));
            // 8192 / 2048.0 gives "4.000", -8192 gives "-4.000" and 0 gives "0.000"; the invariant
            // culture keeps the decimal point a dot.
            string accText = (accX / 2048.0).ToString("F3", System.Globalization.CultureInfo.InvariantCulture);
            ListViewItem row = null;
            // A row counts only once both the module number and the new acceleration text show, so
            // a row still holding the previous reading is not taken.
            Assert.True(Ui.WaitFor(() => (row = lst.Items.Cast<ListViewItem>().LastOrDefault(i => i.SubItems[1].Text == no && i.SubItems[2].Text == accText)) != null));
            return row;
        }

        /// <summary>
        /// Receives count commands as the module, answering each when bAnswer.
        /// </summary>
        private Task<byte[][]> Commands(int count, bool bAnswer)
        {
            // Runs on a pool thread so the test thread is free to click the menu while replies go
            // back. The receives happen in order, and ToArray finishes the task only after all
            // count datagrams have arrived.
            return Task.Run(() => Enumerable.Range(0, count).Select(i =>
            {
                IPEndPoint from = null;
                byte[] pack = module.Receive(ref from);
                // The reply is the command's first 13 bytes. The assertions show these to be a
                // type byte followed by the module number padded to 12 characters.
                if (bAnswer)
                    module.Send(pack, 13, from);
                return pack;
            }).ToArray());
        }

        [Fact]
        public void StartShowsTitleColumnsAndStatus()
        {
            Assert.Matches(@"\(V\d+\.\d+\.\d+\)$", frm.Text);
            Assert.Equal(16, lst.Columns.Count);
            Assert.Equal("接收时间", lst.Columns[0].Text);
            Assert.Equal("模块编号", lst.Columns[1].Text);
            Assert.Equal(60, lst.Columns[2].Width);
            Assert.Equal(0, lst.Columns[15].Width);
            StatusStrip status = Ui.Field<StatusStrip>(frm, "statusStrip1");
            Assert.StartsWith("系统启动时间 - " + DateTime.Now.ToString("yyyy-MM-dd"), status.Items[0].Text);
            Assert.StartsWith("就绪", status.Items[1].Text);
            Assert.Equal("停止搜索", Menu("AutoSearchToolStripMenuItem").Text);
        }

        [Fact]
        public void ReadingsAreDecodedOneRowPerModuleOrARunningList()
        {
            using (UdpClient second = Ui.Module())
            {
                // Acceleration X 8192 and Z 16384 are expected as 4.000 and 8.000, and roll 8192
                // and yaw -16384 as 45.000 and -90.000.
                ListViewItem row = Show("WT0001", 8192, 8192, 0, -16384);
                Assert.Equal(new[] { "4.000", "0.000", "8.000", "0.000", "0.000", "0.000", "45.000", "0.000", "-90.000", "100", "200", "300", "25.50", "3.70" },
                    row.SubItems.Cast<ListViewItem.ListViewSubItem>().Skip(2).Select(s => s.Text));
                Show("WT0002", from: second);
                // A new reading from the same module updates the same ListViewItem in place, while
                // another module adds a row.
                Assert.Same(row, Show("WT0001", -8192));
                Assert.Equal(2, lst.Items.Count);

                // After this toggle, two readings of one module leave two rows; after toggling
                // back, the same two readings leave a single row.
                Menu("curToolStripMenuItem").PerformClick();
                Show("WT0001");
                Show("WT0001", 0);
                Assert.Equal(2, lst.Items.Count);
                Menu("curToolStripMenuItem").PerformClick();
                Show("WT0001");
                Show("WT0001", 0);
                Assert.Single(lst.Items);
            }
        }

        [Fact]
        public void PauseDropsReadingsUntilResumed()
        {
            ListViewItem row = Show("WT0003");
            Menu("StopAcceptToolStripMenuItem").PerformClick();
            Assert.Equal("接收数据", Menu("StopAcceptToolStripMenuItem").Text);
            Ui.Send(module, Ui.Reading("WT0003", 0));
            // Half a second of pumping gives the paused window time to take the reading in. The
            // row still showing 4.000 shows the reading was dropped.
            Ui.Pump(500);
            Assert.Equal("4.000", row.SubItems[2].Text);
            Menu("StopAcceptToolStripMenuItem").PerformClick();
            Ui.Send(module, Ui.Reading("WT0003", 0));
            Assert.True(Ui.WaitFor(() => row.SubItems[2].Text == "0.000"));
        }

        [Fact]
        public void SearchReachesTheModulesUntilStopped()
        {
            using (UdpClient search = new UdpClient(new IPEndPoint(IPAddress.Loopback, 1400)))
            {
                search.Client.ReceiveTimeout = 3000;
                IPEndPoint from = null;
                Assert.Equal("\u0003127.0.0.1", Encoding.ASCII.GetString(search.Receive(ref from)));
                Menu("AutoSearchToolStripMenuItem").PerformClick();
                Assert.Equal("自动搜索", Menu("AutoSearchToolStripMenuItem").Text);
                Ui.Pump(300);
                // Datagrams sent before the stop took effect are drained first. Then 1.5 seconds
                // without a new one show that the search has ended.
                while (search.Available > 0)
                    search.Receive(ref from);
                Ui.Pump(1500);
                Assert.Equal(0, search.Available);
            }
        }

        [Fact]
        public void RecordWritesHeaderAndRowsAndTheDataLogs()
        {
            Show("WT0005");
            Menu("viewToolStripMenuItem").PerformClick();
            Show("WT0005", 0);
            Ui.AnswerBox(DialogResult.Cancel);
            Menu("viewToolStripMenuItem").PerformClick();
            string[] lines = File.ReadAllLines(CommonInfo.RecordFileName.Replace('\\', '/'));
            Assert.Equal("接收时间\t模块编号\t加速度X(g)", string.Join("\t", lines[0].Split('\t').Take(3)));
            // The file has two lines: the header and the reading sent while recording. The WT0005
            // reading sent before the first click is not in it.
            Assert.Equal(2, lines.Length);
            Assert.Equal(new[] { "WT0005", "0.000" }, lines[1].Split('\t').Skip(1).Take(2));
            File.Delete(CommonInfo.RecordFileName.Replace('\\', '/'));
            string log = File.ReadAllText(CommonInfo.curAppPath + "data/" + DateTime.Now.ToString("yyyyMMdd/HH") + ".log");
            // Each reading also lands in the hourly log under data/, and its module number in
            // EquipmentNoList.txt.
            Assert.Contains(",WT0005,0.000,0.000,8.000,", log);
            Assert.Contains("WT0005", File.ReadAllLines(CommonInfo.curAppPath + "data/EquipmentNoList.txt"));
            // Closing the window while recording keeps the rows recorded so far.
            Menu("viewToolStripMenuItem").PerformClick();
            Show("WT0005");
            string recorded = CommonInfo.RecordFileName.Replace('\\', '/');
            // The restart happens with recording still on, and the file read afterwards keeps its
            // header and one row.
            Restart();
            Assert.Equal(2, File.ReadAllLines(recorded).Length);
            File.Delete(recorded);
            Assert.Contains("WT0005", CommonInfo.EquipmentNoList);
        }

        [Fact]
        public void FilterHidesAColumnAcrossRestarts()
        {
            Show("WT0006");
            RightMenu("筛选", "加速度X(g)").PerformClick();
            Assert.Equal(0, lst.Columns[2].Width);
            Restart();
            Assert.Equal(0, lst.Columns[2].Width);
            // After the restart the column stays hidden but the item reads unchecked, and one
            // click brings the width back to 60.
            Assert.False(((ToolStripMenuItem)RightMenu("筛选", "加速度X(g)")).Checked);
            RightMenu("筛选", "加速度X(g)").PerformClick();
            Assert.Equal(60, lst.Columns[2].Width);
            Restart();
            Assert.Equal(60, lst.Columns[2].Width);
        }

        [Fact]
        public void CommandsAreSentAndTheirRepliesChecked()
        {
            Show("WT0007").Selected = true;
            Task<byte[][]> sent = Commands(2, true);
            Ui.AnswerBox();
            RightMenu("设置", "加速度校准").PerformClick();
            Assert.Equal("[加速度校准]设置成功！", Ui.Messages.Last());
            // The first command is type byte 2, then "WT0007" with six spaces, then FF AA 01 01
            // 00. The second command ends in FF AA 00 00 00.
            Assert.Equal("02 57 54 30 30 30 37 20 20 20 20 20 20 FF AA 01 01 00", BitConverter.ToString(sent.Result[0]).Replace('-', ' '));
            Assert.Equal(new byte[] { 0xFF, 0xAA, 0, 0, 0 }, sent.Result[1].Skip(13));

            // Without replies the same command is reported as failed. Wait makes sure both
            // datagrams are taken off the socket so they cannot reach the next Commands task.
            sent = Commands(2, false);
            Ui.AnswerBox();
            RightMenu("设置", "加速度校准").PerformClick();
            Assert.Equal("[加速度校准]设置失败！", Ui.Messages.Last());
            sent.Wait();

            Ui.AnswerBox(DialogResult.No);
            RightMenu("恢复出厂设置").PerformClick();
            Ui.Pump(300);
            // After No and 300 ms of pumping, no datagram waits on the module socket.
            Assert.Equal(0, module.Available);

            sent = Commands(2, true);
            // The first answer leaves the number empty and is refused with a message; the second
            // answer gives WT0077.
            Ui.AnswerInput("FrmEqNo", "txtEqNo", "");
            Ui.AnswerBox();
            Ui.AnswerInput("FrmEqNo", "txtEqNo", "WT0077");
            Ui.AnswerBox();
            RightMenu("修改设备编号").PerformClick();
            // Skip(3) passes over the messages of this test's earlier steps.
            Assert.Equal(new[] { "修改设备编号", "设备编号不可为空！", "修改设备编号", "[修改设备编号]设置成功！" }, Ui.Messages.Skip(3));
            // The rename command is type byte 1, the old number padded to 12 characters, and then
            // the new number.
            Assert.Equal("\u0001WT0007      WT0077", Encoding.ASCII.GetString(sent.Result[0]));
            Assert.Equal("\u0002WT0077      ", Encoding.ASCII.GetString(sent.Result[1], 0, 13));
            Show("WT0077");
            Assert.Single(lst.Items);
        }

        [Fact]
        public void ForwardingServerIsCheckedAndSent()
        {
            Show("WT0008").Selected = true;
            Task<byte[][]> sent = Commands(2, false);
            // The dialog is tried four times: empty address, invalid address, empty port, then a
            // valid pair. Only the three invalid tries are followed by Ui.AnswerBox, matching the
            // alternating Ui.Messages asserted below.
            foreach (string[] entry in new[] { new[] { "", "" }, new[] { "300.1.1.1", "" }, new[] { "127.0.0.1", "" }, new[] { "127.0.0.1", "1500" } })
            {
                Ui.Answer("FrmSetIpPort", f =>
                {
                    Ui.Find<TextBox>(f, "txtIp").Text = entry[0];
                    Ui.Find<TextBox>(f, "txtPort").Text = entry[1];
                    Ui.Find<Button>(f, "btnOK").PerformClick();
                });
                if (entry[1] != "1500")
                    Ui.AnswerBox();
            }
            RightMenu("修改转发服务器").PerformClick();
            Assert.Equal(new[] { "修改UDP服务器", "地址不可为空！", "修改UDP服务器", "非法IP地址！", "修改UDP服务器", "端口不可为空！", "修改UDP服务器" }, Ui.Messages);
            Assert.Equal("\u0004WT0008      :127.0.0.1:1500", Encoding.ASCII.GetString(sent.Result[0]));
            Assert.Equal(new byte[] { 0xFF, 0xAA, 0, 0, 0 }, sent.Result[1].Skip(13));
        }

        [Fact]
        public void DetailsWindowFollowsItsModule()
        {
            Show("WT0009").Selected = true;
            Menu("toolStripMenuItemDetails").PerformClick();
            // Details windows are kept by module number, and a second click returns the same
            // window instead of a new one.
            FrmDetails details = CommonInfo.frmDetailsKeyConn["WT0009"];
            ListView values = Ui.Find<ListView>(details, "lstValues");
            Assert.Equal("加速度", values.Items[1].Group.Header);
            Show("WT0009", -8192);
            Assert.True(Ui.WaitFor(() => values.Items[1].SubItems[1].Text == "-4.000"));
            Menu("toolStripMenuItemDetails").PerformClick();
            Assert.Same(details, CommonInfo.frmDetailsKeyConn["WT0009"]);
            details.Close();
        }

        [Fact]
        public void View3DIsSentTheSelectedModulesAngles()
        {
            Ui.AnswerBox();
            // The handler is called through reflection with a null sender and null arguments. With
            // no row selected, the expected message asks for a sensor module to be chosen.
            typeof(FrmMain).GetMethod("colToolStripMenuItem_Click", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(frm, new object[] { null, null });
            Assert.Equal("请选择传感器模块！", Ui.Messages.Last());
            using (UdpClient viewer = new UdpClient(new IPEndPoint(IPAddress.Loopback, 2008)))
            {
                viewer.Client.ReceiveTimeout = 3000;
                Show("WT0010").Selected = true;
                typeof(FrmMain).GetMethod("colToolStripMenuItem_Click", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(frm, new object[] { null, null });
                Assert.Equal("3D - WT0010", CommonInfo.FrmControl3D.Text);
                // Raw angles 1820, -3641 and 16384 are expected back from ReadAngles as roll 10.0,
                // pitch -20.0 and yaw 90.0 after rounding to one decimal.
                Show("WT0010", 0, 1820, -3641, 16384);
                IPEndPoint from = null;
                double[] angles = Viewer3D.Program.ReadAngles(viewer.Receive(ref from));
                Assert.Equal(new[] { 10.0, -20.0, 90.0 }, angles.Select(a => Math.Round(a, 1)));
            }
            CommonInfo.FrmControl3D.Close();
        }

        [Fact]
        public void FactoryTestNeedsThePassword()
        {
            Ui.AnswerInput("FrmCheckPwd", "txtPwd", "guess");
            Ui.AnswerBox();
            Ui.Answer("FrmCheckPwd", f => Ui.Find<Button>(f, "btnCancel").PerformClick());
            Menu("factoryTestToolStripMenuItem").PerformClick();
            Assert.Equal("密码错误！", Ui.Messages[1]);
            Assert.False(Menu("cmdToolStripMenuItem").Available);
            Assert.False(RightMenu("磁场校准").Available);

            // A known password is written to the config, so the second try succeeds and the
            // factory items become available.
            ReadWriteInI.WriteString("System", "Password", "test-only", "");
            Ui.AnswerInput("FrmCheckPwd", "txtPwd", "test-only");
            Menu("factoryTestToolStripMenuItem").PerformClick();
            Assert.True(Menu("cmdToolStripMenuItem").Available);
            Assert.True(RightMenu("磁场校准").Available);
            Assert.True(RightMenu("出厂编号设置").Available);
        }

        [Fact]
        public void CommandEditorAddsAWorkingSubCommand()
        {
            // The second hex string is typed in lower case, and the stored Data_3 shows it
            // upper-cased. Each part is stored with its wait after a comma, and 0 where no wait
            // was typed.
            Ui.Answer("FrmCommandInfo", f =>
            {
                Ui.Find<TextBox>(f, "txtName").Text = "新指令";
                Ui.Find<ComboBox>(f, "cmbParent").SelectedItem = "设置";
                Ui.Find<TextBox>(f, "txtHex1").Text = "FF AA 01 04 00";
                Ui.Find<TextBox>(f, "txtWait1").Text = "100";
                Ui.Find<TextBox>(f, "txtHex2").Text = "ff aa 00 00 00";
                Ui.Find<CheckBox>(f, "chkReturn").Checked = true;
                Ui.Find<Button>(f, "btn0").PerformClick();
                f.Close();
            });
            Ui.AnswerBox();
            typeof(FrmMain).GetMethod("cmdToolStripMenuItem_Click", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(frm, new object[] { null, null });
            Assert.Equal("新增指令成功", Ui.Messages.Last());
            // Count becomes 8 and the new command is stored under index 3, with its parent, a
            // return check of 1 and box type 0.
            Assert.Equal("8", ReadWriteInI.ReadString("CommandInfo", "Count", ""));
            Assert.Equal(new[] { "新指令", "FF AA 01 04 00,100|FF AA 00 00 00,0", "设置", "1", "0" },
                new[] { "Name_3", "Data_3", "PKey_3", "chckRlst_3", "PopuBoxType_3" }.Select(k => ReadWriteInI.ReadString("CommandInfo", k, "")));

            Show("WT0012").Selected = true;
            Task<byte[][]> sent = Commands(2, true);
            Ui.AnswerBox();
            RightMenu("设置", "新指令").PerformClick();
            Assert.Equal("[新指令]设置成功！", Ui.Messages.Last());
            // After the 13-byte header, the first command is exactly the first hex string typed in
            // the editor.
            Assert.Equal(new byte[] { 0xFF, 0xAA, 1, 4, 0 }, sent.Result[0].Skip(13));
        }

        [Fact]
        public void LanguageIsWrittenAndUsedAfterTheRestart()
        {
            Ui.AnswerBox();
            Menu("americanEnglishToolStripMenuItem").PerformClick();
            // The config is opened again so that the checked value is the one in config.ini.
            ReadWriteInI.Init(Application.StartupPath + "\\config.ini");
            Assert.Equal("1", ReadWriteInI.ReadString("System", "language", ""));
            Restart();
            Assert.Equal(new[] { "Current data", "Stop-search" }, new[] { Menu("curToolStripMenuItem").Text, Menu("AutoSearchToolStripMenuItem").Text });
            Assert.Equal(new[] { "Receiving time", "Module No." }, new[] { lst.Columns[0].Text, lst.Columns[1].Text });
            Assert.NotNull(RightMenu("Settings", "Acceleration calibration"));
            // The columns were read again in English: the details window has each group once.
            Show("WT0013").Selected = true;
            Menu("toolStripMenuItemDetails").PerformClick();
            ListView values = Ui.Find<ListView>(CommonInfo.frmDetailsKeyConn["WT0013"], "lstValues");
            Assert.Equal(new[] { "Acceleration", "Angular velocity", "Angle", "Magnetic field" }, values.Groups.Cast<ListViewGroup>().Select(g => g.Header));
            CommonInfo.frmDetailsKeyConn["WT0013"].Close();
            Ui.AnswerBox();
            Menu("simplifiedChineseToolStripMenuItem").PerformClick();
            Restart();
            Assert.Equal(new[] { "当前数据", "接收时间" }, new[] { Menu("curToolStripMenuItem").Text, lst.Columns[0].Text });
        }
    }
}
