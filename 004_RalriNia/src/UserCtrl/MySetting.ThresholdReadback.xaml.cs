/*
 * Applies threshold and alarm-setting readbacks from FiberLaser to the MySetting panel. Each
 * callback receives a module and a value and drops it unless the module is FiberLaser.selectedMod,
 * with a few MFMC_DW MainCtrlBoard exceptions. Surviving values go into a combo box or a
 * MyNumericUpDown, and a grid row whose height is 0 is opened to a fixed height by the first
 * readback that applies to it, so which rows appear depends on module type and version checks made
 * here. Combo writes run inside Dispatcher.Invoke on the UI thread and are skipped while the combo
 * is enabled, and a null bool is shown as "NaN" with no selection. Numeric values are handed to
 * UpdateValue, and the alarm-switch callbacks share FiberLaser_CallBack_Alarm_Switch_Combo, which
 * repeats the selected-module test itself.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using RalriNia.UserCtrl;

namespace RalriNia.UserCtrl {
    /// <summary>
    /// MySetting.xaml 的互動邏輯
    /// </summary>
    public partial class MySetting : UserControl {
        /// <summary>
        /// 主功率(Power_Calibration_Range)
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="value"></param>
        private void FiberLaser_CallBack_Power_Calibration_Range(DradaVan.DradaVan.ModuleEnum mod, int value) {
            // A readback for any module other than the selected one is dropped first, and ALL is
            // dropped next, so only a selected individual module reaches the FPGA check.
            if (mod != FiberLaser.selectedMod) {
                return;
            }

            if (mod == DradaVan.DradaVan.ModuleEnum.ALL) {
                return;
            }

            // Only FPGA modules reach this row. Dispatcher.Invoke runs the block synchronously on
            // the UI thread, so the heights and combo are updated before the callback returns.
            if (FiberLaser.IsFPGA(mod)) {
                this.Dispatcher.Invoke(() => {
                    // A height of 0 means the row is still hidden; the first applicable readback
                    // opens it to 36 with a 2-high gap row, and later readbacks leave the heights
                    // alone.
                    if (row_Power_Calibration_Range.Height.Value == 0) {
                        row_Power_Calibration_Range.Height = new GridLength(36);
                        row_Gap_Power_Calibration_Range.Height = new GridLength(2);
                    }

                    // An enabled combo keeps its selection, so a readback never replaces a choice
                    // the user can edit; this return only leaves the lambda, after the row has
                    // already been opened.
                    if (combo_Power_Calibration_Range.IsEnabled) {
                        return;
                    }

                    // Only 5 and 10 map to items, at indexes 0 and 1; any other value, for example
                    // 7, clears the selection and shows the text NaN.
                    if (value == 5) {
                        combo_Power_Calibration_Range.SelectedIndex = 0;
                    } else if (value == 10) {
                        combo_Power_Calibration_Range.SelectedIndex = 1;
                    } else {
                        combo_Power_Calibration_Range.SelectedIndex = -1;
                        combo_Power_Calibration_Range.Text = "NaN";
                    }
                });

            }
        }

        /// <summary>
        /// 主功率(Power_Calibration_Enable)
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="value"></param>
        private void FiberLaser_CallBack_Power_Calibration_Enable(DradaVan.DradaVan.ModuleEnum mod, bool? value) {
            // Same filter as the range callback: the selected module only, and never ALL.
            if (mod != FiberLaser.selectedMod) {
                return;
            }

            if (mod == DradaVan.DradaVan.ModuleEnum.ALL) {
                return;
            }

            if (FiberLaser.IsFPGA(mod)) {
                this.Dispatcher.Invoke(() => {
                    if (row_Power_Calibration_Enable.Height.Value == 0) {
                        row_Power_Calibration_Enable.Height = new GridLength(36);
                        row_Gap_Power_Calibration_Enable.Height = new GridLength(2);
                    }

                    if (combo_Power_Calibration_Enable.IsEnabled)
                        return;

                    // Null clears the selection and shows NaN; true selects index 1 and false
                    // index 0, the same mapping FiberLaser_CallBack_Alarm_Switch_Combo uses.
                    if (!value.HasValue) {
                        combo_Power_Calibration_Enable.SelectedIndex = -1;
                        combo_Power_Calibration_Enable.Text = "NaN";
                    } else {
                        if (value == true) {
                            combo_Power_Calibration_Enable.SelectedIndex = 1;
                        } else {
                            combo_Power_Calibration_Enable.SelectedIndex = 0;
                        }
                    }
                });


            }
        }

        /// <summary>
        /// Opens the maintenance-interval row only for a High_Power_高功率 group reading from
        /// MainCtrlBoard or a Mid_Power_中功率 group reading from ALL, but passes the value to
        /// UpdateValue for any selected module.
        /// </summary>
        private void FiberLaser_CallBack_Regular_Maintenance_Interval(DradaVan.DradaVan.ModuleEnum mod, int value) {
            if (mod != FiberLaser.selectedMod) {
                return;
            }

            // && binds tighter than ||, so this reads as (high power and MainCtrlBoard) or (mid
            // power and ALL).
            if (FiberLaser.myGroup == DradaVan.DradaVan.GroupEnum.High_Power_高功率 && mod == DradaVan.DradaVan.ModuleEnum.MainCtrlBoard ||
                FiberLaser.myGroup == DradaVan.DradaVan.GroupEnum.Mid_Power_中功率 && mod == DradaVan.DradaVan.ModuleEnum.ALL) {

                this.Dispatcher.Invoke(() => {
                    if (row_Regular_Maintenance_Interval.Height.Value == 0) {
                        row_Regular_Maintenance_Interval.Height = new GridLength(36);
                        row_Gap_Regular_Maintenance_Interval.Height = new GridLength(2);
                    }
                });

            }

            // Runs outside the group test, so the control receives the value even when its row
            // stays at height 0.
            UpdateValue(myNumericUpDown_Regular_Maintenance_Interval, value);
        }

        private void FiberLaser_CallBack_Pump_Idle_Current(DradaVan.DradaVan.ModuleEnum mod, int num, double value) {
            if (mod != FiberLaser.selectedMod) {
                return;
            }

            // Only FPGA modules are handled; ALL and non-FPGA modules change nothing here.
            if (FiberLaser.IsFPGA(mod)) {
                this.Dispatcher.Invoke(() => {
                    if (row_Ref_Pump_Idle_Current.Height.Value == 0) {
                        row_Ref_Pump_Idle_Current.Height = new GridLength(36);
                        row_Gap_Pump_Idle_Current.Height = new GridLength(2);
                    }

                    // An enabled brand combo is left as it is. num is used as a 1-based brand
                    // number: num 2 selects index 1, and with 3 items num 4 is ignored because it
                    // exceeds the item count.
                    if (combo_Pump_Brand.IsEnabled)
                        return;
                    if (num > combo_Pump_Brand.Items.Count) {
                        return;
                    }

                    if (combo_Pump_Brand.SelectedIndex != num - 1) {
                        combo_Pump_Brand.SelectedIndex = num - 1;
                    }
                });

                // Sits after the Invoke block, so the idle current is passed on even when the
                // lambda returned early because the brand combo was enabled or num was too large.
                UpdateValue(this.myNumericUpDown_Pump_Idle_Current, value);
            }
        }

        /// <summary>
        /// Shared by the four FPGA_S callbacks below: it filters on the selected module and
        /// IsFPGA_S, opens all four FPGA_S rows, then hands the value to the control it was given.
        /// </summary>
        private void Show_FPGA_S(DradaVan.DradaVan.ModuleEnum mod, MyNumericUpDown numer, double value) {
            if (mod != FiberLaser.selectedMod) {
                return;
            }

            if (FiberLaser.IsFPGA_S(mod)) {
                this.Dispatcher.Invoke(() => {
                    // Only the External_Control_Power_Correction row height is tested, so the four
                    // rows open together the first time any of the four readbacks arrives.
                    if (row_External_Control_Power_Correction.Height.Value == 0) {
                        row_External_Control_Power_Correction.Height = new GridLength(36);
                        row_Gap_External_Control_Power_Correction.Height = new GridLength(2);

                        row_Current_Beforehand_1.Height = new GridLength(36);
                        row_Gap_Current_Beforehand_1.Height = new GridLength(2);

                        row_Current_Beforehand_2.Height = new GridLength(36);
                        row_Gap_Current_Beforehand_2.Height = new GridLength(2);

                        row_Current_Beforehand_TIM.Height = new GridLength(36);
                        row_Gap_Current_Beforehand_TIM.Height = new GridLength(2);
                    }
                });
                // Runs for every FPGA_S readback, whether or not the rows were just opened.
                UpdateValue(numer, value);

            }
        }

        private void FiberLaser_CallBack_FPGA_S_External_Control_Power_Correction(DradaVan.DradaVan.ModuleEnum mod, double value) {
            Show_FPGA_S(mod, this.myNumericUpDown_External_Control_Power_Correction, value);
        }

        private void FiberLaser_CallBack_FPGA_S_Current_Beforehand_1(DradaVan.DradaVan.ModuleEnum mod, double value) {
            Show_FPGA_S(mod, this.myNumericUpDown_Current_Beforehand_1, value);
        }

        private void FiberLaser_CallBack_FPGA_S_Current_Beforehand_2(DradaVan.DradaVan.ModuleEnum mod, double value) {
            Show_FPGA_S(mod, this.myNumericUpDown_Current_Beforehand_2, value);
        }

        private void FiberLaser_CallBack_FPGA_S_Current_Beforehand_TIM(DradaVan.DradaVan.ModuleEnum mod, double value) {
            Show_FPGA_S(mod, this.myNumericUpDown_Current_Beforehand_TIM, value);
        }

        /// <summary>
        /// No module-type check here: any selected module, ALL included, updates the
        /// low-temperature threshold.
        /// </summary>
        private void FiberLaser_CallBack_Thr_LowTemp(DradaVan.DradaVan.ModuleEnum mod, double value) {
            if (mod != FiberLaser.selectedMod) {
                return;
            }

            UpdateValue(myNumericUpDown_LowTemp, value);

            // The value is handed over before the rows open, and opening the threshold row also
            // opens the low-temperature switch row with its gap.
            this.Dispatcher.Invoke(() => {
                if (row_Thr_LowTemp.Height.Value == 0) {
                    row_Thr_LowTemp.Height = new GridLength(36);
                    row_Gap_LowTemp.Height = new GridLength(2);

                    row_Thr_Switch_LowTemp.Height = new GridLength(36);
                    row_Gap_Switch_LowTemp.Height = new GridLength(2);
                }
            });
        }

        /// <summary>
        /// Chiller thresholds are taken only from ALL, and only while ALL is the selected module.
        /// </summary>
        private void FiberLaser_CallBack_Chiller_Thr_Temp(DradaVan.DradaVan.ModuleEnum mod, double value) {
            if (mod != FiberLaser.selectedMod) {
                return;
            }

            if (mod != DradaVan.DradaVan.ModuleEnum.ALL) {
                return;
            }

            UpdateValue(myNumericUpDown_Chiller_Thr_Temp, value);
        }

        private void FiberLaser_CallBack_Chiller_Thr_Flow(DradaVan.DradaVan.ModuleEnum mod, double value) {
            if (mod != FiberLaser.selectedMod) {
                return;
            }

            if (mod != DradaVan.DradaVan.ModuleEnum.ALL) {
                return;
            }

            UpdateValue(myNumericUpDown_Chiller_Thr_Flow, value);
        }

        /// <summary>
        /// The back-light delay is applied only for ALL while ALL is selected.
        /// </summary>
        private void FiberLaser_CallBack_BackLight_Alarm_Delay(DradaVan.DradaVan.ModuleEnum mod, int value) {
            if (mod != FiberLaser.selectedMod) {
                return;
            }

            if (mod != DradaVan.DradaVan.ModuleEnum.ALL) {
                return;
            }

            this.Dispatcher.Invoke(() => {
                // The numeric control's Enable flag plays the role IsEnabled plays for combos: an
                // enabled control keeps its current value.
                if (myNumericUpDown_Back_Delay.Enable)
                    return;

                // The accepted range depends on the product: when IsMFMC_10K_MFSC is true and
                // MB_Version_Enable(ALL, 9, 9.99) is true it is 100 to 1000, otherwise 1 to 10.
                if (FiberLaser.IsMFMC_10K_MFSC() && FiberLaser.MB_Version_Enable(DradaVan.DradaVan.ModuleEnum.ALL, 9, 9.99)) {
                    // An out-of-range value, for example 50 in this branch, only makes
                    // lb_Back_Delay visible and leaves the control at its last value.
                    if (value < 100 || value > 1000) {

                        if (lb_Back_Delay.Visibility != Visibility.Visible) {
                            lb_Back_Delay.Visibility = Visibility.Visible;
                        }

                        return;
                    }

                    // Value is written only when ShowValue differs, and the warning label is
                    // hidden again once an in-range value arrives.
                    if (myNumericUpDown_Back_Delay.ShowValue != value) {
                        myNumericUpDown_Back_Delay.Value = value;
                    }

                    if (lb_Back_Delay.Visibility != Visibility.Hidden) {
                        lb_Back_Delay.Visibility = Visibility.Hidden;
                    }
                } else {

                    // Example: 5 is written and hides the label, while 12 leaves the control
                    // unchanged and shows lb_Back_Delay.
                    if (value < 1 || value > 10) {

                        if (lb_Back_Delay.Visibility != Visibility.Visible) {
                            lb_Back_Delay.Visibility = Visibility.Visible;
                        }

                        return;
                    }

                    if (myNumericUpDown_Back_Delay.ShowValue != value) {
                        myNumericUpDown_Back_Delay.Value = value;
                    }

                    if (lb_Back_Delay.Visibility != Visibility.Hidden) {
                        lb_Back_Delay.Visibility = Visibility.Hidden;
                    }
                }



            });
        }

        /// <summary>
        /// ALL writes combo_Back_Enable and an FPGA module writes combo_FPGA_Back_Enable; any other
        /// selected module changes nothing.
        /// </summary>
        private void FiberLaser_CallBack_BackLight_Alarm_Enable(DradaVan.DradaVan.ModuleEnum mod, bool? value) {
            if (mod != FiberLaser.selectedMod) {
                return;
            }

            if (mod == DradaVan.DradaVan.ModuleEnum.ALL) {
                this.Dispatcher.Invoke(() => {
                    if (combo_Back_Enable.IsEnabled)
                        return;

                    if (!value.HasValue) {
                        combo_Back_Enable.SelectedIndex = -1;
                        combo_Back_Enable.Text = "NaN";
                    } else {
                        // This combo uses the opposite mapping to
                        // FiberLaser_CallBack_Alarm_Switch_Combo: true selects index 0 and false
                        // index 1.
                        if (value == true) {
                            combo_Back_Enable.SelectedIndex = 0;
                        } else {
                            combo_Back_Enable.SelectedIndex = 1;
                        }
                    }
                });
            } else {
                if (FiberLaser.IsFPGA(mod)) {
                    this.Dispatcher.Invoke(() => {
                        if (combo_FPGA_Back_Enable.IsEnabled)
                            return;

                        if (!value.HasValue) {
                            combo_FPGA_Back_Enable.SelectedIndex = -1;
                            combo_FPGA_Back_Enable.Text = "NaN";
                        } else {
                            if (value == true) {
                                // Same reversed mapping as combo_Back_Enable: true is index 0,
                                // false index 1.
                                combo_FPGA_Back_Enable.SelectedIndex = 0;
                            } else {
                                combo_FPGA_Back_Enable.SelectedIndex = 1;
                            }
                        }

                    });
                }
            }
        }

        /// <summary>
        /// MFMC_DW products skip this readback; the others go through the shared combo helper,
        /// which applies the selected-module test.
        /// </summary>
        private void FiberLaser_CallBack_QBHT_Alarm_Enable(DradaVan.DradaVan.ModuleEnum mod, bool? value) {
            if (FiberLaser.IsMFMC_DW())
                return;
            FiberLaser_CallBack_Alarm_Switch_Combo(combo_QBHT_Enable, mod, value);
        }

        private void FiberLaser_CallBack_Electric_Enable_Switch(DradaVan.DradaVan.ModuleEnum mod, int value) {
            // Nothing happens while FiberLaser is null; no other callback here makes this test.
            if (FiberLaser != null) {



                // MFMC_DW MainCtrlBoard readbacks are applied without the selected-module check;
                // every other case falls to the else branch, which requires mod to be selected.
                // The combo states come from FiberLaser.dic_Module[mod], not from the callback
                // arguments.
                if (FiberLaser.IsMFMC_DW() && mod == DradaVan.DradaVan.ModuleEnum.MainCtrlBoard) {

                    // Rows opened here are 38 high with a 3-high gap, or an 8-high gap for
                    // non-FPGA modules.
                    GridLength height_Thr_Row = new GridLength(38);
                    GridLength height_Thr_Gap = new GridLength(3);

                    if (!FiberLaser.IsFPGA(mod)) {
                        height_Thr_Gap = new GridLength(8);
                    }

                    FiberLaser_CallBack_Alarm_Switch_Combo(combo_QBH_Install_Enable, mod, FiberLaser.dic_Module[mod].electric_Enable_Switch_QBH_Install);
                    this.Dispatcher.Invoke(() => {
                        // The height is compared with 38 rather than 0, so a row at any other
                        // height, 36 included, is set to 38 and its gap row is reset as well.
                        if (row_Thr_QBH_Install_Enable.Height != height_Thr_Row) {
                            row_Thr_QBH_Install_Enable.Height = height_Thr_Row;
                            row_Gap_QBH_Install_Enable.Height = height_Thr_Gap;
                        }
                    });

                    // Only non-FPGA modules go on to the version check that decides whether the
                    // four Switch2 combos are filled.
                    if (!FiberLaser.IsFPGA(mod)) {
                        bool verCut = false;
                        // verCut is true when dic_Version[mod][2] is present and either
                        // dic_VersionStr[mod][2] is also present or the number lies in 6.1–6.99 or
                        // 7.03–7.99; for example 6.5 and 7.5 qualify, 7.02 and 8.0 do not.
                        if (FiberLaser.dic_Version[mod] != null) {
                            //設定功能變更的版號作介面顯示判斷 START
                            if (FiberLaser.dic_Version[mod][2] != null) {
                                double myVer = FiberLaser.dic_Version[mod][2].Value;
                                if (FiberLaser.dic_VersionStr[mod][2] != null) {
                                    verCut = true;
                                } else {
                                    if (myVer >= 6.1 && myVer <= 6.99) {
                                        verCut = true;
                                    } else if (myVer >= 7.03 && myVer <= 7.99) {
                                        verCut = true;
                                    }
                                }
                            }
                        }
                        if (verCut) {
                            FiberLaser_CallBack_Alarm_Switch_Combo(combo_Switch2_Lock, mod, FiberLaser.dic_Module[mod].electric_Enable_Switch_Lock);
                            FiberLaser_CallBack_Alarm_Switch_Combo(combo_Switch2_OWBT, mod, FiberLaser.dic_Module[mod].electric_Enable_Switch_OWBT);
                            FiberLaser_CallBack_Alarm_Switch_Combo(combo_Switch2_EWBT, mod, FiberLaser.dic_Module[mod].electric_Enable_Switch_EWBT);
                            FiberLaser_CallBack_Alarm_Switch_Combo(combo_Switch2_WaterFlow, mod, FiberLaser.dic_Module[mod].electric_Enable_Switch_WaterFlow);
                        }
                    }
                } else {
                    // Outside the MFMC_DW MainCtrlBoard case only the selected module is handled,
                    // and ALL changes nothing.
                    if (mod != FiberLaser.selectedMod)
                        return;

                    GridLength height_Thr_Row = new GridLength(38);
                    GridLength height_Thr_Gap = new GridLength(3);

                    if (!FiberLaser.IsFPGA(mod)) {
                        height_Thr_Gap = new GridLength(8);
                    }

                    if (mod == DradaVan.DradaVan.ModuleEnum.ALL) {
                    } else if (mod == DradaVan.DradaVan.ModuleEnum.MainCtrlBoard) {
                        FiberLaser_CallBack_Alarm_Switch_Combo(combo_QBH_Install_Enable, mod, FiberLaser.dic_Module[mod].electric_Enable_Switch_QBH_Install);
                        this.Dispatcher.Invoke(() => {
                            if (row_Thr_QBH_Install_Enable.Height != height_Thr_Row) {
                                row_Thr_QBH_Install_Enable.Height = height_Thr_Row;
                                row_Gap_QBH_Install_Enable.Height = height_Thr_Gap;
                            }
                        });

                        if (!FiberLaser.IsFPGA(mod)) {
                            bool verCut = false;
                            // Same verCut rule as in the MFMC_DW branch: the string entry alone is
                            // enough, otherwise the number must be in 6.1–6.99 or 7.03–7.99.
                            if (FiberLaser.dic_Version[mod] != null) {
                                //設定功能變更的版號作介面顯示判斷 START
                                if (FiberLaser.dic_Version[mod][2] != null) {
                                    double myVer = FiberLaser.dic_Version[mod][2].Value;
                                    if (FiberLaser.dic_VersionStr[mod][2] != null) {
                                        verCut = true;
                                    } else {
                                        if (myVer >= 6.1 && myVer <= 6.99) {
                                            verCut = true;
                                        } else if (myVer >= 7.03 && myVer <= 7.99) {
                                            verCut = true;
                                        }
                                    }
                                }
                            }
                            if (verCut) {
                                FiberLaser_CallBack_Alarm_Switch_Combo(combo_Switch2_Lock, mod, FiberLaser.dic_Module[mod].electric_Enable_Switch_Lock);
                                FiberLaser_CallBack_Alarm_Switch_Combo(combo_Switch2_OWBT, mod, FiberLaser.dic_Module[mod].electric_Enable_Switch_OWBT);
                                FiberLaser_CallBack_Alarm_Switch_Combo(combo_Switch2_EWBT, mod, FiberLaser.dic_Module[mod].electric_Enable_Switch_EWBT);
                                FiberLaser_CallBack_Alarm_Switch_Combo(combo_Switch2_WaterFlow, mod, FiberLaser.dic_Module[mod].electric_Enable_Switch_WaterFlow);
                            }

                            // The low-temperature switch combo is filled and its row opened only
                            // when G3_Version_Enable(mod, 7.07, 7.99) is true, on top of the
                            // non-FPGA test above.
                            if (FiberLaser.G3_Version_Enable(mod, 7.07, 7.99)) {
                                FiberLaser_CallBack_Alarm_Switch_Combo(combo_Switch_LowTemp, mod, FiberLaser.dic_Module[mod].electric_Enable_Switch_LowTemp);

                                this.Dispatcher.Invoke(() => {
                                    if (row_Thr_Switch_LowTemp.Height.Value == 0) {
                                        row_Thr_Switch_LowTemp.Height = new GridLength(36);
                                        row_Gap_Switch_LowTemp.Height = new GridLength(2);
                                    }
                                });
                            }
                        }//if (!FiberLaser.IsFPGA(mod))

                    }//if (mod == DradaVan.DradaVan.ModuleEnum.MainCtrlBoard)

                }//if (FiberLaser.IsMFMC_DW() && mod == DradaVan.DradaVan.ModuleEnum.MainCtrlBoard)
            }
        }

        /// <summary>
        /// Shared writer for bool? switch combos: true selects index 1, false index 0, and null
        /// clears the selection and shows NaN.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_Switch_Combo(ComboBox combo, DradaVan.DradaVan.ModuleEnum mod, bool? value) {
            this.Dispatcher.Invoke(() => {
                // The selected-module test runs here, on the UI thread; the one exception lets
                // MFMC_DW MainCtrlBoard values reach combo_QBHT_Enable and
                // combo_QBH_Install_Enable, matched by control Name, even while another module is
                // selected.
                if (mod == FiberLaser.selectedMod || FiberLaser.IsMFMC_DW() && mod == DradaVan.DradaVan.ModuleEnum.MainCtrlBoard && (combo.Name == combo_QBHT_Enable.Name || combo.Name == combo_QBH_Install_Enable.Name)) {

                    if (combo.IsEnabled)
                        return;
                    if (!value.HasValue) {
                        combo.SelectedIndex = -1;
                        combo.Text = "NaN";
                    } else {
                        if (value == true) {
                            combo.SelectedIndex = 1;
                        } else {
                            combo.SelectedIndex = 0;
                        }
                    }
                }
            });
        }

        /// <summary>
        /// 报警开关 (Read_Alarm_Switch 的回读)：各开关行显示该模块报警开关字里的对应位
        /// </summary>
        private void FiberLaser_CallBack_Alarm_Switch(DradaVan.DradaVan.ModuleEnum mod, int value) {
            // dic_Module is indexed for whichever module raised the readback, before any
            // selected-module test; each of the nine combos is then filtered by the helper and
            // skipped if enabled.
            var module = FiberLaser.dic_Module[mod];
            FiberLaser_CallBack_Alarm_Switch_Combo(combo_Switch_WBT, mod, module.alarm_Switch_WBT);
            FiberLaser_CallBack_Alarm_Switch_Combo(combo_Switch_Dew, mod, module.alarm_Switch_Dew);
            FiberLaser_CallBack_Alarm_Switch_Combo(combo_Switch_PumpT, mod, module.alarm_Switch_PumpT_Second);
            FiberLaser_CallBack_Alarm_Switch_Combo(combo_Switch_EWBT, mod, module.alarm_Switch_EWBT);
            FiberLaser_CallBack_Alarm_Switch_Combo(combo_Switch_WBT_MO, mod, module.alarm_Switch_WBT_First);
            FiberLaser_CallBack_Alarm_Switch_Combo(combo_Switch_WBT_PA, mod, module.alarm_Switch_WBT_Second);
            FiberLaser_CallBack_Alarm_Switch_Combo(combo_Switch_CouplerT, mod, module.alarm_Switch_CombinerT);
            FiberLaser_CallBack_Alarm_Switch_Combo(combo_Switch_CPST1, mod, module.alarm_Switch_CPST1);
            FiberLaser_CallBack_Alarm_Switch_Combo(combo_Switch_CPST2, mod, module.alarm_Switch_CPST2);
        }

        /// <summary>
        /// Skipped for MFMC_DW, where FiberLaser_CallBack_Electric_Enable_Switch fills this combo
        /// from MainCtrlBoard; otherwise only ALL, while selected, sets it.
        /// </summary>
        private void FiberLaser_CallBack_QBH_Install_Alarm_Enable(DradaVan.DradaVan.ModuleEnum mod, bool? value) {
            if (FiberLaser.IsMFMC_DW())
                return;

            if (mod != FiberLaser.selectedMod)
                return;

            if (mod != DradaVan.DradaVan.ModuleEnum.ALL)
                return;

            this.Dispatcher.Invoke(() => {
                if (combo_QBH_Install_Enable.IsEnabled)
                    return;

                if (!value.HasValue) {
                    combo_QBH_Install_Enable.SelectedIndex = -1;
                    combo_QBH_Install_Enable.Text = "NaN";
                } else {
                    // Same mapping as the shared helper: true is index 1, false index 0.
                    if (value == true) {
                        combo_QBH_Install_Enable.SelectedIndex = 1;
                    } else {
                        combo_QBH_Install_Enable.SelectedIndex = 0;
                    }
                }
            });
        }

        /// <summary>
        /// Pump temperature, pump current, OWBT and EWBT thresholds accept only individual modules;
        /// ALL is dropped after the selected-module test.
        /// </summary>
        private void FiberLaser_CallBack_PumpT_Alarm_Value(DradaVan.DradaVan.ModuleEnum mod, double obj) {
            if (mod != FiberLaser.selectedMod) {
                return;
            }

            if (mod == DradaVan.DradaVan.ModuleEnum.ALL) {
                return;
            }

            UpdateValue(myNumericUpDown_PumpT, obj);
        }

        private void FiberLaser_CallBack_PumpI_Thr(DradaVan.DradaVan.ModuleEnum mod, double value) {
            if (mod != FiberLaser.selectedMod) {
                return;
            }

            if (mod == DradaVan.DradaVan.ModuleEnum.ALL) {
                return;
            }

            UpdateValue(myNumericUpDown_PumpI, value);
        }

        /// <summary>
        /// No ALL filter: any selected module, ALL included, updates the WBT threshold.
        /// </summary>
        private void FiberLaser_CallBack_WBT_Alarm_Value(DradaVan.DradaVan.ModuleEnum mod, double obj) {
            if (mod != FiberLaser.selectedMod) {
                return;
            }

            UpdateValue(myNumericUpDown_WBT, obj);
        }

        private void FiberLaser_CallBack_OWBT_Thr(DradaVan.DradaVan.ModuleEnum mod, double value) {
            if (mod != FiberLaser.selectedMod) {
                return;
            }

            if (mod == DradaVan.DradaVan.ModuleEnum.ALL) {
                return;
            }

            UpdateValue(myNumericUpDown_OWBT, value);
        }

        /// <summary>
        /// Writes the same control as FiberLaser_CallBack_WBT_Alarm_Value, so for an individual
        /// module the control holds whichever of the two readbacks came last.
        /// </summary>
        private void FiberLaser_CallBack_EWBT_Thr(DradaVan.DradaVan.ModuleEnum mod, double value) {
            if (mod != FiberLaser.selectedMod) {
                return;
            }

            if (mod == DradaVan.DradaVan.ModuleEnum.ALL) {
                return;
            }

            // The electric water-plate threshold is the WBT row's (labelled 电水冷板温度).
            UpdateValue(myNumericUpDown_WBT, value);
        }

        /// <summary>
        /// For MFMC_DW only MainCtrlBoard readbacks are applied, whatever module is selected; other
        /// products accept ALL or MainCtrlBoard when it is the selected module.
        /// </summary>
        private void FiberLaser_CallBack_QBHT_Alarm_Value(DradaVan.DradaVan.ModuleEnum mod, double obj) {
            if (FiberLaser.IsMFMC_DW()) {
                if (mod == DradaVan.DradaVan.ModuleEnum.MainCtrlBoard) {
                    UpdateValue(myNumericUpDown_QBHT, obj);
                }
                return;
            }

            if (mod != FiberLaser.selectedMod) {
                return;
            }

            if (mod == DradaVan.DradaVan.ModuleEnum.ALL) {
                UpdateValue(myNumericUpDown_QBHT, obj);

            } else if (mod == DradaVan.DradaVan.ModuleEnum.MainCtrlBoard) {
                UpdateValue(myNumericUpDown_QBHT, obj);
            }
        }

        /// <summary>
        /// OMT and OMH thresholds accept any selected module, ALL included.
        /// </summary>
        private void FiberLaser_CallBack_OMT_Alarm_Value(DradaVan.DradaVan.ModuleEnum mod, double obj) {
            if (mod != FiberLaser.selectedMod) {
                return;
            }

            UpdateValue(myNumericUpDown_OMT, obj);

        }

        private void FiberLaser_CallBack_OMH_Alarm_Value(DradaVan.DradaVan.ModuleEnum mod, double obj) {
            if (mod != FiberLaser.selectedMod) {
                return;
            }

            UpdateValue(myNumericUpDown_OMH, obj);
        }

        private void FiberLaser_CallBack_WaterThr(DradaVan.DradaVan.ModuleEnum mod, double value) {
            if (mod != FiberLaser.selectedMod) {
                return;
            }

            // The water threshold comes from ALL or from an FPGA module; a selected module that is
            // neither is ignored.
            if (mod == DradaVan.DradaVan.ModuleEnum.ALL || FiberLaser.IsFPGA(mod)) {
                UpdateValue(myNumericUpDown_Water, value);
            }
        }

        private void FiberLaser_CallBack_WaterTemp_Thr(DradaVan.DradaVan.ModuleEnum mod, double value) {
            if (mod != FiberLaser.selectedMod) {
                return;
            }

            // For FPGA modules the water temperature is shown only when dic_MFSC_3000W[mod] is
            // HPN_WF80, and the return keeps every FPGA type from reaching the update below.
            if (FiberLaser.IsFPGA(mod)) {
                if (FiberLaser.dic_MFSC_3000W[mod] == DradaVan.DradaVan.MFSC_3000W_Type.HPN_WF80) {
                    UpdateValue(myNumericUpDown_WaterTemp, value);
                }

                return;
            }

            UpdateValue(myNumericUpDown_WaterTemp, value);
        }

        private void FiberLaser_CallBack_WaterTemp_Thr2(DradaVan.DradaVan.ModuleEnum mod, double value) {
            if (mod != FiberLaser.selectedMod) {
                return;
            }

            // The second water-temperature threshold is applied only for modules IsFPGA rejects.
            if (FiberLaser.IsFPGA(mod)) {
                return;
            }

            UpdateValue(myNumericUpDown_WaterTemp2, value);
        }

        /// <summary>
        /// Any selected module, ALL included, updates the coupler temperature control.
        /// </summary>
        private void FiberLaser_CallBack_CouplerT_Thr(DradaVan.DradaVan.ModuleEnum mod, double value) {
            if (mod != FiberLaser.selectedMod) {
                return;
            }

            UpdateValue(myNumericUpDown_CouplerT_3000W, value);
        }
    }
}
