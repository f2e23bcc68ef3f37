/*
 * Turns chiller and dehumidifier settings into read or write requests for an external device, and
 * holds the per-module state shared across the DradaVan class. Each write clamps its value to a
 * fixed range, multiplies it by ten, splits it into a low and a high byte, and passes the pair
 * with a command code to Send_To_External_Device. Each read sends the same command code with no
 * payload. The dehumidifier calls send only when a version check or IsMFMC_35W accepts the module.
 * Most fields are dictionaries keyed by ModuleEnum, pre-filled with every key so later code can
 * read or assign through the indexer without adding entries. TestConnect0 sends a fixed burst of
 * reads to the main control board and to the ALL target.
 */
namespace DradaVan {
    using System;
    using System.Collections.Generic;
    using System.IO.Ports;
    using System.Management;
    public partial class DradaVan {     
        #region 读写工控散热模块

        /// <summary>
        /// 设置工控水冷机流量阈值 L/min
        /// 定制方案
        /// </summary>
        /// <param name="mod">模块</param>
        /// <param name="value">流量值</param>
        public void Write_Chiller_Thr_Flow(ModuleEnum mod, double value)
        {
            // Inputs below 0 become 0 and inputs above 3 become 3, so the scaled value is never
            // above 30.
            if (value < 0)
            {
                value = 0;
            }
            else if (value > 3)
            {
                value = 3;
            }

            // Scaling by ten keeps one decimal place as a whole number before ALG.Round. For
            // example, 2.5 L/min becomes 25.
            value = ALG.Round(value * 10);
            // The cast keeps the low byte. For any scaled flow value, which is at most 30, lb
            // carries the whole value, so 25 gives lb = 25.
            byte lb = (byte)(value);
            // Dividing by 256 and casting truncates, so hb is 0 for every scaled value under 256.
            // That covers the whole flow range here, so 25 gives hb = 0.
            byte hb = (byte)(value / 256);
            // The payload goes low byte first. The flow threshold goes out under CMD_Machine_Time.
            Send_To_External_Device(ReadWriteEnum.Write, CmmdEnum.CMD_Machine_Time, new byte[] { lb, hb });
        }

        /// <summary>
        /// 读工控水冷机模块 温度阈值
        /// 定制方案
        /// 写入OriginalByteArray[0][0:取反单位]。读取OriginalByteArray[0][1:低位,2:高位,3:10倍放大][3:华氏度或则摄氏度]，读取OriginalByteArray[2][0:生效状态]
        /// </summary>
        /// <param name="mod"></param>
        public void Read_Chiller_Thr_Temp(ModuleEnum mod)
        {
            // No payload is sent. This uses CMD_ExpiryDate, the same command
            // Write_Chiller_Thr_Temp writes with, so the read and the write address the same
            // setting.
            Send_To_External_Device(ReadWriteEnum.Read, CmmdEnum.CMD_ExpiryDate);
        }

        /// <summary>
        /// 设置工控水冷机模块 温度阈值
        /// 定制方案
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="value">设置温度℃</param>       
        public void Write_Chiller_Thr_Temp(ModuleEnum mod, double value)
        {
            // The temperature is held to 20–50 ℃ before scaling, so the scaled value lies between
            // 200 and 500.
            if (value < 20)
            {
                value = 20;
            }
            else if (value > 50)
            {
                value = 50;
            }

            // Scaling by ten turns 35.5 ℃ into 355. Because the range reaches 500, temperature
            // payloads can need the high byte, unlike the flow threshold.
            value = ALG.Round(value * 10);
            byte lb = (byte)(value);
            // For the upper limit, 500 / 256 ≈ 1.95, and the cast truncates it to hb = 1. For the
            // lower limit, 200 gives hb = 0.
            byte hb = (byte)(value / 256);
            // Low byte first, under CMD_ExpiryDate, which matches Read_Chiller_Thr_Temp.
            Send_To_External_Device(ReadWriteEnum.Write, CmmdEnum.CMD_ExpiryDate, new byte[] { lb, hb });
        }

        /// <summary>
        /// 读工控水冷机模块 高温阈值
        /// 定制方案
        /// </summary>
        /// <param name="mod"></param>
        public void Read_Chiller_Target_High_Temp(ModuleEnum mod)
        {
            //固件V1.52或更高
            Send_To_External_Device(ReadWriteEnum.Read, CmmdEnum.CMD_Language);
        }

        /// <summary>
        /// 写工控水冷机模块 高温阈值
        /// 定制方案
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="value"></param>
        public void Write_Chiller_Target_High_Temp(ModuleEnum mod, double value)
        {
            // The high-temperature threshold is held to 15–50 ℃, so the scaled value lies between
            // 150 and 500.
            if (value < 15)
            {
                value = 15;
            }
            else if (value > 50)
            {
                value = 50;
            }
            // For example, 42.3 ℃ scales to 423. 423 / 256 ≈ 1.65, so hb becomes 1.
            value = ALG.Round(value * 10);
            byte lb = (byte)(value);
            byte hb = (byte)(value / 256);
            // This is sent under CMD_Language, the command Read_Chiller_Target_High_Temp reads.
            Send_To_External_Device(ReadWriteEnum.Write, CmmdEnum.CMD_Language, new byte[] { lb, hb });
        }

        /// <summary>
        /// 读工控水冷机模块 低温阈值
        /// 定制方案
        /// </summary>
        /// <param name="mod"></param>
        public void Read_Chiller_Target_Low_Temp(ModuleEnum mod)
        {
            //固件V1.52或更高
            Send_To_External_Device(ReadWriteEnum.Read, CmmdEnum.CMD_Manufacturer_TimeLimit1);
        }

        /// <summary>
        /// 写工控水冷机模块 低温阈值
        /// 定制方案
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="value"></param>
        public void Write_Chiller_Target_Low_Temp(ModuleEnum mod, double value)
        {
            // The low-temperature threshold uses the same 15–50 ℃ range as the high one.
            if (value < 15)
            {
                value = 15;
            }
            else if (value > 50)
            {
                value = 50;
            }
            // For example, 15 ℃ scales to 150, which fits in one byte, so hb becomes 0.
            value = ALG.Round(value * 10);
            byte lb = (byte)(value);
            byte hb = (byte)(value / 256);
            // This is sent under CMD_Manufacturer_TimeLimit1, the command
            // Read_Chiller_Target_Low_Temp reads.
            Send_To_External_Device(ReadWriteEnum.Write, CmmdEnum.CMD_Manufacturer_TimeLimit1, new byte[] { lb, hb });
        }

        /// <summary>
        /// 读-工控机-除湿模块-运行状态
        /// 定制方案
        /// </summary>
        /// <param name="mod"></param>
        public void Read_Dehumidifier_Run_State(ModuleEnum mod)
        {
            // The request goes out only if one of the two MB_Version_Enable checks, with their
            // argument sets, or IsMFMC_35W accepts mod. Otherwise the method returns without
            // sending and without reporting anything to the caller.
            if (MB_Version_Enable(mod, 9, 0, 9) || MB_Version_Enable(mod, 11, 0, 11) || IsMFMC_35W(mod))//兼容2024定制MFMC
            {            
                Send_To_External_Device(ReadWriteEnum.Read, CmmdEnum.CMD_Manufacturer_TimeLimit2);                
            }
        }

        /// <summary>
        /// 读--工控机-除湿模块-当前温度
        /// 定制方案
        /// </summary>
        /// <param name="mod"></param>
        public void Read_Dehumidifier_Current_Temp(ModuleEnum mod)
        {
            // Same gate as Read_Dehumidifier_Run_State. The dehumidifier reads differ only in the
            // command code they send.
            if (MB_Version_Enable(mod, 9, 0, 9) || MB_Version_Enable(mod, 11, 0, 11) || IsMFMC_35W(mod))//兼容2024定制MFMC
            {
                Send_To_External_Device(ReadWriteEnum.Read, CmmdEnum.CMD_Manufacturer_TimeLimit3);
            }
        }

        /// <summary>
        /// 读--工控机-除湿模块-当前湿度
        /// 定制方案
        /// </summary>
        /// <param name="mod"></param>
        public void Read_Dehumidifier_Current_Humi(ModuleEnum mod)
        {
            // Same gate. The humidity reading uses CMD_Manufacturer_TimeLimit4.
            if (MB_Version_Enable(mod, 9, 0, 9) || MB_Version_Enable(mod, 11, 0, 11) || IsMFMC_35W(mod))//兼容2024定制MFMC
            {
                Send_To_External_Device(ReadWriteEnum.Read, CmmdEnum.CMD_Manufacturer_TimeLimit4);
            }
        }

        /// <summary>
        /// 读--工控机-除湿模块-当前露点温度
        /// 定制方案
        /// </summary>
        /// <param name="mod"></param>
        public void Read_Dehumidifier_Current_DewTemp(ModuleEnum mod)
        {
            // Same gate. The dew-point reading uses CMD_Manufacturer_TimeLimit5.
            if (MB_Version_Enable(mod, 9, 0, 9) || MB_Version_Enable(mod, 11, 0, 11) || IsMFMC_35W(mod))//兼容2024定制MFMC
            {
                Send_To_External_Device(ReadWriteEnum.Read, CmmdEnum.CMD_Manufacturer_TimeLimit5);
            }
        }

        /// <summary>
        /// 读--工控机-除湿模块-阈值露点温度
        /// 定制方案
        /// </summary>
        /// <param name="mod"></param>
        public void Read_Dehumidifier_Thr_DewTemp(ModuleEnum mod)
        {
            // This reads CMD_Manufacturer_Password1, the same command
            // Write_Dehumidifier_Thr_DewTemp writes.
            if (MB_Version_Enable(mod, 9, 0, 9) || MB_Version_Enable(mod, 11, 0, 11) || IsMFMC_35W(mod))//兼容2024定制MFMC
            {
                Send_To_External_Device(ReadWriteEnum.Read, CmmdEnum.CMD_Manufacturer_Password1);
            }
        }

        /// <summary>
        /// 设置-工控机-除湿模块-阈值露点温度
        /// 定制方案
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="value"></param>
        public void Write_Dehumidifier_Thr_DewTemp(ModuleEnum mod, double value)
        {
            // The gate is checked before any clamping. A rejected module sends nothing and leaves
            // the input untouched.
            if (MB_Version_Enable(mod, 9, 0, 9) || MB_Version_Enable(mod, 11, 0, 11) || IsMFMC_35W(mod))//兼容2024定制MFMC
            {
                // The dew-point threshold is held to 10–30 ℃, so the scaled value lies between 100
                // and 300.
                if (value < 10)
                {
                    value = 10;
                }
                else if (value > 30)
                {
                    value = 30;
                }
                // For example, 18.5 ℃ scales to 185, giving hb = 0. The upper limit, 300, gives hb
                // = 1 because 300 / 256 ≈ 1.17.
                value = ALG.Round(value * 10);
                byte lb = (byte)(value);
                byte hb = (byte)(value / 256);
                Send_To_External_Device(ReadWriteEnum.Write, CmmdEnum.CMD_Manufacturer_Password1, new byte[] { lb, hb });
            }

        }

        /// <summary>
        /// 读-工控机-除湿模块-报警
        /// 定制方案
        /// </summary>
        /// <param name="mod"></param>
        public void Read_Dehumidifier_Alarm(ModuleEnum mod)
        {
            // Same gate. Alarm state is read with CMD_Manufacturer_TimeLimit6.
            if (MB_Version_Enable(mod, 9, 0, 9) || MB_Version_Enable(mod, 11, 0, 11) || IsMFMC_35W(mod))//兼容2024定制MFMC
            {
                Send_To_External_Device(ReadWriteEnum.Read, CmmdEnum.CMD_Manufacturer_TimeLimit6);
            }
        }

        #endregion

        #region 读写变量
        public bool bWaveNew = true;
        public bool Read_SD = false;
        /// <summary>
        /// Convert.ToDateTime parses the string with the current culture's date rules.
        /// </summary>
        public DateTime DateTimeMCU1 = Convert.ToDateTime("2024/1/31");
        /// <summary>
        /// Holds one buf_Module per key, fourteen in all: ALL, MainCtrlBoard and Module_1 to
        /// Module_12. Each object is created here, so lookups on these keys never return null
        /// unless a value is replaced.
        /// </summary>
        public Dictionary<ModuleEnum, buf_Module> dic_Module = new Dictionary<ModuleEnum, buf_Module>() {
            { ModuleEnum.ALL,new buf_Module()},
            {ModuleEnum.MainCtrlBoard,new buf_Module()},
            { ModuleEnum.Module_1,new buf_Module()},
            { ModuleEnum.Module_2,new buf_Module()},
            { ModuleEnum.Module_3,new buf_Module()},
            { ModuleEnum.Module_4,new buf_Module()},
            { ModuleEnum.Module_5,new buf_Module()},
            { ModuleEnum.Module_6,new buf_Module()},
            { ModuleEnum.Module_7,new buf_Module()},
            { ModuleEnum.Module_8,new buf_Module()},
            { ModuleEnum.Module_9,new buf_Module()},
            { ModuleEnum.Module_10,new buf_Module()},
            { ModuleEnum.Module_11,new buf_Module()},
            { ModuleEnum.Module_12,new buf_Module()},
        };

        /// <summary>
        /// Holds two ints per key, both zero at start. The array is created once per key and can be
        /// changed in place without reassigning the entry.
        /// </summary>
        private Dictionary<ModuleEnum, int[]> dic_DueNum = new Dictionary<ModuleEnum, int[]> {
            { ModuleEnum.ALL,new int[2]},
            {ModuleEnum.MainCtrlBoard,new int[2]},
            { ModuleEnum.Module_1,new int[2]},
            { ModuleEnum.Module_2,new int[2]},
            { ModuleEnum.Module_3,new int[2]},
            { ModuleEnum.Module_4,new int[2]},
            { ModuleEnum.Module_5,new int[2]},
            { ModuleEnum.Module_6,new int[2]},
            { ModuleEnum.Module_7,new int[2]},
            { ModuleEnum.Module_8,new int[2]},
            { ModuleEnum.Module_9,new int[2]},
            { ModuleEnum.Module_10,new int[2]},
            { ModuleEnum.Module_11,new int[2]},
            { ModuleEnum.Module_12,new int[2]},
        };       
        /// <summary>
        /// Holds six nullable slots, all null until assigned. Null is therefore distinct from a
        /// stored zero.
        /// </summary>
        private int?[] time_Limit_Manf = new int?[6];

        /// <summary>
        /// 代理预警时间-备份
        /// </summary>
        private int?[] time_Limit_Agent = new int?[6];

        /// <summary>
        /// 代理预警时间开关
        /// </summary>
        private bool? accuracy_Agent = null;
        public bool init_FPGA_MB = false;

        /// <summary>
        /// 模块是否完成初始化标志
        /// true=完成
        /// </summary>
        public Dictionary<ModuleEnum, bool> dic_InitMod = new Dictionary<ModuleEnum, bool>() {
            { ModuleEnum.Module_1,false},
            { ModuleEnum.Module_2,false},
            { ModuleEnum.Module_3,false},
            { ModuleEnum.Module_4,false},
            { ModuleEnum.Module_5,false},
            { ModuleEnum.Module_6,false},
            { ModuleEnum.Module_7,false},
            { ModuleEnum.Module_8,false},
            { ModuleEnum.Module_9,false},
            { ModuleEnum.Module_10,false},
            { ModuleEnum.Module_11,false},
            { ModuleEnum.Module_12,false},
        };
        /// <summary>
        /// 绿灯亮灭标志
        /// </summary>
        public Dictionary<ModuleEnum, bool?> dic_ReadyFlag = new Dictionary<ModuleEnum, bool?>() {
            { ModuleEnum.ALL,null},
            {ModuleEnum.MainCtrlBoard,null},
            { ModuleEnum.Module_1,null},
            { ModuleEnum.Module_2,null},
            { ModuleEnum.Module_3,null},
            { ModuleEnum.Module_4,null},
            { ModuleEnum.Module_5,null},
            { ModuleEnum.Module_6,null},
            { ModuleEnum.Module_7,null},
            { ModuleEnum.Module_8,null},
            { ModuleEnum.Module_9,null},
            { ModuleEnum.Module_10,null},
            { ModuleEnum.Module_11,null},
            { ModuleEnum.Module_12,null},
        };
        /// <summary>
        /// Every version entry starts null. Code that reads an entry must allow for null until a
        /// VersionInfo is assigned to that key.
        /// </summary>
        public Dictionary<ModuleEnum, VersionInfo> dic_Ver_Hardware = new Dictionary<ModuleEnum, VersionInfo>() {
            { ModuleEnum.ALL,null},
            { ModuleEnum.MainCtrlBoard,null},
            { ModuleEnum.Module_1,null},
            { ModuleEnum.Module_2,null},
            { ModuleEnum.Module_3,null},
            { ModuleEnum.Module_4,null},
            { ModuleEnum.Module_5,null},
            { ModuleEnum.Module_6,null},
            { ModuleEnum.Module_7,null},
            { ModuleEnum.Module_8,null},
            { ModuleEnum.Module_9,null},
            { ModuleEnum.Module_10,null},
            { ModuleEnum.Module_11,null},
            { ModuleEnum.Module_12,null},
        };

        /// <summary>
        /// Same keys and null start as dic_Ver_Hardware, but kept as a separate dictionary.
        /// </summary>
        public Dictionary<ModuleEnum, VersionInfo> dic_Ver_FPGA = new Dictionary<ModuleEnum, VersionInfo>() {
            { ModuleEnum.ALL,null},
            {ModuleEnum.MainCtrlBoard,null},
            { ModuleEnum.Module_1,null},
            { ModuleEnum.Module_2,null},
            { ModuleEnum.Module_3,null},
            { ModuleEnum.Module_4,null},
            { ModuleEnum.Module_5,null},
            { ModuleEnum.Module_6,null},
            { ModuleEnum.Module_7,null},
            { ModuleEnum.Module_8,null},
            { ModuleEnum.Module_9,null},
            { ModuleEnum.Module_10,null},
            { ModuleEnum.Module_11,null},
            { ModuleEnum.Module_12,null},
        };

        /// <summary>
        /// Same keys and null start as dic_Ver_Hardware, but kept as a separate dictionary.
        /// </summary>
        public Dictionary<ModuleEnum, VersionInfo> dic_Ver_MCU = new Dictionary<ModuleEnum, VersionInfo>() {
            { ModuleEnum.ALL,null},
            {ModuleEnum.MainCtrlBoard,null},
            { ModuleEnum.Module_1,null},
            { ModuleEnum.Module_2,null},
            { ModuleEnum.Module_3,null},
            { ModuleEnum.Module_4,null},
            { ModuleEnum.Module_5,null},
            { ModuleEnum.Module_6,null},
            { ModuleEnum.Module_7,null},
            { ModuleEnum.Module_8,null},
            { ModuleEnum.Module_9,null},
            { ModuleEnum.Module_10,null},
            { ModuleEnum.Module_11,null},
            { ModuleEnum.Module_12,null},
        };
        /// <summary>
        /// A null entry means no machine type has been assigned for that key yet.
        /// </summary>
        public Dictionary<ModuleEnum, TypeEnum?> dic_MachineType = new Dictionary<ModuleEnum, TypeEnum?>() {
            { ModuleEnum.ALL,null},
            {ModuleEnum.MainCtrlBoard,null},
            { ModuleEnum.Module_1,null},
            { ModuleEnum.Module_2,null},
            { ModuleEnum.Module_3,null},
            { ModuleEnum.Module_4,null},
            { ModuleEnum.Module_5,null},
            { ModuleEnum.Module_6,null},
            { ModuleEnum.Module_7,null},
            { ModuleEnum.Module_8,null},
            { ModuleEnum.Module_9,null},
            { ModuleEnum.Module_10,null},
            { ModuleEnum.Module_11,null},
            { ModuleEnum.Module_12,null},
        };
        #endregion

        #region 采样值

        /// <summary>
        /// Creates thirteen row slots but no rows. Each buf_Current[i] is null until a double[] is
        /// assigned to it.
        /// </summary>
        public double[][] buf_Current = new double[13][];

        /// <summary>
        /// 防止高频读写波形
        /// </summary>
        public bool Init_Buf_Current { get; private set; } = false; 

        private bool testData = false;
        /// <summary>
        /// Same shape as buf_Current: thirteen row slots, each null until assigned.
        /// </summary>
        public double[][] buf_Temp = new double[13][];

        /// <summary>
        /// A lookup table whose values fall from the first entry to the last.
        /// </summary>
        private double[] thermistor_Array = new double[]
        {  //default 10k 3950
            336.6, 315.0, 295.0, 276.4, 259.0, 242.8, 227.8, 213.8, 200.6, 188.4, 177.0, 166.4, 156.6, 147.2, 138.5,
            130.4, 122.9, 115.8, 109.1, 102.9, 97.12, 91.66, 86.54, 81.72, 77.22, 72.98, 69.0, 65.26, 61.76, 58.46,
            55.34, 52.42, 49.66, 47.08, 44.64, 42.34, 40.16, 38.12, 36.2, 34.38, 32.66, 31.04, 29.5, 28.06, 26.68,
            25.4, 24.18, 23.02, 21.92, 20.88, 19.9, 18.97, 18.29, 17.26, 16.46, 15.71, 15.0, 14.32, 13.68, 13.07,
            12.49, 11.94, 11.42, 10.92, 10.45, 10.0, 9.574, 9.166, 8.778, 8.48, 8.058, 7.724, 7.404, 7.098, 6.808,
            6.532, 6.268, 6.015, 5.776, 5.546, 5.326, 5.118, 4.918, 4.726, 4.544, 4.368, 4.202, 4.042, 3.888, 3.742,
            3.602, 3.468, 3.34, 3.216, 3.098, 2.986, 2.878, 2.774, 2.674, 2.58, 2.488, 2.4, 2.316, 2.234, 2.158,
            2.082, 2.012, 1.942, 1.876, 1.813, 1.751, 1.693, 1.637, 1.582, 1.53, 1.48, 1.432, 1.385, 1.341, 1.298,
            1.256, 1.216, 1.178, 1.141, 1.105, 1.071, 1.038, 1.006, 0.975, 0.945, 0.916, 0.888, 0.862, 0.836, 0.811,
            0.787, 0.764, 0.741, 0.72, 0.699, 0.679, 0.659, 0.64, 0.622, 0.605, 0.588, 0.5714, 0.5556, 0.5402, 0.5252,
            0.5108, 0.4968, 0.4832, 0.4702, 0.4574, 0.4452, 0.4334, 0.4218, 0.4106, 0.3998, 0.3894};

        /// <summary>
        /// An alternative table with its own values, also falling from the first entry to the last,
        /// kept apart from thermistor_Array.
        /// </summary>
        private double[] thermistor_Array_45W = new double[]
        {
            203.75,192.22,184.427,171.32,161.854,152.984,144.67,136.874,
            129.559,122.694,116.247,110.189,104.494,99.137,94.096,
            89.35,84.877,80.662,76.687,72.935,69.394,66.049,62.888,
            59.9,57.073,54.398,51.866,49.468,47.196,45.042,43,
            41.062,39.224,37.479,35.822,34.247,32.751,31.329,29.977,
            28.691,27.513,26.303,25.195,24.139,23.134,22.176,21.263,
            20.392,19.562,18.771,18.016,17.295,16.607,15.95,15.323,
            14.724,14.151,13.604,13.081,12.581,12.103,11.646,11.208,10.789,
            10.389,10,9.637,9.285,8.948,8.624,8.315,8.018,7.733,
            7.459,7.197,6.946,6.704,6.473,6.25,6.036,5.831,5.634,
            5.444,5.262,5.087,4.918,4.756,4.601,4.451,4.306,4.168,4.034,3.905,
            3.781,3.662,3.546,3.436,3.329,3.226,3.126,3.03,2.938,2.849,2.763,
            2.68,2.6,2.522,2.448,2.376,2.306,2.239,2.174,2.111,2.05,1.992,
            1.935,1.88,1.827,1.776,1.726,1.678,1.632,1.587,1.543,1.501,1.461,
            1.421,1.383,1.346,1.31,1.275,1.242,1.209,1.178,1.147,1.118,1.089,
            1.061,1.034,1.008,0.983,0.958,0.934,0.911,0.888,0.867,0.846,0.825,
            0.805,0.786,0.767,0.749,0.731,0.714,0.698,0.681,0.666,0.651,0.636,
            0.621,0.607
        };

        /// <summary>
        /// Main control board alarm counts are kept in this single object of its own type.
        /// alarmTimes, by contrast, has no MainCtrlBoard key.
        /// </summary>
        public MainBoard_AlarmTimes mainBoard_AlarmTimes = new MainBoard_AlarmTimes();


        /// <summary>
        /// Has ALL and Module_1 to Module_12. A MainCtrlBoard lookup through the indexer throws
        /// KeyNotFoundException.
        /// </summary>
        public Dictionary<ModuleEnum, AlarmTimes> alarmTimes = new Dictionary<ModuleEnum, AlarmTimes>()
        {
             { ModuleEnum.ALL,new AlarmTimes()},
            { ModuleEnum.Module_1, new AlarmTimes()},
            { ModuleEnum.Module_2, new AlarmTimes()},
            { ModuleEnum.Module_3, new AlarmTimes()},
            { ModuleEnum.Module_4, new AlarmTimes()},
            { ModuleEnum.Module_5, new AlarmTimes()},
            { ModuleEnum.Module_6, new AlarmTimes()},
            { ModuleEnum.Module_7, new AlarmTimes()},
            { ModuleEnum.Module_8, new AlarmTimes()},
            { ModuleEnum.Module_9, new AlarmTimes()},
            { ModuleEnum.Module_10, new AlarmTimes()},
            { ModuleEnum.Module_11, new AlarmTimes()},
            { ModuleEnum.Module_12, new AlarmTimes()},
        };

        /// <summary>
        /// FPGA里智能报警报红-传感器1，2  报红灯-智能报警开关
        /// </summary>
        public bool isEnable_Smart_Alarm_Red = false;

        /// <summary>
        /// FPGA里智能报警报红-Alarm2信号 软件上报警传感器类，是Alarm2的报警具体源头
        /// </summary>
        private bool isEnable_Alarm2_Red = true;
        /// <summary>
        /// MainBoard报OrangeA-Alarm2信号 软件上报警传感器类，是Alarm2的报警具体源头
        /// </summary>
        private bool isEnable_Alarm2_Orange = false;

        /// <summary>
        /// MainBoard报OrangeB-预警信号
        /// </summary>
        private bool isEnable_Early_Warning = false;

        public bool isOuterLine_EN = false;

        public bool isOuterLine_PWM = false;

        public bool isOuterLine_10Vol = false;

        public bool isOuterLine_Ctrl = false;

        private int errorTime_SN = 0;

        /// <summary>
        /// Starts as an empty string until a receive time is stored.
        /// </summary>
        public string last_TimeStr_Receive_Checked = "";
        #endregion
     
        public int maxAlarmTimes = 3;

        /// <summary>
        /// Stays null until a control mode is assigned, so null is distinct from every CtrlModeEnum
        /// value.
        /// </summary>
        public CtrlModeEnum? ctrlMode_Fpga = null;
        private int monthDelay = 200;
        private int pwdDelay = 500;

        /// <summary>
        /// These three flags use null for "not known yet", separate from false.
        /// </summary>
        public bool? inner_Power = null;
        public bool? inner_PWM = null;
        public bool? inner_Enable = null;


        /// <summary>
        /// Created with default port settings and not opened. Port name and settings must be set
        /// before Open.
        /// </summary>
        public SerialPort sp = new SerialPort();
        /// <summary>
        /// Starts empty. bufLen and ClearBuf both depend on its contents.
        /// </summary>
        private List<packageBreaker> list_pkgBreaker = new List<packageBreaker>();
        public bool Connected = false;

        public bool isAge = false;
        /// <summary>
        /// Reads only the first packageBreaker. If the list is empty, this property throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public int bufLen { get { return list_pkgBreaker[0].bufLen; } }
        private ModuleEnum? _selectedMod = null;
        public DateTime? dt_SelectedMod = null;
        private GroupEnum _myGroup = GroupEnum.Mid_Power_中功率;
        /// <summary>
        /// Clears every packageBreaker in the list. Null entries are skipped rather than causing an
        /// exception.
        /// </summary>
        public void ClearBuf()
        {
            foreach (packageBreaker pkg in list_pkgBreaker)
            { if (pkg != null) { pkg.Clear(); } }
        }

        public bool roundSend = false;
        object obj = new object();
        public bool switchingMod = false;
        public bool importing_and_Exporting = false;

        private bool window_Loading = false;
        public bool Listening = false;

        private bool closing = false;
        /// <summary>
        /// Starts empty, and selectedUser starts null.
        /// </summary>
        private List<User> userList = new List<User>();
        private bool isExit = false;
        public bool singleServer = true;
        private User selectedUser = null;
        /// <summary>
        /// Holds 255 counters each for receive and send, so valid indices run from 0 to 254.
        /// </summary>
        private int[] times_Receive = new int[255];
        private int[] times_Send = new int[255];
        private byte? singleByte = null;


        /// <summary>
        /// 数据发送队列
        /// </summary>
        Queue<byte[]> queue_Pkg = new Queue<byte[]>();
        /// <summary>
        /// 重发次数
        /// </summary>
        int reSendTimes = 0;
        /// <summary>
        /// Both timestamp lists start empty. reSendTimes beside them starts at zero.
        /// </summary>
        List<DateTime> list_Send_Time = new List<DateTime>();
        List<DateTime> list_Resend_Time = new List<DateTime>();       
        public bool IsTcpClient = false;       
        public string last_TimeStr_Receive_Unchecked = "";
        /// <summary>
        /// Sends 22 requests in a fixed order: four alarm reads to the main board, then three each
        /// of firmware version, type and PN. Within each kind, the main board requests come before
        /// the ALL requests.
        /// </summary>
        public void TestConnect0()
        {
            // The alarm read goes to MainCtrlBoard only, four times.
            for (int i = 0; i < 4; i++)
            {
                Read_Alarm_Value(ModuleEnum.MainCtrlBoard);
            }
            // One count is shared by all six loops below, so changing it changes all of them
            // together, for 18 requests at its value of 3.
            int times = 3;

            for (int i = 0; i < times; i++)
            {
                Read_FirmwareVersion(ModuleEnum.MainCtrlBoard);
            }
            for (int i = 0; i < times; i++)
            {
                // Firmware version requests to ALL come only after all of the main board ones.
                Read_FirmwareVersion(ModuleEnum.ALL);
            }
            for (int i = 0; i < times; i++)
            {
                Read_Type(ModuleEnum.MainCtrlBoard);
            }
            for (int i = 0; i < times; i++)
            {
                // Type requests follow the same pattern: main board first, then ALL.
                Read_Type(ModuleEnum.ALL);
            }
            for (int i = 0; i < times; i++)
            {
                Read_PN(ModuleEnum.MainCtrlBoard);
            }
            for (int i = 0; i < times; i++)
            {
                // The PN reads to ALL are the last requests of the burst.
                Read_PN(ModuleEnum.ALL);
            }
        }     
    }
}
