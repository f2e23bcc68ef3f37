/*
 * Builds and adapts a laser monitoring panel. The constructor localizes labels, sets initial
 * indicator colours and hides the report button. FiberLaser_Init_FPGA_MB_CallBack reshapes the
 * motherboard sensor rows when MainCtrlBoard is the selected module, choosing a layout from the
 * init_FPGA_MB flag and the board version. ClearUI blanks the readings in six grids. The callback
 * makes its UI changes inside Dispatcher.Invoke, so they run on the UI thread while the caller
 * waits. A zero row height marks a layout as not yet applied, so each layout runs only while its
 * marker row is still collapsed.
 */
using DradaVan;
using RalriNia.Tool;
using System;
using System.ComponentModel;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using NPOI.HPSF;
using NPOI.POIFS.FileSystem;
using NPOI.SS.Util;

namespace RalriNia.AppCtrl
{
    using DradaVan = global::DradaVan.DradaVan;

    /// <summary>
    /// MyMonitor.xaml 的交互逻辑
    /// </summary>
    public partial class MyMonitor : UserControl
    {
        /// <summary>
        /// Read-only to callers; there is no setter, so the value only changes when code in this
        /// class writes laser_ON. The Category and Description attributes group and describe the
        /// property in a designer property grid.
        /// </summary>
        [Category("状态")]
        [Description("是否正在出光状态")]
        public bool Laser_ON
        {
            get { return laser_ON; }
        }

        /// <summary>
        /// Both events are null until something subscribes, so any code raising them has to allow
        /// for no subscribers.
        /// </summary>
        public event dLog log_CallBack;
        public event dAlarm Alarm_CallBack;

        /// <summary>
        /// Starts false, so Laser_ON reports false until the class sets this field.
        /// </summary>
        private bool laser_ON = false;
        private bool enable_DualWaveSet = false;
        /// <summary>
        /// Brushes are created once per control and reused instead of being allocated on every
        /// update. brush_Border_En, brush_DisEnable and brush_Border all use RGB 169,168,169 but
        /// are three separate instances.
        /// </summary>
        private SolidColorBrush brush_Gainsboro = new SolidColorBrush(Colors.Gainsboro);
        private SolidColorBrush brush_Border_DisEn = new SolidColorBrush(Color.FromArgb(255, 195, 195, 195));
        private SolidColorBrush brush_Border_En = new SolidColorBrush(Color.FromArgb(255, 169, 168, 169));
        private SolidColorBrush brush_Fg = new SolidColorBrush(Color.FromArgb(255, 87, 87, 87));
        /// <summary>
        /// A zero-length GridLength; assigning it to a row or column height collapses that row or
        /// column.
        /// </summary>
        private GridLength gridLen_Dis = new GridLength(0);
        private bool loaded = false;
        /// <summary>
        /// These nullable flags have three states: null until a value is known, then true or false.
        /// A null bool? never compares equal to true or false, so the first real reading always
        /// differs from the stored value.
        /// </summary>
        private bool? Air_COMM = null;
        private bool? Air_Alarm = null;
        private bool? Dehumidifier_COMM = null;
        private bool? Dehumidifier_Alarm = null;
        private bool? Dehumidifier_Working = null;
        private bool? Chiller_COMM = null;
        private bool? Chiller_Alarm = null;
        private bool? is_Lock = null;
        private bool enable_RTC = false;
        private SolidColorBrush brush_Green = new SolidColorBrush(Colors.Green);
        private SolidColorBrush brush_OrangeRed = new SolidColorBrush(Colors.OrangeRed);
        private SolidColorBrush brush_Orange = new SolidColorBrush(Colors.Orange);
        private SolidColorBrush brush_Black = new SolidColorBrush(Colors.Black);
        private SolidColorBrush brush_White = new SolidColorBrush(Colors.White);
        private SolidColorBrush brush_DisEnable = new SolidColorBrush(Color.FromRgb(169, 168, 169));
        private SolidColorBrush brush_Border = new SolidColorBrush(Color.FromRgb(169, 168, 169));
        private SolidColorBrush brush_Fore = new SolidColorBrush(Color.FromRgb(87, 87, 87));
        /// <summary>
        /// Fixed-size flag arrays: 24 entries for pumps and 12 for modules, all false at first. Any
        /// index outside 0 to 23 or 0 to 11 throws.
        /// </summary>
        private bool[] second_PumpSwitch = new bool[24];
        private bool[] second_ModSwitch = new bool[12];
        private bool? Chiller_Flow_High_Normal = null;
        private bool? Chiller_Flow_Low_Normal = null;
        /// <summary>
        /// Each window reference stays null until an instance is created and assigned.
        /// </summary>
        private Window_Lock window_Lock = null;
        private Win_LaserTip win_LaserTip = null;
        private Window_ClearSD window_ClearSD = null;
        /// <summary>
        /// Stays null until a time is assigned; no time is recorded here.
        /// </summary>
        private DateTime? lastCloseTipTime = null;
        /// <summary>
        /// Public, so code outside the control can read or set this time as well.
        /// </summary>
        public DateTime? dt_DoModSwitch = null;
        /// <summary>
        /// Starts empty; the buffer grows as text is appended.
        /// </summary>
        private StringBuilder data_Buf = new StringBuilder();

        public MyMonitor()
        {
            // Must run before anything else, because every named element used below is null until
            // the XAML has been loaded.
            InitializeComponent();
            // In English mode every visible caption is replaced, and several header widths, column
            // widths and margins change to fit the longer English text.
            if(MainWindow.isEnglish)
            {
                myGroupBox_Status.Text = "Status";
                myLED_COM.Text = "COMM";
                myLED_Alarm.Text = "Alarm";
                myLED_PowerRun.Text = "PS";
                myLED_Laser.Text = "Active";
                myLED_Red.Text = "Red LD";
                myLED_E_Stop.Text = "Emergency";
                myLED_Locked.Text = "Locked";
                myLED_Expire.Text = "Expirated";
                myLED_Ex_EN.Text = "Ex EN";
                myLED_Ex_PWM.Text = "Ex PWM";
                myLED_Ex_10V.Text = "Analog";
                myLED_Ex_Ctrl.Text = "EX Ctrl";
                // A wider group header and E-stop column, so the English captions fit without
                // clipping.
                myGroupBox_Status.HeaderWidth = 58;
                column_EStop.Width = new GridLength(120);
                myLED_SD.Text = "SD-Card";
                myLED_Air.Text = "Air";
                myLED_Dehumidifier.Text = "Dehumidifier";
                myLED_Dewed.Text = "Dewed";
                myLED_Chiller.Text = "Chiller";
                myLED_SafeLock.Text = "EX LOCK";
                myGroupBox_Alarm.HeaderWidth = 140;
                myGroupBox_Alarm.Text = "Monitor & Alarm";
                lb_power_1080.Content = "Power";
                lb_power_915.Content = "Power";
                lb_Pump.Content = "Pump";
                myLED_Curr.Text = "I(A)";
                myLED_Temp.Text = "T(℃)";
                lb_OnOff.Content = "Switch";
                myLED_MainValtage_Single.Text = "PS";
                lb_drv1.Content = "Driver NO.1";
                lb_drv2.Content = "Driver NO.2";
                lb_drv3.Content = "Driver NO.3";
                lb_drv4.Content = "Driver NO.4";
                // The negative left margin shifts each driver label 7 units to the left, leaving
                // room for the longer "Driver NO.x" text.
                lb_drv1.Margin = new Thickness(-7, 0, 0, 0);
                lb_drv2.Margin = new Thickness(-7, 0, 0, 0);
                lb_drv3.Margin = new Thickness(-7, 0, 0, 0);
                lb_drv4.Margin = new Thickness(-7, 0, 0, 0);
                myLED_RedCurr_Single.Text = "Red LD";
                myLED_Forward_Single.Text = "Forward Volt";
                myLED_Back_Single.Text = "Reflected Volt";
                myLED_WaterFlow_Single.Text = "Water Flow";
                myLED_QBHT_Single.Text = "QBH Temp";
                myLED_EWBT_Single.Text = "E-Cooling Temp";
                myLED_OWBT_Single.Text = "O-Cooling Temp";
                myLED_OMT_Single.Text = "OMT";
                myLED_OMH_Single.Text = "OMH";
                lb_Mod.Content = "Mod";
                myLED_Curr_Avg.Text = "Pump_I(A)";
                myLED_Temp_Avg.Text = "Pump_T(℃)";
                lb_Switch_Mod.Content = "Switch";
                myLED_MB_RTC.Text = "RTC Clock";
                myLED_MainValtage.Text = "PS";
                myLED_EWBT.Text = "E-Cooling Temp";
                myLED_OWBT.Text = "O-Cooling Temp";
                myLED_OMH.Text = "OMH";
                myLED_LaserError.Text = "LaserError";
                myLED_RedCurr.Text = "Red LD";
                myLED_CombinerForward.Text = "BC-Forward Volt";
                myLED_Forward_Mod.Text = "Forward Volt";
                myLED_Back.Text = "Reflected Volt";
                myLED_WaterFlow.Text = "Water Flow";
                myLED_Chiller_Flow_Low.Text = "Chiller Flow Low";
                myLED_Chiller_Flow_High.Text = "Chiller Flow High";
                myLED_Chiller_Low_Temp.Text = "Chiller Temp Low";
                myLED_Chiller_High_Temp.Text = "Chiller Temp High";
                myLED_QBHT.Text = "QBH Temp";
                myLED_MBT.Text = "EMT";
                myLED_MBH.Text = "EMH";
                myLED_CombinerT.Text = "BC-Temp";
                myLED_CombinerH.Text = "BC-Humi";
                myLED_CombinerWBT.Text = "BC-Cooling Temp";
                myLED_CombinerTemp1.Text = "BC-Temp1";
                myLED_CombinerTemp2.Text = "BC-Temp2";
                myLED_CPST.Text = "CPS Temp";
                myLED_Air_Temp.Text = "Air-Temp";
                myLED_Air_Humi.Text = "Air-Humi";
                myLED_DewTemp.Text = "Dew-Temp";
                myLED_Dehumidifier_Temp.Text = "Dehumidifier-Temp";
                myLED_Dehumidifier_Humi.Text = "Dehumidifier-Humi";
                // The three dew warning lines and the dew point prefix are set here. Tip1 also
                // gets font size 40, and the dew gap column is widened to 110.
                txt_Dew_Tip1.Text = "The laser has dewed!";
                txt_Dew_Tip2.Text = "The current dew point temperature is too high, do not repeatedly power on and off the laser.";
                txt_Dew_Tip3.Text = "Please keep the laser on for more than 15 minutes and wait for the dew point to return to normal.";
                txt_Dew_ValueLeft.Text = "（Current dew point Td：";
                column_DewGap.Width = new GridLength(110);
                txt_Dew_Tip1.FontSize = 40;
                myLED_CombinerT_Single.Text = "BC-Temp";
                myLED_WBT_Inlet.Text = "Cooling Inlet Temp";
                myLED_WBT_Outlet.Text = "Cooling Outlet Temp";
                myLED_SeedWBT_Inlet.Text = "MO-Cooling Inlet Temp";
                myLED_SeedWBT_Outlet.Text = "MO-Cooling Outlet Temp";

                // The first PD caption keeps "PD-SD1", and the remaining captions are numbered one
                // lower than their controls. For example, myLED_PD3_Single shows "PD2". The
                // Chinese branch uses the same numbering.
                myLED_PD1_Single.Text = "PD-SD1";
                myLED_PD2_Single.Text = "PD1";
                myLED_PD3_Single.Text = "PD2";
                myLED_PD4_Single.Text = "PD3";
                myLED_PD5_Single.Text = "PD4";
                myLED_PD6_Single.Text = "PD5";
                myLED_PD7_Single.Text = "PD6";
                myLED_PD8_Single.Text = "PD7";
                myLED_BoxT.Text = "EMT";
                myLED_BoxH.Text = "EMH";
                myLED_CPST1.Text = "CPS Temp1";
                myLED_CPST2.Text = "CPS Temp2";

                myLED_WBT_First.Text = "O-Cooling Temp1";
                myLED_WBT_Second.Text = "O-Cooling Temp2";

                myLED_PumpT_Second.Text = "Pump Temp";
                // The base info group gets a wider header, an inner margin and fixed widths for
                // the version, ID, MFG and date columns to fit the English captions.
                myGroupBox_BaseInfo.HeaderWidth = 82;
                grid_BaseInfo.Margin = new Thickness(45, 30, 30, 12);
                column_Ver.Width = new GridLength(72);
                column_ID.Width = new GridLength(56);
                column_MFG.Width = new GridLength(60);
                column_Date.Width = new GridLength(45);
                myGroupBox_BaseInfo.Text = "Base Info";
                lb_VerHard.Content = "Hardware";
                lb_VerMCU.Content = "MCU";
                lb_VerFPGA.Content = "FPGA";
                lb_Model.Content = "Model";
                lb_ID.Content = "ID";
                lb_MFG.Content = "MFG";
                lb_Expiration_Date.Content = "Exp";
                lb_Machine_Date.Content = "Date";
                lb_Machine_Time.Content = "Time";
                lb_RunTime_Total.Content = "AccRun";
                lb_RunTime_This.Content = "Run";
                lb_OutputTime_Total.Content = "AccEmit";
                lb_OutputTime_This.Content = "Emit";
                lb_Bus_System.Content = "SYS";
                lb_Bus_Mode.Content = "Mode";
                lb_Bus_State.Content = "State";
            }
            else
            {
                // The Chinese branch sets only these captions; every other control keeps the text
                // given in the XAML.
                myLED_PD1_Single.Text = "PD-SD1";
                myLED_PD2_Single.Text = "PD1电压";
                myLED_PD3_Single.Text = "PD2电压";
                myLED_PD4_Single.Text = "PD3电压";
                myLED_PD5_Single.Text = "PD4电压";
                myLED_PD6_Single.Text = "PD5电压";
                myLED_PD7_Single.Text = "PD6电压";
                myLED_PD8_Single.Text = "PD7电压";
                myLED_CPST1.Text = "剥模器温度1";
                myLED_CPST2.Text = "剥模器温度2";
                myLED_WBT_First.Text = "光水冷板温度1";
                myLED_WBT_Second.Text = "光水冷板温度2";

                myLED_PumpT_Second.Text = "泵源温度";
            }

            // In English this writes the same "EMT"/"EMH" captions again. In Chinese it is the
            // only place where the two motherboard temperature and humidity captions are set.
            if(MainWindow.isEnglish)
            {
                myLED_MBT.Text = "EMT";
                myLED_MBH.Text = "EMH";
            }
            else
            {
                myLED_MBT.Text = "电模块温度";
                myLED_MBH.Text = "电模块湿度";
            }

            // These bars and LEDs start green before any data arrives, so the panel shows a normal
            // state rather than an undefined one.
            bar_CombinerTemp1.Green();
            bar_CombinerTemp2.Green();
            myLED_Air_Temp.Green();
            myLED_Air_Humi.Green();
            myLED_DewTemp.Green();
            myLED_Dehumidifier_Temp.Green();
            myLED_Dehumidifier_Humi.Green();

            Exchange_Pump();

            // When wavelengths are hidden, the two channel labels read "Center" and "Ring" instead
            // of their XAML text.
            if (MainWindow.hidden_Wavelen)
            {
                lb_1080nm.Content = "Center";
                lb_915nm.Content = "Ring";
            }

            // Hidden, unlike Collapsed, keeps the button's space in the layout, so the surrounding
            // controls do not move.
            myEditButton_Report.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// 在数据解析完成的回调中，创建多行示波器界面
        /// </summary>
        private void FiberLaser_Init_FPGA_MB_CallBack()
        {
            // Layout depends on the selected module and its versions, so nothing changes until
            // FiberLaser exists, a module is selected and that module is MainCtrlBoard.
            if (this.FiberLaser == null)
                return;

            if (this.FiberLaser.selectedMod == null)
                return;

            if (this.FiberLaser.selectedMod.Value != DradaVan.ModuleEnum.MainCtrlBoard)
                return;

            // Set when the MainCtrlBoard version string at index 2 exists, or when the numeric MainCtrlBoard version at
            // index 2 is at least 6.19 (6.18 leaves it false, 6.19 sets it). A present string wins
            // without any numeric check.
            bool mcVersionEnable = false;  //满足条件表示满足大于等于V6.19
            // The same module key is used for the version lookups below and for both
            // MB_Version_Enable range checks.
            DradaVan.ModuleEnum mod = DradaVan.ModuleEnum.MainCtrlBoard;
            // Only index 2 of the version string entry is tested. Any non-null string there, even
            // one that does not parse as a number, enables the newer layouts.
            if (this.FiberLaser.dic_VersionStr[mod][2] != null)
            {
                mcVersionEnable = true;
            }
            else
            {
                if (this.FiberLaser.dic_Version[mod] != null)
                {
                    if (this.FiberLaser.dic_Version[mod][2] != null)
                    {
                        // The null checks come first, so this lifted comparison always sees a
                        // value. For example, 6.2 passes and 6.1 does not.
                        if (this.FiberLaser.dic_Version[mod][2] >= 6.19)
                        {
                            mcVersionEnable = true;
                        }
                    }
                }
            }

            // With neither the FPGA motherboard data nor a new enough MainCtrlBoard version, the panel keeps
            // its current layout.
            if (this.FiberLaser.init_FPGA_MB == false && mcVersionEnable == false)
            {
                return;
            }

            // FPGA motherboard data without the newer version: the compact 20-unit layout with
            // motherboard temperature and humidity rows, and no air, dew or dehumidifier rows.
            if (this.FiberLaser.init_FPGA_MB == true && mcVersionEnable == false)
            {
                this.Dispatcher.Invoke(() =>
                {
                    // Zero height on the motherboard temperature row means this layout has not
                    // been applied yet. Once it is 20, later calls with the same inputs change
                    // nothing.
                    if (row_MB_MBT.Height.Value == 0.0) //如果示波器没有布局，就去布局
                    {
                        row_MB_QBHT.Height = new GridLength(20);
                        row_MB_MBT.Height = new GridLength(20);
                        row_MB_MBH.Height = new GridLength(20);
                        row_MB_CombinerT.Height = new GridLength(20);
                        row_MB_CombinerH.Height = new GridLength(20);
                        row_MB_CombinerWBT.Height = new GridLength(20);
                        row_MB_CombinerT1.Height = new GridLength(20);

                        // Exactly one of the second combiner temperature row and the CPS
                        // temperature row is shown. Its label is hidden together with the combiner
                        // row, so no caption is left floating over a collapsed row.
                        if (this.FiberLaser.IsMFMC_10K_MFSC())
                        {
                            row_MB_CombinerT2.Height = new GridLength(0);
                            lb_CombinerTemp2.Visibility = Visibility.Hidden;
                            row_MB_CPST.Height = new GridLength(20);
                        }
                        else
                        {
                            row_MB_CombinerT2.Height = new GridLength(20);
                            lb_CombinerTemp2.Visibility = Visibility.Visible;
                            row_MB_CPST.Height = new GridLength(0);
                        }

                        // The environment rows stay collapsed in this layout, so any environment
                        // readings shown elsewhere in the class have no visible row here.
                        row_MB_Air_Temp.Height = new GridLength(0);
                        row_MB_Air_Humi.Height = new GridLength(0);
                        row_MB_DewTemp.Height = new GridLength(0);
                        row_MB_Dehumidifier_Temp.Height = new GridLength(0);
                        row_MB_Dehumidifier_Humi.Height = new GridLength(0);
                    }
                });
            }
            else if (this.FiberLaser.init_FPGA_MB == false && mcVersionEnable == true)
            {
                // Newer version without FPGA motherboard data: the motherboard temperature and
                // humidity rows are removed and the environment rows are added. The dew point row
                // height is the marker, because this layout is the one that makes it nonzero.
                this.Dispatcher.Invoke(() =>
                {
                    if (row_MB_DewTemp.Height.Value == 0.0) //如果示波器没有布局，就去布局
                    {
                        // Smaller LEDs (15), thinner margins and 12-point labels let more rows
                        // share the same area.
                        double base_Size = 15;
                        myLED_QBHT.LED_Size = base_Size;
                        myLED_CombinerT.LED_Size = base_Size;
                        myLED_CombinerH.LED_Size = base_Size;
                        myLED_CombinerWBT.LED_Size = base_Size;
                        myLED_CombinerTemp1.LED_Size = base_Size;
                        myLED_CombinerTemp2.LED_Size = base_Size;
                        myLED_CPST.LED_Size = base_Size;
                        myLED_Air_Temp.LED_Size = base_Size;
                        myLED_Air_Humi.LED_Size = base_Size;
                        myLED_DewTemp.LED_Size = base_Size;
                        myLED_Dehumidifier_Temp.LED_Size = base_Size;
                        myLED_Dehumidifier_Humi.LED_Size = base_Size;

                        // One Thickness value is assigned to every LED; Thickness is a struct, so
                        // each control stores its own copy.
                        Thickness x = new Thickness(0, 1, 0, 1);
                        myLED_QBHT.Margin = x;
                        myLED_CombinerT.Margin = x;
                        myLED_CombinerH.Margin = x;
                        myLED_CombinerWBT.Margin = x;
                        myLED_CombinerTemp1.Margin = x;
                        myLED_CombinerTemp2.Margin = x;
                        myLED_CPST.Margin = x;
                        myLED_Air_Temp.Margin = x;
                        myLED_Air_Humi.Margin = x;
                        myLED_DewTemp.Margin = x;
                        myLED_Dehumidifier_Temp.Margin = x;
                        myLED_Dehumidifier_Humi.Margin = x;

                        double text_Size = 12;
                        lb_QBHT.FontSize = text_Size;
                        lb_CombinerT.FontSize = text_Size;
                        lb_CombinerH.FontSize = text_Size;
                        lb_CombinerWBT.FontSize = text_Size;
                        lb_CombinerTemp1.FontSize = text_Size;
                        lb_CombinerTemp2.FontSize = text_Size;
                        lb_CPST.FontSize = text_Size;
                        lb_Air_Temp.FontSize = text_Size;
                        lb_Air_Humi.FontSize = text_Size;
                        lb_DewTemp.FontSize = text_Size;
                        lb_Dehumidifier_Temp.FontSize = text_Size;
                        lb_Dehumidifier_Humi.FontSize = text_Size;

                        // Rows are 17.5 tall. Five fixed rows, one combiner or CPS row and three
                        // environment rows make nine visible rows, 157.5 units in total.
                        double with_removeMBT = 17.5;
                        row_MB_QBHT.Height = new GridLength(with_removeMBT);
                        // These two rows are collapsed here, so if init_FPGA_MB later becomes
                        // true, the zero height on the motherboard temperature row lets the
                        // combined layout below run.
                        row_MB_MBT.Height = new GridLength(0);
                        row_MB_MBH.Height = new GridLength(0);
                        row_MB_CombinerT.Height = new GridLength(with_removeMBT);
                        row_MB_CombinerH.Height = new GridLength(with_removeMBT);
                        row_MB_CombinerWBT.Height = new GridLength(with_removeMBT);
                        row_MB_CombinerT1.Height = new GridLength(with_removeMBT);
                       
                        if (this.FiberLaser.IsMFMC_10K_MFSC())
                        {
                            row_MB_CombinerT2.Height = new GridLength(0);
                            lb_CombinerTemp2.Visibility = Visibility.Hidden;
                            row_MB_CPST.Height = new GridLength(with_removeMBT);
                        }
                        else
                        {
                            row_MB_CombinerT2.Height = new GridLength(with_removeMBT);
                            lb_CombinerTemp2.Visibility = Visibility.Visible;
                            row_MB_CPST.Height = new GridLength(0);
                        }

                        // For MainCtrlBoard V9 up to V9.99 (for example 9.5, but not 10.0) the dehumidifier
                        // temperature and humidity replace the air readings. The dew point row is
                        // shown in both cases.
                        if (this.FiberLaser.MB_Version_Enable(mod, 9, 9.99))  //满足条件表示满足大于等于V9且小于等于V9.99
                        {
                            row_MB_Air_Temp.Height = new GridLength(0);
                            row_MB_Air_Humi.Height = new GridLength(0);
                            row_MB_DewTemp.Height = new GridLength(with_removeMBT);
                            row_MB_Dehumidifier_Temp.Height = new GridLength(with_removeMBT);
                            row_MB_Dehumidifier_Humi.Height = new GridLength(with_removeMBT);
                        }
                        else
                        {
                            row_MB_Air_Temp.Height = new GridLength(with_removeMBT);
                            row_MB_Air_Humi.Height = new GridLength(with_removeMBT);
                            row_MB_DewTemp.Height = new GridLength(with_removeMBT);
                            row_MB_Dehumidifier_Temp.Height = new GridLength(0);
                            row_MB_Dehumidifier_Humi.Height = new GridLength(0);
                        }
                    }
                });
            }
            else if (this.FiberLaser.init_FPGA_MB == true && mcVersionEnable == true)
            {
                // Both sources present: this layout runs if either marker row is still collapsed.
                // That covers a panel already laid out by either of the branches above, each of
                // which leaves one marker at zero.
                this.Dispatcher.Invoke(() =>
                {
                    if (row_MB_MBT.Height.Value == 0.0 || row_MB_DewTemp.Height.Value == 0.0) //如果示波器没有布局，就去布局
                    {
                        // The progress grid is moved and given a fixed height of 170 so it sits
                        // beside the longer list of rows.
                        grid_MB_Progress.Margin = new Thickness(715, 155, 0, 0);
                        grid_MB_Progress.Height = 170;

                        // Fourteen LEDs, including the two motherboard ones, get size 14 and text
                        // size 13 so that eleven rows fit where nine did before.
                        double base_Size = 14;
                        myLED_QBHT.LED_Size = base_Size;
                        myLED_MBT.LED_Size = base_Size;
                        myLED_MBH.LED_Size = base_Size;
                        myLED_CombinerT.LED_Size = base_Size;
                        myLED_CombinerH.LED_Size = base_Size;
                        myLED_CombinerWBT.LED_Size = base_Size;
                        myLED_CombinerTemp1.LED_Size = base_Size;
                        myLED_CombinerTemp2.LED_Size = base_Size;
                        myLED_CPST.LED_Size = base_Size;
                        myLED_Air_Temp.LED_Size = base_Size;
                        myLED_Air_Humi.LED_Size = base_Size;
                        myLED_DewTemp.LED_Size = base_Size;
                        myLED_Dehumidifier_Temp.LED_Size = base_Size;
                        myLED_Dehumidifier_Humi.LED_Size = base_Size;

                        double text_Font_Size = 13;
                        myLED_QBHT.TextFontSize = text_Font_Size;
                        myLED_MBT.TextFontSize = text_Font_Size;
                        myLED_MBH.TextFontSize = text_Font_Size;
                        myLED_CombinerT.TextFontSize = text_Font_Size;
                        myLED_CombinerH.TextFontSize = text_Font_Size;
                        myLED_CombinerWBT.TextFontSize = text_Font_Size;
                        myLED_CombinerTemp1.TextFontSize = text_Font_Size;
                        myLED_CombinerTemp2.TextFontSize = text_Font_Size;
                        myLED_CPST.TextFontSize = text_Font_Size;
                        myLED_Air_Temp.TextFontSize = text_Font_Size;
                        myLED_Air_Humi.TextFontSize = text_Font_Size;
                        myLED_DewTemp.TextFontSize = text_Font_Size;
                        myLED_Dehumidifier_Temp.TextFontSize = text_Font_Size;
                        myLED_Dehumidifier_Humi.TextFontSize = text_Font_Size;

                        Thickness LED_Margin = new Thickness(0, 1, 0, 1);
                        myLED_QBHT.Margin = LED_Margin;
                        myLED_MBT.Margin = LED_Margin;
                        myLED_MBH.Margin = LED_Margin;
                        myLED_CombinerT.Margin = LED_Margin;
                        myLED_CombinerH.Margin = LED_Margin;
                        myLED_CombinerWBT.Margin = LED_Margin;
                        myLED_CombinerTemp1.Margin = LED_Margin;
                        myLED_CombinerTemp2.Margin = LED_Margin;
                        myLED_CPST.Margin = LED_Margin;
                        myLED_Air_Temp.Margin = LED_Margin;
                        myLED_Air_Humi.Margin = LED_Margin;
                        myLED_DewTemp.Margin = LED_Margin;
                        myLED_Dehumidifier_Temp.Margin = LED_Margin;
                        myLED_Dehumidifier_Humi.Margin = LED_Margin;

                        double text_Size = 12;
                        lb_QBHT.FontSize = text_Size;
                        lb_MBT.FontSize = text_Size;
                        lb_MBH.FontSize = text_Size;
                        lb_CombinerT.FontSize = text_Size;
                        lb_CombinerH.FontSize = text_Size;
                        lb_CombinerWBT.FontSize = text_Size;
                        lb_CombinerTemp1.FontSize = text_Size;
                        lb_CombinerTemp2.FontSize = text_Size;
                        lb_CPST.FontSize = text_Size;
                        lb_Air_Temp.FontSize = text_Size;
                        lb_Air_Humi.FontSize = text_Size;
                        lb_DewTemp.FontSize = text_Size;
                        lb_Dehumidifier_Temp.FontSize = text_Size;
                        lb_Dehumidifier_Humi.FontSize = text_Size;

                        // Negative top and bottom label margins (-7 and -5) let each 12-point
                        // caption overlap its row edges instead of pushing the row taller.
                        Thickness lb_Margin = new Thickness(8, -7, 0, -5);
                        lb_QBHT.Margin = lb_Margin;
                        lb_MBT.Margin = lb_Margin;
                        lb_MBH.Margin = lb_Margin;
                        lb_CombinerT.Margin = lb_Margin;
                        lb_CombinerH.Margin = lb_Margin;
                        lb_CombinerWBT.Margin = lb_Margin;
                        lb_CombinerTemp1.Margin = lb_Margin;
                        lb_CombinerTemp2.Margin = lb_Margin;
                        lb_CPST.Margin = lb_Margin;
                        lb_Air_Temp.Margin = lb_Margin;
                        lb_Air_Humi.Margin = lb_Margin;
                        lb_DewTemp.Margin = lb_Margin;
                        lb_Dehumidifier_Temp.Margin = lb_Margin;
                        lb_Dehumidifier_Humi.Margin = lb_Margin;

                        // Rows are 15.5 tall. Seven fixed rows, one combiner or CPS row and three
                        // environment rows make eleven visible rows, 170.5 units in total.
                        double with_removeMBT = 15.5;
                        row_MB_QBHT.Height = new GridLength(with_removeMBT);
                        row_MB_MBT.Height = new GridLength(with_removeMBT);
                        row_MB_MBH.Height = new GridLength(with_removeMBT);
                        row_MB_CombinerT.Height = new GridLength(with_removeMBT);
                        row_MB_CombinerH.Height = new GridLength(with_removeMBT);
                        row_MB_CombinerWBT.Height = new GridLength(with_removeMBT);
                        row_MB_CombinerT1.Height = new GridLength(with_removeMBT);

                        if (this.FiberLaser.IsMFMC_10K_MFSC())
                        {
                            row_MB_CombinerT2.Height = new GridLength(0);
                            lb_CombinerTemp2.Visibility = Visibility.Hidden;
                            row_MB_CPST.Height = new GridLength(with_removeMBT);
                        }
                        else
                        {
                            row_MB_CombinerT2.Height = new GridLength(with_removeMBT);
                            lb_CombinerTemp2.Visibility = Visibility.Visible;
                            row_MB_CPST.Height = new GridLength(0);
                           
                        }
                      

                        // The same V9 to V9.99 rule as the MainCtrlBoard-only case, so both layouts pick the
                        // same environment rows.
                        if (this.FiberLaser.MB_Version_Enable(mod, 9, 9.99))  //满足条件表示满足大于等于V9且小于等于V9.99
                        {
                            row_MB_Air_Temp.Height = new GridLength(0);
                            row_MB_Air_Humi.Height = new GridLength(0);
                            row_MB_DewTemp.Height = new GridLength(with_removeMBT);
                            row_MB_Dehumidifier_Temp.Height = new GridLength(with_removeMBT);
                            row_MB_Dehumidifier_Humi.Height = new GridLength(with_removeMBT);
                        }
                        else
                        {
                            row_MB_Air_Temp.Height = new GridLength(with_removeMBT);
                            row_MB_Air_Humi.Height = new GridLength(with_removeMBT);
                            row_MB_DewTemp.Height = new GridLength(with_removeMBT);
                            row_MB_Dehumidifier_Temp.Height = new GridLength(0);
                            row_MB_Dehumidifier_Humi.Height = new GridLength(0);
                        }
                    }
                });
            }
        }


        /// <summary>
        /// Resets five grids of text boxes to empty strings and the temperature and humidity grid's
        /// bars and labels to 0 and "NaN". The order of the six calls does not matter, because each
        /// touches only its own grid.
        /// </summary>
        public void ClearUI()
        {
            ClearUI(this.grid_IT, UiType.TextBox);
            ClearUI(this.grid_6000_IT, UiType.TextBox);
            ClearUI(this.grid_MainPower_Single, UiType.TextBox);
            ClearUI(this.grid_PD_Single, UiType.TextBox);
            // This grid is cleared as bars and labels, so any text boxes inside it are left
            // unchanged. The other five grids clear only text boxes, leaving their labels as they
            // are.
            ClearUI(this.grid_TempHumi_Single, UiType.BarAndLabel);
            ClearUI(this.grid_BaseInfo, UiType.TextBox);
        }

        /// <summary>
        /// Walks the grid's children once and changes only elements matching the requested kind. A
        /// UiType value other than TextBox or BarAndLabel matches nothing and changes nothing.
        /// </summary>
        private void ClearUI(Grid grid, UiType type)
        {
            // Only direct children of the grid are visited. A text box or bar placed inside a
            // nested panel or border is not reached.
            foreach (UIElement e in grid.Children)
            {
                if (type == UiType.TextBox)
                {
                    if (e is TextBox)
                    {
                        TextBox txtBox = (TextBox)e;
                        // An empty string rather than null, so the box shows nothing and its Text
                        // stays non-null for later reads.
                        txtBox.Text = "";
                    }
                }
                else if (type == UiType.BarAndLabel)
                {
                    if(e is UserCtrl.MyTemperatureBar)
                    {
                        UserCtrl.MyTemperatureBar bar = (UserCtrl.MyTemperatureBar)e;
                        // The bar's value is set to zero, so it shows an empty reading rather than
                        // the last value received.
                        bar.Value = 0;
                    }
                    else if(e is Label)
                    {
                        Label label = (Label)e;
                        // The label shows the text "NaN", so a cleared reading is visibly
                        // different from a real reading of zero.
                        label.Content = "NaN";
                    }
                }
            }
        }
    }
}
