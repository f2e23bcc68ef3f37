/*
 * A horizontal bar that shows a 0–100 value as the width of its fill rectangle and shows a status
 * by that rectangle's colour. Value keeps the percentage and turns it into pixels from the
 * control's current ActualWidth, so a resize runs the setter again to rescale the fill. BarStatue
 * maps each Statue to a colour through ForeColor, and Red, Orange, Green and Blue are shortcuts
 * that set BarStatue.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace RalriNia.UserCtrl
{
    /// <summary>
    /// MyTemperatureBar.xaml 的交互逻辑
    /// </summary>
    public partial class MyTemperatureBar : UserControl
    {
        public MyTemperatureBar()
        {
            // InitializeComponent must run before any setter here, because the setters write to
            // rectangle1.
            InitializeComponent();

            // The colour field starts as Red while the status starts as Normal, and the BarStatue
            // setter ignores an unchanged status, so Normal's green has to be applied directly
            // here.
            ForeColor = Colors.Green;
        }

        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Running the setter again with the stored percentage recomputes the fill for the new
            // ActualWidth.
            Value = recWidth;
        }

        /// <summary>
        /// Holds the clamped percentage from 0 to 100, not a pixel width.
        /// </summary>
        double recWidth = 0d;
        [Description("值"), DefaultValue(typeof(double), "0")]
        public double Value
        {
            get { return recWidth; }
            set
            {
                // Out-of-range input is clamped, not rejected: 150 becomes 100 and -5 becomes 0.
                if (value > 100)
                {
                    recWidth = 100d;
                }
                else if (value < 0)
                {
                    recWidth = 0d;
                }
                else
                {
                    recWidth = value;
                }
                // Fill width is a share of the control's actual width, so 40 on a 200-wide control gives
                // 80.
                rectangle1.Width = this.ActualWidth * recWidth / 100d;
            }
        }

        Color foreColor = Colors.Red;
        [Description("前景色"), DefaultValue(typeof(Color), "Red")]
        public Color ForeColor
        {
            get { return foreColor; }
            set
            {
                foreColor = value;
                // Each assignment builds a new brush for the fill rectangle.
                rectangle1.Fill = new SolidColorBrush(foreColor);
            }
        }

        Statue barStatue = Statue.Normal;
        [Description("是否报警。true-报警；false-预警；null-正常"), DefaultValue(typeof(Statue), "Normal")]
        public Statue BarStatue
        {
            get { return barStatue; }
            set
            {
                // A repeated status does nothing, so a colour set straight through ForeColor stays
                // until the status really changes.
                if (barStatue != value)
                {
                    barStatue = value;
                    switch (barStatue)
                    {
                        case Statue.Alarm:
                            ForeColor = Colors.Red;
                            break;
                        case Statue.Early_Warning:
                            ForeColor = Colors.Blue;
                            break;
                        case Statue.Normal:
                            ForeColor = Colors.Green;
                            break;
                        case Statue.Warning:
                            ForeColor = Colors.Orange;
                            break;
                    }
                }

            }
        }

        public enum Statue
        {
            Normal,
            Alarm,
            Warning,
            Early_Warning
        }

        /// <summary>
        /// Each helper is named after the colour its status produces in the BarStatue setter.
        /// </summary>
        public void Red()
        {
            BarStatue = Statue.Alarm;
        }

        public void Orange()
        {
            BarStatue = Statue.Warning;
        }

        public void Green()
        {
            BarStatue = Statue.Normal;
        }

        public void Blue()
        {
            BarStatue = Statue.Early_Warning;
        }
    }
}
