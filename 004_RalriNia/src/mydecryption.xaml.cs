/*
 * A WPF control that sends a typed password to a connected laser to remove its manufacturer or
 * agent encryption, and then reports whether that worked. A click checks the connection and reads
 * the manufacturer and agent valid-password counts. It stops with a message if both counts are
 * zero or the box is empty; otherwise it starts a background worker. The worker writes the
 * password as both the manufacturer and the agent decode password, rereads the time-limit rows,
 * and polls the counts again. It compares them with the counts saved before the write to choose a
 * result text. Progress 0 locks the input, progress 50 logs and shows the result, and completion
 * unlocks the input.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Media;
using System.Threading;
using DradaVan;
using System.Windows.Input;

namespace RalriNia
{
    using DradaVan = global::DradaVan.DradaVan;
    public partial class MyDecryption : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Set only by Init; while it is null, a click on the decrypt button does nothing.
        /// </summary>
        private DradaVan FiberLaser = null;
        /// <summary>
        /// Created once in the constructor and reused for every decryption run.
        /// </summary>
        private BackgroundWorker BackgroundWorkerUpdate = null;

        /// <summary>
        /// Callers receive a module, a log type, a localized "Decrypt" key and a value; the
        /// password itself is only ever passed as asterisks.
        /// </summary>
        public delegate void dLog(DradaVan.ModuleEnum mod, ExcelClass.logType type, string key, string value);
        public event dLog log_CallBack;

        /// <summary>
        /// Black border at rest; cyan while the pointer is over the button or after the mouse is
        /// released on it.
        /// </summary>
        private readonly SolidColorBrush color_Normal = new SolidColorBrush(Color.FromArgb(255, 0, 0, 0));
        private readonly SolidColorBrush color_Enter = new SolidColorBrush(Color.FromArgb(255, 0, 255, 255));
        /// <summary>
        /// Counts saved just before the worker starts; the worker compares fresh counts against
        /// these to tell permanent from section decryption.
        /// </summary>
        private int? count_Agent_old = 0;
        private int? count_Manf_old = 0;        
        /// <summary>
        /// True from the start of DoWork until the result box has been shown, or until DoWork
        /// catches an exception.
        /// </summary>
        public bool isDecoding = false;        

        public MyDecryption()
        {
            InitializeComponent();

            // Must run before any click, because the click handler only starts the worker when it
            // exists.
            InitializeBackgoundWorker();

            // 语言判断
            if (MainWindow.isEnglish)
            {
                tip.Content = "Password";
                label_Decrypt.Content = "Apply";
            }
            else
            {
               
            }
        }

        /// <summary>
        /// Gives the control its device; without this call the button stays inert.
        /// </summary>
        public void Init(DradaVan fiberLaser)
        {
            FiberLaser = fiberLaser;            
        }

        private void image_COM_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            border1.BorderBrush = color_Enter;
        }

        private void image_COM_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            border1.BorderBrush = color_Normal;
        }

        // "解密"按键
        private void image_COM_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // The press resets the hover color; mouse up turns it cyan again.
            border1.BorderBrush = color_Normal;

            if (FiberLaser == null)
                return;

            if (!FiberLaser.Connected)
            {
                if (MainWindow.isEnglish)
                {
                    MessageBox.Show("Serial connection abnormal, unable to complete the decryption operation!");
                }
                else
                {
                    MessageBox.Show("串口连接异常，无法完成解密操作！");
                }
                return;
            }

            // If either read returns null, the whole block is skipped and no message is shown.
            count_Agent_old = FiberLaser.Valid_Pwd_Count_Agent();
            count_Manf_old = FiberLaser.Valid_Pwd_Count_Manf();
            if (count_Agent_old != null && count_Manf_old != null)
            {
                // Both counts at zero means no password is active, so nothing is sent; for
                // example, counts 0 and 1 still go on to decryption.
                if (count_Agent_old == 0 && count_Manf_old == 0)
                {
                    if (MainWindow.isEnglish)
                    {
                        MessageBox.Show("The laser is not encrypted, no decryption operation is required!");
                    }
                    else
                    {
                        MessageBox.Show("激光器没有被加密，无需进行解密操作！");
                    }
                    return;
                }

                // An empty box is rejected before any device write is made.
                if (passwordBox1.Password.Length == 0)
                {
                    if (MainWindow.isEnglish)
                    {
                        MessageBox.Show("Please input a password!");
                    }
                    else
                    {
                        MessageBox.Show("请输入密码！");
                    }
                    return;
                }

                // 异步进行                    
                if (BackgroundWorkerUpdate != null)
                {
                    // A click while a run is in progress is ignored rather than queued.
                    if (!BackgroundWorkerUpdate.IsBusy)
                        BackgroundWorkerUpdate.RunWorkerAsync();
                }
            }               
        }

        private void image_COM_OK_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            border1.BorderBrush = color_Enter;
        }

       

        #region 密码框中文本改变
        /// <summary>
        /// The tip label serves as a placeholder that is visible only while the box is empty.
        /// </summary>
        private void passwordBox1_PasswordChanged(object sender, RoutedEventArgs e)
        {
            if (passwordBox1.Password.Length == 0)
            {
                tip.Visibility = Visibility.Visible;
            }
            else
            {
                tip.Visibility = Visibility.Hidden;
            }
        }
        #endregion


        #region 初始化后台
        // 初始化后台
        private void InitializeBackgoundWorker()
        {
            BackgroundWorkerUpdate = new BackgroundWorker();
            // Required because DoWork drives the UI state through ReportProgress.
            BackgroundWorkerUpdate.WorkerReportsProgress = true;
            BackgroundWorkerUpdate.WorkerSupportsCancellation = true;
            BackgroundWorkerUpdate.DoWork += new DoWorkEventHandler(BackgroundWorkerUpdate_DoWork);
            BackgroundWorkerUpdate.RunWorkerCompleted += new RunWorkerCompletedEventHandler(BackgroundWorkerUpdate_RunWorkerCompleted);
            BackgroundWorkerUpdate.ProgressChanged += new ProgressChangedEventHandler(BackgroundWorkerUpdate_ProgressChanged);
        }

        /// <summary>
        /// Runs off the UI thread, so every access to controls goes through the Dispatcher.
        /// </summary>
        private void BackgroundWorkerUpdate_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Reported first so the input is locked before anything is sent to the device.
                BackgroundWorkerUpdate.ReportProgress(0);
                isDecoding = true;

                // High-power lasers are addressed at the main control board; all others as ALL.
                DradaVan.ModuleEnum mod = DradaVan.ModuleEnum.ALL;                
                // High-power lasers are addressed at the main control board; all others as ALL.
                if (FiberLaser.myGroup == DradaVan.GroupEnum.High_Power_高功率)
                {
                    mod = DradaVan.ModuleEnum.MainCtrlBoard;
                }

                string resultstr = null;
                // The password is read synchronously, before the next Invoke clears the box; in
                // the reverse order, an empty string would be sent.
                string password_String = (string)this.Dispatcher.Invoke(new Func<string>(() => passwordBox1.Password));
                this.Dispatcher.Invoke(new Action(
                delegate
                {
                    this.Cursor = Cursors.Wait;                      

                        // log
                    if (log_CallBack != null)
                    {
                        string value = "解密";
                        if (MainWindow.isEnglish)
                        {
                            value = "Decrypt";
                        }

                        // Only asterisks are logged, so the password never reaches the log.
                        log_CallBack(mod, ExcelClass.logType.Setting, value, "******");
                    }

                    passwordBox1.Clear();
                }));
                // The same password is tried as the manufacturer and then as the agent decode
                // password, with 800 ms pauses so the device can process each write.
                FiberLaser.Write_Manufacturer_Decode_Password(mod, password_String);
                Thread.Sleep(800);
                FiberLaser.Write_Agent_Decode_Password(mod, password_String);
                Thread.Sleep(800);

                // 清除读取缓冲
                FiberLaser.ClearMonthsBuf();

                // Three full passes over the twelve time-limit rows refresh the device data before
                // the counts are checked.
                for (int i = 1; i <= 3; i++)
                {
                    Read_TimeLimit();
                }

                Thread.Sleep(1200);
                // Up to five polls. The loop only moves on when the connection is down or a count
                // is null; every other branch breaks, so after five failed polls the result is the
                // connection-failure text.
                for (int n = 1; n <= 5; n++)
                {
                    int? count_Agent = FiberLaser.Valid_Pwd_Count_Agent();
                    int? count_Manf = FiberLaser.Valid_Pwd_Count_Manf();
                    if (!FiberLaser.Connected)
                    {
                        resultstr = "连接故障!";
                        if (MainWindow.isEnglish)
                        {
                            resultstr = "Connection failure!";
                        }
                    }
                    else if (count_Agent == null || count_Manf == null)
                    {
                        resultstr = "连接故障!";
                        if (MainWindow.isEnglish)
                        {
                            resultstr = "Connection failure!";
                        }
                    }
                    else
                    { 
                        // 说明 原本带密码，解密后清除了密码
                        if(count_Manf_old > 0 && count_Manf == 0)
                        {
                            // Example: manufacturer count old 2, now 0. Manufacturer is checked
                            // before agent, so when both are cleared the manufacturer message is
                            // shown.
                            resultstr = "永久解密成功（厂家）!";
                            if(MainWindow.isEnglish)
                            {
                                resultstr = "Permanent decryption success（Manufacturer）!";
                            }
                            break;
                        }

                        // 说明 原本带密码，解密后清除了密码
                        if (count_Agent_old > 0 && count_Agent == 0)
                        {
                            resultstr = "永久解密成功（代理商）!";
                            if (MainWindow.isEnglish)
                            {
                                resultstr = "Permanent decryption success（Agent）!";
                            }
                            break;
                        }

                        // 说明 次数变小了 时间限制解密
                        if (count_Manf_old > count_Manf)
                        {
                            // Example: manufacturer count old 3, now 2; one limit was removed but
                            // others remain, so this is a section decryption.
                            resultstr = "分段解密成功（厂家）!";
                            if (MainWindow.isEnglish)
                            {
                                resultstr = "Section decryption success!（Manufacturer）!";
                            }
                            break;
                        }

                        if (count_Agent_old > count_Agent)
                        {
                            resultstr = "分段解密成功（代理商）!";
                            if (MainWindow.isEnglish)
                            {
                                resultstr = "Section decryption success!（Agent）!";
                            }
                            break;
                        }

                        // Counts unchanged or higher mean the password matched nothing; this
                        // breaks at once without retrying.
                        resultstr = "解密失败！";
                        if (MainWindow.isEnglish)
                        {
                            resultstr = "Decryption failed!";
                        }

                        break;
                    }

                    // Refreshes the rows and waits 500 ms before the next poll after a connection
                    // problem.
                    Read_TimeLimit();
                    Thread.Sleep(500);
                }

                // If an exception is caught below, this report is never sent: no result is shown
                // and isDecoding is reset in the catch.
                BackgroundWorkerUpdate.ReportProgress(50, resultstr);
            }
            catch (Exception e2)
            {
                // 可能没有建立连接
                isDecoding = false;
            }
        }


        /// <summary>
        /// Reads rows 1 to 6 of the manufacturer and the agent time limits on the same module as
        /// the decode writes. Errors are swallowed, so a failed read does not stop the caller's
        /// loop.
        /// </summary>
        private void Read_TimeLimit()
        {
            try
            {
                if (FiberLaser != null)
                {
                    DradaVan.ModuleEnum mod = DradaVan.ModuleEnum.ALL;
                    if (FiberLaser.myGroup == DradaVan.GroupEnum.High_Power_高功率)
                    {
                        mod = DradaVan.ModuleEnum.MainCtrlBoard;
                    }

                    FiberLaser.Read_Manufacturer_TimeLimit(mod, DradaVan.LimitRowEnum.Row_1);
                    FiberLaser.Read_Manufacturer_TimeLimit(mod, DradaVan.LimitRowEnum.Row_2);
                    FiberLaser.Read_Manufacturer_TimeLimit(mod, DradaVan.LimitRowEnum.Row_3);
                    FiberLaser.Read_Manufacturer_TimeLimit(mod, DradaVan.LimitRowEnum.Row_4);
                    FiberLaser.Read_Manufacturer_TimeLimit(mod, DradaVan.LimitRowEnum.Row_5);
                    FiberLaser.Read_Manufacturer_TimeLimit(mod, DradaVan.LimitRowEnum.Row_6);

                    FiberLaser.Read_Agent_TimeLimit(mod, DradaVan.LimitRowEnum.Row_1);
                    FiberLaser.Read_Agent_TimeLimit(mod, DradaVan.LimitRowEnum.Row_2);
                    FiberLaser.Read_Agent_TimeLimit(mod, DradaVan.LimitRowEnum.Row_3);
                    FiberLaser.Read_Agent_TimeLimit(mod, DradaVan.LimitRowEnum.Row_4);
                    FiberLaser.Read_Agent_TimeLimit(mod, DradaVan.LimitRowEnum.Row_5);
                    FiberLaser.Read_Agent_TimeLimit(mod, DradaVan.LimitRowEnum.Row_6);
                }
            }
            catch (Exception e2)
            {
                // 可能没有建立连接

            }

        }

        /// <summary>
        /// Runs on the UI thread; 0 and 50 are used as plain state codes, not as percentages.
        /// </summary>
        private void BackgroundWorkerUpdate_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.ProgressPercentage == 0)
            {
                btn_OK.IsEnabled = false;
                label_Decrypt.IsEnabled = false;
                passwordBox1.IsEnabled = false;
                
            }
            else if (e.ProgressPercentage == 50)
            {
                // This holds the text set by the polling loop; it is still null if the loop ended
                // without setting one.
                string resultstr = (string)e.UserState;

                if (log_CallBack != null)
                {
                    DradaVan.ModuleEnum mod = DradaVan.ModuleEnum.ALL;
                    if (FiberLaser.myGroup == DradaVan.GroupEnum.High_Power_高功率)
                    {
                        mod = DradaVan.ModuleEnum.MainCtrlBoard;
                    }

                    string value = "解密";
                    if (MainWindow.isEnglish)
                    {
                        value = "Decrypt";
                    }

                    // Logged as state feedback, separate from the Setting entry written when the
                    // password was sent.
                    log_CallBack(mod, ExcelClass.logType.State_Feedback, value, resultstr);
                }

                Thread.Sleep(100);
                // The box blocks this handler, so isDecoding stays true until the user closes it.
                MessageBox.Show(resultstr);
                
                isDecoding = false;
            }
        }

        /// <summary>
        /// Runs whether DoWork finished normally or through its catch, so the controls and cursor
        /// are restored in both cases.
        /// </summary>
        private void BackgroundWorkerUpdate_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            btn_OK.IsEnabled = true;
            label_Decrypt.IsEnabled = true;
            passwordBox1.IsEnabled = true;
            this.Cursor = Cursors.Arrow;
        }


        #endregion
    }
}
