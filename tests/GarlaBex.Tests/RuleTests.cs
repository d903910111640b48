/*
 * Checks the program's core rules one at a time: INI reading and writing through ReadWriteInI, how
 * CommonInfo.GetFunInfo turns formula headers into packet-byte parameters, when SocketUdp counts a
 * reply, and FrmCommandInfo's checks and edits of the command list. The INI tests use temp files.
 * The UDP and editor tests load the config.ini copied next to the test host, and the edit test
 * works on a temp copy of it. Before each editor click, the tests queue one OK per expected
 * message box with Ui.AnswerBox, then read the box texts back from Ui.Messages.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using ConfigHelper;
using SocketCommunication;
using WebJavaMethod;
using Xunit;

namespace GarlaBex.Tests
{
    /// <summary>
    /// The rules the program rests on: the INI files, the formula headers, the command replies and
    /// the command editor's checks.
    /// </summary>
    public class RuleTests
    {
        [Fact]
        public void IniReadsAsProfileStrings()
        {
            string file = Path.GetTempFileName();
            // Section and key names match in any case, and keys and values are trimmed. A key only
            // counts inside its own section: Key sits under [Other], so reading it from ColInfo
            // falls back to the default.
            File.WriteAllText(file, "[Other]\nKey=no\n[ColInfo]\n; note\n Fun_1 = function f(a){return a==1;}\n");
            ReadWriteInI.Init(file);
            Assert.Equal("function f(a){return a==1;}", ReadWriteInI.ReadString("colinfo", "FUN_1", "d"));
            Assert.Equal("d", ReadWriteInI.ReadString("ColInfo", "Key", "d"));
            Assert.Equal("d", ReadWriteInI.ReadString("Missing", "Fun_1", "d"));
            // Init on a missing file raises no error; each read then returns the default.
            ReadWriteInI.Init(file + ".none");
            Assert.Equal("d", ReadWriteInI.ReadString("ColInfo", "Fun_1", "d"));
            File.Delete(file);
        }

        [Fact]
        public void IniWriteKeepsOtherLinesAndAddsWhatIsMissing()
        {
            string file = Path.GetTempFileName();
            // Writing an existing key in any case rewrites its line in place and keeps the file's
            // spelling (y=5, not Y=5). A new key goes after the last key of its section, before
            // the blank line. A new section is added at the end with its key, and the comment and
            // blank lines stay.
            File.WriteAllText(file, "; head\n[A]\nx=1\ny=2\n\n[B]\nz=3\n");
            ReadWriteInI.Init(file);
            ReadWriteInI.WriteString("a", "Y", "5", "");
            ReadWriteInI.WriteString("A", "w", "6", "");
            ReadWriteInI.WriteString("C", "v", "7", "");
            Assert.Equal(new[] { "; head", "[A]", "x=1", "y=5", "w=6", "", "[B]", "z=3", "[C]", "v=7" }, File.ReadAllLines(file));
            File.Delete(file);
        }

        [Fact]
        public void FormulaParametersWithATrailingNumberArePacketBytes()
        {
            // ExcuteFunc below calls f after GetFunInfo has read its header, so the script engine
            // is set first.
            CommonInfo.excuteJava = new JavaMethoth();
            FunInfo fun = CommonInfo.GetFunInfo("function f(acc12, w3, x, b123){return acc12;}");
            Assert.Equal("f", fun.name);
            // A parameter whose name ends in digits becomes '@' plus its last two digits, the
            // packet byte index: acc12 gives @12, w3 gives @3 and b123 gives @23. A name with no
            // trailing digits, such as x, is kept as it is.
            Assert.Equal(new[] { "@12", "@3", "x", "@23" }, fun.parms);
            // An all-digit parameter, an empty parameter, an unclosed body and text that is not a
            // function declaration each yield an empty name, which the caller takes as a rejected
            // header.
            Assert.Equal("", CommonInfo.GetFunInfo("function g(a, 12){return a;}").name);
            Assert.Equal("", CommonInfo.GetFunInfo("function h(a,,b){return a;}").name);
            Assert.Equal("", CommonInfo.GetFunInfo("function k(a){return a;").name);
            Assert.Equal("", CommonInfo.GetFunInfo("var m = 1;").name);
            // Arguments are passed by position, so f returns its first argument, 7.
            Assert.Equal("7", CommonInfo.excuteJava.ExcuteFunc("f", new object[] { 7, 0, null, 0 }));
        }

        [Fact]
        public void ReplyCountsOnlyWhileAwaitedAndWithinTheSecondAfter()
        {
            ReadWriteInI.Init(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config.ini"));
            SocketUdp udp = new SocketUdp(new ListView());
            udp.StartService();
            using (UdpClient module = Ui.Module())
            {
                // SocketUdp keys each module by its sending endpoint as text, ip:port.
                string key = module.Client.LocalEndPoint.ToString();
                Ui.Send(module, new byte[] { 2 });
                Thread.Sleep(200);
                // Status 1 marks a reply from this key as awaited. The packet sent before it does
                // not count, so both checks are false.
                udp.Set_Udp_Statu(key, 1);
                Assert.False(udp.Get_Return_OK(key));
                Assert.False(udp.Get_ReturnAcc_OK(key));
                // This packet arrives 400 ms after the call, inside the second the next check
                // waits, so both checks then return true. Once the status is set back to 0,
                // replies stop counting.
                Task.Delay(400).ContinueWith(t => Ui.Send(module, new byte[] { 2 }));
                Assert.True(udp.Get_ReturnAcc_OK(key));
                Assert.True(udp.Get_Return_OK(key));
                udp.Set_Udp_Statu(key, 0);
                Assert.False(udp.Get_Return_OK(key));
            }
            udp.CloseSock();
        }

        [Fact]
        public void CommandEditorRefusesBadEntries()
        {
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config.ini");
            ReadWriteInI.Init(file);
            CommonInfo.CommandList = new System.Collections.Generic.List<CommandInfo>();
            CommonInfo.ReadCommanInfo();
            // The file text is kept so the test can show that refused entries, and a modify with
            // nothing selected, write nothing.
            string before = File.ReadAllText(file);
            Ui.Messages.Clear();
            // Each entry is name, second-row hex command and second-row wait. In order, they give
            // the first five expected messages: empty name, a name already listed, empty hex with
            // only a wait, then two hex strings the editor rejects.
            string[][] entries =
            {
                new[] { "", "", "" }, new[] { "加速度校准", "", "" }, new[] { "新", "", "100" }, new[] { "新", "FF AA 0", "" }, new[] { "新", "FFAA0000", "" },
            };
            FrmCommandInfo editor = new FrmCommandInfo();
            editor.Show();
            foreach (string[] entry in entries)
            {
                Ui.AnswerBox();
                Ui.Find<TextBox>(editor, "txtName").Text = entry[0];
                Ui.Find<TextBox>(editor, "txtHex2").Text = entry[1];
                Ui.Find<TextBox>(editor, "txtWait2").Text = entry[2];
                Ui.Find<Button>(editor, "btn0").PerformClick();
            }
            // btn1 saves changes to the selected command; with none selected it only raises the
            // prompt to choose one.
            Ui.AnswerBox();
            Ui.Find<Button>(editor, "btn1").PerformClick();
            Assert.Equal(new[] { "指令名称不可为空", "指令名称已存在", "第2行16进制指令不可为空", "第2行16进制指令格式错误", "第2行16进制指令格式错误", "请选择指令" }, Ui.Messages);
            Assert.Equal(before, File.ReadAllText(file));
            editor.Close();
        }

        [Fact]
        public void CommandEditorModifiesAndDeletesInMenuOrder()
        {
            string file = Path.GetTempFileName();
            // A temp copy is used because this test saves changes.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config.ini"), file, true);
            ReadWriteInI.Init(file);
            CommonInfo.CommandList = new System.Collections.Generic.List<CommandInfo>();
            CommonInfo.ReadCommanInfo();
            FrmCommandInfo editor = new FrmCommandInfo();
            editor.Show();
            ListBox commands = Ui.Find<ListBox>(editor, "lstCmd");
            // After the save, the re-read list keeps this item at index 3 with the new name and
            // the parent's name as its strKey. Commands are stored in menu order, and top-level
            // items have an empty key.
            commands.SelectedIndex = 3;
            Ui.Find<TextBox>(editor, "txtName").Text = "复位";
            Ui.Find<ComboBox>(editor, "cmbParent").SelectedItem = "设置";
            Ui.AnswerBox();
            Ui.Find<Button>(editor, "btn1").PerformClick();
            Assert.Equal("修改指令成功", Ui.Messages.Last());
            CommonInfo.ReadCommanInfo();
            Assert.Equal(new[] { "设置", "加速度校准", "回传速率10Hz", "复位", "磁场校准" }, CommonInfo.CommandList.Take(5).Select(c => c.name));
            Assert.Equal(new[] { "", "设置", "设置", "设置", "" }, CommonInfo.CommandList.Take(5).Select(c => c.strKey));

            // Deleting the first item, the parent, once its confirmation gets Yes, also removes
            // the three commands keyed to it. Only the three after them remain.
            commands.SelectedIndex = 0;
            Ui.AnswerBox(DialogResult.Yes);
            Ui.Find<Button>(editor, "btn2").PerformClick();
            CommonInfo.ReadCommanInfo();
            Assert.Equal(new[] { "磁场校准", "修改设备编号", "出厂编号设置" }, CommonInfo.CommandList.Select(c => c.name));
            editor.Close();
            File.Delete(file);
        }
    }
}
