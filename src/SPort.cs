using System;
using System.Collections.Generic;
using System.IO.Ports;

namespace ISerialPort
{
    /// <summary>
    /// A serial port over System.IO.Ports.SerialPort. With IsEventDataReceived false the
    /// caller polls IsReadComData; with it true, arriving bytes are gathered by the port's
    /// DataReceived event until IsReadComData takes them.
    /// </summary>
    public class SPort
    {
        private SerialPort serialPort = null;
        private readonly List<byte> lstRecv = new List<byte>();
        public bool IsEventDataReceived { get; set; }

        public bool bOpenSerialPort(string strPortName, int iBaudRate, out string strErrorMsg)
        {
            strErrorMsg = "";
            try
            {
                serialPort = new SerialPort(strPortName, iBaudRate);
                serialPort.DataReceived += SerialPort_DataReceived;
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

        private void SerialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            if (IsEventDataReceived)
            {
                lock (lstRecv)
                {
                    lstRecv.AddRange(ReadPort());
                }
            }
        }

        private byte[] ReadPort()
        {
            byte[] data = new byte[serialPort.BytesToRead];
            int len = serialPort.Read(data, 0, data.Length);
            Array.Resize(ref data, len);
            return data;
        }

        /// <summary>
        /// True with the bytes that arrived since the last call; false when none did.
        /// </summary>
        public bool IsReadComData(out byte[] data)
        {
            data = new byte[0];
            try
            {
                if (IsEventDataReceived)
                {
                    lock (lstRecv)
                    {
                        data = lstRecv.ToArray();
                        lstRecv.Clear();
                    }
                }
                else if (serialPort != null && serialPort.IsOpen && serialPort.BytesToRead > 0)
                {
                    data = ReadPort();
                }
            }
            catch (Exception)
            {
            }
            return data.Length > 0;
        }
    }
}
