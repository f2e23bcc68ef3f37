/*
 * An image-backed button shows its caption over a bitmap that switches between a normal and a
 * hover image. Enable governs all behavior. When it is false, the image is removed, the label is
 * disabled and the mouse handlers do nothing, so Click cannot fire. A left press swaps back to the
 * normal image before raising Click.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace RalriNia.UserCtrl
{
    /// <summary>
    /// MyButton.xaml 的交互逻辑
    /// </summary>
    public partial class MyButton : UserControl
    {
        private string text = "确定";

        [System.ComponentModel.Description("显示内容")]
        [System.ComponentModel.DefaultValue(typeof(string), "确定")]
        public string Text
        {
            get { return text; }
            set
            {
                text = value;
                this.label_OK.Content = this.text;
            }
        }
        private double textFontSize = 14;
        [System.ComponentModel.Description("字体大小")]
        [System.ComponentModel.DefaultValue(typeof(double), "14")]
        public double TextFontSize
        {
            get { return textFontSize; }
            set
            {
                textFontSize = value;
                this.label_OK.FontSize = textFontSize;
            }
        }

        bool enable = true;
        [System.ComponentModel.Description("字体大小")]
        [System.ComponentModel.DefaultValue(typeof(bool), "True")]
        public bool Enable 
        {
           
            get { return enable; }
            set
            {
                // Enabling shows the normal image even if the pointer is already over the control,
                // and the hover image returns only on the next MouseEnter.
                enable = value;
                if (enable)
                {
                    this.btn.Source = img_Normal;
                }
                else
                {
                    this.btn.Source = null;
                }

                this.label_OK.IsEnabled = enable;
            }
        }


        

        /// <summary>
        /// Raised with null EventArgs, so handlers should not rely on e.
        /// </summary>
        public event EventHandler Click;//定义事件

        /// <summary>
        /// Both bitmaps are converted once per control instance and reused for every hover change.
        /// </summary>
        System.Windows.Media.ImageSource img_Enter = Algorithm.BitmapToImageSource(Properties.Resources.btn_Enter);
        System.Windows.Media.ImageSource img_Normal = Algorithm.BitmapToImageSource( Properties.Resources.btn_Normal);

        public MyButton()
        {
            InitializeComponent();
        }

        private void UserControl_MouseEnter(object sender, MouseEventArgs e)
        {
            if (Enable)
            {
                this.btn.Source = img_Enter;
            }
            
        }

        private void UserControl_MouseLeave(object sender, MouseEventArgs e)
        {
            if (Enable)
            {
                this.btn.Source = img_Normal;
            }
        }

        private void UserControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (Enable)
            {
                this.btn.Source = img_Normal;
                if (Click != null)
                    Click(this, null);
            }
        }


    }
}
