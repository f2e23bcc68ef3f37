/*
 * Keeps the user settings panel in step with the laser device, and writes values the user edits
 * back to it. FiberLaser callbacks carry a module and a value, drop any report not for
 * FiberLaser.selectedMod, and pass the value to an UpdateValue overload. Each overload runs on the
 * UI thread through Dispatcher.Invoke and skips a control that is in edit mode, so a device report
 * never overwrites what the user is typing. Apply handlers write the edited value, log old and new
 * through SaveRecord to log_CallBack, lock the control again, then request a read-back. The fields
 * accEmit, accRun, SN_old and initFlag hold state between callbacks.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DradaVan;
using static DradaVan.DradaVan;
using static RalriNia.ExcelClass;
using static RalriNia.MainWindow;

namespace RalriNia.UserCtrl
{
    using DradaVan = global::DradaVan.DradaVan;
    /// <summary>
    /// frm_Setting_User.xaml 的交互逻辑
    /// </summary>
    public partial class MySetting : UserControl
    {
        /// <summary>
        /// Shows the reported value in the CPST numeric control. Reports for any module other than
        /// the selected one are ignored, so switching modules never mixes values.
        /// </summary>
        void FiberLaser_CallBack_CpsT_Thr(DradaVan.ModuleEnum mod, double value)
        {
            if (mod != FiberLaser.selectedMod)
                return;
            UpdateValue(myNumericUpDown_CPST_3000W, value);
        }
        /// <summary>
        /// Same filter and path as the callback above, aimed at the BoxT control.
        /// </summary>
        void FiberLaser_CallBack_BoxT_Thr(DradaVan.ModuleEnum mod, double value)
        {
            if (mod != FiberLaser.selectedMod)
                return;
            UpdateValue(myNumericUpDown_BoxT_3000W, value);
        }
        /// <summary>
        /// Same filter and path again, aimed at the BoxH control.
        /// </summary>
        void FiberLaser_CallBack_BoxH_Thr(DradaVan.ModuleEnum mod, double value)
        {
            if (mod != FiberLaser.selectedMod)
                return;
            UpdateValue(myNumericUpDown_BoxH_3000W, value);
        }
        /// <summary>
        /// Reports for MainCtrlBoard are dropped as well. The value is three-state: null clears the
        /// selection and shows "NaN", true selects index 1, false selects index 0.
        /// </summary>
        void FiberLaser_CallBack_MO_DAC_Enable(ModuleEnum mod, bool? value)
        {
            if (mod != FiberLaser.selectedMod)
                return;

            if (mod == ModuleEnum.MainCtrlBoard)
                return;

            Dispatcher.Invoke(() =>
            {
                // An enabled combo means the user is choosing a value, so the device value is not
                // applied until the edit ends.
                if (combo_MO_DAC_Enable.IsEnabled)
                    return;

                if (value == null)
                {
                    combo_MO_DAC_Enable.SelectedIndex = -1;
                    combo_MO_DAC_Enable.Text = "NaN";
                }
                else
                {
                    if (value == true)
                        combo_MO_DAC_Enable.SelectedIndex = 1;
                    else
                        combo_MO_DAC_Enable.SelectedIndex = 0;
                }

                // The row starts collapsed at zero height. The first report opens it to 38 with a
                // 2 gap; later reports find a non-zero height and leave it alone.
                if (row_Ref_MO_DAC_Enable.Height.Value == 0)
                {
                    row_Ref_MO_DAC_Enable.Height = new GridLength(38);
                    row_Gap_MO_DAC_Enable.Height = new GridLength(2);
                }
            });
        }
        void FiberLaser_CallBack_Output_Time_Total(DradaVan.ModuleEnum mod, double value)
        {
            // A report for another module clears the stored total to null, so ShowTimeTotal cannot
            // pair a total from one module with one from another.
            if (mod != FiberLaser.selectedMod)
            {
                accEmit = null;
                return; 
            }

            accEmit = value;

            ShowTimeTotal();
        }
        /// <summary>
        /// Mirrors the emission-total callback above for the run total; ShowTimeTotal runs from
        /// either one and waits until both are set.
        /// </summary>
        void FiberLaser_CallBack_Run_Time_Total(DradaVan.ModuleEnum mod, double value)
        {
            if (mod != FiberLaser.selectedMod)
            {
                accRun = null;
                return; 
            }
                
            accRun = value;

            ShowTimeTotal();
        }
        void ShowTimeTotal()
        {
            // Both totals must be present, so nothing shows until a run report and an emission
            // report have each arrived for the selected module.
            if (accEmit == null || accRun == null) return;

            // Totals are in seconds. Hours truncate through the int cast, so 7265 s gives 2 h, and
            // 3599 s gives 0 h.
            int H_run = (int)(accRun.Value / 3600);
            // Minutes come from the remainder after whole hours: 7265 % 3600 is 65 s, and 65 / 60
            // truncates to 1 min.
            int M_run = (int)(accRun.Value % 3600 / 60);

            int H_emit = (int)(accEmit.Value / 3600);
            int M_emit = (int)(accEmit.Value % 3600 / 60);

            // The line shows run hours first, then emission hours.
            string time = "运行 " + H_run + " h，出光 " + H_emit + " h";

            Dispatcher.Invoke(() =>
            {
                // The row is opened to 34 the first time. Text is assigned only when it differs,
                // so repeated identical reports cause no UI update.
                if (row_AccTime.Height.Value != 34)
                {
                    row_AccTime.Height = new GridLength(34);
                }

                if (text_AccTime.Text != time)
                {
                    text_AccTime.Text = time;
                }
            });
        }
        /// <summary>
        /// Only MainCtrlBoard or ALL reports apply. The three states map to text and colour: true
        /// gives DarkOrange, false gives GreenYellow, null gives Red. The English text is used when
        /// MainWindow.isEnglish is set.
        /// </summary>
        void FiberLaser_CallBack_LimitFlag(DradaVan.ModuleEnum mod, bool? isMarked)
        {
            if (mod != FiberLaser.selectedMod)
                return;
            if (mod != ModuleEnum.MainCtrlBoard && mod != ModuleEnum.ALL)
                return;

            string str = "";
            Color color;
            if (isMarked == true)
            {
                str = "加密使能"; if (MainWindow.isEnglish) { str = "Enable Encryption"; }
                color = Colors.DarkOrange;
            }
            else if (isMarked == false)
            {
                str = "加密启动"; if (MainWindow.isEnglish) { str = "Encryption Start"; }
                color = Colors.GreenYellow;
            }
            else
            {
                str = "待加密"; if (MainWindow.isEnglish) { str = "Non-Encrypted"; }
                color = Colors.Red;
            }

            Dispatcher.Invoke(() =>
            {
                // A text box that is not read-only is being edited, so the device state is not
                // shown.
                if (text_Flag.IsReadOnly)
                {
                    if (text_Flag.Text != str)
                    {
                        // initFlag becomes true after the first dispatch. The first state shown is
                        // therefore not logged, and only later changes send a State_Feedback entry
                        // with the label text and the new state.
                        if (initFlag)
                        {
                            if (log_CallBack != null)
                                log_CallBack(mod, logType.State_Feedback, label_Flag.Content.ToString(), str);
                        }
                        text_Flag.Background = new SolidColorBrush(color);
                        text_Flag.Text = str;
                    }
                }

                // Set on every pass, including one where the box was being edited, so any later
                // change counts as a change and is logged.
                initFlag = true;
            });
        }
        /// <summary>
        /// Only MainCtrlBoard or ALL reports apply. true gives the locked text on DarkOrange, and
        /// false gives the unlocked text on Red.
        /// </summary>
        void FiberLaser_CallBack_First_Leave_Factory_Lock(DradaVan.ModuleEnum mod, bool value)
        {
            if (mod != FiberLaser.selectedMod)
                return;
            if (mod != ModuleEnum.MainCtrlBoard && mod != ModuleEnum.ALL)
                return;

            string str = "";
            Color color;
            if (value == true)
            {
                str = "已锁定"; if (MainWindow.isEnglish) { str = "Locked"; } 
                color = Colors.DarkOrange;
            }
            else
            {
                str = "未锁定"; if (MainWindow.isEnglish) { str = "Unlocked"; }  
                color = Colors.Red;
            }

            Dispatcher.Invoke(() =>
            {
                // The row is revealed at 34 on the first report. Text and colour are reassigned
                // only when the text changes.
                if (row_FirstFlag.Height.Value != 34)
                {
                    row_FirstFlag.Height = new GridLength(34);
                }
                if (text_FirstLock.Text != str)
                {
                    text_FirstLock.Background = new SolidColorBrush(color);
                    text_FirstLock.Text = str;
                }
            });
        }
        /// <summary>
        /// Only the time of day of the reported value reaches the picker; its date part is dropped
        /// by the time-picker overload.
        /// </summary>
        void FiberLaser_CallBack_Machine_Time(DradaVan.ModuleEnum mod, DateTime? obj)
        {
            if (mod != FiberLaser.selectedMod)
                return;
            if (mod != ModuleEnum.MainCtrlBoard && mod != ModuleEnum.ALL)
                return;

            UpdateValue(myTimeSpanPicker_MachineTime, obj);
        }
        void FiberLaser_CallBack_Machine_Date(DradaVan.ModuleEnum mod, DateTime? obj)
        {
            if (mod != FiberLaser.selectedMod)
                return;
            if (mod != ModuleEnum.MainCtrlBoard && mod != ModuleEnum.ALL)
                return;

            UpdateValue(datePicker_MachineDate, obj);
        }
        /// <summary>
        /// Unlike the machine date and time, this applies to any selected module. It re-runs
        /// CheckDue afterward so the date edit buttons follow the current due state.
        /// </summary>
        void FiberLaser_CallBack_Production_Date(DradaVan.ModuleEnum mod, DateTime? obj)
        {
            if (mod != FiberLaser.selectedMod)
                return;

            UpdateValue(datePicker_ProductionDate, obj);

            CheckDue();
        }
        void FiberLaser_CallBack_Hardware_Version(DradaVan.ModuleEnum mod, double obj)
        {
            if (mod != FiberLaser.selectedMod)
                return;
            UpdateValue(text_Version, obj);
        }
        void FiberLaser_CallBack_Type(DradaVan.ModuleEnum mod, TypeEnum? obj)
        {
            if (mod != FiberLaser.selectedMod)
                return;
            // For the PLT logo, some TypeEnum members map to PLT combo strings; MFSC_3000W and
            // MFMC_2500W both map to PLT_3000P.
            if(logoType == LogoType.PLT)
            {
                if (obj == TypeEnum.MFSC_800W)
                {
                    UpdateValue(combo_Type, "PLT_1000P");
                }
                else if (obj == TypeEnum.MFSC_1000W)
                {
                    UpdateValue(combo_Type, "PLT_1500P");
                }
                else if (obj == TypeEnum.MFSC_1500W)
                {
                    UpdateValue(combo_Type, "PLT_2000P");
                }
                else if (obj == TypeEnum.MFSC_3000W)
                {
                    UpdateValue(combo_Type, "PLT_3000P");
                }
                else if (obj == TypeEnum.MFMC_2500W)
                {
                    UpdateValue(combo_Type, "PLT_3000P");
                }
                else
                {
                    // The object cast picks the ComboBox/object overload, which selects the item
                    // equal to the enum member's name.
                    UpdateValue(combo_Type, (object)obj);
                }
            }
            else
            {
                // A null obj gives an empty string, so no item matches and the string overload
                // clears the selection. For a four-part name, one underscore becomes a dot: if
                // part two has 4 or more chars, X_YYYY_Z_W becomes X_YYYY_Z.W; otherwise if part
                // four does, X_YY_Z_WWWW becomes X_YY.Z_WWWW.
                string str1 = obj.ToString();
                string[] strs = str1.Split('_');
                if (strs.Length == 4)
                {
                    if (strs[1].Length >= 4)
                    {
                        string str2 = strs[0] + "_" + strs[1] + "_" + strs[2] + "." + strs[3];
                        UpdateValue(combo_Type, str2);
                    }
                    else if (strs[3].Length >= 4)
                    {
                        string str2 = strs[0] + "_" + strs[1] + "." + strs[2] + "_" + strs[3];
                        UpdateValue(combo_Type, str2);
                    }
                    else
                    {
                        UpdateValue(combo_Type, str1);
                    }
                }
                else
                {
                    UpdateValue(combo_Type, str1);
                }
            }

            // The over-current range is reset on each type report: 0 to 5 when IsG3_25W holds for
            // the module, else 0 to 2.5.
            Dispatcher.Invoke(() =>
            {
                if (FiberLaser.IsG3_25W(mod))
                {
                    myNumericUpDown_OverCurr.SetRange(0, 5);
                }
                else
                {
                    myNumericUpDown_OverCurr.SetRange(0, 2.5);
                }
            });
           
        }
        /// <summary>
        /// The serial number is shown for any selected module. Only for ALL or MainCtrlBoard is it
        /// also kept in SN_old, and a null report clears it.
        /// </summary>
        void FiberLaser_CallBack_SN(DradaVan.ModuleEnum mod, object obj)
        {
            if (mod != FiberLaser.selectedMod)
                return;

            UpdateValue(text_SN, obj);

            if (mod == ModuleEnum.ALL || mod == ModuleEnum.MainCtrlBoard)
            {
                if (obj == null)
                {
                    SN_old = null;
                }
                else
                {
                    SN_old = obj.ToString();
                }
            }
        }
        void FiberLaser_CallBack_PN(DradaVan.ModuleEnum mod, object obj)
        {
            if (mod != FiberLaser.selectedMod)
                return;
            UpdateValue(text_PN, obj);
        }

        /// <summary>
        /// The module ID is shown only while the whole unit (ALL) is selected; reports for single
        /// modules leave the combo unchanged.
        /// </summary>
        void FiberLaser_CallBack_ModuleID(DradaVan.ModuleEnum mod, ModuleEnum? obj)
        {
            if (mod != FiberLaser.selectedMod)
                return;
            if (mod == ModuleEnum.ALL)
            {
                UpdateValue(combo_ID, obj);
            }
        }

        /// <summary>
        /// If either due check holds, the edit buttons for production date, machine date and
        /// machine time are disabled; otherwise they are enabled. A picker that is enabled, meaning
        /// mid-edit, keeps its button as it is.
        /// </summary>
        void CheckDue()
        {
            Dispatcher.Invoke(() =>
            {
                if (FiberLaser.IsDue_Agent() || FiberLaser.IsDue_Manufacturer())
                {
                    if (!datePicker_ProductionDate.IsEnabled)
                    {
                        myEditButton_ProductionDate.Enable = false;
                    }
                    if (!datePicker_MachineDate.IsEnabled)
                    {
                        myEditButton_MachineDate.Enable = false;
                    }
                    if (!myTimeSpanPicker_MachineTime.IsEnabled)
                    {
                        myEditButton_MachineTime.Enable = false;
                    }
                }
                else
                {
                    if (!datePicker_ProductionDate.IsEnabled)
                    {
                        myEditButton_ProductionDate.Enable = true;
                    }
                    if (!datePicker_MachineDate.IsEnabled)
                    {
                        myEditButton_MachineDate.Enable = true;
                    }
                    if (!myTimeSpanPicker_MachineTime.IsEnabled)
                    {
                        myEditButton_MachineTime.Enable = true;
                    }
                }
            });
        }

        /// <summary>
        /// The float goes through ToString and double.Parse so the control gets the float's short
        /// decimal form. For example, 0.1f becomes 0.1, not the widened 0.100000001490116.
        /// </summary>
        void UpdateValue(MyNumericUpDown txt, float obj)
        {
            Dispatcher.Invoke(() =>
            {
                if (!txt.Enable)
                {
                    string str = obj.ToString();
                    double now = double.Parse(str);
                    // Compared with ShowValue, so Value is assigned only when the displayed number
                    // would change.
                    if (txt.ShowValue != now)
                    {
                        txt.Value = now;
                    }
                }
            });
        }
        /// <summary>
        /// Enable false marks the control as not being edited; only then may the device value
        /// replace the shown one.
        /// </summary>
        void UpdateValue(MyNumericUpDown txt, double obj)
        {
            Dispatcher.Invoke(() =>
            {
                if (!txt.Enable)
                {
                    if (txt.ShowValue != obj)
                    {
                        txt.Value = obj;
                    }
                }
            });
        }
        /// <summary>
        /// A text box is written only while read-only. A null value becomes an empty string rather
        /// than keeping the old text.
        /// </summary>
        void UpdateValue(TextBox txt, object obj)
        {
            Dispatcher.Invoke(() =>
            {
                if (txt.IsReadOnly)
                {
                    txt.Text = obj?.ToString() ?? "";
                }
            });
        }
        /// <summary>
        /// DisplayDate also moves so the calendar opens on the reported month. A null value clears
        /// the selection but leaves DisplayDate where it was.
        /// </summary>
        void UpdateValue(DatePicker txt, DateTime? obj)
        {
            Dispatcher.Invoke(() =>
            {
                if (!txt.IsEnabled)
                {
                    txt.SelectedDate = obj;
                    if (obj != null)
                        txt.DisplayDate = (DateTime)obj;
                }
            });
        }
        /// <summary>
        /// Only hour, minute and second are copied. A null value resets the picker to 00:00:00.
        /// </summary>
        void UpdateValue(MyTimeSpanPicker txt, DateTime? obj)
        {
            Dispatcher.Invoke(() =>
            {
                if (!txt.IsEnabled)
                {
                    if (obj == null)
                    {
                        txt.Hour = 0;
                        txt.Minute = 0;
                        txt.Second = 0;
                    }
                    else
                    {
                        txt.Hour = ((DateTime)obj).Hour;
                        txt.Minute = ((DateTime)obj).Minute;
                        txt.Second = ((DateTime)obj).Second;
                    }
                }
            });
        }
        /// <summary>
        /// For combos, IsHitTestVisible false is the not-editing state. A non-null obj must be an
        /// enum value, because Enum.GetNames throws for other types. An undefined numeric value
        /// matches no name and leaves the selection as it was.
        /// </summary>
        void UpdateValue(ComboBox txt, object obj)
        {
            Dispatcher.Invoke(() =>
            {
                if (!txt.IsHitTestVisible)
                {
                    if (obj == null)
                    {
                        txt.SelectedIndex = -1;
                    }
                    else
                    {
                        string[] names = Enum.GetNames(obj.GetType());
                        foreach (var name in names)
                        {
                            if (name == obj.ToString())
                            {
                                txt.SelectedItem = name;
                                break;
                            }
                        }
                    }
                }
            });
        }
        /// <summary>
        /// Every item is cast to string in the loop, so items must be strings. An exact match
        /// selects that item, and no match clears the selection to -1.
        /// </summary>
        void UpdateValue(ComboBox txt, string obj)
        {
            Dispatcher.Invoke(() =>
            {
                if (!txt.IsHitTestVisible)
                {
                    if (obj == null)
                    {
                        txt.SelectedIndex = -1;
                    }
                    else
                    {
                        foreach (string item in txt.Items)
                        {
                            if (item == obj)
                            {
                                txt.SelectedItem = item;
                                return;
                            }
                        }
                        txt.SelectedIndex = -1;
                    }
                }
            });
        }
        /// <summary>
        /// Every SaveRecord overload ends here as a Setting entry. Nothing is recorded when no
        /// log_CallBack listener is attached.
        /// </summary>
        void SaveRecord(ModuleEnum mod, string key, string value)
        {
            if (log_CallBack != null)
                log_CallBack(mod, logType.Setting, key, value);
        }
        /// <summary>
        /// Records against the currently selected module.
        /// </summary>
        void SaveRecord(string key, string value)
        {
            SaveRecord((ModuleEnum)FiberLaser.selectedMod, key, value);
        }

        /// <summary>
        /// The key is the label's content and the value is the combo text, with the unit after a
        /// space when given, for example "5" and "V" give "5 V".
        /// </summary>
        void SaveRecord(Label lb, ComboBox combo, string unit = "")
        {
            string str_1 = lb.Content.ToString();
            string str_2 = combo.Text;
            if (unit.Length > 0)
            {
                str_2 = str_2 + " " + unit;
            }
            SaveRecord(str_1, str_2);

        }
        /// <summary>
        /// Records a single value with its unit, for example 2.5 and "V" give "2.5 V".
        /// </summary>
        void SaveRecord(Label lb, double value, string unit)
        {
            string str_1 = lb.Content.ToString();
            string str_2 = value + " " + unit;
            SaveRecord((ModuleEnum)FiberLaser.selectedMod, str_1, str_2);
        }
        /// <summary>
        /// Records the change as "old unit  -&gt;  new unit" from Last_Value and Value, for example
        /// 1.2 and 1.5 with "V" give "1.2 V  -&gt;  1.5 V".
        /// </summary>
        void SaveRecord(Label lb, MyNumericUpDown numer, string unit)
        {
            string str_1 = lb.Content.ToString();
            string str_2 = numer.Last_Value + " " + unit + "  ->  " + numer.Value + " " + unit;
            SaveRecord((ModuleEnum)FiberLaser.selectedMod, str_1, str_2);
        }
        /// <summary>
        /// Same format, with a ready-made key for cases where the key joins a label and a
        /// selection.
        /// </summary>
        void SaveRecord(string lb, MyNumericUpDown numer, string unit)
        {
            string str_1 = lb;
            string str_2 = numer.Last_Value + " " + unit + "  ->  " + numer.Value + " " + unit;
            SaveRecord((ModuleEnum)FiberLaser.selectedMod, str_1, str_2);
        }
        /// <summary>
        /// Forwards log entries from another source to log_CallBack unchanged, keeping their own
        /// module and type.
        /// </summary>
        void Frm_KB_log_CallBack(DradaVan.ModuleEnum mod, logType type, string key, string value)
        {
            if (log_CallBack != null)
                log_CallBack(mod, type, key, value);
        }
        /// <summary>
        /// Unlocks the control for editing; the matching Apply handler locks it again whether the
        /// user confirms or cancels.
        /// </summary>
        private void myEditButton_OverCurr_Edit_CallBack(object sender)
        {
            myNumericUpDown_OverCurr.Enable = true;
        }
        /// <summary>
        /// On OK with FiberLaser present, writes the value for the selected module and logs old to
        /// new. The control is locked on every path, and the read-back runs only after a write.
        /// Locking before the read matters because UpdateValue only fills a control whose Enable is
        /// false, so the reply can refresh it.
        /// </summary>
        private void myEditButton_OverCurr_Apply_CallBack(object sender, bool isOK)
        {
            bool isFinish = false;
            if (isOK)
            {
                if (FiberLaser != null)
                {
                    double v = myNumericUpDown_OverCurr.Value;
                    FiberLaser.Write_Iover_VRef((ModuleEnum)FiberLaser.selectedMod, v);
                    SaveRecord(label_OverCurr, myNumericUpDown_OverCurr, "V");
                    isFinish = true;
                }
            }
            myNumericUpDown_OverCurr.Enable = false;
            if (isFinish)
            {
                FiberLaser.Read_Iover_VRef((ModuleEnum)FiberLaser.selectedMod);
            }
        }

        /// <summary>
        /// Unlocks the PA over-current control; its Apply handler below locks it again.
        /// </summary>
        private void myEditButton_OverCurr_PA_Edit_CallBack(object sender)
        {
            myNumericUpDown_OverCurr_PA.Enable = true;
        }
        /// <summary>
        /// Same write, log, lock and read-back sequence as the over-current handler, using the PA
        /// write and read.
        /// </summary>
        private void myEditButton_OverCurr_PA_Apply_CallBack(object sender, bool isOK)
        {
            bool isFinish = false;
            if (isOK)
            {
                if (FiberLaser != null)
                {
                    double v = myNumericUpDown_OverCurr_PA.Value;
                    FiberLaser.Write_Iover_VRef_PA((ModuleEnum)FiberLaser.selectedMod, v);
                    SaveRecord(label_OverCurr_PA, myNumericUpDown_OverCurr_PA, "V");
                    isFinish = true;
                }
            }
            myNumericUpDown_OverCurr_PA.Enable = false;
            if (isFinish)
            {
                FiberLaser.Read_Iover_VRef_PA((ModuleEnum)FiberLaser.selectedMod);
            }
        }

        /// <summary>
        /// Unlocks the forward control; its Apply handler below locks it again.
        /// </summary>
        private void myEditButton_Forward_Edit_CallBack(object sender)
        {
            myNumericUpDown_Forward.Enable = true;
        }
        /// <summary>
        /// Same write, log, lock and read-back sequence, using the forward reference write and
        /// read.
        /// </summary>
        private void myEditButton_Forward_Apply_CallBack(object sender, bool isOK)
        {
            bool isFinish = false;
            if (isOK)
            {
                if (FiberLaser != null)
                {
                    double v = myNumericUpDown_Forward.Value;
                    FiberLaser.Write_Forward_VRef((ModuleEnum)FiberLaser.selectedMod, v);
                    SaveRecord(label_Forward, myNumericUpDown_Forward, "V");
                    isFinish = true;
                }
            }
            myNumericUpDown_Forward.Enable = false;
            if (isFinish)
            {
                FiberLaser.Read_Forward_VRef((ModuleEnum)FiberLaser.selectedMod);
            }
        }

        /// <summary>
        /// Unlocks the combiner forward control; its Apply handler below locks it again.
        /// </summary>
        private void myEditButton_CombinerForward_Edit_CallBack(object sender)
        {
            myNumericUpDown_CombinerForward.Enable = true;
        }
        private void myEditButton_CombinerForward_Apply_CallBack(object sender, bool isOK)
        {
            bool isFinish = false;
            if (isOK)
            {
                if (FiberLaser != null)
                {
                    // Nothing is written, logged or read back unless a reference is selected in
                    // combo_RefNo.
                    if (combo_RefNo.SelectedIndex >= 0)
                    {

                        double v = myNumericUpDown_CombinerForward.Value;
                        // Reference numbers passed to the device are 1-based: SelectedIndex 0 is
                        // sent as 1. The log key joins the label and the selected text with a
                        // colon.
                        FiberLaser.Write_Forward_VRef((ModuleEnum)FiberLaser.selectedMod, combo_RefNo.SelectedIndex + 1, v);
                        string key = label_CombinerForward.Content + ":" + combo_RefNo.Text;
                        SaveRecord(key, myNumericUpDown_CombinerForward, "V");
                        isFinish = true;
                    }
                }
            }
            myNumericUpDown_CombinerForward.Enable = false;
            if (isFinish)
            {
                FiberLaser.Read_Forward_VRef((ModuleEnum)FiberLaser.selectedMod, combo_RefNo.SelectedIndex + 1);
            }
        }

        /// <summary>
        /// Unlocks the forward lock count control; its Apply handler below locks it again.
        /// </summary>
        private void myEditButton_Fwd_Lock_Count_Edit_CallBack(object sender)
        {
            myNumericUpDown_Fwd_Lock_Count.Enable = true;
        }
        private void myEditButton_Fwd_Lock_Count_Apply_CallBack(object sender, bool isOK)
        {
            bool isFinish = false;
            if (isOK)
            {
                if (FiberLaser != null)
                {
                    double v = myNumericUpDown_Fwd_Lock_Count.Value;
                    // The write happens only for ALL on a non-FPGA unit. The value is cast to
                    // byte, so a fraction is dropped, for example 7.9 becomes 7. The change is
                    // logged whenever OK is pressed, and the read-back repeats the same ALL and
                    // non-FPGA check.
                    if (FiberLaser.selectedMod == ModuleEnum.ALL)
                    {
                        if (!FiberLaser.IsFPGA(FiberLaser.selectedMod)) 
                            FiberLaser.Write_Fwd_Lock_Count((ModuleEnum)FiberLaser.selectedMod, (int)(byte)v);
                    }
                    SaveRecord(label_Fwd_Lock_Count, myNumericUpDown_Fwd_Lock_Count, "");
                    isFinish = true;
                }
            }
            myNumericUpDown_Fwd_Lock_Count.Enable = false;
            if (isFinish)
            {
                if (FiberLaser.selectedMod == ModuleEnum.ALL)
                {
                    if (!FiberLaser.IsFPGA(FiberLaser.selectedMod))
                        FiberLaser.Read_Lock_Count((ModuleEnum)FiberLaser.selectedMod);
                }
            }
        }

        /// <summary>
        /// Unlocks the backward no-load voltage control; its Apply handler below locks it again.
        /// </summary>
        private void myEditButton_Bwd_no_load_Volt_Edit_CallBack(object sender)
        {
            myNumericUpDown_Bwd_no_load_Volt.Enable = true;
        }
        private void myEditButton_Bwd_no_load_Volt_Apply_CallBack(object sender, bool isOK)
        {
            bool isFinish = false;
            if (isOK)
            {
                if (FiberLaser != null)
                {
                    if (FiberLaser.selectedMod != null)
                    {
                        double v = myNumericUpDown_Bwd_no_load_Volt.Value;

                        // Two paths are possible. The Mid_Power group with ALL on an FPGA unit
                        // uses the 3000B write; the High_Power group with MainCtrlBoard uses the
                        // plain write. The change is logged on OK either way.
                        if (FiberLaser.myGroup == GroupEnum.Mid_Power_中功率
                            && FiberLaser.selectedMod == ModuleEnum.ALL
                            )
                        {
                            if (FiberLaser.IsFPGA(FiberLaser.selectedMod))
                            {
                                FiberLaser.Write_3000B_Bwd_no_load_Volt((ModuleEnum)FiberLaser.selectedMod, v);
                                isFinish = true;
                            }
                        }
                        else if (FiberLaser.myGroup == GroupEnum.High_Power_高功率
                            && FiberLaser.selectedMod == ModuleEnum.MainCtrlBoard
                            )
                        {
                            FiberLaser.Write_Bwd_no_load_Volt((ModuleEnum)FiberLaser.selectedMod, v);
                            isFinish = true;
                        }

                        SaveRecord(label_Bwd_no_load_Volt, myNumericUpDown_Bwd_no_load_Volt, "V");
                    }
                }
            }
            myNumericUpDown_Bwd_no_load_Volt.Enable = false;
            if (isFinish)
            {
                // The read-back repeats the same group and module choice, so it calls the read
                // that matches the write that ran.
                if (FiberLaser.myGroup == GroupEnum.Mid_Power_中功率
                    && FiberLaser.selectedMod == ModuleEnum.ALL
                     )
                {
                    if (FiberLaser.IsFPGA(FiberLaser.selectedMod))
                    {
                        FiberLaser.Read_3000B_Bwd_no_load_Volt((ModuleEnum)FiberLaser.selectedMod);
                    }
                }
                else if (FiberLaser.myGroup == GroupEnum.High_Power_高功率
                    && FiberLaser.selectedMod == ModuleEnum.MainCtrlBoard
                    )
                {
                    FiberLaser.Read_Bwd_no_load_Volt((ModuleEnum)FiberLaser.selectedMod);
                }
            }
        }

        /// <summary>
        /// Unlocks the back reference control; its Apply handler below locks it again.
        /// </summary>
        private void myEditButton_Back_Edit_CallBack(object sender)
        {
            myNumericUpDown_Back.Enable = true;
        }
        private void myEditButton_Back_Apply_CallBack(object sender, bool isOK)
        {
            bool isFinish = false;
            if (isOK)
            {
                if (FiberLaser != null)
                {
                    if (FiberLaser.selectedMod != null)
                    {
                        double v = myNumericUpDown_Back.Value;
                        // Same two paths as the backward no-load voltage, checked in the other
                        // order: High_Power with MainCtrlBoard uses the plain write, and Mid_Power
                        // with ALL on an FPGA unit uses the 3000B write.
                        if (FiberLaser.myGroup == GroupEnum.High_Power_高功率 && FiberLaser.selectedMod == ModuleEnum.MainCtrlBoard)
                        {
                            FiberLaser.Write_Back_VRef((ModuleEnum)FiberLaser.selectedMod, v);
                            isFinish = true;
                        }
                        else if (FiberLaser.myGroup == GroupEnum.Mid_Power_中功率
                            && FiberLaser.selectedMod == ModuleEnum.ALL 
                            )
                        {
                            if (FiberLaser.IsFPGA(FiberLaser.selectedMod))
                            {
                                FiberLaser.Write_3000B_Back_VRef((ModuleEnum)FiberLaser.selectedMod, v);
                                isFinish = true;
                            }
                        }

                        SaveRecord(label_Back, myNumericUpDown_Back, "V");
                    }
                }
            }
            myNumericUpDown_Back.Enable = false;
            if (isFinish)
            {
                // The read-back repeats the same branch choice as the write above.
                if (FiberLaser.myGroup == GroupEnum.High_Power_高功率 && FiberLaser.selectedMod == ModuleEnum.MainCtrlBoard)
                {
                    FiberLaser.Read_Back_VRef((ModuleEnum)FiberLaser.selectedMod);
                }
                else if (FiberLaser.myGroup == GroupEnum.Mid_Power_中功率
                    && FiberLaser.selectedMod == ModuleEnum.ALL
                    )
                {
                    if (FiberLaser.IsFPGA(FiberLaser.selectedMod))
                    {
                        FiberLaser.Read_3000B_Back_VRef((ModuleEnum)FiberLaser.selectedMod);
                    }
                }
            }

        }

        /// <summary>
        /// Starts editing both the enable combo and the delay value at once, and hides
        /// lb_Back_Delay while they are editable.
        /// </summary>
        private void myEditButton_Back_Enable_Edit_CallBack(object sender)
        {
            combo_Back_Enable.IsEnabled = true;
            myNumericUpDown_Back_Delay.Enable = true;
            lb_Back_Delay.Visibility = Visibility.Hidden;
        }
    }
}
