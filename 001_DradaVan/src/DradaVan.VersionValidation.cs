/*
 * Declares the callback events this device class raises for alarms, early warnings and live
 * status, and holds the public checks for password time limits and firmware versions. The two
 * counters read the manufacturer and agent time-limit buffers and the agent mode flag.
 * ClearMonthsBuf resets all three, after which both counters return null until every slot is
 * filled. Each feature check reads a module's version from dic_Ver_MCU and passes it to one of the
 * two Is_Version_Valid overloads. The backward-reflection/QBHT check and the CPST check also
 * depend on the currently selected module in selectedMod.
 */
using System;
using System.Collections.Generic;

namespace DradaVan
{
    public partial class DradaVan
    {
      
       #region 成员变量
        //厂家总密码输入机会
       #endregion
       #region 公有属性
       //当前选择的设备类型（2个MC）
       #endregion
       #region 事件回调

        #region 报警       
        public event dReceive_Bool CallBack_Alarm2_PD_SD1_Open;            //PD-SD1开路
        public event dReceive_Bool CallBack_Alarm2_PD_SD1_Close;             //PD-SD1短路                          
        public event dReceive_Bool CallBack_Alarm2_PD1_Open;              //PD1开路        
        public event dReceive_Bool CallBack_Alarm2_PD1_Close;               // PD1短路   
        public event dReceive_Bool CallBack_Alarm2_PD2_Open;                   //PD2开路        
        public event dReceive_Bool CallBack_Alarm2_PD2_Close;                 //PD2短路 
        public event dReceive_Bool CallBack_Alarm2_Pump_Powered;          //泵浦源掉电        
        public event dReceive_Bool CallBack_Alarm2_MO_MOS;             //MO_MOS开路阻焊
        public event dReceive_Bool CallBack_Alarm2_PA_MOS;             //PA_MOS开路阻焊
        public event dReceive_Bool CallBack_Alarm2_WBT;             //工作热敏
        public event dReceive_Bool CallBack_PST_1_slope_alarm;             //CPST1
        public event dReceive_Bool CallBack_PST_2_slope_alarm; 
        public event dReceive_Bool CallBack_Spatial_Light_alarm; 
        public event dReceive_Bool CallBack_ALE_alarm; 
        public event dReceive_Bool CallBack_Alarm2_Power_Attenuation;            //电源异常
        public event dReceive_Bool CallBack_Alarm2_PowerSupply;         //光电开路短路 
        public event dReceive_Bool CallBack_Alarm2_Signal;                //信号开路短路    
        public event dReceive_Bool CallBack_Alarm2_OMH_Slope;                   //光敏开路短路     
        public event dReceive_Bool CallBack_Alarm2_EMH_Slope;               //电敏开路短路     
        public event dReceive_Bool CallBack_Alarm2_OMH_Condensation;                   //光敏凝露开路短路     
        public event dReceive_Bool CallBack_Alarm2_EMH_Condensation;               //电敏凝露开路短路     
        public event dReceive_Bool CallBack_Alarm_Combiner_OMT;             //光纤合路器超温
        public event dReceive_Bool CallBack_Alarm_Combiner_OMH;            //光纤合路湿度光敏
        public event dReceive_Bool CallBack_Alarm_Combiner_WBT;            //工作点温超温
        public event dReceive_Bool CallBack_Alarm_CombinerT1;                 //合波1热敏开路短路
        public event dReceive_Bool CallBack_Alarm_CombinerT2;                //合波2热敏开路短路
        public event dReceive_Bool CallBack_Alarm_Laser_Error;                //激光器报错
        public event dReceive_Bool CallBack_Alarm_Communication_Mod;        //通讯模块连接异常
        public event dReceive_Bool CallBack_Alarm_LowTemp;                   //低温
        public event dReceive_Bool CallBack_Alarm_Humi_Slope;             //湿度光敏开路
        public event dReceive_Bool CallBack_Alarm_MB_Dewed2;                //主控板凝露
        public event dReceive_Bool CallBack_Alarm_Combiner_PD;             //合波PD
        public event dReceive_Bool CallBack_Alarm_CombinerForwardLight;  //合波正相光
        #endregion
        #region 预警
        public event dReceive_Bool CallBack_Early_Warning_BoxT;             //外壳超温预警
        public event dReceive_Bool CallBack_Early_Warning_BoxH;                   //外壳湿度预警   
        public event dReceive_Bool CallBack_Early_Warning_OMT;             //环境超温预警
        public event dReceive_Bool CallBack_Early_Warning_OMH;             //环境湿度预警
        public event dReceive_Bool CallBack_Early_Warning_EWBT;                  //站立点温预警   
        public event dReceive_Bool CallBack_Early_Warning_OWBT1;              //运行点1温预警
        public event dReceive_Bool CallBack_Early_Warning_OWBT2;              //运行点2温预警
        public event dReceive_Bool CallBack_Early_Warning_QBHT;                 //泵浦合路器 温度预警   
        public event dReceive_Bool CallBack_Early_Warning_PumpT;               //泵浦源1温度预警
        public event dReceive_Bool CallBack_Early_Warning_CouplerT;           //光纤耦合器温度预警
        public event dReceive_Bool CallBack_Early_Warning_CPST1;                  //CPST1预警
        public event dReceive_Bool CallBack_Early_Warning_CPST2;                     //CPST2预警
        public event dReceive_Bool CallBack_Early_Warning_PD_SD1_Open;               //PD_SD1开路预警
        public event dReceive_Bool CallBack_Early_Warning_PD_SD1_Close;               //PD_SD1短路预警
        public event dReceive_Bool CallBack_Early_Warning_PD1_Open;                  //PD1开路预警
        public event dReceive_Bool CallBack_Early_Warning_PD1_Close;                  //PD1短路预警
        public event dReceive_Bool CallBack_Early_Warning_PD2_Open;                   //PD2开路预警
        public event dReceive_Bool CallBack_Early_Warning_PD2_Close;                  //PD2短路预警
        public event dReceive_Bool CallBack_Early_Warning_Strong_Bwd_Light;       //强反馈光预警
        public event dReceive_Bool CallBack_Early_Warning_Bwd_Light;                   //后向反射光预警
        #endregion

        #region 实时状态
       public event CallBackPower mCallBackPower;         //功率反馈回调
       public event CallBackFREQ mCallBackFREQ;           //频率反馈回调
       public event CallBackDutyCycle mCallBackDutyCycle;       //占空比反馈回调
       public event CallBackLightingONOFF mCallBackLightingONOFF;   //LD出光状态和开关反馈回调
       public event CallBack_ReadMaxPower mCallBack_ReadMaxPower;    //最大功率值查询回调
       public event CallBack_Read_Light_Emitting_Signal mCallBack_Read_Light_Emitting_Signal;    //出光信号回调
        #endregion

       public event dNoParam ChangeMachine_CallBack;

       #endregion

        #region 报警统计

        #region 主控
        #endregion
        #region 其他模块
        #endregion
        #endregion
        #region 公有方法

        /// <summary>
        /// 有效密码计数（厂家）
        /// </summary>
        public int? Valid_Pwd_Count_Manf()
        {
            // Counts the slots whose limit falls between 1 and 24 inclusive; values outside that
            // range are skipped. Any null slot returns null at once, even after earlier slots were
            // counted. A partly filled buffer therefore reports null, never a partial count.
            // Example: {3, 0, 24, 25, 1, 12} counts 3, 24, 1 and 12, giving 4.
            int ct = 0;//有效计数

            for (int i = 0; i < time_Limit_Manf.Length; i++)
            {
                if (time_Limit_Manf[i] != null)
                {
                    if (time_Limit_Manf[i] >= 1 && time_Limit_Manf[i] <= 24)             
                    {
                        ++ct;
                    }
                }
                else
                {
                    return null;
                }
            }

            return ct;
        }

        /// <summary>
        /// 有效密码计数（代理商）
        /// </summary>
        public int? Valid_Pwd_Count_Agent()
        {
            // accuracy_Agent is a three-state switch that picks the valid range. Null means the
            // mode is unknown, so no count is given. False uses the same 1 to 24 range as the
            // manufacturer count. True widens it to 1 to 730.
            if (accuracy_Agent == null)
            {
                return null;
            }

            if (accuracy_Agent == false)
            {
                int ct = 0;//有效计数

                // Same rule as the manufacturer count: out-of-range values are skipped, and a null
                // slot returns null for the whole count.
                for (int i = 0; i < time_Limit_Agent.Length; i++)
                {
                    if (time_Limit_Agent[i] != null)
                    {
                        if (time_Limit_Agent[i] >= 1 && time_Limit_Agent[i] <= 24)
                        {
                            ++ct;
                        }
                    }
                    else
                    {
                        return null;
                    }
                }

                return ct;
            }
            else if (accuracy_Agent == true)
            {
                int ct = 0;//有效计数
                for (int i = 0; i < time_Limit_Agent.Length; i++)
                {
                    if (time_Limit_Agent[i] != null)
                    { 
                        // The upper bound is 365 * 2 = 730 inclusive, so 730 counts and 731 does
                        // not; 0 never counts.
                        if (time_Limit_Agent[i] >= 1 && time_Limit_Agent[i] <= 365 * 2)             
                        {
                            ++ct;
                        }
                    }
                    else
                    {
                        return null;
                    }
                }

                return ct;
            }

            return 0;
        }

        /// <summary>
        /// 清除厂家权限内存
        /// </summary>
        public void ClearMonthsBuf()
        {
            // The buffers are replaced with six empty slots each. Both counters will return null
            // until every slot holds a value, and the agent counter also returns null until
            // accuracy_Agent is set again.
            time_Limit_Manf = new int?[6];
            time_Limit_Agent = new int?[6];
            accuracy_Agent = null;
        }  

        private void ClearDueBuf()
        {
            //统一处理
            mainBoard_AlarmTimes.Due_Manufacturer_Times = 0;
            // The main board's due counts are kept in mainBoard_AlarmTimes, separate from the
            // per-module alarmTimes collection, so they are zeroed here directly.
            mainBoard_AlarmTimes.Due_Agent_Times = 0;

            // Walks every name in ModuleEnum and converts each back to its value, so each enum
            // member except the main board is indexed in alarmTimes. That collection must hold an
            // entry for each of them, including ALL.
            foreach (string mod in System.Enum.GetNames(typeof(ModuleEnum)))
            {
                ModuleEnum temp = (ModuleEnum)System.Enum.Parse(typeof(ModuleEnum), mod);

                //放过主控板
                if (temp == ModuleEnum.MainCtrlBoard)
                {
                    // Skipped because the main board's counts were already cleared above through
                    // mainBoard_AlarmTimes.
                    continue;
                }

                alarmTimes[temp].Due_Manufacturer_Times = 0;
                alarmTimes[temp].Due_Agent_Times = 0;
            }
        }

        public void Refresh_Connected_Mod()
        {
        }



        /// <summary>
        /// 是否是正确的版号
        /// </summary>
        public bool Is_Version_Valid(VersionInfo info,int Ver_Major,int Ver_Minor)
        {
            // Checks that info is at or above the Ver_Major.Ver_Minor threshold. A higher major
            // passes whatever its minor is. Example with threshold 6.12: 7.0 passes, 6.12 passes,
            // 6.11 fails and 5.99 fails.
            if (info.Ver_Major > Ver_Major)
            {
                return true;
            }
            if (info.Ver_Major == Ver_Major && info.Ver_Minor >= Ver_Minor)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 是否匹配，左闭右闭函数
        /// </summary>
        public bool Is_Version_Valid(VersionInfo info, int Ver_Major_Left,int Ver_Minor_Left, int Ver_Major_Right, int Ver_Minor_Right = int.MaxValue)
        {
            // Both bounds are compared major first, then minor, and a right bound below the left
            // one throws before info is examined. Equal bounds such as 2.3 to 2.3 are allowed and
            // match only 2.3.
            if (Ver_Major_Right < Ver_Major_Left)
            {
                throw new Exception("设计缺陷，右边界版本小于左边界版本！");
            }
            if (Ver_Major_Right==Ver_Major_Left && Ver_Minor_Right < Ver_Minor_Left)
            {
                throw new Exception("设计缺陷，右边界版本小于左边界版本！");
            }

            // A major outside [left major, right major] fails without looking at the minor.
            if (info.Ver_Major < Ver_Major_Left || info.Ver_Major > Ver_Major_Right)
            {
                return false;
            }
            // A major strictly between the two bound majors passes whatever its minor is, e.g. 3.0
            // within 1.16 to 5.x.
            if (info.Ver_Major > Ver_Major_Left && info.Ver_Major < Ver_Major_Right)
            {
                return true;
            }
            // When both bounds share one major, the minor must lie in [left minor, right minor];
            // e.g. 2.5 to 2.9 accepts 2.7 and rejects 2.10.
            if (info.Ver_Major == Ver_Major_Left && info.Ver_Major == Ver_Major_Right)
            {
                if (info.Ver_Minor < Ver_Minor_Left || info.Ver_Minor > Ver_Minor_Right)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            // On the left major only the lower minor bound applies: with 1.16 to 5.x, 1.15 fails
            // and 1.16 passes.
            if (info.Ver_Major == Ver_Major_Left)
            {
                if (info.Ver_Minor >= Ver_Minor_Left)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            // On the right major only the upper minor bound applies. The default right minor of
            // int.MaxValue admits every minor of that major, so 5.999 passes in 1.16 to 5.x and
            // 6.0 fails at the earlier major check.
            if (info.Ver_Major == Ver_Major_Right)
            {
                if (info.Ver_Minor <= Ver_Minor_Right)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// 主控板新格式版本或6.12以上的版本使用的是功率修正功率运算法则
        /// </summary>
        public bool? IsNewPowerALG(ModuleEnum mod)
        {
            // Null means the answer is not known. That happens for any module other than the main
            // board, when dic_Ver_MCU is null, or when the main board's version entry is null.
            bool? isNew = null;
            if (mod == ModuleEnum.MainCtrlBoard)
            {
                if (dic_Ver_MCU != null)
                {
                    if (dic_Ver_MCU[mod] != null)
                    {
                        // New-format versions pass without a number check. Otherwise the main
                        // board needs 6.12 or later, so 6.11 gives false and 6.12 gives true.
                        if (dic_Ver_MCU[mod].IsNewFormat() || Is_Version_Valid(dic_Ver_MCU[mod], 6, 12))
                        {
                            isNew = true;
                        }
                        else
                        {
                            isNew = false;
                        }
                    }
                }
            }

            return isNew;


        }

        /// <summary>
        /// 后向反射及QBHT锁定反馈位是否可用（主控板：新格式、1.16至5.x或6.12以上；ALL：新格式或0.14至5.x）
        /// </summary>
        public bool IsEnable_Bwd_and_QBHT_Lock()
        {
            // Unlike the other checks, missing data gives false here, not null.
            bool result = false;

            // selectedMod is nullable. A null selection fails both comparisons and falls through
            // to false, so .Value is only read once a module is known to be selected.
            if (selectedMod == ModuleEnum.MainCtrlBoard)
            {
                if (dic_Ver_MCU != null)
                {
                    if (dic_Ver_MCU[selectedMod.Value] != null)
                    {
                        // Main board passes on new format, on 1.16 to any 5.x, or on 6.12 and
                        // later. Versions 6.0 through 6.11 fall in the gap and fail, as do 1.15
                        // and below.
                        if (dic_Ver_MCU[selectedMod.Value].IsNewFormat() || Is_Version_Valid(dic_Ver_MCU[selectedMod.Value], 1, 16,5,int.MaxValue) || Is_Version_Valid(dic_Ver_MCU[selectedMod.Value], 6, 12))
                        {
                            result = true;
                        }
                    }
                }
            }
            else if(selectedMod==ModuleEnum.ALL)
            {
                if (dic_Ver_MCU != null)
                {
                    if (dic_Ver_MCU[selectedMod.Value] != null)
                    {
                        // For ALL the range is new format or 0.14 to any 5.x, with no upper range.
                        // So 0.13 fails, 0.14 passes, and any 6.x or later fails.
                        if (dic_Ver_MCU[selectedMod.Value].IsNewFormat() || Is_Version_Valid(dic_Ver_MCU[selectedMod.Value], 0, 14, 5, int.MaxValue))
                        {
                            result = true;
                        }
                    }
                }
            }
            return result;
        }

       

        /// <summary>
        /// CPST是否可用：10K MFSC始终有效，25W/35W需9.5以上版本，仅对当前选择的模块判断
        /// </summary>
        public bool? Available_CPST_MB(ModuleEnum mod)
        {
            // Only the currently selected module is judged. Any other module, or any module while
            // nothing is selected, gives null.
            if (mod != selectedMod) return null;
            bool? result = null;
            // Modules that are not MFMC keep the null result.
            if (IsMFMC(mod))
            {

                if (IsMFMC_10K_MFSC(mod))
                {
                    // The 10K MFSC variant is enabled without reading a version.
                    result = true;
                }
                else if (IsMFMC_25W(mod)||IsMFMC_35W(mod))
                {
                    if (dic_Ver_MCU != null)
                    {
                        if (dic_Ver_MCU[mod] != null)
                        {
                            // 25W and 35W need 9.5 or later: 9.4 gives false, 9.5 and 10.0 give
                            // true. A missing version dictionary or entry leaves the result null,
                            // as do MFMC variants not named here.
                            if (Is_Version_Valid(dic_Ver_MCU[mod], 9, 5))
                            {
                                result = true;
                            }
                            else
                            {
                                result = false;
                            }
                        }
                    }
                }

            }
            return result;
        }
        #endregion
    }

}
