/*
 * Sorts one module's current fault flags into three outcomes: true for an alarm, false for a
 * warning-level condition, and null when nothing is raised. The main control board is judged from
 * its own mainBoard_AlarmTimes record by a fixed priority list. Every other module is judged from
 * its alarmTimes entry in stages: hard alarms first, then warning-level flags, then the optional
 * Alarm2 red and orange groups, then the early-warning group. Each optional stage is gated by
 * switches on the class and on the module's dic_Module entry. Apart from the IsG3_35W and
 * IsFPGA_P24_35W calls, the method only reads fields and assigns its own locals, so the result
 * reflects whatever the flag records hold at the moment of the call.
 */
using System.Management;

namespace DradaVan
{
    public partial class DradaVan
    {
        /// <summary>
        /// Returns true when the module has at least one alarm-level flag, false when it has only
        /// warning-level ones, and null when none apply. An alarm-level flag always wins over any
        /// warning-level flag, however many of the latter are set.
        /// </summary>
        public bool? IsAlarming(ModuleEnum mod)
        {
            // The main board is decided by the first flag that matches. Flags before Combiner_OMT
            // return true, and Combiner_OMT onward return false, so a board with both QBH_Temp and
            // MB_Temp set returns true. If nothing matches, control leaves this branch and reaches
            // the final return null. First_Leave_Factory_Lock is read from dic_Module with the
            // main-board key, so that entry must exist whenever every earlier flag is clear.
            if (mod == ModuleEnum.MainCtrlBoard)
            {
                // A flag counts only when it compares equal to true; any other value falls through
                // to the next test.
                if (mainBoard_AlarmTimes.WaterFlow == true)
                    return true;
                else if (mainBoard_AlarmTimes.E_Stop == true)
                    return true;
                else if (mainBoard_AlarmTimes.QBH_Miss == true)
                    return true;
                else if (mainBoard_AlarmTimes.QBH_Temp == true)
                    return true;
                else if (mainBoard_AlarmTimes.Combiner_WBT == true)
                    return true;
                else if (mainBoard_AlarmTimes.ReturnLight == true)
                    return true;
                else if (mainBoard_AlarmTimes.CombinerUltraStrongReturnLightAlarm == true)
                    return true;
                else if (mainBoard_AlarmTimes.MST_SafeLock1 == true)
                    return true;
                else if (mainBoard_AlarmTimes.FPGA_HandShakeFailed == true)
                    return true;
                else if (mainBoard_AlarmTimes.LowTemp == true)
                    return true;
                else if (mainBoard_AlarmTimes.CombinerT1 == true)
                    return true;
                else if (mainBoard_AlarmTimes.CombinerT2 == true)
                    return true;
                else if (mainBoard_AlarmTimes.CPST == true)
                    return true;
                else if (mainBoard_AlarmTimes.Laser_Error_Mod1 == true)
                    return true;
                else if (mainBoard_AlarmTimes.Laser_Error_Mod2 == true)
                    return true;
                else if (mainBoard_AlarmTimes.Laser_Error_Mod3 == true)
                    return true;
                else if (mainBoard_AlarmTimes.Laser_Error_Mod4 == true)
                    return true;
                else if (mainBoard_AlarmTimes.Laser_Error_Mod5 == true)
                    return true;
                else if (mainBoard_AlarmTimes.Laser_Error_Mod6 == true)
                    return true;
                else if (mainBoard_AlarmTimes.Laser_Error_Mod7 == true)
                    return true;
                else if (mainBoard_AlarmTimes.Communication_Mod1 == true)
                    return true;
                else if (mainBoard_AlarmTimes.Communication_Mod2 == true)
                    return true;
                else if (mainBoard_AlarmTimes.Communication_Mod3 == true)
                    return true;
                else if (mainBoard_AlarmTimes.Communication_Mod4 == true)
                    return true;
                else if (mainBoard_AlarmTimes.Communication_Mod5 == true)
                    return true;
                else if (mainBoard_AlarmTimes.Communication_Mod6 == true)
                    return true;
                else if (mainBoard_AlarmTimes.Communication_Mod7 == true)
                    return true;
                else if (mainBoard_AlarmTimes.Communication_Mod8 == true)
                    return true;
                else if (mainBoard_AlarmTimes.Communication_Mod9 == true)
                    return true;
                else if (mainBoard_AlarmTimes.Communication_Mod10 == true)
                    return true;
                else if (mainBoard_AlarmTimes.Communication_Mod11 == true)
                    return true;
                else if (mainBoard_AlarmTimes.Communication_Mod12 == true)
                    return true;
                else if (mainBoard_AlarmTimes.Combiner_PD == true)
                    return true;
                else if (mainBoard_AlarmTimes.ForwardLight1 == true)
                    return true;
                else if (mainBoard_AlarmTimes.ForwardLight2 == true)
                    return true;
                else if (mainBoard_AlarmTimes.ForwardLight3 == true)
                    return true;
                else if (mainBoard_AlarmTimes.ForwardLight4 == true)
                    return true;
                else if (mainBoard_AlarmTimes.ForwardLight5 == true)
                    return true;
                else if (mainBoard_AlarmTimes.ForwardLight6 == true)
                    return true;
                else if (mainBoard_AlarmTimes.ForwardLight7 == true)
                    return true;
                else if (mainBoard_AlarmTimes.ForwardLight8 == true)
                    return true;
                else if (mainBoard_AlarmTimes.ForwardLight9 == true)
                    return true;
                else if (mainBoard_AlarmTimes.ForwardLight10 == true)
                    return true;
                else if (mainBoard_AlarmTimes.ForwardLight11 == true)
                    return true;
                else if (mainBoard_AlarmTimes.ForwardLight12 == true)
                    return true;
                else if (mainBoard_AlarmTimes.Dewed == true)
                    return true;
                else if (mainBoard_AlarmTimes.Fwd_LockFlag == true)
                    return true;
                else if (mainBoard_AlarmTimes.QBHT_LockFlag == true)
                    return true;
                else if (mainBoard_AlarmTimes.Bwd_LockFlag == true)
                    return true;
                else if (mainBoard_AlarmTimes.RTC_Lock == true)
                    return true;
                else if (mainBoard_AlarmTimes.MST_SafeLock1 == true)
                    return true;
                else if (mainBoard_AlarmTimes.MST_SafeLock2 == true)
                    return true;
                else if (mainBoard_AlarmTimes.Due_Agent == true)
                    return true;
                else if (mainBoard_AlarmTimes.Due_Manufacturer == true)
                    return true;
                else if (mainBoard_AlarmTimes.Combiner_OMT == true)
                    return false;
                else if (mainBoard_AlarmTimes.Combiner_OMH == true)
                    return false;
                else if (mainBoard_AlarmTimes.RedCurr == true)
                    return false;
                else if (mainBoard_AlarmTimes.CombinerReturnLightWarning == true)
                    return false;
                else if (mainBoard_AlarmTimes.QBHT65warn == true)
                    return false;
                else if (mainBoard_AlarmTimes.MB_Temp == true)
                    return false;
                else if (mainBoard_AlarmTimes.MB_Humi == true)
                    return false;
                else if (mainBoard_AlarmTimes.Chiller_High_Temp == true)
                    return false;
                else if (mainBoard_AlarmTimes.RTC_Warning == true)
                    return false;
                else if (mainBoard_AlarmTimes.Humi_Slope == true)
                    return false;
                else if (mainBoard_AlarmTimes.Dewed2 == true)
                    return false;
                else if (dic_Module[mod].First_Leave_Factory_Lock == true)
                    return false;
            }
            else
            {
                // Alarm stays null while nothing is found, becomes true for a hard alarm and false
                // for a warning-level flag. The first matching flag in the chain below fixes it.
                bool? Alarm = null;
                // Warning is filled only by the Alarm2 groups: true for a red finding, false for
                // an orange one.
                bool? Warning = null;
                // Early warnings are kept apart in a plain bool because they can only ever push
                // the result to false, never to true.
                bool isWarning = false;

                // First true flag decides. Some flags depend on the module model. EWBT_Over is
                // hard unless IsG3_35W or IsFPGA_P24_35W holds, and then it is warning-level.
                // OWBT_Over is hard unless IsG3_35W holds. WBT_First/Second_3000C are hard unless
                // IsFPGA_P24_35W holds. Alarm2_WBT is hard only for those two models. PD_3000B
                // indexes 0–4, 6 and 7 are hard and index 5 is warning-level, so the array is read
                // up to index 7. Example: a G3 35W module with only OWBT_Over set skips the hard
                // test and later gets Alarm = false.
                if (alarmTimes[mod].OverVoltage == true)
                    Alarm = true;
                else if (alarmTimes[mod].ALE_alarm == true)
                    Alarm = true;
                else if (alarmTimes[mod].UnderVoltage == true)
                    Alarm = true;
                else if (alarmTimes[mod].WaterFlow == true)
                    Alarm = true;
                else if (alarmTimes[mod].PowerSupply == true)
                    Alarm = true;
                else if (alarmTimes[mod].E_Stop == true)
                    Alarm = true;
                else if (alarmTimes[mod].QBH_Miss == true)
                    Alarm = true;
                else if (alarmTimes[mod].QBH_Temp_Over == true)
                    Alarm = true;
                else if (alarmTimes[mod].Constant_Power == true)
                    Alarm = true;
                else if (alarmTimes[mod].Output_OverVoltage == true)
                    Alarm = true;
                else if (alarmTimes[mod].Output_ShortCircuit == true)
                    Alarm = true;
                else if (alarmTimes[mod].OverTemp == true)
                    Alarm = true;
                else if (alarmTimes[mod].Input_OverVoltage == true)
                    Alarm = true;
                else if (alarmTimes[mod].Input_UnderVoltage == true)
                    Alarm = true;

                else if (IsG3_35W(mod) == false && IsFPGA_P24_35W(mod) == false && alarmTimes[mod].EWBT_Over == true)
                    Alarm = true;
                else if (IsG3_35W(mod) == false && alarmTimes[mod].OWBT_Over == true)
                    Alarm = true;
                else if (alarmTimes[mod].Pump_I == true)
                    Alarm = true;
                else if (alarmTimes[mod].Pump_T == true)
                    Alarm = true;
                else if (alarmTimes[mod].ForwardLight == true)
                    Alarm = true;
                else if (alarmTimes[mod].bPST_1_slope_alarm == true)
                    Alarm = true;
                else if (alarmTimes[mod].bPST_2_slope_alarm == true)
                    Alarm = true;
                else if (alarmTimes[mod].ReturnLight == true)
                    Alarm = true;
                else if (alarmTimes[mod].LowTemp == true)
                    Alarm = true;
                else if (alarmTimes[mod].PMOS == true)
                    Alarm = true;
                else if (alarmTimes[mod].Spatial_Light_alarm == true)
                    Alarm = true;

                else if (alarmTimes[mod].CouplerT_3000A == true)
                    Alarm = true;

                else if (alarmTimes[mod].Outage_3000B == true)
                    Alarm = true;
                else if (alarmTimes[mod].FPGA_LoadFailed_3000B == true)
                    Alarm = true;
                else if (alarmTimes[mod].FPGA_HandShakeFailed_3000B == true)
                    Alarm = true;
                else if (alarmTimes[mod].Power_AC_3000B == true)
                    Alarm = true;
                else if (alarmTimes[mod].Power_DC_3000B == true)
                    Alarm = true;
                else if (alarmTimes[mod].PD_3000B[0] == true)
                    Alarm = true;
                else if (alarmTimes[mod].PD_3000B[1] == true)
                    Alarm = true;
                else if (alarmTimes[mod].PD_3000B[2] == true)
                    Alarm = true;
                else if (alarmTimes[mod].PD_3000B[3] == true)
                    Alarm = true;
                else if (alarmTimes[mod].PD_3000B[4] == true)
                    Alarm = true;
                else if (alarmTimes[mod].PD_3000B[6] == true)
                    Alarm = true;
                else if (alarmTimes[mod].PD_3000B[7] == true)
                    Alarm = true;
                else if (alarmTimes[mod].RTC_Lock == true)
                    Alarm = true;

                else if (alarmTimes[mod].CPST1_3000C == true)
                    Alarm = true;
                else if (alarmTimes[mod].CPST2_3000C == true)
                    Alarm = true;
                else if (alarmTimes[mod].PMOS_Alarm_Lock_Flag == true)
                    Alarm = true;
                else if (alarmTimes[mod].PumpT_Second_3000C == true)
                    Alarm = true;
                else if (IsFPGA_P24_35W(mod) == false && alarmTimes[mod].WBT_First_3000C == true)
                    Alarm = true;
                else if (IsFPGA_P24_35W(mod) == false && alarmTimes[mod].WBT_Second_3000C == true)
                    Alarm = true;
                else if ((IsG3_35W(mod) == true || IsFPGA_P24_35W(mod)) == true && alarmTimes[mod].Alarm2_WBT == true)
                    Alarm = true;

                else if (alarmTimes[mod].Fwd_LockFlag == true)
                    Alarm = true;
                else if (alarmTimes[mod].Bwd_LockFlag == true)
                    Alarm = true;
                else if (alarmTimes[mod].QBHT_LockFlag == true)
                    Alarm = true;
                else if (alarmTimes[mod].Due_Agent == true)
                    Alarm = true;
                else if (alarmTimes[mod].Due_Manufacturer == true)
                    Alarm = true;
                else if (alarmTimes[mod].MST_SafeLock1 == true)
                    Alarm = true;
                else if (alarmTimes[mod].MST_SafeLock2 == true)
                    Alarm = true;
                else if (alarmTimes[mod].Alarm_SafeLock == true)
                    Alarm = true;

                else if (alarmTimes[mod].RedCurr == true)
                    Alarm = false;
                else if (alarmTimes[mod].OMT_Over == true)
                    Alarm = false;
                else if (alarmTimes[mod].OMH_Over == true)
                    Alarm = false;
                else if (alarmTimes[mod].BoxT_3000C == true)
                    Alarm = false;
                else if (alarmTimes[mod].BoxH_3000C == true)
                    Alarm = false;
                else if (alarmTimes[mod].PD_3000B[5] == true)
                    Alarm = false;
                else if (alarmTimes[mod].RTC_Warning == true)
                    Alarm = false;
                else if (alarmTimes[mod].Dewed == true)
                    Alarm = false;
                else if ((IsG3_35W(mod) == true || IsFPGA_P24_35W(mod)) == true && alarmTimes[mod].EWBT_Over == true)
                    Alarm = false;
                else if (IsG3_35W(mod) == true && alarmTimes[mod].OWBT_Over == true)
                    Alarm = false;
                else if (IsFPGA_P24_35W(mod) == true && alarmTimes[mod].WBT_First_3000C == true)
                    Alarm = false;
                else if (IsFPGA_P24_35W(mod) == true && alarmTimes[mod].WBT_Second_3000C == true)
                    Alarm = false;

                // The Alarm2 and early-warning stages run only when no hard alarm was found,
                // because a hard alarm already fixes the result at true.
                if (Alarm != true)
                {
                    // The red group needs both the class-wide isEnable_Alarm2_Red switch and the
                    // module's own isEnable_Smart_Alarm_Red. It runs even when Alarm is already
                    // false, so RedCurr together with Alarm2_MO_MOS yields Warning = true and the
                    // method returns true.
                    if (isEnable_Alarm2_Red == true)
                    {
                        // With the global red switch on but the module switch off, the MOS flags
                        // are not red here and are left to the orange check below.
                        if (dic_Module[mod].isEnable_Smart_Alarm_Red == true)
                        {
                            // Only the two MOS flags belong to the red group; either one alone
                            // sets Warning to true.
                            if (alarmTimes[mod].Alarm2_MO_MOS == true)
                                Warning = true;
                            else if (alarmTimes[mod].Alarm2_PA_MOS == true)
                                Warning = true;
                        }
                    }
                    // Orange checks run only when nothing at all has been found. A warning-level
                    // Alarm = false or a red Warning = true already fixes the outcome, so orange
                    // could not change it.
                    if (Alarm == null && Warning == null)
                    {
                        // An orange finding sets Warning to false, which makes the method return
                        // false unless something earlier gave true.
                        if (isEnable_Alarm2_Orange == true)
                        {
                            // Orange flags are tested in order and the first match ends the chain.
                            // Because every branch assigns the same value, the order only matters
                            // for which test stops the search.
                            if (alarmTimes[mod].Alarm2_Burning_Fiber == true)
                                Warning = false;
                            else if (alarmTimes[mod].Alarm2_PD_SD1_Open == true)
                                Warning = false;
                            else if (alarmTimes[mod].Alarm2_PD_SD1_Close == true)
                                Warning = false;
                            else if (alarmTimes[mod].Alarm2_PD1_Open == true)
                                Warning = false;
                            else if (alarmTimes[mod].Alarm2_PD1_Close == true)
                                Warning = false;
                            else if (alarmTimes[mod].Alarm2_PD2_Open == true)
                                Warning = false;
                            else if (alarmTimes[mod].Alarm2_PD2_Close == true)
                                Warning = false;
                            else if (alarmTimes[mod].Alarm2_Pump_Powered == true)
                                Warning = false;
                            else if (alarmTimes[mod].Alarm2_Power_Attenuation == true)
                                Warning = false;
                            else if (alarmTimes[mod].Alarm2_PowerSupply == true)
                                Warning = false;
                            else if (alarmTimes[mod].Alarm2_Signal == true)
                                Warning = false;
                            else if (alarmTimes[mod].Alarm2_OMH_Slope == true)
                                Warning = false;
                            else if (alarmTimes[mod].Alarm2_EMH_Slope == true)
                                Warning = false;
                            else if (alarmTimes[mod].Alarm2_OMH_Condensation == true)
                                Warning = false;
                            else if (alarmTimes[mod].Alarm2_EMH_Condensation == true)
                                Warning = false;
                            else if (dic_Module[mod].isEnable_Smart_Alarm_Red == false)
                            {
                                // When the module's smart red switch is off, the two MOS flags are
                                // counted as orange instead of red. If the module switch is on but
                                // the class-wide red switch is off, neither group counts them,
                                // since this test requires the module switch to be false.
                                if (alarmTimes[mod].Alarm2_MO_MOS == true)
                                    Warning = false;
                                else if (alarmTimes[mod].Alarm2_PA_MOS == true)
                                    Warning = false;
                            }
                        }
                    }
                    // Early warnings are considered only when neither Alarm nor Warning has been
                    // set. This mirrors the orange stage, since any earlier finding already
                    // decides the result.
                    if (Alarm == null && Warning == null)
                    {
                        // The class-wide isEnable_Early_Warning switch gates the whole group; with
                        // it off, these flags never affect the result.
                        if (isEnable_Early_Warning == true)
                        {
                            // Any single early-warning flag sets isWarning. Which one matched is
                            // not kept, because every match leads to the same false result.
                            if (alarmTimes[mod].Early_Warning_BoxT == true)
                                isWarning = true;
                            else if (alarmTimes[mod].Early_Warning_BoxH == true)
                                isWarning = true;
                            else if (alarmTimes[mod].Early_Warning_OMT == true)
                                isWarning = true;
                            else if (alarmTimes[mod].Early_Warning_OMH == true)
                                isWarning = true;
                            else if (alarmTimes[mod].Early_Warning_EWBT == true)
                                isWarning = true;
                            else if (alarmTimes[mod].Early_Warning_OWBT1 == true)
                                isWarning = true;
                            else if (alarmTimes[mod].Early_Warning_OWBT2 == true)
                                isWarning = true;
                            else if (alarmTimes[mod].Early_Warning_QBHT == true)
                                isWarning = true;
                            else if (alarmTimes[mod].Early_Warning_PumpT == true)
                                isWarning = true;
                            else if (alarmTimes[mod].Early_Warning_CouplerT == true)
                                isWarning = true;
                            else if (alarmTimes[mod].Early_Warning_CPST1 == true)
                                isWarning = true;
                            else if (alarmTimes[mod].Early_Warning_CPST2 == true)
                                isWarning = true;
                            else if (alarmTimes[mod].Early_Warning_PD_SD1_Open == true)
                                isWarning = true;
                            else if (alarmTimes[mod].Early_Warning_PD_SD1_Close == true)
                                isWarning = true;
                            else if (alarmTimes[mod].Early_Warning_PD1_Open == true)
                                isWarning = true;
                            else if (alarmTimes[mod].Early_Warning_PD1_Close == true)
                                isWarning = true;
                            else if (alarmTimes[mod].Early_Warning_PD2_Open == true)
                                isWarning = true;
                            else if (alarmTimes[mod].Early_Warning_PD2_Close == true)
                                isWarning = true;
                            else if (alarmTimes[mod].Early_Warning_Strong_Bwd_Light == true)
                                isWarning = true;
                            else if (alarmTimes[mod].Early_Warning_Bwd_Light == true)
                                isWarning = true;
                        }
                    }
                }

                // Combines the three locals. A hard alarm or a red finding gives true. A
                // warning-level alarm, an orange finding or an early warning gives false. Example:
                // Alarm null, Warning null and isWarning true returns false; Alarm false with
                // Warning true returns true from the first test.
                if (Alarm == true || Warning == true)
                    return true;
                else if (Alarm == false || Warning == false || isWarning == true)
                    return false;

                // All three locals are unset: no flag in any enabled group was raised for this
                // module.
                return null;
            }
            // Reached only from the main-board branch when none of its flags matched, since the
            // other branch always returns before this point.
            return null;
        }
    }
}
