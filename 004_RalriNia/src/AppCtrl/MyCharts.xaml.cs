/*
 * Draws five live charts from periodic samples of the selected module. Init chooses the sample
 * class by whether the module is FPGA-based, and it rebuilds the series only when the module or
 * that class changes. Update_Buffer calls Init first, builds one sample by reflection, and appends
 * to each series the sample property named after it. mod_Init and sampleType are the state that
 * tells Init whether a rebuild is due. FiberLaser_SelectedModChanged clears mod_Init to force one.
 */
using LiveCharts;
using LiveCharts.Wpf;
using System;
using System.Reflection;
using System.Windows.Controls;

namespace RalriNia.AppCtrl
{
    using DradaVan = global::DradaVan.DradaVan;

    /// <summary>
    /// 实时图表：按选中模块的采样（Sample_MFSC_3000W / Sample_MFSC_1500W）画温度、电流、电压、湿度、功率曲线
    /// </summary>
    public partial class MyCharts : UserControl
    {
        public delegate void dGap(double value);
        /// <summary>
        /// 采样间隔（分钟）改变
        /// </summary>
        public event dGap CallBack_Gap_Minute;

        /// <summary>
        /// 每条曲线最多保留的点数
        /// </summary>
        private const int MAX_POINTS = 720;
        private DradaVan.ModuleEnum? mod_Init = null;
        private Type sampleType = null;

        public MyCharts()
        {
            InitializeComponent();
            if (MainWindow.isEnglish)
            {
                lb_Gap.Content = "Interval (min)";
            }
        }

        private MyLiveChart[] Charts()
        {
            return new MyLiveChart[] { chart_Temp, chart_Curr, chart_Volt, chart_Humi, chart_Power };
        }

        /// <summary>
        /// 选中模块或其采样类型改变时重建曲线
        /// </summary>
        public void Init(DradaVan fiberLaser)
        {
            if (fiberLaser.selectedMod == null)
            {
                return;
            }
            DradaVan.ModuleEnum mod = fiberLaser.selectedMod.Value;
            Type t = fiberLaser.IsFPGA(mod) ? typeof(global::DradaVan.Sample_MFSC_3000W) : typeof(global::DradaVan.Sample_MFSC_1500W);
            // Returning here keeps the points already collected. The nullable mod_Init never
            // equals mod while it is null, so the first call always rebuilds.
            if (mod == mod_Init && t == sampleType)
            {
                return;
            }
            mod_Init = mod;
            sampleType = t;
            // Titles are paired by index with the charts returned by Charts(), so both arrays must
            // keep the same order.
            string[] titles = { "Temp", "Curr", "Volt", "Humi", "Powe" };
            MyLiveChart[] charts = Charts();
            for (int i = 0; i < charts.Length; i++)
            {
                charts[i].cartesianChart1.Series.Clear();
                charts[i].InitChart(t, titles[i]);
            }
        }

        /// <summary>
        /// 取一次采样，把各数值加到对应的曲线上
        /// </summary>
        public void Update_Buffer(DradaVan fiberLaser, DateTime dt)
        {
            Init(fiberLaser);
            if (sampleType == null)
            {
                return;
            }
            object sample;
            try
            {
                // The sample class needs a constructor taking the laser, the module and the time.
                // Any exception here drops this tick without adding a point to any curve.
                sample = Activator.CreateInstance(sampleType, fiberLaser, mod_Init.Value, dt);
            }
            catch (Exception)
            {
                return;
            }
            foreach (MyLiveChart chart in Charts())
            {
                foreach (LineSeries series in chart.cartesianChart1.Series)
                {
                    // Each series name must be "series_" followed by a property name of the sample
                    // class; the prefix is cut off to find that property.
                    PropertyInfo p = sampleType.GetProperty(series.Name.Substring("series_".Length));
                    ChartValues<double> values = (ChartValues<double>)series.Values;
                    values.Add(Convert.ToDouble(p.GetValue(sample)));
                    // Adding first and then trimming caps each curve at MAX_POINTS: with 720
                    // points held, the 721st add removes index 0.
                    if (values.Count > MAX_POINTS)
                    {
                        values.RemoveAt(0);
                    }
                }
            }
        }

        public void FiberLaser_SelectedModChanged(DradaVan fiberLaser, bool similarType)
        {
            // Clearing mod_Init makes Init rebuild even when the new module and sample class match
            // the old ones, so the existing points are discarded.
            mod_Init = null;
            Init(fiberLaser);
        }

        private void combo_Gap_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only ComboBoxItem selections are forwarded, and their Content is converted to a
            // double number of minutes.
            if (CallBack_Gap_Minute != null && combo_Gap.SelectedItem is ComboBoxItem)
            {
                CallBack_Gap_Minute(Convert.ToDouble((combo_Gap.SelectedItem as ComboBoxItem).Content));
            }
        }
    }
}
