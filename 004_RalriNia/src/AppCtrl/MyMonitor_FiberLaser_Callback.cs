/*
 * Handles alarm and warning reports from the fiber laser, one handler per signal, each given the
 * reporting module and an on/off state. Every handler compares the new state with a nullable bool
 * kept either per module in FiberLaser.alarmTimes or in FiberLaser.mainBoard_AlarmTimes for the
 * main control board. It writes a warning or alarm record only when the first report is on or a
 * later report changes the state, then stores the new value. Most handlers then call a
 * Refresh_Alarm method, always after the store. The main-board temperature and humidity handlers
 * also recolour their LED and bar on the UI thread.
 */
using DradaVan;
using System;
using static DradaVan.DradaVan;

namespace RalriNia.AppCtrl
{
    using DradaVan = global::DradaVan.DradaVan;

    public partial class MyMonitor : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// Main-board-only handler: a report from any other module is ignored entirely, with no
        /// colour change, no record and no stored state.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_Combiner_OMT(DradaVan.ModuleEnum mod, bool value)
        {
            if (mod == ModuleEnum.MainCtrlBoard)
            {
                // Dispatcher.Invoke runs the recolouring on the control's UI thread and blocks
                // until it finishes. True turns both the LED and its bar orange, false turns them
                // green. The colour follows every report, even a repeated one, while the record
                // below follows only changes.
                this.Dispatcher.Invoke(() =>
                {
                    if (value)
                    { myLED_CombinerT.Orange(); bar_CombinerT.Orange(); }
                    else
                    { myLED_CombinerT.Green(); bar_CombinerT.Green(); }
                });
                // A null slot means no report has been seen yet. The first report is recorded only
                // if it is on, so an initial off just sets the baseline silently. For example, the
                // reports false, true, true, false produce records for the second and fourth
                // reports only.
                if (!FiberLaser.mainBoard_AlarmTimes.Combiner_OMT.HasValue)
                {
                    if (value)
                        SaveRecord_Warning(mod, myLED_CombinerT, value);
                    FiberLaser.mainBoard_AlarmTimes.Combiner_OMT = value;
                }
                else
                {
                    // A later report is recorded only when it differs from the stored value, so a
                    // repeated state does nothing. The store comes after the record, so if
                    // SaveRecord_Warning throws, the old value stays and the same transition is
                    // detected again on the next report.
                    if (!FiberLaser.mainBoard_AlarmTimes.Combiner_OMT.Value.Equals(value))
                    {
                        SaveRecord_Warning(mod, myLED_CombinerT, value);
                        FiberLaser.mainBoard_AlarmTimes.Combiner_OMT = value;
                    }
                }
            }
        }
        /// <summary>
        /// Same pattern as the combiner handler, applied to the main board's MB_Temp slot. It uses
        /// myLED_MBT and bar_MBT for the colour and passes myLED_MBT to the record.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_MB_Temp(DradaVan.ModuleEnum mod, bool value)
        {
            if (mod == ModuleEnum.MainCtrlBoard)
            {
                this.Dispatcher.Invoke(() =>
                {
                    if (value)
                    { myLED_MBT.Orange(); bar_MBT.Orange(); }
                    else
                    { myLED_MBT.Green(); bar_MBT.Green(); }
                });
                // First report for this slot: write a warning only when it is on, then set the
                // baseline either way.
                if (!FiberLaser.mainBoard_AlarmTimes.MB_Temp.HasValue)
                {
                    if (value)
                        SaveRecord_Warning(mod, myLED_MBT, value);
                    FiberLaser.mainBoard_AlarmTimes.MB_Temp = value;
                }
                else
                {
                    // Raising and clearing are both recorded when the value flips, and the store
                    // follows the record.
                    if (!FiberLaser.mainBoard_AlarmTimes.MB_Temp.Value.Equals(value))
                    {
                        SaveRecord_Warning(mod, myLED_MBT, value);
                        FiberLaser.mainBoard_AlarmTimes.MB_Temp = value;
                    }
                }
            }
        }
        /// <summary>
        /// Same pattern again for the MB_Humi slot, with myLED_MBH and bar_MBH; main-board reports
        /// only.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_MB_Humi(DradaVan.ModuleEnum mod, bool value)
        {
            if (mod == ModuleEnum.MainCtrlBoard)
            {
                this.Dispatcher.Invoke(() =>
                {
                    if (value)
                    { myLED_MBH.Orange(); bar_MBH.Orange(); }
                    else
                    { myLED_MBH.Green(); bar_MBH.Green(); }
                });
                // Null means this humidity signal has not reported yet, so an initial off is
                // stored without a record.
                if (!FiberLaser.mainBoard_AlarmTimes.MB_Humi.HasValue)
                {
                    if (value)
                        SaveRecord_Warning(mod, myLED_MBH, value);
                    FiberLaser.mainBoard_AlarmTimes.MB_Humi = value;
                }
                else
                {
                    if (!FiberLaser.mainBoard_AlarmTimes.MB_Humi.Value.Equals(value))
                    {
                        SaveRecord_Warning(mod, myLED_MBH, value);
                        FiberLaser.mainBoard_AlarmTimes.MB_Humi = value;
                    }
                }
            }
        }

        /// <summary>
        /// Per-module counterpart of the main-board handlers. Reports from the main control board
        /// skip the state check and store but still reach Refresh_Alarm_CouplerT. No colour is set
        /// in this handler itself.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_CouplerT(DradaVan.ModuleEnum mod, bool isOn)
        {
            if (mod != ModuleEnum.MainCtrlBoard)
            {
                // FiberLaser.alarmTimes is indexed by module, so each module's CouplerT_3000A
                // state is tracked and logged separately. One module turning on does not affect
                // another module's baseline.
                if (!FiberLaser.alarmTimes[mod].CouplerT_3000A.HasValue)
                {
                    if (isOn)
                        SaveRecord_Alarm(mod, myLED_CombinerT_Single, isOn);
                    FiberLaser.alarmTimes[mod].CouplerT_3000A = isOn;
                }
                else
                {
                    // After the first report, a record is written only on a change, for both
                    // raising and clearing, and the new value is then stored.
                    if (!FiberLaser.alarmTimes[mod].CouplerT_3000A.Value.Equals(isOn))
                    {
                        SaveRecord_Alarm(mod, myLED_CombinerT_Single, isOn);
                        FiberLaser.alarmTimes[mod].CouplerT_3000A = isOn;
                    }
                }
            }
            // Called after the store, and also for main-board reports, which change nothing above.
            Refresh_Alarm_CouplerT();
        }
        /// <summary>
        /// Same per-module pattern for WBT_Inlet_3000A, recorded against myLED_WBT_Inlet, followed
        /// by Refresh_Alarm_WBT_Inlet for every call.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_WBT_Inlet(DradaVan.ModuleEnum mod, bool isOn)
        {
            if (mod != ModuleEnum.MainCtrlBoard)
            {
                if (!FiberLaser.alarmTimes[mod].WBT_Inlet_3000A.HasValue)
                {
                    if (isOn)
                        SaveRecord_Alarm(mod, myLED_WBT_Inlet, isOn);
                    FiberLaser.alarmTimes[mod].WBT_Inlet_3000A = isOn;
                }
                else
                {
                    if (!FiberLaser.alarmTimes[mod].WBT_Inlet_3000A.Value.Equals(isOn))
                    {
                        SaveRecord_Alarm(mod, myLED_WBT_Inlet, isOn);
                        FiberLaser.alarmTimes[mod].WBT_Inlet_3000A = isOn;
                    }
                }
            }
            Refresh_Alarm_WBT_Inlet();
        }

        /// <summary>
        /// Same per-module pattern for WBT_Outlet_3000A with myLED_WBT_Outlet; the refresh runs for
        /// every call.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_WBT_Outlet(DradaVan.ModuleEnum mod, bool isOn)
        {
            if (mod != ModuleEnum.MainCtrlBoard)
            {
                if (!FiberLaser.alarmTimes[mod].WBT_Outlet_3000A.HasValue)
                {
                    if (isOn)
                        SaveRecord_Alarm(mod, myLED_WBT_Outlet, isOn);
                    FiberLaser.alarmTimes[mod].WBT_Outlet_3000A = isOn;
                }
                else
                {
                    if (!FiberLaser.alarmTimes[mod].WBT_Outlet_3000A.Value.Equals(isOn))
                    {
                        SaveRecord_Alarm(mod, myLED_WBT_Outlet, isOn);
                        FiberLaser.alarmTimes[mod].WBT_Outlet_3000A = isOn;
                    }
                }
            }
            Refresh_Alarm_WBT_Outlet();
        }

        /// <summary>
        /// Same per-module pattern for SeedWBT_Inlet_3000A with myLED_SeedWBT_Inlet; the refresh
        /// runs for every call.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_SeedWBT_Inlet(DradaVan.ModuleEnum mod, bool isOn)
        {
            if (mod != ModuleEnum.MainCtrlBoard)
            {
                if (!FiberLaser.alarmTimes[mod].SeedWBT_Inlet_3000A.HasValue)
                {
                    if (isOn)
                        SaveRecord_Alarm(mod, myLED_SeedWBT_Inlet, isOn);
                    FiberLaser.alarmTimes[mod].SeedWBT_Inlet_3000A = isOn;
                }
                else
                {
                    if (!FiberLaser.alarmTimes[mod].SeedWBT_Inlet_3000A.Value.Equals(isOn))
                    {
                        SaveRecord_Alarm(mod, myLED_SeedWBT_Inlet, isOn);
                        FiberLaser.alarmTimes[mod].SeedWBT_Inlet_3000A = isOn;
                    }
                }
            }
            Refresh_Alarm_SeedWBT_Inlet();
        }

        /// <summary>
        /// Same per-module pattern for SeedWBT_Outlet_3000A with myLED_SeedWBT_Outlet; the refresh
        /// runs for every call.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_SeedWBT_Outlet(DradaVan.ModuleEnum mod, bool isOn)
        {
            if (mod != ModuleEnum.MainCtrlBoard)
            {
                if (!FiberLaser.alarmTimes[mod].SeedWBT_Outlet_3000A.HasValue)
                {
                    if (isOn)
                        SaveRecord_Alarm(mod, myLED_SeedWBT_Outlet, isOn);
                    FiberLaser.alarmTimes[mod].SeedWBT_Outlet_3000A = isOn;
                }
                else
                {
                    if (!FiberLaser.alarmTimes[mod].SeedWBT_Outlet_3000A.Value.Equals(isOn))
                    {
                        SaveRecord_Alarm(mod, myLED_SeedWBT_Outlet, isOn);
                        FiberLaser.alarmTimes[mod].SeedWBT_Outlet_3000A = isOn;
                    }
                }
            }
            Refresh_Alarm_SeedWBT_Outlet();
        }

        /// <summary>
        /// Per-module FPGA load failure; main-board reports only reach the shared refresh at the
        /// end. Instead of an LED, the record gets a text chosen from MainWindow.isEnglish at the
        /// moment of the report. Each record is therefore written in the language active when the
        /// alarm was raised or cleared.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_FPGA_LoadFailed(DradaVan.ModuleEnum mod, bool isOn)
        {
            if (mod != ModuleEnum.MainCtrlBoard)
            {
                if (!FiberLaser.alarmTimes[mod].FPGA_LoadFailed_3000B.HasValue)
                {
                    if (isOn)
                    {
                        // The Chinese text is the default and is replaced only when the English
                        // flag is set.
                        string text = "FPGA加载失败";
                        if (MainWindow.isEnglish)
                        { text = "FPGA loading failed"; }
                        SaveRecord_Alarm(mod, text, isOn);
                    }
                    FiberLaser.alarmTimes[mod].FPGA_LoadFailed_3000B = isOn;
                }
                else
                {
                    // A clear is recorded with the same text as the raise, so the two records
                    // share one description.
                    if (!FiberLaser.alarmTimes[mod].FPGA_LoadFailed_3000B.Value.Equals(isOn))
                    {
                        string text1 = "FPGA加载失败";
                        if (MainWindow.isEnglish)
                        { text1 = "FPGA loading failed"; }
                        SaveRecord_Alarm(mod, text1, isOn);
                        FiberLaser.alarmTimes[mod].FPGA_LoadFailed_3000B = isOn;
                    }
                }
            }
            // Shares this refresh with the handshake handler below, and runs it for every call.
            Refresh_Alarm_FPGA_Load_or_HandShake();
        }
        /// <summary>
        /// Unlike the load handler, this one also tracks the main control board, in its own single
        /// slot mainBoard_AlarmTimes.FPGA_HandShakeFailed. It applies the same first-report and
        /// on-change rules and the same texts to both branches.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_FPGA_HandShakeFailed(DradaVan.ModuleEnum mod, bool isOn)
        {
            if (mod != ModuleEnum.MainCtrlBoard)
            {
                if (!FiberLaser.alarmTimes[mod].FPGA_HandShakeFailed_3000B.HasValue)
                {
                    if (isOn)
                    {
                        string text = "FPGA握手失败";
                        if (MainWindow.isEnglish)
                        { text = "FPGA handshake failed"; }
                        SaveRecord_Alarm(mod, text, isOn);
                    }
                    FiberLaser.alarmTimes[mod].FPGA_HandShakeFailed_3000B = isOn;
                }
                else
                {
                    if (!FiberLaser.alarmTimes[mod].FPGA_HandShakeFailed_3000B.Value.Equals(isOn))
                    {
                        string text1 = "FPGA握手失败";
                        if (MainWindow.isEnglish)
                        { text1 = "FPGA handshake failed"; }
                        SaveRecord_Alarm(mod, text1, isOn);
                        FiberLaser.alarmTimes[mod].FPGA_HandShakeFailed_3000B = isOn;
                    }
                }
            } //主控FPGA握手失败
            else
            {
                // Main-board branch: the same logic against the one main-board slot instead of a
                // per-module entry.
                if (!FiberLaser.mainBoard_AlarmTimes.FPGA_HandShakeFailed.HasValue)
                {
                    if (isOn)
                    {
                        string text = "FPGA握手失败";
                        if (MainWindow.isEnglish)
                        { text = "FPGA handshake failed"; }
                        SaveRecord_Alarm(mod, text, isOn);
                    }
                    FiberLaser.mainBoard_AlarmTimes.FPGA_HandShakeFailed = isOn;
                }
                else
                {
                    if (!FiberLaser.mainBoard_AlarmTimes.FPGA_HandShakeFailed.Value.Equals(isOn))
                    {
                        string text1 = "FPGA握手失败";
                        if (MainWindow.isEnglish)
                        { text1 = "FPGA handshake failed"; }
                        SaveRecord_Alarm(mod, text1, isOn);
                        FiberLaser.mainBoard_AlarmTimes.FPGA_HandShakeFailed = isOn;
                    }
                }
            }
            // Reached from both the module and the main-board branch.
            Refresh_Alarm_FPGA_Load_or_HandShake();
        }
        private void FiberLaser_CallBack_Alarm_PD1(DradaVan.ModuleEnum mod, int num, bool isAlarm)
        {
        }

        /// <summary>
        /// Handles PD alarms numbered from 1, where num selects slot num - 1 of the module's
        /// PD_3000B array, so num must be at least 1 and within the array. Main-board reports skip
        /// detection and logging but still run both refreshes. Detection and logging are split: the
        /// first block only decides whether a record is due, and the dispatched block writes it
        /// through log_CallBack.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_PD(DradaVan.ModuleEnum mod, int num, bool isAlarm)
        {
            if (mod != ModuleEnum.MainCtrlBoard)
            {
                // res becomes true for a first report that is on, or for any later change. For
                // example, stored false with a new true sets res, while stored true with a new
                // true leaves it false.
                bool res = false;
                if (!FiberLaser.alarmTimes[mod].PD_3000B[num - 1].HasValue)
                {
                    if (isAlarm)
                        res = true;
                    // The state is stored before any logging happens, unlike the SaveRecord
                    // handlers, which store after recording a change.
                    FiberLaser.alarmTimes[mod].PD_3000B[num - 1] = isAlarm;
                }
                else
                {
                    if (!FiberLaser.alarmTimes[mod].PD_3000B[num - 1].Value.Equals(isAlarm))
                    {
                        res = true;
                        FiberLaser.alarmTimes[mod].PD_3000B[num - 1] = isAlarm;
                    }
                }
                if (res)
                {
                    // Runs on the UI thread, which the fallback branch needs because it looks up a
                    // named LED in grid_PD_Single. Invoke is synchronous, so the handler continues
                    // only after logging finishes.
                    Dispatcher.Invoke(() =>
                     {
                         string moduletext = "回光";
                         if (MainWindow.isEnglish)
                         { moduletext = "Backlight"; }
                         string infomationtext = "";
                         // Numbers 8, 5 and 6 get fixed information texts under the module label
                         // 回光 or its English form. Any other number takes its module label from
                         // the LED named myLED_PD{num}_Single and leaves the information text
                         // empty. For example, num 3 reads the Text of myLED_PD3_Single.
                         if (num == 8)
                         {
                             infomationtext = "超强回光报警";
                             if (MainWindow.isEnglish)
                             { infomationtext = "Super-Intensity Backlight Alarm"; }
                         }
                         else if (num == 5)
                         {
                             infomationtext = "回光报警";
                             if (MainWindow.isEnglish)
                             { infomationtext = "Backlight Alarm"; }
                         }
                         else if (num == 6)
                         {
                             infomationtext = "回光过强预警";
                             if (MainWindow.isEnglish)
                             { infomationtext = "Early Warning of Backlight"; }
                         }
                         else
                         {
                             UserCtrl.MyLED led = grid_PD_Single.FindName($"myLED_PD{num}_Single") as UserCtrl.MyLED;
                             moduletext = led.Text;
                         }
                         // Number 6 is the only one logged as a warning; every other number,
                         // including 8 and 5, is logged as an alarm. The clear path mirrors this
                         // with Remove_Warning or Remove_Alarm.
                         if (isAlarm)
                         {
                             // No log is written when log_CallBack is null. Because the state was
                             // already stored above, that transition is not replayed when a
                             // subscriber is attached later.
                             if (log_CallBack != null)
                             {
                                 if (num == 6)
                                 { log_CallBack(mod, ExcelClass.logType.Warning, moduletext, infomationtext); }
                                 else
                                 { log_CallBack(mod, ExcelClass.logType.Alarm, moduletext, infomationtext); }
                             }
                         }
                         else
                         {
                             if (log_CallBack != null)
                             {
                                 if (num == 6)
                                 { log_CallBack(mod, ExcelClass.logType.Remove_Warning, moduletext, infomationtext); }
                                 else
                                 { log_CallBack(mod, ExcelClass.logType.Remove_Alarm, moduletext, infomationtext); }
                             }
                         }
                     });
                }
            }
            // Both refreshes run for every call, main-board reports included, after the dispatched
            // logging has completed.
            Refresh_Alarm_PD(num);
            Refresh_Alarm_ForwardLight();
        }

        /// <summary>
        /// enable_RTC is set on every call, whatever the module or state. Non-main modules use
        /// alarmTimes[mod].RTC_Lock and refresh both the over-voltage and RTC indicators. The main
        /// board uses mainBoard_AlarmTimes.RTC_Lock and refreshes only the RTC indicator.
        /// </summary>
        private void FiberLaser_CallBack_Lock_RTC(DradaVan.ModuleEnum mod, bool isAlarm)
        {
            enable_RTC = true;
            // The text is picked once before branching, so both branches log the same description.
            string text = "机器时间错误，加密锁定";
            if (MainWindow.isEnglish)
            { text = "Machine time error and encryption locked."; }
            if (mod != ModuleEnum.MainCtrlBoard)
            {
                if (!FiberLaser.alarmTimes[mod].RTC_Lock.HasValue)
                {
                    if (isAlarm)
                        SaveRecord_Alarm(mod, text, isAlarm);
                    FiberLaser.alarmTimes[mod].RTC_Lock = isAlarm;
                }
                else if (!FiberLaser.alarmTimes[mod].RTC_Lock.Value.Equals(isAlarm))
                {
                    // The change check is written as an else-if, but the rule is the same: both a
                    // raise and a clear are recorded, then stored.
                    SaveRecord_Alarm(mod, text, isAlarm);
                    FiberLaser.alarmTimes[mod].RTC_Lock = isAlarm;
                }
                // Over-voltage is refreshed here only for non-main modules; the main-board branch
                // below skips it.
                Refresh_Alarm_OverVoltage();
                Refresh_Alarm_RTC();
            }
            else
            {
                if (!FiberLaser.mainBoard_AlarmTimes.RTC_Lock.HasValue)
                {
                    if (isAlarm)
                        SaveRecord_Alarm(mod, text, isAlarm);
                    FiberLaser.mainBoard_AlarmTimes.RTC_Lock = isAlarm;
                }
                else if (!FiberLaser.mainBoard_AlarmTimes.RTC_Lock.Value.Equals(isAlarm))
                {
                    SaveRecord_Alarm(mod, text, isAlarm);
                    FiberLaser.mainBoard_AlarmTimes.RTC_Lock = isAlarm;
                }
                Refresh_Alarm_RTC();
            }
        }
        /// <summary>
        /// Mirror of the lock handler for the RTC_Warning slot. It logs through SaveRecord_Warning
        /// with the shorter text, sets enable_RTC on every call, and splits the refreshes by module
        /// the same way.
        /// </summary>
        private void FiberLaser_CallBack_Warning_RTC(DradaVan.ModuleEnum mod, bool isAlarm)
        {
            enable_RTC = true;
            string text = "机器时间错误";
            if (MainWindow.isEnglish)
            { text = "Machine time error"; }
            if (mod != ModuleEnum.MainCtrlBoard)
            {
                if (!FiberLaser.alarmTimes[mod].RTC_Warning.HasValue)
                {
                    if (isAlarm)
                        SaveRecord_Warning(mod, text, isAlarm);
                    FiberLaser.alarmTimes[mod].RTC_Warning = isAlarm;
                }
                else if (!FiberLaser.alarmTimes[mod].RTC_Warning.Value.Equals(isAlarm))
                {
                    SaveRecord_Warning(mod, text, isAlarm);
                    FiberLaser.alarmTimes[mod].RTC_Warning = isAlarm;
                }
                Refresh_Alarm_OverVoltage();
                Refresh_Alarm_RTC();
            }
            else
            {
                // Main-board RTC warning: the first report is recorded only if on, and later
                // reports only on change.
                if (!FiberLaser.mainBoard_AlarmTimes.RTC_Warning.HasValue)
                {
                    if (isAlarm)
                        SaveRecord_Warning(mod, text, isAlarm);
                    FiberLaser.mainBoard_AlarmTimes.RTC_Warning = isAlarm;
                }
                else if (!FiberLaser.mainBoard_AlarmTimes.RTC_Warning.Value.Equals(isAlarm))
                {
                    SaveRecord_Warning(mod, text, isAlarm);
                    FiberLaser.mainBoard_AlarmTimes.RTC_Warning = isAlarm;
                }
                Refresh_Alarm_RTC();
            }
        }
        /// <summary>
        /// Stores Power_DC_3000B for non-main modules without writing any record.
        /// Refresh_Alarm_OverVoltage runs for every call, main-board reports included. In this
        /// file, records for supply faults come from the numbered DC and AC handlers.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_Power_DC(DradaVan.ModuleEnum mod, bool isOn)
        {
            if (mod != ModuleEnum.MainCtrlBoard)
            {
                if (!FiberLaser.alarmTimes[mod].Power_DC_3000B.HasValue)
                {
                    FiberLaser.alarmTimes[mod].Power_DC_3000B = isOn;
                }
                else
                {
                    if (!FiberLaser.alarmTimes[mod].Power_DC_3000B.Value.Equals(isOn))
                    {
                        FiberLaser.alarmTimes[mod].Power_DC_3000B = isOn;
                    }
                }
            }
            Refresh_Alarm_OverVoltage();
        }

        /// <summary>
        /// Per-channel supply warning for DC1. Main-board reports are ignored entirely, including
        /// the refresh, which differs from the aggregate Power_DC handler.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_Power_DC1(DradaVan.ModuleEnum mod, bool isOn)
        {
            if (mod != ModuleEnum.MainCtrlBoard)
            {
                // The text is built on each report from MainWindow.isEnglish, so it is ready for
                // either the first-report or the change branch.
                string text = "主电源电压DC1";
                if (MainWindow.isEnglish)
                { text = "Main supply voltage DC1"; }
                if (!FiberLaser.alarmTimes[mod].Power_DC1_3000B.HasValue)
                {
                    if (isOn)
                        SaveRecord_Warning(mod, text, isOn);
                    FiberLaser.alarmTimes[mod].Power_DC1_3000B = isOn;
                }
                else
                {
                    if (!FiberLaser.alarmTimes[mod].Power_DC1_3000B.Value.Equals(isOn))
                    {
                        SaveRecord_Warning(mod, text, isOn);
                        FiberLaser.alarmTimes[mod].Power_DC1_3000B = isOn;
                    }
                }
                // Refreshes the per-module over-voltage view after every non-main report, whether
                // or not the state changed.
                Refresh_Alarm_OverVoltage_Single();
            }
        }

        /// <summary>
        /// Same as DC1 for channel DC2, using the Power_DC2_3000B slot and its own text.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_Power_DC2(DradaVan.ModuleEnum mod, bool isOn)
        {
            if (mod != ModuleEnum.MainCtrlBoard)
            {
                string text = "主电源电压DC2";
                if (MainWindow.isEnglish)
                { text = "Main supply voltage DC2"; }
                if (!FiberLaser.alarmTimes[mod].Power_DC2_3000B.HasValue)
                {
                    if (isOn)
                        SaveRecord_Warning(mod, text, isOn);
                    FiberLaser.alarmTimes[mod].Power_DC2_3000B = isOn;
                }
                else
                {
                    if (!FiberLaser.alarmTimes[mod].Power_DC2_3000B.Value.Equals(isOn))
                    {
                        SaveRecord_Warning(mod, text, isOn);
                        FiberLaser.alarmTimes[mod].Power_DC2_3000B = isOn;
                    }
                }
                Refresh_Alarm_OverVoltage_Single();
            }
        }

        /// <summary>
        /// Same as DC1 for channel DC3, using the Power_DC3_3000B slot.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_Power_DC3(DradaVan.ModuleEnum mod, bool isOn)
        {
            if (mod != ModuleEnum.MainCtrlBoard)
            {
                string text = "主电源电压DC3";
                if (MainWindow.isEnglish)
                { text = "Main supply voltage DC3"; }
                if (!FiberLaser.alarmTimes[mod].Power_DC3_3000B.HasValue)
                {
                    if (isOn)
                        SaveRecord_Warning(mod, text, isOn);
                    FiberLaser.alarmTimes[mod].Power_DC3_3000B = isOn;
                }
                else
                {
                    if (!FiberLaser.alarmTimes[mod].Power_DC3_3000B.Value.Equals(isOn))
                    {
                        SaveRecord_Warning(mod, text, isOn);
                        FiberLaser.alarmTimes[mod].Power_DC3_3000B = isOn;
                    }
                }
                Refresh_Alarm_OverVoltage_Single();
            }
        }

        /// <summary>
        /// Same as DC1 for channel DC4, using the Power_DC4_3000B slot.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_Power_DC4(DradaVan.ModuleEnum mod, bool isOn)
        {
            if (mod != ModuleEnum.MainCtrlBoard)
            {
                string text = "主电源电压DC4";
                if (MainWindow.isEnglish)
                { text = "Main supply voltage DC4"; }
                if (!FiberLaser.alarmTimes[mod].Power_DC4_3000B.HasValue)
                {
                    if (isOn)
                        SaveRecord_Warning(mod, text, isOn);
                    FiberLaser.alarmTimes[mod].Power_DC4_3000B = isOn;
                }
                else
                {
                    if (!FiberLaser.alarmTimes[mod].Power_DC4_3000B.Value.Equals(isOn))
                    {
                        SaveRecord_Warning(mod, text, isOn);
                        FiberLaser.alarmTimes[mod].Power_DC4_3000B = isOn;
                    }
                }
                Refresh_Alarm_OverVoltage_Single();
            }
        }
        /// <summary>
        /// AC counterpart of the aggregate DC handler. It stores Power_AC_3000B silently for
        /// non-main modules and refreshes Refresh_Alarm_OverVoltage for every call.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_Power_AC(DradaVan.ModuleEnum mod, bool isOn)
        {
            if (mod != ModuleEnum.MainCtrlBoard)
            {
                if (!FiberLaser.alarmTimes[mod].Power_AC_3000B.HasValue)
                {
                    FiberLaser.alarmTimes[mod].Power_AC_3000B = isOn;
                }
                else
                {
                    if (!FiberLaser.alarmTimes[mod].Power_AC_3000B.Value.Equals(isOn))
                    {
                        FiberLaser.alarmTimes[mod].Power_AC_3000B = isOn;
                    }
                }
            }
            Refresh_Alarm_OverVoltage();
        }

        /// <summary>
        /// Per-channel AC1 warning with the same rules as the DC channels. Main-board reports do
        /// nothing, and Refresh_Alarm_OverVoltage_Single follows each module report.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_Power_AC1(DradaVan.ModuleEnum mod, bool isOn)
        {
            if (mod != ModuleEnum.MainCtrlBoard)
            {
                string text = "主电源电压AC1";
                if (MainWindow.isEnglish)
                { text = "Main supply voltage AC1"; }
                if (!FiberLaser.alarmTimes[mod].Power_AC1_3000B.HasValue)
                {
                    if (isOn)
                        SaveRecord_Warning(mod, text, isOn);
                    FiberLaser.alarmTimes[mod].Power_AC1_3000B = isOn;
                }
                else
                {
                    if (!FiberLaser.alarmTimes[mod].Power_AC1_3000B.Value.Equals(isOn))
                    {
                        SaveRecord_Warning(mod, text, isOn);
                        FiberLaser.alarmTimes[mod].Power_AC1_3000B = isOn;
                    }
                }
                Refresh_Alarm_OverVoltage_Single();
            }
        }

        /// <summary>
        /// Same as AC1 for channel AC2, using the Power_AC2_3000B slot.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_Power_AC2(DradaVan.ModuleEnum mod, bool isOn)
        {
            if (mod != ModuleEnum.MainCtrlBoard)
            {
                string text = "主电源电压AC2";
                if (MainWindow.isEnglish)
                { text = "Main supply voltage AC2"; }
                if (!FiberLaser.alarmTimes[mod].Power_AC2_3000B.HasValue)
                {
                    if (isOn)
                        SaveRecord_Warning(mod, text, isOn);
                    FiberLaser.alarmTimes[mod].Power_AC2_3000B = isOn;
                }
                else
                {
                    if (!FiberLaser.alarmTimes[mod].Power_AC2_3000B.Value.Equals(isOn))
                    {
                        SaveRecord_Warning(mod, text, isOn);
                        FiberLaser.alarmTimes[mod].Power_AC2_3000B = isOn;
                    }
                }
                Refresh_Alarm_OverVoltage_Single();
            }
        }

        /// <summary>
        /// Same as AC1 for channel AC3, using the Power_AC3_3000B slot.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_Power_AC3(DradaVan.ModuleEnum mod, bool isOn)
        {
            if (mod != ModuleEnum.MainCtrlBoard)
            {
                string text = "主电源电压AC3";
                if (MainWindow.isEnglish)
                { text = "Main supply voltage AC3"; }
                if (!FiberLaser.alarmTimes[mod].Power_AC3_3000B.HasValue)
                {
                    if (isOn)
                        SaveRecord_Warning(mod, text, isOn);
                    FiberLaser.alarmTimes[mod].Power_AC3_3000B = isOn;
                }
                else
                {
                    if (!FiberLaser.alarmTimes[mod].Power_AC3_3000B.Value.Equals(isOn))
                    {
                        SaveRecord_Warning(mod, text, isOn);
                        FiberLaser.alarmTimes[mod].Power_AC3_3000B = isOn;
                    }
                }
                Refresh_Alarm_OverVoltage_Single();
            }
        }


        /// <summary>
        /// Same as AC1 for channel AC4, using the Power_AC4_3000B slot.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_Power_AC4(DradaVan.ModuleEnum mod, bool isOn)
        {
            if (mod != ModuleEnum.MainCtrlBoard)
            {
                string text = "主电源电压AC4";
                if (MainWindow.isEnglish)
                { text = "Main supply voltage AC4"; }
                if (!FiberLaser.alarmTimes[mod].Power_AC4_3000B.HasValue)
                {
                    if (isOn)
                        SaveRecord_Warning(mod, text, isOn);
                    FiberLaser.alarmTimes[mod].Power_AC4_3000B = isOn;
                }
                else
                {
                    if (!FiberLaser.alarmTimes[mod].Power_AC4_3000B.Value.Equals(isOn))
                    {
                        SaveRecord_Warning(mod, text, isOn);
                        FiberLaser.alarmTimes[mod].Power_AC4_3000B = isOn;
                    }
                }
                Refresh_Alarm_OverVoltage_Single();
            }
        }

        /// <summary>
        /// Per-pump current alarm, tracked per module in Pump_I_Single and logged as an alarm with
        /// a generated text. Refresh_Alarm_PumpI_Single runs for every call, main-board reports
        /// included.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_I_Single(DradaVan.ModuleEnum mod, PumpEnum pump, bool isAlarm)
        {
            if (mod != ModuleEnum.MainCtrlBoard)
            {
                string text_pump = "泵源";
                if (MainWindow.isEnglish)
                { text_pump = "pump"; }
                string text_current = "电流";
                if (MainWindow.isEnglish)
                { text_current = "current"; }
                // The pump enum is cast to byte and reduced by one, so pump values start at 1. For
                // example, a pump of value 3 uses slot 2 and records 泵源3电流, or pump3current in
                // English, since the parts are joined without spaces.
                int index = (byte)pump - 1;
                if (!FiberLaser.alarmTimes[mod].Pump_I_Single[index].HasValue)
                {
                    if (isAlarm)
                        SaveRecord_Alarm(mod, $"{text_pump}{index + 1}{text_current}", isAlarm);
                    FiberLaser.alarmTimes[mod].Pump_I_Single[index] = isAlarm;
                }
                else
                {
                    if (!FiberLaser.alarmTimes[mod].Pump_I_Single[index].Value.Equals(isAlarm))
                    {
                        SaveRecord_Alarm(mod, $"{text_pump}{index + 1}{text_current}", isAlarm);
                        FiberLaser.alarmTimes[mod].Pump_I_Single[index] = isAlarm;
                    }
                }
            }
            Refresh_Alarm_PumpI_Single();
        }
        /// <summary>
        /// Per-module BoxT_3000C state, logged as a warning against myLED_BoxT. Refresh_Alarm_BoxT
        /// runs for every call, main-board reports included.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_BoxT(DradaVan.ModuleEnum mod, bool isOn)
        {
            if (mod != ModuleEnum.MainCtrlBoard)
            {
                if (!FiberLaser.alarmTimes[mod].BoxT_3000C.HasValue)
                {
                    if (isOn)
                        SaveRecord_Warning(mod, myLED_BoxT, isOn);
                    FiberLaser.alarmTimes[mod].BoxT_3000C = isOn;
                }
                else
                {
                    if (!FiberLaser.alarmTimes[mod].BoxT_3000C.Value.Equals(isOn))
                    {
                        SaveRecord_Warning(mod, myLED_BoxT, isOn);
                        FiberLaser.alarmTimes[mod].BoxT_3000C = isOn;
                    }
                }
            }
            Refresh_Alarm_BoxT();
        }
        /// <summary>
        /// Same as the BoxT handler for BoxH_3000C with myLED_BoxH, followed by Refresh_Alarm_BoxH
        /// on every call.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_BoxH(DradaVan.ModuleEnum mod, bool isOn)
        {
            if (mod != ModuleEnum.MainCtrlBoard)
            {
                if (!FiberLaser.alarmTimes[mod].BoxH_3000C.HasValue)
                {
                    if (isOn)
                        SaveRecord_Warning(mod, myLED_BoxH, isOn);
                    FiberLaser.alarmTimes[mod].BoxH_3000C = isOn;
                }
                else
                {
                    if (!FiberLaser.alarmTimes[mod].BoxH_3000C.Value.Equals(isOn))
                    {
                        SaveRecord_Warning(mod, myLED_BoxH, isOn);
                        FiberLaser.alarmTimes[mod].BoxH_3000C = isOn;
                    }
                }
            }
            Refresh_Alarm_BoxH();
        }
        /// <summary>
        /// Splits by module. Main-board reports are passed whole to FiberLaser_CallBack_Alarm_CPST.
        /// Other modules store CPST1_3000C and log it as an alarm against myLED_CPST1, with the
        /// usual first-report and on-change rules.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_CPST1(DradaVan.ModuleEnum mod, bool isOn)
        {
            if (mod == ModuleEnum.MainCtrlBoard)
            {
                FiberLaser_CallBack_Alarm_CPST(mod, isOn);
            }
            else
            {
                if (!FiberLaser.alarmTimes[mod].CPST1_3000C.HasValue)
                {
                    if (isOn)
                        SaveRecord_Alarm(mod, myLED_CPST1, isOn);
                    FiberLaser.alarmTimes[mod].CPST1_3000C = isOn;
                }
                else
                {
                    if (!FiberLaser.alarmTimes[mod].CPST1_3000C.Value.Equals(isOn))
                    {
                        SaveRecord_Alarm(mod, myLED_CPST1, isOn);
                        FiberLaser.alarmTimes[mod].CPST1_3000C = isOn;
                    }

                }
                // Reached only for non-main modules; the main-board path does not call this
                // refresh here.
                Refresh_Alarm_CPST1();
            }
        }
    }
}
