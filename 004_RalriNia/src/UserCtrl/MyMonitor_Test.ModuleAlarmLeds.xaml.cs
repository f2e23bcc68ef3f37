/*
 * Drives the monitor control's alarm LEDs and per-pump text boxes from the alarm flags kept in
 * FiberLaser, for whichever module is currently selected. Each Refresh_Alarm_* method reads
 * nullable flags from FiberLaser.alarmTimes (or from mainBoard_AlarmTimes or from every module
 * when the Max entry is selected), decides the state on the calling thread, and then applies
 * colours through a synchronous Dispatcher.Invoke onto the UI thread. The methods share the brush
 * fields created in Init_UI, so Init_UI has to run before any refresh that colours text boxes. A
 * flag value of true means alarming or on, false means normal, and null counts as not alarming for
 * LEDs but as disabled (grey) for text boxes.
 */
using DradaVan;
using LiveCharts;
using LiveCharts.Configurations;
using LiveCharts.Defaults;
using LiveCharts.Wpf;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using NPOI.SS.Formula.Functions;

namespace RalriNia.UserCtrl
{
    /// <summary>
    /// MyMonitor_Test.xaml 的交互逻辑
    /// </summary>
    public partial class MyMonitor_Test : UserControl
    {
        /// <summary>
        /// Colours the per-pump current boxes of the selected module: grey when the pump's switch
        /// is off or its flag is null, red when the flag is true, green when it is false. The
        /// 12-pump or 24-pump grid is chosen by the module's FPGA type, and any other type leaves
        /// the boxes untouched.
        /// </summary>
        private void Refresh_Alarm_PumpI_Single()
        {
            //Pump电流
            if (FiberLaser.selectedMod == null)
                return;
            // Max is the aggregate view with no per-pump current data, so nothing is coloured;
            // Refresh_Alarm_PumpI handles that view instead.
            if (FiberLaser.selectedMod == DradaVan.ModuleEnum.Max)
                return;
            // IsFPGA_B modules use the 12-entry grid_IT controls named switch_Pump1..12 and
            // txt_I1..12; IsFPGA_P24 modules use the 24-entry grid_6000_IT set below.
            if (FiberLaser.IsFPGA_B(FiberLaser.selectedMod))
            {
                // Pump_I_Single is indexed 0..11 here, while the control names are 1-based, e.g. i
                // = 0 looks up "switch_Pump1" and "txt_I1".
                for (int i = 0; i < 12; i++)
                {
                    // The lambda captures the shared loop variable i, which is correct only
                    // because Invoke runs it before the loop advances; a deferred dispatch would
                    // see i after the loop ends (12) and index past the array.
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                        MySwitchButton mySwitchButton = grid_IT.FindName("switch_Pump" + (i + 1)) as MySwitchButton;
                        TextBox txt_Value = grid_IT.FindName("txt_I" + (i + 1)) as TextBox;
                        // A switched-off pump is greyed even when it has alarm data, and the
                        // return ends only this lambda, so the loop goes on to the next pump.
                        if (!mySwitchButton.IsChecked || FiberLaser.alarmTimes[(DradaVan.ModuleEnum)FiberLaser.selectedMod].Pump_I_Single[i] == null)
                        {
                            txt_Value.Foreground = brush_DisEnable;
                            txt_Value.BorderBrush = brush_DisEnable;
                            return;
                        }
                        else
                        {
                            // The border is grey in every branch; only the foreground tells alarm
                            // from normal.
                            txt_Value.BorderBrush = brush_DisEnable;

                        }
                        // At this point the flag is known to be non-null, so this test splits true
                        // (red) from false (green).
                        if (FiberLaser.alarmTimes[(DradaVan.ModuleEnum)FiberLaser.selectedMod].Pump_I_Single[i] == true)
                        {
                            txt_Value.Foreground = brush_OrangeRed;
                        }
                        else
                        {
                            txt_Value.Foreground = brush_Green;
                        }
                    }
                    ));
                }
            }
            else if (FiberLaser.IsFPGA_P24(FiberLaser.selectedMod))
            {
                // Same rules as the 12-pump branch, over 24 pumps and the controls named with the
                // "_6000_" infix, e.g. i = 23 looks up "switch_6000_Pump24" and "txt_6000_I24".
                for (int i = 0; i < 24; i++)
                {
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                        // The same synchronous-Invoke reliance on the captured i applies here,
                        // with indices 0..23.
                        MySwitchButton mySwitchButton = grid_6000_IT.FindName("switch_6000_Pump" + (i + 1)) as MySwitchButton;
                        TextBox txt_Value = grid_6000_IT.FindName("txt_6000_I" + (i + 1)) as TextBox;
                        if (!mySwitchButton.IsChecked || FiberLaser.alarmTimes[(DradaVan.ModuleEnum)FiberLaser.selectedMod].Pump_I_Single[i] == null)
                        {
                            txt_Value.Foreground = brush_DisEnable;
                            txt_Value.BorderBrush = brush_DisEnable;
                            return;
                        }
                        else
                        {
                            txt_Value.BorderBrush = brush_DisEnable;

                        }
                        if (FiberLaser.alarmTimes[(DradaVan.ModuleEnum)FiberLaser.selectedMod].Pump_I_Single[i] == true)
                        {
                            txt_Value.Foreground = brush_OrangeRed;
                        }
                        else
                        {
                            txt_Value.Foreground = brush_Green;
                        }
                    }
                        ));
                }
            }

        }

        /// <summary>
        /// Box temperature LED for a single module: orange on alarm, otherwise green; with Max
        /// selected the LED keeps whatever state it already had.
        /// </summary>
        private void Refresh_Alarm_BoxT()
        {
            // The flag is compared with "== true", so both false and null leave isAlarm false and
            // the LED turns green.
            if (FiberLaser.selectedMod != DradaVan.ModuleEnum.Max)
            {
                bool isAlarm = false;
                //只要是Super_3000C有报警了，就设为true。
                if (FiberLaser.alarmTimes[(DradaVan.ModuleEnum)FiberLaser.selectedMod].BoxT_3000C == true)
                {
                    isAlarm = true;
                }
                this.Dispatcher.Invoke(new Action(() =>
                {
                    if (isAlarm)
                        myLED_BoxT.Orange();
                    else
                        myLED_BoxT.Green();
                }));
                
            }
        }
        /// <summary>
        /// Same rule as Refresh_Alarm_BoxT for the BoxH_3000C flag, also showing orange rather than
        /// red on alarm.
        /// </summary>
        private void Refresh_Alarm_BoxH()
        {
            if (FiberLaser.selectedMod != DradaVan.ModuleEnum.Max)
            {
                bool isAlarm = false;
                //只要是Super_3000C有报警了，就设为true。
                if (FiberLaser.alarmTimes[(DradaVan.ModuleEnum)FiberLaser.selectedMod].BoxH_3000C == true )
                {
                    isAlarm = true;
                }
                this.Dispatcher.Invoke(new Action(() =>
                {
                    if (isAlarm)
                        myLED_BoxH.Orange();
                    else
                        myLED_BoxH.Green();
                }));               
            }
        }

        /// <summary>
        /// Single-module LED for CPST1_3000C; unlike the box LEDs it turns red on alarm, and with
        /// Max selected it is not updated.
        /// </summary>
        private void Refresh_Alarm_CPST1()
        {
            if (FiberLaser.selectedMod != DradaVan.ModuleEnum.Max)
            {
                bool isAlarm = false;
                //只要是Super_3000C有报警了，就设为true。
                if (FiberLaser.alarmTimes[(DradaVan.ModuleEnum)FiberLaser.selectedMod].CPST1_3000C == true)
                {
                    isAlarm = true;
                }
                this.Dispatcher.Invoke(new Action(() =>
                {
                    if (isAlarm)
                        myLED_CPST1.Red();
                    else
                        myLED_CPST1.Green();
                }));            
            }
        }

        /// <summary>
        /// Same as Refresh_Alarm_CPST1 for the CPST2_3000C flag and its LED.
        /// </summary>
        private void Refresh_Alarm_CPST2()
        {
            if (FiberLaser.selectedMod != DradaVan.ModuleEnum.Max)
            {
                bool isAlarm = false;
                //只要是Super_3000C有报警了，就设为true。
                if (FiberLaser.alarmTimes[(DradaVan.ModuleEnum)FiberLaser.selectedMod].CPST2_3000C == true)
                {
                    isAlarm = true;
                }
                this.Dispatcher.Invoke(new Action(() =>
                {
                    if (isAlarm)
                        myLED_CPST2.Red();
                    else
                        myLED_CPST2.Green();
                }));
            
            }
        }

        /// <summary>
        /// Single-module LED for PumpT_Second_3000C: red when true, green for false or null,
        /// unchanged when Max is selected.
        /// </summary>
        private void Refresh_Alarm_PumpT_Second()
        {
            if (FiberLaser.selectedMod != DradaVan.ModuleEnum.Max)
            {
                bool isAlarm = false;
                //只要是Super_3000C有报警了，就设为true。
                if (FiberLaser.alarmTimes[(DradaVan.ModuleEnum)FiberLaser.selectedMod].PumpT_Second_3000C == true)
                {
                    isAlarm = true;
                }
                this.Dispatcher.Invoke(new Action(() =>
                {
                    if (isAlarm)
                        myLED_PumpT_Second.Red();
                    else
                        myLED_PumpT_Second.Green();
                }));
            
            }
            
        }

        /// <summary>
        /// Single-module LED for WBT_First_3000C, following the same red/green rule.
        /// </summary>
        private void Refresh_Alarm_WBT_First()
        {
            //WBT_First_3000
            if (FiberLaser.selectedMod != DradaVan.ModuleEnum.Max)
            {
                bool isAlarm = false;
                //只要是Super_3000C有报警了，就设为true。
                if (FiberLaser.alarmTimes[(DradaVan.ModuleEnum)FiberLaser.selectedMod].WBT_First_3000C == true)
                {
                    isAlarm = true;
                }



                this.Dispatcher.Invoke(new Action(() =>
                {
                    if (isAlarm)
                        myLED_WBT_First.Red();
                    else
                        myLED_WBT_First.Green();
                }));
            }
        }

        /// <summary>
        /// Single-module LED for WBT_Second_3000C, following the same red/green rule.
        /// </summary>
        private void Refresh_Alarm_WBT_Second()
        {
            if (FiberLaser.selectedMod != DradaVan.ModuleEnum.Max)
            {
                bool isAlarm = false;
                //只要是Super_3000C有报警了，就设为true。
                if (FiberLaser.alarmTimes[(DradaVan.ModuleEnum)FiberLaser.selectedMod].WBT_Second_3000C == true)
                {
                    isAlarm = true;
                }


                this.Dispatcher.Invoke(new Action(() =>
                {
                    if (isAlarm)
                        myLED_WBT_Second.Red();
                    else
                        myLED_WBT_Second.Green();
                }));
                
            }
        }

        /// <summary>
        /// Creates the shared colour brushes, then triggers the selected-module handling and
        /// blackens the 12 average boxes on each of the current and temperature rows.
        /// </summary>
        private void Init_UI()
        {

            brush_Green = new SolidColorBrush(Colors.Chartreuse);
            // The field named OrangeRed is actually plain red, so every "alarm" text box shows
            // red.
            brush_OrangeRed = new SolidColorBrush(Colors.Red);
            brush_DisEnable = new SolidColorBrush(Color.FromRgb(80, 80, 80));
            // Called after all three brushes are assigned, so anything this call sets off already
            // has them available.
            FiberLaser_SelectedModChanged(true);

            // Covers txt_I1_Avg..txt_I12_Avg and txt_T1_Avg..txt_T12_Avg; brush_Black is not
            // created here and must be set elsewhere.
            for (int i = 0; i < 12; i++)
            {               
               TextBox txt_Value_I = grid_IT_Avg.FindName("txt_I" + (i + 1) + "_Avg") as TextBox;
               TextBox txt_Value_T = grid_IT_Avg.FindName("txt_T" + (i + 1) + "_Avg") as TextBox;               
                txt_Value_I.Background = brush_Black;
                txt_Value_T.Background = brush_Black;
            }                         
        }

        /// <summary>
        /// With a single module it drives myLED_Curr from that module's Pump_I flag. With Max it
        /// colours each module's average current box and sets myLED_Curr_Avg red if any module
        /// reports true.
        /// </summary>
        private void Refresh_Alarm_PumpI()
        {
            //Pump电流
            if (FiberLaser.selectedMod == null)
                return;
            // With a single module, a null Pump_I counts as no alarm and the LED shows green.
            if (FiberLaser.selectedMod != DradaVan.ModuleEnum.Max)
            {
                bool isAlarm = false;
                //只要是Super有报警了，就设为true。
                if (FiberLaser.alarmTimes[(DradaVan.ModuleEnum)FiberLaser.selectedMod].Pump_I == true)
                {
                    isAlarm = true;
                }

                this.Dispatcher.Invoke(new Action(() =>
                {
                    if (isAlarm)
                        myLED_Curr.Red();
                    else
                        myLED_Curr.Green();
                }));
                
            }
            else //最大模块只有报警了，才设为true。
            {
                // isNormal starts true and only a true flag clears it; null and false modules
                // leave it set, so an empty dictionary still gives a green summary LED.
                bool isNormal = true;
                foreach (var alarm in FiberLaser.alarmTimes)
                {
                    // Max and ANY are dictionary keys that do not map to a box in the per-module
                    // grid, so they are skipped.
                    if (alarm.Key == DradaVan.ModuleEnum.Max || alarm.Key == DradaVan.ModuleEnum.ANY)
                    {
                        continue;
                    }
                    DradaVan.ModuleEnum mod = alarm.Key;
                    // The box suffix comes from the enum name, e.g. Module_3 becomes "3" and
                    // selects txt_I3_Avg; the lookup depends on module names following the
                    // "Module_N" form.
                    string strNum = mod.ToString().Replace("Module_", "");


                    // isNormal is written inside this lambda; because Invoke is synchronous, the
                    // write is seen by the summary Invoke after the loop.
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                        TextBox txt_Value = grid_IT_Avg.FindName("txt_I" + strNum + "_Avg") as TextBox;
                        // Null means there is no current reading for that module, so the box is
                        // greyed and the module does not count toward the summary.
                        if (alarm.Value.Pump_I == null)
                        {
                            txt_Value.Foreground = brush_DisEnable;                       
                            txt_Value.BorderBrush = brush_DisEnable;
                            return;
                        }
                        else
                        {
                            txt_Value.BorderBrush = brush_DisEnable;
                        }               
                        // Example: modules whose flags are null, false and true give grey, green
                        // and red boxes, isNormal ends false, and myLED_Curr_Avg turns red.
                        if (alarm.Value.Pump_I == true)
                        {
                            isNormal = false;
                            txt_Value.Foreground = brush_OrangeRed;
                            return;
                        }
                        else
                        {
                            txt_Value.Foreground = brush_Green;
                            
                        }
                    }));
                }


                this.Dispatcher.Invoke(new Action(() =>
                {
                    if (isNormal)
                        myLED_Curr_Avg.Green();
                    else
                        myLED_Curr_Avg.Red();
                }));
                
            }

        }
        /// <summary>
        /// Temperature counterpart of Refresh_Alarm_PumpI: myLED_Temp for a single module, or the
        /// txt_TN_Avg boxes plus myLED_Temp_Avg for Max, with the same null, true and false rules.
        /// </summary>
        private void Refresh_Alarm_PumpT()
        {
            //Pump温度
            if (FiberLaser.selectedMod != DradaVan.ModuleEnum.Max)
            {
                bool isAlarm = false;
                //只要是Super有报警了，就设为true。
                if (FiberLaser.alarmTimes[(DradaVan.ModuleEnum)FiberLaser.selectedMod].Pump_T == true)
                {
                    isAlarm = true;
                }


                this.Dispatcher.Invoke(new Action(() =>
                {
                    if (isAlarm)
                        myLED_Temp.Red();
                    else
                        myLED_Temp.Green();
                }));
                
            }
            else //最大模块只有报警了，才设为true。
            {
                bool isNormal = true;
                foreach (var alarm in FiberLaser.alarmTimes)
                {
                    if (alarm.Key == DradaVan.ModuleEnum.Max || alarm.Key == DradaVan.ModuleEnum.ANY)
                    {
                        continue;
                    }
                    DradaVan.ModuleEnum mod = alarm.Key;
                    string strNum = mod.ToString().Replace("Module_", "");
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                        TextBox txt_Value = grid_IT_Avg.FindName("txt_T" + strNum + "_Avg") as TextBox;
                        // IsFPGA modules report their pump temperature in PumpT_Second_3000C, so
                        // that flag colours their box; other modules use Pump_T.
                        if (FiberLaser.IsFPGA(alarm.Key))
                        {
                            if (alarm.Value.PumpT_Second_3000C == null)
                            {
                                txt_Value.Foreground = brush_DisEnable;
                                txt_Value.BorderBrush = brush_DisEnable;
                                return;
                            }
                            else
                            {
                                txt_Value.BorderBrush = brush_DisEnable;
                            }
                            if (alarm.Value.PumpT_Second_3000C == true)
                            {
                                isNormal = false;
                                txt_Value.Foreground = brush_OrangeRed;
                                return;
                            }
                            else
                            {
                                txt_Value.Foreground = brush_Green;
                            }
                                
                        }
                        else
                        {
                            if (alarm.Value.Pump_T == null)
                            {
                                txt_Value.Foreground = brush_DisEnable;
                                txt_Value.BorderBrush = brush_DisEnable;
                                return;
                            }
                            else
                            {
                                txt_Value.BorderBrush = brush_DisEnable;
                            }
                            // Any single true flag, from either kind of module, is enough to turn
                            // the summary LED red.
                            if (alarm.Value.Pump_T == true)
                            {
                                isNormal = false;
                                txt_Value.Foreground = brush_OrangeRed;
                                return;
                            }
                            else
                            {
                                txt_Value.Foreground = brush_Green;

                            }
                        }
                    }));
                }


                this.Dispatcher.Invoke(new Action(() =>
                {
                    if (isNormal)
                        myLED_Temp_Avg.Green();
                    else
                        myLED_Temp_Avg.Red();
                }));
                
            }

        }
        /// <summary>
        /// Shows the red switch state as an on/off indicator rather than an alarm: green when the
        /// flag is true, OFF otherwise.
        /// </summary>
        private void Refresh_Alarm_RedSwitch()
        {
            bool isOpen = false;
            //只要是Super有报警了，就设为true。
            if (FiberLaser.selectedMod == DradaVan.ModuleEnum.Max)
            {
                // In the Max view the state comes from the mainboard record, not from any module's
                // entry.
                if (FiberLaser.mainBoard_AlarmTimes.RedSwitch == true)
                {
                    isOpen = true;
                }
            }
            else
            {
                if (FiberLaser.alarmTimes[(DradaVan.ModuleEnum)FiberLaser.selectedMod].RedSwitch == true)
                {
                    isOpen = true;
                }

            }
            this.Dispatcher.Invoke(new Action(() =>
            {
                if (isOpen)
                    myLED_Red.Green();
                else
                    myLED_Red.OFF();
            }));

        }
        /// <summary>
        /// Laser-on indicator: the selected module's Laser flag, or the mainboard's in the Max
        /// view; true lights it green, and false or null turns it off.
        /// </summary>
        private void Refresh_Alarm_Laser()
        {
            bool isOpen = false;

            //只要是Super有报警了，就设为true。  
            if (FiberLaser.selectedMod != DradaVan.ModuleEnum.Max)
            {
                //from modlabor
                if (FiberLaser.alarmTimes[(DradaVan.ModuleEnum)FiberLaser.selectedMod].Laser == true)
                {
                    isOpen = true;
                }

            }
            else
            {
                //from mainboard
                if (FiberLaser.mainBoard_AlarmTimes.Laser == true)
                {
                    isOpen = true;
                }
            }
            this.Dispatcher.Invoke(new Action(() =>
            {
                if (isOpen)
                    myLED_Laser.Green();
                else
                    myLED_Laser.OFF();
            }));
        }
        /// <summary>
        /// Power-run indicator for a single module only; with Max selected isOpen stays false, so
        /// the LED is always turned off.
        /// </summary>
        private void Refresh_Alarm_PowerRun()
        {
            bool isOpen = false;

            //只要是Super有报警了，就设为true。
            if (FiberLaser.selectedMod != DradaVan.ModuleEnum.Max)
            {
                // A null PowerRun flag is treated like false and turns the LED off.
                if (FiberLaser.alarmTimes[(DradaVan.ModuleEnum)FiberLaser.selectedMod].PowerRun == true)
                {
                    isOpen = true;
                }
            }
            this.Dispatcher.Invoke(new Action(() =>
            {
                if (isOpen)
                    myLED_PowerRun.Green();
                else
                    myLED_PowerRun.OFF();
            }));

        }
        /// <summary>
        /// Shows the overall alarm state and its text, and reports the same tri-state value to
        /// Alarm_CallBack.
        /// </summary>
        private void Refresh_Alarm_All()
        {
            string txt = "";
            // Is_All_Alarm returns three states, true, false and null; they map to red, orange and
            // green, so null is the fully normal case.
            bool? isAlarm = Is_All_Alarm(out txt);
            // The callback fires on the calling thread before the UI update is queued, and it is
            // skipped when no handler is attached.
            Alarm_CallBack?.Invoke(isAlarm);
            this.Dispatcher.Invoke(new Action(() =>
            {
                // The text from Is_All_Alarm is always written, whichever colour follows.
                myLED_Alarm.Text = txt;
                if (isAlarm == true)
                {
                    myLED_Alarm.Red();
                }
                else if (isAlarm == false)
                {
                    myLED_Alarm.Orange();
                }
                else
                {
                    myLED_Alarm.Green();
                }
            }));

        }
       
    }
}
