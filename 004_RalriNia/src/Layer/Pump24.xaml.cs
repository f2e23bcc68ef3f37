/*
 * Code-behind for a pump panel: clicking one of its switch buttons flips that button's checked
 * state.
 */
using RalriNia.UserCtrl;
using System;
using System.Windows;
using System.Windows.Controls;

namespace RalriNia.Layer
{
    /// <summary>
    /// Pump24.xaml 的交互逻辑
    /// </summary>
    public partial class Pump24 : UserControl
    {
        public Pump24()
        {
            InitializeComponent();
        }

        private void switch_Pump_Click(object sender, EventArgs e)
        {
            MySwitchButton my = sender as MySwitchButton;
            {
                // Inverts the current state, so repeated clicks alternate on and off.
                my.IsChecked = !my.IsChecked;
            }
        }
    }
}
