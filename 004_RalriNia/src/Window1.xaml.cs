/*
 * Plain window with no behavior of its own; the constructor only builds the content declared in
 * its markup.
 */
using System.IO.Ports;
using System.Windows;
using System.Windows.Controls;
using NPOI.SS.Formula.Functions;


namespace RalriNia
{
    /// <summary>
    /// Window1.xaml 的交互逻辑
    /// </summary>
    public partial class Window1 : Window
    {
        public Window1()
        {
            InitializeComponent();
        }
    }
}
