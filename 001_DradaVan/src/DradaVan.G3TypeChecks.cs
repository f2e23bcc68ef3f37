/*
 * Classifies machine type values into families by checking membership in fixed sets of TypeEnum
 * values, each returning false for a null type. IsG3 accepts 42 types; the 25W, 35W and 45W sets
 * are disjoint and each lies entirely inside the IsG3 set, and the Simplify_PowerMonitor, C2 and
 * 6_1 checks are subsets of those in turn. The instance overloads of IsMD and IsMFMC first gate on
 * myGroup or on the module, then look up the module's type in dic_MachineType and pass it on to
 * the type-based check.
 */
using System.IO.Ports;
using System.Management;

namespace DradaVan
{
    public partial class DradaVan
    {
        /// <summary>
        /// Superset check: every type accepted by the 25W, 35W or 45W checks also passes here, plus
        /// ten more that pass only here, such as MFSC_800W and MFSC_1500X.
        /// </summary>
        public static bool IsG3(TypeEnum? type)
        {
            // A null type is rejected before any comparison, so callers may pass an unset lookup
            // result directly.
            if (!type.HasValue)
            {
                return false;
            }
            bool result = false;
            // Plain equality chain rather than a range test, so adding a new type here does not
            // add it to any of the narrower wattage sets below; those must be edited separately.
            if ((type == TypeEnum.MFSC_800W
                || type == TypeEnum.MFSC_1000L
                || type == TypeEnum.MFSC_1000W
                || type == TypeEnum.MFSC_1200W
                || type == TypeEnum.MFSC_1300W
                || type == TypeEnum.MFSC_1500W
                || type == TypeEnum.MFSC_2000W
                || type == TypeEnum.MFSC_2500W
                || type == TypeEnum.MFSC_1000X
                || type == TypeEnum.MFSC_1500X
                || type == TypeEnum.MFSC_1000X_G4_0
                || type == TypeEnum.MFSC_1500X_G4_0
                || type == TypeEnum.MFSC_1000X_G4_1
                || type == TypeEnum.MFSC_1500X_G4_1
                || type == TypeEnum.MFSC_1000X_G4_2
                || type == TypeEnum.MFSC_1000X_G5_0
                || type == TypeEnum.MFSC_1500X_G5_0
                || type == TypeEnum.MFSC_1000X_G5_2
                || type == TypeEnum.MFSC_1000X_CL_G5_0
                || type == TypeEnum.MFSC_1500X_CL_G5_0
                || type == TypeEnum.MFSC_2000X_G5_0
                || type == TypeEnum.MFSC_2000X_CL_G5_0
                || type == TypeEnum.MFSC_1000X_G4_8
                || type == TypeEnum.MFSC_1000X_G5_8
                || type == TypeEnum.MFSC_1500X_G4_8
                || type == TypeEnum.MFSC_1500X_G5_8
                || type == TypeEnum.MFSC_2000X_G5_8
                || type == TypeEnum.MFSC_15C2
                || type == TypeEnum.MFSC_20C2
                || type == TypeEnum.MFSC_1500C_G6_0
                || type == TypeEnum.MFSC_2000C_G6_0
                || type == TypeEnum.MFSC_3000C_G6_0
                || type == TypeEnum.MFSC_6000C_G6_0
                || type == TypeEnum.MFSC_1500C_G6_1
                || type == TypeEnum.MFSC_1000C_G6_1
                || type == TypeEnum.MFSC_2000C_G6_1
                || type == TypeEnum.MFSC_3000C_G6_1
                || type == TypeEnum.MFSC_6000C_G6_1
                || type == TypeEnum.MFSC_1200C_G6_1
                || type == TypeEnum.MFSC_1700C_G6_1
                || type == TypeEnum.MFSC_1200C_G6_2
                || type == TypeEnum.MFSC_1700C_G6_2))
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// The twelve G4/G5 X-series types, including the CL variants; none of the _G4_8 or _G5_8
        /// types belong here.
        /// </summary>
        public static bool IsG3_25W(TypeEnum? type)
        {
            if (!type.HasValue)
            {
                return false;
            }
            bool result = false;
            if ((type == TypeEnum.MFSC_1000X_G4_0
                || type == TypeEnum.MFSC_1500X_G4_0
                || type == TypeEnum.MFSC_1000X_G4_1
                || type == TypeEnum.MFSC_1500X_G4_1
                || type == TypeEnum.MFSC_1000X_G4_2
                || type == TypeEnum.MFSC_1000X_G5_0
                || type == TypeEnum.MFSC_1500X_G5_0
                || type == TypeEnum.MFSC_1000X_G5_2
                || type == TypeEnum.MFSC_1000X_CL_G5_0
                || type == TypeEnum.MFSC_1500X_CL_G5_0
                || type == TypeEnum.MFSC_2000X_G5_0
                || type == TypeEnum.MFSC_2000X_CL_G5_0))
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Narrows the 25W set to its two 2000X G5_0 types. For example, MFSC_2000X_CL_G5_0 passes
        /// both this and IsG3_25W, while MFSC_1500X_G5_0 passes only IsG3_25W.
        /// </summary>
        public static bool IsG3_25W_Simplify_PowerMonitor(TypeEnum? type)
        {
            if (!type.HasValue)
            {
                return false;
            }
            bool result = false;
            if ((type == TypeEnum.MFSC_2000X_G5_0
                || type == TypeEnum.MFSC_2000X_CL_G5_0))
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// The _G4_8 and _G5_8 X-series types plus the two C2 types; disjoint from the 25W and 45W
        /// sets.
        /// </summary>
        public static bool IsG3_35W(TypeEnum? type)
        {
            if (!type.HasValue)
            {
                return false;
            }
            bool result = false;
            if ((type == TypeEnum.MFSC_1000X_G4_8
                || type == TypeEnum.MFSC_1000X_G5_8
                || type == TypeEnum.MFSC_1500X_G4_8
                || type == TypeEnum.MFSC_1500X_G5_8
                || type == TypeEnum.MFSC_2000X_G5_8
                || type == TypeEnum.MFSC_20C2
                || type == TypeEnum.MFSC_15C2))
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Two members of the 35W set, MFSC_2000X_G5_8 and MFSC_20C2, matching the two largest
        /// entries the way the 25W variant does.
        /// </summary>
        public static bool IsG3_35W_Simplify_PowerMonitor(TypeEnum? type)
        {
            if (!type.HasValue)
            {
                return false;
            }
            bool result = false;
            if ((type == TypeEnum.MFSC_2000X_G5_8
                || type == TypeEnum.MFSC_20C2))
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Picks out only the two C2 types within the 35W set.
        /// </summary>
        public static bool IsG3_35W_C2(TypeEnum? type)
        {
            if (!type.HasValue)
            {
                return false;
            }
            bool result = false;
            if ((type == TypeEnum.MFSC_20C2
                || type == TypeEnum.MFSC_15C2))
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// The thirteen C-series G6 types across _G6_0, _G6_1 and _G6_2.
        /// </summary>
        public static bool IsG3_45W(TypeEnum? type)
        {
            if (!type.HasValue)
            {
                return false;
            }
            bool result = false;
            if ((type == TypeEnum.MFSC_1500C_G6_0
                || type == TypeEnum.MFSC_2000C_G6_0
                || type == TypeEnum.MFSC_3000C_G6_0
                || type == TypeEnum.MFSC_6000C_G6_0
                || type == TypeEnum.MFSC_1500C_G6_1
                || type == TypeEnum.MFSC_2000C_G6_1
                || type == TypeEnum.MFSC_3000C_G6_1
                || type == TypeEnum.MFSC_6000C_G6_1
                || type == TypeEnum.MFSC_1000C_G6_1
                || type == TypeEnum.MFSC_1200C_G6_1
                || type == TypeEnum.MFSC_1700C_G6_1
                || type == TypeEnum.MFSC_1200C_G6_2
                || type == TypeEnum.MFSC_1700C_G6_2))
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// The 45W set minus its four _G6_0 types; the two _G6_2 types are still included. For
        /// example, MFSC_1500C_G6_0 gives true from IsG3_45W but false here.
        /// </summary>
        public static bool IsG3_45W_6_1(TypeEnum? type)
        {
            if (!type.HasValue)
            {
                return false;
            }
            bool result = false;
            if ((type == TypeEnum.MFSC_1500C_G6_1
                || type == TypeEnum.MFSC_2000C_G6_1
                || type == TypeEnum.MFSC_1000C_G6_1
                || type == TypeEnum.MFSC_3000C_G6_1
                || type == TypeEnum.MFSC_6000C_G6_1
                || type == TypeEnum.MFSC_1200C_G6_1
                || type == TypeEnum.MFSC_1700C_G6_1
                || type == TypeEnum.MFSC_1200C_G6_2
                || type == TypeEnum.MFSC_1700C_G6_2))
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Result depends on both the group and the machine type; any group other than
        /// Mid_Power_中功率 yields false.
        /// </summary>
        public bool IsMD()
        {
            bool result = false;
            // Only this group consults the dictionary, so for other groups no lookup happens at
            // all.
            if (myGroup == GroupEnum.Mid_Power_中功率)
            {
                // Reads the entry stored under ModuleEnum.ALL, so this group relies on that entry
                // being present.
                TypeEnum? type = dic_MachineType[ModuleEnum.ALL];
                result = IsMD(type);
            }
            else if (DradaVan.GroupEnum.High_Power_高功率 == myGroup)
            {
            }
            return result;
        }

        /// <summary>
        /// Module-based form: the machine type recorded for the given module is checked with the
        /// type overload.
        /// </summary>
        public bool IsMD(ModuleEnum? mod)
        {
            if (!mod.HasValue)
            {
                return false;
            }
            // MainCtrlBoard is excluded, so IsMD(ModuleEnum.MainCtrlBoard) is false whatever type
            // is stored for it, and no lookup is made.
            if (mod != ModuleEnum.MainCtrlBoard)
            {
                return IsMD(dic_MachineType[mod.Value]);
            }
            return false;
        }

        /// <summary>
        /// Matches the ten MD_ wattage types from MD_300W to MD_5000W; no MFSC type passes here.
        /// </summary>
        public static bool IsMD(TypeEnum? type)
        {
            if (!type.HasValue)
            {
                return false;
            }
            bool result = false;
            if ((type == TypeEnum.MD_300W
                || type == TypeEnum.MD_500W
                || type == TypeEnum.MD_700W
                || type == TypeEnum.MD_1000W
                || type == TypeEnum.MD_1500W
                || type == TypeEnum.MD_2000W
                || type == TypeEnum.MD_2500W
                || type == TypeEnum.MD_3000W
                || type == TypeEnum.MD_4000W
                || type == TypeEnum.MD_5000W))
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Counterpart to IsMD(): gated on High_Power_高功率 and reads the MainCtrlBoard entry instead
        /// of ModuleEnum.ALL.
        /// </summary>
        public bool IsMFMC()
        {
            bool result = false;
            // Outside this group the result stays false and dic_MachineType is not read.
            if (myGroup == GroupEnum.High_Power_高功率)
            {
                ModuleEnum mod = ModuleEnum.MainCtrlBoard;
                if (IsMFMC(dic_MachineType[mod]))
                {
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// The reverse of IsMD(ModuleEnum?): only MainCtrlBoard is checked, and every other module
        /// returns false without a lookup.
        /// </summary>
        public bool IsMFMC(ModuleEnum? mod)
        {
            if (!mod.HasValue)
            {
                return false;
            }
            // Null was already handled above, so mod.Value cannot throw here.
            if (mod == ModuleEnum.MainCtrlBoard)
            {
                return IsMFMC(dic_MachineType[mod.Value]);
            }
            return false;
        }
    }
}
