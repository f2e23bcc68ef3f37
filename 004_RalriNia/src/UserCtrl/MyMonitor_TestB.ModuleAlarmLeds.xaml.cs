/*
 * Drives this monitor's alarm indicators from the shared alarm state in FiberLaser. Each Refresh
 * method reads FiberLaser.selectedMod and the matching record in FiberLaser.alarmTimes, or
 * mainBoard_AlarmTimes, on the calling thread. It then uses Dispatcher.Invoke to recolor an LED
 * control or a TextBox that it looks up by a composed name. When Module_All is selected, the pump
 * current and temperature refreshes walk every module record to color the per-module average
 * boxes, and they roll the results up into one summary LED. The text-box refreshes apply brushes
 * that Init_UI creates, so Init_UI has to run before them.
 */
using DradaVan;
using MyCommon.XmlSerializerFunc;
using Multi_Language_Pkg;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace RalriNia.UserCtrl
{
    /// <summary>
    /// MyMonitor_TestB.xaml 的互動邏輯
    /// </summary>
    public partial class MyMonitor_TestB : UserControl
    {
        /// <summary>
        /// Colors the per-pump current boxes of the selected module from its Pump_I_Single array.
        /// The grid, the name prefix and the pump count all depend on the board type.
        /// </summary>
        private void Refresh_Alarm_PumpI_Single() {

            if (FiberLaser.selectedMod == null)
                return;

            // Module_All has no single pump list to show; Refresh_Alarm_PumpI covers that case
            // with the average grid.
            if (FiberLaser.selectedMod == DradaVan.ModuleEnum.Module_All)
                return;

            // FPGA_B boards show 12 pumps in grid_IT and P24 boards show 24 in grid_6000_IT. Any
            // other board type leaves both grids as they are.
            if (FiberLaser.IsFPGA_B(FiberLaser.selectedMod))
            {
                for (int i = 0; i < 12; i++)
                {
                    // The lambda captures the loop variable i, which is shared across iterations.
                    // It reads the correct value only because Dispatcher.Invoke runs the lambda
                    // synchronously before the loop increments i.
                    Dispatcher.Invoke(new Action(() =>
                    {
                        // Names are 1-based: i = 0 gives "switch_Pump1" and "txt_I1", and i = 11
                        // gives "switch_Pump12" and "txt_I12".
                        MySwitchButton mySwitch_ = grid_IT.FindName("switch_Pump" + (i + 1)) as MySwitchButton;
                        TextBox txt_ = grid_IT.FindName("txt_I" + (i + 1)) as TextBox;
                        // A pump whose switch is off, or whose alarm value is null, is drawn grey
                        // with no alarm color.
                        if (!mySwitch_.IsChecked || !FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].Pump_I_Single[i].HasValue)
                        {
                            txt_.Foreground = brush_DisEnable;
                            txt_.BorderBrush = brush_DisEnable;
                            // This return leaves only the lambda for this pump; the loop goes on
                            // to the next index.
                            return;
                        }
                        // Once a pump has a value, its border stays grey and only the foreground
                        // carries the alarm state.
                        txt_.BorderBrush = brush_DisEnable;
                        if (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].Pump_I_Single[i] == true)
                        {
                            txt_.Foreground = brush_OrangeRed;
                        }
                        else
                        {
                            txt_.Foreground = brush_Green;
                        }
                    }));
                }
            }

            else if (FiberLaser.IsFPGA_P24(FiberLaser.selectedMod))
            {
                for (int i = 0; i < 24; i++)
                {
                    Dispatcher.Invoke(new Action(() =>
                    {
                        // Uses the same 1-based naming with a "6000" prefix, so i = 23 gives
                        // "switch_6000_Pump24" and "txt_6000_I24".
                        MySwitchButton mySwitch_ = grid_6000_IT.FindName("switch_6000_Pump" + (i + 1)) as MySwitchButton;
                        TextBox txt_ = grid_6000_IT.FindName("txt_6000_I" + (i + 1)) as TextBox;
                        if (!mySwitch_.IsChecked || !FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].Pump_I_Single[i].HasValue)
                        {
                            txt_.Foreground = brush_DisEnable;
                            txt_.BorderBrush = brush_DisEnable;
                            return;
                        }
                        txt_.BorderBrush = brush_DisEnable;
                        if (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].Pump_I_Single[i] == true)
                        {
                            txt_.Foreground = brush_OrangeRed;
                        }
                        else
                        {
                            txt_.Foreground = brush_Green;
                        }
                    }));
                }
            }
        }

        /// <summary>
        /// Sets the box temperature LED for the selected module: orange on alarm, green otherwise.
        /// Callers must have a module selected, because selectedMod.Value is read directly.
        /// </summary>
        private void Refresh_Alarm_BoxT()
        {
            if (FiberLaser.selectedMod == DradaVan.ModuleEnum.Module_All)
                return;
            bool isAlarm = false;

            // The "== true" comparison treats a null value as no alarm, so an unknown reading
            // shows green.
            if (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].BoxT_3000C == true)
            {
                isAlarm = true;
            }

            // isAlarm is worked out on the calling thread, and only the LED change is marshalled
            // to the UI thread.
            Dispatcher.Invoke(new Action(() =>
            {
                if (isAlarm)
                {
                    // The two box readings, BoxT and BoxH, use orange for an alarm; the CPST,
                    // PumpT_Second and WBT indicators below use red.
                    myLED_BoxT.Orange();
                }
                else
                {
                    myLED_BoxT.Green();
                }
            }));
        }
        /// <summary>
        /// Same pattern as Refresh_Alarm_BoxT, driven by BoxH_3000C and shown on myLED_BoxH.
        /// </summary>
        private void Refresh_Alarm_BoxH()
        {
            if (FiberLaser.selectedMod == DradaVan.ModuleEnum.Module_All)
                return;
            bool isAlarm = false;

            if (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].BoxH_3000C == true)
            {
                isAlarm = true;
            }

            Dispatcher.Invoke(new Action(() =>
            {
                if (isAlarm)
                {
                    myLED_BoxH.Orange();
                }
                else
                {
                    myLED_BoxH.Green();
                }
            }));
        }
        /// <summary>
        /// Red on a CPST1_3000C alarm, green when the value is false or null; it returns without
        /// change under Module_All.
        /// </summary>
        private void Refresh_Alarm_CPST1()
        {
            if (FiberLaser.selectedMod == DradaVan.ModuleEnum.Module_All)
                return;
            bool isAlarm = false;

            if (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].CPST1_3000C == true)
            {
                isAlarm = true;
            }

            Dispatcher.Invoke(new Action(() =>
            {
                if (isAlarm)
                {
                    myLED_CPST1.Red();
                }
                else
                {
                    myLED_CPST1.Green();
                }
            }));
        }
        /// <summary>
        /// Same as Refresh_Alarm_CPST1, for CPST2_3000C and myLED_CPST2.
        /// </summary>
        private void Refresh_Alarm_CPST2()
        {
            if (FiberLaser.selectedMod == DradaVan.ModuleEnum.Module_All)
                return;
            bool isAlarm = false;

            if (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].CPST2_3000C == true)
            {
                isAlarm = true;
            }

            Dispatcher.Invoke(new Action(() =>
            {
                if (isAlarm)
                {
                    myLED_CPST2.Red();
                }
                else
                {
                    myLED_CPST2.Green();
                }
            }));
        }
        /// <summary>
        /// Red or green from PumpT_Second_3000C of the selected module. Under Module_All, this same
        /// field feeds the average temperature boxes of FPGA modules in Refresh_Alarm_PumpT.
        /// </summary>
        private void Refresh_Alarm_PumpT_Second()
        {
            if (FiberLaser.selectedMod == DradaVan.ModuleEnum.Module_All)
                return;
            bool isAlarm = false;

            if (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].PumpT_Second_3000C == true)
            {
                isAlarm = true;
            }

            Dispatcher.Invoke(new Action(() =>
            {
                if (isAlarm)
                {
                    myLED_PumpT_Second.Red();
                }
                else
                {
                    myLED_PumpT_Second.Green();
                }
            }));
        }
        /// <summary>
        /// Red or green from WBT_First_3000C; null counts as no alarm.
        /// </summary>
        private void Refresh_Alarm_WBT_First()
        {
            if (FiberLaser.selectedMod == DradaVan.ModuleEnum.Module_All)
                return;
            bool isAlarm = false;

            if (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].WBT_First_3000C == true)
            {
                isAlarm = true;
            }

            Dispatcher.Invoke(new Action(() =>
            {
                if (isAlarm)
                {
                    myLED_WBT_First.Red();
                }
                else
                {
                    myLED_WBT_First.Green();
                }
            }));
        }
        /// <summary>
        /// Red or green from WBT_Second_3000C; null counts as no alarm.
        /// </summary>
        private void Refresh_Alarm_WBT_Second()
        {
            if (FiberLaser.selectedMod == DradaVan.ModuleEnum.Module_All)
                return;
            bool isAlarm = false;

            if (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].WBT_Second_3000C == true)
            {
                isAlarm = true;
            }

            Dispatcher.Invoke(new Action(() =>
            {
                if (isAlarm)
                {
                    myLED_WBT_Second.Red();
                }
                else
                {
                    myLED_WBT_Second.Green();
                }
            }));
        }

        /// <summary>
        /// Builds the alarm brushes, applies the current module selection, and blackens the
        /// backgrounds of the average grid.
        /// </summary>
        private void Init_UI() {

            // The brushes are assigned before the selection-change call, because the refresh
            // methods in this class read these fields.
            brush_Green = new SolidColorBrush(System.Windows.Media.Colors.Chartreuse);
            // The field named brush_OrangeRed is built from Colors.Red, so alarm text is drawn
            // pure red.
            brush_OrangeRed = new SolidColorBrush(System.Windows.Media.Colors.Red);
            brush_DisEnable = new SolidColorBrush(System.Windows.Media.Color.FromRgb(80, 80, 80));

            FiberLaser_SelectedModChanged(true);

            // The average grid has fixed names txt_I1_Avg to txt_I12_Avg and txt_T1_Avg to
            // txt_T12_Avg, twelve of each.
            for (int i = 0; i < 12; i++)
            {
                TextBox txt_I = grid_IT_Avg.FindName("txt_I" + (i + 1) + "_Avg") as TextBox;
                TextBox txt_T = grid_IT_Avg.FindName("txt_T" + (i + 1) + "_Avg") as TextBox;

                txt_I.Background = brush_Black;
                txt_T.Background = brush_Black;

            }
        }

        /// <summary>
        /// Shows the pump current alarm state. For a single module this is one LED. For Module_All
        /// it is a colored average box per module plus a summary LED.
        /// </summary>
        private void Refresh_Alarm_PumpI()
        {

            if (FiberLaser.selectedMod == null)
                return;


            if (FiberLaser.selectedMod != DradaVan.ModuleEnum.Module_All)
            {
                
                bool isAlarm = false;

                if (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].Pump_I == true)
                {
                    isAlarm = true;
                }

                Dispatcher.Invoke(new Action(() =>
                {
                    if (isAlarm)
                    {
                        myLED_Curr.Red();

                    }
                    else
                    {
                        myLED_Curr.Green();

                    }
                }));
   
            }
            else
            {
                // Starts as true and is cleared by any module whose Pump_I is true. Null values
                // leave it unchanged.
                bool isNormal = true;

                foreach (var alarm in FiberLaser.alarmTimes)
                {
                    // Module_All and Module_MainBoard are not pumps and have no average box.
                    if (alarm.Key == DradaVan.ModuleEnum.Module_All || alarm.Key == DradaVan.ModuleEnum.Module_MainBoard)
                        continue;

                    // The module number comes from the enum name, so Module_3 gives "3" and then
                    // "txt_I3_Avg".
                    string strNum = alarm.Key.ToString().Replace("Module_", "");

                    // The lambda writes isNormal. Because Invoke is synchronous, every module's
                    // update has finished before the summary LED below reads it.
                    Dispatcher.Invoke(new Action(() =>
                    {
                        TextBox txt_I = grid_IT_Avg.FindName("txt_I" + strNum + "_Avg") as TextBox;
                        // A module without a current reading is greyed out and does not count as
                        // either alarm or normal.
                        if (!alarm.Value.Pump_I.HasValue)
                        {
                            txt_I.Foreground = brush_DisEnable;
                            txt_I.BorderBrush = brush_DisEnable;
                            return;
                        }
                        txt_I.BorderBrush = brush_DisEnable;
                        if (alarm.Value.Pump_I == true)
                        {
                            isNormal = false;
                            txt_I.Foreground = brush_OrangeRed;
                        }
                        else
                        {
                            txt_I.Foreground = brush_Green;
                        }
                    }));


                }
                // The summary LED is red if at least one module reported true, and green
                // otherwise, including when no module has a reading.
                Dispatcher.Invoke(new Action(() =>
                {
                    if (isNormal)
                    {
                        myLED_Curr_Avg.Green();
                    }
                    else
                    {
                        myLED_Curr_Avg.Red();
                    }
                }));
            }

        }
        /// <summary>
        /// Temperature counterpart of Refresh_Alarm_PumpI, with LED myLED_Temp for one module and
        /// myLED_Temp_Avg as the summary.
        /// </summary>
        private void Refresh_Alarm_PumpT()
        {
            if (FiberLaser.selectedMod != DradaVan.ModuleEnum.Module_All)
            {
                bool isAlarm = false;

                if (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].Pump_T == true)
                {
                    isAlarm = true;
                }

                Dispatcher.Invoke(new Action(() =>
                {
                    if (isAlarm)
                    {
                        myLED_Temp.Red();

                    }
                    else
                    {
                        myLED_Temp.Green();

                    }
                }));
            }
            else
            {
                bool isNormal = true;

                foreach (var alarm in FiberLaser.alarmTimes)
                {
                    if (alarm.Key == DradaVan.ModuleEnum.Module_All || alarm.Key == DradaVan.ModuleEnum.Module_MainBoard)
                        continue;


                    // Module_5, for example, maps to the temperature box "txt_T5_Avg" looked up
                    // just below.
                    string strNum = alarm.Key.ToString().Replace("Module_", "");

                    Dispatcher.Invoke(new Action(() =>
                    {
                        TextBox txt_I = grid_IT_Avg.FindName("txt_T" + strNum + "_Avg") as TextBox;
                        // FPGA modules report temperature through PumpT_Second_3000C, while other
                        // modules use Pump_T. Each is null-checked and rolled up the same way.
                        if (FiberLaser.IsFPGA(alarm.Key))
                        {
                            if (!alarm.Value.PumpT_Second_3000C.HasValue)
                            {
                                txt_I.Foreground = brush_DisEnable;
                                txt_I.BorderBrush = brush_DisEnable;
                                return;
                            }
                            txt_I.BorderBrush = brush_DisEnable;
                            if (alarm.Value.PumpT_Second_3000C == true)
                            {
                                isNormal = false;
                                txt_I.Foreground = brush_OrangeRed;
                            }
                            else
                            {
                                txt_I.Foreground = brush_Green;
                            }
                        }
                        else
                        {
                            // A module whose Pump_T is null is greyed out and does not count
                            // toward the summary.
                            if (!alarm.Value.Pump_T.HasValue)
                            {
                                txt_I.Foreground = brush_DisEnable;
                                txt_I.BorderBrush = brush_DisEnable;
                                return;
                            }
                            txt_I.BorderBrush = brush_DisEnable;
                            if (alarm.Value.Pump_T == true)
                            {
                                isNormal = false;
                                txt_I.Foreground = brush_OrangeRed;
                            }
                            else
                            {
                                txt_I.Foreground = brush_Green;
                            }
                        }


                    }));


                }
                // This runs after every per-module Invoke has returned, so isNormal covers all
                // modules.
                Dispatcher.Invoke(new Action(() =>
                {
                    if (isNormal)
                    {
                        myLED_Temp_Avg.Green();
                    }
                    else
                    {
                        myLED_Temp_Avg.Red();
                    }
                }));
            }
        }
        /// <summary>
        /// Lights the red-switch LED green when the reported value is true, and turns it off for
        /// false or null.
        /// </summary>
        private void Refresh_Alarm_RedSwitch()
        {
            bool isOpen = false;
            // Module_All reads the main-board record instead of a per-module entry.
            if (FiberLaser.selectedMod == DradaVan.ModuleEnum.Module_All)
            {
                if (FiberLaser.mainBoard_AlarmTimes.RedSwitch == true)
                {
                    isOpen = true;
                }
            }
           else
            {
                if (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].RedSwitch == true)
                {
                    isOpen = true;
                }
            }


            Dispatcher.Invoke(new Action(() =>
            {
                if (isOpen == true)
                {
                    myLED_Red.Green();
                }
                else
                {
                    myLED_Red.OFF();
                }
            }));
        }
        /// <summary>
        /// Same green/off display as Refresh_Alarm_RedSwitch, using the Laser flag. Module_All
        /// again falls back to mainBoard_AlarmTimes.
        /// </summary>
        private void Refresh_Alarm_Laser()
        {
            bool isOpen = false;
            if (FiberLaser.selectedMod != DradaVan.ModuleEnum.Module_All)
            {
                if (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].Laser == true)
                {
                    isOpen = true;
                }
            }
            else
            {
                if (FiberLaser.mainBoard_AlarmTimes.Laser == true)
                {
                    isOpen = true;
                }
            }




            Dispatcher.Invoke(new Action(() =>
            {
                if (isOpen == true)
                {
                    myLED_Laser.Green();
                }
                else
                {
                    myLED_Laser.OFF();
                }
            }));
        }
        /// <summary>
        /// Has no main-board fallback: under Module_All, isOpen stays false and the LED is always
        /// off.
        /// </summary>
        private void Refresh_Alarm_PowerRun()
        {
            bool isOpen = false;
            if (FiberLaser.selectedMod != DradaVan.ModuleEnum.Module_All)
            {
                if (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].PowerRun == true)
                {
                    isOpen = true;
                }
            }


            Dispatcher.Invoke(new Action(() =>
            {
                if (isOpen == true)
                {
                    myLED_PowerRun.Green();
                }
                else
                {
                    myLED_PowerRun.OFF();
                }
            }));
        }
        /// <summary>
        /// Shows the overall alarm state and message returned by Is_All_Alarm, and forwards the
        /// state to any registered Alarm_CallBack.
        /// </summary>
        private void Refresh_Alarm_All()
        {


            string nowAlarm = "";
            bool? isAlarm = Is_All_Alarm(out nowAlarm);

            // The callback runs on the calling thread, before the UI update, and receives the same
            // three-state value.
            if (Alarm_CallBack != null)
            {
                Alarm_CallBack(isAlarm);
            }

            Dispatcher.Invoke(new Action(() =>
            {
                myLED_Alarm.Text = nowAlarm;

                // Three states: true shows red, false shows orange, and null shows green.
                if(isAlarm == true)
                    myLED_Alarm.Red();
                else if (isAlarm == false)
                    myLED_Alarm.Orange();
                else
                    myLED_Alarm.Green();
            }));
        }

   



    }
}
