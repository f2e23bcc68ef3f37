/*
 * Test window that only loads its markup; its Add handler has an empty body, so clicking does
 * nothing.
 */
using System.Windows;

namespace RalriNia
{
    /// <summary>
    /// Window_Test2.xaml 的交互逻辑
    /// </summary>
    public partial class Window_Test2 : Window
    {
        public Window_Test2()
        {
            InitializeComponent();
        }

        private void btn_Add_Click(object sender, RoutedEventArgs e)
        {

        }
    }
}
