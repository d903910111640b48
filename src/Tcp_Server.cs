/*
 * Accepts TCP connections on every local address and reports each client through two events.
 * StartListen binds the listener and starts a background accept loop, which gives each accepted
 * TcpClient its own background thread running ReadClient. That thread raises MessageStatu on
 * connect, error and disconnect, and AcceptData for every block it reads. Each event carries the
 * port kept in iListenPort. Handlers therefore run on per-client threads, not on the thread that
 * called StartListen.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace SocketCommunication
{
    /// <summary>
    /// iStatu of MessageStatu: 1 a client connected, 0 it disconnected, -1 an error. AcceptData
    /// carries each block of bytes a client sends, with iStatu 1.
    /// </summary>
    public delegate void MessageStatuHandler(string sIpAdress, int iStatu, string sMessage, int ListenPort);
    public delegate void AcceptDataHandler(string sIpAdress, int iStatu, byte[] packData, int datalen, int ListenPort);

    /// <summary>
    /// A TCP server: listens on a background thread and serves each client on its own.
    /// </summary>
    public class Tcp_Server
    {
        public event MessageStatuHandler MessageStatu;
        public event AcceptDataHandler AcceptData;
        private TcpListener tcpListener;
        private int iListenPort;

        public bool StartListen(int port, out string strErrMsg, int backlog)
        {
            strErrMsg = "";
            try
            {
                iListenPort = port;
                tcpListener = new TcpListener(IPAddress.Any, port);
                // Start throws when the port cannot be bound, for example when it is already in
                // use; the catch turns that into false plus the exception message.
                tcpListener.Start(backlog);
                Thread th = new Thread(AcceptClients);
                th.IsBackground = true;
                th.Start();
                return true;
            }
            catch (Exception ex)
            {
                strErrMsg = ex.Message;
                return false;
            }
        }

        private void AcceptClients()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = tcpListener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    // Any failure of AcceptTcpClient ends the loop for good, so no later client is
                    // accepted.
                    return;
                }
                Thread th = new Thread(ReadClient);
                th.IsBackground = true;
                th.Start(client);
            }
        }

        private void ReadClient(object oClient)
        {
            TcpClient client = (TcpClient)oClient;
            string strIp = client.Client.RemoteEndPoint.ToString();
            MessageStatu?.Invoke(strIp, 1, "connected", iListenPort);
            try
            {
                NetworkStream stream = client.GetStream();
                byte[] buf = new byte[1024];
                int len;
                while ((len = stream.Read(buf, 0, buf.Length)) > 0)
                {
                    // The copy is needed because buf is reused by the next Read. TCP keeps no
                    // message boundaries, so a 1500-byte send can arrive as blocks of 1024 and
                    // 476.
                    byte[] packData = new byte[len];
                    Array.Copy(buf, packData, len);
                    AcceptData?.Invoke(strIp, 1, packData, len, iListenPort);
                }
            }
            catch (Exception ex)
            {
                // After an error the code still falls through to Close, so -1 is followed by a 0
                // event.
                MessageStatu?.Invoke(strIp, -1, ex.Message, iListenPort);
            }
            client.Close();
            MessageStatu?.Invoke(strIp, 0, "disconnected", iListenPort);
        }
    }
}
