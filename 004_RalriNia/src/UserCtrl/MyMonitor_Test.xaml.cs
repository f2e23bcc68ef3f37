/*
 * A partial user control that holds a DradaVan instance, tracks connection and emission flags,
 * exposes the emission flag read-only, and declares log and alarm events.
 */
using DradaVan;
using Functions;
using ZenlaTia;
using RalriNia.UserWin;
using Microsoft.Win32;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using G3_Series;

namespace RalriNia.UserCtrl
{
    public partial class MyMonitor_Test : UserControl
    {
        DradaVan FiberLaser;
        bool connected = false;  //串口是否连接
        bool laser_ON = false;   //是否正在出光状态
        #region ========== 公共 属性和事件 ==========
        #region ----- 公共属性集 -----
        [Category("状态"), Description("是否正在出光状态")]
        public bool Laser_ON
        {
            get
            {
                // Returns the private field, so only code inside this class can change the state.
                // It starts as false.
                return laser_ON;
            }
        }
        #endregion

        #region ------ 公共事件集 -----
        /// <summary>
        /// An event is null until a handler subscribes.
        /// </summary>
        public event dLog log_CallBack;        //日志回调事件
        public event dAlarm Alarm_CallBack;    //警报回调事件
        #endregion
        #endregion
    }
}
