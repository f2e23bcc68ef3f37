/*
 * Tracks the laser's lock, interlock, dew, SD-card and expiry alarms, and shows them on this
 * monitor's LEDs and grid rows. FiberLaser callbacks arrive with a module and an on/off flag or a
 * code. Each is checked against a nullable flag kept either per module in FiberLaser.alarmTimes or
 * for the main board in FiberLaser.mainBoard_AlarmTimes. A change is logged through
 * SaveRecord_Alarm and then stored, after which a refresh method redraws the matching LED through
 * the Dispatcher from the stored flags. Labels are picked from MainWindow.isEnglish on every call,
 * so a language switch shows up at the next report.
 */
using System;
using System.Windows;
using System.Windows.Controls;
namespace RalriNia.AppCtrl
{
    using DradaVan = global::DradaVan.DradaVan;

    /// <summary>
    /// MyMonitor.xaml 的交互逻辑
    /// </summary>
    public partial class MyMonitor : UserControl
    {
        /// <summary>
        /// Returns null when the laser is not connected, when the group is neither mid nor high
        /// power, or when the per-module lookup fails. Otherwise it returns a stored SD_Card flag,
        /// and for the main board that flag may be overridden by a module's flag. The out label is
        /// always assigned, even when the result is null.
        /// </summary>
        private bool? Is_SD_Normal(out string msg)
        {
            bool? ret = null;
            // The label is set before any branch, so callers get a label even in the null cases.
            msg = "SD卡";
            if (MainWindow.isEnglish)
            {
                msg = "SD-Card";
            }
            if (FiberLaser.Connected)
            {
                // Mid-power lasers read only the combined ALL entry, whatever module is selected.
                if (FiberLaser.myGroup == DradaVan.GroupEnum.Mid_Power_中功率)
                {
                    ret = FiberLaser.alarmTimes[DradaVan.ModuleEnum.ALL].SD_Card;
                }
                else if (FiberLaser.myGroup == DradaVan.GroupEnum.High_Power_高功率)
                {
                    // High power with the main board selected combines the board's own flag with
                    // the flags of Module_1 to Module_12.
                    if (FiberLaser.selectedMod == DradaVan.ModuleEnum.MainCtrlBoard)
                    {
                        ret = FiberLaser.mainBoard_AlarmTimes.SD_Card;
                        // Modules are scanned only when the board reads true. A false or null
                        // board flag is returned unchanged and msg keeps its plain label.
                        if (ret == true)
                        {
                            // Only the first faulty module from Module_1 to Module_12 is named; for
                            // example, Module_3 and Module_7 both false gives "SD卡(模块3)" or
                            // "SD-Card(mod3)". Zero means no module reported false.
                            int errorIndex = 0;
                            if (FiberLaser.alarmTimes[DradaVan.ModuleEnum.Module_1].SD_Card == false)
                            { errorIndex = 1; }
                            else if (FiberLaser.alarmTimes[DradaVan.ModuleEnum.Module_2].SD_Card == false)
                            { errorIndex = 2; }
                            else if (FiberLaser.alarmTimes[DradaVan.ModuleEnum.Module_3].SD_Card == false)
                            { errorIndex = 3; }
                            else if (FiberLaser.alarmTimes[DradaVan.ModuleEnum.Module_4].SD_Card == false)
                            { errorIndex = 4; }
                            else if (FiberLaser.alarmTimes[DradaVan.ModuleEnum.Module_5].SD_Card == false)
                            { errorIndex = 5; }
                            else if (FiberLaser.alarmTimes[DradaVan.ModuleEnum.Module_6].SD_Card == false)
                            { errorIndex = 6; }
                            else if (FiberLaser.alarmTimes[DradaVan.ModuleEnum.Module_7].SD_Card == false)
                            { errorIndex = 7; }
                            else if (FiberLaser.alarmTimes[DradaVan.ModuleEnum.Module_8].SD_Card == false)
                            { errorIndex = 8; }
                            else if (FiberLaser.alarmTimes[DradaVan.ModuleEnum.Module_9].SD_Card == false)
                            { errorIndex = 9; }
                            else if (FiberLaser.alarmTimes[DradaVan.ModuleEnum.Module_10].SD_Card == false)
                            { errorIndex = 10; }
                            else if (FiberLaser.alarmTimes[DradaVan.ModuleEnum.Module_11].SD_Card == false)
                            { errorIndex = 11; }
                            else if (FiberLaser.alarmTimes[DradaVan.ModuleEnum.Module_12].SD_Card == false)
                            { errorIndex = 12; }
                            if (errorIndex > 0)
                            {
                                // One faulty module turns the board's true into false, so the
                                // caller sees the fault along with the module number.
                                ret = false;
                                msg = $"SD卡(模块{errorIndex})";
                                if (MainWindow.isEnglish)
                                {
                                    msg = $"SD-Card(mod{errorIndex})";
                                }
                            }
                        }
                    }
                    else
                    {
                        // selectedMod is nullable, so .Value throws when no module is selected.
                        // The empty catch swallows that and any lookup failure, and ret stays
                        // null.
                        try
                        {
                            ret = FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].SD_Card;
                        }
                        catch { }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// SafeLock状态-CallBack_1
        /// </summary>
        private void FiberLaser_CallBack_Alarm_SafeLock(DradaVan.ModuleEnum mod, bool isOn)
        {
            // Only the single-laser entry (ALL) and the main board are tracked, unless
            // IsMFMC_DW() is true, in which case every module's lock state is recorded too.
            if (mod == DradaVan.ModuleEnum.ALL || mod == DradaVan.ModuleEnum.MainCtrlBoard ||
                FiberLaser.IsMFMC_DW())
            {
                // The label goes into the alarm record. Lock input 1 uses the base text, and the
                // second callback appends "2".
                string obj = "互锁";
                if (MainWindow.isEnglish)
                {
                    obj = "EX LOCK";
                }

                // The main board's state is stored apart from the per-module dictionary, so the
                // two branches repeat the same logic on different stores.
                if (mod == DradaVan.ModuleEnum.MainCtrlBoard)
                {
                    // Null means this source has not reported yet. A first report is logged only
                    // when it is on, so a lock that starts released leaves no record, but the
                    // value is stored either way.
                    if (FiberLaser.mainBoard_AlarmTimes.Alarm_SafeLock == null)
                    {
                        if (isOn)
                        {
                            SaveRecord_Alarm(mod, obj, isOn);
                        }
                        FiberLaser.mainBoard_AlarmTimes.Alarm_SafeLock = isOn;
                    }
                    else if (FiberLaser.mainBoard_AlarmTimes.Alarm_SafeLock.Value != isOn)
                    {
                        // Every later transition is logged with its new value, in both directions.
                        SaveRecord_Alarm(mod, obj, isOn);
                        FiberLaser.mainBoard_AlarmTimes.Alarm_SafeLock = isOn;
                    }
                    else
                    {
                        // A repeated identical report returns before Refresh_SafeLock, so the UI
                        // is only redrawn on a change or on a first report.
                        return;
                    }
                }
                else
                {
                    if (FiberLaser.alarmTimes[mod].Alarm_SafeLock == null)
                    {
                        if (isOn)
                        {
                            SaveRecord_Alarm(mod, obj, isOn);
                        }
                        FiberLaser.alarmTimes[mod].Alarm_SafeLock = isOn;
                    }
                    else if (FiberLaser.alarmTimes[mod].Alarm_SafeLock.Value != isOn)
                    {
                        SaveRecord_Alarm(mod, obj, isOn);
                        FiberLaser.alarmTimes[mod].Alarm_SafeLock = isOn;
                    }
                    else
                    {
                        return;
                    }
                }
                // The refresh comes after the store because Refresh_SafeLock reads the stored
                // flags, not isOn.
                Refresh_SafeLock();
            }
        }
        /// <summary>
        /// SafeLock状态-CallBack_2
        /// </summary>
        private void FiberLaser_CallBack_Alarm_SafeLock2(DradaVan.ModuleEnum mod, bool isOn)
        {
            // Uses the same module filter and change detection as the first lock callback, but for
            // the second lock input, MST_SafeLock2. Refresh_SafeLock gives input 1 priority when
            // both are locked.
            if (mod == DradaVan.ModuleEnum.ALL || mod == DradaVan.ModuleEnum.MainCtrlBoard ||
                FiberLaser.IsMFMC_DW())
            {
                string obj = "互锁2";
                if (MainWindow.isEnglish)
                {
                    obj = "EX LOCK2";
                }
                if (mod == DradaVan.ModuleEnum.MainCtrlBoard)
                {
                    if (FiberLaser.mainBoard_AlarmTimes.MST_SafeLock2 == null)
                    {
                        if (isOn)
                        {
                            SaveRecord_Alarm(mod, obj, isOn);
                        }
                        FiberLaser.mainBoard_AlarmTimes.MST_SafeLock2 = isOn;
                    }
                    else if (FiberLaser.mainBoard_AlarmTimes.MST_SafeLock2.Value != isOn)
                    {
                        SaveRecord_Alarm(mod, obj, isOn);
                        FiberLaser.mainBoard_AlarmTimes.MST_SafeLock2 = isOn;
                    }
                    else
                    {
                        // Unchanged state returns without a redraw, as for lock input 1.
                        return;
                    }
                }
                else
                {
                    if (FiberLaser.alarmTimes[mod].MST_SafeLock2 == null)
                    {
                        if (isOn)
                        {
                            SaveRecord_Alarm(mod, obj, isOn);
                        }
                        FiberLaser.alarmTimes[mod].MST_SafeLock2 = isOn;
                    }
                    else if (FiberLaser.alarmTimes[mod].MST_SafeLock2.Value != isOn)
                    {
                        SaveRecord_Alarm(mod, obj, isOn);
                        FiberLaser.alarmTimes[mod].MST_SafeLock2 = isOn;
                    }
                    else
                    {
                        return;
                    }
                }
                Refresh_SafeLock();
            }
        }

        /// <summary>
        /// Mid power lights the LED only from the ALL entry's first lock and leaves its text alone.
        /// Other groups use the main board's two inputs, with input 1 taking priority.
        /// </summary>
        private void Refresh_SafeLock1()
        {
            Dispatcher.Invoke(() =>
            {
                // A zero-height row is hidden. The first refresh reveals the safe-lock and expiry
                // rows at 33 pixels each, and later calls skip this because the row is no longer
                // zero.
                if (row_SafeLock.Height.Value == 0)
                {
                    row_Expire.Height = new GridLength(33);
                    row_SafeLock.Height = new GridLength(33);
                }
                if (FiberLaser.myGroup == DradaVan.GroupEnum.Mid_Power_中功率)
                {
                    if (FiberLaser.alarmTimes[DradaVan.ModuleEnum.ALL].Alarm_SafeLock == true)
                    {
                        myLED_SafeLock.Red();
                    }
                    else
                    {
                        myLED_SafeLock.Green();
                    }
                }
                else
                {
                    string txt = "互锁";
                    if (MainWindow.isEnglish)
                    {
                        txt = "EX LOCK";
                    }
                    if (FiberLaser.mainBoard_AlarmTimes.Alarm_SafeLock == true)
                    {
                        myLED_SafeLock.Red();
                    }
                    else if (FiberLaser.mainBoard_AlarmTimes.MST_SafeLock2 == true)
                    {
                        myLED_SafeLock.Red();
                        // For example, in English with only input 2 locked, the text becomes "EX
                        // LOCK2".
                        txt = txt + "2";
                    }
                    else
                    {
                        myLED_SafeLock.Green();
                    }
                    // The text is written only when it differs, which avoids redundant property
                    // sets on each refresh.
                    if (myLED_SafeLock.Text != txt)
                    {
                        myLED_SafeLock.Text = txt;
                    }
                }
            });
        }

        /// <summary>
        /// Unlike Refresh_SafeLock1, mid power here also checks the second lock and sets the text,
        /// and one isAlarm flag drives the colour for both groups.
        /// </summary>
        private void Refresh_SafeLock2()
        {
            Dispatcher.Invoke(() =>
            {
                if (row_SafeLock.Height.Value == 0)
                {
                    row_Expire.Height = new GridLength(33);
                    row_SafeLock.Height = new GridLength(33);
                }
                bool isAlarm = false;
                string txt = "互锁";
                if (MainWindow.isEnglish)
                {
                    txt = "EX LOCK";
                }
                if (FiberLaser.myGroup == DradaVan.GroupEnum.Mid_Power_中功率)
                {
                    if (FiberLaser.alarmTimes[DradaVan.ModuleEnum.ALL].Alarm_SafeLock == true)
                    {
                        isAlarm = true;
                    }
                    else if (FiberLaser.alarmTimes[DradaVan.ModuleEnum.ALL].MST_SafeLock2 == true)
                    {
                        isAlarm = true;
                        txt = txt + "2";
                    }
                    else
                    {
                        isAlarm = false;
                    }
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.Alarm_SafeLock == true)
                    {
                        isAlarm = true;
                    }
                    else if (FiberLaser.mainBoard_AlarmTimes.MST_SafeLock2 == true)
                    {
                        isAlarm = true;
                        txt = txt + "2";
                    }
                    else
                    {
                        isAlarm = false;
                    }
                }
                if (isAlarm)
                {
                    myLED_SafeLock.Red();
                }
                else
                {
                    myLED_SafeLock.Green();
                }
                if (myLED_SafeLock.Text != txt)
                {
                    myLED_SafeLock.Text = txt;
                }
            });
        }

        /// <summary>
        /// This is the refresh the lock callbacks call. It applies the Refresh_SafeLock2 rules and
        /// then, for non-mid groups, falls back to per-module locks.
        /// </summary>
        private void Refresh_SafeLock()
        {
            Dispatcher.Invoke(() =>
            {
                if (row_SafeLock.Height.Value == 0)
                {
                    row_Expire.Height = new GridLength(33);
                    row_SafeLock.Height = new GridLength(33);
                }
                // The text is rebuilt from the base label each call, so a cleared alarm drops any
                // earlier "2" or module suffix.
                bool isAlarm = false;
                string txt = "互锁";
                if (MainWindow.isEnglish)
                {
                    txt = "EX LOCK";
                }
                // Mid-power lasers never check per-module locks.
                if (FiberLaser.myGroup == DradaVan.GroupEnum.Mid_Power_中功率)
                {
                    if (FiberLaser.alarmTimes[DradaVan.ModuleEnum.ALL].Alarm_SafeLock == true)
                    {
                        isAlarm = true;
                    }
                    else if (FiberLaser.alarmTimes[DradaVan.ModuleEnum.ALL].MST_SafeLock2 == true)
                    {
                        isAlarm = true;
                        txt = txt + "2";
                    }
                    else
                    {
                        isAlarm = false;
                    }
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.Alarm_SafeLock == true)
                    {
                        isAlarm = true;
                    }
                    else if (FiberLaser.mainBoard_AlarmTimes.MST_SafeLock2 == true)
                    {
                        isAlarm = true;
                        txt = txt + "2";
                    }
                    else
                    {
                        isAlarm = false;
                    }
                    // Module locks are checked only when the main board shows no lock and
                    // IsMFMC_DW() is true. Only Module_1 and Module_2 are checked, and the first match
                    // wins: "EX LOCK(Module_2-1)" means module 2, input 1.
                    if (isAlarm == false && FiberLaser.IsMFMC_DW())
                    {
                        // For example, if the board is clear, Module_1 input 1 is false and input
                        // 2 is true, the LED goes red with "互锁(Mod1-2)". Module_2 is reached only
                        // when both Module_1 inputs are not true.
                        if (FiberLaser.alarmTimes[DradaVan.ModuleEnum.Module_1].Alarm_SafeLock == true)
                        {
                            isAlarm = true;
                            txt = txt + "(Mod1-1)";
                        }
                        else if (FiberLaser.alarmTimes[DradaVan.ModuleEnum.Module_1].MST_SafeLock2 == true)
                        {
                            isAlarm = true;
                            txt = txt + "(Mod1-2)";
                        }
                        else if (FiberLaser.alarmTimes[DradaVan.ModuleEnum.Module_2].Alarm_SafeLock == true)
                        {
                            isAlarm = true;
                            txt = txt + "(Mod2-1)";
                        }
                        else if (FiberLaser.alarmTimes[DradaVan.ModuleEnum.Module_2].MST_SafeLock2 == true)
                        {
                            isAlarm = true;
                            txt = txt + "(Mod2-2)";
                        }
                    }
                }
                // Green also covers flags that are still null, because only an explicit true
                // counts as an alarm.
                if (isAlarm)
                {
                    myLED_SafeLock.Red();
                }
                else
                {
                    myLED_SafeLock.Green();
                }
                if (myLED_SafeLock.Text != txt)
                {
                    myLED_SafeLock.Text = txt;
                }
            });
        }

        /// <summary>
        /// Dewed
        /// </summary>
        private void FiberLaser_CallBack_Dewed(DradaVan.ModuleEnum mod, bool isOn)
        {
            // Only main-board reports are handled. Dew reports for any other module are ignored
            // entirely.
            if (mod == DradaVan.ModuleEnum.MainCtrlBoard)
            {
                string record = "结露";
                if (MainWindow.isEnglish)
                {
                    record = "Dewed";
                }
                // Same first-report and change logging as the lock callbacks: null means no report
                // yet.
                if (FiberLaser.mainBoard_AlarmTimes.Dewed == null)
                {
                    if (isOn)
                    {
                        SaveRecord_Alarm(mod, record, isOn);
                    }
                    FiberLaser.mainBoard_AlarmTimes.Dewed = isOn;
                }
                else if (FiberLaser.mainBoard_AlarmTimes.Dewed.Value != isOn)
                {
                    SaveRecord_Alarm(mod, record, isOn);
                    FiberLaser.mainBoard_AlarmTimes.Dewed = isOn;
                }

                // The alarm is read back from the stored flag after the update, so it equals isOn
                // here. The LEDs are redrawn on every main-board report, changed or not, unlike
                // the safe-lock callbacks.
                bool alarm = false;
                if (FiberLaser.mainBoard_AlarmTimes.Dewed == true)
                {
                    alarm = true;
                }
                // Dispatcher.Invoke runs the block synchronously on the control's dispatcher
                // thread, which WPF requires for touching these controls.
                Dispatcher.Invoke(() =>
                {
                    if (alarm)
                    {
                        myLED_DewTemp.Red();
                        // grid_Dew is shown only while dew is reported and is collapsed again when
                        // it clears.
                        grid_Dew.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        myLED_DewTemp.Green();
                        grid_Dew.Visibility = Visibility.Collapsed;
                    }
                });
            }
        }

        /// <summary>
        /// Keeps the same bookkeeping and logging as FiberLaser_CallBack_Dewed, but drives
        /// myLED_Dewed and changes the row layout.
        /// </summary>
        private void FiberLaser_CallBack_Dewed3(DradaVan.ModuleEnum mod, bool isOn)
        {
            if (mod == DradaVan.ModuleEnum.MainCtrlBoard)
            {
                string record = "结露";
                if (MainWindow.isEnglish)
                {
                    record = "Dewed";
                }
                if (FiberLaser.mainBoard_AlarmTimes.Dewed == null)
                {
                    if (isOn)
                    {
                        SaveRecord_Alarm(mod, record, isOn);
                    }
                    FiberLaser.mainBoard_AlarmTimes.Dewed = isOn;
                }
                else if (FiberLaser.mainBoard_AlarmTimes.Dewed.Value != isOn)
                {
                    SaveRecord_Alarm(mod, record, isOn);
                    FiberLaser.mainBoard_AlarmTimes.Dewed = isOn;
                }

                bool alarm = false;
                if (FiberLaser.mainBoard_AlarmTimes.Dewed == true)
                {
                    alarm = true;
                }
                Dispatcher.Invoke(() =>
                {
                    // The first call reveals the lock and dew rows at 33 pixels and collapses the
                    // chiller row. Once row_Dew is non-zero, the layout is left alone.
                    if (row_Dew.Height.Value == 0)
                    {
                        row_Lock.Height = new GridLength(33);
                        row_Dew.Height = new GridLength(33);
                        row_Chiller.Height = new GridLength(0);
                    }
                    if (alarm)
                    {
                        myLED_Dewed.Red();
                        grid_Dew.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        myLED_Dewed.Green();
                        grid_Dew.Visibility = Visibility.Collapsed;
                    }
                });
            }
        }

        /// <summary>
        /// Expire
        /// </summary>
        private void Refresh_Expire()
        {
            // Manufacturer expiry is checked first and wins over agent expiry, so only one suffix
            // ever shows. The text is set on every call, and the green state shows the base label
            // with no suffix.
            Dispatcher.Invoke(() =>
            {
                string txt = "使用到期";
                if (MainWindow.isEnglish)
                {
                    txt = "Expirated";
                }
                if (FiberLaser.IsDue_Manufacturer())
                {
                    myLED_Expire.Red();
                    if (MainWindow.isEnglish)
                    {
                        txt = txt + "(MFGR)";
                    }
                    else
                    {
                        txt = txt + "(厂家)";
                    }
                }
                else if (FiberLaser.IsDue_Agent())
                {
                    myLED_Expire.Red();
                    if (MainWindow.isEnglish)
                    {
                        txt = txt + "(Agent)";
                    }
                    else
                    {
                        txt = txt + "(代理商)";
                    }
                }
                else
                {
                    myLED_Expire.Green();

                }
                myLED_Expire.Text = txt;
            });
        }

        /// <summary>
        /// The LED is refreshed on every report. Only a positive obj counts as an expiry code: for
        /// example, obj 5 in English shows "NO.5" and logs "Expirated" with "The manufacturer
        /// Code：NO.5". Zero or a negative value only refreshes the LED.
        /// </summary>
        private void FiberLaser_CallBack_Due_Manufacturer(DradaVan.ModuleEnum mod, int obj)
        {
            Refresh_Expire();
            if (obj > 0)
            {
                if (MainWindow.isEnglish)
                {
                    // MessageBox.Show is modal and returns only after the user closes it, so the
                    // record below is saved after the box is dismissed.
                    MessageBox.Show("The manufacturer encryption expires！\nCode：NO." + obj, mod.ToString());
                }
                else
                {
                    MessageBox.Show("厂家加密到期！\n代号：NO." + obj, mod.ToString());
                }
                // Passes the code text as the detail argument of SaveRecord_Alarm, unlike the
                // on/off lock records.
                Dispatcher.Invoke(() =>
                {
                    string record = "使用到期";
                    if (MainWindow.isEnglish)
                    {
                        record = "Expirated";
                    }
                    string source = "厂家代号：NO.";
                    if (MainWindow.isEnglish)
                    {
                        source = "The manufacturer Code：NO.";
                    }
                    SaveRecord_Alarm(mod, record, source + obj);
                });
            }
        }

        /// <summary>
        /// Mirrors the manufacturer expiry handler with the agent's wording. Refresh_Expire still
        /// gives manufacturer expiry priority on the LED.
        /// </summary>
        private void FiberLaser_CallBack_Due_Agent(DradaVan.ModuleEnum mod, int obj)
        {
            Refresh_Expire();
            if (obj > 0)
            {
                if (MainWindow.isEnglish)
                {
                    MessageBox.Show("The agent encryption expires！\nCode：NO." + obj, mod.ToString());
                }
                else
                {
                    MessageBox.Show("代理商加密到期！\n代号：NO." + obj, mod.ToString());
                }
                Dispatcher.Invoke(() =>
                {
                    string record = "使用到期";
                    if (MainWindow.isEnglish)
                    {
                        record = "Expirated";
                    }
                    string source = "代理商代号：NO.";
                    if (MainWindow.isEnglish)
                    {
                        source = "The agent Code：NO.";
                    }
                    SaveRecord_Alarm(mod, record, source + obj);
                });
            }
        }

        /// <summary>
        /// 锁机
        /// </summary>
        private void FiberLaser_CallBack_Alarm_Lock_Old(DradaVan.ModuleEnum mod, bool isOn)
        {
        }
        /// <summary>
        /// Handles the forward-light lock flag. Every module other than the main board, ALL
        /// included, is tracked in alarmTimes under its own key.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_Lock(DradaVan.ModuleEnum mod, bool isOn)
        {
            string record = "锁机：连续前向光报警";
            if (MainWindow.isEnglish)
            {
                record = "Machine Locked: Continuous Forward Light Alarm";
            }
            // Any module other than MainCtrlBoard indexes alarmTimes directly, so a module without an
            // entry would throw here.
            if (mod != DradaVan.ModuleEnum.MainCtrlBoard)
            {
                // A first report is logged only when it is on, and any later change is logged in
                // both directions.
                if (FiberLaser.alarmTimes[mod].Fwd_LockFlag == null)
                {
                    if (isOn)
                    {
                        SaveRecord_Alarm(mod, record, isOn);
                    }
                    FiberLaser.alarmTimes[mod].Fwd_LockFlag = isOn;
                }
                else if (FiberLaser.alarmTimes[mod].Fwd_LockFlag.Value != isOn)
                {
                    SaveRecord_Alarm(mod, record, isOn);
                    FiberLaser.alarmTimes[mod].Fwd_LockFlag = isOn;
                }
            }
            else
            {
                // The main board has its own Fwd_LockFlag in mainBoard_AlarmTimes, with identical
                // rules.
                if (FiberLaser.mainBoard_AlarmTimes.Fwd_LockFlag == null)
                {
                    if (isOn)
                    {
                        SaveRecord_Alarm(mod, record, isOn);
                    }
                    FiberLaser.mainBoard_AlarmTimes.Fwd_LockFlag = isOn;
                }
                else if (FiberLaser.mainBoard_AlarmTimes.Fwd_LockFlag.Value != isOn)
                {
                    SaveRecord_Alarm(mod, record, isOn);
                    FiberLaser.mainBoard_AlarmTimes.Fwd_LockFlag = isOn;
                }
            }
            // Refresh_Alarm_LockFlag is called on every report, including unchanged ones.
            Refresh_Alarm_LockFlag();
        }

        /// <summary>
        /// 背光锁机
        /// </summary>
        private void FiberLaser_CallBack_Alarm_Bwd_Lock(DradaVan.ModuleEnum mod, bool isOn)
        {
            // The back-light lock label goes into the record. Its state flag is Bwd_LockFlag.
            string record = "锁机：连续回光报警";
            if (MainWindow.isEnglish)
            {
                record = "Machine Locked: Continuous Backlight Alarm";
            }
            // Back-light lock is tracked only for ALL and MainCtrlBoard; reports from other
            // modules change nothing but still trigger the refresh.
            if (mod == DradaVan.ModuleEnum.ALL)
            {
                // For ALL, the first report is logged only when it is on, and any later change is
                // logged.
                if (FiberLaser.alarmTimes[mod].Bwd_LockFlag == null)
                {
                    if (isOn)
                    {
                        SaveRecord_Alarm(mod, record, isOn);
                    }
                    FiberLaser.alarmTimes[mod].Bwd_LockFlag = isOn;
                }
                else if (FiberLaser.alarmTimes[mod].Bwd_LockFlag.Value != isOn)
                {
                    SaveRecord_Alarm(mod, record, isOn);
                    FiberLaser.alarmTimes[mod].Bwd_LockFlag = isOn;
                }
            }
            else if (mod == DradaVan.ModuleEnum.MainCtrlBoard)
            {
                // The main board's back-light flag follows the same first-report and change rules.
                if (FiberLaser.mainBoard_AlarmTimes.Bwd_LockFlag == null)
                {
                    if (isOn)
                    {
                        SaveRecord_Alarm(mod, record, isOn);
                    }
                    FiberLaser.mainBoard_AlarmTimes.Bwd_LockFlag = isOn;
                }
                else if (FiberLaser.mainBoard_AlarmTimes.Bwd_LockFlag.Value != isOn)
                {
                    SaveRecord_Alarm(mod, record, isOn);
                    FiberLaser.mainBoard_AlarmTimes.Bwd_LockFlag = isOn;
                }
            }
            Refresh_Alarm_LockFlag();
        }

        /// <summary>
        /// QBH温度锁机
        /// </summary>
        private void FiberLaser_CallBack_Alarm_QBHT_Lock(DradaVan.ModuleEnum mod, bool isOn)
        {
            // The QBH temperature lock uses the same record and change pattern, stored in
            // QBHT_LockFlag.
            string record = "锁机：连续QBH温度报警";
            if (MainWindow.isEnglish)
            {
                record = "Machine Locked: Continuous QBH Temperature Alarm";
            }
            // When IsMFMC_DW() is true, only Module_2 reports are tracked and ALL and main-board
            // reports are dropped; otherwise only ALL and MainCtrlBoard are tracked.
            if (FiberLaser.IsMFMC_DW())
            {
                if (mod == DradaVan.ModuleEnum.Module_2)
                {
                    // For Module_2, the first report is logged only when it is on, and any later
                    // change is logged.
                    if (FiberLaser.alarmTimes[mod].QBHT_LockFlag == null)
                    {
                        if (isOn)
                        {
                            SaveRecord_Alarm(mod, record, isOn);
                        }
                        FiberLaser.alarmTimes[mod].QBHT_LockFlag = isOn;
                    }
                    else if (FiberLaser.alarmTimes[mod].QBHT_LockFlag.Value != isOn)
                    {
                        SaveRecord_Alarm(mod, record, isOn);
                        FiberLaser.alarmTimes[mod].QBHT_LockFlag = isOn;
                    }
                }
            }
            else
            {
                if (mod == DradaVan.ModuleEnum.ALL)
                {
                    if (FiberLaser.alarmTimes[mod].QBHT_LockFlag == null)
                    {
                        if (isOn)
                        {
                            SaveRecord_Alarm(mod, record, isOn);
                        }
                        FiberLaser.alarmTimes[mod].QBHT_LockFlag = isOn;
                    }
                    else if (FiberLaser.alarmTimes[mod].QBHT_LockFlag.Value != isOn)
                    {
                        SaveRecord_Alarm(mod, record, isOn);
                        FiberLaser.alarmTimes[mod].QBHT_LockFlag = isOn;
                    }
                }
                else if (mod == DradaVan.ModuleEnum.MainCtrlBoard)
                {
                    if (FiberLaser.mainBoard_AlarmTimes.QBHT_LockFlag == null)
                    {
                        if (isOn)
                        {
                            SaveRecord_Alarm(mod, record, isOn);
                        }
                        FiberLaser.mainBoard_AlarmTimes.QBHT_LockFlag = isOn;
                    }
                    else if (FiberLaser.mainBoard_AlarmTimes.QBHT_LockFlag.Value != isOn)
                    {
                        SaveRecord_Alarm(mod, record, isOn);
                        FiberLaser.mainBoard_AlarmTimes.QBHT_LockFlag = isOn;
                    }
                }
            }
            // The refresh runs after every report, including ones the branches above dropped.
            Refresh_Alarm_LockFlag();
        }
    }
}
