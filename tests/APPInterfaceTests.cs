/*
 * Tests that talk to MyApp_Interface over loopback TCP the way a remote app would. AppPeer builds
 * each request frame, sends it, and checks the reply's header and sum. A shared AppServerFixture
 * gives every callback a fixed answer and records each call with its client's endpoint. The server
 * tests compare the reply bytes and the calls recorded for their own endpoint only. The connection
 * tests create their own instances to check client mode, dropping a client that hangs up, and
 * Close.
 */
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using APP_Interface;
using Xunit;
using ModuleEnum = APP_Interface.MyApp_Interface.ModuleEnum;

namespace Tests
{
    // MyApp_Interface listens on the fixed port 2018: every test here is in the FixedPorts collection.
    static class AppPeer
    {
        /// <summary>
        /// This is the name of the first loopback adapter, and it is passed to Start_TCP_Server.
        /// First throws InvalidOperationException on a machine that has no loopback interface.
        /// </summary>
        public static readonly string Loopback = NetworkInterface.GetAllNetworkInterfaces()
            .First(n => n.NetworkInterfaceType == NetworkInterfaceType.Loopback).Name;

        // Sends AB CD <len> cmd data <sum>; returns cmd + data of the EF EF reply after checking its sum
        public static byte[] Ask(TcpClient peer, params byte[] cmdData)
        {
            var f = new List<byte> { 0xAB, 0xCD };
            // The length is a 4-byte int in machine byte order and counts cmdData plus the sum
            // byte. For request 01 the frame is AB CD 02 00 00 00 01 7B, since 0xAB+0xCD+0x02+0x01
            // = 0x17B, which is cut to 0x7B.
            f.AddRange(BitConverter.GetBytes(cmdData.Length + 1));
            f.AddRange(cmdData);
            f.Add((byte)f.Sum(b => b));
            // With a 3000 ms timeout, a reply that never comes makes the test fail with an
            // IOException instead of hanging.
            peer.ReceiveTimeout = 3000;
            NetworkStream s = peer.GetStream();
            s.Write(f.ToArray());
            // The head is EF EF and a 4-byte length; that many bytes follow, ending in the sum.
            // ReadExactly throws if the server closes before they all arrive.
            byte[] head = new byte[6];
            s.ReadExactly(head);
            byte[] rest = new byte[BitConverter.ToInt32(head, 2)];
            s.ReadExactly(rest);
            Assert.Equal(new byte[] { 0xEF, 0xEF }, head.Take(2));
            // The sum covers every byte before it, the head included, truncated to one byte.
            Assert.Equal((byte)head.Concat(rest.SkipLast(1)).Sum(b => b), rest[^1]);
            return rest.SkipLast(1).ToArray();
        }
    }

    // The server on the loopback adapter, its callbacks answering as a host program does
    public sealed class AppServerFixture : IDisposable
    {
        public readonly MyApp_Interface App = new MyApp_Interface();
        /// <summary>
        /// Callbacks write to Calls while the tests read it, so both sides lock it. It collects
        /// calls from every theory row, because the fixture is shared.
        /// </summary>
        public readonly List<string> Calls = new List<string>();

        public AppServerFixture()
        {
            // Get_SelectedMod answers Module_2, which the theory expects on the wire as 0266.
            App.CallBack_Get_Group += p => Answer(p, "Get_Group", () => App.Respond_Get_Group(p, MyApp_Interface.GroupEnum.High_Power_高功率));
            App.CallBack_Get_SelectedMod += p => Answer(p, "Get_SelectedMod", () => App.Respond_Get_SelectedMod(p, ModuleEnum.Module_2));
            App.CallBack_Get_ModInfo += p => Answer(p, "Get_ModInfo", () => App.Respond_Get_ModInfo(p, ModuleEnum.Module_2, new byte[] { 0xA1, 0xB2 }));
            App.CallBack_Get_Enable_UI += p => Answer(p, "Get_Enable_UI", () => App.Respond_Get_Enable_UI(p, false));
            App.CallBack_Set_SelectedMod += (p, mod) => Answer(p, "Set_SelectedMod " + mod, () => App.Respond_Set_SelectedMod(p, mod));
            App.CallBack_Set_ModConfig += (p, mod, info) => Answer(p, "Set_ModConfig " + mod + " " + Convert.ToHexString(info), () => App.Respond_Set_ModInfo(p, mod, info.Length > 0));
            App.CallBack_Set_Enable_UI += (p, enable) => Answer(p, "Set_Enable_UI " + enable, () => App.Respond_Set_Enable_UI(p, enable));
            App.CallBack_Clear_SD += p => Answer(p, "Clear_SD", () => App.Respond_Set_Clear_SD(p, true));
            App.Start_TCP_Server(AppPeer.Loopback);
        }

        /// <summary>
        /// The call is recorded before the reply is sent, so it is already in Calls when Ask
        /// returns in the test.
        /// </summary>
        void Answer(string port, string call, Action respond)
        {
            lock (Calls)
            {
                Calls.Add(port + " " + call);
            }
            respond();
        }

        public void Dispose() => App.Close();
    }

    [Collection("FixedPorts")]
    public class APPInterfaceServerTests : IClassFixture<AppServerFixture>
    {
        readonly AppServerFixture server;
        public APPInterfaceServerTests(AppServerFixture server) => this.server = server;

        // Each request is sent at once after connecting, so its client's packageBreaker must be ready.
        [Theory]
        [InlineData("01", "Get_Group", "0101")]
        [InlineData("02", "Get_SelectedMod", "0266")]
        [InlineData("03", "Get_ModInfo", "0366A1B2")]
        [InlineData("04", "Get_Enable_UI", "0401")]
        [InlineData("8069", "Set_SelectedMod Module_5", "8069")]
        [InlineData("81690102", "Set_ModConfig Module_5 0102", "816901")]
        [InlineData("8201", "Set_Enable_UI False", "8201")]
        [InlineData("FE", "Clear_SD", "FE01")]
        [InlineData("8007", null, "8001")]       // undefined module: refused without a callback
        [InlineData("810709", null, "810100")]
        public void Request_is_handed_to_its_callback_and_the_reply_comes_back(string request, string call, string reply)
        {
            using var peer = new TcpClient("127.0.0.1", 2018);
            // Each connection gets a new local port. The filter below therefore sees only this
            // row's calls, keyed the way Answer records them.
            string port = "127.0.0.1:" + ((IPEndPoint)peer.Client.LocalEndPoint).Port;
            Assert.Equal(reply, Convert.ToHexString(AppPeer.Ask(peer, Convert.FromHexString(request))));
            lock (server.Calls)
            {
                // If call is null, the server must have answered without invoking any callback.
                // Examples are module byte 07 in 8069-style requests, answered 8001 or 810100.
                Assert.Equal(call == null ? new string[0] : new[] { port + " " + call }, server.Calls.Where(c => c.StartsWith(port + " ")));
            }
            Assert.True(server.App.Connected);
        }
    }

    [Collection("FixedPorts")]
    public class APPInterfaceConnectionTests
    {
        [Fact]
        public void Client_mode_answers_the_remote_server_and_Close_drops_the_connection()
        {
            // The test plays the remote server on port 2018 and accepts the connection that
            // ConnectToServer makes.
            var remote = new TcpListener(IPAddress.Loopback, 2018);
            remote.Start();
            var app = new MyApp_Interface();
            app.CallBack_Get_Group += p => app.Respond_Get_Group(p, MyApp_Interface.GroupEnum.Mid_Power_中功率);
            try
            {
                Assert.Null(app.ConnectToServer("127.0.0.1"));
                Assert.True(app.Connected);
                using TcpClient peer = remote.AcceptTcpClient();
                // Mid power is answered with group byte 00, where the fixture's high power gives
                // 01.
                Assert.Equal(new byte[] { 0x01, 0x00 }, AppPeer.Ask(peer, 0x01));
                app.Close();
                // Read returns 0 when the other side has closed the connection in an orderly way.
                Assert.Equal(0, peer.GetStream().Read(new byte[1]));
            }
            finally
            {
                app.Close();
                remote.Stop();
            }
        }

        [Fact]
        public void Remote_app_that_hangs_up_is_dropped()
        {
            var app = new MyApp_Interface();
            var removed = new List<string>();
            app.CallBack_Remove_Socket += p => { lock (removed) removed.Add(p); };
            app.CallBack_Get_Group += p => app.Respond_Get_Group(p, MyApp_Interface.GroupEnum.Mid_Power_中功率);
            app.Start_TCP_Server(AppPeer.Loopback);
            try
            {
                var peer = new TcpClient("127.0.0.1", 2018);
                string port = "127.0.0.1:" + ((IPEndPoint)peer.Client.LocalEndPoint).Port;
                Assert.Equal(new byte[] { 0x01, 0x00 }, AppPeer.Ask(peer, 0x01));
                peer.Close();
                // The hang-up is noticed on another thread, so the test waits until
                // CallBack_Remove_Socket reports this client's endpoint.
                Assert.True(DradaVanTests.WaitFor(() => { lock (removed) return removed.Contains(port); }));
            }
            finally
            {
                app.Close();
            }
        }

        [Fact]
        public void Close_with_a_client_connected_stops_the_server()
        {
            var app = new MyApp_Interface();
            app.CallBack_Clear_SD += p => app.Respond_Set_Clear_SD(p, false);
            app.Start_TCP_Server(AppPeer.Loopback);
            using (var peer = new TcpClient("127.0.0.1", 2018))
            {
                Assert.Equal(new byte[] { 0xFE, 0x00 }, AppPeer.Ask(peer, 0xFE));
                app.Close();
                Assert.Equal(0, peer.GetStream().Read(new byte[1]));
            }
            // After Close nothing listens on 2018, so the connection is refused.
            Assert.Throws<SocketException>(() => new TcpClient("127.0.0.1", 2018));
        }
    }
}
