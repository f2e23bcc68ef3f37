/*
 * A small draggable exit dialog. In English mode it switches the title, the button text and which
 * message block is visible, and otherwise keeps what the markup sets; both the exit button and the
 * close-button callback simply close the window.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace RalriNia
{
    /// <summary>
    /// Win_MB_VerError.xaml 的交互逻辑
    /// </summary>
    public partial class Win_MB_VerError : Window
    {
        public Win_MB_VerError()
        {
            InitializeComponent();

            if (MainWindow.isEnglish)
            {
                lb_Title.Content = "Exit";
                myButton_Exit.Text = "Exit";
                txt_Msg_Chinese.Visibility = Visibility.Collapsed;
                txt_Msg_English.Visibility = Visibility.Visible;
            }
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        private void myButton_Exit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void mySystemBtn_Close_Close_CallBack()
        {
            this.Close();
        }
    }
}
