// Stand-in for System.Windows.Forms.DataVisualization.Charting, which Mono does not implement
// (ChartAreas.Add throws NotImplementedException). A Chart control that draws its series as a pie
// with a legend through GDI+, with only the members that RalroVo calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum ChartDashStyle { NotSet, Solid }
    public enum Docking { Bottom }
    public enum SeriesChartType { Pie }

    public class ChartArea
    {
        public string Name { get; set; }
    }

    public class Legend
    {
        public string Name { get; set; }
        public Docking Docking { get; set; }
    }

    public class DataPoint
    {
        public object XValue { get; set; }
        public double YValue { get; set; }
        public Color Color { get; set; }
        public string LegendText { get; set; }
    }

    public class DataPointCollection : List<DataPoint>
    {
        internal Control owner;

        /// <summary>
        /// Replaces the points with one point per pair of x and y values.
        /// </summary>
        public void DataBindXY(IEnumerable xValue, params IEnumerable[] yValues)
        {
            Clear();
            List<object> xs = xValue.Cast<object>().ToList();
            // Only yValues[0] is read, giving each point one Y value; the library's DataBindXY
            // binds every y sequence as further Y values of the points.
            List<object> ys = yValues[0].Cast<object>().ToList();
            for (int i = 0; i < Math.Min(xs.Count, ys.Count); i++)
            {
                Add(new DataPoint { XValue = xs[i], YValue = Convert.ToDouble(ys[i]), LegendText = Convert.ToString(xs[i]) });
            }
            if (owner != null) owner.Invalidate();
        }
    }

    public class Series
    {
        public string Name { get; set; }
        public string ChartArea { get; set; }
        public string Legend { get; set; }
        public SeriesChartType ChartType { get; set; }
        public Color BorderColor { get; set; }
        /// <summary>
        /// The label on each slice; "#PERCENT{P0}" is the slice's share.
        /// </summary>
        public string Label { get; set; }
        public DataPointCollection Points { get; private set; }

        public Series() { Points = new DataPointCollection(); }

        internal string FormatLabel(DataPoint point, double total)
        {
            if (string.IsNullOrEmpty(Label)) return "";
            return Regex.Replace(Label, @"#PERCENT(\{(\w+)\})?", m => (total == 0 ? 0 : point.YValue / total).ToString(m.Groups[2].Success ? m.Groups[2].Value : "P2"));
        }
    }

    public class SeriesCollection : List<Series>
    {
        internal Control owner;

        public Series this[string name]
        {
            get { return this.First(s => s.Name == name); }
        }

        public new void Add(Series series)
        {
            series.Points.owner = owner;
            base.Add(series);
        }
    }

    public class Chart : Control, ISupportInitialize
    {
        private static readonly Color[] Palette = { Color.SteelBlue, Color.Orange, Color.SeaGreen, Color.IndianRed, Color.MediumPurple, Color.Goldenrod };

        public Color BorderlineColor { get; set; }
        public ChartDashStyle BorderlineDashStyle { get; set; }
        public List<ChartArea> ChartAreas { get; private set; }
        public List<Legend> Legends { get; private set; }
        public SeriesCollection Series { get; private set; }

        public Chart()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            ChartAreas = new List<ChartArea>();
            Legends = new List<Legend>();
            Series = new SeriesCollection { owner = this };
            BackColor = Color.White;
        }

        public void BeginInit() { }
        public void EndInit() { Invalidate(); }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(BackColor);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            if (BorderlineDashStyle != ChartDashStyle.NotSet)
                using (Pen border = new Pen(BorderlineColor))
                    g.DrawRectangle(border, 0, 0, Width - 1, Height - 1);
            // Only the first series is drawn, always as a pie with the legend at the bottom,
            // whatever ChartType, ChartArea, Legend or Docking say; the library draws every series
            // by its chart type.
            Series series = Series.FirstOrDefault();
            if (series == null || series.Points.Count == 0) return;

            // The legend takes a line per point at the bottom; the pie fills what is left.
            int lineHeight = Font.Height + 4;
            int legendHeight = Legends.Count > 0 ? lineHeight * series.Points.Count + 4 : 0;
            int size = Math.Max(0, Math.Min(Width, Height - legendHeight) - 16);
            Rectangle pie = new Rectangle((Width - size) / 2, 8, size, size);
            double total = series.Points.Sum(p => p.YValue);
            float start = -90;
            for (int i = 0; i < series.Points.Count; i++)
            {
                DataPoint point = series.Points[i];
                float sweep = total == 0 ? 0 : (float)(360 * point.YValue / total);
                using (Brush b = new SolidBrush(ColorOf(point, i)))
                    if (size > 0 && sweep > 0) g.FillPie(b, pie, start, sweep);
                if (size > 0 && sweep > 0 && series.BorderColor != Color.Empty)
                    using (Pen p = new Pen(series.BorderColor))
                        g.DrawPie(p, pie, start, sweep);
                string label = series.FormatLabel(point, total);
                if (size > 0 && sweep > 0 && label.Length > 0)
                {
                    double mid = (start + sweep / 2) * Math.PI / 180;
                    SizeF ts = g.MeasureString(label, Font);
                    float cx = pie.Left + pie.Width / 2f + (float)(Math.Cos(mid) * size / 3), cy = pie.Top + pie.Height / 2f + (float)(Math.Sin(mid) * size / 3);
                    g.DrawString(label, Font, Brushes.Black, cx - ts.Width / 2, cy - ts.Height / 2);
                }
                start += sweep;
            }
            if (legendHeight > 0)
            {
                int y = Height - legendHeight;
                for (int i = 0; i < series.Points.Count; i++)
                {
                    using (Brush b = new SolidBrush(ColorOf(series.Points[i], i)))
                        g.FillRectangle(b, 8, y + 2, lineHeight - 6, lineHeight - 6);
                    TextRenderer.DrawText(g, series.Points[i].LegendText, Font, new Point(8 + lineHeight, y), ForeColor);
                    y += lineHeight;
                }
            }
        }

        private static Color ColorOf(DataPoint point, int index)
        {
            return point.Color.IsEmpty ? Palette[index % Palette.Length] : point.Color;
        }
    }
}
