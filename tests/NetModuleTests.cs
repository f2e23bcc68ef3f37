using RalriNia.MyClass;
using Stubs;
using Xunit;

namespace Tests
{
    [Collection("FixedPorts")]
    public class NetModuleTests
    {
        /// <summary>A module stand-in on a free port and the search pointed at it.</summary>
        static (NetModuleStub, Config_Net_Module) Module(string id, string name)
        {
            var dev = new NetModuleStub(id, name, "127.0.0.1");
            dev.Start(0);
            Config_Net_Module.LocalPort = 0;
            Config_Net_Module.DevicePort = dev.Port;
            Config_Net_Module.SearchAddress = System.Net.IPAddress.Loopback;
            return (dev, new Config_Net_Module());
        }

        /// <summary>Login by a found network module (IP1), as MainWindow does it: search, Config
        /// gives the module's address, the laser is reached there (TCP 4196) and answers TestConnect;
        /// after a disconnect (Stop) the module still selected is configured again.</summary>
        [Fact]
        public void Search_finds_the_module_and_the_laser_is_reached_at_the_address_Config_hands_back()
        {
            var stub = new LaserStub();
            stub.StartTcp();
            var laser = new global::DradaVan.DradaVan();
            var (dev, net) = Module("ZLAN-7", "Laser7");
            var found = new System.Collections.Concurrent.BlockingCollection<string>();
            net.CallBack_ZLAN_ID += (id, name) => found.Add(id + "/" + name);
            try
            {
                net.Start();
                string ip;
                Assert.Null(net.Config("ZLAN-7", out ip));   // not found yet
                net.Search_Dev();
                Assert.True(found.TryTake(out string got, 2000));
                Assert.Equal("ZLAN-7/Laser7", got);
                Assert.True(net.Config("ZLAN-7", out ip));
                Assert.Equal("127.0.0.1", ip);
                Assert.Null(laser.ConnectToServer(ip));
                laser.TestConnect();
                Assert.True(DradaVanTests.WaitFor(() => laser.Connected));
                net.ChangeName("ZLAN-7", "Bench");
                net.Search_Dev();
                Assert.True(found.TryTake(out got, 2000));
                Assert.Equal("ZLAN-7/Bench", got);
                net.Stop();
                Assert.True(net.Config("ZLAN-7", out ip));
                Assert.Equal("127.0.0.1", ip);
            }
            finally
            {
                net.Stop();
                dev.Stop();
                laser.Close();
                stub.Stop();
            }
        }

        /// <summary>The aging windows add a laser row from inside CallBack_ZLAN_ID and ask Config
        /// for the module's address there.</summary>
        [Fact]
        public void Config_called_in_the_found_callback_gets_the_address()
        {
            var (dev, net) = Module("ZLAN-8", "Age8");
            var got = new System.Collections.Concurrent.BlockingCollection<string>();
            net.CallBack_ZLAN_ID += (id, name) =>
            {
                string ip;
                got.Add(net.Config(id, out ip) == true ? ip : "no answer");
            };
            try
            {
                net.Start();
                net.Search_Dev();
                Assert.True(got.TryTake(out string ip, 3000));
                Assert.Equal("127.0.0.1", ip);
            }
            finally
            {
                net.Stop();
                dev.Stop();
            }
        }
    }
}
