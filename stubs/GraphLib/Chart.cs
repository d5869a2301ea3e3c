// Stand-in for the chart renderer library GraphLib (WF_GraphLib, a LightningChart/SharpDX chart control), which is
// outside code that no registry serves. Only the types and members the program calls. The stand-in keeps what the
// program sets (axes, series, figures, markers) and ExportToBmp draws it with System.Drawing: background, title,
// axes with their labels, line/step/column/dot series, rectangles, polylines, texts and axis marks.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using GraphLib.Axis;
using GraphLib.Common;
using GraphLib.Figure;
using GraphLib.Series;

namespace GraphLib
{
    /// <summary>
    /// Chart control (stand-in): holds the chart description and renders it into a bitmap.
    /// </summary>
    public class Chart : IDisposable
    {
        public Chart()
            : this(null)
        {
        }

        public Chart(Control host)
        {
            Host = host;
            Dispatcher = new ChartDispatcher();
            BackColor = Color.Black;
            GraphColor = Color.Black;
            GraphBorderColor = Color.Black;
            Margins = new Padding(0);
            XAxes = new List<AxisX>();
            YAxes = new List<AxisY>();
            Series = new List<SeriesBase>();
            Figures = new List<FigureBase>();
        }

        /// <summary>Control the chart was made for.</summary>
        public Control Host { get; private set; }

        /// <summary>Runs work on the chart's thread (here: the caller's thread).</summary>
        public ChartDispatcher Dispatcher { get; private set; }

        public Color BackColor { get; set; }
        public Color GraphColor { get; set; }
        public Color GraphBackgroundGradientColor { get; set; }
        public uint GraphBackgroundGradientDirection { get; set; }
        public GradientPattern GraphBackgroundGradientFill { get; set; }
        public Color GraphBorderColor { get; set; }
        public Padding Margins { get; set; }
        public ChartTitleStyle Title { get; set; }
        public List<AxisX> XAxes { get; private set; }
        public List<AxisY> YAxes { get; private set; }
        public List<SeriesBase> Series { get; private set; }
        public List<FigureBase> Figures { get; private set; }

        /// <summary>Number of nested BeginBigUpdate calls (the chart is drawn only on export here).</summary>
        public int UpdateDepth { get; private set; }

        public void BeginBigUpdate()
        {
            UpdateDepth++;
        }

        public void EndBigUpdate()
        {
            UpdateDepth = Math.Max(0, UpdateDepth - 1);
        }

        /// <summary>Renders the chart into a new bitmap of the given size.</summary>
        public Image ExportToBmp(int width, int height)
        {
            var bitmap = new Bitmap(Math.Max(width, 1), Math.Max(height, 1));
            using (var g = Graphics.FromImage(bitmap))
            {
                g.Clear(BackColor);
                var area = new Rectangle(Margins.Left, Margins.Top,
                    Math.Max(1, bitmap.Width - Margins.Left - Margins.Right), Math.Max(1, bitmap.Height - Margins.Top - Margins.Bottom));
                using (var brush = new SolidBrush(GraphColor))
                {
                    g.FillRectangle(brush, area);
                }
                using (var pen = new Pen(GraphBorderColor))
                {
                    g.DrawRectangle(pen, area);
                }
                if (Title != null && Title.Visible && !string.IsNullOrEmpty(Title.Text))
                {
                    DrawText(g, Title.Text, Title.Font, Title.Color, new PointF(bitmap.Width / 2f, Margins.Top / 2f), true);
                }
                foreach (var axis in XAxes.Where(a => a.Visible))
                {
                    DrawAxis(g, area, axis, axis.Title, true);
                }
                foreach (var axis in YAxes.Where(a => a.Visible))
                {
                    DrawAxis(g, area, axis, axis.Title, false);
                }
                g.SetClip(area);
                foreach (var figure in Figures.Where(f => f.Visible))
                {
                    figure.Draw(g, area);
                }
                foreach (var series in Series.Where(s => s.Visible))
                {
                    series.Draw(g, area);
                }
                g.ResetClip();
            }
            return bitmap;
        }

        /// <summary>Draws an axis' grid, labels and title: X under the graph, Y left of it.</summary>
        private static void DrawAxis(Graphics g, Rectangle area, AxisBase axis, AxisTitleStyle title, bool isX)
        {
            Func<double, PointF> labelAt = value => isX
                ? new PointF((float)axis.ToPixel(value, area), area.Bottom + 8)
                : new PointF(area.Left - 20, (float)axis.ToPixel(value, area));
            if (axis.CustomTicksEnabled)
            {
                foreach (var tick in axis.CustomTicks.Where(t => t.Visible && !string.IsNullOrEmpty(t.LabelText)))
                {
                    if (axis.Label != null && axis.Label.Visible)
                    {
                        DrawText(g, tick.LabelText, axis.Label.Font, axis.Label.Color, labelAt(tick.AxisValue), true);
                    }
                }
                return;
            }
            int count = Math.Max(1, axis.MajorDivCount);
            for (int i = 0; i <= count; i++)
            {
                double value = axis.ValueAt((double)i / count);
                float at = (float)axis.ToPixel(value, area);
                if (axis.MajorGrid != null && axis.MajorGrid.Visible)
                {
                    using (var pen = new Pen(axis.MajorGrid.Color))
                    {
                        if (isX)
                        {
                            g.DrawLine(pen, at, area.Top, at, area.Bottom);
                        }
                        else
                        {
                            g.DrawLine(pen, area.Left, at, area.Right, at);
                        }
                    }
                }
                if (axis.Label != null && axis.Label.Visible)
                {
                    DrawText(g, axis.FormatValue(value), axis.Label.Font, axis.Label.Color, labelAt(value), true);
                }
            }
            if (title != null && title.Visible && !string.IsNullOrEmpty(title.Text))
            {
                var titleAt = isX
                    ? new PointF(area.Left + area.Width / 2f, area.Bottom + title.DistanceToAxis)
                    : new PointF(area.Left - title.DistanceToAxis, area.Top + area.Height / 2f);
                DrawText(g, title.Text, title.Font, title.Color, titleAt, true);
            }
        }

        internal static void DrawText(Graphics g, string text, GraphLib.Common.FontStyle style, Color color, PointF at, bool center)
        {
            using (var font = (style ?? new GraphLib.Common.FontStyle()).CreateFont())
            using (var brush = new SolidBrush(color))
            {
                if (center)
                {
                    SizeF size = g.MeasureString(text, font);
                    at = new PointF(at.X - size.Width / 2, at.Y - size.Height / 2);
                }
                g.DrawString(text, font, brush, at);
            }
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Chart dispatcher (stand-in): invokes synchronously.
    /// </summary>
    public class ChartDispatcher
    {
        public object Invoke(Delegate method, params object[] args)
        {
            return method.DynamicInvoke(args);
        }
    }

    /// <summary>Chart title.</summary>
    public class ChartTitleStyle
    {
        public Color Color { get; set; }
        public double Angle { get; set; }
        public bool Visible { get; set; }
        public string Text { get; set; }
        public ChartTitleAlignment Alignment { get; set; }
        public GraphLib.Common.FontStyle Font { get; set; }
    }

    public enum ChartTitleAlignment
    {
        Left,
        Center,
        Right,
    }
}

namespace GraphLib.Common
{
    /// <summary>A point in axis values.</summary>
    public struct DoublePoint
    {
        public DoublePoint(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; set; }
        public double Y { get; set; }
    }

    public enum GradientPattern
    {
        None,
        Linear,
    }

    public enum LinePattern
    {
        Solid,
        Dash,
        Dot,
        DashDot,
    }

    public enum Shape
    {
        Rectangle,
        Circle,
        Triangle,
        Cross,
        Diamond,
        HorizontalLine,
        VerticalLine,
        Plus,
        Hexagon,
        SolidArrow,
    }

    public enum AlignmentHorizontal
    {
        Left,
        Center,
        Right,
    }

    public enum AlignmentVertical
    {
        Top,
        Center,
        Bottom,
    }

    public enum MouseOverHighlight
    {
        None,
        Simple,
    }

    public class FontStyle
    {
        public FontFamily Family { get; set; }
        public float Size { get; set; } = 10;
        public bool Bold { get; set; }
        public bool Italic { get; set; }

        internal Font CreateFont()
        {
            var style = (Bold ? System.Drawing.FontStyle.Bold : System.Drawing.FontStyle.Regular) |
                        (Italic ? System.Drawing.FontStyle.Italic : System.Drawing.FontStyle.Regular);
            return new Font(Family ?? FontFamily.GenericSansSerif, Math.Max(1f, Size), style, GraphicsUnit.Pixel);
        }
    }

    public class LineStyle
    {
        public double Width { get; set; } = 1;
        public Color Color { get; set; }
        public LinePattern Pattern { get; set; }
        public double PatternScale { get; set; } = 1;

        internal Pen CreatePen()
        {
            var pen = new Pen(Color, (float)Math.Max(1.0, Width));
            switch (Pattern)
            {
                case LinePattern.Dash:
                    pen.DashStyle = DashStyle.Dash;
                    break;
                case LinePattern.Dot:
                    pen.DashStyle = DashStyle.Dot;
                    break;
                case LinePattern.DashDot:
                    pen.DashStyle = DashStyle.DashDot;
                    break;
            }
            return pen;
        }
    }

    public class BorderLineStyle : LineStyle
    {
    }

    public class LabelStyle
    {
        public double Angle { get; set; }
        public Color Color { get; set; }
        public bool Visible { get; set; }
        public FontStyle Font { get; set; }
    }

    public class BarStyle
    {
        public Color Color { get; set; }
        public Color BorderColor { get; set; }
        public double BorderWidth { get; set; }
    }

    public class PointStyle
    {
        public double Width { get; set; } = 1;
        public double Height { get; set; } = 1;
        public double Angle { get; set; }
        public Color Color { get; set; }
        public Color BorderColor { get; set; }
        public double BorderWidth { get; set; }
        public Shape Shape { get; set; }

        internal void Draw(Graphics g, PointF at)
        {
            var rect = new RectangleF(at.X - (float)Width / 2, at.Y - (float)Height / 2, (float)Math.Max(1, Width), (float)Math.Max(1, Height));
            using (var brush = new SolidBrush(Color))
            {
                if (Shape == Shape.Circle)
                {
                    g.FillEllipse(brush, rect);
                }
                else
                {
                    g.FillRectangle(brush, rect);
                }
            }
        }
    }

    public class TextStyle
    {
        public AlignmentHorizontal HorizontalAlignment { get; set; }
        public AlignmentVertical VerticalAlignment { get; set; }
        public Color Color { get; set; }
        public string Text { get; set; }
        public FontStyle Font { get; set; }
    }
}

namespace GraphLib.Axis
{
    public enum ScaleType
    {
        Linear,
        Logarithmic,
    }

    public enum LogLabelsType
    {
        Regular,
        Exponential,
    }

    public enum AxisXLocation
    {
        Bottom,
        Top,
    }

    public enum AxisYLocation
    {
        Left,
        Right,
    }

    public enum AxisXAlignmentHori
    {
        Left,
        Center,
        Right,
    }

    public enum AxisXAlignmentVert
    {
        Up,
        Down,
    }

    public enum AxisYAlignmentHori
    {
        Left,
        Right,
    }

    public enum AxisYAlignmentVert
    {
        Up,
        Center,
        Down,
    }

    public class GridOptions
    {
        public LinePattern Pattern { get; set; }
        public double PatternScale { get; set; } = 1;
        public Color Color { get; set; }
        public bool Visible { get; set; }
    }

    /// <summary>A tick with its own label.</summary>
    public class CustomAxisTick
    {
        public CustomAxisTick()
        {
        }

        public CustomAxisTick(double axisValue, string labelText)
        {
            AxisValue = axisValue;
            LabelText = labelText;
        }

        public double AxisValue { get; set; }
        public string LabelText { get; set; }
        public Color Color { get; set; }
        public bool Visible { get; set; } = true;
    }

    public class AxisTitleStyle
    {
        public double AlignToValue { get; set; }
        public double Angle { get; set; }
        public int DistanceToAxis { get; set; }
        public string Text { get; set; }
        public bool Visible { get; set; }
        public Color Color { get; set; }
        public GraphLib.Common.FontStyle Font { get; set; }
    }

    public class AxisXTitleStyle : AxisTitleStyle
    {
        public AxisXAlignmentHori HorizontalAlignment { get; set; }
        public AxisXAlignmentVert VerticalAlignment { get; set; }
    }

    public class AxisYTitleStyle : AxisTitleStyle
    {
        public AxisYAlignmentHori HorizontalAlignment { get; set; }
        public AxisYAlignmentVert VerticalAlignment { get; set; }
    }

    /// <summary>Common part of the X and Y axes: range, scale and value-to-pixel conversion.</summary>
    public abstract class AxisBase
    {
        protected AxisBase()
        {
            Maximum = 10;
            MajorDivCount = 10;
            LogBase = 10;
            CustomTicks = new List<CustomAxisTick>();
        }

        public string ID { get; set; }
        public double Minimum { get; set; }
        public double Maximum { get; set; }
        public int MajorDivCount { get; set; }
        public int MinorDivCount { get; set; }
        public bool Visible { get; set; }
        public string LabelsNumberFormat { get; set; }
        public ScaleType ScaleType { get; set; }
        public double LogBase { get; set; }
        public LogLabelsType LogLabelsType { get; set; }
        public double LogZeroClamp { get; set; }
        public LineStyle LineStyle { get; set; }
        public GridOptions MajorGrid { get; set; }
        public GridOptions MinorGrid { get; set; }
        public LabelStyle Label { get; set; }
        public List<CustomAxisTick> CustomTicks { get; private set; }
        public bool CustomTicksEnabled { get; set; }

        /// <summary>Sets the range.</summary>
        public void SetRange(double minimum, double maximum)
        {
            Minimum = minimum;
            Maximum = maximum;
        }

        /// <summary>Position 0..1 of a value on the axis.</summary>
        internal double Ratio(double value)
        {
            if (ScaleType == ScaleType.Logarithmic)
            {
                double clamp = LogZeroClamp > 0 ? LogZeroClamp : double.Epsilon;
                double min = Math.Log(Math.Max(Minimum, clamp), LogBase);
                double max = Math.Log(Math.Max(Maximum, clamp), LogBase);
                return max == min ? 0 : (Math.Log(Math.Max(value, clamp), LogBase) - min) / (max - min);
            }
            return Maximum == Minimum ? 0 : (value - Minimum) / (Maximum - Minimum);
        }

        /// <summary>Value at a position 0..1 of the axis.</summary>
        internal double ValueAt(double ratio)
        {
            if (ScaleType == ScaleType.Logarithmic)
            {
                double clamp = LogZeroClamp > 0 ? LogZeroClamp : double.Epsilon;
                double min = Math.Log(Math.Max(Minimum, clamp), LogBase);
                double max = Math.Log(Math.Max(Maximum, clamp), LogBase);
                return Math.Pow(LogBase, min + (max - min) * ratio);
            }
            return Minimum + (Maximum - Minimum) * ratio;
        }

        internal string FormatValue(double value)
        {
            if (ScaleType == ScaleType.Logarithmic && LogLabelsType == LogLabelsType.Exponential)
            {
                return value.ToString("0E+0");
            }
            return string.IsNullOrEmpty(LabelsNumberFormat) ? value.ToString("0.##") : value.ToString(LabelsNumberFormat);
        }

        internal abstract double ToPixel(double value, Rectangle area);
    }

    public class AxisX : AxisBase
    {
        public AxisXLocation Location { get; set; }
        public AxisXTitleStyle Title { get; set; }
        public AxisXTitleStyle Units { get; set; }

        internal override double ToPixel(double value, Rectangle area)
        {
            return area.Left + Ratio(value) * area.Width;
        }
    }

    public class AxisY : AxisBase
    {
        public AxisYLocation Location { get; set; }
        public AxisYTitleStyle Title { get; set; }
        public AxisYTitleStyle Units { get; set; }

        internal override double ToPixel(double value, Rectangle area)
        {
            return area.Bottom - Ratio(value) * area.Height;
        }
    }
}

namespace GraphLib.Marker
{
    /// <summary>A marker fixed at an X value of its series.</summary>
    public class FixedMarker
    {
        public double XValue { get; set; }
        public int OffsetX { get; set; }
        public int OffsetY { get; set; }
        public PointStyle Symbol { get; set; }
        public bool Visible { get; set; }
    }
}

namespace GraphLib.Series
{
    using GraphLib.Marker;

    /// <summary>Common part of the series.</summary>
    public abstract class SeriesBase
    {
        protected SeriesBase()
        {
            Visible = true;
            Markers = new List<FixedMarker>();
        }

        public AxisX XAxis { get; set; }
        public AxisY YAxis { get; set; }
        public bool Visible { get; set; }
        public bool LineVisible { get; set; }
        public bool PointsVisible { get; set; }
        public bool MouseInteraction { get; set; }
        public MouseOverHighlight MouseHighlight { get; set; }
        public LineStyle LineStyle { get; set; }
        public PointStyle PointStyle { get; set; }
        public List<FixedMarker> Markers { get; private set; }

        /// <summary>The points of the series in axis values.</summary>
        internal abstract IList<DoublePoint> GetPoints();

        internal virtual void Draw(Graphics g, Rectangle area)
        {
            if (XAxis == null || YAxis == null)
            {
                return;
            }
            PointF[] pixels = GetPoints().Select(p => new PointF((float)XAxis.ToPixel(p.X, area), (float)YAxis.ToPixel(p.Y, area))).ToArray();
            if (LineVisible && pixels.Length >= 2)
            {
                using (var pen = (LineStyle ?? new LineStyle()).CreatePen())
                {
                    g.DrawLines(pen, pixels);
                }
            }
            if (PointsVisible && PointStyle != null)
            {
                foreach (var p in pixels)
                {
                    PointStyle.Draw(g, p);
                }
            }
        }
    }

    /// <summary>Series of explicit points.</summary>
    public class LineSeries : SeriesBase
    {
        public DoublePoint[] Points { get; set; } = new DoublePoint[0];

        internal override IList<DoublePoint> GetPoints()
        {
            return Points ?? new DoublePoint[0];
        }
    }

    /// <summary>Series of points drawn without lines.</summary>
    public class DotSeries : LineSeries
    {
    }

    /// <summary>Series of values at Xstart + i * Xinterval.</summary>
    public class SimpleLineSeries : SeriesBase
    {
        public double Xstart { get; set; }
        public double Xinterval { get; set; } = 1;
        public double[] Values { get; set; } = new double[0];

        internal override IList<DoublePoint> GetPoints()
        {
            var values = Values ?? new double[0];
            return values.Select((v, i) => new DoublePoint(Xstart + i * Xinterval, v)).ToArray();
        }
    }

    /// <summary>Series drawn as steps.</summary>
    public class StepSeries : SimpleLineSeries
    {
        internal override IList<DoublePoint> GetPoints()
        {
            var values = Values ?? new double[0];
            var points = new List<DoublePoint>();
            for (int i = 0; i < values.Length; i++)
            {
                points.Add(new DoublePoint(Xstart + i * Xinterval, values[i]));
                points.Add(new DoublePoint(Xstart + (i + 1) * Xinterval, values[i]));
            }
            return points;
        }
    }

    /// <summary>Series drawn as bars from the X axis.</summary>
    public class ColumnSeries : SimpleLineSeries
    {
        public BarStyle BarStyle { get; set; }

        internal override void Draw(Graphics g, Rectangle area)
        {
            if (XAxis == null || YAxis == null || BarStyle == null)
            {
                return;
            }
            using (var brush = new SolidBrush(BarStyle.Color))
            {
                foreach (var p in GetPoints())
                {
                    float left = (float)XAxis.ToPixel(p.X, area);
                    float right = (float)XAxis.ToPixel(p.X + Xinterval, area);
                    float top = (float)YAxis.ToPixel(p.Y, area);
                    g.FillRectangle(brush, Math.Min(left, right), Math.Min(top, area.Bottom), Math.Max(1, Math.Abs(right - left)), Math.Abs(area.Bottom - top));
                }
            }
        }
    }
}

namespace GraphLib.Figure
{
    public enum AxisBinding
    {
        XAxis,
        YAxis,
    }

    /// <summary>Common part of the figures drawn on the graph.</summary>
    public abstract class FigureBase
    {
        protected FigureBase()
        {
            Visible = true;
        }

        public AxisX XAxis { get; set; }
        public AxisY YAxis { get; set; }
        public bool Visible { get; set; }
        public bool ClipInsideGraph { get; set; }
        public bool MoveByMouse { get; set; }
        public bool MouseInteraction { get; set; }
        public MouseOverHighlight MouseHighlight { get; set; }

        internal abstract void Draw(Graphics g, Rectangle area);
    }

    /// <summary>A mark at a value of one axis, drawn across the graph.</summary>
    public class FigAxisMark : FigureBase
    {
        public AxisBinding Binding { get; set; }
        public int OffsetX { get; set; }
        public int OffsetY { get; set; }
        public double Value { get; set; }
        public PointStyle Symbol { get; set; }

        internal override void Draw(Graphics g, Rectangle area)
        {
            if (XAxis == null || YAxis == null || Symbol == null)
            {
                return;
            }
            using (var pen = new Pen(Symbol.Color, (float)Math.Max(1, Binding == AxisBinding.YAxis ? Symbol.Height : Symbol.Width)))
            {
                if (Binding == AxisBinding.YAxis)
                {
                    float y = (float)YAxis.ToPixel(Value, area) + OffsetY;
                    g.DrawLine(pen, area.Left, y, area.Right, y);
                }
                else
                {
                    float x = (float)XAxis.ToPixel(Value, area) + OffsetX;
                    g.DrawLine(pen, x, area.Top, x, area.Bottom);
                }
            }
        }
    }

    /// <summary>A filled rectangle with a text.</summary>
    public class FigRectangle : FigureBase
    {
        public Color FillColor { get; set; }
        public double XLeft { get; set; }
        public double XRight { get; set; }
        public double YBottom { get; set; }
        public double YTop { get; set; }
        public BorderLineStyle Border { get; set; }
        public TextStyle Text { get; set; }

        internal override void Draw(Graphics g, Rectangle area)
        {
            if (XAxis == null || YAxis == null)
            {
                return;
            }
            float left = (float)XAxis.ToPixel(XLeft, area);
            float right = (float)XAxis.ToPixel(XRight, area);
            float top = (float)YAxis.ToPixel(YTop, area);
            float bottom = (float)YAxis.ToPixel(YBottom, area);
            var rect = new RectangleF(Math.Min(left, right), Math.Min(top, bottom), Math.Abs(right - left), Math.Abs(bottom - top));
            using (var brush = new SolidBrush(FillColor))
            {
                g.FillRectangle(brush, rect);
            }
            if (Text != null && !string.IsNullOrEmpty(Text.Text))
            {
                Chart.DrawText(g, Text.Text, Text.Font, Text.Color, new PointF(rect.Left + rect.Width / 2, rect.Top + rect.Height / 2), true);
            }
        }
    }

    /// <summary>A polyline (or polygon when the last point repeats the first).</summary>
    public class FigPolyline : FigureBase
    {
        public LineStyle LineStyle { get; set; }
        public DoublePoint[] Points { get; set; } = new DoublePoint[0];

        internal override void Draw(Graphics g, Rectangle area)
        {
            if (XAxis == null || YAxis == null || Points == null || Points.Length < 2)
            {
                return;
            }
            PointF[] pixels = Points.Select(p => new PointF((float)XAxis.ToPixel(p.X, area), (float)YAxis.ToPixel(p.Y, area))).ToArray();
            using (var pen = (LineStyle ?? new LineStyle()).CreatePen())
            {
                g.DrawLines(pen, pixels);
            }
        }
    }

    /// <summary>A text at axis values.</summary>
    public class FigText : FigureBase
    {
        public double XCenter { get; set; }
        public double YCenter { get; set; }
        public bool BindToXAxis { get; set; } = true;
        public bool BindToYAxis { get; set; } = true;
        public TextStyle Text { get; set; }

        internal override void Draw(Graphics g, Rectangle area)
        {
            if (XAxis == null || YAxis == null || Text == null || string.IsNullOrEmpty(Text.Text))
            {
                return;
            }
            Chart.DrawText(g, Text.Text, Text.Font, Text.Color, new PointF(BindToXAxis ? (float)XAxis.ToPixel(XCenter, area) : (float)XCenter, BindToYAxis ? (float)YAxis.ToPixel(YCenter, area) : (float)YCenter), Text.HorizontalAlignment == AlignmentHorizontal.Center);
        }
    }
}
