/*
 * Draws a power-over-time polyline in a fixed plot area, scaling X to the larger of Max_X and the
 * used times. Setting Max_X or Start_Y, or calling InitData, invalidates the visual so that
 * OnRender draws again.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;

namespace WaveSetting
{
    /// <summary>
    /// 波形预览：X 为时刻（0~Max_X ms），Y 为功率（0~100 %）。曲线从 (0, Start_Y) 出发，依次经过十个
    /// (时刻, 功率) 点；末尾时刻为 0 的点不用。每次 InitData 或属性改变都重画。
    /// </summary>
    public class MyChart : FrameworkElement
    {
        double max_X = 0;
        int start_Y = 0;
        double[] data_X = new double[10];
        int[] data_Y = new int[10];
        Pen pen_Axis = new Pen(Brushes.Gray, 1);
        Pen pen_Line = new Pen(Brushes.Blue, 2);

        public double Max_X
        {
            get { return max_X; }
            set { max_X = value; InvalidateVisual(); }
        }
        public int Start_Y
        {
            get { return start_Y; }
            set { start_Y = value; InvalidateVisual(); }
        }
        public void InitData(double[] times, int[] powers)
        {
            // The arrays are copied, so later changes by the caller do not change the drawing
            // until InitData is called again. Powers must be at least as long as the used part of
            // times.
            data_X = (double[])times.Clone();
            data_Y = (int[])powers.Clone();
            InvalidateVisual();
        }
        protected override void OnRender(DrawingContext dc)
        {
            double w = ActualWidth, h = ActualHeight;
            dc.DrawRectangle(Brushes.White, null, new Rect(0, 0, w, h));
            // Below 40 × 30 only the white background is drawn. The plot area leaves 30 px on the
            // left for the Y labels and 20 px at the bottom for the X label.
            if (w < 40 || h < 30) return;
            Rect area = new Rect(30, 5, w - 35, h - 25);
            dc.DrawLine(pen_Axis, area.BottomLeft, area.TopLeft);
            dc.DrawLine(pen_Axis, area.BottomLeft, area.BottomRight);
            DrawText(dc, "100", 0, area.Top);
            DrawText(dc, "0", 0, area.Bottom - 12);
            DrawText(dc, max_X + " ms", area.Right - 50, area.Bottom + 2);

            int last = -1;
            // The last non-zero time marks the end of the curve, so zeros in the middle are still
            // drawn. If all times are 0, last stays -1 and nothing is drawn after the start point.
            for (int i = data_X.Length - 1; i >= 0; i--)
            {
                if (data_X[i] != 0) { last = i; break; }
            }
            double range = max_X;
            // Any time beyond Max_X widens the range. For example, Max_X = 10 with times 2 and 15
            // gives a range of 15, so the point at 15 ms lands on the right edge.
            for (int i = 0; i <= last; i++) range = Math.Max(range, data_X[i]);
            // A range of 1 avoids dividing by zero when Max_X and all used times are 0.
            if (range <= 0) range = 1;
            PathFigure figure = new PathFigure { StartPoint = ToPoint(area, range, 0, start_Y) };
            for (int i = 0; i <= last; i++)
            {
                figure.Segments.Add(new LineSegment(ToPoint(area, range, data_X[i], data_Y[i]), true));
            }
            dc.DrawGeometry(null, pen_Line, new PathGeometry(new[] { figure }));
        }
        private static Point ToPoint(Rect area, double range, double x, int y)
        {
            // Power is clamped to 0 to 100, so values outside that stay inside the area. For
            // example, 120 is drawn at the top edge.
            double py = Math.Max(0, Math.Min(100, y));
            return new Point(area.Left + area.Width * x / range, area.Bottom - area.Height * py / 100.0);
        }
        private void DrawText(DrawingContext dc, string text, double x, double y)
        {
            // PixelsPerDip from the control's DPI keeps the 10-unit labels sharp at display scales
            // above 100 %.
            FormattedText ft = new FormattedText(text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight,
                new Typeface("Segoe UI"), 10, Brushes.Black, VisualTreeHelper.GetDpi(this).PixelsPerDip);
            dc.DrawText(ft, new Point(x, y));
        }
    }
}
