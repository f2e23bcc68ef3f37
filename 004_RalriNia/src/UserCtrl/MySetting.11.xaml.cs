  using System;
  using System.Collections.Generic;
  using System.Data;
  using System.IO;
  using System.Linq;
  using System.Management;
  using System.Text;
  using System.Threading;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Input;
  using System.Windows.Media;
  using System.Windows.Threading;
  using FL_Setting_COM;
  using RalriNia.IPG_USER_DAT;
  using RalriNia.OEM_Custom;
  using RalriNia.RS232_Ctrl;
  using RalriNia.RermoteCtrl;
  using RalriNia.Util;
  using Microsoft.Win32;

  namespace RalriNia.UserCtrl
  {
      /// <summary>
      /// MySetting.xaml 的交互逻辑
      /// </summary>
      public partial class MySetting : UserControl
      {
          #region 变量

          public delegate void CloseControl(MySetting uc);

          public event CloseControl OnCloseControl;

          public IRS232 mRS232C = null;

          public bool bLock = false;
          private bool bSetup = true;
          private bool bThr = false;
          private bool bSmart = false;
          private bool bAdmin = false;

          private int solveCount = 1000;
          

          private int cmbIndex = 0;
          private int[] smartCmbIndex = { 0, 0 };
          private bool[] smartCmbStatus = { false, false };

          private uint cmbIndex_PD = 1;
          private uint cmbIndex_PD_MB = 1;

          private eIPG_Ref_Items item_Ref = eIPG_Ref_Items.OverCurr;
          private eIPG_Thr_Items item_Thr = eIPG_Thr_Items.PumpT;
          private eIPG_Bas_Items item_Base = eIPG_Bas_Items.ID;
          private eIPG_Smart_Items item_Smart = eIPG_Smart_Items.Risk_Value_Burning_Fiber;

          #endregion

          #region UI界面

          //绘制刻度
          private DrawingVisual visualScaleX;
          private DrawingVisual visualScaleY;
          //设置刻度位置
          private uint unitWidthX = 1;

          #endregion

          #region 界面元素

          private Grid grid_Setting, grid_Ref, grid_Thr, grid_Smart, tab_Ref, tab_Thr, tab_Smart;
          private Grid grid_Admin_Pwd, grid_Admin_Enable, grid_BaseInfo, grid_Pwd;
          private ScrollViewer scrollViewer_Ref, scrollViewer_Thr, scrollViewer_Smart;
          private ColumnDefinition column_RefNo, column_RefValue;

          private RowDefinition row_Ref_OverCurr, row_Gap_OverCurr, row_Ref_OverCurr_PA, row_Gap_OverCurr_PA;
          private RowDefinition row_Ref_Ford, row_Gap_Ford, row_Ref_CombinerFord, row_Gap_CombinerFord;
          private RowDefinition row_Ref_Bwd_no_load_Volt, row_Gap_Bwd_no_load_Volt, row_Ref_Back, row_Gap_Back;
          private RowDefinition row_Ref_Back_Enable, row_Gap_Back_Enable, row_Ref_Back_Time, row_Gap_Back_Time;
          private RowDefinition row_Ref_Back_Points, row_Gap_Back_Points, row_Ref_Bwd_Lock_Count, row_Gap_Bwd_Lock_Count;
          private RowDefinition row_Ref_Bwd_Lock_Cycle, row_Gap_Bwd_Lock_Cycle, row_Ref_10Percent, row_Gap_10Percent;
          private RowDefinition row_RedCurr, row_Gap_RedCurr, row_OuterScaling, row_Gap_OuterScaling;
          private RowDefinition row_InterScaling, row_Gap_InterScaling, row_K, row_Gap_K, row_B, row_Gap_B;
          private RowDefinition row_PowerA, row_Gap_PowerA, row_PowerB, row_Gap_PowerB, row_PowerC, row_Gap_PowerC;
          private RowDefinition row_Scaling_MO, row_Gap_Scaling_MO, row_Pout_MO, row_Gap_Pout_MO, row_Scaling_PA, row_Gap_Scaling_PA;
          private RowDefinition row_Source_OpenDelay, row_Gap_Source_OpenDelay, row_Source_CloseDelay, row_Gap_Source_CloseDelay;
          private RowDefinition row_Air_Temp, row_Gap_Air_Temp, row_Air_Humi, row_Gap_Air_Humi;
          private RowDefinition row_Chiller_Target_High_Temp, row_Gap_Chiller_Target_High_Temp, row_Chiller_Target_Low_Temp, row_Gap_Chiller_Target_Low_Temp;
          private RowDefinition row_PD_Gain, row_Gap_PD_Gain, row_Ref_FPGA_Pwd_PD_Volt, row_Gap_FPGA_Pwd_PD_Volt;
          private RowDefinition row_Ref_Pump_Idle_Current, row_Gap_Pump_Idle_Current, row_Ref_EX_Pwr_Display_Calibration, row_Gap_EX_Pwr_Display_Calibration;
          private RowDefinition row_Ref_Fwd_Lock_Count, row_Gap_Fwd_Lock_Count, row_PD_Gain_MB, row_Gap_PD_Gain_MB;
          private RowDefinition row_External_Control_Power_Correction, row_Gap_External_Control_Power_Correction;
          private RowDefinition row_Current_Beforehand_1, row_Gap_Current_Beforehand_1, row_Current_Beforehand_2, row_Gap_Current_Beforehand_2;
          private RowDefinition row_Current_Beforehand_TIM, row_Gap_Current_Beforehand_TIM, row_Ref_MO_DAC_Enable, row_Gap_MO_DAC_Enable;
          private RowDefinition row_Power_Calibration_Coefficient, row_Gap_Power_Calibration_Coefficient;
          private RowDefinition row_Power_Calibration_Range, row_Gap_Power_Calibration_Range;
          private RowDefinition row_Power_Calibration_Enable, row_Gap_Power_Calibration_Enable;
          private RowDefinition row_Regular_Maintenance_Interval, row_Gap_Regular_Maintenance_Interval;
          private RowDefinition row_Ref_Light_Leak_RefVolt, row_Gap_Light_Leak_RefVolt, row_Ref_Light_Leak_Enable_Time, row_Gap_Light_Leak_Enable_Time;
          private RowDefinition row_Dehumidifier_Run_DewTemp, row_Gap_Dehumidifier_Run_DewTemp;

          private RowDefinition row_Thr_PumpT, row_Gap_PumpT, row_Thr_Switch_PumpT, row_Gap_Switch_PumpT;
          private RowDefinition row_Thr_PumpI, row_Gap_PumpI, row_Thr_WBT, row_Gap_WBT, row_Thr_OWBT, row_Gap_OWBT;
          private RowDefinition row_Thr_Switch_WBT, row_Gap_Switch_WBT, row_Thr_Switch_EWBT, row_Gap_Switch_EWBT;
          private RowDefinition row_Thr_Switch_WBT_MO, row_Gap_Switch_WBT_MO, row_Thr_Switch_WBT_PA, row_Gap_Switch_WBT_PA;
          private RowDefinition row_Thr_QBHT, row_Gap_QBHT, row_Thr_QBHT_Enable, row_Gap_QBHT_Enable;
          private RowDefinition row_Thr_QBH_Install_Enable, row_Gap_QBH_Install_Enable, row_Thr_QBHT_Lock_Count, row_Gap_QBHT_Lock_Count;
          private RowDefinition row_Thr_QBHT_Lock_Cycle, row_Gap_QBHT_Lock_Cycle, row_Thr_OMT, row_Gap_OMT, row_Thr_OMH, row_Gap_OMH;
          private RowDefinition row_Thr_WaterFlow, row_Gap_WaterFlow, row_Thr_WaterTemp, row_Gap_WaterTemp;
          private RowDefinition row_Thr_CouplerT_3000W, row_Gap_CouplerT_3000W, row_Thr_Switch_CouplerT, row_Gap_Switch_CouplerT;
          private RowDefinition row_Thr_CPST_3000W, row_Gap_CPST_3000W, row_Thr_Switch_CPST1, row_Gap_Switch_CPST1;
          private RowDefinition row_Thr_Switch_CPST2, row_Gap_Switch_CPST2, row_Thr_BoxT_3000W, row_Gap_BoxT_3000W, row_Thr_BoxH_3000W;
          private RowDefinition row_Gap_Chiller_Thr_Flow, row_Thr_Chiller_Thr_Flow, row_Gap_Chiller_Thr_Temp, row_Thr_Chiller_Thr_Temp;
          private RowDefinition row_Gap_WaterTemp2, row_Thr_WaterTemp2, row_Gap_Switch2_Lock, row_Thr_Switch2_Lock;
          private RowDefinition row_Gap_Switch2_OWBT, row_Thr_Switch2_OWBT, row_Gap_Switch2_EWBT, row_Thr_Switch2_EWBT;
          private RowDefinition row_Gap_Switch2_WaterFlow, row_Thr_Switch2_WaterFlow, row_Gap_Switch_Dew, row_Thr_Switch_Dew;
          private RowDefinition row_Gap_LowTemp, row_Thr_LowTemp, row_Gap_Switch_LowTemp, row_Thr_Switch_LowTemp;

          private RowDefinition row_Smart_Risk_Value_Burning_Fiber, row_Gap_Risk_Value_Burning_Fiber;
          private RowDefinition row_Smart_Risk_Value_PD_SD1_Open, row_Gap_Risk_Value_PD_SD1_Open, row_Smart_Risk_Value_PD_SD1_Close, row_Gap_Risk_Value_PD_SD1_Close;
          private RowDefinition row_Smart_Risk_Value_PD1_Open, row_Gap_Risk_Value_PD1_Open, row_Smart_Risk_Value_PD1_Close, row_Gap_Risk_Value_PD1_Close;
          private RowDefinition row_Smart_Risk_Value_PD2_Open, row_Gap_Risk_Value_PD2_Open, row_Smart_Risk_Value_PD2_Close, row_Gap_Risk_Value_PD2_Close;
          private RowDefinition row_Smart_Risk_Value_Bwd, row_Gap_Risk_Value_Bwd, row_Smart_Risk_Value_Bwd_Strong, row_Gap_Risk_Value_Bwd_Strong;
          private RowDefinition row_Smart_Ratio_Power_Attenuation, row_Gap_Ratio_Power_Attenuation;

          private RowDefinition row_ModName, row_BaseInfo;
          private RowDefinition row_PN, row_Gap_PN, row_SN, row_Gap_SN, row_ID, row_Gap_ID, row_Type, row_Gap_Type;
          private RowDefinition row_HardVer, row_Gap_Ver, row_MakeDate, row_Gap_MakeDate, row_MachineDate, row_Gap_MachineDate;
          private RowDefinition row_MachineTime, row_Gap_Time, row_Flag, row_FirstFlag, row_AccTime;

          private Label label_OverCurr, label_OverCurr_PA, label_Forward, label_CombinerForward, label_Bwd_no_load_Volt;
          private Label label_Back, label_Back_Enable, label_Back_Time, label_Back_Points, label_Bwd_Lock_Count, label_Bwd_Lock_Cycle;
          private Label label_10Percent, label_RedCurr, label_OuterScaling, label_InterScaling, label_K, label_B;
          private Label label_PowerA, label_PowerB, label_PowerC, label_Scaling_MO, label_Pout_MO, label_Scaling_PA;
          private Label label_Source_OpenDelay, label_Source_CloseDelay, label_Air_Temp, label_Air_Humi;
          private Label label_Chiller_Target_High_Temp, label_Chiller_Target_Low_Temp, label_PD_Gain, label_FPGA_Pwd_PD_Volt;
          private Label label_Pump_Idle_Current, label_EX_Pwr_Display_Calibration, label_Fwd_Lock_Count, label_PD_Gain_MB;
          private Label label_External_Control_Power_Correction, label_Current_Beforehand_1, label_Current_Beforehand_2, label_Current_Beforehand_TIM;
          private Label label_MO_DAC_Enable, label_Power_Calibration_Coefficient, label_Power_Calibration_Range, label_Power_Calibration_Enable;
          private Label label_Regular_Maintenance_Interval, label_Light_Leak_RefVolt, label_Light_Leak_Enable_Time, label_Dehumidifier_Run_DewTemp;
          private Label lb_Back_Delay, lb_Light_Leak_Time;
          private Label label_PumpT, label_Switch_PumpT, label_PumpI, label_WBT, label_OWBT, label_Switch_WBT, label_Switch_EWBT;
          private Label label_Switch_WBT_MO, label_Switch_WBT_PA, label_QBHT, label_QBHT_Enable, label_QBH_Install_Enable;
          private Label label_QBHT_Lock_Count, label_QBHT_Lock_Cycle, label_OMT, label_OMH, label_Water, label_WaterTemp;
          private Label label_CouplerT_3000W, label_Switch_CouplerT, label_CPST_3000W, label_Switch_CPST1, label_Switch_CPST2;
          private Label label_BoxT_3000W, label_BoxH_3000W, label_Chiller_Thr_Flow, label_Chiller_Thr_Temp, label_WaterTemp2;
          private Label label_Switch2_Lock, label_Switch2_OWBT, label_Switch2_EWBT, label_Switch2_WaterFlow, label_Switch_Dew;
          private Label label_LowTemp, label_Switch_LowTemp;
          private Label label_Risk_Value_Burning_Fiber, label_Risk_Value_PD_SD1_Open, label_Risk_Value_PD_SD1_Close;
          private Label label_Risk_Value_PD1_Open, label_Risk_Value_PD1_Close, label_Risk_Value_PD2_Open, label_Risk_Value_PD2_Close;
          private Label label_Risk_Value_Bwd, label_Risk_Value_Bwd_Strong, label_Ratio_Power_Attenuation;
          private Label lb_ModName, lb_Admin_Tip, lb_Admin_Msg, lb_Admin_Enable, lb_Admin_Disable;
          private Label label_PN, label_SN, label_ID, label_Type, label_Version, label_ProductionDate;
          private Label label_MachineDate, label_MachineTime, label_Flag, label_FirstLock, label_AccTime;
          private Label lb_User_Tip, lb_Password_Tip, label_Decrypt, lb_Login_Tip;

          private ComboBox combo_RefNo, combo_Back_Enable, combo_FPGA_Back_Enable, combo_PD_No, combo_Pump_Brand, combo_PD_No_MB;
          private ComboBox combo_MO_DAC_Enable, combo_Power_Calibration_Range, combo_Power_Calibration_Enable, combo_Light_Leak_Enable;
          private ComboBox combo_Switch_PumpT, combo_Switch_WBT, combo_Switch_EWBT, combo_Switch_WBT_MO, combo_Switch_WBT_PA;
          private ComboBox combo_QBHT_Enable, combo_QBH_Install_Enable, combo_Switch_CouplerT, combo_Switch_CPST1, combo_Switch_CPST2;
          private ComboBox combo_Switch2_Lock, combo_Switch2_OWBT, combo_Switch2_EWBT, combo_Switch2_WaterFlow, combo_Switch_Dew;
          private ComboBox combo_Switch_LowTemp, combo_ID, combo_Type;

          private MyNumericUpDown myNumericUpDown_OverCurr, myNumericUpDown_OverCurr_PA, myNumericUpDown_Forward, myNumericUpDown_CombinerForward;
          private MyNumericUpDown myNumericUpDown_Bwd_no_load_Volt, myNumericUpDown_Back, myNumericUpDown_Back_Delay, myNumericUpDown_Back_Time;
          private MyNumericUpDown myNumericUpDown_Bwd_Lock_Count, myNumericUpDown_Bwd_Lock_Cycle, myNumericUpDown_10percent, myNumericUpDown_RedCurr;
          private MyNumericUpDown myNumericUpDown_FullPwrScaling_Outer, myNumericUpDown_FullPwrScaling_Inter, myNumericUpDown_K, myNumericUpDown_B;
          private MyNumericUpDown myNumericUpDown_PowerA, myNumericUpDown_PowerB, myNumericUpDown_PowerC;
          private MyNumericUpDown myNumericUpDown_FullPwrScaling_MO, myNumericUpDown_Pout_MO, myNumericUpDown_FullPwrScaling_PA;
          private MyNumericUpDown myNumericUpDown_Source_OpenDelay, myNumericUpDown_Source_CloseDelay, myNumericUpDown_Air_Temp, myNumericUpDown_Air_Humi;
          private MyNumericUpDown myNumericUpDown_Chiller_Target_High_Temp, myNumericUpDown_Chiller_Target_Low_Temp;
          private MyNumericUpDown myNumericUpDown_PD_Gain, myNumericUpDown_FPGA_Pwd_PD_Volt, myNumericUpDown_Pump_Idle_Current;
          private MyNumericUpDown myNumericUpDown_EX_Pwr_Display_Calibration, myNumericUpDown_Fwd_Lock_Count, myNumericUpDown_PD_Gain_MB;
          private MyNumericUpDown myNumericUpDown_External_Control_Power_Correction, myNumericUpDown_Current_Beforehand_1;
          private MyNumericUpDown myNumericUpDown_Current_Beforehand_2, myNumericUpDown_Current_Beforehand_TIM;
          private MyNumericUpDown myNumericUpDown_Power_Calibration_Coefficient, myNumericUpDown_Regular_Maintenance_Interval;
          private MyNumericUpDown myNumericUpDown_Light_Leak_RefVolt, myNumericUpDown_Light_Leak_Time, myNumericUpDown_Dehumidifier_Run_DewTemp;
          private MyNumericUpDown myNumericUpDown_PumpT, myNumericUpDown_PumpI, myNumericUpDown_WBT, myNumericUpDown_OWBT, myNumericUpDown_QBHT;
          private MyNumericUpDown myNumericUpDown_QBHT_Lock_Count, myNumericUpDown_QBHT_Lock_Cycle, myNumericUpDown_OMT, myNumericUpDown_OMH;
          private MyNumericUpDown myNumericUpDown_Water, myNumericUpDown_WaterTemp, myNumericUpDown_CouplerT_3000W, myNumericUpDown_CPST_3000W;
          private MyNumericUpDown myNumericUpDown_BoxT_3000W, myNumericUpDown_BoxH_3000W, myNumericUpDown_Chiller_Thr_Flow;
          private MyNumericUpDown myNumericUpDown_Chiller_Thr_Temp, myNumericUpDown_WaterTemp2, myNumericUpDown_LowTemp;
          private MyNumericUpDown myNumericUpDown_Risk_Value_Burning_Fiber, myNumericUpDown_Risk_Value_PD_SD1_Open, myNumericUpDown_Risk_Value_PD_SD1_Close;
          private MyNumericUpDown myNumericUpDown_Risk_Value_PD1_Open, myNumericUpDown_Risk_Value_PD1_Close;
          private MyNumericUpDown myNumericUpDown_Risk_Value_PD2_Open, myNumericUpDown_Risk_Value_PD2_Close;
          private MyNumericUpDown myNumericUpDown_Risk_Value_Bwd, myNumericUpDown_Risk_Value_Bwd_Strong, myNumericUpDown_Ratio_Power_Attenuation;

          private MyEditButton myEditButton_OverCurr, myEditButton_OverCurr_PA, myEditButton_Forward, myEditButton_CombinerForward;
          private MyEditButton myEditButton_Bwd_no_load_Volt, myEditButton_Back, myEditButton_Back_Enable, myEditButton_Back_Time;
          private MyEditButton myEditButton_Back_Points, myEditButton_Bwd_Lock_Count, myEditButton_Bwd_Lock_Cycle, myEditButton_10Percent;
          private MyEditButton myEditButton_RedCurr, myEditButton_FullPwrScaling_Outer, myEditButton_FullPwrScaling_Inter, myEditButton_K, myEditButton_B;
          private MyEditButton myEditButton_PowerA, myEditButton_PowerB, myEditButton_PowerC;
          private MyEditButton myEditButton_FullPwrScaling_MO, myEditButton_Pout_MO, myEditButton_FullPwrScaling_PA;
          private MyEditButton myEditButton_Source_OpenDelay, myEditButton_Source_CloseDelay, myEditButton_Air_Temp, myEditButton_Air_Humi;
          private MyEditButton myEditButton_Chiller_Target_High_Temp, myEditButton_Chiller_Target_Low_Temp;
          private MyEditButton myEditButton_PD_Gain, myEditButton_FPGA_Pwd_PD_Volt, myEditButton_Pump_Idle_Current;
          private MyEditButton myEditButton_EX_Pwr_Display_Calibration, myEditButton_Fwd_Lock_Count, myEditButton_PD_Gain_MB;
          private MyEditButton myEditButton_External_Control_Power_Correction, myEditButton_Current_Beforehand_1;
          private MyEditButton myEditButton_Current_Beforehand_2, myEditButton_Current_Beforehand_TIM, myEditButton_MO_DAC_Enable;
          private MyEditButton myEditButton_Power_Calibration_Coefficient, myEditButton_Power_Calibration_Range, myEditButton_Power_Calibration_Enable;
          private MyEditButton myEditButton_Regular_Maintenance_Interval, myEditButton_Light_Leak_RefVolt, myEditButton_Light_Leak_Enable_Time;
          private MyEditButton myEditButton_Dehumidifier_Run_DewTemp, myEditButton_KB;
          private MyEditButton myEditButton_PumpT, myEditButton_Switch_PumpT, myEditButton_PumpI, myEditButton_WBT, myEditButton_OWBT;
          private MyEditButton myEditButton_Switch_WBT, myEditButton_Switch_EWBT, myEditButton_Switch_WBT_MO, myEditButton_Switch_WBT_PA;
          private MyEditButton myEditButton_QBHT, myEditButton_QBHT_Enable, myEditButton_QBH_Install_Enable;
          private MyEditButton myEditButton_QBHT_Lock_Count, myEditButton_QBHT_Lock_Cycle, myEditButton_OMT, myEditButton_OMH;
          private MyEditButton myEditButton_Water, myEditButton_WaterTemp, myEditButton_CouplerT_3000W, myEditButton_Switch_CouplerT;
          private MyEditButton myEditButton_CPST_3000W, myEditButton_Switch_CPST1, myEditButton_Switch_CPST2;
          private MyEditButton myEditButton_BoxT_3000W, myEditButton_BoxH_3000W, myEditButton_Chiller_Thr_Flow, myEditButton_Chiller_Thr_Temp;
          private MyEditButton myEditButton_WaterTemp2, myEditButton_Switch2_Lock, myEditButton_Switch2_OWBT, myEditButton_Switch2_EWBT;
          private MyEditButton myEditButton_Switch2_WaterFlow, myEditButton_Switch_Dew, myEditButton_LowTemp, myEditButton_Switch_LowTemp;
          private MyEditButton myEditButton_Report, myEditButton_Import, myEditButton_Export;
          private MyEditButton myEditButton_PN, myEditButton_SN, myEditButton_ID, myEditButton_Type, myEditButton_Version;
          private MyEditButton myEditButton_ProductionDate, myEditButton_MachineDate, myEditButton_MachineTime;

          private MyButton myButton_KB, myButton_Pwd, myButton_Admin_Enable, myButton_Exit;
          private MyButton myButton_Marking, myButton_FirstLock, myButton_ProductionDate_Today, myButton_MachineDate_Today;
          private MyButton myButton_L_TM, myButton_ClearFlag, myButton_AccTime;

          private PasswordBox password_Admin, passwordBox1;
          private TextBox text_PN, text_SN, text_Version, text_Flag, text_FirstLock, text_AccTime, tb_User, tb_Password;
          private DatePicker datePicker_ProductionDate, datePicker_MachineDate;
          private MyTimeSpanPicker myTimeSpanPicker_MachineTime;
          private Image image1, btn_OK, image2;
          private Border border1;
          private CheckBox check_ShowPassword;

          #endregion

          public MySetting()
          {
              InitializeComponent();    
          }

          #region 界面布局

          private void InitializeComponent()
          {
              Grid root = new Grid();
              root.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
              root.RowDefinitions.Add(new RowDefinition());
              root.ColumnDefinitions.Add(new ColumnDefinition());
              root.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

              grid_Setting = new Grid();
              Grid.SetRow(grid_Setting, 1);
              root.Children.Add(grid_Setting);

              //Ref
              scrollViewer_Ref = new ScrollViewer();
              grid_Ref = new Grid();
              scrollViewer_Ref.Content = grid_Ref;
              grid_Setting.Children.Add(scrollViewer_Ref);
              grid_Ref.ColumnDefinitions.Add(column_RefNo = new ColumnDefinition());
              grid_Ref.ColumnDefinitions.Add(column_RefValue = new ColumnDefinition());
              grid_Ref.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
              grid_Ref.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

              row_Ref_OverCurr = NewRow(grid_Ref); row_Gap_OverCurr = NewRow(grid_Ref);
              row_Ref_OverCurr_PA = NewRow(grid_Ref); row_Gap_OverCurr_PA = NewRow(grid_Ref);
              row_Ref_Ford = NewRow(grid_Ref); row_Gap_Ford = NewRow(grid_Ref);
              row_Ref_CombinerFord = NewRow(grid_Ref); row_Gap_CombinerFord = NewRow(grid_Ref);
              row_Ref_Bwd_no_load_Volt = NewRow(grid_Ref); row_Gap_Bwd_no_load_Volt = NewRow(grid_Ref);
              row_Ref_Back = NewRow(grid_Ref); row_Gap_Back = NewRow(grid_Ref);
              row_Ref_Back_Enable = NewRow(grid_Ref); row_Gap_Back_Enable = NewRow(grid_Ref);
              row_Ref_Back_Time = NewRow(grid_Ref); row_Gap_Back_Time = NewRow(grid_Ref);
              row_Ref_Back_Points = NewRow(grid_Ref); row_Gap_Back_Points = NewRow(grid_Ref);
              row_Ref_Bwd_Lock_Count = NewRow(grid_Ref); row_Gap_Bwd_Lock_Count = NewRow(grid_Ref);
              row_Ref_Bwd_Lock_Cycle = NewRow(grid_Ref); row_Gap_Bwd_Lock_Cycle = NewRow(grid_Ref);
              row_Ref_10Percent = NewRow(grid_Ref); row_Gap_10Percent = NewRow(grid_Ref);
              row_RedCurr = NewRow(grid_Ref); row_Gap_RedCurr = NewRow(grid_Ref);
              row_OuterScaling = NewRow(grid_Ref); row_Gap_OuterScaling = NewRow(grid_Ref);
              row_InterScaling = NewRow(grid_Ref); row_Gap_InterScaling = NewRow(grid_Ref);
              row_K = NewRow(grid_Ref); row_Gap_K = NewRow(grid_Ref);
              row_B = NewRow(grid_Ref); row_Gap_B = NewRow(grid_Ref);
              row_PowerA = NewRow(grid_Ref); row_Gap_PowerA = NewRow(grid_Ref);
              row_PowerB = NewRow(grid_Ref); row_Gap_PowerB = NewRow(grid_Ref);
              row_PowerC = NewRow(grid_Ref); row_Gap_PowerC = NewRow(grid_Ref);
              row_Scaling_MO = NewRow(grid_Ref); row_Gap_Scaling_MO = NewRow(grid_Ref);
              row_Pout_MO = NewRow(grid_Ref); row_Gap_Pout_MO = NewRow(grid_Ref);
              row_Scaling_PA = NewRow(grid_Ref); row_Gap_Scaling_PA = NewRow(grid_Ref);
              row_Source_OpenDelay = NewRow(grid_Ref); row_Gap_Source_OpenDelay = NewRow(grid_Ref);
              row_Source_CloseDelay = NewRow(grid_Ref); row_Gap_Source_CloseDelay = NewRow(grid_Ref);
              row_Air_Temp = NewRow(grid_Ref); row_Gap_Air_Temp = NewRow(grid_Ref);
              row_Air_Humi = NewRow(grid_Ref); row_Gap_Air_Humi = NewRow(grid_Ref);
              row_Chiller_Target_High_Temp = NewRow(grid_Ref); row_Gap_Chiller_Target_High_Temp = NewRow(grid_Ref);
              row_Chiller_Target_Low_Temp = NewRow(grid_Ref); row_Gap_Chiller_Target_Low_Temp = NewRow(grid_Ref);
              row_PD_Gain = NewRow(grid_Ref); row_Gap_PD_Gain = NewRow(grid_Ref);
              row_Ref_FPGA_Pwd_PD_Volt = NewRow(grid_Ref); row_Gap_FPGA_Pwd_PD_Volt = NewRow(grid_Ref);
              row_Ref_Pump_Idle_Current = NewRow(grid_Ref); row_Gap_Pump_Idle_Current = NewRow(grid_Ref);
              row_Ref_EX_Pwr_Display_Calibration = NewRow(grid_Ref); row_Gap_EX_Pwr_Display_Calibration = NewRow(grid_Ref);
              row_Ref_Fwd_Lock_Count = NewRow(grid_Ref); row_Gap_Fwd_Lock_Count = NewRow(grid_Ref);
              row_PD_Gain_MB = NewRow(grid_Ref); row_Gap_PD_Gain_MB = NewRow(grid_Ref);
              row_External_Control_Power_Correction = NewRow(grid_Ref); row_Gap_External_Control_Power_Correction = NewRow(grid_Ref);
              row_Current_Beforehand_1 = NewRow(grid_Ref); row_Gap_Current_Beforehand_1 = NewRow(grid_Ref);
              row_Current_Beforehand_2 = NewRow(grid_Ref); row_Gap_Current_Beforehand_2 = NewRow(grid_Ref);
              row_Current_Beforehand_TIM = NewRow(grid_Ref); row_Gap_Current_Beforehand_TIM = NewRow(grid_Ref);
              row_Ref_MO_DAC_Enable = NewRow(grid_Ref); row_Gap_MO_DAC_Enable = NewRow(grid_Ref);
              row_Power_Calibration_Coefficient = NewRow(grid_Ref); row_Gap_Power_Calibration_Coefficient = NewRow(grid_Ref);
              row_Power_Calibration_Range = NewRow(grid_Ref); row_Gap_Power_Calibration_Range = NewRow(grid_Ref);
              row_Power_Calibration_Enable = NewRow(grid_Ref); row_Gap_Power_Calibration_Enable = NewRow(grid_Ref);
              row_Regular_Maintenance_Interval = NewRow(grid_Ref); row_Gap_Regular_Maintenance_Interval = NewRow(grid_Ref);
              row_Ref_Light_Leak_RefVolt = NewRow(grid_Ref); row_Gap_Light_Leak_RefVolt = NewRow(grid_Ref);
              row_Ref_Light_Leak_Enable_Time = NewRow(grid_Ref); row_Gap_Light_Leak_Enable_Time = NewRow(grid_Ref);
              row_Dehumidifier_Run_DewTemp = NewRow(grid_Ref); row_Gap_Dehumidifier_Run_DewTemp = NewRow(grid_Ref);

              PlaceRow(grid_Ref, row_Ref_OverCurr, label_OverCurr = new Label(), myEditButton_OverCurr = new MyEditButton(), myNumericUpDown_OverCurr = new MyNumericUpDown());
              PlaceRow(grid_Ref, row_Ref_OverCurr_PA, label_OverCurr_PA = new Label(), myEditButton_OverCurr_PA = new MyEditButton(), myNumericUpDown_OverCurr_PA = new MyNumericUpDown());
              PlaceRow(grid_Ref, row_Ref_Ford, label_Forward = new Label(), myEditButton_Forward = new MyEditButton(), myNumericUpDown_Forward = new MyNumericUpDown());
              PlaceRow(grid_Ref, row_Ref_CombinerFord, label_CombinerForward = new Label(), myEditButton_CombinerForward = new MyEditButton(), myNumericUpDown_CombinerForward = new MyNumericUpDown());
              PlaceRow(grid_Ref, row_Ref_Bwd_no_load_Volt, label_Bwd_no_load_Volt = new Label(), myEditButton_Bwd_no_load_Volt = new MyEditButton(), myNumericUpDown_Bwd_no_load_Volt = new MyNumericUpDown());
              PlaceRow(grid_Ref, row_Ref_Back, label_Back = new Label(), myEditButton_Back = new MyEditButton(), myNumericUpDown_Back = new MyNumericUpDown());
              PlaceRow(grid_Ref, row_Ref_Back_Enable, label_Back_Enable = new Label(), myEditButton_Back_Enable = new MyEditButton(), combo_Back_Enable = new ComboBox());
              PlaceRow(grid_Ref, row_Ref_Back_Time, label_Back_Time = new Label(), myEditButton_Back_Time = new MyEditButton(), myNumericUpDown_Back_Delay = new MyNumericUpDown(), lb_Back_Delay = new Label());
              PlaceRow(grid_Ref, row_Ref_Back_Points, label_Back_Points = new Label(), myEditButton_Back_Points = new MyEditButton(), myNumericUpDown_Back_Time = new MyNumericUpDown(), combo_FPGA_Back_Enable = new ComboBox());
              PlaceRow(grid_Ref, row_Ref_Bwd_Lock_Count, label_Bwd_Lock_Count = new Label(), myEditButton_Bwd_Lock_Count = new MyEditButton(), myNumericUpDown_Bwd_Lock_Count = new MyNumericUpDown());
              PlaceRow(grid_Ref, row_Ref_Bwd_Lock_Cycle, label_Bwd_Lock_Cycle = new Label(), myEditButton_Bwd_Lock_Cycle = new MyEditButton(), myNumericUpDown_Bwd_Lock_Cycle = new MyNumericUpDown());
              PlaceRow(grid_Ref, row_Ref_10Percent, label_10Percent = new Label(), myEditButton_10Percent = new MyEditButton(), myNumericUpDown_10percent = new MyNumericUpDown());
              PlaceRow(grid_Ref, row_RedCurr, label_RedCurr = new Label(), myEditButton_RedCurr = new MyEditButton(), myNumericUpDown_RedCurr = new MyNumericUpDown());
              PlaceRow(grid_Ref, row_OuterScaling, label_OuterScaling = new Label(), myEditButton_FullPwrScaling_Outer = new MyEditButton(), myNumericUpDown_FullPwrScaling_Outer = new MyNumericUpDown());
              PlaceRow(grid_Ref, row_InterScaling, label_InterScaling = new Label(), myEditButton_FullPwrScaling_Inter = new MyEditButton(), myNumericUpDown_FullPwrScaling_Inter = new MyNumericUpDown());
              PlaceRow(grid_Ref, row_K, label_K = new Label(), myEditButton_K = new MyEditButton(), myNumericUpDown_K = new MyNumericUpDown());
              PlaceRow(grid_Ref, row_B, label_B = new Label(), myEditButton_B = new MyEditButton(), myNumericUpDown_B = new MyNumericUpDown());
              PlaceRow(grid_Ref, row_PowerA, label_PowerA = new Label(), myEditButton_PowerA = new MyEditButton(), myNumericUpDown_PowerA = new MyNumericUpDown());
              PlaceRow(grid_Ref, row_PowerB, label_PowerB = new Label(), myEditButton_PowerB = new MyEditButton(), myNumericUpDown_PowerB = new MyNumericUpDown());
              PlaceRow(grid_Ref, row_PowerC, label_PowerC = new Label(), myEditButton_PowerC = new MyEditButton(), myNumericUpDown_PowerC = new MyNumericUpDown());
              PlaceRow(grid_Ref, row_Scaling_MO, label_Scaling_MO = new Label(), myEditButton_FullPwrScaling_MO = new MyEditButton(), myNumericUpDown_FullPwrScaling_MO = new MyNumericUpDown());
              PlaceRow(grid_Ref, row_Pout_MO, label_Pout_MO = new Label(), myEditButton_Pout_MO = new MyEditButton(), myNumericUpDown_Pout_MO = new MyNumericUpDown());
              PlaceRow(grid_Ref, row_Scaling_PA, label_Scaling_PA = new Label(), myEditButton_FullPwrScaling_PA = new MyEditButton(), myNumericUpDown_FullPwrScaling_PA = new MyNumericUpDown());
              PlaceRow(grid_Ref, row_Source_OpenDelay, label_Source_OpenDelay = new Label(), myEditButton_Source_OpenDelay = new MyEditButton(), myNumericUpDown_Source_OpenDelay = new MyNumericUpDown());
              PlaceRow(grid_Ref, row_Source_CloseDelay, label_Source_CloseDelay = new Label(), myEditButton_Source_CloseDelay = new MyEditButton(), myNumericUpDown_Source_CloseDelay = new MyNumericUpDown());
              PlaceRow(grid_Ref, row_Air_Temp, label_Air_Temp = new Label(), myEditButton_Air_Temp = new MyEditButton(), myNumericUpDown_Air_Temp = new MyNumericUpDown());
              PlaceRow(grid_Ref, row_Air_Humi, label_Air_Humi = new Label(), myEditButton_Air_Humi = new MyEditButton(), myNumericUpDown_Air_Humi = new MyNumericUpDown());
              PlaceRow(grid_Ref, row_Chiller_Target_High_Temp, label_Chiller_Target_High_Temp = new Label(), myEditButton_Chiller_Target_High_Temp = new MyEditButton(), myNumericUpDown_Chiller_Target_High_Temp = new MyNumericUpDown());
              PlaceRow(grid_Ref, row_Chiller_Target_Low_Temp, label_Chiller_Target_Low_Temp = new Label(), myEditButton_Chiller_Target_Low_Temp = new MyEditButton(), myNumericUpDown_Chiller_Target_Low_Temp = new MyNumericUpDown());
              PlaceRow(grid_Ref, row_PD_Gain, label_PD_Gain = new Label(), myEditButton_PD_Gain = new MyEditButton(), combo_PD_No = new ComboBox(), myNumericUpDown_PD_Gain = new MyNumericUpDown());
              PlaceRow(grid_Ref, row_Ref_FPGA_Pwd_PD_Volt, label_FPGA_Pwd_PD_Volt = new Label(), myEditButton_FPGA_Pwd_PD_Volt = new MyEditButton(), myNumericUpDown_FPGA_Pwd_PD_Volt = new MyNumericUpDown());
              PlaceRow(grid_Ref, row_Ref_Pump_Idle_Current, label_Pump_Idle_Current = new Label(), myEditButton_Pump_Idle_Current = new MyEditButton(), combo_Pump_Brand = new ComboBox(), myNumericUpDown_Pump_Idle_Current = new MyNumericUpDown());
              PlaceRow(grid_Ref, row_Ref_EX_Pwr_Display_Calibration, label_EX_Pwr_Display_Calibration = new Label(), myEditButton_EX_Pwr_Display_Calibration = new MyEditButton(), myNumericUpDown_EX_Pwr_Display_Calibration = new MyNumericUpDown());
              PlaceRow(grid_Ref, row_Ref_Fwd_Lock_Count, label_Fwd_Lock_Count = new Label(), myEditButton_Fwd_Lock_Count = new MyEditButton(), myNumericUpDown_Fwd_Lock_Count = new MyNumericUpDown());
              PlaceRow(grid_Ref, row_PD_Gain_MB, label_PD_Gain_MB = new Label(), myEditButton_PD_Gain_MB = new MyEditButton(), combo_PD_No_MB = new ComboBox(), myNumericUpDown_PD_Gain_MB = new MyNumericUpDown());
              PlaceRow(grid_Ref, row_External_Control_Power_Correction, label_External_Control_Power_Correction = new Label(), myEditButton_External_Control_Power_Correction = new MyEditButton(), myNumericUpDown_External_Control_Power_Correction = new MyNumericUpDown());
              PlaceRow(grid_Ref, row_Current_Beforehand_1, label_Current_Beforehand_1 = new Label(), myEditButton_Current_Beforehand_1 = new MyEditButton(), myNumericUpDown_Current_Beforehand_1 = new MyNumericUpDown());
              PlaceRow(grid_Ref, row_Current_Beforehand_2, label_Current_Beforehand_2 = new Label(), myEditButton_Current_Beforehand_2 = new MyEditButton(), myNumericUpDown_Current_Beforehand_2 = new MyNumericUpDown());
              PlaceRow(grid_Ref, row_Current_Beforehand_TIM, label_Current_Beforehand_TIM = new Label(), myEditButton_Current_Beforehand_TIM = new MyEditButton(), myNumericUpDown_Current_Beforehand_TIM = new MyNumericUpDown());
              PlaceRow(grid_Ref, row_Ref_MO_DAC_Enable, label_MO_DAC_Enable = new Label(), myEditButton_MO_DAC_Enable = new MyEditButton(), combo_MO_DAC_Enable = new ComboBox());
              PlaceRow(grid_Ref, row_Power_Calibration_Coefficient, label_Power_Calibration_Coefficient = new Label(), myEditButton_Power_Calibration_Coefficient = new MyEditButton(), myNumericUpDown_Power_Calibration_Coefficient = new MyNumericUpDown());
              PlaceRow(grid_Ref, row_Power_Calibration_Range, label_Power_Calibration_Range = new Label(), myEditButton_Power_Calibration_Range = new MyEditButton(), combo_Power_Calibration_Range = new ComboBox());
              PlaceRow(grid_Ref, row_Power_Calibration_Enable, label_Power_Calibration_Enable = new Label(), myEditButton_Power_Calibration_Enable = new MyEditButton(), combo_Power_Calibration_Enable = new ComboBox());
              PlaceRow(grid_Ref, row_Regular_Maintenance_Interval, label_Regular_Maintenance_Interval = new Label(), myEditButton_Regular_Maintenance_Interval = new MyEditButton(), myNumericUpDown_Regular_Maintenance_Interval = new MyNumericUpDown());
              PlaceRow(grid_Ref, row_Ref_Light_Leak_RefVolt, label_Light_Leak_RefVolt = new Label(), myEditButton_Light_Leak_RefVolt = new MyEditButton(), myNumericUpDown_Light_Leak_RefVolt = new MyNumericUpDown());
              PlaceRow(grid_Ref, row_Ref_Light_Leak_Enable_Time, label_Light_Leak_Enable_Time = new Label(), myEditButton_Light_Leak_Enable_Time = new MyEditButton(), combo_Light_Leak_Enable = new ComboBox(), myNumericUpDown_Light_Leak_Time = new MyNumericUpDown(), lb_Light_Leak_Time = new Label());
              PlaceRow(grid_Ref, row_Dehumidifier_Run_DewTemp, label_Dehumidifier_Run_DewTemp = new Label(), myEditButton_Dehumidifier_Run_DewTemp = new MyEditButton(), myNumericUpDown_Dehumidifier_Run_DewTemp = new MyNumericUpDown());

              StackPanel panel_RefTools = new StackPanel();
              panel_RefTools.Children.Add(combo_RefNo = new ComboBox());
              panel_RefTools.Children.Add(myEditButton_KB = new MyEditButton());
              panel_RefTools.Children.Add(myButton_KB = new MyButton());
              Grid.SetColumn(panel_RefTools, 3);
              Grid.SetRowSpan(panel_RefTools, grid_Ref.RowDefinitions.Count);
              grid_Ref.Children.Add(panel_RefTools);

              //Thr
              scrollViewer_Thr = new ScrollViewer { Visibility = Visibility.Collapsed };
              grid_Thr = new Grid();
              scrollViewer_Thr.Content = grid_Thr;
              grid_Setting.Children.Add(scrollViewer_Thr);
              AddColumns(grid_Thr);

              row_Thr_PumpT = NewRow(grid_Thr); row_Gap_PumpT = NewRow(grid_Thr);
              row_Thr_Switch_PumpT = NewRow(grid_Thr); row_Gap_Switch_PumpT = NewRow(grid_Thr);
              row_Thr_PumpI = NewRow(grid_Thr); row_Gap_PumpI = NewRow(grid_Thr);
              row_Thr_WBT = NewRow(grid_Thr); row_Gap_WBT = NewRow(grid_Thr);
              row_Thr_OWBT = NewRow(grid_Thr); row_Gap_OWBT = NewRow(grid_Thr);
              row_Thr_Switch_WBT = NewRow(grid_Thr); row_Gap_Switch_WBT = NewRow(grid_Thr);
              row_Thr_Switch_EWBT = NewRow(grid_Thr); row_Gap_Switch_EWBT = NewRow(grid_Thr);
              row_Thr_Switch_WBT_MO = NewRow(grid_Thr); row_Gap_Switch_WBT_MO = NewRow(grid_Thr);
              row_Thr_Switch_WBT_PA = NewRow(grid_Thr); row_Gap_Switch_WBT_PA = NewRow(grid_Thr);
              row_Thr_QBHT = NewRow(grid_Thr); row_Gap_QBHT = NewRow(grid_Thr);
              row_Thr_QBHT_Enable = NewRow(grid_Thr); row_Gap_QBHT_Enable = NewRow(grid_Thr);
              row_Thr_QBH_Install_Enable = NewRow(grid_Thr); row_Gap_QBH_Install_Enable = NewRow(grid_Thr);
              row_Thr_QBHT_Lock_Count = NewRow(grid_Thr); row_Gap_QBHT_Lock_Count = NewRow(grid_Thr);
              row_Thr_QBHT_Lock_Cycle = NewRow(grid_Thr); row_Gap_QBHT_Lock_Cycle = NewRow(grid_Thr);
              row_Thr_OMT = NewRow(grid_Thr); row_Gap_OMT = NewRow(grid_Thr);
              row_Thr_OMH = NewRow(grid_Thr); row_Gap_OMH = NewRow(grid_Thr);
              row_Thr_WaterFlow = NewRow(grid_Thr); row_Gap_WaterFlow = NewRow(grid_Thr);
              row_Thr_WaterTemp = NewRow(grid_Thr); row_Gap_WaterTemp = NewRow(grid_Thr);
              row_Thr_CouplerT_3000W = NewRow(grid_Thr); row_Gap_CouplerT_3000W = NewRow(grid_Thr);
              row_Thr_Switch_CouplerT = NewRow(grid_Thr); row_Gap_Switch_CouplerT = NewRow(grid_Thr);
              row_Thr_CPST_3000W = NewRow(grid_Thr); row_Gap_CPST_3000W = NewRow(grid_Thr);
              row_Thr_Switch_CPST1 = NewRow(grid_Thr); row_Gap_Switch_CPST1 = NewRow(grid_Thr);
              row_Thr_Switch_CPST2 = NewRow(grid_Thr); row_Gap_Switch_CPST2 = NewRow(grid_Thr);
              row_Thr_BoxT_3000W = NewRow(grid_Thr); row_Gap_BoxT_3000W = NewRow(grid_Thr);
              row_Thr_BoxH_3000W = NewRow(grid_Thr);
              row_Gap_Chiller_Thr_Flow = NewRow(grid_Thr); row_Thr_Chiller_Thr_Flow = NewRow(grid_Thr);
              row_Gap_Chiller_Thr_Temp = NewRow(grid_Thr); row_Thr_Chiller_Thr_Temp = NewRow(grid_Thr);
              row_Gap_WaterTemp2 = NewRow(grid_Thr); row_Thr_WaterTemp2 = NewRow(grid_Thr);
              row_Gap_Switch2_Lock = NewRow(grid_Thr); row_Thr_Switch2_Lock = NewRow(grid_Thr);
              row_Gap_Switch2_OWBT = NewRow(grid_Thr); row_Thr_Switch2_OWBT = NewRow(grid_Thr);
              row_Gap_Switch2_EWBT = NewRow(grid_Thr); row_Thr_Switch2_EWBT = NewRow(grid_Thr);
              row_Gap_Switch2_WaterFlow = NewRow(grid_Thr); row_Thr_Switch2_WaterFlow = NewRow(grid_Thr);
              row_Gap_Switch_Dew = NewRow(grid_Thr); row_Thr_Switch_Dew = NewRow(grid_Thr);
              row_Gap_LowTemp = NewRow(grid_Thr); row_Thr_LowTemp = NewRow(grid_Thr);
              row_Gap_Switch_LowTemp = NewRow(grid_Thr); row_Thr_Switch_LowTemp = NewRow(grid_Thr);

              PlaceRow(grid_Thr, row_Thr_PumpT, label_PumpT = new Label(), myEditButton_PumpT = new MyEditButton(), myNumericUpDown_PumpT = new MyNumericUpDown());
              PlaceRow(grid_Thr, row_Thr_Switch_PumpT, label_Switch_PumpT = new Label(), myEditButton_Switch_PumpT = new MyEditButton(), combo_Switch_PumpT = new ComboBox());
              PlaceRow(grid_Thr, row_Thr_PumpI, label_PumpI = new Label(), myEditButton_PumpI = new MyEditButton(), myNumericUpDown_PumpI = new MyNumericUpDown());
              PlaceRow(grid_Thr, row_Thr_WBT, label_WBT = new Label(), myEditButton_WBT = new MyEditButton(), myNumericUpDown_WBT = new MyNumericUpDown());
              PlaceRow(grid_Thr, row_Thr_OWBT, label_OWBT = new Label(), myEditButton_OWBT = new MyEditButton(), myNumericUpDown_OWBT = new MyNumericUpDown());
              PlaceRow(grid_Thr, row_Thr_Switch_WBT, label_Switch_WBT = new Label(), myEditButton_Switch_WBT = new MyEditButton(), combo_Switch_WBT = new ComboBox());
              PlaceRow(grid_Thr, row_Thr_Switch_EWBT, label_Switch_EWBT = new Label(), myEditButton_Switch_EWBT = new MyEditButton(), combo_Switch_EWBT = new ComboBox());
              PlaceRow(grid_Thr, row_Thr_Switch_WBT_MO, label_Switch_WBT_MO = new Label(), myEditButton_Switch_WBT_MO = new MyEditButton(), combo_Switch_WBT_MO = new ComboBox());
              PlaceRow(grid_Thr, row_Thr_Switch_WBT_PA, label_Switch_WBT_PA = new Label(), myEditButton_Switch_WBT_PA = new MyEditButton(), combo_Switch_WBT_PA = new ComboBox());
              PlaceRow(grid_Thr, row_Thr_QBHT, label_QBHT = new Label(), myEditButton_QBHT = new MyEditButton(), myNumericUpDown_QBHT = new MyNumericUpDown());
              PlaceRow(grid_Thr, row_Thr_QBHT_Enable, label_QBHT_Enable = new Label(), myEditButton_QBHT_Enable = new MyEditButton(), combo_QBHT_Enable = new ComboBox());
              PlaceRow(grid_Thr, row_Thr_QBH_Install_Enable, label_QBH_Install_Enable = new Label(), myEditButton_QBH_Install_Enable = new MyEditButton(), combo_QBH_Install_Enable = new ComboBox());
              PlaceRow(grid_Thr, row_Thr_QBHT_Lock_Count, label_QBHT_Lock_Count = new Label(), myEditButton_QBHT_Lock_Count = new MyEditButton(), myNumericUpDown_QBHT_Lock_Count = new MyNumericUpDown());
              PlaceRow(grid_Thr, row_Thr_QBHT_Lock_Cycle, label_QBHT_Lock_Cycle = new Label(), myEditButton_QBHT_Lock_Cycle = new MyEditButton(), myNumericUpDown_QBHT_Lock_Cycle = new MyNumericUpDown());
              PlaceRow(grid_Thr, row_Thr_OMT, label_OMT = new Label(), myEditButton_OMT = new MyEditButton(), myNumericUpDown_OMT = new MyNumericUpDown());
              PlaceRow(grid_Thr, row_Thr_OMH, label_OMH = new Label(), myEditButton_OMH = new MyEditButton(), myNumericUpDown_OMH = new MyNumericUpDown());
              PlaceRow(grid_Thr, row_Thr_WaterFlow, label_Water = new Label(), myEditButton_Water = new MyEditButton(), myNumericUpDown_Water = new MyNumericUpDown());
              PlaceRow(grid_Thr, row_Thr_WaterTemp, label_WaterTemp = new Label(), myEditButton_WaterTemp = new MyEditButton(), myNumericUpDown_WaterTemp = new MyNumericUpDown());
              PlaceRow(grid_Thr, row_Thr_CouplerT_3000W, label_CouplerT_3000W = new Label(), myEditButton_CouplerT_3000W = new MyEditButton(), myNumericUpDown_CouplerT_3000W = new MyNumericUpDown());
              PlaceRow(grid_Thr, row_Thr_Switch_CouplerT, label_Switch_CouplerT = new Label(), myEditButton_Switch_CouplerT = new MyEditButton(), combo_Switch_CouplerT = new ComboBox());
              PlaceRow(grid_Thr, row_Thr_CPST_3000W, label_CPST_3000W = new Label(), myEditButton_CPST_3000W = new MyEditButton(), myNumericUpDown_CPST_3000W = new MyNumericUpDown());
              PlaceRow(grid_Thr, row_Thr_Switch_CPST1, label_Switch_CPST1 = new Label(), myEditButton_Switch_CPST1 = new MyEditButton(), combo_Switch_CPST1 = new ComboBox());
              PlaceRow(grid_Thr, row_Thr_Switch_CPST2, label_Switch_CPST2 = new Label(), myEditButton_Switch_CPST2 = new MyEditButton(), combo_Switch_CPST2 = new ComboBox());
              PlaceRow(grid_Thr, row_Thr_BoxT_3000W, label_BoxT_3000W = new Label(), myEditButton_BoxT_3000W = new MyEditButton(), myNumericUpDown_BoxT_3000W = new MyNumericUpDown());
              PlaceRow(grid_Thr, row_Thr_BoxH_3000W, label_BoxH_3000W = new Label(), myEditButton_BoxH_3000W = new MyEditButton(), myNumericUpDown_BoxH_3000W = new MyNumericUpDown());
              PlaceRow(grid_Thr, row_Thr_Chiller_Thr_Flow, label_Chiller_Thr_Flow = new Label(), myEditButton_Chiller_Thr_Flow = new MyEditButton(), myNumericUpDown_Chiller_Thr_Flow = new MyNumericUpDown());
              PlaceRow(grid_Thr, row_Thr_Chiller_Thr_Temp, label_Chiller_Thr_Temp = new Label(), myEditButton_Chiller_Thr_Temp = new MyEditButton(), myNumericUpDown_Chiller_Thr_Temp = new MyNumericUpDown());
              PlaceRow(grid_Thr, row_Thr_WaterTemp2, label_WaterTemp2 = new Label(), myEditButton_WaterTemp2 = new MyEditButton(), myNumericUpDown_WaterTemp2 = new MyNumericUpDown());
              PlaceRow(grid_Thr, row_Thr_Switch2_Lock, label_Switch2_Lock = new Label(), myEditButton_Switch2_Lock = new MyEditButton(), combo_Switch2_Lock = new ComboBox());
              PlaceRow(grid_Thr, row_Thr_Switch2_OWBT, label_Switch2_OWBT = new Label(), myEditButton_Switch2_OWBT = new MyEditButton(), combo_Switch2_OWBT = new ComboBox());
              PlaceRow(grid_Thr, row_Thr_Switch2_EWBT, label_Switch2_EWBT = new Label(), myEditButton_Switch2_EWBT = new MyEditButton(), combo_Switch2_EWBT = new ComboBox());
              PlaceRow(grid_Thr, row_Thr_Switch2_WaterFlow, label_Switch2_WaterFlow = new Label(), myEditButton_Switch2_WaterFlow = new MyEditButton(), combo_Switch2_WaterFlow = new ComboBox());
              PlaceRow(grid_Thr, row_Thr_Switch_Dew, label_Switch_Dew = new Label(), myEditButton_Switch_Dew = new MyEditButton(), combo_Switch_Dew = new ComboBox());
              PlaceRow(grid_Thr, row_Thr_LowTemp, label_LowTemp = new Label(), myEditButton_LowTemp = new MyEditButton(), myNumericUpDown_LowTemp = new MyNumericUpDown());
              PlaceRow(grid_Thr, row_Thr_Switch_LowTemp, label_Switch_LowTemp = new Label(), myEditButton_Switch_LowTemp = new MyEditButton(), combo_Switch_LowTemp = new ComboBox());

              //Smart
              scrollViewer_Smart = new ScrollViewer { Visibility = Visibility.Collapsed };
              grid_Smart = new Grid();
              scrollViewer_Smart.Content = grid_Smart;
              grid_Setting.Children.Add(scrollViewer_Smart);
              AddColumns(grid_Smart);

              row_Smart_Risk_Value_Burning_Fiber = NewRow(grid_Smart); row_Gap_Risk_Value_Burning_Fiber = NewRow(grid_Smart);
              row_Smart_Risk_Value_PD_SD1_Open = NewRow(grid_Smart); row_Gap_Risk_Value_PD_SD1_Open = NewRow(grid_Smart);
              row_Smart_Risk_Value_PD_SD1_Close = NewRow(grid_Smart); row_Gap_Risk_Value_PD_SD1_Close = NewRow(grid_Smart);
              row_Smart_Risk_Value_PD1_Open = NewRow(grid_Smart); row_Gap_Risk_Value_PD1_Open = NewRow(grid_Smart);
              row_Smart_Risk_Value_PD1_Close = NewRow(grid_Smart); row_Gap_Risk_Value_PD1_Close = NewRow(grid_Smart);
              row_Smart_Risk_Value_PD2_Open = NewRow(grid_Smart); row_Gap_Risk_Value_PD2_Open = NewRow(grid_Smart);
              row_Smart_Risk_Value_PD2_Close = NewRow(grid_Smart); row_Gap_Risk_Value_PD2_Close = NewRow(grid_Smart);
              row_Smart_Risk_Value_Bwd = NewRow(grid_Smart); row_Gap_Risk_Value_Bwd = NewRow(grid_Smart);
              row_Smart_Risk_Value_Bwd_Strong = NewRow(grid_Smart); row_Gap_Risk_Value_Bwd_Strong = NewRow(grid_Smart);
              row_Smart_Ratio_Power_Attenuation = NewRow(grid_Smart); row_Gap_Ratio_Power_Attenuation = NewRow(grid_Smart);

              PlaceRow(grid_Smart, row_Smart_Risk_Value_Burning_Fiber, label_Risk_Value_Burning_Fiber = new Label(), null, myNumericUpDown_Risk_Value_Burning_Fiber = new MyNumericUpDown());
              PlaceRow(grid_Smart, row_Smart_Risk_Value_PD_SD1_Open, label_Risk_Value_PD_SD1_Open = new Label(), null, myNumericUpDown_Risk_Value_PD_SD1_Open = new MyNumericUpDown());
              PlaceRow(grid_Smart, row_Smart_Risk_Value_PD_SD1_Close, label_Risk_Value_PD_SD1_Close = new Label(), null, myNumericUpDown_Risk_Value_PD_SD1_Close = new MyNumericUpDown());
              PlaceRow(grid_Smart, row_Smart_Risk_Value_PD1_Open, label_Risk_Value_PD1_Open = new Label(), null, myNumericUpDown_Risk_Value_PD1_Open = new MyNumericUpDown());
              PlaceRow(grid_Smart, row_Smart_Risk_Value_PD1_Close, label_Risk_Value_PD1_Close = new Label(), null, myNumericUpDown_Risk_Value_PD1_Close = new MyNumericUpDown());
              PlaceRow(grid_Smart, row_Smart_Risk_Value_PD2_Open, label_Risk_Value_PD2_Open = new Label(), null, myNumericUpDown_Risk_Value_PD2_Open = new MyNumericUpDown());
              PlaceRow(grid_Smart, row_Smart_Risk_Value_PD2_Close, label_Risk_Value_PD2_Close = new Label(), null, myNumericUpDown_Risk_Value_PD2_Close = new MyNumericUpDown());
              PlaceRow(grid_Smart, row_Smart_Risk_Value_Bwd, label_Risk_Value_Bwd = new Label(), null, myNumericUpDown_Risk_Value_Bwd = new MyNumericUpDown());
              PlaceRow(grid_Smart, row_Smart_Risk_Value_Bwd_Strong, label_Risk_Value_Bwd_Strong = new Label(), null, myNumericUpDown_Risk_Value_Bwd_Strong = new MyNumericUpDown());
              PlaceRow(grid_Smart, row_Smart_Ratio_Power_Attenuation, label_Ratio_Power_Attenuation = new Label(), null, myNumericUpDown_Ratio_Power_Attenuation = new MyNumericUpDown());

              //页签
              StackPanel panel_Tabs = new StackPanel { Orientation = Orientation.Horizontal };
              panel_Tabs.Children.Add(tab_Ref = new Grid { Background = Brushes.Transparent });
              panel_Tabs.Children.Add(tab_Thr = new Grid { Background = Brushes.Transparent });
              panel_Tabs.Children.Add(tab_Smart = new Grid { Background = Brushes.Transparent });
              panel_Tabs.Children.Add(myEditButton_Report = new MyEditButton());
              panel_Tabs.Children.Add(myEditButton_Import = new MyEditButton());
              panel_Tabs.Children.Add(myEditButton_Export = new MyEditButton());
              root.Children.Add(panel_Tabs);

              //管理员及基本信息
              Grid grid_Info = new Grid();
              row_ModName = NewRow(grid_Info);
              row_BaseInfo = NewRow(grid_Info);

              StackPanel panel_Admin = new StackPanel();
              panel_Admin.Children.Add(lb_ModName = new Label());
              grid_Admin_Pwd = new Grid();
              StackPanel panel_Admin_Pwd = new StackPanel();
              panel_Admin_Pwd.Children.Add(lb_Admin_Tip = new Label());
              panel_Admin_Pwd.Children.Add(password_Admin = new PasswordBox());
              panel_Admin_Pwd.Children.Add(lb_Admin_Msg = new Label());
              panel_Admin_Pwd.Children.Add(myButton_Pwd = new MyButton());
              grid_Admin_Pwd.Children.Add(panel_Admin_Pwd);
              panel_Admin.Children.Add(grid_Admin_Pwd);
              grid_Admin_Enable = new Grid { Visibility = Visibility.Collapsed };
              StackPanel panel_Admin_Enable = new StackPanel();
              panel_Admin_Enable.Children.Add(lb_Admin_Enable = new Label());
              panel_Admin_Enable.Children.Add(lb_Admin_Disable = new Label());
              panel_Admin_Enable.Children.Add(myButton_Admin_Enable = new MyButton());
              panel_Admin_Enable.Children.Add(myButton_Exit = new MyButton());
              grid_Admin_Enable.Children.Add(panel_Admin_Enable);
              panel_Admin.Children.Add(grid_Admin_Enable);
              grid_Info.Children.Add(panel_Admin);

              grid_BaseInfo = new Grid();
              Grid.SetRow(grid_BaseInfo, 1);
              grid_Info.Children.Add(grid_BaseInfo);
              AddColumns(grid_BaseInfo);

              row_PN = NewRow(grid_BaseInfo); row_Gap_PN = NewRow(grid_BaseInfo);
              row_SN = NewRow(grid_BaseInfo); row_Gap_SN = NewRow(grid_BaseInfo);
              row_ID = NewRow(grid_BaseInfo); row_Gap_ID = NewRow(grid_BaseInfo);
              row_Type = NewRow(grid_BaseInfo); row_Gap_Type = NewRow(grid_BaseInfo);
              row_HardVer = NewRow(grid_BaseInfo); row_Gap_Ver = NewRow(grid_BaseInfo);
              row_MakeDate = NewRow(grid_BaseInfo); row_Gap_MakeDate = NewRow(grid_BaseInfo);
              row_MachineDate = NewRow(grid_BaseInfo); row_Gap_MachineDate = NewRow(grid_BaseInfo);
              row_MachineTime = NewRow(grid_BaseInfo); row_Gap_Time = NewRow(grid_BaseInfo);
              row_Flag = NewRow(grid_BaseInfo);
              row_FirstFlag = NewRow(grid_BaseInfo);
              row_AccTime = NewRow(grid_BaseInfo);

              PlaceRow(grid_BaseInfo, row_PN, label_PN = new Label(), myEditButton_PN = new MyEditButton(), text_PN = new TextBox());
              PlaceRow(grid_BaseInfo, row_SN, label_SN = new Label(), myEditButton_SN = new MyEditButton(), text_SN = new TextBox());
              PlaceRow(grid_BaseInfo, row_ID, label_ID = new Label(), myEditButton_ID = new MyEditButton(), combo_ID = new ComboBox());
              PlaceRow(grid_BaseInfo, row_Type, label_Type = new Label(), myEditButton_Type = new MyEditButton(), combo_Type = new ComboBox());
              PlaceRow(grid_BaseInfo, row_HardVer, label_Version = new Label(), myEditButton_Version = new MyEditButton(), text_Version = new TextBox());
              PlaceRow(grid_BaseInfo, row_MakeDate, label_ProductionDate = new Label(), myEditButton_ProductionDate = new MyEditButton(), datePicker_ProductionDate = new DatePicker(), myButton_ProductionDate_Today = new MyButton());
              PlaceRow(grid_BaseInfo, row_MachineDate, label_MachineDate = new Label(), myEditButton_MachineDate = new MyEditButton(), datePicker_MachineDate = new DatePicker(), myButton_MachineDate_Today = new MyButton());
              PlaceRow(grid_BaseInfo, row_MachineTime, label_MachineTime = new Label(), myEditButton_MachineTime = new MyEditButton(), myTimeSpanPicker_MachineTime = new MyTimeSpanPicker(), myButton_L_TM = new MyButton());
              PlaceRow(grid_BaseInfo, row_Flag, label_Flag = new Label(), null, text_Flag = new TextBox(), myButton_Marking = new MyButton(), myButton_ClearFlag = new MyButton());
              PlaceRow(grid_BaseInfo, row_FirstFlag, label_FirstLock = new Label(), null, text_FirstLock = new TextBox(), myButton_FirstLock = new MyButton());
              PlaceRow(grid_BaseInfo, row_AccTime, label_AccTime = new Label(), null, text_AccTime = new TextBox(), myButton_AccTime = new MyButton());

              Grid.SetColumn(grid_Info, 1);
              Grid.SetRowSpan(grid_Info, 2);
              root.Children.Add(grid_Info);

              //登录
              grid_Pwd = new Grid();
              Grid.SetRowSpan(grid_Pwd, 2);
              Grid.SetColumnSpan(grid_Pwd, 2);
              StackPanel panel_Login = new StackPanel();
              panel_Login.Children.Add(image1 = new Image());
              panel_Login.Children.Add(lb_User_Tip = new Label());
              panel_Login.Children.Add(tb_User = new TextBox());
              panel_Login.Children.Add(lb_Password_Tip = new Label());
              panel_Login.Children.Add(passwordBox1 = new PasswordBox());
              panel_Login.Children.Add(tb_Password = new TextBox());
              panel_Login.Children.Add(border1 = new Border { Child = btn_OK = new Image() });
              panel_Login.Children.Add(label_Decrypt = new Label());
              panel_Login.Children.Add(lb_Login_Tip = new Label());
              panel_Login.Children.Add(check_ShowPassword = new CheckBox());
              panel_Login.Children.Add(image2 = new Image());
              grid_Pwd.Children.Add(panel_Login);
              root.Children.Add(grid_Pwd);

              //事件
              combo_RefNo.SelectionChanged += combo_RefNo_SelectionChanged;
              combo_PD_No.SelectionChanged += combo_PD_No_SelectionChanged;
              combo_PD_No_MB.SelectionChanged += combo_PD_No_MB_SelectionChanged;

              tab_Ref.MouseEnter += tab_MouseEnter;
              tab_Ref.MouseLeave += tab_MouseLeave;
              tab_Ref.MouseDown += tab_Ref_MouseDown;
              tab_Thr.MouseEnter += tab_MouseEnter;
              tab_Thr.MouseLeave += tab_MouseLeave;
              tab_Thr.MouseDown += tab_Thr_MouseDown;
              tab_Smart.MouseEnter += tab_MouseEnter;
              tab_Smart.MouseLeave += tab_MouseLeave;
              tab_Smart.MouseDown += tab_Smart_MouseDown;

              password_Admin.PasswordChanged += password_Admin_PasswordChanged;
              password_Admin.KeyDown += password_Admin_KeyDown;

              tb_User.TextChanged += tb_User_TextChanged;
              tb_User.KeyDown += tb_User_KeyDown;
              passwordBox1.PasswordChanged += passwordBox1_PasswordChanged;
              passwordBox1.KeyDown += passwordBox1_KeyDown;
              tb_Password.TextChanged += tb_Password_TextChanged;
              tb_Password.KeyDown += passwordBox1_KeyDown;

              btn_OK.MouseEnter += image_COM_MouseEnter;
              btn_OK.MouseLeave += image_COM_MouseLeave;
              btn_OK.MouseDown += image_COM_MouseDown;
              btn_OK.MouseUp += image_COM_OK_MouseUp;
              label_Decrypt.MouseEnter += image_COM_MouseEnter;
              label_Decrypt.MouseDown += image_COM_MouseDown;
              label_Decrypt.MouseLeave += image_COM_MouseLeave;
              label_Decrypt.MouseUp += image_COM_OK_MouseUp;

              check_ShowPassword.Checked += CheckBox_Checked;
              check_ShowPassword.Unchecked += CheckBox_Unchecked;

              Content = root;
          }

          private static RowDefinition NewRow(Grid grid)
          {
              RowDefinition row = new RowDefinition { Height = GridLength.Auto };
              grid.RowDefinitions.Add(row);
              return row;
          }

          private static void AddColumns(Grid grid)
          {
              grid.ColumnDefinitions.Add(new ColumnDefinition());
              grid.ColumnDefinitions.Add(new ColumnDefinition());
              grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
          }

          private static void PlaceRow(Grid grid, RowDefinition rowDefinition, UIElement label, UIElement editButton, params UIElement[] values)
          {
              int row = grid.RowDefinitions.IndexOf(rowDefinition);
              Grid.SetRow(label, row);
              grid.Children.Add(label);

              StackPanel panel = new StackPanel { Orientation = Orientation.Horizontal };
              foreach (UIElement value in values)
                  panel.Children.Add(value);
              Grid.SetRow(panel, row);
              Grid.SetColumn(panel, 1);
              grid.Children.Add(panel);

              if (editButton == null)
                  return;
              Grid.SetRow(editButton, row);
              Grid.SetColumn(editButton, 2);
              grid.Children.Add(editButton);
          }

          #endregion

          private void UserControl_Loaded(object sender, RoutedEventArgs e)
          {
              DataContext = G3_Setup.Instance;

              string str = AppDomain.CurrentDomain.BaseDirectory;
              if (str.IndexOf("仅供昊铂自动化") > 0)
              {
                  row_Ref_OverCurr_PA.Height = new GridLength(0);
                  row_Gap_OverCurr_PA.Height = new GridLength(0);
              }
              combo_RefNo.SelectedIndex = 0;
              combo_PD_No.SelectedIndex = 0;
              combo_PD_No_MB.SelectedIndex = 0;
              combo_Switch_PumpT.SelectedIndex = 1;
              combo_Switch_WBT.SelectedIndex = 1;
              combo_Switch_EWBT.SelectedIndex = 1;
              combo_Switch_WBT_MO.SelectedIndex = 1;
              combo_Switch_WBT_PA.SelectedIndex = 1;
              combo_QBHT_Enable.SelectedIndex = 1;
              combo_QBH_Install_Enable.SelectedIndex = 0;
              combo_Switch_CouplerT.SelectedIndex = 1;
              combo_Switch_CPST1.SelectedIndex = 1;
              combo_Switch_CPST2.SelectedIndex = 1;
              combo_Switch2_Lock.SelectedIndex = 2;
              combo_Switch2_OWBT.SelectedIndex = 1;
              combo_Switch2_EWBT.SelectedIndex = 1;
              combo_Switch2_WaterFlow.SelectedIndex = 1;
              combo_Switch_Dew.SelectedIndex = 1;
              combo_Switch_LowTemp.SelectedIndex = 1;

              myNumericUpDown_QBHT_Lock_Count.Visibility = Visibility.Collapsed;
              myNumericUpDown_QBHT_Lock_Cycle.Visibility = Visibility.Collapsed;
              myNumericUpDown_10percent.Visibility = Visibility.Collapsed;

              lb_Back_Delay.Visibility = Visibility.Collapsed;
              myNumericUpDown_Back_Delay.Visibility = Visibility.Collapsed;
              lb_Light_Leak_Time.Visibility = Visibility.Collapsed;
              myNumericUpDown_Light_Leak_Time.Visibility = Visibility.Collapsed;

              combo_Back_Enable.SelectionChanged += combo_Back_Enable_SelectionChanged;
              combo_Light_Leak_Enable.SelectionChanged += combo_Light_Leak_Enable_SelectionChanged;
              combo_MO_DAC_Enable.SelectionChanged += combo_MO_DAC_Enable_SelectionChanged;

              CheckBox_Unchecked(null, null);
              check_ShowPassword.Visibility = Visibility.Collapsed;

              //s命令动态回读
              DispatcherTimer DcTimer = new DispatcherTimer();
              DcTimer.Interval = new TimeSpan(0, 0, 1);
              DcTimer.Tick += new EventHandler(tick_GetPumpT);
              DcTimer.Start();

              if (G3_Common.CurrLanguage == 0)
              {
                  lb_Login_Tip.Content = "请输入登录账号";
              }
              else
              {
                  lb_Login_Tip.Content = "Please input login account";
              }

              eMyCustomerID custom = OEM.GetCustomerID();
              SetTabVisible(custom);

              if (G3_Common.CurrLanguage == 0)
                  this.FontFamily = new FontFamily("微软雅黑");
              else
                  this.FontFamily = new FontFamily("Segoe UI");


              cmbIndex_PD = (uint)G3_Setup.Instance.Hardware.PD_SD_1_No;
              cmbIndex_PD_MB = G3_Setup.Instance.Laser_MB_Hardware.PD_Select;
          }

          #region 过滤文本框双击事件并找字母焦点

          private void TextBox_SelectIndex_Change(object sender, SelectionChangedEventArgs e)
          {
              try
              {
                  if (this.IsLoaded == false)
                      return;
                  string s = null;
                  TextBox t = sender as TextBox;
                  if (e.RemovedItems.Count <= 0)
                  {
                      s = t.Text;
                      return;
                  }
                  string[] sa = (string[])e.RemovedItems[0];
                  s = sa[1];
                  if (s != null && t.Text != s && t.IsLoaded)
                  {
                      t.Foreground = Brushes.Red;
                      t.FontSize = 14;
                  }
                  else
                  {
                      t.Foreground = G3_Common.BrushBlue;
                      t.FontSize = 16;
                  }
              }
              catch { }
          }

          #endregion

          #region 隐藏TAB

          private void btn_Min_Click(object sender, RoutedEventArgs e)
          {
              Window root = Window.GetWindow(this);
              root.WindowState = WindowState.Minimized;
          }

          private void btn_Max_Click(object sender, RoutedEventArgs e)
          {
              Window root = Window.GetWindow(this);
              if (root.WindowState == WindowState.Normal)
                  root.WindowState = WindowState.Maximized;
              else
                  root.WindowState = WindowState.Normal;
          }

          private void myButton_Exit_Click(object sender, RoutedEventArgs e)
          {
              Window window = Window.GetWindow(this);
              if (window == null)
                  return;
              window.Visibility = Visibility.Hidden;
          }

          private void tab_Ref_MouseDown(object sender, MouseButtonEventArgs e)
          {
              grid_Setting.Visibility = Visibility.Visible;
              scrollViewer_Ref.Visibility = Visibility.Visible;
              scrollViewer_Thr.Visibility = Visibility.Collapsed;
              scrollViewer_Smart.Visibility = Visibility.Collapsed;
          }

          private void tab_Thr_MouseDown(object sender, MouseButtonEventArgs e)
          {
              if (myEditButton_Import.IsActive == 1)
              {
                  myEditButton_Import_Click(null, null);
                  return;
              }
              if (G3_Common.LevelMode >= 3)
              {
                  myEditButton_Import.Visibility = Visibility.Visible;
              }
              else
              {
                  myEditButton_Import.Visibility = Visibility.Collapsed;
                  if (myEditButton_Import.IsActive == 1)
                      myEditButton_Import_Click(null, null);
              }
              grid_Setting.Visibility = Visibility.Visible;
              scrollViewer_Ref.Visibility = Visibility.Collapsed;
              scrollViewer_Thr.Visibility = Visibility.Visible;
              scrollViewer_Smart.Visibility = Visibility.Collapsed;
          }

          private void tab_Smart_MouseDown(object sender, MouseButtonEventArgs e)
          {
              grid_Setting.Visibility = Visibility.Visible;
              scrollViewer_Ref.Visibility = Visibility.Collapsed;
              scrollViewer_Thr.Visibility = Visibility.Collapsed;
              scrollViewer_Smart.Visibility = Visibility.Visible;
          }

          private void tab_MouseEnter(object sender, MouseEventArgs e)
          {
              (sender as Grid).Opacity = 1;
          }

          private void tab_MouseLeave(object sender, MouseEventArgs e)
          {
              (sender as Grid).Opacity = 0.5;
          }

          private void SetTabVisible(eMyCustomerID custom)
          {
              switch (custom)
              {
                  default:
                  case eMyCustomerID.DralaDor_2:
                  case eMyCustomerID.DralaDor:
                      row_Ref_Back_Points.Height = new GridLength(0);
                      row_Gap_Back_Points.Height = new GridLength(0);
                      row_Ref_10Percent.Height = new GridLength(0);
                      row_Gap_10Percent.Height = new GridLength(0);
                      row_RedCurr.Height = new GridLength(0);
                      row_Gap_RedCurr.Height = new GridLength(0);
                      row_Ref_FPGA_Pwd_PD_Volt.Height = new GridLength(0);
                      row_Gap_FPGA_Pwd_PD_Volt.Height = new GridLength(0);
                      row_Ref_EX_Pwr_Display_Calibration.Height = new GridLength(0);
                      row_Gap_EX_Pwr_Display_Calibration.Height = new GridLength(0);
                      row_Ref_Fwd_Lock_Count.Height = new GridLength(0);
                      row_Gap_Fwd_Lock_Count.Height = new GridLength(0);
                      row_External_Control_Power_Correction.Height = new GridLength(0);
                      row_Gap_External_Control_Power_Correction.Height = new GridLength(0);
                      row_PD_Gain_MB.Height = new GridLength(0);
                      row_Gap_PD_Gain_MB.Height = new GridLength(0);
                      row_Current_Beforehand_1.Height = new GridLength(0);
                      row_Gap_Current_Beforehand_1.Height = new GridLength(0);
                      row_Current_Beforehand_2.Height = new GridLength(0);
                      row_Gap_Current_Beforehand_2.Height = new GridLength(0);
                      row_Current_Beforehand_TIM.Height = new GridLength(0);
                      row_Gap_Current_Beforehand_TIM.Height = new GridLength(0);
                      row_Dehumidifier_Run_DewTemp.Height = new GridLength(0);
                      row_Gap_Dehumidifier_Run_DewTemp.Height = new GridLength(0);
                      row_Thr_PumpT.Height = new GridLength(0);
                      row_Gap_PumpT.Height = new GridLength(0);
                      break;
                  case eMyCustomerID.Factory_Accept:
                      row_Ref_FPGA_Pwd_PD_Volt.Height = new GridLength(0);
                      row_Gap_FPGA_Pwd_PD_Volt.Height = new GridLength(0);
                      row_Ref_Fwd_Lock_Count.Height = new GridLength(0);
                      row_Gap_Fwd_Lock_Count.Height = new GridLength(0);
                      row_External_Control_Power_Correction.Height = new GridLength(0);
                      row_Gap_External_Control_Power_Correction.Height = new GridLength(0);
                      row_PD_Gain_MB.Height = new GridLength(0);
                      row_Gap_PD_Gain_MB.Height = new GridLength(0);
                      row_Dehumidifier_Run_DewTemp.Height = new GridLength(0);
                      row_Gap_Dehumidifier_Run_DewTemp.Height = new GridLength(0);
                      row_Ref_MO_DAC_Enable.Height = new GridLength(0);
                      row_Gap_MO_DAC_Enable.Height = new GridLength(0);
                      row_Power_Calibration_Coefficient.Height = new GridLength(0);
                      row_Gap_Power_Calibration_Coefficient.Height = new GridLength(0);
                      row_Power_Calibration_Range.Height = new GridLength(0);
                      row_Gap_Power_Calibration_Range.Height = new GridLength(0);
                      row_Power_Calibration_Enable.Height = new GridLength(0);
                      row_Gap_Power_Calibration_Enable.Height = new GridLength(0);
                      row_Regular_Maintenance_Interval.Height = new GridLength(0);
                      row_Gap_Regular_Maintenance_Interval.Height = new GridLength(0);
                      row_Ref_Light_Leak_Enable_Time.Height = new GridLength(0);
                      row_Gap_Light_Leak_Enable_Time.Height = new GridLength(0);

                      row_Current_Beforehand_1.Height = new GridLength(0);
                      row_Gap_Current_Beforehand_1.Height = new GridLength(0);
                      row_Current_Beforehand_2.Height = new GridLength(0);
                      row_Gap_Current_Beforehand_2.Height = new GridLength(0);
                      row_Current_Beforehand_TIM.Height = new GridLength(0);
                      row_Gap_Current_Beforehand_TIM.Height = new GridLength(0);

                      break;
              }
          }
          #endregion

          #region Ref

          private void combo_RefNo_SelectionChanged(object sender, SelectionChangedEventArgs e)
          {
              switch ((eIPG_Ref_Items)combo_RefNo.SelectedIndex)
              {
                  case eIPG_Ref_Items.OverCurr:
                      myNumericUpDown_OverCurr.BringIntoView();
                      break;
                  case eIPG_Ref_Items.OverCurr_PA:
                      myNumericUpDown_OverCurr_PA.BringIntoView();
                      break;
                  case eIPG_Ref_Items.Forward:
                      myNumericUpDown_Forward.BringIntoView();
                      break;
                  case eIPG_Ref_Items.CombinerForward:
                      myNumericUpDown_CombinerForward.BringIntoView();
                      break;
                  case eIPG_Ref_Items.Bwd_no_load_Volt:
                      myNumericUpDown_Bwd_no_load_Volt.BringIntoView();
                      break;
                  case eIPG_Ref_Items.Back:
                      lb_Back_Delay.Visibility = Visibility.Collapsed;
                      myNumericUpDown_Back_Delay.Visibility = Visibility.Collapsed;
                      myNumericUpDown_Back.BringIntoView();
                      break;
                  case eIPG_Ref_Items.Back_Enable:
                      lb_Back_Delay.Visibility = Visibility.Collapsed;
                      myNumericUpDown_Back_Delay.Visibility = Visibility.Collapsed;
                      combo_Back_Enable.BringIntoView();
                      break;
                  case eIPG_Ref_Items.Back_Time:
                      if (combo_Back_Enable.SelectedIndex == 1)
                      {
                          lb_Back_Delay.Visibility = Visibility.Collapsed;
                          myNumericUpDown_Back_Delay.Visibility = Visibility.Collapsed;
                      }
                      else
                      {
                          lb_Back_Delay.Visibility = Visibility.Visible;
                          myNumericUpDown_Back_Delay.Visibility = Visibility.Visible;
                      }
                      myNumericUpDown_Back_Delay.BringIntoView();
                      break;
                  case eIPG_Ref_Items.Back_Points:
                      myNumericUpDown_Back_Time.BringIntoView();
                      break;
                  case eIPG_Ref_Items.Bwd_Lock_Count:
                      myNumericUpDown_Bwd_Lock_Count.BringIntoView();
                      break;
                  case eIPG_Ref_Items.Bwd_Lock_Cycle:
                      myNumericUpDown_Bwd_Lock_Cycle.BringIntoView();
                      break;
                  case eIPG_Ref_Items.OK_10percent:
                      myNumericUpDown_10percent.BringIntoView();
                      break;
                  case eIPG_Ref_Items.RedCurr:
                      myNumericUpDown_RedCurr.BringIntoView();
                      break;
                  case eIPG_Ref_Items.FullPwrScaling_Outer:
                      myNumericUpDown_FullPwrScaling_Outer.BringIntoView();
                      break;
                  case eIPG_Ref_Items.FullPwrScaling_Inter:
                      myNumericUpDown_FullPwrScaling_Inter.BringIntoView();
                      break;
                  case eIPG_Ref_Items.K:
                      myNumericUpDown_K.BringIntoView();
                      break;
                  case eIPG_Ref_Items.B:
                      myNumericUpDown_B.BringIntoView();
                      break;
                  case eIPG_Ref_Items.PowerA:
                      myNumericUpDown_PowerA.BringIntoView();
                      break;
                  case eIPG_Ref_Items.PowerB:
                      myNumericUpDown_PowerB.BringIntoView();
                      break;
                  case eIPG_Ref_Items.PowerC:
                      myNumericUpDown_PowerC.BringIntoView();
                      break;
                  case eIPG_Ref_Items.FullPwrScaling_MO:
                      myNumericUpDown_FullPwrScaling_MO.BringIntoView();
                      break;
                  case eIPG_Ref_Items.Pout_MO:
                      myNumericUpDown_Pout_MO.BringIntoView();
                      break;
                  case eIPG_Ref_Items.FullPwrScaling_PA:
                      myNumericUpDown_FullPwrScaling_PA.BringIntoView();
                      break;
                  case eIPG_Ref_Items.Source_OpenDelay:
                      myNumericUpDown_Source_OpenDelay.BringIntoView();
                      break;
                  case eIPG_Ref_Items.Source_CloseDelay:
                      myNumericUpDown_Source_CloseDelay.BringIntoView();
                      break;
                  case eIPG_Ref_Items.Air_Temp:
                      myNumericUpDown_Air_Temp.BringIntoView();
                      break;
                  case eIPG_Ref_Items.Air_Humi:
                      myNumericUpDown_Air_Humi.BringIntoView();
                      break;
                  case eIPG_Ref_Items.Chiller_Target_High_Temp:
                      myNumericUpDown_Chiller_Target_High_Temp.BringIntoView();
                      break;
                  case eIPG_Ref_Items.Chiller_Target_Low_Temp:
                      myNumericUpDown_Chiller_Target_Low_Temp.BringIntoView();
                      break;
                  case eIPG_Ref_Items.PD_Gain:
                      myNumericUpDown_PD_Gain.BringIntoView();
                      break;
                  case eIPG_Ref_Items.FPGA_Pwd_PD_Volt:
                      myNumericUpDown_FPGA_Pwd_PD_Volt.BringIntoView();
                      break;
                  case eIPG_Ref_Items.Pump_Idle_Current:
                      myNumericUpDown_Pump_Idle_Current.BringIntoView();
                      break;
                  case eIPG_Ref_Items.EX_Pwr_Display_Calibration:
                      myNumericUpDown_EX_Pwr_Display_Calibration.BringIntoView();
                      break;
                  case eIPG_Ref_Items.Fwd_Lock_Count:
                      myNumericUpDown_Fwd_Lock_Count.BringIntoView();
                      break;
                  case eIPG_Ref_Items.PD_Gain_MB:
                      myNumericUpDown_PD_Gain_MB.BringIntoView();
                      break;
                  case eIPG_Ref_Items.External_Control_Power_Correction:
                      myNumericUpDown_External_Control_Power_Correction.BringIntoView();
                      break;
                  case eIPG_Ref_Items.Current_Beforehand_1:
                      myNumericUpDown_Current_Beforehand_1.BringIntoView();
                      break;
                  case eIPG_Ref_Items.Current_Beforehand_2:
                      myNumericUpDown_Current_Beforehand_2.BringIntoView();
                      break;
                  case eIPG_Ref_Items.Current_Beforehand_TIM:
                      myNumericUpDown_Current_Beforehand_TIM.BringIntoView();
                      break;
                  case eIPG_Ref_Items.MO_DAC_Enable:
                      combo_MO_DAC_Enable.BringIntoView();
                      break;
                  case eIPG_Ref_Items.Power_Calibration_Coefficient:
                      myNumericUpDown_Power_Calibration_Coefficient.BringIntoView();
                      break;
                  case eIPG_Ref_Items.Power_Calibration_Range:
                      combo_Power_Calibration_Range.BringIntoView();
                      break;
                  case eIPG_Ref_Items.Power_Calibration_Enable:
                      combo_Power_Calibration_Enable.BringIntoView();
                      break;
                  case eIPG_Ref_Items.Regular_Maintenance_Interval:
                      myNumericUpDown_Regular_Maintenance_Interval.BringIntoView();
                      break;
                  case eIPG_Ref_Items.Light_Leak_RefVolt:
                      myNumericUpDown_Light_Leak_RefVolt.BringIntoView();
                      break;
                  case eIPG_Ref_Items.Light_Leak_Enable:
                      if (combo_Light_Leak_Enable.SelectedIndex == 1)
                      {
                          lb_Light_Leak_Time.Visibility = Visibility.Collapsed;
                          myNumericUpDown_Light_Leak_Time.Visibility = Visibility.Collapsed;
                      }
                      else
                      {
                          lb_Light_Leak_Time.Visibility = Visibility.Visible;
                          myNumericUpDown_Light_Leak_Time.Visibility = Visibility.Visible;
                      }
                      combo_Light_Leak_Enable.BringIntoView();
                      break;
                  case eIPG_Ref_Items.Light_Leak_Time:
                      if (combo_Light_Leak_Enable.SelectedIndex == 1)
                      {
                          lb_Light_Leak_Time.Visibility = Visibility.Collapsed;
                          myNumericUpDown_Light_Leak_Time.Visibility = Visibility.Collapsed;
                      }
                      else
                      {
                          lb_Light_Leak_Time.Visibility = Visibility.Visible;
                          myNumericUpDown_Light_Leak_Time.Visibility = Visibility.Visible;
                      }
                      myNumericUpDown_Light_Leak_Time.BringIntoView();
                      break;
                  case eIPG_Ref_Items.Dehumidifier_Run_DewTemp:
                      myNumericUpDown_Dehumidifier_Run_DewTemp.BringIntoView();
                      break;
              }
              cmbIndex = combo_RefNo.SelectedIndex;           
          }

          private void combo_PD_No_SelectionChanged(object sender, SelectionChangedEventArgs e)
          {
              switch ((eMyPD_2pin_Select)combo_PD_No.SelectedIndex)
              {
                  case eMyPD_2pin_Select.PD1_SD1:
                      //赋值FPGA
                      cmbIndex_PD = 1;
                      //赋值软件
                      G3_Setup.Instance.Hardware.PD_SD_1_No = 0;
                      break;
                  case eMyPD_2pin_Select.PD1_SD2:
                      //赋值FPGA
                      cmbIndex_PD = 2;
                      //赋值软件
                      G3_Setup.Instance.Hardware.PD_SD_1_No = 1;
                      break;
                  case eMyPD_2pin_Select.PD2_SD1:
                      //赋值FPGA
                      cmbIndex_PD = 4;
                      //赋值软件
                      G3_Setup.Instance.Hardware.PD_SD_1_No = 2;
                      break;
                  case eMyPD_2pin_Select.PD2_SD2:
                      //赋值FPGA
                      cmbIndex_PD = 8;
                      //赋值软件
                      G3_Setup.Instance.Hardware.PD_SD_1_No = 3;
                      break;
              }
          }

          private void combo_PD_No_MB_SelectionChanged(object sender, SelectionChangedEventArgs e)
          {
              switch ((eMyPD_2pin_Select_MB)combo_PD_No_MB.SelectedIndex)
              {
                  case eMyPD_2pin_Select_MB.PD2_SD1:
                      //赋值FPGA
                      cmbIndex_PD_MB = 4;
                      //赋值软件
                      G3_Setup.Instance.Laser_MB_Hardware.PD_Select = 0;
                      break;
                  case eMyPD_2pin_Select_MB.PD2_SD2:
                      //赋值FPGA
                      cmbIndex_PD_MB = 8;
                      //赋值软件
                      G3_Setup.Instance.Laser_MB_Hardware.PD_Select = 1;
                      break;
                  case eMyPD_2pin_Select_MB.PD3_SD1:
                      //赋值FPGA
                      cmbIndex_PD_MB = 16;
                      //赋值软件
                      G3_Setup.Instance.Laser_MB_Hardware.PD_Select = 2;
                      break;
                  case eMyPD_2pin_Select_MB.PD3_SD2:
                      //赋值FPGA
                      cmbIndex_PD_MB = 32;
                      //赋值软件
                      G3_Setup.Instance.Laser_MB_Hardware.PD_Select = 3;
                      break;
              }
          }

          private void combo_Back_Enable_SelectionChanged(object sender, SelectionChangedEventArgs e)
          {
              if (item_Ref != eIPG_Ref_Items.Back_Enable)
                  return;
              if (combo_Back_Enable.SelectedIndex == 1)
              {
                  lb_Back_Delay.Visibility = Visibility.Collapsed;
                  myNumericUpDown_Back_Delay.Visibility = Visibility.Collapsed;
              }
              else
              {
                  lb_Back_Delay.Visibility = Visibility.Visible;
                  myNumericUpDown_Back_Delay.Visibility = Visibility.Visible;
              }
          }

          private void combo_MO_DAC_Enable_SelectionChanged(object sender, SelectionChangedEventArgs e)
          {
              if (combo_MO_DAC_Enable.SelectedIndex == 0)
              {
                  row_PowerC.Height = GridLength.Auto;
                  row_Gap_PowerC.Height = GridLength.Auto;
              }
              else
              {
                  row_PowerC.Height = new GridLength(0);
                  row_Gap_PowerC.Height = new GridLength(0);
              }
          }

          #endregion

          #region Thr

          private void tick_GetPumpT(object sender, EventArgs e)
          {
              if (bThr == false)   //Thr界面
                  return;

              List<string> reply;

              string cmd = _Pump.Drv_Query(eIPG_Query.T);
              if (ComSend(cmd, out reply) == false)
                  return;
              cmd = IPG_Data.DecodeData(eIPG_Cmd.T, reply[0]);

              try
              {
                  string s = cmd.Split(new char[] { ',' })[0];
                  myNumericUpDown_PumpT.DefaultValue = myNumericUpDown_PumpT.Value;
                  myNumericUpDown_PumpT.Value = decimal.Parse(s);
              }
              catch (Exception ex)
              {
                  G3_Common.AddLog(LogType.Error, cmd, ex);
              }
          }

          #endregion

          #region Exit

          private void CheckBox_Checked(object sender, RoutedEventArgs e)
          {
              tb_User.Text = password_Admin.Password;
              tb_Password.Visibility = Visibility.Visible;
              passwordBox1.Visibility = Visibility.Collapsed;
          }

          private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
          {
              password_Admin.Password = tb_User.Text;
              tb_Password.Visibility = Visibility.Collapsed;
              passwordBox1.Visibility = Visibility.Visible;
          }

          #endregion


          #region 串口下发
          private bool ComSend(string cmd, out List<string> reply)
          {
              bool res = mRS232C.SendCmd(new RS232Ctrl.RS232Cmd(cmd), out reply);
              return res;
          }

          #endregion

          private void image_OpenFile1_Report(object sender, MouseButtonEventArgs e)
          {
          }

          private void Window_MouseDown(object sender, MouseButtonEventArgs e)
          {
              this.Cursor = System.Windows.Input.Cursors.Arrow;
          }

          #region 
          private void tb_User_TextChanged(object sender, TextChangedEventArgs e)
          {
              tb_Password.Text = tb_User.Text;
          }

          private void tb_Password_TextChanged(object sender, TextChangedEventArgs e)
          {
              tb_User.Text = tb_Password.Text;
              tb_Password.Style = (Style)FindResource("Password");
          }

          private void password_Admin_PasswordChanged(object sender, RoutedEventArgs e)
          {
              this.tb_User.Text = password_Admin.Password;
              this.tb_Password.Text = password_Admin.Password;
          }

          private void passwordBox1_PasswordChanged(object sender, RoutedEventArgs e)
          {
              this.tb_Password.Text = passwordBox1.Password;
              tb_User.Text = passwordBox1.Password;
          }

          private void myButton_Pwd_Click(object sender, RoutedEventArgs e)
          {
              if (password_Admin.Password != Decrypt_Pwd(image2.Tag.ToString()))
              {
                  if (G3_Common.CurrLanguage == 0)
                  {
                      lb_Admin_Msg.Content = "密码错误，请重新输入";
                      password_Admin.Password = "";
                  }
                  else
                  {
                      lb_Admin_Msg.Content = "Password error, please re-enter";
                      password_Admin.Password = "";
                  }
                  return;
              }
              
              grid_Admin_Pwd.Visibility = Visibility.Collapsed;
              grid_Admin_Enable.Visibility = Visibility.Visible;
          }

          private void myButton_Admin_Enable_Click(object sender, RoutedEventArgs e)
          {
              UpdateData();             
              G3_Setup_IO.WriteFile_Thr();
              G3_Setup_IO.WriteFile_Base();
              G3_Setup_IO.WriteFile_Smart_Diagnosis();
              GlobalEvent.IPGLaserREF_Change("ALL");
              GlobalEvent.IPGLaserDB_Change();
              OnCloseControl(this);
          }

          private void image_Exit_Click(object sender, MouseButtonEventArgs e)
          {
              if (grid_Admin_Enable.Visibility == Visibility.Visible)
              {
                  grid_Admin_Pwd.Visibility = Visibility.Visible;
                  grid_Admin_Enable.Visibility = Visibility.Collapsed;
                  lb_Admin_Msg.Content = "";
              }
              else
              {                  
                  G3_Common.SetGrid(grid_Pwd, 0.7);
                  OnCloseControl(this);
              }
          }

          #endregion

          private string Crypt_Pwd(string str)
          {

              byte[] bytes = System.Text.Encoding.Unicode.GetBytes(str);
              string txt = System.Convert.ToBase64String(bytes);
              return txt;
          }

          private string Decrypt_Pwd(string str)
          {

              byte[] inputByteArray = System.Convert.FromBase64String(str);
              string txt = System.Text.Encoding.Unicode.GetString(inputByteArray);
              return txt;
          }

          private void image_COM_MouseEnter(object sender, MouseEventArgs e)
          {
              if (G3_Common.CurrLanguage == 0)
                  this.Cursor = System.Windows.Input.Cursors.Hand;
              Image img = sender as Image;
              if (img == null)
                  return;
              img.Opacity = 1;
          }

          private void image_COM_MouseLeave(object sender, MouseEventArgs e)
          {
              this.Cursor = System.Windows.Input.Cursors.Arrow;
              Image img = sender as Image;
              if (img == null)
                  return;
              img.Opacity = 0.7;
          }

          private void image_COM_MouseDown(object sender, MouseButtonEventArgs e)
          {
              this.Cursor = System.Windows.Input.Cursors.Wait;
              if (sender == null || !(sender is Panel))
                  ChangeLan();
              this.Cursor = System.Windows.Input.Cursors.Arrow;
          }

          public void ChangeLan()
          {
              if (G3_Common.CurrLanguage == 0)
                  this.SetLan(1);
              else
                  this.SetLan(0);
              string path = AppDomain.CurrentDomain.BaseDirectory;
              string currentcalfile = path + "Json_File/languge_config.lan";
              System.IO.FileStream fs = new System.IO.FileStream(currentcalfile, System.IO.FileMode.Create);
              System.IO.StreamWriter sw = new System.IO.StreamWriter(fs, System.Text.Encoding.Unicode);
              sw.Write(G3_Common.CurrLanguage);
              sw.Flush();
              sw.Close();
              fs.Close();
              GlobalEvent.ChangeLang_Change();
          }

          private void image_COM_MouseUp(object sender, MouseButtonEventArgs e)
          {
          }

          private void image_COM_OK_MouseUp(object sender, MouseButtonEventArgs e)
          {
              Image img = sender as Image;
              password_Admin.Focus();
              if (img == null)
                  return;
              img.Opacity = 0;
              myButton_Pwd_Click(sender, null);
          }



          private void password_Admin_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
          {
              if (e.Key == Key.Enter)
              {
                  myButton_Pwd_Click(sender, null);
              }
          }

          private void passwordBox1_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
          {
              if (e.Key == Key.Enter)
              {
                  myButton_Pwd_Click(sender, null);
              }
          }

          #region 暂时取消密码

          private IntPtr HandleMessage(IntPtr hwnd, int msg, IntPtr wideparam, IntPtr longparam, ref bool handled)
          {
              switch ((WinMsg)msg)
              {
                  default:
                      break;
              }

              return IntPtr.Zero;
          }

          #endregion 

          private void myEditButton_Export_Click(object sender, MouseButtonEventArgs e)
          {
              if (File.Exists("G3_DefaultParam.bin") == false)
                  return;
              myEditButton_Export.IsActive = 0;
              Shell2Bin s2b = new Shell2Bin();
              try
              {
                  List<string> cmd = s2b.Load("G3_DefaultParam.bin");
                  string fileName = null;

                  ExportFile ef = new ExportFile();
                  ef.FileFilter = "G3_DefaultParam|*.bin";
                  bool? flag = ef.ShowDialog();

                  if (flag == true)
                  {
                      //文件保存路径和文件名  
                      fileName = ef.FileName;
                  }
                  else
                  {
                      myEditButton_Export.IsActive = 1;
                      return;  //取消保存
                  }
                  byte[] b = new byte[270];               //数据数量             
                  string sn;
                  List<string> replys;

                  int count = 0;

                  myEditButton_Export.IsActive = 0;
                  ProcessBar processBar = new ProcessBar("Export Default Parameter ...", 4, 0);
                  System.Threading.Thread thread_Com = new System.Threading.Thread(delegate ()
                  {
                      do
                      {
                           sn = cmd[count];
                          ComSend(sn, out replys);
                      } while (replys[0].Contains("done") == false);
                      processBar.Close();
                  });
                  thread_Com.Start();
                  processBar.ShowDialog();

                  uint curr = 0;
                  
                  string[] str;
                  
                  foreach (List<string> item in s2b.Map)
                  {
                      sn = item[0];

                      ComSend(sn, out replys);
                      if (replys == null)
                      {
                          return;
                      }
                      try
                      {
                          str = replys[0].Split(new char[] { ',' });
                      }
                      catch (Exception ex)
                      {
                          G3_Common.AddLog(LogType.Error, sn, ex);
                          return;
                      }
                      if (str.Length <= 3)
                      {
                          return;
                      }
                      //记录起始地址
                      if (string.Compare(item[1], "3005H") == 0)
                          curr = 0;
                      //记录大小
                      uint size = uint.Parse(item[2]);

                      for (int i = 0; i < size; i++)
                      {
                          b[curr] = byte.Parse(str[i + 4]);
                          curr++;
                      }
                  }

                  if (File.Exists(fileName))
                  {
                      File.Delete(fileName);
                  }
                      

                  FileStream fs0 = File.OpenWrite(fileName);
                  fs0.Write(b, 0, b.Length);
                  fs0.Flush();
                  fs0.Close();

                  processBar.Close();
              }
              catch (Exception ex)
              {
                  G3_Common.AddLog(LogType.Error, ex);
                  return;
              }
              finally
              {
                  myEditButton_Export.IsActive = 1;

              }
          }
      }
  }
