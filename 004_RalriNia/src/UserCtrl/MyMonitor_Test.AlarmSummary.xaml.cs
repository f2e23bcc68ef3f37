/*
 * Turns the laser device's alarm, communication, light-output and combiner forward-light flags
 * into bilingual status text and LED colours, and shows the date, time and version values that
 * device callbacks report. Is_All_Alarm and Is_Communicated_Alarm return a three-state result with
 * a message, where null means the state could not be determined. The Refresh_Alarm_* methods read
 * flags from FiberLaser.mainBoard_AlarmTimes, then push the display changes onto the UI thread
 * through Dispatcher.Invoke. Every callback handler ignores reports for modules other than
 * FiberLaser.selectedMod. The expiry handler parses the text already shown in txt_Machine_Date, so
 * the machine-date callback must have filled that box for the 15-day check to run.
 */
using DradaVan;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace RalriNia.UserCtrl
{
    /// <summary>
    /// MyMonitor_Test.xaml 的交互逻辑
    /// </summary>
    public partial class MyMonitor_Test : UserControl
    {
        /// <summary>
        /// 判断模块是否报警
        /// </summary>
        /// <param name="msg"></param>
        /// <returns>返回null表示无法判断</returns>
        private bool? Is_All_Alarm(out string msg)
        {
            // Starts as null and stays null when the device is disconnected, when selectedMod has
            // no value, or when every IsAlarming call in the ALL path returns null.
            bool? result = null;
            // The message has no module suffix by default, and it keeps that plain form in the
            // single-module path. Only the ALL path adds a module number or "MB".
            msg = "报警";
            if (MainWindow.isEnglish)
            {
                msg = "Alarm";
            }

            
            // When disconnected, the method returns null with the plain "Alarm" text.
            if (FiberLaser.Connected)
            {
                // A null selectedMod also differs from ALL, so it takes this branch and yields
                // null instead of reaching the scan below.
                if (FiberLaser.selectedMod != DradaVan.ModuleEnum.ALL)
                {
                    result = FiberLaser.selectedMod.HasValue ? FiberLaser.IsAlarming(FiberLaser.selectedMod.Value) : (bool?)null; //当前模块的报警情况
                }
                else
                {
                    // -1 means "no module found yet". The first scan takes the first module whose
                    // IsAlarming is exactly true, checking MOD1 to MOD12 and then ALL, which maps
                    // to 0. For example, if MOD3 and MOD7 both return true, mod becomes 3. Only
                    // the first alarming module is ever reported.
                    int mod = -1;
                    if (FiberLaser.IsAlarming(DradaVan.ModuleEnum.MOD1) == true)
                    {
                        mod = 1;
                    }
                    else if (FiberLaser.IsAlarming(DradaVan.ModuleEnum.MOD2) == true)
                    {
                        mod = 2;
                    }
                    else if (FiberLaser.IsAlarming(DradaVan.ModuleEnum.MOD3) == true)
                    {
                        mod = 3;
                    }
                    else if (FiberLaser.IsAlarming(DradaVan.ModuleEnum.MOD4) == true)
                    {
                        mod = 4;
                    }
                    else if (FiberLaser.IsAlarming(DradaVan.ModuleEnum.MOD5) == true)
                    {
                        mod = 5;
                    }
                    else if (FiberLaser.IsAlarming(DradaVan.ModuleEnum.MOD6) == true)
                    {
                        mod = 6;
                    }
                    else if (FiberLaser.IsAlarming(DradaVan.ModuleEnum.MOD7) == true)
                    {
                        mod = 7;
                    }
                    else if (FiberLaser.IsAlarming(DradaVan.ModuleEnum.MOD8) == true)
                    {
                        mod = 8;
                    }
                    else if (FiberLaser.IsAlarming(DradaVan.ModuleEnum.MOD9) == true)
                    {
                        mod = 9;
                    }
                    else if (FiberLaser.IsAlarming(DradaVan.ModuleEnum.MOD10) == true)
                    {
                        mod = 10;
                    }
                    else if (FiberLaser.IsAlarming(DradaVan.ModuleEnum.MOD11) == true)
                    {
                        mod = 11;
                    }
                    else if (FiberLaser.IsAlarming(DradaVan.ModuleEnum.MOD12) == true)
                    {
                        mod = 12;
                    }
                    else if (FiberLaser.IsAlarming(DradaVan.ModuleEnum.ALL) == true)
                    {
                        mod = 0;
                    }

                    // Any exactly-true answer in the first scan makes the overall result true.
                    if (mod >= 0)
                    {
                        result = true;
                    }
                    else
                    {
                        // This second scan runs only when no call returned true. It picks the
                        // first module whose IsAlarming is exactly false, in the same order. For
                        // example, if MOD1 returns null and MOD2 returns false, mod becomes 2 and
                        // the result is false.
                        if (FiberLaser.IsAlarming(DradaVan.ModuleEnum.MOD1) == false)
                        {
                            mod = 1;
                        }
                        else if (FiberLaser.IsAlarming(DradaVan.ModuleEnum.MOD2) == false)
                        {
                            mod = 2;
                        }
                        else if (FiberLaser.IsAlarming(DradaVan.ModuleEnum.MOD3) == false)
                        {
                            mod = 3;
                        }
                        else if (FiberLaser.IsAlarming(DradaVan.ModuleEnum.MOD4) == false)
                        {
                            mod = 4;
                        }
                        else if (FiberLaser.IsAlarming(DradaVan.ModuleEnum.MOD5) == false)
                        {
                            mod = 5;
                        }
                        else if (FiberLaser.IsAlarming(DradaVan.ModuleEnum.MOD6) == false)
                        {
                            mod = 6;
                        }
                        else if (FiberLaser.IsAlarming(DradaVan.ModuleEnum.MOD7) == false)
                        {
                            mod = 7;
                        }
                        else if (FiberLaser.IsAlarming(DradaVan.ModuleEnum.MOD8) == false)
                        {
                            mod = 8;
                        }
                        else if (FiberLaser.IsAlarming(DradaVan.ModuleEnum.MOD9) == false)
                        {
                            mod = 9;
                        }
                        else if (FiberLaser.IsAlarming(DradaVan.ModuleEnum.MOD10) == false)
                        {
                            mod = 10;
                        }
                        else if (FiberLaser.IsAlarming(DradaVan.ModuleEnum.MOD11) == false)
                        {
                            mod = 11;
                        }
                        else if (FiberLaser.IsAlarming(DradaVan.ModuleEnum.MOD12) == false)
                        {
                            mod = 12;
                        }
                        else if (FiberLaser.IsAlarming(DradaVan.ModuleEnum.ALL) == false)
                        {
                            mod = 0;
                        }

                        // If every call in both scans returned null, mod stays -1 and the result
                        // stays null with the plain message.
                        if (mod >= 0)
                        {
                            result = false;
                        }
                    }

                    // The suffix depends on the result: true gives "Alarm(modN)" and false gives
                    // "Warning(modN)". Index 0, which came from the ALL query, is labelled as the
                    // main board, "MB".
                    if (result == true)
                    {
                        if (mod > 0) //正常逻辑在这里
                        {
                            msg = "报警(模块" + mod + ")";
                            if (MainWindow.isEnglish)
                            {
                                msg = "Alarm(mod" + mod + ")";
                            }
                        }
                        else if (mod == 0) //正常逻辑在这里
                        {
                            msg = "报警(主控板)";
                            if (MainWindow.isEnglish)
                            {
                                msg = "Alarm(MB)";
                            }
                        }
                    }
                    else if (result == false)
                    {
                        if (mod > 0)  //正常逻辑在这里
                        {
                            msg = "预警(模块" + mod + ")";
                            if (MainWindow.isEnglish)
                            {
                                msg = "Warning(mod" + mod + ")";
                            }
                        }
                        else if (mod == 0) //正常逻辑在这里
                        {
                            msg = "预警(主控板)";
                            if (MainWindow.isEnglish)
                            {
                                msg = "Warning(MB)";
                            }
                        }
                    }
                }
            }

            return result;
        }
        /// <summary>
        /// Computes the communication state first, then updates the COM LED on the UI thread. The
        /// text is always written, and the colour follows the three-state result: true is red,
        /// false is green and null is off.
        /// </summary>
        private void Refresh_Alarm_Communication()
        {
            string txt = "";
            // txt always receives a value from the out parameter, at least the plain "COMM" or its
            // Chinese form.
            bool? isAlarm = Is_Communicated_Alarm(out txt);

            // Dispatcher.Invoke runs the lambda synchronously on the control's UI thread, so this
            // method can be called from a device or background thread.
            this.Dispatcher.Invoke(() =>
            {
                myLED_COM.Text = txt;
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
        /// 判断模块是否通讯错误
        /// </summary>
        /// <param name="msg"></param>
        /// <returns>返回null表示无法判断</returns>
        private bool? Is_Communicated_Alarm(out string msg)
        {
            // Null is kept when the device is disconnected, when the group is neither Sub nor
            // Main, or when selectedMod matches no case in the switch, for example MB or null.
            bool? result = null;
            msg = "通讯";
            if (MainWindow.isEnglish)
            {
                msg = "COMM";
            }

            // A disconnected device yields null, and the caller turns the LED off.
            if (FiberLaser.Connected)
            {
                // This runs inside the Connected check, so the expression is always false here. A
                // Sub unit therefore always reports no communication error.
                if (FiberLaser.myGroup == DradaVan.GroupEnum.Sub)
                {
                    result = !FiberLaser.Connected;
                }
                else if (FiberLaser.myGroup == DradaVan.GroupEnum.Main)
                {
                    // On a Main unit, a single selected module maps directly to its own per-module
                    // flag, and the message stays the plain "COMM".
                    switch (FiberLaser.selectedMod)
                    {
                        case DradaVan.ModuleEnum.MOD1:
                            result = FiberLaser.mainBoard_AlarmTimes.Communication_Mod1;
                            break;

                        case DradaVan.ModuleEnum.MOD2:
                            result = FiberLaser.mainBoard_AlarmTimes.Communication_Mod2;
                            break;

                        case DradaVan.ModuleEnum.MOD3:
                            result = FiberLaser.mainBoard_AlarmTimes.Communication_Mod3;
                            break;

                        case DradaVan.ModuleEnum.MOD4:
                            result = FiberLaser.mainBoard_AlarmTimes.Communication_Mod4;
                            break;

                        case DradaVan.ModuleEnum.MOD5:
                            result = FiberLaser.mainBoard_AlarmTimes.Communication_Mod5;
                            break;

                        case DradaVan.ModuleEnum.MOD6:
                            result = FiberLaser.mainBoard_AlarmTimes.Communication_Mod6;
                            break;

                        case DradaVan.ModuleEnum.MOD7:
                            result = FiberLaser.mainBoard_AlarmTimes.Communication_Mod7;
                            break;

                        case DradaVan.ModuleEnum.MOD8:
                            result = FiberLaser.mainBoard_AlarmTimes.Communication_Mod8;
                            break;

                        case DradaVan.ModuleEnum.MOD9:
                            result = FiberLaser.mainBoard_AlarmTimes.Communication_Mod9;
                            break;

                        case DradaVan.ModuleEnum.MOD10:
                            result = FiberLaser.mainBoard_AlarmTimes.Communication_Mod10;
                            break;

                        case DradaVan.ModuleEnum.MOD11:
                            result = FiberLaser.mainBoard_AlarmTimes.Communication_Mod11;
                            break;

                        case DradaVan.ModuleEnum.MOD12:
                            result = FiberLaser.mainBoard_AlarmTimes.Communication_Mod12;
                            break;

                        // For ALL, the scan finds the first module whose flag is true, from 1 to
                        // 12. err_mod 0 means no module reported an error.
                        case DradaVan.ModuleEnum.ALL:
                            //选择所有模块
                            int err_mod = 0;
                            // Order sets priority. For example, if Mod5 and Mod9 are both set, the
                            // message becomes "COMM(mod5)".
                            if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod1 == true)
                            {
                                err_mod = 1;
                            }
                            else if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod2 == true)
                            {
                                err_mod = 2;
                            }
                            else if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod3 == true)
                            {
                                err_mod = 3;
                            }
                            else if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod4 == true)
                            {
                                err_mod = 4;
                            }
                            else if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod5 == true)
                            {
                                err_mod = 5;
                            }
                            else if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod6 == true)
                            {
                                err_mod = 6;
                            }
                            else if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod7 == true)
                            {
                                err_mod = 7;
                            }
                            else if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod8 == true)
                            {
                                err_mod = 8;
                            }
                            else if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod9 == true)
                            {
                                err_mod = 9;
                            }
                            else if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod10 == true)
                            {
                                err_mod = 10;
                            }
                            else if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod11 == true)
                            {
                                err_mod = 11;
                            }
                            else if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod12 == true)
                            {
                                err_mod = 12;
                            }

                            // Only here does the message get a module suffix. With no flagged
                            // module, the result is false and the text stays plain.
                            if (err_mod > 0)
                            {
                                result = true;
                                msg = "通讯(模块" + err_mod + ")";
                                if (MainWindow.isEnglish)
                                {
                                    msg = "COMM(mod" + err_mod + ")";
                                }
                            }
                            else
                            {
                                result = false;
                            }
                            break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Takes the first of the Mod1 to Mod7 light-output error flags that is true. err is what
        /// marks a real error, because err_mod 0 also stands for "none".
        /// </summary>
        private void Refresh_Alarm_LaserError()
        {
            int err_mod = 0;
            bool err = false;
            if (FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod1 == true)
            {
                err = true;
                err_mod = 1;
            }
            else if (FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod2 == true)
            {
                err = true;
                err_mod = 2;
            }
            else if (FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod3 == true)
            {
                err = true;
                err_mod = 3;
            }
            else if (FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod4 == true)
            {
                err = true;
                err_mod = 4;
            }
            else if (FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod5 == true)
            {
                err = true;
                err_mod = 5;
            }
            else if (FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod6 == true)
            {
                err = true;
                err_mod = 6;
            }
            else if (FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod7 == true)
            {
                err = true;
                err_mod = 7;
            }

            // On the UI thread, shows or hides the error LED and resizes the layout to match. The
            // two branches must stay paired: with an error, the row sizes to its content and
            // grid_MainPower becomes 130 high at top margin 178; without one, the row collapses to
            // 0 and the grid goes back to 120 high at top margin 185.
            this.Dispatcher.Invoke(() =>
            {
                if (err == true)
                {
                    myLED_LaserError.Text = "出光异常(模块" + err_mod + ")";
                    if (MainWindow.isEnglish)
                    {
                        myLED_LaserError.Text = "ALE(mod" + err_mod + ")";
                    }

                    myLED_LaserError.Red();
                    myLED_LaserError.Visibility = Visibility.Visible;
                    row_Mod_LaserError.Height = System.Windows.GridLength.Auto;

                    grid_MainPower.Height = 130;
                    grid_MainPower.Margin = new Thickness(145, 178, 0, 0);
                }
                else
                {
                    myLED_LaserError.Green();
                    // Hidden alone would still reserve the LED's space, so the row height is also
                    // set to 0 below to actually collapse it.
                    myLED_LaserError.Visibility = Visibility.Hidden;
                    row_Mod_LaserError.Height = new GridLength(0);
                    grid_MainPower.Height = 120;
                    grid_MainPower.Margin = new Thickness(145, 185, 0, 0);
                }
            }
            );
        }


        /// <summary>
        /// Combiner_PD is checked first and wins over every ForwardLight flag. It is encoded as
        /// err_mod 0, so err, not err_mod, tells "total PD fault" apart from "no fault".
        /// </summary>
        private void Refresh_Alarm_CombinerForwardLight()
        {
            int err_mod = 0;
            bool err = false;
            if (FiberLaser.mainBoard_AlarmTimes.Combiner_PD == true)
            {
                err = true;
                err_mod = 0;
            }
            else if (FiberLaser.mainBoard_AlarmTimes.ForwardLight1 == true)
            {
                err = true;
                err_mod = 1;
            }
            else if (FiberLaser.mainBoard_AlarmTimes.ForwardLight2 == true)
            {
                err = true;
                err_mod = 2;
            }
            else if (FiberLaser.mainBoard_AlarmTimes.ForwardLight3 == true)
            {
                err = true;
                err_mod = 3;
            }
            else if (FiberLaser.mainBoard_AlarmTimes.ForwardLight4 == true)
            {
                err = true;
                err_mod = 4;
            }
            else if (FiberLaser.mainBoard_AlarmTimes.ForwardLight5 == true)
            {
                err = true;
                err_mod = 5;
            }
            else if (FiberLaser.mainBoard_AlarmTimes.ForwardLight6 == true)
            {
                err = true;
                err_mod = 6;
            }
            else if (FiberLaser.mainBoard_AlarmTimes.ForwardLight7 == true)
            {
                err = true;
                err_mod = 7;
            }
            else if (FiberLaser.mainBoard_AlarmTimes.ForwardLight8 == true)
            {
                err = true;
                err_mod = 8;
            }
            else if (FiberLaser.mainBoard_AlarmTimes.ForwardLight9 == true)
            {
                err = true;
                err_mod = 9;
            }
            else if (FiberLaser.mainBoard_AlarmTimes.ForwardLight10 == true)
            {
                err = true;
                err_mod = 10;
            }
            else if (FiberLaser.mainBoard_AlarmTimes.ForwardLight11 == true)
            {
                err = true;
                err_mod = 11;
            }
            else if (FiberLaser.mainBoard_AlarmTimes.ForwardLight12 == true)
            {
                err = true;
                err_mod = 12;
            }

            this.Dispatcher.Invoke(() =>
            {
                if (err == true)
                {
                    // An err_mod of 0 with err set means the combined PD flag, shown as "(total)".
                    // Other values name the forward-light channel, for example "BC-Forward
                    // Volt(4)".
                    if (err_mod == 0)
                    {
                        myLED_CombinerForward.Text = "合束器前向光PD电压(总)";
                        if (MainWindow.isEnglish)
                        {
                            myLED_CombinerForward.Text = "BC-Forward Volt(total)";
                        }
                    }
                    else
                    {
                        myLED_CombinerForward.Text = "合束器前向光PD电压(" + err_mod + ")";
                        if (MainWindow.isEnglish)
                        {
                            myLED_CombinerForward.Text = "BC-Forward Volt(" + err_mod + ")";
                        }
                    }

                    myLED_CombinerForward.Red();
                }
                else
                {
                    // With no fault, the suffix-free label is restored, which clears any channel
                    // number shown on an earlier call.
                    myLED_CombinerForward.Text = "合束器前向光PD电压";
                    if (MainWindow.isEnglish)
                    {
                        myLED_CombinerForward.Text = "BC-Forward Volt";
                    }

                    myLED_CombinerForward.Green();
                }
            }
            );
        }

        /// <summary>
        /// Raised by the expiry handler with true only when the expiry date is from 0 to 15 days
        /// after the displayed machine date. It is raised with false when there is no expiry date,
        /// when the date is already past, or when it is more than 15 days away.
        /// </summary>
        public event dReceive_Bool CallBack_Expiry;

        /// <summary>
        /// Displays the expiry date and flags it when it is close. It only acts for the selected
        /// module, and only when that module is MB or ALL.
        /// </summary>
        private void FiberLaser_CallBack_Expiry_Date(DradaVan.ModuleEnum mod, DateTime? obj)
        {
            if (mod != FiberLaser.selectedMod) return;

            //主页面平板也出现
            if (mod == DradaVan.ModuleEnum.MB ||
                mod == DradaVan.ModuleEnum.ALL)
            {
                // A null date means no expiry: the box shows "Unlimited", its normal border and
                // foreground are restored, and subscribers receive false.
                if (obj == null)
                {
                    if (MainWindow.isEnglish)
                    {
                        UpdateValue(txt_Expiration_Date, "Unlimited");
                    }
                    else
                    {
                        UpdateValue(txt_Expiration_Date, "无限制");
                    }

                    txt_Expiration_Date.BorderBrush = brush_Border;
                    txt_Expiration_Date.BorderThickness = new Thickness(1);
                    txt_Expiration_Date.Foreground = brush_Fore;
                    if (CallBack_Expiry != null)
                    {
                        CallBack_Expiry(false);
                    }
                }
                else
                {
                    // The formatted date has a leading space, matching the other date fields in
                    // this class.
                    UpdateValue(txt_Expiration_Date, obj.Value.ToString(" yyyy-MM-dd"));

                    try
                    {
                        // The comparison date is parsed from the text shown in txt_Machine_Date.
                        // If that text does not parse, for example the "uninitialized"
                        // placeholder, Convert.ToDateTime throws. The empty catch then swallows
                        // the exception, so neither the border nor the event is updated on that
                        // call.
                        this.Dispatcher.Invoke(delegate
                        {
                            DateTime date_Now = Convert.ToDateTime(txt_Machine_Date.Text);

                            // A difference of 15 days or less includes dates already past. For
                            // example, an expiry 2 days after the machine date gives 2, and one 3
                            // days before it gives -3; both take this branch.
                            if ((obj.Value - date_Now).TotalDays <= 15)
                            {
                                // The brush is compared by reference against brush_Border, which
                                // makes each call flip between the red highlight and the normal
                                // style. Repeated callbacks therefore make the box blink while
                                // expiry is near.
                                if (txt_Expiration_Date.BorderBrush == brush_Border)
                                {
                                    txt_Expiration_Date.BorderBrush = new SolidColorBrush(Colors.Red);
                                    txt_Expiration_Date.BorderThickness = new Thickness(2);
                                    txt_Expiration_Date.Foreground = brush_OrangeRed;
                                }
                                else
                                {
                                    txt_Expiration_Date.BorderBrush = brush_Border;
                                    txt_Expiration_Date.BorderThickness = new Thickness(1);
                                    txt_Expiration_Date.Foreground = brush_Fore;

                                }

                                // Continuing the example, 2 days ahead raises true, while -3
                                // (already expired) raises false.
                                if ((obj.Value - date_Now).TotalDays >= 0)
                                {
                                    if (CallBack_Expiry != null)
                                    {
                                        CallBack_Expiry(true);
                                    }
                                }
                                else
                                {
                                    if (CallBack_Expiry != null)
                                    {
                                        CallBack_Expiry(false);
                                    }
                                }

                            }

                            else
                            {
                                // More than 15 days remain, so the box returns to the normal style
                                // and subscribers receive false.
                                txt_Expiration_Date.BorderBrush = brush_Border;
                                txt_Expiration_Date.BorderThickness = new Thickness(1);
                                txt_Expiration_Date.Foreground = brush_Fore;
                                if (CallBack_Expiry != null)
                                {
                                    CallBack_Expiry(false);
                                }
                            }
                        });
                    }
                    catch { };
                }
            }
        }

        /// <summary>
        /// Shows the machine clock for the selected module, only when that module is MB or ALL. A
        /// null value shows the uninitialised placeholder; otherwise the text is formatted as " HH
        /// : mm : ss" with a leading space.
        /// </summary>
        private void FiberLaser_CallBack_Machine_Time(DradaVan.ModuleEnum mod, DateTime? obj)
        {
            if (mod != FiberLaser.selectedMod) return;
            //主页面平板也出现
            if (mod == DradaVan.ModuleEnum.MB ||
                mod == DradaVan.ModuleEnum.ALL)
            {
                if (obj == null)
                {
                    if (MainWindow.isEnglish)
                    {
                        UpdateValue(txt_Machine_Time, "uninitialized");
                    }
                    else
                    {
                        UpdateValue(txt_Machine_Time, "未初始化");
                    }
                }
                else
                {
                    string txtTimie = obj.Value.ToString(" HH : mm : ss");

                    UpdateValue(txt_Machine_Time, txtTimie);
                }
            }
        }
        /// <summary>
        /// Here the module arrives as obj and the date as value. The date text written into
        /// txt_Machine_Date is what the expiry handler later parses back, so its format must stay
        /// parseable by Convert.ToDateTime.
        /// </summary>
        private void FiberLaser_CallBack_Machine_Date(DradaVan.ModuleEnum obj, DateTime? value)
        {
            if (obj != FiberLaser.selectedMod) return;
            //主页面平板也出现
            if (obj == DradaVan.ModuleEnum.MB ||
                obj == DradaVan.ModuleEnum.ALL)
            {
                if (value == null)
                {
                    if (MainWindow.isEnglish)
                    {
                        UpdateValue(txt_Machine_Date, "uninitialized");
                    }
                    else
                    {
                        UpdateValue(txt_Machine_Date, "未初始化");
                    }
                }
                else
                {
                    UpdateValue(txt_Machine_Date, value.Value.ToString(" yyyy-MM-dd"));
                }
            }
        }

        /// <summary>
        /// Unlike the machine date and time, the production date is shown for any selected module,
        /// not only MB or ALL.
        /// </summary>
        private void FiberLaser_CallBack_Production_Date(DradaVan.ModuleEnum mod, DateTime? obj)
        {
            if (mod != FiberLaser.selectedMod) return;
            if (obj == null)
            {
                if (MainWindow.isEnglish)
                {
                    UpdateValue(txt_Production_Date, "uninitialized");
                }
                else
                {
                    UpdateValue(txt_Production_Date, "未初始化");
                }
            }
            else
            {
                UpdateValue(txt_Production_Date, obj.Value.ToString(" yyyy-MM-dd"));
            }
        }

        /// <summary>
        /// NaN is shown literally. Other values use the "N2" format with two decimals, so 1.5 is
        /// shown as "1.50", with group separators from the current culture.
        /// </summary>
        private void FiberLaser_CallBack_Hardware_Version(DradaVan.ModuleEnum mod, double obj)
        {
            if (mod != FiberLaser.selectedMod) return;
            if (Double.IsNaN(obj))
            {
                UpdateValue(txt_VerHard, "NaN");
            }
            else
            {
                UpdateValue(txt_VerHard, obj.ToString("N2"));
            }
        }

        /// <summary>
        /// The reported firmware value itself is not used here; the display is rebuilt through
        /// Refresh_Version whenever the selected module reports.
        /// </summary>
        private void FiberLaser_CallBack_Firmware_Version(DradaVan.ModuleEnum mod, double obj)
        {
            if (mod != FiberLaser.selectedMod) return;
            Refresh_Version();
        }
        /// <summary>
        /// Like the firmware callback, this ignores the reported value and leaves the version
        /// display to Refresh_Version.
        /// </summary>
        private void FiberLaser_CallBack_FPGA_Version(DradaVan.ModuleEnum mod, double value)
        {
            if (mod != FiberLaser.selectedMod) return;
            Refresh_Version();
        }
    }
}
