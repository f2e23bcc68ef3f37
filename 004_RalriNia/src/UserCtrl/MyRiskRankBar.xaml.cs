/*
 * Shows a nullable number with a unit in two labels, and shows one of four coloured rectangles,
 * chosen by comparing the number against three thresholds. Assigning Value, Max_Green, Max_Blue or
 * Max_Orange calls RefreshRank. RefreshRank classifies the value only when Inited finds the
 * thresholds strictly ascending. Otherwise it shows green alone. When MainWindow.isDemo is set,
 * the constructor seeds Value to 1. The border mouse handlers then either show or hide a clicked
 * rectangle directly, or assign a Value that falls inside the clicked band so that RefreshRank
 * lights it.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;

namespace RalriNia.UserCtrl
{
    /// <summary>
    /// MyRiskRankBar.xaml 的交互逻辑
    /// </summary>
    public partial class MyRiskRankBar : UserControl
    {     
        [Description("单位"), DefaultValue(typeof(string), "")]
        public string Unit
        {
            get { return unit; }
            set
            {
                // Assigning the string already held returns early and leaves the label untouched.
                // Because the field starts as "", assigning "" never writes to lb_Unit.
                if (unit == value)
                    return;
                unit = value;
                lb_Unit.Content = unit;
            }
        }
        private string unit = "";

        [Description("值"), DefaultValue(typeof(double?), "null")]
        public double? Value
        {
            get { return riskValue; }
            set
            {
                // For double?, two nulls compare equal, so assigning null to a fresh control
                // neither clears the label nor calls RefreshRank. NaN never equals itself, so a
                // NaN assignment always goes through.
                if (riskValue == value)
                    return;    
                riskValue = value;
                if (!riskValue.HasValue)
                    lb_Value.Content = "";
                else
                    lb_Value.Content = riskValue.Value.ToString();
                // The label is written before the rectangles are refreshed, so the text follows
                // even when Inited fails and the bar falls back to green.
                RefreshRank();
            }
        }
        private double? riskValue = null; 

        private void RefreshRank1()
        {
            if (Inited())
            {
                if (!riskValue.HasValue)
                {
                    rect_Green.Visibility = Visibility.Hidden;
                    rect_Blue.Visibility = Visibility.Hidden;
                    rect_Orange.Visibility = Visibility.Hidden;
                    rect_Red.Visibility = Visibility.Hidden;
                }
                else
                {
                    if (riskValue > max_Orange)
                    {
                        rect_Green.Visibility = Visibility.Visible;
                        rect_Blue.Visibility = Visibility.Visible;
                        rect_Orange.Visibility = Visibility.Visible;
                        rect_Red.Visibility = Visibility.Visible;
                    }
                    else if (riskValue <= max_Orange && riskValue > max_Blue)
                    {
                        rect_Green.Visibility = Visibility.Visible;
                        rect_Blue.Visibility = Visibility.Visible;
                        rect_Orange.Visibility = Visibility.Visible;
                        rect_Red.Visibility = Visibility.Hidden;
                    }
                    else if (riskValue <= max_Blue && riskValue > max_Green)
                    {
                        rect_Green.Visibility = Visibility.Visible;
                        rect_Blue.Visibility = Visibility.Visible;
                        rect_Orange.Visibility = Visibility.Hidden;
                        rect_Red.Visibility = Visibility.Hidden;
                    }
                    else
                    {
                        rect_Green.Visibility = Visibility.Visible;
                        rect_Blue.Visibility = Visibility.Hidden;
                        rect_Orange.Visibility = Visibility.Hidden;
                        rect_Red.Visibility = Visibility.Hidden;
                    }
                }
            }
            else
            {
                rect_Green.Visibility = Visibility.Visible;
                rect_Blue.Visibility = Visibility.Hidden;
                rect_Orange.Visibility = Visibility.Hidden;
                rect_Red.Visibility = Visibility.Hidden;
            }
        }
        /// <summary>
        /// Picks at most one rectangle, using half-open bands: above Max_Orange is red, (Max_Blue,
        /// Max_Orange] is orange, (Max_Green, Max_Blue] is blue, and everything else, including
        /// values at or below Max_Green, is green. With thresholds 3/6/9, the value 9 shows orange,
        /// 9.1 shows red, 6 shows blue and 2 shows green. NaN fails every comparison and lands in
        /// the green branch.
        /// </summary>
        private void RefreshRank()
        {
            if (Inited())
            {
                // A null value with valid thresholds hides all four rectangles, so the bar is
                // empty.
                if (!riskValue.HasValue)
                {
                    rect_Green.Visibility = Visibility.Hidden;
                    rect_Blue.Visibility = Visibility.Hidden;
                    rect_Orange.Visibility = Visibility.Hidden;
                    rect_Red.Visibility = Visibility.Hidden;
                }
                else
                {
                    if (riskValue > max_Orange)
                    {
                        rect_Green.Visibility = Visibility.Hidden;
                        rect_Blue.Visibility = Visibility.Hidden;
                        rect_Orange.Visibility = Visibility.Hidden;
                        rect_Red.Visibility = Visibility.Visible;
                    }
                    else if (riskValue <= max_Orange && riskValue > max_Blue)
                    {
                        rect_Green.Visibility = Visibility.Hidden;
                        rect_Blue.Visibility = Visibility.Hidden;
                        rect_Orange.Visibility = Visibility.Visible;
                        rect_Red.Visibility = Visibility.Hidden;
                    }
                    else if (riskValue <= max_Blue && riskValue > max_Green)
                    {
                        rect_Green.Visibility = Visibility.Hidden;
                        rect_Blue.Visibility = Visibility.Visible;
                        rect_Orange.Visibility = Visibility.Hidden;
                        rect_Red.Visibility = Visibility.Hidden;
                    }
                    else
                    {
                        rect_Green.Visibility = Visibility.Visible;
                        rect_Blue.Visibility = Visibility.Hidden;
                        rect_Orange.Visibility = Visibility.Hidden;
                        rect_Red.Visibility = Visibility.Hidden;
                    }
                }
            }
            else
            {
                // Invalid thresholds, such as the all-zero defaults, show green whatever the value
                // is, including null.
                rect_Green.Visibility = Visibility.Visible;
                rect_Blue.Visibility = Visibility.Hidden;
                rect_Orange.Visibility = Visibility.Hidden;
                rect_Red.Visibility = Visibility.Hidden;
            }
        }

        [Description("最大值-绿色"), DefaultValue(typeof(double), "0")]
        public double Max_Green
        {
            get { return max_Green; }
            set
            {
                if (max_Green == value)
                    return;
                max_Green = value;
                // Each threshold setter refreshes on its own. While they are assigned one at a
                // time, Inited can stay false. For example, after Max_Green=3 and Max_Blue=6,
                // Max_Orange is still 0, so the bar stays green until Max_Orange rises above 6.
                RefreshRank();
            }
        }
        private double max_Green = 0;

        [Description("最大值-蓝色"), DefaultValue(typeof(double), "0")]
        public double Max_Blue
        {
            get { return max_Blue; }
            set
            {
                if (max_Blue == value)
                    return;
                max_Blue = value;
                RefreshRank();
            }
        }
        private double max_Blue = 0;

        [Description("最大值-橙色"), DefaultValue(typeof(double), "0")]
        public double Max_Orange
        {
            get { return max_Orange; }
            set
            {
                if (max_Orange == value)
                    return;
                max_Orange = value;
                RefreshRank();
            }
        }
        private double max_Orange = 0;

        /// <summary>
        /// Returns true only for Max_Green &lt; Max_Blue &lt; Max_Orange. Any two equal thresholds,
        /// or the defaults of 0, make it false.
        /// </summary>
        private bool Inited()
        {
            if (max_Orange > max_Blue && max_Blue > max_Green)
                return true;
            else
                return false;
        }


        public MyRiskRankBar()
        {
            InitializeComponent();

            // Value starts as null, so this assignment passes the equality check, writes "1" to
            // the label and calls RefreshRank with whatever thresholds are set at this point.
            if (MainWindow.isDemo)
            {
                Value = 1;
            }        
        }

        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
        }

        /// <summary>
        /// Makes the clicked Border's child Rectangle visible without touching Value. The next
        /// RefreshRank, triggered by a changed Value or threshold, overwrites this state.
        /// </summary>
        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (MainWindow.isDemo)
            {
                if (sender is Border)
                {
                    Border border = sender as Border;
                    if (border.Child is Rectangle)
                    {
                        Rectangle rectangle = border.Child as Rectangle;
                        rectangle.Visibility = Visibility.Visible;
                    }
                }
            }
        }

        /// <summary>
        /// Hides the clicked Border's child Rectangle. Like the left-click case, this lasts only
        /// until the next RefreshRank.
        /// </summary>
        private void Border_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (MainWindow.isDemo)
            {
                if (sender is Border)
                {
                    Border border = sender as Border;
                    if (border.Child is Rectangle)
                    {
                        Rectangle rectangle = border.Child as Rectangle;
                        rectangle.Visibility = Visibility.Hidden;

                    }
                }

            }
        }

        /// <summary>
        /// Computes the same in-band values as Border_Green_MouseLeftButtonDown, but without its
        /// all-zero-threshold shortcut.
        /// </summary>
        private void Border_Green_MouseLeftButtonDown2(object sender, MouseButtonEventArgs e)
        {
            if (MainWindow.isDemo)
            {               
                if (Max_Green > 1)
                    Value = 1;
                else
                {
                    Value = Math.Round(Max_Green / 2, 1);
                }
            }
        }

        private void Border_Blue_MouseLeftButtonDown2(object sender, MouseButtonEventArgs e)
        {
            if (MainWindow.isDemo)
            {
                if (Max_Blue - Max_Green > 1)
                    Value = Max_Green + 1;
                else
                {
                    Value = Math.Round((Max_Blue + Max_Green) / 2, 1);
                }
            }
        }

        private void Border_Orange_MouseLeftButtonDown2(object sender, MouseButtonEventArgs e)
        {
            if (MainWindow.isDemo)
            {
                if (Max_Orange - Max_Blue > 1)
                    Value = Max_Blue + 1;
                else
                {
                    Value = Math.Round((Max_Orange + Max_Blue) / 2, 1);
                }
            }
        }

        private void Border_Red_MouseLeftButtonDown2(object sender, MouseButtonEventArgs e)
        {
            if (MainWindow.isDemo)
            {
                Value = Max_Orange + 1;
            }
        }

        /// <summary>
        /// In demo mode, the green band is selected either by toggling the rectangles directly or
        /// by assigning a value inside the band.
        /// </summary>
        private void Border_Green_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (MainWindow.isDemo)
            {
                // With every threshold at 0, Inited is false and assigning Value would always show
                // green. The chosen rectangle is therefore shown by hand instead.
                if (Max_Green == 0 && Max_Blue == 0 && Max_Orange == 0)
                {
                    rect_Green.Visibility = Visibility.Visible;
                    rect_Blue.Visibility = Visibility.Hidden;
                    rect_Orange.Visibility = Visibility.Hidden;
                    rect_Red.Visibility = Visibility.Hidden;
                }
                else
                {
                    // If Max_Green is 3, Value becomes 1. If it is 0.8, Value becomes 0.4.
                    // Clicking the same band twice assigns an equal Value, which the setter
                    // ignores, so rectangles toggled by the plain border handlers are not
                    // restored.
                    if (Max_Green > 1)
                        Value = 1;
                    else
                    {
                        Value = Math.Round(Max_Green / 2, 1);
                    }
                }
            }
        }

        private void Border_Blue_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (MainWindow.isDemo)
            {
                if (Max_Green == 0 && Max_Blue == 0 && Max_Orange == 0)
                {
                    rect_Green.Visibility = Visibility.Hidden;
                    rect_Blue.Visibility = Visibility.Visible;
                    rect_Orange.Visibility = Visibility.Hidden;
                    rect_Red.Visibility = Visibility.Hidden;
                }
                else
                {
                    // The value is placed just above Max_Green. If Max_Green is 3 and Max_Blue is
                    // 6, Value becomes 4. If the gap is 1 or less, the rounded midpoint is used: 3
                    // and 3.6 give 3.3.
                    if (Max_Blue - Max_Green > 1)
                        Value = Max_Green + 1;
                    else
                    {
                        Value = Math.Round((Max_Blue + Max_Green) / 2, 1);
                    }
                }
            }
        }

        private void Border_Orange_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (MainWindow.isDemo)
            {
                if (Max_Green == 0 && Max_Blue == 0 && Max_Orange == 0)
                {
                    rect_Green.Visibility = Visibility.Hidden;
                    rect_Blue.Visibility = Visibility.Hidden;
                    rect_Orange.Visibility = Visibility.Visible;
                    rect_Red.Visibility = Visibility.Hidden;
                }
                else
                {
                    // Same rule as the blue band, one step above Max_Blue. If Max_Blue is 6 and
                    // Max_Orange is 9, Value becomes 7. For 6 and 6.8, Value becomes 6.4.
                    if (Max_Orange - Max_Blue > 1)
                        Value = Max_Blue + 1;
                    else
                    {
                        Value = Math.Round((Max_Orange + Max_Blue) / 2, 1);
                    }
                }
            }
        }

        private void Border_Red_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (MainWindow.isDemo)
            {
                if (Max_Green == 0 && Max_Blue == 0 && Max_Orange == 0)
                {
                    rect_Green.Visibility = Visibility.Hidden;
                    rect_Blue.Visibility = Visibility.Hidden;
                    rect_Orange.Visibility = Visibility.Hidden;
                    rect_Red.Visibility = Visibility.Visible;
                }
                else
                {
                    // Max_Orange + 1 is always above Max_Orange, so red shows whenever the
                    // thresholds pass Inited.
                    Value = Max_Orange + 1;
                }
            }
        }
    }
}
