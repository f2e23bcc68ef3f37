/*
 * Turns alarm and warning flags reported by the laser hardware into logged records and indicator
 * updates for this monitor control. Each callback receives a module and a boolean state. It keeps
 * the last state in a nullable flag on FiberLaser, either a per-module field of
 * mainBoard_AlarmTimes or a member of the alarmTimes entry for that module. It calls
 * SaveRecord_Alarm, SaveRecord_Warning or log_CallBack only when a state is first seen as active
 * or later changes. The motherboard handlers also recolor their LED through Dispatcher.Invoke, and
 * most others end by calling a Refresh_Alarm_* method so the summary display follows the stored
 * flags.
 */
using ExcelClass;
using DradaVan;
using LiveCharts;
using LiveCharts.Wpf;
using RalriNia.Class;
using RalriNia.Dialog;
using RalriNia.Dialog.Set;
using RalriNia.Dialog.Set_Customer;
using RalriNia.Dialog.Set_FinalAssembly;
using RalriNia.MyServer;
using RalriNia.UserCtrl.Test_Handle;
using RalriNia.UserCtrl.Test_Handle.Debug;
using RalriNia.UserCtrl.Test_Handle.Debug.UI;
using MyMessageBox;
using Org.Mentalis.Telnet;
using System;
using System.Collections.Concurrent;
using System.Data.OleDb;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace RalriNia.UserCtrl
{
    /// <summary>
    /// MyMonitor_TestB.xaml 的交互逻辑
    /// </summary>
    public partial class MyMonitor_TestB : UserControl
    {
        #region 报警CallBack函数（FiberLaser的CallBack函数）
        //记录FiberLaser_CallBack_Alarm_Communication报警
        private void FiberLaser_CallBack_Alarm_Communication_Mod(DradaVan.ModuleEnum mod, bool value)
        {
            // The record label is picked once per call from MainWindow.isEnglish, so every module
            // branch below logs the same text in the current UI language.
            string str = "通讯异常";
            if (MainWindow.isEnglish == true)
            {
                str = "Communication exception";
            }
            //模块1
            if (mod == DradaVan.ModuleEnum.Mod1)
            {
                // A null flag means no report has yet been seen for this module. The first report
                // is logged only if it is active. Example: a first call with false logs nothing
                // and stores false, and a later true is then caught by the change check below and
                // logged as a new alarm.
                if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod1 == null)
                {
                    if (value)
                    {
                        SaveRecord_Alarm(mod, str, value);
                    }
                    // The flag is stored even when the first report is false. From then on the
                    // null branch no longer applies, and every later report is compared against a
                    // known state.
                    FiberLaser.mainBoard_AlarmTimes.Communication_Mod1 = value;
                }
                else if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod1.Value != value)
                {
                    // After the first report, a record is written only when the state flips. With
                    // stored true, a repeated true writes nothing, and a false writes one record
                    // with value false, marking the alarm as cleared.
                    SaveRecord_Alarm(mod, str, value);
                    // The flag is updated after the record call, so the next report is compared
                    // with the state just logged.
                    FiberLaser.mainBoard_AlarmTimes.Communication_Mod1 = value;
                }
            }
            //模块2
            else if (mod == DradaVan.ModuleEnum.Mod2)
            {
                // Mod2 through Mod12 repeat the Mod1 pattern exactly, each one against its own
                // Communication_ModN field, so a change to the rule has to be made in every
                // branch.
                if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod2 == null)
                {
                    if (value)
                    {
                        SaveRecord_Alarm(mod, str, value);
                    }
                    FiberLaser.mainBoard_AlarmTimes.Communication_Mod2 = value;
                }
                else if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod2.Value != value)
                {
                    SaveRecord_Alarm(mod, str, value);
                    FiberLaser.mainBoard_AlarmTimes.Communication_Mod2 = value;
                }
            }
            //模块3
            else if (mod == DradaVan.ModuleEnum.Mod3)
            {
                if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod3 == null)
                {
                    if (value)
                    {
                        SaveRecord_Alarm(mod, str, value);
                    }
                    FiberLaser.mainBoard_AlarmTimes.Communication_Mod3 = value;
                }
                else if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod3.Value != value)
                {
                    SaveRecord_Alarm(mod, str, value);
                    FiberLaser.mainBoard_AlarmTimes.Communication_Mod3 = value;
                }
            }
            //模块4
            else if (mod == DradaVan.ModuleEnum.Mod4)
            {
                if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod4 == null)
                {
                    if (value)
                    {
                        SaveRecord_Alarm(mod, str, value);
                    }
                    FiberLaser.mainBoard_AlarmTimes.Communication_Mod4 = value;
                }
                else if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod4.Value != value)
                {
                    SaveRecord_Alarm(mod, str, value);
                    FiberLaser.mainBoard_AlarmTimes.Communication_Mod4 = value;
                }
            }
            //模块5
            else if (mod == DradaVan.ModuleEnum.Mod5)
            {
                // Each module keeps its own field, so an alarm on one module never suppresses or
                // duplicates a record for another.
                if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod5 == null)
                {
                    if (value)
                    {
                        SaveRecord_Alarm(mod, str, value);
                    }
                    FiberLaser.mainBoard_AlarmTimes.Communication_Mod5 = value;
                }
                else if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod5.Value != value)
                {
                    SaveRecord_Alarm(mod, str, value);
                    FiberLaser.mainBoard_AlarmTimes.Communication_Mod5 = value;
                }
            }
            //模块6
            else if (mod == DradaVan.ModuleEnum.Mod6)
            {
                if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod6 == null)
                {
                    if (value)
                    {
                        SaveRecord_Alarm(mod, str, value);
                    }
                    FiberLaser.mainBoard_AlarmTimes.Communication_Mod6 = value;
                }
                else if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod6.Value != value)
                {
                    SaveRecord_Alarm(mod, str, value);
                    FiberLaser.mainBoard_AlarmTimes.Communication_Mod6 = value;
                }
            }
            //模块7
            else if (mod == DradaVan.ModuleEnum.Mod7)
            {
                if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod7 == null)
                {
                    if (value)
                    {
                        SaveRecord_Alarm(mod, str, value);
                    }
                    FiberLaser.mainBoard_AlarmTimes.Communication_Mod7 = value;
                }
                else if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod7.Value != value)
                {
                    SaveRecord_Alarm(mod, str, value);
                    FiberLaser.mainBoard_AlarmTimes.Communication_Mod7 = value;
                }
            }
            //模块8
            else if (mod == DradaVan.ModuleEnum.Mod8)
            {
                if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod8 == null)
                {
                    if (value)
                    {
                        SaveRecord_Alarm(mod, str, value);
                    }
                    FiberLaser.mainBoard_AlarmTimes.Communication_Mod8 = value;
                }
                else if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod8.Value != value)
                {
                    SaveRecord_Alarm(mod, str, value);
                    FiberLaser.mainBoard_AlarmTimes.Communication_Mod8 = value;
                }
            }
            //模块9
            else if (mod == DradaVan.ModuleEnum.Mod9)
            {
                if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod9 == null)
                {
                    if (value)
                    {
                        SaveRecord_Alarm(mod, str, value);
                    }
                    FiberLaser.mainBoard_AlarmTimes.Communication_Mod9 = value;
                }
                else if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod9.Value != value)
                {
                    SaveRecord_Alarm(mod, str, value);
                    FiberLaser.mainBoard_AlarmTimes.Communication_Mod9 = value;
                }
            }
            //模块10
            else if (mod == DradaVan.ModuleEnum.Mod10)
            {
                if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod10 == null)
                {
                    if (value)
                    {
                        SaveRecord_Alarm(mod, str, value);
                    }
                    FiberLaser.mainBoard_AlarmTimes.Communication_Mod10 = value;
                }
                else if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod10.Value != value)
                {
                    SaveRecord_Alarm(mod, str, value);
                    FiberLaser.mainBoard_AlarmTimes.Communication_Mod10 = value;
                }
            }
            //模块11
            else if (mod == DradaVan.ModuleEnum.Mod11)
            {
                if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod11 == null)
                {
                    if (value)
                    {
                        SaveRecord_Alarm(mod, str, value);
                    }
                    FiberLaser.mainBoard_AlarmTimes.Communication_Mod11 = value;
                }
                else if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod11.Value != value)
                {
                    SaveRecord_Alarm(mod, str, value);
                    FiberLaser.mainBoard_AlarmTimes.Communication_Mod11 = value;
                }
            }
            //模块12
            else if (mod == DradaVan.ModuleEnum.Mod12)
            {
                // Mod12 is the last module tested. Any other module value, MotherBoard included,
                // matches no branch and changes no flag, and only the refresh after the chain runs
                // for it.
                if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod12 == null)
                {
                    if (value)
                    {
                        SaveRecord_Alarm(mod, str, value);
                    }
                    FiberLaser.mainBoard_AlarmTimes.Communication_Mod12 = value;
                }
                else if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod12.Value != value)
                {
                    SaveRecord_Alarm(mod, str, value);
                    FiberLaser.mainBoard_AlarmTimes.Communication_Mod12 = value;
                }
            }
            //刷新
            Refresh_Alarm_Communication();
        }

        //记录FiberLaser_CallBack_Alarm_Laser_Error报警
        private void FiberLaser_CallBack_Alarm_Laser_Error(DradaVan.ModuleEnum mod, bool value)
        {
            // Same edge-triggered scheme as the communication handler, but with its own label and
            // the Laser_Error_ModN fields.
            string str = "出光异常";
            if (MainWindow.isEnglish == true)
            {
                str = "Abnormal light emission";
            }
            //模块1
            if (mod == DradaVan.ModuleEnum.Mod1)
            {
                // Only Mod1 to Mod7 have laser-error flags here. A report for a higher module
                // falls through the chain and only triggers the refresh.
                if (FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod1 == null)
                {
                    if (value)
                    {
                        SaveRecord_Alarm(mod, str, value);
                    }
                    // Storing false on the first report makes a later true register as a change
                    // and produce a record.
                    FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod1 = value;
                }
                else if (FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod1.Value != value)
                {
                    // A state flip in either direction writes one record, so both the onset and
                    // the clearing of the fault appear in the log.
                    SaveRecord_Alarm(mod, str, value);
                    FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod1 = value;
                }
            }
            //模块2
            else if (mod == DradaVan.ModuleEnum.Mod2)
            {
                if (FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod2 == null)
                {
                    if (value)
                    {
                        SaveRecord_Alarm(mod, str, value);
                    }
                    FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod2 = value;
                }
                else if (FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod2.Value != value)
                {
                    SaveRecord_Alarm(mod, str, value);
                    FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod2 = value;
                }
            }
            //模块3
            else if (mod == DradaVan.ModuleEnum.Mod3)
            {
                if (FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod3 == null)
                {
                    if (value)
                    {
                        SaveRecord_Alarm(mod, str, value);
                    }
                    FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod3 = value;
                }
                else if (FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod3.Value != value)
                {
                    SaveRecord_Alarm(mod, str, value);
                    FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod3 = value;
                }
            }
            //模块4
            else if (mod == DradaVan.ModuleEnum.Mod4)
            {
                if (FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod4 == null)
                {
                    if (value)
                    {
                        SaveRecord_Alarm(mod, str, value);
                    }
                    FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod4 = value;
                }
                else if (FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod4.Value != value)
                {
                    SaveRecord_Alarm(mod, str, value);
                    FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod4 = value;
                }
            }
            //模块5
            else if (mod == DradaVan.ModuleEnum.Mod5)
            {
                if (FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod5 == null)
                {
                    if (value)
                    {
                        SaveRecord_Alarm(mod, str, value);
                    }
                    FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod5 = value;
                }
                else if (FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod5.Value != value)
                {
                    SaveRecord_Alarm(mod, str, value);
                    FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod5 = value;
                }
            }
            //模块6
            else if (mod == DradaVan.ModuleEnum.Mod6)
            {
                if (FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod6 == null)
                {
                    if (value)
                    {
                        SaveRecord_Alarm(mod, str, value);
                    }
                    FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod6 = value;
                }
                else if (FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod6.Value != value)
                {
                    SaveRecord_Alarm(mod, str, value);
                    FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod6 = value;
                }
            }
            //模块7
            else if (mod == DradaVan.ModuleEnum.Mod7)
            {
                // Mod7 is the last branch. Reports for other modules update no flag here.
                if (FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod7 == null)
                {
                    if (value)
                    {
                        SaveRecord_Alarm(mod, str, value);
                    }
                    FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod7 = value;
                }
                else if (FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod7.Value != value)
                {
                    SaveRecord_Alarm(mod, str, value);
                    FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod7 = value;
                }
            }
            //刷新
            Refresh_Alarm_LaserError();
        }

        //记录FiberLaser_CallBack_Alarm_Combiner_WBT报警
        private void FiberLaser_CallBack_Alarm_Combiner_WBT(DradaVan.ModuleEnum mod, bool value)
        {
            // This handler only reacts to the motherboard. Calls for other modules neither touch
            // the LED nor the stored flag, and no refresh follows.
            if (mod == DradaVan.ModuleEnum.MotherBoard)
            {
                // Dispatcher.Invoke runs the LED change synchronously on the control's UI thread,
                // so the callback can be raised from another thread. It runs on every call, so the
                // LED follows each report even when nothing new is logged.
                Dispatcher.Invoke(new Action(() =>
                {
                    if (value == true)
                    {
                        // Red marks this condition as an alarm, unlike the orange used by the
                        // warning handlers below.
                        myLED_CombinerWBT.Red();
                    }
                    else
                    {
                        myLED_CombinerWBT.Green();
                    }
                }));
                // The first report is logged only if active. After that, only state changes are
                // logged, using the same rule as the module handlers.
                if (FiberLaser.mainBoard_AlarmTimes.Combiner_WBT == null)
                {
                    if (value)
                    {
                        // The LED control is passed instead of a text label, so this
                        // SaveRecord_Alarm overload takes the record's description from the
                        // control rather than from a string built here.
                        SaveRecord_Alarm(mod, myLED_CombinerWBT, value);
                    }
                    // Storing the first state, even false, lets the next opposite report be
                    // detected as a change.
                    FiberLaser.mainBoard_AlarmTimes.Combiner_WBT = value;
                }
                else if (FiberLaser.mainBoard_AlarmTimes.Combiner_WBT.Value != value)
                {
                    // Record written on every flip, including the clear, followed by storing the
                    // new state.
                    SaveRecord_Alarm(mod, myLED_CombinerWBT, value);
                    FiberLaser.mainBoard_AlarmTimes.Combiner_WBT = value;
                }
            }
        }

        //记录FiberLaser_CallBack_Alarm_Combiner_OMH报警
        private void FiberLaser_CallBack_Alarm_Combiner_OMH(DradaVan.ModuleEnum mod, bool value)
        {
            // Only the motherboard is handled. Other modules are ignored entirely.
            if (mod == DradaVan.ModuleEnum.MotherBoard)
            {
                Dispatcher.Invoke(new Action(() =>
                {
                    if (value == true)
                    {
                        // Orange marks a warning level, and the record below goes through
                        // SaveRecord_Warning rather than SaveRecord_Alarm.
                        myLED_CombinerH.Orange();
                    }
                    else
                    {
                        myLED_CombinerH.Green();
                    }
                }));
                if (FiberLaser.mainBoard_AlarmTimes.Combiner_OMH == null)
                {
                    if (value)
                    {
                        // Warning records follow the same rule as alarms: logged on a first active
                        // report, then only on change.
                        SaveRecord_Warning(mod, myLED_CombinerH, value);
                    }
                    FiberLaser.mainBoard_AlarmTimes.Combiner_OMH = value;
                }
                else if (FiberLaser.mainBoard_AlarmTimes.Combiner_OMH.Value != value)
                {
                    SaveRecord_Warning(mod, myLED_CombinerH, value);
                    FiberLaser.mainBoard_AlarmTimes.Combiner_OMH = value;
                }
            }
        }

        //记录FiberLaser_CallBack_Alarm_Combiner_OMT报警
        private void FiberLaser_CallBack_Alarm_Combiner_OMT(DradaVan.ModuleEnum mod, bool value)
        {
            // Same warning flow as the previous handler, applied to the Combiner_OMT flag and the
            // myLED_CombinerT indicator.
            if (mod == DradaVan.ModuleEnum.MotherBoard)
            {
                Dispatcher.Invoke(new Action(() =>
                {
                    if (value == true)
                    {
                        // The LED turns orange while the warning is active and green when it
                        // clears, whether or not a record is written.
                        myLED_CombinerT.Orange();
                    }
                    else
                    {
                        myLED_CombinerT.Green();
                    }
                }));
                if (FiberLaser.mainBoard_AlarmTimes.Combiner_OMT == null)
                {
                    if (value)
                    {
                        // Logged as a warning only if this first report is active.
                        SaveRecord_Warning(mod, myLED_CombinerT, value);
                    }
                    FiberLaser.mainBoard_AlarmTimes.Combiner_OMT = value;
                }
                else if (FiberLaser.mainBoard_AlarmTimes.Combiner_OMT.Value != value)
                {
                    SaveRecord_Warning(mod, myLED_CombinerT, value);
                    FiberLaser.mainBoard_AlarmTimes.Combiner_OMT = value;
                }
            }
        }

        //记录FiberLaser_CallBack_Alarm_MB_Temp报警
        private void FiberLaser_CallBack_Alarm_MB_Temp(DradaVan.ModuleEnum mod, bool value)
        {
            // Motherboard-only warning handler for the MB_Temp flag, shown on myLED_MBT.
            if (mod == DradaVan.ModuleEnum.MotherBoard)
            {
                Dispatcher.Invoke(new Action(() =>
                {
                    if (value == true)
                    {
                        // Orange for an active warning, green otherwise. This is applied on every
                        // call through the UI dispatcher.
                        myLED_MBT.Orange();
                    }
                    else
                    {
                        myLED_MBT.Green();
                    }
                }));
                if (FiberLaser.mainBoard_AlarmTimes.MB_Temp == null)
                {
                    if (value)
                    {
                        // A first active report is recorded. A first inactive report is only
                        // stored.
                        SaveRecord_Warning(mod, myLED_MBT, value);
                    }
                    FiberLaser.mainBoard_AlarmTimes.MB_Temp = value;
                }
                else if (FiberLaser.mainBoard_AlarmTimes.MB_Temp.Value != value)
                {
                    SaveRecord_Warning(mod, myLED_MBT, value);
                    FiberLaser.mainBoard_AlarmTimes.MB_Temp = value;
                }
            }
        }

        //记录FiberLaser_CallBack_Alarm_MB_Humi报警
        private void FiberLaser_CallBack_Alarm_MB_Humi(DradaVan.ModuleEnum mod, bool value)
        {
            // Motherboard-only warning handler for the MB_Humi flag, shown on myLED_MBH.
            if (mod == DradaVan.ModuleEnum.MotherBoard)
            {
                Dispatcher.Invoke(new Action(() =>
                {
                    if (value == true)
                    {
                        // Warning colour while active. The LED is updated before the stored flag
                        // is compared.
                        myLED_MBH.Orange();
                    }
                    else
                    {
                        myLED_MBH.Green();
                    }
                }));
                if (FiberLaser.mainBoard_AlarmTimes.MB_Humi == null)
                {
                    if (value)
                    {
                        // Recorded as a warning through the LED control, so the description comes
                        // from that control.
                        SaveRecord_Warning(mod, myLED_MBH, value);
                    }
                    FiberLaser.mainBoard_AlarmTimes.MB_Humi = value;
                }
                else if (FiberLaser.mainBoard_AlarmTimes.MB_Humi.Value != value)
                {
                    SaveRecord_Warning(mod, myLED_MBH, value);
                    FiberLaser.mainBoard_AlarmTimes.MB_Humi = value;
                }
            }
        }


        //记录FiberLaser_CallBack_Alarm_CouplerT报警
        private void FiberLaser_CallBack_Alarm_CouplerT(DradaVan.ModuleEnum mod, bool isOn)
        {
            // The module handlers below do the opposite filtering of the combiner ones:
            // motherboard reports are skipped, and the state is kept per module in the alarmTimes
            // entry for mod.
            if (mod != DradaVan.ModuleEnum.MotherBoard)//如果不是主控板
            {
                // alarmTimes is indexed by the module, so each module keeps its own coupler flag.
                // A null flag means nothing has been reported yet for that module.
                if (FiberLaser.alarmTimes[mod].CouplerT_3000A == null)
                {
                    if (isOn)
                    {
                        // The record is described through myLED_CombinerT_Single, so every
                        // module's coupler alarm is logged under the same indicator.
                        SaveRecord_Alarm(mod, myLED_CombinerT_Single, isOn);
                    }
                    // The first state is stored even when inactive, so a later activation counts
                    // as a change.
                    FiberLaser.alarmTimes[mod].CouplerT_3000A = isOn;
                }
                else
                {
                    //是否需要报警记录
                    if (FiberLaser.alarmTimes[mod].CouplerT_3000A.Value != isOn)
                    {
                        //报警时记录
                        SaveRecord_Alarm(mod, myLED_CombinerT_Single, isOn);
                        // Stored after the record so the next report is compared with the state
                        // just logged.
                        FiberLaser.alarmTimes[mod].CouplerT_3000A = isOn;
                    }
                }
            }
            //Title显示
            Refresh_Alarm_CouplerT();
        }

        //记录FiberLaser_CallBack_Alarm_WBT_Inlet报警
        private void FiberLaser_CallBack_Alarm_WBT_Inlet(DradaVan.ModuleEnum mod, bool isOn)
        {
            // Inlet water temperature alarm per module, with the same first-report and on-change
            // logging rule.
            if (mod != DradaVan.ModuleEnum.MotherBoard)//如果不是主控板
            {
                if (FiberLaser.alarmTimes[mod].WBT_Inlet_3000A == null)
                {
                    if (isOn)
                    {
                        // Recorded through myLED_WBT_Inlet, the indicator shared by all modules
                        // for this alarm.
                        SaveRecord_Alarm(mod, myLED_WBT_Inlet, isOn);
                    }
                    FiberLaser.alarmTimes[mod].WBT_Inlet_3000A = isOn;
                }
                else
                {
                    //是否需要报警记录
                    if (FiberLaser.alarmTimes[mod].WBT_Inlet_3000A.Value != isOn)
                    {
                        //报警时记录
                        SaveRecord_Alarm(mod, myLED_WBT_Inlet, isOn);
                        FiberLaser.alarmTimes[mod].WBT_Inlet_3000A = isOn;
                    }
                }
            }
            //Title显示
            Refresh_Alarm_WBT_Inlet();
        }

        //记录FiberLaser_CallBack_Alarm_WBT_Outlet报警
        private void FiberLaser_CallBack_Alarm_WBT_Outlet(DradaVan.ModuleEnum mod, bool isOn)
        {
            // Outlet counterpart of the inlet handler, kept in WBT_Outlet_3000A for each module.
            if (mod != DradaVan.ModuleEnum.MotherBoard)//如果不是主控板
            {
                if (FiberLaser.alarmTimes[mod].WBT_Outlet_3000A == null)
                {
                    if (isOn)
                    {
                        // Recorded only when the first report is active.
                        SaveRecord_Alarm(mod, myLED_WBT_Outlet, isOn);
                    }
                    FiberLaser.alarmTimes[mod].WBT_Outlet_3000A = isOn;
                }
                else
                {
                    //是否需要报警记录
                    if (FiberLaser.alarmTimes[mod].WBT_Outlet_3000A.Value != isOn)
                    {
                        //报警时记录
                        SaveRecord_Alarm(mod, myLED_WBT_Outlet, isOn);
                        FiberLaser.alarmTimes[mod].WBT_Outlet_3000A = isOn;
                    }
                }
            }
            //Title显示
            Refresh_Alarm_WBT_Outlet();
        }

        //记录FiberLaser_CallBack_Alarm_SeedWBT_Inlet报警
        private void FiberLaser_CallBack_Alarm_SeedWBT_Inlet(DradaVan.ModuleEnum mod, bool isOn)
        {
            // Seed-stage inlet alarm, following the same per-module, edge-triggered pattern.
            if (mod != DradaVan.ModuleEnum.MotherBoard)//如果不是主控板
            {
                if (FiberLaser.alarmTimes[mod].SeedWBT_Inlet_3000A == null)
                {
                    if (isOn)
                    {
                        // Recorded through myLED_SeedWBT_Inlet.
                        SaveRecord_Alarm(mod, myLED_SeedWBT_Inlet, isOn);
                    }
                    FiberLaser.alarmTimes[mod].SeedWBT_Inlet_3000A = isOn;
                }
                else
                {
                    //是否需要报警记录
                    if (FiberLaser.alarmTimes[mod].SeedWBT_Inlet_3000A.Value != isOn)
                    {
                        //报警时记录
                        SaveRecord_Alarm(mod, myLED_SeedWBT_Inlet, isOn);
                        FiberLaser.alarmTimes[mod].SeedWBT_Inlet_3000A = isOn;
                    }
                }
            }
            //Title显示
            Refresh_Alarm_SeedWBT_Inlet();
        }

        //记录FiberLaser_CallBack_Alarm_SeedWBT_Outlet报警
        private void FiberLaser_CallBack_Alarm_SeedWBT_Outlet(DradaVan.ModuleEnum mod, bool isOn)
        {
            // Seed-stage outlet alarm. The refresh after the branch runs even for motherboard
            // reports, which change no flag.
            if (mod != DradaVan.ModuleEnum.MotherBoard)//如果不是主控板
            {
                if (FiberLaser.alarmTimes[mod].SeedWBT_Outlet_3000A == null)
                {
                    if (isOn)
                    {
                        // Recorded through myLED_SeedWBT_Outlet.
                        SaveRecord_Alarm(mod, myLED_SeedWBT_Outlet, isOn);
                    }
                    FiberLaser.alarmTimes[mod].SeedWBT_Outlet_3000A = isOn;
                }
                else
                {
                    //是否需要报警记录
                    if (FiberLaser.alarmTimes[mod].SeedWBT_Outlet_3000A.Value != isOn)
                    {
                        //报警时记录
                        SaveRecord_Alarm(mod, myLED_SeedWBT_Outlet, isOn);
                        FiberLaser.alarmTimes[mod].SeedWBT_Outlet_3000A = isOn;
                    }
                }
            }
            //Title显示
            Refresh_Alarm_SeedWBT_Outlet();
        }

        //记录FiberLaser_CallBack_Alarm_FPGA_LoadFailed报警
        private void FiberLaser_CallBack_Alarm_FPGA_LoadFailed(DradaVan.ModuleEnum mod, bool isOn)
        {
            // FPGA load failures are logged with a text label instead of an LED. The label is
            // built only when a record is actually written.
            if (mod != DradaVan.ModuleEnum.MotherBoard)//如果不是主控板
            {
                if (FiberLaser.alarmTimes[mod].FPGA_LoadFailed_3000B == null)
                {
                    if (isOn)
                    {
                        // Label in the current UI language. It is built separately in both
                        // branches, so a wording change has to be made twice.
                        string str = "FPGA加载";
                        if (MainWindow.isEnglish == true)
                        {
                            str = "FPGA loading";
                        }
                        // Written only when the first report shows the failure as active.
                        SaveRecord_Alarm(mod, str, isOn);
                    }
                    FiberLaser.alarmTimes[mod].FPGA_LoadFailed_3000B = isOn;
                }
                else
                {
                    //是否需要报警记录
                    if (FiberLaser.alarmTimes[mod].FPGA_LoadFailed_3000B.Value != isOn)
                    {
                        //报警时记录
                        string str = "FPGA加载";
                        // Same label choice for the change branch, which logs both the onset and
                        // the recovery.
                        if (MainWindow.isEnglish == true)
                        {
                            str = "FPGA loading";
                        }
                        SaveRecord_Alarm(mod, str, isOn);
                        FiberLaser.alarmTimes[mod].FPGA_LoadFailed_3000B = isOn;
                    }
                }
            }
            //Title显示
            Refresh_Alarm_FPGA_Load_or_HandShake();
        }

        //记录FiberLaser_CallBack_Alarm_FPGA_HandShakeFailed报警
        private void FiberLaser_CallBack_Alarm_FPGA_HandShakeFailed(DradaVan.ModuleEnum mod, bool isOn)
        {
            // Handshake failures share one summary refresh with load failures. Either flag can
            // drive the same combined indicator.
            if (mod != DradaVan.ModuleEnum.MotherBoard)//如果不是主控板
            {
                if (FiberLaser.alarmTimes[mod].FPGA_HandShakeFailed_3000B == null)
                {
                    if (isOn)
                    {
                        // Text label for the first-report record, chosen from
                        // MainWindow.isEnglish.
                        string str = "FPGA握手";
                        if (MainWindow.isEnglish == true)
                        {
                            str = "FPGA handshake";
                        }
                        SaveRecord_Alarm(mod, str, isOn);
                    }
                    FiberLaser.alarmTimes[mod].FPGA_HandShakeFailed_3000B = isOn;
                }
                else
                {
                    //是否需要报警记录
                    if (FiberLaser.alarmTimes[mod].FPGA_HandShakeFailed_3000B.Value != isOn)
                    {
                        //报警时记录
                        string str = "FPGA握手";
                        if (MainWindow.isEnglish == true)
                        {
                            str = "FPGA handshake";
                        }
                        // Record for a flip of the handshake state, followed by storing the new
                        // state.
                        SaveRecord_Alarm(mod, str, isOn);
                        FiberLaser.alarmTimes[mod].FPGA_HandShakeFailed_3000B = isOn;
                    }
                }
            }
            //Title显示
            Refresh_Alarm_FPGA_Load_or_HandShake();
        }

        //记录FiberLaser_CallBack_Alarm_PD1报警
        private void FiberLaser_CallBack_Alarm_PD1(DradaVan.ModuleEnum mod, int num, bool isAlarm)
        {
        }

        //记录FiberLaser_CallBack_Alarm_PD报警
        private void FiberLaser_CallBack_Alarm_PD(DradaVan.ModuleEnum mod, int num, bool isAlarm)
        {
            // Photodiode alarms are logged through log_CallBack instead of SaveRecord. The
            // decision to log is separated from the logging itself through isSave.
            if (mod != DradaVan.ModuleEnum.MotherBoard)//如果不是主控板
            {
                // isSave only becomes true on a first active report or on a state change.
                // Otherwise the dispatcher call is skipped completely.
                bool isSave = false;
                // num is one-based and selects entry num - 1 of the module's PD_3000B array, so
                // num must lie between 1 and the array length. For example, num 5 uses index 4.
                if (FiberLaser.alarmTimes[mod].PD_3000B[num - 1] == null)
                {
                    if (isAlarm)
                    {
                        isSave = true;
                    }
                    // The first state is stored whether or not it is active, as in the other
                    // handlers.
                    FiberLaser.alarmTimes[mod].PD_3000B[num - 1] = isAlarm;
                }
                else
                {
                    //是否需要报警记录
                    if (FiberLaser.alarmTimes[mod].PD_3000B[num - 1].Value != isAlarm)
                    {
                        //报警时记录
                        isSave = true;
                        // The new state is stored before logging, because the logging runs later
                        // inside the dispatcher call.
                        FiberLaser.alarmTimes[mod].PD_3000B[num - 1] = isAlarm;
                    }
                }
                // The message is built and sent on the UI thread, because the fallback name is
                // read from an LED control.
                if (isSave)
                {
                    Dispatcher.Invoke(new Action(() =>
                    {
                        // The default name covers diodes 5, 6 and 8. The other diodes replace it
                        // with their LED text.
                        string name = "回光";
                        if (MainWindow.isEnglish == true)
                        {
                            name = "Backlight";
                        }
                        string msg;
                        // Diodes 8, 5 and 6 get fixed messages. Example: num 8 with isAlarm true
                        // logs the super-intensity message as an Alarm, and num 6 logs its message
                        // as a Warning.
                        if (num == 8)
                        {
                            msg = "超强回光报警";
                            if (MainWindow.isEnglish == true)
                            {
                                msg = "Super-Intensity Backlight Alarm";
                            }
                        }
                        else if (num == 5)
                        {
                            // Diode 5 is logged as an ordinary alarm with the shared name.
                            msg = "回光报警";
                            if (MainWindow.isEnglish == true)
                            {
                                msg = "Backlight Alarm";
                            }
                        }
                        else if (num == 6)
                        {
                            // Diode 6 is the only diode treated as a warning. Both its raise and
                            // its clear use the warning log types below.
                            msg = "回光过强预警";
                            if (MainWindow.isEnglish == true)
                            {
                                msg = "Early Warning of Backlight";
                            }
                        }
                        else
                        {
                            // Any other diode number is resolved by name to the control "myLED_PD"
                            // + num + "_Single" inside grid_PD_Single. Its displayed text becomes
                            // the logged name. Example: num 3 looks up myLED_PD3_Single.
                            MyLED led = grid_PD_Single.FindName("myLED_PD" + num + "_Single") as MyLED;
                            name = led.Text;
                            // The message is empty for these diodes, so the LED text alone
                            // identifies the alarm.
                            msg = "";
                        }

                        // An active state is logged as a raise, an inactive one as a removal, so
                        // every logged onset can later be matched by a clear.
                        if (isAlarm == true)
                        {
                            if (log_CallBack != null)
                            {
                                // Only diode 6 raises a Warning. Every other diode number raises
                                // an Alarm.
                                if (num == 6)
                                {
                                    log_CallBack(mod, logType.Warning, name, msg);
                                }
                                else
                                {
                                    log_CallBack(mod, logType.Alarm, name, msg);
                                }
                            }
                        }
                        else
                        {
                            // A clear uses the log type matching the raise, so a warning is
                            // removed as a warning and an alarm as an alarm.
                            if (log_CallBack != null)
                            {
                                if (num == 6)
                                {
                                    log_CallBack(mod, logType.Remove_Warning, name, msg);
                                }
                                else
                                {
                                    log_CallBack(mod, logType.Remove_Alarm, name, msg);
                                }

                            }
                        }

                    }));
                }
            }
            //Title显示
            Refresh_Alarm_PD(num);
            // After the per-diode refresh, the forward-light display is refreshed as well, on
            // every call and for every diode number.
            Refresh_Alarm_ForwardLight();
        }

        //记录FiberLaser_CallBack_Power_DC报警
        private void FiberLaser_CallBack_Alarm_Power_DC(DradaVan.ModuleEnum mod, bool isOn)
        {
            // The DC supply flag is only tracked here. No record is written on either branch, and
            // the over-voltage refresh alone reflects the state.
            if (mod != DradaVan.ModuleEnum.MotherBoard)//如果不是主控板
            {
                if (FiberLaser.alarmTimes[mod].Power_DC_3000B == null)
                {
                    // The first report is stored as is, whether active or not.
                    FiberLaser.alarmTimes[mod].Power_DC_3000B = isOn;
                }
                else
                {
                    // The flag is updated only on a change, which leaves the stored value the same
                    // as a plain assignment would.
                    if (FiberLaser.alarmTimes[mod].Power_DC_3000B.Value != isOn)
                    {
                        FiberLaser.alarmTimes[mod].Power_DC_3000B = isOn;
                    }
                }
            }
            //Title显示
            Refresh_Alarm_OverVoltage();
        }

        //记录FiberLaser_CallBack_Power_DC1报警
        private void FiberLaser_CallBack_Alarm_Power_DC1(DradaVan.ModuleEnum mod, bool isOn)
        {
            // Unlike the other module handlers, both the flag handling and the refresh sit inside
            // this check, so a motherboard report does nothing at all.
            if (mod != DradaVan.ModuleEnum.MotherBoard)//如果不是主控板
            {
                // The label is built on every non-motherboard call, before it is known whether a
                // record will be written.
                string str = "主电源电压DC1";
                if (MainWindow.isEnglish == true)
                {
                    str = "Main supply voltage DC1";
                }
                // Null means the first report for this module. An active first report is logged,
                // and an inactive one is only stored.
                if (FiberLaser.alarmTimes[mod].Power_DC1_3000B == null)
                {
                    if (isOn)
                    {
                        // Logged under the DC1 supply label in the current UI language.
                        SaveRecord_Alarm(mod, str, isOn);
                    }
                    FiberLaser.alarmTimes[mod].Power_DC1_3000B = isOn;
                }
                else
                {
                    //是否需要报警记录
                    if (FiberLaser.alarmTimes[mod].Power_DC1_3000B.Value != isOn)
                    {
                        //报警时记录
                        SaveRecord_Alarm(mod, str, isOn);
                        // Stored after the record so repeated identical reports stay silent until
                        // the state flips.
                        FiberLaser.alarmTimes[mod].Power_DC1_3000B = isOn;
                    }
                }
                //Title显示
                Refresh_Alarm_OverVoltage_Single();
            }

        }

        #endregion
    }
}
