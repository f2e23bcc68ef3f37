using System;

namespace WaveBoard_Lib
{
    class ALG
    {
        /** 
        * Modbus CRC16 查表计算，返回 { 高8位, 低8位 }，帧中低8位在前 
        **/
        public static byte[] CRC16_Tab(byte[] data, int len)
        {
            // CRC-16/Modbus: preset 0xFFFF, reflected polynomial 0xA001, over data[0..len-1]. For
            // the frame 01 03 00 00 00 01 the result is 0x0A84, sent as 84 0A.
            ushort crc = 0xFFFF;
            for (int i = 0; i < len; i++)
            {
                crc = (ushort)((crc >> 8) ^ crcTable[(crc ^ data[i]) & 0xFF]);
            }
            return new byte[] { (byte)(crc >> 8), (byte)crc };
        }

        /** 
        * 生成CRC16余式表 
        **/
        private static readonly ushort[] crcTable = Create_Table();
        private static ushort[] Create_Table()
        {
            ushort[] table = new ushort[256];
            for (int i = 0; i < 256; i++)
            {
                ushort crc = (ushort)i;
                for (int j = 0; j < 8; j++)
                {
                    crc = (crc & 0x0001) != 0 ? (ushort)((crc >> 1) ^ 0xA001) : (ushort)(crc >> 1);
                }
                table[i] = crc;
            }
            return table;
        }
    }
}
