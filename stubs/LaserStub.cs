// Stand-in for the fiber laser that the DradaVan library talks to (README "Stand-ins").
// It parses DradaVan's request frames (AB CD LEN ADDR RW CMD DATA SUM) and answers with reply
// frames (EF EF LEN ADDR CMD DATA SUM), over TCP on 127.0.0.1 (port 4196 unless told otherwise)
// and over a serial pseudo-terminal linked as ./COMn, or, as a laser behind a network module,
// connects to DradaVan's TCP server (port 8889) and speaks hex-ASCII frames. Per address it keeps what was written for
// each command and answers a read with it, or with the value it starts with. Reply data has the
// layout of the library's write for that command; a module's all-read (0x01) is answered with its
// live registers as [command, length, data] segments, the form of a batch read (0xDF), an assumed
// layout. The SD card holds one log text per day.
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;

namespace Stubs
{
    public class LaserStub
    {
        public const byte ALL = 0xFF, MainCtrlBoard = 0xFE, Module_1 = 0x65, ExternalDevice = 0x01;
        const byte CMD_PN = 0x03, CMD_SN = 0x04, CMD_Type = 0x05, CMD_Firmware_Version = 0x06, CMD_Hardware_Version = 0x07;
        const byte CMD_Mode_Switch = 0x3a;

        readonly object sync = new object();
        readonly Dictionary<byte, Dictionary<byte, byte[]>> state = new Dictionary<byte, Dictionary<byte, byte[]>>();

        /// <summary>Log text of each day on the SD card (GB2312 bytes, as the laser writes it).</summary>
        public Dictionary<DateTime, byte[]> SdLogs = new Dictionary<DateTime, byte[]>();
        /// <summary>Bytes per SD data block (a reply frame carries at most 252 data bytes).</summary>
        public int BlockSize = 128;
        bool sdMode;
        byte[] sdFile;
        /// <summary>Wave programs by (address, route, wave number).</summary>
        readonly Dictionary<(byte, byte, byte), byte[]> waves = new Dictionary<(byte, byte, byte), byte[]>();

        TcpListener listener;
        readonly List<TcpClient> clients = new List<TcpClient>();
        Pty pty;
        volatile bool stopping;

        /// <summary>TCP port listened on (after StartTcp).</summary>
        public int Port { get; private set; }

        /// <summary>
        /// highPower: a main control board (address 0xFE) answers, with the external device
        /// behind it (address 0x01: air conditioner, chiller, dehumidifier); otherwise the whole
        /// laser answers at 0xFF. modules: numbered modules 0x65.. that answer too.
        /// </summary>
        public LaserStub(bool highPower = true, int modules = 0)
        {
            var addrs = new List<byte> { highPower ? MainCtrlBoard : ALL };
            for (int i = 0; i < modules; i++)
                addrs.Add((byte)(Module_1 + i));
            foreach (byte a in addrs)
            {
                state[a] = new Dictionary<byte, byte[]>();
                SetText(a, CMD_PN, "PN-" + a.ToString("X2"));
                SetText(a, CMD_SN, "SN" + a.ToString("X2") + "0001");
                Set(a, CMD_Type, 4);
                SetVersion(a, CMD_Firmware_Version, "6.20");
                SetVersion(a, CMD_Hardware_Version, "1.00");
                // sensors start at room values: water flow 8.0, WBT/QBH AD 2000, OMT 25.00, OMH 40.00 %
                Set(a, 0x6c, 80, 0);
                Set(a, 0x6d, 0xD0, 0x07);
                Set(a, 0x6e, 0xD0, 0x07);
                Set(a, 0x74, 0xD0, 0x07);
                Set(a, 0x6f, 0xC4, 0x09);
                Set(a, 0x70, 0xA0, 0x0F);
                // time limits and passwords of rows 1..6 start unset (all 0xFF), as on a new board
                for (byte row = 0; row < 6; row++)
                {
                    Set(a, (byte)(0x0d + row), 0xFF);
                    Set(a, (byte)(0x19 + row), 0xFF);
                    Set(a, (byte)(0x13 + row), 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF);
                    Set(a, (byte)(0x1f + row), 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF);
                }
            }
            if (highPower)
            {
                // external device: air target 25 C / 50 %, temperatures, humidities and flows x 10
                state[ExternalDevice] = new Dictionary<byte, byte[]>();
                var ext = new Dictionary<byte, int> { { 0x03, 240 }, { 0x04, 450 }, { 0x06, 265 }, { 0x07, 220 },
                    { 0x0a, 10 }, { 0x0b, 350 }, { 0x0c, 300 }, { 0x0d, 200 }, { 0x0f, 250 }, { 0x10, 500 }, { 0x11, 140 }, { 0x13, 150 } };
                foreach (var kv in ext)
                    Set(ExternalDevice, kv.Key, (byte)kv.Value, (byte)(kv.Value >> 8));
                Set(ExternalDevice, 0x01, 25, 0);
                Set(ExternalDevice, 0x02, 50, 0);
                Set(ExternalDevice, 0x08, 20, 0, 25, 0);
                Set(ExternalDevice, 0x0e, 0xAA);
            }
        }

        public void Set(byte addr, byte cmd, params byte[] data)
        {
            lock (sync) { state[addr][cmd] = data; }
        }

        public byte[] Get(byte addr, byte cmd)
        {
            lock (sync) { return state[addr].TryGetValue(cmd, out var d) ? d : null; }
        }

        /// <summary>ASCII text of 14 bytes filled with '#', as Write_PN/Write_SN send it.</summary>
        public void SetText(byte addr, byte cmd, string text)
        {
            Set(addr, cmd, Encoding.ASCII.GetBytes(text.PadRight(14, '#').Substring(0, 14)));
        }

        /// <summary>"6.20" as two bytes (version x 100, low byte first); a text such as
        /// "10.01.02 20220815" (new format) as ASCII.</summary>
        public void SetVersion(byte addr, byte cmd, string version)
        {
            if (version.Contains(' ') || version.Split('.').Length > 2)
                Set(addr, cmd, Encoding.ASCII.GetBytes(version));
            else
            {
                int v = (int)Math.Round(double.Parse(version, System.Globalization.CultureInfo.InvariantCulture) * 100);
                Set(addr, cmd, (byte)v, (byte)(v >> 8));
            }
        }

        /// <summary>Cuts the complete request frames out of buf (leaving an incomplete tail) and
        /// returns the replies to them, one after the other.</summary>
        public byte[] Feed(List<byte> buf)
        {
            var output = new List<byte>();
            while (buf.Count >= 7)
            {
                if (buf[0] != 0xAB || buf[1] != 0xCD) { buf.RemoveAt(0); continue; }
                int total = buf[2] + 3;
                if (buf.Count < total) break;
                int sum = 0;
                for (int i = 0; i < total - 1; i++) sum += buf[i];
                if ((byte)sum != buf[total - 1]) { buf.RemoveAt(0); continue; }
                byte addr = buf[3], rw = buf[4], cmd = buf[5];
                byte[] data = buf.GetRange(6, total - 7).ToArray();
                buf.RemoveRange(0, total);
                byte[] reply;
                lock (sync) { reply = Answer(addr, rw == 0x01, cmd, data); }
                if (reply != null)
                    output.AddRange(Frame(addr, cmd, reply));
            }
            return output.ToArray();
        }

        public static byte[] Frame(byte addr, byte cmd, byte[] data)
        {
            var f = new List<byte> { 0xEF, 0xEF, (byte)(data.Length + 3), addr, cmd };
            f.AddRange(data);
            int sum = 0;
            foreach (byte b in f) sum += b;
            f.Add((byte)sum);
            return f.ToArray();
        }

        /// <summary>Reply data for one request; null = no answer (an address nobody has).</summary>
        byte[] Answer(byte addr, bool read, byte cmd, byte[] data)
        {
            if (!state.TryGetValue(addr, out var regs))
                return null;
            switch (cmd)
            {
                case 0x90: // enter SD-card reading; refused while emitting
                    if (regs.TryGetValue(CMD_Mode_Switch, out var mode) && mode[0] == 0xAA)
                        return new byte[] { 0x55 };
                    sdMode = true;
                    return new byte[] { 0xAA };
                case 0x91:
                case 0x94: // open a day {yy, mm, dd, 0}: number of blocks, -1 = not in SD mode
                    {
                        int n = -1;
                        if (sdMode)
                        {
                            SdLogs.TryGetValue(new DateTime(2000 + data[0], data[1], data[2]), out sdFile);
                            n = sdFile == null ? 0 : (sdFile.Length + BlockSize - 1) / BlockSize;
                        }
                        return cmd == 0x94 ? new byte[] { (byte)n, (byte)(n >> 8) } : new byte[] { (byte)n };
                    }
                case 0x92:
                case 0x95: // one block: block number echoed, then the bytes (none = error)
                    {
                        int hdr = cmd == 0x95 ? 2 : 1;
                        int no = cmd == 0x95 ? data[0] + data[1] * 256 : data[0];
                        var r = new List<byte>(data.Take(hdr));
                        if (sdMode && sdFile != null && no * BlockSize < sdFile.Length)
                            r.AddRange(sdFile.Skip(no * BlockSize).Take(BlockSize));
                        return r.ToArray();
                    }
                case 0x93: // end of reading
                    sdMode = false;
                    sdFile = null;
                    return new byte[] { 0xAA };
                case 0x96: // clear the card
                    SdLogs.Clear();
                    return new byte[] { 0x5A };
                case 0x01: // a module's all-read (Read_All): its live registers in the batch form below
                    if (addr == ExternalDevice || !read)
                        break;
                    return Batch(addr, LiveRegisters);
                case 0xDF: // batch read: [command, length, data] for each listed command that fits
                    return Batch(addr, data);
                case 0xd7:
                case 0xd8:
                case 0xd9:
                case 0xda: // account/password register or verify: refused (0x55) unless preset with Set
                    return regs.TryGetValue(cmd, out var verdict) ? verdict : new byte[] { 0x55 };
                case 0xD2: // wave program {route, wave number, parameters...}
                    if (data.Length < 2)
                        break;
                    if (!read)
                        return waves[(addr, data[0], data[1])] = data;
                    return waves.TryGetValue((addr, data[0], data[1]), out var wave) ? wave : data.Take(2).Concat(new byte[150]).ToArray();
            }
            if (read)
                return regs.TryGetValue(cmd, out var value) ? value : new byte[] { 0x00 };
            if (data.Length == 0)
                return new byte[] { 0xAA };
            regs[cmd] = data;
            return data;
        }

        /// <summary>What the all-read (0x01) answers: pump currents 1-12 (0x50..), pump
        /// temperatures 1-12 (0x60..), water flow, EWBT, OWBT, OMT, OMH, alarm word, status word.</summary>
        static readonly byte[] LiveRegisters = Enumerable.Range(0x50, 12).Concat(Enumerable.Range(0x60, 17))
            .Concat(new[] { 0x80, 0x87 }).Select(c => (byte)c).ToArray();

        byte[] Batch(byte addr, IEnumerable<byte> cmds)
        {
            var r = new List<byte>();
            foreach (byte c in cmds)
            {
                byte[] v = Answer(addr, true, c, new byte[0]);
                if (v != null && r.Count + 2 + v.Length <= 250)
                {
                    r.Add(c);
                    r.Add((byte)v.Length);
                    r.AddRange(v);
                }
            }
            return r.Count > 0 ? r.ToArray() : new byte[] { 0xAA };
        }

        public void StartTcp(int port = 4196)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            new Thread(() =>
            {
                try
                {
                    while (!stopping)
                    {
                        TcpClient c = listener.AcceptTcpClient();
                        lock (clients) clients.Add(c);
                        new Thread(() => Serve(c)) { IsBackground = true }.Start();
                    }
                }
                catch (Exception) { }
            }) { IsBackground = true }.Start();
        }

        /// <summary>Connects to DradaVan's TCP server mode; frames travel as hex-ASCII text
        /// ("ABCD04FF010682"). Returns this side's endpoint, the name the server lists it by.</summary>
        public string StartClient(string host, int port = 8889)
        {
            var c = new TcpClient(AddressFamily.InterNetwork);
            c.Connect(host, port);
            lock (clients) clients.Add(c);
            new Thread(() => Serve(c, true)) { IsBackground = true }.Start();
            return c.Client.LocalEndPoint.ToString();
        }

        void Serve(TcpClient c, bool hex = false)
        {
            var buf = new List<byte>();
            var chunk = new byte[4096];
            string text = "";
            try
            {
                NetworkStream ns = c.GetStream();
                int n;
                while ((n = ns.Read(chunk, 0, chunk.Length)) > 0)
                {
                    if (hex)
                    {
                        text += Encoding.ASCII.GetString(chunk, 0, n);
                        int even = text.Length & ~1;
                        buf.AddRange(Convert.FromHexString(text.Substring(0, even)));
                        text = text.Substring(even);
                    }
                    else
                        buf.AddRange(chunk.Take(n));
                    byte[] reply = Feed(buf);
                    if (hex) reply = Encoding.ASCII.GetBytes(Convert.ToHexString(reply));
                    if (reply.Length > 0) ns.Write(reply, 0, reply.Length);
                }
            }
            catch (Exception) { }
            c.Close();
        }

        /// <summary>Opens a pseudo-terminal and links it as ./comName, so that a serial port of
        /// that name reaches the stand-in. Returns the terminal's path.</summary>
        public string StartSerial(string comName)
        {
            pty = new Pty(comName);
            new Thread(() =>
            {
                var buf = new List<byte>();
                while (!stopping)
                {
                    byte[] chunk = pty.Read(200);
                    if (chunk == null) continue;
                    buf.AddRange(chunk);
                    try
                    {
                        byte[] reply = Feed(buf);
                        if (reply.Length > 0) pty.Write(reply);
                    }
                    catch (Exception) { buf.Clear(); }
                }
            }) { IsBackground = true }.Start();
            return pty.SlaveName;
        }

        public void Stop()
        {
            stopping = true;
            listener?.Stop();
            lock (clients) { foreach (var c in clients) c.Close(); }
            pty?.Close();
        }

        /// <summary>Command line: laser [--port N] [--com COMn] [--group high|mid] [--modules N]
        /// [--pn X] [--sn X] [--type N] [--version V] [--hardware V] [--sd yyyy-MM-dd=TEXT]...
        /// [--connect HOST]: also connect to DradaVan's TCP server at HOST:8889.</summary>
        public static int Run(string[] args)
        {
            var opt = new Dictionary<string, string>();
            var sd = new List<string>();
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--sd") sd.Add(args[i + 1]);
                else opt[args[i]] = args[i + 1];
            }
            bool high = !opt.TryGetValue("--group", out var g) || g != "mid";
            var laser = new LaserStub(high, opt.TryGetValue("--modules", out var m) ? int.Parse(m) : 0);
            byte main = high ? MainCtrlBoard : ALL;
            if (opt.TryGetValue("--pn", out var pn)) laser.SetText(main, CMD_PN, pn);
            if (opt.TryGetValue("--sn", out var sn)) laser.SetText(main, CMD_SN, sn);
            if (opt.TryGetValue("--type", out var type)) laser.Set(main, CMD_Type, byte.Parse(type));
            if (opt.TryGetValue("--version", out var ver)) laser.SetVersion(main, CMD_Firmware_Version, ver);
            if (opt.TryGetValue("--hardware", out var hw)) laser.SetVersion(main, CMD_Hardware_Version, hw);
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            foreach (string day in sd)
            {
                string[] kv = day.Split('=', 2);
                laser.SdLogs[DateTime.Parse(kv[0])] = Encoding.GetEncoding("GB2312").GetBytes(kv[1]);
            }
            laser.StartTcp(opt.TryGetValue("--port", out var port) ? int.Parse(port) : 4196);
            Console.WriteLine("laser stand-in: TCP 127.0.0.1:" + laser.Port);
            if (opt.TryGetValue("--connect", out var host))
                Console.WriteLine("laser stand-in: connected to " + host + ":8889 as " + laser.StartClient(host));
            if (opt.TryGetValue("--com", out var com))
                Console.WriteLine("laser stand-in: serial ./" + com + " -> " + laser.StartSerial(com));
            var done = new ManualResetEvent(false);
            using var sigint = PosixSignalRegistration.Create(PosixSignal.SIGINT, c => { c.Cancel = true; done.Set(); });
            using var sigterm = PosixSignalRegistration.Create(PosixSignal.SIGTERM, c => { c.Cancel = true; done.Set(); });
            done.WaitOne();
            laser.Stop();
            return 0;
        }
    }

    /// <summary>A pseudo-terminal whose slave side is linked as ./name (Linux).</summary>
    public class Pty
    {
        [DllImport("libc", SetLastError = true)] static extern int posix_openpt(int flags);
        [DllImport("libc", SetLastError = true)] static extern int grantpt(int fd);
        [DllImport("libc", SetLastError = true)] static extern int unlockpt(int fd);
        [DllImport("libc")] static extern IntPtr ptsname(int fd);
        [DllImport("libc", SetLastError = true)] static extern int read(int fd, byte[] buf, IntPtr count);
        [DllImport("libc", SetLastError = true)] static extern int write(int fd, byte[] buf, IntPtr count);
        [DllImport("libc", SetLastError = true)] static extern int poll([In, Out] PollFd[] fds, uint nfds, int timeout);
        [DllImport("libc")] static extern int close(int fd);

        [StructLayout(LayoutKind.Sequential)]
        struct PollFd { public int fd; public short events; public short revents; }

        const int O_RDWR = 2, O_NOCTTY = 0x100;
        static readonly object ptsLock = new object();
        readonly int fd;
        readonly string link;
        public string SlaveName { get; }

        public Pty(string name)
        {
            fd = posix_openpt(O_RDWR | O_NOCTTY);
            if (fd < 0 || grantpt(fd) != 0 || unlockpt(fd) != 0)
                throw new IOException("no pseudo-terminal");
            lock (ptsLock)  // ptsname returns a buffer shared by all threads
                SlaveName = Marshal.PtrToStringAnsi(ptsname(fd));
            link = Path.GetFullPath(name);
            File.Delete(link);
            File.CreateSymbolicLink(link, SlaveName);
        }

        /// <summary>Bytes that arrived within timeout ms, or null.</summary>
        public byte[] Read(int timeout)
        {
            var p = new[] { new PollFd { fd = fd, events = 1 } };
            if (poll(p, 1, timeout) > 0 && (p[0].revents & 1) != 0)
            {
                var buf = new byte[4096];
                int n = read(fd, buf, (IntPtr)buf.Length);
                if (n > 0)
                    return buf.Take(n).ToArray();
            }
            Thread.Sleep(20); // nobody has the terminal open (read fails): wait for it to be opened
            return null;
        }

        public void Write(byte[] data)
        {
            write(fd, data, (IntPtr)data.Length);
        }

        public void Close()
        {
            File.Delete(link);
            close(fd);
        }
    }
}
