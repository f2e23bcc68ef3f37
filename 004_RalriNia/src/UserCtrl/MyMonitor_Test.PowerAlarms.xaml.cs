/*
 * Handles alarm callbacks for power supply channels, pump currents and several named readings
 * (BoxT, BoxH, CPST1, CPST2, PumpT_Second, WBT), and repaints the matching indicators on this
 * control. Each callback keeps a nullable flag per module in the shared FiberLaser.alarmTimes. It
 * writes a record only when the flag first turns on or later changes, then calls a Refresh_
 * method. The Refresh_ methods read the same alarmTimes for FiberLaser.selectedMod: null shows
 * nothing, a real module lights its single indicators, and UnKnown makes some of them scan all
 * modules and name the first one in alarm. Every UI change goes through Dispatcher.Invoke.
 */
using DradaVan;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace RalriNia.UserCtrl
{
    public partial class MyMonitor_Test : UserControl
    {
        /// <summary>
        /// Tracks the DC2 flag of one module and logs only its edges. Trace: stored null, call
        /// false → stores false, no record; call true → record with isOn true, stores true; call
        /// true again → nothing; call false → record with isOn false, stores false.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_Power_DC2(DradaVan.ModuleEnum mod, bool isOn)
        {
            // UnKnown gets no entry update and no record, and in this method no repaint either.
            if (mod != DradaVan.ModuleEnum.UnKnown)
            {
                string AH = "主电源电压DC2";
                // The label takes the interface language at the moment the alarm is logged.
                if (MainWindow.isEnglish) AH = "Main supply voltage DC2";
                // With no earlier value for this module, this is the first report; the null test
                // and HasValue both catch that case.
                if (FiberLaser.alarmTimes[mod].Power_DC2_3000B == null || !FiberLaser.alarmTimes[mod].Power_DC2_3000B.HasValue)
                {
                    // On a first report only an active alarm is logged. An initial false just sets
                    // the baseline, so a channel that starts out healthy leaves no cleared entry.
                    if (isOn) SaveRecord_Alarm(mod, AH, isOn);
                    FiberLaser.alarmTimes[mod].Power_DC2_3000B = isOn;
                }
                else
                {
                    // Once a baseline exists, every change in either direction is logged, which
                    // gives paired on/off records. Repeats of the same state are dropped.
                    if (FiberLaser.alarmTimes[mod].Power_DC2_3000B.Value != isOn)
                    {
                        SaveRecord_Alarm(mod, AH, isOn);
                        FiberLaser.alarmTimes[mod].Power_DC2_3000B = isOn;
                    }
                }
                // Repaints the voltage boxes of selectedMod, which may not be mod, so a report for
                // another module only triggers a redraw of the selected one's state.
                Refresh_Alarm_OverVoltage_Single();
            }
        }
        /// <summary>
        /// Same edge logic as DC2, for the DC3 flag. Its state shows on txt_V3.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_Power_DC3(DradaVan.ModuleEnum mod, bool isOn)
        {
            if (mod != DradaVan.ModuleEnum.UnKnown)
            {
                string AH = "主电源电压DC3";
                if (MainWindow.isEnglish) AH = "Main supply voltage DC3";
                if (FiberLaser.alarmTimes[mod].Power_DC3_3000B == null || !FiberLaser.alarmTimes[mod].Power_DC3_3000B.HasValue)
                {
                    if (isOn) SaveRecord_Alarm(mod, AH, isOn);
                    FiberLaser.alarmTimes[mod].Power_DC3_3000B = isOn;
                }
                else
                {
                    if (FiberLaser.alarmTimes[mod].Power_DC3_3000B.Value != isOn)
                    {
                        SaveRecord_Alarm(mod, AH, isOn);
                        FiberLaser.alarmTimes[mod].Power_DC3_3000B = isOn;
                    }
                }
                Refresh_Alarm_OverVoltage_Single();
            }
        }
        /// <summary>
        /// Same edge logic for DC4. txt_V4 turns orange-red when either AC4 or DC4 is true.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_Power_DC4(DradaVan.ModuleEnum mod, bool isOn)
        {
            if (mod != DradaVan.ModuleEnum.UnKnown)
            {
                string AH = "主电源电压DC4";
                if (MainWindow.isEnglish) AH = "Main supply voltage DC4";
                if (FiberLaser.alarmTimes[mod].Power_DC4_3000B == null || !FiberLaser.alarmTimes[mod].Power_DC4_3000B.HasValue)
                {
                    if (isOn) SaveRecord_Alarm(mod, AH, isOn);
                    FiberLaser.alarmTimes[mod].Power_DC4_3000B = isOn;
                }
                else
                {
                    if (FiberLaser.alarmTimes[mod].Power_DC4_3000B.Value != isOn)
                    {
                        SaveRecord_Alarm(mod, AH, isOn);
                        FiberLaser.alarmTimes[mod].Power_DC4_3000B = isOn;
                    }
                }
                Refresh_Alarm_OverVoltage_Single();
            }
        }
        /// <summary>
        /// Keeps the overall AC flag but writes no record, unlike the numbered channels. The change
        /// reaches the screen only through Refresh_Alarm_OverVoltage.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_Power_AC(DradaVan.ModuleEnum mod, bool isOn)
        {
            if (mod != DradaVan.ModuleEnum.UnKnown)
            {
                if (FiberLaser.alarmTimes[mod].Power_AC_3000B == null || !FiberLaser.alarmTimes[mod].Power_AC_3000B.HasValue)
                {
                    FiberLaser.alarmTimes[mod].Power_AC_3000B = isOn;
                }
                else
                {
                    // Both branches leave the stored flag equal to isOn. The comparison only
                    // decides whether an assignment happens.
                    if (FiberLaser.alarmTimes[mod].Power_AC_3000B.Value != isOn)
                    {
                        FiberLaser.alarmTimes[mod].Power_AC_3000B = isOn;
                    }
                }
            }
            // This call sits outside the UnKnown check, so even a report for UnKnown repaints the
            // main supply LED.
            Refresh_Alarm_OverVoltage();
        }
        /// <summary>
        /// Same edge logic for AC1. txt_V1 turns orange-red when AC1 or DC1 is true.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_Power_AC1(DradaVan.ModuleEnum mod, bool isOn)
        {
            if (mod != DradaVan.ModuleEnum.UnKnown)
            {
                string AH = "主电源电压AC1";
                if (MainWindow.isEnglish) AH = "Main supply voltage AC1";
                if (FiberLaser.alarmTimes[mod].Power_AC1_3000B == null || !FiberLaser.alarmTimes[mod].Power_AC1_3000B.HasValue)
                {
                    if (isOn) SaveRecord_Alarm(mod, AH, isOn);
                    FiberLaser.alarmTimes[mod].Power_AC1_3000B = isOn;
                }
                else
                {
                    if (FiberLaser.alarmTimes[mod].Power_AC1_3000B.Value != isOn)
                    {
                        SaveRecord_Alarm(mod, AH, isOn);
                        FiberLaser.alarmTimes[mod].Power_AC1_3000B = isOn;
                    }
                }
                Refresh_Alarm_OverVoltage_Single();
            }
        }
        /// <summary>
        /// Same edge logic for AC2, shown on txt_V2 together with DC2.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_Power_AC2(DradaVan.ModuleEnum mod, bool isOn)
        {
            if (mod != DradaVan.ModuleEnum.UnKnown)
            {
                string AH = "主电源电压AC2";
                if (MainWindow.isEnglish) AH = "Main supply voltage AC2";
                if (FiberLaser.alarmTimes[mod].Power_AC2_3000B == null || !FiberLaser.alarmTimes[mod].Power_AC2_3000B.HasValue)
                {
                    if (isOn) SaveRecord_Alarm(mod, AH, isOn);
                    FiberLaser.alarmTimes[mod].Power_AC2_3000B = isOn;
                }
                else
                {
                    if (FiberLaser.alarmTimes[mod].Power_AC2_3000B.Value != isOn)
                    {
                        SaveRecord_Alarm(mod, AH, isOn);
                        FiberLaser.alarmTimes[mod].Power_AC2_3000B = isOn;
                    }
                }
                Refresh_Alarm_OverVoltage_Single();
            }
        }
        /// <summary>
        /// Same edge logic for AC3, shown on txt_V3 together with DC3.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_Power_AC3(DradaVan.ModuleEnum mod, bool isOn)
        {
            if (mod != DradaVan.ModuleEnum.UnKnown)
            {
                string AH = "主电源电压AC3";
                if (MainWindow.isEnglish) AH = "Main supply voltage AC3";
                if (FiberLaser.alarmTimes[mod].Power_AC3_3000B == null || !FiberLaser.alarmTimes[mod].Power_AC3_3000B.HasValue)
                {
                    if (isOn) SaveRecord_Alarm(mod, AH, isOn);
                    FiberLaser.alarmTimes[mod].Power_AC3_3000B = isOn;
                }
                else
                {
                    if (FiberLaser.alarmTimes[mod].Power_AC3_3000B.Value != isOn)
                    {
                        SaveRecord_Alarm(mod, AH, isOn);
                        FiberLaser.alarmTimes[mod].Power_AC3_3000B = isOn;
                    }
                }
                Refresh_Alarm_OverVoltage_Single();
            }
        }
        /// <summary>
        /// Same edge logic for AC4, shown on txt_V4 together with DC4.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_Power_AC4(DradaVan.ModuleEnum mod, bool isOn)
        {
            if (mod != DradaVan.ModuleEnum.UnKnown)
            {
                string AH = "主电源电压AC4";
                if (MainWindow.isEnglish) AH = "Main supply voltage AC4";
                if (FiberLaser.alarmTimes[mod].Power_AC4_3000B == null || !FiberLaser.alarmTimes[mod].Power_AC4_3000B.HasValue)
                {
                    if (isOn) SaveRecord_Alarm(mod, AH, isOn);
                    FiberLaser.alarmTimes[mod].Power_AC4_3000B = isOn;
                }
                else
                {
                    if (FiberLaser.alarmTimes[mod].Power_AC4_3000B.Value != isOn)
                    {
                        SaveRecord_Alarm(mod, AH, isOn);
                        FiberLaser.alarmTimes[mod].Power_AC4_3000B = isOn;
                    }
                }
                Refresh_Alarm_OverVoltage_Single();
            }
        }
        /// <summary>
        /// Per-pump current alarm. The flag lives in the module's Pump_I_Single array, one nullable
        /// slot per pump.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_I_Single(DradaVan.ModuleEnum mod, DradaVan.PumpEnum pump, bool isAlarm)
        {
            if (mod != DradaVan.ModuleEnum.UnKnown)
            {
                string ap = "泵源";
                if (MainWindow.isEnglish) ap = "pump";
                string al = "电流";
                if (MainWindow.isEnglish) al = "current";
                // Maps pump numbering to array slots. A pump whose enum value is 3 uses index 2,
                // and the label rebuilds the number as idx + 1, giving "pump3current" in English
                // with no spaces.
                int idx = (byte)pump - 1;
                if (FiberLaser.alarmTimes[mod].Pump_I_Single[idx] == null || !FiberLaser.alarmTimes[mod].Pump_I_Single[idx].HasValue)
                {
                    // Same first-report rule: an empty slot logs only an active alarm.
                    if (isAlarm) SaveRecord_Alarm(mod, ap + (idx + 1) + al, isAlarm);
                    FiberLaser.alarmTimes[mod].Pump_I_Single[idx] = isAlarm;
                }
                else
                {
                    if (FiberLaser.alarmTimes[mod].Pump_I_Single[idx].Value != isAlarm)
                    {
                        SaveRecord_Alarm(mod, ap + (idx + 1) + al, isAlarm);
                        FiberLaser.alarmTimes[mod].Pump_I_Single[idx] = isAlarm;
                    }
                }
            }
            // Runs even for UnKnown, because it sits outside the module check.
            Refresh_Alarm_PumpI_Single();
        }
        /// <summary>
        /// BoxT logs through SaveRecord_Warning rather than SaveRecord_Alarm. It passes the LED
        /// control myLED_BoxT in place of a text label.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_BoxT(DradaVan.ModuleEnum mod, bool isOn)
        {
            if (mod != DradaVan.ModuleEnum.UnKnown)
            {
                // A first report logs only when isOn is true; later calls log only on a change.
                if (FiberLaser.alarmTimes[mod].BoxT_3000C == null || !FiberLaser.alarmTimes[mod].BoxT_3000C.HasValue)
                {
                    if (isOn) SaveRecord_Warning(mod, myLED_BoxT, isOn);
                    FiberLaser.alarmTimes[mod].BoxT_3000C = isOn;
                }
                else
                {
                    if (FiberLaser.alarmTimes[mod].BoxT_3000C.Value != isOn)
                    {
                        SaveRecord_Warning(mod, myLED_BoxT, isOn);
                        FiberLaser.alarmTimes[mod].BoxT_3000C = isOn;
                    }
                }
            }
            Refresh_Alarm_BoxT();
        }
        /// <summary>
        /// Same pattern as BoxT for the BoxH flag, also logged as a warning with its LED control.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_BoxH(DradaVan.ModuleEnum mod, bool isOn)
        {
            if (mod != DradaVan.ModuleEnum.UnKnown)
            {
                if (FiberLaser.alarmTimes[mod].BoxH_3000C == null || !FiberLaser.alarmTimes[mod].BoxH_3000C.HasValue)
                {
                    if (isOn) SaveRecord_Warning(mod, myLED_BoxH, isOn);
                    FiberLaser.alarmTimes[mod].BoxH_3000C = isOn;
                }
                else
                {
                    if (FiberLaser.alarmTimes[mod].BoxH_3000C.Value != isOn)
                    {
                        SaveRecord_Warning(mod, myLED_BoxH, isOn);
                        FiberLaser.alarmTimes[mod].BoxH_3000C = isOn;
                    }
                }
            }
            Refresh_Alarm_BoxH();
        }
        /// <summary>
        /// CPST1 follows the same edge rule but logs as an alarm, again passing its LED control
        /// instead of a string.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_CPST1(DradaVan.ModuleEnum mod, bool isOn)
        {
            if (mod != DradaVan.ModuleEnum.UnKnown)
            {
                if (FiberLaser.alarmTimes[mod].CPST1_3000C == null || !FiberLaser.alarmTimes[mod].CPST1_3000C.HasValue)
                {
                    if (isOn) SaveRecord_Alarm(mod, myLED_CPST1, isOn);
                    FiberLaser.alarmTimes[mod].CPST1_3000C = isOn;
                }
                else
                {
                    if (FiberLaser.alarmTimes[mod].CPST1_3000C.Value != isOn)
                    {
                        SaveRecord_Alarm(mod, myLED_CPST1, isOn);
                        FiberLaser.alarmTimes[mod].CPST1_3000C = isOn;
                    }
                }
            }
            Refresh_Alarm_CPST1();
        }
        /// <summary>
        /// Same as CPST1 for the CPST2 flag and myLED_CPST2.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_CPST2(DradaVan.ModuleEnum mod, bool isOn)
        {
            if (mod != DradaVan.ModuleEnum.UnKnown)
            {
                if (FiberLaser.alarmTimes[mod].CPST2_3000C == null || !FiberLaser.alarmTimes[mod].CPST2_3000C.HasValue)
                {
                    if (isOn) SaveRecord_Alarm(mod, myLED_CPST2, isOn);
                    FiberLaser.alarmTimes[mod].CPST2_3000C = isOn;
                }
                else
                {
                    if (FiberLaser.alarmTimes[mod].CPST2_3000C.Value != isOn)
                    {
                        SaveRecord_Alarm(mod, myLED_CPST2, isOn);
                        FiberLaser.alarmTimes[mod].CPST2_3000C = isOn;
                    }
                }
            }
            Refresh_Alarm_CPST2();
        }
        /// <summary>
        /// After its own indicator, this method also refreshes the one driven by
        /// Refresh_Alarm_PumpT, in that order. A change here therefore updates both.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_PumpT_Second(DradaVan.ModuleEnum mod, bool isOn)
        {
            if (mod != DradaVan.ModuleEnum.UnKnown)
            {
                if (FiberLaser.alarmTimes[mod].PumpT_Second_3000C == null || !FiberLaser.alarmTimes[mod].PumpT_Second_3000C.HasValue)
                {
                    if (isOn) SaveRecord_Alarm(mod, myLED_PumpT_Second, isOn);
                    FiberLaser.alarmTimes[mod].PumpT_Second_3000C = isOn;
                }
                else
                {
                    if (FiberLaser.alarmTimes[mod].PumpT_Second_3000C.Value != isOn)
                    {
                        SaveRecord_Alarm(mod, myLED_PumpT_Second, isOn);
                        FiberLaser.alarmTimes[mod].PumpT_Second_3000C = isOn;
                    }
                }
            }
            Refresh_Alarm_PumpT_Second();
            Refresh_Alarm_PumpT();
        }
        /// <summary>
        /// Edge-logged alarm for WBT_First, shown through Refresh_Alarm_WBT_First.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_WBT_First(DradaVan.ModuleEnum mod, bool isOn)
        {
            if (mod != DradaVan.ModuleEnum.UnKnown)
            {
                if (FiberLaser.alarmTimes[mod].WBT_First_3000C == null || !FiberLaser.alarmTimes[mod].WBT_First_3000C.HasValue)
                {
                    if (isOn) SaveRecord_Alarm(mod, myLED_WBT_First, isOn);
                    FiberLaser.alarmTimes[mod].WBT_First_3000C = isOn;
                }
                else
                {
                    if (FiberLaser.alarmTimes[mod].WBT_First_3000C.Value != isOn)
                    {
                        SaveRecord_Alarm(mod, myLED_WBT_First, isOn);
                        FiberLaser.alarmTimes[mod].WBT_First_3000C = isOn;
                    }
                }
            }
            Refresh_Alarm_WBT_First();
        }
        /// <summary>
        /// Edge-logged alarm for WBT_Second, shown through Refresh_Alarm_WBT_Second.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_WBT_Second(DradaVan.ModuleEnum mod, bool isOn)
        {
            if (mod != DradaVan.ModuleEnum.UnKnown)
            {
                if (FiberLaser.alarmTimes[mod].WBT_Second_3000C == null || !FiberLaser.alarmTimes[mod].WBT_Second_3000C.HasValue)
                {
                    if (isOn) SaveRecord_Alarm(mod, myLED_WBT_Second, isOn);
                    FiberLaser.alarmTimes[mod].WBT_Second_3000C = isOn;
                }
                else
                {
                    if (FiberLaser.alarmTimes[mod].WBT_Second_3000C.Value != isOn)
                    {
                        SaveRecord_Alarm(mod, myLED_WBT_Second, isOn);
                        FiberLaser.alarmTimes[mod].WBT_Second_3000C = isOn;
                    }
                }
            }
            Refresh_Alarm_WBT_Second();
        }
        /// <summary>
        /// Colors txt_V1 to txt_V4 for the selected module. A box turns orange-red when that
        /// channel's AC or DC flag is true, and otherwise goes back to the normal brushes, so a
        /// cleared flag also resets the color. The all-modules view draws nothing here.
        /// </summary>
        private void Refresh_Alarm_OverVoltage_Single()
        {
            // null means no module is chosen, so there is no entry to read.
            if (FiberLaser.selectedMod == null) return;
            if (FiberLaser.selectedMod != DradaVan.ModuleEnum.UnKnown)
            {
                // Dispatcher.Invoke runs the block on the control's UI thread and waits for it, so
                // the brushes can be set from whatever thread raised the callback.
                this.Dispatcher.Invoke(() =>
                {
                    // The null test plus == true makes an unset flag count as no alarm. Example:
                    // AC1 null and DC1 true still paints txt_V1 orange-red.
                    if ((FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].Power_AC1_3000B != null && FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].Power_AC1_3000B == true)
                    || (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].Power_DC1_3000B != null && FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].Power_DC1_3000B == true))
                    {
                        txt_V1.Foreground = brush_OrangeRed;
                        txt_V1.BorderBrush = brush_OrangeRed;
                    }
                    else
                    {
                        txt_V1.Foreground = brush_Fore;
                        txt_V1.BorderBrush = brush_Border;
                    }

                    if ((FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].Power_AC2_3000B != null && FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].Power_AC2_3000B == true)
                    || (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].Power_DC2_3000B != null && FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].Power_DC2_3000B == true))
                    {
                        txt_V2.Foreground = brush_OrangeRed;
                        txt_V2.BorderBrush = brush_OrangeRed;
                    }
                    else
                    {
                        txt_V2.Foreground = brush_Fore;
                        txt_V2.BorderBrush = brush_Border;
                    }

                    if ((FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].Power_AC3_3000B != null && FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].Power_AC3_3000B == true)
                    || (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].Power_DC3_3000B != null && FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].Power_DC3_3000B == true))
                    {
                        txt_V3.Foreground = brush_OrangeRed;
                        txt_V3.BorderBrush = brush_OrangeRed;
                    }
                    else
                    {
                        txt_V3.Foreground = brush_Fore;
                        txt_V3.BorderBrush = brush_Border;
                    }

                    if ((FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].Power_AC4_3000B != null && FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].Power_AC4_3000B == true)
                    || (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].Power_DC4_3000B != null && FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].Power_DC4_3000B == true))
                    {
                        txt_V4.Foreground = brush_OrangeRed;
                        txt_V4.BorderBrush = brush_OrangeRed;
                    }
                    else
                    {
                        txt_V4.Foreground = brush_Fore;
                        txt_V4.BorderBrush = brush_Border;
                    }
                });
            }
        }
        /// <summary>
        /// Sets the text and color of the main supply LED. With one module selected, it reports
        /// that module on myLED_MainValtage_Single. With UnKnown, it scans all modules and uses
        /// myLED_MainValtage.
        /// </summary>
        private void Refresh_Alarm_OverVoltage()
        {
            string MainVoltage_Language = "主电源";
            if (MainWindow.isEnglish) MainVoltage_Language = "PS";
            string MainVoltage_Language2 = "主电源(模块";
            if (MainWindow.isEnglish) MainVoltage_Language2 = "PS (mod";
            // Both labels are built before the null return, but nothing is drawn when no module is
            // selected.
            bool isAlarm = false;
            if (FiberLaser.selectedMod == null) return;
            if (FiberLaser.selectedMod != DradaVan.ModuleEnum.UnKnown)
            {
                // Causes are checked in a fixed priority: outage, then OverVoltage, then AC, then
                // DC. Only the first true one counts. English example: outage and OverVoltage not
                // true, AC true → text "PS(AC)" in red. OverVoltage alone gives plain "PS" in red.
                if (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].Outage_3000B == true)
                {
                    isAlarm = true;
                    if (MainWindow.isEnglish)
                        MainVoltage_Language += "(outage)";
                    else
                        MainVoltage_Language += "(停电)";
                }
                else if (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].OverVoltage == true)
                    isAlarm = true;
                else if (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].Power_AC_3000B == true)
                {
                    isAlarm = true;
                    MainVoltage_Language += "(AC)";
                }
                else if (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].Power_DC_3000B == true)
                {
                    isAlarm = true;
                    MainVoltage_Language += "(DC)";
                }
            }
            else
            {
                // In the all-modules view, the default closes the parenthesis with no number. In
                // English that reads "PS (mod)" when nothing is in alarm.
                MainVoltage_Language = MainVoltage_Language2 + ")";
                foreach (var item in FiberLaser.alarmTimes)
                {
                    // UnKnown and Module_0 entries are skipped, so they never turn the combined
                    // LED red.
                    if (item.Key != DradaVan.ModuleEnum.UnKnown && item.Key != DradaVan.ModuleEnum.Module_0)
                    {
                        if (item.Value.Outage_3000B == true || item.Value.OverVoltage == true || item.Value.Power_AC_3000B == true || item.Value.Power_DC_3000B == true)
                        {
                            var mod = item.Key;
                            // Turns the enum name into its number: Module_3 → "Module_3" → "3",
                            // giving "PS (mod3)". Only the first alarming module the enumeration
                            // yields is named, and break ends the scan there.
                            string _mod_ = mod.ToString().Replace("Module_", "");
                            MainVoltage_Language = MainVoltage_Language2 + _mod_ + ")";
                            isAlarm = true;
                            break;
                        }
                    }
                }
            }
            // selectedMod is read again on the UI thread to choose which of the two LEDs gets the
            // text and color.
            this.Dispatcher.Invoke(() =>
            {
                var myLED = myLED_MainValtage_Single;
                if (FiberLaser.selectedMod == DradaVan.ModuleEnum.UnKnown)
                {
                    myLED = myLED_MainValtage;
                }
                myLED.Text = MainVoltage_Language;
                if (isAlarm)
                {
                    myLED.Red();
                }
                else
                {
                    myLED.Green();
                }
            });
        }
        /// <summary>
        /// OMH indicator. A selected module paints myLED_OMH_Single orange or green from OMH_Over.
        /// The UnKnown view names the first module with OMH_Over set, and this alarm uses orange
        /// rather than red.
        /// </summary>
        private void Refresh_Alarm_OMH()
        {
            if (FiberLaser.selectedMod == null) return;
            if (FiberLaser.selectedMod != DradaVan.ModuleEnum.UnKnown)
            {
                bool isAlarm = false;
                if (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].OMH_Over == true)
                    isAlarm = true;
                this.Dispatcher.Invoke(() =>
                {
                    if (isAlarm) myLED_OMH_Single.Orange(); else myLED_OMH_Single.Green();
                });
                // This return stops the all-modules scan below from running when a single module
                // is shown.
                return;
            }
            string OMH_Language = "光模块湿度(模块)";
            // The English default keeps a trailing space, while a named module reads "OMH (Mod 3)"
            // with none.
            if (MainWindow.isEnglish) OMH_Language = "OMH (Mod) ";
            string OMH_Language2 = "光模块湿度(模块";
            if (MainWindow.isEnglish) OMH_Language2 = "OMH (Mod ";
            bool isAlarm2 = false;
            // UnKnown and Module_0 are skipped, and the first flagged module ends the loop.
            foreach (var item in FiberLaser.alarmTimes)
            {
                if (item.Key != DradaVan.ModuleEnum.UnKnown && item.Key != DradaVan.ModuleEnum.Module_0)
                {
                    if (item.Value.OMH_Over == true)
                    {
                        var mod = item.Key;
                        string _mod_ = mod.ToString().Replace("Module_", "");
                        OMH_Language = OMH_Language2 + _mod_ + ")";
                        isAlarm2 = true;
                        break;
                    }
                }
            }
            // The text is set on every call, so once no module is in alarm the label falls back to
            // the default.
            this.Dispatcher.Invoke(() =>
            {
                myLED_OMH.Text = OMH_Language;
                if (isAlarm2) myLED_OMH.Orange(); else myLED_OMH.Green();
            });
        }
        /// <summary>
        /// Handles only a selected module: OMT_Over paints myLED_OMT_Single orange or green. With
        /// UnKnown selected nothing is updated, since there is no all-modules branch.
        /// </summary>
        private void Refresh_Alarm_OMT()
        {
            if (FiberLaser.selectedMod != DradaVan.ModuleEnum.UnKnown)
            {
                bool isAlarm = false;
                if (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].OMT_Over == true)
                    isAlarm = true;
                this.Dispatcher.Invoke(() =>
                {
                    if (isAlarm)
                        myLED_OMT_Single.Orange();
                    else
                        myLED_OMT_Single.Green();
                });
                return;
            }
        }
        /// <summary>
        /// Same shape as Refresh_Alarm_OMH, for the OWBT_Over flag. Here the alarm color is red on
        /// both the single and the all-modules LED.
        /// </summary>
        private void Refresh_Alarm_OWBT()
        {
            if (FiberLaser.selectedMod == null) return;
            if (FiberLaser.selectedMod != DradaVan.ModuleEnum.UnKnown)
            {
                bool isAlarm = false;
                if (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].OWBT_Over == true)
                    isAlarm = true;
                this.Dispatcher.Invoke(() =>
                {
                    if (isAlarm) myLED_OWBT_Single.Red(); else myLED_OWBT_Single.Green();
                });
                return;
            }
            string OWBT_Language = "光水冷板温度(模块)";
            if (MainWindow.isEnglish) OWBT_Language = "O-Cooling Temp (Mod) ";
            string OWBT_Language2 = "光水冷板温度(模块";
            // With no space before the number, module 2 reads "O-Cooling Temp (Mod2)". The
            // no-alarm default reads "O-Cooling Temp (Mod) ".
            if (MainWindow.isEnglish) OWBT_Language2 = "O-Cooling Temp (Mod";
            bool isAlarm2 = false;
            // Uses the same skip rule as the other scans: UnKnown and Module_0 never count, and
            // the first OWBT_Over match wins.
            foreach (var item in FiberLaser.alarmTimes)
            {
                if (item.Key != DradaVan.ModuleEnum.UnKnown && item.Key != DradaVan.ModuleEnum.Module_0)
                {
                    if (item.Value.OWBT_Over == true)
                    {
                        var mod = item.Key;
                        string _mod_ = mod.ToString().Replace("Module_", "");
                        OWBT_Language = OWBT_Language2 + _mod_ + ")";
                        isAlarm2 = true;
                        break;
                    }
                }
            }
            // The label is rewritten each time, so it returns to the default text and green once
            // every module clears.
            this.Dispatcher.Invoke(() =>
            {
                myLED_OWBT.Text = OWBT_Language;
                if (isAlarm2) myLED_OWBT.Red(); else myLED_OWBT.Green();
            });
        }
    }
}
