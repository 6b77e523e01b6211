using System;
using System.Drawing;
using System.Windows.Forms;

namespace NORRENO.UI.Share
{
    /// <summary>
    /// Drags items between a list box and a grid, and within each, and reports each drop to the
    /// owner's IDragMove method with the source and target index (-1 past the last item or row).
    /// A grid drag starts only from a cell of one of the given columns, so the other columns stay
    /// free for editing.
    /// </summary>
    public class DragLbxDvgManager
    {
        private Control downControl;
        private int downIndex = -1;
        private Rectangle dragBox = Rectangle.Empty;
        private Control dragSource;

        public DragLbxDvgManager(DataGridView dgv, ListBox lbx, IDragMove owner, int[] columns)
        {
            dgv.AllowDrop = true;
            lbx.AllowDrop = true;

            lbx.MouseDown += (s, e) => Down(lbx, e, lbx.IndexFromPoint(e.Location));
            dgv.MouseDown += (s, e) =>
            {
                DataGridView.HitTestInfo hit = dgv.HitTest(e.X, e.Y);
                Down(dgv, e, hit.RowIndex >= 0 && Array.IndexOf(columns, hit.ColumnIndex) >= 0 ? hit.RowIndex : -1);
            };
            lbx.MouseMove += Move;
            dgv.MouseMove += Move;
            lbx.MouseUp += (s, e) => downIndex = -1;
            dgv.MouseUp += (s, e) => downIndex = -1;

            lbx.DragOver += Over;
            dgv.DragOver += Over;
            lbx.DragDrop += (s, e) =>
            {
                int dst = lbx.IndexFromPoint(lbx.PointToClient(new Point(e.X, e.Y)));
                if (dragSource == lbx) owner.MoveLbx2Lbx(Dragged(e), dst);
                else if (dragSource == dgv) owner.MoveDgv2Lbx(Dragged(e), dst);
            };
            dgv.DragDrop += (s, e) =>
            {
                Point p = dgv.PointToClient(new Point(e.X, e.Y));
                int dst = dgv.HitTest(p.X, p.Y).RowIndex;
                if (dragSource == lbx) owner.MoveLbx2Dgv(Dragged(e), dst);
                else if (dragSource == dgv) owner.MoveDgv2Dgv(Dragged(e), dst);
            };
        }

        private void Down(Control c, MouseEventArgs e, int index)
        {
            downIndex = e.Button == MouseButtons.Left ? index : -1;
            downControl = c;
            dragSource = null;
            Size size = SystemInformation.DragSize;
            dragBox = new Rectangle(e.X - size.Width / 2, e.Y - size.Height / 2, size.Width, size.Height);
        }

        private void Move(object sender, MouseEventArgs e)
        {
            if (sender != downControl || downIndex < 0 || (e.Button & MouseButtons.Left) == 0 || dragBox.Contains(e.X, e.Y))
                return;
            // Under Mono on X11 the drop may arrive after DoDragDrop has returned, so the index
            // travels in the dragged data and the source is kept until the next press.
            dragSource = downControl;
            try { downControl.DoDragDrop(downIndex.ToString(), DragDropEffects.Move); }
            finally { downIndex = -1; }
        }

        private static int Dragged(DragEventArgs e) => int.Parse((string)e.Data.GetData(typeof(string)));

        private void Over(object sender, DragEventArgs e)
        {
            e.Effect = dragSource != null ? DragDropEffects.Move : DragDropEffects.None;
        }
    }
}
