/*
 * A draggable warning window that tells the user the laser is active and offers a stop button. The
 * system close button clears isEnable_Show and hides the window, while the stop button hides it
 * and then raises CallBack_Stop for its subscriber to act on. Hiding rather than closing keeps the
 * instance usable for later showing. Its texts switch to English at construction when
 * MainWindow.isEnglish is set, and each visibility change swaps the icon and title when
 * MainWindow.logoType is nonzero.
 */
using RalriNia.Properties;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace RalriNia.Tool
{
    /// <summary>
    /// Win_LaserTip.xaml 的交互逻辑
    /// </summary>
    public partial class Win_LaserTip : System.Windows.Window
    {
        /// <summary>
        /// 停止回调
        /// </summary>
        public event dNoPram CallBack_Stop;
        public delegate void dNoPram();

        /// <summary>
        /// 显示是否允许
        /// </summary>
        public bool isEnable_Show = true;

        public Win_LaserTip()
        {
            InitializeComponent();
            this.mySystemBtn2.Close_CallBack += new MySystemBtn.dClick(mySystemBtn2_Close_CallBack);
            this.myButton1.Click += new EventHandler(myButton1_Click);

            if(MainWindow.isEnglish)
            {
                this.tb_Warning.Text = "Warning!";
                this.textBlock1.Text = "Laser is active！";
                this.myButton1.Text = "Stop";
            }
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // DragMove throws when the left mouse button is not down, so the exception is
                // swallowed to keep such a click from ending the program.
                DragMove();
            }
            catch (Exception) { }
        }

        private void mySystemBtn2_Close_CallBack()
        {
            isEnable_Show = false;
            Hide();
        }

        /// <summary>
        /// 停止
        /// </summary>
        private void myButton1_Click(object sender, EventArgs e)
        {
            Hide();
            if(CallBack_Stop != null)
            {
                CallBack_Stop();
            }
        }

        private void Window_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if(MainWindow.logoType != 0)
            {
                Icon = Algorithm.BitmapToImageSource(RalriNia.Properties.Resources.G3_48_48);
                Title = "G3-Series";
            }
        }
    }
}
