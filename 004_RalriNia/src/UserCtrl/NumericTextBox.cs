/*
 * A text box that accepts only the digits 0 to 9. Typed text is checked before it reaches the box,
 * the space key is blocked separately, and pasted text is checked too, because pasting does not go
 * through the text-input override.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace RalriNia.UserCtrl
{
    /// <summary>
    /// 只接受数字的文本框 (输入和粘贴中的非数字字符被拒绝)
    /// </summary>
    public class NumericTextBox : TextBox
    {
        public NumericTextBox()
        {
            InputMethod.SetIsInputMethodEnabled(this, false);
            DataObject.AddPastingHandler(this, NumericTextBox_Pasting);
        }

        /// <summary>
        /// Returns false at the first character outside '0' to '9'. An empty string has no such
        /// character, so it counts as digits.
        /// </summary>
        private static bool IsDigits(string str)
        {
            foreach (char c in str)
            {
                if (c < '0' || c > '9')
                {
                    return false;
                }
            }
            return true;
        }

        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            if (!IsDigits(e.Text))
            {
                // Marking the event handled stops the text from being inserted. Calling the base
                // afterwards is still harmless.
                e.Handled = true;
            }
            base.OnPreviewTextInput(e);
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // 空格不经过 TextInput, 在这里拒绝
            if (e.Key == Key.Space)
            {
                e.Handled = true;
            }
            base.OnPreviewKeyDown(e);
        }

        private void NumericTextBox_Pasting(object sender, DataObjectPastingEventArgs e)
        {
            // If the clipboard holds no string, the result is null and the paste is cancelled, the
            // same as for text with any non-digit.
            string str = e.DataObject.GetData(typeof(string)) as string;
            if (str == null || !IsDigits(str))
            {
                e.CancelCommand();
            }
        }
    }
}
