// Stand-in for the wave board that 007 WaveBoardLib talks to: a Modbus-RTU slave at address 1,
// raw RTU frames (with CRC) over TCP on 127.0.0.1 (port 4196 by default). It holds the 16 base
// registers and the 32 waveform blocks of 70 registers at 32 + 70*n; function 0x03 reads them,
// 0x10 stores them, anything else gets an exception reply. Each reply is sent in one piece.
using System.Net;
using System.Net.Sockets;

namespace Stubs
{
    public class WaveBoardStub
    {
        /// <summary>Holding registers 0 .. 32 + 70*32 - 1; tests may preset them.</summary>
        public readonly ushort[] Registers = new ushort[32 + 70 * 32];

        TcpListener listener;
        readonly List<Socket> clients = new List<Socket>();

        /// <summary>Listens on 127.0.0.1:port (0 = any free port) and returns the port.</summary>
        public int Start(int port = 4196)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        /// <summary>Stops listening and drops every connection, so requests get no reply.</summary>
        public void Stop()
        {
            listener.Stop();
            lock (clients)
            {
                foreach (Socket s in clients) s.Close();
                clients.Clear();
            }
        }

        void Accept()
        {
            try
            {
                while (true)
                {
                    Socket s = listener.AcceptSocket();
                    s.NoDelay = true;
                    lock (clients) clients.Add(s);
                    new Thread(() => Serve(s)) { IsBackground = true }.Start();
                }
            }
            catch (Exception) { }
        }

        void Serve(Socket s)
        {
            var buf = new List<byte>();
            byte[] chunk = new byte[1024];
            try
            {
                int n;
                while ((n = s.Receive(chunk)) > 0)
                {
                    buf.AddRange(chunk.Take(n));
                    // A request is complete at 8 bytes (0x03 and others) or 9 + byte count (0x10).
                    int len = buf.Count >= 7 && buf[1] == 0x10 ? 9 + buf[6] : 8;
                    if (buf.Count < len) continue;
                    byte[] frame = buf.Take(len).ToArray();
                    buf.Clear();
                    byte[] reply = Answer(frame);
                    if (reply != null) s.Send(reply);
                }
            }
            catch (Exception) { }
        }

        /// <summary>The reply to one request frame, or null (wrong address or CRC: no reply).</summary>
        byte[] Answer(byte[] frame)
        {
            int n = frame.Length;
            if (frame[0] != 0x01 || Crc(frame, n - 2) != frame[n - 2] + (frame[n - 1] << 8)) return null;
            byte func = frame[1];
            int start = frame[2] * 256 + frame[3], count = frame[4] * 256 + frame[5];
            if (func != 0x03 && func != 0x10) return Seal(0x01, (byte)(func | 0x80), 1);
            if (count < 1 || start + count > Registers.Length) return Seal(0x01, (byte)(func | 0x80), 2);
            if (func == 0x03)
            {
                var reply = new List<byte> { 0x01, 0x03, (byte)(count * 2) };
                for (int i = 0; i < count; i++)
                {
                    reply.Add((byte)(Registers[start + i] >> 8));
                    reply.Add((byte)Registers[start + i]);
                }
                return Seal(reply.ToArray());
            }
            if (frame[6] != count * 2) return Seal(0x01, 0x90, 3);
            lock (Registers)
            {
                for (int i = 0; i < count; i++)
                {
                    Registers[start + i] = (ushort)(frame[7 + i * 2] * 256 + frame[8 + i * 2]);
                }
            }
            return Seal(frame.Take(6).ToArray());
        }

        static byte[] Seal(params byte[] body)
        {
            int crc = Crc(body, body.Length);
            return body.Concat(new[] { (byte)crc, (byte)(crc >> 8) }).ToArray();
        }

        /// <summary>CRC-16/Modbus (init 0xFFFF, reflected polynomial 0xA001).</summary>
        static int Crc(byte[] data, int len)
        {
            int crc = 0xFFFF;
            for (int i = 0; i < len; i++)
            {
                crc ^= data[i];
                for (int j = 0; j < 8; j++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xA001 : crc >> 1;
            }
            return crc;
        }

        /// <summary>Console entry: `Stubs waveboard [port]`; runs until Ctrl+C.</summary>
        public static int Run(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 4196;
            var stub = new WaveBoardStub();
            stub.Registers[0x03] = 100;     // version 1.00
            stub.Registers[0x0E] = 0xAA;    // power hold off
            stub.Registers[0x0F] = 0x55;    // inner control
            Console.WriteLine("wave board stand-in (Modbus-RTU, address 1) on 127.0.0.1:" + stub.Start(port));
            var stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
            stop.WaitOne();
            stub.Stop();
            return 0;
        }
    }
}
