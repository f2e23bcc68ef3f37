/*
 * Turns alarm and warning callbacks from the fiber laser modules into saved records and refreshed
 * indicators. Each handler picks the nullable flag that holds the last known state for the
 * reporting source. Ordinary modules use their entry in FiberLaser.alarmTimes, while ModuleEnum.主板
 * and the combiner inputs use FiberLaser.mainBoard_AlarmTimes. A change is passed to
 * SaveRecord_Alarm or SaveRecord_Warning, the new state is stored, and then a Refresh_Alarm_*
 * method runs. A null flag means no report has arrived yet, so a first report is saved only when
 * it is on; after that, only reports that differ from the stored value are saved. Every handler
 * ends with its refresh call, even for modules it does not track.
 */
using System.Windows.Controls;
using DradaVan;

namespace RalriNia.UserCtrl
{
    /// <summary>
    /// MyMonitor_TestB.xaml 的交互逻辑
    /// </summary>
    public partial class MyMonitor_TestB : UserControl
    {
        #region  报警

        /// <summary>
        /// Pump current alarm for modules other than ModuleEnum.主板. Main-board reports skip the
        /// state tracking and only trigger the refresh. The record source is the LED control
        /// myLED_Curr rather than a text label.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_I(DradaVan.ModuleEnum mod, bool isOn)
        {
            if (mod != DradaVan.ModuleEnum.主板)
            {
                // Null means this module has not reported pump current yet. On that first report
                // an off state is not saved, so start-up does not produce a cleared record for an
                // alarm that was never raised. An on state is saved.
                if (FiberLaser.alarmTimes[mod].Pump_I == null)
                {
                    if (isOn)
                    {
                        SaveRecord_Alarm(mod, myLED_Curr, isOn);
                    }
                    // Stored even when false, which turns the flag from null into a known state so
                    // the next report takes the transition path below.
                    FiberLaser.alarmTimes[mod].Pump_I = isOn;
                }
                else
                {
                    // After the first report, transitions are saved in both directions. With
                    // stored false and isOn true, the onset is saved. With stored true and isOn
                    // false, the clearance is saved. A repeated true saves nothing.
                    if (FiberLaser.alarmTimes[mod].Pump_I != isOn)
                    {
                        SaveRecord_Alarm(mod, myLED_Curr, isOn);
                        // Updating the flag right after saving keeps it in step with what was
                        // recorded, so an identical follow-up report is suppressed.
                        FiberLaser.alarmTimes[mod].Pump_I = isOn;
                    }
                }
            }
            // Runs whether or not anything changed, and also for the skipped main board, so the
            // indicator is redrawn on every report.
            Refresh_Alarm_PumpI();
        }
        /// <summary>
        /// Uses the same first-report and transition rule as the pump current handler, applied to
        /// the ForwardLight flag of ordinary modules, with myLED_Forward_Single as the record
        /// source.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_ForwardLight(DradaVan.ModuleEnum mod, bool isOn)
        {
            if (mod != DradaVan.ModuleEnum.主板)
            {
                if (FiberLaser.alarmTimes[mod].ForwardLight == null)
                {
                    if (isOn)
                    {
                        SaveRecord_Alarm(mod, myLED_Forward_Single, isOn);
                    }
                    // Same null-to-known step as for pump current: an initial off is stored
                    // without a record.
                    FiberLaser.alarmTimes[mod].ForwardLight = isOn;
                }
                else
                {
                    if (FiberLaser.alarmTimes[mod].ForwardLight != isOn)
                    {
                        SaveRecord_Alarm(mod, myLED_Forward_Single, isOn);
                        FiberLaser.alarmTimes[mod].ForwardLight = isOn;
                    }
                }
            }
            Refresh_Alarm_ForwardLight();
        }
        /// <summary>
        /// Return light is tracked for both kinds of source. Ordinary modules use their own
        /// alarmTimes entry, and ModuleEnum.主板 uses the single mainBoard_AlarmTimes.ReturnLight
        /// flag. Both branches save through myLED_Back_Single.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_ReturnLight(DradaVan.ModuleEnum mod, bool isOn)
        {
            if (mod != DradaVan.ModuleEnum.主板)
            {
                if (FiberLaser.alarmTimes[mod].ReturnLight == null)
                {
                    if (isOn)
                    {
                        SaveRecord_Alarm(mod, myLED_Back_Single, isOn);
                    }
                    FiberLaser.alarmTimes[mod].ReturnLight = isOn;
                }
                else
                {
                    if (FiberLaser.alarmTimes[mod].ReturnLight != isOn)
                    {
                        SaveRecord_Alarm(mod, myLED_Back_Single, isOn);
                        FiberLaser.alarmTimes[mod].ReturnLight = isOn;
                    }
                }
            }
            else
            {
                // The main board has its own flag, so its return light state is independent of
                // every module's flag. A change on one never suppresses a record on another.
                if (FiberLaser.mainBoard_AlarmTimes.ReturnLight == null)
                {
                    if (isOn)
                    {
                        SaveRecord_Alarm(mod, myLED_Back_Single, isOn);
                    }
                    FiberLaser.mainBoard_AlarmTimes.ReturnLight = isOn;
                }
                else
                {
                    // Same transition test as the module branch: only a value different from the
                    // stored main-board state is saved.
                    if (FiberLaser.mainBoard_AlarmTimes.ReturnLight != isOn)
                    {
                        SaveRecord_Alarm(mod, myLED_Back_Single, isOn);
                        FiberLaser.mainBoard_AlarmTimes.ReturnLight = isOn;
                    }
                }
            }
            // This refresh is shared with the two combiner return light handlers below.
            Refresh_Alarm_ReturnLight();
        }
        /// <summary>
        /// Only ModuleEnum.主板 is handled. Calls for other modules only refresh the return light
        /// indicator, which this warning shares with the return light and ultra-strong return light
        /// handlers.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_CombinerReturnLightWarning(DradaVan.ModuleEnum mod, bool isOn)
        {
            if (mod == DradaVan.ModuleEnum.主板)
            {
                // The label language is read from MainWindow.isEnglish on each report, so an onset
                // and its clearance each use the setting in effect at that moment.
                var text = "合束器回光过强预警";
                if (MainWindow.isEnglish)
                    text = "Early Warning of Over-Reflected Beam Combiner";
                if (FiberLaser.mainBoard_AlarmTimes.CombinerReturnLightWarning == null)
                {
                    if (isOn)
                    {
                        // Saved through SaveRecord_Warning with a text label, unlike the return
                        // light handler above, which saves alarms against an LED control.
                        SaveRecord_Warning(mod,  text, isOn);
                    }
                    FiberLaser.mainBoard_AlarmTimes.CombinerReturnLightWarning = isOn;
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.CombinerReturnLightWarning != isOn)
                    {
                        SaveRecord_Warning(mod, text, isOn);
                        FiberLaser.mainBoard_AlarmTimes.CombinerReturnLightWarning = isOn;
                    }
                }
            }
            Refresh_Alarm_ReturnLight();
        }
        /// <summary>
        /// Main-board only, like the warning above, but saved through SaveRecord_Alarm and tracked
        /// in CombinerUltraStrongReturnLightAlarm. The two combiner conditions therefore keep
        /// separate state and can be on at the same time.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_CombinerUltraStrongReturnLightAlarm(DradaVan.ModuleEnum mod, bool isOn)
        {
            if (mod == DradaVan.ModuleEnum.主板)
            {
                var text = "合束器超强回光报警";
                if (MainWindow.isEnglish)
                    text = "Beam Combiner Super-Intensity Backlight Alarm";
                if (FiberLaser.mainBoard_AlarmTimes.CombinerUltraStrongReturnLightAlarm == null)
                {
                    if (isOn)
                    {
                        SaveRecord_Alarm(mod, text, isOn);
                    }
                    FiberLaser.mainBoard_AlarmTimes.CombinerUltraStrongReturnLightAlarm = isOn;
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.CombinerUltraStrongReturnLightAlarm != isOn)
                    {
                        SaveRecord_Alarm(mod, text, isOn);
                        FiberLaser.mainBoard_AlarmTimes.CombinerUltraStrongReturnLightAlarm = isOn;
                    }
                }
            }
            Refresh_Alarm_ReturnLight();
        }
        /// <summary>
        /// Water flow uses the two-branch layout of the return light handler. Ordinary modules use
        /// per-module flags and ModuleEnum.主板 uses mainBoard_AlarmTimes.WaterFlow, and both are
        /// saved with myLED_WaterFlow_Single.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_WaterFlow(DradaVan.ModuleEnum mod, bool isOn)
        {
            if (mod != DradaVan.ModuleEnum.主板)
            {
                if (FiberLaser.alarmTimes[mod].WaterFlow == null)
                {
                    if (isOn)
                    {
                        SaveRecord_Alarm(mod, myLED_WaterFlow_Single, isOn);
                    }
                    FiberLaser.alarmTimes[mod].WaterFlow = isOn;
                }
                else
                {
                    if (FiberLaser.alarmTimes[mod].WaterFlow != isOn)
                    {
                        SaveRecord_Alarm(mod, myLED_WaterFlow_Single, isOn);
                        FiberLaser.alarmTimes[mod].WaterFlow = isOn;
                    }
                }
            }
            else
            {
                // The main-board water flow state is kept apart from the per-module flags,
                // following the same null-first rule.
                if (FiberLaser.mainBoard_AlarmTimes.WaterFlow == null)
                {
                    if (isOn)
                    {
                        SaveRecord_Alarm(mod, myLED_WaterFlow_Single, isOn);
                    }
                    FiberLaser.mainBoard_AlarmTimes.WaterFlow = isOn;
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.WaterFlow != isOn)
                    {
                        SaveRecord_Alarm(mod, myLED_WaterFlow_Single, isOn);
                        FiberLaser.mainBoard_AlarmTimes.WaterFlow = isOn;
                    }
                }
            }
            Refresh_Alarm_WaterFlow();
        }
        /// <summary>
        /// Same two-branch layout as water flow, but RedCurr transitions go to SaveRecord_Warning,
        /// so both ordinary modules and the main board save them as warnings.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_RedCurr(DradaVan.ModuleEnum mod, bool isOn)
        {
            if (mod != DradaVan.ModuleEnum.主板)
            {
                if (FiberLaser.alarmTimes[mod].RedCurr == null)
                {
                    if (isOn)
                    {
                        SaveRecord_Warning(mod, myLED_RedCurr_Single, isOn);
                    }
                    FiberLaser.alarmTimes[mod].RedCurr = isOn;
                }
                else
                {
                    if (FiberLaser.alarmTimes[mod].RedCurr != isOn)
                    {
                        SaveRecord_Warning(mod, myLED_RedCurr_Single, isOn);
                        FiberLaser.alarmTimes[mod].RedCurr = isOn;
                    }
                }
            }
            else
            {
                // As in the module branch, an off state on the main board's first report is stored
                // without a warning record.
                if (FiberLaser.mainBoard_AlarmTimes.RedCurr == null)
                {
                    if (isOn)
                    {
                        SaveRecord_Warning(mod, myLED_RedCurr_Single, isOn);
                    }
                    FiberLaser.mainBoard_AlarmTimes.RedCurr = isOn;
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.RedCurr != isOn)
                    {
                        SaveRecord_Warning(mod, myLED_RedCurr_Single, isOn);
                        FiberLaser.mainBoard_AlarmTimes.RedCurr = isOn;
                    }
                }
            }
            Refresh_Alarm_RedCurr();
        }
        /// <summary>
        /// QBH over-temperature is tracked for exactly two sources. ModuleEnum.后光斑 uses
        /// QBH_Temp_Over in its alarmTimes entry, and ModuleEnum.主板 uses
        /// mainBoard_AlarmTimes.QBH_Temp. Reports from any other module change no state and only
        /// refresh the QBH indicator.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_QBH_Temp_Over(DradaVan.ModuleEnum mod, bool isOn)
        {
            // Built before the module check so that both branches save under the same label.
            string text = "QBH温度";
            if (MainWindow.isEnglish)
                text = "QBH temperature";
            if (mod == DradaVan.ModuleEnum.后光斑)
            {
                if (FiberLaser.alarmTimes[mod].QBH_Temp_Over == null)
                {
                    if (isOn)
                    {
                        SaveRecord_Alarm(mod, text, isOn);
                    }
                    FiberLaser.alarmTimes[mod].QBH_Temp_Over = isOn;
                }
                else
                {
                    if (FiberLaser.alarmTimes[mod].QBH_Temp_Over != isOn)
                    {
                        SaveRecord_Alarm(mod, text, isOn);
                        FiberLaser.alarmTimes[mod].QBH_Temp_Over = isOn;
                    }
                }
            }
            else if (mod == DradaVan.ModuleEnum.主板)
            {
                // The main-board flag has a different name from the module flag (QBH_Temp against
                // QBH_Temp_Over), so the two sources never share state.
                if (FiberLaser.mainBoard_AlarmTimes.QBH_Temp == null)
                {
                    if (isOn)
                    {
                        SaveRecord_Alarm(mod, text, isOn);
                    }
                    FiberLaser.mainBoard_AlarmTimes.QBH_Temp = isOn;
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.QBH_Temp != isOn)
                    {
                        SaveRecord_Alarm(mod, text, isOn);
                        FiberLaser.mainBoard_AlarmTimes.QBH_Temp = isOn;
                    }
                }
            }
            // Shared with the other QBH handlers, so any QBH report redraws the same indicator.
            Refresh_Alarm_QBH();
        }
        /// <summary>
        /// QBH installation follows the QBH temperature layout, with the same two sources and the
        /// label built first. QBH_Miss flags on both sides hold the state.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_QBH_Miss(DradaVan.ModuleEnum mod, bool isOn)
        {
            string text = "QBH安装";
            if (MainWindow.isEnglish)
                text = "QBH installation";
            if (mod == DradaVan.ModuleEnum.后光斑)
            {
                if (FiberLaser.alarmTimes[mod].QBH_Miss == null)
                {
                    if (isOn)
                    {
                        SaveRecord_Alarm(mod, text, isOn);
                    }
                    FiberLaser.alarmTimes[mod].QBH_Miss = isOn;
                }
                else
                {
                    if (FiberLaser.alarmTimes[mod].QBH_Miss != isOn)
                    {
                        SaveRecord_Alarm(mod, text, isOn);
                        FiberLaser.alarmTimes[mod].QBH_Miss = isOn;
                    }
                }
            }
            else if (mod == DradaVan.ModuleEnum.主板)
            {
                // Main-board installation state, independent of the 后光斑 module's QBH_Miss flag.
                if (FiberLaser.mainBoard_AlarmTimes.QBH_Miss == null)
                {
                    if (isOn)
                    {
                        SaveRecord_Alarm(mod, text, isOn);
                    }
                    FiberLaser.mainBoard_AlarmTimes.QBH_Miss = isOn;
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.QBH_Miss != isOn)
                    {
                        SaveRecord_Alarm(mod, text, isOn);
                        FiberLaser.mainBoard_AlarmTimes.QBH_Miss = isOn;
                    }
                }
            }
            Refresh_Alarm_QBH();
        }
        /// <summary>
        /// Main-board QBH warning whose label carries a temperature derived from the main board's
        /// QBHT_Thr value in FiberLaser.dic_Module.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_QBHT65warn(DradaVan.ModuleEnum mod, bool isOn)
        {
            if (mod == DradaVan.ModuleEnum.主板)
            {
                string strQBHT = "";
                // QBHT_Thr is nullable. When it has no value, strQBHT stays empty and the label
                // reads "QBH℃预警" or "QBH ℃ Warning".
                if (FiberLaser.dic_Module[mod].QBHT_Thr != null)
                {
                    // The label temperature is ten degrees below the threshold. For example, a
                    // QBHT_Thr of 75.0 gives 65.0, which ToString renders as "65", producing
                    // "QBH65℃预警" or "QBH 65℃ Warning". A fractional result is formatted with the
                    // current culture's decimal separator.
                    strQBHT = (FiberLaser.dic_Module[mod].QBHT_Thr.Value - 10.0).ToString();
                }
                var text = "QBH"+strQBHT+"℃预警";
                if (MainWindow.isEnglish)
                    text = "QBH "+ strQBHT+ "℃ Warning";
                // The label is rebuilt on every report, but the state flag is not tied to it. If
                // the threshold changes between onset and clearance, the two records carry
                // different temperatures.
                if (FiberLaser.mainBoard_AlarmTimes.QBHT65warn == null)
                {
                    if (isOn)
                    {
                        // Saved as a warning, while the QBH temperature and installation handlers
                        // save alarms.
                        SaveRecord_Warning(mod, text, isOn);
                    }
                    FiberLaser.mainBoard_AlarmTimes.QBHT65warn = isOn;
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.QBHT65warn != isOn)
                    {
                        SaveRecord_Warning(mod, text, isOn);
                        FiberLaser.mainBoard_AlarmTimes.QBHT65warn = isOn;
                    }
                }
            }
            Refresh_Alarm_QBH();
        }
        /// <summary>
        /// Main-board only alarm with a fixed label. The temperature in this text is a literal and
        /// does not follow QBHT_Thr.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_QBH_Continuous_High_Temp(DradaVan.ModuleEnum mod, bool isOn)
        {
            string text = "QBH持续45℃高温";
            if (MainWindow.isEnglish)
                text = "QBH Continued 45℃";
            if (mod == DradaVan.ModuleEnum.主板)
            {
                // Tracked in QBH_Continuous_High_Temp, apart from the threshold warning flag, so
                // both conditions can be recorded independently.
                if (FiberLaser.mainBoard_AlarmTimes.QBH_Continuous_High_Temp == null)
                {
                    if (isOn)
                    {
                        SaveRecord_Alarm(mod, text, isOn);
                    }
                    FiberLaser.mainBoard_AlarmTimes.QBH_Continuous_High_Temp = isOn;
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.QBH_Continuous_High_Temp != isOn)
                    {
                        SaveRecord_Alarm(mod, text, isOn);
                        FiberLaser.mainBoard_AlarmTimes.QBH_Continuous_High_Temp = isOn;
                    }
                }
            }
            Refresh_Alarm_QBH();
        }
        /// <summary>
        /// EWBT alarm for ordinary modules only; main-board reports are not tracked. Saved through
        /// myLED_EWBT_Single under the usual null-first and transition rule.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_EWBT_Over(DradaVan.ModuleEnum mod, bool isOn)
        {
            if (mod != DradaVan.ModuleEnum.主板)
            {
                if (FiberLaser.alarmTimes[mod].EWBT_Over == null)
                {
                    if (isOn)
                    {
                        SaveRecord_Alarm(mod, myLED_EWBT_Single, isOn);
                    }
                    FiberLaser.alarmTimes[mod].EWBT_Over = isOn;
                }
                else
                {
                    if (FiberLaser.alarmTimes[mod].EWBT_Over != isOn)
                    {
                        SaveRecord_Alarm(mod, myLED_EWBT_Single, isOn);
                        FiberLaser.alarmTimes[mod].EWBT_Over = isOn;
                    }
                }
            }
            Refresh_Alarm_EWBT();
        }
        /// <summary>
        /// Same structure as the EWBT handler, using the OWBT_Over flag, myLED_OWBT_Single and its
        /// own refresh.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_OWBT_Over(DradaVan.ModuleEnum mod, bool isOn)
        {
            if (mod != DradaVan.ModuleEnum.主板)
            {
                if (FiberLaser.alarmTimes[mod].OWBT_Over == null)
                {
                    if (isOn)
                    {
                        SaveRecord_Alarm(mod, myLED_OWBT_Single, isOn);
                    }
                    FiberLaser.alarmTimes[mod].OWBT_Over = isOn;
                }
                else
                {
                    if (FiberLaser.alarmTimes[mod].OWBT_Over != isOn)
                    {
                        SaveRecord_Alarm(mod, myLED_OWBT_Single, isOn);
                        FiberLaser.alarmTimes[mod].OWBT_Over = isOn;
                    }
                }
            }
            Refresh_Alarm_OWBT();
        }
        /// <summary>
        /// OMT flag for ordinary modules, saved as a warning against myLED_OMT_Single. The main
        /// board is skipped.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_OMT_Over(DradaVan.ModuleEnum mod, bool isOn)
        {
            if (mod != DradaVan.ModuleEnum.主板)
            {
                if (FiberLaser.alarmTimes[mod].OMT_Over == null)
                {
                    if (isOn)
                    {
                        SaveRecord_Warning(mod, myLED_OMT_Single, isOn);
                    }
                    FiberLaser.alarmTimes[mod].OMT_Over = isOn;
                }
                else
                {
                    if (FiberLaser.alarmTimes[mod].OMT_Over != isOn)
                    {
                        SaveRecord_Warning(mod, myLED_OMT_Single, isOn);
                        FiberLaser.alarmTimes[mod].OMT_Over = isOn;
                    }
                }
            }
            Refresh_Alarm_OMT();
        }
        /// <summary>
        /// OMH flag for ordinary modules, saved as a warning against myLED_OMH_Single. The main
        /// board is skipped.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_OMH_Over(DradaVan.ModuleEnum mod, bool isOn)
        {
            if (mod != DradaVan.ModuleEnum.主板)
            {
                if (FiberLaser.alarmTimes[mod].OMH_Over == null)
                {
                    if (isOn)
                    {
                        SaveRecord_Warning(mod, myLED_OMH_Single, isOn);
                    }
                    FiberLaser.alarmTimes[mod].OMH_Over = isOn;
                }
                else
                {
                    if (FiberLaser.alarmTimes[mod].OMH_Over != isOn)
                    {
                        SaveRecord_Warning(mod, myLED_OMH_Single, isOn);
                        FiberLaser.alarmTimes[mod].OMH_Over = isOn;
                    }
                }
            }
            Refresh_Alarm_OMH();
        }
        /// <summary>
        /// Overvoltage alarm for ordinary modules, saved with a text label rather than an LED
        /// source. Main-board reports only refresh.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_OverVoltage(DradaVan.ModuleEnum mod, bool isOn)
        {
            if (mod != DradaVan.ModuleEnum.主板)
            {
                var text = "主电源电压过压";
                if (MainWindow.isEnglish)
                    text = "Overvoltage of main power supply";
                if (FiberLaser.alarmTimes[mod].OverVoltage == null)
                {
                    if (isOn)
                    {
                        SaveRecord_Alarm(mod, text, isOn);
                    }
                    FiberLaser.alarmTimes[mod].OverVoltage = isOn;
                }
                else
                {
                    if (FiberLaser.alarmTimes[mod].OverVoltage != isOn)
                    {
                        SaveRecord_Alarm(mod, text, isOn);
                        FiberLaser.alarmTimes[mod].OverVoltage = isOn;
                    }
                }
            }
            // Also called at the end of the outage handler below, so both conditions redraw the
            // same indicator.
            Refresh_Alarm_OverVoltage();
        }
        /// <summary>
        /// Outage alarm for ordinary modules, stored in each module's Outage_3000B flag. It ends
        /// with Refresh_Alarm_OverVoltage rather than a refresh of its own.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_Outage(DradaVan.ModuleEnum mod, bool isOn)
        {
            if (mod != DradaVan.ModuleEnum.主板)
            {
                var text = "停电/异常断电";
                if (MainWindow.isEnglish)
                    text = "outage";
                // Same null-first rule: an off state on a module's first report only initialises
                // Outage_3000B.
                if (FiberLaser.alarmTimes[mod].Outage_3000B == null)
                {
                    if (isOn)
                    {
                        SaveRecord_Alarm(mod, text, isOn);
                    }
                    FiberLaser.alarmTimes[mod].Outage_3000B = isOn;
                }
                else
                {
                    if (FiberLaser.alarmTimes[mod].Outage_3000B != isOn)
                    {
                        SaveRecord_Alarm(mod, text, isOn);
                        FiberLaser.alarmTimes[mod].Outage_3000B = isOn;
                    }
                }
            }
            Refresh_Alarm_OverVoltage();
        }

        //合束器前向光PD电压
        private void FiberLaser_CallBack_Alarm_CombinerForwardLight(DradaVan.ModuleEnum mod, bool value)
        {
            // Each combiner input module, ModuleEnum.十六合一光路模块1 to 十六合一光路模块12, reports separately.
            // Every record is saved under ModuleEnum.主板 with the module number appended to this
            // label. For example, module 3 gives "合束器前向光PD电压(模块3)" or "Forward Optical PD Voltage
            // of the Beam Combiner (Module 3)". The parenthesis opened here is closed by the
            // suffix in each branch.
            string text = "合束器前向光PD电压(模块";
            if (MainWindow.isEnglish)
                text = "Forward Optical PD Voltage of the Beam Combiner (Module ";
            // Each branch has its own ForwardLightN flag in mainBoard_AlarmTimes, so the twelve
            // inputs keep independent state even though they record under one module. A mod
            // outside these twelve matches no branch and only refreshes.
            if (mod == DradaVan.ModuleEnum.十六合一光路模块1)
            {
                if (FiberLaser.mainBoard_AlarmTimes.ForwardLight1 == null)
                {
                    if (value)
                    {
                        // The module argument is the main board rather than mod, which is why the
                        // number in the text is the only thing that tells the inputs apart in the
                        // records.
                        SaveRecord_Alarm(DradaVan.ModuleEnum.主板, text + "1)", value);
                    }
                    FiberLaser.mainBoard_AlarmTimes.ForwardLight1 = value;
                }
                else
                {
                    // Transition test for input 1 only; a change on another input does not affect
                    // this flag.
                    if (FiberLaser.mainBoard_AlarmTimes.ForwardLight1 != value)
                    {
                        SaveRecord_Alarm(DradaVan.ModuleEnum.主板, text + "1)", value);
                        FiberLaser.mainBoard_AlarmTimes.ForwardLight1 = value;
                    }
                }
            }
            else if (mod == DradaVan.ModuleEnum.十六合一光路模块2)
            {
                // Input 2 repeats input 1's logic with ForwardLight2 and suffix "2)". The
                // remaining branches follow the same pairing of flag number and suffix.
                if (FiberLaser.mainBoard_AlarmTimes.ForwardLight2 == null)
                {
                    if (value)
                    {
                        SaveRecord_Alarm(DradaVan.ModuleEnum.主板, text + "2)", value);
                    }
                    FiberLaser.mainBoard_AlarmTimes.ForwardLight2 = value;
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.ForwardLight2 != value)
                    {
                        SaveRecord_Alarm(DradaVan.ModuleEnum.主板, text + "2)", value);
                        FiberLaser.mainBoard_AlarmTimes.ForwardLight2 = value;
                    }
                }
            }
            else if (mod == DradaVan.ModuleEnum.十六合一光路模块3)
            {
                if (FiberLaser.mainBoard_AlarmTimes.ForwardLight3 == null)
                {
                    if (value)
                    {
                        SaveRecord_Alarm(DradaVan.ModuleEnum.主板, text + "3)", value);
                    }
                    FiberLaser.mainBoard_AlarmTimes.ForwardLight3 = value;
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.ForwardLight3 != value)
                    {
                        SaveRecord_Alarm(DradaVan.ModuleEnum.主板, text + "3)", value);
                        FiberLaser.mainBoard_AlarmTimes.ForwardLight3 = value;
                    }
                }
            }
            else if (mod == DradaVan.ModuleEnum.十六合一光路模块4)
            {
                if (FiberLaser.mainBoard_AlarmTimes.ForwardLight4 == null)
                {
                    if (value)
                    {
                        SaveRecord_Alarm(DradaVan.ModuleEnum.主板, text + "4)", value);
                    }
                    FiberLaser.mainBoard_AlarmTimes.ForwardLight4 = value;
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.ForwardLight4 != value)
                    {
                        SaveRecord_Alarm(DradaVan.ModuleEnum.主板, text + "4)", value);
                        FiberLaser.mainBoard_AlarmTimes.ForwardLight4 = value;
                    }
                }
            }
            else if (mod == DradaVan.ModuleEnum.十六合一光路模块5)
            {
                if (FiberLaser.mainBoard_AlarmTimes.ForwardLight5 == null)
                {
                    if (value)
                    {
                        SaveRecord_Alarm(DradaVan.ModuleEnum.主板, text + "5)", value);
                    }
                    FiberLaser.mainBoard_AlarmTimes.ForwardLight5 = value;
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.ForwardLight5 != value)
                    {
                        SaveRecord_Alarm(DradaVan.ModuleEnum.主板, text + "5)", value);
                        FiberLaser.mainBoard_AlarmTimes.ForwardLight5 = value;
                    }
                }
            }
            else if (mod == DradaVan.ModuleEnum.十六合一光路模块6)
            {
                if (FiberLaser.mainBoard_AlarmTimes.ForwardLight6 == null)
                {
                    if (value)
                    {
                        SaveRecord_Alarm(DradaVan.ModuleEnum.主板, text + "6)", value);
                    }
                    FiberLaser.mainBoard_AlarmTimes.ForwardLight6 = value;
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.ForwardLight6 != value)
                    {
                        SaveRecord_Alarm(DradaVan.ModuleEnum.主板, text + "6)", value);
                        FiberLaser.mainBoard_AlarmTimes.ForwardLight6 = value;
                    }
                }
            }
            else if (mod == DradaVan.ModuleEnum.十六合一光路模块7)
            {
                if (FiberLaser.mainBoard_AlarmTimes.ForwardLight7 == null)
                {
                    if (value)
                    {
                        SaveRecord_Alarm(DradaVan.ModuleEnum.主板, text + "7)", value);
                    }
                    FiberLaser.mainBoard_AlarmTimes.ForwardLight7 = value;
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.ForwardLight7 != value)
                    {
                        SaveRecord_Alarm(DradaVan.ModuleEnum.主板, text + "7)", value);
                        FiberLaser.mainBoard_AlarmTimes.ForwardLight7 = value;
                    }
                }
            }
            else if (mod == DradaVan.ModuleEnum.十六合一光路模块8)
            {
                if (FiberLaser.mainBoard_AlarmTimes.ForwardLight8 == null)
                {
                    if (value)
                    {
                        SaveRecord_Alarm(DradaVan.ModuleEnum.主板, text + "8)", value);
                    }
                    FiberLaser.mainBoard_AlarmTimes.ForwardLight8 = value;
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.ForwardLight8 != value)
                    {
                        SaveRecord_Alarm(DradaVan.ModuleEnum.主板, text + "8)", value);
                        FiberLaser.mainBoard_AlarmTimes.ForwardLight8 = value;
                    }
                }
            }
            else if (mod == DradaVan.ModuleEnum.十六合一光路模块9)
            {
                if (FiberLaser.mainBoard_AlarmTimes.ForwardLight9 == null)
                {
                    if (value)
                    {
                        SaveRecord_Alarm(DradaVan.ModuleEnum.主板, text + "9)", value);
                    }
                    FiberLaser.mainBoard_AlarmTimes.ForwardLight9 = value;
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.ForwardLight9 != value)
                    {
                        SaveRecord_Alarm(DradaVan.ModuleEnum.主板, text + "9)", value);
                        FiberLaser.mainBoard_AlarmTimes.ForwardLight9 = value;
                    }
                }
            }
            else if (mod == DradaVan.ModuleEnum.十六合一光路模块10)
            {
                // For two-digit inputs the suffix is "10)", so the label reads "...(模块10)".
                if (FiberLaser.mainBoard_AlarmTimes.ForwardLight10 == null)
                {
                    if (value)
                    {
                        SaveRecord_Alarm(DradaVan.ModuleEnum.主板, text + "10)", value);
                    }
                    FiberLaser.mainBoard_AlarmTimes.ForwardLight10 = value;
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.ForwardLight10 != value)
                    {
                        SaveRecord_Alarm(DradaVan.ModuleEnum.主板, text + "10)", value);
                        FiberLaser.mainBoard_AlarmTimes.ForwardLight10 = value;
                    }
                }
            }
            else if (mod == DradaVan.ModuleEnum.十六合一光路模块11)
            {
                if (FiberLaser.mainBoard_AlarmTimes.ForwardLight11 == null)
                {
                    if (value)
                    {
                        SaveRecord_Alarm(DradaVan.ModuleEnum.主板, text + "11)", value);
                    }
                    FiberLaser.mainBoard_AlarmTimes.ForwardLight11 = value;
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.ForwardLight11 != value)
                    {
                        SaveRecord_Alarm(DradaVan.ModuleEnum.主板, text + "11)", value);
                        FiberLaser.mainBoard_AlarmTimes.ForwardLight11 = value;
                    }
                }
            }
            else if (mod == DradaVan.ModuleEnum.十六合一光路模块12)
            {
                // Last handled input. Any new input needs its own branch with a matching flag and
                // suffix, or its reports will only refresh.
                if (FiberLaser.mainBoard_AlarmTimes.ForwardLight12 == null)
                {
                    if (value)
                    {
                        SaveRecord_Alarm(DradaVan.ModuleEnum.主板, text + "12)", value);
                    }
                    FiberLaser.mainBoard_AlarmTimes.ForwardLight12 = value;
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.ForwardLight12 != value)
                    {
                        SaveRecord_Alarm(DradaVan.ModuleEnum.主板, text + "12)", value);
                        FiberLaser.mainBoard_AlarmTimes.ForwardLight12 = value;
                    }
                }
            }
            // Shared with the total PD handler below, so per-input and total reports redraw the
            // same indicator.
            Refresh_Alarm_CombinerForwardLight();
        }

        /// <summary>
        /// Total combiner forward PD voltage, reported only by ModuleEnum.主板 and stored in
        /// Combiner_PD, separate from the twelve per-input ForwardLight flags.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_Combiner_PD(DradaVan.ModuleEnum mod, bool value)
        {
            if (mod == DradaVan.ModuleEnum.主板)
            {

                var text = "合束器前向光PD电压(总)";
                if (MainWindow.isEnglish)
                    text = "Forward Optical PD Voltage of Beam Combiner (Total)";
                // The total has its own null-first state, so an initial off report stores false
                // without saving a record, independently of the per-input flags.
                if (FiberLaser.mainBoard_AlarmTimes.Combiner_PD == null)
                {
                    if (value)
                    {
                        SaveRecord_Alarm(mod, text, value);
                    }
                    FiberLaser.mainBoard_AlarmTimes.Combiner_PD = value;
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.Combiner_PD != value)
                    {
                        SaveRecord_Alarm(mod, text, value);
                        FiberLaser.mainBoard_AlarmTimes.Combiner_PD = value;
                    }
                }
            }
            // Called even for non-main-board reports, matching the per-input handler's
            // unconditional refresh.
            Refresh_Alarm_CombinerForwardLight();
        }
        #endregion

    }
}
