using System.ComponentModel;
using System.Windows.Controls;

namespace RalriNia.UserCtrl
{
    /// <summary>
    /// MyGroupBox.xaml 的交互逻辑
    /// 带标题的分组框: Text 是标题, HeaderWidth 是标题宽度 (中英文标题长度不同)
    /// </summary>
    public partial class MyGroupBox : GroupBox
    {
        private string text = "GroupBox";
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
            InitializeComponent();
        }
    }
}
