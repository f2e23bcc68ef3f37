/*
 * Handles the laser monitor's live readings and its dialogs. Each device callback drops readings
 * from any module other than FiberLaser.selectedMod, then sends the value by whether it came from
 * the MainCtrlBoard to a temperature bar and label, a text box or the forward-PD box. All control
 * updates go through Dispatcher.Invoke helpers that assign only when the shown value differs. The
 * lock, laser-tip and SD-clear dialogs are created once by their Init methods, and their callbacks
 * write commands to FiberLaser and report them through log_CallBack. Module switch clicks pass a
 * user-type check, a Laser_ON check, a 1.2-second debounce and a Yes/No confirmation before
 * Write_ModSwitch is sent.
 */
using DradaVan;
using RalriNia.Tool;
using RalriNia.UserCtrl;
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using static DradaVan.DradaVan;

namespace RalriNia.AppCtrl
{
    using DradaVan = global::DradaVan.DradaVan;

    /// <summary>
    /// MyMonitor.xaml 的交互逻辑
    /// </summary>
    public partial class MyMonitor : UserControl
    {
        #region-----    数据回调    -----

        private void FiberLaser_CallBack_Air_Current_Humi(ModuleEnum mod, double value)
        {
            // selectedMod is nullable, so while no module is selected the lifted comparison is
            // always unequal and every reading is dropped.
            if (mod != FiberLaser.selectedMod)
            {
                return;
            }
            // Air and dehumidifier readings are shown only when the MainCtrlBoard module is selected.
            // The per-module callbacks below do the opposite and skip the MainCtrlBoard.
            if (mod == ModuleEnum.MainCtrlBoard)
            {
                Update_Humidity(bar_Air_Humi, value, lb_Air_Humi);
            }
        }

        private void FiberLaser_CallBack_Air_Current_Temp(ModuleEnum mod, double value)
        {
            if (mod != FiberLaser.selectedMod)
            {
                return;
            }
            if (mod == ModuleEnum.MainCtrlBoard)
            {
                Update_Temperature(bar_Air_Temp, value, lb_Air_Temp);
            }
        }

        private void FiberLaser_CallBack_Dehumidifier_Current_Humi(ModuleEnum mod, double value)
        {
            if (mod != FiberLaser.selectedMod)
            {
                return;
            }
            if (mod == ModuleEnum.MainCtrlBoard)
            {
                Update_Humidity(bar_Dehumidifier_Humi, value, lb_Dehumidifier_Humi);
            }
        }

        private void FiberLaser_CallBack_Dehumidifier_Current_Temp(ModuleEnum mod, double value)
        {
            if (mod != FiberLaser.selectedMod)
            {
                return;
            }
            if (mod == ModuleEnum.MainCtrlBoard)
            {
                Update_Temperature(bar_Dehumidifier_Temp, value, lb_Dehumidifier_Temp);
            }
        }

        /// <summary>
        /// The four drive-voltage callbacks show values only for modules other than the
        /// MainCtrlBoard, formatted to two decimals by UpdateValue_N2.
        /// </summary>
        private void FiberLaser_CallBack_Drive4_43V(ModuleEnum mod, double value)
        {
            if (mod != FiberLaser.selectedMod)
            {
                return;
            }
            if (mod != ModuleEnum.MainCtrlBoard)
            {
                UpdateValue_N2(txt_V4, value);
            }
        }

        private void FiberLaser_CallBack_Drive3_43V(ModuleEnum mod, double value)
        {
            if (mod != FiberLaser.selectedMod)
            {
                return;
            }
            if (mod != ModuleEnum.MainCtrlBoard)
            {
                UpdateValue_N2(txt_V3, value);
            }
        }

        private void FiberLaser_CallBack_Drive2_43V(ModuleEnum mod, double value)
        {
            if (mod != FiberLaser.selectedMod)
            {
                return;
            }
            if (mod != ModuleEnum.MainCtrlBoard)
            {
                UpdateValue_N2(txt_V2, value);
            }
        }

        private void FiberLaser_CallBack_Drive1_43V(ModuleEnum mod, double value)
        {
            if (mod != FiberLaser.selectedMod)
            {
                return;
            }
            if (mod != ModuleEnum.MainCtrlBoard)
            {
                UpdateValue_N2(txt_V1, value);
            }
        }

        /// <summary>
        /// Water and coupler temperature callbacks carry a validity flag and a nullable value.
        /// Update_WBT shows "NaN" in the label unless isNormal is true.
        /// </summary>
        private void FiberLaser_CallBack_SeedWBT_Outlet(ModuleEnum mod, bool? isNormal, double? value)
        {
            if (mod != FiberLaser.selectedMod)
            {
                return;
            }
            if (mod != ModuleEnum.MainCtrlBoard)
            {
                Update_WBT(bar_SeedWBT_Outlet, isNormal, value, lb_SeedWBT_Outlet);
            }
        }

        private void FiberLaser_CallBack_SeedWBT_Inlet(ModuleEnum mod, bool? isNormal, double? value)
        {
            if (mod != FiberLaser.selectedMod)
            {
                return;
            }
            if (mod != ModuleEnum.MainCtrlBoard)
            {
                Update_WBT(bar_SeedWBT_Inlet, isNormal, value, lb_SeedWBT_Inlet);
            }
        }

        private void FiberLaser_CallBack_WBT_Outlet(ModuleEnum mod, bool? isNormal, double? value)
        {
            if (mod != FiberLaser.selectedMod)
            {
                return;
            }
            if (mod != ModuleEnum.MainCtrlBoard)
            {
                Update_WBT(bar_WBT_Outlet, isNormal, value, lb_WBT_Outlet);
            }
        }

        private void FiberLaser_CallBack_WBT_Inlet(ModuleEnum mod, bool? isNormal, double? value)
        {
            if (mod != FiberLaser.selectedMod)
            {
                return;
            }
            if (mod != ModuleEnum.MainCtrlBoard)
            {
                Update_WBT(bar_WBT_Inlet, isNormal, value, lb_WBT_Inlet);
            }
        }

        private void FiberLaser_CallBack_Coupler_Temp(ModuleEnum mod, bool? isNormal, double? value)
        {
            if (mod != FiberLaser.selectedMod)
            {
                return;
            }
            if (mod != ModuleEnum.MainCtrlBoard)
            {
                Update_WBT(bar_CombinerT_Single, isNormal, value, lb_CombinerT_Single);
            }
        }

        /// <summary>
        /// A pump photodiode reading goes to one of two places. For a per-module reading the text
        /// box is found by name, so pumpNum 3 targets "txt_PD3_Single". For a MainCtrlBoard reading
        /// it goes to the shared forward box, and only if that pump is chosen in combo_PD_No.
        /// </summary>
        private void FiberLaser_CallBack_PD(ModuleEnum mod, int pumpNum, double value)
        {
            if (mod != FiberLaser.selectedMod)
            {
                return;
            }
            if (mod != ModuleEnum.MainCtrlBoard)
            {
                this.Dispatcher.Invoke(new Action(() =>
                {
                    // FindName runs inside the Invoke because it touches the element tree. If no
                    // element has the built name, the result is null and the reading is dropped.
                    var txt = grid_PD_Single.FindName("txt_PD" + pumpNum + "_Single") as TextBox;
                    if (txt != null)
                    {
                        UpdateValue_N2(txt, value);
                    }
                }));
            }
            else
            {
                this.Dispatcher.Invoke(new Action(() =>
                {
                    // The first MainCtrlBoard PD reading swaps the placeholder line for the pump
                    // selector and shifts the text box right. The visibility check makes this
                    // layout change happen only once.
                    if (lb_Forward_Line.Visibility != Visibility.Hidden)
                    {
                        lb_Forward_Line.Visibility = Visibility.Hidden;
                        combo_PD_No.Visibility = Visibility.Visible;
                        txt_Forward.Margin = new Thickness(37, 0, 0, 0);
                    }
                    // The combo index is zero-based and pumpNum is one-based, so pump 1 matches
                    // index 0. Readings for other pumps are ignored until the user selects them.
                    if (combo_PD_No.SelectedIndex == pumpNum - 1)
                    {
                        UpdateValue_N2(txt_Forward, value);
                    }
                }));
            }
        }

        /// <summary>
        /// Refreshes the forward box from the stored module data as soon as the selection changes,
        /// without waiting for the next callback.
        /// </summary>
        private void combo_PD_No_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (FiberLaser != null)
            {
                if (FiberLaser.selectedMod.HasValue)
                {
                    double? volt = null;
                    int pdIndex = combo_PD_No.SelectedIndex;
                    // Indices 0 to 6 read PDs_Volt at pdIndex + 1, so index 2 reads entry 3. Index
                    // 7 reads Fwd_PD. Any other index, including -1 when nothing is selected,
                    // leaves volt null.
                    if (pdIndex >= 0 && pdIndex <= 6)
                    {
                        volt = FiberLaser.dic_Module[FiberLaser.selectedMod.Value].PDs_Volt[pdIndex + 1];
                    }
                    else if (pdIndex == 7)
                    {
                        volt = FiberLaser.dic_Module[FiberLaser.selectedMod.Value].Fwd_PD;
                    }
                    if (volt.HasValue)
                    {
                        UpdateValue_N2(txt_Forward, volt.Value);
                    }
                    else
                    {
                        // A missing value is shown as "NaN" through the NaN branch of
                        // UpdateValue_N2, so the box never keeps the previous pump's number.
                        UpdateValue_N2(txt_Forward, double.NaN);
                    }
                }
            }
        }

        /// <summary>
        /// Box humidity and temperature are shown only for modules other than the MainCtrlBoard.
        /// </summary>
        private void FiberLaser_CallBack_3000C_BoxH(ModuleEnum mod, double value)
        {
            if (mod != FiberLaser.selectedMod)
            {
                return;
            }
            if (mod != ModuleEnum.MainCtrlBoard)
            {
                Update_Humidity(bar_BoxH, value, lb_BoxH);
            }
        }

        private void FiberLaser_CallBack_3000C_BoxT(ModuleEnum mod, double value)
        {
            if (mod != FiberLaser.selectedMod)
            {
                return;
            }
            if (mod != ModuleEnum.MainCtrlBoard)
            {
                Update_Temperature(bar_BoxT, value, lb_BoxT);
            }
        }

        /// <summary>
        /// Unlike the other callbacks, CPST1 updates the display for both kinds of module.
        /// Per-module readings go to the CPST1 bar and MainCtrlBoard readings go to the plain CPST
        /// bar.
        /// </summary>
        private void FiberLaser_CallBack_CPST1(ModuleEnum mod, bool? isNormal, double? value)
        {
            if (mod != FiberLaser.selectedMod)
            {
                return;
            }
            if (mod != ModuleEnum.MainCtrlBoard)
            {
                Update_WBT(bar_CPST1, isNormal, value, lb_CPST1);
            }
            else
            {
                Update_WBT(bar_CPST, isNormal, value, lb_CPST);
            }
        }

        /// <summary>
        /// CPST2, the first and second water temperatures and the second pump temperature appear
        /// only for modules other than the MainCtrlBoard.
        /// </summary>
        private void FiberLaser_CallBack_CPST2(ModuleEnum mod, bool? isNormal, double? value)
        {
            if (mod != FiberLaser.selectedMod)
            {
                return;
            }
            if (mod != ModuleEnum.MainCtrlBoard)
            {
                Update_WBT(bar_CPST2, isNormal, value, lb_CPST2);
            }
        }

        private void FiberLaser_CallBack_WBT_First(ModuleEnum mod, bool? isNormal, double? value)
        {
            if (mod != FiberLaser.selectedMod)
            {
                return;
            }
            if (mod != ModuleEnum.MainCtrlBoard)
            {
                Update_WBT(bar_WBT_First, isNormal, value, lb_WBT_First);
            }
        }

        private void FiberLaser_CallBack_WBT_Second(ModuleEnum mod, bool? isNormal, double? value)
        {
            if (mod != FiberLaser.selectedMod)
            {
                return;
            }
            if (mod != ModuleEnum.MainCtrlBoard)
            {
                Update_WBT(bar_WBT_Second, isNormal, value, lb_WBT_Second);
            }
        }

        private void FiberLaser_CallBack_PumpT_Second(ModuleEnum mod, bool? isNormal, double? value)
        {
            if (mod != FiberLaser.selectedMod)
            {
                return;
            }
            if (mod != ModuleEnum.MainCtrlBoard)
            {
                Update_WBT(bar_PumpT_Second, isNormal, value, lb_PumpT_Second);
            }
        }

        #endregion

        #region-----    界面刷新    -----

        /// <summary>
        /// A null obj leaves the label unchanged. The content is reassigned only when its text
        /// differs, so repeated identical readings cause no property change.
        /// </summary>
        private void UpdateValue(Label lb, object obj)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                if (obj != null)
                {
                    string str = obj.ToString();
                    if (lb.Content.ToString() != str)
                    {
                        lb.Content = str;
                    }
                }
            }));
        }

        /// <summary>
        /// Text boxes inside grid_BaseInfo get leading padding by length. Up to 14 characters get
        /// two spaces, so "ABC" becomes "  ABC". Exactly 15 characters get one space, and 16 or
        /// more are left as is.
        /// </summary>
        private void UpdateValue(TextBox lb, object obj)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                if (obj != null)
                {
                    string str = obj.ToString();
                    if (lb.Parent == grid_BaseInfo)
                    {
                        if (str.Length <= 14)
                        {
                            str = "  " + str;
                        }
                        else if (str.Length == 15)
                        {
                            str = " " + str;
                        }
                    }
                    if (lb.Text != str)
                    {
                        lb.Text = str;
                    }
                }
            }));
        }

        /// <summary>
        /// "N2" gives two decimals with culture group separators, so 1234.5 shows as "1,234.50"
        /// under en-US. NaN is written as the literal "NaN" rather than the culture's NaN symbol.
        /// </summary>
        private void UpdateValue_N2(TextBox lb, double obj)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                string str = double.IsNaN(obj) ? "NaN" : obj.ToString("N2");
                if (lb.Text != str)
                {
                    lb.Text = str;
                }
            }));
        }

        /// <summary>
        /// Same formatting and change check as the TextBox overload, for TextBlock targets.
        /// </summary>
        private void UpdateValue_N2(TextBlock tb, double obj)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                string str = double.IsNaN(obj) ? "NaN" : obj.ToString("N2");
                if (tb.Text != str)
                {
                    tb.Text = str;
                }
            }));
        }

        /// <summary>
        /// Three-decimal variant. It has no NaN branch, so NaN uses the culture's own NaN text.
        /// </summary>
        private void UpdateValue_N3(TextBox lb, double obj)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                string str = obj.ToString("N3");
                if (lb.Text != str)
                {
                    lb.Text = str;
                }
            }));
        }

        /// <summary>
        /// Sets the switch only when its state differs from the device state, so an unchanged state
        /// does not reassign IsChecked.
        /// </summary>
        private void UpdateValue(MySwitchButton btn, bool isChecked)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                if (btn.IsChecked != isChecked)
                {
                    btn.IsChecked = isChecked;
                }
            }));
        }

        /// <summary>
        /// The bar and the label are updated by two separate Invoke calls. The label reads, for
        /// example, 25.456 as "25.46℃".
        /// </summary>
        private void Update_Temperature(MyTemperatureBar bar, double obj, Label lb)
        {
            UpdateBar(bar, obj);
            string str = obj.ToString("N2") + "℃";
            UpdateValue(lb, str);
        }

        /// <summary>
        /// The bar always receives the value, with null shown as 0 by UpdateBar. The label shows
        /// the formatted value only when isNormal is true, so 31.2 becomes "31.20℃". A false or
        /// null flag leaves "NaN".
        /// </summary>
        private void Update_WBT(MyTemperatureBar bar, bool? isNormal, double? obj, Label lb)
        {
            UpdateBar(bar, obj);
            string str = "NaN";
            if (isNormal == false)
            {
                str = "NaN";
            }
            else if (isNormal == true)
            {
                str = obj.Value.ToString("N2") + "℃";
            }
            UpdateValue(lb, str);
        }

        /// <summary>
        /// Same as Update_Temperature but with a percent suffix, so 45 shows as "45.00%".
        /// </summary>
        private void Update_Humidity(MyTemperatureBar bar, double obj, Label lb)
        {
            UpdateBar(bar, obj);
            string str = obj.ToString("N2") + "%";
            UpdateValue(lb, str);
        }

        /// <summary>
        /// A null value draws the bar at 0. The bar is assigned only when the value changes.
        /// </summary>
        private void UpdateBar(MyTemperatureBar bar, double? value)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                double val = 0;
                if (value.HasValue)
                {
                    val = value.Value;
                }
                if (bar.Value != val)
                {
                    bar.Value = val;
                }
            }));
        }

        #endregion

        #region-----    参数（连续光/安全保护）解锁   -----

        private void myLED_Locked_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {

        }

        /// <summary>
        /// Creates the unlock dialog once and wires Ack to window_Lock_Ack. ShowUnlockWindow does
        /// nothing while window_Lock is null, so this must run first.
        /// </summary>
        private void InitLockWindow()
        {
            window_Lock = new Window_Lock();
            window_Lock.Ack += window_Lock_Ack;
            window_Lock.Topmost = true;
        }

        #endregion

        #region-----   激光下次给光提示   -----

        /// <summary>
        /// Creates the laser-tip dialog once. Its stop callback leads to
        /// Win_LaserTip_CallBack_Stop.
        /// </summary>
        private void InitLaserTipWindow()
        {
            win_LaserTip = new Win_LaserTip();
            win_LaserTip.CallBack_Stop += Win_LaserTip_CallBack_Stop;
            win_LaserTip.Topmost = true;
        }

        private void myGroupBox_Alarm_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// Does nothing when FiberLaser is null or the group is neither Mid_Power_中功率 nor
        /// High_Power_高功率.
        /// </summary>
        private void Win_LaserTip_CallBack_Stop()
        {
            if (FiberLaser != null)
            {
                if (FiberLaser.myGroup == GroupEnum.Mid_Power_中功率)
                {
                    // Mid_Power_中功率 sends the simulation control to all modules, and High_Power_高功率 sends it to
                    // the MainCtrlBoard only. In both cases the switch flags are read back right after
                    // the write so the display matches the device.
                    FiberLaser.Write_Simulation_Ctrl(ModuleEnum.ALL, SwitchEnum.ON);
                    FiberLaser.Read_Switch_Flag(ModuleEnum.ALL);
                }
                else if (FiberLaser.myGroup == GroupEnum.High_Power_高功率)
                {
                    FiberLaser.Write_Simulation_Ctrl(ModuleEnum.MainCtrlBoard, SwitchEnum.ON);
                    FiberLaser.Read_Switch_Flag(ModuleEnum.MainCtrlBoard);
                }
            }

        }

        #endregion

        #region-----    清除SD卡有效数据   -----

        /// <summary>
        /// Creates the SD-clear dialog once and subscribes Window_ClearSD_Ack. ShowSDWindow needs
        /// this to have run.
        /// </summary>
        private void InitSDWindow()
        {
            window_ClearSD = new Window_ClearSD();
            window_ClearSD.Ack += new Window_ClearSD.dAck(Window_ClearSD_Ack);
            window_ClearSD.Topmost = true;
        }

        /// <summary>
        /// Only the Manufacturer user type may open the dialog. ShowDialog blocks until the dialog
        /// closes.
        /// </summary>
        public void ShowSDWindow()
        {
            if (MainWindow.userType!= DradaVan.UserType.Manufacturer)
            {
                return; 
            }
            if (window_ClearSD == null) { return; }
            window_ClearSD.ShowDialog();
        }

        /// <summary>
        /// Sends the SD-clear command, then logs it as a Setting entry under the module it was sent
        /// to.
        /// </summary>
        private void Window_ClearSD_Ack(bool clear)
        {
            if (FiberLaser != null)
            {
                // High_Power_高功率 clears data through the MainCtrlBoard, and every other group addresses ALL
                // modules.
                ModuleEnum mod = ModuleEnum.ALL;
                if (FiberLaser.myGroup == GroupEnum.High_Power_高功率)
                {
                    mod = ModuleEnum.MainCtrlBoard;
                }
                FiberLaser.Clear_SD_Data(mod);
                if (log_CallBack != null)
                {
                    log_CallBack.Invoke(mod, ExcelClass.logType.Setting, "SD卡", "清除SD卡数据");
                }
            }
        }

        #endregion

        #region-----   功能函数   ----- 

        /// <summary>
        /// Four checks must pass before the dialog opens: the user type is Manufacturer, the dialog
        /// exists, at least 3 seconds have passed since the last unlock, and is_Lock is true. For
        /// example, an unlock finishing at time t makes any request before t + 3 s return silently.
        /// </summary>
        private void ShowUnlockWindow(ModuleEnum mod, int index = 0)
        {
            if (MainWindow.userType != DradaVan.UserType.Manufacturer)
            {
                return;
            }
            if (window_Lock == null) { return; }
            if (lastCloseTipTime != null)
            {
                if ((DateTime.Now - (DateTime)lastCloseTipTime).TotalSeconds < 3)
                {
                    return;
                }
            }
            if (is_Lock == true)
            {
                // LockType is set before ShowDialog so the dialog knows which module and which
                // lock index it is unlocking. That index comes back through Ack.
                window_Lock.LockType(mod, index);
                window_Lock.ShowDialog();
            }
        }
         
        #endregion

        #region-----    界面事件    -----

        /// <summary>
        /// Writes the lock flag chosen by index and logs the unlock. An index other than 0, 1 or 2
        /// writes and logs nothing, but still waits and records the time.
        /// </summary>
        private void window_Lock_Ack(ModuleEnum mod, int index)
        {
            if (FiberLaser != null)
            {
                //0 连续前向光 1 连续回光 2 温度
                if (index == 0)
                {
                    FiberLaser.Write_Fwd_LockFlag(mod);
                    if (log_CallBack != null)
                    {
                        log_CallBack.Invoke(mod, ExcelClass.logType.Setting, "解锁", "连续前向光报警 解锁");
                    }
                }
                else if (index == 1)
                {
                    FiberLaser.Write_Bwd_LockFlag(mod);
                    if (log_CallBack != null)
                    {
                        log_CallBack.Invoke(mod, ExcelClass.logType.Setting, "解锁", "连续回光报警 解锁");
                    }
                }
                else if(index == 2)
                {
                    FiberLaser.Write_QBHT_LockFlag(mod);
                    if (log_CallBack != null)
                    {
                        log_CallBack.Invoke(mod, ExcelClass.logType.Setting, "解锁", "连续QBH温度报警 解锁");
                    }
                }

                // Blocks the thread that raised Ack for three seconds. The timestamp is then read
                // by ShowUnlockWindow to refuse a new unlock for another three seconds.
                System.Threading.Thread.Sleep(3000);
                lastCloseTipTime = DateTime.Now;
            }
        }

        #region ---- 模块开关切换 ----

        /// <summary>
        /// Toggles a module's power. Non-Manufacturer users and any click made while Laser_ON is
        /// true get a message box and no command.
        /// </summary>
        private void switch_Mod_Click(object sender, EventArgs e)
        {
            if (MainWindow.userType != DradaVan.UserType.Manufacturer)
            {
                if (MainWindow.isEnglish)
                {
                    MessageBox.Show("Control module switch is not allowed！", "Disable controls");
                }
                else
                {
                    MessageBox.Show("不允许操控模块开关！", "禁用控件");
                }
                return;
            }

            if (Laser_ON)
            {
                if (MainWindow.isEnglish)
                {
                    MessageBox.Show("When the Start key is on,the module switch is not allowed to operate!", "Disable controls");

                }
                else
                {
                    MessageBox.Show("Start键处于开启状态时，不允许操控模块开关！", "禁用控件");

                }
                return;
            }
            if (FiberLaser != null)
            {
                // The first click only records the time. A later click within 1.2 s of
                // dt_DoModSwitch is ignored. Because the time is reset after each confirmed
                // switch, a switch confirmed at 10.0 s blocks a click at 11.0 s but not one at
                // 11.3 s.
                if (dt_DoModSwitch == null)
                {
                    dt_DoModSwitch = DateTime.Now;
                }
                else
                {
                    var span = DateTime.Now - (DateTime)dt_DoModSwitch;
                    if (span.TotalSeconds < 1.2)
                    {
                        return;
                    }
                }
                var swtBtn = (MySwitchButton)sender;
                // The module number comes from the button name and the enum value is offset by
                // 100, so "switch_Mod3" gives 3 and ModuleEnum value 103. Convert.ToInt32 throws
                // FormatException if the rest of the name is not a number.
                var mod_Index = Convert.ToInt32(swtBtn.Name.Replace("switch_Mod", ""));
                var mod_Enum = (ModuleEnum)(mod_Index + 100);
                // The command is the inverse of the button's current state. IsChecked itself is
                // not changed here.
                var swtCmd = !swtBtn.IsChecked;
                string swtStr = "OFF";
                if (swtCmd)
                {
                    swtStr = "ON";
                }
                MessageBoxResult dr;
                if (MainWindow.isEnglish)
                {
                    dr = MessageBox.Show("Confirm to switch module " + mod_Index + " to " + swtStr + " status?", "confirmation：" + mod_Enum, MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.No);
                }
                else
                {
                    dr = MessageBox.Show("确认将 模块 " + mod_Index + " 切换到 " + swtStr + " 状态？", "操作确认：" + mod_Enum, MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.No);
                }
                // The dialog defaults to No. Any answer other than Yes, including closing the box,
                // sends nothing and leaves dt_DoModSwitch unchanged.
                if (!(dr == MessageBoxResult.Yes))
                {
                    return;
                }

                // The debounce time is restamped only for a confirmed switch, just before the
                // command is written.
                dt_DoModSwitch = DateTime.Now;

                FiberLaser.Write_ModSwitch(mod_Enum, swtCmd);
                if (log_CallBack != null)
                {
                    // Switch actions are logged under the MainCtrlBoard, with the target module's name
                    // as the item and ON/OFF as the value.
                    log_CallBack.Invoke(ModuleEnum.MainCtrlBoard, ExcelClass.logType.Setting, mod_Enum.ToString(), swtStr);
                }
                this.Focus();
            }
        }

        #endregion

        #endregion

    }
}
