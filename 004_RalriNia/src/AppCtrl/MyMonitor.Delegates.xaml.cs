using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using static DradaVan.DradaVan;

namespace RalriNia.AppCtrl
{
    using DradaVan = global::DradaVan.DradaVan;

    /// <summary>
    /// MyMonitor.xaml 的交互逻辑
    /// </summary>
    public partial class MyMonitor : UserControl
    {




#if MONITOR_WIDGET // 另一个监控控件(MonitorObj/MonitorType)的成员，MyMonitor 不用
        #region 報警參數

        SolidColorBrush redColor;
        SolidColorBrush grayColor;
        SolidColorBrush black3Color;
        /// <summary>
        /// Starts as false, so the control begins in the normal state.
        /// </summary>
        private bool _alarmStatus = false;

        #endregion
#endif



        #region 通訊/文件 方法

#if MONITOR_WIDGET
        public MonitorObj monitorObj { get; set; }
#endif

        /// <summary>
        /// A null isAlarm lets a callback report a state that is neither alarm nor normal.
        /// </summary>
        public delegate void dAlarm(bool? isAlarm);
        public delegate void dReceive_Bool(bool value);
        public delegate void dLog(DradaVan.ModuleEnum mod, ExcelClass.logType type, string key, string value);

        #endregion

        private enum UiType
        {
            TextBox = 0,
            BarAndLabel = 1,
        }

#if MONITOR_WIDGET
        public MonitorType _type;

        /// <summary>
        /// Any value other than digital, including ones added later, selects the bar-and-label
        /// layout.
        /// </summary>
        public MonitorType Type
        {

            get { return _type; }
            set
            {
                _type = value;
                if (value == MonitorType.digital)
                {
                    CurrentUiType = UiType.TextBox;
                }
                else
                {
                    CurrentUiType = UiType.BarAndLabel;
                }
            }
        }


        private UiType _UiType;

        private UiType CurrentUiType
        {
            get { return _UiType; }
            set
            {
                _UiType = value;
                // Both LED controls must already exist; a Type set before they are created only
                // stores the layout, and nothing here reapplies it later.
                if (MyLED_Analog != null && myLED_Dewed != null)
                {
                    if (value == UiType.TextBox)
                    {
                        MyLED_Analog.Visibility = Visibility.Collapsed;
                        myLED_Dewed.Visibility = Visibility.Visible;
                        // Only the text layout sets Width, so switching back to the bar layout
                        // keeps a width of 100.
                        Width = 100;
                    }
                    else
                    {
                        MyLED_Analog.Visibility = Visibility.Visible;
                        myLED_Dewed.Visibility = Visibility.Collapsed;
                    }
                }
            }
        }
#endif
    }
}
