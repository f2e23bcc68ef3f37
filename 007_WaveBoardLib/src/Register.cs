/*
 * Describes one Modbus register block: its start address, how many 16-bit registers it spans, and
 * the last decoded value, which BaseInfo's parsers store as an untyped object.
 */
using System;

namespace WaveBoard_Lib
{
    public class Register
    {
        //寄存器地址
        public UInt32 Addr { get; set; }

        //寄存器长度
        public int Count { get; set; }

        //Modbus通信内容
        public Object data { get; set; }

        public Register(UInt32 addr, int count = 1)
        {
            this.Addr = addr;
            this.Count = count;
        }
        public byte Addr_High
        {
            get
            {
                // Splits Addr for the frame header: 0x000B gives high byte 0x00 and low byte 0x0B.
                // The byte casts drop any bits above 16.
                return (byte)(this.Addr / 256);
            }
        }
        public byte Addr_Low
        {
            get
            {
                return (byte)(this.Addr);
            }
        }
    }

}
