// Stand-in for the 3D viewer (a host program that is not rebuilt here). It receives Control3D's
// messages on UDP port 2008 (type byte 12, then ten doubles: position X/Y/Z, scale X/Y/Z and the
// quaternion w, x, y, z) and shows the roll, pitch and yaw of the quaternion, in degrees, in its
// window and on its standard output.
using System;
using System.Drawing;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;

namespace Viewer3D
{
    public static class Program
    {
        /// <summary>
        /// Roll, pitch and yaw in degrees of a type 12 message, or null for another message.
        /// </summary>
        public static double[] ReadAngles(byte[] msg)
        {
            if (msg.Length < 81 || msg[0] != 12)
                return null;
            double w = BitConverter.ToDouble(msg, 49), x = BitConverter.ToDouble(msg, 57);
            double y = BitConverter.ToDouble(msg, 65), z = BitConverter.ToDouble(msg, 73);
            double roll = Math.Atan2(2 * (w * x + y * z), 1 - 2 * (x * x + y * y));
            double pitch = Math.Asin(Math.Max(-1, Math.Min(1, 2 * (w * y - z * x))));
            double yaw = Math.Atan2(2 * (w * z + x * y), 1 - 2 * (y * y + z * z));
            return new double[] { roll * 180 / Math.PI, pitch * 180 / Math.PI, yaw * 180 / Math.PI };
        }

        [STAThread]
        static void Main()
        {
            Form frm = new Form();
            frm.Text = "3D viewer";
            frm.ClientSize = new Size(400, 120);
            Label lbl = new Label();
            lbl.Dock = DockStyle.Fill;
            lbl.Font = new Font(FontFamily.GenericSansSerif, 14);
            lbl.Text = "Roll - Pitch - Yaw -";
            frm.Controls.Add(lbl);
            UdpClient udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, 2008));
            Thread th = new Thread(() =>
            {
                while (true)
                {
                    IPEndPoint remote = new IPEndPoint(IPAddress.Any, 0);
                    double[] angles = ReadAngles(udp.Receive(ref remote));
                    if (angles == null)
                        continue;
                    string strText = string.Format("Roll {0:F1} Pitch {1:F1} Yaw {2:F1}", angles[0], angles[1], angles[2]);
                    Console.WriteLine(strText);
                    frm.BeginInvoke(new Action(() => lbl.Text = strText));
                }
            });
            th.IsBackground = true;
            frm.Load += (sender, e) => th.Start();
            Application.Run(frm);
        }
    }
}
