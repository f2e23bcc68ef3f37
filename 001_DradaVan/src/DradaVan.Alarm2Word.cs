/*
 * Turns one 32-bit alarm-2 reading into a nullable red/yellow summary on the module's dic_Module
 * entry and into debounced per-bit callbacks. A single if/else-if chain on module type sends each
 * reading down exactly one branch. Inside that branch the bits are handled in ascending order by
 * one repeated signed-counter pattern stored in alarmTimes[module]. The counters persist between
 * calls, so the debounce counts consecutive readings only if the method is called once per
 * reading, in arrival order. Callbacks run synchronously inside the call, after the branch has
 * written its summary, and maxAlarmTimes sets the run length every counter needs.
 */
namespace DradaVan {
    public partial class DradaVan {
        /// <summary>
        /// Decodes one alarm-2 status word for a module. It sets the red/yellow summary and then
        /// runs a debounce counter for each alarm bit. The bits that are checked depend on the
        /// module type. The main control board is ignored. A module that matches none of the type
        /// tests is also ignored, and nothing at all changes for it.
        /// </summary>
        private void Do_Alarm2(DradaVan.ModuleEnum module, uint value) {
            // Returning here leaves both the summary and every counter of the main control board
            // untouched.
            if (module == ModuleEnum.MainCtrlBoard) return;
            else if (IsFPGA(module)) {
                bool isPropogate;
                // The summary is true for red, false for yellow and null for no alarm. It is
                // written before the counters run, so callbacks see the summary of the current
                // reading.
                if (value != 0) {
                    // A non-zero word with an unknown smart-alarm setting returns here. This
                    // happens before any counter runs, so no alarm bit of this reading is
                    // debounced and the previous summary is kept.
                    if (dic_Module[module].isEnable_Smart_Alarm_Red == null) {
                        return;
                    }
                    // Only an explicit true selects the smart masks. The null case has already
                    // returned above, so the else branch below handles exactly false.
                    if (dic_Module[module].isEnable_Smart_Alarm_Red == true) {
                        // The red and yellow masks used below do not overlap and together cover
                        // bits 0 to 19 exactly: 0xE0300 | 0x1FCFF = 0xFFFFF. Every set bit in that
                        // range therefore picks a colour, and a non-zero word gives null only when
                        // all of its set bits are at position 20 or above.
                        bool? mask = null;
                        if (IsFPGA(module)) {
                            // Red has priority over yellow. The red mask covers bits 8, 9, 17, 18
                            // and 19. Yellow covers bits 0 to 7 and 10 to 16. For example, 0x00201
                            // has bits 0 and 9 set and gives red. A word with only bits above 19
                            // set, such as 0x800000, leaves the summary null.
                            if ((value & (uint)(0xE0300)) != 0) {
                                mask = true;
                            } else if ((value & (uint)(0x1FCFF)) != 0) {
                                mask = false;
                            }
                        }
                        // The result is stored even when it is null. A non-zero reading that
                        // passes the setting check therefore always replaces the earlier summary
                        // instead of keeping the previous colour.
                        dic_Module[module].alarmSummary.alarm2 = mask;
                    }
                    else {
                        // When smart alarms are disabled, any set bit from 0 to 19 gives yellow,
                        // and this branch never produces red. Bits above 19 alone give null.
                        bool? mask = null;
                        if (IsFPGA(module)) {
                            if ((value & (uint)(0x0)) != 0) {
                                mask = true;
                                
                            } else if ((value & (uint)(0xFFFFF)) != 0) {
                                // 0xFFFFF is the union of the two smart masks, so any bit that
                                // would give red or yellow under smart alarms gives yellow here.
                                // For example, 0x00200 (bit 9) is red with smart alarms enabled
                                // and yellow with them disabled.
                                mask = false;
                            }
                        }
                        // The result is stored even when it is null. A word such as 0x100000 (bit
                        // 20 only) therefore replaces the earlier colour with no alarm.
                        dic_Module[module].alarmSummary.alarm2 = mask;
                    }
                }
                else {
                    // A zero word always clears the summary. Unlike the unknown-setting case
                    // above, the counters below still run, so each one moves toward a cleared
                    // report.
                    dic_Module[module].alarmSummary.alarm2 = null;
                }
                // The same flag is reused for each bit, so each block must recompute it before it
                // is used.
                isPropogate = (value & 0x00000001) == 0x00000001;
                // The counter is only updated while a callback is registered. Readings taken while
                // the callback is null are not counted, so the counter keeps whatever value it had
                // before.
                if (CallBack_Alarm2_Burning_Fiber != null) {
                    // If maxAlarmTimes is 1, the first reading that sets the counter to 1 already
                    // fires. The debounce then only holds back repeats, not the first report.
                    if (isPropogate) {
                        // Each counter holds signed state. A positive value counts consecutive
                        // readings with the bit set, and a negative value counts consecutive
                        // readings with it clear. When the bit changes, the counter restarts at +1
                        // or -1. The increment stops at maxAlarmTimes + 1, so the == test fires
                        // only once per run. For example, with maxAlarmTimes = 3, four set
                        // readings in a row give 1, 2, 3 (raised is reported here) and then 4.
                        // Later set readings leave the counter at 4, and the callback is not
                        // called again.
                        if (alarmTimes[module].Alarm2_Burning_Fiber_Times <= 0) {
                            // Any non-positive value restarts the run at 1. This covers both the 0
                            // of a counter that has never run and a negative clear run, so a
                            // single set reading ends a clear run at once.
                            alarmTimes[module].Alarm2_Burning_Fiber_Times = 1;
                        }
                        else if (alarmTimes[module].Alarm2_Burning_Fiber_Times <= maxAlarmTimes) {
                            // This step stops once the counter has passed maxAlarmTimes. The value
                            // is therefore capped at maxAlarmTimes + 1 and cannot overflow however
                            // long the bit stays set.
                            alarmTimes[module].Alarm2_Burning_Fiber_Times++;
                        }
                        // If maxAlarmTimes is 0, this equality can never hold, because the steps
                        // above leave the counter at 1 or more. The clear side likewise never
                        // reaches 0, so no block that uses == would ever report in that case.
                        if (alarmTimes[module].Alarm2_Burning_Fiber_Times == maxAlarmTimes) {
                            // The callback is invoked before the remaining bits of this reading
                            // are examined. A handler that looks at other alarm state from here
                            // sees the counters of later bits still at their values from the
                            // previous reading.
                            CallBack_Alarm2_Burning_Fiber(module, true);
                        }
                    }
                    else {
                        // This mirrors the set side. With maxAlarmTimes = 3, clear readings give
                        // -1, -2, -3 (cleared is reported) and then stay at -4. A counter that
                        // starts at 0 also goes to -1, so a cleared report is sent after
                        // maxAlarmTimes clear readings even if the alarm was never raised.
                        if (alarmTimes[module].Alarm2_Burning_Fiber_Times >= 0) {
                            // A positive or zero counter jumps straight to -1 on the first clear
                            // reading. A confirmed set run does not count down through zero.
                            alarmTimes[module].Alarm2_Burning_Fiber_Times = -1;
                        }
                        else if (alarmTimes[module].Alarm2_Burning_Fiber_Times * -1 <= maxAlarmTimes) {
                            // Multiplying by -1 turns the negative count into a run length that
                            // can be compared with the limit. This caps the value at
                            // -(maxAlarmTimes + 1).
                            alarmTimes[module].Alarm2_Burning_Fiber_Times--;
                        }
                        // Any set reading breaks a clear run. With maxAlarmTimes = 3, the readings
                        // clear, clear, set, clear give -1, -2, 1, -1, so no cleared report is
                        // sent and the next clear run starts over from -1.
                        if ((alarmTimes[module].Alarm2_Burning_Fiber_Times * -1) == maxAlarmTimes) {
                            CallBack_Alarm2_Burning_Fiber(module, false);
                        }
                    }
                }

                // Bit 1 (0x2). Each block has its own field and callback, so a null callback here
                // skips only this bit's counter while the neighbouring blocks still run.
                isPropogate = (value & 0x00000002) == 0x00000002;
                if (CallBack_Alarm2_PD_SD1_Open != null) {
                    if (isPropogate) {
                        if (alarmTimes[module].Alarm2_PD_SD1_Open_Times <= 0) {
                            alarmTimes[module].Alarm2_PD_SD1_Open_Times = 1;
                        }
                        else if (alarmTimes[module].Alarm2_PD_SD1_Open_Times <= maxAlarmTimes) {
                            alarmTimes[module].Alarm2_PD_SD1_Open_Times++;
                        }
                        // If a callback is cleared and later registered again, counting resumes
                        // from the stored value. For example, a counter left at 4 with
                        // maxAlarmTimes = 3 stays at 4 on further set readings, so no new raised
                        // report follows until the bit clears and sets again.
                        if (alarmTimes[module].Alarm2_PD_SD1_Open_Times == maxAlarmTimes) {
                            CallBack_Alarm2_PD_SD1_Open(module, true);
                        }
                    }
                    else {
                        if (alarmTimes[module].Alarm2_PD_SD1_Open_Times >= 0) {
                            alarmTimes[module].Alarm2_PD_SD1_Open_Times = -1;
                        }
                        else if ((alarmTimes[module].Alarm2_PD_SD1_Open_Times * -1) <= maxAlarmTimes) {
                            alarmTimes[module].Alarm2_PD_SD1_Open_Times--;
                        }
                        if ((alarmTimes[module].Alarm2_PD_SD1_Open_Times * -1) == maxAlarmTimes) {
                            CallBack_Alarm2_PD_SD1_Open(module, false);
                        }
                    }
                }

                // Bit 2 (0x4). The fields are independent, so a word of 0x6 advances the SD1 open
                // and SD1 close counters together, and both callbacks may fire on that one
                // reading.
                isPropogate = (value & 0x00000004) == 0x00000004;
                if (CallBack_Alarm2_PD_SD1_Close != null) {
                    if (isPropogate) {
                        if (alarmTimes[module].Alarm2_PD_SD1_Close_Times <= 0) {
                            alarmTimes[module].Alarm2_PD_SD1_Close_Times = 1;
                        }
                        else if (alarmTimes[module].Alarm2_PD_SD1_Close_Times <= maxAlarmTimes) {
                            alarmTimes[module].Alarm2_PD_SD1_Close_Times++;
                        }
                        if (alarmTimes[module].Alarm2_PD_SD1_Close_Times == maxAlarmTimes) {
                            CallBack_Alarm2_PD_SD1_Close(module, true);
                        }
                    }
                    else {
                        if (alarmTimes[module].Alarm2_PD_SD1_Close_Times >= 0) {
                            alarmTimes[module].Alarm2_PD_SD1_Close_Times = -1;
                        }
                        else if ((alarmTimes[module].Alarm2_PD_SD1_Close_Times * -1) <= maxAlarmTimes) {
                            alarmTimes[module].Alarm2_PD_SD1_Close_Times--;
                        }
                        if ((alarmTimes[module].Alarm2_PD_SD1_Close_Times * -1) == maxAlarmTimes) {
                            CallBack_Alarm2_PD_SD1_Close(module, false);
                        }
                    }
                }

                // Bit 3 (0x8). With smart alarms enabled, bits 0 to 7 make the summary yellow at
                // once, while their callbacks still wait for maxAlarmTimes consecutive readings.
                // The summary can therefore change colour several readings before a callback
                // reports.
                isPropogate = (value & 0x00000008) == 0x00000008;
                if (CallBack_Alarm2_PD1_Open != null) {
                    if (isPropogate) {
                        if (alarmTimes[module].Alarm2_PD1_Open_Times <= 0) {
                            alarmTimes[module].Alarm2_PD1_Open_Times = 1;
                        }
                        else if (alarmTimes[module].Alarm2_PD1_Open_Times <= maxAlarmTimes) {
                            alarmTimes[module].Alarm2_PD1_Open_Times++;
                        }
                        if (alarmTimes[module].Alarm2_PD1_Open_Times == maxAlarmTimes) {
                            CallBack_Alarm2_PD1_Open(module, true);
                        }
                    }
                    else {
                        if (alarmTimes[module].Alarm2_PD1_Open_Times >= 0) {
                            alarmTimes[module].Alarm2_PD1_Open_Times = -1;
                        }
                        else if ((alarmTimes[module].Alarm2_PD1_Open_Times * -1) <= maxAlarmTimes) {
                            alarmTimes[module].Alarm2_PD1_Open_Times--;
                        }
                        if ((alarmTimes[module].Alarm2_PD1_Open_Times * -1) == maxAlarmTimes) {
                            CallBack_Alarm2_PD1_Open(module, false);
                        }
                    }
                }

                // Bit 4 (0x10). A clear bit is counted the same way whether the whole word is zero
                // or other bits are set, so a zero word also moves this counter toward its cleared
                // report.
                isPropogate = (value & 0x00000010) == 0x00000010;
                if (CallBack_Alarm2_PD1_Close != null) {
                    if (isPropogate) {
                        if (alarmTimes[module].Alarm2_PD1_Close_Times <= 0) {
                            alarmTimes[module].Alarm2_PD1_Close_Times = 1;
                        }
                        else if (alarmTimes[module].Alarm2_PD1_Close_Times <= maxAlarmTimes) {
                            alarmTimes[module].Alarm2_PD1_Close_Times++;
                        }
                        if (alarmTimes[module].Alarm2_PD1_Close_Times == maxAlarmTimes) {
                            CallBack_Alarm2_PD1_Close(module, true);
                        }
                    }
                    else {
                        if (alarmTimes[module].Alarm2_PD1_Close_Times >= 0) {
                            alarmTimes[module].Alarm2_PD1_Close_Times = -1;
                        }
                        else if ((alarmTimes[module].Alarm2_PD1_Close_Times * -1) <= maxAlarmTimes) {
                            alarmTimes[module].Alarm2_PD1_Close_Times--;
                        }
                        if ((alarmTimes[module].Alarm2_PD1_Close_Times * -1) == maxAlarmTimes) {
                            CallBack_Alarm2_PD1_Close(module, false);
                        }
                    }
                }

                // Bit 5 (0x20). The debounce is per module: alarmTimes is indexed by module, so
                // the same bit on two modules keeps two separate runs.
                isPropogate = (value & 0x00000020) == 0x00000020;
                if (CallBack_Alarm2_PD2_Open != null) {
                    if (isPropogate) {
                        if (alarmTimes[module].Alarm2_PD2_Open_Times <= 0) {
                            alarmTimes[module].Alarm2_PD2_Open_Times = 1;
                        }
                        else if (alarmTimes[module].Alarm2_PD2_Open_Times <= maxAlarmTimes) {
                            alarmTimes[module].Alarm2_PD2_Open_Times++;
                        }
                        if (alarmTimes[module].Alarm2_PD2_Open_Times == maxAlarmTimes) {
                            CallBack_Alarm2_PD2_Open(module, true);
                        }
                    }
                    else {
                        if (alarmTimes[module].Alarm2_PD2_Open_Times >= 0) {
                            alarmTimes[module].Alarm2_PD2_Open_Times = -1;
                        }
                        else if ((alarmTimes[module].Alarm2_PD2_Open_Times * -1) <= maxAlarmTimes) {
                            alarmTimes[module].Alarm2_PD2_Open_Times--;
                        }
                        if ((alarmTimes[module].Alarm2_PD2_Open_Times * -1) == maxAlarmTimes) {
                            CallBack_Alarm2_PD2_Open(module, false);
                        }
                    }
                }

                // Bit 6 (0x40). The report needs maxAlarmTimes consecutive readings. With
                // maxAlarmTimes = 2, the readings set, clear, set, set give 1, -1, 1, 2, so the
                // raised report comes on the fourth reading.
                isPropogate = (value & 0x00000040) == 0x00000040;
                if (CallBack_Alarm2_PD2_Close != null) {
                    if (isPropogate) {
                        if (alarmTimes[module].Alarm2_PD2_Close_Times <= 0) {
                            alarmTimes[module].Alarm2_PD2_Close_Times = 1;
                        }
                        else if (alarmTimes[module].Alarm2_PD2_Close_Times <= maxAlarmTimes) {
                            alarmTimes[module].Alarm2_PD2_Close_Times++;
                        }
                        if (alarmTimes[module].Alarm2_PD2_Close_Times == maxAlarmTimes) {
                            CallBack_Alarm2_PD2_Close(module, true);
                        }
                    }
                    else {
                        if (alarmTimes[module].Alarm2_PD2_Close_Times >= 0) {
                            alarmTimes[module].Alarm2_PD2_Close_Times = -1;
                        }
                        else if ((alarmTimes[module].Alarm2_PD2_Close_Times * -1) <= maxAlarmTimes) {
                            alarmTimes[module].Alarm2_PD2_Close_Times--;
                        }
                        if ((alarmTimes[module].Alarm2_PD2_Close_Times * -1) == maxAlarmTimes) {
                            CallBack_Alarm2_PD2_Close(module, false);
                        }
                    }
                }

                // Bit 7 (0x80) is the top bit of the low byte 0xFF, which belongs to the yellow
                // mask under smart alarms.
                isPropogate = (value & 0x00000080) == 0x00000080;
                if (CallBack_Alarm2_Pump_Powered != null) {
                    if (isPropogate) {
                        if (alarmTimes[module].Alarm2_Pump_Powered_Times <= 0) {
                            alarmTimes[module].Alarm2_Pump_Powered_Times = 1;
                        }
                        else if (alarmTimes[module].Alarm2_Pump_Powered_Times <= maxAlarmTimes) {
                            alarmTimes[module].Alarm2_Pump_Powered_Times++;
                        }
                        if (alarmTimes[module].Alarm2_Pump_Powered_Times == maxAlarmTimes) {
                            CallBack_Alarm2_Pump_Powered(module, true);
                        }
                    }
                    else {
                        if (alarmTimes[module].Alarm2_Pump_Powered_Times >= 0) {
                            alarmTimes[module].Alarm2_Pump_Powered_Times = -1;
                        }
                        else if ((alarmTimes[module].Alarm2_Pump_Powered_Times * -1) <= maxAlarmTimes) {
                            alarmTimes[module].Alarm2_Pump_Powered_Times--;
                        }
                        if ((alarmTimes[module].Alarm2_Pump_Powered_Times * -1) == maxAlarmTimes) {
                            CallBack_Alarm2_Pump_Powered(module, false);
                        }
                    }
                }

                // Bit 8 (0x100) is part of the smart red mask. Both threshold tests in this block
                // use >= instead of ==, so after maxAlarmTimes agreeing readings the callback is
                // called again on every further reading in that state. With maxAlarmTimes = 3,
                // five set readings give 1, 2, 3, 4, 4 and call it with true three times.
                isPropogate = (value & 0x00000100) == 0x00000100;
                if (CallBack_Alarm2_MO_MOS != null) {
                    if (isPropogate) {
                        if (alarmTimes[module].Alarm2_MO_MOS_Times <= 0) {
                            alarmTimes[module].Alarm2_MO_MOS_Times = 1;
                        }
                        else if (alarmTimes[module].Alarm2_MO_MOS_Times <= maxAlarmTimes) {
                            alarmTimes[module].Alarm2_MO_MOS_Times++;
                        }
                        /* 暫時無alarm要停機，所以觸發次數多過1次上報。如果未來有alarm要停機，這個判斷就要拿掉，然後會馬上上報alarm */
                        if (alarmTimes[module].Alarm2_MO_MOS_Times >= maxAlarmTimes) {
                            // Because of the >= test, this call runs on every set reading from the
                            // maxAlarmTimes-th one on. With maxAlarmTimes of 0, it runs on every
                            // set reading, including the first.
                            CallBack_Alarm2_MO_MOS(module, true);
                        }
                    }
                    else {
                        if (alarmTimes[module].Alarm2_MO_MOS_Times >= 0) {
                            alarmTimes[module].Alarm2_MO_MOS_Times = -1;
                        }
                        else if ((alarmTimes[module].Alarm2_MO_MOS_Times * -1) <= maxAlarmTimes) {
                            alarmTimes[module].Alarm2_MO_MOS_Times--;
                        }
                        /* 暫時無alarm要停機，所以觸發次數多過1次上報。如果未來有alarm要停機，這個判斷就要拿掉，然後會馬上上報alarm */
                        if ((alarmTimes[module].Alarm2_MO_MOS_Times * -1) >= maxAlarmTimes) {
                            // On the clear side with maxAlarmTimes of 0, every clear reading calls
                            // the callback with false, even for a counter that was never raised: 0
                            // becomes -1, and 1 >= 0 holds.
                            CallBack_Alarm2_MO_MOS(module, false);
                        }
                    }
                }

                // Bit 9 (0x200) uses the same >= tests as bit 8, so its handler receives repeated
                // calls with the same state. Bits 8 and 9 together form the 0x300 part of the red
                // mask.
                isPropogate = (value & 0x00000200) == 0x00000200;
                if (CallBack_Alarm2_PA_MOS != null) {
                    if (isPropogate) {
                        if (alarmTimes[module].Alarm2_PA_MOS_Times <= 0) {
                            alarmTimes[module].Alarm2_PA_MOS_Times = 1;
                        }
                        else if (alarmTimes[module].Alarm2_PA_MOS_Times <= maxAlarmTimes) {
                            alarmTimes[module].Alarm2_PA_MOS_Times++;
                        }
                        /* 暫時無alarm要停機，所以觸發次數多過1次上報。如果未來有alarm要停機，這個判斷就要拿掉，然後會馬上上報alarm */
                        if (alarmTimes[module].Alarm2_PA_MOS_Times >= maxAlarmTimes) {
                            CallBack_Alarm2_PA_MOS(module, true);
                        }
                    }
                    else {
                        if (alarmTimes[module].Alarm2_PA_MOS_Times >= 0) {
                            alarmTimes[module].Alarm2_PA_MOS_Times = -1;
                        }
                        else if ((alarmTimes[module].Alarm2_PA_MOS_Times * -1) <= maxAlarmTimes) {
                            alarmTimes[module].Alarm2_PA_MOS_Times--;
                        }
                        /* 暫時無alarm要停機，所以觸發次數多過1次上報。如果未來有alarm要停機，這個判斷就要拿掉，然後會馬上上報alarm */
                        if ((alarmTimes[module].Alarm2_PA_MOS_Times * -1) >= maxAlarmTimes) {
                            CallBack_Alarm2_PA_MOS(module, false);
                        }
                    }
                }

                // Bit 10 (0x400) returns to the == tests, so it reports once per run. It opens the
                // range of bits 10 to 16 that the smart yellow mask covers as 0x1FC00.
                isPropogate = (value & 0x00000400) == 0x00000400;
                if (CallBack_Alarm2_Power_Attenuation != null) {
                    if (isPropogate) {
                        if (alarmTimes[module].Alarm2_Power_Attenuation_Times <= 0) {
                            alarmTimes[module].Alarm2_Power_Attenuation_Times = 1;
                        }
                        else if (alarmTimes[module].Alarm2_Power_Attenuation_Times <= maxAlarmTimes) {
                            alarmTimes[module].Alarm2_Power_Attenuation_Times++;
                        }
                        if (alarmTimes[module].Alarm2_Power_Attenuation_Times == maxAlarmTimes) {
                            CallBack_Alarm2_Power_Attenuation(module, true);
                        }
                    }
                    else {
                        if (alarmTimes[module].Alarm2_Power_Attenuation_Times >= 0) {
                            alarmTimes[module].Alarm2_Power_Attenuation_Times = -1;
                        }
                        else if ((alarmTimes[module].Alarm2_Power_Attenuation_Times * -1) <= maxAlarmTimes) {
                            alarmTimes[module].Alarm2_Power_Attenuation_Times--;
                        }
                        if ((alarmTimes[module].Alarm2_Power_Attenuation_Times * -1) == maxAlarmTimes) {
                            CallBack_Alarm2_Power_Attenuation(module, false);
                        }
                    }
                }

                // Bit 11 (0x800). When smart alarms are disabled, this bit still counts toward
                // yellow, because that branch tests all of 0xFFFFF.
                isPropogate = (value & 0x00000800) == 0x00000800;
                if (CallBack_Alarm2_PowerSupply != null) {
                    if (isPropogate) {
                        if (alarmTimes[module].Alarm2_PowerSupply_Times <= 0) {
                            alarmTimes[module].Alarm2_PowerSupply_Times = 1;
                        }
                        else if (alarmTimes[module].Alarm2_PowerSupply_Times <= maxAlarmTimes) {
                            alarmTimes[module].Alarm2_PowerSupply_Times++;
                        }
                        if (alarmTimes[module].Alarm2_PowerSupply_Times == maxAlarmTimes) {
                            CallBack_Alarm2_PowerSupply(module, true);
                        }
                    }
                    else {
                        if (alarmTimes[module].Alarm2_PowerSupply_Times >= 0) {
                            alarmTimes[module].Alarm2_PowerSupply_Times = -1;
                        }
                        else if ((alarmTimes[module].Alarm2_PowerSupply_Times * -1) <= maxAlarmTimes) {
                            alarmTimes[module].Alarm2_PowerSupply_Times--;
                        }
                        if ((alarmTimes[module].Alarm2_PowerSupply_Times * -1) == maxAlarmTimes) {
                            CallBack_Alarm2_PowerSupply(module, false);
                        }
                    }
                }

                // Bit 12 (0x1000). A cleared report is not repeated within a clear run: the
                // counter rests at -(maxAlarmTimes + 1), which no longer equals the negative
                // limit.
                isPropogate = (value & 0x00001000) == 0x00001000;
                if (CallBack_Alarm2_Signal != null) {
                    if (isPropogate) {
                        if (alarmTimes[module].Alarm2_Signal_Times <= 0) {
                            alarmTimes[module].Alarm2_Signal_Times = 1;
                        }
                        else if (alarmTimes[module].Alarm2_Signal_Times <= maxAlarmTimes) {
                            alarmTimes[module].Alarm2_Signal_Times++;
                        }
                        if (alarmTimes[module].Alarm2_Signal_Times == maxAlarmTimes) {
                            CallBack_Alarm2_Signal(module, true);
                        }
                    }
                    else {
                        if (alarmTimes[module].Alarm2_Signal_Times >= 0) {
                            alarmTimes[module].Alarm2_Signal_Times = -1;
                        }
                        else if ((alarmTimes[module].Alarm2_Signal_Times * -1) <= maxAlarmTimes) {
                            alarmTimes[module].Alarm2_Signal_Times--;
                        }
                        if ((alarmTimes[module].Alarm2_Signal_Times * -1) == maxAlarmTimes) {
                            CallBack_Alarm2_Signal(module, false);
                        }
                    }
                }

                // Bit 13 (0x2000). Raised and cleared reports alternate. After a raised report the
                // counter must pass through -1 before a cleared report can be sent, and the
                // reverse holds for a cleared report.
                isPropogate = (value & 0x00002000) == 0x00002000;
                if (CallBack_Alarm2_OMH_Slope != null) {
                    if (isPropogate) {
                        if (alarmTimes[module].Alarm2_OMH_Slope_Times <= 0) {
                            alarmTimes[module].Alarm2_OMH_Slope_Times = 1;
                        }
                        else if (alarmTimes[module].Alarm2_OMH_Slope_Times <= maxAlarmTimes) {
                            alarmTimes[module].Alarm2_OMH_Slope_Times++;
                        }
                        if (alarmTimes[module].Alarm2_OMH_Slope_Times == maxAlarmTimes) {
                            CallBack_Alarm2_OMH_Slope(module, true);
                        }
                    }
                    else {
                        if (alarmTimes[module].Alarm2_OMH_Slope_Times >= 0) {
                            alarmTimes[module].Alarm2_OMH_Slope_Times = -1;
                        }
                        else if ((alarmTimes[module].Alarm2_OMH_Slope_Times * -1) <= maxAlarmTimes) {
                            alarmTimes[module].Alarm2_OMH_Slope_Times--;
                        }
                        if ((alarmTimes[module].Alarm2_OMH_Slope_Times * -1) == maxAlarmTimes) {
                            CallBack_Alarm2_OMH_Slope(module, false);
                        }
                    }
                }

                // Bit 14 (0x4000) is tested with its own single-bit mask and compared for equality
                // with that mask, so other bits in the word never affect this counter.
                isPropogate = (value & 0x00004000) == 0x00004000;
                if (CallBack_Alarm2_EMH_Slope != null) {
                    if (isPropogate) {
                        if (alarmTimes[module].Alarm2_EMH_Slope_Times <= 0) {
                            alarmTimes[module].Alarm2_EMH_Slope_Times = 1;
                        }
                        else if (alarmTimes[module].Alarm2_EMH_Slope_Times <= maxAlarmTimes) {
                            alarmTimes[module].Alarm2_EMH_Slope_Times++;
                        }
                        if (alarmTimes[module].Alarm2_EMH_Slope_Times == maxAlarmTimes) {
                            CallBack_Alarm2_EMH_Slope(module, true);
                        }
                    }
                    else {
                        if (alarmTimes[module].Alarm2_EMH_Slope_Times >= 0) {
                            alarmTimes[module].Alarm2_EMH_Slope_Times = -1;
                        }
                        else if ((alarmTimes[module].Alarm2_EMH_Slope_Times * -1) <= maxAlarmTimes) {
                            alarmTimes[module].Alarm2_EMH_Slope_Times--;
                        }
                        if ((alarmTimes[module].Alarm2_EMH_Slope_Times * -1) == maxAlarmTimes) {
                            CallBack_Alarm2_EMH_Slope(module, false);
                        }
                    }
                }

                // Bit 15 (0x8000). A callback that throws ends this call at that point. Later bits
                // of the reading are then left uncounted, while earlier counters and the summary
                // keep their new values.
                isPropogate = (value & 0x00008000) == 0x00008000;
                if (CallBack_Alarm2_OMH_Condensation != null) {
                    if (isPropogate) {
                        if (alarmTimes[module].Alarm2_OMH_Condensation_Times <= 0) {
                            alarmTimes[module].Alarm2_OMH_Condensation_Times = 1;
                        }
                        else if (alarmTimes[module].Alarm2_OMH_Condensation_Times <= maxAlarmTimes) {
                            alarmTimes[module].Alarm2_OMH_Condensation_Times++;
                        }
                        if (alarmTimes[module].Alarm2_OMH_Condensation_Times == maxAlarmTimes) {
                            CallBack_Alarm2_OMH_Condensation(module, true);
                        }
                    }
                    else {
                        if (alarmTimes[module].Alarm2_OMH_Condensation_Times >= 0) {
                            alarmTimes[module].Alarm2_OMH_Condensation_Times = -1;
                        }
                        else if ((alarmTimes[module].Alarm2_OMH_Condensation_Times * -1) <= maxAlarmTimes) {
                            alarmTimes[module].Alarm2_OMH_Condensation_Times--;
                        }
                        if ((alarmTimes[module].Alarm2_OMH_Condensation_Times * -1) == maxAlarmTimes) {
                            CallBack_Alarm2_OMH_Condensation(module, false);
                        }
                    }
                }

                // Bit 16 (0x10000) is the last bit of the smart yellow mask. The next three bits,
                // 17 to 19, are all in the red mask.
                isPropogate = (value & 0x00010000) == 0x00010000;
                if (CallBack_Alarm2_EMH_Condensation != null) {
                    if (isPropogate) {
                        if (alarmTimes[module].Alarm2_EMH_Condensation_Times <= 0) {
                            alarmTimes[module].Alarm2_EMH_Condensation_Times = 1;
                        }
                        else if (alarmTimes[module].Alarm2_EMH_Condensation_Times <= maxAlarmTimes) {
                            alarmTimes[module].Alarm2_EMH_Condensation_Times++;
                        }
                        if (alarmTimes[module].Alarm2_EMH_Condensation_Times == maxAlarmTimes) {
                            CallBack_Alarm2_EMH_Condensation(module, true);
                        }
                    }
                    else {
                        if (alarmTimes[module].Alarm2_EMH_Condensation_Times >= 0) {
                            alarmTimes[module].Alarm2_EMH_Condensation_Times = -1;
                        }
                        else if ((alarmTimes[module].Alarm2_EMH_Condensation_Times * -1) <= maxAlarmTimes) {
                            alarmTimes[module].Alarm2_EMH_Condensation_Times--;
                        }
                        if ((alarmTimes[module].Alarm2_EMH_Condensation_Times * -1) == maxAlarmTimes) {
                            CallBack_Alarm2_EMH_Condensation(module, false);
                        }
                    }
                }

                // Bit 17 is the PD alarm. It counts toward the red summary when smart alarms are
                // enabled.
                isPropogate = (value & 0x00020000) == 0x00020000;
                if (CallBack_Alarm_PD != null) {
                    // The PD alarm uses slot 3 of PD_3000B_Times, so that array needs at least
                    // four entries. The callback receives index + 1 = 4, which is a one-based index,
                    // while the array index is zero-based.
                    int index = 3;
                    if (isPropogate) {
                        // Slot 3 follows the same signed rule as the named fields. With
                        // maxAlarmTimes = 2, two set readings make PD_3000B_Times[3] equal 2, and
                        // the callback receives (module, 4, true).
                        if (alarmTimes[module].PD_3000B_Times[index] <= 0) {
                            alarmTimes[module].PD_3000B_Times[index] = 1;
                        }
                        else if (alarmTimes[module].PD_3000B_Times[index] <= maxAlarmTimes) {
                            alarmTimes[module].PD_3000B_Times[index]++;
                        }
                        if (alarmTimes[module].PD_3000B_Times[index] == maxAlarmTimes) {
                            CallBack_Alarm_PD(module, index + 1, true);
                        }
                    }
                    else {
                        if (alarmTimes[module].PD_3000B_Times[index] >= 0) {
                            alarmTimes[module].PD_3000B_Times[index] = -1;
                        }
                        else if ((alarmTimes[module].PD_3000B_Times[index] * -1) <= maxAlarmTimes) {
                            alarmTimes[module].PD_3000B_Times[index]--;
                        }
                        if ((alarmTimes[module].PD_3000B_Times[index] * -1) == maxAlarmTimes) {
                            // The cleared report for slot 3 also carries the one-based 4, so a
                            // handler that indexes its own zero-based array must subtract 1.
                            CallBack_Alarm_PD(module, index + 1, false);
                        }
                    }
                }
                // Bit 18 is only debounced for P24 T project rack modules. On other FPGA modules
                // its counter is left unchanged, although bit 18 still counts toward the red
                // summary.
                if (IsFPGA_P24_T_Project_Rack(module)) {
                    // Both the module test and the callback must pass. The flag is set inside the
                    // callback check here, so when the callback is null it still holds bit 17, and
                    // nothing reads it before the bit 19 block sets it again.
                    if (CallBack_Alarm_SafeLock != null) {
                        isPropogate = (value & 0x00040000) == 0x00040000;
                        if (isPropogate) {
                            if (alarmTimes[module].SafeLock_Alarm_Times <= 0) {
                                alarmTimes[module].SafeLock_Alarm_Times = 1;
                            }
                            else if (alarmTimes[module].SafeLock_Alarm_Times <= maxAlarmTimes) {
                                alarmTimes[module].SafeLock_Alarm_Times++;
                            }
                            if (alarmTimes[module].SafeLock_Alarm_Times == maxAlarmTimes) {
                                CallBack_Alarm_SafeLock(module, true);
                            }
                        }
                        else {
                            if (alarmTimes[module].SafeLock_Alarm_Times >= 0) {
                                alarmTimes[module].SafeLock_Alarm_Times = -1;
                            }
                            else if ((alarmTimes[module].SafeLock_Alarm_Times * -1) <= maxAlarmTimes) {
                                alarmTimes[module].SafeLock_Alarm_Times--;
                            }
                            if ((alarmTimes[module].SafeLock_Alarm_Times * -1) == maxAlarmTimes) {
                                CallBack_Alarm_SafeLock(module, false);
                            }
                        }
                    }
                }


                // Bit 19 is shared with the G3 35W branch. On FPGA modules it is in the red mask.
                isPropogate = (value & 0x00080000) == 0x00080000;
                // Bit 19 (0x80000) turns the smart summary red at once, yet its callback still
                // waits for maxAlarmTimes consecutive set readings. The += 1 and -= 1 below behave
                // exactly like the ++ and -- of the other blocks.
                if (CallBack_Alarm2_WBT != null) {
                    if (isPropogate) {
                        if (alarmTimes[module].Alarm2_WBT_Times <= 0) {
                            alarmTimes[module].Alarm2_WBT_Times = 1;
                        }
                        else if (alarmTimes[module].Alarm2_WBT_Times <= maxAlarmTimes) {
                            alarmTimes[module].Alarm2_WBT_Times += 1;
                        }
                        if (alarmTimes[module].Alarm2_WBT_Times == maxAlarmTimes) {
                            CallBack_Alarm2_WBT(module, true);
                        }
                    }
                    else {
                        if (alarmTimes[module].Alarm2_WBT_Times >= 0) {
                            alarmTimes[module].Alarm2_WBT_Times = -1;
                        }
                        else if ((alarmTimes[module].Alarm2_WBT_Times * -1) <= maxAlarmTimes) {
                            alarmTimes[module].Alarm2_WBT_Times -= 1;
                        }
                        if ((alarmTimes[module].Alarm2_WBT_Times * -1) == maxAlarmTimes) {
                            CallBack_Alarm2_WBT(module, false);
                        }
                    }
                }
                // Bit 23 is only checked for P24 35W L2 modules. The summary masks do not include
                // bit 23 here, so this alarm never changes the red/yellow summary.
                if (IsFPGA_P24_35W_L2(module)) {
                    // Here the flag is set before the callback check, the reverse of the bit 18
                    // block. Either order works, because each block sets the flag before it tests
                    // it.
                    isPropogate = (value & 0x00800000) == 0x00800000;
                    if (CallBack_Spatial_Light_alarm != null) {
                        if (isPropogate) {
                            if (alarmTimes[module].Alarm2_Spatial_Light_alarm_Times <= 0) {
                                alarmTimes[module].Alarm2_Spatial_Light_alarm_Times = 1;
                            }
                            else if (alarmTimes[module].Alarm2_Spatial_Light_alarm_Times <= maxAlarmTimes) {
                                alarmTimes[module].Alarm2_Spatial_Light_alarm_Times += 1;
                            }
                            // This uses >= rather than ==, so after confirmation the callback is
                            // called on every reading while the state persists. This also applies
                            // to the spatial-light checks of the other module types.
                            if (alarmTimes[module].Alarm2_Spatial_Light_alarm_Times >= maxAlarmTimes) {
                                CallBack_Spatial_Light_alarm(module, true);
                            }
                        }
                        else {
                            if (alarmTimes[module].Alarm2_Spatial_Light_alarm_Times >= 0) {
                                alarmTimes[module].Alarm2_Spatial_Light_alarm_Times = -1;
                            }
                            else if ((alarmTimes[module].Alarm2_Spatial_Light_alarm_Times * -1) <= maxAlarmTimes) {
                                alarmTimes[module].Alarm2_Spatial_Light_alarm_Times -= 1;
                            }
                            // The cleared side also uses >=. With maxAlarmTimes = 2, clear
                            // readings give -1, then -2 (call), then -3 (call), and then stay at
                            // -3 with a call on each further reading.
                            if ((alarmTimes[module].Alarm2_Spatial_Light_alarm_Times * -1) >= maxAlarmTimes) {
                                CallBack_Spatial_Light_alarm(module, false);
                            }
                        }
                    }
                }
            }
            else if (IsG3_35W(module)) {
                // For this module type, only bits 19, 22 and 23 are debounced. Other set bits
                // change no counter, and no bit except 19 colours the summary.
                bool isPropogate;
                bool? mask = null;
                if (value != 0) {
                    // Bit 19 gives red. Any other non-zero word gives a null summary and never
                    // yellow. For example, 0x400000 (the ALE bit alone) leaves the summary null
                    // while its counter still advances.
                    if ((value & (uint)(0x00080000)) != 0) {
                        // Only bit 19 (0x00080000) can give red here. For example, 0x80001 gives
                        // red and 0x00001 gives null.
                        mask = true;
                    }
                    else if ((value & (uint)(0x00000000)) != 0) {
                        mask = false;
                    }
                    // The result is stored even when it is null, so a non-zero reading without bit
                    // 19 replaces an earlier red with no alarm.
                    dic_Module[module].alarmSummary.alarm2 = mask;
                }
                else {
                    // A zero word clears the summary. As in the FPGA branch, the counters below
                    // still run toward their cleared reports.
                    dic_Module[module].alarmSummary.alarm2 = null;
                }

                // This shares Alarm2_WBT_Times with the FPGA branch. Counters are kept per module,
                // so the two module types do not mix counts as long as a module does not change
                // type.
                isPropogate = (value & 0x00080000) == 0x00080000;
                if (CallBack_Alarm2_WBT != null) {
                    if (isPropogate) {
                        if (alarmTimes[module].Alarm2_WBT_Times <= 0) {
                            alarmTimes[module].Alarm2_WBT_Times = 1;
                        }
                        else if (alarmTimes[module].Alarm2_WBT_Times <= maxAlarmTimes) {
                            alarmTimes[module].Alarm2_WBT_Times += 1;
                        }
                        if (alarmTimes[module].Alarm2_WBT_Times == maxAlarmTimes) {
                            // The same callback fires for both module types, so a handler can tell
                            // them apart only by the module argument.
                            CallBack_Alarm2_WBT(module, true);
                        }
                    }
                    else {
                        if (alarmTimes[module].Alarm2_WBT_Times >= 0) {
                            alarmTimes[module].Alarm2_WBT_Times = -1;
                        }
                        else if ((alarmTimes[module].Alarm2_WBT_Times * -1) <= maxAlarmTimes) {
                            alarmTimes[module].Alarm2_WBT_Times -= 1;
                        }
                        if ((alarmTimes[module].Alarm2_WBT_Times * -1) == maxAlarmTimes) {
                            // The cleared report comes from this shared counter as well. A G3 35W
                            // module therefore needs maxAlarmTimes clear readings of bit 19 in a
                            // row, just as an FPGA module does.
                            CallBack_Alarm2_WBT(module, false);
                        }
                    }
                }
                // Bit 22 is only examined for G3 35W modules.
                isPropogate = (value & 0x00400000) == 0x00400000;
                if (CallBack_ALE_alarm != null) {
                    if (isPropogate) {
                        // Bit 22 (0x400000). Its tests use ==, so the ALE callback reports once
                        // per run, unlike the spatial-light block that follows.
                        if (alarmTimes[module].ALE_alarm_Times <= 0) {
                            alarmTimes[module].ALE_alarm_Times = 1;
                        }
                        else if (alarmTimes[module].ALE_alarm_Times <= maxAlarmTimes) {
                            alarmTimes[module].ALE_alarm_Times++;
                        }
                        if (alarmTimes[module].ALE_alarm_Times == maxAlarmTimes) {
                            CallBack_ALE_alarm(module, true);
                        }
                    }
                    else {
                        if (alarmTimes[module].ALE_alarm_Times >= 0) {
                            alarmTimes[module].ALE_alarm_Times = -1;
                        }
                        else if ((alarmTimes[module].ALE_alarm_Times * -1) <= maxAlarmTimes) {
                            alarmTimes[module].ALE_alarm_Times--;
                        }
                        if ((alarmTimes[module].ALE_alarm_Times * -1) == maxAlarmTimes) {
                            CallBack_ALE_alarm(module, false);
                        }
                    }
                }
                // Bit 23 (0x800000) is debounced for every G3 35W module, whereas the FPGA branch
                // checks it only for P24 35W L2 modules. In both branches it has no effect on the
                // summary colour.
                isPropogate = (value & 0x00800000) == 0x00800000;
                if (CallBack_Spatial_Light_alarm != null) {
                    if (isPropogate) {
                        if (alarmTimes[module].Alarm2_Spatial_Light_alarm_Times <= 0) {
                            alarmTimes[module].Alarm2_Spatial_Light_alarm_Times = 1;
                        }
                        else if (alarmTimes[module].Alarm2_Spatial_Light_alarm_Times <= maxAlarmTimes) {
                            alarmTimes[module].Alarm2_Spatial_Light_alarm_Times += 1;
                        }
                        if (alarmTimes[module].Alarm2_Spatial_Light_alarm_Times >= maxAlarmTimes) {
                            CallBack_Spatial_Light_alarm(module, true);
                        }
                    }
                    else {
                        if (alarmTimes[module].Alarm2_Spatial_Light_alarm_Times >= 0) {
                            alarmTimes[module].Alarm2_Spatial_Light_alarm_Times = -1;
                        }
                        else if ((alarmTimes[module].Alarm2_Spatial_Light_alarm_Times * -1) <= maxAlarmTimes) {
                            alarmTimes[module].Alarm2_Spatial_Light_alarm_Times -= 1;
                        }
                        if ((alarmTimes[module].Alarm2_Spatial_Light_alarm_Times * -1) >= maxAlarmTimes) {
                            CallBack_Spatial_Light_alarm(module, false);
                        }
                    }
                }
            }
            else if (IsG3_45W(module)) {
                // Bit 20 is debounced with its own counter, separate from bit 21.
                bool isPropogate = (value & 0x00100000) == 0x00100000;
                // This branch writes no summary, so alarmSummary.alarm2 keeps its earlier value
                // for these modules, and a zero word does not clear it. There is also no zero
                // check here: a zero word still runs all three counters toward their cleared
                // reports.
                if (CallBack_PST_1_slope_alarm != null) {
                    if (isPropogate) {
                        if (alarmTimes[module].Alarm2_PST_1_slope_alarm_Times <= 0) {
                            alarmTimes[module].Alarm2_PST_1_slope_alarm_Times = 1;
                        }
                        else if (alarmTimes[module].Alarm2_PST_1_slope_alarm_Times <= maxAlarmTimes) {
                            alarmTimes[module].Alarm2_PST_1_slope_alarm_Times++;
                        }
                        if (alarmTimes[module].Alarm2_PST_1_slope_alarm_Times == maxAlarmTimes) {
                            // Bit 20 reports once per run because of the == test. Bit 23 further
                            // down in this branch reports on every reading after confirmation.
                            CallBack_PST_1_slope_alarm(module, true);
                        }
                    }
                    else {
                        if (alarmTimes[module].Alarm2_PST_1_slope_alarm_Times >= 0) {
                            alarmTimes[module].Alarm2_PST_1_slope_alarm_Times = -1;
                        }
                        else if ((alarmTimes[module].Alarm2_PST_1_slope_alarm_Times * -1) <= maxAlarmTimes) {
                            alarmTimes[module].Alarm2_PST_1_slope_alarm_Times--;
                        }
                        if ((alarmTimes[module].Alarm2_PST_1_slope_alarm_Times * -1) == maxAlarmTimes) {
                            CallBack_PST_1_slope_alarm(module, false);
                        }
                    }
                }
                // Bit 21 (0x200000) has its own counter and callback, so bits 20 and 21 are raised
                // and cleared independently. A word of 0x300000 advances both counters.
                isPropogate = (value & 0x00200000) == 0x00200000;
                if (CallBack_PST_2_slope_alarm != null) {
                    if (isPropogate) {
                        if (alarmTimes[module].Alarm2_PST_2_slope_alarm_Times <= 0) {
                            alarmTimes[module].Alarm2_PST_2_slope_alarm_Times = 1;
                        }
                        else if (alarmTimes[module].Alarm2_PST_2_slope_alarm_Times <= maxAlarmTimes) {
                            alarmTimes[module].Alarm2_PST_2_slope_alarm_Times++;
                        }
                        if (alarmTimes[module].Alarm2_PST_2_slope_alarm_Times == maxAlarmTimes) {
                            CallBack_PST_2_slope_alarm(module, true);
                        }
                    }
                    else {
                        if (alarmTimes[module].Alarm2_PST_2_slope_alarm_Times >= 0) {
                            alarmTimes[module].Alarm2_PST_2_slope_alarm_Times = -1;
                        }
                        else if ((alarmTimes[module].Alarm2_PST_2_slope_alarm_Times * -1) <= maxAlarmTimes) {
                            alarmTimes[module].Alarm2_PST_2_slope_alarm_Times--;
                        }
                        if ((alarmTimes[module].Alarm2_PST_2_slope_alarm_Times * -1) == maxAlarmTimes) {
                            CallBack_PST_2_slope_alarm(module, false);
                        }
                    }
                }
                // This shares the spatial-light counter and callback with the other module types.
                // The callback is called again on each reading after confirmation, because it uses
                // >=.
                isPropogate = (value & 0x00800000) == 0x00800000;
                if (CallBack_Spatial_Light_alarm != null) {
                    if (isPropogate) {
                        if (alarmTimes[module].Alarm2_Spatial_Light_alarm_Times <= 0) {
                            alarmTimes[module].Alarm2_Spatial_Light_alarm_Times = 1;
                        }
                        else if (alarmTimes[module].Alarm2_Spatial_Light_alarm_Times <= maxAlarmTimes) {
                            alarmTimes[module].Alarm2_Spatial_Light_alarm_Times += 1;
                        }
                        if (alarmTimes[module].Alarm2_Spatial_Light_alarm_Times >= maxAlarmTimes) {
                            CallBack_Spatial_Light_alarm(module, true);
                        }
                    }
                    else {
                        if (alarmTimes[module].Alarm2_Spatial_Light_alarm_Times >= 0) {
                            alarmTimes[module].Alarm2_Spatial_Light_alarm_Times = -1;
                        }
                        else if ((alarmTimes[module].Alarm2_Spatial_Light_alarm_Times * -1) <= maxAlarmTimes) {
                            alarmTimes[module].Alarm2_Spatial_Light_alarm_Times -= 1;
                        }
                        if ((alarmTimes[module].Alarm2_Spatial_Light_alarm_Times * -1) >= maxAlarmTimes) {
                            CallBack_Spatial_Light_alarm(module, false);
                        }
                    }
                }
            }
        }

    }
}
