/*
 * Draws a list box whose items are Child modules, each shown in a fixed 44-pixel row as an
 * optional 32-pixel icon followed by its title. Owner drawing is switched on only outside the
 * designer. Items that cannot be drawn as a Child fall back to their ToString text.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NORRENO.Integrate.Control
{

    /// <summary>
    /// 模块作为选项卡列表
    /// </summary>
    public class ChildListBox : ListBox
    {
        /// <summary>
        /// Width and height of the item icon in pixels; also used to shrink the text rectangle next
        /// to the icon.
        /// </summary>
        private const int size = 32;
        /// <summary>
        /// Vertical inset of the icon from the row top, and extra width removed beside the icon.
        /// </summary>
        private const int offset = 6;

        public ChildListBox()
        {
            //在设计时使用默认绘制
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
            {
                // Normal mode stops the designer from calling OnDrawItem, so no Child cast is
                // attempted there.
                this.DrawMode = DrawMode.Normal;
            }
            else
            {
                this.DrawMode = DrawMode.OwnerDrawFixed;
            }
        }

        public override int ItemHeight
        {
            get
            {
                // The assignment goes to the empty setter, so the getter always yields 44 and any
                // value set from outside is ignored.
                return this.ItemHeight = 44;
            }
            set
            {      
            }
        }
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            e.DrawFocusRectangle();

            Rectangle rc = e.Bounds;
            Size sizeIcon = new Size(ChildListBox.size, ChildListBox.size);
            StringFormat sFormat = new StringFormat(StringFormatFlags.NoWrap | StringFormatFlags.LineLimit);
            sFormat.Alignment = StringAlignment.Near;
            sFormat.LineAlignment = StringAlignment.Center;
            // When the index is past the item count, only the base drawing runs.
            if (e.Index >= this.Items.Count)
            {
                sFormat.Dispose();
                base.OnDrawItem(e);
                return;
            }
            SolidBrush brush = new SolidBrush(e.ForeColor);
            try
            {
                // This throws for an item that is not a Child, and for index -1 on an empty list;
                // both cases go to the catch.
                Child child = (Child)base.Items[e.Index];

                if (child.Icon != null)
                {
                    e.Graphics.DrawIcon(child.Icon, rc.Left + 2, rc.Top + ChildListBox.offset);
                    // For a 200-pixel-wide row, the text starts 36 pixels right and is 162 pixels
                    // wide (200 - 32 - 6).
                    rc.Offset(sizeIcon.Width + 4, 0);
                    rc.Width -= sizeIcon.Width + ChildListBox.offset;
                    e.Graphics.DrawString(child.Title, e.Font, brush, rc, sFormat);
                }
                else
                {
                    e.Graphics.DrawString(child.Title, e.Font, brush, rc, sFormat);
                }
            }
            catch
            {
                //设计时不会进入SplashForm、MainForm，
                //导致ApplicationContext.Instance.ChildForms为空，这里catch
                if (e.Index != -1)
                {
                    e.Graphics.DrawString(this.Items[e.Index].ToString(), e.Font, brush, rc, sFormat);
                }
                else
                {
                    // With no valid item index, the control's own Text is drawn instead.
                    e.Graphics.DrawString(this.Text, e.Font, brush, rc, sFormat);
                }
            }
            brush.Dispose();
            sFormat.Dispose();
            base.OnDrawItem(e);
        }
    }
}
