// Example of 003 APPInterface: MyApp_Interface runs as TCP server (port 2018) on the loopback adapter
// ("lo" on Linux, or the adapter name given as argument); a remote app connects as client, sends each
// request kind (AB CD frames) and prints the reply (EF EF frames) that the server's callbacks send
// with the Respond_* calls.
using System.Net.Sockets;
using APP_Interface;
using ModuleEnum = APP_Interface.MyApp_Interface.ModuleEnum;

string adapter = args.Length > 0 ? args[0] : "lo";

// The server side: the laser application's state, read and changed by the requests
MyApp_Interface app = new MyApp_Interface();
ModuleEnum selectedMod = ModuleEnum.Module_1;
byte[] modInfo = { 0x10, 0x20 };
bool enableUI = true;
app.CallBack_OpenTcpFail += msg => Console.WriteLine("Server failed to start: " + msg);
app.CallBack_Get_Group += port => app.Respond_Get_Group(port, MyApp_Interface.GroupEnum.High_Power_高功率);
app.CallBack_Get_SelectedMod += port => app.Respond_Get_SelectedMod(port, selectedMod);
app.CallBack_Get_ModInfo += port => app.Respond_Get_ModInfo(port, selectedMod, modInfo);
app.CallBack_Get_Enable_UI += port => app.Respond_Get_Enable_UI(port, enableUI);
app.CallBack_Set_SelectedMod += (port, mod) =>
{
    selectedMod = mod;
    app.Respond_Set_SelectedMod(port, mod);
};
app.CallBack_Set_ModConfig += (port, mod, info) =>
{
    modInfo = info;
    app.Respond_Set_ModInfo(port, mod, true);
};
app.CallBack_Set_Enable_UI += (port, enable) =>
{
    enableUI = enable;
    app.Respond_Set_Enable_UI(port, enable);
};
app.CallBack_Clear_SD += port => app.Respond_Set_Clear_SD(port, true);
app.Start_TCP_Server(adapter);

// The remote app
string ip = TCP_Helper.GetIPv4AddressByAdapterName(adapter);
Console.WriteLine("Server on " + ip + ":2018, connected: " + app.Connected);
using TcpClient client = new TcpClient(ip, 2018);
client.ReceiveTimeout = 3000;
NetworkStream stream = client.GetStream();

Ask("Get group", 0x01);
Ask("Get selected module", 0x02);
Ask("Set selected module 105", 0x80, 105);
Ask("Get selected module", 0x02);
Ask("Set module config 105: 01 02 03", 0x81, 105, 0x01, 0x02, 0x03);
Ask("Get module info", 0x03);
Ask("Get enable-UI", 0x04);
Ask("Set enable-UI: disable", 0x82, 0x01);
Ask("Get enable-UI", 0x04);
Ask("Clear SD", 0xFE);
Ask("Set selected module 7 (undefined)", 0x80, 7);
Console.WriteLine("Server connected: " + app.Connected);
client.Close();
app.Close();

void Ask(string name, byte cmd, params byte[] data)
{
    // AB CD, length (cmd + data + checksum, 4 bytes little-endian), cmd, data, checksum
    List<byte> frame = new List<byte> { 0xAB, 0xCD };
    frame.AddRange(BitConverter.GetBytes(data.Length + 2));
    frame.Add(cmd);
    frame.AddRange(data);
    frame.Add((byte)frame.Sum(b => b));
    stream.Write(frame.ToArray());

    byte[] head = new byte[6];
    stream.ReadExactly(head);
    byte[] rest = new byte[BitConverter.ToInt32(head, 2)];
    stream.ReadExactly(rest);
    byte[] reply = head.Concat(rest).ToArray();
    Console.WriteLine("{0,-34} -> {1}   cmd 0x{2:X2}, data [{3}]", name, Convert.ToHexString(reply),
        rest[0], Convert.ToHexString(rest, 1, rest.Length - 2));
}
