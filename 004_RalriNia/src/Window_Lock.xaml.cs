/*
 * Asks the user to confirm unlocking an alarm lock on a module. LockType records which module and
 * which lock type are meant and fills in the text. Unlock hides the window and raises Ack with
 * those stored values, while Cancel and the close button only hide it. The window is hidden rather
 * than closed, so the same instance can be shown again after another LockType call.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace RalriNia
{
    using DradaVan = global::DradaVan.DradaVan;

    /// <summary>
    /// Window_Lock.xaml 的交互逻辑：锁定报警后的解锁确认窗口
    /// </summary>
    public partial class Window_Lock : Window
    {
        /// <summary>
        /// index：0 连续前向光，1 连续回光，2 QBH温度
        /// </summary>
        public delegate void dAck(DradaVan.ModuleEnum mod, int index);
        public event dAck Ack;

        /// <summary>
        /// These hold what LockType last set and are passed unchanged to Ack.
        /// </summary>
        private DradaVan.ModuleEnum lockMod;
        private int lockIndex = 0;

        public Window_Lock()
        {
            InitializeComponent();
            if (MainWindow.isEnglish)
            {
                lb_Title.Content = "Unlock";
                myButton_Unlock.Text = "Unlock";
                myButton_Cancel.Text = "Cancel";
            }
        }

        /// <summary>
        /// 设置要解除的锁定：模块与锁定类型
        /// </summary>
        public void LockType(DradaVan.ModuleEnum mod, int index)
        {
            lockMod = mod;
            lockIndex = index;
            string[] type_CN = { "连续前向光报警锁定", "连续回光报警锁定", "连续QBH温度报警锁定" };
            string[] type_EN = { "Continuous forward light alarm locked", "Continuous back light alarm locked", "Continuous QBH temperature alarm locked" };
            // Out-of-range indexes fall back to the forward-light text. Only the shown text
            // changes, because lockIndex has already stored the index as passed.
            if (index < 0 || index > 2)
            {
                index = 0;
            }
            if (MainWindow.isEnglish)
            {
                txt_Type1.Text = type_EN[index];
                txt_Msg1.Text = "Unlock " + mod + "? Check the cause of the alarm first.";
            }
            else
            {
                txt_Type1.Text = type_CN[index];
                txt_Msg1.Text = "是否解锁 " + mod + "？请先排查报警原因。";
            }
        }

        //确认的响应函数
        private void myButton_Unlock_Click(object sender, EventArgs e)
        {
            // The window hides before Ack runs, so a handler that shows another dialog is not
            // covered by this one.
            Hide();
            if (Ack != null)
            {
                Ack(lockMod, lockIndex);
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

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove lets the borderless window be moved by dragging anywhere on it.
            this.DragMove();
        }
    }
}
