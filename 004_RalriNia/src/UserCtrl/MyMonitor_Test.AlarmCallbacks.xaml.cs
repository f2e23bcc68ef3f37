/*
 * Turns status and alarm callbacks from the laser modules into indicator LEDs on the monitor and
 * entries in the log. Each callback gets a module and a value. It changes LED state on the UI
 * thread through Dispatcher.Invoke and passes state, alarm or warning records to log_CallBack
 * through the SaveRecord helpers. E-stop and lock alarms keep a nullable flag per module in
 * FiberLaser.alarmTimes, or in FiberLaser.mainBoard_AlarmTimes for the main board, so a record is
 * written only when the value changes. The lock callbacks then call Refresh_Alarm_LockFlag, which
 * merges every lock flag into one Locked indicator.
 */
using DevExpress.Xpf.Charts;
using ExcelClass;
using DradaVan;
using System.CodeDom;
using System.Collections.Concurrent;
using System.IO.Ports;
using System.Management;
using System.Runtime.CompilerServices;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Media.Media3D;
using System.Windows.Threading;
using static DradaVan.DradaVan;

namespace RalriNia.UserCtrl
{
    /// <summary>
    /// MyMonitor_Test.xaml 的交互逻辑
    /// </summary>
    public partial class MyMonitor_Test : UserControl
    {
        /// <summary>
        /// Setting this property stores the value in the connected field and drives the COM LED
        /// straight away: true lights it green and false turns it off. Reading returns the stored
        /// field and touches no LED.
        /// </summary>
        public bool Connected
        {
            set
            {
                connected = value;
                if (connected)
                    myLED_COM.Green();
                else
                    myLED_COM.OFF();
            }
            get { return connected; }
        }
        #region Alarm
        /// <summary>
        /// Runs every per-signal refresh one after another, so every alarm indicator is redrawn
        /// from the current state. The lock indicator is not in this list; the lock callbacks
        /// refresh it through Refresh_Alarm_LockFlag.
        /// </summary>
        public void Refresh_Alarm()
        {
            Refresh_Alarm_All();
            Refresh_Alarm_OverVoltage();
            Refresh_Alarm_OMH();
            Refresh_Alarm_OMT();
            Refresh_Alarm_OWBT();
            Refresh_Alarm_EWBT();
            Refresh_Alarm_QBH();
            Refresh_Alarm_RedCurr();
            Refresh_Alarm_WaterFlow();
            Refresh_Alarm_ReturnLight();
            Refresh_Alarm_ForwardLight();
            Refresh_Alarm_PumpI();
            Refresh_Alarm_PumpT();
            Refresh_Alarm_RedSwitch();
            Refresh_Alarm_Laser();
            Refresh_Alarm_PowerRun();
            Refresh_Alarm_Communication();
            Refresh_Alarm_LaserError();
            Refresh_Alarm_CombinerForwardLight();
            Refresh_Alarm_CouplerT();
            Refresh_Alarm_WBT_Inlet();
            Refresh_Alarm_WBT_Outlet();
            Refresh_Alarm_SeedWBT_Inlet();
            Refresh_Alarm_SeedWBT_Outlet();
            Refresh_Alarm_FPGA_Load_or_HandShake();
            Refresh_Alarm_PD();
            Refresh_Alarm_PumpI_Single();
            Refresh_Alarm_OverVoltage_Single();
            Refresh_Alarm_BoxT();
            Refresh_Alarm_BoxH();
            Refresh_Alarm_CPST1();
            Refresh_Alarm_CPST2();
            Refresh_Alarm_PumpT_Second();
            Refresh_Alarm_WBT_First();
            Refresh_Alarm_WBT_Second();
        }
        /// <summary>
        /// Writes a State_Feedback record that turns the bool into the text "ON" or "OFF". For
        /// example, value false logs key with "OFF". If no log_CallBack is assigned, nothing is
        /// written. Dispatcher.Invoke blocks the calling thread until the UI thread has run the
        /// lambda.
        /// </summary>
        private void SaveRecord_Status(DradaVan.ModuleEnum mod, string key, bool value)
        {
            string strIsOn = "OFF";
            if (value) strIsOn = "ON";
            Dispatcher.Invoke(() =>
            {
                if (log_CallBack != null)
                    log_CallBack(mod, ExcelClass.logType.State_Feedback, key, strIsOn);
            });
        }
        /// <summary>
        /// Same as the string overload, but the key is the LED's current caption. The caption is
        /// read inside the Invoke lambda, so the UI element is accessed on its own thread.
        /// </summary>
        private void SaveRecord_Status(DradaVan.ModuleEnum mod, MyLED led, bool value)
        {
            string strIsOn = "OFF";
            if (value) strIsOn = "ON";
            Dispatcher.Invoke(() =>
            {
                if (log_CallBack != null)
                    log_CallBack(mod, ExcelClass.logType.State_Feedback, led.Text, strIsOn);
            });
        }
        /// <summary>
        /// A true value adds an Alarm record under key, and false writes a Remove_Alarm record
        /// under the same key. The key is what pairs a raise with its clear in the log.
        /// </summary>
        private void SaveRecord_Alarm(DradaVan.ModuleEnum mod, string key, bool value)
        {
            Dispatcher.Invoke(() =>
            {
                if (log_CallBack != null)
                {
                    if (value)
                        log_CallBack(mod, ExcelClass.logType.Alarm, key);
                    else
                        log_CallBack(mod, ExcelClass.logType.Remove_Alarm, key);
                }
            });
        }
        /// <summary>
        /// Warning counterpart of the bool SaveRecord_Alarm: true logs Warning and false logs
        /// Remove_Warning under the same key.
        /// </summary>
        private void SaveRecord_Warning(DradaVan.ModuleEnum mod, string key, bool value)
        {
            Dispatcher.Invoke(() =>
            {
                if (log_CallBack != null)
                {
                    if (value)
                        log_CallBack(mod, ExcelClass.logType.Warning, key);
                    else
                        log_CallBack(mod, ExcelClass.logType.Remove_Warning, key);
                }
            });
        }
        /// <summary>
        /// Writes an Alarm record with extra detail text. This overload has no removal branch, so
        /// it suits one-off events such as the expiry notices.
        /// </summary>
        private void SaveRecord_Alarm(DradaVan.ModuleEnum mod, string key, string value)
        {
            Dispatcher.Invoke(() =>
            {
                if (log_CallBack != null)
                    log_CallBack(mod, ExcelClass.logType.Alarm, key, value);
            });
        }
        /// <summary>
        /// Writes a Warning record with key and detail text. Like the string alarm overload, it
        /// never writes a removal record.
        /// </summary>
        private void SaveRecord_Warning(DradaVan.ModuleEnum mod, string key, string value)
        {
            Dispatcher.Invoke(() =>
            {
                if (log_CallBack != null)
                    log_CallBack(mod, ExcelClass.logType.Warning, key, value);
            });
        }
        /// <summary>
        /// Bool alarm record keyed by the LED caption, which is read on the UI thread inside the
        /// lambda. True raises the alarm and false clears it.
        /// </summary>
        private void SaveRecord_Alarm(DradaVan.ModuleEnum mod, MyLED led, bool value)
        {
            Dispatcher.Invoke(() =>
            {
                if (log_CallBack != null)
                {
                    if (value)
                        log_CallBack(mod, ExcelClass.logType.Alarm, led.Text);
                    else
                        log_CallBack(mod, ExcelClass.logType.Remove_Alarm, led.Text);
                }
            });
        }
        /// <summary>
        /// Bool warning record keyed by the LED caption: true logs Warning and false logs
        /// Remove_Warning.
        /// </summary>
        private void SaveRecord_Warning(DradaVan.ModuleEnum mod, MyLED led, bool value)
        {
            Dispatcher.Invoke(() =>
            {
                if (log_CallBack != null)
                {
                    if (value)
                        log_CallBack(mod, ExcelClass.logType.Warning, led.Text);
                    else
                        log_CallBack(mod, ExcelClass.logType.Remove_Warning, led.Text);
                }
            });
        }
        #endregion
        #region CallBack
        /// <summary>
        /// The four external-line callbacks differ only in which LED they hand to the shared
        /// FiberLaser_CallBack_OuterLine.
        /// </summary>
        private void FiberLaser_CallBack_OuterLine_PWM(ModuleEnum mod, bool isOn)
        {
            FiberLaser_CallBack_OuterLine(mod, myLED_Ex_PWM, isOn);
        }
        private void FiberLaser_CallBack_OuterLine_Ctrl(ModuleEnum mod, bool isOn)
        {
            FiberLaser_CallBack_OuterLine(mod, myLED_Ex_Ctrl, isOn);
        }
        private void FiberLaser_CallBack_OuterLine_10Vol(ModuleEnum mod, bool isOn)
        {
            FiberLaser_CallBack_OuterLine(mod, myLED_Ex_10V, isOn);
        }
        private void FiberLaser_CallBack_OuterLine_EN(ModuleEnum mod, bool isOn)
        {
            FiberLaser_CallBack_OuterLine(mod, myLED_Ex_EN, isOn);
        }
        /// <summary>
        /// Updates an external-line LED only for the module that matches the configured group. It
        /// writes no log record.
        /// </summary>
        private void FiberLaser_CallBack_OuterLine(ModuleEnum mod, MyLED led, bool isOn)
        {
            // With GroupEnum.OnlyMainBoard only MainBoard reports count, and with
            // GroupEnum.Multiple only MixMod reports count. Any other pairing of group and module
            // is ignored, so a report from a module outside the active group cannot change the
            // LED.
            if (FiberLaser.myGroup == GroupEnum.OnlyMainBoard && mod == ModuleEnum.MainBoard ||
                FiberLaser.myGroup == GroupEnum.Multiple && mod == ModuleEnum.MixMod)
            {
                Dispatcher.Invoke(() =>
                {
                    if (isOn)
                        led.Green();
                    else
                        led.OFF();
                });
            }
        }
        /// <summary>
        /// Stores the laser-on state in laser_ON only for MixMod or MainBoard reports and changes
        /// no UI. Reports from other modules are dropped.
        /// </summary>
        private void FiberLaser_CallBack_SIM_Ctrl(ModuleEnum mod, bool isOn)
        {
            if (mod == ModuleEnum.MixMod || mod == ModuleEnum.MainBoard)
            {
                laser_ON = isOn;
            }
        }

        /// <summary>
        /// Refreshes the power-run indicator for every module.
        /// </summary>
        private void FiberLaser_CallBack_PowerRun(ModuleEnum mod, bool isOn)
        {
            // MainBoard reports are not logged. Every other module writes an ON/OFF State_Feedback
            // record keyed by the power-run LED caption.
            if (mod != ModuleEnum.MainBoard)
                SaveRecord_Status(mod, myLED_PowerRun, isOn);
            Refresh_Alarm_PowerRun();
        }
        /// <summary>
        /// Logs the laser-on state under the laser LED caption, then redraws the laser indicator.
        /// </summary>
        private void FiberLaser_CallBack_LaserOn(ModuleEnum mod, bool isOn)
        {
            SaveRecord_Status(mod, myLED_Laser, isOn);
            Refresh_Alarm_Laser();
        }
        /// <summary>
        /// Redraws the red-switch indicator first, then logs the state under the red LED caption.
        /// </summary>
        private void FiberLaser_CallBack_Red_Switch(ModuleEnum mod, bool isOn)
        {
            Refresh_Alarm_RedSwitch();
            SaveRecord_Status(mod, myLED_Red, isOn);
        }
        /// <summary>
        /// Only MixMod and MainBoard reports are handled. Other modules change neither the LED nor
        /// the log.
        /// </summary>
        private void FiberLaser_CallBack_E_Stop(ModuleEnum mod, bool isOn)
        {
            if (mod == ModuleEnum.MixMod || mod == ModuleEnum.MainBoard)
            {
                Dispatcher.Invoke(() =>
                {
                    // isOn means the emergency stop is active, so the LED is inverted: active
                    // shows red and released shows green.
                    if (!isOn)
                        myLED_E_Stop.Green();
                    else
                        myLED_E_Stop.Red();
                });

                // MixMod keeps its last E-stop value in alarmTimes[mod]. MainBoard keeps it in
                // mainBoard_AlarmTimes. Both use the same rule for when to log.
                if (mod == ModuleEnum.MixMod)
                {
                    // The first report sets the baseline. It is logged only if it is already
                    // active, so a released stop at startup makes no record. Later reports are
                    // logged only on change. Example: null then true logs Alarm, true again logs
                    // nothing, and then false logs Remove_Alarm.
                    if (!FiberLaser.alarmTimes[mod].E_Stop.HasValue)
                    {
                        if (isOn)
                            SaveRecord_Alarm(mod, myLED_E_Stop, isOn);
                        FiberLaser.alarmTimes[mod].E_Stop = isOn;
                    }
                    else if (FiberLaser.alarmTimes[mod].E_Stop.Value != isOn)
                    {
                        SaveRecord_Alarm(mod, myLED_E_Stop, isOn);
                        FiberLaser.alarmTimes[mod].E_Stop = isOn;
                    }
                }
                else
                {
                    // MainBoard branch, using the same baseline-then-change rule on
                    // mainBoard_AlarmTimes.E_Stop.
                    if (!FiberLaser.mainBoard_AlarmTimes.E_Stop.HasValue)
                    {
                        if (isOn)
                            SaveRecord_Alarm(mod, myLED_E_Stop, isOn);
                        FiberLaser.mainBoard_AlarmTimes.E_Stop = isOn;
                    }
                    else if (FiberLaser.mainBoard_AlarmTimes.E_Stop.Value != isOn)
                    {
                        SaveRecord_Alarm(mod, myLED_E_Stop, isOn);
                        FiberLaser.mainBoard_AlarmTimes.E_Stop = isOn;
                    }
                }
            }
        }

        /// <summary>
        /// Redraws the expiry LED on the UI thread from the current due checks. The manufacturer
        /// check comes first, so if both are due the label ends in "(MFGR)"/"(厂家)", for example
        /// "Expirated(MFGR)" in English. When neither is due the LED turns green, but the label
        /// keeps the base "Expirated"/"使用到期" text with no suffix.
        /// </summary>
        private void Refresh_Expire()
        {
            Dispatcher.Invoke(() =>
            {
                string strShow = "使用到期";
                if (MainWindow.isEnglish) strShow = "Expirated";
                if (FiberLaser.IsDue_Manufacturer())
                {
                    myLED_Expire.Red();
                    if (MainWindow.isEnglish) strShow += "(MFGR)";
                    else strShow += "(厂家)";
                }
                else if (FiberLaser.IsDue_Agent())
                {
                    myLED_Expire.Red();
                    if (MainWindow.isEnglish) strShow += "(Agent)";
                    else strShow += "(代理商)";
                }
                else
                    myLED_Expire.Green();
                myLED_Expire.Text = strShow;
            });
        }
        /// <summary>
        /// Always refreshes the expiry LED. Only a positive code also shows a message box and logs
        /// an alarm, so a code of 0 or less just redraws the LED.
        /// </summary>
        private void FiberLaser_CallBack_Due_Manufacturer(ModuleEnum mod, int obj)
        {
            Refresh_Expire();
            // For example, obj 3 in Chinese shows "厂家加密到期！\n代号：NO.3" with the module name as the
            // title. It then logs key "使用到期" with value "厂家代号：NO.3".
            if (obj > 0)
            {
                if (MainWindow.isEnglish)
                    MessageBox.Show("The manufacturer encryption expires！\nCode：NO." + obj, mod.ToString());
                else
                    MessageBox.Show("厂家加密到期！\n代号：NO." + obj, mod.ToString());

                // The record goes through the string SaveRecord_Alarm, so it has no matching
                // removal. Each positive code adds a new entry.
                Dispatcher.Invoke(() =>
                {
                    string strExpired = "使用到期";
                    if (MainWindow.isEnglish) strExpired = "Expirated";
                    string strFirst = "厂家代号：NO.";
                    if (MainWindow.isEnglish) strFirst = "The manufacturer Code：NO.";
                    SaveRecord_Alarm(mod, strExpired, strFirst + obj);
                });
            }
        }
        /// <summary>
        /// Agent counterpart of the manufacturer expiry callback. It also skips the message and the
        /// record when the code is 0 or less. In English, code 5 logs "Expirated" with "The agent
        /// Code：NO.5".
        /// </summary>
        private void FiberLaser_CallBack_Due_Agent(ModuleEnum mod, int obj)
        {
            Refresh_Expire();
            if (obj > 0)
            {
                if (MainWindow.isEnglish)
                    MessageBox.Show("The agent encryption expires！\nCode：NO." + obj, mod.ToString());
                else
                    MessageBox.Show("代理商加密到期！\n代号：NO." + obj, mod.ToString());
                Dispatcher.Invoke(() =>
                {
                    string strExpired = "使用到期";
                    if (MainWindow.isEnglish) strExpired = "Expirated";
                    string strFirst = "代理商代号：NO.";
                    if (MainWindow.isEnglish) strFirst = "The agent Code：NO.";
                    SaveRecord_Alarm(mod, strExpired, strFirst + obj);
                });
            }
        }

        private void FiberLaser_CallBack_Alarm_Lock_Old(ModuleEnum mod, bool isOn)
        {
        }
        /// <summary>
        /// Tracks the continuous forward-light lock flag and then redraws the combined lock
        /// indicator.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_Lock(ModuleEnum mod, bool isOn)
        {
            string strLocked = "锁机：连续前向光报警";
            if (MainWindow.isEnglish) strLocked = "Machine Locked: Continuous Forward Light Alarm";
            // Every module except MainBoard is stored in alarmTimes[mod], including MFL_M1 to
            // MFL_M12. Refresh_Alarm_LockFlag checks those forward-light flags one by one.
            if (mod != ModuleEnum.MainBoard)
            {
                // The first report only sets the baseline and is logged only if already locked.
                // After that, only a change writes an Alarm or Remove_Alarm record under the
                // locked text.
                if (!FiberLaser.alarmTimes[mod].Fwd_LockFlag.HasValue)
                {
                    if (isOn)
                        SaveRecord_Alarm(mod, strLocked, isOn);
                    FiberLaser.alarmTimes[mod].Fwd_LockFlag = isOn;
                }
                else
                {
                    // An unchanged value leaves both the log and the stored flag as they are.
                    if (FiberLaser.alarmTimes[mod].Fwd_LockFlag.Value != isOn)
                    {
                        SaveRecord_Alarm(mod, strLocked, isOn);
                        FiberLaser.alarmTimes[mod].Fwd_LockFlag = isOn;
                    }
                }
            }
            else
            {
                // MainBoard keeps its own forward-light lock flag in mainBoard_AlarmTimes and logs
                // it with the same rule.
                if (!FiberLaser.mainBoard_AlarmTimes.Fwd_LockFlag.HasValue)
                {
                    if (isOn)
                        SaveRecord_Alarm(mod, strLocked, isOn);
                    FiberLaser.mainBoard_AlarmTimes.Fwd_LockFlag = isOn;
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.Fwd_LockFlag.Value != isOn)
                    {
                        SaveRecord_Alarm(mod, strLocked, isOn);
                        FiberLaser.mainBoard_AlarmTimes.Fwd_LockFlag = isOn;
                    }
                }
            }
            // Runs after the flag is stored, so the indicator sees the new value.
            Refresh_Alarm_LockFlag();
        }
        /// <summary>
        /// Back-light lock tracking. Unlike the forward-light lock, only MixMod and MainBoard are
        /// stored. Reports from other modules are neither stored nor logged, but the indicator is
        /// still refreshed.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_Bwd_Lock(ModuleEnum mod, bool isOn)
        {
            string strLocked = "锁机：连续回光报警";
            if (MainWindow.isEnglish) strLocked = "Machine Locked: Continuous Backlight Alarm";
            // Same rule as the other lock flags: the first value is stored and logged only when
            // true, and later values are logged only on change.
            if (mod == ModuleEnum.MixMod)
            {
                if (!FiberLaser.alarmTimes[mod].Bwd_LockFlag.HasValue)
                {
                    if (isOn)
                        SaveRecord_Alarm(mod, strLocked, isOn);
                    FiberLaser.alarmTimes[mod].Bwd_LockFlag = isOn;
                }
                else
                {
                    if (FiberLaser.alarmTimes[mod].Bwd_LockFlag.Value != isOn)
                    {
                        SaveRecord_Alarm(mod, strLocked, isOn);
                        FiberLaser.alarmTimes[mod].Bwd_LockFlag = isOn;
                    }
                }
            }
            else if (mod == ModuleEnum.MainBoard)
            {
                if (!FiberLaser.mainBoard_AlarmTimes.Bwd_LockFlag.HasValue)
                {
                    if (isOn)
                        SaveRecord_Alarm(mod, strLocked, isOn);
                    FiberLaser.mainBoard_AlarmTimes.Bwd_LockFlag = isOn;
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.Bwd_LockFlag.Value != isOn)
                    {
                        SaveRecord_Alarm(mod, strLocked, isOn);
                        FiberLaser.mainBoard_AlarmTimes.Bwd_LockFlag = isOn;
                    }
                }
            }
            Refresh_Alarm_LockFlag();
        }
        /// <summary>
        /// QBH-temperature lock tracking, limited like the back-light lock to MixMod and MainBoard.
        /// The combined indicator is refreshed for every module.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_QBHT_Lock(ModuleEnum mod, bool isOn)
        {
            string strLocked = "锁机：连续QBH温度报警";
            if (MainWindow.isEnglish) strLocked = "Machine Locked: Continuous QBH Temperature Alarm";
            if (mod == ModuleEnum.MixMod)
            {
                if (!FiberLaser.alarmTimes[mod].QBHT_LockFlag.HasValue)
                {
                    if (isOn)
                        SaveRecord_Alarm(mod, strLocked, isOn);
                    FiberLaser.alarmTimes[mod].QBHT_LockFlag = isOn;
                }
                else
                {
                    if (FiberLaser.alarmTimes[mod].QBHT_LockFlag.Value != isOn)
                    {
                        SaveRecord_Alarm(mod, strLocked, isOn);
                        FiberLaser.alarmTimes[mod].QBHT_LockFlag = isOn;
                    }
                }
            }
            else if (mod == ModuleEnum.MainBoard)
            {
                if (!FiberLaser.mainBoard_AlarmTimes.QBHT_LockFlag.HasValue)
                {
                    if (isOn)
                        SaveRecord_Alarm(mod, strLocked, isOn);
                    FiberLaser.mainBoard_AlarmTimes.QBHT_LockFlag = isOn;
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.QBHT_LockFlag.Value != isOn)
                    {
                        SaveRecord_Alarm(mod, strLocked, isOn);
                        FiberLaser.mainBoard_AlarmTimes.QBHT_LockFlag = isOn;
                    }
                }
            }
            Refresh_Alarm_LockFlag();
        }
        /// <summary>
        /// Picks the first active lock in a fixed priority order and shows it on myLED_Locked. The
        /// order is: MainBoard forward, back-light, QBHT; then MixMod forward, back-light, QBHT;
        /// then the forward-light flags of MFL_M1 to MFL_M12. The "== true" tests treat an unset
        /// (null) flag as not locked. The second ShowUnlockWindow argument follows the lock kind in
        /// each branch: 0 for forward light, 1 for back light, 2 for QBHT.
        /// </summary>
        private void Refresh_Alarm_LockFlag()
        {
            Dispatcher.Invoke(() =>
            {
                // is_Lock is set before the checks and cleared only in the final branch, so it
                // ends up true whenever any branch matches.
                is_Lock = true;
                // Example: if MainBoard has no forward-light lock but has a back-light lock, the
                // second branch wins and shows "Locked(MB-Bwd)". Any MixMod or module locks are
                // not shown while that one is active.
                if (FiberLaser.mainBoard_AlarmTimes.Fwd_LockFlag == true)
                {
                    myLED_Locked.Red();
                    if (MainWindow.isEnglish)
                        myLED_Locked.Text = "Locked(MB-Fwd)";
                    else
                        myLED_Locked.Text = "锁机(主控板-前向光)";
                    ShowUnlockWindow(ModuleEnum.MainBoard, 0);
                }
                else if (FiberLaser.mainBoard_AlarmTimes.Bwd_LockFlag == true)
                {
                    myLED_Locked.Red();
                    if (MainWindow.isEnglish)
                        myLED_Locked.Text = "Locked(MB-Bwd)";
                    else
                        myLED_Locked.Text = "锁机(主控板-回光)";
                    ShowUnlockWindow(ModuleEnum.MainBoard, 1);
                }
                else if (FiberLaser.mainBoard_AlarmTimes.QBHT_LockFlag == true)
                {
                    myLED_Locked.Red();
                    if (MainWindow.isEnglish)
                        myLED_Locked.Text = "Locked(MB-QBHT)";
                    else
                        myLED_Locked.Text = "锁机(主控板-QBHT)";
                    ShowUnlockWindow(ModuleEnum.MainBoard, 2);
                }
                else if (FiberLaser.alarmTimes[ModuleEnum.MixMod].Fwd_LockFlag == true)
                {
                    myLED_Locked.Red();
                    if (MainWindow.isEnglish)
                        myLED_Locked.Text = "Locked(Fwd)";
                    else
                        myLED_Locked.Text = "锁机(前向光)";
                    ShowUnlockWindow(ModuleEnum.MixMod, 0);
                }
                else if (FiberLaser.alarmTimes[ModuleEnum.MixMod].Bwd_LockFlag == true)
                {
                    myLED_Locked.Red();
                    if (MainWindow.isEnglish)
                        myLED_Locked.Text = "Locked(Bwd)";
                    else
                        myLED_Locked.Text = "锁机(回光)";
                    ShowUnlockWindow(ModuleEnum.MixMod, 1);
                }
                else if (FiberLaser.alarmTimes[ModuleEnum.MixMod].QBHT_LockFlag == true)
                {
                    myLED_Locked.Red();
                    if (MainWindow.isEnglish)
                        myLED_Locked.Text = "Locked(QBHT)";
                    else
                        myLED_Locked.Text = "锁机(QBHT)";
                    ShowUnlockWindow(ModuleEnum.MixMod, 2);
                }
                else if (FiberLaser.alarmTimes[ModuleEnum.MFL_M1].Fwd_LockFlag == true)
                {
                    myLED_Locked.Red();
                    if (MainWindow.isEnglish)
                        myLED_Locked.Text = "Locked（mod1）";
                    else
                        myLED_Locked.Text = "锁机（模块1）";
                    ShowUnlockWindow(ModuleEnum.MFL_M1, 0);
                }
                else if (FiberLaser.alarmTimes[ModuleEnum.MFL_M2].Fwd_LockFlag == true)
                {
                    myLED_Locked.Red();
                    if (MainWindow.isEnglish)
                        myLED_Locked.Text = "Locked（mod2）";
                    else
                        myLED_Locked.Text = "锁机（模块2）";
                    ShowUnlockWindow(ModuleEnum.MFL_M2, 0);
                }
                else if (FiberLaser.alarmTimes[ModuleEnum.MFL_M3].Fwd_LockFlag == true)
                {
                    myLED_Locked.Red();
                    if (MainWindow.isEnglish)
                        myLED_Locked.Text = "Locked（mod3）";
                    else
                        myLED_Locked.Text = "锁机（模块3）";
                    ShowUnlockWindow(ModuleEnum.MFL_M3, 0);
                }
                else if (FiberLaser.alarmTimes[ModuleEnum.MFL_M4].Fwd_LockFlag == true)
                {
                    myLED_Locked.Red();
                    if (MainWindow.isEnglish)
                        myLED_Locked.Text = "Locked（mod4）";
                    else
                        myLED_Locked.Text = "锁机（模块4）";
                    ShowUnlockWindow(ModuleEnum.MFL_M4, 0);
                }
                else if (FiberLaser.alarmTimes[ModuleEnum.MFL_M5].Fwd_LockFlag == true)
                {
                    myLED_Locked.Red();
                    if (MainWindow.isEnglish)
                        myLED_Locked.Text = "Locked（mod5）";
                    else
                        myLED_Locked.Text = "锁机（模块5）";
                    ShowUnlockWindow(ModuleEnum.MFL_M5, 0);
                }
                else if (FiberLaser.alarmTimes[ModuleEnum.MFL_M6].Fwd_LockFlag == true)
                {
                    myLED_Locked.Red();
                    if (MainWindow.isEnglish)
                        myLED_Locked.Text = "Locked（mod6）";
                    else
                        myLED_Locked.Text = "锁机（模块6）";
                    ShowUnlockWindow(ModuleEnum.MFL_M6, 0);
                }
                else if (FiberLaser.alarmTimes[ModuleEnum.MFL_M7].Fwd_LockFlag == true)
                {
                    myLED_Locked.Red();
                    if (MainWindow.isEnglish)
                        myLED_Locked.Text = "Locked（mod7）";
                    else
                        myLED_Locked.Text = "锁机（模块7）";
                    ShowUnlockWindow(ModuleEnum.MFL_M7, 0);
                }
                else if (FiberLaser.alarmTimes[ModuleEnum.MFL_M8].Fwd_LockFlag == true)
                {
                    myLED_Locked.Red();
                    if (MainWindow.isEnglish)
                        myLED_Locked.Text = "Locked（mod8）";
                    else
                        myLED_Locked.Text = "锁机（模块8）";
                    ShowUnlockWindow(ModuleEnum.MFL_M8, 0);
                }
                else if (FiberLaser.alarmTimes[ModuleEnum.MFL_M9].Fwd_LockFlag == true)
                {
                    myLED_Locked.Red();
                    if (MainWindow.isEnglish)
                        myLED_Locked.Text = "Locked（mod9）";
                    else
                        myLED_Locked.Text = "锁机（模块9）";
                    ShowUnlockWindow(ModuleEnum.MFL_M9, 0);
                }
                else if (FiberLaser.alarmTimes[ModuleEnum.MFL_M10].Fwd_LockFlag == true)
                {
                    myLED_Locked.Red();
                    if (MainWindow.isEnglish)
                        myLED_Locked.Text = "Locked（mod10）";
                    else
                        myLED_Locked.Text = "锁机（模块10）";
                    ShowUnlockWindow(ModuleEnum.MFL_M10, 0);
                }
                else if (FiberLaser.alarmTimes[ModuleEnum.MFL_M11].Fwd_LockFlag == true)
                {
                    myLED_Locked.Red();
                    if (MainWindow.isEnglish)
                        myLED_Locked.Text = "Locked（mod11）";
                    else
                        myLED_Locked.Text = "锁机（模块11）";
                    ShowUnlockWindow(ModuleEnum.MFL_M11, 0);
                }
                else if (FiberLaser.alarmTimes[ModuleEnum.MFL_M12].Fwd_LockFlag == true)
                {
                    myLED_Locked.Red();
                    if (MainWindow.isEnglish)
                        myLED_Locked.Text = "Locked（mod12）";
                    else
                        myLED_Locked.Text = "锁机（模块12）";
                    ShowUnlockWindow(ModuleEnum.MFL_M12, 0);
                }
                else
                {
                    // No lock flag is true, so the LED turns green and the caption goes back to
                    // the plain "Locked"/"锁机" label. No unlock window is shown here.
                    is_Lock = false;
                    myLED_Locked.Green();
                    if (MainWindow.isEnglish)
                        myLED_Locked.Text = "Locked";
                    else
                        myLED_Locked.Text = "锁机";
                }
            });
        }
        /// <summary>
        /// Logs pump-temperature alarm changes for every module except MainBoard, using the same
        /// baseline-then-change rule on alarmTimes[mod].Pump_T. The pump-temperature indicator is
        /// refreshed for every module, MainBoard included.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_T(ModuleEnum mod, bool isOn)
        {
            if (mod != ModuleEnum.MainBoard)
            {
                string strHead = "泵源";
                if (MainWindow.isEnglish) strHead = "pump";
                // The record key is "pump"/"泵源" followed by the temperature LED's current caption.
                // The first report is logged only when the alarm is on.
                if (!FiberLaser.alarmTimes[mod].Pump_T.HasValue)
                {
                    if (isOn)
                    {
                        // The key is built inside the Invoke lambda, so myLED_Temp.Text is read on
                        // the UI thread.
                        Dispatcher.Invoke(() =>
                        {
                            SaveRecord_Alarm(mod, strHead + myLED_Temp.Text, isOn);
                        });
                    }
                    FiberLaser.alarmTimes[mod].Pump_T = isOn;
                }
                else
                {
                    // A change in either direction writes the matching Alarm or Remove_Alarm
                    // record, then stores the new value.
                    if (FiberLaser.alarmTimes[mod].Pump_T.Value != isOn)
                    {
                        Dispatcher.Invoke(() =>
                        {
                            SaveRecord_Alarm(mod, strHead + myLED_Temp.Text, isOn);
                        });
                        FiberLaser.alarmTimes[mod].Pump_T = isOn;
                    }
                }
            }
            // Redraws the pump-temperature indicator after any stored flag has been updated.
            Refresh_Alarm_PumpT();
        }
        #endregion
    }
}
