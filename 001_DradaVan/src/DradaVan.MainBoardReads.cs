/*
 * Queues batch reads of main-board values for one module: each method builds an ordered array of
 * command codes for one group (base info, alarm and protection state, monitor values, smart
 * protection, settings, or alarm plus smart together) and passes it to Read_Multiple_Instructions.
 * Every method first checks IsMFMC(mod) and does nothing when it returns false. Several groups
 * also make single-purpose Read_ calls for air, chiller, dehumidifier or mode values, and these
 * are all made before the batch call. The settings group is sent as two batches in a fixed order,
 * and the combined alarm-and-smart method adds one more code depending on the ctrlMode_Fpga field.
 */
using System.Collections.Generic;

namespace DradaVan
{
    public partial class DradaVan
    {
        #region  高压码流、预警、订单
        /// <summary>
        /// 基本参数
        /// </summary>
        public void Read_Multiple_Instructions_MB_BaseInfo(ModuleEnum mod)
        {
            // Guard shared by every method here: a module for which IsMFMC is false gets no reads
            // at all, not even the individual Read_ calls inside the block.
            if (IsMFMC(mod))
            {
                // Codes go into a list and are then turned into the array handed to
                // Read_Multiple_Instructions, so the order of the Add calls is the order of the
                // array.
                List<CmmdEnum> cmmds = new List<CmmdEnum>();
                // The enable code sits at the head of the array, ahead of the identity, date,
                // runtime, account and time-limit codes.
                cmmds.Add(CmmdEnum.CMD_Enable_BaseInfo_MB);
                cmmds.Add(CmmdEnum.CMD_PN);
                cmmds.Add(CmmdEnum.CMD_SN);
                cmmds.Add(CmmdEnum.CMD_Type);
                cmmds.Add(CmmdEnum.CMD_Hardware_Version);
                cmmds.Add(CmmdEnum.CMD_Firmware_Version);
                cmmds.Add(CmmdEnum.CMD_Pump_Select);
                cmmds.Add(CmmdEnum.CMD_Production_Date);
                cmmds.Add(CmmdEnum.CMD_Machine_Date);
                cmmds.Add(CmmdEnum.CMD_Machine_Time);
                cmmds.Add(CmmdEnum.CMD_ExpiryDate);
                cmmds.Add(CmmdEnum.CMD_Time_Summary_Total);
                cmmds.Add(CmmdEnum.CMD_Time_Summary_ThisTime);
                // Manufacturer and agent entries follow the same pattern: account, password, then
                // time limits 1 through 6, giving 8 codes per role.
                cmmds.Add(CmmdEnum.CMD_Manufacturer_User_Account);
                cmmds.Add(CmmdEnum.CMD_Manufacturer_User_Password);
                cmmds.Add(CmmdEnum.CMD_Manufacturer_TimeLimit1);
                cmmds.Add(CmmdEnum.CMD_Manufacturer_TimeLimit2);
                cmmds.Add(CmmdEnum.CMD_Manufacturer_TimeLimit3);
                cmmds.Add(CmmdEnum.CMD_Manufacturer_TimeLimit4);
                cmmds.Add(CmmdEnum.CMD_Manufacturer_TimeLimit5);
                cmmds.Add(CmmdEnum.CMD_Manufacturer_TimeLimit6);
                cmmds.Add(CmmdEnum.CMD_Agent_User_Account);
                cmmds.Add(CmmdEnum.CMD_Agent_User_Password);
                cmmds.Add(CmmdEnum.CMD_Agent_TimeLimit1);
                cmmds.Add(CmmdEnum.CMD_Agent_TimeLimit2);
                cmmds.Add(CmmdEnum.CMD_Agent_TimeLimit3);
                cmmds.Add(CmmdEnum.CMD_Agent_TimeLimit4);
                cmmds.Add(CmmdEnum.CMD_Agent_TimeLimit5);
                cmmds.Add(CmmdEnum.CMD_Agent_TimeLimit6);
                // The array holds 29 codes in total.
                var list = cmmds.ToArray();
                // The whole base-info group goes out as a single batch call.
                Read_Multiple_Instructions(mod, list);
            }
        }
        /// <summary>
        /// 报警/保护状态
        /// </summary>
        public void Read_Multiple_Instructions_MB_Alarm(ModuleEnum mod)
        {
            if (IsMFMC(mod))
            {
                List<CmmdEnum> cmmds = new List<CmmdEnum>();
                // Seven status codes for this group; the same seven open the combined method
                // further down.
                cmmds.Add(CmmdEnum.CMD_First_Leave_Factory_Lock);
                cmmds.Add(CmmdEnum.CMD_EX_Pwr_Display_Calibration);
                cmmds.Add(CmmdEnum.CMD_DueInfo);
                cmmds.Add(CmmdEnum.CMD_LimitFlag);
                cmmds.Add(CmmdEnum.CMD_MST);
                cmmds.Add(CmmdEnum.CMD_MST2);
                cmmds.Add(CmmdEnum.CMD_MainCtrlBoard_Alarm);
                // The two dehumidifier values are not in the cmmds array, so they are read by
                // their own calls, and both run before the batch at the end of the block.
                Read_Dehumidifier_Run_State(mod);
                Read_Dehumidifier_Alarm(mod);
                var list = cmmds.ToArray();
                // Only the seven status codes are passed here; the dehumidifier values were
                // already requested above.
                Read_Multiple_Instructions(mod, list);
            }
        }
        /// <summary>
        /// 监测值
        /// </summary>
        public void Read_Multiple_Instructions_MB_Monitor(ModuleEnum mod)
        {
            if (IsMFMC(mod))
            {
                List<CmmdEnum> cmmds = new List<CmmdEnum>();
                // Monitor group codes, 33 in all, covering temperatures, humidity, power and
                // photodiode readings, drive supplies and switch states.
                cmmds.Add(CmmdEnum.CMD_OWBT);
                cmmds.Add(CmmdEnum.CMD_OMT);
                cmmds.Add(CmmdEnum.CMD_OMH);
                cmmds.Add(CmmdEnum.CMD_QBH_Temp);
                cmmds.Add(CmmdEnum.CMD_Temp_MainCtrlBoard);
                cmmds.Add(CmmdEnum.CMD_Humi_MainCtrlBoard);
                cmmds.Add(CmmdEnum.CMD_CombinerTemp1);
                cmmds.Add(CmmdEnum.CMD_CombinerTemp2);
                cmmds.Add(CmmdEnum.CMD_MB_CPST);
                cmmds.Add(CmmdEnum.CMD_FPGA_Risk_Value_PD1);
                cmmds.Add(CmmdEnum.CMD_Iover_VRef);
                cmmds.Add(CmmdEnum.CMD_MB_Signal_Source);
                cmmds.Add(CmmdEnum.CMD_Pout);
                cmmds.Add(CmmdEnum.CMD_SIM_MOD_FREQ);
                cmmds.Add(CmmdEnum.CMD_SIM_MOD_PW);
                cmmds.Add(CmmdEnum.CMD_SIM_EN);
                cmmds.Add(CmmdEnum.CMD_Red_Switch);
                cmmds.Add(CmmdEnum.CMD_MCU_Switch);
                cmmds.Add(CmmdEnum.CMD_PowerADC);
                cmmds.Add(CmmdEnum.CMD_Power_W);
                cmmds.Add(CmmdEnum.CMD_Switch_Modules);
                cmmds.Add(CmmdEnum.CMD_Red_Curr);
                cmmds.Add(CmmdEnum.CMD_Water_Flow);
                cmmds.Add(CmmdEnum.CMD_Bwd_PD);
                cmmds.Add(CmmdEnum.CMD_LOCK_Mode);
                cmmds.Add(CmmdEnum.CMD_Fwd_PD);
                cmmds.Add(CmmdEnum.CMD_Drive1_Power_43V);
                cmmds.Add(CmmdEnum.CMD_Drive2_Power_43V);
                cmmds.Add(CmmdEnum.CMD_Drive3_Power_43V);
                cmmds.Add(CmmdEnum.CMD_Drive4_Power_43V);
                cmmds.Add(CmmdEnum.CMD_MB_PD5);
                cmmds.Add(CmmdEnum.CMD_K);
                cmmds.Add(CmmdEnum.CMD_MB_PD7);
                // The mode switch read is made only when IsMFMC_35W_ECAT also holds for the
                // module; other modules that pass IsMFMC skip it.
                if (IsMFMC_35W_ECAT(mod))
                {
                    Read_Mode_Switch(mod);
                }
                // Air, chiller and dehumidifier readings use dedicated calls outside the array,
                // and they run before the batch call.
                Read_Air_Current_Temp(mod);
                Read_Air_Current_Humi(mod);
                Read_Chiller_High_Temp(mod);
                Read_Chiller_Low_Temp(mod);
                Read_Chiller_Flow(mod);
                Read_Dehumidifier_Current_Temp(mod);
                Read_Dehumidifier_Current_Humi(mod);
                // The array is built only after the individual reads, so those reads run before
                // the 33-code batch.
                var list = cmmds.ToArray();
                Read_Multiple_Instructions(mod, list);
            }
        }
        /// <summary>
        /// 智能保护
        /// </summary>
        public void Read_Multiple_Instructions_MB_Smart(ModuleEnum mod)
        {
            if (IsMFMC(mod))
            {
                List<CmmdEnum> cmmds = new List<CmmdEnum>();
                // Smart protection needs just two codes, sent in this order: ILD6, then ILD5.
                cmmds.Add(CmmdEnum.CMD_ILD6);
                cmmds.Add(CmmdEnum.CMD_ILD5);
                var list = cmmds.ToArray();
                Read_Multiple_Instructions(mod, list);
            }
        }
        /// <summary>
        /// 参数设置
        /// </summary>
        public void Read_Multiple_Instructions_MB_Setting(ModuleEnum mod)
        {
            if (IsMFMC(mod))
            {
                List<CmmdEnum> cmmds = new List<CmmdEnum>();
                // Settings are split over two lists sent as separate batches: cmmds collects 25
                // codes here, and cmmds2 gets the 20 threshold, alarm-enable and maintenance codes
                // added after them.
                List<CmmdEnum> cmmds2 = new List<CmmdEnum>();
                cmmds.Add(CmmdEnum.CMD_TLD1);
                cmmds.Add(CmmdEnum.CMD_TLD2);
                cmmds.Add(CmmdEnum.CMD_TLD3);
                cmmds.Add(CmmdEnum.CMD_TLD4);
                cmmds.Add(CmmdEnum.CMD_TLD5);
                cmmds.Add(CmmdEnum.CMD_TLD6);
                cmmds.Add(CmmdEnum.CMD_TLD7);
                cmmds.Add(CmmdEnum.CMD_TLD8);
                cmmds.Add(CmmdEnum.CMD_TLD9);
                cmmds.Add(CmmdEnum.CMD_TLD10);
                cmmds.Add(CmmdEnum.CMD_Forward_VRef);
                cmmds.Add(CmmdEnum.CMD_G3_PowerPD_Gain);
                cmmds.Add(CmmdEnum.CMD_Forward3_VRef);
                cmmds.Add(CmmdEnum.CMD_Forward4_VRef);
                cmmds.Add(CmmdEnum.CMD_Forward5_VRef);
                cmmds.Add(CmmdEnum.CMD_BackLight_VRef);
                cmmds.Add(CmmdEnum.CMD_ILD4);
                cmmds.Add(CmmdEnum.CMD_Red_VRef);
                cmmds.Add(CmmdEnum.CMD_Pwr_Calibration_Outer);
                cmmds.Add(CmmdEnum.CMD_Pwr_Calibration_Inner);
                cmmds.Add(CmmdEnum.CMD_MB_K);
                cmmds.Add(CmmdEnum.CMD_MB_B);
                cmmds.Add(CmmdEnum.CMD_ILD1);
                cmmds.Add(CmmdEnum.CMD_ILD2);
                cmmds.Add(CmmdEnum.CMD_ILD3);
                // From here the codes go into the second list, starting with the water,
                // temperature, humidity and flow thresholds.
                cmmds2.Add(CmmdEnum.CMD_WBT_Thr);
                cmmds2.Add(CmmdEnum.CMD_OMT_Thr);
                cmmds2.Add(CmmdEnum.CMD_OMH_Thr);
                cmmds2.Add(CmmdEnum.CMD_WATER_FLOW_THR);
                cmmds2.Add(CmmdEnum.CMD_QBHT_Thr);
                cmmds2.Add(CmmdEnum.CMD_QBHT_BackLight_Alarm_Enable);
                cmmds2.Add(CmmdEnum.CMD_MB_Regular_Maintenance_Interval);
                cmmds2.Add(CmmdEnum.CMD_ILD7);
                cmmds2.Add(CmmdEnum.CMD_3000B_CouplerT_Thr);
                cmmds2.Add(CmmdEnum.CMD_3000B_CpsT_Thr);
                cmmds2.Add(CmmdEnum.CMD_ILD8);
                cmmds2.Add(CmmdEnum.CMD_ILD9);
                cmmds2.Add(CmmdEnum.CMD_Case_Temp_Thr);
                cmmds2.Add(CmmdEnum.CMD_PumpT_Thr);
                cmmds2.Add(CmmdEnum.CMD_MB_Lock_Count);
                cmmds2.Add(CmmdEnum.CMD_10Percent_VRef);
                cmmds2.Add(CmmdEnum.CMD_MB_QBHT_Lock_Cycle);
                cmmds2.Add(CmmdEnum.CMD_MB_QBH_Install_Alarm_Enable);
                cmmds2.Add(CmmdEnum.CMD_Alarm_Switch);
                cmmds2.Add(CmmdEnum.CMD_Pout_915nm);
                // These eight settings, including lease mode and the air, chiller and dehumidifier
                // targets and thresholds, use their own read calls and run before both batches.
                Read_Lease_Mode_Enable(mod);
                Read_Air_Target_Temp(mod);
                Read_Air_Target_Humi(mod);
                Read_Chiller_Thr_Flow(mod);
                Read_Chiller_Thr_Temp(mod);
                Read_Chiller_Target_High_Temp(mod);
                Read_Chiller_Target_Low_Temp(mod);
                Read_Dehumidifier_Thr_DewTemp(mod);
                var list = cmmds.ToArray();
                var list2 = cmmds2.ToArray();
                // The first list is sent before the second, and both batches use the same module.
                Read_Multiple_Instructions(mod, list);
                Read_Multiple_Instructions(mod, list2);
            }
        }
        /// <summary>
        /// Joins the alarm and smart groups into one batch, so a caller can make one call instead
        /// of calling both methods.
        /// </summary>
        public void Read_Multiple_Instructions_MB_Alarm_and_Smart(ModuleEnum mod)
        {
            if (IsMFMC(mod))
            {
                List<CmmdEnum> cmmds = new List<CmmdEnum>();
                // Same seven status codes, in the same order, as the alarm method.
                cmmds.Add(CmmdEnum.CMD_First_Leave_Factory_Lock);
                cmmds.Add(CmmdEnum.CMD_EX_Pwr_Display_Calibration);
                cmmds.Add(CmmdEnum.CMD_DueInfo);
                cmmds.Add(CmmdEnum.CMD_LimitFlag);
                cmmds.Add(CmmdEnum.CMD_MST);
                cmmds.Add(CmmdEnum.CMD_MST2);
                cmmds.Add(CmmdEnum.CMD_MainCtrlBoard_Alarm);
                // As in the alarm method, the dehumidifier values are read individually before the
                // batch goes out.
                Read_Dehumidifier_Run_State(mod);
                Read_Dehumidifier_Alarm(mod);

                // The smart codes are added to the same list, so both groups travel in one array
                // instead of two calls.
                cmmds.Add(CmmdEnum.CMD_ILD6);
                cmmds.Add(CmmdEnum.CMD_ILD5);
                // The field is checked at the moment of the call: with Modbus_FPGA the array has
                // 10 codes and ends with the wave program number; in any other mode it has 9.
                if (ctrlMode_Fpga == CtrlModeEnum.Modbus_FPGA)
                    cmmds.Add(CmmdEnum.CMD_MB_WaveProgram_No);
                var list = cmmds.ToArray();
                // One batch covers both groups, plus the wave program code when it was added.
                Read_Multiple_Instructions(mod, list);
            }
        }
        #endregion
    }
}
