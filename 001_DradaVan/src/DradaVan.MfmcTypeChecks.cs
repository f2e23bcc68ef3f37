/*
 * Classifies a machine type into nested families by testing it against fixed sets of TypeEnum
 * values. Each family has a static overload taking a nullable TypeEnum, which holds the membership
 * list. Most families also have an instance overload taking a nullable ModuleEnum, which accepts
 * only MainCtrlBoard and looks up that module's type in dic_MachineType. Some have a parameterless
 * form that also requires myGroup to be High_Power_高功率. The lists nest: the 35W_10000_ECAT set
 * sits inside 35W_ECAT, which sits inside 35W, and the 25W, 35W and 10K_MFSC sets each sit inside
 * the IsMFMC set.
 */
namespace DradaVan {
    public partial class DradaVan {
        /// <summary>
        /// Widest family test, and the only one with no ModuleEnum or parameterless form here. Its
        /// list also holds every MFSC_ value, so the family is not limited by the MFMC_ prefix.
        /// </summary>
        public static bool IsMFMC(System.Nullable<DradaVan.TypeEnum> type) {
            // A null type means the type is unknown, and it counts as outside every family in this
            // class.
            if (!type.HasValue) {
                return false;
            } else {
                DradaVan.TypeEnum value = type.Value;
                // This is a flat chain of equality checks, so values added to TypeEnum later fall
                // outside the family until they are listed here. For example, MFMC_13000W returns
                // true, while a value missing from this list returns false.
                return value == DradaVan.TypeEnum.MFMC_2000W
                    || value == DradaVan.TypeEnum.MFMC_2500W
                    || value == DradaVan.TypeEnum.MFMC_3000W
                    || value == DradaVan.TypeEnum.MFMC_4000W
                    || value == DradaVan.TypeEnum.MFMC_6000W
                    || value == DradaVan.TypeEnum.MFMC_8000W
                    || value == DradaVan.TypeEnum.MFMC_10000W
                    || value == DradaVan.TypeEnum.MFMC_12000W
                    || value == DradaVan.TypeEnum.MFMC_13000W
                    || value == DradaVan.TypeEnum.MFMC_15000W
                    || value == DradaVan.TypeEnum.MFMC_20000W
                    || value == DradaVan.TypeEnum.MFMC_22000W
                    || value == DradaVan.TypeEnum.MFMC_25000W
                    || value == DradaVan.TypeEnum.MFMC_28000W
                    || value == DradaVan.TypeEnum.MFMC_30000W
                    || value == DradaVan.TypeEnum.MFMC_40000W
                    || value == DradaVan.TypeEnum.MFMC_6000X
                    || value == DradaVan.TypeEnum.MFMC_12000X
                    || value == DradaVan.TypeEnum.MFMC_6000H
                    || value == DradaVan.TypeEnum.MFMC_12000H
                    || value == DradaVan.TypeEnum.MFMC_15000H
                    || value == DradaVan.TypeEnum.MFMC_20000H
                    || value == DradaVan.TypeEnum.MFMC_30000H
                    || value == DradaVan.TypeEnum.MFMC_6000W_Global
                    || value == DradaVan.TypeEnum.MFMC_12000W_Global
                    || value == DradaVan.TypeEnum.MFMC_15000W_Global
                    || value == DradaVan.TypeEnum.MFMC_20000W_Global
                    || value == DradaVan.TypeEnum.MFMC_6000M
                    || value == DradaVan.TypeEnum.MFMC_8000M
                    || value == DradaVan.TypeEnum.MFMC_10000M
                    || value == DradaVan.TypeEnum.MFMC_12000M
                    || value == DradaVan.TypeEnum.MFMC_15000M
                    || value == DradaVan.TypeEnum.MFMC_20000M
                    || value == DradaVan.TypeEnum.MFMC_22000M
                    || value == DradaVan.TypeEnum.MFMC_30000M
                    || value == DradaVan.TypeEnum.MFMC_40000M
                    || value == DradaVan.TypeEnum.MFMC_50000M
                    || value == DradaVan.TypeEnum.MFMC_20000M_G5_0
                    || value == DradaVan.TypeEnum.MFMC_22000M_G5_0
                    || value == DradaVan.TypeEnum.MFMC_30000M_G5_0
                    || value == DradaVan.TypeEnum.MFMC_40000M_G5_0
                    || value == DradaVan.TypeEnum.MFMC_50000M_G5_0
                    || value == DradaVan.TypeEnum.MFMC_6000DW
                    || value == DradaVan.TypeEnum.MFMC_4000DW
                    || value == DradaVan.TypeEnum.MFSC_8000W
                    || value == DradaVan.TypeEnum.MFSC_10000W
                    || value == DradaVan.TypeEnum.MFSC_12000M
                    || value == DradaVan.TypeEnum.MFSC_10000M_G5_0
                    || value == DradaVan.TypeEnum.MFSC_12000M_G5_0
                    || value == DradaVan.TypeEnum.MFSC_12000W_Cabinet
                    || value == DradaVan.TypeEnum.MFMC_15000W_Cabinet
                    || value == DradaVan.TypeEnum.MFMC_20000W_Cabinet
                    || value == DradaVan.TypeEnum.MFMC_30000W_Cabinet
                    || value == DradaVan.TypeEnum.MFMC_30000M_ELW5_1
                    || value == DradaVan.TypeEnum.MFMC_20000M_ELW5_1
                    || value == DradaVan.TypeEnum.MFMC_40000M_ELW5_1
                    || value == DradaVan.TypeEnum.MFSC_10000M_ELW5_1
                    || value == DradaVan.TypeEnum.MFSC_12000M_ELW5_1
                    || value == DradaVan.TypeEnum.MFSC_9200XG_ELW5_1
                    || value == DradaVan.TypeEnum.MFMC_50000M_ELW5_1;
            }
        }
        /// <summary>
        /// Only the main control board carries a machine type here. Any other module, or null,
        /// returns false without reading dic_MachineType.
        /// </summary>
        public bool IsMFMC_25W(System.Nullable<DradaVan.ModuleEnum> mod) {
            if (!mod.HasValue) {
                return false;
            } else if (mod.Value != DradaVan.ModuleEnum.MainCtrlBoard) {
                return false;
            } else {
                // The argument is the Nullable<TypeEnum> stored for MainCtrlBoard, so overload
                // resolution sends it to the static type overload below rather than back to this
                // method.
                return IsMFMC_25W(dic_MachineType[mod.Value]);
            }
        }
        public static bool IsMFMC_25W(System.Nullable<DradaVan.TypeEnum> type) {
            if (!type.HasValue) {
                return false;
            } else {
                DradaVan.TypeEnum value = type.Value;
                // Lists only the plain M-suffix MFMC types. MFMC_12000M returns true, but
                // MFMC_20000M_G5_0 returns false here and true in IsMFMC_35W, so the two sets do
                // not overlap.
                return value == DradaVan.TypeEnum.MFMC_6000M
                    || value == DradaVan.TypeEnum.MFMC_8000M
                    || value == DradaVan.TypeEnum.MFMC_10000M
                    || value == DradaVan.TypeEnum.MFMC_12000M
                    || value == DradaVan.TypeEnum.MFMC_15000M
                    || value == DradaVan.TypeEnum.MFMC_20000M
                    || value == DradaVan.TypeEnum.MFMC_22000M
                    || value == DradaVan.TypeEnum.MFMC_30000M
                    || value == DradaVan.TypeEnum.MFMC_40000M
                    || value == DradaVan.TypeEnum.MFMC_50000M;
            }
        }
        /// <summary>
        /// Same guard as the other ModuleEnum overloads. For MainCtrlBoard the answer depends only
        /// on the type stored for it, so a null entry gives false.
        /// </summary>
        public bool IsMFMC_35W(System.Nullable<DradaVan.ModuleEnum> mod) {
            if (!mod.HasValue) {
                return false;
            } else if (mod.Value != DradaVan.ModuleEnum.MainCtrlBoard) {
                return false;
            } else {
                return IsMFMC_35W(dic_MachineType[mod.Value]);
            }
        }
        /// <summary>
        /// Covers three groups of values: G5_0 types, Cabinet types and ELW5_1 types, in both MFMC
        /// and MFSC variants. Every value in IsMFMC_35W_ECAT is also listed here, so a type that
        /// passes the ECAT test always passes this one.
        /// </summary>
        public static bool IsMFMC_35W(System.Nullable<DradaVan.TypeEnum> type) {
            if (!type.HasValue) {
                return false;
            } else {
                DradaVan.TypeEnum value = type.Value;
                // MFSC_12000W_Cabinet is the only W-suffix MFSC type that passes. MFSC_8000W and
                // MFSC_10000W do not.
                return value == DradaVan.TypeEnum.MFMC_20000M_G5_0
                    || value == DradaVan.TypeEnum.MFMC_22000M_G5_0
                    || value == DradaVan.TypeEnum.MFMC_30000M_G5_0
                    || value == DradaVan.TypeEnum.MFMC_40000M_G5_0
                    || value == DradaVan.TypeEnum.MFMC_50000M_G5_0
                    || value == DradaVan.TypeEnum.MFSC_12000M_G5_0
                    || value == DradaVan.TypeEnum.MFSC_10000M_G5_0
                    || value == DradaVan.TypeEnum.MFSC_12000W_Cabinet
                    || value == DradaVan.TypeEnum.MFMC_15000W_Cabinet
                    || value == DradaVan.TypeEnum.MFMC_20000W_Cabinet
                    || value == DradaVan.TypeEnum.MFMC_30000W_Cabinet
                    || value == DradaVan.TypeEnum.MFMC_30000M_ELW5_1
                    || value == DradaVan.TypeEnum.MFMC_20000M_ELW5_1
                    || value == DradaVan.TypeEnum.MFMC_40000M_ELW5_1
                    || value == DradaVan.TypeEnum.MFSC_10000M_ELW5_1
                    || value == DradaVan.TypeEnum.MFSC_12000M_ELW5_1
                    || value == DradaVan.TypeEnum.MFSC_9200XG_ELW5_1
                    || value == DradaVan.TypeEnum.MFMC_50000M_ELW5_1;
            }
        }
        /// <summary>
        /// Reads the main control board entry the same way as IsMFMC_35W(mod), so both checks see
        /// the same stored type.
        /// </summary>
        public bool IsMFMC_35W_ECAT(System.Nullable<DradaVan.ModuleEnum> mod) {
            if (!mod.HasValue) {
                return false;
            } else if (mod.Value != DradaVan.ModuleEnum.MainCtrlBoard) {
                return false;
            } else {
                return IsMFMC_35W_ECAT(dic_MachineType[mod.Value]);
            }
        }
        public static bool IsMFMC_35W_ECAT(System.Nullable<DradaVan.TypeEnum> type) {
            if (!type.HasValue) {
                return false;
            } else {
                DradaVan.TypeEnum value = type.Value;
                // Only the ELW5_1 types are listed. MFMC_30000M_ELW5_1 passes, while
                // MFMC_30000M_G5_0 passes IsMFMC_35W but fails here.
                return value == DradaVan.TypeEnum.MFMC_30000M_ELW5_1
                    || value == DradaVan.TypeEnum.MFMC_20000M_ELW5_1
                    || value == DradaVan.TypeEnum.MFMC_40000M_ELW5_1
                    || value == DradaVan.TypeEnum.MFSC_10000M_ELW5_1
                    || value == DradaVan.TypeEnum.MFSC_12000M_ELW5_1
                    || value == DradaVan.TypeEnum.MFSC_9200XG_ELW5_1
                    || value == DradaVan.TypeEnum.MFMC_50000M_ELW5_1;
            }
        }
        /// <summary>
        /// Only a MainCtrlBoard argument reaches the lookup. Any other module returns false.
        /// </summary>
        public bool IsMFMC_35W_10000_ECAT(System.Nullable<DradaVan.ModuleEnum> mod) {
            if (!mod.HasValue) {
                return false;
            } else if (mod.Value != DradaVan.ModuleEnum.MainCtrlBoard) {
                return false;
            } else {
                return IsMFMC_35W_10000_ECAT(dic_MachineType[mod.Value]);
            }
        }
        public static bool IsMFMC_35W_10000_ECAT(System.Nullable<DradaVan.TypeEnum> type) {
            if (!type.HasValue) {
                return false;
            } else {
                DradaVan.TypeEnum value = type.Value;
                // A subset of IsMFMC_35W_ECAT made of its three MFSC entries. MFSC_9200XG_ELW5_1
                // passes even though its name carries no 10000.
                return value == DradaVan.TypeEnum.MFSC_10000M_ELW5_1
                    || value == DradaVan.TypeEnum.MFSC_12000M_ELW5_1
                    || value == DradaVan.TypeEnum.MFSC_9200XG_ELW5_1;
            }
        }
        /// <summary>
        /// Unlike the ModuleEnum overload, this form first gates on the group. In any other group
        /// it returns false even when the stored type would match.
        /// </summary>
        public bool IsMFMC_10K_MFSC() {
            bool result = false;
            if (myGroup == DradaVan.GroupEnum.High_Power_高功率) {
                // The type is read only after the group check passes, so other groups never index
                // dic_MachineType.
                System.Nullable<DradaVan.TypeEnum> machineType = dic_MachineType[DradaVan.ModuleEnum.MainCtrlBoard];
                // The argument is typed Nullable<TypeEnum>, which binds this call to the static
                // overload rather than the ModuleEnum one.
                result = IsMFMC_10K_MFSC(machineType);
            }
            return result;
        }
        /// <summary>
        /// Unlike the parameterless form, this form does not check myGroup. For MainCtrlBoard it
        /// can return true whatever the group is.
        /// </summary>
        public bool IsMFMC_10K_MFSC(System.Nullable<DradaVan.ModuleEnum> mod) {
            if (!mod.HasValue) {
                return false;
            } else if (mod.Value != DradaVan.ModuleEnum.MainCtrlBoard) {
                return false;
            } else {
                return IsMFMC_10K_MFSC(dic_MachineType[mod.Value]);
            }
        }
        /// <summary>
        /// Every value listed here is an MFSC_ type, and each of them is also in IsMFMC. MFSC_8000W
        /// passes, but MFSC_10000M_ELW5_1 does not; that type falls under the ECAT checks instead.
        /// </summary>
        public static bool IsMFMC_10K_MFSC(System.Nullable<DradaVan.TypeEnum> type) {
            if (!type.HasValue) {
                return false;
            } else {
                DradaVan.TypeEnum value = type.Value;
                return value == DradaVan.TypeEnum.MFSC_8000W
                    || value == DradaVan.TypeEnum.MFSC_10000W
                    || value == DradaVan.TypeEnum.MFSC_10000M_G5_0
                    || value == DradaVan.TypeEnum.MFSC_12000M
                    || value == DradaVan.TypeEnum.MFSC_12000M_G5_0
                    || value == DradaVan.TypeEnum.MFSC_12000W_Cabinet;
            }
        }
        /// <summary>
        /// Passes the main control board's stored type to the nullable TypeEnum overload of
        /// IsMFMC_DW, but only in the High_Power_高功率 group. Any other group returns false.
        /// </summary>
        public bool IsMFMC_DW() {
            bool result = false;
            if (myGroup == DradaVan.GroupEnum.High_Power_高功率) {
                System.Nullable<DradaVan.TypeEnum> machineType = dic_MachineType[DradaVan.ModuleEnum.MainCtrlBoard];
                result = IsMFMC_DW(machineType);
            }
            return result;
        }
        /// <summary>
        /// Uses the same group gate and lookup as IsMFMC_DW(). The result comes from the nullable
        /// TypeEnum overload of IsMFMC_DW_QBH1.
        /// </summary>
        public bool IsMFMC_DW_QBH1() {
            bool result = false;
            if (myGroup == DradaVan.GroupEnum.High_Power_高功率) {
                System.Nullable<DradaVan.TypeEnum> machineType = dic_MachineType[DradaVan.ModuleEnum.MainCtrlBoard];
                result = IsMFMC_DW_QBH1(machineType);
            }
            return result;
        }
    }
}
