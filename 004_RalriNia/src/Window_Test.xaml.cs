/*
 * Test window that feeds chart_test with synthetic samples. On opening it adds ten past samples
 * five seconds apart, and each Add click adds one more stamped with the current time. Every sample
 * is a new DradaVan object in the high-power group with module ALL selected.
 */
using DradaVan;
using System;
using System.Windows;
using System.Windows.Controls;

namespace RalriNia
{
    using DradaVan = global::DradaVan.DradaVan;
    /// <summary>
    /// Window_Test.xaml 的交互逻辑
    /// </summary>
    public partial class Window_Test : Window
    {
        /// <summary>
        /// One shared Random instance keeps successive samples varying.
        /// </summary>
        Random rd = new Random();
        public Window_Test()
        {
            InitializeComponent();

            Test();
        }

        public void Test()
        {
            int count = 10;
            // With count 10 the start is 50 seconds ago, and i = 0 to 9 places samples at 50, 45,
            // … 5 seconds before now.
            DateTime dt_Now = DateTime.Now - new TimeSpan(0, 0, count * 5);
            for (int i = 0; i < count; i++)
            {
                // Each sample puts random MB_Humi and OMH values in the range 0 to 100 into the
                // ALL entry.
                DradaVan fiberlaser = new DradaVan();
                fiberlaser.myGroup = DradaVan.GroupEnum.High_Power_高功率;
                fiberlaser.selectedMod = DradaVan.ModuleEnum.ALL;
                fiberlaser.dic_Module[fiberlaser.selectedMod.Value].MB_Humi = rd.NextDouble() * 100;
                fiberlaser.dic_Module[fiberlaser.selectedMod.Value].OMH = rd.NextDouble() * 100;
                chart_test.Update_Buffer(fiberlaser, dt_Now + new TimeSpan(0, 0, 5 * i));
            }
        }

        private void btn_Add_Click(object sender, RoutedEventArgs e)
        {
            Test_Single();
        }

        /// <summary>
        /// Adds a single sample stamped with the current time, with the same random humidity fields
        /// as Test.
        /// </summary>
        public void Test_Single()
        {
            DateTime dt_Now = DateTime.Now;

            DradaVan fiberlaser = new DradaVan();
            fiberlaser.myGroup = DradaVan.GroupEnum.High_Power_高功率;
            fiberlaser.selectedMod = DradaVan.ModuleEnum.ALL;
            fiberlaser.dic_Module[fiberlaser.selectedMod.Value].MB_Humi = rd.NextDouble() * 100;
            fiberlaser.dic_Module[fiberlaser.selectedMod.Value].OMH = rd.NextDouble() * 100;
            chart_test.Update_Buffer(fiberlaser, dt_Now);
        }
    }
}
