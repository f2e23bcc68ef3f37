// G6SeriesInfoReader is a WPF program; its gCommunication, DataValue, DataPra, SocketClass and
// SerialClass are compiled into the tests by link (Tests.csproj). What those files name from WPF
// (the System.Windows.Controls using, MessageBox) and from the program's MainWindow (gMain.logger,
// gMain.m_selectLog.UpdateTFTPReadPro) is given here, recording what it is handed.
namespace System.Windows.Controls
{
}

namespace System.Windows
{
    static class MessageBox
    {
        public static List<string> shown = new List<string>();
        public static void Show(string text) => shown.Add(text);
    }
}

namespace G6SeriesInfoReader
{
    class MainWindow
    {
        public static MainWindow gMain;
        public Log logger = new Log();
        public Log m_selectLog = new Log();

        public class Log
        {
            public List<string> lines = new List<string>();
            public List<(int, int)> progress = new List<(int, int)>();
            public void Info(string text) { lock (lines) lines.Add(text); }
            public void UpdateTFTPReadPro(int count, int max) { lock (progress) progress.Add((count, max)); }
        }
    }
}
