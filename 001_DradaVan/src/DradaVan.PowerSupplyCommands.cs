/*
 * Turns caller values into command payloads for a multi-module device and hands each one, with a
 * command code and a read or write flag, to CombineCmd or Send_FPGA_S. Write methods usually clamp
 * the input, scale it to an integer and split it into bytes, low byte first. Many requests go
 * through gate helpers (Send_1000X, Send_G3_45W, Send_To_MainBoard, Send_To_External_Device), and
 * checks such as IsBigSD or the closed-loop methods test the module type or the firmware version.
 * When a check fails, nothing is sent and no error is reported. Those checks read the shared
 * dic_MachineType and dic_Ver_MCU tables, so they must be filled for a module before its gated
 * commands can do anything. Most read methods send no payload; the linearity and SD-card reads are
 * exceptions that carry a percent, a date or a package number.
 */
using System;
using System.IO.Ports;

namespace DradaVan
{
    public partial class DradaVan
    {
        #region FPGA 各模块设置电流前置值 和 电流变化时间
        /// <summary>
        /// 设置FPGA  S模块 电流前置值 2
        /// 10 15 IPG 30W 45W 
        /// 单位 A
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="value"></param>
        public void Write_FPGA_S_Current_Beforehand_2(ModuleEnum mod, double value)
        {

            #region 极限值
            // Inputs outside 0..3 are pulled to the nearest bound rather than rejected, so the
            // caller never gets an error for a bad value.
            double min = 0;
            double max = 3;

            if (value < min)
                value = min;
            else if (value > max)
                value = max;
            #endregion 极限值

            //实际设置值 = 外部传送值 * 10
            double valueOri = ALG.Round(value * 10);

            // After scaling, the value is at most 30, so the high byte is always 0 here. For
            // example, 1.5 becomes 15 and is sent as {15, 0}.
            byte valueLow = (byte)valueOri;
            byte valueHeight = (byte)(valueOri / 256);

            CmmdEnum cmd = CmmdEnum.CMD_S_Current_Beforehand_2;
            Send_FPGA_S(mod, ReadWriteEnum.Write, cmd, new byte[] { valueLow, valueHeight });
        }
        /// <summary>
        /// 读取FPGA  S模块 电流变化时间
        /// FPGA的电流变化时间  与电流前置值配合使用
        /// </summary>
        /// <param name="mod"></param>
        public void Read_FPGA_S_Current_Beforehand_TIM(ModuleEnum mod)
        {
            // This is a read request with no payload; Send_FPGA_S receives null data.
            Send_FPGA_S(mod, ReadWriteEnum.Read, CmmdEnum.CMD_S_Current_Beforehand_TIM, null);
        }
        /// <summary>
        /// 设置FPGA  S模块 电流变化时间
        /// FPGA的电流变化时间  与电流前置值配合使用
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="value"></param>
        public void Write_FPGA_S_Current_Beforehand_TIM(ModuleEnum mod, double value)
        {
            CmmdEnum cmd = CmmdEnum.CMD_S_Current_Beforehand_TIM;
            // The double is cast straight to one byte with no clamping or scaling, so any fraction
            // is dropped; 2.7 is sent as 2.
            Send_FPGA_S(mod, ReadWriteEnum.Write, cmd, new byte[] { (byte)value });
        }
        #endregion FPGA 各模块设置电流前置值 和 电流变化时间

        /// <summary>
        /// This gate forwards a command only to MFSC-type modules below 3000 whose firmware passes
        /// the version test. Every failed check returns quietly, and any exception thrown inside,
        /// such as a type text with no underscore making s[1] out of range, is swallowed, so
        /// callers cannot tell a skipped send from a sent one.
        /// </summary>
        void Send_1000X(ModuleEnum mod, int Ver_Major, int Ver_Minor, ReadWriteEnum rw, CmmdEnum cmd, byte[] data)
        {
            try
            {
                // The main control board is never a target of these commands.
                if (mod == ModuleEnum.MainCtrlBoard) return;

                if (!dic_MachineType[mod].HasValue) return;

                // The machine type's text is split on underscores. The first part must be exactly
                // "MFSC", and the digits of the second part give the power rating. For a type
                // whose text is MFSC_1500W, the parts are MFSC and 1500W, and the rating is 1500.
                string[] s = dic_MachineType[mod].ToString().Split('_');
                if (s[0] != "MFSC") return;
                int? iPower = GetInt32FromStr(s[1]);

                if (!iPower.HasValue) return;

                // Ratings of 3000 or more are excluded, so only lower-rated units get these
                // commands.
                if (iPower.Value >= 3000) return;

                // MFSC 设备的分子 MCU版本号 须符合指定版本号。否则不对该设备进行发送 【1kw 2kw】
                if (dic_Ver_MCU == null) return;

                if (dic_Ver_MCU[mod] == null) return;

                // The version test applies only to old-format version records. A new-format record
                // passes without comparing Ver_Major and Ver_Minor.
                if (!dic_Ver_MCU[mod].IsNewFormat())
                    if (!Is_Version_Valid(dic_Ver_MCU[mod], Ver_Major, Ver_Minor))
                        return;

                // This point is reached only after every check above has passed.
                CombineCmd(mod, rw, cmd, data);
            }
            catch (Exception ex)
            {

            }

        }

        /// <summary>
        /// Returns the number formed by all ASCII digits in str, wherever they sit, or null when
        /// there are none.
        /// </summary>
        int? GetInt32FromStr(string str)
        {
            string numStr = "";
            for (int i = 0; i < str.Length; i++)
            {
                // Non-digit characters are skipped rather than ending the scan, so digits on both
                // sides of a letter join up; "12a3" yields 123.
                if (str[i] < '0' || str[i] > '9')
                    continue;

                numStr += str[i].ToString();
            }

            // A digit run too long for an int makes Convert.ToInt32 throw. Inside Send_1000X that
            // exception is caught and the send is skipped.
            if (numStr.Length > 0)
                return Convert.ToInt32(numStr);
            else
                return null;
        }

        #region 1000X专待特有功能  管理员密码 读取EWBT报警阈值 光源工作温度警告临界值
        /// <summary>
        /// G3的预警状态  0：正确，1：光源工作温度警告，2：风险值报警，3：光源回光保护
        /// </summary>
        public void Read_G3_Early_Warning(ModuleEnum mod)
        {
            // Unlike the other methods in this region, this read goes straight to CombineCmd with
            // no type or version gate.
            CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_FPGA_Early_Warning, null);
        }
        public void Read_1000X_EWBT_Thr(ModuleEnum mod)
        {
            // G3 45W modules are excluded before the 1000X gate runs. Send_1000X then requires
            // firmware 7.1 on old-format records.
            if (!IsG3_45W(mod))
                Send_1000X(mod, 7, 1, ReadWriteEnum.Read, CmmdEnum.CMD_3000B_OWBT_Thr, null);
        }
        public void Write_1000X_EWBT_Thr(ModuleEnum mod, double value)
        {
            // This exclusion comes before clamping, so nothing at all is sent for a G3 45W module.
            if (IsG3_45W(mod)) return;

            #region 极限值
            // The range is 0..100. After ×100 scaling the wire value can reach 10000, so it needs
            // two bytes.
            if (value > 100)
                value = 100;
            else if (value < 0)
                value = 0;
            #endregion 极限值

            //实际设置值 = 外部传送值 * 100
            double valueOri = ALG.Round(value * 100);

            // For 12.34 the scaled value is 1234, and the high byte is 1234/256 = 4.82, truncated
            // to 4. The division is on a double, and the cast drops the fraction.
            byte valueLow = (byte)valueOri;
            byte valueHeight = (byte)(valueOri / 256);

            Send_1000X(mod, 7, 1, ReadWriteEnum.Write, CmmdEnum.CMD_3000B_OWBT_Thr, new byte[] { valueLow, valueHeight });
        }

        public void Read_1000X_WaterTemp_Thr(ModuleEnum mod)
        {
            // Unlike the EWBT read, this one does not exclude G3 45W modules itself; it relies
            // only on the Send_1000X checks.
            Send_1000X(mod, 7, 1, ReadWriteEnum.Read, CmmdEnum.CMD_3000B_WaterTemp_Thr, null);
        }
        public void Write_1000X_WaterTemp_Thr(ModuleEnum mod, double value)
        {
            #region 极限值
            // The clamp keeps the value in 4..9. Scaled by 10 that is 40..90, which fits one byte,
            // so no high byte is sent.
            if (value > 9)
                value = 9;
            else if (value < 4)
                value = 4;
            #endregion 极限值

            //实际设置值 = 外部传送值 * 10
            double valueOri = ALG.Round(value * 10);

            // For example, 6.5 becomes 65 and is sent as a single byte.
            byte valueLow = (byte)valueOri;

            Send_1000X(mod, 7, 1, ReadWriteEnum.Write, CmmdEnum.CMD_3000B_WaterTemp_Thr, new byte[] { valueLow });
        }

        /// <summary> 反激源温度阈值（上线缓行，下线锁停，两者差2度） </summary>
        public void Read_1000X_WaterTemp_Thr2(ModuleEnum mod)
        {
            // This threshold needs minor version 3 (7.3) in Send_1000X, not the 7.1 used by the
            // other 1000X commands.
            Send_1000X(mod, 7, 3, ReadWriteEnum.Read, CmmdEnum.CMD_1000X_WaterTemp_Thr2, null);
        }
        /// <summary> 反激源温度阈值（上线缓行，下线锁停，两者差2度） </summary>
        public void Write_1000X_WaterTemp_Thr2(ModuleEnum mod, double value)
        {
            #region 极限值
            // The clamp keeps the value in 1..5, so the single scaled byte lies in 10..50; 2.5 is
            // sent as 25.
            if (value > 5)
                value = 5;
            else if (value < 1)
                value = 1;
            #endregion 极限值

            //实际设置值 = 外部传送值 * 10
            double valueOri = ALG.Round(value * 10);

            byte valueLow = (byte)valueOri;

            // This write passes version 7.3 to Send_1000X, matching its read method.
            Send_1000X(mod, 7, 3, ReadWriteEnum.Write, CmmdEnum.CMD_1000X_WaterTemp_Thr2, new byte[] { valueLow });
        }
        #endregion 1000X专待特有功能  管理员密码 读取EWBT报警阈值 光源工作温度警告临界值

        #region G3光源专待特有功能 我只是实时查询TM3温度
        /// <summary>
        /// Forwards to CombineCmd only when IsG3_45W(mod) holds; for any other module the call does
        /// nothing.
        /// </summary>
        void Send_G3_45W(ModuleEnum mod, ReadWriteEnum rw, CmmdEnum cmd, byte[] data)
        {
            if (IsG3_45W(mod))
                CombineCmd(mod, rw, cmd, data);
        }
        /// <summary>
        /// G3专待特有功能
        /// 读取盒内的温度
        ///TM1x10，范围-45~45 ℃，精度0.1 ℃
        /// </summary>
        /// <param name="mod"></param>
        public void Read_G3_45W_BoxT(ModuleEnum mod)
        {
            // The command code sent is CMD_MB_PD7, and the request goes through the G3 45W gate.
            Send_G3_45W(mod, ReadWriteEnum.Read, CmmdEnum.CMD_MB_PD7, null);
        }

        /// <summary>
        /// G3专待特有功能
        /// 读取盒内的湿度
        /// PD7x10，范围-45~45 ℃，精度0.1 ℃
        /// </summary>
        /// <param name="mod"></param>
        public void Read_G3_45W_BoxH(ModuleEnum mod)
        {
            // This uses the same G3 45W gate as the box temperature read, with CMD_3000B_BoxH as
            // the command.
            Send_G3_45W(mod, ReadWriteEnum.Read, CmmdEnum.CMD_3000B_BoxH, null);
        }
        #endregion G3光源专待特有功能 我只是实时查询TM3温度

        #region 读取 设置闭环
        /// <summary>
        /// 读取 设置闭环
        /// 7*256+16版本之后的
        /// G3 30W FPGA
        /// </summary>
        /// <param name="mod"></param>
        public void Read_Power_Closed_Loop_Enable(ModuleEnum mod)
        {
            // The G3 25W and 35W simplified power-monitor modules get a version check. FPGA
            // modules are sent the request unchecked, and all other modules get nothing.
            if (IsG3_25W_Simplify_PowerMonitor(mod) || IsG3_35W_Simplify_PowerMonitor(mod))
            {
                if (dic_Ver_MCU == null) return;
                if (dic_Ver_MCU[mod] == null) return;

                // Here there is no new-format bypass as in Send_1000X, so every version record
                // must pass Is_Version_Valid against 7, 17.
                if (!Is_Version_Valid(dic_Ver_MCU[mod], 7, 17))
                    return;

                CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_Power_Closed_Loop_Enable, null);
            }
            else if (IsFPGA(mod))
            {
                // FPGA modules receive the read with no version check.
                CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_Power_Closed_Loop_Enable, null);
            }
        }

        /// <summary>
        /// 读取 设置闭环
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="ctrlMode"></param>
        public void Write_Power_Closed_Loop_Enable(ModuleEnum mod, SwitchEnum ctrlMode)
        {
            // This uses the same split as the read: gated G3 25W/35W modules, ungated FPGA
            // modules, and nothing for the rest.
            if (IsG3_25W_Simplify_PowerMonitor(mod) || IsG3_35W_Simplify_PowerMonitor(mod))
            {
                if (dic_Ver_MCU == null) return;
                if (dic_Ver_MCU[mod] == null) return;

                if (!Is_Version_Valid(dic_Ver_MCU[mod], 7, 17))
                    return;

                // The SwitchEnum value is cast to one byte and sent as the only payload byte.
                CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_Power_Closed_Loop_Enable, new byte[] { (byte)ctrlMode });
            }
            else if (IsFPGA(mod))
            {
                CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_Power_Closed_Loop_Enable, new byte[] { (byte)ctrlMode });
            }

        }
        #endregion 读取 设置闭环

        #region 读取 设置功率线性标定
        /// <summary>
        /// 读取功率线性，整机统一读取 不分模块
        /// </summary>
        /// <param name="mod"></param>
        public void Read_Power_Linearity_Calibration(ModuleEnum mod)
        {
            // Sends 100 separate read requests, one for each percent from 1 to 100 inclusive, all
            // to the same module.
            for (int i = 1; i <= 100; i++)
            {
                Read_Power_Linearity_Calibration(mod, i);
            }
        }
        /// <summary>
        /// 读取功率线性
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="percent">1-100</param>
        public void Read_Power_Linearity_Calibration(ModuleEnum mod, int percent)
        {
            // The percent is the payload itself; values above 255 are cut to their low 8 bits by
            // the cast.
            CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_Power_Linearity_Calibration, new byte[] { (byte)percent });
        }
        /// <summary>
        /// 设置功率线性
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="percent">1-100</param>
        /// <param name="value">功率线性AD值</param>
        public void Write_Power_Linearity_Calibration(ModuleEnum mod, int percent, int value)
        {
            // The int is split low byte first; 1000 gives low 232 and high 3, since 3×256 + 232 =
            // 1000.
            byte low = (byte)value;
            byte height = (byte)(value / 256);
            // The second payload byte, 0x01, marks this as a calibration-value write.
            // Write_Power_Linearity_AD uses the same command with 0x02.
            CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_Power_Linearity_Calibration, new byte[] { (byte)percent, 0x01, low, height });
        }
        /// <summary>
        /// 设置功率线性
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="percent">1-100</param>
        /// <param name="value">功率线性AD值</param>
        ///需要写1一次 对应AD检测1次值
        ///然后读取对应的的AD值的检测到的实际电流
        ///从而得出对应的线性关系
        public void Write_Power_Linearity_AD(ModuleEnum mod, int percent, int value)
        {
            // The split is the same as in Write_Power_Linearity_Calibration: low 8 bits, then
            // value/256.
            byte low = (byte)value;
            byte height = (byte)(value / 256);

            // This is the same command code as the calibration write; only the sub-code byte
            // differs, 0x02 instead of 0x01.
            CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_Power_Linearity_Calibration, new byte[] { (byte)percent, 0x02/*下位机的AD始终是下降计数*/, low, height });
        }
        #endregion 读取 设置功率线性标定

        #region SD_卡 从设备里边获取和上传SD_卡
        /// <summary>
        /// 从设备里边获取和上传SD_卡
        /// 0002:从设备里边读取数据
        /// 0003:从设备里边读取数据块
        /// 0004:传送一帧到设备
        /// 0005:传送数据到设备
        /// 0006:传送结束命令
        /// 0008:清除数据
        /// </summary>
        /// <param name="mod"></param>
        public void Request_Read_SD_Card(ModuleEnum mod)
        {
            // This is flagged as a write even though it requests data, and it carries no payload.
            CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.cmd_Request_Read_SD_Card, null);
        }

        /// <summary>
        /// 从设备里边读取数据
        /// 规定日期范围 4
        /// 年	月	日	包号
        /// Year	Month	Date	NULL
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="time"></param>
        public void Read_SD_File(ModuleEnum mod, DateTime time)
        {
            // Only the last two digits of the year are sent, so the payload is {yy, month, day,
            // 0}, with a zero package byte at the end.
            byte year = (byte)(time.Year % 100);
            byte month = (byte)time.Month;
            byte date = (byte)time.Day;

            // IsBigSD picks which of the two command variants is used. When the answer is unknown
            // (null), nothing is sent.
            bool? isBigSD = IsBigSD(mod);

            if (!isBigSD.HasValue)
                return;

            if (isBigSD == true)
                CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.cmd_Read_SD_File_Big, new byte[] { year, month, date, 0 });
            else
                CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.cmd_Read_SD_File, new byte[] { year, month, date, 0 });
            //year, month, date, num
        }

        /// <summary>
        /// Decides, from the module type and its MCU version record, whether the big SD command
        /// variants apply. It returns null when no rule covers the module or its version record is
        /// missing.
        /// </summary>
        public bool? IsBigSD(ModuleEnum mod)
        {
            bool? isBigSD = null;
            // Any module with a new-format version record gets the big variant before the
            // per-module rules are consulted.
            if (dic_Ver_MCU[mod] != null && dic_Ver_MCU[mod].IsNewFormat())
            {
                isBigSD = true;
            }
            else
            {
                // Only MainCtrlBoard and ALL have rules. Any other module without a new-format
                // record ends with null.
                if (mod == ModuleEnum.MainCtrlBoard)
                {
                    if (dic_Ver_MCU[mod] != null)
                    {
                        // Because an old-format record is already known here, the condition
                        // reduces to Is_Version_Valid for 1.18.5 or for 6.16.
                        if (!(!dic_Ver_MCU[mod].IsNewFormat() && !Is_Version_Valid(dic_Ver_MCU[mod], 1, 18, 5)) || Is_Version_Valid(dic_Ver_MCU[mod], 6, 16))
                        {
                            isBigSD = true;
                        }
                        else
                        {
                            isBigSD = false;
                        }
                    }
                }
                else if (mod == ModuleEnum.ALL)
                {
                    // For the ALL target, P12 and P24 FPGA types each have their own rule, and
                    // every other type falls through to the last branch.
                    if (IsFPGA_P12(mod))
                    {
                        if (dic_Ver_MCU[mod] != null)
                        {
                            // For an old-format record this reduces to Is_Version_Valid for 0.14.5
                            // or for 6.10.
                            if (!(!dic_Ver_MCU[mod].IsNewFormat() && !Is_Version_Valid(dic_Ver_MCU[mod], 0, 14, 5)) || Is_Version_Valid(dic_Ver_MCU[mod], 6, 10))
                            {
                                isBigSD = true;
                            }
                            else
                            {
                                isBigSD = false;
                            }
                        }
                    }
                    else if (IsFPGA_P24(mod))
                    {
                        // P24 units always use the big variant, with no version check.
                        isBigSD = true;
                    }
                    else//IsG3_45W
                    {
                        if (dic_Ver_MCU[mod] != null)
                        {
                            // For an old-format record this reduces to Is_Version_Valid for 6.10.6
                            // or for 7.4.7.
                            if (!(!dic_Ver_MCU[mod].IsNewFormat() && !Is_Version_Valid(dic_Ver_MCU[mod], 6, 10, 6)) || Is_Version_Valid(dic_Ver_MCU[mod], 7, 4, 7))
                            {
                                isBigSD = true;
                            }
                            else
                            {
                                isBigSD = false;
                            }
                        }
                    }
                }
            }

            return isBigSD;
        }

        /// <summary>
        /// 读取数据块
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="pkgNo">包号 2000 * 512 / 4237 = 交代0x4d 2003.01.04</param>
        public void Read_Data_Block(ModuleEnum mod, int pkgNo)
        {
            // The same IsBigSD decision as in Read_SD_File chooses between a two-byte and a
            // one-byte package number.
            bool? isBigSD = IsBigSD(mod);

            if (!isBigSD.HasValue)
                return;

            if (isBigSD == true)
            {
                // For 300 the high byte is 1 and the low byte is 44, sent low first as {44, 1}.
                byte dataH = (byte)(pkgNo / 256);
                byte dataL = (byte)(pkgNo % 256);

                // This is the big variant; pkgNo can go up to 65535 across the two bytes.
                CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.cmd_Read_Data_Block_Big, new byte[] { dataL, dataH });
            }
            else
                CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.cmd_Read_Data_Block, new byte[] { (byte)pkgNo });
        }

        /// <summary>
        /// 传送结束命令
        /// </summary>
        /// <param name="mod"></param>
        public void Send_EOT(ModuleEnum mod)
        {
            CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.cmd_Send_EOT, null);
        }

        /// <summary>
        /// 清除SD卡的数据 自定义标识：90
        /// </summary>
        /// <param name="mod"></param>
        public void Clear_SD_Data(ModuleEnum mod)
        {
            // The payload is a single fixed marker byte, 0x5a.
            CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.cmd_Clear_SD_Data, new byte[] { 0x5a });
        }
        #endregion SD_卡 从设备里边获取和上传SD_卡

        #region 电源

        #region 电源基本信息
        public void Read_PS_SN(ModuleEnum mod)
        {
            CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_PS_SN, null);
        }
        public void Write_PS_SN(ModuleEnum mod, string sn)
        {
            // The serial number field is always exactly 14 bytes on the wire.
            int needDataCount = 14;
            byte[] data = new byte[needDataCount];

            // A shorter serial is padded with '#'; "AB12" is sent as A, B, 1, 2 followed by ten
            // '#' bytes.
            if (sn.Length < needDataCount)
            {
                for (int i = 0; i < sn.Length; i++)
                {
                    // Each UTF-16 char is cast to a byte, keeping only its low 8 bits.
                    data[i] = (byte)sn[i];
                }

                for (int i = sn.Length; i < needDataCount; i++)
                {
                    data[i] = Convert.ToByte('#');
                }
            }
            else
            {
                // A serial of 14 characters or more is cut to its first 14.
                for (int i = 0; i < needDataCount; i++)
                {
                    data[i] = (byte)sn[i];
                }
            }

            CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_PS_SN, data);
        }
        public void Read_PS_Addr(ModuleEnum mod)
        {
            CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_PS_Addr, null);
        }
        public void Write_PS_Addr(ModuleEnum mod, ModuleEnum ID)
        {
            // The address write is accepted only when mod is ALL; for any specific module nothing
            // is sent.
            if (mod != ModuleEnum.ALL)
                return;

            // A negative ID is replaced with 0 before being sent as one byte.
            if ((int)ID < 0) ID = 0;

            var data = new byte[1] { (byte)ID };
            CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_PS_Addr, data);
        }
        public void Read_PS_Type(ModuleEnum mod)
        {
            CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_PS_Type, null);
        }
        public void Read_PS_Version(ModuleEnum mod)
        {
            CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_PS_Version, null);
        }
        public void Read_PS_Nominal_Output_Voltage(ModuleEnum mod)
        {
            CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_PS_Nominal_Output_Voltage, null);
        }
        public void Read_PS_Nominal_Output_Current(ModuleEnum mod)
        {
            CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_PS_Nominal_Output_Current, null);
        }
        public void Read_PS_Production_Date(ModuleEnum mod)
        {
            CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_PS_Production_Date, null);
        }
        /// <summary>
        /// 制造日期
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="time"></param>
        public void Write_PS_Production_Date(ModuleEnum mod, DateTime time)
        {
            byte[] data = new byte[4];

            // The year is split into year % 256 and year / 256, low byte first. Month and day
            // follow as one byte each, making 4 bytes in total.
            byte yearLow = (byte)(time.Year % 256);
            byte yearHeigh = (byte)(time.Year / 256);

            data[0] = yearLow;
            data[1] = yearHeigh;
            data[2] = (byte)time.Month;
            data[3] = (byte)time.Day;

            CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_PS_Production_Date, data);
        }
        public void Read_PS_Output_Voltage_Range(ModuleEnum mod)
        {
            CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_PS_Output_Voltage_Range, null);
        }
        #endregion 电源基本信息


        #region 电源阈值读写
        public void Read_PS_Thr_Temp(ModuleEnum mod)
        {
            CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_PS_Thr_Temp, null);
        }
        /// <summary>
        /// 电源过温阈值 2 出厂设置0-80度 65
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="value"></param>
        public void Write_PS_Thr_Temp(ModuleEnum mod, double value)
        {
            // Only the lower bound is enforced; negative values become 0.
            if (value < 0)
                value = 0;

            // The value is scaled by 100, so 65 becomes 6500 and its high byte is 6500/256
            // truncated to 25.
            double valueOri = ALG.Round(value * 100);

            byte valueLow = (byte)valueOri;
            byte valueHeight = (byte)(valueOri / 256);

            CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_PS_Thr_Temp, new byte[] { valueLow, valueHeight });
        }

        /// <summary>
        /// 读取电源输出端过压阈值
        /// </summary>
        /// <param name="mod"></param>
        public void Read_PS_Thr_Output_OverVoltage(ModuleEnum mod)
        {
            CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_PS_Thr_Output_OverVoltage, null);
        }
        /// <summary>
        /// 电源输出端过压阈值 2 出厂设置  0-1000V 398
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="value"></param>
        public void Write_PS_Thr_Output_OverVoltage(ModuleEnum mod, double value)
        {
            if (value < 0)
                value = 0;

            double valueOri = ALG.Round(value * 100);
            // The cap at 65535 keeps the scaled value within two bytes, so the largest sendable
            // threshold is 655.35. For example, 398 becomes 39800, with high byte 155.
            if (valueOri > ushort.MaxValue)
                valueOri = ushort.MaxValue;

            byte valueLow = (byte)valueOri;
            byte valueHeight = (byte)(valueOri / 256);

            CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_PS_Thr_Output_OverVoltage, new byte[] { valueLow, valueHeight });
        }
        #endregion 电源阈值读写

        #region 电源开关
        /// <summary>
        /// 读取电源预设输出电压
        /// </summary>
        /// <param name="mod"></param>
        public void Read_PS_Preset_Output_Voltage(ModuleEnum mod)
        {
            CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_PS_Preset_Output_Voltage, null);
        }
        /// <summary>
        /// 设置电源预设输出电压 2 0-1000V 恒压模式时30 电流模式时20
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="value"></param>
        public void Write_PS_Preset_Output_Voltage(ModuleEnum mod, double value)
        {
            if (value < 0)
                value = 0;

            double valueOri = ALG.Round(value * 100);
            // The same 65535 cap as the overvoltage threshold limits this setting to 655.35 after
            // ×100 scaling.
            if (valueOri > ushort.MaxValue)
                valueOri = ushort.MaxValue;

            byte valueLow = (byte)valueOri;
            byte valueHeight = (byte)(valueOri / 256);
            CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_PS_Preset_Output_Voltage, new byte[] { valueLow, valueHeight });
        }

        /// <summary>
        /// 电源输出开关状态
        /// </summary>
        /// <param name="mod"></param>
        public void Read_PS_Output_Switch(ModuleEnum mod)
        {
            CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_PS_Output_Switch, null);
        }
        /// <summary>
        /// 设置 电源的开关状态
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="isOn"></param>
        public void Write_PS_Output_Switch(ModuleEnum mod, SwitchEnum isOn)
        {
            // The SwitchEnum value is cast to a single byte and used as the whole payload.
            CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_PS_Output_Switch, new byte[] { (byte)isOn });
        }
        #endregion 电源开关

        #region 电源 实时数值
        public void Read_PS_Input_Voltage(ModuleEnum mod)
        {
            CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_PS_Input_Voltage, null);
        }
        public void Read_PS_Output_Voltage(ModuleEnum mod)
        {
            CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_PS_Output_Voltage, null);
        }
        public void Read_PS_Output_Current(ModuleEnum mod)
        {
            CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_PS_Output_Current, null);
        }

        public void Read_PS_Floor_Temp(ModuleEnum mod)
        {
            CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_PS_Floor_Temp, null);
        }
        public void Read_PS_Statue(ModuleEnum mod)
        {
            CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_PS_Statue, null);
        }

        /// <summary>
        /// 读取报警
        /// </summary>
        /// <param name="mod"></param>
        public void Read_PS_Alarm(ModuleEnum mod)
        {
            CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_PS_Alarm, null);
        }
        #endregion 电源 实时数值
        #endregion 电源

        #region 主板
        /// <summary>
        /// Forwards only to MainCtrlBoard. An old-format version record must pass Is_Version_Valid
        /// against 6.19, and a new-format record passes unchecked.
        /// </summary>
        void Send_To_MainBoard(ModuleEnum mod, ReadWriteEnum rd, CmmdEnum cmd, byte[] data)
        {
            // Any other module is ignored, even if a caller passes it here.
            if (mod != ModuleEnum.MainCtrlBoard)
                return;

            if (dic_Ver_MCU == null)
                return;

            if (dic_Ver_MCU[mod] == null)
                return;

            if (!dic_Ver_MCU[mod].IsNewFormat())
                if (!Is_Version_Valid(dic_Ver_MCU[mod], 6, 19))
                    return;

            CombineCmd(mod, rd, cmd, data);
        }
        /// <summary>
        /// 读取风险值
        /// SD卡抓取功能
        /// </summary>
        /// <param name="rd"></param>
        /// <param name="cmd"></param>
        /// <param name="data"></param>
        void Send_To_External_Device(ReadWriteEnum rd, CmmdEnum cmd, params byte[] data)
        {
            // When no version table exists or the main board has no record, nothing is sent.
            if (dic_Ver_MCU == null)
                return;

            if (dic_Ver_MCU[ModuleEnum.MainCtrlBoard] == null)
                return;

            // This is the same 6.19 rule as Send_To_MainBoard, applied to the main board's record
            // whatever device is targeted.
            if (!dic_Ver_MCU[ModuleEnum.MainCtrlBoard].IsNewFormat())
                if (!Is_Version_Valid(dic_Ver_MCU[ModuleEnum.MainCtrlBoard], 6, 19))
                    return;

            // When the caller passes null for the params array, data stays null, and the command
            // goes out without a payload.
            CombineCmd(External_Device_Addr.Device1, rd, cmd, data);
        }

        /// <summary>
        /// G3的状态寄存器2
        /// 3000C功率监测，目前为板载AD功能
        /// </summary>
        public void Read_MST2(ModuleEnum mod)
        {
            // This is an ungated read for any module.
            CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_MST2, null);
        }

        /// <summary>
        /// 读取仓内温度，即环温不是露点
        /// </summary>
        public void Read_DewTemp(ModuleEnum mod)
        {
            // The main board's request goes through the 6.19 version gate. G3 25W modules get the
            // same command directly, and any other module sends nothing.
            if (mod == ModuleEnum.MainCtrlBoard)
            {
                Send_To_MainBoard(ModuleEnum.MainCtrlBoard, ReadWriteEnum.Read, CmmdEnum.CMD_FPGA_Risk_Value_PD1, null);
            }
            else if (IsG3_25W(mod))
            {
                CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_FPGA_Risk_Value_PD1, null);
            }
        }


        public void Read_Air_Current_Temp(ModuleEnum mod)
        {
            // The air methods send nothing when either main-board version check (9.0.9 or 11.0.11)
            // holds or the module is MFMC 35W. Otherwise they go to the external device.
            if (!((MB_Version_Enable(mod, 9, 0, 9) || MB_Version_Enable(mod, 11, 0, 11)) || IsMFMC_35W(mod)))
            {
                // Null is passed as the params array, so no payload bytes are sent.
                Send_To_External_Device(ReadWriteEnum.Read, CmmdEnum.CMD_PN, null);
            }
        }
        public void Read_Air_Current_Humi(ModuleEnum mod)
        {
            if (!((MB_Version_Enable(mod, 9, 0, 9) || MB_Version_Enable(mod, 11, 0, 11)) || IsMFMC_35W(mod)))
            {
                Send_To_External_Device(ReadWriteEnum.Read, CmmdEnum.CMD_SN, null);
            }
        }
        public void Read_Air_Target_Temp(ModuleEnum mod)
        {
            if (!((MB_Version_Enable(mod, 9, 0, 9) || MB_Version_Enable(mod, 11, 0, 11)) || IsMFMC_35W(mod)))
            {
                Send_To_External_Device(ReadWriteEnum.Read, CmmdEnum.CMD_All, null);
            }
        }
        public void Read_Air_Target_Humi(ModuleEnum mod)
        {
            if (!((MB_Version_Enable(mod, 9, 0, 9) || MB_Version_Enable(mod, 11, 0, 11)) || IsMFMC_35W(mod)))
            {
                Send_To_External_Device(ReadWriteEnum.Read, CmmdEnum.CMD_ModuleID, null);
            }
        }

        public void Write_Air_Target_Temp(ModuleEnum mod, int value)
        {
            if (!((MB_Version_Enable(mod, 9, 0, 9) || MB_Version_Enable(mod, 11, 0, 11)) || IsMFMC_35W(mod)))
            {
                // An out-of-range target is dropped silently rather than clamped. Only 20..50 is
                // sent, as {value, 0}.
                if (value < 20 || value > 50) return;

                Send_To_External_Device(ReadWriteEnum.Write, CmmdEnum.CMD_All, new byte[2] { (byte)value, 0 });
            }
        }
        public void Write_Air_Target_Humi(ModuleEnum mod, int value)
        {
            if (!((MB_Version_Enable(mod, 9, 0, 9) || MB_Version_Enable(mod, 11, 0, 11)) || IsMFMC_35W(mod)))
            {
                // Humidity targets outside 40..90 are dropped without sending. Accepted values go
                // out as {value, 0}.
                if (value < 40 || value > 90) return;

                Send_To_External_Device(ReadWriteEnum.Write, CmmdEnum.CMD_ModuleID, new byte[2] { (byte)value, 0 });
            }
        }

        /// <summary>
        /// 读取chiller高温
        /// </summary>
        /// <param name="mod"></param>
        public void Read_Chiller_High_Temp(ModuleEnum mod)
        {
            // The chiller reads ignore mod. Each one always goes to the external device through
            // the main-board version gate.
            Send_To_External_Device(ReadWriteEnum.Read, CmmdEnum.CMD_Firmware_Version, null);
        }

        /// <summary>
        /// 读取chiller低温
        /// </summary>
        /// <param name="mod"></param>
        public void Read_Chiller_Low_Temp(ModuleEnum mod)
        {
            Send_To_External_Device(ReadWriteEnum.Read, CmmdEnum.CMD_Hardware_Version, null);
        }
        /// <summary>
        /// 读取流量
        /// </summary>
        /// <param name="mod"></param>
        public void Read_Chiller_Flow(ModuleEnum mod)
        {
            // This is the same external-device path as the other chiller reads, with its own
            // command code.
            Send_To_External_Device(ReadWriteEnum.Read, CmmdEnum.CMD_Production_Date, null);
        }
        /// <summary>
        /// 读取流量阈值
        /// </summary>
        /// <param name="mod"></param>
        public void Read_Chiller_Thr_Flow(ModuleEnum mod)
        {
            // The threshold read takes the same gated path and also ignores the mod argument.
            Send_To_External_Device(ReadWriteEnum.Read, CmmdEnum.CMD_Machine_Time, null);
        }
        #endregion 主板
    }
}
