/*
 * Partial code of a WPF user control that shows live readings for a selected module and handles
 * operator actions on module and pump switches. Readings pass through update helpers that run each
 * UI write through Dispatcher.Invoke and skip the write when the control already shows that value.
 * Operator actions follow one path: a MainWindow.userType admin check, a Laser_ON guard, an
 * optional ordering check, a Yes/No confirmation, then a FiberLaser write and a log_CallBack
 * entry. The lock and SD-clear dialogs are built once by their init methods, and their Ack events
 * come back to handlers here. The unlock handler stamps lastCloseTipTime, and ShowUnlockWindow
 * reads that stamp to keep the unlock dialog closed for three seconds afterwards.
 */
using DradaVan;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using static DradaVan.DradaVan;

namespace RalriNia.UserCtrl
{
    /// <summary>
    /// MyMonitor_B.xaml 的交互逻辑
    /// </summary>
    public partial class MyMonitor_TestB : UserControl
    {
        /// <summary>
        /// Handles a second pump-temperature reading. A reading for any module other than
        /// FiberLaser.selectedMod is dropped, and a Group1 reading is dropped too, so only a single
        /// module's value reaches bar_PumpT_Second and lb_PumpT_Second.
        /// </summary>
        private void FiberLaser_CallBack_PumpT_Second(DradaVan.ModuleEnum mod, bool? isNormal, double? value)
        {
            if (mod != FiberLaser.selectedMod) return;
            if (mod != DradaVan.ModuleEnum.Group1)
                Update_WBT(this.bar_PumpT_Second, isNormal, value, this.lb_PumpT_Second);
        }

        /// <summary>
        /// Shows obj.ToString() on a Label. Dispatcher.Invoke runs synchronously on the UI thread,
        /// so callers on background threads block until the label is updated. A null obj leaves the
        /// label unchanged.
        /// </summary>
        private void UpdateValue(Label lb, object obj)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                if (obj != null)
                {
                    string value = obj.ToString();
                    // Comparing before assigning avoids resetting Content, and the change
                    // notifications that come with it, when the same reading arrives again.
                    if (lb.Content.ToString() != value)
                        lb.Content = value;
                }
            }));
        }

        /// <summary>
        /// TextBox counterpart of the Label overload: same null rule and the same skip when the
        /// text already matches.
        /// </summary>
        private void UpdateValue(TextBox lb, object obj)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                if (obj != null)
                {
                    string value = obj.ToString();
                    if (lb.Text != value)
                        lb.Text = value;
                }
            }));
        }

        /// <summary>
        /// Formats with the "N2" format (two decimals with group separators): 1234.5 becomes
        /// "1,234.50" in a culture that uses commas. NaN is turned into the literal text "NaN"
        /// rather than the culture's NaN symbol.
        /// </summary>
        private void UpdateValue_N2(TextBox lb, double obj)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                string value = "";
                if (double.IsNaN(obj))
                {
                    value = "NaN";
                }
                else
                {
                    value = obj.ToString("N2");
                }

                if (lb.Text != value)
                    lb.Text = value;
            }));
        }

        /// <summary>
        /// "N3" formatting, e.g. 0.12345 becomes "0.123". Unlike UpdateValue_N2, there is no NaN
        /// branch, so NaN is shown in whatever form the current culture gives.
        /// </summary>
        private void UpdateValue_N3(TextBox lb, double obj)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                string value = obj.ToString("N3");
                if (lb.Text != value)
                    lb.Text = value;
            }));
        }

        /// <summary>
        /// Syncs a switch to the reported state on the UI thread. It assigns only when the state
        /// differs, so an unchanged reading does not set IsChecked again.
        /// </summary>
        private void UpdateValue(MySwitchButton btn, bool isChecked)
        {
             this.Dispatcher.Invoke(new Action(() =>
              {
                if (btn.IsChecked != isChecked)
                    btn.IsChecked = isChecked;
                
              }));
        }

        /// <summary>
        /// Moves the bar, then writes the label with two decimals and a Celsius sign, e.g. 25.456
        /// becomes "25.46℃". These are two separate dispatcher calls.
        /// </summary>
        private void Update_Temperature(MyTemperatureBar bar, double obj, Label lb)
        {
            UpdateBar(bar, obj);
            string value = obj.ToString("N2") + "℃";
            UpdateValue(lb, value);
        }

        /// <summary>
        /// The bar always gets the value (a null value becomes 0 in UpdateBar), but the label shows
        /// a number only when isNormal is true. Both false and null leave the default "NaN". For
        /// example, isNormal true with 31.2 gives "31.20℃".
        /// </summary>
        private void Update_WBT(MyTemperatureBar bar,bool? isNormal, double? obj, Label lb)
        {
            UpdateBar(bar, obj);
            string value = "NaN";
            if (isNormal == false)
            {
                value = "NaN";
            }
            else if (isNormal == true)
            {
                // Relies on obj having a value whenever isNormal is true, because Nullable.Value
                // throws InvalidOperationException on null.
                value = obj.Value.ToString("N2") + "℃";
            }
            UpdateValue(lb, value);
        }

        /// <summary>
        /// Same as Update_Temperature but with a percent suffix, e.g. 45.6 becomes "45.60%".
        /// </summary>
        private void Update_Humidity(MyTemperatureBar bar, double obj, Label lb)
        {
            UpdateBar(bar, obj);
            string value = obj.ToString("N2") + "%";
            UpdateValue(lb, value);
        }

        /// <summary>
        /// Sets the bar on the UI thread, with a null value treated as 0. The write is skipped when
        /// the bar already holds exactly the same double.
        /// </summary>
        private void UpdateBar(MyTemperatureBar bar, double? value)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                double calVal = 0;
                if (value != null)
                    calVal = value.Value;
                if (bar.Value != calVal)
                    bar.Value = calVal;
            }));
        }

        private void myLED_Locked_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            
        }
        /// <summary>
        /// Builds the lock dialog once and wires its Ack to window_Lock_Ack. Until this runs,
        /// window_Lock stays null and ShowUnlockWindow returns without doing anything. Topmost
        /// keeps the dialog above other windows.
        /// </summary>
        private void InitLockWindow()
        {
            this.window_Lock = new Window_Lock();
            this.window_Lock.Ack += new Window_Lock.dAck(window_Lock_Ack);
            this.window_Lock.Topmost = true;
        }
        /// <summary>
        /// Builds the SD-clear dialog once and wires its Ack to Window_ClearSD_Ack. ShowSDWindow
        /// does nothing until this has run.
        /// </summary>
        private void InitSDWindow()
        {
            this.window_ClearSD = new Window_ClearSD();
            this.window_ClearSD.Ack += new Window_ClearSD.dAck(Window_ClearSD_Ack);
            this.window_ClearSD.Topmost = true;
        }

        /// <summary>
        /// Admin only. ShowDialog is modal, so this call blocks until the dialog closes; any Ack
        /// handler runs through the event wired in InitSDWindow.
        /// </summary>
        public void ShowSDWindow()
        {
            if (MainWindow.userType != MainWindow.UserType.Admin) return;
            if (this.window_ClearSD == null) return;
            this.window_ClearSD.ShowDialog();
        }

        /// <summary>
        /// Picks the target: ModuleEnum.Group1 when FiberLaser.myGroup is Group1, otherwise
        /// ModuleEnum.Clear. It then asks FiberLaser to clear SD data for that target and logs a
        /// Setting entry. Nothing happens while FiberLaser is null.
        /// </summary>
        private void Window_ClearSD_Ack(bool clear)
        {
            if (FiberLaser != null)
            {
                ModuleEnum mod = ModuleEnum.Clear;
                if (FiberLaser.myGroup == GroupEnum.Group1)
                    mod = ModuleEnum.Group1;
                FiberLaser.Clear_SD_Data(mod);
                if (log_CallBack != null) log_CallBack(mod, ExcelClass.logType.Setting,
                      "SD卡", "清除SD卡数据");
            }
        }

        /// <summary>
        /// Guards, in order: admin user, dialog built, at least three seconds since the last
        /// unlock, and is_Lock true. For example, after an unlock at t=0 s, a request at t=2 s is
        /// ignored and one at t=3.5 s opens the dialog.
        /// </summary>
        private void ShowUnlockWindow(DradaVan.ModuleEnum mod, int index = 0)
        {
            if (MainWindow.userType != MainWindow.UserType.Admin) return;
            if (this.window_Lock == null) return;
            if (lastCloseTipTime != null)
            {
                if ((DateTime.Now - lastCloseTipTime.Value).TotalSeconds < 3)
                    return;
            }
            if (is_Lock == true)
            {
                // Passes mod and index into the dialog so that its Ack returns the same pair to
                // window_Lock_Ack.
                this.window_Lock.LockType(mod, index);
                this.window_Lock.ShowDialog();
            }
        }
        /// <summary>
        /// Routes the unlock by index: 0 writes the forward-light lock flag, 1 the back-light flag,
        /// and 2 the QBH-temperature flag, each followed by a matching log entry. Any other index
        /// writes no flag but still stamps the time.
        /// </summary>
        private void window_Lock_Ack(ModuleEnum mod, int index)
        {
            if (FiberLaser != null)
            {
                if (index == 0)
                {
                    FiberLaser.Write_Fwd_LockFlag(mod);
                    if (log_CallBack != null) log_CallBack(mod, ExcelClass.logType.Setting,
                          "解锁", "连续前向光报警 解锁");
                }
                else if (index == 1)
                {
                    FiberLaser.Write_Bwd_LockFlag(mod);
                    if (log_CallBack != null) log_CallBack(mod, ExcelClass.logType.Setting,
                          "解锁", "连续回光报警 解锁");
                }
                else if (index == 2)
                {
                    FiberLaser.Write_QBHT_LockFlag(mod);
                    if (log_CallBack != null) log_CallBack(mod, ExcelClass.logType.Setting,
                        "解锁", "连续QBH温度报警 解锁");
                }
                // Starts the three-second quiet period that ShowUnlockWindow checks. The stamp is
                // set only while FiberLaser is non-null.
                lastCloseTipTime = DateTime.Now;
            }

        }

        /// <summary>
        /// Module switch handler. Non-admin users and an active Laser_ON each get a message in the
        /// current language and no write. Only when both checks pass and FiberLaser exists does the
        /// switch logic run.
        /// </summary>
        private void switch_Mod_Click(object sender, EventArgs e)
        {
            if (MainWindow.userType != MainWindow.UserType.Admin)
            {
                if (MainWindow.isEnglish) {
                    MessageBox.Show("Control module switch is not allowed！", "Disable controls");
                }
                else {
                    MessageBox.Show("不允许操控模块开关！", "禁用控件");
                }
            }
            else if (Laser_ON)
            {
                if (MainWindow.isEnglish) {
                    MessageBox.Show("When the Start key is on,the module switch is not allowed to operate!", "Disable controls");
                }
                else {
                    MessageBox.Show("Start键处于开启状态时，不允许操控模块开关！", "禁用控件");
                }
            }
            else if (FiberLaser != null)
            {

                #region 限制频繁切换
                // Click throttle. The very first click only records the time and continues. Later
                // clicks within 1.2 s of dt_DoModSwitch are dropped with no message. For example,
                // a confirmed switch at t=0 makes a click at t=1.0 s return early, while a click
                // at t=1.3 s proceeds.
                if (dt_DoModSwitch == null) dt_DoModSwitch = DateTime.Now;
                else
                {
                    double span = (DateTime.Now - dt_DoModSwitch.Value).TotalSeconds;
                    if (span < 1.2)
                    {
                        return;
                    }
                }
                #endregion

                MySwitchButton button = (MySwitchButton)sender;
                // The module number comes from the control's name, e.g. "switch_Mod3" gives 3 and
                // ModuleEnum value 103. A name with any other suffix makes Convert.ToInt32 throw
                // FormatException.
                int index = Convert.ToInt32(button.Name.Replace("switch_Mod", ""));
                ModuleEnum mod = (ModuleEnum)(index + 100);

                // The requested state is the opposite of the switch's current IsChecked, and it
                // sets both the prompt wording and the value written.
                bool isOn = !button.IsChecked;
                string tip = "OFF";
                if (isOn)
                    tip = "ON";
                MessageBoxResult result;
                if (MainWindow.isEnglish) {
                    // The default button is No, so pressing Enter cancels. Any result other than
                    // Yes ends the handler without a write.
                    result = MessageBox.Show("Confirm to switch module " + index + " to " + tip + " status?", "confirmation：" + mod, MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.No);
                }
                else {
                    result = MessageBox.Show("确认将 模块 " + index + " 切换到 " + tip + " 状态？", "操作确认：" + mod, MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.No);
                }
                if (result != MessageBoxResult.Yes) return;

                // The throttle time is refreshed only after confirmation, so a cancelled prompt
                // does not restart the 1.2 s window.
                dt_DoModSwitch = DateTime.Now;

                FiberLaser.Write_ModSwitch(mod, isOn);
                // The log entry is filed under ModuleEnum.Group1 and uses the switched module's
                // name as the item and ON/OFF as the value.
                if (log_CallBack != null) log_CallBack(ModuleEnum.Group1, ExcelClass.logType.Setting,
                    mod.ToString(), tip);
                // Returns keyboard focus to this control after the dialog closes.
                this.Focus();

            }
        }

        /// <summary>
        /// Pump switch handler with the strict ordering rule. It has the same admin and Laser_ON
        /// gates as the module switch. In the 24-pump layout, unlike switch_Pump_Click, operating
        /// any pump from 7 to 24 requires all six of pumps 1 to 6 to be on.
        /// </summary>
        private void switch_Pump_Click1(object sender, EventArgs e)
        {


            if (MainWindow.userType != MainWindow.UserType.Admin)
            {
                if (MainWindow.isEnglish) {
                    MessageBox.Show("Operating pump source switch is not allowed！", "Disable controls");
                }
                else {
                    MessageBox.Show("不允许操控泵源开关！", "禁用控件");
                }
            }
            else if (Laser_ON)
            {
                if (MainWindow.isEnglish) {
                    MessageBox.Show("When the Start key is on,the pump source switch is not allowed to operate!", "Disable controls");
                }
                else {
                    MessageBox.Show("Start键处于开启状态时，不允许操控泵源开关！", "禁用控件");
                }
            }
            else if (FiberLaser != null)
            {


                // Any exception raised inside, such as a bad name suffix, a missing dic_MFSC_3000W
                // key or a null selectedMod, ends the handler with no message and no write.
                try
                {

                    MySwitchButton button = (MySwitchButton)sender;
                    bool isOn = !button.IsChecked;

                    int index = 0;
                    PumpEnum pump;
                    // Ordering checks apply only to FPGA modules whose dic_MFSC_3000W entry equals
                    // the enum value one or two above MFSC_3000W_Type.Pump. All other modules go
                    // straight to confirmation.
                    if (FiberLaser.IsFPGA(FiberLaser.selectedMod.Value) && (FiberLaser.dic_MFSC_3000W[FiberLaser.selectedMod.Value] == MFSC_3000W_Type.Pump+1
                       || FiberLaser.dic_MFSC_3000W[FiberLaser.selectedMod.Value] == MFSC_3000W_Type.Pump+2)  )
                    {

                        // The P24 layout uses the switch_6000_Pump1 to switch_6000_Pump24
                        // controls, with 1 to 6 as first stage (MO) and 7 to 24 as second stage
                        // (PA). The 12-pump layout below uses switch_Pump1 to switch_Pump12.
                        if (FiberLaser.IsFPGA_P24(FiberLaser.selectedMod.Value))
                        {
                            // The pump number is parsed from the control name, e.g.
                            // "switch_6000_Pump9" gives 9, which is cast straight to PumpEnum.
                            index = System.Convert.ToInt32(button.Name.Replace("switch_6000_Pump", ""));
                            pump = (PumpEnum)index;
                            // A second-stage pump can be turned on or off only while every
                            // first-stage pump is checked. One first-stage pump off blocks the
                            // action.
                            if (index > 6)
                            {
                                if (!(switch_6000_Pump1.IsChecked && switch_6000_Pump2.IsChecked && switch_6000_Pump3.IsChecked
                                   && switch_6000_Pump4.IsChecked && switch_6000_Pump5.IsChecked && switch_6000_Pump6.IsChecked))
                                {
                                    if (MainWindow.isEnglish) {
                                        MessageBox.Show("Before operating the PA-pump source (7-24), it is necessary to open the MO-pump source (1-6)!", "Disable controls");
                                    }
                                    else {
                                        MessageBox.Show("操控二级泵源（7-24）之前，需先打开一级泵源（1-6）！", "禁用控件");
                                    }
                                    return;
                                }
                            }
                            else
                            {
                                // Turning a first-stage pump on is never blocked. Turning one off
                                // is blocked while any of pumps 7 to 24 is still on.
                                if (!isOn)
                                {
                                    if (switch_6000_Pump7.IsChecked || switch_6000_Pump8.IsChecked || switch_6000_Pump9.IsChecked ||
                                        switch_6000_Pump10.IsChecked || switch_6000_Pump11.IsChecked || switch_6000_Pump12.IsChecked ||
                                        switch_6000_Pump13.IsChecked || switch_6000_Pump14.IsChecked || switch_6000_Pump15.IsChecked ||
                                        switch_6000_Pump16.IsChecked || switch_6000_Pump17.IsChecked || switch_6000_Pump18.IsChecked
                                        || switch_6000_Pump19.IsChecked || switch_6000_Pump20.IsChecked || switch_6000_Pump21.IsChecked ||
                                        switch_6000_Pump22.IsChecked || switch_6000_Pump23.IsChecked || switch_6000_Pump24.IsChecked)
                                    {
                                        if (MainWindow.isEnglish) {
                                            MessageBox.Show("Before closing the MO-pump source (1-6), all PA-pump sources (7-24) should be closed first!", "Disable controls");
                                        }
                                        else {
                                            MessageBox.Show("关闭一级泵源（1-6）之前，需先关闭所有二级泵源（7-24）！", "禁用控件");
                                        }
                                        return;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // 12-pump layout: pumps 1 to 3 are first stage and 4 to 12 are second
                            // stage. The same two rules apply with those ranges.
                            index = System.Convert.ToInt32(button.Name.Replace("switch_Pump", ""));
                            pump = (PumpEnum)index;

                            if (index > 3)
                            {
                                if (!(switch_Pump1.IsChecked && switch_Pump2.IsChecked && switch_Pump3.IsChecked))
                                {
                                    if (MainWindow.isEnglish) {
                                        MessageBox.Show("Before operating the PA-pump source (4-12), it is necessary to open the MO-pump source (1-3)!", "Disable controls");
                                    }
                                    else {
                                        MessageBox.Show("操控二级泵源（4-12）之前，需先打开一级泵源（1-3）！", "禁用控件");
                                    }
                                    return;
                                }
                            }
                            else
                            {
                                if (!isOn)
                                {

                                    if (switch_Pump4.IsChecked || switch_Pump5.IsChecked ||
                                        switch_Pump6.IsChecked || switch_Pump7.IsChecked ||
                                         switch_Pump8.IsChecked || switch_Pump9.IsChecked ||
                                          switch_Pump10.IsChecked || switch_Pump11.IsChecked ||
                                           switch_Pump12.IsChecked)
                                    {

                                        if (MainWindow.isEnglish) {

                                            MessageBox.Show("Before closing the MO-pump source (1-3), all PA-pump sources (4-12) should be closed first!", "Disable controls");
                                        }
                                        else {
                                            MessageBox.Show("关闭一级泵源（1-3）之前，需先关闭所有二级泵源（4-12）！", "禁用控件");
                                        }
                                        return;

                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Non-FPGA or other module types: the pump number is parsed from the name
                        // with no ordering check.
                        index = System.Convert.ToInt32(button.Name.Replace("switch_Pump", ""));
                        pump = (PumpEnum)index;
                    }



                    // The prompt shows the number and the PumpEnum name. As with the module
                    // switch, No is the default and anything other than Yes aborts.
                    string tip = "OFF";
                    if (isOn)
                        tip = "ON";
                    MessageBoxResult result;
                    if (MainWindow.isEnglish) {
                        result = MessageBox.Show("Confirm to switch pump " + index + " to " + tip + " status?", "confirmation：" + pump, MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.No);
                    }
                    else {
                        result = MessageBox.Show("确认将 泵源 " + index + " 切换到 " + tip + " 状态？", "操作确认：" + pump, MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.No);
                    }
                    if (result != MessageBoxResult.Yes) return;



                    // The write and its log entry both target FiberLaser.selectedMod.Value, not a
                    // module taken from the control name.
                    FiberLaser.Write_Pump_Select(FiberLaser.selectedMod.Value, pump, isOn);

                    if (log_CallBack != null) log_CallBack(FiberLaser.selectedMod.Value, ExcelClass.logType.Setting,
                       pump.ToString(), tip);

                    this.Focus();
                }
                catch (Exception)
                {

                }
            }
        }


        /// <summary>
        /// Pump switch handler with the relaxed P24 rule. Operating pumps 7 to 24 needs at least
        /// one of pumps 1 to 6 on. A first-stage pump can be turned off unless it is the last one
        /// on while any second-stage pump is on. The 12-pump layout keeps the strict rule.
        /// </summary>
        private void switch_Pump_Click(object sender, EventArgs e)
        {

          
            if (MainWindow.userType != MainWindow.UserType.Admin)
            {
                if (MainWindow.isEnglish) {
                    MessageBox.Show("Operating pump source switch is not allowed！", "Disable controls");
                }
                else {
                    MessageBox.Show("不允许操控泵源开关！", "禁用控件");
                }
            }
            else if (Laser_ON)
            {
                if (MainWindow.isEnglish) {
                    MessageBox.Show("When the Start key is on,the pump source switch is not allowed to operate!", "Disable controls");
                }
                else {
                    MessageBox.Show("Start键处于开启状态时，不允许操控泵源开关！", "禁用控件");
                }
            }
            else if (FiberLaser != null)
            {
                try
                {

                    MySwitchButton button = (MySwitchButton)sender;
                    bool isOn = !button.IsChecked;

                    int index = 0;
                    PumpEnum pump;
                    if (FiberLaser.IsFPGA(FiberLaser.selectedMod.Value) && (FiberLaser.dic_MFSC_3000W[FiberLaser.selectedMod.Value] == MFSC_3000W_Type.Pump+1
                      || FiberLaser.dic_MFSC_3000W[FiberLaser.selectedMod.Value] == MFSC_3000W_Type.Pump+ 2))
                    {

                        if (FiberLaser.IsFPGA_P24(FiberLaser.selectedMod.Value))
                        {
                            index = System.Convert.ToInt32(button.Name.Replace("switch_6000_Pump", ""));
                            pump = (PumpEnum)index;


                            if (index > 6)
                            {
                                // The action is blocked only when all six first-stage switches are
                                // off.
                                if (!switch_6000_Pump1.IsChecked && !switch_6000_Pump2.IsChecked && !switch_6000_Pump3.IsChecked
                                   && !switch_6000_Pump4.IsChecked && !switch_6000_Pump5.IsChecked && !switch_6000_Pump6.IsChecked)
                                {
                                    if (MainWindow.isEnglish) {
                                        MessageBox.Show("Open at least one MO-pump source (1-6) before operating the PA-pump source (7-24)!", "Disable controls");
                                    }
                                    else {
                                        MessageBox.Show("至少先打开一个一级泵源（1-6），才能操控二级泵源（7-24）！", "禁用控件");
                                    }
                                    return;
                                }
                            }
                            else
                            {
                                if (!isOn)
                                {

                                    if (switch_6000_Pump7.IsChecked || switch_6000_Pump8.IsChecked || switch_6000_Pump9.IsChecked ||
                                        switch_6000_Pump10.IsChecked || switch_6000_Pump11.IsChecked || switch_6000_Pump12.IsChecked ||
                                        switch_6000_Pump13.IsChecked || switch_6000_Pump14.IsChecked || switch_6000_Pump15.IsChecked ||
                                        switch_6000_Pump16.IsChecked || switch_6000_Pump17.IsChecked || switch_6000_Pump18.IsChecked
                                        || switch_6000_Pump19.IsChecked || switch_6000_Pump20.IsChecked || switch_6000_Pump21.IsChecked ||
                                        switch_6000_Pump22.IsChecked || switch_6000_Pump23.IsChecked || switch_6000_Pump24.IsChecked)
                                    {
                                        // Counts the first-stage pumps currently on, including the
                                        // one being turned off. Because isOn is false here, that
                                        // button is still checked.
                                        int cnt = 0;
                                        if (switch_6000_Pump1.IsChecked) cnt++;
                                        if (switch_6000_Pump2.IsChecked) cnt++;
                                        if (switch_6000_Pump3.IsChecked) cnt++;
                                        if (switch_6000_Pump4.IsChecked) cnt++;
                                        if (switch_6000_Pump5.IsChecked) cnt++;
                                        if (switch_6000_Pump6.IsChecked) cnt++;
                                        // A count of 1 means the click would leave no first-stage
                                        // pump on. For example, with pumps 1, 2 and 8 on, turning
                                        // off pump 1 gives cnt 2 and is allowed; turning off pump
                                        // 2 afterwards gives cnt 1 and is blocked.
                                        if (cnt == 1)
                                        {

                                            if (MainWindow.isEnglish)
                                            {
                                                MessageBox.Show("Before closing all MO-pump source (1-6), all PA-pump sources (7-24) should be closed first!", "Disable controls");
                                            }
                                            else
                                            {
                                                MessageBox.Show("关闭所有一级泵源（1-6）之前，需先关闭所有二级泵源（7-24）！", "禁用控件");

                                            }
                                            return;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            index = System.Convert.ToInt32(button.Name.Replace("switch_Pump", ""));
                            pump = (PumpEnum)index;

                            // In the 12-pump layout, operating any of pumps 4 to 12 still needs
                            // all of pumps 1 to 3 on.
                            if (index > 3)
                            {
                                if (!(switch_Pump1.IsChecked && switch_Pump2.IsChecked && switch_Pump3.IsChecked))
                                {
                                    if (MainWindow.isEnglish)
                                    {
                                        MessageBox.Show("Before operating the PA-pump source (4-12), it is necessary to open the MO-pump source (1-3)!", "Disable controls");
                                    }
                                    else
                                    {
                                        MessageBox.Show("操控二级泵源（4-12）之前，需先打开一级泵源（1-3）！", "禁用控件");
                                    }
                                    return;
                                }
                            }
                            else
                            {
                                // Turning off one of pumps 1 to 3 is refused while any of pumps 4
                                // to 12 is on.
                                if (!isOn)
                                {

                                    if (switch_Pump4.IsChecked || switch_Pump5.IsChecked ||
                                        switch_Pump6.IsChecked || switch_Pump7.IsChecked ||
                                         switch_Pump8.IsChecked || switch_Pump9.IsChecked ||
                                          switch_Pump10.IsChecked || switch_Pump11.IsChecked ||
                                           switch_Pump12.IsChecked)
                                    {

                                        if (MainWindow.isEnglish) {

                                            MessageBox.Show("Before closing the MO-pump source (1-3), all PA-pump sources (4-12) should be closed first!", "Disable controls");
                                        }
                                        else {

                                            MessageBox.Show("关闭一级泵源（1-3）之前，需先关闭所有二级泵源（4-12）！", "禁用控件");
                                        }
                                        return;

                                    }
                                }

                            }
                        }
                    }
                    else
                    {
                        // Modules outside the FPGA pump types take the pump number straight from
                        // the control name, with no ordering check.
                        index = System.Convert.ToInt32(button.Name.Replace("switch_Pump", ""));
                        pump = (PumpEnum)index;

                    }


                    string tip = "OFF";
                    if (isOn)
                        tip = "ON";
                    MessageBoxResult result;
                    if (MainWindow.isEnglish) {
                        result = MessageBox.Show("Confirm to switch pump " + index + " to " + tip + " status?", "confirmation：" + pump, MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.No);
                    }
                    else {
                        result = MessageBox.Show("确认将 泵源 " + index + " 切换到 " + tip + " 状态？", "操作确认：" + pump, MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.No);
                    }
                    if (result != MessageBoxResult.Yes) return;



                    // Runs only after confirmation. The write goes to the currently selected
                    // module, followed by a Setting log entry with the pump name and ON/OFF.
                    FiberLaser.Write_Pump_Select(FiberLaser.selectedMod.Value, pump, isOn);

                    if (log_CallBack != null) log_CallBack(FiberLaser.selectedMod.Value, ExcelClass.logType.Setting,
                       pump.ToString(), tip);

                    this.Focus();
                }
                catch (Exception)
                {

                }

            }

        }

    }
}
