/*
 * Turns the alarm flags, dates and version numbers reported by FiberLaser into the text, colour
 * and layout of this monitor's indicators. The alarm helpers return a three-state bool? (true for
 * alarm, false for clear, null when the state can't be read) and build a label in Chinese or
 * English, depending on MainWindow.isEnglish. The Refresh methods read the flags first and then
 * pass only the control updates through Dispatcher.Invoke. Every FiberLaser callback drops events
 * for any module other than FiberLaser.selectedMod. The expiry check reads back the machine date
 * that the machine-date callback has already put in txt_Machine_Date, so the two callbacks depend
 * on each other.
 */
using DradaVan;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace RalriNia.UserCtrl
{
    /// <summary>
    /// MyMonitor_TestB.xaml 的交互逻辑
    /// </summary>
    public partial class MyMonitor_TestB : UserControl
    {
        /// <summary>
        /// 任意一个报警
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        private bool? Is_All_Alarm(out string msg)
        {
            // retv starts as null, so a disconnected laser, or a selection whose state can't be
            // read, reports unknown rather than clear.
            bool? retv = null;
            // msg keeps this plain label unless a module or the main board is found below and
            // gives a more specific label.
            msg = "报警";
            if (MainWindow.isEnglish)
            {
                msg = "Alarm";
            }

            if (FiberLaser.Connected)
            {
                // A null selectedMod also takes this branch, because a lifted comparison of null
                // with an enum value is unequal; the HasValue test then makes the result null.
                if (FiberLaser.selectedMod != DradaVan.ModuleEnum.主控板)
                {
                    retv = FiberLaser.selectedMod.HasValue ? FiberLaser.IsAlarming(FiberLaser.selectedMod.Value) : (bool?)null;
                }
                else
                {
                    // n holds the first source found: 1 to 12 for a module, 0 for the main board,
                    // and -1 for none. The order of the checks decides which one is named when
                    // several alarm at once. For example, with modules 5 and 2 both alarming, n is
                    // 2, and the main board is named only when no module alarms.
                    int n = -1;
                    if (FiberLaser.IsAlarming(DradaVan.ModuleEnum.模块1) == true)
                    {
                        n = 1;
                    }
                    else if (FiberLaser.IsAlarming(DradaVan.ModuleEnum.模块2) == true)
                    {
                        n = 2;
                    }
                    else if (FiberLaser.IsAlarming(DradaVan.ModuleEnum.模块3) == true)
                    {
                        n = 3;
                    }
                    else if (FiberLaser.IsAlarming(DradaVan.ModuleEnum.模块4) == true)
                    {
                        n = 4;
                    }
                    else if (FiberLaser.IsAlarming(DradaVan.ModuleEnum.模块5) == true)
                    {
                        n = 5;
                    }
                    else if (FiberLaser.IsAlarming(DradaVan.ModuleEnum.模块6) == true)
                    {
                        n = 6;
                    }
                    else if (FiberLaser.IsAlarming(DradaVan.ModuleEnum.模块7) == true)
                    {
                        n = 7;
                    }
                    else if (FiberLaser.IsAlarming(DradaVan.ModuleEnum.模块8) == true)
                    {
                        n = 8;
                    }
                    else if (FiberLaser.IsAlarming(DradaVan.ModuleEnum.模块9) == true)
                    {
                        n = 9;
                    }
                    else if (FiberLaser.IsAlarming(DradaVan.ModuleEnum.模块10) == true)
                    {
                        n = 10;
                    }
                    else if (FiberLaser.IsAlarming(DradaVan.ModuleEnum.模块11) == true)
                    {
                        n = 11;
                    }
                    else if (FiberLaser.IsAlarming(DradaVan.ModuleEnum.模块12) == true)
                    {
                        n = 12;
                    }
                    else if (FiberLaser.IsAlarming(DradaVan.ModuleEnum.主控板) == true)
                    {
                        n = 0;
                    }

                    // A source reporting true is enough to make the whole result an alarm; the
                    // second pass below runs only when nothing reported true.
                    if (n >= 0)
                    {
                        retv = true;
                    }
                    else
                    {
                        // This pass looks for the first source that gives a known false state. If
                        // every IsAlarming call returns null, n stays -1 and retv stays null.
                        // Example: module 1 returns null and module 2 returns false, so n is 2 and
                        // retv is false.
                        if (FiberLaser.IsAlarming(DradaVan.ModuleEnum.模块1) == false)
                        {
                            n = 1;
                        }
                        else if (FiberLaser.IsAlarming(DradaVan.ModuleEnum.模块2) == false)
                        {
                            n = 2;
                        }
                        else if (FiberLaser.IsAlarming(DradaVan.ModuleEnum.模块3) == false)
                        {
                            n = 3;
                        }
                        else if (FiberLaser.IsAlarming(DradaVan.ModuleEnum.模块4) == false)
                        {
                            n = 4;
                        }
                        else if (FiberLaser.IsAlarming(DradaVan.ModuleEnum.模块5) == false)
                        {
                            n = 5;
                        }
                        else if (FiberLaser.IsAlarming(DradaVan.ModuleEnum.模块6) == false)
                        {
                            n = 6;
                        }
                        else if (FiberLaser.IsAlarming(DradaVan.ModuleEnum.模块7) == false)
                        {
                            n = 7;
                        }
                        else if (FiberLaser.IsAlarming(DradaVan.ModuleEnum.模块8) == false)
                        {
                            n = 8;
                        }
                        else if (FiberLaser.IsAlarming(DradaVan.ModuleEnum.模块9) == false)
                        {
                            n = 9;
                        }
                        else if (FiberLaser.IsAlarming(DradaVan.ModuleEnum.模块10) == false)
                        {
                            n = 10;
                        }
                        else if (FiberLaser.IsAlarming(DradaVan.ModuleEnum.模块11) == false)
                        {
                            n = 11;
                        }
                        else if (FiberLaser.IsAlarming(DradaVan.ModuleEnum.模块12) == false)
                        {
                            n = 12;
                        }
                        else if (FiberLaser.IsAlarming(DradaVan.ModuleEnum.主控板) == false)
                        {
                            n = 0;
                        }

                        if (n >= 0)
                        {
                            retv = false;
                        }
                    }

                    // The label is built from retv and n. When retv is true it reads 报警/Alarm, and
                    // when false it reads 预警/Warning, naming the module found by the second pass.
                    // For example, retv true with n = 3 gives "Alarm(mod3)" in English, and n = 0
                    // gives "Alarm(MB)".
                    if (retv == true)
                    {
                        if (n > 0)
                        {
                            msg = "报警(模块" + n + ")";

                            if (MainWindow.isEnglish)
                            {
                                msg = "Alarm(mod" + n + ")";
                            }
                        }
                        else if (n == 0)
                        {
                            msg = "报警(主控板)";

                            if (MainWindow.isEnglish)
                            {
                                msg = "Alarm(MB)";
                            }
                        }
                    }
                    else if (retv == false)
                    {
                        if (n > 0)
                        {
                            msg = "预警(模块" + n + ")";

                            if (MainWindow.isEnglish)
                            {
                                msg = "Warning(mod" + n + ")";
                            }
                        }
                        else if (n == 0)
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

            // msg is always set, even when the result is null, so the caller can show a label in
            // every state.
            return retv;
        }


        private void Refresh_Alarm_Communication()
        {
            // The status is read before Invoke so that only the control writes run on the UI
            // thread.
            string text = "";
            var isAlarm = this.Is_Communicated_Alarm(out text);
            // Invoke blocks until the UI thread has run the update. Red means true and green means
            // false. Null turns the LED off, so an unknown or disconnected state is never shown as
            // green.
            this.Dispatcher.Invoke(() =>
            {
                this.myLED_COM.Text = text;
                if (isAlarm == true)
                {
                    this.myLED_COM.Red();
                }
                else if (isAlarm == false)
                {
                    this.myLED_COM.Green();
                }
                else
                {
                    this.myLED_COM.OFF();
                }
            });
        }
        /// <summary>
        /// 通讯报警
        /// </summary>
        /// <returns></returns>
        private bool? Is_Communicated_Alarm(out string msg)
        {
            // The result stays null unless the laser is connected and the group and selection
            // match one of the cases below.
            bool? retv = null;
            msg = "通讯";
            if (MainWindow.isEnglish)
            {
                msg = "COMM";
            }

            if (this.FiberLaser.Connected)
            {
                // Inside the Connected branch, Connected is already true, so in the Fiber group
                // this always gives false (green).
                if (this.FiberLaser.myGroup == DradaVan.GroupEnum.Fiber)
                {
                    retv = !this.FiberLaser.Connected;
                }
                else if (this.FiberLaser.myGroup == DradaVan.GroupEnum.Laser)
                {
                    // In the Laser group, a single selected module reads its own communication
                    // flag directly, and the main board combines all twelve. Any other selection,
                    // such as 全部 or null, falls to default and leaves the result null.
                    switch (this.FiberLaser.selectedMod)
                    {
                        case DradaVan.ModuleEnum.模块1:
                            retv = this.FiberLaser.mainBoard_AlarmTimes.Communication_Mod1;
                            break;
                        case DradaVan.ModuleEnum.模块2:
                            retv = this.FiberLaser.mainBoard_AlarmTimes.Communication_Mod2;
                            break;
                        case DradaVan.ModuleEnum.模块3:
                            retv = this.FiberLaser.mainBoard_AlarmTimes.Communication_Mod3;
                            break;
                        case DradaVan.ModuleEnum.模块4:
                            retv = this.FiberLaser.mainBoard_AlarmTimes.Communication_Mod4;
                            break;
                        case DradaVan.ModuleEnum.模块5:
                            retv = this.FiberLaser.mainBoard_AlarmTimes.Communication_Mod5;
                            break;
                        case DradaVan.ModuleEnum.模块6:
                            retv = this.FiberLaser.mainBoard_AlarmTimes.Communication_Mod6;
                            break;
                        case DradaVan.ModuleEnum.模块7:
                            retv = this.FiberLaser.mainBoard_AlarmTimes.Communication_Mod7;
                            break;
                        case DradaVan.ModuleEnum.模块8:
                            retv = this.FiberLaser.mainBoard_AlarmTimes.Communication_Mod8;
                            break;
                        case DradaVan.ModuleEnum.模块9:
                            retv = this.FiberLaser.mainBoard_AlarmTimes.Communication_Mod9;
                            break;
                        case DradaVan.ModuleEnum.模块10:
                            retv = this.FiberLaser.mainBoard_AlarmTimes.Communication_Mod10;
                            break;
                        case DradaVan.ModuleEnum.模块11:
                            retv = this.FiberLaser.mainBoard_AlarmTimes.Communication_Mod11;
                            break;
                        case DradaVan.ModuleEnum.模块12:
                            retv = this.FiberLaser.mainBoard_AlarmTimes.Communication_Mod12;
                            break;
                        case DradaVan.ModuleEnum.主控板:
                            // k is the first module, 1 to 12, whose communication flag is true; 0
                            // means none. For the main board the result is therefore never null:
                            // it is either true with a module named or false.
                            int k = 0;
                            if (this.FiberLaser.mainBoard_AlarmTimes.Communication_Mod1 == true)
                            {
                                k = 1;
                            }
                            else if (this.FiberLaser.mainBoard_AlarmTimes.Communication_Mod2 == true)
                            {
                                k = 2;
                            }
                            else if (this.FiberLaser.mainBoard_AlarmTimes.Communication_Mod3 == true)
                            {
                                k = 3;
                            }
                            else if (this.FiberLaser.mainBoard_AlarmTimes.Communication_Mod4 == true)
                            {
                                k = 4;
                            }
                            else if (this.FiberLaser.mainBoard_AlarmTimes.Communication_Mod5 == true)
                            {
                                k = 5;
                            }
                            else if (this.FiberLaser.mainBoard_AlarmTimes.Communication_Mod6 == true)
                            {
                                k = 6;
                            }
                            else if (this.FiberLaser.mainBoard_AlarmTimes.Communication_Mod7 == true)
                            {
                                k = 7;
                            }
                            else if (this.FiberLaser.mainBoard_AlarmTimes.Communication_Mod8 == true)
                            {
                                k = 8;
                            }
                            else if (this.FiberLaser.mainBoard_AlarmTimes.Communication_Mod9 == true)
                            {
                                k = 9;
                            }
                            else if (this.FiberLaser.mainBoard_AlarmTimes.Communication_Mod10 == true)
                            {
                                k = 10;
                            }
                            else if (this.FiberLaser.mainBoard_AlarmTimes.Communication_Mod11 == true)
                            {
                                k = 11;
                            }
                            else if (this.FiberLaser.mainBoard_AlarmTimes.Communication_Mod12 == true)
                            {
                                k = 12;
                            }
                            // Example: flags 4 and 9 both true give k = 4, the result true, and
                            // the label "COMM(mod4)". The lower-numbered module always wins.
                            if (k > 0)
                            {
                                retv = true;
                                msg = "通讯(模块" + k + ")";

                                if (MainWindow.isEnglish)
                                {
                                    msg = "COMM(mod" + k + ")";
                                }
                            }
                            else
                            {
                                retv = false;
                            }
                            break;
                        default:
                            break;
                    }
                }
            }

            return retv;
        }

        private void Refresh_Alarm_LaserError()
        {
            // Only Laser_Error_Mod1 to Laser_Error_Mod7 are checked, in that order. A flag that is
            // false or null counts as no error, so unlike the alarm helpers there is no unknown
            // state here.
            int v = 0;
            bool isError = false;

            if (this.FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod1 == true)
            {
                isError = true;
                v = 1;
            }
            else if (this.FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod2 == true)
            {
                isError = true;
                v = 2;
            }
            else if (this.FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod3 == true)
            {
                isError = true;
                v = 3;
            }
            else if (this.FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod4 == true)
            {
                isError = true;
                v = 4;
            }
            else if (this.FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod5 == true)
            {
                isError = true;
                v = 5;
            }
            else if (this.FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod6 == true)
            {
                isError = true;
                v = 6;
            }
            else if (this.FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod7 == true)
            {
                isError = true;
                v = 7;
            }

            // The flags are read outside the dispatcher call; only the changes to the LED and the
            // layout are marshalled.
            this.Dispatcher.Invoke(() =>
            {
                if (isError)
                {
                    this.myLED_LaserError.Text = "出光异常(模块" + v + ")";

                    if (MainWindow.isEnglish)
                    {
                        this.myLED_LaserError.Text = "ALE(mod" + v + ")";
                    }

                    this.myLED_LaserError.Red();
                    this.myLED_LaserError.Visibility = Visibility.Visible;
                    // A default GridLength has unit type Auto, so the row grows to fit the LED.
                    // The other branch sets 0 pixels to collapse the row, because Hidden alone
                    // would still reserve its space.
                    this.row_Mod_LaserError.Height = new GridLength();
                    // grid_MainPower is resized and moved along with that row. It uses height 130
                    // with top margin 178 while the error row shows, and height 120 with top
                    // margin 185 while it is collapsed; the two branches keep these values paired.
                    this.grid_MainPower.Height = 130;
                    this.grid_MainPower.Margin = new Thickness(145, 178, 0, 0);
                }
                else
                {
                    this.myLED_LaserError.Green();
                    this.myLED_LaserError.Visibility = Visibility.Hidden;
                    this.row_Mod_LaserError.Height = new GridLength(0);
                    this.grid_MainPower.Height = 120;
                    this.grid_MainPower.Margin = new Thickness(145, 185, 0, 0);
                }
            });
        }

        private void Refresh_Alarm_CombinerForwardLight()
        {
            // The combiner PD flag is checked first and reported as n = 0, shown as "total";
            // forward lights 1 to 12 follow. n only has meaning when isError is set.
            int n = 0;
            bool isError = false;

            if (this.FiberLaser.mainBoard_AlarmTimes.Combiner_PD == true)
            {
                isError = true;
                n = 0;
            }
            else if (this.FiberLaser.mainBoard_AlarmTimes.ForwardLight1 == true)
            {
                isError = true;
                n = 1;
            }
            else if (this.FiberLaser.mainBoard_AlarmTimes.ForwardLight2 == true)
            {
                isError = true;
                n = 2;
            }
            else if (this.FiberLaser.mainBoard_AlarmTimes.ForwardLight3 == true)
            {
                isError = true;
                n = 3;
            }
            else if (this.FiberLaser.mainBoard_AlarmTimes.ForwardLight4 == true)
            {
                isError = true;
                n = 4;
            }
            else if (this.FiberLaser.mainBoard_AlarmTimes.ForwardLight5 == true)
            {
                isError = true;
                n = 5;
            }
            else if (this.FiberLaser.mainBoard_AlarmTimes.ForwardLight6 == true)
            {
                isError = true;
                n = 6;
            }
            else if (this.FiberLaser.mainBoard_AlarmTimes.ForwardLight7 == true)
            {
                isError = true;
                n = 7;
            }
            else if (this.FiberLaser.mainBoard_AlarmTimes.ForwardLight8 == true)
            {
                isError = true;
                n = 8;
            }
            else if (this.FiberLaser.mainBoard_AlarmTimes.ForwardLight9 == true)
            {
                isError = true;
                n = 9;
            }
            else if (this.FiberLaser.mainBoard_AlarmTimes.ForwardLight10 == true)
            {
                isError = true;
                n = 10;
            }
            else if (this.FiberLaser.mainBoard_AlarmTimes.ForwardLight11 == true)
            {
                isError = true;
                n = 11;
            }
            else if (this.FiberLaser.mainBoard_AlarmTimes.ForwardLight12 == true)
            {
                isError = true;
                n = 12;
            }
            
            this.Dispatcher.Invoke(() =>
            {
                if (isError)
                {
                    // n = 0 picks the total label. Any other value names that forward light; for
                    // example, ForwardLight7 gives "BC-Forward Volt(7)".
                    if (n == 0)
                    {
                        this.myLED_CombinerForward.Text = "合束器前向光PD电压(总)";

                        if (MainWindow.isEnglish)
                        {
                            this.myLED_CombinerForward.Text = "BC-Forward Volt(total)";
                        }
                    }
                    else
                    {
                        this.myLED_CombinerForward.Text = "合束器前向光PD电压(" + n + ")";

                        if (MainWindow.isEnglish)
                        {
                            this.myLED_CombinerForward.Text = "BC-Forward Volt(" + n + ")";
                        }
                    }

                    this.myLED_CombinerForward.Red();
                }
                else
                {
                    // In the clear state the base label returns without a number, so a number left
                    // over from an earlier alarm does not remain.
                    this.myLED_CombinerForward.Text = "合束器前向光PD电压";

                    if (MainWindow.isEnglish)
                    {
                        this.myLED_CombinerForward.Text = "BC-Forward Volt";
                    }

                    this.myLED_CombinerForward.Green();
                }
            });
        }

        /// <summary>
        /// Raised with true only when the expiration date is 0 to 15 days after the machine date
        /// shown on screen. It is raised with false when there is no expiration date, when the date
        /// has passed, or when it is more than 15 days away. It is not raised at all when the event
        /// is filtered out or the machine date can't be parsed.
        /// </summary>
        public event dReceive_Bool CallBack_Expiry;
        private void FiberLaser_CallBack_Expiry_Date(DradaVan.ModuleEnum mod, DateTime? obj)
        {
            // Every callback below starts with this filter, so the panel only ever shows data for
            // the module currently selected.
            if (mod != this.FiberLaser.selectedMod)
            {
                return;
            }

            // The expiry field is updated only when 全部 or the main board is selected. With a
            // single module selected, its last value stays on screen.
            if (mod == DradaVan.ModuleEnum.全部 || mod == DradaVan.ModuleEnum.主控板)
            {
                // A null date means no expiration limit. The border and text colour go back to
                // normal and listeners receive false.
                if (obj == null)
                {
                    if (MainWindow.isEnglish)
                    {
                        this.UpdateValue(this.txt_Expiration_Date, "Unlimited");
                    } 
                    else
                    {
                        this.UpdateValue(this.txt_Expiration_Date, "无限制");
                    }

                    this.txt_Expiration_Date.BorderBrush = this.brush_Border;
                    this.txt_Expiration_Date.BorderThickness = new Thickness(1);
                    this.txt_Expiration_Date.Foreground = this.brush_Fore;
                    this.CallBack_Expiry?.Invoke(false);
                }
                else
                {
                    // The leading space in the format string becomes part of the displayed text.
                    this.UpdateValue(this.txt_Expiration_Date, obj.Value.ToString(" yyyy-MM-dd"));

                    // The comparison parses txt_Machine_Date, which
                    // FiberLaser_CallBack_Machine_Date fills. If that field holds "uninitialized",
                    // "未初始化" or any other text that can't be parsed, Convert.ToDateTime throws.
                    // Dispatcher.Invoke passes the exception back here, and the empty catch drops
                    // it, so the border and the event stay unchanged.
                    try
                    {
                        this.Dispatcher.Invoke(() =>
                        {
                            DateTime dtMachine = Convert.ToDateTime(this.txt_Machine_Date.Text);

                            // TotalDays keeps the fraction of a day. Example: an expiry 10 days
                            // after the machine date gives 10, which is 15 or less, so the warning
                            // path runs; a gap of 20 days takes the normal path.
                            if ((obj.Value - dtMachine).TotalDays <= 15)
                            {
                                // Each callback inside the window flips the field between red (a
                                // 2-pixel border with OrangeRed text) and normal, so repeated
                                // callbacks make it blink. The toggle works because the red brush
                                // is a new object that is never reference-equal to brush_Border.
                                if (this.txt_Expiration_Date.BorderBrush == this.brush_Border)
                                {
                                    this.txt_Expiration_Date.BorderBrush = new SolidColorBrush(Colors.Red);
                                    this.txt_Expiration_Date.BorderThickness = new Thickness(2);
                                    this.txt_Expiration_Date.Foreground = this.brush_OrangeRed;
                                }
                                else
                                {
                                    this.txt_Expiration_Date.BorderBrush = this.brush_Border;
                                    this.txt_Expiration_Date.BorderThickness = new Thickness(1);
                                    this.txt_Expiration_Date.Foreground = this.brush_Fore;
                                }

                                // Still inside the 15-day window, a gap of zero or more gives
                                // true. A date already passed, for example -3 days, gives false
                                // even though the field keeps blinking.
                                if ((obj.Value - dtMachine).TotalDays >= 0)
                                {
                                    this.CallBack_Expiry?.Invoke(true);
                                }
                                else
                                {
                                    this.CallBack_Expiry?.Invoke(false);
                                }
                            }
                            else
                            {
                                this.txt_Expiration_Date.BorderBrush = this.brush_Border;
                                this.txt_Expiration_Date.BorderThickness = new Thickness(1);
                                this.txt_Expiration_Date.Foreground = this.brush_Fore;
                                this.CallBack_Expiry?.Invoke(false);
                            }
                        });
                    }
                    catch
                    {

                    }
                }
            }
        }

        private void FiberLaser_CallBack_Machine_Time(DradaVan.ModuleEnum mod, DateTime? obj)
        {
            // The same selection filter applies as for the other callbacks.
            if (mod != this.FiberLaser.selectedMod)
            {
                return;
            }

            // As with the expiry date, the machine time is shown only for 全部 or the main board.
            if (mod == DradaVan.ModuleEnum.全部 || mod == DradaVan.ModuleEnum.主控板)
            {
                if (obj == null)
                {
                    if (MainWindow.isEnglish)
                    {
                        this.UpdateValue(this.txt_Machine_Time, "uninitialized");
                    }
                    else
                    {
                        this.UpdateValue(this.txt_Machine_Time, "未初始化");
                    }
                }
                else
                {
                    // Only the time of day is shown. HH is the 24-hour clock, so 3 pm shows as "
                    // 15 : 00 : 00".
                    string txt = obj.Value.ToString(" HH : mm : ss");
                    this.UpdateValue(this.txt_Machine_Time, txt);
                }
            }
        }

        private void FiberLaser_CallBack_Machine_Date(DradaVan.ModuleEnum mod, DateTime? obj)
        {
            if (mod != this.FiberLaser.selectedMod)
            {
                return;
            }

            // This uses the same 全部/main board restriction as the expiry date; a single selected
            // module leaves the field as it was.
            if (mod == DradaVan.ModuleEnum.全部 || mod == DradaVan.ModuleEnum.主控板)
            {
                // A null date shows "uninitialized"/"未初始化". The expiry check can't parse that
                // text, so while it is shown the expiry warning is not updated.
                if (obj == null)
                {
                    if (MainWindow.isEnglish)
                    {
                        this.UpdateValue(this.txt_Machine_Date, "uninitialized");
                    }
                    else
                    {
                        this.UpdateValue(this.txt_Machine_Date, "未初始化");
                    }
                }
                else
                {
                    // This text is what FiberLaser_CallBack_Expiry_Date later parses as the
                    // machine date; its format carries the same leading space as the expiry field.
                    this.UpdateValue(this.txt_Machine_Date, obj.Value.ToString(" yyyy-MM-dd"));
                }
            }
        }

        private void FiberLaser_CallBack_Production_Date(DradaVan.ModuleEnum mod, System.DateTime? obj)
        {
            if (mod != this.FiberLaser.selectedMod)
            {
                return;
            }

            // Unlike the other date callbacks, there is no 全部/main board test here, so the
            // production date also updates when a single module is selected.
            if (obj == null)
            {
                if (MainWindow.isEnglish)
                {
                    this.UpdateValue(this.txt_Production_Date, "uninitialized");
                }
                else
                {
                    this.UpdateValue(this.txt_Production_Date, "未初始化");
                }
            }
            else
            {
                this.UpdateValue(this.txt_Production_Date, obj.Value.ToString(" yyyy-MM-dd"));
            }
        }

        private void FiberLaser_CallBack_Hardware_Version(DradaVan.ModuleEnum mod, double obj)
        {
            if (mod != this.FiberLaser.selectedMod)
            {
                return;
            }

            // NaN marks a hardware version that has not been read and is shown as the literal text
            // "NaN".
            if (double.IsNaN(obj))
            {
                this.UpdateValue(this.txt_VerHard, "NaN");
            }
            else
            {
                // N2 gives two decimals with the current culture's separators; for example, 1.5
                // shows as "1.50".
                this.UpdateValue(this.txt_VerHard, obj.ToString("N2"));
            }
        }

        private void FiberLaser_CallBack_Firmware_Version(DradaVan.ModuleEnum mod, double obj)
        {
            if (mod != this.FiberLaser.selectedMod)
            {
                return;
            }

            // The reported value is not shown here. Refresh_Version rebuilds the version display,
            // and the FPGA callback below uses the same call.
            this.Refresh_Version();
        }

        private void FiberLaser_CallBack_FPGA_Version(DradaVan.ModuleEnum mod, double value)
        {
            if (mod != this.FiberLaser.selectedMod)
            {
                return;
            }

            // Like the firmware callback, this ignores the value passed in and relies on
            // Refresh_Version to read and show it.
            this.Refresh_Version();
        }
    }
}
