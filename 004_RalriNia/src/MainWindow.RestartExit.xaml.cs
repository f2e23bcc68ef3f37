/*
 * Connection teardown, restart and exit for the main window, built around one Stop routine. Stop
 * halts polling and timers, unbinds the device object and every panel of the running window, then
 * closes the serial or TCP link. Disconnect, exit and the restart variants first try to disable
 * the laser's modules while the link is still open, then call Stop. After that they either return
 * to the connection screen or end the process, some starting a new instance first. Modal exit and
 * detection dialogs stop fast polling while shown; cancelling either restarts it through
 * window_close_Cancel_CallBack.
 */
using DradaVan;
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using static DradaVan.DradaVan;

namespace RalriNia
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        private void menu_Disconnect_Click(object sender, RoutedEventArgs e)
        {
            // The link is torn down before the UI changes, so no polling or read thread touches
            // FiberLaser after it is set to null.
            Stop();
            try
            {
                win_Running.Hide();

                FiberLaser = null;

                // The title text, COM controls and main window are updated through the Dispatcher.
                // The title reads "connection broken" in Chinese or English depending on
                // isEnglish.
                this.Dispatcher.Invoke(new Action(delegate {

                    if (!isEnglish)
                    {
                        label_Title.Content = "链接已断开";
                    }
                    else
                    {
                        label_Title.Content = "The connection was broken.";
                    }



                    COM_Control_Enable(true);

                    Show();
                }));

            }
            catch (Exception e1)
            {
                // Any failure while hiding the running window or updating the UI is shown to the
                // user rather than rethrown.
                MessageBox.Show(e1.Message);
            }
        }

        private void Detection_CallBack()
        {
            // Fast polling is paused while the modal tip is open; its Cancel handler restarts the
            // timer.
            timer_Fast.Stop();

            // The tip window is created once and reused, so its two handlers are attached only on
            // the first call.
            if (window_outerLine == null)
            {
                window_outerLine = new Window_OuterLine_Tip();
                window_outerLine.Cancel_CallBack += new Window_OuterLine_Tip.dCancel(window_close_Cancel_CallBack);
                window_outerLine.Start_CallBack += new Window_OuterLine_Tip.dAck(window_outerLine_Start_CallBack);
            }

            window_outerLine.ShowDialog();
        }

        /// <summary>
        /// In TCP server mode, closing the running window only detaches the selected client and
        /// hides it; otherwise (and on the login window) fast polling stops and the exit dialog is
        /// shown. Cancelling the dialog restarts polling.
        /// </summary>
        private void mySystemBtn_Close_Close_CallBack()
        {
            if (isTCP_Server && win_Running != null)
            {
                win_Running.Hide();
                FiberLaser.SelectedUser = null;
                tcpList.listBox_Users.SelectedIndex = -1;
            }
            else
            {
                timer_Fast.Stop();

                if (window_Exit == null)
                {
                    window_Exit = new Window_Exit();
                    window_Exit.Cancel_CallBack += new Window_Exit.dAck(window_close_Cancel_CallBack);
                    window_Exit.Exit += new Window_Exit.dExit(window_close_Exit);
                }
                // Set on every show because the reused dialog may have been built under a
                // different language setting.
                window_Exit.EnglishVer = isEnglish;
                window_Exit.ShowDialog();
            }
        }
        private void tcpList_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Closing the TCP client list ends the whole process. Environment.Exit runs inside
            // window_close_Exit, so the cancel flag in e is never used.
            window_close_Exit();



        }
        private void MySetting1_Restart1()
        {
            // Stop releases the serial port or socket before the new instance starts and tries to
            // open it.
            Stop();

            //重启程序，关闭当前程序
            string exeDirectory = System.IO.Directory.GetCurrentDirectory();

            // The new instance is started from a fixed executable name in the current working
            // directory, not the directory of the running program.
            System.Diagnostics.Process.Start(exeDirectory + "\\G3_Series.exe");

            try
            {
                Environment.Exit(Environment.ExitCode);
            }
            catch (Exception e1)
            {
                MessageBox.Show(e1.Message);
            }
            finally
            {
                // Reached only if the first Exit returns or throws; it waits 100 ms and exits
                // again.
                Thread.Sleep(100);
                Environment.Exit(Environment.ExitCode);
            }
        }
        /// <summary>
        /// Restart: modules are disabled while the link is still open, the link is torn down, then
        /// a new instance of this program is started and this one shuts down.
        /// </summary>
        private void MySetting1_Restart()
        {
            try
            {
                // The disable command differs by power group: the high-power group targets only
                // the main control board, the mid-power group all modules. Other groups send
                // nothing.
                if (FiberLaser != null)
                {
                    if (FiberLaser.myGroup == GroupEnum.High_Power_高功率)
                    {
                        FiberLaser.Write_Disable_BaseInfo_MB(ModuleEnum.MainCtrlBoard);
                    }
                    else if (FiberLaser.myGroup == GroupEnum.Mid_Power_中功率)
                    {
                        FiberLaser.Write_Disable_BaseInfo(ModuleEnum.ALL);
                    }
                }
            }
            catch
            {

            }
            Stop();

            //重启程序，关闭当前程序
            System.Diagnostics.Process.Start(Environment.ProcessPath);

            // Unlike Restart1, the new instance comes from the running executable's own path, and
            // the WPF application is shut down instead of calling Environment.Exit.
            Application.Current.Shutdown(0);
        }
        /// <summary>
        /// Despite the name, no new process starts here. The link and running window are closed and
        /// cleared, and the same main window returns to its connection state.
        /// </summary>
        private void MySetting1_Restart3()
        {
            try
            {
                if (FiberLaser != null)
                {
                    if (FiberLaser.myGroup == GroupEnum.High_Power_高功率)
                    {
                        FiberLaser.Write_Disable_BaseInfo_MB(ModuleEnum.MainCtrlBoard);
                    }
                    else if (FiberLaser.myGroup == GroupEnum.Mid_Power_中功率)
                    {
                        FiberLaser.Write_Disable_BaseInfo(ModuleEnum.ALL);
                    }
                }
            }
            catch
            {

            }
            Stop();


            try
            {
                if (win_Running != null)
                {
                    win_Running.Close();
                    // The references are cleared so later null checks, such as in Stop or the
                    // close callback, treat the program as disconnected.
                    win_Running = null;
                }
                if (FiberLaser != null)
                {
                    FiberLaser.Close();
                    FiberLaser = null;
                }

            }
            catch (Exception)
            {

            }

            // Language is re-applied before the window becomes visible again, so its texts match
            // the current setting.
            UpdateLanguage();

            COM_Control_Enable(true);

            this.Visibility = Visibility.Visible;



        }
        private void MySetting1_Restart_Inner1()
        {
            try
            {
                if (this.FiberLaser != null)
                {
                    if (this.FiberLaser.myGroup == GroupEnum.High_Power_高功率)
                    {
                        FiberLaser.Write_Disable_BaseInfo_MB(ModuleEnum.MainCtrlBoard);
                    }
                    else if (this.FiberLaser.myGroup == GroupEnum.Mid_Power_中功率)
                    {
                        FiberLaser.Write_Disable_BaseInfo(ModuleEnum.ALL);
                    }
                }
            }
            catch
            {

            }

            // Only manufacturer users save sampled monitor data. Here the mid-power save runs
            // without the IsFPGA check used in MySetting1_Restart_Inner. Stop is not called in
            // this method.
            try
            {
                if (userType == UserType.Manufacturer)
                {
                    // If FiberLaser is null this throws; the empty catch skips the data save and
                    // the restart continues.
                    if (this.FiberLaser.myGroup == GroupEnum.Mid_Power_中功率)
                    {
                        win_Running.myMonitor1.Save_Sampled_Data_MFSC_FPGA();
                    }
                    else if (this.FiberLaser.myGroup == GroupEnum.High_Power_高功率)
                    {
                        win_Running.myMonitor1.Save_Sampled_Data_MFMC();
                    }
                }
            }
            catch
            {

            }

            //重启程序，关闭当前程序
            string exeDirectory = System.IO.Directory.GetCurrentDirectory();


            System.Diagnostics.Process.Start(exeDirectory + "\\G3_Series.exe");

            Environment.Exit(Environment.ExitCode); //正常退出

        }
        /// <summary>
        /// Disables modules and saves manufacturer data like Restart_Inner1, but ends the process
        /// without starting a new one.
        /// </summary>
        private void MySetting1_Restart_Inner()
        {
            try
            {
                if (FiberLaser != null)
                {
                    if (FiberLaser.myGroup == GroupEnum.High_Power_高功率)
                    {
                        FiberLaser.Write_Disable_BaseInfo_MB(ModuleEnum.MainCtrlBoard);
                    }
                    else if (FiberLaser.myGroup == GroupEnum.Mid_Power_中功率)
                    {
                        FiberLaser.Write_Disable_BaseInfo(ModuleEnum.ALL);
                    }
                }
            }
            catch
            {

            }

            try
            {
                if (userType == UserType.Manufacturer)
                {
                    if (FiberLaser.myGroup == GroupEnum.Mid_Power_中功率)
                    {
                        // For the mid-power group, data is saved only when the selected module is
                        // an FPGA module.
                        if (FiberLaser.IsFPGA(FiberLaser.selectedMod))
                        {
                            win_Running.myMonitor1.Save_Sampled_Data_MFSC_FPGA();
                        }
                    }
                    else if (FiberLaser.myGroup == GroupEnum.High_Power_高功率)
                    {
                        win_Running.myMonitor1.Save_Sampled_Data_MFMC();
                    }
                }
            }
            catch
            {

            }

            Environment.Exit(Environment.ExitCode); //正常退出
        }



        /// <summary>
        /// Shared exit path for the exit dialog and the TCP list window: disable modules, run Stop,
        /// then end the process.
        /// </summary>
        private void window_close_Exit()
        {
            try
            {
                if (FiberLaser != null)
                {
                    if (FiberLaser.myGroup == GroupEnum.High_Power_高功率)
                    {
                        FiberLaser.Write_Disable_BaseInfo_MB(ModuleEnum.MainCtrlBoard);
                    }
                    else if (FiberLaser.myGroup == GroupEnum.Mid_Power_中功率)
                    {
                        FiberLaser.Write_Disable_BaseInfo(ModuleEnum.ALL);
                    }
                }
            }
            catch
            {

            }


            Stop();


            try
            {
                // If Exit throws, the message is shown and the finally block retries after 100 ms.
                Environment.Exit(Environment.ExitCode);
            }
            catch (Exception e1)
            {
                MessageBox.Show(e1.Message);
            }
            finally
            {
                Thread.Sleep(100);
                Environment.Exit(Environment.ExitCode);
            }

        }

        /// <summary>
        /// Used by every disconnect, restart and exit path. All errors are swallowed, so the
        /// callers can continue even with a half-closed link.
        /// </summary>
        private void Stop()
        {
            try
            {
                if (ReadInfoThread != null)
                {
                    // 读取线程在 ReadInfoEvent 上等待：清空引用后唤醒它，线程随即退出循环
                    ReadInfoThread = null;
                    ReadInfoEvent.Set();
                }

                // Both timers are stopped so no new poll starts while the device is being unbound.
                timer_Fail_Delay.Stop();
                timer_Fast.Stop();

                if (FiberLaser != null)
                {
                    // The device object is unbound first, then each panel of the running window,
                    // so no panel is left bound to a device that is already unbound.
                    FiberLaser.Unbind();

                    if (win_Running != null)
                    {
                        win_Running.myMonitor1.Unbind();
                        win_Running.myPublicPart1.Unbind();
                        win_Running.myPublicPart_DW1.Unbind();
                        win_Running.myDetection1.Unbind();
                        win_Running.myPowerTest1.Unbind();
                        win_Running.mySmart1.Unbind();
                        win_Running.mySmart_MB1.Unbind();
                        win_Running.mySetting1.Unbind();

                        // Sampled monitor data is saved only for manufacturer users, using the
                        // format of the device's power group.
                        if (userType == UserType.Manufacturer)
                        {
                            if (FiberLaser.myGroup == GroupEnum.Mid_Power_中功率)
                            {
                                win_Running.myMonitor1.Save_Sampled_Data_MFSC_FPGA();
                            }
                            else if (FiberLaser.myGroup == GroupEnum.High_Power_高功率)
                            {
                                win_Running.myMonitor1.Save_Sampled_Data_MFMC();
                            }
                        }
                    }

                    // 500 ms are given for reads already in progress to finish after unbinding.
                    System.Threading.Thread.Sleep(500);

                    if (FiberLaser.sp.IsOpen)
                    {
                        // Closing asks the receive side to stop; the loop then keeps the UI thread
                        // responsive through DoEvent until Listening turns false.
                        FiberLaser.Closing = true;
                        while (FiberLaser.Listening)
                        {
                            DoEvent();
                        }
                    }
                    else if (FiberLaser.IsTcpClient)
                    {
                        FiberLaser.Closing = true;
                        // For a TCP client the socket is stopped explicitly before waiting, as
                        // there is no open serial port to end the wait.
                        FiberLaser.Stop_Socket();

                        while (FiberLaser.Listening)
                        {
                            DoEvent();
                        }
                    }

                    // The serial port is closed in both cases, then 1 s is given before the caller
                    // reopens or exits.
                    FiberLaser.sp.Close();
                    System.Threading.Thread.Sleep(1000);
                }
            }
            catch (Exception)
            {
            }

            // Kept in its own try so net_Module is stopped even if the device teardown above
            // throws.
            try
            {
                net_Module.Stop();
            }
            catch
            {

            }
        }

        /// <summary>
        /// Runs a nested dispatcher loop until ExitFrame, queued at Background priority, runs. Work
        /// already queued at a higher priority is handled first, which lets the busy-wait loops in
        /// Stop keep the UI alive.
        /// </summary>
        public void DoEvent()
        {
            System.Windows.Threading.DispatcherFrame frame = new System.Windows.Threading.DispatcherFrame();
            System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(

            System.Windows.Threading.DispatcherPriority.Background,

            new System.Windows.Threading.DispatcherOperationCallback(ExitFrame), frame);

            // PushFrame throws InvalidOperationException when dispatcher processing is disabled or
            // shutting down; the wait is then skipped.
            try { System.Windows.Threading.Dispatcher.PushFrame(frame); }

            catch (InvalidOperationException) { }

        }
        public object ExitFrame(object f)
        {
            ((System.Windows.Threading.DispatcherFrame)f).Continue = false;

            return null;
        }

        private void window_close_Cancel_CallBack()
        {
            // Resumes the fast polling stopped when the exit or detection dialog was opened.
            timer_Fast.Start();
        }

        private void timer_Fail_Delay_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Stopped first so the timer fires once per failed attempt. This handler runs off the
            // UI thread, so the UI work below goes through the Dispatcher.
            timer_Fail_Delay.Stop();

            this.Dispatcher.Invoke(new Action(delegate
            {
                image_Failed.Visibility = Visibility.Hidden;
                COM_Control_Enable(true);
            }));
        }

        private void Read_TimeLimit()
        {
            try
            {
                if (FiberLaser != null)
                {
                    ModuleEnum Module = ModuleEnum.ALL;
                    // The high-power group is read from the main control board only; the mid-power
                    // group and any other group use ALL.
                    if (FiberLaser.myGroup == GroupEnum.High_Power_高功率)
                    {
                        Module = ModuleEnum.MainCtrlBoard;
                    }

                    // Six manufacturer rows and then six agent rows are read, twelve requests in
                    // all. An exception skips every request after the failing one.
                    FiberLaser.Read_Manufacturer_TimeLimit(Module, LimitRowEnum.Row_1);
                    FiberLaser.Read_Manufacturer_TimeLimit(Module, LimitRowEnum.Row_2);
                    FiberLaser.Read_Manufacturer_TimeLimit(Module, LimitRowEnum.Row_3);
                    FiberLaser.Read_Manufacturer_TimeLimit(Module, LimitRowEnum.Row_4);
                    FiberLaser.Read_Manufacturer_TimeLimit(Module, LimitRowEnum.Row_5);
                    FiberLaser.Read_Manufacturer_TimeLimit(Module, LimitRowEnum.Row_6);


                    FiberLaser.Read_Agent_TimeLimit(Module, LimitRowEnum.Row_1);
                    FiberLaser.Read_Agent_TimeLimit(Module, LimitRowEnum.Row_2);
                    FiberLaser.Read_Agent_TimeLimit(Module, LimitRowEnum.Row_3);
                    FiberLaser.Read_Agent_TimeLimit(Module, LimitRowEnum.Row_4);
                    FiberLaser.Read_Agent_TimeLimit(Module, LimitRowEnum.Row_5);
                    FiberLaser.Read_Agent_TimeLimit(Module, LimitRowEnum.Row_6);
                }
            }
            catch (Exception)
            {
            }
        }

    }
}
