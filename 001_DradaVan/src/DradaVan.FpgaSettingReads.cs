/*
 * Reads an FPGA module's settings in three steps: first the lease-mode enable through
 * Read_Lease_Mode_Enable, then a batch of reference-voltage, calibration and switch settings, then
 * a batch of threshold settings. The two batches are built in separate lists and sent by two
 * Read_Multiple_Instructions calls, list first and list2 second. The whole method does nothing
 * unless IsFPGA accepts the module.
 */
using System.Collections.Generic;
using System.Linq;

namespace DradaVan
{
    public partial class DradaVan
    {
        /// <summary>
        /// 读FPGA系列设置相关指令
        /// </summary>
        /// <param name="mod"></param>
        public void Read_Multiple_Instructions_FPGA_Setting(ModuleEnum mod)
        {
            // A module that is not FPGA type skips every request, including the lease-mode read.
            if (IsFPGA(mod))
            {
                // list collects the 28 setting commands added at 66–93, and list2 collects the
                // threshold commands that follow.
                List<CmmdEnum> list = new List<CmmdEnum>();
                // The thresholds are kept in their own list so they go out as a second, separate
                // batch instead of being merged into the first one.
                List<CmmdEnum> list2 = new List<CmmdEnum>();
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

                //阈值相关参数
                list2.Add(CmmdEnum.CMD_S_External_Control_Power_Correction);
                // The threshold batch starts here; these entries go only into list2.
                list2.Add(CmmdEnum.CMD_S_Current_Beforehand_1);
                list2.Add(CmmdEnum.CMD_S_Current_Beforehand_2);
                list2.Add(CmmdEnum.CMD_S_Current_Beforehand_TIM);
                list2.Add(CmmdEnum.CMD_Case_Temp_Thr);
                list2.Add(CmmdEnum.CMD_OMH_Thr);
                list2.Add(CmmdEnum.CMD_OMT_Thr);
                list2.Add(CmmdEnum.CMD_WATER_FLOW_THR);
                list2.Add(CmmdEnum.CMD_3000B_BoxT_Alarm_Enable_and_Thr);
                list2.Add(CmmdEnum.CMD_3000B_BoxH_Alarm_Enable_and_Thr);
                list2.Add(CmmdEnum.CMD_Thr_LowTemp);
                list2.Add(CmmdEnum.CMD_QBHT_Thr);
                list2.Add(CmmdEnum.CMD_MFSC_QBHT_Lock_Ctrl);
                list2.Add(CmmdEnum.CMD_PumpT_Thr);
                list2.Add(CmmdEnum.CMD_3000B_CouplerT_Thr);
                list2.Add(CmmdEnum.CMD_3000B_CpsT_Thr);
                list2.Add(CmmdEnum.CMD_Mod_Light_Leak_Enable_VRef_TimeThr);
                list2.Add(CmmdEnum.CMD_WBT_Thr);
                list2.Add(CmmdEnum.CMD_3000B_OWBT_Thr);
                list2.Add(CmmdEnum.CMD_WBT_Thr);
                list2.Add(CmmdEnum.CMD_Alarm_Switch);
                list2.Add(CmmdEnum.CMD_Pout_915nm);
                list2.Add(CmmdEnum.CMD_PMOS_Alarm_Time);
                list2.Add(CmmdEnum.CMD_PMOS_Lockout_Times);

                // Both lists are turned into arrays in the order the commands were added, and that
                // order is kept when they are sent.
                CmmdEnum[] ldd = list.ToArray();
                CmmdEnum[] ldd2 = list2.ToArray();
                // The lease-mode enable is requested by its own call before either batch, so it
                // goes out first.
                Read_Lease_Mode_Enable(mod);
                // The settings batch is sent before the threshold batch; the two calls run one
                // after the other.
                Read_Multiple_Instructions(mod, ldd);
                // The threshold batch is sent last, as a separate Read_Multiple_Instructions call.
                Read_Multiple_Instructions(mod, ldd2);
            }
        }
    }
}
