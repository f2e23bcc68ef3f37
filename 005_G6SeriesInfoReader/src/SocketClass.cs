/*
 * Connects to the device over TCP and exchanges raw bytes. ConnectToServer starts an asynchronous
 * connect and waits up to 3 s on timeoutObject. CallBackMethod ends the connect, records the
 * outcome in isConn and always sets the event. Send and ReceiveMessage use the connected socket
 * and report each block of bytes, with a timestamp, through CallBack_Send and CallBack_Receive. A
 * connection must be made before Send or ReceiveMessage, or their calls fail and return false or
 * null.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace G6SeriesInfoReader
{
    /// <summary>
    /// TCP client to the device: connect with a 3 s timeout, send, and poll what has arrived.
    /// Failures come back as message text or false, not as exceptions.
    /// </summary>
    public class SocketClass
    {
        /// <summary>
        /// Static, so it is shared by every instance: 0 while connecting, 50 after a successful
        /// connect.
        /// </summary>
        public static int nProgress = 0;//连接进度
        public Socket clientScoket;
        private string remoteTcpServerIP;
        private ManualResetEvent timeoutObject;
        private bool isConn;

        public delegate void dDataFlow(DateTime dt, byte[] data);
        public event dDataFlow CallBack_Send;
        public event dDataFlow CallBack_Receive;

        /// <summary>
        /// 连接服务器，成功返回null，否则返回错误信息
        /// </summary>
        public string ConnectToServer(string ip, string port)
        {
            try
            {
                nProgress = 0;
                remoteTcpServerIP = ip;
                clientScoket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                isConn = false;
                timeoutObject = new ManualResetEvent(false);
                // IPAddress.Parse and Convert.ToInt32 throw on text they cannot parse, and the
                // catch below returns that message.
                clientScoket.BeginConnect(new IPEndPoint(IPAddress.Parse(ip), Convert.ToInt32(port)), new AsyncCallback(CallBackMethod), clientScoket);
                //设置连接超时
                if (!timeoutObject.WaitOne(3000, false))
                {
                    // After 3 s with no callback, the socket is closed. The pending connect then
                    // ends with an error, which leaves isConn false.
                    clientScoket.Close();
                }
                // isConn is read after the wait, so a connect that finished in time returns null
                // (success).
                if (isConn)
                {
                    nProgress = 50;
                    return null;
                }
                return "Timeout!\n连接超时！";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        private void CallBackMethod(IAsyncResult asyncresult)
        {
            try
            {
                Socket s = asyncresult.AsyncState as Socket;
                s.EndConnect(asyncresult);
                isConn = true;
            }
            catch (Exception)
            {
                isConn = false;//端口被拒绝
            }
            finally
            {
                // Set is in finally, so the waiting ConnectToServer is released whether EndConnect
                // succeeds or throws.
                timeoutObject.Set();
            }
        }

        /// <summary>
        /// 重连：关闭旧连接，再连到上次的IP
        /// </summary>
        public string ReconnectToServer(string port)
        {
            try
            {
                // Errors from closing the old socket are ignored, so the reconnect always goes
                // ahead.
                if (clientScoket != null)
                {
                    clientScoket.Close();
                }
            }
            catch (Exception)
            {
            }
            // Reuses the IP from the last ConnectToServer call, and only the port is new.
            return ConnectToServer(remoteTcpServerIP, port);
        }

        public bool Send(byte[] data)
        {
            try
            {
                // CallBack_Send fires only after Socket.Send returns without an exception.
                clientScoket.Send(data);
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
        /// Returns the bytes already arrived, or null when nothing has arrived or on an error.
        /// </summary>
        public byte[] ReceiveMessage()
        {
            try
            {
                // Available is the number of bytes already buffered. With zero, the method returns
                // at once with null instead of blocking.
                int count = clientScoket.Available;
                if (count > 0)
                {
                    byte[] data = new byte[count];
                    clientScoket.Receive(data);
                    if (CallBack_Receive != null)
                        CallBack_Receive(DateTime.Now, data);
                    return data;
                }
            }
            catch (Exception)
            {
            }
            return null;
        }
    }
}
