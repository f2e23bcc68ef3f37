/*
 * Tab-style header button. Moving the mouse in or out changes the grid background, and a left
 * press raises Click. IsChecked only changes the look, with an underline border and bold text. The
 * control never sets IsChecked itself, so the host has to set it after Click.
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
    /// MyHeaderButton.xaml 的交互逻辑
    /// 标题栏的页签按钮: 选中时显示下划线, 点击触发 Click (选中状态由宿主设置)
    /// </summary>
    public partial class MyHeaderButton : UserControl
    {
        private string text = "Button";
        private bool isChecked = false;
        /// <summary>
        /// An alpha of 40 out of 255 gives a faint blue hover tint over the transparent normal
        /// background.
        /// </summary>
        private SolidColorBrush brush_Enter = new SolidColorBrush(Color.FromArgb(40, 95, 159, 205));
        private SolidColorBrush brush_Normal = new SolidColorBrush(Colors.Transparent);

        public event EventHandler Click;

        [Description("显示内容"), DefaultValue(typeof(string), "Button")]
        public string Text
        {
            get { return text; }
            set
            {
                text = value;
                label1.Content = text;
            }
        }

        [Description("是否选中"), DefaultValue(typeof(bool), "false")]
        public bool IsChecked
        {
            get { return isChecked; }
            set
            {
                isChecked = value;
                // Hidden rather than Collapsed keeps the underline's space, so the layout does not
                // shift when the selection changes.
                border_Checked.Visibility = isChecked ? Visibility.Visible : Visibility.Hidden;
                label1.FontWeight = isChecked ? FontWeights.Bold : FontWeights.Normal;
            }
        }

        public MyHeaderButton()
        {
            InitializeComponent();
        }

        private void UserControl_MouseEnter(object sender, MouseEventArgs e)
        {
            grid1.Background = brush_Enter;
        }

        private void UserControl_MouseLeave(object sender, MouseEventArgs e)
        {
            grid1.Background = brush_Normal;
        }

        /// <summary>
        /// Click fires on the press, not on release, so the mouse does not have to be released over
        /// the control.
        /// </summary>
        private void UserControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (Click != null)
            {
                // The sender is this control and the event args are null, so handlers must not
                // read e.
                Click(this, null);
            }
        }
    }
}
