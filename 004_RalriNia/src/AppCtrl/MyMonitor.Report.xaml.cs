/*
 * Builds the monitor page's sections of a report. Most methods first return early when myReport is
 * null or FiberLaser.selectedMod has no value. They then check FiberLaser.myGroup and the selected
 * module to decide whether their section applies, and write a header whose text follows
 * MainWindow.isEnglish. Rows come from three sources: LED controls on the page, visible grid rows
 * read through FindUI, or shared FiberLaser data (dic_Module, alarmTimes, mainBoard_AlarmTimes,
 * buf_Current, buf_Temp). Main-board sections apply only to the high-power group with
 * MainCtrlBoard selected, while per-module sections apply to any selection other than
 * MainCtrlBoard, ALL included.
 */
using DradaVan;
using RalriNia.MyClass;
using RalriNia.UserCtrl;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace RalriNia.AppCtrl
{
    using DradaVan = global::DradaVan.DradaVan;

    /// <summary>
    /// MyMonitor.xaml 的交互逻辑
    /// </summary>
    public partial class MyMonitor : UserControl
    {
        /// <summary>
        /// 绘制报告时，写入外部信号信息
        /// </summary>
        private void Write_Report_External_Signal_Common()
        {
            // Without a report to write into there is nothing to do, so the method leaves before
            // reading any FiberLaser state.
            if (myReport == null)
            {
                return;
            }
            // The module key used for every Add_* call below comes from selectedMod, so no
            // selection means no section.
            if (!FiberLaser.selectedMod.HasValue)
            {
                return;
            }
            DradaVan.ModuleEnum mod = FiberLaser.selectedMod.Value;
            // The section is written in two cases: the mid-power group with ALL selected, or the
            // high-power group with MainCtrlBoard selected. Any other pairing writes nothing. This
            // method has no IsMFMC_DW branch, which Write_Report_External_Signal does.
            if ((FiberLaser.myGroup == DradaVan.GroupEnum.Mid_Power_中功率 && mod == DradaVan.ModuleEnum.ALL) || (FiberLaser.myGroup == DradaVan.GroupEnum.High_Power_高功率 && mod == DradaVan.ModuleEnum.MainCtrlBoard))
            {
                // Only the header text depends on the language flag. The LED rows below carry
                // their own text.
                if (MainWindow.isEnglish)
                {
                    myReport.Add_Sort_Status(mod, "Monitor - External Signal");
                }
                else
                {
                    myReport.Add_Sort_Status(mod, "监控 - 外部信号");
                }
                // The four external-signal LEDs are passed as controls, in the fixed order EN,
                // PWM, Ctrl, 10V, under the header just added.
                myReport.Add_Row_Status(mod, myLED_Ex_EN);
                myReport.Add_Row_Status(mod, myLED_Ex_PWM);
                myReport.Add_Row_Status(mod, myLED_Ex_Ctrl);
                myReport.Add_Row_Status(mod, myLED_Ex_10V);
            }
        }
        /// <summary>
        /// 绘制报告时，写入外部信号信息
        /// </summary>
        private void Write_Report_External_Signal()
        {
            // Same early exits as the other report writers: no report or no selected module means
            // no section.
            if (myReport == null)
            {
                return;
            }
            if (!FiberLaser.selectedMod.HasValue)
            {
                return;
            }
            DradaVan.ModuleEnum mod = FiberLaser.selectedMod.Value;
            // isAdd gathers the outcome of two different selection rules, so the header and rows
            // are written in only one place.
            bool isAdd = false;
            // When IsMFMC_DW is true, the group test is not used at all. Every selected module
            // except MainCtrlBoard gets the section, and that includes ALL.
            if (FiberLaser.IsMFMC_DW())
            {
                if (mod != DradaVan.ModuleEnum.MainCtrlBoard)
                {
                    isAdd = true;
                }
            }
            else
            {
                // Outside the IsMFMC_DW case, the rule matches
                // Write_Report_External_Signal_Common: mid-power with ALL, or high-power with
                // MainCtrlBoard.
                if ((FiberLaser.myGroup == DradaVan.GroupEnum.Mid_Power_中功率 && mod == DradaVan.ModuleEnum.ALL) || (FiberLaser.myGroup == DradaVan.GroupEnum.High_Power_高功率 && mod == DradaVan.ModuleEnum.MainCtrlBoard))
                {
                    isAdd = true;
                }
            }
            if (isAdd)
            {
                if (MainWindow.isEnglish)
                {
                    myReport.Add_Sort_Status(mod, "Monitor - External Signal");
                }
                else
                {
                    myReport.Add_Sort_Status(mod, "监控 - 外部信号");
                }
                // Rows go under the header in the same EN, PWM, Ctrl, 10V order as in the common
                // variant.
                myReport.Add_Row_Status(mod, myLED_Ex_EN);
                myReport.Add_Row_Status(mod, myLED_Ex_PWM);
                myReport.Add_Row_Status(mod, myLED_Ex_Ctrl);
                myReport.Add_Row_Status(mod, myLED_Ex_10V);
            }
        }
        /// <summary>
        /// 绘制报告时，除“外部信号”，其他状态灯
        /// </summary>
        private void Write_Report_Other_Status()
        {
            // Leave early when there is no report or no module selected. Otherwise this section is
            // written for any selected module.
            if (myReport == null)
            {
                return;
            }
            if (!FiberLaser.selectedMod.HasValue)
            {
                return;
            }
            DradaVan.ModuleEnum mod = FiberLaser.selectedMod.Value;
            // This header uses Add_Sort, not Add_Sort_Status. The rows that follow pass text,
            // status and a flag instead of whole LED controls.
            if (MainWindow.isEnglish)
            {
                myReport.Add_Sort(mod, "Monitor - Other Status");
            }
            else
            {
                myReport.Add_Sort(mod, "监控 - 其他状态");
            }
            // COM, Alarm and SD are written for every selected module. The last argument is true
            // for every row except Alarm.
            myReport.Add_Row(mod, myLED_COM.Text, myLED_COM.Status, true);
            myReport.Add_Row(mod, myLED_Alarm.Text, myLED_Alarm.Status, false);
            myReport.Add_Row(mod, myLED_SD.Text, myLED_SD.Status, true);
            // The remaining status rows belong to the same group and module pairing used by the
            // external-signal sections.
            if ((FiberLaser.myGroup == DradaVan.GroupEnum.Mid_Power_中功率 && mod == DradaVan.ModuleEnum.ALL) || (FiberLaser.myGroup == DradaVan.GroupEnum.High_Power_高功率 && mod == DradaVan.ModuleEnum.MainCtrlBoard))
            {
                myReport.Add_Row(mod, myLED_E_Stop.Text, myLED_E_Stop.Status, true);
                myReport.Add_Row(mod, myLED_Locked.Text, myLED_Locked.Status, true);
                myReport.Add_Row(mod, myLED_Expire.Text, myLED_Expire.Status, true);
                // Each optional row is reported only when its grid row has a declared Height above
                // zero, so a row set to height 0 stays out of the report. Here the declared Height
                // is tested, while the grid loops below test ActualHeight.
                if (row_SafeLock.Height.Value > 0)
                {
                    myReport.Add_Row(mod, myLED_SafeLock.Text, myLED_SafeLock.Status, true);
                }
                if (row_Air.Height.Value > 0)
                {
                    myReport.Add_Row(mod, myLED_Air.Text, myLED_Air.Status, true);
                }
                if (row_Dehumidifier.Height.Value > 0)
                {
                    myReport.Add_Row(mod, myLED_Dehumidifier.Text, myLED_Dehumidifier.Status, true);
                }
                if (row_Chiller.Height.Value > 0)
                {
                    myReport.Add_Row(mod, myLED_Chiller.Text, myLED_Chiller.Status, true);
                }
            }
        }
        /// <summary>
        /// 主板 绘制报告时，模块开关
        /// </summary>
        private void Write_Report_MB_ModSwitch()
        {
            // Leave early without a report or a selected module.
            if (myReport == null)
            {
                return;
            }
            if (!FiberLaser.selectedMod.HasValue)
            {
                return;
            }
            DradaVan.ModuleEnum mod = FiberLaser.selectedMod.Value;
            // Module switches are reported only for the high-power group with the main control
            // board selected.
            if (FiberLaser.myGroup == DradaVan.GroupEnum.High_Power_高功率 && mod == DradaVan.ModuleEnum.MainCtrlBoard)
            {
                if (MainWindow.isEnglish)
                {
                    myReport.Add_Sort_Status(mod, "Monitor - Module Switch");
                }
                else
                {
                    myReport.Add_Sort_Status(mod, "监控 - 模块开关");
                }
                // The header has already been added at this point. When Mod_Switch has no value, a
                // message box is shown and the section ends with no rows under that header.
                if (!FiberLaser.dic_Module[mod].Mod_Switch.HasValue)
                {
                    MessageBox.Show("数据还未准备就绪！", "模块开关");
                    return;
                }
                // Bit i of Mod_Switch gives the state of Mod i+1. For example, Mod_Switch = 5
                // (binary 101) gives Mod 1 on, Mod 2 off, Mod 3 on, and Mod 4 to Mod 12 off. Bits
                // above bit 11 are not read.
                for (int i = 0; i < 12; i++)
                {
                    // Shift binds tighter than &, so this evaluates as (value >> i) & 1.
                    if ((FiberLaser.dic_Module[mod].Mod_Switch.Value >> i & 1) == 1)
                    {
                        myReport.Add_Row_Status(mod, $"Mod {i + 1}", true);
                    }
                    else
                    {
                        myReport.Add_Row_Status(mod, $"Mod {i + 1}", false);
                    }
                }
            }
        }
        /// <summary>
        /// 绘制报告时，主板的 主电源
        /// </summary>
        private void Write_Report_MB_MainPower()
        {
            // Leave early without a report or a selected module.
            if (myReport == null)
            {
                return;
            }
            if (!FiberLaser.selectedMod.HasValue)
            {
                return;
            }
            DradaVan.ModuleEnum mod = FiberLaser.selectedMod.Value;
            // Part 1 of the main-board alarms is written only for high-power with MainCtrlBoard
            // selected.
            if (FiberLaser.myGroup == DradaVan.GroupEnum.High_Power_高功率 && mod == DradaVan.ModuleEnum.MainCtrlBoard)
            {
                if (MainWindow.isEnglish)
                {
                    myReport.Add_Sort(mod, "Monitor - Alarm part1");
                }
                else
                {
                    myReport.Add_Sort(mod, "监控 - 报警 part1");
                }
                // Every row of grid_MainPower is visited, but a row counts only when its
                // ActualHeight is positive. A collapsed row, or one not yet laid out by WPF, has
                // ActualHeight 0 and is skipped.
                for (int i = 0; i < grid_MainPower.RowDefinitions.Count; i++)
                {
                    if (grid_MainPower.RowDefinitions.ElementAt(i).ActualHeight > 0)
                    {
                        // The LED in column 0 supplies both the row title and its status. Rows
                        // without an LED in that cell produce nothing.
                        if (FindUI.ExistUI_MyLED(grid_MainPower, i, 0, out string strUI_Title, out MyLED.LED_Status ledUI_Status))
                        {
                            myReport.Add_Row(mod, strUI_Title, ledUI_Status, true);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 绘制报告时，主板的 PDs
        /// </summary>
        private void Write_Report_MB_PD()
        {
            // Leave early without a report or a selected module.
            if (myReport == null)
            {
                return;
            }
            if (!FiberLaser.selectedMod.HasValue)
            {
                return;
            }
            DradaVan.ModuleEnum mod = FiberLaser.selectedMod.Value;
            // Part 2 of the main-board alarms uses the same high-power and MainCtrlBoard condition
            // as part 1.
            if (FiberLaser.myGroup == DradaVan.GroupEnum.High_Power_高功率 && mod == DradaVan.ModuleEnum.MainCtrlBoard)
            {
                if (MainWindow.isEnglish)
                {
                    myReport.Add_Sort(mod, "Monitor - Alarm part2");
                }
                else
                {
                    myReport.Add_Sort(mod, "监控 - 报警 part2");
                }
                for (int i = 0; i < grid_MB_PD.RowDefinitions.Count; i++)
                {
                    if (grid_MB_PD.RowDefinitions.ElementAt(i).ActualHeight > 0)
                    {
                        // When combo_PD_No is visible, grid row 1 is not read from the UI.
                        // Write_Report_MB_PDs writes eight per-PD rows from FiberLaser data in its
                        // place.
                        if (i == 1 && combo_PD_No.Visibility == Visibility.Visible)
                        {
                            Write_Report_MB_PDs();
                        }
                        else
                        {
                            // In other visible rows, column 0 holds the LED, column 1 a TextBox
                            // with the value, and column 2 a Label with the unit.
                            if (FindUI.ExistUI_MyLED(grid_MB_PD, i, 0, out string strUI_Title, out MyLED.LED_Status ledUI_Status))
                            {
                                // The branch body is empty because only the out value is needed.
                                // An out argument is always assigned by the callee, so
                                // strUI_UP_Unit is passed on whatever this call returns.
                                if (FindUI.ExistUI_Label(grid_MB_PD, i, 2, out string strUI_UP_Unit))
                                {
                                }
                                // A report row is written only when the row has a TextBox in
                                // column 1.
                                if (FindUI.ExistUI_TextBox(grid_MB_PD, i, 1, out string strUI_value))
                                {
                                    double? upValue = null;
                                    try
                                    {
                                        upValue = Convert.ToDouble(strUI_value);
                                    }
                                    catch (Exception ex)
                                    {
                                    }
                                    // This Add_Row overload takes the unit, the nullable value and
                                    // the LED status, so unparsed values still produce a row.
                                    myReport.Add_Row(mod, strUI_Title, strUI_UP_Unit, upValue, ledUI_Status);
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 绘制报告时，主板的 PDs - 特定的PD
        /// </summary>
        private void Write_Report_MB_PDs()
        {
            // Passes num 0 to 7 to Write_Report_MB_PDs_1_8, giving seven single-PD rows followed
            // by the total. It has no null or selection checks of its own. It relies on
            // Write_Report_MB_PD having checked myReport before calling.
            for (int i = 0; i < 8; i++)
            {
                Write_Report_MB_PDs_1_8(i);
            }
        }
        /// <summary>
        /// 绘制报告时，主板的 PDs - 特定的PD - 0-7
        /// </summary>
        private void Write_Report_MB_PDs_0_7(int num)
        {
            // The module is fixed to MainCtrlBoard here rather than taken from selectedMod.
            DradaVan.ModuleEnum mod = DradaVan.ModuleEnum.MainCtrlBoard;
            string strTitle;
            // num 0 is titled as the total. Any other num appears directly in the title, so num 3
            // becomes "(3)". The English title overwrites the Chinese one.
            if (num == 0)
            {
                strTitle = "合束器前向光PD电压(总)";
                if (MainWindow.isEnglish)
                {
                    strTitle = "BC-Forward Volt(total)";
                }
            }
            else
            {
                strTitle = $"合束器前向光PD电压({num})";
                if (MainWindow.isEnglish)
                {
                    strTitle = $"BC-Forward Volt({num})";
                }
            }
            double? Fwd_PD = null;
            bool? alarmFWD = null;
            // num 0 pairs Fwd_PD with Combiner_PD. num 1 to 7 read PDs_Volt[num] with ForwardLight
            // of the same number. num 8 to 12 carry only an alarm flag and a null voltage. Any
            // other num leaves both null, and a row is still written.
            switch (num)
            {
                case 0:
                    Fwd_PD = FiberLaser.dic_Module[mod].Fwd_PD;
                    alarmFWD = FiberLaser.mainBoard_AlarmTimes.Combiner_PD;
                    break;
                case 1:
                    Fwd_PD = FiberLaser.dic_Module[mod].PDs_Volt[num];
                    alarmFWD = FiberLaser.mainBoard_AlarmTimes.ForwardLight1;
                    break;
                case 2:
                    Fwd_PD = FiberLaser.dic_Module[mod].PDs_Volt[num];
                    alarmFWD = FiberLaser.mainBoard_AlarmTimes.ForwardLight2;
                    break;
                case 3:
                    Fwd_PD = FiberLaser.dic_Module[mod].PDs_Volt[num];
                    alarmFWD = FiberLaser.mainBoard_AlarmTimes.ForwardLight3;
                    break;
                case 4:
                    Fwd_PD = FiberLaser.dic_Module[mod].PDs_Volt[num];
                    alarmFWD = FiberLaser.mainBoard_AlarmTimes.ForwardLight4;
                    break;
                case 5:
                    Fwd_PD = FiberLaser.dic_Module[mod].PDs_Volt[num];
                    alarmFWD = FiberLaser.mainBoard_AlarmTimes.ForwardLight5;
                    break;
                case 6:
                    Fwd_PD = FiberLaser.dic_Module[mod].PDs_Volt[num];
                    alarmFWD = FiberLaser.mainBoard_AlarmTimes.ForwardLight6;
                    break;
                case 7:
                    Fwd_PD = FiberLaser.dic_Module[mod].PDs_Volt[num];
                    alarmFWD = FiberLaser.mainBoard_AlarmTimes.ForwardLight7;
                    break;
                case 8:
                    Fwd_PD = null;
                    alarmFWD = FiberLaser.mainBoard_AlarmTimes.ForwardLight8;
                    break;
                case 9:
                    Fwd_PD = null;
                    alarmFWD = FiberLaser.mainBoard_AlarmTimes.ForwardLight9;
                    break;
                case 10:
                    Fwd_PD = null;
                    alarmFWD = FiberLaser.mainBoard_AlarmTimes.ForwardLight10;
                    break;
                case 11:
                    Fwd_PD = null;
                    alarmFWD = FiberLaser.mainBoard_AlarmTimes.ForwardLight11;
                    break;
                case 12:
                    Fwd_PD = null;
                    alarmFWD = FiberLaser.mainBoard_AlarmTimes.ForwardLight12;
                    break;
                default:
                    break;
            }
            // Every PD row uses the unit "V". Null voltage or alarm values are passed through as
            // they are.
            myReport.Add_Row(mod, strTitle, "V", Fwd_PD, alarmFWD);
        }
        /// <summary>
        /// 绘制报告时，主板的 PDs - 特定的PD - 1-8
        /// </summary>
        private void Write_Report_MB_PDs_1_8(int num)
        {
            // Like Write_Report_MB_PDs_0_7, this writes to MainCtrlBoard whatever module is
            // selected.
            DradaVan.ModuleEnum mod = DradaVan.ModuleEnum.MainCtrlBoard;
            // Titles are numbered num+1, and num 7 is relabelled as the total. For example, num 2
            // gives "(3)" and reads PDs_Volt[3] with ForwardLight3.
            string strTitle = $"合束器前向光PD电压({num + 1})";
            if (num == 7)
            {
                strTitle = $"合束器前向光PD电压(总)";
            }
            // The English branch repeats the same numbering, including the total for num 7, and
            // replaces the Chinese title.
            if (MainWindow.isEnglish)
            {
                strTitle = $"BC-Forward Volt({num + 1})";
                if (num == 7)
                {
                    strTitle = $"BC-Forward Volt(total)";
                }
            }
            double? Fwd_PD = null;
            bool? alarmFWD = null;
            // Compared with the 0_7 variant, the total moves to the end (num 7), and PDs_Volt is
            // indexed num+1, so the array slots 1 to 7 are read in order.
            switch (num)
            {
                case 0:
                    Fwd_PD = FiberLaser.dic_Module[mod].PDs_Volt[num + 1];
                    alarmFWD = FiberLaser.mainBoard_AlarmTimes.ForwardLight1;
                    break;
                case 1:
                    Fwd_PD = FiberLaser.dic_Module[mod].PDs_Volt[num + 1];
                    alarmFWD = FiberLaser.mainBoard_AlarmTimes.ForwardLight2;
                    break;
                case 2:
                    Fwd_PD = FiberLaser.dic_Module[mod].PDs_Volt[num + 1];
                    alarmFWD = FiberLaser.mainBoard_AlarmTimes.ForwardLight3;
                    break;
                case 3:
                    Fwd_PD = FiberLaser.dic_Module[mod].PDs_Volt[num + 1];
                    alarmFWD = FiberLaser.mainBoard_AlarmTimes.ForwardLight4;
                    break;
                case 4:
                    Fwd_PD = FiberLaser.dic_Module[mod].PDs_Volt[num + 1];
                    alarmFWD = FiberLaser.mainBoard_AlarmTimes.ForwardLight5;
                    break;
                case 5:
                    Fwd_PD = FiberLaser.dic_Module[mod].PDs_Volt[num + 1];
                    alarmFWD = FiberLaser.mainBoard_AlarmTimes.ForwardLight6;
                    break;
                case 6:
                    Fwd_PD = FiberLaser.dic_Module[mod].PDs_Volt[num + 1];
                    alarmFWD = FiberLaser.mainBoard_AlarmTimes.ForwardLight7;
                    break;
                case 7:
                    Fwd_PD = FiberLaser.dic_Module[mod].Fwd_PD;
                    alarmFWD = FiberLaser.mainBoard_AlarmTimes.Combiner_PD;
                    break;
                // Write_Report_MB_PDs passes only 0 to 7, so these cases are reached only by other
                // callers. They give a null voltage with an alarm flag.
                case 8:
                    Fwd_PD = null;
                    alarmFWD = FiberLaser.mainBoard_AlarmTimes.ForwardLight8;
                    break;
                case 9:
                    Fwd_PD = null;
                    alarmFWD = FiberLaser.mainBoard_AlarmTimes.ForwardLight9;
                    break;
                case 10:
                    Fwd_PD = null;
                    alarmFWD = FiberLaser.mainBoard_AlarmTimes.ForwardLight10;
                    break;
                case 11:
                    Fwd_PD = null;
                    alarmFWD = FiberLaser.mainBoard_AlarmTimes.ForwardLight11;
                    break;
                case 12:
                    Fwd_PD = null;
                    alarmFWD = FiberLaser.mainBoard_AlarmTimes.ForwardLight12;
                    break;
                default:
                    break;
            }
            // Unit "V" as in the 0_7 variant. A nullable voltage or alarm value goes into the row
            // unchanged.
            myReport.Add_Row(mod, strTitle, "V", Fwd_PD, alarmFWD);
        }
        /// <summary>
        /// 绘制报告时，主板的 手瓶颈警告、进度
        /// </summary>
        private void Write_Report_MB_Progress()
        {
            // Leave early without a report or a selected module.
            if (myReport == null)
            {
                return;
            }
            if (!FiberLaser.selectedMod.HasValue)
            {
                return;
            }
            DradaVan.ModuleEnum mod = FiberLaser.selectedMod.Value;
            // Part 3 of the main-board alarms follows the same high-power and MainCtrlBoard
            // condition.
            if (FiberLaser.myGroup == DradaVan.GroupEnum.High_Power_高功率 && mod == DradaVan.ModuleEnum.MainCtrlBoard)
            {
                if (MainWindow.isEnglish)
                {
                    myReport.Add_Sort(mod, "Monitor - Alarm part3");
                }
                else
                {
                    myReport.Add_Sort(mod, "监控 - 报警 part3");
                }
                // Only rows with a positive ActualHeight are read, so rows hidden on screen stay
                // out of the report.
                for (int i = 0; i < grid_MB_Progress.RowDefinitions.Count; i++)
                {
                    if (grid_MB_Progress.RowDefinitions.ElementAt(i).ActualHeight > 0)
                    {
                        if (FindUI.ExistUI_MyLED(grid_MB_Progress, i, 0, out string strUI_Title, out MyLED.LED_Status ledUI_Status))
                        {
                            // Here the column 2 Label holds the value and its unit together. The
                            // value is not read from a TextBox in this section.
                            if (FindUI.ExistUI_Label(grid_MB_Progress, i, 2, out string strUI_UP_Unit))
                            {
                                double? upValue = null;
                                string strUnit = null;
                                // The label text "NaN" means there is no reading. Unit and value
                                // both stay null, but the row is still written with the LED
                                // status.
                                if (strUI_UP_Unit != "NaN")
                                {
                                    // The last character is taken as the unit and the rest is
                                    // parsed. For example, "45.3%" gives unit "%" and value 45.3.
                                    // A two-character unit such as "12mA" gives unit "A" and fails
                                    // to parse "12m", so the value stays null.
                                    strUnit = strUI_UP_Unit.Last().ToString();
                                    try
                                    {
                                        upValue = Convert.ToDouble(strUI_UP_Unit.Substring(0, strUI_UP_Unit.Length - 1));
                                    }
                                    catch (Exception ex)
                                    {
                                    }
                                }
                                myReport.Add_Row(mod, strUI_Title, strUnit, upValue, ledUI_Status);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 绘制报告时，本模块的 泵浦开关
        /// </summary>
        private void Write_Report_Mod_PumpSwitch()
        {
            // Leave early without a report or a selected module.
            if (myReport == null)
            {
                return;
            }
            if (!FiberLaser.selectedMod.HasValue)
            {
                return;
            }
            DradaVan.ModuleEnum mod = FiberLaser.selectedMod.Value;
            // Pump switches are written for any selected module other than the main control board,
            // ALL included.
            if (mod != DradaVan.ModuleEnum.MainCtrlBoard)
            {
                if (MainWindow.isEnglish)
                {
                    myReport.Add_Sort_Status(mod, "Monitor - Pump Switch");
                }
                else
                {
                    myReport.Add_Sort_Status(mod, "监控 - 泵源开关");
                }
                // As with the module switch, the header is already in the report when the data
                // check fails, so that header ends up with no rows.
                if (!FiberLaser.dic_Module[mod].Pump_Switch.HasValue)
                {
                    MessageBox.Show("数据还未准备就绪！", "泵源开关");
                    return;
                }
                // 12 pumps are reported by default and 24 when IsFPGA_P24 holds. Bit i of
                // Pump_Switch is Pump i+1, so a value of 3 marks Pumps 1 and 2 on and the rest
                // off.
                int pump_num = 12;
                if (FiberLaser.IsFPGA_P24(mod))
                {
                    pump_num = 24;
                }
                for (int i = 0; i < pump_num; i++)
                {
                    if ((FiberLaser.dic_Module[mod].Pump_Switch.Value >> i & 1) == 1)
                    {
                        myReport.Add_Row_Status(mod, $"Pump {i + 1}", true);
                    }
                    else
                    {
                        myReport.Add_Row_Status(mod, $"Pump {i + 1}", false);
                    }
                }
            }
        }
        /// <summary>
        /// 绘制报告时，本模块的 泵浦电流
        /// </summary>
        private void Write_Report_Mod_PumpI()
        {
            // Leave early without a report or a selected module.
            if (myReport == null)
            {
                return;
            }
            if (!FiberLaser.selectedMod.HasValue)
            {
                return;
            }
            DradaVan.ModuleEnum mod = FiberLaser.selectedMod.Value;
            if (mod != DradaVan.ModuleEnum.MainCtrlBoard)
            {
                // The whole pump-current section depends on row 1 of grid_Mod_RowHeader having a
                // positive ActualHeight. This call needs that grid to define at least two rows.
                if (grid_Mod_RowHeader.RowDefinitions.ElementAt(1).ActualHeight > 0)
                {
                    if (MainWindow.isEnglish)
                    {
                        myReport.Add_Sort(mod, "Monitor - Pump Current");
                    }
                    else
                    {
                        myReport.Add_Sort(mod, "监控 - 泵源电流");
                    }
                    // A summary row built from myLED_Curr comes first, with no unit or value, only
                    // its status.
                    if (MainWindow.isEnglish)
                    {
                        myReport.Add_Row(mod, $"All {myLED_Curr.Text}", null, null, myLED_Curr.Status);
                    }
                    else
                    {
                        myReport.Add_Row(mod, $"所有{myLED_Curr.Text}", null, null, myLED_Curr.Status);
                    }
                    // Per-pump alarm flags are used only when IsFPGA holds. The 24-pump check sits
                    // inside that branch, so a module that is not FPGA always reports 12 pumps
                    // here.
                    int pump_num = 12;
                    bool pump_HasValue = false;
                    if (FiberLaser.IsFPGA(mod))
                    {
                        pump_HasValue = true;
                        if (FiberLaser.IsFPGA_P24(mod))
                        {
                            pump_num = 24;
                        }
                    }
                    // ALL maps to buffer slot 0. Any other module maps to its underlying enum
                    // value minus 100, so a value of 101 gives slot 1.
                    int ban_index = 0;
                    if (mod == DradaVan.ModuleEnum.ALL)
                    {
                        ban_index = 0;
                    }
                    else
                    {
                        ban_index = (byte)mod - 100;
                    }
                    for (int i = 0; i < pump_num; i++)
                    {
                        double? bufCurr = null;
                        // When the buffer for this slot is null, every pump row is still written,
                        // with a null current.
                        if (FiberLaser.buf_Current[ban_index] != null)
                        {
                            bufCurr = FiberLaser.buf_Current[ban_index][i];
                        }
                        // FPGA modules get a pass or alarm result from
                        // alarmTimes[mod].Pump_I_Single[i]. Other modules get rows with no result
                        // column.
                        if (pump_HasValue)
                        {
                            bool? isAlarm = FiberLaser.alarmTimes[mod].Pump_I_Single[i];
                            myReport.Add_Row(mod, $"Pump {i + 1}", "A", bufCurr, isAlarm);
                        }
                        else
                        {
                            myReport.Add_Row_noResult(mod, $"Pump {i + 1}", "A", bufCurr);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 绘制报告时，本模块的 泵浦温度
        /// </summary>
        private void Write_Report_Mod_PumpT()
        {
            // Leave early without a report or a selected module.
            if (myReport == null)
            {
                return;
            }
            if (!FiberLaser.selectedMod.HasValue)
            {
                return;
            }
            DradaVan.ModuleEnum mod = FiberLaser.selectedMod.Value;
            if (mod != DradaVan.ModuleEnum.MainCtrlBoard)
            {
                // Row 2 of grid_Mod_RowHeader gates the temperature section the way row 1 gates
                // the current section.
                if (grid_Mod_RowHeader.RowDefinitions.ElementAt(2).ActualHeight > 0)
                {
                    if (MainWindow.isEnglish)
                    {
                        myReport.Add_Sort(mod, "Monitor - Pump Temperature");
                    }
                    else
                    {
                        myReport.Add_Sort(mod, "监控 - 泵源温度");
                    }
                    // The summary row uses myLED_Temp, with no unit or value.
                    if (MainWindow.isEnglish)
                    {
                        myReport.Add_Row(mod, $"All {myLED_Temp.Text}", null, null, myLED_Temp.Status);
                    }
                    else
                    {
                        myReport.Add_Row(mod, $"所有{myLED_Temp.Text}", null, null, myLED_Temp.Status);
                    }
                    // Unlike the current section, the 24-pump check here is not nested under
                    // IsFPGA.
                    int pump_num = 12;
                    if (FiberLaser.IsFPGA_P24(mod))
                    {
                        pump_num = 24;
                    }
                    // Slot selection matches Write_Report_Mod_PumpI: ALL is slot 0, otherwise the
                    // enum value minus 100.
                    int ban_index = 0;
                    if (mod == DradaVan.ModuleEnum.ALL)
                    {
                        ban_index = 0;
                    }
                    else
                    {
                        ban_index = (byte)mod - 100;
                    }
                    for (int i = 0; i < pump_num; i++)
                    {
                        // Temperatures are always written without a result, in ℃, read from
                        // buf_Temp at the same slot.
                        double bufTemp = FiberLaser.buf_Temp[ban_index][i];
                        myReport.Add_Row_noResult(mod, $"Pump {i + 1}", "℃", bufTemp);
                    }
                }
            }
        }

        /// <summary>
        /// 绘制报告时，本模块的 主电源
        /// </summary>
        private void Write_Report_Mod_MainPower()
        {
            // Leave early without a report or a selected module.
            if (myReport == null)
            {
                return;
            }
            if (!FiberLaser.selectedMod.HasValue)
            {
                return;
            }
            DradaVan.ModuleEnum mod = FiberLaser.selectedMod.Value;
            // This is the per-module counterpart of Write_Report_MB_MainPower, for any selection
            // except MainCtrlBoard.
            if (mod != DradaVan.ModuleEnum.MainCtrlBoard)
            {
                if (MainWindow.isEnglish)
                {
                    myReport.Add_Sort(mod, "Monitor - Alarm part1");
                }
                else
                {
                    myReport.Add_Sort(mod, "监控 - 报警 part1");
                }
                // A summary row from myLED_MainValtage_Single comes first, with status only.
                myReport.Add_Row(mod, myLED_MainValtage_Single.Text, null, null, myLED_MainValtage_Single.Status);
                // In each visible row, the column 1 Label is the title, the column 2 TextBox is
                // the value and the column 3 Label is the unit.
                for (int i = 0; i < grid_MainPower_Single.RowDefinitions.Count; i++)
                {
                    if (grid_MainPower_Single.RowDefinitions.ElementAt(i).ActualHeight > 0)
                    {
                        if (FindUI.ExistUI_Label(grid_MainPower_Single, i, 1, out string strUI_Title))
                        {
                            // The branch is empty, as in the PD sections. The out unit is used
                            // whatever the call returns.
                            if (FindUI.ExistUI_Label(grid_MainPower_Single, i, 3, out string strUI_UP_Unit))
                            {
                            }
                            if (FindUI.ExistUI_TextBox(grid_MainPower_Single, i, 2, out string strUI_Value))
                            {
                                double? upValue = null;
                                try
                                {
                                    upValue = Convert.ToDouble(strUI_Value);
                                }
                                catch (Exception ex)
                                {
                                }
                                // For FPGA modules, grid rows 0 to 3 each pick an AC and a DC
                                // alarm pair. For rows beyond 3 both flags stay null.
                                if (FiberLaser.IsFPGA(mod))
                                {
                                    bool? isAlarm = null;
                                    bool? isAlarm2 = null;
                                    if (i == 0)
                                    {
                                        isAlarm = FiberLaser.alarmTimes[mod].Power_AC1_3000B;
                                        isAlarm2 = FiberLaser.alarmTimes[mod].Power_DC1_3000B;
                                    }
                                    else if (i == 1)
                                    {
                                        isAlarm = FiberLaser.alarmTimes[mod].Power_AC2_3000B;
                                        isAlarm2 = FiberLaser.alarmTimes[mod].Power_DC2_3000B;
                                    }
                                    else if (i == 2)
                                    {
                                        isAlarm = FiberLaser.alarmTimes[mod].Power_AC3_3000B;
                                        isAlarm2 = FiberLaser.alarmTimes[mod].Power_DC3_3000B;
                                    }
                                    else if (i == 3)
                                    {
                                        isAlarm = FiberLaser.alarmTimes[mod].Power_AC4_3000B;
                                        isAlarm2 = FiberLaser.alarmTimes[mod].Power_DC4_3000B;
                                    }
                                    // The two flags are combined: null if either is null, true if
                                    // either is true, otherwise false. For example, AC true with
                                    // DC false gives true, and AC false with DC null gives null.
                                    bool? isAlarmEnd;
                                    if (!isAlarm.HasValue || !isAlarm2.HasValue)
                                    {
                                        isAlarmEnd = null;
                                    }
                                    else
                                    {
                                        if (isAlarm == true || isAlarm2 == true)
                                        {
                                            isAlarmEnd = true;
                                        }
                                        else
                                        {
                                            isAlarmEnd = false;
                                        }
                                    }
                                    // FPGA rows go through Add_Row_NonFatal with the combined
                                    // flag. Other modules get rows with no result.
                                    myReport.Add_Row_NonFatal(mod, strUI_Title, strUI_UP_Unit, upValue, isAlarmEnd);
                                }
                                else
                                {
                                    myReport.Add_Row_noResult(mod, strUI_Title, strUI_UP_Unit, upValue);
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 绘制报告时，本模块的 PDs
        /// </summary>
        private void Write_Report_Mod_PD()
        {
            // Leave early without a report or a selected module.
            if (myReport == null)
            {
                return;
            }
            if (!FiberLaser.selectedMod.HasValue)
            {
                return;
            }
            DradaVan.ModuleEnum mod = FiberLaser.selectedMod.Value;
            if (mod != DradaVan.ModuleEnum.MainCtrlBoard)
            {
                if (MainWindow.isEnglish)
                {
                    myReport.Add_Sort(mod, "Monitor - Alarm part2");
                }
                else
                {
                    myReport.Add_Sort(mod, "监控 - 报警 part2");
                }
                // Same column layout as the main-board PD grid (LED, TextBox, Label), with no
                // combo_PD_No substitution.
                for (int i = 0; i < grid_PD_Single.RowDefinitions.Count; i++)
                {
                    if (grid_PD_Single.RowDefinitions.ElementAt(i).ActualHeight > 0)
                    {
                        if (FindUI.ExistUI_MyLED(grid_PD_Single, i, 0, out string strUI_Title, out MyLED.LED_Status ledUI_Status))
                        {
                            if (FindUI.ExistUI_Label(grid_PD_Single, i, 2, out string strUI_UP_Unit))
                            {
                            }
                            // Only rows with a TextBox in column 1 are written. A value that fails
                            // to parse stays null.
                            if (FindUI.ExistUI_TextBox(grid_PD_Single, i, 1, out string strUI_value))
                            {
                                double? upValue = null;
                                try
                                {
                                    upValue = Convert.ToDouble(strUI_value);
                                }
                                catch (Exception ex)
                                {
                                }
                                myReport.Add_Row(mod, strUI_Title, strUI_UP_Unit, upValue, ledUI_Status);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 绘制报告时，本模块的 温湿度
        /// </summary>
        private void Write_Report_Mod_Progress()
        {
            // Leave early without a report or a selected module.
            if (myReport == null)
            {
                return;
            }
            if (!FiberLaser.selectedMod.HasValue)
            {
                return;
            }
            DradaVan.ModuleEnum mod = FiberLaser.selectedMod.Value;
            if (mod != DradaVan.ModuleEnum.MainCtrlBoard)
            {
                if (MainWindow.isEnglish)
                {
                    myReport.Add_Sort(mod, "Monitor - Alarm part3");
                }
                else
                {
                    myReport.Add_Sort(mod, "监控 - 报警 part3");
                }
                // Reads the temperature and humidity grid, using the same label format as
                // Write_Report_MB_Progress.
                for (int i = 0; i < grid_TempHumi_Single.RowDefinitions.Count; i++)
                {
                    if (grid_TempHumi_Single.RowDefinitions.ElementAt(i).ActualHeight > 0)
                    {
                        if (FindUI.ExistUI_MyLED(grid_TempHumi_Single, i, 0, out string strUI_Title, out MyLED.LED_Status ledUI_Status))
                        {
                            if (FindUI.ExistUI_Label(grid_TempHumi_Single, i, 2, out string strUI_UP_Unit))
                            {
                                double? upValue = null;
                                string strUnit = null;
                                // "NaN" leaves unit and value null. Otherwise the last character
                                // is the unit and the rest is the number, so "60%" gives "%" and
                                // 60.
                                if (strUI_UP_Unit != "NaN")
                                {
                                    strUnit = strUI_UP_Unit.Last().ToString();
                                    try
                                    {
                                        upValue = Convert.ToDouble(strUI_UP_Unit.Substring(0, strUI_UP_Unit.Length - 1));
                                    }
                                    catch (Exception ex)
                                    {
                                    }
                                }
                                myReport.Add_Row(mod, strUI_Title, strUnit, upValue, ledUI_Status);
                            }
                        }
                    }
                }
            }
        }


    }
}
