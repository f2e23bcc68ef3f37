using Stubs;
using Xunit;
using static DradaVan.DradaVan;
using static Tests.DradaVanTests;

namespace Tests
{
    /// <summary>The members the programs call on DradaVan, through the library against
    /// the laser stand-in: what each send puts on the wire (the stand-in stores it) and the reply
    /// read back.</summary>
    public class DradaVanMembersTests
    {
        const byte MB = LaserStub.MainCtrlBoard;

        /// <summary>
        /// A missing entry is null and fails the pattern, so the wait keeps polling until the
        /// stored bytes equal data exactly.
        /// </summary>
        static bool Stored(LaserStub stub, byte addr, byte cmd, params byte[] data) =>
            WaitFor(() => stub.Get(addr, cmd) is byte[] d && d.SequenceEqual(data));

        [Fact]
        public void Set_power_is_clamped_to_0_100_and_read_back()
        {
            var (stub, laser) = Connect(new LaserStub());
            try
            {
                laser.Write_Pout(ModuleEnum.MainCtrlBoard, 57);
                Assert.True(Stored(stub, MB, 0x37, 57));
                // 150 lies outside 0..100 and is stored as 100.
                laser.Write_Pout(ModuleEnum.MainCtrlBoard, 150);
                Assert.True(Stored(stub, MB, 0x37, 100));

                int? pout = null;
                // The handler is subscribed before the read, so the reply's event cannot be
                // missed.
                laser.CallBack_Pout += (m, v) => pout = v;
                stub.Set(MB, 0x37, 80);
                laser.Read_Pout(ModuleEnum.MainCtrlBoard);
                Assert.True(WaitFor(() => pout == 80));
                // The reply also updates the module table, not only the event.
                Assert.Equal((byte?)80, laser.dic_Module[ModuleEnum.MainCtrlBoard].Pout);
            }
            finally
            {
                laser.Close();
                stub.Stop();
            }
        }

        [Fact]
        public void Control_mode_red_light_and_switch_flag_are_switched_and_read_back()
        {
            var (stub, laser) = Connect(new LaserStub());
            try
            {
                bool? inner = null, red = null, start = null;
                laser.CallBack_InnerCtrl += (m, v) => inner = v;
                laser.CallBack_Red_Switch += (m, v) => red = v;
                laser.CallBack_SIM_Ctrl += (m, v) => start = v;

                laser.Write_Mode_Switch(ModuleEnum.MainCtrlBoard, SwitchEnum.OFF);
                laser.Write_Red_Switch(ModuleEnum.MainCtrlBoard, SwitchEnum.ON);
                laser.Write_Simulation_Ctrl(ModuleEnum.MainCtrlBoard, SwitchEnum.ON);
                // The stored bytes show the encoding: OFF goes out as 0x55 and ON as 0xAA.
                Assert.True(Stored(stub, MB, 0x3a, 0x55) && Stored(stub, MB, 0x3b, 0xAA) && Stored(stub, MB, 0x3d, 0xAA));

                // The registers are set to the opposite of what was written, so each event value
                // can only come from a read reply: 0xAA gives true for internal control, and 0x55
                // gives false for the red light and the switch flag.
                stub.Set(MB, 0x3a, 0xAA);
                stub.Set(MB, 0x3b, 0x55);
                stub.Set(MB, 0x3d, 0x55);
                laser.Read_Mode_Switch(ModuleEnum.MainCtrlBoard);
                laser.Read_Red_Switch(ModuleEnum.MainCtrlBoard);
                laser.Read_Switch_Flag(ModuleEnum.MainCtrlBoard);
                Assert.True(WaitFor(() => inner == true && red == false && start == false));
            }
            finally
            {
                laser.Close();
                stub.Stop();
            }
        }

        [Fact]
        public void Pump_select_sets_or_clears_only_the_chosen_pump_whatever_its_last_state()
        {
            var stub = new LaserStub(true, 1);
            // Register 0x41 holds a pump bit mask, low byte first, so 01 00 sets only pump 1.
            stub.Set(LaserStub.Module_1, 0x41, 0x01, 0x00);    // pump 1 on
            var (_, laser) = Connect(stub);
            var seen = new List<long>();
            // Both sides lock the list, because the waits read it while the events add to it.
            laser.CallBack_Pump_Select += (m, v) => { lock (seen) seen.Add(v); };
            try
            {
                laser.Read_Pump_Select(ModuleEnum.Module_1);
                // Each write waits for its own event before the next is sent, so every count
                // matches one reply.
                Assert.True(WaitFor(() => { lock (seen) return seen.Count == 1; }));
                laser.Write_Pump_Select(ModuleEnum.Module_1, PumpEnum.pump_1, true);     // already on: stays on
                Assert.True(WaitFor(() => { lock (seen) return seen.Count == 2; }));
                laser.Write_Pump_Select(ModuleEnum.Module_1, PumpEnum.pump_2, false);    // already off: stays off
                Assert.True(WaitFor(() => { lock (seen) return seen.Count == 3; }));
                laser.Write_Pump_Select(ModuleEnum.Module_1, PumpEnum.pump_1, false);
                Assert.True(WaitFor(() => { lock (seen) return seen.Count == 4; }));
                // The sequence 1, 1, 1, 0 shows the mask is not toggled: setting a bit already set
                // and clearing a bit already clear leave it at 1, and only clearing pump 1 changes
                // it.
                Assert.Equal(new long[] { 1, 1, 1, 0 }, seen);
            }
            finally
            {
                laser.Close();
                stub.Stop();
            }
        }

        [Fact]
        public void Power_supply_voltages_over_two_bytes_are_sent_as_the_largest_they_hold()
        {
            var (stub, laser) = Connect(new LaserStub(true, 1));
            try
            {
                laser.Write_PS_Thr_Output_OverVoltage(ModuleEnum.Module_1, 398);
                // 398 is sent times 100, low byte first: 39800 = 0x9B78, which gives 78 9B.
                Assert.True(Stored(stub, LaserStub.Module_1, 0xec, 0x78, 0x9B));
                laser.Write_PS_Thr_Output_OverVoltage(ModuleEnum.Module_1, 1000);
                laser.Write_PS_Preset_Output_Voltage(ModuleEnum.Module_1, 700);
                // 1000 and 700 become 100000 and 70000, both above 65535, so each goes out as FF
                // FF rather than wrapping.
                Assert.True(Stored(stub, LaserStub.Module_1, 0xec, 0xFF, 0xFF) && Stored(stub, LaserStub.Module_1, 0xed, 0xFF, 0xFF));
            }
            finally
            {
                laser.Close();
                stub.Stop();
            }
        }

        [Fact]
        public void VRef_is_sent_in_12_bit_and_only_a_requested_reply_is_taken_as_VRef()
        {
            var (stub, laser) = Connect(new LaserStub());
            try
            {
                var vref3 = new List<double>();
                laser.CallBack_Forward_VRef3 += (m, v) => vref3.Add(v);

                // 1.23 V * 4095 / 5 = 1007 = 0x03EF; the write's echo (0x46, also a PD-gain code) is no VRef reply
                laser.Write_Forward_VRef(ModuleEnum.MainCtrlBoard, 3, 1.23);
                Assert.True(Stored(stub, MB, 0x46, 0xEF, 0x03));
                laser.Read_Forward_VRef(ModuleEnum.MainCtrlBoard, 3);
                Assert.True(WaitFor(() => vref3.Count > 0));
                // The read's reply must come back as exactly 1.23, even though 1007 * 5 / 4095 is
                // about 1.2295.
                Assert.Equal(new[] { 1.23 }, vref3);

                // the no-load volt is sent only below the back-light reference, which must be known
                laser.Write_Bwd_no_load_Volt(ModuleEnum.MainCtrlBoard, 1.0);
                // 2.0 V gives 2 * 4095 / 5 = 1638 = 0x0666, which is stored as 66 06.
                laser.Write_Back_VRef(ModuleEnum.MainCtrlBoard, 2.0);
                // 2.5 V is above the 2.0 V reference, and the earlier 1.0 V write came before any
                // reference was set, so neither of them may reach code 0x53.
                laser.Write_Bwd_no_load_Volt(ModuleEnum.MainCtrlBoard, 2.5);
                // The Pout write is a marker: if the stub handles frames in the order they are
                // sent, then once its byte is stored the no-load writes before it have been
                // handled, so the null check on 0x53 is meaningful.
                laser.Write_Pout(ModuleEnum.MainCtrlBoard, 1);
                Assert.True(Stored(stub, MB, 0x49, 0x66, 0x06) && Stored(stub, MB, 0x37, 1));
                Assert.Null(stub.Get(MB, 0x53));
                laser.Write_Bwd_no_load_Volt(ModuleEnum.MainCtrlBoard, 1.0);
                // 1.0 V is now below the reference and goes out as 819 = 0x0333.
                Assert.True(Stored(stub, MB, 0x53, 0x33, 0x03));
            }
            finally
            {
                laser.Close();
                stub.Stop();
            }
        }

        [Fact]
        public void Version_replies_fill_the_version_tables_and_raise_the_number_events()
        {
            var stub = new LaserStub();
            // Codes 0x06, 0x41 and 0x07 hold the firmware, FPGA and hardware version texts that
            // the reads below ask for.
            stub.SetVersion(MB, 0x06, "10.01");
            stub.SetVersion(MB, 0x41, "2.03");
            stub.SetVersion(MB, 0x07, "1.50");
            var (_, laser) = Connect(stub);
            try
            {
                double? firmware = null, fpga = null, hardware = null;
                int init = 0;
                laser.CallBack_Firmware_Version += (m, v) => firmware = v;
                laser.CallBack_FPGA_Version += (m, v) => fpga = v;
                laser.CallBack_Hardware_Version += (m, v) => hardware = v;
                laser.Init_FPGA_MB_CallBack += () => init++;

                laser.Read_FirmwareVersion(ModuleEnum.MainCtrlBoard);
                Assert.True(WaitFor(() => firmware == 10.01));
                // dic_Version keeps the firmware number at index 2 and the FPGA number at index 1;
                // the text entry stays null for a plain two-part version.
                Assert.Equal(10.01, laser.dic_Version[ModuleEnum.MainCtrlBoard][2]);
                Assert.Null(laser.dic_VersionStr[ModuleEnum.MainCtrlBoard][2]);
                // The range check includes its lower bound: 10.01 passes with a minimum of 10.01
                // and fails with a minimum of 10.02.
                Assert.True(laser.MB_Version_Enable(ModuleEnum.MainCtrlBoard, 10.01, 10.99));
                Assert.False(laser.MB_Version_Enable(ModuleEnum.MainCtrlBoard, 10.02, 10.99));

                laser.Read_MB_FPGA_Ver(ModuleEnum.MainCtrlBoard);
                // The FPGA version is read twice, but Init_FPGA_MB_CallBack is expected to fire
                // only once.
                laser.Read_MB_FPGA_Ver(ModuleEnum.MainCtrlBoard);
                laser.Read_HardwareVersion(ModuleEnum.MainCtrlBoard);
                Assert.True(WaitFor(() => fpga == 2.03 && hardware == 1.5));
                Assert.Equal(2.03, laser.dic_Version[ModuleEnum.MainCtrlBoard][1]);
                Assert.Equal(1, init);

                // For a longer version text the event gets the number 10.02, and dic_VersionStr
                // keeps the part before the space, 10.02.07.
                stub.SetVersion(MB, 0x06, "10.02.07 20240105");
                laser.Read_FirmwareVersion(ModuleEnum.MainCtrlBoard);
                Assert.True(WaitFor(() => firmware == 10.02));
                Assert.Equal("10.02.07", laser.dic_VersionStr[ModuleEnum.MainCtrlBoard][2]);
            }
            finally
            {
                laser.Close();
                stub.Stop();
            }
        }

        [Fact]
        public void G3_or_G4_is_told_by_the_module_type_and_a_G4_module_reports_its_power_supply_alarms()
        {
            var stub = new LaserStub(true, 1);
            stub.Set(LaserStub.Module_1, 0x05, (byte)TypeEnum.MFSC_1000X_G4_0);
            var (_, laser) = Connect(stub);
            try
            {
                laser.Get_G3_or_G4(ModuleEnum.Module_1);          // type unknown: read, its answer fills the flag
                Assert.True(WaitFor(() => laser.dic_G4_Flag[ModuleEnum.Module_1] == true));

                // a G4 module's power-supply alarm word: bit 1 = AC2, bit 4 = DC1
                var ps = new List<(ModuleEnum, bool)>();
                laser.CallBack_Alarm_Power_AC2 += (m, v) => ps.Add((m, v));
                laser.CallBack_Alarm_Power_DC1 += (m, v) => ps.Add((m, v));
                // 0x12 has bits 1 and 4 set, so exactly AC2 and DC1 are raised, each with true.
                stub.Set(LaserStub.Module_1, 0x79, 0x12);
                laser.Read_G4_PS_Alarm(ModuleEnum.Module_1);
                Assert.True(WaitFor(() => ps.Count == 2));
                Assert.All(ps, p => Assert.Equal((ModuleEnum.Module_1, true), p));
            }
            finally
            {
                laser.Close();
                stub.Stop();
            }
        }
    }

    /// <summary>TCP server mode listens on the fixed port 8889.</summary>
    [Collection("FixedPorts")]
    public class DradaVanMembersServerTests
    {
        [Fact]
        public void Server_mode_reports_signal_strength_and_alarm_state_of_each_laser()
        {
            var laser = new global::DradaVan.DradaVan { singleServer = false };
            var users = new List<string>();
            var signal = new Dictionary<string, int>();
            var alarming = new Dictionary<string, bool>();
            laser.CallBack_Add_User += u => { lock (users) users.Add(u); };
            laser.CallBack_Signal_Strength += (p, v) => { lock (signal) signal[p] = v; };
            laser.CallBack_TCP_Alarming += (p, v) => { lock (alarming) alarming[p] = v; };
            var a = new LaserStub(true);
            var b = new LaserStub(true);
            // Each stub reports its own signal strength at 0x2f, 23 and 12, so the two replies can
            // be told apart; only stub a gets a nonzero byte in its 0x7C alarm data.
            a.Set(LaserStub.MainCtrlBoard, 0x2f, 23);
            b.Set(LaserStub.MainCtrlBoard, 0x2f, 12);
            a.Set(LaserStub.MainCtrlBoard, 0x7C, 0, 0, 0, 0, 0x01, 0, 0, 0);
            try
            {
                // StartServer comes from DradaVanServerTests. The stubs dial the address
                // GetLocalIp gives, and the name StartClient returns is the key the events report.
                DradaVanServerTests.StartServer(laser);
                string ip = global::DradaVan.DradaVan.GetLocalIp();
                string nameA = a.StartClient(ip), nameB = b.StartClient(ip);
                Assert.True(WaitFor(() => { lock (users) return users.Count == 2; }, 10000));
                laser.SelectedUser = nameA;

                // Each read addresses a user by name, so the two strengths land under separate
                // keys.
                laser.Read_GPRS_SignalStrength(nameA, ModuleEnum.MainCtrlBoard);
                laser.Read_GPRS_SignalStrength(nameB, ModuleEnum.MainCtrlBoard);
                Assert.True(WaitFor(() => { lock (signal) return signal.Count == 2; }));
                Assert.Equal(23, signal[nameA]);
                Assert.Equal(12, signal[nameB]);

                // Read_Alarm_Value takes no user; SelectedUser was set to stub a above, and only
                // stub a's entry is checked.
                laser.Read_Alarm_Value();
                Assert.True(WaitFor(() => { lock (alarming) return alarming.ContainsKey(nameA); }));
                Assert.True(alarming[nameA]);
            }
            finally
            {
                laser.Stop_TCP();
                a.Stop();
                b.Stop();
            }
        }
    }
}
