/*
 * Draws a two-state switch. The Pump, Start, Start_Mini and Red types show an image inside a frame
 * made of two ellipses and a rectangle, and CheckBox shows an ON/OFF label instead. The BtnType
 * setter fixes the size and frame width for the type and chooses which parts are visible. It then
 * re-runs the IsChecked setter and the mouse-leave handler so that the image, label and stroke
 * match the new type. A left click toggles IsChecked when ClickChangeChecked is set, then raises
 * Click, but only while Enable is true. The Loaded handler assigns BtnType to itself so that this
 * setup runs once the control is loaded.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace RalriNia.UserCtrl
{
    /// <summary>
    /// MySwitchButton.xaml 的交互逻辑
    /// </summary>
    public partial class MySwitchButton : UserControl
    {
        [Description("按钮类型"), DefaultValue(typeof(ButtonType), "Pump")]
        public ButtonType BtnType
        {
            get { return btnType; }
            set
            {
                btnType = value;
                // CheckBox has no size case, so these stay 0. They are applied only in the
                // non-CheckBox branch, so a CheckBox keeps its own size and the previous
                // frameWidth.
                double btn_height = 0;
                double btn_width = 0;
                if (btnType == ButtonType.Pump)
                {
                    btn_height = 22;
                    btn_width = 58;
                    frameWidth = 0.5;
                }
                else if (btnType == ButtonType.Start)
                {
                    btn_height = 90;
                    btn_width = 90;
                    frameWidth = 1;
                }
                else if (btnType == ButtonType.Start_Mini)
                {
                    btn_height = 60;
                    btn_width = 60;
                    frameWidth = 1;
                }
                else if (btnType == ButtonType.Red)
                {
                    btn_height = 24;
                    btn_width = 80;
                    frameWidth = 0.5;
                }

                if (btnType == ButtonType.CheckBox)
                {
                    lb_Check.Visibility = Visibility.Visible;
                    image1.Visibility = Visibility.Hidden;
                    ellipse1.Visibility = Visibility.Hidden;
                    ellipse2.Visibility = Visibility.Hidden;
                    rectangle1.Visibility = Visibility.Hidden;
                }
                else
                {
                    lb_Check.Visibility = Visibility.Hidden;
                    image1.Visibility = Visibility.Visible;
                    ellipse1.Visibility = Visibility.Visible;
                    ellipse2.Visibility = Visibility.Visible;
                    rectangle1.Visibility = Visibility.Visible;

                    // Setting Height and Width explicitly is what UserControl_SizeChanged reads to
                    // lay out the frame and the image.
                    this.Height = btn_height;
                    this.Width = btn_width;
                }
              
                // Assigning the stored state back runs the setter, which picks the image or label
                // for the new type. The mouse-leave handler ignores its arguments, so calling it
                // with nulls just resets the stroke.
                IsChecked = isChecked;
                UserControl_MouseLeave(null, null);
            }
        }
        private ButtonType btnType = ButtonType.Pump;

        private double frameWidth = 0.5; 

        /// <summary>
        /// Lays out the frame from the explicit Height and Width. For a Pump at 22x58, column1 and
        /// column3 are 11 and column2 is 36, the ellipses are 22x22 and the rectangle is 36x22. The
        /// image is 57x21, inset by frameWidth 0.5 on each side.
        /// </summary>
        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        { 
            double height = this.Height;
            double width = this.Width;

            image1.Width = width - frameWidth * 2;
            image1.Height = height - frameWidth * 2;

            column1.Width = new GridLength(height / 2);
            column3.Width = new GridLength(height / 2);
            column2.Width = new GridLength(width - height);

            ellipse1.Height = height;
            ellipse1.Width = height;
            ellipse2.Height = height;
            ellipse2.Width = height;
            rectangle1.Height = height;
            rectangle1.Width = width - height;
        }

        /// <summary>
        /// Each instance converts these bitmaps into image sources once, when the field is
        /// initialised. IsChecked then swaps between them.
        /// </summary>
        private ImageSource img_pump_ON = Algorithm.BitmapToImageSource(RalriNia.Properties.Resources.pump_ON);
        private ImageSource img_pump_OFF = Algorithm.BitmapToImageSource(RalriNia.Properties.Resources.pump_OFF);
        private ImageSource img_Enable_ON = Algorithm.BitmapToImageSource(RalriNia.Properties.Resources.Enable_ON);
        private ImageSource img_Enable_OFF = Algorithm.BitmapToImageSource(RalriNia.Properties.Resources.Enable_OFF2);
        private ImageSource img_Start_ON = Algorithm.BitmapToImageSource(RalriNia.Properties.Resources.Start_ON);
        private ImageSource img_Start_OFF = Algorithm.BitmapToImageSource(RalriNia.Properties.Resources.Start_OFF);

        /// <summary>
        /// A null stroke draws nothing, so the frame outline appears only while the pointer is over
        /// the control.
        /// </summary>
        private SolidColorBrush brush_Normal = null;
        private SolidColorBrush brush_Enter = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 95, 159, 205));

        /// <summary>
        /// The setter has no equality check, so every assignment re-applies the visuals. The
        /// BtnType setter and the Loaded handler rely on this.
        /// </summary>
        [Description("是否选中"), DefaultValue(typeof(bool), "true")]
        public bool IsChecked
        {
            get { return isChecked; }
            set
            {
                isChecked = value;
                if (isChecked)
                {
                    if (btnType == ButtonType.Pump)
                    {
                        image1.Source = img_pump_ON;
                    }
                    else if (btnType == ButtonType.Start)
                    {
                        image1.Source = img_Start_ON;
                    }
                    else if (btnType == ButtonType.Start_Mini)
                    {
                        // Start_Mini uses the same images as Start and differs only in size.
                        image1.Source = img_Start_ON;
                    }
                    else if (btnType == ButtonType.Red)
                    {
                        image1.Source = img_Enable_ON;
                    }
                    else if (btnType == ButtonType.CheckBox)
                    {
                        lb_Check.Background = new SolidColorBrush(Colors.White);
                        lb_Check.Content = "ON";
                    }
                }
                else
                {
                    if (btnType == ButtonType.Pump)
                    {
                        image1.Source = img_pump_OFF;
                    }
                    else if (btnType == ButtonType.Start)
                    {
                        image1.Source = img_Start_OFF;
                    }
                    else if (btnType == ButtonType.Start_Mini)
                    {
                        image1.Source = img_Start_OFF;
                    }
                    else if (btnType == ButtonType.Red)
                    {
                        image1.Source = img_Enable_OFF;
                    }
                    else if (btnType == ButtonType.CheckBox)
                    {
                        lb_Check.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 210, 210, 210));
                        lb_Check.Content = "OFF";
                    }
                }
            }
        }
        private bool isChecked = true; 
           
        [Description("是否可用"), DefaultValue(typeof(bool), "true")]
        public bool Enable
        {
            get { return enable; }
            set
            {
                enable = value;
                // CheckBox disables its label, and the other types dim the image to 0.4 opacity.
                // The stroke is not changed here, so a control disabled while hovered keeps its
                // hover outline.
                if (enable)
                {
                    if (btnType == ButtonType.CheckBox)
                    {
                        lb_Check.IsEnabled = true;
                    }
                    else
                    {
                        image1.Opacity = 1;
                    }
                }
                else
                {
                    if (btnType == ButtonType.CheckBox)
                    {
                        lb_Check.IsEnabled = false;
                    }
                    else
                    {
                        image1.Opacity = 0.4;
                    }
                }
            }
        }
        private bool enable = true;

        [Description("点击是否切换选中状态"), DefaultValue(typeof(bool), "true")]
        public bool ClickChangeChecked
        {
            get { return clickChangeChecked; }
            set
            {
                clickChangeChecked = value;
            }
        }
        private bool clickChangeChecked = true;

        public event EventHandler Click;

        /// <summary>
        /// Start and Start_Mini differ only in size, 90 versus 60. CheckBox is the only type that
        /// shows lb_Check instead of the image and frame.
        /// </summary>
        public enum ButtonType
        {
            Pump = 0,
            Start = 1,
            Start_Mini = 2,
            Red = 3,
            CheckBox = 4
        }

        public MySwitchButton()
        {
            InitializeComponent();
        }

        private void UserControl_MouseEnter(object sender, MouseEventArgs e)
        {
            // While disabled, hover leaves the stroke unchanged.
            if (Enable)
            {
                if (btnType == ButtonType.CheckBox)
                {
                    lb_Check.BorderBrush = new SolidColorBrush(Colors.Blue);
                }
                else
                {
                    ellipse1.Stroke = brush_Enter;
                    ellipse2.Stroke = brush_Enter;
                    rectangle1.Stroke = brush_Enter;
                }
            }
        }

        private void UserControl_MouseLeave(object sender, MouseEventArgs e)
        {
            if (Enable)
            {
                if (btnType == ButtonType.CheckBox)
                {
                    lb_Check.BorderBrush = new SolidColorBrush(Colors.Gray);
                }
                else
                {
                    ellipse1.Stroke = brush_Normal;
                    ellipse2.Stroke = brush_Normal;
                    rectangle1.Stroke = brush_Normal;
                }
            }
        }

        /// <summary>
        /// The state is toggled before Click is raised, so a Click handler reads the new IsChecked.
        /// Click is raised with null event args.
        /// </summary>
        private void UserControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (Enable)
            {
                if (ClickChangeChecked)
                {
                    if (isChecked)
                    {
                        IsChecked = false;
                    }
                    else
                    {
                        IsChecked = true;
                    }
                }

                if (Click != null)
                {
                    Click(this, null);
                }
            }
        }

        /// <summary>
        /// Because the BtnType setter has no equality check, this self-assignment re-runs the whole
        /// type setup: size, visible parts, check visuals and stroke.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            BtnType = BtnType; //在控件前端更改属性失效了，必须后台更改
        }
    }
}
