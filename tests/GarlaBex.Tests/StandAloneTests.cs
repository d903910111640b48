/*
 * Tests the parts that work without the main window: Tcp_Server's connect, data and disconnect
 * events, WriteDATA's log files under CommonInfo.curAppPath, CommonInfo's calls that start and
 * kill processes, and ShowTooltip. The process test relies on touch, sleep, sh and /proc being
 * present.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using SocketCommunication;
using Xunit;

namespace GarlaBex.Tests
{
    /// <summary>
    /// The TCP server and the public calls that stand alone.
    /// </summary>
    public class StandAloneTests
    {
        [Fact]
        public void TcpServerRaisesConnectDataAndDisconnect()
        {
            Tcp_Server server = new Tcp_Server();
            Assert.True(server.StartListen(13990, out string strErr, 30));
            List<string> events = new List<string>();
            // Events are raised on server threads, hence the lock. Status 1 comes with the connect
            // and 0 with the disconnect, each carrying the listening port.
            server.MessageStatu += (ip, statu, msg, port) => { lock (events) events.Add("statu " + statu + " " + port); };
            server.AcceptData += (ip, statu, data, len, port) => { lock (events) events.Add("data " + Encoding.ASCII.GetString(data, 0, len)); };
            // Disposing the client closes the connection, which raises the disconnect event after
            // the data event.
            using (TcpClient client = new TcpClient("127.0.0.1", 13990))
                client.GetStream().Write(Encoding.ASCII.GetBytes("abc"), 0, 3);
            // WaitFor pumps messages and polls for up to five seconds.
            Assert.True(Ui.WaitFor(() => { lock (events) return events.Count == 3; }));
            Assert.Equal(new[] { "statu 1 13990", "data abc", "statu 0 13990" }, events);
        }

        [Fact]
        public void DataLogsKeepWhatTheyAreGiven()
        {
            // Each run gets a unique folder ending in '/', because the log paths are built by
            // appending to curAppPath.
            CommonInfo.curAppPath = Path.GetTempPath() + "garlabex-" + Guid.NewGuid().ToString("N") + "/";
            Directory.CreateDirectory(CommonInfo.curAppPath);
            DateTime time = new DateTime(2026, 3, 4, 5, 6, 7);
            // SaveBatchData appends the text as given, with no line ending added, to
            // data/<yyyyMMdd>/<HH>.log, taken from the time passed. ErrLog adds CRLF after each
            // message in err.log.
            WriteDATA.SaveBatchData(time, "{\"a\":1}");
            WriteDATA.SaveBatchData(time, "{\"b\":2}\r\n");
            WriteDATA.ErrLog("fault");
            Assert.Equal("{\"a\":1}{\"b\":2}\r\n", File.ReadAllText(CommonInfo.curAppPath + "data/20260304/05.log"));
            Assert.Equal("fault\r\n", File.ReadAllText(CommonInfo.curAppPath + "err.log"));
            Directory.Delete(CommonInfo.curAppPath, true);
        }

        [Fact]
        public void ProgramsAreStartedAndKilled()
        {
            string file = Path.GetTempFileName();
            // The file is deleted so that its coming back proves the started program ran.
            File.Delete(file);
            CommonInfo.StartApplication("touch", new[] { file });
            Assert.True(Ui.WaitFor(() => File.Exists(file)));
            File.Delete(file);
            Process sleeper = Process.Start("sleep", "30");
            // KillProgramPid returns true once the process is gone. It also returns true for pid
            // 0.
            Assert.True(CommonInfo.KillProgramPid(sleeper.Id));
            Assert.True(sleeper.WaitForExit(2000));
            Assert.True(CommonInfo.KillProgramPid(0));
            // sh leaves a child that has exited and that its next program never reaps: the child
            // stays listed, as a zombie, whatever kill it gets.
            ProcessStartInfo info = new ProcessStartInfo("sh", "-c \"sleep 0.1 & echo $!; exec sleep 30\"");
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            using (Process parent = Process.Start(info))
            {
                // The first output line is the pid of the background sleep, printed from $!.
                int zombie = int.Parse(parent.StandardOutput.ReadLine());
                // The third field of /proc/<pid>/stat is the process state, and Z marks a zombie.
                Assert.True(Ui.WaitFor(() => File.ReadAllText("/proc/" + zombie + "/stat").Split(' ')[2] == "Z"));
                // A zombie stays listed however it is killed, so this call returns false.
                Assert.False(CommonInfo.KillProgramPid(zombie, 2));
                parent.Kill();
            }
        }

        [Fact]
        public void TooltipShowsAtTheCursor()
        {
            using (Form frm = new Form())
            using (ToolTip tip = new ToolTip())
            {
                frm.Show();
                // Active is cleared first, so the check shows that ShowTooltip turned it on.
                tip.Active = false;
                CommonInfo.ShowTooltip(frm, tip, "hint");
                Assert.True(tip.Active);
            }
        }
    }
}
