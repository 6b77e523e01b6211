/*
 * Restricts a TextBox to hexadecimal text in four stages. KeyDown marks other keys as handled
 * unless Ctrl or Alt is held, or the key is navigation or Delete. TextChanged drops the last
 * character when the text no longer parses as hex. Validating cancels leaving the box if any
 * non-hex character remains, and Leave uppercases the text.
 */
namespace NORRENO.Modbus
{
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Windows.Forms;

    public class HexTextBox : TextBox
    {
        public HexTextBox()
        {
            this.KeyDown += (sender, e) =>
            {
                int key = e.KeyValue;
                // Allowed KeyValue ranges are 0x30 to 0x39 for digits, 0x41 to 0x46 for A to F,
                // and 0x61 to 0x66.
                if (!e.Control && !e.Alt && !((e.KeyCode == Keys.Left) || (e.KeyCode == Keys.Right) || (e.KeyCode == Keys.Up) || (e.KeyCode == Keys.Down)) && !((e.KeyCode == Keys.Home) || (e.KeyCode == Keys.End) || (e.KeyCode == Keys.PageUp) || (e.KeyCode == Keys.PageDown) || (e.KeyCode == Keys.Delete)) && !(((key >= 0x30) && (key <= 0x39)) || (((key >= 0x41) && (key <= 0x46)) || ((key >= 0x61) && (key <= 0x66)))))
                {
                    e.Handled = true;
                }
            };
            this.TextChanged += (o, e) =>
            {
                string text = this.Text;
                int val = 0;
                // Empty text is allowed. Otherwise the text must parse as a hex int; "1G" becomes
                // "1", and more than eight digits overflows and also loses its last character.
                if (!int.TryParse(text, NumberStyles.HexNumber, NumberFormatInfo.CurrentInfo, out val) && (text != string.Empty))
                {
                    this.Text = text.Remove(text.Length - 1, 1);
                    // Puts the caret back at the end after the text is shortened.
                    this.SelectionStart = this.Text.Length;
                }
            };
            this.Validating += (o, e) =>
            {
                char[] hexDigits = new char[] { 
                    '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 
                    'A', 'B', 'C', 'D', 'E', 'F'
                 };
                // Uppercases first so lowercase a to f pass the check.
                foreach (char c in this.Text.ToUpper())
                {
                    if (!hexDigits.Contains(c))
                    {
                        e.Cancel = true;
                    }
                }
            };
            this.Leave += (o, e) =>
            {
                if (!string.IsNullOrEmpty(this.Text))
                {
                    this.Text = this.Text.ToUpper();
                }
            };
        }
    }
}
