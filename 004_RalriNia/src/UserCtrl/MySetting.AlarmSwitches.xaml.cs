/*
 * Code-behind for the settings panel's edit and apply buttons, covering alarm switches, bus enable
 * switches, module ID, PN and SN. Each edit callback unlocks its input and, for ID/PN/SN, buffers
 * the current text. Each apply callback does nothing to the device when isOK is false; otherwise
 * it validates the input, writes it to the selected module through FiberLaser, logs "old -> new"
 * via SaveRecord, locks the input again and reads the value back. Switch buttons locate their
 * ComboBox and Label in grid_Thr by swapping the button-name prefix, so the XAML names must stay
 * aligned. An SN change can also push a matching PN and machine type and open the restart window.
 */
using DradaVan;
using RalriNia.MyClass;
using System;
using System.Windows;
using System.Windows.Controls;
using static DradaVan.DradaVan;
using System.Windows.Input;
using System.Linq;

namespace RalriNia.UserCtrl
{
    /// <summary>
    /// MySetting.xaml 的交互逻辑
    /// </summary>
    public partial class MySetting : UserControl
    {
        #region switch按钮

        /// <summary>
        /// Derives the combo name from the button name, e.g. myEditButton_Switch_WBT becomes
        /// combo_Switch_WBT, and enables that combo for editing; if grid_Thr has no ComboBox by
        /// that name, nothing is unlocked.
        /// </summary>
        private void myEditButton_Switch_Edit_CallBack(object sender)
        {
            MyEditButton button = sender as MyEditButton;
            string comboName = button.Name.Replace("myEditButton_","combo_");
            var obj = grid_Thr.FindName(comboName);
            if (obj is ComboBox)
            {
                ComboBox combo = obj as ComboBox;
                combo.IsEnabled = true;
            }
        }

        //功能开关
        private void myEditButton_Switch_WBT_Apply_CallBack(object sender, bool isOK )
        {
            // When FiberLaser is null, Write_Switch is never called, so the combo stays enabled
            // and nothing is written; the same holds for every apply callback below.
            if (FiberLaser != null)
            {
                Write_Switch(FiberLaser.Write_Alarm_Switch_WBT, sender, isOK);
            }
        }

        private void myEditButton_Switch_Dew_Apply_CallBack(object sender, bool isOK)
        {
            if (FiberLaser != null)
            {
                Write_Switch(FiberLaser.Write_Alarm_Switch_Dew, sender, isOK);
            }
        }

        //拒绝启动
        private void myEditButton_Switch_Dew_Apply_CallBack2(object sender, bool isOK)
        {
            if (FiberLaser != null)
            {

                // Dew apply with a guard: a confirmed apply is passed on only when isCanSwitch
                // ends up true, and otherwise Write_Switch only locks the combo and re-reads the
                // switches.
                if (isOK)
                {
                    //打开“结露持续十五分钟以上才能修改拒绝启动”的限制
                    //仅当前是打开状态，并且结露计时超过15分钟，才允许改变关闭
                    bool isCanSwitch = false;

                    // Index 0 (off) is accepted only for the Mid_Power group after the dew alarm
                    // has lasted 15 minutes; for any other group isCanSwitch stays false and
                    // nothing is written.
                    if (combo_Switch_Dew.SelectedIndex == 0)       //关闭 = 屏蔽结露启动
                    {
                        if(FiberLaser.myGroup == GroupEnum.Mid_Power_中功率)
                        {
                            // Any exception in the timing check, such as no selected module or no
                            // entry for it in dic_Module, is swallowed, which leaves isCanSwitch
                            // false.
                            try
                            {
                                // Subtracting the default DateTime treats Run_Time_ThisTime as an
                                // elapsed span from DateTime's zero point, so a value twenty
                                // minutes past that point gives t = 20.
                                var t = (FiberLaser.dic_Module[FiberLaser.selectedMod.Value].Run_Time_ThisTime.Value- new DateTime()).TotalMinutes;

                                // Without an active dew alarm the request is refused, and the
                                // combo is put back to index 1 so it shows the enabled state
                                // again.
                                if (FiberLaser.mainBoard_AlarmTimes.Dewed == false)
                                {
                                    MessageBox.Show("若需要屏蔽结露报警功能，需要结露报警持续15分钟以上才允许设置！\n\n当前未触发结露报警！");
                                    combo_Switch_Dew.SelectedIndex = 1;
                                }
                                else if (t < 15)
                                {
                                    // Minutes and seconds are rebuilt by adding t back onto the
                                    // zero DateTime, e.g. t = 7.5 is shown as 7分30秒; spans of an
                                    // hour or more would show only the minute part.
                                    MessageBox.Show("若需要屏蔽结露报警功能，需要结露报警持续15分钟以上才允许设置！"
                                        + "\n\n当前结露报警持续时间：" + (new DateTime() + TimeSpan.FromMinutes(t)).Minute
                                        + "分" + (new DateTime() + TimeSpan.FromMinutes(t)).Second + "秒");
                                    combo_Switch_Dew.SelectedIndex = 1;
                                }
                                else
                                {
                                    isCanSwitch = true;
                                }
                            }
                            catch
                            {

                            }
                        }
                    }
                    else if (combo_Switch_Dew.SelectedIndex == 1)  //打开 = 允许结露启动
                    {
                        isCanSwitch = true;
                    }

                    // isCanSwitch replaces isOK, so a refused request reaches Write_Switch as a
                    // cancel.
                    Write_Switch(FiberLaser.Write_Alarm_Switch_Dew, sender, isCanSwitch);
                }
                else
                {
                    // A cancel still goes through Write_Switch so that the combo is locked and the
                    // switch state is re-read from the device.
                    Write_Switch(FiberLaser.Write_Alarm_Switch_Dew, sender, false);
                }
            }
        }

        //环境低温
        private void myEditButton_Switch_LowTemp_Apply_CallBack(object sender, bool isOK)
        {
            if (FiberLaser != null)
            {
                Write_Switch(FiberLaser.Write_Alarm_Switch_LowTemp, sender, isOK);
            }
        }

        //隔离器温度
        private void myEditButton_Switch_PumpT_Apply_CallBack(object sender, bool isOK)
        {
            if (FiberLaser != null)
            {
                Write_Switch(FiberLaser.Write_Alarm_Switch_PumpT_Second, sender, isOK);
            }
        }

        //环境高温
        private void myEditButton_Switch_EWBT_Apply_CallBack(object sender, bool isOK)
        {
            if (FiberLaser != null)
            {
                Write_Switch(FiberLaser.Write_Alarm_Switch_EWBT, sender, isOK);
            }
        }

        //MO温度
        private void myEditButton_Switch_WBT_MO_Apply_CallBack(object sender, bool isOK)
        {
            if (FiberLaser != null)
            {
                Write_Switch(FiberLaser.Write_Alarm_Switch_WBT_First, sender, isOK);
            }
        }

        //PA温度
        private void myEditButton_Switch_WBT_PA_Apply_CallBack(object sender, bool isOK)
        {
            if (FiberLaser != null)
            {
                Write_Switch(FiberLaser.Write_Alarm_Switch_WBT_Second, sender, isOK);
            }
        }

        //合束器温度
        private void myEditButton_Switch_CouplerT_Apply_CallBack(object sender, bool isOK)
        {
            if (FiberLaser != null)
            {
                Write_Switch(FiberLaser.Write_Alarm_Switch_CombinerT, sender, isOK);
            }
        }

        //同意旁路
        private void myEditButton_Switch_CPST1_Apply_CallBack(object sender, bool isOK)
        {
            if (FiberLaser != null)
            {
                // For these machine types the request is sent with Write_Alarm_Switch_MB_CPST
                // rather than Write_Alarm_Switch_CPST1, following the comment on the same line.
                if (FiberLaser.IsMFMC_10K_MFSC())      //这俩是MD的也用MF的地址
                {
                    Write_Switch(FiberLaser.Write_Alarm_Switch_MB_CPST, sender, isOK);
                }
                else
                {
                    Write_Switch(FiberLaser.Write_Alarm_Switch_CPST1, sender, isOK);
                }
            }
        }

        //拒绝启动
        private void myEditButton_Switch_CPST2_Apply_CallBack(object sender, bool isOK)
        {
            if (FiberLaser != null)
            {
                Write_Switch(FiberLaser.Write_Alarm_Switch_CPST2, sender, isOK);
            }
        }

        //JP输入连锁,改为：连锁
        private void myEditButton_Switch2_Lock_Apply_CallBack(object sender, bool isOK)
        {
            if (FiberLaser != null)
            {
                // The Switch2 callbacks send their requests through Write_Switch2, which re-reads
                // the electric-enable switches instead of the alarm switches.
                Write_Switch2(FiberLaser.Write_Electric_Enable_Switch_Lock, sender, isOK);
            }
        }

        //故障拒启
        private void myEditButton_Switch2_OWBT_Apply_CallBack(object sender, bool isOK)
        {
            if (FiberLaser != null)
            {
                Write_Switch2(FiberLaser.Write_Electric_Enable_Switch_OWBT, sender, isOK);
            }
        }
        //环境拒启
        private void myEditButton_Switch2_EWBT_Apply_CallBack(object sender, bool isOK)
        {
            if (FiberLaser != null)
            {
                Write_Switch2(FiberLaser.Write_Electric_Enable_Switch_EWBT, sender, isOK);
            }
        }

        private void myEditButton_Switch2_WaterFlow_Apply_CallBack(object sender, bool isOK)
        {
            if (FiberLaser != null)
            {
                Write_Switch2(FiberLaser.Write_Electric_Enable_Switch_WaterFlow, sender, isOK);
            }
        }



        /// <summary>
        /// 单指令报警开关
        /// </summary>
        /// <param name="Method"></param>
        /// <param name="sender"></param>
        /// <param name="apply"></param>
        public void Write_Switch(Action<ModuleEnum, bool> Method, object sender, bool apply)
        {
            bool isFresh = false;

            MyEditButton button = sender as MyEditButton;

            // The button name is the only link to its controls, e.g. myEditButton_Switch_Dew maps
            // to combo_Switch_Dew here and to label_Switch_Dew below; if no combo is found, it
            // returns before anything is locked or read.
            string comboName = button.Name.Replace("myEditButton_", "combo_");
            var obj = grid_Thr.FindName(comboName);
            ComboBox combo = null;
            if (obj is ComboBox)
            {
                combo = obj as ComboBox;
            }
            else
            {
                return;
            }

            // When apply is false the write block is skipped entirely, and only the locking and
            // re-reading at the end run.
            if (apply)
            {
                if (FiberLaser != null )
                {
                    if (FiberLaser.selectedMod != null)
                    {
                        bool isSwitch = false;

                        // Index 0 maps to false and 1 maps to true; any other index, such as -1
                        // with nothing selected, reopens edit mode and returns with the combo
                        // still enabled.
                        if (combo.SelectedIndex == 0)
                        {
                            isSwitch = false;
                        }
                        else if (combo.SelectedIndex == 1)
                        {
                            isSwitch = true;
                        }
                        else
                        {
                            button.Edit();
                            return;
                        }

                        // Method is one of the FiberLaser write functions picked by the caller, so
                        // this helper handles every single-command switch in the same way.
                        Method(FiberLaser.selectedMod.Value, isSwitch);

                        // The change is logged only when a Label with the matching label_ name
                        // exists; the device write above has already happened either way.
                        string labelName = button.Name.Replace("myEditButton_", "label_");
                        var obj2 = grid_Thr.FindName(labelName);

                        if (obj2 is Label)
                        {
                            Label label = obj2 as Label;

                            SaveRecord(label, combo, "");
                            isFresh = true;
                        }
                    }
                }
            }

            // The alarm switches are re-read whenever a module is selected, after a cancel as well
            // as a write, so the combo is refreshed from the device.
            combo.IsEnabled = false;
            if (FiberLaser.selectedMod != null)
            {
                FiberLaser.Read_Alarm_Switch(FiberLaser.selectedMod.Value);
            }
        }

        /// <summary>
        /// 总线报警开关
        /// </summary>
        /// <param name="Method"></param>
        /// <param name="sender"></param>
        /// <param name="apply"></param>
        public void Write_Switch2(Action<ModuleEnum, bool> Method, object sender, bool apply)
        {
            bool isFresh = false;

            MyEditButton button = sender as MyEditButton;

            string comboName = button.Name.Replace("myEditButton_", "combo_");
            var obj = grid_Thr.FindName(comboName);
            ComboBox combo = null;
            if (obj is ComboBox)
            {
                combo = obj as ComboBox;
            }
            else
            {
                return;
            }

            if (apply)
            {
                if (FiberLaser != null)
                {
                    if (FiberLaser.selectedMod != null)
                    {
                        bool isSwitch = false;

                        if (combo.SelectedIndex == 0)
                        {
                            isSwitch = false;
                        }
                        else if (combo.SelectedIndex == 1)
                        {
                            isSwitch = true;
                        }
                        else
                        {
                            button.Edit();
                            return;
                        }

                        Method(FiberLaser.selectedMod.Value, isSwitch);

                        string labelName = button.Name.Replace("myEditButton_", "label_");
                        var obj2 = grid_Thr.FindName(labelName);

                        if (obj2 is Label)
                        {
                            Label label = obj2 as Label;

                            SaveRecord(label, combo, "");
                            isFresh = true;
                        }
                    }
                }
            }

            combo.IsEnabled = false;
            // Unlike Write_Switch, the electric-enable switches are re-read only after a write
            // whose label was found and logged; a cancel just locks the combo.
            if (isFresh)
            {
                FiberLaser.Read_Electric_Enable_Switch(FiberLaser.selectedMod.Value);
            }
        }

        #endregion

        #region 模块ID

        /// <summary>
        /// Keeps the displayed ID in buf_ID so the apply step can log "old -&gt; new", then makes
        /// the combo clickable and shows the enabled brush.
        /// </summary>
        private void myEditButton_ID_Edit_CallBack(object sender)
        {
            buf_ID = combo_ID.Text;

            combo_ID.IsHitTestVisible = true;
            combo_ID.Background = brush_Enable;
        }

        private void myEditButton_ID_Apply_CallBack(object sender, bool isOK)
        {
            bool isFresh = false;

            if (isOK == true)
            {
                // With no item selected, the button is put back into edit mode and the combo stays
                // unlocked.
                if (combo_ID.SelectedIndex < 0)
                {
                    myEditButton_ID.Edit();
                    return;
                }

                if (FiberLaser != null)
                {
                    string str = combo_ID.Text;
                    // The combo text must be an exact ModuleEnum member name, otherwise Enum.Parse
                    // throws.
                    ModuleEnum val = (ModuleEnum)Enum.Parse(typeof(ModuleEnum), str);
                    FiberLaser.Write_ModuleID(FiberLaser.selectedMod.Value, val);

                    SaveRecord(label_ID.Content.ToString(), buf_ID + "  ->  " + str.ToString());
                    isFresh = true;
                }
            }

            combo_ID.IsHitTestVisible = false;
            combo_ID.Background = brush_Disable;

            // Reads the ID back only after a write, so a cancel leaves the display as it was.
            if (isFresh)
                FiberLaser.Read_ModuleID(FiberLaser.selectedMod.Value);
        }

        #endregion

        #region PN

        /// <summary>
        /// Buffers the PN text for the change log and unlocks the text box for typing.
        /// </summary>
        private void myEditButton_PN_Edit_CallBack(object sender)
        {
            buf_PN = text_PN.Text;

            text_PN.IsReadOnly = false;
            text_PN.IsHitTestVisible = true;
            text_PN.Background = brush_Enable;
        }

        private void myEditButton_PN_Apply_CallBack(object sender, bool isOK)
        {
            bool isFresh = false;

            if(isOK == true)
            {
                // An empty PN is not written; edit mode is reopened and the box stays editable.
                if(text_PN.Text.Length == 0)
                {
                    myEditButton_PN.Edit();
                    return;
                }

                // If either password count is null, nothing is written and isFresh stays false, so
                // the box is simply locked again.
                if (FiberLaser != null)
                {
                    //如果有加密存在
                    if (FiberLaser.Valid_Pwd_Count_Manf() == null || FiberLaser.Valid_Pwd_Count_Agent() == null)
                    {

                    }
                    else
                    {
                        // A positive count for either the manufacturer or the agent password
                        // blocks the change, and the PN is re-read to overwrite the typed text.
                        if (FiberLaser.Valid_Pwd_Count_Manf() > 0 || FiberLaser.Valid_Pwd_Count_Agent() > 0)
                        {
                            string s = "为避免密码不对应，存在分段加密时，禁止修改SN、PN！\n如需修改，可先永久解密再重试。";

                            if (MainWindow.isEnglish)
                            {
                                s= "In order to avoid password mismatch, it is forbidden to modify SN and PN when sectional encryption exists.\nIf you need to modify it, you can decrypt it permanently and try again.";
                            }

                            MessageBox.Show(s);
                            FiberLaser.Read_PN(FiberLaser.selectedMod.Value);
                        }
                        else
                        {
                            // The write goes to the selected module only; isFresh then triggers
                            // the read-back after the box is locked.
                            string str = text_PN.Text;
                            FiberLaser.Write_PN(FiberLaser.selectedMod.Value, str);

                            SaveRecord(label_PN.Content.ToString(), buf_PN + "  ->  " + str.ToString());
                            isFresh = true;
                        }
                    }
                }
            }

            text_PN.IsReadOnly = true;
            text_PN.IsHitTestVisible = false;
            text_PN.Background = brush_Disable;

            if (isFresh)
                FiberLaser.Read_PN(FiberLaser.selectedMod.Value);
        }

        #endregion

        #region SN

        /// <summary>
        /// Runs on the UI thread via Dispatcher.Invoke, so it can be raised from a non-UI thread;
        /// restartType 2 and TipType(2) select the restart reason, and any exception from the
        /// dialog is swallowed.
        /// </summary>
        private void FiberLaser_ChangeMachine_CallBack()
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                try
                {
                    restartType = 2;
                    window_Restart.TipType(2);
                    window_Restart.ShowDialog();
                }
                catch
                {

                }
            }));
        }

        /// <summary>
        /// Buffers the SN for the change log and the sync routine, then unlocks the text box.
        /// </summary>
        private void myEditButton_SN_Edit_CallBack(object sender)
        {
            buf_SN = text_SN.Text;

            text_SN.IsReadOnly = false;
            text_SN.IsHitTestVisible = true;
            text_SN.Background = brush_Enable;
        }

        private void myEditButton_SN_Apply_CallBack(object sender, bool isOK)
        {
            bool isFresh = false;

            if (isOK == true)
            {
                // An empty SN is rejected by reopening edit mode, leaving the box editable.
                if (text_SN.Text.Length == 0)
                {
                    myEditButton_SN.Edit();
                    return;
                }

                if (FiberLaser != null)
                {
                    //如果有加密存在
                    if (FiberLaser.Valid_Pwd_Count_Manf() == null || FiberLaser.Valid_Pwd_Count_Agent() == null)
                    {

                    }
                    else
                    {
                        // This is the same password-count rule used for PN: if any count is
                        // positive, the SN is re-read and not written.
                        if (FiberLaser.Valid_Pwd_Count_Manf() > 0 || FiberLaser.Valid_Pwd_Count_Agent() > 0)
                        {
                            string s = "为避免密码不对应，存在分段加密时，禁止修改SN、PN！\n如需修改，可先永久解密再重试。";

                            if (MainWindow.isEnglish)
                            {
                                s = "In order to avoid password mismatch, it is forbidden to modify SN and PN when sectional encryption exists.\nIf you need to modify it, you can decrypt it permanently and try again.";
                            }

                            MessageBox.Show(s);
                            FiberLaser.Read_SN(FiberLaser.selectedMod.Value);
                        }

                        else
                        {
                            //同步PN和机器类型，正常返回true，异常返回false或者null――没有在表里也返回null
                            this.Cursor = Cursors.ArrowCD;
                            // The cursor is switched only for the duration of the PN/type sync,
                            // which may block while it writes to the device and shows dialogs.
                            bool? b = Synchronize_PN_Type(text_SN.Text);
                            this.Cursor = Cursors.Arrow;

                            // Only null blocks the SN write; false, meaning no lookup result or no
                            // matching machine type, still writes the SN.
                            if (b != null)
                            {
                                string str = text_SN.Text;
                                FiberLaser.Write_SN(FiberLaser.selectedMod.Value, str);

                                SaveRecord(label_SN.Content.ToString(), buf_SN + "  ->  " + str.ToString());
                                isFresh = true;

                                // A restart prompt appears only for the main control board or ALL,
                                // and only when SN_old is known and differs from the new SN.
                                if (FiberLaser.selectedMod.Value == ModuleEnum.MainCtrlBoard || FiberLaser.selectedMod.Value == ModuleEnum.ALL)
                                {
                                    if (SN_old != null)
                                    {
                                        if (str != SN_old)
                                        {
                                            // The handler is detached first, so a later
                                            // ChangeMachine_CallBack no longer opens the
                                            // TipType(2) dialog after this TipType(1) one.
                                            FiberLaser.ChangeMachine_CallBack -= FiberLaser_ChangeMachine_CallBack;
                                            window_Restart.TipType(1);
                                            window_Restart.ShowDialog();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            text_SN.IsReadOnly = true;
            text_SN.IsHitTestVisible = false;
            text_SN.Background = brush_Disable;

            if (isFresh)
            {
                FiberLaser.Read_SN(FiberLaser.selectedMod.Value);
            }
        }

        /// <summary>
        /// 同步PN和机器类型，正常返回true，异常返回false或者null――没有在表里也返回null
        /// </summary>
        /// <param name="SN"></param>
        /// <returns></returns>
        private bool? Synchronize_PN_Type1(string SN)
        {
            // The current type and PN are buffered only while their fields are locked, so an edit
            // in progress keeps the original value it buffered itself.
            if (combo_Type.IsHitTestVisible == false)
            {
                buf_Type = combo_Type.Text;
            }

            if (text_PN.IsHitTestVisible == false)
            {
                buf_PN = text_PN.Text;
            }

            // machineType and pn are filled from the SN lookup; only a result of true continues,
            // while false or null lead to the final message and a return of false.
            string machineType;
            string pn;
            //从后台代码检查枚举：
            //由 3/2 或者 3 或者 3/2/Pro 构成
            bool? b = MyClass.ScanCode.Get_Model_PN_Making_Machine(SN, out machineType, out pn);


            if (b == true)
            {
                //如果选择的不符合要求
                string s1 = "MFSC";
                // The expected series is MFSC by default, MFMC for the main control board and MD
                // when MainWindow.isMD is set; a machine type that lacks it returns null, which
                // blocks the SN write.
                if (FiberLaser.selectedMod == ModuleEnum.MainCtrlBoard)
                {
                    s1 = "MFMC";
                }
                else if (MainWindow.isMD)
                {
                    s1 = "MD";
                }
                if (!machineType.Contains(s1))
                {
                    MessageBox.Show("当前是 " + s1 + " 系列机型 ,与录入 SN 不匹配，请确认是否录入了错误 SN ！");
                    return null;
                }

                //在机器型号表中找到匹配的一项
                int iFind = -1;
                // The machine type is split on '-' and the combo items on '_', so a lookup type
                // "A-B" pairs with an item "A_B" and parts are compared one by one.
                string[] str_machineType = machineType.Split('-');
                if (str_machineType.Length == 2)
                {
                    //PN后3位是小于4K的不监控MO,显示型号时候要写清不显示MO
                    bool isNotMO = false;
                    try
                    {
                        // The last three characters of the PN are read as a number, e.g. a PN
                        // ending "006" gives 6; a parse error or a PN shorter than three
                        // characters leaves isNotMO false.
                        double t = Convert.ToDouble(pn.Substring(pn.Length - 3, 3));
                        if (t >= 4)
                        {
                            isNotMO = true;
                        }
                    }
                    catch
                    {

                    }

                    // When isNotMO is true no matching is tried, so iFind stays -1 and the method
                    // returns false.
                    if (isNotMO == true)
                    {
                    }
                    else
                    {
                        //两个名字一致，直接匹配
                        for (int i = 0; i < combo_Type.Items.Count; i++)
                        {
                            // First pass: both parts must match exactly, and the first such item
                            // wins.
                            string[] str_Type = combo_Type.Items[i].ToString().Split('_');
                            if (str_Type.Length == 2)
                            {
                                if (str_Type[0] == str_machineType[0] && str_Type[1] == str_machineType[1])
                                {
                                    iFind = i;
                                    break;
                                }
                            }
                        }

                        //找不到
                        if (iFind == -1)
                        {
                            //去掉最后个字母匹配
                            for (int i = 0; i < combo_Type.Items.Count; i++)
                            {
                                // Second pass drops the last character of the second part on both
                                // sides, e.g. "X-12S" matches item "X_12P".
                                string[] str_Type = combo_Type.Items[i].ToString().Split('_');
                                if (str_Type.Length == 2)
                                {
                                    if (str_Type[0] == str_machineType[0] &&
                                        str_Type[1].Substring(0, str_Type[1].Length - 1) == str_machineType[1].Substring(0, str_machineType[1].Length - 1))
                                    {
                                        iFind = i;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                else if (str_machineType.Length == 3)
                {
                    //最后一项是用来区分负载接口的
                    for (int i = 0; i < combo_Type.Items.Count; i++)
                    {
                        // With three parts, all three must match exactly; any other part count
                        // leaves iFind at -1.
                        string[] str_Type = combo_Type.Items[i].ToString().Split('_');
                        if (str_Type.Length == 3)
                        {
                            if (str_Type[0] == str_machineType[0] && str_Type[1] == str_machineType[1] && str_Type[2] == str_machineType[2])
                            {
                                iFind = i;
                                break;
                            }
                        }
                    }
                }

                // No matching item means nothing is written, and false lets the caller still write
                // the SN.
                if (iFind == -1)
                {
                    MessageBox.Show("列表中不存在该 SN 关联的 机器型号，请确认 SN 是否正确！\n若 SN 无误，请手动修改 PN 和 机器型号！");
                    return false;
                }

                // The PN from the lookup is written, logged with an auto-sync note and read back
                // before the machine type changes.
                FiberLaser.Write_PN(FiberLaser.selectedMod.Value, pn);
                SaveRecord(label_PN.Content.ToString(), buf_PN + "  ->  " + pn + "（修改SN时自动同步）");
                FiberLaser.Read_PN(FiberLaser.selectedMod.Value);       //刷新看看写上去了没

                // The current machine type is captured before Write_Type so the FPGA and MFMC_DW
                // checks below can compare old against new.
                var mt_old = FiberLaser.dic_MachineType[FiberLaser.selectedMod.Value];     //现在的机型

                string toMachine = combo_Type.Items[iFind].ToString();
                // Dots in the item text become underscores to form a TypeEnum name, e.g. "X_0.5"
                // parses as X_0_5.
                string strT = toMachine.Replace('.', '_');
                TypeEnum t2 = (TypeEnum)Enum.Parse(typeof(TypeEnum), strT);
                combo_Type.SelectedIndex = iFind;
                FiberLaser.Write_Type(FiberLaser.selectedMod.Value, t2);
                SaveRecord(label_Type.Content.ToString(), buf_Type + "  ->  " + toMachine + "（修改SN时自动同步）");
                // Blocks the UI thread for one second after the type write before the restart
                // checks run.
                System.Threading.Thread.Sleep(1000);

                //如果8K或者16K换了其他机型需要写一下SN重启
                //如果MFMC_0.5换了其他的需要写一下SN重启
                //两种情况：重启时报警，这时一定要写SN
                //写旧机型，改新机型，写SN，重启
                if (DradaVan.DradaVan.IsFPGA_P12(t2) != DradaVan.DradaVan.IsFPGA_P12(mt_old) || DradaVan.DradaVan.IsFPGA_P24(t2) != DradaVan.DradaVan.IsFPGA_P24(mt_old))
                {
                    // A change of FPGA P12 or P24 class writes the SN now and opens the restart
                    // window, TipType(0), before the caller's own write.
                    FiberLaser.Write_SN(FiberLaser.selectedMod.Value, SN);   //重启前写SN，导致机型与SN不匹配
                    SaveRecord(label_SN.Content.ToString(), buf_SN + "  ->  " + SN);
                    window_Restart.TipType(0);
                    window_Restart.ShowDialog();                       //重启
                }
                else if (DradaVan.DradaVan.IsMFMC_DW(t2) != DradaVan.DradaVan.IsMFMC_DW(mt_old))
                {
                    // A change of MFMC_DW class triggers the same SN write and restart prompt; at
                    // most one of the two branches runs.
                    FiberLaser.Write_SN(FiberLaser.selectedMod.Value, SN);   //重启前写SN，导致机型与SN不匹配
                    SaveRecord(label_SN.Content.ToString(), buf_SN + "  ->  " + SN);
                    window_Restart.TipType(0);
                    window_Restart.ShowDialog();                       //重启
                }

                // The type is re-read so the combo shows the type the device holds after the sync,
                // and true tells the caller to write the SN.
                FiberLaser.Read_Type(FiberLaser.selectedMod.Value);    //同步了PN会自动同步机型，这里读一下
                MessageBox.Show("已自动同步该 SN 关联的 PN 和 机器型号！");
                return true;
            }
            else
            {
                // No lookup result: nothing is synced, and false still lets the caller write the
                // SN as typed.
                MessageBox.Show("没有获取到该 SN 关联的 PN 和 机器型号，请确认 PN 和 机器型号 是否正确！");
                return false;
            }
        }

        #endregion

    }

    

}
