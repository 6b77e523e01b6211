// Stand-in for the maker's SMAH1 library: its chart control (SMAH1.Forms.Chart.Chart), line
// component, axis enums and legend text, written from their callers in this repo.
using System.Collections.Generic;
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
    public class Chart : Control
    {
        private bool redrawable = true;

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
    }
}
