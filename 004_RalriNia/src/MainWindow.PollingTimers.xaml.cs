/*
 * Runs the periodic device polling and the window's input handlers. Each fast tick turns on
 * enhanced round polling and copies the link state into the running window. While disconnected,
 * the tick re-reads serial numbers. Otherwise it polls only when bufLen is under 5000 and no
 * decoding is running: it reads power AD values alone, or does a full info pass through
 * Read_All_Info and then Do_Time. State passes between ticks in shared fields: first, gap,
 * isReading, reConnecting, isRecording, connected, dt_Sample and dt_Start. Every UI access goes
 * through Dispatcher.Invoke, which blocks the tick until the UI thread finishes.
 */
using DradaVan;
using System;
using System.IO.Ports;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;


namespace RalriNia
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Setting reads are allowed on every tick while first is set (startup or the first 10
        /// seconds after dt_Start). After that they are allowed only for a Manufacturer user with the
        /// Setting header button checked. The nullable IsChecked is cast directly, so a null value
        /// would throw.
        /// </summary>
        bool Enable_Read_Setting()
        {
            if (first)
            {
                return true;
            }
            else
            {
                if (userType == DradaVan.DradaVan.UserType.Manufacturer && win_Running.myHeader1.myHeaderButton_Setting.IsChecked)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Uses the same rule as Enable_Read_Setting, keyed to the Smart header button. It is true
        /// on any pass while first is set. After that it is true only for a Manufacturer user whose
        /// Smart header button is checked.
        /// </summary>
        bool Enable_Read_Smart()
        {
            if (first)
            {
                return true;
            }
            else
            {
                if (userType == DradaVan.DradaVan.UserType.Manufacturer && win_Running.myHeader1.myHeaderButton_Smart.IsChecked)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Records sampled data only for Manufacturer users. A Mid_Power_中功率 group records only when ALL
        /// is FPGA-based in the Client role. A High_Power_高功率 group always records the switch
        /// module. Any other group records nothing.
        /// </summary>
        private void Recording_Sampled_Data()
        {
            if (userType != DradaVan.DradaVan.UserType.Manufacturer)
            {
                return;
            }
            if (FiberLaser.myGroup == DradaVan.DradaVan.GroupEnum.Mid_Power_中功率)
            {
                DradaVan.DradaVan.ModuleEnum mod = DradaVan.DradaVan.ModuleEnum.ALL;
                // The && order means dic_MFSC_3000W is looked up only when IsFPGA(ALL) is true. A
                // missing ALL key there would throw KeyNotFoundException, which the calling timer
                // handler's catch absorbs.
                if (FiberLaser.IsFPGA(mod))
                {
                    if (FiberLaser.dic_MFSC_3000W[mod] == DradaVan.DradaVan.MFSC_3000W_Type.Client)
                    {
                        Recording_Sampled_Data(mod);
                    }
                }
            }
            else if (FiberLaser.myGroup == DradaVan.DradaVan.GroupEnum.High_Power_高功率)
            {
                Recording_Sampled_Data(DradaVan.DradaVan.ModuleEnum.MainCtrlBoard);
            }
        }
        /// <summary>
        /// Limits recording to one sample per minute. It records only when dt_Sample is set and at
        /// least one minute has passed since it. It then sets isRecording, which Do_Time, called
        /// right after Read_All_Info, uses to move dt_Sample to now. Example: with dt_Sample at
        /// 10:00:00, a pass at 10:00:59 gives 0.98 minutes and records nothing, while one at
        /// 10:01:00 gives 1.0 and records. While dt_Sample is null nothing is recorded, until a
        /// timer tick seeds it.
        /// </summary>
        private void Recording_Sampled_Data(DradaVan.DradaVan.ModuleEnum mod)
        {
            if (dt_Sample != null)
            {
                // The null check above keeps this nullable cast from throwing
                // InvalidOperationException.
                double t_Minutes = (DateTime.Now - (DateTime)dt_Sample).TotalMinutes;
                if (t_Minutes >= 1)
                {
                    win_Running.myMonitor1.Recording_Sampled_Data(mod);
                    isRecording = true;
                }
            }
        }
        private void Recording_Sampled_Data1(DradaVan.DradaVan.ModuleEnum mod)
        {
        }

        /// <summary>
        /// Works in one of two modes. While isResetID is set, each call repeats one step of module
        /// ID reassignment and does no normal reading. Otherwise it runs one read pass, guarded by
        /// isReading so that a call arriving mid-pass returns at once. The pass reads module info,
        /// runs the window's version, PD switch and alarm checks, records samples, and then updates
        /// first and gap from win_Running.dt_Start.
        /// </summary>
        private void Read_All_Info()
        {
            // The ID reset step does nothing while resetID_Num is null or isWaitRestart is set.
            // Otherwise it sends the enable, ID write and hardware version read again on every
            // call. It advances through ResetNextModID only after more than 5 seconds have passed
            // since dt_ReserID.
            if (isResetID)
            {
                if (resetID_Num != null)
                {
                    if (!isWaitRestart)
                    {
                        // The target module is built from its number. For example, resetID_Num 3
                        // parses to Module_3. A number with no matching enum name makes Enum.Parse
                        // throw ArgumentException. This branch lies outside the try below, so the
                        // exception reaches the calling timer handler.
                        DradaVan.DradaVan.ModuleEnum mod = (DradaVan.DradaVan.ModuleEnum)Enum.Parse(typeof(DradaVan.DradaVan.ModuleEnum), "Module_" + resetID_Num);
                        FiberLaser.Write_Enable_BaseInfo_MB(DradaVan.DradaVan.ModuleEnum.MainCtrlBoard);
                        FiberLaser.Write_ModuleID(DradaVan.DradaVan.ModuleEnum.ALL, mod);
                        FiberLaser.Read_HardwareVersion(mod);

                        // Example: if dt_ReserID is 12:00:00, the three writes repeat on every
                        // tick until a tick after 12:00:05 calls ResetNextModID.
                        double t = (DateTime.Now - dt_ReserID).TotalSeconds;
                        if (t > 5)
                        {
                            ResetNextModID();
                        }
                    }
                }
            }
            else
            {
                // A pass still running from an earlier tick makes this call return without
                // reading. The flag is cleared only at the end of the pass.
                if (isReading)
                {
                    return;
                }
                isReading = true;
                try
                {


                    // Mid-power devices read everything through ALL. Other groups first read
                    // MainCtrlBoard, whose Mod_Switch bits then decide which numbered modules are
                    // read or cleared.
                    if (FiberLaser != null)
                    {
                        ///更新数据
                        if (FiberLaser.myGroup == DradaVan.DradaVan.GroupEnum.Mid_Power_中功率)
                        {
                            //3KW的情况
                            Read_Info(DradaVan.DradaVan.ModuleEnum.ALL);
                        }
                        else
                        {
                            //非3KW的情况
                            Read_Info(DradaVan.DradaVan.ModuleEnum.MainCtrlBoard);
                            // The per-module scan and the pump maxima refresh are skipped for 3
                            // seconds after myMonitor1.dt_DoModSwitch. They are never skipped
                            // while dt_DoModSwitch is null. Example: if it was set at 12:00:00, a
                            // pass at 12:00:02 reads only MainCtrlBoard, and one at 12:00:04 scans
                            // the modules.
                            if (win_Running.myMonitor1.dt_DoModSwitch == null || (DateTime.Now - (DateTime)win_Running.myMonitor1.dt_DoModSwitch).TotalSeconds > 3)
                            {
                                // Names are taken in the enum's declared order, so the modules are
                                // visited in that order. ALL and MainCtrlBoard are passed over
                                // below.
                                string[] list = Enum.GetNames(typeof(DradaVan.DradaVan.ModuleEnum));

                                foreach (var j in list)
                                {
                                    DradaVan.DradaVan.ModuleEnum mod = (DradaVan.DradaVan.ModuleEnum)Enum.Parse(typeof(DradaVan.DradaVan.ModuleEnum), j);
                                    if (mod == DradaVan.DradaVan.ModuleEnum.ALL || mod == DradaVan.DradaVan.ModuleEnum.MainCtrlBoard)
                                    {
                                        continue;
                                    }
                                    // While the main board has not yet reported Mod_Switch, the
                                    // loop stops before reading or clearing any module. The pump
                                    // maxima below are still refreshed.
                                    if (FiberLaser.dic_Module[DradaVan.DradaVan.ModuleEnum.MainCtrlBoard].Mod_Switch == null)
                                    {
                                        break;
                                    }
                                    // The module number comes from the enum name. For example,
                                    // Module_5 gives num 5 and tests bit 4 (value 16) of
                                    // Mod_Switch. Every enum name except ALL and
                                    // MainCtrlBoard must be of the form "Module_<int>".
                                    int num = Convert.ToInt32(mod.ToString().Replace("Module_", ""));
                                    if ((FiberLaser.dic_Module[DradaVan.DradaVan.ModuleEnum.MainCtrlBoard].Mod_Switch & (1 << (num - 1))) > 0)
                                    {
                                        Read_Info(mod);
                                    }
                                    else
                                    {
                                        //清除显示数据

                                        FiberLaser.alarmTimes[mod] = new DradaVan.DradaVan.AlarmTimes();

                                        FiberLaser.buf_Temp[num] = new double[12];
                                        FiberLaser.buf_Current[num] = new double[24];

                                    }
                                }

                                // Both maxima refreshes run only after the scan loop has finished,
                                // so they use this pass's reads and clears.
                                FiberLaser.Refresh_PumpT_Max();
                                FiberLaser.Refresh_PumpI_Max();
                            }

                        }
                        // These window checks and alarm refreshes run for every group after the
                        // reads, whether or not the module scan ran.
                        win_Running.Check_Version();
                        win_Running.Check_PD_Switch();
                        win_Running.myMonitor1.Refresh_Alarm();
                        win_Running.mySmart1.Refresh_Alarm();
                        win_Running.mySmart_MB1.Refresh_Alarm();
                        //录制采样数据
                        Recording_Sampled_Data();
                        // Clearing first here takes effect only past the 10-second window. The
                        // block below sets it again while win_Running.dt_Start is null or at most
                        // 10 seconds old.
                        if (first)
                        {
                            first = false;
                        }
                    }

                    //判断是否接近设备解码时间
                    if (win_Running.dt_Start != null)
                    {
                        // Example: with dt_Start at 12:00:00, a pass at 12:00:08 sets first again,
                        // and one at 12:00:11 leaves it false and increments gap.
                        double t_Seconds = (DateTime.Now - (DateTime)win_Running.dt_Start).TotalSeconds;
                        if (t_Seconds > 10)
                        {
                            // The timer handlers reset gap to 0 before a pass once it exceeds 15.
                            // Counting passes after 10 seconds, it therefore cycles 1 to 16.
                            // Example: 15 becomes 16, then the next tick resets it to 0 and the
                            // pass makes it 1. A disconnect also resets it to 0.
                            gap++;
                        }
                        else
                        {
                            first = true;
                        }
                    }
                    else
                    {
                        first = true;
                    }
                }
                catch (Exception ex)
                {
                }
                // The catch above absorbs any exception, so this line runs after a failed pass
                // too. Because of that, one failure does not block every later pass.
                isReading = false;
            }
        }
        /// <summary>
        /// Must run after Read_All_Info. It turns the isRecording flag set during that pass into a
        /// new dt_Sample, which restarts the one-minute window. It also saves the sampled data
        /// every 72 hours of this class's dt_Start, which is a different field from
        /// win_Running.dt_Start. Example: with dt_Start at 08:00 on one day, the first tick at or
        /// after 08:00 three days later saves the data and restarts the count. The timer handlers
        /// seed dt_Start together with dt_Sample before the first call.
        /// </summary>
        private void Do_Time()
        {
            if (isRecording)
            {
                dt_Sample = DateTime.Now;
                isRecording = false;
            }
            double t_Hours = (DateTime.Now - (DateTime)dt_Start).TotalHours;
            if (t_Hours >= 72)
            {
                win_Running.myMonitor1.Save_Sampled_Data_Action();
                dt_Start = DateTime.Now;
            }
        }
        /// <summary>
        /// A fast tick variant that reads FiberLaser.Connected once into newConnected, so every
        /// check in the tick sees the same link state. While disconnected, it re-reads the serial
        /// number only if one was already known for the group's module (MainCtrlBoard for high
        /// power, ALL for mid power), and then ends the tick. With no known serial number, or in
        /// another group, it goes on to the polling below while disconnected.
        /// </summary>
        private void timer_Fast_Elapsed1(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                if (FiberLaser != null)
                {
                    FiberLaser.roundSend = true;//开启增强型轮询读取
                    if (win_Running != null)
                    {
                        bool newConnected = FiberLaser.Connected;
                        // The UI property is written only when the state changes, which avoids a
                        // blocking Dispatcher.Invoke on every tick.
                        if (newConnected != connected)
                        {
                            connected = newConnected;
                            Dispatcher.Invoke(() =>
                            {
                                win_Running.Connected = connected;
                            });
                        }
                        if (!newConnected)
                        {
                            gap = 0;
                            DradaVan.DradaVan.ModuleEnum? getMod = null;
                            if (FiberLaser.myGroup == DradaVan.DradaVan.GroupEnum.High_Power_高功率)
                            {
                                getMod = DradaVan.DradaVan.ModuleEnum.MainCtrlBoard;
                            }
                            else if (FiberLaser.myGroup == DradaVan.DradaVan.GroupEnum.Mid_Power_中功率)
                            {
                                getMod = DradaVan.DradaVan.ModuleEnum.ALL;
                            }
                            if (getMod != null)
                            {
                                if (FiberLaser.dic_Module[(DradaVan.DradaVan.ModuleEnum)getMod].SN != null)
                                {
                                    if (FiberLaser.IsTcpClient)
                                    {
                                        // TCP reads are spaced 100 ms apart, so these 5 block the
                                        // tick for about 0.5 s. The serial branch sends 50 reads
                                        // back to back with no pause.
                                        for (int j = 0; j < 5; j++)
                                        {
                                            FiberLaser.Read_SN((DradaVan.DradaVan.ModuleEnum)getMod);
                                            System.Threading.Thread.Sleep(100);
                                        }
                                    }
                                    else
                                    {
                                        for (int j = 0; j < 50; j++)
                                        {
                                            FiberLaser.Read_SN((DradaVan.DradaVan.ModuleEnum)getMod);
                                        }
                                    }
                                    return;
                                }
                            }
                        }
                        // Polling happens only while bufLen is below 5000 and the decryption view
                        // is not decoding. When isCheckKB is set, the tick reads only the group's
                        // power AD value and skips the full info pass and Do_Time.
                        if (FiberLaser.bufLen < 5000)
                        {
                            if (!win_Running.myDecryption1.isDecoding)
                            {
                                if (win_Running.mySetting1.isCheckKB)
                                {
                                    if (FiberLaser.myGroup == DradaVan.DradaVan.GroupEnum.High_Power_高功率)
                                    {
                                        FiberLaser.Read_Power_AD(DradaVan.DradaVan.ModuleEnum.MainCtrlBoard);
                                    }
                                    else if (FiberLaser.myGroup == DradaVan.DradaVan.GroupEnum.Mid_Power_中功率)
                                    {
                                        FiberLaser.Read_3000B_Power_AD(DradaVan.DradaVan.ModuleEnum.ALL);
                                    }
                                    return;
                                }
                                // The reset happens before Read_All_Info, whose pass may increment
                                // gap again.
                                if (gap > 15)
                                {
                                    gap = 0;
                                }
                                // The first polling tick seeds both timestamps. The first sample
                                // record therefore waits a full minute, and the 72-hour save count
                                // starts here.
                                if (dt_Sample == null)
                                {
                                    dt_Sample = DateTime.Now;
                                    dt_Start = DateTime.Now;
                                }
                                Read_All_Info();
                                Do_Time();
                            }
                        }
                        // The CSV log is written only for a connected mid-power device whose
                        // selected module is FPGA-based in the Server role. The casts of
                        // selectedMod throw if it is null, and the catch below absorbs that.
                        if (newConnected && FiberLaser.myGroup == DradaVan.DradaVan.GroupEnum.Mid_Power_中功率)
                        {
                            if (FiberLaser.IsFPGA((DradaVan.DradaVan.ModuleEnum)FiberLaser.selectedMod) && FiberLaser.dic_MFSC_3000W[(DradaVan.DradaVan.ModuleEnum)FiberLaser.selectedMod] == DradaVan.DradaVan.MFSC_3000W_Type.Server)
                            {
                                //3000W只有主控
                                SaveData_3000A();
                            }
                        }

                    }
                }
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Matches timer_Fast_Elapsed1, except that it reads FiberLaser.Connected again at each
        /// check. A change in the link state during the tick can therefore take different branches
        /// within that tick.
        /// </summary>
        private void timer_Fast_Elapsed2(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                if (FiberLaser != null)
                {
                    FiberLaser.roundSend = true;//开启增强型轮询读取
                    if (win_Running != null)
                    {
                        if (connected != FiberLaser.Connected)
                        {
                            connected = FiberLaser.Connected;
                            Dispatcher.Invoke(() =>
                            {
                                win_Running.Connected = connected;
                            });
                        }
                        if (!FiberLaser.Connected)
                        {
                            gap = 0;
                            DradaVan.DradaVan.ModuleEnum? getMod = null;
                            if (FiberLaser.myGroup == DradaVan.DradaVan.GroupEnum.High_Power_高功率)
                            {
                                getMod = DradaVan.DradaVan.ModuleEnum.MainCtrlBoard;
                            }
                            else if (FiberLaser.myGroup == DradaVan.DradaVan.GroupEnum.Mid_Power_中功率)
                            {
                                getMod = DradaVan.DradaVan.ModuleEnum.ALL;
                            }
                            if (getMod != null)
                            {
                                if (FiberLaser.dic_Module[(DradaVan.DradaVan.ModuleEnum)getMod].SN != null)
                                {
                                    if (FiberLaser.IsTcpClient)
                                    {
                                        for (int j = 0; j < 5; j++)
                                        {
                                            FiberLaser.Read_SN((DradaVan.DradaVan.ModuleEnum)getMod);
                                            System.Threading.Thread.Sleep(100);
                                        }
                                    }
                                    else
                                    {
                                        for (int j = 0; j < 50; j++)
                                        {
                                            FiberLaser.Read_SN((DradaVan.DradaVan.ModuleEnum)getMod);
                                        }
                                    }
                                    return;
                                }
                            }
                        }
                        if (FiberLaser.bufLen < 5000)
                        {
                            if (!win_Running.myDecryption1.isDecoding)
                            {
                                if (win_Running.mySetting1.isCheckKB)
                                {
                                    if (FiberLaser.myGroup == DradaVan.DradaVan.GroupEnum.High_Power_高功率)
                                    {
                                        FiberLaser.Read_Power_AD(DradaVan.DradaVan.ModuleEnum.MainCtrlBoard);
                                    }
                                    else if (FiberLaser.myGroup == DradaVan.DradaVan.GroupEnum.Mid_Power_中功率)
                                    {
                                        FiberLaser.Read_3000B_Power_AD(DradaVan.DradaVan.ModuleEnum.ALL);
                                    }
                                    return;
                                }
                                if (gap > 15)
                                {
                                    gap = 0;
                                }
                                if (dt_Sample == null)
                                {
                                    dt_Sample = DateTime.Now;
                                    dt_Start = DateTime.Now;
                                }
                                Read_All_Info();
                                Do_Time();
                            }
                        }
                        if (FiberLaser.Connected && FiberLaser.myGroup == DradaVan.DradaVan.GroupEnum.Mid_Power_中功率)
                        {
                            if (FiberLaser.IsFPGA((DradaVan.DradaVan.ModuleEnum)FiberLaser.selectedMod) && FiberLaser.dic_MFSC_3000W[(DradaVan.DradaVan.ModuleEnum)FiberLaser.selectedMod] == DradaVan.DradaVan.MFSC_3000W_Type.Server)
                            {
                                //3000W只有主控
                                SaveData_3000A();
                            }
                        }

                    }
                }
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Extends the variant above in three ways. On disconnect it collapses the mixed-mode
        /// expander. The reconnect reads are guarded by reConnecting. After each full read pass it
        /// initialises the charts on the UI thread.
        /// </summary>
        private void timer_Fast_Elapsed3(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                if (FiberLaser != null)
                {
                    FiberLaser.roundSend = true;//开启增强型轮询读取
                    if (win_Running != null)
                    {
                        if (connected != FiberLaser.Connected)
                        {
                            connected = FiberLaser.Connected;
                            Dispatcher.Invoke(() =>
                            {
                                win_Running.Connected = connected;
                            });
                        }
                        if (!FiberLaser.Connected)
                        {
                            Dispatcher.Invoke(() =>
                            {
                                // Collapsing is done on the UI thread, and only when the expander
                                // is open.
                                if (win_Running.myPublicPart1.expander_Mode_Mixed.IsExpanded)
                                {
                                    win_Running.myPublicPart1.expander_Mode_Mixed.IsExpanded = false;
                                }
                            });

                            // A tick that arrives while another tick is still in the serial number
                            // loop returns at once, so the reconnect reads never run twice at the
                            // same time.
                            if (reConnecting)
                            {
                                return;
                            }
                            reConnecting = true;
                            try
                            {
                            gap = 0;
                            DradaVan.DradaVan.ModuleEnum? getMod = null;
                            if (FiberLaser.myGroup == DradaVan.DradaVan.GroupEnum.High_Power_高功率)
                            {
                                getMod = DradaVan.DradaVan.ModuleEnum.MainCtrlBoard;
                            }
                            else if (FiberLaser.myGroup == DradaVan.DradaVan.GroupEnum.Mid_Power_中功率)
                            {
                                getMod = DradaVan.DradaVan.ModuleEnum.ALL;
                            }
                            if (getMod != null)
                            {
                                if (FiberLaser.dic_Module[(DradaVan.DradaVan.ModuleEnum)getMod].SN != null)
                                {
                                    if (FiberLaser.IsTcpClient)
                                    {
                                        for (int j = 0; j < 5; j++)
                                        {
                                            FiberLaser.Read_SN((DradaVan.DradaVan.ModuleEnum)getMod);
                                            System.Threading.Thread.Sleep(100);
                                        }
                                    }
                                    else
                                    {
                                        for (int j = 0; j < 50; j++)
                                        {
                                            FiberLaser.Read_SN((DradaVan.DradaVan.ModuleEnum)getMod);
                                        }
                                    }

                                    // reConnecting is cleared on both exit paths, and also when an
                                    // exception is thrown, so later reconnect attempts still run.
                                    reConnecting = false;
                                    return;
                                }
                            }
                            // This point is reached when no serial number was known or the group
                            // is neither power class. The flag is cleared and the tick falls
                            // through to the polling below while still disconnected.
                            reConnecting = false;
                            }
                            finally
                            {
                                reConnecting = false;
                            }
                        }
                        if (FiberLaser.bufLen < 5000)
                        {
                            if (!win_Running.myDecryption1.isDecoding)
                            {
                                if (win_Running.mySetting1.isCheckKB)
                                {
                                    if (FiberLaser.myGroup == DradaVan.DradaVan.GroupEnum.High_Power_高功率)
                                    {
                                        FiberLaser.Read_Power_AD(DradaVan.DradaVan.ModuleEnum.MainCtrlBoard);
                                    }
                                    else if (FiberLaser.myGroup == DradaVan.DradaVan.GroupEnum.Mid_Power_中功率)
                                    {
                                        FiberLaser.Read_3000B_Power_AD(DradaVan.DradaVan.ModuleEnum.ALL);
                                    }
                                    return;
                                }
                                if (gap > 15)
                                {
                                    gap = 0;
                                }
                                if (dt_Sample == null)
                                {
                                    dt_Sample = DateTime.Now;
                                    dt_Start = DateTime.Now;
                                }
                                Read_All_Info();
                                Do_Time();

                                // Chart initialisation follows every completed read pass. Invoke
                                // blocks this tick until it is done.
                                Dispatcher.Invoke(() =>
                                {
                                    if (win_Running != null)
                                    {
                                        win_Running.myCharts1.Init(FiberLaser);
                                    }
                                });
                            }
                        }
                        if (FiberLaser.Connected && FiberLaser.myGroup == DradaVan.DradaVan.GroupEnum.Mid_Power_中功率)
                        {
                            if (FiberLaser.IsFPGA((DradaVan.DradaVan.ModuleEnum)FiberLaser.selectedMod) && FiberLaser.dic_MFSC_3000W[(DradaVan.DradaVan.ModuleEnum)FiberLaser.selectedMod] == DradaVan.DradaVan.MFSC_3000W_Type.Server)
                            {
                                //3000W只有主控
                                SaveData_3000A();
                            }
                        }

                    }
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Main fast timer handler. On disconnect it shows the last receive times and clears the
        /// current buffers. It then re-reads serial numbers from ALL and then
        /// MainCtrlBoard, whatever the group, even if none was known before.
        /// </summary>
        private void timer_Fast_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                if (FiberLaser != null)
                {
                    FiberLaser.roundSend = true;//开启增强型轮询读取
                    if (win_Running != null)
                    {
                        if (connected != FiberLaser.Connected)
                        {
                            connected = FiberLaser.Connected;
                            Dispatcher.Invoke(() =>
                            {
                                win_Running.Connected = connected;
                            });
                        }
                        if (!FiberLaser.Connected)
                        {
                            Dispatcher.Invoke(() =>
                            {
                                // While disconnected, the window shows the last checked and
                                // unchecked receive times, and the current buffers are cleared on
                                // every disconnected tick. This runs before the reConnecting
                                // check, so it happens even when another tick is reconnecting.
                                win_Running.lb_Value_last_TimeStr_Receive_Unchecked.Content = FiberLaser.last_TimeStr_Receive_Unchecked;
                                win_Running.lb_Value_last_TimeStr_Receive_Checked.Content = FiberLaser.last_TimeStr_Receive_Checked;

                                if (win_Running.myPublicPart1.expander_Mode_Mixed.IsExpanded)
                                {
                                    win_Running.myPublicPart1.expander_Mode_Mixed.IsExpanded = false;
                                }
                                win_Running.myMonitor1.ClearBuf_Current();
                            });

                            if (reConnecting)
                            {
                                return;
                            }
                            reConnecting = true;
                            try
                            {
                            // Unlike the variants above, this path always reads both addresses and
                            // then returns. No polling or logging happens until the link is back.
                            gap = 0;
                            //不管是3KW还是非3KW
                            //都连接主控
                            DradaVan.DradaVan.ModuleEnum getMod = DradaVan.DradaVan.ModuleEnum.ALL;
                            // With TCP, each 5-read group spaces its reads by 100 ms, so the two
                            // groups together block this tick for about 1 s. reConnecting stops
                            // other ticks from re-entering meanwhile. The TCP server (whose sends
                            // each wait for completion and stay in the resend queue until answered
                            // or dropped after 10 checks) takes the TCP branch as well: 50 reads of
                            // the address the laser lacks would hold its polling back for minutes.
                            if (FiberLaser.IsTcpClient || isTCP_Server)
                            {
                                for (int j = 0; j < 5; j++)
                                {
                                    FiberLaser.Read_SN(getMod);
                                    System.Threading.Thread.Sleep(100);
                                }
                            }
                            else
                            {
                                // The serial link gets 50 reads per address with no delay between
                                // them.
                                for (int j = 0; j < 50; j++)
                                {
                                    FiberLaser.Read_SN(getMod);
                                }
                            }
                            //读通讯开关
                            getMod = DradaVan.DradaVan.ModuleEnum.MainCtrlBoard;
                            if (FiberLaser.IsTcpClient || isTCP_Server)
                            {
                                for (int j = 0; j < 5; j++)
                                {
                                    FiberLaser.Read_SN(getMod);
                                    System.Threading.Thread.Sleep(100);
                                }
                            }
                            else
                            {
                                for (int j = 0; j < 50; j++)
                                {
                                    FiberLaser.Read_SN(getMod);
                                }
                            }

                            reConnecting = false;
                            return;
                            }
                            finally
                            {
                                reConnecting = false;
                            }
                        }
                        if (FiberLaser.bufLen < 5000)
                        {
                            if (!win_Running.myDecryption1.isDecoding)
                            {
                                if (win_Running.mySetting1.isCheckKB)
                                {
                                    if (FiberLaser.myGroup == DradaVan.DradaVan.GroupEnum.High_Power_高功率)
                                    {
                                        FiberLaser.Read_Power_AD(DradaVan.DradaVan.ModuleEnum.MainCtrlBoard);
                                    }
                                    else if (FiberLaser.myGroup == DradaVan.DradaVan.GroupEnum.Mid_Power_中功率)
                                    {
                                        FiberLaser.Read_3000B_Power_AD(DradaVan.DradaVan.ModuleEnum.ALL);
                                    }
                                    return;
                                }
                                if (gap > 15)
                                {
                                    gap = 0;
                                }
                                if (dt_Sample == null)
                                {
                                    dt_Sample = DateTime.Now;
                                    dt_Start = DateTime.Now;
                                }
                                Read_All_Info();
                                Do_Time();

                                // Charts are reinitialised on the UI thread after each full pass,
                                // as in timer_Fast_Elapsed3.
                                Dispatcher.Invoke(() =>
                                {
                                    if (win_Running != null)
                                    {
                                        win_Running.myCharts1.Init(FiberLaser);
                                    }
                                });
                            }
                        }
                        if (FiberLaser.Connected && FiberLaser.myGroup == DradaVan.DradaVan.GroupEnum.Mid_Power_中功率)
                        {
                            // && binds tighter than ||, so a checked log_Temp alone triggers
                            // logging, and in that case the FPGA and Server lookups are not
                            // evaluated. Without log_Temp, logging needs both conditions.
                            if (log_Temp || FiberLaser.IsFPGA((DradaVan.DradaVan.ModuleEnum)FiberLaser.selectedMod) && FiberLaser.dic_MFSC_3000W[(DradaVan.DradaVan.ModuleEnum)FiberLaser.selectedMod] == DradaVan.DradaVan.MFSC_3000W_Type.Server)
                            {
                                //3000W只有主控；菜单“温度记录”勾选时也记录
                                SaveData_3000A();
                            }
                        }

                    }
                }
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Appends one chart sample stamped with the current time. It runs on the UI thread and
        /// only when both FiberLaser and win_Running exist.
        /// </summary>
        private void timer_Charts_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                if (FiberLaser != null)
                {
                    if (win_Running != null)
                    {
                        Dispatcher.Invoke(() =>
                        {
                            win_Running.myCharts1.Update_Buffer(FiberLaser, DateTime.Now);
                        });
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Builds one CSV line on the UI thread from the monitor's displayed values and passes it
        /// to dataSaver. The fields, in order, are a timestamp, I1 to I12, V1 to V4, red, forward,
        /// back, water flow, and nine temperature or humidity bar values: 30 fields, each followed
        /// by a comma, so the line ends with a trailing comma. The values are whatever the controls
        /// show at that moment.
        /// </summary>
        private void SaveData_3000A()
        {
            Dispatcher.Invoke(() =>
            {
                // 3000W 服务器机型没有种子源出水温度时不记录；菜单“温度记录”勾选时照常记录（没有应答填写该值）
                if (!log_Temp && win_Running.myMonitor1.lb_SeedWBT_Outlet.Content.ToString() == "NaN")
                {
                    return;
                }
                // In a .NET custom format the "/" is replaced by the current culture's date
                // separator, so the exact date text can vary with the system locale.
                string msg = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + ",";
                msg += win_Running.myMonitor1.txt_I1.Text + ",";
                msg += win_Running.myMonitor1.txt_I2.Text + ",";
                msg += win_Running.myMonitor1.txt_I3.Text + ",";
                msg += win_Running.myMonitor1.txt_I4.Text + ",";
                msg += win_Running.myMonitor1.txt_I5.Text + ",";
                msg += win_Running.myMonitor1.txt_I6.Text + ",";
                msg += win_Running.myMonitor1.txt_I7.Text + ",";
                msg += win_Running.myMonitor1.txt_I8.Text + ",";
                msg += win_Running.myMonitor1.txt_I9.Text + ",";
                msg += win_Running.myMonitor1.txt_I10.Text + ",";
                msg += win_Running.myMonitor1.txt_I11.Text + ",";
                msg += win_Running.myMonitor1.txt_I12.Text + ",";
                msg += win_Running.myMonitor1.txt_V1.Text + ",";
                msg += win_Running.myMonitor1.txt_V2.Text + ",";
                msg += win_Running.myMonitor1.txt_V3.Text + ",";
                msg += win_Running.myMonitor1.txt_V4.Text + ",";
                msg += win_Running.myMonitor1.txt_Red_Single.Text + ",";
                msg += win_Running.myMonitor1.txt_Forward_Single.Text + ",";
                // Commas are removed from the back value so that it stays one CSV column. For
                // example, "1,234" becomes "1234". No other field is changed.
                string s1 = win_Running.myMonitor1.txt_Back_Single.Text.Replace(",", "");
                msg += s1 + ",";
                msg += win_Running.myMonitor1.txt_WaterFlow_Single.Text + ",";
                msg += win_Running.myMonitor1.bar_QBHT_Single.Value + ",";
                msg += win_Running.myMonitor1.bar_EWBT_Single.Value + ",";
                msg += win_Running.myMonitor1.bar_OMT_Single.Value + ",";
                msg += win_Running.myMonitor1.bar_OMH_Single.Value + ",";
                msg += win_Running.myMonitor1.bar_CombinerT_Single.Value + ",";
                msg += win_Running.myMonitor1.bar_WBT_Inlet.Value + ",";
                msg += win_Running.myMonitor1.bar_WBT_Outlet.Value + ",";
                msg += win_Running.myMonitor1.bar_SeedWBT_Inlet.Value + ",";
                msg += win_Running.myMonitor1.bar_SeedWBT_Outlet.Value + ",";
                dataSaver.Save(false, msg);
            });
        }
        private void FiberLaser_Write_CallBack()
        {
        }
        /// <summary>
        /// The fast timer is stopped while the window is dragged. DragMove blocks until the button
        /// is released and throws InvalidOperationException when the left button is not pressed,
        /// which the empty catch absorbs. Polling resumes in Window_MouseLeftButtonUp.
        /// </summary>
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            timer_Fast.Stop();
            try
            {
                DragMove();
            }
            catch
            {
            }
        }
        private void Window_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            timer_Fast.Start();
        }
        /// <summary>
        /// Ctrl+Alt+Shift+T hides the mode, COM, ZLAN and IP inputs, shows a focused password box
        /// and sets isTCP_Server. That flag makes timer_Fast_Elapsed pace its reconnect reads the
        /// TCP way. Each modifier is tested on its own, so holding further keys as well still
        /// matches.
        /// </summary>
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.KeyboardDevice.Modifiers & ModifierKeys.Control) == ModifierKeys.Control
                && (e.KeyboardDevice.Modifiers & ModifierKeys.Alt) == ModifierKeys.Alt
                && (e.KeyboardDevice.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift)
            {
                if (e.Key == Key.T)
                {
                    comboBox_Mode.Visibility = Visibility.Hidden;
                    comboBox_COM.Visibility = Visibility.Hidden;
                    comboBox_ZLAN.Visibility = Visibility.Hidden;
                    txt_IP.Visibility = Visibility.Hidden;
                    lb_Password.Visibility = Visibility.Visible;
                    txt_Password.Visibility = Visibility.Visible;
                    txt_Password.Focus();
                    isTCP_Server = true;
                }
            }
        }
        /// <summary>
        /// The port list is rebuilt every time the drop-down opens, so it includes ports added or
        /// removed since the last open.
        /// </summary>
        private void comboBox_COM_DropDownOpened(object sender, EventArgs e)
        {
            UpdateCOM();
        }
        private void UpdateCOM_old()
        {
            object selected = comboBox_COM.SelectedItem;
            comboBox_COM.Items.Clear();
            foreach (string port in SerialPort.GetPortNames())
            {
                comboBox_COM.Items.Insert(comboBox_COM.Items.Count, port);
            }
            if (selected == null)
            {
                comboBox_COM.SelectedIndex = -1;
            }
            else
            {
                foreach (string item in comboBox_COM.Items)
                {
                    if (item == selected.ToString())
                    {
                        comboBox_COM.SelectedItem = item;
                        return;
                    }
                }
                comboBox_COM.SelectedIndex = -1;
            }
            if (comboBox_COM.SelectedIndex == -1 && comboBox_COM.Items.Count > 0)
            {
                comboBox_COM.SelectedIndex = 0;
            }
        }
        /// <summary>
        /// Brings the combo box into line with the current serial ports in place and keeps the
        /// selection when that port still exists. With no ports present, the selection is cleared
        /// before the items.
        /// </summary>
        private void UpdateCOM()
        {
            string[] ports = SerialPort.GetPortNames();
            if (ports == null || !(ports.Count() > 0))
            {
                comboBox_COM.SelectedIndex = -1;
                comboBox_COM.Items.Clear();
            }
            else
            {
                object selected = comboBox_COM.SelectedItem;
                int count = comboBox_COM.Items.Count;
                // Items are removed from the end backwards, so each removal leaves the indices
                // still to be checked unchanged. Contains<object> compares the boxed strings by
                // value.
                for (int i = count - 1; i >= 0; i--)
                {
                    if (!ports.Contains<object>(comboBox_COM.Items[i]))
                    {
                        comboBox_COM.Items.RemoveAt(i);
                    }
                }
                // Example: items [COM1, COM3] with ports [COM3, COM4] end up as [COM3, COM4]. A
                // selected COM3 stays selected at index 0.
                foreach (string port in ports)
                {
                    if (!comboBox_COM.Items.Contains(port))
                    {
                        comboBox_COM.Items.Add(port);
                    }
                }
                if (selected == null)
                {
                    comboBox_COM.SelectedIndex = 0;
                }
                else
                {
                    // If the selected port was removed, IndexOf returns -1 and the first port is
                    // selected. Example: with COM1 selected in the case above, COM4's list falls
                    // back to COM3 at index 0.
                    int index = comboBox_COM.Items.IndexOf(selected);
                    if (index == -1)
                    {
                        comboBox_COM.SelectedIndex = 0;
                    }
                    else
                    {
                        comboBox_COM.SelectedIndex = index;
                    }
                }
            }
        }
    }
}
