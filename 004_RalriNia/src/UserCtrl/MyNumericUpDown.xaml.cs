/*
 * Number box that clamps every value to the range from minimum to maximum and shows it with up to
 * DecimalPlaces digits. The value changes in three ways: through the Value setter, by typing,
 * where TextChanged parses and clamps without rewriting the text, and through the Up and Down
 * buttons, which step by 1. isSetting stops TextChanged from reacting while the control writes its
 * own text. The display is rewritten on Enter, on LostFocus and when editing ends.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace RalriNia.UserCtrl
{
    /// <summary>
    /// MyNumericUpDown.xaml 的交互逻辑
    /// 带范围的数值框. Enable 为 true 时用户可编辑 (编辑中设备刷新跳过),
    /// Last_Value 是开始编辑时的值, 用于 "旧值 -> 新值" 记录
    /// </summary>
    public partial class MyNumericUpDown : UserControl
    {
        private double value = 0;
        private double last_Value = 0;
        // 没有范围 (未调用 SetRange/Maximum) 时不限制
        private double minimum = double.MinValue;
        private double maximum = double.MaxValue;
        private int decimalPlaces = 2;
        private bool enable = false;
        /// <summary>
        /// True only inside ShowText, so text the control writes is not parsed back as user input.
        /// </summary>
        private bool isSetting = false;
        private SolidColorBrush brush_Edit = new SolidColorBrush(Colors.White);
        private SolidColorBrush brush_ReadOnly = new SolidColorBrush(Color.FromArgb(255, 240, 240, 240));

        [Description("数值")]
        public double Value
        {
            get { return value; }
            set
            {
                // The setter clamps, so reading Value back can differ from what was assigned: 12
                // with a range of 0 to 10 becomes 10.
                this.value = Limit(value);
                ShowText();
            }
        }

        /// <summary>
        /// 显示的数值 (按小数位数显示后的值)
        /// </summary>
        public double ShowValue
        {
            // Reads the text box rather than the field. After an out-of-range number is typed, it
            // returns the typed number while Value holds the clamped one; text that cannot be
            // parsed falls back to value.
            get
            {
                double v;
                if (double.TryParse(textBox1.Text, out v))
                {
                    return v;
                }
                return value;
            }
        }

        /// <summary>
        /// 开始编辑时的值
        /// </summary>
        public double Last_Value
        {
            get { return last_Value; }
        }

        [Description("默认值")]
        public double DefaultValue { get; set; }

        [Description("是否编辑中"), DefaultValue(typeof(bool), "false")]
        public bool Enable
        {
            get { return enable; }
            set
            {
                // last_Value is captured only when Enable goes from false to true, so setting true
                // twice keeps the value from the first start of editing.
                if (value && !enable)
                {
                    last_Value = this.value;
                }
                enable = value;
                textBox1.IsReadOnly = !enable;
                textBox1.Background = enable ? brush_Edit : brush_ReadOnly;
                btn_Up.IsEnabled = enable;
                btn_Down.IsEnabled = enable;
                // Leaving edit mode rewrites the text from the clamped value and discards any
                // unparsable or out-of-range text left in the box.
                if (!enable)
                {
                    ShowText();
                }
            }
        }

        [Description("最大值")]
        public double Maximum
        {
            get { return maximum; }
            set
            {
                // 只给上限时下限为 0
                SetRange(minimum == double.MinValue ? 0 : minimum, value);
            }
        }

        [Description("小数位数"), DefaultValue(typeof(int), "2")]
        public int DecimalPlaces
        {
            get { return decimalPlaces; }
            set
            {
                decimalPlaces = value;
                ShowText();
            }
        }

        public MyNumericUpDown()
        {
            InitializeComponent();
        }

        public void SetRange(double min, double max)
        {
            minimum = min;
            maximum = max;
            // Assigning Value again clamps the current value into the new range and refreshes the
            // text.
            Value = value;
        }

        private double Limit(double v)
        {
            if (v < minimum)
            {
                return minimum;
            }
            if (v > maximum)
            {
                return maximum;
            }
            return v;
        }

        private void ShowText()
        {
            isSetting = true;
            // The format uses # digits, so trailing zeros are dropped: with 2 places, 3.10 shows
            // as 3.1, 3.456 as 3.46 and 3 as 3; with 0 places values are rounded to whole numbers.
            string format = decimalPlaces > 0 ? "0." + new string('#', decimalPlaces) : "0";
            textBox1.Text = value.ToString(format);
            isSetting = false;
        }

        private void textBox1_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            foreach (char c in e.Text)
            {
                // Only digits, '.' and '-' pass as typed characters; pasted text does not come
                // through this handler, and TextChanged ignores any text that does not parse.
                if (!char.IsDigit(c) && c != '.' && c != '-')
                {
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// 用户输入的文本能解析时立即成为 Value (限制在范围内)
        /// </summary>
        private void textBox1_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (isSetting)
            {
                return;
            }
            double v;
            // Text that fails to parse, such as '-' or '1.2.3', leaves value unchanged until a
            // parsable text appears.
            if (double.TryParse(textBox1.Text, out v))
            {
                value = Limit(v);
            }
        }

        private void textBox1_LostFocus(object sender, RoutedEventArgs e)
        {
            ShowText();
        }

        private void textBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                ShowText();
            }
        }

        private void btn_Up_Click(object sender, RoutedEventArgs e)
        {
            // Up and Down step by 1 whatever DecimalPlaces is, and they go through the clamping
            // setter; the buttons are enabled only while Enable is true.
            Value = value + 1;
        }

        private void btn_Down_Click(object sender, RoutedEventArgs e)
        {
            Value = value - 1;
        }
    }
}
