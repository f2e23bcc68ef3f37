using System.IO.Ports;
using System.Windows;
using System.Windows.Controls;

namespace RalriNia
{
    /// <summary>
    /// Window2.xaml 的交互逻辑
    /// </summary>
    public partial class Window2 : Window
    {
        /// <summary>
        /// Only hosts the waveform program control declared in its XAML.
        /// </summary>
        public Window2()
        {
            InitializeComponent();
        }
    }
}
