/*
 * Code-behind for the Sampling_MB panel; construction just loads its XAML layout, nothing more.
 */
using System.Windows;
using System.Windows.Controls;

namespace RalriNia.Layer
{
    /// <summary>
    /// Sampling_MB.xaml 的交互逻辑
    /// </summary>
    public partial class Sampling_MB : UserControl
    {
        public Sampling_MB()
        {
            InitializeComponent();
        }
    }
}
