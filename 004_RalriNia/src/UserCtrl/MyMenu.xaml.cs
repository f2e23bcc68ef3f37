using System.Windows.Controls;

namespace RalriNia.UserCtrl
{
    /// <summary>
    /// MyMenu.xaml 的交互逻辑
    /// 主菜单: menu1 的第一项是 MenuItem, 窗口把自己的菜单项加到它下面
    /// </summary>
    public partial class MyMenu : UserControl
    {
        public MyMenu()
        {
            InitializeComponent();
        }
    }
}
