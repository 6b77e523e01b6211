namespace NORRENO.Basic
{
    partial class EventsForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlMain = new System.Windows.Forms.Panel();
            this.pbtn3 = new NORRENO.UI.Controls.PushButton();
            this.pbtn2 = new NORRENO.UI.Controls.PushButton();
            this.pbtn1 = new NORRENO.UI.Controls.PushButton();
            this.btnClearEvent = new System.Windows.Forms.Button();
            this.btnDownloadAllEvent = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlMain.AutoScroll = true;
            this.pnlMain.Location = new System.Drawing.Point(133, 12);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(339, 359);
            this.pnlMain.TabIndex = 4;
            // 
            // pbtn3
            // 
            this.pbtn3.BackColorSelect = System.Drawing.SystemColors.Highlight;
            this.pbtn3.ForeColorSelect = System.Drawing.SystemColors.HighlightText;
            this.pbtn3.Location = new System.Drawing.Point(12, 102);
            this.pbtn3.Name = "pbtn3";
            this.pbtn3.Size = new System.Drawing.Size(115, 37);
            this.pbtn3.TabIndex = 7;
            this.pbtn3.Text = "pushButton3";
            // 
            // pbtn2
            // 
            this.pbtn2.BackColorSelect = System.Drawing.SystemColors.Highlight;
            this.pbtn2.ForeColorSelect = System.Drawing.SystemColors.HighlightText;
            this.pbtn2.Location = new System.Drawing.Point(12, 59);
            this.pbtn2.Name = "pbtn2";
            this.pbtn2.Size = new System.Drawing.Size(115, 37);
            this.pbtn2.TabIndex = 6;
            this.pbtn2.Text = "pushButton2";
            // 
            // pbtn1
            // 
            this.pbtn1.BackColorSelect = System.Drawing.SystemColors.Highlight;
            this.pbtn1.ForeColorSelect = System.Drawing.SystemColors.HighlightText;
            this.pbtn1.Location = new System.Drawing.Point(12, 16);
            this.pbtn1.Name = "pbtn1";
            this.pbtn1.Size = new System.Drawing.Size(115, 37);
            this.pbtn1.TabIndex = 5;
            this.pbtn1.Text = "pushButton1";
            // 
            // btnClearEvent
            // 
            this.btnClearEvent.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnClearEvent.Location = new System.Drawing.Point(12, 325);
            this.btnClearEvent.Name = "btnClearEvent";
            this.btnClearEvent.Size = new System.Drawing.Size(115, 46);
            this.btnClearEvent.TabIndex = 11;
            this.btnClearEvent.Text = "Clear All Events";
            this.btnClearEvent.UseVisualStyleBackColor = true;
            this.btnClearEvent.Click += new System.EventHandler(this.btnClearEvent_Click);
            // 
            // btnDownloadAllEvent
            // 
            this.btnDownloadAllEvent.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDownloadAllEvent.Location = new System.Drawing.Point(12, 273);
            this.btnDownloadAllEvent.Name = "btnDownloadAllEvent";
            this.btnDownloadAllEvent.Size = new System.Drawing.Size(115, 46);
            this.btnDownloadAllEvent.TabIndex = 13;
            this.btnDownloadAllEvent.Text = "Download All Events";
            this.btnDownloadAllEvent.UseVisualStyleBackColor = true;
            this.btnDownloadAllEvent.Click += new System.EventHandler(this.btnDownloadAllEvent_Click);
            // 
            // EventsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 383);
            this.Controls.Add(this.btnDownloadAllEvent);
            this.Controls.Add(this.btnClearEvent);
            this.Controls.Add(this.pbtn3);
            this.Controls.Add(this.pbtn2);
            this.Controls.Add(this.pbtn1);
            this.Controls.Add(this.pnlMain);
            this.Name = "EventsForm";
            this.Text = "Events";
            this.Load += new System.EventHandler(this.EventsForm_Load);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Panel pnlMain;
        private NORRENO.UI.Controls.PushButton pbtn1;
        private NORRENO.UI.Controls.PushButton pbtn2;
        private NORRENO.UI.Controls.PushButton pbtn3;
        private System.Windows.Forms.Button btnClearEvent;
        private System.Windows.Forms.Button btnDownloadAllEvent;
    }
}
