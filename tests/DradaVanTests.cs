using System.Text;
using Stubs;
using Xunit;
using static DradaVan.DradaVan;

namespace Tests
{
    /// <summary>DradaVan against the laser stand-in, over a pseudo-terminal (./COMn) or TCP.</summary>
    public class DradaVanTests
    {
        /// <summary>
        /// A random start between 1000 and 8999 makes port names from separate runs on one machine
        /// unlikely to collide.
        /// </summary>
        static int comNo = new Random().Next(1000, 9000);

        /// <summary>
        /// Interlocked.Increment keeps names unique when tests in this process run in parallel. For
        /// example, comNo 4000 yields "COM4001" and then "COM4002".
        /// </summary>
        internal static string NewCom() => "COM" + Interlocked.Increment(ref comNo);

        /// <summary>
        /// Polls every 20 ms until done() is true or ms worth of sleeps has passed, so the default
        /// allows at most 150 sleeps. Real time can run longer because done() itself takes time.
        /// </summary>
        internal static bool WaitFor(Func<bool> done, int ms = 3000)
        {
            for (int t = 0; t < ms && !done(); t += 20)
                Thread.Sleep(20);
            // One more check after the loop, so a condition that becomes true during the last
            // sleep still passes.
            return done();
        }

        /// <summary>A laser on a pseudo-terminal and the library connected to it, detected as
        /// the program does it (firmware versions first, then TestConnect).</summary>
        internal static (LaserStub, global::DradaVan.DradaVan) Connect(LaserStub stub)
        {
            string com = NewCom();
            stub.StartSerial(com);
            var laser = new global::DradaVan.DradaVan();
            // Open must succeed before any request is sent, or the reads below go nowhere.
            Assert.True(laser.Open(com));
            laser.Read_FirmwareVersion(ModuleEnum.MainCtrlBoard);
            laser.Read_FirmwareVersion(ModuleEnum.ALL);
            laser.TestConnect();
            // selectedMod is set only when the replies are processed, which happens
            // asynchronously, so it is awaited rather than read at once.
            Assert.True(WaitFor(() => laser.selectedMod != null));
            return (stub, laser);
        }

        /// <summary>
        /// Gathers up to len bytes over at most 20 Read(100) calls, and a null read counts as
        /// empty. The result can be shorter after 20 tries or longer if a read overshoots; the
        /// exact hex comparisons catch both cases.
        /// </summary>
        static byte[] ReadFrame(Pty pty, int len)
        {
            var got = new List<byte>();
            for (int i = 0; i < 20 && got.Count < len; i++)
                got.AddRange(pty.Read(100) ?? new byte[0]);
            return got.ToArray();
        }

        [Fact]
        public void Request_frames_carry_length_read_write_byte_data_and_checksum()
        {
            string com = NewCom();
            var pty = new Pty(com);
            var laser = new global::DradaVan.DradaVan();
            try
            {
                Assert.True(laser.Open(com));
                laser.Read_FirmwareVersion(ModuleEnum.ALL);
                // The length byte counts the bytes after it, checksum included: 04 is followed by
                // four bytes.
                Assert.Equal("abcd04ff010682", Convert.ToHexString(ReadFrame(pty, 7)).ToLower());
                laser.Write_Production_Date(ModuleEnum.Module_1, new DateTime(2023, 5, 6));
                // Here 08 is followed by eight bytes. The date is encoded as the year low byte
                // first (e7 07 for 2023), then month 05 and day 06.
                Assert.Equal("abcd08650008e7070506e6", Convert.ToHexString(ReadFrame(pty, 11)).ToLower());
            }
            finally
            {
                laser.Close();
                pty.Close();
            }
        }

        [Fact]
        public void Reply_cutter_joins_split_frames_and_skips_corrupted_ones()
        {
            var got = new List<(byte, byte, byte[])>();
            // The cutter is built with null and is fed bytes directly; each whole frame comes out
            // through PkgOut as (address, command, data).
            var pb = new global::DradaVan.packageBreaker(null);
            pb.PkgOut += (p, a, c, d) => got.Add((a, c, d));
            byte[] f = LaserStub.Frame(0xFE, 0x06, new byte[] { 0x6C, 0x02 });
            byte[] bad = LaserStub.Frame(0xFF, 0x05, new byte[] { 0x04 });
            // Raising the last byte spoils the frame's checksum, so this frame must be dropped.
            bad[bad.Length - 1]++;
            // One chunk carries two junk bytes, the spoiled frame and only the first four bytes of
            // the good frame. Nothing may come out yet: the junk and the spoiled frame are skipped
            // and the partial frame is held back.
            pb.dataInport(new byte[] { 0x12, 0x34 }.Concat(bad).Concat(f.Take(4)).ToArray());
            Assert.Empty(got);
            // The rest of the good frame completes the held bytes into exactly one frame.
            pb.dataInport(f.Skip(4).ToArray());
            Assert.Single(got);
            Assert.Equal((0xFE, 0x06), (got[0].Item1, got[0].Item2));
            Assert.Equal(new byte[] { 0x6C, 0x02 }, got[0].Item3);
        }

        [Theory]
        [InlineData(true, ModuleEnum.MainCtrlBoard, GroupEnum.High_Power_高功率)]
        [InlineData(false, ModuleEnum.ALL, GroupEnum.Mid_Power_中功率)]
        public void Connect_detects_the_group_and_selects_the_main_module(bool highPower, ModuleEnum main, GroupEnum group)
        {
            var (stub, laser) = Connect(new LaserStub(highPower));
            try
            {
                Assert.True(laser.Connected);
                Assert.Equal(group, laser.myGroup);
                Assert.Equal(main, laser.selectedMod);
                // The firmware version reads in Connect fill this entry for whichever module was
                // detected as main.
                Assert.NotNull(laser.dic_Ver_MCU[main]);
            }
            finally
            {
                laser.Close();
                stub.Stop();
            }
        }

        /// <summary>Reads one SD-card day as the SD-card reader does: request, open the day,
        /// each block, end. Returns the day's text, or null when the laser has no log for it.</summary>
        static string ReadSdDay(global::DradaVan.DradaVan laser, DateTime day)
        {
            // A module must already be selected; .Value throws if selectedMod is null.
            ModuleEnum mod = laser.selectedMod.Value;
            var log = new List<byte>();
            var done = new ManualResetEvent(false);
            int blocks = 0, next = 0;
            bool noLog = false;
            // The handlers chain the reader's steps: request, then open the day, then blocks 0 to
            // n-1, then EOT, then done. They are never detached, so each call adds another set to
            // the same laser.
            laser.CallBack_Request_Read_SD_Card += (m, ok) => laser.Read_SD_File(m, day);
            laser.CallBack_Read_SD_File += (m, n) =>
            {
                // n > 0 is the block count. n == 0 means no log for the day. A negative n also
                // ends the read, but leaves noLog false, so the caller gets the decoding of an
                // empty buffer.
                if (n > 0) { blocks = n; laser.Read_Data_Block(m, 0); }
                else { noLog = n == 0; laser.Send_EOT(m); }
            };
            laser.CallBack_Read_Data_Block += (m, q) =>
            {
                log.AddRange(q);
                // Each block reply asks for the next one. With 3 blocks, replies for 0, 1 and 2
                // arrive, then EOT is sent.
                if (++next < blocks) laser.Read_Data_Block(m, next);
                else laser.Send_EOT(m);
            };
            laser.CallBack_Send_EOT += (m, ok) => done.Set();
            laser.Request_Read_SD_Card(mod);
            Assert.True(done.WaitOne(10000));
            // GB2312 needs CodePagesEncodingProvider registered. GetEncoding is only reached when
            // a log exists, because a no-log day returns null first.
            return noLog ? null : Encoding.GetEncoding("GB2312").GetString(log.ToArray());
        }

        [Theory]
        [InlineData("6.20")]  // large card: 2-byte counts and block numbers
        [InlineData("1.10")]  // small card: 1-byte counts and block numbers
        public void SD_log_day_is_read_block_by_block_into_text(string version)
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            var stub = new LaserStub(true);
            stub.SetVersion(LaserStub.MainCtrlBoard, 0x06, version);
            // The two short lines of Chinese text plus 300 filler bytes make the day longer than
            // its log lines alone.
            string text = "08:01:02 上电\r\n08:05:00 出光\r\n" + new string('x', 300);
            stub.SdLogs[new DateTime(2026, 12, 1)] = Encoding.GetEncoding("GB2312").GetBytes(text);
            var (_, laser) = Connect(stub);
            try
            {
                // Version 6.20 counts as a large card and 1.10 as a small one, which selects
                // 2-byte or 1-byte counts and block numbers.
                Assert.Equal(version == "6.20", laser.IsBigSD(ModuleEnum.MainCtrlBoard));
                Assert.Equal(text, ReadSdDay(laser, new DateTime(2026, 12, 1)));
            }
            finally
            {
                laser.Close();
                stub.Stop();
            }
        }

        [Fact]
        public void Alarm_word_raises_the_alarm_event_after_repeated_reads_and_sets_IsAlarming()
        {
            var stub = new LaserStub(true, 1);
            // Register 0x80 on Module_1 is given a nonzero first byte, which the test expects the
            // library to read as overvoltage.
            stub.Set(LaserStub.Module_1, 0x80, 0x01, 0x00, 0x00, 0x00);
            var (_, laser) = Connect(stub);
            var seen = new List<bool>();
            // as the monitor panel does (MyMonitor.LaserAlarms): the event sets the flag IsAlarming reads
            laser.CallBack_Alarm_OverVoltage += (m, on) => { laser.alarmTimes[m].OverVoltage = on; lock (seen) seen.Add(on); };
            try
            {
                // The machine type is read and awaited before any alarm read.
                laser.Read_Type(ModuleEnum.Module_1);
                Assert.True(WaitFor(() => laser.dic_MachineType[ModuleEnum.Module_1] != null));
                // The event is expected only once, after maxAlarmTimes matching reads, not on the
                // first read.
                for (int i = 0; i < laser.maxAlarmTimes; i++)
                    laser.Read_Alarm_Value(ModuleEnum.Module_1);
                // Exactly one event must arrive, carrying true.
                Assert.True(WaitFor(() => { lock (seen) return seen.Count == 1; }));
                Assert.True(seen[0]);
                Assert.True(laser.IsAlarming(ModuleEnum.Module_1));
                // Clearing the word and reading maxAlarmTimes more times must raise a second
                // event, this time false.
                stub.Set(LaserStub.Module_1, 0x80, 0x00, 0x00, 0x00, 0x00);
                for (int i = 0; i < laser.maxAlarmTimes; i++)
                    laser.Read_Alarm_Value(ModuleEnum.Module_1);
                Assert.True(WaitFor(() => { lock (seen) return seen.Count == 2; }));
                Assert.False(seen[1]);
                // NotEqual(true) accepts both false and null from IsAlarming.
                Assert.NotEqual(true, laser.IsAlarming(ModuleEnum.Module_1));
            }
            finally
            {
                laser.Close();
                stub.Stop();
            }
        }

        [Fact]
        public void Main_board_forward_light_fault_of_any_module_marks_the_alarm_summary()
        {
            var (stub, laser) = Connect(new LaserStub(true));
            try
            {
                stub.Set(LaserStub.MainCtrlBoard, 0x7c, 0, 0, 0, 0, 0, 0, 0, 0x01);     // high word bit 24: module 8
                // Waits until the main board's version is known before reading its alarm word.
                Assert.True(WaitFor(() => laser.dic_Ver_MCU[ModuleEnum.MainCtrlBoard] != null));
                laser.Read_Alarm_Value(ModuleEnum.MainCtrlBoard);
                // IsAlarmSummary returns a nullable bool, so the test compares it with true.
                Assert.True(WaitFor(() => laser.IsAlarmSummary() == true));
            }
            finally
            {
                laser.Close();
                stub.Stop();
            }
        }

        [Fact]
        public void Pump_current_is_scaled_by_the_module_family()
        {
            var stub = new LaserStub(true, 3);
            stub.Set(LaserStub.Module_1 + 1, 0x05, 7);      // MFSC_3000W: FPGA
            stub.Set(LaserStub.Module_1 + 2, 0x05, 0xd1);   // MFSC_1500C_G6_0: G3 45W
            // All three modules report the same raw ILD1 of 0x0FFF = 4095, little-endian, so any
            // difference in amps comes from the module family alone.
            for (int i = 0; i < 3; i++)
                stub.Set((byte)(LaserStub.Module_1 + i), 0x50, 0xFF, 0x0F);   // ILD1 = 4095
            var (_, laser) = Connect(stub);
            var mods = new[] { ModuleEnum.Module_1, ModuleEnum.Module_2, ModuleEnum.Module_3 };
            var amps = new Dictionary<ModuleEnum, double>();
            // Only channel 1 (n == 1) is recorded.
            laser.CallBack_ILD += (m, n, a) => { if (n == 1) lock (amps) amps[m] = a; };
            try
            {
                foreach (var m in mods)
                    laser.Read_Type(m);
                Assert.True(WaitFor(() => mods.All(m => laser.dic_MachineType[m] != null)));
                foreach (var m in mods)
                    laser.Read_Current(m);
                Assert.True(WaitFor(() => { lock (amps) return amps.Count == 3; }));
                // The default module gives 33.0 A, the FPGA family 25.0 A, and the G3 45W family
                // 40.95 A, which is 4095 × 0.01.
                Assert.Equal(new[] { 33.0, 25.0, 40.95 }, mods.Select(m => amps[m]));
            }
            finally
            {
                laser.Close();
                stub.Stop();
            }
        }

        [Fact]
        public void Threshold_written_is_read_back_scaled()
        {
            var (stub, laser) = Connect(new LaserStub(true));
            var got = new List<double>();
            laser.CallBack_WBT_Thr += (m, v) => { lock (got) got.Add(v); };
            try
            {
                laser.Write_WBT_Thr(ModuleEnum.MainCtrlBoard, 28.5);
                Assert.True(WaitFor(() => stub.Get(LaserStub.MainCtrlBoard, 0x82) != null));
                // 28.5 is stored as 0x0B22 = 2850, low byte first, that is the value × 100.
                Assert.Equal(new byte[] { 0x22, 0x0B }, stub.Get(LaserStub.MainCtrlBoard, 0x82));
                laser.Read_WBT_Thr(ModuleEnum.MainCtrlBoard);
                // Two values are awaited: one from the write's reply and one from the read.
                Assert.True(WaitFor(() => { lock (got) return got.Count == 2; }));
                Assert.Equal(28.5, got[1]);
                // The read value is also cached in dic_Module.
                Assert.Equal(28.5, laser.dic_Module[ModuleEnum.MainCtrlBoard].WBT_Thr);
            }
            finally
            {
                laser.Close();
                stub.Stop();
            }
        }

        [Fact]
        public void Time_limit_row_is_written_read_and_counted()
        {
            var (stub, laser) = Connect(new LaserStub(false));
            var rows = new Dictionary<int, int>();
            laser.CallBack_TimeLimit_Manf += (m, row, months) => { lock (rows) rows[row] = months; };
            try
            {
                // No password count exists before the time-limit rows have been read.
                Assert.Null(laser.Valid_Pwd_Count_Manf());
                laser.Write_Manufacturer_TimeLimit(ModuleEnum.ALL, LimitRowEnum.Row_3, 12);
                // Values from the write are cleared, so only the read's rows are counted below.
                lock (rows) rows.Clear();
                laser.Read_Manufacturer_TimeLimit(ModuleEnum.ALL);
                // The read reports all six rows.
                Assert.True(WaitFor(() => { lock (rows) return rows.Count == 6; }));
                Assert.Equal(12, rows[3]);
                Assert.Equal(0, rows[1]);
                // Only row 3 holds a nonzero limit, so one row counts as valid.
                Assert.Equal(1, laser.Valid_Pwd_Count_Manf());
            }
            finally
            {
                laser.Close();
                stub.Stop();
            }
        }

        [Fact]
        public void External_device_value_is_read_and_written_at_its_own_address()
        {
            var (stub, laser) = Connect(new LaserStub(true));
            var got = new List<(string, double)>();
            laser.CallBack_Chiller_High_Temp += (m, v) => { lock (got) got.Add(("high", v)); };
            laser.CallBack_Chiller_Thr_Temp += (m, v) => { lock (got) got.Add(("thr", v)); };
            try
            {
                laser.Read_Chiller_High_Temp(ModuleEnum.MainCtrlBoard);
                laser.Write_Chiller_Thr_Temp(ModuleEnum.MainCtrlBoard, 38.5);
                Assert.True(WaitFor(() => { lock (got) return got.Count == 2; }));
                Assert.Equal(new[] { ("high", 26.5), ("thr", 38.5) }, got);
                // 38.5 is written as 0x0181 = 385, that is the value × 10. It goes to the external
                // device address, not to the board.
                Assert.Equal(new byte[] { 0x81, 0x01 }, stub.Get(LaserStub.ExternalDevice, 0x0b));
                Assert.Null(stub.Get(LaserStub.MainCtrlBoard, 0x0b));   // the board itself got no write
            }
            finally
            {
                laser.Close();
                stub.Stop();
            }
        }

        [Fact]
        public void SD_day_opened_while_the_card_is_busy_answers_minus_one_and_reads_after_a_request()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            var stub = new LaserStub(false);
            stub.SdLogs[new DateTime(2026, 12, 5)] = Encoding.GetEncoding("GB2312").GetBytes("07:00:00 自检");
            var (_, laser) = Connect(stub);
            try
            {
                int? first = null;
                // ??= keeps only the first answer; this handler stays attached during ReadSdDay
                // but ignores later answers.
                laser.CallBack_Read_SD_File += (m, n) => first ??= n;
                laser.Read_SD_File(laser.selectedMod.Value, new DateTime(2026, 12, 5));
                Assert.True(WaitFor(() => first != null));
                // Opening a day with no preceding Request_Read_SD_Card gets -1.
                Assert.Equal(-1, first);
                // The same day reads normally once ReadSdDay sends the request first.
                Assert.Equal("07:00:00 自检", ReadSdDay(laser, new DateTime(2026, 12, 5)));
            }
            finally
            {
                laser.Close();
                stub.Stop();
            }
        }

        [Fact]
        public void SD_day_without_log_is_reported_as_such()
        {
            var stub = new LaserStub(false);
            stub.SdLogs[new DateTime(2026, 12, 1)] = new byte[] { 0x41 };
            var (_, laser) = Connect(stub);
            try
            {
                // Only 1 December has a log, so 2 December gets a count of 0 and ReadSdDay returns
                // null.
                Assert.Null(ReadSdDay(laser, new DateTime(2026, 12, 2)));
            }
            finally
            {
                laser.Close();
                stub.Stop();
            }
        }
    }

    /// <summary>DradaVan's TCP client connects to the fixed port 4196.</summary>
    [Collection("FixedPorts")]
    public class DradaVanTcpTests
    {
        [Fact]
        public void Identity_and_versions_are_read_over_tcp()
        {
            var stub = new LaserStub(true, 1);
            stub.SetText(LaserStub.MainCtrlBoard, 0x04, "SN-TEST-42");
            stub.Set(LaserStub.MainCtrlBoard, 0x05, 5);
            stub.SetVersion(LaserStub.MainCtrlBoard, 0x06, "10.01.02 20220815");
            stub.SetVersion(LaserStub.Module_1, 0x07, "9.07");
            // Up to 120 retries 500 ms apart. After that the filter no longer matches and the
            // SocketException fails the test.
            for (int i = 0; ; i++)   // the port is fixed: wait while another test run holds it
            {
                try { stub.StartTcp(); break; }
                catch (System.Net.Sockets.SocketException) when (i < 120) { Thread.Sleep(500); }
            }
            var laser = new global::DradaVan.DradaVan();
            var events = new List<string>();
            laser.CallBack_SN += (m, v) => { lock (events) events.Add("SN " + v); };
            laser.CallBack_MCU_VersionStr += (m, v) => { lock (events) events.Add("MCU " + v); };
            try
            {
                // ConnectToServer returns null on success.
                Assert.Null(laser.ConnectToServer("127.0.0.1"));
                laser.TestConnect();
                laser.Read_SN(ModuleEnum.MainCtrlBoard);
                laser.Read_HardwareVersion(ModuleEnum.Module_1);
                Assert.True(DradaVanTests.WaitFor(() => laser.dic_Module[ModuleEnum.MainCtrlBoard].SN != null && laser.dic_Ver_Hardware[ModuleEnum.Module_1] != null));
                Assert.Equal(ModuleEnum.MainCtrlBoard, laser.selectedMod);
                Assert.Equal("PN-FE", laser.dic_Module[ModuleEnum.MainCtrlBoard].PN);
                Assert.Equal("SN-TEST-42", laser.dic_Module[ModuleEnum.MainCtrlBoard].SN);
                Assert.Equal(TypeEnum.MFSC_2000W, laser.dic_MachineType[ModuleEnum.MainCtrlBoard]);
                global::DradaVan.VersionInfo mcu = laser.dic_Ver_MCU[ModuleEnum.MainCtrlBoard];
                Assert.True(mcu.IsNewFormat());
                // "10.01.02 20220815" parses to major 10, minor 1 and date 2022-08-15. The MCU
                // event carries only the "10.01.02" part.
                Assert.Equal((10, 1, "2022-08-15"), (mcu.Ver_Major, mcu.Ver_Minor, mcu.Get_DateStr()));
                Assert.Equal("9.07", laser.dic_Ver_Hardware[ModuleEnum.Module_1].ToString());
                Assert.True(laser.dic_InitMod[ModuleEnum.Module_1]);
                lock (events)
                {
                    Assert.Contains("SN SN-TEST-42", events);
                    Assert.Contains("MCU 10.01.02", events);
                }
            }
            finally
            {
                // The client socket is stopped before Close releases the rest.
                laser.Stop_Socket();
                laser.Close();
                stub.Stop();
            }
        }
    }

    /// <summary>DradaVan's TCP server mode listens on the fixed port 8889.</summary>
    [Collection("FixedPorts")]
    public class DradaVanServerTests
    {
        /// <summary>Start_TCP on the fixed port, waiting while another test run holds it.</summary>
        internal static void StartServer(global::DradaVan.DradaVan laser)
        {
            // fail starts non-null so the loop runs at least once. Each try clears it, and a
            // CallBack_OpenTcpFail message during Start_TCP sets it again. Up to 120 tries are
            // made, 500 ms apart.
            string fail = "";
            laser.CallBack_OpenTcpFail += m => fail = m;
            for (int i = 0; i < 120 && fail != null; i++)
            {
                if (i > 0) Thread.Sleep(500);
                fail = null;
                laser.Start_TCP();
            }
            Assert.Null(fail);
        }

        /// <summary>The monitor's timer in server mode: its first tick (roundSend on, SN reads)
        /// comes before any laser has connected and sends nothing, not even to the serial port; a
        /// laser that connects and is selected then answers the SN read and a live value.</summary>
        [Fact]
        public void Server_mode_sends_nothing_before_a_laser_is_selected_then_polls_it()
        {
            var laser = new global::DradaVan.DradaVan { singleServer = false };
            var users = new List<string>();
            laser.CallBack_Add_User += u => { lock (users) users.Add(u); };
            double? omt = null;
            laser.CallBack_OMT += (m, v) => omt = v;
            var stub = new LaserStub(false);
            stub.SetText(LaserStub.ALL, 0x04, "SN-MID");
            string com = DradaVanTests.NewCom();   // the stand-in on the serial port too: a send there would open it
            stub.StartSerial(com);
            laser.sp.PortName = com;
            try
            {
                StartServer(laser);
                // These reads act as the timer's first tick with no laser connected yet.
                laser.roundSend = true;
                laser.Read_SN(ModuleEnum.ALL);
                laser.Read_SN(ModuleEnum.MainCtrlBoard);
                Assert.False(laser.sp.IsOpen);
                // Nothing may be queued waiting for a reply either.
                Assert.False(laser.isExistSendBuf());

                // StartClient returns the name under which the server lists this connection.
                string name = stub.StartClient(global::DradaVan.DradaVan.GetLocalIp());
                Assert.True(DradaVanTests.WaitFor(() => { lock (users) return users.Contains(name); }, 10000));
                // Commands go only to the selected user, so a read is expected to work only after
                // selection.
                laser.SelectedUser = name;
                laser.Read_SN(ModuleEnum.ALL);
                Assert.True(DradaVanTests.WaitFor(() => laser.dic_Module[ModuleEnum.ALL].SN == "SN-MID"));
                // The SN reply on ALL marks the laser connected and places it in the mid-power
                // group.
                Assert.True(laser.Connected);
                Assert.Equal(GroupEnum.Mid_Power_中功率, laser.myGroup);
                laser.Read_OMT(ModuleEnum.ALL);
                Assert.True(DradaVanTests.WaitFor(() => omt == 25.0));
            }
            finally
            {
                laser.Stop_TCP();
                stub.Stop();
            }
        }

        /// <summary>A laser that reports at once after connecting is heard, and one that hangs
        /// up is dropped from the user list.</summary>
        [Fact]
        public void Server_mode_hears_a_frame_sent_at_connect_and_drops_a_laser_that_hangs_up()
        {
            var laser = new global::DradaVan.DradaVan { singleServer = false };
            var removed = new List<string>();
            int? signal = null;
            laser.CallBack_Signal_Strength += (p, v) => signal = v;
            laser.CallBack_Remove_User += u => { lock (removed) removed.Add(u); };
            try
            {
                StartServer(laser);
                using var peer = new System.Net.Sockets.TcpClient(System.Net.Sockets.AddressFamily.InterNetwork);
                peer.Connect(global::DradaVan.DradaVan.GetLocalIp(), 8889);
                // The peer's local endpoint is the name the server uses for it in the user list.
                string name = peer.Client.LocalEndPoint.ToString();
                // The frame is sent as ASCII hex text, not as raw bytes. Register 0x2f carrying 23
                // should come out as signal strength 23.
                peer.GetStream().Write(Encoding.ASCII.GetBytes(Convert.ToHexString(LaserStub.Frame(LaserStub.MainCtrlBoard, 0x2f, new byte[] { 23 }))));
                Assert.True(DradaVanTests.WaitFor(() => signal == 23));
                // Closing the peer must make the server raise CallBack_Remove_User under the same
                // name.
                peer.Close();
                Assert.True(DradaVanTests.WaitFor(() => { lock (removed) return removed.Contains(name); }));
            }
            finally
            {
                laser.Stop_TCP();
            }
        }

        [Fact]
        public void Server_mode_commands_only_the_selected_laser_and_restarts_after_stop()
        {
            var laser = new global::DradaVan.DradaVan { singleServer = false };
            var users = new List<string>();
            laser.CallBack_Add_User += u => { lock (users) users.Add(u); };
            var a = new LaserStub(true);
            var b = new LaserStub(true);
            a.SetText(LaserStub.MainCtrlBoard, 0x04, "SN-A");
            b.SetText(LaserStub.MainCtrlBoard, 0x04, "SN-B");
            var c = new LaserStub(true);
            try
            {
                StartServer(laser);
                string ip = global::DradaVan.DradaVan.GetLocalIp();
                string nameA = a.StartClient(ip), nameB = b.StartClient(ip);
                Assert.True(DradaVanTests.WaitFor(() => { lock (users) return users.Contains(nameA) && users.Contains(nameB); }, 10000));
                laser.SelectedUser = nameA;
                laser.Read_SN(ModuleEnum.MainCtrlBoard);
                Assert.True(DradaVanTests.WaitFor(() => laser.dic_Module[ModuleEnum.MainCtrlBoard].SN == "SN-A"));
                Assert.Equal(ModuleEnum.MainCtrlBoard, laser.selectedMod);
                // Each reply clears the matching pending request, so the buffer ends up empty.
                Assert.False(laser.isExistSendBuf());   // the reply acknowledged the request
                laser.Write_SN(ModuleEnum.MainCtrlBoard, "SN-NEW");
                Assert.True(DradaVanTests.WaitFor(() => laser.dic_Module[ModuleEnum.MainCtrlBoard].SN == "SN-NEW"));
                // B was not selected, so its SN stays "SN-B"; TrimEnd strips the '#' padding.
                Assert.Equal("SN-B", Encoding.ASCII.GetString(b.Get(LaserStub.MainCtrlBoard, 0x04)).TrimEnd('#'));

                // Stopping and starting the server again must still accept a new laser.
                laser.Stop_TCP();
                StartServer(laser);
                string nameC = c.StartClient(ip);
                Assert.True(DradaVanTests.WaitFor(() => { lock (users) return users.Contains(nameC); }, 10000));
            }
            finally
            {
                laser.Stop_TCP();
                a.Stop();
                b.Stop();
                c.Stop();
            }
        }
    }
}
