/*
 * Code-behind for a user control; the constructor only loads the XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace G6SeriesInfoReader.ShowDg
{
    /// <summary>
    /// LowFrequencyLog.xaml 的交互逻辑
    /// </summary>
    public partial class LowFrequencyLog : UserControl
    {
        public LowFrequencyLog()
        {
            InitializeComponent();
        }
    }
}
