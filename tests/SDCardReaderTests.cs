using System.Text;
using Stubs;
using Xunit;
using static DradaVan.DradaVan;

namespace Tests
{
    /// <summary>
    /// SDCardReader's reading path (MainWindow.xaml.cs, a WPF window that cannot run here): its
    /// DradaVan callbacks, minus the UI updates, driving DradaVan against the laser stand-in.
    /// </summary>
    class SdReaderAsWindow
    {
        readonly global::DradaVan.DradaVan FiberLaser;
        DateTime time_End, time_Buff;
        int maxPkgNo, lastPkgNo;
        Queue<byte> queue_Data = new Queue<byte>();
        public readonly List<(DateTime, string)> Days = new List<(DateTime, string)>();
        public readonly List<int> FileResults = new List<int>();
        public readonly ManualResetEvent Finished = new ManualResetEvent(false);

        public SdReaderAsWindow(global::DradaVan.DradaVan laser)
        {
            FiberLaser = laser;
            laser.CallBack_Request_Read_SD_Card += (mod, result) =>
            {
                if (result && FiberLaser.Read_SD) FiberLaser.Read_SD_File(mod, time_Buff);
            };
            laser.CallBack_Read_SD_File += (mod, result) =>
            {
                lock (FileResults) FileResults.Add(result);
                if (result == -1)
                {
                    if (FiberLaser.Read_SD) FiberLaser.Request_Read_SD_Card(mod);
                }
                else if (result == 0)
                {
                    Days.Add((time_Buff, "日志不存在。"));
                    if (time_Buff <= time_End)
                    {
                        time_Buff += new TimeSpan(1, 0, 0, 0);
                        if (FiberLaser.Read_SD) FiberLaser.Send_EOT(mod);
                    }
                }
                else if (result > 0)
                {
                    maxPkgNo = result - 1;
                    lastPkgNo = 0;
                    if (FiberLaser.Read_SD) FiberLaser.Read_Data_Block(mod, lastPkgNo);
                }
            };
            laser.CallBack_Read_Data_Block += (mod, data) =>
            {
                if (data == null)
                {
                    if (FiberLaser.Read_SD) FiberLaser.Read_SD_File(mod, time_Buff);
                    return;
                }
                while (data.Count > 0) queue_Data.Enqueue(data.Dequeue());
                if (lastPkgNo >= 0 && lastPkgNo < maxPkgNo)
                {
                    lastPkgNo++;
                    if (FiberLaser.Read_SD) FiberLaser.Read_Data_Block(mod, lastPkgNo);
                }
                else
                {
                    byte[] bytes = queue_Data.ToArray();
                    queue_Data = new Queue<byte>();
                    Days.Add((time_Buff, Encoding.GetEncoding("GB2312").GetString(bytes)));
                    if (time_Buff <= time_End)
                    {
                        time_Buff += new TimeSpan(1, 0, 0, 0);
                        if (FiberLaser.Read_SD) FiberLaser.Send_EOT(mod);
                    }
                }
            };
            laser.CallBack_Send_EOT += (mod, result) =>
            {
                if (!result) return;
                if (time_Buff <= time_End)
                {
                    if (FiberLaser.Read_SD) FiberLaser.Request_Read_SD_Card(mod);
                }
                else Finished.Set();
            };
        }

        /// <summary>btn_Read_Click: the range, the flag, the first request (or, with
        /// fileFirst, the file request that a lost block makes the window send).</summary>
        public void Read(DateTime start, DateTime end, bool fileFirst = false)
        {
            time_End = end;
            time_Buff = start;
            FiberLaser.Read_SD = true;
            ModuleEnum mod = (ModuleEnum)FiberLaser.selectedMod;
            if (fileFirst) FiberLaser.Read_SD_File(mod, time_Buff);
            else FiberLaser.Request_Read_SD_Card(mod);
        }
    }

    [Collection("FixedPorts")]
    public class SDCardReaderTests
    {
        static readonly Encoding GB2312;
        static SDCardReaderTests()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            GB2312 = Encoding.GetEncoding("GB2312");
        }

        [Fact]
        public void Connect_by_ip_then_read_a_date_range_day_by_day()
        {
            var stub = new LaserStub(true);
            stub.SetText(LaserStub.MainCtrlBoard, 0x04, "SN-SD-0007");
            string day1 = "08:01:02 上电\r\n08:05:00 出光 " + new string('x', 400) + "\r\n09:00:00 关机";
            stub.SdLogs[new DateTime(2026, 12, 1)] = GB2312.GetBytes(day1);
            stub.SdLogs[new DateTime(2026, 12, 3)] = GB2312.GetBytes("10:00:00 报警");
            stub.StartTcp();
            var laser = new global::DradaVan.DradaVan();
            string sn = null, mcu = null;
            laser.CallBack_SN += (m, v) => sn = v;
            laser.CallBack_MCU_VersionStr += (m, v) => mcu = v;
            try
            {
                // btn_Connect_Click -> Connect -> Init, as the window does it
                Assert.Null(laser.ConnectToServer("127.0.0.1"));
                for (int i = 0; i < 3; i++)
                {
                    laser.Read_FirmwareVersion(ModuleEnum.MainCtrlBoard);
                    laser.Read_FirmwareVersion(ModuleEnum.ALL);
                }
                laser.TestConnect();
                Thread.Sleep(1000);
                Assert.True(laser.Connected);
                for (int i = 0; i < 3; i++)
                    laser.Read_SN((ModuleEnum)laser.selectedMod);
                Assert.True(DradaVanTests.WaitFor(() => sn != null));
                Assert.Equal(("SN-SD-0007", "6.20", true), (sn, mcu, laser.IsBigSD(ModuleEnum.MainCtrlBoard)));

                var reader = new SdReaderAsWindow(laser);
                reader.Read(new DateTime(2026, 12, 1), new DateTime(2026, 12, 3));
                Assert.True(reader.Finished.WaitOne(20000));
                Assert.Equal(new[] { 4, 0, 1 }, reader.FileResults);
                Assert.Equal(new[]
                {
                    (new DateTime(2026, 12, 1), day1),
                    (new DateTime(2026, 12, 2), "日志不存在。"),
                    (new DateTime(2026, 12, 3), "10:00:00 报警"),
                }, reader.Days);
            }
            finally
            {
                laser.Stop_Socket();
                laser.Close();
                stub.Stop();
            }
        }

        [Fact]
        public void Busy_card_answers_minus_one_and_the_read_is_requested_again()
        {
            var stub = new LaserStub(false);
            stub.SdLogs[new DateTime(2026, 12, 5)] = GB2312.GetBytes("07:00:00 自检");
            var (_, laser) = DradaVanTests.Connect(stub);
            try
            {
                var reader = new SdReaderAsWindow(laser);
                reader.Read(new DateTime(2026, 12, 5), new DateTime(2026, 12, 5), fileFirst: true);
                Assert.True(reader.Finished.WaitOne(10000));
                Assert.Equal(new[] { -1, 1 }, reader.FileResults);
                Assert.Equal("07:00:00 自检", Assert.Single(reader.Days).Item2);
            }
            finally
            {
                laser.Close();
                stub.Stop();
            }
        }
    }
}
