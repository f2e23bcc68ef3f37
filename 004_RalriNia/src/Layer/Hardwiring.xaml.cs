using System.Windows.Controls;

namespace RalriNia.Layer
{
    /// <summary>
    /// Hardwiring.xaml 的交互逻辑
    /// </summary>
    public partial class Hardwiring : UserControl
    {
        /// <summary>
        /// Block panel of Window_Run_Block (header button Hardwing); like Air_Conditioning its grid
        /// is empty, so it shows nothing of its own.
        /// </summary>
        public Hardwiring()
        {
            InitializeComponent();
        }
    }
}
