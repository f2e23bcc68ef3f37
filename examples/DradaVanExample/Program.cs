// DradaVan example: connect to a laser (the stand-in: `Stubs laser`), detect it, print what it
// is, then read one day of its SD-card log.
//   DradaVanExample [127.0.0.1 | COMn] [yyyy-MM-dd]
using System.Text;
using static DradaVan.DradaVan;

Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
string target = args.Length > 0 ? args[0] : "127.0.0.1";
DateTime day = args.Length > 1 ? DateTime.Parse(args[1]) : DateTime.Today;

var laser = new DradaVan.DradaVan();
if (target.ToUpper().StartsWith("COM"))
{
    if (!laser.Open(target)) { Console.WriteLine("cannot open " + target); return 1; }
}
else
{
    string err = laser.ConnectToServer(target);
    if (err != null) { Console.WriteLine(err); return 1; }
}

// as the SD-card reader does: both firmware versions first (they decide the SD-card format)
laser.Read_FirmwareVersion(ModuleEnum.MainCtrlBoard);
laser.Read_FirmwareVersion(ModuleEnum.ALL);
laser.TestConnect();
Thread.Sleep(1000);
if (!laser.Connected || laser.selectedMod == null) { Console.WriteLine("no laser answers"); laser.Close(); return 1; }
ModuleEnum mod = laser.selectedMod.Value;
laser.Read_Type(mod);
laser.Read_SN(mod);
Thread.Sleep(300);
Console.WriteLine("group:    " + laser.myGroup);
Console.WriteLine("module:   " + mod);
Console.WriteLine("type:     " + laser.dic_MachineType[mod]);
Console.WriteLine("firmware: " + laser.dic_Ver_MCU[mod]);
Console.WriteLine("SN:       " + laser.dic_Module[mod].SN);

// SD card: request -> open the day (number of blocks) -> each block -> end
var log = new List<byte>();
var done = new ManualResetEvent(false);
int blocks = 0, next = 0;
laser.CallBack_Request_Read_SD_Card += (m, ok) =>
{
    if (ok) laser.Read_SD_File(m, day);
    else { Console.WriteLine("the laser is emitting; SD card not readable"); done.Set(); }
};
laser.CallBack_Read_SD_File += (m, n) =>
{
    if (n == -1) laser.Request_Read_SD_Card(m);
    else if (n > 0) { blocks = n; laser.Read_Data_Block(m, next = 0); }
    else { Console.WriteLine(day.ToString("yyyy-MM-dd") + ": no log"); laser.Send_EOT(m); }
};
laser.CallBack_Read_Data_Block += (m, q) =>
{
    if (q == null) { log.Clear(); laser.Read_SD_File(m, day); return; }
    log.AddRange(q);
    if (++next < blocks) laser.Read_Data_Block(m, next);
    else
    {
        Console.WriteLine(day.ToString("yyyy-MM-dd") + ":");
        Console.WriteLine(Encoding.GetEncoding("GB2312").GetString(log.ToArray()));
        laser.Send_EOT(m);
    }
};
laser.CallBack_Send_EOT += (m, ok) => done.Set();
laser.Request_Read_SD_Card(mod);
bool finished = done.WaitOne(10000);
if (!finished) Console.WriteLine("SD card: no answer");
laser.Close();
return finished ? 0 : 1;
