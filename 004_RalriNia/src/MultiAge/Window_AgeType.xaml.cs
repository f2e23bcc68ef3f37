/*
 * Start-up chooser window. OK opens one of two management windows, based on the combo box
 * selection, and hides the chooser. Closing the chooser closes any management window it opened,
 * lets the dispatcher run pending work once, and then ends the whole process.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

namespace RalriNia.MultiAge
{
    /// <summary>
    /// Window_AgeType.xaml 的交互逻辑
    /// </summary>
    public partial class Window_AgeType : Window
    {
        Window_AgeManage win_AgeManage;
        Window_AgeManage_Manu win_AgeManage_Manu;

        public Window_AgeType()
        {
            InitializeComponent();
        }

        private void btn_OK_Click(object sender, RoutedEventArgs e)
        {
            // Index 0 opens Window_AgeManage and index 1 opens Window_AgeManage_Manu; no selection
            // (-1) does nothing. The chooser is hidden rather than closed, because closing it ends
            // the process.
            switch ( combo_Type.SelectedIndex )
            {
                case 0:
                    win_AgeManage = new Window_AgeManage();
                    win_AgeManage.Show();
                    Hide();
                    break;
                case 1:
                    win_AgeManage_Manu = new Window_AgeManage_Manu();
                    win_AgeManage_Manu.Show();
                    Hide();
                    break;
                default:
                    break;
            }

        }

        private void Window_Closed(object sender, EventArgs e)
        {
            Exit();
        }

        /// <summary>
        /// Environment.Exit is called inside the try and again in the finally, after a 100 ms
        /// pause, so a second attempt is made if the first one throws.
        /// </summary>
        void Exit()
        {
            Stop();

            try
            {
                try
                {
                    Environment.Exit(Environment.ExitCode);
                }
                catch ( Exception ex )
                {
                    MessageBox.Show(ex.Message);
                }
            }
            finally
            {
                Thread.Sleep(100);
                Environment.Exit(Environment.ExitCode);
            }
        }

        /// <summary>
        /// Errors from closing the child windows or from pumping messages are swallowed, so Exit
        /// still goes on to end the process.
        /// </summary>
        void Stop()
        {
            try
            {
                if ( win_AgeManage != null )
                {
                    win_AgeManage.Close();
                }

                if ( win_AgeManage_Manu != null )
                {
                    win_AgeManage_Manu.Close();
                }
            }
            catch ( Exception )
            {
            }

            try
            {
                DoEvent();
            }
            catch
            {

            }
        }

        /// <summary>
        /// 刷新界面
        /// </summary>
        public void DoEvent()
        {
            // Queues ExitFrame at Background priority and runs a nested message loop until it
            // executes, so queued work of higher priority is handled first.
            var frame = new System.Windows.Threading.DispatcherFrame();
            System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(
                System.Windows.Threading.DispatcherPriority.Background,
                new System.Windows.Threading.DispatcherOperationCallback(ExitFrame),
                frame);
            System.Windows.Threading.Dispatcher.PushFrame(frame);
        }

        /// <summary>
        /// 跳出循环，继续页面操作
        /// </summary>
        /// <param name="f"></param>
        /// <returns></returns>
        public object ExitFrame(object f)
        {
            ((System.Windows.Threading.DispatcherFrame)f).Continue = false;
            return null;
        }
    }
}
