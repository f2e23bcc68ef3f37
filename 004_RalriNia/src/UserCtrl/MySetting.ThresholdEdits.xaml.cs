// MySetting.ThresholdEdits: edit/apply of the threshold and reference rows whose edit buttons had no handler, after the
// pattern of their siblings (edit unlocks the value, apply writes it to the selected module, logs it and reads it back).
using System;
using System.Windows.Controls;
using static DradaVan.DradaVan;

namespace RalriNia.UserCtrl
{
    public partial class MySetting : UserControl
    {
        /// <summary>
        /// 数值行的应用：写入选中模块、记录日志并回读；取消只锁定编辑框
        /// </summary>
        private void Apply_NumericUpDown(bool isOK, MyNumericUpDown numeric, Label label, string unit, Action<ModuleEnum, double> write, Action<ModuleEnum> read)
        {
            // Set only once a write has been issued, so the read-back below runs just for a
            // confirmed apply that actually reached a module, and never after a cancel.
            bool isFinish = false;
            if (isOK)
            {
                // With no laser object or no selected module, a confirmed apply writes nothing and
                // logs nothing. It still falls through and locks the editor, so the typed value
                // stays visible but is not sent anywhere.
                if (FiberLaser != null && FiberLaser.selectedMod != null)
                {
                    // The write comes first. SaveRecord runs only after the write call returns, so
                    // if the write throws, no record is logged, the editor is not locked and no
                    // read-back is asked for.
                    write(FiberLaser.selectedMod.Value, numeric.Value);
                    // The record takes the row label, the edited control and the unit text. Rows
                    // for counts, gains and coefficients pass an empty unit.
                    SaveRecord(label, numeric, unit);
                    isFinish = true;
                }
            }
            // The editor is locked whatever the outcome: confirmed, cancelled or skipped because
            // no module was selected. The matching Edit callback must be used again before the
            // next change.
            numeric.Enable = false;
            // The read-back happens after locking. It asks the same module, whose value isFinish
            // proves was non-null when the write ran.
            if (isFinish)
            {
                read(FiberLaser.selectedMod.Value);
            }
        }

        /// <summary>
        /// 选择行的应用：未选择时继续编辑；编辑由 myEditButton_Switch_Edit_CallBack 打开
        /// </summary>
        private void Apply_ComboBox(object sender, bool isOK, ComboBox combo, Label label, Action<ModuleEnum, int> write, Action<ModuleEnum> read)
        {
            // Same flag rule as the numeric path: only a confirmed selection that was written to a
            // module leads to a read-back.
            bool isFinish = false;
            if (isOK)
            {
                // SelectedIndex is -1 when nothing is chosen. A confirmed apply then returns the
                // button to edit mode instead of writing, so nothing is logged.
                if (combo.SelectedIndex < 0)
                {
                    (sender as MyEditButton).Edit();
                    // Returning here skips the lock below, so the combo box stays enabled for the
                    // user to pick an entry.
                    return;
                }
                if (FiberLaser != null && FiberLaser.selectedMod != null)
                {
                    // The raw zero-based index is handed to the row's write delegate. Each caller
                    // turns it into a flag or a value.
                    write(FiberLaser.selectedMod.Value, combo.SelectedIndex);
                    SaveRecord(label, combo);
                    isFinish = true;
                }
            }
            // Reached on cancel, on a missing module, or after a successful write. In each case
            // the combo box is disabled until editing is opened again.
            combo.IsEnabled = false;
            if (isFinish)
            {
                read(FiberLaser.selectedMod.Value);
            }
        }

        /// <summary>
        /// Edit only unlocks the numeric control. Nothing is sent until the matching Apply callback
        /// runs with isOK true.
        /// </summary>
        private void myEditButton_PumpT_Edit_CallBack(object sender)
        {
            myNumericUpDown_PumpT.Enable = true;
        }
        /// <summary>
        /// Every numeric row's Apply callback follows this shape: pass its control, its label, the
        /// unit shown in the log record, and a write/read pair bound to the selected module.
        /// </summary>
        private void myEditButton_PumpT_Apply_CallBack(object sender, bool isOK)
        {
            // Method groups are passed straight through because their signatures already match
            // (module, double) for the write and (module) for the read.
            Apply_NumericUpDown(isOK, myNumericUpDown_PumpT, label_PumpT, "℃", FiberLaser.Write_PumpT_Thr, FiberLaser.Read_PumpT_Thr);
        }

        private void myEditButton_PumpI_Edit_CallBack(object sender)
        {
            myNumericUpDown_PumpI.Enable = true;
        }
        private void myEditButton_PumpI_Apply_CallBack(object sender, bool isOK)
        {
            Apply_NumericUpDown(isOK, myNumericUpDown_PumpI, label_PumpI, "A", FiberLaser.Write_3000B_PumpI_Thr, FiberLaser.Read_3000B_PumpI_Thr);
        }

        private void myEditButton_WBT_Edit_CallBack(object sender)
        {
            myNumericUpDown_WBT.Enable = true;
        }
        private void myEditButton_WBT_Apply_CallBack(object sender, bool isOK)
        {
            Apply_NumericUpDown(isOK, myNumericUpDown_WBT, label_WBT, "℃", FiberLaser.Write_WBT_Thr, FiberLaser.Read_WBT_Thr);
        }

        private void myEditButton_OWBT_Edit_CallBack(object sender)
        {
            myNumericUpDown_OWBT.Enable = true;
        }
        private void myEditButton_OWBT_Apply_CallBack(object sender, bool isOK)
        {
            Apply_NumericUpDown(isOK, myNumericUpDown_OWBT, label_OWBT, "℃", FiberLaser.Write_3000B_OWBT_Thr, FiberLaser.Read_3000B_OWBT_Thr);
        }

        private void myEditButton_QBHT_Edit_CallBack(object sender)
        {
            myNumericUpDown_QBHT.Enable = true;
        }
        private void myEditButton_QBHT_Apply_CallBack(object sender, bool isOK)
        {
            Apply_NumericUpDown(isOK, myNumericUpDown_QBHT, label_QBHT, "℃", FiberLaser.Write_QBHT_Thr, FiberLaser.Read_QBHT_Thr);
        }

        private void myEditButton_QBHT_Lock_Count_Edit_CallBack(object sender)
        {
            myNumericUpDown_QBHT_Lock_Count.Enable = true;
        }
        private void myEditButton_QBHT_Lock_Count_Apply_CallBack(object sender, bool isOK)
        {
            // The control holds a double but the count write takes an int. The cast truncates
            // toward zero, so an entered 3.7 is written as 3.
            Apply_NumericUpDown(isOK, myNumericUpDown_QBHT_Lock_Count, label_QBHT_Lock_Count, "", (mod, v) => FiberLaser.Write_QBHT_Lock_Count(mod, (int)v), FiberLaser.Read_Lock_Count);
        }

        private void myEditButton_QBHT_Lock_Cycle_Edit_CallBack(object sender)
        {
            myNumericUpDown_QBHT_Lock_Cycle.Enable = true;
        }
        private void myEditButton_QBHT_Lock_Cycle_Apply_CallBack(object sender, bool isOK)
        {
            // The cycle is logged in hours ("h"). As with the count, the value is truncated to an
            // int before writing: 12.9 becomes 12.
            Apply_NumericUpDown(isOK, myNumericUpDown_QBHT_Lock_Cycle, label_QBHT_Lock_Cycle, "h", (mod, v) => FiberLaser.Write_QBHT_Lock_Cycle(mod, (int)v), FiberLaser.Read_QBHT_Lock_Cycle);
        }

        private void myEditButton_OMT_Edit_CallBack(object sender)
        {
            myNumericUpDown_OMT.Enable = true;
        }
        private void myEditButton_OMT_Apply_CallBack(object sender, bool isOK)
        {
            Apply_NumericUpDown(isOK, myNumericUpDown_OMT, label_OMT, "℃", FiberLaser.Write_OMT_Thr, FiberLaser.Read_OMT_Thr);
        }

        private void myEditButton_OMH_Edit_CallBack(object sender)
        {
            myNumericUpDown_OMH.Enable = true;
        }
        private void myEditButton_OMH_Apply_CallBack(object sender, bool isOK)
        {
            Apply_NumericUpDown(isOK, myNumericUpDown_OMH, label_OMH, "%", FiberLaser.Write_OMH_Thr, FiberLaser.Read_OMH_Thr);
        }

        private void myEditButton_Water_Edit_CallBack(object sender)
        {
            myNumericUpDown_Water.Enable = true;
        }
        private void myEditButton_Water_Apply_CallBack(object sender, bool isOK)
        {
            Apply_NumericUpDown(isOK, myNumericUpDown_Water, label_Water, "L/min", FiberLaser.Write_3000B_WaterFlow_Thr, FiberLaser.Read_3000B_WaterFlow_Thr);
        }

        private void myEditButton_WaterTemp_Edit_CallBack(object sender)
        {
            myNumericUpDown_WaterTemp.Enable = true;
        }
        private void myEditButton_WaterTemp_Apply_CallBack(object sender, bool isOK)
        {
            Apply_NumericUpDown(isOK, myNumericUpDown_WaterTemp, label_WaterTemp, "℃", FiberLaser.Write_3000B_WaterTemp_Thr, FiberLaser.Read_3000B_WaterTemp_Thr);
        }

        private void myEditButton_WaterTemp2_Edit_CallBack(object sender)
        {
            myNumericUpDown_WaterTemp2.Enable = true;
        }
        private void myEditButton_WaterTemp2_Apply_CallBack(object sender, bool isOK)
        {
            Apply_NumericUpDown(isOK, myNumericUpDown_WaterTemp2, label_WaterTemp2, "℃", FiberLaser.Write_1000X_WaterTemp_Thr2, FiberLaser.Read_1000X_WaterTemp_Thr2);
        }

        private void myEditButton_CouplerT_3000W_Edit_CallBack(object sender)
        {
            myNumericUpDown_CouplerT_3000W.Enable = true;
        }
        private void myEditButton_CouplerT_3000W_Apply_CallBack(object sender, bool isOK)
        {
            // Write and read are both routed on the same test. MainCtrlBoard uses the MB register
            // calls, and every other module uses the 3000B calls, so the read-back always queries
            // the family just written.
            Apply_NumericUpDown(isOK, myNumericUpDown_CouplerT_3000W, label_CouplerT_3000W, "℃", (mod, v) => { if (mod == ModuleEnum.MainCtrlBoard) FiberLaser.Write_MB_CouplerT_Thr(mod, v); else FiberLaser.Write_3000B_CouplerT_Thr(mod, v); }, mod => { if (mod == ModuleEnum.MainCtrlBoard) FiberLaser.Read_MB_CouplerT_Thr(mod); else FiberLaser.Read_3000B_CouplerT_Thr(mod); });
        }

        private void myEditButton_CPST_3000W_Edit_CallBack(object sender)
        {
            myNumericUpDown_CPST_3000W.Enable = true;
        }
        private void myEditButton_CPST_3000W_Apply_CallBack(object sender, bool isOK)
        {
            // Same MainCtrlBoard/3000B split as the coupler row. The read lambda repeats the test
            // so the write and the read-back stay on one path.
            Apply_NumericUpDown(isOK, myNumericUpDown_CPST_3000W, label_CPST_3000W, "℃", (mod, v) => { if (mod == ModuleEnum.MainCtrlBoard) FiberLaser.Write_MB_CpsT_Thr(mod, v); else FiberLaser.Write_3000B_CpsT_Thr(mod, v); }, mod => { if (mod == ModuleEnum.MainCtrlBoard) FiberLaser.Read_MB_CpsT_Thr(mod); else FiberLaser.Read_3000B_CpsT_Thr(mod); });
        }

        private void myEditButton_BoxT_3000W_Edit_CallBack(object sender)
        {
            myNumericUpDown_BoxT_3000W.Enable = true;
        }
        private void myEditButton_BoxT_3000W_Apply_CallBack(object sender, bool isOK)
        {
            // One write call covers both alarm enable and threshold, judging by its name. Only the
            // numeric threshold from this control is passed here.
            Apply_NumericUpDown(isOK, myNumericUpDown_BoxT_3000W, label_BoxT_3000W, "℃", FiberLaser.Write_3000B_BoxT_Alarm_Enable_and_Thr, FiberLaser.Read_3000B_BoxT_Alarm_Enable_and_Thr);
        }

        private void myEditButton_BoxH_3000W_Edit_CallBack(object sender)
        {
            myNumericUpDown_BoxH_3000W.Enable = true;
        }
        private void myEditButton_BoxH_3000W_Apply_CallBack(object sender, bool isOK)
        {
            Apply_NumericUpDown(isOK, myNumericUpDown_BoxH_3000W, label_BoxH_3000W, "%", FiberLaser.Write_3000B_BoxH_Alarm_Enable_and_Thr, FiberLaser.Read_3000B_BoxH_Alarm_Enable_and_Thr);
        }

        private void myEditButton_Chiller_Thr_Flow_Edit_CallBack(object sender)
        {
            myNumericUpDown_Chiller_Thr_Flow.Enable = true;
        }
        private void myEditButton_Chiller_Thr_Flow_Apply_CallBack(object sender, bool isOK)
        {
            Apply_NumericUpDown(isOK, myNumericUpDown_Chiller_Thr_Flow, label_Chiller_Thr_Flow, "L/min", FiberLaser.Write_Chiller_Thr_Flow, FiberLaser.Read_Chiller_Thr_Flow);
        }

        private void myEditButton_Chiller_Thr_Temp_Edit_CallBack(object sender)
        {
            myNumericUpDown_Chiller_Thr_Temp.Enable = true;
        }
        private void myEditButton_Chiller_Thr_Temp_Apply_CallBack(object sender, bool isOK)
        {
            Apply_NumericUpDown(isOK, myNumericUpDown_Chiller_Thr_Temp, label_Chiller_Thr_Temp, "℃", FiberLaser.Write_Chiller_Thr_Temp, FiberLaser.Read_Chiller_Thr_Temp);
        }

        private void myEditButton_LowTemp_Edit_CallBack(object sender)
        {
            myNumericUpDown_LowTemp.Enable = true;
        }
        private void myEditButton_LowTemp_Apply_CallBack(object sender, bool isOK)
        {
            // The write picks one of three paths: MainCtrlBoard goes to MB, modules for which
            // IsFPGA returns true go to FPGA, and all others go to G3. The read-back is one call
            // for every module type.
            Apply_NumericUpDown(isOK, myNumericUpDown_LowTemp, label_LowTemp, "℃", (mod, v) => { if (mod == ModuleEnum.MainCtrlBoard) FiberLaser.Write_MB_Thr_LowTemp(mod, v); else if (FiberLaser.IsFPGA(mod)) FiberLaser.Write_FPGA_Thr_LowTemp(mod, v); else FiberLaser.Write_G3_Thr_LowTemp(mod, v); }, FiberLaser.Read_Thr_LowTemp);
        }

        private void myEditButton_Chiller_Target_High_Temp_Edit_CallBack(object sender)
        {
            myNumericUpDown_Chiller_Target_High_Temp.Enable = true;
        }
        private void myEditButton_Chiller_Target_High_Temp_Apply_CallBack(object sender, bool isOK)
        {
            Apply_NumericUpDown(isOK, myNumericUpDown_Chiller_Target_High_Temp, label_Chiller_Target_High_Temp, "℃", FiberLaser.Write_Chiller_Target_High_Temp, FiberLaser.Read_Chiller_Target_High_Temp);
        }

        private void myEditButton_Chiller_Target_Low_Temp_Edit_CallBack(object sender)
        {
            myNumericUpDown_Chiller_Target_Low_Temp.Enable = true;
        }
        private void myEditButton_Chiller_Target_Low_Temp_Apply_CallBack(object sender, bool isOK)
        {
            Apply_NumericUpDown(isOK, myNumericUpDown_Chiller_Target_Low_Temp, label_Chiller_Target_Low_Temp, "℃", FiberLaser.Write_Chiller_Target_Low_Temp, FiberLaser.Read_Chiller_Target_Low_Temp);
        }

        private void myEditButton_PD_Gain_Edit_CallBack(object sender)
        {
            myNumericUpDown_PD_Gain.Enable = true;
        }
        private void myEditButton_PD_Gain_Apply_CallBack(object sender, bool isOK)
        {
            // The PD number comes from combo_PD_No with one added, so selection index 0 addresses
            // PD 1 and index 2 addresses PD 3. With no selection the index -1 gives 0. The gain is
            // truncated to an int before it is written.
            Apply_NumericUpDown(isOK, myNumericUpDown_PD_Gain, label_PD_Gain, "", (mod, v) => FiberLaser.Write_3000B_PD_Gain(mod, combo_PD_No.SelectedIndex + 1, (int)v), mod => FiberLaser.Read_3000B_PD_Gain(mod, combo_PD_No.SelectedIndex + 1));
        }

        private void myEditButton_PD_Gain_MB_Edit_CallBack(object sender)
        {
            myNumericUpDown_PD_Gain_MB.Enable = true;
        }
        private void myEditButton_PD_Gain_MB_Apply_CallBack(object sender, bool isOK)
        {
            // This is the main-board version of the gain row. It reads its PD number from
            // combo_PD_No_MB, again index plus one, and both write and read-back use that same
            // number.
            Apply_NumericUpDown(isOK, myNumericUpDown_PD_Gain_MB, label_PD_Gain_MB, "", (mod, v) => FiberLaser.Write_MB_PD_Gain(mod, combo_PD_No_MB.SelectedIndex + 1, (int)v), mod => FiberLaser.Read_MB_PD_Gain(mod, combo_PD_No_MB.SelectedIndex + 1));
        }

        private void myEditButton_FPGA_Pwd_PD_Volt_Edit_CallBack(object sender)
        {
            myNumericUpDown_FPGA_Pwd_PD_Volt.Enable = true;
        }
        private void myEditButton_FPGA_Pwd_PD_Volt_Apply_CallBack(object sender, bool isOK)
        {
            Apply_NumericUpDown(isOK, myNumericUpDown_FPGA_Pwd_PD_Volt, label_FPGA_Pwd_PD_Volt, "V", FiberLaser.Write_FPGA_Pwd_PD_Volt, FiberLaser.Read_FPGA_Pwd_PD_Volt);
        }

        private void myEditButton_Pump_Idle_Current_Edit_CallBack(object sender)
        {
            myNumericUpDown_Pump_Idle_Current.Enable = true;
        }
        private void myEditButton_Pump_Idle_Current_Apply_CallBack(object sender, bool isOK)
        {
            // The pump brand is sent as combo_Pump_Brand index plus one (first entry gives 1).
            // Only the write takes the brand; the read-back is asked by module alone.
            Apply_NumericUpDown(isOK, myNumericUpDown_Pump_Idle_Current, label_Pump_Idle_Current, "A", (mod, v) => FiberLaser.Write_3000B_Pump_Idle_Current(mod, combo_Pump_Brand.SelectedIndex + 1, v), FiberLaser.Read_3000B_Pump_Idle_Current);
        }

        private void myEditButton_External_Control_Power_Correction_Edit_CallBack(object sender)
        {
            myNumericUpDown_External_Control_Power_Correction.Enable = true;
        }
        private void myEditButton_External_Control_Power_Correction_Apply_CallBack(object sender, bool isOK)
        {
            Apply_NumericUpDown(isOK, myNumericUpDown_External_Control_Power_Correction, label_External_Control_Power_Correction, "%", FiberLaser.Write_FPGA_S_External_Control_Power_Correction, FiberLaser.Read_FPGA_S_External_Control_Power_Correction);
        }

        private void myEditButton_Current_Beforehand_1_Edit_CallBack(object sender)
        {
            myNumericUpDown_Current_Beforehand_1.Enable = true;
        }
        private void myEditButton_Current_Beforehand_1_Apply_CallBack(object sender, bool isOK)
        {
            // The two pre-set current rows and their timing row differ only in control, unit and
            // FPGA_S call pair. The timing value is logged in milliseconds.
            Apply_NumericUpDown(isOK, myNumericUpDown_Current_Beforehand_1, label_Current_Beforehand_1, "A", FiberLaser.Write_FPGA_S_Current_Beforehand_1, FiberLaser.Read_FPGA_S_Current_Beforehand_1);
        }

        private void myEditButton_Current_Beforehand_2_Edit_CallBack(object sender)
        {
            myNumericUpDown_Current_Beforehand_2.Enable = true;
        }
        private void myEditButton_Current_Beforehand_2_Apply_CallBack(object sender, bool isOK)
        {
            Apply_NumericUpDown(isOK, myNumericUpDown_Current_Beforehand_2, label_Current_Beforehand_2, "A", FiberLaser.Write_FPGA_S_Current_Beforehand_2, FiberLaser.Read_FPGA_S_Current_Beforehand_2);
        }

        private void myEditButton_Current_Beforehand_TIM_Edit_CallBack(object sender)
        {
            myNumericUpDown_Current_Beforehand_TIM.Enable = true;
        }
        private void myEditButton_Current_Beforehand_TIM_Apply_CallBack(object sender, bool isOK)
        {
            Apply_NumericUpDown(isOK, myNumericUpDown_Current_Beforehand_TIM, label_Current_Beforehand_TIM, "ms", FiberLaser.Write_FPGA_S_Current_Beforehand_TIM, FiberLaser.Read_FPGA_S_Current_Beforehand_TIM);
        }

        private void myEditButton_Power_Calibration_Coefficient_Edit_CallBack(object sender)
        {
            myNumericUpDown_Power_Calibration_Coefficient.Enable = true;
        }
        private void myEditButton_Power_Calibration_Coefficient_Apply_CallBack(object sender, bool isOK)
        {
            // The coefficient is entered as a double but written as an int, so any fractional part
            // is dropped by the cast (2.5 becomes 2).
            Apply_NumericUpDown(isOK, myNumericUpDown_Power_Calibration_Coefficient, label_Power_Calibration_Coefficient, "", (mod, v) => FiberLaser.Write_3000B_Power_Calibration_Coefficient(mod, (int)v), FiberLaser.Read_3000B_Power_Calibration_Coefficient);
        }

        private void myEditButton_Regular_Maintenance_Interval_Edit_CallBack(object sender)
        {
            myNumericUpDown_Regular_Maintenance_Interval.Enable = true;
        }
        private void myEditButton_Regular_Maintenance_Interval_Apply_CallBack(object sender, bool isOK)
        {
            // The interval is truncated to whole hours and routed like the coupler rows:
            // MainCtrlBoard uses the MB call and any other module uses the 3000B call, for both
            // write and read-back.
            Apply_NumericUpDown(isOK, myNumericUpDown_Regular_Maintenance_Interval, label_Regular_Maintenance_Interval, "h", (mod, v) => { if (mod == ModuleEnum.MainCtrlBoard) FiberLaser.Write_MB_Regular_Maintenance_Interval(mod, (int)v); else FiberLaser.Write_3000B_Regular_Maintenance_Interval(mod, (int)v); }, mod => { if (mod == ModuleEnum.MainCtrlBoard) FiberLaser.Read_MB_Regular_Maintenance_Interval(mod); else FiberLaser.Read_3000B_Regular_Maintenance_Interval(mod); });
        }

        private void myEditButton_Dehumidifier_Run_DewTemp_Edit_CallBack(object sender)
        {
            myNumericUpDown_Dehumidifier_Run_DewTemp.Enable = true;
        }
        private void myEditButton_Dehumidifier_Run_DewTemp_Apply_CallBack(object sender, bool isOK)
        {
            Apply_NumericUpDown(isOK, myNumericUpDown_Dehumidifier_Run_DewTemp, label_Dehumidifier_Run_DewTemp, "℃", FiberLaser.Write_Dehumidifier_Thr_DewTemp, FiberLaser.Read_Dehumidifier_Thr_DewTemp);
        }

        private void myEditButton_QBHT_Enable_Apply_CallBack(object sender, bool isOK)
        {
            // Index 1 maps to enabled and every other index maps to disabled. With a two-entry
            // list, index 0 turns the alarm off.
            Apply_ComboBox(sender, isOK, combo_QBHT_Enable, label_QBHT_Enable, (mod, index) => FiberLaser.Write_QBHT_Alarm_Enable(mod, index == 1), FiberLaser.Read_QBHT_BackLight_Alarm_Enable);
        }

        private void myEditButton_QBH_Install_Enable_Apply_CallBack(object sender, bool isOK)
        {
            // The install alarm row uses the same mapping: only the second entry (index 1) sends
            // true.
            Apply_ComboBox(sender, isOK, combo_QBH_Install_Enable, label_QBH_Install_Enable, (mod, index) => FiberLaser.Write_QBH_Install_Alarm_Enable(mod, index == 1), FiberLaser.Read_QBH_Install_Alarm_Enable);
        }

        private void myEditButton_MO_DAC_Enable_Apply_CallBack(object sender, bool isOK)
        {
            // Same index-to-flag mapping. An index of 2 or more would also send false, since only
            // index 1 means enabled.
            Apply_ComboBox(sender, isOK, combo_MO_DAC_Enable, label_MO_DAC_Enable, (mod, index) => FiberLaser.Write_3000B_MO_DAC_Enable(mod, index == 1), FiberLaser.Read_3000B_MO_DAC_Enable);
        }

        private void myEditButton_Power_Calibration_Range_Apply_CallBack(object sender, bool isOK)
        {
            // The range is not a flag. Index 0 writes 5 and any other chosen index writes 10, so
            // the list order must keep 5 first.
            Apply_ComboBox(sender, isOK, combo_Power_Calibration_Range, label_Power_Calibration_Range, (mod, index) => FiberLaser.Write_3000B_Power_Calibration_Range(mod, index == 0 ? 5 : 10), FiberLaser.Read_3000B_Power_Calibration_Range);
        }

        private void myEditButton_Power_Calibration_Enable_Apply_CallBack(object sender, bool isOK)
        {
            // Enable row for calibration: index 1 sends true, any other index sends false, and
            // then the setting is read back from the selected module.
            Apply_ComboBox(sender, isOK, combo_Power_Calibration_Enable, label_Power_Calibration_Enable, (mod, index) => FiberLaser.Write_3000B_Power_Calibration_Enable(mod, index == 1), FiberLaser.Read_3000B_Power_Calibration_Enable);
        }
    }
}
