/*
 * Code-behind for an alarm indicator panel. After loading the XAML layout, it gives each indicator
 * an English label when the static MainWindow.isEnglish flag is true, and otherwise keeps the
 * labels defined in XAML.
 */
using System.Windows.Controls;

namespace RalriNia.Layer
{
    /// <summary>
    /// Alarms.xaml 的交互逻辑
    /// </summary>
    public partial class Alarms : UserControl
    {
        public Alarms()
        {
            InitializeComponent();

            // The flag is read once, in the constructor, so changing it later does not relabel a
            // panel that already exists.
            if ( MainWindow.isEnglish == false )
            {
                return;
            }

            myLED_Expire.Text = "Expirated";
            myLED_E_Stop.Text = "E-Stop";
            myLED_OverVoltage.Text = "Overvoltage";
            myLED_UnderVoltage.Text = "Undervoltage";
            myLED_WaterFlow.Text = "Water flow";
            myLED_QBH_Install.Text = "QBH installed";
            myLED_QBHT.Text = "QBH temperature";
            myLED_OverCurrent.Text = "Overcurrent";
            myLED_PumpT.Text = "Pump temperature";
            myLED_ForwardPD.Text = "Forward voltage";
            myLED_ForwardPD_Lock.Text = "Forward voltage locked";
            myLED_BackPD.Text = "Reflected voltage";
            myLED_EWBT.Text = "Electrical cooling water temperature";
            myLED_OWBT.Text = "Optical cooling water temperature";
        }
    }
}
