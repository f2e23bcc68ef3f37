/*
 * A status indicator control shows a caption, an icon and a colored dot for a detection result,
 * and can play a spinning animation. Text, Source and ResultLevel each store their value in a
 * field and push it straight to the named XAML elements. Start resets both angles, shows the two
 * ring paths and starts a 15 ms timer. Each tick moves onto the UI thread to advance the
 * rotations. Stop halts the timer, hides the rings and puts the icon back at zero rotation.
 */
using System;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace RalriNia.UserCtrl
{
    /// <summary>
    /// Detection_Item.xaml 的交互逻辑
    /// </summary>
    public partial class Detection_Item : UserControl
    {
        private string text= "温度报警";
        [System.ComponentModel.Description("显示文本")]
        [System.ComponentModel.DefaultValue(typeof(string), "温度报警")]
        public string Text
        {
            get { return text; }
            set
            {
                text = value;
                this.label1.Content = this.text;
            }
        }

        /// <summary>
        /// The bitmap is converted when the control is constructed, but image1 only takes its value
        /// from this field when the Source setter runs.
        /// </summary>
        ImageSource source = Algorithm.BitmapToImageSource(Properties.Resources.warning);
        [System.ComponentModel.Description("显示图片")]
        [System.ComponentModel.DefaultValue(typeof(ImageSource), "/RalriNia;component/Resources/warning.png")]
        public ImageSource Source
        {
            get { return source; }
            set
            {
                source = value;
                this.image1.Source = source;
            }
        }


        /// <summary>
        /// Gray is used for the caption at Green level. The other three brushes color the dot, and
        /// at Orange and Red they color the caption too.
        /// </summary>
        SolidColorBrush brush_Normal = new SolidColorBrush(Color.FromArgb(255, 101, 101, 101));
        SolidColorBrush brush_Green = new SolidColorBrush(Color.FromArgb(255, 45, 186, 32));
        SolidColorBrush brush_Orange = new SolidColorBrush(Colors.Orange);
        SolidColorBrush brush_Red = new SolidColorBrush(Colors.OrangeRed);
        public enum Level
        {
            Green,
            Orange,
            Red,
        }
        Level level = Level.Green;
        [System.ComponentModel.Description("结果等级")]
        [System.ComponentModel.DefaultValue(typeof(Level), "Green")]
        public Level ResultLevel
        {
            get { return level; }
            set
            {
                level = value;
                // Green paints only the dot green and keeps the caption gray, while Orange and Red
                // color both. A value cast from an integer outside the three members matches no
                // case and leaves the colors as they were.
                switch (level)
                {
                    case Level.Green:
                        this.ellipse3.Fill = brush_Green;
                        this.label1.Foreground = brush_Normal;
                        break;
                    case Level.Orange:
                        this.ellipse3.Fill = brush_Orange;
                        this.label1.Foreground = brush_Orange;
                        break;
                    case Level.Red:
                        this.ellipse3.Fill = brush_Red;
                        this.label1.Foreground = brush_Red;
                        break;
                }
            }
        }

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a pool thread, so the handler has to go through
        /// the Dispatcher to touch UI elements.
        /// </summary>
        System.Timers.Timer timer = new System.Timers.Timer(15);
        double angel_img = 0;
        double angel_Round = 0;
        public Detection_Item()
        {
            InitializeComponent();
            timer.Elapsed += Timer_Elapsed;
        }

        private void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            this.Dispatcher.Invoke(
               new Action(
                   delegate
                   {
                       // The ring angle grows by 10 degrees per tick without bound. The icon angle
                       // grows by 15 and is applied only while it is at most 360. The icon
                       // therefore turns once in 24 ticks (about 360 ms at 15 ms each) and then
                       // stays at 360 while the rings keep turning.
                       angel_Round += 10;
                       angel_img += 15;
                       // One transform instance is shared by both ring paths, so they turn
                       // together around the point (40,40).
                       RotateTransform rt = new RotateTransform(angel_Round, 40, 40);
                       path1.RenderTransform = rt;
                       path2.RenderTransform = rt;
                       if (angel_img <= 360)
                       {
                           image1.RenderTransform = new RotateTransform(angel_img, 20, 23);
                       }
                   }
                   )
               );
        }

        public void Start()
        {
            // Zeroing the angles makes each Start replay the single icon turn from the beginning
            // instead of continuing past 360.
            angel_img = 0;
            angel_Round = 0;
            path1.Visibility = Visibility.Visible;
            path2.Visibility = Visibility.Visible;
            timer.Start();
        }
        public void Stop()
        {
            timer.Stop();
            path1.Visibility = Visibility.Hidden;
            path2.Visibility = Visibility.Hidden;
            // The icon reset is repeated three times, 15 ms apart, which matches one timer
            // interval each. The sleeps block the calling thread for about 45 ms in total.
            for (int i = 0; i < 3; i++)
            {
                Thread.Sleep(15);
                image1.RenderTransform = new RotateTransform(0, 20, 23);
            }
        }
    }
}
