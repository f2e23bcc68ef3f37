using System;
using System.Management;
using System.Linq.Expressions;
using System.IO.Ports;
using System.Net.Sockets;

namespace DradaVan
{
    /// <summary>
    /// FPGA2.0光纤激光器通讯。
    /// </summary>
    /// <remarks>
    /// 使用说明:
    ///     一、初始化：此一项必须进行通讯通讯设置
    ///     1.串口通讯，必须调用：串口通讯类DradaVan(String portName,Int32 baudRate)
    ///     2.网口通讯:必须调用：网口通讯DradaVan(String ip,Int32 port)
    ///     二、主要功能：
    ///     1.单个电源控制机的相关参数请见：[电源控制机]
    ///     2.单个模块的相关参数请见：[模块 枚举 ModuleEnum]
    ///     3.控制泵浦的相关参数请见：[泵浦 枚举 PumpEnum]
    /// </remarks>
    public partial class DradaVan
    {
        #region[0.0 父机用到的枚举类型]
        /// <summary>
        /// 保存 -双击文本框 输入的参数类别
        /// </summary>
        public enum ReadWriteEnum
        {
            /// <summary>
            /// 写入
            /// </summary>
            Write,
            /// <summary>
            /// 读取
            /// </summary>
            Read
        }

        /// <summary>
        /// 保存 -双击文本框 输入的参数类型
        /// </summary>
        public enum LimitRowEnum
        {
            /// <summary>
            /// 第1行，工厂级输入时即为第一行
            /// </summary>
            Row_1,
            /// <summary>
            /// 第2行
            /// </summary>
            Row_2,
            /// <summary>
            /// 第3行
            /// </summary>
            Row_3,
            /// <summary>
            /// 第4行
            /// </summary>
            Row_4,
            /// <summary>
            /// 第5行
            /// </summary>
            Row_5,
            /// <summary>
            /// 第6级，客户级输入时即为第一行
            /// </summary>
            Row_6
        }
        #endregion

        #region[1.0 窗体调用的事件变量]
        /// <summary>
        /// 用于委托状态栏信息显示在主窗体底端
        /// </summary>
        /// <param name="msg"></param>
        public delegate void dMsg(string msg);
        /// <summary>
        /// 用于委托变量更新后，调用其他函数
        /// </summary>
        public delegate void dReceive_Bool(ModuleEnum mod, bool value);
        /// <summary>
        /// 用于委托变量更新后，调用其他函数
        /// </summary>
        public delegate void dReceive_BOOL(ModuleEnum mod, bool? value);
        /// <summary>
        /// 用于委托变量更新后，调用其他函数
        /// </summary>
        public delegate void dReceive_Bool_Num(ModuleEnum mod, int num, bool isAlarm);
        /// <summary>
        ///  用于委托变量更新后，调用其他函数
        /// P4与MB采集报警较为复杂，添加了此委托
        /// </summary>
        public delegate void dReceive_Bool_Pump(ModuleEnum mod, PumpEnum pump, bool isAlarm);
        /// <summary>
        ///  用于委托变量更新后，调用其他函数
        /// </summary>        
        public delegate void dReceive_CtrlMode(ModuleEnum mod, CtrlModeEnum? ctrlMode);
        /// <summary>
        ///  用于委托变量更新后，调用其他函数
        /// </summary>
        public delegate void dReceive_Double(ModuleEnum mod, double value);
        /// <summary>
        ///  用于委托变量更新后，调用其他函数
        /// </summary>
        public delegate void dReceive_Double2(ModuleEnum mod, double value1, double value2);
        /// <summary>
        /// 用于委托变量更新后，调用其他函数
        /// </summary>
        public delegate void dReceive_Double_Mod_IT(ModuleEnum mod, int pumpNum, double value);
        /// <summary>
        ///  用于委托变量更新后，调用其他函数
        /// </summary>
        public delegate void dReceive_Float(ModuleEnum mod, float value);
        /// <summary>
        ///  用于委托变量更新后，调用其他函数(用于主控板模块电流应答。由于原先没有设计到MB，因而需要用一个不同于其他功率的委托)
        /// </summary>
        public delegate void dReceive_Int32(ModuleEnum mod, int value);
        /// <summary>
        ///  用于委托变量更新后，调用其他函数
        /// </summary>
        public delegate void dReceive_Array(ModuleEnum mod, byte[] data);
        /// <summary>
        /// 用于导出XML
        /// </summary>
        public delegate void OutXml();
        #endregion

        #region[2.0 与窗体调用，激光器通讯时用到的变量]

        /// <summary>
        /// 保存 -双击文本框 输入的参数类型
        /// </summary>
        public enum TypeEnum
        {
            /// <summary>
            /// Model codes are sparse and not in numeric order, so a byte read from a device can
            /// match no member; check it with Enum.IsDefined before relying on the name. Every
            /// value here is distinct, so each code maps back to exactly one model name.
            /// </summary>
            MFSC_800W = 0,
            MFSC_1000L = 1,
            MFSC_1000W = 2,
            MFSC_1300W = 3,
            MFSC_1500W = 4,
            MFSC_2000W = 5,
            MFSC_2500W = 6,
            MFSC_1200W = 11,
            MFSC_1000X = 14,
            MFSC_1500X = 15,
            /// <summary>
            /// In this block the hex literal is the value used; the trailing decimal is only its
            /// readable form. If one is edited, the other must be kept in step by hand.
            /// </summary>
            MFSC_1000X_G4_0 = 0x50, //80,
            MFSC_1500X_G4_0 = 0x51, //81,
            MFSC_1000X_G4_1 = 0x54, //84,
            MFSC_1500X_G4_1 = 0x55, //85,
            MFSC_1000X_G4_2 = 0x57, //87
            MFSC_1000X_G5_0 = 0x52, //82,
            MFSC_1500X_G5_0 = 0x53, //83,
            MFSC_1000X_G5_2 = 0x58, //88,
            MFSC_2000X_G5_0 = 0x56, //86,
            MFSC_2000X_CL_G5_0 = 0x59, //89
            MFSC_1000X_CL_G5_0 = 0x5a, //90
            MFSC_1500X_CL_G5_0 = 0x5b, //91,
            MFSC_1000X_G4_8 = 0x5c, //92,
            MFSC_1000X_G5_8 = 0x5d, //93,
            MFSC_1500X_G4_8 = 0x5e, //94,
            MFSC_1500X_G5_8 = 0x5f, //95,
            MFSC_2000X_G5_8 = 0xd0, //208
            MFSC_15C2 = 0xd5, //213
            MFSC_20C2 = 0xd6, //214
            MFSC_1500C_G6_0 = 0xd1, //209
            MFSC_2000C_G6_0 = 0xd2, //210
            MFSC_3000C_G6_0 = 0xd3, //211
            MFSC_6000C_G6_0 = 0xd4, //212

            MFSC_1500C_G6_1 = 0xd7, //215
            MFSC_2000C_G6_1 = 0xd8, //216
            MFSC_3000C_G6_1 = 0xd9, //217
            MFSC_6000C_G6_1 = 0xda, //218
            MFSC_1200C_G6_1 = 0xdc, //220
            MFSC_1700C_G6_1 = 0xdd, //221
            MFSC_1000C_G6_1 = 0xde, //222

            /// <summary>
            /// These two are written in decimal, unlike their neighbours. 182 and 183 sit between
            /// the 0xb? codes and share no value with any other member.
            /// </summary>
            MFSC_1200C_G6_2 = 182,
            MFSC_1700C_G6_2 = 183,
            /// <summary>
            /// Low single-digit codes continue the 0–15 range begun at the top of the enum. They
            /// are listed here rather than in order, so scan the whole enum before reusing a
            /// number.
            /// </summary>
            MFSC_3000W = 7,
            MFSC_4000W = 8,
            MFSC_3000X = 12,
            MFSC_2000X = 13,
            MFSC_2000X_G3_6 = 0x30, //48,
            MFSC_2000W_G3_6 = 0x31, //49,
            MFSC_3000X_G2_1 = 0x3b, //59,
            MFSC_5000W = 9,
            MFSC_6000W = 10,
            MFSC_S1500W = 0x32, //50,
            MFSC_2000H = 0x3f, //63
            MFSC_3000H = 0x34, //52,
            MFSC_4000H = 0x35, //53,
            MFSC_5000H = 0x36, //54,
            MFSC_6000H = 0x37, //55,
            MFSC_2000W_Global = 0x63, //99,
            MFSC_3000W_Global = 0x62, //98,
            MFSC_4000W_Global = 0x61, //97,
            MFSC_5000W_Global = 0x64, //100,
            MFSC_6000W_Global = 0x65, //101,
            MFSC_2000W_Rack = 0xc0, //192
            MFSC_3000W_Rack = 0xc1, //193
            MFSC_4000W_Rack = 0xc2, //194
            MFSC_S2000H = 0x33, //51,
            MFSC_2000X_G4_0 = 0x38, //56,
            MFSC_3000X_G4_0 = 0x39, //57,
            MFSC_4000X_G4_0 = 0x3a, //58,
            MFSC_2000X_G4_1 = 0x3c, //60,
            MFSC_3000X_G4_1 = 0x3d, //61,
            MFSC_4000X_G4_1 = 0x3e, //62,
            MFSC_3000X_G4_2 = 0xa0, //160,
            MFSC_6000M = 0x60, //96,
            MFSC_3000X_CL_G4_2 = 0xa4, //164
            MFSC_3000M_DBW_G1_0 = 0xa5, //165
            MFSC_5000M = 0x90, //144,
            MFSC_7500M = 0x91, //145,
            MFSC_6200M = 0x92, //146,
            MFSC_3000X_G4_8 = 0xa1, //161,
            MFSC_4000X_G4_8 = 0xa2, //162,
            MFSC_6000M_G4_8 = 0xa3, //163,
            MFSC_3000X_W_G4_8 = 0xa7, //167,
            MFSC_6000A_G5_0 = 0xa8, //168,
            MFSC_6000B_G5_0 = 170,
            MFSC_6200M_G5_0 = 169,
            MFSC_7500M_G5_0 = 166,
            MFSC_4000B_G5_0 = 0xba, //186,
            MFSC_5000B_G5_0 = 0xbb, //187,
            MFSC_6000W_Cabinet = 0xab, //171,
            MFSC_6000A_Cabinet = 0xac, //172,
            MFSC_6000B_Cabinet = 0xad, //173,
            MFSC_7500W_Cabinet = 0xae, //174,
            MFSC_7500M_ECAT = 0xaf,    //175
            MD_300W = 0x10, //16,
            MD_500W = 0x11, //17,
            MD_700W = 0x12, //18,
            MD_1000W = 0x13, //19,
            MD_1500W = 20,
            MD_3000W = 0x15, //21,
            MD_2000W = 0x16, //22,
            MD_2500W = 0x17, //23,
            MD_4000W = 0x18, //24,
            MD_5000W = 0x19, //25,
            MFMC_2000W = 0x20, //32,
            MFMC_2500W = 0x21, //33,
            MFMC_3000W = 0x22, //34,
            MFMC_4000W = 0x23, //35,
            MFMC_6000W = 0x24, //36,
            MFMC_8000W = 0x25, //37,
            MFMC_10000W = 0x26, //38,
            MFMC_12000W = 0x27, //39,
            MFMC_13000W = 40,
            MFMC_15000W = 0x29, //41,
            MFMC_20000W = 0x2a, //42,
            MFMC_25000W = 0x2b, //43,
            MFMC_28000W = 0x2c, //44,
            MFMC_30000W = 0x2d, //45,
            MFMC_6000X = 0x2e, //46,
            MFMC_12000X = 0x2f, //47,
            MFMC_22000W = 0x44, //68
            MFMC_40000W = 0x4a, //74,
            MFMC_6000H = 0x4b, //75,
            MFMC_12000H = 0x4c, //76,
            MFMC_15000H = 0x4d, //77,
            MFMC_20000H = 0x4e, //78,
            MFMC_30000H = 0x4f, //79,
            MFMC_6000W_Global = 0x70, //112,
            MFMC_12000W_Global = 0x71, //113,
            MFMC_15000W_Global = 0x72, //114,
            MFMC_20000W_Global = 0x73, //115,
            MFMC_6000M = 70,
            MFMC_10000M = 0x47, //71,
            MFMC_12000M = 0x48, //72,
            MFMC_15000M = 0x49, //73,

            MFMC_8000M = 0x80, //128
            MFMC_20000M = 0x81, //129
            MFMC_30000M = 130,
            MFMC_40000M = 0x83, //131
            MFMC_50000M = 0x84, //132
            MFMC_22000M = 0x85, //133
            MFMC_20000M_G5_0 = 0x88, //136
            MFMC_22000M_G5_0 = 0x89, //137
            MFMC_30000M_G5_0 = 0x8a, //138
            MFMC_40000M_G5_0 = 0x8b, //139
            MFMC_50000M_G5_0 = 0x8c, //140
            MFSC_12000M_G5_0 = 141,
            MFSC_10000M_G5_0 = 0x8f, //143
            MFSC_12000W_Cabinet = 0x74, //116
            MFMC_15000W_Cabinet = 0x75, //117
            MFMC_20000W_Cabinet = 0x76, //118
            MFMC_30000W_Cabinet = 0x77, //119
            MFMC_30000M_ELW5_1 = 120,
            MFMC_20000M_ELW5_1 = 0x7a, //122
            MFMC_40000M_ELW5_1 = 0x7b, //123
            MFSC_10000M_ELW5_1 = 0x79, //121
            MFSC_12000M_ELW5_1 = 0x7c, //124
            MFMC_50000M_ELW5_1 = 0x7d, //125
            MFSC_9200XG_ELW5_1 = 0xdb, //219
            MFMC_6000DW = 0x40, //64
            MFMC_4000DW = 0x45, //69
            MFSC_8000W = 0x41, //65
            MFSC_10000W = 0x42, //66
            MFSC_12000M = 0x43 //67
        }

        /// <summary>
        /// 保存 -双击文本框 输入的参数类型
        /// </summary>
        public enum GroupEnum
        {
            /// <summary>
            /// 序号 0 对应的选项中功外设类型
            /// </summary>
            Mid_Power_中功率,
            /// <summary>
            /// 序号 1 对应的选项中功外设类型
            /// </summary>
            High_Power_高功率
        }
        /// <summary>
        ///  保存 -双击文本框 输入的参数类型
        /// </summary>
        public enum External_Device_Addr
        {
            /// <summary>
            /// 功率激光器
            /// </summary>
            Device1 = 0x01
        }

        /// <summary>
        ///  保存 -双击文本框 输入的参数类型
        /// </summary>
        public enum ModuleEnum
        {
            /// <summary>
            /// 模块1
            /// </summary>
            Module_1 = 101,
            /// <summary>
            /// 模块2
            /// </summary>
            Module_2 = 102,
            /// <summary>
            /// 模块3
            /// </summary>
            Module_3 = 103,
            /// <summary>
            /// 模块4
            /// </summary>
            Module_4 = 104,
            /// <summary>
            /// 模块5
            /// </summary>
            Module_5 = 105,
            /// <summary>
            /// 模块6
            /// </summary>
            Module_6 = 106,
            /// <summary>
            /// 模块7
            /// </summary>
            Module_7 = 107,
            /// <summary>
            /// 模块8
            /// </summary>
            Module_8 = 108,
            /// <summary>
            /// 模块9
            /// </summary>
            Module_9 = 109,
            /// <summary>
            /// 模块10
            /// </summary>
            Module_10 = 110,
            /// <summary>
            /// 模块11
            /// </summary>
            Module_11 = 111,
            /// <summary>
            /// 模块12
            /// </summary>
            Module_12 = 112,
            /// <summary>
            /// 主控板
            /// </summary>
            MainCtrlBoard = 0xFE,
            /// <summary>
            /// 全部
            /// </summary>
            ALL = 0xFF
        }

        /// <summary>
        /// 电源控制开关枚举值
        /// </summary>
        public enum PumpEnum
        {
            /// <summary>
            /// 1号泵浦
            /// </summary>
            pump_1 = 1,
            /// <summary>
            /// 2号泵浦
            /// </summary>
            pump_2 = 2,
            /// <summary>
            /// 3号泵浦
            /// </summary>
            pump_3 = 3,
            /// <summary>
            /// 4号泵浦
            /// </summary>
            pump_4 = 4,
            /// <summary>
            /// 5号泵浦
            /// </summary>
            pump_5 = 5,
            /// <summary>
            /// 6号泵浦
            /// </summary>
            pump_6 = 6,
            /// <summary>
            /// 7号泵浦
            /// </summary>
            pump_7 = 7,
            /// <summary>
            /// 8号泵浦
            /// </summary>
            pump_8 = 8,
            /// <summary>
            /// 9号泵浦
            /// </summary>
            pump_9 = 9,
            /// <summary>
            /// 10号泵浦
            /// </summary>
            pump_10 = 10,
            /// <summary>
            /// 11号泵浦
            /// </summary>
            pump_11 = 11,
            /// <summary>
            /// 12号泵浦
            /// </summary>
            pump_12 = 12,
            /// <summary>
            /// 13号泵浦
            /// </summary>
            pump_13 = 13,
            /// <summary>
            /// 14号泵浦
            /// </summary>
            pump_14 = 14,
            /// <summary>
            /// 15号泵浦
            /// </summary>
            pump_15 = 15,
            /// <summary>
            /// 16号泵浦
            /// </summary>
            pump_16 = 16,
            /// <summary>
            /// 17号泵浦
            /// </summary>
            pump_17 = 17,
            /// <summary>
            /// 18号泵浦
            /// </summary>
            pump_18 = 18,
            /// <summary>
            /// 19号泵浦
            /// </summary>
            pump_19 = 19,
            /// <summary>
            /// 20号泵浦
            /// </summary>
            pump_20 = 20,
            /// <summary>
            /// 21号泵浦
            /// </summary>
            pump_21 = 21,
            /// <summary>
            /// 22号泵浦
            /// </summary>
            pump_22 = 22,
            /// <summary>
            /// 23号泵浦
            /// </summary>
            pump_23 = 23,
            /// <summary>
            /// 24号泵浦
            /// </summary>
            pump_24 = 24

        }

        /// <summary>
        /// 上位机向下位机发送的相关指令
        /// For CCI3000B
        /// </summary>
        public enum CmmdEnum
        {
            /// <summary>
            /// 参数查询
            /// </summary>
            CMD_All                         = 0x01  ,
            /// <summary>
            /// 对多台同时进行开光以及查询操作
            /// </summary>           
            CMD_Multiple_Instructions       = 0xdf  ,

            /// <summary>
            /// 电源机模块ID
            /// </summary>
            CMD_ModuleID                    = 0x02  ,
            /// <summary>
            /// 电源机Part Number
            /// </summary>
            CMD_PN                          = 0x03  ,
            /// <summary>
            /// 电源机序列号
            /// </summary>
            CMD_SN                          = 0x04  ,
            /// <summary>
            /// 电源机类型
            /// </summary>
            CMD_Type                        = 0x05  ,
            /// <summary>
            /// 主控版软件版本号
            /// </summary>
            CMD_Firmware_Version            = 0x06  ,
            /// <summary>
            /// 主控版硬件版本号
            /// </summary>
            CMD_Hardware_Version            = 0x07  ,
            /// <summary>
            /// 生产日期
            /// </summary>
            CMD_Production_Date             = 0x08  ,
            /// <summary>
            /// 机器日期
            /// </summary>
            CMD_Machine_Date                = 0x09  ,
            /// <summary>
            /// 机器时间显示
            /// </summary>
            CMD_Machine_Time                = 0x0a  ,
            /// <summary>
            /// 上位机语言版本
            /// </summary>
            CMD_Language                    = 0x0c  ,
            /// <summary>
            /// 机器已工作的总时间显示
            /// </summary>
            CMD_Time_Summary_Total          = 0x97  ,
            /// <summary>
            /// 上次连续工作的时间显示
            /// </summary>
            CMD_Time_Summary_ThisTime       = 0x98  ,

            ///----state ralated
            /// <summary>
            /// 上位机输入密码后，回应其工作级别
            /// </summary>
            CMD_LimitFlag                   = 0x2a  ,
            /// <summary>
            /// 离厂试用结束日期
            /// </summary>
            CMD_ExpiryDate                  = 0x0b  ,
            /// <summary>
            /// 厂家离厂试用结束的相关信息
            /// </summary>
            CMD_DueInfo                     = 0x29  ,

            //-----password
            /// <summary>
            /// 厂家 账号
            /// </summary>
            CMD_Manufacturer_User_Account   = 0xd7  ,
            /// <summary>
            ///厂家 密码
            /// </summary>
            CMD_Manufacturer_User_Password  = 0xd8  ,
            /// <summary>
            /// 代理商 账号
            /// </summary>
            CMD_Agent_User_Account          = 0xd9  ,
            /// <summary>
            /// 代理商 密码
            /// </summary>
            CMD_Agent_User_Password         = 0xda  ,
            /// <summary>
            /// 锁定某个工作模式
            /// </summary>
            CMD_LOCK_Mode                   = 0xdb  ,
            /// <summary>
            /// 厂家解锁密码
            /// </summary>
            CMD_Manufacturer_Decode_Password= 0x27  ,
            /// <summary>
            /// 代理商解锁密码
            /// </summary>
            CMD_Agent_Decode_Password       = 0x28  ,

            /// <summary>
            /// 代理商 账号 天数
            /// </summary>
            CMD_Agent_User_Account_Day      = 0xcd  ,
            /// <summary>
            ///代理商 密码 天数
            /// </summary>
            CMD_Agent_User_Password_Day     = 0xce  ,
            /// <summary>
            /// 代理商 账号和密码 使能天数
            /// </summary>
            CMD_Agent_User_Enable_Day       = 0xcf  ,

            /// <summary>
            /// Sits between the agent day-count commands at 0xcd–0xcf and the lock-mode command at
            /// 0xdb. 0xd1 is not used by any other member of this enum.
            /// </summary>
            CMD_Lease_Mode_Enable           = 0xd1  ,

            /// <summary>
            /// 一级密码，ID为1，默认使用永久授权
            /// </summary>
            CMD_Manufacturer_TimeLimit1     = 0x0d  ,
            /// <summary>
            /// 二级密码，ID为2，默认使用永久授权
            /// </summary>
            CMD_Manufacturer_TimeLimit2     = 0x0e  ,
            /// <summary>
            /// 三级密码，ID为3，默认使用永久授权
            /// </summary>
            CMD_Manufacturer_TimeLimit3     = 0x0f  ,
            /// <summary>
            /// 四级密码，ID为4，默认使用永久授权。
            /// </summary>
            CMD_Manufacturer_TimeLimit4     = 0x10  ,
            /// <summary>
            /// 五级密码，ID为5，默认使用永久授权
            /// </summary>
            CMD_Manufacturer_TimeLimit5     = 0x11  ,
            /// <summary>
            /// 六级密码，ID为6，默认使用永久授权
            /// </summary>
            CMD_Manufacturer_TimeLimit6     = 0x12  ,
           
            // 前6用于表示有效天数，后6个密码
            /// <summary>
            /// 密码1
            /// </summary>
            CMD_Manufacturer_Password1      = 0x13  ,
            /// <summary>
            /// 密码2
            /// </summary>
            CMD_Manufacturer_Password2      = 0x14  ,
            /// <summary>
            /// 密码3
            /// </summary>
            CMD_Manufacturer_Password3      = 0x15  ,
            /// <summary>
            /// 密码4
            /// </summary>
            CMD_Manufacturer_Password4      = 0x16  ,
            /// <summary>
            /// 密码5
            /// </summary>
            CMD_Manufacturer_Password5      = 0x17  ,
            /// <summary>
            /// 密码6
            /// </summary>
            CMD_Manufacturer_Password6      = 0x18  ,

            /// <summary>
            /// 代理商授权，同厂家授权
            /// </summary>
            CMD_Agent_TimeLimit1            = 0x19  ,
            /// <summary>
            /// Agent time limits 1–6 are 0x19–0x1e. Each is exactly 12 above its manufacturer
            /// counterpart at 0x0d–0x12, e.g. 0x0d + 12 = 0x19.
            /// </summary>
            CMD_Agent_TimeLimit2            = 0x1a  ,
            CMD_Agent_TimeLimit3            = 0x1b  ,
            CMD_Agent_TimeLimit4            = 0x1c  ,
            CMD_Agent_TimeLimit5            = 0x1d  ,
            CMD_Agent_TimeLimit6            = 0x1e  ,

            /// <summary>
            /// 各个授权的密码
            /// </summary>
            CMD_Agent_Password1             = 0x1f  ,
            /// <summary>
            /// Agent passwords 1–6 are 0x1f–0x24, also 12 above the manufacturer passwords
            /// 0x13–0x18. Keep the two six-entry blocks contiguous so that level n maps to base + n
            /// - 1.
            /// </summary>
            CMD_Agent_Password2             = 0x20  ,
            CMD_Agent_Password3             = 0x21  ,
            CMD_Agent_Password4             = 0x22  ,
            CMD_Agent_Password5             = 0x23  ,
            CMD_Agent_Password6             = 0x24  ,

            /// <summary>
            /// 厂家计算解锁密码所需要的无偏密码
            /// </summary>
            CMD_Manufacturer_Super_Password = 0x25  ,
            /// <summary>
            ///代理商计算解锁密码所需要的无偏密码 
            /// </summary>
            CMD_Agent_Super_Password        = 0x26  ,
           
            /// <summary>
            /// 读取或者设置电源机激光输出标志位
            /// </summary>
            CMD_Fwd_LockFlag                = 0x2b  ,

            /// <summary>
            /// 读取或者设置电源机第一次离开工厂层级
            /// </summary>
            CMD_First_Leave_Factory_Lock    = 0x9a  ,
            /// <summary>
            /// Forms a pair with the lock command just above it, at the next code (0x9a lock, 0x9b
            /// unlock).
            /// </summary>
            CMD_First_Leave_Factory_Unlock  = 0x9b  ,

            //-----------------------------client
            /// <summary>
            /// 设置或者读取客户端基础信息
            /// </summary>
            CMD_Enable_BaseInfo             = 0xbd  ,
            /// <summary>
            /// Separate code from CMD_Enable_BaseInfo (0xbd), used for the main control board
            /// variant.
            /// </summary>
            CMD_Enable_BaseInfo_MB          = 0x9e  ,
            /// <summary>
            /// 此命令执行后，电源机重新STM32。
            /// </summary>
            CMD_Reset                       = 0x2c  ,

            /// <summary>
            /// Distinct from CMD_Reset (0x2c). The two codes are not interchangeable.
            /// </summary>
            CMD_Restart                     = 0x9f  ,     

            // --- VRef
            /// <summary>
            /// 设置或读取正向电参考值
            /// </summary>
            CMD_Forward_VRef                = 0x30  ,
            /// <summary>
            /// 设置或读取红光参考值
            /// </summary>
            CMD_Red_VRef                    = 0x31  ,
            /// <summary>
            /// 设置或读取正向过电流参考值
            /// </summary>
            CMD_Iover_VRef                  = 0x32  ,
            /// <summary>
            /// PA variant of the overcurrent reference. It has its own code, while CMD_Iover_VRef
            /// shares 0x32 with CMD_Field_Bus.
            /// </summary>
            CMD_Iover_VRef_PA               = 0x9d  ,
            /// <summary>
            /// 设置或读取正向的10%电流参考值
            /// </summary>
            CMD_10Percent_VRef              = 0x36  ,
            /// <summary>
            /// 设置光纤激光器功率（1080nm、MO 或 PA 主备源切换即切换功率）
            /// </summary>
            CMD_Pout                        = 0x37  ,
            /// <summary>
            /// 设置光纤激光器功率(915nm)
            /// </summary>
            CMD_Pout_915nm                  = 0xbf  ,
            /// <summary>
            /// 设置或读取正向功率校准值(MO)
            /// </summary>
            CMD_Pwr_Calibration_Outer       = 0x38  ,
            /// <summary>
            /// 设置或读取正向功率校准值(PA)
            /// </summary>
            CMD_Pwr_Calibration_Inner       = 0x39  ,
            /// <summary>
            /// 设置或读取模式选择（内、外、Modbus模式）
            /// </summary>
            CMD_Mode_Switch                 = 0x3a  ,
            /// <summary>
            /// 设置或读取红光开关状态
            /// </summary>
            CMD_Red_Switch                  = 0x3b  ,
            /// <summary>
            /// 设置或读取915nm开关状态
            /// </summary>
            CMD_915nm_Switch                = 0xc0  ,         
            /// <summary>
            /// 设置或读取主备源切换 1080、915 切换
            /// </summary>
            CMD_MCU_Switch                  = 0x3c  ,

            //---SIM
            /// <summary>
            /// 设置或者读取SIM工作状态标志位
            /// </summary>
            CMD_SIM_Ctrl                    = 0x3d  ,
            /// <summary>
            /// 设置或者读取脉冲状态标志位
            /// </summary>
            CMD_SIM_EN                      = 0x3e  ,
            /// <summary>
            /// 设置或者读取脉冲频率
            /// </summary>
            CMD_SIM_MOD_FREQ                = 0x3f  ,
            /// <summary>
            /// 设置或者读取脉冲占空比
            /// </summary>
            CMD_SIM_MOD_PW                  = 0x40  ,
            
            /// <summary>
            /// 设置或者读取MO和PA的开启状态
            /// </summary>
            CMD_Pump_Select                 = 0x41  ,

            /// <summary>
            /// 设置20us脉冲输出，仅调试使用。
            /// </summary>
            CMD_Test_20us                   = 0x42  ,

            //-- Power_Display(1.5k)
            /// <summary>
            /// 设置或读取功率显示(1.5k)
            /// </summary>
            CMD_EX_Pwr_Display_Calibration  = 0xc3  ,


                    //----G3=>POWER PD GAIN
            /// <summary>
            /// 设置或读取功率3档模式的系数
            /// </summary>
            CMD_G3_PowerPD_Gain             = 0x45  ,

            //----------of package communication 2019年年度总结增加（1）批处理指令（2）主备源参数
            /// <summary>
            /// 设置或读取主备源的电流
            /// </summary>
            CMD_Preset_Current              = 0xdc  ,
            /// <summary>
            /// 设置或读取光纤激光器功率上升时间
            /// </summary>
            CMD_Power_Ramp_Up_Time          = 0xdd  ,
            /// <summary>
            /// 设置或读取光纤激光器功率下降时间
            /// </summary>
            CMD_Power_Ramp_Down_Time        = 0xde  ,

            //-------------------------------------------------FPGA_Alarm
            /// <summary>
            /// 设置或读取输出光突波报警阈值（更新为：回波报警判定阈值）
            /// </summary>
            CMD_Slope_Alarm_THR             = 0xf0  , 
            /// <summary>
            /// 设置或读取PMOS报警时间（更新为：慢启动时间）
            /// </summary>
            CMD_PMOS_Alarm_Time             = 0xf1  ,
            /// <summary>
            /// 设置或读取PMOS报警锁定次数
            /// </summary>
            CMD_PMOS_Lockout_Times          = 0xf2 ,
            /// <summary>
            /// 设置或读取PMOS报警锁定标志位
            /// </summary>
            CMD_PMOS_Alarm_Lock_Flag_Position= 0xf3  ,

            /// <summary>
            /// 设置或读取功率模式（闭环、电流恒流）
            /// </summary>
            CMD_Power_Closed_Loop_Enable    = 0xd5  ,
            /// <summary>
            /// 设置或读取功率矫正系数
            /// </summary>
            CMD_Power_Linearity_Calibration = 0xd6  ,

            //-- 读取模块状态参数。

            /// <summary>
            /// 模块ILD1电流
            /// </summary>
            CMD_ILD1                        = 0x50  ,
            /// <summary>
            /// 模块ILD2电流
            /// </summary>
            CMD_ILD2                        = 0x51  ,
            /// <summary>
            /// 模块ILD3电流
            /// </summary>
            CMD_ILD3                        = 0x52  ,
            /// <summary>
            /// 模块ILD4电流
            /// </summary>
            CMD_ILD4                        = 0x53  ,
            /// <summary>
            /// 模块ILD5电流
            /// </summary>
            CMD_ILD5                        = 0x54  ,
            /// <summary>
            /// 模块ILD6电流
            /// </summary>
            CMD_ILD6                        = 0x55  ,
            /// <summary>
            /// 模块ILD7电流
            /// </summary>
            CMD_ILD7                        = 0x56  ,
            /// <summary>
            /// 模块ILD8电流
            /// </summary>
            CMD_ILD8                        = 0x57  ,
            /// <summary>
            /// 模块ILD9电流
            /// </summary>
            CMD_ILD9                        = 0x58  ,
            /// <summary>
            /// 模块ILD10电流
            /// </summary>
            CMD_ILD10                       = 0x59  ,
            /// <summary>
            /// 模块ILD11电流
            /// </summary>
            CMD_ILD11                       = 0x5A  ,
            /// <summary>
            /// 模块ILD12电流
            /// </summary>
            CMD_ILD12                       = 0x5b  ,           
            /// <summary>
            /// 模块ILD13电流
            /// </summary>
            CMD_ILD13                       = 0xa0  ,
            /// <summary>
            /// 模块ILD14电流
            /// </summary>
            CMD_ILD14                       = 0xa1  ,
            /// <summary>
            /// 模块ILD15电流
            /// </summary>
            CMD_ILD15                       = 0xa2  ,
            /// <summary>
            /// 模块ILD16电流
            /// </summary>
            CMD_ILD16                       = 0xa3  ,
            /// <summary>
            /// 模块ILD17电流
            /// </summary>
            CMD_ILD17                       = 0xa4  ,
            /// <summary>
            /// 模块ILD18电流
            /// </summary>
            CMD_ILD18                       = 0xa5  ,
            /// <summary>
            /// 模块ILD19电流
            /// </summary>
            CMD_ILD19                       = 0xa6  ,
            /// <summary>
            /// 模块ILD20电流
            /// </summary>
            CMD_ILD20                       = 0xa7  ,
            /// <summary>
            /// 模块ILD21电流
            /// </summary>
            CMD_ILD21                       = 0xa8  ,
            /// <summary>
            /// 模块ILD22电流
            /// </summary>
            CMD_ILD22                       = 0xa9  ,
            /// <summary>
            /// 模块ILD23电流
            /// </summary>
            CMD_ILD23                       = 0xaa  ,
            /// <summary>
            /// 模块ILD24电流
            /// </summary>
            CMD_ILD24                       = 0xab  ,
            /// <summary>
            /// 模块TLD1温度
            /// </summary>
            CMD_TLD1                        = 0x60  ,
            /// <summary>
            /// 模块TLD2温度
            /// </summary>
            CMD_TLD2                        = 0x61  ,
            /// <summary>
            /// 模块TLD3温度
            /// </summary>
            CMD_TLD3                        = 0x62  ,
            /// <summary>
            /// 模块TLD4温度
            /// </summary>
            CMD_TLD4                        = 0x63  ,
            /// <summary>
            /// 模块TLD5温度
            /// </summary>
            CMD_TLD5                        = 0x64  ,
            /// <summary>
            /// 模块TLD6温度
            /// </summary>
            CMD_TLD6                        = 0x65  ,
            /// <summary>
            /// 模块TLD7温度
            /// </summary>
            CMD_TLD7                        = 0x66  ,
            /// <summary>
            /// 模块TLD8温度
            /// </summary>
            CMD_TLD8                        = 0x67  ,
            /// <summary>
            /// 模块TLD9温度
            /// </summary>
            CMD_TLD9                        = 0x68  ,
            /// <summary>
            /// 模块TLD10温度
            /// </summary>
            CMD_TLD10                       = 0x69  ,
            /// <summary>
            /// 模块TLD11温度
            /// </summary>
            CMD_TLD11                       = 0x6A  ,
            /// <summary>
            /// 模块TLD12温度
            /// </summary>
            CMD_TLD12                       = 0x6b  ,           
            /// <summary>
            /// 模块入水温度
            /// </summary>
            CMD_Water_Flow                  = 0x6c  ,
            /// <summary>
            /// 模块出水温度
            /// </summary>
            CMD_EWBT                        = 0x6d  ,
            /// <summary>
            /// 模块结露温度
            /// </summary>
            CMD_OWBT                        = 0x6e  ,
            /// <summary>
            /// 模块合束器输入管壳温度
            /// </summary>
            CMD_OMT                         = 0x6f  ,
            /// <summary>
            /// 模块合束器输出管壳温度
            /// </summary>
            CMD_OMH                         = 0x70  ,
            /// <summary>
            /// 模块正向功率
            /// </summary>
            CMD_Fwd_PD                      = 0x71  ,
            /// <summary>
            /// 模块反向功率
            /// </summary>
            CMD_Bwd_PD                      = 0x72   ,
            /// <summary>
            /// 模块红外电流
            /// </summary>
            CMD_Red_Curr                    = 0x73   ,
            /// <summary>
            /// 模块反射管壳温度
            /// </summary>
            CMD_QBH_Temp                    = 0x74   ,
            /// <summary>
            /// 模块驱动器1电压
            /// </summary>
            CMD_Drive1_Power_43V            = 0x75   ,
            /// <summary>
            /// 模块驱动器2电压
            /// </summary>
            CMD_Drive2_Power_43V            = 0x76   ,
            /// <summary>
            /// 模块驱动器3电压
            /// </summary>
            CMD_Drive3_Power_43V            = 0x77   ,
            /// <summary>
            /// 模块驱动器4电压
            /// </summary>
            CMD_Drive4_Power_43V            = 0x78   ,
            /// <summary>
            /// 模块状态报警位
            /// </summary>
            CMD_Alarm                       = 0x80   ,
            /// <summary>
            /// 模块反射光管壳温度报警阈值
            /// </summary>
            CMD_QBHT_Thr                    = 0x81   ,
            /// <summary>
            /// 模块入水温度报警阈值
            /// </summary>
            CMD_WBT_Thr                     = 0x82   ,
            /// <summary>
            /// 模块合束器输入管壳温度报警阈值
            /// </summary>
            CMD_OMT_Thr                     = 0x83   ,
            /// <summary>
            /// 模块合束器输出管壳温度报警阈值
            /// </summary>
            CMD_OMH_Thr                     = 0x84   ,
            /// <summary>
            /// 模块泵浦管壳温度报警阈值
            /// </summary>
            CMD_PumpT_Thr                   = 0x86   ,         
            /// <summary>
            /// 电源机状态报警位
            /// </summary>
            CMD_MST                         = 0x87   ,
            /// <summary>
            /// 电源机报警使能开关
            /// </summary>
            CMD_Alarm_Switch                = 0x99   ,
            /// <summary>
            /// 电源机电源开关
            /// </summary>
            CMD_Electric_Enable_Switch      = 0xbf   ,
            
            //-MB-PCB1.0
            /// <summary>
            /// 电源机反射光管壳温度锁定状态
            /// </summary>
            CMD_MB_QBHT_Lock_Flag           = 0x2d   ,
            /// <summary>
            /// 电源机光源模式状态指示灯
            /// </summary>
            CMD_MB_Backlight_Lock_Flag      = 0x2e   ,
            /// <summary>
            /// 电源机切换协议
            /// </summary>
            CMD_Field_Bus                   = 0x32   ,
            /// <summary>
            /// 光源输入温度报警阀值
            /// </summary>
            CMD_MB_QBH_Install_Alarm_Enable = 0x33   ,
            /// <summary>
            /// 光源管壳温度超范围报警计数值
            /// </summary>
            CMD_MB_Lock_Count               = 0x34   ,
            /// <summary>
            /// 光源管壳温度超范围报警计数值----G3.0模块增加
            /// </summary>
            CMD_G3_Lock_Count               = 0x34   ,

            /// <summary>
            /// 光源管壳温度超范围报警锁定次数
            /// </summary>
            CMD_MB_QBHT_Lock_Cycle          = 0x35   ,
            /// <summary>
            /// 光源背光报警锁定次数
            /// </summary>
            CMD_MB_Bwd_Lock_Cycle           = 0x36   ,
            //-----MB v2.2,2.3
            /// <summary>
            ///  设置或读取入水温度安全阈值
            /// </summary>
            CMD_WATER_FLOW_THR              = 0x43   ,
            /// <summary>
            /// 光源管壳温度温度开启 or 关闭控制
            /// </summary>
            CMD_Switch_Modules              = 0x44   ,
            /// <summary>
            /// 模块正向PD2输出功率采集电压
            /// </summary>
            CMD_Forward2_VRef               = 0x45   ,
            /// <summary>
            /// 模块正向PD3输出功率采集电压
            /// </summary>
            CMD_Forward3_VRef               = 0x46  ,
            /// <summary>
            /// 模块正向PD4输出功率采集电压
            /// </summary>
            CMD_Forward4_VRef               = 0x47  ,
            /// <summary>
            /// 模块正向PD5输出功率采集电压
            /// </summary>
            CMD_Forward5_VRef               = 0x48  ,
            /// <summary>
            /// 模块正向PD6输出功率采集电压
            /// </summary>
            CMD_BackLight_VRef              = 0x49  ,
            /// <summary>
            /// 模块ADC测试值
            /// </summary>
            CMD_PowerADC                    = 0x4a  ,
            /// <summary>
            /// 电源机光源管壳温度开启 or 关闭控制
            /// </summary>
            CMD_QBHT_BackLight_Alarm_Enable = 0x4b  ,


            //----MB G4.0&&G3.0
            /// <summary>
            /// 主控板温度
            /// </summary>
            CMD_Temp_MainCtrlBoard          = 0x4c  ,
            /// <summary>
            /// 主控板湿度
            /// </summary>
            CMD_Humi_MainCtrlBoard          = 0x4d  ,
            /// <summary>
            /// 功率模式系数
            /// </summary>
            CMD_K                           = 0x7a  ,

            /// <summary>
            /// 功率模式系数1.5k
            /// </summary>
            CMD_B                           = 0x7f   ,
            /// <summary>
            /// 功率模式系数
            /// </summary>
            CMD_MB_K                        = 0x4e   ,
            /// <summary>
            /// 功率模式系数
            /// </summary>
            CMD_MB_B                        = 0x4f  ,
            
            /// <summary>
            /// 输出功率计算系数A
            /// </summary>
            CMD_PowerA                      = 0x50  ,
            /// <summary>
            /// 输出功率计算系数B
            /// </summary>
            CMD_PowerB                      = 0x51  ,
            /// <summary>
            /// 输出功率计算系数C
            /// </summary>
            CMD_PowerC                      = 0x52  ,
            /// <summary>
            /// 无反向功率时的反向功率值
            /// </summary>
            CMD_Bwd_no_load_Volt            = 0x53  ,
            /// <summary>
            /// 主控板报警--湿度报警斜率阈值
            /// </summary>
            CMD_MB_Thr_Humi_Slope           = 0x54  ,
            /// <summary>
            /// 设置或读取主控板报警--露点时间阈值
            /// </summary>
            CMD_MB_Thr_Condensation_Time    = 0x55  ,
            /// <summary>
            /// 主控板报警--低温报警阈值
            /// </summary>
            CMD_MB_Thr_LowTemp              = 0x56  ,
            /// <summary>
            /// 合束器反射率测
            /// </summary>
            CMD_CombinerTemp1               = 0x5c  ,
            /// <summary>
            ///  合束器反射率测温2
            /// </summary>
            CMD_CombinerTemp2               = 0x5d  ,
            /// <summary>
            /// 最大耦合效率周期
            /// </summary>
            CMD_MB_CPST                     = 0x5e  ,
            //---------2019大总结新增
            /// <summary>
            /// 机器控制模块的状态查询
            /// </summary>
            CMD_Mod_Alarm                   = 0x7B  ,
            /// <summary>
            /// 主控版各种报警
            /// </summary>
            CMD_MainCtrlBoard_Alarm         = 0x7C  ,
            /// <summary>
            /// 主控板环境温度报警阈值
            /// </summary>
            CMD_Case_Temp_Thr               = 0x85  ,
            /// <summary>
            /// 主控板环境湿度报警阈值
            /// </summary>
            CMD_Case_Humi_Thr               = 0x86  ,
            /// <summary>
            /// 功率模块的功率 W
            /// </summary>
            CMD_Power_W                     = 0x8D  ,
            //---------2021对光纤激光器Key增加
            /// <summary>
            /// 定时器标志设置或读取
            /// </summary>
            CMD_MB_Regular_Maintenance_Interval = 0xC2,
            /// <summary>
            /// 定时器时间设置或读取
            /// </summary>
            CMD_MB_Regular_Maintenance_Flag = 0xC3,
            
            //--------------------
            /// <summary>
            /// 主控板环境温度低温报警阈值
            /// </summary>
            CMD_Thr_LowTemp                 = 0xCC,
            /// <summary>
            /// From here on many codes repeat values already defined above, e.g. 0x41 is also
            /// CMD_Pump_Select. Because C# enums allow aliases, ToString() on such a value returns
            /// one of the names, and a switch cannot carry two case labels for the same value.
            /// </summary>
            CMD_MB_FPGA_Ver                 = 0x41,
            CMD_MB_Light_Leak_Enable_Time   = 0x57,
            CMD_MB_Light_Leak_RefVolt       = 0x58,
            CMD_MB_WaveProgram_Statue       = 0xC4,
            CMD_MB_WaveProgram_No           = 0xD4,
            CMD_MB_WaveProgram_Param        = 0xD2,
            CMD_MB_WaveProgram_Save         = 0xD3,
            CMD_MB_WaveProgram_Power        = 0xDB,
            CMD_MB_WaveProgram_Signal       = 0xDC,
            CMD_MB_WaveProgram_Mode         = 0xDD,
            /// <summary>
            /// PD gains 1–10 take 0x60–0x69, the same values as CMD_TLD1–CMD_TLD10. Which meaning
            /// applies depends on the board being addressed, not on the enum.
            /// </summary>
            CMD_MB_PD1_Gain                 = 0x60,
            CMD_MB_PD2_Gain                 = 0x61,
            CMD_MB_PD3_Gain                 = 0x62,
            CMD_MB_PD4_Gain                 = 0x63,
            CMD_MB_PD5_Gain                 = 0x64,
            CMD_MB_PD6_Gain                 = 0x65,
            CMD_MB_PD7_Gain                 = 0x66,
            CMD_MB_PD8_Gain                 = 0x67,
            CMD_MB_PD9_Gain                 = 0x68,
            CMD_MB_PD10_Gain                = 0x69,
            /// <summary>
            /// PD1–PD5 reuse the driver-voltage codes 0x75–0x79, and PD6 reuses CMD_K (0x7A). PD7
            /// jumps to 0x7D, leaving out 0x7B and 0x7C, which are CMD_Mod_Alarm and
            /// CMD_MainCtrlBoard_Alarm.
            /// </summary>
            CMD_MB_PD1                      = 0x75,
            CMD_MB_PD2                      = 0x76,
            CMD_MB_PD3                      = 0x77,
            CMD_MB_PD4                      = 0x78,
            CMD_MB_PD5                      = 0x79,
            CMD_MB_PD6                      = 0x7A,
            CMD_MB_PD7                      = 0x7D,
            /// <summary>
            /// Same value as CMD_FPGA_Signal_Source (0xBE) further down.
            /// </summary>
            CMD_MB_Signal_Source            = 0xBE,

            /// <summary>
            /// 3000B IPG模块生产指令
            /// </summary>
            CMD_3000B_All = 0x01,

            /// <summary>
            /// The 3000B block restarts the code space, so 0x2d and 0x2e here equal
            /// CMD_MB_QBHT_Lock_Flag and CMD_MB_Backlight_Lock_Flag.
            /// </summary>
            CMD_3000B_ReadyFlag = 0x2d,
            CMD_3000B_FPGA_Ver = 0x2e,
            CMD_3000B_Source_Delay = 0x33,
            /// <summary>
            /// CMD_3000B_Pout_MO and CMD_3000B_Pout_MO_1080nm are both 0x35, so they are the same
            /// enum value under two names.
            /// </summary>
            CMD_3000B_Pout_MO = 0x35,
            CMD_3000B_Pout_MO_1080nm = 0x35,
            /// <summary>
            /// 0xbf is also CMD_Pout_915nm and CMD_Electric_Enable_Switch. Parsing 0xbf back to a
            /// name yields only one of these.
            /// </summary>
            CMD_3000B_Pout_MO_915nm = 0xbf,
            CMD_3000B_Pout_PA = 0x37,
            CMD_3000B_Pwr_Calibration_MO = 0x38,
            CMD_3000B_Pwr_Calibration_PA = 0x39,
            CMD_3000B_WATER_FLOW_THR = 0x43,
            /// <summary>
            /// PD gain codes 0x44–0x4b run consecutively, so PDn gain = 0x44 + n - 1; for example,
            /// PD8 gives 0x4b.
            /// </summary>
            CMD_3000B_PD1_Gain = 0x44,
            CMD_3000B_PD2_Gain = 0x45,
            CMD_3000B_PD3_Gain = 0x46,
            CMD_3000B_PD4_Gain = 0x47,
            CMD_3000B_PD5_Gain = 0x48,
            CMD_3000B_PD6_Gain = 0x49,
            CMD_3000B_PD7_Gain = 0x4a,
            CMD_3000B_PD8_Gain = 0x4b,
            /// <summary>
            /// Open/close time pairs exist only for PD1 and PD3, each pair on consecutive codes.
            /// </summary>
            CMD_3000B_PD1_Open_Time = 0x4c,
            CMD_3000B_PD1_Close_Time = 0x4d,
            CMD_3000B_PD3_Open_Time = 0x4e,
            CMD_3000B_PD3_Close_Time = 0x4f,
            /// <summary>
            /// PD readings 0x5c–0x63 are consecutive, so PDn = 0x5c + n - 1.
            /// </summary>
            CMD_3000B_PD1 = 0x5c,
            CMD_3000B_PD2 = 0x5d,
            CMD_3000B_PD3 = 0x5e,
            CMD_3000B_PD4 = 0x5f,
            CMD_3000B_PD5 = 0x60,
            CMD_3000B_PD6 = 0x61,
            CMD_3000B_PD7 = 0x62,
            CMD_3000B_PD8 = 0x63,
            CMD_3000B_BackLight_VRef = 0x64,
            CMD_3000B_BackLight_AlarmTime = 0x65,
            CMD_3000B_BackLight_Alarm_Enable = 0x66,
            CMD_3000B_TLD2 = 0x67,
            CMD_3000B_TLD = 0x68,
            CMD_3000B_WBT_First = 0x69,
            CMD_3000B_WBT_Second = 0x6A,
            CMD_3000B_OCLD = 0x6b,
            CMD_3000B_CouplerT = 0x6E,
            CMD_3000B_CPST1 = 0x71,
            CMD_3000B_CPST2 = 0x72,
            /// <summary>
            /// Same codes 0x75–0x78 as the 43V driver entries above, named here for the 3000B.
            /// </summary>
            CMD_3000B_Drive1_63V = 0x75,
            CMD_3000B_Drive2_63V = 0x76,
            CMD_3000B_Drive3_63V = 0x77,
            CMD_3000B_Drive4_63V = 0x78,
            CMD_3000B_PS_Alarm = 0x79,
            CMD_3000B_K = 0x7A,
            CMD_3000B_BoxT = 0x7D,
            CMD_3000B_BoxH = 0x7E,
            CMD_3000B_B = 0x7F,
            CMD_3000B_Alarm = 0x80,
            CMD_3000B_EWBT_Thr = 0x82,
            CMD_3000B_PumpI_Thr = 0x85,
            CMD_3000B_CpsT_Thr = 0x88,
            CMD_3000B_BoxT_Alarm_Enable_and_Thr = 0x89,
            CMD_3000B_BoxH_Alarm_Enable_and_Thr = 0x8A,
            CMD_3000B_CouplerT_Thr = 0x8b,
            CMD_3000B_Register_State = 0x8C,
            CMD_3000B_Power_W = 0x8D,
            CMD_3000B_Backlight_Lock_Ctrl = 0x8e,
            /// <summary>
            /// The only member in this run without the 3000B prefix, although it shares the run's
            /// numbering.
            /// </summary>
            CMD_MFSC_QBHT_Lock_Ctrl = 0x8F,
            CMD_3000B_OWBT_Thr = 0xAD,
            CMD_3000B_Bwd_no_load_Volt = 0xb5,
            CMD_FPGA_Pwd_PD_Volt = 0xb6,
            CMD_3000B_WaterTemp_Thr = 0xb7,
            CMD_3000B_Power_Calibration_Coefficient = 0xb8,
            CMD_3000B_Pump_Idle_Current = 0xb9,
            CMD_3000B_Power_Calibration_Enable = 0xc0,
            CMD_3000B_Power_Calibration_Range = 0xc1,
            CMD_3000B_Regular_Maintenance_Interval = 0xc2,
            CMD_3000B_Regular_Maintenance_Flag = 0xc3,
            CMD_Mod_Light_Leak_Enable_VRef_TimeThr = 0xD0,
            CMD_FPGA_Early_Warning = 0xAC,
            CMD_FPGA_Risk_Value_Burning_Fiber = 0xae,
            CMD_FPGA_Risk_Value_PD_SD1 = 0xaf,
            CMD_FPGA_Risk_Value_PD1 = 0xB0,
            CMD_FPGA_Risk_Value_PD2 = 0xB1,
            CMD_FPGA_Risk_Value_Bwd = 0xB2,
            CMD_FPGA_Ratio_Power_Attenuation = 0xB3,
            /// <summary>
            /// 0xB4 lies inside the FPGA risk-value range 0xae–0xB3. It is not a continuation of
            /// CMD_Alarm (0x80).
            /// </summary>
            CMD_Alarm2 = 0xB4,
            CMD_FPGA_Thr_Condensation_Time = 0xba,
            CMD_FPGA_Thr_OMH_Slope = 0xbb,
            CMD_FPGA_Thr_EMH_Slope = 0xbc,
            CMD_FPGA_Signal_Source = 0xBE,
            CMD_FPGA_MO_DAC_Enable = 0xCB,

            /// <summary>
            /// The 1000X names alias the 3000B codes 0xAD and 0xb7, so both names compare equal.
            /// </summary>
            CMD_1000X_EWBT_Thr = 0xAD,
            CMD_1000X_WaterTemp_Thr = 0xb7,
            CMD_1000X_WaterTemp_Thr2 = 0xc5,
            CMD_S_External_Control_Power_Correction = 0xc7,
            CMD_S_Current_Beforehand_1 = 0xC8,
            CMD_S_Current_Beforehand_2 = 0xC9,
            CMD_S_Current_Beforehand_TIM = 0xCA,

            /// <summary>
            /// SD card access uses the consecutive codes 0x90–0x96: request, open, read block, end,
            /// the two "Big" variants, and clear. The inline notes on 0x94–0x96 repeat the text of
            /// 0x91–0x93.
            /// </summary>
            cmd_Request_Read_SD_Card = 0x90, /* 光纤：; 模块：是否需锁定模块；E8：锁定所有模块( 0x90:请求客户端进入读取SD卡的模式 ) */
            cmd_Read_SD_File = 0x91, /* 光纤：;模块：客户端请求打开SD卡中的txt名称( 0x91:客户端发送请求，打开SD卡的txt文件 ) */
            cmd_Read_Data_Block = 0x92, /* 光纤：;模块：客户端请求读取文件的编号+文件Buffer,服务器返回数据块( 0x92:客户端请求获得数据块 ) */
            cmd_Send_EOT = 0x93, /* 光纤：; 模块：客户端请求结束( 0x93:客户端请求结束SD卡读取 ) */
            cmd_Read_SD_File_Big = 0x94, /* 光纤：;模块：客户端请求打开SD卡中的txt名称( 0x91:客户端发送请求，打开SD卡的txt文件 ) */
            cmd_Read_Data_Block_Big = 0x95, /* 光纤：;模块：客户端请求读取文件的编号+文件Buffer,服务器返回数据块( 0x92:客户端请求获得数据块 ) */
            cmd_Clear_SD_Data = 0x96, /* 光纤：; 模块：客户端请求结束( 0x93:客户端请求结束SD卡读取 ) */

            /// <summary>
            /// Second status word. Its bits are described by MST2_Enum.
            /// </summary>
            CMD_MST2 = 0x9c,

            /// <summary>
            /// 0xb0 is also CMD_FPGA_Risk_Value_PD1.
            /// </summary>
            CMD_DewTemp = 0xb0,
            /// <summary>
            /// 0xff is also the value of ModuleEnum.ALL, but the two enums are separate types and
            /// casts between them are explicit.
            /// </summary>
            CMD_UnknownCmd = 0xff,
            /// <summary>
            /// TCP 服务器模式：读取 GPRS 模块信号强度（0~31），应答 1 字节
            /// </summary>
            CMD_GPRS_SignalStrength = 0x2f,

            /// <summary>
            /// 离心机PS序列号
            /// </summary>
            CMD_PS_SN = 0xE0,
            /// <summary>
            /// 离心机PS址号
            /// </summary>
            CMD_PS_Addr = 0xE1,
            /// <summary>
            /// 离心机PS类型
            /// </summary>
            CMD_PS_Type = 0xE2,                    
            /// <summary>
            /// 离心机PS版本号
            /// </summary>
            CMD_PS_Version = 0xE3,
            /// <summary>
            /// 离心机PS额定电压 单位：V
            /// </summary>
            CMD_PS_Nominal_Output_Voltage = 0xE4,
            /// <summary>
            /// 离心机PS额定电流 单位：A
            /// </summary>
            CMD_PS_Nominal_Output_Current = 0xE5,
            /// <summary>
            /// 离心机PS出产日期
            /// </summary>
            CMD_PS_Production_Date = 0xE6,

            /// <summary>
            /// Power-supply codes run 0xE0–0xE7, then skip 0xE8–0xEA and resume at 0xeb.
            /// </summary>
            CMD_PS_Output_Voltage_Range = 0xE7,

            /// <summary>
            /// 0xf5–0xf8 are read-back measurements. 0xeb–0xee are thresholds, preset and switch.
            /// </summary>
            CMD_PS_Thr_Temp = 0xeb,
            CMD_PS_Thr_Output_OverVoltage = 0xec,
            CMD_PS_Preset_Output_Voltage = 0xed,
            CMD_PS_Output_Switch = 0xee,
            CMD_PS_Input_Voltage = 0xf5,
            CMD_PS_Output_Voltage = 0xf6,
            CMD_PS_Output_Current = 0xf7,
            CMD_PS_Floor_Temp = 0xf8,
            CMD_PS_Statue = 0xfb,
            CMD_PS_Alarm = 0xfc,

            //----外设（空调、冷水机、除湿机）
            CMD_Air_Target_Temp = 0x01,
            /// <summary>
            /// Peripheral codes restart at 0x01 and overlap the main command set. For example,
            /// CMD_Air_Target_Temp equals CMD_All, so the target device must be known before
            /// interpreting a code.
            /// </summary>
            CMD_Air_Target_Humi = 0x02,
            CMD_Air_Current_Temp = 0x03,
            CMD_Air_Current_Humi = 0x04,
            CMD_Air_Alarm = 0x05,
            CMD_Chiller_High_Temp = 0x06,
            CMD_Chiller_Low_Temp = 0x07,
            CMD_Chiller_Flow = 0x08,
            CMD_Chiller_Alarm = 0x09,
            CMD_Chiller_Thr_Flow = 0x0a,
            CMD_Chiller_Thr_Temp = 0x0b,
            CMD_Chiller_Target_High_Temp = 0x0c,
            CMD_Chiller_Target_Low_Temp = 0x0d,
            CMD_Dehumidifier_Run_State = 0x0e,
            CMD_Dehumidifier_Current_Temp = 0x0f,
            CMD_Dehumidifier_Current_Humi = 0x10,
            CMD_Dehumidifier_Current_DewTemp = 0x11,
            CMD_Dehumidifier_Alarm = 0x12,
            CMD_Dehumidifier_Thr_DewTemp = 0x13,
        }

        /// <summary>
        /// 预警状态位
        /// </summary>
        public enum Early_Warning_Enum
        {
            /// <summary>
            /// Single-bit masks intended to be combined and tested with bitwise AND. Bits
            /// 0x1000–0x8000 are not assigned. The enum has no [Flags] attribute, so ToString() on
            /// a combined value prints a number rather than names.
            /// </summary>
            BoxT = 0x01,
            BoxH = 0x02,
            OMT = 0x04,
            OMH = 0x08,
            EWBT = 0x10,
            OWBT1 = 0x20,
            OWBT2 = 0x40,
            QBHT = 0x80,
            PumpT = 0x100,
            CouplerT = 0x200,
            CPST1 = 0x400,
            CPST2 = 0x800,
            /// <summary>
            /// The upper bits come in open/close pairs for PD_SD1, PD1 and PD2, each pair on
            /// adjacent bits.
            /// </summary>
            PD_SD1_Open = 0x10000,
            PD_SD1_Close = 0x20000,
            PD1_Open = 0x40000,
            PD1_Close = 0x80000,
            PD2_Open = 0x100000,
            PD2_Close = 0x200000,
            Strong_Bwd_Light = 0x400000,
            Bwd_Light = 0x800000,
        }
        #endregion

        #region[1.5.1 MB 用到的枚举类型]

        /// <summary>
        /// These use out parameters, so calling them asynchronously requires EndInvoke to retrieve
        /// the result.
        /// </summary>
        private delegate void ListenClientDelegate(out TcpClient client);
        private delegate void ReceiveMessageDelegate(DradaVan.User user, out byte[] receiveMessage);
        private delegate void SendToClientDelegate(DradaVan.User user, byte[] message);

        /// <summary>
        /// 保存 -双击文本框 输入的参数类型
        /// </summary>
        public enum LanguageEnum
        {
            /// <summary>
            /// 选择中文
            /// </summary>
            中文 = 0,
            /// <summary>
            /// 选择中文
            /// </summary>
            Chinese = 0,
            /// <summary>
            /// 选择英文
            /// </summary>
            英文 = 1,
            /// <summary>
            /// 选择英文
            /// </summary>
            English = 1
        }
        /// <summary>
        /// 保存 -双击文本框 输入的参数类型
        /// </summary>
        public enum UserType
        {
            /// <summary>
            /// 厂家
            /// </summary>
            Manufacturer,
            /// <summary>
            /// 代理商
            /// </summary>
            Agent,
            /// <summary>
            /// 客户
            /// </summary>
            Client
        }

        /// <summary>
        /// （0x08）必备状态位92A1 11 02 08 7F FF 00 00 3292
        /// </summary>
        public enum MST_Enum
        {
            /// <summary>
            /// Bit masks within the status word. 0x08, 0x10, 0x40 and 0x80 are not assigned here.
            /// </summary>
            InnerCtrl = 0x01,
            LaserOn = 0x02,
            PowerRun = 0x04,
            Dewed = 0x20,
            Fwd_LockFlag = 0x100,
            OuterLine_EN = 0x200,
            OuterLine_PWM = 0x400,
            OuterLine_10Vol = 0x800,
            OuterLine_Ctrl = 0x1000,
            QBHT_LockFlag = 0x2000,
            Bwd_LockFlag = 0x4000,
        }

        /// <summary>
        /// Bit masks for the word read with CMD_MST2. All eight bits of the low byte are assigned.
        /// </summary>
        public enum MST2_Enum
        {
            Air_COMM = 0x01,
            SD_Card = 0x02,
            Chiller = 0x04,
            RTC_Lock = 0x08,
            SafeLock1 = 0x10,
            SafeLock2 = 0x20,
            FieldBus = 0x40,
            Dehumidifier = 0x80,
        }

        /// <summary>
        /// (0x09)电源机报警指令 92A1 11 03  7F FF 00 00 3292
        /// （0如果激光输出过程中数据有移动则会报警）
        /// 2019年9月更新
        /// </summary>
        public enum MainBoard_AlarmEnum
        {
            /// <summary>
            /// 冷却水流量开关
            /// </summary>
            WaterFlow,
            /// <summary>
            /// 急停开关
            /// </summary>
            E_Stop,
            /// <summary>
            /// 安全开关
            /// </summary>
            QBH_Miss,
            /// <summary>
            /// 反射光管壳温度报警
            /// </summary>
            QBH_Temp,
            /// <summary>
            /// 耦合器温度报警
            /// </summary>
            Combiner_OMT,
            /// <summary>
            /// 耦合器温度报警
            /// </summary>
            Combiner_OMH,
            /// <summary>
            /// 耦合器温度报警
            /// </summary>
            Combiner_WBT,
            /// <summary>
            /// 背光报警
            /// </summary>
            ReturnLight,
            /// <summary>
            /// 红光源过流
            /// </summary>
            RedCurr,
            /// <summary>
            /// 回光过强报警
            /// </summary>
            CombinerUltraStrongReturnLightAlarm,
            /// <summary>
            /// 回光报警
            /// </summary>
            CombinerReturnLightWarning,
            /// <summary>
            /// 输入温度异常报警
            /// </summary>
            QBHT65warn,
            /// <summary>
            /// 模块版本不一致报警
            /// </summary>
            MB_VersionError,
            /// <summary>
            /// 主控板温度过高报警
            /// </summary>
            MB_Temp,            
            /// <summary>
            /// 主控板湿度过高报警 or 主控版温度过低报警
            /// </summary>
            MB_Humi,
            /// <summary>
            /// 报警
            /// </summary>
            Air_Alarm,
            /// <summary>
            /// 激光器羞答模块报警
            /// </summary>
            Laser_Error_Mod,
            /// <summary>
            /// 28 Bit F 冷水机高温报警
            /// </summary>
            Chiller_High_Temp = 28,
            /// <summary>
            /// 蜂鸣器
            /// 29 Bit 0  主控板时钟异常报警 
            /// </summary>
            RTC_Warning,
            /// <summary>
            /// 第30位：冷水机报警
            /// </summary>
            Chiller_Alarm,
            /// <summary>
            /// 第31位：安全锁报警
            /// </summary>
            SafeLock_Alarm,
            /// <summary>
            /// 第32位：模块通讯异常
            /// </summary>
            Communication_Mod,
            //------2021以下为设备故障
            FPGA_HandShakeFailed = 0x2C,
            /// <summary>
            /// Unlike the masks in MST_Enum, these values are bit positions. Members before
            /// Chiller_High_Temp count up from 0, so Laser_Error_Mod is 16 and Communication_Mod is
            /// 32. Positions above 31 need a 64-bit shift such as 1UL &lt;&lt; 63 for CPST.
            /// </summary>
            LowTemp = 0x2D,
            Humi_Slope = 0x2E,
            Dewed2 = 0x2F,
            Combiner_PD = 0x30,
            ForwardLight = 0x31,
            /// <summary>
            /// The numbering jumps from 0x31 to 0x3D, so positions 50–60 have no name.
            /// </summary>
            CombinerT1 = 0x3D,
            CombinerT2 = 0x3E,
            CPST = 0x3F,
        }

        /// <summary>
        /// 保存 -双击文本框 输入的参数类型
        /// </summary>
        public enum LogoType
        {
            /// <summary>
            /// Values are implicit and count from 0, so inserting or reordering a member changes
            /// the number of every member after it.
            /// </summary>
            Norvenia,
            ObdaLix,
            TeldeDor,
            NoSignal,
            Selbenex,
            OT_LAS,
            Prima,
            Tordator,
            T_Project,
            BT,
            Norvenia_NoSignal,
            Renvaza,
            Norvenia_Manage,
            CAPSTONE,
            Dade,
            PLT,
            GARROZO,
            PRIVITIX
        } 
        #endregion

        #region[1.4 负责发送或接受数据到电脑终端时使用的指令]

        #region[7 与灯带有关]
        /// <summary>
        /// 用于MarkingWay委托
        /// </summary>
        /// <param name="byData"></param>
        public delegate void WaveNo(byte[] byData);

        #endregion

        #region[8]
        /// <summary>
        /// 将数据保存到电脑左侧蜂鸣器电流数据库中
        /// </summary>
        /// <param name="byData"></param>
        public delegate void SaveWave(byte[] byData);
        #endregion
        #region [9]      
        /// <summary>
        /// 保存加工文件出错委托
        /// </summary>
        /// <param name="nRoute">数组第1元素的Bit7：送数据给固电电流。为0，读取电流。为1，那么需要发送电流给固电</param>
        /// <param name="nWaveNO"></param>
        /// <param name="nOKNG"></param>
        public delegate void ShowWaveSaveFail(int nRoute, int nWaveNO, int nOKNG);

        #endregion
        #region[循坏执行委托变量]
        /// <summary>
        /// 用于对路径更新
        /// </summary>
        /// <param name="str"></param>
        public delegate void Str_Delegate(string str);
        /// <summary>
        /// 用于对 dg_WavesInfo 数据列表更新
        /// </summary>
        public delegate void dNoParam();
        /// <summary>
        /// 用于对自己发的数据进行更新
        /// </summary>
        public delegate void dBool(bool similarType);
        #endregion
        #endregion

        #region[1.4 指令调试用的变量]
        //-------------------------用于获取需要接受的单片机---------
        /// <summary>
        /// （0x08）必备状态位92A1 11 02 08 7F FF 00 00 3292
        /// </summary>
        public enum Electric_Enable_Switch_Enum
        {
            /// <summary>
            /// MB板探测到反射光管壳温度低于或等于设定值
            /// </summary>
            bit_QBH_Install = 0x01,
            /// <summary>
            /// MB板光纤反射温度锁定状态0正常非锁定1锁定                     
            /// </summary>
            bit_Lock = 0x02,
            /// <summary>
            /// 高功率冷却水温度为0时为正常，为1时水温超出阈值锁定               
            /// </summary>
            bit_OWBT = 0x04,
            /// <summary>
            /// MB板探测到Bit3是否存在未接安全报警
            /// </summary>
            bit_EWBT = 0x08,
            /// <summary>
            /// MB板探测到的水流量值：0正常，1异常                            
            /// </summary>
            bit_WaterFlow = 0x10,
            /// <summary>
            /// MB板探测到的内部环境低温报警0正常1报警，存在报警自动关电	
            /// </summary>
            bit_LowTemp = 0x20,
            /// <summary>
            /// MB板探测到的露点报警0正常1报警
            /// </summary>
            bit_Dew = 0x40,
            /// <summary>
            /// 安全模块急停信号[0正常；1急停报警]冷却水温度锁定0正常 1锁定
            /// </summary>
            bit_Lock2 = 0x80,
            /// <summary>
            /// MB板探测到的泵浦管壳温度报警[0正常；1报警];服务器无关
            /// </summary>
            bit_PumpT = 0x0100,
        }

        /// <summary>
        /// 保存 -双击文本框 输入的参数类型
        /// </summary>
        public enum  SwitchEnum
        {
            /// <summary>
            /// 开启
            /// </summary>
            ON = 0xAA,
            /// <summary>
            /// 关闭
            /// </summary>
            OFF = 0x55,
            /// <summary>
            /// 焊接模式：激光用此模式焊接，模块用此模式可锁定
            /// </summary>
            Welding = 0x33,
        }

        /// <summary>
        /// 反馈报错的类型
        /// </summary>
        public enum RESP_Error_Enum
        {
            /// <summary>
            ///  校验和错误
            /// </summary>
            CheckSum_Error = 0x01,
            /// <summary>
            /// 对只读指令进行赋值
            /// </summary>
            ReadOnly_Command = 0x02,
            /// <summary>
            /// 无效指令
            /// </summary>
            Invalid_Command = 0x04
        }

        /// <summary>
        /// 泵浦控制模式
        /// </summary>
        public enum CtrlModeEnum
        {

            /// <summary>
            /// The mode byte uses 0xAA/0x55, matching SwitchEnum ON/OFF. The Modbus variants are
            /// single-bit patterns 0x11, 0x22 and 0x44.
            /// </summary>
            Internal = 0xAA,
            External = 0x55,
            Modbus = 0x11,
            //---------- of package communication 2019年年度总结增加（1）批处理指令（2）主备源参数
            Modbus_PWM = 0x22,
            Modbus_FPGA = 0x44,
        }
        /// <summary>
        /// (0x0F)泵浦报警指令-6个模块
        /// </summary>
        public enum PS_Alarm_Enum
        {
            /// <summary>
            /// 0 交流输入状况
            /// </summary>
            PS_Statue_Input_AC = 0x01,
            /// <summary>
            /// 1 直流输出状况
            /// </summary>
            PS_Statue_Output_DC = 0x02,

            /// <summary>
            /// The alarm masks reuse 0x01 and 0x02 from the status members above, so
            /// PS_Alarm_Input_UnderVoltage equals PS_Statue_Input_AC. Which meaning applies depends
            /// on whether the byte came from CMD_PS_Statue or CMD_PS_Alarm.
            /// </summary>
            PS_Alarm_Input_UnderVoltage = 0x01,
            PS_Alarm_Input_OverVoltage = 0x02,
            PS_Alarm_OverTemp = 0x04,
            PS_Alarm_Output_ShortCircuit = 0x08,
            PS_Alarm_Output_OverVoltage = 0x10,
            PS_Alarm_Output_OverCurrent = 0x20,
            /// <summary>
            /// 0x02 is also PS_Alarm_Input_OverVoltage and PS_Statue_Output_DC, so testing this
            /// mask cannot tell those names apart.
            /// </summary>
            PS_Alarm_Constant_Power = 0x02
        }

        #endregion
    }
}
