/*
 * Hosts the monitoring pages for one connected laser. The constructor sets up the header tabs and
 * wires the pages' log, alarm and login events to the status bar and the log file. Init hands the
 * same laser object to every page and pop-up window. Afterwards, Check_Version, Check_PD_Switch,
 * Check_Version_Charts and Init_PdSwitch_Register are called from outside to fit the tabs, buttons
 * and module lists to the selected module. Show_Page keeps exactly one child of grid_Pages visible
 * and records it in page_Current, which Check_Version uses to swap between the two smart pages.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using RalriNia.AppCtrl;
using RalriNia.UserCtrl;

namespace RalriNia
{
    using DradaVan = global::DradaVan.DradaVan;

    /// <summary>
    /// 登陆后的监控窗口：标题栏（菜单、页签、模块选择）、各页面板、状态栏
    /// </summary>
    public partial class Window_Running : Window
    {
        /// <summary>
        /// 上位机版本（程序文件日期 - 程序集版本）
        /// </summary>
        public static string VersionInfo = File.GetLastWriteTime(typeof(Window_Running).Assembly.Location).ToString("yyyy/M/d") + " - " + typeof(Window_Running).Assembly.GetName().Version;

        /// <summary>
        /// 本次连接开始监控的时间（Init 时设定）
        /// </summary>
        public DateTime? dt_Start = null;
        /// <summary>
        /// The pop-up windows are created with this window and reused. They are shown with Show and
        /// never recreated here.
        /// </summary>
        public Win_PDs win_PDs = new Win_PDs();
        public Win_Register win_Register = new Win_Register();

        private DradaVan FiberLaser;
        private DradaVan.UserType userType;
        private UIElement page_Current;
        private ExcelClass excel = new ExcelClass();
        private SolidColorBrush brush_Red = new SolidColorBrush(Colors.Red);
        private SolidColorBrush brush_Green = new SolidColorBrush(Colors.Green);

        /// <summary>
        /// Write-only. It sets the status text and its colour, green for connected and red for not
        /// connected.
        /// </summary>
        public bool Connected
        {
            set
            {
                lb_Connect.Content = value ? (MainWindow.isEnglish ? "Connected" : "已连接") : (MainWindow.isEnglish ? "Disconnected" : "未连接");
                lb_Connect.Foreground = value ? brush_Green : brush_Red;
            }
        }

        public Window_Running()
        {
            InitializeComponent();
            // 标题栏只用页签按钮，分块按钮属于 Window_Run_Block
            foreach (UIElement element in myHeader1.grid_header.Children)
            {
                element.Visibility = Visibility.Collapsed;
            }
            foreach (MyHeaderButton btn in new MyHeaderButton[] { myHeader1.myHeaderButton_Monitor, myHeader1.myHeaderButton_Smart, myHeader1.myHeaderButton_Charts, myHeader1.myHeaderButton_Setting, myHeader1.myHeaderButton_Decryption, myHeader1.myHeaderButton_Self_Test, myHeader1.myHeaderButton_Control })
            {
                btn.Visibility = Visibility.Visible;
            }
            myHeader1.Monitor_Click += (s, e) => Show_Page(myMonitor1);
            // Smart_Page is evaluated on each click, so the tab opens the page that fits the
            // module selected at that moment.
            myHeader1.Smart_Click += (s, e) => Show_Page(Smart_Page());
            myHeader1.Charts_Click += (s, e) => Show_Page(myCharts1);
            myHeader1.Setting_Click += (s, e) => Show_Page(mySetting1);
            myHeader1.Decryption_Click += (s, e) => Show_Page(myDecryption1);
            myHeader1.Self_Test_Click += (s, e) => Show_Page(myDetection1);
            // 控制页签：内控/外控、功率、频率、脉宽与循环出光测试
            myHeader1.Block_Click += (s, e) => { if (myHeader1.selectedBlock == myHeader1.myHeaderButton_Control.Name) Show_Page(myPowerTest1); };
            myHeader1.Min_Click += (s, e) => WindowState = WindowState.Minimized;
            // The Monitor tab starts checked, and page_Current is set to match without calling
            // Show_Page.
            myHeader1.myHeaderButton_Monitor.IsChecked = true;
            page_Current = myMonitor1;

            myMonitor1.log_CallBack += Write_Log;
            myDecryption1.log_CallBack += Write_Log;
            mySetting1.log_CallBack += Write_Log;
            myMonitor1.Alarm_CallBack += MyMonitor1_Alarm_CallBack;
            mySetting1.Jurisdiction_CallBack += MySetting1_Jurisdiction_CallBack;

            lb_Tip_Report.Content = MainWindow.isEnglish ? "Generating the report..." : "正在生成报告...";
            Connected = false;
        }

        public void Init(DradaVan fiberLaser, DradaVan.UserType userType, bool isServer)
        {
            FiberLaser = fiberLaser;
            this.userType = userType;
            lb_Ver.Content = VersionInfo;
            // An empty MainWindow.userInfo falls back to the user type name.
            lb_UserInfo.Content = MainWindow.userInfo == "" ? userType.ToString() : MainWindow.userInfo;
            // 服务端由用户列表切换客户端，没有断开连接
            myHeader1.menu_Disconnect.Visibility = isServer ? Visibility.Collapsed : Visibility.Visible;

            // Every page and pop-up gets the same laser object, so they all read and write one
            // shared connection state.
            myHeader1.Init(fiberLaser);
            myMonitor1.Init(fiberLaser);
            mySetting1.Init(fiberLaser);
            myDetection1.Init(fiberLaser);
            myPowerTest1.Init(fiberLaser);
            myDecryption1.Init(fiberLaser);
            mySmart1.Init(fiberLaser);
            mySmart_MB1.Init(fiberLaser);
            myPublicPart1.Init(fiberLaser);
            myPublicPart_DW1.Init(fiberLaser);
            myCharts1.Init(fiberLaser);
            win_PDs.Init(fiberLaser);
            win_Register.Init(fiberLaser);

            // The version labels and tab visibility are settled before dt_Start marks the start of
            // monitoring.
            Check_Version();
            dt_Start = DateTime.Now;
        }

        private void Show_Page(UIElement page)
        {
            foreach (UIElement element in grid_Pages.Children)
            {
                // If the page is not a child of grid_Pages, every child is collapsed, but
                // page_Current is still set to it.
                element.Visibility = element == page ? Visibility.Visible : Visibility.Collapsed;
            }
            page_Current = page;
        }

        /// <summary>
        /// 主控板选中时显示主控板的智能页，否则显示模块的
        /// </summary>
        private UIElement Smart_Page()
        {
            // Before Init, FiberLaser is null, so the module smart page is returned.
            return FiberLaser != null && FiberLaser.selectedMod == DradaVan.ModuleEnum.MainCtrlBoard ? mySmart_MB1 : mySmart1;
        }

        /// <summary>
        /// 每轮读取后：显示选中模块的 MCU/FPGA 版本，按用户与配置显示智能页签，按机型选择公共部分
        /// </summary>
        public void Check_Version()
        {
            // Runs through the dispatcher, so it can be called from the polling thread.
            Dispatcher.Invoke(() =>
            {
                if (FiberLaser == null)
                {
                    return;
                }
                DradaVan.ModuleEnum? mod = FiberLaser.selectedMod;
                // With no module selected, the version label keeps its previous text.
                if (mod != null)
                {
                    lb_Version.Content = "MCU " + Version_Text(mod.Value, 2) + "  FPGA " + Version_Text(mod.Value, 1);
                }
                // The smart tab needs smart enabled overall. On top of that, the user must be the
                // manufacturer or client smart access must be enabled.
                bool smart = MainWindow.isEnable_Smart && (userType == DradaVan.UserType.Manufacturer || MainWindow.isEnable_Smart_Client);
                myHeader1.myHeaderButton_Smart.Visibility = smart ? Visibility.Visible : Visibility.Collapsed;
                // The page is only switched if a smart page is already open. For example, after
                // the selection changes to MainCtrlBoard while mySmart1 is showing, mySmart_MB1
                // replaces it.
                if (page_Current == mySmart1 || page_Current == mySmart_MB1)
                {
                    if (page_Current != Smart_Page())
                    {
                        Show_Page(Smart_Page());
                    }
                }
                // The two public parts exclude each other, and IsMFMC_DW decides which one is
                // shown.
                bool dw = FiberLaser.IsMFMC_DW();
                myPublicPart_DW1.Visibility = dw ? Visibility.Visible : Visibility.Collapsed;
                myPublicPart1.Visibility = dw ? Visibility.Collapsed : Visibility.Visible;
            });
        }

        /// <summary>
        /// 版本表的文本（新格式）或数值：index 1 = FPGA, 2 = MCU
        /// </summary>
        private string Version_Text(DradaVan.ModuleEnum mod, int index)
        {
            // The text entry takes priority. The numeric entry is the fallback, and "--" is shown
            // when neither has been read.
            if (FiberLaser.dic_VersionStr[mod][index] != null)
            {
                return FiberLaser.dic_VersionStr[mod][index];
            }
            return FiberLaser.dic_Version[mod][index] == null ? "--" : FiberLaser.dic_Version[mod][index].ToString();
        }

        /// <summary>
        /// PD 和寄存器窗口只对 FPGA 模块有效
        /// </summary>
        public void Check_PD_Switch()
        {
            Dispatcher.Invoke(() =>
            {
                if (FiberLaser == null)
                {
                    return;
                }
                DradaVan.ModuleEnum? mod = FiberLaser.selectedMod;
                // MainCtrlBoard and ALL never count as FPGA modules, whatever IsFPGA would say.
                bool fpga = mod != null && mod != DradaVan.ModuleEnum.MainCtrlBoard && mod != DradaVan.ModuleEnum.ALL && FiberLaser.IsFPGA(mod);
                btn_PDs.Visibility = fpga ? Visibility.Visible : Visibility.Collapsed;
                btn_Register.Visibility = btn_PDs.Visibility;
                // Only modules up to Module_12 select a combo entry. The index is the module's
                // distance from Module_1 in the enum, so Module_1 selects index 0. The register
                // window follows the PD window's selection.
                if (fpga && mod.Value <= DradaVan.ModuleEnum.Module_12)
                {
                    win_PDs.combo_Mod.SelectedIndex = (int)mod.Value - (int)DradaVan.ModuleEnum.Module_1;
                    win_Register.combo_Mod.SelectedIndex = win_PDs.combo_Mod.SelectedIndex;
                }
            });
        }

        /// <summary>
        /// 图表页签：需要画图表（MainWindow.isDrawCharts）且已读到选中模块的 MCU 版本
        /// </summary>
        public void Check_Version_Charts(DradaVan.ModuleEnum mod)
        {
            // Callbacks for modules other than the selected one change nothing.
            if (FiberLaser == null || mod != FiberLaser.selectedMod)
            {
                return;
            }
            // The value is computed before the Invoke, and only the visibility change runs on the
            // UI thread.
            bool charts = MainWindow.isDrawCharts && FiberLaser.dic_Version[mod][2] != null;
            Dispatcher.Invoke(() =>
            {
                myHeader1.myHeaderButton_Charts.Visibility = charts ? Visibility.Visible : Visibility.Collapsed;
            });
        }

        /// <summary>
        /// 报告前：PD 和寄存器窗口的模块列表只留开启的模块
        /// </summary>
        public void Init_PdSwitch_Register()
        {
            // The switch word is read from the main control board. It must already be in
            // dic_Module, or the lookup throws.
            long? modSwitch = FiberLaser.dic_Module[DradaVan.ModuleEnum.MainCtrlBoard].Mod_Switch;
            Dispatcher.Invoke(() =>
            {
                for (int i = 0; i < 12; i++)
                {
                    // Bit i of the switch word controls combo item i. For example, a value of 5
                    // (binary 101) shows items 0 and 2 and hides the rest. A null switch word
                    // shows all twelve items.
                    Visibility v = modSwitch == null || ((modSwitch.Value >> i) & 1) == 1 ? Visibility.Visible : Visibility.Collapsed;
                    ((ComboBoxItem)win_PDs.combo_Mod.Items[i]).Visibility = v;
                    ((ComboBoxItem)win_Register.combo_Mod.Items[i]).Visibility = v;
                }
            });
        }

        /// <summary>
        /// 面板的日志写入主机 SN 的日志表
        /// </summary>
        private void Write_Log(DradaVan.ModuleEnum mod, ExcelClass.logType type, string key, string value)
        {
            if (FiberLaser == null)
            {
                return;
            }
            // The log goes under the SN of the main module: MainCtrlBoard in the high-power group
            // and ALL otherwise, the same choice Window_Check_KB makes. The module the entry is
            // about is passed as a separate argument.
            DradaVan.ModuleEnum main = FiberLaser.myGroup == DradaVan.GroupEnum.High_Power_高功率 ? DradaVan.ModuleEnum.MainCtrlBoard : DradaVan.ModuleEnum.ALL;
            excel.Update_Log(FiberLaser.dic_Module[main].SN, mod.ToString(), type, key, value);
        }

        private void MyMonitor1_Alarm_CallBack(bool? isAlarm)
        {
            Dispatcher.Invoke(() =>
            {
                // Only true counts as an alarm. Both false and null show "Normal" in green.
                lb_Alarm.Content = isAlarm == true ? (MainWindow.isEnglish ? "Alarm" : "报警") : (MainWindow.isEnglish ? "Normal" : "正常");
                lb_Alarm.Foreground = isAlarm == true ? brush_Red : brush_Green;
            });
        }

        /// <summary>
        /// 设置页登陆后：记录用户（日志用）并显示在状态栏，附剩余天数
        /// </summary>
        private void MySetting1_Jurisdiction_CallBack(bool enable_First, bool enable_Second, string userInfo, int remainDays)
        {
            MainWindow.userInfo = userInfo;
            // A non-negative remainDays is appended, for example "（30天）" in Chinese. A negative
            // value appends nothing. An empty userInfo shows MainWindow.userType instead.
            lb_UserInfo.Content = userInfo == "" ? MainWindow.userType.ToString() : userInfo + (remainDays >= 0 ? "（" + remainDays + (MainWindow.isEnglish ? " days）" : "天）") : "");
        }

        private void Header_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // DragMove throws if the left button is no longer pressed. The empty catch drops
                // that error.
                DragMove();
            }
            catch
            {
            }
        }

        private void btn_PDs_Click(object sender, RoutedEventArgs e)
        {
            win_PDs.Show();
        }

        private void btn_Register_Click(object sender, RoutedEventArgs e)
        {
            win_Register.Show();
        }
    }
}
