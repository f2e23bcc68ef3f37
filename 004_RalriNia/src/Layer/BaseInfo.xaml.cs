using System.Windows.Controls;

namespace RalriNia.Layer
{
    /// <summary>
    /// BaseInfo.xaml 的交互逻辑
    /// </summary>
    public partial class BaseInfo : UserControl
    {
        /// <summary>
        /// Block panel of Window_Run_Block (header button BaseInfo); like Air_Conditioning its grid
        /// is empty, so it shows nothing of its own.
        /// </summary>
        public BaseInfo()
        {
            InitializeComponent();
        }
    }
}
