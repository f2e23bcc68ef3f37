/*
 * An hour/minute/second entry made of three text boxes, set at first to the current time. Each
 * property setter replaces an out-of-range number with 0 and writes the number back to its box
 * padded to two digits. Leaving a box parses its text back through the setter, and typing two
 * characters moves focus to the next box. The seconds box instead commits its value once two
 * characters are typed. IsSeparate switches the look of the border and the two separator labels.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace RalriNia.UserCtrl
{
    /// <summary>
    /// MyTimeSpanPicker.xaml 的交互逻辑
    /// </summary>
    public partial class MyTimeSpanPicker : UserControl
    {
        public MyTimeSpanPicker()
        {
            InitializeComponent();

            // Reading the clock once keeps all three fields from the same instant.
            DateTime dt = DateTime.Now;
            Hour = dt.Hour;
            Minute = dt.Minute;
            Second = dt.Second;
        }

        int hour = 0;
        [Description("时"), DefaultValue(typeof(int), "0")]
        public int Hour
        {
            get { return hour; }
            set
            {
                // Invalid hours are reset to 0, not clamped, so 25 and -1 both give 0.
                if (value >= 24 || value < 0)
                {
                    hour = 0;
                }
                else
                {
                    hour = value;
                }
                // Single digits get a leading zero, so 7 is shown as "07". Text from this setter
                // is therefore always two characters long, which meets the two-character test in
                // hourTbx_TextChanged whenever that handler runs.
                if (hour < 10)
                {
                    hourTbx.Text = "0" + hour;
                }
                else
                {
                    hourTbx.Text = hour.ToString();
                }
            }
        }

        int minute = 0;
        [Description("分"), DefaultValue(typeof(int), "0")]
        public int Minute
        {
            get { return minute; }
            set
            {
                // Same rule as hours with a limit of 60: 75 becomes 0.
                if (value >= 60 || value < 0)
                {
                    minute = 0;
                }
                else
                {
                    minute = value;
                }
                if (minute < 10)
                {
                    minuteTbx.Text = "0" + minute;
                }
                else
                {
                    minuteTbx.Text = minute.ToString();
                }
            }
        }

        int second = 0;
        [Description("秒"), DefaultValue(typeof(int), "0")]
        public int Second
        {
            get { return second; }
            set
            {
                // Same reset rule as minutes: 60 or more, or below 0, gives 0.
                if (value >= 60 || value < 0)
                {
                    second = 0;
                }
                else
                {
                    second = value;
                }
                if (second < 10)
                {
                    secondTbx.Text = "0" + second;
                }
                else
                {
                    secondTbx.Text = second.ToString();
                }
            }
        }

        /// <summary>
        /// Convert.ToInt32 throws on text that is not a number or does not fit in an int, and the
        /// catch turns that into 0. Numbers that parse but are out of range are set to 0 by the
        /// Hour setter, so "abc" and "30" both end as "00".
        /// </summary>
        private void hourTbx_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                int temp = Convert.ToInt32(hourTbx.Text);
                Hour = temp;
            }
            catch
            {
                Hour = 0;
            }
        }

        /// <summary>
        /// Mirrors the hour handler. Both bad text and values of 60 or more end as 0.
        /// </summary>
        private void minuteTbx_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                int temp = Convert.ToInt32(minuteTbx.Text);
                Minute = temp;
            }
            catch
            {
                Minute = 0;
            }
        }

        /// <summary>
        /// Mirrors the hour handler for seconds.
        /// </summary>
        private void secondTbx_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                int temp = Convert.ToInt32(secondTbx.Text);
                Second = temp;
            }
            catch
            {
                Second = 0;
            }
        }

        /// <summary>
        /// Selecting all of the next box means the next keystrokes replace its old digits and do
        /// not add to them.
        /// </summary>
        private void hourTbx_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (hourTbx.Text.Length >= 2)
            {
                minuteTbx.Focus();
                minuteTbx.SelectAll();
            }
        }

        /// <summary>
        /// Advances from minutes to seconds in the same way as the hour box.
        /// </summary>
        private void minuteTbx_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (minuteTbx.Text.Length >= 2)
            {
                secondTbx.Focus();
                secondTbx.SelectAll();
            }
        }

        /// <summary>
        /// The seconds box has no next box, so it does not move focus.
        /// </summary>
        private void secondTbx_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (secondTbx.Text.Length >= 2)
            {
                // Unlike hours and minutes, seconds are committed as soon as two characters are
                // typed. Non-numeric text here is left for the LostFocus handler to reset.
                int temp;
                if (int.TryParse(secondTbx.Text, out temp))
                {
                    Second = temp;
                }
            }
        }

        /// <summary>
        /// Both brushes are made once per control and reused each time IsSeparate changes.
        /// </summary>
        SolidColorBrush brush_White = new SolidColorBrush(Colors.White);
        SolidColorBrush brush_Black = new SolidColorBrush(Colors.Black);
        /// <summary>
        /// The field starts as true, but the constructor never calls the setter, so the border and
        /// labels keep their XAML look until IsSeparate is assigned.
        /// </summary>
        bool isSeparate = true;
        /// <summary>
        /// 是否分离为  ‘时’、‘分’、'秒'
        /// </summary>
        [Description("是否分离"), DefaultValue(typeof(bool), "true")]
        public bool IsSeparate
        {
            get { return isSeparate; }
            set
            {
                isSeparate = value;
                // True clears the border background and makes the separator labels white. False
                // gives a white background with black labels.
                if (isSeparate)
                {
                    border1.Background = null;
                    label1.Foreground =
                    label2.Foreground = brush_White;
                }
                else
                {
                    border1.Background = brush_White;
                    label1.Foreground =
                    label2.Foreground = brush_Black;
                }
            }
        }
    }
}
