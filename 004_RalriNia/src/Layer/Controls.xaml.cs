using System.Windows.Controls;

namespace RalriNia.Layer
{
    /// <summary>
    /// Controls.xaml 的交互逻辑
    /// </summary>
    public partial class Controls : UserControl
    {
        /// <summary>
        /// Block panel of Window_Run_Block (header button Control); like Air_Conditioning its grid
        /// is empty, so it shows nothing of its own.
        /// </summary>
        public Controls()
        {
            InitializeComponent();
        }
    }
}
