// Stand-in for the chart areas, axes, series, data points and titles of System.Windows.Forms.DataVisualization.Charting:
// only the members TorvaLio sets or reads.
using System;
using System.Collections.ObjectModel;
using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum SeriesChartType { Point, Line }

    public enum MarkerStyle { None, Square, Circle }

    public class ChartArea : ChartNamedElement
    {
        public ChartArea() { AxisX = new Axis(this, false); AxisY = new Axis(this, true); }
        public Axis AxisX { get; private set; }
        public Axis AxisY { get; private set; }
    }

    public class Axis
    {
        readonly ChartArea area;
        readonly bool vertical;

        internal Axis(ChartArea area, bool vertical) { this.area = area; this.vertical = vertical; }

        /// <summary>
        /// Until set, the range is fixed at 0 to 1; the library's axes scale to the data when
        /// Minimum and Maximum are left unset.
        /// </summary>
        double minimum = 0, maximum = 1;
        bool isLogarithmic;
        string title = "";

        public double Minimum { get { return minimum; } set { minimum = value; area.Changed(); } }
        public double Maximum { get { return maximum; } set { maximum = value; area.Changed(); } }
        /// <summary>
        /// Interval and MinorGrid.Enabled are stored but never used in drawing, unlike the library,
        /// where they place labels and grid lines.
        /// </summary>
        public double Interval { get; set; }
        public bool IsLogarithmic { get { return isLogarithmic; } set { isLogarithmic = value; area.Changed(); } }
        public Grid MinorGrid { get; } = new Grid();
        public LabelStyle LabelStyle { get; } = new LabelStyle();
        public string Title { get { return title; } set { title = value; area.Changed(); } }
        public Font TitleFont { get; set; } = new Font("Microsoft Sans Serif", 10f);

        double Scale(double value) { return IsLogarithmic ? Math.Log10(value) : value; }

        // linear, or log10 when IsLogarithmic, over the plot area of the chart
        public double ValueToPixelPosition(double value)
        {
            Rectangle plot = area.Chart.PlotArea;
            double fraction = (Scale(value) - Scale(Minimum)) / (Scale(Maximum) - Scale(Minimum));
            return vertical ? plot.Bottom - fraction * plot.Height : plot.Left + fraction * plot.Width;
        }

        public double PixelPositionToValue(double position)
        {
            Rectangle plot = area.Chart.PlotArea;
            double fraction = vertical ? (plot.Bottom - position) / plot.Height : (position - plot.Left) / plot.Width;
            double value = Scale(Minimum) + fraction * (Scale(Maximum) - Scale(Minimum));
            return IsLogarithmic ? Math.Pow(10, value) : value;
        }
    }

    public class Grid
    {
        public bool Enabled { get; set; }
    }

    public class LabelStyle
    {
        public string Format { get; set; } = "";
        public Font Font { get; set; } = new Font("Microsoft Sans Serif", 8f);
    }

    public class Series : ChartNamedElement
    {
        /// <summary>
        /// Defaults to Point here; the library's default chart type is Column.
        /// </summary>
        public SeriesChartType ChartType { get; set; } = SeriesChartType.Point;
        public Color Color { get; set; } = Color.Blue;
        public MarkerStyle MarkerStyle { get; set; } = MarkerStyle.Circle;
        public int MarkerSize { get; set; } = 5;
        public Series() { Points = new DataPointCollection(this); }
        public DataPointCollection Points { get; private set; }
    }

    public class DataPointCollection : Collection<DataPoint>
    {
        readonly Series series;

        internal DataPointCollection(Series series) { this.series = series; }

        protected override void InsertItem(int index, DataPoint item)
        {
            base.InsertItem(index, item);
            series.Changed();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            series.Changed();
        }

        public void AddXY(double xValue, double yValue)
        {
            Add(new DataPoint { XValue = xValue, YValues = new[] { yValue } });
        }
    }

    public class DataPoint
    {
        public double XValue { get; set; }
        public double[] YValues { get; set; }
    }

    public class Title : ChartNamedElement
    {
        string text = "";

        public string Text { get { return text; } set { text = value; Changed(); } }
        public Font Font { get; set; } = new Font("Microsoft Sans Serif", 12f);
    }
}
