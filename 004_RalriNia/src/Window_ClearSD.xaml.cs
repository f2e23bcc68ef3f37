/*
 * Confirmation dialog for clearing the SD card. Confirm hides it and raises Ack(true), while
 * cancel and the close button only hide it, so subscribers hear nothing when the user refuses.
 * Hiding rather than closing lets the same instance be shown again.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

using RalriNia;
namespace RalriNia {
    /// <summary>
    /// Window_ClearSD.xaml 的交互逻辑
    /// </summary>
    public partial class Window_ClearSD : Window {
        public delegate void dAck(bool clear);
        public event dAck Ack;

        public Window_ClearSD() {
            InitializeComponent();
        }

        //确认的响应函数
        private void myButton_Clear_Click(object sender, EventArgs e)
        {
            Hide();
            if (Ack != null)
            {
                Ack(true);
            }
        }

        //取消的响应函数
        private void myButton_Cancel_Click(object sender, EventArgs e)
        {
            Hide();
        }

        //退出的响应函数
        private void mySystemBtn_Close_CallBack()
        {
            Hide();
        }

        /// <summary>
        /// Dragging anywhere on the window moves it.
        /// </summary>
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }
    }
}
