/*
 * Groups FPGA command reads for one module into ordered CmmdEnum lists and passes each list to
 * Read_Multiple_Instructions. Every public method first checks the module with IsFPGA, and for a
 * module that fails that check it issues no read and raises no error.
 * Read_Multiple_Instructions_FPGA sends one large batch that covers almost every command of the
 * narrower methods. The BaseInfo, Alarm, Monitor and Smart variants each send only a focused
 * subset, so a caller can refresh one area at a time. The methods share no state: each call builds
 * a fresh list and converts it to an array just before sending.
 */
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Runtime.CompilerServices;
using System.Threading;

namespace DradaVan
{
    public partial class DradaVan
    {
        //fpga read the multiple instructions 
        /// <summary>
        /// fpga读多个命令
        /// </summary>
        /// <param name="mod">模块列表枚举</param>
        public void Read_Multiple_Instructions_FPGA(ModuleEnum mod)
        {
            // The guard wraps the whole body, so a module that is not FPGA-based gets no
            // ready-flag read, no lease-mode read and no batch.
            if (IsFPGA(mod))
            {
                // The list is filled in a fixed order and sent in that order. Its 160 entries
                // include every command of the BaseInfo, Alarm, Monitor and Smart methods except
                // CMD_MB_QBHT_Lock_Flag, which only the Alarm read asks for.
                List<CmmdEnum> list = new List<CmmdEnum>();
                // This read is issued on its own before the list is even assembled, so it is
                // requested ahead of every command in the batch below.
                Read_3000B_ReadyFlag(mod);
                // These entries repeat the BaseInfo batch in the same order, from CMD_PN through
                // CMD_Agent_TimeLimit6. The BaseInfo method also leads with CMD_Enable_BaseInfo,
                // which in this list comes much later.
                list.Add(CmmdEnum.CMD_PN);
                list.Add(CmmdEnum.CMD_SN);
                list.Add(CmmdEnum.CMD_Type);
                list.Add(CmmdEnum.CMD_ModuleID);
                list.Add(CmmdEnum.CMD_Hardware_Version);
                list.Add(CmmdEnum.CMD_Firmware_Version);
                list.Add(CmmdEnum.CMD_MB_Backlight_Lock_Flag);
                list.Add(CmmdEnum.CMD_Production_Date);
                list.Add(CmmdEnum.CMD_Machine_Date);
                list.Add(CmmdEnum.CMD_Machine_Time);
                list.Add(CmmdEnum.CMD_ExpiryDate);
                list.Add(CmmdEnum.CMD_Time_Summary_Total);
                list.Add(CmmdEnum.CMD_Time_Summary_ThisTime);
                list.Add(CmmdEnum.CMD_Manufacturer_User_Account);
                list.Add(CmmdEnum.CMD_Manufacturer_User_Password);
                list.Add(CmmdEnum.CMD_Manufacturer_TimeLimit1);
                list.Add(CmmdEnum.CMD_Manufacturer_TimeLimit2);
                list.Add(CmmdEnum.CMD_Manufacturer_TimeLimit3);
                list.Add(CmmdEnum.CMD_Manufacturer_TimeLimit4);
                list.Add(CmmdEnum.CMD_Manufacturer_TimeLimit5);
                list.Add(CmmdEnum.CMD_Manufacturer_TimeLimit6);
                list.Add(CmmdEnum.CMD_Agent_User_Account);
                list.Add(CmmdEnum.CMD_Agent_User_Password);
                list.Add(CmmdEnum.CMD_Agent_TimeLimit1);
                list.Add(CmmdEnum.CMD_Agent_TimeLimit2);
                list.Add(CmmdEnum.CMD_Agent_TimeLimit3);
                list.Add(CmmdEnum.CMD_Agent_TimeLimit4);
                list.Add(CmmdEnum.CMD_Agent_TimeLimit5);
                list.Add(CmmdEnum.CMD_Agent_TimeLimit6);
                // From here through CMD_FPGA_Early_Warning the entries match the Alarm batch in
                // the same order, minus its leading CMD_MB_QBHT_Lock_Flag.
                list.Add(CmmdEnum.CMD_EX_Pwr_Display_Calibration);
                list.Add(CmmdEnum.CMD_DueInfo);
                list.Add(CmmdEnum.CMD_LimitFlag);
                list.Add(CmmdEnum.CMD_TLD12);
                list.Add(CmmdEnum.CMD_MB_PD5);
                list.Add(CmmdEnum.CMD_MST);
                list.Add(CmmdEnum.CMD_MST2);
                list.Add(CmmdEnum.CMD_Alarm);
                list.Add(CmmdEnum.CMD_Alarm2);
                list.Add(CmmdEnum.CMD_FPGA_Early_Warning);
                // This run, CMD_QBH_Temp through CMD_3000B_BoxH, is the tail of the Monitor
                // method's second list. The entries after it, up to CMD_Pump_Select, are that
                // list's head, so the two halves appear here in swapped order.
                list.Add(CmmdEnum.CMD_QBH_Temp);
                list.Add(CmmdEnum.CMD_OMT);
                list.Add(CmmdEnum.CMD_OMH);
                list.Add(CmmdEnum.CMD_EWBT);
                list.Add(CmmdEnum.CMD_TLD9);
                list.Add(CmmdEnum.CMD_TLD8);

                list.Add(CmmdEnum.CMD_OWBT);
                list.Add(CmmdEnum.CMD_Fwd_PD);
                list.Add(CmmdEnum.CMD_Bwd_PD);
                list.Add(CmmdEnum.CMD_TLD10);
                list.Add(CmmdEnum.CMD_TLD11);
                list.Add(CmmdEnum.CMD_MB_PD7);
                list.Add(CmmdEnum.CMD_3000B_BoxH);
                list.Add(CmmdEnum.CMD_MB_Signal_Source);
                list.Add(CmmdEnum.CMD_Pout);
                list.Add(CmmdEnum.CMD_SIM_MOD_FREQ);
                list.Add(CmmdEnum.CMD_SIM_MOD_PW);
                list.Add(CmmdEnum.CMD_SIM_EN);
                list.Add(CmmdEnum.CMD_Red_Switch);
                list.Add(CmmdEnum.CMD_MCU_Switch);
                list.Add(CmmdEnum.CMD_TLD3);
                list.Add(CmmdEnum.CMD_Power_W);
                list.Add(CmmdEnum.CMD_Pump_Select);
                // The 24 ILD commands match the start of the Monitor method's first list. The
                // drive, red-current and water-flow entries after them complete its second list,
                // and the combiner, CPST, PD4 and TLD1 to TLD4 entries complete the first.
                list.Add(CmmdEnum.CMD_ILD1);
                list.Add(CmmdEnum.CMD_ILD2);
                list.Add(CmmdEnum.CMD_ILD3);
                list.Add(CmmdEnum.CMD_ILD4);
                list.Add(CmmdEnum.CMD_ILD5);
                list.Add(CmmdEnum.CMD_ILD6);
                list.Add(CmmdEnum.CMD_ILD7);
                list.Add(CmmdEnum.CMD_ILD8);
                list.Add(CmmdEnum.CMD_ILD9);
                list.Add(CmmdEnum.CMD_ILD10);
                list.Add(CmmdEnum.CMD_ILD11);
                list.Add(CmmdEnum.CMD_ILD12);
                list.Add(CmmdEnum.CMD_ILD13);
                list.Add(CmmdEnum.CMD_ILD14);
                list.Add(CmmdEnum.CMD_ILD15);
                list.Add(CmmdEnum.CMD_ILD16);
                list.Add(CmmdEnum.CMD_ILD17);
                list.Add(CmmdEnum.CMD_ILD18);
                list.Add(CmmdEnum.CMD_ILD19);
                list.Add(CmmdEnum.CMD_ILD20);
                list.Add(CmmdEnum.CMD_ILD21);
                list.Add(CmmdEnum.CMD_ILD22);
                list.Add(CmmdEnum.CMD_ILD23);
                list.Add(CmmdEnum.CMD_ILD24);
                list.Add(CmmdEnum.CMD_Drive1_Power_43V);
                list.Add(CmmdEnum.CMD_Drive2_Power_43V);
                list.Add(CmmdEnum.CMD_Drive3_Power_43V);
                list.Add(CmmdEnum.CMD_Drive4_Power_43V);
                list.Add(CmmdEnum.CMD_Red_Curr);
                list.Add(CmmdEnum.CMD_Water_Flow);
                list.Add(CmmdEnum.CMD_CombinerTemp1);
                list.Add(CmmdEnum.CMD_CombinerTemp2);
                list.Add(CmmdEnum.CMD_MB_CPST);
                list.Add(CmmdEnum.CMD_3000B_PD4);
                list.Add(CmmdEnum.CMD_TLD1);
                list.Add(CmmdEnum.CMD_TLD2);
                list.Add(CmmdEnum.CMD_TLD3);
                list.Add(CmmdEnum.CMD_TLD4);
                // These nine commands match the Smart batch entry for entry and in the same order.
                list.Add(CmmdEnum.CMD_FPGA_Risk_Value_Burning_Fiber);
                list.Add(CmmdEnum.CMD_FPGA_Risk_Value_PD_SD1);
                list.Add(CmmdEnum.CMD_FPGA_Risk_Value_PD1);
                list.Add(CmmdEnum.CMD_FPGA_Risk_Value_PD2);
                list.Add(CmmdEnum.CMD_FPGA_Risk_Value_Bwd);
                list.Add(CmmdEnum.CMD_FPGA_Ratio_Power_Attenuation);
                list.Add(CmmdEnum.CMD_FPGA_Thr_Condensation_Time);
                list.Add(CmmdEnum.CMD_FPGA_Thr_OMH_Slope);
                list.Add(CmmdEnum.CMD_FPGA_Thr_EMH_Slope);
                // Of the 51 entries from here to the end of the list, only CMD_Enable_BaseInfo is
                // also read by any of the narrower methods in this class. The others are fetched
                // only through this full batch.
                list.Add(CmmdEnum.CMD_Enable_BaseInfo);
                list.Add(CmmdEnum.CMD_Iover_VRef_PA);
                list.Add(CmmdEnum.CMD_Forward_VRef);
                list.Add(CmmdEnum.CMD_10Percent_VRef);
                list.Add(CmmdEnum.CMD_Red_VRef);
                list.Add(CmmdEnum.CMD_MB_QBH_Install_Alarm_Enable);
                list.Add(CmmdEnum.CMD_Switch_Modules);
                list.Add(CmmdEnum.CMD_G3_PowerPD_Gain);
                list.Add(CmmdEnum.CMD_Forward3_VRef);
                list.Add(CmmdEnum.CMD_Forward4_VRef);
                list.Add(CmmdEnum.CMD_Forward5_VRef);
                list.Add(CmmdEnum.CMD_BackLight_VRef);
                list.Add(CmmdEnum.CMD_PowerADC);
                list.Add(CmmdEnum.CMD_QBHT_BackLight_Alarm_Enable);
                list.Add(CmmdEnum.CMD_Pwr_Calibration_Outer);
                list.Add(CmmdEnum.CMD_Pwr_Calibration_Inner);
                list.Add(CmmdEnum.CMD_MB_QBHT_Lock_Cycle);
                list.Add(CmmdEnum.CMD_K);
                list.Add(CmmdEnum.CMD_B);
                list.Add(CmmdEnum.CMD_FPGA_Pwd_PD_Volt);
                list.Add(CmmdEnum.CMD_3000B_Bwd_no_load_Volt);
                list.Add(CmmdEnum.CMD_TLD5);
                list.Add(CmmdEnum.CMD_TLD6);
                list.Add(CmmdEnum.CMD_TLD7);
                list.Add(CmmdEnum.CMD_3000B_Backlight_Lock_Ctrl);
                list.Add(CmmdEnum.CMD_3000B_Power_Calibration_Coefficient);
                list.Add(CmmdEnum.CMD_3000B_Power_Calibration_Range);
                list.Add(CmmdEnum.CMD_915nm_Switch);
                list.Add(CmmdEnum.CMD_MB_Regular_Maintenance_Interval);
                list.Add(CmmdEnum.CMD_S_External_Control_Power_Correction);
                list.Add(CmmdEnum.CMD_S_Current_Beforehand_1);
                list.Add(CmmdEnum.CMD_S_Current_Beforehand_2);
                list.Add(CmmdEnum.CMD_S_Current_Beforehand_TIM);
                list.Add(CmmdEnum.CMD_Case_Temp_Thr);
                list.Add(CmmdEnum.CMD_OMH_Thr);
                list.Add(CmmdEnum.CMD_OMT_Thr);
                list.Add(CmmdEnum.CMD_WATER_FLOW_THR);
                list.Add(CmmdEnum.CMD_3000B_BoxT_Alarm_Enable_and_Thr);
                list.Add(CmmdEnum.CMD_3000B_BoxH_Alarm_Enable_and_Thr);
                list.Add(CmmdEnum.CMD_Thr_LowTemp);
                list.Add(CmmdEnum.CMD_QBHT_Thr);
                list.Add(CmmdEnum.CMD_MFSC_QBHT_Lock_Ctrl);
                list.Add(CmmdEnum.CMD_PumpT_Thr);
                list.Add(CmmdEnum.CMD_3000B_CouplerT_Thr);
                list.Add(CmmdEnum.CMD_3000B_CpsT_Thr);
                list.Add(CmmdEnum.CMD_Mod_Light_Leak_Enable_VRef_TimeThr);
                list.Add(CmmdEnum.CMD_WBT_Thr);
                list.Add(CmmdEnum.CMD_3000B_OWBT_Thr);
                list.Add(CmmdEnum.CMD_WBT_Thr);
                list.Add(CmmdEnum.CMD_Alarm_Switch);
                list.Add(CmmdEnum.CMD_Pout_915nm);
                // Unlike the ready-flag read at the top, this read runs after the list is built.
                // It still runs before the batch, so it is also requested ahead of every listed
                // command.
                Read_Lease_Mode_Enable(mod);
                // Read_Multiple_Instructions takes an array, so converting here fixes the 160
                // commands for this one call.
                CmmdEnum[] cmmds = list.ToArray();
                // The entire list goes out in a single call for this module, including the
                // commands that the narrower methods also cover.
                Read_Multiple_Instructions(mod, cmmds);
            }
        }
        /// <summary>
        /// fpga读多个命令(BaseInfo)
        /// </summary>
        /// <param name="mod">模块列表枚举</param>
        public void Read_Multiple_Instructions_FPGA_BaseInfo(ModuleEnum mod)
        {
            // A module that fails IsFPGA gets no read at all from this method.
            if (IsFPGA(mod))
            {
                // Because the list is built fresh on each call, nothing from an earlier batch
                // carries over into this one.
                List<CmmdEnum> list = new List<CmmdEnum>();
                // CMD_Enable_BaseInfo is placed first here, ahead of the identity, version, date,
                // time-summary and account commands. The full batch reads it only after all of the
                // risk-value and threshold commands.
                list.Add(CmmdEnum.CMD_Enable_BaseInfo);
                list.Add(CmmdEnum.CMD_PN);
                list.Add(CmmdEnum.CMD_SN);
                list.Add(CmmdEnum.CMD_Type);
                list.Add(CmmdEnum.CMD_ModuleID);
                list.Add(CmmdEnum.CMD_Hardware_Version);
                list.Add(CmmdEnum.CMD_Firmware_Version);
                list.Add(CmmdEnum.CMD_MB_Backlight_Lock_Flag);
                list.Add(CmmdEnum.CMD_Production_Date);
                list.Add(CmmdEnum.CMD_Machine_Date);
                list.Add(CmmdEnum.CMD_Machine_Time);
                list.Add(CmmdEnum.CMD_ExpiryDate);
                list.Add(CmmdEnum.CMD_Time_Summary_Total);
                list.Add(CmmdEnum.CMD_Time_Summary_ThisTime);
                list.Add(CmmdEnum.CMD_Manufacturer_User_Account);
                list.Add(CmmdEnum.CMD_Manufacturer_User_Password);
                list.Add(CmmdEnum.CMD_Manufacturer_TimeLimit1);
                list.Add(CmmdEnum.CMD_Manufacturer_TimeLimit2);
                list.Add(CmmdEnum.CMD_Manufacturer_TimeLimit3);
                list.Add(CmmdEnum.CMD_Manufacturer_TimeLimit4);
                list.Add(CmmdEnum.CMD_Manufacturer_TimeLimit5);
                list.Add(CmmdEnum.CMD_Manufacturer_TimeLimit6);
                list.Add(CmmdEnum.CMD_Agent_User_Account);
                list.Add(CmmdEnum.CMD_Agent_User_Password);
                list.Add(CmmdEnum.CMD_Agent_TimeLimit1);
                list.Add(CmmdEnum.CMD_Agent_TimeLimit2);
                list.Add(CmmdEnum.CMD_Agent_TimeLimit3);
                list.Add(CmmdEnum.CMD_Agent_TimeLimit4);
                list.Add(CmmdEnum.CMD_Agent_TimeLimit5);
                list.Add(CmmdEnum.CMD_Agent_TimeLimit6);

                // The 30 commands are converted and sent as one batch.
                CmmdEnum[] cmmds = list.ToArray();
                Read_Multiple_Instructions(mod, cmmds);
            }
        }
        /// <summary>
        /// fpga读多个命令(Alarm)
        /// </summary>
        /// <param name="mod">模块列表枚举</param>
        public void Read_Multiple_Instructions_FPGA_Alarm(ModuleEnum mod)
        {
            if (IsFPGA(mod))
            {
                // A fresh list is built for this batch of alarm-related commands.
                List<CmmdEnum> list = new List<CmmdEnum>();
                // CMD_MB_QBHT_Lock_Flag opens this list. It is the one command of the narrower
                // methods that the full batch does not include, so a full read alone never
                // refreshes it. The other ten entries follow the full batch's order.
                list.Add(CmmdEnum.CMD_MB_QBHT_Lock_Flag);
                list.Add(CmmdEnum.CMD_EX_Pwr_Display_Calibration);
                list.Add(CmmdEnum.CMD_DueInfo);
                list.Add(CmmdEnum.CMD_LimitFlag);
                list.Add(CmmdEnum.CMD_TLD12);
                list.Add(CmmdEnum.CMD_MB_PD5);
                list.Add(CmmdEnum.CMD_MST);
                list.Add(CmmdEnum.CMD_MST2);
                list.Add(CmmdEnum.CMD_Alarm);
                list.Add(CmmdEnum.CMD_Alarm2);
                list.Add(CmmdEnum.CMD_FPGA_Early_Warning);

                CmmdEnum[] cmmds = list.ToArray();
                // The 11 commands go out together in a single call for the module.
                Read_Multiple_Instructions(mod, cmmds);
            }
        }
        /// <summary>
        /// fpga读多个命令(Monitor)
        /// </summary>
        /// <param name="mod">模块列表枚举</param>
        public void Read_Multiple_Instructions_FPGA_Monitor(ModuleEnum mod)
        {
            if (IsFPGA(mod))
            {
                // Two lists are kept so the monitor values go out as two separate batches, one of
                // 32 commands and one of 29, instead of a single batch of 61.
                List<CmmdEnum> list1 = new List<CmmdEnum>();
                List<CmmdEnum> list2 = new List<CmmdEnum>();
                // list1 holds the 24 ILD commands, the two combiner temperatures, CPST, PD4 and
                // TLD1 through TLD4, in that order.
                list1.Add(CmmdEnum.CMD_ILD1);
                list1.Add(CmmdEnum.CMD_ILD2);
                list1.Add(CmmdEnum.CMD_ILD3);
                list1.Add(CmmdEnum.CMD_ILD4);
                list1.Add(CmmdEnum.CMD_ILD5);
                list1.Add(CmmdEnum.CMD_ILD6);
                list1.Add(CmmdEnum.CMD_ILD7);
                list1.Add(CmmdEnum.CMD_ILD8);
                list1.Add(CmmdEnum.CMD_ILD9);
                list1.Add(CmmdEnum.CMD_ILD10);
                list1.Add(CmmdEnum.CMD_ILD11);
                list1.Add(CmmdEnum.CMD_ILD12);
                list1.Add(CmmdEnum.CMD_ILD13);
                list1.Add(CmmdEnum.CMD_ILD14);
                list1.Add(CmmdEnum.CMD_ILD15);
                list1.Add(CmmdEnum.CMD_ILD16);
                list1.Add(CmmdEnum.CMD_ILD17);
                list1.Add(CmmdEnum.CMD_ILD18);
                list1.Add(CmmdEnum.CMD_ILD19);
                list1.Add(CmmdEnum.CMD_ILD20);
                list1.Add(CmmdEnum.CMD_ILD21);
                list1.Add(CmmdEnum.CMD_ILD22);
                list1.Add(CmmdEnum.CMD_ILD23);
                list1.Add(CmmdEnum.CMD_ILD24);
                list1.Add(CmmdEnum.CMD_CombinerTemp1);
                list1.Add(CmmdEnum.CMD_CombinerTemp2);
                list1.Add(CmmdEnum.CMD_MB_CPST);
                list1.Add(CmmdEnum.CMD_3000B_PD4);
                list1.Add(CmmdEnum.CMD_TLD1);
                list1.Add(CmmdEnum.CMD_TLD2);
                list1.Add(CmmdEnum.CMD_TLD3);
                list1.Add(CmmdEnum.CMD_TLD4);
                // From here on, entries go to list2: signal source, output power, simulation
                // settings, switches, pump selection, drive supplies, red current, water flow and
                // the remaining temperature and PD readings.
                list2.Add(CmmdEnum.CMD_MB_Signal_Source);
                list2.Add(CmmdEnum.CMD_Pout);
                list2.Add(CmmdEnum.CMD_SIM_MOD_FREQ);
                list2.Add(CmmdEnum.CMD_SIM_MOD_PW);
                list2.Add(CmmdEnum.CMD_SIM_EN);
                list2.Add(CmmdEnum.CMD_Red_Switch);
                list2.Add(CmmdEnum.CMD_MCU_Switch);
                list2.Add(CmmdEnum.CMD_TLD3);
                list2.Add(CmmdEnum.CMD_Power_W);
                list2.Add(CmmdEnum.CMD_Pump_Select);
                list2.Add(CmmdEnum.CMD_Drive1_Power_43V);
                list2.Add(CmmdEnum.CMD_Drive2_Power_43V);
                list2.Add(CmmdEnum.CMD_Drive3_Power_43V);
                list2.Add(CmmdEnum.CMD_Drive4_Power_43V);
                list2.Add(CmmdEnum.CMD_Red_Curr);
                list2.Add(CmmdEnum.CMD_Water_Flow);
                list2.Add(CmmdEnum.CMD_QBH_Temp);
                list2.Add(CmmdEnum.CMD_OMT);
                list2.Add(CmmdEnum.CMD_OMH);
                list2.Add(CmmdEnum.CMD_EWBT);
                list2.Add(CmmdEnum.CMD_TLD9);
                list2.Add(CmmdEnum.CMD_TLD8);

                list2.Add(CmmdEnum.CMD_OWBT);
                list2.Add(CmmdEnum.CMD_Fwd_PD);
                list2.Add(CmmdEnum.CMD_Bwd_PD);
                list2.Add(CmmdEnum.CMD_TLD10);
                list2.Add(CmmdEnum.CMD_TLD11);
                list2.Add(CmmdEnum.CMD_MB_PD7);
                list2.Add(CmmdEnum.CMD_3000B_BoxH);
                // Both arrays are built before either batch is sent.
                CmmdEnum[] cmmds = list1.ToArray();
                CmmdEnum[] cmmds1 = list2.ToArray();
                // list1's batch is requested before list2's. Swapping these two calls changes
                // which group of readings is asked for first.
                Read_Multiple_Instructions(mod, cmmds);
                Read_Multiple_Instructions(mod, cmmds1);
            }
        }
        /// <summary>
        /// fpga读多个命令(Smart)
        /// </summary>
        /// <param name="mod">模块列表枚举</param>
        public void Read_Multiple_Instructions_FPGA_Smart(ModuleEnum mod)
        {
            if (IsFPGA(mod))
            {
                // The full batch contains these nine commands in the same order, so a call to
                // Read_Multiple_Instructions_FPGA already covers them.
                List<CmmdEnum> list = new List<CmmdEnum>();
                list.Add(CmmdEnum.CMD_FPGA_Risk_Value_Burning_Fiber);
                list.Add(CmmdEnum.CMD_FPGA_Risk_Value_PD_SD1);
                list.Add(CmmdEnum.CMD_FPGA_Risk_Value_PD1);
                list.Add(CmmdEnum.CMD_FPGA_Risk_Value_PD2);
                list.Add(CmmdEnum.CMD_FPGA_Risk_Value_Bwd);
                list.Add(CmmdEnum.CMD_FPGA_Ratio_Power_Attenuation);
                list.Add(CmmdEnum.CMD_FPGA_Thr_Condensation_Time);
                list.Add(CmmdEnum.CMD_FPGA_Thr_OMH_Slope);
                list.Add(CmmdEnum.CMD_FPGA_Thr_EMH_Slope);
                CmmdEnum[] cmmds = list.ToArray();
                // A single call sends all nine commands for the module.
                Read_Multiple_Instructions(mod, cmmds);
            }
        }
    }
}
