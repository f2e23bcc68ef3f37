/*
 * Holds two enums nested in EnumClass. CMD repeats the register addresses that the BaseInfo
 * constructor assigns, from 0x0000 to 0x000F. WaveInfo lists another set of offsets, with no value
 * at 0x0003.
 */
using System;

namespace WaveBoard_Lib
{
    //----------------------------------以下自建类型----------------------------------------
    public class EnumClass
    {
        public enum CMD
        {
            Work_Mode = 0x0000,     //获取当前控制模式
            Work_State = 0x0001,    //读取工作状态
            Real_Power = 0x0002,    //获取当前功率
            Version = 0x0003,       //读取版本号
            Wave_Number = 0x0004,   //读取当前波形
            Input_State = 0x0005,   //读取输入状态
            /// <summary>
            /// No entry sits at 0x0007 or 0x0009, which matches the two-register spans BaseInfo
            /// gives Trigger_Time and Trigger_Count.
            /// </summary>
            Trigger_Time = 0x0006,
            Trigger_Count = 0x0008,
            Output_State = 0x000A,  //读取输出状态
            Manual_Time = 0x000B,   //读取手动测试时间设置
            Reset = 0x000C,         //读取复位状态
            Full_Power = 0x000D,    //读取功率设置
            Power_Hold = 0x000E,      //功率保持状态
            Ctrl_Mode = 0x000F      //控制模式  
        }
        public enum WaveInfo
        {
            Start_Power = 0x0000,
            Freq = 0x0001,
            Releasing_Time = 0x0002,
            Pulses_Count = 0x0004,
            Front_Pulses_Count = 0x0005,
            Back_Pulses_Count = 0x0006
        }
    }
}
