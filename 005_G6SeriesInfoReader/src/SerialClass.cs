using System;
using System.IO.Ports;

namespace G6SeriesInfoReader
{
    /// <summary>
    /// Serial link to the device (115200 8N1): open, send, and read what has arrived.
    /// Failures come back as message text or false, not as exceptions.
    /// </summary>
    public class SerialClass
    {
        public SerialPort sp = new SerialPort();

        public delegate void dDataFlow(DateTime dt, byte[] data);
        public event dDataFlow CallBack_Send;
        public event dDataFlow CallBack_Receive;

        /// <summary>
        /// 打开串口，成功返回null，否则返回错误信息
        /// </summary>
        public string Open(string portName)
        {
            try
            {
                if (sp.IsOpen)
                {
                    sp.Close();
                }
                sp.PortName = portName;
                sp.BaudRate = 115200;
                sp.DataBits = 8;
                sp.Parity = Parity.None;
                sp.StopBits = StopBits.One;
                sp.ReadTimeout = 1000;
                sp.WriteTimeout = 1000;
                sp.Open();
                return null;
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        public bool Send(byte[] data)
        {
            try
            {
                sp.DiscardInBuffer();
                sp.Write(data, 0, data.Length);
                if (CallBack_Send != null)
                    CallBack_Send(DateTime.Now, data);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the bytes already buffered (empty when none), or null on an error.
        /// </summary>
        public byte[] Receive()
        {
            try
            {
                int count = sp.BytesToRead;
                byte[] data = new byte[count];
                sp.Read(data, 0, count);
                if (count > 0 && CallBack_Receive != null)
                    CallBack_Receive(DateTime.Now, data);
                return data;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
