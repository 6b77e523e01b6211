using NORRENO.UI.Controls;
using System.ComponentModel;
using System.Windows.Forms;

namespace NORRENO.IoConfig
{
    partial class IoConfigForm
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.pnlGrid = new Panel();
            this.lblTitle1 = new System.Windows.Forms.Label();
            this.lblTitle2 = new System.Windows.Forms.Label();
            this.stateFirst = new State();
            this.lblTitle3 = new System.Windows.Forms.Label();
            this.pnlGrid.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlGrid
            // 
            this.pnlGrid.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.pnlGrid.AutoScroll = true;
            this.pnlGrid.Controls.Add(this.lblTitle3);
            this.pnlGrid.Controls.Add(this.lblTitle1);
            this.pnlGrid.Controls.Add(this.lblTitle2);
            this.pnlGrid.Controls.Add(this.stateFirst);
            this.pnlGrid.Location = new System.Drawing.Point(12, 12);
            this.pnlGrid.Name = "pnlGrid";
            this.pnlGrid.Size = new System.Drawing.Size(510, 228);
            this.pnlGrid.TabIndex = 5;
            // 
            // lblTitle1
            // 
            this.lblTitle1.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.lblTitle1.Location = new System.Drawing.Point(5, 2);
            this.lblTitle1.Name = "lblTitle1";
            this.lblTitle1.Size = new System.Drawing.Size(113, 20);
            this.lblTitle1.TabIndex = 6;
            this.lblTitle1.Text = "Title";
            this.lblTitle1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblTitle2
            // 
            this.lblTitle2.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.lblTitle2.Location = new System.Drawing.Point(128, 2);
            this.lblTitle2.Name = "lblTitle2";
            this.lblTitle2.Size = new System.Drawing.Size(113, 20);
            this.lblTitle2.TabIndex = 2;
            this.lblTitle2.Text = "Title";
            this.lblTitle2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // stateFirst
            // 
            this.stateFirst.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.stateFirst.Cursor = System.Windows.Forms.Cursors.Hand;
            this.stateFirst.Location = new System.Drawing.Point(128, 30);
            this.stateFirst.Name = "stateFirst";
            this.stateFirst.Size = new System.Drawing.Size(113, 20);
            this.stateFirst.TabIndex = 3;
            // 
            // lblTitle3
            // 
            this.lblTitle3.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.lblTitle3.Location = new System.Drawing.Point(5, 30);
            this.lblTitle3.Name = "lblTitle3";
            this.lblTitle3.Size = new System.Drawing.Size(113, 20);
            this.lblTitle3.TabIndex = 7;
            this.lblTitle3.Text = "Title";
            this.lblTitle3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // IoConfigForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(534, 252);
            this.Controls.Add(this.pnlGrid);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "IoConfigForm";
            this.Text = "I/O Config";
            this.pnlGrid.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private System.ComponentModel.IContainer components;
        private Panel pnlGrid;
        private Label lblTitle3;
        private Label lblTitle1;
        private Label lblTitle2;
        private State stateFirst;

    }


}
