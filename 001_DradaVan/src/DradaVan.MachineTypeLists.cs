/*
 * Builds the machine type lists shown to the user from the TypeEnum names, sorts them, and sends
 * module read requests through CombineCmd. Each Init_TypeList variant replaces the shared static
 * lists list_TypeStr_SC and list_TypeStr_MC and refills them, choosing the list for each name with
 * IsMFMC. Later variants also rewrite names by turning an underscore into a dot or brackets,
 * through inline rules or Convert_MachineType, and then order both lists with
 * SortString_Custom_3P. GetList_MachineType_SC_G3_35W_C2 converts and sorts a filtered subset the
 * same way, but it returns a new list. Read_Multiple_Instructions_MB assembles a command list and
 * passes it to Read_Multiple_Instructions, which sends it as one composite request only when the
 * module allows it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics; //引用Debug.
using System.Text.RegularExpressions;
using System.Management;
using System.ComponentModel;

namespace DradaVan
{    
    public partial class DradaVan
    {        
        #region 机器型号

        #region 

        /// <summary>
        /// Puts each TypeEnum name into one of the two shared lists: list_TypeStr_MC when IsMFMC
        /// holds for its parsed value, list_TypeStr_SC otherwise. Names are kept unchanged and in
        /// the order Enum.GetNames returns them, which is by underlying value.
        /// </summary>
        private static void Init_TypeList_Default()
        {
            // Both shared lists are replaced by new objects, not cleared, so code still holding an
            // earlier list keeps seeing its old contents. The capacity is the total name count,
            // the most either list could take.
            list_TypeStr_SC = new List<string>(System.Enum.GetNames(typeof(TypeEnum)).Length);
            list_TypeStr_MC = new List<string>(System.Enum.GetNames(typeof(TypeEnum)).Length);

            var enumNames = System.Enum.GetNames(typeof(TypeEnum));
            
            for (int i = 0; i < enumNames.Length; i++)
            {
                string typeS = enumNames[i];
                
                // Parsing the name back gives the enum value that IsMFMC takes. If several names
                // share one value, each of them lands in the list chosen for that shared value.
                TypeEnum typeE = (TypeEnum)System.Enum.Parse(typeof(TypeEnum), typeS);
                
                if (IsMFMC(typeE))
                {
                    list_TypeStr_MC.Add(typeS);
                }
                else
                {
                    list_TypeStr_SC.Add(typeS);
                }
            }
        }

        private static void Init_TypeList2()
        {
            list_TypeStr_SC = new List<string>(System.Enum.GetNames(typeof(TypeEnum)).Length);
            list_TypeStr_MC = new List<string>(System.Enum.GetNames(typeof(TypeEnum)).Length);

            var enumNames = System.Enum.GetNames(typeof(TypeEnum));
            
            for (int i = 0; i < enumNames.Length; i++)
            {
                string typeS = enumNames[i];
                
                TypeEnum typeE = (TypeEnum)System.Enum.Parse(typeof(TypeEnum), typeS);

                // Names containing neither "MFMC" nor "MFSC" go into neither list. The substring
                // test is case-sensitive. A name containing "MFSC" still goes to the MC list if
                // IsMFMC holds for its value.
                if (typeS.Contains("MFMC") || typeS.Contains("MFSC"))
                {
                    if (IsMFMC(typeE))
                    {
                        list_TypeStr_MC.Add(typeS);
                    }
                    else
                    {
                        list_TypeStr_SC.Add(typeS);
                    }
                }
            }
        }

        /// <summary>
        /// The MC list gets every IsMFMC name unchanged. The SC list gets only the other names that
        /// contain "MFSC", rewritten for display. Names matching neither rule are dropped.
        /// </summary>
        private static void Init_TypeList3()
        {
            list_TypeStr_SC = new List<string>(System.Enum.GetNames(typeof(TypeEnum)).Length);
            list_TypeStr_MC = new List<string>(System.Enum.GetNames(typeof(TypeEnum)).Length);

            var enumNames = System.Enum.GetNames(typeof(TypeEnum));
            
            for (int i = 0; i < enumNames.Length; i++)
            {
                string typeS = enumNames[i];
                
                TypeEnum typeE = (TypeEnum)System.Enum.Parse(typeof(TypeEnum), typeS);
                
                if (IsMFMC(typeE))
                {
                    list_TypeStr_MC.Add(typeS);
                }
                else
                {
                    if (typeS.Contains("MFSC"))
                    {
                        string aa = typeS;
                        // The number of '_' parts decides the rewrite. A name of 2 parts, or of
                        // any count other than 4, is kept as is, because aa starts as typeS. For 4
                        // parts, one of the underscores becomes a dot, depending on segment
                        // lengths.
                        string[] bb = typeS.Split('_');
                        
                        if (bb.Length == 2)   //"MFSC_1000X"
                        {
                            aa = typeS;
                        }
                        else if (bb.Length == 4)
                        {
                            // Example: ["MFSC","1000X","1","5"] has a five-char second segment, so
                            // it becomes "MFSC_1000X_1.5". The bb[1] test runs first, so it wins
                            // when both the second and fourth segments are long.
                            if (bb[1].Length >= 4)  //-1000 -2000 -3000
                            {
                                aa = bb[0] + "_" + bb[1] + "_" + bb[2] + "." + bb[3];
                            }
                            else if (bb[3].Length >= 4)  //-60W -80W 
                            {
                                aa = bb[0] + "_" + bb[1] + "." + bb[2] + "_" + bb[3];
                            }
                            else
                            {
                                aa = typeS;
                            }
                        }
                        
                        // Once a dot has been inserted, the entry is display text that no longer
                        // parses back with Enum.Parse.
                        list_TypeStr_SC.Add(aa);
                    }
                }
            }
        }

        /// <summary>
        /// Applies the same filtering and rewriting as Init_TypeList3, in two passes: SC first,
        /// then MC. Each list is still filled in Enum.GetNames order, so the resulting lists equal
        /// those of Init_TypeList3.
        /// </summary>
        private static void Init_TypeList4()
        {
            list_TypeStr_SC = new List<string>(System.Enum.GetNames(typeof(TypeEnum)).Length);
            list_TypeStr_MC = new List<string>(System.Enum.GetNames(typeof(TypeEnum)).Length);

            var enumNames = System.Enum.GetNames(typeof(TypeEnum));
            
            for (int i = 0; i < enumNames.Length; i++)
            {
                string typeS = enumNames[i];
                
                TypeEnum typeE = (TypeEnum)System.Enum.Parse(typeof(TypeEnum), typeS);
                
                if (!IsMFMC(typeE))
                {
                    if (typeS.Contains("MFSC"))
                    {
                        string aa = typeS;
                        string[] bb = typeS.Split('_');
                        
                        if (bb.Length == 2)   //"MFSC_1000X"
                        {
                            aa = typeS;
                        }
                        else if (bb.Length == 4)
                        {
                            if (bb[1].Length >= 4)  //-1000 -2000 -3000
                            {
                                aa = bb[0] + "_" + bb[1] + "_" + bb[2] + "." + bb[3];
                            }
                            else if (bb[3].Length >= 4)  //-60W -80W 
                            {
                                aa = bb[0] + "_" + bb[1] + "." + bb[2] + "_" + bb[3];
                            }
                            else
                            {
                                aa = typeS;
                            }
                        }
                        
                        list_TypeStr_SC.Add(aa);
                    }
                }
            }
            
            // 第二次循环遍历，处理多模块类型
            for (int i = 0; i < enumNames.Length; i++)
            {
                string typeS = enumNames[i];
                
                TypeEnum typeE = (TypeEnum)System.Enum.Parse(typeof(TypeEnum), typeS);
                
                // The second pass parses every name again only to collect the IsMFMC ones, which
                // the first pass skipped.
                if (IsMFMC(typeE))
                {
                    list_TypeStr_MC.Add(typeS);
                }
            }
        }

        /// <summary>
        /// Adds a five-part rewrite to the Init_TypeList3 rules and then sorts both lists. As a
        /// result, the list order follows SortString_Custom_3P rather than the enum.
        /// </summary>
        private static void Init_TypeList5()
        {
            list_TypeStr_SC = new List<string>(System.Enum.GetNames(typeof(TypeEnum)).Length);
            list_TypeStr_MC = new List<string>(System.Enum.GetNames(typeof(TypeEnum)).Length);

            var enumNames = System.Enum.GetNames(typeof(TypeEnum));
            
            for (int i = 0; i < enumNames.Length; i++)
            {
                string typeS = enumNames[i];
                
                TypeEnum typeE = (TypeEnum)System.Enum.Parse(typeof(TypeEnum), typeS);
                
                if (IsMFMC(typeE))
                {
                    list_TypeStr_MC.Add(typeS);
                }
                else
                {
                    if (typeS.Contains("MFSC"))
                    {
                        string aa = typeS;
                        string[] bb = typeS.Split('_');
                        
                        if (bb.Length == 2)   //"MFSC_1000X"
                        {
                            aa = typeS;
                        }
                        else if (bb.Length == 4)
                        {
                            if (bb[1].Length >= 4)  //-1000 -2000 -3000
                            {
                                aa = bb[0] + "_" + bb[1] + "_" + bb[2] + "." + bb[3];
                            }
                            else if (bb[3].Length >= 4)  //-60W -80W 
                            {
                                aa = bb[0] + "_" + bb[1] + "." + bb[2] + "_" + bb[3];
                            }
                            else
                            {
                                aa = typeS;
                            }
                        }
                        else if (bb.Length == 5)
                        {
                            //MFSC_1000X_G4(8)_PT_1.5
                            aa = bb[0] + "_" + bb[1] + "(" + bb[2] + ")_" + bb[3] + "." + bb[4];
                        }
                        
                        // A five-part name was turned into the form A_B(C)_D.E above:
                        // ["MFSC","1000X","G4","8","PT"] gives "MFSC_1000X(G4)_8.PT". Names of 3
                        // parts, or of 6 or more, are added unchanged.
                        list_TypeStr_SC.Add(aa);
                    }
                }
            }

            // Sorting runs on the rewritten text after both lists are complete. For example,
            // "MFSC_1000X(G4)_8.PT" splits into "1000X(G4)" and "8.PT", whose digits read as 10004
            // and 8. The sorted copies replace the shared fields.
            list_TypeStr_SC = SortString_Custom_3P(list_TypeStr_SC);
            list_TypeStr_MC = SortString_Custom_3P(list_TypeStr_MC);
        }

        /// <summary>
        /// Names are converted through Convert_MachineType instead of inline rules, and the MC
        /// names are converted too. A null result, from a name that is not one of the four dotted
        /// names and whose split count is outside 2 to 5, is skipped, so that name is missing from
        /// the list. Non-MC names without "MFSC" are still dropped, and both lists are sorted at
        /// the end.
        /// </summary>
        private static void Init_TypeList6()
        {
            list_TypeStr_SC = new List<string>(System.Enum.GetNames(typeof(TypeEnum)).Length);
            list_TypeStr_MC = new List<string>(System.Enum.GetNames(typeof(TypeEnum)).Length);

            var enumNames = System.Enum.GetNames(typeof(TypeEnum));
            
            for (int i = 0; i < enumNames.Length; i++)
            {
                string typeS = enumNames[i];
                
                TypeEnum typeE = (TypeEnum)System.Enum.Parse(typeof(TypeEnum), typeS);
                
                if (IsMFMC(typeE))
                {
                    string aa = Convert_MachineType(typeS);   
                    // An MC name of four or five parts is now rewritten just like an SC name.
                    // Names of two or three parts pass through unchanged.
                    if(aa != null)
                    {
                        list_TypeStr_MC.Add(aa);
                    }                    
                }
                else
                {
                    if (typeS.Contains("MFSC"))
                    {
                        // These four names get the same treatment as in Convert_MachineType: the
                        // char at index 13, the third underscore, becomes a dot, so
                        // "MFSC_1000X_G4_8_PT" turns into "MFSC_1000X_G4.8_PT". Without this case
                        // they would split into five parts and take the bracket form instead.
                        if (typeS == "MFSC_1000X_G4_8_PT"   || 
                            typeS == "MFSC_1000X_G5_8_PT"   || 
                            typeS == "MFSC_1500X_G4_8_PT"   || 
                            typeS == "MFSC_1500X_G5_8_PT")
                        {      
                            // 替换第13位字符
                            string aa = typeS.Remove(13, 1).Insert(13, ".");
                            if(aa != null)
                            {
                                list_TypeStr_SC.Add(aa);
                            }
                        }
                        else
                        {
                            string aa = Convert_MachineType(typeS);
                            if(aa != null)
                            {
                                list_TypeStr_SC.Add(aa);
                            }
                        }
                    }
                }
            }

            list_TypeStr_SC = SortString_Custom_3P(list_TypeStr_SC);
            list_TypeStr_MC = SortString_Custom_3P(list_TypeStr_MC);
        }

        /// <summary>
        /// 获取35w三代机型号列表
        /// </summary>
        public static List<string> GetList_MachineType_SC_G3_35W_C2()
        {
            // Builds a new list on each call from the names whose parsed value passes IsG3_35W_C2,
            // converted to display form. Unlike the Init_TypeList methods, it leaves
            // list_TypeStr_SC and list_TypeStr_MC untouched.
            List<string> list_TypeStr_SC_35W_G3_C2 = new List<string>(System.Enum.GetNames(typeof(TypeEnum)).Length);

            var enumNames = System.Enum.GetNames(typeof(TypeEnum));
            
            for (int i = 0; i < enumNames.Length; i++)
            {
                string typeS = enumNames[i];
                
                TypeEnum typeE = (TypeEnum)System.Enum.Parse(typeof(TypeEnum), typeS);
                
                if (IsG3_35W_C2(typeE))
                {
                    string aa = Convert_MachineType(typeS);
                    // A name that Convert_MachineType cannot convert comes back null and is left
                    // out of the result.
                    if (aa != null)
                    {
                        list_TypeStr_SC_35W_G3_C2.Add(aa);
                    }
                }
            }

            // Uses the same comparer as the shared lists, so callers see the same ordering rules.
            list_TypeStr_SC_35W_G3_C2 = SortString_Custom_3P(list_TypeStr_SC_35W_G3_C2);
            
            return list_TypeStr_SC_35W_G3_C2;
        }

        /// <summary>
        /// 机型号转换，因为LF.15/LF.20 "."无法在后缀中使用
        /// 使用另外字符代替“.”
        /// 传入的typeStr应为枚举使用的字符串
        /// </summary>
        public static string Convert_MachineType(string typeStr)
        {
            // 有“.”的型号
            if (typeStr == "MFSC_1000X_G4_8_PT" || typeStr == "MFSC_1000X_G5_8_PT" ||
                typeStr == "MFSC_1500X_G4_8_PT" || typeStr == "MFSC_1500X_G5_8_PT")
            {
                // 替换第13位字符
                string res = typeStr.Remove(13, 1).Insert(13, ".");
                // For the four listed names, the third underscore at index 13 becomes a dot:
                // "MFSC_1500X_G5_8_PT" turns into "MFSC_1500X_G5.8_PT". This check comes before
                // the split because these names would otherwise take the five-part bracket form.
                return res;
            }
            else
            {
                // typeStr must not be null: the equality tests above let null through, but Split
                // dereferences it.
                string[] str = typeStr.Split('_');
                
                // Names of two or three parts need no change; "MFSC_1000X_60W", for example, is
                // returned as is.
                if (str.Length == 2)   //"MFSC_1000X"
                {
                    return typeStr;
                }
                else if (str.Length == 3)
                {
                    return typeStr;
                }
                else if (str.Length == 4)
                {
                    //MFSC_1000X_60W / _80W
                    if (str[1].Length >= 4)  //-1000 -2000 -3000
                    {
                        // Four parts with a second segment of 4 or more chars: the last underscore
                        // becomes a dot, so ["MFSC","1000X","1","5"] gives "MFSC_1000X_1.5".
                        string res = str[0] + "_" + str[1] + "_" + str[2] + "." + str[3];
                        return res;
                    }
                    else if (str[3].Length >= 4)  //-60W -80W 
                    {
                        // Otherwise, if the fourth segment is long, the second underscore becomes
                        // the dot: ["MFSC","AB","1","CDEF"] gives "MFSC_AB.1_CDEF". When both
                        // segments are under 4 chars, the name comes back unchanged.
                        string res = str[0] + "_" + str[1] + "." + str[2] + "_" + str[3];
                        return res;
                    }
                    else
                    {
                        return typeStr;
                    }
                }
                else if (str.Length == 5)
                {
                    //MFSC_1000X_G4(8)_PT_1.5
                    string res = str[0] + "_" + str[1] + "(" + str[2] + ")_" + str[3] + "." + str[4];
                    // Five parts: the third segment is wrapped in brackets and the last underscore
                    // becomes a dot, so ["MFSC","1000X","G4","8","PT"] gives
                    // "MFSC_1000X(G4)_8.PT". Any other part count, including a name with no
                    // underscore, falls through to null, which the list builders above skip.
                    return res;
                }
                else
                {
                    //格式错误
                    return null;
                }
            }
        }

        /// <summary>
        /// 重写字符串string 排序
        /// 
        /// 大写字母优先排在小写字母前面
        /// 
        /// </summary>
        private static List<string> SortString(List<string> inputKey)
        {
            // Sorts a copy, so the caller's list keeps its order, and returns a third list. The
            // order is plain ordinal char-code order, so "MFSC_Z" sorts before "MFSC_a" and "10"
            // before "9".
            List<string> cache = new List<string>();
            List<string> outputKey = new List<string>();

            //List引用类型，必须复制一份
            cache.AddRange(inputKey);
            // The lambda only maps the sign of string.Compare onto -1, 0 or 1, so the result
            // matches a sort with StringComparer.Ordinal.
            cache.Sort((left, right) =>
            {
                if ((string.Compare(left, right, StringComparison.Ordinal) > 0))
                {
                    return 1;
                }
                else if ((string.Compare(left, right, StringComparison.Ordinal) < 0))
                {
                    return -1;
                }
                else
                {
                    return 0;
                }
            }
            );

            // Each entry is rebuilt from its first char plus the rest, which gives the same text.
            // Entries must therefore be non-empty and non-null, or id[0] throws.
            foreach(string id in cache)            
                outputKey.Add(id[0].ToString() + id.Substring(1)); 

            return outputKey;
        }


        /// <summary>
        /// 重写字符串string 排序  
        /// "_"分开两个部分比较，
        /// 
        /// </summary>
        private static List<string> SortString_Custom_2P(List<string> inputKey)
        {
            // Sorts a copy: first by the first segment, then by the number formed from the digits
            // of the second segment, then by the second segment's text.
            List<string> cache = new List<string>();
            List<string> outputKey = new List<string>();

            //List引用类型，必须复制一份
            cache.AddRange(inputKey);
            cache.Sort((left, right) =>
            {
                // "_"分开两个部分比较
                string[] aa = left.Split('_');
                // Only the first two '_' segments take part, and anything after the second
                // underscore is ignored. Names that tie on the first segment must each contain an
                // underscore, because aa[1] and bb[1] are read outside the try.
                string[] bb = right.Split('_');

                //第一个部分比较
                if ((string.Compare(aa[0], bb[0], StringComparison.Ordinal) > 0))
                {
                    return 1;
                }
                else if ((string.Compare(aa[0], bb[0], StringComparison.Ordinal) < 0))
                {
                    return -1;
                }
                //第一个部分相同，继续比较第二个部分
                else
                {
                    //对数字部分提取
                    string aa2 = Regex.Replace(aa[1], "[^0-9]+", "");
                    // All non-digits are removed and the remaining digits are joined, so "G4(8)"
                    // reads as "48" and "1000X" as "1000".
                    string bb2 = Regex.Replace(bb[1], "[^0-9]+", "");
                                
                    try
                    {
                        //同时无数字
                        if((aa2 == null || aa2.Length == 0) && (bb2 == null || bb2.Length == 0))
                        {
                            if ((string.Compare(aa[1], bb[1], StringComparison.Ordinal) > 0))
                            {
                                return 1;
                            }
                            else if ((string.Compare(aa[1], bb[1], StringComparison.Ordinal) < 0))
                            {
                                return -1;
                            }
                            else
                            {
                                return 0;
                            }
                        }

                        else if ((aa2 == null || aa2.Length == 0) && (bb2 != null && bb2.Length > 0))
                        {
                            // A name with no digits in its second segment sorts ahead of one that
                            // has digits, so "MFSC_X" comes before "MFSC_300".
                            return -1;
                        }
                        else if ((aa2 != null && aa2.Length > 0) && (bb2 == null || bb2.Length== 0))
                        {
                            return 1;
                        }
                        else
                        {
                            //数值比较-从小到大
                            double aa3 = Convert.ToDouble(aa2);
                            double bb3 = Convert.ToDouble(bb2);
                            // Numeric order puts "MFSC_300" before "MFSC_1000X": 300 < 1000
                            // returns -1, although "1000X" is the ordinally smaller text.
                            if (aa3 < bb3) return -1;
                            if (aa3 > bb3) return 1;

                            else
                            {
                                //数值相等，比较字符 -字典顺序
                                if ((string.Compare(aa[1], bb[1], StringComparison.Ordinal) > 0))
                                {
                                    // Equal numbers fall back to ordinal text, so "1000X" sorts
                                    // before "1000Y".
                                    return 1;
                                }
                                else if ((string.Compare(aa[1], bb[1], StringComparison.Ordinal) < 0))
                                {
                                    return -1;
                                }
                                else
                                {
                                    return 0;
                                }
                            }
                        }                    
                    }
                    catch
                    {
                        // Any exception thrown inside the try makes the pair compare as equal
                        // instead of stopping the sort.
                        return 0;
                    }
                }
            }
            );

            // This is the same copy-out as in SortString, so every entry must be non-empty.
            foreach (string id in cache)
                outputKey.Add(id[0].ToString() + id.Substring(1));

            return outputKey;
        }


        /// <summary>
        /// 重写字符串string 排序  
        /// "_"分开3个部分比较，
        /// 
        /// 字符串  aa/bb
        ///         MF_10000F_40_24W
        ///         MFMC_300_24W
        ///         MFSC_1000X_60W
        ///         MFSC_1000X_80W
        /// 
        /// 示例
        ///          0    1       2  3
        ///         MF_10000F_40_24W
        ///         MFMC_300_24W
        ///         MFSC_1000X_60W
        ///         MFSC_1000X_80W
        /// 
        /// </summary>
        private static List<string> SortString_Custom_3P(List<string> inputKey)
        {
            // Orders a copy: first by segment one as text, then by the larger and then the smaller
            // of the digit values in segments two and three, with text tie-breaks between them.
            // Init_TypeList5, Init_TypeList6 and GetList_MachineType_SC_G3_35W_C2 all sort with
            // it.
            List<string> cache = new List<string>();
            List<string> outputKey = new List<string>();

            //List引用类型，必须复制一份
            cache.AddRange(inputKey);
            cache.Sort((left, right) =>
            {
                // "_"分开两个部分比较
                string[] aa = left.Split('_');
                // First segments compare ordinally, so names starting "MF_" precede "MFMC_", which
                // precede "MFSC_".
                string[] bb = right.Split('_');

                //第一个部分比较
                if ((string.Compare(aa[0], bb[0], StringComparison.Ordinal) > 0))
                {
                    return 1;
                }
                else if ((string.Compare(aa[0], bb[0], StringComparison.Ordinal) < 0))
                {
                    return -1;
                }
                //第一个部分相同，继续比较第二个部分
                else
                {
                    //例：aa[1] = "10000F"       
                    //例：bb[1] = "300"

                    //对数字部分提取
                    string aa2 = Regex.Replace(aa[1], "[^0-9]+", "");
                    // aa[1] and bb[1] are read without a length check, so names that tie on the
                    // first segment must contain an underscore.
                    string bb2 = Regex.Replace(bb[1], "[^0-9]+", "");

                    //有 - 比第三个部分比较
                    //许多型号有第4部分，但数值都为1（默认小），所以不考虑

                    string aa3 = null;
                    // Segment three is read only if present. A missing one leaves aa3 null, which
                    // the tests below treat like a segment with no digits.
                    if (aa.Length >= 3)    
                    {
                        aa3 = Regex.Replace(aa[2], "[^0-9]+", "");
                    }

                    string bb3 = null;
                    if (bb.Length >= 3)
                    {
                        bb3 = Regex.Replace(bb[2], "[^0-9]+", "");
                    }

                    try
                    {
                        //同时无数字
                        if ((aa2 == null || aa2.Length == 0) && (aa3 == null || aa3 .Length== 0)
                            &&(bb2 == null || bb2.Length == 0) && (bb3 == null ||  bb3.Length== 0))
                        {
                            // When neither name has a digit in segment two or three, the order is
                            // purely ordinal on segment two, and segment three is never looked at.
                            if ((string.Compare(aa[1], bb[1], StringComparison.Ordinal) > 0))
                            {
                                return 1;
                            }
                            else if ((string.Compare(aa[1], bb[1], StringComparison.Ordinal) < 0))
                            {
                                return -1;
                            }
                            else
                            {
                                return 0;
                            }
                        }

                        //如无，再按第二个部分比较
                        else if ((aa2 == null || aa2.Length == 0) && (aa3 == null || aa3.Length == 0)
                            && ((bb2 != null && bb2.Length > 0) || (bb3 != null && bb3.Length > 0)))
                        {
                            // A name with no digits in either segment sorts before any name that
                            // has a digit in one of them, so "MFSC_ABC" comes before "MFSC_1000X".
                            return -1;
                        }
                        else if (((aa2 != null && aa2.Length > 0) || (aa3 != null && aa3.Length > 0))
                            && ((bb2 == null || bb2.Length == 0) && (bb3 == null || bb3.Length == 0)))
                        {
                            return 1;
                        }


                        //按第二个部分比较
                        else
                        {
                            //否则，提取数值，存到数组整体比较
                            int aa2_V = 0; 
                            if (aa2 != null && aa2.Length > 0)
                            {
                                // A missing digit run counts as 0. A run too long for Int32, such
                                // as ten or more digits above 2147483647, throws, and the catch
                                // then treats the pair as equal.
                                aa2_V = Convert.ToInt32(aa2);
                            }
                            int aa3_V = 0;
                            if (aa3 != null && aa3.Length > 0)
                            {
                                aa3_V = Convert.ToInt32(aa3);
                            }

                            int bb2_V = 0;
                            if (bb2 != null && bb2.Length > 0)
                            {
                                bb2_V = Convert.ToInt32(bb2);
                            }
                            int bb3_V = 0;
                            if (bb3 != null && bb3.Length > 0)
                            {
                                bb3_V = Convert.ToInt32(bb3);
                            }

                            // The larger of the two numbers becomes the major key and the smaller
                            // the minor key, whichever segment each came from. "MFMC_300_24W"
                            // gives major 300 and minor 24, while a name like "X_5_300" gives
                            // major 300 and minor 5.
                            int aa_2_3_V_major = aa2_V;
                            int aa_2_3_V_minor = aa3_V;
                            if (aa3_V > aa2_V)
                            {
                                aa_2_3_V_major = aa3_V;
                                aa_2_3_V_minor = aa2_V;
                            }

                            int bb_2_3_V_major = bb2_V;
                            int bb_2_3_V_minor = bb3_V;
                            if (bb3_V > bb2_V)
                            {
                                bb_2_3_V_major = bb3_V;
                                bb_2_3_V_minor = bb2_V;
                            }

                            //数值比较-从小到大
                            if (aa_2_3_V_major < bb_2_3_V_major) return -1;
                            // Worked case from the summary: "MFSC_1000X_60W" and "MFSC_1000X_80W"
                            // both have major 1000, so the decision moves on to segment two's text
                            // and then to the minor key.
                            if (aa_2_3_V_major > bb_2_3_V_major) return 1;


                            //再按第二部分字典顺序比较
                            else
                            {
                                //数值相等，比较字符 -字典顺序
                                if ((string.Compare(aa[1], bb[1], StringComparison.Ordinal) > 0))
                                {
                                    // Segment two's text is compared before the minor key, so
                                    // names with equal majors are grouped by that text first.
                                    return 1;
                                }
                                else if ((string.Compare(aa[1], bb[1], StringComparison.Ordinal) < 0))
                                {
                                    return -1;
                                }


                                //最后比较第3个部分
                                else

                                {
                                    //数值比较-从小到大
                                    if (aa_2_3_V_minor < bb_2_3_V_minor) return -1;
                                    // Continuing the example, minors 60 and 80 give -1, so the 60W
                                    // name sorts first. Converted names work the same way:
                                    // "MFSC_1000X_1.5" splits into "1000X" and "1.5", giving major
                                    // 1000 and minor 15, since the dot is dropped with the other
                                    // non-digits.
                                    if (aa_2_3_V_minor > bb_2_3_V_minor) return 1;

                                    else
                                    {
                                        //数值相等，比较字符 -字典顺序
                                        if(aa.Length == 3 && bb.Length == 3)
                                        {  
                                            // The last text tie-break on segment three applies
                                            // only when both names have exactly three segments;
                                            // any other mix compares as equal. Segments past the
                                            // third never count, so "MFSC_1000X_G4.8_PT" is ranked
                                            // only by 1000, 48 and its first two text segments.
                                            if ((string.Compare(aa[2], bb[2], StringComparison.Ordinal) > 0))
                                            {
                                                return 1;
                                            }
                                            else if ((string.Compare(aa[2], bb[2], StringComparison.Ordinal) < 0))
                                            {
                                                return -1;
                                            }
                                            else
                                            {
                                                return 0;
                                            }
                                        }
                                        else
                                        {
                                            return 0;
                                        }

                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                        // An exception in the try, such as an Int32 overflow, makes the pair
                        // compare as equal.
                        return 0;
                    }
                }
            }
            );

            foreach (string id in cache)
                outputKey.Add(id[0].ToString() + id.Substring(1));

            return outputKey;
        }

        #endregion

        #endregion 机器型号

        #region Read

        /// <summary>
        /// ALL
        /// </summary>
        public void Read_All(ModuleEnum mod)
        {
            //20230420 排除主机板
            if(mod != ModuleEnum.MainCtrlBoard)
            {
                // Sends the read-all command with no payload. For ModuleEnum.MainCtrlBoard nothing
                // is sent.
                CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_All, null);
            }
        }

        /// <summary>
        /// Sends several read commands as one CMD_Multiple_Instructions request when the module's
        /// Enable_Multiple_Instructions flag is true, with one payload byte per command in argument
        /// order. Otherwise the given commands are not sent, and a payload-less request goes out
        /// through Read_Multiple_Instructions_Try instead.
        /// </summary>
        public void Read_Multiple_Instructions(ModuleEnum mod, params CmmdEnum[] myCMDs)
        {
            //转换 ReadOnly, ReadWriteEnum.Read, false 必须为true
            if (dic_Module[mod].Enable_Multiple_Instructions == true)
            {
                //复合指令数
                byte[] myCMD = new byte[myCMDs.Length];
                for (int i = 0; i < myCMDs.Length; i++)
                {
                    // Convert.ToByte throws OverflowException for any enum value outside 0 to 255,
                    // so a command valued 300 would stop the call before anything is sent. With no
                    // commands given, an empty array, not null, is sent.
                    myCMD[i] = Convert.ToByte((int)myCMDs[i]);
                }

                CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_Multiple_Instructions, myCMD);
            }
            else
            {
                Read_Multiple_Instructions_Try(mod);
            }
        }

        /// <summary>
        /// Sends the composite-read command with a null payload and counts the attempt in the
        /// module's times_Multiple_Instructions: a null count becomes 1 on the first call, and each
        /// later call adds one. The count is raised only after CombineCmd returns, so an exception
        /// there leaves it unchanged.
        /// </summary>
        public void Read_Multiple_Instructions_Try(ModuleEnum mod)
        {
            CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_Multiple_Instructions, null);

            if(dic_Module[mod].times_Multiple_Instructions == null)
            {
                dic_Module[mod].times_Multiple_Instructions = 1;
            }
            else
            {
                dic_Module[mod].times_Multiple_Instructions++;
            }            
        }

        /// <summary>
        /// 复合指令读取 MB_Param
        /// 两个版本 MCU 和 35W three/four-Axis
        /// </summary>
        public void Read_Multiple_Instructions_MB(ModuleEnum mod)
        {
            // Only a module for which IsMFMC holds is read; for any other module the method does
            // nothing.
            if (IsMFMC(mod))
            {
                // The order of this list is the payload byte order that Read_Multiple_Instructions
                // sends. Adding, removing or moving an entry changes the composite request.
                System.Collections.Generic.List<DradaVan.CmmdEnum> myCMDs_MB2 = new System.Collections.Generic.List<DradaVan.CmmdEnum>();
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_Enable_BaseInfo_MB);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_PN);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_SN);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_Type);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_Hardware_Version);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_Firmware_Version);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_Pump_Select);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_Production_Date);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_Machine_Date);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_Machine_Time);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_ExpiryDate);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_Time_Summary_Total);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_Time_Summary_ThisTime);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_Manufacturer_User_Account);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_Manufacturer_User_Password);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_Manufacturer_TimeLimit1);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_Manufacturer_TimeLimit2);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_Manufacturer_TimeLimit3);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_Manufacturer_TimeLimit4);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_Manufacturer_TimeLimit5);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_Manufacturer_TimeLimit6);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_Agent_User_Account);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_Agent_User_Password);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_Agent_TimeLimit1);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_Agent_TimeLimit2);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_Agent_TimeLimit3);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_Agent_TimeLimit4);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_Agent_TimeLimit5);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_Agent_TimeLimit6);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_First_Leave_Factory_Lock);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_EX_Pwr_Display_Calibration);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_DueInfo);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_LimitFlag);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_MST);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_MST2);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_MainCtrlBoard_Alarm);
                {                    
                    // These bare braces are only a scope, not a condition. The dehumidifier read
                    // methods are called right away, before the composite read is issued, and
                    // their commands are not added to the list.
                    Read_Dehumidifier_Run_State(mod);
                    Read_Dehumidifier_Alarm(mod);
                }
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_OWBT);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_OMT);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_OMH);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_QBH_Temp);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_Temp_MainCtrlBoard);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_Humi_MainCtrlBoard);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_CombinerTemp1);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_CombinerTemp2);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_MB_CPST);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_FPGA_Risk_Value_PD1);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_Iover_VRef);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_MB_Signal_Source);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_Pout);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_SIM_MOD_FREQ);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_SIM_MOD_PW);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_SIM_EN);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_Red_Switch);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_MCU_Switch);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_PowerADC);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_Power_W);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_Switch_Modules);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_Red_Curr);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_Water_Flow);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_Bwd_PD);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_Fwd_PD);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_Drive1_Power_43V);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_Drive2_Power_43V);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_Drive3_Power_43V);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_Drive4_Power_43V);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_MB_PD5);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_K);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_MB_PD7);
                if (IsMFMC_35W_ECAT(mod))
                {
                    // Read_Mode_Switch is called only for modules where IsMFMC_35W_ECAT holds.
                    // Every other call in this method runs for every MFMC module.
                    Read_Mode_Switch(mod);
                }
                {                    
                    // Another unconditional block: the air, chiller and dehumidifier reading
                    // methods are called here, while the list is still being built.
                    Read_Air_Current_Temp(mod);
                    Read_Air_Current_Humi(mod);
                    Read_Chiller_High_Temp(mod);
                    Read_Chiller_Low_Temp(mod);
                    Read_Chiller_Flow(mod);
                    Read_Dehumidifier_Current_Temp(mod);
                    Read_Dehumidifier_Current_Humi(mod);
                }
                //读取阈值
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_ILD6);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_ILD5);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_TLD1);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_TLD2);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_TLD3);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_TLD4);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_TLD5);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_TLD6);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_TLD7);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_TLD8);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_TLD9);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_TLD10);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_Forward_VRef);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_G3_PowerPD_Gain);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_Forward3_VRef);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_Forward4_VRef);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_Forward5_VRef);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_BackLight_VRef);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_ILD4);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_Red_VRef);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_Pwr_Calibration_Outer);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_Pwr_Calibration_Inner);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_MB_K);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_MB_B);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_ILD1);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_ILD2);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_ILD3);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_WBT_Thr);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_OMT_Thr);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_OMH_Thr);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_WATER_FLOW_THR);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_QBHT_Thr);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_QBHT_BackLight_Alarm_Enable);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_MB_Regular_Maintenance_Interval);
                //35W and 3000B
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_ILD7);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_3000B_CouplerT_Thr);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_3000B_CpsT_Thr);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_ILD8);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_ILD9);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_Case_Temp_Thr);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_PumpT_Thr);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_MB_Lock_Count);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_10Percent_VRef);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_MB_QBHT_Lock_Cycle);  
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_MB_QBH_Install_Alarm_Enable);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_Alarm_Switch);
                myCMDs_MB2.Add(DradaVan.CmmdEnum.CMD_Pout_915nm);
               {
                    // The lease, target and threshold read methods are also called directly, and
                    // they run before the composite request goes out.
                    Read_Lease_Mode_Enable(mod);
                    Read_Air_Target_Temp(mod);
                    Read_Air_Target_Humi(mod);
                    Read_Chiller_Thr_Flow(mod);
                    Read_Chiller_Thr_Temp(mod);
                    Read_Chiller_Target_High_Temp(mod);
                    Read_Chiller_Target_Low_Temp(mod);
                    Read_Dehumidifier_Thr_DewTemp(mod);
                }
                // Only now is the bundle handed over. If the module's Enable_Multiple_Instructions
                // flag is not true, this list is ignored and a payload-less request is sent
                // instead, while the direct read calls above have already run.
                CmmdEnum[] cmds2 = myCMDs_MB2.ToArray();
                Read_Multiple_Instructions(mod, cmds2);
            }
           
        }

        #endregion

    }


}
