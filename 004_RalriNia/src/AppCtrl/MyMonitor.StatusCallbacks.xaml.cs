/*
 * Handles device feedback callbacks for a monitor panel: each handler updates a status lamp and
 * writes state, alarm or warning records through log_CallBack. Every change to the interface and
 * every log call runs inside Dispatcher.Invoke, so callbacks can arrive on any thread. Repeated
 * reports are filtered by comparing against nullable fields, either fields of this control such as
 * Air_COMM or Dehumidifier_Working, or entries in FiberLaser.alarmTimes and
 * FiberLaser.mainBoard_AlarmTimes. The first report of an alarm is logged only when it is active,
 * and later reports are logged only when the value changes. Grid rows start at height zero and are
 * expanded the first time a matching device reports, and the air and dehumidifier rows exclude
 * each other.
 */
using System.Windows;
using System.Windows.Controls;
using DradaVan;
using RalriNia.UserCtrl;
using NPOI.SS.Formula.Functions;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using ModuleEnum = DradaVan.DradaVan.ModuleEnum;
using GroupEnum = DradaVan.DradaVan.GroupEnum;

namespace RalriNia.AppCtrl
{
    using DradaVan = global::DradaVan.DradaVan;

    /// <summary>
    /// MyMonitor.xaml 的交互逻辑
    /// </summary>
    public partial class MyMonitor : UserControl
    {
        /// <summary>
        /// Applies a compact layout to the base-info grid once. A zero height on row_BaseInfo3
        /// marks the layout as not yet applied. After the first run that row is 26 high, so later
        /// calls change nothing.
        /// </summary>
        private void Init_BaseInfo()
        {
            this.Dispatcher.Invoke(() =>
            {
                if (row_BaseInfo3.Height.Value == 0)
                {
                    grid_BaseInfo.Margin = new Thickness(35, 25, 30, 7);
                    row_BaseInfo1.Height = new GridLength(26);
                    row_BaseInfo2.Height = new GridLength(26);
                    row_BaseInfo3.Height = new GridLength(26);
                    // Only Label and TextBox children are restyled; any other child element keeps
                    // its current size and margin.
                    foreach (UIElement item in grid_BaseInfo.Children)
                    {
                        if (item is Label)
                        {
                            Label lb = item as Label;
                            lb.FontSize = 13;
                        }
                        else if (item is TextBox)
                        {
                            TextBox tb = item as TextBox;
                            tb.FontSize = 13;
                            tb.Margin = new Thickness(0, 3, 0, 3);
                        }
                    }
                }
            });
        }

        /// <summary>
        /// Runs every alarm-lamp refresh in a fixed order, so a single call brings each lamp listed
        /// here up to date, including the SD lamp handled by Refresh_Alarm_SD below.
        /// </summary>
        public void Refresh_Alarm()
        {
            Refresh_Alarm_All();
            Refresh_Alarm_RTC();
            Refresh_Alarm_OverVoltage();
            Refresh_Alarm_OMH();
            Refresh_Alarm_OMT();
            Refresh_Alarm_OWBT();
            Refresh_Alarm_EWBT();
            Refresh_Alarm_QBH();
            Refresh_Alarm_RedCurr();
            Refresh_Alarm_WaterFlow();
            Refresh_Alarm_ReturnLight();
            Refresh_Alarm_ForwardLight();
            Refresh_Alarm_PumpI();
            Refresh_Alarm_PumpT();
            Refresh_Alarm_RedSwitch();
            Refresh_Alarm_SD();
            Refresh_Alarm_Laser();
            Refresh_Alarm_PowerRun();
            Refresh_Alarm_Communication();
            Refresh_Alarm_LaserError();

            Refresh_Alarm_CombinerForwardLight();
            Refresh_Alarm_CouplerT();
            Refresh_Alarm_WBT_Inlet();
            Refresh_Alarm_WBT_Outlet();
            Refresh_Alarm_SeedWBT_Inlet();
            Refresh_Alarm_SeedWBT_Outlet();
            Refresh_Alarm_FPGA_Load_or_HandShake();
            Refresh_Alarm_PD();
            Refresh_Alarm_PumpI_Single();
            Refresh_Alarm_OverVoltage_Single();
            Refresh_Alarm_BoxT();
            Refresh_Alarm_BoxH();
            Refresh_Alarm_CPST1();
            Refresh_Alarm_CPST2();
            Refresh_Alarm_PumpT_Second();
            Refresh_Alarm_WBT_First();
            Refresh_Alarm_WBT_Second();
        }

        /// <summary>
        /// Logs a State_Feedback record under a free-text key. The bool is turned into "ON" or
        /// "OFF": for example, value false gives the info string "OFF". Nothing is logged while
        /// log_CallBack is null.
        /// </summary>
        private void SaveRecord_Status(ModuleEnum mod, string key, bool value)
        {
            string strIsOn = "OFF";
            if (value) strIsOn = "ON";
            this.Dispatcher.Invoke(() =>
            {
                if (log_CallBack != null)
                {
                    log_CallBack(mod, ExcelClass.logType.State_Feedback, key, strIsOn);
                }
            });
        }

        /// <summary>
        /// Same as the key overload, except the key is read from the lamp's Text inside the
        /// dispatcher call, so the record carries whatever caption the lamp shows at that moment.
        /// </summary>
        private void SaveRecord_Status(ModuleEnum mod, MyLED led, bool value)
        {
            string strIsOn = "OFF";
            if (value) strIsOn = "ON";
            this.Dispatcher.Invoke(() =>
            {
                if (log_CallBack != null)
                {
                    log_CallBack(mod, ExcelClass.logType.State_Feedback, led.Text, strIsOn);
                }
            });
        }

        /// <summary>
        /// Logs a State_Feedback record whose info is a caller-built string instead of ON/OFF. The
        /// dehumidifier run-state handler uses it to log its localized tip text.
        /// </summary>
        private void SaveRecord_Status(ModuleEnum mod, MyLED led, string info)
        {
            this.Dispatcher.Invoke(() =>
            {
                if (log_CallBack != null)
                {
                    log_CallBack(mod, ExcelClass.logType.State_Feedback, led.Text, info);
                }
            });
        }

        /// <summary>
        /// Turns a bool into an alarm edge: true logs Alarm and false logs Remove_Alarm. Both use
        /// an empty info string, so the key alone identifies the record. Callers first filter out
        /// repeated values, so each call is a real transition.
        /// </summary>
        private void SaveRecord_Alarm(ModuleEnum mod, string key, bool value)
        {
            this.Dispatcher.Invoke(() =>
            {
                if (log_CallBack != null)
                {
                    if (value)
                    {
                        log_CallBack(mod, ExcelClass.logType.Alarm, key, "");
                    }
                    else
                    {
                        log_CallBack(mod, ExcelClass.logType.Remove_Alarm, key, "");
                    }
                }
            });
        }

        /// <summary>
        /// Warning counterpart of the bool alarm overload: true logs Warning and false logs
        /// Remove_Warning.
        /// </summary>
        private void SaveRecord_Warning(ModuleEnum mod, string key, bool value)
        {
            this.Dispatcher.Invoke(() =>
            {
                if (log_CallBack != null)
                {
                    if (value)
                    {
                        log_CallBack(mod, ExcelClass.logType.Warning, key, "");
                    }
                    else
                    {
                        log_CallBack(mod, ExcelClass.logType.Remove_Warning, key, "");
                    }
                }
            });
        }

        /// <summary>
        /// Early-warning counterpart: true logs Early_Warning and false logs Remove_Early_Warning.
        /// </summary>
        private void SaveRecord_Early_Warning(ModuleEnum mod, string key, bool value)
        {
            this.Dispatcher.Invoke(() =>
            {
                if (log_CallBack != null)
                {
                    if (value)
                    {
                        log_CallBack(mod, ExcelClass.logType.Early_Warning, key, "");
                    }
                    else
                    {
                        log_CallBack(mod, ExcelClass.logType.Remove_Early_Warning, key, "");
                    }
                }
            });
        }

        /// <summary>
        /// Always logs an Alarm with the given info text. Unlike the bool overload, it never logs a
        /// removal.
        /// </summary>
        private void SaveRecord_Alarm(ModuleEnum mod, string key, string value)
        {
            this.Dispatcher.Invoke(() =>
            {
                if (log_CallBack != null)
                {
                    log_CallBack(mod, ExcelClass.logType.Alarm, key, value);
                }
            });
        }

        /// <summary>
        /// Always logs a Warning with the given info text, with no removal record.
        /// </summary>
        private void SaveRecord_Warning(ModuleEnum mod, string key, string value)
        {
            this.Dispatcher.Invoke(() =>
            {
                if (log_CallBack != null)
                {
                    log_CallBack(mod, ExcelClass.logType.Warning, key, value);
                }
            });
        }

        /// <summary>
        /// Bool alarm edge keyed by the lamp caption: true logs Alarm and false logs Remove_Alarm.
        /// </summary>
        private void SaveRecord_Alarm(ModuleEnum mod, MyLED led, bool value)
        {
            this.Dispatcher.Invoke(() =>
            {
                if (log_CallBack != null)
                {
                    if (value)
                    {
                        log_CallBack(mod, ExcelClass.logType.Alarm, led.Text, "");
                    }
                    else
                    {
                        log_CallBack(mod, ExcelClass.logType.Remove_Alarm, led.Text, "");
                    }
                }
            });
        }

        /// <summary>
        /// Bool warning edge keyed by the lamp caption, used by the air, dehumidifier and chiller
        /// warning paths below.
        /// </summary>
        private void SaveRecord_Warning(ModuleEnum mod, MyLED led, bool value)
        {
            this.Dispatcher.Invoke(() =>
            {
                if (log_CallBack != null)
                {
                    if (value)
                    {
                        log_CallBack(mod, ExcelClass.logType.Warning, led.Text, "");
                    }
                    else
                    {
                        log_CallBack(mod, ExcelClass.logType.Remove_Warning, led.Text, "");
                    }
                }
            });
        }

        /// <summary>
        /// Bool early-warning edge keyed by the lamp caption.
        /// </summary>
        private void SaveRecord_Early_Warning(ModuleEnum mod, MyLED led, bool value)
        {
            this.Dispatcher.Invoke(() =>
            {
                if (log_CallBack != null)
                {
                    if (value)
                    {
                        log_CallBack(mod, ExcelClass.logType.Early_Warning, led.Text, "");
                    }
                    else
                    {
                        log_CallBack(mod, ExcelClass.logType.Remove_Early_Warning, led.Text, "");
                    }
                }
            });
        }

        /// <summary>
        /// Connection flag whose setter also drives the COM lamp: true lights it green and false
        /// turns it off. The getter only returns the stored field.
        /// </summary>
        public bool Connected
        {
            get
            {
                return connected;
            }
            set
            {
                connected = value;
                if (connected)
                {
                    myLED_COM.Green();
                }
                else
                {
                    myLED_COM.OFF();
                }
            }
        }

        /// <summary>
        /// These four wrappers each bind one external-line lamp and forward to the shared handler
        /// below, so the visibility rules live in one place.
        /// </summary>
        private void FiberLaser_CallBack_OuterLine_PWM(ModuleEnum mod, bool isOn)
        {
            FiberLaser_CallBack_OuterLine(mod, myLED_Ex_PWM, isOn);
        }

        private void FiberLaser_CallBack_OuterLine_Ctrl(ModuleEnum mod, bool isOn)
        {
            FiberLaser_CallBack_OuterLine(mod, myLED_Ex_Ctrl, isOn);
        }

        private void FiberLaser_CallBack_OuterLine_10Vol(ModuleEnum mod, bool isOn)
        {
            FiberLaser_CallBack_OuterLine(mod, myLED_Ex_10V, isOn);
        }

        private void FiberLaser_CallBack_OuterLine_EN(ModuleEnum mod, bool isOn)
        {
            FiberLaser_CallBack_OuterLine(mod, myLED_Ex_EN, isOn);
        }

        /// <summary>
        /// Decides whether a report from module mod may change an external-line lamp. In
        /// bidirectional mode, only the currently selected module is shown. Otherwise a mid-power
        /// group accepts only ALL and a high-power group accepts only MainCtrlBoard. Reports that
        /// fail these checks are dropped, and the lamp keeps its last colour. External-line changes
        /// are never logged here.
        /// </summary>
        private void FiberLaser_CallBack_OuterLine(ModuleEnum mod, MyLED led, bool isOn)
        {
            if (FiberLaser.IsMFMC_DW())
            {
                if (mod == FiberLaser.selectedMod)//双向时只显示当前选中的模块的反馈状态
                {
                    this.Dispatcher.Invoke(() =>
                    {
                        if (isOn)
                        {
                            led.Green();
                        }
                        else
                        {
                            led.OFF();
                        }
                    });
                }
            }
            else
            {
                //非双向
                if ((FiberLaser.myGroup == GroupEnum.Mid_Power_中功率 && mod == ModuleEnum.ALL)
                    || (FiberLaser.myGroup == GroupEnum.High_Power_高功率 && mod == ModuleEnum.MainCtrlBoard))
                {
                    this.Dispatcher.Invoke(() =>
                    {
                        if (isOn)
                        {
                            led.Green();
                        }
                        else
                        {
                            led.OFF();
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Laser_Rdy
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="isOn"></param>
        private void FiberLaser_CallBack_SIM_Ctrl(ModuleEnum mod, bool isOn)
        {
            // Only the module board and MainCtrlBoard reports set laser_ON; other modules are ignored.
            if (mod == ModuleEnum.ALL || mod == ModuleEnum.MainCtrlBoard)
            {
                // Only the stored flag changes; no lamp is updated and nothing is logged from this
                // callback.
                laser_ON = isOn;
            }
        }

        private void FiberLaser_CallBack_PowerRun(ModuleEnum mod, bool isOn)
        {
            // MainCtrlBoard power-run changes are not logged, but the alarm lamp is still refreshed for every
            // module.
            if (mod != ModuleEnum.MainCtrlBoard)
            {
                // Logged with ON/OFF text keyed by the PowerRun lamp's caption.
                SaveRecord_Status(mod, myLED_PowerRun, isOn);
            }
            Refresh_Alarm_PowerRun();
        }

        /// <summary>
        /// Logs the laser state for every module and refreshes the laser lamp. Only ALL and
        /// MainCtrlBoard reports drive the laser tip window, so per-module reports do not pop it
        /// up.
        /// </summary>
        private void FiberLaser_CallBack_LaserOn(ModuleEnum mod, bool isOn)
        {
            SaveRecord_Status(mod, myLED_Laser, isOn);
            Refresh_Alarm_Laser();
            if (mod == ModuleEnum.ALL || mod == ModuleEnum.MainCtrlBoard)
            {
                Do_Win_LaserTip(isOn);
            }
        }

        /// <summary>
        /// Shows or hides the laser tip window. When the laser turns on, the window appears only if
        /// isEnable_Show is true. When it turns off, the flag is reset to true before hiding, so a
        /// window suppressed during one laser-on period will show again at the next one. Does
        /// nothing if the window is null.
        /// </summary>
        private void Do_Win_LaserTip(bool isOn)
        {
            this.Dispatcher.Invoke(() =>
            {
                if (win_LaserTip != null)
                {
                    if (isOn)
                    {
                        if (win_LaserTip.isEnable_Show)
                        {
                            win_LaserTip.Show();
                        }
                    }
                    else
                    {
                        win_LaserTip.isEnable_Show = true;
                        win_LaserTip.Hide();
                    }
                }
            });
        }

        /// <summary>
        /// The lamp is refreshed before the status is logged; the order matters only for what the
        /// screen shows while logging runs.
        /// </summary>
        private void FiberLaser_CallBack_Red_Switch(ModuleEnum mod, bool isOn)
        {
            Refresh_Alarm_RedSwitch();

            SaveRecord_Status(mod, myLED_Red, isOn);
        }

        /// <summary>
        /// Emergency-stop feedback is accepted only from ALL or MainCtrlBoard. The lamp is green
        /// when isOn is false and red when the stop is active.
        /// </summary>
        private void FiberLaser_CallBack_E_Stop(ModuleEnum mod, bool isOn)
        {
            if (mod == ModuleEnum.ALL || mod == ModuleEnum.MainCtrlBoard)
            {
                this.Dispatcher.Invoke(() =>
                {
                    if (isOn == false)
                    {
                        myLED_E_Stop.Green();
                    }
                    else
                    {
                        myLED_E_Stop.Red();
                    }
                });

                // The module board keeps its history in its own alarmTimes entry, while the MainCtrlBoard
                // path uses mainBoard_AlarmTimes. The two never share one flag.
                if (mod == ModuleEnum.ALL)
                {
                    if (!FiberLaser.alarmTimes[mod].E_Stop.HasValue)
                    {
                        if (isOn)
                        {
                            SaveRecord_Alarm(mod, myLED_E_Stop, isOn);
                        }
                        FiberLaser.alarmTimes[mod].E_Stop = isOn;
                    }
                    else
                    {
                        if (FiberLaser.alarmTimes[mod].E_Stop.Value != isOn)
                        {
                            SaveRecord_Alarm(mod, myLED_E_Stop, isOn);
                            FiberLaser.alarmTimes[mod].E_Stop = isOn;
                        }
                    }
                }
                else
                {
                    if (!FiberLaser.mainBoard_AlarmTimes.E_Stop.HasValue)
                    {
                        if (isOn)
                        {
                            SaveRecord_Alarm(mod, myLED_E_Stop, isOn);
                        }
                        FiberLaser.mainBoard_AlarmTimes.E_Stop = isOn;
                    }
                    else
                    {
                        if (FiberLaser.mainBoard_AlarmTimes.E_Stop.Value != isOn)
                        {
                            SaveRecord_Alarm(mod, myLED_E_Stop, isOn);
                            FiberLaser.mainBoard_AlarmTimes.E_Stop = isOn;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Air-conditioner communication is accepted only from MainCtrlBoard. Air_COMM makes
        /// repeated values return early, so logging and the lamp refresh happen only on the first
        /// report and on real changes.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_Air_COMM(ModuleEnum mod, bool isOn)
        {
            if (mod == ModuleEnum.MainCtrlBoard)
            {
                if (!Air_COMM.HasValue)
                {
                    Air_COMM = isOn;
                }
                else
                {
                    if (Air_COMM.Value == isOn)//未发生变化，返回
                    {
                        return;
                    }
                    else
                    {
                        Air_COMM = isOn;
                    }
                }

                // The device name is chosen at call time from MainWindow.isEnglish, so a language
                // switch affects later records but not earlier ones.
                string name = "空调";
                if (MainWindow.isEnglish) name = "air conditioning";
                // Unlike the alarm paths, the first communication report is logged whether it is
                // ON or OFF.
                SaveRecord_Status(mod, name, isOn);

                FiberLaser_CallBack_Alarm_Air();
            }
        }

        /// <summary>
        /// Uses two filters in turn. Air_Alarm drops unchanged reports before anything else runs,
        /// then mainBoard_AlarmTimes.Air_Alarm decides whether a Warning or Remove_Warning is
        /// written. Both paths end in the shared lamp refresh.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_Air_Alarm(ModuleEnum mod, bool isOn)
        {
            if (mod == ModuleEnum.MainCtrlBoard)
            {
                if (!Air_Alarm.HasValue)
                {
                    Air_Alarm = isOn;
                }
                else
                {
                    if (Air_Alarm.Value == isOn)//未发生变化，返回
                    {
                        return;
                    }
                    else
                    {
                        Air_Alarm = isOn;
                    }
                }

                string name = "空调";
                if (MainWindow.isEnglish) name = "air conditioning";
                if (!FiberLaser.mainBoard_AlarmTimes.Air_Alarm.HasValue)
                {
                    if (isOn)
                    {
                        SaveRecord_Warning(mod, name, isOn);
                    }
                    FiberLaser.mainBoard_AlarmTimes.Air_Alarm = isOn;
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.Air_Alarm.Value != isOn)
                    {
                        SaveRecord_Warning(mod, name, isOn);
                        FiberLaser.mainBoard_AlarmTimes.Air_Alarm = isOn;
                    }
                }

                FiberLaser_CallBack_Alarm_Air();
            }
        }

        /// <summary>
        /// Recomputes the air lamp. It does nothing until both Air_COMM and Air_Alarm have a value,
        /// so the row stays hidden until the unit has reported both.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_Air()
        {
            this.Dispatcher.Invoke(() =>
            {
                if (Air_COMM.HasValue && Air_Alarm.HasValue)
                {
                    // First display shows the E-stop and air rows at 33 and collapses the
                    // dehumidifier row, so the air and dehumidifier rows replace each other.
                    if (row_Air.Height.Value == 0)
                    {
                        row_E_Stop.Height = new GridLength(33);
                        row_Air.Height = new GridLength(33);
                        row_Dehumidifier.Height = new GridLength(0);
                    }

                    // Lamp priority: no communication turns it off, an active alarm turns it
                    // orange, otherwise it is green.
                    if (!Air_COMM.HasValue || !Air_Alarm.HasValue)
                    {
                        myLED_Air.OFF();
                    }
                    else if (Air_COMM == false)
                    {
                        myLED_Air.OFF();
                    }
                    else if (Air_Alarm == true)
                    {
                        myLED_Air.Orange();
                    }
                    else
                    {
                        myLED_Air.Green();
                    }
                }
            });
        }

        /// <summary>
        /// Dehumidifier communication is accepted only from MainCtrlBoard and filtered through
        /// Dehumidifier_COMM. The first report is always logged, and after that only changes are
        /// logged, each followed by a lamp refresh.
        /// </summary>
        private void FiberLaser_CallBack_COMM_Dehumidifier(ModuleEnum mod, bool isOn)
        {
            if (mod == ModuleEnum.MainCtrlBoard)
            {
                if (!Dehumidifier_COMM.HasValue)
                {
                    Dehumidifier_COMM = isOn;
                }
                else
                {
                    if (Dehumidifier_COMM.Value == isOn)//未发生变化，返回
                    {
                        return;
                    }
                    else
                    {
                        Dehumidifier_COMM = isOn;
                    }
                }

                string name = "除湿器";
                if (MainWindow.isEnglish) name = "Dehumidifier";
                SaveRecord_Status(mod, name, isOn);

                FiberLaser_CallBack_Alarm_Dehumidifier();
            }
        }

        /// <summary>
        /// Dehumidifier alarm, filtered first by Dehumidifier_Alarm and then by
        /// mainBoard_AlarmTimes.Dehumidifier_Alarm for Warning/Remove_Warning logging, exactly as
        /// on the air path.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_Dehumidifier(ModuleEnum mod, bool isOn)
        {
            if (mod == ModuleEnum.MainCtrlBoard)
            {
                if (!Dehumidifier_Alarm.HasValue)
                {
                    Dehumidifier_Alarm = isOn;
                }
                else
                {
                    if (Dehumidifier_Alarm.Value == isOn)//未发生变化，返回
                    {
                        return;
                    }
                    else
                    {
                        Dehumidifier_Alarm = isOn;
                    }
                }

                string name = "除湿器";
                if (MainWindow.isEnglish) name = "Dehumidifier";
                if (!FiberLaser.mainBoard_AlarmTimes.Dehumidifier_Alarm.HasValue)
                {
                    if (isOn)
                    {
                        SaveRecord_Warning(mod, name, isOn);
                    }
                    FiberLaser.mainBoard_AlarmTimes.Dehumidifier_Alarm = isOn;
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.Dehumidifier_Alarm.Value != isOn)
                    {
                        SaveRecord_Warning(mod, name, isOn);
                        FiberLaser.mainBoard_AlarmTimes.Dehumidifier_Alarm = isOn;
                    }
                }

                FiberLaser_CallBack_Alarm_Dehumidifier();
            }
        }

        /// <summary>
        /// Run state can be null. A null report clears Dehumidifier_Working and skips logging, but
        /// still refreshes the lamp, which then goes off because one input is missing. A non-null
        /// report is filtered for changes and logged with a localized tip text.
        /// </summary>
        private void FiberLaser_CallBack_Dehumidifier_RunState(ModuleEnum mod, bool? isOn)
        {
            if (mod == ModuleEnum.MainCtrlBoard)
            {
                if (!isOn.HasValue)
                {
                    Dehumidifier_Working = null;
                }
                else
                {
                    if (!Dehumidifier_Working.HasValue)
                    {
                        Dehumidifier_Working = isOn;
                    }
                    else
                    {
                        if (Dehumidifier_Working.Value == isOn)//未发生变化，返回
                        {
                            return;
                        }
                        else
                        {
                            Dehumidifier_Working = isOn;
                        }
                    }

                    // Every non-null value matches one of the two branches below, so the empty
                    // default is never what gets logged.
                    string strTip = "";
                    if (isOn == true)
                    {
                        strTip = "正在进行除湿。";
                        if (MainWindow.isEnglish) strTip = "Dehumidification is in progress.";
                    }
                    else if (isOn == false)
                    {
                        strTip = "待机中。";
                        if (MainWindow.isEnglish) strTip = "Standby.";
                    }

                    SaveRecord_Status(mod, myLED_Dehumidifier, strTip);
                }

                FiberLaser_CallBack_Alarm_Dehumidifier();
            }
        }

        /// <summary>
        /// Unlike the air refresh, this expands its row on the first dehumidifier report of any
        /// kind, collapsing the air row and showing the E-stop row.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_Dehumidifier()
        {
            this.Dispatcher.Invoke(() =>
            {
                if (row_Dehumidifier.Height.Value == 0)
                {
                    row_E_Stop.Height = new GridLength(33);
                    row_Air.Height = new GridLength(0);
                    row_Dehumidifier.Height = new GridLength(33);
                }

                // Lamp priority: any unknown input or lost communication turns it off; otherwise
                // an alarm shows orange, running shows blue and idle shows green. For example,
                // COMM true, Alarm false and Working true gives blue.
                if (!Dehumidifier_COMM.HasValue || !Dehumidifier_Alarm.HasValue || !Dehumidifier_Working.HasValue)
                {
                    myLED_Dehumidifier.OFF();
                }
                else if (Dehumidifier_COMM == false)
                {
                    myLED_Dehumidifier.OFF();
                }
                else if (Dehumidifier_Alarm == true)
                {
                    myLED_Dehumidifier.Orange();
                }
                else if (Dehumidifier_Working == true)
                {
                    myLED_Dehumidifier.Blue();
                }
                else
                {
                    myLED_Dehumidifier.Green();
                }
            });
        }

        /// <summary>
        /// Chiller communication is accepted only from MainCtrlBoard. Chiller_COMM drops unchanged
        /// reports; the first report is always logged, then only changes.
        /// </summary>
        private void FiberLaser_CallBack_COMM_Chiller(ModuleEnum mod, bool isOn)
        {
            if (mod == ModuleEnum.MainCtrlBoard)
            {
                if (!Chiller_COMM.HasValue)
                {
                    Chiller_COMM = isOn;
                }
                else
                {
                    if (Chiller_COMM.Value == isOn)//未发生变化，返回
                    {
                        return;
                    }
                    else
                    {
                        Chiller_COMM = isOn;
                    }
                }

                string name = "冷水机";
                if (MainWindow.isEnglish) name = "Chiller";
                SaveRecord_Status(mod, name, isOn);

                FiberLaser_CallBack_Alarm_Chiller();
            }
        }

        /// <summary>
        /// Chiller alarm, filtered first by Chiller_Alarm and then by
        /// mainBoard_AlarmTimes.Chiller_Alarm, which decides between Warning and Remove_Warning.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_Chiller(ModuleEnum mod, bool isOn)
        {
            if (mod == ModuleEnum.MainCtrlBoard)
            {
                if (!Chiller_Alarm.HasValue)
                {
                    Chiller_Alarm = isOn;
                }
                else
                {
                    if (Chiller_Alarm.Value == isOn)//未发生变化，返回
                    {
                        return;
                    }
                    else
                    {
                        Chiller_Alarm = isOn;
                    }
                }

                string name = "冷水机";
                if (MainWindow.isEnglish) name = "Chiller";
                if (!FiberLaser.mainBoard_AlarmTimes.Chiller_Alarm.HasValue)
                {
                    if (isOn)
                    {
                        SaveRecord_Warning(mod, name, isOn);
                    }
                    FiberLaser.mainBoard_AlarmTimes.Chiller_Alarm = isOn;
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.Chiller_Alarm.Value != isOn)
                    {
                        SaveRecord_Warning(mod, name, isOn);
                        FiberLaser.mainBoard_AlarmTimes.Chiller_Alarm = isOn;
                    }
                }

                FiberLaser_CallBack_Alarm_Chiller();
            }
        }

        /// <summary>
        /// Recomputes the chiller lamp and, on first display, rearranges the layout. The block runs
        /// only once Chiller_COMM has a value, and the lamp stays off until Chiller_Alarm is known
        /// too.
        /// </summary>
        private void FiberLaser_CallBack_Alarm_Chiller()
        {
            this.Dispatcher.Invoke(() =>
            {
                if (Chiller_COMM.HasValue && Chiller_COMM.HasValue)
                {
                    if (row_Chiller.Height.Value == 0)
                    {
                        // The chiller row replaces the dew row at the same position, and the lock
                        // row is shown alongside it.
                        row_Lock.Height = new GridLength(33);
                        row_Dew.Height = new GridLength(0);
                        row_Chiller.Height = new GridLength(33);

                        if (MainWindow.isEnable_Chiller)
                        {
                            // The photodiode panel is resized to fit the extra chiller rows. On
                            // 10K_MFSC, nine rows of 19.5 total 175.5 inside a height of 177.
                            // Otherwise the red-current row is collapsed, and eight rows of 21.5
                            // total exactly 172.
                            if (FiberLaser.IsMFMC_10K_MFSC())
                            {
                                grid_MB_PD.Height = 177;
                                grid_MB_PD.Margin = new Thickness(362, 152, 0, 0);


                                double height = 19.5;

                                row_RedCurr.Height = new GridLength(height);
                                row_CombinerPD.Height = new GridLength(height);
                                row_FordPD.Height = new GridLength(height);
                                row_BackPD.Height = new GridLength(height);
                                row_WaterFlow.Height = new GridLength(height);
                                row_Chiller_Flow_Low.Height = new GridLength(height);
                                row_Chiller_Flow_High.Height = new GridLength(height);
                                row_Chiller_Low_Temp.Height = new GridLength(height);
                                row_Chiller_High_Temp.Height = new GridLength(height);

                                // Labels are shifted up by 3 so their text fits the shorter rows.
                                foreach (var item in grid_MB_PD.Children)
                                {
                                    if (item is Label)
                                    {
                                        Label lb = item as Label;
                                        lb.Margin = new Thickness(5, -3, 0, 0);
                                    }
                                }
                            }
                            else
                            {
                                grid_MB_PD.Height = 172;
                                grid_MB_PD.Margin = new Thickness(362, 155, 0, 0);

                                double height = 21.5;

                                row_RedCurr.Height = new GridLength(0);
                                row_CombinerPD.Height = new GridLength(height);
                                row_FordPD.Height = new GridLength(height);
                                row_BackPD.Height = new GridLength(height);
                                row_WaterFlow.Height = new GridLength(height);
                                row_Chiller_Flow_Low.Height = new GridLength(height);
                                row_Chiller_Flow_High.Height = new GridLength(height);
                                row_Chiller_Low_Temp.Height = new GridLength(height);
                                row_Chiller_High_Temp.Height = new GridLength(height);

                                foreach (var item in grid_MB_PD.Children)
                                {
                                    if (item is Label)
                                    {
                                        Label lb = item as Label;
                                        lb.Margin = new Thickness(5, -3, 0, 0);
                                    }
                                }
                            }
                        }
                    }

                    // Lamp priority: unknown or lost communication turns it off, an active alarm
                    // turns it orange, otherwise it is green.
                    if (!Chiller_COMM.HasValue || !Chiller_Alarm.HasValue)
                    {
                        myLED_Chiller.OFF();
                    }
                    else if (Chiller_COMM == false)
                    {
                        myLED_Chiller.OFF();
                    }
                    else if (Chiller_Alarm == true)
                    {
                        myLED_Chiller.Orange();
                    }
                    else
                    {
                        myLED_Chiller.Green();
                    }
                }
            });
        }

        /// <summary>
        /// 继电器3，接在端子排CX10_6，对应冷水机上的【温度过高Early-warning】(N.C)
        /// </summary>
        private void FiberLaser_CallBack_Alarm_Chiller_High_Temp1(ModuleEnum mod, bool iaAlarm)
        {
            // Relay input treated as a full alarm: the lamp goes red and edges are logged as
            // Alarm/Remove_Alarm. It writes the same mainBoard_AlarmTimes.Chiller_High_Temp entry
            // as the warning handler below, so a transition recorded by either one is seen by the
            // other's change check.
            if (mod == ModuleEnum.MainCtrlBoard)
            {
                this.Dispatcher.Invoke(() =>
                {
                    if (iaAlarm)
                    {
                        myLED_Chiller_High_Temp.Red();
                    }
                    else
                    {
                        myLED_Chiller_High_Temp.Green();
                    }
                });

                // First report logs only if the alarm is active; later reports log only when the
                // stored value changes.
                if (!FiberLaser.mainBoard_AlarmTimes.Chiller_High_Temp.HasValue)
                {
                    if (iaAlarm)
                    {
                        SaveRecord_Alarm(mod, myLED_Chiller_High_Temp, iaAlarm);
                    }
                    FiberLaser.mainBoard_AlarmTimes.Chiller_High_Temp = iaAlarm;
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.Chiller_High_Temp.Value != iaAlarm)
                    {
                        SaveRecord_Alarm(mod, myLED_Chiller_High_Temp, iaAlarm);
                        FiberLaser.mainBoard_AlarmTimes.Chiller_High_Temp = iaAlarm;
                    }
                }
            }
        }

        /// <summary>
        /// 继电器4，接在端子板CN11_3
        /// CN11_1,CN11_2,CH11_3三个端子都是常开口，可由客户自行选择造成温度过高Early-warning的继电器接点
        /// </summary>
        private void FiberLaser_CallBack_Alarm_Chiller_High_Temp(ModuleEnum mod, bool iaAlarm)
        {
            // Relay input treated as a warning: the lamp turns orange instead of red, and edges
            // are logged as Warning/Remove_Warning against the shared Chiller_High_Temp entry.
            if (mod == ModuleEnum.MainCtrlBoard)
            {
                this.Dispatcher.Invoke(() =>
                {
                    if (iaAlarm)
                    {
                        myLED_Chiller_High_Temp.Orange();
                    }
                    else
                    {
                        myLED_Chiller_High_Temp.Green();
                    }
                });

                if (!FiberLaser.mainBoard_AlarmTimes.Chiller_High_Temp.HasValue)
                {
                    if (iaAlarm)
                    {
                        SaveRecord_Warning(mod, myLED_Chiller_High_Temp, iaAlarm);
                    }
                    FiberLaser.mainBoard_AlarmTimes.Chiller_High_Temp = iaAlarm;
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.Chiller_High_Temp.Value != iaAlarm)
                    {
                        SaveRecord_Warning(mod, myLED_Chiller_High_Temp, iaAlarm);
                        FiberLaser.mainBoard_AlarmTimes.Chiller_High_Temp = iaAlarm;
                    }
                }
            }
        }

        /// <summary>
        /// SD-card communication is logged for every module on every call, with no change filter,
        /// and then the SD lamp is refreshed.
        /// </summary>
        private void FiberLaser_CallBack_COMM_SD_Card(ModuleEnum mod, bool isOn)
        {
            string name = "SD卡";
            if (MainWindow.isEnglish)
            {
                name = "SD-Card";
            }
            SaveRecord_Status(mod, name, isOn);
            Refresh_Alarm_SD();
        }

        /// <summary>
        /// Reads the SD state and its caption through Is_SD_Normal on the calling thread, then
        /// applies both on the interface thread. A null state turns the lamp off, false turns it
        /// orange and true turns it green.
        /// </summary>
        private void Refresh_Alarm_SD()
        {
            string txt = "";
            bool? isOpen = Is_SD_Normal(out txt);
            this.Dispatcher.Invoke(() =>
            {
                // First refresh shows the COM and SD rows together at 33.
                if (row_SD.Height.Value == 0)
                {
                    row_COM.Height = new GridLength(33);
                    row_SD.Height = new GridLength(33);
                }

                if (!isOpen.HasValue)
                {
                    myLED_SD.OFF();
                }
                else if (isOpen == false)
                {
                    myLED_SD.Orange();
                }
                else
                {
                    myLED_SD.Green();
                }
                // The caption is replaced on every refresh, including when the state is unknown.
                myLED_SD.Text = txt;
            });
        }
    }
}
