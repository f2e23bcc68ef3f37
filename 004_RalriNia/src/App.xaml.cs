/*
 * Customises application startup. It registers code-page encodings, then installs a handler that
 * shows (in debug mode) and logs every unhandled dispatcher exception and marks it handled so the
 * app keeps running. When the -age argument is present, it runs the same time check as the login
 * window and opens the aging tool in place of the normal startup window.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Threading;

namespace RalriNia
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            // GB2312 (settings export) comes from the code-page provider on .NET
            System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
            // The handler is attached before the -age branch, so exceptions raised in the aging
            // tool are also caught and logged.
            this.DispatcherUnhandledException += App_DispatcherUnhandledException;
            // 启动参数 -age：打开老化工具（Window_AgeType，关闭即退出）而不是登录窗口
            if (Array.Exists(e.Args, arg => string.Equals(arg, "-age", StringComparison.OrdinalIgnoreCase)))
            {
                // Clearing StartupUri stops the window configured in markup from opening alongside
                // the aging tool.
                this.StartupUri = null;
                // 与登录窗口相同的启动检查，时间异常时提示并退出
                if (!RalriNia.MainWindow.StartTimeNormal(new MyClass.MyConfig()))
                {
                    // The process ends at once with the current exit code, so no window is ever
                    // shown.
                    Environment.Exit(Environment.ExitCode);
                }
                new MultiAge.Window_AgeType().Show();
            }
        }

        /// <summary>
        /// Anything thrown while showing or logging the error is swallowed. Because Handled is set
        /// in finally, no unhandled dispatcher exception ends the application.
        /// </summary>
        private void App_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            try
            {
                if (RalriNia.MainWindow.isDebug)
                {
                    System.Windows.MessageBox.Show("出现未知异常:\n" + e.Exception.Message);
                }
                // Each log line is a timestamp, a tab, then only the exception message, with no
                // type or stack trace.
                SaveErrorInfo(System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "\t" + e.Exception.Message);
            }
            catch
            {

            }
            finally
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Appends to error.log under C:\Teldedor\G3-Series, creating each folder first. The file is
        /// kept read-only between writes, so the attribute is cleared before opening for append and
        /// set again afterwards.
        /// </summary>
        private void SaveErrorInfo(string msg)
        {
            string dirPath = @"C://Teldedor";
            if (!Directory.Exists(dirPath))
            {
                Directory.CreateDirectory(dirPath);
            }
            dirPath = dirPath + "//G3-Series";
            if (!Directory.Exists(dirPath))
            {
                Directory.CreateDirectory(dirPath);
            }

            string fileName = dirPath + @"//error.log";
            if (File.Exists(fileName))
            {
                File.SetAttributes(fileName, FileAttributes.Normal);
            }
            // Opening with append set to true creates error.log on first use and adds to the end
            // afterwards.
            StreamWriter sw = new StreamWriter(fileName, true);
            sw.WriteLine(msg);
            sw.Close();
            File.SetAttributes(fileName, FileAttributes.ReadOnly);
        }
    }
}
