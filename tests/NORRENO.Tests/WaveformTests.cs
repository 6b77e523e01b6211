/*
 * Builds a synthetic waveform, saves it with WaveResult.Save, loads it back and gives it to
 * WaveformGraph. The graph's private chart and labels are then read through reflection to check
 * rows, columns, the gap at the pre-trigger split, and the time shown. Another test checks that a
 * length which isn't a whole number of cycles is refused, and a last one checks that a State
 * repaints completely when resized.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using NORRENO.Base.Fields.DownloadWaveforms;
using NORRENO.UI.Controls;
using SMAH1.Forms.Chart;
using Xunit;

namespace NORRENO.Tests
{
    /// <summary>009 WaveformGraph showing a waveform written by 008 WaveResult.Save.</summary>
    public class WaveformTests
    {
        /// <summary>A 50 Hz wave of 32 samples a cycle, its amplitude stepping up at CountOfPre.</summary>
        class Wave : WaveResult
        {
            public Wave(int length, int pre)
            {
                DateTime = new DateTime(2024, 5, 6, 14, 30, 15);
                Sampling = 32;
                Frequency = 50;
                CountOfPre = pre;
                Voltage = new int[length];
                Current = new int[length];
                for (int i = 0; i < length; i++)
                {
                    // At 32 samples per cycle, i/32 of a full turn gives one 50 Hz cycle every 32
                    // samples; 640 samples make 20 cycles.
                    Voltage[i] = (int)((i < pre ? 20000 : 12000) * Math.Sin(2 * Math.PI * i / 32));
                    Current[i] = (int)((i < pre ? 4000 : 28000) * Math.Sin(2 * Math.PI * i / 32 - 0.8));
                }
            }
        }

        static T Field<T>(WaveformGraph graph, string name)
        {
            return (T)typeof(WaveformGraph).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(graph);
        }

        [Fact]
        public void GraphShowsASavedWaveAndTheChoiceChangesTheLines()
        {
            // Left beside the test dll as a sample for examples/WaveformViewer.
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WaveformSample.wave");
            Assert.True(new Wave(640, 320).Save(file));
            var graph = new WaveformGraph();
            graph.SetGraphPoints(WaveResult.Load(file));
            var chart = Field<Chart>(graph, "chart1");

            var table = chart.DataMember.DataTable;
            Assert.Equal(new[] { 4, 640 }, new[] { table.Rows.Count, table.Columns.Count });
            // Rows 0 and 1 split one trace at CountOfPre 320: row 0 has no value at 321, and row 1
            // has none at 319.
            Assert.Equal(DBNull.Value, table.Rows[0][321]);
            Assert.Equal(DBNull.Value, table.Rows[1][319]);
            // Column 16 is half a 20 ms cycle of 32 samples, so it is labelled 10 (ms).
            Assert.Equal("10", chart.DataMember.ColumnName(16));
            Assert.Equal("14:30:15", Field<Label>(graph, "lblTime").Text);

            Field<RadioButton>(graph, "rbtnCurrent").Checked = true;
            table = chart.DataMember.DataTable;
            Assert.Equal(2, table.Rows.Count);
            Assert.Equal(new Wave(640, 320).Current[400], table.Rows[1][400]);
        }

        [Fact]
        public void SetGraphPointsRefusesALengthThatDoesNotFitTheSampling()
        {
            // 650 is 20 cycles of 32 plus 10 samples, so it doesn't fit the sampling.
            var ex = Assert.Throws<ArgumentException>(() => new WaveformGraph().SetGraphPoints(new Wave(650, 320)));
            Assert.Equal("Voltage not compatibl with sampling.", ex.Message);
        }

        /// <summary>A State docked in a form that grows repaints whole, since its text is centred in the new size.</summary>
        [Fact]
        public void StateRepaintsWholeWhenResized()
        {
            using (var form = new Form())
            {
                var state = new State { Dock = DockStyle.Fill, Text = "On" };
                form.Controls.Add(state);
                form.Show();
                var invalid = Rectangle.Empty;
                // Every invalidated area is collected, so the union must cover the whole client
                // area once the form has grown.
                state.Invalidated += (s, e) => invalid = Rectangle.Union(invalid, e.InvalidRect);
                form.Width += 40;
                Assert.Equal(state.ClientRectangle, invalid);
            }
        }
    }
}
