/*
 * Grades each module's current alarm flags into a severity tier: 3 for a fatal alarm, 2 for a
 * non-fatal alarm, 1 for an early warning and 0 for none. Both Smart_Alarm_Range overloads walk
 * the same three stages in order: fatal MOS checks gated by the module's isEnable_Smart_Alarm_Red
 * setting, then the non-fatal Alarm2 chain, then the Early_Warning chain. Each stage runs only if
 * no earlier stage matched. All methods only read the shared alarmTimes and dic_Module lookups for
 * the module and change no state. Smart_Fatal_Alarm and Smart_NonFatal_Alarm run just the first or
 * second stage on its own and report which flag matched.
 */
namespace DradaVan
{
    public partial class DradaVan
    {
        /// <summary>
        /// Returns the tier without saying which flag caused it. It walks the same chains in the
        /// same order as the overload with out parameters, so both give the same tier for the same
        /// flags.
        /// </summary>
        public int Smart_Alarm_Range(ModuleEnum mod)
        {
            if (mod == ModuleEnum.MainCtrlBoard) return 0; //0 his no machine so we just set it to here 
            // Three states drive the stages: null means nothing has matched yet, true means a
            // fatal MOS alarm and false means a non-fatal alarm. Later stages test for null so
            // that once a higher tier has matched, lower flags are never examined.
            bool? isRed = null;
            // Set only in the early-warning stage, which runs only while isRed is still null. It
            // therefore matters only when no Alarm2 flag put the module in a red tier.
            bool isAMBER = false;

            // MO_MOS and PA_MOS count as fatal only when this per-module setting is true. When it
            // is false they are handled at the end of the non-fatal chain instead.
            if (dic_Module[mod].isEnable_Smart_Alarm_Red == true)
            {
                if (alarmTimes[mod].Alarm2_MO_MOS == true)
                {
                    isRed = true;
                }
                else if (alarmTimes[mod].Alarm2_PA_MOS == true)
                {
                    isRed = true;
                }
            }
            // Still null here means either the fatal setting was off or neither MOS flag was set.
            // Each branch of the else-if chain only records a non-fatal match, so only the first
            // true flag in this order is seen.
            if (isRed == null)
            {
                if (alarmTimes[mod].Alarm2_Burning_Fiber == true)
                {
                    isRed = false;
                }
                else if (alarmTimes[mod].Alarm2_PD_SD1_Open == true)
                {
                    isRed = false;
                }
                else if (alarmTimes[mod].Alarm2_PD_SD1_Close == true)
                {
                    isRed = false;
                }
                else if (alarmTimes[mod].Alarm2_PD1_Open == true)
                {
                    isRed = false;
                }
                else if (alarmTimes[mod].Alarm2_PD1_Close == true)
                {
                    isRed = false;
                }
                else if (alarmTimes[mod].Alarm2_PD2_Open == true)
                {
                    isRed = false;
                }
                else if (alarmTimes[mod].Alarm2_PD2_Close == true)
                {
                    isRed = false;
                }
                else if (alarmTimes[mod].Alarm2_Pump_Powered == true)
                {
                    isRed = false;
                }
                else if (alarmTimes[mod].Alarm2_Power_Attenuation == true)
                {
                    isRed = false;
                }
                else if (alarmTimes[mod].Alarm2_PowerSupply == true)
                {
                    isRed = false;
                }
                else if (alarmTimes[mod].Alarm2_Signal == true)
                {
                    isRed = false;
                }
                else if (alarmTimes[mod].Alarm2_OMH_Slope == true)
                {
                    isRed = false;
                }
                else if (alarmTimes[mod].Alarm2_EMH_Slope == true)
                {
                    isRed = false;
                }
                else if (alarmTimes[mod].Alarm2_OMH_Condensation == true)
                {
                    isRed = false;
                }
                else if (alarmTimes[mod].Alarm2_EMH_Condensation == true)
                {
                    isRed = false;
                }
                else if (dic_Module[mod].isEnable_Smart_Alarm_Red == false)
                {
                    // Reached only when every earlier non-fatal flag is false and the fatal
                    // setting compares equal to false. In that case a MOS flag gives tier 2
                    // instead of 3. With the setting on, a MOS flag would already have been caught
                    // as fatal above.
                    if (alarmTimes[mod].Alarm2_MO_MOS == true)
                    {
                        isRed = false;
                    }
                    else if (alarmTimes[mod].Alarm2_PA_MOS == true)
                    {
                        isRed = false;
                    }
                }

            }
            // Early warnings are examined only when no Alarm2 flag matched in either red stage.
            // Example: Alarm2_Signal and Early_Warning_BoxT both true gives isRed false, this
            // block is skipped and the method returns 2.
            if (isRed == null)
            {
                if (alarmTimes[mod].Early_Warning_BoxT == true)
                {
                    isAMBER = true;
                }
                else if (alarmTimes[mod].Early_Warning_BoxH == true)
                {
                    isAMBER = true;
                }
                else if (alarmTimes[mod].Early_Warning_OMT == true)
                {
                    isAMBER = true;
                }
                else if (alarmTimes[mod].Early_Warning_OMH == true)
                {
                    isAMBER = true;
                }
                else if (alarmTimes[mod].Early_Warning_EWBT == true)
                {
                    isAMBER = true;
                }
                else if (alarmTimes[mod].Early_Warning_OWBT1 == true)
                {
                    isAMBER = true;
                }
                else if (alarmTimes[mod].Early_Warning_OWBT2 == true)
                {
                    isAMBER = true;
                }
                else if (alarmTimes[mod].Early_Warning_QBHT == true)
                {
                    isAMBER = true;
                }
                else if (alarmTimes[mod].Early_Warning_PumpT == true)
                {
                    isAMBER = true;
                }
                else if (alarmTimes[mod].Early_Warning_CouplerT == true)
                {
                    isAMBER = true;
                }
                else if (alarmTimes[mod].Early_Warning_CPST1 == true)
                {
                    isAMBER = true;
                }
                else if (alarmTimes[mod].Early_Warning_CPST2 == true)
                {
                    isAMBER = true;
                }
                else if (alarmTimes[mod].Early_Warning_PD_SD1_Open == true)
                {
                    isAMBER = true;
                }
                else if (alarmTimes[mod].Early_Warning_PD_SD1_Close == true)
                {
                    isAMBER = true;
                }
                else if (alarmTimes[mod].Early_Warning_PD1_Open == true)
                {
                    isAMBER = true;
                }
                else if (alarmTimes[mod].Early_Warning_PD1_Close == true)
                {
                    isAMBER = true;
                }
                else if (alarmTimes[mod].Early_Warning_PD2_Open == true)
                {
                    isAMBER = true;
                }
                else if (alarmTimes[mod].Early_Warning_PD2_Close == true)
                {
                    isAMBER = true;
                }
                else if (alarmTimes[mod].Early_Warning_Strong_Bwd_Light == true)
                {
                    isAMBER = true;
                }
                else if (alarmTimes[mod].Early_Warning_Bwd_Light == true)
                {
                    isAMBER = true;
                }
            }

            // The nullable is tested against true and false explicitly, so the amber and green
            // branches are reached only when isRed stayed null.
            if (isRed == true) // mean the fatal (8/16 likes the RF PC J...)
                return 3;
            else if (isRed == false) //means the non-fatals (red)
                return 2;
            else if (isAMBER) //means the amber
                return 1;
            else        //green
                return 0;

        }

        // the hepler to select the range for bestcwav

        public int Smart_Alarm_Range(ModuleEnum mod, out int index_Alarm2, out int index_Early_Warning)
        {

            // Both out values start at -1 so that a caller can tell which chain matched. At most
            // one of them is changed: index_Alarm2 when a red tier is found, index_Early_Warning
            // only when the amber stage runs. A result of 0 leaves both at -1, and so does the
            // MainCtrlBoard early return.
            index_Alarm2 = -1;
            index_Early_Warning = -1;

            // The out values are already set above, so this early return still leaves both at -1
            // as the language requires.
            if (mod == ModuleEnum.MainCtrlBoard) return 0; //0 is no machine so we used to indicate it 
            bool? isRed = null;
            bool isAMBER = false;

            // Same gating as the first overload. The index assigned to a MOS flag is the same (8
            // or 9) whether it ends up fatal here or non-fatal further down. Only the returned
            // tier differs.
            if (dic_Module[mod].isEnable_Smart_Alarm_Red == true)
            {
                if (alarmTimes[mod].Alarm2_MO_MOS == true)
                {
                    isRed = true;
                    // Index 8 belongs to MO_MOS and 9 to PA_MOS in every method of this class. The
                    // non-fatal indices 0 to 7 and 10 to 16 fill in around them.
                    index_Alarm2 = 8;
                }
                else if (alarmTimes[mod].Alarm2_PA_MOS == true)
                {
                    isRed = true;
                    index_Alarm2 = 9;
                }
            }
            // The non-fatal chain mirrors the first overload branch for branch, so the tier always
            // agrees with it. The order of the branches, not the index value, decides which flag
            // is reported when several are set. For example, PD1_Open and Signal both true give
            // index 3.
            if (isRed == null)
            {
                if (alarmTimes[mod].Alarm2_Burning_Fiber == true)
                {
                    isRed = false;
                    // Burning_Fiber comes first in the chain, so it is reported as index 0 even
                    // when other non-fatal flags are also set.
                    index_Alarm2 = 0;
                }
                else if (alarmTimes[mod].Alarm2_PD_SD1_Open == true)
                {
                    isRed = false;
                    index_Alarm2 = 1;
                }
                else if (alarmTimes[mod].Alarm2_PD_SD1_Close == true)
                {
                    isRed = false;
                    index_Alarm2 = 2;
                }
                else if (alarmTimes[mod].Alarm2_PD1_Open == true)
                {
                    isRed = false;
                    index_Alarm2 = 3;
                }
                else if (alarmTimes[mod].Alarm2_PD1_Close == true)
                {
                    isRed = false;
                    index_Alarm2 = 4;
                }
                else if (alarmTimes[mod].Alarm2_PD2_Open == true)
                {
                    isRed = false;
                    index_Alarm2 = 5;
                }
                else if (alarmTimes[mod].Alarm2_PD2_Close == true)
                {
                    isRed = false;
                    index_Alarm2 = 6;
                }

                else if (alarmTimes[mod].Alarm2_Pump_Powered == true)
                {
                    isRed = false;
                    index_Alarm2 = 7;
                }
                else if (alarmTimes[mod].Alarm2_Power_Attenuation == true)
                {
                    isRed = false;
                    // The numbering jumps from 7 to 10 here because 8 and 9 are kept for the MOS
                    // flags handled at the end of the chain.
                    index_Alarm2 = 10;
                }
                else if (alarmTimes[mod].Alarm2_PowerSupply == true)
                {
                    isRed = false;
                    index_Alarm2 = 11;
                }
                else if (alarmTimes[mod].Alarm2_Signal == true)
                {
                    isRed = false;
                    index_Alarm2 = 12;
                }
                else if (alarmTimes[mod].Alarm2_OMH_Slope == true)
                {
                    isRed = false;
                    index_Alarm2 = 13;
                }
                else if (alarmTimes[mod].Alarm2_EMH_Slope == true)
                {
                    isRed = false;
                    index_Alarm2 = 14;
                }
                else if (alarmTimes[mod].Alarm2_OMH_Condensation == true)
                {
                    isRed = false;
                    index_Alarm2 = 15;
                }
                else if (alarmTimes[mod].Alarm2_EMH_Condensation == true)
                {
                    isRed = false;
                    index_Alarm2 = 16;
                }
                else if (dic_Module[mod].isEnable_Smart_Alarm_Red == false)
                {
                    // A MOS flag is reported with its usual index 8 or 9 but with tier 2. Example:
                    // the setting is false, only Alarm2_PA_MOS is true, so the method returns 2
                    // with index_Alarm2 = 9.
                    if (alarmTimes[mod].Alarm2_MO_MOS == true)
                    {
                        isRed = false;
                        index_Alarm2 = 8;
                    }
                    else if (alarmTimes[mod].Alarm2_PA_MOS == true)
                    {
                        isRed = false;
                        index_Alarm2 = 9;
                    }
                }
            }

            // Runs only when both red stages left isRed null, so index_Early_Warning is never set
            // together with index_Alarm2.
            if (isRed == null)
            {
                if (alarmTimes[mod].Early_Warning_BoxT == true)
                {
                    isAMBER = true;
                    // Indices 0 to 11 cover the early warnings from BoxT to CPST2. The photodiode
                    // and backward-light warnings after them use 16 to 23, and no flag here is
                    // given 12 to 15.
                    index_Early_Warning = 0;
                }
                else if (alarmTimes[mod].Early_Warning_BoxH == true)
                {
                    isAMBER = true;
                    index_Early_Warning = 1;
                }
                else if (alarmTimes[mod].Early_Warning_OMT == true)
                {
                    isAMBER = true;
                    index_Early_Warning = 2;
                }
                else if (alarmTimes[mod].Early_Warning_OMH == true)
                {
                    isAMBER = true;
                    index_Early_Warning = 3;
                }
                else if (alarmTimes[mod].Early_Warning_EWBT == true)
                {
                    isAMBER = true;
                    index_Early_Warning = 4;
                }
                else if (alarmTimes[mod].Early_Warning_OWBT1 == true)
                {
                    isAMBER = true;
                    index_Early_Warning = 5;
                }
                else if (alarmTimes[mod].Early_Warning_OWBT2 == true)
                {
                    isAMBER = true;
                    index_Early_Warning = 6;
                }
                else if (alarmTimes[mod].Early_Warning_QBHT == true)
                {
                    isAMBER = true;
                    index_Early_Warning = 7;
                }
                else if (alarmTimes[mod].Early_Warning_PumpT == true)
                {
                    isAMBER = true;
                    index_Early_Warning = 8;
                }
                else if (alarmTimes[mod].Early_Warning_CouplerT == true)
                {
                    isAMBER = true;
                    index_Early_Warning = 9;
                }
                else if (alarmTimes[mod].Early_Warning_CPST1 == true)
                {
                    isAMBER = true;
                    index_Early_Warning = 10;
                }
                else if (alarmTimes[mod].Early_Warning_CPST2 == true)
                {
                    isAMBER = true;
                    index_Early_Warning = 11;
                }
                else if (alarmTimes[mod].Early_Warning_PD_SD1_Open == true)
                {
                    isAMBER = true;
                    // Here the numbering jumps from 11 to 16. Callers that map index_Early_Warning
                    // to a table must use these exact values.
                    index_Early_Warning = 16;
                }
                else if (alarmTimes[mod].Early_Warning_PD_SD1_Close == true)
                {
                    isAMBER = true;
                    index_Early_Warning = 17;
                }
                else if (alarmTimes[mod].Early_Warning_PD1_Open == true)
                {
                    isAMBER = true;
                    index_Early_Warning = 18;
                }
                else if (alarmTimes[mod].Early_Warning_PD1_Close == true)
                {
                    isAMBER = true;
                    index_Early_Warning = 19;
                }
                else if (alarmTimes[mod].Early_Warning_PD2_Open == true)
                {
                    isAMBER = true;
                    index_Early_Warning = 20;
                }
                else if (alarmTimes[mod].Early_Warning_PD2_Close == true)
                {
                    isAMBER = true;
                    index_Early_Warning = 21;
                }
                else if (alarmTimes[mod].Early_Warning_Strong_Bwd_Light == true)
                {
                    isAMBER = true;
                    index_Early_Warning = 22;
                }
                else if (alarmTimes[mod].Early_Warning_Bwd_Light == true)
                {
                    isAMBER = true;
                    index_Early_Warning = 23;
                }
            }

            // The mapping is the same as in the first overload. The out values tell which flag
            // inside the tier was chosen.
            if (isRed == true) // mean the fatal (8/16 likes the RF PC J...)
                return 3;
            else if (isRed == false) //means the non-fatals (red)
                return 2;
            else if (isAMBER) //means the amber
                return 1;
            else        //green
                return 0;
        }

        /// <summary>
        /// Runs only the fatal stage of Smart_Alarm_Range. It returns true with index 8 or 9 only
        /// when the module's fatal setting is true and a MOS flag is set. It ignores every other
        /// Alarm2 and early-warning flag.
        /// </summary>
        public bool Smart_Fatal_Alarm(ModuleEnum mod, out int index_Alarm2)
        {

            // Stays -1 whenever the result is false, including for MainCtrlBoard and for modules
            // whose fatal setting is off.
            index_Alarm2 = -1;
            if (mod == ModuleEnum.MainCtrlBoard) return false; //0 is no machine so we used to indicate it 
            bool isRed = false;

            // MO_MOS is checked before PA_MOS, so when both are set the reported index is 8.
            if (dic_Module[mod].isEnable_Smart_Alarm_Red == true)
            {
                if (alarmTimes[mod].Alarm2_MO_MOS == true)
                {
                    isRed = true;
                    index_Alarm2 = 8;
                }
                else if (alarmTimes[mod].Alarm2_PA_MOS == true)
                {
                    isRed = true;
                    index_Alarm2 = 9;
                }
            }

            // A false result does not mean the module has no MOS alarm. With the setting off, MOS
            // flags are reported by Smart_NonFatal_Alarm instead.
            return isRed;
        }

        /// <summary>
        /// Runs the non-fatal stage on its own and returns true for the first non-fatal flag found
        /// in the same order and with the same indices as the tiered overload. Unlike
        /// Smart_Alarm_Range, it does not first check for a fatal alarm. A fatal MOS alarm
        /// therefore does not stop a non-fatal one from being reported here.
        /// </summary>
        public bool Smart_NonFatal_Alarm(ModuleEnum mod, out int index_Alarm2)
        {

            // Stays -1 whenever the result is false, so callers can use the index directly only
            // after a true result.
            index_Alarm2 = -1;
            if (mod == ModuleEnum.MainCtrlBoard) return false; //0 is no machine so we used to indicate it 
            bool isRed = false;


            // Example: the fatal setting is true, MO_MOS is true and Signal is true.
            // Smart_Fatal_Alarm gives true with index 8, this method gives true with index 12, and
            // Smart_Alarm_Range gives 3.
            if (alarmTimes[mod].Alarm2_Burning_Fiber == true)
            {
                isRed = true;
                index_Alarm2 = 0;
            }
            else if (alarmTimes[mod].Alarm2_PD_SD1_Open == true)
            {
                isRed = true;
                index_Alarm2 = 1;
            }
            else if (alarmTimes[mod].Alarm2_PD_SD1_Close == true)
            {
                isRed = true;
                index_Alarm2 = 2;
            }
            else if (alarmTimes[mod].Alarm2_PD1_Open == true)
            {
                isRed = true;
                index_Alarm2 = 3;
            }
            else if (alarmTimes[mod].Alarm2_PD1_Close == true)
            {
                isRed = true;
                index_Alarm2 = 4;
            }

            else if (alarmTimes[mod].Alarm2_PD2_Open == true)
            {
                isRed = true;
                index_Alarm2 = 5;
            }

            else if (alarmTimes[mod].Alarm2_PD2_Close == true)
            {
                isRed = true;
                index_Alarm2 = 6;
            }

            else if (alarmTimes[mod].Alarm2_Pump_Powered == true)
            {
                isRed = true;
                index_Alarm2 = 7;
            }
            else if (alarmTimes[mod].Alarm2_Power_Attenuation == true)
            {
                isRed = true;
                index_Alarm2 = 10;
            }
            else if (alarmTimes[mod].Alarm2_PowerSupply == true)
            {
                isRed = true;
                index_Alarm2 = 11;
            }
            else if (alarmTimes[mod].Alarm2_Signal == true)
            {
                isRed = true;
                index_Alarm2 = 12;
            }
            else if (alarmTimes[mod].Alarm2_OMH_Slope == true)
            {
                isRed = true;
                index_Alarm2 = 13;
            }
            else if (alarmTimes[mod].Alarm2_EMH_Slope == true)
            {
                isRed = true;
                index_Alarm2 = 14;
            }
            else if (alarmTimes[mod].Alarm2_OMH_Condensation == true)
            {
                isRed = true;
                index_Alarm2 = 15;
            }
            else if (alarmTimes[mod].Alarm2_EMH_Condensation == true)
            {
                isRed = true;
                index_Alarm2 = 16;
            }
            else if (dic_Module[mod].isEnable_Smart_Alarm_Red == false)
            {
                // As in the tiered overload, MOS flags reach the non-fatal set only when the fatal
                // setting compares equal to false and no earlier flag matched. With the setting
                // true and only MO_MOS set, this method returns false.
                if (alarmTimes[mod].Alarm2_MO_MOS == true)
                {
                    isRed = true;
                    index_Alarm2 = 8;
                }
                else if (alarmTimes[mod].Alarm2_PA_MOS == true)
                {
                    isRed = true;
                    index_Alarm2 = 9;
                }
            }


            // Here isRed simply means a non-fatal match was found. It is never null, unlike the
            // nullable of the same name in Smart_Alarm_Range.
            return isRed;
        }
    }

}
