/*
 * Shows one row per network module found on the network and lets the operator drive each one by
 * hand. The constructor subscribes to the discovery callback, opens the module socket and sends a
 * first search. Each discovery reply is handled on the UI thread: a new ID is configured to get
 * its IP, and only then is a MyLaserItem row added. Closing the window closes every row, stops the
 * module socket and ends the process.
 */
using RalriNia.MyClass;
using RalriNia.UserCtrl;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;

namespace RalriNia.MultiAge
{
    /// <summary>
    /// Window_AgeManage_Manu.xaml 的交互逻辑
    /// 手动老化：与自动老化一样搜索网络模块、每台设备一行，不导入老化方案，
    /// 由操作员在每行里切换控制模式、红光，双击修改功率、频率、占空比
    /// </summary>
    public partial class Window_AgeManage_Manu : Window
    {
        private Config_Net_Module net_Module = new Config_Net_Module();
        /// <summary>
        /// 设备列表
        /// </summary>
        private List<string> list_DevID = new List<string>();

        public Window_AgeManage_Manu()
        {
            InitializeComponent();
            // The handler is attached before Start and the first search, so no early DEV reply is
            // raised without a listener.
            net_Module.CallBack_ZLAN_ID += new Config_Net_Module.dZLAN_Module(Net_Module_CallBack_ZLAN_ID);
            net_Module.Start();
            net_Module.Search_Dev();
        }

        private void btn_Search_Click(object sender, RoutedEventArgs e)
        {
            net_Module.Search_Dev();
        }

        /// <summary>
        /// 查找到设备后：取得其 IP，新增一行并开始通讯
        /// </summary>
        private void Net_Module_CallBack_ZLAN_ID(string devID, string name)
        {
            Dispatcher.Invoke(() =>
            {
                // Repeated searches make modules answer again, so a known ID is ignored;
                // list_DevID is only touched inside Dispatcher.Invoke, so access stays on the UI
                // thread.
                if (list_DevID.Contains(devID))
                {
                    return;
                }
                string ip;
                // Config waits up to about one second for the CFG reply, and the UI thread waits
                // with it; on no reply the ID is not recorded, so the next search can try it
                // again.
                if (net_Module.Config(devID, out ip) == null)
                {
                    return;
                }
                list_DevID.Add(devID);
                MyLaserItem item = new MyLaserItem();
                item.Init(ip, name);
                listView_Laser.Items.Add(item);
            });
        }

        /// <summary>
        /// 关闭即退出：先断开所有设备和网络模块
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            try
            {
                foreach (MyLaserItem item in listView_Laser.Items)
                {
                    item.Close();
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
            Thread.Sleep(100);
            // Exit ends the whole process, including threads still running, instead of leaving it
            // to the other windows.
            Environment.Exit(Environment.ExitCode);
        }
    }
}
