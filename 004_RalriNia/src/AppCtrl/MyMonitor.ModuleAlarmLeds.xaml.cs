/*
 * Refreshes the alarm indicators of the monitor control from alarm flags kept in FiberLaser,
 * covering FPGA, photodiode, pump current and several temperature and humidity channels. Each
 * method first reads the flags on the calling thread, for the selected module in
 * FiberLaser.alarmTimes or for the main board, and then applies colours inside a synchronous
 * Dispatcher.Invoke, so the caller waits until the UI thread has done the update. Most channels
 * use a three-state bool?: true is a hard alarm, false is an early warning shown in blue, and null
 * is normal and shown in green. The methods share brush fields, and Init_UI creates three of them,
 * so it has to run before the refresh methods that use those brushes.
 */
using DradaVan;
using RalriNia.UserCtrl;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace RalriNia.AppCtrl
{
    using DradaVan = global::DradaVan.DradaVan;

    /// <summary>
    /// MyMonitor.xaml 的交互逻辑
    /// </summary>
    public partial class MyMonitor : UserControl
    {
        /// <summary>
        /// Updates the FPGA version box and the FPGA error tooltip. For modules it checks both the
        /// load and handshake flags; for the main board it checks only the handshake flag.
        /// </summary>
        private void Refresh_Alarm_FPGA_Load_or_HandShake()
        {
            bool isAlarm = false;
            string tooltip = null;

            if (FiberLaser.selectedMod != DradaVan.ModuleEnum.MainCtrlBoard)
            {
                // A load failure takes precedence over a handshake failure: when both flags are
                // true, only the loading message is shown.
                if (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].FPGA_LoadFailed_3000B == true)
                {
                    isAlarm = true;
                    if (MainWindow.isEnglish)
                        tooltip = "FPGA loading failed!";
                    else
                        tooltip = "FPGA加载失败！";
                }
                else if (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].FPGA_HandShakeFailed_3000B == true)
                {
                    isAlarm = true;
                    if (MainWindow.isEnglish)
                        tooltip = "FPGA handshake failed!";
                    else
                        tooltip = "FPGA握手失败！";
                }
            }
            else
            {
                // The main board is read from its own alarm record rather than from alarmTimes.
                if (FiberLaser.mainBoard_AlarmTimes.FPGA_HandShakeFailed == true)
                {
                    isAlarm = true;
                    if (MainWindow.isEnglish)
                        tooltip = "FPGA handshake failed!";
                    else
                        tooltip = "FPGA握手失败！";
                }
            }

            // isAlarm and tooltip are computed before the Invoke and captured by the lambda, so
            // only the brush changes run on the UI thread.
            this.Dispatcher.Invoke(() =>
            {
                if (isAlarm)
                {
                    // While the alarm persists, each call flips the box between a thick red border
                    // and the normal look, so repeated refreshes make it blink. The check compares
                    // references, so the box counts as normal only when its BorderBrush is that
                    // exact brush_Border object.
                    if (txt_VerFPGA.BorderBrush == brush_Border)
                    {
                        txt_VerFPGA.BorderBrush = new SolidColorBrush(System.Windows.Media.Colors.Red);
                        txt_VerFPGA.BorderThickness = new Thickness(2);
                        txt_VerFPGA.Foreground = brush_OrangeRed;
                    }
                    else
                    {
                        txt_VerFPGA.BorderBrush = brush_Border;
                        txt_VerFPGA.BorderThickness = new Thickness(1);
                        txt_VerFPGA.Foreground = brush_Fore;
                    }
                }
                else
                {
                    // Without an alarm the box is reset only when it is not already normal. A box
                    // left in the red phase of the blink is restored here.
                    if (txt_VerFPGA.BorderBrush != brush_Border)
                    {
                        txt_VerFPGA.BorderBrush = brush_Border;
                        txt_VerFPGA.BorderThickness = new Thickness(1);
                        txt_VerFPGA.Foreground = brush_Fore;
                    }
                }

                // The tooltip is reassigned only when its text differs. When there is no alarm,
                // tooltip is null, and a tooltip that is still set is cleared to null.
                if((lb_FPGA_Error.ToolTip == null) || (lb_FPGA_Error.ToolTip.ToString() != tooltip))
                    lb_FPGA_Error.ToolTip = tooltip;
            });
        }

        /// <summary>
        /// Refreshes photodiodes 1 to 8 through the single-LED overload, which groups 5, 6 and 8
        /// onto one LED.
        /// </summary>
        private void Refresh_Alarm_PD()
        {
            for (int i = 1; i <= 8; i++)
            {
                Refresh_Alarm_PD(i);
            }
        }

        /// <summary>
        /// Simpler per-number variant: LED N turns red when PD_3000B[N-1] is true and green
        /// otherwise, with no grouping.
        /// </summary>
        private void Refresh_Alarm_PD1(int num)
        {
            if (FiberLaser.selectedMod != DradaVan.ModuleEnum.MainCtrlBoard)
            {
                bool isAlarm = false;
                // num is 1-based, and PD_3000B is indexed from 0.
                if (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].PD_3000B[num - 1] == true)
                {
                    isAlarm = true;
                }

                this.Dispatcher.Invoke(() =>
                {
                    MyLED led = grid_PD_Single.FindName("myLED_PD" + num + "_Single") as MyLED;
                    if (isAlarm)
                        led.Red();
                    else
                        led.Green();
                });
            }
        }

        /// <summary>
        /// Colours one photodiode LED for the selected module. Numbers 5, 6 and 8 all drive the
        /// shared myLED_PD8_Single, so the LEDs named for 5 and 6 are not changed here.
        /// </summary>
        private void Refresh_Alarm_PD(int num)
        {
            if (FiberLaser.selectedMod != DradaVan.ModuleEnum.MainCtrlBoard)
            {
                bool isAlarm = false;
                if (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].PD_3000B[num - 1] == true)
                {
                    isAlarm = true;
                }

                this.Dispatcher.Invoke(() =>
                {
                    MyLED led;
                    // For 5, 6 and 8 the colour depends on all three flags together, not on
                    // isAlarm, so each of the three calls writes the same result to the shared
                    // LED.
                    if ((num == 8) || (num == 5) || (num == 6))
                    {
                        led = grid_PD_Single.FindName("myLED_PD8_Single") as MyLED;
                        // Indexes 7 and 4 (PD8 and PD5) give red, and index 5 (PD6) gives orange
                        // only when neither of them is set. For example, if [4] and [5] are both
                        // true the LED is red.
                        if (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].PD_3000B[7] == true
                            || FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].PD_3000B[4] == true)
                        {
                            led.Red();
                        }
                        else if (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].PD_3000B[5] == true)
                        {
                            led.Orange();
                        }
                        else
                        {
                            led.Green();
                        }
                    }
                    else
                    {
                        led = grid_PD_Single.FindName("myLED_PD" + num + "_Single") as MyLED;
                        if (isAlarm)
                            led.Red();
                        else
                            led.Green();
                    }
                });
            }
        }

        /// <summary>
        /// Colours each pump's current box for the selected module. It does nothing when no module
        /// is selected or when the main board is selected.
        /// </summary>
        private void Refresh_Alarm_PumpI_Single()
        {
            DradaVan.ModuleEnum? moduleEnum = FiberLaser.selectedMod;
            if (!moduleEnum.HasValue)
                return;
            if (FiberLaser.selectedMod == DradaVan.ModuleEnum.MainCtrlBoard)
                return;

            // A P12 module uses 12 pumps, with switch_PumpN and txt_IN in grid_IT. A P24 module
            // uses 24 pumps, with the 6000-prefixed names in grid_6000_IT. Any other module leaves
            // both grids unchanged.
            if (FiberLaser.IsFPGA_P12(FiberLaser.selectedMod))
            {
                for (int i = 0; i < 12; i++)
                {
                    // num is copied on each pass so that every closure has its own index. Each
                    // pump costs one synchronous dispatcher call.
                    int num = i;
                    this.Dispatcher.Invoke(() =>
                    {
                        MySwitchButton switchPump = grid_IT.FindName("switch_Pump" + (num + 1)) as MySwitchButton;
                        TextBox CurrVal = grid_IT.FindName("txt_I" + (num + 1)) as TextBox;
                        // When the pump is switched off or its flag is null, both text and border
                        // are grey. Otherwise the border stays grey and the text is red for an
                        // alarm or green when normal.
                        if (switchPump.IsChecked == false || FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].Pump_I_Single[num] == null)
                        {
                            CurrVal.Foreground = brush_DisEnable;
                            CurrVal.BorderBrush = brush_DisEnable;
                        }
                        else
                        {
                            CurrVal.BorderBrush = brush_DisEnable;
                            if (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].Pump_I_Single[num] == true)
                                CurrVal.Foreground = brush_OrangeRed;
                            else
                                CurrVal.Foreground = brush_Green;
                        }
                    });
                }
            }
            else if (FiberLaser.IsFPGA_P24(FiberLaser.selectedMod))
            {
                for (int i = 0; i < 24; i++)
                {
                    int num = i;
                    this.Dispatcher.Invoke(() =>
                    {
                        MySwitchButton switchPump = grid_6000_IT.FindName("switch_6000_Pump" + (num + 1)) as MySwitchButton;
                        TextBox CurrVal = grid_6000_IT.FindName("txt_6000_I" + (num + 1)) as TextBox;
                        if (switchPump.IsChecked == false || FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].Pump_I_Single[num] == null)
                        {
                            CurrVal.Foreground = brush_DisEnable;
                            CurrVal.BorderBrush = brush_DisEnable;
                        }
                        else
                        {
                            CurrVal.BorderBrush = brush_DisEnable;
                            if (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].Pump_I_Single[num] == true)
                                CurrVal.Foreground = brush_OrangeRed;
                            else
                                CurrVal.Foreground = brush_Green;
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Three-state case shared by the sensor methods below: the hard flag gives true and orange
        /// here, the early-warning flag gives false and blue, and neither gives null and green. The
        /// hard flag is checked first, so it wins when both are set.
        /// </summary>
        private void Refresh_Alarm_BoxT()
        {
            if (FiberLaser.selectedMod != DradaVan.ModuleEnum.MainCtrlBoard)
            {
                bool? isAlarm = null;
                if (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].BoxT_3000C == true)
                {
                    isAlarm = true;
                }
                else if (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].Early_Warning_BoxT == true)
                {
                    isAlarm = false;
                }

                this.Dispatcher.Invoke(() =>
                {
                    // The LED and the bar for the channel always get the same colour.
                    if (isAlarm == true)
                    {
                        myLED_BoxT.Orange();
                        bar_BoxT.Orange();
                    }
                    else if (isAlarm == false)
                    {
                        myLED_BoxT.Blue();
                        bar_BoxT.Blue();
                    }
                    else
                    {
                        myLED_BoxT.Green();
                        bar_BoxT.Green();
                    }
                });
            }
        }

        private void Refresh_Alarm_BoxH()
        {
            if (FiberLaser.selectedMod != DradaVan.ModuleEnum.MainCtrlBoard)
            {
                bool? isAlarm = null;
                if (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].BoxH_3000C == true)
                {
                    isAlarm = true;
                }
                else if (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].Early_Warning_BoxH == true)
                {
                    isAlarm = false;
                }

                this.Dispatcher.Invoke(() =>
                {
                    if (isAlarm == true)
                    {
                        myLED_BoxH.Orange();
                        bar_BoxH.Orange();
                    }
                    else if (isAlarm == false)
                    {
                        myLED_BoxH.Blue();
                        bar_BoxH.Blue();
                    }
                    else
                    {
                        myLED_BoxH.Green();
                        bar_BoxH.Green();
                    }
                });
            }
        }

        /// <summary>
        /// Same pattern as BoxT, but a hard alarm shows red instead of orange.
        /// </summary>
        private void Refresh_Alarm_CPST1()
        {
            if (FiberLaser.selectedMod != DradaVan.ModuleEnum.MainCtrlBoard)
            {
                bool? isAlarm = null;
                if (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].CPST1_3000C == true)
                {
                    isAlarm = true;
                }
                else if (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].Early_Warning_CPST1 == true)
                {
                    isAlarm = false;
                }

                this.Dispatcher.Invoke(() =>
                {
                    if (isAlarm == true)
                    {
                        myLED_CPST1.Red();
                        bar_CPST1.Red();
                    }
                    else if (isAlarm == false)
                    {
                        myLED_CPST1.Blue();
                        bar_CPST1.Blue();
                    }
                    else
                    {
                        myLED_CPST1.Green();
                        bar_CPST1.Green();
                    }
                });
            }
        }

        private void Refresh_Alarm_CPST2()
        {
            if (FiberLaser.selectedMod != DradaVan.ModuleEnum.MainCtrlBoard)
            {
                bool? isAlarm = null;
                if (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].CPST2_3000C == true)
                {
                    isAlarm = true;
                }
                else if (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].Early_Warning_CPST2 == true)
                {
                    isAlarm = false;
                }

                this.Dispatcher.Invoke(() =>
                {
                    if (isAlarm == true)
                    {
                        myLED_CPST2.Red();
                        bar_CPST2.Red();
                    }
                    else if (isAlarm == false)
                    {
                        myLED_CPST2.Blue();
                        bar_CPST2.Blue();
                    }
                    else
                    {
                        myLED_CPST2.Green();
                        bar_CPST2.Green();
                    }
                });
            }
        }

        /// <summary>
        /// The early-warning state is taken from Early_Warning_PumpT, not from a flag named for the
        /// second stage.
        /// </summary>
        private void Refresh_Alarm_PumpT_Second()
        {
            if (FiberLaser.selectedMod != DradaVan.ModuleEnum.MainCtrlBoard)
            {
                bool? isAlarm = null;
                if (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].PumpT_Second_3000C == true)
                {
                    isAlarm = true;
                }
                else if (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].Early_Warning_PumpT == true)
                {
                    isAlarm = false;
                }

                this.Dispatcher.Invoke(() =>
                {
                    if (isAlarm == true)
                    {
                        myLED_PumpT_Second.Red();
                        bar_PumpT_Second.Red();
                    }
                    else if (isAlarm == false)
                    {
                        myLED_PumpT_Second.Blue();
                        bar_PumpT_Second.Blue();
                    }
                    else
                    {
                        myLED_PumpT_Second.Green();
                        bar_PumpT_Second.Green();
                    }
                });
            }
        }

        /// <summary>
        /// The early warning for this channel comes from Early_Warning_OWBT1, and the second
        /// channel below uses Early_Warning_OWBT2.
        /// </summary>
        private void Refresh_Alarm_WBT_First()
        {
            if (FiberLaser.selectedMod != DradaVan.ModuleEnum.MainCtrlBoard)
            {
                bool? isAlarm = null;
                if (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].WBT_First_3000C == true)
                {
                    isAlarm = true;
                }
                else if (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].Early_Warning_OWBT1 == true)
                {
                    isAlarm = false;
                }

                this.Dispatcher.Invoke(() =>
                {
                    if (isAlarm == true)
                    {
                        myLED_WBT_First.Red();
                        bar_WBT_First.Red();
                    }
                    else if (isAlarm == false)
                    {
                        myLED_WBT_First.Blue();
                        bar_WBT_First.Blue();
                    }
                    else
                    {
                        myLED_WBT_First.Green();
                        bar_WBT_First.Green();
                    }
                });
            }
        }

        private void Refresh_Alarm_WBT_Second()
        {
            if (FiberLaser.selectedMod != DradaVan.ModuleEnum.MainCtrlBoard)
            {
                bool? isAlarm = null;
                if (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].WBT_Second_3000C == true)
                {
                    isAlarm = true;
                }
                else if (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].Early_Warning_OWBT2 == true)
                {
                    isAlarm = false;
                }

                this.Dispatcher.Invoke(() =>
                {
                    if (isAlarm == true)
                    {
                        myLED_WBT_Second.Red();
                        bar_WBT_Second.Red();
                    }
                    else if (isAlarm == false)
                    {
                        myLED_WBT_Second.Blue();
                        bar_WBT_Second.Blue();
                    }
                    else
                    {
                        myLED_WBT_Second.Green();
                        bar_WBT_Second.Green();
                    }
                });
            }
        }

        /// <summary>
        /// Creates the shared brushes and sets the dark background of the average boxes.
        /// </summary>
        private void Init_UI()
        {
            brush_Green = new SolidColorBrush(System.Windows.Media.Colors.Chartreuse);
            // Despite its name, brush_OrangeRed holds pure red; the FPGA, pump current and average
            // boxes all use it for alarms.
            brush_OrangeRed = new SolidColorBrush(System.Windows.Media.Colors.Red);
            brush_DisEnable = new SolidColorBrush(System.Windows.Media.Color.FromRgb(80, 80, 80));

            // The brushes are created before this call, so anything it triggers that reads them
            // already finds them set.
            FiberLaser_SelectedModChanged(true);

            // Sets the background of all twelve current and twelve temperature average boxes.
            // brush_Black is not assigned here, so it must already hold a brush.
            for (int i = 0; i < 12; i++)
            {
                TextBox txt_Curr_Avg = grid_IT_Avg.FindName("txt_I" + (i + 1) + "_Avg") as TextBox;
                TextBox txt_Temp_Avg = grid_IT_Avg.FindName("txt_T" + (i + 1) + "_Avg") as TextBox;
                txt_Curr_Avg.Background = brush_Black;
                txt_Temp_Avg.Background = brush_Black;
            }
        }

        /// <summary>
        /// For a module, lights a single current LED. For the main board, colours each module's
        /// average-current box and sets an overall LED that turns red if any module reports a
        /// current alarm.
        /// </summary>
        private void Refresh_Alarm_PumpI()
        {
            DradaVan.ModuleEnum? moduleEnum = FiberLaser.selectedMod;
            if (!moduleEnum.HasValue)
                return;

            if (FiberLaser.selectedMod != DradaVan.ModuleEnum.MainCtrlBoard)
            {
                bool isAlarm = false;

                // A null Pump_I counts as no alarm here, so the LED is green.
                if (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].Pump_I == true)
                {
                    isAlarm = true;
                }

                this.Dispatcher.Invoke(() =>
                {
                    if (isAlarm)
                        myLED_Curr.Red();
                    else
                        myLED_Curr.Green();
                });
            }
            else
            {
                // Starts true and is only ever cleared, so one alarming module is enough to make
                // the overall LED red.
                bool isNormal = true;

                foreach (var alarm in FiberLaser.alarmTimes)
                {
                    // The main board and ALL are skipped because they are not numbered modules; the
                    // remaining keys must be named Module_N with N in 1..12 to find a box.
                    if ((alarm.Key != DradaVan.ModuleEnum.MainCtrlBoard) && (alarm.Key != DradaVan.ModuleEnum.ALL))
                    {
                        // For example, Module_3 becomes "3", which selects txt_I3_Avg.
                        string strNum = alarm.Key.ToString().Replace("Module_", "");

                        this.Dispatcher.Invoke(() =>
                        {
                            TextBox txt_Curr_Single = grid_IT_Avg.FindName("txt_I" + strNum + "_Avg") as TextBox;
                            // A module with no reading (null) is shown grey and does not change
                            // isNormal.
                            if (alarm.Value.Pump_I == null)
                            {
                                txt_Curr_Single.Foreground = brush_DisEnable;
                                txt_Curr_Single.BorderBrush = brush_DisEnable;
                            }
                            else
                            {
                                txt_Curr_Single.BorderBrush = brush_DisEnable;
                                if (alarm.Value.Pump_I == true)
                                {
                                    // Invoke is synchronous, so this write is done before the
                                    // final Invoke reads isNormal. For example, with module 1
                                    // false and module 2 true, box 1 is green, box 2 is red and
                                    // the overall LED is red.
                                    isNormal = false;
                                    txt_Curr_Single.Foreground = brush_OrangeRed;
                                }
                                else
                                    txt_Curr_Single.Foreground = brush_Green;
                            }
                        });
                    }
                }

                // Runs once after all modules have been checked, so the overall LED reflects every
                // module.
                this.Dispatcher.Invoke(() =>
                {
                    if (isNormal)
                        myLED_Curr_Avg.Green();
                    else
                        myLED_Curr_Avg.Red();
                });
            }
        }
    }
}
