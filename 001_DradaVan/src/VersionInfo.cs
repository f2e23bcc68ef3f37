/*
 * Parses a version reply into major and minor numbers, either from a two-byte little-endian value
 * or from ASCII text with an optional eight-digit date, and formats it back as text. CheckMode and
 * Field list the XModem check types and control bytes.
 */
using System;
using System.Linq;
using System.Text;

namespace DradaVan
{
    /// <summary>
    /// 版本信息（主控/模块固件、FPGA、硬件版本），由版本应答的数据构造。
    /// 旧格式：2 字节小端 = 版本×100（与 Write_HardwareVersion 的写法相同），如 6.12 => 612。
    /// 新格式：ASCII 文本 "主.次.修订 yyyyMMdd"，如 "10.01.02 20220815"；新格式不受数值版本门限限制。
    /// </summary>
    public class VersionInfo
    {
        public int Ver_Major { get; private set; }
        public int Ver_Minor { get; private set; }
        private string text;
        private string dateStr;

        public VersionInfo(byte[] data)
        {
            // Two bytes or fewer take the numeric path, and a single byte is read as the low byte
            // only. Example: bytes 0x64 0x02 give 100 + 512 = 612, which is major 6 and minor 12.
            if (data.Length <= 2)
            {
                int value = data[0] + (data.Length > 1 ? data[1] << 8 : 0);
                Ver_Major = value / 100;
                Ver_Minor = value % 100;
                return;
            }
            // NUL and space padding is trimmed before splitting, so a padded reply still yields
            // the version as its first space-separated token.
            text = Encoding.ASCII.GetString(data).Trim('\0', ' ');
            string[] parts = text.Split(' ');
            string[] vers = parts[0].Split('.');
            Ver_Major = Convert.ToInt32(vers[0]);
            Ver_Minor = vers.Length > 1 ? Convert.ToInt32(vers[1]) : 0;
            string d = parts.Length > 1 ? parts[1] : "";
            // The date is kept only when the second token is exactly eight digits. "20220815"
            // becomes "2022-08-15"; any other token leaves dateStr null.
            if (d.Length == 8 && d.All(char.IsDigit))
            {
                dateStr = d.Substring(0, 4) + "-" + d.Substring(4, 2) + "-" + d.Substring(6, 2);
            }
        }

        /// <summary>
        /// 新格式版本（文本）
        /// </summary>
        public bool IsNewFormat()
        {
            return text != null;
        }

        /// <summary>
        /// 版本的日期（新格式），可由 Convert.ToDateTime 解析；没有日期时为 null
        /// </summary>
        public string Get_DateStr()
        {
            return dateStr;
        }

        public override string ToString()
        {
            // The old format pads the minor to two digits, so 612 prints as 6.12. The new format
            // prints the first token of the text unchanged.
            return IsNewFormat() ? text.Split(' ')[0] : Ver_Major + "." + Ver_Minor.ToString("00");
        }
    }

    /// <summary>
    /// XModem 校验方式
    /// </summary>
    public enum CheckMode
    {
        CRC16,
        CheckSum
    }

    /// <summary>
    /// XModem 控制字节
    /// </summary>
    public enum Field : byte
    {
        SOH = 0x01,
        STX = 0x02,
        EOT = 0x04,
        ACK = 0x06,
        NAK = 0x15,
        CAN = 0x18,
        C = 0x43
    }
}
