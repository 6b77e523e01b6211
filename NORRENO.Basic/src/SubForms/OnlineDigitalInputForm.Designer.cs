namespace NORRENO.Basic.SubForms;

partial class OnlineDigitalInputForm
{
  private System.ComponentModel.IContainer components;

  protected override void Dispose(bool disposing)
  {
    if (disposing && components != null)
      components.Dispose();
    base.Dispose(disposing);
  }

  private void InitializeComponent()
  {
    panel1 = new System.Windows.Forms.Panel();
    lblLine = new System.Windows.Forms.Label();
    lblTitleGroupFirst = new System.Windows.Forms.Label();
    lblTitleLast = new System.Windows.Forms.Label();
    lblTitleItemFirst = new System.Windows.Forms.Label();
    stateFirst = new NORRENO.UI.Controls.State();
    panel1.SuspendLayout();
    SuspendLayout();
    // 
    // panel1
    // 
    panel1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
      | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
    panel1.AutoScroll = true;
    panel1.Controls.Add(lblLine);
    panel1.Controls.Add(lblTitleGroupFirst);
    panel1.Controls.Add(lblTitleLast);
    panel1.Controls.Add(lblTitleItemFirst);
    panel1.Controls.Add(stateFirst);
    panel1.Location = new System.Drawing.Point(12, 12);
    panel1.Name = "panel1";
    panel1.Size = new System.Drawing.Size(510, 228);
    panel1.TabIndex = 5;
    // 
    // lblLine
    // 
    lblLine.BackColor = System.Drawing.SystemColors.ControlText;
    lblLine.Location = new System.Drawing.Point(9, 58);
    lblLine.Name = "lblLine";
    lblLine.Size = new System.Drawing.Size(470, 2);
    lblLine.TabIndex = 19;
    lblLine.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
    // 
    // lblTitleGroupFirst
    // 
    lblTitleGroupFirst.BackColor = System.Drawing.SystemColors.ActiveCaption;
    lblTitleGroupFirst.Location = new System.Drawing.Point(5, 2);
    lblTitleGroupFirst.Name = "lblTitleGroupFirst";
    lblTitleGroupFirst.Size = new System.Drawing.Size(117, 20);
    lblTitleGroupFirst.TabIndex = 18;
    lblTitleGroupFirst.Text = "Title";
    lblTitleGroupFirst.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
    // 
    // lblTitleLast
    // 
    lblTitleLast.BackColor = System.Drawing.SystemColors.ActiveCaption;
    lblTitleLast.Location = new System.Drawing.Point(5, 24);
    lblTitleLast.Name = "lblTitleLast";
    lblTitleLast.Size = new System.Drawing.Size(299, 20);
    lblTitleLast.TabIndex = 16;
    lblTitleLast.Text = "Title";
    lblTitleLast.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
    // 
    // lblTitleItemFirst
    // 
    lblTitleItemFirst.BackColor = System.Drawing.SystemColors.ActiveCaption;
    lblTitleItemFirst.Location = new System.Drawing.Point(128, 2);
    lblTitleItemFirst.Name = "lblTitleItemFirst";
    lblTitleItemFirst.Size = new System.Drawing.Size(176, 20);
    lblTitleItemFirst.TabIndex = 14;
    lblTitleItemFirst.Text = "Title";
    lblTitleItemFirst.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
    // 
    // stateFirst
    // 
    stateFirst.BackColor = System.Drawing.SystemColors.ActiveCaption;
    stateFirst.Cursor = System.Windows.Forms.Cursors.Hand;
    stateFirst.Location = new System.Drawing.Point(310, 2);
    stateFirst.Name = "stateFirst";
    stateFirst.Size = new System.Drawing.Size(110, 20);
    stateFirst.TabIndex = 15;
    // 
    // OnlineDigitalInputForm
    // 
    AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
    AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
    ClientSize = new System.Drawing.Size(534, 252);
    Controls.Add(panel1);
    Name = "OnlineDigitalInputForm";
    Text = "Digital Input";
    Load += new System.EventHandler(ReadOnlyDigitalInput_Load);
    panel1.ResumeLayout(false);
    ResumeLayout(false);
  }

  private System.Windows.Forms.Panel panel1;
  private System.Windows.Forms.Label lblLine;
  private System.Windows.Forms.Label lblTitleGroupFirst;
  private System.Windows.Forms.Label lblTitleLast;
  private System.Windows.Forms.Label lblTitleItemFirst;
  private NORRENO.UI.Controls.State stateFirst;
}
