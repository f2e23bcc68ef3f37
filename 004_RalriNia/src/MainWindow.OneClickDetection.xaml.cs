/*
 * Runs three jobs for the main window. It steps through the seven laser modules to reassign their
 * IDs, with a hardware-version callback moving the sequence forward. It switches the connection
 * inputs and wires up the laser-list callbacks. It builds the one-click detection report. The menu
 * handler asks for a save path and creates a MyReport. Write_Report then selects the main board
 * and each visible module in turn. For each one, Write_Report_Mod asks the shown panels to write
 * their sections into that shared report, and the handler saves it. Static flags such as isEnglish
 * and isDemo pick the message language and turn off mode switching.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using RalriNia.MyClass;
using DradaVan;
using RalriNia.UserCtrl;
using System.IO;
using System.Timers;
using System.Windows.Media.Animation;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using System.Windows.Controls;
using RalriNia.Tool;
namespace RalriNia
{
    using DradaVan = global::DradaVan.DradaVan;
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        #region 共有变量定义
        public static bool isAbridged_Monitor = false;

        public static bool HiddenPower = false;

        public static DradaVan.LogoType logoType = DradaVan.LogoType.TeldeDor;

        /// <summary>
        /// Passed to win_Running.Init when a laser is chosen from the list.
        /// </summary>
        public static DradaVan.UserType userType = DradaVan.UserType.Manufacturer;

        /// <summary>
        /// When true, report headers and result messages in this file are written in English;
        /// otherwise the Chinese strings are used.
        /// </summary>
        public static bool isEnglish = false;

        public static bool isDrawCharts = true;

        public static bool isEnable_Chiller = true;

        public static bool isEnable_Smart = true;

        public static bool isEnable_Smart_Client = false;

        public static bool isRecordCOMM = true;

        public static bool isRecordUser = true;

        public static string userInfo = "";

        static readonly object locker = new object();

        public static bool isDualWave = false;

        public static bool hidden_Wavelen = true;

        public static bool isMD = true;

        public static bool isS_Abridged = true;

        public static bool isCustom = false;

        /// <summary>
        /// When true, comboBox_Mode_SelectionChanged leaves the connection inputs exactly as they
        /// are.
        /// </summary>
        public static bool isDemo = false;

        public static bool isDebug = false;

        public static bool isOptical_Damage_Test = false;
        #endregion

        /// <summary>
        /// Moves the ID reset on to the next module, or finishes it after the last one. A null
        /// resetID_Num means the sequence is starting, so it begins at 1 with all seven modules
        /// marked not yet confirmed. A value below the dictionary count (7) is raised by one. At 7,
        /// ResetID_Over runs instead. For example, resetID_Num 3 becomes 4, so "Module_4" is
        /// parsed, opened and waited on.
        /// </summary>
        private void ResetNextModID()
        {
            DradaVan.ModuleEnum mod;
            if (resetID_Num == null)
            {
                resetID_Num = 1;
                dic_ResetID = new Dictionary<DradaVan.ModuleEnum, bool>() { { DradaVan.ModuleEnum.Module_1, false }, { DradaVan.ModuleEnum.Module_2, false }, { DradaVan.ModuleEnum.Module_3, false }, { DradaVan.ModuleEnum.Module_4, false }, { DradaVan.ModuleEnum.Module_5, false }, { DradaVan.ModuleEnum.Module_6, false }, { DradaVan.ModuleEnum.Module_7, false } };
            }
            else if (resetID_Num < dic_ResetID.Count)
            {
                resetID_Num = resetID_Num + 1;
            }
            else
            {
                ResetID_Over();
                return;
            }
            // Holds isWaitRestart true only while the opened module is being waited on below.
            this.isWaitRestart = true;
            mod = (DradaVan.ModuleEnum)Enum.Parse(typeof(DradaVan.ModuleEnum), "Module_" + resetID_Num.Value);
            FiberLaser.Open_SingleMod(mod);
            // Progress bar steps run through the Dispatcher because this method can run on the
            // callback's thread as well as the UI thread.
            this.Dispatcher.Invoke(new Action(() => { win_ResetID.myProgressBar1.Step(); }));
            // Polls once a second for up to 30 seconds. After that it moves on even if the module
            // never reported a hardware version, so the module stays false in dic_ResetID.
            for (int i = 0; i < 30; i++)
            {
                // Waits for the module opened here: the callback may already have moved
                // resetID_Num on to the next module or cleared it.
                if (dic_ResetID[mod])
                {
                    break;
                }
                System.Threading.Thread.Sleep(1000);
            }
            this.isWaitRestart = false;
            // After the wait, the main board gets an enable write and the opened module's ID is
            // broadcast to ALL, whether or not the module confirmed.
            FiberLaser.Write_Enable_BaseInfo_MB(DradaVan.ModuleEnum.MainCtrlBoard);
            FiberLaser.Write_ModuleID(DradaVan.ModuleEnum.ALL, mod);
            this.Dispatcher.Invoke(new Action(() => { win_ResetID.myProgressBar1.Step(); }));
            // Records when this module's ID write was sent.
            dt_ReserID = DateTime.Now;
        }

        /// <summary>
        /// Confirms the module being reset. It acts only when the reported version is positive, a
        /// reset is running, the reporting module matches Module_{resetID_Num}, and that module is
        /// not yet marked. A repeated report for the same module is therefore ignored. Once the
        /// module is marked, ResetNextModID is called from this callback, so opening the next
        /// module nests inside the previous module's 30-second wait.
        /// </summary>
        private void FiberLaser_CallBack_Hardware_Version(DradaVan.ModuleEnum mod, double value)
        {
            if (value > 0)
            {
                if (resetID_Num != null)
                {
                    var tempMod = (DradaVan.ModuleEnum)Enum.Parse(typeof(DradaVan.ModuleEnum), "Module_" + resetID_Num.Value);
                    if (mod == tempMod)
                    {
                        if (!dic_ResetID[mod])
                        {
                            dic_ResetID[mod] = true;
                            ResetNextModID();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Ends the ID reset. Removing both handlers and nulling resetID_Num makes late
        /// hardware-version reports do nothing. Closing all modules and clearing the flags hands
        /// control back to normal module switching. The per-module true/false results go to the
        /// reset window on the UI thread.
        /// </summary>
        private void ResetID_Over()
        {
            FiberLaser.CallBack_ModSwitches -= FiberLaser_CallBack_ModSwitches;
            FiberLaser.CallBack_Hardware_Version -= FiberLaser_CallBack_Hardware_Version;
            this.resetID_Num = null;
            FiberLaser.Close_AllMod();
            this.isResetID = false;
            this.firstModSwitch = true;
            this.Dispatcher.Invoke(new Action(() => { win_ResetID.Finished(dic_ResetID); }));
        }

        /// <summary>
        /// Enter in the password box runs the same connect handler as clicking the COM image, with
        /// null sender and arguments.
        /// </summary>
        private void txt_Password_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                image_COM_MouseDown(null, null);
            }
        }

        /// <summary>
        /// Shows only the input that matches the chosen connection mode: index 0 shows the COM port
        /// list, 1 shows the ZLAN list, and 2 shows the IP text box (its text selected for
        /// retyping). Any other index changes nothing. Each branch also sets the progress bar gap
        /// to 50.
        /// </summary>
        private void comboBox_Mode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isDemo)
            {
                if (comboBox_Mode.SelectedIndex == 0)
                {
                    myProgressBar1.GapTime = 50;
                    comboBox_COM.Visibility = Visibility.Visible;
                    comboBox_ZLAN.Visibility = Visibility.Collapsed;
                    txt_IP.Visibility = Visibility.Collapsed;
                    comboBox_COM.Focus();
                }
                else if (comboBox_Mode.SelectedIndex == 1)
                {
                    myProgressBar1.GapTime = 50;
                    comboBox_COM.Visibility = Visibility.Collapsed;
                    comboBox_ZLAN.Visibility = Visibility.Visible;
                    txt_IP.Visibility = Visibility.Collapsed;
                    comboBox_ZLAN.Focus();
                }
                else if (comboBox_Mode.SelectedIndex == 2)
                {
                    myProgressBar1.GapTime = 50;
                    comboBox_COM.Visibility = Visibility.Collapsed;
                    comboBox_ZLAN.Visibility = Visibility.Collapsed;
                    txt_IP.Visibility = Visibility.Visible;
                    txt_IP.Focus();
                    txt_IP.SelectAll();
                }
            }
        }

        /// <summary>
        /// Enter in the IP box connects the same way as Enter in the password box.
        /// </summary>
        private void txt_IP_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                image_COM_MouseDown(null, null);
            }
        }

        private void Menu_Laser_Manage_Click(object sender, RoutedEventArgs e)
        {

        }
        /// <summary>
        /// Drops the current laser and hides the running window when the list reports that laser
        /// deleted.
        /// </summary>
        private void Win_list_CallBack_DeleteLaser()
        {
            FiberLaser = null;
            win_Running.Hide();
        }

        /// <summary>
        /// Only the running window's name label changes, and the current laser object stays the
        /// same.
        /// </summary>
        private void Win_list_CallBack_ModifyLaser(string laserName)
        {
            win_Running.lb_LaserName.Content = laserName;
        }

        /// <summary>
        /// Makes the chosen laser current and initializes the running window with the global
        /// userType before showing it.
        /// </summary>
        private void Win_list_CallBack_InitLaser(DradaVan fiber, string laserName)
        {
            FiberLaser = fiber;
            win_Running.Init(FiberLaser, userType,false);
            win_Running.Show();
        }

        /// <summary>
        /// Produces the one-click detection report. Nothing happens without a laser and a selected
        /// module. The default file name uses the SN of ALL, or of MainCtrlBoard for a high-power
        /// laser; SN "X1" gives "Report_X1". The finally block runs even when the dialog is
        /// cancelled.
        /// </summary>
        private void Menu_One_Click_Detection_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (FiberLaser != null)
                {
                    if (FiberLaser.selectedMod != null)
                    {
                        DradaVan.ModuleEnum mod = DradaVan.ModuleEnum.ALL;
                        if (FiberLaser.myGroup == DradaVan.GroupEnum.High_Power_高功率)
                        {
                            mod = DradaVan.ModuleEnum.MainCtrlBoard;

                        }
                        // The dialog is created once and reused by later reports, with the xlsx
                        // and xls filters.
                        if (dlgSave_Report == null)
                        {
                            dlgSave_Report = new Microsoft.Win32.SaveFileDialog();
                            dlgSave_Report.Filter = "xlsx files (2007)|*.xlsx|xls files (2003)|*.xls";
                            dlgSave_Report.RestoreDirectory = true;
                        }
                        dlgSave_Report.FileName = "Report_" + FiberLaser.dic_Module[mod].SN;
                        if (dlgSave_Report.ShowDialog() == true)
                        {
                            win_Running.grid_Tip_Report.Visibility = Visibility.Visible;
                            // Lets the report tip draw before the long work that follows blocks
                            // the thread.
                            DoEvent();
                            myReport = new MyClass.MyReport(dlgSave_Report.FileName);

                            // dt_Start unset means the running window has not finished
                            // initializing, so the report is refused.
                            if (win_Running.dt_Start == null)
                            {
                                MessageBox.Show("初始化未完成，不能进行一键检测！");
                                win_Running.grid_Tip_Report.Visibility = Visibility.Collapsed;
                                return;
                            }
                            // Blocks until at least 20 seconds have passed since dt_Start. A
                            // report started 5 seconds after start waits about 15 more seconds.
                            while ((DateTime.Now - win_Running.dt_Start.Value).TotalSeconds < 20)
                            {

                            }
                            // reporting stays true for the whole write and is reset in finally.
                            this.reporting = true;
                            Write_Report();
                            myReport.Save();
                            // Success is judged only by whether the chosen file now exists after
                            // Save.
                            if (File.Exists(dlgSave_Report.FileName))
                            {
                                if (isEnglish)
                                {
                                    MessageBox.Show("Saved successfully!");
                                }
                                else
                                {
                                    MessageBox.Show("保存成功！");
                                }
                            }
                            else
                            {
                                if (isEnglish)
                                {
                                    MessageBox.Show("Save failed!");
                                }
                                else
                                {
                                    MessageBox.Show("保存失败！");
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                this.reporting = false;
                // A high-power laser is left with the main board selected and the header's module
                // combo on its first entry, whichever module the report loop ended on.
                if (FiberLaser.myGroup == DradaVan.GroupEnum.High_Power_高功率)
                {
                    FiberLaser.selectedMod = DradaVan.ModuleEnum.MainCtrlBoard;
                    win_Running.myHeader1.combo_Mod.SelectedIndex = 0;
                }
                win_Running.grid_Tip_Report.Visibility = Visibility.Collapsed;
                // The fast timer is started again on every exit path.
                timer_Fast.Start();
            }
        }

        /// <summary>
        /// Writes the four header rows and the section data for the currently selected module only,
        /// without switching modules.
        /// </summary>
        public void Write_Report1()
        {
            if (win_Running != null)
            {
                if (myReport != null)
                {
                    if (FiberLaser.selectedMod != null)
                    {
                        DradaVan.ModuleEnum mod = FiberLaser.selectedMod.Value;

                        if (isEnglish)
                        {
                            myReport.Add_File_Header(mod, "Export time:", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));
                            myReport.Add_File_Header(mod, "Application version:", win_Running.lb_Ver.Content.ToString());
                            myReport.Add_File_Header(mod, "User:", win_Running.lb_UserInfo.Content.ToString());
                            myReport.Add_File_Header(mod, "SN:", FiberLaser.dic_Module[mod].SN);
                        }
                        else
                        {
                            myReport.Add_File_Header(mod, "导出时间：", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));
                            myReport.Add_File_Header(mod, "上位机版本：", win_Running.lb_Ver.Content.ToString());
                            myReport.Add_File_Header(mod, "用户：", win_Running.lb_UserInfo.Content.ToString());
                            myReport.Add_File_Header(mod, "SN：", FiberLaser.dic_Module[mod].SN);
                        }

                        Write_Report_Mod();
                    }
                }
            }
        }

        /// <summary>
        /// Builds the full report. A mid-power laser writes headers under ALL and the sections of
        /// the current selection once. Other groups write the main board first, then every visible
        /// module, switching the laser to each before reading its panels.
        /// </summary>
        public void Write_Report()
        {
            if (win_Running != null)
            {
                if (myReport != null)
                {
                    if (FiberLaser.selectedMod != null)
                    {
                        if (FiberLaser.myGroup == DradaVan.GroupEnum.Mid_Power_中功率)
                        {
                            DradaVan.ModuleEnum mod = DradaVan.ModuleEnum.ALL;

                            if (isEnglish)
                            {
                                myReport.Add_File_Header(mod, "Export time:", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));
                                myReport.Add_File_Header(mod, "Application version:", win_Running.lb_Ver.Content.ToString());
                                myReport.Add_File_Header(mod, "User:", win_Running.lb_UserInfo.Content.ToString());
                                myReport.Add_File_Header(mod, "SN:", FiberLaser.dic_Module[mod].SN);
                            }
                            else
                            {
                                myReport.Add_File_Header(mod, "导出时间：", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));
                                myReport.Add_File_Header(mod, "上位机版本：", win_Running.lb_Ver.Content.ToString());
                                myReport.Add_File_Header(mod, "用户：", win_Running.lb_UserInfo.Content.ToString());
                                myReport.Add_File_Header(mod, "SN：", FiberLaser.dic_Module[mod].SN);
                            }

                            Write_Report_Mod();
                        }
                        else
                        {
                            // Runs before any switching, ahead of the PD and register windows
                            // being used in Write_Report_Mod.
                            win_Running.Init_PdSwitch_Register();
                            if (FiberLaser.selectedMod != DradaVan.ModuleEnum.MainCtrlBoard)
                            {
                                // Switches to the main board if needed. The code waits until
                                // SwitchingMod clears, pumps the UI, and pauses 10 seconds before
                                // the main board's panels are read.
                                FiberLaser.selectedMod = DradaVan.ModuleEnum.MainCtrlBoard;
                                while (FiberLaser.SwitchingMod)
                                {

                                }
                                DoEvent();
                                System.Threading.Thread.Sleep(10000);
                            }
                            #region 计数板公共部分
                            DradaVan.ModuleEnum mod = FiberLaser.selectedMod.Value;

                            if (isEnglish)
                            {
                                myReport.Add_File_Header(mod, "Export time:", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));
                                myReport.Add_File_Header(mod, "Application version:", win_Running.lb_Ver.Content.ToString());
                                myReport.Add_File_Header(mod, "User:", win_Running.lb_UserInfo.Content.ToString());
                                myReport.Add_File_Header(mod, "SN:", FiberLaser.dic_Module[mod].SN);
                            }
                            else
                            {
                                myReport.Add_File_Header(mod, "导出时间：", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));
                                myReport.Add_File_Header(mod, "上位机版本：", win_Running.lb_Ver.Content.ToString());
                                myReport.Add_File_Header(mod, "用户：", win_Running.lb_UserInfo.Content.ToString());
                                myReport.Add_File_Header(mod, "SN：", FiberLaser.dic_Module[mod].SN);
                            }

                            Write_Report_Mod();
                            #endregion

                            // Index 0 of the header's combo is skipped, and each later index i
                            // maps to Module_i. Entries that are hidden or are not ComboBoxItem
                            // are skipped. For example, a visible item at index 3 selects
                            // Module_3.
                            int index = 1;
                            while (index < win_Running.myHeader1.combo_Mod.Items.Count)
                            {
                                if (win_Running.myHeader1.combo_Mod.Items[index] is ComboBoxItem)
                                {
                                    ComboBoxItem item = win_Running.myHeader1.combo_Mod.Items[index] as ComboBoxItem;
                                    if (item.Visibility == Visibility.Visible)
                                    {
                                        string breakMod = "Module_" + index;
                                        mod = (DradaVan.ModuleEnum)Enum.Parse(typeof(DradaVan.ModuleEnum), breakMod);
                                        FiberLaser.selectedMod = mod;

                                        // FPGA modules also have the PD and register windows set
                                        // to index - 1; for Module_3 that is index 2.
                                        if (FiberLaser.IsFPGA(mod))
                                        {
                                            win_Running.win_PDs.combo_Mod.SelectedIndex = index - 1;
                                            win_Running.win_Register.combo_Mod.SelectedIndex = index - 1;
                                        }
                                        // Each module gets the same switch wait, UI pump and
                                        // 10-second pause as the main board before its sections
                                        // are written. Writing the full report therefore takes at
                                        // least 10 seconds per visible module.
                                        while (FiberLaser.SwitchingMod)
                                        {

                                        }
                                        DoEvent();
                                        System.Threading.Thread.Sleep(10000);
                                        Write_Report_Mod();
                                    }
                                }
                                index++;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Asks the running window's panels to add their sections for the selected module to
        /// myReport, in the order called here. Panels behind the Setting and Smart header buttons
        /// are included only when those buttons are visible. Error statistics for that module are
        /// added last.
        /// </summary>
        public void Write_Report_Mod()
        {
            if (win_Running != null)
            {
                if (myReport != null)
                {
                    if (FiberLaser.selectedMod != null)
                    {
                        if (FiberLaser.selectedMod == DradaVan.ModuleEnum.MainCtrlBoard)
                        {
                            if (win_Running.myHeader1.myHeaderButton_Setting.Visibility == Visibility.Visible)
                            {
                                win_Running.mySetting1.Write_Report(myReport);
                            }
                            // Main board: the dual-wave public panel replaces the standard one
                            // when IsMFMC_DW is true.
                            if (FiberLaser.IsMFMC_DW())
                            {
                                win_Running.myPublicPart_DW1.Write_Report(myReport);
                            }
                            else
                            {
                                win_Running.myPublicPart1.Write_Report(myReport);
                            }
                            win_Running.myMonitor1.Write_Report(myReport);
                            if (win_Running.myHeader1.myHeaderButton_Smart.Visibility == Visibility.Visible)
                            {
                                win_Running.mySmart_MB1.Write_Report(myReport);
                            }
                        }
                        else
                        {

                            // FPGA modules add the PD window (only when IsMFMC_10K_MFSC and
                            // Setting is visible) and the register window. Each window is shown
                            // just for its write and hidden again.
                            if (FiberLaser.IsFPGA(FiberLaser.selectedMod))
                            {
                                if (win_Running.myHeader1.myHeaderButton_Setting.Visibility == Visibility.Visible)
                                {
                                    win_Running.mySetting1.Write_Report(myReport);
                                }
                                if (win_Running.myHeader1.myHeaderButton_Setting.Visibility == Visibility.Visible)
                                {
                                    if (FiberLaser.IsMFMC_10K_MFSC())
                                    {
                                        win_Running.win_PDs.Show();
                                        win_Running.win_PDs.Write_Report(myReport);
                                        win_Running.win_PDs.Hide();
                                    }
                                }
                                win_Running.myPublicPart1.Write_Report(myReport);
                                win_Running.myMonitor1.Write_Report(myReport);
                                if (win_Running.myHeader1.myHeaderButton_Smart.Visibility == Visibility.Visible)
                                {
                                    win_Running.mySmart1.Write_Report(myReport);
                                }
                                if (win_Running.myHeader1.myHeaderButton_Setting.Visibility == Visibility.Visible)
                                {
                                    win_Running.win_Register.Show();
                                    win_Running.win_Register.Write_Report(myReport);
                                    win_Running.win_Register.Hide();
                                }
                            }
                            else
                            {
                                // Other modules write only the Setting, public and monitor
                                // sections.
                                if (win_Running.myHeader1.myHeaderButton_Setting.Visibility == Visibility.Visible)
                                {
                                    win_Running.mySetting1.Write_Report(myReport);
                                }
                                win_Running.myPublicPart1.Write_Report(myReport);
                                win_Running.myMonitor1.Write_Report(myReport);
                            }
                        }
                        // Runs for every selected module, including the main board.
                        myReport.Error_Statistics(FiberLaser.selectedMod.Value);
                    }
                }
            }
        }
    }
}
