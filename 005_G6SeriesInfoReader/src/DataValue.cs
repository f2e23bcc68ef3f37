/*
 * Keeps process-wide static buffers for log and high/low data read from the device, two
 * device-family flags, and a Modbus CRC-16 routine. Clear empties the byte and text buffers before
 * a new read, but it leaves ListLog, mDgValue and the flags as they are. The shorter CRC16_Modbus
 * overload checksums from index 0 and hands over to the ranged one.
 */
using NPOI.SS.Formula.Functions;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using static G6SeriesInfoReader.DataValue;

namespace G6SeriesInfoReader
{
    public class DataValue
    {
        public const string strVersion = "1.0.0.42";
        public struct Log
        {
            public string strDate;
            public string strTime;
            public string strLog;
        }
        /// <summary>
        /// Each entry is one TFTP packet payload appended by gCommunication.TaskTFTP, in arrival
        /// order.
        /// </summary>
        public static List<byte[]> byLogData = new List<byte[]>();
        public static List<string> strLogData = new List<string>();
        public static string strLogNo = "日志文件不存在！";
        public List<DataPra> mDgValue { get; set; }
        public static List<DataValue.Log> ListLog = new List<Log>();
        public static List<byte[]> byHighLowData = new List<byte[]>();
        public static List<byte[]> byHighLowDataT = new List<byte[]>();
        public static List<byte> byData = new List<byte>();
        public static string strLOGContent = "";
        public static void Clear()
        {
            byHighLowData.Clear();
            byHighLowDataT.Clear();
            byLogData.Clear();
            strLogData.Clear();
            byData.Clear();
            strLOGContent = "";
        }

        public static bool bVersion_G6 = false;//是否是G6系列
        public static bool bWeld = false;//是否是熔接机
        //循环冗余效验

        public static void CRC16_Modbus(byte[] data, int len, out byte high, out byte low)
        {
            CRC16_Modbus(data, 0, len, out high, out low);
        }
        /// <summary>
        /// ModbusCrc16,通讯数据转化为CRC16格式。
        /// </summary>
        public static void CRC16_Modbus(byte[] data, int startIndex, int len, out byte high, out byte low)
        {
            // An empty range (len 0) skips the loop and returns high 0xFF, low 0xFF.
            int wCRCWord = 0xFFFF;  // 16位crc寄存器预置 
            for (int i = startIndex; i < startIndex + len; i++)
            {
                // A byte converts to 0..255, so only the low 8 bits of the register are mixed in.
                wCRCWord ^= Convert.ToInt16(data[i]);
                for (int j = 0; j < 8; j++)
                {
                    int tmp = wCRCWord & 0x0001;
                    wCRCWord = wCRCWord >> 1;
                    wCRCWord &= 0x7FFF;
                    // 0xA001 is the bit-reversed Modbus polynomial, applied only when the bit
                    // shifted out was 1.
                    if (tmp == 1) wCRCWord ^= 0xA001;
                    wCRCWord &= 0xFFFF;

                }

            }
            // In a Modbus frame the low byte is sent before the high byte.
            high = (byte)((wCRCWord >> 8) & 0xFF); // 高8位 
            low = (byte)(wCRCWord & 0xFF);    //低八位
        }
    }
}
