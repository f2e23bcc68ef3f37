/*
 * Declares the alarm and bus vocabulary of the DradaVan partial class. MainBoard_AlarmTimes holds
 * a count and a tri-state flag for each alarm, and AlarmSummary's IsAlarm folds lock, expiry and
 * two severity levels into one nullable verdict. The rest are enums and delegate signatures for
 * bus, wave-program and alarm codes. IsAlarm is the only logic here, and all state lives in
 * instances that callers create. Several enums give the same number to more than one member, so a
 * raw value cast back to those enums does not single out one name.
 */
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Management;

namespace DradaVan
{
    public partial class DradaVan
    {
        /// <summary>
        /// Many alarms have both an int counter ending in _Times and a bool? flag with the same
        /// stem, all public and mutable. Whoever holds an instance reads and writes the same fields
        /// directly.
        /// </summary>
        public class MainBoard_AlarmTimes
        {

            /// <summary>
            /// Counters start at 0. In the default unchecked context, incrementing one past
            /// int.MaxValue wraps to int.MinValue rather than throwing.
            /// </summary>
            public int MB_VersionError_Times = 0;   //控制卡版本错误次数
            public int MB_Temp_Times = 0;   //控制卡温度次数
            public int MB_Humi_Times = 0;   //控制卡湿度次数

            /// <summary>
            /// Fixed at twelve slots, so valid indices are 0 to 11; index 12 throws
            /// IndexOutOfRangeException.
            /// </summary>
            public int[] Laser_Error_Mod_Times = new int[12];  //模块报警次数
            public int[] Communication_Mod_Times = new int[12];  //模块通讯报警次数
            public int WaterFlow_Times = 0;    //水流报警次数
            public int E_Stop_Times = 0;   //急停报警次数
            public int QBH_Miss_Times = 0;  //检查到QBH断开报警次数
            public int QBH_Temp_Times = 0;  //Combiner温度报警次数
            public int QBHT65warn_Times = 0;    //Combiner镜片温度超过65度报警次数
            public int Chiller_High_Temp_Times = 0;    //RH3000风冷出水口高温报警次数
            public int RTC_Warning_Times = 0;    //RTC电池无电报警次数
            public int RTC_Lock_Times = 0;    //RTC报全锁报警次数
            public int Air_Alarm_Times = 0;    //除湿机报警信号,（4000以上不用了）开机状态,检测到除湿报警报警次数
            public int Chiller_Alarm_Times = 0;    //机械铵报警次数
            public int SafeLock1_MST_Times = 0;     //MST1互锁信号
            public int SafeLock2_MST_Times = 0;     //MST2互锁信号
            public int SafeLock_Alarm_Times = 0;     //两路安全锁同时为高，激光器报警

            public int Combiner_OMT_Times = 0;  //Combiner温度报警次数
            public int Combiner_OMH_Times = 0;  //OMH温度报警次数
            public int Combiner_WBT_Times = 0;  //WBT温度报警次数
            public int CombinerT1_Times = 0;  //CombinerT1报警次数
            public int CombinerT2_Times = 0;  //CombinerT2报警次数(4000C开机后开启，停机之后关闭。)
            public int CPST_Times = 0;  //CPST温度报警次数
            public int ReturnLight_Times = 0; //返向报警次数
            public int RedCurr_Times = 0; //红光电流报警次数

            public int CombinerReturnLightWarning_Times = 0;   //combiner回光警告报警次数
            public int CombinerUltraStrongReturnLightAlarm_Times = 0;   //combiner超强回光报警

            public int FPGA_HandShakeFailed_Times = 0;  //FPGA握手失败次数


            /// <summary>
            /// Twelve slots, the same count as the ForwardLight1 to ForwardLight12 flags below.
            /// </summary>
            public int[] ForwardLight_Times = new int[12]; //正向报警次数

            public int Humi_Slope_Times = 0; //湿度斜率告警次数
            public int LowTemp_Times = 0; //低温告警次数
            public int Dewed2_Times = 0; //箱内结露1
            public int Combiner_PD_Times = 0; //内对中PD告警次数


            public int Fwd_LockFlag_Times = 0; //正向报全锁次数
            public int Bwd_LockFlag_Times = 0; //反向报全锁次数
            public int QBHT_LockFlag_Times = 0; //QBH温度报全锁次数
            public int Dewed_Times = 0; //箱内结露

            public int Due_Agent_Times = 0; //授权期限到期次数
            public int Due_Manufacturer_Times = 0; //质保期到期次数


            /// <summary>
            /// Every flag starts at null, so a flag never assigned differs from one set to false. A
            /// test written as == true treats null like false, while != false treats null like
            /// true.
            /// </summary>
            public bool? MB_VersionError = null;   //控制卡版本错误
            public bool? MB_Temp = null;         //控制卡温度   
            public bool? MB_Humi = null;         //控制卡湿度   

            public bool? QBHT65warn = null; //Combiner镜片温度超过65度报警
            public bool? Chiller_High_Temp = null; //RH3000风冷出水口高温报警
            public bool? RTC_Warning = null; //RTC电池无电报警
            public bool? RTC_Lock = null; //RTC报全锁报警
            public bool? Air_Alarm = null; //除湿机报警信号,（4000以上不用了）开机状态,检测到除湿报警
            public bool? Dehumidifier_Alarm = null; //除湿机报警
            public bool? Chiller_Alarm = null; //机械铵报警信号,（4000以上不用了）开机状态,机械铵报警标志（出水口30度及以上）
            public bool? MST_SafeLock1 = null; //MST1互锁信号
            public bool? MST_SafeLock2 = null; //MST2互锁信号
            public bool? Alarm_SafeLock = null; //两路安全锁为高报警
            public bool? QBH_Continuous_High_Temp = null; //QBH持续高温报警

            public bool? WaterFlow = null;//水流报警
            public bool? E_Stop = null;  //急停报警
            public bool? QBH_Miss = null;  //检查到QBH断开报警
            public bool? QBH_Temp = null;  //Combiner温度报警
            public bool? Combiner_OMT = null;  //Combiner温度报警
            public bool? Combiner_OMH = null;  //OMH温度报警
            public bool? Combiner_WBT = null;  //WBT温度报警
            public bool? CombinerT1 = null;    //CombinerT1温度报警
            public bool? CombinerT2 = null;    //CombinerT2温度报警
            public bool? CPST = null;  //CPST温度报警

            public bool? ReturnLight = null;  //返向报警
            public bool? CombinerReturnLightWarning = null;  //combiner回光警告
            public bool? CombinerUltraStrongReturnLightAlarm = null;  //combiner超强回光报警

            public bool? FPGA_HandShakeFailed = null;  //FPGA握手失败

            public bool? RedCurr = null;  //返向产生红光报警

            /// <summary>
            /// Only modules 1 to 7 have a named flag here, while the communication and
            /// forward-light groups each have twelve.
            /// </summary>
            public bool? Laser_Error_Mod1 = null;  //模块报警
            public bool? Laser_Error_Mod2 = null;
            public bool? Laser_Error_Mod3 = null;
            public bool? Laser_Error_Mod4 = null;
            public bool? Laser_Error_Mod5 = null;
            public bool? Laser_Error_Mod6 = null;
            public bool? Laser_Error_Mod7 = null;

            public bool? Communication_Mod1 = null;  //模块通讯报警
            public bool? Communication_Mod2 = null;
            public bool? Communication_Mod3 = null;
            public bool? Communication_Mod4 = null;
            public bool? Communication_Mod5 = null;
            public bool? Communication_Mod6 = null;
            public bool? Communication_Mod7 = null;
            public bool? Communication_Mod8 = null;
            public bool? Communication_Mod9 = null;
            public bool? Communication_Mod10 = null;
            public bool? Communication_Mod11 = null;
            public bool? Communication_Mod12 = null;

            public bool? Humi_Slope = null;  //湿度斜率告警

            public bool? LowTemp = null;  //低温告警

            public bool? Dewed2 = null;  //箱内结露1


            public bool? Combiner_PD = null;  //内对中PD告警

            public bool? ForwardLight1 = null;  //正向报警
            public bool? ForwardLight2 = null;
            public bool? ForwardLight3 = null;
            public bool? ForwardLight4 = null;
            public bool? ForwardLight5 = null;
            public bool? ForwardLight6 = null;
            public bool? ForwardLight7 = null;
            public bool? ForwardLight8 = null;
            public bool? ForwardLight9 = null;
            public bool? ForwardLight10 = null;
            public bool? ForwardLight11 = null;
            public bool? ForwardLight12 = null;


            public bool? Fwd_LockFlag = null;  //正向报全锁
            public bool? Bwd_LockFlag = null;  //反向报全锁
            public bool? QBHT_LockFlag = null;  //QBH温度报全锁

            public bool? Dewed = null;  //箱内结露2

            public bool? Due_Agent = null;  //授权期限到期
            public bool? Due_Manufacturer = null;  //质保期到期


            /// <summary>
            /// These four flags have no matching counter above.
            /// </summary>
            public bool? RedSwitch = null;  //红光开光
            public bool? Laser = null;  //激光器开光
            public bool? SD_Card = null; //SD卡
            public bool? bModeLock = null; //功率锁定  

        }


        /// <summary>
        /// Callers set the fields and then call IsAlarm, which only reads them. The four plain
        /// bools act as hard conditions, and alarm and alarm2 are the serious and minor levels.
        /// </summary>
        public class AlarmSummary
        {
            /// <summary>
            /// Works in priority order: hard conditions first, then any true level, then any false
            /// level, and null last.
            /// </summary>
            public bool? IsAlarm()
            {
                // Any one of these four wins outright, even when alarm and alarm2 are both false
                // or both null.
                if (Due || Fwd_Locked || Bwd_Locked || QBHT_Locked)
                {
                    return true;
                }

                // If either level is true the result is true. Otherwise, if either is false the
                // result is false; for example, alarm = null and alarm2 = false gives false.
                if (alarm == true || alarm2 == true)
                {
                    return true;
                }
                else if (alarm == false || alarm2 == false)
                {
                    return false;
                }

                // Reached only when no hard condition is set and both alarm and alarm2 are still
                // null, so a null result stays distinct from a plain false.
                return null;
            }

            public bool? alarm = null;    //严重报警
            public bool Due = false;  //授权期限到期或质保期到期
            public bool Fwd_Locked = false;  //正向
            public bool Bwd_Locked = false;  //反向
            public bool QBHT_Locked = false;  //温度报全锁


            public bool? alarm2 = null;  //轻微报警
            /// <summary>
            /// IsAlarm never reads this field, so setting it alone leaves the verdict unchanged.
            /// </summary>
            public bool early_Warning = false;  //预警

        }

        #region 4000
        public delegate void Bool_Delegate(bool selected);


        /// <summary>
        /// Values run without gaps from 0x31 to 0x3F, one per member.
        /// </summary>
        public enum Bus_System
        {
            BECKHOFF = 0x31,
            ECMaster = 0x32,
            KPA = 0x33,
            Fagor = 0x34,
            Bystronic = 0x35,
            Friendess = 0x36,
            SmartPrima = 0x37,
            WEIHONG = 0x38,
            Hymson = 0x39,
            bodor = 0x3A,
            ABB = 0x3B,
            KUKA = 0x3C,
            FANUC = 0x3D,
            YASKAWA = 0x3E,
            Siemens = 0x3F,
        };

        /// <summary>
        /// 0x15 to 0x17 are unassigned, so casting one of them gives a Bus_State that matches no
        /// member name and that Enum.IsDefined rejects.
        /// </summary>
        public enum Bus_State
        {
            INIT = 0x11,   //INIT=待机模式,无收发；
            PreOP = 0x12,   //BOOT=预备阶段
            BOOT = 0x13,   //BOOT=升级或维护，无ECAT收发
            SafeOP = 0x14,   //SafeOP=安全接收阶段
            OP = 0x18    //OP=正常工作模式
        };

        /// <summary>
        /// Bus_State uses 0x1_ values, Bus_Mode uses 0x2_ and Bus_System uses 0x3_, so no value
        /// appears in more than one of the three enums.
        /// </summary>
        public enum Bus_Mode
        {
            ECAT = 0x21,   //ECAT模式，256路，1路PWM调制PWM频率、PWM占空比、模块起始地址、模块开激光、模块关激光(兼容板卡只有64路)
            ECAT_PWM = 0x22,   //ECAT模式，256路，1路PWM调制PWM频率、PWM占空比、模块起始地址、模块开激光、模块关激光(兼容板卡只有64路)
            ECAT_DAC = 0x23,   //艾科模式，模拟量应答，7路(使用THT 功能块)

            PN = 0x24,   //预约
            PN_PWM = 0x25,   // 预约
            PN_DAC = 0x26,   //预约
            DP = 0x27,  //预约
            DP_PWM = 0x28,   // 预约
            DP_DAC = 0x29,   //预约
        };

        /// <summary>
        /// The module callbacks share a (module, payload) shape. Frequency, duty cycle and power
        /// pass an int, and lighting passes an on/off bool.
        /// </summary>
        public delegate void CallBackFREQ(ModuleEnum module, int value);
        public delegate void CallBackDutyCycle(ModuleEnum module, int value);

        public delegate void CallBackPower(ModuleEnum module, int value);
        public delegate void CallBackLightingONOFF(ModuleEnum module, bool bStatus);

        // 读取上位机光源发光信号
        public delegate void CallBack_Read_Light_Emitting_Signal(ModuleEnum module, byte[] byValue);

        // 读取光纤激光器的最大功率
        public delegate void CallBack_ReadMaxPower(ModuleEnum module, byte[] byValue);

        /// <summary>
        /// Takes no arguments and returns nothing, so it can only signal that something happened.
        /// </summary>
        public delegate void ClearShowWaveSaveFail();

        // 报警2的类型不能和AlarmEnum的值重复
        public enum Alarm2Enum
        {
            /// <summary>
            /// Each member is one distinct bit, from 0x01 up to 0x800000, so several can be ORed
            /// into one word and tested with a bitwise AND. For example, 0x01 | 0x20 = 0x21 holds
            /// Burning_Fiber and PD2_Open.
            /// </summary>
            Burning_Fiber = 0x01, //烧制光纤
            PD_SD1_Open = 0x02,//氙灯或部分模块安全PD检测输入开路故障状态 2500B
            PD_SD1_Close = 0x04,//氙灯安全PD检测输入闭合故障状态 2500B
            PD1_Open = 0x08,//PD1检测输入开路 2500B
            PD1_Close = 0x10,//PD1检测输入闭合 2500B
            PD2_Open = 0x20,//PD2检测输入开路 2500B
            PD2_Close = 0x40,//PD2检测输入闭合 2500B
            Pump_Powered = 0x80,//氙灯在上电初期不支持点灯操作 2500B
            MO_MOS = 0x100,//2500B
            PA_MOS = 0x200,//2500B
            Power_Attenuation = 0x400,//2500B
            PowerSupply = 0x800,//2500B
            Signal = 0x1000,//2500B
            OMH_Slope = 0x2000,
            EMH_Slope = 0x4000,
            OMH_Condensation = 0x8000,
            EMH_Condensation = 0x10000,
            PD4_3000B = 0x20000,
            SafeLock = 0x40000,

            WBT = 0x80000,
            PST_1_slope_alarm = 0x100000,
            PST_2_slope_alarm = 0x200000,
            ALE_alarm = 0x400000,
            Spatial_Light_alarm = 0x800000
        }

        // 报警配置2
        public enum Alarm_Switch_Enum
        {
            /// <summary>
            /// Two groups reuse the same low bits: the bit_MB_ members take 0x0001 to 0x0010, and
            /// bit_QBHT onward starts again at 0x0001. bit_MB_WBT therefore equals bit_QBHT, and a
            /// mask bit has a meaning only against one group.
            /// </summary>
            bit_MB_WBT = 0x0001, //WBT温度报警开关
            bit_MB_Dew = 0x0002,
            bit_MB_LowTemp = 0x0004,
            bit_MB_CombinerT = 0x0008,
            bit_MB_CPST = 0x0010,
            bit_QBHT = 0x0001,
            bit_EWBT = 0x0002,
            bit_PumpT_Second = 0x0004, //机箱外壳温度状态位
            bit_CPST1 = 0x0008, //CPST1报警开关
            bit_CPST2 = 0x0010, //CPST2报警开关
            bit_WBT_First = 0x0020,    //一次侧水温告警(原本设备停机，状态行设备停机应该不包闪烁)
            bit_WBT_Second = 0x0040,   //二次侧水温告警(原本设备停机，状态行设备停机应该不闪烁)
            bit_CombinerT = 0x0080,	//内对中AD设备外壳温度状态位(告警)
            /// <summary>
            /// The highest bit used by this enum, so a switch word needs at least nine bits.
            /// </summary>
            bit_LowTemp = 0x0100,	//设备低温启动状态位。

        }

        public enum CMD_Wave
        {
            /// <summary>
            /// Each DescriptionAttribute text can be read by reflection on the member's FieldInfo.
            /// It is separate from the numeric value and does not change it.
            /// </summary>
            [System.ComponentModel.Description("SPT: 在一定的时间内将波形能量上升至所设定的能量值。")]
            SPT = 0xa1,
            [System.ComponentModel.Description("SPR: 以一定的速度将波形上升至所设定的能量值。")]
            SPR = 0xa2,
            [System.ComponentModel.Description("WAIT: 等待触发条件。")]
            WAIT = 0xa3,
            [System.ComponentModel.Description("EXTPWR: 切换外部功率控制。")]
            EXTPWR = 0xa4,
            [System.ComponentModel.Description("OUT: 输出电平信号。")]
            OUT = 0xa5,
            [System.ComponentModel.Description("GOTO: 跳转指令。")]
            GOTO = 0xa6,
            [System.ComponentModel.Description("LOOP: 跳转到指定行数，并循环指定次数。")]
            LOOP = 0xa7,
            [System.ComponentModel.Description("IN: 等待触发条件SI（外部输入电平）的等待方式，等待电平，可以为LOW（低电平）、HI （高电平）、LH（低高电平）、HL（高低电平）")]
            IN = 0xa8,
            /// <summary>
            /// No member has 0xa9, so STOP does not follow straight on from IN.
            /// </summary>
            [System.ComponentModel.Description("STOP: 终止激光程序。")]
            STOP = 0xaa
        }

        public enum AlarmEnum
        {
            /// <summary>
            /// Members from separate blocks share values: OverVoltage, Pump_I1 and Power_AC1 are
            /// all 0x00000001. ToString on a raw 1 returns just one of those names, and equality
            /// cannot tell them apart.
            /// </summary>
            OverVoltage = 0x00000001,	//过压
            UnderVoltage = 0x00000002,	//欠压
            WaterFlow = 0x00000004,	//水流报警 2500B
            E_Stop = 0x00000008,	//急停报警 2500B
            QBH_Miss = 0x00000010,	//检查到QBH断开 2500B
            QBH_Temp = 0x00000020,	//QBH温度过高 2500B
            EWBT = 0x00000040,	//水冷机高温 2500B
            OWBT = 0x00000080,	//水温度过低 2500B
            Pump_I = 0x00000100,	//氙灯电流过大 2500B

            /// <summary>
            /// This block covers bits 0 to 23, one bit per number: Pump_In = 1 &lt;&lt; (n − 1).
            /// For example, Pump_I10 = 1 &lt;&lt; 9 = 0x200.
            /// </summary>
            Pump_I1 = 0x00000001,	//2500C   模块异常
            Pump_I2 = 0x00000002,	//2500C
            Pump_I3 = 0x00000004,	//2500C
            Pump_I4 = 0x00000008,	//2500C
            Pump_I5 = 0x00000010,	//2500C
            Pump_I6 = 0x00000020,	//2500C
            Pump_I7 = 0x00000040,	//2500C
            Pump_I8 = 0x00000080,	//2500C
            Pump_I9 = 0x00000100,	//2500C
            Pump_I10 = 0x00000200,	//2500C
            Pump_I11 = 0x00000400,	//2500C
            Pump_I12 = 0x00000800,	//2500C
            Pump_I13 = 0x00001000,	//2500C
            Pump_I14 = 0x00002000,	//2500C
            Pump_I15 = 0x00004000,	//2500C
            Pump_I16 = 0x00008000,	//2500C
            Pump_I17 = 0x00010000,	//2500C
            Pump_I18 = 0x00020000,	//2500C
            Pump_I19 = 0x00040000,	//2500C
            Pump_I20 = 0x00080000,	//2500C
            Pump_I21 = 0x00100000,	//2500C
            Pump_I22 = 0x00200000,	//2500C
            Pump_I23 = 0x00400000,	//2500C
            Pump_I24 = 0x00800000,	//2500C

            Pump_T = 0x00000200,	//氙灯温度过高 2500B
            ForwardLight = 0x00000400,	//正向激光强度异常 2500B
            ReturnLight = 0x00000800,	//返向激光强度异常 2500B
            OMT = 0x00001000,	//光隔温度过高 2500B
            OMH = 0x00002000,	//光隔湿度过高 2500B
            RedCurr = 0x00004000,	//红光电流异常 2500B
            PMOS = 0x00008000,    //PMOS过流 2500B

            /// <summary>
            /// 0x80000000 is a uint literal above int.MaxValue, so the cast to the int-based enum
            /// needs unchecked to compile. The result is int.MinValue, −2147483648, which is bit
            /// 31.
            /// </summary>
            LowTemp = unchecked((int)0x80000000),	//氙灯低温 2500B
            PowerSupply = 0x00400000,	//电源温度过低 2500B
            UltraStrongReturnLight = 0x01000000,	//返向伤光警告 2500B


            /// <summary>
            /// This block reuses bits from the first block: Outage_3000B equals OWBT (0x80),
            /// PumpT_Second_3000B equals Pump_T (0x200), and PD1_3000B equals ForwardLight (0x400).
            /// </summary>
            Outage_3000B = 0x00000080,	//防盗状态位
            PumpT_Second_3000B = 0x00000200,	    //机箱外壳温度状态位
            CPST1_3000B = 0x00008000,	//CPST1报警开关
            CPST2_3000B = 0x00010000,	//CPST2报警开关
            WBT_First_3000B = 0x00020000,	//一次侧水温告警(原本设备停机，状态行设备停机应该不包闪烁)
            WBT_Second_3000B = 0x00040000,	//二次侧水温告警(原本设备停机，状态行设备停机应该不闪烁)
            BoxT_3000B = 0x00080000,	    //机箱温度告警
            BoxH_3000B = 0x00100000,	    //机箱湿度告警
            Power_AC_3000B = 0x00200000,	//电源AC输入异常
            Power_DC_3000B = 0x00400000,	//电源DC输出异常
            PD1_3000B = 0x00000400,	    //泵浦PD1告警
            PD2_3000B = 0x00000800,     //泵浦PD2告警
            PD3_3000B = 0x00800000,     //内对中PD1告警
            PD8_3000B = 0x01000000,     //内对中PD2告警
            PD5_3000B = 0x02000000, 	//反向光PD1告警
            PD6_3000B = 0x04000000,     //反向光PD2告警
            CouplerT_3000B = 0x08000000,     //内对中组件温度告警
            FPGA_LoadFailed_3000B = 0x10000000, //FPGA载入失败
            FPGA_HandShakeFailed_3000B = 0x20000000, //FPGA握手失败
            /// <summary>
            /// 0x40000000 is the highest positive bit. Together with LowTemp, bits 0 to 31 of the
            /// int are all named by some member.
            /// </summary>
            RTC_PowerDown_3000B = 0x40000000, //RTC掉电
            /**********************************************************************/
            Power_AC1 = 0x00000001,	/*AC1*/
            /// <summary>
            /// The power block takes the low eight bits, 0x01 to 0x80, which overlap OverVoltage
            /// through OWBT and Pump_I1 through Pump_I8.
            /// </summary>
            Power_AC2 = 0x00000002,	/*AC2*/
            Power_AC3 = 0x00000004,	/*AC3*/
            Power_AC4 = 0x00000008, /*AC4*/
            Power_DC1 = 0x00000010, /*DC1*/
            Power_DC2 = 0x00000020, /*DC2*/
            Power_DC3 = 0x00000040, /*DC3*/
            Power_DC4 = 0x00000080  /*DC4*/

        }

        #endregion

    }
}
