/*
 * Combines the per-module alarm readings of a group into one group-level answer. The mid-power
 * group is read as a single module keyed ALL, so each method forwards to that entry. Every other
 * group walks the ModuleEnum names, skips ALL and queries each remaining module in turn.
 * IsAlarmSummary and IsAlarming return a three-state bool in which a true from any module beats
 * false, and false beats unknown. Smart_Alarm_Range ranks level 3 over 2 over 1 and reports which
 * module carried the winning level.
 */
using System;
using System.Management;


namespace DradaVan
{
    public partial class DradaVan
    {
        #region Auto 判定用
        /// <summary>
        /// 以群組中的所有模組來看，如果沒有發生警報(false)，有發生警報(true)，無法得知是否發生警報(null)。
        /// </summary>
        /// <returns></returns>
        public bool? IsAlarmSummary()
        {
            switch (myGroup)
            {
                case GroupEnum.Mid_Power_中功率:
                    //只有一個模組，就是取該模組
                    return dic_Module[ModuleEnum.ALL].alarmSummary.IsAlarm();

                // Two passes let a single alarming module outweigh any number of clean ones:
                // readings null, false, true give true, while null, false, null give false.
                default:
                    //有多個模組，只要有一個為真則回報真，皆為假則回報假，皆為空則回報空
                    foreach (var item in Enum.GetNames(typeof(ModuleEnum)))
                    {
                        //找出該module，忽略all
                        ModuleEnum _module = (ModuleEnum)Enum.Parse(typeof(ModuleEnum), item);
                        // ALL is skipped here, so in multi-module groups only the individual
                        // modules take part in the decision.
                        if (_module == ModuleEnum.ALL) continue;

                        //取出該module的結果
                        bool? _result = dic_Module[_module].alarmSummary.IsAlarm();

                        //如果存在警報，直接回傳警報
                        if (_result == true) return true;
                    }
                    // This pass is reached only when no module reported true, so the first false
                    // found decides the result.
                    foreach (var item in Enum.GetNames(typeof(ModuleEnum)))
                    {
                        //找出該module，忽略all
                        ModuleEnum _module = (ModuleEnum)Enum.Parse(typeof(ModuleEnum), item);
                        if (_module == ModuleEnum.ALL) continue;

                        //取出該module的結果
                        bool? _result = dic_Module[_module].alarmSummary.IsAlarm();

                        //如果本module沒有警報，那應該是沒有警報的狀態
                        if (_result == false) return false;

                    }
                    // Only reached when every module returned null, meaning none could tell either
                    // way.
                    return null;
            }
        }

        /// <summary>
        /// 以群組中的所有模組來看，如果沒有發生警報(false)，有發生警報(true)，無法得知是否發生警報(null)。
        /// </summary>
        /// <returns></returns>
        public bool? IsAlarming(out ModuleEnum? module)
        {
            //中功率單一模組的只要回傳該module的結果即可
            if (myGroup == GroupEnum.Mid_Power_中功率)
            {
                // The out module is ALL in this branch even when the result turns out to be null.
                module = ModuleEnum.ALL;

                return IsAlarming(ModuleEnum.ALL);
            }

            // Despite its name, this holds the last module seen with a false result, which is
            // reported when nothing alarms.
            ModuleEnum? moduleOfNull = null;

            foreach (var item in Enum.GetNames(typeof(ModuleEnum)))
            {
                //找出該module，忽略all
                ModuleEnum _module = (ModuleEnum)Enum.Parse(typeof(ModuleEnum), item);
                if (_module == ModuleEnum.ALL) continue;

                //取出該module的結果
                bool? _result = IsAlarming(_module);

                //如果存在警報，直接回傳警報
                if (_result == true)
                {
                    // The first alarming module in GetNames order ends the loop, so later modules
                    // are not queried.
                    module = _module;

                    return true;
                }

                //如果本module沒有警報，記下該module

                _result = IsAlarming(_module);

                // Each false overwrites the earlier one, so with modules A and B both false the
                // method reports B.
                if (_result == false)
                {
                    moduleOfNull = _module;
                }
            }

            //如果有module沒有警報，則回報沒有警報
            if (moduleOfNull != null)
            {
                module = moduleOfNull;

                return false;
            }

            //所有module皆查無結果，回報未知
            module = null;

            // Only reached if every module returned null, so no module can be named.
            return null;
        }

        /// <summary>
        /// 判斷 Laser 警報的優先度，並回傳發生該警報的 module。
        /// 0 : Laser 正常，沒有警報
        /// 1 : Laser Warning Alarm
        /// 2 : Laser Align Alarm
        /// 3 : Laser Critical Alarm
        /// </summary>
        /// <returns></returns>                            
        public int Smart_Alarm_Range(out ModuleEnum? module) // 回傳 int number 判斷報警優先度 , out for module
        {
            //中功率單一模組的只要回傳該module的結果即可
            if (myGroup == GroupEnum.Mid_Power_中功率)
            {
                // The level comes straight from ALL, and module is ALL even when that level is 0.
                module = ModuleEnum.ALL;

                return Smart_Alarm_Range(ModuleEnum.ALL);
            }

            // Separate passes, each stopping at its first match, give priority by level rather
            // than by module order: with levels A=1 and B=3 the result is 3 with B, not 1 with A.
            ModuleEnum? moduleOfFault = null; // critical alarm
            ModuleEnum? moduleOfAlign = null; // Align alarm
            ModuleEnum? moduleOfWarning = null; // Warning alarm

            //先找出第一個發生 critical alarm 的 module
            foreach (var item in Enum.GetNames(typeof(ModuleEnum)))
            {
                //找出該module，忽略all
                ModuleEnum _module = (ModuleEnum)Enum.Parse(typeof(ModuleEnum), item);
                if (_module == ModuleEnum.ALL) continue;

                //取出該module的判別
                int _result = Smart_Alarm_Range(_module);

                if (_result == 3)
                {
                    moduleOfFault = _module;
                    break;  //stop foreach 
                }
            }

            //沒有 critical alarm 時，找出第一個發生 Align alarm 的 module
            if (moduleOfFault == null)
            {
                // Skipped once a critical module is found, so lower levels are only searched when
                // needed.
                foreach (var item in Enum.GetNames(typeof(ModuleEnum)))
                {
                    //找出該module，忽略all
                    ModuleEnum _module = (ModuleEnum)Enum.Parse(typeof(ModuleEnum), item);
                    if (_module == ModuleEnum.ALL) continue;

                    //取出該module的判別
                    int _result = Smart_Alarm_Range(_module);

                    if (_result == 2)
                    {
                        moduleOfAlign = _module;
                        break;  //stop foreach 
                    }
                }
            }

            //沒有 critical 與 Align alarm 時，找出第一個發生 Warning alarm 的 module
            if (moduleOfFault == null && moduleOfAlign == null)
            {
                foreach (var item in Enum.GetNames(typeof(ModuleEnum)))
                {
                    //找出該module，忽略all
                    ModuleEnum _module = (ModuleEnum)Enum.Parse(typeof(ModuleEnum), item);
                    if (_module == ModuleEnum.ALL) continue;

                    //取出該module的判別
                    int _result = Smart_Alarm_Range(_module);

                    // A module level other than 1, 2 or 3 matches no pass, so such a module counts
                    // as normal.
                    if (_result == 1)
                    {
                        moduleOfWarning = _module;
                        break;  //stop foreach 
                    }
                }
            }

            // At most one of the three variables can be set, because each later pass runs only
            // when the earlier ones found nothing.
            if (moduleOfFault != null)// moduleOfFault not null => critical alarm find out 
            {
                module = moduleOfFault;
                return 3;
            }
            if (moduleOfAlign != null) // moduleOfAlign not null => Align alarm find out
            {
                module = moduleOfAlign;
                return 2;
            }
            if (moduleOfWarning != null) // moduleOfWarning not null => Warning alarm find out
            {
                module = moduleOfWarning;
                return 1;
            }

            // No alarm found, Laser normal
            module = null;
            // Returned with a null module when no module reported level 1, 2 or 3.
            return 0;
        }
        #endregion
    }
}
