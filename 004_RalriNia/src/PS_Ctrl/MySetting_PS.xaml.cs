/*
 * Code-behind for a user control whose constructor only loads its XAML-defined content and adds no
 * logic.
 */
using System.Windows;
using System.Windows.Controls;

namespace RalriNia.PS_Ctrl
{
    /// <summary>
    /// MySetting_PS.xaml 的交互逻辑
    /// </summary>
    public partial class MySetting_PS : UserControl
    {
        public MySetting_PS()
        {
            InitializeComponent();
        }
    }
}
