/*
 * Drives DradaVan against a LaserStub on a pseudo-terminal. The tests check that replies whose
 * command code also means something else on a module family, on the main board or on an external
 * device reach the right callback, come back in the right scale and are cached in dic_Module. Each
 * test seeds stub registers with Set or SetVersion, connects through the statically imported
 * Connect, subscribes callbacks, sends reads and writes, and polls with WaitFor. Callbacks append
 * to lists under a lock because the test thread reads those lists while replies are still
 * arriving. Each test reads a module's type before any family-specific call, and closes the
 * library and stops the stub in finally.
 */
using Stubs;
using Xunit;
using static DradaVan.DradaVan;
using static Tests.DradaVanTests;

namespace Tests
{
    /// <summary>Replies whose command code means something else on another board, decoded by
    /// DradaVan against the laser stand-in (pseudo-terminal).</summary>
    public class DradaVanReplyTests
    {
        [Fact]
        public void Main_board_light_leak_field_bus_and_lock_cycle_are_told_from_the_module_meanings()
        {
            // The high-power stub; the Connect theory shows that this variant answers on
            // MainCtrlBoard rather than ALL.
            var stub = new LaserStub(true);
            stub.Set(LaserStub.MainCtrlBoard, 0x05, 0x42);                 // MFSC_10000W
            // Three bytes: the field bus system, mode and state that the three bus callbacks
            // report as names.
            stub.Set(LaserStub.MainCtrlBoard, 0x32, 0x31, 0x23, 0x18);     // BECKHOFF, ECAT_DAC, OP
            var (_, laser) = Connect(stub);
            var got = new List<string>();
            // Every handler funnels through this one locked Add, so the list records callbacks in
            // the order they fired.
            void Add(string s) { lock (got) got.Add(s); }
            laser.CallBack_Light_Leak_Alarm_Enable += (m, v) => Add("enable " + v);
            laser.CallBack_Light_Leak_Time += (m, v) => Add("time " + v);
            laser.CallBack_Light_Leak_RefVolt += (m, v) => Add("ref " + v);
            laser.CallBack_Bus_System += (m, v) => Add(v);
            laser.CallBack_Bus_Mode += (m, v) => Add(v);
            laser.CallBack_Bus_State += (m, v) => Add(v);
            laser.CallBack_Bwd_Lock_Cycle += (m, v) => Add("cycle " + v);
            // The vref handlers share the list, so a reply decoded with its module meaning would
            // add a "vref" entry and break the exact comparison below.
            laser.CallBack_10Percent_VRef += (m, v) => Add("vref " + v);
            laser.CallBack_Iover_VRef += (m, v) => Add("vref " + v);
            try
            {
                // The main board's type is read and waited for first, so dic_MachineType is known
                // before any of the shared codes are sent.
                laser.Read_Type(ModuleEnum.MainCtrlBoard);
                Assert.True(WaitFor(() => laser.dic_MachineType[ModuleEnum.MainCtrlBoard] != null));
                // One write produces two callbacks, enable and then time, as the expected list
                // shows.
                laser.Write_MB_Light_Leak_Enable_Time(ModuleEnum.MainCtrlBoard, true, 300);
                laser.Write_MB_Light_Leak_RefVolt(ModuleEnum.MainCtrlBoard, 2500);
                laser.Read_Field_Bus(ModuleEnum.MainCtrlBoard);
                laser.Write_Bwd_Lock_Cycle(ModuleEnum.MainCtrlBoard, 24);
                // Seven callbacks: enable, time, reference voltage, the three bus names and the
                // lock cycle.
                Assert.True(WaitFor(() => { lock (got) return got.Count >= 7; }));
                // The extra pause lets any stray callback arrive before the exact list comparison.
                Thread.Sleep(200);
                Assert.Equal(new[] { "enable True", "time 300", "ref 2500", "BECKHOFF", "ECAT_DAC", "OP", "cycle 24" }, got);
                Assert.Equal(300, laser.dic_Module[ModuleEnum.MainCtrlBoard].Light_Leak_Time);
            }
            finally
            {
                laser.Close();
                stub.Stop();
            }
        }

        [Fact]
        public void Module_family_settings_are_read_back_in_their_own_scale()
        {
            // The second argument sets the modules the stub answers for; Module_1 + 1 is then the
            // address that ModuleEnum.Module_2 reaches.
            var stub = new LaserStub(true, 2);
            stub.Set(LaserStub.Module_1, 0x05, 14);                  // MFSC_1000X: not FPGA
            // Module_1's firmware version, which the wait below requires before any write is sent.
            stub.SetVersion(LaserStub.Module_1, 0x06, "7.03");
            stub.Set(LaserStub.Module_1 + 1, 0x05, 0x32);            // MFSC_S1500W: FPGA S
            var (_, laser) = Connect(stub);
            var got = new List<string>();
            void Add(string s) { lock (got) got.Add(s); }
            laser.CallBack_EWBT_Thr += (m, v) => Add("ewbt " + v);
            laser.CallBack_WaterTemp_Thr += (m, v) => Add("water " + v);
            laser.CallBack_WaterTemp_Thr2 += (m, v) => Add("water2 " + v);
            laser.CallBack_FPGA_S_Current_Beforehand_2 += (m, v) => Add("before2 " + v);
            laser.CallBack_FPGA_S_Current_Beforehand_TIM += (m, v) => Add("tim " + v);
            try
            {
                laser.Read_Type(ModuleEnum.Module_1);
                laser.Read_Type(ModuleEnum.Module_2);
                laser.Read_FirmwareVersion(ModuleEnum.Module_1);
                // The writes go out only after Module_2's type and Module_1's firmware version are
                // both cached, so neither reply is decoded before its module is known.
                Assert.True(WaitFor(() => laser.dic_MachineType[ModuleEnum.Module_2] != null && laser.dic_Ver_MCU[ModuleEnum.Module_1] != null));
                laser.Write_1000X_EWBT_Thr(ModuleEnum.Module_1, 45.5);
                laser.Write_1000X_WaterTemp_Thr(ModuleEnum.Module_1, 6);
                laser.Write_1000X_WaterTemp_Thr2(ModuleEnum.Module_1, 3.5);
                laser.Write_FPGA_S_Current_Beforehand_2(ModuleEnum.Module_2, 2.5);
                laser.Write_FPGA_S_Current_Beforehand_TIM(ModuleEnum.Module_2, 3);
                Assert.True(WaitFor(() => { lock (got) return got.Count >= 5; }));
                // Each value comes back exactly as written, in the order written; for example,
                // 45.5 returns as 45.5 and not in another family's scale.
                Assert.Equal(new[] { "ewbt 45.5", "water 6", "water2 3.5", "before2 2.5", "tim 3" }, got);
            }
            finally
            {
                laser.Close();
                stub.Stop();
            }
        }

        [Fact]
        public void Pump_current_over_its_threshold_and_chiller_flow_under_its_threshold_are_flagged()
        {
            var stub = new LaserStub(true, 1);
            stub.Set(LaserStub.Module_1, 0x05, 7);                   // MFSC_3000W: FPGA, 12 pumps
            // The threshold bytes are sent low byte first: 0x07D0 = 2000, reported as 20.00 A.
            stub.Set(LaserStub.Module_1, 0x85, 0xD0, 0x07);          // pump current threshold 20.00 A
            // The raw value 0x0FFF = 4095 on the first pump only; the pump-current scaling test
            // shows that this family reads that as 25 A.
            stub.Set(LaserStub.Module_1, 0x50, 0xFF, 0x0F);          // pump 1: 25 A, the others 0 A
            stub.Set(LaserStub.ExternalDevice, 0x08, 5, 0, 25, 0);   // flows 0.5 and 2.5, threshold 1.0
            var (_, laser) = Connect(stub);
            var pumps = new List<(PumpEnum, bool)>();
            var flows = new List<bool?>();
            laser.CallBack_Alarm_I_Single += (m, p, on) => { lock (pumps) pumps.Add((p, on)); };
            laser.CallBack_Chiller_Flow_Low_Normal += (m, v) => { lock (flows) flows.Add(v); };
            laser.CallBack_Chiller_Flow_High_Normal += (m, v) => { lock (flows) flows.Add(v); };
            try
            {
                laser.Read_Type(ModuleEnum.Module_1);
                Assert.True(WaitFor(() => laser.dic_MachineType[ModuleEnum.Module_1] != null));
                // The threshold is cached in PumpI_Thr before any current is read, so the per-pump
                // comparison has something to compare against.
                laser.Read_3000B_PumpI_Thr(ModuleEnum.Module_1);
                Assert.True(WaitFor(() => laser.dic_Module[ModuleEnum.Module_1].PumpI_Thr == 20));
                // The current is read maxAlarmTimes times, matching the repeated reads the
                // alarm-word test needs before an alarm event fires.
                for (int i = 0; i < laser.maxAlarmTimes; i++)
                    laser.Read_Current(ModuleEnum.Module_1);
                // One event per pump, 12 for this family, and only pump_1 is over 20 A.
                Assert.True(WaitFor(() => { lock (pumps) return pumps.Count == 12; }));
                Assert.Equal((PumpEnum.pump_1, true), pumps.Single(p => p.Item2));

                // With no cached flow threshold, both the low and the high flow callback report
                // null.
                laser.Read_Chiller_Flow(ModuleEnum.MainCtrlBoard);    // threshold not known yet
                laser.Read_Chiller_Thr_Flow(ModuleEnum.MainCtrlBoard);
                // With the threshold of 1.0 known, low flow 0.5 is reported as not normal (false)
                // and high flow 2.5 as normal (true).
                laser.Read_Chiller_Flow(ModuleEnum.MainCtrlBoard);
                Assert.True(WaitFor(() => { lock (flows) return flows.Count == 4; }));
                Assert.Equal(new bool?[] { null, null, false, true }, flows);
            }
            finally
            {
                laser.Close();
                stub.Stop();
            }
        }

        [Fact]
        public void Password_verify_is_refused_unless_the_laser_accepts_it_and_day_account_is_cached()
        {
            // A default stub, on which the manufacturer password is not accepted yet.
            var (stub, laser) = Connect(new LaserStub(true));
            var verdicts = new List<bool?>();
            var names = new List<string>();
            laser.CallBack_Manufacturer_User_Password += (m, ok) => { lock (verdicts) verdicts.Add(ok); };
            laser.CallBack_Agent_User_Account_Day += (m, s) => { lock (names) names.Add(s); };
            try
            {
                laser.Write_Manufacturer_User_Password_Verify(ModuleEnum.MainCtrlBoard, "secret");
                Assert.True(WaitFor(() => { lock (verdicts) return verdicts.Count == 1; }));
                // Putting 0xAA at 0xd8 makes the stub accept the password; the second verify then
                // reports true and sets the cached enable flag.
                stub.Set(LaserStub.MainCtrlBoard, 0xd8, 0xAA);
                laser.Write_Manufacturer_User_Password_Verify(ModuleEnum.MainCtrlBoard, "secret");
                Assert.True(WaitFor(() => { lock (verdicts) return verdicts.Count == 2; }));
                Assert.Equal(new bool?[] { false, true }, verdicts);
                Assert.True(laser.dic_Module[ModuleEnum.MainCtrlBoard].Enable_Manufacturer_User_Password);

                laser.Write_Agent_User_Account_Day(ModuleEnum.MainCtrlBoard, "agent01");
                laser.Read_Agent_User_Account_Day(ModuleEnum.MainCtrlBoard);
                // The write and the read each raise the account callback, hence two names.
                Assert.True(WaitFor(() => { lock (names) return names.Count == 2; }));
                Assert.Equal("agent01", laser.dic_Module[ModuleEnum.MainCtrlBoard].Agent_User_Account_Day);
            }
            finally
            {
                laser.Close();
                stub.Stop();
            }
        }

        [Fact]
        public void Batch_read_fills_the_power_PD_gain_and_maintenance_flag_the_panels_show()
        {
            var stub = new LaserStub(true);
            // Stub values: 3 at 0x45 and 1 at 0xc3.
            stub.Set(LaserStub.MainCtrlBoard, 0x45, 3);
            stub.Set(LaserStub.MainCtrlBoard, 0xc3, 1);
            var (_, laser) = Connect(stub);
            var mb = laser.dic_Module[ModuleEnum.MainCtrlBoard];
            try
            {
                // The first batch request only has Enable_Multiple_Instructions confirmed here;
                // the test then repeats it and waits for the values.
                laser.Read_Multiple_Instructions(ModuleEnum.MainCtrlBoard, CmmdEnum.CMD_G3_PowerPD_Gain, CmmdEnum.CMD_EX_Pwr_Display_Calibration);
                Assert.True(WaitFor(() => mb.Enable_Multiple_Instructions == true));
                laser.Read_Multiple_Instructions(ModuleEnum.MainCtrlBoard, CmmdEnum.CMD_G3_PowerPD_Gain, CmmdEnum.CMD_EX_Pwr_Display_Calibration);
                Assert.True(WaitFor(() => mb.Regular_Maintenance_Flag != null));
                Assert.Equal((byte?)3, mb.PowerPD_Gain);
                Assert.True(mb.Regular_Maintenance_Flag);
                // The 1 at 0xc3 ends up as a true maintenance flag while
                // EX_Pwr_Display_Calibration stays null.
                Assert.Null(mb.EX_Pwr_Display_Calibration);
            }
            finally
            {
                laser.Close();
                stub.Stop();
            }
        }

        [Fact]
        public void Back_light_and_QBHT_lock_controls_are_read_then_unlocked_with_their_count_and_hour()
        {
            // The mid-power stub, whose controller is addressed as ModuleEnum.ALL.
            var stub = new LaserStub(false);
            byte all = LaserStub.ALL;
            stub.Set(all, 0x05, 7);                         // MFSC_3000W: FPGA
            stub.Set(all, 0x8e, 0x01, 5, 24);               // back-light lock: locked, 5 times, 24 h
            stub.Set(all, 0x8f, 0x01, 3, 12);               // QBHT lock: locked, 3 times, 12 h
            var (_, laser) = Connect(stub);
            var got = new List<string>();
            void Add(string s) { lock (got) got.Add(s); }
            laser.CallBack_Bwd_Lock_Count += (m, v) => Add("bwd count " + v);
            laser.CallBack_Bwd_Lock_Cycle += (m, v) => Add("bwd hour " + v);
            laser.CallBack_QBHT_Lock_Count += (m, v) => Add("qbht count " + v);
            laser.CallBack_QBHT_Lock_Cycle += (m, v) => Add("qbht hour " + v);
            try
            {
                // The type is read first so that the lock reads are decoded for the FPGA family.
                laser.Read_Type(ModuleEnum.ALL);
                Assert.True(WaitFor(() => laser.dic_MachineType[ModuleEnum.ALL] != null));
                laser.Write_Bwd_LockFlag(ModuleEnum.ALL);              // nothing cached yet: nothing sent
                laser.Read_3000B_Bwd_Lock_Ctrl(ModuleEnum.ALL);
                laser.Read_MFSC_QBHT_Lock_Ctrl(ModuleEnum.ALL);
                Assert.True(WaitFor(() => { lock (got) return got.Count == 4; }));
                Assert.Equal(new[] { "bwd count 5", "bwd hour 24", "qbht count 3", "qbht hour 12" }, got);
                // Reading the lock controls leaves the stub's register untouched.
                Assert.Equal(new byte[] { 0x01, 5, 24 }, stub.Get(all, 0x8e));

                // Now that count and hour are cached, each unlock writes the flag byte 0 and sends
                // the cached count and hour back unchanged.
                laser.Write_Bwd_LockFlag(ModuleEnum.ALL);
                laser.Write_QBHT_LockFlag(ModuleEnum.ALL);
                Assert.True(WaitFor(() => stub.Get(all, 0x8e)[0] == 0 && stub.Get(all, 0x8f)[0] == 0));
                Assert.Equal(new byte[] { 0x00, 5, 24 }, stub.Get(all, 0x8e));
                Assert.Equal(new byte[] { 0x00, 3, 12 }, stub.Get(all, 0x8f));
            }
            finally
            {
                laser.Close();
                stub.Stop();
            }
        }

        [Fact]
        public void Main_board_base_info_and_FPGA_module_no_load_voltage_and_PD3_times_are_read_back()
        {
            var stub = new LaserStub(true, 1);
            byte m1 = LaserStub.Module_1;
            // The main board has base info enabled while Module_1 is an FPGA module, so the same
            // session decodes both meanings.
            stub.Set(LaserStub.MainCtrlBoard, 0x9e, 0xAA);   // base info enabled
            stub.Set(m1, 0x05, 7);                           // MFSC_3000W: FPGA
            stub.Set(m1, 0xb5, 0x00, 0x08);                  // no-load voltage AD 2048 = 2.5 V
            stub.Set(m1, 0x4e, 60);                          // PD3 open delay
            stub.Set(m1, 0x4f, 10);                          // PD3 close delay
            var (_, laser) = Connect(stub);
            var got = new List<string>();
            void Add(string s) { lock (got) got.Add(s); }
            // The module argument is printed by name, which is why the expected entry starts with
            // "MainCtrlBoard".
            laser.CallBack_Enable_BaseInfo += (m, v) => Add(m + " base info " + v);
            laser.CallBack_Bwd_no_load_Volt += (m, v) => Add("no-load " + v);
            laser.CallBack_PD3_Open_Delay += (m, v) => Add("PD3 open " + v);
            laser.CallBack_PD3_Close_Delay += (m, v) => Add("PD3 close " + v);
            // The K and B handlers catch PD3 replies decoded under another meaning; any entry from
            // them breaks the exact list.
            laser.CallBack_K_value += (m, v) => Add("K " + v);
            laser.CallBack_B_value += (m, v) => Add("B " + v);
            try
            {
                laser.Read_Type(ModuleEnum.Module_1);
                Assert.True(WaitFor(() => laser.dic_MachineType[ModuleEnum.Module_1] != null));
                laser.Read_Enable_BaseInfo_MB(ModuleEnum.MainCtrlBoard);
                laser.Read_3000B_Bwd_no_load_Volt(ModuleEnum.Module_1);
                // The argument 3 selects PD3, so the replies arrive as the PD3 open and close
                // delays, 60 and 10.
                laser.Read_3000B_PD_Open_Time(ModuleEnum.Module_1, 3);
                laser.Read_3000B_PD_Close_Time(ModuleEnum.Module_1, 3);
                Assert.True(WaitFor(() => { lock (got) return got.Count == 4; }));
                // The pause lets any stray K or B callback land before the exact comparison.
                Thread.Sleep(200);
                Assert.Equal(new[] { "MainCtrlBoard base info True", "no-load 2.5", "PD3 open 60", "PD3 close 10" }, got);
                Assert.Equal(2.5, laser.dic_Module[ModuleEnum.Module_1].Bwd_no_load_Volt);
                Assert.Equal((byte?)10, laser.dic_Module[ModuleEnum.Module_1].PD3_Close_Delay);
            }
            finally
            {
                laser.Close();
                stub.Stop();
            }
        }
    }
}
