  // MySetting (G3 device API part): the G3_Setup/OEM/eIPG_*/IRS232 logic of the other version of
  // MySetting, moved aside from MySetting.PageLayout.xaml.cs; kept out of the build (RalriNia.csproj Compile Remove).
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

          /// <summary>
          /// Signature for OnCloseControl; the control passes itself so the host knows which
          /// instance to remove or hide.
          /// </summary>
          public delegate void CloseControl(MySetting uc);

          /// <summary>
          /// Raised by the admin confirm button and by the exit image; it is invoked without a null
          /// check, so the host must subscribe before either can be clicked.
          /// </summary>
          public event CloseControl OnCloseControl;

          /// <summary>
          /// Serial link that ComSend uses for every device command; it starts null and must be
          /// assigned by the owner before the Thr readback or the export runs, otherwise ComSend
          /// throws.
          /// </summary>
          public IRS232 mRS232C = null;

          public bool bLock = false;
          private bool bSetup = true;
          /// <summary>
          /// Gate for tick_GetPumpT: while false, the one-second timer does nothing and sends no
          /// query.
          /// </summary>
          private bool bThr = false;
          private bool bSmart = false;
          private bool bAdmin = false;

          private int solveCount = 1000;
          

          /// <summary>
          /// Last index chosen in combo_RefNo, written at the end of combo_RefNo_SelectionChanged.
          /// </summary>
          private int cmbIndex = 0;
          private int[] smartCmbIndex = { 0, 0 };
          private bool[] smartCmbStatus = { false, false };

          /// <summary>
          /// FPGA-side code for the PD selection: combo_PD_No_SelectionChanged stores 1, 2, 4 or 8
          /// for indices 0 to 3, one bit per choice; the MB field below uses 4, 8, 16 or 32.
          /// </summary>
          private uint cmbIndex_PD = 1;
          private uint cmbIndex_PD_MB = 1;

          /// <summary>
          /// combo_Back_Enable_SelectionChanged acts only while this holds Back_Enable.
          /// </summary>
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

          /// <summary>
          /// Setup is deferred to Loaded so the named XAML elements exist and the control sits in a
          /// window when it runs.
          /// </summary>
          public MySetting()
          {
              InitializeComponent();    
              Loaded += UserControl_Loaded;
          }

          /// <summary>
          /// Runs each time WPF raises Loaded, which can happen more than once if the control is
          /// removed from a tree and added again; every run binds the data context, resets the
          /// combo selections and hidden editors, subscribes three selection handlers and starts
          /// another one-second timer.
          /// </summary>
          private void UserControl_Loaded(object sender, RoutedEventArgs e)
          {
              // Bindings in the XAML resolve against the shared G3_Setup singleton, so edits made
              // here change the same settings object the rest of the program reads.
              DataContext = G3_Setup.Instance;

              string str = AppDomain.CurrentDomain.BaseDirectory;
              // IndexOf returns -1 when the marker text is absent, so the OverCurr_PA row and its
              // spacer collapse only when the install path contains that text at a position past
              // the first character.
              if (str.IndexOf("仅供昊铂自动化") > 0)
              {
                  row_Ref_OverCurr_PA.Height = new GridLength(0);
                  row_Gap_OverCurr_PA.Height = new GridLength(0);
              }
              // Assigning SelectedIndex here can raise any SelectionChanged handler already
              // attached in XAML, so those handlers run once with these default indices during
              // load.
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

              // These editors start collapsed; the Back delay and light-leak time pairs are shown
              // again only by combo_RefNo_SelectionChanged or the enable-combo handlers, depending
              // on the enable combo's index.
              myNumericUpDown_QBHT_Lock_Count.Visibility = Visibility.Collapsed;
              myNumericUpDown_QBHT_Lock_Cycle.Visibility = Visibility.Collapsed;
              myNumericUpDown_10percent.Visibility = Visibility.Collapsed;

              lb_Back_Delay.Visibility = Visibility.Collapsed;
              myNumericUpDown_Back_Delay.Visibility = Visibility.Collapsed;
              lb_Light_Leak_Time.Visibility = Visibility.Collapsed;
              myNumericUpDown_Light_Leak_Time.Visibility = Visibility.Collapsed;

              // These three handlers are attached here, after the defaults above, so they respond
              // only to selections made after this point.
              combo_Back_Enable.SelectionChanged += combo_Back_Enable_SelectionChanged;
              combo_Light_Leak_Enable.SelectionChanged += combo_Light_Leak_Enable_SelectionChanged;
              combo_MO_DAC_Enable.SelectionChanged += combo_MO_DAC_Enable_SelectionChanged;

              // Calling the uncheck handler directly starts the login in masked mode: tb_User's
              // text is copied into password_Admin and passwordBox1 is shown instead of the plain
              // tb_Password.
              CheckBox_Unchecked(null, null);
              check_ShowPassword.Visibility = Visibility.Collapsed;

              //s命令动态回读
              DispatcherTimer DcTimer = new DispatcherTimer();
              // The timer ticks once a second on the UI thread, and tick_GetPumpT returns at once
              // unless bThr is true, so no serial traffic happens outside the Thr view.
              DcTimer.Interval = new TimeSpan(0, 0, 1);
              DcTimer.Tick += new EventHandler(tick_GetPumpT);
              DcTimer.Start();

              // Language code 0 selects the Chinese texts and font; any other value selects
              // English.
              if (G3_Common.CurrLanguage == 0)
              {
                  lb_Login_Tip.Content = "请输入登录账号";
              }
              else
              {
                  lb_Login_Tip.Content = "Please input login account";
              }

              // The OEM customer id decides which settings rows are collapsed; see SetTabVisible
              // for the two row sets.
              eMyCustomerID custom = OEM.GetCustomerID();
              SetTabVisible(custom);

              if (G3_Common.CurrLanguage == 0)
                  this.FontFamily = new FontFamily("微软雅黑");
              else
                  this.FontFamily = new FontFamily("Segoe UI");


              // Runs after the combo indices above were set, so it reads whatever the Hardware and
              // Laser_MB_Hardware settings hold at that moment.
              cmbIndex_PD = (uint)G3_Setup.Instance.Hardware.PD_SD_1_No;
              cmbIndex_PD_MB = G3_Setup.Instance.Laser_MB_Hardware.PD_Select;
          }

          #region 过滤文本框双击事件并找字母焦点

          /// <summary>
          /// Highlights an edited value: the first removed item must be a string array whose second
          /// element is the previous value; if the text now differs, the box turns red at size 14,
          /// otherwise blue at size 16. Example: removed {"x","5"} with Text "6" gives red, with
          /// Text "5" gives blue. A failed cast or index is swallowed by the empty catch, leaving
          /// the style as it was.
          /// </summary>
          private void TextBox_SelectIndex_Change(object sender, SelectionChangedEventArgs e)
          {
              try
              {
                  if (this.IsLoaded == false)
                      return;
                  string s = null;
                  TextBox t = sender as TextBox;
                  // With nothing removed there is no previous value to compare, so the style is
                  // left unchanged.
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

          /// <summary>
          /// The host window is hidden, not closed, so it can be shown again later with its state
          /// intact; with no host window nothing happens.
          /// </summary>
          private void myButton_Exit_Click(object sender, RoutedEventArgs e)
          {
              Window window = Window.GetWindow(this);
              if (window == null)
                  return;
              window.Visibility = Visibility.Hidden;
          }

          /// <summary>
          /// Each tab shows grid_Setting and exactly one of the three scroll viewers, collapsing
          /// the other two.
          /// </summary>
          private void tab_Ref_MouseDown(object sender, MouseButtonEventArgs e)
          {
              grid_Setting.Visibility = Visibility.Visible;
              scrollViewer_Ref.Visibility = Visibility.Visible;
              scrollViewer_Thr.Visibility = Visibility.Collapsed;
              scrollViewer_Smart.Visibility = Visibility.Collapsed;
          }

          private void tab_Thr_MouseDown(object sender, MouseButtonEventArgs e)
          {
              // While the import edit button is active (IsActive 1), a click on this tab runs the
              // import handler and returns without switching the view.
              if (myEditButton_Import.IsActive == 1)
              {
                  myEditButton_Import_Click(null, null);
                  return;
              }
              // Access level 3 or higher shows the import button; lower levels hide it.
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

          /// <summary>
          /// Hover highlight for the tab grids: full opacity on enter, half on leave; the sender
          /// must be a Grid or the cast yields null and throws.
          /// </summary>
          private void tab_MouseEnter(object sender, MouseEventArgs e)
          {
              (sender as Grid).Opacity = 1;
          }

          private void tab_MouseLeave(object sender, MouseEventArgs e)
          {
              (sender as Grid).Opacity = 0.5;
          }

          /// <summary>
          /// Rows are hidden by setting their height and their spacer row's height to 0. The
          /// default label shares the DralaDor branch, so any customer id other than Factory_Accept
          /// gets that first set hidden; Factory_Accept keeps rows such as Back points, 10 percent,
          /// RedCurr, EX power display and PumpT visible but hides the MO DAC, power-calibration,
          /// maintenance and light-leak rows instead.
          /// </summary>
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

          /// <summary>
          /// The combo index is cast straight to eIPG_Ref_Items, so the combo's item order must
          /// match the enum order; each case scrolls the matching editor into view, and an index
          /// with no case only updates cmbIndex.
          /// </summary>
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
                  // Choosing Back or Back_Enable always collapses the Back delay pair, whatever
                  // the enable combo shows.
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
                      // Back delay is shown only when the enable combo is not at index 1; for
                      // example, index 0 shows the delay editor, index 1 hides it.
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
                      // Light-leak time follows the same rule as Back delay: enable index 1 hides
                      // the time pair, any other index shows it.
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
              // Stored after the switch, so it records the new selection even when no case
              // matched.
              cmbIndex = combo_RefNo.SelectedIndex;           
          }

          /// <summary>
          /// Keeps two encodings of one PD choice: the FPGA value is 1 shifted left by the combo
          /// index, the software value is the index itself. Example: index 2 (PD2_SD1) gives
          /// cmbIndex_PD 4 and PD_SD_1_No 2.
          /// </summary>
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

          /// <summary>
          /// Same pairing for the MB board but starting at bit 2: index 0 gives 4 and PD_Select 0,
          /// index 3 gives 32 and PD_Select 3.
          /// </summary>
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

          /// <summary>
          /// Ignored unless the current Ref item is Back_Enable; then index 1 hides the delay pair
          /// and any other index shows it.
          /// </summary>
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

          /// <summary>
          /// Index 0 restores the PowerC row and its spacer to automatic height; any other index
          /// collapses them to 0.
          /// </summary>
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

          /// <summary>
          /// Polls the pump temperature: builds the T query with _Pump.Drv_Query, sends it via
          /// ComSend, decodes the first reply line with IPG_Data.DecodeData, then parses the first
          /// comma-separated field as a decimal. Example: decoded text "35.2,1" sets Value to 35.2.
          /// This runs on the UI thread, so the serial round trip holds the UI until ComSend
          /// returns.
          /// </summary>
          private void tick_GetPumpT(object sender, EventArgs e)
          {
              if (bThr == false)   //Thr界面
                  return;

              List<string> reply;

              string cmd = _Pump.Drv_Query(eIPG_Query.T);
              // A failed send leaves the displayed value untouched until the next tick.
              if (ComSend(cmd, out reply) == false)
                  return;
              cmd = IPG_Data.DecodeData(eIPG_Cmd.T, reply[0]);

              try
              {
                  string s = cmd.Split(new char[] { ',' })[0];
                  // The previous reading is kept in DefaultValue before the new one is set.
                  myNumericUpDown_PumpT.DefaultValue = myNumericUpDown_PumpT.Value;
                  myNumericUpDown_PumpT.Value = decimal.Parse(s);
              }
              catch (Exception ex)
              {
                  // A parse failure logs the decoded text with the exception; the old value stays.
                  G3_Common.AddLog(LogType.Error, cmd, ex);
              }
          }

          #endregion

          #region Exit

          /// <summary>
          /// Showing the password copies the masked admin password into tb_User, which the
          /// text-changed handler mirrors into the visible tb_Password; unchecking copies tb_User
          /// back into password_Admin and masks again.
          /// </summary>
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
          /// <summary>
          /// Thin wrapper over IRS232.SendCmd: success flag and reply lines come straight from it,
          /// and callers test the flag or check the reply list for null before reading it.
          /// </summary>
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
          /// <summary>
          /// tb_User and tb_Password mirror each other; assigning a TextBox the text it already
          /// holds raises no TextChanged, which ends the exchange after one round.
          /// </summary>
          private void tb_User_TextChanged(object sender, TextChangedEventArgs e)
          {
              tb_Password.Text = tb_User.Text;
          }

          private void tb_Password_TextChanged(object sender, TextChangedEventArgs e)
          {
              tb_User.Text = tb_Password.Text;
              // The Password style is looked up again on every change; FindResource throws if no
              // resource with that key is in scope.
              tb_Password.Style = (Style)FindResource("Password");
          }

          /// <summary>
          /// Either password box overwrites both plain text boxes, so all four fields hold the same
          /// text after any edit.
          /// </summary>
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

          /// <summary>
          /// Compares the admin box with the password stored in image2's Tag after Decrypt_Pwd; the
          /// Tag must hold valid Base64 or FromBase64String throws. On mismatch the message is
          /// shown in the current language and the box is cleared; on match the password step is
          /// swapped for the enable step.
          /// </summary>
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

          /// <summary>
          /// Confirm step: UpdateData runs first, then the Thr, Base and Smart diagnosis files are
          /// written, then the REF and DB change events are raised for the whole set, and only then
          /// is the control closed.
          /// </summary>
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

          /// <summary>
          /// From the enable step, exit goes back to the password step and clears the message; from
          /// the password step it fades grid_Pwd via SetGrid with 0.7 and closes the control.
          /// </summary>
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

          /// <summary>
          /// Encodes the text as UTF-16 little-endian bytes and then as Base64; for example "a"
          /// gives bytes 61 00 and the string "YQA=". Decrypt_Pwd reverses both steps.
          /// </summary>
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

          /// <summary>
          /// Hover effect for the images: the hand cursor is set only in language 0, and the image
          /// goes to full opacity; leaving restores the arrow and opacity 0.7.
          /// </summary>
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

          /// <summary>
          /// Only a Panel sender toggles the language; the wait cursor covers the switch and is
          /// reset afterwards.
          /// </summary>
          private void image_COM_MouseDown(object sender, MouseButtonEventArgs e)
          {
              this.Cursor = System.Windows.Input.Cursors.Wait;
              if (sender is Panel)
                  ChangeLan();
              this.Cursor = System.Windows.Input.Cursors.Arrow;
          }

          /// <summary>
          /// Toggles between language 0 and 1 through SetLan, then saves G3_Common.CurrLanguage as
          /// read after that call to Json_File/languge_config.lan under the base directory;
          /// FileMode.Create truncates any old file, and the text is written as UTF-16. The global
          /// change event is raised last, once the file is saved.
          /// </summary>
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

          /// <summary>
          /// Focus returns to the admin box first; the OK image is hidden (opacity 0) and the same
          /// check as the password button runs. A non-Image sender returns before the check.
          /// </summary>
          private void image_COM_OK_MouseUp(object sender, MouseButtonEventArgs e)
          {
              Image img = sender as Image;
              password_Admin.Focus();
              if (img == null)
                  return;
              img.Opacity = 0;
              myButton_Pwd_Click(sender, null);
          }



          /// <summary>
          /// Enter in either password box runs the same check as the button, which reads
          /// password_Admin.
          /// </summary>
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

          /// <summary>
          /// Window-message hook: every message falls to the default branch, so it returns
          /// IntPtr.Zero and leaves handled unchanged.
          /// </summary>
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

          /// <summary>
          /// Exports the device's default parameters. G3_DefaultParam.bin is resolved against the
          /// current directory and loaded by Shell2Bin into a command list and a Map. The user
          /// picks a target file; the commands are then sent on a worker thread behind a modal
          /// progress bar, after which each Map entry is queried and its bytes are copied into one
          /// buffer that is written to the chosen file. The finally block sets the button back to
          /// IsActive 1 on every exit path.
          /// </summary>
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
                      // A cancelled dialog re-enables the button and leaves any existing file
                      // alone.
                      myEditButton_Export.IsActive = 1;
                      return;  //取消保存
                  }
                  // The output is always exactly 270 bytes; positions no Map entry fills stay 0.
                  byte[] b = new byte[270];               //数据数量             
                  string sn;
                  List<string> replys;

                  int count = 0;

                  myEditButton_Export.IsActive = 0;
                  ProcessBar processBar = new ProcessBar("Export Default Parameter ...", 4, 0);
                  // The worker sends the commands in order and stops after a reply containing
                  // "done", after a null reply, or when the list runs out; it then closes the
                  // progress bar through its dispatcher, which ends the ShowDialog call below.
                  System.Threading.Thread thread_Com = new System.Threading.Thread(delegate ()
                  {
                      do
                      {
                           sn = cmd[count++];
                          ComSend(sn, out replys);
                      } while (replys != null && replys[0].Contains("done") == false && count < cmd.Count);
                      processBar.Dispatcher.Invoke(new Action(() => processBar.Close()));
                  });
                  thread_Com.Start();
                  processBar.ShowDialog();

                  uint curr = 0;
                  
                  string[] str;
                  
                  // Each Map entry holds a query command, a start address and a byte count; the
                  // reply must split into more than 3 comma fields, and the data bytes start at
                  // field 4. Example: size 3 with reply "a,b,c,d,10,20,30" writes 10, 20 and 30 at
                  // curr and advances curr by 3.
                  foreach (List<string> item in s2b.Map)
                  {
                      sn = item[0];

                      ComSend(sn, out replys);
                      // A null reply, an unsplittable reply or too few fields returns before
                      // anything is written, so no file is produced.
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

                  // File.OpenWrite does not truncate an existing file, so the old file is deleted
                  // first to keep stale trailing bytes out of the export.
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
