/*
 * Image-only title-bar button that shows a minimize or close glyph. It swaps between the normal
 * and hover images on mouse enter and leave, and on a left press it resets to the normal image and
 * raises the event that matches its Type. The four images are converted once per instance from
 * embedded bitmaps, and Type decides which pair the handlers use.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace RalriNia {
    /// <summary>
    ///  MySystemBtn.xaml 的交互逻辑
    /// </summary>
    public partial class MySystemBtn : UserControl {
        public delegate void dClick();
        public event dClick Minimize_CallBack;
        public event dClick Close_CallBack;
        public enum BtnType {
            Min, Close
        }
        /// <summary>
        /// Defaults to Close, which matches the DefaultValue declared on Type.
        /// </summary>
        private BtnType type = BtnType.Close;
        private ImageSource img_Min_Enter = Algorithm.BitmapToImageSource(Properties.Resources.Min_Enter);
        private ImageSource img_Min_Normal = Algorithm.BitmapToImageSource(Properties.Resources.Min_Normal);
        private ImageSource img_Close_Enter = Algorithm.BitmapToImageSource(Properties.Resources.Close_Enter);
        private ImageSource img_Close_Normal = Algorithm.BitmapToImageSource(Properties.Resources.Close_Normal);
        public MySystemBtn() {
            InitializeComponent();
        }
        [Description("按钮类型")]
        [System.ComponentModel.DefaultValue(typeof(BtnType), "Close")]
        public BtnType Type {
            get {
                return type;
            }
            set {
                type = value;
                // Reuses the leave handler to show the new type's normal image at once; that
                // handler ignores both arguments, so passing nulls is fine.
                btn_MouseLeave(null, null);
            }
        }
        private void btn_MouseEnter(object sender, MouseEventArgs e) {
            if (type == BtnType.Close) {
                btn.Source = img_Close_Enter;
            } else {
                btn.Source = img_Min_Enter;
            }
        }
        private void btn_MouseLeave(object sender, MouseEventArgs e) {
            if (type == BtnType.Close) {
                btn.Source = img_Close_Normal;
            } else {
                btn.Source = img_Min_Normal;
            }
        }
        private void btn_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            // The image goes back to normal before the callback, so the button does not stay
            // highlighted if the handler hides the window; with no subscribers nothing else
            // happens.
            if (type == BtnType.Close) {
                btn.Source = img_Close_Normal;
                if (Close_CallBack != null) {
                    Close_CallBack();
                }
            } else {
                btn.Source = img_Min_Normal;
                if (Minimize_CallBack != null) {
                    Minimize_CallBack();
                }
            }
        }
    }
}
