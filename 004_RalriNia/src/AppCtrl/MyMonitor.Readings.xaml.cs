/*
 * Handlers that take device readings reported per module and show them on this monitor control as
 * text boxes, switches and bars. Nearly every handler first drops reports from any module other
 * than FiberLaser.selectedMod, so while no module is selected those handlers change nothing. The
 * exceptions are the averaged pump handlers, which take every module, and the module-switch
 * handler, which takes only MainCtrlBoard. Values reach the screen through the UpdateValue,
 * UpdateValue_N2 and Update_* helpers, or through Dispatcher.Invoke when controls are looked up by
 * name. The expiry check reads the machine date text, so it relies on the machine-date handler
 * having filled that box first.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using RalriNia.UserCtrl;
using static DradaVan.DradaVan;

namespace RalriNia.AppCtrl
{
    using DradaVan = global::DradaVan.DradaVan;

    /// <summary>
    /// MyMonitor.xaml 的交互逻辑
    /// </summary>
    public partial class MyMonitor : UserControl
    {
        /// <summary>
        /// Raised with true only when the expiry date is between 0 and 15 days after the shown
        /// machine date. It is raised with false for no limit, for more than 15 days left, or for
        /// an expiry already past. It is not raised at all when the date check throws.
        /// </summary>
        public event dReceive_Bool CallBack_Expiry;

        /// <summary>
        /// Shows the expiry date, or a no-limit text when obj is null, and compares it with the
        /// machine date to warn about an expiry that is close.
        /// </summary>
        private void FiberLaser_CallBack_Expiry_Date(DradaVan.ModuleEnum mod, DateTime? obj)
        {
            // Only the selected module's report counts, and the branch below also requires that
            // module to be MainCtrlBoard or ALL.
            if (mod != FiberLaser.selectedMod) return;

            //主页面平板也出现
            if (mod == DradaVan.ModuleEnum.MainCtrlBoard ||
                mod == DradaVan.ModuleEnum.ALL)
            {
                // A null date means there is no expiry limit: the box goes back to the normal look
                // and listeners hear false.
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
                    // The leading space in the format string puts a blank before the date,
                    // matching the other date boxes.
                    UpdateValue(txt_Expiration_Date, obj.Value.ToString(" yyyy-MM-dd"));

                    try
                    {
                        // Reading txt_Machine_Date.Text and restyling the box must happen on the
                        // UI thread. An exception thrown inside the delegate reaches the
                        // surrounding try and is discarded there.
                        this.Dispatcher.Invoke(delegate
                        {
                            // Parses the text that FiberLaser_CallBack_Machine_Date wrote. If that
                            // box still shows an uninitialized text, the parse throws and the
                            // whole check is skipped.
                            DateTime date_Now = Convert.ToDateTime(txt_Machine_Date.Text);

                            // Example: an expiry 10 days after the machine date gives 10, which is
                            // at most 15, so a warning is shown; 20 days gives 20 and takes the
                            // normal branch. TotalDays can be fractional if the expiry value
                            // carries a time of day.
                            if ((obj.Value - date_Now).TotalDays <= 15)
                            {
                                // This compares references with the brush_Border instance, so each
                                // report inside the window switches between the red style and the
                                // normal style. Repeated reports therefore make the box blink.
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

                                // Inside the window, a difference of zero or more (not yet
                                // expired) reports true, and a negative one (already past) reports
                                // false.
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
                                // More than 15 days remain, so the box is reset to the normal
                                // style and no warning is raised.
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
        /// Shows the machine clock time, or an uninitialized text when no time is known. Like the
        /// date handlers, it responds only to MainCtrlBoard or ALL.
        /// </summary>
        private void FiberLaser_CallBack_Machine_Time(DradaVan.ModuleEnum mod, DateTime? obj)
        {
            if (mod != FiberLaser.selectedMod) return;
            //主页面平板也出现
            if (mod == DradaVan.ModuleEnum.MainCtrlBoard ||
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
                    // Example: 14:05:09 becomes " 14 : 05 : 09", with a leading space and spaced
                    // colons.
                    string txtTimie = obj.Value.ToString(" HH : mm : ss");

                    UpdateValue(txt_Machine_Time, txtTimie);
                }
            }
        }

        /// <summary>
        /// Here obj is the reporting module and value is the date. The text written here is what
        /// the expiry handler later parses as the current date.
        /// </summary>
        private void FiberLaser_CallBack_Machine_Date(DradaVan.ModuleEnum obj, DateTime? value)
        {
            if (obj != FiberLaser.selectedMod) return;
            //主页面平板也出现
            if (obj == DradaVan.ModuleEnum.MainCtrlBoard ||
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
        /// Unlike the machine date and time handlers, this one accepts any selected module type,
        /// not only MainCtrlBoard or ALL.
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
        /// NaN is shown literally. Any other value is shown with two decimals, for example 1.5 as
        /// "1.50".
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
        /// The reported value itself is not used; the combined version text is rebuilt from
        /// FiberLaser.dic_Version instead.
        /// </summary>
        private void FiberLaser_CallBack_Firmware_Version(DradaVan.ModuleEnum mod, double obj)
        {
            if (mod != FiberLaser.selectedMod) return;
            Refresh_Version();
        }

        /// <summary>
        /// Like the firmware handler, this only triggers a rebuild of the combined version text
        /// from stored values.
        /// </summary>
        private void FiberLaser_CallBack_FPGA_Version(DradaVan.ModuleEnum mod, double value)
        {
            if (mod != FiberLaser.selectedMod) return;
            Refresh_Version();
        }

        private void FiberLaser_CallBack_Type(ModuleEnum mod, TypeEnum? obj)
        {
            if (mod != FiberLaser.selectedMod) return;
            UpdateValue(txt_Type, obj);
        }

        private void FiberLaser_CallBack_SN(ModuleEnum mod, string obj)
        {
            if (mod != FiberLaser.selectedMod) return;
            UpdateValue(txt_SN, obj);
        }

        private void FiberLaser_CallBack_PN(ModuleEnum mod, string obj)
        {
            if (mod != FiberLaser.selectedMod) return;//只刷新当前Mod
            UpdateValue(txt_PN, obj);
        }

        /// <summary>
        /// The module ID is shown only when the selected module is ALL; reports from every other
        /// module are ignored.
        /// </summary>
        private void FiberLaser_CallBack_ModuleID(ModuleEnum mod, ModuleEnum? obj)
        {
            if (mod != FiberLaser.selectedMod) return;//只刷新当前Mod
            if (mod == ModuleEnum.ALL) UpdateValue(txt_ID, obj);
        }

        /// <summary>
        /// Per-pump temperature for an individual module, since MainCtrlBoard reports are skipped.
        /// The target box is found by name, for example pumpNum 3 gives txt_T3 in grid_IT.
        /// </summary>
        public void FiberLaser_CallBack_TLD(ModuleEnum mod, int pumpNum, double value)
        {
            if (mod != FiberLaser.selectedMod) return;//只刷新当前Mod
            if (mod == ModuleEnum.MainCtrlBoard) return;//Mod不计入更新
            this.Dispatcher.Invoke(new Action(() =>
            {
                //根据Name反射获取Control的值
                TextBox txt = grid_IT.FindName("txt_T" + pumpNum) as TextBox;
                UpdateValue_N2(txt, value);
            }));
        }

        /// <summary>
        /// Per-pump current. Modules with the 24-pump FPGA layout write to grid_6000_IT (for
        /// example txt_6000_I17), and all others write to grid_IT.
        /// </summary>
        public void FiberLaser_CallBack_ILD(ModuleEnum mod, int pumpNum, double value)
        {
            if (mod != FiberLaser.selectedMod) return;//只刷新当前Mod
            if (mod == ModuleEnum.MainCtrlBoard) return;//Mod不计入更新
            if (FiberLaser.IsFPGA_P24(mod))
            {
                this.Dispatcher.Invoke(new Action(() =>
                {
                    //根据Name反射获取Control的值
                    TextBox txt = grid_6000_IT.FindName("txt_6000_I" + pumpNum) as TextBox;
                    UpdateValue_N2(txt, value);
                }));
            }
            else
            {
                this.Dispatcher.Invoke(new Action(() =>
                {
                    //根据Name反射获取Control的值
                    TextBox txt = grid_IT.FindName("txt_I" + pumpNum) as TextBox;
                    UpdateValue_N2(txt, value);
                }));
            }
        }

        /// <summary>
        /// Per-module average temperature, with no selected-module filter. Stripping the "Module_"
        /// prefix turns Module_7 into "7" and so targets txt_T7_Avg; names without that prefix are
        /// used unchanged.
        /// </summary>
        private void FiberLaser_CallBack_TLD_Mod(ModuleEnum mod, double value)
        {
            string strNum = mod.ToString().Replace("Module_", "");
            this.Dispatcher.Invoke(new Action(() =>
            {
                //根据Name反射获取Control的值
                TextBox txt = grid_IT_Avg.FindName("txt_T" + strNum + "_Avg") as TextBox;
                UpdateValue_N2(txt, value);
            }));
        }

        /// <summary>
        /// Per-module average current, found by the same name rule as the average temperature, for
        /// example Module_4 targets txt_I4_Avg.
        /// </summary>
        private void FiberLaser_CallBack_ILD_Mod(ModuleEnum mod, double value)
        {
            string strNum = mod.ToString().Replace("Module_", "");
            this.Dispatcher.Invoke(new Action(() =>
            {
                //根据Name反射获取Control的值
                TextBox txt = grid_IT_Avg.FindName("txt_I" + strNum + "_Avg") as TextBox;
                UpdateValue_N2(txt, value);
            }));
        }

        /// <summary>
        /// Applies a bitmask of pump on/off states, where bit i belongs to pump i+1.
        /// </summary>
        private void FiberLaser_CallBack_Pump_Select(ModuleEnum mod, long value)
        {
            if (mod != FiberLaser.selectedMod) return;//只刷新当前Mod
            if (mod == ModuleEnum.MainCtrlBoard) return;//Mod不计入更新
            this.Dispatcher.Invoke(new Action(() =>
            {
                // dic_G4_Flag true means 6 pumps and false means 12, or 24 with the FPGA layout.
                // If neither test holds, pumpCount stays 0 and no switch is touched.
                int pumpCount = 0;
                if (FiberLaser.dic_G4_Flag[mod] == true)
                {
                    pumpCount = 6;
                }
                else if (FiberLaser.dic_G4_Flag[mod] == false)
                {
                    pumpCount = 12;
                    if (FiberLaser.IsFPGA_P24(mod)) pumpCount = 24;
                }

                if (pumpCount == 24)
                {
                    for (int i = 0; i < pumpCount; i++)
                    {
                        MySwitchButton sw = grid_6000_IT.FindName("switch_6000_Pump" + (i + 1)) as MySwitchButton;
                        // Example: a value of 5 (binary 101) turns pumps 1 and 3 on and every
                        // other pump off.
                        bool isOn = Convert.ToBoolean((value >> i) & 1L);
                        // A bit that differs from the switch clears the flag and is applied at
                        // once. The first report that matches sets the flag and applies the state
                        // again, and later matching reports are skipped. For instance, a pump
                        // turned on is redrawn on the next two reports and then left alone until
                        // its bit changes.
                        if (sw.IsChecked != isOn) second_PumpSwitch[i] = false;
                        else if (!second_PumpSwitch[i]) second_PumpSwitch[i] = true;
                        else continue;

                        // Turning a pump on colours its current box green, and turning it off
                        // greys it. The border is reset to normal either way.
                        sw.IsChecked = isOn;
                        TextBox txt_I = grid_6000_IT.FindName("txt_6000_I" + (i + 1)) as TextBox;
                        txt_I.BorderBrush = brush_Border;
                        if (isOn) txt_I.Foreground = brush_Green;
                        else txt_I.Foreground = brush_DisEnable;
                    }
                }
                else
                {
                    // In the 6 and 12 pump layouts, each pump also has a temperature box that gets
                    // the same colouring.
                    for (int i = 0; i < pumpCount; i++)
                    {
                        MySwitchButton sw = grid_IT.FindName("switch_Pump" + (i + 1)) as MySwitchButton;
                        bool isOn = Convert.ToBoolean((value >> i) & 1L);
                        if (sw.IsChecked != isOn) second_PumpSwitch[i] = false;
                        else if (!second_PumpSwitch[i]) second_PumpSwitch[i] = true;
                        else continue;

                        sw.IsChecked = isOn;
                        TextBox txt_I = grid_IT.FindName("txt_I" + (i + 1)) as TextBox;
                        TextBox txt_T = grid_IT.FindName("txt_T" + (i + 1)) as TextBox;
                        txt_I.BorderBrush = brush_Border;
                        txt_T.BorderBrush = brush_Border;
                        if (isOn)
                        {
                            txt_I.Foreground = brush_Green;
                            txt_T.Foreground = brush_Green;
                        }
                        else
                        {
                            txt_I.Foreground = brush_DisEnable;
                            txt_T.Foreground = brush_DisEnable;
                        }
                    }
                }
            }));
        }

        private void FiberLaser_CallBack_ModSwitches(ModuleEnum sendMod, long value)
        {
            // Module switch states are only reported by the MainCtrlBoard combiner, regardless of which
            // module is selected.
            if (sendMod != ModuleEnum.MainCtrlBoard) return;
            this.Dispatcher.Invoke(new Action(() =>
            {
                // Always covers exactly 12 modules, using bits 0 to 11 of value, with the same
                // flag rule as the pump switches but kept in second_ModSwitch.
                for (int i = 0; i < 12; i++)
                {
                    MySwitchButton sw = grid_IT_Avg.FindName("switch_Mod" + (i + 1)) as MySwitchButton;
                    bool isOn = Convert.ToBoolean((value >> i) & 1L);
                    if (sw.IsChecked != isOn) second_ModSwitch[i] = false;
                    else if (!second_ModSwitch[i]) second_ModSwitch[i] = true;
                    else continue;

                    sw.IsChecked = isOn;
                    TextBox txt_I = grid_IT_Avg.FindName("txt_I" + (i + 1) + "_Avg") as TextBox;
                    TextBox txt_T = grid_IT_Avg.FindName("txt_T" + (i + 1) + "_Avg") as TextBox;
                    if (isOn)
                    {
                        // Maps the index back to its module, for example i = 4 gives Module_5, so
                        // that module's alarm state can be looked up.
                        ModuleEnum module = (ModuleEnum)Enum.Parse(typeof(ModuleEnum), "Module_" + (i + 1));
                        txt_I.BorderBrush = brush_Border;
                        txt_T.BorderBrush = brush_Border;
                        // A module that is on but has a current or temperature alarm shows that
                        // value in orange-red instead of green.
                        if (FiberLaser.alarmTimes[module].Pump_I == true) txt_I.Foreground = brush_OrangeRed;
                        else txt_I.Foreground = brush_Green;
                        if (FiberLaser.alarmTimes[module].Pump_T == true) txt_T.Foreground = brush_OrangeRed;
                        else txt_T.Foreground = brush_Green;
                    }
                    else
                    {
                        // An off module greys both the text and the border, whereas the pump
                        // handler resets the border to normal.
                        txt_I.Foreground = brush_DisEnable;
                        txt_T.Foreground = brush_DisEnable;
                        txt_I.BorderBrush = brush_DisEnable;
                        txt_T.BorderBrush = brush_DisEnable;
                    }
                }
            }));
        }

        /// <summary>
        /// A MainCtrlBoard report goes to the combiner box, and a report from any other selected
        /// module goes to the single-module box.
        /// </summary>
        private void FiberLaser_CallBack_Bwd_PD(ModuleEnum mod, double obj)
        {
            if (mod != FiberLaser.selectedMod) return;//只刷新当前Mod

            if (mod == ModuleEnum.MainCtrlBoard)
            {
                UpdateValue_N2(txt_Back, obj);
            }
            else
            {
                UpdateValue_N2(txt_Back_Single, obj);
            }
        }

        /// <summary>
        /// Forward power is shown only for individual modules; MainCtrlBoard reports are ignored.
        /// </summary>
        private void FiberLaser_CallBack_Fwd_PD(ModuleEnum mod, double obj)
        {
            if (mod != FiberLaser.selectedMod) return;//只刷新当前Mod
            if (mod == ModuleEnum.MainCtrlBoard) return;//Mod不计入更新

            UpdateValue_N2(txt_Forward_Single, obj);
        }

        /// <summary>
        /// Water flow uses the same split as the backward reading, sending the combiner value to
        /// one box and the single-module value to another.
        /// </summary>
        private void FiberLaser_CallBack_Water_Flow(ModuleEnum mod, double obj)
        {
            if (mod != FiberLaser.selectedMod) return;//只刷新当前Mod

            if (mod == ModuleEnum.MainCtrlBoard)
            {
                UpdateValue_N2(txt_WaterFlow, obj);
            }
            else
            {
                UpdateValue_N2(txt_WaterFlow_Single, obj);
            }
        }

        /// <summary>
        /// Uses UpdateValue rather than UpdateValue_N2, with the same combiner and single-module
        /// split.
        /// </summary>
        private void FiberLaser_CallBack_Red_Current(ModuleEnum mod, double obj)
        {
            if (mod != FiberLaser.selectedMod) return;//只刷新当前Mod

            if (mod == ModuleEnum.MainCtrlBoard)
            {
                UpdateValue(txt_Red, obj);
            }
            else
            {
                UpdateValue(txt_Red_Single, obj);
            }
        }

        /// <summary>
        /// Humidity is drawn as a bar plus a label, and the combiner and single-module views have
        /// separate pairs.
        /// </summary>
        private void FiberLaser_CallBack_OMH(ModuleEnum mod, double obj)
        {
            if (mod != FiberLaser.selectedMod) return;//只刷新当前Mod

            if (mod == ModuleEnum.MainCtrlBoard)
            {
                Update_Humidity(bar_CombinerH, obj, lb_CombinerH);
            }
            else
            {
                Update_Humidity(bar_OMH_Single, obj, lb_OMH_Single);
            }
        }

        private void FiberLaser_CallBack_OMT(ModuleEnum mod, double obj)
        {
            if (mod != FiberLaser.selectedMod) return;//只刷新当前Mod

            if (mod == ModuleEnum.MainCtrlBoard)
            {
                Update_Temperature(bar_CombinerT, obj, lb_CombinerT);
            }
            else
            {
                Update_Temperature(bar_OMT_Single, obj, lb_OMT_Single);
            }
        }

        /// <summary>
        /// Main board humidity exists only for MainCtrlBoard; reports from every other module are
        /// ignored.
        /// </summary>
        private void FiberLaser_CallBack_MainBoard_Humi(ModuleEnum mod, double value)
        {
            if (mod != FiberLaser.selectedMod) return;//只刷新当前Mod

            if (mod == ModuleEnum.MainCtrlBoard)
            {
                Update_Humidity(bar_MBH, value, lb_MBH);
            }
        }

        /// <summary>
        /// Main board temperature, shown only when MainCtrlBoard is the selected module.
        /// </summary>
        private void FiberLaser_CallBack_MainBoard_Temp(ModuleEnum mod, double value)
        {
            if (mod != FiberLaser.selectedMod) return;//只刷新当前Mod

            if (mod == ModuleEnum.MainCtrlBoard)
            {
                Update_Temperature(bar_MBT, value, lb_MBT);
            }
        }

        /// <summary>
        /// isNormal and value may both be null, and both are passed on unchanged to Update_WBT.
        /// </summary>
        private void FiberLaser_CallBack_OWBT(ModuleEnum mod, bool? isNormal, double? value)
        {
            if (mod != FiberLaser.selectedMod) return;//只刷新当前Mod

            if (mod == ModuleEnum.MainCtrlBoard)
            {
                Update_WBT(bar_CombinerWBT, isNormal, value, lb_CombinerWBT);
            }
            else
            {
                Update_WBT(bar_OWBT_Single, isNormal, value, lb_OWBT_Single);
            }
        }

        /// <summary>
        /// This temperature has no combiner display, so MainCtrlBoard reports are dropped.
        /// </summary>
        private void FiberLaser_CallBack_EWBT(ModuleEnum mod, bool? isNormal, double? value)
        {
            if (mod != FiberLaser.selectedMod) return;//只刷新当前Mod

            if (mod == ModuleEnum.MainCtrlBoard) return;
            else
            {
                Update_WBT(bar_EWBT_Single, isNormal, value, lb_EWBT_Single);
            }
        }

        /// <summary>
        /// ALL feeds the single-module bar and MainCtrlBoard feeds the combiner bar. Reports from
        /// every other module are ignored.
        /// </summary>
        private void FiberLaser_CallBack_QBH_Temp(ModuleEnum mod, bool? isNormal, double? value)
        {
            if (mod != FiberLaser.selectedMod) return;//只刷新当前Mod

            if (mod == ModuleEnum.ALL)
            {
                Update_WBT(bar_QBHT_Single, isNormal, value, lb_QBHT_Single);
            }
            else if (mod == ModuleEnum.MainCtrlBoard)
            {
                Update_WBT(bar_QBHT, isNormal, value, lb_QBHT);
            }
        }

        /// <summary>
        /// Combiner temperatures 1 and 2 are shown only while MainCtrlBoard is selected.
        /// </summary>
        private void FiberLaser_CallBack_CombinerTemp1(ModuleEnum mod, bool? isNormal, double? value)
        {
            if (mod != FiberLaser.selectedMod) return;//只刷新当前Mod

            if (mod == ModuleEnum.MainCtrlBoard)
            {
                Update_WBT(bar_CombinerTemp1, isNormal, value, lb_CombinerTemp1);
            }
        }

        private void FiberLaser_CallBack_CombinerTemp2(ModuleEnum mod, bool? isNormal, double? value)
        {
            if (mod != FiberLaser.selectedMod) return;//只刷新当前Mod

            if (mod == ModuleEnum.MainCtrlBoard)
            {
                Update_WBT(bar_CombinerTemp2, isNormal, value, lb_CombinerTemp2);
            }
        }

		/// <summary>
		/// Builds the version text for the selected module from dic_Version slots 1 and 2.
		/// </summary>
		private void Refresh_Version()
		{
			// The enum cast below would throw on a null selection, so the method returns early
			// instead.
			if (FiberLaser.selectedMod == null) return;
			var ret1 = FiberLaser.dic_Version[(ModuleEnum)FiberLaser.selectedMod][1];//固件Ver
			var ret2 = FiberLaser.dic_Version[(ModuleEnum)FiberLaser.selectedMod][2];//硬件Ver
			string str_ret1 = "";
			if (ret1 != null)
			{
				// A missing slot leaves its text empty, NaN is shown literally, and any other
				// value gets two decimals.
				if (double.IsNaN((double)ret1)) str_ret1 = "NaN";
				else str_ret1 = ((double)ret1).ToString("N2");
			}
			string str_ret2 = "";
			if (ret2 != null)
			{
				if (double.IsNaN((double)ret2)) str_ret2 = "NaN";
				else str_ret2 = ((double)ret2).ToString("N2");
			}
			// If slot 1 is empty, only slot 2 is shown, which may itself be empty. Otherwise, for
			// example slot 2 = 1.2 and slot 1 = 3.05, the box shows "M1.20 + F3.05".
			if (str_ret1.Length == 0) UpdateValue(txt_VerMCU, str_ret2);
			else UpdateValue(txt_VerMCU, "M" + str_ret2 + " + F" + str_ret1);
		}
    }
}
