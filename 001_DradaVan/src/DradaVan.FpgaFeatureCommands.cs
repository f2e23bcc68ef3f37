/*
 * Builds read and write commands for per-module FPGA features, each named by a CmmdEnum code and
 * sent for the given ModuleEnum. Read methods send a null payload. Write methods clamp the
 * caller's value to a fixed range, scale it to an integer count and pack it into one or more
 * bytes, putting the count divided by 256 in the byte after the first. Some features are checked
 * first, by an Is_Func_Valid_ method or a type predicate, and return without sending when the
 * check fails; the others send unconditionally. Commands go out through Send_3000B, through
 * CombineCmd directly, or through Send_FPGA_S, which checks IsFPGA_S before calling CombineCmd.
 */
using System.Management;
using System.Net.Sockets;

namespace DradaVan
{
    public partial class DradaVan
    {
        /// <summary>
        /// Returns true as soon as any Version_Enable call matches, using two overloads: one takes
        /// four integers plus a list of types, and the other takes only a type array. No caller in
        /// this file uses this check, unlike the maintenance and low-temperature checks, which gate
        /// their own read and write methods.
        /// </summary>
        public bool Is_Func_Valid_Power_Calibration(ModuleEnum mod) // bit0,power cali
        {
            if (Version_Enable(mod, 0, 30, 6, 30, TypeEnum.MFSC_3000W, TypeEnum.MFSC_4000W, TypeEnum.MFSC_3000X, TypeEnum.MFSC_2000X, TypeEnum.MFSC_2000X_G3_6, TypeEnum.MFSC_2000W_G3_6, TypeEnum.MFSC_3000X_G2_1) ||
                Version_Enable(mod, 2, 7, 9, 7, TypeEnum.MFSC_5000W, TypeEnum.MFSC_6000W) ||
                Version_Enable(mod, 3, 0, int.MaxValue, int.MaxValue, TypeEnum.MFSC_S1500W, TypeEnum.MFSC_S2000H) ||
                Version_Enable(mod, 5, 0, 6, 0, TypeEnum.MFSC_2000H, TypeEnum.MFSC_3000H, TypeEnum.MFSC_4000H, TypeEnum.MFSC_2000W_Global, TypeEnum.MFSC_3000W_Global, TypeEnum.MFSC_4000W_Global, TypeEnum.MFSC_5000W_Global, TypeEnum.MFSC_6000W_Global) ||
                Version_Enable(mod, 1, 0, 2, 0, TypeEnum.MFSC_5000H, TypeEnum.MFSC_6000H) ||
                Version_Enable(mod, new TypeEnum[] { TypeEnum.MFSC_2000X_G4_0, TypeEnum.MFSC_3000X_G4_0, TypeEnum.MFSC_4000X_G4_0 }) ||
                Version_Enable(mod, new TypeEnum[] { TypeEnum.MFSC_2000X_G4_1, TypeEnum.MFSC_3000X_G4_1, TypeEnum.MFSC_4000X_G4_1 }) ||
                Version_Enable(mod, new TypeEnum[] { TypeEnum.MFSC_3000X_G4_2, TypeEnum.MFSC_3000X_CL_G4_2, TypeEnum.MFSC_3000M_DBW_G1_0 }) ||
                Version_Enable(mod, new TypeEnum[] { TypeEnum.MFSC_2000W_Rack, TypeEnum.MFSC_3000W_Rack, TypeEnum.MFSC_4000W_Rack }) ||
                Version_Enable(mod, new TypeEnum[] { TypeEnum.MFSC_6000M, TypeEnum.MFSC_5000M, TypeEnum.MFSC_7500M, TypeEnum.MFSC_6200M }) ||
                Version_Enable(mod, new TypeEnum[] { TypeEnum.MFSC_3000X_G4_8, TypeEnum.MFSC_3000X_W_G4_8, TypeEnum.MFSC_4000X_G4_8, TypeEnum.MFSC_6000M_G4_8 }) ||
                Version_Enable(mod, new TypeEnum[] { TypeEnum.MFSC_6000A_G5_0, TypeEnum.MFSC_4000B_G5_0, TypeEnum.MFSC_5000B_G5_0, TypeEnum.MFSC_6000B_G5_0, TypeEnum.MFSC_7500M_G5_0, TypeEnum.MFSC_6200M_G5_0 }) ||
                Version_Enable(mod, new TypeEnum[] { TypeEnum.MFSC_6000W_Cabinet }) ||
                Version_Enable(mod, new TypeEnum[] { TypeEnum.MFSC_6000A_Cabinet, TypeEnum.MFSC_6000B_Cabinet, TypeEnum.MFSC_7500W_Cabinet }) ||
                Version_Enable(mod, new TypeEnum[] { TypeEnum.MFSC_7500M_ECAT }))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Gated on Is_Func_Valid_Regular_Maintenance, so an unsupported module gets no traffic and
        /// the caller gets no signal; the method returns void either way.
        /// </summary>
        public void Read_3000B_Regular_Maintenance_Interval(ModuleEnum mod) // bit2,维保时间，脉冲个数，2^16
        {
            if (!Is_Func_Valid_Regular_Maintenance(mod))
                return;
            Send_3000B(mod, ReadWriteEnum.Read, CmmdEnum.CMD_MB_Regular_Maintenance_Interval, null);
        }
        /// <summary>
        /// Clamps to [1, 65535] so the interval always fits two bytes and is never zero. The low
        /// byte comes first: 1000 is 0x03E8, so the payload is 232, 3. A negative input becomes 1,
        /// and anything above 65535 becomes 65535.
        /// </summary>
        public void Write_3000B_Regular_Maintenance_Interval(ModuleEnum mod, int value)
        {
            if (!Is_Func_Valid_Regular_Maintenance(mod))
                return;
            int min = 1;
            int max = ushort.MaxValue;
            if (value > max)
                value = max;
            else if (value < min)
                value = min;
            // The int to byte cast keeps the low 8 bits, and value / 256 is the high byte, which
            // stays within 0..255 because of the clamp above.
            byte DATA1 = (byte)value;
            byte DATA2 = (byte)(value / 256);
            Send_3000B(mod, ReadWriteEnum.Write, CmmdEnum.CMD_MB_Regular_Maintenance_Interval, new byte[] { DATA1, DATA2 });
        }
        /// <summary>
        /// The flag read and the clear below use the same command code,
        /// CMD_EX_Pwr_Display_Calibration, not a dedicated maintenance code. They differ only in
        /// read/write direction and payload.
        /// </summary>
        public void Read_3000B_Regular_Maintenance_Flag(ModuleEnum mod) // bit8,维保标志
        {
            if (!Is_Func_Valid_Regular_Maintenance(mod))
                return;
            Send_3000B(mod, ReadWriteEnum.Read, CmmdEnum.CMD_EX_Pwr_Display_Calibration, null);
        }
        /// <summary>
        /// The clear sends a single zero byte; new byte[1] is zero-initialised.
        /// </summary>
        public void Write_3000B_Regular_Maintenance_Flag_Clear(ModuleEnum mod)
        {
            if (!Is_Func_Valid_Regular_Maintenance(mod))
                return;
            Send_3000B(mod, ReadWriteEnum.Write, CmmdEnum.CMD_EX_Pwr_Display_Calibration, new byte[1]);
        }
        /// <summary>
        /// Uses the same type groups and overload pattern as Is_Func_Valid_Power_Calibration. For
        /// several groups, though, the integer arguments are higher by one: for example 2, 8, 9, 8
        /// here against 2, 7, 9, 7 there. So one module can pass one check and fail the other.
        /// </summary>
        public bool Is_Func_Valid_Regular_Maintenance(ModuleEnum mod)
        {
            if (Version_Enable(mod, 0, 30, 6, 30, TypeEnum.MFSC_3000W, TypeEnum.MFSC_4000W, TypeEnum.MFSC_3000X, TypeEnum.MFSC_2000X, TypeEnum.MFSC_2000X_G3_6, TypeEnum.MFSC_2000W_G3_6, TypeEnum.MFSC_3000X_G2_1) ||
                Version_Enable(mod, 2, 8, 9, 8, TypeEnum.MFSC_5000W, TypeEnum.MFSC_6000W) ||
                Version_Enable(mod, 3, 1, int.MaxValue, int.MaxValue, TypeEnum.MFSC_S1500W, TypeEnum.MFSC_S2000H) ||
                Version_Enable(mod, 5, 1, 6, 1, TypeEnum.MFSC_2000H, TypeEnum.MFSC_3000H, TypeEnum.MFSC_4000H, TypeEnum.MFSC_2000W_Global, TypeEnum.MFSC_3000W_Global, TypeEnum.MFSC_4000W_Global, TypeEnum.MFSC_5000W_Global, TypeEnum.MFSC_6000W_Global) ||
                Version_Enable(mod, 1, 1, 2, 1, TypeEnum.MFSC_5000H, TypeEnum.MFSC_6000H) ||
                Version_Enable(mod, new TypeEnum[] { TypeEnum.MFSC_2000X_G4_0, TypeEnum.MFSC_3000X_G4_0, TypeEnum.MFSC_4000X_G4_0 }) ||
                Version_Enable(mod, new TypeEnum[] { TypeEnum.MFSC_2000X_G4_1, TypeEnum.MFSC_3000X_G4_1, TypeEnum.MFSC_4000X_G4_1 }) ||
                Version_Enable(mod, new TypeEnum[] { TypeEnum.MFSC_3000X_G4_2, TypeEnum.MFSC_3000X_CL_G4_2, TypeEnum.MFSC_3000M_DBW_G1_0 }) ||
                Version_Enable(mod, new TypeEnum[] { TypeEnum.MFSC_2000W_Rack, TypeEnum.MFSC_3000W_Rack, TypeEnum.MFSC_4000W_Rack }) ||
                Version_Enable(mod, new TypeEnum[] { TypeEnum.MFSC_6000M, TypeEnum.MFSC_5000M, TypeEnum.MFSC_7500M, TypeEnum.MFSC_6200M }) ||
                Version_Enable(mod, new TypeEnum[] { TypeEnum.MFSC_3000X_G4_8, TypeEnum.MFSC_3000X_W_G4_8, TypeEnum.MFSC_4000X_G4_8, TypeEnum.MFSC_6000M_G4_8 }) ||
                Version_Enable(mod, new TypeEnum[] { TypeEnum.MFSC_6000A_G5_0, TypeEnum.MFSC_4000B_G5_0, TypeEnum.MFSC_5000B_G5_0, TypeEnum.MFSC_6000B_G5_0, TypeEnum.MFSC_7500M_G5_0, TypeEnum.MFSC_6200M_G5_0 }) ||
                Version_Enable(mod, new TypeEnum[] { TypeEnum.MFSC_6000W_Cabinet }) ||
                Version_Enable(mod, new TypeEnum[] { TypeEnum.MFSC_6000A_Cabinet, TypeEnum.MFSC_6000B_Cabinet, TypeEnum.MFSC_7500W_Cabinet }) ||
                Version_Enable(mod, new TypeEnum[] { TypeEnum.MFSC_7500M_ECAT }))
                return true;
            else
                return false;
        }

        public void Read_FPGA_Thr_LowTemp(ModuleEnum mod) // bit3,3000按S版本开发,S版本和3000对应
        {
            // Unsupported modules return without sending, as decided by Is_Func_Valid_LowTemp.
            if (!Is_Func_Valid_LowTemp(mod))
                return;
            Send_3000B(mod, ReadWriteEnum.Read, CmmdEnum.CMD_Thr_LowTemp, null);
        }
        /// <summary>
        /// The threshold is clamped to 0–30 and scaled by 100 before ALG.Round, giving a count of 0
        /// to 3000. For example, 25.5 gives 2550, whose second byte is 2550 / 256 truncated, which
        /// is 9.
        /// </summary>
        public void Write_FPGA_Thr_LowTemp(ModuleEnum mod, double value) // 摄氏度，0°-30°，下限保护必须设置，分辨率0.01度
        {
            if (!Is_Func_Valid_LowTemp(mod))
                return;
            int min = 0;
            int max = 30;
            if (value > max)
                value = max;
            else if (value < min)
                value = min;
            double temp = ALG.Round(value * 100);
            byte DATA1 = (byte)temp;
            byte DATA2 = (byte)(temp / 256);
            Send_3000B(mod, ReadWriteEnum.Write, CmmdEnum.CMD_Thr_LowTemp, new byte[] { DATA1, DATA2 });
        }
        /// <summary>
        /// Splits on module kind. For MainCtrlBoard, an MFMC_35W board is rejected outright.
        /// Otherwise the board passes if any of five MB_Version_Enable ranges matches, each with
        /// int.MaxValue as its last argument.
        /// </summary>
        public bool Is_Func_Valid_LowTemp(ModuleEnum mod)
        {
            // The MainCtrlBoard branch uses MB_Version_Enable, while every other module goes
            // through Version_Enable with type lists.
            if (mod == ModuleEnum.MainCtrlBoard)
            {
                if (IsMFMC_35W(mod))
                    return false;
                else if (MB_Version_Enable(mod, 6, 30, 6, int.MaxValue) || MB_Version_Enable(mod, 7, 4, 7, int.MaxValue) ||
                    MB_Version_Enable(mod, 9, 0, 9, int.MaxValue) || MB_Version_Enable(mod, 10, 1, 10, int.MaxValue) ||
                    MB_Version_Enable(mod, 11, 0, 11, int.MaxValue))
                    return true;
                else
                    return false;
            }
            else
            {
                // These three predicates reject a module before any version check, so a match here
                // returns false even if a later Version_Enable would match.
                if (IsG3_35W(mod) || IsFPGA_P24_35W(mod))
                    return false;
                else if (IsG3_45W(mod))
                    return false;
                else if (Version_Enable(mod, 0, 32, 6, 32, TypeEnum.MFSC_3000W, TypeEnum.MFSC_4000W, TypeEnum.MFSC_3000X, TypeEnum.MFSC_2000X, TypeEnum.MFSC_2000X_G3_6, TypeEnum.MFSC_2000W_G3_6, TypeEnum.MFSC_3000X_G2_1) ||
                    Version_Enable(mod, 2, 9, 9, 9, TypeEnum.MFSC_5000W, TypeEnum.MFSC_6000W) ||
                    Version_Enable(mod, 3, 2, int.MaxValue, int.MaxValue, TypeEnum.MFSC_S1500W, TypeEnum.MFSC_S2000H) ||
                    Version_Enable(mod, 5, 1, 6, 1, TypeEnum.MFSC_2000H, TypeEnum.MFSC_3000H, TypeEnum.MFSC_4000H, TypeEnum.MFSC_2000W_Global, TypeEnum.MFSC_3000W_Global, TypeEnum.MFSC_4000W_Global, TypeEnum.MFSC_5000W_Global, TypeEnum.MFSC_6000W_Global) ||
                    Version_Enable(mod, 1, 1, 2, 1, TypeEnum.MFSC_5000H, TypeEnum.MFSC_6000H) ||
                    Version_Enable(mod, new TypeEnum[] { TypeEnum.MFSC_2000X_G4_0, TypeEnum.MFSC_3000X_G4_0, TypeEnum.MFSC_4000X_G4_0 }) ||
                    Version_Enable(mod, new TypeEnum[] { TypeEnum.MFSC_2000X_G4_1, TypeEnum.MFSC_3000X_G4_1, TypeEnum.MFSC_4000X_G4_1 }) ||
                    Version_Enable(mod, new TypeEnum[] { TypeEnum.MFSC_3000X_G4_2, TypeEnum.MFSC_3000X_CL_G4_2, TypeEnum.MFSC_3000M_DBW_G1_0 }) ||
                    Version_Enable(mod, new TypeEnum[] { TypeEnum.MFSC_2000W_Rack, TypeEnum.MFSC_3000W_Rack, TypeEnum.MFSC_4000W_Rack }) ||
                    Version_Enable(mod, new TypeEnum[] { TypeEnum.MFSC_6000M, TypeEnum.MFSC_5000M, TypeEnum.MFSC_7500M, TypeEnum.MFSC_6200M }))
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// Unlike the maintenance and low-temperature commands, the pump idle current commands have
        /// no feature check and always send.
        /// </summary>
        public void Read_3000B_Pump_Idle_Current(ModuleEnum mod) // bit6,泵浦待机电流
        {
            Send_3000B(mod, ReadWriteEnum.Read, CmmdEnum.CMD_3000B_Pump_Idle_Current, null);
        }
        /// <summary>
        /// The value is clamped to 0–1.5 and scaled by 4095/25, so one count is 25/4095, about
        /// 0.0061 A. The maximum of 1.5 gives 245.7 before ALG.Round. The third byte carries brand,
        /// cast straight to a byte with no range check.
        /// </summary>
        public void Write_3000B_Pump_Idle_Current(ModuleEnum mod, int brand, double value) // 取值0-1.5A，分辨率40uA
        {
            double max = 1.5;
            if (value > max)
                value = max;
            else if (value < 0)
                value = 0;
            double temp = ALG.Round(value * 4095 / 25);
            byte DATA1 = (byte)temp;
            byte DATA2 = (byte)(temp / 256);
            Send_3000B(mod, ReadWriteEnum.Write, CmmdEnum.CMD_3000B_Pump_Idle_Current, new byte[] { DATA1, DATA2, (byte)brand });
        }

        /// <summary>
        /// This and the following Read_FPGA_ methods are plain reads with no feature check. They
        /// differ only in their CmmdEnum code.
        /// </summary>
        public void Read_FPGA_Early_Warning(ModuleEnum mod) // bit7,开放各型号上位机直读FPGA早期预警时间
        {
            Send_3000B(mod, ReadWriteEnum.Read, CmmdEnum.CMD_FPGA_Early_Warning, null);
        }

        public void Read_FPGA_Risk_Value_Burning_Fiber(ModuleEnum mod) // 烧光纤
        {
            Send_3000B(mod, ReadWriteEnum.Read, CmmdEnum.CMD_FPGA_Risk_Value_Burning_Fiber, null);
        }

        public void Read_FPGA_Risk_Value_PD_SD1(ModuleEnum mod) // PD1_2短路故障
        {
            Send_3000B(mod, ReadWriteEnum.Read, CmmdEnum.CMD_FPGA_Risk_Value_PD_SD1, null);
        }

        public void Read_FPGA_Risk_Value_PD1(ModuleEnum mod) // PD1不可信
        {
            Send_3000B(mod, ReadWriteEnum.Read, CmmdEnum.CMD_FPGA_Risk_Value_PD1, null);
        }

        public void Read_FPGA_Risk_Value_PD2(ModuleEnum mod)
        {
            Send_3000B(mod, ReadWriteEnum.Read, CmmdEnum.CMD_FPGA_Risk_Value_PD2, null);
        }

        public void Read_FPGA_Risk_Value_Bwd(ModuleEnum mod) // 背向过高
        {
            Send_3000B(mod, ReadWriteEnum.Read, CmmdEnum.CMD_FPGA_Risk_Value_Bwd, null);
        }

        public void Read_FPGA_Ratio_Power_Attenuation(ModuleEnum mod) //  MO衰减时间报警
        {
            Send_3000B(mod, ReadWriteEnum.Read, CmmdEnum.CMD_FPGA_Ratio_Power_Attenuation, null);
        }

        /// <summary>
        /// Sent through CombineCmd directly rather than Send_3000B.
        /// </summary>
        public void Read_Alarm2(ModuleEnum mod) // bit53,防漏光功率报警
        {
            CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_Alarm2, null);
        }

        public void Read_FPGA_Pwd_PD_Volt(ModuleEnum mod) // bit9,指令数据 范围0~5V
        {
            Send_3000B(mod, ReadWriteEnum.Read, CmmdEnum.CMD_FPGA_Pwd_PD_Volt, null);
        }
        /// <summary>
        /// The range 0–5 is mapped onto 0–4095, so 2.5 gives 2047.5 before ALG.Round. The maximum
        /// of 5 gives 4095, whose second byte is 15.
        /// </summary>
        public void Write_FPGA_Pwd_PD_Volt(ModuleEnum mod, double value)
        {
            double max = 5;
            if (value > max)
                value = max;
            else if (value < 0)
                value = 0;
            double temp = ALG.Round(value * 4095 / 5);
            byte DATA1 = (byte)temp;
            byte DATA2 = (byte)(temp / 256);
            Send_3000B(mod, ReadWriteEnum.Write, CmmdEnum.CMD_FPGA_Pwd_PD_Volt, new byte[] { DATA1, DATA2 });
        }

        public void Read_FPGA_Thr_Condensation_Time(ModuleEnum mod) // bit10,OMH持续时长范围1~8s
        {
            Send_3000B(mod, ReadWriteEnum.Read, CmmdEnum.CMD_FPGA_Thr_Condensation_Time, null);
        }
        /// <summary>
        /// The double is clamped to 1–8 and then cast, which drops any fractional part: 2.7 is sent
        /// as 2. Because the clamp runs first, the byte is always between 1 and 8.
        /// </summary>
        public void Write_FPGA_Thr_Condensation_Time(ModuleEnum mod, double value)
        {
            int min = 1;
            int max = 8;
            if (value > max)
                value = max;
            else if (value < min)
                value = min;
            byte DATA = (byte)value;
            Send_3000B(mod, ReadWriteEnum.Write, CmmdEnum.CMD_FPGA_Thr_Condensation_Time, new byte[] { DATA });
        }

        public void Read_FPGA_Thr_OMH_Slope(ModuleEnum mod) // bit11,OMH阈值的线性系数。阈值 = 峰值 *  系数
        {
            Send_3000B(mod, ReadWriteEnum.Read, CmmdEnum.CMD_FPGA_Thr_OMH_Slope, null);
        }
        /// <summary>
        /// The range 0–2.5 times 100 gives at most 250, so one byte is enough. For example, 1.25 is
        /// sent as 125.
        /// </summary>
        public void Write_FPGA_Thr_OMH_Slope(ModuleEnum mod, double value)
        {
            double max = 2.5;
            if (value > max)
                value = max;
            else if (value < 0)
                value = 0;
            double temp = ALG.Round(value * 100);
            byte DATA = (byte)temp;
            Send_3000B(mod, ReadWriteEnum.Write, CmmdEnum.CMD_FPGA_Thr_OMH_Slope, new byte[] { DATA });
        }

        public void Read_FPGA_Thr_EMH_Slope(ModuleEnum mod) // bit12,EMH阈值的线性系数。阈值 = 峰值  * 系数
        {
            Send_3000B(mod, ReadWriteEnum.Read, CmmdEnum.CMD_FPGA_Thr_EMH_Slope, null);
        }
        /// <summary>
        /// Uses the same encoding as the OMH slope: clamped to 0–2.5, scaled by 100 and rounded
        /// into one byte. Only the command code differs.
        /// </summary>
        public void Write_FPGA_Thr_EMH_Slope(ModuleEnum mod, double value)
        {
            double max = 2.5;
            if (value > max)
                value = max;
            else if (value < 0)
                value = 0;
            double temp = ALG.Round(value * 100);
            byte DATA = (byte)temp;
            Send_3000B(mod, ReadWriteEnum.Write, CmmdEnum.CMD_FPGA_Thr_EMH_Slope, new byte[] { DATA });
        }

        /// <summary>
        /// Both the read and the write check IsFPGA_P24_LightLeak first and go through CombineCmd
        /// rather than Send_3000B.
        /// </summary>
        public void Read_Mod_Light_Leak_Enable_VRef_TimeThr(ModuleEnum mod) // bit18,防漏光，P24
        {
            if (!IsFPGA_P24_LightLeak(mod))
                return;
            CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_Mod_Light_Leak_Enable_VRef_TimeThr, null);
        }
        /// <summary>
        /// Builds a five-byte payload. Byte 0 is the enable flag, bytes 1–2 hold vRef and bytes 3–4
        /// hold time, each pair with the low byte first. For example, enable with vRef 3000 and
        /// time 500 gives 0xAA, 0xB8, 0x0B, 0xF4, 0x01.
        /// </summary>
        public void Write_Mod_Light_Leak_Enable_VRef_TimeThr(ModuleEnum mod, bool enable, int vRef, int time)
        {
            if (!IsFPGA_P24_LightLeak(mod))
                return;
            byte[] b = new byte[5];
            // Enable is sent as 0xAA and disable as 0x55, the same pair used by the MO DAC switch
            // below.
            if (enable)
                b[0] = 0xAA;
            else
                b[0] = 0x55;
            int vRefMin = 0;
            // vRef is clamped to 0–5000, so the high byte is at most 19.
            int vRefMax = 5000; // [vRefMin, vRefMax]
            if (vRef < vRefMin)
                vRef = vRefMin;
            else if (vRef > vRefMax)
                vRef = vRefMax;
            b[1] = (byte)vRef;
            b[2] = (byte)(vRef / 256);
            int timeMin = 1;
            // The time threshold is clamped to at least 1, so a zero or negative time is sent as
            // 1.
            int timeMax = 1000; // [timeMin, timeMax]
            if (time < timeMin)
                time = timeMin;
            else if (time > timeMax)
                time = timeMax;
            b[3] = (byte)time;
            b[4] = (byte)(time / 256);
            CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_Mod_Light_Leak_Enable_VRef_TimeThr, b);
        }

        public void Read_3000B_MO_DAC_Enable(ModuleEnum mod) // bit76,P24新增MO DAC开关
        {
            Send_3000B(mod, ReadWriteEnum.Read, CmmdEnum.CMD_FPGA_MO_DAC_Enable, null);
        }
        /// <summary>
        /// Sends a single byte, 0xAA to enable and 0x55 to disable.
        /// </summary>
        public void Write_3000B_MO_DAC_Enable(ModuleEnum mod, bool enable)
        {
            byte DATA = 0x55;
            if (enable)
                DATA = 0xAA;
            Send_3000B(mod, ReadWriteEnum.Write, CmmdEnum.CMD_FPGA_MO_DAC_Enable, new byte[] { DATA });
        }

        public void Read_FPGA_Signal_Source(ModuleEnum mod) // 读取（上位机配置优先才需要用，不需要用此功能）
        {
            Send_3000B(mod, ReadWriteEnum.Read, CmmdEnum.CMD_MB_Signal_Source, null);
        }
        /// <summary>
        /// Packs three flags into one byte as a bitmask: bit 0 for inner_Power, bit 1 for inner_PWM
        /// and bit 2 for inner_Enable. For example, power plus enable gives 1 + 4 = 5, and all
        /// three give 7.
        /// </summary>
        public void Write_FPGA_Signal_Source(ModuleEnum mod, bool inner_Power, bool inner_PWM, bool inner_Enable) // bit13,内部模拟功控，内部PWM，内部使能
        {
            byte source = 0;
            if (inner_Power)
                source++;
            if (inner_PWM)
                source += 2;
            if (inner_Enable)
                source += 4;
            Send_3000B(mod, ReadWriteEnum.Write, CmmdEnum.CMD_MB_Signal_Source, new byte[] { source });
        }

        /// <summary>
        /// Shared helper for the S-series commands. It forwards to CombineCmd only when
        /// IsFPGA_S(mod) holds and otherwise drops the command without notice.
        /// </summary>
        private void Send_FPGA_S(ModuleEnum mod, ReadWriteEnum rw, CmmdEnum cmd, byte[] data)
        {
            if (!IsFPGA_S(mod))
                return;
            CombineCmd(mod, rw, cmd, data);
        }
        public void Read_FPGA_S_External_Control_Power_Correction(ModuleEnum mod) // bit14,外部功控功率修正，S
        {
            Send_FPGA_S(mod, ReadWriteEnum.Read, CmmdEnum.CMD_S_External_Control_Power_Correction, null);
        }
        /// <summary>
        /// This value is not clamped. It is rounded through ALG.Round with a scale of 1 and sent as
        /// two bytes, the second holding the rounded value divided by 256.
        /// </summary>
        public void Write_FPGA_S_External_Control_Power_Correction(ModuleEnum mod, double value) // 0-10系数
        {
            double temp = ALG.Round(value * 1);
            byte DATA1 = (byte)temp;
            byte DATA2 = (byte)(temp / 256);
            Send_FPGA_S(mod, ReadWriteEnum.Write, CmmdEnum.CMD_S_External_Control_Power_Correction, new byte[] { DATA1, DATA2 });
        }

        public void Read_FPGA_S_Current_Beforehand_1(ModuleEnum mod) // bit15,脉冲电流提前，0-3μs，S
        {
            Send_FPGA_S(mod, ReadWriteEnum.Read, CmmdEnum.CMD_S_Current_Beforehand_1, null);
        }
        /// <summary>
        /// The value is clamped to 0–3 and scaled by 10, so the step is 0.1 and the largest count
        /// is 30. For example, 1.25 gives 12.5 before ALG.Round, and the second byte is always 0
        /// within this range.
        /// </summary>
        public void Write_FPGA_S_Current_Beforehand_1(ModuleEnum mod, double value)
        {
            double min = 0;
            double max = 3;
            if (value < min)
                value = min;
            else if (value > max)
                value = max;
            double temp = ALG.Round(value * 10);
            byte DATA1 = (byte)temp;
            byte DATA2 = (byte)(temp / 256);
            Send_FPGA_S(mod, ReadWriteEnum.Write, CmmdEnum.CMD_S_Current_Beforehand_1, new byte[] { DATA1, DATA2 });
        }

        /// <summary>
        /// Only a read is provided for this command, routed through the IsFPGA_S check like the
        /// other S-series methods.
        /// </summary>
        public void Read_FPGA_S_Current_Beforehand_2(ModuleEnum mod) // bit16,紫光电流提前，0-20μs，S
        {
            Send_FPGA_S(mod, ReadWriteEnum.Read, CmmdEnum.CMD_S_Current_Beforehand_2, null);
        }
    }
}
