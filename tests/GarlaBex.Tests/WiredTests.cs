/*
 * Drives the wired network setup window of a running main window against module_serial.py. That
 * Python process creates /dev/ttyUSB9 and prints to stdout each line ("got line") or byte packet
 * ("got bytes") the window writes to it. For each test, the constructor opens a fresh main window
 * with fresh ini copies. Dispose kills the serial process, closes the window and checks that every
 * queued dialog answer was used and none failed. Wired queues the window's steps with Ui.Answer
 * and one OK per expected message box, then clicks the menu item. Settings are checked afterwards
 * through the serial output and ReadWriteInI.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using ConfigHelper;
using Xunit;

namespace GarlaBex.Tests
{
    /// <summary>
    /// The wired network setup window, opened from the main window, against the serial module
    /// stand-in (which needs stubs/pty_modem.so preloaded, as the README says).
    /// </summary>
    public class WiredTests : IDisposable
    {
        private readonly FrmMain frm;
        private Process serial;
        private readonly List<string> serialLines = new List<string>();

        public WiredTests()
        {
            // Messages is static and shared by all tests, so it is cleared here; the checks read
            // it by position.
            Ui.Messages.Clear();
            // The serial process starts first so /dev/ttyUSB9 exists before the window can list
            // ports.
            StartSerial("");
            frm = Ui.Start();
        }

        public void Dispose()
        {
            // The serial process stops before the window closes. CheckAnswers runs last, so an
            // unused answer or a failure inside one fails the test only after cleanup is done.
            StopSerial();
            Ui.Stop(frm);
            Ui.CheckAnswers();
        }

        private void StartSerial(string args)
        {
            // The path climbs from the build output folder to the repository's stubs folder.
            string script = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../stubs/module_serial.py"));
            ProcessStartInfo info = new ProcessStartInfo("python3", "-u " + script + " " + args);
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            serial = Process.Start(info);
            // Output arrives on a pool thread, hence the lock. e.Data is null when the stream
            // ends, which is why later filters skip nulls.
            serial.OutputDataReceived += (sender, e) => { lock (serialLines) serialLines.Add(e.Data); };
            serial.BeginOutputReadLine();
            Assert.True(Ui.WaitFor(() => File.Exists("/dev/ttyUSB9")));
        }

        private void StopSerial()
        {
            serial.Kill();
            serial.WaitForExit();
            // Removing the device file lets the next StartSerial wait for the new process's device
            // rather than find the old one.
            File.Delete("/dev/ttyUSB9");
        }

        private bool SerialGot(string line)
        {
            return Ui.WaitFor(() => { lock (serialLines) return serialLines.Contains(line); });
        }

        /// <summary>
        /// Opens the window from the system menu, runs setup on it once the stand-in's port is
        /// listed and selected, then closes it.
        /// </summary>
        private void Wired(Action<Form> setup, int iBoxes = 0, bool bSelectPort = true)
        {
            // The port list can fill after the window opens, so the step waits for it. bSelectPort
            // false leaves no port chosen, which reaches the choose-a-port message. The iBoxes OKs
            // are answered in order after this step, as setup raises their boxes.
            Ui.Answer("WiredDistributionNetwork", f =>
            {
                ComboBox ports = Ui.Find<ComboBox>(f, "cmbSerialPort");
                Assert.True(Ui.WaitFor(() => ports.Items.Contains("/dev/ttyUSB9")));
                if (bSelectPort)
                    ports.SelectedItem = "/dev/ttyUSB9";
                setup(f);
                f.Close();
            });
            for (int i = 0; i < iBoxes; i++)
                Ui.AnswerBox();
            // The menu item is a private field, reached by reflection.
            Ui.Field<ToolStripMenuItem>(frm, "wiredDistributionNetworkToolStripMenuItem").PerformClick();
        }

        private static void Enter(Form f, string name, string text)
        {
            Ui.Find<TextBox>(f, name).Text = text;
        }

        private static void Click(Form f, string name)
        {
            Ui.Find<Button>(f, name).PerformClick();
        }

        [Fact]
        public void WifiProtocolAndServerAreSetSavedAndFollowedByData()
        {
            // Auto search is switched on before setup; once setup is done, the socket on loopback
            // port 1400 must receive at least one packet.
            Ui.Field<ToolStripMenuItem>(frm, "AutoSearchToolStripMenuItem").PerformClick();
            string status = "", raw = "";
            using (UdpClient search = new UdpClient(new IPEndPoint(IPAddress.Loopback, 1400)))
            {
                Wired(f =>
                {
                    Enter(f, "txtWiFiname", "Lab");
                    Enter(f, "txtWifipassword", "pw");
                    Ui.Find<RadioButton>(f, "radioCustomServer").Checked = true;
                    Ui.Find<RadioButton>(f, "radioUDP").Checked = true;
                    Enter(f, "txtIPAddress", "127.0.0.1");
                    Enter(f, "txtPort", "1399");
                    // The status label and the data window, reached through the private tmpDataFrm
                    // field, are read inside the step, before the window closes.
                    Click(f, "btnDistributionNetwork");
                    status = Ui.Find<Label>(f, "lblTipMsg").Text;
                    TextBox data = Ui.Find<TextBox>(Ui.Field<FrmTmpData>(f, "tmpDataFrm"), "txtData");
                    Assert.True(Ui.WaitFor(() => data.Text.Contains("DATA 2")));
                    raw = data.Text;
                });
                Assert.True(Ui.WaitFor(() => search.Available > 0));
            }
            Assert.Equal("服务器连接成功！", status);
            Assert.Contains("DATA 2 acc=0.01,0.02,0.98\r\n", raw);
            Assert.True(SerialGot("got line: WITWIFI:\"Lab\",\"pw\""));
            Assert.True(SerialGot("got line: UDPIP:127.0.0.1,1399"));
            Assert.True(SerialGot("got line: WITSTART"));
            // All six settings are saved under WiFiConfiguration; custom server and UDP store
            // AtMode 1 and ServerType 2.
            Assert.Equal(new[] { "Lab", "pw", "1", "2", "127.0.0.1", "1399" },
                new[] { "WIFIName", "WIFIPwd", "AtMode", "ServerType", "AtDefineIP", "AtDefinePort" }.Select(k => ReadWriteInI.ReadString("WiFiConfiguration", k, "")));
            // A module that echoes each line, then sends its data lines two to a read, with the
            // saved settings.
            StopSerial();
            // The window reopens filled with the saved values, so only the button is clicked. Both
            // lines of a two-line read must appear, each ending in CRLF.
            StartSerial("--echo --lines 2");
            Wired(f =>
            {
                Assert.Equal("Lab", Ui.Find<TextBox>(f, "txtWiFiname").Text);
                Assert.True(Ui.Find<RadioButton>(f, "radioCustomServer").Checked);
                Assert.True(Ui.Find<RadioButton>(f, "radioUDP").Checked);
                Click(f, "btnDistributionNetwork");
                status = Ui.Find<Label>(f, "lblTipMsg").Text;
                TextBox data = Ui.Find<TextBox>(Ui.Field<FrmTmpData>(f, "tmpDataFrm"), "txtData");
                Assert.True(Ui.WaitFor(() => data.Text.Contains("DATA 4")));
                raw = data.Text;
            });
            Assert.Equal("服务器连接成功！", status);
            Assert.Contains("DATA 3 acc=0.01,0.02,0.98\r\nDATA 4 acc=0.01,0.02,0.98\r\n", raw);
        }

        [Fact]
        public void BadEntriesAndAnUnansweredStepAreReported()
        {
            string[] statuses = new string[3];
            // With no port selected, the button raises only the choose-a-port box, so one OK is
            // queued.
            Wired(f =>
            {
                Enter(f, "txtWiFiname", "Lab");
                Click(f, "btnDistributionNetwork");
            }, 1, false);
            // An empty Wi-Fi name, then a custom server with no IP, then an invalid IP each raise
            // one box, so three OKs are queued. An empty port is reported only in the status
            // label.
            Wired(f =>
            {
                Click(f, "btnDistributionNetwork");
                Enter(f, "txtWiFiname", "Lab");
                Ui.Find<RadioButton>(f, "radioCustomServer").Checked = true;
                Click(f, "btnDistributionNetwork");
                Enter(f, "txtIPAddress", "not-an-ip");
                Click(f, "btnDistributionNetwork");
                Enter(f, "txtIPAddress", "127.0.0.1");
                Enter(f, "txtPort", "");
                Click(f, "btnDistributionNetwork");
                statuses[0] = Ui.Find<Label>(f, "lblTipMsg").Text;
            }, 3);
            // Each window step also records the form's caption, which is mapped to the form's type
            // name here.
            Assert.Equal(new[] { "WiredDistributionNetwork", "请选择串口", "WiredDistributionNetwork", "WIFI名称不可为空", "请输入自定义服务器IP地址！", "非法IP地址" }, Ui.Messages.Select(m => m == "有线配网" ? "WiredDistributionNetwork" : m));
            Assert.Equal("请输入自定义通信端口！", statuses[0]);

            StopSerial();
            // With --no-answer ip, setup ends in the protocol failure box, answered by the single
            // OK.
            StartSerial("--no-answer ip");
            Wired(f =>
            {
                Enter(f, "txtWiFiname", "Lab");
                Click(f, "btnDistributionNetwork");
            }, 1);
            Assert.Equal("设备通信协议配置失败,请重试！", Ui.Messages.Last());
        }

        [Fact]
        public void PcAddressIsCheckedSentAndSaved()
        {
            Wired(f =>
            {
                Enter(f, "txtDvIp", "");
                Click(f, "btnPCIPSetUp");
                Enter(f, "txtDvIp", "pc");
                Click(f, "btnPCIPSetUp");
                Enter(f, "txtDvIp", "127.0.0.1");
                Click(f, "btnPCIPSetUp");
            }, 2);
            // Skip(1) drops the window caption. An empty address and a non-address each raise a
            // box. The valid address is sent as WIT plus the IP and saved as DvIp.
            Assert.Equal(new[] { "请正确输入IP地址", "非法IP地址" }, Ui.Messages.Skip(1));
            Assert.True(SerialGot("got line: WIT127.0.0.1"));
            Assert.Equal("127.0.0.1", ReadWriteInI.ReadString("PCConfiguration", "DvIp", ""));
        }

        [Fact]
        public void CalibrationsAndReturnRateSendTheirBytes()
        {
            Wired(f =>
            {
                // Both calibration clicks and the rate change send byte packets; only the magnetic
                // calibration raises a box, and its OK ends that calibration.
                Click(f, "btnAccrualCalibration");
                Click(f, "btnMagneticFieldCalibration");
                Ui.Find<RadioButton>(f, "radioCurHostComputer").Checked = true;
                Ui.Find<ComboBox>(f, "cmbReturnFrequency").SelectedIndex = 3;
            }, 1);
            Assert.Equal("请分别绕XYZ轴均匀转动圆圈,操作完成后点击[确定]退出！", Ui.Messages.Last());
            // These are the seven packets in send order: two for the accelerometer, three for the
            // magnetic field and two for rate index 3. Each group ends with ff aa 00 00 00.
            string[] expected = { "ff aa 01 01 00", "ff aa 00 00 00", "ff aa 01 07 00", "ff aa 01 00 00", "ff aa 00 00 00", "ff aa 68 64 00", "ff aa 00 00 00" };
            // Waits for exactly seven byte lines, then compares them in order.
            Assert.True(Ui.WaitFor(() => { lock (serialLines) return serialLines.Count(l => l != null && l.StartsWith("got bytes")) == 7; }));
            lock (serialLines)
                Assert.Equal(expected.Select(b => "got bytes: " + b), serialLines.Where(l => l != null && l.StartsWith("got bytes")));
        }
    }
}
