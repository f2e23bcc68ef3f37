/*
 * WPF user control code-behind that loads its markup and toggles whichever switch button raised
 * the click.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace RalriNia.Layer
{
    /// <summary>
    /// Pump12.xaml 的交互逻辑
    /// </summary>
    public partial class Pump12 : UserControl
    {
        public Pump12()
        {
            InitializeComponent();
        }

        private void switch_Pump_Click(object sender, EventArgs e)
        {
            UserCtrl.MySwitchButton swP = sender as UserCtrl.MySwitchButton;

            // Each click inverts the current state, so two clicks bring it back.
            swP.IsChecked = !swP.IsChecked;
        }
    }
}
