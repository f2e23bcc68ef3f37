/*
 * Builds read batches for G3 modules. One full read covers identity, account and time-limit,
 * alarm, monitoring, calibration and threshold commands. Three narrower reads repeat parts of it:
 * base information, alarms and monitoring. Every method first checks IsG3 and sends nothing
 * otherwise. The full read also calls Read_Lease_Mode_Enable and Read_All before sending its
 * batch, while the alarm read calls Read_All after its batch. Which optional commands join depends
 * on dic_MachineType for the module (the two MFSC_6000C_G6 types add CMD_TLD8) and on IsG3_45W.
 */
using System.Collections.Generic;
using System.Linq;

namespace DradaVan
{
    public partial class DradaVan
    {
        /// <summary>
        /// 读G3发光p9统一调用
        /// </summary>
        /// <param name="mod"></param>
        public void Read_Multiple_Instructions_G3(ModuleEnum mod)
        {
            // Modules that are not G3 type skip everything, including the Read_Lease_Mode_Enable
            // and Read_All calls further down.
            if (IsG3(mod))
            {
                List<CmmdEnum> list = new List<CmmdEnum>();
                #region 基本信息
                // These are the same identity and account commands as in
                // Read_Multiple_Instructions_G3_BaseInfo, except CMD_Enable_BaseInfo, which this
                // method adds later among the calibration commands.
                list.Add(CmmdEnum.CMD_PN);
                list.Add(CmmdEnum.CMD_SN);
                list.Add(CmmdEnum.CMD_Type);
                list.Add(CmmdEnum.CMD_ModuleID);
                list.Add(CmmdEnum.CMD_Hardware_Version);
                list.Add(CmmdEnum.CMD_Firmware_Version);
                list.Add(CmmdEnum.CMD_Production_Date);

                list.Add(CmmdEnum.CMD_Machine_Date);
                list.Add(CmmdEnum.CMD_Machine_Time);
                list.Add(CmmdEnum.CMD_ExpiryDate);
                list.Add(CmmdEnum.CMD_Manufacturer_User_Account);
                list.Add(CmmdEnum.CMD_Manufacturer_User_Password);
                list.Add(CmmdEnum.CMD_Manufacturer_TimeLimit1);
                list.Add(CmmdEnum.CMD_Manufacturer_TimeLimit2);
                list.Add(CmmdEnum.CMD_Manufacturer_TimeLimit3);
                // Two commands share one line here; the order of the list is still TimeLimit4 then
                // TimeLimit5.
                list.Add(CmmdEnum.CMD_Manufacturer_TimeLimit4); list.Add(CmmdEnum.CMD_Manufacturer_TimeLimit5);
                list.Add(CmmdEnum.CMD_Manufacturer_TimeLimit6); list.Add(CmmdEnum.CMD_Agent_User_Account);
                list.Add(CmmdEnum.CMD_Agent_User_Password);
                list.Add(CmmdEnum.CMD_Agent_TimeLimit1);
                list.Add(CmmdEnum.CMD_Agent_TimeLimit2);
                list.Add(CmmdEnum.CMD_Agent_TimeLimit3);
                list.Add(CmmdEnum.CMD_Agent_TimeLimit4);
                list.Add(CmmdEnum.CMD_Agent_TimeLimit5);
                list.Add(CmmdEnum.CMD_Agent_TimeLimit6);
                #endregion
                #region 报警寄存器
                // These are the same five alarm commands, in the same order, that
                // Read_Multiple_Instructions_G3_Alarm sends.
                list.Add(CmmdEnum.CMD_DueInfo);
                list.Add(CmmdEnum.CMD_LimitFlag);
                list.Add(CmmdEnum.CMD_MST2);
                list.Add(CmmdEnum.CMD_Alarm2);
                list.Add(CmmdEnum.CMD_FPGA_Early_Warning);//烧纤检测到的温度
                #endregion
                #region 实时监控
                list.Add(CmmdEnum.CMD_TLD9);
                // CMD_TLD8 is read only for MFSC_6000C_G6_0 and MFSC_6000C_G6_1; every other
                // machine type skips it.
                if (dic_MachineType[mod] == TypeEnum.MFSC_6000C_G6_0 || dic_MachineType[mod] == TypeEnum.MFSC_6000C_G6_1)
                {
                    list.Add(CmmdEnum.CMD_TLD8);
                }
                list.Add(CmmdEnum.CMD_FPGA_Risk_Value_PD1);

                #endregion
                // Unlike Read_Multiple_Instructions_G3_Monitor, the full read does not add
                // CMD_MB_PD7, CMD_3000B_BoxH or CMD_MFSC_QBHT_Lock_Ctrl for 45W modules. It also
                // keeps the four drive voltage commands in this same batch instead of a second
                // one.
                list.Add(CmmdEnum.CMD_SIM_MOD_FREQ);
                list.Add(CmmdEnum.CMD_SIM_MOD_PW);
                list.Add(CmmdEnum.CMD_SIM_EN);
                list.Add(CmmdEnum.CMD_Red_Switch);
                list.Add(CmmdEnum.CMD_MCU_Switch);
                list.Add(CmmdEnum.CMD_PowerADC);
                list.Add(CmmdEnum.CMD_Power_W);
                list.Add(CmmdEnum.CMD_Pump_Select);
                list.Add(CmmdEnum.CMD_Drive1_Power_43V);
                list.Add(CmmdEnum.CMD_Drive2_Power_43V);
                list.Add(CmmdEnum.CMD_Drive3_Power_43V);
                list.Add(CmmdEnum.CMD_Drive4_Power_43V);

                // CMD_Enable_BaseInfo sits here, in the middle of the batch, while the
                // base-information read puts it first.
                list.Add(CmmdEnum.CMD_Enable_BaseInfo);
                list.Add(CmmdEnum.CMD_Pwr_Calibration_Outer);
                list.Add(CmmdEnum.CMD_Pwr_Calibration_Inner);
                list.Add(CmmdEnum.CMD_EX_Pwr_Display_Calibration);
                list.Add(CmmdEnum.CMD_G3_PowerPD_Gain); //增益分量
                list.Add(CmmdEnum.CMD_K);
                list.Add(CmmdEnum.CMD_B);
                list.Add(CmmdEnum.CMD_Iover_VRef);
                list.Add(CmmdEnum.CMD_Forward_VRef);
                list.Add(CmmdEnum.CMD_10Percent_VRef);
                list.Add(CmmdEnum.CMD_Red_VRef);


                //阈值相关参数
                list.Add(CmmdEnum.CMD_PumpT_Thr);
                list.Add(CmmdEnum.CMD_WBT_Thr);
                list.Add(CmmdEnum.CMD_QBHT_Thr);
                #region 只有非5000的产品
                // CMD_OMT_Thr, CMD_OMH_Thr and CMD_3000B_OWBT_Thr are requested only when IsG3_45W
                // returns false.
                if (!IsG3_45W(mod))
                {
                    list.Add(CmmdEnum.CMD_OMT_Thr);
                    list.Add(CmmdEnum.CMD_OMH_Thr);
                    list.Add(CmmdEnum.CMD_3000B_OWBT_Thr);
                }
                #endregion
                list.Add(CmmdEnum.CMD_3000B_WaterTemp_Thr);
                list.Add(CmmdEnum.CMD_1000X_WaterTemp_Thr2);
                list.Add(CmmdEnum.CMD_Thr_LowTemp);
                list.Add(CmmdEnum.CMD_MB_Lock_Count);
                // Read_Lease_Mode_Enable is called while the list is still being built. Its
                // request therefore goes out before Read_All and before the batch, and the list
                // itself is not changed by it.
                Read_Lease_Mode_Enable(mod);
                list.Add(CmmdEnum.CMD_Pout_915nm);
                list.Add(CmmdEnum.CMD_Alarm_Switch);
                // Here Read_All runs before the batch, while in
                // Read_Multiple_Instructions_G3_Alarm it runs after it.
                Read_All(mod);
                CmmdEnum[] ldd = list.ToArray();
                // The whole list, including the optional entries chosen above, goes out as one
                // call.
                Read_Multiple_Instructions(mod, ldd);
            }
        }
        /// <summary>
        /// 读G3系列 基础信息相关指令
        /// </summary>
        /// <param name="mod"></param>
        public void Read_Multiple_Instructions_G3_BaseInfo(ModuleEnum mod)
        {
            if (IsG3(mod))
            {
                List<CmmdEnum> list = new List<CmmdEnum>();
                // Here CMD_Enable_BaseInfo is first in the batch, ahead of the identity commands.
                list.Add(CmmdEnum.CMD_Enable_BaseInfo);
                list.Add(CmmdEnum.CMD_PN);
                list.Add(CmmdEnum.CMD_SN);
                list.Add(CmmdEnum.CMD_Type);
                list.Add(CmmdEnum.CMD_ModuleID);
                list.Add(CmmdEnum.CMD_Hardware_Version);
                list.Add(CmmdEnum.CMD_Firmware_Version);
                list.Add(CmmdEnum.CMD_Production_Date);

                list.Add(CmmdEnum.CMD_Machine_Date);
                list.Add(CmmdEnum.CMD_Machine_Time);
                list.Add(CmmdEnum.CMD_ExpiryDate);
                list.Add(CmmdEnum.CMD_Manufacturer_User_Account);
                list.Add(CmmdEnum.CMD_Manufacturer_User_Password);
                list.Add(CmmdEnum.CMD_Manufacturer_TimeLimit1);
                list.Add(CmmdEnum.CMD_Manufacturer_TimeLimit2);
                list.Add(CmmdEnum.CMD_Manufacturer_TimeLimit3);
                list.Add(CmmdEnum.CMD_Manufacturer_TimeLimit4); list.Add(CmmdEnum.CMD_Manufacturer_TimeLimit5);
                list.Add(CmmdEnum.CMD_Manufacturer_TimeLimit6); list.Add(CmmdEnum.CMD_Agent_User_Account);
                list.Add(CmmdEnum.CMD_Agent_User_Password);
                list.Add(CmmdEnum.CMD_Agent_TimeLimit1);
                list.Add(CmmdEnum.CMD_Agent_TimeLimit2);
                list.Add(CmmdEnum.CMD_Agent_TimeLimit3);
                list.Add(CmmdEnum.CMD_Agent_TimeLimit4);
                list.Add(CmmdEnum.CMD_Agent_TimeLimit5);
                list.Add(CmmdEnum.CMD_Agent_TimeLimit6);
                // The batch is only these identity, account and time-limit commands. No alarm or
                // monitoring reads are included, and Read_All is not called.
                CmmdEnum[] ldd = list.ToArray();
                Read_Multiple_Instructions(mod, ldd);
            }
        }

        /// <summary>
        /// 读G3报警指示指令，用于读取实时报警状态
        /// </summary>
        /// <param name="mod"></param>
        public void Read_Multiple_Instructions_G3_Alarm(ModuleEnum mod)
        {
            if (IsG3(mod))
            {
                List<CmmdEnum> list = new List<CmmdEnum>();
                // The alarm set matches the alarm region of Read_Multiple_Instructions_G3, so both
                // give the same alarm registers for a module.
                list.Add(CmmdEnum.CMD_DueInfo);
                list.Add(CmmdEnum.CMD_LimitFlag);
                list.Add(CmmdEnum.CMD_MST2);
                list.Add(CmmdEnum.CMD_Alarm2);
                list.Add(CmmdEnum.CMD_FPGA_Early_Warning);//烧纤检测到的温度

                CmmdEnum[] ldd = list.ToArray();
                // The alarm batch is sent first, and Read_All follows it.
                Read_Multiple_Instructions(mod, ldd);
                Read_All(mod);
            }
        }

        /// <summary>
        /// 读G3系列参数监控指令相关指令
        /// </summary>
        /// <param name="mod"></param>
        public void Read_Multiple_Instructions_G3_Monitor(ModuleEnum mod)
        {
            if (IsG3(mod))
            {
                List<CmmdEnum> list = new List<CmmdEnum>();
                List<CmmdEnum> list2 = new List<CmmdEnum>();
                list.Add(CmmdEnum.CMD_TLD9);
                // The machine-type check is the same as in the full read, so CMD_TLD8 is read only
                // for the two MFSC_6000C_G6 types.
                if (dic_MachineType[mod] == TypeEnum.MFSC_6000C_G6_0 || dic_MachineType[mod] == TypeEnum.MFSC_6000C_G6_1)
                {
                    list.Add(CmmdEnum.CMD_TLD8);
                }
                list.Add(CmmdEnum.CMD_FPGA_Risk_Value_PD1);
                // Only 45W modules get these three extra monitoring reads, and they are placed
                // right after the risk value.
                if (IsG3_45W(mod))
                {
                    list.Add(CmmdEnum.CMD_MB_PD7);//gain后的功率
                    list.Add(CmmdEnum.CMD_3000B_BoxH);//腔体湿度
                    list.Add(CmmdEnum.CMD_MFSC_QBHT_Lock_Ctrl);//MFSC三合一锁
                }
                list.Add(CmmdEnum.CMD_SIM_MOD_FREQ);
                list.Add(CmmdEnum.CMD_SIM_MOD_PW);
                list.Add(CmmdEnum.CMD_SIM_EN);
                list.Add(CmmdEnum.CMD_Red_Switch);
                list.Add(CmmdEnum.CMD_MCU_Switch);
                list.Add(CmmdEnum.CMD_PowerADC);
                list.Add(CmmdEnum.CMD_Power_W);
                list.Add(CmmdEnum.CMD_Pump_Select);
                // The four drive voltage commands go into list2, so they are sent as a second
                // batch after the first.
                list2.Add(CmmdEnum.CMD_Drive1_Power_43V);
                list2.Add(CmmdEnum.CMD_Drive2_Power_43V);
                list2.Add(CmmdEnum.CMD_Drive3_Power_43V);
                list2.Add(CmmdEnum.CMD_Drive4_Power_43V);

                CmmdEnum[] ldd = list.ToArray();
                CmmdEnum[] ldd2 = list2.ToArray();
                // The first batch is sent before the drive-voltage batch, in two separate calls.
                Read_Multiple_Instructions(mod, ldd);
                Read_Multiple_Instructions(mod, ldd2);

            }
        }
    }
}
