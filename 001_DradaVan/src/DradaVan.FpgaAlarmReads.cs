/*
 * Builds, for an FPGA-type module, one batch of alarm, status, fiber-burn risk and smart-action
 * threshold read commands and passes it to Read_Multiple_Instructions in a single call. Nothing is
 * sent when IsFPGA rejects the module. The batch has 21 commands, plus one more for a single
 * machine type.
 */
using System.Collections.Generic;
using System.Linq;

namespace DradaVan
{
    public partial class DradaVan
    {
        /// <summary>
        /// 读FPGA烧纤警告及智能动作相关的如下指令参数
        /// </summary>
        /// <param name="mod"></param>
        public void Read_Multiple_Instructions_FPGA_Alarm_and_Smart(ModuleEnum mod)
        {
            // Modules that are not FPGA type fall through here and no read request is issued at
            // all.
            if (IsFPGA(mod))
            {
                List<CmmdEnum> list = new List<CmmdEnum>();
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
                list.Add(CmmdEnum.CMD_FPGA_Early_Warning);//烧纤检测到的温度
                list.Add(CmmdEnum.CMD_FPGA_Risk_Value_Burning_Fiber);//烧纤风险值
                list.Add(CmmdEnum.CMD_FPGA_Risk_Value_PD_SD1);
                list.Add(CmmdEnum.CMD_FPGA_Risk_Value_PD1);
                list.Add(CmmdEnum.CMD_FPGA_Risk_Value_PD2);
                list.Add(CmmdEnum.CMD_FPGA_Risk_Value_Bwd);
                list.Add(CmmdEnum.CMD_FPGA_Ratio_Power_Attenuation);//反射引起功率衰减比
                list.Add(CmmdEnum.CMD_FPGA_Thr_Condensation_Time); //智能冷凝提前的时间（秒）
                list.Add(CmmdEnum.CMD_FPGA_Thr_OMH_Slope); //OMH斜率报警触发时间（秒）
                list.Add(CmmdEnum.CMD_FPGA_Thr_EMH_Slope);//EMH斜率报警触发时间（秒）
                list.Add(CmmdEnum.CMD_PMOS_Alarm_Lock_Flag_Position); //PMOS驱动模块的报警和锁定标志的卡槽的首位
                // Only MFSC_6000M_G4_8 gets CMD_Mode_Switch, and it is appended last, so the other
                // 21 commands keep the same order for every model.
                if (dic_MachineType[mod] == TypeEnum.MFSC_6000M_G4_8)
                    list.Add(CmmdEnum.CMD_Mode_Switch);

                // The array keeps the insertion order above, and that is the order handed to
                // Read_Multiple_Instructions.
                CmmdEnum[] ldd = list.ToArray();
                Read_Multiple_Instructions(mod, ldd);
            }
        }
    }
}
