/*
 * Drives the alarm indicator LEDs and voltage text boxes of the MyMonitor control from shared
 * alarm state kept on FiberLaser. Each Refresh_Alarm_* method reads FiberLaser.selectedMod. For a
 * single module it colors a "_Single" LED or a per-module box from that module's entry in
 * FiberLaser.alarmTimes. For MainCtrlBoard it scans the per-module entries or the board's own
 * FiberLaser.mainBoard_AlarmTimes and writes a label naming the first faulty module. The state is
 * read on the calling thread and then applied to the LEDs through Dispatcher.Invoke. The
 * FiberLaser_CallBack_Alarm_* handlers store each module's newest flag, save a record when the
 * flag changes, and then call the matching refresh.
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
        /// Single-module view: red when EWBT_Over is true, else blue when Early_Warning_EWBT is
        /// true, else green. MainCtrlBoard view: the summary LED turns red and names the first
        /// module whose EWBT_Over is true. That view shows no early-warning state.
        /// </summary>
        private void Refresh_Alarm_EWBT()
        {
            if(FiberLaser.selectedMod!= ModuleEnum.MainCtrlBoard)
            {
                bool isAlarm = false;
                // selectedMod must have a value here. If it is null, the comparison with
                // MainCtrlBoard is true and .Value throws.
                if (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].EWBT_Over == true)
                {
                    isAlarm = true;
                }
                // The alarm state is computed on the calling thread, and only the LED update is
                // marshalled to the UI thread. Invoke blocks until the update is applied.
                // 预警（报警优先）
                bool isEarly_Warning = FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].Early_Warning_EWBT == true;
                Dispatcher.Invoke(new Action(() =>
                {
                    // Alarm is tested before early warning, so a module with both flags set shows
                    // red, not blue.
                    if (isAlarm)
                    {
                        myLED_EWBT_Single.Red();
                    }
                    else if (isEarly_Warning)
                    {
                        myLED_EWBT_Single.Blue();
                    }
                    else
                    {
                        myLED_EWBT_Single.Green();
                    }
                }));
            }
            else
            {
                // This default label, "(Mod)" with no number, is shown while no module alarms. The
                // middle string below has no closing parenthesis because the module number and ")"
                // are appended to it.
                string head = "电水冷板温度(模块)";
                // The language flag is read on each refresh, so a language switch shows up on the
                // next refresh.
                if (MainWindow.isEnglish)
                    head = "E-Cooling Temp (Mod) ";
                string middle = "电水冷板温度(模块";
                if (MainWindow.isEnglish)
                    middle = "E-Cooling Temp (Mod";

                // Stays false unless the scan below finds a module whose flag is exactly true.
                bool isAlarm = false;
                // MainCtrlBoard and ALL are skipped, and the first alarming module in
                // dictionary enumeration order is named. For example, Module_3 gives the label
                // "E-Cooling Temp (Mod3)". Other alarming modules are not reported.
                foreach (var key in FiberLaser.alarmTimes.Keys)
                {
                    // These keys are skipped so that only the numbered module entries are
                    // searched.
                    if (key == ModuleEnum.MainCtrlBoard)
                        continue;
                    else if (key == ModuleEnum.ALL)
                        continue;
                    else
                    {
                        // Comparing with true means only an explicit true counts as an alarm.
                        if (FiberLaser.alarmTimes[key].EWBT_Over == true)
                        {
                            // key.ToString() gives the enum name, so Module_12 becomes "12" after
                            // the prefix is removed. A key name without "Module_" would be used
                            // whole.
                            string id = key.ToString().Replace("Module_", "");
                            head = middle + id + ")";
                            isAlarm = true;
                            // Stops at the first hit, so the label always names exactly one
                            // module.
                            break;
                        }
                    }
                }
                // The text is written on every refresh. Once no module alarms, the label goes back
                // to the default heading.
                Dispatcher.Invoke(new Action(() =>
                {
                    myLED_EWBT.Text = head;
                    if (isAlarm)
                    {
                        myLED_EWBT.Red();
                    }
                    else
                    {
                        myLED_EWBT.Green();
                    }
                }));
            }
        }

        /// <summary>
        /// Builds four possible QBH labels up front, then picks one by flag priority. In the
        /// single-module view that is missing, then over-temperature. In the MainCtrlBoard view it
        /// is missing, over-temperature, continuous high temperature, then the threshold warning.
        /// </summary>
        private void Refresh_Alarm_QBH()
        {
            //QBH温度
            string head = "QBH温度";
            if (MainWindow.isEnglish)
                head = "QBH Temp";
            //QBH安装
            string head1 = "QBH安装";
            if (MainWindow.isEnglish)
                head1 = "QBH Installed";
            //QBH持续45℃高温
            string head2 = "QBH持续45℃高温";
            if (MainWindow.isEnglish)
                head2 = "QBH Continued 45℃";
            string QBH_center = "";
            // dic_Module must contain a MainCtrlBoard entry, or this indexer throws before any LED
            // is touched.
            if(FiberLaser.dic_Module[ModuleEnum.MainCtrlBoard].QBHT_Thr.HasValue)
            {
                // The warning temperature shown is the threshold minus 10. For example, QBHT_Thr =
                // 75 gives "65", so the labels read "QBH65℃预警" or "QBH 65℃ Warning". Without a
                // threshold the number is left empty.
                QBH_center =(FiberLaser.dic_Module[ModuleEnum.MainCtrlBoard].QBHT_Thr.Value-10).ToString();
            }

            string head3 = "QBH"+ QBH_center+"℃预警";
            if (MainWindow.isEnglish)
                head3 = "QBH "+ QBH_center + "℃ Warning";


            // Only the missing and over-temperature flags decide red here. The continuous-high and
            // threshold-warning labels are used only in the MainCtrlBoard view.
            if (FiberLaser.selectedMod!= ModuleEnum.MainCtrlBoard)
            {
                string str = head;
                bool isAlarm = false;
                // Missing is checked first, so its "installed" label wins when both missing and
                // over-temperature are set.
                if (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].QBH_Miss == true)
                {
                    str = head1;
                    isAlarm = true;
                }
                else if (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].QBH_Temp_Over == true)
                {
                    // The label stays at the plain temperature heading for this case.
                    isAlarm = true;
                }
                // 预警（报警优先）
                bool isEarly_Warning = FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].Early_Warning_QBHT == true;
                Dispatcher.Invoke(new Action(() =>
                {
                    // The label is rewritten each time, so it returns to the temperature heading
                    // once the missing flag clears.
                    myLED_QBHT_Single.Text = str;
                    if (isAlarm)
                    {
                        myLED_QBHT_Single.Red();
                    }
                    else if (isEarly_Warning)
                    {
                        myLED_QBHT_Single.Blue();
                    }
                    else
                    {
                        myLED_QBHT_Single.Green();
                    }
                }));
            }
            else
            {
                // Three states: null means nothing is set (green), true means an alarm (red), and
                // false means only the threshold warning is set (orange).
                bool? isAlarm = null;
                string str = head;
                if (FiberLaser.mainBoard_AlarmTimes.QBH_Miss == true)
                {
                    str = head1;
                    isAlarm = true;
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.QBH_Temp == true)
                    {
                        // Resets the label to the temperature heading for this branch, which is
                        // the same value str already holds.
                        str = head;
                        isAlarm = true;
                    }
                    else
                    {
                        if (FiberLaser.mainBoard_AlarmTimes.QBH_Continuous_High_Temp == true)
                        {
                            str = head2;
                            isAlarm = true;
                        }
                        else
                        {
                            // This is reached only when the three alarm flags above are all not
                            // true, so a warning never hides an alarm.
                            if (FiberLaser.mainBoard_AlarmTimes.QBHT65warn == true)
                            {
                                str = head3;
                                // False, not null, is what turns the LED orange instead of green.
                                isAlarm = false;
                            }
                        }
                    }
                }
                Dispatcher.Invoke(new Action(() =>
                {
                    myLED_QBHT.Text = str;
                    // With no flag set, str is still the plain temperature heading.
                    if (isAlarm==null)
                    {
                        myLED_QBHT.Green();
                    }
                    else
                    {
                        if (isAlarm == true)
                        {
                            myLED_QBHT.Red();
                        }
                        else
                        {
                            myLED_QBHT.Orange();
                        }
                    }
                }));
            }
        }

        /// <summary>
        /// The red-current state is shown in orange in both views, not in red. The MainCtrlBoard
        /// view reads the board's own flag and does not scan the modules.
        /// </summary>
        private void Refresh_Alarm_RedCurr()
        {
            if (FiberLaser.selectedMod!= ModuleEnum.MainCtrlBoard)
            {
                bool isAlarm = false;
                if (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].RedCurr == true)
                {
                    isAlarm = true;
                }
                Dispatcher.Invoke(new Action(() =>
                {                    
                    if (isAlarm)
                    {
                        myLED_RedCurr_Single.Orange();
                    }
                    else
                    {
                        myLED_RedCurr_Single.Green();
                    }
                }));
            }
            else
            {
                // Only the board-level flag is consulted; per-module RedCurr values are not
                // summarised here.
                bool isAlarm = false;
                if (FiberLaser.mainBoard_AlarmTimes.RedCurr == true)
                {
                    isAlarm = true;
                }
                Dispatcher.Invoke(new Action(() =>
                {
                    if (isAlarm)
                    {
                        myLED_RedCurr.Orange();
                    }
                    else
                    {
                        myLED_RedCurr.Green();
                    }
                }));
            }
        }

        /// <summary>
        /// The single-module view shows red or green only. The MainCtrlBoard view checks the
        /// board's own flag first, then falls back to naming the first module with a water-flow
        /// alarm.
        /// </summary>
        private void Refresh_Alarm_WaterFlow()
        {
            if(FiberLaser.selectedMod!= ModuleEnum.MainCtrlBoard)
            {
                bool isAlarm = false;
                if (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].WaterFlow == true)
                {
                    isAlarm = true;
                }
                Dispatcher.Invoke(new Action(() =>
                {
                    if (isAlarm)
                    {
                        myLED_WaterFlow_Single.Red();
                    }
                    else
                    {
                        myLED_WaterFlow_Single.Green();
                    }
                }));
            }
            else
            {
                // When no module is named, the LED shows this plain heading.
                string head = "水流量";
                if (MainWindow.isEnglish)
                    head = "Water Flow ";
                string middle = "水流量(模块";
                if (MainWindow.isEnglish)
                    middle = "Water Flow (Mod";

                bool isAlarm = false;
                // A board-level alarm keeps the plain heading with no module number, and the
                // module scan is skipped.
                if(FiberLaser.mainBoard_AlarmTimes.WaterFlow==true)
                {
                    isAlarm = true;
                }
                else
                {
                    // The scan runs only when the board itself is clear. For example, Module_2
                    // alarming gives "Water Flow (Mod2)".
                    foreach (var key in FiberLaser.alarmTimes.Keys)
                    {
                        if (key == ModuleEnum.MainCtrlBoard)
                            continue;
                        else if (key == ModuleEnum.ALL)
                            continue;
                        else
                        {
                            if (FiberLaser.alarmTimes[key].WaterFlow == true)
                            {
                                string id = key.ToString().Replace("Module_", "");
                                head = middle + id + ")";
                                isAlarm = true;
                                break;
                            }
                        }
                    }
                }
                
                Dispatcher.Invoke(new Action(() =>
                {
                    // The text is reset every refresh, so the module number disappears when the
                    // alarm clears.
                    myLED_WaterFlow.Text = head;
                    if (isAlarm)
                    {
                        myLED_WaterFlow.Red();
                    }
                    else
                    {
                        myLED_WaterFlow.Green();
                    }
                }));
            }
        }

        /// <summary>
        /// The single-module view is red or green from ReturnLight. The MainCtrlBoard view picks
        /// the first set board flag in this order: ultra-strong combiner alarm (red), return-light
        /// alarm (red), combiner warning (orange). Each case has its own label.
        /// </summary>
        private void Refresh_Alarm_ReturnLight()
        {
            if (FiberLaser.selectedMod != ModuleEnum.MainCtrlBoard)
            {
                bool isAlarm = false;
                if (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].ReturnLight == true)
                {
                    isAlarm = true;
                }
                Dispatcher.Invoke(new Action(() =>
                {
                    if (isAlarm)
                    {
                        myLED_Back_Single.Red();
                    }
                    else
                    {
                        myLED_Back_Single.Green();
                    }
                }));
            }
            else
            {
                // Stays null when none of the three board flags is set, which later selects green
                // with the default label.
                bool? isAlarm = null;
                string head = "回光PD电压";
                if (MainWindow.isEnglish)
                    head = "Reflected Volt";

                // Checked first, so its label replaces the return-light label when both are set.
                if(FiberLaser.mainBoard_AlarmTimes.CombinerUltraStrongReturnLightAlarm==true)
                {
                    head = "合束器超强回光报警";
                    if (MainWindow.isEnglish)
                        head = "BCSIRA";
                    isAlarm = true;
                }
                else if(FiberLaser.mainBoard_AlarmTimes.ReturnLight==true)
                {
                    head = "回光PD电压";
                    if (MainWindow.isEnglish)
                        head = "Reflected Volt";
                    isAlarm = true;
                }
                else if(FiberLaser.mainBoard_AlarmTimes.CombinerReturnLightWarning == true)
                {
                    head = "合束器回光过强预警";
                    if (MainWindow.isEnglish)
                        head = "BCEW";
                    isAlarm = false;
                }
                Dispatcher.Invoke(new Action(() =>
                {
                    // The label chosen above is always written, including the default when nothing
                    // is set.
                    myLED_Back.Text = head;
                    if (isAlarm == null)
                    {
                        myLED_Back.Green();
                    }
                    else
                    {
                        if (isAlarm == true)
                        {
                            myLED_Back.Red();
                        }
                        else
                        {
                            myLED_Back.Orange();
                        }
                    }
                }));
            }
        }

        /// <summary>
        /// The single-module view uses the ForwardLight flag. The MainCtrlBoard view searches the
        /// modules. Modules for which IsFPGA is true are judged by their PD_3000B array, and the
        /// others by ForwardLight.
        /// </summary>
        private void Refresh_Alarm_ForwardLight()
        {
            if (FiberLaser.selectedMod != ModuleEnum.MainCtrlBoard)
            {
                bool isAlarm = false;
                if (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].ForwardLight == true)
                {
                    isAlarm = true;
                }
                Dispatcher.Invoke(new Action(() =>
                {
                    if (isAlarm)
                    {
                        myLED_Forward_Single.Red();
                    }
                    else
                    {
                        myLED_Forward_Single.Green();
                    }
                }));
            }
            else
            {
                string head = "前向光PD电压(模块)";
                if (MainWindow.isEnglish)
                    head = "Forward Volt(mod)";
                string middle = "前向光PD电压(模块";
                if (MainWindow.isEnglish)
                    middle = "Forward Volt(mod";

                // Set by the first module found alarming in either branch below; it also ends the
                // outer loop.
                bool isAlarm = false;
                foreach (var key in FiberLaser.alarmTimes.Keys)
                {
                    if (key == ModuleEnum.MainCtrlBoard)
                        continue;
                    else if (key == ModuleEnum.ALL)
                        continue;
                    else
                    {
                        // Chooses which alarm data counts for this module. An FPGA module's
                        // ForwardLight flag is never looked at here.
                        if (FiberLaser.IsFPGA(key) == true)
                        {
                            // A null array means the module has no PD data yet and is treated as
                            // not alarming.
                            if (FiberLaser.alarmTimes[key].PD_3000B!=null)
                            {
                                // Any single true element marks the whole module as alarming. For
                                // example, an array of false, true, false names that module.
                                for (int i = 0; i < FiberLaser.alarmTimes[key].PD_3000B.Length; i++)
                                {
                                    if (FiberLaser.alarmTimes[key].PD_3000B[i] == true)
                                    {
                                        string id = key.ToString().Replace("Module_", "");
                                        head = middle + id + ")";
                                        isAlarm = true;
                                        // This break only leaves the inner for loop.
                                        break;
                                    }
                                }
                                // Needed to also leave the foreach. Without it, a later module
                                // could overwrite head with its own number.
                                if (isAlarm)
                                    break;
                            }
                        }
                        else
                        {
                            if (FiberLaser.alarmTimes[key].ForwardLight == true)
                            {
                                string id = key.ToString().Replace("Module_", "");
                                head = middle + id + ")";
                                isAlarm = true;
                                break;
                            }
                        }
                    }
                }
                // The summary LED's label is updated together with its color, so a cleared alarm
                // also clears the module number.
                Dispatcher.Invoke(new Action(() =>
                {
                    myLED_Forward_Mod.Text = head;
                    if (isAlarm)
                    {
                        myLED_Forward_Mod.Red();
                    }
                    else
                    {
                        myLED_Forward_Mod.Green();
                    }
                }));
            }
        }

        /// <summary>
        /// Red when CouplerT_3000A is true, else blue when Early_Warning_CouplerT is true, else
        /// green.
        /// </summary>
        private void Refresh_Alarm_CouplerT()
        {
            // This indicator only exists in single-module view. With MainCtrlBoard selected, nothing
            // is updated and the LED keeps its last color.
            if (FiberLaser.selectedMod!= ModuleEnum.MainCtrlBoard)
            {
                bool isAlarm = false;
                if (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].CouplerT_3000A == true)
                {
                    isAlarm = true;
                }
                // 预警（报警优先）
                bool isEarly_Warning = FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].Early_Warning_CouplerT == true;
                Dispatcher.Invoke(new Action(() =>
                {
                    if (isAlarm)
                    {
                        myLED_CombinerT_Single.Red();
                    }
                    else if (isEarly_Warning)
                    {
                        myLED_CombinerT_Single.Blue();
                    }
                    else
                    {
                        myLED_CombinerT_Single.Green();
                    }
                }));
            }
        }

        /// <summary>
        /// Inlet indicator for the selected module: red when WBT_Inlet_3000A is true, otherwise
        /// green. It is not updated in the MainCtrlBoard view.
        /// </summary>
        private void Refresh_Alarm_WBT_Inlet()
        {
            if (FiberLaser.selectedMod!= ModuleEnum.MainCtrlBoard)
            {
                bool isAlarm = false;
                if (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].WBT_Inlet_3000A == true)
                {
                    isAlarm = true;
                }
                Dispatcher.Invoke(new Action(() =>
                {
                    if (isAlarm)
                    {
                        myLED_WBT_Inlet.Red();
                    }
                    else
                    {
                        myLED_WBT_Inlet.Green();
                    }
                }));
            }
        }

        /// <summary>
        /// Same pattern as the inlet method, using WBT_Outlet_3000A and the outlet LED. It is also
        /// not updated in the MainCtrlBoard view.
        /// </summary>
        private void Refresh_Alarm_WBT_Outlet()
        {
            if (FiberLaser.selectedMod != ModuleEnum.MainCtrlBoard)
            {
                bool isAlarm = false;
                if (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].WBT_Outlet_3000A == true)
                {
                    isAlarm = true;
                }
                Dispatcher.Invoke(new Action(() =>
                {
                    if (isAlarm)
                    {
                        myLED_WBT_Outlet.Red();
                    }
                    else
                    {
                        myLED_WBT_Outlet.Green();
                    }
                }));
            }
        }

        /// <summary>
        /// Seed inlet indicator for the selected module, driven by SeedWBT_Inlet_3000A. It does
        /// nothing in the MainCtrlBoard view.
        /// </summary>
        private void Refresh_Alarm_SeedWBT_Inlet()
        {
            if (FiberLaser.selectedMod != ModuleEnum.MainCtrlBoard)
            {
                bool isAlarm = false;
                if (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].SeedWBT_Inlet_3000A == true)
                {
                    isAlarm = true;
                }
                Dispatcher.Invoke(new Action(() =>
                {
                    if (isAlarm)
                    {
                        myLED_SeedWBT_Inlet.Red();
                    }
                    else
                    {
                        myLED_SeedWBT_Inlet.Green();
                    }
                }));
            }
        }

        /// <summary>
        /// Seed outlet indicator for the selected module, driven by SeedWBT_Outlet_3000A. It does
        /// nothing in the MainCtrlBoard view.
        /// </summary>
        private void Refresh_Alarm_SeedWBT_Outlet()
        {
            if (FiberLaser.selectedMod != ModuleEnum.MainCtrlBoard)
            {
                bool isAlarm = false;
                if (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].SeedWBT_Outlet_3000A == true)
                {
                    isAlarm = true;
                }
                Dispatcher.Invoke(new Action(() =>
                {
                    if (isAlarm)
                    {
                        myLED_SeedWBT_Outlet.Red();
                    }
                    else
                    {
                        myLED_SeedWBT_Outlet.Green();
                    }
                }));
            }
        }

        /// <summary>
        /// Ignores selectedMod and reads only main-board flags. Combiner_PD has the highest
        /// priority, then ForwardLight1 through ForwardLight12 with the lowest number first. For
        /// example, if ForwardLight2 and ForwardLight5 are both set, err_mod is 2 and the label
        /// reads "BC-Forward Volt(2)".
        /// </summary>
        private void Refresh_Alarm_CombinerForwardLight()
        {
            // 0 stands for the Combiner_PD total reading. It is only used when err is true, so the
            // initial 0 never reaches the label.
            int err_mod = 0;
            bool err = false;
            // Only the first true flag in this chain is reported; later channels are not examined.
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

            // The text and color are both chosen inside the UI callback from the two captured
            // locals.
            this.Dispatcher.Invoke(() =>
            {
                if (err == true)
                {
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
                        // err_mod is an int and is joined into the text, giving a label such as
                        // "合束器前向光PD电压(7)".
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
                    // Restores the plain label when nothing is set, so a channel number does not
                    // remain after recovery.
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
        /// 光源模块CPST2
        /// </summary>
        private void FiberLaser_CallBack_Alarm_CPST2(DradaVan.ModuleEnum mod, bool isOn)
        {
            // Board-level reports are not stored per module, but the refresh below still runs for
            // them.
            if (mod != ModuleEnum.MainCtrlBoard)
            {
                // Null means no report has arrived yet. On the first report a record is saved only
                // if the alarm is on. After that, a record is saved only when the state flips.
                // Sequence example: false gives no record, true saves one, true again saves none,
                // and false saves one.
                if (FiberLaser.alarmTimes[mod].CPST2_3000C == null)
                {
                    if (isOn)
                    {
                        SaveRecord_Alarm(mod, myLED_CPST2, isOn);
                    }
                    // The stored value is updated in both branches, so later comparisons use the
                    // newest reported state.
                    FiberLaser.alarmTimes[mod].CPST2_3000C = isOn;
                }
                else if (FiberLaser.alarmTimes[mod].CPST2_3000C != isOn)
                {
                    SaveRecord_Alarm(mod, myLED_CPST2, isOn);
                    FiberLaser.alarmTimes[mod].CPST2_3000C = isOn;
                }
            }
            // Runs on every callback, changed or not, and shows whichever module is currently
            // selected, not necessarily mod.
            Refresh_Alarm_CPST2();
        }

        /// <summary>
        /// 泵温度异常
        /// </summary>
        private void FiberLaser_CallBack_Alarm_PumpT_Second(DradaVan.ModuleEnum mod, bool isOn)
        {
            if (mod != ModuleEnum.MainCtrlBoard)
            {
                // Same first-report rule as the CPST2 handler: null means nothing is stored yet
                // for this module.
                if (FiberLaser.alarmTimes[mod].PumpT_Second_3000C == null)
                {
                    if (isOn)
                    {
                        SaveRecord_Alarm(mod, myLED_PumpT_Second, isOn);
                    }
                    FiberLaser.alarmTimes[mod].PumpT_Second_3000C = isOn;
                }
                else if (FiberLaser.alarmTimes[mod].PumpT_Second_3000C != isOn)
                {
                    SaveRecord_Alarm(mod, myLED_PumpT_Second, isOn);
                    FiberLaser.alarmTimes[mod].PumpT_Second_3000C = isOn;
                }
            }
            // Both pump-temperature refreshes run after this flag is stored.
            Refresh_Alarm_PumpT_Second();
            Refresh_Alarm_PumpT();
        }

        /// <summary>
        /// 光水冷板温度1
        /// </summary>
        private void FiberLaser_CallBack_Alarm_WBT_First(DradaVan.ModuleEnum mod, bool isOn)
        {
            if (mod != ModuleEnum.MainCtrlBoard)
            {
                // Null marks the first report for this module. A clear first report is stored
                // without saving a record.
                if (FiberLaser.alarmTimes[mod].WBT_First_3000C == null)
                {
                    if (isOn)
                    {
                        SaveRecord_Alarm(mod, myLED_WBT_First, isOn);
                    }
                    FiberLaser.alarmTimes[mod].WBT_First_3000C = isOn;
                }
                else if (FiberLaser.alarmTimes[mod].WBT_First_3000C != isOn)
                {
                    SaveRecord_Alarm(mod, myLED_WBT_First, isOn);
                    FiberLaser.alarmTimes[mod].WBT_First_3000C = isOn;
                }
            }
            Refresh_Alarm_WBT_First();
        }

        /// <summary>
        /// 光水冷板温度2
        /// </summary>
        private void FiberLaser_CallBack_Alarm_WBT_Second(DradaVan.ModuleEnum mod, bool isOn)
        {
            if (mod != ModuleEnum.MainCtrlBoard)
            {
                // Same first-report and change-only recording rule, applied to WBT_Second_3000C.
                if (FiberLaser.alarmTimes[mod].WBT_Second_3000C == null)
                {
                    if (isOn)
                    {
                        SaveRecord_Alarm(mod, myLED_WBT_Second, isOn);
                    }
                    FiberLaser.alarmTimes[mod].WBT_Second_3000C = isOn;
                }
                else if (FiberLaser.alarmTimes[mod].WBT_Second_3000C != isOn)
                {
                    SaveRecord_Alarm(mod, myLED_WBT_Second, isOn);
                    FiberLaser.alarmTimes[mod].WBT_Second_3000C = isOn;
                }
            }
            Refresh_Alarm_WBT_Second();
        }

        /// <summary>
        /// 刷新各路电压报警
        /// </summary>
        private void Refresh_Alarm_OverVoltage_Single()
        {
            // With nothing selected the method leaves every box as it is.
            if (FiberLaser.selectedMod == null) { return; }
            // The MainCtrlBoard view has no per-supply boxes to color, so nothing is updated
            // there.
            if (FiberLaser.selectedMod != ModuleEnum.MainCtrlBoard)
            {
                // Unlike the LED methods, the flags here are read inside the UI callback, so they
                // reflect the state when the callback runs.
                Dispatcher.Invoke(new Action(() =>
                {
                    // Supply box n turns orange-red when either its AC n or its DC n flag is true.
                    // For example, only Power_DC3_3000B set highlights txt_V3 alone.
                    if (FiberLaser.alarmTimes[(ModuleEnum)FiberLaser.selectedMod].Power_AC1_3000B == true || FiberLaser.alarmTimes[(ModuleEnum)FiberLaser.selectedMod].Power_DC1_3000B == true)
                    {
                        txt_V1.Foreground = brush_OrangeRed;
                        txt_V1.BorderBrush = brush_OrangeRed;
                    }
                    else
                    {
                        // Restores the normal text and border brushes, so a cleared fault stops
                        // being highlighted.
                        txt_V1.Foreground = brush_Fore;
                        txt_V1.BorderBrush = brush_Border;
                    }
                    if (FiberLaser.alarmTimes[(ModuleEnum)FiberLaser.selectedMod].Power_AC2_3000B == true || FiberLaser.alarmTimes[(ModuleEnum)FiberLaser.selectedMod].Power_DC2_3000B == true)
                    {
                        txt_V2.Foreground = brush_OrangeRed;
                        txt_V2.BorderBrush = brush_OrangeRed;
                    }
                    else
                    {
                        txt_V2.Foreground = brush_Fore;
                        txt_V2.BorderBrush = brush_Border;
                    }
                    if (FiberLaser.alarmTimes[(ModuleEnum)FiberLaser.selectedMod].Power_AC3_3000B == true || FiberLaser.alarmTimes[(ModuleEnum)FiberLaser.selectedMod].Power_DC3_3000B == true)
                    {
                        txt_V3.Foreground = brush_OrangeRed;
                        txt_V3.BorderBrush = brush_OrangeRed;
                    }
                    else
                    {
                        txt_V3.Foreground = brush_Fore;
                        txt_V3.BorderBrush = brush_Border;
                    }
                    if (FiberLaser.alarmTimes[(ModuleEnum)FiberLaser.selectedMod].Power_AC4_3000B == true || FiberLaser.alarmTimes[(ModuleEnum)FiberLaser.selectedMod].Power_DC4_3000B == true)
                    {
                        txt_V4.Foreground = brush_OrangeRed;
                        txt_V4.BorderBrush = brush_OrangeRed;
                    }
                    else
                    {
                        txt_V4.Foreground = brush_Fore;
                        txt_V4.BorderBrush = brush_Border;
                    }
                }));
            }
        }

        /// <summary>
        /// This is the main supply indicator. For a single module it shows that module's state. For
        /// MainCtrlBoard it shows a summary naming the first module that has a fault.
        /// </summary>
        private void Refresh_Alarm_OverVoltage()
        {
            // In the single-module view str keeps this base label plus a suffix for the cause. In
            // the MainCtrlBoard view it is replaced by the module summary.
            string str = "主电源";
            if (MainWindow.isEnglish)
            {
                str = "PS";
            }
            string end = "主电源(模块";
            if (MainWindow.isEnglish)
            {
                end = "PS (mod";
            }
            bool isAlarm = false;
            // The labels are built before this check, but nothing is shown when no module is
            // selected.
            if (FiberLaser.selectedMod == null) { return; }
            if (FiberLaser.selectedMod != ModuleEnum.MainCtrlBoard)
            {
                // Cause priority is outage, over-voltage, AC, then DC. For example, with AC and DC
                // both set the label reads "PS(AC)". Over-voltage adds no suffix and shows just
                // "PS".
                if (FiberLaser.alarmTimes[(ModuleEnum)FiberLaser.selectedMod].Outage_3000B == true)
                {
                    isAlarm = true;
                    if (MainWindow.isEnglish)
                    {
                        str += "(outage)";
                    }
                    else
                    {
                        str += "(停电)";
                    }
                }
                else if (FiberLaser.alarmTimes[(ModuleEnum)FiberLaser.selectedMod].OverVoltage == true)
                {
                    isAlarm = true;
                }
                else if (FiberLaser.alarmTimes[(ModuleEnum)FiberLaser.selectedMod].Power_AC_3000B == true)
                {
                    isAlarm = true;
                    str += "(AC)";
                }
                else if (FiberLaser.alarmTimes[(ModuleEnum)FiberLaser.selectedMod].Power_DC_3000B == true)
                {
                    isAlarm = true;
                    str += "(DC)";
                }
            }
            else
            {
                // The default summary label is "PS (mod)" with no number, and it stays when no
                // module has any of the four faults.
                str = end + ")";
                // The search stops at the first faulty module in the dictionary's enumeration
                // order, so later faulty modules are not named. MainCtrlBoard and ALL are
                // skipped because they are not physical modules.
                foreach (var item in FiberLaser.alarmTimes)
                {
                    if (item.Key == ModuleEnum.MainCtrlBoard) { continue; }
                    if (item.Key == ModuleEnum.ALL) { continue; }
                    // Any of the four causes counts, but the summary names only the module and not
                    // the cause.
                    if (item.Value.Outage_3000B == true || item.Value.OverVoltage == true || item.Value.Power_AC_3000B == true || item.Value.Power_DC_3000B == true)
                    {
                        // Joining the key with "" gives its enum name, so Module_4 yields "PS
                        // (mod4)".
                        str = end + (item.Key + "").Replace("Module_", "") + ")";
                        isAlarm = true;
                        break;
                    }
                }
            }

            Dispatcher.Invoke(new Action(() =>
            {
                // The target LED is chosen from selectedMod as it is when this callback runs.
                MyLED myLED = myLED_MainValtage_Single;
                if (FiberLaser.selectedMod == ModuleEnum.MainCtrlBoard) { myLED = myLED_MainValtage; }
                myLED.Text = str;
                if (isAlarm)
                {
                    myLED.Red();
                }
                else
                {
                    myLED.Green();
                }
            }));
        }

        /// <summary>
        /// Alarm shows orange and early warning shows blue in the single-module view. The
        /// MainCtrlBoard view shows orange and names the first module with OMH_Over, and has no
        /// early-warning state.
        /// </summary>
        private void Refresh_Alarm_OMH()
        {
            if (FiberLaser.selectedMod == null) { return; }
            bool isAlarm = false;
            if (FiberLaser.selectedMod != ModuleEnum.MainCtrlBoard)
            {
                if (FiberLaser.alarmTimes[(ModuleEnum)FiberLaser.selectedMod].OMH_Over == true)
                {
                    isAlarm = true;
                }
                // 预警（报警优先）
                bool isEarly_Warning = FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].Early_Warning_OMH == true;
                Dispatcher.Invoke(new Action(() =>
                {
                    if (isAlarm)
                    {
                        myLED_OMH_Single.Orange();
                    }
                    else if (isEarly_Warning)
                    {
                        myLED_OMH_Single.Blue();
                    }
                    else
                    {
                        myLED_OMH_Single.Green();
                    }
                }));
            }
            else
            {
                // English labels keep a space before the number, giving "OMH (Mod 3)", while the
                // Chinese form reads "光模块湿度(模块3)".
                string str = "光模块湿度(模块)";
                if (MainWindow.isEnglish)
                {
                    str = "OMH (Mod) ";
                }
                string end = "光模块湿度(模块";
                if (MainWindow.isEnglish)
                {
                    end = "OMH (Mod ";
                }
                // Scans in dictionary enumeration order and stops at the first module with an
                // exact true.
                foreach (var item in FiberLaser.alarmTimes)
                {
                    if (item.Key == ModuleEnum.MainCtrlBoard) { continue; }
                    if (item.Key == ModuleEnum.ALL) { continue; }
                    if (item.Value.OMH_Over == true)
                    {
                        str = end + (item.Key + "").Replace("Module_", "") + ")";
                        isAlarm = true;
                        break;
                    }
                }
                Dispatcher.Invoke(new Action(() =>
                {
                    myLED_OMH.Text = str;
                    if (isAlarm)
                    {
                        myLED_OMH.Orange();
                    }
                    else
                    {
                        myLED_OMH.Green();
                    }
                }));
            }
        }

        /// <summary>
        /// Single-module indicator: orange when OMT_Over is true, else blue when Early_Warning_OMT
        /// is true, else green.
        /// </summary>
        private void Refresh_Alarm_OMT()
        {
            bool isAlarm = false;
            // Only the single-module LED is updated here. In the MainCtrlBoard view, this refresh
            // changes nothing.
            if (FiberLaser.selectedMod != ModuleEnum.MainCtrlBoard)
            {
                // The cast and .Value in the next statements both read the same selected module.
                if (FiberLaser.alarmTimes[(ModuleEnum)FiberLaser.selectedMod].OMT_Over == true)
                {
                    isAlarm = true;
                }
                // 预警（报警优先）
                bool isEarly_Warning = FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].Early_Warning_OMT == true;
                Dispatcher.Invoke(new Action(() =>
                {
                    if (isAlarm)
                    {
                        myLED_OMT_Single.Orange();
                    }
                    else if (isEarly_Warning)
                    {
                        myLED_OMT_Single.Blue();
                    }
                    else
                    {
                        myLED_OMT_Single.Green();
                    }
                }));
            }
        }

        /// <summary>
        /// The single-module view is red or green from OWBT_Over. The MainCtrlBoard view is red and
        /// names the first module whose OWBT_Over is true, with no early-warning state.
        /// </summary>
        private void Refresh_Alarm_OWBT()
        {
            if (FiberLaser.selectedMod == null) { return; }
            bool isAlarm = false;
            if (FiberLaser.selectedMod != ModuleEnum.MainCtrlBoard)
            {
                if (FiberLaser.alarmTimes[(ModuleEnum)FiberLaser.selectedMod].OWBT_Over == true)
                {
                    isAlarm = true;
                }
                Dispatcher.Invoke(new Action(() =>
                {
                    if (isAlarm)
                    {
                        myLED_OWBT_Single.Red();
                    }
                    else
                    {
                        myLED_OWBT_Single.Green();
                    }
                }));
            }
            else
            {
                // The default label, "(Mod)" with no number, stays when no module alarms.
                string str = "光水冷板温度(模块)";
                if (MainWindow.isEnglish)
                {
                    str = "O-Cooling Temp (Mod) ";
                }
                string end = "光水冷板温度(模块";
                if (MainWindow.isEnglish)
                {
                    end = "O-Cooling Temp (Mod";
                }
                // MainCtrlBoard and ALL are skipped, and the first matching module ends the scan.
                // For example, Module_5 gives "O-Cooling Temp (Mod5)".
                foreach (var item in FiberLaser.alarmTimes)
                {
                    if (item.Key == ModuleEnum.MainCtrlBoard) { continue; }
                    if (item.Key == ModuleEnum.ALL) { continue; }
                    if (item.Value.OWBT_Over == true)
                    {
                        str = end + (item.Key + "").Replace("Module_", "") + ")";
                        isAlarm = true;
                        break;
                    }
                }
                Dispatcher.Invoke(new Action(() =>
                {
                    // The text is written with the color, so the module number clears as soon as
                    // no module alarms.
                    myLED_OWBT.Text = str;
                    if (isAlarm)
                    {
                        myLED_OWBT.Red();
                    }
                    else
                    {
                        myLED_OWBT.Green();
                    }
                }));
            }
        }
    }
}
