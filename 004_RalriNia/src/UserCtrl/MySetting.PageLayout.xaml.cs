  /*
   * Builds the whole settings control in code: a root grid holding a tab strip, three scrolling
   * parameter pages (reference points, alarm thresholds, smart risk values), an admin and
   * base-info side panel, and a login overlay that covers everything. Every row is first created
   * with NewRow and kept in a field, so the order of those calls sets the screen order. PlaceRow
   * then looks up each row's index and places the label, the values and the edit button in fixed
   * columns. After the tree is built, every element field gets its own field name and is
   * registered in a new NameScope. Event handlers are attached only after that, so every field
   * they touch is already assigned.
   */
  using System;
  using System.Collections.Generic;
  using System.Data;
  using System.IO;
  using System.Linq;
  using System.Reflection;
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

          /// <summary>
          /// grid_Setting stacks the three scroll viewers in one cell; only scrollViewer_Ref starts
          /// visible. The tab_* grids come from NewTab, and only tab_Ref starts with the
          /// highlighted background.
          /// </summary>
          internal Grid grid_Setting, grid_Ref, grid_Thr, grid_Smart, tab_Ref, tab_Thr, tab_Smart;
          internal Grid grid_Admin_Pwd, grid_Admin_Enable, grid_BaseInfo, grid_Pwd;
          internal ScrollViewer scrollViewer_Ref, scrollViewer_Thr, scrollViewer_Smart;
          /// <summary>
          /// Columns 2 and 3 of grid_Ref, both Auto. A row whose value list holds a null spans its
          /// first value across both columns, while combo rows put the selector in column 2 and the
          /// number in column 3.
          /// </summary>
          internal ColumnDefinition column_RefNo, column_RefValue;

          /// <summary>
          /// Each parameter has a pair of fields: the row for its controls and the empty spacer row
          /// created right after it. Row 0 of grid_Ref is an unnamed header row, so the first
          /// parameter row is index 1.
          /// </summary>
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
          /// <summary>
          /// row_PD_Gain comes after two unnamed rows of height 0, which take indices 59 and 60.
          /// That keeps parameter rows on odd indices: there are 29 pairs before them (rows 1–58),
          /// so PD_Gain lands on 61.
          /// </summary>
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

          /// <summary>
          /// Rows of grid_Thr. Its columns are 10 px, star for the name, and Auto for value, unit
          /// and edit button, so an edit button lands in column 4.
          /// </summary>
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
          /// <summary>
          /// row_Thr_BoxH_3000W has no spacer row of its own directly after it.
          /// </summary>
          internal RowDefinition row_Thr_Switch_CPST2, row_Gap_Switch_CPST2, row_Thr_BoxT_3000W, row_Gap_BoxT_3000W, row_Thr_BoxH_3000W;
          /// <summary>
          /// From here on, the spacer row of each pair is created before its parameter row, so each
          /// spacer sits above the row it belongs to.
          /// </summary>
          internal RowDefinition row_Gap_Chiller_Thr_Flow, row_Thr_Chiller_Thr_Flow, row_Gap_Chiller_Thr_Temp, row_Thr_Chiller_Thr_Temp;
          internal RowDefinition row_Gap_WaterTemp2, row_Thr_WaterTemp2, row_Gap_Switch2_Lock, row_Thr_Switch2_Lock;
          internal RowDefinition row_Gap_Switch2_OWBT, row_Thr_Switch2_OWBT, row_Gap_Switch2_EWBT, row_Thr_Switch2_EWBT;
          internal RowDefinition row_Gap_Switch2_WaterFlow, row_Thr_Switch2_WaterFlow, row_Gap_Switch_Dew, row_Thr_Switch_Dew;
          internal RowDefinition row_Gap_LowTemp, row_Thr_LowTemp, row_Gap_Switch_LowTemp, row_Thr_Switch_LowTemp;

          /// <summary>
          /// Rows of grid_Smart, which has only three columns. These rows get a label and a number
          /// and no edit button.
          /// </summary>
          internal RowDefinition row_Smart_Risk_Value_Burning_Fiber, row_Gap_Risk_Value_Burning_Fiber;
          internal RowDefinition row_Smart_Risk_Value_PD_SD1_Open, row_Gap_Risk_Value_PD_SD1_Open, row_Smart_Risk_Value_PD_SD1_Close, row_Gap_Risk_Value_PD_SD1_Close;
          internal RowDefinition row_Smart_Risk_Value_PD1_Open, row_Gap_Risk_Value_PD1_Open, row_Smart_Risk_Value_PD1_Close, row_Gap_Risk_Value_PD1_Close;
          internal RowDefinition row_Smart_Risk_Value_PD2_Open, row_Gap_Risk_Value_PD2_Open, row_Smart_Risk_Value_PD2_Close, row_Gap_Risk_Value_PD2_Close;
          internal RowDefinition row_Smart_Risk_Value_Bwd, row_Gap_Risk_Value_Bwd, row_Smart_Risk_Value_Bwd_Strong, row_Gap_Risk_Value_Bwd_Strong;
          internal RowDefinition row_Smart_Ratio_Power_Attenuation, row_Gap_Ratio_Power_Attenuation;

          /// <summary>
          /// row_ModName and row_BaseInfo are rows 0 and 2 of grid_Info. Row 1 holds the admin
          /// panel and has no field.
          /// </summary>
          internal RowDefinition row_ModName, row_BaseInfo;
          internal RowDefinition row_PN, row_Gap_PN, row_SN, row_Gap_SN, row_ID, row_Gap_ID, row_Type, row_Gap_Type;
          internal RowDefinition row_HardVer, row_Gap_Ver, row_MakeDate, row_Gap_MakeDate, row_MachineDate, row_Gap_MachineDate;
          /// <summary>
          /// row_Flag and row_FirstFlag are each followed by an unnamed spacer row, and row_AccTime
          /// is the last row of grid_BaseInfo.
          /// </summary>
          internal RowDefinition row_MachineTime, row_Gap_Time, row_Flag, row_FirstFlag, row_AccTime;

          /// <summary>
          /// label_* fields hold the parameter names placed in the name column. Unit labels are
          /// created inline and kept in no field, except the two lb_ labels below.
          /// </summary>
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
          /// <summary>
          /// Unit labels for the second value in the Back_Enable and Light_Leak rows, where an
          /// enable selector comes before the number.
          /// </summary>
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

          /// <summary>
          /// NewCombo gives disabled selectors read by index, with no item selected at first.
          /// combo_RefNo, combo_PD_No and combo_PD_No_MB come from NewComboItems, are always
          /// enabled and start at index 0. combo_ID and combo_Type come from NewBaseInfoCombo.
          /// </summary>
          internal ComboBox combo_RefNo, combo_Back_Enable, combo_FPGA_Back_Enable, combo_PD_No, combo_Pump_Brand, combo_PD_No_MB;
          internal ComboBox combo_MO_DAC_Enable, combo_Power_Calibration_Range, combo_Power_Calibration_Enable, combo_Light_Leak_Enable;
          internal ComboBox combo_Switch_PumpT, combo_Switch_WBT, combo_Switch_EWBT, combo_Switch_WBT_MO, combo_Switch_WBT_PA;
          internal ComboBox combo_QBHT_Enable, combo_QBH_Install_Enable, combo_Switch_CouplerT, combo_Switch_CPST1, combo_Switch_CPST2;
          internal ComboBox combo_Switch2_Lock, combo_Switch2_OWBT, combo_Switch2_EWBT, combo_Switch2_WaterFlow, combo_Switch_Dew;
          internal ComboBox combo_Switch_LowTemp, combo_ID, combo_Type;

          /// <summary>
          /// Number inputs. myNumericUpDown_Back_Delay and myNumericUpDown_Light_Leak_Time share a
          /// row with an enable selector, so they sit in column 3 instead of spanning columns 2–3.
          /// </summary>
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

          /// <summary>
          /// Each of these is placed in the last column of its grid: column 5 in grid_Ref, 4 in
          /// grid_Thr and 3 in grid_BaseInfo.
          /// </summary>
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
          /// <summary>
          /// myEditButton_KB sits in the tab strip rather than in a parameter row.
          /// </summary>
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
          /// <summary>
          /// Created with IsGeneralBtn in the tab strip. Only their Click_CallBack is wired, not
          /// the Edit and Apply callbacks.
          /// </summary>
          internal MyEditButton myEditButton_Report, myEditButton_Import, myEditButton_Export;
          internal MyEditButton myEditButton_PN, myEditButton_SN, myEditButton_ID, myEditButton_Type, myEditButton_Version;
          internal MyEditButton myEditButton_ProductionDate, myEditButton_MachineDate, myEditButton_MachineTime;

          /// <summary>
          /// myButton_KB and myButton_Exit start Collapsed. The date and time buttons start with
          /// Enable set to false, like the pickers beside them.
          /// </summary>
          internal MyButton myButton_KB, myButton_Pwd, myButton_Admin_Enable, myButton_Exit;
          internal MyButton myButton_Marking, myButton_FirstLock, myButton_ProductionDate_Today, myButton_MachineDate_Today;
          internal MyButton myButton_L_TM, myButton_ClearFlag, myButton_AccTime;

          /// <summary>
          /// password_Admin belongs to the admin panel. passwordBox1 and tb_Password both hold the
          /// login password, share one KeyDown handler, and the start state between them is set by
          /// calling CheckBox_Unchecked once during construction.
          /// </summary>
          internal PasswordBox password_Admin, passwordBox1;
          /// <summary>
          /// The text_* boxes come from NewTextBox and cannot be typed into or clicked. tb_User and
          /// tb_Password are ordinary editable boxes.
          /// </summary>
          internal TextBox text_PN, text_SN, text_Version, text_Flag, text_FirstLock, text_AccTime, tb_User, tb_Password;
          internal DatePicker datePicker_ProductionDate, datePicker_MachineDate;
          internal MyTimeSpanPicker myTimeSpanPicker_MachineTime;
          /// <summary>
          /// btn_OK is the image that serves as the login button. It gets its picture from a
          /// resource and sits inside border1, whose brush starts as color_Normal. Both its MouseUp
          /// and label_Decrypt's MouseUp go to image_COM_OK_MouseUp.
          /// </summary>
          internal Image image1, btn_OK, image2;
          internal Border border1;
          internal CheckBox check_ShowPassword;

          #endregion

          #region 界面布局

          /// <summary>
          /// The root grid has row 0 Auto for the tab strip and row 1 star for the pages. grid_Info
          /// sits in column 1 across both rows, and grid_Pwd spans all cells. grid_Pwd is added
          /// last, so it draws over everything else. grid_BaseInfo must be assigned before its
          /// PlaceRow calls because PlaceRow compares against it. brush_Disable and color_Normal
          /// are read here. The naming loop skips null fields and row and column definitions,
          /// because those are not FrameworkElements. RegisterName needs every name to be unique,
          /// which field names guarantee.
          /// </summary>
          private void InitializeComponent()
          {
              Grid root = new Grid();
              root.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
              root.RowDefinitions.Add(new RowDefinition());
              root.ColumnDefinitions.Add(new ColumnDefinition());
              root.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

              grid_Setting = new Grid { Visibility = Visibility.Hidden };
              Grid.SetRow(grid_Setting, 1);
              root.Children.Add(grid_Setting);

              //Ref：第0行为表头，奇数行为参数，偶数行为间隔；列：1 名称，2/3 数值，4 单位，5 编辑
              scrollViewer_Ref = new ScrollViewer { VerticalScrollBarVisibility = ScrollBarVisibility.Auto };
              grid_Ref = new Grid();
              scrollViewer_Ref.Content = grid_Ref;
              grid_Setting.Children.Add(scrollViewer_Ref);
              grid_Ref.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(10) });
              grid_Ref.ColumnDefinitions.Add(new ColumnDefinition());
              grid_Ref.ColumnDefinitions.Add(column_RefNo = new ColumnDefinition { Width = GridLength.Auto });
              grid_Ref.ColumnDefinitions.Add(column_RefValue = new ColumnDefinition { Width = GridLength.Auto });
              grid_Ref.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
              grid_Ref.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

              NewRow(grid_Ref);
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
              NewRow(grid_Ref).Height = new GridLength(0); NewRow(grid_Ref).Height = new GridLength(0);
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

              PlaceRow(grid_Ref, row_Ref_OverCurr, label_OverCurr = NewLabel("过流参考点"), myEditButton_OverCurr = new MyEditButton(), myNumericUpDown_OverCurr = new MyNumericUpDown(), null, NewLabel("V"));
              PlaceRow(grid_Ref, row_Ref_OverCurr_PA, label_OverCurr_PA = NewLabel("PA过流参考点"), myEditButton_OverCurr_PA = new MyEditButton(), myNumericUpDown_OverCurr_PA = new MyNumericUpDown(), null, NewLabel("V"));
              PlaceRow(grid_Ref, row_Ref_Ford, label_Forward = NewLabel("正向参考点"), myEditButton_Forward = new MyEditButton(), myNumericUpDown_Forward = new MyNumericUpDown(), null, NewLabel("V"));
              PlaceRow(grid_Ref, row_Ref_CombinerFord, label_CombinerForward = NewLabel("合束器正向参考点"), myEditButton_CombinerForward = new MyEditButton(), combo_RefNo = NewComboItems("1/6/7", "2", "3/4/5", "合束器"), myNumericUpDown_CombinerForward = new MyNumericUpDown(), NewLabel("V"));
              PlaceRow(grid_Ref, row_Ref_Bwd_no_load_Volt, label_Bwd_no_load_Volt = NewLabel("反向空载电压"), myEditButton_Bwd_no_load_Volt = new MyEditButton(), myNumericUpDown_Bwd_no_load_Volt = new MyNumericUpDown(), null, NewLabel("V"));
              PlaceRow(grid_Ref, row_Ref_Back, label_Back = NewLabel("反向参考点"), myEditButton_Back = new MyEditButton(), myNumericUpDown_Back = new MyNumericUpDown(), null, NewLabel("V"));
              PlaceRow(grid_Ref, row_Ref_Back_Enable, label_Back_Enable = NewLabel("反向报警使能"), myEditButton_Back_Enable = new MyEditButton(), combo_Back_Enable = NewCombo("禁止", "使能"), myNumericUpDown_Back_Delay = new MyNumericUpDown(), lb_Back_Delay = NewLabel("ms"));
              PlaceRow(grid_Ref, row_Ref_Back_Time, label_Back_Time = NewLabel("反向报警时间"), myEditButton_Back_Time = new MyEditButton(), myNumericUpDown_Back_Time = new MyNumericUpDown(), null, NewLabel("ms"));
              PlaceRow(grid_Ref, row_Ref_Back_Points, label_Back_Points = NewLabel("FPGA反向报警使能"), myEditButton_Back_Points = new MyEditButton(), combo_FPGA_Back_Enable = NewCombo("禁止", "使能"));
              PlaceRow(grid_Ref, row_Ref_Bwd_Lock_Count, label_Bwd_Lock_Count = NewLabel("反向锁定次数"), myEditButton_Bwd_Lock_Count = new MyEditButton(), myNumericUpDown_Bwd_Lock_Count = new MyNumericUpDown(), null, NewLabel(""));
              PlaceRow(grid_Ref, row_Ref_Bwd_Lock_Cycle, label_Bwd_Lock_Cycle = NewLabel("反向锁定周期"), myEditButton_Bwd_Lock_Cycle = new MyEditButton(), myNumericUpDown_Bwd_Lock_Cycle = new MyNumericUpDown(), null, NewLabel("h"));
              PlaceRow(grid_Ref, row_Ref_10Percent, label_10Percent = NewLabel("10%功率参考点"), myEditButton_10Percent = new MyEditButton(), myNumericUpDown_10percent = new MyNumericUpDown(), null, NewLabel("V"));
              PlaceRow(grid_Ref, row_RedCurr, label_RedCurr = NewLabel("红光电流"), myEditButton_RedCurr = new MyEditButton(), myNumericUpDown_RedCurr = new MyNumericUpDown(), null, NewLabel("mA"));
              PlaceRow(grid_Ref, row_OuterScaling, label_OuterScaling = NewLabel("外控满功率定标"), myEditButton_FullPwrScaling_Outer = new MyEditButton(), myNumericUpDown_FullPwrScaling_Outer = new MyNumericUpDown(), null, NewLabel(""));
              PlaceRow(grid_Ref, row_InterScaling, label_InterScaling = NewLabel("内控满功率定标"), myEditButton_FullPwrScaling_Inter = new MyEditButton(), myNumericUpDown_FullPwrScaling_Inter = new MyNumericUpDown(), null, NewLabel(""));
              PlaceRow(grid_Ref, row_K, label_K = NewLabel("功率显示系数K"), myEditButton_K = new MyEditButton(), myNumericUpDown_K = new MyNumericUpDown(), null, NewLabel(""));
              PlaceRow(grid_Ref, row_B, label_B = NewLabel("功率显示系数B"), myEditButton_B = new MyEditButton(), myNumericUpDown_B = new MyNumericUpDown(), null, NewLabel(""));
              PlaceRow(grid_Ref, row_PowerA, label_PowerA = NewLabel("功率拟合系数A"), myEditButton_PowerA = new MyEditButton(), myNumericUpDown_PowerA = new MyNumericUpDown(), null, NewLabel(""));
              PlaceRow(grid_Ref, row_PowerB, label_PowerB = NewLabel("功率拟合系数B"), myEditButton_PowerB = new MyEditButton(), myNumericUpDown_PowerB = new MyNumericUpDown(), null, NewLabel(""));
              PlaceRow(grid_Ref, row_PowerC, label_PowerC = NewLabel("功率拟合系数C"), myEditButton_PowerC = new MyEditButton(), myNumericUpDown_PowerC = new MyNumericUpDown(), null, NewLabel(""));
              PlaceRow(grid_Ref, row_Scaling_MO, label_Scaling_MO = NewLabel("MO满功率定标"), myEditButton_FullPwrScaling_MO = new MyEditButton(), myNumericUpDown_FullPwrScaling_MO = new MyNumericUpDown(), null, NewLabel(""));
              PlaceRow(grid_Ref, row_Pout_MO, label_Pout_MO = NewLabel("MO输出功率"), myEditButton_Pout_MO = new MyEditButton(), myNumericUpDown_Pout_MO = new MyNumericUpDown(), null, NewLabel("%"));
              PlaceRow(grid_Ref, row_Scaling_PA, label_Scaling_PA = NewLabel("PA满功率定标"), myEditButton_FullPwrScaling_PA = new MyEditButton(), myNumericUpDown_FullPwrScaling_PA = new MyNumericUpDown(), null, NewLabel(""));
              PlaceRow(grid_Ref, row_Source_OpenDelay, label_Source_OpenDelay = NewLabel("光源开启延时"), myEditButton_Source_OpenDelay = new MyEditButton(), myNumericUpDown_Source_OpenDelay = new MyNumericUpDown(), null, NewLabel("μs"));
              PlaceRow(grid_Ref, row_Source_CloseDelay, label_Source_CloseDelay = NewLabel("光源关闭延时"), myEditButton_Source_CloseDelay = new MyEditButton(), myNumericUpDown_Source_CloseDelay = new MyNumericUpDown(), null, NewLabel("μs"));
              PlaceRow(grid_Ref, row_Air_Temp, label_Air_Temp = NewLabel("空调目标温度"), myEditButton_Air_Temp = new MyEditButton(), myNumericUpDown_Air_Temp = new MyNumericUpDown(), null, NewLabel("℃"));
              PlaceRow(grid_Ref, row_Air_Humi, label_Air_Humi = NewLabel("空调目标湿度"), myEditButton_Air_Humi = new MyEditButton(), myNumericUpDown_Air_Humi = new MyNumericUpDown(), null, NewLabel("%"));
              PlaceRow(grid_Ref, row_Chiller_Target_High_Temp, label_Chiller_Target_High_Temp = NewLabel("高温水设定值"), myEditButton_Chiller_Target_High_Temp = new MyEditButton(), myNumericUpDown_Chiller_Target_High_Temp = new MyNumericUpDown(), null, NewLabel("℃"));
              PlaceRow(grid_Ref, row_Chiller_Target_Low_Temp, label_Chiller_Target_Low_Temp = NewLabel("低温水设定值"), myEditButton_Chiller_Target_Low_Temp = new MyEditButton(), myNumericUpDown_Chiller_Target_Low_Temp = new MyNumericUpDown(), null, NewLabel("℃"));
              PlaceRow(grid_Ref, row_PD_Gain, label_PD_Gain = NewLabel("PD增益"), myEditButton_PD_Gain = new MyEditButton(), combo_PD_No = NewComboItems("PD1", "PD2", "PD3", "PD4", "PD5", "PD6", "PD7", "PD8"), myNumericUpDown_PD_Gain = new MyNumericUpDown(), NewLabel(""));
              PlaceRow(grid_Ref, row_Ref_FPGA_Pwd_PD_Volt, label_FPGA_Pwd_PD_Volt = NewLabel("功率PD电压"), myEditButton_FPGA_Pwd_PD_Volt = new MyEditButton(), myNumericUpDown_FPGA_Pwd_PD_Volt = new MyNumericUpDown(), null, NewLabel("V"));
              PlaceRow(grid_Ref, row_Ref_Pump_Idle_Current, label_Pump_Idle_Current = NewLabel("泵浦空闲电流"), myEditButton_Pump_Idle_Current = new MyEditButton(), combo_Pump_Brand = NewCombo("1", "2", "3", "4"), myNumericUpDown_Pump_Idle_Current = new MyNumericUpDown(), NewLabel("A"));
              PlaceRow(grid_Ref, row_Ref_EX_Pwr_Display_Calibration, label_EX_Pwr_Display_Calibration = NewLabel("外控功率显示校准"), myEditButton_EX_Pwr_Display_Calibration = new MyEditButton(), myNumericUpDown_EX_Pwr_Display_Calibration = new MyNumericUpDown(), null, NewLabel("%"));
              PlaceRow(grid_Ref, row_Ref_Fwd_Lock_Count, label_Fwd_Lock_Count = NewLabel("正向锁定次数"), myEditButton_Fwd_Lock_Count = new MyEditButton(), myNumericUpDown_Fwd_Lock_Count = new MyNumericUpDown(), null, NewLabel(""));
              PlaceRow(grid_Ref, row_PD_Gain_MB, label_PD_Gain_MB = NewLabel("主板PD增益"), myEditButton_PD_Gain_MB = new MyEditButton(), combo_PD_No_MB = NewComboItems("PD1", "PD2", "PD3", "PD4", "PD5", "PD6", "PD7", "PD8", "PD9", "PD10"), myNumericUpDown_PD_Gain_MB = new MyNumericUpDown(), NewLabel(""));
              PlaceRow(grid_Ref, row_External_Control_Power_Correction, label_External_Control_Power_Correction = NewLabel("外控功率修正"), myEditButton_External_Control_Power_Correction = new MyEditButton(), myNumericUpDown_External_Control_Power_Correction = new MyNumericUpDown(), null, NewLabel("%"));
              PlaceRow(grid_Ref, row_Current_Beforehand_1, label_Current_Beforehand_1 = NewLabel("预置电流1"), myEditButton_Current_Beforehand_1 = new MyEditButton(), myNumericUpDown_Current_Beforehand_1 = new MyNumericUpDown(), null, NewLabel("A"));
              PlaceRow(grid_Ref, row_Current_Beforehand_2, label_Current_Beforehand_2 = NewLabel("预置电流2"), myEditButton_Current_Beforehand_2 = new MyEditButton(), myNumericUpDown_Current_Beforehand_2 = new MyNumericUpDown(), null, NewLabel("A"));
              PlaceRow(grid_Ref, row_Current_Beforehand_TIM, label_Current_Beforehand_TIM = NewLabel("预置电流时间"), myEditButton_Current_Beforehand_TIM = new MyEditButton(), myNumericUpDown_Current_Beforehand_TIM = new MyNumericUpDown(), null, NewLabel("ms"));
              PlaceRow(grid_Ref, row_Ref_MO_DAC_Enable, label_MO_DAC_Enable = NewLabel("MO DAC使能"), myEditButton_MO_DAC_Enable = new MyEditButton(), combo_MO_DAC_Enable = NewCombo("禁止", "使能"));
              PlaceRow(grid_Ref, row_Power_Calibration_Coefficient, label_Power_Calibration_Coefficient = NewLabel("功率校准系数"), myEditButton_Power_Calibration_Coefficient = new MyEditButton(), myNumericUpDown_Power_Calibration_Coefficient = new MyNumericUpDown(), null, NewLabel(""));
              PlaceRow(grid_Ref, row_Power_Calibration_Range, label_Power_Calibration_Range = NewLabel("功率校准范围"), myEditButton_Power_Calibration_Range = new MyEditButton(), combo_Power_Calibration_Range = NewCombo("5%", "10%"));
              PlaceRow(grid_Ref, row_Power_Calibration_Enable, label_Power_Calibration_Enable = NewLabel("功率校准使能"), myEditButton_Power_Calibration_Enable = new MyEditButton(), combo_Power_Calibration_Enable = NewCombo("禁止", "使能"));
              PlaceRow(grid_Ref, row_Regular_Maintenance_Interval, label_Regular_Maintenance_Interval = NewLabel("定期维护间隔"), myEditButton_Regular_Maintenance_Interval = new MyEditButton(), myNumericUpDown_Regular_Maintenance_Interval = new MyNumericUpDown(), null, NewLabel("h"));
              PlaceRow(grid_Ref, row_Ref_Light_Leak_RefVolt, label_Light_Leak_RefVolt = NewLabel("漏光参考电压"), myEditButton_Light_Leak_RefVolt = new MyEditButton(), myNumericUpDown_Light_Leak_RefVolt = new MyNumericUpDown(), null, NewLabel("mV"));
              PlaceRow(grid_Ref, row_Ref_Light_Leak_Enable_Time, label_Light_Leak_Enable_Time = NewLabel("漏光报警使能"), myEditButton_Light_Leak_Enable_Time = new MyEditButton(), combo_Light_Leak_Enable = NewCombo("禁止", "使能"), myNumericUpDown_Light_Leak_Time = new MyNumericUpDown(), lb_Light_Leak_Time = NewLabel("ms"));
              PlaceRow(grid_Ref, row_Dehumidifier_Run_DewTemp, label_Dehumidifier_Run_DewTemp = NewLabel("除湿机运行露点"), myEditButton_Dehumidifier_Run_DewTemp = new MyEditButton(), myNumericUpDown_Dehumidifier_Run_DewTemp = new MyNumericUpDown(), null, NewLabel("℃"));

              //Thr：列：1 名称，2 数值，3 单位，4 编辑
              scrollViewer_Thr = new ScrollViewer { VerticalScrollBarVisibility = ScrollBarVisibility.Auto, Visibility = Visibility.Hidden };
              grid_Thr = new Grid();
              scrollViewer_Thr.Content = grid_Thr;
              grid_Setting.Children.Add(scrollViewer_Thr);
              AddColumns(grid_Thr, 10, 0, -1, -1, -1);

              NewRow(grid_Thr);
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

              PlaceRow(grid_Thr, row_Thr_PumpT, label_PumpT = NewLabel("泵浦温度报警值"), myEditButton_PumpT = new MyEditButton(), myNumericUpDown_PumpT = new MyNumericUpDown(), NewLabel("℃"));
              PlaceRow(grid_Thr, row_Thr_Switch_PumpT, label_Switch_PumpT = NewLabel("泵浦温度报警使能"), myEditButton_Switch_PumpT = new MyEditButton(), combo_Switch_PumpT = NewCombo("禁止", "使能"));
              PlaceRow(grid_Thr, row_Thr_PumpI, label_PumpI = NewLabel("泵浦电流报警值"), myEditButton_PumpI = new MyEditButton(), myNumericUpDown_PumpI = new MyNumericUpDown(), NewLabel("A"));
              PlaceRow(grid_Thr, row_Thr_WBT, label_WBT = NewLabel("水冷板温度报警值"), myEditButton_WBT = new MyEditButton(), myNumericUpDown_WBT = new MyNumericUpDown(), NewLabel("℃"));
              PlaceRow(grid_Thr, row_Thr_OWBT, label_OWBT = NewLabel("光水冷板温度"), myEditButton_OWBT = new MyEditButton(), myNumericUpDown_OWBT = new MyNumericUpDown(), NewLabel("℃"));
              PlaceRow(grid_Thr, row_Thr_Switch_WBT, label_Switch_WBT = NewLabel("水冷板温度报警使能"), myEditButton_Switch_WBT = new MyEditButton(), combo_Switch_WBT = NewCombo("禁止", "使能"));
              PlaceRow(grid_Thr, row_Thr_Switch_EWBT, label_Switch_EWBT = NewLabel("电水冷板温度报警使能"), myEditButton_Switch_EWBT = new MyEditButton(), combo_Switch_EWBT = NewCombo("禁止", "使能"));
              PlaceRow(grid_Thr, row_Thr_Switch_WBT_MO, label_Switch_WBT_MO = NewLabel("MO水冷板温度报警使能"), myEditButton_Switch_WBT_MO = new MyEditButton(), combo_Switch_WBT_MO = NewCombo("禁止", "使能"));
              PlaceRow(grid_Thr, row_Thr_Switch_WBT_PA, label_Switch_WBT_PA = NewLabel("PA水冷板温度报警使能"), myEditButton_Switch_WBT_PA = new MyEditButton(), combo_Switch_WBT_PA = NewCombo("禁止", "使能"));
              PlaceRow(grid_Thr, row_Thr_QBHT, label_QBHT = NewLabel("QBH温度报警值"), myEditButton_QBHT = new MyEditButton(), myNumericUpDown_QBHT = new MyNumericUpDown(), NewLabel("℃"));
              PlaceRow(grid_Thr, row_Thr_QBHT_Enable, label_QBHT_Enable = NewLabel("QBH温度报警使能"), myEditButton_QBHT_Enable = new MyEditButton(), combo_QBHT_Enable = NewCombo("禁止", "使能"));
              PlaceRow(grid_Thr, row_Thr_QBH_Install_Enable, label_QBH_Install_Enable = NewLabel("QBH安装报警使能"), myEditButton_QBH_Install_Enable = new MyEditButton(), combo_QBH_Install_Enable = NewCombo("禁止", "使能"));
              PlaceRow(grid_Thr, row_Thr_QBHT_Lock_Count, label_QBHT_Lock_Count = NewLabel("QBH锁定次数"), myEditButton_QBHT_Lock_Count = new MyEditButton(), myNumericUpDown_QBHT_Lock_Count = new MyNumericUpDown(), NewLabel(""));
              PlaceRow(grid_Thr, row_Thr_QBHT_Lock_Cycle, label_QBHT_Lock_Cycle = NewLabel("QBH锁定周期"), myEditButton_QBHT_Lock_Cycle = new MyEditButton(), myNumericUpDown_QBHT_Lock_Cycle = new MyNumericUpDown(), NewLabel("h"));
              PlaceRow(grid_Thr, row_Thr_OMT, label_OMT = NewLabel("光模块温度报警值"), myEditButton_OMT = new MyEditButton(), myNumericUpDown_OMT = new MyNumericUpDown(), NewLabel("℃"));
              PlaceRow(grid_Thr, row_Thr_OMH, label_OMH = NewLabel("光模块湿度报警值"), myEditButton_OMH = new MyEditButton(), myNumericUpDown_OMH = new MyNumericUpDown(), NewLabel("%"));
              PlaceRow(grid_Thr, row_Thr_WaterFlow, label_Water = NewLabel("水流量报警值"), myEditButton_Water = new MyEditButton(), myNumericUpDown_Water = new MyNumericUpDown(), NewLabel("L/min"));
              PlaceRow(grid_Thr, row_Thr_WaterTemp, label_WaterTemp = NewLabel("水温报警值"), myEditButton_WaterTemp = new MyEditButton(), myNumericUpDown_WaterTemp = new MyNumericUpDown(), NewLabel("℃"));
              PlaceRow(grid_Thr, row_Thr_CouplerT_3000W, label_CouplerT_3000W = NewLabel("合束器温度报警值"), myEditButton_CouplerT_3000W = new MyEditButton(), myNumericUpDown_CouplerT_3000W = new MyNumericUpDown(), NewLabel("℃"));
              PlaceRow(grid_Thr, row_Thr_Switch_CouplerT, label_Switch_CouplerT = NewLabel("合束器温度报警使能"), myEditButton_Switch_CouplerT = new MyEditButton(), combo_Switch_CouplerT = NewCombo("禁止", "使能"));
              PlaceRow(grid_Thr, row_Thr_CPST_3000W, label_CPST_3000W = NewLabel("剥模器温度报警值"), myEditButton_CPST_3000W = new MyEditButton(), myNumericUpDown_CPST_3000W = new MyNumericUpDown(), NewLabel("℃"));
              PlaceRow(grid_Thr, row_Thr_Switch_CPST1, label_Switch_CPST1 = NewLabel("剥模器温度1报警使能"), myEditButton_Switch_CPST1 = new MyEditButton(), combo_Switch_CPST1 = NewCombo("禁止", "使能"));
              PlaceRow(grid_Thr, row_Thr_Switch_CPST2, label_Switch_CPST2 = NewLabel("剥模器温度2报警使能"), myEditButton_Switch_CPST2 = new MyEditButton(), combo_Switch_CPST2 = NewCombo("禁止", "使能"));
              PlaceRow(grid_Thr, row_Thr_BoxT_3000W, label_BoxT_3000W = NewLabel("机箱温度报警值"), myEditButton_BoxT_3000W = new MyEditButton(), myNumericUpDown_BoxT_3000W = new MyNumericUpDown(), NewLabel("℃"));
              PlaceRow(grid_Thr, row_Thr_BoxH_3000W, label_BoxH_3000W = NewLabel("机箱湿度报警值"), myEditButton_BoxH_3000W = new MyEditButton(), myNumericUpDown_BoxH_3000W = new MyNumericUpDown(), NewLabel("%"));
              PlaceRow(grid_Thr, row_Thr_Chiller_Thr_Flow, label_Chiller_Thr_Flow = NewLabel("水冷机流量报警值"), myEditButton_Chiller_Thr_Flow = new MyEditButton(), myNumericUpDown_Chiller_Thr_Flow = new MyNumericUpDown(), NewLabel("L/min"));
              PlaceRow(grid_Thr, row_Thr_Chiller_Thr_Temp, label_Chiller_Thr_Temp = NewLabel("水冷机温度报警值"), myEditButton_Chiller_Thr_Temp = new MyEditButton(), myNumericUpDown_Chiller_Thr_Temp = new MyNumericUpDown(), NewLabel("℃"));
              PlaceRow(grid_Thr, row_Thr_WaterTemp2, label_WaterTemp2 = NewLabel("水温2报警值"), myEditButton_WaterTemp2 = new MyEditButton(), myNumericUpDown_WaterTemp2 = new MyNumericUpDown(), NewLabel("℃"));
              PlaceRow(grid_Thr, row_Thr_Switch2_Lock, label_Switch2_Lock = NewLabel("互锁报警使能"), myEditButton_Switch2_Lock = new MyEditButton(), combo_Switch2_Lock = NewCombo("禁止", "使能"));
              PlaceRow(grid_Thr, row_Thr_Switch2_OWBT, label_Switch2_OWBT = NewLabel("光水冷板报警使能"), myEditButton_Switch2_OWBT = new MyEditButton(), combo_Switch2_OWBT = NewCombo("禁止", "使能"));
              PlaceRow(grid_Thr, row_Thr_Switch2_EWBT, label_Switch2_EWBT = NewLabel("电水冷板报警使能"), myEditButton_Switch2_EWBT = new MyEditButton(), combo_Switch2_EWBT = NewCombo("禁止", "使能"));
              PlaceRow(grid_Thr, row_Thr_Switch2_WaterFlow, label_Switch2_WaterFlow = NewLabel("水流量报警使能"), myEditButton_Switch2_WaterFlow = new MyEditButton(), combo_Switch2_WaterFlow = NewCombo("禁止", "使能"));
              PlaceRow(grid_Thr, row_Thr_Switch_Dew, label_Switch_Dew = NewLabel("结露拒绝启动"), myEditButton_Switch_Dew = new MyEditButton(), combo_Switch_Dew = NewCombo("禁止", "使能"));
              PlaceRow(grid_Thr, row_Thr_LowTemp, label_LowTemp = NewLabel("低温报警值"), myEditButton_LowTemp = new MyEditButton(), myNumericUpDown_LowTemp = new MyNumericUpDown(), NewLabel("℃"));
              PlaceRow(grid_Thr, row_Thr_Switch_LowTemp, label_Switch_LowTemp = NewLabel("低温报警使能"), myEditButton_Switch_LowTemp = new MyEditButton(), combo_Switch_LowTemp = NewCombo("禁止", "使能"));

              //Smart
              scrollViewer_Smart = new ScrollViewer { VerticalScrollBarVisibility = ScrollBarVisibility.Auto, Visibility = Visibility.Hidden };
              grid_Smart = new Grid();
              scrollViewer_Smart.Content = grid_Smart;
              grid_Setting.Children.Add(scrollViewer_Smart);
              AddColumns(grid_Smart, 10, 0, -1);

              NewRow(grid_Smart);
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

              PlaceRow(grid_Smart, row_Smart_Risk_Value_Burning_Fiber, label_Risk_Value_Burning_Fiber = NewLabel("烧纤风险值"), null, myNumericUpDown_Risk_Value_Burning_Fiber = new MyNumericUpDown());
              PlaceRow(grid_Smart, row_Smart_Risk_Value_PD_SD1_Open, label_Risk_Value_PD_SD1_Open = NewLabel("PD_SD1开光风险值"), null, myNumericUpDown_Risk_Value_PD_SD1_Open = new MyNumericUpDown());
              PlaceRow(grid_Smart, row_Smart_Risk_Value_PD_SD1_Close, label_Risk_Value_PD_SD1_Close = NewLabel("PD_SD1关光风险值"), null, myNumericUpDown_Risk_Value_PD_SD1_Close = new MyNumericUpDown());
              PlaceRow(grid_Smart, row_Smart_Risk_Value_PD1_Open, label_Risk_Value_PD1_Open = NewLabel("PD1开光风险值"), null, myNumericUpDown_Risk_Value_PD1_Open = new MyNumericUpDown());
              PlaceRow(grid_Smart, row_Smart_Risk_Value_PD1_Close, label_Risk_Value_PD1_Close = NewLabel("PD1关光风险值"), null, myNumericUpDown_Risk_Value_PD1_Close = new MyNumericUpDown());
              PlaceRow(grid_Smart, row_Smart_Risk_Value_PD2_Open, label_Risk_Value_PD2_Open = NewLabel("PD2开光风险值"), null, myNumericUpDown_Risk_Value_PD2_Open = new MyNumericUpDown());
              PlaceRow(grid_Smart, row_Smart_Risk_Value_PD2_Close, label_Risk_Value_PD2_Close = NewLabel("PD2关光风险值"), null, myNumericUpDown_Risk_Value_PD2_Close = new MyNumericUpDown());
              PlaceRow(grid_Smart, row_Smart_Risk_Value_Bwd, label_Risk_Value_Bwd = NewLabel("反向风险值"), null, myNumericUpDown_Risk_Value_Bwd = new MyNumericUpDown());
              PlaceRow(grid_Smart, row_Smart_Risk_Value_Bwd_Strong, label_Risk_Value_Bwd_Strong = NewLabel("强反向风险值"), null, myNumericUpDown_Risk_Value_Bwd_Strong = new MyNumericUpDown());
              PlaceRow(grid_Smart, row_Smart_Ratio_Power_Attenuation, label_Ratio_Power_Attenuation = NewLabel("功率衰减比例"), null, myNumericUpDown_Ratio_Power_Attenuation = new MyNumericUpDown());

              //页签
              StackPanel panel_Tabs = new StackPanel { Orientation = Orientation.Horizontal };
              panel_Tabs.Children.Add(tab_Ref = NewTab("参考点"));
              panel_Tabs.Children.Add(tab_Thr = NewTab("报警点"));
              panel_Tabs.Children.Add(tab_Smart = NewTab("智能"));
              tab_Smart.Visibility = Visibility.Hidden;
              tab_Ref.Background = new SolidColorBrush(Color.FromArgb(175, 96, 96, 96));
              panel_Tabs.Children.Add(myEditButton_KB = new MyEditButton { CustomTxt = "K/B" });
              panel_Tabs.Children.Add(myButton_KB = new MyButton { Text = "K/B", Visibility = Visibility.Collapsed });
              panel_Tabs.Children.Add(myEditButton_Report = new MyEditButton { IsGeneralBtn = true, Text = "报告" });
              panel_Tabs.Children.Add(myEditButton_Import = new MyEditButton { IsGeneralBtn = true, Text = "导入" });
              panel_Tabs.Children.Add(myEditButton_Export = new MyEditButton { IsGeneralBtn = true, Text = "导出" });
              root.Children.Add(panel_Tabs);

              //管理员及基本信息
              Grid grid_Info = new Grid { Width = 420 };
              row_ModName = NewRow(grid_Info);
              NewRow(grid_Info);
              row_BaseInfo = NewRow(grid_Info);

              grid_Info.Children.Add(lb_ModName = new Label());
              StackPanel panel_Admin = new StackPanel();
              Grid.SetRow(panel_Admin, 1);
              grid_Admin_Pwd = new Grid();
              StackPanel panel_Admin_Pwd = new StackPanel();
              panel_Admin_Pwd.Children.Add(lb_Admin_Tip = NewLabel("请输入管理员密码"));
              panel_Admin_Pwd.Children.Add(password_Admin = new PasswordBox());
              panel_Admin_Pwd.Children.Add(lb_Admin_Msg = new Label { Visibility = Visibility.Hidden });
              panel_Admin_Pwd.Children.Add(myButton_Pwd = new MyButton { Text = "确定" });
              grid_Admin_Pwd.Children.Add(panel_Admin_Pwd);
              panel_Admin.Children.Add(grid_Admin_Pwd);
              grid_Admin_Enable = new Grid { Visibility = Visibility.Hidden };
              StackPanel panel_Admin_Enable = new StackPanel();
              panel_Admin_Enable.Children.Add(lb_Admin_Enable = NewLabel("基本信息：可修改"));
              panel_Admin_Enable.Children.Add(lb_Admin_Disable = NewLabel("基本信息：不可修改"));
              panel_Admin_Enable.Children.Add(myButton_Admin_Enable = new MyButton { Text = "切换" });
              panel_Admin_Enable.Children.Add(myButton_Exit = new MyButton { Visibility = Visibility.Collapsed });
              grid_Admin_Enable.Children.Add(panel_Admin_Enable);
              panel_Admin.Children.Add(grid_Admin_Enable);
              grid_Info.Children.Add(panel_Admin);

              //基本信息：第0行为表头，奇数行为参数，偶数行为间隔；列：0 名称，1 数值，2 按钮，3 编辑
              grid_BaseInfo = new Grid { Visibility = Visibility.Hidden };
              Grid.SetRow(grid_BaseInfo, 2);
              grid_Info.Children.Add(grid_BaseInfo);
              AddColumns(grid_BaseInfo, 0, 160, -1, -1);

              NewRow(grid_BaseInfo);
              row_PN = NewRow(grid_BaseInfo); row_Gap_PN = NewRow(grid_BaseInfo);
              row_SN = NewRow(grid_BaseInfo); row_Gap_SN = NewRow(grid_BaseInfo);
              row_ID = NewRow(grid_BaseInfo); row_Gap_ID = NewRow(grid_BaseInfo);
              row_Type = NewRow(grid_BaseInfo); row_Gap_Type = NewRow(grid_BaseInfo);
              row_HardVer = NewRow(grid_BaseInfo); row_Gap_Ver = NewRow(grid_BaseInfo);
              row_MakeDate = NewRow(grid_BaseInfo); row_Gap_MakeDate = NewRow(grid_BaseInfo);
              row_MachineDate = NewRow(grid_BaseInfo); row_Gap_MachineDate = NewRow(grid_BaseInfo);
              row_MachineTime = NewRow(grid_BaseInfo); row_Gap_Time = NewRow(grid_BaseInfo);
              row_Flag = NewRow(grid_BaseInfo); NewRow(grid_BaseInfo);
              row_FirstFlag = NewRow(grid_BaseInfo); NewRow(grid_BaseInfo);
              row_AccTime = NewRow(grid_BaseInfo);

              PlaceRow(grid_BaseInfo, row_PN, label_PN = NewLabel("PN"), myEditButton_PN = new MyEditButton(), text_PN = NewTextBox());
              PlaceRow(grid_BaseInfo, row_SN, label_SN = NewLabel("SN"), myEditButton_SN = new MyEditButton(), text_SN = NewTextBox());
              PlaceRow(grid_BaseInfo, row_ID, label_ID = NewLabel("ID"), myEditButton_ID = new MyEditButton(), combo_ID = NewBaseInfoCombo("Module_1", "Module_2", "Module_3", "Module_4", "Module_5", "Module_6", "Module_7", "Module_8", "Module_9", "Module_10", "Module_11", "Module_12"));
              PlaceRow(grid_BaseInfo, row_Type, label_Type = NewLabel("机型"), myEditButton_Type = new MyEditButton(), combo_Type = NewBaseInfoCombo());
              PlaceRow(grid_BaseInfo, row_HardVer, label_Version = NewLabel("硬件版本"), myEditButton_Version = new MyEditButton(), text_Version = NewTextBox());
              PlaceRow(grid_BaseInfo, row_MakeDate, label_ProductionDate = NewLabel("生产日期"), myEditButton_ProductionDate = new MyEditButton(), datePicker_ProductionDate = new DatePicker { IsEnabled = false }, myButton_ProductionDate_Today = new MyButton { Text = "今天", Enable = false });
              PlaceRow(grid_BaseInfo, row_MachineDate, label_MachineDate = NewLabel("机器日期"), myEditButton_MachineDate = new MyEditButton(), datePicker_MachineDate = new DatePicker { IsEnabled = false }, myButton_MachineDate_Today = new MyButton { Text = "今天", Enable = false });
              PlaceRow(grid_BaseInfo, row_MachineTime, label_MachineTime = NewLabel("机器时间"), myEditButton_MachineTime = new MyEditButton(), myTimeSpanPicker_MachineTime = new MyTimeSpanPicker { IsEnabled = false }, myButton_L_TM = new MyButton { Text = "现在", Enable = false });
              PlaceRow(grid_BaseInfo, row_Flag, label_Flag = NewLabel("加密状态"), null, text_Flag = NewTextBox(), NewPanel(myButton_Marking = new MyButton { Text = "加密" }, myButton_ClearFlag = new MyButton { Text = "清除" }));
              PlaceRow(grid_BaseInfo, row_FirstFlag, label_FirstLock = NewLabel("出厂锁定"), null, text_FirstLock = NewTextBox(), myButton_FirstLock = new MyButton { Text = "锁定" });
              PlaceRow(grid_BaseInfo, row_AccTime, label_AccTime = NewLabel("累计时间"), null, text_AccTime = NewTextBox(), myButton_AccTime = new MyButton { Text = "刷新" });

              Grid.SetColumn(grid_Info, 1);
              Grid.SetRowSpan(grid_Info, 2);
              root.Children.Add(grid_Info);

              //登录
              grid_Pwd = new Grid { Background = Brushes.White };
              Grid.SetRowSpan(grid_Pwd, 2);
              Grid.SetColumnSpan(grid_Pwd, 2);
              StackPanel panel_Login = new StackPanel { Width = 260, HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center };
              panel_Login.Children.Add(image1 = new Image());
              panel_Login.Children.Add(lb_User_Tip = NewLabel("请输入账户"));
              panel_Login.Children.Add(tb_User = new TextBox());
              panel_Login.Children.Add(lb_Password_Tip = NewLabel("请输入密码"));
              panel_Login.Children.Add(passwordBox1 = new PasswordBox());
              panel_Login.Children.Add(tb_Password = new TextBox());
              panel_Login.Children.Add(border1 = new Border { BorderThickness = new Thickness(1), Child = btn_OK = new Image { Height = 32 } });
              panel_Login.Children.Add(label_Decrypt = NewLabel("登录"));
              panel_Login.Children.Add(lb_Login_Tip = new Label { Visibility = Visibility.Hidden });
              panel_Login.Children.Add(check_ShowPassword = new CheckBox { Content = "显示密码" });
              panel_Login.Children.Add(image2 = new Image());
              grid_Pwd.Children.Add(panel_Login);
              root.Children.Add(grid_Pwd);
              btn_OK.Source = Algorithm.BitmapToImageSource(Properties.Resources.login_Normal);
              border1.BorderBrush = color_Normal;

              //名称：供 FindName 和按名称查找的代码（Write_Switch、tab_*）使用
              NameScope.SetNameScope(this, new NameScope());
              foreach (FieldInfo field in typeof(MySetting).GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
              {
                  if (field.GetValue(this) is FrameworkElement element)
                  {
                      element.Name = field.Name;
                      RegisterName(field.Name, element);
                  }
              }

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
              myButton_Pwd.Click += myButton_Pwd_Click;
              myButton_Admin_Enable.Click += myButton_Admin_Enable_Click;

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
              CheckBox_Unchecked(null, null);

              myButton_ProductionDate_Today.Click += myButton_ProductionDate_Today_Click;
              myButton_MachineDate_Today.Click += myButton_MachineDate_Today_Click;
              myButton_L_TM.Click += myButton_MachineTime_Today_Click;
              myButton_Marking.Click += myButton_Marking_Click;
              myButton_ClearFlag.Click += myButton_ClearFlag_Click;
              myButton_FirstLock.Click += myButton_FirstLock_Click;
              myButton_AccTime.Click += myButton_AccTime_Click;
              myButton_KB.Click += myButton_KB_Click;

              myEditButton_Report.Click_CallBack += myEditButton_Report_Click_CallBack;
              myEditButton_Import.Click_CallBack += myEditButton_Import_Click_CallBack;
              myEditButton_Export.Click_CallBack += myEditButton_Export_Click_CallBack;

              //编辑按钮：编辑 -> 应用
              foreach (MyEditButton button in new[] { myEditButton_Switch_PumpT, myEditButton_Switch_WBT, myEditButton_Switch_EWBT, myEditButton_Switch_WBT_MO, myEditButton_Switch_WBT_PA,
                  myEditButton_Switch_CouplerT, myEditButton_Switch_CPST1, myEditButton_Switch_CPST2, myEditButton_Switch2_Lock, myEditButton_Switch2_OWBT, myEditButton_Switch2_EWBT,
                  myEditButton_Switch2_WaterFlow, myEditButton_Switch_Dew, myEditButton_Switch_LowTemp,
                  myEditButton_QBHT_Enable, myEditButton_QBH_Install_Enable, myEditButton_MO_DAC_Enable, myEditButton_Power_Calibration_Range, myEditButton_Power_Calibration_Enable })
              {
                  button.Edit_CallBack += myEditButton_Switch_Edit_CallBack;
              }

              //编辑按钮：编辑、应用回调
              myEditButton_10Percent.Apply_CallBack += myEditButton_10percent_Apply_CallBack;
              myEditButton_10Percent.Edit_CallBack += myEditButton_10percent_Edit_CallBack;
              myEditButton_Air_Humi.Apply_CallBack += myEditButton_Air_Humi_Apply_CallBack;
              myEditButton_Air_Humi.Edit_CallBack += myEditButton_Air_Humi_Edit_CallBack;
              myEditButton_Air_Temp.Apply_CallBack += myEditButton_Air_Temp_Apply_CallBack;
              myEditButton_Air_Temp.Edit_CallBack += myEditButton_Air_Temp_Edit_CallBack;
              myEditButton_B.Apply_CallBack += myEditButton_B_Apply_CallBack;
              myEditButton_B.Edit_CallBack += myEditButton_B_Edit_CallBack;
              myEditButton_Back.Apply_CallBack += myEditButton_Back_Apply_CallBack;
              myEditButton_Back.Edit_CallBack += myEditButton_Back_Edit_CallBack;
              myEditButton_Back_Enable.Apply_CallBack += myEditButton_Back_Enable_Apply_CallBack;
              myEditButton_Back_Enable.Edit_CallBack += myEditButton_Back_Enable_Edit_CallBack;
              myEditButton_Back_Points.Apply_CallBack += myEditButton_Back_Points_Apply_CallBack;
              myEditButton_Back_Points.Edit_CallBack += myEditButton_Back_Points_Edit_CallBack;
              myEditButton_Back_Time.Apply_CallBack += myEditButton_Back_Time_Apply_CallBack;
              myEditButton_Back_Time.Edit_CallBack += myEditButton_Back_Time_Edit_CallBack;
              myEditButton_BoxH_3000W.Apply_CallBack += myEditButton_BoxH_3000W_Apply_CallBack;
              myEditButton_BoxH_3000W.Edit_CallBack += myEditButton_BoxH_3000W_Edit_CallBack;
              myEditButton_BoxT_3000W.Apply_CallBack += myEditButton_BoxT_3000W_Apply_CallBack;
              myEditButton_BoxT_3000W.Edit_CallBack += myEditButton_BoxT_3000W_Edit_CallBack;
              myEditButton_Bwd_Lock_Count.Apply_CallBack += myEditButton_Bwd_Lock_Count_Apply_CallBack;
              myEditButton_Bwd_Lock_Count.Edit_CallBack += myEditButton_Bwd_Lock_Count_Edit_CallBack;
              myEditButton_Bwd_Lock_Cycle.Apply_CallBack += myEditButton_Bwd_Lock_Cycle_Apply_CallBack;
              myEditButton_Bwd_Lock_Cycle.Edit_CallBack += myEditButton_Bwd_Lock_Cycle_Edit_CallBack;
              myEditButton_Bwd_no_load_Volt.Apply_CallBack += myEditButton_Bwd_no_load_Volt_Apply_CallBack;
              myEditButton_Bwd_no_load_Volt.Edit_CallBack += myEditButton_Bwd_no_load_Volt_Edit_CallBack;
              myEditButton_CPST_3000W.Apply_CallBack += myEditButton_CPST_3000W_Apply_CallBack;
              myEditButton_CPST_3000W.Edit_CallBack += myEditButton_CPST_3000W_Edit_CallBack;
              myEditButton_Chiller_Target_High_Temp.Apply_CallBack += myEditButton_Chiller_Target_High_Temp_Apply_CallBack;
              myEditButton_Chiller_Target_High_Temp.Edit_CallBack += myEditButton_Chiller_Target_High_Temp_Edit_CallBack;
              myEditButton_Chiller_Target_Low_Temp.Apply_CallBack += myEditButton_Chiller_Target_Low_Temp_Apply_CallBack;
              myEditButton_Chiller_Target_Low_Temp.Edit_CallBack += myEditButton_Chiller_Target_Low_Temp_Edit_CallBack;
              myEditButton_Chiller_Thr_Flow.Apply_CallBack += myEditButton_Chiller_Thr_Flow_Apply_CallBack;
              myEditButton_Chiller_Thr_Flow.Edit_CallBack += myEditButton_Chiller_Thr_Flow_Edit_CallBack;
              myEditButton_Chiller_Thr_Temp.Apply_CallBack += myEditButton_Chiller_Thr_Temp_Apply_CallBack;
              myEditButton_Chiller_Thr_Temp.Edit_CallBack += myEditButton_Chiller_Thr_Temp_Edit_CallBack;
              myEditButton_CombinerForward.Apply_CallBack += myEditButton_CombinerForward_Apply_CallBack;
              myEditButton_CombinerForward.Edit_CallBack += myEditButton_CombinerForward_Edit_CallBack;
              myEditButton_CouplerT_3000W.Apply_CallBack += myEditButton_CouplerT_3000W_Apply_CallBack;
              myEditButton_CouplerT_3000W.Edit_CallBack += myEditButton_CouplerT_3000W_Edit_CallBack;
              myEditButton_Current_Beforehand_1.Apply_CallBack += myEditButton_Current_Beforehand_1_Apply_CallBack;
              myEditButton_Current_Beforehand_1.Edit_CallBack += myEditButton_Current_Beforehand_1_Edit_CallBack;
              myEditButton_Current_Beforehand_2.Apply_CallBack += myEditButton_Current_Beforehand_2_Apply_CallBack;
              myEditButton_Current_Beforehand_2.Edit_CallBack += myEditButton_Current_Beforehand_2_Edit_CallBack;
              myEditButton_Current_Beforehand_TIM.Apply_CallBack += myEditButton_Current_Beforehand_TIM_Apply_CallBack;
              myEditButton_Current_Beforehand_TIM.Edit_CallBack += myEditButton_Current_Beforehand_TIM_Edit_CallBack;
              myEditButton_Dehumidifier_Run_DewTemp.Apply_CallBack += myEditButton_Dehumidifier_Run_DewTemp_Apply_CallBack;
              myEditButton_Dehumidifier_Run_DewTemp.Edit_CallBack += myEditButton_Dehumidifier_Run_DewTemp_Edit_CallBack;
              myEditButton_EX_Pwr_Display_Calibration.Apply_CallBack += myEditButton_EX_Pwr_Display_Calibration_Apply_CallBack;
              myEditButton_EX_Pwr_Display_Calibration.Edit_CallBack += myEditButton_EX_Pwr_Display_Calibration_Edit_CallBack;
              myEditButton_External_Control_Power_Correction.Apply_CallBack += myEditButton_External_Control_Power_Correction_Apply_CallBack;
              myEditButton_External_Control_Power_Correction.Edit_CallBack += myEditButton_External_Control_Power_Correction_Edit_CallBack;
              myEditButton_FPGA_Pwd_PD_Volt.Apply_CallBack += myEditButton_FPGA_Pwd_PD_Volt_Apply_CallBack;
              myEditButton_FPGA_Pwd_PD_Volt.Edit_CallBack += myEditButton_FPGA_Pwd_PD_Volt_Edit_CallBack;
              myEditButton_Forward.Apply_CallBack += myEditButton_Forward_Apply_CallBack;
              myEditButton_Forward.Edit_CallBack += myEditButton_Forward_Edit_CallBack;
              myEditButton_FullPwrScaling_Inter.Apply_CallBack += myEditButton_FullPwrScaling_Inter_Apply_CallBack;
              myEditButton_FullPwrScaling_Inter.Edit_CallBack += myEditButton_FullPwrScaling_Inter_Edit_CallBack;
              myEditButton_FullPwrScaling_MO.Apply_CallBack += myEditButton_FullPwrScaling_MO_Apply_CallBack;
              myEditButton_FullPwrScaling_MO.Edit_CallBack += myEditButton_FullPwrScaling_MO_Edit_CallBack;
              myEditButton_FullPwrScaling_Outer.Apply_CallBack += myEditButton_FullPwrScaling_Outer_Apply_CallBack;
              myEditButton_FullPwrScaling_Outer.Edit_CallBack += myEditButton_FullPwrScaling_Outer_Edit_CallBack;
              myEditButton_FullPwrScaling_PA.Apply_CallBack += myEditButton_FullPwrScaling_PA_Apply_CallBack;
              myEditButton_FullPwrScaling_PA.Edit_CallBack += myEditButton_FullPwrScaling_PA_Edit_CallBack;
              myEditButton_Fwd_Lock_Count.Apply_CallBack += myEditButton_Fwd_Lock_Count_Apply_CallBack;
              myEditButton_Fwd_Lock_Count.Edit_CallBack += myEditButton_Fwd_Lock_Count_Edit_CallBack;
              myEditButton_ID.Apply_CallBack += myEditButton_ID_Apply_CallBack;
              myEditButton_ID.Edit_CallBack += myEditButton_ID_Edit_CallBack;
              myEditButton_KB.Apply_CallBack += myEditButton_KB_Apply_CallBack;
              myEditButton_KB.Edit_CallBack += myEditButton_KB_Edit_CallBack;
              myEditButton_K.Apply_CallBack += myEditButton_K_Apply_CallBack;
              myEditButton_K.Edit_CallBack += myEditButton_K_Edit_CallBack;
              myEditButton_Light_Leak_Enable_Time.Apply_CallBack += myEditButton_Light_Leak_Enable_Time_Apply_CallBack;
              myEditButton_Light_Leak_Enable_Time.Edit_CallBack += myEditButton_Light_Leak_Enable_Time_Edit_CallBack;
              myEditButton_Light_Leak_RefVolt.Apply_CallBack += myEditButton_Light_Leak_RefVolt_Apply_CallBack;
              myEditButton_Light_Leak_RefVolt.Edit_CallBack += myEditButton_Light_Leak_RefVolt_Edit_CallBack;
              myEditButton_LowTemp.Apply_CallBack += myEditButton_LowTemp_Apply_CallBack;
              myEditButton_LowTemp.Edit_CallBack += myEditButton_LowTemp_Edit_CallBack;
              myEditButton_MO_DAC_Enable.Apply_CallBack += myEditButton_MO_DAC_Enable_Apply_CallBack;
              myEditButton_MachineDate.Apply_CallBack += myEditButton_MachineDate_Apply_CallBack;
              myEditButton_MachineDate.Edit_CallBack += myEditButton_MachineDate_Edit_CallBack;
              myEditButton_MachineTime.Apply_CallBack += myEditButton_MachineTime_Apply_CallBack;
              myEditButton_MachineTime.Edit_CallBack += myEditButton_MachineTime_Edit_CallBack;
              myEditButton_OMH.Apply_CallBack += myEditButton_OMH_Apply_CallBack;
              myEditButton_OMH.Edit_CallBack += myEditButton_OMH_Edit_CallBack;
              myEditButton_OMT.Apply_CallBack += myEditButton_OMT_Apply_CallBack;
              myEditButton_OMT.Edit_CallBack += myEditButton_OMT_Edit_CallBack;
              myEditButton_OWBT.Apply_CallBack += myEditButton_OWBT_Apply_CallBack;
              myEditButton_OWBT.Edit_CallBack += myEditButton_OWBT_Edit_CallBack;
              myEditButton_OverCurr.Apply_CallBack += myEditButton_OverCurr_Apply_CallBack;
              myEditButton_OverCurr.Edit_CallBack += myEditButton_OverCurr_Edit_CallBack;
              myEditButton_OverCurr_PA.Apply_CallBack += myEditButton_OverCurr_PA_Apply_CallBack;
              myEditButton_OverCurr_PA.Edit_CallBack += myEditButton_OverCurr_PA_Edit_CallBack;
              myEditButton_PD_Gain.Apply_CallBack += myEditButton_PD_Gain_Apply_CallBack;
              myEditButton_PD_Gain.Edit_CallBack += myEditButton_PD_Gain_Edit_CallBack;
              myEditButton_PD_Gain_MB.Apply_CallBack += myEditButton_PD_Gain_MB_Apply_CallBack;
              myEditButton_PD_Gain_MB.Edit_CallBack += myEditButton_PD_Gain_MB_Edit_CallBack;
              myEditButton_PN.Apply_CallBack += myEditButton_PN_Apply_CallBack;
              myEditButton_PN.Edit_CallBack += myEditButton_PN_Edit_CallBack;
              myEditButton_Pout_MO.Apply_CallBack += myEditButton_Pout_MO_Apply_CallBack;
              myEditButton_Pout_MO.Edit_CallBack += myEditButton_Pout_MO_Edit_CallBack;
              myEditButton_PowerA.Apply_CallBack += myEditButton_PowerA_Apply_CallBack;
              myEditButton_PowerA.Edit_CallBack += myEditButton_PowerA_Edit_CallBack;
              myEditButton_PowerB.Apply_CallBack += myEditButton_PowerB_Apply_CallBack;
              myEditButton_PowerB.Edit_CallBack += myEditButton_PowerB_Edit_CallBack;
              myEditButton_PowerC.Apply_CallBack += myEditButton_PowerC_Apply_CallBack;
              myEditButton_PowerC.Edit_CallBack += myEditButton_PowerC_Edit_CallBack;
              myEditButton_Power_Calibration_Coefficient.Apply_CallBack += myEditButton_Power_Calibration_Coefficient_Apply_CallBack;
              myEditButton_Power_Calibration_Coefficient.Edit_CallBack += myEditButton_Power_Calibration_Coefficient_Edit_CallBack;
              myEditButton_Power_Calibration_Enable.Apply_CallBack += myEditButton_Power_Calibration_Enable_Apply_CallBack;
              myEditButton_Power_Calibration_Range.Apply_CallBack += myEditButton_Power_Calibration_Range_Apply_CallBack;
              myEditButton_ProductionDate.Apply_CallBack += myEditButton_ProductionDate_Apply_CallBack;
              myEditButton_ProductionDate.Edit_CallBack += myEditButton_ProductionDate_Edit_CallBack;
              myEditButton_PumpI.Apply_CallBack += myEditButton_PumpI_Apply_CallBack;
              myEditButton_PumpI.Edit_CallBack += myEditButton_PumpI_Edit_CallBack;
              myEditButton_PumpT.Apply_CallBack += myEditButton_PumpT_Apply_CallBack;
              myEditButton_PumpT.Edit_CallBack += myEditButton_PumpT_Edit_CallBack;
              myEditButton_Pump_Idle_Current.Apply_CallBack += myEditButton_Pump_Idle_Current_Apply_CallBack;
              myEditButton_Pump_Idle_Current.Edit_CallBack += myEditButton_Pump_Idle_Current_Edit_CallBack;
              myEditButton_QBHT.Apply_CallBack += myEditButton_QBHT_Apply_CallBack;
              myEditButton_QBHT.Edit_CallBack += myEditButton_QBHT_Edit_CallBack;
              myEditButton_QBHT_Enable.Apply_CallBack += myEditButton_QBHT_Enable_Apply_CallBack;
              myEditButton_QBHT_Lock_Count.Apply_CallBack += myEditButton_QBHT_Lock_Count_Apply_CallBack;
              myEditButton_QBHT_Lock_Count.Edit_CallBack += myEditButton_QBHT_Lock_Count_Edit_CallBack;
              myEditButton_QBHT_Lock_Cycle.Apply_CallBack += myEditButton_QBHT_Lock_Cycle_Apply_CallBack;
              myEditButton_QBHT_Lock_Cycle.Edit_CallBack += myEditButton_QBHT_Lock_Cycle_Edit_CallBack;
              myEditButton_QBH_Install_Enable.Apply_CallBack += myEditButton_QBH_Install_Enable_Apply_CallBack;
              myEditButton_RedCurr.Apply_CallBack += myEditButton_RedCurr_Apply_CallBack;
              myEditButton_RedCurr.Edit_CallBack += myEditButton_RedCurr_Edit_CallBack;
              myEditButton_Regular_Maintenance_Interval.Apply_CallBack += myEditButton_Regular_Maintenance_Interval_Apply_CallBack;
              myEditButton_Regular_Maintenance_Interval.Edit_CallBack += myEditButton_Regular_Maintenance_Interval_Edit_CallBack;
              myEditButton_SN.Apply_CallBack += myEditButton_SN_Apply_CallBack;
              myEditButton_SN.Edit_CallBack += myEditButton_SN_Edit_CallBack;
              myEditButton_Source_CloseDelay.Apply_CallBack += myEditButton_Source_CloseDelay_Apply_CallBack;
              myEditButton_Source_CloseDelay.Edit_CallBack += myEditButton_Source_CloseDelay_Edit_CallBack;
              myEditButton_Source_OpenDelay.Apply_CallBack += myEditButton_Source_OpenDelay_Apply_CallBack;
              myEditButton_Source_OpenDelay.Edit_CallBack += myEditButton_Source_OpenDelay_Edit_CallBack;
              myEditButton_Switch2_EWBT.Apply_CallBack += myEditButton_Switch2_EWBT_Apply_CallBack;
              myEditButton_Switch2_Lock.Apply_CallBack += myEditButton_Switch2_Lock_Apply_CallBack;
              myEditButton_Switch2_OWBT.Apply_CallBack += myEditButton_Switch2_OWBT_Apply_CallBack;
              myEditButton_Switch2_WaterFlow.Apply_CallBack += myEditButton_Switch2_WaterFlow_Apply_CallBack;
              myEditButton_Switch_CPST1.Apply_CallBack += myEditButton_Switch_CPST1_Apply_CallBack;
              myEditButton_Switch_CPST2.Apply_CallBack += myEditButton_Switch_CPST2_Apply_CallBack;
              myEditButton_Switch_CouplerT.Apply_CallBack += myEditButton_Switch_CouplerT_Apply_CallBack;
              myEditButton_Switch_Dew.Apply_CallBack += myEditButton_Switch_Dew_Apply_CallBack;
              myEditButton_Switch_EWBT.Apply_CallBack += myEditButton_Switch_EWBT_Apply_CallBack;
              myEditButton_Switch_LowTemp.Apply_CallBack += myEditButton_Switch_LowTemp_Apply_CallBack;
              myEditButton_Switch_PumpT.Apply_CallBack += myEditButton_Switch_PumpT_Apply_CallBack;
              myEditButton_Switch_WBT.Apply_CallBack += myEditButton_Switch_WBT_Apply_CallBack;
              myEditButton_Switch_WBT_MO.Apply_CallBack += myEditButton_Switch_WBT_MO_Apply_CallBack;
              myEditButton_Switch_WBT_PA.Apply_CallBack += myEditButton_Switch_WBT_PA_Apply_CallBack;
              myEditButton_Type.Apply_CallBack += myEditButton_Type_Apply_CallBack;
              myEditButton_Type.Edit_CallBack += myEditButton_Type_Edit_CallBack;
              myEditButton_Version.Apply_CallBack += myEditButton_Version_Apply_CallBack;
              myEditButton_Version.Edit_CallBack += myEditButton_Version_Edit_CallBack;
              myEditButton_WBT.Apply_CallBack += myEditButton_WBT_Apply_CallBack;
              myEditButton_WBT.Edit_CallBack += myEditButton_WBT_Edit_CallBack;
              myEditButton_WaterTemp2.Apply_CallBack += myEditButton_WaterTemp2_Apply_CallBack;
              myEditButton_WaterTemp2.Edit_CallBack += myEditButton_WaterTemp2_Edit_CallBack;
              myEditButton_WaterTemp.Apply_CallBack += myEditButton_WaterTemp_Apply_CallBack;
              myEditButton_WaterTemp.Edit_CallBack += myEditButton_WaterTemp_Edit_CallBack;
              myEditButton_Water.Apply_CallBack += myEditButton_Water_Apply_CallBack;
              myEditButton_Water.Edit_CallBack += myEditButton_Water_Edit_CallBack;

              Content = root;
          }

          /// <summary>
          /// Rows get Auto height, and a row's index is simply its position among the grid's rows.
          /// That is why callers create rows in screen order and keep the returned object instead
          /// of a number.
          /// </summary>
          private static RowDefinition NewRow(Grid grid)
          {
              RowDefinition row = new RowDefinition { Height = GridLength.Auto };
              grid.RowDefinitions.Add(row);
              return row;
          }

          /// <summary>
          /// 宽度：0 = 自动填充（*），-1 = Auto，其余为像素
          /// </summary>
          private static void AddColumns(Grid grid, params double[] widths)
          {
              // Example: AddColumns(grid_Thr, 10, 0, -1, -1, -1) gives a 10 px margin column, a
              // star column and three Auto columns, five columns in all.
              foreach (double width in widths)
              {
                  // Any negative width, not only −1, produces an Auto column.
                  if (width == 0)
                      grid.ColumnDefinitions.Add(new ColumnDefinition());
                  else if (width < 0)
                      grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                  else
                      grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(width) });
              }
          }

          /// <summary>
          /// 名称在第1列（基本信息在第0列），数值依次放在其后各列（null 表示上一个数值占两列），编辑按钮在最后一列
          /// </summary>
          private void PlaceRow(Grid grid, RowDefinition rowDefinition, UIElement label, UIElement editButton, params UIElement[] values)
          {
              // The row must belong to this grid; otherwise IndexOf returns −1, which Grid.SetRow
              // rejects.
              int row = grid.RowDefinitions.IndexOf(rowDefinition);
              // The check compares references, so only grid_BaseInfo itself starts at column 0.
              // Every other grid keeps column 0 as its 10 px margin.
              int column = grid == grid_BaseInfo ? 0 : 1;
              Grid.SetRow(label, row);
              Grid.SetColumn(label, column);
              grid.Children.Add(label);

              // Tracks the last value placed, so a following null knows which element to widen.
              UIElement last = null;
              foreach (UIElement value in values)
              {
                  column++;
                  // A null must follow a real value; a leading null would pass null to
                  // SetColumnSpan. The column counter still moves forward, so the next value lands
                  // after the span. Example in grid_Ref with (number, null, unit): number in
                  // column 2 spanning 2–3, unit in column 4.
                  if (value == null)
                  {
                      Grid.SetColumnSpan(last, 2);
                      continue;
                  }
                  Grid.SetRow(value, row);
                  Grid.SetColumn(value, column);
                  grid.Children.Add(value);
                  last = value;
              }

              // Smart rows and the base-info Flag, FirstLock and AccTime rows pass null and get no
              // edit button.
              if (editButton == null)
                  return;
              Grid.SetRow(editButton, row);
              // The button goes in the last column counted at call time, so all columns must exist
              // before any PlaceRow call on that grid.
              Grid.SetColumn(editButton, grid.ColumnDefinitions.Count - 1);
              grid.Children.Add(editButton);
          }

          private static Label NewLabel(string text)
          {
              // Centered vertically so the text lines up with the taller inputs in the same row.
              return new Label { Content = text, VerticalAlignment = VerticalAlignment.Center };
          }

          private static TextBox NewTextBox()
          {
              // Shows values only: IsReadOnly blocks typing, and IsHitTestVisible false blocks
              // focus and clicks, so only code changes the text.
              return new TextBox { IsReadOnly = true, IsHitTestVisible = false, VerticalContentAlignment = VerticalAlignment.Center };
          }

          /// <summary>
          /// 选项为字符串，按索引读写（0 = 禁止，1 = 使能）；编辑时 IsEnabled 为 true
          /// </summary>
          private static ComboBox NewCombo(params string[] items)
          {
              // Starts disabled with no selection (SelectedIndex −1). The item's position is its
              // meaning, for example 0 = 禁止 and 1 = 使能, as the summary above states.
              ComboBox combo = new ComboBox { IsEnabled = false, MinWidth = 80 };
              foreach (string item in items)
                  combo.Items.Add(item);
              return combo;
          }

          /// <summary>
          /// 基本信息的选择框：编辑时 IsHitTestVisible 为 true
          /// </summary>
          private ComboBox NewBaseInfoCombo(params string[] items)
          {
              // Items may be empty, as for combo_Type, which gets its items elsewhere.
              ComboBox combo = NewCombo(items);
              // Kept enabled so it is not drawn greyed. Input is blocked instead by
              // IsHitTestVisible false, and brush_Disable marks it as locked.
              combo.IsEnabled = true;
              combo.IsHitTestVisible = false;
              combo.Background = brush_Disable;
              return combo;
          }

          /// <summary>
          /// 选项为 ComboBoxItem（导出、报告读取 Content），随时可选
          /// </summary>
          private static ComboBox NewComboItems(params string[] items)
          {
              // Items are wrapped as ComboBoxItem, so code reading the selection gets a
              // ComboBoxItem and must read its Content.
              ComboBox combo = new ComboBox { MinWidth = 70 };
              foreach (string item in items)
                  combo.Items.Add(new ComboBoxItem { Content = item });
              // Selecting index 0 means these selectors never start empty; every call passes at
              // least one item.
              combo.SelectedIndex = 0;
              return combo;
          }

          private static Grid NewTab(string text)
          {
              // The transparent but non-null background lets the whole 90×32 area, not just the
              // label text, receive the MouseEnter, MouseLeave and MouseDown events wired to tabs.
              Grid tab = new Grid { Width = 90, Height = 32, Background = Brushes.Transparent };
              tab.Children.Add(new Label { Content = text, HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center });
              return tab;
          }

          private static StackPanel NewPanel(params UIElement[] children)
          {
              // Lets two buttons share one grid cell, such as 加密 and 清除 in the Flag row's button
              // column.
              StackPanel panel = new StackPanel { Orientation = Orientation.Horizontal };
              foreach (UIElement child in children)
                  panel.Children.Add(child);
              return panel;
          }

          #endregion
      }
  }
