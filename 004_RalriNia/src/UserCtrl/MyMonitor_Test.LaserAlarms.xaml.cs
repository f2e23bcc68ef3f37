/*
 * Turns the laser's repeated on/off fault reports into logged state changes for this monitor
 * control, one handler per fault type, each taking a module and a boolean state. Each handler
 * picks a stored nullable flag on FiberLaser to compare against: the per-module entry in
 * FiberLaser.alarmTimes for ordinary modules, or FiberLaser.mainBoard_AlarmTimes when the module
 * is 主板; several handlers accept only one of the two and ignore the rest. A null flag means no
 * report has been seen yet, so the first report is recorded only when it is active, and later
 * reports are recorded only when they differ from the stored flag. Faults go through
 * SaveRecord_Alarm or SaveRecord_Warning, the flag is updated after the save, and every handler
 * ends with a Refresh_Alarm_* call whichever branch ran.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using DradaVan;
using System.Data.SqlClient;
namespace RalriNia.UserCtrl
{
    /// <summary>
    /// MyMonitor_Test.xaml 的交互逻辑
    /// </summary>
    public partial class MyMonitor_Test : UserControl
    {
        /// <summary>
        /// Handles the Pump_I fault for ordinary modules only; a 主板 report changes no stored flag
        /// and only triggers the refresh. It passes the control myLED_Curr as the second argument
        /// to SaveRecord_Alarm, where handlers further down pass a text description.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_I(DradaVan.ModuleEnum mod, Boolean isOn)
        {
            // 主板 has no per-module entry in this handler, so only module reports reach
            // FiberLaser.alarmTimes.
            if (mod != DradaVan.ModuleEnum.主板)
            {
                // A null flag means this module has not reported this fault since its entry was
                // created. Trace for one module: null then false stores false with no record; true
                // then records "on"; a repeated true does nothing; false records "off".
                if (FiberLaser.alarmTimes[mod].Pump_I == null)
                {
                    if (isOn)
                    {
                        SaveRecord_Alarm(mod, myLED_Curr, isOn);
                    }
                    // The flag is stored even when the first report is false, so the next call has
                    // a baseline and a healthy start does not write a "cleared" record.
                    FiberLaser.alarmTimes[mod].Pump_I = isOn;
                }
                else
                {
                    // The comparison between the nullable flag and the bool is lifted, and the
                    // flag is known to be non-null here, so this is true only on a real on/off
                    // transition.
                    if (FiberLaser.alarmTimes[mod].Pump_I != isOn)
                    {
                        // The save comes before the flag update, so if the save throws, the old
                        // value is kept and the same transition is seen again on the next report.
                        SaveRecord_Alarm(mod, myLED_Curr, isOn);
                        FiberLaser.alarmTimes[mod].Pump_I = isOn;
                    }
                }
            }
            // The refresh runs for every call, including ignored 主板 reports and repeated values,
            // so the display is redrawn even when nothing is recorded.
            Refresh_Alarm_PumpI();
        }

        /// <summary>
        /// The forward-light fault is handled the same way as Pump_I: modules only, alarm level,
        /// recorded against myLED_Forward_Single. A 主板 report skips straight to the refresh.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_ForwardLight(DradaVan.ModuleEnum mod, Boolean isOn)
        {
            if (mod != DradaVan.ModuleEnum.主板)
            {
                if (FiberLaser.alarmTimes[mod].ForwardLight == null)
                {
                    if (isOn) { SaveRecord_Alarm(mod, myLED_Forward_Single, isOn); }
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
        /// The return-light fault is tracked for both modules and 主板, and both branches pass
        /// myLED_Back_Single to the save, so board and module records differ only in the module
        /// argument.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_ReturnLight(DradaVan.ModuleEnum mod, Boolean isOn)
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
                // 主板 keeps its own flag in mainBoard_AlarmTimes, separate from the per-module
                // entries, so a board report never overwrites a module's stored state, and the
                // reverse.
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
                    if (FiberLaser.mainBoard_AlarmTimes.ReturnLight != isOn)
                    {
                        SaveRecord_Alarm(mod, myLED_Back_Single, isOn);
                        FiberLaser.mainBoard_AlarmTimes.ReturnLight = isOn;
                    }
                }
            }
            // Both branches end with this one refresh, which the two combiner return-light
            // handlers below also call.
            Refresh_Alarm_ReturnLight();
        }

        /// <summary>
        /// Only 主板 reports are tracked for this combiner warning. Reports from other modules store
        /// nothing and record nothing, but they still reach the shared return-light refresh.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_CombinerReturnLightWarning(DradaVan.ModuleEnum mod, Boolean isOn)
        {
            if (mod == DradaVan.ModuleEnum.主板)
            {
                string des = "合束器回光过强预警";
                // The description is chosen when the call runs, so the "on" record and the later
                // "off" record can be in different languages if MainWindow.isEnglish changes in
                // between.
                if (MainWindow.isEnglish) des = "Early Warning of Over-Reflected Beam Combiner";
                if (FiberLaser.mainBoard_AlarmTimes.CombinerReturnLightWarning == null)
                {
                    if (isOn)
                    {
                        // This combiner condition is saved through SaveRecord_Warning, not
                        // SaveRecord_Alarm, with a text description instead of an LED control.
                        SaveRecord_Warning(mod, des, isOn);
                    }
                    FiberLaser.mainBoard_AlarmTimes.CombinerReturnLightWarning = isOn;
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.CombinerReturnLightWarning != isOn)
                    {
                        SaveRecord_Warning(mod, des, isOn);
                        FiberLaser.mainBoard_AlarmTimes.CombinerReturnLightWarning = isOn;
                    }
                }
            }
            Refresh_Alarm_ReturnLight();
        }

        /// <summary>
        /// This is the alarm-level counterpart of the combiner warning above: 主板 only, saved
        /// through SaveRecord_Alarm, and it redraws the same return-light view.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_CombinerUltraStrongReturnLightAlarm(DradaVan.ModuleEnum mod, Boolean isOn)
        {
            if (mod == DradaVan.ModuleEnum.主板)
            {
                string des = "合束器超强回光报警";
                if (MainWindow.isEnglish) des = "Beam Combiner Super-Intensity Backlight Alarm";
                if (FiberLaser.mainBoard_AlarmTimes.CombinerUltraStrongReturnLightAlarm == null)
                {
                    if (isOn)
                    {
                        SaveRecord_Alarm(mod, des, isOn);
                    }
                    FiberLaser.mainBoard_AlarmTimes.CombinerUltraStrongReturnLightAlarm = isOn;
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.CombinerUltraStrongReturnLightAlarm != isOn)
                    {
                        SaveRecord_Alarm(mod, des, isOn);
                        FiberLaser.mainBoard_AlarmTimes.CombinerUltraStrongReturnLightAlarm = isOn;
                    }
                }
            }
            Refresh_Alarm_ReturnLight();
        }

        /// <summary>
        /// Water flow is tracked for both modules and 主板, each in its own store, and both record
        /// against myLED_WaterFlow_Single at alarm level.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_WaterFlow(DradaVan.ModuleEnum mod, Boolean isOn)
        {
            if (mod != DradaVan.ModuleEnum.主板)
            {
                if (FiberLaser.alarmTimes[mod].WaterFlow == null)
                {
                    if (isOn) { SaveRecord_Alarm(mod, myLED_WaterFlow_Single, isOn); }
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
                // The board branch repeats the module logic on mainBoard_AlarmTimes.WaterFlow, so
                // the first-report and change-only rules apply to each store on its own.
                if (FiberLaser.mainBoard_AlarmTimes.WaterFlow == null)
                {
                    if (isOn) { SaveRecord_Alarm(mod, myLED_WaterFlow_Single, isOn); }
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
        /// RedCurr transitions are saved as warnings for both modules and 主板, using
        /// myLED_RedCurr_Single as the description argument.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_RedCurr(DradaVan.ModuleEnum mod, Boolean isOn)
        {
            if (mod != DradaVan.ModuleEnum.主板)
            {
                if (FiberLaser.alarmTimes[mod].RedCurr == null)
                {
                    if (isOn) { SaveRecord_Warning(mod, myLED_RedCurr_Single, isOn); }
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
                if (FiberLaser.mainBoard_AlarmTimes.RedCurr == null)
                {
                    if (isOn) { SaveRecord_Warning(mod, myLED_RedCurr_Single, isOn); }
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
        /// QBH over-temperature is routed by module. 水冷机 uses its alarmTimes entry, 主板 uses
        /// mainBoard_AlarmTimes, and any other module stores and records nothing.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_QBH_Temp_Over(DradaVan.ModuleEnum mod, Boolean isOn)
        {
            string d = "QBH温度";
            if (MainWindow.isEnglish) d = "QBH temperature";
            // Only the 水冷机 entry of FiberLaser.alarmTimes is read here, so other ordinary modules
            // cannot create or change a QBH_Temp_Over flag through this handler.
            if (mod == DradaVan.ModuleEnum.水冷机)
            {
                if (FiberLaser.alarmTimes[mod].QBH_Temp_Over == null)
                {
                    if (isOn)
                    {
                        SaveRecord_Alarm(mod, d, isOn);
                    }
                    FiberLaser.alarmTimes[mod].QBH_Temp_Over = isOn;
                }
                else
                {
                    if (FiberLaser.alarmTimes[mod].QBH_Temp_Over != isOn)
                    {
                        SaveRecord_Alarm(mod, d, isOn);
                        FiberLaser.alarmTimes[mod].QBH_Temp_Over = isOn;
                    }
                }
            }
            else if (mod == DradaVan.ModuleEnum.主板)
            {
                // On the board the same condition is kept in a field named QBH_Temp, not
                // QBH_Temp_Over, so code that reads board state must use that name.
                if (FiberLaser.mainBoard_AlarmTimes.QBH_Temp == null)
                {
                    if (isOn)
                    {
                        SaveRecord_Alarm(mod, d, isOn);
                    }
                    FiberLaser.mainBoard_AlarmTimes.QBH_Temp = isOn;
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.QBH_Temp != isOn)
                    {
                        SaveRecord_Alarm(mod, d, isOn);
                        FiberLaser.mainBoard_AlarmTimes.QBH_Temp = isOn;
                    }
                }
            }
            Refresh_Alarm_QBH();
        }

        /// <summary>
        /// The QBH_Miss condition uses the same routing as over-temperature: 水冷机 and 主板 each keep a
        /// QBH_Miss flag, and all other modules are ignored.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_QBH_Miss(DradaVan.ModuleEnum mod, Boolean isOn)
        {
            string d = "QBH安装";
            if (MainWindow.isEnglish) d = "QBH installation";
            if (mod == DradaVan.ModuleEnum.水冷机)
            {
                if (FiberLaser.alarmTimes[mod].QBH_Miss == null)
                {
                    if (isOn)
                    {
                        SaveRecord_Alarm(mod, d, isOn);
                    }
                    FiberLaser.alarmTimes[mod].QBH_Miss = isOn;
                }
                else
                {
                    if (FiberLaser.alarmTimes[mod].QBH_Miss != isOn)
                    {
                        SaveRecord_Alarm(mod, d, isOn);
                        FiberLaser.alarmTimes[mod].QBH_Miss = isOn;
                    }
                }
            }
            else if (mod == DradaVan.ModuleEnum.主板)
            {
                if (FiberLaser.mainBoard_AlarmTimes.QBH_Miss == null)
                {
                    if (isOn)
                    {
                        SaveRecord_Alarm(mod, d, isOn);
                    }
                    FiberLaser.mainBoard_AlarmTimes.QBH_Miss = isOn;
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.QBH_Miss != isOn)
                    {
                        SaveRecord_Alarm(mod, d, isOn);
                        FiberLaser.mainBoard_AlarmTimes.QBH_Miss = isOn;
                    }
                }
            }
            Refresh_Alarm_QBH();
        }

        /// <summary>
        /// This warning exists only for 主板. Its description includes a temperature worked out from
        /// the board's QBHT_Thr setting each time the handler runs.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_QBHT65warn(DradaVan.ModuleEnum mod, bool isOn)
        {
            if (mod == DradaVan.ModuleEnum.主板)
            {
                var T = "";
                // QBHT_Thr is nullable. When it has no value, T stays empty, so the description
                // becomes "QBH℃预警" or "QBH ℃ Warning" with no number in it.
                if (FiberLaser.dic_Module[mod].QBHT_Thr != null)
                {
                    // The shown figure is ten below the threshold. For example, QBHT_Thr = 75
                    // gives T = "65", so the text reads "QBH65℃预警" or "QBH 65℃ Warning".
                    T = (FiberLaser.dic_Module[mod].QBHT_Thr.Value - 10).ToString();
                }

                string des = "QBH" + T + "℃预警"; ;
                if (MainWindow.isEnglish) des = "QBH " + T + "℃ Warning";
                // The text is rebuilt on every call, so if QBHT_Thr changes while the warning is
                // active, the "on" and "off" records can show different temperatures.
                if (FiberLaser.mainBoard_AlarmTimes.QBHT65warn == null)
                {
                    if (isOn)
                    {
                        // This is saved at warning level. The flag is the board's QBHT65warn
                        // field, whatever number appears in the text.
                        SaveRecord_Warning(mod, des, isOn);
                    }
                    FiberLaser.mainBoard_AlarmTimes.QBHT65warn = isOn;
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.QBHT65warn != isOn)
                    {
                        SaveRecord_Warning(mod, des, isOn);
                        FiberLaser.mainBoard_AlarmTimes.QBHT65warn = isOn;
                    }
                }
            }
            Refresh_Alarm_QBH();
        }

        /// <summary>
        /// The continuous high-temperature condition is tracked only for 主板 and saved at alarm
        /// level. The temperature in its text is fixed and does not come from QBHT_Thr.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_QBH_Continuous_High_Temp(DradaVan.ModuleEnum mod, Boolean isOn)
        {
            string d = "QBH持续45℃高温";
            if (MainWindow.isEnglish) d = "QBH Continued 45℃";
            if (mod == DradaVan.ModuleEnum.主板)
            {
                if (FiberLaser.mainBoard_AlarmTimes.QBH_Continuous_High_Temp == null)
                {
                    if (isOn)
                    {
                        SaveRecord_Alarm(mod, d, isOn);
                    }
                    FiberLaser.mainBoard_AlarmTimes.QBH_Continuous_High_Temp = isOn;
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.QBH_Continuous_High_Temp != isOn)
                    {
                        SaveRecord_Alarm(mod, d, isOn);
                        FiberLaser.mainBoard_AlarmTimes.QBH_Continuous_High_Temp = isOn;
                    }
                }
            }
            // All four QBH handlers end with this refresh, so the QBH view is redrawn after any
            // one of them, even when the report came from an ignored module.
            Refresh_Alarm_QBH();
        }



        /// <summary>
        /// EWBT_Over is tracked per module only, at alarm level, against myLED_EWBT_Single, and a
        /// 主板 report only refreshes.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_EWBT_Over(DradaVan.ModuleEnum mod, Boolean isOn)
        {
            if (mod != DradaVan.ModuleEnum.主板)
            {
                if (FiberLaser.alarmTimes[mod].EWBT_Over == null)
                {
                    if (isOn) { SaveRecord_Alarm(mod, myLED_EWBT_Single, isOn); }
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
        /// OWBT_Over follows the same module-only, alarm-level pattern, with myLED_OWBT_Single as
        /// the description argument.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_OWBT_Over(DradaVan.ModuleEnum mod, Boolean isOn)
        {
            if (mod != DradaVan.ModuleEnum.主板)
            {
                if (FiberLaser.alarmTimes[mod].OWBT_Over == null)
                {
                    if (isOn) { SaveRecord_Alarm(mod, myLED_OWBT_Single, isOn); }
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
        /// OMT_Over is module-only like the two above, but it is saved through SaveRecord_Warning.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_OMT_Over(DradaVan.ModuleEnum mod, Boolean isOn)
        {
            if (mod != DradaVan.ModuleEnum.主板)
            {
                if (FiberLaser.alarmTimes[mod].OMT_Over == null)
                {
                    if (isOn) { SaveRecord_Warning(mod, myLED_OMT_Single, isOn); }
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
        /// OMH_Over is also module-only and warning level, recorded against myLED_OMH_Single.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_OMH_Over(DradaVan.ModuleEnum mod, Boolean isOn)
        {
            if (mod != DradaVan.ModuleEnum.主板)
            {
                if (FiberLaser.alarmTimes[mod].OMH_Over == null)
                {
                    if (isOn) { SaveRecord_Warning(mod, myLED_OMH_Single, isOn); }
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
        /// Main-supply over-voltage is tracked per module only and uses a text description in the
        /// current language, not an LED control.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_OverVoltage(DradaVan.ModuleEnum mod, Boolean isOn)
        {
            if (mod != DradaVan.ModuleEnum.主板)
            {
                string d = "主电源电压过压";
                if (MainWindow.isEnglish) d = "Overvoltage of main power supply";
                if (FiberLaser.alarmTimes[mod].OverVoltage == null)
                {
                    if (isOn) { SaveRecord_Alarm(mod, d, isOn); }
                    FiberLaser.alarmTimes[mod].OverVoltage = isOn;
                }
                else
                {
                    if (FiberLaser.alarmTimes[mod].OverVoltage != isOn)
                    {
                        SaveRecord_Alarm(mod, d, isOn);
                        FiberLaser.alarmTimes[mod].OverVoltage = isOn;
                    }
                }
            }
            Refresh_Alarm_OverVoltage();
        }

        /// <summary>
        /// The outage condition is tracked per module in the Outage_3000B field, at alarm level. It
        /// redraws through Refresh_Alarm_OverVoltage, the same refresh the over-voltage handler
        /// uses.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_Outage(DradaVan.ModuleEnum mod, Boolean isOn)
        {
            if (mod != DradaVan.ModuleEnum.主板)
            {
                string d = "停电/异常断电";
                if (MainWindow.isEnglish) d = "outage";
                if (FiberLaser.alarmTimes[mod].Outage_3000B == null)
                {
                    if (isOn) { SaveRecord_Alarm(mod, d, isOn); }
                    FiberLaser.alarmTimes[mod].Outage_3000B = isOn;
                }
                else
                {
                    if (FiberLaser.alarmTimes[mod].Outage_3000B != isOn)
                    {
                        SaveRecord_Alarm(mod, d, isOn);
                        FiberLaser.alarmTimes[mod].Outage_3000B = isOn;
                    }
                }
            }
            Refresh_Alarm_OverVoltage();
        }

        

        /// <summary>
        /// Maps the calling module BeamControl1 to BeamControl12 onto the board's ForwardLight1 to
        /// ForwardLight12 flags. Any other module value matches no branch and only triggers the
        /// refresh.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_CombinerForwardLight(DradaVan.ModuleEnum mod, bool value)
        {
            // The prefix ends with an open parenthesis, and each branch appends its number and
            // ")". BeamControl3 gives "合束器前向光PD电压(模块3)" or "...(Module 3)".
            string d = "合束器前向光PD电压(模块";
            if (MainWindow.isEnglish) d = "Forward Optical PD Voltage of the Beam Combiner (Module ";
            if (mod == DradaVan.ModuleEnum.BeamControl1) //这里编号1-12不变
            {
                if (FiberLaser.mainBoard_AlarmTimes.ForwardLight1 == null)
                {
                    // The record is filed under 主板, not under the BeamControl module that reported
                    // it, because these flags belong to the board's store. Only the appended
                    // number tells the channels apart.
                    if (value) { SaveRecord_Alarm(DradaVan.ModuleEnum.主板, d + "1)", value); }
                    FiberLaser.mainBoard_AlarmTimes.ForwardLight1 = value;
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.ForwardLight1 != value)
                    {
                        SaveRecord_Alarm(DradaVan.ModuleEnum.主板, d + "1)", value);
                        FiberLaser.mainBoard_AlarmTimes.ForwardLight1 = value;
                    }
                }
            }
            else if (mod == DradaVan.ModuleEnum.BeamControl2)
            {
                if (FiberLaser.mainBoard_AlarmTimes.ForwardLight2 == null)
                {
                    if (value) { SaveRecord_Alarm(DradaVan.ModuleEnum.主板, d + "2)", value); }
                    FiberLaser.mainBoard_AlarmTimes.ForwardLight2 = value;
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.ForwardLight2 != value)
                    {
                        SaveRecord_Alarm(DradaVan.ModuleEnum.主板, d + "2)", value);
                        FiberLaser.mainBoard_AlarmTimes.ForwardLight2 = value;
                    }
                }
            }
            else if (mod == DradaVan.ModuleEnum.BeamControl3)
            {
                if (FiberLaser.mainBoard_AlarmTimes.ForwardLight3 == null)
                {
                    if (value) { SaveRecord_Alarm(DradaVan.ModuleEnum.主板, d + "3)", value); }
                    FiberLaser.mainBoard_AlarmTimes.ForwardLight3 = value;
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.ForwardLight3 != value)
                    {
                        SaveRecord_Alarm(DradaVan.ModuleEnum.主板, d + "3)", value);
                        FiberLaser.mainBoard_AlarmTimes.ForwardLight3 = value;
                    }
                }
            }
            else if (mod == DradaVan.ModuleEnum.BeamControl4)
            {
                // Each channel has its own nullable flag, so the first report and later changes
                // are judged per channel. An active channel 4 does not hide a change on channel 5.
                if (FiberLaser.mainBoard_AlarmTimes.ForwardLight4 == null)
                {
                    if (value) { SaveRecord_Alarm(DradaVan.ModuleEnum.主板, d + "4)", value); }
                    FiberLaser.mainBoard_AlarmTimes.ForwardLight4 = value;
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.ForwardLight4 != value)
                    {
                        SaveRecord_Alarm(DradaVan.ModuleEnum.主板, d + "4)", value);
                        FiberLaser.mainBoard_AlarmTimes.ForwardLight4 = value;
                    }
                }
            }
            else if (mod == DradaVan.ModuleEnum.BeamControl5)
            {
                if (FiberLaser.mainBoard_AlarmTimes.ForwardLight5 == null)
                {
                    if (value) { SaveRecord_Alarm(DradaVan.ModuleEnum.主板, d + "5)", value); }
                    FiberLaser.mainBoard_AlarmTimes.ForwardLight5 = value;
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.ForwardLight5 != value)
                    {
                        SaveRecord_Alarm(DradaVan.ModuleEnum.主板, d + "5)", value);
                        FiberLaser.mainBoard_AlarmTimes.ForwardLight5 = value;
                    }
                }
            }
            else if (mod == DradaVan.ModuleEnum.BeamControl6)
            {
                if (FiberLaser.mainBoard_AlarmTimes.ForwardLight6 == null)
                {
                    if (value) { SaveRecord_Alarm(DradaVan.ModuleEnum.主板, d + "6)", value); }
                    FiberLaser.mainBoard_AlarmTimes.ForwardLight6 = value;
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.ForwardLight6 != value)
                    {
                        SaveRecord_Alarm(DradaVan.ModuleEnum.主板, d + "6)", value);
                        FiberLaser.mainBoard_AlarmTimes.ForwardLight6 = value;
                    }
                }
            }
            else if (mod == DradaVan.ModuleEnum.BeamControl7)
            {
                if (FiberLaser.mainBoard_AlarmTimes.ForwardLight7 == null)
                {
                    if (value) { SaveRecord_Alarm(DradaVan.ModuleEnum.主板, d + "7)", value); }
                    FiberLaser.mainBoard_AlarmTimes.ForwardLight7 = value;
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.ForwardLight7 != value)
                    {
                        SaveRecord_Alarm(DradaVan.ModuleEnum.主板, d + "7)", value);
                        FiberLaser.mainBoard_AlarmTimes.ForwardLight7 = value;
                    }
                }
            }
            else if (mod == DradaVan.ModuleEnum.BeamControl8)
            {
                if (FiberLaser.mainBoard_AlarmTimes.ForwardLight8 == null)
                {
                    if (value) { SaveRecord_Alarm(DradaVan.ModuleEnum.主板, d + "8)", value); }
                    FiberLaser.mainBoard_AlarmTimes.ForwardLight8 = value;
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.ForwardLight8 != value)
                    {
                        SaveRecord_Alarm(DradaVan.ModuleEnum.主板, d + "8)", value);
                        FiberLaser.mainBoard_AlarmTimes.ForwardLight8 = value;
                    }
                }
            }
            else if (mod == DradaVan.ModuleEnum.BeamControl9)
            {
                if (FiberLaser.mainBoard_AlarmTimes.ForwardLight9 == null)
                {
                    if (value) { SaveRecord_Alarm(DradaVan.ModuleEnum.主板, d + "9)", value); }
                    FiberLaser.mainBoard_AlarmTimes.ForwardLight9 = value;
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.ForwardLight9 != value)
                    {
                        SaveRecord_Alarm(DradaVan.ModuleEnum.主板, d + "9)", value);
                        FiberLaser.mainBoard_AlarmTimes.ForwardLight9 = value;
                    }
                }
            }
            else if (mod == DradaVan.ModuleEnum.BeamControl10)
            {
                // From channel 10 on, the suffix has two digits, e.g. "10)", so the closing
                // parenthesis still comes right after the number.
                if (FiberLaser.mainBoard_AlarmTimes.ForwardLight10 == null)
                {
                    if (value) { SaveRecord_Alarm(DradaVan.ModuleEnum.主板, d + "10)", value); }
                    FiberLaser.mainBoard_AlarmTimes.ForwardLight10 = value;
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.ForwardLight10 != value)
                    {
                        SaveRecord_Alarm(DradaVan.ModuleEnum.主板, d + "10)", value);
                        FiberLaser.mainBoard_AlarmTimes.ForwardLight10 = value;
                    }
                }
            }
            else if (mod == DradaVan.ModuleEnum.BeamControl11)
            {
                if (FiberLaser.mainBoard_AlarmTimes.ForwardLight11 == null)
                {
                    if (value) { SaveRecord_Alarm(DradaVan.ModuleEnum.主板, d + "11)", value); }
                    FiberLaser.mainBoard_AlarmTimes.ForwardLight11 = value;
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.ForwardLight11 != value)
                    {
                        SaveRecord_Alarm(DradaVan.ModuleEnum.主板, d + "11)", value);
                        FiberLaser.mainBoard_AlarmTimes.ForwardLight11 = value;
                    }
                }
            }
            else if (mod == DradaVan.ModuleEnum.BeamControl12)
            {
                if (FiberLaser.mainBoard_AlarmTimes.ForwardLight12 == null)
                {
                    if (value) { SaveRecord_Alarm(DradaVan.ModuleEnum.主板, d + "12)", value); }
                    FiberLaser.mainBoard_AlarmTimes.ForwardLight12 = value;
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.ForwardLight12 != value)
                    {
                        SaveRecord_Alarm(DradaVan.ModuleEnum.主板, d + "12)", value);
                        FiberLaser.mainBoard_AlarmTimes.ForwardLight12 = value;
                    }
                }
            }
            // The refresh is called once, after whichever branch matched, and also when no branch
            // matched.
            Refresh_Alarm_CombinerForwardLight();
        }

        /// <summary>
        /// The total combiner forward-light PD condition is tracked only for 主板 in Combiner_PD, at
        /// alarm level. It shares the per-channel handler's refresh, so both update the same view.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_Combiner_PD(DradaVan.ModuleEnum mod, bool value)
        {
            if (mod == DradaVan.ModuleEnum.主板)
            {
                string d = "合束器前向光PD电压(总)";
                if (MainWindow.isEnglish) d = "Forward Optical PD Voltage of Beam Combiner (Total)";
                if (FiberLaser.mainBoard_AlarmTimes.Combiner_PD == null)
                {
                    // As with every flag here, a first report of false is stored without a record,
                    // and only an active first report or a later change writes one.
                    if (value) { SaveRecord_Alarm(mod, d, value); }
                    FiberLaser.mainBoard_AlarmTimes.Combiner_PD = value;
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.Combiner_PD != value)
                    {
                        SaveRecord_Alarm(mod, d, value);
                        FiberLaser.mainBoard_AlarmTimes.Combiner_PD = value;
                    }
                }
            }
            Refresh_Alarm_CombinerForwardLight();
        }
    }
}
