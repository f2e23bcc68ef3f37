/*
 * Declares the MyMonitor_TestB control's nested UiType enum and three delegate signatures: a bool
 * receiver, a logging callback taking a module, log type, key and value, and a nullable-bool alarm
 * callback.
 */
using DradaVan;
using LM;
using System.Windows;
using System.Windows.Controls;
using RalriNia.Configuration;
using System.Timers;

namespace RalriNia.UserCtrl
{
    /// <summary>
    /// MyMonitor_TestB.xaml 的交互逻辑
    /// </summary>
    public partial class MyMonitor_TestB : UserControl
    {
        private enum UiType
        {
            TextBox         // 文本框
            , BarAndLabel   // 滚动条
        }
        public delegate void dReceive_Bool(bool value);
        public delegate void dLog(DradaVan.ModuleEnum mod, ExcelClass.logType type, string key, string value);
        public delegate void dAlarm(bool? isAlarm);
    }
}
