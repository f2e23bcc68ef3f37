/*
 * Decides which hardware variant a machine or module belongs to by testing its TypeEnum against
 * fixed sets of enum values. The static predicates take a nullable TypeEnum and return true only
 * for listed members. The instance overloads take a nullable ModuleEnum, return false for null or
 * MainCtrlBoard, and otherwise look up that module's type in the shared dic_MachineType before
 * deferring to the TypeEnum overload of the same name. The parameterless IsG3 also reads myGroup
 * and init_FPGA_MB, so those must be set before it is called.
 */
namespace DradaVan
{
    public partial class DradaVan
    {

        #region IsFPGA_P24(type type)

        static public bool IsFPGA_P24_T_Project_ECAT(TypeEnum? type)
        {
            // The null guard only returns early: comparing a null TypeEnum? to any enum value is
            // already false, so the result is the same without it.
            if (type == null) return false;

            bool bRet = false;

            if (type == TypeEnum.MFSC_7500M_ECAT)
            {
                bRet = true;
            }

            return bRet;
        }
        static public bool IsFPGA_P24_T_Project_Global(TypeEnum? type)
        {
            if (type == null) return false;

            bool bRet = false;

            // Rack and Global models are tested separately here, even though the Rack models also
            // appear in IsFPGA_P24_25W.
            if (type == TypeEnum.MFSC_2000W_Global || type == TypeEnum.MFSC_3000W_Global
                || type == TypeEnum.MFSC_4000W_Global || type == TypeEnum.MFSC_5000W_Global
                || type == TypeEnum.MFSC_6000W_Global)
            {
                bRet = true;
            }

            return bRet;
        }

        static public bool IsFPGA_P24_T_Project_Rack(TypeEnum? type)
        {
            if (type == null) return false;

            bool bRet = false;

            if (type == TypeEnum.MFSC_2000W_Rack || type == TypeEnum.MFSC_3000W_Rack || type == TypeEnum.MFSC_4000W_Rack)
            {
                bRet = true;
            }

            return bRet;
        }

        static public bool IsFPGA_P24_25W(TypeEnum? type)
        {
            if (type == null) return false;

            bool bRet = false;

            // Overlaps other sets: all three Rack models and MFSC_S2000H (also in IsFPGA_S) return
            // true here, as do the three models tested by Is_Drive200V.
            if (type == TypeEnum.MFSC_S2000H || type == TypeEnum.MFSC_2000X_G4_0 || type == TypeEnum.MFSC_3000X_G4_0 || type == TypeEnum.MFSC_4000X_G4_0 ||
                type == TypeEnum.MFSC_2000X_G4_1 || type == TypeEnum.MFSC_3000X_G4_1 || type == TypeEnum.MFSC_4000X_G4_1 ||
                type == TypeEnum.MFSC_3000X_G4_2 || type == TypeEnum.MFSC_3000X_CL_G4_2 || type == TypeEnum.MFSC_3000M_DBW_G1_0
                || type == TypeEnum.MFSC_2000W_Rack || type == TypeEnum.MFSC_3000W_Rack || type == TypeEnum.MFSC_4000W_Rack
                || type == TypeEnum.MFSC_6000M || type == TypeEnum.MFSC_5000M || type == TypeEnum.MFSC_7500M || type == TypeEnum.MFSC_6200M)
            {
                bRet = true;
            }

            return bRet;
        }

        static public bool IsFPGA_P24_LightLeak(TypeEnum? type)
        {
            if (type == null) return false;

            bool bRet = false;

            // MFSC_7500M_ECAT is here as well as in IsFPGA_P24_T_Project_ECAT, IsFPGA_P24_35W and
            // IsFPGA_P24_35W_L2, so one type can satisfy several predicates at once.
            if (type == TypeEnum.MFSC_7500M || type == TypeEnum.MFSC_7500M_G5_0 || type == TypeEnum.MFSC_6200M_G5_0 || type == TypeEnum.MFSC_7500W_Cabinet || type == TypeEnum.MFSC_7500M_ECAT)
            {
                bRet = true;
            }

            return bRet;
        }

        static public bool IsFPGA_S(TypeEnum? type)
        {
            if (type == null) return false;

            bool bRet = false;

            if (type == TypeEnum.MFSC_S2000H || type == TypeEnum.MFSC_S1500W              )
            {
                bRet = true;
            }

            return bRet;
        }

        static public bool IsFPGA_P24_35W(TypeEnum? type)
        {
            if (type == null) return false;

            bool bRet = false;

            // This set is exactly the union of IsFPGA_P24_35W_L1 (first five values) and
            // IsFPGA_P24_35W_L2 (remaining ten), with no value in both; adding a model to L1 or L2
            // without adding it here breaks that relation.
            if (
                type == TypeEnum.MFSC_3000X_G4_8 || type == TypeEnum.MFSC_3000X_W_G4_8 || type == TypeEnum.MFSC_4000X_G4_8
                || type == TypeEnum.MFSC_6000M_G4_8 || type == TypeEnum.MFSC_6000W_Cabinet
                || type == TypeEnum.MFSC_6000A_G5_0 || type == TypeEnum.MFSC_6000B_G5_0
                || type == TypeEnum.MFSC_4000B_G5_0
                || type == TypeEnum.MFSC_5000B_G5_0
                || type == TypeEnum.MFSC_7500M_G5_0 || type == TypeEnum.MFSC_6200M_G5_0

                || type == TypeEnum.MFSC_6000A_Cabinet || type == TypeEnum.MFSC_6000B_Cabinet
                || type == TypeEnum.MFSC_7500W_Cabinet || type == TypeEnum.MFSC_7500M_ECAT
                )
            {
                bRet = true;
            }
            return bRet;
        }



        static public bool IsFPGA_P24_36(TypeEnum? type)
        {
            if (type == null) return false;

            bool bRet = false;

            // Only MFSC_3000X_G4_8 qualifies, a single member of the IsFPGA_P24_35W_L1 set.
            if (
                type == TypeEnum.MFSC_3000X_G4_8
                )
            {
                bRet = true;
            }

            return bRet;
        }

        static public bool IsFPGA_P24_35W_L1(TypeEnum? type)
        {
            if (type == null) return false;

            bool bRet = false;

            // First group of the 35W set; for example MFSC_6000W_Cabinet returns true here and
            // false from IsFPGA_P24_35W_L2.
            if (
                type == TypeEnum.MFSC_3000X_G4_8 || type == TypeEnum.MFSC_3000X_W_G4_8 || type == TypeEnum.MFSC_4000X_G4_8
                || type == TypeEnum.MFSC_6000M_G4_8 || type == TypeEnum.MFSC_6000W_Cabinet
                )
            {
                bRet = true;
            }

            return bRet;
        }

        static public bool IsFPGA_P24_35W_L2(TypeEnum? type)
        {
            if (type == null) return false;

            bool bRet = false;

            // Second group of the 35W set; for example MFSC_7500M_G5_0 returns true here and false
            // from IsFPGA_P24_35W_L1.
            if (
                  type == TypeEnum.MFSC_6000A_G5_0 || type == TypeEnum.MFSC_6000B_G5_0
                || type == TypeEnum.MFSC_4000B_G5_0
                || type == TypeEnum.MFSC_5000B_G5_0
                || type == TypeEnum.MFSC_7500M_G5_0 || type == TypeEnum.MFSC_6200M_G5_0

                || type == TypeEnum.MFSC_6000A_Cabinet || type == TypeEnum.MFSC_6000B_Cabinet
                || type == TypeEnum.MFSC_7500W_Cabinet || type == TypeEnum.MFSC_7500M_ECAT
            )
            {
                bRet = true;
            }

            return bRet;
        }

        static public bool IsFPGA_P24_35W_Spatial_Light(TypeEnum? type)
        {
            if (type == null) return false;

            bool bRet = false;

            // Both values are also in IsFPGA_P24_35W_L2 and IsFPGA_P24_LightLeak, so this narrows
            // those sets to two models.
            if (
                type == TypeEnum.MFSC_7500M_G5_0 || type == TypeEnum.MFSC_6200M_G5_0
            )
            {
                bRet = true;
            }

            return bRet;
        }
        #endregion




        #region Is_Drive200V(type type)
        /// <summary>
        /// Module-level form of the 200V check; the main control board is treated as never 200V
        /// without consulting dic_MachineType.
        /// </summary>
        private bool Is_Drive200V(ModuleEnum? mod)
        {
            if (mod == null) return false;

            if (mod == ModuleEnum.MainCtrlBoard)
                return false;
            else
                return Is_Drive200V(dic_MachineType[(ModuleEnum)mod]);

        }

        /// <summary>
        /// True only for MFSC_5000M, MFSC_7500M and MFSC_6200M; every other type, including the
        /// G5_0 versions of those models, returns false.
        /// </summary>
        static private bool Is_Drive200V(TypeEnum? type)
        {

            if (type == null) return false;

            bool bRet = false;

            if (type == TypeEnum.MFSC_5000M || type == TypeEnum.MFSC_7500M || type == TypeEnum.MFSC_6200M
                )
            {
                bRet = true;
            }

            return bRet;
        }
        #endregion


        #region

        /// <summary>
        /// 判断是否是G3工艺的机器
        /// </summary>
        /// <returns></returns>
        public bool IsG3()
        {
            // Any group other than the two tested below leaves ret false.
            bool ret = false;
            if (myGroup == GroupEnum.Mid_Power_中功率)
            {
                //根据机器类型判断
                ModuleEnum mod = new ModuleEnum();
                // Replaces the default value just created, so the lookup always uses ALL.
                mod = ModuleEnum.ALL;
                TypeEnum? type = dic_MachineType[mod];
                ret = IsG3(type);

            }
            else if (myGroup == GroupEnum.High_Power_高功率)
            {
                // For high-power machines the type is not consulted: the result is true exactly
                // when init_FPGA_MB is false.
                if (!(init_FPGA_MB))
                    ret = true;
            }
            return ret;
        }

        /// <summary>
        /// This and the following module overloads all share one pattern: null and MainCtrlBoard
        /// give false, anything else is resolved through dic_MachineType and checked by the
        /// TypeEnum overload.
        /// </summary>
        public bool IsG3(ModuleEnum? mod)
        {
            if (mod == null) return false;

            if (mod == ModuleEnum.MainCtrlBoard)
                return false;
            else
                return IsG3(dic_MachineType[(ModuleEnum)mod]);
        }
        public bool IsG3_25W(ModuleEnum? mod)
        {
            if (mod == null) return false;

            if (mod == ModuleEnum.MainCtrlBoard)
                return false;
            else
                return IsG3_25W(dic_MachineType[(ModuleEnum)mod]);
        }

        public bool IsG3_25W_Simplify_PowerMonitor(ModuleEnum? mod)
        {
            if (mod == null) return false;

            if (mod == ModuleEnum.MainCtrlBoard)
                return false;
            else
                return IsG3_25W_Simplify_PowerMonitor(dic_MachineType[(ModuleEnum)mod]);
        }

        public bool IsG3_35W(ModuleEnum? mod)
        {
            if (mod == null) return false;

            if (mod == ModuleEnum.MainCtrlBoard)
                return false;
            else
                return IsG3_35W(dic_MachineType[(ModuleEnum)mod]);
        }

        public bool IsG3_35W_Simplify_PowerMonitor(ModuleEnum? mod)
        {
            if (mod == null) return false;

            if (mod == ModuleEnum.MainCtrlBoard)
                return false;
            else
                return IsG3_35W_Simplify_PowerMonitor(dic_MachineType[(ModuleEnum)mod]);
        }

        public bool IsG3_35W_C2(ModuleEnum? mod)
        {
            if (mod == null) return false;

            if (mod == ModuleEnum.MainCtrlBoard)
                return false;
            else
                return IsG3_35W_C2(dic_MachineType[(ModuleEnum)mod]);
        }

        public bool IsG3_45W(ModuleEnum? mod)
        {
            if (mod == null) return false;

            if (mod == ModuleEnum.MainCtrlBoard)
                return false;
            else
                return IsG3_45W(dic_MachineType[(ModuleEnum)mod]);
        }

        /// <summary>
        /// Same lookup path as the others; only the TypeEnum overload it calls differs.
        /// </summary>
        public bool IsG3_45W_6_1(ModuleEnum? mod)
        {
            if (mod == null) return false;

            if (mod == ModuleEnum.MainCtrlBoard)
                return false;
            else
                return IsG3_45W_6_1(dic_MachineType[(ModuleEnum)mod]);
        }

        /// <summary>
        /// Lets callers ask about the PMOS alarm per module; the main control board never reports
        /// it here.
        /// </summary>
        public bool IsG3_Main_Module_PMOS_Alarm(ModuleEnum? mod)
        {
            if (mod == null) return false;

            if (mod == ModuleEnum.MainCtrlBoard)
                return false;
            else
                return IsG3_Main_Module_PMOS_Alarm(dic_MachineType[(ModuleEnum)mod]);
        }

        static public bool IsG3_Main_Module_PMOS_Alarm(TypeEnum? type)
        {
            if (type == null) return false;

            bool bRet = false;

            // Eight models qualify, covering the base, G4_8 or G5_0 forms of the 6000M, 6200M and
            // 7500M lines plus MFSC_6000A_G5_0 and MFSC_6000B_G5_0; for example MFSC_6000A_Cabinet
            // returns false.
            if (
                       type == TypeEnum.MFSC_6000A_G5_0 || type == TypeEnum.MFSC_6000B_G5_0

                    || type == TypeEnum.MFSC_6000M
                    || type == TypeEnum.MFSC_6000M_G4_8

                    ||

                    type == TypeEnum.MFSC_6200M
                    || type == TypeEnum.MFSC_6200M_G5_0

                    || type == TypeEnum.MFSC_7500M
                    || type == TypeEnum.MFSC_7500M_G5_0
                    )
            {
                bRet = true;
            }

            return bRet;
        }
        #endregion
    }
}
