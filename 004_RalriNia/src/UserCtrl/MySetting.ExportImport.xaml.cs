/*
 * Turns the visible rows of the reference-point and alarm-point grids into comma-separated text,
 * and writes imported row values back onto the settings controls. Export walks each grid row and
 * reads its label, combo box, numeric box and unit cells through MyClass.FindUI. Every line goes
 * through the GetItemStr overloads, which all end in one five-column formatter. For the main
 * control board and FPGA machine types, some rows are left out of the generic walk and are written
 * afterwards as one line per sub-item, with values from FiberLaser.dic_Module. Import runs the
 * other way: it picks the target control by the same grid row index that export can write in its
 * first column.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DradaVan;

namespace RalriNia.UserCtrl
{
    using DradaVan = global::DradaVan.DradaVan;
    /// <summary>
    /// MySetting.xaml 的交互逻辑
    /// </summary>
    public partial class MySetting : UserControl
    {
        /// <summary>
        /// Builds the reference-point section. A generic pass over grid_Ref comes first. Then
        /// module-specific rows are appended whose values come from the stored module data rather
        /// than from the visible controls, so those rows are exported once per sub-item.
        /// </summary>
        private string Get_Export_Ref()
        {
            // The section header line is followed by a blank line, and each item line after it
            // ends with its own newline.
            string str = "\n\n参考点,\n\n";

            // Both flags are false when no module is selected. The FPGA flag is also false for the
            // main control board, so at most one of the two exclusion sets applies in the loop.
            bool isMainCtrlBoard = FiberLaser.selectedMod != null && FiberLaser.selectedMod.Value == DradaVan.ModuleEnum.MainCtrlBoard;
            // The machine-type entry is checked for null before it is passed to DradaVan.IsFPGA.
            bool isFPGA = FiberLaser.selectedMod != null && !isMainCtrlBoard && FiberLaser.dic_MachineType[FiberLaser.selectedMod.Value] != null && DradaVan.IsFPGA(FiberLaser.dic_MachineType[FiberLaser.selectedMod.Value]);

            // Rows are visited in grid order, so the exported line order follows the layout of the
            // grid.
            for (int i = 0; i < grid_Ref.RowDefinitions.Count; i++)
            {
                // Rows that are collapsed or hidden have zero actual height and are left out. The
                // export therefore depends on which rows the current module shows.
                if (grid_Ref.RowDefinitions.ElementAt(i).ActualHeight > 0)
                {
                    // A numeric box in column 2 marks a plain value row. Column 1 holds its label
                    // and column 4 holds its unit.
                    if (MyClass.FindUI.ExistUI_MyNumericUpDown(grid_Ref, i, 2, out double val1))
                    {
                        string itemHeader;
                        // Rows 55 and 57 get fixed headers instead of the text of their column 1
                        // label.
                        if (i == 55)
                            itemHeader = "水冷机-高温水设定值";
                        else if (i == 57)
                            itemHeader = "水冷机-低温水设定值";
                        else
                            MyClass.FindUI.ExistUI_Label(grid_Ref, i, 1, out itemHeader);

                        // When column 4 has no label, unit keeps whatever ExistUI_Label puts into
                        // its out parameter.
                        MyClass.FindUI.ExistUI_Label(grid_Ref, i, 4, out string unit);
                        str += GetItemStr(i, itemHeader, val1, unit);
                    }
                    else if (MyClass.FindUI.ExistUI_ComboBox(grid_Ref, i, 2, out string num) && !MyClass.FindUI.ExistUI_MyNumericUpDown(grid_Ref, i, 3, out double val2))
                    {
                        // A combo box with no numeric box in column 3 is a choice-only row. The
                        // three-argument overload puts the selected text in the value column and
                        // leaves the number column empty.
                        MyClass.FindUI.ExistUI_Label(grid_Ref, i, 1, out string itemHeader);
                        str += GetItemStr(i, itemHeader, num); ;
                    }
                    else if (!(isMainCtrlBoard && (i == 7 || i == 13 || i == 71)) && !(isFPGA && i == 61) &&
                        MyClass.FindUI.ExistUI_ComboBox(grid_Ref, i, 2, out string numC) && MyClass.FindUI.ExistUI_MyNumericUpDown(grid_Ref, i, 3, out double valC))
                    {
                        // A combo box with a numeric box is written as number plus value. Rows 7,
                        // 13 and 71 on the main control board and row 61 on FPGA types are skipped
                        // here and written in the block below.
                        MyClass.FindUI.ExistUI_Label(grid_Ref, i, 1, out string itemHeader);
                        MyClass.FindUI.ExistUI_Label(grid_Ref, i, 4, out string unit);
                        // numC is the combo text and valC is the number currently shown, so only
                        // the currently selected sub-item is exported for these rows.
                        str += GetItemStr(i, itemHeader, numC, valC, unit);
                    }
                }
            }

            // The module-specific rows are appended after the generic pass, so they appear at the
            // end of the section rather than in grid order.
            if (FiberLaser.selectedMod != null)
            {
                DradaVan.ModuleEnum modEnum = FiberLaser.selectedMod.Value;
                if (modEnum == DradaVan.ModuleEnum.MainCtrlBoard)
                {
                    //合束器正向参考点 
                    {
                        // Row 7 is exported only if its combo box and numeric box both exist. It
                        // then produces four lines with fixed sub-labels, and the values come from
                        // Fwd_Ref1 to Fwd_Ref4 of the stored module, not from the numeric box.
                        int i = 7;
                        if (grid_Ref.RowDefinitions.ElementAt(i).ActualHeight > 0)
                        {
                            if (MyClass.FindUI.ExistUI_ComboBox(grid_Ref, i, 2, out string num))
                            {
                                if (MyClass.FindUI.ExistUI_MyNumericUpDown(grid_Ref, i, 3, out double val1))
                                {
                                    MyClass.FindUI.ExistUI_Label(grid_Ref, i, 1, out string itemHeader);
                                    MyClass.FindUI.ExistUI_Label(grid_Ref, i, 4, out string unit);

                                    // The object cast selects the overload that takes an object
                                    // and a nullable value. That overload turns the label into
                                    // text and writes an empty value column when the value is
                                    // null.
                                    str += GetItemStr(i, itemHeader, (object)" 1/6/7", FiberLaser.dic_Module[modEnum].Fwd_Ref1, unit);
                                    str += GetItemStr(i, itemHeader, (object)" 2", FiberLaser.dic_Module[modEnum].Fwd_Ref2, unit); ;
                                    str += GetItemStr(i, itemHeader, (object)" 3/4/5", FiberLaser.dic_Module[modEnum].Fwd_Ref3, unit);
                                    str += GetItemStr(i, itemHeader, (object)" 合束器", FiberLaser.dic_Module[modEnum].Fwd_Ref4, unit);
                                }
                            }
                        }
                    }
                    //主叠加-合束器正向参考点
                    {
                        // Row 13 is written the same way as in the generic pass. Here it is placed
                        // after the four row-7 lines.
                        int i = 13;
                        if (grid_Ref.RowDefinitions.ElementAt(i).ActualHeight > 0)
                        {
                            if (MyClass.FindUI.ExistUI_ComboBox(grid_Ref, i, 2, out string num) && MyClass.FindUI.ExistUI_MyNumericUpDown(grid_Ref, i, 3, out double val))
                            {
                                MyClass.FindUI.ExistUI_Label(grid_Ref, i, 1, out string itemHeader);
                                MyClass.FindUI.ExistUI_Label(grid_Ref, i, 4, out string unit);
                                str += GetItemStr(i, itemHeader, num, val, unit);
                            }
                        }
                    }
                    //Module增益-多个PD
                    {
                        // Row 71 expands into one line for each PD listed in combo_PD_No_MB.
                        int i = 71;
                        if (grid_Ref.RowDefinitions.ElementAt(i).ActualHeight > 0)
                        {
                            if (MyClass.FindUI.ExistUI_ComboBox(grid_Ref, i, 2, out string num) && MyClass.FindUI.ExistUI_MyNumericUpDown(grid_Ref, i, 3, out double val))
                            {
                                MyClass.FindUI.ExistUI_Label(grid_Ref, i, 1, out string itemHeader);
                                MyClass.FindUI.ExistUI_Label(grid_Ref, i, 4, out string unit);
                                // PDs_Gain_MB is indexed by the same position as the combo item.
                                // It must therefore hold at least as many entries as the combo has
                                // items. With three items, for example, j runs 0, 1, 2 and reads
                                // gains 0 to 2.
                                for (int j = 0; j < combo_PD_No_MB.Items.Count; j++)
                                    str += GetItemStr(i, itemHeader, combo_PD_No_MB.Items[j], FiberLaser.dic_Module[modEnum].PDs_Gain_MB[j], unit);
                            }
                        }
                    }
                }
                else if (FiberLaser.dic_MachineType[modEnum] != null && DradaVan.IsFPGA(FiberLaser.dic_MachineType[modEnum]))
                {
                    //PD增益-多个PD
                    {
                        // Row 61 on FPGA machine types expands into eight lines. Each line pairs
                        // one of the first eight combo_PD_No items with PD1_Gain to PD8_Gain, so
                        // the combo needs at least eight items.
                        int i = 61;
                        if (grid_Ref.RowDefinitions.ElementAt(i).ActualHeight > 0)
                        {
                            if (MyClass.FindUI.ExistUI_ComboBox(grid_Ref, i, 2, out string num) && MyClass.FindUI.ExistUI_MyNumericUpDown(grid_Ref, i, 3, out double val))
                            {
                                MyClass.FindUI.ExistUI_Label(grid_Ref, i, 1, out string itemHeader);
                                MyClass.FindUI.ExistUI_Label(grid_Ref, i, 4, out string unit);
                                // Each combo item goes through the object overload, so a
                                // ComboBoxItem contributes its Content text.
                                str += GetItemStr(i, itemHeader, combo_PD_No.Items[0], FiberLaser.dic_Module[modEnum].PD1_Gain, unit);
                                str += GetItemStr(i, itemHeader, combo_PD_No.Items[1], FiberLaser.dic_Module[modEnum].PD2_Gain, unit);
                                str += GetItemStr(i, itemHeader, combo_PD_No.Items[2], FiberLaser.dic_Module[modEnum].PD3_Gain, unit);
                                str += GetItemStr(i, itemHeader, combo_PD_No.Items[3], FiberLaser.dic_Module[modEnum].PD4_Gain, unit);
                                str += GetItemStr(i, itemHeader, combo_PD_No.Items[4], FiberLaser.dic_Module[modEnum].PD5_Gain, unit);
                                str += GetItemStr(i, itemHeader, combo_PD_No.Items[5], FiberLaser.dic_Module[modEnum].PD6_Gain, unit);
                                str += GetItemStr(i, itemHeader, combo_PD_No.Items[6], FiberLaser.dic_Module[modEnum].PD7_Gain, unit);
                                str += GetItemStr(i, itemHeader, combo_PD_No.Items[7], FiberLaser.dic_Module[modEnum].PD8_Gain, unit);
                            }
                        }
                        // The FPGA branch returns the same string as the end of the method.
                        return str;
                    }
                }
            }

            return str;
        }


        /// <summary>
        /// Builds the alarm-point section from grid_Thr. In this grid the unit sits in column 3,
        /// one column left of where grid_Ref keeps it.
        /// </summary>
        private string Get_Export_Thr()
        {
            string str = "\n\n报警点,\n\n";

            for (int i = 0; i < grid_Thr.RowDefinitions.Count; i++)
            {
                // Hidden rows are skipped in the same way as in the reference grid.
                if (grid_Thr.RowDefinitions.ElementAt(i).ActualHeight > 0)
                {
                    // A numeric box in column 2 gives a value row with the unit from column 3.
                    if (MyClass.FindUI.ExistUI_MyNumericUpDown(grid_Thr, i, 2, out double val))
                    {
                        MyClass.FindUI.ExistUI_Label(grid_Thr, i, 1, out string itemHeader);
                        MyClass.FindUI.ExistUI_Label(grid_Thr, i, 3, out string unit);
                        str += GetItemStr(i, itemHeader, val, unit);
                    }
                    else if (MyClass.FindUI.ExistUI_ComboBox(grid_Thr, i, 2, out string id))
                    {
                        // Any other row with a combo box in column 2 is written with its selected
                        // text in the value column and no unit.
                        MyClass.FindUI.ExistUI_Label(grid_Thr, i, 1, out string itemHeader);
                        str += GetItemStr(i, itemHeader, id);
                    }
                }
            }
            // If no row is visible, only the header line and blank lines are returned.
            return str;
        }

        /// <summary>
        /// Choice-only line: both the number and unit columns are empty.
        /// </summary>
        private string GetItemStr(int row, string itemHeader, string value)
        {
            return GetItemStr(row, itemHeader, "", value, "");
        }

        /// <summary>
        /// Value-only line: the number column is empty.
        /// </summary>
        private string GetItemStr(int row, string itemHeader, double value, string unit)
        {
            return GetItemStr(row, itemHeader, "", value, unit);
        }

        /// <summary>
        /// double.ToString follows the current culture, so the decimal separator in the output
        /// depends on the machine's regional settings.
        /// </summary>
        private string GetItemStr(int row, string itemHeader, string num, double value, string unit)
        {
            return GetItemStr(row, itemHeader, num, value.ToString(), unit);
        }

        /// <summary>
        /// Accepts either a ComboBoxItem or any other object as the sub-item label. A null nullable
        /// value formats as an empty string, so the line keeps all its columns.
        /// </summary>
        private string GetItemStr(int row, string itemHeader, object obj, double? value, string unit)
        {
            string num;
            // A ComboBoxItem's own ToString would include its type name, so its Content is used
            // instead.
            if (obj is ComboBoxItem itemOb)
                num = itemOb.Content.ToString();
            else
                num = obj.ToString();

            return GetItemStr(row, itemHeader, num, value.ToString(), unit);
        }

        /// <summary>
        /// Shared formatter that every other overload ends in. With showLineNum on, row 5, header
        /// "X", number "" and value "1.5" with unit "A" gives "5,X,,1.5,A,\n". With it off, the
        /// same call gives ",X,,1.5,A,\n", so the column count stays the same either way.
        /// </summary>
        private string GetItemStr(int row, string itemHeader, string num, string value, string unit)
        {
            string str;

            // A negative row is written as an empty first column even when line numbers are shown.
            if (showLineNum)
                str = row < 0 ? "," : row + ",";
            else
                str = ",";

            // Every field is followed by a comma, so each line ends with a trailing comma before
            // its newline.
            str += itemHeader + ",";
            str += num + ",";
            str += value + ",";
            str += unit + ",";
            str += "\n";
            return str;
        }

        /// <summary>
        /// Only shows a message box with the text "Import"; no import is started from this
        /// callback.
        /// </summary>
        private void myEditButton_Import_Click_CallBack(object sender)
        {
            MessageBox.Show("Import");
        }

        /// <summary>
        /// Opens the file at path for reading and disposes the reader when the using block ends. An
        /// exception thrown inside the try is shown in a message box.
        /// </summary>
        private void DoCsv(string path)
        {
            using (StreamReader sr = new StreamReader(path))
            {
                try
                {

                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        /// <summary>
        /// Routes one imported value to its section by partNum: 1 for reference points, 2 for alarm
        /// points. Any other number does nothing, and the bool results of the import methods are
        /// dropped.
        /// </summary>
        private void Import(int partNum, int rowIndex, string childTxt, string valueStr)
        {
            // A null value, for example from a missing CSV cell, leaves every control unchanged.
            if (valueStr == null) return;
            switch (partNum)
            {
                // Section 0 is accepted and ignored here.
                case 0: //baseInfo
                    return;
                case 1: //Ref
                    Import_Ref(rowIndex, childTxt, valueStr);
                    return;
                case 2: //Thr
                    Import_Thr(rowIndex, childTxt, valueStr);
                    return;
            }
        }

        /// <summary>
        /// 导入基本信息
        /// </summary>
        /// <param name="rowIndex"></param>
        /// <param name="valueStr"></param>
        /// <returns></returns>
        private bool Import_BaseInfo(int rowIndex, string valueStr)
        {
            // Base-info rows are sorted by which index list holds them, and each list type is
            // validated before a row is matched to a control. A row that is in no list, or whose
            // index has no case, returns false.
            if (list_BaseInfo_Index_TextBox_Str.Contains(rowIndex))
            {
                switch (rowIndex)
                {
                    case 1:
                        return Import_TextBox(myEditButton_PN, text_PN, valueStr);
                    case 3:
                        return Import_TextBox(myEditButton_SN, text_SN, valueStr);
                    default:
                        return false;
                }
            }
            else if (list_BaseInfo_Index_TextBox_Value.Contains(rowIndex))
            {
                // The number is parsed only to check the text. Row 9 then writes the original
                // string, so "1.20" stays "1.20".
                double? value = null;
                try
                {
                    value = Convert.ToDouble(valueStr);
                }
                catch
                {
                    return false;
                }
                switch (rowIndex)
                {
                    case 9:
                        return Import_TextBox(myEditButton_Version, text_Version, valueStr);
                    default:
                        return false;
                }

            }
            else if (list_BaseInfo_Index_ComboBox.Contains(rowIndex))
            {
                switch (rowIndex)
                {
                    case 5:
                        return Import_ComboBox(myEditButton_ID, combo_ID, valueStr);
                    case 7:
                        return Import_ComboBox(myEditButton_Type, combo_Type, valueStr);
                    default:
                        return false;
                }
            }
            else if (list_BaseInfo_Index_DatePicker.Contains(rowIndex))
            {
                // Convert.ToDateTime parses using the current culture, so the accepted date
                // formats depend on regional settings.
                DateTime? value = null;
                try
                {
                    value = Convert.ToDateTime(valueStr);
                }
                catch
                {
                    return false;
                }

                switch (rowIndex)
                {
                    case 11:
                        return Import_DatePicker(myEditButton_ProductionDate, datePicker_ProductionDate, value.Value);
                    case 13:
                        return Import_DatePicker(myEditButton_MachineDate, datePicker_MachineDate, value.Value);
                    default:
                        return false;
                }
            }
            else if (list_BaseInfo_Index_TimePicker.Contains(rowIndex))
            {
                // Both the ASCII colon and the full-width colon are accepted as separators.
                // "12:30:05" becomes 12, 30 and 5, while "12：30" gives only two parts and is
                // rejected.
                var strs = valueStr.Split(new char[] { ':', '：' });
                if (strs.Length != 3)
                    return false;
                // Each part is parsed separately, so any single part that is not a number fails
                // the whole row.
                int? hour = null;
                int? minite = null;
                int? second = null;
                try
                {
                    hour = Convert.ToInt32(strs[0]);
                }
                catch
                {
                    return false;
                }
                try
                {
                    minite = Convert.ToInt32(strs[1]);
                }
                catch
                {
                    return false;
                }
                try
                {
                    second = Convert.ToInt32(strs[2]);
                }
                catch
                {
                    return false;
                }
                // Hour, minute and second are passed on unchanged, with no range check here.
                switch (rowIndex)
                {
                    case 15:
                        return Import_MyTimeSpanPicker(myEditButton_MachineTime, myTimeSpanPicker_MachineTime, hour.Value, minite.Value, second.Value);
                    default:
                        return false;
                }
            }
            else if (list_BaseInfo_Index_TextBox_Str_Individualization.Contains(rowIndex))
            {
                switch (rowIndex)
                {
                    case 17:
                        // Row 17 accepts both the Chinese and English wording of the encryption
                        // state. Only the not-encrypted and enable states trigger an action; every
                        // other text returns false.
                        if (valueStr == "待加密" || valueStr == "Non-Encrypted")
                        {
                            // The click handlers are called directly with a null sender and null
                            // event args.
                            myButton_ClearFlag_Click(null, null);
                            return true;
                        }
                        else if (valueStr == "加密使能" || valueStr == "Enable Encryption")
                        {
                            myButton_Marking_Click(null, null);
                            return true;
                        }
                        else if (valueStr == "加密启动" || valueStr == "Encryption Start")
                            return false;
                        else
                            return false;
                    // Row 19 acts only on the locked state, by running the first-lock handler.
                    // Unlocked or unknown text returns false.
                    case 19:
                        if (valueStr == "已锁定" || valueStr == "Locked")
                        {
                            myButton_FirstLock_Click(null, null);
                            return true;
                        }
                        else if (valueStr == "未锁定" || valueStr == "Unlocked")
                            return false;
                        else
                            return false;
                    // Row 21 is recognised but never imported.
                    case 21:
                        return false;
                    default:
                        return false;
                }
            }
            else
                return false;

        }

        /// <summary>
        /// 导入所有的参考点
        /// </summary>
        /// <param name="rowIndex"></param>
        /// <param name="valueStr"></param>
        /// <returns></returns>
        private bool Import_Ref(int rowIndex, string childTxt, string valueStr)
        {
            // value stays null unless the row index is in one of the three numeric lists.
            double? value = null;

            // Every case below that reads value.Value depends on its row being in one of these
            // lists, so the number has already been parsed. Unparsable text returns false before
            // any control is touched.
            if (list_RefIndex_Value.Contains(rowIndex) ||
                list_RefIndex_Enable_Value.Contains(rowIndex) ||
                list_RefIndex_Item_Value.Contains(rowIndex))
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

            // The case numbers are the grid_Ref row indexes, the same ones Get_Export_Ref can
            // write in its first column.
            switch (rowIndex)
            {
                case 1:
                    return Import_NumericUpDown(myEditButton_OverCurr, myNumericUpDown_OverCurr, value.Value);
                case 3:
                    return Import_NumericUpDown(myEditButton_OverCurr_PA, myNumericUpDown_OverCurr_PA, value.Value);
                case 5:
                    return Import_NumericUpDown(myEditButton_Forward, myNumericUpDown_Forward, value.Value);
                case 7:
                    // Row 7 and the other combo-plus-number rows pass childTxt, the sub-item text
                    // from the number column. The combo is switched to that sub-item before its
                    // value is set.
                    return Import_ComboBox_NumericUpDown(myEditButton_CombinerForward, combo_RefNo, childTxt, myNumericUpDown_CombinerForward, value.Value);
                case 9:
                    return Import_NumericUpDown(myEditButton_Bwd_no_load_Volt, myNumericUpDown_Bwd_no_load_Volt, value.Value);
                case 11:
                    return Import_NumericUpDown(myEditButton_Back, myNumericUpDown_Back, value.Value);
                case 13:
                    return Import_ComboBox_NumericUpDown(myEditButton_Back_Enable, combo_Back_Enable, childTxt , myNumericUpDown_Back_Delay, value.Value);
                case 15:
                    return Import_NumericUpDown(myEditButton_Back_Time, myNumericUpDown_Back_Time, value.Value);
                case 17:
                    // Rows 17, 81, 85 and 87 are choice-only. They take the raw text and do not
                    // use the parsed number.
                    return Import_ComboBox(myEditButton_Back_Points, combo_FPGA_Back_Enable, valueStr);
                case 19:
                    return Import_NumericUpDown(myEditButton_Bwd_Lock_Count, myNumericUpDown_Bwd_Lock_Count, value.Value);
                case 21:
                    return Import_NumericUpDown(myEditButton_Bwd_Lock_Cycle, myNumericUpDown_Bwd_Lock_Cycle, value.Value);
                case 23:
                    return Import_NumericUpDown(myEditButton_10Percent, myNumericUpDown_10percent, value.Value);
                case 25:
                    return Import_NumericUpDown(myEditButton_RedCurr, myNumericUpDown_RedCurr, value.Value);
                case 27:
                    return Import_NumericUpDown(myEditButton_FullPwrScaling_Outer, myNumericUpDown_FullPwrScaling_Outer, value.Value);
                case 29:
                    return Import_NumericUpDown(myEditButton_FullPwrScaling_Inter, myNumericUpDown_FullPwrScaling_Inter, value.Value);
                case 31:
                    return Import_NumericUpDown(myEditButton_K, myNumericUpDown_K, value.Value);
                case 33:
                    return Import_NumericUpDown(myEditButton_B, myNumericUpDown_B, value.Value);
                case 35:
                    return Import_NumericUpDown(myEditButton_PowerA, myNumericUpDown_PowerA, value.Value);
                case 37:
                    return Import_NumericUpDown(myEditButton_PowerB, myNumericUpDown_PowerB, value.Value);
                case 39:
                    return Import_NumericUpDown(myEditButton_PowerC, myNumericUpDown_PowerC, value.Value);
                case 41:
                    return Import_NumericUpDown(myEditButton_FullPwrScaling_MO, myNumericUpDown_FullPwrScaling_MO, value.Value);
                case 43:
                    return Import_NumericUpDown(myEditButton_Pout_MO, myNumericUpDown_Pout_MO, value.Value);
                case 45:
                    return Import_NumericUpDown(myEditButton_FullPwrScaling_PA, myNumericUpDown_FullPwrScaling_PA, value.Value);

                case 47:
                    return Import_NumericUpDown(myEditButton_Source_OpenDelay, myNumericUpDown_Source_OpenDelay, value.Value);
                case 49:
                    return Import_NumericUpDown(myEditButton_Source_CloseDelay, myNumericUpDown_Source_CloseDelay, value.Value);
                case 51:
                    return Import_NumericUpDown(myEditButton_Air_Temp, myNumericUpDown_Air_Temp, value.Value);
                case 53:
                    return Import_NumericUpDown(myEditButton_Air_Humi, myNumericUpDown_Air_Humi, value.Value);
                case 55:
                    return Import_NumericUpDown(myEditButton_Chiller_Target_High_Temp, myNumericUpDown_Chiller_Target_High_Temp, value.Value);
                case 57:
                    return Import_NumericUpDown(myEditButton_Chiller_Target_Low_Temp, myNumericUpDown_Chiller_Target_Low_Temp, value.Value);

                // Rows 61 and 71 are the PD gain rows that export writes once per PD. Each
                // imported line therefore sets the gain for the PD named in childTxt.
                case 61:
                    return Import_ComboBox_NumericUpDown(myEditButton_PD_Gain, combo_PD_No, childTxt, myNumericUpDown_PD_Gain, value.Value);
                case 63:
                    return Import_NumericUpDown(myEditButton_FPGA_Pwd_PD_Volt, myNumericUpDown_FPGA_Pwd_PD_Volt, value.Value);
                case 65:
                    return Import_ComboBox_NumericUpDown(myEditButton_Pump_Idle_Current, combo_Pump_Brand, childTxt, myNumericUpDown_Pump_Idle_Current, value.Value);
                case 67:
                    return Import_NumericUpDown(myEditButton_EX_Pwr_Display_Calibration, myNumericUpDown_EX_Pwr_Display_Calibration, value.Value);
                case 69:
                    return Import_NumericUpDown(myEditButton_Fwd_Lock_Count, myNumericUpDown_Fwd_Lock_Count, value.Value);
                case 71:
                    return Import_ComboBox_NumericUpDown(myEditButton_PD_Gain_MB, combo_PD_No_MB, childTxt, myNumericUpDown_PD_Gain_MB, value.Value);
                case 73:
                    return Import_NumericUpDown(myEditButton_External_Control_Power_Correction, myNumericUpDown_External_Control_Power_Correction, value.Value);
                case 75:
                    return Import_NumericUpDown(myEditButton_Current_Beforehand_1, myNumericUpDown_Current_Beforehand_1, value.Value);
                case 77:
                    return Import_NumericUpDown(myEditButton_Current_Beforehand_2, myNumericUpDown_Current_Beforehand_2, value.Value);
                case 79:
                    return Import_NumericUpDown(myEditButton_Current_Beforehand_TIM, myNumericUpDown_Current_Beforehand_TIM, value.Value);
                case 81:
                    return Import_ComboBox(myEditButton_MO_DAC_Enable, combo_MO_DAC_Enable, valueStr);
                case 83:
                    return Import_NumericUpDown(myEditButton_Power_Calibration_Coefficient, myNumericUpDown_Power_Calibration_Coefficient, value.Value);
                case 85:
                    return Import_ComboBox(myEditButton_Power_Calibration_Range, combo_Power_Calibration_Range, valueStr);
                case 87:
                    return Import_ComboBox(myEditButton_Power_Calibration_Enable, combo_Power_Calibration_Enable, valueStr);
                case 89:
                    return Import_NumericUpDown(myEditButton_Regular_Maintenance_Interval, myNumericUpDown_Regular_Maintenance_Interval, value.Value);
                case 91:
                    return Import_NumericUpDown(myEditButton_Light_Leak_RefVolt, myNumericUpDown_Light_Leak_RefVolt, value.Value);
                case 93:
                    return Import_ComboBox_NumericUpDown(myEditButton_Light_Leak_Enable_Time, combo_Light_Leak_Enable, childTxt, myNumericUpDown_Light_Leak_Time, value.Value);
                case 95:
                    return Import_NumericUpDown(myEditButton_Dehumidifier_Run_DewTemp, myNumericUpDown_Dehumidifier_Run_DewTemp, value.Value);

                // Rows with no case, such as 59, return false.
                default:
                    return false;
            }
        }
    }
}
