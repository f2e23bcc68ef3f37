/*
 * Part of MySetting that reveals hidden threshold rows in the settings grid when their switches
 * change. Each handler acts only when the threshold row height is 0, then sets that row to 36 and
 * its gap row to 2. Repeat calls therefore leave an expanded row alone, and nothing here collapses
 * a row again.
 */
using System.Data.SqlClient;
using System.IO.Ports;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Media3D;
using System.Management;

namespace RalriNia.UserCtrl
{
    /// <summary>
    /// MySetting.xaml 的交互逻辑
    /// </summary>
    public partial class MySetting : UserControl
    {
        private enum UiType
        {
            Ref_or_Thr = 0,
            BaseInfo = 1,
        }

        public delegate void dBool(bool isRunning);
        public delegate void dExit();
        public delegate void dLog(DradaVan.DradaVan.ModuleEnum mod, ExcelClass.logType type, string key, string value);

        private void switch_CouplerT_IsCheckChanged()
        {
            // The two temperature-alarm handlers also rewrite the switch caption, but only on the
            // call that first expands the row.
            if (row_Thr_Switch_CouplerT.Height.Value == 0)
            {
                label_Switch_CouplerT.Content = "合束器温度1/2报警使能";
                row_Thr_Switch_CouplerT.Height = new GridLength(36);
                row_Gap_Switch_CouplerT.Height = new GridLength(2);
            }
        }

        private void switch_CPST1_IsCheckChanged()
        {
            if (row_Thr_Switch_CPST1.Height.Value == 0)
            {
                label_Switch_CPST1.Content = "剥模器温度报警使能";
                row_Thr_Switch_CPST1.Height = new GridLength(36);
                row_Gap_Switch_CPST1.Height = new GridLength(2);
            }
        }

        private void switch_LowTemp_IsCheckChanged()
        {
            if (row_Thr_Switch_LowTemp.Height.Value == 0)
            {
                row_Thr_Switch_LowTemp.Height = new GridLength(36);
                row_Gap_Switch_LowTemp.Height = new GridLength(2);
            }
        }

        private void switch_SeedTemp_IsCheckChanged()
        {
            // This handler tests and resizes the same LowTemp rows as
            // switch_LowTemp_IsCheckChanged, so after either one runs, the other finds height 36
            // and does nothing.
            if (row_Thr_Switch_LowTemp.Height.Value == 0)
            {
                row_Thr_Switch_LowTemp.Height = new GridLength(36);
                row_Gap_Switch_LowTemp.Height = new GridLength(2);
            }
        }
    }
}
