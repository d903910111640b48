using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ConfigHelper;
using GarlaBex;

namespace SocketCommunication
{
    /// <summary>
    /// The modules' UDP side, on port 1399. Packets (each under 100 bytes):
    /// reading, module to program: 12 ASCII bytes of the module number, then 14 little-endian
    /// int16 (acceleration, angular velocity, angle and magnetic field X/Y/Z, temperature,
    /// voltage), which configColumn.ini's formulas decode byte by byte;
    /// command, program to module: a type byte (1 new module number, 2 hex bytes, 4 forwarding
    /// server), the module number in 12 bytes, then the data; the module answers with a packet
    /// that starts with the same type byte;
    /// search, program to the search address of config.ini: byte 3, then the program's address.
    /// </summary>
    public class SocketUdp
    {
        public const int iListenPort = 1399;
        public string strLocalIpAddress = "";
        private readonly ListView lstView;
        private readonly UdpClient udpSock;
        private readonly string strSearchIp;
        private readonly int iSearchPort;
        private System.Threading.Timer timerSearch = null;
        private volatile bool bAccept = true;
        private volatile bool bClosed = false;
        private int iShowType = 0;
        /// <summary>
        /// Per module key: 1 while a reply is awaited, 2 once it came.
        /// </summary>
        private readonly ConcurrentDictionary<string, int> udpStatu = new ConcurrentDictionary<string, int>();

        public SocketUdp(ListView lstv)
        {
            lstView = lstv;
            strSearchIp = ReadWriteInI.ReadString("System", "SearchIP", "127.0.0.1");
            iSearchPort = int.Parse(ReadWriteInI.ReadString("System", "SearchPort", "1400"));
            udpSock = new UdpClient(new IPEndPoint(IPAddress.Any, iListenPort));
            udpSock.EnableBroadcast = true;
        }

        public void StartService()
        {
            Thread thRecv = new Thread(ReceiveData);
            thRecv.IsBackground = true;
            thRecv.Start();
        }

        private void ReceiveData()
        {
            while (!bClosed)
            {
                try
                {
                    IPEndPoint remote = new IPEndPoint(IPAddress.Any, 0);
                    byte[] buf = udpSock.Receive(ref remote);
                    string strKey = remote.ToString();
                    if (buf.Length > 0 && buf[0] < 0x10)
                    {
                        // A command's answer ends the wait that Set_Udp_Statu started.
                        if (udpStatu.TryGetValue(strKey, out int iStatu) && iStatu == 1)
                            udpStatu[strKey] = 2;
                    }
                    else if (bAccept && buf.Length > 0)
                    {
                        ShowData(strKey, buf);
                    }
                }
                catch (Exception ex)
                {
                    if (!bClosed)
                        WriteDATA.ErrLog(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " SocketUdp: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Decodes a reading with every column's formula ("@N" is byte N of the packet) and hands
        /// it on to the list, the record file, the data log, the module's details window and the
        /// 3D view.
        /// </summary>
        private void ShowData(string strKey, byte[] buf)
        {
            DateTime dtNow = DateTime.Now;
            string[] vals = new string[CommonInfo.ColumnList.Count];
            for (int i = 0; i < vals.Length; i++)
            {
                FunInfo fun = CommonInfo.ColumnList[i].funinfo;
                vals[i] = "";
                if (fun.name.Length == 0)
                    continue;
                object[] parms = new object[fun.parms.Count];
                for (int j = 0; j < parms.Length; j++)
                {
                    if (fun.parms[j].StartsWith("@") && int.TryParse(fun.parms[j].Substring(1), out int iByte) && iByte < buf.Length)
                        parms[j] = (int)buf[iByte];
                }
                vals[i] = CommonInfo.excuteJava.ExcuteFunc(fun.name, parms);
            }
            string strTime = dtNow.ToString("yyyy-MM-dd HH:mm:ss.fff");
            string deviceNo = vals.Length > 0 ? vals[0] : "";
            lstView.BeginInvoke(new Action(() => ShowRow(strKey, strTime, vals)));
            WriteDATA.SaveSingleData(dtNow, deviceNo, string.Join(",", vals));
            if (CommonInfo.frmDetailsKeyConn.TryGetValue(deviceNo, out FrmDetails frmDetails) && frmDetails != null && !frmDetails.IsDisposed)
                frmDetails.setData(vals);
            Control3D frm3D = CommonInfo.FrmControl3D;
            int[] angle = CommonInfo.curcolDataIndex.angle_Inex;
            if (frm3D != null && !frm3D.IsDisposed && deviceNo == CommonInfo.curDeviceNo && angle[0] > -1)
                frm3D.Refresh3D(double.Parse(vals[angle[0]], CultureInfo.InvariantCulture), double.Parse(vals[angle[1]], CultureInfo.InvariantCulture), double.Parse(vals[angle[2]], CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Runs on the list's thread, where recording starts and stops, so a row never meets a
        /// closed record file.
        /// </summary>
        private void ShowRow(string strKey, string strTime, string[] vals)
        {
            ListViewItem item = null;
            if (iShowType == 0)
            {
                foreach (ListViewItem it in lstView.Items)
                {
                    if (it.Tag.ToString() == strKey)
                    {
                        item = it;
                        break;
                    }
                }
            }
            if (item == null)
            {
                item = new ListViewItem(strTime);
                item.Tag = strKey;
                foreach (string val in vals)
                    item.SubItems.Add(val);
                lstView.Items.Add(item);
            }
            else
            {
                item.Text = strTime;
                for (int i = 0; i < vals.Length; i++)
                    item.SubItems[i + 1].Text = vals[i];
            }
            if (CommonInfo.bolRecordData)
                CommonInfo.writeDataFile.Write(strTime + "\t" + string.Join("\t", vals) + "\r\n");
        }

        /// <summary>
        /// 0: one row per module, updated in place; 1: a new row for each reading.
        /// </summary>
        public void showLstViewType(int iType)
        {
            iShowType = iType;
            lstView.Items.Clear();
        }

        public void StopAccept()
        {
            bAccept = false;
        }

        public void StartAccept()
        {
            bAccept = true;
        }

        public void Start_AutoSearch()
        {
            if (timerSearch == null)
                timerSearch = new System.Threading.Timer(SendSearch, null, 0, 1000);
        }

        public void Stop_AutoSearch()
        {
            if (timerSearch != null)
                timerSearch.Dispose();
            timerSearch = null;
        }

        private void SendSearch(object state)
        {
            try
            {
                if (strLocalIpAddress.Length == 0)
                {
                    // The address that reaches the search address is the one the modules send to.
                    using (Socket sock = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
                    {
                        sock.EnableBroadcast = true;
                        sock.Connect(IPAddress.Parse(strSearchIp), iSearchPort);
                        strLocalIpAddress = ((IPEndPoint)sock.LocalEndPoint).Address.ToString();
                    }
                }
                byte[] pack = Encoding.ASCII.GetBytes("\u0003" + strLocalIpAddress);
                udpSock.Send(pack, pack.Length, new IPEndPoint(IPAddress.Parse(strSearchIp), iSearchPort));
            }
            catch (Exception ex)
            {
                WriteDATA.ErrLog(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " Search: " + ex.Message);
            }
        }

        /// <summary>
        /// strKey is the module's address and port, as the list item's Tag holds it. Type "02"
        /// sends the bytes of a hex text such as "FF AA 00 00 00"; "01" and "04" send the text.
        /// </summary>
        public bool sendUdp_Hex(string strKey, string deviceNo, string strType, string strData)
        {
            int idx = strKey.LastIndexOf(':');
            return SendCommand(new IPEndPoint(IPAddress.Parse(strKey.Substring(0, idx)), int.Parse(strKey.Substring(idx + 1))), deviceNo, strType, strData);
        }

        public bool sendUdp_HexTest(string strIp, string deviceNo, string strHex)
        {
            return SendCommand(new IPEndPoint(IPAddress.Parse(strIp), iSearchPort), deviceNo, "02", strHex);
        }

        private bool SendCommand(IPEndPoint remote, string deviceNo, string strType, string strData)
        {
            try
            {
                List<byte> pack = new List<byte>();
                pack.Add(Convert.ToByte(strType, 16));
                pack.AddRange(Encoding.ASCII.GetBytes(deviceNo.PadRight(12).Substring(0, 12)));
                if (strType == "02")
                {
                    foreach (string strHex in strData.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                        pack.Add(Convert.ToByte(strHex, 16));
                }
                else
                {
                    pack.AddRange(Encoding.ASCII.GetBytes(strData));
                }
                return udpSock.Send(pack.ToArray(), pack.Count, remote) == pack.Count;
            }
            catch (Exception ex)
            {
                WriteDATA.ErrLog(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " Send: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// 1 starts waiting for the module's answer; 0 ends the wait.
        /// </summary>
        public void Set_Udp_Statu(string strKey, int iStatu)
        {
            if (iStatu == 0)
                udpStatu.TryRemove(strKey, out int iOld);
            else
                udpStatu[strKey] = iStatu;
        }

        public bool Get_Return_OK(string strKey)
        {
            return udpStatu.TryGetValue(strKey, out int iStatu) && iStatu == 2;
        }

        /// <summary>
        /// Decides after FrmMain's short poll: the answer still counts when it comes within a
        /// further second.
        /// </summary>
        public bool Get_ReturnAcc_OK(string strKey)
        {
            DateTime dtEnd = DateTime.Now.AddMilliseconds(1000);
            while (DateTime.Now < dtEnd)
            {
                if (Get_Return_OK(strKey))
                    return true;
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return Get_Return_OK(strKey);
        }

        public void CloseSock()
        {
            bClosed = true;
            Stop_AutoSearch();
            udpSock.Close();
        }
    }
}
