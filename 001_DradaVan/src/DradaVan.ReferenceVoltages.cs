/*
 * Keeps per-module version, G3/G4 and machine-subtype state, and sends read and write commands
 * through CombineCmd for power, control mode, red light, reference voltages, power calibration and
 * alarms. Replies are decoded in Receive_Members, which stores each value in the dic_Module cache
 * before raising the matching event. Reference voltages travel as a 12-bit count for 0–5 V, sent
 * low byte first. Several command codes mean something else on other boards, so reads of those
 * codes are first recorded by Read_Pending. Receive_Members decodes such a reply only when
 * Take_Pending finds and removes the matching record; otherwise it returns false, meaning the
 * reply was not handled here.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DradaVan
{
    public partial class DradaVan
    {
        #region 主程序（004/006）使用的版本、机型数据
        /// <summary>
        /// 数值版本：[1] FPGA 版本，[2] MCU 版本（由版本应答填写）
        /// </summary>
        public Dictionary<ModuleEnum, double?[]> dic_Version = Enum.GetValues(typeof(ModuleEnum)).Cast<ModuleEnum>().Distinct().ToDictionary(m => m, m => new double?[3]);
        /// <summary>
        /// 文本版本（新格式版本才有）：[1] FPGA 版本，[2] MCU 版本
        /// </summary>
        public Dictionary<ModuleEnum, string[]> dic_VersionStr = Enum.GetValues(typeof(ModuleEnum)).Cast<ModuleEnum>().Distinct().ToDictionary(m => m, m => new string[3]);
        /// <summary>
        /// G4 模块：true，G3 模块：false，未知：null（Get_G3_or_G4 填写）
        /// </summary>
        public Dictionary<ModuleEnum, bool?> dic_G4_Flag = Enum.GetValues(typeof(ModuleEnum)).Cast<ModuleEnum>().Distinct().ToDictionary(m => m, m => (bool?)null);
        /// <summary>
        /// 3000W 机型的子类型，未知为 null
        /// </summary>
        public Dictionary<ModuleEnum, MFSC_3000W_Type?> dic_MFSC_3000W = Enum.GetValues(typeof(ModuleEnum)).Cast<ModuleEnum>().Distinct().ToDictionary(m => m, m => (MFSC_3000W_Type?)null);
        /// <summary>
        /// 主程序正在重新读取全部信息
        /// </summary>
        public bool ReLoading = false;

        public enum MFSC_3000W_Type
        {
            Pac1Pfc4,
            MFSC_V2,
            _3000W,
            Server,
            Client,
            MFSC_3000W_C,
            MFSC_3000W_D,
            MFSC_6000W_C,
            MFSC_3000W_25W,
            HPN_WF80,
        }
        #endregion

        #region 事件
        public event dReceive_Double CallBack_Firmware_Version;
        public event dReceive_Double CallBack_FPGA_Version;
        public event dNoParam Init_FPGA_MB_CallBack;
        // 进水/出水温度及其报警：仓库中没有任何指令或应答带有这些值，目前不会触发
        public event dReceive_WBT CallBack_WBT_Inlet;
        public event dReceive_WBT CallBack_WBT_Outlet;
        public event dReceive_WBT CallBack_SeedWBT_Inlet;
        public event dReceive_WBT CallBack_SeedWBT_Outlet;
        public event dReceive_Bool CallBack_Alarm_WBT_Inlet;
        public event dReceive_Bool CallBack_Alarm_WBT_Outlet;
        public event dReceive_Bool CallBack_Alarm_SeedWBT_Inlet;
        public event dReceive_Bool CallBack_Alarm_SeedWBT_Outlet;
        // QBH 持续高温报警：主控报警字的各位都已有含义，没有带此报警的应答，目前不会触发
        public event dReceive_Bool CallBack_Alarm_QBH_Continuous_High_Temp;

        /// <summary>
        /// These delegates carry the connection's port string instead of a ModuleEnum, so in server
        /// mode each connection is reported separately.
        /// </summary>
        public delegate void dReceive_Int32_OtherTcp(string port, int value);
        public delegate void dReceive_Bool_OtherTcp(string port, bool value);
        /// <summary>
        /// TCP 服务器模式：各个连接的 GPRS 信号强度
        /// </summary>
        public event dReceive_Int32_OtherTcp CallBack_Signal_Strength;
        /// <summary>
        /// TCP 服务器模式：各个连接的激光器是否有报警
        /// </summary>
        public event dReceive_Bool_OtherTcp CallBack_TCP_Alarming;
        #endregion

        #region 版本
        /// <summary>
        /// 版本区间（含两端），如 (mod, 9.00, 9.99) = 9.00 ~ 9.99
        /// </summary>
        public bool MB_Version_Enable(ModuleEnum mod, double from, double to)
        {
            // Each bound is split into an integer part and a hundredths part, so 9.00–9.99 becomes
            // (9, 0)–(9, 99) and 9.05 becomes major 9, minor 5. Anything finer than hundredths is
            // lost in that split.
            return MB_Version_Enable(mod, (int)from, Ver_Minor(from), (int)to, Ver_Minor(to));
        }

        public bool G3_Version_Enable(ModuleEnum mod, double from, double to)
        {
            return G3_Version_Enable(mod, (int)from, Ver_Minor(from), (int)to, Ver_Minor(to));
        }

        /// <summary>
        /// Multiplies the fractional part by 100 and passes it through ALG.Round rather than
        /// truncating, so a fraction stored slightly below its decimal value still gives the
        /// intended minor number.
        /// </summary>
        static int Ver_Minor(double ver)
        {
            return (int)ALG.Round((ver - (int)ver) * 100);
        }

        /// <summary>
        /// Does the reverse of Ver_Minor: major 9 with minor 5 gives 9.05, rounded to two decimals.
        /// A minor number of 100 or more carries into the integer part, so minor 120 adds 1.20.
        /// </summary>
        static double Ver_Double(VersionInfo ver)
        {
            return Math.Round(ver.Ver_Major + ver.Ver_Minor / 100.0, 2);
        }

        /// <summary>
        /// 版本应答：填写 dic_Version/dic_VersionStr（index 1 = FPGA, 2 = MCU），并通知数值版本
        /// </summary>
        void Receive_Version(ModuleEnum mod, int index, VersionInfo ver)
        {
            // Index 1 is the FPGA slot and any other index is treated as MCU; slot 0 of the
            // three-element arrays is never written here.
            dic_Version[mod][index] = Ver_Double(ver);
            // Old-format versions leave the text slot null, so only the numeric value describes
            // them.
            dic_VersionStr[mod][index] = ver.IsNewFormat() ? ver.ToString() : null;
            // Only index 1 goes to the FPGA event; every other index is reported through the
            // firmware event.
            dReceive_Double callBack = index == 1 ? CallBack_FPGA_Version : CallBack_Firmware_Version;
            if (callBack != null)
                callBack(mod, Ver_Double(ver));
        }

        /// <summary>
        /// 物料号以 20 开头的机型
        /// </summary>
        public bool IsPN20(ModuleEnum mod)
        {
            // A null PN counts as not starting with 20.
            return dic_Module[mod].PN != null && dic_Module[mod].PN.StartsWith("20");
        }

        /// <summary>
        /// 判断模块是 G3 还是 G4：机型已知时直接填写 dic_G4_Flag（G4 机型名带 _G4_），否则先读机型
        /// </summary>
        public void Get_G3_or_G4(ModuleEnum mod)
        {
            // While the machine type is unknown, this only sends a type read and dic_G4_Flag stays
            // null. The method must be called again once dic_MachineType is filled.
            if (dic_MachineType[mod] == null)
            {
                Read_Type(mod);
                return;
            }
            // Decides by looking for "_G4_" in the enum value's name text.
            dic_G4_Flag[mod] = dic_MachineType[mod].ToString().Contains("_G4_");
        }
        #endregion

        #region 功率、出光模式、红光、开关标志
        public void Read_Pout(ModuleEnum mod)
        {
            CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_Pout);
        }

        /// <summary>
        /// 设置功率 0~100 %
        /// </summary>
        public void Write_Pout(ModuleEnum mod, int value)
        {
            // Clamping keeps the byte cast from wrapping: -5 is sent as 0 and 150 is sent as 100.
            if (value < 0) { value = 0; }
            if (value > 100) { value = 100; }

            CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_Pout, (byte)value);
        }

        /// <summary>
        /// 控制模式：ON = 内控，OFF = 外控
        /// </summary>
        public void Write_Mode_Switch(ModuleEnum mod, SwitchEnum value)
        {
            // The enum value is sent directly as the data byte.
            CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_Mode_Switch, (byte)value);
        }

        public void Write_Red_Switch(ModuleEnum mod, SwitchEnum value)
        {
            CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_Red_Switch, (byte)value);
        }

        /// <summary>
        /// 读取 SIM 工作状态标志位（Write_Simulation_Ctrl 写入的开关）
        /// </summary>
        public void Read_Switch_Flag(ModuleEnum mod)
        {
            CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_SIM_Ctrl);
        }
        #endregion

        #region 参考电压（VRef）
        // 0~5V 对应 12 位 0~4095，小端两字节（同 Write_3000B_Back_VRef）
        static byte[] VRef_To_Bytes(double value)
        {
            // Out-of-range inputs are clamped, so -1 V is sent as 0 V and 7 V as 5 V.
            if (value < 0) { value = 0; }
            if (value > 5) { value = 5; }
            // Scales to a 12-bit count: 1.0 V gives 1.0 × 4095 / 5 = 819, and 5 V gives 4095.
            double value_2 = ALG.Round((value * 4095) / 5);
            // The low byte comes first, then the count divided by 256 (819 / 256 gives a high byte
            // of 3).
            return new byte[] { (byte)value_2, (byte)(value_2 / 256) };
        }

        static double Bytes_To_VRef(byte[] data)
        {
            // Reassembles low + high × 256, then scales back and rounds to two decimals, so a
            // count of 819 reads as 1.00 V. A one-byte reply is taken as the low byte alone.
            return ALG.Round((data[0] + (data.Length > 1 ? data[1] * 256 : 0)) * 5 / 4095.0, 2);
        }

        // 同一指令码在别的板上另有含义（0x32、0x36、0x45~0x49、0x53、0x62、0x79、0xc3）：记下本类的读请求，应答按请求解释
        readonly HashSet<int> pending_Reads = new HashSet<int>();

        void Read_Pending(ModuleEnum mod, CmmdEnum cmd)
        {
            lock (pending_Reads)
            {
                // The record is added before the command goes out, so a reply cannot arrive before
                // its record exists. Because this is a set, two reads of the same code before a
                // reply leave only one record.
                pending_Reads.Add((int)mod << 8 | (int)cmd);
            }
            CombineCmd(mod, ReadWriteEnum.Read, cmd);
        }

        bool Take_Pending(ModuleEnum mod, byte cmd)
        {
            lock (pending_Reads)
            {
                // Remove both tests for the record and consumes it, so each recorded read claims
                // exactly one reply.
                return pending_Reads.Remove((int)mod << 8 | cmd);
            }
        }

        /// <summary>
        /// 正向参考电压 1~5（1 = CMD_Forward_VRef，2~5 = CMD_Forward2_VRef ~ CMD_Forward5_VRef）
        /// </summary>
        static CmmdEnum Forward_VRef_Cmd(int refNo)
        {
            // Numbers 1 and below map to the first reference. Numbers 2–5 are offsets from
            // CMD_Forward2_VRef (3 gives CMD_Forward2_VRef + 1), which assumes those four codes
            // are consecutive.
            return refNo <= 1 ? CmmdEnum.CMD_Forward_VRef : (CmmdEnum)((int)CmmdEnum.CMD_Forward2_VRef + refNo - 2);
        }

        public void Read_Forward_VRef(ModuleEnum mod, int refNo = 1)
        {
            // Reference 1 is sent without a pending record because its reply is decoded in
            // Receive_Members' first switch without any check. References 2–5 need the record.
            if (refNo <= 1)
                CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_Forward_VRef);
            else
                Read_Pending(mod, Forward_VRef_Cmd(refNo));
        }

        public void Write_Forward_VRef(ModuleEnum mod, double value)
        {
            // The two-argument overload writes reference 1.
            Write_Forward_VRef(mod, 1, value);
        }

        public void Write_Forward_VRef(ModuleEnum mod, int refNo, double value)
        {
            CombineCmd(mod, ReadWriteEnum.Write, Forward_VRef_Cmd(refNo), VRef_To_Bytes(value));
        }

        public void Read_Red_VRef(ModuleEnum mod)
        {
            CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_Red_VRef);
        }

        public void Write_Red_VRef(ModuleEnum mod, double value)
        {
            CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_Red_VRef, VRef_To_Bytes(value));
        }

        public void Read_Iover_VRef(ModuleEnum mod)
        {
            // Unlike CMD_Iover_VRef_PA, this code is read through a pending record, and its reply
            // is decoded only if that record exists.
            Read_Pending(mod, CmmdEnum.CMD_Iover_VRef);
        }

        public void Write_Iover_VRef(ModuleEnum mod, double value)
        {
            CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_Iover_VRef, VRef_To_Bytes(value));
        }

        public void Read_Iover_VRef_PA(ModuleEnum mod)
        {
            CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_Iover_VRef_PA);
        }

        public void Write_Iover_VRef_PA(ModuleEnum mod, double value)
        {
            CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_Iover_VRef_PA, VRef_To_Bytes(value));
        }

        public void Read_10Percent_VRef(ModuleEnum mod)
        {
            Read_Pending(mod, CmmdEnum.CMD_10Percent_VRef);
        }

        public void Write_10Percent_VRef(ModuleEnum mod, double value)
        {
            CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_10Percent_VRef, VRef_To_Bytes(value));
        }

        public void Read_Back_VRef(ModuleEnum mod)
        {
            Read_Pending(mod, CmmdEnum.CMD_BackLight_VRef);
        }

        public void Write_Back_VRef(ModuleEnum mod, double value)
        {
            Write_Back_VRef(mod, value, false);
        }

        public void Read_Bwd_no_load_Volt(ModuleEnum mod)
        {
            Read_Pending(mod, CmmdEnum.CMD_Bwd_no_load_Volt);
        }

        public void Write_Bwd_no_load_Volt(ModuleEnum mod, double value)
        {
            Write_Bwd_no_load_Volt(mod, value, false);
        }
        #endregion

        #region 功率校准
        public void Read_Ex_Pwr_Calibration(ModuleEnum mod)
        {
            CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_Pwr_Calibration_Outer);
        }

        public void Write_Ex_Pwr_Calibration(ModuleEnum mod, int value)
        {
            // Byte_Value clamps, so 300 is sent as 255 and -1 as 0.
            CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_Pwr_Calibration_Outer, Byte_Value(value));
        }

        public void Read_In_Pwr_Calibration(ModuleEnum mod)
        {
            CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_Pwr_Calibration_Inner);
        }

        public void Write_In_Pwr_Calibration(ModuleEnum mod, int value)
        {
            CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_Pwr_Calibration_Inner, Byte_Value(value));
        }

        public void Read_EX_Pwr_Display_Calibration(ModuleEnum mod)
        {
            Read_Pending(mod, CmmdEnum.CMD_EX_Pwr_Display_Calibration);
        }

        public void Write_EX_Pwr_Display_Calibration(ModuleEnum mod, int percent)
        {
            CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_EX_Pwr_Display_Calibration, Byte_Value(percent));
        }

        // 单字节数值（缓存 buf_Module.Pwr_Calibration_Outer/Inter/EX_Pwr_Display_Calibration 为 byte）
        static byte Byte_Value(int value)
        {
            if (value < 0) { value = 0; }
            if (value > byte.MaxValue) { value = byte.MaxValue; }
            return (byte)value;
        }
        #endregion

        #region G4 电源报警、GPRS 信号强度
        /// <summary>
        /// G4 模块的电源报警（同 3000B 电源报警指令，不限 FPGA 模块）
        /// </summary>
        public void Read_G4_PS_Alarm(ModuleEnum mod)
        {
            // This reuses the 3000B power-alarm code through a pending record. Receive_Members
            // then passes the reply to Receive_FPGA for any module, not only FPGA ones.
            Read_Pending(mod, CmmdEnum.CMD_3000B_PS_Alarm);
        }

        /// <summary>
        /// TCP 服务器模式：向指定连接读取 GPRS 信号强度（应答 CallBack_Signal_Strength）
        /// </summary>
        public void Read_GPRS_SignalStrength(string port, ModuleEnum mod)
        {
            // The port-addressed overload takes the module as a raw byte and sends no data.
            CombineCmd(port, (byte)mod, ReadWriteEnum.Read, CmmdEnum.CMD_GPRS_SignalStrength, null);
        }
        #endregion

        #region 应答
        /// <summary>
        /// TCP 服务器模式：每个连接（选中与否）的信号强度和报警状态
        /// </summary>
        void Receive_TCP_User(string port, byte cmd, byte[] data)
        {
            // An empty reply is ignored. Otherwise the signal strength is the first byte, and the
            // alarm flag is true if any byte is non-zero, so {0, 0, 4} reports an alarm.
            if (data.Length == 0)
                return;
            if (cmd == (byte)CmmdEnum.CMD_GPRS_SignalStrength && CallBack_Signal_Strength != null)
                CallBack_Signal_Strength(port, data[0]);
            if ((cmd == (byte)CmmdEnum.CMD_Alarm || cmd == (byte)CmmdEnum.CMD_MainCtrlBoard_Alarm) && CallBack_TCP_Alarming != null)
                CallBack_TCP_Alarming(port, data.Any(b => b != 0));
        }

        /// <summary>
        /// 本文件各读指令的应答；已处理返回 true
        /// </summary>
        bool Receive_Members(ModuleEnum mod, byte cmd, byte[] data)
        {
            // These codes have a single meaning, so their replies are decoded without checking
            // pending_Reads.
            switch ((CmmdEnum)cmd)
            {
                case CmmdEnum.CMD_Forward_VRef:
                    dic_Module[mod].Fwd_Ref1 = Bytes_To_VRef(data);
                    if (CallBack_Forward_VRef != null)
                        CallBack_Forward_VRef(mod, Bytes_To_VRef(data));
                    return true;
                case CmmdEnum.CMD_Red_VRef:
                    dic_Module[mod].Red_Ref = Bytes_To_VRef(data);
                    if (CallBack_Red_VRef != null)
                        CallBack_Red_VRef(mod, Bytes_To_VRef(data));
                    return true;
                case CmmdEnum.CMD_Iover_VRef_PA:
                    dic_Module[mod].Curr_Ref_PA = Bytes_To_VRef(data);
                    if (CallBack_Iover_VRef_PA != null)
                        CallBack_Iover_VRef_PA(mod, Bytes_To_VRef(data));
                    return true;
                // This writes the same cache field and raises the same event as the pending
                // CMD_Bwd_no_load_Volt case.
                case CmmdEnum.CMD_3000B_Bwd_no_load_Volt:
                    // FPGA 模块的空载电压, 格式同 CMD_Bwd_no_load_Volt
                    dic_Module[mod].Bwd_no_load_Volt = Bytes_To_VRef(data);
                    if (CallBack_Bwd_no_load_Volt != null)
                        CallBack_Bwd_no_load_Volt(mod, Bytes_To_VRef(data));
                    return true;
                case CmmdEnum.CMD_Pwr_Calibration_Outer:
                case CmmdEnum.CMD_Pwr_Calibration_Inner:
                    // FPGA 模块上是 MO/PA 功率校准（Read_3000B_Pwr_Calibration_MO/PA）
                    if (IsFPGA(mod))
                        return false;
                    if (cmd == (byte)CmmdEnum.CMD_Pwr_Calibration_Outer)
                    {
                        // Both calibrations are one byte, taken from data[0].
                        dic_Module[mod].Pwr_Calibration_Outer = data[0];
                        if (CallBack_Pwr_Calibration_Outer != null)
                            CallBack_Pwr_Calibration_Outer(mod, data[0]);
                    }
                    else
                    {
                        dic_Module[mod].Pwr_Calibration_Inter = data[0];
                        if (CallBack_Pwr_Calibration_Inner != null)
                            CallBack_Pwr_Calibration_Inner(mod, data[0]);
                    }
                    return true;
            }

            // Any other code is decoded only if a matching read was recorded, and that record is
            // consumed here. A reply no read asked for returns false.
            if (!Take_Pending(mod, cmd))
                return false;

            // The voltage is decoded once for every case below; the alarm, power AD and
            // display-calibration cases ignore it and read data themselves.
            double value = Bytes_To_VRef(data);
            switch ((CmmdEnum)cmd)
            {
                case CmmdEnum.CMD_Iover_VRef:
                    dic_Module[mod].Curr_Ref = value;
                    if (CallBack_Iover_VRef != null)
                        CallBack_Iover_VRef(mod, value);
                    break;
                case CmmdEnum.CMD_10Percent_VRef:
                    dic_Module[mod]._10Percent_Ref = value;
                    if (CallBack_10Percent_VRef != null)
                        CallBack_10Percent_VRef(mod, value);
                    break;
                case CmmdEnum.CMD_Forward2_VRef:
                    dic_Module[mod].Fwd_Ref2 = value;
                    if (CallBack_Forward_VRef2 != null)
                        CallBack_Forward_VRef2(mod, value);
                    break;
                case CmmdEnum.CMD_Forward3_VRef:
                    dic_Module[mod].Fwd_Ref3 = value;
                    if (CallBack_Forward_VRef3 != null)
                        CallBack_Forward_VRef3(mod, value);
                    break;
                case CmmdEnum.CMD_Forward4_VRef:
                    dic_Module[mod].Fwd_Ref4 = value;
                    if (CallBack_Forward_VRef4 != null)
                        CallBack_Forward_VRef4(mod, value);
                    break;
                case CmmdEnum.CMD_Forward5_VRef:
                    dic_Module[mod].Fwd_Ref5 = value;
                    if (CallBack_Forward_VRef5 != null)
                        CallBack_Forward_VRef5(mod, value);
                    break;
                case CmmdEnum.CMD_BackLight_VRef:
                    dic_Module[mod].Bwd_Ref = value;
                    if (CallBack_Back_VRef != null)
                        CallBack_Back_VRef(mod, value);
                    break;
                case CmmdEnum.CMD_Bwd_no_load_Volt:
                    dic_Module[mod].Bwd_no_load_Volt = value;
                    if (CallBack_Bwd_no_load_Volt != null)
                        CallBack_Bwd_no_load_Volt(mod, value);
                    break;
                // This returns Receive_FPGA's result instead of true.
                case CmmdEnum.CMD_3000B_PS_Alarm:
                    // 电源报警字，解释同 FPGA 模块
                    return Receive_FPGA(mod, cmd, data);
                case CmmdEnum.CMD_TLD3:
                    // FPGA 模块的功率 AD（Read_3000B_Power_AD；同码的 PD7 由 Receive 处理）
                    dic_Module[mod].Power_AD = ArrayToInt(data);
                    if (CallBack_Power_AD != null)
                        CallBack_Power_AD(mod, ArrayToInt(data));
                    break;
                case CmmdEnum.CMD_EX_Pwr_Display_Calibration:
                    // The display calibration is one byte, matching Byte_Value on the write side.
                    dic_Module[mod].EX_Pwr_Display_Calibration = data[0];
                    if (CallBack_EX_Pwr_Display_Calibration != null)
                        CallBack_EX_Pwr_Display_Calibration(mod, data[0]);
                    break;
            }
            // A pending code that matches no case still ends here: its record has been consumed
            // and the reply is reported as handled.
            return true;
        }
        #endregion
    }
}
