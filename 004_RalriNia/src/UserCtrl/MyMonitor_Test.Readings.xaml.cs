/*
 * Handlers that take readings reported per laser module and show them on this monitoring control
 * as text boxes, switch buttons and level bars. Most handlers first drop any reading whose module
 * is not FiberLaser.selectedMod, so only the selected module is shown. They then pick a target by
 * module: IPGMO readings go to the combiner or main-board controls, and other modules go to the
 * "_Single" or per-pump controls. Controls that exist once per pump or per module are found by
 * name through FindName, inside Dispatcher.Invoke. The switch handlers read one bit per pump or
 * module from a mask and use the second_PumpSwitch / second_ModSwitch arrays to limit how often
 * the same state is redrawn.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using LiveCharts;
using NPOI.HSSF.Util;
using DradaVan;
using System.Windows.Media.Animation;
using static DradaVan.DradaVan;

namespace RalriNia.UserCtrl
{
    /// <summary>
    /// MyMonitor_Test.xaml 的交互逻辑
    /// </summary>
    public partial class MyMonitor_Test : UserControl
    {

		//方法-刷新固件Ver------------------------------------------------
		private void Refresh_Version()
		{
			// Returning here matters because the casts of selectedMod to ModuleEnum below would
			// throw on null.
			if (FiberLaser.selectedMod == null) return;
			// Each dic_Version entry is indexed by position, and either slot may be null when that
			// version has not been read, so both are checked before casting.
			var ret1 = FiberLaser.dic_Version[(ModuleEnum)FiberLaser.selectedMod][1];//固件Ver
			var ret2 = FiberLaser.dic_Version[(ModuleEnum)FiberLaser.selectedMod][2];//硬件Ver
			string str_ret1 = "";
			if (ret1 != null)
			{
				// NaN is written as the literal "NaN". Any other value is formatted with "N2",
				// which gives two decimals and culture group separators, e.g. 1234.5 becomes
				// "1,234.50" in en-US.
				if (double.IsNaN((double)ret1)) str_ret1 = "NaN";
				else str_ret1 = ((double)ret1).ToString("N2");
			}
			string str_ret2 = "";
			if (ret2 != null)
			{
				if (double.IsNaN((double)ret2)) str_ret2 = "NaN";
				else str_ret2 = ((double)ret2).ToString("N2");
			}
			// With no ret1 text, only ret2's text is shown, e.g. "2.10". With both present, the
			// result is "M" + ret2 + " + F" + ret1, e.g. ret2 2.1 and ret1 3 give "M2.10 + F3.00".
			// If only ret1 is present, the text becomes "M + F3.00".
			if (str_ret1.Length == 0) UpdateValue(txt_VerSoft, str_ret2);
			else UpdateValue(txt_VerSoft, "M" + str_ret2 + " + F" + str_ret1);
		}

        //事件-连续读取:读取Type------------------------------
        private void FiberLaser_CallBack_Type(ModuleEnum mod, TypeEnum? obj)
        {
            // The same filter opens nearly every handler below: readings for any module other than
            // the selected one are dropped, not stored.
            if (mod != FiberLaser.selectedMod) return;
            UpdateValue(txt_Type, obj);
        }
        //事件-连续读取:读取SN------------------------------
        private void FiberLaser_CallBack_SN(ModuleEnum mod, string obj)
        {
            if (mod != FiberLaser.selectedMod) return;
            UpdateValue(txt_SN, obj);
        }
        //事件-连续读取:读取PN------------------------------
        private void FiberLaser_CallBack_PN(ModuleEnum mod, string obj)
        {
            if (mod != FiberLaser.selectedMod) return;//只刷新当前Mod
            UpdateValue(txt_PN, obj);
        }
        //事件-连续读取:读取ID------------------------------
        private void FiberLaser_CallBack_ModuleID(ModuleEnum mod, ModuleEnum? obj)
        {
            if (mod != FiberLaser.selectedMod) return;//只刷新当前Mod
            // The ID box is filled only when the selected module is Single; an ID reported for any
            // other module is ignored.
            if (mod == ModuleEnum.Single) UpdateValue(txt_ID, obj);
        }

        //事件-TLD--------------------------------------------
        public void FiberLaser_CallBack_TLD(ModuleEnum mod, int pumpNum, double value)
        {
            if (mod != FiberLaser.selectedMod) return;//只刷新当前Mod
            // IPGMO has no per-pump temperature boxes in this view, so its pump readings are
            // dropped.
            if (mod == ModuleEnum.IPGMO) return;//Mod不计入更新
            // Dispatcher.Invoke runs the lookup and update synchronously on the UI thread, so the
            // calling thread waits until the box is written. FindName and control access need that
            // thread.
            this.Dispatcher.Invoke(new Action(() =>
            {
                //根据Name反射获取Control的值
                TextBox txt = grid_IT.FindName("txt_T" + pumpNum) as TextBox;
                // The box name comes from the pump number, e.g. pumpNum 3 looks up "txt_T3" in
                // grid_IT.
                UpdateValue_N2(txt, value);
            }));
        }
        //事件-ILD--------------------------------------------
        public void FiberLaser_CallBack_ILD(ModuleEnum mod, int pumpNum, double value)
        {
            if (mod != FiberLaser.selectedMod) return;//只刷新当前Mod
            if (mod == ModuleEnum.IPGMO) return;//Mod不计入更新
            // Modules for which IsFPGA_P24 is true use the separate 24-pump grid with
            // "txt_6000_I<n>" boxes. Other modules use "txt_I<n>" in grid_IT.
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
        //事件-TLD_Mod--------------------------------------------
        private void FiberLaser_CallBack_TLD_Mod(ModuleEnum mod, double value)
        {
            // Strips the "Module_" prefix from the enum name to get its number, e.g. Module_7
            // gives "7" and targets "txt_T7_Avg". This handler does not check selectedMod, so
            // every module's average box is refreshed whatever is selected.
            string strNum = mod.ToString().Replace("Module_", "");
            this.Dispatcher.Invoke(new Action(() =>
            {
                //根据Name反射获取Control的值
                TextBox txt = grid_IT_Avg.FindName("txt_T" + strNum + "_Avg") as TextBox;
                UpdateValue_N2(txt, value);
            }));
        }
        //事件-ILD_Mod--------------------------------------------
        private void FiberLaser_CallBack_ILD_Mod(ModuleEnum mod, double value)
        {
            // Same name derivation as the temperature average, e.g. Module_12 targets
            // "txt_I12_Avg" in grid_IT_Avg.
            string strNum = mod.ToString().Replace("Module_", "");
            this.Dispatcher.Invoke(new Action(() =>
            {
                //根据Name反射获取Control的值
                TextBox txt = grid_IT_Avg.FindName("txt_I" + strNum + "_Avg") as TextBox;
                UpdateValue_N2(txt, value);
            }));
        }
        //事件-Pump_Select--------------------------------------------
        private void FiberLaser_CallBack_Pump_Select(ModuleEnum mod, long value)
        {
            if (mod != FiberLaser.selectedMod) return;//只刷新当前Mod
            if (mod == ModuleEnum.IPGMO) return;//Mod不计入更新
            this.Dispatcher.Invoke(new Action(() =>
            {
                int pumpCount = 0;
                // The pump count follows the module's G4 flag: 6 when true, 12 when false, and 24
                // when false and IsFPGA_P24 also holds. If neither comparison matches, pumpCount
                // stays 0 and no switch is touched.
                if (FiberLaser.dic_G4_Flag[mod] == true)
                {
                    pumpCount = 6;
                }
                else if (FiberLaser.dic_G4_Flag[mod] == false)
                {
                    pumpCount = 12;
                    if (FiberLaser.IsFPGA_P24(mod)) pumpCount = 24;
                }

                // Only the 24-pump layout uses grid_6000_IT. That layout has current boxes only,
                // so no temperature box is recoloured in this branch.
                if (pumpCount == 24)
                {
                    for (int i = 0; i < pumpCount; i++)
                    {
                        MySwitchButton sw = grid_6000_IT.FindName("switch_6000_Pump" + (i + 1)) as MySwitchButton;
                        // Bit i of the mask is pump i+1, e.g. value 5 (binary 101) turns pumps 1
                        // and 3 on and all others off.
                        bool isOn = Convert.ToBoolean((value >> i) & 1L);
                        // A state that differs from the switch is applied at once and its second
                        // flag is cleared. The first repeat of the same state sets the flag and is
                        // applied again. Later repeats skip the redraw until the bit changes. A
                        // null IsChecked counts as different.
                        if (sw.IsChecked != isOn) second_PumpSwitch[i] = false;
                        else if (!second_PumpSwitch[i]) second_PumpSwitch[i] = true;
                        else continue;

                        sw.IsChecked = isOn;
                        TextBox txt_I = grid_6000_IT.FindName("txt_6000_I" + (i + 1)) as TextBox;
                        // The border is reset on every applied update. Only the foreground shows
                        // on/off: green for on, disabled colour for off.
                        txt_I.BorderBrush = brush_Border;
                        if (isOn) txt_I.Foreground = brush_Green;
                        else txt_I.Foreground = brush_DisEnable;
                    }
                }
                else
                {
                    for (int i = 0; i < pumpCount; i++)
                    {
                        MySwitchButton sw = grid_IT.FindName("switch_Pump" + (i + 1)) as MySwitchButton;
                        bool isOn = Convert.ToBoolean((value >> i) & 1L);
                        // Same change / first-repeat / skip rule as the 24-pump branch, tracked in
                        // the same second_PumpSwitch slots.
                        if (sw.IsChecked != isOn) second_PumpSwitch[i] = false;
                        else if (!second_PumpSwitch[i]) second_PumpSwitch[i] = true;
                        else continue;

                        sw.IsChecked = isOn;
                        TextBox txt_I = grid_IT.FindName("txt_I" + (i + 1)) as TextBox;
                        TextBox txt_T = grid_IT.FindName("txt_T" + (i + 1)) as TextBox;
                        // In the 6- and 12-pump layout, each pump's current and temperature boxes
                        // are recoloured together.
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
        //事件-ModSwitches--------------------------------------------
        private void FiberLaser_CallBack_ModSwitches(ModuleEnum sendMod, long value)
        {
            // Only IPGMO reports the module-switch mask. It is not filtered by selectedMod, so the
            // module overview is updated whichever module is selected.
            if (sendMod != ModuleEnum.IPGMO) return;
            this.Dispatcher.Invoke(new Action(() =>
            {
                // The mask is read as 12 module bits, with bit i mapping to switch_Mod(i+1) and
                // Module_(i+1).
                for (int i = 0; i < 12; i++)
                {
                    MySwitchButton sw = grid_IT_Avg.FindName("switch_Mod" + (i + 1)) as MySwitchButton;
                    bool isOn = Convert.ToBoolean((value >> i) & 1L);
                    // Uses second_ModSwitch with the same change / first-repeat / skip rule as the
                    // pump switches.
                    if (sw.IsChecked != isOn) second_ModSwitch[i] = false;
                    else if (!second_ModSwitch[i]) second_ModSwitch[i] = true;
                    else continue;

                    sw.IsChecked = isOn;
                    TextBox txt_I = grid_IT_Avg.FindName("txt_I" + (i + 1) + "_Avg") as TextBox;
                    TextBox txt_T = grid_IT_Avg.FindName("txt_T" + (i + 1) + "_Avg") as TextBox;
                    if (isOn)
                    {
                        // Turns the bit index back into the module enum by name, e.g. i = 4 gives
                        // Module_5. Enum.Parse throws if no member of that name exists.
                        ModuleEnum module = (ModuleEnum)Enum.Parse(typeof(ModuleEnum), "Module_" + (i + 1));
                        txt_I.BorderBrush = brush_Border;
                        txt_T.BorderBrush = brush_Border;
                        // An active module shows orange-red for a current or temperature alarm in
                        // alarmTimes and green otherwise. The two boxes are judged separately.
                        if (FiberLaser.alarmTimes[module].Pump_I == true) txt_I.Foreground = brush_OrangeRed;
                        else txt_I.Foreground = brush_Green;
                        if (FiberLaser.alarmTimes[module].Pump_T == true) txt_T.Foreground = brush_OrangeRed;
                        else txt_T.Foreground = brush_Green;
                    }
                    else
                    {
                        // Unlike the pump switches, an off module greys both the text and the
                        // border of its average boxes.
                        txt_I.Foreground = brush_DisEnable;
                        txt_T.Foreground = brush_DisEnable;
                        txt_I.BorderBrush = brush_DisEnable;
                        txt_T.BorderBrush = brush_DisEnable;
                    }
                }
            }));
        }
        //事件-BWD_PD--------------------------------------------
        private void FiberLaser_CallBack_Bwd_PD(ModuleEnum mod, double obj)
        {
            if (mod != FiberLaser.selectedMod) return;//只刷新当前Mod

            // The backward photodiode reading goes to the combiner box for IPGMO and to the
            // single-module box for any other selected module.
            if (mod == ModuleEnum.IPGMO)
            {
                UpdateValue_N2(txt_Back, obj);
            }
            else
            {
                double value = obj;
                UpdateValue_N2(txt_Back_Single, value);
            }
        }
        //事件-Fwd_PD--------------------------------------------
        private void FiberLaser_CallBack_Fwd_PD(ModuleEnum mod, double obj)
        {
            if (mod != FiberLaser.selectedMod) return;//只刷新当前Mod
            if (mod == ModuleEnum.IPGMO) return;//Mod不计入更新

            // The forward reading has only a single-module box, so IPGMO readings were already
            // dropped above.
            UpdateValue_N2(txt_Forward_Single, obj);
        }
        //事件-Water_Flow--------------------------------------------
        private void FiberLaser_CallBack_Water_Flow(ModuleEnum mod, double obj)
        {
            if (mod != FiberLaser.selectedMod) return;//只刷新当前Mod

            if (mod == ModuleEnum.IPGMO)
            {
                // Water flow uses the same IPGMO / single split as the backward reading.
                UpdateValue_N2(txt_WaterFlow, obj);
            }
            else
            {
                double value = obj;
                UpdateValue_N2(txt_WaterFlow_Single, value);
            }
        }
        //事件-Red_Current--------------------------------------------
        private void FiberLaser_CallBack_Red_Current(ModuleEnum mod, double obj)
        {
            if (mod != FiberLaser.selectedMod) return;//只刷新当前Mod

            if (mod == ModuleEnum.IPGMO)
            {
                // The red current goes through UpdateValue rather than UpdateValue_N2, unlike the
                // surrounding numeric readings.
                UpdateValue(txt_Red, obj);
            }
            else
            {
                double ret = obj;
                UpdateValue(txt_Red_Single, ret);
            }
        }
        //事件-OMH--------------------------------------------
        private void FiberLaser_CallBack_OMH(ModuleEnum mod, double obj)
        {
            if (mod != FiberLaser.selectedMod) return;//只刷新当前Mod

            if (mod == ModuleEnum.IPGMO)
            {
                // Humidity goes to the combiner bar and label for IPGMO, otherwise to the
                // single-module bar and label.
                Update_Humidity(bar_CombinerH, obj, lb_CombinerH);
            }
            else
            {
                double value = obj;
                Update_Humidity(bar_OMH_Single, value, lb_OMH_Single);
            }
        }
        //事件-OMT--------------------------------------------
        private void FiberLaser_CallBack_OMT(ModuleEnum mod, double obj)
        {
            if (mod != FiberLaser.selectedMod) return;//只刷新当前Mod

            if (mod == ModuleEnum.IPGMO)
            {
                // Temperature uses the same combiner / single split as the humidity handler above.
                Update_Temperature(bar_CombinerT, obj, lb_CombinerT);
            }
            else
            {
                double ret = obj;
                Update_Temperature(bar_OMT_Single, ret, lb_OMT_Single);
            }
        }
        //事件-MBH--------------------------------------------
        private void FiberLaser_CallBack_MainBoard_Humi(ModuleEnum mod, double value)
        {
            if (mod != FiberLaser.selectedMod) return;//只刷新当前Mod

            if (mod == ModuleEnum.IPGMO)
            {
                // Main-board humidity has controls only for IPGMO; a selected non-IPGMO module's
                // reading shows nothing.
                Update_Humidity(bar_MBH, value, lb_MBH);
            }
        }

        //事件-MBT--------------------------------------------
        private void FiberLaser_CallBack_MainBoard_Temp(ModuleEnum mod, double value)
        {
            if (mod != FiberLaser.selectedMod) return;//只刷新当前Mod

            if (mod == ModuleEnum.IPGMO)
            {
                // Main-board temperature, like humidity, is shown only for IPGMO.
                Update_Temperature(bar_MBT, value, lb_MBT);
            }
        }

        //事件-OWBT--------------------------------------------
        private void FiberLaser_CallBack_OWBT(ModuleEnum mod, bool? isNormal, double? value)
        {
            if (mod != FiberLaser.selectedMod) return;//只刷新当前Mod

            if (mod == ModuleEnum.IPGMO)
            {
                // Temperature-with-status readings pass the nullable normal flag and the nullable
                // value together to Update_WBT, with the bar and its label.
                Update_WBT(bar_CombinerWBT, isNormal, value, lb_CombinerWBT);
            }
            else
            {
                Update_WBT(bar_OWBT_Single, isNormal, value, lb_OWBT_Single);
            }
        }
        //事件-EWBT--------------------------------------------
        private void FiberLaser_CallBack_EWBT(ModuleEnum mod, bool? isNormal, double? value)
        {
            if (mod != FiberLaser.selectedMod) return;//只刷新当前Mod

            // This temperature has a single-module bar only, so IPGMO is skipped.
            if (mod == ModuleEnum.IPGMO) return;
            else
            {
                Update_WBT(bar_EWBT_Single, isNormal, value, lb_EWBT_Single);
            }
        }
        //事件-QBH_Temp--------------------------------------------
        private void FiberLaser_CallBack_QBH_Temp(ModuleEnum mod, bool? isNormal, double? value)
        {
            if (mod != FiberLaser.selectedMod) return;//只刷新当前Mod

            // QBH temperature is shown only for Single or IPGMO. A selected module that is neither
            // gets no update.
            if (mod == ModuleEnum.Single)
            {
                Update_WBT(bar_QBHT_Single, isNormal, value, lb_QBHT_Single);
            }
            else if (mod == ModuleEnum.IPGMO)
            {
                Update_WBT(bar_QBHT, isNormal, value, lb_QBHT);
            }
        }
        //事件-CombinerTemp1--------------------------------------------
        private void FiberLaser_CallBack_CombinerTemp1(ModuleEnum mod, bool? isNormal, double? value)
        {
            if (mod != FiberLaser.selectedMod) return;//只刷新当前Mod

            if (mod == ModuleEnum.IPGMO)
            {
                // Both combiner temperature bars exist only in the IPGMO view.
                Update_WBT(bar_CombinerTemp1, isNormal, value, lb_CombinerTemp1);
            }
        }
        //事件-CombinerTemp2--------------------------------------------
        private void FiberLaser_CallBack_CombinerTemp2(ModuleEnum mod, bool? isNormal, double? value)
        {
            if (mod != FiberLaser.selectedMod) return;//只刷新当前Mod

            if (mod == ModuleEnum.IPGMO)
            {
                Update_WBT(bar_CombinerTemp2, isNormal, value, lb_CombinerTemp2);
            }
        }
        //事件-Drive4_43V------------------------------------------------
        private void FiberLaser_CallBack_Drive4_43V(ModuleEnum mod, double value)
        {
            if (mod != FiberLaser.selectedMod) return;//只刷新当前Mod
            if (mod == ModuleEnum.IPGMO) return;
            // Drive voltages V1 to V4 have boxes only for non-IPGMO modules, each shown with
            // UpdateValue_N2.
            UpdateValue_N2(txt_V4, value);
        }
        //事件-Drive3_43V------------------------------------------------
        private void FiberLaser_CallBack_Drive3_43V(ModuleEnum mod, double value)
        {
            if (mod != FiberLaser.selectedMod) return;//只刷新当前Mod
            if (mod == ModuleEnum.IPGMO) return;
            UpdateValue_N2(txt_V3, value);
        }
        //事件-Drive2_43V------------------------------------------------
        private void FiberLaser_CallBack_Drive2_43V(ModuleEnum mod, double value)
        {
            if (mod != FiberLaser.selectedMod) return;//只刷新当前Mod
            if (mod == ModuleEnum.IPGMO) return;
            UpdateValue_N2(txt_V2, value);
        }
        //事件-Drive1_43V------------------------------------------------
        private void FiberLaser_CallBack_Drive1_43V(ModuleEnum mod, double value)
        {
            if (mod != FiberLaser.selectedMod) return;//只刷新当前Mod
            if (mod == ModuleEnum.IPGMO) return;
            UpdateValue_N2(txt_V1, value);
        }
        //事件-SeedWBT_Outlet--------------------------------------------
        private void FiberLaser_CallBack_SeedWBT_Outlet(ModuleEnum mod, bool? isNormal, double? value)
        {
            if (mod != FiberLaser.selectedMod) return;//只刷新当前Mod

            if (mod == ModuleEnum.IPGMO) return;
            // Seed water-block outlet and inlet temperatures belong to the single-module view and
            // skip IPGMO.
            Update_WBT(bar_SeedWBT_Outlet, isNormal, value, lb_SeedWBT_Outlet);
        }
        //事件-SeedWBT_Inlet--------------------------------------------
        private void FiberLaser_CallBack_SeedWBT_Inlet(ModuleEnum mod, bool? isNormal, double? value)
        {
            if (mod != FiberLaser.selectedMod) return;//只刷新当前Mod

            if (mod == ModuleEnum.IPGMO) return;
            Update_WBT(bar_SeedWBT_Inlet, isNormal, value, lb_SeedWBT_Inlet);
        }

        //事件-WBT_Outlet--------------------------------------------
        private void FiberLaser_CallBack_WBT_Outlet(ModuleEnum mod, bool? isNormal, double? value)
        {
            if (mod != FiberLaser.selectedMod) return;//只刷新当前Mod

            if (mod == ModuleEnum.IPGMO) return;
            // Water-block outlet and inlet follow the same non-IPGMO rule as the seed readings.
            Update_WBT(bar_WBT_Outlet, isNormal, value, lb_WBT_Outlet);
        }
        //事件-WBT_Inlet--------------------------------------------
        private void FiberLaser_CallBack_WBT_Inlet(ModuleEnum mod, bool? isNormal, double? value)
        {
            if (mod != FiberLaser.selectedMod) return;//只刷新当前Mod

            if (mod == ModuleEnum.IPGMO) return;
            Update_WBT(bar_WBT_Inlet, isNormal, value, lb_WBT_Inlet);
        }
        //事件-Coupler_Temp--------------------------------------------
        private void FiberLaser_CallBack_Coupler_Temp(ModuleEnum mod, bool? isNormal, double? value)
        {
            if (mod != FiberLaser.selectedMod) return;//只刷新当前Mod

            if (mod == ModuleEnum.IPGMO) return;
            // The coupler temperature is drawn on the bar named bar_CombinerT_Single.
            Update_WBT(bar_CombinerT_Single, isNormal, value, lb_CombinerT_Single);
        }
        //事件-PD--------------------------------------------
        private void FiberLaser_CallBack_PD(ModuleEnum mod, int pumpNum, double value)
        {
            if (mod != FiberLaser.selectedMod) return;//只刷新当前Mod
            if (mod == ModuleEnum.IPGMO) return;//Mod不计入更新
            // The lambda form of Invoke again runs synchronously on the UI thread. The name is
            // built from the pump number, e.g. pumpNum 2 gives "txt_PD2_Single".
            Dispatcher.Invoke(() =>
            {
                //根据Name反射获取Control的值
                var control = grid_PD_Single.FindName("txt_PD" + pumpNum + "_Single");
                TextBox txt = control as TextBox;
                // Unlike the TLD and ILD handlers, a pump number with no matching box is skipped
                // here instead of passing null on.
                if (txt != null)
                {
                    UpdateValue_N2(txt, value);
                }
            });
        }
        //事件-3000C_BoxH--------------------------------------------
        private void FiberLaser_CallBack_3000C_BoxH(ModuleEnum mod, double value)
        {
            if (mod != FiberLaser.selectedMod) return;//只刷新当前Mod

            if (mod == ModuleEnum.IPGMO) return;
            // Box humidity and box temperature are shown only for non-IPGMO modules.
            Update_Humidity(bar_BoxH, value, lb_BoxH);
        }
        //事件-3000C_BoxT--------------------------------------------
        private void FiberLaser_CallBack_3000C_BoxT(ModuleEnum mod, double value)
        {
            if (mod != FiberLaser.selectedMod) return;//只刷新当前Mod

            if (mod == ModuleEnum.IPGMO) return;
            Update_Temperature(bar_BoxT, value, lb_BoxT);
        }
        //事件-CPST1--------------------------------------------
        private void FiberLaser_CallBack_CPST1(ModuleEnum mod, bool? isNormal, double? value)
        {
            if (mod != FiberLaser.selectedMod) return;//只刷新当前Mod

            if (mod == ModuleEnum.IPGMO) return;
            // Both CPST temperatures use the status-aware bar update and skip IPGMO.
            Update_WBT(bar_CPST1, isNormal, value, lb_CPST1);
        }
        //事件-CPST2--------------------------------------------
        private void FiberLaser_CallBack_CPST2(ModuleEnum mod, bool? isNormal, double? value)
        {
            if (mod != FiberLaser.selectedMod) return;//只刷新当前Mod

            if (mod == ModuleEnum.IPGMO) return;
            Update_WBT(bar_CPST2, isNormal, value, lb_CPST2);            
        }

        //事件-WBT_First--------------------------------------------
        private void FiberLaser_CallBack_WBT_First(ModuleEnum mod, bool? isNormal, double? value)
        {
            if (mod != FiberLaser.selectedMod) return;//只刷新当前Mod

            if (mod == ModuleEnum.IPGMO) return;
            // First- and second-stage water-block temperatures follow the same non-IPGMO,
            // status-aware pattern as the other "_Single" view bars.
            Update_WBT(bar_WBT_First, isNormal, value, lb_WBT_First);
        }
        //事件-WBT_Second--------------------------------------------
        private void FiberLaser_CallBack_WBT_Second(ModuleEnum mod, bool? isNormal, double? value)
        {
            if (mod != FiberLaser.selectedMod) return;//只刷新当前Mod

            if (mod == ModuleEnum.IPGMO) return;
            Update_WBT(bar_WBT_Second, isNormal, value, lb_WBT_Second);
        }		
    }
}
