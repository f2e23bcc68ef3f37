/*
 * Handles per-module power, pump-current and temperature alarm callbacks and repaints the matching
 * indicators. Each callback ignores reports for Module_ALL and compares the reported flag with the
 * nullable state stored in FiberLaser.alarmTimes[mod]. It writes a record through SaveRecord_Alarm
 * or SaveRecord_Warning only on a first report that is an alarm or on a change of state, then
 * stores the new flag. A Refresh_Alarm_* method then reads the stored flags for
 * FiberLaser.selectedMod and updates text boxes and MyLED controls through Dispatcher.Invoke. The
 * shared state is FiberLaser.alarmTimes, FiberLaser.selectedMod and MainWindow.isEnglish, so a
 * refresh shows whatever the callbacks stored before it ran.
 */
using DradaVan;
using System;
using System.CodeDom;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Media3D;
using static DradaVan.DradaVan;

namespace RalriNia.UserCtrl
{
    /// <summary>
    /// MyMonitor_TestB 的交互逻辑
    /// </summary>
    public partial class MyMonitor_TestB : UserControl
    {
        #region 电压异常

        /// <summary>
        /// 光源模块输入的主电源DC2电压超出报警范围或者没有设置
        /// </summary>
        private void FiberLaser_CallBack_Alarm_Power_DC2(DradaVan.ModuleEnum mod, bool isOn)
        {
            // The record text follows the current UI language, read at the moment the callback
            // runs.
            string reason = "主电源电压DC2";
            if (MainWindow.isEnglish)
            {
                reason = "Main supply voltage DC2";
            }
            // A report addressed to Module_ALL is dropped whole, including the refresh below,
            // because alarmTimes state is kept per single module.
            if (mod != ModuleEnum.Module_ALL)
            {
                // A null state means this module has not reported DC2 yet. For example, a first
                // report of false is stored silently, a later true is recorded and stored, and a
                // repeated true changes nothing.
                if (FiberLaser.alarmTimes[mod].Power_DC2_3000B == null)
                {
                    if (isOn)
                    {
                        // A first report that is not an alarm is only stored, so a healthy start
                        // does not produce a cleared-alarm record.
                        SaveRecord_Alarm(mod, reason, isOn);
                    }
                    FiberLaser.alarmTimes[mod].Power_DC2_3000B = isOn;
                }
                else if (FiberLaser.alarmTimes[mod].Power_DC2_3000B != isOn)
                {
                    // Both raising and clearing are recorded, since isOn is passed along and this
                    // branch runs only when the stored value differs.
                    SaveRecord_Alarm(mod, reason, isOn);
                    // Storing the new value is what suppresses repeated identical reports on later
                    // calls.
                    FiberLaser.alarmTimes[mod].Power_DC2_3000B = isOn;
                }
                // This refresh sits inside the module guard, so the voltage text boxes are
                // repainted only after a report for a specific module.
                Refresh_Alarm_OverVoltage_Single();
            }
        }

        private void FiberLaser_CallBack_Alarm_Power_DC3(DradaVan.ModuleEnum mod, bool isOn)
        {
            // Follows the same first-report and on-change rules as DC2, applied to the
            // Power_DC3_3000B state.
            string reason = "主电源电压DC3";
            if (MainWindow.isEnglish)
            {
                reason = "Main supply voltage DC3";
            }
            if (mod != ModuleEnum.Module_ALL)
            {
                if (FiberLaser.alarmTimes[mod].Power_DC3_3000B == null)
                {
                    if (isOn)
                    {
                        SaveRecord_Alarm(mod, reason, isOn);
                    }
                    FiberLaser.alarmTimes[mod].Power_DC3_3000B = isOn;
                }
                else if (FiberLaser.alarmTimes[mod].Power_DC3_3000B != isOn)
                {
                    SaveRecord_Alarm(mod, reason, isOn);
                    FiberLaser.alarmTimes[mod].Power_DC3_3000B = isOn;
                }
                // Refresh_Alarm_OverVoltage_Single combines this DC3 state with AC3 to colour the
                // third voltage box.
                Refresh_Alarm_OverVoltage_Single();
            }
        }

        private void FiberLaser_CallBack_Alarm_Power_DC4(DradaVan.ModuleEnum mod, bool isOn)
        {
            // Follows the same transition rules as DC2, applied to the Power_DC4_3000B state,
            // which feeds the fourth voltage box.
            string reason = "主电源电压DC4";
            if (MainWindow.isEnglish)
            {
                reason = "Main supply voltage DC4";
            }
            if (mod != ModuleEnum.Module_ALL)
            {
                if (FiberLaser.alarmTimes[mod].Power_DC4_3000B == null)
                {
                    if (isOn)
                    {
                        SaveRecord_Alarm(mod, reason, isOn);
                    }
                    FiberLaser.alarmTimes[mod].Power_DC4_3000B = isOn;
                }
                else if (FiberLaser.alarmTimes[mod].Power_DC4_3000B != isOn)
                {
                    SaveRecord_Alarm(mod, reason, isOn);
                    FiberLaser.alarmTimes[mod].Power_DC4_3000B = isOn;
                }
                Refresh_Alarm_OverVoltage_Single();
            }
        }

        /// <summary>
        /// 光源模块输入的主电源AC超出报警范围或者没有设置
        /// </summary>
        private void FiberLaser_CallBack_Alarm_Power_AC(DradaVan.ModuleEnum mod, bool isOn)
        {
            // The aggregate AC flag is only stored and never recorded. Both branches below end
            // with the state equal to isOn.
            if (mod != ModuleEnum.Module_ALL)
            {
                if (FiberLaser.alarmTimes[mod].Power_AC_3000B == null)
                {
                    FiberLaser.alarmTimes[mod].Power_AC_3000B = isOn;
                }
                else if (FiberLaser.alarmTimes[mod].Power_AC_3000B != isOn)
                {
                    FiberLaser.alarmTimes[mod].Power_AC_3000B = isOn;
                }
            }
            // Unlike the per-channel callbacks, this refresh runs even for Module_ALL reports, so
            // the power summary LED is repainted on every call.
            Refresh_Alarm_OverVoltage();
        }

        private void FiberLaser_CallBack_Alarm_Power_AC1(DradaVan.ModuleEnum mod, bool isOn)
        {
            // AC1 follows the DC2 rules; its state is OR-ed with DC1 to colour the first voltage
            // box.
            string reason = "主电源电压AC1";
            if (MainWindow.isEnglish)
            {
                reason = "Main supply voltage AC1";
            }
            if (mod != ModuleEnum.Module_ALL)
            {
                if (FiberLaser.alarmTimes[mod].Power_AC1_3000B == null)
                {
                    if (isOn)
                    {
                        SaveRecord_Alarm(mod, reason, isOn);
                    }
                    FiberLaser.alarmTimes[mod].Power_AC1_3000B = isOn;
                }
                else if (FiberLaser.alarmTimes[mod].Power_AC1_3000B != isOn)
                {
                    SaveRecord_Alarm(mod, reason, isOn);
                    FiberLaser.alarmTimes[mod].Power_AC1_3000B = isOn;
                }
                Refresh_Alarm_OverVoltage_Single();
            }
        }

        private void FiberLaser_CallBack_Alarm_Power_AC2(DradaVan.ModuleEnum mod, bool isOn)
        {
            // AC2 follows the same rules and is paired with DC2 for the second voltage box.
            string reason = "主电源电压AC2";
            if (MainWindow.isEnglish)
            {
                reason = "Main supply voltage AC2";
            }
            if (mod != ModuleEnum.Module_ALL)
            {
                if (FiberLaser.alarmTimes[mod].Power_AC2_3000B == null)
                {
                    if (isOn)
                    {
                        SaveRecord_Alarm(mod, reason, isOn);
                    }
                    FiberLaser.alarmTimes[mod].Power_AC2_3000B = isOn;
                }
                else if (FiberLaser.alarmTimes[mod].Power_AC2_3000B != isOn)
                {
                    SaveRecord_Alarm(mod, reason, isOn);
                    FiberLaser.alarmTimes[mod].Power_AC2_3000B = isOn;
                }
                Refresh_Alarm_OverVoltage_Single();
            }
        }

        private void FiberLaser_CallBack_Alarm_Power_AC3(DradaVan.ModuleEnum mod, bool isOn)
        {
            // AC3 follows the same rules and is paired with DC3 for the third voltage box.
            string reason = "主电源电压AC3";
            if (MainWindow.isEnglish)
            {
                reason = "Main supply voltage AC3";
            }
            if (mod != ModuleEnum.Module_ALL)
            {
                if (FiberLaser.alarmTimes[mod].Power_AC3_3000B == null)
                {
                    if (isOn)
                    {
                        SaveRecord_Alarm(mod, reason, isOn);
                    }
                    FiberLaser.alarmTimes[mod].Power_AC3_3000B = isOn;
                }
                else if (FiberLaser.alarmTimes[mod].Power_AC3_3000B != isOn)
                {
                    SaveRecord_Alarm(mod, reason, isOn);
                    FiberLaser.alarmTimes[mod].Power_AC3_3000B = isOn;
                }
                Refresh_Alarm_OverVoltage_Single();
            }
        }

        private void FiberLaser_CallBack_Alarm_Power_AC4(DradaVan.ModuleEnum mod, bool isOn)
        {
            // AC4 follows the same rules and is paired with DC4 for the fourth voltage box.
            string reason = "主电源电压AC4";
            if (MainWindow.isEnglish)
            {
                reason = "Main supply voltage AC4";
            }
            if (mod != ModuleEnum.Module_ALL)
            {
                if (FiberLaser.alarmTimes[mod].Power_AC4_3000B == null)
                {
                    if (isOn)
                    {
                        SaveRecord_Alarm(mod, reason, isOn);
                    }
                    FiberLaser.alarmTimes[mod].Power_AC4_3000B = isOn;
                }
                else if (FiberLaser.alarmTimes[mod].Power_AC4_3000B != isOn)
                {
                    SaveRecord_Alarm(mod, reason, isOn);
                    FiberLaser.alarmTimes[mod].Power_AC4_3000B = isOn;
                }
                Refresh_Alarm_OverVoltage_Single();
            }
        }

        /// <summary>
        /// 光源模块泵浦源电流异常
        /// </summary>
        private void FiberLaser_CallBack_Alarm_I_Single(DradaVan.ModuleEnum mod, PumpEnum pump, bool isAlarm)
        {
            string reason1 = "泵源";
            string reason2 = "电流";
            if (MainWindow.isEnglish)
            {
                reason1 = "pump";
                reason2 = "current";
            }
            if (mod != ModuleEnum.Module_ALL)
            {
                // Pump values are mapped to zero-based array slots. For example, a pump with value
                // 3 uses index 2, and its record text is reason1 + 3 + reason2, giving
                // "pump3current" in English.
                int index = (byte)pump - 1;
                // Each pump keeps its own nullable slot, so the first-report and on-change rules
                // apply to each pump separately.
                if (FiberLaser.alarmTimes[mod].Pump_I_Single[index] == null)
                {
                    if (isAlarm)
                    {
                        SaveRecord_Alarm(mod, reason1 + (index + 1) + reason2, isAlarm);
                    }
                    FiberLaser.alarmTimes[mod].Pump_I_Single[index] = isAlarm;
                }
                else if (FiberLaser.alarmTimes[mod].Pump_I_Single[index] != isAlarm)
                {
                    SaveRecord_Alarm(mod, reason1 + (index + 1) + reason2, isAlarm);
                    FiberLaser.alarmTimes[mod].Pump_I_Single[index] = isAlarm;
                }
            }
            // The pump current display is refreshed even when the report named Module_ALL.
            Refresh_Alarm_PumpI_Single();
        }
        #endregion
        #region 温度异常
        /// <summary>
        /// 机箱温度异常
        /// </summary>
        private void FiberLaser_CallBack_Alarm_BoxT(DradaVan.ModuleEnum mod, bool isOn)
        {
            // Box temperature uses SaveRecord_Warning rather than SaveRecord_Alarm and passes the
            // LED control instead of a text reason.
            if (mod != ModuleEnum.Module_ALL)
            {
                if (FiberLaser.alarmTimes[mod].BoxT_3000C == null)
                {
                    if (isOn)
                    {
                        // As elsewhere, a first report is recorded only when it is an alarm.
                        SaveRecord_Warning(mod, myLED_BoxT, isOn);
                    }
                    FiberLaser.alarmTimes[mod].BoxT_3000C = isOn;
                }
                else if (FiberLaser.alarmTimes[mod].BoxT_3000C != isOn)
                {
                    SaveRecord_Warning(mod, myLED_BoxT, isOn);
                    FiberLaser.alarmTimes[mod].BoxT_3000C = isOn;
                }
            }
            // The refresh runs whether or not the report targeted a specific module.
            Refresh_Alarm_BoxT();
        }
        /// <summary>
        /// 机箱湿度
        /// </summary>
        private void FiberLaser_CallBack_Alarm_BoxH(DradaVan.ModuleEnum mod, bool isOn)
        {
            // Box humidity follows the BoxT pattern: warning records keyed by the myLED_BoxH
            // control.
            if (mod != ModuleEnum.Module_ALL)
            {
                if (FiberLaser.alarmTimes[mod].BoxH_3000C == null)
                {
                    if (isOn)
                    {
                        SaveRecord_Warning(mod, myLED_BoxH, isOn);
                    }
                    FiberLaser.alarmTimes[mod].BoxH_3000C = isOn;
                }
                else if (FiberLaser.alarmTimes[mod].BoxH_3000C != isOn)
                {
                    SaveRecord_Warning(mod, myLED_BoxH, isOn);
                    FiberLaser.alarmTimes[mod].BoxH_3000C = isOn;
                }
            }
            Refresh_Alarm_BoxH();
        }

        /// <summary>
        /// 光源模块CPST1
        /// </summary>
        private void FiberLaser_CallBack_Alarm_CPST1(DradaVan.ModuleEnum mod, bool isOn)
        {
            // CPST1 state is recorded through the SaveRecord_Alarm overload that takes an LED
            // control.
            if (mod != ModuleEnum.Module_ALL)
            {
                if (FiberLaser.alarmTimes[mod].CPST1_3000C == null)
                {
                    if (isOn)
                    {
                        SaveRecord_Alarm(mod, myLED_CPST1, isOn);
                    }
                    FiberLaser.alarmTimes[mod].CPST1_3000C = isOn;
                }
                else if (FiberLaser.alarmTimes[mod].CPST1_3000C != isOn)
                {
                    SaveRecord_Alarm(mod, myLED_CPST1, isOn);
                    FiberLaser.alarmTimes[mod].CPST1_3000C = isOn;
                }
            }
            Refresh_Alarm_CPST1();
        }

        /// <summary>
        /// 光源模块CPST2
        /// </summary>
        private void FiberLaser_CallBack_Alarm_CPST2(DradaVan.ModuleEnum mod, bool isOn)
        {
            // CPST2 mirrors CPST1, using its own state field and LED.
            if (mod != ModuleEnum.Module_ALL)
            {
                if (FiberLaser.alarmTimes[mod].CPST2_3000C == null)
                {
                    if (isOn)
                    {
                        SaveRecord_Alarm(mod, myLED_CPST2, isOn);
                    }
                    FiberLaser.alarmTimes[mod].CPST2_3000C = isOn;
                }
                else if (FiberLaser.alarmTimes[mod].CPST2_3000C != isOn)
                {
                    SaveRecord_Alarm(mod, myLED_CPST2, isOn);
                    FiberLaser.alarmTimes[mod].CPST2_3000C = isOn;
                }
            }
            Refresh_Alarm_CPST2();
        }

        /// <summary>
        /// 泵温度异常
        /// </summary>
        private void FiberLaser_CallBack_Alarm_PumpT_Second(DradaVan.ModuleEnum mod, bool isOn)
        {
            // Pump temperature uses the same transition rules, stored in PumpT_Second_3000C.
            if (mod != ModuleEnum.Module_ALL)
            {
                if (FiberLaser.alarmTimes[mod].PumpT_Second_3000C == null)
                {
                    if (isOn)
                    {
                        SaveRecord_Alarm(mod, myLED_PumpT_Second, isOn);
                    }
                    FiberLaser.alarmTimes[mod].PumpT_Second_3000C = isOn;
                }
                else if (FiberLaser.alarmTimes[mod].PumpT_Second_3000C != isOn)
                {
                    SaveRecord_Alarm(mod, myLED_PumpT_Second, isOn);
                    FiberLaser.alarmTimes[mod].PumpT_Second_3000C = isOn;
                }
            }
            // Both refreshes run because this state feeds the second-pump LED and the general pump
            // temperature LED.
            Refresh_Alarm_PumpT_Second();
            Refresh_Alarm_PumpT();
        }

        /// <summary>
        /// 光水冷板温度1
        /// </summary>
        private void FiberLaser_CallBack_Alarm_WBT_First(DradaVan.ModuleEnum mod, bool isOn)
        {
            // The first water-cooling-plate temperature uses the same transition rules and is
            // recorded as an alarm against myLED_WBT_First.
            if (mod != ModuleEnum.Module_ALL)
            {
                if (FiberLaser.alarmTimes[mod].WBT_First_3000C == null)
                {
                    if (isOn)
                    {
                        SaveRecord_Alarm(mod, myLED_WBT_First, isOn);
                    }
                    FiberLaser.alarmTimes[mod].WBT_First_3000C = isOn;
                }
                else if (FiberLaser.alarmTimes[mod].WBT_First_3000C != isOn)
                {
                    SaveRecord_Alarm(mod, myLED_WBT_First, isOn);
                    FiberLaser.alarmTimes[mod].WBT_First_3000C = isOn;
                }
            }
            Refresh_Alarm_WBT_First();
        }

        /// <summary>
        /// 光水冷板温度2
        /// </summary>
        private void FiberLaser_CallBack_Alarm_WBT_Second(DradaVan.ModuleEnum mod, bool isOn)
        {
            // The second plate mirrors the first, using WBT_Second_3000C and its own LED.
            if (mod != ModuleEnum.Module_ALL)
            {
                if (FiberLaser.alarmTimes[mod].WBT_Second_3000C == null)
                {
                    if (isOn)
                    {
                        SaveRecord_Alarm(mod, myLED_WBT_Second, isOn);
                    }
                    FiberLaser.alarmTimes[mod].WBT_Second_3000C = isOn;
                }
                else if (FiberLaser.alarmTimes[mod].WBT_Second_3000C != isOn)
                {
                    SaveRecord_Alarm(mod, myLED_WBT_Second, isOn);
                    FiberLaser.alarmTimes[mod].WBT_Second_3000C = isOn;
                }
            }
            Refresh_Alarm_WBT_Second();
        }
        #endregion




        #region 电压异常
        /// <summary>
        /// 刷新各路电压报警
        /// </summary>
        private void Refresh_Alarm_OverVoltage_Single()
        {
            // With no module selected there is nothing to show, and the cast below would have no
            // value to use.
            if (FiberLaser.selectedMod == null) { return; }
            // Only the single-module view has the four voltage boxes, so Module_ALL leaves them
            // unchanged.
            if (FiberLaser.selectedMod != ModuleEnum.Module_ALL)
            {
                // Dispatcher.Invoke runs the brush changes on the control's dispatcher thread and
                // waits until they finish.
                Dispatcher.Invoke(new Action(() =>
                {
                    // A channel turns orange-red if either its AC or its DC flag is true. A null
                    // flag compares unequal to true, so a channel that has not reported yet shows
                    // the normal brushes.
                    if (FiberLaser.alarmTimes[(ModuleEnum)FiberLaser.selectedMod].Power_AC1_3000B == true || FiberLaser.alarmTimes[(ModuleEnum)FiberLaser.selectedMod].Power_DC1_3000B == true)
                    {
                        txt_V1.Foreground = brush_OrangeRed;
                        txt_V1.BorderBrush = brush_OrangeRed;
                    }
                    else
                    {
                        txt_V1.Foreground = brush_Fore;
                        txt_V1.BorderBrush = brush_Border;
                    }
                    if (FiberLaser.alarmTimes[(ModuleEnum)FiberLaser.selectedMod].Power_AC2_3000B == true || FiberLaser.alarmTimes[(ModuleEnum)FiberLaser.selectedMod].Power_DC2_3000B == true)
                    {
                        txt_V2.Foreground = brush_OrangeRed;
                        txt_V2.BorderBrush = brush_OrangeRed;
                    }
                    else
                    {
                        txt_V2.Foreground = brush_Fore;
                        txt_V2.BorderBrush = brush_Border;
                    }
                    if (FiberLaser.alarmTimes[(ModuleEnum)FiberLaser.selectedMod].Power_AC3_3000B == true || FiberLaser.alarmTimes[(ModuleEnum)FiberLaser.selectedMod].Power_DC3_3000B == true)
                    {
                        txt_V3.Foreground = brush_OrangeRed;
                        txt_V3.BorderBrush = brush_OrangeRed;
                    }
                    else
                    {
                        txt_V3.Foreground = brush_Fore;
                        txt_V3.BorderBrush = brush_Border;
                    }
                    if (FiberLaser.alarmTimes[(ModuleEnum)FiberLaser.selectedMod].Power_AC4_3000B == true || FiberLaser.alarmTimes[(ModuleEnum)FiberLaser.selectedMod].Power_DC4_3000B == true)
                    {
                        txt_V4.Foreground = brush_OrangeRed;
                        txt_V4.BorderBrush = brush_OrangeRed;
                    }
                    else
                    {
                        txt_V4.Foreground = brush_Fore;
                        txt_V4.BorderBrush = brush_Border;
                    }
                }));
            }
        }
        private void Refresh_Alarm_OverVoltage()
        {
            // str is the label for the single-module LED, and end is the prefix used when every
            // module is summarised.
            string str = "主电源";
            if (MainWindow.isEnglish)
            {
                str = "PS";
            }
            string end = "主电源(模块";
            if (MainWindow.isEnglish)
            {
                end = "PS (mod";
            }
            // isAlarm and str are worked out before dispatching, so the UI lambda only applies
            // them.
            bool isAlarm = false;
            if (FiberLaser.selectedMod == null) { return; }
            if (FiberLaser.selectedMod != ModuleEnum.Module_ALL)
            {
                // The checks form a priority chain: outage, then OverVoltage, then AC, then DC.
                // Only the first true one sets the alarm and its suffix. OverVoltage adds no
                // suffix, so the label stays the bare prefix.
                if (FiberLaser.alarmTimes[(ModuleEnum)FiberLaser.selectedMod].Outage_3000B == true)
                {
                    isAlarm = true;
                    if (MainWindow.isEnglish)
                    {
                        str += "(outage)";
                    }
                    else
                    {
                        str += "(停电)";
                    }
                }
                else if (FiberLaser.alarmTimes[(ModuleEnum)FiberLaser.selectedMod].OverVoltage == true)
                {
                    isAlarm = true;
                }
                else if (FiberLaser.alarmTimes[(ModuleEnum)FiberLaser.selectedMod].Power_AC_3000B == true)
                {
                    isAlarm = true;
                    str += "(AC)";
                }
                else if (FiberLaser.alarmTimes[(ModuleEnum)FiberLaser.selectedMod].Power_DC_3000B == true)
                {
                    isAlarm = true;
                    str += "(DC)";
                }
            }
            else
            {
                // This default label is shown when no module is in alarm, for example "PS (mod)"
                // in English.
                str = end + ")";
                // The scan stops at the first module with any power fault, so at most one module
                // is named even when several are in alarm.
                foreach (var item in FiberLaser.alarmTimes)
                {
                    if (item.Key == ModuleEnum.Module_ALL) { continue; }
                    if (item.Key == ModuleEnum.Module_Unknown) { continue; }
                    if (item.Value.Outage_3000B == true || item.Value.OverVoltage == true || item.Value.Power_AC_3000B == true || item.Value.Power_DC_3000B == true)
                    {
                        // The enum name is shortened by dropping "Module_", so a key named
                        // Module_X gives the label end + "X" + ")".
                        str = end + (item.Key + "").Replace("Module_", "") + ")";
                        isAlarm = true;
                        break;
                    }
                }
            }

            Dispatcher.Invoke(new Action(() =>
            {
                // The single-module LED is used by default, and the summary LED is used when all
                // modules are selected.
                MyLED myLED = myLED_MainValtage_Single;
                if (FiberLaser.selectedMod == ModuleEnum.Module_ALL) { myLED = myLED_MainValtage; }
                myLED.Text = str;
                if (isAlarm)
                {
                    myLED.Red();
                }
                else
                {
                    myLED.Green();
                }
            }));
        }

        private void Refresh_Alarm_OMH()
        {
            // The OMH indicator uses orange rather than red for an alarm, in both views.
            if (FiberLaser.selectedMod == null) { return; }
            bool isAlarm = false;
            if (FiberLaser.selectedMod != ModuleEnum.Module_ALL)
            {
                // In the single-module view only the colour changes; the LED text is left as it
                // is.
                if (FiberLaser.alarmTimes[(ModuleEnum)FiberLaser.selectedMod].OMH_Over == true)
                {
                    isAlarm = true;
                }
                Dispatcher.Invoke(new Action(() =>
                {
                    if (isAlarm)
                    {
                        myLED_OMH_Single.Orange();
                    }
                    else
                    {
                        myLED_OMH_Single.Green();
                    }
                }));
            }
            else
            {
                string str = "光模块湿度(模块)";
                if (MainWindow.isEnglish)
                {
                    str = "OMH (Mod) ";
                }
                string end = "光模块湿度(模块";
                if (MainWindow.isEnglish)
                {
                    end = "OMH (Mod ";
                }
                // This follows the same first-match scan as the power summary, skipping Module_ALL
                // and Module_Unknown, and names the first module whose OMH_Over is true.
                foreach (var item in FiberLaser.alarmTimes)
                {
                    if (item.Key == ModuleEnum.Module_ALL) { continue; }
                    if (item.Key == ModuleEnum.Module_Unknown) { continue; }
                    if (item.Value.OMH_Over == true)
                    {
                        str = end + (item.Key + "").Replace("Module_", "") + ")";
                        isAlarm = true;
                        break;
                    }
                }
                // str is captured by the lambda, so the label chosen by the scan is what gets
                // displayed.
                Dispatcher.Invoke(new Action(() =>
                {
                    myLED_OMH.Text = str;
                    if (isAlarm)
                    {
                        myLED_OMH.Orange();
                    }
                    else
                    {
                        myLED_OMH.Green();
                    }
                }));
            }
        }
        /// <summary>
        /// OMT is updated only in the single-module view; there is no summary branch, so the
        /// all-module view shows no OMT change here.
        /// </summary>
        private void Refresh_Alarm_OMT()
        {
            bool isAlarm = false;
            if (FiberLaser.selectedMod != ModuleEnum.Module_ALL)
            {
                if (FiberLaser.alarmTimes[(ModuleEnum)FiberLaser.selectedMod].OMT_Over == true)
                {
                    isAlarm = true;
                }
                Dispatcher.Invoke(new Action(() =>
                {
                    if (isAlarm)
                    {
                        myLED_OMT_Single.Orange();
                    }
                    else
                    {
                        myLED_OMT_Single.Green();
                    }
                }));
            }
        }
        private void Refresh_Alarm_OWBT()
        {
            // The flow matches Refresh_Alarm_OMH, but an OWBT alarm shows red instead of orange.
            if (FiberLaser.selectedMod == null) { return; }
            bool isAlarm = false;
            if (FiberLaser.selectedMod != ModuleEnum.Module_ALL)
            {
                // Only the selected module's OWBT_Over flag decides the single-view LED colour.
                if (FiberLaser.alarmTimes[(ModuleEnum)FiberLaser.selectedMod].OWBT_Over == true)
                {
                    isAlarm = true;
                }
                Dispatcher.Invoke(new Action(() =>
                {
                    if (isAlarm)
                    {
                        myLED_OWBT_Single.Red();
                    }
                    else
                    {
                        myLED_OWBT_Single.Green();
                    }
                }));
            }
            else
            {
                string str = "光水冷板温度(模块)";
                if (MainWindow.isEnglish)
                {
                    str = "O-Cooling Temp (Mod) ";
                }
                string end = "光水冷板温度(模块";
                if (MainWindow.isEnglish)
                {
                    end = "O-Cooling Temp (Mod";
                }
                // The summary names only the first non-aggregate module with OWBT_Over set. If
                // none is set, the LED stays green with the "(Mod)" label.
                foreach (var item in FiberLaser.alarmTimes)
                {
                    if (item.Key == ModuleEnum.Module_ALL) { continue; }
                    if (item.Key == ModuleEnum.Module_Unknown) { continue; }
                    if (item.Value.OWBT_Over == true)
                    {
                        str = end + (item.Key + "").Replace("Module_", "") + ")";
                        isAlarm = true;
                        break;
                    }
                }
                Dispatcher.Invoke(new Action(() =>
                {
                    // The summary LED text is replaced on every refresh, so a cleared alarm
                    // restores the generic label.
                    myLED_OWBT.Text = str;
                    if (isAlarm)
                    {
                        myLED_OWBT.Red();
                    }
                    else
                    {
                        myLED_OWBT.Green();
                    }
                }));
            }
        }
        #endregion
    }
}
