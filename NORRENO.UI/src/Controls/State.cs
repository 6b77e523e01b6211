/*
 * Paints a single colored text box chosen by StateIndex from a list of StateConfig entries. It
 * fills the client area with the entry's back color and draws the entry's text in its fore color,
 * placed by TextAlign. Items wraps the same list that OnPaint reads, so edits show on the next
 * repaint, but editing Items does not repaint by itself. When StateIndex is out of range (default
 * -1), the control's own Text, BackColor and ForeColor are drawn instead. Changing StateIndex,
 * Text or TextAlign repaints, and so does resizing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace NORRENO.UI.Controls
{
    
    
	public class State : System.Windows.Forms.UserControl
	{
        #region State Collection

        /// <summary>
        /// A pass-through IList that holds a reference to State's own list, so every add, remove or
        /// replace goes straight to the list the painter uses. Only State can build it.
        /// </summary>
        public class StateCollection : IList<StateConfig>
        {
            private List<StateConfig> lst;

            internal StateCollection(List<StateConfig> lst)
            {
                this.lst = lst;
            }

            #region IList Members

            public int IndexOf(StateConfig item)
            {
                return lst.IndexOf(item);
            }

            public void Insert(int index, StateConfig item)
            {
                lst.Insert(index, item);
            }

            public void RemoveAt(int index)
            {
                lst.RemoveAt(index);
            }

            public StateConfig this[int index]
            {
                get
                {
                    return lst[index];
                }
                set
                {
                    lst[index] = value;
                }
            }
            #endregion

            #region ICollection Members

            public void Add(StateConfig item)
            {
                lst.Add(item);
            }

            public void Clear()
            {
                lst.Clear();
            }

            public bool Contains(StateConfig item)
            {
                return lst.Contains(item);
            }

            public void CopyTo(StateConfig[] array, int arrayIndex)
            {
                lst.CopyTo(array, arrayIndex);
            }

            public int Count
            {
                get { return lst.Count; }
            }

            public bool IsReadOnly
            {
                // Reports writable, so callers may change entries freely. None of these changes
                // invalidates the owning control.
                get { return false; }
            }

            public bool Remove(StateConfig item)
            {
                return lst.Remove(item);
            }

            #endregion

            #region IEnumerable<StateConfig> Members

            public IEnumerator<StateConfig> GetEnumerator()
            {
                return lst.GetEnumerator();
            }

            #endregion

            #region IEnumerable Members

            IEnumerator IEnumerable.GetEnumerator()
            {
                return lst.GetEnumerator();
            }

            #endregion
        }

        #endregion

		#region " Windows Form Designer generated code "

		public State()
		{
			InitializeComponent();
			// The list must exist before items wraps it. Both fields refer to this one instance
			// for the control's lifetime.
			lst = new List<StateConfig>();
            items = new StateCollection(lst);
            textAlign = StringAlignment.Center;
        }

		//Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;

		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (!(components == null))
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Cursor = System.Windows.Forms.Cursors.Hand;
			this.Name = "State";
			this.Size = new System.Drawing.Size(155, 49);
			this.ResumeLayout(false);

		}
		#endregion

        private List<StateConfig> lst;

        public StateCollection Items
        {
            get { return items; }
        }

        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// The value -1 means no state is selected, and OnPaint then falls back to the control's
        /// own text and colors.
        /// </summary>
        private int stateIndex = -1;
        [DefaultValue(-1)]
        public int StateIndex
        {
            get
            {
                return stateIndex;
            }
            set
            {
                // No range or equality check is made. Any value is stored, the event fires, and
                // the control repaints even when the value is unchanged.
                stateIndex = value;
                OnStateIndexChanged();
                this.Invalidate();
            }
        }

        private StateCollection items;

        private StringAlignment textAlign;

        /// <summary>
        /// Detemine the position of text in lable
        /// </summary>
        [Category("Appearance"),
        Description("Detemine the position of text in lable"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), 
        DefaultValue(StringAlignment.Center)]
        public StringAlignment TextAlign
        {
            get { return textAlign; }
            set { textAlign = value; 
                this.Invalidate();
            }
        }

        /// <summary>
        /// Fire when StateIndex changed.
        /// </summary>
        [Category("Action"),
        Description("Fire when StateIndex changed.")]
        public event EventHandler StateIndexChanged;
        /// <summary>
        /// Raises the event only when a handler is attached, with this control as sender.
        /// </summary>
        protected void OnStateIndexChanged()
        {
            if (StateIndexChanged != null)
            {
                this.StateIndexChanged(this, new EventArgs());
            }
        }

        protected override void OnPaint(PaintEventArgs e)
		{
            // Draws into an off-screen bitmap of client size, then copies it with one DrawImage,
            // so the screen surface is written once per paint.
            Bitmap bmp = new Bitmap(this.ClientRectangle.Width, this.ClientRectangle.Height);

            using (Graphics graphics = Graphics.FromImage(bmp))
            {
                //select configure
                StateConfig config = null;
                // With 3 items, StateIndex 2 paints lst[2], while 3 or -1 builds a temporary
                // config from the control's own colors and Text.
                if (stateIndex >= 0 && stateIndex < lst.Count)
                {
                    config = lst[stateIndex];
                }
                else
                {
                    config = new StateConfig();
                    config.BackColor = BackColor;
                    config.ForeColor = ForeColor;
                    config.Text = this.Text;
                }

                SolidBrush fore = new SolidBrush(config.ForeColor);
                SolidBrush back = new SolidBrush(config.BackColor);

                StringFormat f = new StringFormat();
                // Horizontal placement follows TextAlign (Near, Center or Far), and vertical
                // placement is always centered.
                f.Alignment = TextAlign;
                f.LineAlignment = StringAlignment.Center;

                // The whole client rectangle is filled here because OnPaintBackground paints
                // nothing.
                graphics.FillRectangle(back, ClientRectangle);
                graphics.DrawString(config.Text, this.Font, fore, 
                    RectangleF.FromLTRB(this.ClientRectangle.Left, this.ClientRectangle.Top, this.ClientRectangle.Right, this.ClientRectangle.Bottom),
                        f);

                f.Dispose();
                fore.Dispose();
                back.Dispose();
            }

			e.Graphics.DrawImage(bmp, 0, 0);
            bmp.Dispose();
			
		}

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            // The bitmap size and text layout depend on the client size, so a resize must repaint.
            Invalidate();
        }

        /// <summary>
        /// Left empty so no default background is drawn; OnPaint covers every client pixel itself.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

	}
}
