/*
 * Code-behind for a sampling panel that only loads its XAML-defined layout and adds no logic.
 */
using System.Windows;
using System.Windows.Controls;

namespace RalriNia.Layer
{
    /// <summary>
    /// Sampling.xaml 的交互逻辑
    /// </summary>
    public partial class Sampling : UserControl
    {
        public Sampling()
        {
            InitializeComponent();
        }
    }
}
