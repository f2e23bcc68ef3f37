/*
 * Pushes values that FiberLaser callbacks report into the reference, threshold and environment
 * fields of the settings page, and commits pending edits on its grids. Most handlers first drop
 * reports for any module other than FiberLaser.selectedMod. They then filter on whether the module
 * is ALL, is an FPGA module per FiberLaser.IsFPGA, or whether IsMFMC_DW mode is active, and pass
 * the value to UpdateValue. Work on WPF elements directly, such as row heights, combo boxes and
 * the light-leak label, goes through Dispatcher.Invoke, which runs on the control's UI thread and
 * waits for it. Several handlers reveal a collapsed grid row the first time a value arrives, so
 * those fields appear only once a matching report comes in.
 */
using DradaVan;
using System.IO.Ports;
using System.Windows;
using System.Windows.Controls;
using static DradaVan.DradaVan;

namespace RalriNia.UserCtrl
{
    using DradaVan = global::DradaVan.DradaVan;
    /// <summary>
    /// MySetting.xaml 的交互逻辑
    /// </summary>
    public partial class MySetting : UserControl
    {
        /// <summary>
        /// Applies pending edits on the reference, threshold, smart and base-info grids first, then
        /// disables the three Today buttons, so those buttons are off once editing has been closed
        /// out.
        /// </summary>
        private void RecoverEdit()
        {
            RecoverEdit(grid_Ref);
            RecoverEdit(grid_Thr);
            RecoverEdit(grid_Smart);
            RecoverEdit(grid_BaseInfo);

            myButton_ProductionDate_Today.Enable = false;
            myButton_MachineDate_Today.Enable = false;
            myButton_L_TM.Enable = false;
        }

        /// <summary>
        /// Scans only the grid's direct children, so a MyEditButton nested inside another panel is
        /// not reached. Buttons whose Editable is not true are left alone, and an empty grid does
        /// nothing.
        /// </summary>
        private void RecoverEdit(Grid grid)
        {
            foreach (var ele in grid.Children)
            {
                if (ele is MyEditButton)
                {
                    var editButton = (MyEditButton)ele;

                    if (editButton.Editable == true)
                    {
                        editButton.Apply();
                    }
                }

            }

        }

        private void FiberLaser_CallBack_Pwr_Calibration_MO(DradaVan.ModuleEnum mod, int value)
        {
            // Reports for a module other than the one currently selected are dropped; the same
            // guard opens most handlers below.
            if (mod != FiberLaser.selectedMod)
            {
                return;
            }

            // No ALL filter here: the MO scaling value is shown for any selected module, including
            // ALL.
            UpdateValue(myNumericUpDown_FullPwrScaling_MO, value);
        }

        private void FiberLaser_CallBack_Pwr_Calibration_PA(DradaVan.ModuleEnum mod, int value)
        {
            if (mod != FiberLaser.selectedMod)
            {
                return;
            }

            UpdateValue(myNumericUpDown_FullPwrScaling_PA, value);
        }


        private void FiberLaser_CallBack_Pwr_Calibration_Inner(ModuleEnum mod, int obj)
        {
            if (mod != FiberLaser.selectedMod)
            {
                return;
            }

            UpdateValue(myNumericUpDown_FullPwrScaling_Inter,obj); 
        }

        private void FiberLaser_CallBack_Pwr_Calibration_Outer(ModuleEnum mod, int obj)
        {
            if (mod != FiberLaser.selectedMod)
            {
                return;
            }

            UpdateValue(myNumericUpDown_FullPwrScaling_Outer, obj); 
        }

        /// <summary>
        /// Shows the EX power display calibration value and makes its row visible on the first
        /// report.
        /// </summary>
        private void FiberLaser_CallBack_EX_Pwr_Display_Calibration(DradaVan.ModuleEnum mod, int obj)
        {
            if (mod != FiberLaser.selectedMod)
            {
                return;
            }

            Dispatcher.Invoke(() => {

                // The reference row gets 38 and its gap row 8; these are the heights of the row
                // once it is shown.
                GridLength h1 = new GridLength(38);
                GridLength h2 = new GridLength(8);

                // Only the reference row is compared against 38, and the gap row is set alongside
                // it. Once the row is at 38, later reports skip both layout writes and only update
                // the value.
                if (row_Ref_EX_Pwr_Display_Calibration.Height != h1)
                {
                    row_Ref_EX_Pwr_Display_Calibration.Height = h1;
                    row_Gap_EX_Pwr_Display_Calibration.Height = h2;
                }

            });

            UpdateValue(myNumericUpDown_EX_Pwr_Display_Calibration, obj);

        }
        private void FiberLaser_CallBack_10Percent_VRef(DradaVan.ModuleEnum mod, double obj)
        {
            if (mod != FiberLaser.selectedMod)
            {
                return;
            }

            // ALL is excluded, so only an individual module's report reaches the 10 percent field;
            // the same rule holds for both over-current handlers.
            if (mod == ModuleEnum.ALL)
            {
                return;
            }

            UpdateValue(myNumericUpDown_10percent, obj);
        }

        private void FiberLaser_CallBack_Iover_VRef(DradaVan.ModuleEnum mod, double obj)
        {
            if (mod != FiberLaser.selectedMod)
            {
                return;
            }

            if (mod == ModuleEnum.ALL)
            {
                return;
            }

            UpdateValue(myNumericUpDown_OverCurr, obj);
        }

        private void FiberLaser_CallBack_Iover_VRef_PA(DradaVan.ModuleEnum mod, double value)
        {
            if (mod != FiberLaser.selectedMod)
            {
                return;
            }

            if (mod == ModuleEnum.ALL)
            {
                return;
            }

            UpdateValue(myNumericUpDown_OverCurr_PA, value);

        }

        /// <summary>
        /// Unlike its neighbours, the red reference value is accepted for ALL as well as for
        /// individual modules.
        /// </summary>
        private void FiberLaser_CallBack_Red_VRef(DradaVan.ModuleEnum mod, double obj)
        {
            if (mod != FiberLaser.selectedMod)
            {
                return;
            }

            UpdateValue(myNumericUpDown_RedCurr, obj);
        }

        private void FiberLaser_CallBack_Forward_VRef(DradaVan.ModuleEnum mod, double obj)
        {
            if (mod != FiberLaser.selectedMod)
            {
                return;
            }

            // For ALL the target field depends on the version recorded for ALL; if either version
            // entry is null, nothing is shown.
            if (mod == ModuleEnum.ALL)
            {
                if (FiberLaser.dic_Version[mod] != null)
                {
                    if (FiberLaser.dic_Version[mod][2] != null)
                    {
                        // Example: dic_Version[ALL][2] = 9.5 with a null string entry routes the
                        // value to the combiner forward field, but only while combo_RefNo is at
                        // index 0. A value of 10.01 or more, or a non-null string entry, routes it
                        // to myNumericUpDown_Forward.
                        if (FiberLaser.dic_Version[mod][2] < 10.01 && FiberLaser.dic_VersionStr[mod][2] == null)
                        {
                            Dispatcher.Invoke(() => {

                                // Index 0 of combo_RefNo belongs to this handler. Forward_VRef2, 3
                                // and 4 serve indices 1 to 3, so only the reference chosen in the
                                // combo ever reaches the shared combiner field.
                                if (combo_RefNo.SelectedIndex == 0)
                                {
                                    UpdateValue(myNumericUpDown_CombinerForward, obj);
                                }
                            });
                        }
                        else
                        {
                            UpdateValue(myNumericUpDown_Forward, obj);
                        }
                    }
                }

                // Returning here keeps an ALL report from also falling through to the plain
                // forward field below.
                return;
            }

            UpdateValue(myNumericUpDown_Forward, obj);

        }

        /// <summary>
        /// Accepts only ALL, and writes to the combiner forward field only while combo_RefNo is at
        /// index 1.
        /// </summary>
        private void FiberLaser_CallBack_Forward_VRef2(DradaVan.ModuleEnum mod, double value)
        {
            if (mod != FiberLaser.selectedMod)
            {
                return;
            }

            if (mod != ModuleEnum.ALL)
            {
                return;
            }

            Dispatcher.Invoke(() => {

                // The combo index is read inside the dispatcher call because the combo box is a UI
                // element.
                if (combo_RefNo.SelectedIndex != 1)
                {
                    return;
                }

                UpdateValue(myNumericUpDown_CombinerForward, value);
            });
        }

        /// <summary>
        /// Same as Forward_VRef2, but for combo index 2.
        /// </summary>
        private void FiberLaser_CallBack_Forward_VRef3(DradaVan.ModuleEnum mod, double value)
        {
            if (mod != FiberLaser.selectedMod)
            {
                return;
            }

            if (mod != ModuleEnum.ALL)
            {
                return;
            }

            Dispatcher.Invoke(() => {

                if (combo_RefNo.SelectedIndex != 2)
                {
                    return;
                }

                UpdateValue(myNumericUpDown_CombinerForward, value);
            });
        }

        /// <summary>
        /// Same as Forward_VRef2, but for combo index 3.
        /// </summary>
        private void FiberLaser_CallBack_Forward_VRef4(DradaVan.ModuleEnum mod, double value)
        {
            if (mod != FiberLaser.selectedMod)
            {
                return;
            }

            if (mod != ModuleEnum.ALL)
            {
                return;
            }

            Dispatcher.Invoke(() => {

                if (combo_RefNo.SelectedIndex != 3)
                {
                    return;
                }

                UpdateValue(myNumericUpDown_CombinerForward, value);
            });
        }

        private void FiberLaser_CallBack_Forward_VRef5(ModuleEnum mod, double value)
        {
        }

        private void FiberLaser_CallBack_Bwd_no_load_Volt(DradaVan.ModuleEnum mod, double value)
        {
            if (mod != FiberLaser.selectedMod)
            {
                return;
            }

            // The row is revealed before the module-type check below. A non-FPGA module therefore
            // still makes the row visible even though its value is not shown.
            Dispatcher.Invoke(() => {

                // A height of 0 marks a row that is still collapsed; once it has been set to 36,
                // this block does nothing.
                if (row_Ref_Bwd_no_load_Volt.Height.Value == 0 )
                {
                    row_Ref_Bwd_no_load_Volt.Height = new GridLength(36);
                    row_Gap_Bwd_no_load_Volt.Height = new GridLength(2);
                }
            });

            // ALL is always shown. An individual module is shown only when FiberLaser.IsFPGA
            // reports it as FPGA.
            if (mod == ModuleEnum.ALL)
            {
                UpdateValue(myNumericUpDown_Bwd_no_load_Volt, value);
            }
            else
            {
                if (FiberLaser.IsFPGA(mod))
                {

                    UpdateValue(myNumericUpDown_Bwd_no_load_Volt, value);
                }
            }
        }


        private void FiberLaser_CallBack_Back_VRef(DradaVan.ModuleEnum mod, double value)
        {
            if (mod != FiberLaser.selectedMod)
            {
                return;
            }

            // Accepts ALL or an FPGA module; other modules' reports are ignored.
            if (mod == ModuleEnum.ALL || FiberLaser.IsFPGA(mod))
            {

                UpdateValue(myNumericUpDown_Back, value);
            }

        }

        private void FiberLaser_CallBack_BackLight_AlarmTime(DradaVan.ModuleEnum mod, int value)
        {
            if (mod != FiberLaser.selectedMod)
            {
                return;
            }

            // There is no explicit ALL branch: whether a report is shown depends only on IsFPGA
            // for that module.
            if (FiberLaser.IsFPGA(mod))
            {

                UpdateValue(myNumericUpDown_Back_Time, value);
            }
        }


        private void FiberLaser_CallBack_QBHT_Lock_Count(ModuleEnum mod, int value)
        {
            // In IsMFMC_DW mode the selected-module guard is skipped. Any ALL report is shown,
            // whatever is selected, and per-module reports are ignored.
            if (FiberLaser.IsMFMC_DW())
            {
                if (mod == ModuleEnum.ALL)
                {
                    UpdateValue(myNumericUpDown_QBHT_Lock_Count,value);
                }
            }
            else
            {
                // Outside that mode, the report must come from the selected module and that module
                // must be ALL.
                if (mod != FiberLaser.selectedMod)
                {
                    return;
                }

                if (mod == ModuleEnum.ALL || mod == ModuleEnum.ALL)
                {

                    UpdateValue(myNumericUpDown_QBHT_Lock_Count, value);
                }
            }
                      
        }

        private void FiberLaser_CallBack_Fwd_Lock_Count(ModuleEnum mod, int value)
        {
            // In IsMFMC_DW mode only ALL reports pass. The value is written and then the row is
            // revealed at 38 with a gap of 9 if it is still collapsed.
            if (FiberLaser.IsMFMC_DW())
            {
                if (mod == ModuleEnum.ALL)
                {

                    UpdateValue(myNumericUpDown_Fwd_Lock_Count, value);

                    Dispatcher.Invoke(() => {

                        if (row_Ref_Fwd_Lock_Count.Height.Value == 0)
                        {
                            row_Ref_Fwd_Lock_Count.Height = new GridLength(38);
                            row_Gap_Fwd_Lock_Count.Height = new GridLength(9);
                        }
                    });
                }
            }
            else
            {
                // Outside IsMFMC_DW mode any selected module passes, not only ALL, so this field
                // can show per-module values where the QBHT count cannot.
                if (mod != FiberLaser.selectedMod)
                    return;

                UpdateValue(myNumericUpDown_Fwd_Lock_Count, value);

                Dispatcher.Invoke(() => {

                    if (row_Ref_Fwd_Lock_Count.Height.Value == 0)
                    {
                        row_Ref_Fwd_Lock_Count.Height = new GridLength(38);
                        row_Gap_Fwd_Lock_Count.Height = new GridLength(9);
                    }
                });
            }
        }

        private void FiberLaser_CallBack_Bwd_Lock_Count(DradaVan.ModuleEnum mod, int value)
        {

            if (mod != FiberLaser.selectedMod)
            {
                return;
            }

            // Only ALL passes, and the backward lock row is revealed on the first accepted report.
            if (mod == ModuleEnum.ALL || mod == ModuleEnum.ALL)
            {

                UpdateValue(myNumericUpDown_Bwd_Lock_Count, value);

                Dispatcher.Invoke(() => {

                    if (row_Ref_Bwd_Lock_Count.Height.Value == 0)
                    {
                        row_Ref_Bwd_Lock_Count.Height = new GridLength(38);
                        row_Gap_Bwd_Lock_Count.Height = new GridLength(9);
                    }
                });
            }

        }
        private void FiberLaser_CallBack_QBHT_Lock_Cycle(ModuleEnum mod, int value)
        {
            // Same routing as the QBHT lock count: ALL regardless of selection in IsMFMC_DW mode,
            // otherwise selected and ALL.
            if (FiberLaser.IsMFMC_DW())
            {
                if (mod == ModuleEnum.ALL)
                {
                    UpdateValue(myNumericUpDown_QBHT_Lock_Cycle,value);
                }
            }
            else
            {
                if (mod != FiberLaser.selectedMod)
                {
                    return;
                }

                if (mod == ModuleEnum.ALL || mod == ModuleEnum.ALL)
                {
                    UpdateValue(myNumericUpDown_QBHT_Lock_Cycle, value);
                }
            }
                       
        }

        private void FiberLaser_CallBack_Bwd_Lock_Cycle(DradaVan.ModuleEnum mod, int value)
        {
            if (mod != FiberLaser.selectedMod)
            {
                return;
            }

            // Only a selected ALL report reaches the backward lock cycle field.
            if (mod == ModuleEnum.ALL || mod == ModuleEnum.ALL)
            {
                UpdateValue(myNumericUpDown_Bwd_Lock_Cycle, value);
            }
        }
        private void FiberLaser_CallBack_Light_Leak_RefVolt(DradaVan.ModuleEnum mod, double value)
        {
            if (mod != FiberLaser.selectedMod)
            {
                return;
            }

            // The light-leak reference voltage is shown only for ALL.
            if (mod == ModuleEnum.ALL)
            {
                UpdateValue(myNumericUpDown_Light_Leak_RefVolt, value);
            }
        }

        private void FiberLaser_CallBack_Light_Leak_Time(ModuleEnum mod, double value)
        {

            if (mod != FiberLaser.selectedMod)
            {
                return;
            }

            // Light-leak time is checked and displayed by hand here rather than through
            // UpdateValue.
            if (mod != ModuleEnum.ALL)
            {
                return;
            }

            Dispatcher.Invoke(() => {

                // While the field is enabled, incoming values are ignored, so a value being typed
                // is not overwritten.
                if (myNumericUpDown_Light_Leak_Time.Enable == true)
                {
                    return;
                }

                // Values outside 1 to 1000 are not written; for example 0 or 1500 shows
                // lb_Light_Leak_Time and keeps the old value.
                if (value < 1 || value > 1000)
                {
                    if (lb_Light_Leak_Time.Visibility != Visibility.Visible)
                    {
                        lb_Light_Leak_Time.Visibility = Visibility.Visible;
                    }                  

                    return;
                }

                // The value is set only when it differs from ShowValue, which avoids redundant
                // writes.
                if (myNumericUpDown_Light_Leak_Time.ShowValue != value)
                {
                    myNumericUpDown_Light_Leak_Time.Value = value;
                }

                // A value in range hides the label again, so the label stays visible only while
                // the last report was out of range.
                if (lb_Light_Leak_Time.Visibility != Visibility.Hidden)
                {
                    lb_Light_Leak_Time.Visibility = Visibility.Hidden;
                }
            });            
        }

        private void FiberLaser_CallBack_Light_Leak_Alarm_Enable(DradaVan.ModuleEnum mod, bool? value)
        {
            
            if (mod != FiberLaser.selectedMod)
            {
                return;
            }

            if (mod != ModuleEnum.ALL)
            {
                return;
            }

            Dispatcher.Invoke(() => {

                // As with the time field, an enabled combo box is not overwritten by an incoming
                // report.
                if (combo_Light_Leak_Enable.IsEnabled == true)
                {
                    return;                    
                }

                // A null report clears the selection and shows "NaN" as text, so an unknown state
                // is distinct from on or off.
                if (value == null)
                {
                    combo_Light_Leak_Enable.SelectedIndex = -1;

                    combo_Light_Leak_Enable.Text = "NaN";

                    return;
                }

                // true selects index 1 and false selects index 0, so the combo items are expected
                // in off/on order.
                if (value == true)
                {
                    combo_Light_Leak_Enable.SelectedIndex = 1;
                }
                else
                {
                    combo_Light_Leak_Enable.SelectedIndex = 0;
                }
            });

            
        }

        private void FiberLaser_CallBack_K_value(DradaVan.ModuleEnum mod, double value)
        {
            if (mod != FiberLaser.selectedMod)
            {
                return;
            }

            // K, like B below, is shown for ALL or an FPGA module.
            if (mod == ModuleEnum.ALL || FiberLaser.IsFPGA(mod))
            {
                UpdateValue(myNumericUpDown_K, value);
            }
        }

        private void FiberLaser_CallBack_B_value(DradaVan.ModuleEnum mod, double value)
        {
            if (mod != FiberLaser.selectedMod)
            {
                return;
            }

            if (mod == ModuleEnum.ALL || FiberLaser.IsFPGA(mod))
            {
                UpdateValue(myNumericUpDown_B, value);
            }

        }

        private void FiberLaser_CallBack_PowerA(DradaVan.ModuleEnum mod, float value)
        {
            if (mod != FiberLaser.selectedMod)
            {
                return;
            }

            // PowerA, B and C arrive as float and are shown only for ALL.
            if (mod == ModuleEnum.ALL)
            {
                UpdateValue(myNumericUpDown_PowerA, value);
            }
        }

        private void FiberLaser_CallBack_PowerB(DradaVan.ModuleEnum mod, float value)
        {
            if (mod != FiberLaser.selectedMod)
            {
                return;
            }

            if (mod == ModuleEnum.ALL)
            {
                UpdateValue(myNumericUpDown_PowerB, value);
            }
        }

        private void FiberLaser_CallBack_PowerC(DradaVan.ModuleEnum mod, float value)
        {
            if (mod != FiberLaser.selectedMod)
            {
                return;
            }

            if (mod == ModuleEnum.ALL)
            {
                UpdateValue(myNumericUpDown_PowerC, value);
            }
        }

        private void FiberLaser_CallBack_Pout_MO(ModuleEnum mod, int value)
        {
            if (mod != FiberLaser.selectedMod)
            {
                return;
            }

            // The MO output value is the reverse case: it is shown only for an individual module,
            // never for ALL.
            if (mod != ModuleEnum.ALL)
            {
                UpdateValue(myNumericUpDown_Pout_MO, value);
            }
        }

        private void FiberLaser_CallBack_Source_Open_Delay(ModuleEnum mod, int value)
        {
            if (mod != FiberLaser.selectedMod)
            {
                return;
            }

            if (mod != ModuleEnum.ALL)
            {
                // The reported value is also kept in openDelay before it is displayed; closeDelay
                // is handled the same way below.
                openDelay = value;

                UpdateValue(myNumericUpDown_Source_OpenDelay, value);
            }
        }
        private void FiberLaser_CallBack_Source_Close_Delay(ModuleEnum mod, int value)
        {

            if (mod != FiberLaser.selectedMod)
            {
                return;
            }

            if (mod != ModuleEnum.ALL)
            {
                closeDelay = value;

                UpdateValue(myNumericUpDown_Source_CloseDelay, value);
            }
        }

        private void FiberLaser_CallBack_PD_Gain(ModuleEnum mod,int pumpNum,double value)
        {
            if (mod != FiberLaser.selectedMod)
            {
                return;
            }

            // Individual modules use the combo_PD_No and myNumericUpDown_PD_Gain pair, while ALL
            // uses the _MB pair.
            if (mod != ModuleEnum.ALL)
            {
                Dispatcher.Invoke(() => {

                    // pumpNum is 1-based and the combo index is 0-based. For example, index 0
                    // accepts pumpNum 1, and a report for pump 2 is dropped while pump 1 is
                    // selected.
                    if (combo_PD_No.SelectedIndex + 1 != pumpNum)
                    {
                        return;
                    }

                    UpdateValue(myNumericUpDown_PD_Gain, value);

                });
            }
            else
            {
                Dispatcher.Invoke(() => {

                    if (combo_PD_No_MB.SelectedIndex + 1 != pumpNum)
                    {
                        return;
                    }

                    UpdateValue(myNumericUpDown_PD_Gain_MB, value);

                });
            }
        }

        private void FiberLaser_CallBack_Air_Target_Temp(DradaVan.ModuleEnum mod, int value)
        {
            if (mod != FiberLaser.selectedMod)
            {
                return;
            }

            // Air target temperature and humidity, the dew point threshold and both chiller
            // targets are shown only for ALL.
            if (mod == ModuleEnum.ALL)
            {
                UpdateValue(myNumericUpDown_Air_Temp, value);
            }

        }

        private void FiberLaser_CallBack_Air_Target_Humi(DradaVan.ModuleEnum mod, int value)
        {

            if (mod != FiberLaser.selectedMod)
            {
                return;
            }

            if (mod == ModuleEnum.ALL)
            {
               UpdateValue(myNumericUpDown_Air_Humi, value);
            }
        }

        private void FiberLaser_CallBack_Dehumidifier_Thr_DewTemp(DradaVan.ModuleEnum mod, double value)
        {
            if (mod != FiberLaser.selectedMod)
            {
                return;
            }

            if (mod == ModuleEnum.ALL)
            {
                UpdateValue(myNumericUpDown_Dehumidifier_Run_DewTemp, value);
            }
        }

        private void FiberLaser_CallBack_Chiller_Target_Low_Temp(DradaVan.ModuleEnum mod, double value)
        {

            if (mod != FiberLaser.selectedMod)
            {
                return;
            }

            if (mod == ModuleEnum.ALL)
            {
                UpdateValue(myNumericUpDown_Chiller_Target_Low_Temp, value);
            }

        }

        private void FiberLaser_CallBack_Chiller_Target_High_Temp(DradaVan.ModuleEnum mod, double value)
        {
            if (mod != FiberLaser.selectedMod)
            {
                return;
            }

            if (mod == ModuleEnum.ALL)
            {
                UpdateValue(myNumericUpDown_Chiller_Target_High_Temp, value);
            }
        }


        private void FiberLaser_CallBack_FPGA_Pwd_PD_Volt(DradaVan.ModuleEnum mod, double value)
        {

            if (mod != FiberLaser.selectedMod)
            {
                return;
            }

            // Only FPGA modules pass. The row is revealed at 36 with a gap of 2 before the value
            // is written.
            if (FiberLaser.IsFPGA(mod))
            {

                Dispatcher.Invoke(() => {

                    if (row_Ref_FPGA_Pwd_PD_Volt.Height.Value == 0)
                    {
                        row_Ref_FPGA_Pwd_PD_Volt.Height = new GridLength(36);
                        row_Gap_FPGA_Pwd_PD_Volt.Height = new GridLength(2);
                    }
                });

                UpdateValue(myNumericUpDown_FPGA_Pwd_PD_Volt, value);
            }
        }

        private void FiberLaser_CallBack_Power_Calibration_Coefficient(DradaVan.ModuleEnum mod, int value)
        {
            if (mod != FiberLaser.selectedMod)
            {
                return;
            }

            // Only non-ALL modules pass. The coefficient row is revealed before its value is
            // written, using the same 36/2 heights.
            if(mod != ModuleEnum.ALL)
            {
                Dispatcher.Invoke(() => {

                    if (row_Power_Calibration_Coefficient.Height.Value == 0)
                    {
                        row_Power_Calibration_Coefficient.Height = new GridLength(36);
                        row_Gap_Power_Calibration_Coefficient.Height = new GridLength(2);
                    }
                });

                UpdateValue(myNumericUpDown_Power_Calibration_Coefficient, value);
            }
        }

    }
}
