// Stand-in for LiveCharts.Wpf's CartesianChart, Axis, Separator and LineSeries (the package is
// not served): holds the series and axes MyLiveChart sets up and draws each series as a plain
// line over the chart's width, scaled to the smallest and largest value shown, with its title.
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace LiveCharts.Wpf
{
    public class Separator
    {
        public double StrokeThickness { get; set; } = 1;
        public DoubleCollection StrokeDashArray { get; set; }
        public Brush Stroke { get; set; } = Brushes.Gray;
    }

    public class Axis
    {
        /// <summary>
        /// IsMerged is stored but never read, and this stub draws no axis labels at all, unlike
        /// LiveCharts.
        /// </summary>
        public bool IsMerged { get; set; }
        public Separator Separator { get; set; } = new Separator();
    }

    public class LineSeries
    {
        public string Name { get; set; }
        public string Title { get; set; }
        public IChartValues Values { get; set; }
        public double StrokeThickness { get; set; } = 2;
        public DoubleCollection StrokeDashArray { get; set; }
        public Brush Stroke { get; set; } = Brushes.LimeGreen;
        public Brush Fill { get; set; }
        public double LineSmoothness { get; set; }
        public double PointGeometrySize { get; set; }
    }

    public class CartesianChart : Control
    {
        public ObservableCollection<Axis> AxisX { get; } = new ObservableCollection<Axis>();
        public ObservableCollection<Axis> AxisY { get; } = new ObservableCollection<Axis>();
        public ObservableCollection<LineSeries> Series { get; } = new ObservableCollection<LineSeries>();

        public CartesianChart()
        {
            Series.CollectionChanged += Series_CollectionChanged;
        }

        void Series_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (LineSeries s in e.NewItems)
                {
                    if (s.Values != null) s.Values.CollectionChanged += (o, a) => Redraw();
                }
            }
            Redraw();
        }

        void Redraw()
        {
            Dispatcher.BeginInvoke(new Action(InvalidateVisual));
        }

        protected override void OnRender(DrawingContext dc)
        {
            double w = ActualWidth, h = ActualHeight;
            dc.DrawRectangle(Background ?? Brushes.Transparent, null, new Rect(0, 0, w, h));
            const double top = 20;
            if (w <= 0 || h <= top) return;
            Separator sep = AxisY.Count > 0 ? AxisY[0].Separator : null;
            if (sep != null)
            {
                Pen grid = new Pen(sep.Stroke, sep.StrokeThickness) { DashStyle = new DashStyle(sep.StrokeDashArray ?? new DoubleCollection(), 0) };
                for (int i = 0; i <= 4; i++)
                {
                    double y = top + (h - top) * i / 4;
                    dc.DrawLine(grid, new Point(0, y), new Point(w, y));
                }
            }
            var values = Series.Where(s => s.Values != null).SelectMany(s => s.Values.Cast<object>().Select(Convert.ToDouble)).ToList();
            double min = values.Count > 0 ? values.Min() : 0, max = values.Count > 0 ? values.Max() : 1;
            if (max - min < 1e-9) { max += 1; min -= 1; }
            double x0 = 0;
            foreach (LineSeries s in Series)
            {
                // The stroke width is capped at 2, and Fill, LineSmoothness and PointGeometrySize
                // are never read, so unlike LiveCharts no area fill, curve smoothing or point
                // markers are drawn.
                Pen pen = new Pen(s.Stroke, Math.Min(s.StrokeThickness, 2));
                var text = new FormattedText(s.Title ?? s.Name ?? "", CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface("Segoe UI"), 12, s.Stroke, 1);
                dc.DrawText(text, new Point(x0, 2));
                x0 += text.Width + 12;
                if (s.Values == null || s.Values.Count == 0) continue;
                var pts = s.Values.Cast<object>().Select(Convert.ToDouble).ToList();
                double step = pts.Count > 1 ? w / (pts.Count - 1) : 0;
                Point last = new Point(0, top + (h - top) * (max - pts[0]) / (max - min));
                for (int i = 1; i < pts.Count; i++)
                {
                    Point p = new Point(step * i, top + (h - top) * (max - pts[i]) / (max - min));
                    dc.DrawLine(pen, last, p);
                    last = p;
                }
            }
        }
    }
}
