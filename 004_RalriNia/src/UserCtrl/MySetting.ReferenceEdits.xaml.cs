/*
 * Handles the edit and apply callbacks of edit buttons on a settings control, where each button
 * pairs an input (a numeric box or a combo) with a device setting reached through FiberLaser. An
 * edit callback unlocks its input. The matching apply callback runs only if isOK and FiberLaser is
 * set: it reads the input, picks a Write_ call (in some cases by FiberLaser.myGroup,
 * FiberLaser.selectedMod and IsFPGA), logs the change with SaveRecord, then locks the input again.
 * When a write path set isWrite, a matching Read_ call follows with the same module. Every
 * callback shares FiberLaser and its selectedMod, and the two source-delay callbacks also share
 * the openDelay and closeDelay fields.
 */
using DradaVan;
using System;
using System.Windows;
using System.Windows.Controls;

namespace RalriNia.UserCtrl
{
    using DradaVan = global::DradaVan.DradaVan;
    /// <summary>
    /// MySetting.xaml 的交互逻辑
    /// </summary>
    public partial class MySetting : UserControl
    {
        /// <summary>
        /// Applies the combined back enable flag and delay in one write. If isOK is false or
        /// FiberLaser is null, nothing is written and only the inputs are locked again. Combo index
        /// 0 gives isRun true and index 1 gives false. Any other index, such as -1 when nothing is
        /// selected, calls Edit on the button and returns before the lock-up steps, so the inputs
        /// stay editable.
        /// </summary>
        private void myEditButton_Back_Enable_Apply_CallBack(object sender, bool isOK)
        {
            // isWrite records whether a write call ran, so the read-back at the end is skipped on
            // cancel or when FiberLaser is null.
            bool isWrite = false;
            if (isOK)
            {
                if (FiberLaser != null)
                {
                    bool isRun;
                    if (combo_Back_Enable.SelectedIndex == 0)
                    {
                        isRun = true;
                    }
                    else if (combo_Back_Enable.SelectedIndex == 1)
                    {
                        isRun = false;
                    }
                    else
                    {
                        myEditButton_Back_Enable.Edit();
                        return;
                    }
                    combo_Back_Enable.Focus();
                    // The cast truncates toward zero, so 250.9 is sent as 250. The delay is sent
                    // even when isRun is false.
                    int time = (int)myNumericUpDown_Back_Delay.Value;

                    // selectedMod.Value is read with no null check here, so selectedMod must hold
                    // a value; Nullable.Value throws InvalidOperationException when it is empty.
                    FiberLaser.Write_BackLight_Alarm_Enable_Delay(FiberLaser.selectedMod.Value, isRun, time);

                    // With the flag on, the record joins the combo text and the delay; for
                    // example, time 300 gives "<combo text>: 300ms". With it off, the label/combo
                    // overload logs only the selection, and the delay is left out.
                    if (isRun)
                    {
                        SaveRecord(label_Back_Enable.Content.ToString(), combo_Back_Enable.Text + ": " + time + "ms");
                    }
                    else
                    {
                        SaveRecord(label_Back_Enable, combo_Back_Enable, "");
                    }

                    isWrite = true;
                }
            }
            // These run on every path except the early return, including a cancelled edit, so the
            // inputs become read-only and the delay label is shown again.
            combo_Back_Enable.IsEnabled = false;
            myNumericUpDown_Back_Delay.Enable = false;
            lb_Back_Delay.Visibility = Visibility.Visible;

            // The read-back uses Read_QBHT_BackLight_Alarm_Enable with the same module value the
            // write used.
            if (isWrite)
            {
                FiberLaser.Read_QBHT_BackLight_Alarm_Enable(FiberLaser.selectedMod.Value);
            }
        }

        /// <summary>
        /// Unlocks the back time box. The apply callback below locks it again whatever the outcome.
        /// </summary>
        private void myEditButton_Back_Time_Edit_CallBack(object sender)
        {
            myNumericUpDown_Back_Time.Enable = true;
        }

        /// <summary>
        /// Writes the back alarm time only for the Mid_Power_中功率 group with module ALL where IsFPGA
        /// holds. For any other combination, nothing is written or logged, isWrite stays false, and
        /// the box is simply locked.
        /// </summary>
        private void myEditButton_Back_Time_Apply_CallBack(object sender, bool isOK)
        {
            bool isWrite = false;
            if (isOK)
            {
                if (FiberLaser != null)
                {
                    if (FiberLaser.selectedMod != null)
                    {
                        double time = myNumericUpDown_Back_Time.Value;
                        // Comparing the nullable selectedMod to ALL is false when selectedMod is
                        // null, although the null check above already excludes that case.
                        if (FiberLaser.myGroup == DradaVan.GroupEnum.Mid_Power_中功率 && FiberLaser.selectedMod == DradaVan.ModuleEnum.ALL)
                        {
                            if (FiberLaser.IsFPGA(FiberLaser.selectedMod))
                            {
                                // The value is truncated to int, so 12.7 is sent as 12, and
                                // SaveRecord logs it with the ms unit.
                                FiberLaser.Write_3000B_Back_AlarmTime(FiberLaser.selectedMod.Value, (int)time);
                                SaveRecord(label_Back_Time, myNumericUpDown_Back_Time, "ms");

                                isWrite = true;
                            }
                        }
                    }
                }
            }
            myNumericUpDown_Back_Time.Enable = false;

            if (isWrite)
            {
                // The read-back repeats the same three conditions as the write, so a read happens
                // only on the path that wrote.
                if (FiberLaser.myGroup == DradaVan.GroupEnum.Mid_Power_中功率 && FiberLaser.selectedMod == DradaVan.ModuleEnum.ALL)
                {
                    if (FiberLaser.IsFPGA(FiberLaser.selectedMod))
                    {
                        FiberLaser.Read_3000B_Back_AlarmTime(FiberLaser.selectedMod.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Unlike most edit callbacks here, this one unlocks a combo box, not a numeric box.
        /// </summary>
        private void myEditButton_Back_Points_Edit_CallBack(object sender)
        {
            this.combo_FPGA_Back_Enable.IsEnabled = true;
        }

        /// <summary>
        /// Uses the same gating as the back time apply: group Mid_Power_中功率, module ALL and IsFPGA.
        /// Index 0 sends true and index 1 sends false. Any other index reopens editing with Edit
        /// and returns before the combo is disabled.
        /// </summary>
        private void myEditButton_Back_Points_Apply_CallBack(object sender, bool isOK)
        {
            bool isWrite = false;
            if (isOK)
            {
                if (FiberLaser != null)
                {
                    if (FiberLaser.selectedMod != null)
                    {
                        if (FiberLaser.myGroup == DradaVan.GroupEnum.Mid_Power_中功率 && FiberLaser.selectedMod == DradaVan.ModuleEnum.ALL)
                        {
                            if (FiberLaser.IsFPGA(FiberLaser.selectedMod))
                            {
                                bool update = false;
                                if (combo_FPGA_Back_Enable.SelectedIndex == 0)
                                {
                                    update = true;
                                }
                                else if (combo_FPGA_Back_Enable.SelectedIndex == 1)
                                {
                                    update = false;
                                }
                                else
                                {
                                    myEditButton_Back_Points.Edit();
                                    return;
                                }
                                FiberLaser.Write_3000B_Back_Alarm_Enable(FiberLaser.selectedMod.Value, update);
                                SaveRecord(label_Back_Points, combo_FPGA_Back_Enable, "");

                                isWrite = true;
                            }
                        }
                    }
                }
            }
            combo_FPGA_Back_Enable.IsEnabled = false;

            if (isWrite)
            {
                if (FiberLaser.myGroup == DradaVan.GroupEnum.Mid_Power_中功率 && FiberLaser.selectedMod == DradaVan.ModuleEnum.ALL)
                {
                    if (FiberLaser.IsFPGA(FiberLaser.selectedMod))
                    {
                        FiberLaser.Read_3000B_Back_Alarm_Enable(FiberLaser.selectedMod.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Unlocks the lock count box for the apply callback below.
        /// </summary>
        private void myEditButton_Bwd_Lock_Count_Edit_CallBack(object sender)
        {
            myNumericUpDown_Bwd_Lock_Count.Enable = true;
        }

        /// <summary>
        /// Chooses the write by module. MainCtrlBoard uses Write_Bwd_Lock_Count. ALL uses
        /// Write_3000B_Bwd_Lock_Num when IsFPGA holds and Write_Bwd_Lock_Count otherwise. For any
        /// other module, or a null one, no write branch matches, yet SaveRecord and isWrite still
        /// run; the read-back below then matches no branch either.
        /// </summary>
        private void myEditButton_Bwd_Lock_Count_Apply_CallBack(object sender, bool isOK)
        {
            bool isWrite = false;
            if (isOK)
            {
                if (FiberLaser != null)
                {
                    double count = myNumericUpDown_Bwd_Lock_Count.Value;
                    if (FiberLaser.selectedMod == DradaVan.ModuleEnum.MainCtrlBoard)
                    {
                        // The count must lie in 0 to 255. The unchecked double-to-byte cast
                        // truncates 5.9 to 5, but gives an unspecified value outside that range.
                        FiberLaser.Write_Bwd_Lock_Count(FiberLaser.selectedMod.Value, (byte)count);
                    }
                    else if (FiberLaser.selectedMod == DradaVan.ModuleEnum.ALL)
                    {
                        if (FiberLaser.IsFPGA(FiberLaser.selectedMod))
                        {
                            FiberLaser.Write_3000B_Bwd_Lock_Num(FiberLaser.selectedMod.Value, (byte)count);
                        }
                        else
                        {
                            FiberLaser.Write_Bwd_Lock_Count(FiberLaser.selectedMod.Value, (byte)count);
                        }
                    }
                    SaveRecord(label_Bwd_Lock_Count, myNumericUpDown_Bwd_Lock_Count, "");
                    isWrite = true;
                }
            }
            myNumericUpDown_Bwd_Lock_Count.Enable = false;

            if (isWrite)
            {
                if (FiberLaser.selectedMod == DradaVan.ModuleEnum.MainCtrlBoard)
                {
                    FiberLaser.Read_Lock_Count(FiberLaser.selectedMod.Value);
                }
                else if (FiberLaser.selectedMod == DradaVan.ModuleEnum.ALL)
                {
                    if (FiberLaser.IsFPGA(FiberLaser.selectedMod))
                    {
                        // The FPGA path reads back through Read_3000B_Bwd_Lock_Ctrl, the same call
                        // the lock cycle apply uses for module ALL.
                        FiberLaser.Read_3000B_Bwd_Lock_Ctrl(FiberLaser.selectedMod.Value);
                    }
                    else
                    {
                        FiberLaser.Read_Lock_Count(FiberLaser.selectedMod.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Unlocks the lock cycle box for the apply callback below.
        /// </summary>
        private void myEditButton_Bwd_Lock_Cycle_Edit_CallBack(object sender)
        {
            myNumericUpDown_Bwd_Lock_Cycle.Enable = true;
        }

        /// <summary>
        /// Module MainCtrlBoard writes through Write_Bwd_Lock_Cycle and module ALL through
        /// Write_3000B_Bwd_Lock_Hour. Unlike the count apply, the ALL branch makes no IsFPGA check.
        /// The hour is cast to byte the same way, so 24.5 is sent as 24, and the record carries the
        /// h unit.
        /// </summary>
        private void myEditButton_Bwd_Lock_Cycle_Apply_CallBack(object sender, bool isOK)
        {
            bool isWrite = false;
            if (isOK)
            {
                if (FiberLaser != null)
                {
                    double hour = myNumericUpDown_Bwd_Lock_Cycle.Value;
                    if (FiberLaser.selectedMod == DradaVan.ModuleEnum.MainCtrlBoard)
                    {
                        FiberLaser.Write_Bwd_Lock_Cycle(FiberLaser.selectedMod.Value, (byte)hour);
                    }
                    else if (FiberLaser.selectedMod == DradaVan.ModuleEnum.ALL)
                    {
                        FiberLaser.Write_3000B_Bwd_Lock_Hour(FiberLaser.selectedMod.Value, (byte)hour);
                    }
                    SaveRecord(label_Bwd_Lock_Cycle, myNumericUpDown_Bwd_Lock_Cycle, "h");
                    isWrite = true;
                }
            }
            myNumericUpDown_Bwd_Lock_Cycle.Enable = false;

            if (isWrite)
            {
                if (FiberLaser.selectedMod == DradaVan.ModuleEnum.MainCtrlBoard)
                {
                    FiberLaser.Read_Bwd_Lock_Cycle(FiberLaser.selectedMod.Value);
                }
                else if (FiberLaser.selectedMod == DradaVan.ModuleEnum.ALL)
                {
                    FiberLaser.Read_3000B_Bwd_Lock_Ctrl(FiberLaser.selectedMod.Value);
                }
            }
        }

        /// <summary>
        /// Unlocks the light leak reference voltage box.
        /// </summary>
        private void myEditButton_Light_Leak_RefVolt_Edit_CallBack(object sender)
        {
            myNumericUpDown_Light_Leak_RefVolt.Enable = true;
        }

        /// <summary>
        /// Only MainCtrlBoard gets the write and sets isWrite. SaveRecord runs for any non-null
        /// module, so the record is written with the mV unit whether or not a write happened. The
        /// read-back is limited to MainCtrlBoard again.
        /// </summary>
        private void myEditButton_Light_Leak_RefVolt_Apply_CallBack(object sender, bool isOK)
        {
            bool isWrite = false;
            if (isOK)
            {
                if (FiberLaser != null)
                {
                    if (FiberLaser.selectedMod != null)
                    {
                        double val = myNumericUpDown_Light_Leak_RefVolt.Value;
                        if (FiberLaser.selectedMod == DradaVan.ModuleEnum.MainCtrlBoard)
                        {
                            // The double goes to the write unconverted, so a fraction such as 1.5
                            // is kept.
                            FiberLaser.Write_MB_Light_Leak_RefVolt(FiberLaser.selectedMod.Value, val);
                            isWrite = true;
                        }
                        SaveRecord(label_Light_Leak_RefVolt, myNumericUpDown_Light_Leak_RefVolt, "mV");
                    }
                }
            }
            myNumericUpDown_Light_Leak_RefVolt.Enable = false;

            if (isWrite)
            {
                if (FiberLaser.selectedMod == DradaVan.ModuleEnum.MainCtrlBoard)
                {
                    FiberLaser.Read_MB_Light_Leak_RefVolt(FiberLaser.selectedMod.Value);
                }
            }
        }

        /// <summary>
        /// Opens the enable combo and the time box together and hides lb_Light_Leak_Time. The apply
        /// callback shows the label again on every path except its early return.
        /// </summary>
        private void myEditButton_Light_Leak_Enable_Time_Edit_CallBack(object sender)
        {
            combo_Light_Leak_Enable.IsEnabled = true;
            myNumericUpDown_Light_Leak_Time.Enable = true;
            lb_Light_Leak_Time.Visibility = Visibility.Hidden;
        }
        /// <summary>
        /// Mirrors the back enable apply, but the index mapping is reversed: index 0 gives isRun
        /// false and index 1 gives true. Any other index reopens editing and returns early, leaving
        /// both inputs unlocked.
        /// </summary>
        private void myEditButton_Light_Leak_Enable_Time_Apply_CallBack(object sender, bool isOK)
        {
            bool isWrite = false;
            if (isOK)
            {
                if (FiberLaser != null)
                {
                    bool isRun;
                    if (combo_Light_Leak_Enable.SelectedIndex == 0)
                    {
                        isRun = false;
                    }
                    else if (combo_Light_Leak_Enable.SelectedIndex == 1)
                    {
                        isRun = true;
                    }
                    else
                    {
                        myEditButton_Light_Leak_Enable_Time.Edit();
                        return;
                    }
                    combo_Light_Leak_Enable.Focus();
                    // The time stays a double, so with isRun true and time 12.5 the record reads
                    // "<combo text>: 12.5ms".
                    double time = myNumericUpDown_Light_Leak_Time.Value;

                    FiberLaser.Write_MB_Light_Leak_Enable_Time(FiberLaser.selectedMod.Value, isRun, time);

                    if (isRun)
                    {
                        SaveRecord(label_Light_Leak_Enable_Time.Content.ToString(), combo_Light_Leak_Enable.Text + ": " + time + "ms");
                    }
                    else
                    {
                        SaveRecord(label_Light_Leak_Enable_Time, combo_Light_Leak_Enable, "");
                    }

                    isWrite = true;
                }
            }
            combo_Light_Leak_Enable.IsEnabled = false;
            myNumericUpDown_Light_Leak_Time.Enable = false;
            lb_Light_Leak_Time.Visibility = Visibility.Visible;

            if (isWrite)
            {
                // The read-back fetches both the flag and the time with one call, matching the
                // single combined write.
                FiberLaser.Read_MB_Light_Leak_Enable_Time(FiberLaser.selectedMod.Value);
            }
        }

        /// <summary>
        /// Unlocks the 10 percent reference box.
        /// </summary>
        private void myEditButton_10percent_Edit_CallBack(object sender)
        {
            myNumericUpDown_10percent.Enable = true;
        }
        /// <summary>
        /// Sends the reference as a double with no group, module or IsFPGA check, logs it with the
        /// V unit, and reads it back after the write.
        /// </summary>
        private void myEditButton_10percent_Apply_CallBack(object sender, bool isOK)
        {
            bool isWrite = false;
            if (isOK)
            {
                if (FiberLaser != null)
                {
                    double vRef = myNumericUpDown_10percent.Value;

                    FiberLaser.Write_10Percent_VRef(FiberLaser.selectedMod.Value, vRef);
                    SaveRecord(label_10Percent, myNumericUpDown_10percent, "V");
                    isWrite = true;
                }
            }
            myNumericUpDown_10percent.Enable = false;

            if (isWrite)
            {
                FiberLaser.Read_10Percent_VRef(FiberLaser.selectedMod.Value);
            }
        }

        private void myEditButton_RedCurr_Edit_CallBack(object sender)
        {
            myNumericUpDown_RedCurr.Enable = true;
        }
        /// <summary>
        /// Follows the same shape as the 10 percent apply: the value goes to Write_Red_VRef
        /// unconverted, and the record uses the mA unit.
        /// </summary>
        private void myEditButton_RedCurr_Apply_CallBack(object sender, bool isOK)
        {
            bool isWrite = false;
            if (isOK)
            {
                if (FiberLaser != null)
                {
                    double vRef = myNumericUpDown_RedCurr.Value;

                    FiberLaser.Write_Red_VRef(FiberLaser.selectedMod.Value, vRef);
                    SaveRecord(label_RedCurr, myNumericUpDown_RedCurr, "mA");
                    isWrite = true;
                }
            }
            myNumericUpDown_RedCurr.Enable = false;

            if (isWrite)
            {
                FiberLaser.Read_Red_VRef(FiberLaser.selectedMod.Value);
            }
        }

        private void myEditButton_EX_Pwr_Display_Calibration_Edit_CallBack(object sender)
        {
            myNumericUpDown_EX_Pwr_Display_Calibration.Enable = true;
        }
        /// <summary>
        /// The percent is truncated to int before writing, so 99.6 becomes 99, and SaveRecord logs
        /// it with the % unit.
        /// </summary>
        private void myEditButton_EX_Pwr_Display_Calibration_Apply_CallBack(object sender, bool isOK)
        {
            bool isWrite = false;
            if (isOK)
            {
                if (FiberLaser != null)
                {
                    int percent = (int)myNumericUpDown_EX_Pwr_Display_Calibration.Value;

                    FiberLaser.Write_EX_Pwr_Display_Calibration(FiberLaser.selectedMod.Value, percent);
                    SaveRecord(label_EX_Pwr_Display_Calibration, myNumericUpDown_EX_Pwr_Display_Calibration, "%");
                    isWrite = true;
                }
            }
            myNumericUpDown_EX_Pwr_Display_Calibration.Enable = false;

            if (isWrite)
            {
                FiberLaser.Read_EX_Pwr_Display_Calibration(FiberLaser.selectedMod.Value);

            }
        }

        private void myEditButton_FullPwrScaling_Outer_Edit_CallBack(object sender)
        {
            myNumericUpDown_FullPwrScaling_Outer.Enable = true;
        }
        /// <summary>
        /// Outer scaling uses the Write_Ex_/Read_Ex_Pwr_Calibration pair, and inner scaling below
        /// uses the In_ pair. Both truncate to int and log with no unit.
        /// </summary>
        private void myEditButton_FullPwrScaling_Outer_Apply_CallBack(object sender, bool isOK)
        {
            bool isWrite = false;
            if (isOK)
            {
                if (FiberLaser != null)
                {
                    int ex = (int)myNumericUpDown_FullPwrScaling_Outer.Value;

                    FiberLaser.Write_Ex_Pwr_Calibration(FiberLaser.selectedMod.Value, ex);
                    SaveRecord(label_OuterScaling, myNumericUpDown_FullPwrScaling_Outer, "");
                    isWrite = true;
                }
            }
            myNumericUpDown_FullPwrScaling_Outer.Enable = false;

            if (isWrite)
            {
                FiberLaser.Read_Ex_Pwr_Calibration(FiberLaser.selectedMod.Value);

            }
        }

        private void myEditButton_FullPwrScaling_Inter_Edit_CallBack(object sender)
        {
            myNumericUpDown_FullPwrScaling_Inter.Enable = true;
        }
        /// <summary>
        /// Differs from the outer scaling apply only in its input and its In_ write/read pair.
        /// </summary>
        private void myEditButton_FullPwrScaling_Inter_Apply_CallBack(object sender, bool isOK)
        {
            bool isWrite = false;
            if (isOK)
            {
                if (FiberLaser != null)
                {
                    int inter = (int)myNumericUpDown_FullPwrScaling_Inter.Value;

                    FiberLaser.Write_In_Pwr_Calibration(FiberLaser.selectedMod.Value, inter);
                    SaveRecord(label_InterScaling, myNumericUpDown_FullPwrScaling_Inter, "");
                    isWrite = true;
                }
            }
            myNumericUpDown_FullPwrScaling_Inter.Enable = false;

            if (isWrite)
            {
                FiberLaser.Read_In_Pwr_Calibration(FiberLaser.selectedMod.Value);
            }
        }

        private void myEditButton_K_Edit_CallBack(object sender)
        {
            myNumericUpDown_K.Enable = true;
        }

        /// <summary>
        /// High_Power_高功率 writes through Write_K_Value only for MainCtrlBoard. Mid_Power_中功率 writes
        /// through Write_3000B_K_Value only for module ALL with IsFPGA. SaveRecord and isWrite run
        /// for any non-null module whichever branch is taken. The read-back re-checks the same
        /// conditions, so a Read_ call happens only where a write could have happened.
        /// </summary>
        private void myEditButton_K_Apply_CallBack(object sender, bool isOK)
        {
            bool isWrite = false;
            if (isOK)
            {
                if (FiberLaser != null)
                {
                    if (FiberLaser.selectedMod != null)
                    {
                        double k = myNumericUpDown_K.Value;
                        if (FiberLaser.myGroup == DradaVan.GroupEnum.High_Power_高功率)
                        {
                            if (FiberLaser.selectedMod == DradaVan.ModuleEnum.MainCtrlBoard)
                            {
                                FiberLaser.Write_K_Value(FiberLaser.selectedMod.Value, k);
                            }
                        }
                        else if (FiberLaser.myGroup == DradaVan.GroupEnum.Mid_Power_中功率)
                        {
                            if (FiberLaser.selectedMod == DradaVan.ModuleEnum.ALL)
                            {
                                if (FiberLaser.IsFPGA(FiberLaser.selectedMod))
                                {
                                    FiberLaser.Write_3000B_K_Value(FiberLaser.selectedMod.Value, k);
                                }
                            }
                        }
                        SaveRecord(label_K, myNumericUpDown_K, "");
                        isWrite = true;
                    }
                }
            }
            myNumericUpDown_K.Enable = false;

            if (isWrite)
            {
                if (FiberLaser.myGroup == DradaVan.GroupEnum.High_Power_高功率)
                {
                    if (FiberLaser.selectedMod == DradaVan.ModuleEnum.MainCtrlBoard)
                    {
                        FiberLaser.Read_K_Value(FiberLaser.selectedMod.Value);
                    }
                }
                else if (FiberLaser.myGroup == DradaVan.GroupEnum.Mid_Power_中功率)
                {
                    if (FiberLaser.selectedMod == DradaVan.ModuleEnum.ALL)
                    {
                        if (FiberLaser.IsFPGA(FiberLaser.selectedMod))
                        {
                            FiberLaser.Read_3000B_K_Value(FiberLaser.selectedMod.Value);
                        }
                    }
                }
            }
        }

        private void myEditButton_B_Edit_CallBack(object sender)
        {
            myNumericUpDown_B.Enable = true;
        }
        /// <summary>
        /// Uses the same group and module routing as the K apply, with Write_B_Value and
        /// Write_3000B_B_Value as the two write paths and the matching Read_ calls after.
        /// </summary>
        private void myEditButton_B_Apply_CallBack(object sender, bool isOK)
        {
            bool isWrite = false;
            if (isOK)
            {
                if (FiberLaser != null)
                {
                    if (FiberLaser.selectedMod != null)
                    {
                        double b = myNumericUpDown_B.Value;
                        if (FiberLaser.myGroup == DradaVan.GroupEnum.High_Power_高功率)
                        {
                            if (FiberLaser.selectedMod == DradaVan.ModuleEnum.MainCtrlBoard)
                            {
                                FiberLaser.Write_B_Value(FiberLaser.selectedMod.Value, b);
                            }
                        }
                        else if (FiberLaser.myGroup == DradaVan.GroupEnum.Mid_Power_中功率)
                        {
                            if (FiberLaser.selectedMod == DradaVan.ModuleEnum.ALL)
                            {
                                if (FiberLaser.IsFPGA(FiberLaser.selectedMod))
                                {
                                    FiberLaser.Write_3000B_B_Value(FiberLaser.selectedMod.Value, b);
                                }
                            }
                        }
                        SaveRecord(label_B, myNumericUpDown_B, "");
                        isWrite = true;
                    }
                }
            }
            myNumericUpDown_B.Enable = false;

            if (isWrite)
            {
                if (FiberLaser.myGroup == DradaVan.GroupEnum.High_Power_高功率)
                {
                    if (FiberLaser.selectedMod == DradaVan.ModuleEnum.MainCtrlBoard)
                    {
                        FiberLaser.Read_B_Value(FiberLaser.selectedMod.Value);
                    }
                }
                else if (FiberLaser.myGroup == DradaVan.GroupEnum.Mid_Power_中功率)
                {
                    if (FiberLaser.selectedMod == DradaVan.ModuleEnum.ALL)
                    {
                        if (FiberLaser.IsFPGA(FiberLaser.selectedMod))
                        {
                            FiberLaser.Read_3000B_B_Value(FiberLaser.selectedMod.Value);
                        }
                    }
                }
            }
        }

        private void myEditButton_PowerA_Edit_CallBack(object sender)
        {
            myNumericUpDown_PowerA.Enable = true;
        }
        /// <summary>
        /// Convert.ToSingle narrows the double to the nearest float. Only High_Power_高功率 with
        /// MainCtrlBoard writes, logs and sets isWrite; any other combination only locks the box.
        /// </summary>
        private void myEditButton_PowerA_Apply_CallBack(object sender, bool isOK)
        {
            bool isWrite = false;
            if (isOK)
            {
                if (FiberLaser != null)
                {
                    if (FiberLaser.selectedMod != null)
                    {
                        float k = Convert.ToSingle(myNumericUpDown_PowerA.Value);
                        if (FiberLaser.myGroup == DradaVan.GroupEnum.High_Power_高功率)
                        {
                            if (FiberLaser.selectedMod == DradaVan.ModuleEnum.MainCtrlBoard)
                            {
                                FiberLaser.Write_PowerA(FiberLaser.selectedMod.Value, k);
                                SaveRecord(label_PowerA, myNumericUpDown_PowerA, "");
                                isWrite = true;
                            }
                        }

                    }
                }
            }
            myNumericUpDown_PowerA.Enable = false;

            if (isWrite)
            {
                if (FiberLaser.myGroup == DradaVan.GroupEnum.High_Power_高功率)
                {
                    if (FiberLaser.selectedMod == DradaVan.ModuleEnum.MainCtrlBoard)
                    {
                        FiberLaser.Read_PowerA(FiberLaser.selectedMod.Value);
                    }
                }

            }
        }

        private void myEditButton_PowerB_Edit_CallBack(object sender)
        {
            myNumericUpDown_PowerB.Enable = true;
        }
        /// <summary>
        /// Follows the same routing and float narrowing as the PowerA apply, using the PowerB write
        /// and read.
        /// </summary>
        private void myEditButton_PowerB_Apply_CallBack(object sender, bool isOK)
        {
            bool isWrite = false;
            if (isOK)
            {
                if (FiberLaser != null)
                {
                    if (FiberLaser.selectedMod != null)
                    {
                        float k = Convert.ToSingle(myNumericUpDown_PowerB.Value);
                        if (FiberLaser.myGroup == DradaVan.GroupEnum.High_Power_高功率)
                        {
                            if (FiberLaser.selectedMod == DradaVan.ModuleEnum.MainCtrlBoard)
                            {
                                FiberLaser.Write_PowerB(FiberLaser.selectedMod.Value, k);
                                SaveRecord(label_PowerB, myNumericUpDown_PowerB, "");
                                isWrite = true;
                            }
                        }
                    }
                }
            }
            myNumericUpDown_PowerB.Enable = false;

            if (isWrite)
            {
                if (FiberLaser.myGroup == DradaVan.GroupEnum.High_Power_高功率)
                {
                    if (FiberLaser.selectedMod == DradaVan.ModuleEnum.MainCtrlBoard)
                    {
                        FiberLaser.Read_PowerB(FiberLaser.selectedMod.Value);
                    }
                }
            }
        }

        private void myEditButton_PowerC_Edit_CallBack(object sender)
        {
            myNumericUpDown_PowerC.Enable = true;
        }
        /// <summary>
        /// Follows the same routing and float narrowing as the PowerA apply, using the PowerC write
        /// and read.
        /// </summary>
        private void myEditButton_PowerC_Apply_CallBack(object sender, bool isOK)
        {
            bool isWrite = false;
            if (isOK)
            {
                if (FiberLaser != null)
                {
                    if (FiberLaser.selectedMod != null)
                    {
                        float k = Convert.ToSingle(myNumericUpDown_PowerC.Value);
                        if (FiberLaser.myGroup == DradaVan.GroupEnum.High_Power_高功率)
                        {
                            if (FiberLaser.selectedMod == DradaVan.ModuleEnum.MainCtrlBoard)
                            {
                                FiberLaser.Write_PowerC(FiberLaser.selectedMod.Value, k);
                                SaveRecord(label_PowerC, myNumericUpDown_PowerC, "");
                                isWrite = true;
                            }
                        }
                    }
                }
            }
            myNumericUpDown_PowerC.Enable = false;

            if (isWrite)
            {
                if (FiberLaser.myGroup == DradaVan.GroupEnum.High_Power_高功率)
                {
                    if (FiberLaser.selectedMod == DradaVan.ModuleEnum.MainCtrlBoard)
                    {
                        FiberLaser.Read_PowerC(FiberLaser.selectedMod.Value);
                    }
                }

            }
        }

        private void myEditButton_FullPwrScaling_MO_Edit_CallBack(object sender)
        {
            myNumericUpDown_FullPwrScaling_MO.Enable = true;
        }
        /// <summary>
        /// MainWindow.isOptical_Damage_Test is passed as the third argument of
        /// Write_3000B_Pwr_Calibration_MO; the two branches differ only in that literal. The value
        /// is truncated to int, so 80.9 goes out as 80. No group, module or IsFPGA check is made.
        /// </summary>
        private void myEditButton_FullPwrScaling_MO_Apply_CallBack(object sender, bool isOK)
        {
            bool isWrite = false;
            if (isOK)
            {
                if (FiberLaser != null)
                {
                    int outer = (int)myNumericUpDown_FullPwrScaling_MO.Value;

                    if (MainWindow.isOptical_Damage_Test)
                    {
                        FiberLaser.Write_3000B_Pwr_Calibration_MO(FiberLaser.selectedMod.Value, outer, true);
                    }
                    else
                    {
                        FiberLaser.Write_3000B_Pwr_Calibration_MO(FiberLaser.selectedMod.Value, outer, false);
                    }
                    SaveRecord(label_Scaling_MO, myNumericUpDown_FullPwrScaling_MO, "");
                    isWrite = true;
                }
            }
            myNumericUpDown_FullPwrScaling_MO.Enable = false;

            if (isWrite)
            {
                FiberLaser.Read_3000B_Pwr_Calibration_MO(FiberLaser.selectedMod.Value);

            }
        }

        private void myEditButton_FullPwrScaling_PA_Edit_CallBack(object sender)
        {
            myNumericUpDown_FullPwrScaling_PA.Enable = true;
        }
        /// <summary>
        /// Matches the MO scaling apply, forwarding MainWindow.isOptical_Damage_Test to
        /// Write_3000B_Pwr_Calibration_PA in the same way.
        /// </summary>
        private void myEditButton_FullPwrScaling_PA_Apply_CallBack(object sender, bool isOK)
        {
            bool isWrite = false;
            if (isOK)
            {
                if (FiberLaser != null)
                {
                    int outer = (int)myNumericUpDown_FullPwrScaling_PA.Value;

                    if (MainWindow.isOptical_Damage_Test)
                    {
                        FiberLaser.Write_3000B_Pwr_Calibration_PA(FiberLaser.selectedMod.Value, outer, true);
                    }
                    else
                    {
                        FiberLaser.Write_3000B_Pwr_Calibration_PA(FiberLaser.selectedMod.Value, outer, false);
                    }
                    SaveRecord(label_Scaling_PA, myNumericUpDown_FullPwrScaling_PA, "");
                    isWrite = true;
                }
            }
            myNumericUpDown_FullPwrScaling_PA.Enable = false;

            if (isWrite)
            {
                FiberLaser.Read_3000B_Pwr_Calibration_PA(FiberLaser.selectedMod.Value);

            }
        }

        private void myEditButton_Pout_MO_Edit_CallBack(object sender)
        {
            myNumericUpDown_Pout_MO.Enable = true;
        }
        /// <summary>
        /// Writes the int-truncated percentage with Write_3000B_Pout_MO and reads back through
        /// Read_3000B_Pout_MO, with no routing checks.
        /// </summary>
        private void myEditButton_Pout_MO_Apply_CallBack(object sender, bool isOK)
        {
            bool isWrite = false;
            if (isOK)
            {
                if (FiberLaser != null)
                {
                    int inter = (int)myNumericUpDown_Pout_MO.Value;


                    FiberLaser.Write_3000B_Pout_MO(FiberLaser.selectedMod.Value, inter);

                    SaveRecord(label_Pout_MO, myNumericUpDown_Pout_MO, "%");
                    isWrite = true;
                }
            }
            myNumericUpDown_Pout_MO.Enable = false;

            if (isWrite)
            {
                FiberLaser.Read_3000B_Pout_MO(FiberLaser.selectedMod.Value);
            }
        }

        private void myEditButton_Source_OpenDelay_Edit_CallBack(object sender)
        {
            myNumericUpDown_Source_OpenDelay.Enable = true;
        }
        /// <summary>
        /// Write_3000B_Source_Delay takes both delays, so a new open delay is sent together with
        /// the stored closeDelay. For example, open 120 with closeDelay 80 writes (120, 80). If
        /// closeDelay is null, nothing is written or logged and the box is only locked.
        /// </summary>
        private void myEditButton_Source_OpenDelay_Apply_CallBack(object sender, bool isOK)
        {
            bool isWrite = false;
            if (isOK)
            {
                if (FiberLaser != null)
                {

                    if (closeDelay != null)
                    {
                        int openT = (int)myNumericUpDown_Source_OpenDelay.Value;

                        FiberLaser.Write_3000B_Source_Delay(FiberLaser.selectedMod.Value, openT, closeDelay.Value);
                        SaveRecord(label_Source_OpenDelay, myNumericUpDown_Source_OpenDelay, "μs");
                        isWrite = true;
                    }
                }
            }
            myNumericUpDown_Source_OpenDelay.Enable = false;

            if (isWrite)
            {
                FiberLaser.Read_3000B_Source_Delay(FiberLaser.selectedMod.Value);
            }
        }

        private void myEditButton_Source_CloseDelay_Edit_CallBack(object sender)
        {
            myNumericUpDown_Source_CloseDelay.Enable = true;
        }
        /// <summary>
        /// This is the reverse of the open delay apply: the new close delay goes out with the
        /// stored openDelay, and a null openDelay skips the write. Both callbacks read back through
        /// the same Read_3000B_Source_Delay.
        /// </summary>
        private void myEditButton_Source_CloseDelay_Apply_CallBack(object sender, bool isOK)
        {
            bool isWrite = false;
            if (isOK)
            {
                if (FiberLaser != null)
                {
                    if (openDelay != null)
                    {
                        int closeT = (int)myNumericUpDown_Source_CloseDelay.Value;


                        FiberLaser.Write_3000B_Source_Delay(FiberLaser.selectedMod.Value, openDelay.Value, closeT);
                        SaveRecord(label_Source_CloseDelay, myNumericUpDown_Source_CloseDelay, "μs");
                        isWrite = true;
                    }
                }
            }
            myNumericUpDown_Source_CloseDelay.Enable = false;

            if (isWrite)
            {
                FiberLaser.Read_3000B_Source_Delay(FiberLaser.selectedMod.Value);
            }
        }

        private void myEditButton_Air_Temp_Edit_CallBack(object sender)
        {
            myNumericUpDown_Air_Temp.Enable = true;
        }
        /// <summary>
        /// Truncates the target temperature to int, writes it, logs it with the ℃ unit, and reads
        /// it back. No module or group routing is applied.
        /// </summary>
        private void myEditButton_Air_Temp_Apply_CallBack(object sender, bool isOK)
        {
            bool isWrite = false;
            if (isOK)
            {
                if (FiberLaser != null)
                {
                    int temp = (int)myNumericUpDown_Air_Temp.Value;

                    FiberLaser.Write_Air_Target_Temp(FiberLaser.selectedMod.Value, temp);
                    SaveRecord(label_Air_Temp, myNumericUpDown_Air_Temp, "℃");
                    isWrite = true;
                }
            }
            myNumericUpDown_Air_Temp.Enable = false;

            if (isWrite)
            {
                FiberLaser.Read_Air_Target_Temp(FiberLaser.selectedMod.Value);
            }
        }

        private void myEditButton_Air_Humi_Edit_CallBack(object sender)
        {
            myNumericUpDown_Air_Humi.Enable = true;
        }
        /// <summary>
        /// Truncates the target humidity to int, writes it, logs it with the % unit, and reads it
        /// back after the write.
        /// </summary>
        private void myEditButton_Air_Humi_Apply_CallBack(object sender, bool isOK)
        {
            bool isWrite = false;
            if (isOK)
            {
                if (FiberLaser != null)
                {
                    int humi = (int)myNumericUpDown_Air_Humi.Value;

                    FiberLaser.Write_Air_Target_Humi(FiberLaser.selectedMod.Value, humi);
                    SaveRecord(label_Air_Humi, myNumericUpDown_Air_Humi, "%");
                    isWrite = true;
                }
            }
            myNumericUpDown_Air_Humi.Enable = false;

            if (isWrite)
            {
                FiberLaser.Read_Air_Target_Humi(FiberLaser.selectedMod.Value);
            }
        }
    }
}
