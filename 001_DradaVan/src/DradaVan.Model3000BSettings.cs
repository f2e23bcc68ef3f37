/*
 * Builds and sends laser-module configuration commands for threshold, calibration and lock
 * settings, and decides whether a module or machine type uses a water-cooling switch. Each write
 * clamps its input to a fixed range, scales it to an integer and packs it into a small byte
 * payload. The payload then goes out through Send_3000B, or through CombineCmd for the QBHT lock
 * commands. The read methods only send a request and return nothing. The lock writers and
 * Is_Use_WaterSwitch rely on per-module state kept in dic_Module, dic_MachineType and dic_Ver_MCU,
 * so that state must be filled before they are called.
 */
using System;
using System.Text;

namespace DradaVan
{
    public partial class DradaVan
    {
        /// <summary>
        /// 写水温报警阈值
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="value">100结果为1度</param>
        public void Write_3000B_EWBT_Thr(ModuleEnum mod, double value)
        {
            // Only negative inputs are clamped here; there is no upper bound, unlike
            // Write_3000B_OWBT_Thr.
            if (value < 0)
            {
                value = 0;
            }
            // The threshold is scaled by 100 before packing, so 1.5 degrees becomes 150 and is
            // sent as the payload {150, 0}.
            double dtmp = ALG.Round(value * 100);
            byte byte0 = (byte)(dtmp);
            // The second byte is the scaled value divided by 256 and truncated by the cast, and it
            // goes after the first byte in the payload.
            byte byte1 = (byte)(dtmp / 256);
            this.Send_3000B(mod, ReadWriteEnum.Write, CmmdEnum.CMD_WBT_Thr, new byte[] { byte0, byte1 });
        }
        /// <summary>
        /// 读取输出光通道水温超限报警阈值
        /// </summary>
        /// <param name="mod"></param>
        public void Read_3000B_OWBT_Thr(ModuleEnum mod)
        {
            // Like the other reads that go through Send_3000B, this sends a request with a null
            // payload and returns nothing to the caller.
            this.Send_3000B(mod, ReadWriteEnum.Read, CmmdEnum.CMD_3000B_OWBT_Thr, null);
        }
        /// <summary>
        /// 写水温报警阈值
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="value">100结果为1度</param>
        public void Write_3000B_OWBT_Thr(ModuleEnum mod, double value)
        {
            // The 0..100 clamp keeps the scaled value at most 10000; for example 100 gives 10000,
            // whose second byte is 10000 / 256 = 39.06, truncated to 39.
            double valueMin = 0;
            double valueMax = 100;
            if (value < valueMin)
            {
                value = valueMin;
            }
            else if (value > valueMax)
            {
                value = valueMax;
            }

            double dtmp = ALG.Round(value * 100);
            byte byte0 = (byte)(dtmp);
            byte byte1 = (byte)(dtmp / 256);
            this.Send_3000B(mod, ReadWriteEnum.Write, CmmdEnum.CMD_3000B_OWBT_Thr, new byte[] { byte0, byte1 });
        }
        /// <summary>
        /// Returns true or false for a known configuration and null when a G3 45W module is
        /// detected. The checks run in order and the first match wins, so moving a branch can
        /// change the answer for a module that matches more than one test.
        /// </summary>
        public bool? Is_Use_WaterSwitch(ModuleEnum mod)//是否使用了水冷切换开关
        {
            // In the mid-power group the answer depends on the module's machine type and FPGA
            // family; in any other group it depends only on which module is asked about.
            if (myGroup == GroupEnum.Mid_Power_中功率)
            {
                if (
                this.dic_MachineType[mod] == TypeEnum.MFSC_6000M ||
                this.dic_MachineType[mod] == TypeEnum.MFSC_5000M ||
                this.dic_MachineType[mod] == TypeEnum.MFSC_7500M ||
                this.dic_MachineType[mod] == TypeEnum.MFSC_6200M ||
                this.dic_MachineType[mod] == TypeEnum.MFSC_6000M_G4_8 ||
                this.dic_MachineType[mod] == TypeEnum.MFSC_6000A_G5_0 ||
                this.dic_MachineType[mod] == TypeEnum.MFSC_4000B_G5_0 ||
                this.dic_MachineType[mod] == TypeEnum.MFSC_5000B_G5_0 ||
                this.dic_MachineType[mod] == TypeEnum.MFSC_6000B_G5_0 ||
                this.dic_MachineType[mod] == TypeEnum.MFSC_7500M_G5_0 ||
                this.dic_MachineType[mod] == TypeEnum.MFSC_6200M_G5_0
                )
                {
                    return false;
                }
                else if (this.dic_MachineType[mod] == TypeEnum.MFSC_3000M_DBW_G1_0)
                {
                    return true;
                }
                else if (this.IsFPGA_P24_T_Project_Cabinet(mod))
                {
                    return false;
                }
                else if (this.IsFPGA_P24_T_Project_ECAT(mod))
                {
                    return false;
                }
                else if (this.IsFPGA_P24_T_Project_Global(mod))
                {
                    return false;
                }
                else if (this.IsFPGA_P24_T_Project_Rack(mod))
                {
                    return true;
                }
                else if (this.IsFPGA_S(mod))
                {
                    return true;
                }
                else if (this.IsG3_35W(mod) || this.IsFPGA_P24_35W(mod))
                {
                    return true;
                }
                else if (this.IsG3_45W(mod))
                {
                    // G3 45W modules give null, so callers must handle a third state besides true
                    // and false.
                    return null;
                }
                else//如果是35W的自定义版本则返回true
                {
                    // In the fallback case the answer comes from the part number string, and any
                    // missing module entry, null PN, or PN shorter than six characters leaves the
                    // result false.
                    bool isV035 = false;
                    if (dic_Module[mod] != null)
                    {
                        if (dic_Module[mod].PN != null)
                        {
                            string strTmp = dic_Module[mod].PN;
                            if (strTmp.Length >= 6)
                            {
                                // The last three characters are parsed as a number. For example, a
                                // PN ending in "002" parses to 2 and returns true, while one
                                // ending in "001" parses to 1 and returns false.
                                string strTmp2 = strTmp.Substring(strTmp.Length - 3, 3);
                                try
                                {
                                    double pnVer = Convert.ToDouble(strTmp2);
                                    if (pnVer >= 2)
                                    {
                                        isV035 = true;
                                    }
                                }
                                catch { }

                            }
                        }
                    }
                    if (isV035)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            else
            {
                // Outside the mid-power group, only the main control board reports no water
                // switch; every other module reports true.
                if (mod == ModuleEnum.MainCtrlBoard)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }
        /// <summary>
        /// This is the type-only counterpart of the instance method, for use when no module state
        /// is at hand. It answers null for a null type and for any type that matches no rule, and
        /// it has no part-number fallback.
        /// </summary>
        public static bool? Is_Use_WaterSwitch(TypeEnum? type)
        {
            if (type == null)
            {
                return null;
            }
            else if (IsMFMC(type))
            {
                return false;
            }
            else if (
                type == TypeEnum.MFSC_6000M ||
                type == TypeEnum.MFSC_5000M ||
                type == TypeEnum.MFSC_7500M ||
                type == TypeEnum.MFSC_6200M ||
                type == TypeEnum.MFSC_6000M_G4_8 ||
                type == TypeEnum.MFSC_6000A_G5_0 ||
                type == TypeEnum.MFSC_4000B_G5_0 ||
                type == TypeEnum.MFSC_5000B_G5_0 ||
                type == TypeEnum.MFSC_6000B_G5_0 ||
                type == TypeEnum.MFSC_7500M_G5_0 ||
                type == TypeEnum.MFSC_6200M_G5_0
                )
            {
                return false;
            }
            else if (IsFPGA_P24_T_Project_Global(type))
            {
                return false;
            }
            else if (IsFPGA_P24_T_Project_Cabinet(type))
            {
                return false;
            }
            else if (IsFPGA_P24_T_Project_ECAT(type))
            {
                return false;
            }
            else if (IsFPGA_P24_T_Project_Rack(type))
            {
                return true;
            }
            else if (type == TypeEnum.MFSC_3000M_DBW_G1_0)
            {
                return true;
            }
            else if (IsG3_35W(type) || IsFPGA_P24_35W(type))
            {
                return true;
            }
            else if (IsG3_45W(type))//G3的45W不再支持
            {
                return null;
            }
            else
            {
                // Unrecognised types give null here, whereas the instance overload falls back to
                // the part-number check.
                return null;
            }
        }
        /// <summary>
        /// 读取机箱温度报警使能及阈值
        /// </summary>
        /// <param name="mod"></param>
        public void Read_3000B_BoxT_Alarm_Enable_and_Thr(ModuleEnum mod)
        {
            // The reply to this command carries the enable flag together with the threshold.
            this.Send_3000B(mod, ReadWriteEnum.Read, CmmdEnum.CMD_3000B_BoxT_Alarm_Enable_and_Thr, null);
        }

        /// <summary>
        /// 写入机箱温度报警阈值,兼容RQ,不推荐使用
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="value"></param>
        public void Write_3000B_BoxT_Alarm_Enable_and_Thr(ModuleEnum mod, double value)
        {
            // This overload sends the two-byte threshold with no enable byte, using the same
            // command code as the three-byte overload below.
            if (value < 0)
            {
                value = 0;
            }
            double dtmp = ALG.Round(value * 100);
            byte byte0 = (byte)(dtmp);
            byte byte1 = (byte)(dtmp / 256);
            this.Send_3000B(mod, ReadWriteEnum.Write, CmmdEnum.CMD_3000B_BoxT_Alarm_Enable_and_Thr, new byte[] { byte0, byte1 });
        }
        public void Write_3000B_BoxT_Alarm_Enable_and_Thr(ModuleEnum mod, bool isEnable, double value)
        {
            // The enable flag is the first payload byte: 0xAA when enabled, 0x55 otherwise.
            byte byte0 = 0x55;
            if (isEnable)
            {
                byte0 = 0xAA;
            }
            if (value < 0)
            {
                value = 0;
            }
            // The threshold follows the flag and is scaled by 100; for example, an input of 2 with
            // enable gives {0xAA, 200, 0}.
            double dtmp = ALG.Round(value * 100);
            byte byte1 = (byte)(dtmp);
            byte byte2 = (byte)(dtmp / 256);
            this.Send_3000B(mod, ReadWriteEnum.Write, CmmdEnum.CMD_3000B_BoxT_Alarm_Enable_and_Thr, new byte[] { byte0, byte1, byte2 });
        }

        /// <summary>
        /// 读取机箱湿度报警使能及阈值
        /// </summary>
        /// <param name="mod"></param>
        public void Read_3000B_BoxH_Alarm_Enable_and_Thr(ModuleEnum mod)
        {
            this.Send_3000B(mod, ReadWriteEnum.Read, CmmdEnum.CMD_3000B_BoxH_Alarm_Enable_and_Thr, null);
        }
        /// <summary>
        /// 写入机箱湿度报警阈值,兼容RQ,不推荐使用
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="value"></param>
        public void Write_3000B_BoxH_Alarm_Enable_and_Thr(ModuleEnum mod, double value)
        {
            // This overload sends the two-byte humidity threshold with no enable byte, using the
            // same command code as the three-byte overload.
            if (value < 0)
            {
                value = 0;
            }
            double dtmp = ALG.Round(value * 100);
            byte byte0 = (byte)(dtmp);
            byte byte1 = (byte)(dtmp / 256);
            this.Send_3000B(mod, ReadWriteEnum.Write, CmmdEnum.CMD_3000B_BoxH_Alarm_Enable_and_Thr, new byte[] { byte0, byte1 });
        }
        public void Write_3000B_BoxH_Alarm_Enable_and_Thr(ModuleEnum mod, bool isEnable, double value)
        {
            // The payload has the same layout as the box temperature overload: a flag byte of 0xAA
            // or 0x55, then the scaled threshold bytes.
            byte byte0 = 0x55;
            if (isEnable)
            {
                byte0 = 0xAA;
            }
            if (value < 0)
            {
                value = 0;
            }
            double dtmp = ALG.Round(value * 100);
            byte byte1 = (byte)(dtmp);
            byte byte2 = (byte)(dtmp / 256);
            this.Send_3000B(mod, ReadWriteEnum.Write, CmmdEnum.CMD_3000B_BoxH_Alarm_Enable_and_Thr, new byte[] { byte0, byte1, byte2 });
        }

        public void Read_3000B_Power_AD(ModuleEnum mod)
        {
            // 与 FPGA 模块的 PD7 同码：应答按本请求解释为功率 AD
            if (mod != ModuleEnum.MainCtrlBoard && IsFPGA(mod))
                Read_Pending(mod, CmmdEnum.CMD_TLD3);
        }
        public void Read_3000B_Power_W(ModuleEnum mod)
        {
            // The request has no payload.
            Send_3000B(mod, ReadWriteEnum.Read, CmmdEnum.CMD_Power_W, null);
        }

        public void Read_3000B_K_Value(ModuleEnum mod)
        {
            Send_3000B(mod, ReadWriteEnum.Read, CmmdEnum.CMD_K, null);
        }
        public void Write_3000B_K_Value(ModuleEnum mod, double value)
        {
            // The factor is clamped to 0..100 and scaled by 10000, so the largest scaled value is
            // 1,000,000, which fits in an int. For example, 1.2345 becomes 12345.
            if (value < 0)
            {
                value = 0;
            }
            else if (value > 100)
            {
                value = 100;
            }
            value = ALG.Round(value * 10000);
            // BitConverter.GetBytes produces four bytes in the host machine's byte order.
            byte[] buf = BitConverter.GetBytes((int)value);
            Send_3000B(mod, ReadWriteEnum.Write, CmmdEnum.CMD_K, buf);
        }

        public void Read_3000B_B_Value(ModuleEnum mod)
        {
            Send_3000B(mod, ReadWriteEnum.Read, CmmdEnum.CMD_B, null);
        }
        public void Write_3000B_B_Value(ModuleEnum mod, double value)
        {
            // These bounds are int.MinValue and int.MaxValue divided by 10000, so after scaling
            // the value stays within the int range before the cast.
            if (value < -214748.3648)
            {
                value = -214748.3648;
            }
            else if (value > 214748.3647)
            {
                value = 214748.3647;
            }
            value = ALG.Round(value * 10000);
            byte[] buf = BitConverter.GetBytes((int)value);
            Send_3000B(mod, ReadWriteEnum.Write, CmmdEnum.CMD_B, buf);
        }
        /// <summary>
        /// 读取反光锁定控制
        /// </summary>
        /// <param name="mod"></param>
        public void Read_3000B_Bwd_Lock_Ctrl(ModuleEnum mod)
        {
            this.Send_3000B(mod, ReadWriteEnum.Read, CmmdEnum.CMD_3000B_Backlight_Lock_Ctrl, null);
        }
        /// <summary>
        /// 反光镜清零
        /// </summary>
        /// <param name="mod"></param>
        public void Write_3000B_Bwd_Lock_Clear(ModuleEnum mod)
        {
            // All three backlight-lock writers send both the lock count and the lock hours. Each
            // one needs both cached values and returns without sending if either is missing.
            if (!dic_Module[mod].Lock_Count_Bwd.HasValue || !dic_Module[mod].Lock_Hour_Bwd.HasValue)
            {
                return;
            }
            // The payload is {0x00, count, hours}. This writer resends the cached count and hours
            // unchanged.
            byte[] data = new byte[] { 0x00, dic_Module[mod].Lock_Count_Bwd.Value, dic_Module[mod].Lock_Hour_Bwd.Value };
            this.Send_3000B(mod, ReadWriteEnum.Write, CmmdEnum.CMD_3000B_Backlight_Lock_Ctrl, data);
        }
        public void Write_3000B_Bwd_Lock_Num(ModuleEnum mod, int num)
        {
            if (!dic_Module[mod].Lock_Count_Bwd.HasValue || !dic_Module[mod].Lock_Hour_Bwd.HasValue)
            {
                return;
            }
            // The count is clamped to 1..20. The cached hours value is resent so that only the
            // count changes.
            if (num < 1)
            {
                num = 1;
            }
            else if (num > 20)
            {
                num = 20;
            }
            byte[] data = new byte[] { 0x00, (byte)num, dic_Module[mod].Lock_Hour_Bwd.Value };
            this.Send_3000B(mod, ReadWriteEnum.Write, CmmdEnum.CMD_3000B_Backlight_Lock_Ctrl, data);

            // The cache is updated after the send whether or not the device accepted the value.
            // Later writers then reuse this count.
            dic_Module[mod].Lock_Count_Bwd = (byte)num;
            // The 100 ms sleep blocks the calling thread after each write.
            System.Threading.Thread.Sleep(100);
        }
        public void Write_3000B_Bwd_Lock_Hour(ModuleEnum mod, int hour)
        {
            if (!dic_Module[mod].Lock_Count_Bwd.HasValue || !dic_Module[mod].Lock_Hour_Bwd.HasValue)
            {
                return;
            }
            // The hours are clamped to 0..72, and the cached count is resent alongside them.
            if (hour < 0)
            {
                hour = 0;
            }
            else if (hour > 72)
            {
                hour = 72;
            }
            byte[] data = new byte[] { 0x00, dic_Module[mod].Lock_Count_Bwd.Value, (byte)hour };
            this.Send_3000B(mod, ReadWriteEnum.Write, CmmdEnum.CMD_3000B_Backlight_Lock_Ctrl, data);

            dic_Module[mod].Lock_Hour_Bwd = (byte)hour;
            System.Threading.Thread.Sleep(100);
        }

        /// <summary>
        /// 读取QBHT.
        /// 这是联合命令，需要通过MFMC转发
        /// </summary>
        /// <param name="mod"></param>
        public void Read_MFSC_QBHT_Lock_Ctrl(ModuleEnum mod)
        {
            // The QBHT lock uses CombineCmd instead of Send_3000B, but the payload layout and the
            // cached-value rules match the backlight-lock methods.
            CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_MFSC_QBHT_Lock_Ctrl, null);
        }
        /// <summary>
        /// 清除QBHT.
        /// 这是联合命令，需要通过MFMC转发
        /// </summary>
        /// <param name="mod"></param>
        public void Write_MFSC_QBHT_Lock_Clear(ModuleEnum mod)
        {
            // Both QBHT cached values are required; without them nothing is sent.
            if (!dic_Module[mod].Lock_Count_QBHT.HasValue || !dic_Module[mod].Lock_Hour_QBHT.HasValue)
            {
                return;
            }
            byte[] data = new byte[] { 0x00, dic_Module[mod].Lock_Count_QBHT.Value, dic_Module[mod].Lock_Hour_QBHT.Value };
            CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_MFSC_QBHT_Lock_Ctrl, data);
        }
        /// <summary>
        /// 写入QBHT.
        /// 这是联合命令，需要通过MFMC转发
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="num"></param>
        public void Write_MFSC_QBHT_Lock_Num(ModuleEnum mod, int num)
        {
            if (!dic_Module[mod].Lock_Count_QBHT.HasValue || !dic_Module[mod].Lock_Hour_QBHT.HasValue)
            {
                return;
            }
            // The count range is the same as for the backlight lock, 1..20.
            if (num < 1)
            {
                num = 1;
            }
            else if (num > 20)
            {
                num = 20;
            }
            byte[] data = new byte[] { 0x00, (byte)num, dic_Module[mod].Lock_Hour_QBHT.Value };
            CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_MFSC_QBHT_Lock_Ctrl, data);

            // The cache is updated after the send, followed by the same 100 ms blocking sleep.
            dic_Module[mod].Lock_Count_QBHT = (byte)num;
            System.Threading.Thread.Sleep(100);
        }
        /// <summary>
        /// 写入QBHT小时.
        /// 这是联合命令，需要通过MFMC转发.
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="hour"></param>
        public void Write_MFSC_QBHT_Lock_Hour(ModuleEnum mod, int hour)
        {
            if (!dic_Module[mod].Lock_Count_QBHT.HasValue || !dic_Module[mod].Lock_Hour_QBHT.HasValue)
            {
                return;
            }
            // The hours are clamped to 0..72; the cached QBHT count is resent unchanged.
            if (hour < 0)
            {
                hour = 0;
            }
            else if (hour > 72)
            {
                hour = 72;
            }
            byte[] data = new byte[] { 0x00, dic_Module[mod].Lock_Count_QBHT.Value, (byte)hour };
            CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_MFSC_QBHT_Lock_Ctrl, data);

            dic_Module[mod].Lock_Hour_QBHT = (byte)hour;
            System.Threading.Thread.Sleep(100);
        }

        /// <summary>
        /// 读取水温报警阈值
        /// </summary>
        /// <param name="mod"></param>
        public void Read_3000B_WaterTemp_Thr(ModuleEnum mod)
        {
            this.Send_3000B(mod, ReadWriteEnum.Read, CmmdEnum.CMD_3000B_WaterTemp_Thr, null);
        }

        /// <summary>
        /// 写水温报警阈值
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="value">10结果为1度</param>
        public void Write_3000B_WaterTemp_Thr(ModuleEnum mod, double value)
        {
            // The threshold is limited to 2..5 and scaled by 10 into a single byte, so 3.5 is sent
            // as 35 and the largest byte is 50.
            if (value > 5)
            {
                value = 5;
            }
            else if (value < 2)
            {
                value = 2;
            }
            double dtmp = ALG.Round(value * 10);
            byte byte0 = (byte)(dtmp);
            this.Send_3000B(mod, ReadWriteEnum.Write, CmmdEnum.CMD_3000B_WaterTemp_Thr, new byte[] { byte0 });
        }

        /// <summary>
        /// Returns true only when the module's machine type is in the types list and its MCU
        /// version passes. The version passes if it is in the new format, or if it meets the
        /// major/minor pair chosen for the current group.
        /// </summary>
        private bool Version_Enable(ModuleEnum mod, int verMFSC_Major_Left, int verMFSC_Minor_Left, int verMFMC_Major_Left, int verMFMC_Minor_Left, params TypeEnum[] types)
        {
            bool isValid = false;
            foreach (TypeEnum type in types)
            {
                if (this.dic_MachineType[mod] == type)
                {
                    // A null version entry leaves the result false even when the machine type
                    // matches.
                    if (this.dic_Ver_MCU[mod] != null)
                    {
                        if (this.dic_Ver_MCU[mod].IsNewFormat())
                        {
                            isValid = true;
                        }
                        else
                        {
                            // Mid-power uses the MFSC pair and high-power uses the MFMC pair; any
                            // other group never passes the old-format check.
                            if (this.myGroup == GroupEnum.Mid_Power_中功率)
                            {
                                if (Is_Version_Valid(this.dic_Ver_MCU[mod], verMFSC_Major_Left, verMFSC_Minor_Left)) isValid = true;
                            }
                            else if (this.myGroup == GroupEnum.High_Power_高功率)
                            {
                                if (Is_Version_Valid(this.dic_Ver_MCU[mod], verMFMC_Major_Left, verMFMC_Minor_Left)) isValid = true;
                            }
                        }

                    }
                    // The loop stops at the first matching type, so duplicate entries in types do
                    // not matter.
                    break;
                }
            }
            return isValid;
        }

        /// <summary>
        /// This overload checks only membership of the machine type in the list, with no version
        /// check; an empty list returns false.
        /// </summary>
        private bool Version_Enable(ModuleEnum mod, params TypeEnum[] types)
        {
            bool isValid = false;
            foreach (TypeEnum type in types)
            {
                if (this.dic_MachineType[mod] == type)
                {
                    isValid = true;
                    break;
                }
            }
            return isValid;
        }

        /// <summary>
        /// 读取功率校准系数
        /// </summary>
        /// <param name="mod"></param>
        public void Read_3000B_Power_Calibration_Coefficient(ModuleEnum mod)
        {
            // If the module does not support power calibration, nothing is sent and no error is
            // raised; the same gate wraps every power-calibration method.
            if (Is_Func_Valid_Power_Calibration(mod))
            {
                Send_3000B(mod, ReadWriteEnum.Read, CmmdEnum.CMD_3000B_Power_Calibration_Coefficient, null);
            }
        }

        /// <summary>
        /// 写功率校准系数
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="value"></param>
        public void Write_3000B_Power_Calibration_Coefficient(ModuleEnum mod, int value)
        {
            if (Is_Func_Valid_Power_Calibration(mod))
            {
                // vmax is 255, so the coefficient is clamped to the single-byte range 0..255
                // before the cast.
                int vmax = ((0x01 << 8) - 1);
                if (value > vmax)
                {
                    value = vmax;
                }
                else if (value < 0)
                {
                    value = 0;
                }
                byte dtmp = (byte)value;
                Send_3000B(mod, ReadWriteEnum.Write, CmmdEnum.CMD_3000B_Power_Calibration_Coefficient, new byte[] { dtmp });
            }
        }
        /// <summary>
        /// 读取功率校准范围
        /// </summary>
        /// <param name="mod"></param>
        public void Read_3000B_Power_Calibration_Range(ModuleEnum mod)
        {
            if (Is_Func_Valid_Power_Calibration(mod))
            {
                Send_3000B(mod, ReadWriteEnum.Read, CmmdEnum.CMD_3000B_Power_Calibration_Range, null);
            }
        }

        /// <summary>
        /// 写功率校准范围
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="value"></param>
        public void Write_3000B_Power_Calibration_Range(ModuleEnum mod, double value)
        {
            if (Is_Func_Valid_Power_Calibration(mod))
            {
                byte range = 0;
                // Only exactly 5, 8 or 10 are accepted, compared as doubles; any other value, such
                // as 7.99, returns without sending anything.
                if (value == 5)
                {
                    range = 0x55;
                }
                else if (value == 8)
                {
                    range = 0x88;
                }
                else if (value == 10)
                {
                    range = 0xAA;
                }
                else
                {
                    return;
                }
                Send_3000B(mod, ReadWriteEnum.Write, CmmdEnum.CMD_3000B_Power_Calibration_Range, new byte[] { range });
            }
        }
        /// <summary>
        /// 读取功率校准使能
        /// </summary>
        /// <param name="mod"></param>
        public void Read_3000B_Power_Calibration_Enable(ModuleEnum mod)
        {
            if (Is_Func_Valid_Power_Calibration(mod))
            {
                // Power-calibration enable is read and written with the CMD_915nm_Switch command
                // code.
                Send_3000B(mod, ReadWriteEnum.Read, CmmdEnum.CMD_915nm_Switch, null);
            }
        }

        /// <summary>
        /// 写功率校准使能
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="isEnable"></param>
        public void Write_3000B_Power_Calibration_Enable(ModuleEnum mod, bool isEnable)
        {
            if (Is_Func_Valid_Power_Calibration(mod))
            {
                // The payload is a single byte: 0xAA to enable, 0x55 to disable.
                byte range = 0x55;
                if (isEnable)
                {
                    range = 0xAA;
                }
                Send_3000B(mod, ReadWriteEnum.Write, CmmdEnum.CMD_915nm_Switch, new byte[] { range });
            }
        }
    }
}
