/*
 * Turns fiber-laser alarm and warning callbacks into log records and indicator refreshes for the
 * monitor control. Each handler receives a module and an on/off flag. It picks a nullable flag
 * slot, either in FiberLaser.alarmTimes for that module or in FiberLaser.mainBoard_AlarmTimes for
 * the main control board, and compares the report with the stored value. A record is written
 * through SaveRecord_Alarm or SaveRecord_Warning only when the value changes, or on the very first
 * report if it is on. The slot is then updated, so repeated identical reports log nothing. Each
 * handler ends with its Refresh_Alarm_ routine, which runs whether or not anything was logged, and
 * some handlers share a slot or a refresh routine.
 */
using DradaVan;
using System;
using System.Collections.Concurrent;
using System.Management;
using System.Runtime.Serialization.Json;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;

namespace RalriNia.AppCtrl
{
    using DradaVan = global::DradaVan.DradaVan;

    /// <summary>
    /// MyMonitor.xaml 的交互逻辑
    /// </summary>
    public partial class MyMonitor : UserControl
    {
        /// <summary>
        /// Handles pump over-temperature reports for individual modules. The record label joins a
        /// language-dependent prefix with the current text of myLED_Temp, so the logged wording
        /// follows whatever that indicator shows at the time.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_T(DradaVan.ModuleEnum mod, bool isOn)
        {
            if (mod == DradaVan.ModuleEnum.MainCtrlBoard) { return; }//跳过合束模块
            string txt = "泵源";
            // MainWindow.isEnglish selects the English prefix; otherwise the Chinese default set
            // just above stays.
            if (MainWindow.isEnglish)
            {
                txt = "pump";
            }
            // A null slot means no report has been seen for this module yet. Trace: first report
            // false stores false and logs nothing; a later true differs, so it logs and stores
            // true; another true logs nothing; a following false differs, so it logs the
            // switch-off and stores false.
            if (FiberLaser.alarmTimes[mod].Pump_T == null)
            {
                if (isOn)
                {
                    // The record is built inside Dispatcher.Invoke because it reads
                    // myLED_Temp.Text, and WPF controls may only be read on their own UI thread.
                    // Invoke is synchronous, so the record is written before the slot is updated
                    // below.
                    this.Dispatcher.Invoke(new System.Action(() => { SaveRecord_Alarm(mod, txt + myLED_Temp.Text, isOn); }));
                }
                FiberLaser.alarmTimes[mod].Pump_T = isOn;
            }
            else
            {
                // Both directions of change are logged, so clearing an alarm produces a record
                // with isOn false as well as raising one.
                if (FiberLaser.alarmTimes[mod].Pump_T.Value != isOn)
                {
                    this.Dispatcher.Invoke(new System.Action(() => { SaveRecord_Alarm(mod, txt + myLED_Temp.Text, isOn); }));
                    FiberLaser.alarmTimes[mod].Pump_T = isOn;
                }
            }
            // The refresh runs on every callback, including repeats that logged nothing, so the
            // display is redrawn from the stored slots each time.
            Refresh_Alarm_PumpT();
        }
        /// <summary>
        /// Handles pump current reports for individual modules and skips the main board. Unlike the
        /// temperature handler, it passes the myLED_Curr indicator itself to SaveRecord_Alarm
        /// instead of a built string. It calls it directly, without going through the Dispatcher.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_I(DradaVan.ModuleEnum mod, bool isOn)
        {
            if (mod == DradaVan.ModuleEnum.MainCtrlBoard) { return; }//跳过合束模块
            if (FiberLaser.alarmTimes[mod].Pump_I == null)
            {
                // On the first report for a module, an off state is only stored, not logged, so a
                // module that starts healthy leaves no record.
                if (isOn)
                {
                    SaveRecord_Alarm(mod, myLED_Curr, isOn);
                }
                FiberLaser.alarmTimes[mod].Pump_I = isOn;
            }
            else
            {
                // After the first report, any difference from the stored value is logged and then
                // stored.
                if (FiberLaser.alarmTimes[mod].Pump_I.Value != isOn)
                {
                    SaveRecord_Alarm(mod, myLED_Curr, isOn);
                    FiberLaser.alarmTimes[mod].Pump_I = isOn;
                }
            }
            Refresh_Alarm_PumpI();
        }
        /// <summary>
        /// Handles forward-light reports per module with the same first-report and change rules,
        /// using the myLED_Forward_Single indicator as the record subject; main board reports
        /// return early.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_ForwardLight(DradaVan.ModuleEnum mod, bool isOn)
        {
            if (mod == DradaVan.ModuleEnum.MainCtrlBoard) { return; }//跳过合束模块
            if (FiberLaser.alarmTimes[mod].ForwardLight == null)
            {
                if (isOn)
                {
                    SaveRecord_Alarm(mod, myLED_Forward_Single, isOn);
                }
                FiberLaser.alarmTimes[mod].ForwardLight = isOn;
            }
            else
            {
                if (FiberLaser.alarmTimes[mod].ForwardLight.Value != isOn)
                {
                    SaveRecord_Alarm(mod, myLED_Forward_Single, isOn);
                    FiberLaser.alarmTimes[mod].ForwardLight = isOn;
                }
            }
            Refresh_Alarm_ForwardLight();
        }
        /// <summary>
        /// Handles return-light reports from both the modules and the main board. The two sources
        /// keep separate slots, so a main board report never changes a module's stored state.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_ReturnLight(DradaVan.ModuleEnum mod, bool isOn)
        {
            if (mod != DradaVan.ModuleEnum.MainCtrlBoard)
            {
                // Module reports use the alarmTimes entry keyed by the reporting module.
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
                    if (FiberLaser.alarmTimes[mod].ReturnLight.Value != isOn)
                    {
                        SaveRecord_Alarm(mod, myLED_Back_Single, isOn);
                        FiberLaser.alarmTimes[mod].ReturnLight = isOn;
                    }
                }
            }
            else
            {
                // Main board reports use the single mainBoard_AlarmTimes object rather than a
                // per-module entry.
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
                    if (FiberLaser.mainBoard_AlarmTimes.ReturnLight.Value != isOn)
                    {
                        SaveRecord_Alarm(mod, myLED_Back_Single, isOn);
                        FiberLaser.mainBoard_AlarmTimes.ReturnLight = isOn;
                    }
                }
            }
            // One refresh routine covers the return light for modules and board alike; the two
            // combiner handlers below call it as well.
            Refresh_Alarm_ReturnLight();
        }
        /// <summary>
        /// Handles the combiner return-light early warning, which is tracked only for the main
        /// board and logged as a warning, not an alarm. Reports from any other module store nothing
        /// and only trigger the shared return-light refresh.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_CombinerReturnLightWarning(DradaVan.ModuleEnum mod, bool isOn)
        {
            if (mod == DradaVan.ModuleEnum.MainCtrlBoard)
            {
                string txt = "合束器回光过强预警";
                if (MainWindow.isEnglish)
                {
                    txt = "Early Warning of Over-Reflected Beam Combiner";
                }
                // The same rule applies as elsewhere: log on the first report only if it is on,
                // then log every change.
                if (FiberLaser.mainBoard_AlarmTimes.CombinerReturnLightWarning == null)
                {
                    if (isOn)
                    {
                        SaveRecord_Warning(mod, txt, isOn);
                    }
                    FiberLaser.mainBoard_AlarmTimes.CombinerReturnLightWarning = isOn;
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.CombinerReturnLightWarning.Value != isOn)
                    {
                        SaveRecord_Warning(mod, txt, isOn);
                        FiberLaser.mainBoard_AlarmTimes.CombinerReturnLightWarning = isOn;
                    }
                }
            }
            // This runs for every module, including ones whose reports were otherwise ignored.
            Refresh_Alarm_ReturnLight();
        }
        /// <summary>
        /// Handles the combiner ultra-strong return-light report for the main board only, and logs
        /// it through SaveRecord_Alarm where the preceding early warning used SaveRecord_Warning.
        /// Both feed the same return-light refresh.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_CombinerUltraStrongReturnLightAlarm(DradaVan.ModuleEnum mod, bool isOn)
        {
            if (mod == DradaVan.ModuleEnum.MainCtrlBoard)
            {
                string txt = "合束器超强回光报警";
                if (MainWindow.isEnglish)
                {
                    txt = "Beam Combiner Super-Intensity Backlight Alarm";
                }
                if (FiberLaser.mainBoard_AlarmTimes.CombinerUltraStrongReturnLightAlarm == null)
                {
                    if (isOn)
                    {
                        SaveRecord_Alarm(mod, txt, isOn);
                    }
                    FiberLaser.mainBoard_AlarmTimes.CombinerUltraStrongReturnLightAlarm = isOn;
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.CombinerUltraStrongReturnLightAlarm.Value != isOn)
                    {
                        SaveRecord_Alarm(mod, txt, isOn);
                        FiberLaser.mainBoard_AlarmTimes.CombinerUltraStrongReturnLightAlarm = isOn;
                    }
                }
            }
            Refresh_Alarm_ReturnLight();
        }
        /// <summary>
        /// Handles water-flow reports from modules and the main board, each with its own slot, and
        /// labels records with the myLED_WaterFlow_Single indicator in both cases.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_WaterFlow(DradaVan.ModuleEnum mod, bool isOn)
        {
            if (mod != DradaVan.ModuleEnum.MainCtrlBoard)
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
                    if (FiberLaser.alarmTimes[mod].WaterFlow.Value != isOn)
                    {
                        SaveRecord_Alarm(mod, myLED_WaterFlow_Single, isOn);
                        FiberLaser.alarmTimes[mod].WaterFlow = isOn;
                    }
                }
            }
            else
            {
                // The main board's water-flow state lives in mainBoard_AlarmTimes.WaterFlow,
                // independent of every module's WaterFlow entry.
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
                    if (FiberLaser.mainBoard_AlarmTimes.WaterFlow.Value != isOn)
                    {
                        SaveRecord_Alarm(mod, myLED_WaterFlow_Single, isOn);
                        FiberLaser.mainBoard_AlarmTimes.WaterFlow = isOn;
                    }
                }
            }
            Refresh_Alarm_WaterFlow();
        }
        /// <summary>
        /// Handles red-light current reports from modules and the main board. These are logged as
        /// warnings, with the myLED_RedCurr_Single indicator as the subject.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_RedCurr(DradaVan.ModuleEnum mod, bool isOn)
        {
            if (mod != DradaVan.ModuleEnum.MainCtrlBoard)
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
                    if (FiberLaser.alarmTimes[mod].RedCurr.Value != isOn)
                    {
                        SaveRecord_Warning(mod, myLED_RedCurr_Single, isOn);
                        FiberLaser.alarmTimes[mod].RedCurr = isOn;
                    }
                }
            }
            else
            {
                // The main board branch keeps the same first-report and change logic in its own
                // RedCurr slot.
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
                    if (FiberLaser.mainBoard_AlarmTimes.RedCurr.Value != isOn)
                    {
                        SaveRecord_Warning(mod, myLED_RedCurr_Single, isOn);
                        FiberLaser.mainBoard_AlarmTimes.RedCurr = isOn;
                    }
                }
            }
            Refresh_Alarm_RedCurr();
        }

        /// <summary>
        /// Handles QBH over-temperature reports. The text label is chosen first, and the mode test
        /// below decides which reports are tracked at all.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_QBH_Temp_Over(DradaVan.ModuleEnum mod, bool isOn)
        {
            string txt = "QBH温度";
            if (MainWindow.isEnglish)
            {
                txt = "QBH temperature";
            }
            // In MFMC_DW mode only the Module_1 entry is tracked, and reports from every other
            // module are ignored. Otherwise the separate module uses alarmTimes, the combined
            // module uses mainBoard_AlarmTimes.QBH_Temp, and any other module is ignored.
            if (FiberLaser.IsMFMC_DW())
            {
                if (mod == DradaVan.ModuleEnum.Module_1)
                {
                    // The Module_1 entry in alarmTimes holds the flag in this mode.
                    if (FiberLaser.alarmTimes[mod].QBH_Temp_Over == null)
                    {
                        if (isOn)
                        {
                            SaveRecord_Alarm(mod, txt, isOn);
                        }
                        FiberLaser.alarmTimes[mod].QBH_Temp_Over = isOn;
                    }
                    else
                    {
                        if (FiberLaser.alarmTimes[mod].QBH_Temp_Over.Value != isOn)
                        {
                            SaveRecord_Alarm(mod, txt, isOn);
                            FiberLaser.alarmTimes[mod].QBH_Temp_Over = isOn;
                        }
                    }
                }
            }
            else
            {
                // Outside MFMC_DW mode, module reports are tracked only when they come as
                // ModuleEnum.ALL, under the ALL entry of alarmTimes.
                if (mod == DradaVan.ModuleEnum.ALL)
                {
                    if (FiberLaser.alarmTimes[mod].QBH_Temp_Over == null)
                    {
                        if (isOn)
                        {
                            SaveRecord_Alarm(mod, txt, isOn);
                        }
                        FiberLaser.alarmTimes[mod].QBH_Temp_Over = isOn;
                    }
                    else
                    {
                        if (FiberLaser.alarmTimes[mod].QBH_Temp_Over.Value != isOn)
                        {
                            SaveRecord_Alarm(mod, txt, isOn);
                            FiberLaser.alarmTimes[mod].QBH_Temp_Over = isOn;
                        }
                    }
                }
                else if (mod == DradaVan.ModuleEnum.MainCtrlBoard)
                {
                    // The main board's flag is the QBH_Temp field of mainBoard_AlarmTimes, a
                    // different name from the QBH_Temp_Over field used in alarmTimes.
                    if (FiberLaser.mainBoard_AlarmTimes.QBH_Temp == null)
                    {
                        if (isOn)
                        {
                            SaveRecord_Alarm(mod, txt, isOn);
                        }
                        FiberLaser.mainBoard_AlarmTimes.QBH_Temp = isOn;
                    }
                    else
                    {
                        if (FiberLaser.mainBoard_AlarmTimes.QBH_Temp.Value != isOn)
                        {
                            SaveRecord_Alarm(mod, txt, isOn);
                            FiberLaser.mainBoard_AlarmTimes.QBH_Temp = isOn;
                        }
                    }
                }
            }
            // The QBH refresh runs even for reports that were ignored by the mode and module
            // checks above.
            Refresh_Alarm_QBH();
        }

        /// <summary>
        /// Handles QBH installation (missing) reports, logged as alarms with a language-dependent
        /// label.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_QBH_Miss(DradaVan.ModuleEnum mod, bool isOn)
        {
            string txt = "QBH安装";
            if (MainWindow.isEnglish)
            {
                txt = "QBH installation";
            }
            // The module selection follows the same mode split as the QBH over-temperature
            // handler. In MFMC_DW mode only Module_1 is tracked, otherwise the separate module and
            // the combined module are tracked.
            if (FiberLaser.IsMFMC_DW())
            {
                if (mod == DradaVan.ModuleEnum.Module_1)
                {
                    // In MFMC_DW mode only Module_1's QBH_Miss slot is read and written.
                    if (FiberLaser.alarmTimes[mod].QBH_Miss == null)
                    {
                        if (isOn)
                        {
                            SaveRecord_Alarm(mod, txt, isOn);
                        }
                        FiberLaser.alarmTimes[mod].QBH_Miss = isOn;
                    }
                    else
                    {
                        if (FiberLaser.alarmTimes[mod].QBH_Miss.Value != isOn)
                        {
                            SaveRecord_Alarm(mod, txt, isOn);
                            FiberLaser.alarmTimes[mod].QBH_Miss = isOn;
                        }
                    }
                }
            }
            else
            {
                // Otherwise the ALL entry stands for the modules, and reports naming a single
                // module are not stored.
                if (mod == DradaVan.ModuleEnum.ALL)
                {
                    if (FiberLaser.alarmTimes[mod].QBH_Miss == null)
                    {
                        if (isOn)
                        {
                            SaveRecord_Alarm(mod, txt, isOn);
                        }
                        FiberLaser.alarmTimes[mod].QBH_Miss = isOn;
                    }
                    else
                    {
                        if (FiberLaser.alarmTimes[mod].QBH_Miss.Value != isOn)
                        {
                            SaveRecord_Alarm(mod, txt, isOn);
                            FiberLaser.alarmTimes[mod].QBH_Miss = isOn;
                        }
                    }
                }
                else if (mod == DradaVan.ModuleEnum.MainCtrlBoard)
                {
                    // The main board keeps its QBH_Miss slot in mainBoard_AlarmTimes.
                    if (FiberLaser.mainBoard_AlarmTimes.QBH_Miss == null)
                    {
                        if (isOn)
                        {
                            SaveRecord_Alarm(mod, txt, isOn);
                        }
                        FiberLaser.mainBoard_AlarmTimes.QBH_Miss = isOn;
                    }
                    else
                    {
                        if (FiberLaser.mainBoard_AlarmTimes.QBH_Miss.Value != isOn)
                        {
                            SaveRecord_Alarm(mod, txt, isOn);
                            FiberLaser.mainBoard_AlarmTimes.QBH_Miss = isOn;
                        }
                    }
                }
            }
            // The QBH refresh is shared by the over-temperature, installation, warning and
            // continuous-heat handlers.
            Refresh_Alarm_QBH();
        }

        /// <summary>
        /// Handles a QBH temperature warning for the main board whose label includes a temperature
        /// derived from the board's QBH threshold. It writes the same QBHT65warn slot as the
        /// handler that follows, so the two handlers see each other's stored value when deciding
        /// whether a change occurred.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_QBHT65warn1(DradaVan.ModuleEnum mod, bool isOn)
        {
            // The incoming flag is replaced with true, so this handler can only set the slot to
            // on. It logs only when the slot was still null or had been set to false by the other
            // QBHT65warn handler.
            isOn = true;
            if (mod == DradaVan.ModuleEnum.MainCtrlBoard)
            {
                // T_str stays empty when the board has no threshold value, which yields a label
                // with no number, such as "QBH℃预警".
                string T_str = "";
                if (FiberLaser.dic_Module[mod].QBHT_Thr != null)
                {
                    // The warning temperature is 10 below the threshold: a QBHT_Thr of 75 gives
                    // "QBH65℃预警", or "QBH 65℃ Warning" in English.
                    T_str = (FiberLaser.dic_Module[mod].QBHT_Thr.Value - 10).ToString();
                }
                string txt = "QBH" + T_str + "℃预警";
                if (MainWindow.isEnglish)
                {
                    txt = "QBH " + T_str + "℃ Warning";
                }
                // A warning record is written here, not an alarm record, using the text built
                // above.
                if (FiberLaser.mainBoard_AlarmTimes.QBHT65warn == null)
                {
                    if (isOn)
                    {
                        SaveRecord_Warning(mod, txt, isOn);
                    }
                    FiberLaser.mainBoard_AlarmTimes.QBHT65warn = isOn;
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.QBHT65warn.Value != isOn)
                    {
                        SaveRecord_Warning(mod, txt, isOn);
                        FiberLaser.mainBoard_AlarmTimes.QBHT65warn = isOn;
                    }
                }
            }
            Refresh_Alarm_QBH();
        }
        /// <summary>
        /// Handles the same QBHT65warn slot for the main board with a fixed label and the flag as
        /// reported. Unlike the handler above, it can clear the slot, and it logs that clearing as
        /// a warning record.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_QBHT65warn(DradaVan.ModuleEnum mod, bool isOn)
        {
            if (mod == DradaVan.ModuleEnum.MainCtrlBoard)
            {
                string txt = "QBH温度";
                if (MainWindow.isEnglish)
                {
                    txt = "QBH Temp";
                }
                // The null check treats the first report the same way as every other slot: only an
                // on state is logged.
                if (FiberLaser.mainBoard_AlarmTimes.QBHT65warn == null)
                {
                    if (isOn)
                    {
                        SaveRecord_Warning(mod, txt, isOn);
                    }
                    FiberLaser.mainBoard_AlarmTimes.QBHT65warn = isOn;
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.QBHT65warn.Value != isOn)
                    {
                        SaveRecord_Warning(mod, txt, isOn);
                        FiberLaser.mainBoard_AlarmTimes.QBHT65warn = isOn;
                    }
                }
            }
            Refresh_Alarm_QBH();
        }

        /// <summary>
        /// Handles the continuous QBH high-temperature alarm for the main board only, with a fixed
        /// label. Reports from other modules store nothing but still refresh the QBH display.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_QBH_Continuous_High_Temp(DradaVan.ModuleEnum mod, bool isOn)
        {
            string txt = "QBH持续45℃高温";
            if (MainWindow.isEnglish)
            {
                txt = "QBH Continued 45℃";
            }
            {
                // The surrounding braces form a plain block with no condition, so this check runs
                // on every call.
                if (mod == DradaVan.ModuleEnum.MainCtrlBoard)
                {
                    // The first report is logged only if on; later reports are logged only when
                    // they differ from the stored value.
                    if (FiberLaser.mainBoard_AlarmTimes.QBH_Continuous_High_Temp == null)
                    {
                        if (isOn)
                        {
                            SaveRecord_Alarm(mod, txt, isOn);
                        }
                        FiberLaser.mainBoard_AlarmTimes.QBH_Continuous_High_Temp = isOn;
                    }
                    else
                    {
                        if (FiberLaser.mainBoard_AlarmTimes.QBH_Continuous_High_Temp.Value != isOn)
                        {
                            SaveRecord_Alarm(mod, txt, isOn);
                            FiberLaser.mainBoard_AlarmTimes.QBH_Continuous_High_Temp = isOn;
                        }
                    }
                }
            }

            Refresh_Alarm_QBH();
        }

        /// <summary>
        /// Handles EWBT over-limit alarms for modules only, labelled with the myLED_EWBT_Single
        /// indicator; main board reports store nothing.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_EWBT_Over(DradaVan.ModuleEnum mod, bool isOn)
        {
            if (mod != DradaVan.ModuleEnum.MainCtrlBoard)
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
                    if (FiberLaser.alarmTimes[mod].EWBT_Over.Value != isOn)
                    {
                        SaveRecord_Alarm(mod, myLED_EWBT_Single, isOn);
                        FiberLaser.alarmTimes[mod].EWBT_Over = isOn;
                    }
                }
            }
            // The EWBT refresh is called whether the report came from a module or the main board.
            Refresh_Alarm_EWBT();
        }
        /// <summary>
        /// Handles OWBT over-limit alarms for modules only, following the same store-and-compare
        /// steps with myLED_OWBT_Single as the subject.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_OWBT_Over(DradaVan.ModuleEnum mod, bool isOn)
        {
            if (mod != DradaVan.ModuleEnum.MainCtrlBoard)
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
                    if (FiberLaser.alarmTimes[mod].OWBT_Over.Value != isOn)
                    {
                        SaveRecord_Alarm(mod, myLED_OWBT_Single, isOn);
                        FiberLaser.alarmTimes[mod].OWBT_Over = isOn;
                    }
                }
            }
            Refresh_Alarm_OWBT();
        }
        /// <summary>
        /// Handles OMT over-limit reports for modules only. These go through SaveRecord_Warning
        /// rather than SaveRecord_Alarm, with myLED_OMT_Single as the subject.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_OMT_Over(DradaVan.ModuleEnum mod, bool isOn)
        {
            if (mod != DradaVan.ModuleEnum.MainCtrlBoard)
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
                    if (FiberLaser.alarmTimes[mod].OMT_Over.Value != isOn)
                    {
                        SaveRecord_Warning(mod, myLED_OMT_Single, isOn);
                        FiberLaser.alarmTimes[mod].OMT_Over = isOn;
                    }
                }
            }
            Refresh_Alarm_OMT();
        }
        /// <summary>
        /// Handles OMH over-limit reports for modules only, also logged as warnings, labelled by
        /// myLED_OMH_Single.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_OMH_Over(DradaVan.ModuleEnum mod, bool isOn)
        {
            if (mod != DradaVan.ModuleEnum.MainCtrlBoard)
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
                    if (FiberLaser.alarmTimes[mod].OMH_Over.Value != isOn)
                    {
                        SaveRecord_Warning(mod, myLED_OMH_Single, isOn);
                        FiberLaser.alarmTimes[mod].OMH_Over = isOn;
                    }
                }
            }
            Refresh_Alarm_OMH();
        }
        /// <summary>
        /// Handles main power over-voltage alarms for modules only. The label is a fixed text in
        /// the active language rather than an indicator control.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_OverVoltage(DradaVan.ModuleEnum mod, bool isOn)
        {
            if (mod != DradaVan.ModuleEnum.MainCtrlBoard)
            {
                string txt = "主电源电压过压";
                if (MainWindow.isEnglish)
                {
                    txt = "Overvoltage of main power supply";
                }
                // The per-module OverVoltage slot follows the same rule: log on the first report
                // only if on, then log every change.
                if (FiberLaser.alarmTimes[mod].OverVoltage == null)
                {
                    if (isOn)
                    {
                        SaveRecord_Alarm(mod, txt, isOn);
                    }
                    FiberLaser.alarmTimes[mod].OverVoltage = isOn;
                }
                else
                {
                    if (FiberLaser.alarmTimes[mod].OverVoltage.Value != isOn)
                    {
                        SaveRecord_Alarm(mod, txt, isOn);
                        FiberLaser.alarmTimes[mod].OverVoltage = isOn;
                    }
                }
            }
            Refresh_Alarm_OverVoltage();
        }

        /// <summary>
        /// Handles abnormal light-emission reports for modules only. The state is stored in the
        /// Outage_3000B slot of the module's alarmTimes entry.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_Outage(DradaVan.ModuleEnum mod, bool isOn)
        {
            if (mod != DradaVan.ModuleEnum.MainCtrlBoard)//跳过合束模块
            {
                string txt = "出光异常";
                if (MainWindow.isEnglish)
                {
                    txt = "Abnormal light emission";
                }
                // The first report is logged only when on; after that, each change in either
                // direction is logged and stored.
                if (FiberLaser.alarmTimes[mod].Outage_3000B == null)
                {
                    if (isOn)
                    {
                        SaveRecord_Alarm(mod, txt, isOn);
                    }
                    FiberLaser.alarmTimes[mod].Outage_3000B = isOn;
                }
                else
                {
                    if (FiberLaser.alarmTimes[mod].Outage_3000B.Value != isOn)
                    {
                        SaveRecord_Alarm(mod, txt, isOn);
                        FiberLaser.alarmTimes[mod].Outage_3000B = isOn;
                    }
                }
            }
            // This handler refreshes through Refresh_Alarm_OverVoltage, the same routine the
            // over-voltage handler uses, so both reports redraw through one shared routine.
            Refresh_Alarm_OverVoltage();
        }
    }
}
