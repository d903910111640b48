using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using GarlaBex;
using SocketCommunication;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GarlaBex.Tests
{
    /// <summary>
    /// Drives the program's windows from a test: pumps messages, reaches private members and
    /// answers modal dialogs (message boxes included) in the order given.
    /// </summary>
    internal static class Ui
    {
        private static readonly string[] IniFiles = { "config.ini", "configEN.ini", "configColumn.ini" };
        public static readonly List<string> Messages = new List<string>();
        public static readonly List<Exception> Failures = new List<Exception>();
        private static readonly Queue<Tuple<string, Action<Form>>> steps = new Queue<Tuple<string, Action<Form>>>();
        private static Form lastAnswered;
        private static System.Windows.Forms.Timer timer;
        private static Thread timerThread;

        /// <summary>
        /// Starts the program as Program.Main does, next to the test host (Application.StartupPath)
        /// with fresh copies of the shipped ini files, and waits until it is shown.
        /// </summary>
        public static FrmMain Start(bool bFreshIni = true)
        {
            if (bFreshIni)
                foreach (string file in IniFiles)
                    File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file), Path.Combine(Application.StartupPath, file), true);
            FrmMain frm = Program.CreateMainForm();
            frm.Show();
            Assert.True(WaitFor(() => Field<object>(frm, "socketudp") != null));
            return frm;
        }

        public static void Stop(Form frm)
        {
            frm.Close();
            frm.Dispose();
            Pump(100);
        }

        public static void Pump(int ms)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            do
            {
                Application.DoEvents();
                Thread.Sleep(5);
            } while (DateTime.Now < end);
        }

        public static bool WaitFor(Func<bool> cond, int ms = 5000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (!cond())
            {
                if (DateTime.Now > end)
                    return false;
                Pump(10);
            }
            return true;
        }

        public static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(o);
        }

        public static T Find<T>(Control root, string name) where T : Control
        {
            return (T)root.Controls.Find(name, true)[0];
        }

        public static ToolStripItem MenuItem(ToolStripItemCollection items, string text)
        {
            return items.Cast<ToolStripItem>().First(i => i.Text == text);
        }

        /// <summary>
        /// Queues answers: each waits for a modal form of the type named (MessageBoxForm for a
        /// message box) on top, other than the one answered last, and runs on it. A message box
        /// that comes when no answer for one is next is a failure.
        /// </summary>
        public static void Answer(string formType, Action<Form> action)
        {
            if (timer == null || timerThread != Thread.CurrentThread)
            {
                timerThread = Thread.CurrentThread;
                timer = new System.Windows.Forms.Timer();
                timer.Interval = 50;
                timer.Tick += Timer_Tick;
            }
            steps.Enqueue(Tuple.Create(formType, action));
            timer.Start();
        }

        public static void AnswerBox(DialogResult result = DialogResult.OK)
        {
            Answer("MessageBoxForm", f => f.DialogResult = result);
        }

        public static void AnswerInput(string formType, string textBox, string text)
        {
            Answer(formType, f =>
            {
                Find<TextBox>(f, textBox).Text = text;
                Find<Button>(f, "btnOK").PerformClick();
            });
        }

        /// <summary>
        /// Checks that every answer was used and none failed, and forgets them.
        /// </summary>
        public static void CheckAnswers()
        {
            int pending = steps.Count;
            steps.Clear();
            Exception[] failures = Failures.ToArray();
            Failures.Clear();
            Assert.Empty(failures);
            Assert.Equal(0, pending);
        }

        private static void Timer_Tick(object sender, EventArgs e)
        {
            Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
            if (top == null || top == lastAnswered)
                return;
            FieldInfo text = top.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            if (top.GetType().Name == "MessageBoxForm" && (steps.Count == 0 || steps.Peek().Item1 != "MessageBoxForm"))
            {
                // A message box that no answer waits for fails the test and is closed, so the
                // test does not wait on it for ever.
                lastAnswered = top;
                Failures.Add(new Exception("Unexpected message: " + text.GetValue(top)));
                top.BeginInvoke(new Action(top.Close));
                return;
            }
            if (steps.Count == 0 || top.GetType().Name != steps.Peek().Item1)
                return;
            lastAnswered = top;
            Messages.Add(text != null ? (string)text.GetValue(top) : top.Text);
            Action<Form> action = steps.Dequeue().Item2;
            top.BeginInvoke(new Action(() =>
            {
                try
                {
                    action(top);
                }
                catch (Exception ex)
                {
                    Failures.Add(ex);
                    top.Close();
                }
            }));
        }

        /// <summary>
        /// A reading as a module sends it: 12 bytes of module number, then int16 little-endian.
        /// </summary>
        public static byte[] Reading(string no, params short[] raw)
        {
            List<byte> pack = new List<byte>(Encoding.ASCII.GetBytes(no.PadRight(12)));
            foreach (short v in raw)
                pack.AddRange(BitConverter.GetBytes(v));
            return pack.ToArray();
        }

        public static UdpClient Module()
        {
            UdpClient udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
            udp.Client.ReceiveTimeout = 3000;
            return udp;
        }

        public static void Send(UdpClient module, byte[] pack)
        {
            module.Send(pack, pack.Length, new IPEndPoint(IPAddress.Loopback, SocketUdp.iListenPort));
        }
    }
}
