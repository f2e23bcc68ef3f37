/*
 * A WPF header bar that hosts tab-like header buttons, a file menu built in code, and a module
 * selector for high-power lasers. The constructor builds and localizes the menu and hides the
 * selector. `Init` or `Init1` then binds a `DradaVan` instance. For high-power units they show the
 * selector and subscribe to its module-switch callback. That callback reads a bitmask to show or
 * hide one combo entry per module. Changing the selection writes the chosen module back into
 * `FiberLaser.selectedMod`. Header button clicks mark one button as checked, raise `Block_Click`,
 * then raise the event for that page.
 */
using DradaVan;
using RalriNia.Tool;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using static RalriNia.Algorithm;

namespace RalriNia.Layer
{
    using DradaVan = global::DradaVan.DradaVan;

    /// <summary>
    /// MyHeader_Block.xaml 的交互逻辑
    /// </summary>
    public partial class MyHeader_Block : UserControl
    {
        /// <summary>
        /// Bound laser, assigned only by `Init` or `Init1`. `combo_Mod_SelectionChanged`
        /// dereferences it, which is safe because that handler is subscribed only after this field
        /// is set.
        /// </summary>
        private DradaVan FiberLaser;
        /// <summary>
        /// Holds only the most recently opened tip window; each help click replaces it with a new
        /// one.
        /// </summary>
        private Window_Tip win_Tip;
        /// <summary>
        /// Page events raised by `myHeaderButton_Click` with the clicked button as sender, always
        /// after `Block_Click` has fired.
        /// </summary>
        public event EventHandler Monitor_Click;
        public event EventHandler Smart_Click;
        public event EventHandler Charts_Click;
        public event EventHandler Setting_Click;
        public event EventHandler Decryption_Click;
        public event EventHandler Self_Test_Click;
        public event EventHandler Log_Click;
        public event EventHandler Block_Click;
        public event EventHandler Min_Click;
        /// <summary>
        /// Item source for `combo_Mod` built by `Init1`, holding one entry: the main control board
        /// name.
        /// </summary>
        private List<string> list_buf;

        /// <summary>
        /// Flag icons are converted from resources once per control instance and reused by the
        /// language menu items.
        /// </summary>
        private ImageSource img_Chinese = BitmapToImageSource(Properties.Resources.Chinese);
        private ImageSource img_English = BitmapToImageSource(Properties.Resources.English);
        /// <summary>
        /// Public so the host window can attach its own click handlers and read check states; only
        /// Setting and Help get handlers here.
        /// </summary>
        public MenuItem menu_Chinese = new MenuItem();
        public MenuItem menu_English = new MenuItem();
        public MenuItem menu_Laser_Manage = new MenuItem();
        public MenuItem menu_Setting = new MenuItem();
        public MenuItem menu_Restore = new MenuItem();
        public MenuItem menu_ResetID = new MenuItem();
        public MenuItem menu_SD_Card = new MenuItem();
        public MenuItem menu_Clear_SD = new MenuItem();
        public MenuItem menu_Disconnect = new MenuItem();
        public MenuItem menu_Help = new MenuItem();
        public MenuItem menu_Log_Temp = new MenuItem();
        public MenuItem menu_One_Click_Detection = new MenuItem();
        public MenuItem menu_WaveSetting = new MenuItem();
        MenuItem menu_Autoboot = new MenuItem();
        /// <summary>
        /// Config access and shortcut helper behind the auto-start toggle; `InitMenu` and
        /// `Menu_Autoboot_Click` keep both in step.
        /// </summary>
        MyClass.MyConfig myConfig = new MyClass.MyConfig();
        MyClass.Shortcuts_to_auto_boot autobootShortcut = new MyClass.Shortcuts_to_auto_boot();
        private long? modSwitch = null;

        /// <summary>
        /// Name of the last header button clicked; stays empty until the first click.
        /// </summary>
        public string selectedBlock = "";
        /// <summary>
        /// Shared brushes swapped on `combo_Mod` by the mouse enter and leave handlers.
        /// </summary>
        SolidColorBrush brush_Black = new SolidColorBrush(Colors.Black);
        SolidColorBrush brush_White = new SolidColorBrush(Colors.White);
        /// <summary>
        /// The module selector starts collapsed and becomes visible only when `Init` or `Init1`
        /// sees a high-power group.
        /// </summary>
        public MyHeader_Block()
        {
            InitializeComponent();
            InitMenu();
            combo_Mod.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Builds the file submenu, sets up the auto-start item from saved config, then overwrites
        /// every visible label for the chosen language. Labels are set twice: first with Chinese
        /// defaults, then by the language branch.
        /// </summary>
        private void InitMenu()
        {
            this.menu_Chinese.IsChecked = true;
            this.menu_Chinese.Header = "中文";
            System.Windows.Controls.Image img_Chinese = new System.Windows.Controls.Image();
            img_Chinese.Source = this.img_Chinese;
            this.menu_Chinese.Icon = img_Chinese;

            this.menu_English.IsChecked = false;
            this.menu_English.Header = "English";
            System.Windows.Controls.Image img_English = new System.Windows.Controls.Image();
            img_English.Source = this.img_English;
            this.menu_English.Icon = img_English;

            // The language submenu is local; only its two child items are fields, so only they can
            // be reached later.
            MenuItem menu_Language = new MenuItem();
            menu_Language.Header = "语言";
            menu_Language.Items.Add(menu_Chinese);
            menu_Language.Items.Add(menu_English);

            this.menu_Setting.Header = "设置";
            this.menu_Setting.Click += Menu_Setting_Click;

            this.menu_Restore.Header = "恢复出厂设置";
            this.menu_ResetID.Header = "重置所有模块ID";
            this.menu_SD_Card.Header = "SD-Card Reader";
            this.menu_Clear_SD.Header = "清空SD卡数据";
            this.menu_Disconnect.Header = "断开连接";
            this.menu_Help.Header = "Abbreviation";
            this.menu_Help.Click += Menu_Help_Click;

            MenuItem menu_Log_Folder = new MenuItem();
            menu_Log_Folder.Header = "日志文件夹";
            menu_Log_Folder.Click += menu_Log_Folder_Click;

            // Items are added to the first entry of `myMenu2.menu1`; the cast throws if that entry
            // is not a `MenuItem`. The add order sets the display order.
            MenuItem item_files = (MenuItem)myMenu2.menu1.Items[0];
            item_files.Items.Add(menu_Laser_Manage);
            item_files.Items.Add(menu_Setting);
            item_files.Items.Add(menu_ResetID);
            item_files.Items.Add(menu_Restore);
            item_files.Items.Add(menu_Log_Folder);
            item_files.Items.Add(menu_SD_Card);
            item_files.Items.Add(menu_Clear_SD);
            item_files.Items.Add(menu_Log_Temp);
            item_files.Items.Add(menu_One_Click_Detection);
            item_files.Items.Add(menu_WaveSetting);
            item_files.Items.Add(menu_Language);
            item_files.Items.Add(menu_Disconnect);

            menu_Autoboot.Click += Menu_Autoboot_Click;
            // Auto-start config has three states. Null counts as first run: auto-start is turned
            // on, the shortcut is created and true is saved. A stored value only sets the check
            // mark and leaves the shortcut untouched.
            bool? value = myConfig.GetAutoboot();
            if (value == null)
            {
                menu_Autoboot.IsChecked = true;
                autobootShortcut.SetMeAutoStart(true);
                myConfig.SaveAutoboot(true);
            }
            else
            {
                if (value == true)
                {
                    menu_Autoboot.IsChecked = true;
                }
                else
                {
                    menu_Autoboot.IsChecked = false;
                }
            }

            item_files.Items.Add(menu_Autoboot);
            // The abbreviation help item is added to the menu only in the English branch. The
            // module entry labels are likewise changed only for English.
            if (MainWindow.isEnglish)
            {
                this.myHeaderButton_Log.Text = "Log";
                menu_Language.Header = "Language";
                this.menu_Laser_Manage.Header = "Lasers Manage";
                this.menu_Setting.Header = "Setting";
                this.menu_Restore.Header = "Restore";
                this.menu_ResetID.Header = "Reset all ID";
                this.menu_SD_Card.Header = "SD-Card Reader";
                this.menu_Clear_SD.Header = "Clear SD-Card";
                this.menu_Disconnect.Header = "Disconnect";
                menu_Log_Folder.Header = "Log Folder";
                this.menu_Help.Header = "Abbreviation";
                menu_Autoboot.Header = "auto-start";
                this.menu_Log_Temp.Header = "Temperature log";
                this.menu_One_Click_Detection.Header = "One-click detection";
                this.menu_WaveSetting.Header = "Wave setting";
                this.myHeaderButton_Monitor.Text = "Monitor";
                this.myHeaderButton_Smart.Text = "Smart";
                this.myHeaderButton_Charts.Text = "Charts";
                this.myHeaderButton_Setting.Text = "Setting";
                this.myHeaderButton_Decryption.Text = "Decryption";
                this.myHeaderButton_Self_Test.Text = "Self-Test";
                item_files.Items.Add(menu_Help);

                cb_MB.Content = "MainCtrlBoard";
                cb_Mod1.Content = "Module_1";
                cb_Mod2.Content = "Module_2";
                cb_Mod3.Content = "Module_3";
                cb_Mod4.Content = "Module_4";
                cb_Mod5.Content = "Module_5";
                cb_Mod6.Content = "Module_6";
                cb_Mod7.Content = "Module_7";
                cb_Mod8.Content = "Module_8";
                cb_Mod9.Content = "Module_9";
                cb_Mod10.Content = "Module_10";
                cb_Mod11.Content = "Module_11";
                cb_Mod12.Content = "Module_12";

            }
            else
            {
                this.myHeaderButton_Log.Text = "日志";
                menu_Language.Header = "语言";
                this.menu_Laser_Manage.Header = "激光器管理";
                this.menu_Setting.Header = "设置";
                this.menu_Restore.Header = "恢复出厂设置";
                this.menu_ResetID.Header = "重置所有模块ID";
                this.menu_SD_Card.Header = "SD卡读取工具";
                this.menu_Disconnect.Header = "断开连接";
                menu_Log_Folder.Header = "日志文件夹";
                this.menu_Help.Header = "简写解析";
                menu_Autoboot.Header = "开机自启";
                this.menu_Clear_SD.Header = "清空SD卡数据";
                this.menu_Log_Temp.Header = "温度记录";
                this.menu_One_Click_Detection.Header = "一键检测";
                this.menu_WaveSetting.Header = "波形设置";
                this.myHeaderButton_Monitor.Text = "监控";
                this.myHeaderButton_Smart.Text = "智能";
                this.myHeaderButton_Charts.Text = "图表";
                this.myHeaderButton_Setting.Text = "设置";
                this.myHeaderButton_Decryption.Text = "解密";
                this.myHeaderButton_Self_Test.Text = "自检";
            }
        }

        /// <summary>
        /// `IsCheckable` is never set, so the item does not toggle itself on click. The state is
        /// flipped here, then applied to the shortcut and saved to config.
        /// </summary>
        private void Menu_Autoboot_Click(object sender, RoutedEventArgs e)
        {
            menu_Autoboot.IsChecked = !menu_Autoboot.IsChecked;
            autobootShortcut.SetMeAutoStart(menu_Autoboot.IsChecked);
            myConfig.SaveAutoboot(menu_Autoboot.IsChecked);
        }

        /// <summary>
        /// Each click opens a new non-modal tip window; earlier ones stay open.
        /// </summary>
        private void Menu_Help_Click(object sender, RoutedEventArgs e)
        {
            win_Tip = new Window_Tip();
            win_Tip.Show();
        }

        /// <summary>
        /// Binds a laser and resets `modSwitch`. For high power it clears `combo_Mod`'s items and
        /// sets a one-entry source with only the main control board at index 0, then selects it.
        /// Mid power only hides the selector.
        /// </summary>
        public void Init1(DradaVan fiberLaser)
        {
            this.modSwitch = null;
            FiberLaser = fiberLaser;
            if (FiberLaser.myGroup == DradaVan.GroupEnum.Mid_Power_中功率)
            {
                combo_Mod.Visibility = Visibility.Collapsed;
            }
            else if (FiberLaser.myGroup == DradaVan.GroupEnum.High_Power_高功率)
            {
                if (this.combo_Mod.Items != null)
                {
                    combo_Mod.Items.Clear();
                }
                combo_Mod.Visibility = Visibility.Visible;
                list_buf = new List<string>();
                list_buf.Add(DradaVan.ModuleEnum.MainCtrlBoard.ToString());
                combo_Mod.ItemsSource = list_buf;
                combo_Mod.SelectedIndex = 0;
                combo_Mod.SelectionChanged += combo_Mod_SelectionChanged;
                FiberLaser.CallBack_ModSwitches += FiberLaser_CallBack_ModSwitches;
            }
        }

        /// <summary>
        /// Like `Init1` but keeps the existing combo items, so indexes 1 to 12 are the
        /// `cb_Mod1`..`cb_Mod12` entries. Other groups leave the selector's visibility as it is.
        /// </summary>
        public void Init(DradaVan fiberLaser)
        {
            this.modSwitch = null;
            FiberLaser = fiberLaser;
            if (FiberLaser.myGroup == DradaVan.GroupEnum.Mid_Power_中功率)
            {
                combo_Mod.Visibility = Visibility.Collapsed;
            }
            else if (FiberLaser.myGroup == DradaVan.GroupEnum.High_Power_高功率)
            {
                combo_Mod.Visibility = Visibility.Visible;
                combo_Mod.SelectionChanged += combo_Mod_SelectionChanged;
                FiberLaser.CallBack_ModSwitches += FiberLaser_CallBack_ModSwitches;
            }
        }

        private void FiberLaser_CallBack_ModSwitches1(DradaVan.ModuleEnum mod, long value)
        {
           
        }

        /// <summary>
        /// Handles a module-switch report. Only reports for `MainCtrlBoard` are used, where `value`
        /// carries one on/off bit per module.
        /// </summary>
        private void FiberLaser_CallBack_ModSwitches(DradaVan.ModuleEnum mod, long value)
        {
            if (mod == DradaVan.ModuleEnum.MainCtrlBoard) //回传的是控制模块按钮的开关状态
            {
                // `Dispatcher.Invoke` runs the update on the control's UI thread and blocks the
                // caller until it finishes.
                this.Dispatcher.Invoke(() =>
                {
                    try
                    {
                        for (int i = 0; i < 12; i++)
                        {
                            // Bit i is module i+1, and only the low 12 bits are read. Example:
                            // value 5 (binary 101) marks Module_1 and Module_3 as on and Module_2
                            // as off.
                            long ret = (value >> i) & 0x01;
                            bool isChecked = Convert.ToBoolean(ret);
                            // Builds the enum name from the loop index, so `ModuleEnum` must
                            // define `Module_1`..`Module_12` or `Enum.Parse` throws.
                            DradaVan.ModuleEnum moduleEnum = (DradaVan.ModuleEnum)Enum.Parse(typeof(DradaVan.ModuleEnum), "Module_" + (i + 1));
                            ComboBoxItem cb_Mod = combo_Mod.FindName("cb_Mod" + (i + 1)) as ComboBoxItem;
                            //选中状态的判断逻辑：选中状态===回传true and 初始化组件已执行===true
                            if (isChecked)
                            {
                                // A module that reports on is shown only once `dic_InitMod` says
                                // its initialization has run. Until then it is treated like an off
                                // module and hidden.
                                if (this.FiberLaser.dic_InitMod[moduleEnum])//初始化已执行
                                {
                                    if (cb_Mod.Visibility != Visibility.Visible)
                                    {
                                        cb_Mod.Visibility = Visibility.Visible;
                                    }
                                }
                                else
                                {
                                    // Relies on combo index n holding `cb_Mod`n. If the module
                                    // being hidden is selected, the selection falls back to index
                                    // 0 (main control board) first, so a hidden entry never stays
                                    // selected.
                                    if (this.combo_Mod.SelectedIndex == i + 1)
                                    {
                                        this.combo_Mod.SelectedIndex = 0;
                                    }
                                    if (cb_Mod.Visibility != Visibility.Collapsed)
                                    {
                                        cb_Mod.Visibility = Visibility.Collapsed;
                                    }
                                }
                            }
                            else
                            {
                                if (this.combo_Mod.SelectedIndex == i + 1)
                                {
                                    this.combo_Mod.SelectedIndex = 0;
                                }
                                if (cb_Mod.Visibility != Visibility.Collapsed)
                                {
                                    cb_Mod.Visibility = Visibility.Collapsed;
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                });
            }
        }

        private void FiberLaser_CallBack_ModSwitches3(DradaVan.ModuleEnum mod, long value)
        {
            if (mod == DradaVan.ModuleEnum.MainCtrlBoard) //回传的是控制模块按钮的开关状态
            {
                this.Dispatcher.Invoke(() =>
                {
                    try
                    {
                        for (int i = 0; i < 12; i++)
                        {
                            long ret = (value >> i) & 0x01;
                            bool isChecked = Convert.ToBoolean(ret);
                            DradaVan.ModuleEnum moduleEnum = (DradaVan.ModuleEnum)Enum.Parse(typeof(DradaVan.ModuleEnum), "Module_" + (i + 1));
                            ComboBoxItem cb_Mod = combo_Mod.FindName("cb_Mod" + (i + 1)) as ComboBoxItem;
                            
                            if (isChecked)
                            {
                                if (cb_Mod.Visibility != Visibility.Visible)
                                {
                                    cb_Mod.Visibility = Visibility.Visible;
                                }
                            }
                            else
                            {
                                if (this.combo_Mod.SelectedIndex == i + 1)
                                {
                                    this.combo_Mod.SelectedIndex = 0;
                                }
                                if (cb_Mod.Visibility != Visibility.Collapsed)
                                {
                                    cb_Mod.Visibility = Visibility.Collapsed;
                                }
                            }
                        }
                    }
                    catch (Exception )
                    {
                    }
                });
            }
        }

        /// <summary>
        /// Maps the combo index to a module and stores it in `FiberLaser.selectedMod`. Index -1,
        /// meaning nothing selected, is ignored. Index 0 is the main control board.
        /// </summary>
        private void combo_Mod_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (this.combo_Mod.SelectedIndex >= 0)
                {
                    DradaVan.ModuleEnum mod = DradaVan.ModuleEnum.MainCtrlBoard;
                    if (this.combo_Mod.SelectedIndex > 0)
                    {
                        // Example: index 3 builds "Module_3" and parses it to
                        // `ModuleEnum.Module_3`.
                        string modStr = "Module_" + this.combo_Mod.SelectedIndex;
                        mod = (DradaVan.ModuleEnum)Enum.Parse(typeof(DradaVan.ModuleEnum), modStr);
                    }
                    // `selectedMod` is nullable; it is written when unset or when it differs from
                    // the new module.
                    if (!FiberLaser.selectedMod.HasValue)
                    {
                        FiberLaser.selectedMod = mod;

                    }
                    else
                    {
                        if (FiberLaser.selectedMod != mod)
                        {
                            FiberLaser.selectedMod = mod;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Opens a fixed folder path through the shell, which shows it in the system file browser.
        /// If that fails, for example because the folder is missing, the exception message is shown
        /// in a box.
        /// </summary>
        private void menu_Log_Folder_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                String filePath = @"C:\Teldedor\G3-Series";
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(filePath) { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void Menu_Setting_Click(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Shared click handler for the header buttons; senders that are not `MyHeaderButton` are
        /// ignored. `Update_Check` runs first, so `selectedBlock` is already updated when the page
        /// event fires. Buttons not listed get only `Block_Click`.
        /// </summary>
        private void myHeaderButton_Click(object sender, EventArgs e)
        {
            if (sender is UserCtrl.MyHeaderButton)
            {
                UserCtrl.MyHeaderButton btn = sender as UserCtrl.MyHeaderButton;
                Update_Check(btn);
                // 页签按钮另外通知各自的页面
                EventHandler handler = null;
                if (btn == myHeaderButton_Monitor) handler = Monitor_Click;
                else if (btn == myHeaderButton_Smart) handler = Smart_Click;
                else if (btn == myHeaderButton_Charts) handler = Charts_Click;
                else if (btn == myHeaderButton_Setting) handler = Setting_Click;
                else if (btn == myHeaderButton_Decryption) handler = Decryption_Click;
                else if (btn == myHeaderButton_Self_Test) handler = Self_Test_Click;
                else if (btn == myHeaderButton_Log) handler = Log_Click;
                if (handler != null)
                {
                    handler(btn, e);
                }
            }
        }

        /// <summary>
        /// Checks the clicked button and unchecks every other `MyHeaderButton` in `grid_header`,
        /// matching by `Name`, so names must be unique. It then records the name and raises
        /// `Block_Click` with null sender and args.
        /// </summary>
        private void Update_Check(UserCtrl.MyHeaderButton btn)
        {
            foreach (UIElement element in this.grid_header.Children)
            {
                if (element is UserCtrl.MyHeaderButton)
                {
                    UserCtrl.MyHeaderButton _btn = (UserCtrl.MyHeaderButton)element;
                    if (_btn.Name == btn.Name)
                    {
                        _btn.IsChecked = true;
                    }
                    else
                    {
                        _btn.IsChecked = false;
                    }
                }
            }

            selectedBlock = btn.Name;
            if (Block_Click != null)
            {
                Block_Click(null, null);
            }
        }

        private void Update_Check(UserCtrl.MyHeaderButton btn, EventHandler handler)
        {
            foreach (UIElement element in this.grid_header.Children)
            {
                if (element is UserCtrl.MyHeaderButton)
                {
                    UserCtrl.MyHeaderButton _btn = (UserCtrl.MyHeaderButton)element;
                    if (_btn.Name == btn.Name)
                    {
                        _btn.IsChecked = true;
                    }
                    else
                    {
                        _btn.IsChecked = false;
                    }
                }
            }
            if (handler != null)
            {
                handler(null, null);
            }
        }

        /// <summary>
        /// Passes the minimize button's callback on as `Min_Click`, with null sender and args.
        /// </summary>
        private void mySystemBtn_Min_Minimize_CallBack()
        {
            if (Min_Click != null)
            {
                Min_Click(null, null);
            }
        }

        /// <summary>
        /// Hover turns the combo text black and leaving turns it back to white. Both are skipped
        /// while the drop-down is open, so the color does not change during selection.
        /// </summary>
        private void combo_Mod_MouseEnter(object sender, MouseEventArgs e)
        {
            if (!combo_Mod.IsDropDownOpen)
            {
                combo_Mod.Foreground = brush_Black;
            }
        }

        private void combo_Mod_MouseLeave(object sender, MouseEventArgs e)
        {
            if (!combo_Mod.IsDropDownOpen)
            {
                combo_Mod.Foreground = brush_White;
            }
        }
    }
}
