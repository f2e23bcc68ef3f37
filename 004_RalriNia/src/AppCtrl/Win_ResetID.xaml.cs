/*
 * Shows progress while module IDs are reset and then lists the result for each module; the close
 * button appears only when the run is finished.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

namespace RalriNia.AppCtrl
{
    using DradaVan = global::DradaVan.DradaVan;

    /// <summary>
    /// 重置模块ID的进度（每个模块两步）和结果
    /// </summary>
    public partial class Win_ResetID : Window
    {
        public Win_ResetID()
        {
            InitializeComponent();
            lb_Title.Content = MainWindow.isEnglish ? "Reset module ID" : "重置模块ID";
            myProgressBar1.IsWaiting = false;
        }

        /// <summary>
        /// 逐个模块显示是否读到硬件版本（即新ID生效）
        /// </summary>
        public void Finished(Dictionary<DradaVan.ModuleEnum, bool> dic)
        {
            // Each module gets one line, such as "Module_1：OK", in dictionary order.
            string text = "";
            foreach (var item in dic)
            {
                string ok = item.Value ? (MainWindow.isEnglish ? "OK" : "成功") : (MainWindow.isEnglish ? "Failed" : "失败");
                text += item.Key + "：" + ok + "\n";
            }
            txt_Result.Text = text;
            // The close button is revealed only here, so the dialog cannot be dismissed through it
            // before results arrive.
            mySystemBtn_Close.Visibility = Visibility.Visible;
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        private void mySystemBtn_Close_Close_CallBack()
        {
            Close();
        }
    }
}
