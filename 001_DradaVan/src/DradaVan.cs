/*
 * Declares the shared state of the DradaVan class: static flags and two static tables of
 * model-name strings, the fields for a TCP listener on a fixed local port with its client thread,
 * socket, address and connection flag, and a long list of public events. There are no methods
 * here, so any code that reads these fields or raises these events must sit in another part of
 * this partial class, because C# merges every part into one type. Code outside the class can only
 * subscribe or unsubscribe the events with += and -=, and only code inside the class can invoke
 * them. Static members hold one value for the whole process, while the TCP fields and the events
 * belong to each instance separately.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Collections.Concurrent;
using System.Net.Sockets;

namespace DradaVan
{
    public partial class DradaVan
    {
        /// <summary>
        /// Public instance field with no initializer, so it holds default(DateTime), which is
        /// DateTime.MinValue, until something assigns it. Because it is a field and not a property,
        /// any caller can overwrite it and no notification is raised.
        /// </summary>
        public DateTime DateTimeMCU;
        #region 参数
        /// <summary>
        /// Static and public, so there is one value for the whole process and it starts false.
        /// Setting it through any path changes it for every DradaVan instance at once.
        /// </summary>
        public static bool doubleWave_MFSC = false;                                                 //单卡双波长
        /// <summary>
        /// An event with no handler attached is null, so code inside the class that raises it has
        /// to check for null first (for example with ?.Invoke), or the call throws
        /// NullReferenceException. Attached handlers run synchronously on the raising thread, in
        /// the order they were attached.
        /// </summary>
        public event SaveWave mSaveWave;
        public event WaveNo mWaveNo;
        public event OutXml mOutXml;
        /// <summary>
        /// The failure notice and the event that clears it are separate members, so a subscriber
        /// that shows the notice also has to attach to the clearing event to be able to remove it.
        /// </summary>
        public event ShowWaveSaveFail mShowWaveSaveFail;                                            //显示写入失败
        public event ClearShowWaveSaveFail mClearShowWaveSaveFail;                                  //清空显示写入失败

        /// <summary>
        /// The supported single-card model names, stored as exact display strings. The list is
        /// static, so every DradaVan instance shares one copy, and a change here affects all of
        /// them. Size suffixes are mixed ("1kW" next to "750W"). Any text matched against these
        /// entries has to use the same spelling, because "1kW" and "1000W" are different strings.
        /// </summary>
        private static List<string> list_TypeStr_SC = new List<string>{ "CW27-1kW", "CW27-750W", "CW27-500W", "CW27-300W", "CW27-200W", "CW27-100W",
                                                                        "CWR27-1kW", "CWR27-750W", "CWR27-500W", "CWR27-300W", "CWR27-200W", "CWR27-100W",
                                                                        "CW27-350W", "QCW27-2kW", "QCW27-1.5kW", "QCW27-1kW", "QCW27-750W",
                                                                        "QCW27-500W", "QCW27-300W", "QCW27-200W", "QCW27-100W", "QCWR27-300W", "QCWR27-200W", "QCWR27-100W" };
        /// <summary>
        /// The 22 entries are grouped by prefix (CME10, CME20, CME30), and within each group power
        /// falls from the first entry to the last. Spelling differs between groups: CME10 writes
        /// "1500W" and "1000W", while CME20 and CME30 write "1kW" and "1.5kW".
        /// List&lt;string&gt;.Contains and IndexOf use ordinal, case-sensitive string equality, so
        /// "1000W" never matches "1kW". The field is not readonly, so its contents or the list
        /// itself can be replaced at run time, and that affects every instance.
        /// </summary>
        private static List<string> list_TypeStr_MC = new List<string>{    "CME10-2kW", "CME10-1500W", "CME10-1000W", "CME10-500W", "CME10-300W", "CME10-200W", "CME10-100W",
                                                                          "CME20-1kW", "CME20-750W", "CME20-500W", "CME20-300W", "CME20-200W", "CME20-150W", "CME20-100W",
                                                                          "CME30-1.5kW", "CME30-1kW",  "CME30-700W", "CME30-500W", "CME30-350W","CME30-300W", "CME30-200W", "CME30-100W"
                                                                     };
        /// <summary>
        /// Static and public with a starting value of false, so like doubleWave_MFSC it is one
        /// process-wide value that all instances share.
        /// </summary>
        public static bool isRQ_Test = false;
        #endregion
        /// <summary>
        /// One static double for the whole process, starting at 0, so two instances cannot hold
        /// different values at the same time. Comparing it with == is exact only when both sides
        /// come from the same literal or parse, because decimals such as 1.1 have no exact binary
        /// double form.
        /// </summary>
        public static double dMucVersion = 0;

        #region TCP server ip参数
        /// <summary>
        /// A const is implicitly static and fixed at compile time, so every instance uses the same
        /// port. Binding a second listener to the same port and address normally fails with a
        /// SocketException.
        /// </summary>
        private const int port = 8889;                  // 本机侦听端口 
        /// <summary>
        /// Has no initializer, so it is null until assigned. A TcpListener must be started with
        /// Start before AcceptSocket or AcceptTcpClient can be called, and Stop releases the port.
        /// </summary>
        TcpListener myListener;                         // 侦听对象
        /// <summary>
        /// Starts null. A Thread object can be started only once, so running the loop again after a
        /// thread has finished needs a new Thread instance.
        /// </summary>
        private Thread thread_Client = null;            // 连接监测客户线程 
        /// <summary>
        /// The name is spelled this way in code and has to be used as it stands. The field starts
        /// null, so users of it must check for null, and a Socket keeps an operating-system handle
        /// until Close or Dispose releases it.
        /// </summary>
        private Socket clientScoket = null;             // 客户Scoket对象
        /// <summary>
        /// Holds an address in string form and is null until set. IPAddress.Parse throws
        /// ArgumentNullException when given null.
        /// </summary>
        private string remoteTcpServerIP = null;        // 客户端IP地址

        /// <summary>
        /// Created in the non-signaled state. A ManualResetEvent stays signaled after Set and
        /// releases every waiter until Reset is called, so before it is reused for a second timed
        /// WaitOne it has to be Reset, or that wait returns true at once instead of waiting out the
        /// timeout.
        /// </summary>
        private ManualResetEvent timeoutObject = new ManualResetEvent(false);
        /// <summary>
        /// Starts false, so a newly created object records no connection.
        /// </summary>
        private bool isConn = false;
        #endregion

        #region UI属性绑定
        /// <summary>
        /// This group mixes dReceive_BOOL, dReceive_Str and, further down, dReceive_Bool. Because
        /// C# identifiers are case-sensitive, dReceive_BOOL and dReceive_Bool are different
        /// delegate types, so moving an event from one to the other changes the signature that
        /// every subscriber compiles against.
        /// </summary>
        public event dReceive_BOOL CallBack_Lease_Mode_Enable;

        public event dReceive_Str CallBack_Agent_User_Account_Day;

        public event dReceive_Str CallBack_Agent_User_Password_Day;

        public event dReceive_BOOL CallBack_Agent_User_Enable_Day;

        public event dReceive_BOOL CallBack_Manufacturer_User_Account;

        public event dReceive_BOOL CallBack_Manufacturer_User_Password;

        public event dReceive_BOOL CallBack_Agent_User_Account;

        public event dReceive_BOOL CallBack_Agent_User_Password;

        /// <summary>
        /// Uses dReceive_Bool, not the dReceive_BOOL type of the account and password events above
        /// it.
        /// </summary>
        public event dReceive_Bool CallBack_Enable_BaseInfo;

        /// <summary>
        /// The same delegate type is used by CallBack_PS_Addr, so one handler method with that
        /// signature can be attached to both events.
        /// </summary>
        public event dReceive_Module CallBack_ModuleID;

        /// <summary>
        /// Identifiers and version texts arrive as strings, while the hardware version has its own
        /// double-typed event.
        /// </summary>
        public event dReceive_Str CallBack_PN;
        public event dReceive_Str CallBack_SN;
        public event dReceive_Type CallBack_Type;
        /// <summary>
        /// Typed dReceive_NoParam, so subscribers get only the notice and no version value; the
        /// string versions come through the two events that follow.
        /// </summary>
        public event dReceive_NoParam CallBack_MCU_VersionChange;
        public event dReceive_Str CallBack_MCU_VersionStr;
        public event dReceive_Str CallBack_FPGA_VersionStr;
        public event dReceive_Double CallBack_Hardware_Version;

        /// <summary>
        /// All four events share dReceive_TIME, so a single method with that signature can be
        /// attached to any of them.
        /// </summary>
        public event dReceive_TIME CallBack_Production_Date;
        public event dReceive_TIME CallBack_Machine_Date;
        public event dReceive_TIME CallBack_Machine_Time;
        public event dReceive_TIME CallBack_Expiry_Date;

        public event dReceive_Language CallBack_Language;

        /// <summary>
        /// Totals and current-session values are separate events, and all four carry doubles.
        /// </summary>
        public event dReceive_Double CallBack_Run_Time_Total;
        public event dReceive_Double CallBack_Output_Time_Total;
        public event dReceive_Double CallBack_Run_Time_ThisTime;
        public event dReceive_Double CallBack_Output_Time_ThisTime;

        /// <summary>
        /// The limit and password events use the _Num delegate types, while the two Due events use
        /// plain dReceive_Int32, so handlers for the two kinds have different signatures.
        /// </summary>
        public event dReceive_Int32_Num CallBack_TimeLimit_Manf;
        public event dReceive_Int32_Num CallBack_TimeLimit_Agent;
        public event dReceive_Str_Num CallBack_Password_Manf;
        public event dReceive_Str_Num CallBack_Password_Agent;
        public event dReceive_Str CallBack_Super_Password_Manf;
        public event dReceive_Str CallBack_Super_Password_Agent;
        public event dReceive_Int32 CallBack_Due_Manufacturer;
        public event dReceive_Int32 CallBack_Due_Agent;

        public event dReceive_BOOL CallBack_LimitFlag;

        public event dReceive_Bool CallBack_Reset;

        /// <summary>
        /// Counts and cycles are Int32 events and reference voltages and times are double events.
        /// Iover_VRef and Iover_VRef_PA are separate members, so each needs its own subscription.
        /// </summary>
        public event dReceive_Int32 CallBack_QBHT_Lock_Count;
        public event dReceive_Int32 CallBack_Fwd_Lock_Count;
        public event dReceive_Int32 CallBack_Bwd_Lock_Count;
        public event dReceive_Double CallBack_Forward_VRef;
        public event dReceive_Double CallBack_Red_VRef;
        public event dReceive_Double CallBack_Iover_VRef;
        public event dReceive_Double CallBack_Iover_VRef_PA;
        public event dReceive_Int32 CallBack_QBHT_Lock_Cycle;
        public event dReceive_Int32 CallBack_Bwd_Lock_Cycle;
        public event dReceive_Double CallBack_Preset_Current;
        public event dReceive_Double CallBack_Power_Ramp_Up_Time;
        public event dReceive_Double CallBack_Power_Ramp_Down_Time;
        public event dReceive_Double CallBack_PMOS_Alarm_Time;
        public event dReceive_Double CallBack_PMOS_Lockout_Times;
        public event dReceive_Bool CallBack_PMOS_Alarm_Lock_Flag_Position;
        public event dReceive_Double CallBack_Slope_Alarm_THR;
        public event dReceive_Double CallBack_10Percent_VRef;

        public event dReceive_Int32 CallBack_Pout;
        public event dReceive_Int32 CallBack_Pout_915nm;

        /// <summary>
        /// Mode and control mode each have a dedicated delegate type, separate from the Bool, Int32
        /// and Double types used around them.
        /// </summary>
        public event dReceive_Mode CallBack_Mode;
        public event dReceive_Int32 CallBack_EX_Pwr_Display_Calibration;
        public event dReceive_Int32 CallBack_Pwr_Calibration_Outer;
        public event dReceive_Int32 CallBack_Pwr_Calibration_Inner;
        public event dReceive_Int32 CallBack_Pwr_Calibration_MO;
        public event dReceive_Int32 CallBack_Pwr_Calibration_PA;
        public event dReceive_Bool CallBack_Power_Closed_Loop_Enable;
        /// <summary>
        /// Has its own four-part delegate type, so its handlers have a signature unlike any other
        /// event in the class.
        /// </summary>
        public event dReceive_Int32_BOOL_Int32_Int32 CallBack_Power_Linearity_Calibration;
        public event dReceive_Int32 CallBack_Pout_MO;
        public event dReceive_Int32 CallBack_Pout_MO_1080nm;
        public event dReceive_Int32 CallBack_Pout_MO_915nm;
        public event dReceive_Bool CallBack_InnerCtrl;
        public event dReceive_CtrlMode CallBack_CtrlMode;
        public event dReceive_Bool CallBack_Red_Switch;
        public event dReceive_Bool CallBack_Mode_Lock;
        public event dReceive_Bool CallBack_LaserOn;

        public event dReceive_Bool CallBack_Dewed;
        public event dReceive_Bool CallBack_Inner_Power;
        public event dReceive_Bool CallBack_Inner_PWM;
        public event dReceive_Bool CallBack_Inner_Enable;
        public event dReceive_Bool CallBack_SIM_Ctrl;
        public event dReceive_Bool CallBack_915nm_Switch;
        public event dReceive_Bool CallBack_SIM_EN;
        public event dReceive_Int32 CallBack_SIM_MOD_FREQ;
        public event dReceive_Int32 CallBack_SIM_MOD_PW;
        /// <summary>
        /// dReceive_Int64 is also used by CallBack_ModSwitches and CallBack_Register_State, so one
        /// Int64 handler can serve all three.
        /// </summary>
        public event dReceive_Int64 CallBack_Pump_Select;
        public event dReceive_Int32 CallBack_Test_20us;
        /// <summary>
        /// Shares the 20us name prefix with the Int32 event above it but uses its own delegate
        /// type, so the two need different handlers.
        /// </summary>
        public event dReceive_Optical_Damage_Test CallBack_Test_20us_Optical_Damage_Test;

        public event dReceive_Int32 CallBack_Source_Open_Delay;
        public event dReceive_Int32 CallBack_Source_Close_Delay;
        /// <summary>
        /// dReceive_Double_Mod_IT is shared with CallBack_ILD, CallBack_TLD and CallBack_PD,
        /// whereas CallBack_PowerPD_Gain on the next line is a plain Int32 event.
        /// </summary>
        public event dReceive_Double_Mod_IT CallBack_PD_Gain;
        public event dReceive_Int32 CallBack_PowerPD_Gain;
        public event dReceive_Int32 CallBack_PD1_Open_Delay;
        public event dReceive_Int32 CallBack_PD1_Close_Delay;
        public event dReceive_Int32 CallBack_PD3_Open_Delay;
        public event dReceive_Int32 CallBack_PD3_Close_Delay;
        public event dReceive_Int32 CallBack_Power_Calibration_Coefficient;
        public event dReceive_Int32 CallBack_Power_Calibration_Range;
        public event dReceive_BOOL CallBack_Power_Calibration_Enable;
        public event dReceive_Int32 CallBack_Regular_Maintenance_Interval;
        public event dReceive_BOOL CallBack_Regular_Maintenance_Flag;
        /// <summary>
        /// The only event that uses dReceive_Num_Value.
        /// </summary>
        public event dReceive_Num_Value CallBack_Pump_Idle_Current;
        public event dReceive_Str CallBack_Bus_System;
        public event dReceive_Str CallBack_Bus_Mode;
        public event dReceive_Str CallBack_Bus_State;
        public event dReceive_Double CallBack_Water_Thr;
        public event dReceive_Int64 CallBack_ModSwitches;
        public event dReceive_Double CallBack_Forward_VRef2;
        public event dReceive_Double CallBack_Forward_VRef3;
        public event dReceive_Double CallBack_Forward_VRef4;
        public event dReceive_Double CallBack_Forward_VRef5;
        public event dReceive_Double CallBack_Bwd_no_load_Volt;
        public event dReceive_Double CallBack_Back_VRef;
        public event dReceive_Double CallBack_Power_AD;
        public event dReceive_BOOL CallBack_QBH_Install_Alarm_Enable;
        public event dReceive_BOOL CallBack_QBHT_Alarm_Enable;
        public event dReceive_BOOL CallBack_BackLight_Alarm_Enable;
        public event dReceive_Int32 CallBack_BackLight_Alarm_Delay;
        public event dReceive_Int32 CallBack_BackLight_AlarmTime;
        public event dReceive_Double CallBack_MainBoard_Temp;
        public event dReceive_Double CallBack_MainBoard_Humi;
        public event dReceive_Double CallBack_K_value;
        public event dReceive_Double CallBack_B_value;
        /// <summary>
        /// PowerA, PowerB and PowerC are the only float-typed events, so a handler written for the
        /// double-based delegates cannot be attached to them.
        /// </summary>
        public event dReceive_Float CallBack_PowerA;
        public event dReceive_Float CallBack_PowerB;
        public event dReceive_Float CallBack_PowerC;
        public event dReceive_Double CallBack_MB_Thr_Condensation_Time;
        public event dReceive_Double CallBack_MB_Thr_Humi_Slope;
        public event dReceive_Double CallBack_Thr_LowTemp;
        public event dReceive_Double CallBack_Light_Leak_RefVolt;
        public event dReceive_Double CallBack_Light_Leak_Time;
        public event dReceive_BOOL CallBack_Light_Leak_Alarm_Enable;
        public event dReceive_Double_Mod_IT CallBack_ILD;
        public event dReceive_Double_Mod_IT CallBack_TLD;
        public event dReceive_Double CallBack_ILD_Avg;
        public event dReceive_Double CallBack_TLD_Avg;
        public event dReceive_Double CallBack_ILD_Max;
        public event dReceive_Double CallBack_TLD_Max;
        public event dReceive_Double CallBack_Water_Flow;
        public event dReceive_Double CallBack_OMT;
        public event dReceive_Double CallBack_OMH;
        public event dReceive_Double CallBack_Fwd_PD;
        public event dReceive_Double CallBack_Bwd_PD;
        public event dReceive_Double CallBack_Power_PD;
        public event dReceive_Double CallBack_Red_Current;
        /// <summary>
        /// dReceive_WBT carries several temperature readings (EWBT, OWBT, QBH, combiner, coupler,
        /// CPS, WBT and pump), while other temperatures such as OMT and BoxT use plain
        /// dReceive_Double.
        /// </summary>
        public event dReceive_WBT CallBack_EWBT;
        public event dReceive_WBT CallBack_OWBT;
        public event dReceive_WBT CallBack_QBH_Temp;
        public event dReceive_WBT CallBack_CombinerTemp1;
        public event dReceive_WBT CallBack_CombinerTemp2;
        public event dReceive_Double CallBack_Drive1_43V;
        public event dReceive_Double CallBack_Drive2_43V;
        public event dReceive_Double CallBack_Drive3_43V;
        public event dReceive_Double CallBack_Drive4_43V;
        public event dReceive_Double CallBack_Power_W;
        public event dReceive_WBT CallBack_CouplerT;
        public event dReceive_Double CallBack_BoxT;
        public event dReceive_Double CallBack_BoxH;
        public event dReceive_WBT CallBack_CPST1;
        public event dReceive_WBT CallBack_CPST2;
        public event dReceive_WBT CallBack_WBT_First;
        public event dReceive_WBT CallBack_WBT_Second;
        public event dReceive_WBT CallBack_PumpT_Second;
        public event dReceive_WBT CallBack_PumpT2_35W;
        public event dReceive_Double_Mod_IT CallBack_PD;
        public event dReceive_Double CallBack_Power_W2;

        /// <summary>
        /// All threshold events carry doubles. The two alarm-enable events in this block use
        /// dReceive_Bool.
        /// </summary>
        public event dReceive_Double CallBack_QBHT_Thr;
        public event dReceive_Double CallBack_WBT_Thr;
        public event dReceive_Double CallBack_OWBT_Thr;
        public event dReceive_Double CallBack_EWBT_Thr;
        public event dReceive_Double CallBack_OMT_Thr;
        public event dReceive_Double CallBack_OMH_Thr;
        public event dReceive_Double CallBack_PumpT_Thr;
        public event dReceive_Double CallBack_PumpI_Thr;
        public event dReceive_Double CallBack_CouplerT_Thr;
        public event dReceive_Double CallBack_CpsT_Thr;
        public event dReceive_Double CallBack_BoxT_Thr;
        public event dReceive_Double CallBack_BoxH_Thr;
        public event dReceive_Bool CallBack_BoxT_Alarm_Enable;
        public event dReceive_Bool CallBack_BoxH_Alarm_Enable;
        public event dReceive_Double CallBack_WaterTemp_Thr;
        public event dReceive_Double CallBack_WaterTemp_Thr2;

        /// <summary>
        /// FPGA values are double events, except CallBack_MO_DAC_Enable, which uses dReceive_BOOL.
        /// </summary>
        public event dReceive_Double CallBack_FPGA_Risk_Value_Burning_Fiber;
        public event dReceive_Double CallBack_FPGA_Risk_Value_PD_SD1_Open;
        public event dReceive_Double CallBack_FPGA_Risk_Value_PD_SD1_Close;
        public event dReceive_Double CallBack_FPGA_Risk_Value_PD1_Open;
        public event dReceive_Double CallBack_FPGA_Risk_Value_PD1_Close;
        public event dReceive_Double CallBack_FPGA_Risk_Value_PD2_Open;
        public event dReceive_Double CallBack_FPGA_Risk_Value_PD2_Close;
        public event dReceive_Double CallBack_FPGA_Risk_Value_Bwd;
        public event dReceive_Double CallBack_FPGA_Risk_Value_Bwd_Strong;
        public event dReceive_Double CallBack_FPGA_Ratio_Power_Attenuation;
        public event dReceive_Double CallBack_FPGA_Pwd_PD_Volt;
        public event dReceive_Double CallBack_FPGA_Thr_Condensation_Time;
        public event dReceive_Double CallBack_FPGA_Thr_OMH_Slope;
        public event dReceive_Double CallBack_FPGA_Thr_EMH_Slope;
        public event dReceive_BOOL CallBack_MO_DAC_Enable;
        public event dReceive_Double CallBack_FPGA_S_External_Control_Power_Correction;
        public event dReceive_Double CallBack_FPGA_S_Current_Beforehand_1;
        public event dReceive_Double CallBack_FPGA_S_Current_Beforehand_2;
        public event dReceive_Double CallBack_FPGA_S_Current_Beforehand_TIM;

        /// <summary>
        /// CallBack_Read_Data_Block is the only event that uses dReceive_Queue. The other three SD
        /// events carry Bool or Int32.
        /// </summary>
        public event dReceive_Bool CallBack_Request_Read_SD_Card;
        public event dReceive_Int32 CallBack_Read_SD_File;
        public event dReceive_Queue CallBack_Read_Data_Block;
        public event dReceive_Bool CallBack_Send_EOT;

        /// <summary>
        /// The program number and parameter events share dReceive_Array, so one handler with that
        /// signature can take either.
        /// </summary>
        public event dReceive_BOOL CallBack_WaveProgram_Statue;
        public event dReceive_Array CallBack_WaveProgram_No;
        public event dReceive_Array CallBack_WaveProgram_Param;

        //环境
        public event dReceive_Double CallBack_DewTemp;
        /// <summary>
        /// Current readings are doubles, while the target temperature and humidity are Int32
        /// events.
        /// </summary>
        public event dReceive_Double CallBack_Air_Current_Temp;
        public event dReceive_Double CallBack_Air_Current_Humi;
        public event dReceive_Int32 CallBack_Air_Target_Temp;
        public event dReceive_Int32 CallBack_Air_Target_Humi;

        /// <summary>
        /// The flow-normal flags use dReceive_BOOL, and the other chiller events carry doubles.
        /// </summary>
        public event dReceive_Double CallBack_Chiller_Thr_Flow;
        public event dReceive_Double CallBack_Chiller_Thr_Temp;
        public event dReceive_Double CallBack_Chiller_High_Temp;
        public event dReceive_Double CallBack_Chiller_Low_Temp;
        public event dReceive_Double CallBack_Chiller_Target_High_Temp;
        public event dReceive_Double CallBack_Chiller_Target_Low_Temp;
        public event dReceive_Double CallBack_Chiller_Flow_Low;
        public event dReceive_Double CallBack_Chiller_Flow_High;
        public event dReceive_BOOL CallBack_Chiller_Flow_Low_Normal;
        public event dReceive_BOOL CallBack_Chiller_Flow_High_Normal;

        /// <summary>
        /// All dehumidifier readings and thresholds carry doubles. The dehumidifier run state is
        /// the separate dReceive_BOOL event further down.
        /// </summary>
        public event dReceive_Double CallBack_Dehumidifier_Current_Temp;
        public event dReceive_Double CallBack_Dehumidifier_Current_Humi;
        public event dReceive_Double CallBack_Dehumidifier_Current_DewTemp;
        public event dReceive_Double CallBack_Dehumidifier_Thr_DewTemp;
        //电源
        public event dReceive_Str CallBack_PS_SN;
        /// <summary>
        /// The power-supply address reuses dReceive_Module from CallBack_ModuleID.
        /// </summary>
        public event dReceive_Module CallBack_PS_Addr;
        public event dReceive_Str CallBack_PS_Type;
        public event dReceive_Str CallBack_PS_Version;
        public event dReceive_Double CallBack_PS_Nominal_Output_Voltage;
        public event dReceive_Double CallBack_PS_Nominal_Output_Current;
        public event dReceive_TIME CallBack_PS_Production_Date;

        /// <summary>
        /// The only event that uses dReceive_Double2.
        /// </summary>
        public event dReceive_Double2 CallBack_PS_Output_Voltage_Range;
        public event dReceive_Double CallBack_PS_Thr_Temp;
        public event dReceive_Double CallBack_PS_Thr_Output_OverVoltage;
        public event dReceive_Double CallBack_PS_Preset_Output_Voltage;
        public event dReceive_Bool CallBack_PS_Output_Switch;
        public event dReceive_Double CallBack_PS_Input_Voltage;
        public event dReceive_Double CallBack_PS_Output_Voltage;
        public event dReceive_Double CallBack_PS_Output_Current;
        public event dReceive_Double CallBack_PS_Floor_Temp;

        /// <summary>
        /// Power-supply status and alarm flags all use dReceive_Bool.
        /// </summary>
        public event dReceive_Bool CallBack_PS_Statue_Input_AC;
        public event dReceive_Bool CallBack_PS_Statue_Output_DC;
        public event dReceive_Bool CallBack_PS_Alarm_Input_UnderVoltage;
        public event dReceive_Bool CallBack_PS_Alarm_Input_OverVoltage;
        public event dReceive_Bool CallBack_PS_Alarm_OverTemp;
        public event dReceive_Bool CallBack_PS_Alarm_Output_ShortCircuit;
        public event dReceive_Bool CallBack_PS_Alarm_Output_OverVoltage;
        public event dReceive_Bool CallBack_PS_Alarm_Output_OverCurrent;
        public event dReceive_Bool CallBack_PS_Alarm_Constant_Power;

        /// <summary>
        /// Lock, warning and safe-lock flags all use dReceive_Bool.
        /// </summary>
        public event dReceive_Bool CallBack_Lock_RTC;
        public event dReceive_Bool CallBack_Warning_RTC;
        public event dReceive_Bool CallBack_MST_SafeLock1;
        public event dReceive_Bool CallBack_MST_SafeLock2;
        public event dReceive_Bool CallBack_Alarm_SafeLock;

        /// <summary>
        /// Communication and equipment flags use dReceive_Bool, except
        /// CallBack_Dehumidifier_RunState, which uses dReceive_BOOL.
        /// </summary>
        public event dReceive_Bool CallBack_COMM_SD_Card;
        public event dReceive_Bool CallBack_COMM_Chiller;
        public event dReceive_Bool CallBack_Alarm_Chiller;
        public event dReceive_Bool CallBack_Alarm_Chiller_High_Temp;
        public event dReceive_Bool CallBack_COMM_AirConditioner;
        public event dReceive_Bool CallBack_Alarm_Air_Alarm;
        public event dReceive_Bool CallBack_COMM_FieldBus;
        public event dReceive_Bool CallBack_COMM_Dehumidifier;
        public event dReceive_Bool CallBack_Alarm_Dehumidifier;
        public event dReceive_BOOL CallBack_Dehumidifier_RunState;

        /// <summary>
        /// Factory lock and lock-alarm flags all use dReceive_Bool.
        /// </summary>
        public event dReceive_Bool CallBack_First_Leave_Factory_Lock;
        public event dReceive_Bool CallBack_First_Leave_Factory_Unlock;
        public event dReceive_Bool CallBack_Alarm_Fwd_Lock;
        public event dReceive_Bool CallBack_Alarm_Bwd_Lock;
        public event dReceive_Bool CallBack_Alarm_QBHT_Lock;

        /// <summary>
        /// Ready, run and external-line flags all use dReceive_Bool.
        /// </summary>
        public event dReceive_Bool CallBack_Ready;
        public event dReceive_Bool CallBack_PowerRun;
        public event dReceive_Bool CallBack_OuterLine_EN;
        public event dReceive_Bool CallBack_OuterLine_PWM;
        public event dReceive_Bool CallBack_OuterLine_10Vol;
        public event dReceive_Bool CallBack_OuterLine_Ctrl;

        /// <summary>
        /// Alarm flags in this run all share dReceive_Bool, so one handler with that signature can
        /// be attached to any of them.
        /// </summary>
        public event dReceive_Bool CallBack_Alarm_OverVoltage;
        public event dReceive_Bool CallBack_Alarm_UnderVoltage;
        public event dReceive_Bool CallBack_Alarm_WaterFlow;
        public event dReceive_Bool CallBack_Alarm_E_Stop;
        public event dReceive_Bool CallBack_Alarm_QBH_Miss;
        public event dReceive_Bool CallBack_Alarm_QBH_Temp_Over;
        public event dReceive_Bool CallBack_Alarm_EWBT_Over;
        public event dReceive_Bool CallBack_Alarm_OWBT_Over;
        public event dReceive_Bool CallBack_Alarm_OMT_Over;
        public event dReceive_Bool CallBack_Alarm_OMH_Over;

        public event dReceive_Bool CallBack_Alarm_ReturnLight;
        public event dReceive_Bool CallBack_Alarm_UltraStrongReturnLight;
        public event dReceive_Bool CallBack_Alarm_RedCurr;
        public event dReceive_Bool CallBack_Alarm_PMOS;
        public event dReceive_Bool CallBack_Alarm_PowerSupply;
        public event dReceive_Bool CallBack_Alarm_CombinerReturnLightWarning;
        public event dReceive_Bool CallBack_Alarm_QBHT65warn;
        public event dReceive_Bool CallBack_Alarm_CombinerUltraStrongReturnLightAlarm;
        public event dReceive_Bool CallBack_Alarm_ForwardLight;
        public event dReceive_Bool CallBack_Alarm_I;
        public event dReceive_Bool CallBack_Alarm_T;
        public event dReceive_Bool CallBack_Alarm_MB_VersionError;
        public event dReceive_Bool CallBack_Alarm_MB_Temp;
        public event dReceive_Bool CallBack_Alarm_MB_Humi;

        /// <summary>
        /// Register_State is the Int64 member of this block, and the rest are Bool flags apart from
        /// the two alarm events typed dReceive_Bool_Pump and dReceive_Bool_Num below.
        /// </summary>
        public event dReceive_Bool CallBack_Header;
        public event dReceive_Int64 CallBack_Register_State;
        public event dReceive_Bool CallBack_Alarm_CouplerT;
        public event dReceive_Bool CallBack_Alarm_Outage;
        public event dReceive_Bool CallBack_Alarm_FPGA_LoadFailed;
        public event dReceive_Bool CallBack_Alarm_FPGA_HandShakeFailed;
        public event dReceive_Bool CallBack_Alarm_Power_AC;
        public event dReceive_Bool CallBack_Alarm_Power_DC;
        public event dReceive_Bool CallBack_Alarm_Power_AC1;
        public event dReceive_Bool CallBack_Alarm_Power_AC2;
        public event dReceive_Bool CallBack_Alarm_Power_AC3;
        public event dReceive_Bool CallBack_Alarm_Power_AC4;
        public event dReceive_Bool CallBack_Alarm_Power_DC1;
        public event dReceive_Bool CallBack_Alarm_Power_DC2;
        public event dReceive_Bool CallBack_Alarm_Power_DC3;
        public event dReceive_Bool CallBack_Alarm_Power_DC4;
        /// <summary>
        /// The single-pump current alarm and CallBack_Alarm_PD, on the next line, are the only
        /// alarm events whose delegates are not plain dReceive_Bool.
        /// </summary>
        public event dReceive_Bool_Pump CallBack_Alarm_I_Single;
        public event dReceive_Bool_Num CallBack_Alarm_PD;
        public event dReceive_Bool CallBack_Alarm_CPST1;
        public event dReceive_Bool CallBack_Alarm_CPST2;
        public event dReceive_Bool CallBack_Alarm_WBT_First;
        public event dReceive_Bool CallBack_Alarm_WBT_Second;
        public event dReceive_Bool CallBack_Alarm_PumpT_Second;
        public event dReceive_Bool CallBack_Alarm_BoxT;
        public event dReceive_Bool CallBack_Alarm_BoxH;

        /// <summary>
        /// The only member with the Alarm2 prefix. It uses the same dReceive_Bool type as the other
        /// alarms.
        /// </summary>
        public event dReceive_Bool CallBack_Alarm2_Burning_Fiber;
        #endregion
    }
}
