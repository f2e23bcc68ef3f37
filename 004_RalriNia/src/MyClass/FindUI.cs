/*
 * Reads what a control shows in one cell of a Grid, found by its Grid.Row and Grid.Column attached
 * values. Each ExistUI_ method looks up the first direct child of the wanted type at that cell and
 * returns whether one exists. It outputs the shown value, or null, zero or OFF when there is none.
 * Controls nested inside other panels in the grid are not searched.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using RalriNia.UserCtrl;

namespace RalriNia.MyClass
{
    /// <summary>
    /// 在表格 (Grid) 的某一格里找指定类型的控件并读出它显示的内容; 找不到返回 false
    /// </summary>
    public static class FindUI
    {
        /// <summary>
        /// Linear scan in Children order; the first element of type T at the cell wins, and an
        /// element with no row or column set counts as 0.
        /// </summary>
        private static T Find<T>(Grid grid, int row, int column) where T : UIElement
        {
            foreach (UIElement element in grid.Children)
            {
                if (element is T && Grid.GetRow(element) == row && Grid.GetColumn(element) == column)
                {
                    return (T)element;
                }
            }
            return null;
        }

        public static bool ExistUI_Label(Grid grid, int row, int column, out string content)
        {
            Label label = Find<Label>(grid, row, column);
            // When the label exists, Convert.ToString turns a null Content into an empty string,
            // so null here only means no label was found.
            content = label == null ? null : Convert.ToString(label.Content);
            return label != null;
        }

        public static bool ExistUI_TextBox(Grid grid, int row, int column, out string text)
        {
            TextBox textBox = Find<TextBox>(grid, row, column);
            text = textBox == null ? null : textBox.Text;
            return textBox != null;
        }

        /// <summary>
        /// 选中项的文字 (ComboBoxItem 取 Content)
        /// </summary>
        public static bool ExistUI_ComboBox(Grid grid, int row, int column, out string text)
        {
            ComboBox comboBox = Find<ComboBox>(grid, row, column);
            text = null;
            if (comboBox == null)
            {
                return false;
            }
            // Items declared as ComboBoxItem give their Content; for other items, such as bound
            // data, the box's Text is used; with nothing selected the result is the Text.
            if (comboBox.SelectedItem is ComboBoxItem)
            {
                text = Convert.ToString((comboBox.SelectedItem as ComboBoxItem).Content);
            }
            else
            {
                text = comboBox.Text;
            }
            return true;
        }

        public static bool ExistUI_DatePicker(Grid grid, int row, int column, out DateTime? date)
        {
            DatePicker datePicker = Find<DatePicker>(grid, row, column);
            date = datePicker == null ? null : datePicker.SelectedDate;
            return datePicker != null;
        }

        public static bool ExistUI_MyTimeSpanPicker(Grid grid, int row, int column, out int hour, out int minute, out int second)
        {
            MyTimeSpanPicker picker = Find<MyTimeSpanPicker>(grid, row, column);
            // A missing picker gives 0:00:00, the same as a real zero, so callers must check the
            // return value.
            hour = picker == null ? 0 : picker.Hour;
            minute = picker == null ? 0 : picker.Minute;
            second = picker == null ? 0 : picker.Second;
            return picker != null;
        }

        public static bool ExistUI_MyNumericUpDown(Grid grid, int row, int column, out double value)
        {
            double? warning;
            double realPoint;
            // Convenience overload that only keeps the set value and drops the warning and
            // displayed value.
            return ExistUI_MyNumericUpDown(grid, row, column, out value, out warning, out realPoint);
        }

        /// <summary>
        /// setPoint: 设定值 (Value); warning: 报警上限 (Maximum, 没有范围时为 null); realPoint: 显示值 (ShowValue)
        /// </summary>
        public static bool ExistUI_MyNumericUpDown(Grid grid, int row, int column, out double setPoint, out double? warning, out double realPoint)
        {
            MyNumericUpDown numeric = Find<MyNumericUpDown>(grid, row, column);
            setPoint = numeric == null ? 0 : numeric.Value;
            // A Maximum still at double.MaxValue means no range was set and gives null; for
            // example, Maximum 80 gives a warning of 80.
            warning = numeric == null || numeric.Maximum == double.MaxValue ? (double?)null : numeric.Maximum;
            realPoint = numeric == null ? 0 : numeric.ShowValue;
            return numeric != null;
        }

        public static bool ExistUI_MyLED(Grid grid, int row, int column, out string text, out MyLED.LED_Status status)
        {
            MyLED led = Find<MyLED>(grid, row, column);
            text = led == null ? null : led.Text;
            // A missing LED reports an empty text and OFF, so the return value tells it apart from
            // a real OFF LED.
            status = led == null ? MyLED.LED_Status.OFF : led.Status;
            return led != null;
        }
    }
}
