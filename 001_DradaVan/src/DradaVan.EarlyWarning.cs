/*
 * Turns each status word read for a module into an early-warning summary flag and into debounced
 * per-alarm callbacks. Do_Early_Warning skips the main control board. It then sets the module's
 * alarmSummary.early_Warning from a mask of the status bits: a wide mask for FPGA modules and a
 * single bit for the others. For each alarm bit that has a subscribed callback, it updates a
 * signed counter in alarmTimes for that module: positive while the bit stays set, negative while
 * it stays clear. The callback is called once, when a run of equal samples reaches maxAlarmTimes.
 * Counters persist between calls, so results depend on successive samples of the same module
 * arriving in order.
 */
using System;
using System.IO.Ports;
using System.Management;
using System.Net.Sockets;

namespace DradaVan
{
    public partial class DradaVan
    {
        #region 主控板报警记录并作出预警

        /// <summary>
        /// Handles one status sample for a module. The summary flag is written first. Then the
        /// alarm bits are walked in ascending bit order: twenty bits for FPGA modules, only bit
        /// 0x80 for the others. Callbacks are invoked synchronously on the caller's thread, so an
        /// exception thrown by one handler leaves the later bits of this same sample uncounted.
        /// </summary>
        private void Do_Early_Warning(ModuleEnum module, UInt32 value)
        {
            //主控板当做无报警
            if (module == ModuleEnum.MainCtrlBoard)
            {
                // The main control board neither changes its summary flag nor advances any
                // counter, so its samples leave alarmTimes untouched.
                return;
            }

            //生成报警汇总
            if (IsFPGA(module))
            {
                // 0x00FF0FFF covers bits 0 to 11 and 16 to 23, the same twenty bits checked one by
                // one below. Bits 12 to 15 and 24 to 31 never raise the flag. Example: 0x00001000
                // gives false, 0x00010000 gives true and 0x01000000 gives false.
                if ((value & 0x00FF0FFF) != 0)
                {
                    // The summary is raw and not debounced. A single sample with any masked bit
                    // set raises it, whatever maxAlarmTimes is and whether or not any callback is
                    // subscribed.
                    dic_Module[module].alarmSummary.early_Warning = true;
                }
                else
                {
                    // Cleared on the first sample with all masked bits clear. The summary can
                    // therefore flip on every sample while the counters below are still short of
                    // maxAlarmTimes.
                    dic_Module[module].alarmSummary.early_Warning = false;
                }
            }
            else
            {
                // Non-FPGA modules use only bit 0x80, the same bit that the QBHT counter reads in
                // the non-FPGA branch at the end of the method.
                if ((value & 0x80) != 0)
                {
                    // A value such as 0x81 raises the flag here, but only its 0x80 bit is ever
                    // counted toward a callback.
                    dic_Module[module].alarmSummary.early_Warning = true;
                }
                else
                {
                    // Any value without bit 0x80, for example 0x7F, clears the summary for a
                    // non-FPGA module.
                    dic_Module[module].alarmSummary.early_Warning = false;
                }
            }

            //判断各类错误的报警次数并调用回调函数,注意:如果发生了错误使得报警次数没有连续达到连续扇区,则不会出发回调函数
            if (IsFPGA(module))
            {//是FPGA


             //检查报警情况并进行记录================================================================================

                #region  报警检测
                bool isAlarm;

                //BoxT
                isAlarm = (value & 0x00000001) == 0x00000001;
                // Counting happens only while a handler is attached. With no handler the counter
                // keeps whatever value it had, so a handler attached later resumes from that
                // stored count rather than from zero.
                if (CallBack_Early_Warning_BoxT != null)
                {
                    // Each alarm keeps one signed counter. A positive value n means the bit has
                    // been set for n consecutive samples; a negative value -n means it has been
                    // clear for n consecutive samples.
                    if (isAlarm)
                    {
                        //以前没有这个报警,次数需要加起来
                        if (alarmTimes[module].Early_Warning_BoxT_Times <= 0)
                        {
                            // A set bit after a clear run, or on a zero counter, restarts the
                            // positive run at 1 instead of adding to the negative value.
                            alarmTimes[module].Early_Warning_BoxT_Times = 1;
                        }
                        else if (alarmTimes[module].Early_Warning_BoxT_Times <= maxAlarmTimes)//原来有这个报警,并且没有达到最大值,加一
                        {
                            // Increments stop once the counter passes maxAlarmTimes. With
                            // maxAlarmTimes = 3, a steady alarm goes 1, 2, 3, 4 and then stays at
                            // 4. This bounds the counter and keeps it from growing on a long
                            // alarm.
                            alarmTimes[module].Early_Warning_BoxT_Times++;
                        }
                        // Equality, not >=, is what makes the callback fire once per run. In the
                        // example above it fires at 3; at 4 and on every later set sample the
                        // comparison fails.
                        if (alarmTimes[module].Early_Warning_BoxT_Times == maxAlarmTimes)//达到了最大报警次数,这里只用等于,可以保证只触发一次,记录上报,但是一旦出现其他的检测类型,就继续记录了
                        {
                            // Reports the alarm as set. The counter is updated before the call, so
                            // a handler that reads alarmTimes sees exactly maxAlarmTimes.
                            CallBack_Early_Warning_BoxT(module, true);
                        }
                    }
                    else
                    {
                        //以前没有这个报警,次数需要加起来
                        if (alarmTimes[module].Early_Warning_BoxT_Times >= 0)
                        {
                            // A clear bit after a positive run, or on a zero counter, starts the
                            // negative run at -1. A counter of zero therefore counts the first
                            // sample as the start of whichever run it belongs to.
                            alarmTimes[module].Early_Warning_BoxT_Times = -1;
                        }
                        else if (alarmTimes[module].Early_Warning_BoxT_Times * -1 <= maxAlarmTimes)//原来有这个报警,并且没有达到最大值,加一
                        {
                            // Negating the counter lets the same bound serve clear runs. With
                            // maxAlarmTimes = 3, a clear run goes -1, -2, -3, -4 and then stays at
                            // -4.
                            alarmTimes[module].Early_Warning_BoxT_Times--;
                        }
                        // Fires when the clear run reaches exactly maxAlarmTimes samples. No
                        // earlier true report is required: a module whose bit is clear from the
                        // first sample still gets one false call after maxAlarmTimes samples.
                        if (alarmTimes[module].Early_Warning_BoxT_Times * -1 == maxAlarmTimes)//达到了最大报警次数,这里只用等于,可以保证只触发一次,记录上报,但是一旦出现其他的检测类型,就继续记录了
                        {
                            // Reports the alarm as cleared. A run shorter than maxAlarmTimes makes
                            // no call. With maxAlarmTimes = 3, the sequence set×3, clear×2, set×3
                            // gives true, then nothing, then true again.
                            CallBack_Early_Warning_BoxT(module, false);
                        }
                    }
                }

                //BoxH
                isAlarm = (value & 0x00000002) == 0x00000002;
                // BoxH uses the same debounce as BoxT, on bit 0x2, with its own counter. Flicker
                // on one bit never resets the run of another.
                if (CallBack_Early_Warning_BoxH != null)
                {
                    if (isAlarm)
                    {
                        //以前没有这个报警,次数需要加起来
                        if (alarmTimes[module].Early_Warning_BoxH_Times <= 0)
                        {
                            alarmTimes[module].Early_Warning_BoxH_Times = 1;
                        }
                        else if (alarmTimes[module].Early_Warning_BoxH_Times <= maxAlarmTimes)//原来有这个报警,并且没有达到最大值,加一
                        {
                            alarmTimes[module].Early_Warning_BoxH_Times++;
                        }
                        // With maxAlarmTimes = 1, the first set sample makes the counter 1 and
                        // fires immediately. The next set sample makes it 2 and stays silent.
                        if (alarmTimes[module].Early_Warning_BoxH_Times == maxAlarmTimes)//达到了最大报警次数,这里只用等于,可以保证只触发一次,记录上报,但是一旦出现其他的检测类型,就继续记录了
                        {
                            CallBack_Early_Warning_BoxH(module, true);
                        }
                    }
                    else
                    {
                        //以前没有这个报警,次数需要加起来
                        if (alarmTimes[module].Early_Warning_BoxH_Times >= 0)
                        {
                            alarmTimes[module].Early_Warning_BoxH_Times = -1;
                        }
                        else if (alarmTimes[module].Early_Warning_BoxH_Times * -1 <= maxAlarmTimes)//原来有这个报警,并且没有达到最大值,加一
                        {
                            alarmTimes[module].Early_Warning_BoxH_Times--;
                        }
                        // With maxAlarmTimes = 1, each change of the bit produces exactly one
                        // call: set gives 1 and true, clear gives -1 and false.
                        if (alarmTimes[module].Early_Warning_BoxH_Times * -1 == maxAlarmTimes)//达到了最大报警次数,这里只用等于,可以保证只触发一次,记录上报,但是一旦出现其他的检测类型,就继续记录了
                        {
                            CallBack_Early_Warning_BoxH(module, false);
                        }
                    }
                }

                //OMT
                isAlarm = (value & 0x00000004) == 0x00000004;
                // Bit 0x4. A flicker example with maxAlarmTimes = 3: set, set, clear, set gives 1,
                // 2, -1, 1, so no call is made until three set samples arrive in a row.
                if (CallBack_Early_Warning_OMT != null)
                {
                    if (isAlarm)
                    {
                        //以前没有这个报警,次数需要加起来
                        if (alarmTimes[module].Early_Warning_OMT_Times <= 0)
                        {
                            alarmTimes[module].Early_Warning_OMT_Times = 1;
                        }
                        else if (alarmTimes[module].Early_Warning_OMT_Times <= maxAlarmTimes)//原来有这个报警,并且没有达到最大值,加一
                        {
                            alarmTimes[module].Early_Warning_OMT_Times++;
                        }
                        // Any interruption restarts the run at 1. A flickering bit can therefore
                        // stay below the threshold forever while the summary flag above keeps
                        // turning on.
                        if (alarmTimes[module].Early_Warning_OMT_Times == maxAlarmTimes)//达到了最大报警次数,这里只用等于,可以保证只触发一次,记录上报,但是一旦出现其他的检测类型,就继续记录了
                        {
                            CallBack_Early_Warning_OMT(module, true);
                        }
                    }
                    else
                    {
                        //以前没有这个报警,次数需要加起来
                        if (alarmTimes[module].Early_Warning_OMT_Times >= 0)
                        {
                            alarmTimes[module].Early_Warning_OMT_Times = -1;
                        }
                        else if (alarmTimes[module].Early_Warning_OMT_Times * -1 <= maxAlarmTimes)//原来有这个报警,并且没有达到最大值,加一
                        {
                            alarmTimes[module].Early_Warning_OMT_Times--;
                        }
                        if (alarmTimes[module].Early_Warning_OMT_Times * -1 == maxAlarmTimes)//达到了最大报警次数,这里只用等于,可以保证只触发一次,记录上报,但是一旦出现其他的检测类型,就继续记录了
                        {
                            CallBack_Early_Warning_OMT(module, false);
                        }
                    }
                }

                //OMH
                isAlarm = (value & 0x00000008) == 0x00000008;
                // Bit 0x8. The counters are held per module in alarmTimes, so the same bit from
                // two modules is debounced independently. The module argument of the callback
                // tells the reports apart.
                if (CallBack_Early_Warning_OMH != null)
                {
                    if (isAlarm)
                    {
                        //以前没有这个报警,次数需要加起来
                        if (alarmTimes[module].Early_Warning_OMH_Times <= 0)
                        {
                            alarmTimes[module].Early_Warning_OMH_Times = 1;
                        }
                        else if (alarmTimes[module].Early_Warning_OMH_Times <= maxAlarmTimes)//原来有这个报警,并且没有达到最大值,加一
                        {
                            alarmTimes[module].Early_Warning_OMH_Times++;
                        }
                        if (alarmTimes[module].Early_Warning_OMH_Times == maxAlarmTimes)//达到了最大报警次数,这里只用等于,可以保证只触发一次,记录上报,但是一旦出现其他的检测类型,就继续记录了
                        {
                            CallBack_Early_Warning_OMH(module, true);
                        }
                    }
                    else
                    {
                        //以前没有这个报警,次数需要加起来
                        if (alarmTimes[module].Early_Warning_OMH_Times >= 0)
                        {
                            alarmTimes[module].Early_Warning_OMH_Times = -1;
                        }
                        else if (alarmTimes[module].Early_Warning_OMH_Times * -1 <= maxAlarmTimes)//原来有这个报警,并且没有达到最大值,加一
                        {
                            alarmTimes[module].Early_Warning_OMH_Times--;
                        }
                        if (alarmTimes[module].Early_Warning_OMH_Times * -1 == maxAlarmTimes)//达到了最大报警次数,这里只用等于,可以保证只触发一次,记录上报,但是一旦出现其他的检测类型,就继续记录了
                        {
                            CallBack_Early_Warning_OMH(module, false);
                        }
                    }
                }

                //EWBT
                isAlarm = (value & 0x00000010) == 0x00000010;
                // Bit 0x10. When maxAlarmTimes is 0 or less, neither equality can hold after a
                // step, because positive runs start at 1 and negative runs at -1. No callback then
                // fires for this bit or any other.
                if (CallBack_Early_Warning_EWBT != null)
                {
                    if (isAlarm)
                    {
                        //以前没有这个报警,次数需要加起来
                        if (alarmTimes[module].Early_Warning_EWBT_Times <= 0)
                        {
                            alarmTimes[module].Early_Warning_EWBT_Times = 1;
                        }
                        else if (alarmTimes[module].Early_Warning_EWBT_Times <= maxAlarmTimes)//原来有这个报警,并且没有达到最大值,加一
                        {
                            alarmTimes[module].Early_Warning_EWBT_Times++;
                        }
                        if (alarmTimes[module].Early_Warning_EWBT_Times == maxAlarmTimes)//达到了最大报警次数,这里只用等于,可以保证只触发一次,记录上报,但是一旦出现其他的检测类型,就继续记录了
                        {
                            CallBack_Early_Warning_EWBT(module, true);
                        }
                    }
                    else
                    {
                        //以前没有这个报警,次数需要加起来
                        if (alarmTimes[module].Early_Warning_EWBT_Times >= 0)
                        {
                            alarmTimes[module].Early_Warning_EWBT_Times = -1;
                        }
                        else if (alarmTimes[module].Early_Warning_EWBT_Times * -1 <= maxAlarmTimes)//原来有这个报警,并且没有达到最大值,加一
                        {
                            alarmTimes[module].Early_Warning_EWBT_Times--;
                        }
                        if (alarmTimes[module].Early_Warning_EWBT_Times * -1 == maxAlarmTimes)//达到了最大报警次数,这里只用等于,可以保证只触发一次,记录上报,但是一旦出现其他的检测类型,就继续记录了
                        {
                            CallBack_Early_Warning_EWBT(module, false);
                        }
                    }
                }

                //OWBT1
                isAlarm = (value & 0x00000020) == 0x00000020;
                // Bit 0x20. Only the exact count triggers a call. If maxAlarmTimes is lowered
                // below a counter's current run, for example from 5 to 3 while the counter stands
                // at 5, that run stays silent until the bit changes state.
                if (CallBack_Early_Warning_OWBT1 != null)
                {
                    if (isAlarm)
                    {
                        //以前没有这个报警,次数需要加起来
                        if (alarmTimes[module].Early_Warning_OWBT1_Times <= 0)
                        {
                            alarmTimes[module].Early_Warning_OWBT1_Times = 1;
                        }
                        else if (alarmTimes[module].Early_Warning_OWBT1_Times <= maxAlarmTimes)//原来有这个报警,并且没有达到最大值,加一
                        {
                            alarmTimes[module].Early_Warning_OWBT1_Times++;
                        }
                        // Raising maxAlarmTimes works differently: a counter that was stuck at the
                        // old limit plus one can step up again. It fires once when it reaches the
                        // new value.
                        if (alarmTimes[module].Early_Warning_OWBT1_Times == maxAlarmTimes)//达到了最大报警次数,这里只用等于,可以保证只触发一次,记录上报,但是一旦出现其他的检测类型,就继续记录了
                        {
                            CallBack_Early_Warning_OWBT1(module, true);
                        }
                    }
                    else
                    {
                        //以前没有这个报警,次数需要加起来
                        if (alarmTimes[module].Early_Warning_OWBT1_Times >= 0)
                        {
                            alarmTimes[module].Early_Warning_OWBT1_Times = -1;
                        }
                        else if (alarmTimes[module].Early_Warning_OWBT1_Times * -1 <= maxAlarmTimes)//原来有这个报警,并且没有达到最大值,加一
                        {
                            alarmTimes[module].Early_Warning_OWBT1_Times--;
                        }
                        if (alarmTimes[module].Early_Warning_OWBT1_Times * -1 == maxAlarmTimes)//达到了最大报警次数,这里只用等于,可以保证只触发一次,记录上报,但是一旦出现其他的检测类型,就继续记录了
                        {
                            CallBack_Early_Warning_OWBT1(module, false);
                        }
                    }
                }

                //OWBT2
                isAlarm = (value & 0x00000040) == 0x00000040;
                // Bit 0x40. The order of these blocks sets the order of callbacks within one
                // sample. If several bits reach the threshold on the same sample, their handlers
                // are called from the lowest bit upward.
                if (CallBack_Early_Warning_OWBT2 != null)
                {
                    if (isAlarm)
                    {
                        //以前没有这个报警,次数需要加起来
                        if (alarmTimes[module].Early_Warning_OWBT2_Times <= 0)
                        {
                            alarmTimes[module].Early_Warning_OWBT2_Times = 1;
                        }
                        else if (alarmTimes[module].Early_Warning_OWBT2_Times <= maxAlarmTimes)//原来有这个报警,并且没有达到最大值,加一
                        {
                            alarmTimes[module].Early_Warning_OWBT2_Times++;
                        }
                        if (alarmTimes[module].Early_Warning_OWBT2_Times == maxAlarmTimes)//达到了最大报警次数,这里只用等于,可以保证只触发一次,记录上报,但是一旦出现其他的检测类型,就继续记录了
                        {
                            CallBack_Early_Warning_OWBT2(module, true);
                        }
                    }
                    else
                    {
                        //以前没有这个报警,次数需要加起来
                        if (alarmTimes[module].Early_Warning_OWBT2_Times >= 0)
                        {
                            alarmTimes[module].Early_Warning_OWBT2_Times = -1;
                        }
                        else if (alarmTimes[module].Early_Warning_OWBT2_Times * -1 <= maxAlarmTimes)//原来有这个报警,并且没有达到最大值,加一
                        {
                            alarmTimes[module].Early_Warning_OWBT2_Times--;
                        }
                        if (alarmTimes[module].Early_Warning_OWBT2_Times * -1 == maxAlarmTimes)//达到了最大报警次数,这里只用等于,可以保证只触发一次,记录上报,但是一旦出现其他的检测类型,就继续记录了
                        {
                            CallBack_Early_Warning_OWBT2(module, false);
                        }
                    }
                }

                //QBHT
                isAlarm = (value & 0x00000080) == 0x00000080;
                // Bit 0x80 is the only alarm that is also checked for non-FPGA modules. The QBHT
                // counter of a module is advanced here or in the non-FPGA branch, depending on
                // IsFPGA for that module.
                if (CallBack_Early_Warning_QBHT != null)
                {
                    if (isAlarm)
                    {
                        //以前没有这个报警,次数需要加起来
                        if (alarmTimes[module].Early_Warning_QBHT_Times <= 0)
                        {
                            alarmTimes[module].Early_Warning_QBHT_Times = 1;
                        }
                        else if (alarmTimes[module].Early_Warning_QBHT_Times <= maxAlarmTimes)//原来有这个报警,并且没有达到最大值,加一
                        {
                            // += 1 and -= 1 here act the same as ++ and -- in the other blocks;
                            // the run logic is identical.
                            alarmTimes[module].Early_Warning_QBHT_Times += 1;
                        }
                        if (alarmTimes[module].Early_Warning_QBHT_Times == maxAlarmTimes)//达到了最大报警次数,这里只用等于,可以保证只触发一次,记录上报,但是一旦出现其他的检测类型,就继续记录了
                        {
                            CallBack_Early_Warning_QBHT(module, true);
                        }
                    }
                    else
                    {
                        //以前没有这个报警,次数需要加起来
                        if (alarmTimes[module].Early_Warning_QBHT_Times >= 0)
                        {
                            alarmTimes[module].Early_Warning_QBHT_Times = -1;
                        }
                        else if (alarmTimes[module].Early_Warning_QBHT_Times * -1 <= maxAlarmTimes)//原来有这个报警,并且没有达到最大值,加一
                        {
                            alarmTimes[module].Early_Warning_QBHT_Times -= 1;
                        }
                        if (alarmTimes[module].Early_Warning_QBHT_Times * -1 == maxAlarmTimes)//达到了最大报警次数,这里只用等于,可以保证只触发一次,记录上报,但是一旦出现其他的检测类型,就继续记录了
                        {
                            CallBack_Early_Warning_QBHT(module, false);
                        }
                    }
                }

                //PumpT
                isAlarm = (value & 0x00000100) == 0x00000100;
                // Bit 0x100. The counter advances before the handler is called. A handler that
                // throws has still consumed the threshold sample, and it is not called again for
                // that run.
                if (CallBack_Early_Warning_PumpT != null)
                {
                    if (isAlarm)
                    {
                        //以前没有这个报警,次数需要加起来
                        if (alarmTimes[module].Early_Warning_PumpT_Times <= 0)
                        {
                            alarmTimes[module].Early_Warning_PumpT_Times = 1;
                        }
                        else if (alarmTimes[module].Early_Warning_PumpT_Times <= maxAlarmTimes)//原来有这个报警,并且没有达到最大值,加一
                        {
                            alarmTimes[module].Early_Warning_PumpT_Times++;
                        }
                        if (alarmTimes[module].Early_Warning_PumpT_Times == maxAlarmTimes)//达到了最大报警次数,这里只用等于,可以保证只触发一次,记录上报,但是一旦出现其他的检测类型,就继续记录了
                        {
                            CallBack_Early_Warning_PumpT(module, true);
                        }
                    }
                    else
                    {
                        //以前没有这个报警,次数需要加起来
                        if (alarmTimes[module].Early_Warning_PumpT_Times >= 0)
                        {
                            alarmTimes[module].Early_Warning_PumpT_Times = -1;
                        }
                        else if (alarmTimes[module].Early_Warning_PumpT_Times * -1 <= maxAlarmTimes)//原来有这个报警,并且没有达到最大值,加一
                        {
                            alarmTimes[module].Early_Warning_PumpT_Times--;
                        }
                        if (alarmTimes[module].Early_Warning_PumpT_Times * -1 == maxAlarmTimes)//达到了最大报警次数,这里只用等于,可以保证只触发一次,记录上报,但是一旦出现其他的检测类型,就继续记录了
                        {
                            CallBack_Early_Warning_PumpT(module, false);
                        }
                    }
                }

                //CouplerT
                isAlarm = (value & 0x00000200) == 0x00000200;
                // Bit 0x200. A bit that stays clear forever settles at -(maxAlarmTimes + 1). After
                // that, each sample costs only the comparisons, with no further calls.
                if (CallBack_Early_Warning_CouplerT != null)
                {
                    if (isAlarm)
                    {
                        //以前没有这个报警,次数需要加起来
                        if (alarmTimes[module].Early_Warning_CouplerT_Times <= 0)
                        {
                            alarmTimes[module].Early_Warning_CouplerT_Times = 1;
                        }
                        else if (alarmTimes[module].Early_Warning_CouplerT_Times <= maxAlarmTimes)//原来有这个报警,并且没有达到最大值,加一
                        {
                            alarmTimes[module].Early_Warning_CouplerT_Times++;
                        }
                        if (alarmTimes[module].Early_Warning_CouplerT_Times == maxAlarmTimes)//达到了最大报警次数,这里只用等于,可以保证只触发一次,记录上报,但是一旦出现其他的检测类型,就继续记录了
                        {
                            CallBack_Early_Warning_CouplerT(module, true);
                        }
                    }
                    else
                    {
                        //以前没有这个报警,次数需要加起来
                        if (alarmTimes[module].Early_Warning_CouplerT_Times >= 0)
                        {
                            alarmTimes[module].Early_Warning_CouplerT_Times = -1;
                        }
                        else if (alarmTimes[module].Early_Warning_CouplerT_Times * -1 <= maxAlarmTimes)//原来有这个报警,并且没有达到最大值,加一
                        {
                            alarmTimes[module].Early_Warning_CouplerT_Times--;
                        }
                        if (alarmTimes[module].Early_Warning_CouplerT_Times * -1 == maxAlarmTimes)//达到了最大报警次数,这里只用等于,可以保证只触发一次,记录上报,但是一旦出现其他的检测类型,就继续记录了
                        {
                            CallBack_Early_Warning_CouplerT(module, false);
                        }
                    }
                }

                //PST1
                isAlarm = (value & 0x00000400) == 0x00000400;
                // Bit 0x400 drives the CPST1 handler and counter.
                if (CallBack_Early_Warning_CPST1 != null)
                {
                    if (isAlarm)
                    {
                        //以前没有这个报警,次数需要加起来
                        if (alarmTimes[module].Early_Warning_CPST1_Times <= 0)
                        {
                            alarmTimes[module].Early_Warning_CPST1_Times = 1;
                        }
                        else if (alarmTimes[module].Early_Warning_CPST1_Times <= maxAlarmTimes)//原来有这个报警,并且没有达到最大值,加一
                        {
                            alarmTimes[module].Early_Warning_CPST1_Times++;
                        }
                        if (alarmTimes[module].Early_Warning_CPST1_Times == maxAlarmTimes)//达到了最大报警次数,这里只用等于,可以保证只触发一次,记录上报,但是一旦出现其他的检测类型,就继续记录了
                        {
                            CallBack_Early_Warning_CPST1(module, true);
                        }
                    }
                    else
                    {
                        //以前没有这个报警,次数需要加起来
                        if (alarmTimes[module].Early_Warning_CPST1_Times >= 0)
                        {
                            alarmTimes[module].Early_Warning_CPST1_Times = -1;
                        }
                        else if (alarmTimes[module].Early_Warning_CPST1_Times * -1 <= maxAlarmTimes)//原来有这个报警,并且没有达到最大值,加一
                        {
                            alarmTimes[module].Early_Warning_CPST1_Times--;
                        }
                        if (alarmTimes[module].Early_Warning_CPST1_Times * -1 == maxAlarmTimes)//达到了最大报警次数,这里只用等于,可以保证只触发一次,记录上报,但是一旦出现其他的检测类型,就继续记录了
                        {
                            CallBack_Early_Warning_CPST1(module, false);
                        }
                    }
                }

                //PST2
                isAlarm = (value & 0x00000800) == 0x00000800;
                // Bit 0x800 is the highest of the twelve low alarm bits. Bits 0x1000 through
                // 0x8000 have no handler here and are also outside the summary mask.
                if (CallBack_Early_Warning_CPST2 != null)
                {
                    if (isAlarm)
                    {
                        //以前没有这个报警,次数需要加起来
                        if (alarmTimes[module].Early_Warning_CPST2_Times <= 0)
                        {
                            alarmTimes[module].Early_Warning_CPST2_Times = 1;
                        }
                        else if (alarmTimes[module].Early_Warning_CPST2_Times <= maxAlarmTimes)//原来有这个报警,并且没有达到最大值,加一
                        {
                            alarmTimes[module].Early_Warning_CPST2_Times++;
                        }
                        // Starting from counter 0 with maxAlarmTimes = 2, the sequence set, set,
                        // set gives 1, 2 (true), 3. A following clear, clear gives -1, -2 (false).
                        if (alarmTimes[module].Early_Warning_CPST2_Times == maxAlarmTimes)//达到了最大报警次数,这里只用等于,可以保证只触发一次,记录上报,但是一旦出现其他的检测类型,就继续记录了
                        {
                            CallBack_Early_Warning_CPST2(module, true);
                        }
                    }
                    else
                    {
                        //以前没有这个报警,次数需要加起来
                        if (alarmTimes[module].Early_Warning_CPST2_Times >= 0)
                        {
                            alarmTimes[module].Early_Warning_CPST2_Times = -1;
                        }
                        else if (alarmTimes[module].Early_Warning_CPST2_Times * -1 <= maxAlarmTimes)//原来有这个报警,并且没有达到最大值,加一
                        {
                            alarmTimes[module].Early_Warning_CPST2_Times--;
                        }
                        if (alarmTimes[module].Early_Warning_CPST2_Times * -1 == maxAlarmTimes)//达到了最大报警次数,这里只用等于,可以保证只触发一次,记录上报,但是一旦出现其他的检测类型,就继续记录了
                        {
                            CallBack_Early_Warning_CPST2(module, false);
                        }
                    }
                }

                //PD_SD1_Open
                isAlarm = (value & 0x00010000) == 0x00010000;
                // Bit 0x10000 starts the upper group, bits 16 to 23. Each Open and Close alarm has
                // its own counter, so if both are set on the same samples, each runs toward its
                // own callback independently.
                if (CallBack_Early_Warning_PD_SD1_Open != null)
                {
                    if (isAlarm)
                    {
                        //以前没有这个报警,次数需要加起来
                        if (alarmTimes[module].Early_Warning_PD_SD1_Open_Times <= 0)
                        {
                            alarmTimes[module].Early_Warning_PD_SD1_Open_Times = 1;
                        }
                        else if (alarmTimes[module].Early_Warning_PD_SD1_Open_Times <= maxAlarmTimes)//原来有这个报警,并且没有达到最大值,加一
                        {
                            alarmTimes[module].Early_Warning_PD_SD1_Open_Times++;
                        }
                        if (alarmTimes[module].Early_Warning_PD_SD1_Open_Times == maxAlarmTimes)//达到了最大报警次数,这里只用等于,可以保证只触发一次,记录上报,但是一旦出现其他的检测类型,就继续记录了
                        {
                            CallBack_Early_Warning_PD_SD1_Open(module, true);
                        }
                    }
                    else
                    {
                        //以前没有这个报警,次数需要加起来
                        if (alarmTimes[module].Early_Warning_PD_SD1_Open_Times >= 0)
                        {
                            alarmTimes[module].Early_Warning_PD_SD1_Open_Times = -1;
                        }
                        else if (alarmTimes[module].Early_Warning_PD_SD1_Open_Times * -1 <= maxAlarmTimes)//原来有这个报警,并且没有达到最大值,加一
                        {
                            alarmTimes[module].Early_Warning_PD_SD1_Open_Times--;
                        }
                        if (alarmTimes[module].Early_Warning_PD_SD1_Open_Times * -1 == maxAlarmTimes)//达到了最大报警次数,这里只用等于,可以保证只触发一次,记录上报,但是一旦出现其他的检测类型,就继续记录了
                        {
                            CallBack_Early_Warning_PD_SD1_Open(module, false);
                        }
                    }
                }

                //PD_SD1_Close
                isAlarm = (value & 0x00020000) == 0x00020000;
                // Bit 0x20000. It is counted separately from the Open bit just above, so both can
                // report true in the same sample if both stayed set for maxAlarmTimes samples.
                if (CallBack_Early_Warning_PD_SD1_Close != null)
                {
                    if (isAlarm)
                    {
                        //以前没有这个报警,次数需要加起来
                        if (alarmTimes[module].Early_Warning_PD_SD1_Close_Times <= 0)
                        {
                            alarmTimes[module].Early_Warning_PD_SD1_Close_Times = 1;
                        }
                        else if (alarmTimes[module].Early_Warning_PD_SD1_Close_Times <= maxAlarmTimes)//原来有这个报警,并且没有达到最大值,加一
                        {
                            alarmTimes[module].Early_Warning_PD_SD1_Close_Times++;
                        }
                        if (alarmTimes[module].Early_Warning_PD_SD1_Close_Times == maxAlarmTimes)//达到了最大报警次数,这里只用等于,可以保证只触发一次,记录上报,但是一旦出现其他的检测类型,就继续记录了
                        {
                            CallBack_Early_Warning_PD_SD1_Close(module, true);
                        }
                    }
                    else
                    {
                        //以前没有这个报警,次数需要加起来
                        if (alarmTimes[module].Early_Warning_PD_SD1_Close_Times >= 0)
                        {
                            alarmTimes[module].Early_Warning_PD_SD1_Close_Times = -1;
                        }
                        else if (alarmTimes[module].Early_Warning_PD_SD1_Close_Times * -1 <= maxAlarmTimes)//原来有这个报警,并且没有达到最大值,加一
                        {
                            alarmTimes[module].Early_Warning_PD_SD1_Close_Times--;
                        }
                        if (alarmTimes[module].Early_Warning_PD_SD1_Close_Times * -1 == maxAlarmTimes)//达到了最大报警次数,这里只用等于,可以保证只触发一次,记录上报,但是一旦出现其他的检测类型,就继续记录了
                        {
                            CallBack_Early_Warning_PD_SD1_Close(module, false);
                        }
                    }
                }

                //PD1_Open
                isAlarm = (value & 0x00040000) == 0x00040000;
                // Bit 0x40000 feeds the PD1_Open counter and handler.
                if (CallBack_Early_Warning_PD1_Open != null)
                {
                    if (isAlarm)
                    {
                        //以前没有这个报警,次数需要加起来
                        if (alarmTimes[module].Early_Warning_PD1_Open_Times <= 0)
                        {
                            alarmTimes[module].Early_Warning_PD1_Open_Times = 1;
                        }
                        else if (alarmTimes[module].Early_Warning_PD1_Open_Times <= maxAlarmTimes)//原来有这个报警,并且没有达到最大值,加一
                        {
                            alarmTimes[module].Early_Warning_PD1_Open_Times++;
                        }
                        if (alarmTimes[module].Early_Warning_PD1_Open_Times == maxAlarmTimes)//达到了最大报警次数,这里只用等于,可以保证只触发一次,记录上报,但是一旦出现其他的检测类型,就继续记录了
                        {
                            CallBack_Early_Warning_PD1_Open(module, true);
                        }
                    }
                    else
                    {
                        //以前没有这个报警,次数需要加起来
                        if (alarmTimes[module].Early_Warning_PD1_Open_Times >= 0)
                        {
                            alarmTimes[module].Early_Warning_PD1_Open_Times = -1;
                        }
                        else if (alarmTimes[module].Early_Warning_PD1_Open_Times * -1 <= maxAlarmTimes)//原来有这个报警,并且没有达到最大值,加一
                        {
                            alarmTimes[module].Early_Warning_PD1_Open_Times--;
                        }
                        if (alarmTimes[module].Early_Warning_PD1_Open_Times * -1 == maxAlarmTimes)//达到了最大报警次数,这里只用等于,可以保证只触发一次,记录上报,但是一旦出现其他的检测类型,就继续记录了
                        {
                            CallBack_Early_Warning_PD1_Open(module, false);
                        }
                    }
                }

                //PD1_Close
                isAlarm = (value & 0x00080000) == 0x00080000;
                // Bit 0x80000 feeds the PD1_Close counter and handler, using the same signed run
                // rule.
                if (CallBack_Early_Warning_PD1_Close != null)
                {
                    if (isAlarm)
                    {
                        //以前没有这个报警,次数需要加起来
                        if (alarmTimes[module].Early_Warning_PD1_Close_Times <= 0)
                        {
                            alarmTimes[module].Early_Warning_PD1_Close_Times = 1;
                        }
                        else if (alarmTimes[module].Early_Warning_PD1_Close_Times <= maxAlarmTimes)//原来有这个报警,并且没有达到最大值,加一
                        {
                            alarmTimes[module].Early_Warning_PD1_Close_Times++;
                        }
                        if (alarmTimes[module].Early_Warning_PD1_Close_Times == maxAlarmTimes)//达到了最大报警次数,这里只用等于,可以保证只触发一次,记录上报,但是一旦出现其他的检测类型,就继续记录了
                        {
                            CallBack_Early_Warning_PD1_Close(module, true);
                        }
                    }
                    else
                    {
                        //以前没有这个报警,次数需要加起来
                        if (alarmTimes[module].Early_Warning_PD1_Close_Times >= 0)
                        {
                            alarmTimes[module].Early_Warning_PD1_Close_Times = -1;
                        }
                        else if (alarmTimes[module].Early_Warning_PD1_Close_Times * -1 <= maxAlarmTimes)//原来有这个报警,并且没有达到最大值,加一
                        {
                            alarmTimes[module].Early_Warning_PD1_Close_Times--;
                        }
                        if (alarmTimes[module].Early_Warning_PD1_Close_Times * -1 == maxAlarmTimes)//达到了最大报警次数,这里只用等于,可以保证只触发一次,记录上报,但是一旦出现其他的检测类型,就继续记录了
                        {
                            CallBack_Early_Warning_PD1_Close(module, false);
                        }
                    }
                }

                //PD2_Open
                isAlarm = (value & 0x00100000) == 0x00100000;
                // Bit 0x100000 feeds the PD2_Open counter and handler.
                if (CallBack_Early_Warning_PD2_Open != null)
                {
                    if (isAlarm)
                    {
                        //以前没有这个报警,次数需要加起来
                        if (alarmTimes[module].Early_Warning_PD2_Open_Times <= 0)
                        {
                            alarmTimes[module].Early_Warning_PD2_Open_Times = 1;
                        }
                        else if (alarmTimes[module].Early_Warning_PD2_Open_Times <= maxAlarmTimes)//原来有这个报警,并且没有达到最大值,加一
                        {
                            alarmTimes[module].Early_Warning_PD2_Open_Times++;
                        }
                        if (alarmTimes[module].Early_Warning_PD2_Open_Times == maxAlarmTimes)//达到了最大报警次数,这里只用等于,可以保证只触发一次,记录上报,但是一旦出现其他的检测类型,就继续记录了
                        {
                            CallBack_Early_Warning_PD2_Open(module, true);
                        }
                    }
                    else
                    {
                        //以前没有这个报警,次数需要加起来
                        if (alarmTimes[module].Early_Warning_PD2_Open_Times >= 0)
                        {
                            alarmTimes[module].Early_Warning_PD2_Open_Times = -1;
                        }
                        else if (alarmTimes[module].Early_Warning_PD2_Open_Times * -1 <= maxAlarmTimes)//原来有这个报警,并且没有达到最大值,加一
                        {
                            alarmTimes[module].Early_Warning_PD2_Open_Times--;
                        }
                        if (alarmTimes[module].Early_Warning_PD2_Open_Times * -1 == maxAlarmTimes)//达到了最大报警次数,这里只用等于,可以保证只触发一次,记录上报,但是一旦出现其他的检测类型,就继续记录了
                        {
                            CallBack_Early_Warning_PD2_Open(module, false);
                        }
                    }
                }

                //PD2_Close
                isAlarm = (value & 0x00200000) == 0x00200000;
                // Bit 0x200000 feeds the PD2_Close counter and handler.
                if (CallBack_Early_Warning_PD2_Close != null)
                {
                    if (isAlarm)
                    {
                        //以前没有这个报警,次数需要加起来
                        if (alarmTimes[module].Early_Warning_PD2_Close_Times <= 0)
                        {
                            alarmTimes[module].Early_Warning_PD2_Close_Times = 1;
                        }
                        else if (alarmTimes[module].Early_Warning_PD2_Close_Times <= maxAlarmTimes)//原来有这个报警,并且没有达到最大值,加一
                        {
                            alarmTimes[module].Early_Warning_PD2_Close_Times++;
                        }
                        if (alarmTimes[module].Early_Warning_PD2_Close_Times == maxAlarmTimes)//达到了最大报警次数,这里只用等于,可以保证只触发一次,记录上报,但是一旦出现其他的检测类型,就继续记录了
                        {
                            CallBack_Early_Warning_PD2_Close(module, true);
                        }
                    }
                    else
                    {
                        //以前没有这个报警,次数需要加起来
                        if (alarmTimes[module].Early_Warning_PD2_Close_Times >= 0)
                        {
                            alarmTimes[module].Early_Warning_PD2_Close_Times = -1;
                        }
                        else if (alarmTimes[module].Early_Warning_PD2_Close_Times * -1 <= maxAlarmTimes)//原来有这个报警,并且没有达到最大值,加一
                        {
                            alarmTimes[module].Early_Warning_PD2_Close_Times--;
                        }
                        if (alarmTimes[module].Early_Warning_PD2_Close_Times * -1 == maxAlarmTimes)//达到了最大报警次数,这里只用等于,可以保证只触发一次,记录上报,但是一旦出现其他的检测类型,就继续记录了
                        {
                            CallBack_Early_Warning_PD2_Close(module, false);
                        }
                    }
                }

                //Strong_Bwd_Light
                isAlarm = (value & 0x00400000) == 0x00400000;
                // Bit 0x400000 feeds the Strong_Bwd_Light counter. It is independent of the
                // Bwd_Light bit below, so a value such as 0x00C00000 advances both runs.
                if (CallBack_Early_Warning_Strong_Bwd_Light != null)
                {
                    if (isAlarm)
                    {
                        //以前没有这个报警,次数需要加起来
                        if (alarmTimes[module].Early_Warning_Strong_Bwd_Light_Times <= 0)
                        {
                            alarmTimes[module].Early_Warning_Strong_Bwd_Light_Times = 1;
                        }
                        else if (alarmTimes[module].Early_Warning_Strong_Bwd_Light_Times <= maxAlarmTimes)//原来有这个报警,并且没有达到最大值,加一
                        {
                            alarmTimes[module].Early_Warning_Strong_Bwd_Light_Times++;
                        }
                        if (alarmTimes[module].Early_Warning_Strong_Bwd_Light_Times == maxAlarmTimes)//达到了最大报警次数,这里只用等于,可以保证只触发一次,记录上报,但是一旦出现其他的检测类型,就继续记录了
                        {
                            CallBack_Early_Warning_Strong_Bwd_Light(module, true);
                        }
                    }
                    else
                    {
                        //以前没有这个报警,次数需要加起来
                        if (alarmTimes[module].Early_Warning_Strong_Bwd_Light_Times >= 0)
                        {
                            alarmTimes[module].Early_Warning_Strong_Bwd_Light_Times = -1;
                        }
                        else if (alarmTimes[module].Early_Warning_Strong_Bwd_Light_Times * -1 <= maxAlarmTimes)//原来有这个报警,并且没有达到最大值,加一
                        {
                            alarmTimes[module].Early_Warning_Strong_Bwd_Light_Times--;
                        }
                        if (alarmTimes[module].Early_Warning_Strong_Bwd_Light_Times * -1 == maxAlarmTimes)//达到了最大报警次数,这里只用等于,可以保证只触发一次,记录上报,但是一旦出现其他的检测类型,就继续记录了
                        {
                            CallBack_Early_Warning_Strong_Bwd_Light(module, false);
                        }
                    }
                }

                //Bwd_Light
                isAlarm = (value & 0x00800000) == 0x00800000;
                // Bit 0x800000 is the last alarm bit that the summary mask covers. No handler in
                // this method reads bits 24 to 31.
                if (CallBack_Early_Warning_Bwd_Light != null)
                {
                    if (isAlarm)
                    {
                        //以前没有这个报警,次数需要加起来
                        if (alarmTimes[module].Early_Warning_Bwd_Light_Times <= 0)
                        {
                            alarmTimes[module].Early_Warning_Bwd_Light_Times = 1;
                        }
                        else if (alarmTimes[module].Early_Warning_Bwd_Light_Times <= maxAlarmTimes)//原来有这个报警,并且没有达到最大值,加一
                        {
                            alarmTimes[module].Early_Warning_Bwd_Light_Times++;
                        }
                        if (alarmTimes[module].Early_Warning_Bwd_Light_Times == maxAlarmTimes)//达到了最大报警次数,这里只用等于,可以保证只触发一次,记录上报,但是一旦出现其他的检测类型,就继续记录了
                        {
                            CallBack_Early_Warning_Bwd_Light(module, true);
                        }
                    }
                    else
                    {
                        //以前没有这个报警,次数需要加起来
                        if (alarmTimes[module].Early_Warning_Bwd_Light_Times >= 0)
                        {
                            alarmTimes[module].Early_Warning_Bwd_Light_Times = -1;
                        }
                        else if (alarmTimes[module].Early_Warning_Bwd_Light_Times * -1 <= maxAlarmTimes)//原来有这个报警,并且没有达到最大值,加一
                        {
                            alarmTimes[module].Early_Warning_Bwd_Light_Times--;
                        }
                        if (alarmTimes[module].Early_Warning_Bwd_Light_Times * -1 == maxAlarmTimes)//达到了最大报警次数,这里只用等于,可以保证只触发一次,记录上报,但是一旦出现其他的检测类型,就继续记录了
                        {
                            CallBack_Early_Warning_Bwd_Light(module, false);
                        }
                    }
                }

                #endregion
            }
            else
            {
                #region  检测
                // Only the QBHT alarm is debounced for non-FPGA modules. Every other bit of value
                // is ignored here, just as the 0x80 summary mask ignores it.
                bool isAlarm;

                //QBHT
                isAlarm = (value & 0x00000080) == 0x00000080;
                // Uses the same CallBack_Early_Warning_QBHT handler as the FPGA branch, and the
                // module's own QBHT counter. One handler therefore receives QBHT reports from both
                // kinds of module, told apart by the module argument.
                if (CallBack_Early_Warning_QBHT != null)
                {
                    if (isAlarm)
                    {
                        //以前没有这个报警,次数需要加起来
                        if (alarmTimes[module].Early_Warning_QBHT_Times <= 0)
                        {
                            alarmTimes[module].Early_Warning_QBHT_Times = 1;
                        }
                        else if (alarmTimes[module].Early_Warning_QBHT_Times <= maxAlarmTimes)//原来有这个报警,并且没有达到最大值,加一
                        {
                            alarmTimes[module].Early_Warning_QBHT_Times += 1;
                        }
                        // The threshold and run rules match the FPGA branch. With maxAlarmTimes =
                        // 3, three consecutive samples with 0x80 set give one true call.
                        if (alarmTimes[module].Early_Warning_QBHT_Times == maxAlarmTimes)//达到了最大报警次数,这里只用等于,可以保证只触发一次,记录上报,但是一旦出现其他的检测类型,就继续记录了
                        {
                            CallBack_Early_Warning_QBHT(module, true);
                        }
                    }
                    else
                    {
                        //以前没有这个报警,次数需要加起来
                        if (alarmTimes[module].Early_Warning_QBHT_Times >= 0)
                        {
                            alarmTimes[module].Early_Warning_QBHT_Times = -1;
                        }
                        else if (alarmTimes[module].Early_Warning_QBHT_Times * -1 <= maxAlarmTimes)//原来有这个报警,并且没有达到最大值,加一
                        {
                            alarmTimes[module].Early_Warning_QBHT_Times -= 1;
                        }
                        // Three consecutive samples without 0x80 give one false call, even for a
                        // module that never reported true.
                        if (alarmTimes[module].Early_Warning_QBHT_Times * -1 == maxAlarmTimes)//达到了最大报警次数,这里只用等于,可以保证只触发一次,记录上报,但是一旦出现其他的检测类型,就继续记录了
                        {
                            CallBack_Early_Warning_QBHT(module, false);
                        }
                    }
                }
                #endregion
            }
        }

        #endregion    
    }
}
