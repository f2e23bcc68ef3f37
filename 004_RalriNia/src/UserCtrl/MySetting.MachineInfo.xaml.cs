/*
 * Edits a laser device's identity and clock settings from this settings control, and syncs the PN
 * and machine type from an SN lookup. Most editors follow one pattern. The Edit callback copies
 * the shown value into a buf_ field and unlocks the control. The Apply callback writes to
 * FiberLaser for the selected module, logs "old -> new" with SaveRecord, relocks the control and
 * reads the value back. A type change goes through SwitchType_NeedRestart, which opens
 * window_Restart when the type's classification changes. Date, time and flag writes are skipped
 * while either due check returns true, and the calibration window reports whether it is open
 * through Callback_CheckKB.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using RalriNia.MyClass;
using RalriNia.AppCtrl;
using System.Threading;
using NPOI.HSSF.Util;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using System.Management;

namespace RalriNia.UserCtrl
{
    /// <summary>
    /// MySetting.xaml 的交互逻辑
    /// </summary>
    public partial class MySetting : UserControl
    {
        #region 设备启动过程中的连接按钮事件回退函数

        /// <summary>
        /// 录入 SN 后同步   PN 和   机器型号
        /// V2.7.1 - type2 个性化过程中使用
        /// </summary>
        /// <param name="SN"></param>
        /// <returns></returns>
        private bool? Synchronize_PN_Type2(string SN)
        {
            // Returns null when the SN's model belongs to a different series than the one on
            // screen, false when the lookup fails or no list entry matches, and true once the PN
            // and type have been written and read back. When the combo or the PN box is not in
            // edit mode, its current text is taken as the old value for the change record; in edit
            // mode the Edit callback has already filled the buffer.
            if (!combo_Type.IsHitTestVisible)
            {
                buf_Type = combo_Type.Text;
            }
            if (!text_PN.IsHitTestVisible)
            {
                buf_PN = text_PN.Text;
            }

            string model, cfg;
            // The lookup fills model and cfg. cfg is written as the PN and is also used to build
            // the model-plus-PN candidate below. Only a result of exactly true goes on to
            // matching.
            var bOK = ScanCode.Get_Model_PN_Making_Machine(SN, out model, out cfg);
            if (bOK == true)
            {
                // Sets the series text that model must contain: MFMC when all modules are
                // selected, otherwise MD or MFSC according to MainWindow.isMD. Unlike
                // Synchronize_PN_Type, this version makes no exception for high-power MFSC models.
                string machine = "MFSC";
                if (FiberLaser.selectedMod == DradaVan.DradaVan.ModuleEnum.ALL)
                {
                    machine = "MFMC";
                }
                else
                {
                    machine = MainWindow.isMD ? "MD" : "MFSC";
                }
                if (model.Contains(machine) == false)
                {
                    MessageBox.Show("当前是 " + machine + " 系列机型 ,与录入 SN 不匹配，请确认是否录入了错误 SN ！");
                    return null;
                }
                // 兼容没有设置通用机型的客户，避免机型选错的问题
                int index = -1;
                // Runs three passes, each stopping at its first hit: exact model, then model plus
                // "-" plus cfg, then all but the last character on both sides. List items have '_'
                // turned into '-' before comparing, so an item MFSC_1000W matches the model
                // MFSC-1000W.
                for (int i = 0; i < this.combo_Type.Items.Count; i++)
                {
                    string item = this.combo_Type.Items[i].ToString().Replace('_', '-');
                    if (item == model)// 直接匹配一下最标准的机型
                    {
                        index = i;
                        break;
                    }
                }
                if (index == -1)// 直接匹配型号加pn
                {
                    for (int i = 0; i < this.combo_Type.Items.Count; i++)
                    {
                        string item = this.combo_Type.Items[i].ToString().Replace('_', '-');
                        if (item == model + "-" + cfg)
                        {
                            index = i;
                            break;
                        }
                    }
                }
                if (index == -1)// 直接匹配一下通配型号
                {
                    for (int i = 0; i < this.combo_Type.Items.Count; i++)
                    {
                        string item = this.combo_Type.Items[i].ToString().Replace('_', '-');
                        // The loose match drops the final character of both strings. For example,
                        // item MFSC-1000A and model MFSC-1000B both become MFSC-1000 and match.
                        // Both strings need at least one character for Substring.
                        if (item.Substring(0, item.Length - 1) == model.Substring(0, model.Length - 1))
                        {
                            index = i;
                            break;
                        }
                    }
                }
                if (index == -1)// 没有匹配上
                {
                    MessageBox.Show("列表中不存在该 SN 关联的 机器型号，请确认 SN 是否正确！\n若 SN 无误，请手动修改 PN 和 机器型号！");
                    return false;
                }
                else
                {
                    // The PN is written, logged as old -> new and read back before the type is
                    // touched.
                    FiberLaser.Write_PN(FiberLaser.selectedMod.Value, cfg);
                    SaveRecord(label_PN.Content.ToString(), buf_PN + "  ->  " + cfg + "（修改SN时自动同步）");
                    FiberLaser.Read_PN(FiberLaser.selectedMod.Value);

                    // The old type is taken before Write_Type so that the restart check compares
                    // the previous classification with the new one.
                    DradaVan.DradaVan.TypeEnum? oldType = FiberLaser.dic_MachineType[FiberLaser.selectedMod.Value];

                    string typeText = combo_Type.Items[index].ToString();
                    // List text becomes an enum name when '.' is turned into '_'. Enum.Parse
                    // throws if the result names no TypeEnum member, so every list entry must map
                    // this way.
                    string typeStr = typeText.Replace('.', '_');
                    var index_type = (DradaVan.DradaVan.TypeEnum)Enum.Parse(typeof(DradaVan.DradaVan.TypeEnum), typeStr);
                    combo_Type.SelectedIndex = index;
                    FiberLaser.Write_Type(FiberLaser.selectedMod.Value, index_type);
                    SaveRecord(label_Type.Content.ToString(), buf_Type + "  ->  " + typeText + "（修改SN时自动同步）");
                    // Blocks the calling thread for one second after the type write, before the
                    // restart check and the read-back.
                    Thread.Sleep(1000);

                    #region 编写 G3_UI 中的  SwitchType_NeedRestart 
                    bool needRestart = SwitchType_NeedRestart(index_type, oldType);
                    #endregion
                    if (needRestart == true)
                    {
                        // The SN is written here only on the restart path, and before the restart
                        // dialog opens, because ShowDialog blocks until that window closes.
                        FiberLaser.Write_SN(FiberLaser.selectedMod.Value, SN);
                        SaveRecord(label_SN.Content.ToString(), buf_SN + "  ->  " + SN);
                        window_Restart.TipType(0);
                        window_Restart.ShowDialog();
                    }
                    // The type is read back only after any restart dialog has closed.
                    FiberLaser.Read_Type(FiberLaser.selectedMod.Value);
                    MessageBox.Show("已自动同步该 SN 关联的 PN 和 机器型号！");
                    return true;
                }
            }
            else
            {
                MessageBox.Show("没有获取到该 SN 关联的 PN 和 机器型号，请确认 PN 和 机器型号 是否正确！");
                return false;
            }
        }

        /// <summary>
        /// 录入 SN 后同步   PN 和   机器型号
        /// V2.7.1 默认版本
        /// </summary>
        /// <param name="SN"></param>
        /// <returns></returns>
        private bool? Synchronize_PN_Type(string SN)
        {
            // Follows the same flow and return values as Synchronize_PN_Type2: null on a series
            // mismatch, false on a failed lookup or no match, true once synced. It differs in the
            // exception for high-power MFSC models and in failure messages that show the PN and
            // model from the lookup.
            if (!combo_Type.IsHitTestVisible)
            {
                buf_Type = combo_Type.Text;
            }
            if (!text_PN.IsHitTestVisible)
            {
                buf_PN = text_PN.Text;
            }

            // 调用拓展函数 获取相关信息
            string model, cfg;
            var bOK = ScanCode.Get_Model_PN_Making_Machine(SN, out model, out cfg);
            // 若成功且 SN 符合要求
            if (bOK == true)
            {
                string machine = "MFSC";
                if (FiberLaser.selectedMod == DradaVan.DradaVan.ModuleEnum.ALL)
                {
                    machine = "MFMC";
                    // With all modules selected, an MFSC model containing 8000W, 10000W or 12000W
                    // passes without the MFMC check. Any other model must contain MFMC, or the
                    // method returns null.
                    if (model.Contains("MFSC") == true && (model.Contains("8000W") == true || model.Contains("10000W") == true || model.Contains("12000W") == true))
                    {
                        // 如果是分束器机型
                    }
                    else
                    {
                        if (model.Contains(machine) == false)
                        {
                            MessageBox.Show("当前是 " + machine + " 系列机型 ,与录入 SN 不匹配，请确认是否录入了错误 SN ！");
                            return null;
                        }
                    }
                }
                else
                {
                    machine = MainWindow.isMD ? "MD" : "MFSC";
                    if (model.Contains(machine) == false)
                    {
                        MessageBox.Show("当前是 " + machine + " 系列机型 ,与录入 SN 不匹配，请确认是否录入了错误 SN ！");
                        return null;
                    }
                }

                // 兼容没有设置通用机型的客户，避免机型选错的问题
                int index = -1;
                // Uses the same three-pass match as Synchronize_PN_Type2: exact, then model-cfg,
                // then all but the last character, with '_' in items compared as '-'.
                for (int i = 0; i < this.combo_Type.Items.Count; i++)
                {
                    string item = this.combo_Type.Items[i].ToString().Replace('_', '-');
                    if (item == model)// 直接匹配一下最标准的机型
                    {
                        index = i;
                        break;
                    }
                }
                if (index == -1)// 直接匹配型号加pn
                {
                    for (int i = 0; i < this.combo_Type.Items.Count; i++)
                    {
                        string item = this.combo_Type.Items[i].ToString().Replace('_', '-');
                        if (item == model + "-" + cfg)
                        {
                            index = i;
                            break;
                        }
                    }
                }
                if (index == -1)// 直接匹配一下通配型号
                {
                    for (int i = 0; i < this.combo_Type.Items.Count; i++)
                    {
                        string item = this.combo_Type.Items[i].ToString().Replace('_', '-');
                        if (item.Substring(0, item.Length - 1) == model.Substring(0, model.Length - 1))
                        {
                            index = i;
                            break;
                        }
                    }
                }
                if (index == -1)// 没有匹配上
                {
                    // The message shows the PN and model from the lookup so the user can set them
                    // by hand.
                    MessageBox.Show("        自动匹配失败！" +
                        "\n\n        MES 系统中与该 SN 关联的 信息是：" +
                        "\n\tPN:\t      " + cfg +
                        "\n\t机器型号:\t      " + model +
                        "\n\n        当前机型列表中不存在该机器型号，请确认 SN 是否正确！" +
                        "\n        若 SN 无误，请手动修改 PN 和 机器型号！",
                        "自动匹配失败！");
                    return false;
                }
                else
                {
                    // 写硬件 PN
                    FiberLaser.Write_PN(FiberLaser.selectedMod.Value, cfg);
                    SaveRecord(label_PN.Content.ToString(), buf_PN + "  ->  " + cfg + "（修改SN时自动同步）");
                    FiberLaser.Read_PN(FiberLaser.selectedMod.Value);


                    // Captured before Write_Type so SwitchType_NeedRestart sees the type the
                    // device had before this sync.
                    DradaVan.DradaVan.TypeEnum? oldType = FiberLaser.dic_MachineType[FiberLaser.selectedMod.Value];

                    string typeText = combo_Type.Items[index].ToString();
                    // 写硬件型号
                    string typeStr = typeText.Replace('.', '_');
                    var index_type = (DradaVan.DradaVan.TypeEnum)Enum.Parse(typeof(DradaVan.DradaVan.TypeEnum), typeStr);
                    combo_Type.SelectedIndex = index;
                    FiberLaser.Write_Type(FiberLaser.selectedMod.Value, index_type);
                    SaveRecord(label_Type.Content.ToString(), buf_Type + "  ->  " + typeText + "（修改SN时自动同步）");
                    // Waits one second on the calling thread between the type write and the
                    // restart decision.
                    Thread.Sleep(1000);

                    #region 编写 G3_UI 中的  SwitchType_NeedRestart 
                    bool needRestart = SwitchType_NeedRestart(index_type, oldType);
                    #endregion
                    if (needRestart == true)
                    {
                        // As in the other version, the SN is written only when a restart follows,
                        // and before the dialog blocks.
                        FiberLaser.Write_SN(FiberLaser.selectedMod.Value, SN);
                        SaveRecord(label_SN.Content.ToString(), buf_SN + "  ->  " + SN);
                        window_Restart.TipType(0);
                        window_Restart.ShowDialog();
                    }
                    FiberLaser.Read_Type(FiberLaser.selectedMod.Value);
                    MessageBox.Show("已自动同步该 SN 关联的 PN 和 机器型号！",
                        "同步完成！",
                        MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return true;
                }
            }
            else
            {
                MessageBox.Show("没有获取到该 SN 关联的 PN 和 机器型号，" +
                        "\n请人工确认 PN 和 机器型号 是否正确！",
                        "同步失败！",
                        MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return false;
            }
        }

        /// <summary>
        /// 切换机型是否需要重启的判断
        /// </summary>
        /// <param name="type"></param>
        /// <param name="oldType"></param>
        /// <returns></returns>
        private bool SwitchType_NeedRestart(DradaVan.DradaVan.TypeEnum? type, DradaVan.DradaVan.TypeEnum? oldType)
        {
            // Checks seven classification predicates in turn. The result is true as soon as one of
            // them gives different answers for the new and old type (an exclusive or), and false
            // when all seven agree. Example: an old FPGA type and a new non-FPGA type give true at
            // the first test, while two types that agree in every predicate give false. Either
            // argument may be null and is passed to the predicates as is.
            bool revalue = false;
            if ((DradaVan.DradaVan.IsFPGA(type) == true && DradaVan.DradaVan.IsFPGA(oldType) == false) || (DradaVan.DradaVan.IsFPGA(type) == false && DradaVan.DradaVan.IsFPGA(oldType) == true))
            {
                revalue = true;
            }
            else if ((DradaVan.DradaVan.IsFPGA_P12(type) == true && DradaVan.DradaVan.IsFPGA_P12(oldType) == false) || (DradaVan.DradaVan.IsFPGA_P12(type) == false && DradaVan.DradaVan.IsFPGA_P12(oldType) == true))
            {
                revalue = true;
            }
            else if ((DradaVan.DradaVan.IsFPGA_P24(type) == true && DradaVan.DradaVan.IsFPGA_P24(oldType) == false) || (DradaVan.DradaVan.IsFPGA_P24(type) == false && DradaVan.DradaVan.IsFPGA_P24(oldType) == true))
            {
                revalue = true;
            }
            else if ((DradaVan.DradaVan.IsFPGA_P24_25W(type) == true && DradaVan.DradaVan.IsFPGA_P24_25W(oldType) == false) || (DradaVan.DradaVan.IsFPGA_P24_25W(type) == false && DradaVan.DradaVan.IsFPGA_P24_25W(oldType) == true))
            {
                revalue = true;
            }
            else if ((DradaVan.DradaVan.IsFPGA_S(type) == true && DradaVan.DradaVan.IsFPGA_S(oldType) == false) || (DradaVan.DradaVan.IsFPGA_S(type) == false && DradaVan.DradaVan.IsFPGA_S(oldType) == true))
            {
                revalue = true;
            }
            else if ((DradaVan.DradaVan.IsMFMC_DW(type) == true && DradaVan.DradaVan.IsMFMC_DW(oldType) == false) || (DradaVan.DradaVan.IsMFMC_DW(type) == false && DradaVan.DradaVan.IsMFMC_DW(oldType) == true))
            {
                revalue = true;
            }
            else if ((DradaVan.DradaVan.IsMFMC_10K_MFSC(type) == true && DradaVan.DradaVan.IsMFMC_10K_MFSC(oldType) == false) || (DradaVan.DradaVan.IsMFMC_10K_MFSC(type) == false && DradaVan.DradaVan.IsMFMC_10K_MFSC(oldType) == true))
            {
                revalue = true;
            }

            return revalue;
        }

        #endregion

        #region USB 写 机型 版本号 生产日期 设备时间

        /// <summary>
        /// 硬件机型编辑模式 
        /// </summary>
        /// <param name="sender"></param>
        private void myEditButton_Type_Edit_CallBack(object sender)
        {
            // Keeps the displayed type as the old value for the change record, then unlocks the
            // combo for selection.
            buf_Type = combo_Type.Text;
            combo_Type.IsHitTestVisible = true;
            combo_Type.Background = brush_Enable;
        }

        /// <summary>
        /// 硬件机型应用事件回退函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="isOK"></param>
        private void myEditButton_Type_Apply_CallBack(object sender, bool isOK)
        {
            // isREad limits the closing read-back to the case where a write happened.
            bool isREad = false;
            if (isOK)
            {
                // With no selection, the button is put back into edit mode and the method returns
                // before the combo is relocked.
                if (combo_Type.SelectedIndex < 0)
                {
                    myEditButton_Type.Edit();
                    return;
                }
                if (FiberLaser != null)
                {
                    // The previous type is captured before any write, for the restart comparison.
                    var oldType = FiberLaser.dic_MachineType[FiberLaser.selectedMod.Value];
                    DradaVan.DradaVan.TypeEnum? type = null;

                    var typeText = combo_Type.Text;
                    // For the PLT logo, the list shows display names that are mapped by hand to
                    // TypeEnum values. PLT_3000P maps to MFMC_2500W when all modules are selected
                    // and to MFSC_3000W otherwise. A name with no mapping leaves type null, so
                    // nothing is written or logged, but the combo is still relocked.
                    if (MainWindow.logoType == DradaVan.DradaVan.LogoType.PLT)
                    {

                        if (FiberLaser.selectedMod.Value == DradaVan.DradaVan.ModuleEnum.ALL)
                        {
                            if (typeText == "PLT_3000P")
                            {
                                type = DradaVan.DradaVan.TypeEnum.MFMC_2500W;
                            }
                        }
                        else
                        {
                            if (typeText == "PLT_1000P")
                            {
                                type = DradaVan.DradaVan.TypeEnum.MFSC_800W;
                            }
                            else if (typeText == "PLT_1500P")
                            {
                                type = DradaVan.DradaVan.TypeEnum.MFSC_1000W;
                            }
                            else if (typeText == "PLT_2000P")
                            {
                                type = DradaVan.DradaVan.TypeEnum.MFSC_1500W;
                            }
                            else if (typeText == "PLT_3000P")
                            {
                                type = DradaVan.DradaVan.TypeEnum.MFSC_3000W;
                            }
                        }
                    }
                    else
                    {
                        string typeStr = typeText.Replace('.', '_');
                        // Other logos use the list text itself as the enum name, with '.' replaced
                        // by '_'; Enum.Parse throws if it names no member.
                        type = (DradaVan.DradaVan.TypeEnum)Enum.Parse(typeof(DradaVan.DradaVan.TypeEnum), typeStr);
                    }
                    if (type != null)
                    {
                        FiberLaser.Write_Type(FiberLaser.selectedMod.Value, type.Value);
                        SaveRecord(label_Type.Content.ToString(), buf_Type + "  ->  " + typeText.ToString());
                        isREad = true;

                        #region 编写 G3_UI 中的  SwitchType_NeedRestart 
                        bool needRestart = SwitchType_NeedRestart(type, oldType);
                        #endregion
                        if (needRestart == true)
                        {
                            window_Restart.TipType(0);
                            window_Restart.ShowDialog();
                        }
                    }
                }
            }
            // Relocking runs both on cancel (isOK false) and after a write.
            combo_Type.IsHitTestVisible = false;
            combo_Type.Background = brush_Disable;
            if (isREad)
            {
                FiberLaser.Read_Type(FiberLaser.selectedMod.Value);
            }
        }

        /// <summary>
        /// 重启回调函数
        /// </summary>
        public event dExit Restart;
        /// <summary>
        /// Raised instead of Restart when restartType is 2.
        /// </summary>
        public event dExit Restart_Inner;
        private void Window_Restart_Closed(object sender, EventArgs e)
        {
            // Closing the restart window raises Restart_Inner when restartType is 2 and Restart
            // for any other value; with no subscriber, nothing happens.
            if (restartType == 2)
            {
                if (Restart_Inner != null)
                {
                    Restart_Inner();
                }
            }
            else
            {
                if (Restart != null)
                {
                    Restart();
                }
            }
        }


        /// <summary>
        /// 硬件版本号编辑模式
        /// </summary>
        /// <param name="sender"></param>
        private void myEditButton_Version_Edit_CallBack(object sender)
        {
            // Keeps the old value for the change record before the text box becomes editable.
            buf_Version = text_Version.Text;
            text_Version.IsReadOnly = false;
            text_Version.IsHitTestVisible = true;
            text_Version.Background = brush_Enable;
        }
        private void myEditButton_Version_Apply_CallBack(object sender, bool isOK)
        {
            // Empty or non-numeric text sends the button back to edit mode and leaves the box
            // editable. Otherwise the parsed number is written, logged and read back. The log
            // shows the parsed number, so typed text 2.50 is recorded as 2.5.
            bool isREad = false;
            if (isOK)
            {
                if (text_Version.Text.Length == 0)
                {
                    myEditButton_Version.Edit();
                    return;
                }
                if (FiberLaser != null)
                {
                    double value;
                    if (!double.TryParse(text_Version.Text, out value))
                    {
                        myEditButton_Version.Edit();
                        return;
                    }
                    FiberLaser.Write_HardwareVersion(FiberLaser.selectedMod.Value, value);
                    SaveRecord(label_Version.Content.ToString(), buf_Version + "  ->  " + value.ToString());
                    isREad = true;
                }
            }
            text_Version.IsReadOnly = true;
            text_Version.IsHitTestVisible = false;
            text_Version.Background = brush_Disable;
            if (isREad)
            {
                FiberLaser.Read_HardwareVersion(FiberLaser.selectedMod.Value);
            }
        }

        /// <summary>
        /// 硬件生产日期编辑模式
        /// </summary>
        /// <param name="sender"></param>
        private void myEditButton_ProductionDate_Edit_CallBack(object sender)
        {
            // The old date is refreshed only when the picker has a date; otherwise the buffer
            // keeps its earlier value.
            if (datePicker_ProductionDate.SelectedDate.HasValue)
            {
                buf_ProductionDate = datePicker_ProductionDate.SelectedDate.Value.ToString("yyyy/MM/dd");
            }
            datePicker_ProductionDate.IsEnabled = true;
            myButton_ProductionDate_Today.Enable = true;
        }
        private void myEditButton_ProductionDate_Apply_CallBack(object sender, bool isOK)
        {
            // A missing date sends the button back to edit mode. The write happens only when
            // neither IsDue_Agent nor IsDue_Manufacturer returns true; otherwise the picker is
            // relocked with no write, no record and no read-back.
            bool isREad = false;
            if (isOK)
            {
                DateTime? value = datePicker_ProductionDate.SelectedDate;
                if (value == null)
                {
                    myEditButton_ProductionDate.Edit();
                    return;
                }
                if (FiberLaser != null)
                {
                    if (FiberLaser.IsDue_Agent() == false && FiberLaser.IsDue_Manufacturer() == false)
                    {
                        FiberLaser.Write_Production_Date(FiberLaser.selectedMod.Value, value.Value);
                        SaveRecord(label_ProductionDate.Content.ToString(), buf_ProductionDate + "  ->  " + value.Value.ToString("yyyy/MM/dd"));
                        isREad = true;
                    }
                }
            }
            datePicker_ProductionDate.IsEnabled = false;
            myButton_ProductionDate_Today.Enable = false;

            if (isREad)
            {
                FiberLaser.Read_ProductionDate(FiberLaser.selectedMod.Value);
            }
        }

        /// <summary>
        /// 硬件设备日期编辑模式
        /// </summary>
        /// <param name="sender"></param>
        private void myEditButton_MachineDate_Edit_CallBack(object sender)
        {
            // Same buffer rule as the production date: an empty picker leaves buf_MachineDate
            // unchanged.
            if (datePicker_MachineDate.SelectedDate.HasValue)
            {
                buf_MachineDate = datePicker_MachineDate.SelectedDate.Value.ToString("yyyy/MM/dd");
            }
            datePicker_MachineDate.IsEnabled = true;
            myButton_MachineDate_Today.Enable = true;
        }
        private void myEditButton_MachineDate_Apply_CallBack(object sender, bool isOK)
        {
            // Follows the same rules as the production date: an empty date reopens editing, and
            // the write is skipped while either due check returns true.
            bool isREad = false;
            if (isOK)
            {
                DateTime? value = datePicker_MachineDate.SelectedDate;
                if (value == null)
                {
                    myEditButton_MachineDate.Edit();
                    return;
                }
                if (FiberLaser != null)
                {
                    if (FiberLaser.IsDue_Agent() == false && FiberLaser.IsDue_Manufacturer() == false)
                    {
                        FiberLaser.Write_Machine_Date(FiberLaser.selectedMod.Value, value.Value);
                        SaveRecord(label_MachineDate.Content.ToString(), buf_MachineDate + "  ->  " + value.Value.ToString("yyyy/MM/dd"));
                        isREad = true;
                    }
                }
            }
            datePicker_MachineDate.IsEnabled = false;
            myButton_MachineDate_Today.Enable = false;

            if (isREad)
            {
                FiberLaser.Read_Machine_Date(FiberLaser.selectedMod.Value);
            }
        }

        /// <summary>
        /// 硬件设备日时间编辑模式
        /// </summary>
        /// <param name="sender"></param>
        private void myEditButton_MachineTime_Edit_CallBack(object sender)
        {
            // The old time is built without zero padding, for example 9:5:7, while the logged new
            // value uses HH:mm:ss, for example 09:05:07.
            buf_MachineTime = myTimeSpanPicker_MachineTime.Hour + ":" + myTimeSpanPicker_MachineTime.Minute + ":" + myTimeSpanPicker_MachineTime.Second;
            myTimeSpanPicker_MachineTime.IsEnabled = true;
            myButton_L_TM.Enable = true;
        }
        private void myEditButton_MachineTime_Apply_CallBack(object sender, bool isOK)
        {
            bool isREad = false;
            if (isOK)
            {
                if (FiberLaser != null)
                {
                    if (FiberLaser.IsDue_Agent() == false && FiberLaser.IsDue_Manufacturer() == false)
                    {
                        // The device gets today's date combined with the picked hour, minute and
                        // second, so only the time of day comes from the picker.
                        DateTime value = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, myTimeSpanPicker_MachineTime.Hour, myTimeSpanPicker_MachineTime.Minute, myTimeSpanPicker_MachineTime.Second);
                        FiberLaser.Write_Machine_Time(FiberLaser.selectedMod.Value, value);
                        SaveRecord(label_MachineTime.Content.ToString(), buf_MachineTime + "  ->  " + value.ToString("HH:mm:ss"));
                        isREad = true;
                    }
                }
            }
            myTimeSpanPicker_MachineTime.IsEnabled = false;
            myButton_L_TM.Enable = false;

            if (isREad)
            {
                FiberLaser.Read_Machine_Time(FiberLaser.selectedMod.Value);
            }
        }


        /// <summary>
        /// Writes the limit flag for the selected module. The flag text shown beside it is logged
        /// as the old value and the button caption as the new one. This is skipped while either due
        /// check returns true, and no read-back follows.
        /// </summary>
        private void myButton_Marking_Click(object sender, EventArgs e)
        {
            if (FiberLaser != null)
            {
                if (FiberLaser.IsDue_Agent() == false && FiberLaser.IsDue_Manufacturer() == false)
                {
                    FiberLaser.Write_LimitFlag(FiberLaser.selectedMod.Value);
                    SaveRecord(label_Flag.Content.ToString(), text_Flag.Text + "  ->  " + myButton_Marking.Text);
                }
            }
        }

        /// <summary>
        /// Clears the limit flag under the same due checks and logs it the same way as marking.
        /// </summary>
        private void myButton_ClearFlag_Click(object sender, EventArgs e)
        {
            if (FiberLaser != null)
            {
                if (FiberLaser.IsDue_Agent() == false && FiberLaser.IsDue_Manufacturer() == false)
                {
                    FiberLaser.Clear_LimitFlag(FiberLaser.selectedMod.Value);
                    SaveRecord(label_Flag.Content.ToString(), text_Flag.Text + "  ->  " + myButton_ClearFlag.Text);
                }

            }
        }

        private void myButton_ProductionDate_Today_Click(object sender, EventArgs e)
        {
            // Fills in today's date only while the picker is in edit mode, so the button has no
            // effect outside editing.
            if (datePicker_ProductionDate.IsEnabled)
            {
                datePicker_ProductionDate.SelectedDate = DateTime.Now;
            }
        }

        private void myButton_MachineDate_Today_Click(object sender, EventArgs e)
        {
            if (datePicker_MachineDate.IsEnabled)
            {
                datePicker_MachineDate.SelectedDate = DateTime.Now;
            }
        }

        private void myButton_MachineTime_Today_Click(object sender, EventArgs e)
        {
            // Sets the picker to the current time, then calls Click on the edit button, so setting
            // the time and clicking the edit button happen in one step.
            if (myTimeSpanPicker_MachineTime.IsEnabled)
            {
                myTimeSpanPicker_MachineTime.Hour = DateTime.Now.Hour;
                myTimeSpanPicker_MachineTime.Minute = DateTime.Now.Minute;
                myTimeSpanPicker_MachineTime.Second = DateTime.Now.Second;
                myEditButton_MachineTime.Click();
            }

        }

        /// <summary>
        /// 接收平台基材按键值
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void combo_RefNo_SelectionChanged1(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (FiberLaser != null)
            {
                // Combo index 0 to 3 becomes reference number 1 to 4, and the value is read for
                // all modules rather than for the selected one; no selection (index -1) gives 0.
                int refNo = combo_RefNo.SelectedIndex + 1;
                FiberLaser.Read_Forward_VRef(DradaVan.DradaVan.ModuleEnum.ALL, refNo);
            }
        }
        #endregion

        #region 合束器启动过程中的连接按钮事件回退函数

        private void combo_RefNo_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (FiberLaser != null)
            {
                // Shows the cached forward reference for the selected module: index 0 to 3 picks
                // Fwd_Ref1 to Fwd_Ref4. Any other index, or a null cached value, shows NaN. No
                // device read is made here.
                if (FiberLaser.selectedMod != null)
                {
                    double? refV = null;
                    switch (combo_RefNo.SelectedIndex)
                    {
                        case 0:
                            refV = FiberLaser.dic_Module[(DradaVan.DradaVan.ModuleEnum)FiberLaser.selectedMod].Fwd_Ref1;
                            break;
                        case 1:
                            refV = FiberLaser.dic_Module[(DradaVan.DradaVan.ModuleEnum)FiberLaser.selectedMod].Fwd_Ref2;
                            break;
                        case 2:
                            refV = FiberLaser.dic_Module[(DradaVan.DradaVan.ModuleEnum)FiberLaser.selectedMod].Fwd_Ref3;
                            break;
                        case 3:
                            refV = FiberLaser.dic_Module[(DradaVan.DradaVan.ModuleEnum)FiberLaser.selectedMod].Fwd_Ref4;
                            break;
                    }
                    if (refV == null)
                    {
                        myNumericUpDown_CombinerForward.Value = double.NaN;
                    }
                    else
                    {
                        myNumericUpDown_CombinerForward.Value = refV.Value;
                    }
                }
            }

        }

        #endregion

        #region 机型确认过程中的启动按钮事件回退函数

        /// <summary>
        /// Raised with true when the calibration window has loaded and with false when it closes,
        /// following isCheckKB.
        /// </summary>
        public event dBool Callback_CheckKB;

        private void myButton_KB_Click(object sender, EventArgs e)
        {

        }

        private void myEditButton_KB_Edit_CallBack(object sender)
        {
            // The Yes/No prompt defaults to No. Only Yes creates the window, after the user
            // confirms that the setup for full-power output in internal control mode is ready.
            MessageBoxResult mr = MessageBox.Show("    功率校准功能，\n    需要激光器在内控模式下满功率出光，\n    请确认硬件环境是否搭建完成！", "功率校准",
                                                    System.Windows.MessageBoxButton.YesNo,
                                                    System.Windows.MessageBoxImage.Warning,
                                                    System.Windows.MessageBoxResult.No);
            if (mr == MessageBoxResult.Yes)
            {
                frm_KB = new Window_Check_KB();
                // Handlers are attached before Init and before Show, so Loaded and Closed are
                // caught from the first showing.
                frm_KB.log_CallBack += Frm_KB_log_CallBack;
                frm_KB.Loaded += Frm_KB_Loaded;
                frm_KB.Closed += Frm_KB_Closed;
                frm_KB.Init(FiberLaser);
                // Showing is queued to a pool thread that waits 200 ms and then marshals Show back
                // to the UI thread, so this callback returns before the window appears. frm_KB is
                // checked again at that point because it is a shared field.
                ThreadPool.QueueUserWorkItem(o => ShowFrmKB());
            }
        }

        private void ShowFrmKB()
        {
            Thread.Sleep(200);
            this.Dispatcher.Invoke(new Action(() =>
            {
                if (frm_KB != null)
                {
                    frm_KB.Show();
                }
            }));
        }

        private void Frm_KB_Loaded(object sender, RoutedEventArgs e)
        {
            // Marks the check as running and tells any listener.
            isCheckKB = true;
            if (Callback_CheckKB != null)
            {
                Callback_CheckKB(isCheckKB);
            }
        }

        private void Frm_KB_Closed(object sender, EventArgs e)
        {
            if (FiberLaser != null)
            {
                // Simulation control is switched off only while the device is still connected.
                if (FiberLaser.Connected == true)
                {
                    // The high-power group gets the switch on the main control board; every other
                    // group gets it on all modules.
                    DradaVan.DradaVan.ModuleEnum buf_module = DradaVan.DradaVan.ModuleEnum.ALL;
                    if (FiberLaser.myGroup == DradaVan.DradaVan.GroupEnum.High_Power_高功率)
                    {
                        buf_module = DradaVan.DradaVan.ModuleEnum.MainCtrlBoard;
                    }
                    FiberLaser.Write_Simulation_Ctrl(buf_module, DradaVan.DradaVan.SwitchEnum.OFF);
                }
            }
            isCheckKB = false;
            if (Callback_CheckKB != null)
            {
                Callback_CheckKB(isCheckKB);
            }
            // After listeners hear false, Apply is called on the edit button.
            myEditButton_KB.Apply();
        }

        private void myEditButton_KB_Apply_CallBack(object sender, bool isOK)
        {

        }
        #endregion

        #region 硬件寄存器相关操作


        /// <summary>
        /// 硬件出厂锁定函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void myButton_FirstLock_Click(object sender, EventArgs e)
        {
            if (FiberLaser != null)
            {
                if (FiberLaser.selectedMod != null)
                {
                    //V2.15.3 local 增加对SN合法性的检查
                    string sn = FiberLaser.dic_Module[FiberLaser.selectedMod.Value].SN;
                    // The factory lock is refused unless the stored SN of the selected module is
                    // non-null with at least 9 characters.
                    if (sn == null || sn.Length < 9)
                    {
                        MessageBox.Show("SN不符合规范，请先设置好SN！", "出厂锁定", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        return;
                    }

                    FiberLaser.Write_First_Leave_Factory_Lock(FiberLaser.selectedMod.Value);
                    SaveRecord(label_FirstLock.Content.ToString(), myButton_FirstLock.Text);
                    // Waits 100 ms after writing the lock before reading it back.
                    Thread.Sleep(100);
                    FiberLaser.Read_First_Leave_Factory_Lock(FiberLaser.selectedMod.Value);
                }
            }
        }

        /// <summary>
        /// 硬件累积时间清零函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void myButton_AccTime_Click(object sender, EventArgs e)
        {
            if (FiberLaser != null)
            {
                if (FiberLaser.selectedMod != null)
                {
                    // Clears the accumulated total time of the selected module, logs the button
                    // caption, waits 100 ms and reads the total back.
                    FiberLaser.Write_Time_Summary_Total_Clear(FiberLaser.selectedMod.Value);
                    SaveRecord(label_AccTime.Content.ToString(), myButton_AccTime.Text);
                    Thread.Sleep(100);
                    FiberLaser.Read_Time_Summary_Total(FiberLaser.selectedMod.Value);
                }
            }
        }

        #endregion

        #region  界面装饰
        /// <summary>
        /// 鼠标移入变蓝函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void image_COM_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Hover highlight on border1 using the color_Enter brush field; leaving restores
            // color_Normal.
            border1.BorderBrush = color_Enter;
        }

        /// <summary>
        /// 鼠标移出变黑函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void image_COM_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            border1.BorderBrush = color_Normal;
        }

        #endregion
    }
}
