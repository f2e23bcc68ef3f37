/*
 * Code-behind for a user control that only loads its XAML-defined layout and adds no logic of its
 * own.
 */
using System.Windows;
using System.Windows.Controls;

namespace RalriNia.Layer
{
    /// <summary>
    /// Air_Conditioning.xaml 的交互逻辑
    /// </summary>
    public partial class Air_Conditioning : UserControl
    {
        public Air_Conditioning()
        {
            InitializeComponent();
        }
    }
}
