/*
 * Turns boolean alarm and warning reports from the laser's modules into log records and indicator
 * colours on the monitor view. Each handler keeps the last reported state in a nullable field on
 * FiberLaser.mainBoard_AlarmTimes. That field is null until the first report, which is recorded
 * only when it is a raise; after that, a record is written only when a report differs from the
 * stored value. The forward-light, total PD, communication and light-emission handlers build a
 * label from MainWindow.isEnglish and then call a Refresh_ method. The WBT, temperature, CPST and
 * OMH handlers instead repaint their LED and bar through the Dispatcher and pass the LED control
 * to the record call.
 */
using DradaVan;
using RalriNia.UserCtrl;
using System;
using System.Windows;
using System.Windows.Controls;
using RalriNia.MyClass;
using NPOI.HSSF.UserModel;
using NPOI.HPSF;
using NPOI.SS.Formula.Functions;

namespace RalriNia.AppCtrl
{
    using DradaVan = global::DradaVan.DradaVan;

    /// <summary>
    /// MyMonitor.xaml 的交互逻辑
    /// </summary>
    public partial class MyMonitor : UserControl
    {
        /// <summary>
        /// Records forward-light PD voltage alarms for up to twelve combiner channels. The
        /// reporting module selects both the channel and its nullable ForwardLightN field. A record
        /// is written when the first report is a raise, or when a later report differs from the
        /// stored state. The refresh at the end runs on every call, including calls from modules
        /// that match none of the twelve branches.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_CombinerForwardLight(DradaVan.ModuleEnum mod, bool value)
        {
            // The label ends with an open parenthesis. Each branch appends a channel number and a
            // closing ")", so a report for Module_3 gives "...(Module 3)".
            string str_specificName = "合束器前向光PD电压(模块";
            // Language is read on every call, so switching MainWindow.isEnglish changes the label
            // only for records written after the switch.
            if (MainWindow.isEnglish)
            {
                str_specificName = "Forward Optical PD Voltage of the Beam Combiner (Module ";
            }
            // When FiberLaser.IsMFMC_10K_MFSC() returns true, this block replaces whatever the
            // language step chose, which is why it repeats its own isEnglish test. In English, a
            // Module_3 report then yields "Forward Optical PD Voltage of the Beam Combiner (PD
            // 3)".
            if (FiberLaser.IsMFMC_10K_MFSC())
            {
                str_specificName = "合束器前向光PD电压(PD";
                if (MainWindow.isEnglish)
                {
                    str_specificName = "Forward Optical PD Voltage of the Beam Combiner (PD ";
                }
            }
            // Channel numbers follow the module: Module_1 maps to 1, Module_2 to 2, and so on
            // up to Module_12, which maps to 12. The ForwardLightN field follows that number,
            // not the enum name.
            if (mod == DradaVan.ModuleEnum.Module_1)
            {
                // A null field means no report has been stored for this channel yet, so the first
                // report is handled apart from later changes.
                if (FiberLaser.mainBoard_AlarmTimes.ForwardLight1 == null)
                {
                    //报警时添加记录
                    if(value)
                    {
                        // Every forward-light record is filed under MainCtrlBoard, not under the reporting
                        // module. The channel can only be identified from the label suffix.
                        SaveRecord_Alarm(DradaVan.ModuleEnum.MainCtrlBoard, (str_specificName + "1)"), value);
                    }
                    // The first report is stored even when it is false, so a channel that starts
                    // clear writes no record, and a later true is caught by the change test below.
                    // Example: reports false, false, true, false give records only at the true and
                    // at the final false.
                    FiberLaser.mainBoard_AlarmTimes.ForwardLight1 = value;
                }
                else
                {
                    // After the first report, only a change of state is recorded; repeated
                    // identical reports leave both the log and the field untouched.
                    if (FiberLaser.mainBoard_AlarmTimes.ForwardLight1.Value != value)
                    {
                        // The new value is passed along, so SaveRecord_Alarm is called for a
                        // clearing edge (true to false) as well as for a raising edge.
                        SaveRecord_Alarm(DradaVan.ModuleEnum.MainCtrlBoard, (str_specificName + "1)"), value);
                        // The field is updated after the record call, so if SaveRecord_Alarm
                        // throws, the old state stays and the same change is tried again on the
                        // next report.
                        FiberLaser.mainBoard_AlarmTimes.ForwardLight1 = value;
                    }
                }
            }
            // Module_2 uses channel 2 and the ForwardLight2 field.
            if (mod == DradaVan.ModuleEnum.Module_2)
            {
                // A first Module_2 raise writes a record labelled with suffix "2)" and stores
                // true; a first false stores false silently.
                if (FiberLaser.mainBoard_AlarmTimes.ForwardLight2 == null)
                {
                    //报警时添加记录
                    if (value)
                    {
                        SaveRecord_Alarm(DradaVan.ModuleEnum.MainCtrlBoard, (str_specificName + "2)"), value);
                    }
                    FiberLaser.mainBoard_AlarmTimes.ForwardLight2 = value;
                }
                else
                {
                    // A repeated Module_2 value is dropped here; only a flip between true and
                    // false is recorded.
                    if (FiberLaser.mainBoard_AlarmTimes.ForwardLight2.Value != value)
                    {
                        SaveRecord_Alarm(DradaVan.ModuleEnum.MainCtrlBoard, (str_specificName + "2)"), value);
                        FiberLaser.mainBoard_AlarmTimes.ForwardLight2 = value;
                    }
                }
            }
            // Module_3 through Module_12 repeat the same steps. Nothing here loops over channels,
            // so a new channel needs its own branch with a matching label suffix and ForwardLightN
            // field.
            if (mod == DradaVan.ModuleEnum.Module_3)
            {
                if (FiberLaser.mainBoard_AlarmTimes.ForwardLight3 == null)
                {
                    //报警时添加记录
                    if (value)
                    {
                        SaveRecord_Alarm(DradaVan.ModuleEnum.MainCtrlBoard, (str_specificName + "3)"), value);
                    }
                    FiberLaser.mainBoard_AlarmTimes.ForwardLight3 = value;
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.ForwardLight3.Value != value)
                    {
                        SaveRecord_Alarm(DradaVan.ModuleEnum.MainCtrlBoard, (str_specificName + "3)"), value);
                        FiberLaser.mainBoard_AlarmTimes.ForwardLight3 = value;
                    }
                }
            }
            if (mod == DradaVan.ModuleEnum.Module_4)
            {
                if (FiberLaser.mainBoard_AlarmTimes.ForwardLight4 == null)
                {
                    //报警时添加记录
                    if (value)
                    {
                        SaveRecord_Alarm(DradaVan.ModuleEnum.MainCtrlBoard, (str_specificName + "4)"), value);
                    }
                    FiberLaser.mainBoard_AlarmTimes.ForwardLight4 = value;
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.ForwardLight4.Value != value)
                    {
                        SaveRecord_Alarm(DradaVan.ModuleEnum.MainCtrlBoard, (str_specificName + "4)"), value);
                        FiberLaser.mainBoard_AlarmTimes.ForwardLight4 = value;
                    }
                }
            }
            if (mod == DradaVan.ModuleEnum.Module_5)
            {
                if (FiberLaser.mainBoard_AlarmTimes.ForwardLight5 == null)
                {
                    //报警时添加记录
                    if (value)
                    {
                        SaveRecord_Alarm(DradaVan.ModuleEnum.MainCtrlBoard, (str_specificName + "5)"), value);
                    }
                    FiberLaser.mainBoard_AlarmTimes.ForwardLight5 = value;
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.ForwardLight5.Value != value)
                    {
                        SaveRecord_Alarm(DradaVan.ModuleEnum.MainCtrlBoard, (str_specificName + "5)"), value);
                        FiberLaser.mainBoard_AlarmTimes.ForwardLight5 = value;
                    }
                }
            }
            // As with every channel, the record is filed under MainCtrlBoard, so two channels
            // differ in the log only by the "6)"-style suffix.
            if (mod == DradaVan.ModuleEnum.Module_6)
            {
                if (FiberLaser.mainBoard_AlarmTimes.ForwardLight6 == null)
                {
                    //报警时添加记录
                    if (value)
                    {
                        SaveRecord_Alarm(DradaVan.ModuleEnum.MainCtrlBoard, (str_specificName + "6)"), value);
                    }
                    FiberLaser.mainBoard_AlarmTimes.ForwardLight6 = value;
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.ForwardLight6.Value != value)
                    {
                        SaveRecord_Alarm(DradaVan.ModuleEnum.MainCtrlBoard, (str_specificName + "6)"), value);
                        FiberLaser.mainBoard_AlarmTimes.ForwardLight6 = value;
                    }
                }
            }
            if (mod == DradaVan.ModuleEnum.Module_7)
            {
                if (FiberLaser.mainBoard_AlarmTimes.ForwardLight7 == null)
                {
                    //报警时添加记录
                    if (value)
                    {
                        SaveRecord_Alarm(DradaVan.ModuleEnum.MainCtrlBoard, (str_specificName + "7)"), value);
                    }
                    FiberLaser.mainBoard_AlarmTimes.ForwardLight7 = value;
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.ForwardLight7.Value != value)
                    {
                        SaveRecord_Alarm(DradaVan.ModuleEnum.MainCtrlBoard, (str_specificName + "7)"), value);
                        FiberLaser.mainBoard_AlarmTimes.ForwardLight7 = value;
                    }
                }
            }
            if (mod == DradaVan.ModuleEnum.Module_8)
            {
                if (FiberLaser.mainBoard_AlarmTimes.ForwardLight8 == null)
                {
                    //报警时添加记录
                    if (value)
                    {
                        SaveRecord_Alarm(DradaVan.ModuleEnum.MainCtrlBoard, (str_specificName + "8)"), value);
                    }
                    FiberLaser.mainBoard_AlarmTimes.ForwardLight8 = value;
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.ForwardLight8.Value != value)
                    {
                        SaveRecord_Alarm(DradaVan.ModuleEnum.MainCtrlBoard, (str_specificName + "8)"), value);
                        FiberLaser.mainBoard_AlarmTimes.ForwardLight8 = value;
                    }
                }
            }
            if (mod == DradaVan.ModuleEnum.Module_9)
            {
                if (FiberLaser.mainBoard_AlarmTimes.ForwardLight9 == null)
                {
                    //报警时添加记录
                    if (value)
                    {
                        SaveRecord_Alarm(DradaVan.ModuleEnum.MainCtrlBoard, (str_specificName + "9)"), value);
                    }
                    FiberLaser.mainBoard_AlarmTimes.ForwardLight9 = value;
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.ForwardLight9.Value != value)
                    {
                        SaveRecord_Alarm(DradaVan.ModuleEnum.MainCtrlBoard, (str_specificName + "9)"), value);
                        FiberLaser.mainBoard_AlarmTimes.ForwardLight9 = value;
                    }
                }
            }
            // From Module_10 on, the suffix has two digits, as in "(PD 10)" or "(Module 10)".
            if (mod == DradaVan.ModuleEnum.Module_10)
            {
                if (FiberLaser.mainBoard_AlarmTimes.ForwardLight10 == null)
                {
                    //报警时添加记录
                    if (value)
                    {
                        SaveRecord_Alarm(DradaVan.ModuleEnum.MainCtrlBoard, (str_specificName + "10)"), value);
                    }
                    FiberLaser.mainBoard_AlarmTimes.ForwardLight10 = value;
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.ForwardLight10.Value != value)
                    {
                        SaveRecord_Alarm(DradaVan.ModuleEnum.MainCtrlBoard, (str_specificName + "10)"), value);
                        FiberLaser.mainBoard_AlarmTimes.ForwardLight10 = value;
                    }
                }
            }
            if (mod == DradaVan.ModuleEnum.Module_11)
            {
                if (FiberLaser.mainBoard_AlarmTimes.ForwardLight11 == null)
                {
                    //报警时添加记录
                    if (value)
                    {
                        SaveRecord_Alarm(DradaVan.ModuleEnum.MainCtrlBoard, (str_specificName + "11)"), value);
                    }
                    FiberLaser.mainBoard_AlarmTimes.ForwardLight11 = value;
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.ForwardLight11.Value != value)
                    {
                        SaveRecord_Alarm(DradaVan.ModuleEnum.MainCtrlBoard, (str_specificName + "11)"), value);
                        FiberLaser.mainBoard_AlarmTimes.ForwardLight11 = value;
                    }
                }
            }
            // Module_12 is the highest channel this handler stores; any module matched by none of
            // the twelve branches changes nothing and only reaches the refresh.
            if (mod == DradaVan.ModuleEnum.Module_12)
            {
                if (FiberLaser.mainBoard_AlarmTimes.ForwardLight12 == null)
                {
                    //报警时添加记录
                    if (value)
                    {
                        SaveRecord_Alarm(DradaVan.ModuleEnum.MainCtrlBoard, (str_specificName + "12)"), value);
                    }
                    FiberLaser.mainBoard_AlarmTimes.ForwardLight12 = value;
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.ForwardLight12.Value != value)
                    {
                        SaveRecord_Alarm(DradaVan.ModuleEnum.MainCtrlBoard, (str_specificName + "12)"), value);
                        FiberLaser.mainBoard_AlarmTimes.ForwardLight12 = value;
                    }
                }
            }
            // Called on every report, including duplicates and unmatched modules, so the
            // forward-light display is refreshed even when no field changed.
            Refresh_Alarm_CombinerForwardLight();
        }

        /// <summary>
        /// Handles the total combiner PD alarm. Only MainCtrlBoard reports are recorded; reports from any
        /// other module are dropped, but they still trigger the refresh below.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_Combiner_PD(DradaVan.ModuleEnum mod, bool value)
        {
            if (mod == DradaVan.ModuleEnum.MainCtrlBoard)
            {

                // The total label has no channel suffix, since a single Combiner_PD field covers
                // it.
                string str_specificName = "合束器前向光PD电压(总)";
                if (MainWindow.isEnglish)
                {
                    str_specificName = "Forward Optical PD Voltage of Beam Combiner (Total)";
                }
                // Same first-report rule as the channels: a null Combiner_PD stores the first
                // value and records it only if it is a raise.
                if (FiberLaser.mainBoard_AlarmTimes.Combiner_PD == null)
                {
                    //报警时添加记录
                    if (value)
                    {
                        // Unlike the per-channel alarms, the passed mod is used, and it is always
                        // MainCtrlBoard here.
                        SaveRecord_Alarm(mod, str_specificName, value);
                    }
                    FiberLaser.mainBoard_AlarmTimes.Combiner_PD = value;
                }
                else
                {
                    // Later reports are recorded only on a change. Example: stored true and a
                    // report of false gives one record, then Combiner_PD becomes false.
                    if (FiberLaser.mainBoard_AlarmTimes.Combiner_PD.Value != value)
                    {
                        SaveRecord_Alarm(mod, str_specificName, value);
                        FiberLaser.mainBoard_AlarmTimes.Combiner_PD = value;
                    }
                }
            }
            // The refresh runs outside the MainCtrlBoard check, so it also runs for ignored modules.
            Refresh_Alarm_CombinerForwardLight();
        }

        /// <summary>
        /// Records communication faults for Module_1 through Module_12, each in its own
        /// Communication_ModN field. Unlike the forward-light handler, records are filed under the
        /// reporting module itself, so the shared label carries no number. After any report,
        /// including one from a module without a branch, Refresh_Alarm_Communication runs.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_Communication_Mod(DradaVan.ModuleEnum mod, bool value)
        {
            // One label serves every module; the module identity travels in the mod argument
            // handed to SaveRecord_Alarm.
            string str_specificName = "通讯异常";
            if (MainWindow.isEnglish)
            {
                str_specificName = "Communication exception";
            }
            // Module_N is stored in Communication_ModN.
            if (mod == DradaVan.ModuleEnum.Module_1)
            {
                if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod1 == null)
                {
                    //报警时添加记录
                    if (value)
                    {
                        // Here mod is passed through, so a first Module_1 raise is recorded under
                        // Module_1 rather than under MainCtrlBoard.
                        SaveRecord_Alarm(mod, str_specificName, value);
                    }
                    // Example: a first report of false stores false and writes nothing; a
                    // following true differs and is recorded in the else branch.
                    FiberLaser.mainBoard_AlarmTimes.Communication_Mod1 = value;
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod1.Value != value)
                    {
                        // Each state change is recorded before the field is updated; if the call
                        // throws, the field keeps its old value.
                        SaveRecord_Alarm(mod, str_specificName, value);
                        FiberLaser.mainBoard_AlarmTimes.Communication_Mod1 = value;
                    }
                }
            }
            if (mod == DradaVan.ModuleEnum.Module_2)
            {
                if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod2 == null)
                {
                    //报警时添加记录
                    if (value)
                    {
                        SaveRecord_Alarm(mod, str_specificName, value);
                    }
                    FiberLaser.mainBoard_AlarmTimes.Communication_Mod2 = value;
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod2.Value != value)
                    {
                        SaveRecord_Alarm(mod, str_specificName, value);
                        FiberLaser.mainBoard_AlarmTimes.Communication_Mod2 = value;
                    }
                }
            }
            if (mod == DradaVan.ModuleEnum.Module_3)
            {
                if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod3 == null)
                {
                    //报警时添加记录
                    if (value)
                    {
                        SaveRecord_Alarm(mod, str_specificName, value);
                    }
                    FiberLaser.mainBoard_AlarmTimes.Communication_Mod3 = value;
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod3.Value != value)
                    {
                        SaveRecord_Alarm(mod, str_specificName, value);
                        FiberLaser.mainBoard_AlarmTimes.Communication_Mod3 = value;
                    }
                }
            }
            if (mod == DradaVan.ModuleEnum.Module_4)
            {
                if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod4 == null)
                {
                    //报警时添加记录
                    if (value)
                    {
                        SaveRecord_Alarm(mod, str_specificName, value);
                    }
                    FiberLaser.mainBoard_AlarmTimes.Communication_Mod4 = value;
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod4.Value != value)
                    {
                        SaveRecord_Alarm(mod, str_specificName, value);
                        FiberLaser.mainBoard_AlarmTimes.Communication_Mod4 = value;
                    }
                }
            }
            if (mod == DradaVan.ModuleEnum.Module_5)
            {
                if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod5 == null)
                {
                    //报警时添加记录
                    if (value)
                    {
                        SaveRecord_Alarm(mod, str_specificName, value);
                    }
                    FiberLaser.mainBoard_AlarmTimes.Communication_Mod5 = value;
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod5.Value != value)
                    {
                        SaveRecord_Alarm(mod, str_specificName, value);
                        FiberLaser.mainBoard_AlarmTimes.Communication_Mod5 = value;
                    }
                }
            }
            // Module_6 follows the same steps with Communication_Mod6; each module's state is
            // independent, so a fault on one does not affect another's record logic.
            if (mod == DradaVan.ModuleEnum.Module_6)
            {
                if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod6 == null)
                {
                    //报警时添加记录
                    if (value)
                    {
                        SaveRecord_Alarm(mod, str_specificName, value);
                    }
                    FiberLaser.mainBoard_AlarmTimes.Communication_Mod6 = value;
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod6.Value != value)
                    {
                        SaveRecord_Alarm(mod, str_specificName, value);
                        FiberLaser.mainBoard_AlarmTimes.Communication_Mod6 = value;
                    }
                }
            }
            if (mod == DradaVan.ModuleEnum.Module_7)
            {
                if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod7 == null)
                {
                    //报警时添加记录
                    if (value)
                    {
                        SaveRecord_Alarm(mod, str_specificName, value);
                    }
                    FiberLaser.mainBoard_AlarmTimes.Communication_Mod7 = value;
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod7.Value != value)
                    {
                        SaveRecord_Alarm(mod, str_specificName, value);
                        FiberLaser.mainBoard_AlarmTimes.Communication_Mod7 = value;
                    }
                }
            }
            if (mod == DradaVan.ModuleEnum.Module_8)
            {
                if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod8 == null)
                {
                    //报警时添加记录
                    if (value)
                    {
                        SaveRecord_Alarm(mod, str_specificName, value);
                    }
                    FiberLaser.mainBoard_AlarmTimes.Communication_Mod8 = value;
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod8.Value != value)
                    {
                        SaveRecord_Alarm(mod, str_specificName, value);
                        FiberLaser.mainBoard_AlarmTimes.Communication_Mod8 = value;
                    }
                }
            }
            if (mod == DradaVan.ModuleEnum.Module_9)
            {
                if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod9 == null)
                {
                    //报警时添加记录
                    if (value)
                    {
                        SaveRecord_Alarm(mod, str_specificName, value);
                    }
                    FiberLaser.mainBoard_AlarmTimes.Communication_Mod9 = value;
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod9.Value != value)
                    {
                        SaveRecord_Alarm(mod, str_specificName, value);
                        FiberLaser.mainBoard_AlarmTimes.Communication_Mod9 = value;
                    }
                }
            }
            // Module_10 through Module_12 repeat the pattern with their own Communication_ModN
            // fields.
            if (mod == DradaVan.ModuleEnum.Module_10)
            {
                if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod10 == null)
                {
                    //报警时添加记录
                    if (value)
                    {
                        SaveRecord_Alarm(mod, str_specificName, value);
                    }
                    FiberLaser.mainBoard_AlarmTimes.Communication_Mod10 = value;
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod10.Value != value)
                    {
                        SaveRecord_Alarm(mod, str_specificName, value);
                        FiberLaser.mainBoard_AlarmTimes.Communication_Mod10 = value;
                    }
                }
            }
            if (mod == DradaVan.ModuleEnum.Module_11)
            {
                if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod11 == null)
                {
                    //报警时添加记录
                    if (value)
                    {
                        SaveRecord_Alarm(mod, str_specificName, value);
                    }
                    FiberLaser.mainBoard_AlarmTimes.Communication_Mod11 = value;
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod11.Value != value)
                    {
                        SaveRecord_Alarm(mod, str_specificName, value);
                        FiberLaser.mainBoard_AlarmTimes.Communication_Mod11 = value;
                    }
                }
            }
            // Module_12 is the highest module this handler stores.
            if (mod == DradaVan.ModuleEnum.Module_12)
            {
                if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod12 == null)
                {
                    //报警时添加记录
                    if (value)
                    {
                        SaveRecord_Alarm(mod, str_specificName, value);
                    }
                    FiberLaser.mainBoard_AlarmTimes.Communication_Mod12 = value;
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod12.Value != value)
                    {
                        SaveRecord_Alarm(mod, str_specificName, value);
                        FiberLaser.mainBoard_AlarmTimes.Communication_Mod12 = value;
                    }
                }
            }
            // Runs on every call, including repeated values and modules that have no branch above.
            Refresh_Alarm_Communication();
        }

        /// <summary>
        /// Handles light-emission fault reports per module, using the same first-report and change
        /// rules as the communication faults. Branches exist from Module_1 through Module_7; any other module
        /// is only refreshed.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_Laser_Error(DradaVan.ModuleEnum mod, bool value)
        {
            // The same single label is used for every module; mod again supplies the module in the
            // record.
            string str_specificName = "出光异常";
            if (MainWindow.isEnglish)
            {
                str_specificName = "Abnormal light emission";
            }
            // Module_N is stored in Laser_Error_ModN.
            if (mod == DradaVan.ModuleEnum.Module_1)
            {
                // First report: a raise is recorded, and the value is stored either way so later
                // reports are compared against it.
                if (FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod1 == null)
                {
                    //报警时添加记录
                    if (value)
                    {
                        SaveRecord_Alarm(mod, str_specificName, value);
                    }
                    FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod1 = value;
                }
                else
                {
                    // A report equal to the stored value is dropped without a record; only a flip
                    // writes one.
                    if (FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod1.Value != value)
                    {
                        SaveRecord_Alarm(mod, str_specificName, value);
                        FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod1 = value;
                    }
                }
            }
            if (mod == DradaVan.ModuleEnum.Module_2)
            {
                if (FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod2 == null)
                {
                    //报警时添加记录
                    if (value)
                    {
                        SaveRecord_Alarm(mod, str_specificName, value);
                    }
                    FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod2 = value;
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod2.Value != value)
                    {
                        SaveRecord_Alarm(mod, str_specificName, value);
                        FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod2 = value;
                    }
                }
            }
            if (mod == DradaVan.ModuleEnum.Module_3)
            {
                if (FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod3 == null)
                {
                    //报警时添加记录
                    if (value)
                    {
                        SaveRecord_Alarm(mod, str_specificName, value);
                    }
                    FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod3 = value;
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod3.Value != value)
                    {
                        SaveRecord_Alarm(mod, str_specificName, value);
                        FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod3 = value;
                    }
                }
            }
            if (mod == DradaVan.ModuleEnum.Module_4)
            {
                if (FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod4 == null)
                {
                    //报警时添加记录
                    if (value)
                    {
                        SaveRecord_Alarm(mod, str_specificName, value);
                    }
                    FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod4 = value;
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod4.Value != value)
                    {
                        SaveRecord_Alarm(mod, str_specificName, value);
                        FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod4 = value;
                    }
                }
            }
            // Module_5 uses Laser_Error_Mod5 in the same way.
            if (mod == DradaVan.ModuleEnum.Module_5)
            {
                if (FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod5 == null)
                {
                    //报警时添加记录
                    if (value)
                    {
                        SaveRecord_Alarm(mod, str_specificName, value);
                    }
                    FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod5 = value;
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod5.Value != value)
                    {
                        SaveRecord_Alarm(mod, str_specificName, value);
                        FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod5 = value;
                    }
                }
            }
            if (mod == DradaVan.ModuleEnum.Module_6)
            {
                if (FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod6 == null)
                {
                    //报警时添加记录
                    if (value)
                    {
                        SaveRecord_Alarm(mod, str_specificName, value);
                    }
                    FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod6 = value;
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod6.Value != value)
                    {
                        SaveRecord_Alarm(mod, str_specificName, value);
                        FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod6 = value;
                    }
                }
            }
            // Module_7 is the last module with a Laser_Error field here; reports from Module_8 to
            // Module_12 leave state unchanged and only trigger the refresh.
            if (mod == DradaVan.ModuleEnum.Module_7)
            {
                if (FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod7 == null)
                {
                    //报警时添加记录
                    if (value)
                    {
                        SaveRecord_Alarm(mod, str_specificName, value);
                    }
                    FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod7 = value;
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod7.Value != value)
                    {
                        SaveRecord_Alarm(mod, str_specificName, value);
                        FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod7 = value;
                    }
                }
            }
            // The refresh runs for every report, even for modules that have no branch above.
            Refresh_Alarm_LaserError();
        }


        /// <summary>
        /// Handles the combiner WBT alarm. Only MainCtrlBoard reports are used. The indicator is repainted on
        /// every report, while a log record is written only on a first raise or a change.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_Combiner_WBT(DradaVan.ModuleEnum mod, bool value)
        {
            // Only MainCtrlBoard reports are acted on. This handler has no Refresh_ call, so the
            // direct repaint below is its only display update.
            if (mod == DradaVan.ModuleEnum.MainCtrlBoard)
            {
                // Dispatcher.Invoke runs the repaint on the control's UI thread and blocks until
                // it finishes, which lets the callback run on any thread. The colour is set before
                // the state check, so it follows every report, duplicates included.
                this.Dispatcher.Invoke(new Action(() =>
                {
                    // True paints both the LED and the bar red, and false paints both green; the
                    // two are set together in this block.
                    if (value)
                    {
                        myLED_CombinerWBT.Red();
                        bar_CombinerWBT.Red();
                    }
                    else
                    {
                        myLED_CombinerWBT.Green();
                        bar_CombinerWBT.Green();
                    }
                }));
                // A null Combiner_WBT means no report has been stored yet; the first one is stored
                // whatever its value.
                if (FiberLaser.mainBoard_AlarmTimes.Combiner_WBT == null)
                {
                    //报警时添加记录
                    if (value)
                    {
                        // This overload takes the LED control instead of a text label, so no
                        // localized string is built in this handler.
                        SaveRecord_Alarm(mod, myLED_CombinerWBT, value);
                    }
                    FiberLaser.mainBoard_AlarmTimes.Combiner_WBT = value;
                }
                else
                {
                    // After the first report, only a value that differs from Combiner_WBT writes a
                    // record; the repaint above has already run either way.
                    if (FiberLaser.mainBoard_AlarmTimes.Combiner_WBT.Value != value)
                    {
                        SaveRecord_Alarm(mod, myLED_CombinerWBT, value);
                        FiberLaser.mainBoard_AlarmTimes.Combiner_WBT = value;
                    }
                }
            }
        }
        /// <summary>
        /// Handles the combiner temperature 1 alarm with the same pattern as WBT: red or green on
        /// every MainCtrlBoard report, and a record on a first raise or any change.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_CombinerT1(DradaVan.ModuleEnum mod, bool value)
        {
            // Only MainCtrlBoard reports are used; no Refresh_ method is called here.
            if (mod == DradaVan.ModuleEnum.MainCtrlBoard)
            {
                // The repaint runs synchronously on the UI thread and happens on every report,
                // before the record logic.
                this.Dispatcher.Invoke(new Action(() =>
                {
                    if (value)
                    {
                        myLED_CombinerTemp1.Red();
                        bar_CombinerTemp1.Red();
                    }
                    else
                    {
                        myLED_CombinerTemp1.Green();
                        bar_CombinerTemp1.Green();
                    }
                }));
                // Example: first report true records and stores true; a second true records
                // nothing; a following false records the clear and stores false.
                if (FiberLaser.mainBoard_AlarmTimes.CombinerT1 == null)
                {
                    //报警时添加记录
                    if (value)
                    {
                        // The temperature 1 LED control is passed as the record's label source.
                        SaveRecord_Alarm(mod, myLED_CombinerTemp1, value);
                    }
                    FiberLaser.mainBoard_AlarmTimes.CombinerT1 = value;
                }
                else
                {
                    // The record is written before CombinerT1 is updated, so a throwing record
                    // call leaves the old state in place.
                    if (FiberLaser.mainBoard_AlarmTimes.CombinerT1.Value != value)
                    {
                        SaveRecord_Alarm(mod, myLED_CombinerTemp1, value);
                        FiberLaser.mainBoard_AlarmTimes.CombinerT1 = value;
                    }
                }
            }
        }
        /// <summary>
        /// Handles combiner temperature 2 in the same way as temperature 1, using
        /// myLED_CombinerTemp2, bar_CombinerTemp2 and the CombinerT2 field. A report from any
        /// module other than MainCtrlBoard changes neither colour nor state.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_CombinerT2(DradaVan.ModuleEnum mod, bool value)
        {
            if (mod == DradaVan.ModuleEnum.MainCtrlBoard)
            {
                // The colour follows every report on the UI thread, whether or not the state
                // changed.
                this.Dispatcher.Invoke(new Action(() =>
                {
                    if (value)
                    {
                        myLED_CombinerTemp2.Red();
                        bar_CombinerTemp2.Red();
                    }
                    else
                    {
                        myLED_CombinerTemp2.Green();
                        bar_CombinerTemp2.Green();
                    }
                }));
                // A first report of false is stored without a record, so the next true counts as a
                // change.
                if (FiberLaser.mainBoard_AlarmTimes.CombinerT2 == null)
                {
                    //报警时添加记录
                    if (value)
                    {
                        SaveRecord_Alarm(mod, myLED_CombinerTemp2, value);
                    }
                    FiberLaser.mainBoard_AlarmTimes.CombinerT2 = value;
                }
                else
                {
                    // Only a flip between true and false writes a record and updates CombinerT2.
                    if (FiberLaser.mainBoard_AlarmTimes.CombinerT2.Value != value)
                    {
                        SaveRecord_Alarm(mod, myLED_CombinerTemp2, value);
                        FiberLaser.mainBoard_AlarmTimes.CombinerT2 = value;
                    }
                }
            }
        }
        /// <summary>
        /// Handles the CPST alarm: red or green on every MainCtrlBoard report, and a record on a first raise
        /// or any change.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_CPST(DradaVan.ModuleEnum mod, bool value)
        {
            // Only MainCtrlBoard reports reach the repaint and the CPST field.
            if (mod == DradaVan.ModuleEnum.MainCtrlBoard)
            {
                // Red on true, green on false, applied synchronously on the UI thread for each
                // report.
                this.Dispatcher.Invoke(new Action(() =>
                {
                    if (value)
                    {
                        myLED_CPST.Red();
                        bar_CPST.Red();
                    }
                    else
                    {
                        myLED_CPST.Green();
                        bar_CPST.Green();
                    }
                }));
                // Reports from any module other than MainCtrlBoard are ignored entirely, with no colour
                // change and no record.
                if (FiberLaser.mainBoard_AlarmTimes.CPST == null)
                {
                    //报警时添加记录
                    if (value)
                    {
                        SaveRecord_Alarm(mod, myLED_CPST, value);
                    }
                    FiberLaser.mainBoard_AlarmTimes.CPST = value;
                }
                else
                {
                    // A duplicate report repaints the same colour but writes no record.
                    if (FiberLaser.mainBoard_AlarmTimes.CPST.Value != value)
                    {
                        SaveRecord_Alarm(mod, myLED_CPST, value);
                        FiberLaser.mainBoard_AlarmTimes.CPST = value;
                    }
                }
            }
        }

        /// <summary>
        /// Handles the combiner OMH condition as a warning rather than an alarm. A raise paints the
        /// LED and bar orange instead of red, and records go through SaveRecord_Warning on a first
        /// raise or on any change of the Combiner_OMH field. Only MainCtrlBoard reports are used,
        /// and no Refresh_ method is called.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_Combiner_OMH(DradaVan.ModuleEnum mod, bool value)
        {
            if (mod == DradaVan.ModuleEnum.MainCtrlBoard)
            {
                // The orange or green colour is applied on the UI thread on every report, before
                // the state check.
                this.Dispatcher.Invoke(new Action(() =>
                {
                    if (value)
                    {
                        myLED_CombinerH.Orange();
                        bar_CombinerH.Orange();
                    }
                    else
                    {
                        myLED_CombinerH.Green();
                        bar_CombinerH.Green();
                    }
                }));
                // Null means no OMH report is stored yet; the first value is stored whatever it
                // is, and only a raise is logged.
                if (FiberLaser.mainBoard_AlarmTimes.Combiner_OMH == null)
                {
                    //报警时添加记录
                    if (value)
                    {
                        // The warning overload takes the LED control, as the alarm handlers above
                        // do.
                        SaveRecord_Warning(mod, myLED_CombinerH, value);
                    }
                    FiberLaser.mainBoard_AlarmTimes.Combiner_OMH = value;
                }
                else
                {
                    // Example: stored false and a report of true writes a warning record and
                    // stores true; a repeated true writes nothing.
                    if (FiberLaser.mainBoard_AlarmTimes.Combiner_OMH.Value != value)
                    {
                        SaveRecord_Warning(mod, myLED_CombinerH, value);
                        FiberLaser.mainBoard_AlarmTimes.Combiner_OMH = value;
                    }
                }
            }
        }
    }
}
