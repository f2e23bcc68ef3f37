/*
 * Builds the warning-indicator panel and, if the main window's language flag is set at
 * construction, replaces each indicator's label with English text.
 */
using System.Windows;
using System.Windows.Controls;

namespace RalriNia.Layer
{
    /// <summary>
    /// Interaction logic for Warnings.xaml
    /// </summary>
    public partial class Warnings : UserControl
    {
        public Warnings()
        {
            // Must run first, because it creates the named label elements from the XAML; setting
            // Text before it would hit null fields.
            InitializeComponent();

            // The flag is read only once, here. When it is false, the labels keep their markup
            // text, and a later change to the flag does not relabel an existing panel.
            if (MainWindow.isEnglish)
            {
                myLED_Air_Conditioning.Text = "Air conditioning error";
                myLED_Chiler.Text = "Chiler error";
                myLED_Red_LD.Text = "Red LD";
                myLED_QBHT_Warning.Text = "QBH temperature warning";
                myLED_BackPD_Warning.Text = "Reflected voltage warning";
                myLED_OMT.Text = "Optical module temperature";
                myLED_OMH.Text = "Optical module humidity";
                myLED_Combiner_Temp.Text = "Combiner temperature";
                myLED_Combiner_Humi.Text = "Combiner humidity";
                myLED_Cabinet_Temp.Text = "Cabinet temperature";
                myLED_Cabinet_Humi.Text = "Cabinet humidity";
            }
        }
    }
}
