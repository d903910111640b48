using System;
using System.IO.Ports;

namespace ISerialPort
{
    /// <summary>
    /// A serial port over System.IO.Ports.SerialPort, read by polling IsReadComData. Its callers
    /// set IsEventDataReceived false, for polling; DataReceived is not used.
    /// </summary>
    public class SPort
    {
        private SerialPort serialPort = null;
        public bool IsEventDataReceived { get; set; }

        public bool bOpenSerialPort(string strPortName, int iBaudRate, out string strErrorMsg)
        {
            strErrorMsg = "";
            try
            {
                serialPort = new SerialPort(strPortName, iBaudRate);
                serialPort.Open();
                return true;
            }
            catch (Exception ex)
            {
                strErrorMsg = ex.Message;
                serialPort = null;
                return false;
            }
        }

        public void CloseSerialPort()
        {
            if (serialPort != null && serialPort.IsOpen)
                serialPort.Close();
            serialPort = null;
        }

        /// <summary>
        /// 0 when written; 1 when no port is open; 2 when the write failed.
        /// </summary>
        public int iWrite(byte[] data)
        {
            if (serialPort == null || !serialPort.IsOpen)
                return 1;
            try
            {
                serialPort.Write(data, 0, data.Length);
                return 0;
            }
            catch (Exception)
            {
                return 2;
            }
        }

        /// <summary>
        /// True with the bytes that arrived since the last call; false when none did.
        /// </summary>
        public bool IsReadComData(out byte[] data)
        {
            data = new byte[0];
            try
            {
                if (serialPort != null && serialPort.IsOpen && serialPort.BytesToRead > 0)
                {
                    data = new byte[serialPort.BytesToRead];
                    Array.Resize(ref data, serialPort.Read(data, 0, data.Length));
                }
            }
            catch (Exception)
            {
            }
            return data.Length > 0;
        }
    }
}
