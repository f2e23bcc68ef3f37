/*
 * Builds a gray-bordered GroupBox whose header is a Label created in code. Text and HeaderWidth
 * write straight through to that label, so the header changes as soon as either property is set.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace RalriNia.UserCtrl
{
    /// <summary>
    /// 带标题的分组框: Text 是标题, HeaderWidth 是标题宽度 (中英文标题长度不同)
    /// 没有 XAML, 所以使用处可以给内容里的元素命名
    /// </summary>
    public partial class MyGroupBox : GroupBox
    {
        private Label label_Header = new Label() { Content = "GroupBox", FontSize = 14, Padding = new Thickness(2, 0, 2, 0), HorizontalContentAlignment = HorizontalAlignment.Center };
        private string text = "GroupBox";
        /// <summary>
        /// NaN is WPF's Auto width, so the header sizes to its text until HeaderWidth is set.
        /// </summary>
        private double headerWidth = double.NaN;

        [Description("标题"), DefaultValue(typeof(string), "GroupBox")]
        public string Text
        {
            get { return text; }
            set
            {
                text = value;
                label_Header.Content = text;
            }
        }

        [Description("标题宽度")]
        public double HeaderWidth
        {
            get { return headerWidth; }
            set
            {
                headerWidth = value;
                label_Header.Width = headerWidth;
            }
        }

        public MyGroupBox()
        {
            BorderBrush = Brushes.Gray;
            BorderThickness = new Thickness(1);
            Margin = new Thickness(2);
            // The same Label instance stays the header for the life of the control; if Header is
            // replaced from outside, Text and HeaderWidth no longer change what is shown.
            Header = label_Header;
        }
    }
}
