/*
 * Replays the main window's polling reads through DradaVan against LaserStub and checks the values
 * that reach the events and tables. It covers a high-power FPGA module (type 7, polled as V2), a
 * G3 single-module laser read through Read_All, the K/B calibration reads for the main board and
 * for an FPGA single module, and the machine-change event raised by a new main-board SN. Each test
 * presets the stub's registers, subscribes a Seen collector, sends the reads and waits until the
 * last expected value has arrived before comparing. The live reads are repeated maxAlarmTimes
 * times before the alarm state is checked.
 */
using Stubs;
using Xunit;
using static DradaVan.DradaVan;
using static Tests.DradaVanTests;

namespace Tests
{
    /// <summary>The reads the main window's polling (MainWindow.Read_Info) sends, driven through
    /// DradaVan against the laser stand-in (pseudo-terminal), and the events the monitor, the
    /// Smart page, the K/B check window and the settings page subscribe.</summary>
    public class DradaVanMonitorTests
    {
        /// <summary>Collects what the events deliver, by name.</summary>
        class Seen
        {
            /// <summary>
            /// Only the last value per name is kept, and the indexer gives null for a name no event
            /// has delivered, which is what the waits poll for; both sides lock, since events
            /// arrive while the test polls.
            /// </summary>
            readonly Dictionary<string, double> values = new Dictionary<string, double>();
            public void Add(string name, double value) { lock (values) values[name] = value; }
            public double? this[string name] { get { lock (values) return values.TryGetValue(name, out var v) ? v : null; } }
        }

        static void Close(LaserStub stub, global::DradaVan.DradaVan laser)
        {
            laser.Close();
            stub.Stop();
        }

        [Fact]
        public void FPGA_module_of_a_high_power_laser_is_polled_as_V2_and_its_live_values_reach_the_monitor()
        {
            var stub = new LaserStub(true, 1);
            byte m1 = LaserStub.Module_1;
            stub.Set(m1, 0x05, 7);                        // MFSC_3000W: FPGA, 12 pumps
            stub.Set(m1, 0x2d, 0xAA);                     // ready
            stub.Set(m1, 0x41, 0xFF, 0x0F);               // pumps 1..12 on
            stub.Set(m1, 0x50, 0x00, 0x08);               // pump 1: AD 2048 = 12.503 A
            stub.Set(m1, 0x68, 0xD0, 0x07);               // pump temperature AD 2000 = 13 C
            stub.Set(m1, 0x6c, 75, 0);                    // water flow 7.5
            stub.Set(m1, 0x80, 0x04, 0, 0, 0);            // alarm word: water flow
            stub.Set(m1, 0x87, 0x02);                     // status word: laser on
            stub.Set(m1, 0x3b, 0xAA);                     // red guide light on
            stub.Set(m1, 0xB2, 0x2C, 0x01, 0x90, 0x01);   // back-light risk 300, strong 400
            var (_, laser) = Connect(stub);
            var mod = ModuleEnum.Module_1;
            var seen = new Seen();
            laser.CallBack_ILD += (m, n, v) => { if (n == 1) seen.Add("I1", v); };
            laser.CallBack_TLD_Max += (m, v) => seen.Add("Tmax", v);
            laser.CallBack_Water_Flow += (m, v) => seen.Add("flow", v);
            laser.CallBack_Alarm_WaterFlow += (m, v) => seen.Add("alarm", v ? 1 : 0);
            laser.CallBack_LaserOn += (m, v) => seen.Add("on", v ? 1 : 0);
            try
            {
                // first passes: a module not yet initialised, then its type and SN
                laser.Read_Red_Switch(mod);
                laser.Read_Type(mod);
                laser.Read_SN(mod);
                // SN is waited for as the last of these replies; by then the type reply has set
                // dic_MFSC_3000W to MFSC_V2 and the G4 flag to false.
                Assert.True(WaitFor(() => laser.dic_Module[mod].SN != null));
                Assert.Equal(MFSC_3000W_Type.MFSC_V2, laser.dic_MFSC_3000W[mod]);
                Assert.False(laser.dic_G4_Flag[mod]);

                laser.Read_3000B_ReadyFlag(mod);
                laser.Read_FirmwareVersion(mod);
                laser.Read_3000B_FPGA_Ver(mod);
                laser.Read_3000B_PumpT(mod);
                // The ready flag and the MCU version show that the setup reads were answered
                // before the live-value loop starts.
                Assert.True(WaitFor(() => laser.dic_ReadyFlag[mod] == true && laser.dic_Ver_MCU[mod] != null));
                // Each live read is repeated maxAlarmTimes times, and alarmTimes[mod].RedSwitch is
                // asserted only after all the passes.
                for (int i = 0; i < laser.maxAlarmTimes; i++)
                {
                    laser.Read_Red_Switch(mod);
                    laser.Read_Drives_Voltage(mod);
                    laser.Read_Red_Curr(mod);
                    laser.Read_WaterFlow(mod);
                    laser.Read_3000B_PD(mod);
                    laser.Read_Pump_Select(mod);
                    laser.Read_Current(mod);
                    laser.Read_DueInfo(mod);
                    laser.Read_3000B_OCLD(mod);
                    laser.Read_3000B_PS_Alarm(mod);
                    laser.Read_MST(mod);
                    laser.Read_3000B_Alarm(mod);
                    laser.Read_MST2(mod);
                    laser.Read_FPGA_Risk_Value_PD1(mod);
                    laser.Read_FPGA_Risk_Value_Bwd(mod);
                    laser.Read_FPGA_Ratio_Power_Attenuation(mod);
                }
                // The attenuation read comes last in each pass, so waiting for it and for the
                // water-flow alarm covers the replies; the longer 10000 wait allows for the number
                // of reads sent.
                Assert.True(WaitFor(() => seen["alarm"] != null && laser.dic_Module[mod].FPGA_Ratio_Power_Attenuation != null, 10000));
                // This is called once the pump temperature reply is in, and the Tmax of 13 is
                // asserted only after it.
                laser.Refresh_PumpT_Max();

                Assert.Equal(12.503, seen["I1"]);
                Assert.Equal(13, seen["Tmax"]);
                Assert.Equal(7.5, seen["flow"]);
                Assert.Equal(1, seen["alarm"]);
                Assert.Equal(1, seen["on"]);
                Assert.True(laser.alarmTimes[mod].RedSwitch);
                // The four bytes at 0xB2 are two little-endian words, 2C 01 = 300 and 90 01 = 400;
                // the PD1 open value has no preset and comes back as 0.
                Assert.Equal(300, laser.dic_Module[mod].FPGA_Risk_Value_Bwd);
                Assert.Equal(400, laser.dic_Module[mod].FPGA_Risk_Value_Bwd_Strong);
                Assert.Equal(0, laser.dic_Module[mod].FPGA_Risk_Value_PD1_Open);
            }
            finally
            {
                Close(stub, laser);
            }
        }

        [Fact]
        public void G3_single_module_laser_gets_its_live_values_from_the_all_read()
        {
            var stub = new LaserStub(false);
            byte all = LaserStub.ALL;                      // type MFSC_1500W: not FPGA, G3
            // The same AD of 2048 gives 16.504 A here but 12.503 A for the 3000 W type, so the
            // conversion differs between the two types.
            stub.Set(all, 0x50, 0x00, 0x08);               // pump 1: AD 2048 = 16.504 A
            // Here the temperature comes per pump from 0x60, while the FPGA module's pump
            // temperature was preset at 0x68.
            stub.Set(all, 0x60, 0xD0, 0x07);               // pump 1 temperature AD 2000 = 13 C
            stub.Set(all, 0x6c, 75, 0);
            stub.Set(all, 0x80, 0x04, 0, 0, 0);
            stub.Set(all, 0x87, 0x02);
            stub.Set(all, 0x3b, 0xAA);
            var (_, laser) = Connect(stub);
            var mod = ModuleEnum.ALL;
            var seen = new Seen();
            laser.CallBack_ILD += (m, n, v) => { if (n == 1) seen.Add("I1", v); };
            laser.CallBack_TLD += (m, n, v) => { if (n == 1) seen.Add("T1", v); };
            laser.CallBack_Water_Flow += (m, v) => seen.Add("flow", v);
            laser.CallBack_Alarm_WaterFlow += (m, v) => seen.Add("alarm", v ? 1 : 0);
            laser.CallBack_LaserOn += (m, v) => seen.Add("on", v ? 1 : 0);
            try
            {
                laser.Read_Type(mod);
                // Once dic_MachineType is set the type reply is in, and a non-FPGA type leaves
                // dic_MFSC_3000W null.
                Assert.True(WaitFor(() => laser.dic_MachineType[mod] != null));
                Assert.False(laser.dic_G4_Flag[mod]);
                Assert.Null(laser.dic_MFSC_3000W[mod]);
                for (int i = 0; i < laser.maxAlarmTimes; i++)
                {
                    laser.Read_Red_Switch(mod);
                    laser.Read_Switch_Flag(mod);
                    laser.Read_Pump_Select(mod);
                    laser.Read_MST2(mod);
                    // Unlike the FPGA test, no read per value is sent here; the current,
                    // temperature and flow checked below arrive along with Read_All.
                    laser.Read_All(mod);
                }
                Assert.True(WaitFor(() => seen["alarm"] != null, 10000));
                Assert.Equal(16.504, seen["I1"]);
                Assert.Equal(13, seen["T1"]);
                Assert.Equal(7.5, seen["flow"]);
                Assert.Equal(1, seen["on"]);
                Assert.True(laser.alarmTimes[mod].RedSwitch);
                Assert.NotNull(laser.dic_Module[mod].OMT);
            }
            finally
            {
                Close(stub, laser);
            }
        }

        [Fact]
        public void KB_check_gets_K_B_and_power_AD_from_the_main_board_and_from_an_FPGA_single_module()
        {
            var high = new LaserStub(true);
            high.Set(LaserStub.MainCtrlBoard, 0x4a, 0xE8, 0x03);   // power AD 1000
            var (_, mb) = Connect(high);
            var seenMB = new Seen();
            mb.CallBack_K_value += (m, v) => seenMB.Add("K", v);
            mb.CallBack_B_value += (m, v) => seenMB.Add("B", v);
            mb.CallBack_Power_AD += (m, v) => seenMB.Add("AD", v);
            try
            {
                mb.Write_MB_K_Value(ModuleEnum.MainCtrlBoard, 1.23);
                mb.Write_MB_B_Value(ModuleEnum.MainCtrlBoard, -1.5);
                // The writes' replies also raise the K and B events, so waiting for B shows both
                // writes were answered before the reads start.
                Assert.True(WaitFor(() => seenMB["B"] != null));
                seenMB = new Seen();                                  // what the window's reads bring
                mb.Read_MB_K_Value(ModuleEnum.MainCtrlBoard);
                mb.Read_MB_B_Value(ModuleEnum.MainCtrlBoard);
                mb.Read_Power_AD(ModuleEnum.MainCtrlBoard);
                Assert.True(WaitFor(() => seenMB["AD"] != null && seenMB["B"] != null));
                // K and B come back unchanged, including B's sign.
                Assert.Equal(1.23, seenMB["K"]);
                Assert.Equal(-1.5, seenMB["B"]);
                Assert.Equal(1000, seenMB["AD"]);
            }
            finally
            {
                Close(high, mb);
            }

            var mid = new LaserStub(false);
            mid.Set(LaserStub.ALL, 0x05, 7);                        // MFSC_3000W: FPGA
            mid.Set(LaserStub.ALL, 0x62, 0xDC, 0x05);               // power AD 1500, also PD7
            var (_, single) = Connect(mid);
            var seen = new Seen();
            var pd7 = new List<double>();
            single.CallBack_K_value += (m, v) => seen.Add("K", v);
            single.CallBack_B_value += (m, v) => seen.Add("B", v);
            single.CallBack_Power_AD += (m, v) => seen.Add("AD", v);
            single.CallBack_PD += (m, n, v) => { if (n == 7) lock (pd7) pd7.Add(v); };
            try
            {
                // The type is read and waited for before any 3000B call is made.
                single.Read_Type(ModuleEnum.ALL);
                Assert.True(WaitFor(() => single.dic_MachineType[ModuleEnum.ALL] != null));
                single.Write_3000B_K_Value(ModuleEnum.ALL, 1.2345);
                single.Write_3000B_B_Value(ModuleEnum.ALL, -3.5);
                Assert.True(WaitFor(() => seen["B"] != null));
                seen = new Seen();
                single.Read_3000B_K_Value(ModuleEnum.ALL);
                single.Read_3000B_B_Value(ModuleEnum.ALL);
                single.Read_3000B_Power_AD(ModuleEnum.ALL);
                single.Read_3000B_PD(ModuleEnum.ALL);
                // Register 0x62 holds both the power AD and PD7; the wait needs the AD event and
                // exactly one PD7 value, so each read's reply must reach its own event.
                Assert.True(WaitFor(() => seen["AD"] != null && seen["B"] != null && pd7.Count == 1));
                Assert.Equal(1.2345, seen["K"]);
                Assert.Equal(-3.5, seen["B"]);
                Assert.Equal(1500, seen["AD"]);
            }
            finally
            {
                Close(mid, single);
            }
        }

        [Fact]
        public void Machine_change_is_raised_when_the_main_board_answers_another_SN()
        {
            var (stub, laser) = Connect(new LaserStub(true, 1));
            int changes = 0;
            // The count is incremented atomically, while the waits read it.
            laser.ChangeMachine_CallBack += () => Interlocked.Increment(ref changes);
            try
            {
                laser.Read_SN(ModuleEnum.MainCtrlBoard);
                laser.Read_SN(ModuleEnum.MainCtrlBoard);
                laser.Read_SN(ModuleEnum.Module_1);
                Assert.True(WaitFor(() => laser.dic_Module[ModuleEnum.Module_1].SN != null));
                // A module that answers a new SN is not a machine change.
                stub.SetText(LaserStub.Module_1, 0x04, "SN-MODULE-2");
                laser.Read_SN(ModuleEnum.Module_1);
                Assert.True(WaitFor(() => laser.dic_Module[ModuleEnum.Module_1].SN == "SN-MODULE-2"));
                Assert.Equal(0, changes);

                stub.SetText(LaserStub.MainCtrlBoard, 0x04, "SN-OTHER");
                // Only the main board answering a different SN raises ChangeMachine_CallBack.
                laser.Read_SN(ModuleEnum.MainCtrlBoard);
                Assert.True(WaitFor(() => changes == 1));
                // A further read that returns the same new SN moves it into SN_Old without raising
                // the event again.
                laser.Read_SN(ModuleEnum.MainCtrlBoard);
                Assert.True(WaitFor(() => laser.dic_Module[ModuleEnum.MainCtrlBoard].SN_Old == "SN-OTHER"));
                Assert.Equal(1, changes);
            }
            finally
            {
                Close(stub, laser);
            }
        }
    }
}
