/*
 * Code-behind for a window whose menu button opens the contextMenu popup above itself when
 * clicked, while the button's own ContextMenu property is cleared once the button is initialized.
 */
using System.Windows;
using System.Windows.Controls;

namespace G6SeriesInfoReader.ShowDg
{
    /// <summary>
    /// Window1.xaml 的交互逻辑
    /// </summary>
    public partial class Window1 : Window
    {
        public Window1()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Placement is set on every click before opening, so the menu is always positioned
        /// relative to btnMenu.
        /// </summary>
        private void btnMenu_Click(object sender, RoutedEventArgs e)
        {
            //制定弹出菜单的父控件
            contextMenu.PlacementTarget = btnMenu;
            //设置菜单显示在目标上方
            contextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Top;
            //打开菜单
            contextMenu.IsOpen = true;
        }

        /// <summary>
        /// With ContextMenu null, right-clicking the button opens no menu by itself.
        /// </summary>
        private void btnMenu_Initialized(object sender, System.EventArgs e)
        {
            //设置菜单默认是无效的
            this.btnMenu.ContextMenu = null;
        }

    }
}
