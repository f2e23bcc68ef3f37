/*
 * Builds and resets the monitor panel of a partial WPF UserControl. The constructor relabels the
 * controls in English when MainWindow.isEnglish is set, or sets a few Chinese sensor labels
 * otherwise. It then hides or auto-sizes the main-board monitoring rows.
 * FiberLaser_Init_FPGA_MB_CallBack later gives those rows a fixed 20 px height on the UI thread.
 * ClearUI blanks the text boxes and resets the temperature bars and labels in six grids, and the
 * fields hold brushes, switch flags and window references for the rest of the class.
 */
using DevExpress.Xpf.Charts;
using DradaVan;
using NPOI.Util;
using System;
using System.Drawing.Imaging;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using System.Xml.Schema;

namespace RalriNia.UserCtrl
{
    /// <summary>
    /// MyMonitor_TestB.xaml 的交互逻辑
    /// </summary>
    public partial class MyMonitor_TestB : UserControl
    {

        private bool laser_ON = false;

        /// <summary>
        /// Brushes share one instance per field. brush_Border_En (0xA9, 0xA8, 0xA9),
        /// brush_DisEnable and brush_Border all hold the same colour, 169/168/169, and brush_Fg
        /// matches brush_Fore at 87/87/87.
        /// </summary>
        private SolidColorBrush brush_Gainsboro = new SolidColorBrush(Colors.Gainsboro);
        private SolidColorBrush brush_Border_DisEn = new SolidColorBrush(Color.FromArgb(0x0FF, 0xC3, 0xC3, 0xC3));
        private SolidColorBrush brush_Border_En = new SolidColorBrush(Color.FromArgb(0x0FF, 0xA9, 0xA8, 0xA9));
        private SolidColorBrush brush_Fg = new SolidColorBrush(Color.FromArgb(0x0FF, 0x57, 0x57, 0x57));
        /// <summary>
        /// A nullable bool, so it has three states: null, true and false. It starts as null.
        /// </summary>
        private Nullable<Boolean> is_Lock = null;
        private SolidColorBrush brush_Green = new SolidColorBrush(Colors.Green);
        private SolidColorBrush brush_OrangeRed = new SolidColorBrush(Colors.OrangeRed);
        private SolidColorBrush brush_Black = new SolidColorBrush(Colors.Black);
        private SolidColorBrush brush_White = new SolidColorBrush(Colors.White);
        private SolidColorBrush brush_DisEnable = new SolidColorBrush(Color.FromRgb(169, 168, 169));
        private SolidColorBrush brush_Border = new SolidColorBrush(Color.FromRgb(169, 168, 169));
        private SolidColorBrush brush_Fore = new SolidColorBrush(Color.FromRgb(87, 87, 87));



        //从机控制信息
        private bool[] second_PumpSwitch = new bool[24];
        /// <summary>
        /// One flag per slave pump (24) and per module (12), all false at construction.
        /// </summary>
        private bool[] second_ModSwitch = new bool[12];

        //处理窗口
        private Window_Lock window_Lock = null;
        /// <summary>
        /// Both window references start as null.
        /// </summary>
        private Window_ClearSD window_ClearSD = null;

        /// <summary>
        /// Null until a time is stored.
        /// </summary>
        private DateTime? lastCloseTipTime = null;

        public DateTime? dt_DoModSwitch = null;

        /// <summary>
        /// One buffer is kept for the control's whole lifetime, so its content carries over between
        /// uses.
        /// </summary>
        private StringBuilder data_Buf = new StringBuilder();

        public MyMonitor_TestB()
        {
            // This must run first, because every named control used below is created by the XAML
            // it loads.
            InitializeComponent();
            // The language flag is read once, here, so switching MainWindow.isEnglish after
            // construction does not relabel this control.
            if (MainWindow.isEnglish)
            {
                myGroupBox_Status.Text = "Status"; myLED_COM.Text = "COMM"; myLED_Alarm.Text = "Alarm"; myLED_PowerRun.Text = "PS";
                myLED_Laser.Text = "Active"; myLED_Red.Text = "Red LD"; myLED_E_Stop.Text = "Emergency"; myLED_Locked.Text = "Locked";
                myLED_Expire.Text = "Expirated"; myLED_Ex_EN.Text = "Ex EN"; myLED_Ex_PWM.Text = "Ex PWM"; myLED_Ex_10V.Text = "Analog"; myLED_Ex_Ctrl.Text = "EX Ctrl";
                // Header width and the E-Stop column width are set as fixed values together with
                // the English texts.
                myGroupBox_Status.HeaderWidth = 58; column_EStop.Width = new GridLength(120);

                myGroupBox_Alarm.HeaderWidth = 140; myGroupBox_Alarm.Text = "Monitor & Alarm"; lb_Pump.Content = "Pump";
                myLED_Curr.Text = "I(A)"; myLED_Temp.Text = "T(℃)"; lb_OnOff.Content = "Switch";
                myLED_MainValtage_Single.Text = "PS"; ;
                lb_drv1.Content = "Driver NO.1"; lb_drv2.Content = "Driver NO.2"; lb_drv3.Content = "Driver NO.3"; lb_drv4.Content = "Driver NO.4";
                // A -7 left margin moves each of the four driver labels 7 units to the left.
                lb_drv1.Margin = new Thickness(-7, 0, 0, 0); lb_drv2.Margin = new Thickness(-7, 0, 0, 0);
                lb_drv3.Margin = new Thickness(-7, 0, 0, 0); lb_drv4.Margin = new Thickness(-7, 0, 0, 0);
                myLED_RedCurr_Single.Text = "Red LD"; myLED_Forward_Single.Text = "Forward Volt"; myLED_Back_Single.Text = "Reflected Volt";

                myLED_WaterFlow_Single.Text = "Water Flow"; myLED_QBHT_Single.Text = "QBH Temp";
                myLED_EWBT_Single.Text = "E-Cooling Temp"; myLED_OWBT_Single.Text = "O-Cooling Temp";
                myLED_OMT_Single.Text = "OMT"; myLED_OMH_Single.Text = "OMH";


                lb_Mod.Content = "Mod"; myLED_Curr_Avg.Text = "I_Max(A)"; myLED_Temp_Avg.Text = "T_Max(℃)";
                lb_Switch_Mod.Content = "Switch"; myLED_MainValtage.Text = "PS";
                myLED_EWBT.Text = "E-Cooling Temp"; myLED_OWBT.Text = "O-Cooling Temp";
                myLED_OMH.Text = "OMH";
                myLED_LaserError.Text = "LaserError"; myLED_RedCurr.Text = "Red LD"; myLED_CombinerForward.Text = "BC-Forward Volt";
                myLED_Forward_Mod.Text = "Forward Volt"; myLED_Back.Text = "Reflected Volt";
                myLED_WaterFlow.Text = "Water Flow"; myLED_QBHT.Text = "QBH Temp"; myLED_MBT.Text = "EMT"; myLED_MBH.Text = "EMH";
                myLED_CombinerT.Text = "BC-Temp"; myLED_CombinerH.Text = "BC-Humi"; myLED_CombinerWBT.Text = "BC-Cooling Temp";
                myLED_CombinerTemp1.Text = "BC-Temp1"; myLED_CombinerTemp2.Text = "BC-Temp2";

                myLED_CombinerT_Single.Text = "BC-Temp";
                myLED_WBT_Inlet.Text = "Cooling Inlet Temp"; myLED_WBT_Outlet.Text = "Cooling Outlet Temp";
                myLED_SeedWBT_Inlet.Text = "MO-Cooling Inlet Temp"; myLED_SeedWBT_Outlet.Text = "MO-Cooling Outlet Temp";
                // The first PD LED shows PD-SD1, so each later LED shows a number one lower than
                // its name: myLED_PD2_Single shows "PD1", and myLED_PD8_Single shows "PD7".
                myLED_PD1_Single.Text = "PD-SD1"; myLED_PD2_Single.Text = "PD1"; myLED_PD3_Single.Text = "PD2"; myLED_PD4_Single.Text = "PD3";
                myLED_PD5_Single.Text = "PD4"; myLED_PD6_Single.Text = "PD5"; myLED_PD7_Single.Text = "PD6"; myLED_PD8_Single.Text = "PD7";
                myLED_BoxT.Text = "EMT"; myLED_BoxH.Text = "EMH";
                myLED_CPST1.Text = "CPS Temp1"; myLED_CPST2.Text = "CPS Temp2"; myLED_WBT_First.Text = "O-Cooling Temp1";
                myLED_WBT_Second.Text = "O-Cooling Temp2"; myLED_PumpT_Second.Text = "Pump Temp";

                myGroupBox11.HeaderWidth = 82; grid_BaseInfo.Margin = new Thickness(45, 30, 30, 12); column_ID.Width = new GridLength(56);
                column_Ver.Width = new GridLength(60); column_MFG.Width = new GridLength(45); column_Date.Width = new GridLength(45);
                myGroupBox11.Text = "Base Info"; lb_Model.Content = "Model"; lb_ID.Content = "ID";
                lb_FW.Content = "FW Ver"; lb_HW.Content = "HW Ver"; lb_MFG.Content = "MFG"; lb_Expiration_Date.Content = "Exp";
                lb_Machine_Date.Content = "Date"; lb_Machine_Time.Content = "Time";
            }
            else
            {
                // Only the PD, stripper and cooling-plate labels are set in Chinese; every other
                // control keeps the text from its XAML.
                myLED_PD1_Single.Text = "PD-SD1"; myLED_PD2_Single.Text = "PD1电压"; myLED_PD3_Single.Text = "PD2电压"; myLED_PD4_Single.Text = "PD3电压";
                myLED_PD5_Single.Text = "PD4电压"; myLED_PD6_Single.Text = "PD5电压"; myLED_PD7_Single.Text = "PD6电压"; myLED_PD8_Single.Text = "PD7电压";
                myLED_CPST1.Text = "剥模器温度1"; myLED_CPST2.Text = "剥模器温度2"; myLED_WBT_First.Text = "光水冷板温度1";
                myLED_WBT_Second.Text = "光水冷板温度2"; myLED_PumpT_Second.Text = "泵源温度";
            }

            // new GridLength() is the default struct, which is Auto sizing, so these rows fit
            // their content. By contrast, GridLength(0) on MBT and MBH is a zero pixel height,
            // which hides those two rows.
            row_MB_QBHT.Height = new GridLength();
            row_MB_MBT.Height = new GridLength(0);
            row_MB_MBH.Height = new GridLength(0);
            row_MB_CombinerT.Height = new GridLength();
            row_MB_CombinerH.Height = new GridLength();
            row_MB_CombinerWBT.Height = new GridLength();

            row_MB_CombinerT1.Height = new GridLength();
            row_MB_CombinerT2.Height = new GridLength();

            // The cabinet temperature and humidity labels are set here for both languages, after
            // the rows above are sized.
            if (MainWindow.isEnglish) {
                myLED_MBT.Text = "EMT";
                myLED_MBH.Text = "EMH";
            }
            else
            {
                myLED_MBT.Text = "机柜温度";
                myLED_MBH.Text = "机柜湿度";
            }

        }

        /// <summary>
        /// Dispatcher.Invoke runs the body on the control's UI thread and blocks the caller until
        /// it finishes, so the callback can be raised from a non-UI thread without touching the
        /// grid rows directly.
        /// </summary>
        private void FiberLaser_Init_FPGA_MB_CallBack()
        {
            //在FiberLaser初始化后调用，显示新型主板的监控行

            this.Dispatcher.Invoke(() =>
            {
                // Each row gets a fixed 20 pixel height. This replaces both the Auto sizing and
                // the zero height set in the constructor.
                row_MB_QBHT.Height = new GridLength(20);//QBH温度
                row_MB_MBT.Height = new GridLength(20);//机柜温度
                row_MB_MBH.Height = new GridLength(20);//机柜湿度
                row_MB_CombinerT.Height = new GridLength(20);//BC塔温
                row_MB_CombinerH.Height = new GridLength(20);//BC塔湿
                row_MB_CombinerWBT.Height = new GridLength(20);//BC盒水冷

                row_MB_CombinerT1.Height = new GridLength(20);
                row_MB_CombinerT2.Height = new GridLength(20);
            });

        }


        /// <summary>
        /// Clears six grids. Five are treated as text-box grids, and grid_TempHumi_Single is
        /// treated as a grid of bars and labels.
        /// </summary>
        public void ClearUI()
        {
            ClearUI(grid_IT, UiType.TextBox);
            ClearUI(grid_6000_IT, UiType.TextBox);
            ClearUI(grid_MainPower_Single, UiType.TextBox);
            ClearUI(grid_PD_Single, UiType.TextBox);
            ClearUI(grid_TempHumi_Single, UiType.BarAndLabel);
            ClearUI(grid_BaseInfo, UiType.TextBox);
        }

        private void ClearUI(Grid grid, UiType type)
        {
            // Only the direct children of the grid are visited. Controls nested inside panels
            // within the grid are not cleared.
            foreach (UIElement u in grid.Children)
            {
                if (type == UiType.TextBox)
                {
                    // In TextBox mode, elements of any other type are left unchanged.
                    if (u is TextBox)
                    {
                        TextBox tb = (TextBox)u;
                        tb.Text = "";
                    }
                }
                else if (type == UiType.BarAndLabel)
                {
                    //进度条
                    if (u is MyTemperatureBar)
                    {
                        MyTemperatureBar tb = (MyTemperatureBar)u;
                        // A bar is reset to 0.
                        tb.Value = 0;
                    }

                    //Lable
                    else if (u is Label)
                    {
                        Label tb = (Label)u;
                        // A label gets the text "NaN" rather than an empty string, so it still
                        // shows a visible placeholder.
                        tb.Content = "NaN";
                    }
                }
            }
        }

        
    }
}
