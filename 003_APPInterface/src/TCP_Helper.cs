/*
 * Static helpers for network adapters: they check IPv4 text, ping hosts, list adapters through
 * System.Net.NetworkInformation and WMI, and change adapter addressing through
 * Win32_NetworkAdapterConfiguration methods. The main flow is SetLocalToSameSegmentIP. It takes
 * the first three parts of a reference address, picks a local host number that no machine answers
 * on, and writes a static IP, mask, gateway and DNS through the private SetIPAddress overloads. It
 * then pings the reference address to confirm. Every setter overload ends in the five-argument
 * SetIPAddress, where a null array means that setting is skipped.
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.Net;
using System.Net.NetworkInformation;
using System.Text.RegularExpressions;
using System.Threading;

namespace APP_Interface
{
    public class TCP_Helper
    {

        /// <summary>
        /// 获取可用网络
        /// </summary>
        /// <returns></returns>
        public static Boolean GetAnyNetwork()
        {
            return NetworkInterface.GetIsNetworkAvailable();
        }



        /// <summary>
        /// One row of GetNetworkInformation; Ip stays null when the adapter has no IPv4 unicast
        /// address, and Mac is empty text when it has no physical address.
        /// </summary>
        public struct Network
        {
            public string Name;
            public string Id;
            public string Mac;
            public IPAddress Ip;
        }

        /// <summary>
        /// 检查字符串是不是IPV4地址格式
        /// </summary>
        /// <param name="ip"></param>
        /// <returns></returns>
        public static bool IsIPAddress(string ip)
        {
            try
            {
                if (ip == null)
                {
                    return false;
                }
                // Exactly four dot-separated parts are required, so text with three or five parts
                // fails here before any digit checks.
                string[] ips = ip.Split('.');
                if (ips.Length != 4)//IP V4
                    return false;
                string pattern = @"\d{1,3}";//使用正则表达式检查
                for (int i = 0; i < ips.Length; i++)
                {
                    string strNum = ips[i];
                    // Only a first part of exactly "0" is caught here; a first part of "00" is
                    // rejected further down, when trimming leaves it empty.
                    if (i == 0 && strNum == "0")//ip首字节是0无效
                        return false;
                    if (!Regex.IsMatch(strNum, pattern))
                        return false;
                    // Leading zeros are stripped before the range test: "010" becomes "10" and
                    // passes, "00" becomes "" and fails, and "256" fails the 255 limit. A part
                    // such as "1a" passes the pattern test, then int.Parse throws and the catch
                    // returns false.
                    if (strNum != "0")//检查是否是复合ip地址格式
                    {
                        strNum = strNum.TrimStart('0');//清除首位的0
                        if (strNum == "")
                            return false;
                        if (int.Parse(strNum) > 255)
                            return false;
                    }
                }
                return true;

            }
            catch (Exception)
            {
                return false;
            }

        }

        /// <summary>
        /// 判断同一网段
        /// </summary>
        /// <param name="localIP"></param>
        /// <param name="serverIP"></param>
        /// <returns></returns>
        public static bool? IsSameSegment(string localIP, string serverIP)
        {
            // The three results are kept apart: null means either text is not a valid IPv4
            // address, and false means both are valid but in different segments.
            if (!IsIPAddress(localIP) || !IsIPAddress(serverIP))
            {
                return null;
            }
            string[] localIPs = localIP.Split('.');
            string[] serverIPs = serverIP.Split('.');
            for (int i = 0; i < 3; i++)
            {
                if (localIPs[i] != serverIPs[i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// ping方式测试
        /// </summary>
        /// <param name="ip"></param>
        /// <returns></returns>
        private static bool? IsPingOK(string ip)
        {
            try
            {
                Ping pingSender = new Ping();
                // Waits up to 1000 ms. Any reply status other than Success gives false, and an
                // exception from Send, for example on a name that cannot be resolved, gives null.
                PingReply reply = pingSender.Send(ip, 1000);
                if (reply.Status == IPStatus.Success)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return null;
            }

        }


        /// <summary>
        /// 自动分配IP地址
        /// </summary>
        /// <param name="adapterID">适配器ID</param>
        /// <returns>null:成功；否则为错误信息</returns>
        public static string SetAutoIP(string adapterID)
        {
            // Works on the first IP-enabled adapter whose SettingID equals adapterID, or on the
            // first IP-enabled adapter of all when adapterID is null, because of the break below.
            // It returns null even when no adapter matched.
            ManagementClass mgtMainClass = new ManagementClass("Win32_NetworkAdapterConfiguration");
            ManagementObjectCollection mgtCollection = mgtMainClass.GetInstances();
            try
            {
                foreach (ManagementObject objMgt in mgtCollection)
                {
                    if (!(bool)objMgt["IPEnabled"]) continue;
                    if ((adapterID == null) || (objMgt["SettingID"].ToString() == adapterID))
                    {
                        // Calls SetDNSServerSearchOrder, EnableStatic and SetGateways with no
                        // arguments, then EnableDHCP, all on the same adapter object.
                        objMgt.InvokeMethod("SetDNSServerSearchOrder", null);
                        objMgt.InvokeMethod("EnableStatic", null);
                        objMgt.InvokeMethod("SetGateways", null);
                        objMgt.InvokeMethod("EnableDHCP", null);
                        break;
                    }
                }
                return null;
            }
            catch (Exception e)
            {
                return e.Message;
            }
        }

        /// <summary>
        /// 为适配器设置DNS
        /// </summary>
        /// <param name="adapterID"></param>
        /// <param name="dns"></param>
        private static void SetDNS(string adapterID, string[] dns)
        {
            // Passes null for ip, mask and gateway so that only the DNS step of the five-argument
            // SetIPAddress runs.
            SetIPAddress(adapterID, null, null, null, dns);
        }

        /// <summary>
        /// 为适配器设置网关
        /// </summary>
        /// <param name="adapterID"></param>
        /// <param name="getway"></param>
        private static void SetGetWay(string adapterID, string getway)
        {
            SetIPAddress(adapterID, null, null, new string[] { getway }, null);
        }

        /// <summary>
        /// 为适配器设置网关
        /// </summary>
        /// <param name="adapterID"></param>
        /// <param name="getway"></param>
        private static void SetGetWay(string adapterID, string[] getway)
        {
            SetIPAddress(adapterID, null, null, getway, null);
        }

        /// <summary>
        /// 为适配器IP和子网掩码
        /// </summary>
        /// <param name="adapterID"></param>
        /// <param name="ip"></param>
        /// <param name="submask"></param>
        private static void SetIPAddress(string adapterID, string ip, string submask)
        {
            // Wraps the single values in one-element arrays because the WMI methods take string
            // arrays.
            SetIPAddress(adapterID, new string[] { ip }, new string[] { submask }, null, null);
        }

        /// <summary>
        /// 为适配器设置IP 子网掩码 网关
        /// </summary>
        /// <param name="adapterID"></param>
        /// <param name="ip"></param>
        /// <param name="submask"></param>
        /// <param name="getway"></param>
        private static void SetIPAddress(string adapterID, string ip, string submask, string getway)
        {
            SetIPAddress(adapterID, new string[] { ip }, new string[] { submask }, new string[] { getway }, null);
        }

        /// <summary>
        /// 设置适配器IP地址、子网掩码、网关、DNS
        /// </summary>
        /// <param name="adapterID"></param>
        /// <param name="ip"></param>
        /// <param name="submask"></param>
        /// <param name="gatway"></param>
        /// <param name="dns"></param>
        private static void SetIPAddress(string adapterID, string[] ip, string[] submask, string[] gatway, string[] dns)
        {
            // Unlike SetAutoIP, this loop has no break, so a null adapterID applies the settings
            // to every IP-enabled adapter.
            ManagementClass wmi = new ManagementClass("Win32_NetworkAdapterConfiguration");
            ManagementObjectCollection moc = wmi.GetInstances();
            ManagementBaseObject inPar = null;
            ManagementBaseObject outPar = null;
            foreach (ManagementObject mo in moc)
            {
                if (!(bool)mo["IPEnabled"]) continue;
                if ((adapterID == null) || (mo["SettingID"].ToString() == adapterID))
                {
                    // EnableStatic runs only when both arrays are given; ip[i] pairs with
                    // submask[i]. The gateway and DNS steps run on their own, so each setting can
                    // be changed alone.
                    if (ip != null && submask != null)
                    {
                        inPar = mo.GetMethodParameters("EnableStatic");
                        inPar["IPAddress"] = ip;
                        inPar["SubnetMask"] = submask;
                        outPar = mo.InvokeMethod("EnableStatic", inPar, null);
                    }
                    if (gatway != null)
                    {
                        inPar = mo.GetMethodParameters("SetGateways");
                        inPar["DefaultIPGateway"] = gatway;
                        outPar = mo.InvokeMethod("SetGateways", inPar, null);
                    }
                    if (dns != null)
                    {
                        inPar = mo.GetMethodParameters("SetDNSServerSearchOrder");
                        inPar["DNSServerSearchOrder"] = dns;
                        outPar = mo.InvokeMethod("SetDNSServerSearchOrder", inPar, null);
                    }
                }
            }
        }

        /// <summary>
        /// 使本地IP和给定服务器IP设置在一个网段，并ping参考IP检查
        /// </summary>
        /// <param name="adapterID">默认null，即所有适配器</param>
        /// <param name="referIP">参考IP地址（参考IP：默认配置/匹配网段）</param>
        /// <returns>null:无法确定 ;true 设置并ping成功; false ping失败，需要重试</returns>
        public static bool? SetLocalToSameSegmentIP(string adapterID, string referIP)
        {
            // A null result means no candidate local address could be set. Otherwise the settings
            // are written, and the reference address is pinged once: true if it answers, false if
            // the caller should try again.
            if (SetLocalToSameSegmentIP_Uncheck(adapterID, referIP) == null)
            {
                return null;
            }
            else
            {
                if (IsPingOK(referIP) == true)
                {
                    return true;
                }
                else
                {
                    return false;//需要重试
                }
            }
        }


        /// <summary>
        /// 使本地IP和给定服务器IP设置在一个网段（所有适配器），并ping参考IP检查
        /// </summary>
        /// <param name="referIP">参考IP地址（参考IP：默认配置/匹配网段）</param>
        /// <returns>null:无法确定 ;true 设置并ping成功; false ping失败，需要重试</returns>
        public static bool? SetLocalToSameSegmentIP(string referIP)
        {
            return SetLocalToSameSegmentIP(null, referIP);
        }


        /// <summary>
        /// 使用推测的方案来设置本地IP：优先尾数200，否则依次尝试尾数2到253
        /// </summary>
        /// <param name="adapterID"></param>
        /// <param name="referIP"></param>
        /// <returns></returns>
        private static bool? SetLocalToSameSegmentIP_Uncheck(string adapterID, string referIP)
        {
            // referIP must have at least three dot-separated parts, or the indexing below throws.
            // Only those three parts are used, so A.B.C.50 gives the prefix "A.B.C.".
            string[] IPstrings = referIP.Split('.');
            string IPfirst3 = IPstrings[0] + "." + IPstrings[1] + "." + IPstrings[2] + ".";
            // Host number 200 is tried first, then 2 through 253. Host number 1 is left out
            // because the three-argument overload makes it the gateway and DNS.
            string presetIP = IPfirst3 + "200";//优先用200
            // The three-argument overload returns only true or null, so anything other than true
            // means that candidate was skipped and the next one is tried.
            bool? result = SetLocalToSameSegmentIP(adapterID, referIP, presetIP);//生成的默认设置是否完成，指代推测
            if (result == true)
            {
                return true;
            }
            else
            {
                for (int i = 2; i <= 253; i++)//尾数2到253
                {
                    presetIP = IPfirst3 + i.ToString();
                    result = SetLocalToSameSegmentIP(adapterID, referIP, presetIP);
                    if (result == true)
                    {
                        return true;
                    }
                }
                // Reached when every candidate either equalled referIP or answered a ping.
                return null;//此后不可能用此方案自动推断
            }

        }



        /// <summary>
        /// 把本地IP设置为预设IP，与参考IP处于同一网段
        /// </summary>
        /// <param name="adapterID"></param>
        /// <param name="referIP">参考IP（配置来源，匹配网段）</param>
        /// <param name="presetIP">本地IP（预设，生成子网掩码、网关，使本地IP更改）</param>
        /// <returns>true:已设置；null:预设IP不可用</returns>
        private static bool? SetLocalToSameSegmentIP(string adapterID, string referIP, string presetIP)
        {
            // A candidate counts as free when it differs from referIP and the ping is not a
            // success. A ping that throws, giving null, therefore also counts as free.
            if (referIP != presetIP && IsPingOK(presetIP) != true)//本方案不存在ip地址冲突
            {
                string[] IPstrings = referIP.Split('.');
                string IPfirst3 = IPstrings[0] + "." + IPstrings[1] + "." + IPstrings[2] + ".";//获取前三个数
                SetIPAddress(adapterID, presetIP, "255.255.255.0", IPfirst3 + "1");//预设IP，修改子网掩码、网关
                SetDNS(adapterID, new string[] { IPfirst3 + "1" });//修改DNS
                // Blocks the calling thread for five seconds after the change, before the caller
                // pings referIP. Skipped candidates return null without waiting.
                Thread.Sleep(5000);
                return true;
            }
            else
            {
                return null;
            }
        }


        /// <summary>
        /// 获取网络信息清单
        /// </summary>
        /// <returns></returns>
        public static List<Network> GetNetworkInformation()
        {
            List<Network> ns = new List<Network>();
            NetworkInterface[] networkInterfaces = NetworkInterface.GetAllNetworkInterfaces();
            foreach (NetworkInterface adapter in networkInterfaces)
            {
                bool up = adapter.OperationalStatus == OperationalStatus.Up;
                bool loopback = adapter.NetworkInterfaceType == NetworkInterfaceType.Loopback;
                // Only adapters that are up and not loopback are listed, so disconnected adapters
                // do not appear.
                if (up && !loopback)//是activity，不是回路
                {
                    Network network = new Network();
                    network.Name = adapter.Name;
                    network.Id = adapter.Id;
                    IPInterfaceProperties properties = adapter.GetIPProperties();
                    // 获取IP
                    foreach (UnicastIPAddressInformation address in properties.UnicastAddresses)
                    {
                        // Each IPv4 unicast address overwrites the previous one, so an adapter
                        // with several keeps the last in the collection's order.
                        if (address.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                        {
                            network.Ip = address.Address;
                        }
                    }
                    //获取MAC
                    PhysicalAddress mac = adapter.GetPhysicalAddress();
                    // Adds a colon after every two characters, then removes the trailing one. For
                    // example, "0A1B2C" becomes "0A:1B:2C:", then "0A:1B:2C".
                    string str = Regex.Replace(mac.ToString(), ".{2}", "$0:");
                    network.Mac = str.Length > 0 ? str.Remove(str.Length - 1) : str;
                    ns.Add(network);
                }
            }
            return ns;
        }

        /// <summary>
        /// 获取本机IPv4地址（第一个已启用、非回路网卡的地址）
        /// </summary>
        /// <returns>IP文本；没有则为null</returns>
        public static string GetLocalIP()
        {
            // Returns the IPv4 text of the first listed adapter that has one, in
            // GetAllNetworkInterfaces order, or null when no active adapter has an IPv4 address.
            foreach (Network network in GetNetworkInformation())
            {
                if (network.Ip != null)
                {
                    return network.Ip.ToString();
                }
            }
            return null;
        }

        public static List<TSAdapter> GetAdapters()
        {
            List<TSAdapter> list = new List<TSAdapter>();
            //网络设备检测
            NetworkInterface[] adapters = NetworkInterface.GetAllNetworkInterfaces();
            // The WMI query runs once, and its collection is reused for every interface in the
            // loop below.
            ManagementObjectSearcher mos = new ManagementObjectSearcher("SELECT * FROM Win32_NetworkAdapter");
            ManagementObjectCollection moc = mos.Get();
            // Unlike GetNetworkInformation, every interface is included here, whether it is down,
            // loopback or otherwise.
            foreach (NetworkInterface adapter in adapters)
            {
                TSAdapter item = new TSAdapter();
                item.Name = adapter.Name;
                item.Id = adapter.Id;
                item.Description = adapter.Description;
                item.Status = adapter.OperationalStatus;
                item.Type = adapter.NetworkInterfaceType;
                IPInterfaceProperties properties = adapter.GetIPProperties();
                GatewayIPAddressInformationCollection gateways = properties.GatewayAddresses;
                // Only the first gateway is kept; Gateway stays null when there is none.
                if (gateways.Count > 0)
                {
                    item.Gateway = gateways[0].Address.ToString();
                }
                IPAddressCollection dnsServers = properties.DnsAddresses;
                if (dnsServers.Count > 0)
                {
                    foreach (IPAddress dns in dnsServers)
                    {
                        item.DNS.Add(dns.ToString());
                    }
                }
                //匹配WMI
                foreach (ManagementObject mo in moc)
                {
                    // Matches by comparing the WMI NetConnectionID with the interface name. When
                    // several rows match, the last one wins. With no match, Interface and
                    // ServiceName stay null.
                    if ((string)mo.GetPropertyValue("NetConnectionID") == item.Name)
                    {
                        try
                        {
                            // If InterfaceIndex is missing or not a uint, the cast throws and
                            // Interface is set to null instead.
                            item.Interface = (uint)mo.GetPropertyValue("InterfaceIndex");
                        }
                        catch
                        {
                            item.Interface = null;
                        }
                        item.ServiceName = (string)mo.GetPropertyValue("ServiceName");
                    }
                }
                //存储
                list.Add(item);
            }

            return list;
        }

        /// <summary>
        /// 简略报告
        /// </summary>
        /// <returns></returns>
        public static string GetAdaptersReport()
        {
            List<TSAdapter> list = GetAdapters();
            // Builds one block per adapter, each led by a separator line and using CRLF line ends.
            // With no adapters the result is "". A null Interface prints as an empty value,
            // because a null Nullable gives "" from ToString.
            string rint = "";
            foreach (TSAdapter item in list)
            {
                rint += ("==================================================\r\n");
                rint += ("名称:" + item.Name + "\r\n");
                rint += ("标识符:" + item.Id + "\r\n");
                rint += ("描述:" + item.Description + "\r\n");
                rint += ("类型:" + item.Type.ToString() + "\r\n");
                rint += ("状态:" + item.Status.ToString() + "\r\n");
                rint += ("网关:" + item.Gateway + "\r\n");
                foreach (string dns in item.DNS)
                {
                    rint += ("DNS:" + dns + "\r\n");
                }
                rint += ("接口:" + item.Interface.ToString() + "\r\n");
                rint += ("服务名:" + item.ServiceName + "\r\n");
            }
            return rint;
        }

        /// <summary>
        /// 通过网卡名获取本地IP
        /// </summary>
        /// <param name="adapterName">网卡名称</param>
        /// <returns></returns>
        public static string GetIPv4AddressByAdapterName(string adapterName)
        {
            NetworkInterface[] adapters = NetworkInterface.GetAllNetworkInterfaces();
            foreach (NetworkInterface adapter in adapters)
            {
                // Name comparison is exact and case-sensitive. The first IPv4 address of the first
                // matching adapter is returned, and string.Empty rather than null when nothing
                // matches.
                if (adapter.Name == adapterName)
                {
                    UnicastIPAddressInformationCollection ips = adapter.GetIPProperties().UnicastAddresses;
                    foreach (UnicastIPAddressInformation ip in ips)
                    {
                        if (ip.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                        {
                            return ip.Address.ToString();
                        }
                    }
                }
            }
            return string.Empty;
        }
    }


    /// <summary>
    /// Adapter details gathered by GetAdapters from NetworkInterface data plus the matching
    /// Win32_NetworkAdapter WMI row.
    /// </summary>
    public class TSAdapter
    {
        public string Name;
        public string Id;
        public string Description;
        public string ServiceName;
        public OperationalStatus Status;
        public NetworkInterfaceType Type;
        /// <summary>
        /// 可空
        /// </summary>
        public uint? Interface;
        public string Gateway;
        /// <summary>
        /// Created up front so GetAdapters can add DNS servers without a null check. It stays empty
        /// when the adapter has none.
        /// </summary>
        public List<string> DNS = new List<string>();

        /// <summary>
        /// Shows the adapter by name wherever it is turned into text.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
