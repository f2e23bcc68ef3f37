/*
 * Exit-confirmation dialog that behaves like Window_Close, except that its constructor applies the
 * application's language setting at once. Cancel and the close button both hide the dialog and
 * raise Cancel_CallBack, while Exit only raises the Exit event and leaves hiding or shutting down
 * to the subscriber. DoEvent runs the dispatcher's pending higher-priority work before returning.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using System.ComponentModel;

namespace RalriNia
{
    /// <summary>
    /// Window_Exit.xaml 的交互逻辑
    /// </summary>
    public partial class Window_Exit : Window
    {
        public delegate void dAck();
        public event dAck Cancel_CallBack;
        private bool englishVer = false;
        [Description("是否是英文版")]
        [System.ComponentModel.DefaultValue(typeof(bool), "false")]
        public bool EnglishVer
        {
            get
            {
                return englishVer;
            }
            set
            {
                // Rewrites all four captions on every set, so switching language after
                // construction also works.
                englishVer = value;
                if (englishVer)
                {
                    myButton_Exit.Text = "Exit";
                    myButton_Cancel.Text = "Cancel";
                    txt_Msg.Text = "Exit the application?";
                    lb_Title.Content = "Exit";
                }
                else
                {
                    myButton_Exit.Text = "退出";
                    myButton_Cancel.Text = "取消";
                    txt_Msg.Text = "确定退出程序吗";
                    lb_Title.Content = "退出";
                }
            }
        }
        public Window_Exit()
        {
            InitializeComponent();
            if (MainWindow.logoType != global::DradaVan.DradaVan.LogoType.TeldeDor)
            {
                this.Icon = Algorithm.BitmapToImageSource(Properties.Resources.G3_48_48);
                this.Title = "G3-Series";
            }
            // Must run after InitializeComponent, because the setter writes to the named controls,
            // which exist only once the markup is loaded.
            EnglishVer = MainWindow.isEnglish;
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        private void mySystemBtn_Close_Close_CallBack()
        {
            Hide();
            if (Cancel_CallBack != null)
            {
                Cancel_CallBack();
            }
        }

        private void myButton_Cancel_Click(object sender, EventArgs e)
        {
            Hide();
            if (Cancel_CallBack != null)
            {
                Cancel_CallBack();
            }
        }
        public delegate void dExit();
        public event dExit Exit;
        private void myButton_Exit_Click(object sender, EventArgs e)
        {
            // The dialog stays visible here; with no subscriber, pressing Exit does nothing.
            if (Exit != null) // don't forget to check!!
            {
                Exit();
            }
        }

        public void DoEvent()
        {
            DispatcherFrame f = new DispatcherFrame();
            // Background sits below rendering and input priority, so ExitFrame runs only after
            // those queued items are handled; it then sets Continue to false and PushFrame
            // returns.
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new DispatcherOperationCallback(ExitFrame), f);
            Dispatcher.PushFrame(f);
        }

        public object ExitFrame(object f)
        {
            ((DispatcherFrame)f).Continue = false;

            return null;
        }
    }
}
