/*
 * Sorts a nullable TypeEnum value into nested groups by testing it against fixed lists of members.
 * Each predicate returns false for null or for any member it does not list. The IsFPGA list is the
 * union of the IsFPGA_P12 and IsFPGA_P24 lists, and those two share no member.
 * IsFPGA_P24_T_Project picks a subset of the IsFPGA_P24 list, and IsFPGA_P24_T_Project_Cabinet
 * picks a subset of that. The methods hold no state and none calls another, so the overlapping
 * lists are kept consistent only by their repeated entries.
 */
using System;

using System.Management;

namespace DradaVan
{
    public partial class DradaVan
    {
        /// <summary>
        /// Returns true when the type is in either the IsFPGA_P12 or the IsFPGA_P24 list, so a true
        /// result here means exactly one of those two is also true.
        /// </summary>
        public static Boolean IsFPGA(TypeEnum? type)
        {
            // The lifted == comparisons on a null TypeEnum? would all yield false anyway, so this
            // early return only skips the chain without changing the result.
            if (type == null) return false;
            // The result starts false and is set only inside the if, so any unlisted member falls
            // through to false.
            Boolean result = false;
            // A member added to IsFPGA_P12 or IsFPGA_P24 also has to be added here to keep the
            // union. For example, MFSC_3000W matches here and in IsFPGA_P12, while MFSC_5000W
            // matches here and in IsFPGA_P24.
            if (type == TypeEnum.MFSC_3000W || type == TypeEnum.MFSC_4000W || type == TypeEnum.MFSC_3000X ||
                   type == TypeEnum.MFSC_2000X || type == TypeEnum.MFSC_2000X_G3_6 || type == TypeEnum.MFSC_2000W_G3_6 ||
                   type == TypeEnum.MFSC_3000X_G2_1 || type == TypeEnum.MFSC_5000W || type == TypeEnum.MFSC_6000W ||
                   type == TypeEnum.MFSC_S1500W || type == TypeEnum.MFSC_S2000H ||
                   type == TypeEnum.MFSC_2000H || type == TypeEnum.MFSC_3000H || type == TypeEnum.MFSC_4000H ||
                   type == TypeEnum.MFSC_5000H || type == TypeEnum.MFSC_6000H || type == TypeEnum.MFSC_2000W_Global ||
                   type == TypeEnum.MFSC_3000W_Global || type == TypeEnum.MFSC_4000W_Global ||
                   type == TypeEnum.MFSC_5000W_Global || type == TypeEnum.MFSC_6000W_Global || type == TypeEnum.MFSC_2000X_G4_0 ||
                   type == TypeEnum.MFSC_3000X_G4_0 || type == TypeEnum.MFSC_4000X_G4_0 || type == TypeEnum.MFSC_2000X_G4_1 ||
                   type == TypeEnum.MFSC_3000X_G4_1 || type == TypeEnum.MFSC_4000X_G4_1 || type == TypeEnum.MFSC_3000X_G4_2 ||
                   type == TypeEnum.MFSC_3000X_CL_G4_2 || type == TypeEnum.MFSC_3000M_DBW_G1_0 || type == TypeEnum.MFSC_2000W_Rack ||
                   type == TypeEnum.MFSC_3000W_Rack || type == TypeEnum.MFSC_4000W_Rack || type == TypeEnum.MFSC_6000M ||
                   type == TypeEnum.MFSC_5000M || type == TypeEnum.MFSC_7500M || type == TypeEnum.MFSC_6200M || type == TypeEnum.MFSC_3000X_G4_8
                   || type == TypeEnum.MFSC_3000X_W_G4_8 || type == TypeEnum.MFSC_4000X_G4_8 || type == TypeEnum.MFSC_6000M_G4_8 || type == TypeEnum.MFSC_6000W_Cabinet
                   || type == TypeEnum.MFSC_6000A_G5_0 || type == TypeEnum.MFSC_6000B_G5_0 || type == TypeEnum.MFSC_4000B_G5_0 || type == TypeEnum.MFSC_5000B_G5_0
                   || type == TypeEnum.MFSC_7500M_G5_0 || type == TypeEnum.MFSC_6200M_G5_0 || type == TypeEnum.MFSC_6000A_Cabinet || type == TypeEnum.MFSC_6000B_Cabinet
                   || type == TypeEnum.MFSC_7500W_Cabinet || type == TypeEnum.MFSC_7500M_ECAT) 
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Returns true for the seven members listed below, which are the first seven that IsFPGA
        /// tests.
        /// </summary>
        public static Boolean IsFPGA_P12(TypeEnum? type)
        {
            if (type == null) return false;
            Boolean result = false;
            // None of these seven members appears in IsFPGA_P24, so for any type at most one of
            // the two methods returns true.
            if (type == TypeEnum.MFSC_3000W || type == TypeEnum.MFSC_4000W || type == TypeEnum.MFSC_3000X ||
                   type == TypeEnum.MFSC_2000X || type == TypeEnum.MFSC_2000X_G3_6 || type == TypeEnum.MFSC_2000W_G3_6 ||
                   type == TypeEnum.MFSC_3000X_G2_1)
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Returns true for every IsFPGA member except the seven IsFPGA_P12 ones.
        /// </summary>
        public static Boolean IsFPGA_P24(TypeEnum? type)
        {
            if (type == null) return false;
            Boolean result = false;
            // This chain repeats IsFPGA from MFSC_5000W onward. For example, MFSC_5000H gives true
            // here and in IsFPGA but false in IsFPGA_P12.
            if (type == TypeEnum.MFSC_5000W || type == TypeEnum.MFSC_6000W || type == TypeEnum.MFSC_S1500W ||
                   type == TypeEnum.MFSC_S2000H ||
                   type == TypeEnum.MFSC_2000H || type == TypeEnum.MFSC_3000H || type == TypeEnum.MFSC_4000H ||
                   type == TypeEnum.MFSC_5000H || type == TypeEnum.MFSC_6000H || type == TypeEnum.MFSC_2000W_Global ||
                   type == TypeEnum.MFSC_3000W_Global || type == TypeEnum.MFSC_4000W_Global ||
                   type == TypeEnum.MFSC_5000W_Global || type == TypeEnum.MFSC_6000W_Global || type == TypeEnum.MFSC_2000X_G4_0 ||
                   type == TypeEnum.MFSC_3000X_G4_0 || type == TypeEnum.MFSC_4000X_G4_0 || type == TypeEnum.MFSC_2000X_G4_1 ||
                   type == TypeEnum.MFSC_3000X_G4_1 || type == TypeEnum.MFSC_4000X_G4_1 || type == TypeEnum.MFSC_3000X_G4_2 ||
                   type == TypeEnum.MFSC_3000X_CL_G4_2 || type == TypeEnum.MFSC_3000M_DBW_G1_0 || type == TypeEnum.MFSC_2000W_Rack ||
                   type == TypeEnum.MFSC_3000W_Rack || type == TypeEnum.MFSC_4000W_Rack || type == TypeEnum.MFSC_6000M ||
                   type == TypeEnum.MFSC_5000M || type == TypeEnum.MFSC_7500M || type == TypeEnum.MFSC_6200M || type == TypeEnum.MFSC_3000X_G4_8
                   || type == TypeEnum.MFSC_3000X_W_G4_8 || type == TypeEnum.MFSC_4000X_G4_8 || type == TypeEnum.MFSC_6000M_G4_8 || type == TypeEnum.MFSC_6000W_Cabinet
                   || type == TypeEnum.MFSC_6000A_G5_0 || type == TypeEnum.MFSC_6000B_G5_0 || type == TypeEnum.MFSC_4000B_G5_0 || type == TypeEnum.MFSC_5000B_G5_0
                   || type == TypeEnum.MFSC_7500M_G5_0 || type == TypeEnum.MFSC_6200M_G5_0 || type == TypeEnum.MFSC_6000A_Cabinet || type == TypeEnum.MFSC_6000B_Cabinet
                   || type == TypeEnum.MFSC_7500W_Cabinet || type == TypeEnum.MFSC_7500M_ECAT) 
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Returns true for a narrower group within IsFPGA_P24, so a true result here implies
        /// IsFPGA_P24 and IsFPGA are true as well.
        /// </summary>
        public static Boolean IsFPGA_P24_T_Project(TypeEnum? type)
        {
            if (type == null) return false;
            Boolean result = false;
            // The group is the five Global variants, the three Rack variants, four Cabinet
            // variants and MFSC_7500M_ECAT, and each of them is also in the IsFPGA_P24 list.
            if (type == TypeEnum.MFSC_2000W_Global || type == TypeEnum.MFSC_3000W_Global || type == TypeEnum.MFSC_4000W_Global ||
                   type == TypeEnum.MFSC_5000W_Global || type == TypeEnum.MFSC_6000W_Global || type == TypeEnum.MFSC_2000W_Rack ||
                   type == TypeEnum.MFSC_3000W_Rack || type == TypeEnum.MFSC_4000W_Rack || type == TypeEnum.MFSC_6000W_Cabinet
                   || type == TypeEnum.MFSC_6000A_Cabinet || type == TypeEnum.MFSC_6000B_Cabinet
                   || type == TypeEnum.MFSC_7500W_Cabinet || type == TypeEnum.MFSC_7500M_ECAT ) 
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Narrows IsFPGA_P24_T_Project further to its Cabinet members only.
        /// </summary>
        public static Boolean IsFPGA_P24_T_Project_Cabinet(TypeEnum? type)
        {
            if (type == null) return false;
            Boolean result = false;
            // These four members are exactly the Cabinet entries of IsFPGA_P24_T_Project.
            // MFSC_7500M_ECAT is in that list but not here, so it returns true there and false
            // here.
            if (type == TypeEnum.MFSC_6000W_Cabinet || type == TypeEnum.MFSC_6000A_Cabinet || type == TypeEnum.MFSC_6000B_Cabinet
                    || type == TypeEnum.MFSC_7500W_Cabinet) 
            {
                result = true;
            }
            return result;
        }

        
    }
}
