using System.Net;
using System.Net.Sockets;

namespace GarlaBex
{
    /// <summary>
    /// Sends the 3D viewer its messages: one UDP datagram each, to 127.0.0.1 at iPort.
    /// </summary>
    internal class clsRTISender
    {
        private readonly UdpClient udpSend;
        private readonly IPEndPoint remotePoint;

        /// <summary>
        /// iSenderId and iReceiverId name the two ends of the link; the viewer listens on iPort.
        /// </summary>
        public clsRTISender(int iSenderId, int iReceiverId, int iPort)
        {
            udpSend = new UdpClient();
            remotePoint = new IPEndPoint(IPAddress.Loopback, iPort);
        }

        public void SendRTIMessage(byte[] chrMessage, int usLength)
        {
            udpSend.Send(chrMessage, usLength, remotePoint);
        }
    }
}
