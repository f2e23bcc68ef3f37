/*
 * Turns the status and switch words that each module reports into per-module flags, shared fields
 * and event callbacks. Do_MST and Do_MST2 test single bits of a status word. Some bits fire their
 * callback only when they change. Others pass through a consecutive-count filter kept in
 * mainBoard_AlarmTimes for the MainCtrlBoard and in alarmTimes[module] for other modules, which
 * reports true only after more than maxAlarmTimes set readings in a row. Do_Alarm_Switch and
 * Do_Electric_Enable_Switch decode switch words into flags on dic_Module[module], with bit
 * meanings that depend on module kind and firmware version. The status decoders do nothing until
 * dic_Ver_MCU holds the module's version.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO.Ports;
using System.Timers;
using System.Management;

namespace DradaVan
{
    public partial class DradaVan
    {
        #region Private


        /// <summary>
        /// Decodes the first status word of one module. Most sections are skipped entirely when
        /// their callback has no subscriber, so their counters and alarmSummary flags are not
        /// updated then. The outer-line fields are written whatever the subscribers.
        /// </summary>
        private void Do_MST(ModuleEnum module, int value)
        {
            // Until a firmware version is recorded for this module, the whole word is ignored,
            // including the outer-line and power-run bits.
            if (dic_Ver_MCU[module] == null) return;
            Boolean theValue;


            // Laser state is edge-triggered. The stored Laser flag remembers the last bit seen,
            // and the callback fires only when bit 0x2 changes, so repeated identical words raise
            // no event.
            if (CallBack_LaserOn != null)
            {
                // For example, a word of 0x22 has both the laser bit (0x2) and the dew bit (0x20)
                // set.
                theValue = (value & 0x2) == 0x2;
                if (module == ModuleEnum.MainCtrlBoard)  //MB_Laser独立 （关）
                {
                    if (mainBoard_AlarmTimes.Laser != theValue)
                    {
                        mainBoard_AlarmTimes.Laser = theValue;
                        CallBack_LaserOn(module, theValue);
                    }
                }
                else
                {
                    if (alarmTimes[module].Laser != theValue)
                    {
                        alarmTimes[module].Laser = theValue;
                        CallBack_LaserOn(module, theValue);
                    }
                }
            }
            // Dew uses the consecutive-count filter. Each word with bit 0x20 set increments
            // Dewed_Times, and the callback reports true only once the count exceeds
            // maxAlarmTimes, otherwise false. With maxAlarmTimes of 2, three set readings give
            // false, false, true.
            if (CallBack_Dewed != null)
            {
                theValue = (value & 0x20) == 0x20;
                if (module == ModuleEnum.MainCtrlBoard)//MB_Dewed独立 （关）
                {
                    // On the main board the dew bit is decoded only for new-format versions or
                    // those passing Is_Version_Valid(…, 6, 19). Other main board versions get no
                    // dew callback at all.
                    if ((dic_Ver_MCU[module].IsNewFormat()) || (Is_Version_Valid(dic_Ver_MCU[module], 6, 19)))
                    {
                        if (theValue)
                        {
                            mainBoard_AlarmTimes.Dewed_Times++;
                            if (mainBoard_AlarmTimes.Dewed_Times > maxAlarmTimes)
                            {
                                CallBack_Dewed(module, true);
                            }
                            else
                            {
                                CallBack_Dewed(module, false);
                            }
                        }
                        else
                        {
                            // A single clear reading drops the count to zero, so the alarm needs
                            // an unbroken run of set readings to report true again.
                            mainBoard_AlarmTimes.Dewed_Times = 0;
                            CallBack_Dewed(module, false);
                        }
                    }
                }
                else
                {
                    // Among the other modules only IsG3_25W ones decode this bit. For every other
                    // type the dew callback stays silent.
                    if (IsG3_25W(module))
                    {
                        if (theValue)
                        {
                            alarmTimes[module].Dewed_Times++;
                            if (alarmTimes[module].Dewed_Times > maxAlarmTimes)
                            {
                                CallBack_Dewed(module, true);
                            }
                            else
                            {
                                CallBack_Dewed(module, false);
                            }
                        }
                        else
                        {
                            alarmTimes[module].Dewed_Times = 0;
                            CallBack_Dewed(module, false);
                        }
                    }
                }
            }
            // Forward lock is bit 0x100. The raw bit goes straight into alarmSummary.Fwd_Locked,
            // while the callback gets the filtered result, so the summary can show locked several
            // readings before the callback reports true.
            if (CallBack_Alarm_Fwd_Lock != null)
            {
                theValue = (value & 0x100) == 0x100;
                dic_Module[module].alarmSummary.Fwd_Locked = theValue;
                if (module == ModuleEnum.MainCtrlBoard)
                {
                    if (theValue)
                    {
                        mainBoard_AlarmTimes.Fwd_LockFlag_Times++;
                        if (mainBoard_AlarmTimes.Fwd_LockFlag_Times > maxAlarmTimes)
                        {
                            CallBack_Alarm_Fwd_Lock(module, true);
                        }
                        else
                        {
                            CallBack_Alarm_Fwd_Lock(module, false);
                        }
                    }
                    else
                    {
                        mainBoard_AlarmTimes.Fwd_LockFlag_Times = 0;
                        CallBack_Alarm_Fwd_Lock(module, false);
                    }
                }
                else
                {
                    if (theValue)
                    {
                        alarmTimes[module].Fwd_LockFlag_Times++;
                        if (alarmTimes[module].Fwd_LockFlag_Times > maxAlarmTimes)
                        {
                            CallBack_Alarm_Fwd_Lock(module, true);
                        }
                        else
                        {
                            CallBack_Alarm_Fwd_Lock(module, false);
                        }
                    }
                    else
                    {
                        alarmTimes[module].Fwd_LockFlag_Times = 0;
                        CallBack_Alarm_Fwd_Lock(module, false);
                    }
                }
            }

            // Backward lock follows the same pattern on bit 0x4000, with Bwd_LockFlag_Times and
            // alarmSummary.Bwd_Locked.
            if (CallBack_Alarm_Bwd_Lock != null)
            {
                theValue = (value & 0x4000) == 0x4000;
                dic_Module[module].alarmSummary.Bwd_Locked = theValue;
                if (module == ModuleEnum.MainCtrlBoard)
                {
                    if (theValue)
                    {
                        mainBoard_AlarmTimes.Bwd_LockFlag_Times++;
                        if (mainBoard_AlarmTimes.Bwd_LockFlag_Times > maxAlarmTimes)
                        {
                            CallBack_Alarm_Bwd_Lock(module, true);
                        }
                        else
                        {
                            CallBack_Alarm_Bwd_Lock(module, false);
                        }
                    }
                    else
                    {
                        mainBoard_AlarmTimes.Bwd_LockFlag_Times = 0;
                        CallBack_Alarm_Bwd_Lock(module, false);
                    }
                }
                else
                {
                    if (theValue)
                    {
                        alarmTimes[module].Bwd_LockFlag_Times++;
                        if (alarmTimes[module].Bwd_LockFlag_Times > maxAlarmTimes)
                        {
                            CallBack_Alarm_Bwd_Lock(module, true);
                        }
                        else
                        {
                            CallBack_Alarm_Bwd_Lock(module, false);
                        }
                    }
                    else
                    {
                        alarmTimes[module].Bwd_LockFlag_Times = 0;
                        CallBack_Alarm_Bwd_Lock(module, false);
                    }
                }
            }

            // The QBHT lock follows the same pattern on bit 0x2000, with QBHT_LockFlag_Times and
            // alarmSummary.QBHT_Locked.
            if (CallBack_Alarm_QBHT_Lock != null)
            {
                theValue = (value & 0x2000) == 0x2000;
                dic_Module[module].alarmSummary.QBHT_Locked = theValue;
                if (module == ModuleEnum.MainCtrlBoard)
                {
                    if (theValue)
                    {
                        mainBoard_AlarmTimes.QBHT_LockFlag_Times++;
                        if (mainBoard_AlarmTimes.QBHT_LockFlag_Times > maxAlarmTimes)
                        {
                            CallBack_Alarm_QBHT_Lock(module, true);
                        }
                        else
                        {
                            CallBack_Alarm_QBHT_Lock(module, false);
                        }
                    }
                    else
                    {
                        mainBoard_AlarmTimes.QBHT_LockFlag_Times = 0;
                        CallBack_Alarm_QBHT_Lock(module, false);
                    }
                }
                else
                {
                    if (theValue)
                    {
                        alarmTimes[module].QBHT_LockFlag_Times++;
                        if (alarmTimes[module].QBHT_LockFlag_Times > maxAlarmTimes)
                        {
                            CallBack_Alarm_QBHT_Lock(module, true);
                        }
                        else
                        {
                            CallBack_Alarm_QBHT_Lock(module, false);
                        }
                    }
                    else
                    {
                        alarmTimes[module].QBHT_LockFlag_Times = 0;
                        CallBack_Alarm_QBHT_Lock(module, false);
                    }
                }
            }


            // Unlike the alarms above, the inner-control callback fires on every word, whether the
            // bit changed or not, and there is no count filter.
            if ((module == ModuleEnum.ALL) || (module == ModuleEnum.MainCtrlBoard))
            {
                //ECAT MCB拥有InnerCtrl，是在MCU_MST2中 ,设计错误,需做兼容处理
                if (!IsMFMC_35W_ECAT(module))
                {
                    theValue = (value & 0x1) == 0x1;
                    if (CallBack_InnerCtrl != null) CallBack_InnerCtrl(module, theValue);
                }
            }



            // The condition reduces to ALL, MainCtrlBoard, or any module while IsMFMC_DW() is
            // true. Bits 0x200, 0x400, 0x800 and 0x1000 go into the shared fields isOuterLine_EN,
            // _PWM, _10Vol and _Ctrl rather than per-module ones, so the last module to report
            // wins. Each callback fires on every word.
            if ((module == ModuleEnum.ALL) || (module == ModuleEnum.MainCtrlBoard) || ((IsMFMC_DW() == true) && (!(module == ModuleEnum.ALL || module == ModuleEnum.MainCtrlBoard))))
            {
                theValue = (value & 0x200) == 0x200;

                isOuterLine_EN = theValue;
                if (CallBack_OuterLine_EN != null) CallBack_OuterLine_EN(module, theValue);

                theValue = (value & 0x400) == 0x400;
                isOuterLine_PWM = theValue;
                if (CallBack_OuterLine_PWM != null) CallBack_OuterLine_PWM(module, theValue);


                theValue = (value & 0x800) == 0x800;
                isOuterLine_10Vol = theValue;
                if (CallBack_OuterLine_10Vol != null) CallBack_OuterLine_10Vol(module, theValue);


                theValue = (value & 0x1000) == 0x1000;
                isOuterLine_Ctrl = theValue;
                if (CallBack_OuterLine_Ctrl != null) CallBack_OuterLine_Ctrl(module, theValue);

            }


            // Bit 0x4 is forwarded to Do_PowerRun for every module except the main board.
            // Do_PowerRun raises an event only when the value differs from
            // alarmTimes[module].PowerRun.
            if (module != ModuleEnum.MainCtrlBoard)     //MB没有
            {
                theValue = (value & 0x4) == 0x4;
                Do_PowerRun(module, theValue);
            }


        }

        /// <summary>
        /// Decodes the second status word. Before each feature, isJudge is recomputed from the
        /// module kind, myGroup, the FPGA variant and the firmware version, and the feature's bit
        /// is read only when isJudge is true. The resets between features keep one gate from
        /// leaking into the next.
        /// </summary>
        private void Do_MST2(ModuleEnum module, int value)
        {
            if (dic_Ver_MCU[module] == null) return;
            Boolean theValue;
            bool isJudge = false;

            // The SD card gate differs by module. The main board needs new format or (6, 21).
            // Other modules need a known machine type, and then the threshold depends on the group
            // and on whether IsFPGA_P12 or IsFPGA_P24 matches.
            if (module == ModuleEnum.MainCtrlBoard)
            {
                if ((dic_Ver_MCU[module].IsNewFormat()) || (Is_Version_Valid(dic_Ver_MCU[module], 6, 21)))
                {
                    isJudge = true;
                }
            }
            else
            {
                // While dic_MachineType has no entry value for this module, isJudge stays false
                // for it.
                if (dic_MachineType[module] != null)
                {
                    if (myGroup == GroupEnum.High_Power_高功率)
                    {
                        // A High_Power module that is neither P12 nor P24 never passes this gate,
                        // while a Mid_Power one falls back to the (7, 1) check.
                        if (IsFPGA_P12(module))
                        {
                            if ((dic_Ver_MCU[module].IsNewFormat()) || (Is_Version_Valid(dic_Ver_MCU[module], 6, 20)))
                            {
                                isJudge = true;
                            }
                        }
                        else if (IsFPGA_P24(module))
                        {
                            if (dic_Ver_MCU[module].IsNewFormat() || Is_Version_Valid(dic_Ver_MCU[module], 6, 20))
                            {
                                isJudge = true;
                            }
                        }
                    }
                    else if (myGroup == GroupEnum.Mid_Power_中功率)
                    {
                        if (IsFPGA_P12(module))
                        {
                            if ((dic_Ver_MCU[module].IsNewFormat()) || (Is_Version_Valid(dic_Ver_MCU[module], 0, 20)))
                            {
                                isJudge = true;
                            }
                        }
                        else if (IsFPGA_P24(module))
                        {
                            if ((dic_Ver_MCU[module].IsNewFormat()) || (Is_Version_Valid(dic_Ver_MCU[module], 0, 20)))
                            {
                                isJudge = true;
                            }
                        }
                        else
                        {
                            if (dic_Ver_MCU[module].IsNewFormat() || Is_Version_Valid(dic_Ver_MCU[module], 7, 1))
                            {
                                isJudge = true;
                            }
                        }
                    }
                }
            }

            //G3_45W 没有该功能
            if (IsG3_45W(module) == true)
            {
                // This override covers the SD card feature only. isJudge is recomputed from
                // scratch for each later feature, so G3_45W modules can still pass the RTC gate.
                isJudge = false;
            }


            if (isJudge)
            {
                if (CallBack_COMM_SD_Card != null)
                {
                    // The SD card bit 0x2 is edge-triggered like the laser bit in Do_MST and is
                    // stored in the SD_Card flag of the matching record.
                    theValue = (value & 0x2) == 0x2;
                    if (module == ModuleEnum.MainCtrlBoard)
                    {
                        if (mainBoard_AlarmTimes.SD_Card != theValue)
                        {
                            mainBoard_AlarmTimes.SD_Card = theValue;
                            CallBack_COMM_SD_Card(module, theValue);
                        }
                    }
                    else
                    {
                        if (alarmTimes[module].SD_Card != theValue)
                        {
                            alarmTimes[module].SD_Card = theValue;
                            CallBack_COMM_SD_Card(module, theValue);
                        }
                    }
                }

            }


            // The RTC lock gate repeats the SD card thresholds but without the G3_45W override.
            isJudge = false;
            if (module == ModuleEnum.MainCtrlBoard)
            {
                if ((dic_Ver_MCU[module].IsNewFormat()) || (Is_Version_Valid(dic_Ver_MCU[module], 6, 21)))
                {
                    isJudge = true;
                }
            }
            else
            {
                if (dic_MachineType[module] != null)
                {
                    if (myGroup == GroupEnum.High_Power_高功率)
                    {
                        if (IsFPGA_P12(module))
                        {
                            if ((dic_Ver_MCU[module].IsNewFormat()) || (Is_Version_Valid(dic_Ver_MCU[module], 6, 20)))
                            {
                                isJudge = true;
                            }
                        }
                        else if (IsFPGA_P24(module))
                        {
                            if ((dic_Ver_MCU[module].IsNewFormat()) || (Is_Version_Valid(dic_Ver_MCU[module], 6, 20)))
                            {
                                isJudge = true;
                            }
                        }
                    }
                    else if (myGroup == GroupEnum.Mid_Power_中功率)
                    {
                        if (IsFPGA_P12(module))
                        {
                            if ((dic_Ver_MCU[module].IsNewFormat()) || (Is_Version_Valid(dic_Ver_MCU[module], 0, 20)))
                            {
                                isJudge = true;
                            }
                        }
                        else if (IsFPGA_P24(module))
                        {
                            if ((dic_Ver_MCU[module].IsNewFormat()) || (Is_Version_Valid(dic_Ver_MCU[module], 0, 20)))
                            {
                                isJudge = true;
                            }
                        }
                        else
                        {
                            if (dic_Ver_MCU[module].IsNewFormat() || (Is_Version_Valid(dic_Ver_MCU[module], 7, 1)))
                            {
                                isJudge = true;
                            }
                        }
                    }

                }
            }

            if (isJudge)
            {
                if (CallBack_Lock_RTC != null)
                {
                    // Bit 0x8 uses the consecutive-count filter with RTC_Lock_Times, reporting
                    // true only after more than maxAlarmTimes set readings in a row.
                    theValue = (value & 0x8) == 0x8;
                    if (module == ModuleEnum.MainCtrlBoard)
                    {
                        if (theValue)
                        {
                            mainBoard_AlarmTimes.RTC_Lock_Times++;
                            if (mainBoard_AlarmTimes.RTC_Lock_Times > maxAlarmTimes)
                            {
                                CallBack_Lock_RTC(module, true);
                            }
                            else
                            {
                                CallBack_Lock_RTC(module, false);
                            }
                        }
                        else
                        {
                            mainBoard_AlarmTimes.RTC_Lock_Times = 0;
                            CallBack_Lock_RTC(module, false);
                        }
                    }
                    else
                    {
                        if (theValue)
                        {
                            alarmTimes[module].RTC_Lock_Times++;
                            if (alarmTimes[module].RTC_Lock_Times > maxAlarmTimes)
                            {
                                CallBack_Lock_RTC(module, true);
                            }
                            else
                            {
                                CallBack_Lock_RTC(module, false);
                            }
                        }
                        else
                        {
                            alarmTimes[module].RTC_Lock_Times = 0;
                            CallBack_Lock_RTC(module, false);
                        }
                    }
                }
            }


            // The SafeLock1 gate uses its own thresholds: (6, 24) for the main board and
            // High_Power P12, (9, 4) for High_Power P24, (0, 24) and (2, 4) for Mid_Power P12 and
            // P24, and (7, 1) for other Mid_Power modules.
            isJudge = false;
            if (module == ModuleEnum.MainCtrlBoard)
            {
                if ((dic_Ver_MCU[module].IsNewFormat()) || (Is_Version_Valid(dic_Ver_MCU[module], 6, 24)))
                {
                    isJudge = true;
                }
            }
            else
            {
                if (dic_MachineType[module] != null)
                {
                    if (myGroup == GroupEnum.High_Power_高功率)
                    {
                        if (IsFPGA_P12(module))
                        {
                            if ((dic_Ver_MCU[module].IsNewFormat()) || (Is_Version_Valid(dic_Ver_MCU[module], 6, 24)))
                            {
                                isJudge = true;
                            }
                        }
                        else if (IsFPGA_P24(module))
                        {
                            if ((dic_Ver_MCU[module].IsNewFormat()) || (Is_Version_Valid(dic_Ver_MCU[module], 9, 4)))
                            {
                                isJudge = true;
                            }
                        }
                    }
                    else if (myGroup == GroupEnum.Mid_Power_中功率)
                    {
                        if (IsFPGA_P12(module))
                        {
                            if ((dic_Ver_MCU[module].IsNewFormat()) || (Is_Version_Valid(dic_Ver_MCU[module], 0, 24)))
                            {
                                isJudge = true;
                            }
                        }
                        else if (IsFPGA_P24(module))
                        {
                            if ((dic_Ver_MCU[module].IsNewFormat()) || (Is_Version_Valid(dic_Ver_MCU[module], 2, 4)))
                            {
                                isJudge = true;
                            }
                        }
                        else
                        {
                            if (dic_Ver_MCU[module].IsNewFormat() || (Is_Version_Valid(dic_Ver_MCU[module], 7, 1)))
                            {
                                isJudge = true;
                            }
                        }
                    }


                }
            }



            if (isJudge)
            {
                if (CallBack_MST_SafeLock1 != null)
                {
                    // SafeLock1 is active-low. A clear bit 0x10 counts as the alarm and increments
                    // SafeLock1_MST_Times, while a set bit resets the count. A word of 0x0
                    // therefore pushes the count up, and 0x10 clears it.
                    theValue = (value & 0x10) == 0x10;
                    if (module == ModuleEnum.MainCtrlBoard)
                    {
                        if (!theValue)
                        {
                            mainBoard_AlarmTimes.SafeLock1_MST_Times++;
                            if (mainBoard_AlarmTimes.SafeLock1_MST_Times > maxAlarmTimes)
                            {
                                CallBack_MST_SafeLock1(module, true);
                            }
                            else
                            {
                                CallBack_MST_SafeLock1(module, false);
                            }
                        }
                        else
                        {
                            mainBoard_AlarmTimes.SafeLock1_MST_Times = 0;
                            CallBack_MST_SafeLock1(module, false);
                        }
                    }
                    else
                    {
                        if (!theValue)
                        {
                            alarmTimes[module].SafeLock1_MST_Times++;
                            if (alarmTimes[module].SafeLock1_MST_Times > maxAlarmTimes)
                            {
                                CallBack_MST_SafeLock1(module, true);
                            }
                            else
                            {
                                CallBack_MST_SafeLock1(module, false);
                            }
                        }
                        else
                        {
                            alarmTimes[module].SafeLock1_MST_Times = 0;
                            CallBack_MST_SafeLock1(module, false);
                        }
                    }
                }
            }

            // SafeLock2 is decoded on the main board (new format or 6, 24) and on Mid_Power P24
            // modules (new format or 3, 0).
            isJudge = false;
            if (module == ModuleEnum.MainCtrlBoard)
            {
                if ((dic_Ver_MCU[module].IsNewFormat()) || (Is_Version_Valid(dic_Ver_MCU[module], 6, 24)))
                {
                    isJudge = true;
                }
            }
            else
            {
                if (dic_MachineType[module] != null)
                {
                    if (myGroup == GroupEnum.High_Power_高功率)
                    {
                        // High_Power P24 modules pass no gate here, so isJudge stays false for
                        // them and for every other High_Power module.
                        if (IsFPGA_P24(module) == true)
                        {
                            //暂无该功能
                        }
                    }
                    else if (myGroup == GroupEnum.Mid_Power_中功率)
                    {
                        if (IsFPGA_P24(module) == true)
                        {
                            if (dic_Ver_MCU[module].IsNewFormat() || (Is_Version_Valid(dic_Ver_MCU[module], 3, 0)))
                            {
                                isJudge = true;
                            }
                        }

                    }


                }
            }


            if (isJudge)
            {
                if (CallBack_MST_SafeLock2 != null)
                {
                    // Also active-low, on bit 0x20, with SafeLock2_MST_Times counting the readings
                    // where the bit is clear.
                    theValue = (value & 0x20) == 0x20;
                    if (module == ModuleEnum.MainCtrlBoard)
                    {
                        if (!theValue)
                        {
                            this.mainBoard_AlarmTimes.SafeLock2_MST_Times++;
                            if (mainBoard_AlarmTimes.SafeLock2_MST_Times > maxAlarmTimes)
                            {
                                CallBack_MST_SafeLock2(module, true);
                            }
                            else
                            {
                                CallBack_MST_SafeLock2(module, false);
                            }
                        }
                        else
                        {
                            mainBoard_AlarmTimes.SafeLock2_MST_Times = 0;
                            CallBack_MST_SafeLock2(module, false);
                        }
                    }
                    else
                    {
                        if (!theValue)
                        {
                            alarmTimes[module].SafeLock2_MST_Times++;
                            if (alarmTimes[module].SafeLock2_MST_Times > maxAlarmTimes)
                            {
                                CallBack_MST_SafeLock2(module, true);
                            }
                            else
                            {
                                CallBack_MST_SafeLock2(module, false);
                            }
                        }
                        else
                        {
                            alarmTimes[module].SafeLock2_MST_Times = 0;
                            CallBack_MST_SafeLock2(module, false);
                        }
                    }
                }
            }




            // The remaining bits are read for the main board only. Their callbacks fire on every
            // word, without edge detection or count filtering.
            if (module == ModuleEnum.MainCtrlBoard)
            {
                if ((dic_Ver_MCU[module].IsNewFormat()) || (Is_Version_Valid(dic_Ver_MCU[module], 6, 19)))
                {
                    // In these version ranges, and on IsMFMC_35W boards, bit 0x1 is not decoded as
                    // air conditioner. The same condition enables the dehumidifier bit 0x80 below,
                    // so a board gets at most one of the two callbacks.
                    if ((MB_Version_Enable(module, 9, 0, 9, int.MaxValue)) || (MB_Version_Enable(module, 11, 0, 11, int.MaxValue)) || (IsMFMC_35W(module)))
                    {
                        //MFMC_MOPAPro Main Version >= 9
                        //MFMC_MOPACo2 Main Version >= 11
                        //MFMC_35W MB 无该功能
                    }
                    else
                    {
                        theValue = (value & 0x1) == 0x1;
                        if (CallBack_COMM_AirConditioner != null) CallBack_COMM_AirConditioner(module, theValue);
                    }

                }

                // The chiller bit 0x4 needs new format or (6, 21), independently of the
                // air-conditioner gate.
                if ((dic_Ver_MCU[module].IsNewFormat()) || (Is_Version_Valid(dic_Ver_MCU[module], 6, 21)))
                {
                    theValue = (value & 0x4) == 0x4;
                    if (CallBack_COMM_Chiller != null) CallBack_COMM_Chiller(module, theValue);
                }

                // The fieldbus bit 0x40 is decoded when any of these MB_Version_Enable checks
                // passes or the board is IsMFMC_35W.
                if ((MB_Version_Enable(module, 6, 30, 6, int.MaxValue)) ||
                    (MB_Version_Enable(module, 7, 4, 7, int.MaxValue)) ||
                    (MB_Version_Enable(module, 9, 0, 9, int.MaxValue)) ||
                    (MB_Version_Enable(module, 10, 1, 10, int.MaxValue)) ||
                    (MB_Version_Enable(module, 11, 0, 11, int.MaxValue)) || (IsMFMC_35W(module)))
                {
                    theValue = (value & 0x40) == 0x40;
                    if (CallBack_COMM_FieldBus != null) CallBack_COMM_FieldBus(module, theValue);
                }

                if ((MB_Version_Enable(module, 9, 0, 9, int.MaxValue)) || (MB_Version_Enable(module, 11, 0, 11, int.MaxValue)) || (IsMFMC_35W(module)))
                {
                    theValue = (value & 0x80) == 0x80;
                    if (CallBack_COMM_Dehumidifier != null) CallBack_COMM_Dehumidifier(module, theValue);
                }
            }

        }

        //原始码 返回值
        public event dReceive_Int32 CallBack_Alarm_Switch;
        //原始码 返回值
        public event dReceive_Int32 CallBack_Electric_Enable_Switch;

        /// <summary>
        /// Stores the raw alarm switch word, then splits it into named bool flags on
        /// dic_Module[module]. The same bit means different things per module kind: on the main
        /// board 0x8 is CombinerT and 0x10 is CPST1, while on FPGA modules 0x8 is CPST1 and 0x10 is
        /// CPST2. Flags whose gate fails keep whatever value they held before.
        /// </summary>
        private void Do_Alarm_Switch(ModuleEnum module, int value)
        {
            // The raw word is stored for every module kind, before any gate is checked.
            dic_Module[module].alarm_Switch = value;
            if (module == ModuleEnum.MainCtrlBoard)
            {
                dic_Module[module].alarm_Switch_WBT = (value & 0x1) == 0x1;
                dic_Module[module].alarm_Switch_Dew = (value & 0x2) == 0x2;
                // The LowTemp bit 0x4 is read only when Is_Func_Valid_LowTemp allows it for this
                // module.
                if (Is_Func_Valid_LowTemp(module)) dic_Module[module].alarm_Switch_LowTemp = (value & 0x4) == 0x4;
                if ((MB_Version_Enable(module, 6, 31, 6, int.MaxValue)) || (MB_Version_Enable(module, 7, 4, 7, int.MaxValue)) || (MB_Version_Enable(module, 9, 0, 9, int.MaxValue)) || (MB_Version_Enable(module, 10, 1, 10, int.MaxValue)) || (MB_Version_Enable(module, 11, 0, 11, int.MaxValue)) || (IsMFMC_35W(module)))
                {
                    dic_Module[module].alarm_Switch_CombinerT = (value & 0x8) == 0x8;
                }

                // CPST1 takes bit 0x10 here only when Available_CPST_MB returns true.
                if (Available_CPST_MB(module) == true) dic_Module[module].alarm_Switch_CPST1 = (value & 0x10) == 0x10;
            }
            else
            {
                // Bit 0x1 means QBHT only for ALL and the two IsMFMC_DW_QBH modules. A non-FPGA
                // module outside these stores nothing beyond the raw value.
                if ((module == ModuleEnum.ALL) || (IsMFMC_DW_QBH1(module)) || (IsMFMC_DW_QBH2(module)))
                {
                    dic_Module[module].alarm_Switch_QBHT = (value & 0x1) == 0x1;
                }

                // Worked example for an FPGA module: 0x1A sets EWBT (0x2), CPST1 (0x8) and CPST2
                // (0x10), and clears PumpT_Second, WBT_First, WBT_Second and CombinerT.
                if (IsFPGA(module))
                {
                    dic_Module[module].alarm_Switch_EWBT = (value & 0x2) == 0x2;
                    dic_Module[module].alarm_Switch_PumpT_Second = (value & 0x4) == 0x4;
                    dic_Module[module].alarm_Switch_CPST1 = (value & 0x8) == 0x8;
                    dic_Module[module].alarm_Switch_CPST2 = (value & 0x10) == 0x10;
                    dic_Module[module].alarm_Switch_WBT_First = (value & 0x20) == 0x20;
                    dic_Module[module].alarm_Switch_WBT_Second = (value & 0x40) == 0x40;
                    dic_Module[module].alarm_Switch_CombinerT = (value & 0x80) == 0x80;
                    if (Is_Func_Valid_LowTemp(module)) dic_Module[module].alarm_Switch_LowTemp = (value & 0x100) == 0x100;

                }

            }

            // The callback receives the undecoded value on every call, even when no flag was
            // decoded for this module.
            if (CallBack_Alarm_Switch != null) CallBack_Alarm_Switch(module, value);
        }

        /// <summary>
        /// Decodes the electric enable switch word. A repeated value returns at once, without
        /// decoding or firing the callback. While the stored value is null the comparison is
        /// skipped, so a first report always passes.
        /// </summary>
        private void Do_Electric_Enable_Switch(ModuleEnum module, int value)
        {
            if ((dic_Module[module].electric_Enable_Switch != null) && (dic_Module[module].electric_Enable_Switch == value)) return;//没改变，不需要进一步操作及相应
            dic_Module[module].electric_Enable_Switch = value;
            if (module == ModuleEnum.MainCtrlBoard)
            {
                bool isJudge = false;
                // The main board decodes only Lock2 (bit 0x80), and only when Is_Version_Valid(…,
                // 9, 21) passes. Otherwise nothing beyond the raw value is stored.
                if (Is_Version_Valid(dic_Ver_MCU[module], 9, 21))  //MB_FL_EN_Lock独立
                {
                    isJudge = true;
                }

                if (isJudge)
                {
                    dic_Module[module].electric_Enable_Switch_Lock2 = (value & 0x80) == 0x80;
                }
            }
            else
            {
                // Only ALL and the IsMFMC_DW_QBH1/QBH2 modules decode further bits. Other modules
                // just store the raw word and fire the callback.
                if ((module == ModuleEnum.ALL) || (IsMFMC_DW_QBH1(module)) || (IsMFMC_DW_QBH2(module)))
                {

                    // The QBH_Install bit 0x1 is read before any machine type or version check.
                    dic_Module[module].electric_Enable_Switch_QBH_Install = (value & 0x1) == 0x1;

                    if (dic_MachineType[module] != null)
                    {
                        bool isJudge = false;
                        TypeEnum theValue = dic_MachineType[module].Value;
                        // For FPGA modules isJudge stays false, so the lock, OWBT, EWBT and
                        // water-flow bits are not decoded for them.
                        if (!IsFPGA(module)) //FPGA无QBH_Install
                        {
                            if (dic_Ver_MCU[module] != null)
                            {
                                if (dic_Ver_MCU[module].IsNewFormat())
                                {
                                    isJudge = true;
                                }
                                else
                                {
                                    // Old-format versions reach these bits only through one of
                                    // these two Is_Version_Valid range checks.
                                    if (Is_Version_Valid(dic_Ver_MCU[module], 6, 10, 6, int.MaxValue) || Is_Version_Valid(dic_Ver_MCU[module], 7, 3, 7, int.MaxValue))
                                    {
                                        isJudge = true;
                                    }
                                }
                            }
                        }


                        if (isJudge)
                        {
                            dic_Module[module].electric_Enable_Switch_Lock = (value & 0x2) == 0x2;
                            dic_Module[module].electric_Enable_Switch_OWBT = (value & 0x4) == 0x4;
                            //G3_45W 无此功能
                            if (!IsG3_45W(module)) dic_Module[module].electric_Enable_Switch_EWBT = (value & 0x8) == 0x8;  //外部水冷无报警安全级别设置
                            dic_Module[module].electric_Enable_Switch_WaterFlow = (value & 0x10) == 0x10;
                        }

                        // LowTemp bit 0x20 depends on new format or G3_Version_Enable,
                        // independently of the FPGA check above, so FPGA modules can still set it.
                        if ((dic_Ver_MCU[module].IsNewFormat()) || G3_Version_Enable(module, 7, 7, 7, int.MaxValue))
                        {
                            dic_Module[module].electric_Enable_Switch_LowTemp = (value & 0x20) == 0x20;
                            if (IsG3_25W(module))
                            {
                                // On IsG3_25W modules, bit 0x40 of this word writes
                                // alarm_Switch_Dew, the same field Do_Alarm_Switch fills from bit
                                // 0x2 for the main board entry.
                                dic_Module[module].alarm_Switch_Dew = (value & 0x40) == 0x40;
                            }

                        }

                    }



                    // PumpT bit 0x100 is decoded for IsG3_45W modules outside the machine-type
                    // null check above.
                    if (IsG3_45W(module))
                    {
                        dic_Module[module].electric_Enable_Switch_PumpT = (value & 0x100) == 0x100;
                    }
                }

            }


            // Reached only after a changed value, and it passes the raw word.
            if (CallBack_Electric_Enable_Switch != null) CallBack_Electric_Enable_Switch(module, value);
        }


        /// <summary>
        /// Edge-triggered: the callback fires only when isON differs from the stored PowerRun flag.
        /// With no subscriber nothing is stored.
        /// </summary>
        private void Do_PowerRun(ModuleEnum module, bool isON)
        {
            if (CallBack_PowerRun != null)
            {
                if (alarmTimes[module].PowerRun != isON)
                {
                    alarmTimes[module].PowerRun = isON;
                    CallBack_PowerRun(module, isON);
                }

            }
        }

        /// <summary>
        /// Tests one bit by index, counting from 0 for the lowest bit. CheckBit(0x14, 2) masks with
        /// 1 &lt;&lt; 2 = 4, and 0x14 &amp; 4 = 4, so it returns true. CheckBit(0x14, 3) masks with
        /// 8, gets 0 and returns false.
        /// </summary>
        private Boolean CheckBit(int num, int bit)
        {
            if ((num & (1 << bit)) == (1 << bit)) return true;
            return false;

        }


        /// <summary>
        /// Reads an ASCII digit field of four year digits, two month digits and two day digits,
        /// then clamps each part: year to 1753–9998, month to 1–12, day to 1–31. A month field of
        /// 00 becomes 1 and 13 becomes 12. Non-digit text makes Convert.ToInt32 throw, and fewer
        /// than eight characters make Substring throw.
        /// </summary>
        private DateTime ArrayToDateTime(byte[] data)
        {
            string result = Encoding.ASCII.GetString(data);
            int year = Convert.ToInt32(result.Substring(0, 4));
            int month = Convert.ToInt32(result.Substring(4, 2));
            int day = Convert.ToInt32(result.Substring(6, 2));

            // Upper bounds are applied first and lower bounds second, so every part ends inside
            // its range whatever digits arrive.
            year = Math.Min(year, 9998);
            month = Math.Min(month, 12);
            day = Math.Min(day, 31);

            year = Math.Max(year, 1753);
            month = Math.Max(month, 1);
            day = Math.Max(day, 1);

            return new DateTime(year, month, day);

        }

        /// <summary>
        /// Returns the single byte as a month count from 0 to 254. It returns 0 when the array is
        /// null, is not exactly one byte long, or holds 0xFF, which IsNullValue treats as no value.
        /// </summary>
        private int ArrayToTimeLimit_Months(byte[] data)
        {
            if ((data == null) || (data.Length != 1))
            {
                return 0;
            }

            if (IsNullValue(data))
            {
                return 0;
            }

            return data[0];
        }

        /// <summary>
        /// Two bytes, low byte first: {0x2C, 0x01} gives 44 + 1 × 256 = 300 days. Null, wrong
        /// length or both bytes 0xFF give 0, so the largest decoded count is {0xFE, 0xFF} = 65534.
        /// </summary>
        private int ArrayToTimeLimit_Days(byte[] data)
        {
            if ((data == null) || (data.Length != 2))
            {
                return 0;
            }

            if (IsNullValue(data))
            {
                return 0;
            }

            return data[0] + data[1] * 256;

        }

        /// <summary>
        /// Decodes exactly six bytes as ASCII. A decoded password therefore has six characters, so
        /// the one-character string "0" marks every failure path: wrong length, null, all bytes
        /// 0xFF, or an exception.
        /// </summary>
        private String ArrayToPassword(byte[] data)
        {
            if ((data == null) || (data.Length != 6))
            {
                return "0";
            }

            if (IsNullValue(data))
            {
                return "0";
            }

            try
            {
                return Encoding.ASCII.GetString(data);
            }
            catch
            {
                return "0";
            }

        }

        /// <summary>
        /// Returns true for null, for an empty array (the loop never runs) and for arrays in which
        /// every byte is 0xFF. The first byte of any other value makes it return false.
        /// </summary>
        private Boolean IsNullValue(byte[] data)
        {
            if (data == null) return true;

            foreach (var v in data)
            {
                if (v != 0xff) return false;
            }

            return true;

        }

        /// <summary>
        /// Calls Init_TypeList6 when list_TypeStr_SC is still null, then returns the field itself,
        /// so callers receive the same list instance rather than a copy.
        /// </summary>
        public static List<String> GetList_MachineType_SC()
        {
            if (list_TypeStr_SC == null)
            {
                Init_TypeList6();
            }
            return list_TypeStr_SC;
        }

        /// <summary>
        /// Same lazy pattern for list_TypeStr_MC, using the same Init_TypeList6 initializer as the
        /// SC list.
        /// </summary>
        public static List<String> GetList_MachineType_MC()
        {
            if (list_TypeStr_MC == null)
            {
                Init_TypeList6();
            }
            return list_TypeStr_MC;
        }




        #endregion

    }
}
