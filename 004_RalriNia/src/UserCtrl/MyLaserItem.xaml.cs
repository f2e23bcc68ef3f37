/*
 * Shows and controls one networked fiber laser as a single WPF row. Init fills the texts for the
 * chosen language and starts a 500 ms timer. Each tick, until a link is made, creates a fresh
 * laser object and tries to connect to TargetIP. Once connected, it binds the laser's callbacks,
 * then on every tick refreshes the LEDs, polls module readings and, for manufacturer users,
 * appends one CSV row a minute to a buffer that is saved to a file every 72 hours. Callbacks from
 * the laser update the row's controls through the Dispatcher, and edits made in the row are
 * written back to the laser; Close stops the timer, unbinds and closes the link.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace RalriNia.UserCtrl
{
    /// <summary>
    /// MyLaserItem.xaml 的交互逻辑
    /// </summary>
    public partial class MyLaserItem : UserControl
    {
        /// <summary>
        /// The laser connection object. It stays null until the first tick runs CreateTCP, and that
        /// method replaces it with a new instance each time it is called.
        /// </summary>
        public DradaVan.DradaVan FiberLaser;
        DradaVan.DradaVan.ModuleEnum myMod;

        public delegate void NetMsgDealHandler();
        /// <summary>
        /// Signature for CallBack_Close and CallBack_Selected, which pass this row to the
        /// subscriber.
        /// </summary>
        public delegate void dNoPram(MyLaserItem obj);

        public MyLaserItem()
        {
            InitializeComponent();

            // The three LEDs start off; the first ticks after connecting and the laser callbacks
            // switch them on.
            myLED_COMM.OFF();
            myLED_Alarm.OFF();
            myLED_Laser.OFF();
        }

        #region 控件属性

        /// <summary>
        /// 激光器名字宽度
        /// </summary>
        [System.ComponentModel.Description("激光器名字宽度")]
        [System.ComponentModel.DefaultValue(typeof(Double), "100")]
        public Double NameLen
        {
            get
            {
                // Returns the numeric part of the column's GridLength; the setter always stores an
                // absolute pixel width.
                return column_Name.Width.Value;
            }
            set
            {
                column_Name.Width = new System.Windows.GridLength(value);
            }
        }
        /// <summary>
        /// 激光器名称
        /// </summary>
        [System.ComponentModel.Description("激光器名称")]
        [System.ComponentModel.DefaultValue(typeof(string), "")]
        public String LaserName
        {
            get
            {
                // Reads back whatever the label holds as text; a null Content makes the ToString
                // call throw.
                return lb_Name.Content.ToString();
            }
            set
            {
                lb_Name.Content = value;
            }
        }
        /// <summary>
        /// 是否是简洁模式
        /// </summary>
        [System.ComponentModel.Description("是否是简洁模式")]
        [System.ComponentModel.DefaultValue(typeof(Boolean), "false")]
        public Boolean IsSimplicity
        {
            get
            {
                return this.isSimplicity;
            }
            set
            {
                this.isSimplicity = value;

                // Compact mode collapses five value columns to zero width; the name column is left
                // as it is.
                if (this.isSimplicity)
                {
                    column_Red.Width = new GridLength(0);
                    column_CtrlMode.Width = new GridLength(0);
                    column_Power.Width = new GridLength(0);
                    column_Freq.Width = new GridLength(0);
                    column_PW.Width = new GridLength(0);
                }
                else
                {
                    // Full mode restores fixed pixel widths of 70, 65, 60, 55 and 85, which is 335
                    // pixels in all.
                    column_Red.Width = new GridLength(70);
                    column_CtrlMode.Width = new GridLength(65);
                    column_Power.Width = new GridLength(60);
                    column_Freq.Width = new GridLength(55);
                    column_PW.Width = new GridLength(85);
                }
            }
        }
        private bool isSimplicity = false;

        #endregion 控件属性

        #region 资源声明

        /// <summary>
        /// The address that CreateTCP connects to on each attempt; Init sets it before the timer
        /// starts.
        /// </summary>
        public string TargetIP;
        /// <summary>
        /// Set only by the three-argument Init; the two-argument overload leaves it unchanged.
        /// </summary>
        public int laserID;
        /// <summary>
        /// Becomes true after the first successful connect. From then on a tick never calls
        /// CreateTCP again and uses TestConnect instead to recover a lost link.
        /// </summary>
        bool inited = false;
        /// <summary>
        /// Set by Close, so a tick still running then does not start the timer again.
        /// </summary>
        bool closed = false;
        /// <summary>
        /// While true, a tick still refreshes the COMM and alarm LEDs and tests the link, but it
        /// skips polling and sampling.
        /// </summary>
        public bool selected = false;

        #endregion 资源声明

        #region 窗体数据采集
        /// <summary>
        /// Guards Read_All_Info against a second read starting while one is still running.
        /// System.Timers.Timer raises Elapsed on thread-pool threads, so ticks can overlap.
        /// </summary>
        bool isReading = false;
        /// <summary>
        /// Pass counter that cycles through 0 to 5. Slow-changing values such as SN, type, firmware
        /// and dates are read only when it is 0, which is one pass in six.
        /// </summary>
        int gap = 0;

        #region 数据采样 每一分钟记录一次

        /// <summary>
        /// Time of the last recorded sample. It is null until the first sampling call, and that
        /// call only starts the clocks without recording anything.
        /// </summary>
        DateTime? dt_Sample = null;
        /// <summary>
        /// Start of the current save window; Do_Time saves and restarts it once 72 hours have
        /// passed.
        /// </summary>
        DateTime? dt_Start = null;
        /// <summary>
        /// Set when a row was appended on this pass. Do_Time then moves dt_Sample to the current
        /// time, so the one-minute interval restarts from the moment of recording.
        /// </summary>
        bool isRecording = false;
        /// <summary>
        /// CSV rows gathered between saves. Each row ends with CRLF, and the save methods clear the
        /// buffer after writing it.
        /// </summary>
        StringBuilder data_Buf = new StringBuilder();

        #endregion 数据采样 每一分钟记录一次

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="id"></param>
        public void Init(int id, string name, string ip)
        {
            // Stores the identity that CreateTCP and the label use; no connection is attempted
            // until the first tick.
            laserID = id;
            LaserName = name;
            TargetIP = ip;

            // The tooltips show the accepted input ranges. Change_PW_Range later replaces the
            // lower bound shown for pulse width.
            if (MainWindow.isEnglish)
            {
                comboItem_EX.Content = "Auto";
                comboItem_IN.Content = "Manu";
                tb_Power.ToolTip = "0 - 100，Double-click to Edit";
                tb_Freq.ToolTip = "1 - 2000，Double-click to Edit";
                tb_PW.ToolTip = "0 - 100，Double-click to Edit";
            }
            else
            {
                comboItem_EX.Content = "外控";
                comboItem_IN.Content = "内控";
                tb_Power.ToolTip = "0 - 100，双击编辑";
                tb_Freq.ToolTip = "1 - 2000，双击编辑";
                tb_PW.ToolTip = "0 - 100，双击编辑";
            }

            // Subscribes the polling handler and starts the timer. A second Init call adds a
            // second subscription, and each tick then runs the handler twice.
            timer.Elapsed += timer_Elapsed2;
            timer.Start();
        }
        /// <summary>
        /// Same as the three-argument overload, except that the address comes first and laserID is
        /// not set.
        /// </summary>
        public void Init(string ip, string name)
        {
            LaserName = name;
            TargetIP = ip;

            if (MainWindow.isEnglish)
            {
                comboItem_EX.Content = "Auto";
                comboItem_IN.Content = "Manu";
                tb_Power.ToolTip = "0 - 100，Double-click to Edit";
                tb_Freq.ToolTip = "1 - 2000，Double-click to Edit";
                tb_PW.ToolTip = "0 - 100，Double-click to Edit";
            }
            else
            {
                comboItem_EX.Content = "外控";
                comboItem_IN.Content = "内控";
                tb_Power.ToolTip = "0 - 100，双击编辑";
                tb_Freq.ToolTip = "1 - 2000，双击编辑";
                tb_PW.ToolTip = "0 - 100，双击编辑";
            }

            // The same subscription rule applies here: one call per row, or the handler runs
            // several times per tick.
            timer.Elapsed += timer_Elapsed2;
            timer.Start();
        }


        /// <summary>
        /// 定时器 读取配置帧
        /// </summary>
        System.Timers.Timer timer = new System.Timers.Timer(500);
        /// <summary>
        /// 定时器 读取配置帧
        /// </summary>
        private void timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                // Stops the timer so a slow CreateTCP is not overlapped by the next tick; the
                // timer is restarted afterwards whatever the result.
                timer.Stop();

                // Reconnects on every tick and replaces FiberLaser each time, whether or not the
                // previous link was working.
                CreateTCP();
            }
            catch (Exception)
            {
            }

            timer.Start();
        }
        /// <summary>
        /// 定时器 读取配置帧
        /// </summary>
        private void timer_Elapsed2(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                // Connection phase: until a link is made, each tick makes only a connection
                // attempt and nothing else.
                if (!inited)
                {
                    // The timer is stopped while CreateTCP blocks, so a second attempt cannot
                    // start on another thread in the meantime.
                    timer.Stop();

                    // Only a connect with no error message counts as success and moves the row
                    // into the polling phase.
                    if (CreateTCP())
                    {
                        // Set before InitFiber, so later ticks never create a new laser object,
                        // and the callbacks bound next stay attached to this instance.
                        inited = true;

                        // InitFiber picks myMod from the laser's group. It must run before any
                        // callback is handled, because the callbacks compare against myMod.
                        InitFiber();
                        FiberLaser.TestConnect();
                    }
                    else
                    {
                        // On failure the timer restarts for another attempt 500 ms later, unless
                        // Close has run in the meantime.
                        if (!closed)
                        {
                            timer.Start();
                        }
                        return;
                    }
                }

                if (FiberLaser != null)
                {
                    // The COMM LED reflects the Connected flag on every tick, even while readings
                    // are skipped.
                    Refresh_COMM();

                    // 老化计时与步骤下发
                    Do_Age();

                    FiberLaser.roundSend = true;

                    // A dropped link is only retested here. Readings and alarms wait until
                    // Connected is true again.
                    if (!FiberLaser.Connected)
                    {
                        FiberLaser.TestConnect();
                    }
                    else
                    {
                        Refresh_Alarm();

                        if (!selected)
                        {
                            // New reads and sampling are skipped on any tick where bufLen is 5000
                            // or more.
                            if (FiberLaser.bufLen < 5000)
                            {
                                // 数据采集
                                Read_All_Info();

                                // 采样数据 每一分钟记录一次
                                Do_Time();
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            // Restarts the timer after the polling phase unless Close has set closed; in the
            // connected path the timer was not stopped earlier in this tick.
            if (!closed)
            {
                timer.Start();
            }
        }
        /// <summary>
        /// 读取所有信息
        /// </summary>
        private void Read_All_Info()
        {
            // A pass still running on another thread makes this call return at once without
            // counting a pass.
            if (isReading)
            {
                return;
            }

            isReading = true;

            if (FiberLaser != null)
            {
                // A single-module group reads everything through ALL. Other groups read
                // MainCtrlBoard first and then each numbered module.
                if (FiberLaser.myGroup == DradaVan.DradaVan.GroupEnum.Mid_Power_中功率)
                {
                    Read_Info(DradaVan.DradaVan.ModuleEnum.ALL);
                }
                else
                {
                    Read_Info(DradaVan.DradaVan.ModuleEnum.MainCtrlBoard);

                    // Visits every ModuleEnum member by name. ALL and MainCtrlBoard are skipped,
                    // so only members named like Module_N reach the parsing below.
                    foreach (var item in Enum.GetNames(typeof(DradaVan.DradaVan.ModuleEnum)))
                    {
                        DradaVan.DradaVan.ModuleEnum temp = (DradaVan.DradaVan.ModuleEnum)Enum.Parse(typeof(DradaVan.DradaVan.ModuleEnum), item);

                        if (temp == DradaVan.DradaVan.ModuleEnum.ALL || temp == DradaVan.DradaVan.ModuleEnum.MainCtrlBoard)
                        {
                            continue;
                        }

                        // Until the MainCtrlBoard has reported its switch mask, no sub-module is
                        // read or reset on this pass.
                        if (!FiberLaser.dic_Module[DradaVan.DradaVan.ModuleEnum.MainCtrlBoard].Mod_Switch.HasValue)
                        {
                            break;
                        }
                        // Takes the number after the prefix; Module_3 gives 3.
                        int index = Convert.ToInt32(temp.ToString().Replace("Module_", ""));
                        long? Mod_Switch = FiberLaser.dic_Module[DradaVan.DradaVan.ModuleEnum.MainCtrlBoard].Mod_Switch;
                        // The mask bit for module N is bit N-1. For example, Module_3 gives flag
                        // 4; with Mod_Switch 5 (binary 101), 5 & 4 = 4 and the module is read,
                        // while Module_2 gives 5 & 2 = 0.
                        long flag = 1 << (index - 1);

                        // Mod_Switch always has a value here, because the loop breaks earlier when
                        // it has none.
                        long? bit = Mod_Switch.HasValue ? Mod_Switch & flag : null;
                        if (bit.HasValue && bit > 0)
                        {
                            Read_Info(temp);
                        }
                        else
                        {
                            // A module whose bit is clear has its alarm counts reset, and its
                            // buf_Temp and buf_Current rows replaced with zeroed arrays of 12 and
                            // 24 entries; index-1 is the zero-based slot.
                            FiberLaser.alarmTimes[temp] = new DradaVan.DradaVan.AlarmTimes();
                            FiberLaser.buf_Temp[index - 1] = new double[12];
                            FiberLaser.buf_Current[index - 1] = new double[24];
                        }
                    }

                    // Runs once per pass after the loop, whether the loop finished or broke out
                    // early waiting for the mask.
                    FiberLaser.Refresh_PumpT_Max();
                    FiberLaser.Refresh_PumpI_Max();
                }

                #region 采样数据 每一分钟记录一次

                // Runs on every pass; the one-minute check inside decides whether a row is
                // actually appended.
                Recording_Sampled_Data();

                #endregion 采样数据 每一分钟记录一次
            }

            // Example: gap goes 0,1,2,3,4,5; after the pass at 5 it becomes 6, which is greater
            // than 5, so it resets to 0.
            gap++;
            if (gap > 5)
            {
                gap = 0;
            }

            isReading = false;
        }
        /// <summary>
        /// 读取激光器信息
        /// </summary>
        private void Read_Info(DradaVan.DradaVan.ModuleEnum mod)
        {
            // Any exception from the laser object is swallowed, so one failed read only ends this
            // module's pass.
            try
            {
                if (FiberLaser != null)
                {
                    if (FiberLaser.myGroup == DradaVan.DradaVan.GroupEnum.Mid_Power_中功率)
                    {
                        // In a single-module group only ALL is served; the group's other module
                        // values are ignored.
                        if (mod != DradaVan.DradaVan.ModuleEnum.ALL)
                        {
                            return;
                        }

                        // While the type is unknown, the only request is for the type; everything
                        // else waits for a later pass that finds it set.
                        if (FiberLaser.dic_MachineType[mod] == null)
                        {
                            FiberLaser.Read_Type(mod);

                            return;
                        }

                        // Only FPGA units of the 3000W variant are polled on this branch; other
                        // FPGA variants get no reads here.
                        if (FiberLaser.IsFPGA(mod))
                        {
                            if (FiberLaser.dic_MFSC_3000W[mod] == DradaVan.DradaVan.MFSC_3000W_Type._3000W)
                            {
                                // The ready flag is requested on every pass, because the blocks
                                // below test it.
                                FiberLaser.Read_3000B_ReadyFlag(mod);
                                
                                // Identity, version, date and environment values are refreshed one
                                // pass in six. The temperature and humidity set is added only when
                                // the unit reports ready.
                                if (gap == 0)
                                {
                                    FiberLaser.Read_SN(mod);
                                    FiberLaser.Read_Type(mod);
                                    FiberLaser.Read_FirmwareVersion(mod);
                                    FiberLaser.Read_3000B_FPGA_Ver(mod);
                                    FiberLaser.Read_Machine_Date(mod);

                                    if (FiberLaser.dic_ReadyFlag[mod] == true)
                                    {
                                        FiberLaser.Read_3000B_PumpT(mod);
                                        FiberLaser.Read_QBHT(mod);
                                        FiberLaser.Read_E_WBT(mod);
                                        FiberLaser.Read_OMT(mod);
                                        FiberLaser.Read_OMH(mod);
                                        FiberLaser.Read_3000B_WBT_First(mod);
                                        FiberLaser.Read_3000B_WBT_Second(mod);
                                        FiberLaser.Read_3000B_CouplerTemp(mod);
                                        FiberLaser.Read_3000B_CpsTemp(mod);
                                        FiberLaser.Read_3000B_BoxT(mod);
                                        FiberLaser.Read_3000B_BoxH(mod);
                                    }
                                }
                                // While the unit is not ready, which includes the flag still being
                                // unknown, the fast values below are not requested.
                                if (FiberLaser.dic_ReadyFlag[mod] != true)
                                {
                                    return;
                                }

                                // Power, pulse, switch, current, voltage, flow and alarm values
                                // are read on every pass once the unit is ready.
                                FiberLaser.Read_Expiry_Date(mod);
                                FiberLaser.Read_Pout(mod);
                                FiberLaser.Read_FREQ(mod);
                                FiberLaser.Read_PW(mod);
                                FiberLaser.Read_Simulation_EN(mod);
                                FiberLaser.Read_Red_Switch(mod);
                                FiberLaser.Read_Switch_Flag(mod);
                                FiberLaser.Read_3000B_Power_AD(mod);
                                FiberLaser.Read_3000B_Power_W(mod);
                                FiberLaser.Read_Current(mod);
                                FiberLaser.Read_Pump_Select(mod);
                                FiberLaser.Read_Drives_Voltage(mod);
                                FiberLaser.Read_Red_Curr(mod);
                                FiberLaser.Read_3000B_PD(mod);
                                FiberLaser.Read_WaterFlow(mod);
                                FiberLaser.Read_DueInfo(mod);
                                FiberLaser.Read_LimitFlag(mod);
                                FiberLaser.Read_3000B_OCLD(mod);
                                FiberLaser.Read_3000B_PS_Alarm(mod);
                                FiberLaser.Read_MST(mod);
                                FiberLaser.Read_3000B_Alarm(mod);
                            }
                        }
                        else
                        {
                            // For non-FPGA units the G3/G4 distinction must be known first; until
                            // it is, only that query is sent.
                            if (FiberLaser.dic_G4_Flag[mod] == null)
                            {
                                FiberLaser.Get_G3_or_G4(mod);

                                return;
                            }

                            // Serial number, type, firmware and machine date are refreshed one
                            // pass in six; the remaining reads below run every pass.
                            if (gap == 0)
                            {
                                FiberLaser.Read_SN(mod);
                                FiberLaser.Read_Type(mod);
                                FiberLaser.Read_FirmwareVersion(mod);
                                FiberLaser.Read_Machine_Date(mod);
                            }
                            // Machine time is read on every pass, unlike the machine date above.
                            FiberLaser.Read_Machine_Time(mod);
                            FiberLaser.Read_Expiry_Date(mod);
                            FiberLaser.Read_FREQ(mod);
                            FiberLaser.Read_PW(mod);
                            FiberLaser.Read_Simulation_EN(mod);
                            FiberLaser.Read_Red_Switch(mod);
                            FiberLaser.Read_Switch_Flag(mod);
                            FiberLaser.Read_Pump_Select(mod);
                            FiberLaser.Read_Drive1_Power_43V(mod);
                            FiberLaser.Read_Drive2_Power_43V(mod);
                            FiberLaser.Read_Drive3_Power_43V(mod);
                            FiberLaser.Read_Drive4_Power_43V(mod);
                            FiberLaser.Read_DueInfo(mod);
                            FiberLaser.Read_LimitFlag(mod);

                            // The power-supply alarm read is made only for units flagged G4; null
                            // and false both skip it.
                            if (FiberLaser.dic_G4_Flag[mod] == true)
                            {
                                FiberLaser.Read_G4_PS_Alarm(mod);
                            }

                            // Read_All is sent last, after the individual reads for this module.
                            FiberLaser.Read_All(mod);
                        }
                    }
                    else
                    {
                        // In a multi-module group, ALL is never read. MainCtrlBoard carries the
                        // group-wide values and the numbered modules their own.
                        if (mod == DradaVan.DradaVan.ModuleEnum.ALL)
                        {
                            // ALL has no meaning in a multi-module group, so nothing is sent for
                            // it.
                            return;
                        }
                        else if (mod == DradaVan.DradaVan.ModuleEnum.MainCtrlBoard)
                        {
                            // Factory lock, identity, flow and environment readings of the main
                            // board are refreshed one pass in six.
                            if (gap == 0)
                            {
                                FiberLaser.Read_First_Leave_Factory_Lock(mod);
                                FiberLaser.Read_SN(mod);
                                FiberLaser.Read_Type(mod);
                                FiberLaser.Read_FirmwareVersion(mod);
                                FiberLaser.Read_Machine_Date(mod);
                                FiberLaser.Read_WaterFlow(mod);
                                FiberLaser.Read_O_WBT(mod);
                                FiberLaser.Read_OMT(mod);
                                FiberLaser.Read_OMH(mod);
                                FiberLaser.Read_QBHT(mod);
                                FiberLaser.Read_MainBoard_Temp(mod);
                                FiberLaser.Read_MainBoard_Humi(mod);
                                FiberLaser.Read_CombinerTemp1(mod);
                                FiberLaser.Read_CombinerTemp2(mod);
                            }

                            // Switch, limit, power and pulse settings of the main board are read
                            // on every pass.
                            FiberLaser.Read_Red_Switch(mod);
                            FiberLaser.Read_Switch_Flag(mod);
                            FiberLaser.Read_Expiry_Date(mod);
                            FiberLaser.Read_DueInfo(mod);
                            FiberLaser.Read_LimitFlag(mod);
                            FiberLaser.Read_Simulation_EN(mod);
                            FiberLaser.Read_Pout(mod);
                            FiberLaser.Read_FREQ(mod);
                            FiberLaser.Read_PW(mod);
                            // Read_ModSwitch, Read_MST and Read_Alarm_Value take no module
                            // argument.
                            FiberLaser.Read_ModSwitch();
                            FiberLaser.Read_Bwd_PD(mod);
                            FiberLaser.Read_Red_Curr(mod);
                            FiberLaser.Read_Power_AD(mod);

                            // Three states: true also reads the power in watts, while false and
                            // null send nothing more.
                            bool? isNewPowerALG = FiberLaser.IsNewPowerALG(mod);
                            if (isNewPowerALG == false)
                            {
                            }
                            else if (isNewPowerALG == true)
                            {
                                FiberLaser.Read_Power_W(mod);
                            }

                            FiberLaser.Read_MST();

                            FiberLaser.Read_Alarm_Value();
                        }
                        else
                        {
                            // A numbered module is brought up one step per pass: red switch until
                            // it is initialised, then type, then SN. Each missing step ends the
                            // pass for that module.
                            if (!FiberLaser.dic_InitMod[mod])
                            {
                                FiberLaser.Read_Red_Switch(mod);

                                return;
                            }
                            if (FiberLaser.dic_MachineType[mod] == null)
                            {
                                FiberLaser.Read_Type(mod);

                                return;
                            }
                            if (FiberLaser.dic_Module[mod].SN == null)
                            {
                                FiberLaser.Read_SN(mod);

                                return;
                            }

                            // Numbered FPGA modules are polled only when they are the 3000W
                            // variant.
                            if (FiberLaser.IsFPGA(mod))
                            {
                                if (FiberLaser.dic_MFSC_3000W[mod] == DradaVan.DradaVan.MFSC_3000W_Type._3000W)
                                {
                                    // The ready flag is requested first on each pass, because the
                                    // return below depends on it.
                                    FiberLaser.Read_3000B_ReadyFlag(mod);

                                    if (gap == 0)
                                    {
                                        FiberLaser.Read_Type(mod);
                                        FiberLaser.Read_FirmwareVersion(mod);
                                        FiberLaser.Read_3000B_FPGA_Ver(mod);
                                    }
                                    // While not ready, this module's pump, due, alarm and MST
                                    // values are not requested.
                                    if (FiberLaser.dic_ReadyFlag[mod] != true)
                                    {
                                        return;
                                    }

                                    FiberLaser.Read_Pump_Select(mod);
                                    FiberLaser.Read_DueInfo(mod);
                                    FiberLaser.Read_3000B_OCLD(mod);
                                    FiberLaser.Read_3000B_PS_Alarm(mod);
                                    FiberLaser.Read_MST(mod);
                                    FiberLaser.Read_3000B_Alarm(mod);
                                }
                            }
                            else
                            {
                                // Until G3 or G4 is known for this module, only that query is
                                // sent.
                                if (FiberLaser.dic_G4_Flag[mod] == null)
                                {
                                    FiberLaser.Get_G3_or_G4(mod);

                                    return;
                                }

                                if (gap == 0)
                                {
                                    // Identity values of a numbered module are refreshed only for
                                    // the module held in selectedMod, and only one pass in six.
                                    if (FiberLaser.selectedMod == mod)
                                    {
                                        FiberLaser.Read_SN(mod);
                                        FiberLaser.Read_Type(mod);
                                        FiberLaser.Read_FirmwareVersion(mod);
                                    }
                                }
                                // The red switch is read only for the selected module; the other
                                // reads below cover every active module.
                                if (FiberLaser.selectedMod == mod)
                                {
                                    FiberLaser.Read_Red_Switch(mod);
                                }
                                FiberLaser.Read_Pump_Select(mod);
                                FiberLaser.Read_DueInfo(mod);

                                // The G4 power-supply alarm is requested only when this module is
                                // flagged G4.
                                if (FiberLaser.dic_G4_Flag[mod] == true)
                                {
                                    FiberLaser.Read_G4_PS_Alarm(mod);
                                }

                                FiberLaser.Read_All(mod);
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        private void Recording_Sampled_Data()
        {
            // Only manufacturer users gather samples; for everyone else dt_Sample and dt_Start
            // stay null.
            if (MainWindow.userType != DradaVan.DradaVan.UserType.Manufacturer)
            {
                return;
            }

            // A single-module laser is sampled only for FPGA 3000W hardware; a multi-module group
            // is always sampled through MainCtrlBoard.
            if (FiberLaser.myGroup == DradaVan.DradaVan.GroupEnum.Mid_Power_中功率)
            {
                // A single-module laser is sampled through ALL.
                DradaVan.DradaVan.ModuleEnum mod = DradaVan.DradaVan.ModuleEnum.ALL;

                if (FiberLaser.IsFPGA(mod))
                {
                    if (FiberLaser.dic_MFSC_3000W[mod] == DradaVan.DradaVan.MFSC_3000W_Type._3000W)
                    {
                        Recording_Sampled_Data(mod);
                    }
                }
            }
            else if (FiberLaser.myGroup == DradaVan.DradaVan.GroupEnum.High_Power_高功率)
            {
                // Any group that is neither mid nor high power is not sampled.
                Recording_Sampled_Data(DradaVan.DradaVan.ModuleEnum.MainCtrlBoard);
            }
        }

        private void Recording_Sampled_Data(DradaVan.DradaVan.ModuleEnum mod)
        {
            // The first call starts both the sample and the save clocks without recording
            // anything.
            if (dt_Sample == null)
            {
                dt_Sample = DateTime.Now;
                dt_Start = DateTime.Now;
            }
            else
            {
                // Example: the last sample was at 10:00:00. A tick at 10:00:59 gives 0.98 minutes
                // and nothing is recorded; a tick at 10:01:00.2 gives at least 1, so a row is
                // appended.
                double minutes = (DateTime.Now - dt_Sample.Value).TotalMinutes;
                if (minutes >= 1)
                {
                    Do_Recording_Sampled_Data(mod);
                    // Tells Do_Time, which runs later in the same tick, to restart the one-minute
                    // interval from now.
                    isRecording = true;
                }
            }
        }

        private void Do_Time()
        {
            // dt_Sample moves forward only after a row was actually recorded, so a skipped tick
            // does not delay the next sample.
            if (isRecording)
            {
                dt_Sample = DateTime.Now;
                isRecording = false;
            }

            // dt_Start must already be set by Recording_Sampled_Data before this subtraction.
            double hours = (DateTime.Now - dt_Start.Value).TotalHours;
            if (hours >= 72)
            {
                //保存记录
                Save_Sampled_Data_Action();
                // The window restarts at the moment the save is started, not when the file is
                // written, because the write runs on a background task.
                dt_Start = DateTime.Now;
            }
        }

        public void Do_Recording_Sampled_Data(DradaVan.DradaVan.ModuleEnum mod)
        {
            // Repeats the user check, because this public method can be called directly.
            if (MainWindow.userType != DradaVan.DradaVan.UserType.Manufacturer)
            {
                return;
            }

            try
            {
                if (FiberLaser != null)
                {
                    // While disconnected no row is appended, not even a partial one.
                    if (!FiberLaser.Connected)
                    {
                        return;
                    }

                    // Every row begins with the six fields Date, Time, Mod, SN, Power_AD and
                    // Power_W, which match the first six header columns of both file layouts.
                    data_Buf.Append(DateTime.Now.ToString("yyyy/MM/dd") + ",");
                    data_Buf.Append(DateTime.Now.ToString("HH:mm:ss") + ",");
                    data_Buf.Append(mod + ",");
                    data_Buf.Append(FiberLaser.dic_Module[mod].SN + ",");
                    data_Buf.Append(FiberLaser.dic_Module[mod].Power_AD + ",");
                    data_Buf.Append(FiberLaser.dic_Module[mod].Power_W + ",");
                    if (FiberLaser.myGroup == DradaVan.DradaVan.GroupEnum.Mid_Power_中功率)
                    {
                        if (FiberLaser.IsFPGA(mod))
                        {
                            if (FiberLaser.dic_MFSC_3000W[mod] == DradaVan.DradaVan.MFSC_3000W_Type._3000W)
                            {
                                // Dispatcher.Invoke runs the block synchronously on the UI thread,
                                // and the timer thread waits until it finishes.
                                this.Dispatcher.Invoke(() =>
                                {
                                    // P24 units write 24 current values and others 12, always
                                    // taken from slot 0 of buf_Current. This matches the I1 to I12
                                    // or I24 header columns.
                                    if (FiberLaser.IsFPGA_P24(mod))
                                    {
                                        for (int j = 1; j <= 24; j++)
                                        {
                                            data_Buf.Append(FiberLaser.buf_Current[0][j - 1] + ",");
                                        }
                                    }
                                    else
                                    {
                                        for (int j = 1; j <= 12; j++)
                                        {
                                            data_Buf.Append(FiberLaser.buf_Current[0][j - 1] + ",");
                                        }
                                    }

                                    data_Buf.Append(FiberLaser.dic_Module[mod].Drive1_Volt + ",");
                                    data_Buf.Append(FiberLaser.dic_Module[mod].Drive2_Volt + ",");
                                    data_Buf.Append(FiberLaser.dic_Module[mod].Drive3_Volt + ",");
                                    data_Buf.Append(FiberLaser.dic_Module[mod].Drive4_Volt + ",");
                                    data_Buf.Append(FiberLaser.dic_Module[mod].Water_Flow + ",");
                                    data_Buf.Append(FiberLaser.dic_Module[mod].Red_Curr + ",");
                                    // Eight PD values follow, matching the PD1 to PD8 header
                                    // columns.
                                    for (int j = 1; j <= 8; j++)
                                    {
                                        data_Buf.Append(FiberLaser.dic_Module[mod].PDs_Volt[j - 1] + ",");
                                    }

                                    // The twelve fields from BoxT to CPST2 match, in order, the
                                    // twelve names appended to the header in
                                    // Save_Sampled_Data_MFSC_FPGA.
                                    data_Buf.Append(FiberLaser.dic_Module[mod].BoxT + ",");
                                    data_Buf.Append(FiberLaser.dic_Module[mod].BoxH + ",");
                                    data_Buf.Append(FiberLaser.dic_Module[mod].OMT + ",");
                                    data_Buf.Append(FiberLaser.dic_Module[mod].OMH + ",");
                                    data_Buf.Append(FiberLaser.dic_Module[mod].EWBT + ",");
                                    data_Buf.Append(FiberLaser.dic_Module[mod].WBT_First + ",");
                                    data_Buf.Append(FiberLaser.dic_Module[mod].WBT_Second + ",");
                                    data_Buf.Append(FiberLaser.dic_Module[mod].QBHT + ",");
                                    data_Buf.Append(FiberLaser.dic_Module[mod].PumpT_Second + ",");
                                    data_Buf.Append(FiberLaser.dic_Module[mod].CombinerT + ",");
                                    data_Buf.Append(FiberLaser.dic_Module[mod].CPST1 + ",");
                                    data_Buf.Append(FiberLaser.dic_Module[mod].CPST2 + ",");
                                });
                            }
                        }
                    }
                    else
                    {
                        // In a multi-module group only MainCtrlBoard adds fields; ALL ends the
                        // call without writing a line ending, so the six leading fields stay in
                        // the buffer.
                        if (mod == DradaVan.DradaVan.ModuleEnum.ALL)
                        {
                            return;
                        }
                        else if (mod == DradaVan.DradaVan.ModuleEnum.MainCtrlBoard)
                        {
                            this.Dispatcher.Invoke(() =>
                            {
                                // The 12 current maxima and the 12 temperature maxima match the
                                // MaxI(mod1..12) and MaxT(mod1..12) header columns.
                                for (int j = 1; j <= 12; j++)
                                {
                                    data_Buf.Append(FiberLaser.dic_Module[mod].Mod_ILD_Max[j - 1] + ",");
                                }
                                for (int j = 1; j <= 12; j++)
                                {
                                    data_Buf.Append(FiberLaser.dic_Module[mod].Mod_TLD_Max[j - 1] + ",");
                                }

                                // These ten fields match, one for one in order, the ten names that
                                // close the MFMC header.
                                data_Buf.Append(FiberLaser.dic_Module[mod].Bwd_PD + ",");
                                data_Buf.Append(FiberLaser.dic_Module[mod].Water_Flow + ",");
                                data_Buf.Append(FiberLaser.dic_Module[mod].QBHT + ",");
                                data_Buf.Append(FiberLaser.dic_Module[mod].MB_Temp + ",");
                                data_Buf.Append(FiberLaser.dic_Module[mod].MB_Humi + ",");
                                data_Buf.Append(FiberLaser.dic_Module[mod].OMT + ",");
                                data_Buf.Append(FiberLaser.dic_Module[mod].OMH + ",");
                                data_Buf.Append(FiberLaser.dic_Module[mod].OWBT + ",");
                                data_Buf.Append(FiberLaser.dic_Module[mod].MB_CombinerT1 + ",");
                                data_Buf.Append(FiberLaser.dic_Module[mod].MB_CombinerT2 + ",");
                            });
                        }
                    }

                    // Each row ends with CRLF, so the buffer can be written to the file unchanged.
                    data_Buf.Append("\r\n");
                }
            }
            catch (Exception)
            {
            }
        }

        public void Save_Sampled_Data_Action()
        {
            // The save method is chosen by group; any group that is neither mid nor high power
            // never saves.
            if (FiberLaser.myGroup == DradaVan.DradaVan.GroupEnum.Mid_Power_中功率)
            {
                // Task.Run runs the save on a thread-pool thread (Delegate.BeginInvoke throws on
                // .NET), and the polling tick goes on at once.
                Action action = Save_Sampled_Data_MFSC_FPGA;
                System.Threading.Tasks.Task.Run(action);
            }
            else if (FiberLaser.myGroup == DradaVan.DradaVan.GroupEnum.High_Power_高功率)
            {
                // High-power groups use the MFMC layout, which has per-module maxima instead of
                // per-pump currents.
                Action action = Save_Sampled_Data_MFMC;
                System.Threading.Tasks.Task.Run(action);
            }
        }

        public void Save_Sampled_Data_MFSC_FPGA()
        {
            // With no laser object the gathered rows are dropped and nothing is written.
            if (FiberLaser == null)
            {
                data_Buf.Clear();

                return;
            }

            // An empty buffer creates neither folders nor a file.
            if (data_Buf.Length > 0)
            {
                // The folders are created level by level: a root folder, two fixed subfolders and
                // then one folder per serial number.
                string pathDir = "C://Teldedor";
                if (!System.IO.Directory.Exists(pathDir))
                {
                    System.IO.Directory.CreateDirectory(pathDir);
                }

                pathDir += "//G3-Series";
                if (!System.IO.Directory.Exists(pathDir))
                {
                    System.IO.Directory.CreateDirectory(pathDir);
                }

                pathDir += "//Sample2";
                if (!System.IO.Directory.Exists(pathDir))
                {
                    System.IO.Directory.CreateDirectory(pathDir);
                }

                // The serial number that names the folder comes from ALL for mid-power and from
                // MainCtrlBoard for high-power groups.
                string SN = null;
                if (FiberLaser.myGroup == DradaVan.DradaVan.GroupEnum.Mid_Power_中功率)
                {
                    SN = FiberLaser.dic_Module[DradaVan.DradaVan.ModuleEnum.ALL].SN;
                }
                else if (FiberLaser.myGroup == DradaVan.DradaVan.GroupEnum.High_Power_高功率)
                {
                    SN = FiberLaser.dic_Module[DradaVan.DradaVan.ModuleEnum.MainCtrlBoard].SN;
                }

                // With no serial number known, nothing is written and the buffer is not cleared,
                // so its rows carry over to the next save.
                if (SN != null)
                {
                    pathDir = pathDir + "//" + SN;
                    if (!System.IO.Directory.Exists(pathDir))
                    {
                        System.IO.Directory.CreateDirectory(pathDir);
                    }

                    // The file name is the save time to the second, so each 72-hour window gets
                    // its own file.
                    string strFile = pathDir + "//" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".csv";
                    using (System.IO.StreamWriter sw = new System.IO.StreamWriter(strFile))
                    {
                        string head = "Date,Time,Mod,SN,Power_AD,Power_W,";
                        // The header width follows the P24 check on selectedMod, while the rows
                        // were sized by the check on the sampled module.
                        if (FiberLaser.IsFPGA_P24(FiberLaser.selectedMod.Value))
                        {
                            for (int i = 1; i <= 24; i++)
                            {
                                head = head + "I" + i + ",";
                            }
                        }
                        else
                        {
                            for (int i = 1; i <= 12; i++)
                            {
                                head = head + "I" + i + ",";
                            }
                        }
                        for (int i = 1; i <= 4; i++)
                        {
                            head = head + "V" + i + ",";
                        }
                        head += "WaterFlow,RedCurr,";
                        for (int i = 1; i <= 8; i++)
                        {
                            head = head + "PD" + i + ",";
                        }
                        // The twelve closing names match the twelve environment fields appended
                        // from BoxT to CPST2.
                        head += string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11},",
                            "E-Mod Temp", "E-Mod Humi", "O-Mod Temp", "O-Mod Humi", "E-Cooling Temp", 
                            "O-Cooling Temp1", "O-Cooling Temp2", "QBH Temp", "Pump Temp", "Combiner Temp", "CPS Temp1", "CPS Temp2");
                        sw.WriteLine(head);
                        // The buffer already ends with CRLF, so WriteLine leaves one empty line at
                        // the end of the file.
                        sw.WriteLine(data_Buf);
                    }
                    // Cleared only after the writer is disposed, so the rows are flushed to the
                    // file first.
                    data_Buf.Clear();
                }
            }
        }

        public void Save_Sampled_Data_MFMC()
        {
            // With no laser object the rows are dropped, as in the FPGA layout.
            if (FiberLaser == null)
            {
                data_Buf.Clear();

                return;
            }

            // No file or folder is created for an empty buffer.
            if (data_Buf.Length > 0)
            {
                string pathDir = "C://Teldedor";
                if (!System.IO.Directory.Exists(pathDir))
                {
                    System.IO.Directory.CreateDirectory(pathDir);
                }

                pathDir += "//G3-Series";
                if (!System.IO.Directory.Exists(pathDir))
                {
                    System.IO.Directory.CreateDirectory(pathDir);
                }

                pathDir += "//Sample2";
                if (!System.IO.Directory.Exists(pathDir))
                {
                    System.IO.Directory.CreateDirectory(pathDir);
                }

                // The serial number is chosen the same way as in the FPGA layout, by group.
                string SN = null;
                if (FiberLaser.myGroup == DradaVan.DradaVan.GroupEnum.Mid_Power_中功率)
                {
                    SN = FiberLaser.dic_Module[DradaVan.DradaVan.ModuleEnum.ALL].SN;
                }
                else if (FiberLaser.myGroup == DradaVan.DradaVan.GroupEnum.High_Power_高功率)
                {
                    SN = FiberLaser.dic_Module[DradaVan.DradaVan.ModuleEnum.MainCtrlBoard].SN;
                }

                // A missing serial number keeps the buffer for the next save.
                if (SN != null)
                {
                    pathDir = pathDir + "//" + SN;
                    if (!System.IO.Directory.Exists(pathDir))
                    {
                        System.IO.Directory.CreateDirectory(pathDir);
                    }

                    // The file is named by the save time to the second, like the FPGA layout.
                    string strFile = pathDir + "//" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".csv";
                    using (System.IO.StreamWriter sw = new System.IO.StreamWriter(strFile))
                    {
                        string head = "Date,Time,Mod,SN,Power_AD,Power_W,";
                        // 12 current maxima, then 12 temperature maxima, one column per module.
                        for (int i = 1; i <= 12; i++)
                        {
                            head = head + "MaxI(mod" + i + "),";
                        }
                        for (int i = 1; i <= 12; i++)
                        {
                            head = head + "MaxT(mod" + i + "),";
                        }
                        // These ten names close the header, one for each field appended after the
                        // maxima.
                        head = head + "BackVolt,WaterFlow,QBH Temp,E-Mod Temp, E-Mod Humi,Combiner Temp,Combiner Humi,Cooling Temp,Combiner T1,Combiner T2";
                        sw.WriteLine(head);
                        // Rows come from Do_Recording_Sampled_Data for MainCtrlBoard, each already
                        // ending with CRLF.
                        sw.WriteLine(data_Buf);
                    }
                    // Cleared once the file is closed, so the next window starts empty.
                    data_Buf.Clear();
                }
            }
        }

        #endregion 窗体数据采集

        #region 通讯管理

        private Win_MB_VerError win_MB_VerError = null;

        /// <summary>
        /// 建立连接
        /// </summary>
        /// <returns></returns>
        private bool CreateTCP()
        {
            // Every call creates a new laser object and tries to connect to TargetIP; the one made
            // by the call before is closed first, so its link and receive thread end.
            if (FiberLaser != null)
            {
                FiberLaser.Close();
            }
            // A new object is created on every call. The MB version callback is bound here, while
            // the other callbacks are bound by InitFiber only after success.
            FiberLaser = new DradaVan.DradaVan();
            FiberLaser.CallBack_Alarm_MB_VersionError += new DradaVan.DradaVan.dReceive_Bool(FiberLaser_CallBack_Alarm_MB_VersionError);
            // A null message means the link was made; any text is a failure, and the text itself
            // is discarded.
            string exMsg = FiberLaser.ConnectToServer(TargetIP);

            if (exMsg == null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        private void FiberLaser_CallBack_Alarm_MB_VersionError(DradaVan.DradaVan.ModuleEnum mod, bool value)
        {
        }

        /// <summary>
        /// 关闭窗体回调函数
        /// </summary>
        public event dNoPram CallBack_Close;
        /// <summary>
        /// 选择窗体回调函数
        /// </summary>
        public event dNoPram CallBack_Selected;

        /// <summary>
        /// Closes the laser link, then raises CallBack_Close with this row so the owner can remove
        /// it.
        /// </summary>
        private void Win_MB_VerError_Closed(object sender, EventArgs e)
        {
            try
            {
                FiberLaser.Close();
            }
            catch
            {
            }

            if (CallBack_Close != null)
            {
                CallBack_Close(this);
            }
        }

        /// <summary>
        /// myMod is the module whose callbacks this row displays: MainCtrlBoard for a multi-module group,
        /// All otherwise. The callbacks below drop reports for other modules.
        /// </summary>
        public void InitFiber()
        {
            if (FiberLaser.myGroup == DradaVan.DradaVan.GroupEnum.High_Power_高功率)
            {
                myMod = DradaVan.DradaVan.ModuleEnum.MainCtrlBoard;
            }
            else
            {
                myMod = DradaVan.DradaVan.ModuleEnum.ALL;
            }

            // Bound once after the first successful connect. Because inited stops later calls to
            // CreateTCP, these stay attached to the same FiberLaser until Unbind.
            FiberLaser.CallBack_LaserOn += new DradaVan.DradaVan.dReceive_Bool(FiberLaser_CallBack_LaserOn);
            FiberLaser.CallBack_Red_Switch += new DradaVan.DradaVan.dReceive_Bool(FiberLaser_CallBack_Red_Switch);
            FiberLaser.CallBack_InnerCtrl += new DradaVan.DradaVan.dReceive_Bool(FiberLaser_CallBack_InnerCtrl);
            FiberLaser.CallBack_Pout += new DradaVan.DradaVan.dReceive_Int32(FiberLaser_CallBack_Pout);
            FiberLaser.CallBack_SIM_MOD_FREQ += new DradaVan.DradaVan.dReceive_Int32(FiberLaser_CallBack_SIM_MOD_FREQ);
            FiberLaser.CallBack_SIM_MOD_PW += new DradaVan.DradaVan.dReceive_Int32(FiberLaser_CallBack_SIM_MOD_PW);
            FiberLaser.CallBack_SN += new DradaVan.DradaVan.dReceive_Str(FiberLaser_CallBack_SN);
        }

        public void Unbind()
        {
            if (FiberLaser != null)
            {
                // Removing with new delegate instances works, because delegates compare equal when
                // their target and method match.
                FiberLaser.CallBack_LaserOn -= new DradaVan.DradaVan.dReceive_Bool(FiberLaser_CallBack_LaserOn);
                FiberLaser.CallBack_Red_Switch -= new DradaVan.DradaVan.dReceive_Bool(FiberLaser_CallBack_Red_Switch);
                FiberLaser.CallBack_InnerCtrl -= new DradaVan.DradaVan.dReceive_Bool(FiberLaser_CallBack_InnerCtrl);
                FiberLaser.CallBack_Pout -= new DradaVan.DradaVan.dReceive_Int32(FiberLaser_CallBack_Pout);
                FiberLaser.CallBack_SIM_MOD_FREQ -= new DradaVan.DradaVan.dReceive_Int32(FiberLaser_CallBack_SIM_MOD_FREQ);
                FiberLaser.CallBack_SIM_MOD_PW -= new DradaVan.DradaVan.dReceive_Int32(FiberLaser_CallBack_SIM_MOD_PW);
                FiberLaser.CallBack_SN -= new DradaVan.DradaVan.dReceive_Str(FiberLaser_CallBack_SN);
            }
        }

        public void Close()
        {
            // Set first, so a tick still running does not restart the timer after the stop below.
            closed = true;
            // When no laser object exists yet, the timer is not stopped here. The next tick stops
            // it at its start and, seeing closed, leaves it stopped.
            if (FiberLaser != null)
            {
                timer.Stop();

                Unbind();

                FiberLaser.Close();
            }
        }

        #region 更新LED灯

        /// <summary>
        /// 刷新COMM灯
        /// </summary>
        public void Refresh_COMM()
        {
            if (FiberLaser == null)
            {
                return;
            }

            // Invoke blocks the timer thread until the LED is set on the UI thread.
            this.Dispatcher.Invoke(() =>
            {
                if (FiberLaser.Connected)
                {
                    myLED_COMM.Green();
                }
                else
                {
                    myLED_COMM.OFF();
                }
            });
        }

        /// <summary>
        /// 刷新Alarm灯
        /// </summary>
        public void Refresh_Alarm()
        {
            if (FiberLaser == null)
            {
                return;
            }

            this.Dispatcher.Invoke(() =>
            {
                DradaVan.DradaVan.ModuleEnum? alarm_Type;
                // Three states: true is red, false is green and null is off; the reported alarm
                // module is not used.
                bool? isAlarming = FiberLaser.IsAlarming(out alarm_Type);
                if (isAlarming == true)
                {
                    myLED_Alarm.Red();
                }
                else if (isAlarming == false)
                {
                    myLED_Alarm.Green();
                }
                else
                {
                    myLED_Alarm.OFF();
                }
            });
        }

        #endregion 更新LED灯

        #endregion 通讯管理

        #region 通过控件 控制PLC

        private void FiberLaser_CallBack_LaserOn(DradaVan.DradaVan.ModuleEnum mod, bool isOn)
        {
            // Reports for any module other than myMod are ignored, so in a multi-module group only
            // the main board drives this row.
            if (mod != myMod)
            {
                return;
            }

            this.Dispatcher.Invoke(() =>
            {
                if (isOn)
                {
                    myLED_Laser.Green();
                }
                else
                {
                    myLED_Laser.OFF();
                }
            });
        }

        /// <summary>
        /// 最近更新时间
        /// </summary>
        private DateTime dt_last_CtrlMode = DateTime.Now;
        /// <summary>
        /// 最近更新标志
        /// </summary>
        private bool? isOn_last_CtrlMode = null;

        private void FiberLaser_CallBack_Red_Switch(DradaVan.DradaVan.ModuleEnum mod, bool isOn)
        {
            if (mod != myMod)
            {
                return;
            }

            this.Dispatcher.Invoke(() =>
            {
                // Assigns only when the state differs, so repeated reports leave the switch
                // untouched.
                if (mySwitch_Red.IsChecked != isOn)
                {
                    mySwitch_Red.IsChecked = isOn;
                }
            });
        }

        private void FiberLaser_CallBack_InnerCtrl(DradaVan.DradaVan.ModuleEnum mod, bool isOn)
        {
            if (mod != myMod)
            {
                return;
            }

            // The first report is taken as it is and shown at once.
            if (!isOn_last_CtrlMode.HasValue)
            {
                isOn_last_CtrlMode = isOn;
            }
            else
            {
                // Debounce: a flip is accepted only 200 ms or more after the last report. For
                // example, on at 0 ms, on at 100 ms, off at 250 ms is ignored (150 ms), and off at
                // 400 ms is accepted (300 ms).
                if (isOn_last_CtrlMode.Value != isOn)
                {
                    TimeSpan ts = DateTime.Now - dt_last_CtrlMode;
                    if (ts.TotalMilliseconds < 200)
                    {
                        return;
                    }

                    isOn_last_CtrlMode = isOn;
                    dt_last_CtrlMode = DateTime.Now;
                }
                else
                {
                    // A repeated state only refreshes the timestamp, so a steady stream of reports
                    // keeps pushing back a later flip.
                    dt_last_CtrlMode = DateTime.Now;

                    return;
                }
            }

            this.Dispatcher.Invoke(() =>
            {
                // While the user has the combo focused, it is not overwritten.
                if (combo_CtrlMode.IsFocused)
                {
                    return;
                }

                // true selects index 1 and false index 0; these are the same indexes that
                // combo_CtrlMode_SelectionChanged turns into ON and OFF.
                int index = Convert.ToInt32(isOn);
                if (combo_CtrlMode.SelectedIndex != index)
                {
                    combo_CtrlMode.SelectedIndex = index;

                    // A mode change reported by the laser locks all three value boxes, and any
                    // edit in progress is dropped.
                    tb_Power.IsReadOnly = true;
                    tb_Freq.IsReadOnly = true;
                    tb_PW.IsReadOnly = true;
                    tb_Power.Background = brush_ReadOnly;
                    tb_Freq.Background = brush_ReadOnly;
                    tb_PW.Background = brush_ReadOnly;
                }
            });
        }

        private void FiberLaser_CallBack_Pout(DradaVan.DradaVan.ModuleEnum mod, int value)
        {
            if (mod != myMod)
            {
                return;
            }

            this.Dispatcher.Invoke(() =>
            {
                // While a box is being edited, reported values do not overwrite what the user is
                // typing.
                if (tb_Power.IsReadOnly)
                {
                    if (tb_Power.Text != value.ToString())
                    {
                        tb_Power.Text = value.ToString();
                    }
                }
            });
        }

        private void FiberLaser_CallBack_SN(DradaVan.DradaVan.ModuleEnum mod, string value)
        {
            if (mod != myMod)
            {
                return;
            }

            this.Dispatcher.Invoke(() =>
            {
                lb_SN.Content = value;
            });
        }

        /// <summary>
        /// num_PW counts pulse-width reports since the frequency text last changed, capped at 6.
        /// min_PW is the lowest pulse width written, and it is 0 until Change_PW_Range sets it.
        /// </summary>
        private int num_PW = 0;
        private int min_PW = 0;

        private void FiberLaser_CallBack_SIM_MOD_PW(DradaVan.DradaVan.ModuleEnum mod, int value)
        {
            if (mod != myMod)
            {
                return;
            }

            this.Dispatcher.Invoke(() =>
            {
                if (tb_PW.IsReadOnly)
                {
                    if (tb_PW.Text != value.ToString())
                    {
                        tb_PW.Text = value.ToString();
                    }

                    // The cap at 6 keeps the counter past the 3-to-4 window of Change_PW_Range
                    // until the frequency changes again.
                    if (num_PW < 6)
                    {
                        num_PW++;
                    }
                }
            });
        }

        private void FiberLaser_CallBack_SIM_MOD_FREQ(DradaVan.DradaVan.ModuleEnum mod, int value)
        {
            if (mod != myMod)
            {
                return;
            }

            this.Dispatcher.Invoke(() =>
            {
                if (tb_Freq.IsReadOnly)
                {
                    if (tb_Freq.Text != value.ToString())
                    {
                        tb_Freq.Text = value.ToString();

                        // A new frequency restarts the count, so the pulse-width bound is
                        // recomputed after the next few pulse-width reports.
                        num_PW = 0;
                    }

                    // Called on every frequency report while the box is read-only; the num_PW
                    // window decides whether anything happens.
                    Change_PW_Range(value);
                }
            });
        }

        private void Change_PW_Range(int freq)
        {
            // Acts only for FPGA units, and only on the third or fourth pulse-width report after a
            // frequency change.
            if (FiberLaser.IsFPGA())
            {
                if (num_PW >= 3 && num_PW <= 4)
                {
                    // Integer division: 2000 gives 10, 1000 gives 5, and anything below 200 gives
                    // 0.
                    min_PW = freq / 200;
                    if (MainWindow.isEnglish)
                    {
                        tb_PW.ToolTip = min_PW + " - 100，Double-click to Edit";
                    }
                    else
                    {
                        tb_PW.ToolTip = min_PW + " - 100，双击编辑";
                    }
                    // In index-1 mode a shown pulse width below the new minimum is raised to the
                    // minimum on the laser.
                    if (combo_CtrlMode.SelectedIndex == 1)
                    {
                        int pw = Convert.ToInt32(tb_PW.Text);
                        if (pw < min_PW)
                        {
                            FiberLaser.Write_PW(myMod, min_PW);
                        }
                    }
                }
            }
        }

        #endregion 通过控件 控制PLC

        #region 界面交互
            
        /// <summary>
        /// 鼠标进入控件
        /// </summary>
        private void UserControl_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            this.Background = new SolidColorBrush(System.Windows.Media.Colors.LightBlue);
        }

        /// <summary>
        /// 鼠标离开控件
        /// </summary>
        private void UserControl_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // The same grey as brush_ReadOnly, so the row returns to its resting colour.
            this.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 0xE2, 0xE2, 0xE2));
        }

        private void UserControl_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // A double-click on the name label goes to Edit_Name when devID is set; any other
            // double-click raises CallBack_Selected with this row.
            if (devID != null && sender == lb_Name)
            {
                Edit_Name();
                return;
            }
            if (CallBack_Selected != null)
            {
                CallBack_Selected(this);
            }
        }

        /// <summary>
        /// 红光开关
        /// </summary>
        private void mySwitchBtn_Red_Click(object sender, EventArgs e)
        {
            if (FiberLaser != null)
            {
                // Writes the opposite of the current IsChecked. The switch then follows the
                // laser's later Red_Switch report.
                if (mySwitch_Red.IsChecked)
                {
                    FiberLaser.Write_Red_Switch(myMod, DradaVan.DradaVan.SwitchEnum.OFF);
                }
                else
                {
                    FiberLaser.Write_Red_Switch(myMod, DradaVan.DradaVan.SwitchEnum.ON);
                }
            }
        }

        private void combo_CtrlMode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (FiberLaser != null)
            {
                // Index 0 writes OFF and index 1 writes ON; other indexes, such as -1, write
                // nothing.
                if (combo_CtrlMode.SelectedIndex == 0)
                {
                    FiberLaser.Write_Mode_Switch(myMod, DradaVan.DradaVan.SwitchEnum.OFF);
                }
                else if (combo_CtrlMode.SelectedIndex == 1)
                {
                    FiberLaser.Write_Mode_Switch(myMod, DradaVan.DradaVan.SwitchEnum.ON);
                }
            }

            // Moving focus off the combo lets FiberLaser_CallBack_InnerCtrl update it again.
            tb_Focus.Focus();
        }

        private void lb_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Values can be edited only while index 1 is selected.
            if (combo_CtrlMode.SelectedIndex != 1)
            {
                return;
            }

            TextBox tb = sender as TextBox;
            if (tb.IsReadOnly)
            {
                // Unlocks the box, so the callbacks stop overwriting it, and marks it white while
                // it is being edited.
                tb.IsReadOnly = false;
                tb.Background = brush_Edit;
                tb.Focus();
            }
        }

        private void tb_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Enter moves focus away, which raises LostFocus and sends the value.
            if (e.Key == System.Windows.Input.Key.Return)
            {
                tb_Focus.Focus();
            }
        }

        private void tb_Power_LostFocus(object sender, RoutedEventArgs e)
        {
            if (FiberLaser != null)
            {
                try
                {
                    // Text that is not a number throws here. The exception is swallowed, nothing
                    // is sent, and the box is still locked below.
                    int value = Convert.ToInt32(tb_Power.Text);

                    FiberLaser.Write_Pout(myMod, value);
                }
                catch
                {
                }
            }

            // The box is locked again whether or not the write succeeded, so the next Pout report
            // replaces the text.
            if (!tb_Power.IsReadOnly)
            {
                tb_Power.IsReadOnly = true;
                tb_Power.Background = brush_ReadOnly;
            }
        }

        private void tb_Freq_LostFocus(object sender, RoutedEventArgs e)
        {
            if (FiberLaser != null)
            {
                try
                {
                    int value = Convert.ToInt32(tb_Freq.Text);

                    // A frequency write changes the laser's reported frequency, which in turn can
                    // recompute min_PW through Change_PW_Range.
                    FiberLaser.Write_FREQ(myMod, value);
                }
                catch
                {
                }
            }

            if (!tb_Freq.IsReadOnly)
            {
                tb_Freq.IsReadOnly = true;
                tb_Freq.Background = brush_ReadOnly;
            }
        }

        private void tb_PW_LostFocus(object sender, RoutedEventArgs e)
        {
            if (FiberLaser != null)
            {
                try
                {
                    int value = Convert.ToInt32(tb_PW.Text);

                    // Pulse width is clamped up to min_PW; with min_PW 10, a typed 4 is sent as
                    // 10, while the box keeps showing 4 until the next report.
                    if (value < min_PW)
                    {
                        value = min_PW;
                    }

                    FiberLaser.Write_PW(myMod, value);
                }
                catch
                {
                }
            }

            if (!tb_PW.IsReadOnly)
            {
                tb_PW.IsReadOnly = true;
                tb_PW.Background = brush_ReadOnly;
            }
        }

        /// <summary>
        /// 未选中时的背景色
        /// </summary>
        private SolidColorBrush brush_ReadOnly = new SolidColorBrush(System.Windows.Media.Color.FromRgb(0xE2, 0xE2, 0xE2));

        /// <summary>
        /// 选中时的背景色
        /// </summary>
        private SolidColorBrush brush_Edit = new SolidColorBrush(System.Windows.Media.Colors.White);

        #endregion 界面交互
    }
}
