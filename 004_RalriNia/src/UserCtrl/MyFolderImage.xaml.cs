/*
 * Code-behind for a user control that only loads its XAML layout and adds no behavior of its own.
 */
using System.Windows;

namespace RalriNia.UserCtrl
{
    /// <summary>
    /// MyFolderImage.xaml 的交互逻辑
    /// </summary>
    public partial class MyFolderImage : System.Windows.Controls.UserControl
    {
        public MyFolderImage()
        {
            InitializeComponent();
        }
    }
}
