using System.Windows.Controls;

namespace RalriNia.Layer
{
    /// <summary>
    /// Chiller.xaml 的交互逻辑
    /// </summary>
    public partial class Chiller : UserControl
    {
        /// <summary>
        /// Block panel of Window_Run_Block (header button Chiller); like Air_Conditioning its grid
        /// is empty, so it shows nothing of its own.
        /// </summary>
        public Chiller()
        {
            InitializeComponent();
        }
    }
}
