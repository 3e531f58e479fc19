// Stand-in for the Chart control of System.Windows.Forms.DataVisualization.Charting, whose Mono build throws
// NotImplementedException. A plain renderer: the plot-area frame, axis ranges and titles, the chart title,
// point and line series, annotation boxes; with hit testing, annotation dragging and printing. Only what TorvaLio calls.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum ChartElementType { Nothing, DataPoint, Annotation }

    public class ChartPaintEventArgs : EventArgs
    {
        public ChartPaintEventArgs(Graphics graphics) { ChartGraphics = new ChartGraphics { Graphics = graphics }; }
        public ChartGraphics ChartGraphics { get; private set; }
    }

    public class ChartGraphics
    {
        public Graphics Graphics { get; internal set; }
    }

    public class HitTestResult
    {
        public ChartElementType ChartElementType { get; internal set; }
        public Series Series { get; internal set; }
        public int PointIndex { get; internal set; } = -1;
    }

    public class Chart : Control
    {
        Annotation dragged;
        Size dragOffset;
        bool dragMoved;

        public Chart()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
            BackColor = Color.White;
            ChartAreas = new NamedElementCollection<ChartArea>(this);
            Series = new NamedElementCollection<Series>(this);
            Titles = new NamedElementCollection<Title>(this);
            Annotations = new NamedElementCollection<Annotation>(this);
            Printing = new PrintingManager(this);
        }

        public NamedElementCollection<ChartArea> ChartAreas { get; private set; }
        public NamedElementCollection<Series> Series { get; private set; }
        public NamedElementCollection<Title> Titles { get; private set; }
        public NamedElementCollection<Annotation> Annotations { get; private set; }
        public PrintingManager Printing { get; private set; }

        public event EventHandler<ChartPaintEventArgs> PostPaint;
        public event EventHandler AnnotationPositionChanged;

        // the plot area inside the control, in pixels
        internal Rectangle PlotArea
        {
            // Fixed pixel margins, unlike the library, where the chart area's position and the
            // label sizes set the plot area.
            get { return new Rectangle(80, 40, Math.Max(1, ClientSize.Width - 110), Math.Max(1, ClientSize.Height - 100)); }
        }

        /// <summary>
        /// Reports only annotations and points of Point series; the library also reports axes,
        /// titles, gridlines and other elements.
        /// </summary>
        public HitTestResult HitTest(int x, int y)
        {
            foreach (Annotation annotation in Annotations.Reverse())
            {
                if (annotation.Visible && annotation.Bounds.Contains(x, y))
                    return new HitTestResult { ChartElementType = ChartElementType.Annotation };
            }
            ChartArea area = ChartAreas.FirstOrDefault();
            foreach (Series series in Series.Reverse().Where(s => s.ChartType == SeriesChartType.Point))
            {
                for (int i = 0; i < series.Points.Count; i++)
                {
                    double px = area.AxisX.ValueToPixelPosition(series.Points[i].XValue);
                    double py = area.AxisY.ValueToPixelPosition(series.Points[i].YValues[0]);
                    if (Math.Abs(px - x) <= series.MarkerSize / 2.0 + 2 && Math.Abs(py - y) <= series.MarkerSize / 2.0 + 2)
                        return new HitTestResult { ChartElementType = ChartElementType.DataPoint, Series = series, PointIndex = i };
                }
            }
            return new HitTestResult { ChartElementType = ChartElementType.Nothing };
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            DrawChart(e.Graphics);
        }

        internal void DrawChart(Graphics g)
        {
            Rectangle plot = PlotArea;
            g.Clear(BackColor);
            StringFormat centered = new StringFormat { Alignment = StringAlignment.Center };
            foreach (Title title in Titles)
                g.DrawString(title.Text, title.Font, Brushes.Black, new RectangleF(0, 8, ClientSize.Width, plot.Top - 8), centered);

            ChartArea area = ChartAreas.FirstOrDefault();
            if (area != null)
            {
                Axis ax = area.AxisX, ay = area.AxisY;
                g.DrawRectangle(Pens.Black, plot);
                // Only each axis's minimum and maximum are labelled and no grid is drawn, unlike
                // the library, which labels by interval and draws gridlines.
                g.DrawString(ax.Minimum.ToString(ax.LabelStyle.Format), ax.LabelStyle.Font, Brushes.Black, plot.Left, plot.Bottom + 4);
                SizeF size = g.MeasureString(ax.Maximum.ToString(ax.LabelStyle.Format), ax.LabelStyle.Font);
                g.DrawString(ax.Maximum.ToString(ax.LabelStyle.Format), ax.LabelStyle.Font, Brushes.Black, plot.Right - size.Width, plot.Bottom + 4);
                g.DrawString(ax.Title, ax.TitleFont, Brushes.Black, new RectangleF(plot.Left, plot.Bottom + 24, plot.Width, 40), centered);
                size = g.MeasureString(ay.Minimum.ToString(ay.LabelStyle.Format), ay.LabelStyle.Font);
                g.DrawString(ay.Minimum.ToString(ay.LabelStyle.Format), ay.LabelStyle.Font, Brushes.Black, plot.Left - size.Width - 2, plot.Bottom - size.Height);
                size = g.MeasureString(ay.Maximum.ToString(ay.LabelStyle.Format), ay.LabelStyle.Font);
                g.DrawString(ay.Maximum.ToString(ay.LabelStyle.Format), ay.LabelStyle.Font, Brushes.Black, plot.Left - size.Width - 2, plot.Top);
                g.DrawString(ay.Title, ay.TitleFont, Brushes.Black, new RectangleF(4, plot.Top + plot.Height / 2 - 20, plot.Left - 8, 40));

                g.SetClip(plot);
                foreach (Series series in Series)
                {
                    using (Brush brush = new SolidBrush(series.Color))
                    using (Pen pen = new Pen(series.Color))
                    {
                        PointF previous = PointF.Empty;
                        for (int i = 0; i < series.Points.Count; i++)
                        {
                            PointF point = new PointF((float)ax.ValueToPixelPosition(series.Points[i].XValue), (float)ay.ValueToPixelPosition(series.Points[i].YValues[0]));
                            bool drawable = Math.Abs(point.X) < 1e6 && Math.Abs(point.Y) < 1e6;
                            // Line series get no markers and point markers are always circles,
                            // whatever MarkerStyle says, unlike the library.
                            if (series.ChartType == SeriesChartType.Line && i > 0 && drawable && previous != PointF.Empty)
                                g.DrawLine(pen, previous, point);
                            else if (series.ChartType == SeriesChartType.Point && drawable)
                                g.FillEllipse(brush, point.X - series.MarkerSize / 2f, point.Y - series.MarkerSize / 2f, series.MarkerSize, series.MarkerSize);
                            previous = drawable ? point : PointF.Empty;
                        }
                    }
                }
                g.ResetClip();
            }

            // Annotations without both axes are not drawn here; the library places such
            // annotations in relative chart coordinates.
            foreach (Annotation annotation in Annotations.Where(a => a.Visible && a.AxisX != null && a.AxisY != null))
                annotation.Draw(g);

            // Raised once per redraw here, for the whole chart; the library raises PostPaint for
            // each chart element it paints.
            PostPaint?.Invoke(this, new ChartPaintEventArgs(g));
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            dragged = Annotations.Reverse().FirstOrDefault(a => a.Visible && a.AllowMoving && a.Bounds.Contains(e.Location));
            if (dragged != null)
                dragOffset = new Size(e.X - (int)dragged.Bounds.X, e.Y - (int)dragged.Bounds.Y);
            dragMoved = false;
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (dragged != null && e.Button == MouseButtons.Left)
            {
                dragged.X = dragged.AxisX.PixelPositionToValue(e.X - dragOffset.Width);
                dragged.Y = dragged.AxisY.PixelPositionToValue(e.Y - dragOffset.Height);
                dragMoved = true;
                Invalidate();
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (dragged != null && dragMoved)
                AnnotationPositionChanged?.Invoke(dragged, EventArgs.Empty);
            dragged = null;
            base.OnMouseUp(e);
        }
    }

    public class ChartNamedElement
    {
        public string Name { get; set; }
        internal Chart Chart { get; set; }

        // the chart redraws itself when what it shows changes
        internal void Changed()
        {
            if (Chart != null)
                Chart.Invalidate();
        }
    }

    public class NamedElementCollection<T> : Collection<T> where T : ChartNamedElement
    {
        readonly Chart owner;

        internal NamedElementCollection(Chart owner) { this.owner = owner; }

        protected override void InsertItem(int index, T item)
        {
            item.Chart = owner;
            base.InsertItem(index, item);
        }

        public T this[string name]
        {
            get { return this.First(element => element.Name == name); }
        }
    }
}
