/*
 * Turns FiberLaser's alarm flags into the colours, texts and layout of the monitor's status LEDs.
 * Each Refresh_Alarm_* method first reads flags on the calling thread, taking per-module data from
 * FiberLaser.alarmTimes or board-level data from FiberLaser.mainBoard_AlarmTimes according to
 * FiberLaser.selectedMod, and then applies the result inside Dispatcher.Invoke. Is_All_Alarm and
 * Is_Communicated_Alarm reduce many nullable flags to one bool? plus a label, and
 * Refresh_Alarm_All also hands its bool? to Alarm_CallBack. Flags are compared with == true or ==
 * false, so a null flag counts as neither set nor clear. Label language follows
 * MainWindow.isEnglish.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace RalriNia.AppCtrl
{
    using DradaVan = global::DradaVan.DradaVan;

    /// <summary>
    /// Ctrl_MyMonitor.xaml 的交互逻辑
    /// </summary>
    public partial class MyMonitor : UserControl
    {
        /// <summary>
        /// Reads pump-temperature flags on the calling thread and paints inside Dispatcher.Invoke.
        /// With a module selected, a null Pump_T shows green, the same as false.
        /// </summary>
        private void Refresh_Alarm_PumpT()
        {
            // With a single module selected, only that module's pump temperature drives
            // myLED_Temp. With the main board (MainCtrlBoard) selected, every module gets its own text box
            // and myLED_Temp_Avg summarises them.
            if (FiberLaser.selectedMod != DradaVan.ModuleEnum.MainCtrlBoard)
            {
                bool isAlarm = false;
                // selectedMod must hold a value here, because converting a null Nullable to the
                // enum throws InvalidOperationException.
                if (FiberLaser.alarmTimes[(DradaVan.ModuleEnum)FiberLaser.selectedMod].Pump_T == true)
                {
                    isAlarm = true;
                }

                //更新UI
                Dispatcher.Invoke(() =>
                {
                    if (isAlarm)
                    {
                        myLED_Temp.Red();
                    }
                    else
                    {
                        myLED_Temp.Green();
                    }
                });
            }
            else
            {
                // Starts true and is cleared from inside the dispatcher lambdas. Dispatcher.Invoke
                // blocks until each lambda has run, so every write lands before the summary LED is
                // chosen below; with BeginInvoke the summary could read a stale value.
                bool isNormal = true;
                // The main board and ALL have no per-module temperature box, so they are skipped. Every
                // other key must have a matching named TextBox in grid_IT_Avg.
                foreach(var alarm in FiberLaser.alarmTimes)
                {
                    if (alarm.Key != DradaVan.ModuleEnum.MainCtrlBoard
                        && alarm.Key != DradaVan.ModuleEnum.ALL)
                    {
                        // Builds the control name from the enum name. For example, Module_3
                        // becomes "3", and the lookup is "txt_T3_Avg".
                        string strNum = alarm.Key.ToString().Replace("Module_", "");
                        Dispatcher.Invoke(() =>
                        {
                            TextBox txt = grid_IT_Avg.FindName("txt_T" + strNum + "_Avg") as TextBox;

                            // Keys for which IsFPGA is true are coloured from PumpT_Second_3000C,
                            // all others from Pump_T; the two branches otherwise match.
                            if (FiberLaser.IsFPGA(alarm.Key))
                            {
                                // A null flag greys both text and border and leaves isNormal
                                // alone, so a module with no reading does not turn the summary
                                // red.
                                if (alarm.Value.PumpT_Second_3000C == null)
                                {
                                    txt.Foreground = brush_DisEnable;
                                    txt.BorderBrush = brush_DisEnable;
                                }
                                else
                                {
                                    // Any non-null reading greys only the border; the text is
                                    // orange-red for an alarm and green otherwise, and only an
                                    // alarm clears isNormal.
                                    txt.BorderBrush = brush_DisEnable;
                                    if (alarm.Value.PumpT_Second_3000C == true)
                                    {
                                        isNormal = false;

                                        txt.Foreground = brush_OrangeRed;
                                    }
                                    else
                                    {
                                        txt.Foreground = brush_Green;
                                    }
                                }

                            }
                            else
                            {
                                if (alarm.Value.Pump_T == null)
                                {
                                    txt.Foreground = brush_DisEnable;
                                    txt.BorderBrush = brush_DisEnable;
                                }
                                else
                                {
                                    txt.BorderBrush = brush_DisEnable;
                                    if (alarm.Value.Pump_T == true)
                                    {
                                        isNormal = false;

                                        txt.Foreground = brush_OrangeRed;
                                    }
                                    else
                                    {
                                        txt.Foreground = brush_Green;
                                    }
                                }

                            }
                        });


                    }
                }

                // Example: modules 1 and 2 false and module 3 true give boxes 1 and 2 green, box 3
                // orange-red and this LED red; when every flag is null or false it is green.
                Dispatcher.Invoke(() =>
                {
                    if (isNormal)
                    {
                        myLED_Temp_Avg.Green();
                    }
                    else
                    {
                        myLED_Temp_Avg.Red();
                    }
                });

            }

        }
        /// <summary>
        /// Lights myLED_Red green when the selected source's RedSwitch flag is true and turns it
        /// off for false or null. With MainCtrlBoard selected, the board's own flag in
        /// mainBoard_AlarmTimes is read instead of a module entry.
        /// </summary>
        private void Refresh_Alarm_RedSwitch()
        {
            bool isOpen = false;
            if (FiberLaser.selectedMod == DradaVan.ModuleEnum.MainCtrlBoard)
            {
                if (FiberLaser.mainBoard_AlarmTimes.RedSwitch == true)
                {
                    isOpen = true;
                }
            }
            else
            {
                //选择模块
                if (FiberLaser.alarmTimes[(DradaVan.ModuleEnum)FiberLaser.selectedMod].RedSwitch == true)
                {
                    isOpen = true;
                }
            }


            //更新UI
            Dispatcher.Invoke(() =>
            {
                if (isOpen)
                {
                    myLED_Red.Green();
                }
                else
                {
                    myLED_Red.OFF();
                }
            });
        }
        /// <summary>
        /// Same pattern as Refresh_Alarm_RedSwitch for the Laser flag: green when true, off for
        /// false or null, with the main board read from mainBoard_AlarmTimes.
        /// </summary>
        private void Refresh_Alarm_Laser()
        {
            bool isOpen = false;
            if (FiberLaser.selectedMod != DradaVan.ModuleEnum.MainCtrlBoard)
            {
                if (FiberLaser.alarmTimes[(DradaVan.ModuleEnum)FiberLaser.selectedMod].Laser == true)
                {
                    isOpen = true;
                }
            }
            else
            {
                //选择主控板
                if (FiberLaser.mainBoard_AlarmTimes.Laser == true)
                {
                    isOpen = true;
                }
            }

            //更新UI
            Dispatcher.Invoke(() =>
            {
                if (isOpen)
                {
                    myLED_Laser.Green();
                }
                else
                {
                    myLED_Laser.OFF();
                }
            });
        }
        private void Refresh_Alarm_PowerRun()
        {
            bool isOpen = false;

            // The main board has no PowerRun flag here, so with MainCtrlBoard selected this LED is always
            // off.
            if (FiberLaser.selectedMod != DradaVan.ModuleEnum.MainCtrlBoard)
            {
                // As in Refresh_Alarm_PumpT, the cast needs selectedMod to hold a value; a null
                // selectedMod compares unequal to MainCtrlBoard and so reaches this cast.
                if (FiberLaser.alarmTimes[(DradaVan.ModuleEnum)FiberLaser.selectedMod].PowerRun == true)
                {
                    isOpen = true;
                }
            }

            //更新UI
            Dispatcher.Invoke(() =>
            {
                if (isOpen)
                {
                    myLED_PowerRun.Green();
                }
                else
                {
                    myLED_PowerRun.OFF();
                }
            });
        }
        /// <summary>
        /// Computes the overall alarm state, notifies Alarm_CallBack, then paints myLED_Alarm with
        /// the label built by Is_All_Alarm.
        /// </summary>
        private void Refresh_Alarm_All()
        {
            //报警总指示
            string txt = "";
            bool? isAlarm = Is_All_Alarm(out txt);
            //触发外面绑定的监听方法
            if (Alarm_CallBack != null)
            {
                // The callback runs on the calling thread, before the UI update, and receives the
                // raw bool? including null.
                Alarm_CallBack(isAlarm);
            }

            //更新UI
            Dispatcher.Invoke(() =>
            {
                this.myLED_Alarm.Text = txt;

                // true paints red, false orange and null green, so a disconnected laser, which
                // makes Is_All_Alarm return null, shows green.
                if (isAlarm == true)
                {
                    myLED_Alarm.Red();
                }
                else if(isAlarm == false)
                {
                    myLED_Alarm.Orange();
                }
                else
                {
                    myLED_Alarm.Green();
                }
            });
        }

        /// <summary>
        /// 所有报警存在一个满足
        /// </summary>
        /// <returns>bool? 返回null:报警灯绿；false:报警灯橙；true:报警灯红</returns>
        private bool? Is_All_Alarm(out string msg)
        {
            // Stays null when FiberLaser.Connected is false or when neither pass below finds an
            // answer; the label then keeps the plain word.
            bool? isAlarm = null;
            msg = MainWindow.isEnglish ? "Alarm" : "报警";

            if (FiberLaser.Connected)
            {
                int alarmNum = -1;//-1不存在报警；0主控板发生报警；1模块1；2模块2；3模块3……
                              //如果选择的是模块
                if (FiberLaser.selectedMod != DradaVan.ModuleEnum.MainCtrlBoard)
                {
                    // With a module selected, that module's IsAlarming result is returned
                    // unchanged and the label carries no module number. A null selectedMod also
                    // lands here, since null compares unequal to MainCtrlBoard, and the HasValue
                    // check returns null for it.
                    isAlarm = FiberLaser.selectedMod.HasValue ? FiberLaser.IsAlarming(FiberLaser.selectedMod.Value) : (bool?)null;
                }
                else
                {
                    // First pass: picks the first source, in the order modules 1 to 12 then main
                    // board, whose IsAlarming is true. For example, if Module_3 and MainCtrlBoard
                    // are both alarming, alarmNum becomes 3 and the label names module 3.
                    if (FiberLaser.IsAlarming(DradaVan.ModuleEnum.Module_1) == true)
                    {
                        alarmNum = 1;
                    }
                    else if (FiberLaser.IsAlarming(DradaVan.ModuleEnum.Module_2) == true)
                    {
                        alarmNum = 2;
                    }
                    else if (FiberLaser.IsAlarming(DradaVan.ModuleEnum.Module_3) == true)
                    {
                        alarmNum = 3;
                    }
                    else if (FiberLaser.IsAlarming(DradaVan.ModuleEnum.Module_4) == true)
                    {
                        alarmNum = 4;
                    }
                    else if (FiberLaser.IsAlarming(DradaVan.ModuleEnum.Module_5) == true)
                    {
                        alarmNum = 5;
                    }
                    else if (FiberLaser.IsAlarming(DradaVan.ModuleEnum.Module_6) == true)
                    {
                        alarmNum = 6;
                    }
                    else if (FiberLaser.IsAlarming(DradaVan.ModuleEnum.Module_7) == true)
                    {
                        alarmNum = 7;
                    }
                    else if (FiberLaser.IsAlarming(DradaVan.ModuleEnum.Module_8) == true)
                    {
                        alarmNum = 8;
                    }
                    else if (FiberLaser.IsAlarming(DradaVan.ModuleEnum.Module_9) == true)
                    {
                        alarmNum = 9;
                    }
                    else if (FiberLaser.IsAlarming(DradaVan.ModuleEnum.Module_10) == true)
                    {
                        alarmNum = 10;
                    }
                    else if (FiberLaser.IsAlarming(DradaVan.ModuleEnum.Module_11) == true)
                    {
                        alarmNum = 11;
                    }
                    else if (FiberLaser.IsAlarming(DradaVan.ModuleEnum.Module_12) == true)
                    {
                        alarmNum = 12;
                    }
                    else if (FiberLaser.IsAlarming(DradaVan.ModuleEnum.MainCtrlBoard) == true)
                    {
                        // The main board is checked only after all twelve modules, so it is named
                        // only when no module is alarming.
                        alarmNum = 0;
                    }
                    //如果存在报警
                    if (alarmNum >= 0)
                    {
                        // Any true in the first pass decides the result, and the second pass is
                        // skipped.
                        isAlarm = true;
                    }
                    else if (FiberLaser.IsAlarming(DradaVan.ModuleEnum.Module_1) == false)
                    {
                        // Second pass, reached only when nothing is alarming: picks the first
                        // source, in the same order, whose IsAlarming is false, skipping those
                        // that return null. If every source returns null, alarmNum stays -1 and
                        // the result stays null.
                        alarmNum = 1;
                    }
                    else if (FiberLaser.IsAlarming(DradaVan.ModuleEnum.Module_2) == false)
                    {
                        alarmNum = 2;
                    }
                    else if (FiberLaser.IsAlarming(DradaVan.ModuleEnum.Module_3) == false)
                    {
                        alarmNum = 3;
                    }
                    else if (FiberLaser.IsAlarming(DradaVan.ModuleEnum.Module_4) == false)
                    {
                        alarmNum = 4;
                    }
                    else if (FiberLaser.IsAlarming(DradaVan.ModuleEnum.Module_5) == false)
                    {
                        alarmNum = 5;
                    }
                    else if (FiberLaser.IsAlarming(DradaVan.ModuleEnum.Module_6) == false)
                    {
                        alarmNum = 6;
                    }
                    else if (FiberLaser.IsAlarming(DradaVan.ModuleEnum.Module_7) == false)
                    {
                        alarmNum = 7;
                    }
                    else if (FiberLaser.IsAlarming(DradaVan.ModuleEnum.Module_8) == false)
                    {
                        alarmNum = 8;
                    }
                    else if (FiberLaser.IsAlarming(DradaVan.ModuleEnum.Module_9) == false)
                    {
                        alarmNum = 9;
                    }
                    else if (FiberLaser.IsAlarming(DradaVan.ModuleEnum.Module_10) == false)
                    {
                        alarmNum = 10;
                    }
                    else if (FiberLaser.IsAlarming(DradaVan.ModuleEnum.Module_11) == false)
                    {
                        alarmNum = 11;
                    }
                    else if (FiberLaser.IsAlarming(DradaVan.ModuleEnum.Module_12) == false)
                    {
                        alarmNum = 12;
                    }
                    else if (FiberLaser.IsAlarming(DradaVan.ModuleEnum.MainCtrlBoard) == false)
                    {
                        alarmNum = 0;
                    }
                    //如果不存在报警
                    if (isAlarm == null && alarmNum >= 0)
                    {
                        // At least one source answered false and none true, so the result is
                        // false, which Refresh_Alarm_All paints orange.
                        isAlarm = false;
                    }


                    if (isAlarm != null)
                    {
                        // The label names whichever source a pass matched, in the false case too.
                        // Example: Module_1 null and Module_2 false, with nothing true, give
                        // isAlarm false and the English label "Alarm(mod2)"; a match on the main
                        // board gives "Alarm(MB)".
                        if (alarmNum > 0)
                        {
                            msg = MainWindow.isEnglish ? ("Alarm(mod" + alarmNum + ")") : ("报警(模块" + alarmNum + ")");
                        }
                        else if(alarmNum==0)
                        {
                            msg = MainWindow.isEnglish ? ("Alarm(MB)") : "报警(主控板)";
                        }
                    }
                }
            }

            return isAlarm;
        }
        /// <summary>
        /// Paints myLED_COM from Is_Communicated_Alarm: true red, false green, null off. This
        /// differs from myLED_Alarm, where false is orange and null green.
        /// </summary>
        private void Refresh_Alarm_Communication()
        {
            string txt = "";
            bool? isAlarm = Is_Communicated_Alarm(out txt);

            //更新UI
            Dispatcher.Invoke(() =>
            {
                this.myLED_COM.Text = txt;

                if (isAlarm == true)
                {
                    myLED_COM.Red();
                }
                else if (isAlarm == false)
                {
                    myLED_COM.Green();
                }
                else
                {
                    myLED_COM.OFF();
                }
            });
        }

        /// <summary>
        /// 到当前选择模块的通讯为连接状态
        /// </summary>
        private bool? Is_Communicated_Alarm(out string msg)
        {
            bool? isAlarm = null;
            msg = MainWindow.isEnglish ? "COMM" : "通讯";

            // When not connected the result stays null and the LED is turned off.
            if (FiberLaser.Connected)
            {
                if (FiberLaser.myGroup == DradaVan.GroupEnum.Mid_Power_中功率)
                {
                    // Mid-power groups use only the connection state; inside this Connected branch
                    // the expression gives false, so the LED shows green while Connected still
                    // reads true.
                    isAlarm = !FiberLaser.Connected;
                }
                else if(FiberLaser.myGroup == DradaVan.GroupEnum.High_Power_高功率)
                {
                    // High-power groups read the main board's per-module communication flags. For
                    // a single module the nullable flag is returned as is, so a null flag turns
                    // the LED off.
                    switch (FiberLaser.selectedMod)
                    {
                        case DradaVan.ModuleEnum.Module_1:
                            isAlarm = FiberLaser.mainBoard_AlarmTimes.Communication_Mod1;
                            break;
                        case DradaVan.ModuleEnum.Module_2:
                            isAlarm = FiberLaser.mainBoard_AlarmTimes.Communication_Mod2;
                            break;
                        case DradaVan.ModuleEnum.Module_3:
                            isAlarm = FiberLaser.mainBoard_AlarmTimes.Communication_Mod3;
                            break;
                        case DradaVan.ModuleEnum.Module_4:
                            isAlarm = FiberLaser.mainBoard_AlarmTimes.Communication_Mod4;
                            break;
                        case DradaVan.ModuleEnum.Module_5:
                            isAlarm = FiberLaser.mainBoard_AlarmTimes.Communication_Mod5;
                            break;
                        case DradaVan.ModuleEnum.Module_6:
                            isAlarm = FiberLaser.mainBoard_AlarmTimes.Communication_Mod6;
                            break;
                        case DradaVan.ModuleEnum.Module_7:
                            isAlarm = FiberLaser.mainBoard_AlarmTimes.Communication_Mod7;
                            break;
                        case DradaVan.ModuleEnum.Module_8:
                            isAlarm = FiberLaser.mainBoard_AlarmTimes.Communication_Mod8;
                            break;
                        case DradaVan.ModuleEnum.Module_9:
                            isAlarm = FiberLaser.mainBoard_AlarmTimes.Communication_Mod9;
                            break;
                        case DradaVan.ModuleEnum.Module_10:
                            isAlarm = FiberLaser.mainBoard_AlarmTimes.Communication_Mod10;
                            break;
                        case DradaVan.ModuleEnum.Module_11:
                            isAlarm = FiberLaser.mainBoard_AlarmTimes.Communication_Mod11;
                            break; 
                        case DradaVan.ModuleEnum.Module_12:
                            isAlarm = FiberLaser.mainBoard_AlarmTimes.Communication_Mod12;
                            break;
                        // With the main board selected, scans modules 1 to 12 for the first
                        // communication flag that is true; null and false both count as no fault.
                        // Example: Mod4 and Mod9 both true give alarmNum 4 and the English label
                        // "COMM(mod4)".
                        case DradaVan.ModuleEnum.MainCtrlBoard:

                            int alarmNum = 0;
                            if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod1 == true)
                            {
                                alarmNum = 1;
                            }
                            else if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod2 == true)
                            {
                                alarmNum = 2;
                            }
                            else if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod3 == true)
                            {
                                alarmNum = 3;
                            }
                            else if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod4 == true)
                            {
                                alarmNum = 4;
                            }
                            else if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod5 == true)
                            {
                                alarmNum = 5;
                            }
                            else if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod6 == true)
                            {
                                alarmNum = 6;
                            }
                            else if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod7 == true)
                            {
                                alarmNum = 7;
                            }
                            else if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod8 == true)
                            {
                                alarmNum = 8;
                            }
                            else if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod9 == true)
                            {
                                alarmNum = 9;
                            }
                            else if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod10 == true)
                            {
                                alarmNum = 10;
                            }
                            else if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod11 == true)
                            {
                                alarmNum = 11;
                            }
                            else if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod12 == true)
                            {
                                alarmNum = 12;
                            }

                            if (alarmNum > 0)
                            {
                                isAlarm = true;
                                msg = MainWindow.isEnglish ? ("COMM(mod"+alarmNum+")") : ("通讯(模块"+alarmNum+")");
                            }
                            else
                            {
                                // No true flag among the twelve, including when all are null,
                                // gives false and a green LED with the plain label.
                                isAlarm = false;
                            }
                            break;
                        // Any other selection, such as ALL or a null selectedMod, leaves the
                        // result null and the LED off.
                        default:
                            break;
                    }
                }
            }

            // Groups other than mid and high power also arrive here with null.
            return isAlarm;
        }
        /// <summary>
        /// Shows the first module whose Laser_Error flag in mainBoard_AlarmTimes is true, checking
        /// modules 1 to 7 in order, regardless of selectedMod. Null and false both count as no
        /// error.
        /// </summary>
        private void Refresh_Alarm_LaserError()
        {
            int laseroutError = 0;

            #region 判断是否有出光异常
            bool error = false;
            if (FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod1 == true)
            {
                error = true;
                laseroutError = 1;
            }
            else if (FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod2 == true)
            {
                error = true;
                laseroutError = 2;
            }
            else if (FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod3 == true)
            {
                error = true;
                laseroutError = 3;
            }
            else if (FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod4 == true)
            {
                error = true;
                laseroutError = 4;
            }
            else if (FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod5 == true)
            {
                error = true;
                laseroutError = 5;
            }
            else if (FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod6 == true)
            {
                error = true;
                laseroutError = 6;
            }
            else if (FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod7 == true)
            {
                error = true;
                laseroutError = 7;
            }
            #endregion


            Dispatcher.Invoke(() =>
            {
                if (error)
                {
                    // Example: Mod2 and Mod5 both true give laseroutError 2 and the English text
                    // "ALE(mod2)".
                    myLED_LaserError.Text = MainWindow.isEnglish ? ("ALE(mod" + laseroutError + ")") : "出光异常(模块" + laseroutError + ")";
                    myLED_LaserError.Red();
                    myLED_LaserError.Visibility = Visibility.Visible;
                    // A default-constructed GridLength has the Auto unit type, so the row sizes to
                    // the LED. grid_MainPower changes together with the row: 130 high at top
                    // margin 178 with the error row shown, 120 high at top margin 185 without it.
                    row_Mod_LaserError.Height = new GridLength();
                    grid_MainPower.Height = 130;
                    grid_MainPower.Margin = new Thickness(145, 178, 0, 0);
                }
                else
                {
                    myLED_LaserError.Green();
                    // Hidden still reserves layout space in WPF, so the zero row height below is
                    // what removes the gap.
                    myLED_LaserError.Visibility = Visibility.Hidden;
                    row_Mod_LaserError.Height = new GridLength(0);
                    grid_MainPower.Height = 120;
                    grid_MainPower.Margin = new Thickness(145, 185, 0, 0);
                }
            });
        }
    }
}
