/*
 * Finishes connecting once the progress bar completes. In server mode it checks a password and
 * starts a TCP server with a user list; otherwise it connects directly to FiberLaser or fakes one
 * in demo mode. On success it builds the running window once, hooks up its menus and header tabs,
 * subscribes to FiberLaser callbacks and starts the polling timers; on failure it shows an error
 * and releases FiberLaser. Later module switches, PN reports and ready signals stop timer_Fast,
 * reset the read state (isReading, gap, first) and re-read data. Depending on switchReadAll, that
 * reading happens on a background thread woken through ReadInfoEvent or inline through
 * Read_All_Info.
 */
using System;
using System.Runtime;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using static DradaVan.DradaVan;
using RalriNia.AppCtrl;
using RalriNia.UserCtrl;
using NPOI.HSSF.Util;

namespace RalriNia
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// 对话框确定钮···········
        /// </summary>
        private void myProgressBar_Old1_Finished_CallBack()
        {
            // Server mode accepts clients over TCP, so there is no device to test here; the only
            // gate is the typed password.
            if (isTCP_Server)
            {
                // An exact string comparison with the password field. Any mismatch, including an
                // empty entry, takes the failure branch below.
                if (txt_Password.Password == password)
                {
                    // The logo window covers the setup work and is closed once the running window
                    // has been initialised.
                    Window_Logo f = new Window_Logo();
                    f.Show();
                    Hide();

                    //出现提示框·········
                    if (tcpList == null)
                    {
                        // The user list window and its wiring are created only on the first
                        // successful login, so these handlers are attached once for the window's
                        // lifetime. FiberLaser's log, add-user and remove-user callbacks feed
                        // straight into the list.
                        tcpList = new TCP_UserList(FiberLaser, userType);

                        tcpList.EncryptOpen += tcpList_EncryptOpen;
                        tcpList.Closing += tcpList_Closing;
                        FiberLaser.CallBack_OpenTcpFail += FiberLaser_CallBack_OpenTcpFail;
                        FiberLaser.CallBack_TCP_Log += tcpList.Add_Msg;
                        FiberLaser.CallBack_Add_User += tcpList.Add_User;
                        FiberLaser.CallBack_Remove_User += tcpList.Remove_User;
                        FiberLaser.CallBack_UserSelected += FiberLaser_CallBack_UserSelected;
                        tcpList.Show();
                    }

                    // The server is started after the open-failure callback is subscribed, so a
                    // failure to open is reported through FiberLaser_CallBack_OpenTcpFail, which
                    // shows a message and exits.
                    FiberLaser.Start_TCP();

                    // win_Running is reused across connections. Its menu visibility and click
                    // handlers are set only when it is first created.
                    if (win_Running == null)
                    {
                        win_Running = new Window_Running();
                        win_Running.IsVisibleChanged += win_Running_IsVisibleChanged;

                        // Restore, Clear SD and temperature-log menus are for the Manufacturer
                        // user type only.
                        if (userType != UserType.Manufacturer)
                        {
                            win_Running.myHeader1.menu_Restore.Visibility = Visibility.Collapsed;
                            win_Running.myHeader1.menu_Clear_SD.Visibility = Visibility.Collapsed;
                            win_Running.myHeader1.menu_Log_Temp.Visibility = Visibility.Collapsed;
                        }

                        //G3-2000以上才有ID
                        if (userType != UserType.Manufacturer || FiberLaser.myGroup != GroupEnum.High_Power_高功率)
                        {
                            // The reset-ID menu stays visible only when both conditions hold: the
                            // user is Manufacturer and the group is High_Power_高功率.
                            win_Running.myHeader1.menu_ResetID.Visibility = Visibility.Collapsed;
                        }
                        
                        win_Running.myHeader1.menu_Chinese.Click += menu_Chinese_Click;
                        win_Running.myHeader1.menu_English.Click += menu_English_Click;
                        win_Running.myHeader1.menu_Restore.Click += menu_Restore_Click;
                        win_Running.myHeader1.menu_ResetID.Click += menu_ResetID_Click;
                        win_Running.myHeader1.menu_Log_Temp.Click += Menu_Log_Temp_Click;
                        win_Running.myHeader1.menu_WaveSetting.Click += Menu_WaveSetting_Click;
                        win_Running.myHeader1.menu_SD_Card.Click += menu_SD_Card_Click;
                        win_Running.myHeader1.menu_Disconnect.Click += menu_Disconnect_Click;
                        win_Running.myHeader1.mySystemBtn_Close.Close_CallBack += mySystemBtn_Close_Close_CallBack;
                        win_Running.myHeader1.Monitor_Click += myHeader1_Item_Click;
                        win_Running.myHeader1.Smart_Click += myHeader1_Item_Click;
                        win_Running.myHeader1.Charts_Click += myHeader1_Item_Click;
                        win_Running.myHeader1.Setting_Click += myHeader1_Item_Click;
                        win_Running.mySetting1.Restart += MySetting1_Restart;
                        win_Running.mySetting1.Restart_Inner += MySetting1_Restart_Inner;
                    }

                    // The third argument is true here and false in the direct-connection path
                    // further down.
                    win_Running.Init(FiberLaser, userType, true);

                    // These subscriptions sit outside the creation checks, so they are made on
                    // every successful pass through this branch.
                    FiberLaser.Write_CallBack += FiberLaser_Write_CallBack;
                    FiberLaser.SelectedModChanged += FiberLaser_SelectedModChanged;
                    f.Close();

                    // Real-time reads start only after everything above is wired; in this path,
                    // timer_Charts is not started.
                    timer_Fast.Elapsed += timer_Fast_Elapsed;
                    timer_Fast.Start();
                }
                else
                {
                    // Title text follows the isEnglish flag; the failure label gives the same
                    // result as in the direct-connection failure branch.
                    if (!isEnglish)
                    {
                        label_Title.Content = "链接失败";
                    }
                    else
                    {
                        label_Title.Content = "Connection failed";
                    }

                    image_Failed.Visibility = Visibility.Visible;
                    // The controller is closed and the field cleared, so the next attempt starts
                    // without a FiberLaser; the fail-delay timer's handler runs once its interval
                    // passes.
                    FiberLaser.Close();
                    FiberLaser = null;
                    timer_Fail_Delay.Elapsed += timer_Fail_Delay_Elapsed;
                    timer_Fail_Delay.Start();
                }
            }
            else
            {
                if (isDemo)
                {
                    // Demo mode has no device, so the selected machine type is written straight
                    // into FiberLaser's dictionaries. Indexes 0 to 6 use the Mid_Power_中功率 group
                    // keyed by ModuleEnum.ALL, and 7 to 10 use High_Power_高功率 keyed by
                    // MainCtrlBoard. Any other index, such as -1 with nothing selected, leaves
                    // FiberLaser unchanged.
                    switch (comboBox_MachineType.SelectedIndex)
                    {
                        case 0: //TELDEDOR
                            FiberLaser.myGroup = GroupEnum.Mid_Power_中功率;
                            ModuleEnum mod = ModuleEnum.ALL;
                            FiberLaser.dic_MachineType[mod] = TypeEnum.MFSC_1000W;
                            // Only slot 2 of the module's version array is overwritten.
                            FiberLaser.dic_Version[mod][2] = 7.99;
                            break;
                        case 1: //P2
                            FiberLaser.myGroup = GroupEnum.Mid_Power_中功率;
                            ModuleEnum mod2 = ModuleEnum.ALL;
                            FiberLaser.dic_MachineType[mod2] = TypeEnum.MFSC_2000W;
                            FiberLaser.dic_Version[mod2][2] = 7.99;
                            break;
                        case 2: //G3-S 3000W
                            FiberLaser.myGroup = GroupEnum.Mid_Power_中功率;
                            ModuleEnum mod3 = ModuleEnum.ALL;
                            FiberLaser.dic_MachineType[mod3] = TypeEnum.MFSC_3000W;
                            FiberLaser.dic_Version[mod3][2] = 9.99;
                            // Setting Pac1Pfc4 on a mid-power module is one of the conditions
                            // FiberLaser_CallBack_PN checks before applying the single-station
                            // 3000W layout.
                            FiberLaser.dic_MFSC_3000W[mod3] = MFSC_3000W_Type.Pac1Pfc4;
                            break;
                        case 3: //G3-S 5000 8000 10000
                            FiberLaser.myGroup = GroupEnum.Mid_Power_中功率;
                            ModuleEnum mod4 = ModuleEnum.ALL;
                            FiberLaser.dic_MachineType[mod4] = TypeEnum.MFSC_8000W;
                            FiberLaser.dic_Version[mod4][2] = 9.99;
                            FiberLaser.dic_MFSC_3000W[mod4] = MFSC_3000W_Type.Pac1Pfc4;
                            break;
                        case 4: //G3-S 12000 15kw
                            FiberLaser.myGroup = GroupEnum.Mid_Power_中功率;
                            ModuleEnum mod5 = ModuleEnum.ALL;
                            FiberLaser.dic_MachineType[mod5] = TypeEnum.MFSC_12000M;
                            FiberLaser.dic_Version[mod5][2] = 9.99;
                            FiberLaser.dic_MFSC_3000W[mod5] = MFSC_3000W_Type.Pac1Pfc4;
                            break;
                        case 5: //G3-S 20KW
                            FiberLaser.myGroup = GroupEnum.Mid_Power_中功率;
                            ModuleEnum mod6 = ModuleEnum.ALL;
                            FiberLaser.dic_MachineType[mod6] = TypeEnum.MFMC_20000W;
                            FiberLaser.dic_Version[mod6][2] = 9.99;
                            FiberLaser.dic_MFSC_3000W[mod6] = MFSC_3000W_Type.Pac1Pfc4;
                            break;
                        case 6: //G3-S 30KW
                            FiberLaser.myGroup = GroupEnum.Mid_Power_中功率;
                            ModuleEnum mod7 = ModuleEnum.ALL;
                            FiberLaser.dic_MachineType[mod7] = TypeEnum.MFMC_30000W;
                            FiberLaser.dic_Version[mod7][2] = 9.99;
                            FiberLaser.dic_MFSC_3000W[mod7] = MFSC_3000W_Type.Pac1Pfc4;
                            break;
                        case 7: //G3-2000M-A
                            FiberLaser.myGroup = GroupEnum.High_Power_高功率;
                            ModuleEnum mod8 = ModuleEnum.MainCtrlBoard;
                            FiberLaser.dic_MachineType[mod8] = TypeEnum.MFMC_2000W;
                            FiberLaser.dic_Version[mod8][2] = 7.99;
                            // High-power demo types also set selectedMod, so reads and the monitor
                            // target MainCtrlBoard.
                            FiberLaser.selectedMod = ModuleEnum.MainCtrlBoard;
                            break;
                        case 8: //G3-2000M-B
                            FiberLaser.myGroup = GroupEnum.High_Power_高功率;
                            ModuleEnum mod9 = ModuleEnum.MainCtrlBoard;
                            FiberLaser.dic_MachineType[mod9] = TypeEnum.MFMC_2000W;
                            FiberLaser.dic_Version[mod9][2] = 7.99;
                            FiberLaser.selectedMod = ModuleEnum.MainCtrlBoard;
                            break;
                        case 9: //G3-2000M-A PN20
                            FiberLaser.myGroup = GroupEnum.High_Power_高功率;
                            ModuleEnum mod10 = ModuleEnum.MainCtrlBoard;
                            FiberLaser.dic_MachineType[mod10] = TypeEnum.MFMC_2000W;
                            FiberLaser.dic_Version[mod10][2] = 10.99;
                            // The PN20 variants also set the version string next to the numeric
                            // version.
                            FiberLaser.dic_VersionStr[mod10][2] = "10.99.99";
                            FiberLaser.selectedMod = ModuleEnum.MainCtrlBoard;
                            break;
                        case 10: //G3-2000M-B PN20
                            FiberLaser.myGroup = GroupEnum.High_Power_高功率;
                            ModuleEnum mod11 = ModuleEnum.MainCtrlBoard;
                            FiberLaser.dic_MachineType[mod11] = TypeEnum.MFMC_2000W;
                            FiberLaser.dic_Version[mod11][2] = 9.99;
                            FiberLaser.dic_VersionStr[mod11][2] = "9.99.99";
                            FiberLaser.selectedMod = ModuleEnum.MainCtrlBoard;
                            break;
                    }                    
                }

                // Demo mode bypasses the Connected check, so the same setup runs against the fake
                // values written above.
                if (FiberLaser.Connected || isDemo==true)
                {
                    //出现提示框·········
                    Window_Logo f = new Window_Logo();
                    // The logo splash is shown only for TeldeDor. For other logos it is created and
                    // then closed without being shown.
                    if (logoType == LogoType.TeldeDor) f.Show();
                    // The main connect window is hidden rather than closed, so it can be shown
                    // again later.
                    Hide();

                    timer_Fast.Start();

                    // As in server mode, win_Running is created and wired only once; the brand
                    // logo below is applied only at that time.
                    if (win_Running == null)
                    {
                        win_Running = new Window_Running();

                        // The logo image and its size are set per brand. TeldeDor keeps the default
                        // image from the window.
                        switch (logoType)
                        {
                            case LogoType.TeldeDor:
                                break;
                            case LogoType.GARROZO:
                                win_Running.image1.Source = Algorithm.BitmapToImageSource(RalriNia.Properties.Resources.garrozo_logo);
                                win_Running.image1.Width = 100;
                                win_Running.image1.Height = 45;
                                break;
                            case LogoType.Tordator:
                                win_Running.image1.Source = Algorithm.BitmapToImageSource(RalriNia.Properties.Resources.亚威_桌面图标);
                                win_Running.image1.Width = 180;
                                win_Running.image1.Height = 45;
                                break;
                            case LogoType.CAPSTONE:
                                win_Running.image1.Source = Algorithm.BitmapToImageSource(RalriNia.Properties.Resources.CAPSTONE);
                                win_Running.image1.Width = 117;
                                win_Running.image1.Height = 43;
                                win_Running.image1.Margin = new Thickness(23, -7, 0, 3);
                                break;
                            case LogoType.Selbenex:
                                win_Running.image1.Source = Algorithm.BitmapToImageSource(RalriNia.Properties.Resources.Selbenex_LOGO);
                                win_Running.image1.Width = 114;
                                win_Running.image1.Height = 43;
                                win_Running.image1.Margin = new Thickness(20, -13, 0, 0);
                                // The SELBENEX image is loaded and positioned but left hidden.
                                win_Running.image1.Visibility = Visibility.Hidden;
                                break;
                            case LogoType.NoSignal:
                                win_Running.image1.Source = null;
                                if (logoType != LogoType.TeldeDor)
                                {
                                    win_Running.Icon = Algorithm.BitmapToImageSource(RalriNia.Properties.Resources.G3_48_48);
                                    win_Running.Title = "G3-Series";
                                }
                                break;
                        }

                        // Keeps monitor_Show in step with the running window's visibility.
                        win_Running.IsVisibleChanged += win_Running_IsVisibleChanged;

                        // These menu rules match the server-mode path: Manufacturer-only items are
                        // collapsed for other user types.
                        if (userType != UserType.Manufacturer)
                        {
                            win_Running.myHeader1.menu_Restore.Visibility = Visibility.Collapsed;
                            win_Running.myHeader1.menu_Clear_SD.Visibility = Visibility.Collapsed;
                            win_Running.myHeader1.menu_Log_Temp.Visibility = Visibility.Collapsed;
                        }

                        //G3-2000以上才有ID
                        if (userType != UserType.Manufacturer || FiberLaser.myGroup != GroupEnum.High_Power_高功率)
                        {
                            win_Running.myHeader1.menu_ResetID.Visibility = Visibility.Collapsed;
                        }

                        // This menu item is collapsed for every user in this path, though its
                        // Click handler is still attached below.
                        win_Running.myHeader1.menu_Laser_Manage.Visibility = Visibility.Collapsed;                       
                        win_Running.myHeader1.menu_Chinese.Click += menu_Chinese_Click;
                        win_Running.myHeader1.menu_English.Click += menu_English_Click;
                        win_Running.myHeader1.menu_Laser_Manage.Click += Menu_Laser_Manage_Click;
                        win_Running.myHeader1.menu_Restore.Click += menu_Restore_Click;
                        win_Running.myHeader1.menu_ResetID.Click += menu_ResetID_Click;
                        win_Running.myHeader1.menu_Log_Temp.Click += Menu_Log_Temp_Click;
                        win_Running.myHeader1.menu_One_Click_Detection.Click += Menu_One_Click_Detection_Click;
                        win_Running.myHeader1.menu_WaveSetting.Click += Menu_WaveSetting_Click;
                        win_Running.myHeader1.menu_SD_Card.Click += menu_SD_Card_Click;
                        win_Running.myHeader1.menu_Clear_SD.Click += Menu_Clear_SD_Click;
                        win_Running.myHeader1.menu_Disconnect.Click += menu_Disconnect_Click;
                        win_Running.myHeader1.mySystemBtn_Close.Close_CallBack += mySystemBtn_Close_Close_CallBack;
                        win_Running.myHeader1.Monitor_Click += myHeader1_Item_Click;
                        win_Running.myHeader1.Smart_Click += myHeader1_Item_Click;
                        win_Running.myHeader1.Charts_Click += myHeader1_Item_Click;
                        win_Running.myHeader1.Setting_Click += myHeader1_Item_Click;
                        // Lets the charts control change timer_Charts' interval in minutes through
                        // MyCharts1_CallBack_Gap_Minute.
                        win_Running.myCharts1.CallBack_Gap_Minute += MyCharts1_CallBack_Gap_Minute;
                        win_Running.mySetting1.Restart += MySetting1_Restart;
                        win_Running.mySetting1.Restart_Inner += MySetting1_Restart_Inner;
                    }
                    // Unlike server mode, where the window appears only after a user is selected,
                    // here it is shown immediately and then initialised with false.
                    win_Running.Show();
                    win_Running.Init(FiberLaser, userType, false);

                    //实时读数·······
                    timer_Fast.Elapsed += timer_Fast_Elapsed;
                    timer_Fast.Start();

                    //实时图表·········
                    timer_Charts.Elapsed += timer_Charts_Elapsed;
                    // Chart sampling runs on its own timer, and its interval can later be changed
                    // by the chart control's gap callback.
                    timer_Charts.Start();

                    // The PN and Ready callbacks are subscribed before Read_All_Info runs, so any
                    // such callback raised during that read already reaches its handler.
                    FiberLaser.CallBack_PN += FiberLaser_CallBack_PN;
                    FiberLaser.CallBack_Ready += FiberLaser_CallBack_Ready;
                    FiberLaser.Write_CallBack += FiberLaser_Write_CallBack;
                    FiberLaser.SelectedModChanged += FiberLaser_SelectedModChanged;
                    Read_All_Info();
                    f.Close();

                    // Starts the background reader only when switchReadAll is false. In that mode,
                    // later module switches are read on that thread instead of inline.
                    Init_ReadInfoThread();
                    
                    if (isDemo)
                    {
                        // The monitor's machine-type display uses the dictionary key the demo
                        // switch wrote: ALL for mid-power types, MainCtrlBoard for high-power
                        // ones.
                        ModuleEnum? mod = null;
                        if (FiberLaser.myGroup == GroupEnum.Mid_Power_中功率)
                        {
                            mod = ModuleEnum.ALL;
                        }
                        else
                        {
                            mod = ModuleEnum.MainCtrlBoard;
                        }

                        if (mod != null) win_Running.myMonitor1.Init_MachineType(mod.Value, FiberLaser.dic_MachineType[mod.Value]);
                    }
                }
                else
                {
                    // Failure cleanup mirrors the server-mode branch: show the message, close and
                    // clear FiberLaser, then start the fail-delay timer.
                    if (isEnglish)
                    {
                        label_Title.Content = "Connection failed";
                    }
                    else
                    {
                        label_Title.Content = "链接失败";
                    }

                    image_Failed.Visibility = Visibility.Visible;
                    FiberLaser.Close();
                    FiberLaser = null;
                    timer_Fail_Delay.Elapsed += timer_Fail_Delay_Elapsed;
                    timer_Fail_Delay.Start();
                }
            }
        }

        /// <summary>
        /// Each call that passes the check creates and starts a new thread and stores it in
        /// ReadInfoThread.
        /// </summary>
        private void Init_ReadInfoThread()
        {
            if (!switchReadAll)
            {
                ReadInfoThread = new Thread(ReadInfoThreadMethord);
                ReadInfoThread.Name = "ReadInfoThread";
                ReadInfoThread.Start();
            }
        }

        /// <summary>
        /// The loop waits on ReadInfoEvent for each mode switch. SwitchingMod stays true while
        /// reading so other code can tell a switch is in progress. Stop() ends the loop by clearing
        /// ReadInfoThread and setting the event.
        /// </summary>
        private void ReadInfoThreadMethord()
        {
            // Closing is only checked after a pass finishes, so the thread may make one more read
            // after closing begins unless the event wakes it with ReadInfoThread changed.
            while (!FiberLaser.Closing)
            {
                ReadInfoEvent.WaitOne();
                // This identity test lets a replaced or cleared ReadInfoThread field make an old
                // thread exit as soon as it wakes, before it touches FiberLaser again.
                if (ReadInfoThread != Thread.CurrentThread)
                {
                    break;
                }

                // If selectedMod is null nothing is read, but the flag is still raised and then
                // cleared.
                FiberLaser.SwitchingMod = true;

                if (FiberLaser.selectedMod != null)
                {
                    // Reads twice by default and six times while reporting, so a slow mode switch
                    // still gets fresh data. For example, with reporting true, Read_Info runs six
                    // times in a row for the same module.
                    int REPEAT_COUNT = 2;
                    if(reporting) REPEAT_COUNT = 6;//升级时切换模式耗时较长，需读取多次
                    for (int i = 0; i < REPEAT_COUNT; i++)
                    {
                        Read_Info(FiberLaser.selectedMod.Value);
                    }
                }

                FiberLaser.SwitchingMod = false;
            }
        }

        /// <summary>
        /// Raised by FiberLaser when a module reports a ready state; modules other than the
        /// selected one are ignored.
        /// </summary>
        private void FiberLaser_CallBack_Ready(ModuleEnum mod, bool value)
        {
            if (mod == FiberLaser.selectedMod)
            {
                // Fast polling is paused and ReLoading raised so timer reads do not interleave
                // with the forced reload below.
                timer_Fast.Stop();
                FiberLaser.ReLoading = true;
                // The sleeps block whichever thread raised the callback. With the initial 200 ms
                // and four more 200 ms waits, the handler takes at least one second plus four
                // Read_Info calls.
                Thread.Sleep(200);
                isReading = false;
                // gap and first are reset before each of the four reads, so every pass runs in the
                // same state a fresh selection would.
                for (int i = 0; i < 4; i++)
                {
                    gap = 0;
                    first = true;
                    Read_Info(mod);
                    Thread.Sleep(200);
                }
                // Polling resumes and ReLoading is cleared only after all four reads return.
                timer_Fast.Start();
                FiberLaser.ReLoading = false;
            }
        }

        private void MyCharts1_CallBack_Gap_Minute(double value)
        {
            // Converts minutes to milliseconds; for example, 0.5 gives 0.5 × 60 × 1000 = 30000 ms.
            timer_Charts.Interval = value * 60 * 1000;
        }

        /// <summary>
        /// PN reports for modules other than the selected one are dropped, so the layout always
        /// follows the module being viewed.
        /// </summary>
        private void FiberLaser_CallBack_PN(ModuleEnum mod, string value)
        {
            if (mod != FiberLaser.selectedMod) return;

            try
            {
                // The layout changes below apply only to the single-station 3000W case: group
                // Mid_Power_中功率, an FPGA module and type Pac1Pfc4. Nothing changes otherwise.
                bool is_3000W_Single = false;//单工位3000W机型
                // Each nested check must pass for is_3000W_Single to become true; a null
                // dictionary or a non-FPGA module leaves it false.
                if (FiberLaser.myGroup == GroupEnum.Mid_Power_中功率)
                {
                    if (FiberLaser.dic_MachineType != null)
                    {
                        if (FiberLaser.IsFPGA(mod) == true)
                        {
                            if (FiberLaser.dic_MFSC_3000W != null)
                            {
                                // Indexing the dictionary can throw for a missing key; the catch
                                // at the end discards such exceptions and leaves the layout
                                // unchanged.
                                MFSC_3000W_Type? type3000 = FiberLaser.dic_MFSC_3000W[mod];
                                if (type3000 != null && type3000 == MFSC_3000W_Type.Pac1Pfc4)
                                {
                                    is_3000W_Single = true;
                                }
                            }
                        }
                    }
                }

                if (is_3000W_Single)
                {
                    // 36 and 2 are the row and gap heights restored for the water-flow threshold
                    // rows, and a length of 0 collapses a row.
                    GridLength height_Thr_Row = new GridLength(36);
                    GridLength height_Thr_Gap = new GridLength(2);
                    GridLength gridLen_Dis = new GridLength(0);

                    // The layout change is marshalled to the UI thread because this callback can
                    // arrive from FiberLaser's own thread.
                    this.Dispatcher.Invoke(() =>
                    {
                        // The check uses selectedMod, which equals mod here because of the early
                        // return above.
                        if (FiberLaser.IsFPGA_S(FiberLaser.selectedMod))
                        {
                            if (win_Running.myMonitor1.txt_WaterFlow_Single_Line.Visibility != Visibility.Visible)
                            {
                                win_Running.myMonitor1.txt_WaterFlow_Single_Line.Visibility = Visibility.Visible;
                                win_Running.myMonitor1.txt_WaterFlow_Single_Line.Margin = new Thickness(0, -5, 0, 0);
                            }
                            
                            //设置界面·········
                            if (win_Running.mySetting1.row_Thr_WaterFlow.Height.Value != 0)
                            {
                                win_Running.mySetting1.row_Thr_WaterFlow.Height = gridLen_Dis;
                                win_Running.mySetting1.row_Gap_WaterFlow.Height = gridLen_Dis;
                            }

                            if (win_Running.mySetting1.row_Thr_WaterTemp.Height.Value != 0)
                            {
                                win_Running.mySetting1.row_Thr_WaterTemp.Height = gridLen_Dis;
                                win_Running.mySetting1.row_Gap_WaterTemp.Height = gridLen_Dis;
                            }                            
                        }
                        else if (FiberLaser.IsPN20(mod))
                        {
                            // The PN20 variant shows the single-line water-flow text but collapses
                            // only the water-flow threshold rows, leaving water temperature as it
                            // is.
                            if (win_Running.myMonitor1.txt_WaterFlow_Single_Line.Visibility != Visibility.Visible)
                            {
                                win_Running.myMonitor1.txt_WaterFlow_Single_Line.Visibility = Visibility.Visible;
                                win_Running.myMonitor1.txt_WaterFlow_Single_Line.Margin = new Thickness(0, -5, 0, 0);
                            }
                            
                            //设置界面·········
                            if (win_Running.mySetting1.row_Thr_WaterFlow.Height.Value != 0)
                            {
                                win_Running.mySetting1.row_Thr_WaterFlow.Height = gridLen_Dis;
                                win_Running.mySetting1.row_Gap_WaterFlow.Height = gridLen_Dis;
                            }
                        }
                        else
                        {
                            // For the remaining single-station types the single-line text is
                            // hidden, the water-temperature rows are collapsed and the water-flow
                            // rows are restored if they were collapsed.
                            if (win_Running.myMonitor1.txt_WaterFlow_Single_Line.Visibility != Visibility.Hidden) win_Running.myMonitor1.txt_WaterFlow_Single_Line.Visibility = Visibility.Hidden;

                            //设置界面·········
                            if (win_Running.mySetting1.row_Thr_WaterTemp.Height.Value != 0)
                            {
                                win_Running.mySetting1.row_Thr_WaterTemp.Height = gridLen_Dis;
                                win_Running.mySetting1.row_Gap_WaterTemp.Height = gridLen_Dis;
                            }

                            if (win_Running.mySetting1.row_Thr_WaterFlow.Height.Value == 0)
                            {
                                win_Running.mySetting1.row_Thr_WaterFlow.Height = height_Thr_Row;
                                win_Running.mySetting1.row_Gap_WaterFlow.Height = height_Thr_Gap;
                            }

                            // In this branch the OWBT input's range is set to 0–100.
                            win_Running.mySetting1.myNumericUpDown_OWBT.SetRange(0, 100);
                        }
                    });
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// When the encrypt view opens, the running window is hidden and the user selection is
        /// cleared in both FiberLaser and the list box.
        /// </summary>
        private void tcpList_EncryptOpen()
        {
            win_Running.Hide();
            FiberLaser.SelectedUser = null;
            tcpList.listBox_Users.SelectedIndex = -1;
        }

        private void win_Running_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // monitor_Show mirrors whether the running window is visible.
            monitor_Show = win_Running.IsVisible;
        }

        /// <summary>
        /// A TCP server that fails to open is fatal: the message is shown and the application exits
        /// through window_close_Exit.
        /// </summary>
        private void FiberLaser_CallBack_OpenTcpFail(string msg)
        {
            System.Windows.MessageBox.Show(msg, "服务端打开失败", MessageBoxButton.OK, MessageBoxImage.Error);
            window_close_Exit();
        }

        private void FiberLaser_CallBack_UserSelected(bool selected)
        {
            // This is marshalled to the UI thread because it shows and hides windows.
            this.Dispatcher.Invoke(() =>
            {
                if (win_Running != null)
                {
                    if (selected)
                    {
                        // While the list is in decrypt mode, selecting a user does not show the
                        // running window. Otherwise the window is shown and every page's UI is
                        // cleared so the previous user's values are not displayed.
                        if (!tcpList.isDecrypt)
                        {
                            win_Running.Show();
                            win_Running.myMonitor1.ClearUI();
                            win_Running.mySmart1.ClearUI();
                            win_Running.mySmart_MB1.ClearUI();
                            win_Running.mySetting1.ClearUI();
                        }
                    }
                    else
                    {
                        // Deselecting a user always hides the running window, whatever the decrypt
                        // state.
                        win_Running.Hide();
                    }
                }
            });
        }

        /// <summary>
        /// Runs when FiberLaser's selected module changes. It pauses polling and resets the read
        /// state so the first read after the switch starts fresh.
        /// </summary>
        private void FiberLaser_SelectedModChanged(bool similarType)
        {
            timer_Fast.Stop();
            // The 100 ms pause comes after stopping the fast timer and before isReading is
            // cleared.
            Thread.Sleep(100);
            isReading = false;
            gap = 0;
            first = true;

            // With switchReadAll false, the background reader is woken to read the new module;
            // otherwise every module is re-read inline on this thread before the handler goes on.
            if (!switchReadAll)
            {
                ReadInfoEvent.Set();
            }
            else
            {
                Read_All_Info();

            }

            // While reporting, the fast timer stays stopped and the charts are not notified.
            // Polling resumes only on a later change or a Ready callback.
            if (!reporting)
            {
                timer_Fast.Start();
                try
                {
                    // The charts are told about the switch on the UI thread, and any exception
                    // from that update is discarded.
                    this.Dispatcher.Invoke(() =>
                    {
                        win_Running.myCharts1.FiberLaser_SelectedModChanged(FiberLaser, similarType);
                    });
                }
                catch
                {

                }
            }
        }

        private void myHeader1_Item_Click(object sender, EventArgs e)
        {
            // Clicking any of the four header tabs (Monitor, Smart, Charts, Setting) resets gap to
            // 0.
            gap = 0;
        }
    }
}
