/*
 * Connects the laser object's callbacks to the monitor panel. Value callbacks ignore every module
 * except the selected one and write text boxes through UpdateValue, UpdateValue_N2 or UpdateTime.
 * Early-warning callbacks skip main-board reports, store the new state in FiberLaser.alarmTimes
 * for any module, log only changes through Early_Warning_Changed, and then call the matching
 * Refresh_Alarm_ method to redraw the light. Write_Report, Init_MachineType and ClearBuf_Current
 * are the entry points the main window calls.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using DradaVan;
using RalriNia.MyClass;
using RalriNia.UserCtrl;
using static DradaVan.DradaVan;

namespace RalriNia.AppCtrl
{
    using DradaVan = global::DradaVan.DradaVan;

    /// <summary>
    /// MyMonitor.xaml 的交互逻辑：主窗口调用的入口、报告、版本/总线/时间/水冷机/预警回调
    /// </summary>
    public partial class MyMonitor : UserControl
    {
        /// <summary>
        /// Holds the last fieldbus state seen. It is null until the first report, so that first
        /// report is always recorded.
        /// </summary>
        private bool? comm_FieldBus = null;

        #region-----    主窗口调用    -----

        /// <summary>
        /// 绘制报告：基本信息、状态、主板、模块各部分依次写入
        /// </summary>
        public void Write_Report(MyReport _myReport)
        {
            // The report is stored in the field first because the section writers below take no
            // arguments. The order of the calls is the order in which the sections are written.
            this.myReport = _myReport;
            this.Write_Report_BaseInfo();
            this.Write_Report_External_Signal();
            this.Write_Report_Other_Status();
            this.Write_Report_MB_ModSwitch();
            this.Write_Report_MB_MainPower();
            this.Write_Report_MB_PD();
            this.Write_Report_MB_Progress();
            this.Write_Report_Mod_PumpSwitch();
            this.Write_Report_Mod_PumpI();
            this.Write_Report_Mod_PumpT();
            this.Write_Report_Mod_MainPower();
            this.Write_Report_Mod_PD();
            this.Write_Report_Mod_Progress();
        }

        /// <summary>
        /// 演示模式下没有设备上报机型，直接按给定机型初始化界面
        /// </summary>
        public void Init_MachineType(ModuleEnum mod, TypeEnum? type)
        {
            // The type callback runs before the selection handler, so the panel is set up for the
            // given machine type before it refreshes. false is passed as the similar-type flag.
            FiberLaser_CallBack_Type(mod, type);
            FiberLaser_SelectedModChanged(false);
        }

        /// <summary>
        /// 断开后清空记录的泵浦电流
        /// </summary>
        public void ClearBuf_Current()
        {
            // FiberLaser can be null here, and in that case nothing is cleared.
            if (FiberLaser != null)
            {
                FiberLaser.ClearBuf_Current();
            }
        }

        /// <summary>
        /// 演示模式：没有设备上报，按当前选中的模块刷新一次报警灯
        /// </summary>
        private void Init_Demo()
        {
            if (FiberLaser.selectedMod != null)
            {
                Refresh_Alarm();
            }
        }

        /// <summary>
        /// 泵源表头：按列写入泵源编号（12泵与24泵两种表头）
        /// </summary>
        private void Exchange_Pump()
        {
            // Both header grids are numbered the same way: each Label shows its column index plus
            // one, so column 0 reads "1".
            foreach (Grid grid in new Grid[] { grid_Column, grid_6000_Column })
            {
                foreach (UIElement e in grid.Children)
                {
                    if (e is Label)
                    {
                        ((Label)e).Content = (Grid.GetColumn(e) + 1).ToString();
                    }
                }
            }
        }

        #endregion

        #region-----    刷新    -----

        /// <summary>
        /// RTC：加密锁定为红，时间错误为橙，否则绿；收到过RTC回报后才刷新
        /// </summary>
        private void Refresh_Alarm_RTC()
        {
            // Until enable_RTC is set the LED keeps whatever color it already has. A selected
            // module is also required because the flags are looked up by it.
            if (!enable_RTC || FiberLaser.selectedMod == null)
            {
                return;
            }
            bool? isLock;
            bool? isWarning;
            // The main board's RTC flags are kept in mainBoard_AlarmTimes and not in the
            // per-module alarmTimes table.
            if (FiberLaser.selectedMod == ModuleEnum.MainCtrlBoard)
            {
                isLock = FiberLaser.mainBoard_AlarmTimes.RTC_Lock;
                isWarning = FiberLaser.mainBoard_AlarmTimes.RTC_Warning;
            }
            else
            {
                // For a module, the flags come from the alarmTimes entry of the module selected at
                // the time of the call.
                isLock = FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].RTC_Lock;
                isWarning = FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].RTC_Warning;
            }
            // Both flags are read on the calling thread, and only the LED is changed on the UI
            // thread. They are nullable, so null counts as not set: a true lock wins over a true
            // warning, and the LED turns green only when neither is true.
            this.Dispatcher.Invoke(() =>
            {
                if (isLock == true)
                {
                    myLED_MB_RTC.Red();
                }
                else if (isWarning == true)
                {
                    myLED_MB_RTC.Orange();
                }
                else
                {
                    myLED_MB_RTC.Green();
                }
            });
        }

        /// <summary>
        /// FPGA版本：显示选中模块的FPGA版本
        /// </summary>
        private void Refresh_Version_FPGA()
        {
            if (FiberLaser.selectedMod == null)
            {
                return;
            }
            VersionInfo ver = null;
            // When no FPGA version is recorded for the module, TryGetValue leaves ver null and the
            // text box is cleared, so a previous module's version does not stay on screen.
            FiberLaser.dic_Ver_FPGA.TryGetValue(FiberLaser.selectedMod.Value, out ver);
            UpdateValue(txt_VerFPGA, ver == null ? "" : ver.ToString());
        }

        #endregion

        #region-----    数据回调    -----

        private void FiberLaser_CallBack_FPGA_VersionStr(ModuleEnum mod, string value)
        {
            // Reports for modules other than the selected one are dropped here and not kept. The
            // box changes only when the selected module reports again.
            if (mod != FiberLaser.selectedMod) return;
            UpdateValue(txt_VerFPGA, value);
        }

        private void FiberLaser_CallBack_Firmware_VersionStr(ModuleEnum mod, string value)
        {
            if (mod != FiberLaser.selectedMod) return;
            // The firmware text from the callback replaces the box content as it is.
            UpdateValue(txt_VerMCU, value);
        }

        private void FiberLaser_CallBack_Bus_System(ModuleEnum mod, string value)
        {
            if (mod != FiberLaser.selectedMod) return;
            UpdateValue(txt_Bus_System, value);
        }

        private void FiberLaser_CallBack_Bus_Mode(ModuleEnum mod, string value)
        {
            if (mod != FiberLaser.selectedMod) return;
            UpdateValue(txt_Bus_Mode, value);
        }

        private void FiberLaser_CallBack_Bus_State(ModuleEnum mod, string value)
        {
            if (mod != FiberLaser.selectedMod) return;
            UpdateValue(txt_Bus_State, value);
        }

        /// <summary>
        /// 总线通讯状态只在变化时记录
        /// </summary>
        private void FiberLaser_CallBack_COMM_FieldBus(ModuleEnum mod, bool value)
        {
            // The nullable field never equals a bool while it is null, so the first report is
            // saved. After that, repeated equal reports are not saved.
            if (comm_FieldBus != value)
            {
                comm_FieldBus = value;
                // The record label uses the language in effect when the change arrives.
                SaveRecord_Status(mod, MainWindow.isEnglish ? "Fieldbus COMM" : "总线通讯", value);
            }
        }

        /// <summary>
        /// 时间以秒为单位，显示为“时 h 分 min”
        /// </summary>
        private void UpdateTime(TextBox txt, double seconds)
        {
            // Leftover seconds are dropped. Example: 7384 s gives h = 2, then 7384 % 3600 = 184
            // and 184 / 60 = 3, shown as "2 h 3 min".
            int h = (int)(seconds / 3600);
            int m = (int)(seconds % 3600 / 60);
            UpdateValue(txt, h + " h " + m + " min");
        }

        private void FiberLaser_CallBack_Run_Time_Total(ModuleEnum mod, double value)
        {
            if (mod != FiberLaser.selectedMod) return;
            UpdateTime(txt_RunTime_Total, value);
        }

        private void FiberLaser_CallBack_Run_Time_ThisTime(ModuleEnum mod, double value)
        {
            if (mod != FiberLaser.selectedMod) return;
            UpdateTime(txt_RunTime_This, value);
        }

        private void FiberLaser_CallBack_Output_Time_Total(ModuleEnum mod, double value)
        {
            if (mod != FiberLaser.selectedMod) return;
            UpdateTime(txt_OutputTime_Total, value);
        }

        private void FiberLaser_CallBack_Output_Time_ThisTime(ModuleEnum mod, double value)
        {
            if (mod != FiberLaser.selectedMod) return;
            UpdateTime(txt_OutputTime_This, value);
        }

        private void FiberLaser_CallBack_DewTemp(ModuleEnum mod, double value)
        {
            if (mod != FiberLaser.selectedMod) return;
            // Dew temperature updates both the bar with its label and the numeric text box.
            Update_Temperature(bar_DewTemp, value, lb_DewTemp);
            UpdateValue_N2(txt_Dew_Value, value);
        }

        private void FiberLaser_CallBack_Chiller_High_Temp(ModuleEnum mod, double value)
        {
            if (mod != FiberLaser.selectedMod) return;
            UpdateValue_N2(txt_Chiller_High_Temp, value);
        }

        private void FiberLaser_CallBack_Chiller_Low_Temp(ModuleEnum mod, double value)
        {
            if (mod != FiberLaser.selectedMod) return;
            UpdateValue_N2(txt_Chiller_Low_Temp, value);
        }

        private void FiberLaser_CallBack_Chiller_Flow_Low(ModuleEnum mod, double value)
        {
            if (mod != FiberLaser.selectedMod) return;
            UpdateValue_N2(txt_Chiller_Flow_Low, value);
        }

        private void FiberLaser_CallBack_Chiller_Flow_High(ModuleEnum mod, double value)
        {
            if (mod != FiberLaser.selectedMod) return;
            UpdateValue_N2(txt_Chiller_Flow_High, value);
        }

        private void FiberLaser_CallBack_Chiller_Flow_Low_Normal(ModuleEnum mod, bool? value)
        {
            // The flow-normal flags are stored without checking the selected module, and the
            // chiller alarm handler then runs whichever module reported.
            Chiller_Flow_Low_Normal = value;
            FiberLaser_CallBack_Alarm_Chiller();
        }

        private void FiberLaser_CallBack_Chiller_Flow_High_Normal(ModuleEnum mod, bool? value)
        {
            Chiller_Flow_High_Normal = value;
            FiberLaser_CallBack_Alarm_Chiller();
        }

        private void FiberLaser_CallBack_Pout_MO_1080nm(ModuleEnum mod, int value)
        {
            if (mod != FiberLaser.selectedMod) return;
            // Output power arrives as an int and is shown without decimals.
            UpdateValue(txt_Power_1080, value);
        }

        private void FiberLaser_CallBack_Pout_MO_915nm(ModuleEnum mod, int value)
        {
            if (mod != FiberLaser.selectedMod) return;
            UpdateValue(txt_Power_915, value);
        }

        #endregion

        #region-----    预警回调    -----

        /// <summary>
        /// 预警只在变化时记录，状态存入alarmTimes，指示灯由对应的刷新函数画（报警优先于预警）
        /// </summary>
        private bool Early_Warning_Changed(bool? old, ModuleEnum mod, MyLED led, bool isOn)
        {
            // Returns true only when the state differs from the stored one, and the caller stores
            // the new state only then. A change is logged in every case except null to false.
            // Example: old null with isOn false returns true and writes no record; old false with
            // isOn true writes a record and returns true.
            if (old == isOn)
            {
                return false;
            }
            if (old.HasValue || isOn)
            {
                SaveRecord_Early_Warning(mod, led, isOn);
            }
            return true;
        }

        private void FiberLaser_CallBack_Early_Warning_BoxT(ModuleEnum mod, bool isOn)
        {
            // Main-board reports are ignored by every early-warning callback. For modules, the
            // flag is written only on change, but the light is redrawn on every call, even when
            // nothing changed.
            if (mod == ModuleEnum.MainCtrlBoard) return;
            if (Early_Warning_Changed(FiberLaser.alarmTimes[mod].Early_Warning_BoxT, mod, myLED_BoxT, isOn))
                FiberLaser.alarmTimes[mod].Early_Warning_BoxT = isOn;
            Refresh_Alarm_BoxT();
        }

        private void FiberLaser_CallBack_Early_Warning_BoxH(ModuleEnum mod, bool isOn)
        {
            if (mod == ModuleEnum.MainCtrlBoard) return;
            // This follows the same order as BoxT: log and store only on change, then redraw.
            if (Early_Warning_Changed(FiberLaser.alarmTimes[mod].Early_Warning_BoxH, mod, myLED_BoxH, isOn))
                FiberLaser.alarmTimes[mod].Early_Warning_BoxH = isOn;
            Refresh_Alarm_BoxH();
        }

        private void FiberLaser_CallBack_Early_Warning_OMT(ModuleEnum mod, bool isOn)
        {
            if (mod == ModuleEnum.MainCtrlBoard) return;
            if (Early_Warning_Changed(FiberLaser.alarmTimes[mod].Early_Warning_OMT, mod, myLED_OMT_Single, isOn))
                FiberLaser.alarmTimes[mod].Early_Warning_OMT = isOn;
            Refresh_Alarm_OMT();
        }

        private void FiberLaser_CallBack_Early_Warning_OMH(ModuleEnum mod, bool isOn)
        {
            if (mod == ModuleEnum.MainCtrlBoard) return;
            if (Early_Warning_Changed(FiberLaser.alarmTimes[mod].Early_Warning_OMH, mod, myLED_OMH_Single, isOn))
                FiberLaser.alarmTimes[mod].Early_Warning_OMH = isOn;
            Refresh_Alarm_OMH();
        }

        private void FiberLaser_CallBack_Early_Warning_EWBT(ModuleEnum mod, bool isOn)
        {
            if (mod == ModuleEnum.MainCtrlBoard) return;
            if (Early_Warning_Changed(FiberLaser.alarmTimes[mod].Early_Warning_EWBT, mod, myLED_EWBT_Single, isOn))
                FiberLaser.alarmTimes[mod].Early_Warning_EWBT = isOn;
            Refresh_Alarm_EWBT();
        }

        private void FiberLaser_CallBack_Early_Warning_OWBT1(ModuleEnum mod, bool isOn)
        {
            if (mod == ModuleEnum.MainCtrlBoard) return;
            if (Early_Warning_Changed(FiberLaser.alarmTimes[mod].Early_Warning_OWBT1, mod, myLED_WBT_First, isOn))
                FiberLaser.alarmTimes[mod].Early_Warning_OWBT1 = isOn;
            Refresh_Alarm_WBT_First();
        }

        private void FiberLaser_CallBack_Early_Warning_OWBT2(ModuleEnum mod, bool isOn)
        {
            if (mod == ModuleEnum.MainCtrlBoard) return;
            if (Early_Warning_Changed(FiberLaser.alarmTimes[mod].Early_Warning_OWBT2, mod, myLED_WBT_Second, isOn))
                FiberLaser.alarmTimes[mod].Early_Warning_OWBT2 = isOn;
            Refresh_Alarm_WBT_Second();
        }

        private void FiberLaser_CallBack_Early_Warning_QBHT(ModuleEnum mod, bool isOn)
        {
            if (mod == ModuleEnum.MainCtrlBoard) return;
            if (Early_Warning_Changed(FiberLaser.alarmTimes[mod].Early_Warning_QBHT, mod, myLED_QBHT_Single, isOn))
                FiberLaser.alarmTimes[mod].Early_Warning_QBHT = isOn;
            Refresh_Alarm_QBH();
        }

        private void FiberLaser_CallBack_Early_Warning_PumpT(ModuleEnum mod, bool isOn)
        {
            if (mod == ModuleEnum.MainCtrlBoard) return;
            // The pump temperature warning is logged against the second-stage pump LED and redrawn
            // by Refresh_Alarm_PumpT_Second.
            if (Early_Warning_Changed(FiberLaser.alarmTimes[mod].Early_Warning_PumpT, mod, myLED_PumpT_Second, isOn))
                FiberLaser.alarmTimes[mod].Early_Warning_PumpT = isOn;
            Refresh_Alarm_PumpT_Second();
        }

        private void FiberLaser_CallBack_Early_Warning_CouplerT(ModuleEnum mod, bool isOn)
        {
            if (mod == ModuleEnum.MainCtrlBoard) return;
            // The coupler warning is stored under CouplerT but logged against the combiner LED.
            if (Early_Warning_Changed(FiberLaser.alarmTimes[mod].Early_Warning_CouplerT, mod, myLED_CombinerT_Single, isOn))
                FiberLaser.alarmTimes[mod].Early_Warning_CouplerT = isOn;
            Refresh_Alarm_CouplerT();
        }

        private void FiberLaser_CallBack_Early_Warning_CPST1(ModuleEnum mod, bool isOn)
        {
            if (mod == ModuleEnum.MainCtrlBoard) return;
            // CPST1 and CPST2 each have their own flag, LED and refresh, so either can warn
            // without the other.
            if (Early_Warning_Changed(FiberLaser.alarmTimes[mod].Early_Warning_CPST1, mod, myLED_CPST1, isOn))
                FiberLaser.alarmTimes[mod].Early_Warning_CPST1 = isOn;
            Refresh_Alarm_CPST1();
        }

        private void FiberLaser_CallBack_Early_Warning_CPST2(ModuleEnum mod, bool isOn)
        {
            if (mod == ModuleEnum.MainCtrlBoard) return;
            if (Early_Warning_Changed(FiberLaser.alarmTimes[mod].Early_Warning_CPST2, mod, myLED_CPST2, isOn))
                FiberLaser.alarmTimes[mod].Early_Warning_CPST2 = isOn;
            Refresh_Alarm_CPST2();
        }

        #endregion
    }
}
