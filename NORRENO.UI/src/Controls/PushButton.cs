/*
 * Wraps a flat button that fills the control, and shows the button's text as the control's own
 * Text. A click on the inner button is raised again as the control's Click. The Selected flag
 * switches the inner button between the selection colors and the control's own BackColor and
 * ForeColor.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace NORRENO.UI.Controls
{
    [DefaultEvent("Click")]
    public partial class PushButton : UserControl
    {
        public PushButton()
        {
            InitializeComponent();

            BackColorSelect = SystemColors.Highlight;
            ForeColorSelect = SystemColors.HighlightText;
            selected = false;
        }

        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get { return btn.Text; }
            set { btn.Text = value; }
        }

        [Browsable(true)]
        public Color BackColorSelect { get; set; }

        [Browsable(true)]
        public Color ForeColorSelect { get; set; }

        private bool selected;
        [Browsable(true), DefaultValue(false)]
        public bool Selected
        {
            get { return selected; }
            set 
            {
                // An unchanged value returns at once and does not recolor. The constructor sets
                // the field directly, so the inner button keeps its designer colors until Selected
                // first changes.
                if (selected == value) return;

                selected = value;
                if (selected)
                {
                    btn.BackColor = BackColorSelect;
                    btn.ForeColor = ForeColorSelect;
                }
                else
                {
                    btn.BackColor = BackColor;
                    btn.ForeColor = ForeColor;
                }
            }
        }

        private void btn_Click(object sender, EventArgs e)
        {
            // The inner button covers the whole control, so this re-raise is the only way handlers
            // on the PushButton's default Click event see a click.
            this.OnClick(e);
        }
    }
}
