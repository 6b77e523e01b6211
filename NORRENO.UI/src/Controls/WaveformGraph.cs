/*
 * Plots a voltage and current waveform on a line chart inside a scrolling panel. Radio buttons
 * choose which signals appear, and a zoom box widens the chart. SetGraphPoints validates a
 * WaveResult, stores it and calls UpdateGraph. UpdateGraph rebuilds the legend, colors and a
 * DataTable whose columns are sample times and whose rows split each signal at CountOfPre into a
 * before series and an after series. The radio handlers rebuild from the stored wave, while resize
 * and zoom only change the chart width, tracked through curZoom and oldWidth.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using NORRENO.Base.Fields.DownloadWaveforms;
using SMAH1;
using SMAH1.Forms;
using SMAH1.Forms.Chart;
using SMAH1.Forms.Chart.Component.Axile;
using SMAH1.Forms.Chart.Component.LineComponent;

namespace NORRENO.UI.Controls
{
    public partial class WaveformGraph : UserControl
    {
        #region Properity

        /// <summary>
        /// Stays null until SetGraphPoints, and UpdateGraph does nothing before then. ClearGraph
        /// leaves it set, so a later radio change redraws the last wave.
        /// </summary>
        private WaveResult wave;
        /// <summary>
        /// The factor (1, 2 or 4) currently applied to chart1.Width, kept so it can be divided out
        /// before a new factor is applied.
        /// </summary>
        private int curZoom = 1;
        /// <summary>
        /// The last seen control width, so Resize passes only the change in width.
        /// </summary>
        private int oldWidth;

        #endregion

        #region Constructor

        public WaveformGraph()
        {
            InitializeComponent();
            line1.SizingModeValue = SizingModeValue.All;
            // Fixes the value axis to the signed 16-bit range.
            line1.ValueMin = -32768;
            line1.ValueMax = 32767;
            line1.PostfixLabel = " ms";
            line1.IgnoreEmptyColumnName = true;
            chart1.Text = "";
            lblField.Text = "";
            lblDate.Text = "";
            lblTime.Text = "";
            oldWidth = this.Size.Width;

            // Selecting index 0 fires the zoom handler, which returns because a zoom of 1 equals
            // curZoom. Checking rbtnBoth fires the radio handler, which returns because wave is
            // still null.
            cbxZoom.SelectedIndex = 0;
            rbtnBoth.Checked = true;
        }


        /// <summary>
        /// Column names are sample times in microseconds. A name becomes an axis label only when it
        /// ends in "000", or "0000" with extraZero, and its last three digits are then cut. For
        /// example "12000" shows "12" and "12500" shows nothing; with extraZero, "20000" shows "20"
        /// and "12000" shows nothing.
        /// </summary>
        private class BdtCol : SMAH1.BindingData.BindingDataTable
        {
            private string strPostzero = "000";

            public BdtCol(DataTable dataTable, bool extraZero) : base(dataTable)
            {
                if(extraZero)
                {
                    strPostzero += "0";
                }
            }

            public override string ColumnName(int index)
            {
                string str = base.ColumnName(index);

                if (!str.EndsWith(strPostzero)) return string.Empty;

                return str.Substring(0, str.Length - 3);
            }

            /// <summary>
            /// Points are placed by column index, not by the time in the name, so samples are
            /// evenly spaced.
            /// </summary>
            public override double ColumnValue(int index)
            {
                return index;
            }
        }

        /// <summary>
        /// Redraw is suspended while the legend and data are cleared, so the chart draws once
        /// afterwards.
        /// </summary>
        public void ClearGraph()
        {
            lblField.Text = "";
            lblDate.Text = "";
            lblTime.Text = "";

            chart1.Redrawable = false;
            chart1.LegendItems.Clear();
            chart1.DataMember = null;
            chart1.Redrawable = true;
        }


        public void SetGraphPoints(WaveResult wave)
        {
            // Both arrays must be non-empty, each a whole multiple of Sampling long, and of equal
            // length.
            if (wave.Voltage.Length == 0)
                throw new ArgumentException("Voltage is empty.");
            if (wave.Current.Length == 0)
                throw new ArgumentException("Current is empty.");
            if (wave.Voltage.Length % wave.Sampling != 0)
                throw new ArgumentException("Voltage not compatibl with sampling.");
            if (wave.Current.Length % wave.Sampling != 0)
                throw new ArgumentException("Current not compatibl with sampling.");
            if(wave.Voltage.Length != wave.Current.Length)
                throw new ArgumentException("Voltage length not equal with Current length.");

            this.wave = wave;
            this.UpdateGraph();
        }

        private void UpdateGraph()
        {
            if (wave == null) return;

            chart1.Redrawable = false;

            lblField.Text = wave.Title;
            lblDate.Text = wave.DateTime.ToString("yyyy MMM dd");
            lblTime.Text = wave.DateTime.ToString("HH:mm:ss");

            var lstColor = new List<Color>();
            chart1.LegendItems.Clear();
            if (rbtnBoth.Checked || rbtnVoltage.Checked)
            {
                chart1.LegendItems.Add(new SingleLineText("Prev-Interval Voltage"));
                chart1.LegendItems.Add(new SingleLineText("Post-Interval Voltage"));
                lstColor.Add(Color.SpringGreen);
                lstColor.Add(Color.Green);
            }
            if (rbtnBoth.Checked || rbtnCurrent.Checked)
            {
                chart1.LegendItems.Add(new SingleLineText("Prev-Interval Current"));
                chart1.LegendItems.Add(new SingleLineText("Post-Interval Current"));
                lstColor.Add(Color.Pink);
                lstColor.Add(Color.Red);
            }
            chart1.Colors = lstColor.ToArray();

            var table = new DataTable();
            var lstLable = new List<float>();
            // The interval is (1000 / Frequency) / Sampling in ms, scaled to µs. For Frequency 50
            // and Sampling 32: 20 / 32 = 0.625 ms, or 625. Sample 3 then gets column "1875" and
            // label 1.875.
            double sampleInterval = (double)(1000.0f/wave.Frequency)/wave.Sampling;
            sampleInterval *= 1000; /*for 3 decimal points*/

            for (int i = 0; i < wave.Voltage.Length; i++)
            {
                table.Columns.Add(((int)(i * sampleInterval)).ToString(), typeof(int));
                lstLable.Add((int)(i*sampleInterval)/1000.0f);
            }
            if (rbtnBoth.Checked || rbtnVoltage.Checked)
            {
               
                DataRow row = table.NewRow();
                for (int i = 0; i < wave.Voltage.Length; i++)
                {
                    // Sample CountOfPre goes into both the pre row and the post row, so the two
                    // lines meet there. DBNull cells leave gaps. With CountOfPre 4, the pre row
                    // holds samples 0 to 4 and the post row holds 4 to the end.
                    row[i] = i <= wave.CountOfPre ? (object)wave.Voltage[i] : DBNull.Value;
                }
                table.Rows.Add(row);
                row = table.NewRow();
                for (int i = 0; i < wave.Voltage.Length; i++)
                {
                    row[i] = i >= wave.CountOfPre ? (object)wave.Voltage[i] : DBNull.Value;
                }
                table.Rows.Add(row);
            }
            if (rbtnBoth.Checked || rbtnCurrent.Checked)
            {
                DataRow row = table.NewRow();
                for (int i = 0; i < wave.Current.Length; i++)
                {
                    row[i] = i <= wave.CountOfPre ? (object)wave.Current[i] : DBNull.Value;
                }
                table.Rows.Add(row);
                row = table.NewRow();
                for (int i = 0; i < wave.Current.Length; i++)
                {
                    row[i] = i >= wave.CountOfPre ? (object)wave.Current[i] : DBNull.Value;
                }
                table.Rows.Add(row);
            }

            // Cycles are counted with integer division, for example 384 / 32 = 12. Above 10
            // cycles, labels thin out to every 10 ms.
            chart1.DataMember = new BdtCol(table, wave.Voltage.Length/wave.Sampling > 10);
            chart1.Redrawable = true;
        }

        #endregion

        private void rbtn_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires both for the button being unchecked and for the one being
            // checked. Only the newly checked button rebuilds, so one selection causes one
            // rebuild.
            if(((RadioButton)sender).Checked)
            {
                UpdateGraph();
            }
        }

        private void WaveformGraph_Resize(object sender, EventArgs e)
        {
            UpdateChartWidth(Size.Width - oldWidth);
            oldWidth = Size.Width;
        }

        private void cbxZoom_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateChartWidth();
        }

        private void UpdateChartWidth(int? dw = null)
        {
            // Index 0, 1 or 2 maps to zoom 1, 2 or 4.
            int zoom = (int) (Math.Pow(2, cbxZoom.SelectedIndex));

            if (!dw.HasValue)
            {
                if (curZoom == zoom) return;

                // A zoom change divides by the old factor and multiplies by the new one, using
                // integer division. At 405 wide, going from 1x to 4x gives 1620; then going to 2x
                // gives 1620 / 4 * 2 = 810.
                int w = chart1.Width/curZoom;
                w *= zoom;
                chart1.Width = w;
                curZoom = zoom;
                return;
            }

            // On resize, the width change is scaled by the current zoom, so widening by 10 at 2x
            // adds 20 to the chart.
            chart1.Width += dw.Value*zoom;
        }
    }
}
