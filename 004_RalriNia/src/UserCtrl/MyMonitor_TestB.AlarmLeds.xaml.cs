/*
 * Maps laser alarm flags onto the colour and caption of the monitor's LED indicators. Each
 * Refresh_Alarm_* method branches on FiberLaser.selectedMod. With one module selected, it reads
 * that module's entry in FiberLaser.alarmTimes and drives a *_Single LED. With ALL selected, it
 * reads FiberLaser.mainBoard_AlarmTimes or scans every module entry, or both, and drives the
 * combined LED, naming the first alarmed module in the caption. State is worked out on the calling
 * thread and then applied through Dispatcher.Invoke, which runs the update on the UI thread and
 * waits for it. Green means clear, red means alarm and orange means warning, and captions switch
 * language on MainWindow.isEnglish.
 */
using DradaVan;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace RalriNia.UserCtrl
{
    /// <summary>
    /// MyMonitor.xaml 的交互逻辑
    /// </summary>
    public partial class MyMonitor_TestB : UserControl
    {
        #region 报警状态显示

        /// <summary>
        /// Reports the electrical water-cooling plate over-temperature flag EWBT_Over. In
        /// single-module mode only the colour changes; in ALL mode the caption also names the first
        /// module whose flag is set.
        /// </summary>
        private void Refresh_Alarm_EWBT()
        {
            // selectedMod is read through .Value inside this branch, so it expects a concrete
            // module; the ALL case is handled by the else branch.
            if (FiberLaser.selectedMod != DradaVan.ModuleEnum.ALL)
            {
                Boolean isAlarm = false;
                if (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].EWBT_Over == true)
                {
                    isAlarm = true;
                }
                // Dispatcher.Invoke runs the lambda synchronously on the UI thread. isAlarm is
                // captured by the closure, so its value is fixed before the call.
                this.Dispatcher.Invoke(() =>
                {
                    if (isAlarm)
                    {
                        myLED_EWBT_Single.Red();
                    }
                    else
                    {
                        myLED_EWBT_Single.Green();
                    }
                });
            }
            else
            {
                // str is the caption shown when nothing is alarmed. strCN is the same text without
                // its closing parenthesis, used as a prefix so that a module number can be placed
                // before the ")".
                String str = "电水冷板温度(模块)";
                String strCN = "电水冷板温度(模块";
                if (MainWindow.isEnglish)
                {
                    str = "E-Cooling Temp (Mod) ";
                    strCN = "E-Cooling Temp (Mod";
                }
                Boolean isAlarm = false;
                // Only the first alarmed entry in enumeration order is reported, because the break
                // stops the scan. If two modules are alarmed, only one of them appears in the
                // caption.
                foreach (var item in FiberLaser.alarmTimes)
                {
                    // ALL and NONE are not individual modules, so the aggregate scan skips them.
                    if (item.Key == DradaVan.ModuleEnum.ALL || item.Key == DradaVan.ModuleEnum.NONE)
                    {
                        continue;
                    }
                    if (item.Value.EWBT_Over == true)
                    {
                        DradaVan.ModuleEnum md = item.Key;
                        // Strips "Module_" from the enum name, so a member named Module_3 gives
                        // "3" and the English caption becomes "E-Cooling Temp (Mod3)".
                        String id = md.ToString().Replace("Module_", "");
                        str = strCN + id + ")";
                        isAlarm = true;
                        break;
                    }
                }

                this.Dispatcher.Invoke(() =>
                {
                    // Text is set on every refresh, which restores the plain caption once all
                    // flags clear.
                    myLED_EWBT.Text = str;
                    if (isAlarm)
                    {
                        myLED_EWBT.Red();
                    }
                    else
                    {
                        myLED_EWBT.Green();
                    }
                });
            }
        }

        /// <summary>
        /// Drives the QBH temperature LED and its caption. Single-module mode has two states (red,
        /// green), while ALL mode reads main-board flags and has three (green, red, orange).
        /// </summary>
        private void Refresh_Alarm_QBH()
        {
            String strQBH = "QBH温度";
            if (MainWindow.isEnglish)
                strQBH = "QBH Temp";

            String strQBHMiss = "QBH安装";
            if (MainWindow.isEnglish)
                strQBHMiss = "QBH Installed";
            String strCls = "QBH持续45℃高温";
            if (MainWindow.isEnglish)
                strCls = "QBH Continued 45℃";

            // The warning caption shows a value 10 below the ALL entry's QBHT_Thr. For example, a
            // threshold of 65 yields "QBH55℃预警" or "QBH 55℃ Warning". When QBHT_Thr is null, the
            // number is left empty.
            String strQBHWarn = "";
            if (FiberLaser.dic_Module[DradaVan.ModuleEnum.ALL].QBHT_Thr != null)
            {
                strQBHWarn = (FiberLaser.dic_Module[DradaVan.ModuleEnum.ALL].QBHT_Thr.Value - 10).ToString();
            }
            String strQBHWarn_1 = "QBH" + strQBHWarn + "℃预警";
            if (MainWindow.isEnglish)
                strQBHWarn_1 = "QBH " + strQBHWarn + "℃ Warning";

            if (FiberLaser.selectedMod != DradaVan.ModuleEnum.ALL)
            {
                String str = strQBH;
                Boolean isAlarm = false;
                // A missing QBH takes precedence over over-temperature. The caption switches to
                // the installation text and the temperature flag is not consulted.
                if (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].QBH_Miss == true)
                {
                    str = strQBHMiss;
                    isAlarm = true;
                }
                else
                {
                    if (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].QBH_Temp_Over == true)
                    {
                        isAlarm = true;
                    }
                }

                this.Dispatcher.Invoke(() =>
                {
                    myLED_QBHT_Single.Text = str;
                    if (isAlarm)
                    {
                        myLED_QBHT_Single.Red();
                    }
                    else
                    {
                        myLED_QBHT_Single.Green();
                    }
                });
            }
            else
            {
                String str = strQBH;
                // Tri-state result: null means no flag is set (green), true means alarm (red),
                // false means warning only (orange).
                Boolean? isAlarm = null;

                // Flags are checked in priority order: missing QBH, over-temperature, sustained
                // high temperature, then the warning flag. Only the highest-priority condition
                // that is set decides the caption and colour.
                if (FiberLaser.mainBoard_AlarmTimes.QBH_Miss == true)
                {
                    str = strQBHMiss;
                    isAlarm = true;
                }
                else if (FiberLaser.mainBoard_AlarmTimes.QBH_Temp == true)
                {
                    str = strQBH;
                    isAlarm = true;
                }
                else if (FiberLaser.mainBoard_AlarmTimes.QBH_Continuous_High_Temp == true)
                {
                    str = strCls;
                    isAlarm = true;
                }
                else if (FiberLaser.mainBoard_AlarmTimes.QBHT65warn == true)
                {
                    // The warning case sets false rather than true, which is what selects orange
                    // below.
                    str = strQBHWarn_1;
                    isAlarm = false;
                }

                this.Dispatcher.Invoke(() =>
                {
                    myLED_QBHT.Text = str;
                    // null is tested first; for a null Boolean? both "== true" and "== false" are
                    // false, so without this test the no-flag case would fall into the orange
                    // branch.
                    if (isAlarm == null)
                    {
                        myLED_QBHT.Green();
                    }
                    else if (isAlarm == true)
                    {
                        myLED_QBHT.Red();
                    }
                    else
                    {
                        myLED_QBHT.Orange();
                    }
                });
            }
        }

        /// <summary>
        /// Reduced-current flag, shown as orange rather than red in both modes.
        /// </summary>
        private void Refresh_Alarm_RedCurr()
        {
            if (FiberLaser.selectedMod != DradaVan.ModuleEnum.ALL)
            {
                Boolean isAlarm = false;
                if (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].RedCurr == true)
                {
                    isAlarm = true;
                }
                this.Dispatcher.Invoke(() =>
                {
                    if (isAlarm)
                    {
                        myLED_RedCurr_Single.Orange();
                    }
                    else
                    {
                        myLED_RedCurr_Single.Green();
                    }
                });
            }
            else
            {
                Boolean isAlarm = false;
                // In ALL mode only the main-board flag is consulted; module entries are not
                // scanned for this indicator.
                if (FiberLaser.mainBoard_AlarmTimes.RedCurr == true)
                {
                    isAlarm = true;
                }
                this.Dispatcher.Invoke(() =>
                {
                    if (isAlarm)
                    {
                        myLED_RedCurr.Orange();
                    }
                    else
                    {
                        myLED_RedCurr.Green();
                    }
                });
            }
        }

        /// <summary>
        /// Water-flow alarm. In ALL mode the main-board flag wins: if it is set, the generic
        /// caption is shown without a module number and the module scan is skipped.
        /// </summary>
        private void Refresh_Alarm_WaterFlow()
        {
            if (FiberLaser.selectedMod != DradaVan.ModuleEnum.ALL)
            {
                Boolean isAlarm = false;
                if (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].WaterFlow == true)
                {
                    isAlarm = true;
                }
                this.Dispatcher.Invoke(() =>
                {
                    if (isAlarm)
                    {
                        myLED_WaterFlow_Single.Red();
                    }
                    else
                    {
                        myLED_WaterFlow_Single.Green();
                    }
                });
            }
            else
            {
                String str = "水流量";
                String strCN = "水流量(模块";

                if (MainWindow.isEnglish)
                {
                    str = "Water Flow ";
                    strCN = "Water Flow (Mod";
                }

                Boolean isAlarm = false;
                if (FiberLaser.mainBoard_AlarmTimes.WaterFlow == true)
                {
                    isAlarm = true;
                }
                else
                {
                    // Otherwise scans modules as the EWBT method does, naming the first one with
                    // WaterFlow set, for example "Water Flow (Mod3)".
                    foreach (var item in FiberLaser.alarmTimes)
                    {
                        if (item.Key == DradaVan.ModuleEnum.ALL || item.Key == DradaVan.ModuleEnum.NONE)
                        {
                            continue;
                        }
                        if (item.Value.WaterFlow == true)
                        {
                            DradaVan.ModuleEnum md = item.Key;
                            String id = md.ToString().Replace("Module_", "");
                            str = strCN + id + ")";
                            isAlarm = true;
                            break;
                        }
                    }
                }

                this.Dispatcher.Invoke(() =>
                {
                    myLED_WaterFlow.Text = str;
                    if (isAlarm)
                    {
                        myLED_WaterFlow.Red();
                    }
                    else
                    {
                        myLED_WaterFlow.Green();
                    }
                });
            }
        }

        /// <summary>
        /// Return-light LED. Single-module mode uses ReturnLight only; ALL mode chooses among three
        /// main-board flags in priority order.
        /// </summary>
        private void Refresh_Alarm_ReturnLight()
        {
            if (FiberLaser.selectedMod != DradaVan.ModuleEnum.ALL)
            {
                Boolean isAlarm = false;
                if (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].ReturnLight == true)
                {
                    isAlarm = true;
                }
                this.Dispatcher.Invoke(() =>
                {
                    if (isAlarm)
                    {
                        myLED_Back_Single.Red();
                    }
                    else
                    {
                        myLED_Back_Single.Green();
                    }
                });
            }
            else
            {
                // Default caption for the no-flag case; the ReturnLight branch below sets the same
                // text again.
                String str = "回光PD电压";
                if (MainWindow.isEnglish)
                    str = "Reflected Volt";
                Boolean? isAlarm = null;
                // The combiner ultra-strong return-light alarm outranks the ordinary return-light
                // alarm, which outranks the combiner warning. The warning on its own gives orange
                // with its own caption.
                if (FiberLaser.mainBoard_AlarmTimes.CombinerUltraStrongReturnLightAlarm == true)
                {
                    str = "合束器超强回光报警";
                    if (MainWindow.isEnglish)
                        str = "BCSIRA";
                    isAlarm = true;
                }
                else if (FiberLaser.mainBoard_AlarmTimes.ReturnLight == true)
                {
                    str = "回光PD电压";
                    if (MainWindow.isEnglish)
                        str = "Reflected Volt";
                    isAlarm = true;
                }
                else if (FiberLaser.mainBoard_AlarmTimes.CombinerReturnLightWarning == true)
                {
                    str = "合束器回光过强预警";
                    if (MainWindow.isEnglish)
                        str = "BCEW";
                    isAlarm = false;
                }

                this.Dispatcher.Invoke(() =>
                {
                    myLED_Back.Text = str;
                    if (isAlarm == null)
                    {
                        myLED_Back.Green();
                    }
                    else if (isAlarm == true)
                    {
                        myLED_Back.Red();
                    }
                    else
                    {
                        myLED_Back.Orange();
                    }
                });
            }
        }

        /// <summary>
        /// Forward-light LED. In ALL mode each module is judged by a different source: FPGA modules
        /// by their PD_3000B array, others by the ForwardLight flag.
        /// </summary>
        private void Refresh_Alarm_ForwardLight()
        {
            if (FiberLaser.selectedMod != DradaVan.ModuleEnum.ALL)
            {
                Boolean isAlarm = false;
                if (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].ForwardLight == true)
                {
                    isAlarm = true;
                }
                this.Dispatcher.Invoke(() =>
                {
                    if (isAlarm)
                    {
                        myLED_Forward_Single.Red();
                    }
                    else
                    {
                        myLED_Forward_Single.Green();
                    }
                });
            }
            else
            {
                String str = "前向光PD电压(模块)";
                if (MainWindow.isEnglish)
                    str = "Forward Volt(mod)";
                String strCN = "前向光PD电压(模块";
                if (MainWindow.isEnglish)
                    strCN = "Forward Volt(mod";

                Boolean isAlarm = false;
                foreach (var item in FiberLaser.alarmTimes)
                {
                    if (item.Key == DradaVan.ModuleEnum.ALL || item.Key == DradaVan.ModuleEnum.NONE)
                    {
                        continue;
                    }
                    // For an FPGA module, any true entry in PD_3000B counts as a forward-light
                    // alarm; a null array is treated as no alarm.
                    if (FiberLaser.IsFPGA(item.Key))
                    {
                        if (item.Value.PD_3000B != null)
                        {
                            for (int i = 0; i < item.Value.PD_3000B.Length; i++)
                            {
                                if (item.Value.PD_3000B[i] == true)
                                {
                                    DradaVan.ModuleEnum md = item.Key;
                                    String id = md.ToString().Replace("Module_", "");
                                    str = strCN + id + ")";
                                    isAlarm = true;
                                    // This break only leaves the inner for loop, so isAlarm is
                                    // checked right after it to leave the foreach as well.
                                    break;
                                }
                            }
                            if (isAlarm)
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        if (item.Value.ForwardLight == true)
                        {
                            DradaVan.ModuleEnum md = item.Key;
                            String id = md.ToString().Replace("Module_", "");
                            str = strCN + id + ")";
                            isAlarm = true;
                            break;
                        }
                    }
                }
                this.Dispatcher.Invoke(() =>
                {
                    myLED_Forward_Mod.Text = str;
                    if (isAlarm)
                    {
                        myLED_Forward_Mod.Red();
                    }
                    else
                    {
                        myLED_Forward_Mod.Green();
                    }
                });
            }
        }
        //信号光输出温度
        private void Refresh_Alarm_CouplerT()
        {
            // Acts only when one module is selected. Under ALL this method does nothing, so the
            // LED keeps whatever colour it last had; the same holds for the four water-temperature
            // methods below.
            if (FiberLaser.selectedMod != DradaVan.ModuleEnum.ALL)
            {
                Boolean isAlarm = false;
                // CouplerT_3000A true turns the signal-output temperature LED red, otherwise
                // green.
                if (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].CouplerT_3000A == true)
                {
                    isAlarm = true;
                }
                this.Dispatcher.Invoke(() =>
                {
                    if (isAlarm)
                    {
                        myLED_CombinerT_Single.Red();
                    }
                    else
                    {
                        myLED_CombinerT_Single.Green();
                    }
                });
            }
        }
        //QBH回水温度
        private void Refresh_Alarm_WBT_Inlet()
        {
            if (FiberLaser.selectedMod != DradaVan.ModuleEnum.ALL)
            {
                Boolean isAlarm = false;
                // WBT_Inlet_3000A drives the QBH return-water LED with the same red/green rule.
                if (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].WBT_Inlet_3000A == true)
                {
                    isAlarm = true;
                }
                this.Dispatcher.Invoke(() =>
                {
                    if (isAlarm)
                    {
                        myLED_WBT_Inlet.Red();
                    }
                    else
                    {
                        myLED_WBT_Inlet.Green();
                    }
                });
            }
        }
        //QBH出水温度
        private void Refresh_Alarm_WBT_Outlet()
        {
            if (FiberLaser.selectedMod != DradaVan.ModuleEnum.ALL)
            {
                Boolean isAlarm = false;
                // WBT_Outlet_3000A drives the QBH outlet-water LED with the same red/green rule.
                if (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].WBT_Outlet_3000A == true)
                {
                    isAlarm = true;
                }
                this.Dispatcher.Invoke(() =>
                {
                    if (isAlarm)
                    {
                        myLED_WBT_Outlet.Red();
                    }
                    else
                    {
                        myLED_WBT_Outlet.Green();
                    }
                });
            }
        }
        //种子光回水温度
        private void Refresh_Alarm_SeedWBT_Inlet()
        {
            if (FiberLaser.selectedMod != DradaVan.ModuleEnum.ALL)
            {
                Boolean isAlarm = false;
                // SeedWBT_Inlet_3000A drives the seed return-water LED with the same red/green
                // rule.
                if (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].SeedWBT_Inlet_3000A == true)
                {
                    isAlarm = true;
                }
                this.Dispatcher.Invoke(() =>
                {
                    if (isAlarm)
                    {
                        myLED_SeedWBT_Inlet.Red();
                    }
                    else
                    {
                        myLED_SeedWBT_Inlet.Green();
                    }
                });
            }
        }
        //种子光出水温度
        private void Refresh_Alarm_SeedWBT_Outlet()
        {
            if (FiberLaser.selectedMod != DradaVan.ModuleEnum.ALL)
            {
                Boolean isAlarm = false;
                // SeedWBT_Outlet_3000A drives the seed outlet-water LED with the same red/green
                // rule.
                if (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].SeedWBT_Outlet_3000A == true)
                {
                    isAlarm = true;
                }
                this.Dispatcher.Invoke(() =>
                {
                    if (isAlarm)
                    {
                        myLED_SeedWBT_Outlet.Red();
                    }
                    else
                    {
                        myLED_SeedWBT_Outlet.Green();
                    }
                });
            }
        }
        //FPGA加载报警
        private void Refresh_Alarm_FPGA_Load_or_HandShake()
        {
            // Flags come only from the selected module. Under ALL, isAlarm stays false and tooltip
            // stays empty, which resets the version box and clears the tooltip text.
            bool isAlarm = false;
            string tooltip = "";
            if (FiberLaser.selectedMod != DradaVan.ModuleEnum.ALL)
            {
                // Load failure is checked before handshake failure, so when both are set the
                // tooltip reports the load failure.
                if (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].FPGA_LoadFailed_3000B == true)
                {
                    isAlarm = true;
                    if (MainWindow.isEnglish)
                        tooltip = "The loading of the FPGA failed!";
                    else
                        tooltip = "FPGA加载失败！";
                }
                else if (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].FPGA_HandShakeFailed_3000B == true)
                {
                    isAlarm = true;
                    if (MainWindow.isEnglish)
                        tooltip = "The handshake of the FPGA failed!";
                    else
                        tooltip = "FPGA握手失败！";
                }
            }
            this.Dispatcher.Invoke(() =>
            {
                if (isAlarm)
                {
                    // While the alarm persists, each call flips the version box between a red
                    // 2-pixel border with brush_OrangeRed text and the normal brush_Border look,
                    // so repeated refreshes make it blink. The test is a reference comparison
                    // against brush_Border; the newly created red brush never matches it, so the
                    // next call restores the normal look.
                    if (txt_VerSoft.BorderBrush == brush_Border)
                    {
                        txt_VerSoft.BorderBrush = new SolidColorBrush(System.Windows.Media.Colors.Red);
                        txt_VerSoft.BorderThickness = new Thickness(2);
                        txt_VerSoft.Foreground = brush_OrangeRed;
                    }
                    else
                    {
                        txt_VerSoft.BorderBrush = brush_Border;
                        txt_VerSoft.BorderThickness = new Thickness(1);
                        txt_VerSoft.Foreground = brush_Fore;
                    }
                }
                else
                {
                    // With no alarm the box always returns to brush_Border, thickness 1 and
                    // brush_Fore, ending any blink.
                    txt_VerSoft.BorderBrush = brush_Border;
                    txt_VerSoft.BorderThickness = new Thickness(1);
                    txt_VerSoft.Foreground = brush_Fore;
                }

                // The tooltip is assigned only when it is unset or its text differs, so an
                // unchanged tooltip is left as it is.
                if (lb_FPGA_Error.ToolTip == null || lb_FPGA_Error.ToolTip.ToString() != tooltip)
                {
                    lb_FPGA_Error.ToolTip = tooltip;
                }
            });
        }
        /// <summary>
        /// 刷新PD报警
        /// </summary>
        private void Refresh_Alarm_PD()
        {
            // Refreshes channels 1 to 8 in turn. Each call reads index num - 1, up to 7, so
            // PD_3000B must hold at least eight entries when a single module is selected.
            for (int i = 1; i <= 8; i++)
            {
                Refresh_Alarm_PD(i);
            }
        }
        /// <summary>
        /// Maps channel num to its own LED, named "myLED_PD" + num + "_Single" and looked up in
        /// grid_PD_Single. For example, num 3 reads PD_3000B[2] and colours myLED_PD3_Single.
        /// </summary>
        private void Refresh_Alarm_PD1(int num)
        {
            if (FiberLaser.selectedMod != DradaVan.ModuleEnum.ALL)
            {
                Boolean isAlarm = false;
                if (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].PD_3000B[num - 1] == true)
                {
                    isAlarm = true;
                }

                this.Dispatcher.Invoke(() =>
                {
                    // FindName resolves the XAML name at run time, and the as-cast gives null if
                    // the name is not found or the element is not a MyLED.
                    MyLED myLED = grid_PD_Single.FindName("myLED_PD" + num + "_Single") as MyLED;
                    if (isAlarm)
                    {
                        myLED.Red();
                    }
                    else
                    {
                        myLED.Green();
                    }
                });
            }
        }
        /// <summary>
        /// Works like Refresh_Alarm_PD1, except that channels 5, 6 and 8 share the single LED
        /// myLED_PD8_Single.
        /// </summary>
        private void Refresh_Alarm_PD(int num)
        {
            if (FiberLaser.selectedMod != DradaVan.ModuleEnum.ALL)
            {
                Boolean isAlarm = false;
                if (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].PD_3000B[num - 1] == true)
                {
                    isAlarm = true;
                }

                this.Dispatcher.Invoke(() =>
                {
                    MyLED myLED;
                    // For the shared LED, the colour comes from all three channels at once.
                    // Channel 8 or 5 (indexes 7 and 4) gives red, otherwise channel 6 (index 5)
                    // gives orange, otherwise green. The loop in Refresh_Alarm_PD visits 5, 6 and
                    // 8, so this LED is set three times per refresh by the same rule.
                    if (num == 8 || num == 5 || num == 6)
                    {
                        myLED = grid_PD_Single.FindName("myLED_PD8_Single") as MyLED;
                        // These reads run inside the UI-thread lambda, so they use the flag values
                        // current when the dispatcher runs it, not the isAlarm computed earlier.
                        if ((FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].PD_3000B[7] == true) ||
                            (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].PD_3000B[4] == true))
                        {
                            myLED.Red();
                        }
                        else if (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].PD_3000B[5] == true)
                        {
                            myLED.Orange();
                        }
                        else
                        {
                            myLED.Green();
                        }
                    }
                    else
                    {
                        // The remaining channels each have their own LED and use the isAlarm value
                        // taken before the Invoke.
                        myLED = grid_PD_Single.FindName("myLED_PD" + num + "_Single") as MyLED;
                        if (isAlarm)
                        {
                            myLED.Red();
                        }
                        else
                        {
                            myLED.Green();
                        }
                    }
                });
            }
        }
        #endregion
    }
}
