/*
 * Implements a WPF user control that shows an LED indicator next to a text label. Green, Red and
 * OFF show bitmap images that are loaded once per instance, and the image set depends on the LED
 * type. Gray, Orange and Blue hide the image and show ellipses instead. Each state method records
 * its state in a field that Status reads. Red blinks only when the caller keeps calling it,
 * because each call checks how much time has passed since the last toggle.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace RalriNia.UserCtrl
{
    /// <summary>
    /// MyLED.xaml 的交互逻辑
    /// </summary>
    public partial class MyLED : UserControl
    {
        #region 文本属性        

        private string text = "Label";
        [System.ComponentModel.Description("显示内容")]
        [DefaultValue(typeof(string), "Label")]
        public string Text
        {
            get { return text; }
            // The setter writes straight to the label, so label1 must exist, which means
            // InitializeComponent has already run.
            set { text = value; label1.Content = text; }
        }

        private double textFontSize = 14;
        [System.ComponentModel.Description("字体大小")]
        [DefaultValue(typeof(double), "14")]
        public double TextFontSize
        {
            get { return textFontSize; }
            set { textFontSize = value; label1.FontSize = textFontSize; }
        }

        private FontWeight textWeight = FontWeights.Normal;
        [System.ComponentModel.Description("字体粗细")]
        [DefaultValue(typeof(FontWeight), "Normal")]
        public FontWeight TextWeight
        {
            get { return textWeight; }
            set { textWeight = value; label1.FontWeight = textWeight; }
        }

        /// <summary>
        /// The default null brush leaves the label background transparent.
        /// </summary>
        private Brush textBackground = null;
        [System.ComponentModel.Description("文字背景")]
        [DefaultValue(typeof(Brush), "null")]
        public Brush TextBackground
        {
            get { return textBackground; }
            // This setter has side effects: it also sets a one-pixel bottom margin on the label
            // and a control height of 28. If Thickness is set afterwards, that margin is replaced.
            set { textBackground = value; label1.Background = textBackground; label1.Margin = new Thickness(0, 0, 0, 1); this.Height = 28; }
        }

        private Thickness thickness;
        [System.ComponentModel.Description("文字外边距")]
        public Thickness Thickness
        {
            get { return thickness; }
            // This replaces the whole label margin, including the bottom margin that
            // TextBackground sets. Whichever of the two is set last decides the margin.
            set { thickness = value; label1.Margin = thickness; }
        }

        #endregion

        /// <summary>
        /// The inner ellipse is made this much smaller than the outer one, which leaves a thin
        /// ring. For example, a 16-pixel LED gets a 14.5-pixel inner ellipse.
        /// </summary>
        private double round_width = 1.5;

        private LEDType type = LEDType.Alarm;
        [System.ComponentModel.Description("LED类型")]
        [DefaultValue(typeof(LEDType), "Alarm")]
        public LEDType Type
        {
            get { return type; }
            set
            {
                // Changing the type switches the image to that type's green picture, whatever the
                // current status is. It also forces the size to 16 for Alarm or 19 for Status,
                // which overrides any earlier LED_Size. All four ellipses are then resized to
                // match the image.
                type = value;
                if (type == LEDType.Alarm)
                {
                    image1.Source = img_Alarm_Green;
                    image1.Width = 16;
                    image1.Height = 16;
                }
                else
                {
                    image1.Source = img_Status_Green;
                    image1.Width = 19;
                    image1.Height = 19;
                }

                ellipse_MissBig.Width = image1.Width;
                ellipse_MissBig.Height = image1.Height;
                ellipse_MissSmall.Width = image1.Width - round_width;
                ellipse_MissSmall.Height = image1.Height - round_width;
                ellipse_Warning.Width = image1.Width;
                ellipse_Warning.Height = image1.Height;
                ellipse_Early_Warning.Width = image1.Width;
                ellipse_Early_Warning.Height = image1.Height;
            }
        }

        /// <summary>
        /// Because the Type setter resizes everything too, whichever of Type and LED_Size is set
        /// last decides the final size.
        /// </summary>
        private double ledSize = 16;
        [System.ComponentModel.Description("LED大小")]
        [DefaultValue(typeof(double), "16")]
        public double LED_Size
        {
            get { return ledSize; }
            set
            {
                // The inner ellipse size is taken from the image width just assigned, so it keeps
                // the round_width gap.
                ledSize = value;
                image1.Width = ledSize;
                image1.Height = ledSize;
                ellipse_MissBig.Width = ledSize;
                ellipse_MissBig.Height = ledSize;
                ellipse_MissSmall.Width = image1.Width - round_width;
                ellipse_MissSmall.Height = image1.Height - round_width;
                ellipse_Warning.Width = ledSize;
                ellipse_Warning.Height = ledSize;
                ellipse_Early_Warning.Width = ledSize;
                ellipse_Early_Warning.Height = ledSize;
            }
        }

        /// <summary>
        /// Only Red reads this flag. The other state methods show a steady picture.
        /// </summary>
        private bool isTwinkle = false;
        [System.ComponentModel.Description("报警是否闪烁")]
        [DefaultValue(typeof(bool), "false")]
        public bool IsTwinkle
        {
            get { return isTwinkle; }
            set { isTwinkle = value; }
        }

        /// <summary>
        /// This is a time in milliseconds. It is compared with the time elapsed since dt_Last, so
        /// it is the length of each red or off phase.
        /// </summary>
        private double twinkleTime = 500;
        [System.ComponentModel.Description("报警闪烁时间")]
        [DefaultValue(typeof(double), "500")]
        public double TwinkleTime
        {
            get { return twinkleTime; }
            set { twinkleTime = value; }
        }

        /// <summary>
        /// These images are built once per control, during field initialisation and before
        /// InitializeComponent. The state methods compare image1.Source against these exact
        /// instances by reference, so no new images should be created for the comparisons.
        /// </summary>
        private ImageSource img_Alarm_Green = Algorithm.BitmapToImageSource(Properties.Resources.Alarm_Green);

        private ImageSource img_Alarm_Red = Algorithm.BitmapToImageSource(Properties.Resources.Alarm_Red);

        private ImageSource img_Alarm_OFF = Algorithm.BitmapToImageSource(Properties.Resources.LED_off_mini);

        private ImageSource img_Status_Green = Algorithm.BitmapToImageSource(Properties.Resources.statue_Green);

        private ImageSource img_Status_Red = Algorithm.BitmapToImageSource(Properties.Resources.statue_Red);

        private ImageSource img_Status_OFF = Algorithm.BitmapToImageSource(Properties.Resources.LED_off);

        /// <summary>
        /// Each of the six state methods updates this field. Status only exposes it for reading.
        /// </summary>
        private LED_Status status = LED_Status.Green;

        [System.ComponentModel.Description("LED颜色状态")]
        [DefaultValue(typeof(LED_Status), "Green")]
        public LED_Status Status { get { return status; } }

        /// <summary>
        /// Holds the time of the last blink toggle. It starts at construction time, so a blinking
        /// Red called within TwinkleTime of construction does not change the picture yet.
        /// </summary>
        private DateTime dt_Last = DateTime.Now;


        public MyLED()
        {
            // This must come first, because Green uses image1, which the XAML markup creates.
            InitializeComponent();

            Green();
        }

        /// <summary>
        /// Shows the green picture for the current type. Each property is written only when it
        /// differs from the wanted value.
        /// </summary>
        public void Green()
        {
            status = LED_Status.Green;
            if (image1.Visibility != Visibility.Visible)
            {
                image1.Visibility = Visibility.Visible;
            }

            if (type == LEDType.Alarm)
            {
                if (image1.Source != img_Alarm_Green)
                {
                    image1.Source = img_Alarm_Green;
                }
            }
            else
            {
                if (image1.Source != img_Status_Green)
                {
                    image1.Source = img_Status_Green;
                }
            }
        }

        /// <summary>
        /// Shows red. When IsTwinkle is set, the picture alternates between red and the off
        /// picture, but it changes only on a call made at least TwinkleTime after the previous
        /// toggle.
        /// </summary>
        public void Red()
        {
            status = LED_Status.Red;
            if (image1.Visibility != Visibility.Visible)
            {
                image1.Visibility = Visibility.Visible;
            }

            if (type == LEDType.Alarm)
            {
                if (isTwinkle)
                {
                    // Worked example: with TwinkleTime at 500 and Red called every 100 ms, every
                    // fifth call toggles the picture, giving roughly 500 ms of red and 500 ms of
                    // off.
                    if ((DateTime.Now - dt_Last).TotalMilliseconds >= twinkleTime)
                    {
                        dt_Last = DateTime.Now;
                        // A null source shows red first.
                        if (image1.Source == null)
                        {
                            image1.Source = img_Alarm_Red;
                        }
                        else
                        {
                            // Any source other than red, such as the green picture left by Green,
                            // also goes to red. Only red goes to off.
                            if (image1.Source == img_Alarm_Red)
                            {
                                image1.Source = img_Alarm_OFF;
                            }
                            else
                            {
                                image1.Source = img_Alarm_Red;
                            }
                        }
                    }
                }
                else
                {
                    // Without blinking, the picture stays on steady red and is not reassigned when
                    // it is already red.
                    if (image1.Source != img_Alarm_Red)
                    {
                        image1.Source = img_Alarm_Red;
                    }
                }
            }
            else
            {
                if (isTwinkle)
                {
                    // This is the same toggling as the Alarm branch, but with the Status type's
                    // red and off pictures.
                    if ((DateTime.Now - dt_Last).TotalMilliseconds >= twinkleTime)
                    {
                        dt_Last = DateTime.Now;
                        if (image1.Source == null)
                        {
                            image1.Source = img_Status_Red;
                        }
                        else
                        {
                            if (image1.Source == img_Status_Red)
                            {
                                image1.Source = img_Status_OFF;
                            }
                            else
                            {
                                image1.Source = img_Status_Red;
                            }
                        }
                    }
                }
                else
                {
                    if (image1.Source != img_Status_Red)
                    {
                        image1.Source = img_Status_Red;
                    }
                }
            }
        }

        /// <summary>
        /// Shows the off picture for the current type, which is the small one for Alarm and the
        /// full-size one for Status. Like Green, it only makes the image visible.
        /// </summary>
        public void OFF()
        {
            status = LED_Status.OFF;
            if (image1.Visibility != Visibility.Visible)
            {
                image1.Visibility = Visibility.Visible;
            }

            if (type == LEDType.Alarm)
            {
                if (image1.Source != img_Alarm_OFF)
                {
                    image1.Source = img_Alarm_OFF;
                }
            }
            else
            {
                if (image1.Source != img_Status_OFF)
                {
                    image1.Source = img_Status_OFF;
                }
            }
        }

        /// <summary>
        /// Hides the image and the two filled ellipses, and shows the outer and inner ellipses
        /// together as a ring. Unlike Orange and Blue, it writes every visibility without checking
        /// it first.
        /// </summary>
        public void Gray()
        {
            status = LED_Status.Gray;
            image1.Visibility = Visibility.Hidden;

            ellipse_Warning.Visibility = Visibility.Hidden;
            ellipse_Early_Warning.Visibility = Visibility.Hidden;
            ellipse_MissBig.Visibility = Visibility.Visible;
            ellipse_MissSmall.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Hides the image and every other ellipse, then shows only ellipse_Warning. Each write is
        /// skipped when the value already matches.
        /// </summary>
        public void Orange()
        {
            status = LED_Status.Orange;

            if (image1.Visibility != Visibility.Hidden)
                image1.Visibility = Visibility.Hidden;

            if (ellipse_MissBig.Visibility != Visibility.Hidden)
                ellipse_MissBig.Visibility = Visibility.Hidden;

            if (ellipse_MissSmall.Visibility != Visibility.Hidden)
                ellipse_MissSmall.Visibility = Visibility.Hidden;

            if (ellipse_Early_Warning.Visibility != Visibility.Hidden)
                ellipse_Early_Warning.Visibility = Visibility.Hidden;

            if (ellipse_Warning.Visibility != Visibility.Visible)
                ellipse_Warning.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// This mirrors Orange but shows only ellipse_Early_Warning.
        /// </summary>
        public void Blue()
        {
            status = LED_Status.Blue;

            if (image1.Visibility != Visibility.Hidden)
                image1.Visibility = Visibility.Hidden;

            if (ellipse_MissBig.Visibility != Visibility.Hidden)
                ellipse_MissBig.Visibility = Visibility.Hidden;

            if (ellipse_MissSmall.Visibility != Visibility.Hidden)
                ellipse_MissSmall.Visibility = Visibility.Hidden;

            if (ellipse_Warning.Visibility != Visibility.Hidden)
                ellipse_Warning.Visibility = Visibility.Hidden;

            if (ellipse_Early_Warning.Visibility != Visibility.Visible)
                ellipse_Early_Warning.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// LED样式
        /// </summary>
        public enum LEDType
        {
            /// <summary>
            /// 状态
            /// </summary>
            Status = 0,
            /// <summary>
            /// 报警
            /// </summary>
            Alarm = 1
        }

        /// <summary>
        /// LED状态
        /// </summary>
        public enum LED_Status
        {
            /// <summary>
            /// Green, Red and OFF are drawn with bitmap images. Gray, Orange and Blue are drawn
            /// with ellipses.
            /// </summary>
            Green = 0,
            Red = 1,
            OFF = 2,
            Gray = 3,
            Orange = 4,
            Blue = 5
        }
    }
}
