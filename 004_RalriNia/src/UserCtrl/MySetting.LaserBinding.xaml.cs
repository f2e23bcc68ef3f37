// MySetting.LaserBinding: the piece that attaches the laser to the settings panel (Init/Unbind), clears it (ClearUI),
// fills the machine-type list, and holds the fields the other pieces use.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.Win32;
using RalriNia.MyClass;

namespace RalriNia.UserCtrl
{
    using DradaVan = global::DradaVan.DradaVan;

    public partial class MySetting : UserControl
    {
        // 行高：隐藏 = 0
        private GridLength gridLen_Dis = new GridLength(0);
        /// <summary>
        /// Heights of 80 and 36 are WPF device-independent units; each GridLength here is a value
        /// type, so assigning one to a row copies it and no row shares state with another.
        /// </summary>
        private GridLength gridLen_80 = new GridLength(80);
        private GridLength gridLen_Flag = new GridLength(36);
        private GridLength gridLen_ModName = new GridLength(36);

        // 登录、权限
        private MyConfig myConfig = new MyConfig();
        /// <summary>
        /// Holds the user string for the session and starts out null until something assigns it.
        /// </summary>
        private string user;
        /// <summary>
        /// Nullable, so besides true and false it has a third, starting state of null that code
        /// reading it has to handle separately.
        /// </summary>
        private bool? admin_Enable = null;
        /// <summary>
        /// Both flags start false; they sit with the login and permission state but are only
        /// declared in this part of the class.
        /// </summary>
        private bool buf_Enable_First = false;
        private bool buf_Enable_Second = false;
        /// <summary>
        /// Opaque grey and opaque blue built from fixed ARGB bytes; each brush object is created
        /// once per control instance and shared by every element it is assigned to.
        /// </summary>
        private Brush color_Normal = new SolidColorBrush(Color.FromArgb(255, 171, 173, 179));
        private Brush color_Enter = new SolidColorBrush(Color.FromArgb(255, 0, 120, 215));
        /// <summary>
        /// brush_Enable reuses the shared system white brush, while brush_Disable is a separate
        /// light grey brush made here.
        /// </summary>
        private Brush brush_Enable = Brushes.White;
        private Brush brush_Disable = new SolidColorBrush(Color.FromArgb(255, 240, 240, 240));

        // 导出、报告
        private SaveFileDialog dlgSave = new SaveFileDialog();
        /// <summary>
        /// A second save dialog is kept apart from dlgSave, so the report export keeps its own
        /// settings, such as filter or last folder, instead of overwriting the ones used by the
        /// plain export.
        /// </summary>
        private SaveFileDialog dlgSave_Report = new SaveFileDialog();
        /// <summary>
        /// All three dialogs already exist when Init runs, because field initializers run at
        /// construction; InitFileDialog in Init can therefore configure them in place.
        /// </summary>
        private OpenFileDialog openDialog = new OpenFileDialog();
        /// <summary>
        /// Starts false, so line numbers are off until something turns them on.
        /// </summary>
        private bool showLineNum = false;
        /// <summary>
        /// Starts at "Ref", matching the first of the grids that ClearUI resets (grid_Ref), so the
        /// Ref tab is the one taken as selected before any tab change is seen.
        /// </summary>
        private string tab_SelectedName = "Ref";

        // 设备回读的缓存
        private string SN_old = null;
        /// <summary>
        /// restartType starts at 0; the nullable fields after it start at null, which lets a value
        /// that was actually read back, including 0, be told apart from one never received.
        /// </summary>
        private int restartType = 0;
        public bool isCheckKB = false;
        private int? openDelay = null;
        private int? closeDelay = null;
        private double? accEmit = null;
        private double? accRun = null;
        /// <summary>
        /// Starts false on every new instance; nothing in Init sets it.
        /// </summary>
        private bool initFlag = false;

        /// <summary>
        /// A field-like event is null until someone subscribes, so raising it without a null check
        /// would throw a NullReferenceException.
        /// </summary>
        public event dLog log_CallBack;

        // 导入时各表格行号的分类（奇数行为参数行，偶数行为间隔行）
        private List<int> list_RefIndex_Value = new List<int> { 1, 3, 5, 9, 11, 15, 19, 21, 23, 25, 27, 29, 31, 33, 35, 37, 39, 41, 43, 45, 47, 49, 51, 53, 55, 57, 63, 67, 69, 73, 75, 77, 79, 83, 89, 91, 95 };
        /// <summary>
        /// Rows 13 and 93 appear in neither of the other Ref lists, so each listed row falls into
        /// exactly one category; odd rows 17, 59, 81, 85 and 87 are in none of the three and are
        /// left out by any code that goes by these lists.
        /// </summary>
        private List<int> list_RefIndex_Enable_Value = new List<int> { 13, 93 };
        /// <summary>
        /// Rows 7, 61, 65 and 71 are likewise absent from list_RefIndex_Value, keeping the three
        /// Ref categories disjoint.
        /// </summary>
        private List<int> list_RefIndex_Item_Value = new List<int> { 7, 61, 65, 71 };
        /// <summary>
        /// A single list for the Thr grid, with no enable or item split like the Ref grid has;
        /// every entry is odd, in line with the parameter-row rule.
        /// </summary>
        private List<int> list_ThrIndex_Value = new List<int> { 1, 5, 7, 9, 19, 25, 27, 29, 31, 33, 35, 37, 41, 47, 49, 51, 53, 55, 67 };
        /// <summary>
        /// The BaseInfo lists between them cover every odd row from 1 to 21 exactly once: 1 and 3
        /// text, 5 and 7 combo, 9 numeric text, 11 and 13 date, 15 time, then 17, 19 and 21 as
        /// text.
        /// </summary>
        private List<int> list_BaseInfo_Index_TextBox_Str = new List<int> { 1, 3 };
        /// <summary>
        /// Row 9 is a TextBox like rows 1 and 3 but is kept separate because its content is treated
        /// as a value rather than a plain string.
        /// </summary>
        private List<int> list_BaseInfo_Index_TextBox_Value = new List<int> { 9 };
        private List<int> list_BaseInfo_Index_ComboBox = new List<int> { 5, 7 };
        private List<int> list_BaseInfo_Index_DatePicker = new List<int> { 11, 13 };
        private List<int> list_BaseInfo_Index_TimePicker = new List<int> { 15 };
        private List<int> list_BaseInfo_Index_TextBox_Str_Individualization = new List<int> { 17, 19, 21 };

        /// <summary>
        /// 绑定激光器：订阅设置页面的全部回读事件
        /// </summary>
        public void Init(DradaVan fiberLaser)
        {
            FiberLaser = fiberLaser;
            // A new restart window is created on every Init, and its Closed handler is attached to
            // that new instance only.
            window_Restart = new Window_Restart();
            window_Restart.Closed += Window_Restart_Closed;
            // Runs after the field initializers, so the dialogs it works on already exist.
            InitFileDialog();

            // Every += adds one more subscription, so calling Init twice without Unbind in between
            // makes each read-back run its handler twice.
            FiberLaser.SelectedModChanged += FiberLaser_SelectedModChanged;
            FiberLaser.ChangeMachine_CallBack += FiberLaser_ChangeMachine_CallBack;
            FiberLaser.CallBack_10Percent_VRef += FiberLaser_CallBack_10Percent_VRef;
            FiberLaser.CallBack_Air_Target_Humi += FiberLaser_CallBack_Air_Target_Humi;
            FiberLaser.CallBack_Air_Target_Temp += FiberLaser_CallBack_Air_Target_Temp;
            FiberLaser.CallBack_Alarm_Switch += FiberLaser_CallBack_Alarm_Switch;
            FiberLaser.CallBack_B_value += FiberLaser_CallBack_B_value;
            FiberLaser.CallBack_BackLight_AlarmTime += FiberLaser_CallBack_BackLight_AlarmTime;
            FiberLaser.CallBack_BackLight_Alarm_Delay += FiberLaser_CallBack_BackLight_Alarm_Delay;
            FiberLaser.CallBack_BackLight_Alarm_Enable += FiberLaser_CallBack_BackLight_Alarm_Enable;
            FiberLaser.CallBack_Back_VRef += FiberLaser_CallBack_Back_VRef;
            FiberLaser.CallBack_BoxH_Thr += FiberLaser_CallBack_BoxH_Thr;
            FiberLaser.CallBack_BoxT_Thr += FiberLaser_CallBack_BoxT_Thr;
            FiberLaser.CallBack_Bwd_Lock_Count += FiberLaser_CallBack_Bwd_Lock_Count;
            FiberLaser.CallBack_Bwd_Lock_Cycle += FiberLaser_CallBack_Bwd_Lock_Cycle;
            FiberLaser.CallBack_Bwd_no_load_Volt += FiberLaser_CallBack_Bwd_no_load_Volt;
            FiberLaser.CallBack_Chiller_Target_High_Temp += FiberLaser_CallBack_Chiller_Target_High_Temp;
            FiberLaser.CallBack_Chiller_Target_Low_Temp += FiberLaser_CallBack_Chiller_Target_Low_Temp;
            FiberLaser.CallBack_Chiller_Thr_Flow += FiberLaser_CallBack_Chiller_Thr_Flow;
            FiberLaser.CallBack_Chiller_Thr_Temp += FiberLaser_CallBack_Chiller_Thr_Temp;
            FiberLaser.CallBack_CouplerT_Thr += FiberLaser_CallBack_CouplerT_Thr;
            FiberLaser.CallBack_CpsT_Thr += FiberLaser_CallBack_CpsT_Thr;
            FiberLaser.CallBack_Dehumidifier_Thr_DewTemp += FiberLaser_CallBack_Dehumidifier_Thr_DewTemp;
            FiberLaser.CallBack_EWBT_Thr += FiberLaser_CallBack_EWBT_Thr;
            FiberLaser.CallBack_EX_Pwr_Display_Calibration += FiberLaser_CallBack_EX_Pwr_Display_Calibration;
            FiberLaser.CallBack_Electric_Enable_Switch += FiberLaser_CallBack_Electric_Enable_Switch;
            FiberLaser.CallBack_Enable_BaseInfo += FiberLaser_CallBack_Enable_BaseInfo;
            FiberLaser.CallBack_FPGA_Pwd_PD_Volt += FiberLaser_CallBack_FPGA_Pwd_PD_Volt;
            FiberLaser.CallBack_FPGA_S_Current_Beforehand_1 += FiberLaser_CallBack_FPGA_S_Current_Beforehand_1;
            FiberLaser.CallBack_FPGA_S_Current_Beforehand_2 += FiberLaser_CallBack_FPGA_S_Current_Beforehand_2;
            FiberLaser.CallBack_FPGA_S_Current_Beforehand_TIM += FiberLaser_CallBack_FPGA_S_Current_Beforehand_TIM;
            FiberLaser.CallBack_FPGA_S_External_Control_Power_Correction += FiberLaser_CallBack_FPGA_S_External_Control_Power_Correction;
            FiberLaser.CallBack_First_Leave_Factory_Lock += FiberLaser_CallBack_First_Leave_Factory_Lock;
            FiberLaser.CallBack_Forward_VRef += FiberLaser_CallBack_Forward_VRef;
            FiberLaser.CallBack_Forward_VRef2 += FiberLaser_CallBack_Forward_VRef2;
            FiberLaser.CallBack_Forward_VRef3 += FiberLaser_CallBack_Forward_VRef3;
            FiberLaser.CallBack_Forward_VRef4 += FiberLaser_CallBack_Forward_VRef4;
            FiberLaser.CallBack_Fwd_Lock_Count += FiberLaser_CallBack_Fwd_Lock_Count;
            FiberLaser.CallBack_Hardware_Version += FiberLaser_CallBack_Hardware_Version;
            FiberLaser.CallBack_Iover_VRef += FiberLaser_CallBack_Iover_VRef;
            FiberLaser.CallBack_Iover_VRef_PA += FiberLaser_CallBack_Iover_VRef_PA;
            FiberLaser.CallBack_K_value += FiberLaser_CallBack_K_value;
            FiberLaser.CallBack_Light_Leak_Alarm_Enable += FiberLaser_CallBack_Light_Leak_Alarm_Enable;
            FiberLaser.CallBack_Light_Leak_RefVolt += FiberLaser_CallBack_Light_Leak_RefVolt;
            FiberLaser.CallBack_Light_Leak_Time += FiberLaser_CallBack_Light_Leak_Time;
            FiberLaser.CallBack_LimitFlag += FiberLaser_CallBack_LimitFlag;
            FiberLaser.CallBack_MO_DAC_Enable += FiberLaser_CallBack_MO_DAC_Enable;
            FiberLaser.CallBack_Machine_Date += FiberLaser_CallBack_Machine_Date;
            FiberLaser.CallBack_Machine_Time += FiberLaser_CallBack_Machine_Time;
            FiberLaser.CallBack_ModuleID += FiberLaser_CallBack_ModuleID;
            // Several threshold events feed handlers with a different suffix (OMH, OMT, PumpT,
            // QBHT and WBT go to _Alarm_Value, Water_Thr goes to FiberLaser_CallBack_WaterThr);
            // Unbind removes the very same pairs, so a rename must be made in both lists.
            FiberLaser.CallBack_OMH_Thr += FiberLaser_CallBack_OMH_Alarm_Value;
            FiberLaser.CallBack_OMT_Thr += FiberLaser_CallBack_OMT_Alarm_Value;
            FiberLaser.CallBack_OWBT_Thr += FiberLaser_CallBack_OWBT_Thr;
            FiberLaser.CallBack_Output_Time_Total += FiberLaser_CallBack_Output_Time_Total;
            FiberLaser.CallBack_PD_Gain += FiberLaser_CallBack_PD_Gain;
            FiberLaser.CallBack_PN += FiberLaser_CallBack_PN;
            FiberLaser.CallBack_Pout_MO += FiberLaser_CallBack_Pout_MO;
            FiberLaser.CallBack_PowerA += FiberLaser_CallBack_PowerA;
            FiberLaser.CallBack_PowerB += FiberLaser_CallBack_PowerB;
            FiberLaser.CallBack_PowerC += FiberLaser_CallBack_PowerC;
            FiberLaser.CallBack_Power_Calibration_Coefficient += FiberLaser_CallBack_Power_Calibration_Coefficient;
            FiberLaser.CallBack_Power_Calibration_Enable += FiberLaser_CallBack_Power_Calibration_Enable;
            FiberLaser.CallBack_Power_Calibration_Range += FiberLaser_CallBack_Power_Calibration_Range;
            FiberLaser.CallBack_Production_Date += FiberLaser_CallBack_Production_Date;
            FiberLaser.CallBack_PumpI_Thr += FiberLaser_CallBack_PumpI_Thr;
            FiberLaser.CallBack_PumpT_Thr += FiberLaser_CallBack_PumpT_Alarm_Value;
            FiberLaser.CallBack_Pump_Idle_Current += FiberLaser_CallBack_Pump_Idle_Current;
            FiberLaser.CallBack_Pwr_Calibration_Inner += FiberLaser_CallBack_Pwr_Calibration_Inner;
            FiberLaser.CallBack_Pwr_Calibration_MO += FiberLaser_CallBack_Pwr_Calibration_MO;
            FiberLaser.CallBack_Pwr_Calibration_Outer += FiberLaser_CallBack_Pwr_Calibration_Outer;
            FiberLaser.CallBack_Pwr_Calibration_PA += FiberLaser_CallBack_Pwr_Calibration_PA;
            FiberLaser.CallBack_QBHT_Alarm_Enable += FiberLaser_CallBack_QBHT_Alarm_Enable;
            FiberLaser.CallBack_QBHT_Thr += FiberLaser_CallBack_QBHT_Alarm_Value;
            FiberLaser.CallBack_QBHT_Lock_Count += FiberLaser_CallBack_QBHT_Lock_Count;
            FiberLaser.CallBack_QBHT_Lock_Cycle += FiberLaser_CallBack_QBHT_Lock_Cycle;
            FiberLaser.CallBack_QBH_Install_Alarm_Enable += FiberLaser_CallBack_QBH_Install_Alarm_Enable;
            FiberLaser.CallBack_Red_VRef += FiberLaser_CallBack_Red_VRef;
            FiberLaser.CallBack_Regular_Maintenance_Interval += FiberLaser_CallBack_Regular_Maintenance_Interval;
            FiberLaser.CallBack_Run_Time_Total += FiberLaser_CallBack_Run_Time_Total;
            FiberLaser.CallBack_SN += FiberLaser_CallBack_SN;
            FiberLaser.CallBack_Source_Close_Delay += FiberLaser_CallBack_Source_Close_Delay;
            FiberLaser.CallBack_Source_Open_Delay += FiberLaser_CallBack_Source_Open_Delay;
            FiberLaser.CallBack_Thr_LowTemp += FiberLaser_CallBack_Thr_LowTemp;
            FiberLaser.CallBack_Type += FiberLaser_CallBack_Type;
            FiberLaser.CallBack_WBT_Thr += FiberLaser_CallBack_WBT_Alarm_Value;
            FiberLaser.CallBack_WaterTemp_Thr += FiberLaser_CallBack_WaterTemp_Thr;
            FiberLaser.CallBack_WaterTemp_Thr2 += FiberLaser_CallBack_WaterTemp_Thr2;
            FiberLaser.CallBack_Water_Thr += FiberLaser_CallBack_WaterThr;

            // Runs the same handler once by hand after all subscriptions are in place, so whatever
            // it sets up happens at bind time and not only on the next SelectedModChanged event.
            FiberLaser_SelectedModChanged(false);
        }

        /// <summary>
        /// 解除绑定
        /// </summary>
        public void Unbind()
        {
            // Before any Init, FiberLaser is null and nothing is done; FiberLaser is not cleared
            // afterwards, so a later Unbind runs the removals again, and removing a handler that
            // is no longer attached changes nothing.
            if (FiberLaser != null)
            {
                // This list must mirror Init one for one: any event added there but not removed
                // here keeps this control reachable from the laser and keeps its handler running
                // after unbinding.
                FiberLaser.SelectedModChanged -= FiberLaser_SelectedModChanged;
                FiberLaser.ChangeMachine_CallBack -= FiberLaser_ChangeMachine_CallBack;
                FiberLaser.CallBack_10Percent_VRef -= FiberLaser_CallBack_10Percent_VRef;
                FiberLaser.CallBack_Air_Target_Humi -= FiberLaser_CallBack_Air_Target_Humi;
                FiberLaser.CallBack_Air_Target_Temp -= FiberLaser_CallBack_Air_Target_Temp;
                FiberLaser.CallBack_Alarm_Switch -= FiberLaser_CallBack_Alarm_Switch;
                FiberLaser.CallBack_B_value -= FiberLaser_CallBack_B_value;
                FiberLaser.CallBack_BackLight_AlarmTime -= FiberLaser_CallBack_BackLight_AlarmTime;
                FiberLaser.CallBack_BackLight_Alarm_Delay -= FiberLaser_CallBack_BackLight_Alarm_Delay;
                FiberLaser.CallBack_BackLight_Alarm_Enable -= FiberLaser_CallBack_BackLight_Alarm_Enable;
                FiberLaser.CallBack_Back_VRef -= FiberLaser_CallBack_Back_VRef;
                FiberLaser.CallBack_BoxH_Thr -= FiberLaser_CallBack_BoxH_Thr;
                FiberLaser.CallBack_BoxT_Thr -= FiberLaser_CallBack_BoxT_Thr;
                FiberLaser.CallBack_Bwd_Lock_Count -= FiberLaser_CallBack_Bwd_Lock_Count;
                FiberLaser.CallBack_Bwd_Lock_Cycle -= FiberLaser_CallBack_Bwd_Lock_Cycle;
                FiberLaser.CallBack_Bwd_no_load_Volt -= FiberLaser_CallBack_Bwd_no_load_Volt;
                FiberLaser.CallBack_Chiller_Target_High_Temp -= FiberLaser_CallBack_Chiller_Target_High_Temp;
                FiberLaser.CallBack_Chiller_Target_Low_Temp -= FiberLaser_CallBack_Chiller_Target_Low_Temp;
                FiberLaser.CallBack_Chiller_Thr_Flow -= FiberLaser_CallBack_Chiller_Thr_Flow;
                FiberLaser.CallBack_Chiller_Thr_Temp -= FiberLaser_CallBack_Chiller_Thr_Temp;
                FiberLaser.CallBack_CouplerT_Thr -= FiberLaser_CallBack_CouplerT_Thr;
                FiberLaser.CallBack_CpsT_Thr -= FiberLaser_CallBack_CpsT_Thr;
                FiberLaser.CallBack_Dehumidifier_Thr_DewTemp -= FiberLaser_CallBack_Dehumidifier_Thr_DewTemp;
                FiberLaser.CallBack_EWBT_Thr -= FiberLaser_CallBack_EWBT_Thr;
                FiberLaser.CallBack_EX_Pwr_Display_Calibration -= FiberLaser_CallBack_EX_Pwr_Display_Calibration;
                FiberLaser.CallBack_Electric_Enable_Switch -= FiberLaser_CallBack_Electric_Enable_Switch;
                FiberLaser.CallBack_Enable_BaseInfo -= FiberLaser_CallBack_Enable_BaseInfo;
                FiberLaser.CallBack_FPGA_Pwd_PD_Volt -= FiberLaser_CallBack_FPGA_Pwd_PD_Volt;
                FiberLaser.CallBack_FPGA_S_Current_Beforehand_1 -= FiberLaser_CallBack_FPGA_S_Current_Beforehand_1;
                FiberLaser.CallBack_FPGA_S_Current_Beforehand_2 -= FiberLaser_CallBack_FPGA_S_Current_Beforehand_2;
                FiberLaser.CallBack_FPGA_S_Current_Beforehand_TIM -= FiberLaser_CallBack_FPGA_S_Current_Beforehand_TIM;
                FiberLaser.CallBack_FPGA_S_External_Control_Power_Correction -= FiberLaser_CallBack_FPGA_S_External_Control_Power_Correction;
                FiberLaser.CallBack_First_Leave_Factory_Lock -= FiberLaser_CallBack_First_Leave_Factory_Lock;
                FiberLaser.CallBack_Forward_VRef -= FiberLaser_CallBack_Forward_VRef;
                FiberLaser.CallBack_Forward_VRef2 -= FiberLaser_CallBack_Forward_VRef2;
                FiberLaser.CallBack_Forward_VRef3 -= FiberLaser_CallBack_Forward_VRef3;
                FiberLaser.CallBack_Forward_VRef4 -= FiberLaser_CallBack_Forward_VRef4;
                FiberLaser.CallBack_Fwd_Lock_Count -= FiberLaser_CallBack_Fwd_Lock_Count;
                FiberLaser.CallBack_Hardware_Version -= FiberLaser_CallBack_Hardware_Version;
                FiberLaser.CallBack_Iover_VRef -= FiberLaser_CallBack_Iover_VRef;
                FiberLaser.CallBack_Iover_VRef_PA -= FiberLaser_CallBack_Iover_VRef_PA;
                FiberLaser.CallBack_K_value -= FiberLaser_CallBack_K_value;
                FiberLaser.CallBack_Light_Leak_Alarm_Enable -= FiberLaser_CallBack_Light_Leak_Alarm_Enable;
                FiberLaser.CallBack_Light_Leak_RefVolt -= FiberLaser_CallBack_Light_Leak_RefVolt;
                FiberLaser.CallBack_Light_Leak_Time -= FiberLaser_CallBack_Light_Leak_Time;
                FiberLaser.CallBack_LimitFlag -= FiberLaser_CallBack_LimitFlag;
                FiberLaser.CallBack_MO_DAC_Enable -= FiberLaser_CallBack_MO_DAC_Enable;
                FiberLaser.CallBack_Machine_Date -= FiberLaser_CallBack_Machine_Date;
                FiberLaser.CallBack_Machine_Time -= FiberLaser_CallBack_Machine_Time;
                FiberLaser.CallBack_ModuleID -= FiberLaser_CallBack_ModuleID;
                FiberLaser.CallBack_OMH_Thr -= FiberLaser_CallBack_OMH_Alarm_Value;
                FiberLaser.CallBack_OMT_Thr -= FiberLaser_CallBack_OMT_Alarm_Value;
                FiberLaser.CallBack_OWBT_Thr -= FiberLaser_CallBack_OWBT_Thr;
                FiberLaser.CallBack_Output_Time_Total -= FiberLaser_CallBack_Output_Time_Total;
                FiberLaser.CallBack_PD_Gain -= FiberLaser_CallBack_PD_Gain;
                FiberLaser.CallBack_PN -= FiberLaser_CallBack_PN;
                FiberLaser.CallBack_Pout_MO -= FiberLaser_CallBack_Pout_MO;
                FiberLaser.CallBack_PowerA -= FiberLaser_CallBack_PowerA;
                FiberLaser.CallBack_PowerB -= FiberLaser_CallBack_PowerB;
                FiberLaser.CallBack_PowerC -= FiberLaser_CallBack_PowerC;
                FiberLaser.CallBack_Power_Calibration_Coefficient -= FiberLaser_CallBack_Power_Calibration_Coefficient;
                FiberLaser.CallBack_Power_Calibration_Enable -= FiberLaser_CallBack_Power_Calibration_Enable;
                FiberLaser.CallBack_Power_Calibration_Range -= FiberLaser_CallBack_Power_Calibration_Range;
                FiberLaser.CallBack_Production_Date -= FiberLaser_CallBack_Production_Date;
                FiberLaser.CallBack_PumpI_Thr -= FiberLaser_CallBack_PumpI_Thr;
                FiberLaser.CallBack_PumpT_Thr -= FiberLaser_CallBack_PumpT_Alarm_Value;
                FiberLaser.CallBack_Pump_Idle_Current -= FiberLaser_CallBack_Pump_Idle_Current;
                FiberLaser.CallBack_Pwr_Calibration_Inner -= FiberLaser_CallBack_Pwr_Calibration_Inner;
                FiberLaser.CallBack_Pwr_Calibration_MO -= FiberLaser_CallBack_Pwr_Calibration_MO;
                FiberLaser.CallBack_Pwr_Calibration_Outer -= FiberLaser_CallBack_Pwr_Calibration_Outer;
                FiberLaser.CallBack_Pwr_Calibration_PA -= FiberLaser_CallBack_Pwr_Calibration_PA;
                FiberLaser.CallBack_QBHT_Alarm_Enable -= FiberLaser_CallBack_QBHT_Alarm_Enable;
                FiberLaser.CallBack_QBHT_Thr -= FiberLaser_CallBack_QBHT_Alarm_Value;
                FiberLaser.CallBack_QBHT_Lock_Count -= FiberLaser_CallBack_QBHT_Lock_Count;
                FiberLaser.CallBack_QBHT_Lock_Cycle -= FiberLaser_CallBack_QBHT_Lock_Cycle;
                FiberLaser.CallBack_QBH_Install_Alarm_Enable -= FiberLaser_CallBack_QBH_Install_Alarm_Enable;
                FiberLaser.CallBack_Red_VRef -= FiberLaser_CallBack_Red_VRef;
                FiberLaser.CallBack_Regular_Maintenance_Interval -= FiberLaser_CallBack_Regular_Maintenance_Interval;
                FiberLaser.CallBack_Run_Time_Total -= FiberLaser_CallBack_Run_Time_Total;
                FiberLaser.CallBack_SN -= FiberLaser_CallBack_SN;
                FiberLaser.CallBack_Source_Close_Delay -= FiberLaser_CallBack_Source_Close_Delay;
                FiberLaser.CallBack_Source_Open_Delay -= FiberLaser_CallBack_Source_Open_Delay;
                FiberLaser.CallBack_Thr_LowTemp -= FiberLaser_CallBack_Thr_LowTemp;
                FiberLaser.CallBack_Type -= FiberLaser_CallBack_Type;
                FiberLaser.CallBack_WBT_Thr -= FiberLaser_CallBack_WBT_Alarm_Value;
                FiberLaser.CallBack_WaterTemp_Thr -= FiberLaser_CallBack_WaterTemp_Thr;
                FiberLaser.CallBack_WaterTemp_Thr2 -= FiberLaser_CallBack_WaterTemp_Thr2;
                // Each -= removes a single subscription, so after two Init calls one Unbind still
                // leaves one copy of every handler attached.
                FiberLaser.CallBack_Water_Thr -= FiberLaser_CallBack_WaterThr;
            }
        }

        /// <summary>
        /// 清除界面上显示的设备数据
        /// </summary>
        public void ClearUI()
        {
            // Ref and Thr share one reset rule, since both grids hold numeric boxes and combo
            // boxes; BaseInfo has its own rule for text, combo and date controls.
            ClearUI(grid_Ref, UiType.Ref_or_Thr);
            ClearUI(grid_Thr, UiType.Ref_or_Thr);
            ClearUI(grid_BaseInfo, UiType.BaseInfo);
        }

        /// <summary>
        /// Only the kinds of control named under each UiType are touched; every other child, labels
        /// included, keeps its content.
        /// </summary>
        private void ClearUI(Grid grid, UiType type)
        {
            // Grid.Children lists only direct children, so a control nested inside another panel
            // within the grid is never reached.
            foreach (UIElement e in grid.Children)
            {
                if (type == UiType.Ref_or_Thr)
                {
                    // A numeric box goes to 0 rather than to an empty state; a combo box at index
                    // -1 shows no selected item, which WPF also reflects as a null SelectedItem.
                    if (e is MyNumericUpDown)
                        (e as MyNumericUpDown).Value = 0;
                    else if (e is ComboBox)
                        (e as ComboBox).SelectedIndex = -1;
                }
                else if (type == UiType.BaseInfo)
                {
                    // TextBox is tested before ComboBox and DatePicker, and the first matching
                    // type wins, so a control that fits more than one test is handled by the
                    // earliest branch.
                    if (e is TextBox)
                        (e as TextBox).Text = "";
                    else if (e is ComboBox)
                        (e as ComboBox).SelectedIndex = -1;
                    else if (e is DatePicker)
                        (e as DatePicker).SelectedDate = null;
                }
            }
        }

        /// <summary>
        /// 机型列表：与 FiberLaser_CallBack_Type 显示的机型名称一致
        /// </summary>
        private void Init_TypeList()
        {
            // The list is emptied first, so calling this again after a module or logo change
            // rebuilds it without duplicate entries.
            combo_Type.Items.Clear();
            // Reads FiberLaser.selectedMod only on the PLT path, so on that path Init must already
            // have set FiberLaser, otherwise this throws.
            if (MainWindow.logoType == DradaVan.LogoType.PLT)
            {
                // With ModuleEnum.ALL selected the PLT list holds a single entry; any other module
                // gets all four, ending with the same PLT_3000P.
                if (FiberLaser.selectedMod == DradaVan.ModuleEnum.ALL)
                {
                    combo_Type.Items.Add("PLT_3000P");
                }
                else
                {
                    combo_Type.Items.Add("PLT_1000P");
                    combo_Type.Items.Add("PLT_1500P");
                    combo_Type.Items.Add("PLT_2000P");
                    combo_Type.Items.Add("PLT_3000P");
                }
                // Returning here keeps the enum-based names below from being added after the PLT
                // entries.
                return;
            }
            // Enum.GetNames gives the names in order of their underlying values, so combo indexes
            // follow that order on this path.
            foreach (string name in Enum.GetNames(typeof(DradaVan.TypeEnum)))
            {
                // Only names with exactly four underscore parts are reformatted; a name with three
                // or five parts is added unchanged by the last branch.
                string[] strs = name.Split('_');
                // When the second part has four or more characters, the last underscore becomes a
                // dot: a name like AB_1000W_1_5 shows as AB_1000W_1.5; if both tests hold, this
                // branch wins.
                if (strs.Length == 4 && strs[1].Length >= 4)
                    combo_Type.Items.Add(strs[0] + "_" + strs[1] + "_" + strs[2] + "." + strs[3]);
                else if (strs.Length == 4 && strs[3].Length >= 4)
                    combo_Type.Items.Add(strs[0] + "_" + strs[1] + "." + strs[2] + "_" + strs[3]);
                else
                    combo_Type.Items.Add(name);
            }
        }
    }
}
