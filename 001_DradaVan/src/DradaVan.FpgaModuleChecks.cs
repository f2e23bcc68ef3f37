/*
 * Decides whether the laser's configured machine type belongs to one of several FPGA-based model
 * families. The parameterless IsFPGA works from the group held in myGroup: for mid power it
 * matches the whole-machine type stored under ModuleEnum.ALL against a fixed list, and for high
 * power it returns the init_FPGA_MB flag. Each ModuleEnum? overload repeats one pattern: null or
 * MainCtrlBoard gives false, and any other module has its type looked up in dic_MachineType and
 * passed to the same-named overload that takes that type. All of them read the shared myGroup,
 * dic_MachineType and init_FPGA_MB state, so their answers follow whatever was last stored there.
 */
namespace DradaVan
{
    /// <summary>
    /// Fiber laser api
    /// </summary>
    public partial class DradaVan
    {
        /// <summary>
        /// Whole-machine check. It returns true for a mid-power machine whose overall type is in
        /// the list below, returns init_FPGA_MB for a high-power machine, and returns false for any
        /// other group.
        /// </summary>
        public bool IsFPGA()
        {
            // Starts as false so that any group other than mid or high power, or a mid-power type
            // missing from the list, falls through both branches and returns false.
            bool returnValue = false;
            if (myGroup == GroupEnum.Mid_Power_中功率)
            {
                // Only the ModuleEnum.ALL entry is read here, so per-module types play no part in
                // this answer. A new mid-power FPGA model reports false until it is added to this
                // chain. The || chain stops at the first match: a type of MFSC_3000W is found at
                // the first comparison and yields true, while an unlisted type is compared against
                // every entry and yields false.
                if (dic_MachineType[ModuleEnum.ALL] == TypeEnum.MFSC_3000W ||
                   dic_MachineType[ModuleEnum.ALL] == TypeEnum.MFSC_4000W ||
                   dic_MachineType[ModuleEnum.ALL] == TypeEnum.MFSC_3000X ||
                   dic_MachineType[ModuleEnum.ALL] == TypeEnum.MFSC_2000X ||
                   dic_MachineType[ModuleEnum.ALL] == TypeEnum.MFSC_2000X_G3_6 ||
                   dic_MachineType[ModuleEnum.ALL] == TypeEnum.MFSC_2000W_G3_6 ||
                   dic_MachineType[ModuleEnum.ALL] == TypeEnum.MFSC_3000X_G2_1 ||
                   dic_MachineType[ModuleEnum.ALL] == TypeEnum.MFSC_5000W ||
                   dic_MachineType[ModuleEnum.ALL] == TypeEnum.MFSC_6000W ||
                   dic_MachineType[ModuleEnum.ALL] == TypeEnum.MFSC_S1500W ||
                   dic_MachineType[ModuleEnum.ALL] == TypeEnum.MFSC_S2000H ||
                   dic_MachineType[ModuleEnum.ALL] == TypeEnum.MFSC_2000H ||
                   dic_MachineType[ModuleEnum.ALL] == TypeEnum.MFSC_3000H ||
                   dic_MachineType[ModuleEnum.ALL] == TypeEnum.MFSC_4000H ||
                   dic_MachineType[ModuleEnum.ALL] == TypeEnum.MFSC_5000H ||
                   dic_MachineType[ModuleEnum.ALL] == TypeEnum.MFSC_6000H ||
                   dic_MachineType[ModuleEnum.ALL] == TypeEnum.MFSC_2000W_Global ||
                   dic_MachineType[ModuleEnum.ALL] == TypeEnum.MFSC_3000W_Global ||
                   dic_MachineType[ModuleEnum.ALL] == TypeEnum.MFSC_4000W_Global ||
                   dic_MachineType[ModuleEnum.ALL] == TypeEnum.MFSC_5000W_Global ||
                   dic_MachineType[ModuleEnum.ALL] == TypeEnum.MFSC_6000W_Global ||
                   dic_MachineType[ModuleEnum.ALL] == TypeEnum.MFSC_2000X_G4_0 ||
                   dic_MachineType[ModuleEnum.ALL] == TypeEnum.MFSC_3000X_G4_0 ||
                   dic_MachineType[ModuleEnum.ALL] == TypeEnum.MFSC_4000X_G4_0 ||
                   dic_MachineType[ModuleEnum.ALL] == TypeEnum.MFSC_2000X_G4_1 ||
                   dic_MachineType[ModuleEnum.ALL] == TypeEnum.MFSC_3000X_G4_1 ||
                   dic_MachineType[ModuleEnum.ALL] == TypeEnum.MFSC_4000X_G4_1 ||
                   dic_MachineType[ModuleEnum.ALL] == TypeEnum.MFSC_3000X_G4_2 ||
                   dic_MachineType[ModuleEnum.ALL] == TypeEnum.MFSC_3000X_CL_G4_2 ||
                   dic_MachineType[ModuleEnum.ALL] == TypeEnum.MFSC_3000M_DBW_G1_0 ||
                   dic_MachineType[ModuleEnum.ALL] == TypeEnum.MFSC_2000W_Rack ||
                   dic_MachineType[ModuleEnum.ALL] == TypeEnum.MFSC_3000W_Rack ||
                   dic_MachineType[ModuleEnum.ALL] == TypeEnum.MFSC_4000W_Rack ||
                   dic_MachineType[ModuleEnum.ALL] == TypeEnum.MFSC_6000M ||
                   dic_MachineType[ModuleEnum.ALL] == TypeEnum.MFSC_5000M ||
                   dic_MachineType[ModuleEnum.ALL] == TypeEnum.MFSC_7500M ||
                   dic_MachineType[ModuleEnum.ALL] == TypeEnum.MFSC_6200M ||
                   dic_MachineType[ModuleEnum.ALL] == TypeEnum.MFSC_3000X_G4_8 ||
                   dic_MachineType[ModuleEnum.ALL] == TypeEnum.MFSC_3000X_W_G4_8 ||
                   dic_MachineType[ModuleEnum.ALL] == TypeEnum.MFSC_4000X_G4_8 ||
                   dic_MachineType[ModuleEnum.ALL] == TypeEnum.MFSC_6000M_G4_8 ||
                   dic_MachineType[ModuleEnum.ALL] == TypeEnum.MFSC_6000W_Cabinet ||
                   dic_MachineType[ModuleEnum.ALL] == TypeEnum.MFSC_6000A_G5_0 || 
                   dic_MachineType[ModuleEnum.ALL] == TypeEnum.MFSC_6000B_G5_0 || 
                   dic_MachineType[ModuleEnum.ALL] == TypeEnum.MFSC_4000B_G5_0 || 
                   dic_MachineType[ModuleEnum.ALL] == TypeEnum.MFSC_5000B_G5_0 ||
                   dic_MachineType[ModuleEnum.ALL] == TypeEnum.MFSC_7500M_G5_0 ||
                   dic_MachineType[ModuleEnum.ALL] == TypeEnum.MFSC_6200M_G5_0 ||
                   dic_MachineType[ModuleEnum.ALL] == TypeEnum.MFSC_6000A_Cabinet ||
                   dic_MachineType[ModuleEnum.ALL] == TypeEnum.MFSC_6000B_Cabinet ||
                   dic_MachineType[ModuleEnum.ALL] == TypeEnum.MFSC_7500W_Cabinet ||
                   dic_MachineType[ModuleEnum.ALL] == TypeEnum.MFSC_7500M_ECAT)
                {
                    returnValue = true;
                }
            }
            else if (myGroup == GroupEnum.High_Power_高功率)
            {
                // For high power the machine type is not consulted at all. The result is whatever
                // init_FPGA_MB holds at the time of the call, so it depends on when that flag gets
                // set.
                if(init_FPGA_MB==true)
                {
                    returnValue = true;
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Per-module form. It maps a module to its configured machine type and lets the type-based
        /// overload decide. The group and the init_FPGA_MB flag are not read on this path.
        /// </summary>
        public bool IsFPGA(ModuleEnum? mod)
        {

            // A null module has nothing to look up, so it is answered false before dic_MachineType
            // is touched.
            if (mod == null)
            {
                return false;
            }
            else
            {
                // The main control board is always reported as non-FPGA, whatever type is stored
                // for it, so its entry is never read.
                if (mod == ModuleEnum.MainCtrlBoard)
                {
                    return false;
                }
                // mod.Value cannot throw here because the null case already returned. The argument
                // is a machine type rather than a ModuleEnum?, so the call goes to the type-taking
                // overload and not back into this method.
                return IsFPGA(dic_MachineType[mod.Value]);
            }
        }

        /// <summary>
        /// P12项目类型判断
        /// </summary>
        /// <param name="mod">模块枚举</param>
        /// <returns></returns>
        public bool IsFPGA_P12(ModuleEnum? mod)
        {

            // Same guard order as IsFPGA(ModuleEnum?): check null first, then the main control
            // board, and only then look up the type.
            if (mod == null)
            {
                return false;
            }
            else
            {
                if (mod == ModuleEnum.MainCtrlBoard)
                {
                    return false;
                }
                // The P12 answer depends only on the type stored for this module. Two modules with
                // the same stored type always get the same answer.
                return IsFPGA_P12(dic_MachineType[mod.Value]);
            }
        }

        /// <summary>
        /// P24项目类型判断
        /// </summary>
        /// <param name="mod">模块枚举</param>
        /// <returns></returns>
        public bool IsFPGA_P24(ModuleEnum? mod)
        {

            // A null module returns false here without the P24 type test ever running.
            if (mod == null)
            {
                return false;
            }
            else
            {
                if (mod == ModuleEnum.MainCtrlBoard)
                {
                    return false;
                }
                // A non-null module other than the main control board is decided entirely by its
                // stored machine type.
                return IsFPGA_P24(dic_MachineType[mod.Value]);
            }
        }

        /// <summary>
        /// P24项目-T软件判断
        /// </summary>
        /// <param name="mod">模块枚举</param>
        /// <returns></returns>
        public bool IsFPGA_P24_T_Project(ModuleEnum? mod)
        {

            if (mod == null)
            {
                return false;
            }
            else
            {
                // For example, IsFPGA_P24_T_Project(ModuleEnum.MainCtrlBoard) returns false even
                // if the board's stored type would otherwise qualify.
                if (mod == ModuleEnum.MainCtrlBoard)
                {
                    return false;
                }
                // Forwards the module's stored type to the type-taking T-project test.
                return IsFPGA_P24_T_Project(dic_MachineType[mod.Value]);
            }
        }

        /// <summary>
        /// P24项目-T软件 机柜机型判断
        /// </summary>
        /// <param name="mod">模块枚举</param>
        /// <returns></returns>
        public bool IsFPGA_P24_T_Project_Cabinet(ModuleEnum? mod)
        {

            if (mod == null)
            {
                return false;
            }
            else
            {
                // As in the other overloads, the main control board is excluded before any lookup.
                if (mod == ModuleEnum.MainCtrlBoard)
                {
                    return false;
                }
                // The cabinet check on the module's stored type decides the result.
                return IsFPGA_P24_T_Project_Cabinet(dic_MachineType[mod.Value]);
            }
        }

        /// <summary>
        /// P24项目-T软件 Ecat机型判断
        /// </summary>
        /// <param name="mod">模块枚举</param>
        /// <returns></returns>
        public bool IsFPGA_P24_T_Project_ECAT(ModuleEnum? mod)
        {

            if (mod == null)
            {
                return false;
            }
            else
            {
                if (mod == ModuleEnum.MainCtrlBoard)
                {
                    return false;
                }
                // The module's stored type goes to the EtherCAT-model check. The whole-machine
                // ModuleEnum.ALL entry is consulted only if mod is ALL itself.
                return IsFPGA_P24_T_Project_ECAT(dic_MachineType[mod.Value]);
            }
        }

        /// <summary>
        /// P24项目-T软件 国际化机型判断
        /// </summary>
        /// <param name="mod">模块枚举</param>
        /// <returns></returns>
        public bool IsFPGA_P24_T_Project_Global(ModuleEnum? mod)
        {

            if (mod == null)
            {
                return false;
            }
            else
            {
                // The main control board is rejected here, so only other modules reach the
                // global-model test.
                if (mod == ModuleEnum.MainCtrlBoard)
                {
                    return false;
                }
                // Forwards the module's stored type to the global-model test.
                return IsFPGA_P24_T_Project_Global(dic_MachineType[mod.Value]);
            }
        }

        /// <summary>
        /// P24项目-T软件 机架机型判断
        /// </summary>
        /// <param name="mod">模块枚举</param>
        /// <returns></returns>
        public bool IsFPGA_P24_T_Project_Rack(ModuleEnum? mod)
        {

            if (mod == null)
            {
                return false;
            }
            else
            {
                if (mod == ModuleEnum.MainCtrlBoard)
                {
                    return false;
                }
                // The rack-model answer depends only on the type stored for this module.
                return IsFPGA_P24_T_Project_Rack(dic_MachineType[mod.Value]);
            }
        }

        /// <summary>
        /// P24项目-25W 机型判断
        /// </summary>
        /// <param name="mod">模块枚举</param>
        /// <returns></returns>
        public bool IsFPGA_P24_25W(ModuleEnum? mod)
        {

            if (mod == null)
            {
                return false;
            }
            else
            {
                // The main control board is again excluded ahead of the 25W type test.
                if (mod == ModuleEnum.MainCtrlBoard)
                {
                    return false;
                }
                // The module's stored type decides the 25W result.
                return IsFPGA_P24_25W(dic_MachineType[mod.Value]);
            }
        }
        /// <summary>
        /// P24项目-光敏 机型判断
        /// </summary>
        /// <param name="mod">模块枚举</param>
        /// <returns></returns>
        public bool IsFPGA_P24_LightLeak(ModuleEnum? mod)
        {

            if (mod == null)
            {
                return false;
            }
            else
            {
                if (mod == ModuleEnum.MainCtrlBoard)
                {
                    return false;
                }
                // The module's stored type goes to the light-leak check, with null and the main
                // control board already ruled out.
                return IsFPGA_P24_LightLeak(dic_MachineType[mod.Value]);
            }
        }

        /// <summary>
        /// S类型判断
        /// </summary>
        /// <param name="mod">模块枚举</param>
        /// <returns></returns>
        public bool IsFPGA_S(ModuleEnum? mod)
        {

            if (mod == null)
            {
                return false;
            }
            else
            {
                // The S-type check also never reports the main control board, whatever type is
                // stored for it.
                if (mod == ModuleEnum.MainCtrlBoard)
                {
                    return false;
                }
                // The module's stored type decides the S-type result.
                return IsFPGA_S(dic_MachineType[mod.Value]);
            }
        }

        /// <summary>
        /// P24项目-35W机型判断
        /// </summary>
        /// <param name="mod">模块枚举</param>
        /// <returns></returns>
        public bool IsFPGA_P24_35W(ModuleEnum? mod)
        {

            if (mod == null)
            {
                return false;
            }
            else
            {
                // The main control board is excluded before the 35W type is looked up.
                if (mod == ModuleEnum.MainCtrlBoard)
                {
                    return false;
                }
                // Forwards the module's stored type to the 35W test.
                return IsFPGA_P24_35W(dic_MachineType[mod.Value]);
            }
        }

        /// <summary>
        /// P24项目-36星光机型判断
        /// </summary>
        /// <param name="mod">模块枚举</param>
        /// <returns></returns>
        public bool IsFPGA_P24_36(ModuleEnum? mod)
        {

            if (mod == null)
            {
                return false;
            }
            else
            {
                if (mod == ModuleEnum.MainCtrlBoard)
                {
                    return false;
                }
                // The module's stored type goes to the type-taking 36 check.
                return IsFPGA_P24_36(dic_MachineType[mod.Value]);
            }
        }

        /// <summary>
        /// P24项目-L1机型判断
        /// </summary>
        /// <param name="mod">模块枚举</param>
        /// <returns></returns>
        public bool IsFPGA_P24_35W_L1(ModuleEnum? mod)
        {

            if (mod == null)
            {
                return false;
            }
            else
            {
                // As in every overload here, the main control board is answered false before the
                // L1 lookup.
                if (mod == ModuleEnum.MainCtrlBoard)
                {
                    return false;
                }
                // The module's stored type decides the 35W L1 result.
                return IsFPGA_P24_35W_L1(dic_MachineType[mod.Value]);
            }
        }

        /// <summary>
        /// P24项目-L2机型判断
        /// </summary>
        /// <param name="mod">模块枚举</param>
        /// <returns></returns>
        public bool IsFPGA_P24_35W_L2(ModuleEnum? mod)
        {

            if (mod == null)
            {
                return false;
            }
            else
            {
                if (mod == ModuleEnum.MainCtrlBoard)
                {
                    return false;
                }
                // The module's stored type decides the 35W L2 result.
                return IsFPGA_P24_35W_L2(dic_MachineType[mod.Value]);
            }
        }

        /// <summary>
        /// P24项目35W空间光机型判断
        /// </summary>
        /// <param name="mod">模块枚举</param>
        /// <returns></returns>
        public bool IsFPGA_P24_35W_Spatial_Light(ModuleEnum? mod)
        {

            if (mod == null)
            {
                return false;
            }
            else
            {
                // The main control board is excluded before the spatial-light lookup, matching
                // every other overload in this class part.
                if (mod == ModuleEnum.MainCtrlBoard)
                {
                    return false;
                }
                // Forwards the module's stored type to the type-taking 35W spatial-light test,
                // which alone decides the result.
                return IsFPGA_P24_35W_Spatial_Light(dic_MachineType[mod.Value]);
            }
        }
    }
}
