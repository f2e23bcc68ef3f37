/*
 * Thin static wrappers over Convert and string.Format for converting between binary, decimal and
 * hexadecimal text; a string with invalid digits throws from Convert.
 */
using System;

namespace G6SeriesInfoReader
{
    class HexadecimalConversion
    {
        /// <summary>
        /// 10进制转2进制
        /// </summary>
        /// <param name="nTen">10进制数值</param>
        public static string DecimalToBinary(int nTen)
        {
            string strbin = "";
            strbin = Convert.ToString(nTen, 2);
            // Keeps only the lowest 8 bits and adds no leading zeros: 300 gives 100101100, trimmed
            // to 00101100, while 5 stays 101.
            if (strbin.Length > 8)//bin得出的2进制数比8位数多
            {
                strbin = strbin.Substring(strbin.Length - 8, 8);//取最后8位
            }
            return strbin;
        }

        /// <summary>
        /// 16进制转2进制
        /// </summary>
        public static string HexToBinary(int nTen)
        {
            // Takes an int, not hex text, and returns all of its binary digits untrimmed.
            return Convert.ToString(nTen, 2);
        }

        /// <summary>
        /// 2进制转10进制
        /// </summary>
        public static int BinaryToDecimal(string strBin)
        {
            return Convert.ToInt32(strBin, 2);
        }

        /// <summary>
        /// 16进制转10进制
        /// </summary>
        public static int HexToDecimal(string strHex)
        {
            int nShi = Convert.ToInt32(strHex, 16);  //strHex表示的是十六进制的数
            return nShi;
        }

        /// <summary>
        /// 2进制转16进制
        /// </summary>
        public static string BinaryToHex(string strB)
        {
            string strHex = "";
            // Uppercase digits with no padding, so 11111111 gives FF.
            strHex = string.Format("{0:X}", Convert.ToInt32(strB, 2));   //strB表示的是2进制的数
            return strHex;
        }


        /// <summary>
        /// 10进制转16进制
        /// </summary>
        public static string DecToHex(int nTen)
        {
            // Lowercase with no padding, so 255 gives ff and 10 gives a.
            return string.Format("{0:x}", nTen);
        }

    }
}
