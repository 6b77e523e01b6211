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
    pnlStates = new System.Windows.Forms.Panel();
    lblLine = new System.Windows.Forms.Label();
    lblTitleGroupFirst = new System.Windows.Forms.Label();
    lblTitleLast = new System.Windows.Forms.Label();
    lblTitleItemFirst = new System.Windows.Forms.Label();
    stateFirst = new NORRENO.UI.Controls.State();
    pnlStates.SuspendLayout();
    SuspendLayout();
    // 
    // pnlStates
    // 
    pnlStates.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
      | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
    pnlStates.AutoScroll = true;
    pnlStates.Controls.Add(lblLine);
    pnlStates.Controls.Add(lblTitleGroupFirst);
    pnlStates.Controls.Add(lblTitleLast);
    pnlStates.Controls.Add(lblTitleItemFirst);
    pnlStates.Controls.Add(stateFirst);
    pnlStates.Location = new System.Drawing.Point(12, 12);
    pnlStates.Name = "pnlStates";
    pnlStates.Size = new System.Drawing.Size(510, 228);
    pnlStates.TabIndex = 5;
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
    Controls.Add(pnlStates);
    Name = "OnlineDigitalInputForm";
    Text = "Digital Input";
    Load += new System.EventHandler(ReadOnlyDigitalInput_Load);
    pnlStates.ResumeLayout(false);
    ResumeLayout(false);
  }

  private System.Windows.Forms.Panel pnlStates;
  private System.Windows.Forms.Label lblLine;
  private System.Windows.Forms.Label lblTitleGroupFirst;
  private System.Windows.Forms.Label lblTitleLast;
  private System.Windows.Forms.Label lblTitleItemFirst;
  private NORRENO.UI.Controls.State stateFirst;
}
