/*
 * Routes live laser telemetry, delivered one reading per callback, into the monitor's WPF
 * controls. Most handlers first drop readings whose module differs from FiberLaser.selectedMod.
 * They then pick either the Combiner controls or the single-module controls, so one set of
 * handlers serves both views. Per-pump and per-module values are found by building control names
 * and calling FindName inside Dispatcher.Invoke. Pump and module switch states arrive as bitmasks
 * and are decoded bit by bit. The second_PumpSwitch and second_ModSwitch arrays persist between
 * calls so that repeated identical states stop being restyled. TLD_Mod, ILD_Mod and ModSwitches
 * skip the selection filter, and Refresh_Version reads the version table for the selected module.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using DradaVan;



namespace RalriNia.UserCtrl
{
    /// <summary>
    /// MyMonitor_TestB.xaml 的交互逻辑
    /// </summary>
    public partial class MyMonitor_TestB : UserControl
    {
        /// <summary>
        /// 刷新版本号
        /// </summary>
        private void Refresh_Version()
        {
            // selectedMod is read once through a type pattern. When it holds no ModuleEnum, for
            // example when it is null, the version box is left untouched rather than cleared.
            if (!(FiberLaser.selectedMod is DradaVan.ModuleEnum selectedMod))
            {
                return;
            }

            // For the selected module, entry 1 is read as the FPGA value and entry 2 as the MCU
            // value. dic_Version must contain that module for these lookups to succeed. Either
            // value may be null, which leaves its text empty below.
            double? fpgaVersion = FiberLaser.dic_Version[selectedMod][1];
            double? mcuVersion = FiberLaser.dic_Version[selectedMod][2];

            // Each part becomes "" when null, "NaN" when the reading is NaN, and otherwise a
            // number with two decimals via N2, e.g. 3.1 gives "3.10". N2 follows the current
            // culture, so decimal marks and group separators can vary by machine.
            string f = "";
            if (fpgaVersion.HasValue)
            {
                if (double.IsNaN(fpgaVersion.Value))
                {
                    f = "NaN";
                }
                else
                {
                    f = fpgaVersion.Value.ToString("N2");
                }
            }

            string m = "";
            if (mcuVersion.HasValue)
            {
                if (double.IsNaN(mcuVersion.Value))
                {
                    m = "NaN";
                }
                else
                {
                    m = mcuVersion.Value.ToString("N2");
                }
            }
            // An empty FPGA part selects the single-version form, which shows only the MCU text.
            // Otherwise both parts are combined, e.g. MCU 1.2 and FPGA 2.05 give "M1.20 + F2.05".
            // A null MCU with a present FPGA still takes the combined branch and shows "M +
            // F2.05".
            if (f.Length == 0) //单机版本号
            {
                UpdateValue(this.txt_VerSoft, m);
            }
            else //复合版本号
            {
                UpdateValue(this.txt_VerSoft, "M" + m + " + F" + f);
            }
        }

        /// <summary>
        /// 显示机型
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="obj"></param>
        private void FiberLaser_CallBack_Type(DradaVan.ModuleEnum mod, DradaVan.TypeEnum? obj)
        {
            // Readings for modules other than the selected one are dropped, and most handlers
            // below open with the same guard. Values already on screen stay until a later reading
            // for the newly selected module overwrites them.
            if (mod != FiberLaser.selectedMod) { return; }
            // obj is nullable and passed through unchanged, so how a missing type is displayed is
            // decided by UpdateValue.
            UpdateValue(this.txt_Type, obj);
        }

        /// <summary>
        /// SN
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="obj"></param>
        private void FiberLaser_CallBack_SN(DradaVan.ModuleEnum mod, string obj)
        {
            if (mod != FiberLaser.selectedMod) { return; }
            UpdateValue(this.txt_SN, obj);
        }

        /// <summary>
        /// PN
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="obj"></param>
        private void FiberLaser_CallBack_PN(DradaVan.ModuleEnum mod, string obj)
        {
            if (mod != FiberLaser.selectedMod) { return; }
            UpdateValue(this.txt_PN, obj);
        }

        /// <summary>
        /// 主机ID
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="obj"></param>
        private void FiberLaser_CallBack_ModuleID(DradaVan.ModuleEnum mod, DradaVan.ModuleEnum? obj)
        {
            if (mod != FiberLaser.selectedMod) { return; }
            // The host ID box is written only when the selected module is SingleSystem. For
            // Combiner or a numbered module the callback passes the guard but changes nothing.
            if (mod == DradaVan.ModuleEnum.SingleSystem)
            {
                UpdateValue(txt_ID, obj);
            }
        }

        /// <summary>
        /// TLD
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="pumpNum"></param>
        /// <param name="value"></param>
        public void FiberLaser_CallBack_TLD(DradaVan.ModuleEnum mod, int pumpNum, double value)
        {
            if (mod != FiberLaser.selectedMod) { return; }
            // Per-pump temperatures have no Combiner controls, so Combiner readings are dropped
            // even when Combiner is the selection.
            if (mod == DradaVan.ModuleEnum.Combiner) { return; }

            // Dispatcher.Invoke runs the lookup on the UI thread and blocks the calling thread
            // until it finishes. This is required because WPF elements may only be touched from
            // the thread that owns them.
            this.Dispatcher.Invoke(() =>
            {
                // The box is found by name, e.g. pumpNum 5 gives "txt_T5". The as-cast yields null
                // when no element has that name or the element is not a TextBox, and the result
                // goes straight to UpdateValue_N2.
                var item = this.grid_IT.FindName("txt_T" + pumpNum) as TextBox;
                UpdateValue_N2(item, value);
            });
        }

        /// <summary>
        /// ILD
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="pumpNum"></param>
        /// <param name="value"></param>
        public void FiberLaser_CallBack_ILD(DradaVan.ModuleEnum mod, int pumpNum, double value)
        {
            if (mod != FiberLaser.selectedMod) { return; }
            if (mod == DradaVan.ModuleEnum.Combiner) { return; }

            // FPGA_P24 models use a separate 24-pump grid whose boxes are named "txt_6000_I" +
            // pumpNum, e.g. pump 17 gives "txt_6000_I17". Other models use the standard grid's
            // "txt_I" names. Only current is split this way, because TLD always writes to grid_IT.
            if (FiberLaser.IsFPGA_P24(mod))
            {
                this.Dispatcher.Invoke(() =>
                {
                    var item = this.grid_6000_IT.FindName("txt_6000_I" + pumpNum) as TextBox;
                    UpdateValue_N2(item, value);
                });
            }
            else
            {
                this.Dispatcher.Invoke(() =>
                {
                    var item_I = this.grid_IT.FindName("txt_I" + pumpNum) as TextBox;
                    UpdateValue_N2(item_I, value);
                });
            }
        }

        /// <summary>
        /// TLD_Avg
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="value"></param>
        private void FiberLaser_CallBack_TLD_Mod(DradaVan.ModuleEnum mod, double value)
        {
            // The averages bypass the selectedMod filter and are shown for every module at once.
            // The number comes from the enum name, e.g. Module_7 gives "7" and then "txt_T7_Avg".
            // For a name without the "Module_" prefix, such as Combiner, the whole name is kept
            // and becomes part of the looked-up name.
            string strNum = mod.ToString().Replace("Module_", "");
            this.Dispatcher.Invoke(() =>
            {
                var item = this.grid_IT_Avg.FindName("txt_T" + strNum + "_Avg") as TextBox;
                UpdateValue_N2(item, value);
            });
        }

        /// <summary>
        /// ILD_Avg
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="value"></param>
        private void FiberLaser_CallBack_ILD_Mod(DradaVan.ModuleEnum mod, double value)
        {
            // Uses the same naming scheme as the temperature average, e.g. Module_12 gives
            // "txt_I12_Avg", and is likewise not filtered by selection.
            string strNum = mod.ToString().Replace("Module_", "");
            this.Dispatcher.Invoke(() =>
            {
                var item = this.grid_IT_Avg.FindName("txt_I" + strNum + "_Avg") as TextBox;
                UpdateValue_N2(item, value);
            });
        }

        /// <summary>
        /// 泵激状态
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="value"></param>
        private void FiberLaser_CallBack_Pump_Select(DradaVan.ModuleEnum mod, long value)
        {
            if (mod != FiberLaser.selectedMod) { return; }
            if (mod == DradaVan.ModuleEnum.Combiner) { return; }

            this.Dispatcher.Invoke(() =>
            {
                // num is the number of pump bits to decode. It is 6 when the G4 flag is true and
                // 12 when it is false, raised to 24 for FPGA_P24 models. If the flag matches
                // neither comparison, num stays 0 and no switch is updated.
                var num = 0;
                if (FiberLaser.dic_G4_Flag[mod] == true)
                {
                    num = 6;
                }
                else if (FiberLaser.dic_G4_Flag[mod] == false)
                {
                    num = 12;
                    if (FiberLaser.IsFPGA_P24(mod))
                    {
                        num = 24;
                    }
                }

                // Bit i of value, counted from the least significant bit, belongs to pump i+1. For
                // example, value 0b101 turns pumps 1 and 3 on and pump 2 off. The 24-pump branch
                // has only current boxes to recolor, while the 6/12-pump branch recolors both
                // current and temperature boxes.
                if (num == 24)
                {
                    for (var i = 0; i < num; i++)
                    {
                        var switch_Pump = this.grid_6000_IT.FindName("switch_6000_Pump" + (i + 1)) as MySwitchButton;
                        var v = (value >> i) & 0x01;
                        var isCheck = Convert.ToBoolean(v);

                        //是否二次选中
                        if (switch_Pump.IsChecked != isCheck)
                        {
                            // A state that differs from the switch clears the flag and is applied.
                            // The first repeat of an unchanged state sets second_PumpSwitch[i] and
                            // still reapplies the styling. Every further repeat skips that pump
                            // until the state changes again, so readings of on, on, on give write,
                            // write, skip.
                            second_PumpSwitch[i] = false;
                        }
                        else
                        {
                            if (!second_PumpSwitch[i])
                            {
                                second_PumpSwitch[i] = true;
                            }
                            else
                            {
                                // continue leaves this pump's switch, border and text color
                                // exactly as they were.
                                continue;
                            }
                        }

                        // The border is reset to brush_Border in both states, so only the
                        // foreground tells on (brush_Green) from off (brush_DisEnable).
                        switch_Pump.IsChecked = isCheck;
                        var txt_I = this.grid_6000_IT.FindName("txt_6000_I" + (i + 1)) as TextBox;
                        txt_I.BorderBrush = brush_Border;
                        if (isCheck)
                        {
                            txt_I.Foreground = brush_Green;
                        }
                        else
                        {
                            txt_I.Foreground = brush_DisEnable;
                        }
                    }
                }
                else
                {
                    for (var i = 0; i < num; i++)
                    {
                        var switch_Pump = this.grid_IT.FindName("switch_Pump" + (i + 1)) as MySwitchButton;
                        var v = (value >> i) & 0x01;
                        var isCheck = Convert.ToBoolean(v);

                        //是否二次选中
                        if (switch_Pump.IsChecked != isCheck)
                        {
                            // Uses the same two-step repeat tracking as the 24-pump branch and the
                            // same second_PumpSwitch slots, indexed by pump position.
                            second_PumpSwitch[i] = false;
                        }
                        else
                        {
                            if (!second_PumpSwitch[i])
                            {
                                second_PumpSwitch[i] = true;
                            }
                            else
                            {
                                continue;
                            }
                        }

                        switch_Pump.IsChecked = isCheck;
                        var txt_I = this.grid_IT.FindName("txt_I" + (i + 1)) as TextBox;
                        var txt_T = this.grid_IT.FindName("txt_T" + (i + 1)) as TextBox;
                        // Here the current and temperature boxes of a pump always share border and
                        // color, switching together between green and grey.
                        txt_I.BorderBrush = brush_Border;
                        txt_T.BorderBrush = brush_Border;
                        if (isCheck)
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
            });
        }
        /// <summary>
        /// 模块开关
        /// </summary>
        /// <param name="sendMod"></param>
        /// <param name="value"></param>
        private void FiberLaser_CallBack_ModSwitches(DradaVan.ModuleEnum sendMod, long value)
        {
            // Module switches are accepted only from Combiner readings and are applied whichever
            // module is selected. Bits 0 to 11 map to modules 1 to 12, e.g. value 0x803 turns
            // modules 1, 2 and 12 on and the rest off.
            if (sendMod != DradaVan.ModuleEnum.Combiner) { return; }

            this.Dispatcher.Invoke(() =>
            {
                for (var i = 0; i < 12; i++)
                {
                    var switch_Mod = this.grid_IT_Avg.FindName("switch_Mod" + (i + 1)) as MySwitchButton;
                    var v = (value >> i) & 0x01;
                    var isCheck = Convert.ToBoolean(v);

                    //是否二次选中
                    if (switch_Mod.IsChecked != isCheck)
                    {
                        // Uses the same change, first repeat, then skip tracking as the pump
                        // switches, but with its own second_ModSwitch flags so the two bitmasks
                        // never share state.
                        second_ModSwitch[i] = false;
                    }
                    else
                    {
                        if (!second_ModSwitch[i])
                        {
                            second_ModSwitch[i] = true;
                        }
                        else
                        {
                            continue;
                        }
                    }


                    switch_Mod.IsChecked = isCheck;
                    var txt_I = this.grid_IT_Avg.FindName("txt_I" + (i + 1) + "_Avg") as TextBox;
                    var txt_T = this.grid_IT_Avg.FindName("txt_T" + (i + 1) + "_Avg") as TextBox;
                    if (isCheck)
                    {
                        // The module name is built as "Module_" + (i+1), e.g. i = 3 gives
                        // Module_4, and its alarm flags are then read. The enum needs such a
                        // member for all twelve positions, since Enum.Parse throws on an unknown
                        // name.
                        DradaVan.ModuleEnum itemMod = (DradaVan.ModuleEnum)Enum.Parse(typeof(DradaVan.ModuleEnum), "Module_" + (i + 1));
                        txt_I.BorderBrush = brush_Border;
                        txt_T.BorderBrush = brush_Border;
                        // An enabled module shows each average in brush_OrangeRed when its alarm
                        // flag is true and in brush_Green otherwise. Current and temperature are
                        // checked separately, so one can be red while the other is green.
                        if (FiberLaser.alarmTimes[itemMod].Pump_I == true)
                        {
                            txt_I.Foreground = brush_OrangeRed;
                        }
                        else
                        {
                            txt_I.Foreground = brush_Green;
                        }
                        if (FiberLaser.alarmTimes[itemMod].Pump_T == true)
                        {
                            txt_T.Foreground = brush_OrangeRed;
                        }
                        else
                        {
                            txt_T.Foreground = brush_Green;
                        }
                    }
                    else
                    {
                        // A disabled module greys both foreground and border. Disabled pumps
                        // differ, because they keep brush_Border.
                        txt_I.Foreground = brush_DisEnable;
                        txt_T.Foreground = brush_DisEnable;
                        txt_I.BorderBrush = brush_DisEnable;
                        txt_T.BorderBrush = brush_DisEnable;
                    }
                }
            });
        }

        /// <summary>
        /// 反射光
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="obj"></param>
        private void FiberLaser_CallBack_Bwd_PD(DradaVan.ModuleEnum mod, double obj)
        {
            if (mod != FiberLaser.selectedMod) { return; }
            // Backward light goes to the combiner box or to the single-module box, depending on
            // which module is selected.
            if (mod == DradaVan.ModuleEnum.Combiner)
            {
                UpdateValue_N2(txt_Back, obj);
            }
            else
            {
                UpdateValue_N2(txt_Back_Single, obj);
            }
        }

        /// <summary>
        /// 正向光
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="obj"></param>
        private void FiberLaser_CallBack_Fwd_PD(DradaVan.ModuleEnum mod, double obj)
        {
            if (mod != FiberLaser.selectedMod) { return; }
            // Forward light has only a single-module box, so Combiner readings are ignored.
            if (mod == DradaVan.ModuleEnum.Combiner) { return; }

            UpdateValue_N2(txt_Forward_Single, obj);
        }

        /// <summary>
        /// 水流量
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="obj"></param>
        private void FiberLaser_CallBack_Water_Flow(DradaVan.ModuleEnum mod, double obj)
        {
            if (mod != FiberLaser.selectedMod) { return; }
            if (mod == DradaVan.ModuleEnum.Combiner)
            {
                UpdateValue_N2(txt_WaterFlow, obj);
            }
            else
            {
                UpdateValue_N2(txt_WaterFlow_Single, obj);
            }
        }

        /// <summary>
        /// 红光电流
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="obj"></param>
        private void FiberLaser_CallBack_Red_Current(DradaVan.ModuleEnum mod, double obj)
        {
            if (mod != FiberLaser.selectedMod) { return; }
            // Red-light current goes through UpdateValue rather than UpdateValue_N2, unlike the
            // other analog readings in this class.
            if (mod == DradaVan.ModuleEnum.Combiner)
            {
                UpdateValue(txt_Red, obj);
            }
            else
            {
                UpdateValue(txt_Red_Single, obj);
            }
        }

        /// <summary>
        /// 泵浦合束湿度
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="obj"></param>
        private void FiberLaser_CallBack_OMH(DradaVan.ModuleEnum mod, double obj)
        {
            if (mod != FiberLaser.selectedMod) { return; }
            // Combiner and single modules each have their own bar and label pair, and the helper
            // is given both so one reading fills both controls.
            if (mod == DradaVan.ModuleEnum.Combiner)
            {
                Update_Humidity(bar_CombinerH, obj, lb_CombinerH);
            }
            else
            {
                Update_Humidity(bar_OMH_Single, obj, lb_OMH_Single);
            }
        }

        /// <summary>
        /// 泵浦合束温度
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="obj"></param>
        private void FiberLaser_CallBack_OMT(DradaVan.ModuleEnum mod, double obj)
        {
            if (mod != FiberLaser.selectedMod) { return; }
            if (mod == DradaVan.ModuleEnum.Combiner)
            {
                Update_Temperature(bar_CombinerT, obj, lb_CombinerT);
            }
            else
            {
                Update_Temperature(bar_OMT_Single, obj, lb_OMT_Single);
            }
        }

        /// <summary>
        /// 主板湿度
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="value"></param>
        private void FiberLaser_CallBack_MainBoard_Humi(DradaVan.ModuleEnum mod, double value)
        {
            if (mod != FiberLaser.selectedMod) { return; }
            // Main-board humidity and temperature have only combiner controls, so readings from a
            // selected single module pass the guard but are not shown.
            if (mod == DradaVan.ModuleEnum.Combiner)
            {
                Update_Humidity(bar_MBH, value, lb_MBH);
            }
        }
        /// <summary>
        /// 主板温度
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="value"></param>
        private void FiberLaser_CallBack_MainBoard_Temp(DradaVan.ModuleEnum mod, double value)
        {
            if (mod != FiberLaser.selectedMod) { return; }
            if (mod == DradaVan.ModuleEnum.Combiner)
            {
                Update_Temperature(bar_MBT, value, lb_MBT);
            }
        }

        /// <summary>
        /// 冷凝温度
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="isNormal"></param>
        /// <param name="value"></param>
        private void FiberLaser_CallBack_OWBT(DradaVan.ModuleEnum mod, bool? isNormal, double? value)
        {
            if (mod != FiberLaser.selectedMod) { return; }
            // Status readings pass isNormal and value, both nullable, together with a bar and a
            // label. How a missing value or an abnormal state is drawn is decided by Update_WBT.
            if (mod == DradaVan.ModuleEnum.Combiner)
            {
                Update_WBT(bar_CombinerWBT, isNormal, value, lb_CombinerWBT);
            }
            else
            {
                Update_WBT(bar_OWBT_Single, isNormal, value, lb_OWBT_Single);
            }
        }

        /// <summary>
        /// 泵浦光露点
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="isNormal"></param>
        /// <param name="value"></param>
        private void FiberLaser_CallBack_EWBT(DradaVan.ModuleEnum mod, bool? isNormal, double? value)
        {
            if (mod != FiberLaser.selectedMod) { return; }
            if (mod == DradaVan.ModuleEnum.Combiner) { return; }
            Update_WBT(bar_EWBT_Single, isNormal, value, lb_EWBT_Single);
        }

        /// <summary>
        /// QBH温度
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="isNormal"></param>
        /// <param name="value"></param>
        private void FiberLaser_CallBack_QBH_Temp(DradaVan.ModuleEnum mod, bool? isNormal, double? value)
        {
            if (mod != FiberLaser.selectedMod) { return; }

            // Two separate ifs rather than if/else: SingleSystem and Combiner each have their own
            // QBH controls. A numbered module matches neither, so its QBH reading is not shown.
            if (mod == DradaVan.ModuleEnum.SingleSystem)
            {
                Update_WBT(bar_QBHT_Single, isNormal, value, lb_QBHT_Single);
            }
            if (mod == DradaVan.ModuleEnum.Combiner)
            {
                Update_WBT(bar_QBHT, isNormal, value, lb_QBHT);
            }
        }

        /// <summary>
        /// 合束器温度1
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="isNormal"></param>
        /// <param name="value"></param>
        private void FiberLaser_CallBack_CombinerTemp1(DradaVan.ModuleEnum mod, bool? isNormal, double? value)
        {
            if (mod != FiberLaser.selectedMod) { return; }
            // Combiner temperatures 1 and 2 are shown only when Combiner is both the sender and
            // the selection.
            if (mod != DradaVan.ModuleEnum.Combiner) { return; }
            Update_WBT(bar_CombinerTemp1, isNormal, value, lb_CombinerTemp1);
        }

        /// <summary>
        /// 合束器温度2
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="isNormal"></param>
        /// <param name="value"></param>
        private void FiberLaser_CallBack_CombinerTemp2(DradaVan.ModuleEnum mod, bool? isNormal, double? value)
        {
            if (mod != FiberLaser.selectedMod) { return; }
            if (mod != DradaVan.ModuleEnum.Combiner) { return; }
            Update_WBT(bar_CombinerTemp2, isNormal, value, lb_CombinerTemp2);
        }

        /// <summary>
        /// 驱动板电压4
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="value"></param>
        private void FiberLaser_CallBack_Drive4_43V(DradaVan.ModuleEnum mod, double value)
        {
            if (mod != FiberLaser.selectedMod) { return; }
            // Each drive-board voltage, 1 to 4, has one fixed box, txt_V1 to txt_V4, shared by all
            // non-combiner modules. Combiner readings are skipped.
            if (mod == DradaVan.ModuleEnum.Combiner) { return; }

            UpdateValue_N2(txt_V4, value);
        }

        /// <summary>
        /// 驱动板电压3
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="value"></param>
        private void FiberLaser_CallBack_Drive3_43V(DradaVan.ModuleEnum mod, double value)
        {
            if (mod != FiberLaser.selectedMod) { return; }
            if (mod == DradaVan.ModuleEnum.Combiner) { return; }

            UpdateValue_N2(txt_V3, value);
        }

        /// <summary>
        /// 驱动板电压2
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="value"></param>
        private void FiberLaser_CallBack_Drive2_43V(DradaVan.ModuleEnum mod, double value)
        {
            if (mod != FiberLaser.selectedMod) { return; }
            if (mod == DradaVan.ModuleEnum.Combiner) { return; }

            UpdateValue_N2(txt_V2, value);
        }

        /// <summary>
        /// 驱动板电压1
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="value"></param>
        private void FiberLaser_CallBack_Drive1_43V(DradaVan.ModuleEnum mod, double value)
        {
            if (mod != FiberLaser.selectedMod) { return; }
            if (mod == DradaVan.ModuleEnum.Combiner) { return; }

            UpdateValue_N2(txt_V1, value);
        }

        /// <summary>
        /// 种子露点出水口
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="isNormal"></param>
        /// <param name="value"></param>
        private void FiberLaser_CallBack_SeedWBT_Outlet(DradaVan.ModuleEnum mod, bool? isNormal, double? value)
        {
            if (mod != FiberLaser.selectedMod) { return; }
            // Seed inlet and outlet readings, like the combining inlet and outlet readings below,
            // appear only for non-combiner selections, each in its own bar and label.
            if (mod == DradaVan.ModuleEnum.Combiner) { return; }
            Update_WBT(bar_SeedWBT_Outlet, isNormal, value, lb_SeedWBT_Outlet);
        }

        /// <summary>
        /// 种子露点进水口
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="isNormal"></param>
        /// <param name="value"></param>
        private void FiberLaser_CallBack_SeedWBT_Inlet(DradaVan.ModuleEnum mod, bool? isNormal, double? value)
        {
            if (mod != FiberLaser.selectedMod) { return; }
            if (mod == DradaVan.ModuleEnum.Combiner) { return; }
            Update_WBT(bar_SeedWBT_Inlet, isNormal, value, lb_SeedWBT_Inlet);
        }

        /// <summary>
        /// 合束露点出水口
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="isNormal"></param>
        /// <param name="value"></param>
        private void FiberLaser_CallBack_WBT_Outlet(DradaVan.ModuleEnum mod, bool? isNormal, double? value)
        {
            if (mod != FiberLaser.selectedMod) { return; }
            if (mod == DradaVan.ModuleEnum.Combiner) { return; }
            Update_WBT(bar_WBT_Outlet, isNormal, value, lb_WBT_Outlet);
        }

        /// <summary>
        /// 合束露点进水口
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="isNormal"></param>
        /// <param name="value"></param>
        private void FiberLaser_CallBack_WBT_Inlet(DradaVan.ModuleEnum mod, bool? isNormal, double? value)
        {
            if (mod != FiberLaser.selectedMod) { return; }
            if (mod == DradaVan.ModuleEnum.Combiner) { return; }
            Update_WBT(bar_WBT_Inlet, isNormal, value, lb_WBT_Inlet);
        }

        /// <summary>
        /// 耦合器温度
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="isNormal"></param>
        /// <param name="value"></param>
        private void FiberLaser_CallBack_Coupler_Temp(DradaVan.ModuleEnum mod, bool? isNormal, double? value)
        {
            if (mod != FiberLaser.selectedMod) { return; }
            if (mod == DradaVan.ModuleEnum.Combiner) { return; }
            // The coupler temperature of a single module is drawn in the bar_CombinerT_Single and
            // lb_CombinerT_Single controls.
            Update_WBT(bar_CombinerT_Single, isNormal, value, lb_CombinerT_Single);
        }

        /// <summary>
        /// PD
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="pumpNum"></param>
        /// <param name="value"></param>
        private void FiberLaser_CallBack_PD(DradaVan.ModuleEnum mod, int pumpNum, double value)
        {
            if (mod != FiberLaser.selectedMod) { return; }
            if (mod == DradaVan.ModuleEnum.Combiner) { return; }

            this.Dispatcher.Invoke(() =>
            {
                // PD boxes are named "txt_PD" + pumpNum + "_Single", e.g. pump 2 gives
                // "txt_PD2_Single". Unlike TLD and ILD, a pump number with no matching box is
                // skipped by the null check.
                var item = this.grid_PD_Single.FindName("txt_PD" + pumpNum + "_Single") as TextBox;
                if (item != null)
                {
                    UpdateValue_N2(item, value);
                }
            });
        }
        /// <summary>
        /// 驱动板湿度
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="value"></param>
        private void FiberLaser_CallBack_3000C_BoxH(DradaVan.ModuleEnum mod, double value)
        {
            if (mod != FiberLaser.selectedMod) { return; }
            // The drive-board humidity and temperature controls are shared by every non-combiner
            // module and are filled only for the selected one.
            if (mod == DradaVan.ModuleEnum.Combiner) { return; }
            Update_Humidity(bar_BoxH, value, lb_BoxH);
        }
        /// <summary>
        /// 驱动板温度
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="value"></param>
        private void FiberLaser_CallBack_3000C_BoxT(DradaVan.ModuleEnum mod, double value)
        {
            if (mod != FiberLaser.selectedMod) { return; }
            if (mod == DradaVan.ModuleEnum.Combiner) { return; }
            Update_Temperature(bar_BoxT, value, lb_BoxT);
        }

        /// <summary>
        /// 尾耦温度1
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="isNormal"></param>
        /// <param name="value"></param>
        private void FiberLaser_CallBack_CPST1(DradaVan.ModuleEnum mod, bool? isNormal, double? value)
        {
            if (mod != FiberLaser.selectedMod) { return; }
            if (mod == DradaVan.ModuleEnum.Combiner) { return; }
            Update_WBT(bar_CPST1, isNormal, value, lb_CPST1);
        }

        /// <summary>
        /// Applies the same selection and Combiner guards as CPST1 and writes to bar_CPST2 and
        /// lb_CPST2.
        /// </summary>
        private void FiberLaser_CallBack_CPST2(DradaVan.ModuleEnum mod, bool? isNormal, double? value)
        {
            if (mod != FiberLaser.selectedMod) { return; }
            if (mod == DradaVan.ModuleEnum.Combiner) { return; }
            Update_WBT(bar_CPST2, isNormal, value, lb_CPST2);
        }

        /// <summary>
        /// WBT_First and WBT_Second follow the same single-module-only pattern, each writing to its
        /// own bar and label.
        /// </summary>
        private void FiberLaser_CallBack_WBT_First(DradaVan.ModuleEnum mod, bool? isNormal, double? value)
        {
            if (mod != FiberLaser.selectedMod) { return; }
            if (mod == DradaVan.ModuleEnum.Combiner) { return; }
            Update_WBT(bar_WBT_First, isNormal, value, lb_WBT_First);
        }

        private void FiberLaser_CallBack_WBT_Second(DradaVan.ModuleEnum mod, bool? isNormal, double? value)
        {
            if (mod != FiberLaser.selectedMod) { return; }
            if (mod == DradaVan.ModuleEnum.Combiner) { return; }
            Update_WBT(bar_WBT_Second, isNormal, value, lb_WBT_Second);
        }
    }
}
