/*
 * Registers the code-page encodings before the normal startup, and offers a DoEvents helper for
 * code that runs on the UI thread.
 */
using System.Text;
using System.Windows;
using System.Windows.Threading;

namespace SD_Card_Reader
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            //日志按GB2312解码，需要注册代码页
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            // Registration comes first, so anything created during startup can already get that
            // encoding.
            base.OnStartup(e);
        }

        //做事件，同MainWindow.DoEvent：处理一次消息队列
        public static void DoEvents()
        {
            // PushFrame runs the message loop until the queued Background-priority operation ends
            // the frame. Higher-priority work, such as input and rendering, is processed before
            // it.
            DispatcherFrame frame = new DispatcherFrame();
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background,
                new DispatcherOperationCallback(f => { ((DispatcherFrame)f).Continue = false; return null; }), frame);
            Dispatcher.PushFrame(frame);
        }
    }
}
