/*
 * Holds per-instance state for a WPF user control that deals with a connection and saving a
 * report.
 */
using DradaVan;
using RalriNia.MyClass;
using Microsoft.Win32;
using System.Windows.Controls;

namespace RalriNia.AppCtrl
{
    using DradaVan = global::DradaVan.DradaVan;

    /// <summary>
    /// Interaction logic for MyMonitor.xaml
    /// </summary>
    public partial class MyMonitor : UserControl
    {
        #region "Declare"
        /// <summary>
        /// Starts false on each new instance.
        /// </summary>
        bool connected = false;

        /// <summary>
        /// Not assigned here, so it stays null until created.
        /// </summary>
        SaveFileDialog dlgSave_Report;

        MyReport myReport;
        #endregion
    }
}
