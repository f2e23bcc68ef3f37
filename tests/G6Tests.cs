/*
 * Tests that drive gCommunication's TFTP log read and its TCP connect against a G6Stub, which
 * serves files put in a fresh temporary directory. Each test gets its own stub, communication
 * object and MainWindow.gMain. The mUpdateLog handler, wired once in the constructor, completes
 * whatever TaskCompletionSource is in done when a transfer ends. Read replaces done before each
 * transfer, and Dispose closes TFTP before stopping the stub and deleting the directory.
 */
using System.Net;
using System.Net.Sockets;
using G6SeriesInfoReader;
using Stubs;
using Xunit;

namespace Tests
{
    // TFTP reads through gCommunication as MainWindow.ReadLog does them, against the G6 stand-in.
    public class G6Tests : IDisposable
    {
        readonly string dir = Directory.CreateTempSubdirectory().FullName;
        readonly G6Stub stub = new G6Stub();
        readonly gCommunication g = new gCommunication();
        /// <summary>
        /// Replaced per read; the handler reads this field when the event fires, and TrySetResult
        /// ignores any later event for a source that has already completed.
        /// </summary>
        TaskCompletionSource<(List<byte[]> blocks, bool ok)> done;

        public G6Tests()
        {
            stub.Start(0, 0, dir, true);
            // Set because the tests check progress and logger lines on this window.
            MainWindow.gMain = new MainWindow();
            g.mUpdateLog += (time, byDataT, bEnableFile) => done.TrySetResult((byDataT.ToList(), bEnableFile));
        }

        public void Dispose()
        {
            g.closeTFTP();
            stub.Stop();
            Directory.Delete(dir, true);
        }

        (List<byte[]> blocks, bool ok) Read(string name)
        {
            // Continuations run asynchronously, so they stay off the thread that raises
            // mUpdateLog.
            done = new TaskCompletionSource<(List<byte[]>, bool)>(TaskCreationOptions.RunContinuationsAsynchronously);
            DataValue.Clear();
            // Releases any socket left by an earlier read before connecting again.
            g.closeTFTP();
            Assert.True(g.ConTFTP("127.0.0.1", stub.UdpPort));
            g.readFlashType = DataPra.ReadFlashType.LogFile;
            g.CurDateTime = DateTime.Now;
            g.bStartSendRead = true;
            g.SendTFTP(name);
            // Bounds the wait at 5 seconds, so a lost finish event fails the test instead of
            // hanging it.
            Assert.True(done.Task.Wait(5000), "no file-finished event");
            return done.Task.Result;
        }

        [Fact]
        public void Multi_block_file_is_collected_in_order_and_ends_on_the_short_block()
        {
            // 1300 = 512 + 512 + 276; i % 251 keeps the bytes at block starts different, so
            // misordered blocks would change the joined content.
            byte[] file = Enumerable.Range(0, 1300).Select(i => (byte)(i % 251)).ToArray();
            File.WriteAllBytes(Path.Combine(dir, "LogFile"), file);

            var (blocks, ok) = Read("LogFile");

            Assert.True(ok);
            Assert.Equal(new[] { 512, 512, 276 }, blocks.Select(b => b.Length));
            Assert.Equal(file, blocks.SelectMany(b => b));
            Assert.Equal(3, g.nMaxPack);
            Assert.Equal((3, 3), MainWindow.gMain.m_selectLog.progress.Last());
        }

        [Fact]
        public void Unknown_file_ends_on_the_error_path_and_the_next_read_still_works()
        {
            // 1024 is an exact multiple of 512, so the transfer must end on a zero-length block,
            // as checked below.
            File.WriteAllBytes(Path.Combine(dir, "Low"), new byte[1024]);

            Assert.False(Read("NoSuchFile").ok);
            // The error path records no progress entry.
            Assert.Empty(MainWindow.gMain.m_selectLog.progress);

            // the receive loop of the first read returns to its blocking Receive, which closeTFTP ends
            Thread.Sleep(100);
            var (blocks, ok) = Read("Low");
            Assert.True(ok);
            Assert.Equal(new[] { 512, 512, 0 }, blocks.Select(b => b.Length));
        }

        [Fact]
        public void Read_in_COM_mode_fails_at_the_TFTP_connect()
        {
            // ReadLog hands the COM name to ConTFTP; its false makes the window say so
            Assert.False(g.ConTFTP("COM3"));
            Assert.Single(MainWindow.gMain.logger.lines);
        }

        [Fact]
        public void Connect_by_IP_then_send_and_a_closed_port_gives_error_text()
        {
            var sent = new List<byte[]>();
            g.CallBack_Send += (time, data) => sent.Add(data);

            // ConnectToServer returns null on success and error text on failure.
            Assert.Null(g.ConnectToServer(gCommunication.Mode.IP, "127.0.0.1", stub.TcpPort.ToString()));
            g.Send(new byte[] { 1, 2, 3 });
            Assert.Equal(new byte[] { 1, 2, 3 }, Assert.Single(sent));

            // Binding to port 0 takes a free port, and stopping the listener leaves nothing
            // listening there, so the next connect is refused.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            string port = ((IPEndPoint)l.LocalEndpoint).Port.ToString();
            l.Stop();
            Assert.NotNull(g.ConnectToServer(gCommunication.Mode.IP, "127.0.0.1", port));
        }
    }
}
