namespace NORRENO.DnpMap.SubForm
{
    partial class BIForm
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

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.btnLbx2Dgv = new System.Windows.Forms.Button();
            this.btnDgv2Lbx = new System.Windows.Forms.Button();
            this.lbx = new System.Windows.Forms.ListBox();
            this.dgv = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Column4 = new DataGridViewRadioButtonElements.DataGridViewRadioButtonColumn();
            this.Column5 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Column6 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgv)).BeginInit();
            this.SuspendLayout();
            // 
            // btnLbx2Dgv
            // 
            this.btnLbx2Dgv.Location = new System.Drawing.Point(297, 223);
            this.btnLbx2Dgv.Name = "btnLbx2Dgv";
            this.btnLbx2Dgv.Size = new System.Drawing.Size(50, 40);
            this.btnLbx2Dgv.TabIndex = 6;
            this.btnLbx2Dgv.Text = ">";
            this.btnLbx2Dgv.UseVisualStyleBackColor = true;
            this.btnLbx2Dgv.Click += new System.EventHandler(this.btnLbx2Dgv_Click);
            // 
            // btnDgv2Lbx
            // 
            this.btnDgv2Lbx.Location = new System.Drawing.Point(297, 163);
            this.btnDgv2Lbx.Name = "btnDgv2Lbx";
            this.btnDgv2Lbx.Size = new System.Drawing.Size(50, 40);
            this.btnDgv2Lbx.TabIndex = 5;
            this.btnDgv2Lbx.Text = "<";
            this.btnDgv2Lbx.UseVisualStyleBackColor = true;
            this.btnDgv2Lbx.Click += new System.EventHandler(this.btnDgv2Lbx_Click);
            // 
            // lbx
            // 
            this.lbx.AllowDrop = true;
            this.lbx.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lbx.FormattingEnabled = true;
            this.lbx.Location = new System.Drawing.Point(11, 15);
            this.lbx.Name = "lbx";
            this.lbx.Size = new System.Drawing.Size(280, 420);
            this.lbx.TabIndex = 4;
            this.lbx.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lbx_MouseDoubleClick);
            // 
            // dgv
            // 
            this.dgv.AllowUserToAddRows = false;
            this.dgv.AllowUserToDeleteRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Info;
            this.dgv.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgv.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2,
            this.Column3,
            this.Column4,
            this.Column5,
            this.Column6});
            this.dgv.Location = new System.Drawing.Point(353, 15);
            this.dgv.MultiSelect = false;
            this.dgv.Name = "dgv";
            this.dgv.RowHeadersVisible = false;
            this.dgv.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgv.Size = new System.Drawing.Size(671, 420);
            this.dgv.TabIndex = 7;
            // 
            // Column1
            // 
            this.Column1.DataPropertyName = "Index";
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.Column1.DefaultCellStyle = dataGridViewCellStyle2;
            this.Column1.HeaderText = "Index";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.Width = 50;
            // 
            // Column2
            // 
            this.Column2.DataPropertyName = "Name";
            this.Column2.HeaderText = "Name";
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            this.Column2.Width = 200;
            // 
            // Column3
            // 
            this.Column3.DataPropertyName = "Class 0";
            this.Column3.HeaderText = "Class 0";
            this.Column3.Name = "Column3";
            this.Column3.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Column3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.Column3.Width = 50;
            // 
            // Column4
            // 
            this.Column4.DataPropertyName = "Classes";
            this.Column4.DisplayMember = "Name";
            this.Column4.HeaderText = "Other Classes";
            this.Column4.Name = "Column4";
            this.Column4.ValueMember = "Value";
            // 
            // Column5
            // 
            this.Column5.DataPropertyName = "COS";
            this.Column5.HeaderText = "COS";
            this.Column5.Name = "Column5";
            this.Column5.Width = 45;
            // 
            // Column6
            // 
            this.Column6.DataPropertyName = "Invert";
            this.Column6.HeaderText = "Invert";
            this.Column6.Name = "Column6";
            this.Column6.Width = 60;
            // 
            // BIForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1036, 450);
            this.Controls.Add(this.dgv);
            this.Controls.Add(this.btnLbx2Dgv);
            this.Controls.Add(this.btnDgv2Lbx);
            this.Controls.Add(this.lbx);
            this.Name = "BIForm";
            this.Text = "BIForm";
            ((System.ComponentModel.ISupportInitialize)(this.dgv)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button btnLbx2Dgv;
        private System.Windows.Forms.Button btnDgv2Lbx;
        private System.Windows.Forms.ListBox lbx;
        private System.Windows.Forms.DataGridView dgv;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Column3;
        private DataGridViewRadioButtonElements.DataGridViewRadioButtonColumn Column4;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Column5;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Column6;
    }
}
