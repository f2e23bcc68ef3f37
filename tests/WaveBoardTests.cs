/*
 * Tests WaveBoard against a WaveBoardStub on the fixed port 4196. The stub exposes its Modbus
 * registers for presetting and inspection. The constructor starts the stub and connects, and
 * Dispose closes the board before stopping the stub. The FixedPorts collection keeps these tests
 * from running in parallel with others in that collection.
 */
using Stubs;
using WaveBoard_Lib;
using Xunit;

namespace Tests
{
    // WaveBoard always connects to port 4196, where each test starts the wave-board stand-in.
    [Collection("FixedPorts")]
    public class WaveBoardTests : IDisposable
    {
        readonly WaveBoardStub stub = new WaveBoardStub();
        readonly WaveBoard board = new WaveBoard();

        public WaveBoardTests()
        {
            stub.Start(4196);
            // Init_IP returns null once connected.
            Assert.Null(board.Init_IP("127.0.0.1"));
        }

        public void Dispose()
        {
            board.Close();
            stub.Stop();
        }

        [Fact]
        public void Base_info_is_read_and_decoded_by_the_board_rules()
        {
            stub.Registers[0x00] = 7;            // manual control
            stub.Registers[0x03] = 123;
            // 70000 splits into a low word of 0x1170 and a high word of 1; the decoded trigger
            // time below is 70000 / 10 = 7000.0.
            stub.Registers[0x06] = 70000 & 0xFFFF;   // 32-bit trigger time, low word first
            stub.Registers[0x07] = 70000 >> 16;
            stub.Registers[0x0D] = 150;          // out of range
            stub.Registers[0x0E] = 0x55;
            Assert.True(board.Test_Connect());
            board.Read_Version();
            board.Read_Trigger_Time();
            board.Read_Full_Power();
            board.Read_Power_Hold();
            Assert.Equal(3, board.baseInfo.Work_Mode.data);
            // The raw value 123 decodes as 1.23.
            Assert.Equal(1.23, board.baseInfo.Version.data);
            Assert.Equal(7000.0, board.baseInfo.Trigger_Time.data);
            // An out-of-range full-power value decodes as -1.
            Assert.Equal(-1, board.baseInfo.Full_Power.data);
            Assert.Equal(1, board.baseInfo.Power_Hold.data);
            Assert.True(board.connected);
        }

        [Fact]
        public void Waveform_written_is_read_back_by_another_master()
        {
            // release time 30 ms is capped to one period at 50 Hz (20 ms)
            board.Write_Wave_All(3, 10, 50, 30, true, 8, 2, 1,
                new double[] { 1, 2.5, 4, 6, 8, 10, 12, 14, 16, 18 }, new int[] { 20, 40, 60, 80, 100, 90, 70, 50, 30, 0 });
            // A second master reads the data from the stub, so the values checked come from the
            // registers, not from the first object's state.
            var other = new WaveBoard();
            Assert.Null(other.Init_IP("127.0.0.1"));
            other.Read_WaveInfo(3);
            other.Close();
            Wave w = other.waves[3];
            Assert.Equal(new object[] { 10.0, 50, 20.0, 8, 2, 1, 1 }, new[] { w.Start_Power.data, w.Freq.data, w.Releasing_Time.data,
                w.Pulses_Count.data, w.Front_Pulses_Count.data, w.Back_Pulses_Count.data, w.Welding_Mode.data });
            Assert.Equal(new object[] { 1.0, 2.5, 4.0, 6.0, 8.0, 10.0, 12.0, 14.0, 16.0, 18.0 }, w.PointsTime.Select(r => r.data));
            Assert.Equal(new object[] { 20.0, 40.0, 60.0, 80.0, 100.0, 90.0, 70.0, 50.0, 30.0, 0.0 }, w.PointsPower.Select(r => r.data));
            // Wave slots are 70 registers apart from address 32, so offset 7 of wave 3 is register
            // 32 + 210 + 7 = 249.
            Assert.Equal((ushort)0x55, stub.Registers[32 + 70 * 3 + 7]);
        }

        [Fact]
        public void No_reply_clears_connected()
        {
            Assert.True(board.Test_Connect());
            // With the stub gone, the read gets no reply.
            stub.Stop();
            board.Read_Version();
            Assert.False(board.connected);
        }

        [Fact]
        public void Frames_carry_the_modbus_crc_low_byte_first()
        {
            // Slave 1, function 3, start 0, count 1, then the CRC bytes 84 0A.
            Assert.Equal(new byte[] { 0x01, 0x03, 0x00, 0x00, 0x00, 0x01, 0x84, 0x0A }, board.baseInfo.Create_Frame_Read_Work_Mode());
            // Over the nine ASCII digits, the table CRC returns 4B 37 in this order.
            Assert.Equal(new byte[] { 0x4B, 0x37 }, ALG.CRC16_Tab("123456789"u8.ToArray(), 9));
        }
    }
}
