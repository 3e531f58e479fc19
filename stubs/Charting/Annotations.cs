// Stand-in for the callout and border annotations of System.Windows.Forms.DataVisualization.Charting:
// a box with its text, placed at X, Y (axis values), or at its anchor while X and Y are not set.
using System;
using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum CalloutStyle { Borderline }

    public abstract class Annotation : ChartNamedElement
    {
        bool visible = true;
        string text = "";
        double x = double.NaN, y = double.NaN;

        public bool Visible { get { return visible; } set { visible = value; Changed(); } }
        public string Text { get { return text; } set { text = value; Changed(); } }
        public Font Font { get; set; } = new Font("Microsoft Sans Serif", 8f);
        public Color BackColor { get; set; } = Color.White;
        public double X { get { return x; } set { x = value; Changed(); } }
        public double Y { get { return y; } set { y = value; Changed(); } }
        public double AnchorX { get; set; } = double.NaN;
        public double AnchorY { get; set; } = double.NaN;
        public Axis AxisX { get; set; }
        public Axis AxisY { get; set; }
        public bool IsMultiline { get; set; }
        public ContentAlignment Alignment { get; set; }
        /// <summary>
        /// Only AllowMoving takes effect here, through the chart's mouse handling; resizing,
        /// selecting and anchor moving are ignored, unlike the library.
        /// </summary>
        public bool AllowMoving { get; set; }
        public bool AllowResizing { get; set; }
        public bool AllowSelecting { get; set; }
        public bool AllowAnchorMoving { get; set; }
        public bool IsSizeAlwaysRelative { get; set; }
        public ContentAlignment AnchorAlignment { get; set; }

        // where the box was last drawn, in pixels
        internal RectangleF Bounds { get; private set; }

        internal void Draw(Graphics g)
        {
            bool anchored = double.IsNaN(X) || double.IsNaN(Y);
            PointF position = new PointF((float)AxisX.ValueToPixelPosition(anchored ? AnchorX : X), (float)AxisY.ValueToPixelPosition(anchored ? AnchorY : Y));
            SizeF size = g.MeasureString(Text, Font);
            Bounds = new RectangleF(position, new SizeF(size.Width + 8, size.Height + 8));
            if (!anchored && !double.IsNaN(AnchorX) && !double.IsNaN(AnchorY))
                g.DrawLine(Pens.Gray, Bounds.Left, Bounds.Top + Bounds.Height / 2, (float)AxisX.ValueToPixelPosition(AnchorX), (float)AxisY.ValueToPixelPosition(AnchorY));
            using (Brush back = new SolidBrush(BackColor))
                g.FillRectangle(back, Bounds);
            g.DrawRectangle(Pens.Black, Bounds.X, Bounds.Y, Bounds.Width, Bounds.Height);
            g.DrawString(Text, Font, Brushes.Black, Bounds.X + 4, Bounds.Y + 4);
        }
    }

    public class CalloutAnnotation : Annotation
    {
        /// <summary>
        /// Never read here, so every style draws the same plain box, unlike the library.
        /// </summary>
        public CalloutStyle CalloutStyle { get; set; }
    }

    public class Border3DAnnotation : Annotation
    {
    }
}
