/*
 * Checks the DradaVan reads that RalriNia's settings and charts pages rely on, against a
 * LaserStub. Connect and WaitFor come from DradaVanTests. Each test presets stub registers, issues
 * reads through the library, and polls with WaitFor until the callbacks or module fields show the
 * reply. The finally blocks close the laser before stopping the stub.
 */
using DradaVan;
using Stubs;
using Xunit;
using static DradaVan.DradaVan;
using static Tests.DradaVanTests;

namespace Tests
{
    /// <summary>What RalriNia's settings and charts pages take from DradaVan, through
    /// the library against the laser stand-in of a high-power laser.</summary>
    public class RalriNiaPageTests
    {
        const byte MB = LaserStub.MainCtrlBoard;

        [Fact]
        public void Alarm_switch_row_applied_is_read_back_as_the_bits_the_row_shows()
        {
            var (stub, laser) = Connect(new LaserStub());
            try
            {
                var words = new List<int>();
                // The callback runs on another thread, so the collected words are locked, and only
                // main-board words are kept.
                laser.CallBack_Alarm_Switch += (m, v) => { if (m == ModuleEnum.MainCtrlBoard) lock (words) words.Add(v); };
                // The bytes 03 00 make the word 3, with bits 0 and 1 set.
                stub.Set(MB, 0x99, 0x03, 0x00);     // WBT and dew-point switches on
                laser.Read_Alarm_Switch(ModuleEnum.MainCtrlBoard);
                // WaitFor polls until the read's reply has arrived through the callback.
                Assert.True(WaitFor(() => { lock (words) return words.Contains(3); }));
                var board = laser.dic_Module[ModuleEnum.MainCtrlBoard];
                Assert.True(board.alarm_Switch_WBT == true && board.alarm_Switch_Dew == true);

                // the dew-point row's Apply: Write_Switch writes the bit, then reads the word again
                laser.Write_Alarm_Switch_Dew(ModuleEnum.MainCtrlBoard, false);
                laser.Read_Alarm_Switch(ModuleEnum.MainCtrlBoard);
                Assert.True(WaitFor(() => { lock (words) return words.Contains(1); }));
                // Only bit 0 is left in the stub's register, which is why the word read back is 1.
                Assert.Equal(new byte[] { 0x01, 0x00 }, stub.Get(MB, 0x99));
                Assert.True(board.alarm_Switch_WBT == true && board.alarm_Switch_Dew == false);
            }
            finally
            {
                laser.Close();
                stub.Stop();
            }
        }

        [Fact]
        public void Chart_samples_skip_pump_buffers_the_main_board_lacks_or_a_module_has_not_sent()
        {
            var stub = new LaserStub(true, 1);
            stub.Set(LaserStub.Module_1, 0x05, 7);              // MFSC_3000W: FPGA
            // Low byte first: 0x0FFF.
            stub.Set(LaserStub.Module_1, 0x50, 0xFF, 0x0F);     // ILD1 = 4095
            var (_, laser) = Connect(stub);
            try
            {
                laser.Read_Type(ModuleEnum.Module_1);
                laser.Read_OMT(ModuleEnum.MainCtrlBoard);
                laser.Read_OMT(ModuleEnum.Module_1);
                // Waits until the type read and both OMT reads have been answered, because the
                // samples below depend on them.
                Assert.True(WaitFor(() => laser.IsFPGA(ModuleEnum.Module_1) && laser.dic_Module[ModuleEnum.Module_1].OMT != null
                    && laser.dic_Module[ModuleEnum.MainCtrlBoard].OMT != null));

                // the main board, selected by default, is charted by the 1500W sample
                Assert.Equal(25.0, new Sample_MFSC_1500W(laser, ModuleEnum.MainCtrlBoard).Temp_OMT);
                var fpga = new Sample_MFSC_3000W(laser, ModuleEnum.Module_1);
                // Before any current read, the pump current of the FPGA module charts as 0.0.
                Assert.Equal((25.0, 0.0), (fpga.Temp_OMT, fpga.Curr_PumpA1));

                laser.Read_Current(ModuleEnum.Module_1);
                // The null-conditional keeps the wait false until the buffer entry exists.
                Assert.True(WaitFor(() => laser.buf_Current[1]?[0] > 0));
                Assert.Equal(25.0, new Sample_MFSC_3000W(laser, ModuleEnum.Module_1).Curr_PumpA1);
            }
            finally
            {
                laser.Close();
                stub.Stop();
            }
        }
    }
}
