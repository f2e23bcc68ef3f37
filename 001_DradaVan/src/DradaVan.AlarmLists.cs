/*
 * Turns the alarm flags held in alarmTimes and the sensor readings in dic_Module into integer
 * alarm codes for one module, grouped into fatal, non-fatal, second-tier ("Alarm2") fatal and
 * non-fatal, early-warning and abnormal-sampling lists. Every method returns an empty list, or
 * false, for ModuleEnum.MainCtrlBoard before it reads alarmTimes or dic_Module. The methods keep
 * no state of their own, so each call reflects the flags at that moment. Some flags move between
 * categories depending on the model or a setting: WBT codes 17/18 go to the fatal list unless the
 * module is FPGA_P24_35W, and MOS codes 8/9 go to the Alarm2 fatal or non-fatal list depending on
 * isEnable_Smart_Alarm_Red. The codes are not contiguous, and list order follows the order of the
 * checks rather than the code value.
 */
using System.Collections.Generic;
using System.Timers;
using System.Windows;

namespace DradaVan
{
    public partial class DradaVan
    {
        #region 30秒内 预警件

        /// <summary>
        /// 预警件 判定 返回第一个预警索引
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="index_Early_Warning"></param>
        /// <returns></returns>
        public bool Smart_Early_Warning(ModuleEnum mod, out int index_Early_Warning)
        {
            // -1 is what callers get when the method returns false, whether for the main control
            // board or because no flag is set, so the bool must be checked before the index is
            // used.
            index_Early_Warning = -1;

            // Exits before alarmTimes[mod] is read, leaving the out index at -1.
            if (mod == ModuleEnum.MainCtrlBoard) return false;

            bool isTrue = false;

            // The else-if chain stops at the first set flag, so the order written sets the
            // priority: with both BoxH and PumpT set, the index is 1, not 8. The codes and their
            // order match GetList_Smart_Early_Warning, so this index equals the first element of
            // that list whenever the list is non-empty.
            if (alarmTimes[mod].Early_Warning_BoxT == true)
            {
                isTrue = true;
                index_Early_Warning = 0;
            }
            else if (alarmTimes[mod].Early_Warning_BoxH == true)
            {
                isTrue = true;
                index_Early_Warning = 1;
            }
            else if (alarmTimes[mod].Early_Warning_OMT == true)
            {
                isTrue = true;
                index_Early_Warning = 2;
            }
            else if (alarmTimes[mod].Early_Warning_OMH == true)
            {
                isTrue = true;
                index_Early_Warning = 3;
            }
            else if (alarmTimes[mod].Early_Warning_EWBT == true)
            {
                isTrue = true;

                index_Early_Warning = 4;
            }
            else if (alarmTimes[mod].Early_Warning_OWBT1 == true)
            {
                isTrue = true;

                index_Early_Warning = 5;
            }
            else if (alarmTimes[mod].Early_Warning_OWBT2 == true)
            {
                isTrue = true;

                index_Early_Warning = 6;
            }
            else if (alarmTimes[mod].Early_Warning_QBHT == true)
            {
                isTrue = true;

                index_Early_Warning = 7;
            }
            else if (alarmTimes[mod].Early_Warning_PumpT == true)
            {
                isTrue = true;

                index_Early_Warning = 8;
            }
            else if (alarmTimes[mod].Early_Warning_CouplerT == true)
            {
                isTrue = true;

                index_Early_Warning = 9;
            }
            else if (alarmTimes[mod].Early_Warning_CPST1 == true)
            {
                isTrue = true;

                index_Early_Warning = 10;
            }
            else if (alarmTimes[mod].Early_Warning_CPST2 == true)
            {
                isTrue = true;

                index_Early_Warning = 11;
            }
            else if (alarmTimes[mod].Early_Warning_PD_SD1_Open == true)
            {
                // The index jumps from 11 to 16 here; this chain never produces 12 to 15.
                isTrue = true;

                index_Early_Warning = 16;
            }
            else if (alarmTimes[mod].Early_Warning_PD_SD1_Close == true)
            {
                isTrue = true;

                index_Early_Warning = 17;
            }
            else if (alarmTimes[mod].Early_Warning_PD1_Open == true)
            {
                isTrue = true;

                index_Early_Warning = 18;
            }
            else if (alarmTimes[mod].Early_Warning_PD1_Close == true)
            {
                isTrue = true;

                index_Early_Warning = 19;
            }
            else if (alarmTimes[mod].Early_Warning_PD2_Open == true)
            {
                isTrue = true;

                index_Early_Warning = 20;
            }
            else if (alarmTimes[mod].Early_Warning_PD2_Close == true)
            {
                isTrue = true;

                index_Early_Warning = 21;
            }
            else if (alarmTimes[mod].Early_Warning_Strong_Bwd_Light == true)
            {
                isTrue = true;

                index_Early_Warning = 22;
            }
            else if (alarmTimes[mod].Early_Warning_Bwd_Light == true)
            {
                isTrue = true;

                index_Early_Warning = 23;
            }



            // isTrue is true exactly when index_Early_Warning was given a non-negative value
            // above.
            return isTrue;
        }

        /// <summary>
        /// Unlike Smart_Early_Warning, each set flag adds its own code, so several codes can come
        /// back at once. The list order follows the checks: the PD codes 10 and 11 are appended
        /// after 29.
        /// </summary>
        public List<int> GetList_Fatal_Alarm(ModuleEnum mod)
        {
            List<int> list = new List<int>();

            // An empty list, not null, so callers can iterate or check Count without a null test.
            if (mod == ModuleEnum.MainCtrlBoard) return list;

            if (alarmTimes[mod].OverVoltage == true)
            {
                list.Add(0);
            }
            if (alarmTimes[mod].UnderVoltage == true)
            {
                list.Add(1);
            }
            if (alarmTimes[mod].WaterFlow == true)
            {
                list.Add(2);
            }
            if (alarmTimes[mod].E_Stop == true)
            {
                list.Add(3);
            }
            if (alarmTimes[mod].QBH_Miss == true)
            {
                list.Add(4);
            }
            if (alarmTimes[mod].QBH_Temp_Over == true)
            {
                list.Add(5);
            }
            // Code 6 is only reported when the module is none of G3_35W, FPGA_P24_35W or G3_45W;
            // for those models the EWBT_Over flag goes into neither the fatal nor the non-fatal
            // list.
            if (!IsG3_35W(mod) && !IsFPGA_P24_35W(mod))
            {
                if (!IsG3_45W(mod))
                {
                    if (alarmTimes[mod].EWBT_Over == true)
                    {
                        list.Add(6);
                    }
                }
            }

            if (alarmTimes[mod].Outage_3000B == true)
            {
                list.Add(7);
            }
            if (alarmTimes[mod].Pump_I == true)
            {
                list.Add(8);
            }
            if (alarmTimes[mod].PumpT_Second_3000C == true)
            {
                list.Add(9);
            }


            if (alarmTimes[mod].CPST1_3000C == true)
            {
                list.Add(15);
            }
            if (alarmTimes[mod].CPST2_3000C == true)
            {
                list.Add(16);
            }
            // Codes 17 and 18 are fatal on every model except FPGA_P24_35W, where
            // GetList_NonFatal_Alarm reports them instead, so a set WBT flag shows up in exactly
            // one of the two lists.
            if (!IsFPGA_P24_35W(mod))
            {
                if (alarmTimes[mod].WBT_First_3000C == true)
                {
                    list.Add(17);
                }
                if (alarmTimes[mod].WBT_Second_3000C == true)
                {
                    list.Add(18);
                }
            }


            if (alarmTimes[mod].Power_AC_3000B == true)
            {
                list.Add(21);
            }
            if (alarmTimes[mod].Power_DC_3000B == true)
            {
                list.Add(22);
            }
            if (alarmTimes[mod].CouplerT_3000A == true)
            {
                list.Add(27);
            }
            if (alarmTimes[mod].FPGA_LoadFailed_3000B == true)
            {
                list.Add(28);
            }
            if (alarmTimes[mod].FPGA_HandShakeFailed_3000B == true)
            {
                list.Add(29);
            }

            // PD_3000B is read by position and the positions do not map to codes in order: 0→10,
            // 1→11, 2→23, 7→24, 4→25. Position 3 is reported by GetList_Smart_Fatal_Alarm2 and
            // position 5 by GetList_NonFatal_Alarm. The array needs at least eight elements, or
            // the read of index 7 throws.
            if (alarmTimes[mod].PD_3000B[0] == true)
            {
                list.Add(10);
            }
            if (alarmTimes[mod].PD_3000B[1] == true)
            {
                list.Add(11);
            }
            if (alarmTimes[mod].PD_3000B[2] == true)
            {
                list.Add(23);
            }
            if (alarmTimes[mod].PD_3000B[7] == true)
            {
                list.Add(24);
            }
            if (alarmTimes[mod].PD_3000B[4] == true)
            {
                list.Add(25);
            }
            return list;
        }

        /// <summary>
        /// Shares its code numbering with GetList_Fatal_Alarm, so 17 and 18 name the same WBT flags
        /// in both lists. A code's severity therefore comes from which list it is in, not from its
        /// value.
        /// </summary>
        public List<int> GetList_NonFatal_Alarm(ModuleEnum mod)
        {
            List<int> list = new List<int>();

            if (mod == ModuleEnum.MainCtrlBoard) return list;


            // This is the counterpart of the model check in GetList_Fatal_Alarm: only FPGA_P24_35W
            // modules report the WBT codes as non-fatal.
            if (IsFPGA_P24_35W(mod))
            {
                if (alarmTimes[mod].WBT_First_3000C == true)
                {
                    list.Add(17);
                }
                if (alarmTimes[mod].WBT_Second_3000C == true)
                {
                    list.Add(18);
                }
            }

            if (alarmTimes[mod].OMT_Over == true)
            {
                list.Add(12);
            }
            if (alarmTimes[mod].OMH_Over == true)
            {
                list.Add(13);
            }
            if (alarmTimes[mod].RedCurr == true)
            {
                list.Add(14);
            }

            if (alarmTimes[mod].BoxT_3000C == true)
            {
                list.Add(19);
            }
            if (alarmTimes[mod].BoxH_3000C == true)
            {
                list.Add(20);
            }

            // PD_3000B position 5 maps to non-fatal code 26; the other positions are read by the
            // fatal lists.
            if (alarmTimes[mod].PD_3000B[5] == true)
            {
                list.Add(26);
            }

            // Code 30 is the highest code used in either the fatal or the non-fatal list.
            if (alarmTimes[mod].RTC_Warning == true)
            {
                list.Add(30);
            }
            return list;
        }

        /// <summary>
        /// 需要根据具体条件进行判定是否越界
        /// 取消所有致命警报
        /// 新增致命2号警告
        /// </summary>
        /// <param name="mod"></param>
        /// <returns></returns>
        public List<int> GetList_Smart_Fatal_Alarm2(ModuleEnum mod)
        {
            // Alarm2 codes are a separate numbering from GetList_Fatal_Alarm: here 17 comes from
            // PD_3000B[3], not from a WBT flag.
            List<int> list = new List<int>();

            if (mod == ModuleEnum.MainCtrlBoard) return list;


            // When the smart red alarm is enabled, MO/PA MOS codes 8 and 9 are fatal here; when it
            // is disabled, GetList_Smart_NonFatal_Alarm2 reports them instead. PD_3000B[3] (code
            // 17) is only reported while the setting is enabled.
            if (dic_Module[mod].isEnable_Smart_Alarm_Red == true)
            {



                if (alarmTimes[mod].Alarm2_MO_MOS == true)
                {
                    list.Add(8);
                }
                if (alarmTimes[mod].Alarm2_PA_MOS == true)
                {
                    list.Add(9);
                }
                if (alarmTimes[mod].PD_3000B[3] == true)
                {
                    list.Add(17);
                }
            }

            return list;
        }

        /// <summary>
        /// The list is created before the MainCtrlBoard check, but that module still gets an empty
        /// list as in the other methods.
        /// </summary>
        public List<int> GetList_Smart_NonFatal_Alarm2(ModuleEnum mod)
        {
            List<int> list = new List<int>();

            #region 红光干涉 条件判定
            //根据实际情况处理

            if (mod == ModuleEnum.MainCtrlBoard) return list;


            // Codes 0–7 and 10–16 are reported regardless of the red-alarm setting; 8 and 9 are
            // left to the branch at the end of the method.
            if(alarmTimes[mod].Alarm2_Burning_Fiber == true)
            {
                list.Add(0);
            }

            if (alarmTimes[mod].Alarm2_PD_SD1_Open == true)
            {
                list.Add(1);
            }


            if (alarmTimes[mod].Alarm2_PD_SD1_Close == true)
            {
                list.Add(2);
            }


            if (alarmTimes[mod].Alarm2_PD1_Open == true)
            {
                list.Add(3);
            }


            if (alarmTimes[mod].Alarm2_PD1_Close == true)
            {
                list.Add(4);
            }


            if (alarmTimes[mod].Alarm2_PD2_Open == true)
            {
                list.Add(5);
            }


            if (alarmTimes[mod].Alarm2_PD2_Close == true)
            {
                list.Add(6);
            }

            if (alarmTimes[mod].Alarm2_Pump_Powered == true)
            {
                list.Add(7);
            }

            if (alarmTimes[mod].Alarm2_Power_Attenuation == true)
            {
                list.Add(10);
            }

            if (alarmTimes[mod].Alarm2_PowerSupply == true)
            {
                list.Add(11);
            }

            if (alarmTimes[mod].Alarm2_Signal == true)
            {
                list.Add(12);
            }

            if (alarmTimes[mod].Alarm2_OMH_Slope == true)
            {
                list.Add(13);
            }

            if (alarmTimes[mod].Alarm2_EMH_Slope == true)
            {
                list.Add(14);
            }

            if (alarmTimes[mod].Alarm2_OMH_Condensation == true)
            {
                list.Add(15);
            }
            if (alarmTimes[mod].Alarm2_EMH_Condensation == true)
            {
                list.Add(16);
            }
            #endregion 


            // This is the complement of the check in GetList_Smart_Fatal_Alarm2, so codes 8 and 9
            // are appended last here, after 16, and never appear in both Alarm2 lists for the same
            // call state.
            if (dic_Module[mod].isEnable_Smart_Alarm_Red == false)
            {



                if (alarmTimes[mod].Alarm2_MO_MOS == true)
                {
                    list.Add(8);
                }
                if (alarmTimes[mod].Alarm2_PA_MOS == true)
                {
                    list.Add(9);
                }
            }

            return list;
        }

        /// <summary>
        /// Reports every set early-warning flag with the same codes and in the same order as
        /// Smart_Early_Warning, which returns only the first of them.
        /// </summary>
        public List<int> GetList_Smart_Early_Warning(ModuleEnum mod)
        {
            List<int> list = new List<int>();

            if (mod == ModuleEnum.MainCtrlBoard) return list;

            if (alarmTimes[mod].Early_Warning_BoxT == true)
            {
                list.Add(0);
            }
            if (alarmTimes[mod].Early_Warning_BoxH == true)
            {
                list.Add(1);
            }
            if (alarmTimes[mod].Early_Warning_OMT == true)
            {
                list.Add(2);
            }
            if (alarmTimes[mod].Early_Warning_OMH == true)
            {
                list.Add(3);
            }
            if (alarmTimes[mod].Early_Warning_EWBT == true)
            {
                list.Add(4);
            }
            if (alarmTimes[mod].Early_Warning_OWBT1 == true)
            {
                list.Add(5);
            }
            if (alarmTimes[mod].Early_Warning_OWBT2 == true)
            {
                list.Add(6);
            }
            if (alarmTimes[mod].Early_Warning_QBHT == true)
            {
                list.Add(7);
            }
            if (alarmTimes[mod].Early_Warning_PumpT == true)
            {
                list.Add(8);
            }
            if (alarmTimes[mod].Early_Warning_CouplerT == true)
            {
                list.Add(9);
            }
            if (alarmTimes[mod].Early_Warning_CPST1 == true)
            {
                list.Add(10);
            }
            if (alarmTimes[mod].Early_Warning_CPST2 == true)
            {
                list.Add(11);
            }

            if (alarmTimes[mod].Early_Warning_PD_SD1_Open == true)
            {
                list.Add(16);
            }
            if (alarmTimes[mod].Early_Warning_PD_SD1_Close == true)
            {
                list.Add(17);
            }
            if (alarmTimes[mod].Early_Warning_PD1_Open == true)
            {
                list.Add(18);
            }
            if (alarmTimes[mod].Early_Warning_PD1_Close == true)
            {
                list.Add(19);
            }
            if (alarmTimes[mod].Early_Warning_PD2_Open == true)
            {
                list.Add(20);
            }
            if (alarmTimes[mod].Early_Warning_PD2_Close == true)
            {
                list.Add(21);
            }
            if (alarmTimes[mod].Early_Warning_Strong_Bwd_Light == true)
            {
                list.Add(22);
            }
            if (alarmTimes[mod].Early_Warning_Bwd_Light == true)
            {
                list.Add(23);
            }
            return list;
        }
        #endregion 纯粹警告 



        #region 异常采样 预警件

        /// <summary>
        /// 异常采样 也是预警件
        /// </summary>
        public List<int> GetList_Abnormal_Sampling(ModuleEnum mod)
        {
            // Reports missing or out-of-range sensor readings as codes, but only for FPGA modules;
            // any other module gets an empty list.
            List<int> list = new List<int>();

            if (mod == ModuleEnum.MainCtrlBoard) return list;

            if (IsFPGA(mod))
            {
                if (IsFPGA_P24_35W(mod))
                {
                    // Box and optical-module readings use the temperature-humidity rule, so a
                    // value of 101.0 or -0.5 is reported just like a missing one.
                    if (!IsNormal_TempHumi_Sensor(dic_Module[mod].BoxT)) list.Add(0);
                    if (!IsNormal_TempHumi_Sensor(dic_Module[mod].BoxH)) list.Add(1);
                    if (!IsNormal_TempHumi_Sensor(dic_Module[mod].OMT)) list.Add(2);
                    if (!IsNormal_TempHumi_Sensor(dic_Module[mod].OMH)) list.Add(3);


                    // P24_35W modules that are neither L1 nor L2 only get codes 0–3 and the
                    // water-flow check below.
                    if (IsFPGA_P24_35W_L1(mod))
                    {
                        if (!IsNormal_Temp_Sensor(dic_Module[mod].EWBT)) list.Add(4);
                        if (!IsNormal_Temp_Sensor(dic_Module[mod].WBT_First)) list.Add(5);
                        // myGroup is not indexed by module, so this check applies one program-wide
                        // group to every module.
                        if (myGroup == GroupEnum.Mid_Power_中功率)
                        {
                            if (!IsNormal_Temp_Sensor(dic_Module[mod].QBHT)) list.Add(7);
                        }
                        // L1 modules never check WBT_Second (code 6) or the CPST sensors.
                        if (!IsNormal_Temp_Sensor(dic_Module[mod].PumpT_Second)) list.Add(8);




                    }
                    else if (IsFPGA_P24_35W_L2(mod))
                    {
                        if (!IsNormal_Temp_Sensor(dic_Module[mod].EWBT)) list.Add(4);
                        if (!IsNormal_Temp_Sensor(dic_Module[mod].WBT_First)) list.Add(5);
                        if (!IsNormal_Temp_Sensor(dic_Module[mod].WBT_Second)) list.Add(6);

                        if (!IsNormal_Temp_Sensor(dic_Module[mod].PumpT_Second)) list.Add(8);

                        // CPST1 (code 10) is only checked for these four machine types.
                        if (dic_MachineType[mod] == TypeEnum.MFSC_7500M_G5_0 ||
                            dic_MachineType[mod] == TypeEnum.MFSC_6200M_G5_0 ||
                            dic_MachineType[mod] == TypeEnum.MFSC_7500W_Cabinet ||
                             dic_MachineType[mod] == TypeEnum.MFSC_7500M_ECAT)
                        {
                            if (!IsNormal_Temp_Sensor(dic_Module[mod].CPST1)) list.Add(10);
                        }
                        // Code 7 is appended after code 10 here, so the list is not sorted by
                        // code.
                        if (myGroup == GroupEnum.Mid_Power_中功率)
                        {
                            if (!IsNormal_Temp_Sensor(dic_Module[mod].QBHT)) list.Add(7);
                        }
                    }

                    // Water_Flow is judged with the 0–100 temperature-humidity rule, and only when
                    // Is_Use_WaterSwitch returns false for this module.
                    if (myGroup == GroupEnum.Mid_Power_中功率)
                    {
                        if (Is_Use_WaterSwitch(mod) == false)
                        {
                            if (!IsNormal_TempHumi_Sensor(dic_Module[mod].Water_Flow)) list.Add(12);
                        }
                    }
                }
                else
                {
                    // Covers FPGA modules that are not P24_35W; codes 0–5 are always checked here.
                    if (!IsNormal_TempHumi_Sensor(dic_Module[mod].BoxT)) list.Add(0);
                    if (!IsNormal_TempHumi_Sensor(dic_Module[mod].BoxH)) list.Add(1);
                    if (!IsNormal_TempHumi_Sensor(dic_Module[mod].OMT)) list.Add(2);
                    if (!IsNormal_TempHumi_Sensor(dic_Module[mod].OMH)) list.Add(3);


                    if (!IsNormal_Temp_Sensor(dic_Module[mod].EWBT)) list.Add(4);
                    if (!IsNormal_Temp_Sensor(dic_Module[mod].WBT_First)) list.Add(5);

                    // IsMFMC_10K_MFSC takes no module argument, so this branch depends on
                    // program-wide state rather than on mod.
                    if (IsMFMC_10K_MFSC())
                    {
                        if (!IsNormal_Temp_Sensor(dic_Module[mod].WBT_Second)) list.Add(6);
                        if (!IsNormal_Temp_Sensor(dic_Module[mod].PumpT_Second)) list.Add(8);
                    }
                    else
                    {
                        // FPGA_S modules outside the 10K case only get codes 0–5, plus 7 and 12
                        // where their conditions below hold.
                        if (!IsFPGA_S(mod))
                        {
                            if (!IsNormal_Temp_Sensor(dic_Module[mod].WBT_Second)) list.Add(6);

                            if (!IsNormal_Temp_Sensor(dic_Module[mod].PumpT_Second)) list.Add(8);

                            if (!IsNormal_Temp_Sensor(dic_Module[mod].CombinerT)) list.Add(9);

                            if (!IsNormal_Temp_Sensor(dic_Module[mod].CPST1)) list.Add(10);

                            // CPST2 (code 11) is only checked for P24_T project modules; no other
                            // branch in this method produces code 11.
                            if (IsFPGA_P24_T_Project(mod))
                            {
                                if (!IsNormal_Temp_Sensor(dic_Module[mod].CPST2)) list.Add(11);
                            }

                        }
                    }

                    // default(GroupEnum) is the enum's zero value. In this branch QBHT is checked
                    // only for that group, not for the mid-power group, which is the reverse of
                    // the P24_35W branch.
                    if (myGroup == default(GroupEnum))
                    {
                        if (dic_MachineType[mod] != TypeEnum.MFSC_S1500W)
                        {
                            if (!IsNormal_Temp_Sensor(dic_Module[mod].QBHT)) list.Add(7);
                        }
                    }

                    if (myGroup == GroupEnum.Mid_Power_中功率)
                    {
                        if (Is_Use_WaterSwitch(mod) == false)
                        {
                            if (!IsNormal_TempHumi_Sensor(dic_Module[mod].Water_Flow)) list.Add(12);
                        }
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// A temperature reading is abnormal only when it is null; any number, including a negative
        /// value, passes.
        /// </summary>
        private bool IsNormal_Temp_Sensor(double? value)
        {
            if (value == null) return false;
            else return true;
        }


        /// <summary>
        /// Null, or outside 0 to 100 inclusive, counts as abnormal: 100 passes, 100.1 fails, and
        /// NaN fails because both comparisons are false.
        /// </summary>
        private bool IsNormal_TempHumi_Sensor(double? value)
        {
            if (value == null) return false;
            else
            {
                if (value.Value >= 0 && value.Value <= 100) return true;
                else return false;
            }
        }
        #endregion
    }
}
