/*
 * Manages a batch of networked devices for an ageing run. A discovery module reports devices, and
 * each accepted one becomes a MyLaserItem row in listView_Laser. The window passes display
 * toggles, an ageing scheme and group commands to every row. Discovery replies arrive through a
 * callback that runs on the UI thread, is deduplicated by device ID and configures the device
 * through the module before a row is created. The ageing scheme is held in list_Age and pushed to
 * all existing rows when the settings window returns it, and to each later row when it is
 * discovered. Closing the window stops every row and the module, drains pending dispatcher work
 * and then ends the process.
 */
using RalriNia.MyClass;
using RalriNia.UserCtrl;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace RalriNia.MultiAge
{
    /// <summary>
    /// Window_AgeManage.xaml 的交互逻辑
    /// </summary>
    public partial class Window_AgeManage : Window
    {
        /// <summary>
        /// Discovery and configuration module shared by the whole window. It is started in the
        /// constructor, searched on demand, asked to rename devices and stopped on close.
        /// </summary>
        private Config_Net_Module net_Module = new Config_Net_Module();
        /// <summary>
        /// 设备列表
        /// </summary>
        private List<string> list_DevID = new List<string>();
        /// <summary>
        /// 设置窗口
        /// </summary>
        private Window_AgeSetting win_Setting;

        /// <summary>
        /// 老化设置
        /// </summary>
        private List<AgeClass> list_Age = null;

        /// <summary>
        /// 构造函数
        /// </summary>
        public Window_AgeManage()
        {
            // InitializeComponent must run first so the checkboxes and list view exist before any
            // discovery callback reads them.
            InitializeComponent();
            // The handler is attached before Start and Search_Dev so that no reply to the first
            // search can arrive without a listener.
            net_Module.CallBack_ZLAN_ID += new Config_Net_Module.dZLAN_Module(Net_Module_CallBack_ZLAN_ID);
            net_Module.Start();
            net_Module.Search_Dev();
        }

        /// <summary>
        /// Searching again is harmless for devices already listed, because the callback drops any
        /// ID that is already in list_DevID.
        /// </summary>
        private void btn_Search_Click(object sender, RoutedEventArgs e)
        {
            net_Module.Search_Dev();
        }

        /// <summary>
        /// 查找到设备后回调的方法
        /// </summary>
        /// <param name="devID"></param>
        /// <param name="name"></param>
        private void Net_Module_CallBack_ZLAN_ID(string devID, string name)
        {
            // Invoke runs the body synchronously on the UI thread, so list_DevID and the ListView
            // are only touched there. The calling thread waits until the row has been added.
            Dispatcher.Invoke(() =>
            {
                // Duplicate replies for a known device end here, which keeps one row per device
                // ID.
                if (!list_DevID.Contains(devID))
                {
                    string list_IP;

                    // Config returns null when the device could not be set up. In that case the ID
                    // is not recorded, so a later reply from the same device gets another attempt.
                    // Any non-null result, true or false, goes on to add the row.
                    bool? iStatu = net_Module.Config(devID, out list_IP);
                    if (iStatu == null)
                    {
                        return;
                    }
                    else
                    {
                        //添加设备
                        list_DevID.Add(devID);
                        // The new row copies the current state of each display checkbox. A
                        // checkbox whose IsChecked is null leaves the row's own default for that
                        // field.
                        MyLaserItem item = new MyLaserItem();
                        //刷新信号显示
                        if (ckb_ID.IsChecked != null)
                        {
                            item.Show_ID = ckb_ID.IsChecked.Value;
                        }
                        if (ckb_Name.IsChecked != null)
                        {
                            item.Show_Name = ckb_Name.IsChecked.Value;
                        }
                        if (ckb_Signal.IsChecked != null)
                        {
                            item.Show_CtrlSignal = ckb_Signal.IsChecked.Value;
                        }
                        if (ckb_TotalTime.IsChecked != null)
                        {
                            item.Show_TotalTime = ckb_TotalTime.IsChecked.Value;
                        }
                        if (ckb_RemainTime.IsChecked != null)
                        {
                            item.Show_RemainTime = ckb_RemainTime.IsChecked.Value;
                        }
                        if (ckb_Progress.IsChecked != null)
                        {
                            item.Show_Progress = ckb_Progress.IsChecked.Value;
                        }
                        if (ckb_SN.IsChecked != null)
                        {
                            item.Show_SN = ckb_SN.IsChecked.Value;
                        }
                        // The rename handler is subscribed before Init, so a rename raised from
                        // the row is routed to the module.
                        item.CallBack_ChangeName += new MyLaserItem.dZLAN_Module(
                            Item_CallBack_ChangeName);
                        // Init receives the ID, the reported name and the IP list filled in by
                        // Config, after all display flags are set.
                        item.Init(devID, name, list_IP);
                        // Rows are added only here and always as MyLaserItem, which the casts in
                        // the loops below rely on.
                        listView_Laser.Items.Add(item);
                        //导入老化方案
                        if (list_Age != null && list_Age.Count > 0)
                        {
                            // A device found after a scheme was imported receives it straight
                            // away. A null or empty scheme is not sent.
                            item.Load_Age_Config(list_Age);
                        }
                    }
                }
            }
            );
        }

        /// <summary>
        /// 修改名称
        /// </summary>
        /// <param name="ID"></param>
        /// <param name="name"></param>
        private void Item_CallBack_ChangeName(string ID, string name)
        {
            // Forwards a rename made in a row to the module, keyed by that row's device ID.
            if (net_Module != null)
            {
                net_Module.ChangeName(ID, name);
            }
        }

        /// <summary>
        /// Closing the window ends the whole process through Exit, not just this window.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            Exit();
        }

        /// <summary>
        /// Stop runs first so that rows and the module shut down before the process ends. The exit
        /// code passed on is the current Environment.ExitCode.
        /// </summary>
        private void Exit()
        {
            Stop();
            try
            {
                Environment.Exit(Environment.ExitCode);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                // This finally block is reached only if the first Environment.Exit call throws; it
                // shows the message first, then pauses 100 ms and calls exit again.
                Thread.Sleep(100);
                Environment.Exit(Environment.ExitCode);
            }
        }

        /// <summary>
        /// Each stage has its own try block, so a failure in one stage does not prevent the next.
        /// An exception from one row's Exit skips the remaining rows, but the module is still
        /// stopped.
        /// </summary>
        private void Stop()
        {
            try
            {
                for (int i = 0; i < listView_Laser.Items.Count; i++)
                {
                    MyLaserItem item = listView_Laser.Items[i] as MyLaserItem;
                    item.Exit();
                }
            }
            catch (Exception)
            {
            }
            try
            {
                net_Module.Stop();
            }
            catch
            {
            }
            try
            {
                // Flushes queued dispatcher work, such as pending Invoke calls from discovery,
                // before the process exits.
                DoEvent();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs a nested dispatcher loop that keeps processing queued work until the
        /// Background-priority ExitFrame call is reached.
        /// </summary>
        public void DoEvent()
        {
            DispatcherFrame f = new DispatcherFrame();
            // ExitFrame is queued at Background priority, so it runs after higher-priority pending
            // work. It then clears Continue, which makes PushFrame return.
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new DispatcherOperationCallback(ExitFrame), f);
            Dispatcher.PushFrame(f);
        }

        /// <summary>
        /// Callback for DoEvent. Setting Continue to false ends the nested frame pushed there, and
        /// the return value is not used.
        /// </summary>
        public object ExitFrame(object f)
        {
            ((DispatcherFrame)f).Continue = false;
            return null;
        }

        /// <summary>
        /// 仅下载到允许修改的设备
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Setting_Click2(object sender, RoutedEventArgs e)
        {
            // A scheme counts as imported only when list_Age is non-null and has at least one
            // entry.
            if (list_Age != null && list_Age.Count > 0)
            {
                // The default result is Cancel, so dismissing the box with Escape returns Cancel
                // and leaves the current state unchanged.
                MessageBoxResult result = MessageBox.Show("已存在老化设置，是否用新的设置覆盖现有设置？\n" +
                    "是：所有设备终止原有设置，并导入新的设置。\n" +
                    "否：仅导入新的设置到未开始老化的设备。\n" +
                    "取消：取消本次操作，维持原状。", "已设置", MessageBoxButton.YesNoCancel, MessageBoxImage.Question, MessageBoxResult.Cancel);
                if (result == MessageBoxResult.Yes)
                {
                }
                else if (result == MessageBoxResult.No)
                {
                }
            }
            else
            {
                // Each click creates a fresh settings window and subscription. ShowDialog blocks
                // until the window closes, and the scheme arrives through
                // Win_Setting_CallBack_ListAge.
                win_Setting = new Window_AgeSetting();
                win_Setting.CallBack_ListAge += new Window_AgeSetting.dListAge(Win_Setting_CallBack_ListAge);
                win_Setting.ShowDialog();
            }
        }

        /// <summary>
        /// 下载到全部设备，如果没导入设置，才允许修改设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Setting_Click(object sender, RoutedEventArgs e)
        {
            // Once a non-empty scheme has been imported, this handler refuses to open the settings
            // window again for the life of this window.
            if (list_Age != null && list_Age.Count > 0)
            {
                MessageBox.Show("已导入过老化设置，禁止修改！");
                return;
            }
            else
            {

                // The settings window is modal, so list_Age can only change through its callback
                // while this handler is waiting.
                win_Setting = new Window_AgeSetting();
                win_Setting.CallBack_ListAge += new Window_AgeSetting.dListAge(Win_Setting_CallBack_ListAge);
                win_Setting.ShowDialog();
            }
        }

        /// <summary>
        /// 下载到全部设备，如果没导入设置，才允许修改设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Setting_Click3(object sender, RoutedEventArgs e)
        {
            // Uses the same imported-scheme check and three-way prompt as btn_Setting_Click2.
            if (list_Age != null && list_Age.Count > 0)
            {
                MessageBoxResult result = MessageBox.Show("已存在老化设置，是否用新的设置覆盖现有设置？\n" +
                    "是：所有设备终止原有设置，并导入新的设置。\n" +
                    "否：仅导入新的设置到未开始老化的设备。\n" +
                    "取消：取消本次操作，维持原状。", "已设置", MessageBoxButton.YesNoCancel, MessageBoxImage.Question, MessageBoxResult.Cancel);
                if (result == MessageBoxResult.Yes)
                {
                }
                else if (result == MessageBoxResult.No)
                {
                }
            }
            else
            {
                win_Setting = new Window_AgeSetting();
                win_Setting.CallBack_ListAge += new Window_AgeSetting.dListAge(Win_Setting_CallBack_ListAge);
                win_Setting.ShowDialog();
            }
        }

        /// <summary>
        /// Stores the list reference itself, not a copy, and sends it to every row present now.
        /// Rows discovered later get it in Net_Module_CallBack_ZLAN_ID.
        /// </summary>
        private void Win_Setting_CallBack_ListAge(List<AgeClass> list)
        {
            //导入老化设置
            list_Age = list;
            //发给所有设备
            for (int i = 0; i < listView_Laser.Items.Count; i++)
            {
                MyLaserItem item = listView_Laser.Items[i] as MyLaserItem;
                // Each row receives the same list object, so all rows share one scheme instance.
                item.Load_Age_Config(list_Age);
            }
        }

        #region 信息显示控制

        /// <summary>
        /// Each checked handler widens its column and sets the matching flag on every row. Its
        /// unchecked twin sets the width to 0 to hide the column and clears the flag. For example,
        /// checking ID gives column_ID a width of 100 and sets Show_ID to true on each row.
        /// </summary>
        private void ckb_ID_Checked(object sender, RoutedEventArgs e)
        {
            column_ID.Width = new GridLength(100);
            //刷新所有设备的信息显示
            for (int i = 0; i < listView_Laser.Items.Count; i++)
            {
                MyLaserItem item = listView_Laser.Items[i] as MyLaserItem;
                item.Show_ID = true;
            }
        }

        private void ckb_ID_Unchecked(object sender, RoutedEventArgs e)
        {
            column_ID.Width = new GridLength(0);
            //刷新所有设备的信息显示
            for (int i = 0; i < listView_Laser.Items.Count; i++)
            {
                MyLaserItem item = listView_Laser.Items[i] as MyLaserItem;
                item.Show_ID = false;
            }
        }

        private void ckb_Name_Checked(object sender, RoutedEventArgs e)
        {
            column_Name.Width = new GridLength(100);
            //刷新所有设备的信息显示
            for (int i = 0; i < listView_Laser.Items.Count; i++)
            {
                MyLaserItem item = listView_Laser.Items[i] as MyLaserItem;
                item.Show_Name = true;
            }
        }

        private void ckb_Name_Unchecked(object sender, RoutedEventArgs e)
        {
            column_Name.Width = new GridLength(0);
            //刷新所有设备的信息显示
            for (int i = 0; i < listView_Laser.Items.Count; i++)
            {
                MyLaserItem item = listView_Laser.Items[i] as MyLaserItem;
                item.Show_Name = false;
            }
        }

        /// <summary>
        /// The control signal toggle spans column_Power, column_Freq and column_PW, so checking it
        /// sets widths of 70, 80 and 70, which is 220 in total.
        /// </summary>
        private void ckb_Signal_Checked(object sender, RoutedEventArgs e)
        {
            column_Power.Width = new GridLength(70);
            column_Freq.Width = new GridLength(80);
            column_PW.Width = new GridLength(70);
            //刷新所有设备的信息显示
            for (int i = 0; i < listView_Laser.Items.Count; i++)
            {
                MyLaserItem item = listView_Laser.Items[i] as MyLaserItem;
                item.Show_CtrlSignal = true;
            }
        }

        private void ckb_Signal_Unchecked(object sender, RoutedEventArgs e)
        {
            // All three signal columns collapse together, so they are never shown partly.
            column_Power.Width = new GridLength(0);
            column_Freq.Width = new GridLength(0);
            column_PW.Width = new GridLength(0);
            //刷新所有设备的信息显示
            for (int i = 0; i < listView_Laser.Items.Count; i++)
            {
                MyLaserItem item = listView_Laser.Items[i] as MyLaserItem;
                item.Show_CtrlSignal = false;
            }
        }

        private void ckb_TotalTime_Checked(object sender, RoutedEventArgs e)
        {
            // Total time and remaining time each get 145, the widest of all the toggled columns.
            column_TotalTime.Width = new GridLength(145);
            //刷新所有设备的信息显示
            for (int i = 0; i < listView_Laser.Items.Count; i++)
            {
                MyLaserItem item = listView_Laser.Items[i] as MyLaserItem;
                item.Show_TotalTime = true;
            }
        }

        private void ckb_TotalTime_Unchecked(object sender, RoutedEventArgs e)
        {
            column_TotalTime.Width = new GridLength(0);
            //刷新所有设备的信息显示
            for (int i = 0; i < listView_Laser.Items.Count; i++)
            {
                MyLaserItem item = listView_Laser.Items[i] as MyLaserItem;
                item.Show_TotalTime = false;
            }
        }

        private void ckb_RemainTime_Checked(object sender, RoutedEventArgs e)
        {
            column_RemainderTime.Width = new GridLength(145);
            //刷新所有设备的信息显示
            for (int i = 0; i < listView_Laser.Items.Count; i++)
            {
                MyLaserItem item = listView_Laser.Items[i] as MyLaserItem;
                item.Show_RemainTime = true;
            }
        }

        private void ckb_RemainTime_Unchecked(object sender, RoutedEventArgs e)
        {
            column_RemainderTime.Width = new GridLength(0);
            //刷新所有设备的信息显示
            for (int i = 0; i < listView_Laser.Items.Count; i++)
            {
                MyLaserItem item = listView_Laser.Items[i] as MyLaserItem;
                item.Show_RemainTime = false;
            }
        }

        private void ckb_Progress_Checked(object sender, RoutedEventArgs e)
        {
            column_Progress.Width = new GridLength(65);
            //刷新所有设备的信息显示
            for (int i = 0; i < listView_Laser.Items.Count; i++)
            {
                MyLaserItem item = listView_Laser.Items[i] as MyLaserItem;
                item.Show_Progress = true;
            }
        }

        private void ckb_Progress_Unchecked(object sender, RoutedEventArgs e)
        {
            column_Progress.Width = new GridLength(0);
            //刷新所有设备的信息显示
            for (int i = 0; i < listView_Laser.Items.Count; i++)
            {
                MyLaserItem item = listView_Laser.Items[i] as MyLaserItem;
                item.Show_Progress = false;
            }
        }

        private void ckb_SN_Checked(object sender, RoutedEventArgs e)
        {
            // The SN column gets 120 when shown, and 0 hides it again.
            column_SN.Width = new GridLength(120);
            //刷新所有设备的信息显示
            for (int i = 0; i < listView_Laser.Items.Count; i++)
            {
                MyLaserItem item = listView_Laser.Items[i] as MyLaserItem;
                item.Show_SN = true;
            }
        }

        private void ckb_SN_Unchecked(object sender, RoutedEventArgs e)
        {
            column_SN.Width = new GridLength(0);
            //刷新所有设备的信息显示
            for (int i = 0; i < listView_Laser.Items.Count; i++)
            {
                MyLaserItem item = listView_Laser.Items[i] as MyLaserItem;
                item.Show_SN = false;
            }
        }
        #endregion

        #region 发送全局指令
        /// <summary>
        /// 全部设备进入内控
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_All_InnerCtrl_Click(object sender, RoutedEventArgs e)
        {
            // This command goes to every row with no check on list_Age, unlike the other group
            // commands.
            for (int i = 0; i < listView_Laser.Items.Count; i++)
            {
                MyLaserItem item = listView_Laser.Items[i] as MyLaserItem;
                item.InnerCtrl();
            }
        }

        /// <summary>
        /// 全部设备开始或继续
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_All_Continue_Click(object sender, RoutedEventArgs e)
        {
            // Only null is tested here, so an imported list with zero entries passes, unlike the
            // Count > 0 test the setting buttons use.
            if (list_Age == null)
            {
                MessageBox.Show("未导入设置！");
            }
            else
            {
                //所有开始或继续
                for (int i = 0; i < listView_Laser.Items.Count; i++)
                {
                    MyLaserItem item = listView_Laser.Items[i] as MyLaserItem;
                    item.Continue();
                }
            }
        }

        /// <summary>
        /// 全部设备进入暂停
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_All_Suspend_Click(object sender, RoutedEventArgs e)
        {
            // Uses the same null guard as Continue, and rows receive Suspend in list order.
            if (list_Age == null)
            {
                MessageBox.Show("未导入设置！");
            }
            else
            {
                //所有暂停
                for (int i = 0; i < listView_Laser.Items.Count; i++)
                {
                    MyLaserItem item = listView_Laser.Items[i] as MyLaserItem;
                    item.Suspend();
                }
            }
        }

        /// <summary>
        /// 全部设备进入终止
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_All_Abort_Click(object sender, RoutedEventArgs e)
        {
            // Uses the same guard, and Abort is sent to every row in list order.
            if (list_Age == null)
            {
                MessageBox.Show("未导入设置！");
            }
            else
            {
                //所有终止
                for (int i = 0; i < listView_Laser.Items.Count; i++)
                {
                    MyLaserItem item = listView_Laser.Items[i] as MyLaserItem;
                    item.Abort();
                }
            }
        }
        #endregion
    }
}
