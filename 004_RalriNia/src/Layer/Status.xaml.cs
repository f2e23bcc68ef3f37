/*
 * Code-behind for a status panel of LED indicators and hour and expiry labels; at construction it
 * gives them English captions when MainWindow.isEnglish is set.
 */
using System.Windows;
using System.Windows.Controls;

namespace RalriNia.Layer
{
    /// <summary>
    /// Status.xaml 的交互逻辑
    /// </summary>
    public partial class Status : UserControl
    {
        public Status()
        {
            // Must run first: the named LEDs and labels exist only after the XAML loads.
            InitializeComponent();
            // The flag is read once here, so a later change won't relabel an existing panel; when
            // it is false, the XAML captions remain.
            if (MainWindow.isEnglish)
            {
                this.myLED_Air_Conditioning.Text = "Air conditioning";
                this.myLED_Chiler.Text = "Chiler";
                this.myLED_Hardwiring.Text = "Hardwiring";
                this.myLED_PowerSupply.Text = "Power supply";
                this.myLED_SafeLocked.Text = "Safe locked";

                this.myLED_External_Control.Text = "Auto";
                this.myLED_Internal_Control.Text = "Manu";
                this.myLED_RedLD.Text = "Red LD";
                this.myLED_Active.Text = "Active";
                this.lb_Expire.Content = "Date of Expiry";
                this.lb_Operating_Hours.Content = "Operating hours";
                this.lb_Operating_Hours_Today.Content = "Operating hours today";
                this.lb_Active_Hours.Content = "Active hours";
                this.lb_Active_Hours_Today.Content = "Active hours today";
            }
        }
    }
}
