/*
 * WPF control fragment exposing a read-only laser-emitting state under the designer's 状态 category,
 * plus log and alarm events for subscribers.
 */
using System.Windows;
using System.Windows.Controls;
using DradaVan;

namespace RalriNia.UserCtrl
{
    /// <summary>
    /// MyMonitor_TestB.xaml 的交互逻辑
    /// </summary>
    public partial class MyMonitor_TestB : UserControl
    {
        bool connected = false;
        [System.ComponentModel.Category("状态")]
        [System.ComponentModel.Description("是否正在出光状态")]
        public bool Laser_ON
        {
            // No setter exists, so only code inside the class can change this value.
            get
            {
                return laser_ON;
            }
        }

        public event dLog log_CallBack;
        public event dAlarm Alarm_CallBack;
    }
}
