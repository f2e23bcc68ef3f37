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
  using Microsoft.Win32;

  namespace RalriNia.UserCtrl
  {
      /// <summary>
      /// MySetting.xaml 的交互逻辑
      /// </summary>
      public partial class MySetting : UserControl
      {
          #region 界面元素

          internal Grid grid_Setting, grid_Ref, grid_Thr, grid_Smart, tab_Ref, tab_Thr, tab_Smart;
          internal Grid grid_Admin_Pwd, grid_Admin_Enable, grid_BaseInfo, grid_Pwd;
          internal ScrollViewer scrollViewer_Ref, scrollViewer_Thr, scrollViewer_Smart;
          internal ColumnDefinition column_RefNo, column_RefValue;

          internal RowDefinition row_Ref_OverCurr, row_Gap_OverCurr, row_Ref_OverCurr_PA, row_Gap_OverCurr_PA;
          internal RowDefinition row_Ref_Ford, row_Gap_Ford, row_Ref_CombinerFord, row_Gap_CombinerFord;
          internal RowDefinition row_Ref_Bwd_no_load_Volt, row_Gap_Bwd_no_load_Volt, row_Ref_Back, row_Gap_Back;
          internal RowDefinition row_Ref_Back_Enable, row_Gap_Back_Enable, row_Ref_Back_Time, row_Gap_Back_Time;
          internal RowDefinition row_Ref_Back_Points, row_Gap_Back_Points, row_Ref_Bwd_Lock_Count, row_Gap_Bwd_Lock_Count;
          internal RowDefinition row_Ref_Bwd_Lock_Cycle, row_Gap_Bwd_Lock_Cycle, row_Ref_10Percent, row_Gap_10Percent;
          internal RowDefinition row_RedCurr, row_Gap_RedCurr, row_OuterScaling, row_Gap_OuterScaling;
          internal RowDefinition row_InterScaling, row_Gap_InterScaling, row_K, row_Gap_K, row_B, row_Gap_B;
          internal RowDefinition row_PowerA, row_Gap_PowerA, row_PowerB, row_Gap_PowerB, row_PowerC, row_Gap_PowerC;
          internal RowDefinition row_Scaling_MO, row_Gap_Scaling_MO, row_Pout_MO, row_Gap_Pout_MO, row_Scaling_PA, row_Gap_Scaling_PA;
          internal RowDefinition row_Source_OpenDelay, row_Gap_Source_OpenDelay, row_Source_CloseDelay, row_Gap_Source_CloseDelay;
          internal RowDefinition row_Air_Temp, row_Gap_Air_Temp, row_Air_Humi, row_Gap_Air_Humi;
          internal RowDefinition row_Chiller_Target_High_Temp, row_Gap_Chiller_Target_High_Temp, row_Chiller_Target_Low_Temp, row_Gap_Chiller_Target_Low_Temp;
          internal RowDefinition row_PD_Gain, row_Gap_PD_Gain, row_Ref_FPGA_Pwd_PD_Volt, row_Gap_FPGA_Pwd_PD_Volt;
          internal RowDefinition row_Ref_Pump_Idle_Current, row_Gap_Pump_Idle_Current, row_Ref_EX_Pwr_Display_Calibration, row_Gap_EX_Pwr_Display_Calibration;
          internal RowDefinition row_Ref_Fwd_Lock_Count, row_Gap_Fwd_Lock_Count, row_PD_Gain_MB, row_Gap_PD_Gain_MB;
          internal RowDefinition row_External_Control_Power_Correction, row_Gap_External_Control_Power_Correction;
          internal RowDefinition row_Current_Beforehand_1, row_Gap_Current_Beforehand_1, row_Current_Beforehand_2, row_Gap_Current_Beforehand_2;
          internal RowDefinition row_Current_Beforehand_TIM, row_Gap_Current_Beforehand_TIM, row_Ref_MO_DAC_Enable, row_Gap_MO_DAC_Enable;
          internal RowDefinition row_Power_Calibration_Coefficient, row_Gap_Power_Calibration_Coefficient;
          internal RowDefinition row_Power_Calibration_Range, row_Gap_Power_Calibration_Range;
          internal RowDefinition row_Power_Calibration_Enable, row_Gap_Power_Calibration_Enable;
          internal RowDefinition row_Regular_Maintenance_Interval, row_Gap_Regular_Maintenance_Interval;
          internal RowDefinition row_Ref_Light_Leak_RefVolt, row_Gap_Light_Leak_RefVolt, row_Ref_Light_Leak_Enable_Time, row_Gap_Light_Leak_Enable_Time;
          internal RowDefinition row_Dehumidifier_Run_DewTemp, row_Gap_Dehumidifier_Run_DewTemp;

          internal RowDefinition row_Thr_PumpT, row_Gap_PumpT, row_Thr_Switch_PumpT, row_Gap_Switch_PumpT;
          internal RowDefinition row_Thr_PumpI, row_Gap_PumpI, row_Thr_WBT, row_Gap_WBT, row_Thr_OWBT, row_Gap_OWBT;
          internal RowDefinition row_Thr_Switch_WBT, row_Gap_Switch_WBT, row_Thr_Switch_EWBT, row_Gap_Switch_EWBT;
          internal RowDefinition row_Thr_Switch_WBT_MO, row_Gap_Switch_WBT_MO, row_Thr_Switch_WBT_PA, row_Gap_Switch_WBT_PA;
          internal RowDefinition row_Thr_QBHT, row_Gap_QBHT, row_Thr_QBHT_Enable, row_Gap_QBHT_Enable;
          internal RowDefinition row_Thr_QBH_Install_Enable, row_Gap_QBH_Install_Enable, row_Thr_QBHT_Lock_Count, row_Gap_QBHT_Lock_Count;
          internal RowDefinition row_Thr_QBHT_Lock_Cycle, row_Gap_QBHT_Lock_Cycle, row_Thr_OMT, row_Gap_OMT, row_Thr_OMH, row_Gap_OMH;
          internal RowDefinition row_Thr_WaterFlow, row_Gap_WaterFlow, row_Thr_WaterTemp, row_Gap_WaterTemp;
          internal RowDefinition row_Thr_CouplerT_3000W, row_Gap_CouplerT_3000W, row_Thr_Switch_CouplerT, row_Gap_Switch_CouplerT;
          internal RowDefinition row_Thr_CPST_3000W, row_Gap_CPST_3000W, row_Thr_Switch_CPST1, row_Gap_Switch_CPST1;
          internal RowDefinition row_Thr_Switch_CPST2, row_Gap_Switch_CPST2, row_Thr_BoxT_3000W, row_Gap_BoxT_3000W, row_Thr_BoxH_3000W;
          internal RowDefinition row_Gap_Chiller_Thr_Flow, row_Thr_Chiller_Thr_Flow, row_Gap_Chiller_Thr_Temp, row_Thr_Chiller_Thr_Temp;
          internal RowDefinition row_Gap_WaterTemp2, row_Thr_WaterTemp2, row_Gap_Switch2_Lock, row_Thr_Switch2_Lock;
          internal RowDefinition row_Gap_Switch2_OWBT, row_Thr_Switch2_OWBT, row_Gap_Switch2_EWBT, row_Thr_Switch2_EWBT;
          internal RowDefinition row_Gap_Switch2_WaterFlow, row_Thr_Switch2_WaterFlow, row_Gap_Switch_Dew, row_Thr_Switch_Dew;
          internal RowDefinition row_Gap_LowTemp, row_Thr_LowTemp, row_Gap_Switch_LowTemp, row_Thr_Switch_LowTemp;

          internal RowDefinition row_Smart_Risk_Value_Burning_Fiber, row_Gap_Risk_Value_Burning_Fiber;
          internal RowDefinition row_Smart_Risk_Value_PD_SD1_Open, row_Gap_Risk_Value_PD_SD1_Open, row_Smart_Risk_Value_PD_SD1_Close, row_Gap_Risk_Value_PD_SD1_Close;
          internal RowDefinition row_Smart_Risk_Value_PD1_Open, row_Gap_Risk_Value_PD1_Open, row_Smart_Risk_Value_PD1_Close, row_Gap_Risk_Value_PD1_Close;
          internal RowDefinition row_Smart_Risk_Value_PD2_Open, row_Gap_Risk_Value_PD2_Open, row_Smart_Risk_Value_PD2_Close, row_Gap_Risk_Value_PD2_Close;
          internal RowDefinition row_Smart_Risk_Value_Bwd, row_Gap_Risk_Value_Bwd, row_Smart_Risk_Value_Bwd_Strong, row_Gap_Risk_Value_Bwd_Strong;
          internal RowDefinition row_Smart_Ratio_Power_Attenuation, row_Gap_Ratio_Power_Attenuation;

          internal RowDefinition row_ModName, row_BaseInfo;
          internal RowDefinition row_PN, row_Gap_PN, row_SN, row_Gap_SN, row_ID, row_Gap_ID, row_Type, row_Gap_Type;
          internal RowDefinition row_HardVer, row_Gap_Ver, row_MakeDate, row_Gap_MakeDate, row_MachineDate, row_Gap_MachineDate;
          internal RowDefinition row_MachineTime, row_Gap_Time, row_Flag, row_FirstFlag, row_AccTime;

          internal Label label_OverCurr, label_OverCurr_PA, label_Forward, label_CombinerForward, label_Bwd_no_load_Volt;
          internal Label label_Back, label_Back_Enable, label_Back_Time, label_Back_Points, label_Bwd_Lock_Count, label_Bwd_Lock_Cycle;
          internal Label label_10Percent, label_RedCurr, label_OuterScaling, label_InterScaling, label_K, label_B;
          internal Label label_PowerA, label_PowerB, label_PowerC, label_Scaling_MO, label_Pout_MO, label_Scaling_PA;
          internal Label label_Source_OpenDelay, label_Source_CloseDelay, label_Air_Temp, label_Air_Humi;
          internal Label label_Chiller_Target_High_Temp, label_Chiller_Target_Low_Temp, label_PD_Gain, label_FPGA_Pwd_PD_Volt;
          internal Label label_Pump_Idle_Current, label_EX_Pwr_Display_Calibration, label_Fwd_Lock_Count, label_PD_Gain_MB;
          internal Label label_External_Control_Power_Correction, label_Current_Beforehand_1, label_Current_Beforehand_2, label_Current_Beforehand_TIM;
          internal Label label_MO_DAC_Enable, label_Power_Calibration_Coefficient, label_Power_Calibration_Range, label_Power_Calibration_Enable;
          internal Label label_Regular_Maintenance_Interval, label_Light_Leak_RefVolt, label_Light_Leak_Enable_Time, label_Dehumidifier_Run_DewTemp;
          internal Label lb_Back_Delay, lb_Light_Leak_Time;
          internal Label label_PumpT, label_Switch_PumpT, label_PumpI, label_WBT, label_OWBT, label_Switch_WBT, label_Switch_EWBT;
          internal Label label_Switch_WBT_MO, label_Switch_WBT_PA, label_QBHT, label_QBHT_Enable, label_QBH_Install_Enable;
          internal Label label_QBHT_Lock_Count, label_QBHT_Lock_Cycle, label_OMT, label_OMH, label_Water, label_WaterTemp;
          internal Label label_CouplerT_3000W, label_Switch_CouplerT, label_CPST_3000W, label_Switch_CPST1, label_Switch_CPST2;
          internal Label label_BoxT_3000W, label_BoxH_3000W, label_Chiller_Thr_Flow, label_Chiller_Thr_Temp, label_WaterTemp2;
          internal Label label_Switch2_Lock, label_Switch2_OWBT, label_Switch2_EWBT, label_Switch2_WaterFlow, label_Switch_Dew;
          internal Label label_LowTemp, label_Switch_LowTemp;
          internal Label label_Risk_Value_Burning_Fiber, label_Risk_Value_PD_SD1_Open, label_Risk_Value_PD_SD1_Close;
          internal Label label_Risk_Value_PD1_Open, label_Risk_Value_PD1_Close, label_Risk_Value_PD2_Open, label_Risk_Value_PD2_Close;
          internal Label label_Risk_Value_Bwd, label_Risk_Value_Bwd_Strong, label_Ratio_Power_Attenuation;
          internal Label lb_ModName, lb_Admin_Tip, lb_Admin_Msg, lb_Admin_Enable, lb_Admin_Disable;
          internal Label label_PN, label_SN, label_ID, label_Type, label_Version, label_ProductionDate;
          internal Label label_MachineDate, label_MachineTime, label_Flag, label_FirstLock, label_AccTime;
          internal Label lb_User_Tip, lb_Password_Tip, label_Decrypt, lb_Login_Tip;

          internal ComboBox combo_RefNo, combo_Back_Enable, combo_FPGA_Back_Enable, combo_PD_No, combo_Pump_Brand, combo_PD_No_MB;
          internal ComboBox combo_MO_DAC_Enable, combo_Power_Calibration_Range, combo_Power_Calibration_Enable, combo_Light_Leak_Enable;
          internal ComboBox combo_Switch_PumpT, combo_Switch_WBT, combo_Switch_EWBT, combo_Switch_WBT_MO, combo_Switch_WBT_PA;
          internal ComboBox combo_QBHT_Enable, combo_QBH_Install_Enable, combo_Switch_CouplerT, combo_Switch_CPST1, combo_Switch_CPST2;
          internal ComboBox combo_Switch2_Lock, combo_Switch2_OWBT, combo_Switch2_EWBT, combo_Switch2_WaterFlow, combo_Switch_Dew;
          internal ComboBox combo_Switch_LowTemp, combo_ID, combo_Type;

          internal MyNumericUpDown myNumericUpDown_OverCurr, myNumericUpDown_OverCurr_PA, myNumericUpDown_Forward, myNumericUpDown_CombinerForward;
          internal MyNumericUpDown myNumericUpDown_Bwd_no_load_Volt, myNumericUpDown_Back, myNumericUpDown_Back_Delay, myNumericUpDown_Back_Time;
          internal MyNumericUpDown myNumericUpDown_Bwd_Lock_Count, myNumericUpDown_Bwd_Lock_Cycle, myNumericUpDown_10percent, myNumericUpDown_RedCurr;
          internal MyNumericUpDown myNumericUpDown_FullPwrScaling_Outer, myNumericUpDown_FullPwrScaling_Inter, myNumericUpDown_K, myNumericUpDown_B;
          internal MyNumericUpDown myNumericUpDown_PowerA, myNumericUpDown_PowerB, myNumericUpDown_PowerC;
          internal MyNumericUpDown myNumericUpDown_FullPwrScaling_MO, myNumericUpDown_Pout_MO, myNumericUpDown_FullPwrScaling_PA;
          internal MyNumericUpDown myNumericUpDown_Source_OpenDelay, myNumericUpDown_Source_CloseDelay, myNumericUpDown_Air_Temp, myNumericUpDown_Air_Humi;
          internal MyNumericUpDown myNumericUpDown_Chiller_Target_High_Temp, myNumericUpDown_Chiller_Target_Low_Temp;
          internal MyNumericUpDown myNumericUpDown_PD_Gain, myNumericUpDown_FPGA_Pwd_PD_Volt, myNumericUpDown_Pump_Idle_Current;
          internal MyNumericUpDown myNumericUpDown_EX_Pwr_Display_Calibration, myNumericUpDown_Fwd_Lock_Count, myNumericUpDown_PD_Gain_MB;
          internal MyNumericUpDown myNumericUpDown_External_Control_Power_Correction, myNumericUpDown_Current_Beforehand_1;
          internal MyNumericUpDown myNumericUpDown_Current_Beforehand_2, myNumericUpDown_Current_Beforehand_TIM;
          internal MyNumericUpDown myNumericUpDown_Power_Calibration_Coefficient, myNumericUpDown_Regular_Maintenance_Interval;
          internal MyNumericUpDown myNumericUpDown_Light_Leak_RefVolt, myNumericUpDown_Light_Leak_Time, myNumericUpDown_Dehumidifier_Run_DewTemp;
          internal MyNumericUpDown myNumericUpDown_PumpT, myNumericUpDown_PumpI, myNumericUpDown_WBT, myNumericUpDown_OWBT, myNumericUpDown_QBHT;
          internal MyNumericUpDown myNumericUpDown_QBHT_Lock_Count, myNumericUpDown_QBHT_Lock_Cycle, myNumericUpDown_OMT, myNumericUpDown_OMH;
          internal MyNumericUpDown myNumericUpDown_Water, myNumericUpDown_WaterTemp, myNumericUpDown_CouplerT_3000W, myNumericUpDown_CPST_3000W;
          internal MyNumericUpDown myNumericUpDown_BoxT_3000W, myNumericUpDown_BoxH_3000W, myNumericUpDown_Chiller_Thr_Flow;
          internal MyNumericUpDown myNumericUpDown_Chiller_Thr_Temp, myNumericUpDown_WaterTemp2, myNumericUpDown_LowTemp;
          internal MyNumericUpDown myNumericUpDown_Risk_Value_Burning_Fiber, myNumericUpDown_Risk_Value_PD_SD1_Open, myNumericUpDown_Risk_Value_PD_SD1_Close;
          internal MyNumericUpDown myNumericUpDown_Risk_Value_PD1_Open, myNumericUpDown_Risk_Value_PD1_Close;
          internal MyNumericUpDown myNumericUpDown_Risk_Value_PD2_Open, myNumericUpDown_Risk_Value_PD2_Close;
          internal MyNumericUpDown myNumericUpDown_Risk_Value_Bwd, myNumericUpDown_Risk_Value_Bwd_Strong, myNumericUpDown_Ratio_Power_Attenuation;

          internal MyEditButton myEditButton_OverCurr, myEditButton_OverCurr_PA, myEditButton_Forward, myEditButton_CombinerForward;
          internal MyEditButton myEditButton_Bwd_no_load_Volt, myEditButton_Back, myEditButton_Back_Enable, myEditButton_Back_Time;
          internal MyEditButton myEditButton_Back_Points, myEditButton_Bwd_Lock_Count, myEditButton_Bwd_Lock_Cycle, myEditButton_10Percent;
          internal MyEditButton myEditButton_RedCurr, myEditButton_FullPwrScaling_Outer, myEditButton_FullPwrScaling_Inter, myEditButton_K, myEditButton_B;
          internal MyEditButton myEditButton_PowerA, myEditButton_PowerB, myEditButton_PowerC;
          internal MyEditButton myEditButton_FullPwrScaling_MO, myEditButton_Pout_MO, myEditButton_FullPwrScaling_PA;
          internal MyEditButton myEditButton_Source_OpenDelay, myEditButton_Source_CloseDelay, myEditButton_Air_Temp, myEditButton_Air_Humi;
          internal MyEditButton myEditButton_Chiller_Target_High_Temp, myEditButton_Chiller_Target_Low_Temp;
          internal MyEditButton myEditButton_PD_Gain, myEditButton_FPGA_Pwd_PD_Volt, myEditButton_Pump_Idle_Current;
          internal MyEditButton myEditButton_EX_Pwr_Display_Calibration, myEditButton_Fwd_Lock_Count, myEditButton_PD_Gain_MB;
          internal MyEditButton myEditButton_External_Control_Power_Correction, myEditButton_Current_Beforehand_1;
          internal MyEditButton myEditButton_Current_Beforehand_2, myEditButton_Current_Beforehand_TIM, myEditButton_MO_DAC_Enable;
          internal MyEditButton myEditButton_Power_Calibration_Coefficient, myEditButton_Power_Calibration_Range, myEditButton_Power_Calibration_Enable;
          internal MyEditButton myEditButton_Regular_Maintenance_Interval, myEditButton_Light_Leak_RefVolt, myEditButton_Light_Leak_Enable_Time;
          internal MyEditButton myEditButton_Dehumidifier_Run_DewTemp, myEditButton_KB;
          internal MyEditButton myEditButton_PumpT, myEditButton_Switch_PumpT, myEditButton_PumpI, myEditButton_WBT, myEditButton_OWBT;
          internal MyEditButton myEditButton_Switch_WBT, myEditButton_Switch_EWBT, myEditButton_Switch_WBT_MO, myEditButton_Switch_WBT_PA;
          internal MyEditButton myEditButton_QBHT, myEditButton_QBHT_Enable, myEditButton_QBH_Install_Enable;
          internal MyEditButton myEditButton_QBHT_Lock_Count, myEditButton_QBHT_Lock_Cycle, myEditButton_OMT, myEditButton_OMH;
          internal MyEditButton myEditButton_Water, myEditButton_WaterTemp, myEditButton_CouplerT_3000W, myEditButton_Switch_CouplerT;
          internal MyEditButton myEditButton_CPST_3000W, myEditButton_Switch_CPST1, myEditButton_Switch_CPST2;
          internal MyEditButton myEditButton_BoxT_3000W, myEditButton_BoxH_3000W, myEditButton_Chiller_Thr_Flow, myEditButton_Chiller_Thr_Temp;
          internal MyEditButton myEditButton_WaterTemp2, myEditButton_Switch2_Lock, myEditButton_Switch2_OWBT, myEditButton_Switch2_EWBT;
          internal MyEditButton myEditButton_Switch2_WaterFlow, myEditButton_Switch_Dew, myEditButton_LowTemp, myEditButton_Switch_LowTemp;
          internal MyEditButton myEditButton_Report, myEditButton_Import, myEditButton_Export;
          internal MyEditButton myEditButton_PN, myEditButton_SN, myEditButton_ID, myEditButton_Type, myEditButton_Version;
          internal MyEditButton myEditButton_ProductionDate, myEditButton_MachineDate, myEditButton_MachineTime;

          internal MyButton myButton_KB, myButton_Pwd, myButton_Admin_Enable, myButton_Exit;
          internal MyButton myButton_Marking, myButton_FirstLock, myButton_ProductionDate_Today, myButton_MachineDate_Today;
          internal MyButton myButton_L_TM, myButton_ClearFlag, myButton_AccTime;

          internal PasswordBox password_Admin, passwordBox1;
          internal TextBox text_PN, text_SN, text_Version, text_Flag, text_FirstLock, text_AccTime, tb_User, tb_Password;
          internal DatePicker datePicker_ProductionDate, datePicker_MachineDate;
          internal MyTimeSpanPicker myTimeSpanPicker_MachineTime;
          internal Image image1, btn_OK, image2;
          internal Border border1;
          internal CheckBox check_ShowPassword;

          #endregion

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
      }
  }
