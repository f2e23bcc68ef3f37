/*
 * Asks the user to connect the external control line. Start hides the window and raises
 * Start_CallBack with true, and Cancel hides it and raises Cancel_CallBack. Either event may have
 * no handler.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace RalriNia
{
    /// <summary>
    /// 外控线检测提示：确认外控线已接好后开始，取消则返回
    /// </summary>
    public partial class Window_OuterLine_Tip : Window
    {
        public delegate void dCancel();
        public delegate void dAck(bool isOver);
        public event dCancel Cancel_CallBack;
        public event dAck Start_CallBack;

        public Window_OuterLine_Tip()
        {
            InitializeComponent();
            if (MainWindow.isEnglish)
            {
                lb_Title.Content = "External control line";
                txt_Msg.Text = "Please connect the external control line, then start.";
                myButton_Start.Text = "Start";
                myButton_Cancel.Text = "Cancel";
            }
            else
            {
                lb_Title.Content = "外控线";
                txt_Msg.Text = "请接好外控线后开始。";
                myButton_Start.Text = "开始";
                myButton_Cancel.Text = "取消";
            }
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        private void myButton_Start_Click(object sender, EventArgs e)
        {
            this.Hide();
            // The argument is always true from this window.
            Start_CallBack?.Invoke(true);
        }

        private void myButton_Cancel_Click(object sender, EventArgs e)
        {
            this.Hide();
            Cancel_CallBack?.Invoke();
        }
    }
}
