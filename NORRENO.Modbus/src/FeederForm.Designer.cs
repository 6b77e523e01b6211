using NORRENO.Modbus.Properties;
namespace NORRENO.Modbus
{
    partial class FeederForm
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
            this.chbxActive = new System.Windows.Forms.CheckBox();
            this.pnl = new System.Windows.Forms.Panel();
            this.pnlParameters = new System.Windows.Forms.Panel();
            this.lbxParameters = new System.Windows.Forms.ListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cbxByteOrder = new System.Windows.Forms.ComboBox();
            this.btnWizard = new System.Windows.Forms.Button();
            this.pnl.SuspendLayout();
            this.SuspendLayout();
            // 
            // chbxActive
            // 
            this.chbxActive.AutoSize = true;
            this.chbxActive.Location = new System.Drawing.Point(12, 14);
            this.chbxActive.Name = "chbxActive";
            this.chbxActive.Size = new System.Drawing.Size(56, 17);
            this.chbxActive.TabIndex = 0;
            this.chbxActive.Text = "Active";
            this.chbxActive.UseVisualStyleBackColor = true;
            this.chbxActive.CheckedChanged += new System.EventHandler(this.chbxActive_CheckedChanged);
            // 
            // pnl
            // 
            this.pnl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnl.AutoScroll = true;
            this.pnl.Controls.Add(this.pnlParameters);
            this.pnl.Controls.Add(this.lbxParameters);
            this.pnl.Location = new System.Drawing.Point(12, 39);
            this.pnl.Name = "pnl";
            this.pnl.Size = new System.Drawing.Size(615, 351);
            this.pnl.TabIndex = 1;
            // 
            // pnlParameters
            // 
            this.pnlParameters.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlParameters.AutoScroll = true;
            this.pnlParameters.Location = new System.Drawing.Point(156, 3);
            this.pnlParameters.Name = "pnlParameters";
            this.pnlParameters.Size = new System.Drawing.Size(456, 345);
            this.pnlParameters.TabIndex = 1;
            // 
            // lbxParameters
            // 
            this.lbxParameters.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lbxParameters.FormattingEnabled = true;
            this.lbxParameters.Location = new System.Drawing.Point(3, 3);
            this.lbxParameters.Name = "lbxParameters";
            this.lbxParameters.Size = new System.Drawing.Size(147, 342);
            this.lbxParameters.TabIndex = 0;
            this.lbxParameters.SelectedIndexChanged += new System.EventHandler(this.lbxParameters_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(105, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(57, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Byte Order";
            // 
            // cbxByteOrder
            // 
            this.cbxByteOrder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxByteOrder.FormattingEnabled = true;
            this.cbxByteOrder.Items.AddRange(new object[] {
            "Little-Endian (Low to High)",
            "Big-Endian (High to Low)"});
            this.cbxByteOrder.Location = new System.Drawing.Point(168, 12);
            this.cbxByteOrder.Name = "cbxByteOrder";
            this.cbxByteOrder.Size = new System.Drawing.Size(316, 21);
            this.cbxByteOrder.TabIndex = 2;
            // 
            // btnWizard
            // 
            this.btnWizard.Location = new System.Drawing.Point(522, 9);
            this.btnWizard.Name = "btnWizard";
            this.btnWizard.Size = new System.Drawing.Size(102, 24);
            this.btnWizard.TabIndex = 4;
            this.btnWizard.Text = "Wizard";
            this.btnWizard.UseVisualStyleBackColor = true;
            this.btnWizard.Click += new System.EventHandler(this.btnWizard_Click);
            // 
            // FeederForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(633, 393);
            this.Controls.Add(this.btnWizard);
            this.Controls.Add(this.cbxByteOrder);
            this.Controls.Add(this.pnl);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.chbxActive);
            this.DoubleBuffered = true;
            this.Name = "FeederForm";
            this.Text = "FeederForm";
            this.Load += new System.EventHandler(this.FeederForm_Load);
            this.pnl.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.CheckBox chbxActive;
        private System.Windows.Forms.Panel pnl;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cbxByteOrder;
        private System.Windows.Forms.Panel pnlParameters;
        private System.Windows.Forms.ListBox lbxParameters;
        private System.Windows.Forms.Button btnWizard;
    }
}
