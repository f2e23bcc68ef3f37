/*
 * WPF user control code-behind that loads its markup and lets each clicked switch button flip its
 * own checked state.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace RalriNia.Layer
{
    /// <summary>
    /// Pump12_MOPA.xaml 的交互逻辑
    /// </summary>
    public partial class Pump12_MOPA : UserControl
    {
        public Pump12_MOPA()
        {
            InitializeComponent();
        }

        private void switch_Pump_Click(object sender, EventArgs e)
        {
            // The sender is the switch button whose state is changed.
            UserCtrl.MySwitchButton swP = sender as UserCtrl.MySwitchButton;

            swP.IsChecked = !swP.IsChecked;
        }
    }
}
