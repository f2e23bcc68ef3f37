/*
 * Refreshes the monitor's alarm LEDs and their labels from the shared FiberLaser alarm state. Most
 * methods branch on FiberLaser.selectedMod: a single selected module is read from its alarmTimes
 * entry, while Module_ALL reads mainBoard_AlarmTimes or scans the per-module entries for the first
 * one flagged and names it in the label. Each method settles the colour and text first, then
 * applies them through a synchronous Dispatcher.Invoke, so the controls are only touched on their
 * UI thread. Label language follows MainWindow.isEnglish, checked on every call, and LEDs are
 * coloured through their Red, Orange and Green methods.
 */
using DradaVan;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using static DradaVan.DradaVan;

namespace RalriNia.UserCtrl
{
    /// <summary>
    /// MyMonitor_Test.xaml 的交互逻辑
    /// </summary>
    public partial class MyMonitor_Test : UserControl
    {
        /// <summary>
        /// Sets the E-Cooling Temp LEDs from the EWBT_Over flag: the single-module LED only changes
        /// colour, while the aggregate LED also carries a label naming the first module in alarm.
        /// </summary>
        private void Refresh_Alarm_EWBT()
        {
            // Any value other than Module_ALL is treated as one module and its entry is read
            // through selectedMod.Value, so this branch relies on selectedMod holding a value.
            if(FiberLaser.selectedMod!= ModuleEnum.Module_ALL)
            {
                bool isAlarm = false;
                if (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].EWBT_Over == true)
                {
                    isAlarm = true;
                }
                // The flag is read before Invoke so the UI delegate only applies a precomputed
                // result; Invoke blocks until the UI thread has run it.
                Dispatcher.Invoke(new Action(() =>
                {
                    if (isAlarm)
                    {
                        myLED_EWBT_Single.Red();
                    }
                    else
                    {
                        myLED_EWBT_Single.Green();
                    }
                }));
            }
            else
            {
                // head is the label kept when no module is flagged; middle lacks its closing
                // parenthesis so a module id can be appended, e.g. a key Module_2 yields
                // "E-Cooling Temp (Mod2)".
                string head = "电水冷板温度(模块)";
                if (MainWindow.isEnglish)
                    head = "E-Cooling Temp (Mod) ";
                string middle = "电水冷板温度(模块";
                if (MainWindow.isEnglish)
                    middle = "E-Cooling Temp (Mod";

                bool isAlarm = false;
                // Stops at the first flagged module in key enumeration order, so when several
                // modules alarm only that one is named.
                foreach (var key in FiberLaser.alarmTimes.Keys)
                {
                    // Module_ALL and Module_None entries are skipped so the label only ever names
                    // a per-module entry.
                    if (key == ModuleEnum.Module_ALL)
                        continue;
                    else if (key == ModuleEnum.Module_None)
                        continue;
                    else
                    {
                        if (FiberLaser.alarmTimes[key].EWBT_Over == true)
                        {
                            // The id is the enum name with its Module_ prefix removed.
                            string id = key.ToString().Replace("Module_", "");
                            head = middle + id + ")";
                            isAlarm = true;
                            break;
                        }
                    }
                }
                Dispatcher.Invoke(new Action(() =>
                {
                    // Text is rewritten on every refresh, so the label returns to the plain head
                    // once no module is flagged.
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
        /// Shows QBH status on the single-module LED (red or green) or on the aggregate LED (red,
        /// orange or green), choosing one label text per refresh.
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
            // The warning label embeds the aggregate threshold minus 10, e.g. QBHT_Thr 65 gives
            // "QBH 55℃ Warning"; with no threshold the number is left out. It is read in both
            // modes because all labels are built before the branch.
            string QBH_center = "";
            if(FiberLaser.dic_Module[ModuleEnum.Module_ALL].QBHT_Thr.HasValue)
            {
                QBH_center =(FiberLaser.dic_Module[ModuleEnum.Module_ALL].QBHT_Thr.Value-10).ToString();
            }

            string head3 = "QBH"+ QBH_center+"℃预警";
            if (MainWindow.isEnglish)
                head3 = "QBH "+ QBH_center + "℃ Warning";


            if (FiberLaser.selectedMod!= ModuleEnum.Module_ALL)
            {
                // QBH_Miss outranks QBH_Temp_Over: a missing QBH switches the label to the
                // installed text, whereas a temperature alarm keeps the temperature label; both
                // turn the LED red.
                string str = head;
                bool isAlarm = false;
                if (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].QBH_Miss == true)
                {
                    str = head1;
                    isAlarm = true;
                }
                else if (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].QBH_Temp_Over == true)
                {
                    isAlarm = true;
                }
                Dispatcher.Invoke(new Action(() =>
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
                }));
            }
            else
            {
                // isAlarm is tri-state: null leaves the LED green, true turns it red and false
                // turns it orange, so a warning can be told apart from no flag at all.
                bool? isAlarm = null;
                string str = head;
                // Flags are tested in priority order (missing, temperature, continuous high
                // temperature, then the threshold warning) and only the first one set decides text
                // and colour.
                if (FiberLaser.mainBoard_AlarmTimes.QBH_Miss == true)
                {
                    str = head1;
                    isAlarm = true;
                }
                else
                {
                    if (FiberLaser.mainBoard_AlarmTimes.QBH_Temp == true)
                    {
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
                            // The warning is the only case that sets isAlarm to false, which is
                            // what makes the LED orange; if none of the four flags is set, the
                            // label stays the plain temperature text on green.
                            if (FiberLaser.mainBoard_AlarmTimes.QBHT65warn == true)
                            {
                                str = head3;
                                isAlarm = false;
                            }
                        }
                    }
                }
                Dispatcher.Invoke(new Action(() =>
                {
                    myLED_QBHT.Text = str;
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
        /// The RedCurr flag is shown orange, never red, in both modes; the aggregate view reads
        /// only the main board flag and does not scan the modules.
        /// </summary>
        private void Refresh_Alarm_RedCurr()
        {
            if (FiberLaser.selectedMod!= ModuleEnum.Module_ALL)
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
        /// In single-module mode only the colour changes; the aggregate view also rewrites the
        /// label.
        /// </summary>
        private void Refresh_Alarm_WaterFlow()
        {
            if(FiberLaser.selectedMod!= ModuleEnum.Module_ALL)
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
                string head = "水流量";
                if (MainWindow.isEnglish)
                    head = "Water Flow ";
                string middle = "水流量(模块";
                if (MainWindow.isEnglish)
                    middle = "Water Flow (Mod";

                bool isAlarm = false;
                // The main board flag is checked first and, when set, keeps the generic label
                // without a module id; only otherwise are the modules scanned, stopping at the
                // first flagged one, e.g. Module_4 yields "Water Flow (Mod4)".
                if(FiberLaser.mainBoard_AlarmTimes.WaterFlow==true)
                {
                    isAlarm = true;
                }
                else
                {
                    foreach (var key in FiberLaser.alarmTimes.Keys)
                    {
                        if (key == ModuleEnum.Module_ALL)
                            continue;
                        else if (key == ModuleEnum.Module_None)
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
        /// Single-module mode uses the module's ReturnLight flag alone; the aggregate view reads
        /// three main board flags with a red, orange or green outcome.
        /// </summary>
        private void Refresh_Alarm_ReturnLight()
        {
            if (FiberLaser.selectedMod != ModuleEnum.Module_ALL)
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
                // Same tri-state scheme as the QBH LED: null green, true red, false orange.
                bool? isAlarm = null;
                string head = "回光PD电压";
                if (MainWindow.isEnglish)
                    head = "Reflected Volt";

                // Priority runs from the combiner ultra-strong alarm, to the reflected-voltage
                // alarm, to the combiner warning, which is the only orange case; with nothing
                // flagged the default reflected-voltage label stays on green.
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
        /// A single module uses its ForwardLight flag; the aggregate view checks each module in a
        /// way that depends on FiberLaser.IsFPGA.
        /// </summary>
        private void Refresh_Alarm_ForwardLight()
        {
            if (FiberLaser.selectedMod != ModuleEnum.Module_ALL)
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

                bool isAlarm = false;
                foreach (var key in FiberLaser.alarmTimes.Keys)
                {
                    if (key == ModuleEnum.Module_ALL)
                        continue;
                    else if (key == ModuleEnum.Module_None)
                        continue;
                    else
                    {
                        // For modules where IsFPGA is true any set element of PD_3000B counts as a
                        // forward alarm, and a null PD_3000B means that module is passed over;
                        // other modules use their ForwardLight flag.
                        if (FiberLaser.IsFPGA(key) == true)
                        {
                            if (FiberLaser.alarmTimes[key].PD_3000B!=null)
                            {
                                for (int i = 0; i < FiberLaser.alarmTimes[key].PD_3000B.Length; i++)
                                {
                                    if (FiberLaser.alarmTimes[key].PD_3000B[i] == true)
                                    {
                                        string id = key.ToString().Replace("Module_", "");
                                        head = middle + id + ")";
                                        isAlarm = true;
                                        // This break leaves only the inner for loop; the isAlarm
                                        // check below then leaves the foreach so the first flagged
                                        // module's label is kept.
                                        break;
                                    }
                                }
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
        /// Only the single-module LED is updated; with Module_ALL selected nothing changes, so the
        /// LED keeps its last colour.
        /// </summary>
        private void Refresh_Alarm_CouplerT()
        {
            if (FiberLaser.selectedMod!= ModuleEnum.Module_ALL)
            {
                bool isAlarm = false;
                if (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].CouplerT_3000A == true)
                {
                    isAlarm = true;
                }
                Dispatcher.Invoke(new Action(() =>
                {
                    if (isAlarm)
                    {
                        myLED_CombinerT_Single.Red();
                    }
                    else
                    {
                        myLED_CombinerT_Single.Green();
                    }
                }));
            }
        }
        /// <summary>
        /// Like the coupler LED, there is no aggregate branch, so the inlet LED is left untouched
        /// under Module_ALL.
        /// </summary>
        private void Refresh_Alarm_WBT_Inlet()
        {
            if (FiberLaser.selectedMod!= ModuleEnum.Module_ALL)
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
        /// Single-module only; under Module_ALL the outlet LED keeps its last colour.
        /// </summary>
        private void Refresh_Alarm_WBT_Outlet()
        {
            if (FiberLaser.selectedMod != ModuleEnum.Module_ALL)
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
        /// Single-module only; under Module_ALL the seed inlet LED keeps its last colour.
        /// </summary>
        private void Refresh_Alarm_SeedWBT_Inlet()
        {
            if (FiberLaser.selectedMod != ModuleEnum.Module_ALL)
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
        /// Single-module only; under Module_ALL the seed outlet LED keeps its last colour.
        /// </summary>
        private void Refresh_Alarm_SeedWBT_Outlet()
        {
            if (FiberLaser.selectedMod != ModuleEnum.Module_ALL)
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
        /// Marks FPGA load or handshake failures of the selected module on the software version box
        /// and puts the reason in the error label's tooltip; under Module_ALL no flag is read, so
        /// the box gets the normal style and the tooltip an empty string.
        /// </summary>
        private void Refresh_Alarm_FPGA_Load_or_HandShake()
        {
            bool isAlarm = false;
            string tooltip = "";
            if (FiberLaser.selectedMod != ModuleEnum.Module_ALL)
            {
                // A load failure outranks a handshake failure when both are set, so only one
                // reason reaches the tooltip.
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
            Dispatcher.Invoke(new Action(() =>
            {
                if (isAlarm)
                {
                    // While an alarm persists each call flips the box between the red style and
                    // the normal style, so it blinks at the rate this method is called. The test
                    // compares with brush_Border by reference, so it depends on the normal style
                    // assigning that same brush object.
                    if(txt_VerSoft.BorderBrush==brush_Border)
                    {
                        txt_VerSoft.BorderBrush = new SolidColorBrush(Colors.Red);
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
                    // Any non-alarm case, including Module_ALL, restores the normal style at once,
                    // ending a blink in whichever phase it was.
                    txt_VerSoft.BorderBrush = brush_Border;
                    txt_VerSoft.BorderThickness = new Thickness(1);
                    txt_VerSoft.Foreground = brush_Fore;
                }
                // The tooltip is only reassigned when its text differs, so an unchanged reason is
                // not set again on every refresh.
                if (lb_FPGA_Error.ToolTip == null||lb_FPGA_Error.ToolTip.ToString()!= tooltip)
                {
                    lb_FPGA_Error.ToolTip = tooltip;
                }
            }));
        }
        /// <summary>
        /// Refreshes the eight PD LEDs by calling the int overload for 1 through 8; each call
        /// indexes PD_3000B[num - 1], so a selected module's array needs at least eight elements.
        /// </summary>
        private void Refresh_Alarm_PD()
        {
            for (int i =1;i<= 8;i++)
            {
                Refresh_Alarm_PD(i);
            }
        }
        /// <summary>
        /// Maps every num to its own LED named myLED_PD{num}_Single, e.g. num 3 finds
        /// myLED_PD3_Single, with no shared-LED handling.
        /// </summary>
        private void Refresh_Alarm_PD1(int num)
        {
            if (FiberLaser.selectedMod != ModuleEnum.Module_ALL)
            {
                bool isAlarm = false;
                if (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].PD_3000B[num - 1] == true)
                {
                    isAlarm = true;
                }
                Dispatcher.Invoke(new Action(() =>
                {
                    // FindName searches the grid's XAML namescope and the as cast yields null when
                    // no MyLED has that name, so the named element has to exist for the colour
                    // calls.
                    MyLED myLED_PD = this.grid_PD_Single.FindName("myLED_PD" + num + "_Single") as MyLED;
                    if (isAlarm)
                    {
                        myLED_PD.Red();
                    }
                    else
                    {
                        myLED_PD.Green();
                    }
                }));
            }
        }
        /// <summary>
        /// PD5, PD6 and PD8 share the single LED myLED_PD8_Single, while every other number drives
        /// its own LED.
        /// </summary>
        private void Refresh_Alarm_PD(int num)
        {
            if (FiberLaser.selectedMod != ModuleEnum.Module_ALL)
            {
                bool isAlarm = false;
                if (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].PD_3000B[num - 1] == true)
                {
                    isAlarm = true;
                }
                Dispatcher.Invoke(new Action(() =>
                {
                    // For the shared LED the flags are re-read inside the UI delegate and isAlarm
                    // is not used: PD8 or PD5 gives red, else PD6 gives orange, else green. Calls
                    // for 5, 6 and 8 all apply this same rule, so the LED shows one combined state
                    // whichever of them ran last.
                    if (num == 8 || num == 5 || num == 6)
                    {
                        MyLED myLED_PD = this.grid_PD_Single.FindName("myLED_PD8_Single") as MyLED;
                        if (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].PD_3000B[7] == true
                        || FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].PD_3000B[4] == true)
                        {
                            myLED_PD.Red();
                        }
                        else if (FiberLaser.alarmTimes[FiberLaser.selectedMod.Value].PD_3000B[5] == true)
                        {
                            myLED_PD.Orange();
                        }
                        else
                        {
                            myLED_PD.Green();
                        }
                    }
                    else
                    {
                        // Builds the element name from num, e.g. num 2 finds myLED_PD2_Single in
                        // grid_PD_Single's namescope.
                        MyLED myLED_PD = this.grid_PD_Single.FindName("myLED_PD" + num + "_Single") as MyLED;
                        if (isAlarm)
                        {
                            myLED_PD.Red();
                        }
                        else
                        {
                            myLED_PD.Green();
                        }
                    }
                }));
            }
        }
    }
}
