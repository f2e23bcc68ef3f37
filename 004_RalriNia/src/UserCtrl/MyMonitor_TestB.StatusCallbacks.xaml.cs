/*
 * Turns device status callbacks into LED colours, label text and records sent to log_CallBack. Log
 * writes and most LED updates run through Dispatcher.Invoke, so they execute on the control's UI
 * thread while the caller waits. Alarm and lock callbacks keep nullable edge flags, in
 * FiberLaser.mainBoard_AlarmTimes for the Mainboard and in FiberLaser.alarmTimes by module
 * otherwise, so a record is written only on a first true report or on a later change. Lock
 * callbacks set their flag and then Refresh_Alarm_LockFlag picks one locked source to show; expiry
 * callbacks redraw myLED_Expire and report positive codes.
 */
using DradaVan;
using RalriNia.UserCtrl;
using RalriNia.UserCtrl.Tem;
using System.Windows;
using System.Windows.Controls;

namespace RalriNia.UserCtrl
{
    public partial class MyMonitor_TestB : UserControl
    {
        #region 刷新报警
        /// <summary>
        /// Calls every per-alarm refresher in a fixed order, beginning with Refresh_Alarm_All.
        /// Refresh_Alarm_LockFlag and Refresh_Expire are not in this list; they are driven only by
        /// the lock and expiry callbacks.
        /// </summary>
        public void Refresh_Alarm()
        {
            // Runs before the specific refreshers, so any indicator that both touch ends up with
            // the specific refresher's result.
            Refresh_Alarm_All();
            //主控板报警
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
            //MOPA模组报警
            Refresh_Alarm_PumpI();
            Refresh_Alarm_PumpT();
            //采用非外部端子红光输入情况下，红光opt报警
            Refresh_Alarm_RedSwitch();
            Refresh_Alarm_Laser();
            Refresh_Alarm_PowerRun();
            Refresh_Alarm_Communication();
            Refresh_Alarm_LaserError();
            //G3主控板特有
            Refresh_Alarm_CombinerForwardLight();
            Refresh_Alarm_CouplerT();
            Refresh_Alarm_WBT_Inlet();
            Refresh_Alarm_WBT_Outlet();
            Refresh_Alarm_SeedWBT_Inlet();
            Refresh_Alarm_SeedWBT_Outlet();
            Refresh_Alarm_FPGA_Load_or_HandShake();
            //MOPA模组特有
            Refresh_Alarm_PD();
            Refresh_Alarm_PumpI_Single();
            //核弹版模组特有
            Refresh_Alarm_OverVoltage_Single();
            Refresh_Alarm_BoxT();
            Refresh_Alarm_BoxH();
            Refresh_Alarm_CPST1();
            Refresh_Alarm_CPST2();
            //G3特有（1.0.23.007版本弃用）
            Refresh_Alarm_PumpT_Second();
            Refresh_Alarm_WBT_First();
            Refresh_Alarm_WBT_Second();
        }
        #endregion

        #region 回调函数

        #region 保存日志
        /// <summary>
        /// Maps the bool to "ON" or "OFF" and writes it as a State_Feedback record under the given
        /// key. This overload never emits a remove record, so a false value is still logged as a
        /// normal state entry.
        /// </summary>
        private void SaveRecord_Status(DradaVan.ModuleEnum mod, string key, bool value)
        {
            // Defaults to "OFF" so only an explicit true changes the text.
            string strIsOn = "OFF";
            if (value)
            {
                strIsOn = "ON";
            }
            // Invoke is synchronous: the calling thread waits until the UI thread has run the
            // write, so records keep the order in which the callbacks arrived.
            this.Dispatcher.Invoke(() =>
            {
                // With no log handler attached the call does nothing; the check runs inside the UI
                // delegate, so it sees the handler as it is at write time.
                if (log_CallBack != null)
                {
                    log_CallBack(mod, ExcelClass.logType.State_Feedback, key, strIsOn);
                }
            });
        }
        /// <summary>
        /// Same as the string overload, but the key is the LED's current Text, read on the UI
        /// thread inside the delegate, so a label changed by language or state is logged as it
        /// reads at that moment.
        /// </summary>
        private void SaveRecord_Status(DradaVan.ModuleEnum mod, MyLED led, bool value)
        {
            string strIsOn = "OFF";
            if (value)
            {
                strIsOn = "ON";
            }
            this.Dispatcher.Invoke(() =>
            {
                if (log_CallBack != null)
                {
                    log_CallBack(mod, ExcelClass.logType.State_Feedback, led.Text, strIsOn);
                }
            });
        }

        /// <summary>
        /// Alarm record with an empty detail: true writes Alarm, false writes Remove_Alarm under
        /// the same key, so a raise and its clearance pair up in the log.
        /// </summary>
        private void SaveRecord_Alarm(DradaVan.ModuleEnum mod, string key, bool value)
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
        /// Warning counterpart of the bool alarm overload: true writes Warning, false writes
        /// Remove_Warning, both with an empty detail.
        /// </summary>
        private void SaveRecord_Warning(DradaVan.ModuleEnum mod, string key, bool value)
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
        /// Always writes an Alarm record with a free-text detail; there is no clearing path here,
        /// so each call adds one entry. The expiry callbacks use it to attach their code text.
        /// </summary>
        private void SaveRecord_Alarm(DradaVan.ModuleEnum mod, string key, string value)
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
        /// Always writes a Warning record with a free-text detail and never a Remove_Warning.
        /// </summary>
        private void SaveRecord_Warning(DradaVan.ModuleEnum mod, string key, string value)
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
        /// Like the bool string overload, with the key taken from led.Text on the UI thread; true
        /// raises, false clears.
        /// </summary>
        private void SaveRecord_Alarm(DradaVan.ModuleEnum mod, MyLED led, bool value)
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
        /// Warning version keyed by led.Text; true writes Warning, false writes Remove_Warning.
        /// </summary>
        private void SaveRecord_Warning(DradaVan.ModuleEnum mod, MyLED led, bool value)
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
        #endregion

        /// <summary>
        /// 当前串口是否连接
        /// </summary>
        public bool Connected
        {
            // Returns the stored flag only; the LED is not consulted.
            get
            {
                return connected;
            }
            // Besides storing the value, the setter redraws myLED_COM: green when connected, off
            // otherwise. Unlike the callbacks in this file it does not go through the Dispatcher.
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

        #region 外控请求回调（1.0.23.007版本弃用）

        /// <summary>
        /// Each of these four wrappers binds one external-interface LED to the shared handler
        /// below, so one callback signature can serve all four signals.
        /// </summary>
        private void FiberLaser_CallBack_OuterLine_PWM(DradaVan.ModuleEnum mod, bool isOn)
        {
            FiberLaser_CallBack_OuterLine(mod, myLED_Ex_PWM, isOn);
        }

        private void FiberLaser_CallBack_OuterLine_Ctrl(DradaVan.ModuleEnum mod, bool isOn)
        {
            FiberLaser_CallBack_OuterLine(mod, myLED_Ex_Ctrl, isOn);
        }

        private void FiberLaser_CallBack_OuterLine_10Vol(DradaVan.ModuleEnum mod, bool isOn)
        {
            FiberLaser_CallBack_OuterLine(mod, myLED_Ex_10V, isOn);
        }

        private void FiberLaser_CallBack_OuterLine_EN(DradaVan.ModuleEnum mod, bool isOn)
        {
            FiberLaser_CallBack_OuterLine(mod, myLED_Ex_EN, isOn);
        }

        /// <summary>
        /// 外部接口信号回调（1.0.23.007版本弃用）
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="led"></param>
        /// <param name="isOn"></param>
        private void FiberLaser_CallBack_OuterLine(DradaVan.ModuleEnum mod, MyLED led, bool isOn)
        {
            //ABC主控板长开，A主控板的外接信号才管用（只在A号U的外控生效）
            //12模A主控板长开，12模ABC主控板长开，所有的外控信号（除了慢门控电压情况）均只在A号U的外控生效。
            if ((FiberLaser.myGroup == DradaVan.GroupEnum.Twelve_MOPA && mod == DradaVan.ModuleEnum.Mainboard)
                || (FiberLaser.myGroup == DradaVan.GroupEnum.Twelve_OutMOPA && mod == DradaVan.ModuleEnum.OutMainboard))
            {
                // Only two group and module pairs reach this point: Twelve_MOPA with the
                // Mainboard, or Twelve_OutMOPA with the OutMainboard. Any other report, for
                // example Mod3 in a Twelve_MOPA group, leaves the LED untouched. Nothing is logged
                // either way.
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

        /// <summary>
        /// Only the two main boards update laser_ON; reports from other modules are ignored, and no
        /// LED or log entry changes here.
        /// </summary>
        void FiberLaser_CallBack_SIM_Ctrl(DradaVan.ModuleEnum mod, bool isOn)
        {
            if(mod == DradaVan.ModuleEnum.Mainboard || mod == DradaVan.ModuleEnum.OutMainboard)
            {
                laser_ON = isOn;
            }
        }
        #endregion

        /// <summary>
        /// Reports from the Mainboard are not logged, while the OutMainboard and modules are, and
        /// every report is logged, with no edge check. The refresh runs for every module, including
        /// the Mainboard.
        /// </summary>
        private void FiberLaser_CallBack_PowerRun(DradaVan.ModuleEnum mod, bool isOn)
        {
            if (mod != DradaVan.ModuleEnum.Mainboard)
            {
                SaveRecord_Status(mod, myLED_PowerRun, isOn);
            }
            Refresh_Alarm_PowerRun();
        }
        /// <summary>
        /// Logs each report, repeats included, because there is no edge flag for this signal, then
        /// redraws the laser indicator.
        /// </summary>
        private void FiberLaser_CallBack_LaserOn(DradaVan.ModuleEnum mod, bool isOn)
        {
            SaveRecord_Status(mod, myLED_Laser, isOn);
            Refresh_Alarm_Laser();
        }

        /// <summary>
        /// The indicator is refreshed before the record is written, so the log entry follows the
        /// visible change.
        /// </summary>
        private void FiberLaser_CallBack_Red_Switch(DradaVan.ModuleEnum mod, bool isOn)
        {
            Refresh_Alarm_RedSwitch();
            SaveRecord_Status(mod, myLED_Red, isOn);
        }

        /// <summary>
        /// Handles reports only from the Mainboard or the OutMainboard; other modules are ignored.
        /// Here isOn true means the stop is active, so the LED turns red on true and green on
        /// false, the reverse of most status LEDs.
        /// </summary>
        private void FiberLaser_CallBack_E_Stop(DradaVan.ModuleEnum mod, bool isOn)
        {
            if (mod == DradaVan.ModuleEnum.Mainboard || mod == DradaVan.ModuleEnum.OutMainboard)
            {
                this.Dispatcher.Invoke(() =>
                {
                    if (!isOn)
                    {
                        myLED_E_Stop.Green();
                    }
                    else
                    {
                        myLED_E_Stop.Red();
                    }
                });
                // Edge state lives in two places: the OutMainboard uses its alarmTimes entry and
                // the Mainboard uses mainBoard_AlarmTimes. A wrong branch would mix the two
                // boards' history.
                if (mod == DradaVan.ModuleEnum.OutMainboard)
                {
                    // Null means no report yet. A first true is logged as an alarm, while a first
                    // false is only stored, so startup does not produce a Remove_Alarm for an
                    // alarm that was never raised.
                    if (FiberLaser.alarmTimes[mod].E_Stop == null)
                    {
                        if (isOn)
                        {
                            SaveRecord_Alarm(mod, myLED_E_Stop, isOn);
                        }
                        FiberLaser.alarmTimes[mod].E_Stop = isOn;
                    }
                    else if (FiberLaser.alarmTimes[mod].E_Stop != isOn)
                    {
                        // A change in either direction is logged: true to false writes
                        // Remove_Alarm, false to true writes Alarm. Repeated equal reports fall
                        // through and are dropped.
                        SaveRecord_Alarm(mod, myLED_E_Stop, isOn);
                        FiberLaser.alarmTimes[mod].E_Stop = isOn;
                    }
                }
                else//mod==DradaVan.ModuleEnum.Mainboard
                {
                    // Mainboard counterpart using the same null-first rule, so the sequence null,
                    // false, false, true, true, false writes exactly two records, one Alarm and
                    // one Remove_Alarm.
                    if (FiberLaser.mainBoard_AlarmTimes.E_Stop == null)
                    {
                        if (isOn)
                        {
                            SaveRecord_Alarm(mod, myLED_E_Stop, isOn);
                        }
                        FiberLaser.mainBoard_AlarmTimes.E_Stop = isOn;
                    }
                    else if (FiberLaser.mainBoard_AlarmTimes.E_Stop != isOn)
                    {
                        SaveRecord_Alarm(mod, myLED_E_Stop, isOn);
                        FiberLaser.mainBoard_AlarmTimes.E_Stop = isOn;
                    }
                }
            }
        }
        #endregion

        #region 到期

        /// <summary>
        /// 刷新mylED_Expire的标识
        /// </summary>
        void Refresh_Expire()
        {
            // Rebuilds the whole label on each call. The manufacturer check runs first, so when
            // both are due the text shows the manufacturer suffix. For example, in English with
            // only the agent due the label becomes "Expirated(Agent)" on red. When neither is due
            // the LED turns green and the label is the base word with no suffix.
            this.Dispatcher.Invoke(() =>
            {
                string exp = "使用到期";
                if (MainWindow.isEnglish)
                {
                    exp = "Expirated";
                }
                if (FiberLaser.IsDue_Manufacturer())
                {
                    myLED_Expire.Red();
                    if (MainWindow.isEnglish)
                    {
                        exp += "(MFGR)";
                    }
                    else
                    {
                        exp += "(厂家)";
                    }
                }
                else if (FiberLaser.IsDue_Agent())
                {
                    myLED_Expire.Red();
                    if (MainWindow.isEnglish)
                    {
                        exp += "(Agent)";
                    }
                    else
                    {
                        exp += "(代理商)";
                    }
                }
                else
                {
                    myLED_Expire.Green();
                }
                // The text is set in all three branches, so switching language and calling this
                // again rewrites the label.
                myLED_Expire.Text = exp;
            });

        }
        /// <summary>
        /// 厂家加密到期回调
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="obj"></param>
        private void FiberLaser_CallBack_Due_Manufacturer(DradaVan.ModuleEnum mod, int obj)
        {
            //刷新显示
            Refresh_Expire();
            // Only a positive code raises the dialog and the record; zero or a negative value only
            // redraws the indicator. MessageBox.Show is modal, so the calling thread waits until
            // the user closes it and the log entry is written after that.
            if (obj > 0)
            {
                if (MainWindow.isEnglish)
                {
                    MessageBox.Show("The manufacturer encryption expires！\nCode：NO." + obj, mod.ToString());
                }
                else
                {
                    MessageBox.Show("厂家加密到期！\n代号：NO." + obj, mod.ToString());
                }
                //日志记录
                this.Dispatcher.Invoke(() =>
                {
                    string exp = "使用到期";
                    if (MainWindow.isEnglish)
                    {
                        exp = "Expirated";
                    }
                    string cod = "厂家代号：NO.";
                    if (MainWindow.isEnglish)
                    {
                        cod = "The manufacturer Code：NO.";
                    }
                    // Runs inside a Dispatcher.Invoke, and SaveRecord_Alarm calls Invoke again
                    // from the UI thread, which runs inline. With code 5 in English this logs key
                    // "Expirated" with detail "The manufacturer Code：NO.5".
                    SaveRecord_Alarm(mod, exp, cod + obj);
                });
            }
        }
        /// <summary>
        /// 代理商加密到期回调
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="obj"></param>
        private void FiberLaser_CallBack_Due_Agent(DradaVan.ModuleEnum mod, int obj)
        {
            //刷新显示
            Refresh_Expire();
            // Same flow as the manufacturer callback: refresh first, then for a positive code a
            // modal message box followed by an Alarm record.
            if (obj > 0)
            {
                if (MainWindow.isEnglish)
                {
                    MessageBox.Show("The agent encryption expires！\nCode：NO." + obj, mod.ToString());
                }
                else
                {
                    MessageBox.Show("代理商加密到期！\n代号：NO." + obj, mod.ToString());
                }
                //日志记录
                this.Dispatcher.Invoke(() =>
                {
                    string exp = "使用到期";
                    if (MainWindow.isEnglish)
                    {
                        exp = "Expirated";
                    }
                    string cod = "代理商代号：NO.";
                    if (MainWindow.isEnglish)
                    {
                        cod = "The agent Code：NO.";
                    }
                    // Logs key "使用到期" or "Expirated" with the agent code appended, for example
                    // "The agent Code：NO.3" for code 3 in English.
                    SaveRecord_Alarm(mod, exp, cod + obj);
                });
            }
        }
        #endregion

        #region 锁机
        /// <summary>
        /// 锁机(1.0.23.007版本弃用)
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="isOn"></param>
        private void FiberLaser_CallBack_Alarm_Lock_Old(DradaVan.ModuleEnum mod, bool isOn)
        {
        }

        #region 锁机报警
        /// <summary>
        /// 主控板前向光锁机
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="isOn"></param>
        private void FiberLaser_CallBack_Alarm_Lock(DradaVan.ModuleEnum mod, bool isOn)
        {
            // Label used as the log key for both raising and clearing, so the language active at
            // each call decides which text pairs up in the log.
            string strLock = "锁机：连续前向光报警";
            if (MainWindow.isEnglish)
            {
                strLock = "Machine Locked: Continuous Forward Light Alarm";
            }
            // Every module other than the Mainboard, including the OutMainboard and Mod1 to Mod12,
            // keeps this flag in alarmTimes. Refresh_Alarm_LockFlag reads it for those thirteen
            // entries.
            if (mod != DradaVan.ModuleEnum.Mainboard)
            {
                // Null-first edge rule: a first true is logged, a first false is only stored, and
                // later records are written only on a change.
                if (FiberLaser.alarmTimes[mod].Fwd_LockFlag == null)
                {
                    if (isOn)
                    {
                        SaveRecord_Alarm(mod, strLock, isOn);
                    }
                    FiberLaser.alarmTimes[mod].Fwd_LockFlag = isOn;
                }
                else if (FiberLaser.alarmTimes[mod].Fwd_LockFlag != isOn)
                {
                    SaveRecord_Alarm(mod, strLock, isOn);
                    FiberLaser.alarmTimes[mod].Fwd_LockFlag = isOn;
                }
            }
            else
            {
                // The Mainboard flag is kept apart in mainBoard_AlarmTimes and has top priority in
                // Refresh_Alarm_LockFlag.
                if (FiberLaser.mainBoard_AlarmTimes.Fwd_LockFlag == null)
                {
                    if (isOn)
                    {
                        SaveRecord_Alarm(mod, strLock, isOn);
                    }
                    FiberLaser.mainBoard_AlarmTimes.Fwd_LockFlag = isOn;
                }
                else if (FiberLaser.mainBoard_AlarmTimes.Fwd_LockFlag != isOn)
                {
                    SaveRecord_Alarm(mod, strLock, isOn);
                    FiberLaser.mainBoard_AlarmTimes.Fwd_LockFlag = isOn;
                }
            }
            // Runs after the flag update and for every report, so the lock indicator and unlock
            // prompt follow the newest state even when nothing was logged.
            Refresh_Alarm_LockFlag();
        }
        /// <summary>
        /// 主控板后向光锁机
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="isOn"></param>
        private void FiberLaser_CallBack_Alarm_Bwd_Lock(DradaVan.ModuleEnum mod, bool isOn)
        {
            // Unlike the forward-light lock, this one tracks only the OutMainboard and the
            // Mainboard; reports from other modules skip the state update but still trigger the
            // refresh below.
            string strLock = "锁机：连续回光报警";
            if (MainWindow.isEnglish)
            {
                strLock = "Machine Locked: Continuous Backlight Alarm";
            }
            // Only the OutMainboard is handled via alarmTimes here; Refresh_Alarm_LockFlag reads
            // the backlight flag for no other module.
            if (mod == DradaVan.ModuleEnum.OutMainboard)
            {
                if (FiberLaser.alarmTimes[mod].Bwd_LockFlag == null)
                {
                    if (isOn)
                    {
                        SaveRecord_Alarm(mod, strLock, isOn);
                    }
                    FiberLaser.alarmTimes[mod].Bwd_LockFlag = isOn;
                }
                else if (FiberLaser.alarmTimes[mod].Bwd_LockFlag != isOn)
                {
                    SaveRecord_Alarm(mod, strLock, isOn);
                    FiberLaser.alarmTimes[mod].Bwd_LockFlag = isOn;
                }
            }
            else if (mod == DradaVan.ModuleEnum.Mainboard)
            {
                // Mainboard flag, same null-first rule: a first true is logged, a first false is
                // only stored.
                if (FiberLaser.mainBoard_AlarmTimes.Bwd_LockFlag == null)
                {
                    if (isOn)
                    {
                        SaveRecord_Alarm(mod, strLock, isOn);
                    }
                    FiberLaser.mainBoard_AlarmTimes.Bwd_LockFlag = isOn;
                }
                else if (FiberLaser.mainBoard_AlarmTimes.Bwd_LockFlag != isOn)
                {
                    SaveRecord_Alarm(mod, strLock, isOn);
                    FiberLaser.mainBoard_AlarmTimes.Bwd_LockFlag = isOn;
                }
            }
            // Refresh runs even for modules that were skipped above, so it simply redraws the
            // current lock state.
            Refresh_Alarm_LockFlag();
        }
        /// <summary>
        /// 主控板QBH温度锁机
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="isOn"></param>
        private void FiberLaser_CallBack_Alarm_QBHT_Lock(DradaVan.ModuleEnum mod, bool isOn)
        {
            // Like the backlight lock, this tracks only the OutMainboard and the Mainboard; other
            // modules change no flag.
            string strLock = "锁机：连续QBH温度报警";
            if (MainWindow.isEnglish)
            {
                strLock = "Machine Locked: Continuous QBH Temperature Alarm";
            }
            // Stored in the OutMainboard's alarmTimes entry, which Refresh_Alarm_LockFlag checks
            // with index 2.
            if (mod == DradaVan.ModuleEnum.OutMainboard)
            {
                if (FiberLaser.alarmTimes[mod].QBHT_LockFlag == null)
                {
                    if (isOn)
                    {
                        SaveRecord_Alarm(mod, strLock, isOn);
                    }
                    FiberLaser.alarmTimes[mod].QBHT_LockFlag = isOn;
                }
                else if (FiberLaser.alarmTimes[mod].QBHT_LockFlag != isOn)
                {
                    SaveRecord_Alarm(mod, strLock, isOn);
                    FiberLaser.alarmTimes[mod].QBHT_LockFlag = isOn;
                }
            }
            else if (mod == DradaVan.ModuleEnum.Mainboard)
            {
                // Mainboard QBH temperature flag under the same null-first rule.
                if (FiberLaser.mainBoard_AlarmTimes.QBHT_LockFlag == null)
                {
                    if (isOn)
                    {
                        SaveRecord_Alarm(mod, strLock, isOn);
                    }
                    FiberLaser.mainBoard_AlarmTimes.QBHT_LockFlag = isOn;
                }
                else if (FiberLaser.mainBoard_AlarmTimes.QBHT_LockFlag != isOn)
                {
                    SaveRecord_Alarm(mod, strLock, isOn);
                    FiberLaser.mainBoard_AlarmTimes.QBHT_LockFlag = isOn;
                }
            }
            // Redraws the lock indicator with the flag that was just stored.
            Refresh_Alarm_LockFlag();
        }
        #endregion

        /// <summary>
        /// 刷新mylED_Locked的标识
        /// </summary>
        void Refresh_Alarm_LockFlag()
        {
            // Only the first true flag in a fixed order is shown: Mainboard forward, backlight,
            // QBHT, then OutMainboard forward, backlight, QBHT, then the forward flag of Mod1 to
            // Mod12. The second ShowUnlockWindow argument is 0 for forward, 1 for backlight and 2
            // for QBHT. For example, with Mod3 forward and OutMainboard backlight both set, the
            // label reads "Locked(Bwd)" and ShowUnlockWindow(OutMainboard, 1) is called.
            this.Dispatcher.Invoke(() =>
            {
                // Set first and cleared only in the final branch, so any matching lock leaves
                // is_Lock true.
                is_Lock = true;
                // Comparing with true treats null, meaning never reported, the same as not locked.
                if (FiberLaser.mainBoard_AlarmTimes.Fwd_LockFlag == true)
                {
                    myLED_Locked.Red();
                    if (MainWindow.isEnglish)
                    {
                        myLED_Locked.Text = "Locked(MB-Fwd)";
                    }
                    else
                    {
                        myLED_Locked.Text = "锁机(主控板-前向光)";
                    }
                    // Called on every refresh while this lock stays set, not only when it first
                    // appears.
                    ShowUnlockWindow(DradaVan.ModuleEnum.Mainboard, 0);
                }
                else if (FiberLaser.mainBoard_AlarmTimes.Bwd_LockFlag == true)
                {
                    myLED_Locked.Red();
                    if (MainWindow.isEnglish)
                    {
                        myLED_Locked.Text = "Locked(MB-Bwd)";
                    }
                    else
                    {
                        myLED_Locked.Text = "锁机(主控板-回光)";
                    }
                    ShowUnlockWindow(DradaVan.ModuleEnum.Mainboard, 1);
                }
                else if (FiberLaser.mainBoard_AlarmTimes.QBHT_LockFlag == true)
                {
                    myLED_Locked.Red();
                    if (MainWindow.isEnglish)
                    {
                        myLED_Locked.Text = "Locked(MB-QBHT)";
                    }
                    else
                    {
                        myLED_Locked.Text = "锁机(主控板-QBHT)";
                    }
                    ShowUnlockWindow(DradaVan.ModuleEnum.Mainboard, 2);
                }
                else if (FiberLaser.alarmTimes[DradaVan.ModuleEnum.OutMainboard].Fwd_LockFlag == true)
                {
                    myLED_Locked.Red();
                    if (MainWindow.isEnglish)
                    {
                        myLED_Locked.Text = "Locked(Fwd)";
                    }
                    else
                    {
                        myLED_Locked.Text = "锁机(前向光)";
                    }
                    ShowUnlockWindow(DradaVan.ModuleEnum.OutMainboard, 0);
                }
                else if (FiberLaser.alarmTimes[DradaVan.ModuleEnum.OutMainboard].Bwd_LockFlag == true)
                {
                    myLED_Locked.Red();
                    if (MainWindow.isEnglish)
                    {
                        myLED_Locked.Text = "Locked(Bwd)";
                    }
                    else
                    {
                        myLED_Locked.Text = "锁机(回光)";
                    }
                    ShowUnlockWindow(DradaVan.ModuleEnum.OutMainboard, 1);
                }
                else if (FiberLaser.alarmTimes[DradaVan.ModuleEnum.OutMainboard].QBHT_LockFlag == true)
                {
                    myLED_Locked.Red();
                    if (MainWindow.isEnglish)
                    {
                        myLED_Locked.Text = "Locked(QBHT)";
                    }
                    else
                    {
                        myLED_Locked.Text = "锁机(QBHT)";
                    }
                    ShowUnlockWindow(DradaVan.ModuleEnum.OutMainboard, 2);
                }
                else if (FiberLaser.alarmTimes[DradaVan.ModuleEnum.Mod1].Fwd_LockFlag == true)
                {
                    myLED_Locked.Red();
                    if (MainWindow.isEnglish)
                    {
                        myLED_Locked.Text = "Locked（mod1）";
                    }
                    else
                    {
                        myLED_Locked.Text = "锁机（模块1）";
                    }
                    ShowUnlockWindow(DradaVan.ModuleEnum.Mod1, 0);
                }
                else if (FiberLaser.alarmTimes[DradaVan.ModuleEnum.Mod2].Fwd_LockFlag == true)
                {
                    myLED_Locked.Red();
                    if (MainWindow.isEnglish)
                    {
                        myLED_Locked.Text = "Locked（mod2）";
                    }
                    else
                    {
                        myLED_Locked.Text = "锁机（模块2）";
                    }
                    ShowUnlockWindow(DradaVan.ModuleEnum.Mod2, 0);
                }
                else if (FiberLaser.alarmTimes[DradaVan.ModuleEnum.Mod3].Fwd_LockFlag == true)
                {
                    myLED_Locked.Red();
                    if (MainWindow.isEnglish)
                    {
                        myLED_Locked.Text = "Locked（mod3）";
                    }
                    else
                    {
                        myLED_Locked.Text = "锁机（模块3）";
                    }
                    ShowUnlockWindow(DradaVan.ModuleEnum.Mod3, 0);
                }
                else if (FiberLaser.alarmTimes[DradaVan.ModuleEnum.Mod4].Fwd_LockFlag == true)
                {
                    myLED_Locked.Red();
                    if (MainWindow.isEnglish)
                    {
                        myLED_Locked.Text = "Locked（mod4）";
                    }
                    else
                    {
                        myLED_Locked.Text = "锁机（模块4）";
                    }
                    ShowUnlockWindow(DradaVan.ModuleEnum.Mod4, 0);
                }
                else if (FiberLaser.alarmTimes[DradaVan.ModuleEnum.Mod5].Fwd_LockFlag == true)
                {
                    myLED_Locked.Red();
                    if (MainWindow.isEnglish)
                    {
                        myLED_Locked.Text = "Locked（mod5）";
                    }
                    else
                    {
                        myLED_Locked.Text = "锁机（模块5）";
                    }
                    ShowUnlockWindow(DradaVan.ModuleEnum.Mod5, 0);
                }
                else if (FiberLaser.alarmTimes[DradaVan.ModuleEnum.Mod6].Fwd_LockFlag == true)
                {
                    myLED_Locked.Red();
                    if (MainWindow.isEnglish)
                    {
                        myLED_Locked.Text = "Locked（mod6）";
                    }
                    else
                    {
                        myLED_Locked.Text = "锁机（模块6）";
                    }
                    ShowUnlockWindow(DradaVan.ModuleEnum.Mod6, 0);
                }
                else if (FiberLaser.alarmTimes[DradaVan.ModuleEnum.Mod7].Fwd_LockFlag == true)
                {
                    myLED_Locked.Red();
                    if (MainWindow.isEnglish)
                    {
                        myLED_Locked.Text = "Locked（mod7）";
                    }
                    else
                    {
                        myLED_Locked.Text = "锁机（模块7）";
                    }
                    ShowUnlockWindow(DradaVan.ModuleEnum.Mod7, 0);
                }
                else if (FiberLaser.alarmTimes[DradaVan.ModuleEnum.Mod8].Fwd_LockFlag == true)
                {
                    myLED_Locked.Red();
                    if (MainWindow.isEnglish)
                    {
                        myLED_Locked.Text = "Locked（mod8）";
                    }
                    else
                    {
                        myLED_Locked.Text = "锁机（模块8）";
                    }
                    ShowUnlockWindow(DradaVan.ModuleEnum.Mod8, 0);
                }
                else if (FiberLaser.alarmTimes[DradaVan.ModuleEnum.Mod9].Fwd_LockFlag == true)
                {
                    myLED_Locked.Red();
                    if (MainWindow.isEnglish)
                    {
                        myLED_Locked.Text = "Locked（mod9）";
                    }
                    else
                    {
                        myLED_Locked.Text = "锁机（模块9）";
                    }
                    ShowUnlockWindow(DradaVan.ModuleEnum.Mod9, 0);
                }
                else if (FiberLaser.alarmTimes[DradaVan.ModuleEnum.Mod10].Fwd_LockFlag == true)
                {
                    myLED_Locked.Red();
                    if (MainWindow.isEnglish)
                    {
                        myLED_Locked.Text = "Locked（mod10）";
                    }
                    else
                    {
                        myLED_Locked.Text = "锁机（模块10）";
                    }
                    ShowUnlockWindow(DradaVan.ModuleEnum.Mod10, 0);
                }
                else if (FiberLaser.alarmTimes[DradaVan.ModuleEnum.Mod11].Fwd_LockFlag == true)
                {
                    myLED_Locked.Red();
                    if (MainWindow.isEnglish)
                    {
                        myLED_Locked.Text = "Locked（mod11）";
                    }
                    else
                    {
                        myLED_Locked.Text = "锁机（模块11）";
                    }
                    ShowUnlockWindow(DradaVan.ModuleEnum.Mod11, 0);
                }
                else if (FiberLaser.alarmTimes[DradaVan.ModuleEnum.Mod12].Fwd_LockFlag == true)
                {
                    myLED_Locked.Red();
                    if (MainWindow.isEnglish)
                    {
                        myLED_Locked.Text = "Locked（mod12）";
                    }
                    else
                    {
                        myLED_Locked.Text = "锁机（模块12）";
                    }
                    ShowUnlockWindow(DradaVan.ModuleEnum.Mod12, 0);
                }
                else
                {
                    // No source is locked, so is_Lock is cleared and the plain label shows on
                    // green, with no unlock prompt.
                    is_Lock = false;
                    myLED_Locked.Green();
                    if (MainWindow.isEnglish)
                    {
                        myLED_Locked.Text = "Locked";
                    }
                    else
                    {
                        myLED_Locked.Text = "锁机";
                    }
                }
            });
        }
        #endregion

        #region 泵源

        /// <summary>
        /// 泵源温度
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="isOn"></param>
        private void FiberLaser_CallBack_Alarm_T(DradaVan.ModuleEnum mod, bool isOn)
        {
            // Reports from the Mainboard change no flag and write no record; the other modules use
            // the null-first edge rule in alarmTimes. The refresh below still runs for every
            // module.
            if (mod != DradaVan.ModuleEnum.Mainboard)
            {
                // The key is this prefix joined to myLED_Temp.Text, for example "pump" plus the
                // LED text in English.
                string strPumpT = "泵源";
                if (MainWindow.isEnglish)
                {
                    strPumpT = "pump";
                }
                if (FiberLaser.alarmTimes[mod].Pump_T == null)
                {
                    if (isOn)
                    {
                        // The LED text is read on the UI thread here; the inner SaveRecord_Alarm
                        // call then runs its own Invoke inline.
                        this.Dispatcher.Invoke(() =>
                        {
                            SaveRecord_Alarm(mod, strPumpT + myLED_Temp.Text, isOn);
                        });
                    }
                    FiberLaser.alarmTimes[mod].Pump_T = isOn;
                }
                else if (FiberLaser.alarmTimes[mod].Pump_T != isOn)
                {
                    // A change in either direction writes a record, an Alarm on true or a
                    // Remove_Alarm on false, then the stored flag is updated.
                    this.Dispatcher.Invoke(() =>
                    {
                        SaveRecord_Alarm(mod, strPumpT + myLED_Temp.Text, isOn);
                    });
                    FiberLaser.alarmTimes[mod].Pump_T = isOn;
                }
            }
            // Redraws the pump temperature indicator for every report, including those from the
            // Mainboard.
            Refresh_Alarm_PumpT();
        }
        #endregion

    }
}
