/*
 * Runs a borderless login window. Clicking the OK image hides the inputs and starts
 * myProgressBar1, and the typed password is compared with the stored one only when the bar
 * finishes. A mismatch shows an error and the failure image and restores the inputs, while a match
 * only shows a confirmation. Escape asks before shutting down. The close button shows a
 * Window_Exit dialog that is created once and reused.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace RalriNia
{
    /// <summary>
    /// TCP_Login.xaml 的交互逻辑
    /// </summary>
    public partial class TCP_Login : Window
    {
        /// <summary>
        /// Created on the first close click, where its Cancel and Exit handlers are attached.
        /// </summary>
        private Window_Exit window_Exit = null;
        private ImageSource img_COM_Enter = Algorithm.BitmapToImageSource(Properties.Resources.login_Enter);
        private ImageSource img_COM_Normal = Algorithm.BitmapToImageSource(Properties.Resources.login_Normal);
        /// <summary>
        /// Expected password, compared by exact ordinal string equality in
        /// myProgressBar_Old1_Finished_CallBack.
        /// </summary>
        private string password = "PASSWORD_PLACEHOLDER";

        public TCP_Login()
        {
            InitializeComponent();


        
            // The password check runs only from this subscription, so it happens after the bar has
            // filled, not on click.
            myProgressBar1.Finished_CallBack += myProgressBar_Old1_Finished_CallBack; 
        }




        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // DragMove throws InvalidOperationException when the left button is no longer
                // down, and the empty catch ignores that.
                DragMove();
            }
            catch
            {
            }
        }

        private void Window_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                string title = "";
                string msg = "";
                title = "退出";
                msg = "是否退出应用程序？";
                // Yes is the default button, so pressing Enter in the prompt shuts the application
                // down.
                MessageBoxResult result = MessageBox.Show(msg, title, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes);
                if (result == MessageBoxResult.Yes)
                {
                    Application.Current.Shutdown();
                }
            }
        }

  

        private void mySystemBtn_Close_Close_CallBack()
        {
            // The dialog and its handlers are made once and later clicks reuse it, so the events
            // are never subscribed twice.
            if (window_Exit == null)
            {
                window_Exit = new Window_Exit();
                window_Exit.Cancel_CallBack += new Window_Exit.dAck(window_close_Cancel_CallBack);
                window_Exit.Exit += new Window_Exit.dExit(window_close_Exit);
            }
            window_Exit.ShowDialog();

        }
        private void window_close_Exit()
        {
            try
            {
                // The finally block is reached only if this call throws. It then waits 100 ms and
                // calls Environment.Exit again.
                Environment.Exit(Environment.ExitCode);
              
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                Thread.Sleep(100);
                Environment.Exit(Environment.ExitCode);
            }
        }
        public void DoEvent()
        {
            // Processes pending dispatcher work. ExitFrame is queued at Background priority, so
            // all higher-priority work runs first, and PushFrame keeps pumping until ExitFrame
            // clears Continue.
            System.Windows.Threading.DispatcherFrame frame = new System.Windows.Threading.DispatcherFrame();
            System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background,
            new System.Windows.Threading.DispatcherOperationCallback(ExitFrame), frame);
            System.Windows.Threading.Dispatcher.PushFrame(frame);
        }

        public Object ExitFrame(Object f)
        {
            ((System.Windows.Threading.DispatcherFrame)f).Continue = false;
            return null;
        }


        private void window_close_Cancel_CallBack()
        {
        }

        private void textBlock_URL_MouseEnter(object sender, MouseEventArgs e)
        {
            // Hover sets the link text to opaque white. Leave and press use alpha 125 of 255,
            // roughly half transparent.
            textBlock_URL.Foreground = new SolidColorBrush(Color.FromArgb(255, 255, 255, 255));
        }

        private void textBlock_URL_MouseLeave(object sender, MouseEventArgs e)
        {
            textBlock_URL.Foreground = new SolidColorBrush(Color.FromArgb(125, 255, 255, 255));
        }

        private void textBlock_URL_MouseDown(object sender, MouseButtonEventArgs e)
        {
            textBlock_URL.Foreground = new SolidColorBrush(Color.FromArgb(125, 255, 255, 255));
            // The block's text itself is passed as the argument to iexplore.exe, so it must be the
            // address to open.
            System.Diagnostics.Process.Start("iexplore.exe", textBlock_URL.Text);
        }

        private void textBlock_URL_MouseUp(object sender, MouseButtonEventArgs e)
        {
            textBlock_URL.Foreground = new SolidColorBrush(Color.FromArgb(255, 255, 255, 255));
        }

        private void image_COM_MouseEnter(object sender, MouseEventArgs e)
        {
            image_COM_OK.Source = img_COM_Enter;
        }

        private void image_COM_MouseLeave(object sender, MouseEventArgs e)
        {
            image_COM_OK.Source = img_COM_Normal;
        }

        private void image_COM_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Only emptiness is checked here, and the actual comparison waits for the progress
            // bar.
            if (txt_Password.Password.Length <= 0)
            {
                MessageBox.Show("请输入密码！");
                return;
            }
            // Inputs stay hidden while the check runs; a wrong password shows them again.
            COM_Control_Enable(false);
            label_Title.Content = "链接中...";
            myProgressBar1.Start();
        }

        private void COM_Control_Enable(bool isEnable)
        {
            if (isEnable)
            {
                label_COM.Visibility = Visibility.Visible;
                txt_Password.Visibility = Visibility.Visible;
                label_COM_OK.Visibility = Visibility.Visible;
                image_COM_OK.Visibility = Visibility.Visible;
            }
            else
            {
                label_COM.Visibility = Visibility.Hidden;
                txt_Password.Visibility = Visibility.Hidden;
                label_COM_OK.Visibility = Visibility.Hidden;
                image_COM_OK.Visibility = Visibility.Hidden;
            }
        }

        void myProgressBar_Old1_Finished_CallBack()
        {
            if (txt_Password.Password != password)
            {
                MessageBox.Show("密码错误！");
                image_Failed.Visibility = Visibility.Visible;
                COM_Control_Enable(true);
                return;
            }
            // On success the inputs stay hidden and the title keeps its connecting text, and
            // nothing else changes.
            MessageBox.Show("密码验证通过！");
        }

    }
}
