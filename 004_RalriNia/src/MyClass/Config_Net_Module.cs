/*
 * Finds and configures network modules by exchanging UTF-8 text datagrams over one UDP socket
 * bound to LocalPort. A background Receive thread parses every reply: DEV stores the sender's
 * endpoint and raises CallBack_ZLAN_ID on the thread pool, and CFG stores the reported IP and
 * signals event_Config. Config sends CONFIG to the stored endpoint and polls for that IP for up to
 * one second. Both dictionaries are guarded by locking dic_Dev. Stop closes the socket, which ends
 * the receive thread, and Search_Dev or Config reopen it when it is null.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace RalriNia.MyClass
{
    /// <summary>
    /// 网络模块（串口转以太网）的搜索与配置，UDP 文本报文：
    /// "SEARCH" -> 每个模块回 "DEV,ID,名称"；"CONFIG,ID" -> 该模块回 "CFG,ID,IP"；"NAME,ID,名称" -> 改名。
    /// </summary>
    public class Config_Net_Module
    {
        public delegate void dZLAN_Module(string ID, string name);
        public event dZLAN_Module CallBack_ZLAN_ID;

        /// <summary>
        /// 本机绑定的端口（被占用时 Start 抛出异常）
        /// </summary>
        public static int LocalPort = 1093;
        /// <summary>
        /// 模块监听的端口
        /// </summary>
        public static int DevicePort = 1092;
        /// <summary>
        /// 搜索报文发往的地址（默认广播）
        /// </summary>
        public static IPAddress SearchAddress = IPAddress.Broadcast;

        /// <summary>
        /// Null before Start and after Stop; Search_Dev and Config start a new socket and receive
        /// thread when they find it null.
        /// </summary>
        UdpClient udp;
        Thread thread_Receive;
        /// <summary>
        /// Maps an ID to the endpoint of its latest DEV reply; dic_IP maps an ID to the IP from its
        /// latest CFG reply.
        /// </summary>
        readonly Dictionary<string, IPEndPoint> dic_Dev = new Dictionary<string, IPEndPoint>();
        readonly Dictionary<string, string> dic_IP = new Dictionary<string, string>();
        /// <summary>
        /// Auto-reset: each CFG reply wakes at most one waiting Config call and then clears itself.
        /// </summary>
        readonly AutoResetEvent event_Config = new AutoResetEvent(false);

        public void Start()
        {
            // Binding fails with a SocketException when LocalPort is already in use by another
            // socket.
            udp = new UdpClient(new IPEndPoint(IPAddress.Any, LocalPort));
            udp.EnableBroadcast = true;
            thread_Receive = new Thread(Receive);
            thread_Receive.IsBackground = true;
            thread_Receive.Start();
        }

        public void Search_Dev()
        {
            // 断开连接时 Stop 关闭了套接字，再次搜索时重新打开
            if (udp == null)
            {
                Start();
            }
            Send("SEARCH", new IPEndPoint(SearchAddress, DevicePort));
        }

        /// <summary>
        /// 让模块工作于 TCP 服务器方式并取得其 IP；模块无应答时返回 null
        /// </summary>
        public bool? Config(string id, out string ip)
        {
            ip = null;
            IPEndPoint dev;
            lock (dic_Dev)
            {
                if (!dic_Dev.TryGetValue(id, out dev)) return null;
                // The old IP is removed so that only a CFG reply to this request can satisfy the
                // wait below.
                dic_IP.Remove(id);
            }
            // 断开连接时 Stop 关闭了套接字，登录前重新打开（同 Search_Dev）
            if (udp == null)
            {
                Start();
            }
            // Clears a signal left by an earlier CFG reply, so the first wait does not return at
            // once for nothing.
            event_Config.Reset();
            Send("CONFIG," + id, dev);
            DateTime dt = DateTime.Now;
            // Each pass checks dic_IP and then waits up to 100 ms, so about ten checks fit in the
            // second; a CFG for another ID wakes the loop early, but it just checks again.
            while ((DateTime.Now - dt).TotalMilliseconds < 1000)
            {
                lock (dic_Dev)
                {
                    // The method only returns true or null; a missing ID or no reply both give
                    // null.
                    if (dic_IP.TryGetValue(id, out ip)) return true;
                }
                event_Config.WaitOne(100);
            }
            return null;
        }

        public void ChangeName(string id, string name)
        {
            IPEndPoint dev;
            lock (dic_Dev)
            {
                if (!dic_Dev.TryGetValue(id, out dev)) return;
            }
            Send("NAME," + id + "," + name, dev);
        }

        public void Stop()
        {
            if (udp != null)
            {
                // 关闭套接字使接收线程退出
                udp.Close();
                udp = null;
            }
        }

        void Send(string msg, IPEndPoint ep)
        {
            byte[] buf = Encoding.UTF8.GetBytes(msg);
            udp.Send(buf, buf.Length, ep);
        }

        void Receive()
        {
            // The socket is captured so that after Stop and a new Start this old thread sees udp
            // != client and exits instead of reading the new socket.
            UdpClient client = udp;
            while (true)
            {
                IPEndPoint ep = new IPEndPoint(IPAddress.Any, 0);
                string[] parts;
                try
                {
                    parts = Encoding.UTF8.GetString(client.Receive(ref ep)).Split(',');
                }
                catch (SocketException)
                {
                    // Windows 上发往无人监听端口的报文会使下一次接收报错，继续接收
                    if (udp == client) continue;
                    return;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                // Only replies with at least three comma-separated fields are used; anything else
                // is skipped.
                if (parts.Length < 3) continue;
                if (parts[0] == "DEV")
                {
                    lock (dic_Dev)
                    {
                        // A later DEV reply for the same ID replaces the stored endpoint, so
                        // CONFIG and NAME go to the newest address.
                        dic_Dev[parts[1]] = ep;
                    }
                    // 回调在线程池上执行：回调里调用 Config 时，其 CFG 应答仍由本线程接收
                    string id = parts[1], name = parts[2];
                    ThreadPool.QueueUserWorkItem(o => CallBack_ZLAN_ID?.Invoke(id, name));
                }
                else if (parts[0] == "CFG")
                {
                    lock (dic_Dev)
                    {
                        dic_IP[parts[1]] = parts[2];
                    }
                    // Wakes a Config call waiting in WaitOne; that call then looks for its own ID
                    // in dic_IP.
                    event_Config.Set();
                }
            }
        }
    }
}
