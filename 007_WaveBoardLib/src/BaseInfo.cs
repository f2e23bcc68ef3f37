/*
 * Builds Modbus request frames for one wave board at a fixed device address, then checks and
 * decodes the replies. The constructor creates one Register for each board parameter at a fixed
 * register address. Each read or write builder hands one of these Registers to a shared private
 * frame builder, which appends a CRC from ALG.CRC16_Tab. Each reply parser passes the raw bytes
 * and the same Register to a shared private checker: true means a valid normal reply, false means
 * a device exception reply with its ErrorCode, and null means anything else. The read parsers then
 * store a decoded value into that Register's data, so the Register objects hold the last value
 * read, and values spanning several registers are packed and unpacked in the word order set by
 * WaveBoard.isRegister_LowtoHigh.
 */
using System;
using System.Linq;

namespace WaveBoard_Lib
{
    public class BaseInfo
    {
        /// <summary>
        /// Written into byte 0 of every request and compared with byte 0 of every reply; a reply
        /// from any other address is rejected with null.
        /// </summary>
        public byte Device_Addr { get; set; }

        public Register Work_Mode { get; set; }

        public Register Work_State { get; set; }

        public Register Real_Power { get; set; }

        public Register Version { get; set; }

        public Register Wave_Number { get; set; }

        public Register Input_State { get; set; }

        public Register Trigger_Time { get; set; }

        public Register Trigger_Count { get; set; }

        public Register Output_State { get; set; }

        public Register Manual_Time { get; set; }

        public Register Reset { get; set; }

        public Register Full_Power { get; set; }

        public Register Power_Hold { get; set; }

        public Register Ctrl_Mode { get; set; }

        public BaseInfo(byte device_Addr)
        {
            this.Device_Addr = device_Addr;

            this.Work_Mode = new Register(0x0000);

            this.Work_State = new Register(0x0001);

            this.Real_Power = new Register(0x0002);

            this.Version = new Register(0x0003);

            this.Wave_Number = new Register(0x0004);

            this.Input_State = new Register(0x0005);

            // Trigger_Time and Trigger_Count span two 16-bit registers each, which is why the
            // addresses jump from 0x0006 to 0x0008 and then to 0x000A.
            this.Trigger_Time = new Register(0x0006, 0x0002);

            this.Trigger_Count = new Register(0x0008, 0x0002);

            this.Output_State = new Register(0x000A);

            this.Manual_Time = new Register(0x000B, 0x0001);

            this.Reset = new Register(0x000C, 0x0001);

            this.Full_Power = new Register(0x000D);

            this.Power_Hold = new Register(0x000E);

            this.Ctrl_Mode = new Register(0x000F);
        }

        //生成 Modbus 读命令
        private byte[] Create_Frame_Read(Register register)
        {
            // Eight-byte read request: address, function code, start address, a register count
            // whose high byte is always zero, and the CRC over the first six bytes. For
            // Trigger_Time (0x0006, count 2), bytes 2 to 5 are 00 06 00 02.
            byte[] frame = new Byte[8];
            frame[0] = Device_Addr;                     //设备地址
            frame[1] = (byte)Func.Read;                            //读功能码
            frame[2] = register.Addr_High;              //寄存器地址 高8位
            frame[3] = register.Addr_Low;               //寄存器地址 低8位
            frame[4] = 0x00;                            //寄存器数量 高8位
            frame[5] = (byte)register.Count;             //寄存器数量 低8位
            byte[] t_Crc = ALG.CRC16_Tab(frame, 6);         //CRC 计算
            // Element 1 of the CRC result goes out before element 0; the write builder and both
            // reply checks use this same order.
            frame[6] = t_Crc[1];                        //CRC 校验 16位 低8位
            frame[7] = t_Crc[0];                        //CRC 校验 16位 高8位
            return frame;
        }
        /// <summary>
        /// Each read builder only picks its Register. The reply must go to the matching
        /// Split_Frame_Return_Read_ method, because the expected reply length depends on that
        /// Register's Count.
        /// </summary>
        public byte[] Create_Frame_Read_Work_Mode()
        {
            return Create_Frame_Read(this.Work_Mode);
        }
        public byte[] Create_Frame_Read_Work_State()
        {
            return Create_Frame_Read(this.Work_State);
        }
        public byte[] Create_Frame_Read_Real_Power()
        {
            return Create_Frame_Read(this.Real_Power);
        }
        public byte[] Create_Frame_Read_Version()
        {
            return Create_Frame_Read(this.Version);
        }
        public byte[] Create_Frame_Read_Wave_Number()
        {
            return Create_Frame_Read(this.Wave_Number);
        }
        public byte[] Create_Frame_Read_Input_State()
        {
            return Create_Frame_Read(this.Input_State);
        }
        public byte[] Create_Frame_Read_Trigger_Time()
        {
            return Create_Frame_Read(this.Trigger_Time);
        }
        public byte[] Create_Frame_Read_Trigger_Count()
        {
            return Create_Frame_Read(this.Trigger_Count);
        }
        public byte[] Create_Frame_Read_Output_State()
        {
            return Create_Frame_Read(this.Output_State);
        }
        public byte[] Create_Frame_Read_Manual_Time()
        {
            return Create_Frame_Read(this.Manual_Time);
        }
        public byte[] Create_Frame_Read_Full_Power()
        {
            return Create_Frame_Read(this.Full_Power);
        }
        public byte[] Create_Frame_Read_Power_Hold()
        {
            return Create_Frame_Read(this.Power_Hold);
        }
        public byte[] Create_Frame_Read_Ctrl_Mode()
        {
            return Create_Frame_Read(this.Ctrl_Mode);
        }

        //生成 Modbus 写命令
        private byte[] Create_Frame_Write(Register register, UInt32 value)
        {
            // Write-multiple request: 7 header bytes, two data bytes per register and two CRC
            // bytes, so 11 bytes for a one-register value and 13 for a two-register value. Byte 6
            // is the data byte count.
            byte[] frame = new Byte[9 + register.Count * 2];
            frame[0] = Device_Addr;                     //设备地址
            frame[1] = (byte)Func.Write_Mult;                            //批量写功能码
            frame[2] = register.Addr_High;              //寄存器地址 高8位
            frame[3] = register.Addr_Low;               //寄存器地址 低8位
            frame[4] = 0x00;                            //寄存器数量 高8位
            frame[5] = (byte)(register.Count);          //寄存器数量 低8位
            frame[6] = (byte)(register.Count * 2);      //值所占字节数
            // When isRegister_LowtoHigh is true, the first register carries the lowest 16 bits of
            // value; otherwise it carries the highest 16 bits. Within each register the high byte
            // comes first. With value 0x00012345 and Count 2, true gives 23 45 00 01 and false
            // gives 00 01 23 45. With Count 1, both branches give the same two bytes.
            switch (WaveBoard.isRegister_LowtoHigh)
            {
                case true:
                    for (int i = 0; i < register.Count; i++)
                    {
                        // Dividing by a power of two and taking the remainder by 256 extracts one
                        // byte, the same as shifting right and masking with 0xFF.
                        frame[7 + i * 2] = (byte)((value / (1 << (16 * i + 8))) % 256);           //寄存器值 高8位
                        frame[8 + i * 2] = (byte)((value / (1 << (16 * i))) % 256);           //寄存器值 低8位
                    }
                    break;
                default:
                    for (int i = 0; i < register.Count; i++)
                    {
                        frame[7 + i * 2] = (byte)((value / (1 << (16 * (register.Count - 1 - i) + 8))) % 256);           //寄存器值 高8位
                        frame[8 + i * 2] = (byte)((value / (1 << (16 * (register.Count - 1 - i)))) % 256);           //寄存器值 低8位
                    }
                    break;
            }
            // The CRC covers every byte before the last two, data bytes included.
            byte[] t_Crc = ALG.CRC16_Tab(frame, (byte)(frame.Length - 2));             //CRC 计算
            frame[frame.Length - 2] = t_Crc[1];            //CRC 校验 16位 低8位
            frame[frame.Length - 1] = t_Crc[0];            //CRC 校验 16位 高8位
            return frame;
        }
        public byte[] Create_Frame_Write_Work_Mode_ManualTest()
        {
            // The work-mode writers send fixed raw values: 6 here and 100 for parameter saving.
            return Create_Frame_Write(this.Work_Mode, 6);
        }
        public byte[] Create_Frame_Write_Work_Mode_ParamSaving()
        {
            return Create_Frame_Write(this.Work_Mode, 100);
        }
        public byte[] Create_Frame_Write_Wave_Number(int index)
        {
            // An index outside 0 to 31 produces no frame, and the caller gets null instead of
            // bytes to send. The read parser applies the same 0 to 31 limit.
            if (index < 0 || index > 31) return null;
            return Create_Frame_Write(this.Wave_Number, (UInt32)index);
        }
        public byte[] Create_Frame_Write_Trigger_Count_Clear()
        {
            // Trigger_Count spans two registers, so this request carries four zero data bytes.
            return Create_Frame_Write(this.Trigger_Count, 0);
        }
        public byte[] Create_Frame_Write_Manual_Time(int time)
        {
            // The time is clamped rather than rejected. For example, -5 is sent as 0 and 70000 as
            // 65535, the largest value one 16-bit register holds.
            if (time < 0) time = 0;
            else if (time > 65535) time = 65535;
            return Create_Frame_Write(this.Manual_Time, (UInt32)time);
        }
        public byte[] Create_Frame_Write_Reset()
        {
            // Sends the fixed value 0x5555 to the single Reset register. The reply is checked with
            // Split_Frame_Return_Write_Reset.
            return Create_Frame_Write(this.Reset, 0x5555);
        }
        public byte[] Create_Frame_Write_Full_Power(int power)
        {
            // Clamped to 0 to 100, so 150 is sent as 100. The read parser likewise marks any value
            // above 100 as -1.
            if (power < 0) power = 0;
            else if (power > 100) power = 100;
            return Create_Frame_Write(this.Full_Power, (UInt32)power);
        }
        public byte[] Create_Frame_Write_Power_Hold(int index)
        {
            // Only 1 and 0 are accepted; any other integer returns null instead of a frame.
            if (index == 1)
            {
                return Create_Frame_Write_Power_Hold();
            }
            else if (index == 0)
            {
                return Create_Frame_Write_Power_Unhold();
            }
            return null;
        }
        public byte[] Create_Frame_Write_Power_Hold(bool enable)
        {
            if (enable)
                return Create_Frame_Write_Power_Hold();
            else
                return Create_Frame_Write_Power_Unhold();
        }
        public byte[] Create_Frame_Write_Power_Hold()
        {
            // 0x55 holds and 0xaa releases. Split_Frame_Return_Read_Power_Hold maps these back to
            // 1 and 0.
            return Create_Frame_Write(this.Power_Hold, 0x55);
        }
        public byte[] Create_Frame_Write_Power_Unhold()
        {
            return Create_Frame_Write(this.Power_Hold, 0xaa);
        }
        public byte[] Create_Frame_Write_Ctrl_Mode_Inner(int index)
        {
            // Same 1/0 convention as Power_Hold: 1 selects inner (0x55), 0 selects outer (0xaa),
            // and any other integer returns null.
            if (index == 1)
            {
                return Create_Frame_Write_Ctrl_Mode_Inner();
            }
            else if (index == 0)
            {
                return Create_Frame_Write_Ctrl_Mode_Outer();
            }
            return null;
        }
        public byte[] Create_Frame_Write_Ctrl_Mode_Inner(bool enable)
        {
            if (enable)
                return Create_Frame_Write_Ctrl_Mode_Inner();
            else
                return Create_Frame_Write_Ctrl_Mode_Outer();
        }
        public byte[] Create_Frame_Write_Ctrl_Mode_Inner()
        {
            // Ctrl_Mode uses the same 0x55/0xaa pair as Power_Hold, which
            // Split_Frame_Return_Read_Ctrl_Mode decodes to 1 and 0.
            return Create_Frame_Write(this.Ctrl_Mode, 0x55);
        }
        public byte[] Create_Frame_Write_Ctrl_Mode_Outer()
        {
            return Create_Frame_Write(this.Ctrl_Mode, 0xaa);
        }

        //解析 Modbus 读命令返回值
        private bool? Split_Frame_Return_Read(Register register, byte[] frame, out ErrorCode? code, out uint? data)
        {
            // Both outs are cleared first. As a result, code stays null unless an exception reply
            // is seen, and data is set only when a normal reply is decoded.
            code = null;
            data = null;
            if (frame == null)
            {
                return null;
            }
            // With two bytes or fewer, there is nothing before the CRC to check.
            if (frame.Length <= 2)
            {
                return null;
            }
            // The CRC is checked before the length, address or function code, so a corrupted frame
            // of any length returns null.
            byte[] t_Crc = ALG.CRC16_Tab(frame, (byte)(frame.Length - 2));
            if (frame[frame.Length - 2] != t_Crc[1] || frame[frame.Length - 1] != t_Crc[0])
            {
                return null;
            }

            // A normal read reply is address, function code, byte count, two bytes per register,
            // and CRC: 7 bytes for one register, 9 for two. A length of 5 is treated as an
            // exception reply, and any other length returns null.
            if (frame.Length == register.Count * 2 + 5)
            {
                // A normal reply must come from this device, carry a function code below 0x80 that
                // equals Func.Read, and state a byte count of exactly twice the register count.
                if (frame[0] != this.Device_Addr)
                {
                    return null;
                }
                else if (frame[1] >= 0x80)
                {
                    return null;
                }
                else if ((Func)frame[1] != Func.Read)
                {
                    return null;
                }

                if (frame[2] != register.Count * 2)
                {
                    return null;
                }

                // Unpacks in the same word order that Create_Frame_Write packs, so a value written
                // and read back under the same isRegister_LowtoHigh setting comes out unchanged.
                // With Count 1, both branches compute high byte times 256 plus low byte, so 01 2C
                // reads as 300.
                switch (WaveBoard.isRegister_LowtoHigh)
                {
                    case true:
                        data = 0;
                        for (int i = 0; i < register.Count; i++)
                        {
                            data += (UInt32)(frame[3 + i * 2] * (1 << (16 * i + 8)));
                            data += (UInt32)(frame[4 + i * 2] * (1 << (16 * i)));
                        }
                        break;
                    default:
                        data = 0;
                        for (int i = 0; i < register.Count; i++)
                        {
                            data += (UInt32)(frame[3 + i * 2] * (1 << (16 * (register.Count - 1 - i) + 8)));
                            data += (UInt32)(frame[4 + i * 2] * (1 << (16 * (register.Count - 1 - i))));
                        }
                        break;
                }
                return true;
            }
            else if (frame.Length == 5)
            {
                // An exception reply is address, a function code with the top bit set, one error
                // byte, and CRC. The error byte becomes code and the result is false. Only the top
                // bit of the function code is tested, not its match with Func.Read.
                if (frame[0] != this.Device_Addr)
                {
                    return null;
                }
                else if (frame[1] < 0x80)
                {
                    return null;
                }
                code = (ErrorCode)frame[2];
                return false;
            }
            return null;
        }
        public bool? Split_Frame_Return_Read_Work_Mode(byte[] frame, out ErrorCode? code)
        {
            // The read wrappers write into the Register only on true. On false or null the earlier
            // data stays in place, so callers should check the result before using data.
            Register t_Register = this.Work_Mode;
            uint? data = null;
            switch (Split_Frame_Return_Read(t_Register, frame, out code, out data))
            {
                case true:
                    // Raw values 0, 1 and 2 are kept as they are, raw 7 is stored as 3, and every
                    // other value becomes -1.
                    switch (data)
                    {
                        case 0:
                            t_Register.data = 0x00; break; //上位机控制模式
                        case 1:
                            t_Register.data = 0x01; break; //外边沿模式
                        case 2:
                            t_Register.data = 0x02; break; //电平模式
                        case 7:
                            t_Register.data = 0x03; break; //手动控制模式
                        default:
                            t_Register.data = -1; break; //状态错误
                    }
                    return true;
                case false:
                    return false;
                default:
                    return null;
            }
        }
        public bool? Split_Frame_Return_Read_Work_State(byte[] frame, out ErrorCode? code)
        {
            Register t_Register = this.Work_State;
            uint? data = null;
            switch (Split_Frame_Return_Read(t_Register, frame, out code, out data))
            {
                case true:
                    // Raw values 0 through 10 are stored unchanged; anything larger becomes int
                    // -1.
                    if (data > 0x0a)
                    {
                        t_Register.data = -1; //状态错误
                    }
                    else
                    {
                        t_Register.data = data;
                    }
                    return true;
                case false:
                    return false;
                default:
                    return null;
            }
        }
        public bool? Split_Frame_Return_Read_Real_Power(byte[] frame, out ErrorCode? code)
        {
            Register t_Register = this.Real_Power;
            uint? data = null;
            switch (Split_Frame_Return_Read(t_Register, frame, out code, out data))
            {
                case true:
                    t_Register.data = data;
                    return true;
                case false:
                    return false;
                default:
                    return null;
            }
        }
        public bool? Split_Frame_Return_Read_Version(byte[] frame, out ErrorCode? code)
        {
            Register t_Register = this.Version;
            uint? data = null;
            switch (Split_Frame_Return_Read(t_Register, frame, out code, out data))
            {
                case true:
                    // Stored as a double scaled down by 100, so raw 123 becomes 1.23. Depending on
                    // the register and the value, data can therefore hold a uint, a double, or int
                    // -1.
                    t_Register.data = data / 100.0;
                    return true;
                case false:
                    return false;
                default:
                    return null;
            }
        }
        public bool? Split_Frame_Return_Read_Wave_Number(byte[] frame, out ErrorCode? code)
        {
            Register t_Register = this.Wave_Number;
            uint? data = null;
            switch (Split_Frame_Return_Read(t_Register, frame, out code, out data))
            {
                case true:
                    if (data > 0x1f)    //只能选择0~31个波形
                    {
                        t_Register.data = -1; //波形编号错误
                    }
                    else
                    {
                        t_Register.data = data;
                    }
                    return true;
                case false:
                    return false;
                default:
                    return null;
            }
        }
        public bool? Split_Frame_Return_Read_Trigger_Time(byte[] frame, out ErrorCode? code)
        {
            Register t_Register = this.Trigger_Time;
            uint? data = null;
            switch (Split_Frame_Return_Read(t_Register, frame, out code, out data))
            {
                case true:
                    // The 32-bit value built from both registers is divided by 10, so raw 25 is
                    // stored as 2.5.
                    t_Register.data = data / 10.0;
                    return true;
                case false:
                    return false;
                default:
                    return null;
            }
        }
        public bool? Split_Frame_Return_Read_Trigger_Count(byte[] frame, out ErrorCode? code)
        {
            Register t_Register = this.Trigger_Count;
            uint? data = null;
            switch (Split_Frame_Return_Read(t_Register, frame, out code, out data))
            {
                case true:
                    // Stored as the raw 32-bit value combined from its two registers, in the order
                    // set by isRegister_LowtoHigh.
                    t_Register.data = data;
                    return true;
                case false:
                    return false;
                default:
                    return null;
            }
        }
        public bool? Split_Frame_Return_Read_Input_State(byte[] frame, out ErrorCode? code)
        {
            Register t_Register = this.Input_State;
            uint? data = null;
            switch (Split_Frame_Return_Read(t_Register, frame, out code, out data))
            {
                case true:
                    t_Register.data = data;
                    return true;
                case false:
                    return false;
                default:
                    return null;
            }
        }
        public bool? Split_Frame_Return_Read_Output_State(byte[] frame, out ErrorCode? code)
        {
            Register t_Register = this.Output_State;
            uint? data = null;
            switch (Split_Frame_Return_Read(t_Register, frame, out code, out data))
            {
                case true:
                    t_Register.data = data;
                    return true;
                case false:
                    return false;
                default:
                    return null;
            }
        }
        public bool? Split_Frame_Return_Read_Manual_Time(byte[] frame, out ErrorCode? code)
        {
            Register t_Register = this.Manual_Time;
            uint? data = null;
            switch (Split_Frame_Return_Read(t_Register, frame, out code, out data))
            {
                case true:
                    t_Register.data = data;
                    return true;
                case false:
                    return false;
                default:
                    return null;
            }
        }
        public bool? Split_Frame_Return_Read_Full_Power(byte[] frame, out ErrorCode? code)
        {
            Register t_Register = this.Full_Power;
            uint? data = null;
            switch (Split_Frame_Return_Read(t_Register, frame, out code, out data))
            {
                case true:
                    if (data > 100)
                    {
                        t_Register.data = -1; //约定功率错误
                    }
                    else
                    {
                        t_Register.data = data;
                    }
                    return true;
                case false:
                    return false;
                default:
                    return null;
            }
        }
        public bool? Split_Frame_Return_Read_Power_Hold(byte[] frame, out ErrorCode? code)
        {
            Register t_Register = this.Power_Hold;
            uint? data = null;
            switch (Split_Frame_Return_Read(t_Register, frame, out code, out data))
            {
                case true:
                    // 0xaa maps to 0 and 0x55 maps to 1, the inverse of the values that
                    // Create_Frame_Write_Power_Unhold and Create_Frame_Write_Power_Hold send.
                    switch (data)
                    {
                        case 0xaa:
                            t_Register.data = 0x00; break; //不保持
                        case 0x55:
                            t_Register.data = 0x01; break; //保持
                        default:
                            t_Register.data = -1; break; //功率保持状态错误
                    }
                    return true;
                case false:
                    return false;
                default:
                    return null;
            }
        }
        public bool? Split_Frame_Return_Read_Ctrl_Mode(byte[] frame, out ErrorCode? code)
        {
            Register t_Register = this.Ctrl_Mode;
            uint? data = null;
            switch (Split_Frame_Return_Read(t_Register, frame, out code, out data))
            {
                case true:
                    // Same mapping as Power_Hold: 0xaa (sent by
                    // Create_Frame_Write_Ctrl_Mode_Outer) becomes 0, and 0x55 (sent by
                    // Create_Frame_Write_Ctrl_Mode_Inner) becomes 1.
                    switch (data)
                    {
                        case 0xaa:
                            t_Register.data = 0x00; break; //外控编程
                        case 0x55:
                            t_Register.data = 0x01; break; //内控编程
                        default:
                            t_Register.data = -1; break; //控制模式状态错误
                    }
                    return true;
                case false:
                    return false;
                default:
                    return null;
            }
        }

        //解析 Modbus 写命令返回值
        private bool? Split_Frame_Return_Write(Register register, byte[] frame, out ErrorCode? code)
        {
            // Uses the same outcome convention as the read checker: null for a missing, short,
            // CRC-failing or unrecognized frame, false with code for an exception reply, and true
            // for a valid echo.
            code = null;
            if (frame == null)
            {
                return null;
            }
            if (frame.Length <= 2)
            {
                return null;
            }
            byte[] t_Crc = ALG.CRC16_Tab(frame, (byte)(frame.Length - 2));
            if (frame[frame.Length - 2] != t_Crc[1] || frame[frame.Length - 1] != t_Crc[0])
            {
                return null;
            }

            // A normal write-multiple reply is 8 bytes: address, function code, the start address
            // and register count from the request, and CRC. Address and count must match the
            // Register passed in, so a reply to a different register's write returns null.
            if (frame.Length == 8)
            {
                if (frame[0] != this.Device_Addr)
                {
                    return null;
                }
                else if (frame[1] >= 0x80)
                {
                    return null;
                }
                else if ((Func)frame[1] != Func.Write_Mult)
                {
                    return null;
                }

                if (frame[2] != register.Addr_High || frame[3] != register.Addr_Low)
                {
                    return null;
                }

                // The count is read as a full 16-bit value from bytes 4 and 5, while requests
                // always send 0 as its high byte.
                if (frame[4] * 256 + frame[5] != register.Count)
                {
                    return null;
                }

                return true;
            }
            else if (frame.Length == 5)
            {
                if (frame[0] != this.Device_Addr)
                {
                    return null;
                }
                else if (frame[1] < 0x80)
                {
                    return null;
                }
                code = (ErrorCode)frame[2];
                return false;
            }
            return null;
        }
        public bool? Split_Frame_Return_Write_Work_Mode(byte[] frame, out ErrorCode? code)
        {
            // These wrappers only pick the Register. Unlike the read parsers, they store nothing
            // in its data.
            return Split_Frame_Return_Write(this.Work_Mode, frame, out code);
        }
        public bool? Split_Frame_Return_Write_Wave_Number(byte[] frame, out ErrorCode? code)
        {
            return Split_Frame_Return_Write(this.Wave_Number, frame, out code);
        }
        public bool? Split_Frame_Return_Write_Trigger_Count(byte[] frame, out ErrorCode? code)
        {
            return Split_Frame_Return_Write(this.Trigger_Count, frame, out code);
        }
        public bool? Split_Frame_Return_Write_Manual_Time(byte[] frame, out ErrorCode? code)
        {
            return Split_Frame_Return_Write(this.Manual_Time, frame, out code);
        }
        public bool? Split_Frame_Return_Write_Reset(byte[] frame, out ErrorCode? code)
        {
            return Split_Frame_Return_Write(this.Reset, frame, out code);
        }
        public bool? Split_Frame_Return_Write_Full_Power(byte[] frame, out ErrorCode? code)
        {
            return Split_Frame_Return_Write(this.Full_Power, frame, out code);
        }
        public bool? Split_Frame_Return_Write_Power_Hold(byte[] frame, out ErrorCode? code)
        {
            return Split_Frame_Return_Write(this.Power_Hold, frame, out code);
        }
        public bool? Split_Frame_Return_Write_Ctrl_Mode(byte[] frame, out ErrorCode? code)
        {
            return Split_Frame_Return_Write(this.Ctrl_Mode, frame, out code);
        }
    }
}
