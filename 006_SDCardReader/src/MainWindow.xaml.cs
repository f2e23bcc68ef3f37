/*
 * Connects to a laser controller over a serial port or TCP through the DradaVan class, reads its
 * SD-card logs one day at a time, splits each day's text into timestamped rows of a DataTable
 * shown in a grid, and can export that table to Excel with NPOI. A read is a chain of device
 * callbacks: Request_Read_SD_Card, then Read_SD_File for the day in time_Buff, then
 * Read_Data_Block once per block, then Send_EOT, whose reply starts the next day until time_Buff
 * passes time_End. Each request restarts a 1 s timer and each reply stops it and clears missTimes,
 * so five silent ticks count as a timeout. The callbacks share time_Buff, lastPkgNo, maxPkgNo,
 * queue_Data and recordSum, and they go back to the dispatcher to touch the table and controls.
 * Setting FiberLaser.Read_SD to false, or isClose to true, stops the chain at its next callback.
 */
using APP_Interface;
using DradaVan;
using Microsoft.Win32;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Management;
using System.Text.RegularExpressions;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
 

namespace SD_Card_Reader
{
    using DradaVan = global::DradaVan.DradaVan;

    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        #region 全局成员

        /// <summary>
        /// Chooses the language of labels and message boxes. The radio buttons set it, and
        /// RefreshLanguage and every message branch read it.
        /// </summary>
        public static bool isEnglish = false;
        /// <summary>
        /// Device connection. It stays null until Init creates it, and Connect sets it back to null
        /// when a connection attempt fails.
        /// </summary>
        DradaVan FiberLaser = null;
        /// <summary>
        /// Fires every 1000 ms and keeps firing until stopped. Each tick with no reply counts as
        /// one miss in timer_Elapsed.
        /// </summary>
        System.Timers.Timer timer = new System.Timers.Timer(1000);  //定时器,1s超时
        /// <summary>
        /// time_Start and time_End hold the selected date range. time_Buff is the day being read,
        /// and it moves forward one day after each day's log is handled.
        /// </summary>
        DateTime time_Start ;
        DateTime time_End;
        DateTime time_Buff;
        /// <summary>
        /// Rows shown in dataGrid1 and written by DataTableToExcel. The Window_Loaded variants
        /// define its columns.
        /// </summary>
        DataTable table = new DataTable();

        SaveFileDialog dlgSave = new SaveFileDialog();
        OpenFileDialog openDialog = new OpenFileDialog();

        /// <summary>
        /// Index of the last data block of the current day's file, which is the block count minus
        /// one.
        /// </summary>
        int maxPkgNo = 0;
        /// <summary>
        /// Index of the block most recently requested. The block callback compares it with maxPkgNo
        /// to decide whether to request another block.
        /// </summary>
        int lastPkgNo = 0;

        /// <summary>
        /// Counts timer ticks since the last device reply. Every callback resets it to zero.
        /// </summary>
        byte missTimes = 0;
        /// <summary>
        /// Running number written into the No column. A new read sets it back to zero, and blank
        /// separator rows do not advance it.
        /// </summary>
        int recordSum = 0;

        /// <summary>
        /// Set during shutdown so that late device callbacks return at once instead of sending more
        /// requests.
        /// </summary>
        bool isClose = false;
        /// <summary>
        /// RefreshMcuVer shows the string version when one has arrived, and falls back to the
        /// numeric mcuVer otherwise.
        /// </summary>
        string mcuVerStr = null;
        double? mcuVer = null;
        /// <summary>
        /// Collects the bytes of every block of the current day. It is decoded only once the last
        /// block has arrived.
        /// </summary>
        Queue<byte> queue_Data = new Queue<byte>();
        /// <summary>
        /// True from the Read click until the last day finishes. CloseWindow checks it to decide
        /// whether the device must be sent an EOT.
        /// </summary>
        bool isReading = false;
        /// <summary>
        /// Serial number from the last SN reply. btn_Save_Click puts it into the default file name.
        /// </summary>
        string SN = null;
        /// <summary>
        /// Path of the last saved workbook, which the folder and file buttons open.
        /// </summary>
        string fileName;

        #endregion 全局成员

        public MainWindow()
        {
            InitializeComponent();

            // GetProcessesByName also counts this process, so a result above one means another
            // copy is already running.
            string ProcName = System.Diagnostics.Process.GetCurrentProcess().ProcessName;
            //如果同名进程个数超过1个，说明已有该进程，不允许再启动
            if (System.Diagnostics.Process.GetProcessesByName(ProcName).Length > 1)
            {
                string str1 = "[ " + ProcName + " ] is running！\n\n";
                string str2 = "[ " + ProcName + " ] 正在运行中！";

                MessageBox.Show(str1 + str2, Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                // Ends the process before the window is shown.
                Environment.Exit(0);
            }

            //如果某程序正在运行，则不启动
            string forbidenProc = "Teldedor_Mid_Power";
            // Any running process with this name blocks start-up, no matter how many instances
            // there are.
            if (System.Diagnostics.Process.GetProcessesByName(forbidenProc).Length != 0)
            {
                string str1 = "[ " + forbidenProc + " ] is running！Please retry after closed it！\n\n";
                string str2 = "[ " + forbidenProc + " ] 正在运行中！请关闭后重试！";

                MessageBox.Show(str1 + str2, "Warning", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                // Ends this process at once, so the version is never appended to the title.
                System.Diagnostics.Process.GetCurrentProcess().Kill();
            }

            string ver = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
            // Appends the assembly version to the title taken from the XAML.
            Title += ver;
        }

        #region 窗口动作监听

        /// <summary>
        /// Closing is never cancelled. CloseWindow only tears the connection down before the window
        /// goes away.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            CloseWindow();
        }
        /// <summary>
        /// Tears down in order: stop the timer and set isClose so late callbacks are ignored,
        /// remove the handlers, send an EOT if a read is running, wait for the receive side to stop
        /// listening, then close the port. Nothing happens when no connection was ever made. Any
        /// exception is shown in a message box.
        /// </summary>
        private void CloseWindow()
        {
            try
            {
                timer.Stop();//关闭定时器
                if (FiberLaser != null)
                {
                    isClose = true;
                    timer.Stop();//关闭定时器
                    FiberLaser.Unbind();
                    UnInit();

                    System.Threading.Thread.Sleep(500);
                    //如果正在读取，需要单独发出关闭命令
                    if (FiberLaser.selectedMod != null)
                    {
                        // A read left open would keep the device in read mode, so the EOT is sent
                        // only while isReading is set.
                        if (isReading) FiberLaser.Send_EOT((DradaVan.ModuleEnum)FiberLaser.selectedMod);
                    }

                    //通讯关闭
                    if (FiberLaser.sp.IsOpen)
                    {
                        FiberLaser.Closing = true;
                        // The receive side reports back through Dispatcher.Invoke. Pumping with
                        // DoEvent lets those calls finish while this loop waits, where a plain
                        // spin on the UI thread would block them.
                        while (FiberLaser.Listening)
                        {
                            DoEvent();
                        }
                    }
                    else if (FiberLaser.IsTcpClient)
                    {
                        FiberLaser.Closing = true;
                        FiberLaser.Stop_Socket();
                        while (FiberLaser.Listening)
                        {
                            DoEvent();
                        }
                    }

                    // Runs for the TCP case as well as the serial case.
                    FiberLaser.sp.Close();

                    System.Threading.Thread.Sleep(1000);

                    table.Dispose();
                }
            }
            catch (Exception ex)
            {
                if (isEnglish) MessageBox.Show(ex.Message, "Exception on exit");
                else MessageBox.Show(ex.Message, "退出异常");
            }
        }

        //做事件，在阻塞程序的时候使用来达到正常显示的效果
        public void DoEvent()
        {
            // Pushes a nested dispatcher frame and queues ExitFrame at Background priority.
            // PushFrame returns only after pending work of higher priority, such as rendering and
            // input, has run.
            DispatcherFrame frame = new DispatcherFrame();

            System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background,
                new System.Windows.Threading.DispatcherOperationCallback(ExitFrame), frame);

            System.Windows.Threading.Dispatcher.PushFrame(frame);
        }

        //退出消息处理Frame
        public object ExitFrame(object f)
        {
            ((DispatcherFrame)f).Continue = false;

            return null;
        }

        //刷新语言
        private void RefreshLanguage()
        {
            // The empty catch covers calls made before every named control can be set.
            try
            {
                // Besides the text, the two branches differ in image_Connect, which is hidden in
                // English and visible in Chinese.
                if (isEnglish)
                {
                    column_Date.Header = "Date";
                    column_Time.Header = "Time";
                    column_Log.Header = "Log";

                    tb_Read.Text = "Read SD Card";
                    tb_Stop.Text = "Stop";
                    tb_Save.Text = "Save As";

                    groupBox_Connect.Header = "Connect the machine";
                    groupBox_Do.Header = "Query Log";
                    groupBox_Info.Header = "Machine Info";
                    lb_StartDate.Content = "Start Date:";
                    lb_EndDate.Content = "End Date:";

                    lb_Key_MCU.Content = "MCU Ver:";
                    lb_Key_Capacity.Content = "Capacity:";

                    lb_Connect.Text = "Connect";
                    image_Connect.Visibility = Visibility.Hidden;
                    lb_Status.Content = "Not connected!";
                    groupBox_Notes.Header = "Note:";
                    textBlock2.Text = "1. If the laser is emitting light, it needs to be turned off before reading!";
                    textBlock3.Text = "2. After reading the SD card, if the laser cannot be used normally, restart the laser.";
                }
                else
                {
                    column_Date.Header = "日期";
                    column_Time.Header = "时间";
                    column_Log.Header = "日志信息";

                    tb_Read.Text = "读  取";
                    tb_Stop.Text = "停  止";
                    tb_Save.Text = "另存为";

                    groupBox_Connect.Header = "连接机器";
                    groupBox_Do.Header = "查询日志";
                    groupBox_Info.Header = "机器信息";
                    lb_StartDate.Content = "开始日期：";
                    lb_EndDate.Content = "结束日期：";

                    lb_Key_MCU.Content = "MCU版本：";
                    lb_Key_Capacity.Content = "支持容量：";

                    lb_Connect.Text = "连           接";
                    image_Connect.Visibility = Visibility.Visible;
                    lb_Status.Content = "未连接！";
                    groupBox_Notes.Header = "注意：";
                    textBlock2.Text = "1.若激光器正在出光，需要关闭出光状态之后才能读取！";
                    textBlock3.Text = "2.读取SD卡后，如果无法正常使用激光器，重启激光器即可。";
                }
            }
            catch
            {
                //避免初始化异常
            }

        }

        #endregion 窗口动作监听

        #region 窗口初始化监听

        /// <summary>
        /// Variant that adds four untyped columns by name only. These names are the ones the header
        /// row of the exported sheet shows.
        /// </summary>
        private void Window_Loaded1(object sender, RoutedEventArgs e)
        {
            // The size at load time becomes the minimum, so the window can grow but never shrink
            // below it.
            MinHeight = Height;
            MinWidth = Width;

            //Excel文件类型默认设置为xls 
            dlgSave.Filter = "Excel files (*.xls)|*.xls";
            dlgSave.RestoreDirectory = true;
            openDialog.Filter = "JPG (*.jpg)|*.jpg|PNG (*.png)|*.png";


            // Column order matters because the grid columns and DataTableToExcel both address
            // cells by index.
            table.Columns.Add("No");
            table.Columns.Add("日期");
            table.Columns.Add("时间");
            table.Columns.Add("日志信息");

            //绑定Grid
            dataGrid1.DataContext = table;

            // Index 1 is the TCP mode, so combo_Mode_SelectionChanged shows the IP box first.
            combo_Mode.SelectedIndex = 1;
            UpdateCom(combo_Com);

            RefreshLanguage();
        }
        /// <summary>
        /// Variant in which both the date and time columns hold DateTime values. This matches
        /// UpdateTable2, which passes the same parsed DateTime to both.
        /// </summary>
        private void Window_Loaded2(object sender, RoutedEventArgs e)
        {
            MinHeight = Height;
            MinWidth = Width;

            //Excel文件类型默认设置为xls 
            dlgSave.Filter = "Excel files (*.xls)|*.xls";
            dlgSave.RestoreDirectory = true;
            openDialog.Filter = "JPG (*.jpg)|*.jpg|PNG (*.png)|*.png";


            DataColumn dataColumn1 = new DataColumn();
            // ReadOnly stops values changing after a row is added. Rows.Add still works.
            dataColumn1.ReadOnly = true;    //只读 
            dataColumn1.Caption = "NO.";
            dataColumn1.ColumnName = "No";
            dataColumn1.DataType = typeof(int);

            DataColumn dataColumn2 = new DataColumn();
            dataColumn2.ReadOnly = true;    //只读 
            dataColumn2.Caption = "Local Date";
            dataColumn2.ColumnName = "日期";
            dataColumn2.DataType = typeof(DateTime);

            DataColumn dataColumn3 = new DataColumn();
            dataColumn3.ReadOnly = true;    //只读 
            dataColumn3.Caption = "L-TM";
            dataColumn3.ColumnName = "时间";
            dataColumn3.DataType = typeof(DateTime);

            DataColumn dataColumn4 = new DataColumn();
            dataColumn4.ReadOnly = true;    //只读 
            dataColumn4.Caption = "User";
            dataColumn4.ColumnName = "日志信息";
            dataColumn4.DataType = typeof(string);

            table.Columns.Add(dataColumn1);
            table.Columns.Add(dataColumn2);
            table.Columns.Add(dataColumn3);
            table.Columns.Add(dataColumn4);

            //绑定Grid
            dataGrid1.DataContext = table;

            (dataGrid1.Columns[1] as DataGridTextColumn).Binding.StringFormat = "yyyy/MM/dd";
            (dataGrid1.Columns[2] as DataGridTextColumn).Binding.StringFormat = "HH:mm:ss";

            combo_Mode.SelectedIndex = 1;
            UpdateCom(combo_Com);

            RefreshLanguage();
        }
        /// <summary>
        /// Variant that matches UpdateTable. The date column holds text, and the time column holds
        /// DateTime values shown as HH:mm:ss.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            MinHeight = Height;
            MinWidth = Width;

            //Excel文件类型默认设置为xls 
            dlgSave.Filter = "Excel files (*.xls)|*.xls";
            dlgSave.RestoreDirectory = true;
            openDialog.Filter = "JPG (*.jpg)|*.jpg|PNG (*.png)|*.png";


            DataColumn dataColumn1 = new DataColumn();
            dataColumn1.ReadOnly = true;    //只读 
            dataColumn1.Caption = "NO.";
            dataColumn1.ColumnName = "No";
            dataColumn1.DataType = typeof(int);

            DataColumn dataColumn2 = new DataColumn();
            dataColumn2.ReadOnly = true;    //只读 
            dataColumn2.Caption = "Local Date";
            dataColumn2.ColumnName = "日期";
            // String, because UpdateTable passes a yyyy/MM/dd string on a day's first row and null
            // on the later rows.
            dataColumn2.DataType = typeof(string);

            DataColumn dataColumn3 = new DataColumn();
            dataColumn3.ReadOnly = true;    //只读 
            dataColumn3.Caption = "L-TM";
            dataColumn3.ColumnName = "时间";
            // Holds the DateTime built from the day and the matched clock time. The grid shows
            // only its time part.
            dataColumn3.DataType = typeof(DateTime);

            DataColumn dataColumn4 = new DataColumn();
            dataColumn4.ReadOnly = true;    //只读 
            dataColumn4.Caption = "User";
            dataColumn4.ColumnName = "日志信息";
            dataColumn4.DataType = typeof(string);

            table.Columns.Add(dataColumn1);
            table.Columns.Add(dataColumn2);
            table.Columns.Add(dataColumn3);
            table.Columns.Add(dataColumn4);

            //绑定Grid
            dataGrid1.DataContext = table;
            (dataGrid1.Columns[2] as DataGridTextColumn).Binding.StringFormat = "HH:mm:ss";

            // Only the first row of each day carries a date, so sorting on this column would split
            // rows from their day.
            column_Date.CanUserSort = false;

            combo_Mode.SelectedIndex = 1;
            UpdateCom(combo_Com);
            RefreshLanguage();
        }

        #endregion 窗口初始化监听

        #region 事件监听

        /// <summary>
        /// The checked radio sets the language, and all visible text is rewritten at once.
        /// </summary>
        private void radio_English_Checked(object sender, RoutedEventArgs e)
        {
            isEnglish = true;
            RefreshLanguage();
        }

        private void radio_Chinese_Checked(object sender, RoutedEventArgs e)
        {
            isEnglish = false;
            RefreshLanguage();
        }

        /// <summary>
        /// Index 0 is the serial mode and index 1 is TCP. Any other index leaves the controls as
        /// they are.
        /// </summary>
        private void combo_Mode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (combo_Mode.SelectedIndex == 0)
            {
                combo_Com.Visibility = Visibility.Visible;
                txt_IP.Visibility = Visibility.Hidden;
                combo_Com.Focus();
            }
            else if (combo_Mode.SelectedIndex == 1)
            {
                combo_Com.Visibility = Visibility.Hidden;
                txt_IP.Visibility = Visibility.Visible;
                txt_IP.Focus();
                txt_IP.SelectAll();
            }
        }

        //刷新串口列表
        private void UpdateCom(System.Windows.Controls.ComboBox combobox)
        {
            // Rebuilds the list from SerialPort.GetPortNames and keeps the old selection when a
            // port with the same name still exists. Otherwise it selects the first port, or
            // nothing when there are no ports.
            object selected = combobox.SelectedItem;//如果以前有选择，记录下来，方便重新定位

            combobox.Items.Clear();//清除原有的Items
            foreach (string port in SerialPort.GetPortNames())
            {
                combobox.Items.Insert(combobox.Items.Count, port);
            }

            //如果以前没有选择，那么下面的代码相当于将最新的Items[0]设置为默认物品
            if (selected == null) combobox.SelectedIndex = -1;
            else
            {
                //如果以前选择过，则进行匹配，看以前的选项是否还存在
                foreach (string item in combobox.Items)
                {
                    // Ports are matched by name, because the old item object is discarded by
                    // Items.Clear.
                    if (item == selected.ToString())
                    {
                        combobox.SelectedItem = item;//重新定位选项
                        // Returning here skips the first-port fallback at the end.
                        return;//返回
                    }
                }
                //如果之前选择的选项不存在了，则选择0 
                combobox.SelectedIndex = -1;
            }



            //如果以前没有选择，那么下面的代码相当于将最新的Items[0]设置为默认物品
            if (combobox.SelectedIndex == -1 && combobox.Items.Count > 0) combobox.SelectedIndex = 0;
        }

        /// <summary>
        /// Refreshing on every drop-down lets the list pick up adapters plugged in after start-up.
        /// </summary>
        private void comboBox1_DropDownOpened(object sender, EventArgs e)
        {
            UpdateCom(combo_Com);
        }

        #region 菜单栏操作

        /// <summary>
        /// Builds a window context menu with a single item that loads a background image through
        /// item_Click.
        /// </summary>
        private void InitContextMenu()
        {
            //子菜单项“加载背景图”
            MenuItem bgFileMenuItem = new MenuItem();
            bgFileMenuItem.Header = "   背景图";
            bgFileMenuItem.Click += new RoutedEventHandler(item_Click);

            ContextMenu mouseMenu = new ContextMenu();
            mouseMenu.Items.Add(bgFileMenuItem);

            this.ContextMenu = mouseMenu;
        }
        private void item_Click(object sender, RoutedEventArgs e)
        {
            // A cancelled dialog leaves the background unchanged.
            if (openDialog.ShowDialog() != true) return;

            // The chosen file path becomes the Uri of a BitmapImage, which is painted across the
            // whole window as an ImageBrush.
            System.Windows.Media.Brush image1 = new System.Windows.Media.ImageBrush(new System.Windows.Media.Imaging.BitmapImage(new Uri(openDialog.FileName)));

            this.Background = image1;//背景  
        }
        #endregion 菜单栏操作

        #region 连接或者搜寻

        private void btn_Connect_Click(object sender, RoutedEventArgs e)
        {
            Connect();
        }
        /// <summary>
        /// Checks the inputs for the chosen mode, then lets Init open the link. If the link opens,
        /// it subscribes the callbacks, queries versions and tests the connection. The subnet check
        /// can reconfigure the local IP, and that path returns without connecting, so the user must
        /// press Connect again.
        /// </summary>
        private void Connect()
        {
            //锁页
            if (combo_Mode.SelectedIndex == 0)
            {
                // The serial mode needs a selected port before anything is opened.
                if (combo_Com.SelectedIndex == -1)
                {
                    if (isEnglish)
                    {
                        MessageBox.Show("Please select a serial port!");
                    }
                    else
                    {
                        MessageBox.Show("请选择串口！");
                    }
                    return;
                }
            }
            else if (combo_Mode.SelectedIndex == 1)
            {
                //自检无网络
                if (!TCP_Helper.IsIPAddress(txt_IP.Text))
                {
                    if (isEnglish) MessageBox.Show("IP address error, please re-enter the IP address!", "Format Error", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    else MessageBox.Show("IP地址错误，请重新输入IP地址！", "格式错误", MessageBoxButton.OK, MessageBoxImage.Exclamation);

                    return;
                }

                if (!TCP_Helper.GetAnyNetwork())
                {
                    if (isEnglish) MessageBox.Show("There is no network connection and you cannot log in to the laser.\n" +
                        "1. Please confirm whether the network is connected.\n" +
                        "2. Please confirm whether the laser is powered on.", "Network Anomaly", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    else MessageBox.Show("不存在任何网络连接，无法登陆激光器。\n" +
                        "1.请确认网络是否已连接。\n" +
                        "2.请确认激光器是否已上电。", "网络异常", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return;
                }


                //自检网段
                string LocalIP = TCP_Helper.GetLocalIP();
                // Only an explicit false triggers the prompt. A null result goes on to connect as
                // if the subnet matched, and so does answering No.
                bool? sameSeg = TCP_Helper.IsSameSegment(LocalIP, txt_IP.Text);
                if (sameSeg == false)
                {
                    MessageBoxResult box_Result;
                    if (isEnglish) box_Result = MessageBox.Show("Computer IP and laser IP are not in the same network segment. \nWill computer IP be automatically set to the same network segment?", "Network Segment Inconsistency", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes);
                    else box_Result = MessageBox.Show("电脑IP与激光器IP不在同一网段。\n是否自动将电脑IP设置至同一网段？", "网段不一致", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes);

                    if (box_Result == MessageBoxResult.Yes)
                    {
                        Cursor = System.Windows.Input.Cursors.Wait;
                        // Lets the wait cursor render before the blocking call that changes the
                        // IP.
                        App.DoEvents();
                        // Returns null when no free address exists, false when setting the IP
                        // fails, and true when it succeeds.
                        bool? set = TCP_Helper.SetLocalToSameSegmentIP(txt_IP.Text);
                        Cursor = System.Windows.Input.Cursors.Arrow;

                        if (set == null)
                        {
                            if (isEnglish) MessageBox.Show("All IP in the current segment has been used, and no new IP can be obtained!", "Setup Failed", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                            else MessageBox.Show("当前网段所有IP均已被使用，无法获取新的IP！", "设置失败", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        }
                        else
                        {
                            sameSeg = set;
                            if (sameSeg == false)
                            {
                                if (isEnglish) MessageBox.Show("The network connection is abnormal!\n\n1.Please confirm whether the entered IP is incorrect.\n2.If the entered IP is correct,the current computer account may be restricted by IT. Please try to modify the computer IP manually,or contact IT service personnel.", "Abnormal network connection", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                else MessageBox.Show("网络连接异常！\n\n1.请确认IP输入是否有误！\n2.若IP无误，当前电脑账户可能受IT限制。请尝试手动修改电脑IP，或联系IT服务人员！", "网络连接异常", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                            }
                            else
                            {
                                if (isEnglish) MessageBox.Show("The computer IP and laser IP have been set to the same network segment. Please try to log in to the laser again.\n\nIf the network icon in the lower right corner of the computer is in the search state (circle), please wait for the network search to complete (no more circle), and then try to log in to the laser again.", "Setup Successful", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                else MessageBox.Show("已将电脑的IP与激光器的IP设置至同一网段，请重新尝试登录激光器。\n\n若电脑右下角网络图标处于搜索状态（转圈），请等待网络搜索完毕（不再转圈），再尝试重新登录激光器。", "设置成功", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                            }
                        }
                        // Every Yes outcome stops here, because the network may still be settling
                        // after the change.
                        return;
                    }
                }
            }
            else
            {
                // Any other mode index does nothing.
                return;
            }

            //建立连接，如果失败需要解锁页面，并return;
            combo_Mode.IsEnabled = false;
            combo_Com.IsEnabled = false;
            txt_IP.IsEnabled = false;
            btn_Connect.IsEnabled = false;

            if (isEnglish) lb_Status.Content = "Connecting...";
            else lb_Status.Content = "连接中...";

            progressBar2.IsIndeterminate = true;
            if (Init())
            {
                // Init creates a new DradaVan each time, so these handlers attach to the new
                // instance. UnInit detaches all seven.
                FiberLaser.CallBack_Request_Read_SD_Card += new DradaVan.dReceive_Bool(FiberLaser_CallBack_Request_Read_SD_Card);
                FiberLaser.CallBack_Read_SD_File += new DradaVan.dReceive_Int32(FiberLaser_CallBack_Read_SD_File);
                FiberLaser.CallBack_Read_Data_Block += new DradaVan.dReceive_Queue(FiberLaser_CallBack_Read_Data_Block);
                FiberLaser.CallBack_Send_EOT += new DradaVan.dReceive_Bool(FiberLaser_CallBack_Send_EOT);
                FiberLaser.CallBack_Firmware_Version += new DradaVan.dReceive_Double(FiberLaser_CallBack_Firmware_Version);
                FiberLaser.CallBack_MCU_VersionStr += new DradaVan.dReceive_Str(FiberLaser_CallBack_Firmware_VersionStr);
                FiberLaser.CallBack_SN += new DradaVan.dReceive_Str(FiberLaser_CallBack_SN);
                // Sends six queries, three to each module enum. The version callbacks only store
                // the replies, and RefreshMcuVer shows them once an SN reply arrives.
                for (int i = 0; i < 3; i++)
                {
                    //查询MCU版本  254：R2主控板 
                    FiberLaser.Read_FirmwareVersion(DradaVan.ModuleEnum.MainCtrlBoard);

                    //查询MCU版本  255：MCU板 
                    FiberLaser.Read_FirmwareVersion(DradaVan.ModuleEnum.ALL);
                }

                // The UI thread then sleeps one second so that Connected reflects the test reply
                // before it is read.
                FiberLaser.TestConnect();

                System.Threading.Thread.Sleep(1000);

                if (FiberLaser.Connected)
                {
                    if (isEnglish) lb_Status.Content = "Connection succeeded!";
                    else lb_Status.Content = "连接成功！";

                    //隐藏步骤提示
                    grid_Tip.Width = 238;

                    // Fills the progress bar to show an idle, completed state.
                    ReadEnd();
                    groupBox_Connect.Visibility = Visibility.Hidden;
                    grid_Main.Visibility = Visibility.Visible;

                    //显示MCU序列号
                    if (FiberLaser.selectedMod != null)
                    {
                        // The SN query is repeated three times. FiberLaser_CallBack_SN ignores
                        // replies that repeat the SN already shown.
                        for (int i = 0; i < 3; i++)
                        {
                            //查询MCU序列号
                            FiberLaser.Read_SN((DradaVan.ModuleEnum)FiberLaser.selectedMod);
                        }
                    }
                }
                else
                {
                    if (isEnglish)
                    {
                        lb_Status.Content = "Connection failed!";
                        MessageBox.Show("Connection failed!");
                    }
                    else
                    {
                        lb_Status.Content = "连接失败！";
                        MessageBox.Show("连接失败！");
                    }

                    ReadError();


                    // Closing and discarding the instance makes the next Connect start fresh.
                    FiberLaser.Close();
                    FiberLaser = null;
                }
            }
            else
            {
                if (isEnglish)
                {
                    lb_Status.Content = "Connection failed!";
                    MessageBox.Show("Connection failed!");
                }
                else
                {
                    lb_Status.Content = "连接失败！";
                    MessageBox.Show("连接失败！");
                }
                ReadError();

                // Init created the instance before failing, so FiberLaser is not null here.
                FiberLaser.Close();
                FiberLaser = null;
            }


            combo_Mode.IsEnabled = true;
            combo_Com.IsEnabled = true;
            txt_IP.IsEnabled = true;
            btn_Connect.IsEnabled = true;
        }

        /// <summary>
        /// Stores the latest string version. It may run on the receive thread and is read later on
        /// the UI thread.
        /// </summary>
        private void FiberLaser_CallBack_Firmware_VersionStr(DradaVan.ModuleEnum mod, string value)
        {
            mcuVerStr = value;
        }
        private void FiberLaser_CallBack_Firmware_Version(DradaVan.ModuleEnum mod, double value)
        {
            mcuVer = value;
        }


        /// <summary>
        /// Shows the version only when it differs from the label, and at the same time shows
        /// capacity from IsBigSD: null gives "?", false gives "8K" and true gives "2M". It must run
        /// on the UI thread, which the SN callback provides.
        /// </summary>
        private void RefreshMcuVer(DradaVan.ModuleEnum mod)
        {
            object ver = mcuVer;
            // A string version wins over the numeric one. When neither has arrived, nothing is
            // shown.
            if (mcuVerStr != null) ver = mcuVerStr;
            if (ver == null) return;

            if (lb_MCU.Content.ToString() != ver.ToString())
            {
                lb_MCU.Content = ver;


                string bigSd;
                if (FiberLaser.IsBigSD(mod) == null) bigSd = "?";
                else if (FiberLaser.IsBigSD(mod) == false) bigSd = "8K";
                else bigSd = "2M";

                lb_Capacity.Content = bigSd;
            }
        }
        /// <summary>
        /// Stores the SN on the calling thread, then updates the label and version on the UI
        /// thread, but only when the SN text changed.
        /// </summary>
        private void FiberLaser_CallBack_SN(DradaVan.ModuleEnum mod, string value)
        {
            SN = value;

            this.Dispatcher.Invoke(() =>
            {
                if (lb_SN.Content.ToString() != value)
                {
                    lb_SN.Content = value;

                    RefreshMcuVer(mod);
                }
            });
        }

        /// <summary>
        /// 初始化,failed change message
        /// </summary>
        /// <param name="portName"></param>
        private void Init1(string portName)
        {
            //定时器
            timer.Elapsed += new ElapsedEventHandler(timer_Elapsed);

            //仪器打开
            if (FiberLaser != null)
            {
                FiberLaser.Close();
                FiberLaser = null;
            }
            FiberLaser = new DradaVan();
            // Only a port that opened gets the four read callbacks. The version and SN callbacks
            // are not attached on this path.
            if (FiberLaser.Open(portName))
            {
                //回调模式
                FiberLaser.CallBack_Request_Read_SD_Card += new DradaVan.dReceive_Bool(FiberLaser_CallBack_Request_Read_SD_Card);
                FiberLaser.CallBack_Read_SD_File += new DradaVan.dReceive_Int32(FiberLaser_CallBack_Read_SD_File);
                FiberLaser.CallBack_Read_Data_Block += new DradaVan.dReceive_Queue(FiberLaser_CallBack_Read_Data_Block);
                FiberLaser.CallBack_Send_EOT += new DradaVan.dReceive_Bool(FiberLaser_CallBack_Send_EOT);
            }
            else
            {

            }

        }

        /// <summary>
        /// Creates a new DradaVan and opens it through the port or the IP for the current mode,
        /// returning whether it opened. Connect calls it on each attempt, including the reconnect
        /// after a timeout.
        /// </summary>
        private bool Init()
        {
            //定时器
            timer.Elapsed -= new ElapsedEventHandler(timer_Elapsed);
            // Removing the handler first keeps exactly one subscription across repeated calls.
            // Handlers compare by target and method, so the new delegate removes the old one, and
            // removing one that is absent does nothing.
            timer.Elapsed += new ElapsedEventHandler(timer_Elapsed);

            //仪器打开
            if (FiberLaser != null)
            {
                FiberLaser.Close();
                FiberLaser = null;
            }
            // The previous instance, if any, was closed just above before being replaced.
            FiberLaser = new DradaVan();

            if (combo_Mode.SelectedIndex == 0)
            {
                // The port name is the combo box text, for example the selected COM port.
                if (FiberLaser.Open(combo_Com.Text))
                {

                    return true;
                }
                else
                {

                    return false;
                }
            }
            else if (combo_Mode.SelectedIndex == 1)
            {
                // A null result means the TCP connection succeeded. Any string returned counts as
                // failure.
                string suc = FiberLaser.ConnectToServer(txt_IP.Text);

                if (suc == null)
                {

                    return true;
                }
                else
                {

                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Detaches the timer handler and all seven device callbacks, comparing delegates by
        /// method. This keeps a closed instance from calling into the window.
        /// </summary>
        private void UnInit()
        {
            //取消定时器回顾
            if (timer != null)
                timer.Elapsed -= new ElapsedEventHandler(timer_Elapsed);

            //取消仪器回调
            if (FiberLaser != null)
            {
                FiberLaser.CallBack_Request_Read_SD_Card -= new DradaVan.dReceive_Bool(FiberLaser_CallBack_Request_Read_SD_Card);
                FiberLaser.CallBack_Read_SD_File -= new DradaVan.dReceive_Int32(FiberLaser_CallBack_Read_SD_File);
                FiberLaser.CallBack_Read_Data_Block -= new DradaVan.dReceive_Queue(FiberLaser_CallBack_Read_Data_Block);
                FiberLaser.CallBack_Send_EOT -= new DradaVan.dReceive_Bool(FiberLaser_CallBack_Send_EOT);
                FiberLaser.CallBack_Firmware_Version -= new DradaVan.dReceive_Double(FiberLaser_CallBack_Firmware_Version);
                FiberLaser.CallBack_MCU_VersionStr -= new DradaVan.dReceive_Str(FiberLaser_CallBack_Firmware_VersionStr);
                FiberLaser.CallBack_SN -= new DradaVan.dReceive_Str(FiberLaser_CallBack_SN);
            }
        }
        #endregion 连接或者搜寻

        #region 定时器超时处理=======================================================

        /// <summary>
        /// Runs on a thread-pool thread because the timer has no synchronizing object. Each tick
        /// adds one miss, and each device reply resets the count. After five ticks with no reply,
        /// about five seconds after the last request, it sends an EOT, reports a timeout and
        /// reconnects through Connect.
        /// </summary>
        private void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            missTimes++;

            if (missTimes >= 5)
            {
                // The timer is stopped before the message box, because the box blocks this thread
                // until dismissed.
                missTimes = 0;
                timer.Stop();//关闭定时器

                //点击界面的STOP按钮
                if (FiberLaser.selectedMod != null)
                {
                    FiberLaser.Send_EOT((DradaVan.ModuleEnum)FiberLaser.selectedMod);
                }

                if (isEnglish) MessageBox.Show("Read timeout!");
                else MessageBox.Show("读取超时！");

                //搜寻仪器数据失败，未收到仪器应答
                this.Dispatcher.Invoke(() =>
                {
                    if (isEnglish) lb_Status.Content = "Read timeout!";
                    else lb_Status.Content = "读取超时！";

                    ReadError();

                    missTimes = 0;

                    // Connect runs on the UI thread and replaces FiberLaser with a new instance
                    // through Init.
                    Connect();
                });
            }
        }

        #endregion 定时器超时处理

        #region FiberLaser回调

        /// <summary>
        /// Reply to the read request. True means the device is ready, so it shows the day counter
        /// and requests the file for time_Buff. False means the laser is emitting, and the chain
        /// ends with an error and no further request.
        /// </summary>
        private void FiberLaser_CallBack_Request_Read_SD_Card(DradaVan.ModuleEnum mod, bool result)
        {
            if (isClose) return;

            timer.Stop();//关闭定时器

            missTimes = 0;
            if (result == true)
            {
                // Counts days inclusively. With a range from day 1 to day 3 and time_Buff on day
                // 2, dela.Days is 1 and totalDays.Days is 2, so the label shows 2/3.
                TimeSpan totalDays = time_End - time_Start;
                TimeSpan dela = time_Buff - time_Start;
                this.Dispatcher.Invoke(() =>
                {
                    lb_Status.Content = $"{(dela.Days + 1)}/{totalDays.Days + 1}";

                    Reading();

                });
                // Every next request is guarded by Read_SD, so btn_Stop_Click clearing it ends the
                // chain at the next reply.
                if (FiberLaser.Read_SD)
                {
                    FiberLaser.Read_SD_File(mod, time_Buff);
                    timer.Start();//启动定时器
                }
            }
            else
            {
                this.Dispatcher.Invoke(() =>
                {
                    ReadError();

                    if (isEnglish) lb_Status.Content = "Laser activation!";
                    else lb_Status.Content = "正在出光！";
                });

                if (isEnglish) MessageBox.Show("The laser is being activated! The SD card can only be read after turning off the light emitting state!", "Warning");
                else MessageBox.Show("激光器正在出光，关闭出光状态之后才能读取SD卡！", "警告");
            }
        }

        /// <summary>
        /// Splits the day's text at each clock time. Text before the first time becomes its own
        /// row, only the first row carries the date string, and a blank row follows each day. Every
        /// column here is a string.
        /// </summary>
        private void UpdateTable1(DateTime dateTime, string msg)
        {
            // Matches one or two digits in three groups separated by ':', '|' or a full-width
            // colon, for example 8:05:10.
            string pattern = @"[0-9]{1,2}[:|：][0-9]{1,2}[:|：][0-9]{1,2}";
            MatchCollection mymatch = Regex.Matches(msg, @pattern);

            this.Dispatcher.Invoke(() =>
            {
                int rowCount = table.Rows.Count;
                string d = dateTime.ToString("yyyy/MM/dd");

                if (mymatch.Count == 0)//<=0,表示未匹配到正确的日志格式
                {
                    table.Rows.Add(++recordSum, d, "", msg);
                    // Four nulls make an empty separator row, and recordSum is not advanced for
                    // it.
                    table.Rows.Add(new object[4]);
                }
                else
                {
                    for (int i = 0; i < mymatch.Count; i++)
                    {
                        string date;
                        if (i == 0)
                        {
                            if (mymatch[0].Index != 0)
                            {
                                table.Rows.Add(++recordSum, d, "", msg.Substring(0, mymatch[i].Index));
                                date = null;
                            }
                            else date = d;
                        }
                        else date = null;

                        string ts = mymatch[i].ToString();

                        string str;
                        int start = mymatch[i].Index;
                        if (mymatch.Count > (i + 1))
                        {
                            int end = mymatch[i + 1].Index;
                            str = msg.Substring(start + ts.Length, (end - start - ts.Length));
                        }
                        else
                            str = msg.Substring(start + ts.Length, (msg.Length - start - ts.Length));

                        table.Rows.Add(++recordSum, date, ts, str);
                    }
                    table.Rows.Add(new object[4]);
                }
            });
        }
        /// <summary>
        /// Gives each segment a full DateTime built from the day and its matched time, and stores
        /// it in both the date and time columns. Text before the first match is not added, and a
        /// segment whose time fails to parse is skipped.
        /// </summary>
        private void UpdateTable2(DateTime dateTime, string msg)
        {
            string pattern = @"[0-9]{1,2}[:|：][0-9]{1,2}[:|：][0-9]{1,2}";
            MatchCollection mymatch = Regex.Matches(msg, @pattern);

            this.Dispatcher.Invoke(() =>
            {
                if (mymatch.Count == 0)//<=0 未匹配到正确的日志格式
                {
                    // With no match, the whole message goes into one row stamped with the day's
                    // midnight value.
                    table.Rows.Add(++recordSum, dateTime, dateTime, msg);
                }
                else
                {
                    for (int i = 0; i < mymatch.Count; i++)
                    {
                        try
                        {
                            string ts = mymatch[i].ToString();
                            string datetimeStr = dateTime.ToString("yyyy/MM/dd") + " " + ts;
                            // Convert.ToDateTime parses with the current culture. A match such as
                            // 25:61:00 throws, and the empty catch drops that segment.
                            DateTime updateTime = Convert.ToDateTime(datetimeStr);

                            string str;
                            int start = mymatch[i].Index;
                            if (mymatch.Count > (i + 1))
                            {
                                int end = mymatch[i + 1].Index;
                                str = msg.Substring(start + ts.Length, (end - start - ts.Length));
                            }
                            else
                                str = msg.Substring(start + ts.Length, (msg.Length - start - ts.Length));

                            table.Rows.Add(++recordSum, updateTime, updateTime, str);
                        }
                        catch (Exception)
                        {

                        }
                    }
                }
            });
        }
        /// <summary>
        /// Splits the day's text at each clock time into rows, with the date string on the first
        /// segment only and the parsed time as a DateTime. Text before the first match is not
        /// added. If the first segment fails to parse, no row of that day carries the date.
        /// </summary>
        private void UpdateTable(DateTime dateTime, string msg)
        {
            string pattern = @"[0-9]{1,2}[:|：][0-9]{1,2}[:|：][0-9]{1,2}";
            // Matching runs on the calling thread, and only the table changes are sent to the UI
            // thread, because the table is bound to the grid.
            MatchCollection mymatch = Regex.Matches(msg, @pattern);

            this.Dispatcher.Invoke(() =>
            {
                string d = dateTime.ToString("yyyy/MM/dd");

                if (mymatch.Count == 0)//<=0 未匹配到正确的日志格式
                {
                    // With no match, the whole message becomes one row with the day's midnight
                    // time.
                    table.Rows.Add(++recordSum, d, dateTime, msg);
                }
                else
                {
                    for (int i = 0; i < mymatch.Count; i++)
                    {
                        try
                        {
                            string date;
                            if (i == 0)
                            {
                                date = d;
                            }
                            else date = null;

                            string ts = mymatch[i].ToString();
                            string str;
                            string datetimeStr = dateTime.ToString("yyyy/MM/dd") + " " + ts;
                            DateTime updateTime = Convert.ToDateTime(datetimeStr);
                            int start = mymatch[i].Index;
                            if (mymatch.Count > (i + 1))
                            {
                                int end = mymatch[i + 1].Index;
                                // A segment runs from the end of its time to the start of the next
                                // one. For "08:00:01 A;08:05:10 B" the first is Substring(8, 3) =
                                // " A;", and the last is Substring(19, 2) = " B".
                                str = msg.Substring(start + ts.Length, (end - start - ts.Length));
                            }
                            else
                                str = msg.Substring(start + ts.Length, (msg.Length - start - ts.Length));

                            table.Rows.Add(++recordSum, date, updateTime, str);
                        }
                        catch (Exception)
                        {

                        }
                    }
                }
            });
        }
        /// <summary>
        /// Reply to the file request for time_Buff. A value of -1 means the device is still
        /// preparing, so the read request is sent again. A value of 0 means there is no log for
        /// that day. A positive value is the number of blocks. Any other value ends the chain with
        /// a data error.
        /// </summary>
        private void FiberLaser_CallBack_Read_SD_File(DradaVan.ModuleEnum mod, int result)
        {
            if (isClose) return;

            timer.Stop();//关闭定时器

            missTimes = 0;
            if (result == -1)//等待仪器读SD卡
            {
                if (FiberLaser.Read_SD)
                {
                    FiberLaser.Request_Read_SD_Card(mod);
                    timer.Start();//启动定时器
                }
            }
            else if (result == 0)//不存在
            {
                // A missing day still adds a row, so every day of the range appears in the table.
                if (isEnglish) UpdateTable(time_Buff, "The log does not exist.");
                else UpdateTable(time_Buff, "日志不存在。");

                if (time_Buff <= time_End)
                {
                    this.Dispatcher.Invoke(() =>
                    {
                        ReadEnd();
                    });
                    // Moves to the next day before sending the EOT. The EOT callback then asks for
                    // that day, or finishes once time_Buff has passed time_End. For a range from
                    // day 1 to day 3, the last EOT arrives with time_Buff on day 4 and ends the
                    // read.
                    time_Buff += new TimeSpan(1, 0, 0, 0);
                    if (FiberLaser.Read_SD)
                    {
                        FiberLaser.Send_EOT(mod);
                        timer.Start();//启动定时器
                    }
                }
                else
                {
                    this.Dispatcher.Invoke(() =>
                    {
                        if (isEnglish) lb_Status.Content = "Finished reading!";
                        else lb_Status.Content = "读取完毕！";

                        isReading = false;

                        ReadEnd();
                    });
                }
            }
            else if (result > 0)//存在,需要读取分块
            {
                // For a result of 3, blocks 0, 1 and 2 are requested and maxPkgNo is 2. The
                // progress bar maximum stays at 3 until ReadEnd fills it.
                maxPkgNo = result - 1;

                this.Dispatcher.Invoke(() =>
                {
                    progressBar2.Value = 0;
                    progressBar2.Maximum = result;

                    progressBar2.IsIndeterminate = false;
                });

                // Each day starts again from block 0, even after a failed attempt.
                lastPkgNo = 0;
                if (FiberLaser.Read_SD)
                {
                    FiberLaser.Read_Data_Block(mod, lastPkgNo);
                    timer.Start();//启动定时器
                }

            }
            else//ERR
            {
                this.Dispatcher.Invoke(() =>
                {
                    ReadError();

                    if (isEnglish) lb_Status.Content = "Data error!";
                    else lb_Status.Content = "数据出错！";
                });

                if (isEnglish) MessageBox.Show("Data error!");
                else MessageBox.Show("数据出错");
            }
        }

        /// <summary>
        /// Reading, ReadError and ReadEnd set the progress bar to busy, empty and full. They touch
        /// controls, so callbacks call them inside Dispatcher.Invoke.
        /// </summary>
        private void Reading()
        {
            progressBar2.IsIndeterminate = true;
            progressBar2.Value = 0;
        }
        private void ReadError()
        {
            progressBar2.IsIndeterminate = false;
            progressBar2.Value = 0;
        }
        private void ReadEnd()
        {
            progressBar2.IsIndeterminate = false;
            progressBar2.Value = progressBar2.Maximum;
        }

        /// <summary>
        /// Reply with one block of the current day. A null block discards the bytes collected so
        /// far and asks for the same day's file again, which restarts at block 0. Otherwise it
        /// appends the bytes, then either requests the next block or decodes the whole day and
        /// moves on.
        /// </summary>
        private void FiberLaser_CallBack_Read_Data_Block(DradaVan.ModuleEnum mod, Queue<byte> data)
        {
            if (isClose) return;

            timer.Stop();//关闭定时器

            missTimes = 0;
            if (data == null)
            {
                queue_Data = new Queue<byte>();
                if (FiberLaser.Read_SD)
                {
                    FiberLaser.Read_SD_File(mod, time_Buff);
                    timer.Start();//启动定时器
                }
            }
            else
            {
                while (data.Count > 0)
                    queue_Data.Enqueue(data.Dequeue());


                // With maxPkgNo 2, the replies to blocks 0 and 1 request blocks 1 and 2, and the
                // label shows 1/2 then 2/2. The reply to block 2 falls through to the decode.
                if (lastPkgNo >= 0 && lastPkgNo < maxPkgNo)//继续请求下一个数据包
                {
                    lastPkgNo++;

                    this.Dispatcher.Invoke(() =>
                    {
                        progressBar2.Value = lastPkgNo;

                        lb_PkgProgress.Content = $"{lastPkgNo}/{maxPkgNo}";

                    });

                    if (FiberLaser.Read_SD)
                    {
                        FiberLaser.Read_Data_Block(mod, lastPkgNo);
                        timer.Start();//启动定时器
                    }
                }
                else
                {
                    Byte[] bytes = queue_Data.ToArray();//将queue转换为byte[]
                    queue_Data = new Queue<byte>();//一天完成后，清空缓存数据
                    // Decoding only after every block is joined keeps a two-byte GB2312 character
                    // that spans a block boundary intact.
                    string str = System.Text.Encoding.GetEncoding("GB2312").GetString(bytes);//返回的数据信息采用GB2312编码格式
                    UpdateTable(time_Buff, str);




                    this.Dispatcher.Invoke(() =>
                    {
                        //进度条走到终点
                        ReadEnd();
                    });

                    // The day advances and an EOT is sent. FiberLaser_CallBack_Send_EOT then
                    // decides between the next day and finishing.
                    if (time_Buff <= time_End)
                    {
                        time_Buff += new TimeSpan(1, 0, 0, 0);
                        if (FiberLaser.Read_SD)
                        {
                            FiberLaser.Send_EOT(mod);
                            timer.Start();//启动定时器
                        }
                    }
                }
            }
        }



        /// <summary>
        /// Reply to an end-of-transfer. True with days left requests the next day, and true with
        /// none left marks the read finished. False stops the timer and sends nothing more.
        /// </summary>
        private void FiberLaser_CallBack_Send_EOT(DradaVan.ModuleEnum mod, bool result)
        {
            if (isClose) return;

            timer.Stop();//关闭定时器

            missTimes = 0;

            if (result == true)
            {
                if (time_Buff <= time_End)//取另一天的数据
                {
                    if (FiberLaser.Read_SD)
                    {
                        FiberLaser.Request_Read_SD_Card(mod);//获取下一天数据
                        timer.Start();//启动定时器
                    }
                }
                else
                {
                    this.Dispatcher.Invoke(() =>
                    {
                        if (isEnglish) lb_Status.Content = "Finished reading!";
                        else lb_Status.Content = "读取完毕！";

                        isReading = false;

                        ReadEnd();
                    });
                }

            }
        }


        #endregion FiberLaser回调

        #region 路径选择

        /// <summary>
        /// Validates the date range and refuses a second read while the timer runs, since a running
        /// timer means a request is awaiting its reply. It then resets the counters, buffer and
        /// table, and starts the chain with a read request for the selected module.
        /// </summary>
        private void btn_Read_Click(object sender, RoutedEventArgs e)
        {
            //检查日期是否正常
            if (datePicker_Start.SelectedDate == null)
            {
                if (isEnglish) MessageBox.Show("Please select a start time!");
                else MessageBox.Show("请选择开始时间！");

                return;
            }
            if (datePicker_End.SelectedDate == null)
            {
                if (isEnglish) MessageBox.Show("Please select an end time!");
                else MessageBox.Show("请选择结束时间！");
                return;
            }
            if (datePicker_End.SelectedDate < datePicker_Start.SelectedDate)
            {
                if (isEnglish) MessageBox.Show("The end time cannot be earlier than the start time!");
                else MessageBox.Show("结束时间不可早于开始时间！");
                return;
            }

            if (timer.Enabled == true)//保证只有一个搜寻事件用定时器
            {
                if (isEnglish) MessageBox.Show("Reading in progress, if you need to read again, please stop the current reading operation!");
                else MessageBox.Show("正在读取中，如需重新读取，请先停止当前读取操作！");

                return;
            }

            // With no connection, the click does nothing and shows no message.
            if (FiberLaser == null) return;

            isReading = true;

            Reading();

            recordSum = 0;
            missTimes = 0;
            queue_Data = new Queue<byte>();

            table.Rows.Clear();
            // DatePicker dates carry no time of day, so the <= comparisons and one-day steps on
            // time_Buff line up exactly.
            time_Start = (DateTime)datePicker_Start.SelectedDate;
            time_End = (DateTime)datePicker_End.SelectedDate;
            time_Buff = time_Start;


            FiberLaser.Read_SD = true;
            // With no selected module nothing is sent, but the timer below still starts, so five
            // ticks later the timeout path reconnects.
            if (FiberLaser.selectedMod != null)
            {
                FiberLaser.Request_Read_SD_Card((DradaVan.ModuleEnum)FiberLaser.selectedMod);//获取下一天数据
            }


            timer.Start();//启动定时器
        }
        /// <summary>
        /// Clearing Read_SD first makes every later callback stop without sending. The EOT then
        /// ends any transfer in progress on the device.
        /// </summary>
        private void btn_Stop_Click(object sender, RoutedEventArgs e)
        {
            //停止搜寻
            if (FiberLaser != null)
            {
                FiberLaser.Read_SD = false;//停止整个搜寻
                timer.Stop();//关闭定时器

                if (FiberLaser.selectedMod != null)
                {
                    FiberLaser.Send_EOT((DradaVan.ModuleEnum)FiberLaser.selectedMod);
                }
                System.Threading.Thread.Sleep(10);

                // A callback that passed its Read_SD check just before the flag was cleared may
                // have restarted the timer. This second Stop catches that.
                timer.Stop();//关闭定时器
            }

        }
        private void btn_Save_Click(object sender, RoutedEventArgs e)
        {
            if (table.Rows.Count == 0)
            {
                if (isEnglish) MessageBox.Show("There is no data to save!");
                else MessageBox.Show("没有可保存的数据！");
            }
            else
            {
                // The default name is SD_Card_, then the SN and an underscore when known, then the
                // start and end dates as yyyyMMdd joined by _to_.
                string date = ((DateTime)datePicker_Start.SelectedDate).ToString("yyyyMMdd") + "_to_" + ((DateTime)datePicker_End.SelectedDate).ToString("yyyyMMdd");
                if (SN != null)
                    dlgSave.FileName = "SD_Card_" + SN + "_" + date;
                else
                    dlgSave.FileName = "SD_Card_" + date;

                if (dlgSave.ShowDialog() != true) return;


                fileName = dlgSave.FileName;
                txt_Path.Text = fileName;

                try
                {
                    // Only exceptions thrown outside DataTableToExcel's own try reach this catch,
                    // such as a file that cannot be opened.
                    DataTableToExcel(fileName, table, "SD_Card_Data", true);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }

                txt_Path.Visibility = Visibility.Visible;
                btn_Folder.Visibility = Visibility.Visible;
                btn_File.Visibility = Visibility.Visible;
            }
        }


        /// <summary>
        /// 将DataTable数据导入到excel中
        /// </summary>
        /// <param name="data">要导入的数据</param>
        /// <param name="isColumnWritten">DataTable的列名是否要导入</param>
        /// <param name="sheetName">要导入的excel的sheet的名称</param>
        /// <param name="fileName">保存的地址</param>
        /// <returns>导入数据行数(包含列名那一行)</returns>
        public int DataTableToExcel(string fileName, DataTable data_Table, string sheetName, bool isColumnWritten)
        {
            // Writes the table to the first sheet of a new workbook, with an optional header row
            // of column names, and returns the number of rows written. With a header and 10 data
            // rows it returns 11. It returns -1 for an unknown extension or a failed write.
            int i, j;
            int count = 0;
            ISheet sheet = null;
            IWorkbook workbook = null;
            // FileMode.Create creates or truncates the file before the extension is checked, so an
            // unsupported name still leaves an empty file.
            using (FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.ReadWrite))
            {
                // ".xlsx" is checked first because ".xls" also occurs inside ".xlsx". IndexOf > 0
                // requires at least one character before the extension.
                if (fileName.IndexOf(".xlsx") > 0) // 2007版本
                    workbook = new XSSFWorkbook();
                else if (fileName.IndexOf(".xls") > 0) // 2003版本
                    workbook = new HSSFWorkbook();

                try
                {
                    if (workbook != null)
                    {
                        sheet = workbook.CreateSheet(sheetName);
                    }
                    else
                    {
                        return -1;
                    }

                    //写入DataTable的列名
                    if (isColumnWritten == true) //写入DataTable的列名
                    {
                        IRow row = sheet.CreateRow(0);
                        for (j = 0; j < data_Table.Columns.Count; ++j)
                        {
                            row.CreateCell(j).SetCellValue(data_Table.Columns[j].ColumnName);
                        }
                        count = 1;
                    }
                    else
                    {
                        count = 0;
                    }

                    for (i = 0; i < data_Table.Rows.Count; ++i)
                    {
                        IRow row = sheet.CreateRow(count);
                        for (j = 0; j < data_Table.Columns.Count; ++j)
                        {
                            // Every cell is written as text from ToString, so DateTime values
                            // appear in the current culture's format and null cells become empty
                            // strings.
                            string str = data_Table.Rows[i][j].ToString();
                            row.CreateCell(j).SetCellValue(str);
                        }
                        ++count;
                    }
                    workbook.Write(fs); //写入到excel
                    // The using block disposes the stream again, which FileStream allows.
                    fs.Dispose();
                    return count;
                }
                catch (Exception ex)
                {
                    // Write errors go only to the console. The caller sees just the -1.
                    Console.WriteLine("Exception: " + ex.Message);
                    return -1;
                }
            }
        }


        private void btn_Folder_Click(object sender, RoutedEventArgs e)
        {
            // fileName is set only by a save, and these buttons become visible only after one.
            FileInfo fi = new FileInfo(fileName);
            System.Diagnostics.Process.Start("explorer.exe", fi.DirectoryName);
        }
        private void btn_File_Click(object sender, RoutedEventArgs e)
        {
            //打开
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(fileName) { UseShellExecute = true });
        }

        #endregion 路径选择

        #endregion
    }
}
