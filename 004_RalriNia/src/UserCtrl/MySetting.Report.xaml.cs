/*
 * Copies values between the settings screen and a saved report for the module that
 * FiberLaser.selectedMod selects. Import_Thr is the import side: it maps a row of the
 * alarm-threshold grid to a matching pair of edit button and control. Every import helper sets the
 * control's value between the pair's Edit() and Click() calls. On the export side, the report
 * button asks for a file and builds a MyReport, and Write_Report stores that report in the
 * myReport field. It then fills the report from grid_BaseInfo, grid_Ref and grid_Thr, in that
 * order, and those three writers read the field. The two CheckBox handlers show or hide the
 * password by swapping a PasswordBox for a TextBox.
 */
using RalriNia.MyClass;
using RalriNia.UserCtrl;
using System;
using System.IO;
using System.Linq;
using System.Management;
using System.Reflection;
using System.Timers;
using System.Windows;
using System.Windows.Controls;

namespace RalriNia.UserCtrl
{
    /// <summary>
    /// MySetting.xaml 的交互逻辑
    /// </summary>
    public partial class MySetting : UserControl
    {
        /// <summary>
        /// Applies one imported value to the alarm-threshold control on grid row rowIndex and
        /// returns whether it took effect. The odd rows from 1 to 69 each have a case, and any
        /// other index returns false without touching the UI. childTxt is not read here.
        /// </summary>
        private bool Import_Thr(int rowIndex, string childTxt, string valueStr)
        {
            double? value = null;
            // A row listed in list_ThrIndex_Value must hold a number. For example, "12.5" parses
            // to 12.5, while "abc" throws inside the try and the import returns false before any
            // control is changed.
            if (list_ThrIndex_Value.Contains(rowIndex))
            {
                try
                {
                    value = Convert.ToDouble(valueStr);
                }
                catch
                {
                    return false;
                }
            }

            // Numeric rows below read value.Value, so their indices must be in list_ThrIndex_Value
            // for value to have been parsed. Combo rows pass the raw text on and match it against
            // the item captions instead.
            switch (rowIndex)
            {
                case 1:
                    return Import_NumericUpDown(myEditButton_PumpT, myNumericUpDown_PumpT, value.Value);
                case 5:
                    return Import_NumericUpDown(myEditButton_PumpI, myNumericUpDown_PumpI, value.Value);
                case 7:
                    return Import_NumericUpDown(myEditButton_WBT, myNumericUpDown_WBT, value.Value);
                case 9:
                    return Import_NumericUpDown(myEditButton_OWBT, myNumericUpDown_OWBT, value.Value);
                case 19:
                    return Import_NumericUpDown(myEditButton_QBHT, myNumericUpDown_QBHT, value.Value);
                case 25:
                    return Import_NumericUpDown(myEditButton_QBHT_Lock_Count, myNumericUpDown_QBHT_Lock_Count, value.Value);
                case 27:
                    return Import_NumericUpDown(myEditButton_QBHT_Lock_Cycle, myNumericUpDown_QBHT_Lock_Cycle, value.Value);
                case 29:
                    return Import_NumericUpDown(myEditButton_OMT, myNumericUpDown_OMT, value.Value);
                case 31:
                    return Import_NumericUpDown(myEditButton_OMH, myNumericUpDown_OMH, value.Value);
                case 33:
                    return Import_NumericUpDown(myEditButton_Water, myNumericUpDown_Water, value.Value);
                case 35:
                    return Import_NumericUpDown(myEditButton_WaterTemp, myNumericUpDown_WaterTemp, value.Value);
                case 37:
                    return Import_NumericUpDown(myEditButton_CouplerT_3000W, myNumericUpDown_CouplerT_3000W, value.Value);
                case 41:
                    return Import_NumericUpDown(myEditButton_CPST_3000W, myNumericUpDown_CPST_3000W, value.Value);
                case 47:
                    return Import_NumericUpDown(myEditButton_BoxT_3000W, myNumericUpDown_BoxT_3000W, value.Value);
                case 49:
                    return Import_NumericUpDown(myEditButton_BoxH_3000W, myNumericUpDown_BoxH_3000W, value.Value);
                case 51:
                    return Import_NumericUpDown(myEditButton_Chiller_Thr_Flow, myNumericUpDown_Chiller_Thr_Flow, value.Value);
                case 53:
                    return Import_NumericUpDown(myEditButton_Chiller_Thr_Temp, myNumericUpDown_Chiller_Thr_Temp, value.Value);
                case 55:
                    return Import_NumericUpDown(myEditButton_WaterTemp2, myNumericUpDown_WaterTemp2, value.Value);
                case 67:
                    return Import_NumericUpDown(myEditButton_LowTemp, myNumericUpDown_LowTemp, value.Value);
                // The rest of the cases are on/off or choice rows, and they succeed only when
                // valueStr exactly equals an item caption in the target ComboBox.
                case 3:
                    return Import_ComboBox(myEditButton_Switch_PumpT, combo_Switch_PumpT, valueStr);
                case 11:
                    return Import_ComboBox(myEditButton_Switch_WBT, combo_Switch_WBT, valueStr);
                case 13:
                    return Import_ComboBox(myEditButton_Switch_EWBT, combo_Switch_EWBT, valueStr);
                case 15:
                    return Import_ComboBox(myEditButton_Switch_WBT_MO, combo_Switch_WBT_MO, valueStr);
                case 17:
                    return Import_ComboBox(myEditButton_Switch_WBT_PA, combo_Switch_WBT_PA, valueStr);
                case 21:
                    return Import_ComboBox(myEditButton_QBHT_Enable, combo_QBHT_Enable, valueStr);
                case 23:
                    return Import_ComboBox(myEditButton_QBH_Install_Enable, combo_QBH_Install_Enable, valueStr);
                case 39:
                    return Import_ComboBox(myEditButton_Switch_CouplerT, combo_Switch_CouplerT, valueStr);
                case 43:
                    return Import_ComboBox(myEditButton_Switch_CPST1, combo_Switch_CPST1, valueStr);
                case 45:
                    return Import_ComboBox(myEditButton_Switch_CPST2, combo_Switch_CPST2, valueStr);
                case 57:
                    return Import_ComboBox(myEditButton_Switch2_Lock, combo_Switch2_Lock, valueStr);
                case 59:
                    return Import_ComboBox(myEditButton_Switch2_OWBT, combo_Switch2_OWBT, valueStr);
                case 61:
                    return Import_ComboBox(myEditButton_Switch2_EWBT, combo_Switch2_EWBT, valueStr);
                case 63:
                    return Import_ComboBox(myEditButton_Switch2_WaterFlow, combo_Switch2_WaterFlow, valueStr);
                case 65:
                    return Import_ComboBox(myEditButton_Switch_Dew, combo_Switch_Dew, valueStr);
                case 69:
                    return Import_ComboBox(myEditButton_Switch_LowTemp, combo_Switch_LowTemp, valueStr);

                default:
                    return false;
            }

        }
        /// <summary>
        /// Puts text into a TextBox inside the Edit()/Click() pair of its edit button, and it
        /// always reports success.
        /// </summary>
        private bool Import_TextBox(MyEditButton btn, TextBox tb, string txt)
        {
            btn.Edit();
            tb.Text = txt;
            btn.Click();
            return true;
        }
        /// <summary>
        /// Writes a number to a MyNumericUpDown inside the Edit()/Click() pair. It always returns
        /// true, so this helper does no range checking of its own.
        /// </summary>
        private bool Import_NumericUpDown(MyEditButton btn, MyNumericUpDown numeric, double value)
        {
            btn.Edit();
            numeric.Value = value;
            btn.Click();
            return true;
        }
        /// <summary>
        /// Maps a bool to a two-item ComboBox: true selects index 1 and false selects index 0. The
        /// Reverse variant below swaps the mapping for boxes whose items are listed the other way
        /// round.
        /// </summary>
        private bool Import_Enable(MyEditButton btn, ComboBox box, bool enable)
        {
            btn.Edit();
            if (enable)
            {
                box.SelectedIndex = 1;
            }
            else if (!enable)
            {
                box.SelectedIndex = 0;
            }
            btn.Click();
            return true;
        }
        /// <summary>
        /// Mirror of Import_Enable: true selects index 0 and false selects index 1.
        /// </summary>
        private bool Import_Enable_Reverse(MyEditButton btn, ComboBox box, bool enable)
        {
            btn.Edit();
            if (enable)
            {
                box.SelectedIndex = 0;
            }
            else if (!enable)
            {
                box.SelectedIndex = 1;
            }
            btn.Click();
            return true;
        }
        /// <summary>
        /// Selects the first ComboBox item whose caption exactly equals txt, using the
        /// case-sensitive == comparison. With items {"A", "B"} and txt "B", index 1 is selected and
        /// true is returned.
        /// </summary>
        private bool Import_ComboBox(MyEditButton btn, ComboBox box, string txt)
        {
            bool found = false;
            btn.Edit();
            for (int i = 0; i < box.Items.Count; i++)
            {
                string str;
                if (box.Items[i] is ComboBoxItem)
                {
                    // A ComboBoxItem is compared by its Content converted to a string, and any
                    // other item is compared by its ToString(), so XAML-declared items and bound
                    // plain values both match.
                    str = Convert.ToString((box.Items[i] as ComboBoxItem).Content);
                }
                else
                {
                    str = box.Items[i].ToString();
                }
                if (str == txt)
                {
                    box.SelectedIndex = i;
                    found = true;
                    break;
                }
            }
            // Click() runs even when nothing matched. In that case the previous selection stays,
            // and false is returned so the caller can count the import as failed.
            btn.Click();
            return found;
        }
        /// <summary>
        /// Like Import_ComboBox, but it also writes a number to a paired numeric control.
        /// </summary>
        private bool Import_ComboBox_NumericUpDown(MyEditButton btn, ComboBox box, string txt, MyNumericUpDown numeric, double value)
        {
            bool found = false;
            btn.Edit();
            for (int i = 0; i < box.Items.Count; i++)
            {
                string str;
                if (box.Items[i] is ComboBoxItem)
                {
                    str = Convert.ToString((box.Items[i] as ComboBoxItem).Content);
                }
                else
                {
                    str = box.Items[i].ToString();
                }
                if (str == txt)
                {
                    box.SelectedIndex = i;
                    found = true;
                    break;
                }
            }
            // The numeric value is written only after the choice has matched, so an unknown choice
            // leaves both controls as they were.
            if (found)
            {
                numeric.Value = value;
            }
            btn.Click();
            return found;
        }
        /// <summary>
        /// Sets the DatePicker's date inside the Edit()/Click() pair, and it always returns true.
        /// </summary>
        private bool Import_DatePicker(MyEditButton btn, DatePicker datePicker, DateTime dt)
        {
            btn.Edit();
            datePicker.SelectedDate = dt;
            btn.Click();
            return true;
        }
        /// <summary>
        /// Checks hour 0–23, minute 0–59 and second 0–59 before btn.Edit() is called. A rejected
        /// time such as 24:00:00 therefore returns false with the edit button and picker left
        /// untouched.
        /// </summary>
        private bool Import_MyTimeSpanPicker(MyEditButton btn, MyTimeSpanPicker timePicker, int hour, int minute, int second)
        {
            if (hour < 0 || hour >= 24)
            {
                return false;
            }
            if (minute < 0 || minute >= 60)
            {
                return false;
            }
            if (second < 0 || second >= 60)
            {
                return false;
            }
            btn.Edit();
            timePicker.Hour = hour;
            timePicker.Minute = minute;
            timePicker.Second = second;
            btn.Click();
            return true;
        }

        /// <summary>
        /// Handles the report button. Nothing happens when FiberLaser or selectedMod is null or
        /// when the save dialog is cancelled.
        /// </summary>
        private void myEditButton_Report_Click_CallBack(object sender)
        {
            try
            {
                if (FiberLaser != null)
                {
                    if (FiberLaser.selectedMod != null)
                    {
                        DradaVan.DradaVan.ModuleEnum selectedMod = FiberLaser.selectedMod.Value;

                        // The suggested file name is "Report_" followed by the selected module's
                        // SN, so SN "X1" suggests "Report_X1".
                        dlgSave_Report.FileName = "Report_" + FiberLaser.dic_Module[selectedMod].SN;
                        if (dlgSave_Report.ShowDialog() == true)
                        {
                            // A new MyReport is created for each save. It is filled by
                            // Write_Report, which also stores it in the myReport field, and then
                            // it is written out by Save().
                            myReport = new MyReport(dlgSave_Report.FileName);
                            Write_Report(myReport);
                            myReport.Save();
                            // Success is judged only by whether a file exists at the chosen path
                            // after Save() returns.
                            if (File.Exists(dlgSave_Report.FileName))
                            {
                                MessageBox.Show("保存成功！");
                            }
                            else
                                MessageBox.Show("保存失败！");
                        }
                    }
                }

            }
            catch (Exception ee)
            {
                // Any exception from building or saving the report is shown as a message box
                // instead of escaping the click handler.
                MessageBox.Show(ee.Message);
            }
        }
        /// <summary>
        /// Public entry point for filling a given report. The field must be set first, because the
        /// three writers read this.myReport rather than taking a parameter. Their call order fixes
        /// the order of the report's sections: base info, then reference points, then alarm points.
        /// </summary>
        public void Write_Report(MyReport _myReport)
        {
            // Each writer below returns at once if this field is null, so passing null leaves the
            // report unwritten without an error.
            this.myReport = _myReport;
            this.Write_Report_BaseInfo();
            this.Write_Report_Ref();
            this.Write_Report_Thr();
        }
        /// <summary>
        /// Writes the base-info grid as plain label/value rows, with no expected value and no
        /// pass/fail result. Write_Report_BaseInfo is the variant that adds those checks.
        /// </summary>
        private void Write_Report_BaseInfo1()
        {
            if (this.myReport != null)
            {
                if (this.FiberLaser.selectedMod != null)
                {
                    DradaVan.DradaVan.ModuleEnum mod = this.FiberLaser.selectedMod.Value;


                    myReport.Add_Sort(mod, "设置 - 基本信息（Info）");
                    // Rows with ActualHeight of 0 are skipped, so rows that are collapsed in the
                    // current layout stay out of the report.
                    for (int rowIndex = 0; rowIndex < this.grid_BaseInfo.RowDefinitions.Count; rowIndex++)
                    {
                        if (this.grid_BaseInfo.RowDefinitions.ElementAt(rowIndex).ActualHeight > 0)
                        {
                            string label;
                            // Column 0 of a row holds its caption and column 1 holds its value.
                            // The control types are tried in the order TextBox, ComboBox,
                            // DatePicker, time picker, and the first one found on the row decides
                            // the format.
                            MyClass.FindUI.ExistUI_Label(this.grid_BaseInfo, rowIndex, 0, out label);



                            string str_val_TextBox;
                            string str_val_comboBox;
                            DateTime? dt_val;
                            int hour, minute, second;
                            if (MyClass.FindUI.ExistUI_TextBox(this.grid_BaseInfo, rowIndex, 1, out str_val_TextBox))
                            {
                                myReport.Add_Row(mod, label, str_val_TextBox);
                            }
                            else if (MyClass.FindUI.ExistUI_ComboBox(this.grid_BaseInfo, rowIndex, 1, out str_val_comboBox))
                            {
                                myReport.Add_Row(mod, label, str_val_comboBox);
                            }
                            else if (MyClass.FindUI.ExistUI_DatePicker(this.grid_BaseInfo, rowIndex, 1, out dt_val))
                            {
                                // An empty DatePicker is still reported, as a row with a null
                                // value.
                                if (dt_val == null)
                                {
                                    myReport.Add_Row(mod, label, null);
                                }
                                else
                                {
                                    myReport.Add_Row(mod, label, dt_val.Value.ToString("yyyy/MM/dd"));
                                }
                            }
                            else if (MyClass.FindUI.ExistUI_MyTimeSpanPicker(this.grid_BaseInfo, rowIndex, 1, out hour, out minute, out second))
                            {
                                // The parts are joined without zero padding, so 9 h 5 min 3 s
                                // becomes "9:5:3".
                                string timeStr = hour + ":" + minute + ":" + second;
                                myReport.Add_Row(mod, label, timeStr);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Writes the base-info grid and adds an expected value and a pass/fail flag to rows 1, 3,
        /// 7, 11, 13, 15 and 21. Other TextBox and ComboBox rows are written plain. DatePicker and
        /// time-picker rows other than those listed are not written at all.
        /// </summary>
        private void Write_Report_BaseInfo()
        {
            if (this.myReport != null)
            {
                if (this.FiberLaser.selectedMod != null)
                {
                    DradaVan.DradaVan.ModuleEnum mod = this.FiberLaser.selectedMod.Value;
                    myReport.Add_Sort(mod, "设置 - 基本信息（Info）");
                    string str_Model, str_PN;
                    // The server lookup by serial number is done once, before the loop. It
                    // supplies the expected model and PN that rows 1 and 7 compare against, and
                    // its result is isThereData.
                    var isThereData = MyClass.ScanCode.Get_Model_PN_Making_Machine(this.FiberLaser.dic_Module[mod].SN, out str_Model, out str_PN);
                    for (int rowIndex = 0; rowIndex < this.grid_BaseInfo.RowDefinitions.Count; rowIndex++)
                    {
                        if (this.grid_BaseInfo.RowDefinitions.ElementAt(rowIndex).ActualHeight > 0)
                        {
                            string label;
                            MyClass.FindUI.ExistUI_Label(this.grid_BaseInfo, rowIndex, 0, out label);



                            string str_val_TextBox;
                            string str_val_comboBox;
                            DateTime? dt_val;
                            int hour, minute, second;
                            if (MyClass.FindUI.ExistUI_TextBox(this.grid_BaseInfo, rowIndex, 1, out str_val_TextBox))
                            {
                                // Row 3 has no value to compare. It passes, with an empty expected
                                // value, whenever the server lookup returned data.
                                if (rowIndex == 3)
                                {
                                    string hopingData = "未获取到服务器数据";
                                    bool compareResult = false;
                                    if (isThereData == true)
                                    {
                                        compareResult = true;
                                        hopingData = "";
                                    }
                                    myReport.Add_Row(mod, label, str_val_TextBox, hopingData, compareResult);
                                }
                                else if (rowIndex == 1)
                                {
                                    string hopingData = "未获取到服务器数据";
                                    bool compareResult = false;
                                    if (isThereData == true)
                                    {
                                        // The check compares the module's own PN property against
                                        // the server PN, not the text shown in the TextBox.
                                        // Without server data, the expected value is the "no
                                        // server data" message and the row fails.
                                        hopingData = str_PN;
                                        if (FiberLaser.dic_Module[mod].PN == str_PN)
                                        {
                                            compareResult = true;
                                        }
                                    }
                                    myReport.Add_Row(mod, label, str_val_TextBox, hopingData, compareResult);
                                }
                                else if (rowIndex == 21)
                                {
                                    // Row 21 passes when the module's total run time is at least
                                    // its total light-output time. For example, 3600 s of run time
                                    // against 1800 s of output passes.
                                    string hopingData = "运行时间 >= 出光时间";
                                    bool compareResult = false;
                                    uint? runTime = FiberLaser.dic_Module[mod].Run_Time_Total_Seconds;
                                    uint? outputTime = FiberLaser.dic_Module[mod].Output_Time_Total_Seconds;
                                    // A lifted uint? comparison with either side null is already
                                    // false, so rows whose times were never read always fail.
                                    if (runTime >= outputTime && (runTime != null && outputTime != null))
                                    {
                                        compareResult = true;
                                    }
                                    myReport.Add_Row(mod, label, str_val_TextBox, hopingData, compareResult);
                                }
                                else
                                {
                                    myReport.Add_Row(mod, label, str_val_TextBox);
                                }
                            }
                            else if (MyClass.FindUI.ExistUI_ComboBox(this.grid_BaseInfo, rowIndex, 1, out str_val_comboBox))
                            {
                                // Row 7 compares the machine type enum's name, taken from
                                // dic_MachineType, against the model string from the server.
                                if (rowIndex == 7)
                                {
                                    string hopingData = "未获取到服务器数据";
                                    bool compareResult = false;
                                    if (isThereData == true)
                                    {
                                        hopingData = str_Model;
                                        if (FiberLaser.dic_MachineType[mod].ToString() == str_Model)
                                        {
                                            compareResult = true;
                                        }
                                    }
                                    myReport.Add_Row(mod, label, str_val_comboBox, hopingData, compareResult);
                                }
                                else
                                {
                                    myReport.Add_Row(mod, label, str_val_comboBox);
                                }
                            }
                            else if (MyClass.FindUI.ExistUI_DatePicker(this.grid_BaseInfo, rowIndex, 1, out dt_val))
                            {
                                if (rowIndex == 11)
                                {
                                    // The production date on row 11 must be no later than now. Its
                                    // expected text is "<= " followed by today's date in
                                    // yyyy/MM/dd form, where '/' is the culture's date separator.
                                    string hopingData = "<= " + DateTime.Now.ToString("yyyy/MM/dd");
                                    string dt_str = null;
                                    bool compareResult = false;
                                    if (dt_val != null)
                                    {
                                        dt_str = dt_val.Value.ToString("yyyy/MM/dd");
                                        // The comparison is against DateTime.Now, including the
                                        // time of day, so a date picked as today passes while
                                        // tomorrow fails. An empty picker also fails.
                                        if (dt_val.Value <= DateTime.Now)
                                        {
                                            compareResult = true;
                                        }
                                    }
                                    myReport.Add_Row(mod, label, dt_str, hopingData, compareResult);
                                }
                                else if (rowIndex == 13)
                                {
                                    // Row 13 passes only when the picked date formats to exactly
                                    // today's date string.
                                    string hopingData = DateTime.Now.ToString("yyyy/MM/dd");
                                    string dt_str = null;
                                    bool compareResult = false;
                                    if (dt_val != null)
                                    {
                                        dt_str = dt_val.Value.ToString("yyyy/MM/dd");
                                        if (dt_str == hopingData)
                                        {
                                            compareResult = true;
                                        }
                                    }
                                    myReport.Add_Row(mod, label, dt_str, hopingData, compareResult);
                                }
                            }
                            else if (MyClass.FindUI.ExistUI_MyTimeSpanPicker(this.grid_BaseInfo, rowIndex, 1, out hour, out minute, out second))
                            {
                                // Row 15 checks the time picker against the PC clock.
                                if (rowIndex == 15)
                                {
                                    DateTime now = DateTime.Now;

                                    // The picked time is placed on today's date, so the gap is
                                    // measured within a single day.
                                    DateTime dt_val2 = new DateTime(now.Year, now.Month, now.Day, hour, minute, second);

                                    string hopingData = now.ToString("HH:mm:ss");
                                    string str = dt_val2.ToString("HH:mm:ss");

                                    bool compareResult = false;

                                    // The row passes when the picked time is under five minutes
                                    // away in either direction. With now at 10:00:00, a picked
                                    // time of 10:04:30 is 4.5 minutes off and passes, while
                                    // 10:05:00 fails.
                                    if (Math.Abs((dt_val2 - now).TotalMinutes) < 5)
                                    {
                                        compareResult = true;
                                    }
                                    myReport.Add_Row(mod, label, str, hopingData, compareResult);

                                }
                            }
                        }
                    }
                }

            }
        }
        /// <summary>
        /// Writes the reference-point grid. Its layout is caption in column 1, control in column 2
        /// or 3, and second caption in column 4. Multi-value rows are expanded only for MFMC or
        /// FPGA machine types.
        /// </summary>
        private void Write_Report_Ref()
        {
            if (this.myReport != null)
            {
                if (this.FiberLaser.selectedMod != null)
                {
                    DradaVan.DradaVan.ModuleEnum mod = this.FiberLaser.selectedMod.Value;

                    myReport.Add_Sort(mod, "设置 - 参考点");
                    for (int rowIndex = 0; rowIndex < this.grid_Ref.RowDefinitions.Count; rowIndex++)
                    {
                        if (this.grid_Ref.RowDefinitions.ElementAt(rowIndex).ActualHeight > 0)
                        {
                            double setPoint;
                            double? warrning;
                            double realPoint;

                            string str_val_TextBox;
                            // A numeric control in column 2 gives a full row with setpoint,
                            // warning and real value. Rows 55 and 57 use fixed captions in place
                            // of the grid label.
                            if (MyClass.FindUI.ExistUI_MyNumericUpDown(this.grid_Ref, rowIndex, 2, out setPoint, out warrning, out realPoint))
                            {
                                string label;
                                if (rowIndex == 55)
                                {
                                    label = "水冷机-高温水设定值";
                                }
                                else if (rowIndex == 57)
                                {
                                    label = "水冷机-低温水设定值";
                                }
                                else
                                {
                                    MyClass.FindUI.ExistUI_Label(this.grid_Ref, rowIndex, 1, out label);
                                }


                                string label2;
                                // The second caption is read from column 4 here. The alarm-point
                                // grid reads it from column 3.
                                MyClass.FindUI.ExistUI_Label(this.grid_Ref, rowIndex, 4, out label2);
                                myReport.Add_Row(mod, label, label2, setPoint, warrning, realPoint);
                            }
                            else if (MyClass.FindUI.ExistUI_ComboBox(this.grid_Ref, rowIndex, 2, out str_val_TextBox) &&
                                !MyClass.FindUI.ExistUI_MyNumericUpDown(this.grid_Ref, rowIndex, 3, out realPoint))
                            {
                                // This branch takes a choice in column 2 that has no numeric
                                // control in column 3 and reports it as plain label/text. Rows
                                // that have both fall to the machine-specific branch below.
                                string label;
                                MyClass.FindUI.ExistUI_Label(this.grid_Ref, rowIndex, 1, out label);
                                myReport.Add_Row(mod, label, str_val_TextBox);
                            }
                            else
                            {
                                // Rows with a combo and a numeric control together are reported
                                // only for the rows handled below. For any other machine type, or
                                // any other row index, they produce no report row.
                                if (DradaVan.DradaVan.IsMFMC(this.FiberLaser.dic_MachineType[mod]))
                                {
                                    // For multi-module (MFMC) machines, row 7 becomes one report row per combo_RefNo
                                    // item, with item i read from property Fwd_Ref(i+1). An item
                                    // with no matching property throws inside the try and is
                                    // skipped. A value that is not a double is reported as null.
                                    if (rowIndex == 7)
                                    {
                                        if (MyClass.FindUI.ExistUI_ComboBox(this.grid_Ref, rowIndex, 2, out str_val_TextBox) && MyClass.FindUI.ExistUI_MyNumericUpDown(this.grid_Ref, rowIndex, 3, out setPoint, out warrning, out realPoint))
                                        {
                                            string label;
                                            MyClass.FindUI.ExistUI_Label(this.grid_Ref, rowIndex, 1, out label);


                                            string label2;
                                            MyClass.FindUI.ExistUI_Label(this.grid_Ref, rowIndex, 4, out label2);

                                            for (int i = 0; i < this.combo_RefNo.Items.Count; i++)
                                            {
                                                try
                                                {
                                                    // For i = 0 the property read is Fwd_Ref1. Each item
                                                    // is labelled with its ComboBoxItem caption, and all
                                                    // items share the setpoint and warning from the
                                                    // row's numeric control.
                                                    object refNo = typeof(DradaVan.DradaVan.buf_Module).GetProperty("Fwd_Ref" + (i + 1)).GetValue(FiberLaser.dic_Module[mod]);



                                                    myReport.Add_Row(mod, label + ": " + (this.combo_RefNo.Items[i] as ComboBoxItem).Content, label2,
                                                        setPoint, warrning, refNo as double?);
                                                }
                                                catch
                                                { }
                                            }

                                        }
                                    }
                                    // Row 13 has a switch and a value. When the switch text is
                                    // "使能" the numeric values are reported, and otherwise only the
                                    // switch text is.
                                    if (rowIndex == 13)
                                    {
                                        if (MyClass.FindUI.ExistUI_ComboBox(this.grid_Ref, rowIndex, 2, out str_val_TextBox) && MyClass.FindUI.ExistUI_MyNumericUpDown(this.grid_Ref, rowIndex, 3, out setPoint, out warrning, out realPoint))
                                        {
                                            string label;
                                            MyClass.FindUI.ExistUI_Label(this.grid_Ref, rowIndex, 1, out label);


                                            string label2;
                                            MyClass.FindUI.ExistUI_Label(this.grid_Ref, rowIndex, 4, out label2);
                                            if (str_val_TextBox == "使能")
                                            {
                                                myReport.Add_Row(mod, label, label2, setPoint, warrning, realPoint);
                                            }
                                            else
                                            {
                                                myReport.Add_Row(mod, label, str_val_TextBox);
                                            }

                                        }
                                    }
                                    else if (rowIndex == 71)
                                    {
                                        if (MyClass.FindUI.ExistUI_ComboBox(this.grid_Ref, rowIndex, 2, out str_val_TextBox) && MyClass.FindUI.ExistUI_MyNumericUpDown(this.grid_Ref, rowIndex, 3, out setPoint, out warrning, out realPoint))
                                        {
                                            string label;
                                            MyClass.FindUI.ExistUI_Label(this.grid_Ref, rowIndex, 1, out label);

                                            string label2;
                                            MyClass.FindUI.ExistUI_Label(this.grid_Ref, rowIndex, 4, out label2);

                                            // One report row is written per combo_PD_No_MB item,
                                            // using PDs_Gain_MB[i] by position. Unlike row 7 there
                                            // is no try here, so an exception from the index or
                                            // the cast leaves this method and ends the rest of the
                                            // report.
                                            for (int i = 0; i < this.combo_PD_No_MB.Items.Count; i++)
                                            {
                                                myReport.Add_Row(mod, label + ": " + (this.combo_PD_No_MB.Items[i] as ComboBoxItem).Content, label2,
                                                    setPoint, warrning, this.FiberLaser.dic_Module[mod].PDs_Gain_MB[i]);
                                            }
                                        }
                                    }
                                }
                                else if (DradaVan.DradaVan.IsFPGA(this.FiberLaser.dic_MachineType[mod]))
                                {
                                    // FPGA machines expand row 61 into one row per combo_PD_No
                                    // item.
                                    if (rowIndex == 61)
                                    {
                                        if (MyClass.FindUI.ExistUI_ComboBox(this.grid_Ref, rowIndex, 2, out str_val_TextBox) && MyClass.FindUI.ExistUI_MyNumericUpDown(this.grid_Ref, rowIndex, 3, out setPoint, out warrning, out realPoint))
                                        {
                                            string label;
                                            MyClass.FindUI.ExistUI_Label(this.grid_Ref, rowIndex, 1, out label);

                                            string label2;
                                            MyClass.FindUI.ExistUI_Label(this.grid_Ref, rowIndex, 4, out label2);

                                            for (int i = 0; i < this.combo_PD_No.Items.Count; i++)
                                            {
                                                try
                                                {
                                                    // Item i reads property PD(i+1)_Gain, so i = 0 reads
                                                    // PD1_Gain. A missing property throws inside the try
                                                    // and skips only that item.
                                                    object pdGain = typeof(DradaVan.DradaVan.buf_Module).GetProperty(
                                                        "PD" + (i + 1) + "_Gain").GetValue(FiberLaser.dic_Module[mod]);

                                                    // A value that is not a byte becomes null through
                                                    // "as byte?", and the row is still written.
                                                    myReport.Add_Row(mod, label + ": " + (this.combo_PD_No.Items[i] as ComboBoxItem).Content, label2,
                                                        setPoint, warrning, pdGain as byte?);
                                                }
                                                catch
                                                { }
                                            }

                                        }
                                    }
                                }

                            }

                        }
                    }

                }

            }
        }
        /// <summary>
        /// Writes the alarm-point grid under its own heading. Visible rows with a numeric control
        /// in column 2 give setpoint, warning and real-value rows. Rows with a ComboBox there give
        /// label/text rows, and other rows are left out.
        /// </summary>
        private void Write_Report_Thr()
        {
            if (this.myReport != null)
            {
                if (this.FiberLaser.selectedMod != null)
                {
                    DradaVan.DradaVan.ModuleEnum mod = this.FiberLaser.selectedMod.Value;


                    myReport.Add_Sort(mod, "设置 - 报警点");
                    for (int rowIndex = 0; rowIndex < this.grid_Thr.RowDefinitions.Count; rowIndex++)
                    {
                        if (this.grid_Thr.RowDefinitions.ElementAt(rowIndex).ActualHeight > 0)
                        {
                            double setPoint;
                            double? warrning;
                            double realPoint;
                            // The caption is in column 1 and the second caption in column 3. The
                            // reference grid uses column 4 for the second caption.
                            if (MyClass.FindUI.ExistUI_MyNumericUpDown(this.grid_Thr, rowIndex, 2, out setPoint, out warrning, out realPoint))
                            {
                                string label;
                                MyClass.FindUI.ExistUI_Label(this.grid_Thr, rowIndex, 1, out label);
                                string label2;
                                MyClass.FindUI.ExistUI_Label(this.grid_Thr, rowIndex, 3, out label2);
                                myReport.Add_Row(mod, label, label2, setPoint, warrning, realPoint);
                            }
                            else
                            {
                                string str_val_TextBox;
                                if (MyClass.FindUI.ExistUI_ComboBox(this.grid_Thr, rowIndex, 2, out str_val_TextBox))
                                {
                                    string label;
                                    MyClass.FindUI.ExistUI_Label(this.grid_Thr, rowIndex, 1, out label);
                                    myReport.Add_Row(mod, label, str_val_TextBox);
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Shows the password as plain text. The current password is copied into the TextBox before
        /// the swap, so the visible text matches what was typed.
        /// </summary>
        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                this.tb_Password.Text = this.passwordBox1.Password;
                // Hidden, unlike Collapsed, keeps the control's layout space, so the two boxes can
                // share one spot without the layout shifting.
                this.passwordBox1.Visibility = Visibility.Hidden;
                this.tb_Password.Visibility = Visibility.Visible;

            }
            catch { }
        }

        /// <summary>
        /// Copies any edits made in plain-text view back into the PasswordBox before hiding the
        /// TextBox again, so the password survives switching views in either direction.
        /// </summary>
        private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            try
            {
                this.passwordBox1.Password = this.tb_Password.Text;
                this.tb_Password.Visibility = Visibility.Hidden;
                this.passwordBox1.Visibility = Visibility.Visible;
            }
            catch
            {
            }
        }
    }
}
