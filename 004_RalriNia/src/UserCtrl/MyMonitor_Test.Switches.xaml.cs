/*
 * Pushes device readings into the WPF widgets and handles operator actions on module switches,
 * pump switches, SD-card clearing and alarm unlocks. Each value updater runs its write through the
 * control's Dispatcher and assigns only when the shown value differs, so callbacks may call it
 * from any thread. The operator handlers share the same guards: only userType 0 may act, nothing
 * may change while Laser_ON is set, and each write to FiberLaser follows a Yes/No confirmation and
 * is reported through log_CallBack. InitLockWindow and InitSDWindow must run before the Show
 * methods do anything, and an unlock acknowledgement sets lastCloseTipTime, which mutes new unlock
 * prompts for three seconds.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DradaVan;
using System.Net.Sockets;
using DevExpress.Xpf.Charts;
using System.IO.Ports;
using ExcelClass;
using static DradaVan.DradaVan;
namespace RalriNia.UserCtrl {
    /// <summary>
    /// MyMonitor_Test.xaml 的交互逻辑
    /// </summary>
    public partial class MyMonitor_Test : UserControl {

        /// <summary>
        /// Device callback for the second pump temperature reading; it is ignored unless it reports
        /// on the module currently selected in FiberLaser.
        /// </summary>
        private void FiberLaser_CallBack_PumpT_Second(DradaVan.DradaVan.ModuleEnum mod, bool? isNormal, double? value) {
            if (mod == FiberLaser.selectedMod) {
                switch (mod) {
                    // A reading tagged ModuleEnum.All changes nothing here; only a concrete
                    // module's reading reaches the bar and label.
                    case ModuleEnum.All:
                        break;
                    default:
                        Update_WBT(bar_PumpT_Second, isNormal, value, lb_PumpT_Second);
                        break;
                }
            }
        }


        #region 界面控件值更新
        private void UpdateValue(Label lb, object obj) {
            // Invoke is synchronous, so the calling thread waits until the UI thread has applied
            // the value.
            this.Dispatcher.Invoke(new Action(() => {
                // A null value leaves the label as it is rather than clearing it.
                if (obj != null) {
                    string msg = obj.ToString();
                    // The label is compared as text, so passing 5 when the label already shows "5"
                    // makes no assignment.
                    if (lb.Content.ToString() != msg) {
                        lb.Content = msg;
                    }
                }
            }));
        }

        private void UpdateValue(TextBox lb, object obj) {
            this.Dispatcher.Invoke(new Action(() => {
                if (obj != null) {
                    string msg = obj.ToString();
                    if (lb.Text != msg) {
                        lb.Text = msg;
                    }
                }
            }));
        }

        private void UpdateValue_N2(TextBox lb, double obj) {
            this.Dispatcher.Invoke(new Action(() => {
                // NaN is written as the literal text "NaN"; any other value uses N2, two decimals
                // with group separators, so 1234.567 shows as "1,234.57" under a culture that uses
                // commas for grouping.
                string msg = "";
                if (double.IsNaN(obj)) {
                    msg = "NaN";
                } else {
                    msg = obj.ToString("N2");
                }
                if (lb.Text != msg) {
                    lb.Text = msg;
                }
            }));
        }
        private void UpdateValue_N3(TextBox lb, double obj) {
            this.Dispatcher.Invoke(new Action(() => {
                // Same as UpdateValue_N2 but with three decimals and no special case for NaN.
                string msg = obj.ToString("N3");
                if (lb.Text != msg) {
                    lb.Text = msg;
                }
            }));
        }

        private void UpdateValue(MySwitchButton btn, bool isChecked) {
            this.Dispatcher.Invoke(new Action(() => {
                // Setting IsChecked only when it differs avoids rewriting a switch that already
                // shows the device state.
                if (btn.IsChecked != isChecked) {
                    btn.IsChecked = isChecked;
                }
            }));
        }

        /// <summary>
        /// Sends the reading to the bar and a two-decimal Celsius text to the label, so 25.456
        /// shows as "25.46℃".
        /// </summary>
        private void Update_Temperature(MyTemperatureBar bar, double obj, Label lb) {
            //温度
            UpdateBar(bar, obj);
            string msg = obj.ToString("N2") + "℃";
            UpdateValue(lb, msg);
        }

        /// <summary>
        /// The bar gets the raw value, or 0 when it is null (see UpdateBar), while the label shows
        /// a temperature only when isNormal is true.
        /// </summary>
        private void Update_WBT(MyTemperatureBar bar, bool? isNormal, double? obj, Label lb) {
            //温度
            UpdateBar(bar, obj);
            // Both false and null for isNormal leave the label at "NaN"; only true formats the
            // value, so true with 41.2 gives "41.20℃".
            string msg = "NaN";
            if (isNormal == false) {
                msg = "NaN";
            } else if (isNormal == true) {
                msg = obj.Value.ToString("N2") + "℃";
            }
            UpdateValue(lb, msg);
        }

        /// <summary>
        /// Same path as Update_Temperature, with a percent sign, so 55.5 shows as "55.50%".
        /// </summary>
        private void Update_Humidity(MyTemperatureBar bar, double obj, Label lb) {
            //湿度
            UpdateBar(bar, obj);
            string msg = obj.ToString("N2") + "%";
            UpdateValue(lb, msg);
        }

        private void UpdateBar(MyTemperatureBar bar, double? value) {
            this.Dispatcher.Invoke(new Action(() => {
                // A missing reading drives the bar to 0 rather than leaving its last value.
                double temp = 0;
                if (value.HasValue) {
                    temp = value.Value;
                }
                if (bar.Value != temp) {
                    bar.Value = temp;
                }
            }));
        }

        #endregion

        #region Lock window

        private void myLED_Locked_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {

        }

        /// <summary>
        /// Builds the unlock dialog once and subscribes window_Lock_Ack to it; ShowUnlockWindow
        /// does nothing until this has run.
        /// </summary>
        private void InitLockWindow() {
            window_Lock = new Window_Lock();
            window_Lock.Ack += new Window_Lock.dAck(window_Lock_Ack);
            this.window_Lock.Topmost = true;
        }
        /// <summary>
        /// Builds the SD-clear dialog once and subscribes Window_ClearSD_Ack; ShowSDWindow does
        /// nothing until this has run.
        /// </summary>
        private void InitSDWindow() {
            window_ClearSD = new Window_ClearSD();
            window_ClearSD.Ack += new Window_ClearSD.dAck(Window_ClearSD_Ack);
            this.window_ClearSD.Topmost = true;
        }
        public void ShowSDWindow() {
            // Only userType 0 may clear the SD card; any other user type returns with no message.
            if ((int)MainWindow.userType != 0) {
                return;
            }
            if (window_ClearSD == null) {
                return;
            }
            // ShowDialog is modal, so this call blocks until the dialog closes, and any Ack it
            // raises runs before it returns.
            window_ClearSD.ShowDialog();
        }
        /// <summary>
        /// Handles the SD-clear dialog's acknowledgement by sending the clear command and logging
        /// it.
        /// </summary>
        private void Window_ClearSD_Ack(bool clear) {
            if (FiberLaser != null) {
                // The target is the BCU module, except for a ChildCard group, where the command is
                // sent to ModuleEnum.All.
                var ModuleMark = ModuleEnum.BCU;
                if (FiberLaser.myGroup == GroupEnum.ChildCard) {
                    ModuleMark = ModuleEnum.All;
                }
                FiberLaser.Clear_SD_Data(ModuleMark);
                if (log_CallBack != null) {
                    log_CallBack(ModuleMark, logType.Setting, "SD卡", "清除SD卡数据");
                }
            }
        }

        /// <summary>
        /// Opens the unlock dialog for the given module; index picks the alarm as window_Lock_Ack
        /// reads it (0 forward light, 1 back light, 2 QBH temperature).
        /// </summary>
        private void ShowUnlockWindow(ModuleEnum mod, int index = 0) {
            // Guards run in order: user type, dialog built, three-second quiet period, then
            // is_Lock; any failing guard returns silently.
            if ((int)MainWindow.userType != 0) {
                return;
            }
            if (window_Lock == null) {
                return;
            }

            // After an unlock acknowledged at 10:00:00, a prompt at 10:00:02 is dropped and one at
            // 10:00:03.5 is shown, so repeated alarm reports do not reopen the dialog at once.
            if (lastCloseTipTime != null) {
                if ((DateTime.Now - lastCloseTipTime.Value).TotalSeconds < 3) {
                    return;
                }
            }
            if (is_Lock == true) {
                // LockType sets the dialog's module and alarm index before it is shown, so the Ack
                // reports them back.
                window_Lock.LockType(mod, index);
                this.window_Lock.ShowDialog();
            }

        }

        /// <summary>
        /// Writes the matching unlock flag for the acknowledged alarm and logs it; nothing runs if
        /// FiberLaser is null.
        /// </summary>
        private void window_Lock_Ack(DradaVan.ModuleEnum mod, int index) {
            if (FiberLaser != null) {
                // Index 0, 1 and 2 select the forward-light, back-light and QBH-temperature flag;
                // any other index writes no flag.
                if (index == 0) {
                    FiberLaser.Write_Fwd_LockFlag(mod);
                    if (log_CallBack != null) {
                        log_CallBack(mod, logType.Setting, "解锁", "连续前向光报警 解锁");
                    }
                } else if (index == 1) {
                    FiberLaser.Write_Bwd_LockFlag(mod);
                    if (log_CallBack != null) {
                        log_CallBack(mod, logType.Setting, "解锁", "连续回光报警 解锁");
                    }
                } else if (index == 2) {
                    FiberLaser.Write_QBHT_LockFlag(mod);
                    if (log_CallBack != null) {
                        log_CallBack(mod, logType.Setting, "解锁", "连续QBH温度报警 解锁");
                    }
                }
                // Set after every acknowledgement, including an unknown index, which starts
                // ShowUnlockWindow's three-second quiet period.
                lastCloseTipTime = DateTime.Now;
            }
        }
        #endregion
        #region 操作报警

        /// <summary>
        /// 模块开关
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void switch_Mod_Click(object sender, EventArgs e) {
            // Refused with a message for any user type but 0, in English or Chinese per
            // MainWindow.isEnglish.
            if ((int)MainWindow.userType != 0) {
                if (MainWindow.isEnglish) {
                    MessageBox.Show("Control module switch is not allowed！", "Disable controls");
                } else {
                    MessageBox.Show("不允许操控模块开关！", "禁用控件");
                }
                return;
            }
            // A module may not be switched while Laser_ON is true.
            if (Laser_ON) {
                if (MainWindow.isEnglish) {
                    MessageBox.Show("When the Start key is on,the module switch is not allowed to operate!", "Disable controls");
                } else {
                    MessageBox.Show("Start键处于开启状态时，不允许操控模块开关！", "禁用控件");
                }
                return;
            }
            if (FiberLaser != null) {
                // The first click only records the time and goes on; later clicks within 1.2
                // seconds of the stored time are dropped. Only a confirmed switch refreshes that
                // time, so a cancelled dialog does not restart the interval.
                if (dt_DoModSwitch == null) {
                    dt_DoModSwitch = DateTime.Now;
                } else {
                    double ts = (DateTime.Now - dt_DoModSwitch.Value).TotalSeconds;
                    if (ts < 1.2) {
                        return;
                    }
                }
                MySwitchButton btn = (MySwitchButton)sender;
                // The module number is the digit suffix of the sender's name, so "switch_Mod3"
                // gives 3 and ModuleEnum value 103; a name with no numeric suffix throws
                // FormatException, which this handler does not catch.
                int BoardToal = Convert.ToInt32(btn.Name.Replace("switch_Mod", ""));
                ModuleEnum currMod = (ModuleEnum)(BoardToal + 100);

                // IsChecked still holds the state shown before the click, so the request is its
                // inverse: a checked switch asks for OFF.
                bool isOn = !btn.IsChecked;
                string msg = "OFF";
                if (isOn) {
                    msg = "ON";
                }

                MessageBoxResult result;
                if (MainWindow.isEnglish) {
                    result = MessageBox.Show("Confirm to switch module " + BoardToal + " to " + msg + " status?", "confirmation：" + currMod.ToString(), MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.No);
                } else {
                    result = MessageBox.Show("确认将 模块 " + BoardToal + " 切换到 " + msg + " 状态？", "操作确认：" + currMod.ToString(), MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.No);
                }
                // The dialog defaults to No, so anything but an explicit Yes sends nothing.
                if (result != MessageBoxResult.Yes) {
                    return;
                }

                dt_DoModSwitch = DateTime.Now;
                FiberLaser.Write_ModSwitch(currMod, isOn);

                if (log_CallBack != null) {
                    // The entry is logged under ModuleEnum.All, with the module's enum name as the
                    // item and ON or OFF as the value.
                    log_CallBack(ModuleEnum.All, logType.Setting, currMod.ToString(), msg);
                }

                this.Focus();
            }
        }

        /// <summary>
        /// 泵源操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void switch_Pump_Click1(object sender, EventArgs e) {
            // Same permission and Laser_ON guards as switch_Mod_Click, with pump wording.
            if ((int)MainWindow.userType != 0) {
                if (MainWindow.isEnglish) {
                    MessageBox.Show("Operating pump source switch is not allowed！", "Disable controls");
                } else {
                    MessageBox.Show("不允许操控泵源开关！", "禁用控件");
                }
                return;
            }
            if (Laser_ON) {
                if (MainWindow.isEnglish) {
                    MessageBox.Show("When the Start key is on,the pump source switch is not allowed to operate!", "Disable controls");
                } else {
                    MessageBox.Show("Start键处于开启状态时，不允许操控泵源开关！", "禁用控件");
                }
                return;
            }
            if (FiberLaser != null) {
                // Any exception inside, such as a bad name suffix or selectedMod having no value,
                // is caught by the empty handler, so the click does nothing.
                try {

                    MySwitchButton btn = (MySwitchButton)sender;
                    bool isOn = !btn.IsChecked;
                    int wave;
                    // The MO/PA interlock applies only when the selected module is FPGA-based and
                    // its MFSC_3000W entry is MFSC_3000W or MFSC_3000W_II; any other module takes
                    // its pump number from the name with no interlock.
                    if (FiberLaser.IsFPGA(FiberLaser.selectedMod.Value) && (FiberLaser.dic_MFSC_3000W[FiberLaser.selectedMod.Value] == MFSC_3000W_Type.MFSC_3000W || FiberLaser.dic_MFSC_3000W[FiberLaser.selectedMod.Value] == MFSC_3000W_Type.MFSC_3000W_II)) {
                        if (FiberLaser.IsFPGA_P24(FiberLaser.selectedMod.Value)) {
                            // The 24-pump layout names its switches "switch_6000_PumpN"; pumps 1
                            // to 6 are MO and 7 to 24 are PA.
                            wave = Convert.ToInt32(btn.Name.Replace("switch_6000_Pump", ""));

                            // Any action on a PA pump, on or off, needs all six MO pumps on; if
                            // even one is off it is refused.
                            if (wave > 6) {
                                if (!(switch_6000_Pump1.IsChecked && switch_6000_Pump2.IsChecked && switch_6000_Pump3.IsChecked && switch_6000_Pump4.IsChecked && switch_6000_Pump5.IsChecked && switch_6000_Pump6.IsChecked)) {
                                    if (MainWindow.isEnglish) {
                                        MessageBox.Show("Before operating the PA-pump source (7-24), it is necessary to open the MO-pump source (1-6)!", "Disable controls");
                                    } else {
                                        MessageBox.Show("操控二级泵源（7-24）之前，需先打开一级泵源（1-6）！", "禁用控件");
                                    }
                                    return;
                                }
                            } else {
                                // Turning an MO pump off is refused while any PA pump 7 to 24 is
                                // on; turning one on has no check.
                                if (isOn == false) {
                                    if (switch_6000_Pump7.IsChecked || switch_6000_Pump8.IsChecked || switch_6000_Pump9.IsChecked || switch_6000_Pump10.IsChecked || switch_6000_Pump11.IsChecked || switch_6000_Pump12.IsChecked || switch_6000_Pump13.IsChecked || switch_6000_Pump14.IsChecked || switch_6000_Pump15.IsChecked || switch_6000_Pump16.IsChecked || switch_6000_Pump17.IsChecked || switch_6000_Pump18.IsChecked || switch_6000_Pump19.IsChecked || switch_6000_Pump20.IsChecked || switch_6000_Pump21.IsChecked || switch_6000_Pump22.IsChecked || switch_6000_Pump23.IsChecked || switch_6000_Pump24.IsChecked) {
                                        if (MainWindow.isEnglish) {
                                            MessageBox.Show("Before closing the MO-pump source (1-6), all PA-pump sources (7-24) should be closed first!", "Disable controls");
                                        } else {
                                            MessageBox.Show("关闭一级泵源（1-6）之前，需先关闭所有二级泵源（7-24）！", "禁用控件");
                                        }
                                        return;
                                    }
                                }
                            }
                        } else {
                            // The 12-pump layout uses "switch_PumpN"; pumps 1 to 3 are MO and 4 to
                            // 12 are PA, with the same all-MO-on and no-MO-off rules.
                            wave = Convert.ToInt32(btn.Name.Replace("switch_Pump", ""));

                            if (wave > 3) {
                                if (!(switch_Pump1.IsChecked && switch_Pump2.IsChecked && switch_Pump3.IsChecked)) {
                                    if (MainWindow.isEnglish) {
                                        MessageBox.Show("Before operating the PA-pump source (4-12), it is necessary to open the MO-pump source (1-3)!", "Disable controls");
                                    } else {
                                        MessageBox.Show("操控二级泵源（4-12）之前，需先打开一级泵源（1-3）！", "禁用控件");
                                    }
                                    return;
                                }
                            } else {
                                if (isOn == false) {
                                    if (switch_Pump4.IsChecked || switch_Pump5.IsChecked || switch_Pump6.IsChecked || switch_Pump7.IsChecked || switch_Pump8.IsChecked || switch_Pump9.IsChecked || switch_Pump10.IsChecked || switch_Pump11.IsChecked || switch_Pump12.IsChecked) {
                                        if (MainWindow.isEnglish) {
                                            MessageBox.Show("Before closing the MO-pump source (1-3), all PA-pump sources (4-12) should be closed first!", "Disable controls");
                                        } else {
                                            MessageBox.Show("关闭一级泵源（1-3）之前，需先关闭所有二级泵源（4-12）！", "禁用控件");
                                        }
                                        return;
                                    }
                                }
                            }
                        }
                    } else {
                        wave = Convert.ToInt32(btn.Name.Replace("switch_Pump", ""));
                    }

                    // The number from the name is cast straight to PumpEnum, so
                    // "switch_6000_Pump7" and "switch_Pump7" both give PumpEnum value 7.
                    PumpEnum currIndex = (PumpEnum)wave;
                    string msg = "OFF";
                    if (isOn) {
                        msg = "ON";
                    }

                    MessageBoxResult result;
                    if (MainWindow.isEnglish) {
                        result = MessageBox.Show("Confirm to switch pump " + wave + " to " + msg + " status?", "confirmation：" + currIndex.ToString(), MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.No);
                    } else {
                        result = MessageBox.Show("确认将 泵源 " + wave + " 切换到 " + msg + " 状态？", "操作确认：" + currIndex.ToString(), MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.No);
                    }
                    if (result != MessageBoxResult.Yes) {
                        return;
                    }

                    // The pump command always goes to the selected module, and the log entry is
                    // filed under that module.
                    FiberLaser.Write_Pump_Select(FiberLaser.selectedMod.Value, currIndex, isOn);
                    if (log_CallBack != null) {
                        log_CallBack(FiberLaser.selectedMod.Value, logType.Setting, currIndex.ToString(), msg);
                    }
                    this.Focus();
                } catch (Exception) {

                }
            }
        }

        /// <summary>
        /// Same flow as switch_Pump_Click1 except in the 24-pump layout, where at least one MO pump
        /// must be on, and an MO pump may be turned off unless it is the last one on while a PA
        /// pump runs.
        /// </summary>
        private void switch_Pump_Click(object sender, EventArgs e) {
            if ((int)MainWindow.userType != 0) {
                if (MainWindow.isEnglish) {
                    MessageBox.Show("Operating pump source switch is not allowed！", "Disable controls");
                } else {
                    MessageBox.Show("不允许操控泵源开关！", "禁用控件");
                }
                return;
            }
            if (Laser_ON) {
                if (MainWindow.isEnglish) {
                    MessageBox.Show("When the Start key is on,the pump source switch is not allowed to operate!", "Disable controls");
                } else {
                    MessageBox.Show("Start键处于开启状态时，不允许操控泵源开关！", "禁用控件");
                }
                return;
            }
            if (FiberLaser != null) {
                try {

                    MySwitchButton btn = (MySwitchButton)sender;
                    bool isOn = !btn.IsChecked;
                    int wave;
                    if (FiberLaser.IsFPGA(FiberLaser.selectedMod.Value) && (FiberLaser.dic_MFSC_3000W[FiberLaser.selectedMod.Value] == MFSC_3000W_Type.MFSC_3000W || FiberLaser.dic_MFSC_3000W[FiberLaser.selectedMod.Value] == MFSC_3000W_Type.MFSC_3000W_II)) {
                        if (FiberLaser.IsFPGA_P24(FiberLaser.selectedMod.Value)) {
                            wave = Convert.ToInt32(btn.Name.Replace("switch_6000_Pump", ""));

                            if (wave > 6) {
                                // An empty branch means the check passed: one MO pump on out of 1
                                // to 6 is enough to operate any PA pump.
                                if (switch_6000_Pump1.IsChecked || switch_6000_Pump2.IsChecked || switch_6000_Pump3.IsChecked || switch_6000_Pump4.IsChecked || switch_6000_Pump5.IsChecked || switch_6000_Pump6.IsChecked) {
                                } else {
                                    if (MainWindow.isEnglish) {
                                        MessageBox.Show("Open at least one MO-pump source (1-6) before operating the PA-pump source (7-24)!", "Disable controls");
                                    } else {
                                        MessageBox.Show("至少先打开一个一级泵源（1-6），才能操控二级泵源（7-24）！", "禁用控件");
                                    }
                                    return;
                                }
                            } else {
                                if (isOn == false) {
                                    if (switch_6000_Pump7.IsChecked || switch_6000_Pump8.IsChecked || switch_6000_Pump9.IsChecked || switch_6000_Pump10.IsChecked || switch_6000_Pump11.IsChecked || switch_6000_Pump12.IsChecked || switch_6000_Pump13.IsChecked || switch_6000_Pump14.IsChecked || switch_6000_Pump15.IsChecked || switch_6000_Pump16.IsChecked || switch_6000_Pump17.IsChecked || switch_6000_Pump18.IsChecked || switch_6000_Pump19.IsChecked || switch_6000_Pump20.IsChecked || switch_6000_Pump21.IsChecked || switch_6000_Pump22.IsChecked || switch_6000_Pump23.IsChecked || switch_6000_Pump24.IsChecked) {
                                        // Counts MO pumps now on; the clicked pump has not toggled
                                        // yet, so it is part of the count.
                                        int RemainD = 0;
                                        if (switch_6000_Pump1.IsChecked) {
                                            RemainD++;
                                        }
                                        if (switch_6000_Pump2.IsChecked) {
                                            RemainD++;
                                        }
                                        if (switch_6000_Pump3.IsChecked) {
                                            RemainD++;
                                        }
                                        if (switch_6000_Pump4.IsChecked) {
                                            RemainD++;
                                        }
                                        if (switch_6000_Pump5.IsChecked) {
                                            RemainD++;
                                        }
                                        if (switch_6000_Pump6.IsChecked) {
                                            RemainD++;
                                        }
                                        // With pumps 1 and 2 on and pump 7 running, turning off
                                        // pump 2 counts 2 and is allowed; turning off pump 1 once
                                        // it is alone counts 1 and is refused.
                                        if (RemainD == 1) {
                                            if (MainWindow.isEnglish) {
                                                MessageBox.Show("Before closing all MO-pump source (1-6), all PA-pump sources (7-24) should be closed first!", "Disable controls");
                                            } else {
                                                MessageBox.Show("关闭所有一级泵源（1-6）之前，需先关闭所有二级泵源（7-24）！", "禁用控件");
                                            }
                                            return;
                                        }
                                    }
                                }
                            }
                        } else {
                            // The 12-pump layout keeps the stricter rules here: PA pumps 4 to 12
                            // need all of 1 to 3 on, and no MO pump may go off while a PA pump is
                            // on.
                            wave = Convert.ToInt32(btn.Name.Replace("switch_Pump", ""));

                            if (wave > 3) {
                                if (!(switch_Pump1.IsChecked && switch_Pump2.IsChecked && switch_Pump3.IsChecked)) {
                                    if (MainWindow.isEnglish) {
                                        MessageBox.Show("Before operating the PA-pump source (4-12), it is necessary to open the MO-pump source (1-3)!", "Disable controls");
                                    } else {
                                        MessageBox.Show("操控二级泵源（4-12）之前，需先打开一级泵源（1-3）！", "禁用控件");
                                    }
                                    return;
                                }
                            } else {
                                if (isOn == false) {
                                    if (switch_Pump4.IsChecked || switch_Pump5.IsChecked || switch_Pump6.IsChecked || switch_Pump7.IsChecked || switch_Pump8.IsChecked || switch_Pump9.IsChecked || switch_Pump10.IsChecked || switch_Pump11.IsChecked || switch_Pump12.IsChecked) {
                                        if (MainWindow.isEnglish) {
                                            MessageBox.Show("Before closing the MO-pump source (1-3), all PA-pump sources (4-12) should be closed first!", "Disable controls");
                                        } else {
                                            MessageBox.Show("关闭一级泵源（1-3）之前，需先关闭所有二级泵源（4-12）！", "禁用控件");
                                        }
                                        return;
                                    }
                                }
                            }
                        }
                    } else {
                        // A module outside the FPGA 3000W types takes the pump number from
                        // "switch_PumpN" and skips every interlock.
                        wave = Convert.ToInt32(btn.Name.Replace("switch_Pump", ""));
                    }

                    PumpEnum currIndex = (PumpEnum)wave;
                    string msg = "OFF";
                    if (isOn) {
                        msg = "ON";
                    }

                    MessageBoxResult result;
                    if (MainWindow.isEnglish) {
                        result = MessageBox.Show("Confirm to switch pump " + wave + " to " + msg + " status?", "confirmation：" + currIndex.ToString(), MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.No);
                    } else {
                        result = MessageBox.Show("确认将 泵源 " + wave + " 切换到 " + msg + " 状态？", "操作确认：" + currIndex.ToString(), MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.No);
                    }
                    // Cancel or No leaves the device untouched; the switch's own state is left as
                    // it was.
                    if (result != MessageBoxResult.Yes) {
                        return;
                    }

                    // Sends the on/off request for the chosen pump on the selected module, then
                    // logs it under that module and moves focus back to this control.
                    FiberLaser.Write_Pump_Select(FiberLaser.selectedMod.Value, currIndex, isOn);
                    if (log_CallBack != null) {
                        log_CallBack(FiberLaser.selectedMod.Value, logType.Setting, currIndex.ToString(), msg);
                    }
                    this.Focus();
                } catch (Exception) {

                }
            }
        }
        #endregion
    }
}
