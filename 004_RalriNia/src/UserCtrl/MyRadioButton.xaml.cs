/*
 * Check box-like control that swaps among four images, checked or unchecked, each in a normal and
 * a mouse-over form. Mouse enter and leave pick the image from isChecked. A left click flips the
 * state through IsChecked when ClickChangeChecked allows it, then raises Click. Text, font size
 * and margin setters write straight to label1.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using RalriNia.Properties;
using System.ComponentModel;

namespace RalriNia.UserCtrl
{
    /// <summary>
    /// MyRadioButton.xaml 的交互逻辑
    /// </summary>
    public partial class MyRadioButton : UserControl
    {
        #region---变量声明---
        #region---私有变量---
        private string text = "外控";
        private double textFontSize = 14;
        /// <summary>
        /// Left at its default until assigned, so label1 keeps the margin from its markup until
        /// Thickness is set.
        /// </summary>
        private Thickness thickness;
        private bool isChecked = true;
        private bool clickChangeChecked = true;
        #endregion
        #region---对外暴露变量---
        #region---显示内容---
        [Description("显示内容"), DefaultValue(typeof(string), "外控")]
        public string Text
        {
            get { return text; }
            set
            {
                text = value;
                label1.Content = text;
            }
        }
        #endregion
        #region--字体大小
        [Description("字体大小"), DefaultValue(typeof(double), "14")]
        public double TextFontSize
        {
            get { return textFontSize; }
            set
            {
                textFontSize = value;
                label1.FontSize = textFontSize;
            }
        }
        #endregion
        #region---文字外边距---
        [Description("文字外边距")]
        public Thickness Thickness
        {
            get { return thickness; }
            set
            {
                thickness = value;
                label1.Margin = thickness;
            }
        }
        #endregion
        #region---是否选中
        [Description("是否选中"), DefaultValue(typeof(bool), "true")]
        public bool IsChecked
        {
            get { return isChecked; }
            set
            {
                isChecked = value;
                // Reuses the mouse-leave handler to refresh the image, so after any change, a
                // click included, the normal image shows even while the pointer is over the
                // control.
                UserControl_MouseLeave(null, null);
            }
        }
        #endregion
        #region---是否可以通过点击来切换选中状态---
        [Description("点击是否切换选中状态"), DefaultValue(typeof(bool), "true")]
        public bool ClickChangeChecked
        {
            get { return clickChangeChecked; }
            // When false, a click raises Click but leaves the checked state unchanged.
            set { clickChangeChecked = value; }
        }
        #endregion
        #endregion
        #region---对内私有变量---
        /// <summary>
        /// Each instance converts the four resource bitmaps once when it is created; the handlers
        /// then only swap references.
        /// </summary>
        System.Windows.Media.ImageSource img_check_Normal = Algorithm.BitmapToImageSource(Properties.Resources.check_Normal);
        System.Windows.Media.ImageSource img_check_Enter = Algorithm.BitmapToImageSource(Properties.Resources.check_Enter);
        System.Windows.Media.ImageSource img_uncheck_Normal = Algorithm.BitmapToImageSource(Properties.Resources.uncheck_Normal);
        System.Windows.Media.ImageSource img_uncheck_Enter = Algorithm.BitmapToImageSource(Properties.Resources.uncheck_Enter);
        #endregion
        #endregion
        #region---初始化---
        #region---构造初始化---
        public MyRadioButton()
        {
            InitializeComponent();
            // Set after InitializeComponent, so this height replaces any height given in the
            // control's markup.
            this.Height = 20;
        }
        #endregion
        #endregion

        public event EventHandler Click;
        #region---事件---
        #region---点击---
        private void UserControl_MouseEnter(object sender, MouseEventArgs e)
        {
            if (isChecked)
            {
                image1.Source = img_check_Enter;
            }
            else
            {
                image1.Source = img_uncheck_Enter;
            }
        }

        private void UserControl_MouseLeave(object sender, MouseEventArgs e)
        {
            if (isChecked)
            {
                image1.Source = img_check_Normal;
            }
            else
            {
                image1.Source = img_uncheck_Normal;
            }
        }

        private void UserControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (clickChangeChecked)
            {
                if (isChecked)
                {
                    // Going through the property rather than the field updates the image too.
                    IsChecked = false;
                }
                else
                {
                    IsChecked = true;
                }
            }
            if (Click != null)
            {
                // Handlers receive the control as sender and null EventArgs.
                Click(this, null);
            }
        }
        #endregion
        #endregion
    }
}
