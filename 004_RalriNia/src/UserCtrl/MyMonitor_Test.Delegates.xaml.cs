/*
 * Declares a private two-value enum and three public delegate signatures inside the partial
 * MyMonitor_Test control, for log, alarm and boolean-receive callbacks.
 */
using ExcelClass;
using DradaVan;
using Solravio.RichText;
using Solravio.UiTool;
using System.Windows;
using System.Windows.Controls;

namespace RalriNia.UserCtrl {
	/// <summary>
	/// MyMonitor_Test.xaml 的交互逻辑
	/// </summary>
	public partial class MyMonitor_Test : UserControl {
		private enum UiType {
			TextBox,
			BarAndLabel
		}
		public delegate void dLog( DradaVan.ModuleEnum mod, logType type, string key, string value );
		/// <summary>
		/// The nullable parameter lets a handler receive a third state, null, besides true and
		/// false.
		/// </summary>
		public delegate void dAlarm( bool? isAlarm );
		public delegate void dReceive_Bool( bool value );
	}
}
