/*
 * Edits an ageing duration in separate day, hour and minute text boxes and reports it as a total
 * number of minutes. Each setter brings its value into range, rewrites its text box and then
 * raises CallBack_TimeChange, so subscribers see changes made from code and from typing. The
 * LostFocus handlers parse the typed text and pass it through these setters, turning unparsable
 * text into 0.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace RalriNia.MultiAge
{
    /// <summary>
    /// MyAgeTime.xaml 的交互逻辑
    /// </summary>
    public partial class MyAgeTime : UserControl
    {
        public delegate void dNoParam();
        /// <summary>
        /// Raised after every Day, Hour or Minute assignment, even when the value is unchanged or
        /// was adjusted; it stays null until something subscribes.
        /// </summary>
        public event dNoParam CallBack_TimeChange;

        public MyAgeTime()
        {
            InitializeComponent();
        }

        [Description("是否只读"), DefaultValue(typeof(bool), "false")]
        public bool ReadOnly
        {
            // Sets the flag on all three text boxes together; the property setters still work
            // while the boxes are read-only.
            set { readOnly = value; dayTbx.IsReadOnly = readOnly; hourTbx.IsReadOnly = readOnly; minuteTbx.IsReadOnly = readOnly; }
            get { return readOnly; }
        }
        [Description("天"), DefaultValue(typeof(int), "0")]
        public int Day
        {
            set {                
                // Day is clamped rather than reset: 40 becomes 31 and -3 becomes 0.
                if (value > 31)
                {
                    day = 31;
                }
                else if (value < 0)
                {
                    day = 0;
                }
                else
                {
                    day = value;
                }
                dayTbx.Text = day.ToString();
                // The null check avoids a NullReferenceException when no handler is attached.
                if (CallBack_TimeChange != null)
                {
                    CallBack_TimeChange();
                }
            }
            get { return day; }
        }
        [Description("时"), DefaultValue(typeof(int), "0")]
        public int Hour
        {
            set
            {               
                // Unlike Day, an out-of-range hour is reset to 0 rather than clamped, so 25
                // becomes 0, not 23.
                if (value >= 24 || value < 0)
                {
                    hour = 0;
                }
                else
                {
                    hour = value;
                }
                hourTbx.Text = hour.ToString();
                if (CallBack_TimeChange != null)
                {
                    CallBack_TimeChange();
                }
            }
            get { return hour; }
        }
        [Description("分"), DefaultValue(typeof(int), "0")]
        public int Minute
        {
            set
            {               
                // Same reset rule as Hour: both 60 and -1 become 0.
                if (value >= 60 || value < 0)
                {
                    minute = 0;
                }
                else
                {
                    minute = value;
                }
                minuteTbx.Text = minute.ToString();
                if (CallBack_TimeChange != null)
                {
                    CallBack_TimeChange();
                }
            }
            get { return minute; }
        }

        [Description("总分钟数"), DefaultValue(typeof(int), "0")]
        public int TotalMinute
        {
            // Example: 1 day, 2 hours and 3 minutes gives 1440 + 120 + 3 = 1563; the largest
            // reachable total, 31 days 23 hours 59 minutes, is 46079.
            get { return Day * 24 * 60 + Hour * 60 + Minute; }
        }

        private void dayTbx_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                int tmp = Convert.ToInt32(dayTbx.Text);
                Day = tmp;
            }
            catch
            {
                // Text that Convert.ToInt32 rejects, such as an empty box or letters, becomes 0
                // here; the setter then rewrites the box and still raises the change event.
                Day = 0;
            }
        }
        private void hourTbx_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                int tmp = Convert.ToInt32(hourTbx.Text);
                Hour = tmp;
            }
            catch
            {
                Hour = 0;
            }
        }
        private void minuteTbx_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                int tmp = Convert.ToInt32(minuteTbx.Text);
                Minute = tmp;
            }
            catch
            {
                Minute = 0;
            }
        }

        /// <summary>
        /// The fields start at zero, which matches the DefaultValue attributes; the text boxes are
        /// written only when a setter runs.
        /// </summary>
        private bool readOnly = false;
        private int day = 0;
        private int hour = 0;
        private int minute = 0;
    }
}
