namespace NORRENO.UI.Controls
{
    partial class WaveformGraph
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.chart1 = new SMAH1.Forms.Chart.Chart();
            this.line1 = new SMAH1.Forms.Chart.Component.LineComponent.Line();
            this.lblParameter = new System.Windows.Forms.Label();
            this.rbtnVoltage = new System.Windows.Forms.RadioButton();
            this.rbtnCurrent = new System.Windows.Forms.RadioButton();
            this.rbtnBoth = new System.Windows.Forms.RadioButton();
            this.cbxZoom = new System.Windows.Forms.ComboBox();
            this.pnlChart = new System.Windows.Forms.Panel();
            this.lblField = new System.Windows.Forms.Label();
            this.lblTime = new System.Windows.Forms.Label();
            this.lblDate = new System.Windows.Forms.Label();
            this.pnlChart.SuspendLayout();
            this.SuspendLayout();
            // 
            // chart1
            // 
            this.chart1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.chart1.CausesValidation = false;
            this.chart1.Colors = new System.Drawing.Color[] {
        System.Drawing.Color.Green,
        System.Drawing.Color.Red};
            this.chart1.Component = this.line1;
            this.chart1.FontLegend = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.chart1.FontTitle = new System.Drawing.Font("Arial", 20F);
            this.chart1.LegendShow = true;
            this.chart1.Location = new System.Drawing.Point(3, 3);
            this.chart1.Name = "chart1";
            this.chart1.Padding = new System.Windows.Forms.Padding(10);
            this.chart1.Size = new System.Drawing.Size(405, 126);
            this.chart1.TabIndex = 0;
            this.chart1.Text = "Waveform";
            // 
            // line1
            // 
            this.line1.AxileNameVisible = SMAH1.Forms.Chart.Component.Axile.AxileName.None;
            this.line1.FontAxileName = null;
            this.line1.GridColor = System.Drawing.SystemColors.WindowText;
            this.line1.Layout = SMAH1.Forms.Chart.Component.LineComponent.LayoutMode.Normal;
            this.line1.SecondDataMember = null;
            this.line1.SecondDataMemberIndependentZero = false;
            this.line1.ShowTextOfAxis = SMAH1.Forms.Chart.Component.Axile.ShowTextAxisMode.FreeSpace;
            this.line1.SizingModeLabel = SMAH1.Forms.Chart.Component.Axile.SizingModeLabel.Auto;
            this.line1.SizingModeValue = SMAH1.Forms.Chart.Component.Axile.SizingModeValue.All;
            // 
            // lblParameter
            // 
            this.lblParameter.AutoSize = true;
            this.lblParameter.Location = new System.Drawing.Point(6, 6);
            this.lblParameter.Name = "lblParameter";
            this.lblParameter.Size = new System.Drawing.Size(58, 13);
            this.lblParameter.TabIndex = 1;
            this.lblParameter.Text = "Parameter:";
            // 
            // rbtnVoltage
            // 
            this.rbtnVoltage.AutoSize = true;
            this.rbtnVoltage.Location = new System.Drawing.Point(70, 4);
            this.rbtnVoltage.Name = "rbtnVoltage";
            this.rbtnVoltage.Size = new System.Drawing.Size(61, 17);
            this.rbtnVoltage.TabIndex = 2;
            this.rbtnVoltage.TabStop = true;
            this.rbtnVoltage.Text = "Voltage";
            this.rbtnVoltage.UseVisualStyleBackColor = true;
            this.rbtnVoltage.CheckedChanged += new System.EventHandler(this.rbtn_CheckedChanged);
            // 
            // rbtnCurrent
            // 
            this.rbtnCurrent.AutoSize = true;
            this.rbtnCurrent.Location = new System.Drawing.Point(137, 4);
            this.rbtnCurrent.Name = "rbtnCurrent";
            this.rbtnCurrent.Size = new System.Drawing.Size(59, 17);
            this.rbtnCurrent.TabIndex = 3;
            this.rbtnCurrent.TabStop = true;
            this.rbtnCurrent.Text = "Current";
            this.rbtnCurrent.UseVisualStyleBackColor = true;
            this.rbtnCurrent.CheckedChanged += new System.EventHandler(this.rbtn_CheckedChanged);
            // 
            // rbtnBoth
            // 
            this.rbtnBoth.AutoSize = true;
            this.rbtnBoth.Location = new System.Drawing.Point(202, 4);
            this.rbtnBoth.Name = "rbtnBoth";
            this.rbtnBoth.Size = new System.Drawing.Size(47, 17);
            this.rbtnBoth.TabIndex = 4;
            this.rbtnBoth.Text = "Both";
            this.rbtnBoth.UseVisualStyleBackColor = true;
            this.rbtnBoth.CheckedChanged += new System.EventHandler(this.rbtn_CheckedChanged);
            // 
            // cbxZoom
            // 
            this.cbxZoom.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxZoom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxZoom.FormattingEnabled = true;
            this.cbxZoom.Items.AddRange(new object[] {
            "Zoom 1X",
            "Zoom 2X",
            "Zoom 4X"});
            this.cbxZoom.Location = new System.Drawing.Point(322, 3);
            this.cbxZoom.Name = "cbxZoom";
            this.cbxZoom.Size = new System.Drawing.Size(92, 21);
            this.cbxZoom.TabIndex = 5;
            this.cbxZoom.SelectedIndexChanged += new System.EventHandler(this.cbxZoom_SelectedIndexChanged);
            // 
            // pnlChart
            // 
            this.pnlChart.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlChart.AutoScroll = true;
            this.pnlChart.Controls.Add(this.chart1);
            this.pnlChart.Location = new System.Drawing.Point(6, 55);
            this.pnlChart.Name = "pnlChart";
            this.pnlChart.Size = new System.Drawing.Size(411, 132);
            this.pnlChart.TabIndex = 6;
            // 
            // lblField
            // 
            this.lblField.Location = new System.Drawing.Point(6, 29);
            this.lblField.Name = "lblField";
            this.lblField.Size = new System.Drawing.Size(204, 23);
            this.lblField.TabIndex = 7;
            this.lblField.Text = "Field";
            this.lblField.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblTime
            // 
            this.lblTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTime.Location = new System.Drawing.Point(318, 29);
            this.lblTime.Name = "lblTime";
            this.lblTime.Size = new System.Drawing.Size(96, 23);
            this.lblTime.TabIndex = 8;
            this.lblTime.Text = "Time";
            this.lblTime.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblDate
            // 
            this.lblDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblDate.Location = new System.Drawing.Point(216, 29);
            this.lblDate.Name = "lblDate";
            this.lblDate.Size = new System.Drawing.Size(96, 23);
            this.lblDate.TabIndex = 9;
            this.lblDate.Text = "Date";
            this.lblDate.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // WaveformGraph
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblDate);
            this.Controls.Add(this.lblTime);
            this.Controls.Add(this.lblField);
            this.Controls.Add(this.pnlChart);
            this.Controls.Add(this.cbxZoom);
            this.Controls.Add(this.rbtnBoth);
            this.Controls.Add(this.rbtnCurrent);
            this.Controls.Add(this.rbtnVoltage);
            this.Controls.Add(this.lblParameter);
            this.MinimumSize = new System.Drawing.Size(420, 190);
            this.Name = "WaveformGraph";
            this.Size = new System.Drawing.Size(420, 190);
            this.Resize += new System.EventHandler(this.WaveformGraph_Resize);
            this.pnlChart.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private SMAH1.Forms.Chart.Chart chart1;
        private SMAH1.Forms.Chart.Component.LineComponent.Line line1;
        private System.Windows.Forms.Label lblParameter;
        private System.Windows.Forms.RadioButton rbtnVoltage;
        private System.Windows.Forms.RadioButton rbtnCurrent;
        private System.Windows.Forms.RadioButton rbtnBoth;
        private System.Windows.Forms.ComboBox cbxZoom;
        private System.Windows.Forms.Panel pnlChart;
        private System.Windows.Forms.Label lblField;
        private System.Windows.Forms.Label lblTime;
        private System.Windows.Forms.Label lblDate;
    }
}
