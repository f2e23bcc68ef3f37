/*
 * A splash screen whose only content is a "Loading" title in the current language.
 */
using System.Windows;

namespace RalriNia
{
    /// <summary>
    /// 登陆后打开监控窗口期间显示的启动画面
    /// </summary>
    public partial class Window_Logo : Window
    {
        public Window_Logo()
        {
            InitializeComponent();
            lb_Title.Content = MainWindow.isEnglish ? "Loading..." : "加载中...";
        }
    }
}
