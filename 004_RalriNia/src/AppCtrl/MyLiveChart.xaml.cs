/*
 * A WPF user control that wraps the chart cartesianChart1 and builds its line series from a type's
 * public properties by reflection. InitChart reads the properties of the given type, skips the one
 * named SampleTime, and adds one green, smoothed LineSeries for each remaining property. Each
 * series is titled with the property's DescriptionAttribute text, or with the property name if it
 * has none. The second overload adds only properties whose names begin with a given four-character
 * prefix. Init_Axis sets a dark background and adds one merged X axis and one merged Y axis with
 * dashed grey separators.
 */
using LiveCharts;
using LiveCharts.Wpf;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Reflection;
using System.ComponentModel;

namespace RalriNia.AppCtrl
{
    /// <summary>
    /// MyLiveChart.xaml 的交互逻辑
    /// </summary>
    public partial class MyLiveChart : UserControl
    {
        public MyLiveChart()
        {
            InitializeComponent();  
        }

        /// <summary>
        /// Axes are appended to AxisX and AxisY, so running this more than once adds more axes
        /// instead of restyling the existing ones.
        /// </summary>
        private void Init_Axis()
        {
            cartesianChart1.Background = new SolidColorBrush(Color.FromRgb(0x22, 0x2E, 0x31));
            this.cartesianChart1.AxisX.Add(new Axis
            {
                IsMerged = true,
                Separator = new LiveCharts.Wpf.Separator
                {
                    StrokeThickness = 1,
                    StrokeDashArray = new DoubleCollection(2),
                    Stroke = new SolidColorBrush(Color.FromRgb(0x40, 0x4f, 0x56))
                }
            });

            this.cartesianChart1.AxisY.Add(new Axis
            {
                IsMerged = true,
                Separator = new LiveCharts.Wpf.Separator
                {
                    StrokeThickness = 1.5,
                    StrokeDashArray = new DoubleCollection(4),
                    Stroke = new SolidColorBrush(Color.FromRgb(0x40, 0x4f, 0x56))
                }
            });
        }

        /// <summary>
        /// Series are appended to the chart's Series collection and never removed here, so each
        /// call adds to whatever series are already present.
        /// </summary>
        public void InitChart(Type t)
        {

            PropertyInfo[] pInfo = t.GetProperties();
            for (int i = 0; i < pInfo.Length; i++)
            {
                if (pInfo[i].Name == "SampleTime") continue;
                object[] itemArray = pInfo[i].GetCustomAttributes(typeof(DescriptionAttribute), true);
                string showDesert;
                // Only the first DescriptionAttribute returned supplies the title; a property
                // without one uses its raw name as the title.
                if (itemArray.Length > 0)
                {
                    showDesert = (itemArray[0] as DescriptionAttribute).Description;
                }
                else
                {
                    showDesert = pInfo[i].Name;
                }
                // Each series starts with an empty ChartValues<double>, so it draws nothing until
                // points are added to its Values.
                LineSeries lineSeries = new LineSeries
                {
                    Name = "series_" + pInfo[i].Name,
                    Title = showDesert,
                    Values = new ChartValues<double>(),
                    StrokeThickness = 4,

                    StrokeDashArray = new DoubleCollection(20),
                    Stroke = new SolidColorBrush(Color.FromRgb(0x6B, 0xB9, 0x45)),
                    Fill = Brushes.Transparent,

                    LineSmoothness = 1,
                    PointGeometrySize = 15,
                };
                this.cartesianChart1.Series.Add(lineSeries);
            }
        }

        /// <summary>
        /// nameTitle is compared with a four-character substring, so only a four-character value
        /// can match. For example, "Temp" adds TempHead and TempTail, while "Tem" adds nothing.
        /// </summary>
        public void InitChart(Type t, string nameTitle)
        {

            PropertyInfo[] pInfo = t.GetProperties();
            for (int i = 0; i < pInfo.Length; i++)
            {
                if (pInfo[i].Name == "SampleTime") continue;
                // Case-sensitive match on the first four characters, so "Temp" keeps "TempHead"
                // but not "tempHead". Any name shorter than four characters is skipped.
                if (pInfo[i].Name.Length < 4 || pInfo[i].Name.Substring(0, 4) != nameTitle) continue;
                   
                object[] itemArray = pInfo[i].GetCustomAttributes(typeof(DescriptionAttribute), true);
                string showDesert;
                if (itemArray.Length > 0)
                {
                    showDesert = (itemArray[0] as DescriptionAttribute).Description;
                }
                else
                {
                    showDesert = pInfo[i].Name;
                }
                LineSeries lineSeries = new LineSeries
                {
                    Name = "series_" + pInfo[i].Name,
                    Title = showDesert,
                    Values = new ChartValues<double>(),
                    StrokeThickness = 4,

                    StrokeDashArray = new DoubleCollection(20),
                    Stroke = new SolidColorBrush(Color.FromRgb(0x6B, 0xB9, 0x45)),
                    Fill = Brushes.Transparent,

                    LineSmoothness = 1,
                    PointGeometrySize = 15,
                };
                this.cartesianChart1.Series.Add(lineSeries);
            }
        }   
    }
}
