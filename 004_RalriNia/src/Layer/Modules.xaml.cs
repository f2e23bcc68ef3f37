using System.Windows.Controls;

namespace RalriNia.Layer
{
    /// <summary>
    /// Modules.xaml 的交互逻辑
    /// </summary>
    public partial class Modules : UserControl
    {
        /// <summary>
        /// Block panel of Window_Run_Block (header button Modules); like Air_Conditioning its grid
        /// is empty, so it shows nothing of its own.
        /// </summary>
        public Modules()
        {
            InitializeComponent();
        }
    }
}
