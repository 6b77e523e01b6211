// Stand-in for the maker's SMAH1 library: its chart control (SMAH1.Forms.Chart.Chart), line
// component, axis enums and legend text, written from their callers in this repo.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using SMAH1.BindingData;
using SMAH1.Forms.Chart.Component.LineComponent;

namespace SMAH1.Forms
{
    /// <summary>One line of legend text.</summary>
    public class SingleLineText
    {
        public SingleLineText(string text)
        {
            Text = text;
        }

        public string Text { get; }
    }
}

namespace SMAH1.Forms.Chart.Component.Axile
{
    public enum AxileName { None }
    public enum ShowTextAxisMode { FreeSpace }
    public enum SizingModeLabel { Auto }
    public enum SizingModeValue { All }
}

namespace SMAH1.Forms.Chart.Component.LineComponent
{
    using SMAH1.Forms.Chart.Component.Axile;

    public enum LayoutMode { Normal }

    /// <summary>Draws each row of the chart's DataMember as a line.</summary>
    public class Line
    {
        public AxileName AxileNameVisible { get; set; }
        public Font FontAxileName { get; set; }
        public Color GridColor { get; set; } = SystemColors.WindowText;
        public LayoutMode Layout { get; set; }
        public BindingDataTable SecondDataMember { get; set; }
        public bool SecondDataMemberIndependentZero { get; set; }
        public ShowTextAxisMode ShowTextOfAxis { get; set; }
        public SizingModeLabel SizingModeLabel { get; set; }
        public SizingModeValue SizingModeValue { get; set; }
        public double ValueMin { get; set; }
        public double ValueMax { get; set; } = 100;
        public string PostfixLabel { get; set; } = "";
        public bool IgnoreEmptyColumnName { get; set; }
    }
}

namespace SMAH1.Forms.Chart
{
    /// <summary>
    /// Draws DataMember through its Component: each row a line in Colors[row], point i at
    /// ColumnValue(i) and labelled by ColumnName(i) (an empty name draws no label), DBNull cells
    /// left out, y from Component.ValueMin to ValueMax; LegendItems above when LegendShow is set.
    /// </summary>
    public class Chart : Control
    {
        private bool redrawable = true;

        public Chart()
        {
            ResizeRedraw = true;
            DoubleBuffered = true;
        }

        public Color[] Colors { get; set; } = new Color[0];
        public Line Component { get; set; }
        public Font FontLegend { get; set; }
        public Font FontTitle { get; set; }
        public bool LegendShow { get; set; }
        public List<SingleLineText> LegendItems { get; } = new List<SingleLineText>();
        public BindingDataTable DataMember { get; set; }

        /// <summary>False holds drawing until it is set true again.</summary>
        public bool Redrawable
        {
            get { return redrawable; }
            set { redrawable = value; if (value) Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!redrawable) return;
            Graphics g = e.Graphics;
            Rectangle area = new Rectangle(Padding.Left, Padding.Top, Width - Padding.Horizontal, Height - Padding.Vertical);
            using (var text = new SolidBrush(ForeColor))
            {
                if (LegendShow && LegendItems.Count > 0)
                {
                    // Items flow left to right above the plot, wrapping at the right edge.
                    Font font = FontLegend ?? Font;
                    float h = font.GetHeight(g), x = area.Left, y = area.Top;
                    for (int i = 0; i < LegendItems.Count; i++)
                    {
                        float w = h + g.MeasureString(LegendItems[i].Text, font).Width + 10;
                        if (x > area.Left && x + w > area.Right) { x = area.Left; y += h; }
                        using (var b = new SolidBrush(Colors[i])) g.FillRectangle(b, x, y + 2, h - 4, h - 4);
                        g.DrawString(LegendItems[i].Text, font, text, x + h, y);
                        x += w;
                    }
                    area = Rectangle.FromLTRB(area.Left, (int)(y + h) + 4, area.Right, area.Bottom);
                }
                if (Component == null || DataMember == null) return;
                area.Height -= (int)Font.GetHeight(g) + 2;
                if (area.Width <= 0 || area.Height <= 0) return;
                using (var grid = new Pen(Component.GridColor)) g.DrawRectangle(grid, area);
                DataTable table = DataMember.DataTable;
                int n = table.Columns.Count;
                if (n == 0) return;
                double x0 = DataMember.ColumnValue(0), xs = DataMember.ColumnValue(n - 1) - x0;
                double ys = Component.ValueMax - Component.ValueMin;
                Func<int, float> px = i => area.Left + (xs == 0 ? 0 : (float)((DataMember.ColumnValue(i) - x0) / xs * area.Width));
                // Labels under the plot, each only where it does not overlap the one before.
                float right = float.MinValue;
                for (int i = 0; i < n; i++)
                {
                    string name = DataMember.ColumnName(i);
                    if (string.IsNullOrEmpty(name)) continue;
                    name += Component.PostfixLabel;
                    float w = g.MeasureString(name, Font).Width, x = px(i) - w / 2;
                    if (x < right) continue;
                    g.DrawString(name, Font, text, x, area.Bottom + 2);
                    right = x + w;
                }
                for (int r = 0; r < table.Rows.Count; r++)
                {
                    var points = new List<PointF>();
                    using (var pen = new Pen(Colors[r]))
                        for (int i = 0; i <= n; i++)
                        {
                            object v = i < n ? table.Rows[r][i] : DBNull.Value;
                            if (v != DBNull.Value)
                            {
                                points.Add(new PointF(px(i), area.Bottom - (float)((Convert.ToDouble(v) - Component.ValueMin) / ys * area.Height)));
                                continue;
                            }
                            if (points.Count > 1) g.DrawLines(pen, points.ToArray());
                            points.Clear();
                        }
                }
            }
        }
    }
}
