using System;
using System.IO;

namespace RalriNia.MyClass
{
    /// <summary>
    /// 按 SN 查生产记录 (机型, PN). 记录表 file_Making_Machine 每行 "SN,机型,PN".
    /// </summary>
    public static class ScanCode
    {
        public static string file_Making_Machine = @"C://Teldedor//G3-Series//Making_Machine.csv";

        /// <summary>
        /// true: 找到该 SN; false: 记录表里没有该 SN; null: 记录表读不到.
        /// 未找到时 model 和 pn 为空串.
        /// </summary>
        public static bool? Get_Model_PN_Making_Machine(string SN, out string model, out string pn)
        {
            model = "";
            pn = "";
            string[] lines;
            try
            {
                lines = File.ReadAllLines(file_Making_Machine);
            }
            catch (Exception)
            {
                return null;
            }
            if (string.IsNullOrWhiteSpace(SN))
            {
                return false;
            }
            foreach (string line in lines)
            {
                string[] cells = line.Split(',');
                if (cells.Length >= 3 && string.Equals(cells[0].Trim(), SN.Trim(), StringComparison.OrdinalIgnoreCase))
                {
                    model = cells[1].Trim();
                    pn = cells[2].Trim();
                    return true;
                }
            }
            return false;
        }
    }
}
