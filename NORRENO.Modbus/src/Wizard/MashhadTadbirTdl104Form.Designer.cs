namespace NORRENO.Modbus.Wizard
{
    partial class MashhadTadbirTdl104Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown numNetNumber;
        private System.Windows.Forms.CheckedListBox chblst;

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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.numNetNumber = new System.Windows.Forms.NumericUpDown();
            this.chblst = new System.Windows.Forms.CheckedListBox();
            ((System.ComponentModel.ISupportInitialize)(this.numNetNumber)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(62, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Net number";
            // 
            // numNetNumber
            // 
            this.numNetNumber.Location = new System.Drawing.Point(80, 7);
            this.numNetNumber.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
            this.numNetNumber.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numNetNumber.Name = "numNetNumber";
            this.numNetNumber.Size = new System.Drawing.Size(81, 20);
            this.numNetNumber.TabIndex = 1;
            this.numNetNumber.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // chblst
            // 
            this.chblst.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.chblst.FormattingEnabled = true;
            this.chblst.Location = new System.Drawing.Point(15, 33);
            this.chblst.Name = "chblst";
            this.chblst.Size = new System.Drawing.Size(146, 319);
            this.chblst.TabIndex = 2;
            // 
            // MashhadTadbirTdl104Form
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(554, 361);
            this.Controls.Add(this.chblst);
            this.Controls.Add(this.numNetNumber);
            this.Controls.Add(this.label1);
            this.Name = "MashhadTadbirTdl104Form";
            this.Text = "Mashhad Tadbir - TDL104";
            ((System.ComponentModel.ISupportInitialize)(this.numNetNumber)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
