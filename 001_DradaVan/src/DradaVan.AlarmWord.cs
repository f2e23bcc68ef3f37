/*
 * Turns one 32-bit alarm word from a laser module into a nullable alarm summary and into debounced
 * per-alarm callbacks. Do_Alarm first sets dic_Module[module].alarmSummary.alarm from a pair of
 * model-specific masks. It then tests the bits one at a time. For each bit whose callback is
 * assigned, it updates a signed counter in alarmTimes[module]: the counter is positive while
 * consecutive calls see the bit set and negative while they see it clear. A callback fires only on
 * the call where that run length equals maxAlarmTimes, so each change of state is reported once.
 * The model checks (IsFPGA, IsG3_45W and the others) decide which callback and counter a bit
 * shared between models goes to.
 */
using System.Management;
using System.IO.Ports;
using System.Net.Sockets;

namespace DradaVan
{
    /// <summary>
    /// 光纤激光器协议
    /// </summary>
    public partial class DradaVan
    {
        #region 报警处理
        /// <summary>
        /// Handles one alarm word for one module and returns nothing. Its only effects are the
        /// summary flag in dic_Module, the run counters in alarmTimes and the callbacks it invokes
        /// synchronously in bit order. dic_MachineType, dic_Module and alarmTimes are indexed by
        /// module with no presence check, so they must already hold that module. Every call
        /// advances the counters, so the debounce only counts real readings if the method is called
        /// once per fresh alarm word.
        /// </summary>
        private void Do_Alarm(ModuleEnum module, uint value)
        {
            // 如果此模块是主控,不支持报警功能
            if (module == ModuleEnum.MainCtrlBoard)
                return;

            // 此模块确定要返回报警
            if (dic_MachineType[module] == null)
                return;

            // 判断如果不是错误码全为0,就产生报警信息通知其他相关事件,并且生成报警信息内容
            if (value != 0)
            {
                // Chooses the mask pair by model. FPGA modules split into P24_35W and the other
                // FPGA modules, and non-FPGA modules split into G3_45W, G3_35W and the rest. Each
                // pair gives the summary three states: true if any bit of the first mask is set,
                // false if none of those bits is set but a bit of the second mask is, and null if
                // neither mask matches. The early returns above leave the previous summary
                // untouched.
                if (IsFPGA(module))
                {
                    if (IsFPGA_P24_35W(module))
                    {
                        // Worked example. For value 0x00000001, the bitwise AND with 0xBBE18FBF
                        // gives 1, so the summary becomes true. For value 0x40000000, the top
                        // nibble B is 1011 and lacks bit 30, so the first AND is 0; 0x401E7040
                        // does include bit 30, so the summary becomes false. This summary is set
                        // at once from the current word and is not debounced like the callbacks
                        // further down.
                        if ((value & 0xBBE18FBF) != 0)
                            dic_Module[module].alarmSummary.alarm = true;
                        else if ((value & 0x401E7040) != 0)
                            dic_Module[module].alarmSummary.alarm = false;
                        else
                            dic_Module[module].alarmSummary.alarm = null;
                    }
                    else
                    {
                        // This pair differs from the P24_35W pair in some bits. Take value
                        // 0x00000040. Here 0xBBE78FFF has the low byte FF, so the result is true.
                        // Under the P24_35W masks, the low byte BF lacks bit 6, and 0x401E7040
                        // contains it, so the same word gives false for a P24_35W module.
                        if ((value & 0xBBE78FFF) != 0)
                            dic_Module[module].alarmSummary.alarm = true;
                        else if ((value & 0x40187000) != 0)
                            dic_Module[module].alarmSummary.alarm = false;
                        else
                            dic_Module[module].alarmSummary.alarm = null;
                    }
                }
                else
                {
                    // The G3_45W and G3_35W branches use the identical pair 0x81008F3F and
                    // 0x400070C0, so for the summary these two models give the same result. They
                    // are treated differently only in the per-bit handling below.
                    if (IsG3_45W(module))  
                    {
                        // Example: value 0x00000040. The low byte 3F of the first mask lacks bit
                        // 6, and the low byte C0 of the second mask has it, so a G3_45W module
                        // gets a summary of false for this word.
                        if ((value & 0x81008F3F) != 0)
                            dic_Module[module].alarmSummary.alarm = true;
                        else if ((value & 0x400070C0) != 0)
                            dic_Module[module].alarmSummary.alarm = false;
                        else
                            dic_Module[module].alarmSummary.alarm = null;
                    }
                    else if (IsG3_35W(module))   //G3 35W一体机
                    {
                        // Same masks as the G3_45W branch. Example: value 0x00000100. The nibble F
                        // in 0x8F3F covers bit 8, so the summary becomes true whether the module
                        // is G3_35W or G3_45W.
                        if ((value & 0x81008F3F) != 0)   //产生报警
                            dic_Module[module].alarmSummary.alarm = true;
                        else if ((value & 0x400070C0) != 0)   //取消报警
                            dic_Module[module].alarmSummary.alarm = false;
                        else
                            dic_Module[module].alarmSummary.alarm = null;
                    }
                    else  //除以上机型外，其他为G3 25W光源或其他
                    {
                        // Models not matched above fall through to this pair. Example: value
                        // 0x00000040. The low byte FF of 0x81008FFF includes bit 6, so the summary
                        // is true here, while the G3_35W and G3_45W masks give false for the same
                        // word.
                        if ((value & 0x81008FFF) != 0)
                            dic_Module[module].alarmSummary.alarm = true;
                        else if ((value & 0x40007000) != 0)
                            dic_Module[module].alarmSummary.alarm = false;
                        else
                            dic_Module[module].alarmSummary.alarm = null;
                    }
                }
            }
            else
            {
                // An all-zero word clears the summary to null without testing any mask. The method
                // does not return here: every bit below is then seen as clear, so each subscribed
                // counter moves one step along a clear run.
                dic_Module[module].alarmSummary.alarm = null;
            }

            #region 其他所有报警信息，需要根据不同型号，显示对应报警类型
            // flag is reused for every bit. Each block sets it with a mask test just before the
            // block reads it, so no block sees a stale value from an earlier bit.
            bool flag;
            // Bit 0 tests for the over-voltage alarm on every model. Comparing the masked value
            // with the mask itself is the same as testing for nonzero, because each mask has a
            // single bit set.
            flag = (value & 0x00000001) == 1;
            //H系列 3000A
            if (this.CallBack_Alarm_OverVoltage != null)
            {
                // The counter is touched only while the callback is assigned. With no subscriber,
                // its run state is frozen, and a subscriber added later continues from whatever
                // value it had.
                if (flag)
                {
                    // A set bit after a clear run, or after a counter at zero, restarts the
                    // positive run at 1 rather than adding to a negative value. So the first set
                    // reading after a change always counts as 1.
                    if (this.alarmTimes[module].OverVoltage_Times <= 0)
                    {
                        this.alarmTimes[module].OverVoltage_Times = 1;
                    }
                    else if (this.alarmTimes[module].OverVoltage_Times <= this.maxAlarmTimes)
                    {
                        // The run stops growing once it passes maxAlarmTimes. At maxAlarmTimes the
                        // counter still steps one higher, after which the else-if fails. The value
                        // then rests at maxAlarmTimes + 1, so a long-lasting alarm cannot overflow
                        // the counter.
                        this.alarmTimes[module].OverVoltage_Times++;
                    }
                    // Equality rather than >= makes the true callback fire once per run. Example
                    // with maxAlarmTimes = 3 and four set readings: the counter goes 1, 2, 3
                    // (fires), 4, and then stays at 4. With maxAlarmTimes = 1, the first set
                    // reading fires. With a value below 1, the counter can never equal it, so this
                    // callback never fires.
                    if (this.alarmTimes[module].OverVoltage_Times == this.maxAlarmTimes)
                    {
                        // Invoked synchronously inside Do_Alarm. An exception thrown here stops
                        // the processing of all later bits in this word, and the counters of those
                        // bits do not advance for this call.
                        this.CallBack_Alarm_OverVoltage(module, true);
                    }
                }
                else
                {
                    // The clear branch mirrors the set branch with negative numbers. A counter at
                    // zero or above jumps to -1. A counter at zero that meets a clear bit
                    // therefore starts a clear run, and after maxAlarmTimes clear calls the false
                    // callback fires even if no true was ever reported.
                    if (this.alarmTimes[module].OverVoltage_Times >= 0)
                    {
                        this.alarmTimes[module].OverVoltage_Times = -1;
                    }
                    else if (this.alarmTimes[module].OverVoltage_Times * -1 <= this.maxAlarmTimes)
                    {
                        // The counter is negated so that the run length can be compared with the
                        // positive limit. The clear run rests at -(maxAlarmTimes + 1), mirroring
                        // the set side.
                        this.alarmTimes[module].OverVoltage_Times--;
                    }
                    // Example with maxAlarmTimes = 3: a counter resting at 4 meets three clear
                    // readings and goes -1, -2, -3. On the third reading, -3 * -1 equals 3 and the
                    // false callback fires. A fourth clear reading moves the counter to -4, and it
                    // stays there.
                    if (this.alarmTimes[module].OverVoltage_Times * -1 == this.maxAlarmTimes)
                    {
                        this.CallBack_Alarm_OverVoltage(module, false);
                    }
                }
            }

            //H系列 3000A
            flag = (value & 0x00000002) == 2;
            // Bit 1 goes to the under-voltage callback. It uses the same run scheme with its own
            // UnderVoltage_Times counter, so one alarm's state never affects another's even when
            // both bits change in the same word.
            if (this.CallBack_Alarm_UnderVoltage != null)
            {
                if (flag)
                {
                    if (this.alarmTimes[module].UnderVoltage_Times <= 0)
                    {
                        this.alarmTimes[module].UnderVoltage_Times = 1;
                    }
                    else if (this.alarmTimes[module].UnderVoltage_Times <= this.maxAlarmTimes)
                    {
                        this.alarmTimes[module].UnderVoltage_Times++;
                    }
                    // Example: if bit 0 and bit 1 are both set for maxAlarmTimes consecutive
                    // calls, the over-voltage and under-voltage callbacks both fire during the
                    // same call, in that order.
                    if (this.alarmTimes[module].UnderVoltage_Times == this.maxAlarmTimes)
                    {
                        this.CallBack_Alarm_UnderVoltage(module, true);
                    }
                }
                else
                {
                    if (this.alarmTimes[module].UnderVoltage_Times >= 0)
                    {
                        this.alarmTimes[module].UnderVoltage_Times = -1;
                    }
                    else if (this.alarmTimes[module].UnderVoltage_Times * -1 <= this.maxAlarmTimes)
                    {
                        this.alarmTimes[module].UnderVoltage_Times--;
                    }
                    if (this.alarmTimes[module].UnderVoltage_Times * -1 == this.maxAlarmTimes)
                    {
                        this.CallBack_Alarm_UnderVoltage(module, false);
                    }
                }
            }

            //H系列 3000A
            flag = (value & 0x00000004) == 4;  //4 = 0x00000004，旧协议=64
            // Bit 2 goes to the water-flow callback. Only the mask in the code is tested; the
            // other number in the trailing note is not used anywhere in this method.
            if (this.CallBack_Alarm_WaterFlow != null)
            {
                if (flag)
                {
                    if (this.alarmTimes[module].WaterFlow_Times <= 0)
                    {
                        this.alarmTimes[module].WaterFlow_Times = 1;
                    }
                    else if (this.alarmTimes[module].WaterFlow_Times <= this.maxAlarmTimes)
                    {
                        this.alarmTimes[module].WaterFlow_Times++;
                    }
                    // Example with maxAlarmTimes = 2 and readings set, clear, set, set: the
                    // counter goes 1, -1, 1, 2. The callback fires only on the last reading,
                    // because the single clear reading restarted the run.
                    if (this.alarmTimes[module].WaterFlow_Times == this.maxAlarmTimes)
                    {
                        this.CallBack_Alarm_WaterFlow(module, true);
                    }
                }
                else
                {
                    if (this.alarmTimes[module].WaterFlow_Times >= 0)
                    {
                        this.alarmTimes[module].WaterFlow_Times = -1;
                    }
                    else if (this.alarmTimes[module].WaterFlow_Times * -1 <= this.maxAlarmTimes)
                    {
                        this.alarmTimes[module].WaterFlow_Times--;
                    }
                    if (this.alarmTimes[module].WaterFlow_Times * -1 == this.maxAlarmTimes)
                    {
                        this.CallBack_Alarm_WaterFlow(module, false);
                    }
                }
            }

            //H系列 3000A
            flag = (value & 0x00000008) == 8;  //8=0x00000008 旧协议=128
            // Bit 3 goes to the E_Stop callback for every model, with the same debounce and its
            // own counter.
            if (this.CallBack_Alarm_E_Stop != null)
            {
                if (flag)
                {
                    if (this.alarmTimes[module].E_Stop_Times <= 0)
                    {
                        this.alarmTimes[module].E_Stop_Times = 1;
                    }
                    else if (this.alarmTimes[module].E_Stop_Times <= this.maxAlarmTimes)
                    {
                        this.alarmTimes[module].E_Stop_Times++;
                    }
                    // If maxAlarmTimes changes between calls while a counter rests at its old
                    // limit + 1, the new limit may never be met by equality until the bit changes
                    // state and a new run starts.
                    if (this.alarmTimes[module].E_Stop_Times == this.maxAlarmTimes)
                    {
                        this.CallBack_Alarm_E_Stop(module, true);
                    }
                }
                else
                {
                    if (this.alarmTimes[module].E_Stop_Times >= 0)
                    {
                        this.alarmTimes[module].E_Stop_Times = -1;
                    }
                    else if (this.alarmTimes[module].E_Stop_Times * -1 <= this.maxAlarmTimes)
                    {
                        this.alarmTimes[module].E_Stop_Times--;
                    }
                    if (this.alarmTimes[module].E_Stop_Times * -1 == this.maxAlarmTimes)
                    {
                        this.CallBack_Alarm_E_Stop(module, false);
                    }
                }
            }

            //H系列 3000A
            flag = (value & 0x00000010) == 16;  //16=0x00000010 旧协议=8 
            // Bit 4 goes to the QBH_Miss callback for every model.
            if (this.CallBack_Alarm_QBH_Miss != null)
            {
                if (flag)
                {
                    if (this.alarmTimes[module].QBH_Miss_Times <= 0)
                    {
                        this.alarmTimes[module].QBH_Miss_Times = 1;
                    }
                    else if (this.alarmTimes[module].QBH_Miss_Times <= this.maxAlarmTimes)
                    {
                        this.alarmTimes[module].QBH_Miss_Times++;
                    }
                    if (this.alarmTimes[module].QBH_Miss_Times == this.maxAlarmTimes)
                    {
                        this.CallBack_Alarm_QBH_Miss(module, true);
                    }
                }
                else
                {
                    if (this.alarmTimes[module].QBH_Miss_Times >= 0)
                    {
                        this.alarmTimes[module].QBH_Miss_Times = -1;
                    }
                    else if (this.alarmTimes[module].QBH_Miss_Times * -1 <= this.maxAlarmTimes)
                    {
                        this.alarmTimes[module].QBH_Miss_Times--;
                    }
                    if (this.alarmTimes[module].QBH_Miss_Times * -1 == this.maxAlarmTimes)
                    {
                        this.CallBack_Alarm_QBH_Miss(module, false);
                    }
                }
            }

            //H系列 3000A
            flag = (value & 0x00000020) == 32;  //32=0x00000020 旧协议=32
            // Bit 5 goes to the QBH_Temp_Over callback for every model.
            if (this.CallBack_Alarm_QBH_Temp_Over != null)
            {
                if (flag)
                {
                    if (this.alarmTimes[module].QBH_Temp_Over_Times <= 0)
                    {
                        this.alarmTimes[module].QBH_Temp_Over_Times = 1;
                    }
                    else if (this.alarmTimes[module].QBH_Temp_Over_Times <= this.maxAlarmTimes)
                    {
                        this.alarmTimes[module].QBH_Temp_Over_Times++;
                    }
                    // Example with maxAlarmTimes = 5: the true callback fires on the fifth
                    // consecutive call with bit 5 set, and not again until at least five clear
                    // calls have reported false.
                    if (this.alarmTimes[module].QBH_Temp_Over_Times == this.maxAlarmTimes)
                    {
                        this.CallBack_Alarm_QBH_Temp_Over(module, true);
                    }
                }
                else
                {
                    if (this.alarmTimes[module].QBH_Temp_Over_Times >= 0)
                    {
                        this.alarmTimes[module].QBH_Temp_Over_Times = -1;
                    }
                    else if (this.alarmTimes[module].QBH_Temp_Over_Times * -1 <= this.maxAlarmTimes)
                    {
                        this.alarmTimes[module].QBH_Temp_Over_Times--;
                    }
                    if (this.alarmTimes[module].QBH_Temp_Over_Times * -1 == this.maxAlarmTimes)
                    {
                        this.CallBack_Alarm_QBH_Temp_Over(module, false);
                    }
                }
            }

            //注意：【3000A 04H 45W】需屏蔽 该报警，根据界面显示要求实现
            //其他机型（040V、030W、50W、70W、110W）仍显示该报警，根据界面显示要求实现
            if (!IsG3_45W(module))
            {
                //G4系列 3000A
                flag = (value & 0x00000040) == 64;  //64=0x00000040 旧协议=4
                // Bit 6 goes to EWBT_Over, but the enclosing check skips the whole block for
                // G3_45W modules. For those modules the counter is frozen and no callback is made
                // whatever bit 6 holds.
                if (this.CallBack_Alarm_EWBT_Over != null)
                {
                    if (flag)
                    {
                        if (this.alarmTimes[module].EWBT_Over_Times <= 0)
                        {
                            this.alarmTimes[module].EWBT_Over_Times = 1;
                        }
                        else if (this.alarmTimes[module].EWBT_Over_Times <= this.maxAlarmTimes)
                        {
                            this.alarmTimes[module].EWBT_Over_Times++;
                        }
                        // Fires once when the run reaches the limit. The summary for the same word
                        // was already set above, so the callback sees a summary that reflects the
                        // current word, not the debounced state.
                        if (this.alarmTimes[module].EWBT_Over_Times == this.maxAlarmTimes)
                        {
                            this.CallBack_Alarm_EWBT_Over(module, true);
                        }
                    }
                    else
                    {
                        if (this.alarmTimes[module].EWBT_Over_Times >= 0)
                        {
                            this.alarmTimes[module].EWBT_Over_Times = -1;
                        }
                        else if (this.alarmTimes[module].EWBT_Over_Times * -1 <= this.maxAlarmTimes)
                        {
                            this.alarmTimes[module].EWBT_Over_Times--;
                        }
                        if (this.alarmTimes[module].EWBT_Over_Times * -1 == this.maxAlarmTimes)
                        {
                            this.CallBack_Alarm_EWBT_Over(module, false);
                        }
                    }
                }
            }

            // Bit 7 is computed once, before the model split, because both branches read it.
            // Non-FPGA modules route it to OWBT_Over. FPGA modules route it to the outage callback
            // with the separate Outage_3000B_Times counter.
            flag = (value & 0x00000080) == 128;  //128=0x00000080 旧协议=64  【都是这样的】
            if (!IsFPGA(module))
            {
                if (this.CallBack_Alarm_OWBT_Over != null)
                {
                    if (flag)
                    {
                        if (this.alarmTimes[module].OWBT_Over_Times <= 0)
                        {
                            this.alarmTimes[module].OWBT_Over_Times = 1;
                        }
                        else if (this.alarmTimes[module].OWBT_Over_Times <= this.maxAlarmTimes)
                        {
                            this.alarmTimes[module].OWBT_Over_Times++;
                        }
                        if (this.alarmTimes[module].OWBT_Over_Times == this.maxAlarmTimes)
                        {
                            // For non-FPGA modules only. The Outage counter is never touched on
                            // this path, so switching a module's model type later starts the other
                            // counter from whatever value it held.
                            this.CallBack_Alarm_OWBT_Over(module, true);
                        }
                    }
                    else
                    {
                        if (this.alarmTimes[module].OWBT_Over_Times >= 0)
                        {
                            this.alarmTimes[module].OWBT_Over_Times = -1;
                        }
                        else if (this.alarmTimes[module].OWBT_Over_Times * -1 <= this.maxAlarmTimes)
                        {
                            this.alarmTimes[module].OWBT_Over_Times--;
                        }
                        if (this.alarmTimes[module].OWBT_Over_Times * -1 == this.maxAlarmTimes)
                        {
                            this.CallBack_Alarm_OWBT_Over(module, false);
                        }
                    }
                }
            }
            else   //FPGA报警信息
            {
                //3000B 掉电记录
                if (this.CallBack_Alarm_Outage != null)
                {
                    // FPGA modules use bit 7 here for the outage callback instead of OWBT_Over,
                    // with the same run rules.
                    if (flag)
                    {
                        if (this.alarmTimes[module].Outage_3000B_Times <= 0)
                        {
                            this.alarmTimes[module].Outage_3000B_Times = 1;
                        }
                        else if (this.alarmTimes[module].Outage_3000B_Times <= this.maxAlarmTimes)
                        {
                            this.alarmTimes[module].Outage_3000B_Times++;
                        }
                        if (this.alarmTimes[module].Outage_3000B_Times == this.maxAlarmTimes)
                        {
                            // Example with maxAlarmTimes = 3: three consecutive words with
                            // 0x00000080 set on an FPGA module call CallBack_Alarm_Outage(module,
                            // true) once, on the third word.
                            this.CallBack_Alarm_Outage(module, true);
                        }
                    }
                    else
                    {
                        if (this.alarmTimes[module].Outage_3000B_Times >= 0)
                        {
                            this.alarmTimes[module].Outage_3000B_Times = -1;
                        }
                        else if (this.alarmTimes[module].Outage_3000B_Times * -1 <= this.maxAlarmTimes)
                        {
                            this.alarmTimes[module].Outage_3000B_Times--;
                        }
                        if (this.alarmTimes[module].Outage_3000B_Times * -1 == this.maxAlarmTimes)
                        {
                            this.CallBack_Alarm_Outage(module, false);
                        }
                    }
                }
            }

            // Bit 8 goes to the Alarm_I callback for every model, with the counter Pump_I_Times.
            flag = (value & 0x00000100) == 256;  // 256=0x00000100  旧协议=256(Pump_I_Times)
            // Like every block, the null check guards both the counter update and the call, so an
            // unassigned delegate is never invoked.
            if (this.CallBack_Alarm_I != null)
            {
                if (flag)
                {
                    if (this.alarmTimes[module].Pump_I_Times <= 0)
                    {
                        this.alarmTimes[module].Pump_I_Times = 1;
                    }
                    else if (this.alarmTimes[module].Pump_I_Times <= this.maxAlarmTimes)
                    {
                        this.alarmTimes[module].Pump_I_Times++;
                    }
                    if (this.alarmTimes[module].Pump_I_Times == this.maxAlarmTimes)
                    {
                        this.CallBack_Alarm_I(module, true);
                    }
                }
                else
                {
                    if (this.alarmTimes[module].Pump_I_Times >= 0)
                    {
                        this.alarmTimes[module].Pump_I_Times = -1;
                    }
                    else if (this.alarmTimes[module].Pump_I_Times * -1 <= this.maxAlarmTimes)
                    {
                        this.alarmTimes[module].Pump_I_Times--;
                    }
                    if (this.alarmTimes[module].Pump_I_Times * -1 == this.maxAlarmTimes)
                    {
                        this.CallBack_Alarm_I(module, false);
                    }
                }
            }

            //3000C  04J 25W (包体温度报警，123环出光报警)
            if (!(!IsFPGA(module) && !IsG3_25W(module) && !IsG3_35W(module)) || IsG3_45W(module))
            {
                // The condition above reduces, by De Morgan's law, to IsFPGA || IsG3_25W ||
                // IsG3_35W || IsG3_45W. Those modules send bit 9 to PumpT_Second; all others send
                // it to Alarm_T. Example: a G3_35W module with bit 9 set calls
                // CallBack_Alarm_PumpT_Second, and its Pump_T_Times counter is left alone.
                flag = (value & 0x00000200) == 512;  //512=0x00000200  旧协议=512
                if (this.CallBack_Alarm_PumpT_Second != null)
                {
                    if (flag)
                    {
                        if (this.alarmTimes[module].PumpT_Second_3000C_Times <= 0)
                        {
                            this.alarmTimes[module].PumpT_Second_3000C_Times = 1;
                        }
                        else if (this.alarmTimes[module].PumpT_Second_3000C_Times <= this.maxAlarmTimes)
                        {
                            this.alarmTimes[module].PumpT_Second_3000C_Times++;
                        }
                        // Counter PumpT_Second_3000C_Times is separate from Pump_T_Times, so the
                        // two routes for bit 9 never share run state.
                        if (this.alarmTimes[module].PumpT_Second_3000C_Times == this.maxAlarmTimes)
                        {
                            this.CallBack_Alarm_PumpT_Second(module, true);
                        }
                    }
                    else
                    {
                        if (this.alarmTimes[module].PumpT_Second_3000C_Times >= 0)
                        {
                            this.alarmTimes[module].PumpT_Second_3000C_Times = -1;
                        }
                        else if (this.alarmTimes[module].PumpT_Second_3000C_Times * -1 <= this.maxAlarmTimes)
                        {
                            this.alarmTimes[module].PumpT_Second_3000C_Times--;
                        }
                        if (this.alarmTimes[module].PumpT_Second_3000C_Times * -1 == this.maxAlarmTimes)
                        {
                            this.CallBack_Alarm_PumpT_Second(module, false);
                        }
                    }
                }
            }
            else
            {   //3000C 
                // Only modules that fail all four model checks reach this branch, and they report
                // bit 9 through the Alarm_T callback.
                flag = (value & 0x00000200) == 512;  // 512=0x00000200  旧协议=512(Pump_T_Times)
                if (this.CallBack_Alarm_T != null)
                {
                    if (flag)
                    {
                        if (this.alarmTimes[module].Pump_T_Times <= 0)
                        {
                            this.alarmTimes[module].Pump_T_Times = 1;
                        }
                        else if (this.alarmTimes[module].Pump_T_Times <= this.maxAlarmTimes)
                        {
                            this.alarmTimes[module].Pump_T_Times++;
                        }
                        if (this.alarmTimes[module].Pump_T_Times == this.maxAlarmTimes)
                        {
                            this.CallBack_Alarm_T(module, true);
                        }
                    }
                    else
                    {
                        if (this.alarmTimes[module].Pump_T_Times >= 0)
                        {
                            this.alarmTimes[module].Pump_T_Times = -1;
                        }
                        else if (this.alarmTimes[module].Pump_T_Times * -1 <= this.maxAlarmTimes)
                        {
                            this.alarmTimes[module].Pump_T_Times--;
                        }
                        if (this.alarmTimes[module].Pump_T_Times * -1 == this.maxAlarmTimes)
                        {
                            this.CallBack_Alarm_T(module, false);
                        }
                    }
                }
            }

            //3000B PD报警
            if (IsFPGA(module))
            {
                // On FPGA modules, bit 10 goes to the shared PD callback using counter slot 0.
                flag = (value & 0x00000400) == 1024;  //1024=0x00000400  旧协议=1024
                if (this.CallBack_Alarm_PD != null)
                {
                    // index selects both the counter slot in PD_3000B_Times and the number passed
                    // to the callback (index + 1), so each slot stays paired with one reported
                    // number. Here slot 0 is reported as 1. Because slot 7 is used further down,
                    // the array must hold at least eight elements, or indexing throws.
                    int index = 0;
                    if (flag)
                    {
                        if (this.alarmTimes[module].PD_3000B_Times[index] <= 0)
                        {
                            this.alarmTimes[module].PD_3000B_Times[index] = 1;
                        }
                        else if (this.alarmTimes[module].PD_3000B_Times[index] <= this.maxAlarmTimes)
                        {
                            this.alarmTimes[module].PD_3000B_Times[index]++;
                        }
                        if (this.alarmTimes[module].PD_3000B_Times[index] == this.maxAlarmTimes)
                        {
                            // The PD callback takes the extra slot number. Bits 10, 11, 23, 24, 25
                            // and 26 all go through this one delegate, so a subscriber must use
                            // that number to tell them apart.
                            this.CallBack_Alarm_PD(module, index + 1, true);
                        }
                    }
                    else
                    {
                        if (this.alarmTimes[module].PD_3000B_Times[index] >= 0)
                        {
                            this.alarmTimes[module].PD_3000B_Times[index] = -1;
                        }
                        else if (this.alarmTimes[module].PD_3000B_Times[index] * -1 <= this.maxAlarmTimes)
                        {
                            this.alarmTimes[module].PD_3000B_Times[index]--;
                        }
                        if (this.alarmTimes[module].PD_3000B_Times[index] * -1 == this.maxAlarmTimes)
                        {
                            this.CallBack_Alarm_PD(module, index + 1, false);
                        }
                    }
                }
            }
            else
            {
                // Non-FPGA modules report bit 10 through the ForwardLight callback instead, with
                // the ForwardLight_Times counter.
                flag = (value & 0x00000400) == 1024;  //1024=0x00000400  旧协议=1024
                if (this.CallBack_Alarm_ForwardLight != null)
                {
                    if (flag)
                    {
                        if (this.alarmTimes[module].ForwardLight_Times <= 0)
                        {
                            this.alarmTimes[module].ForwardLight_Times = 1;
                        }
                        else if (this.alarmTimes[module].ForwardLight_Times <= this.maxAlarmTimes)
                        {
                            this.alarmTimes[module].ForwardLight_Times++;
                        }
                        if (this.alarmTimes[module].ForwardLight_Times == this.maxAlarmTimes)
                        {
                            this.CallBack_Alarm_ForwardLight(module, true);
                        }
                    }
                    else
                    {
                        if (this.alarmTimes[module].ForwardLight_Times >= 0)
                        {
                            this.alarmTimes[module].ForwardLight_Times = -1;
                        }
                        else if (this.alarmTimes[module].ForwardLight_Times * -1 <= this.maxAlarmTimes)
                        {
                            this.alarmTimes[module].ForwardLight_Times--;
                        }
                        if (this.alarmTimes[module].ForwardLight_Times * -1 == this.maxAlarmTimes)
                        {
                            this.CallBack_Alarm_ForwardLight(module, false);
                        }
                    }
                }
            }

            //3000B PD报警
            if (IsFPGA(module))
            {
                // On FPGA modules, bit 11 goes to the PD callback using slot 1.
                flag = (value & 0x00000800) == 2048;  //2048=0x00000800 旧协议=2048
                if (this.CallBack_Alarm_PD != null)
                {
                    // Slot 1 is reported to the callback as number 2.
                    int index = 1;
                    if (flag)
                    {
                        if (this.alarmTimes[module].PD_3000B_Times[index] <= 0)
                        {
                            this.alarmTimes[module].PD_3000B_Times[index] = 1;
                        }
                        else if (this.alarmTimes[module].PD_3000B_Times[index] <= this.maxAlarmTimes)
                        {
                            this.alarmTimes[module].PD_3000B_Times[index]++;
                        }
                        if (this.alarmTimes[module].PD_3000B_Times[index] == this.maxAlarmTimes)
                        {
                            this.CallBack_Alarm_PD(module, index + 1, true);
                        }
                    }
                    else
                    {
                        if (this.alarmTimes[module].PD_3000B_Times[index] >= 0)
                        {
                            this.alarmTimes[module].PD_3000B_Times[index] = -1;
                        }
                        else if (this.alarmTimes[module].PD_3000B_Times[index] * -1 <= this.maxAlarmTimes)
                        {
                            this.alarmTimes[module].PD_3000B_Times[index]--;
                        }
                        if (this.alarmTimes[module].PD_3000B_Times[index] * -1 == this.maxAlarmTimes)
                        {
                            this.CallBack_Alarm_PD(module, index + 1, false);
                        }
                    }
                }
            }
            else
            {
                // Non-FPGA modules report bit 11 through the ReturnLight callback with their own
                // counter.
                flag = (value & 0x00000800) == 2048;  //2048=0x00000800 旧协议=2048
                if (this.CallBack_Alarm_ReturnLight != null)
                {
                    if (flag)
                    {
                        if (this.alarmTimes[module].ReturnLight_Times <= 0)
                        {
                            this.alarmTimes[module].ReturnLight_Times = 1;
                        }
                        else if (this.alarmTimes[module].ReturnLight_Times <= this.maxAlarmTimes)
                        {
                            this.alarmTimes[module].ReturnLight_Times++;
                        }
                        if (this.alarmTimes[module].ReturnLight_Times == this.maxAlarmTimes)
                        {
                            this.CallBack_Alarm_ReturnLight(module, true);
                        }
                    }
                    else
                    {
                        if (this.alarmTimes[module].ReturnLight_Times >= 0)
                        {
                            this.alarmTimes[module].ReturnLight_Times = -1;
                        }
                        else if (this.alarmTimes[module].ReturnLight_Times * -1 <= this.maxAlarmTimes)
                        {
                            this.alarmTimes[module].ReturnLight_Times--;
                        }
                        if (this.alarmTimes[module].ReturnLight_Times * -1 == this.maxAlarmTimes)
                        {
                            this.CallBack_Alarm_ReturnLight(module, false);
                        }
                    }
                }
            }

            //注意：【3000A 04H 45W】需屏蔽 该报警，根据界面显示要求实现
            //其他机型（040V、030W、50W、70W、110W）仍显示该报警，根据界面显示要求实现
            if (!IsG3_45W(module))
            {
                // Bit 12 goes to OMT_Over and, like bit 6, is skipped entirely for G3_45W modules,
                // whose counter then never moves.
                flag = (value & 0x00001000) == 4096;  //4096=0x00001000 旧协议=16
                if (this.CallBack_Alarm_OMT_Over != null)
                {
                    if (flag)
                    {
                        if (this.alarmTimes[module].OMT_Over_Times <= 0)
                        {
                            this.alarmTimes[module].OMT_Over_Times = 1;
                        }
                        else if (this.alarmTimes[module].OMT_Over_Times <= this.maxAlarmTimes)
                        {
                            this.alarmTimes[module].OMT_Over_Times++;
                        }
                        // Example with maxAlarmTimes = 2: two consecutive words with 0x00001000
                        // set on a non-G3_45W module fire the true callback on the second word.
                        if (this.alarmTimes[module].OMT_Over_Times == this.maxAlarmTimes)
                        {
                            this.CallBack_Alarm_OMT_Over(module, true);
                        }
                    }
                    else
                    {
                        if (this.alarmTimes[module].OMT_Over_Times >= 0)
                        {
                            this.alarmTimes[module].OMT_Over_Times = -1;
                        }
                        else if (this.alarmTimes[module].OMT_Over_Times * -1 <= this.maxAlarmTimes)
                        {
                            this.alarmTimes[module].OMT_Over_Times--;
                        }
                        if (this.alarmTimes[module].OMT_Over_Times * -1 == this.maxAlarmTimes)
                        {
                            this.CallBack_Alarm_OMT_Over(module, false);
                        }
                    }
                }
            }

            //注意：【3000A 04H 45W】需屏蔽 该报警，根据界面显示要求实现
            //其他机型（040V、030W、50W、70W、110W）仍显示该报警，根据界面显示要求实现
            if (!IsG3_45W(module))
            {
                // Bit 13 goes to OMH_Over for every model except G3_45W. The else branch gives
                // G3_45W a different bit instead.
                flag = (value & 0x00002000) == 8192;  //8192=0x00002000 旧协议=32
                if (this.CallBack_Alarm_OMH_Over != null)
                {
                    if (flag)
                    {
                        if (this.alarmTimes[module].OMH_Over_Times <= 0)
                        {
                            this.alarmTimes[module].OMH_Over_Times = 1;
                        }
                        else if (this.alarmTimes[module].OMH_Over_Times <= this.maxAlarmTimes)
                        {
                            this.alarmTimes[module].OMH_Over_Times++;
                        }
                        if (this.alarmTimes[module].OMH_Over_Times == this.maxAlarmTimes)
                        {
                            // The callback fires once per run. Afterwards the counter rests at
                            // maxAlarmTimes + 1 until bit 13 clears.
                            this.CallBack_Alarm_OMH_Over(module, true);
                        }
                    }
                    else
                    {
                        if (this.alarmTimes[module].OMH_Over_Times >= 0)    
                        {
                            this.alarmTimes[module].OMH_Over_Times = -1;
                        }
                        else if (this.alarmTimes[module].OMH_Over_Times * -1 <= this.maxAlarmTimes)
                        {
                            this.alarmTimes[module].OMH_Over_Times--;
                        }
                        if (this.alarmTimes[module].OMH_Over_Times * -1 == this.maxAlarmTimes)
                        {
                            this.CallBack_Alarm_OMH_Over(module, false);
                        }
                    }
                }
            }
            else  //报警信息，仅注明ERROR_23: POWER_SUPPLY_ERROR.
            {
                // G3_45W modules test bit 22 here for the PowerSupply callback, in place of
                // OMH_Over. The same bit 22 is tested again in the FPGA block below for Power_DC
                // with a separate counter, so a module passing both checks would update both
                // counters from one bit.
                flag = (value & 0x00400000) == 4194304; //4194304=0x00400000
                if (this.CallBack_Alarm_PowerSupply != null)
                {
                    if (flag)
                    {
                        if (this.alarmTimes[module].PowerSupply_Times <= 0)
                        {
                            this.alarmTimes[module].PowerSupply_Times = 1;
                        }
                        else if (this.alarmTimes[module].PowerSupply_Times <= this.maxAlarmTimes)
                        {
                            this.alarmTimes[module].PowerSupply_Times++;
                        }
                        if (this.alarmTimes[module].PowerSupply_Times == this.maxAlarmTimes)
                        {
                            // Example with maxAlarmTimes = 3: a G3_45W module reporting 0x00400000
                            // on three consecutive calls gets CallBack_Alarm_PowerSupply(module,
                            // true) on the third call.
                            this.CallBack_Alarm_PowerSupply(module, true);
                        }
                    }
                    else
                    {
                        if (this.alarmTimes[module].PowerSupply_Times >= 0)
                        {
                            this.alarmTimes[module].PowerSupply_Times = -1;
                        }
                        else if (this.alarmTimes[module].PowerSupply_Times * -1 <= this.maxAlarmTimes)
                        {
                            this.alarmTimes[module].PowerSupply_Times--;
                        }
                        if (this.alarmTimes[module].PowerSupply_Times * -1 == this.maxAlarmTimes)
                        {
                            this.CallBack_Alarm_PowerSupply(module, false);
                        }
                    }
                }
            }

            // Bit 14 goes to the RedCurr callback for every model.
            flag = (value & 0x00004000) == 16384;  //16384=0x00004000 旧协议=16384  【都是这样的】
            if (this.CallBack_Alarm_RedCurr != null)
            {
                if (flag)
                {
                    if (this.alarmTimes[module].RedCurr_Times <= 0)
                    {
                        this.alarmTimes[module].RedCurr_Times = 1;
                    }
                    else if(this.alarmTimes[module].RedCurr_Times <= this.maxAlarmTimes)
                    {
                        this.alarmTimes[module].RedCurr_Times++;
                    }
                    // Same rule as the other blocks: the callback fires only when the run of set
                    // readings equals maxAlarmTimes exactly.
                    if (this.alarmTimes[module].RedCurr_Times == this.maxAlarmTimes)
                    {
                        this.CallBack_Alarm_RedCurr(module, true);
                    }
                }
                else
                {
                    if (this.alarmTimes[module].RedCurr_Times >= 0)
                    {
                        this.alarmTimes[module].RedCurr_Times = -1;
                    }
                    else if (this.alarmTimes[module].RedCurr_Times * -1 <= this.maxAlarmTimes)
                    {
                        this.alarmTimes[module].RedCurr_Times--;
                    }
                    if (this.alarmTimes[module].RedCurr_Times * -1 == this.maxAlarmTimes)
                    {
                        this.CallBack_Alarm_RedCurr(module, false);
                    }
                }
            }

            // Bit 30 goes to the RTC warning callback for every model. Bit 30 also decides the
            // summary, sitting in the second mask of every pair, so on its own it gives a summary
            // of false.
            flag = (value & 0x40000000) == 1073741824;  //1073741824=0x40000000   旧协议=1073741824  【都是这样的】
            if (this.CallBack_Warning_RTC != null)
            {
                if (flag)
                {
                    if (this.alarmTimes[module].RTC_Warning_Times <= 0)
                    {
                        this.alarmTimes[module].RTC_Warning_Times = 1;
                    }
                    else if (this.alarmTimes[module].RTC_Warning_Times <= this.maxAlarmTimes)
                    {
                        this.alarmTimes[module].RTC_Warning_Times++;
                    }
                    if (this.alarmTimes[module].RTC_Warning_Times == this.maxAlarmTimes)
                    {
                        // This is the only warning-style callback here, yet it uses the same run
                        // counting, so it reports once per state change like the alarms.
                        this.CallBack_Warning_RTC(module, true);
                    }
                }
                else
                {
                    if (this.alarmTimes[module].RTC_Warning_Times >= 0)
                    {
                        this.alarmTimes[module].RTC_Warning_Times = -1;
                    }
                    else if (this.alarmTimes[module].RTC_Warning_Times * -1 <= this.maxAlarmTimes)
                    {
                        this.alarmTimes[module].RTC_Warning_Times--;
                    }
                    if (this.alarmTimes[module].RTC_Warning_Times * -1 == this.maxAlarmTimes)
                    {
                        this.CallBack_Warning_RTC(module, false);
                    }
                }
            }

            // Bit 31 goes to the LowTemp callback for every model. The literal 2147483648 does not
            // fit in int, so C# types it as uint, and the comparison with the masked uint value is
            // exact.
            flag = (value & 0x80000000) == 2147483648;  // 2147483648=0x80000000    旧协议=32768
            if (this.CallBack_Alarm_LowTemp != null)
            {
                if (flag)
                {
                    if (this.alarmTimes[module].LowTemp_Times <= 0)
                    {
                        this.alarmTimes[module].LowTemp_Times = 1;
                    }
                    else if (this.alarmTimes[module].LowTemp_Times <= this.maxAlarmTimes)
                    {
                        this.alarmTimes[module].LowTemp_Times++;
                    }
                    if (this.alarmTimes[module].LowTemp_Times == this.maxAlarmTimes)
                    {
                        // Example: with maxAlarmTimes = 4 and bit 31 set on four consecutive
                        // calls, the LowTemp callback fires with true on the fourth call.
                        this.CallBack_Alarm_LowTemp(module, true);
                    }
                }
                else
                {
                    if (this.alarmTimes[module].LowTemp_Times >= 0)
                    {
                        this.alarmTimes[module].LowTemp_Times = -1;
                    }
                    else if (this.alarmTimes[module].LowTemp_Times * -1 <= this.maxAlarmTimes)
                    {
                        this.alarmTimes[module].LowTemp_Times--;
                    }
                    if (this.alarmTimes[module].LowTemp_Times * -1 == this.maxAlarmTimes)
                    {
                        this.CallBack_Alarm_LowTemp(module, false);
                    }
                }
            }

            // IsG3 is called without the module, so this gate does not depend on which module is
            // being handled. Bit 15 then goes to PMOS. FPGA modules also read bit 15 for CPST1
            // further down, so a module passing both checks updates both counters from the same
            // bit.
            if (IsG3())
            {
                flag = (value & 0x00008000) == 32768;  //32768=0x00008000 旧协议=128
                if (this.CallBack_Alarm_PMOS != null)
                {
                    if (flag)
                    {
                        if (this.alarmTimes[module].PMOS_Times <= 0)
                        {
                            this.alarmTimes[module].PMOS_Times = 1;
                        }
                        else if (this.alarmTimes[module].PMOS_Times <= this.maxAlarmTimes)
                        {
                            this.alarmTimes[module].PMOS_Times++;
                        }
                        // The PMOS counter is kept per module even though the gate above is not,
                        // so each module still debounces bit 15 separately.
                        if (this.alarmTimes[module].PMOS_Times == this.maxAlarmTimes)
                        {
                            this.CallBack_Alarm_PMOS(module, true);
                        }
                    }
                    else
                    {
                        if (this.alarmTimes[module].PMOS_Times >= 0)
                        {
                            this.alarmTimes[module].PMOS_Times = -1;
                        }
                        else if (this.alarmTimes[module].PMOS_Times * -1 <= this.maxAlarmTimes)
                        {
                            this.alarmTimes[module].PMOS_Times--;
                        }
                        if (this.alarmTimes[module].PMOS_Times * -1 == this.maxAlarmTimes)
                        {
                            this.CallBack_Alarm_PMOS(module, false);
                        }
                    }
                }
            }

            //G3 25W和35W只有精简版功率检测功能才会出现此报警内容
            if (IsG3_25W_Simplify_PowerMonitor(module) || IsG3_35W_Simplify_PowerMonitor(module))
            {
                // Bit 24 goes to UltraStrongReturnLight only for G3 25W or 35W modules for which
                // the simplified power-monitor checks return true. The FPGA block reuses bit 24
                // for PD slot 7.
                flag = (value & 0x01000000) == 16777216;  //16777216=0x01000000 旧协议=16777216  【都是这样的】
                if (this.CallBack_Alarm_UltraStrongReturnLight != null)
                {
                    if (flag)
                    {
                        if (this.alarmTimes[module].UltraStrongReturnLight_Times <= 0)
                        {
                            this.alarmTimes[module].UltraStrongReturnLight_Times = 1;
                        }
                        else if (this.alarmTimes[module].UltraStrongReturnLight_Times <= this.maxAlarmTimes)
                        {
                            this.alarmTimes[module].UltraStrongReturnLight_Times++;
                        }
                        if (this.alarmTimes[module].UltraStrongReturnLight_Times == this.maxAlarmTimes)
                        {
                            // Example with maxAlarmTimes = 2: a qualifying module reporting
                            // 0x01000000 on two consecutive calls fires the true callback on the
                            // second call.
                            this.CallBack_Alarm_UltraStrongReturnLight(module, true);
                        }
                    }
                    else
                    {
                        if (this.alarmTimes[module].UltraStrongReturnLight_Times >= 0)
                        {
                            this.alarmTimes[module].UltraStrongReturnLight_Times = -1;
                        }
                        else if (this.alarmTimes[module].UltraStrongReturnLight_Times * -1 <= this.maxAlarmTimes)
                        {
                            this.alarmTimes[module].UltraStrongReturnLight_Times--;
                        }
                        if (this.alarmTimes[module].UltraStrongReturnLight_Times * -1 == this.maxAlarmTimes)
                        {
                            this.CallBack_Alarm_UltraStrongReturnLight(module, false);
                        }
                    }
                }
            }

            // The FPGA-only bits that follow are split across two separate if blocks, but both
            // test the same IsFPGA condition, so an FPGA module runs both.
            if (IsFPGA(module))
            {
                //3000A 发生过温时freq分量为70%
                flag = (value & 0x08000000) == 134217728;  //134217728=0x08000000 
                // Bit 27 goes to the CouplerT callback on FPGA modules, with counter
                // CouplerT_3000A_Times.
                if (this.CallBack_Alarm_CouplerT != null)
                {
                    if (flag)
                    {
                        if (this.alarmTimes[module].CouplerT_3000A_Times <= 0)
                        {
                            this.alarmTimes[module].CouplerT_3000A_Times = 1;
                        }
                        else if (this.alarmTimes[module].CouplerT_3000A_Times <= this.maxAlarmTimes)
                        {
                            this.alarmTimes[module].CouplerT_3000A_Times++;
                        }
                        if (this.alarmTimes[module].CouplerT_3000A_Times == this.maxAlarmTimes)
                        {
                            // Fires once per set run. The counter then rests at maxAlarmTimes + 1
                            // while bit 27 stays set.
                            this.CallBack_Alarm_CouplerT(module, true);
                        }
                    }
                    else
                    {
                        if (this.alarmTimes[module].CouplerT_3000A_Times >= 0)
                        {
                            this.alarmTimes[module].CouplerT_3000A_Times = -1;
                        }
                        else if (this.alarmTimes[module].CouplerT_3000A_Times * -1 <= this.maxAlarmTimes)
                        {
                            this.alarmTimes[module].CouplerT_3000A_Times--;
                        }
                        if (this.alarmTimes[module].CouplerT_3000A_Times * -1 == this.maxAlarmTimes)
                        {
                            this.CallBack_Alarm_CouplerT(module, false);
                        }
                    }
                }
            }

            // The rest of the FPGA bits run in ascending bit order from 15 to 29, except bit 27,
            // which was handled above. They are tested in this order, so within one word the
            // callbacks fire in this same sequence.
            if (IsFPGA(module))
            {
                // On FPGA modules, bit 15 goes to CPST1. The same bit feeds PMOS when IsG3 is
                // true, each with its own counter.
                flag = (value & 0x00008000) == 32768;  //32768=0x00008000 旧协议=128
                if (this.CallBack_Alarm_CPST1 != null)
                {
                    if (flag)
                    {
                        if (this.alarmTimes[module].CPST1_3000C_Times <= 0)
                        {
                            this.alarmTimes[module].CPST1_3000C_Times = 1;
                        }
                        else if (this.alarmTimes[module].CPST1_3000C_Times <= this.maxAlarmTimes)
                        {
                            this.alarmTimes[module].CPST1_3000C_Times++;
                        }
                        if (this.alarmTimes[module].CPST1_3000C_Times == this.maxAlarmTimes)
                        {
                            this.CallBack_Alarm_CPST1(module, true);
                        }
                    }
                    else
                    {
                        if (this.alarmTimes[module].CPST1_3000C_Times >= 0)
                        {
                            this.alarmTimes[module].CPST1_3000C_Times = -1;
                        }
                        else if (this.alarmTimes[module].CPST1_3000C_Times * -1 <= this.maxAlarmTimes)
                        {
                            this.alarmTimes[module].CPST1_3000C_Times--;
                        }
                        if (this.alarmTimes[module].CPST1_3000C_Times * -1 == this.maxAlarmTimes)
                        {
                            this.CallBack_Alarm_CPST1(module, false);
                        }
                    }
                }

                // Bit 16 goes to CPST2 on FPGA modules.
                flag = (value & 0x00010000) == 65536;  //65536=0x00010000 旧协议=512
                if (this.CallBack_Alarm_CPST2 != null)
                {
                    if (flag)
                    {
                        if (this.alarmTimes[module].CPST2_3000C_Times <= 0)
                        {
                            this.alarmTimes[module].CPST2_3000C_Times = 1;
                        }
                        else if (this.alarmTimes[module].CPST2_3000C_Times <= this.maxAlarmTimes)
                        {
                            this.alarmTimes[module].CPST2_3000C_Times++;
                        }
                        // Example with maxAlarmTimes = 3: bits 15 and 16 set together for three
                        // calls fire CPST1 and then CPST2, both on the third call.
                        if (this.alarmTimes[module].CPST2_3000C_Times == this.maxAlarmTimes)
                        {
                            this.CallBack_Alarm_CPST2(module, true);
                        }
                    }
                    else
                    {
                        if (this.alarmTimes[module].CPST2_3000C_Times >= 0)
                        {
                            this.alarmTimes[module].CPST2_3000C_Times = -1;
                        }
                        else if (this.alarmTimes[module].CPST2_3000C_Times * -1 <= this.maxAlarmTimes)
                        {
                            this.alarmTimes[module].CPST2_3000C_Times--;
                        }
                        if (this.alarmTimes[module].CPST2_3000C_Times * -1 == this.maxAlarmTimes)
                        {
                            this.CallBack_Alarm_CPST2(module, false);
                        }
                    }
                }

                // Bit 17 goes to WBT_First on FPGA modules.
                flag = (value & 0x00020000) == 131072;  //131072=0x00020000 旧协议=4
                if (this.CallBack_Alarm_WBT_First != null)
                {
                    if (flag)
                    {
                        if (this.alarmTimes[module].WBT_First_3000C_Times <= 0)
                        {
                            this.alarmTimes[module].WBT_First_3000C_Times = 1;
                        }
                        else if (this.alarmTimes[module].WBT_First_3000C_Times <= this.maxAlarmTimes)
                        {
                            this.alarmTimes[module].WBT_First_3000C_Times++;
                        }
                        if (this.alarmTimes[module].WBT_First_3000C_Times == this.maxAlarmTimes)
                        {
                            this.CallBack_Alarm_WBT_First(module, true);
                        }
                    }
                    else
                    {
                        if (this.alarmTimes[module].WBT_First_3000C_Times >= 0)
                        {
                            this.alarmTimes[module].WBT_First_3000C_Times = -1;
                        }
                        else if (this.alarmTimes[module].WBT_First_3000C_Times * -1 <= this.maxAlarmTimes)
                        {
                            this.alarmTimes[module].WBT_First_3000C_Times--;
                        }
                        if (this.alarmTimes[module].WBT_First_3000C_Times * -1 == this.maxAlarmTimes)
                        {
                            this.CallBack_Alarm_WBT_First(module, false);
                        }
                    }
                }

                // Bit 18 goes to WBT_Second on FPGA modules.
                flag = (value & 0x00040000) == 262144;  //262144=0x00040000 旧协议=8
                if (this.CallBack_Alarm_WBT_Second != null)
                {
                    if (flag)
                    {
                        if (this.alarmTimes[module].WBT_Second_3000C_Times <= 0)
                        {
                            this.alarmTimes[module].WBT_Second_3000C_Times = 1;
                        }
                        else if (this.alarmTimes[module].WBT_Second_3000C_Times <= this.maxAlarmTimes)
                        {
                            this.alarmTimes[module].WBT_Second_3000C_Times++;
                        }
                        if (this.alarmTimes[module].WBT_Second_3000C_Times == this.maxAlarmTimes)
                        {
                            this.CallBack_Alarm_WBT_Second(module, true);
                        }
                    }
                    else
                    {
                        if (this.alarmTimes[module].WBT_Second_3000C_Times >= 0)
                        {
                            this.alarmTimes[module].WBT_Second_3000C_Times = -1;
                        }
                        else if (this.alarmTimes[module].WBT_Second_3000C_Times * -1 <= this.maxAlarmTimes)
                        {
                            this.alarmTimes[module].WBT_Second_3000C_Times--;
                        }
                        if (this.alarmTimes[module].WBT_Second_3000C_Times * -1 == this.maxAlarmTimes)
                        {
                            this.CallBack_Alarm_WBT_Second(module, false);
                        }
                    }
                }

                // Bit 19 goes to BoxT on FPGA modules.
                flag = (value & 0x00080000) == 524288;  //524288=0x00080000 旧协议=16
                if (this.CallBack_Alarm_BoxT != null)
                {
                    if (flag)
                    {
                        if (this.alarmTimes[module].BoxT_3000C_Times <= 0)
                        {
                            this.alarmTimes[module].BoxT_3000C_Times = 1;
                        }
                        else if (this.alarmTimes[module].BoxT_3000C_Times <= this.maxAlarmTimes)
                        {
                            this.alarmTimes[module].BoxT_3000C_Times++;
                        }
                        if (this.alarmTimes[module].BoxT_3000C_Times == this.maxAlarmTimes)
                        {
                            this.CallBack_Alarm_BoxT(module, true);
                        }
                    }
                    else
                    {
                        if (this.alarmTimes[module].BoxT_3000C_Times >= 0)
                        {
                            this.alarmTimes[module].BoxT_3000C_Times = -1;
                        }
                        else if (this.alarmTimes[module].BoxT_3000C_Times * -1 <= this.maxAlarmTimes)
                        {
                            this.alarmTimes[module].BoxT_3000C_Times--;
                        }
                        if (this.alarmTimes[module].BoxT_3000C_Times * -1 == this.maxAlarmTimes)
                        {
                            this.CallBack_Alarm_BoxT(module, false);
                        }
                    }
                }

                // Bit 20 goes to BoxH on FPGA modules.
                flag = (value & 0x00100000) == 1048576;  //1048576=0x00100000 旧协议=32
                if (this.CallBack_Alarm_BoxH != null)
                {
                    if (flag)
                    {
                        if (this.alarmTimes[module].BoxH_3000C_Times <= 0)
                        {
                            this.alarmTimes[module].BoxH_3000C_Times = 1;
                        }
                        else if (this.alarmTimes[module].BoxH_3000C_Times <= this.maxAlarmTimes)
                        {
                            this.alarmTimes[module].BoxH_3000C_Times++;
                        }
                        if (this.alarmTimes[module].BoxH_3000C_Times == this.maxAlarmTimes)
                        {
                            this.CallBack_Alarm_BoxH(module, true);
                        }
                    }
                    else
                    {
                        if (this.alarmTimes[module].BoxH_3000C_Times >= 0)
                        {
                            this.alarmTimes[module].BoxH_3000C_Times = -1;
                        }
                        else if (this.alarmTimes[module].BoxH_3000C_Times * -1 <= this.maxAlarmTimes)
                        {
                            this.alarmTimes[module].BoxH_3000C_Times--;
                        }
                        if (this.alarmTimes[module].BoxH_3000C_Times * -1 == this.maxAlarmTimes)
                        {
                            this.CallBack_Alarm_BoxH(module, false);
                        }
                    }
                }

                // Bit 21 goes to Power_AC on FPGA modules.
                flag = (value & 0x00200000) == 2097152;  //2097152=0x00200000 旧协议=4194304
                if (this.CallBack_Alarm_Power_AC != null)
                {
                    if (flag)
                    {
                        if (this.alarmTimes[module].Power_AC_3000B_Times <= 0)
                        {
                            this.alarmTimes[module].Power_AC_3000B_Times = 1;
                        }
                        else if (this.alarmTimes[module].Power_AC_3000B_Times <= this.maxAlarmTimes)
                        {
                            this.alarmTimes[module].Power_AC_3000B_Times++;
                        }
                        if (this.alarmTimes[module].Power_AC_3000B_Times == this.maxAlarmTimes)
                        {
                            this.CallBack_Alarm_Power_AC(module, true);
                        }
                    }
                    else
                    {
                        if (this.alarmTimes[module].Power_AC_3000B_Times >= 0)
                        {
                            this.alarmTimes[module].Power_AC_3000B_Times = -1;
                        }
                        else if (this.alarmTimes[module].Power_AC_3000B_Times * -1 <= this.maxAlarmTimes)
                        {
                            this.alarmTimes[module].Power_AC_3000B_Times--;
                        }
                        if (this.alarmTimes[module].Power_AC_3000B_Times * -1 == this.maxAlarmTimes)
                        {
                            this.CallBack_Alarm_Power_AC(module, false);
                        }
                    }
                }

                // Bit 22 goes to Power_DC on FPGA modules. G3_45W modules read the same bit for
                // PowerSupply above, with a separate counter.
                flag = (value & 0x00400000) == 4194304;  //4194304=0x00400000 旧协议=1073741824
                if (this.CallBack_Alarm_Power_DC != null)
                {
                    if (flag)
                    {
                        if (this.alarmTimes[module].Power_DC_3000B_Times <= 0)
                        {
                            this.alarmTimes[module].Power_DC_3000B_Times = 1;
                        }
                        else if (this.alarmTimes[module].Power_DC_3000B_Times <= this.maxAlarmTimes)
                        {
                            this.alarmTimes[module].Power_DC_3000B_Times++;
                        }
                        if (this.alarmTimes[module].Power_DC_3000B_Times == this.maxAlarmTimes)
                        {
                            // Example with maxAlarmTimes = 3: an FPGA module with 0x00400000 set
                            // on three consecutive calls gets CallBack_Alarm_Power_DC(module,
                            // true) on the third call.
                            this.CallBack_Alarm_Power_DC(module, true);
                        }
                    }
                    else
                    {
                        if (this.alarmTimes[module].Power_DC_3000B_Times >= 0)
                        {
                            this.alarmTimes[module].Power_DC_3000B_Times = -1;
                        }
                        else if (this.alarmTimes[module].Power_DC_3000B_Times * -1 <= this.maxAlarmTimes)
                        {
                            this.alarmTimes[module].Power_DC_3000B_Times--;
                        }
                        if (this.alarmTimes[module].Power_DC_3000B_Times * -1 == this.maxAlarmTimes)
                        {
                            this.CallBack_Alarm_Power_DC(module, false);
                        }
                    }
                }

                //报警，激光器发生过温【已复位】
                flag = (value & 0x00800000) == 8388608;  //8388608=0x00800000
                // Bit 23 goes to the PD callback using slot 2.
                if (this.CallBack_Alarm_PD != null)
                {
                    // Slot 2 is reported as number 3. Slot numbers here do not follow bit order:
                    // bits 23, 24, 25 and 26 use slots 2, 7, 4 and 5.
                    int index = 2;
                    if (flag)
                    {
                        if (this.alarmTimes[module].PD_3000B_Times[index] <= 0)
                        {
                            this.alarmTimes[module].PD_3000B_Times[index] = 1;
                        }
                        else if (this.alarmTimes[module].PD_3000B_Times[index] <= this.maxAlarmTimes)
                        {
                            this.alarmTimes[module].PD_3000B_Times[index]++;
                        }
                        if (this.alarmTimes[module].PD_3000B_Times[index] == this.maxAlarmTimes)
                        {
                            // Same run rule as the other PD slots. Each slot's counter advances
                            // independently, so several PD numbers can fire in one call.
                            this.CallBack_Alarm_PD(module, index + 1, true);
                        }
                    }
                    else
                    {
                        if (this.alarmTimes[module].PD_3000B_Times[index] >= 0)
                        {
                            this.alarmTimes[module].PD_3000B_Times[index] = -1;
                        }
                        else if (this.alarmTimes[module].PD_3000B_Times[index] * -1 <= this.maxAlarmTimes)
                        {
                            this.alarmTimes[module].PD_3000B_Times[index]--;
                        }
                        if (this.alarmTimes[module].PD_3000B_Times[index] * -1 == this.maxAlarmTimes)
                        {
                            this.CallBack_Alarm_PD(module, index + 1, false);
                        }
                    }
                }

                //报警，激光器发生过温【未复位】
                flag = (value & 0x01000000) == 16777216;  //16777216=0x01000000
                // Bit 24 goes to PD slot 7. For G3 modules with the simplified power monitor, the
                // same bit was routed to UltraStrongReturnLight above.
                if (this.CallBack_Alarm_PD != null)
                {
                    // Slot 7 is reported as number 8 and is the highest slot read in this method,
                    // which fixes the minimum length of PD_3000B_Times at eight.
                    int index = 7;
                    if (flag)
                    {
                        if (this.alarmTimes[module].PD_3000B_Times[index] <= 0)
                        {
                            this.alarmTimes[module].PD_3000B_Times[index] = 1;
                        }
                        else if (this.alarmTimes[module].PD_3000B_Times[index] <= this.maxAlarmTimes)
                        {
                            this.alarmTimes[module].PD_3000B_Times[index]++;
                        }
                        if (this.alarmTimes[module].PD_3000B_Times[index] == this.maxAlarmTimes)
                        {
                            this.CallBack_Alarm_PD(module, index + 1, true);
                        }
                    }
                    else
                    {
                        if (this.alarmTimes[module].PD_3000B_Times[index] >= 0)
                        {
                            this.alarmTimes[module].PD_3000B_Times[index] = -1;
                        }
                        else if (this.alarmTimes[module].PD_3000B_Times[index] * -1 <= this.maxAlarmTimes)
                        {
                            this.alarmTimes[module].PD_3000B_Times[index]--;
                        }
                        if (this.alarmTimes[module].PD_3000B_Times[index] * -1 == this.maxAlarmTimes)
                        {
                            this.CallBack_Alarm_PD(module, index + 1, false);
                        }
                    }
                }

                //报警，包体环境湿度【已复位】
                flag = (value & 0x02000000) == 33554432;  //33554432=0x02000000
                // Bit 25 goes to the PD callback using slot 4.
                if (this.CallBack_Alarm_PD != null)
                {
                    // Slot 4 is reported as number 5.
                    int index = 4;
                    if (flag)
                    {
                        if (this.alarmTimes[module].PD_3000B_Times[index] <= 0)
                        {
                            this.alarmTimes[module].PD_3000B_Times[index] = 1;
                        }
                        else if (this.alarmTimes[module].PD_3000B_Times[index] <= this.maxAlarmTimes)
                        {
                            this.alarmTimes[module].PD_3000B_Times[index]++;
                        }
                        if (this.alarmTimes[module].PD_3000B_Times[index] == this.maxAlarmTimes)
                        {
                            this.CallBack_Alarm_PD(module, index + 1, true);
                        }
                    }
                    else
                    {
                        if (this.alarmTimes[module].PD_3000B_Times[index] >= 0)
                        {
                            this.alarmTimes[module].PD_3000B_Times[index] = -1;
                        }
                        else if (this.alarmTimes[module].PD_3000B_Times[index] * -1 <= this.maxAlarmTimes)
                        {
                            this.alarmTimes[module].PD_3000B_Times[index]--;
                        }
                        if (this.alarmTimes[module].PD_3000B_Times[index] * -1 == this.maxAlarmTimes)
                        {
                            this.CallBack_Alarm_PD(module, index + 1, false);
                        }
                    }
                }

                //报警，包体环境湿度【未复位】
                flag = (value & 0x04000000) == 67108864;  //67108864=0x04000000
                // Bit 26 goes to the PD callback using slot 5.
                if (this.CallBack_Alarm_PD != null)
                {
                    // Slot 5 is reported as number 6. Across the bits in this method, the PD slots
                    // read are 0, 1, 2, 4, 5 and 7.
                    int index = 5;
                    if (flag)
                    {
                        if (this.alarmTimes[module].PD_3000B_Times[index] <= 0)
                        {
                            this.alarmTimes[module].PD_3000B_Times[index] = 1;
                        }
                        else if (this.alarmTimes[module].PD_3000B_Times[index] <= this.maxAlarmTimes)
                        {
                            this.alarmTimes[module].PD_3000B_Times[index]++;
                        }
                        if (this.alarmTimes[module].PD_3000B_Times[index] == this.maxAlarmTimes)
                        {
                            this.CallBack_Alarm_PD(module, index + 1, true);
                        }
                    }
                    else
                    {
                        if (this.alarmTimes[module].PD_3000B_Times[index] >= 0)
                        {
                            this.alarmTimes[module].PD_3000B_Times[index] = -1;
                        }
                        else if (this.alarmTimes[module].PD_3000B_Times[index] * -1 <= this.maxAlarmTimes)
                        {
                            this.alarmTimes[module].PD_3000B_Times[index]--;
                        }
                        if (this.alarmTimes[module].PD_3000B_Times[index] * -1 == this.maxAlarmTimes)
                        {
                            this.CallBack_Alarm_PD(module, index + 1, false);
                        }
                    }
                }

                // Bit 28 goes to FPGA_LoadFailed on FPGA modules.
                flag = (value & 0x10000000) == 268435456;  //268435456=0x10000000 旧协议=2
                if (this.CallBack_Alarm_FPGA_LoadFailed != null)
                {
                    if (flag)
                    {
                        if (this.alarmTimes[module].FPGA_LoadFailed_3000B_Times <= 0)
                        {
                            this.alarmTimes[module].FPGA_LoadFailed_3000B_Times = 1;
                        }
                        else if (this.alarmTimes[module].FPGA_LoadFailed_3000B_Times <= this.maxAlarmTimes)
                        {
                            this.alarmTimes[module].FPGA_LoadFailed_3000B_Times++;
                        }
                        if (this.alarmTimes[module].FPGA_LoadFailed_3000B_Times == this.maxAlarmTimes)
                        {
                            // Example with maxAlarmTimes = 2: bit 28 set, set, clear, clear gives
                            // counters 1, 2 (fires true), -1, -2 (fires false).
                            this.CallBack_Alarm_FPGA_LoadFailed(module, true);
                        }
                    }
                    else
                    {
                        if (this.alarmTimes[module].FPGA_LoadFailed_3000B_Times >= 0)
                        {
                            this.alarmTimes[module].FPGA_LoadFailed_3000B_Times = -1;
                        }
                        else if (this.alarmTimes[module].FPGA_LoadFailed_3000B_Times * -1 <= this.maxAlarmTimes)
                        {
                            this.alarmTimes[module].FPGA_LoadFailed_3000B_Times--;
                        }
                        if (this.alarmTimes[module].FPGA_LoadFailed_3000B_Times * -1 == this.maxAlarmTimes)
                        {
                            this.CallBack_Alarm_FPGA_LoadFailed(module, false);
                        }
                    }
                }

                // Bit 29 goes to FPGA_HandShakeFailed on FPGA modules. It is the last bit
                // processed, so its callback runs after every other callback triggered by the same
                // word.
                flag = (value & 0x20000000) == 536870912;  //536870912=0X20000000 旧协议=1
                if (this.CallBack_Alarm_FPGA_HandShakeFailed != null)
                {
                    if (flag)
                    {
                        if (this.alarmTimes[module].FPGA_HandShakeFailed_3000B_Times <= 0)
                        {
                            this.alarmTimes[module].FPGA_HandShakeFailed_3000B_Times = 1;
                        }
                        else if (this.alarmTimes[module].FPGA_HandShakeFailed_3000B_Times <= this.maxAlarmTimes)
                        {
                            this.alarmTimes[module].FPGA_HandShakeFailed_3000B_Times++;
                        }
                        if (this.alarmTimes[module].FPGA_HandShakeFailed_3000B_Times == this.maxAlarmTimes)
                        {
                            // A true report here, like every other, needs maxAlarmTimes
                            // consecutive calls with the bit set, so a single word with bit 29 set
                            // produces no callback unless maxAlarmTimes is 1.
                            this.CallBack_Alarm_FPGA_HandShakeFailed(module, true);
                        }
                    }
                    else
                    {
                        if (this.alarmTimes[module].FPGA_HandShakeFailed_3000B_Times >= 0)
                        {
                            this.alarmTimes[module].FPGA_HandShakeFailed_3000B_Times = -1;
                        }
                        else if (this.alarmTimes[module].FPGA_HandShakeFailed_3000B_Times * -1 <= this.maxAlarmTimes)
                        {
                            this.alarmTimes[module].FPGA_HandShakeFailed_3000B_Times--;
                        }
                        if (this.alarmTimes[module].FPGA_HandShakeFailed_3000B_Times * -1 == this.maxAlarmTimes)
                        {
                            this.CallBack_Alarm_FPGA_HandShakeFailed(module, false);
                        }
                    }
                }
            }
            #endregion
        }
        #endregion

    }
}
