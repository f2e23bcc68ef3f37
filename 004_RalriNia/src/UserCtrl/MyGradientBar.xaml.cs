/*
 * Code-behind for a user control whose constructor only loads the XAML layout; it defines no logic
 * of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace RalriNia.UserCtrl
{
    /// <summary>
    /// MyGradientBar.xaml 的交互逻辑
    /// </summary>
    public partial class MyGradientBar : System.Windows.Controls.UserControl
    {
        public MyGradientBar()
        {
            InitializeComponent();
        }
    }
}
