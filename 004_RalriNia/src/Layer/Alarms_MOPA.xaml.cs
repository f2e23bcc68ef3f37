/*
 * Code-behind for a larger alarm indicator panel. After loading its XAML layout, it does more only
 * when MainWindow.isEnglish is true: it sets fixed widths on three grid columns and gives each
 * indicator an English label. When the flag is false, the constructor returns early, so both the
 * column widths and the labels stay as defined in XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace RalriNia.Layer
{
    /// <summary>
    /// Alarms_MOPA.xaml 的交互逻辑
    /// </summary>
    public partial class Alarms_MOPA : UserControl
    {
        public Alarms_MOPA()
        {
            InitializeComponent();

            // Checked only once, at construction, so a later change to the flag does not affect an
            // existing instance.
            if ( MainWindow.isEnglish == false )
            {
                return;
            }

            // Fixed widths of 290, 310 and 230 device-independent pixels are applied only in the
            // English branch, together with the English labels.
            column1.Width = new GridLength(290);
            column2.Width = new GridLength(310);
            column3.Width = new GridLength(230);

            myLED_Expire.Text = "Expirated";
            myLED_E_Stop.Text = "E-Stop";
            myLED_OverVoltage.Text = "Overvoltage";
            myLED_UnderVoltage.Text = "Undervoltage";
            myLED_QBH_Install.Text = "QBH installed";
            myLED_QBHT.Text = "QBH temperature";
            myLED_QBHT_Locked.Text = "QBH temperature locked";
            myLED_EWBT.Text = "Electrical cooling water temperature";
            myLED_OWBT1.Text = "Optical cooling water temperature1";
            myLED_OWBT2.Text = "Optical cooling water temperature2";
            myLED_WaterFlow.Text = "Water flow";
            myLED_OverCurrent.Text = "Overcurrent";
            myLED_PumpT.Text = "Pump temperature";
            myLED_CombinerT.Text = "Combiner temperature";
            myLED_CPS_T1.Text = "Cladding power stripper temperature1";
            myLED_CPS_T2.Text = "Cladding power stripper temperature2";
            myLED_Abnormal_Power_Outage.Text = "Abnormal power outage";
            myLED_RTC.Text = "RTC power down";
            myLED_FPGA_Loaded.Text = "FPGA failed to load";
            myLED_FPGA_Handshake.Text = "FPGA handshake failed";
            myLED_PD1.Text = "PD1 voltage";
            myLED_PD2.Text = "PD2 voltage";
            myLED_ForwardPD_Lock.Text = "Forward voltage locked";
            myLED_BackPD.Text = "Reflected voltage";
            myLED_BackPD_Super.Text = "Super reflected voltage";
            myLED_BackPD_Locked.Text = "Reflected voltage locked";
        }
    }
}
