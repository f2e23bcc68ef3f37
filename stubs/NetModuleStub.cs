// Stand-in for a network module (serial-to-Ethernet converter) as RalriNia's MyClass.Config_Net_Module
// finds and configures it: UDP text messages "SEARCH" -> "DEV,id,name", "CONFIG,id" -> "CFG,id,ip",
// "NAME,id,name" (renames). The ip it reports is the address the laser stand-in listens on.
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace Stubs
{
    public class NetModuleStub
    {
        public string ID;
        public string Name;
        public string LaserIP;
        UdpClient udp;
        Thread thread;

        public NetModuleStub(string id, string name, string laserIP)
        {
            ID = id;
            Name = name;
            LaserIP = laserIP;
        }

        public int Port => ((IPEndPoint)udp.Client.LocalEndPoint).Port;

        public void Start(int port)
        {
            udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, port));
            thread = new Thread(Run) { IsBackground = true };
            thread.Start();
        }

        public void Stop()
        {
            udp?.Close();
        }

        void Run()
        {
            while (true)
            {
                IPEndPoint ep = new IPEndPoint(IPAddress.Any, 0);
                string[] parts;
                try
                {
                    parts = Encoding.UTF8.GetString(udp.Receive(ref ep)).Split(',');
                }
                catch (SocketException)
                {
                    continue;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                string answer = null;
                if (parts[0] == "SEARCH")
                {
                    answer = "DEV," + ID + "," + Name;
                }
                else if (parts[0] == "CONFIG" && parts.Length > 1 && parts[1] == ID)
                {
                    answer = "CFG," + ID + "," + LaserIP;
                }
                else if (parts[0] == "NAME" && parts.Length > 2 && parts[1] == ID)
                {
                    Name = parts[2];
                    Console.WriteLine("renamed to " + Name);
                }
                if (answer != null)
                {
                    byte[] buf = Encoding.UTF8.GetBytes(answer);
                    udp.Send(buf, buf.Length, ep);
                }
            }
        }

        // netmodule [id] [name] [port]: answers on 127.0.0.1:port (default 1092), reports 127.0.0.1
        public static int Main_NetModule(string[] args)
        {
            var stub = new NetModuleStub(args.Length > 0 ? args[0] : "ZLAN-0001", args.Length > 1 ? args[1] : "Laser1", "127.0.0.1");
            stub.Start(args.Length > 2 ? int.Parse(args[2]) : 1092);
            Console.WriteLine("network module " + stub.ID + " on 127.0.0.1:" + stub.Port + ", Enter to stop");
            Console.ReadLine();
            stub.Stop();
            return 0;
        }
    }
}
