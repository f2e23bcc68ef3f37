/*
 * Lists the clients of a DradaVan instance as rows in listBox_Users. Each row is a Grid holding a
 * MyLED with the address and a Label with its signal strength. list_Users mirrors the rows by
 * index, so Add_User and Remove_User change both together, and the library callbacks find a row by
 * looking up the port there. Strength callbacks color the LED text by range, alarm callbacks turn
 * the LED red or green, and double-clicking a row highlights it and sets fiberlaser.SelectedUser.
 * UI changes go through Dispatcher.Invoke, so the public add, remove and log methods may be called
 * from any thread.
 */
using DradaVan;
using RalriNia.UserCtrl;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace RalriNia
{
    /// <summary>
    /// TCP_UserList.xaml 的交互逻辑
    /// </summary>
    public partial class TCP_UserList : Window
    {
        private DradaVan.DradaVan fiberlaser;
        /// <summary>
        /// Chooses the branch taken in Run_Encryption.
        /// </summary>
        private DradaVan.DradaVan.UserType userType;

        /// <summary>
        /// Addresses in the same order as listBox_Users.Items, so index i here names row i there.
        /// Entries are unique because adds skip duplicates.
        /// </summary>
        List<string> list_Users = new List<string>();

        /// <summary>
        /// Set to true by menu_Encrypt_Click and not reset in this class.
        /// </summary>
        public bool isDecrypt = false;
      
       
        /// <summary>
        /// Signal-strength bands from weakest (red) to strongest (lawn green). The limits are in
        /// fiberlaser_CallBack_Signal_Strength.
        /// </summary>
        SolidColorBrush brush_Range1 = new SolidColorBrush(Colors.Red);
        SolidColorBrush brush_Range2 = new SolidColorBrush(Colors.Orange);
        SolidColorBrush brush_Range3 = new SolidColorBrush(Colors.Yellow);
        SolidColorBrush brush_Range4 = new SolidColorBrush(Colors.GreenYellow);
        SolidColorBrush brush_Range5 = new SolidColorBrush(Colors.LawnGreen);
        SolidColorBrush brush_Selected = new SolidColorBrush(Colors.Green);
        SolidColorBrush brush_UnSelected = new SolidColorBrush(Colors.Black);

        public TCP_UserList(DradaVan.DradaVan fiber, DradaVan.DradaVan.UserType user)
        {
            InitializeComponent();
            // Places the window 20 px from the right edge of the work area and 40 px below its
            // top.
            double left = SystemParameters.WorkArea.Width - this.Width - 20;
            this.Left = left;
            this.Top = 40;
            fiberlaser = fiber;
            userType = user;
            // Both handlers marshal to the UI thread themselves, so the thread that raises them
            // does not matter.
            fiberlaser.CallBack_Signal_Strength += new DradaVan.DradaVan.dReceive_Int32_OtherTcp(fiberlaser_CallBack_Signal_Strength);
            fiberlaser.CallBack_TCP_Alarming += new DradaVan.DradaVan.dReceive_Bool_OtherTcp(fiberlaser_CallBack_TCP_Alarming);
        }

        void fiberlaser_CallBack_TCP_Alarming(string port, bool value)
        {
            this.Dispatcher.Invoke(new Action(delegate
            {
                // The port must already be listed. An unknown port gives index -1 and the Items
                // lookup throws.
                int index = list_Users.IndexOf(port);
                Grid grid = (Grid)this.listBox_Users.Items[index];
                MyLED led = (grid.Children[0] as MyLED);

                if (value)
                    led.Red();
                else
                    led.Green();
            }));
        }

        void fiberlaser_CallBack_Signal_Strength(string port, int value)
        {
            this.Dispatcher.Invoke(new Action(delegate
            {
                int index = list_Users.IndexOf(port);
                Grid grid = (Grid)this.listBox_Users.Items[index];
                MyLED led = (MyLED)grid.Children[0];
                Label lb = grid.Children[1] as Label;
                lb.Content = value;

                // Bands: under 10 red, 10–14 orange, 15–19 yellow, 20–24 green-yellow, 25 and up
                // lawn green. For example, 17 falls in 15–19 and gets yellow, while the label
                // shows the raw number.
                if (value < 10)
                {
                    led.TextBackground = brush_Range1;
                }
                else if (value >= 10 && value <= 14)
                {
                    led.TextBackground = brush_Range2;
                }
                else if (value >= 15 && value <= 19)
                {
                    led.TextBackground = brush_Range3;
                }
                else if (value >= 20 && value <= 24)
                {
                    led.TextBackground = brush_Range4;
                }
                else if (value >= 25)
                {
                    led.TextBackground = brush_Range5;
                }
            }));
        }

        public void Read_Signal_Strength()
        {
            try
            {
                // Only sends one read per listed user and awaits nothing, so a row's value changes
                // only when fiberlaser_CallBack_Signal_Strength runs. The first exception ends the
                // loop and is ignored, so later users are not read.
                int count = list_Users.Count;

                for (int i = 0; i < count; i++)
                {
                    fiberlaser.Read_GPRS_SignalStrength(list_Users[i], DradaVan.DradaVan.ModuleEnum.ALL);
                }
            }
            catch (Exception)
            {
            }
        }

        public void Add_Msg(string msg)
        {
            this.Dispatcher.Invoke(new Action(delegate
            {
                this.listBox_Log.Items.Add(msg);
            }));
        }

        public void Add_User(string ip)
        {
            // Duplicate addresses are ignored, so each address has exactly one row.
            this.Dispatcher.Invoke(new Action(delegate
            {
                if (this.listBox_Users.Items != null)
                {
                    if (!list_Users.Contains(ip))
                    {
                        this.list_Users.Add(ip);
                        this.lb_Count.Content = list_Users.Count;

                        ColumnDefinition cd1 = new ColumnDefinition();
                        ColumnDefinition cd2 = new ColumnDefinition();
                        // Column 0 takes the remaining width for the LED, and column 1 is fixed at
                        // 50 px for the strength label.
                        cd2.Width = new GridLength(50);

                        Grid grid = new Grid();
                        grid.Width = this.listBox_Users.Width;
                        grid.ColumnDefinitions.Add(cd1);
                        grid.ColumnDefinitions.Add(cd2);

                        MyLED led = new MyLED();
                        led.Type = MyLED.LEDType.Alarm;
                        led.Text = ip;
                        led.TextWeight = FontWeights.Normal;
                        // New rows start in the lowest band and show NaN until the first strength
                        // value arrives.
                        led.TextBackground = brush_Range1;
                        led.BorderThickness = new Thickness(0, 0, 0, 1);
                        led.BorderBrush = new SolidColorBrush(Colors.Gray);
                        led.MouseDoubleClick += led_MouseDoubleClick;
                        led.Margin = new Thickness(5, 0, 0, 0);
         
                        Label lb = new Label();
                        lb.Content = "NaN";
                        lb.FontWeight = FontWeights.Bold;
                        lb.FontSize = 12.5;
                        lb.BorderThickness = new Thickness(0, 0, 0, 1);
                        lb.BorderBrush = new SolidColorBrush(Colors.Gray);
                        lb.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                        lb.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;

                        // Child order matters: the callbacks and led_MouseDoubleClick read the LED
                        // as Children[0] and the label as Children[1].
                        grid.Children.Add(led);
                        grid.Children.Add(lb);

                        MenuItem menu_Encrypt = new MenuItem();
                        menu_Encrypt.Header = "加密";
                        menu_Encrypt.Click += menu_Encrypt_Click;

                        // Each row gets its own context menu, and the click handler finds the row
                        // through the menu's PlacementTarget.
                        ContextMenu menu = new ContextMenu();

                        menu.Items.Add(menu_Encrypt);
                        grid.ContextMenu = menu;

                        Grid.SetColumn(lb, 1);
                        this.listBox_Users.Items.Add(grid);
                    }
                }
            }));

        }

        public delegate void dNoParam();
        public event dNoParam EncryptOpen;

        void menu_Encrypt_Click(object sender, RoutedEventArgs e)
        {
            if (this.EncryptOpen != null)
            {
                // EncryptOpen listeners are notified before the row is selected and the background
                // work starts.
                EncryptOpen();
            }
            MenuItem mi = sender as MenuItem;
            ContextMenu cm = mi.Parent as ContextMenu;
            Grid grid = cm.PlacementTarget as Grid;

            this.isDecrypt = true;
            // Reuses the double-click handler to select the clicked row. That handler never reads
            // e, so null is accepted.
            led_MouseDoubleClick(grid.Children[0] as MyLED,null);

            // The encryption runs on a thread-pool thread, off the UI thread.
            System.Threading.Tasks.Task.Run(Run_Encryption);
        }

        void Run_Encryption()
        {
            // Client returns at once, and the Agent branch holds no statements.
            if (userType == DradaVan.DradaVan.UserType.Client)
            {
                return;
            }
            else if (userType == DradaVan.DradaVan.UserType.Agent)
            {
            }

        }



        private void InitNotify()
        {

        }

        /// <summary>
        /// Test variant of Add_User. The caller picks the LED brush, alarm turns the LED red, and
        /// no context menu is attached. The label shows the 1-based row number, since Items.Count +
        /// 1 is taken before the add, so the first row shows 1.
        /// </summary>
        public void Add_User_Test(string ip, SolidColorBrush brush, bool alarm)
        {
            this.Dispatcher.Invoke(new Action(delegate
            {
                if (this.listBox_Users.Items != null)
                {
                    if (!list_Users.Contains(ip))
                    {
                        this.list_Users.Add(ip);
                        this.lb_Count.Content = list_Users.Count;

                        ColumnDefinition cd1 = new ColumnDefinition();
                        ColumnDefinition cd2 = new ColumnDefinition();
                        cd2.Width = new GridLength(50);

                        Grid grid = new Grid();
                        grid.Width = this.listBox_Users.Width;
                        grid.ColumnDefinitions.Add(cd1);
                        grid.ColumnDefinitions.Add(cd2);

                        MyLED led = new MyLED();
                        led.Type = MyLED.LEDType.Alarm;
                        led.Text = ip;
                        led.TextWeight = FontWeights.Normal;
                        led.TextBackground = brush;
                        led.BorderThickness = new Thickness(0, 0, 0, 1);
                        led.BorderBrush = new SolidColorBrush(Colors.Gray);
                        led.MouseDoubleClick += led_MouseDoubleClick;
                        led.Margin = new Thickness(5, 0, 0, 0);

                        if (alarm)
                        {
                            led.Red();
                        }

                        Label lb = new Label();
                        lb.Content = this.listBox_Users.Items.Count + 1;
                        lb.FontWeight = FontWeights.Bold;
                        lb.FontSize = 12.5;
                        lb.BorderThickness = new Thickness(0, 0, 0, 1);
                        lb.BorderBrush = new SolidColorBrush(Colors.Gray);
                        lb.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                        lb.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;

                        // Here the label is Children[0] and the LED Children[1], while
                        // Grid.SetColumn still keeps the label in column 1. For these rows
                        // led_MouseDoubleClick finds no MyLED at index 0 and leaves them
                        // unchanged.
                        grid.Children.Add(lb);
                        grid.Children.Add(led);

                        Grid.SetColumn(lb, 1);
                        this.listBox_Users.Items.Add(grid);
                    }
                }
            }));

        }

        public void Add_User_Test()
        {

            // Ten rows: the first five cycle through the five bands without alarm, and the next
            // five repeat the cycle with the LED red.
            Add_User_Test("172.16.20.81:7129", brush_Range1, false);
            Add_User_Test("172.16.20.81:7130", brush_Range2, false);
            Add_User_Test("172.16.20.81:7131", brush_Range3, false);
            Add_User_Test("172.16.20.81:7132", brush_Range4, false);
            Add_User_Test("172.16.20.81:7133", brush_Range5, false);
            Add_User_Test("172.16.20.81:7134", brush_Range1, true);
            Add_User_Test("172.16.20.81:7135", brush_Range2, true);
            Add_User_Test("172.16.20.81:7136", brush_Range3, true);
            Add_User_Test("172.16.20.81:7137", brush_Range4, true);
            Add_User_Test("172.16.20.81:7138", brush_Range5, true);


        }

        private void led_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            MyLED led = (MyLED)sender;
            // Rows are matched by LED text, which is unique because adds reject duplicate
            // addresses. The match gets bold text and an orange label, and every other row resets
            // to normal text and a black label.
            foreach (var item in this.listBox_Users.Items)
            {
                if (item is Grid)
                {
                    Grid grid = (Grid)item;
                    MyLED myled = grid.Children[0] as MyLED;
                 
                    Label lb = grid.Children[1] as Label;
                    if (myled != null)
                    {
                        if (myled.Text == led.Text)
                        {
                            myled.TextWeight = FontWeights.Bold;
                            lb.Foreground = brush_Range2;
                        }
                        else
                        {
                            myled.TextWeight = FontWeights.Normal;
                            lb.Foreground = brush_UnSelected;
                        }
                    }
                }

            }
            // The selection is stored on the DradaVan instance, not in this window, after the
            // highlight is updated.
            fiberlaser.SelectedUser = led.Text;
            
        }

        public void Remove_User(string ip)
        {
            this.Dispatcher.Invoke(new Action(delegate
            {
                if (this.listBox_Users.Items != null)
                {
                    if (list_Users.Contains(ip))
                    {
                        // The index is read before removal, so the row at the same position in
                        // listBox_Users is the one removed.
                        int index = list_Users.IndexOf(ip);
                        this.list_Users.Remove(ip);
                        this.lb_Count.Content = list_Users.Count;
                        this.listBox_Users.Items.RemoveAt(index);
                    }
                }
            }));
        }



        private void expander1_Expanded(object sender, RoutedEventArgs e)
        {
            // The header wording switches between collapse and expand to match the log's state.
            expander1.Header = "收起日志";
        }

        private void expander1_Collapsed(object sender, RoutedEventArgs e)
        {
            expander1.Header = "展开日志";
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // Closing this window also calls Close on the DradaVan instance passed to the
            // constructor.
            if (fiberlaser != null)
            {
                fiberlaser.Close();
            }
        }




   
    }
}
