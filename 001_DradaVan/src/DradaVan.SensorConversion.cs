/*
 * Turns raw readings from the main control board and the pump modules into scaled values, and
 * classifies machine types for the laser groups. Each private Do_ handler converts one raw
 * reading, stores the result in dic_Module or in the jagged buffers buf_Current and buf_Temp, and
 * then calls the matching callback if one is attached. The public Refresh_ methods run later over
 * those buffers. For each module with a stored row and a known Pump_Switch mask, they compute the
 * pump average or maximum. ClearBuf_Current empties the current buffer so that new readings start
 * fresh rows. The static Is and Similar_MachineType predicates compare TypeEnum values and need no
 * instance state.
 */
using System;
using System.Management;

namespace DradaVan
{
    public partial class DradaVan
    {
        /// <summary>
        /// 是否为多模高功率合束-双路-QBH2
        /// </summary>
        public bool IsMFMC_DW_QBH2()
        {
            // Reads the machine type stored for the main control board, and only in the high-power
            // group. In any other group the result stays false without looking up the type.
            bool x = false;
            ModuleEnum Mod1 = ModuleEnum.MainCtrlBoard;
            if (myGroup == GroupEnum.High_Power_高功率)
            {
                // dic_MachineType holds TypeEnum values, so this call binds to the static
                // TypeEnum? overload and not to the ModuleEnum overload. It is true only for
                // MFMC_6000DW.
                x = IsMFMC_DW_QBH2(dic_MachineType[Mod1]);
            }

            return x;
        }
        /// <summary>
        /// 是否为多模高功率合束-双路-(QBH1,QBH2)
        /// </summary>
        public bool IsMFMC_DW(ModuleEnum? mod)
        {
            // A null module, or any module other than the main control board, gives false. Unlike
            // the QBH1 and QBH2 instance checks, this one does not check myGroup.
            if (mod == null)
            {
                return false;
            }
            else
            {
                if (mod != ModuleEnum.MainCtrlBoard)
                {
                    return false;
                }
                else
                {
                    return IsMFMC_DW(dic_MachineType[mod.Value]);
                }
            }
        }
        /// <summary>
        /// 是否为多模高功率合束-双路-QBH1
        /// </summary>
        public bool IsMFMC_DW_QBH1(ModuleEnum modBuf)
        {
            // True only when three conditions hold together: the group is high power, the main
            // board's type is MFMC_4000DW, and the module asked about is Module_1. For example,
            // Module_2 on an MFMC_4000DW machine gives false.
            bool x = false;
            if (myGroup == GroupEnum.High_Power_高功率)
            {
                ModuleEnum Mod1 = ModuleEnum.MainCtrlBoard;
                if (dic_MachineType[Mod1] == TypeEnum.MFMC_4000DW)
                {
                    if (modBuf == ModuleEnum.Module_1)
                    {
                        x = true;
                    }
                }
            }

            return x;
        }
        /// <summary>
        /// 是否为多模高功率合束-双路-QBH2
        /// </summary>
        public bool IsMFMC_DW_QBH2(ModuleEnum modBuf)
        {
            // Same pattern as the QBH1 check, but it needs MFMC_6000DW together with Module_2.
            bool x = false;
            if (myGroup == GroupEnum.High_Power_高功率)
            {
                ModuleEnum Mod1 = ModuleEnum.MainCtrlBoard;
                if (dic_MachineType[Mod1] == TypeEnum.MFMC_6000DW)
                {
                    if (modBuf == ModuleEnum.Module_2)
                    {
                        x = true;
                    }
                }
            }

            return x;
        }

        /// <summary>
        /// 是否为多模高功率合束-双路-(QBH1,QBH2)
        /// </summary>
        public static bool IsMFMC_DW(TypeEnum? type)
        {
            // Null is never a dual type. Otherwise the result is true for exactly the two types
            // MFMC_6000DW and MFMC_4000DW.
            if (type == null)
            {
                return false;
            }
            else
            {
                bool x = false;
                if (type == TypeEnum.MFMC_6000DW || type == TypeEnum.MFMC_4000DW)
                {
                    x = true;
                }

                return x;
            }
        }
        /// <summary>
        /// 是否为多模高功率合束-双路-QBH1
        /// </summary>
        public static bool IsMFMC_DW_QBH1(TypeEnum? type)
        {
            // Of the two dual types, only MFMC_4000DW counts as QBH1. Null and every other type
            // give false.
            if (type == null)
            {
                return false;
            }
            else
            {
                bool x = false;
                if (type == TypeEnum.MFMC_4000DW)
                {
                    x = true;
                }

                return x;
            }
        }
        /// <summary>
        /// 是否为多模高功率合束-双路-QBH2
        /// </summary>
        public static bool IsMFMC_DW_QBH2(TypeEnum? type)
        {
            // Of the two dual types, only MFMC_6000DW counts as QBH2. Null and every other type
            // give false.
            if (type == null)
            {
                return false;
            }
            else
            {
                bool x = false;
                if (type == TypeEnum.MFMC_6000DW)
                {
                    x = true;
                }

                return x;
            }
        }

        /// <summary>
        /// 相似机型判断
        /// </summary>
        public static bool Similar_MachineType(TypeEnum? type, TypeEnum? oldType)
        {
            // Starts as similar and returns false at the first family predicate on which the two
            // types disagree. Each A && !B || !A && B test is an exclusive-or. The checks go down
            // a tree: MFMC or not, then sub-families inside the branch both types share. If both
            // types are MFMC types that pass the earlier checks, MFMC_4000DW against MFMC_6000DW
            // still fails at the QBH1 test, because only the first one is QBH1.
            bool x = true;

            if (IsMFMC(type) && !IsMFMC(oldType) || (!IsMFMC(type) && IsMFMC(oldType)))
            {
                x = false;
                return x;
            }
            if (IsMFMC(type) && IsMFMC(oldType))
            {
                if (IsMFMC_10K_MFSC(type) && !IsMFMC_10K_MFSC(oldType) || (!IsMFMC_10K_MFSC(type) && IsMFMC_10K_MFSC(oldType)))
                {
                    x = false;
                    return x;
                }
                if (IsMFMC_35W(type) && !IsMFMC_35W(oldType) || (!IsMFMC_35W(type) && IsMFMC_35W(oldType)))
                {
                    x = false;
                    return x;
                }
                if (IsMFMC_35W_ECAT(type) && !IsMFMC_35W_ECAT(oldType) || (!IsMFMC_35W_ECAT(type) && IsMFMC_35W_ECAT(oldType)))
                {
                    x = false;
                    return x;
                }
                // Both types must agree on being dual before their QBH1 and QBH2 membership is
                // compared.
                if (IsMFMC_DW(type) && !IsMFMC_DW(oldType) || (!IsMFMC_DW(type) && IsMFMC_DW(oldType)))
                {
                    x = false;
                    return x;
                }
                if (IsMFMC_DW(type) && IsMFMC_DW(oldType))
                {
                    if (IsMFMC_DW_QBH1(type) && !IsMFMC_DW_QBH1(oldType) || (!IsMFMC_DW_QBH1(type) && IsMFMC_DW_QBH1(oldType)))
                    {
                        x = false;
                        return x;
                    }
                    if (IsMFMC_DW_QBH2(type) && !IsMFMC_DW_QBH2(oldType) || (!IsMFMC_DW_QBH2(type) && IsMFMC_DW_QBH2(oldType)))
                    {
                        x = false;
                        return x;
                    }
                }
            }
            else
            {
                // This branch is reached only when neither type is MFMC, because the first test
                // already rejected a mixed pair.
                if (IsMD(type) && !IsMD(oldType) || (!IsMD(type) && IsMD(oldType)))
                {
                    x = false;
                    return x;
                }
                if (IsG3(type) && !IsG3(oldType) || (!IsG3(type) && IsG3(oldType)))
                {
                    x = false;
                    return x;
                }
                if (IsG3(type) && IsG3(oldType))
                {
                    if (IsG3_45W(type) && !IsG3_45W(oldType) || (!IsG3_45W(type) && IsG3_45W(oldType)))
                    {
                        x = false;
                        return x;
                    }
                    // Inside the G3_45W family, sharing the family is not enough. The two types
                    // must be the identical enum value.
                    if (IsG3_45W(type) && IsG3_45W(oldType))
                    {
                        if (type != oldType)
                        {
                            x = false;
                            return x;
                        }
                    }

                    if (IsG3_35W(type) && !IsG3_35W(oldType) || (!IsG3_35W(type) && IsG3_35W(oldType)))
                    {
                        x = false;
                        return x;
                    }
                    // G3_35W follows the same rule: both types must be the exact same value, not
                    // just the same family.
                    if (IsG3_35W(type) && IsG3_35W(oldType))
                    {
                        if (type != oldType)
                        {
                            x = false;
                            return x;
                        }
                    }

                    if (IsG3_25W(type) && !IsG3_25W(oldType) || (!IsG3_25W(type) && IsG3_25W(oldType)))
                    {
                        x = false;
                        return x;
                    }
                    if (IsG3_25W(type) && IsG3_25W(oldType))
                    {
                        // Inside G3_25W, the only extra condition is agreement on the
                        // Simplify_PowerMonitor variant. Other differences inside this family
                        // still count as similar.
                        if (IsG3_25W_Simplify_PowerMonitor(type) && !IsG3_25W_Simplify_PowerMonitor(oldType) || (!IsG3_25W_Simplify_PowerMonitor(type) && IsG3_25W_Simplify_PowerMonitor(oldType)))
                        {
                            x = false;
                            return x;
                        }
                    }
                }
                else
                {
                    // These are non-MFMC, non-G3 types. Only when both are FPGA types are the FPGA
                    // sub-variants and the water-switch flag compared. Two types that are both
                    // non-FPGA reach the end and count as similar.
                    if (IsFPGA(type) && !IsFPGA(oldType) || (!IsFPGA(type) && IsFPGA(oldType)))
                    {
                        x = false;
                        return x;
                    }
                    if (IsFPGA(type) && IsFPGA(oldType))
                    {
                        if (IsFPGA_P12(type) && !IsFPGA_P12(oldType) || (!IsFPGA_P12(type) && IsFPGA_P12(oldType)))
                        {
                            x = false;
                            return x;
                        }
                        if (IsFPGA_P24(type) && !IsFPGA_P24(oldType) || (!IsFPGA_P24(type) && IsFPGA_P24(oldType)))
                        {
                            x = false;
                            return x;
                        }
                        if (IsFPGA_P24_T_Project(type) && !IsFPGA_P24_T_Project(oldType) || (!IsFPGA_P24_T_Project(type) && IsFPGA_P24_T_Project(oldType)))
                        {
                            x = false;
                            return x;
                        }
                        if (IsFPGA_P24_25W(type) && !IsFPGA_P24_25W(oldType) || (!IsFPGA_P24_25W(type) && IsFPGA_P24_25W(oldType)))
                        {
                            x = false;
                            return x;
                        }
                        if (IsFPGA_P24_LightLeak(type) && !IsFPGA_P24_LightLeak(oldType) || (!IsFPGA_P24_LightLeak(type) && IsFPGA_P24_LightLeak(oldType)))
                        {
                            x = false;
                            return x;
                        }
                        if (IsFPGA_P24_35W(type) && !IsFPGA_P24_35W(oldType) || (!IsFPGA_P24_35W(type) && IsFPGA_P24_35W(oldType)))
                        {
                            x = false;
                            return x;
                        }
                        if (IsFPGA_P24_35W_L1(type) && !IsFPGA_P24_35W_L1(oldType) || (!IsFPGA_P24_35W_L1(type) && IsFPGA_P24_35W_L1(oldType)))
                        {
                            x = false;
                            return x;
                        }
                        if (IsFPGA_P24_35W_L2(type) && !IsFPGA_P24_35W_L2(oldType) || (!IsFPGA_P24_35W_L2(type) && IsFPGA_P24_35W_L2(oldType)))
                        {
                            x = false;
                            return x;
                        }
                        if (IsFPGA_S(type) && !IsFPGA_S(oldType) || (!IsFPGA_S(type) && IsFPGA_S(oldType)))
                        {
                            x = false;
                            return x;
                        }
                        // Is_Use_WaterSwitch returns a value that is compared directly. Any
                        // difference between the two types makes them dissimilar.
                        if (Is_Use_WaterSwitch(type) != Is_Use_WaterSwitch(oldType))
                        {
                            x = false;
                            return x;
                        }
                    }
                }
            }
            return x;
        }

        //是否到代理商要求的越级时间
        public bool IsDue_Agent()
        {
        
            // The main board's flag is checked first, and a true there ends the search at once.
            if (mainBoard_AlarmTimes.Due_Agent == true)
            {
                return true;
            }

            // Goes through every ModuleEnum name, ALL included, and skips only MainCtrlBoard. So
            // alarmTimes needs an entry for each of the other values. The first module whose
            // Due_Agent is true makes the result true.
            foreach (string s in Enum.GetNames(typeof(ModuleEnum)))
            {
                ModuleEnum mod = (ModuleEnum)Enum.Parse(typeof(ModuleEnum), s);
                if (mod != ModuleEnum.MainCtrlBoard)
                {
                    if (alarmTimes[mod].Due_Agent == true)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
        //是否到厂家要求的越级时间
        public bool IsDue_Manufacturer()
        {
         
            // Same scan as IsDue_Agent, but over Due_Manufacturer: the main board first, then
            // every other ModuleEnum value through alarmTimes.
            if (mainBoard_AlarmTimes.Due_Manufacturer == true)
            {
                return true;
            }
            foreach (string s in Enum.GetNames(typeof(ModuleEnum)))
            {
                ModuleEnum mod = (ModuleEnum)Enum.Parse(typeof(ModuleEnum), s);
                if (mod != ModuleEnum.MainCtrlBoard)
                {
                    if (alarmTimes[mod].Due_Manufacturer == true)
                    {
                        return true;
                    }
                }
            }


            return false;
        }

        /// <summary>
        /// Returns null instead of throwing when no date can be built from the inputs.
        /// </summary>
        private DateTime? GetDateTime(int year, int month, int day)
        {
            DateTime? x = null;
            try
            {
                x = new DateTime(year, month, day);
            }
            catch
            {
                // An invalid day falls back to the first day of the next month. For example, 2023,
                // 2, 30 gives 2023-03-01. If month + 1 is also invalid, as with month 12, x stays
                // null.
                try
                {
                    x = new DateTime(year, month + 1, 1);
                }
                catch
                {
                }
            }
            return x;
        }
        //清空记录之前的数据
        public void ClearBuf_Current()
        {
            // buf_Current is a jagged array, so clearing it sets each row reference to null.
            // Do_Current_Pump then allocates fresh rows, and the Refresh methods skip modules
            // until new readings arrive.
            Array.Clear(buf_Current, 0, buf_Current.Length);
            Init_Buf_Current = false;
        }   
        //处理泵浦电流
        private void Do_Current_Pump(ModuleEnum mod, int pumpNum, int value)
        {
            // The flag is set before the main-board check, so a main-board reading marks the
            // buffer as started even though nothing is stored.
            Init_Buf_Current = true; 
            if (mod == ModuleEnum.MainCtrlBoard)
            {
                return;
            }
            double x = GetPumpCurrent(mod, value);

            // Row 0 belongs to ModuleEnum.ALL. Every other module uses row (int)mod - 100. The
            // Refresh methods read row n for Module_n, so the two agree only when Module_n has the
            // value 100 + n.
            if (mod == ModuleEnum.ALL)
            {
                if (buf_Current[0] == null)
                {
                    buf_Current[0] = new double[24];
                }
                // pumpNum is 1-based. Each row holds 24 entries, so pump numbers 1 to 24 fit.
                buf_Current[0][pumpNum - 1] = x;

            }
            else
            {
                int i = (int)mod - 100;

                if (buf_Current[i] == null)
                {
                    buf_Current[i] = new double[24];
                }
                buf_Current[i][pumpNum - 1] = x;

            }

            if (CallBack_ILD != null)
            {
                CallBack_ILD(mod, pumpNum, x);
            }
        }
        /// <summary>
        /// The scaling depends on the module type, tested in this order: FPGA, G3_45W, G3_35W, then
        /// the default. The result is rounded to three decimals.
        /// </summary>
        private double GetPumpCurrent(ModuleEnum mod, int value)
        {
            double x;
            if (this.IsFPGA(mod))
            {
                // Worked example: a raw value of 2048 gives 2048 × 25 / 4095 ≈ 12.503.
                x = value * 2.5 * 10.0 / 4095;
            }
            else if (this.IsG3_45W(mod))
            {
                // For G3_45W the raw value is hundredths. For example, 1234 gives 12.34.
                x = value / 100.0;
            }
            else if (this.IsG3_35W(mod))
            {
                // The hardware version is compared as the exact string "9.07". With that version a
                // raw value of 4095 gives 3.3 × 12 × 1.1 = 43.56. With any other G3_35W version it
                // gives 33.0.
                if (dic_Ver_Hardware[mod].ToString() == "9.07")
                {
                    x = value / 4095.0 * 3.3 * 12 * 1.1;
                }
                else
                {
                    x = value / 4095.0 * 3.3 * 10;
                }
            }
            else
            {
                x = value / 4095.0 * 3.3 * 10;
            }

            return ALG.Round(x, 3); 
        }
       
        //处理泵浦温度
        private void Do_Temp_Pump(ModuleEnum mod, int pumpNum, int value)
        {

            // Main-board readings are ignored here. Pump temperature is converted with the module
            // formula, because isMB is passed as false.
            if (mod == ModuleEnum.MainCtrlBoard)
            {
                return;
            }

            double x = 0;
            double? y = GetTemp_Punctate(mod, false, value);
            // A failed conversion, meaning a resistance outside the thermistor table, is stored
            // and reported as 0 rather than null.
            if (y != null)
            {
                x = y.Value;
            }


            // The row layout matches buf_Current: row 0 for ALL and row (int)mod - 100 otherwise.
            // Each temperature row has 12 entries, so pumpNum runs from 1 to 12.
            if (mod == ModuleEnum.ALL)
            {
                if (buf_Temp[0] == null)
                {
                    buf_Temp[0] = new double[12];
                }
                buf_Temp[0][pumpNum - 1] = x;
            }
            else
            {
                int i = (int)mod - 100;
                if (buf_Temp[i] == null)
                {
                    buf_Temp[i] = new double[12];
                }
                buf_Temp[i][pumpNum - 1] = x;
            }

            if (CallBack_TLD != null)
            {
                CallBack_TLD(mod, pumpNum, x);
            }
        }

        //泵浦温度平均值
        public void Refresh_PumpT_Avg()
        {
            // Runs only for the high-power group. It covers modules 1 to 12, and only those with a
            // temperature row and a known Pump_Switch mask.
            if (myGroup == GroupEnum.High_Power_高功率)
            {
                for (int Modnum = 1; Modnum <= 12; Modnum++)
                {
                    if (buf_Temp[Modnum] != null)
                    {
                        ModuleEnum mod = (ModuleEnum)Enum.Parse(typeof(ModuleEnum), "Module_" + Modnum.ToString());
                        if (dic_Module[mod].Pump_Switch != null)
                        {
                            double sum = 0;  //模块的泵浦温度和
                            int num = 0;    //泵浦数量
                            // An FPGA module reports only the single value in slot 8, which is
                            // pump 9, so its average is that one reading.
                            if (this.IsFPGA(mod))
                            {
                                sum = buf_Temp[Modnum][8];
                                num = 1;
                            }
                            else
                            {
                                for (int i = 0; i < 12; i++)
                                {
                                    // Bit i of Pump_Switch selects pump i + 1. For example, a mask
                                    // of 0b101 averages pumps 1 and 3.
                                    if ((dic_Module[mod].Pump_Switch.Value & (1 << i)) > 0)
                                    {
                                        num++;
                                        sum = sum + buf_Temp[Modnum][i];
                                        
                                    }
                                }
                            }
                            double c = sum / num;  //模块的泵浦温度平均值
                            if (CallBack_TLD_Avg != null)
                            {
                                CallBack_TLD_Avg(mod, c);
                            }
                        }
                    }
                }
            }
        }

        //泵浦电流平均值
        public void Refresh_PumpI_Avg()
        {
            // Same selection as the temperature average, but over buf_Current. Modules with no
            // current row or no Pump_Switch mask are skipped.
            if (myGroup == GroupEnum.High_Power_高功率)
            {
                for (int Modnum = 1; Modnum <= 12; Modnum++)
                {
                    if (buf_Current[Modnum] != null)
                    {
                        ModuleEnum mod = (ModuleEnum)Enum.Parse(typeof(ModuleEnum), "Module_" + Modnum.ToString());
                        if (dic_Module[mod].Pump_Switch != null)
                        {
                            double sum = 0;  //模块的泵浦电流和
                            int num = 0;    //泵浦数量
                            int loop = 12;
                            // FPGA_P24 modules use mask bits 0 to 23, which match the 24-entry
                            // current rows. All other modules use the first 12 bits.
                            if (this.IsFPGA_P24(mod))
                            {
                                loop = 24;
                            }
                            for (int i = 0; i < loop; i++)
                            {
                                if ((dic_Module[mod].Pump_Switch.Value & (1 << i)) > 0)
                                {
                                    num++;
                                    sum = sum + buf_Current[Modnum][i];
                                }
                            }
                            double c = sum / num;  //模块的泵浦电流平均值
                            if (CallBack_ILD_Avg != null)
                            {
                                CallBack_ILD_Avg(mod, c);
                            }
                        }
                    }
                }
            }
        }

        //泵浦的最大温度
        public void Refresh_PumpT_Max()
        {
            if (myGroup == GroupEnum.High_Power_高功率)
            {
                for (int Modnum = 1; Modnum <= 12; Modnum++)
                {
                    if (buf_Temp[Modnum] != null)
                    {
                        ModuleEnum mod = (ModuleEnum)Enum.Parse(typeof(ModuleEnum), "Module_" + Modnum.ToString());
                        if (dic_Module[mod].Pump_Switch != null)
                        {
                            // The maximum starts at 0. An FPGA module again uses only slot 8, and
                            // other modules compare only the pumps enabled in Pump_Switch.
                            double max = 0;
                            if (this.IsFPGA(mod))
                            {
                                max = buf_Temp[Modnum][8];
                            }
                            else
                            {
                                for (int i = 0; i < 12; i++)
                                {
                                    if ((dic_Module[mod].Pump_Switch.Value & (1 << i)) > 0)
                                    {
                                        if (max < buf_Temp[Modnum][i])
                                            max = buf_Temp[Modnum][i];
                                    }
                                }
                            }

                            // Besides calling the callback, the result is kept in the main board's
                            // Mod_TLD_Max, at the 0-based module index.
                            dic_Module[ModuleEnum.MainCtrlBoard].Mod_TLD_Max[Modnum - 1] = max;

                            if (CallBack_TLD_Max != null)
                            {
                                CallBack_TLD_Max(mod, max);
                            }

                        }
                    }
                }
            }
        }

        //泵浦的最大电流
        public void Refresh_PumpI_Max()
        {
            if (myGroup == GroupEnum.High_Power_高功率)
            {
                for (int Modnum = 1; Modnum <= 12; Modnum++)
                {
                    if (buf_Current[Modnum] != null)
                    {
                        ModuleEnum mod = (ModuleEnum)Enum.Parse(typeof(ModuleEnum), "Module_" + Modnum.ToString());
                        if (dic_Module[mod].Pump_Switch != null)
                        {
                            // Scans 24 pumps for FPGA_P24 modules and 12 otherwise, counting only
                            // enabled pumps. The result is stored in the main board's Mod_ILD_Max
                            // at index Modnum - 1.
                            double max = 0;
                            int loop = 12;
                            if (this.IsFPGA_P24(mod))
                            {
                                loop = 24;
                            }
                            for (int i = 0; i < loop; i++)
                            {
                                if ((dic_Module[mod].Pump_Switch.Value & (1 << i)) > 0)
                                {
                                    if (max < buf_Current[Modnum][i])
                                        max = buf_Current[Modnum][i];
                                }
                            }
                            dic_Module[ModuleEnum.MainCtrlBoard].Mod_ILD_Max[Modnum - 1] = max;
                            if (CallBack_ILD_Max != null)
                            {
                                CallBack_ILD_Max(mod, max);
                            }
                        }
                    }
                }
            }
        }

        //泵浦温度
        private double? DoTemp_Punctate(ModuleEnum mod, bool isMB, dReceive_WBT myCallBack, int ad)
        {
            // The callback gets true with a temperature, or null with null when the resistance is
            // outside the table.
            bool? b = true;
            double? x = GetTemp_Punctate(mod, isMB, ad);
            if (x == null)
            {
                b = null;
            }

            if (myCallBack != null)
            {
                myCallBack(mod, b, x);
            }
            return x;
        }
        private double? GetTemp_Punctate(ModuleEnum mod, bool isMB, int value)
        {
            // The reference voltage is chosen in this order. A main-board reading with an
            // old-format MCU version gets 3.0. Otherwise a G3_45W module gets 3.3. Everything else
            // gets 2.5.
            double V_ref = 2.5;

            if (isMB && !dic_Ver_MCU[ModuleEnum.MainCtrlBoard].IsNewFormat())
            {
                V_ref = 3.0;
            }
            else if (this.IsG3_45W(mod))
            {
                V_ref = 3.3;
            }

            double R_API = 3.3;
            double Vad = value;
            // Worked example: value 2048 with V_ref 2.5 gives 33 × 2048 / (10237.5 − 6758.4) ≈
            // 19.43. That resistance is then looked up in a thermistor table.
            double Rvalue = (33 * Vad / (4095 * V_ref - R_API * Vad));
            // The 45W table is used only for G3_45W modules, and only when DateTimeMCU1 is not
            // later than DateTimeMCU. Every other case uses the general table.
            if (this.IsG3_45W(mod) && DateTimeMCU1 <= DateTimeMCU)
            {
                return kΩToTemperature_Pump_45W(Rvalue);
            }
            else
            {
                return kΩToTemperature_Pump(Rvalue);
            }
        }

        //泵浦温度
        private double? kΩToTemperature_Pump(double Rvalue)
        {
            // The range checks treat the first entry as the upper bound and the last entry as the
            // lower bound. A resistance outside that span gives null.
            if (Rvalue < thermistor_Array[thermistor_Array.Length - 1])
            {
                return null;
            }
            if (Rvalue > thermistor_Array[0])
            {
                return null;
            }

            // Returns the index of the first entry that is not above Rvalue, minus 40. The result
            // is a whole degree, so index 0 gives −40 and index 65 gives 25.
            for (int i = 0; i < thermistor_Array.Length; i++)
            {
                if (thermistor_Array[i] <= Rvalue)
                {
                    return i - 40.0;
                }
            }
            return null;
        }
        /// <summary>
        /// Same lookup as kΩToTemperature_Pump, but over thermistor_Array_45W. The result is also a
        /// whole degree starting at −40.
        /// </summary>
        private double? kΩToTemperature_Pump_45W(double Rvalue)
        {
            if (Rvalue < thermistor_Array_45W[thermistor_Array_45W.Length - 1])
            {
                return null;
            }
            if (Rvalue > thermistor_Array_45W[0])
            {
                return null;
            }

            for (int i = 0; i < thermistor_Array_45W.Length; i++)
            {
                if (thermistor_Array_45W[i] <= Rvalue)
                {
                    return i - 40.0;
                }
            }
            return null;
        }


       

        //处理底板实际水流量
        private void Do_Water_Flow(ModuleEnum mod, int value)
        {
            // The raw value is tenths. For example, 123 gives a flow of 12.3.
            double x = ALG.Round(value / 10.0, 3);
            
            dic_Module[mod].Water_Flow = x;
            if (CallBack_Water_Flow != null)
            {
                CallBack_Water_Flow(mod, x); 
            }
        }

        //处理底板温度大小
        private double? Do_WBT(ModuleEnum mod, dReceive_WBT myCallBack, int input)
        {
            // Each V_ref comes with its own upper limit A_MAX. Inputs above the limit are
            // rejected, which keeps Vad below V_ref: 2800 gives about 2.256 V against 2.5, 3400
            // gives about 2.740 V against 3.0, and 4055 gives about 3.268 V against 3.3. This
            // keeps the divisor in the resistance formula positive.
            double V_ref = 2.5;
            int A_MAX = 2800;
            if (mod == ModuleEnum.MainCtrlBoard && !dic_Ver_MCU[ModuleEnum.MainCtrlBoard].IsNewFormat())
            {
                V_ref = 3.0;
                A_MAX = 3400;
            }
            else if (this.IsG3_45W(mod))
            {
                V_ref = 3.3;
                A_MAX = 4050 + 5;
            }

            double? Temp = null;
            bool? ret = null;
            // Three outcomes go to the callback: null for a reading over the limit, false for a
            // reading below 10, and true for a valid conversion.
            if (input > A_MAX)
            {
                ret = null;
                Temp = null;
            }
            else if (input < 10)
            {
                ret = false;
                Temp = null;
            }
            else
            {
                double R_API = 3.3;
                double Vad = input / 4095.0 * R_API;
                // Worked example: input 1500 with V_ref 2.5 gives Vad ≈ 1.2088. The resistance is
                // then 10 × 1.2088 / 1.2912 ≈ 9.362, which kΩToTemperature_Box turns into about
                // 45.51.
                double Rvalue = 10 * Vad / (V_ref - Vad);

                if (this.IsG3_45W(mod))
                {
                    double y = kΩToTemperature_Box_45W(Rvalue);
                    
                        Temp = ALG.Round(y, 2);
                        // For G3_45W only, a result above 94 or below −30 returns null right away,
                        // and the callback is not called for that reading.
                        if (Temp > 94)
                        {
                            Temp = null;
                            return Temp;
                        }
                        if (Temp < -30)
                        {
                            Temp = null;
                            return Temp;
                        }

                  
                }
                else
                {
                    double y = kΩToTemperature_Box(Rvalue);
                    Temp = ALG.Round(y, 2);
                }
                ret = true;

            }

            if (myCallBack != null)
            {
                myCallBack(mod, ret, Temp);
            }
            return Temp;
        }

        //底板温度  t=a*R^3+b*R^2+cR+d
        private double kΩToTemperature_Box(double Rvalue)
        {
            // A cubic fit in resistance. Resistances up to 30 use the first coefficient set, and
            // larger ones use the second.
            double a;
            double b;
            double c;
            double d;
            if (Rvalue <= 30)
            {
                a = -0.002026;
                b = 0.156721;
                c = -4.8895;
                d = 79.207709;
            }
            else
            {
                a = -0.000031;
                b = 0.009129;
                c = -1.082565;
                d = 44.277871;
            }
            double t = a * Math.Pow(Rvalue, 3) + b * Math.Pow(Rvalue, 2) + c * Rvalue + d;
            return t;

        }

        //底板温度  t=a*R^3+b*R^2+cR+d
        private double kΩToTemperature_Box_45W(double Rvalue)
        {
            // Four ranges of resistance: below 7, from 7 to 30, from 30 to 132, and 132 or more.
            // The middle two use the same coefficients as kΩToTemperature_Box. The outer two use
            // their own coefficients.
            double a;
            double b;
            double c;
            double d;
            if (Rvalue < 7)
            {
                a = -0.200781722;
                b = 3.460731125;
                c = -24.9247715;
                d = 124.5446362;
            }
            else if (Rvalue >= 7 && Rvalue <= 30)
            {
                a = -0.002026;
                b = 0.156721;
                c = -4.8895;
                d = 79.207709;
            }
            else if (Rvalue >= 132)
            {
                a = -0.00000011;
                b = 0.0001963010;
                c = -0.1414999070;
                d = 4.9500936360;
            }
            else
            {
                a = -0.000031;
                b = 0.009129;
                c = -1.082565;
                d = 44.277871;
            }
            double t = a * Math.Pow(Rvalue, 3) + b * Math.Pow(Rvalue, 2) + c * Rvalue + d;
            return t;

        }

        //相对湿度
        private void Do_OMT(ModuleEnum mod, short value)
        {
            // The raw value is hundredths and is signed because the parameter is a short. For
            // example, −512 gives −5.12.
            double x = ALG.Round(value / 100.0, 2);
            dic_Module[mod].OMT = x;
            if (CallBack_OMT != null)
            {
                CallBack_OMT(mod, x); 
            }
        }

        //温度点
        private void Do_OMH(ModuleEnum mod, int value)
        {
            // Scaled like Do_OMT: hundredths, rounded to two decimals, then stored in
            // dic_Module[mod].OMH.
            double x = ALG.Round(value / 100.0, 2);
            dic_Module[mod].OMH = x;
            if (CallBack_OMH != null)
            {
                CallBack_OMH(mod, x); 
            }
        }
       

      

        //接收光电二极管增益
        private void Do_PD_Gain_MB(int num, byte value)
        {
            // num is 1-based, so gain number 1 goes into slot 0 of the main board's PDs_Gain_MB.
            // The raw byte is stored without scaling.
            dic_Module[ModuleEnum.MainCtrlBoard].PDs_Gain_MB[num - 1] = value;
            if (CallBack_PD_Gain != null)
            {
                CallBack_PD_Gain(ModuleEnum.MainCtrlBoard, num, value); 
            }
        }

      
        //返回mb或mod的光电二极管输出值
        private void Do_PD(ModuleEnum mod, int num, int value)
        {
            double x;
            if (mod == ModuleEnum.MainCtrlBoard)
            {
                // The two sources use different scales. A main-board raw value of 4096 gives 1.56
                // × 3.3 ≈ 5.148. A module raw value of 4095 gives 2.5 × 19 / 9 ≈ 5.278.
                x = value * 1.56 * 3.3 / 4096;
            }
            else
            {
                x = value * 2.5 * 19 / 4095 / 9;
            }
            x = ALG.Round(x, 3);

            // The main board's PDs_Volt is indexed with num as given, while a module's PDs_Volt is
            // indexed with num − 1.
            if (mod == ModuleEnum.MainCtrlBoard)
            {
                dic_Module[ModuleEnum.MainCtrlBoard].PDs_Volt[num] = x;
            }
            else
            {
                dic_Module[mod].PDs_Volt[num - 1] = x;
            }

            if (CallBack_PD != null)
            {
                CallBack_PD(mod, num, x);
            }
        }

       
        private void Do_Fwd_PD(ModuleEnum mod, int value)
        {
            double x;
            if (mod == ModuleEnum.MainCtrlBoard)
            {
                //在M新通信协议【V2.0.0】中，虽然调整了光功率输出连续获取标准值，
                //但未更新上位机业务中的光功率读值方式，导致M新通信协议的产品不能正确接收光功率，
                //确认后修改了公式
                if (dic_Ver_MCU[mod].IsNewFormat())
                {
                    // For a raw value of 4095, the new-format formula gives about 5.148 and the
                    // old-format one gives about 3.299. Modules always use the new-format scale.
                    x = value * 1.56 * 3.3 / 4095;
                }
                else
                {
                    x = value * 3.3 / 4096;
                }

            }
            else
            {
                x = value * 1.56 * 3.3 / 4095;
            }

            x = ALG.Round(x, 3);
            dic_Module[mod].Fwd_PD = x;
            if (CallBack_Fwd_PD != null)
            {
                CallBack_Fwd_PD(mod, x);
            }
        }
        private void Do_Bwd_PD(ModuleEnum mod, int value)
        {
            // Starts from the 1.56 scale. Only the main board of a machine that is not
            // MFMC_35W_ECAT switches to factor 2. For example, a raw value of 1000 gives about
            // 1.257 with the default scale and about 1.612 with factor 2.
            double x = value * 1.56 * 3.3 / 4095;
            if (mod == ModuleEnum.MainCtrlBoard)
            {
                if (!IsMFMC_35W_ECAT(mod))
                {
                    x = value * 2 * 3.3 / 4095;
                }
            }
            x = ALG.Round(x, 3);
            dic_Module[mod].Bwd_PD = x;
            if (CallBack_Bwd_PD != null)
            {
                CallBack_Bwd_PD(mod, x);
            }
        }
        private void Do_Red_Current(ModuleEnum mod, int value)
        {
            // A raw value of 4095 gives 330. A raw value of 1000 gives about 80.59, which
            // ALG.Round then rounds to zero decimals before it is stored and reported.
            double x = value * 330 / 4095.0;
            x = ALG.Round(x, 0);
            dic_Module[mod].Red_Curr = x;
            if (CallBack_Red_Current != null)
            {
                CallBack_Red_Current(mod, x); 
            }
        }

    }

}
