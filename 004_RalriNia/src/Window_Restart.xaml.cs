/*
 * Tells the user why a restart follows a parameter change, with the title and text in the current
 * language. TipType must be called to set the texts, and OK closes the window.
 */
using System;
using System.Windows;

namespace RalriNia
{
    /// <summary>
    /// Window_Restart.xaml 的交互逻辑：参数修改后提示重启，关闭窗口即重启（MySetting 的 Window_Restart_Closed）
    /// </summary>
    public partial class Window_Restart : Window
    {
        public Window_Restart()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 0：机型修改；1：SN 修改；2：更换了激光器
        /// </summary>
        public void TipType(int type)
        {
            if (MainWindow.isEnglish)
            {
                Title = "Restart";
                myButton_OK.Text = "OK";
                // Type 1 means an SN change and 2 a replaced laser. Any other value, including 0,
                // shows the machine-type message.
                if (type == 1)
                    txt_Msg.Text = "The SN has been changed. The software and the laser will restart.";
                else if (type == 2)
                    txt_Msg.Text = "Another laser is connected. The software will restart.";
                else
                    txt_Msg.Text = "The machine type has been changed. The software and the laser will restart.";
            }
            else
            {
                Title = "重启";
                myButton_OK.Text = "确定";
                if (type == 1)
                    txt_Msg.Text = "SN 已修改，软件和激光器将重启。";
                else if (type == 2)
                    txt_Msg.Text = "检测到更换了激光器，软件将重启。";
                else
                    txt_Msg.Text = "机型已修改，软件和激光器将重启。";
            }
        }

        private void myButton_OK_Click(object sender, EventArgs e)
        {
            // Close, not Hide, so the window's Closed event fires.
            Close();
        }
    }
}
