/*
 * Holds the back color, fore color and text that State paints for one entry. New entries use
 * system control colors and empty text.
 */
using System.Drawing;

namespace NORRENO.UI.Controls
{
    public class StateConfig
    {
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
        public string Text { get; set; }

        public StateConfig()
        {
            this.BackColor = SystemColors.Control;
            this.ForeColor = SystemColors.WindowText;
            this.Text = string.Empty;
        }

    }
}
