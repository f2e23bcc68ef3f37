using System;
using System.Linq;

namespace DradaVan
{
    public partial class DradaVan
    {
        /// <summary>
        /// 应答处理：packageBreaker 切出一帧 EF EF LEN ADDR CMD DATA SUM 后调用
        /// port: 串口/TCP客户端为 null，TCP服务器模式为客户端的 endpoint
        /// </summary>
        void Receive(string port, byte addr, byte cmd, byte[] data)
        {
            // 通讯计时：收到应答即为连接正常
            Connected = true;
            packageBreaker pkg = list_pkgBreaker.FirstOrDefault(p => p != null && p.Port == port);
            if (pkg != null)
            {
                pkg.time_Last = DateTime.Now;
                pkg.miss_Times = 0;
            }
            if (cmd < times_Receive.Length)
                times_Receive[cmd]++;
        }
    }
}
