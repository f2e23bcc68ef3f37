/*
 * Shows a single string in the label lb_Tip. Setting Text stores the string and copies it into the
 * label's content.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace RalriNia.UserCtrl
{
    /// <summary>
    /// MyToolTip.xaml 的交互逻辑
    /// </summary>
    public partial class MyToolTip : UserControl
    {
        public MyToolTip()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The "0%" default lives only in the field, so the label keeps its XAML content until Text
        /// is first set.
        /// </summary>
        string text = "0%";
        [Description("显示内容"), DefaultValue(typeof(string), "0%")]
        public string Text
        {
            get { return text; }
            set
            {
                text = value;
                lb_Tip.Content = text;
            }
        }
    }
}
