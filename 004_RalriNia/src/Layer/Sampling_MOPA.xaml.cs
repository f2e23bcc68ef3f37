/*
 * Code-behind for the Sampling_MOPA panel, which only builds its XAML layout when constructed.
 */
using System.Windows;
using System.Windows.Controls;

namespace RalriNia.Layer
{
    /// <summary>
    /// Sampling_MOPA.xaml 的交互逻辑
    /// </summary>
    public partial class Sampling_MOPA : UserControl
    {
        public Sampling_MOPA()
        {
            InitializeComponent();
        }
    }
}
