/*
 * Test window that redraws a path named mouth from path markup; each string moves to a start point
 * and draws a quadratic curve through a control point to an end point.
 */
using System.Windows;

namespace RalriNia
{
    /// <summary>
    /// Window_Shapes_Test.xaml 的交互逻辑
    /// </summary>
    public partial class Window_Shapes_Test : Window
    {
        public Window_Shapes_Test()
        {
            InitializeComponent();
        }

        private void btn_Cry_Click(object sender, RoutedEventArgs e)
        {
            // WPF y grows downward, so a control point above the end points (75 above 92) arches
            // the mouth up into a frown, while the smile puts it below (95 below 74).
            mouth.Data = System.Windows.Media.Geometry.Parse("M 40,92 Q 57,75 80,92");
        }

        private void btn_Smile_Click(object sender, RoutedEventArgs e)
        {
            mouth.Data = System.Windows.Media.Geometry.Parse("M 40,74 Q 57,95 80,74");
        }
    }
}
