/*
 * A pill-shaped clickable bar shows an optional icon and a caption, drawn as two stacked rounded
 * paths whose offset forms the border. Text, TextFontSize, ImageWidth and ImageHeight read back
 * from the live XAML elements in their getters, while Source, BorderWidth and IsShowImage return
 * their fields. When the size or BorderWidth changes, ReShow rebuilds the outer path with gap 0
 * and the inner one inset by the border width. Mouse enter and leave swap the caption and inner
 * fill brushes, and a left button press restores the leave colors and raises Click.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace RalriNia.UserCtrl
{
    /// <summary>
    /// MyBarButton.xaml 的交互逻辑
    /// </summary>
    public partial class MyBarButton : UserControl
    {
        private string text = "查看详情";

        [System.ComponentModel.Description("显示内容")]
        [System.ComponentModel.DefaultValue(typeof(string), "查看详情")]
        public string Text
        {
            get
            {
                // The getter resyncs the field from the label, so content set directly on label1
                // is what comes back.
                text = this.label1.Content.ToString();
                return text;
            }
            set
            {
                text = value;
                this.label1.Content = this.text;
            }
        }
        private double textFontSize = 26;
        [System.ComponentModel.Description("字体大小")]
        [System.ComponentModel.DefaultValue(typeof(double), "26")]
        public double TextFontSize
        {
            get
            {
                textFontSize = this.label1.FontSize;
                return textFontSize;
            }
            set
            {
                textFontSize = value;
                this.label1.FontSize = textFontSize;
            }
        }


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


        double imageWidth = 48;
        [System.ComponentModel.Description("图片宽度")]
        [System.ComponentModel.DefaultValue(typeof(double), "48")]
        public double ImageWidth
        {
            get
            {
                // The field is refreshed from image1 on every read, so the default 48 only matters
                // until the first get or set.
                imageWidth = this.image1.Width;
                return imageWidth;
            }
            set
            {
                imageWidth = value;
                this.image1.Width = imageWidth;
            }
        }
        double imageHeight= 48;
        [System.ComponentModel.Description("图片高度")]
        [System.ComponentModel.DefaultValue(typeof(double), "48")]
        public double ImageHeight
        {
            get
            {
                imageHeight = this.image1.Height;
                return imageHeight;
            }
            set
            {
                imageHeight = value;
                this.image1.Height = imageHeight;
            }
        }

        double borderWidth = 3;	
        [System.ComponentModel.Description("边宽")]
        [System.ComponentModel.DefaultValue(typeof(double), "3")]
        public double BorderWidth
        {
            get { return borderWidth; }
            // Changing the border redraws both paths at once instead of waiting for the next
            // SizeChanged.
            set { borderWidth = value; ReShow(); }
        }

        bool isShowImage = true;	
        [System.ComponentModel.Description("是否显示图标")]
        [System.ComponentModel.DefaultValue(typeof(bool), "true")]
        public bool IsShowImage
        {
            get { return isShowImage; }
            set
            {
                isShowImage = value;
                if (isShowImage)
                {
                    // The icon column is either a fixed 48 pixels or collapsed to 0. ImageWidth
                    // does not change this column width.
                    column_image.Width = new GridLength(48);
                }
                else
                {
                    column_image.Width = new GridLength(0);
                }
            }
        }

        /// <summary>
        /// Raised from the left button press with null event args, so handlers must not read e.
        /// </summary>
        [System.ComponentModel.Category("Behavior")]
        public event RoutedEventHandler Click;//定义事件

        SolidColorBrush brush_Enter = new SolidColorBrush(Color.FromArgb(255, 91, 204, 48));
        SolidColorBrush brush_Leave = new SolidColorBrush(Color.FromArgb(255, 0, 188, 0));
        SolidColorBrush brush_bg_Enter = new SolidColorBrush(Color.FromArgb(255, 254, 254, 254));
        SolidColorBrush brush_bg_Leave = new SolidColorBrush(Color.FromArgb(255, 237, 237, 237));
        
        public MyBarButton()
        {
            InitializeComponent();
        }

       

        /// <summary>
        /// ActualWidth and ActualHeight are only meaningful after layout, so the geometry is
        /// rebuilt on every size change.
        /// </summary>
        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            ReShow();
        }

        private void ReShow()
        {
            path1.Data =GetGeometry(0);
            path2.Data = GetGeometry(this.borderWidth);
        }
        /// <summary>
        /// Builds a closed stadium shape from a top line, a right arc, a bottom line and a left
        /// arc. For ActualHeight 40, ActualWidth 200 and gap 3, the values are r1 = 20, width =
        /// 180, height = 37 and r2 = 17. The figure runs from (20,3) to (180,3), arcs with radius
        /// 17 to (180,37), goes back to (20,37) and arcs to (20,3). With gap 0, r2 equals r1 and
        /// the shape touches all four edges.
        /// </summary>
        private PathGeometry GetGeometry(double gap)
        {
            double r1 = this.ActualHeight / 2;
            double width = this.ActualWidth - r1;
            double g1 = gap;
            double height = this.ActualHeight - gap;
            double r2 = (this.ActualHeight - gap * 2) / 2;

            PathGeometry pg = new PathGeometry();
            PathFigure pf = new PathFigure();
            pf.IsClosed = true;
            pf.StartPoint = new Point(r1, g1);
            PathSegmentCollection psc = new PathSegmentCollection();
            psc.Add(new LineSegment() { Point = new Point(width, g1) });
            // The radius r2 is half the vertical span from g1 to height (34 / 2 = 17 in the
            // example), so each arc joins the two straight edges exactly.
            psc.Add(new ArcSegment(new Point(width, height), new Size(r2, r2), 0, true, SweepDirection.Clockwise, true));
            psc.Add(new LineSegment() { Point = new Point(r1, height) });
            psc.Add(new ArcSegment(new Point(r1, g1), new Size(r2, r2), 0, true, SweepDirection.Clockwise, true));
            pf.Segments = psc;
            pg.Figures = new PathFigureCollection() { pf };
            return pg;
        }

        private void UserControl_MouseEnter(object sender, MouseEventArgs e)
        {
            // These are the hover colors. MouseLeave puts back the leave brushes, which is also
            // the state the press handler returns to.
            this.label1.Foreground = brush_Enter;
            this.path2.Fill = brush_bg_Enter;
        }

        private void UserControl_MouseLeave(object sender, MouseEventArgs e)
        {
            this.label1.Foreground = brush_Leave;
            this.path2.Fill =brush_bg_Leave;
        }

        private void UserControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.label1.Foreground = brush_Leave;
            this.path2.Fill = brush_bg_Leave;

            // The null check covers the case where no handler has been attached.
            if (Click != null)
                Click(this, null);
        }


    }
}
