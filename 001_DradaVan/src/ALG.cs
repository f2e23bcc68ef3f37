/*
 * Static helpers for a byte-level protocol and for diagnostics: two additive 8-bit checksums, a
 * bit-by-bit CRC16 split into high and low bytes, half-away-from-zero rounding done through
 * decimal, and stack-trace lookups of the calling method. The CRC path runs Get_CRC16 to calcCRC
 * to runPoly, one byte at a time. The helpers share no state, so the order of calls does not
 * matter.
 */
using System;

// System
using System.Reflection;
using System.Diagnostics;

namespace DradaVan
{
    class ALG
    {
        /// <summary>
        /// Sums every byte except the last one and keeps only the low 8 bits of the total. Example:
        /// {0x10, 0x20, 0xF0, 0x55} sums to 0x120 over the first three bytes and returns 0x20. An
        /// empty or one-byte array returns 0.
        /// </summary>
        public static byte Get_CheckSum(byte[] data)
        {
            if (data == null)
            {
                throw new Exception("Unable to get a null check and!\n无法获取null的校验和！");
            }

            int sum = 0;
            for (int i = 0; i < data.Length - 1; i++)
            {
                sum += data[i];
            }
            return (byte)sum;
        }
        /// <summary>
        /// Sums exactly length bytes starting at index. A range that runs past the end of the array
        /// throws IndexOutOfRangeException.
        /// </summary>
        public static byte Get_CheckSum(byte[] data, int index, int length)
        {
            if (data == null)
            {
                throw new Exception("Unable to get a null check and!\n无法获取null的校验和！");
            }

            int sum = 0;
            for (int i = index; i < index + length; i++)
            {
                sum += data[i];
            }
            return (byte)sum;
        }
        /** 
        * 获取CRC16高低字节 
        **/
        public static void Get_CRC16(byte[] data, out byte high, out byte low)
        {
            // 计算 CRC16简易快速程序
            ushort crc = calcCRC(data);
            // Splits the 16-bit result into its two bytes: 0x1234 gives high 0x12 and low 0x34.
            high = Convert.ToByte(crc / 256);
            low = Convert.ToByte(crc % 256);
        }

        /** 
        * 计算CRC16简易快速程序 
        **/
        private static ushort calcCRC(byte[] buf)
        {
            ushort crc = 0;
            for (int i = 0; i < buf.Length; i++)
            {
                // Bytes at positions 144 to 147 are left out of the CRC, so an array shorter than
                // 145 bytes is included in full.
                if (i == 144 || i == 145 || i == 146 || i == 147)
                {

                }
                else
                {
                    crc = runPoly(crc, buf[i]);
                }
            }
            // Feeding two zero bytes pushes all 16 bits of the message through the register. The
            // result is the remainder of the message, shifted left 16 bits and divided by
            // polynomial 0x1021, with the register starting from 0.
            crc = runPoly(crc, 0x00);
            crc = runPoly(crc, 0x00);
            return crc;
        }

        /** 
         * 执行算法 
         */
        private static ushort runPoly(ushort crc, byte val)
        {
            // Shifts the byte into the register most significant bit first. Whenever a 1 bit
            // leaves the top of the register, the register is XORed with 0x1021.
            for (int i = 0; i < 8; i++, val <<= 1)
            {
                byte b = 0;
                if ((crc & 0x8000) != 0) b = 1;
                crc <<= 1;
                if ((val & (byte)0x80) != 0) crc |= 1;
                if (b == 1) crc ^= 0x1021;
            }
            return crc;
        }

        #region 数学运算
        /// <summary>
        /// 四舍五入
        ///     尾数为5时远离零进位
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static double Round(double value)
        {
            return Round(value, 0);
        }
        /// <summary>
        /// 四舍五入
        ///     尾数为5时远离零进位
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static double Round(double value, int digits)
        {
            // NaN and both infinities return NaN, because decimal cannot hold them.
            if (double.IsNaN(value))
                return double.NaN;
            if (double.IsInfinity(value))
                return double.NaN;

            //转换为decimal计算
            decimal decimalValue = Convert.ToDecimal(value);
            //指定舍入模式，远离零舍入
            decimal result = Math.Round(decimalValue, digits, MidpointRounding.AwayFromZero);
            // Rounding in decimal gives half-away-from-zero results, so 2.5 becomes 3 and -2.5
            // becomes -3. Values beyond decimal range make Convert.ToDecimal throw
            // OverflowException.
            return Convert.ToDouble(result);
        }
        #endregion

        #region 获取调用者信息
        /// <summary>
        /// 获取调用者信息
        /// </summary>
        /// <returns></returns>
        public static string GetMethodInfo()
        {
            string txt = "";

            // 获取当前方法的信息
            txt += "【当前方法】命名空间名:\t\t\t" + MethodInfo.GetCurrentMethod().DeclaringType.Namespace + "\n";
            // These lines always report ALG.GetMethodInfo itself, no matter which method calls it.
            txt += "【当前方法】类名（不包括命名空间）:\t" + MethodInfo.GetCurrentMethod().DeclaringType.Name + "\n";
            txt += "【当前方法】类名（包括命名空间）:\t" + MethodInfo.GetCurrentMethod().DeclaringType.FullName + "\n";
            txt += "【当前方法】方法名:\t\t\t" + MethodInfo.GetCurrentMethod().Name + "\n";
            txt += "\n";

            // 获取直接调用方法的信息
            StackTrace trace = new StackTrace(true);
            // Frame 0 is this method and frame 1 is the method that called it.
            MethodBase method = trace.GetFrame(1).GetMethod();
            txt += "【父方法】命名空间名:\t\t\t" + method.DeclaringType.Namespace + "\n";
            txt += "【父方法】类名（不包括命名空间）:\t" + method.DeclaringType.Name + "\n";
            txt += "【父方法】类名（包括命名空间）:\t\t" + method.DeclaringType.FullName + "\n";
            txt += "【父方法】方法名:\t\t\t" + method.Name + "\n";

            return txt;
        }

        /// <summary>
        /// 获取调用者信息（简短）
        /// </summary>
        /// <returns></returns>
        public static string GetMethodInfo_Short()
        {
            // 获取直接调用方法的信息
            StackTrace trace = new StackTrace(true);
            // Called from Program.Main, this returns "Program.Main".
            MethodBase method = trace.GetFrame(1).GetMethod();
            return method.DeclaringType.Name + "." + method.Name;
        }
        #endregion 
    }
}
