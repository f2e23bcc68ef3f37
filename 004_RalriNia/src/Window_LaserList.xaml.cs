/*
 * Shows a WPF window that lists laser devices as MyLaserItem rows, with header labels set in
 * English or Chinese the first time the window is shown, a compact/full column toggle, and
 * dragging by the mouse. Rows are added, renamed and removed by IP. Clicking a row makes it the
 * single selected row and raises CallBack_InitLaser with that row's FiberLaser and name. Renaming
 * or deleting the selected row raises CallBack_ModifyLaser or CallBack_DeleteLaser first. The
 * class also declares StdCall P/Invoke entry points into LaserSocketList.dll to start and stop a
 * laser manager, add or remove lasers, send messages and read connection status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Runtime.InteropServices;
using System.Timers;
using System.IO.Ports;
using System.Management;
using DradaVan;
using RalriNia.UserCtrl;


namespace RalriNia
{
    using DradaVan = global::DradaVan.DradaVan;
    /// <summary>
    /// Window_LaserList.xaml 的交互逻辑
    /// </summary>

    public partial class Window_LaserList : Window
    {
        public Window_LaserList()
        {
            InitializeComponent();
        }
        private void Test()
        {
        }
        /// <summary>
        /// Chooses every header text from MainWindow.isEnglish. Window_IsVisibleChanged runs this
        /// once through the inited flag, so changing the language flag later does not relabel a
        /// window that has already been shown.
        /// </summary>
        public void Init()
        {
            if (MainWindow.isEnglish)
            {
                this.lb_Title.Content = "Lasers List";
                this.lb_Mode.Content = "Simplicity";

                this.lb_COMM.Content = "COMM";
                this.lb_Name.Content = "Name";
                this.lb_Alarm.Content = "Alarm";
                this.lb_Active.Content = "Active";
                this.lb_Red_LD.Content = "Red LD";
                this.lb_CtrlMode.Content = "CtrlMode";
                this.lb_Power.Content = "Power(%)";
                this.lb_Freq.Content = "Freq(Hz)";
                this.lb_PW.Content = "Duty Ratio(%)";
            }
            else
            {
                this.lb_Title.Content = "激光器列表";
                this.lb_Mode.Content = "简洁模式";

                this.lb_COMM.Content = "通信";
                this.lb_Name.Content = "名称";
                this.lb_Alarm.Content = "报警";
                this.lb_Active.Content = "激光";
                this.lb_Red_LD.Content = "红光";
                this.lb_CtrlMode.Content = "控制模式";
                this.lb_Power.Content = "功率(%)";
                this.lb_Freq.Content = "频率(Hz)";
                this.lb_PW.Content = "占空比(%)";
            }
        }
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Dragging is ignored while the wait cursor is showing. DragMove throws
                // InvalidOperationException if the left button is not down, and the empty catch
                // swallows that.
                if (this.Cursor == Cursors.Wait)
                {
                    return;
                }
                this.DragMove();
            }
            catch (Exception)
            { }
        }
        private void mySystemBtn_Close_Close_CallBack()
        {
            // Hiding instead of closing keeps the window and its rows alive so it can be shown
            // again, because a closed WPF window cannot be reshown.
            this.Hide();
        }

        private void mySystemBtn_Min_Minimize_CallBack()
        {
            this.WindowState = WindowState.Minimized;
        }

        /// <summary>
        /// Passes the mode to each MyLaserItem row and skips items of other types. It then resizes
        /// the header columns to match. When checked, five detail columns collapse to zero width
        /// and the window shrinks to 444. When unchecked, they return and the window widens to 779.
        /// </summary>
        private void btn_Mode_Click(object sender, EventArgs e)
        {
            foreach (var item in this.listView_Laser.Items)
            {
                if (item is MyLaserItem)
                {
                    var tmp = item as MyLaserItem;
                    tmp.IsSimplicity = this.btn_Mode.IsChecked;
                }
            }
            if (btn_Mode.IsChecked)
            {
                this.column_Gap.Width = new GridLength(35);
                // The 335-pixel gap between 444 and 779 equals the five detail column widths set
                // in the else branch: 70+65+60+55+85.
                this.Width = 444;
                this.column_Red.Width = new GridLength(0);
                this.column_CtrlMode.Width = new GridLength(0);
                this.column_Power.Width = new GridLength(0);
                this.column_Freq.Width = new GridLength(0);
                this.column_PW.Width = new GridLength(0);
            }
            else
            {
                this.column_Gap.Width = new GridLength(50);
                this.Width = 779;
                this.column_Red.Width = new GridLength(70);
                this.column_CtrlMode.Width = new GridLength(65);
                this.column_Power.Width = new GridLength(60);
                this.column_Freq.Width = new GridLength(55);
                this.column_PW.Width = new GridLength(85);
            }
        }

        /// <summary>
        /// Marshals the delegate as a StdCall function pointer. Managed code must keep any delegate
        /// instance handed to native code referenced for as long as native code may call it, or the
        /// garbage collector can reclaim it.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void PFRcvMsgCallback(int nLaserID, string pMsg, int nLen);

        [DllImport(@"LaserSocketList.dll", EntryPoint = "LASERMNG_Start", CallingConvention = CallingConvention.StdCall)]
        private static extern Int32 LASERMNG_StartNative();

        /// <summary>
        /// Maps a native return value of 1 to true and any other value to false.
        /// </summary>
        public static bool LASERMNG_Start()
        {
            return LASERMNG_StartNative() == 1;
        }

        [DllImport(@"LaserSocketList.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern void LASERMNG_Stop();
       
        /// <summary>
        /// Both strings are marshalled as null-terminated ANSI char pointers. The int result comes
        /// straight from the native library.
        /// </summary>
        [DllImport(@"LaserSocketList.dll",CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern int LASERMNG_AddLaser([MarshalAs(UnmanagedType.LPStr)]  string pLaserName, [MarshalAs(UnmanagedType.LPStr)]  string ip, int port, bool bEnable);

        [DllImport(@"LaserSocketList.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int LASERMNG_DelLaser(int iLaserID);

        /// <summary>
        /// ref byte passes the address of a single byte, so a caller can pass ref buffer[0] to hand
        /// over a whole array. msgLen tells the native side how many bytes it may read.
        /// </summary>
        [DllImport(@"LaserSocketList.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int LASERMNG_SendMsg(int iLaserID,ref byte pMsg, int msgLen);

        /// <summary>
        /// Native code writes into memory starting at the referenced byte, so the caller's buffer
        /// must be large enough for whatever it writes.
        /// </summary>
        [DllImport(@"LaserSocketList.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern void LASERMNG_GetAllConnectStatus(ref byte pMsg);

        [DllImport(@"LaserSocketList.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern void LASERMNG_SetRcvMsgCallback(PFRcvMsgCallback pfCallBack);


        /// <summary>
        /// Holds the row currently marked selected. It is null before any click and after the
        /// selected row is deleted.
        /// </summary>
        private MyLaserItem selectedItem = null;
        private CancellationTokenSource cancelSource = new CancellationTokenSource();

        /// <summary>
        /// Adds a new row on every call without checking for a duplicate IP. Modify_Laser and
        /// Delete_Laser act only on the first row whose TargetIP matches.
        /// </summary>
        public void Add_Laser(string ip, string name)
        {
            MyLaserItem item = new MyLaserItem();
            item.CallBack_Selected += Item_CallBack_Selected;
            item.CallBack_Close += Item_CallBack_Close;
            item.Init(ip, name);
            this.listView_Laser.Items.Add(item);
        }

        public delegate void dInitLaser(DradaVan fiber,string laserName);
        public event dInitLaser CallBack_InitLaser;
        /// <summary>
        /// Clears the previous row's flag first so at most one row reads as selected. Selecting the
        /// row that is already selected still raises CallBack_InitLaser again.
        /// </summary>
        private void Item_CallBack_Selected(MyLaserItem obj)
        {
            if (selectedItem != null)
            {
                selectedItem.selected = false;
            }
            obj.selected = true;
            selectedItem = obj;
            if (CallBack_InitLaser != null)
            {
                CallBack_InitLaser(selectedItem.FiberLaser,selectedItem.LaserName);
            }
        }

        public void Add_Laser2(string ip, string name)
        {
        }

        private void FiberLaser_CallBack_SendToSocket(int id, byte[] data)
        {
         
        }

        public delegate void dModifyLaser(string laserName);
        public event dModifyLaser CallBack_ModifyLaser;
        /// <summary>
        /// Does nothing when no row has this IP. If the first match is the selected row, the event
        /// fires before LaserName changes, so listeners get the old name. For example, renaming
        /// selected "A" to "B" raises the event with "A".
        /// </summary>
        public void Modify_Laser(string ip, string newName)
        {
            // Where is lazy, so Count and each ElementAt call re-run the filter over the current
            // items.
            var items = this.listView_Laser.Items.Cast<MyLaserItem>().Where(item => item.TargetIP == ip);
            if (items.Count() > 0)
            {
                if (items.ElementAt(0) == selectedItem)
                {
                    if (CallBack_ModifyLaser != null)
                    {
                        CallBack_ModifyLaser(selectedItem.LaserName);
                    }
                }
                items.ElementAt(0).LaserName = newName;
            }
        }

        public delegate void dDeleteLaser();
        public event dDeleteLaser CallBack_DeleteLaser;
        /// <summary>
        /// When the matching row is selected, selectedItem is cleared and CallBack_DeleteLaser
        /// fires while the row is still in the list. Only after that is the row closed and removed.
        /// </summary>
        public void Delete_Laser(string ip)
        {
            var items = this.listView_Laser.Items.Cast<MyLaserItem>().Where(item => item.TargetIP == ip);
            if (items.Count() > 0)
            {
                if (items.ElementAt(0) == selectedItem)
                {
                    selectedItem = null;
                    if (CallBack_DeleteLaser != null)
                    {
                        CallBack_DeleteLaser();
                    }
                }
                items.ElementAt(0).Close();
                this.listView_Laser.Items.Remove(items.ElementAt(0));
            }
        }

        /// <summary>
        /// Handles a row closing itself. The Contains check makes this a no-op for a row that is
        /// not in the list.
        /// </summary>
        private void Item_CallBack_Close(MyLaserItem obj)
        {
            if (this.listView_Laser.Items.Contains(obj))
            {
                this.listView_Laser.Items.Remove(obj);
            }
        }

        #region 线程
        private void DoSomeThing(object state)
        {

        }

        private void DoSomeThing(CancellationToken token, object state)
        {

            if (token.IsCancellationRequested)
            {

            }
        }
        #endregion

        /// <summary>
        /// Runs Init only the first time the window becomes visible. Later Show calls after Hide
        /// skip it because inited stays true.
        /// </summary>
        private void Window_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (this.Visibility == Visibility.Visible)
            {
                if (!inited)
                {
                    inited = true;
                    this.Init();
                }
            }
        }

        /// <summary>
        /// Matches the PFRcvMsgCallback signature. Because it is static, it needs no window
        /// instance to be passed to LASERMNG_SetRcvMsgCallback.
        /// </summary>
        public static void RcvMsgCallback(int nLaserID, string pMsg, int nLen)
        {
            int tmp = nLen;
          
        }
        /// <summary>
        /// Becomes true on the first visibility change to Visible and never resets for this window
        /// instance.
        /// </summary>
        private bool inited = false;

    }
}
