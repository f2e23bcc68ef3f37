/*
 * Builds an alarm-indicator panel from its XAML and, if the English flag is set at construction,
 * swaps in English captions and fixed column widths.
 */
using System.Windows;
using System.Windows.Controls;

namespace RalriNia.Layer
{
	public partial class Alarms_MB : UserControl
	{
		public Alarms_MB()
		{
			// Must run before the assignments below, since it creates the named elements they use.
			InitializeComponent();
			// Read only once, so later flag changes leave an existing panel unchanged; when false,
			// the XAML text and widths stay.
			if (MainWindow.isEnglish)
			{
				// A single-number GridLength is an absolute width in device-independent pixels.
				column1.Width = new GridLength(300.0);
				column2.Width = new GridLength(280.0);
				column3.Width = new GridLength(250.0);
				myLED_Expire.Text = "Expirated";
				myLED_E_Stop.Text = "E-Stop";
				myLED_WaterFlow.Text = "Water flow";
				myLED_QBH_Install.Text = "QBH installed";
				myLED_QBHT.Text = "QBH temperature";
				myLED_QBHT_Locked.Text = "QBH temperature locked";
				myLED_CombinerWBT.Text = "Combiner cooling water temperature";
				myLED_VersionError.Text = "Modules program does not match";
				myLED_SafeLocked.Text = "Safe locked";
				myLED_CombinerForwardPD.Text = "Combiner forward voltage";
				myLED_ForwardPD_Lock.Text = "Forward voltage locked";
				myLED_BackPD.Text = "Reflected voltage";
				myLED_BackPD_Super.Text = "Super reflected voltage";
				myLED_BackPD_Locked.Text = "Reflected voltage locked";
				myLED_Mods_Alarm.Text = "Modules alarm";
				myLED_Mods_COMM.Text = "Modules connected";
				myLED_Mods_LaserError.Text = "Modules laser error";
			}
		}
	}
}
