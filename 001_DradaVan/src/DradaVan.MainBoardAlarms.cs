/*
 * Turns the two 32-bit alarm words reported by the main control board into an immediate severity
 * summary and a set of debounced per-alarm notifications. Do_MainBoard_Alarm ignores readings from
 * any other module, and readings taken before the board's MCU version is known. It then writes
 * dic_Module[module].alarmSummary.alarm from fixed bit masks and passes each alarm bit through one
 * repeated counter routine. The signed counters live in the shared mainBoard_AlarmTimes object and
 * persist across calls, so what gets reported depends on the sequence of readings rather than on
 * any single one. Each CallBack_ delegate is invoked synchronously, and only on the reading where
 * a steady state has lasted maxAlarmTimes readings. Bits 28-31 of the low word are examined only
 * when a version test passes, and three loops spread board-wide bit ranges across Module_1 to
 * Module_12.
 */
using System;
using System.Management;

namespace DradaVan
{
    public partial class DradaVan
    {
        /// <summary>
        /// Processes one pair of alarm words from the main control board. low4 holds board alarms
        /// in bits 0-15, per-module laser errors in bits 16-27 and newer-firmware alarms in bits
        /// 28-31. high4 holds per-module communication faults in bits 0-11, board FPGA alarms in
        /// bits 12-16, per-module forward-light faults in bits 17-28 and board alarms in bits
        /// 29-31. Every alarm bit has its own signed counter in mainBoard_AlarmTimes. A positive
        /// value counts consecutive set readings and a negative value counts consecutive clear
        /// readings. A listener is told only on the reading where the count reaches maxAlarmTimes,
        /// so each edge is reported once.
        /// </summary>
        private void Do_MainBoard_Alarm(ModuleEnum module, uint low4, uint high4)
        {
            // Only the main control board carries these words, so calls for any other module
            // change nothing, not even the alarm summary.
            if (module != ModuleEnum.MainCtrlBoard)
            {
                // Because this return comes before the version lookup, dic_Ver_MCU is only ever
                // indexed with the main control board in this method.
                return;
            }

            // Nothing is evaluated until the board's MCU version is known, because the bit 28-31
            // blocks below depend on it. Such readings leave every counter and the summary
            // unchanged.
            if (dic_Ver_MCU[module] == null)
            {
                // Counters are not reset on this path, so once the version becomes known the next
                // reading continues from whatever counts earlier readings left behind.
                return;
            }

            //报警信息总计
            if (low4 > 0 || high4 != 0)
            {
                // The summary severity is decided by priority. A true match in any of the first
                // two masks wins over the false (warning) masks. If words are non-zero but no mask
                // matches, the summary stays null, the same as an alarm-free reading.
                bool? alarm = null;
                // The high4 true mask includes bits 0-11, so any module communication fault marks
                // the summary as true.
                if ((high4 & 0xFFFF3FFF) != 0)
                {
                    // The only high4 bits outside 0xFFFF3FFF are 14 and 15, and the warning mask
                    // 0x0000C000 below covers exactly those two, so any non-zero high4 always
                    // produces a non-null summary. Example: high4 = 0x00004000 with low4 = 0
                    // misses this mask and lands on the false branch.
                    alarm = true;  //FPGA P段-t 可复位
                }
                else if ((low4 & 0x8FFF12CF) != 0)
                {
                    // This low4 mask covers bits 0-3, 6, 7, 9, 12, 16-27 and 31. Example: low4 =
                    // 0x00000001 with high4 = 0x00004000 sets true here, because high4 missed the
                    // first mask and the low4 true test comes before the high4 warning test.
                    alarm = true;   //FPGA P段-t
                }
                else if ((high4 & 0x0000C000) != 0)
                {
                    // Checked only after both true masks miss, so a warning bit never downgrades
                    // an alarm that is also present.
                    alarm = false;  //FPGA P段-w  可复位
                }
                else if ((low4 & 0x7000E130) != 0)
                {
                    // This mask covers low4 bits 4, 5, 8, 13-15 and 28-30. Together with the true
                    // mask it leaves only bits 10 and 11 unmatched, so low4 = 0x00000C00 with
                    // high4 = 0 keeps the summary null. Neither mask consults the version, so bits
                    // 28-31 affect the summary even when the gated blocks below skip them.
                    alarm = false; //FPGA P段-w  
                }

                // The summary is written on every accepted reading without debouncing, unlike the
                // per-bit callbacks below.
                dic_Module[module].alarmSummary.alarm = alarm;
            }
            else
            {
                // The overall summary is cleared at once when both words are zero.
                dic_Module[module].alarmSummary.alarm = null;
            }


            //低4 Byte
            bool currentState = (low4 & 4096) != 0;  //0x00001000   版本不配套
            // The counter moves only while a listener is attached. Attaching one later resumes
            // from whatever count was left, and the first edge may come sooner or later than
            // maxAlarmTimes readings after that.
            if (CallBack_Alarm_MB_VersionError != null)
            {
                // Trace with maxAlarmTimes = 3 from a counter of 0: consecutive set readings give
                // 1, 2, 3, firing true on the third, then 4. After that, 4 <= 3 fails and the
                // counter stays at 4. Each counter is thus capped at maxAlarmTimes + 1 in either
                // direction, so it cannot overflow however long a bit holds.
                if (currentState)
                {
                    // A counter of 0 has not been seen in either state, and a negative one is
                    // mid-clear. Both restart the set count at 1 instead of adding to it.
                    if (mainBoard_AlarmTimes.MB_VersionError_Times <= 0)
                    {
                        // A single set reading during a clear run moves the counter from, say, -4
                        // straight to 1. A later clear run must then start again from -1 and wait
                        // the full maxAlarmTimes readings before another false callback.
                        mainBoard_AlarmTimes.MB_VersionError_Times = 1;
                    }
                    else if (mainBoard_AlarmTimes.MB_VersionError_Times <= maxAlarmTimes)
                    {
                        // Stepping once past maxAlarmTimes moves the counter off the trigger
                        // value, which is what stops the equality test below from matching again
                        // while the bit stays set.
                        mainBoard_AlarmTimes.MB_VersionError_Times++;
                    }
                    // This is reached on the transition step only. If maxAlarmTimes is 1, the
                    // first set reading fires immediately. If maxAlarmTimes is 0 or less, the
                    // counter never equals it and no callback is made.
                    if (mainBoard_AlarmTimes.MB_VersionError_Times == maxAlarmTimes)
                    {
                        // Board-level blocks pass the main control board as the module; only the
                        // three per-module loops further down pass Module_1 to Module_12. The
                        // delegate runs synchronously, so if a listener throws, this call ends
                        // there and every block after this one keeps its counter from the previous
                        // reading.
                        CallBack_Alarm_MB_VersionError(module, true);
                    }
                }
                else
                {
                    // Zero counts as "not yet clear" here. The first clear reading after start-up
                    // therefore begins a clear count, and a false callback follows after
                    // maxAlarmTimes clear readings even if true was never reported.
                    if (mainBoard_AlarmTimes.MB_VersionError_Times >= 0)
                    {
                        // Trace with maxAlarmTimes = 3 after a reported alarm, counter 4: clear
                        // readings give -1, -2, -3, firing false on the third, then -4, where the
                        // counter stays.
                        mainBoard_AlarmTimes.MB_VersionError_Times = -1;
                    }
                    else if (mainBoard_AlarmTimes.MB_VersionError_Times * -1 <= maxAlarmTimes)
                    {
                        // Multiplying by -1 gives the size of the clear count, so both branches
                        // compare against the same maxAlarmTimes limit and the clear count also
                        // stops at maxAlarmTimes + 1.
                        mainBoard_AlarmTimes.MB_VersionError_Times--;
                    }
                    // Zero and positive counts are reset to -1 before this test, so a
                    // maxAlarmTimes of 1 fires false on the first clear reading, matching the set
                    // branch.
                    if (mainBoard_AlarmTimes.MB_VersionError_Times * -1 == maxAlarmTimes)
                    {
                        CallBack_Alarm_MB_VersionError(module, false);
                    }
                }
            }

            // Bit 13 of low4 lies in the warning mask, so on its own it makes the summary false at
            // once, while this listener is told only after the debounce count.
            currentState = (low4 & 8192) != 0;  //0x00002000    主板温度过高
            if (CallBack_Alarm_MB_Temp != null)
            {
                if (currentState)
                {
                    if (mainBoard_AlarmTimes.MB_Temp_Times <= 0)
                    {
                        mainBoard_AlarmTimes.MB_Temp_Times = 1;
                    }
                    else if (mainBoard_AlarmTimes.MB_Temp_Times <= maxAlarmTimes)
                    {
                        mainBoard_AlarmTimes.MB_Temp_Times++;
                    }
                    if (mainBoard_AlarmTimes.MB_Temp_Times == maxAlarmTimes)
                    {
                        // Flicker trace with maxAlarmTimes = 2: set, clear, set gives 1, -1, 1 and
                        // no callback, because every change of state restarts the count; only two
                        // set readings in a row reach 2.
                        CallBack_Alarm_MB_Temp(module, true);
                    }
                }
                else
                {
                    if (mainBoard_AlarmTimes.MB_Temp_Times >= 0)
                    {
                        mainBoard_AlarmTimes.MB_Temp_Times = -1;
                    }
                    else if (mainBoard_AlarmTimes.MB_Temp_Times * -1 <= maxAlarmTimes)
                    {
                        mainBoard_AlarmTimes.MB_Temp_Times--;
                    }
                    if (mainBoard_AlarmTimes.MB_Temp_Times * -1 == maxAlarmTimes)
                    {
                        CallBack_Alarm_MB_Temp(module, false);
                    }
                }
            }

            // Bit 14 of low4 is another warning-mask bit. Temperature and humidity keep separate
            // counters, so both can be mid-count in the same reading and both callbacks can fire
            // in one call, temperature first.
            currentState = (low4 & 16384) != 0;  //0x00004000  主板湿度过高
            if (CallBack_Alarm_MB_Humi != null)
            {
                if (currentState)
                {
                    if (mainBoard_AlarmTimes.MB_Humi_Times <= 0)
                    {
                        mainBoard_AlarmTimes.MB_Humi_Times = 1;
                    }
                    else if (mainBoard_AlarmTimes.MB_Humi_Times <= maxAlarmTimes)
                    {
                        mainBoard_AlarmTimes.MB_Humi_Times++;
                    }
                    if (mainBoard_AlarmTimes.MB_Humi_Times == maxAlarmTimes)
                    {
                        // If maxAlarmTimes differs between calls, a counter parked at the old cap
                        // can still reach the new value. Raising the limit from 3 to 5 with the
                        // counter at 4 steps it to 5 and fires true a second time. Lowering it
                        // from 3 to 2 with the counter at 4 leaves the counter at 4, so nothing
                        // repeats.
                        CallBack_Alarm_MB_Humi(module, true);
                    }
                }
                else
                {
                    if (mainBoard_AlarmTimes.MB_Humi_Times >= 0)
                    {
                        mainBoard_AlarmTimes.MB_Humi_Times = -1;
                    }
                    else if (mainBoard_AlarmTimes.MB_Humi_Times * -1 <= maxAlarmTimes)
                    {
                        mainBoard_AlarmTimes.MB_Humi_Times--;
                    }
                    if (mainBoard_AlarmTimes.MB_Humi_Times * -1 == maxAlarmTimes)
                    {
                        CallBack_Alarm_MB_Humi(module, false);
                    }
                }
            }

            // Bits 0-15 of low4 are handled individually, not in bit order. Each block reads its
            // own bit into currentState before testing for a listener, so reordering blocks does
            // not change the result.
            currentState = (low4 & 1) != 0; //0x00000001  主控水流异常 (KPa)
            // Bit 0 of low4 is in the true mask, so the summary turns true on the very first set
            // reading while this listener waits for maxAlarmTimes of them.
            if (CallBack_Alarm_WaterFlow != null)
            {
                if (currentState)
                {
                    if (mainBoard_AlarmTimes.WaterFlow_Times <= 0)
                    {
                        mainBoard_AlarmTimes.WaterFlow_Times = 1;
                    }
                    else if (mainBoard_AlarmTimes.WaterFlow_Times <= maxAlarmTimes)
                    {
                        mainBoard_AlarmTimes.WaterFlow_Times++;
                    }
                    if (mainBoard_AlarmTimes.WaterFlow_Times == maxAlarmTimes)
                    {
                        // Only the equality test fires a callback. A counter already past the
                        // limit, such as 4 with maxAlarmTimes = 3, stays at 4 while the bit holds,
                        // so true is not sent again until the bit clears and sets afresh.
                        CallBack_Alarm_WaterFlow(module, true);
                    }
                }
                else
                {
                    if (mainBoard_AlarmTimes.WaterFlow_Times >= 0)
                    {
                        mainBoard_AlarmTimes.WaterFlow_Times = -1;
                    }
                    else if (mainBoard_AlarmTimes.WaterFlow_Times * -1 <= maxAlarmTimes)
                    {
                        mainBoard_AlarmTimes.WaterFlow_Times--;
                    }
                    if (mainBoard_AlarmTimes.WaterFlow_Times * -1 == maxAlarmTimes)
                    {
                        CallBack_Alarm_WaterFlow(module, false);
                    }
                }
            }

            // Bit 1 of low4 is also a true-mask bit. Blocks run in the order written, so within
            // one call the listeners above are notified before this one.
            currentState = (low4 & 2) != 0; //0x00000002  外部急停
            if (CallBack_Alarm_E_Stop != null)
            {
                if (currentState)
                {
                    if (mainBoard_AlarmTimes.E_Stop_Times <= 0)
                    {
                        mainBoard_AlarmTimes.E_Stop_Times = 1;
                    }
                    else if (mainBoard_AlarmTimes.E_Stop_Times <= maxAlarmTimes)
                    {
                        mainBoard_AlarmTimes.E_Stop_Times++;
                    }
                    if (mainBoard_AlarmTimes.E_Stop_Times == maxAlarmTimes)
                    {
                        CallBack_Alarm_E_Stop(module, true);
                    }
                }
                else
                {
                    if (mainBoard_AlarmTimes.E_Stop_Times >= 0)
                    {
                        mainBoard_AlarmTimes.E_Stop_Times = -1;
                    }
                    else if (mainBoard_AlarmTimes.E_Stop_Times * -1 <= maxAlarmTimes)
                    {
                        mainBoard_AlarmTimes.E_Stop_Times--;
                    }
                    if (mainBoard_AlarmTimes.E_Stop_Times * -1 == maxAlarmTimes)
                    {
                        CallBack_Alarm_E_Stop(module, false);
                    }
                }
            }

            // Bit 2 of low4 is a true-mask bit, counted in QBH_Miss_Times.
            currentState = (low4 & 4) != 0; //0x00000004  QBH丢失
            if (CallBack_Alarm_QBH_Miss != null)
            {
                if (currentState)
                {
                    if (mainBoard_AlarmTimes.QBH_Miss_Times <= 0)
                    {
                        mainBoard_AlarmTimes.QBH_Miss_Times = 1;
                    }
                    else if (mainBoard_AlarmTimes.QBH_Miss_Times <= maxAlarmTimes)
                    {
                        mainBoard_AlarmTimes.QBH_Miss_Times++;
                    }
                    if (mainBoard_AlarmTimes.QBH_Miss_Times == maxAlarmTimes)
                    {
                        // Counters measure calls, not time. The same word delivered twice counts
                        // as two readings, so how often this method is called decides how long a
                        // bit must hold before it is reported.
                        CallBack_Alarm_QBH_Miss(module, true);
                    }
                }
                else
                {
                    if (mainBoard_AlarmTimes.QBH_Miss_Times >= 0)
                    {
                        mainBoard_AlarmTimes.QBH_Miss_Times = -1;
                    }
                    else if (mainBoard_AlarmTimes.QBH_Miss_Times * -1 <= maxAlarmTimes)
                    {
                        mainBoard_AlarmTimes.QBH_Miss_Times--;
                    }
                    if (mainBoard_AlarmTimes.QBH_Miss_Times * -1 == maxAlarmTimes)
                    {
                        CallBack_Alarm_QBH_Miss(module, false);
                    }
                }
            }

            // Bit 3 of low4 is a true-mask bit. Its counter is QBH_Temp_Times, which does not
            // follow the listener's name, so any change to this block must keep the counter and
            // listener paired by hand.
            currentState = (low4 & 8) != 0; //0x00000008  QBH温度过高
            if (CallBack_Alarm_QBH_Temp_Over != null)
            {
                if (currentState)
                {
                    if (mainBoard_AlarmTimes.QBH_Temp_Times <= 0)
                    {
                        mainBoard_AlarmTimes.QBH_Temp_Times = 1;
                    }
                    else if (mainBoard_AlarmTimes.QBH_Temp_Times <= maxAlarmTimes)
                    {
                        mainBoard_AlarmTimes.QBH_Temp_Times++;
                    }
                    if (mainBoard_AlarmTimes.QBH_Temp_Times == maxAlarmTimes)
                    {
                        CallBack_Alarm_QBH_Temp_Over(module, true);
                    }
                }
                else
                {
                    if (mainBoard_AlarmTimes.QBH_Temp_Times >= 0)
                    {
                        mainBoard_AlarmTimes.QBH_Temp_Times = -1;
                    }
                    else if (mainBoard_AlarmTimes.QBH_Temp_Times * -1 <= maxAlarmTimes)
                    {
                        mainBoard_AlarmTimes.QBH_Temp_Times--;
                    }
                    if (mainBoard_AlarmTimes.QBH_Temp_Times * -1 == maxAlarmTimes)
                    {
                        CallBack_Alarm_QBH_Temp_Over(module, false);
                    }
                }
            }

            // This flag goes through the same debouncing as the alarms, so a change is reported
            // only after the same number of steady readings.
            currentState = (low4 & 2048) != 0;  //0x00000800   值未知   [QBH658-WARN] QBH温度传感器读数为拟合数值
            // Bit 11 is outside both low4 summary masks, so it never sets the summary by itself
            // and reaches callers only through this listener.
            if (CallBack_Alarm_QBHT65warn != null)
            {
                if (currentState)
                {
                    if (mainBoard_AlarmTimes.QBHT65warn_Times <= 0)
                    {
                        mainBoard_AlarmTimes.QBHT65warn_Times = 1;
                    }
                    else if (mainBoard_AlarmTimes.QBHT65warn_Times <= maxAlarmTimes)
                    {
                        mainBoard_AlarmTimes.QBHT65warn_Times++;
                    }
                    if (mainBoard_AlarmTimes.QBHT65warn_Times == maxAlarmTimes)
                    {
                        // A true here can arrive in the same call that leaves the summary null,
                        // when bit 11 is the only bit set in either word.
                        CallBack_Alarm_QBHT65warn(module, true);
                    }
                }
                else
                {
                    if (mainBoard_AlarmTimes.QBHT65warn_Times >= 0)
                    {
                        mainBoard_AlarmTimes.QBHT65warn_Times = -1;
                    }
                    else if (mainBoard_AlarmTimes.QBHT65warn_Times * -1 <= maxAlarmTimes)
                    {
                        mainBoard_AlarmTimes.QBHT65warn_Times--;
                    }
                    if (mainBoard_AlarmTimes.QBHT65warn_Times * -1 == maxAlarmTimes)
                    {
                        CallBack_Alarm_QBHT65warn(module, false);
                    }
                }
            }

            // Bit 15 of low4 is a warning-mask bit, counted in Air_Alarm_Times.
            currentState = (low4 & 32768) != 0; // 0x00008000  激光器酸性报警
            if (CallBack_Alarm_Air_Alarm != null)
            {
                if (currentState)
                {
                    if (mainBoard_AlarmTimes.Air_Alarm_Times <= 0)
                    {
                        mainBoard_AlarmTimes.Air_Alarm_Times = 1;
                    }
                    else if (mainBoard_AlarmTimes.Air_Alarm_Times <= maxAlarmTimes)
                    {
                        mainBoard_AlarmTimes.Air_Alarm_Times++;
                    }
                    if (mainBoard_AlarmTimes.Air_Alarm_Times == maxAlarmTimes)
                    {
                        CallBack_Alarm_Air_Alarm(module, true);
                    }
                }
                else
                {
                    if (mainBoard_AlarmTimes.Air_Alarm_Times >= 0)
                    {
                        mainBoard_AlarmTimes.Air_Alarm_Times = -1;
                    }
                    else if (mainBoard_AlarmTimes.Air_Alarm_Times * -1 <= maxAlarmTimes)
                    {
                        mainBoard_AlarmTimes.Air_Alarm_Times--;
                    }
                    if (mainBoard_AlarmTimes.Air_Alarm_Times * -1 == maxAlarmTimes)
                    {
                        CallBack_Alarm_Air_Alarm(module, false);
                    }
                }
            }
            //add from 2023-06-21
            if (dic_Ver_MCU[module].IsNewFormat() || Is_Version_Valid(dic_Ver_MCU[module], 6, 21))
            {
                // Bit 30 of low4.
                currentState = (low4 & 0x40000000) != 0; // 0x40000000  冷水机异常报警
                // Bit 30 of low4 is a warning-mask bit in the summary. The three gated blocks
                // after this one repeat the same version test. When it fails, this block's counter
                // is left as it was and its listener is not called, even if the bit is set. The ||
                // evaluates IsNewFormat first, and Is_Version_Valid runs only when that returns
                // false.
                if (CallBack_Alarm_Chiller != null)
                {
                    if (currentState)
                    {
                        if (mainBoard_AlarmTimes.Chiller_Alarm_Times <= 0)
                        {
                            mainBoard_AlarmTimes.Chiller_Alarm_Times = 1;
                        }
                        else if (mainBoard_AlarmTimes.Chiller_Alarm_Times <= maxAlarmTimes)
                        {
                            mainBoard_AlarmTimes.Chiller_Alarm_Times++;
                        }
                        if (mainBoard_AlarmTimes.Chiller_Alarm_Times == maxAlarmTimes)
                        {
                            // If the version test stops passing, Chiller_Alarm_Times keeps its
                            // last value and resumes from it when the test passes again.
                            CallBack_Alarm_Chiller(module, true);
                        }
                    }
                    else
                    {
                        if (mainBoard_AlarmTimes.Chiller_Alarm_Times >= 0)
                        {
                            mainBoard_AlarmTimes.Chiller_Alarm_Times = -1;
                        }
                        else if (mainBoard_AlarmTimes.Chiller_Alarm_Times * -1 <= maxAlarmTimes)
                        {
                            mainBoard_AlarmTimes.Chiller_Alarm_Times--;
                        }
                        if (mainBoard_AlarmTimes.Chiller_Alarm_Times * -1 == maxAlarmTimes)
                        {
                            CallBack_Alarm_Chiller(module, false);
                        }
                    }
                }
            }

            // The same version test is repeated for each gated block, so one block can be moved or
            // removed without affecting the others.
            if (dic_Ver_MCU[module].IsNewFormat() || Is_Version_Valid(dic_Ver_MCU[module], 6, 21))
            {              
                // The literal 0xFFFFFFFF80000000 exceeds long.MaxValue, so C# types it as ulong
                // and low4 is widened to ulong for the &. The outcome is unchanged: only bit 31 of
                // low4 can survive, and > 0 is a bit test. Bit 31 is in the true mask of the
                // summary.
                if (CallBack_MST_SafeLock1 != null)
                {
                    // The mask is a long and low4 is a uint, so the test is done in 64 bits. The
                    // mask's upper 32 bits can never match a uint value, so only bit 31 of low4
                    // decides the state. The result is a non-negative long, which makes > 0
                    // equivalent to a bit test. This block, unlike the others, reads the bit only
                    // when a listener is attached.
                    currentState = (low4 & 0xFFFFFFFF80000000) > 0;
                    if (currentState)
                    {
                        if (mainBoard_AlarmTimes.SafeLock1_MST_Times <= 0)
                        {
                            mainBoard_AlarmTimes.SafeLock1_MST_Times = 1;
                        }
                        else if (mainBoard_AlarmTimes.SafeLock1_MST_Times <= maxAlarmTimes)
                        {
                            mainBoard_AlarmTimes.SafeLock1_MST_Times++;
                        }
                        if (mainBoard_AlarmTimes.SafeLock1_MST_Times == maxAlarmTimes)
                        {
                            // When the version test fails, both SafeLock1_MST_Times and this
                            // listener are skipped. When the test passes but no listener is
                            // attached, the bit is not read either.
                            CallBack_MST_SafeLock1(module, true);
                        }
                    }
                    else
                    {
                        if (mainBoard_AlarmTimes.SafeLock1_MST_Times >= 0)
                        {
                            mainBoard_AlarmTimes.SafeLock1_MST_Times = -1;
                        }
                        else if (mainBoard_AlarmTimes.SafeLock1_MST_Times * -1 <= maxAlarmTimes)
                        {
                            mainBoard_AlarmTimes.SafeLock1_MST_Times--;
                        }
                        if (mainBoard_AlarmTimes.SafeLock1_MST_Times * -1 == maxAlarmTimes)
                        {
                            CallBack_MST_SafeLock1(module, false);
                        }
                    }
                }
            }


            // This bit 28 block sits behind the same test as the two before it. Bit 28 is a
            // warning-mask bit, so it can make the summary false even when the test fails and this
            // listener hears nothing.
            if (dic_Ver_MCU[module].IsNewFormat() || Is_Version_Valid(dic_Ver_MCU[module], 6, 21))
            {

                // Bit 28 of low4. The comment gives two meanings that depend on the board version,
                // but the code treats both the same way and reports through one listener.
                currentState = (low4 & 0x10000000) != 0; // 0x10000000  版本0A：冷水机运行CPST高温接点异常报警  版本09：冷水机温度过高
                if (CallBack_Alarm_Chiller_High_Temp != null)
                {
                    if (currentState)
                    {
                        if (mainBoard_AlarmTimes.Chiller_High_Temp_Times <= 0)
                        {
                            mainBoard_AlarmTimes.Chiller_High_Temp_Times = 1;
                        }
                        else if (mainBoard_AlarmTimes.Chiller_High_Temp_Times <= maxAlarmTimes)
                        {
                            mainBoard_AlarmTimes.Chiller_High_Temp_Times++;
                        }
                        if (mainBoard_AlarmTimes.Chiller_High_Temp_Times == maxAlarmTimes)
                        {
                            CallBack_Alarm_Chiller_High_Temp(module, true);
                        }
                    }
                    else
                    {
                        if (mainBoard_AlarmTimes.Chiller_High_Temp_Times >= 0)
                        {
                            mainBoard_AlarmTimes.Chiller_High_Temp_Times = -1;
                        }
                        else if (mainBoard_AlarmTimes.Chiller_High_Temp_Times * -1 <= maxAlarmTimes)
                        {
                            mainBoard_AlarmTimes.Chiller_High_Temp_Times--;
                        }
                        if (mainBoard_AlarmTimes.Chiller_High_Temp_Times * -1 == maxAlarmTimes)
                        {
                            CallBack_Alarm_Chiller_High_Temp(module, false);
                        }
                    }
                }
            }

            // Although this listener is named as a warning, bit 29 is counted and reported exactly
            // like the alarms. It is also a warning-mask bit in the summary.
            if (dic_Ver_MCU[module].IsNewFormat() || Is_Version_Valid(dic_Ver_MCU[module], 6, 21))
            {
                // Bit 29 of low4.
                currentState = (low4 & 0x20000000) != 0; // 0x20000000  RTC电池异常报警
                if (CallBack_Warning_RTC != null)
                {
                    if (currentState)
                    {
                        if (mainBoard_AlarmTimes.RTC_Warning_Times <= 0)
                        {
                            mainBoard_AlarmTimes.RTC_Warning_Times = 1;
                        }
                        else if (mainBoard_AlarmTimes.RTC_Warning_Times <= maxAlarmTimes)
                        {
                            mainBoard_AlarmTimes.RTC_Warning_Times++;
                        }
                        if (mainBoard_AlarmTimes.RTC_Warning_Times == maxAlarmTimes)
                        {
                            CallBack_Warning_RTC(module, true);
                        }
                    }
                    else
                    {
                        if (mainBoard_AlarmTimes.RTC_Warning_Times >= 0)
                        {
                            mainBoard_AlarmTimes.RTC_Warning_Times = -1;
                        }
                        else if (mainBoard_AlarmTimes.RTC_Warning_Times * -1 <= maxAlarmTimes)
                        {
                            mainBoard_AlarmTimes.RTC_Warning_Times--;
                        }
                        if (mainBoard_AlarmTimes.RTC_Warning_Times * -1 == maxAlarmTimes)
                        {
                            CallBack_Warning_RTC(module, false);
                        }
                    }
                }
            }


            // Bits 4-7 and 8-10 of low4 follow. Bit 8 is reported through the RedCurr listener,
            // not through a combiner one.
            currentState = (low4 & 0x00000010) != 0; // 0x00000010  合束镜温度T1过高
            // Bit 4 of low4 is a warning-mask bit. From here on the low4 blocks are outside the
            // version test again and run on every accepted reading.
            if (CallBack_Alarm_Combiner_OMT != null)
            {
                if (currentState)
                {
                    if (mainBoard_AlarmTimes.Combiner_OMT_Times <= 0)
                    {
                        mainBoard_AlarmTimes.Combiner_OMT_Times = 1;
                    }
                    else if (mainBoard_AlarmTimes.Combiner_OMT_Times <= maxAlarmTimes)
                    {
                        mainBoard_AlarmTimes.Combiner_OMT_Times++;
                    }
                    if (mainBoard_AlarmTimes.Combiner_OMT_Times == maxAlarmTimes)
                    {
                        CallBack_Alarm_Combiner_OMT(module, true);
                    }
                }
                else
                {
                    if (mainBoard_AlarmTimes.Combiner_OMT_Times >= 0)
                    {
                        mainBoard_AlarmTimes.Combiner_OMT_Times = -1;
                    }
                    else if (mainBoard_AlarmTimes.Combiner_OMT_Times * -1 <= maxAlarmTimes)
                    {
                        mainBoard_AlarmTimes.Combiner_OMT_Times--;
                    }
                    if (mainBoard_AlarmTimes.Combiner_OMT_Times * -1 == maxAlarmTimes)
                    {
                        CallBack_Alarm_Combiner_OMT(module, false);
                    }
                }
            }

            // Bit 5 of low4 is a warning-mask bit, counted separately from bit 4 in
            // Combiner_OMH_Times.
            currentState = (low4 & 0x00000020) != 0;  //0x00000020 合束镜温度T2过高
            if (CallBack_Alarm_Combiner_OMH != null)
            {
                if (currentState)
                {
                    if (mainBoard_AlarmTimes.Combiner_OMH_Times <= 0)
                    {
                        mainBoard_AlarmTimes.Combiner_OMH_Times = 1;
                    }
                    else if (mainBoard_AlarmTimes.Combiner_OMH_Times <= maxAlarmTimes)
                    {
                        mainBoard_AlarmTimes.Combiner_OMH_Times++;
                    }
                    if (mainBoard_AlarmTimes.Combiner_OMH_Times == maxAlarmTimes)
                    {
                        CallBack_Alarm_Combiner_OMH(module, true);
                    }
                }
                else
                {
                    if (mainBoard_AlarmTimes.Combiner_OMH_Times >= 0)
                    {
                        mainBoard_AlarmTimes.Combiner_OMH_Times = -1;
                    }
                    else if (mainBoard_AlarmTimes.Combiner_OMH_Times * -1 <= maxAlarmTimes)
                    {
                        mainBoard_AlarmTimes.Combiner_OMH_Times--;
                    }
                    if (mainBoard_AlarmTimes.Combiner_OMH_Times * -1 == maxAlarmTimes)
                    {
                        CallBack_Alarm_Combiner_OMH(module, false);
                    }
                }
            }

            // Bit 6 of low4 is in the true mask, so the summary treats it as an alarm rather than
            // a warning.
            currentState = (low4 & 0x00000040) != 0;  //0x00000040 合束镜水冷异常
            if (CallBack_Alarm_Combiner_WBT != null)
            {
                if (currentState)
                {
                    if (mainBoard_AlarmTimes.Combiner_WBT_Times <= 0)
                    {
                        mainBoard_AlarmTimes.Combiner_WBT_Times = 1;
                    }
                    else if (mainBoard_AlarmTimes.Combiner_WBT_Times <= maxAlarmTimes)
                    {
                        mainBoard_AlarmTimes.Combiner_WBT_Times++;
                    }
                    if (mainBoard_AlarmTimes.Combiner_WBT_Times == maxAlarmTimes)
                    {
                        CallBack_Alarm_Combiner_WBT(module, true);
                    }
                }
                else
                {
                    if (mainBoard_AlarmTimes.Combiner_WBT_Times >= 0)
                    {
                        mainBoard_AlarmTimes.Combiner_WBT_Times = -1;
                    }
                    else if (mainBoard_AlarmTimes.Combiner_WBT_Times * -1 <= maxAlarmTimes)
                    {
                        mainBoard_AlarmTimes.Combiner_WBT_Times--;
                    }
                    if (mainBoard_AlarmTimes.Combiner_WBT_Times * -1 == maxAlarmTimes)
                    {
                        CallBack_Alarm_Combiner_WBT(module, false);
                    }
                }
            }

            // Bit 7 of low4 is in the true mask and is reported through ReturnLight with its own
            // counter.
            currentState = (low4 & 0x00000080) != 0;  //0x00000080  合束镜回光过大-正常
            if (CallBack_Alarm_ReturnLight != null)
            {
                if (currentState)
                {
                    if (mainBoard_AlarmTimes.ReturnLight_Times <= 0)
                    {
                        mainBoard_AlarmTimes.ReturnLight_Times = 1;
                    }
                    else if (mainBoard_AlarmTimes.ReturnLight_Times <= maxAlarmTimes)
                    {
                        mainBoard_AlarmTimes.ReturnLight_Times++;
                    }
                    if (mainBoard_AlarmTimes.ReturnLight_Times == maxAlarmTimes)
                    {
                        CallBack_Alarm_ReturnLight(module, true);
                    }
                }
                else
                {
                    if (mainBoard_AlarmTimes.ReturnLight_Times >= 0)
                    {
                        mainBoard_AlarmTimes.ReturnLight_Times = -1;
                    }
                    else if (mainBoard_AlarmTimes.ReturnLight_Times * -1 <= maxAlarmTimes)
                    {
                        mainBoard_AlarmTimes.ReturnLight_Times--;
                    }
                    if (mainBoard_AlarmTimes.ReturnLight_Times * -1 == maxAlarmTimes)
                    {
                        CallBack_Alarm_ReturnLight(module, false);
                    }
                }
            }


            // Bit 8 of low4 is a warning-mask bit. It sits between the combiner bits in bit order
            // but is reported through RedCurr.
            currentState = (low4 & 256) != 0; //0x00000100    RGY主电源电流参数超限
            if (CallBack_Alarm_RedCurr != null)
            {
                if (currentState)
                {
                    if (mainBoard_AlarmTimes.RedCurr_Times <= 0)
                    {
                        mainBoard_AlarmTimes.RedCurr_Times = 1;
                    }
                    else if (mainBoard_AlarmTimes.RedCurr_Times <= maxAlarmTimes)
                    {
                        mainBoard_AlarmTimes.RedCurr_Times++;
                    }
                    if (mainBoard_AlarmTimes.RedCurr_Times == maxAlarmTimes)
                    {
                        CallBack_Alarm_RedCurr(module, true);
                    }
                }
                else
                {
                    if (mainBoard_AlarmTimes.RedCurr_Times >= 0)
                    {
                        mainBoard_AlarmTimes.RedCurr_Times = -1;
                    }
                    else if (mainBoard_AlarmTimes.RedCurr_Times * -1 <= maxAlarmTimes)
                    {
                        mainBoard_AlarmTimes.RedCurr_Times--;
                    }
                    if (mainBoard_AlarmTimes.RedCurr_Times * -1 == maxAlarmTimes)
                    {
                        CallBack_Alarm_RedCurr(module, false);
                    }
                }
            }

            // Bit 10 is handled before bit 9. Like bit 11 it lies outside both low4 summary masks,
            // so low4 = 0x00000400 with high4 = 0 leaves the summary null, while this listener may
            // still be told true after the debounce count.
            currentState = (low4 & 1024) != 0; //0x00000400  合束镜预警
            if (CallBack_Alarm_CombinerReturnLightWarning != null)
            {
                if (currentState)
                {
                    if (mainBoard_AlarmTimes.CombinerReturnLightWarning_Times <= 0)
                    {
                        mainBoard_AlarmTimes.CombinerReturnLightWarning_Times = 1;
                    }
                    else if (mainBoard_AlarmTimes.CombinerReturnLightWarning_Times <= maxAlarmTimes)
                    {
                        mainBoard_AlarmTimes.CombinerReturnLightWarning_Times++;
                    }
                    if (mainBoard_AlarmTimes.CombinerReturnLightWarning_Times == maxAlarmTimes)
                    {
                        CallBack_Alarm_CombinerReturnLightWarning(module, true);
                    }
                }
                else
                {
                    if (mainBoard_AlarmTimes.CombinerReturnLightWarning_Times >= 0)
                    {
                        mainBoard_AlarmTimes.CombinerReturnLightWarning_Times = -1;
                    }
                    else if (mainBoard_AlarmTimes.CombinerReturnLightWarning_Times * -1 <= maxAlarmTimes)
                    {
                        mainBoard_AlarmTimes.CombinerReturnLightWarning_Times--;
                    }
                    if (mainBoard_AlarmTimes.CombinerReturnLightWarning_Times * -1 == maxAlarmTimes)
                    {
                        CallBack_Alarm_CombinerReturnLightWarning(module, false);
                    }
                }
            }

            // Bit 9 of low4 is in the true mask. It has its own counter, separate from bit 10, so
            // the warning and the stronger alarm are debounced and reported independently.
            currentState = (low4 & 512) != 0;  //0x00000200  合束镜超强回光报警
            if (CallBack_Alarm_CombinerUltraStrongReturnLightAlarm != null)
            {
                if (currentState)
                {
                    if (mainBoard_AlarmTimes.CombinerUltraStrongReturnLightAlarm_Times <= 0)
                    {
                        mainBoard_AlarmTimes.CombinerUltraStrongReturnLightAlarm_Times = 1;
                    }
                    else if (mainBoard_AlarmTimes.CombinerUltraStrongReturnLightAlarm_Times <= maxAlarmTimes)
                    {
                        mainBoard_AlarmTimes.CombinerUltraStrongReturnLightAlarm_Times++;
                    }
                    if (mainBoard_AlarmTimes.CombinerUltraStrongReturnLightAlarm_Times == maxAlarmTimes)
                    {
                        CallBack_Alarm_CombinerUltraStrongReturnLightAlarm(module, true);
                    }
                }
                else
                {
                    if (mainBoard_AlarmTimes.CombinerUltraStrongReturnLightAlarm_Times >= 0)
                    {
                        mainBoard_AlarmTimes.CombinerUltraStrongReturnLightAlarm_Times = -1;
                    }
                    else if (mainBoard_AlarmTimes.CombinerUltraStrongReturnLightAlarm_Times * -1 <= maxAlarmTimes)
                    {
                        mainBoard_AlarmTimes.CombinerUltraStrongReturnLightAlarm_Times--;
                    }
                    if (mainBoard_AlarmTimes.CombinerUltraStrongReturnLightAlarm_Times * -1 == maxAlarmTimes)
                    {
                        CallBack_Alarm_CombinerUltraStrongReturnLightAlarm(module, false);
                    }
                }
            }


            // 0x00010000~0x08000000
            if (CallBack_Alarm_Laser_Error != null)
            {
                // indx 0 tests 0x00010000 for Module_1 and indx 11 tests 0x08000000 for Module_12,
                // so bit n of low4 belongs to Module_(n - 15). All twelve counters move on every
                // accepted reading while the listener is attached. Each module whose bit stays
                // clear therefore gets a false callback once its clear count reaches
                // maxAlarmTimes.
                for (int indx = 0; indx < 12; indx++)
                {
                    // The module is looked up by name. Enum.Parse throws if ModuleEnum has no
                    // member named Module_1 through Module_12, and that exception stops processing
                    // of every alarm after this point.
                    ModuleEnum mod = (ModuleEnum)Enum.Parse(typeof(ModuleEnum), "Module_" + (indx + 1));
                    // The shift stays within int for indx up to 11, because the highest result is
                    // 0x08000000. The & with the uint word is done as long, so the > 0 test is a
                    // plain bit test.
                    int offset = (0x00010000 << indx);
                    currentState = (low4 & offset) > 0;
                    if (currentState)
                    {
                        // Each module has its own counter slot, so Laser_Error_Mod_Times must have
                        // at least 12 entries, indexed 0-11 like the modules.
                        if (mainBoard_AlarmTimes.Laser_Error_Mod_Times[indx] <= 0)
                        {
                            mainBoard_AlarmTimes.Laser_Error_Mod_Times[indx] = 1;
                        }
                        else if (mainBoard_AlarmTimes.Laser_Error_Mod_Times[indx] <= maxAlarmTimes)
                        {
                            mainBoard_AlarmTimes.Laser_Error_Mod_Times[indx]++;
                        }
                        if (mainBoard_AlarmTimes.Laser_Error_Mod_Times[indx] == maxAlarmTimes)
                        {
                            // The per-module loops pass the parsed module rather than the main
                            // control board, so the listener learns which laser module the bit
                            // belongs to.
                            CallBack_Alarm_Laser_Error(mod, true);
                        }
                    }
                    else
                    {
                        if (mainBoard_AlarmTimes.Laser_Error_Mod_Times[indx] >= 0)
                        {
                            mainBoard_AlarmTimes.Laser_Error_Mod_Times[indx] = -1;
                        }
                        else if (mainBoard_AlarmTimes.Laser_Error_Mod_Times[indx] * -1 <= maxAlarmTimes)
                        {
                            mainBoard_AlarmTimes.Laser_Error_Mod_Times[indx]--;
                        }
                        if (mainBoard_AlarmTimes.Laser_Error_Mod_Times[indx] * -1 == maxAlarmTimes)
                        {
                            CallBack_Alarm_Laser_Error(mod, false);
                        }
                    }
                }
            }

            // Bits 0-11 of high4 map to Module_1 through Module_12 as communication faults,
            // debounced per module in Communication_Mod_Times.
            if (CallBack_Alarm_Communication_Mod != null)
            {
                // This loop's lookup is the same as the laser-error loop's, so the same Enum.Parse
                // rule applies.
                for (int indx = 0; indx < 12; indx++)
                {
                    ModuleEnum mod = (ModuleEnum)Enum.Parse(typeof(ModuleEnum), "Module_" + (indx + 1));
                    // Worked values: indx 0 gives 0x001 for Module_1 and indx 11 gives 0x800 for
                    // Module_12, so bit n of high4 belongs to Module_(n + 1).
                    int offset = (0x00000001 << indx);
                    currentState = (high4 & offset) > 0;                                 //0x00000001 ~ 0x00000800
                    if (currentState)
                    {
                        // Communication_Mod_Times is indexed the same way as the laser counters
                        // and needs at least 12 entries.
                        if (mainBoard_AlarmTimes.Communication_Mod_Times[indx] <= 0)
                        {
                            mainBoard_AlarmTimes.Communication_Mod_Times[indx] = 1;
                        }
                        else if (mainBoard_AlarmTimes.Communication_Mod_Times[indx] <= maxAlarmTimes)
                        {
                            mainBoard_AlarmTimes.Communication_Mod_Times[indx]++;
                        }
                        if (mainBoard_AlarmTimes.Communication_Mod_Times[indx] == maxAlarmTimes)
                        {
                            // Bits 0-11 of high4 are all in the true mask, so the summary already
                            // turned true on the first set reading of any of them.
                            CallBack_Alarm_Communication_Mod(mod, true);
                        }
                    }
                    else
                    {
                        if (mainBoard_AlarmTimes.Communication_Mod_Times[indx] >= 0)
                        {
                            mainBoard_AlarmTimes.Communication_Mod_Times[indx] = -1;
                        }
                        else if (mainBoard_AlarmTimes.Communication_Mod_Times[indx] * -1 <= maxAlarmTimes)
                        {
                            mainBoard_AlarmTimes.Communication_Mod_Times[indx]--;
                        }
                        if (mainBoard_AlarmTimes.Communication_Mod_Times[indx] * -1 == maxAlarmTimes)
                        {
                            CallBack_Alarm_Communication_Mod(mod, false);
                        }
                    }
                }
            }


            // From here, board alarms in high4 start at bit 12 (0x1000), and offset40 = 0x1000 <<
            // n tests bit 12 + n. Despite the 11-digit hex in the comments, every tested bit is
            // within the 32-bit word.
            long offset40 = (0x00000001000 << 0);
            // Unlike the blocks above, these high4 bits are read before the listener test, the
            // same as the low4 board bits.
            currentState = (high4 & offset40) > 0; //0x00000001000  主板报警-FPGA   FPGA握手失败
            // Bit 12 of high4 is in the true mask.
            if (CallBack_Alarm_FPGA_HandShakeFailed != null)
            {
                if (currentState)
                {
                    if (mainBoard_AlarmTimes.FPGA_HandShakeFailed_Times <= 0)
                    {
                        mainBoard_AlarmTimes.FPGA_HandShakeFailed_Times = 1;
                    }
                    else if (mainBoard_AlarmTimes.FPGA_HandShakeFailed_Times <= maxAlarmTimes)
                    {
                        mainBoard_AlarmTimes.FPGA_HandShakeFailed_Times++;
                    }
                    if (mainBoard_AlarmTimes.FPGA_HandShakeFailed_Times == maxAlarmTimes)
                    {
                        // With maxAlarmTimes = 1, a single reading of bit 12 sets the summary true
                        // and fires this callback in the same call, with the summary written
                        // first.
                        CallBack_Alarm_FPGA_HandShakeFailed(module, true);
                    }
                }
                else
                {
                    if (mainBoard_AlarmTimes.FPGA_HandShakeFailed_Times >= 0)
                    {
                        mainBoard_AlarmTimes.FPGA_HandShakeFailed_Times = -1;
                    }
                    else if (mainBoard_AlarmTimes.FPGA_HandShakeFailed_Times * -1 <= maxAlarmTimes)
                    {
                        mainBoard_AlarmTimes.FPGA_HandShakeFailed_Times--;
                    }
                    if (mainBoard_AlarmTimes.FPGA_HandShakeFailed_Times * -1 == maxAlarmTimes)
                    {
                        CallBack_Alarm_FPGA_HandShakeFailed(module, false);
                    }
                }
            }

            offset40 = (0x00000001000 << 1);
            currentState = (high4 & offset40) > 0;  //0x00000002000  主板报警-FPGA   主板环境温度低
            // 0x1000 << 1 = 0x2000 tests bit 13, the highest bit in the lower half of the high4
            // true mask.
            if (CallBack_Alarm_LowTemp != null)
            {
                if (currentState)
                {
                    if (mainBoard_AlarmTimes.LowTemp_Times <= 0)
                    {
                        mainBoard_AlarmTimes.LowTemp_Times = 1;
                    }
                    else if (mainBoard_AlarmTimes.LowTemp_Times <= maxAlarmTimes)
                    {
                        mainBoard_AlarmTimes.LowTemp_Times++;
                    }
                    if (mainBoard_AlarmTimes.LowTemp_Times == maxAlarmTimes)
                    {
                        CallBack_Alarm_LowTemp(module, true);
                    }
                }
                else
                {
                    if (mainBoard_AlarmTimes.LowTemp_Times >= 0)
                    {
                        mainBoard_AlarmTimes.LowTemp_Times = -1;
                    }
                    else if (mainBoard_AlarmTimes.LowTemp_Times * -1 <= maxAlarmTimes)
                    {
                        mainBoard_AlarmTimes.LowTemp_Times--;
                    }
                    if (mainBoard_AlarmTimes.LowTemp_Times * -1 == maxAlarmTimes)
                    {
                        CallBack_Alarm_LowTemp(module, false);
                    }
                }
            }

            offset40 = (0x00000001000 << 2);
            currentState = (high4 & offset40) > 0;  //0x00000004000  主板报警-FPGA   主板湿度变化过大
            // 0x1000 << 2 = 0x4000 tests bit 14, one of the two high4 warning bits, so this alarm
            // alone makes the summary false.
            if (CallBack_Alarm_Humi_Slope != null)
            {
                if (currentState)
                {
                    if (mainBoard_AlarmTimes.Humi_Slope_Times <= 0)
                    {
                        mainBoard_AlarmTimes.Humi_Slope_Times = 1;
                    }
                    else if (mainBoard_AlarmTimes.Humi_Slope_Times <= maxAlarmTimes)
                    {
                        mainBoard_AlarmTimes.Humi_Slope_Times++;
                    }
                    if (mainBoard_AlarmTimes.Humi_Slope_Times == maxAlarmTimes)
                    {
                        CallBack_Alarm_Humi_Slope(module, true);
                    }
                }
                else
                {
                    if (mainBoard_AlarmTimes.Humi_Slope_Times >= 0)
                    {
                        mainBoard_AlarmTimes.Humi_Slope_Times = -1;
                    }
                    else if (mainBoard_AlarmTimes.Humi_Slope_Times * -1 <= maxAlarmTimes)
                    {
                        mainBoard_AlarmTimes.Humi_Slope_Times--;
                    }
                    if (mainBoard_AlarmTimes.Humi_Slope_Times * -1 == maxAlarmTimes)
                    {
                        CallBack_Alarm_Humi_Slope(module, false);
                    }
                }
            }

            offset40 = (0x00000001000 << 3);
            // Bit 15 of high4 is also one of the warning bits of the summary mask (0x0000C000), so
            // it can set the summary to false while its own callback is still being debounced.
            currentState = (high4 & offset40) > 0; //0x00000008000  主板报警-FPGA   主板水冷露点值过高（版本太低不支持）
            // The counter is Dewed2_Times, whose name differs from the MB_Dewed2 listener's, so
            // the two are tied together only by sitting in this block.
            if (CallBack_Alarm_MB_Dewed2 != null)
            {
                if (currentState)
                {
                    if (mainBoard_AlarmTimes.Dewed2_Times <= 0)
                    {
                        mainBoard_AlarmTimes.Dewed2_Times = 1;
                    }
                    else if (mainBoard_AlarmTimes.Dewed2_Times <= maxAlarmTimes)
                    {
                        mainBoard_AlarmTimes.Dewed2_Times++;
                    }
                    if (mainBoard_AlarmTimes.Dewed2_Times == maxAlarmTimes)
                    {
                        CallBack_Alarm_MB_Dewed2(module, true);
                    }
                }
                else
                {
                    if (mainBoard_AlarmTimes.Dewed2_Times >= 0)
                    {
                        mainBoard_AlarmTimes.Dewed2_Times = -1;
                    }
                    else if (mainBoard_AlarmTimes.Dewed2_Times * -1 <= maxAlarmTimes)
                    {
                        mainBoard_AlarmTimes.Dewed2_Times--;
                    }
                    if (mainBoard_AlarmTimes.Dewed2_Times * -1 == maxAlarmTimes)
                    {
                        CallBack_Alarm_MB_Dewed2(module, false);
                    }
                }
            }


            offset40 = (0x00000001000 << 4);
            // Bit 16 of high4.
            currentState = (high4 & offset40) > 0;  //0x00000010000  主板报警-FPGA   合束镜PD比值不符合规范
            // 0x1000 << 4 = 0x10000 tests bit 16, the lowest bit of the upper half of the true
            // mask, so this alarm makes the summary true.
            if (CallBack_Alarm_Combiner_PD != null)
            {
                if (currentState)
                {
                    if (mainBoard_AlarmTimes.Combiner_PD_Times <= 0)
                    {
                        mainBoard_AlarmTimes.Combiner_PD_Times = 1;
                    }
                    else if (mainBoard_AlarmTimes.Combiner_PD_Times <= maxAlarmTimes)
                    {
                        mainBoard_AlarmTimes.Combiner_PD_Times++;
                    }
                    if (mainBoard_AlarmTimes.Combiner_PD_Times == maxAlarmTimes)
                    {
                        CallBack_Alarm_Combiner_PD(module, true);
                    }
                }
                else
                {
                    if (mainBoard_AlarmTimes.Combiner_PD_Times >= 0)
                    {
                        mainBoard_AlarmTimes.Combiner_PD_Times = -1;
                    }
                    else if (mainBoard_AlarmTimes.Combiner_PD_Times * -1 <= maxAlarmTimes)
                    {
                        mainBoard_AlarmTimes.Combiner_PD_Times--;
                    }
                    if (mainBoard_AlarmTimes.Combiner_PD_Times * -1 == maxAlarmTimes)
                    {
                        CallBack_Alarm_Combiner_PD(module, false);
                    }
                }
            }

            // 0x00000020000 ~ 0x00010000000 正向光路异常报警
            if (CallBack_Alarm_CombinerForwardLight != null)
            {
                // indx 0 shifts 0x1000 by 5 to 0x00020000 for Module_1, and indx 11 shifts it by
                // 16 to 0x10000000 for Module_12. Bit n of high4 therefore belongs to Module_(n -
                // 16), and every shift in this loop stays below int's sign bit.
                for (int indx = 0; indx < 12; indx++)
                {
                    ModuleEnum mod = (ModuleEnum)Enum.Parse(typeof(ModuleEnum), "Module_" + (indx + 1));
                    // offset40 is reused from the board blocks above. It is reassigned on every
                    // pass, so the later board blocks set it again before use.
                    offset40 = (0x00000001000 << (5 + indx));
                    currentState = (high4 & offset40) > 0;
                    if (currentState)
                    {
                        if (mainBoard_AlarmTimes.ForwardLight_Times[indx] <= 0)
                        {
                            mainBoard_AlarmTimes.ForwardLight_Times[indx] = 1;
                        }
                        else if (mainBoard_AlarmTimes.ForwardLight_Times[indx] <= maxAlarmTimes)
                        {
                            mainBoard_AlarmTimes.ForwardLight_Times[indx]++;
                        }
                        if (mainBoard_AlarmTimes.ForwardLight_Times[indx] == maxAlarmTimes)
                        {
                            // Bits 17-28 are all true-mask bits, so the summary reacts at once
                            // while each module's report waits for its own count in
                            // ForwardLight_Times, which needs at least 12 entries.
                            CallBack_Alarm_CombinerForwardLight(mod, true);
                        }
                    }
                    else
                    {
                        if (mainBoard_AlarmTimes.ForwardLight_Times[indx] >= 0)
                        {
                            mainBoard_AlarmTimes.ForwardLight_Times[indx] = -1;
                        }
                        else if (mainBoard_AlarmTimes.ForwardLight_Times[indx] * -1 <= maxAlarmTimes)
                        {
                            mainBoard_AlarmTimes.ForwardLight_Times[indx]--;
                        }
                        if (mainBoard_AlarmTimes.ForwardLight_Times[indx] * -1 == maxAlarmTimes)
                        {
                            // A module's forward-light counter is separate from its laser-error
                            // and communication counters, so the three reports for the same
                            // Module_n rise and fall independently.
                            CallBack_Alarm_CombinerForwardLight(mod, false);
                        }
                    }
                }
            }

 
            // Bit 29 of high4. The comment names a second meaning for older boards, but this block
            // applies no version check.
            offset40 = (0x00000001000 << 17);
            currentState = (high4 & offset40) > 0; //0x00020000000  主板报警-FPGA   扫描头\合束镜T1温度变化过大 或 主板报警-冷水机(版本太低 不判断)
            // 0x1000 << 17 = 0x20000000 is bit 29 of high4, a true-mask bit. Without a listener
            // the bit is still read into currentState, but nothing else changes.
            if (CallBack_Alarm_CombinerT1 != null)
            {
                if (currentState)
                {
                    if (mainBoard_AlarmTimes.CombinerT1_Times <= 0)
                    {
                        mainBoard_AlarmTimes.CombinerT1_Times = 1;
                    }
                    else if (mainBoard_AlarmTimes.CombinerT1_Times <= maxAlarmTimes)
                    {
                        mainBoard_AlarmTimes.CombinerT1_Times++;
                    }
                    if (mainBoard_AlarmTimes.CombinerT1_Times == maxAlarmTimes)
                    {
                        CallBack_Alarm_CombinerT1(module, true);
                    }
                }
                else
                {
                    if (mainBoard_AlarmTimes.CombinerT1_Times >= 0)
                    {
                        mainBoard_AlarmTimes.CombinerT1_Times = -1;
                    }
                    else if (mainBoard_AlarmTimes.CombinerT1_Times * -1 <= maxAlarmTimes)
                    {
                        mainBoard_AlarmTimes.CombinerT1_Times--;
                    }
                    if (mainBoard_AlarmTimes.CombinerT1_Times * -1 == maxAlarmTimes)
                    {
                        CallBack_Alarm_CombinerT1(module, false);
                    }
                }
            }

            // Bit 30 of high4.
            offset40 = (0x00000001000 << 18);
            currentState = (high4 & offset40) > 0; //0x00040000000  主板报警-FPGA   扫描头\合束镜T2温度变化过大
            // 0x1000 << 18 = 0x40000000 still fits in a positive int, so no sign handling is
            // involved, unlike the shift by 19 that follows.
            if (CallBack_Alarm_CombinerT2 != null)
            {
                if (currentState)
                {
                    if (mainBoard_AlarmTimes.CombinerT2_Times <= 0)
                    {
                        mainBoard_AlarmTimes.CombinerT2_Times = 1;
                    }
                    else if (mainBoard_AlarmTimes.CombinerT2_Times <= maxAlarmTimes)
                    {
                        mainBoard_AlarmTimes.CombinerT2_Times++;
                    }
                    if (mainBoard_AlarmTimes.CombinerT2_Times == maxAlarmTimes)
                    {
                        CallBack_Alarm_CombinerT2(module, true);
                    }
                }
                else
                {
                    if (mainBoard_AlarmTimes.CombinerT2_Times >= 0)
                    {
                        mainBoard_AlarmTimes.CombinerT2_Times = -1;
                    }
                    else if (mainBoard_AlarmTimes.CombinerT2_Times * -1 <= maxAlarmTimes)
                    {
                        mainBoard_AlarmTimes.CombinerT2_Times--;
                    }
                    if (mainBoard_AlarmTimes.CombinerT2_Times * -1 == maxAlarmTimes)
                    {
                        // T1 and T2 keep separate counters, so both callbacks can fire in one
                        // call, T1 first.
                        CallBack_Alarm_CombinerT2(module, false);
                    }
                }
            }

            // 0x1000 << 19 overflows int to int.MinValue before it is widened, so offset40 becomes
            // a negative long. Because high4 is zero-extended, the & keeps only bit 31 of high4 as
            // a positive value, so > 0 still tests exactly that bit.
            offset40 = (0x00000001000 << 19);
            // Worked: high4 = 0x80000000 widens to 0x0000000080000000, and & with
            // 0xFFFFFFFF80000000 gives 0x80000000, which is > 0. high4 = 0x7FFFFFFF gives 0, so no
            // other bit can set this state.
            currentState = (high4 & offset40) > 0; // 0x00080000000  CPST冷板温度过高
            // This listener uses the CPST_Times counter. Any other code that also moves CPST_Times
            // would shift when this callback fires.
            if (CallBack_Alarm_CPST1 != null)
            {
                if (currentState)
                {
                    if (mainBoard_AlarmTimes.CPST_Times <= 0)
                    {
                        mainBoard_AlarmTimes.CPST_Times = 1;
                    }
                    else if (mainBoard_AlarmTimes.CPST_Times <= maxAlarmTimes)
                    {
                        mainBoard_AlarmTimes.CPST_Times++;
                    }
                    if (mainBoard_AlarmTimes.CPST_Times == maxAlarmTimes)
                    {
                        // This reports the main control board as the module, even though the bit
                        // sits just above the per-module forward-light range.
                        CallBack_Alarm_CPST1(module, true);
                    }
                }
                else
                {
                    if (mainBoard_AlarmTimes.CPST_Times >= 0)
                    {
                        mainBoard_AlarmTimes.CPST_Times = -1;
                    }
                    else if (mainBoard_AlarmTimes.CPST_Times * -1 <= maxAlarmTimes)
                    {
                        mainBoard_AlarmTimes.CPST_Times--;
                    }
                    if (mainBoard_AlarmTimes.CPST_Times * -1 == maxAlarmTimes)
                    {
                        // This is the last block. The method returns nothing, so a reading's only
                        // effects are the summary write and whichever callbacks fired along the
                        // way.
                        CallBack_Alarm_CPST1(module, false);
                    }
                }
            }
        }
    }
}
