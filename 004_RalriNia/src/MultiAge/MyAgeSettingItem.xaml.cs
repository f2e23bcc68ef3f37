/*
 * Shows one numbered row of ageing settings: a duration kept by the embedded myAgeTime1 control
 * and three integers kept by numeric up-down controls. Day, Hour and Minute only forward to
 * myAgeTime1, so its range rules and change callback apply unchanged. Power, Freq and PW read and
 * write the up-downs' Value. When an up-down loses focus, its handler re-parses the typed text
 * through the matching property and keeps the earlier Value if parsing fails.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace RalriNia.MultiAge
{
    /// <summary>
    /// MyAgeSettingItem.xaml 的交互逻辑
    /// </summary>
    public partial class MyAgeSettingItem : UserControl
    {
        public MyAgeSettingItem()
        {
            // InitializeComponent must run first, because the up-down fields it assigns are null
            // until then and the Enable assignments below would throw.
            InitializeComponent();
            // 老化参数由用户直接输入, 没有设备刷新
            myNumericUpDown_Power.Enable = true;
            myNumericUpDown_Freq.Enable = true;
            myNumericUpDown_PW.Enable = true;
        }

        [Description("编号"), DefaultValue(typeof(int),"0")]
        public int NO
        {
            set
            {
                no = value;
                // Only this setter updates the label, so assigning the no field directly would
                // leave the label showing an old number.
                lb_NO.Content = no;
            }
            get { return no; }
        }
        [Description("天"), DefaultValue(typeof(int), "0")]
        public int Day
        {
            set { myAgeTime1.Day = value; }
            get { return myAgeTime1.Day; }
        }
        [Description("时"), DefaultValue(typeof(int), "0")]
        public int Hour
        {
            set { myAgeTime1.Hour = value; }
            get { return myAgeTime1.Hour; }
        }
        [Description("分"), DefaultValue(typeof(int), "0")]
        public int Minute
        {
            set { myAgeTime1.Minute = value; }
            get { return myAgeTime1.Minute; }
        }
        [Description("总分钟数"), DefaultValue(typeof(int), "0")]
        public int TotalMinute
        {
            // Read-only because myAgeTime1 computes it from its day, hour and minute, so there is
            // nothing to store here.
            get { return myAgeTime1.TotalMinute; }
        }

        [Description("功率百分比"), DefaultValue(typeof(int), "100")]
        public int Power
        {
            set
            {              
                myNumericUpDown_Power.Value = value;
            }
            get { return (int)myNumericUpDown_Power.Value; }
        }
        [Description("频率"), DefaultValue(typeof(int), "1000")]
        public int Freq
        {
            set
            {                
                myNumericUpDown_Freq.Value = value;
            }
            get { return (int)myNumericUpDown_Freq.Value; }
        }
        [Description("占空比"), DefaultValue(typeof(int), "100")]
        public int PW
        {
            set
            {
                myNumericUpDown_PW.Value = value;
            }
            get { return (int)myNumericUpDown_PW.Value; }
        }       
        
        private void myNumericUpDown_Power_LostFocus(object sender, RoutedEventArgs e)
        {
            // The current Value is kept before parsing so that a bad entry can be undone: typing
            // "abc" or leaving the box empty makes Convert.ToInt32 throw FormatException, and text
            // beyond the int range throws OverflowException; either way Power goes back to this
            // value.
            int oldValue = Power;
            try
            {
                int tmp = Convert.ToInt32(myNumericUpDown_Power.textBox1.Text);
                Power = tmp;
            }
            catch
            {               
                Power = oldValue;
            }
        }
        private void myNumericUpDown_Freq_LostFocus(object sender, RoutedEventArgs e)
        {
            // Same parse-or-restore sequence as the Power handler, applied to the frequency
            // up-down.
            int oldValue = Freq;
            try
            {
                int tmp = Convert.ToInt32(myNumericUpDown_Freq.textBox1.Text);
                Freq = tmp;
            }
            catch
            {
                Freq = oldValue;
            }
        }
        private void myNumericUpDown_PW_LostFocus(object sender, RoutedEventArgs e)
        {
            // Same parse-or-restore sequence as the Power handler, applied to the duty-cycle
            // up-down.
            int oldValue = PW;
            try
            {
                int tmp = Convert.ToInt32(myNumericUpDown_PW.textBox1.Text);
                PW = tmp;
            }
            catch
            {
                PW = oldValue;
            }
        }

        int no = 0;
    }
}
