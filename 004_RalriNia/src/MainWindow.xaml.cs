/*
 * Runs the login window of a laser control application: it builds the version label, branding and
 * language menu, lists the connection modes and any network modules it finds, then connects a
 * DradaVan controller by COM port, found module or typed IP. The constructor must call InitMenu
 * before Window_Loaded runs, because the language handlers that Window_Loaded calls write to
 * menu_Language. The current language lives in the static isEnglish flag and UpdateLanguage
 * applies it to the texts. FiberLaser holds the controller and is null when no link was opened or
 * the open failed. The ID reset and factory restore menus act on that controller and return early
 * while it is null.
 */
using DradaVan;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using static DradaVan.DradaVan;

namespace RalriNia
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        Thread ReadInfoThread;
        Window_Running win_Running = null;
        DradaVan.DradaVan FiberLaser = null;
        MyClass.MyConfig myConfig = new MyClass.MyConfig();
        bool mixedSignal = true;
        bool update_Unchecked_Samples = true;
        AutoResetEvent ReadInfoEvent = new AutoResetEvent(false);
        bool switchReadAll = false;
        /// <summary>
        /// Intervals are in milliseconds: 500, 2000 and 60000. timer_Fast is started when the
        /// outer-line tip window raises Start_CallBack.
        /// </summary>
        System.Timers.Timer timer_Fast = new System.Timers.Timer(500);
        System.Timers.Timer timer_Fail_Delay = new System.Timers.Timer(2000);
        System.Timers.Timer timer_Charts = new System.Timers.Timer(60000);
        MenuItem menu_Language;
        /// <summary>
        /// Flag icons for the two language menu items, converted once when the window is built.
        /// </summary>
        ImageSource img_Chinese = Algorithm.BitmapToImageSource(Properties.Resources.Chinese);
        ImageSource img_English = Algorithm.BitmapToImageSource(Properties.Resources.English);
        MenuItem menu_Chinese = new MenuItem();
        MenuItem menu_English = new MenuItem();

        /// <summary>
        /// Win32 call that returns the user's default UI language ID. Window_Loaded compares this
        /// ID with a single value.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("kernel32.dll")]
        private static extern ushort GetUserDefaultUILanguage();

        /// <summary>
        /// Picks the start language. A client user always gets Chinese, with myMenu1 hidden. Any
        /// other user gets Chinese only when the ID is exactly 2052, and English otherwise. The
        /// click handlers are called with null arguments because they use neither.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (userType != UserType.Client)
            {
                int i = GetUserDefaultUILanguage();

                if (i == 2052)
                {
                    menu_Chinese_Click(null, null);
                }
                else
                {
                    menu_English_Click(null, null);
                }
            }
            else
            {
                menu_Chinese_Click(null, null);
                myMenu1.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Builds the 语言 submenu with Chinese checked and adds it to the first item of
        /// myMenu1.menu1. That menu must already hold a MenuItem at index 0, or the indexing or the
        /// cast throws.
        /// </summary>
        void InitMenu()
        {
            menu_Chinese.IsChecked = true;
            menu_Chinese.Header = "中文";
            Image image1 = new Image();
            image1.Source = img_Chinese;
            menu_Chinese.Icon = image1;
            menu_Chinese.Click += menu_Chinese_Click;
            menu_English.IsChecked = false;
            menu_English.Header = "English";
            Image image2 = new Image();
            image2.Source = img_English;
            menu_English.Icon = image2;
            menu_English.Click += menu_English_Click;
            menu_Language = new MenuItem();
            menu_Language.Header = "语言";
            menu_Language.Items.Add(menu_Chinese);
            menu_Language.Items.Add(menu_English);
            MenuItem subItem = (MenuItem)myMenu1.menu1.Items[0];
            subItem.Items.Add(menu_Language);
        }

        /// <summary>
        /// Sets both IsChecked values explicitly so the two items act as a radio pair, then
        /// relabels the submenu before UpdateLanguage redraws the texts. The English handler
        /// mirrors this one.
        /// </summary>
        void menu_Chinese_Click(object sender, RoutedEventArgs e)
        {
            menu_Language.Header = "语言";
            menu_Chinese.IsChecked = true;
            menu_English.IsChecked = false;
            isEnglish = false;
            UpdateLanguage();
        }

        void menu_English_Click(object sender, RoutedEventArgs e)
        {
            menu_Language.Header = "Language";
            menu_Chinese.IsChecked = false;
            menu_English.IsChecked = true;
            isEnglish = true;
            UpdateLanguage();
        }

        /// <summary>
        /// Rewrites the login texts from isEnglish. isMD replaces the default title and isDemo
        /// appends its suffix last, so English, MD and demo together give "MD Laser   -
        /// Application（Demo）". It always overwrites label_Title, including any title set earlier in
        /// the constructor.
        /// </summary>
        void UpdateLanguage()
        {
            if (isEnglish)
            {
                label_COM_OK.Content = "Login";
                lb_ver.Content = "Version";
                lb_MachineType.Content = "Model";
                label_Title.Content = "Fiber Laser   -   Application";
                if (isMD)
                {
                    label_Title.Content = "MD Laser   -   Application";
                }
            }
            else
            {
                label_COM_OK.Content = "登陆";
                lb_ver.Content = "软件版本";
                lb_MachineType.Content = "机型";
                label_Title.Content = "光纤激光器   -   应用软件";
                if (isMD)
                {
                    label_Title.Content = "半导体激光器   -   应用软件";
                }
            }

            if (isDemo)
            {
                label_Title.Content += "（Demo）";
            }
        }

        bool readLanguage = false;
        bool first = true;
        bool monitor_Show = false;
        DateTime? dt_Sample = null;
        DateTime? dt_Start = null;
        bool isRecording = false;
        bool isReading = false;
        int gap = 0;
        bool connected = false;
        bool reConnecting = false;
        DateTime dt_Sample2 = DateTime.Now;
        DataSaver dataSaver = new DataSaver();

        string password = "PASSWORD_PLACEHOLDER";
        Window_OuterLine_Tip window_outerLine = new Window_OuterLine_Tip();
        Window_Exit window_Exit = new Window_Exit();
        #region Memory
        ImageSource img_COM_Enter = Algorithm.BitmapToImageSource(Properties.Resources.login_Enter);
        ImageSource img_COM_Normal = Algorithm.BitmapToImageSource(Properties.Resources.login_Normal);

        /// <summary>
        /// 启动检查：电脑时间早于程序文件的时间或上次运行的时间（MyConfig.RunTimeNormal）时提示并返回 false，
        /// 调用者随即退出。登录窗口和老化工具（App 的 -age）都先做这一检查。
        /// </summary>
        public static bool StartTimeNormal(MyClass.MyConfig myConfig)
        {
            // The program file's last write time is a lower bound for the real clock: a clock that
            // reads earlier than it must be wrong.
            DateTime lastTime = File.GetLastWriteTime(typeof(MainWindow).Assembly.Location);

            // RunTimeNormal returns a nullable bool and only an explicit false blocks startup;
            // null is let through. It is not asked once the program-file check has failed.
            if (DateTime.Now < lastTime || myConfig.RunTimeNormal() == false)
            {
                if (isEnglish)
                {
                    MessageBox.Show("Computer time is abnormal, please correct and try again!", "Forbidden!");
                }
                else
                {
                    MessageBox.Show("电脑时间异常，请修正后重试！", "禁止使用！");
                }
                return false;
            }
            return true;
        }

        public MainWindow()
        {
            // The progress bar's finish callback is wired before any login can start the bar.
            InitializeComponent();
            image_COM_OK.Source = img_COM_Normal;
            myProgressBar1.Finished_CallBack += myProgressBar_Old1_Finished_CallBack;
            string v = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
            // Build date for the version label, formatted without zero padding on month or day.
            string ver = (File.GetLastWriteTime(GetType().Assembly.Location)).ToString("yyyy/M/d");

            //判断电脑时间是否异常
            if (!StartTimeNormal(myConfig))
            {
                window_close_Exit();
            }
            // Prefills the manual IP field with the address saved after the last successful manual
            // connection.
            txt_IP.Text = myConfig.GetManuIP();
            if (logoType == LogoType.PRIVITIX)
            {
                lb_VerInfo.Content = ver + " - " + v + "（zennoren）";
            }
            else if (isDualWave)
            {
                lb_VerInfo.Content = ver + " - " + v + "（双波长）";
            }
            else
            {
                lb_VerInfo.Content = ver + " - " + v;
            }

            // This second chain runs after the first and rebuilds the label from ver and v, so its
            // suffix replaces the first one. With PRIVITIX and isDemo both set, the label ends in
            // （Demo版） only.
            if (isOptical_Damage_Test)
            {
                lb_VerInfo.Content = ver + " - " + v + "（光学破坏性测试）";
            }
            else if (DradaVan.DradaVan.isRQ_Test)
            {
                lb_VerInfo.Content = ver + " - " + v + "（创鑫激光品质部测试版，仅限内部使用。）";
            }
            else if (isDemo)
            {
                lb_VerInfo.Content = ver + " - " + v + "（Demo版）";
            }
            else if (isDebug)
            {
                lb_VerInfo.Content = ver + " - " + v + "（测试版）";
            }
            else if (isCustom)
            {
                lb_VerInfo.Content = ver + " - " + v + "（Custom）";
            }

            InitMenu();
            // Both dialogs share window_close_Cancel_CallBack for cancelling; only window_Exit
            // leads to window_close_Exit.
            window_Exit.Cancel_CallBack += window_close_Cancel_CallBack;
            window_Exit.Exit += window_close_Exit;
            window_outerLine.Cancel_CallBack += window_close_Cancel_CallBack;
            window_outerLine.Start_CallBack += window_outerLine_Start_CallBack;
            if (isDemo)
            {
                label_Title.Content = "Teldedor Fiber Laser   -   Application（Demo）";
                comboBox_Mode.Visibility = Visibility.Hidden;
                comboBox_COM.Visibility = Visibility.Hidden;
                comboBox_ZLAN.Visibility = Visibility.Hidden;
                lb_MachineType.Visibility = Visibility.Visible;
                comboBox_MachineType.Visibility = Visibility.Visible;
            }
            else
            {
                label_Title.Content = "Fiber Laser   -   Application";
                // Every logo except Teldedor gets the G3 icon and window title, including the NULL
                // logo type.
                if(logoType != LogoType.TeldeDor)
                {
                    this.Icon = Algorithm.BitmapToImageSource(Properties.Resources.G3_48_48);
                    this.Title = "G3-Series";
                }
                // Logos without a case here, such as PRIVITIX, keep the image from the window
                // markup. NoSignal removes the image and shows the lb_Logo text instead.
                switch (logoType)
                {
                    case LogoType.TeldeDor:
                        break;
                    case LogoType.Prima:
                        image1.Source = Algorithm.BitmapToImageSource(Properties.Resources.prima_logo);
                        image1.Width = 199;
                        image1.Height = 75;
                        image1.Margin = new Thickness(286, 5, 282, 0);
                        textBlock_URL.Visibility = Visibility.Hidden;
                        break;
                    case LogoType.Selbenex:
                        image1.Source = Algorithm.BitmapToImageSource(Properties.Resources.Selbenex_LOGO);
                        image1.Width = 199;
                        image1.Height = 75;
                        image1.Margin = new Thickness(275, 7, 280, 0);
                        textBlock_URL.Visibility = Visibility.Hidden;
                        break;
                    case LogoType.Tordator:
                        image1.Source = Algorithm.BitmapToImageSource(Properties.Resources.亚威_桌面图标);
                        image1.Width = 199;
                        image1.Height = 75;
                        image1.Margin = new Thickness(275, 7, 280, 0);
                        textBlock_URL.Visibility = Visibility.Hidden;
                        break;
                    case LogoType.CAPSTONE:
                        image1.Source = Algorithm.BitmapToImageSource(Properties.Resources.CAPSTONE);
                        image1.Width = 199;
                        image1.Height = 75;
                        image1.Margin = new Thickness(275, 7, 280, 0);
                        textBlock_URL.Visibility = Visibility.Hidden;
                        break;
                    case LogoType.NoSignal:
                        image1.Source = null;
                        textBlock_URL.Visibility = Visibility.Hidden;
                        lb_Logo.Visibility = Visibility.Visible;
                        break;
                }
            }
            UpdateLanguage();

            // The order of these three items matters. image_COM_MouseDown maps index 0 to COM, 1
            // to a found network module and any other index to the typed IP.
            comboBox_Mode.Items.Clear();
            Label label_COM = new Label();
            label_COM.Content = "COM";
            label_COM.ToolTip = "Automatically search for COM port to connect the laser.\n自动搜索COM口连接激光器。";
            comboBox_Mode.Items.Add(label_COM);
            Label label_ZLAN = new Label();
            label_ZLAN.Content = "IP1";
            label_ZLAN.ToolTip = "Automatically search for network module to connect the laser.\n自动搜索网络模块连接激光器。";
            comboBox_Mode.Items.Add(label_ZLAN);

            Label label_IP = new Label();
            label_IP.Content = "IP2";
            label_IP.ToolTip = "Manually enter the IP address to connect to the laser.\n手动输入IP地址连接激光器。";
            comboBox_Mode.Items.Add(label_IP);

            comboBox_Mode.SelectedIndex = 0;
            UpdateCOM();

            // Start can throw when the module's network port is taken; the window then reports
            // this and exits.
            try
            {
                net_Module.CallBack_ZLAN_ID += Net_Module_CallBack_ZLAN_ID;
                net_Module.Start();
                // Found modules come back one by one through Net_Module_CallBack_ZLAN_ID.
                net_Module.Search_Dev();
            }
            catch (Exception)
            {
                if (isEnglish)
                {
                    MessageBox.Show("Unable to start the application because the network port is occupied by another program!", "Startup Failed");
                }
                else
                {
                    MessageBox.Show("由于网络端口被另一个程序占用，因此无法启动应用程序！", "运行失败");
                }
                window_close_Exit();
            }
        }

        /// <summary>
        /// Refreshes the module list on every open: the list is emptied and Search_Dev asks again,
        /// with each reply added back through the callback.
        /// </summary>
        private void comboBox_ZLAN_DropDownOpened(object sender, EventArgs e)
        {
            comboBox_ZLAN.Items.Clear();
            net_Module.Search_Dev();
        }

        void Net_Module_CallBack_ZLAN_ID(string ID, string name)
        {
            // Dispatcher.Invoke runs the update on the window's thread, so the callback may be
            // raised from another thread. The Contains check drops repeated IDs, and the first
            // module found becomes the selection.
            this.Dispatcher.Invoke(new System.Action(() =>
            {
                if (!comboBox_ZLAN.Items.Contains(ID))
                {
                    comboBox_ZLAN.Items.Add(ID);
                    if (comboBox_ZLAN.SelectedIndex < 0)
                    {
                        comboBox_ZLAN.SelectedIndex = 0;
                    }
                }
            }));
        }


        /// <summary>
        /// Shared by discovery, the drop-down refresh and the login, where Config turns a selected
        /// module ID into an IP address.
        /// </summary>
        MyClass.Config_Net_Module net_Module = new MyClass.Config_Net_Module();

        #endregion

        /// <summary>
        /// Starts the 500 ms timer whatever isOver holds.
        /// </summary>
        private void window_outerLine_Start_CallBack(bool isOver)
        {
            timer_Fast.Start();
        }

        TCP_UserList tcpList;

        string TargetIP;
        bool isTCP_Server = false;
        AppCtrl.Win_ResetID win_ResetID;
        Win_MB_VerError win_MB_VerError = null;
        Dictionary<ModuleEnum, bool> dic_ResetID = null;
        bool isResetID = false;
        DateTime dt_ReserID;
        bool firstModSwitch = true;
        int? resetID_Num = null;
        bool isWaitRestart = false;
        bool reporting = false;
        SaveFileDialog dlgSave_Report;
        MyClass.MyReport myReport = null;
        bool log_Temp = false;

        /// <summary>
        /// Hover swaps the login image; MouseLeave restores the normal one.
        /// </summary>
        private void image_COM_MouseEnter(object sender, MouseEventArgs e)
        {
            image_COM_OK.Source = img_COM_Enter;
        }

        private void image_COM_MouseLeave(object sender, MouseEventArgs e)
        {
            image_COM_OK.Source = img_COM_Normal;
        }

        /// <summary>
        /// 登陆：服务端只需密码；Demo 不连接；否则按方式连接 COM / 搜索到的网络模块 / 手动 IP，
        /// 进度条走完后由 myProgressBar_Old1_Finished_CallBack 判断结果
        /// </summary>
        private void image_COM_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // A new controller is made on every attempt, even in server and demo modes where
            // nothing is opened. On a failed open it is closed and set back to null, which is what
            // later handlers test for.
            FiberLaser = new DradaVan.DradaVan();
            if (isTCP_Server)
            {
                // In server mode only a non-empty password is checked here; no connection is
                // opened.
                if (txt_Password.Password.Length <= 0)
                {
                    MessageBox.Show(isEnglish ? "Please enter the password!" : "请输入密码！");
                    return;
                }
            }
            else if (!isDemo)
            {
                string err = null;
                if (comboBox_Mode.SelectedIndex == 0)
                {
                    // Short-circuit evaluation keeps Open from being called when no port is
                    // selected.
                    if (comboBox_COM.SelectedItem == null || !FiberLaser.Open(comboBox_COM.SelectedItem.ToString()))
                    {
                        err = isEnglish ? "Unable to open the serial port!" : "串口打开失败！";
                    }
                }
                else if (comboBox_Mode.SelectedIndex == 1)
                {
                    string ip;
                    // Anything other than true from Config counts as "not found". On success, the
                    // out ip holds the module's address.
                    if (comboBox_ZLAN.SelectedItem == null || net_Module.Config(comboBox_ZLAN.SelectedItem.ToString(), out ip) != true)
                    {
                        err = isEnglish ? "No network module found!" : "未找到网络模块！";
                    }
                    else
                    {
                        // ConnectToServer returns an error text, and null means connected, so err
                        // stays null only on success.
                        err = FiberLaser.ConnectToServer(ip);
                    }
                }
                else
                {
                    TargetIP = txt_IP.Text.Trim();
                    err = FiberLaser.ConnectToServer(TargetIP);
                    if (err == null)
                    {
                        // Saved only after a successful connect, so a bad address never replaces
                        // the stored one.
                        myConfig.SaveManuIP(TargetIP);
                    }
                }
                if (err != null)
                {
                    MessageBox.Show(err);
                    FiberLaser.Close();
                    FiberLaser = null;
                    return;
                }
                // TestConnect is sent only once a link is open; server and demo logins go straight
                // to the progress bar.
                FiberLaser.TestConnect();
            }
            // Hides the login controls so a second attempt cannot start while this one is
            // connecting.
            COM_Control_Enable(false);
            label_Title.Content = isEnglish ? "Connecting..." : "链接中...";
            myProgressBar1.Start();
        }

        /// <summary>
        /// Shows or hides the controls of the active login style: the password in server mode, the
        /// machine type in demo, and otherwise the mode box and its inputs.
        /// </summary>
        private void COM_Control_Enable(bool isEnable)
        {
            Visibility v = isEnable ? Visibility.Visible : Visibility.Hidden;
            label_COM_OK.Visibility = v;
            image_COM_OK.Visibility = v;
            if (isTCP_Server)
            {
                lb_Password.Visibility = v;
                txt_Password.Visibility = v;
            }
            else if (isDemo)
            {
                lb_MachineType.Visibility = v;
                comboBox_MachineType.Visibility = v;
            }
            else
            {
                comboBox_Mode.Visibility = v;
                if (isEnable)
                {
                    // On enable, the selection handler, called with null arguments, decides which
                    // input matches the mode, so only that one reappears. On disable, all three
                    // inputs are hidden.
                    comboBox_Mode_SelectionChanged(null, null);
                }
                else
                {
                    comboBox_COM.Visibility = v;
                    comboBox_ZLAN.Visibility = v;
                    txt_IP.Visibility = v;
                }
            }
        }

        /// <summary>
        /// 重置模块ID：第一次收到模块开关状态时开始逐个模块写ID
        /// </summary>
        private void FiberLaser_CallBack_ModSwitches(ModuleEnum mod, long value)
        {
            // firstModSwitch is cleared at once, so later switch reports in the same session do
            // not start a second write sequence.
            if (isResetID && firstModSwitch)
            {
                firstModSwitch = false;
                // The write sequence runs on a thread-pool thread, so the callback returns right
                // away.
                ThreadPool.QueueUserWorkItem(o => ResetNextModID());
            }
        }

        private void menu_ResetID_Click(object sender, RoutedEventArgs e)
        {
            // No reset without a controller, and no new one while a reset is still in progress.
            if (FiberLaser == null || isResetID)
            {
                return;
            }
            win_ResetID = new AppCtrl.Win_ResetID();
            resetID_Num = null;
            // Reset for each session so the next switch report starts writing; resetID_Num is
            // cleared for the same reason.
            firstModSwitch = true;
            isResetID = true;
            // Handlers are attached before the read is sent, so a reply that arrives at once still
            // reaches them.
            FiberLaser.CallBack_ModSwitches += FiberLaser_CallBack_ModSwitches;
            FiberLaser.CallBack_Hardware_Version += FiberLaser_CallBack_Hardware_Version;
            win_ResetID.Show();
            FiberLaser.Read_ModSwitch();
        }

        private void menu_Restore_Click(object sender, RoutedEventArgs e)
        {
            if (FiberLaser == null)
            {
                return;
            }
            string msg = isEnglish ? "Restore the factory settings?" : "确定恢复出厂设置吗？";
            if (MessageBox.Show(msg, "", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                // High-power lasers reset only the main control board; every other group sends the
                // reset to ALL modules.
                FiberLaser.Write_Reset(FiberLaser.myGroup == GroupEnum.High_Power_高功率 ? ModuleEnum.MainCtrlBoard : ModuleEnum.ALL);
            }
        }

        /// <summary>
        /// 温度记录：勾选后每次刷新把温度等数据写入 CSV（SaveData_3000A）
        /// </summary>
        private void Menu_Log_Temp_Click(object sender, RoutedEventArgs e)
        {
            // Toggles the flag and mirrors it on the running window's menu item, so win_Running
            // must already exist.
            log_Temp = !log_Temp;
            win_Running.myHeader1.menu_Log_Temp.IsChecked = log_Temp;
        }

        private void Menu_WaveSetting_Click(object sender, RoutedEventArgs e)
        {
            // Each click opens a new, separate Window2.
            Window2 win = new Window2();
            win.Show();
        }

        /// <summary>
        /// SD卡读取程序自己连接激光器，先断开本程序的连接
        /// </summary>
        private void menu_SD_Card_Click(object sender, RoutedEventArgs e)
        {
            // The reader is expected in this program's base directory. If it is absent, the user
            // is told and nothing is disconnected.
            string exe = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SDCardReader.exe");
            if (!File.Exists(exe))
            {
                MessageBox.Show((isEnglish ? "Not found: " : "未找到：") + exe);
                return;
            }
            menu_Disconnect_Click(sender, e);
            // Starts the reader through the shell without waiting for it to exit.
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(exe) { UseShellExecute = true });
        }

        private void Menu_Clear_SD_Click(object sender, RoutedEventArgs e)
        {
            // Needs win_Running, because the SD window is opened through its monitor.
            win_Running.myMonitor1.ShowSDWindow();
        }
    }
}
