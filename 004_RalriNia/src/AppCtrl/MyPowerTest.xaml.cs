/*
 * A WPF control that shows a laser's power, frequency, pulse width and switch states, writes user
 * edits back to the device, and runs a timed on/off cycle test that is logged to text files. Init
 * subscribes to the device callbacks and starts a one-second timer. Each callback filters by group
 * and module, moves to the UI thread through the Dispatcher, and in most cases touches a control
 * only when the value differs. Each tick runs Timer_Work, which tracks connection state, steps the
 * test schedule, appends a log row, redraws the progress bar and polls the device. Unbind undoes
 * Init.
 */
using DradaVan;
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Timers;

namespace RalriNia.AppCtrl
{
    using DradaVan = global::DradaVan.DradaVan;
    /// <summary>
    /// MyPowerTest.xaml 的交互逻辑
    /// </summary>
    public partial class MyPowerTest : UserControl
    {
        /// <summary>
        /// Device handle set by Init; it stays null until then, which is why the click and timer
        /// paths check it.
        /// </summary>
        private DradaVan FiberLaser;
        /// <summary>
        /// Module address used by every Write_ call here. FiberLaser_SelectedModChanged assigns it
        /// only while it is still null, so after Init it keeps its first value.
        /// </summary>
        private DradaVan.ModuleEnum? mod = null;
        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, not the UI thread, so its
        /// handler has to go through the Dispatcher.
        /// </summary>
        public Timer timer_Fast = new Timer(1000);

        /// <summary>
        /// True while a cycle test runs. The Start button toggles it, and Timer_Work clears it once
        /// the schedule is used up.
        /// </summary>
        private bool testing = false;
        /// <summary>
        /// Total test length in seconds. Each timer tick counts as one second.
        /// </summary>
        private int sumTimes = 0;
        /// <summary>
        /// Laser-on seconds per cycle.
        /// </summary>
        private int runTimes = 0;
        /// <summary>
        /// Laser-off seconds between cycles.
        /// </summary>
        private int stopTimes = 0;
        /// <summary>
        /// Ticks elapsed since the test started.
        /// </summary>
        private int usedTime = 0;
        /// <summary>
        /// Current log file path. It stays null until the first test tick, and it is replaced once
        /// the file passes 1 MiB.
        /// </summary>
        private string fileName = null;

        /// <summary>
        /// Last connection state seen by Timer_Work. The border is repainted only when a new
        /// reading differs from it.
        /// </summary>
        private bool connected = false;

        /// <summary>
        /// Guard that stops Read_Info from running again while a call is still in progress.
        /// </summary>
        private bool reading = false;

        public MyPowerTest()
        {
            InitializeComponent();

        }
        /// <summary>
        /// Subscribes to the device callbacks and starts the one-second poll. Pair each call with
        /// Unbind. Unbind stops timer_Fast and detaches it.
        /// </summary>
        public void Init(DradaVan fiberLaser)
        {
            // Mid-power units hide the small-power and AD labels. Timer_Work later checks
            // label_PowerAD's visibility to decide whether to log those two columns.
            if (fiberLaser.myGroup == DradaVan.GroupEnum.Mid_Power_中功率)
            {
                label_Power_Small.Visibility = Visibility.Hidden;
                label_Power_Small_Unit.Visibility = Visibility.Hidden;

                label_PowerAD.Visibility = Visibility.Hidden;
                label_PowerAD_Unit.Visibility = Visibility.Hidden;
            }
            FiberLaser = fiberLaser;
            FiberLaser.CallBack_Machine_Time += FiberLaser_CallBack_Machine_Time;
            FiberLaser.CallBack_InnerCtrl += FiberLaser_CallBack_InnerCtrl;
            FiberLaser.CallBack_SIM_Ctrl += FiberLaser_CallBack_SIM_Ctrl;
            FiberLaser.CallBack_SIM_EN += FiberLaser_CallBack_SIM_EN;
            FiberLaser.CallBack_Pout += FiberLaser_CallBack_Pout;
            FiberLaser.CallBack_Power_AD += FiberLaser_CallBack_Power_AD;
            FiberLaser.CallBack_Power_W += FiberLaser_CallBack_Power_W;
            FiberLaser.CallBack_SIM_MOD_FREQ += FiberLaser_CallBack_SIM_MOD_FREQ;
            FiberLaser.CallBack_SIM_MOD_PW += FiberLaser_CallBack_SIM_MOD_PW;
            FiberLaser.SelectedModChanged += FiberLaser_SelectedModChanged;

            // Run once with the current selection so that mod is set before any write handler
            // reads mod.Value.
            FiberLaser_SelectedModChanged(false);

            // The timer is started last, after all the callbacks are attached.
            timer_Fast.Elapsed += timer_Fast_Elapsed;
            timer_Fast.Start();
        }
        public void Unbind()
        {
            if (FiberLaser != null)
            {
                FiberLaser.CallBack_Machine_Time -= FiberLaser_CallBack_Machine_Time;
                FiberLaser.CallBack_InnerCtrl -= FiberLaser_CallBack_InnerCtrl;
                FiberLaser.CallBack_SIM_Ctrl -= FiberLaser_CallBack_SIM_Ctrl;
                FiberLaser.CallBack_SIM_EN -= FiberLaser_CallBack_SIM_EN;
                FiberLaser.CallBack_Pout -= FiberLaser_CallBack_Pout;
                FiberLaser.CallBack_Power_AD -= FiberLaser_CallBack_Power_AD;
                FiberLaser.CallBack_Power_W -= FiberLaser_CallBack_Power_W;
                FiberLaser.CallBack_SIM_MOD_FREQ -= FiberLaser_CallBack_SIM_MOD_FREQ;
                FiberLaser.CallBack_SIM_MOD_PW -= FiberLaser_CallBack_SIM_MOD_PW;
                FiberLaser.SelectedModChanged -= FiberLaser_SelectedModChanged;
            }
            // Runs even when Init was never called. Removing a handler that was never added has no
            // effect.
            timer_Fast.Stop();
            timer_Fast.Elapsed -= timer_Fast_Elapsed;
        }

        #region 本控件独有的回调方法
        /// <summary>
        /// The similarType argument is not read. The result depends only on selectedMod: ALL maps
        /// to ALL, and any other value maps to MainCtrlBoard.
        /// </summary>
        private void FiberLaser_SelectedModChanged(bool similarType)
        {
            switch (FiberLaser.selectedMod)
            {
                case DradaVan.ModuleEnum.ALL:
                    if (mod == null)
                    {
                        mod = DradaVan.ModuleEnum.ALL;
                    }
                    break;
                default:
                    if (mod == null)
                    {
                        mod = DradaVan.ModuleEnum.MainCtrlBoard;
                    }
                    break;
            }
        }
        private void FiberLaser_CallBack_SIM_MOD_PW(DradaVan.ModuleEnum module, int value)
        {
            // Filter shared by these callbacks. High-power units accept MainCtrlBoard reports and
            // mid-power units accept ALL; any other pair is ignored. Read_Info uses the same
            // mapping.
            if ((FiberLaser.myGroup == DradaVan.GroupEnum.High_Power_高功率 && module == DradaVan.ModuleEnum.MainCtrlBoard) || (FiberLaser.myGroup == DradaVan.GroupEnum.Mid_Power_中功率 && module==DradaVan.ModuleEnum.ALL))
            {
                this.Dispatcher.Invoke(new Action(delegate
                {
                    // While the editor is unlocked for input, polled values are dropped so they
                    // don't overwrite what the user is typing.
                    if (!myNumericUpDown_PW.Enable)
                    {
                        if (myNumericUpDown_PW.ShowValue != value)
                        {
                            myNumericUpDown_PW.Value = value;
                        }
                    }
                }));
            }
        }
        private void FiberLaser_CallBack_SIM_MOD_FREQ(DradaVan.ModuleEnum module, int value)
        {
            // Same rule as pulse width: the frequency box follows the device only while it is
            // locked.
            if ((FiberLaser.myGroup == DradaVan.GroupEnum.High_Power_高功率 && module == DradaVan.ModuleEnum.MainCtrlBoard) || (FiberLaser.myGroup == DradaVan.GroupEnum.Mid_Power_中功率 && module == DradaVan.ModuleEnum.ALL))
            {
                this.Dispatcher.Invoke(new Action(delegate
                {
                    if (!myNumericUpDown_Freq.Enable)
                    {
                        if (myNumericUpDown_Freq.ShowValue != value)
                        {
                            myNumericUpDown_Freq.Value = value;
                        }
                    }
                }));
            }
        }
        private void FiberLaser_CallBack_Pout(DradaVan.ModuleEnum module, int value)
        {
            if ((FiberLaser.myGroup == DradaVan.GroupEnum.High_Power_高功率 && module == DradaVan.ModuleEnum.MainCtrlBoard) || (FiberLaser.myGroup == DradaVan.GroupEnum.Mid_Power_中功率 && module == DradaVan.ModuleEnum.ALL))
            {
                this.Dispatcher.Invoke(new Action(delegate
                {
                    string strValue = value.ToString();
                    // Comparing string forms avoids reassigning Content on every poll when the
                    // value has not changed.
                    if(label_Power_Big.Content.ToString()!=strValue)
                    {
                        label_Power_Big.Content = strValue;
                    }

                    // The same Pout value also seeds the power editor, unless the user is editing
                    // it.
                    if (!myNumericUpDown_Power.Enable)
                    {
                        if (myNumericUpDown_Power.ShowValue != value)
                        {
                            myNumericUpDown_Power.Value = value;
                        }
                    }
                }));
            }
        }
        private void FiberLaser_CallBack_Power_W(DradaVan.ModuleEnum mod, double value)
        {
            // Only high-power units report this value. On mid-power units Init hides the label.
            if (FiberLaser.myGroup == DradaVan.GroupEnum.High_Power_高功率 && mod == DradaVan.ModuleEnum.MainCtrlBoard)
            {
                this.Dispatcher.Invoke(new Action(delegate
                {
                    string strValue = value.ToString();
                    if (label_Power_Small.Content.ToString() != strValue)
                    {
                        label_Power_Small.Content = strValue;
                    }
                }));
            }
        }
        private void FiberLaser_CallBack_Power_AD(DradaVan.ModuleEnum mod, double value)
        {
            if (FiberLaser.myGroup == DradaVan.GroupEnum.High_Power_高功率 && mod == DradaVan.ModuleEnum.MainCtrlBoard)
            {
                this.Dispatcher.Invoke(new Action(delegate
                {
                    string strValue = value.ToString();
                    if (label_PowerAD.Content.ToString() != strValue)
                    {
                        label_PowerAD.Content = strValue;
                    }
                }));
            }
        }
        private void FiberLaser_CallBack_SIM_EN(DradaVan.ModuleEnum module, bool isOn)
        {
            if ((FiberLaser.myGroup == DradaVan.GroupEnum.High_Power_高功率 && module == DradaVan.ModuleEnum.MainCtrlBoard) || (FiberLaser.myGroup == DradaVan.GroupEnum.Mid_Power_中功率 && module == DradaVan.ModuleEnum.ALL))
            {
                // UpdateValue moves to the UI thread and sets IsChecked only when it differs.
                UpdateValue(this.mySwitchBtn_Enable, "Enable", isOn);
            }
        }
        private void FiberLaser_CallBack_SIM_Ctrl(DradaVan.ModuleEnum module, bool isOn)
        {
            if ((FiberLaser.myGroup == DradaVan.GroupEnum.High_Power_高功率 && module == DradaVan.ModuleEnum.MainCtrlBoard) || (FiberLaser.myGroup == DradaVan.GroupEnum.Mid_Power_中功率 && module == DradaVan.ModuleEnum.ALL))
            {
                UpdateValue(this.mySwitchButton_Start, "Start Key", isOn);
            }
        }
        private void FiberLaser_CallBack_InnerCtrl(DradaVan.ModuleEnum module, bool isOn)
        {
            if ((FiberLaser.myGroup == DradaVan.GroupEnum.High_Power_高功率 && module == DradaVan.ModuleEnum.MainCtrlBoard) || (FiberLaser.myGroup == DradaVan.GroupEnum.Mid_Power_中功率 && module == DradaVan.ModuleEnum.ALL))
            {
                this.Dispatcher.Invoke(new Action(delegate
                {
                    // The body runs only on a change. This matters because Grid_Tab_Enable locks
                    // all three editors, so repeating it on each poll would cancel any edit in
                    // progress.
                    if (myRadioBtn_Inter.IsChecked != isOn)
                    {
                        myRadioBtn_Inter.IsChecked = isOn;
                        myRadioBtn_Outer.IsChecked = !isOn;

                        if (myRadioBtn_Inter.IsChecked)
                        {
                            mySwitchBtn_Enable.IsEnabled = true;

                            Grid_Tab_Enable(true);
                        }
                        else
                        {
                            mySwitchBtn_Enable.IsEnabled = false;

                            Grid_Tab_Enable(false);
                        }
                    }
                }));
            }
        }
        /// <summary>
        /// Marshals to the UI thread and updates the switch only when its state differs. The name
        /// argument is not read here.
        /// </summary>
        private void UpdateValue(UserCtrl.MySwitchButton btn, string name, bool isOn)
        {
            this.Dispatcher.Invoke(new Action(delegate
            {
                if (btn.IsChecked != isOn)
                {
                    btn.IsChecked = isOn;
                }
            }));
        }
        private void FiberLaser_CallBack_Machine_Time(DradaVan.ModuleEnum mod, DateTime? time)
        {
            if ((FiberLaser.myGroup == DradaVan.GroupEnum.High_Power_高功率 && mod == DradaVan.ModuleEnum.MainCtrlBoard) || (FiberLaser.myGroup == DradaVan.GroupEnum.Mid_Power_中功率 && mod == DradaVan.ModuleEnum.ALL))
            {
                this.Dispatcher.Invoke(new Action(delegate
                {
                    // Sets the label on every report, with no change check.
                    lb_Time.Content = (time.Value.ToString("HH : mm : ss"));
                }));
            }
        }
        #endregion

        #region 控件回调方法 读取
        /// <summary>
        /// Unlocks the power editor. While it is unlocked, FiberLaser_CallBack_Pout stops writing
        /// into it.
        /// </summary>
        private void myEditButton_Power_Edit_CallBack(object sender)
        {
            this.myNumericUpDown_Power.Enable = true;
        }
        /// <summary>
        /// On OK the edited value is written to the device. In both cases the editor is locked
        /// again, and the next polled Pout refreshes it with the device's value.
        /// </summary>
        private void myEditButton_Power_Apply_CallBack(object sender, bool isOK)
        {
            if (isOK)
            {
                if (FiberLaser != null)
                {
                    // If Value carries a fraction, the cast truncates it toward zero; for example,
                    // 42.7 is sent as 42.
                    int Value = (int)myNumericUpDown_Power.Value;
                    FiberLaser.Write_Pout(this.mod.Value, Value);
                }
            }
            this.myNumericUpDown_Power.Enable = false;
            this.myEditButton_Power.Focus();
        }
        private void myEditButton_Freq_Edit_CallBack(object sender)
        {
            this.myNumericUpDown_Freq.Enable = true;
        }
        /// <summary>
        /// Same flow as power: write on OK, then lock and return focus to the edit button.
        /// </summary>
        private void myEditButton_Freq_Apply_CallBack(object sender, bool isOK)
        {
            if (isOK)
            {
                if (FiberLaser != null)
                {
                    int Value = (int)myNumericUpDown_Freq.Value;
                    FiberLaser.Write_FREQ(this.mod.Value, Value);
                }
            }
            this.myNumericUpDown_Freq.Enable = false;
            this.myEditButton_Freq.Focus();
        }
        private void myEditButton_PW_Edit_CallBack(object sender)
        {
            this.myNumericUpDown_PW.Enable = true;
        }
        /// <summary>
        /// Same flow for pulse width.
        /// </summary>
        private void myEditButton_PW_Apply_CallBack(object sender, bool isOK)
        {
            if (isOK)
            {
                if (FiberLaser != null)
                {
                    int Value = (int)myNumericUpDown_PW.Value;
                    FiberLaser.Write_PW(this.mod.Value, Value);
                }
            }
            this.myNumericUpDown_PW.Enable = false;
            this.myEditButton_PW.Focus();
        }

        private void myEditButton_RunTime_Edit_CallBack(object sender)
        {
            this.myNumericUpDown_RunTime.Enable = true;
        }
        /// <summary>
        /// Only locks the editor. The run time is read when a test starts, not here.
        /// </summary>
        private void myEditButton_RunTime_Apply_CallBack(object sender, bool isOK)
        {
            this.myNumericUpDown_RunTime.Enable = false;
            this.myEditButton_RunTime.Focus();
        }
        private void myEditButton_StopTime_Edit_CallBack(object sender)
        {
            this.myNumericUpDown_StopTime.Enable = true;
        }
        /// <summary>
        /// Only locks the editor. The value is read when a test starts.
        /// </summary>
        private void myEditButton_StopTime_Apply_CallBack(object sender, bool isOK)
        {
            this.myNumericUpDown_StopTime.Enable = false;
            this.myEditButton_StopTime.Focus();
        }
        private void myEditButton_CycleTimes_Edit_CallBack(object sender)
        {
            this.myNumericUpDown_CycleTimes.Enable = true;
        }
        /// <summary>
        /// Only locks the editor. The cycle count feeds sumTimes at test start.
        /// </summary>
        private void myEditButton_CycleTimes_Apply_CallBack(object sender, bool isOK)
        {
            this.myNumericUpDown_CycleTimes.Enable = false;
            this.myEditButton_CycleTimes.Focus();
        }
        #endregion
        #region 控件回调方法 写入
        /// <summary>
        /// Blocks the UI thread for 100 ms, then writes OFF, meaning external control. The radio
        /// pair itself is re-synced by FiberLaser_CallBack_InnerCtrl.
        /// </summary>
        private void myRadioBtn_Outer_Click(object sender, EventArgs e)
        {
            if (FiberLaser != null)
            {
                System.Threading.Thread.Sleep(100);
                FiberLaser.Write_Mode_Switch(this.mod.Value, DradaVan.SwitchEnum.OFF);
            }
        }
        /// <summary>
        /// Blocks for 100 ms, then writes ON, meaning internal control.
        /// </summary>
        private void myRadioBtn_Inter_Click(object sender, EventArgs e)
        {
            if (FiberLaser != null)
            {
                System.Threading.Thread.Sleep(100);
                FiberLaser.Write_Mode_Switch(this.mod.Value, DradaVan.SwitchEnum.ON);
            }
        }
        /// <summary>
        /// 控件tab页是否可使能
        /// </summary>
        /// <param name="enable"></param>
        private void Grid_Tab_Enable(bool enable)
        {
            // Always locks all three editors first, which cancels any edit in progress. Only the
            // edit buttons follow the enable flag.
            myNumericUpDown_Power.Enable = false;
            myNumericUpDown_Freq.Enable = false;
            myNumericUpDown_PW.Enable = false;

            //按下内控后，编辑按钮才可使能
            myEditButton_Power.Enable = enable;
            myEditButton_Freq.Enable = enable;
            myEditButton_PW.Enable = enable;
        }

        /// <summary>
        /// The switch is not set here. The device's SIM_EN report updates it through
        /// FiberLaser_CallBack_SIM_EN.
        /// </summary>
        private void mySwitchBtn_Enable_Click(object sender, EventArgs e)
        {
            if (FiberLaser != null)
            {
                DradaVan.SwitchEnum value;
                // If the switch is unchecked the request is ON, and it asks for confirmation when
                // the Start key is already checked; cancelling returns without writing. If the
                // switch is checked the request is OFF.
                if (!mySwitchBtn_Enable.IsChecked)
                {
                    if (mySwitchButton_Start.IsChecked)
                    {
                        if (LaserOn_Sure())
                        {
                            value = DradaVan.SwitchEnum.ON;
                        }
                        else
                        {
                            return;
                        }
                    }
                    else
                    {
                        value = DradaVan.SwitchEnum.ON;
                    }
                }
                else
                {
                    value = DradaVan.SwitchEnum.OFF;
                }
                FiberLaser.Write_Simulation_EN(this.mod.Value, value);
            }
        }

        /// <summary>
        /// Modal Yes/No prompt with No as the default. Only Yes returns true.
        /// </summary>
        private bool LaserOn_Sure()
        {
            MessageBoxResult mr = MessageBox.Show("确定要打开激光？", "出光确认", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
            if (mr == MessageBoxResult.Yes)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Toggles between stopping and starting a cycle test. Every branch that returns early
        /// leaves testing unchanged.
        /// </summary>
        private void mySwitchButton_Start_Click(object sender, EventArgs e)
        {
            if (FiberLaser != null)
            {
                // Stopping: after confirmation, the laser is switched off if the Start key shows
                // on, the settings grid is unlocked and the bar is cleared. fileName is kept, so
                // the next test appends to the same file until it passes 1 MiB.
                if (testing)
                {
                    MessageBoxResult mr = MessageBox.Show("确定要结束测试？", "确认", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
                    if (mr != MessageBoxResult.Yes) { return; }

                    if (mySwitchButton_Start.IsChecked)
                    {
                        //激光关闭
                        FiberLaser.Write_Simulation_Ctrl(this.mod.Value, DradaVan.SwitchEnum.OFF);
                    }
                    grid_Left.IsEnabled = true;
                    //重置进度条
                    rec_Progress.Width = 0;
                }
                else
                {
                    // Checks before starting: the run time must be positive, and in internal mode
                    // the enable switch must already be on.
                    if (myNumericUpDown_RunTime.Value <= 0)
                    {
                        MessageBox.Show("出光时长不可设置为0！");
                        return;
                    }

                    if (myRadioBtn_Inter.IsChecked && !mySwitchBtn_Enable.IsChecked)
                    {
                        MessageBox.Show("请先将使能设置为ON状态！");
                        return;
                    }

                    MessageBoxResult mr = MessageBox.Show("确定要开始测试？", "确认", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
                    if (mr != MessageBoxResult.Yes) { return; }

                    lb_pro.Visibility = Visibility.Visible;
                    // The laser is switched on here, so the first run period starts without
                    // waiting for a timer tick.
                    FiberLaser.Write_Simulation_Ctrl(this.mod.Value, DradaVan.SwitchEnum.ON);
                    //计算 每圈时间 总时间
                    runTimes = (int)(myNumericUpDown_RunTime.Value * 60 * 60);
                    stopTimes = (int)(myNumericUpDown_StopTime.Value * 60 * 60);
                    // The editor values are treated as hours. For a 1 h run, 0.5 h stop and 3
                    // cycles: runTimes is 3600, stopTimes is 1800, and sumTimes is 5400*3-1800 =
                    // 14400, because no stop follows the last run.
                    sumTimes = (int)((runTimes + stopTimes) * myNumericUpDown_CycleTimes.Value - stopTimes);
                    usedTime = 0;
                    grid_Left.IsEnabled = false;
                }
                testing = !testing;
            }
        }
        #endregion

        /// <summary>
        /// Invoke blocks this timer thread until Timer_Work finishes on the UI thread. Any
        /// exception from either is discarded, and the next tick runs as usual.
        /// </summary>
        private void timer_Fast_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                this.Dispatcher.Invoke(new Action(Timer_Work));
            }
            catch (Exception)
            {
            }
        }

        private void Timer_Work()
        {
            if (FiberLaser != null)
            {
                FiberLaser.roundSend = true;
                bool isConnected = FiberLaser.Connected;
                // The border is repainted only on a change: transparent when connected, OrangeRed
                // when not.
                if (isConnected != connected)
                {
                    connected = isConnected;
                    if (connected)
                    {
                        this.BorderBrush = new SolidColorBrush(Colors.Transparent);
                    }
                    else
                    {
                        this.BorderBrush = new SolidColorBrush(Colors.OrangeRed);
                    }
                }

                if (testing)
                {
                    // The first test tick creates a log file, and a new one is started when the
                    // current file exceeds 1048576 bytes.
                    if (fileName == null)
                    {
                        CreateFile();
                    }
                    else
                    {
                        FileInfo info = new FileInfo(fileName);
                        if (info.Length > 1024 * 1024)
                        {
                            CreateFile();
                        }
                    }

                    usedTime++;
                    if (usedTime <= sumTimes)
                    {
                        // The position within a cycle picks the action. With runTimes 3600 and
                        // stopTimes 1800, a position of 3600 means OFF (run over), 0 means ON
                        // (next cycle at 5400), and usedTime 14400 means the final OFF.
                        int position = usedTime % (runTimes + stopTimes);
                        if (usedTime == sumTimes)
                        {
                            FiberLaser.Write_Simulation_Ctrl(this.mod.Value, DradaVan.SwitchEnum.OFF);
                        }
                        else if (position == 0)
                        {
                            FiberLaser.Write_Simulation_Ctrl(this.mod.Value, DradaVan.SwitchEnum.ON);
                        }
                        else if (position / runTimes == 1 && position % runTimes == 0)
                        {
                            FiberLaser.Write_Simulation_Ctrl(this.mod.Value, DradaVan.SwitchEnum.OFF);
                        }
                    }
                    else
                    {
                        // The tick after sumTimes ends the test. This tick is still logged, and
                        // the bar is left full.
                        grid_Left.IsEnabled = true;
                        testing = false;
                    }

                    // Appends one tab-separated row per tick in the column order of the CreateFile
                    // header. The frequency and pulse-width columns are blank in external mode,
                    // and the AD and watt columns are blank when label_PowerAD is hidden.
                    using (StreamWriter sw = new StreamWriter(fileName, true))
                    {
                        string message = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
                        message += "\t" + isConnected.ToString();
                        if (FiberLaser.myGroup == DradaVan.GroupEnum.High_Power_高功率)
                        {
                            message += "\t多模";
                        }
                        else
                        {
                            message += "\t单模";
                        }
                        if (myRadioBtn_Outer.IsChecked)
                        {
                            message += "\t外控";
                        }
                        else
                        {
                            message += "\t内控";
                        }
                        message += "\t\t" + mySwitchButton_Start.IsChecked.ToString();
                        message += "\t" + label_Power_Big.Content + "%";
                        if (myRadioBtn_Inter.IsChecked)
                        {
                            message += "\t\t" + myNumericUpDown_Freq.Value + "Hz";
                            message += "\t" + myNumericUpDown_PW.Value + "%";
                        }
                        else
                        {
                            message += "\t\t\t\t\t";
                        }
                        if (label_PowerAD.Visibility == Visibility.Visible)
                        {
                            message += "\t" + label_PowerAD.Content;
                            message += "\t" + label_Power_Small.Content + "W";
                        }
                        else
                        {
                            message += "\t\t\t\t";
                        }
                        sw.WriteLine(message);
                    }

                    // Fraction done, rounded to 4 places and capped at 1. For example, 3600/14400
                    // gives 0.25, shown as "25.00%". The values 0 and 1 are printed without the N2
                    // format, as "0%" and "100%".
                    double progress = Math.Round(usedTime * 1.0 / sumTimes, 4);
                    if (progress > 1)
                    {
                        progress = 1;
                    }
                    rec_Progress.Width = this.Width * progress;
                    if (progress > 0 && progress < 1)
                    {
                        lb_pro.Content = (progress * 100).ToString("N2") + "%";
                    }
                    else
                    {
                        lb_pro.Content = (progress * 100) + "%";
                    }

                    // While the bar is narrower than the label, the label stays at the left. After
                    // that its right edge tracks the bar end plus 10, and it is clamped to stay 4
                    // px inside the control. ActualWidth reflects the last layout pass, so the
                    // position lags by a tick.
                    if (rec_Progress.ActualWidth <= lb_pro.ActualWidth)
                    {
                        lb_pro.Margin = new Thickness(0, 0, 0, -5);
                    }
                    else
                    {
                        lb_pro.Margin = new Thickness(rec_Progress.ActualWidth - lb_pro.ActualWidth + 10, 0, 0, -5);
                        if (lb_pro.Margin.Left + lb_pro.ActualWidth > this.Width - 4)
                        {
                            lb_pro.Margin = new Thickness(this.Width - 4 - lb_pro.ActualWidth, 0, 0, -5);
                        }
                    }
                }

                // The device is polled only while bufLen is below 5000.
                if (FiberLaser.bufLen < 5000)
                {
                    Read_Info();
                }
            }
        }

        /// <summary>
        /// Writes under a PowerLog folder relative to the current working directory. The file is
        /// named from the time to the second and starts with a header row.
        /// </summary>
        private void CreateFile()
        {
            string direction = "PowerLog";
            if (!Directory.Exists(direction))
            {
                Directory.CreateDirectory(direction);
            }
            fileName = direction + "//" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".txt";
            using (StreamWriter sw = new StreamWriter(fileName))
            {
                string message = string.Format("{0}\t\t\t{1}\t{2}\t{3}\t{4}\t{5}\t{6}\t{7}\t{8}\t{9}", "时间", "通讯", "单/多模", "控制模式", "Start键", "功率百分比", "频率", "脉宽", "功率AD", "功率值");
                sw.WriteLine(message);
            }
        }

        /// <summary>
        /// Issues eight read requests and returns no data. The displayed values change only when
        /// the subscribed callbacks fire.
        /// </summary>
        private void Read_Info()
        {
            if (reading) { return; }
            reading = true;
            DradaVan.ModuleEnum mod;
            try
            {
                if (FiberLaser != null)
                {
                    // A multi-group laser is addressed as MainCtrlBoard, and a single-group laser
                    // as ALL. This matches the filters in the device callbacks.
                    mod = DradaVan.ModuleEnum.MainCtrlBoard;
                    if (FiberLaser.myGroup == DradaVan.GroupEnum.Mid_Power_中功率)
                    {
                        mod = DradaVan.ModuleEnum.ALL;
                    }
                    FiberLaser.Read_Machine_Time(mod);
                    FiberLaser.Read_Mode_Switch(mod);
                    FiberLaser.Read_Pout(mod);
                    FiberLaser.Read_Power_AD(mod);
                    FiberLaser.Read_FREQ(mod);
                    FiberLaser.Read_PW(mod);
                    FiberLaser.Read_Simulation_EN(mod);
                    FiberLaser.Read_Switch_Flag(mod);
                }
            }
            catch
            { }
            // Runs after the catch, so a failing read does not block later polls.
            reading = false;
        }
    }
}
