/*
 * Imitates a few chart element classes of System.Windows.Forms.DataVisualization.Charting as plain
 * property holders; adding series or points invalidates the owning chart, and some defaults and
 * signatures differ from the library, as noted below.
 */
using System.Collections.ObjectModel;
using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class ChartArea
    {
        /// <summary>
        /// Position and InnerPlotPosition stay null here; the library starts both as automatic
        /// ElementPosition objects.
        /// </summary>
        public ChartArea(string name)
        {
            Name = name;
            BackColor = Color.White;
            AxisX = new Axis();
            AxisY = new Axis();
        }

        public string Name { get; set; }

        public Color BackColor { get; set; }

        /// <summary> The area in percent of the chart. </summary>
        public ElementPosition Position { get; set; }

        /// <summary> The plot in percent of the area. </summary>
        public ElementPosition InnerPlotPosition { get; set; }

        public Axis AxisX { get; private set; }

        public Axis AxisY { get; private set; }
    }

    public class ElementPosition
    {
        public ElementPosition(float x, float y, float width, float height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public float X { get; set; }

        public float Y { get; set; }

        public float Width { get; set; }

        public float Height { get; set; }

        internal RectangleF Apply(RectangleF r)
        {
            return new RectangleF(r.X + r.Width * X / 100, r.Y + r.Height * Y / 100, r.Width * Width / 100, r.Height * Height / 100);
        }
    }

    public class Axis
    {
        /// <summary>
        /// IsLabelAutoFit, IsMarginVisible and LabelStyle.IsEndLabelVisible start false and the
        /// auto-fit font sizes at 0, where the library starts the flags true and the sizes at 6 and
        /// 10.
        /// </summary>
        public Axis()
        {
            MajorGrid = new Grid();
            MajorTickMark = new TickMark();
            LabelStyle = new LabelStyle();
            LineColor = Color.Black;
            Maximum = double.NaN;
            Minimum = double.NaN;
            StripLines = new Collection<StripLine>();
            CustomLabels = new CustomLabelsCollection();
        }

        public Grid MajorGrid { get; private set; }

        public TickMark MajorTickMark { get; private set; }

        public LabelStyle LabelStyle { get; private set; }

        public bool IsLabelAutoFit { get; set; }

        public bool IsMarginVisible { get; set; }

        public LabelAutoFitStyles LabelAutoFitStyle { get; set; }

        public int LabelAutoFitMinFontSize { get; set; }

        public int LabelAutoFitMaxFontSize { get; set; }

        public Color LineColor { get; set; }

        public AxisEnabled Enabled { get; set; }

        public IntervalAutoMode IntervalAutoMode { get; set; }

        /// <summary> NaN means the data's range sets this end. </summary>
        public double Maximum { get; set; }

        public double Minimum { get; set; }

        public Collection<StripLine> StripLines { get; private set; }

        public CustomLabelsCollection CustomLabels { get; private set; }
    }

    public class Grid
    {
        public Grid()
        {
            LineColor = Color.Black;
        }

        public Color LineColor { get; set; }

        public DateTimeIntervalType IntervalType { get; set; }
    }

    public class TickMark : Grid
    {
        public TickMarkStyle TickMarkStyle { get; set; }
    }

    public class LabelStyle
    {
        public string Format { get; set; }

        public DateTimeIntervalType IntervalType { get; set; }

        public bool IsEndLabelVisible { get; set; }

        public bool IsStaggered { get; set; }

        public bool TruncatedLabels { get; set; }
    }

    /// <summary> A band on an axis from IntervalOffset to IntervalOffset + StripWidth. </summary>
    public class StripLine
    {
        public Color BackColor { get; set; }

        public ChartHatchStyle BackHatchStyle { get; set; }

        public double IntervalOffset { get; set; }

        public DateTimeIntervalType IntervalOffsetType { get; set; }

        public double StripWidth { get; set; }

        public DateTimeIntervalType StripWidthType { get; set; }

        public int BorderWidth { get; set; }
    }

    /// <summary> A label centred between FromPosition and ToPosition on the X axis. </summary>
    public class CustomLabel
    {
        public double FromPosition { get; set; }

        public double ToPosition { get; set; }

        public string Text { get; set; }

        public GridTickTypes GridTicks { get; set; }
    }

    public class CustomLabelsCollection : Collection<CustomLabel>
    {
        public CustomLabel Add(double fromPosition, double toPosition, string text)
        {
            CustomLabel label = new CustomLabel { FromPosition = fromPosition, ToPosition = toPosition, Text = text };
            Add(label);
            return label;
        }
    }

    public class Series
    {
        public Series(string name)
        {
            Name = name;
            Points = new DataPointCollection(this);
            YValuesPerPoint = 1;
            // A fixed colour and, through the enum, ChartType FastLine, where the library starts
            // with Color.Empty, so a palette colour is chosen, and with Column.
            Color = Color.FromArgb(65, 140, 240);
            BorderWidth = 1;
        }

        public string Name { get; set; }

        public string ChartArea { get; set; }

        public SeriesChartType ChartType { get; set; }

        public ChartValueType XValueType { get; set; }

        public ChartValueType YValueType { get; set; }

        public string LegendText { get; set; }

        public int YValuesPerPoint { get; set; }

        /// <summary> When set, the points stand at X 1, 2, 3, ... in their order. </summary>
        public bool IsXValueIndexed { get; set; }

        public Color Color { get; set; }

        public int BorderWidth { get; set; }

        public DataPointCollection Points { get; private set; }

        internal Chart Chart { get; set; }
    }

    public class SeriesCollection : Collection<Series>
    {
        private readonly Chart _chart;

        internal SeriesCollection(Chart chart)
        {
            _chart = chart;
        }

        protected override void InsertItem(int index, Series item)
        {
            item.Chart = _chart;
            base.InsertItem(index, item);
            _chart.Invalidate();
        }
    }

    public class DataPoint
    {
        public DataPoint(double xValue, double yValue)
        {
            XValue = xValue;
            YValues = new double[] { yValue };
        }

        public double XValue { get; set; }

        public double[] YValues { get; set; }
    }

    /// <summary> The points of a series; each change repaints the chart unless updates are suspended. </summary>
    public class DataPointCollection : Collection<DataPoint>
    {
        private readonly Series _series;
        private int _suspended;

        internal DataPointCollection(Series series)
        {
            _series = series;
        }

        /// <summary>
        /// Returns nothing, unlike the library's AddXY, which returns the new point's index.
        /// </summary>
        public void AddXY(double xValue, double yValue)
        {
            Add(new DataPoint(xValue, yValue));
        }

        public void SuspendUpdates()
        {
            _suspended++;
        }

        public void ResumeUpdates()
        {
            if (_suspended > 0)
            {
                _suspended--;
            }

            Changed();
        }

        protected override void InsertItem(int index, DataPoint item)
        {
            base.InsertItem(index, item);
            Changed();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            Changed();
        }

        private void Changed()
        {
            if (_suspended == 0 && _series.Chart != null)
            {
                _series.Chart.Invalidate();
            }
        }
    }

    public class Legend
    {
        public Legend(string name)
        {
            Name = name;
            Enabled = true;
        }

        public string Name { get; set; }

        public string DockedToChartArea { get; set; }

        public Docking Docking { get; set; }

        public Color BackColor { get; set; }

        public bool Enabled { get; set; }
    }

    public class Title
    {
        public Title(string text)
        {
            Text = text;
            Alignment = ContentAlignment.MiddleCenter;
        }

        public string Name { get; set; }

        public string Text { get; set; }

        public string ToolTip { get; set; }

        /// <summary> The area whose top the title is drawn at; empty for the chart's top. </summary>
        public string DockedToChartArea { get; set; }

        public ContentAlignment Alignment { get; set; }
    }

    public class FormatNumberEventArgs : EventArgs
    {
        internal FormatNumberEventArgs(double value, string localizedValue)
        {
            Value = value;
            LocalizedValue = localizedValue;
        }

        public double Value { get; private set; }

        public string LocalizedValue { get; set; }
    }

    /// <summary>
    /// These enums hold only a few members, and their numbers differ: FastLine is 0 here and 6 in
    /// the library.
    /// </summary>
    public enum AntiAliasingStyles { Text }

    public enum AxisEnabled { Auto }

    public enum ChartHatchStyle { None, LargeCheckerBoard }

    public enum ChartValueType { Auto, Double, DateTimeOffset }

    public enum DateTimeIntervalType { Auto, Number, Years }

    public enum Docking { Right, Left }

    public enum GridTickTypes { None, All }

    public enum IntervalAutoMode { FixedCount, VariableCount }

    public enum LabelAutoFitStyles { None, DecreaseFont }

    public enum SeriesChartType { FastLine, Area, SplineArea, Line, Spline, Range, SplineRange }

    public enum TickMarkStyle { OutsideArea }
}
