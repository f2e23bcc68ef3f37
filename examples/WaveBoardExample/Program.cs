// Example: WaveBoardLib's jobs against a wave board at 127.0.0.1:4196 (the stand-in:
// `dotnet run --project stubs -- waveboard`).
using WaveBoard_Lib;

var board = new WaveBoard();
// Init_IP gives null on success and an error text otherwise, and Test_Connect must also pass, so
// the program exits with 1 when either step fails.
string err = board.Init_IP("127.0.0.1");
if (err != null || !board.Test_Connect())
{
    Console.WriteLine("no wave board at 127.0.0.1:4196: " + err);
    return 1;
}
// These two reads fill baseInfo, and the line below prints the data members of its fields.
board.Read_Version();
board.Read_Trigger_Time();
Console.WriteLine("version " + board.baseInfo.Version.data + ", trigger time " + board.baseInfo.Trigger_Time.data);

// waveform 3: start 10 %, 50 Hz, release 20 ms, seam welding, 8/2/1 pulses, ten points
board.Write_Wave_All(3, 10, 50, 20, true, 8, 2, 1,
    new double[] { 1, 2, 4, 6, 8, 10, 12, 14, 16, 18 },
    new int[] { 20, 40, 60, 80, 100, 90, 70, 50, 30, 0 });
// Reading waveform 3 back after the write fills waves[3], so the lines below print what the board
// now holds rather than the arrays that were sent.
board.Read_WaveInfo(3);
Wave w = board.waves[3];
Console.WriteLine("wave 3: start " + w.Start_Power.data + " %, freq " + w.Freq.data + ", release " + w.Releasing_Time.data
    + " ms, welding mode " + w.Welding_Mode.data + ", pulses " + w.Pulses_Count.data + "/" + w.Front_Pulses_Count.data + "/" + w.Back_Pulses_Count.data);
Console.WriteLine("  times  " + string.Join(" ", w.PointsTime.Select(r => r.data)));
Console.WriteLine("  powers " + string.Join(" ", w.PointsPower.Select(r => r.data)));

board.Write_Full_Power(100);
Console.WriteLine("full power " + board.baseInfo.Full_Power.data + " %");
board.Write_Work_Mode_ParamSaving();
Console.WriteLine("parameters saved, connected " + board.connected);
board.Close();
return 0;
