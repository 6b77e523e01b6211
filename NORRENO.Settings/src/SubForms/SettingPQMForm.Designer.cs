namespace NORRENO.Settings.SubForms
{
    partial class SettingPQMForm
    {
        private System.ComponentModel.IContainer components = null;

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
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblLine = new System.Windows.Forms.Label();
            this.lblTitleGroupFirst = new System.Windows.Forms.Label();
            this.lblDimFirst = new System.Windows.Forms.Label();
            this.lblTitleLast = new System.Windows.Forms.Label();
            this.lblTitleItemFirst = new System.Windows.Forms.Label();
            this.stateFirst = new NORRENO.UI.Controls.State();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.AutoScroll = true;
            this.panel1.Controls.Add(this.lblLine);
            this.panel1.Controls.Add(this.lblTitleGroupFirst);
            this.panel1.Controls.Add(this.lblDimFirst);
            this.panel1.Controls.Add(this.lblTitleLast);
            this.panel1.Controls.Add(this.lblTitleItemFirst);
            this.panel1.Controls.Add(this.stateFirst);
            this.panel1.Location = new System.Drawing.Point(12, 12);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(510, 228);
            this.panel1.TabIndex = 4;
            // 
            // lblLine
            // 
            this.lblLine.BackColor = System.Drawing.SystemColors.ControlText;
            this.lblLine.Location = new System.Drawing.Point(9, 58);
            this.lblLine.Name = "lblLine";
            this.lblLine.Size = new System.Drawing.Size(470, 2);
            this.lblLine.TabIndex = 13;
            this.lblLine.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblTitleGroupFirst
            // 
            this.lblTitleGroupFirst.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.lblTitleGroupFirst.Location = new System.Drawing.Point(5, 2);
            this.lblTitleGroupFirst.Name = "lblTitleGroupFirst";
            this.lblTitleGroupFirst.Size = new System.Drawing.Size(170, 20);
            this.lblTitleGroupFirst.TabIndex = 12;
            this.lblTitleGroupFirst.Text = "Title";
            this.lblTitleGroupFirst.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblDimFirst
            // 
            this.lblDimFirst.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.lblDimFirst.Location = new System.Drawing.Point(426, 2);
            this.lblDimFirst.Name = "lblDimFirst";
            this.lblDimFirst.Size = new System.Drawing.Size(65, 20);
            this.lblDimFirst.TabIndex = 11;
            this.lblDimFirst.Text = "DIM";
            this.lblDimFirst.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblTitleLast
            // 
            this.lblTitleLast.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.lblTitleLast.Location = new System.Drawing.Point(5, 24);
            this.lblTitleLast.Name = "lblTitleLast";
            this.lblTitleLast.Size = new System.Drawing.Size(295, 20);
            this.lblTitleLast.TabIndex = 10;
            this.lblTitleLast.Text = "Title";
            this.lblTitleLast.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblTitleItemFirst
            // 
            this.lblTitleItemFirst.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.lblTitleItemFirst.Location = new System.Drawing.Point(180, 2);
            this.lblTitleItemFirst.Name = "lblTitleItemFirst";
            this.lblTitleItemFirst.Size = new System.Drawing.Size(125, 20);
            this.lblTitleItemFirst.TabIndex = 8;
            this.lblTitleItemFirst.Text = "Title";
            this.lblTitleItemFirst.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // stateFirst
            // 
            this.stateFirst.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.stateFirst.Cursor = System.Windows.Forms.Cursors.Hand;
            this.stateFirst.Location = new System.Drawing.Point(310, 2);
            this.stateFirst.Name = "stateFirst";
            this.stateFirst.Size = new System.Drawing.Size(110, 20);
            this.stateFirst.TabIndex = 9;
            // 
            // SettingPQMForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(534, 252);
            this.Controls.Add(this.panel1);
            this.Name = "SettingPQMForm";
            this.Text = "PQM";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblLine;
        private System.Windows.Forms.Label lblTitleGroupFirst;
        private System.Windows.Forms.Label lblDimFirst;
        private System.Windows.Forms.Label lblTitleLast;
        private System.Windows.Forms.Label lblTitleItemFirst;
        private NORRENO.UI.Controls.State stateFirst;
    }
}
