/*
 * Builds and parses the byte frames that read and write one wave's block of 70 registers on the
 * board at Device_Addr. The constructor lays out the register addresses from the wave number, and
 * each frame builder takes its start address from those Register objects. The builders clamp and
 * scale the caller's values, pack each register high byte first, and append two CRC bytes from
 * ALG.CRC16_Tab. The Split_Frame_Return methods check a reply against the same start address and
 * count: true for a matching reply, false with an error code for an exception reply, null for
 * anything else. A good read-all reply is decoded into each Register's data, and 32-bit values use
 * the shared WaveBoard.isRegister_LowtoHigh word order in both directions.
 */
using System;

namespace WaveBoard_Lib
{
    public class Wave
    {
        /// <summary>
        /// Written into byte 0 of every outgoing frame, and required in byte 0 of any reply that is
        /// accepted.
        /// </summary>
        public byte Device_Addr { get; set; }

        /// <summary>
        /// The first register of this wave's block, used as the start address by the read-all, base
        /// and write-all frames.
        /// </summary>
        public UInt32 StartAddr
        {
            get { return Start_Power.Addr; }
        }


        //10001-10007 Start_Power,Freq,Release_Time,P_Count,F_Count,B_Count,Mode
        public Register Start_Power { get; set; }
        public Register Freq { get; set; }
        public Register Releasing_Time { get; set; }
        public Register Pulses_Count { get; set; }
        public Register Front_Pulses_Count { get; set; }
        public Register Back_Pulses_Count { get; set; }
        public Register Welding_Mode { get; set; }

        //10011-10030 (10*2)
        public Register[] PointsTime = new Register[10];

        //10051-10060 (10*1)
        public Register[] PointsPower = new Register[10];

        /// <summary>
        /// Each wave owns 70 consecutive registers starting at 32 + waveNo * 70, so wave 0 spans
        /// 32..101 and wave 1 starts at 102. Offsets +0..+7 hold the base settings, with
        /// Releasing_Time taking +2 and +3. Offsets +10..+29 hold ten two-register times and
        /// +50..+59 hold ten one-register powers. Offsets +8, +9, +30..+49 and +60..+69 get no
        /// Register object.
        /// </summary>
        public Wave(byte device_Addr, UInt32 waveNo)
        {
            Device_Addr = device_Addr;
            UInt32 startAddr = 32 + waveNo * 70;
            Start_Power = new Register(startAddr + 0, 1);
            Freq = new Register(startAddr + 1, 1);
            Releasing_Time = new Register(startAddr + 2, 2);
            Pulses_Count = new Register(startAddr + 4, 1);
            Front_Pulses_Count = new Register(startAddr + 5, 1);
            Back_Pulses_Count = new Register(startAddr + 6, 1);
            Welding_Mode = new Register(startAddr + 7, 1);
            // PointsTime[i] sits at startAddr + 10 + 2i, so for example i = 3 gives +16.
            for (int i = 0; i < PointsTime.Length; i++) PointsTime[i] = new Register(startAddr + 10 + (UInt32)(i * 2), 2);
            for (int i = 0; i < PointsPower.Length; i++) PointsPower[i] = new Register(startAddr + 50 + (UInt32)(i), 1);
        }

        /// <summary>
        /// 根据寄存器地址生成读取帧，地址10001开始读取所有寄存器:70个寄存器
        /// </summary>
        public byte[] Create_Frame_Read_All()
        {
            // Eight-byte read request: device address, read function, start register high then
            // low, register count 0x0046 (70), then the CRC over the first six bytes.
            byte[] frame = new byte[8];
            frame[0] = Device_Addr;
            frame[1] = (byte)Func.Read;
            frame[2] = Start_Power.Addr_High;
            frame[3] = Start_Power.Addr_Low;
            frame[4] = 0;
            frame[5] = 70;
            var crc = ALG.CRC16_Tab(frame, 6);
            // The CRC bytes are written as crc[1] then crc[0]. The reply parsers compare in the
            // same order, so both sides must change together.
            frame[6] = crc[1];
            frame[7] = crc[0];
            return frame;
        }

        /// <summary>
        /// 根据参数生成设置帧Start_Power,Freq,Release_Time,P_Count,F_Count,B_Count,Mode
        /// </summary>
        public byte[] Create_Frame_Write_Base(int startPower, int freq, double releasing_Time, bool welding_Mode, int pulses_Count, int front_Pulses_Count, int back_Pulses_Count)
        {
            // 25 bytes in all: 7 header bytes (address, function, start register, register count
            // 8, byte count 16), 16 data bytes at 7..22, and the CRC at 23..24.
            byte[] frame = new byte[25];
            frame[0] = Device_Addr;
            frame[1] = (byte)Func.Write_Mult;
            frame[2] = Start_Power.Addr_High;
            frame[3] = Start_Power.Addr_Low;
            frame[4] = 0;
            frame[5] = 8;
            frame[6] = 16;

            //寄存器有效范围值检查
            if (startPower < 0) startPower = 0;
            else if (startPower > 100) startPower = 100;
            //转换为单片机中百分比范围
            UInt32 startPowerM = (UInt32)Math.Round((startPower * 4095 / 100.0));
            // The percentage is scaled from 0..100 to 0..4095 using Math.Round's default
            // round-half-to-even. For example, 50 gives 2047.5, which rounds to 2048, and 100
            // gives 4095.
            frame[7] = (byte)((startPowerM & 0x0000ff00) >> 8);
            frame[8] = (byte)(startPowerM);


            // Frequency is clamped to 0..10000, which fits the 16-bit register, and is sent high
            // byte first.
            if (freq < 0) freq = 0;
            else if (freq > 10000) freq = 10000;
            frame[9] = (byte)(freq >> 8);
            frame[10] = (byte)freq;

            // The upper clamp keeps the value in range after it is multiplied by 10 and cast to
            // UInt32.
            if (releasing_Time < 0) releasing_Time = 0;
            else if (releasing_Time > UInt32.MaxValue / 10.0) releasing_Time = UInt32.MaxValue / 10.0;
            // With a non-zero frequency the release time is capped at 1000 / freq; for example,
            // freq 200 caps it at 5.0. Frequency 0 skips the cap, so no division happens.
            if (freq > 0)
            {
                if (releasing_Time > 1000.0 / freq) releasing_Time = 1000.0 / freq;
            }

            // The value is sent in tenths: 2.34 becomes 23 and 5.0 becomes 50.
            UInt32 releasing_TimeM = (UInt32)Math.Round((releasing_Time * 10));
            // When WaveBoard.isRegister_LowtoHigh is true, the low 16-bit word goes in the first
            // register and the high word in the second; otherwise the high word goes first. Each
            // word is still high byte first, so 50 (0x00000032) is sent as 00 32 00 00 in the
            // first case and 00 00 00 32 in the second.
            if (WaveBoard.isRegister_LowtoHigh)
            {
                frame[11] = (byte)((releasing_TimeM & 0x0000ff00) >> 8);
                frame[12] = (byte)(releasing_TimeM & 0x000000ff);
                frame[13] = (byte)((releasing_TimeM & 0xff000000) >> 24);
                frame[14] = (byte)((releasing_TimeM & 0x00ff0000) >> 16);
            }
            else
            {
                frame[11] = (byte)((releasing_TimeM & 0xff000000) >> 24);
                frame[12] = (byte)((releasing_TimeM & 0x00ff0000) >> 16);
                frame[13] = (byte)((releasing_TimeM & 0x0000ff00) >> 8);
                frame[14] = (byte)(releasing_TimeM & 0x000000ff);
            }

            // Pulse counts go out as high byte (value / 256) then low byte, with no clamping, so
            // only values in 0..65535 arrive intact.
            frame[15] = (byte)(pulses_Count / 256);
            frame[16] = (byte)(pulses_Count);

            frame[17] = (byte)(front_Pulses_Count / 256);
            frame[18] = (byte)(front_Pulses_Count);

            frame[19] = (byte)(back_Pulses_Count / 256);
            frame[20] = (byte)(back_Pulses_Count);

            // Welding mode fills a whole register: 0x0055 for true and 0x00AA for false.
            // Split_Frame_Return_Read_All maps these back to 1 and 0, and anything else to -1.
            if (welding_Mode)
            {
                frame[21] = 0;
                frame[22] = 0x55;
            }
            else
            {
                frame[21] = 0;
                frame[22] = 0xAA;
            }
            // The CRC covers bytes 0..22, which is everything before the CRC itself.
            var crc = ALG.CRC16_Tab(frame, 23);
            frame[23] = crc[1];
            frame[24] = crc[0];
            return frame;
        }

        /// <summary>
        /// 根据参数生成设置帧PointsTime
        /// </summary>
        public byte[] Create_Frame_Write_PointsTime(double t1, double t2, double t3, double t4, double t5, double t6, double t7, double t8, double t9, double t10)
        {
            // t1 lands in PointsTime[0] and t10 in PointsTime[9]. The array overload does all the
            // encoding.
            double[] times = new double[10] { t1, t2, t3, t4, t5, t6, t7, t8, t9, t10 };
            return Create_Frame_Write_PointsTime(times);
        }


        public byte[] Create_Frame_Write_PointsTime(double[] times)
        {
            // A null array or one whose length is not 10 yields null instead of a frame, so
            // callers must check the result.
            if (times == null) return null;
            if (times.Length != 10) return null;

            // 49 bytes in all: 7 header bytes with register count 20 and byte count 40, four data
            // bytes per time starting at 7 + 4i, and the CRC at 47..48.
            byte[] frame = new byte[49];
            frame[0] = Device_Addr;
            frame[1] = (byte)Func.Write_Mult;
            frame[2] = PointsTime[0].Addr_High;
            frame[3] = PointsTime[0].Addr_Low;
            frame[4] = 0;
            frame[5] = 20;
            frame[6] = 40;

            for (int i = 0; i < 10; i++)
            {
                // Clamped values are written back into the caller's array, so the array passed in
                // is changed. Times are sent in tenths with no frequency cap; for example, 12.5
                // becomes 125.
                if (times[i] < 0) times[i] = 0;
                else if (times[i] > UInt32.MaxValue / 10.0) times[i] = UInt32.MaxValue / 10.0;
                UInt32 timeM = (UInt32)Math.Round((times[i] * 10));
                // Uses the same word-order rule as the release time in Create_Frame_Write_Base.
                if (WaveBoard.isRegister_LowtoHigh)
                {
                    frame[7 + i * 4] = (byte)((timeM & 0x0000ff00) >> 8);
                    frame[8 + i * 4] = (byte)(timeM & 0x000000ff);
                    frame[9 + i * 4] = (byte)((timeM & 0xff000000) >> 24);
                    frame[10 + i * 4] = (byte)((timeM & 0x00ff0000) >> 16);
                }
                else
                {
                    frame[7 + i * 4] = (byte)((timeM & 0xff000000) >> 24);
                    frame[8 + i * 4] = (byte)((timeM & 0x00ff0000) >> 16);
                    frame[9 + i * 4] = (byte)((timeM & 0x0000ff00) >> 8);
                    frame[10 + i * 4] = (byte)(timeM & 0x000000ff);
                }
            }
            var crc = ALG.CRC16_Tab(frame, 47);
            frame[47] = crc[1];
            frame[48] = crc[0];
            return frame;
        }


        /// <summary>
        /// 根据参数生成设置帧PointsPower
        /// </summary>
        public byte[] Create_Frame_Write_PointsPower(int p1, int p2, int p3, int p4, int p5, int p6, int p7, int p8, int p9, int p10)
        {
            int[] power = new int[10] { p1, p2, p3, p4, p5, p6, p7, p8, p9, p10 };
            return Create_Frame_Write_PointsPower(power);
        }

        public byte[] Create_Frame_Write_PointsPower(int[] power)
        {
            if (power == null) return null;
            if (power.Length != 10) return null;
            byte[] frame = new byte[29];//数据 长度 功能码 高位地址 低位地址 寄存器数量 寄存器字节数 数据x10 校验x2 = 29
            frame[0] = Device_Addr;
            frame[1] = (byte)Func.Write_Mult;
            frame[2] = PointsPower[0].Addr_High;
            frame[3] = PointsPower[0].Addr_Low;
            frame[4] = 0;
            frame[5] = 10;
            frame[6] = 20;

            for (int i = 0; i < 10; i++)
            {
                // Clamped values overwrite entries in the caller's array. Each power is scaled
                // from 0..100 to 0..4095 like the start power; for example, 25 gives 1023.75,
                // which rounds to 1024.
                if (power[i] < 0) power[i] = 0;
                else if (power[i] > 100) power[i] = 100;
                UInt32 power_i = (UInt32)Math.Round((power[i] * 4095 / 100.0));
                frame[7 + i * 2] = (byte)((power_i & 0x0000ff00) >> 8);
                frame[8 + i * 2] = (byte)(power_i);
            }
            // The CRC covers bytes 0..26, and the two CRC bytes follow at 27..28.
            var crc = ALG.CRC16_Tab(frame, 27);
            frame[27] = crc[1];
            frame[28] = crc[0];
            return frame;
        }


        /// <summary>
        /// 根据参数生成设置帧All
        /// </summary>
        public byte[] Create_Frame_Write_All(int startPower, int freq, double releasing_Time, bool welding_Mode, int pulses_Count, int front_Pulses_Count, int back_Pulses_Count, double t1, double t2, double t3, double t4, double t5, double t6, double t7, double t8, double t9, double t10, int p1, int p2, int p3, int p4, int p5, int p6, int p7, int p8, int p9, int p10)
        {
            // This overload and the next two only gather the loose times and/or powers into arrays
            // and forward to the array version.
            double[] times = new double[10] { t1, t2, t3, t4, t5, t6, t7, t8, t9, t10 };
            int[] power = new int[10] { p1, p2, p3, p4, p5, p6, p7, p8, p9, p10 };
            return Create_Frame_Write_All(startPower, freq, releasing_Time, welding_Mode, pulses_Count, front_Pulses_Count, back_Pulses_Count, times, power);
        }


        public byte[] Create_Frame_Write_All(int startPower, int freq, double releasing_Time, bool welding_Mode, int pulses_Count, int front_Pulses_Count, int back_Pulses_Count, double[] times, int p1, int p2, int p3, int p4, int p5, int p6, int p7, int p8, int p9, int p10)
        {
            int[] power = new int[10] { p1, p2, p3, p4, p5, p6, p7, p8, p9, p10 };
            return Create_Frame_Write_All(startPower, freq, releasing_Time, welding_Mode, pulses_Count, front_Pulses_Count, back_Pulses_Count, times, power);
        }


        public byte[] Create_Frame_Write_All(int startPower, int freq, double releasing_Time, bool welding_Mode, int pulses_Count, int front_Pulses_Count, int back_Pulses_Count, double t1, double t2, double t3, double t4, double t5, double t6, double t7, double t8, double t9, double t10, int[] power)
        {
            double[] times = new double[10] { t1, t2, t3, t4, t5, t6, t7, t8, t9, t10 };
            return Create_Frame_Write_All(startPower, freq, releasing_Time, welding_Mode, pulses_Count, front_Pulses_Count, back_Pulses_Count, times, power);
        }


        public byte[] Create_Frame_Write_All(int startPower, int freq, double releasing_Time, bool welding_Mode, int pulses_Count, int front_Pulses_Count, int back_Pulses_Count, double[] times, int[] power)
        {
            // A missing array, or one whose length is not 10, yields null, as in the separate
            // builders.
            if (times == null || power == null) return null;
            if (times.Length != 10 || power.Length != 10) return null;

            // Writes all 70 registers in one request, with byte count 140, data at 7..146 and the
            // CRC at 147..148. Registers with no Register object (+8, +9, +30..+49, +60..+69) keep
            // the array's default zero bytes, so this request writes zero into them.
            byte[] frame = new byte[149];//数据 长度 功能码 高位地址 低位地址 寄存器数量 寄存器字节数 数据x(7+10+10) 校验x2 = 149
            frame[0] = Device_Addr;
            frame[1] = (byte)Func.Write_Mult;
            frame[2] = Start_Power.Addr_High;
            frame[3] = Start_Power.Addr_Low;
            frame[4] = 0;
            frame[5] = 70;
            frame[6] = 140;

            //寄存器有效范围值检查
            if (startPower < 0) startPower = 0;
            else if (startPower > 100) startPower = 100;
            //转换为单片机中百分比范围
            UInt32 startPowerM = (UInt32)Math.Round((startPower * 4095 / 100.0));
            frame[7] = (byte)((startPowerM & 0x0000ff00) >> 8);
            frame[8] = (byte)(startPowerM);

            if (freq < 0) freq = 0;
            else if (freq > 10000) freq = 10000;
            frame[9] = (byte)(freq >> 8);
            frame[10] = (byte)freq;

            if (releasing_Time < 0) releasing_Time = 0;
            else if (releasing_Time > UInt32.MaxValue / 10.0) releasing_Time = UInt32.MaxValue / 10.0;
            // There is no freq > 0 guard here. With freq 0, 1000.0 / freq is positive infinity in
            // double, the comparison is false and no cap applies, which gives the same result as
            // Create_Frame_Write_Base.
            if (releasing_Time > 1000.0 / freq) releasing_Time = 1000.0 / freq;

            UInt32 releasing_TimeM = (UInt32)Math.Round((releasing_Time * 10));
            if (WaveBoard.isRegister_LowtoHigh)
            {
                frame[11] = (byte)((releasing_TimeM & 0x0000ff00) >> 8);
                frame[12] = (byte)(releasing_TimeM & 0x000000ff);
                frame[13] = (byte)((releasing_TimeM & 0xff000000) >> 24);
                frame[14] = (byte)((releasing_TimeM & 0x00ff0000) >> 16);
            }
            else
            {
                frame[11] = (byte)((releasing_TimeM & 0xff000000) >> 24);
                frame[12] = (byte)((releasing_TimeM & 0x00ff0000) >> 16);
                frame[13] = (byte)((releasing_TimeM & 0x0000ff00) >> 8);
                frame[14] = (byte)(releasing_TimeM & 0x000000ff);
            }

            frame[15] = (byte)(pulses_Count / 256);
            frame[16] = (byte)(pulses_Count);

            frame[17] = (byte)(front_Pulses_Count / 256);
            frame[18] = (byte)(front_Pulses_Count);

            frame[19] = (byte)(back_Pulses_Count / 256);
            frame[20] = (byte)(back_Pulses_Count);
            if (welding_Mode)
            {
                frame[21] = 0;
                frame[22] = 0x55;
            }
            else
            {
                frame[21] = 0;
                frame[22] = 0xAA;
            }

            // Times start at byte 27 because register +10 lies 10 × 2 bytes after the first data
            // byte, 7. Clamping writes back into the caller's times array.
            for (int i = 0; i < 10; i++)
            {
                if (times[i] < 0) times[i] = 0;
                else if (times[i] > UInt32.MaxValue / 10.0) times[i] = UInt32.MaxValue / 10.0;
                UInt32 timeM = (UInt32)Math.Round((times[i] * 10));
                if (WaveBoard.isRegister_LowtoHigh)
                {
                    frame[27 + i * 4] = (byte)((timeM & 0x0000ff00) >> 8);
                    frame[28 + i * 4] = (byte)(timeM & 0x000000ff);
                    frame[29 + i * 4] = (byte)((timeM & 0xff000000) >> 24);
                    frame[30 + i * 4] = (byte)((timeM & 0x00ff0000) >> 16);
                }
                else
                {
                    frame[27 + i * 4] = (byte)((timeM & 0xff000000) >> 24);
                    frame[28 + i * 4] = (byte)((timeM & 0x00ff0000) >> 16);
                    frame[29 + i * 4] = (byte)((timeM & 0x0000ff00) >> 8);
                    frame[30 + i * 4] = (byte)(timeM & 0x000000ff);
                }
            }

            // Powers start at byte 107, which is register +50 counted from byte 7. Clamping writes
            // back into the caller's power array.
            for (int i = 0; i < 10; i++)
            {
                if (power[i] < 0) power[i] = 0;
                else if (power[i] > 100) power[i] = 100;
                UInt32 power_i = (UInt32)Math.Round((power[i] * 4095 / 100.0));
                frame[107 + i * 2] = (byte)((power_i & 0x0000ff00) >> 8);
                frame[108 + i * 2] = (byte)(power_i);
            }
            // The CRC covers bytes 0..146.
            var crc = ALG.CRC16_Tab(frame, 147);
            frame[147] = crc[1];
            frame[148] = crc[0];
            return frame;
        }


        /// <summary>
        /// The CRC is checked first, and then the length picks the case. An 8-byte reply must echo
        /// this device's address, the multi-write function, the given start address and the
        /// register count; it then yields true. A 5-byte reply from this device with a function
        /// byte of 0x80 or more yields false, with byte 2 as the error code. Anything else yields
        /// null, and code stays null.
        /// </summary>
        private bool? Split_Frame_Return_Write_Mult(byte Addr_High, byte Addr_Low, int RegisterCount, byte[] frame, out ErrorCode? code)
        {
            code = null;
            if (frame == null) return null;
            // Frames of two bytes or fewer are rejected here because the CRC step reads the last
            // two bytes and checks the bytes before them.
            if (frame.Length <= 2) return null;

            var crc = ALG.CRC16_Tab(frame, (byte)(frame.Length - 2));
            if (frame[frame.Length - 2] != crc[1] || frame[frame.Length - 1] != crc[0]) return null;

            if (frame.Length == 8)
            {
                if (frame[0] != Device_Addr) return null;
                // A function byte of 0x80 or more marks an exception reply, which is not valid at
                // this length.
                if (frame[1] >= 0x80) return null;
                Func func = (Func)frame[1];
                if (func != Func.Write_Mult) return null;

                if (frame[2] != Addr_High || frame[3] != Addr_Low) return null;
                // The echoed register count is read big-endian from bytes 4..5.
                if (frame[4] * 256 + frame[5] != RegisterCount) return null;
                return true;
            }
            else if (frame.Length == 5)
            {
                if (frame[0] != Device_Addr) return null;
                if (frame[1] < 0x80) return null;
                code = (ErrorCode)frame[2];
                return false;
            }
            else return null;
        }

        /// <summary>
        /// Uses the same start register and count (8) as Create_Frame_Write_Base, so a reply to a
        /// different write request is rejected.
        /// </summary>
        public bool? Split_Frame_Return_Write_Base(byte[] frame, out ErrorCode? code)
        {
            return Split_Frame_Return_Write_Mult(Start_Power.Addr_High, Start_Power.Addr_Low, 8, frame, out code);
        }

        public bool? Split_Frame_Return_Write_PointsTime(byte[] frame, out ErrorCode? code)
        {
            // Matches Create_Frame_Write_PointsTime: start at PointsTime[0] with 20 registers.
            return Split_Frame_Return_Write_Mult(PointsTime[0].Addr_High, PointsTime[0].Addr_Low, 20, frame, out code);
        }

        public bool? Split_Frame_Return_Write_PointsPower(byte[] frame, out ErrorCode? code)
        {
            // Matches Create_Frame_Write_PointsPower: start at PointsPower[0] with 10 registers.
            return Split_Frame_Return_Write_Mult(PointsPower[0].Addr_High, PointsPower[0].Addr_Low, 10, frame, out code);

        }

        public bool? Split_Frame_Return_Write_All(byte[] frame, out ErrorCode? code)
        {
            // Matches Create_Frame_Write_All: start at Start_Power with all 70 registers.
            return Split_Frame_Return_Write_Mult(Start_Power.Addr_High, Start_Power.Addr_Low, 70, frame, out code);
        }


        /// <summary>
        /// A normal reply must have length RegisterCount * 2 + 5 (145 for 70), this device's
        /// address, the read function and byte count RegisterCount * 2. The fixed byte offsets used
        /// below follow the 70-register layout. Every header check runs before any data is written,
        /// so a rejected frame leaves the previous values in the Registers.
        /// </summary>
        public bool? Split_Frame_Return_Read_All(int RegisterCount, byte[] frame, out ErrorCode? code)
        {
            code = null;
            if (frame == null) return null;
            if (frame.Length <= 2) return null;

            var crc = ALG.CRC16_Tab(frame, (byte)(frame.Length - 2));
            if (frame[frame.Length - 2] != crc[1] || frame[frame.Length - 1] != crc[0]) return null;

            if (frame.Length == RegisterCount * 2 + 5)
            {
                if (frame[0] != Device_Addr) return null;
                if (frame[1] >= 0x80) return null;
                Func func = (Func)frame[1];
                if (func != Func.Read) return null;
                if (frame[2] != RegisterCount * 2) return null;

                // Data starts at byte 3, and register offset k lives at bytes 3 + 2k. The start
                // power is scaled back to a percentage; for example, 2048 gives 50.01, which
                // rounds to 50.
                Start_Power.data = Math.Round(((frame[3] * 256 + frame[4]) * 100 / 4095.0));
                Freq.data = frame[5] * 256 + frame[6];
                // Uses the same word order as the write side: with isRegister_LowtoHigh the low
                // word is in bytes 7..8 and the high word in 9..10.
                if (WaveBoard.isRegister_LowtoHigh)
                {
                    // The value is divided by 10 to undo the tenths and rounded to one decimal, so
                    // a raw 50 gives 5.0.
                    Releasing_Time.data = Math.Round(((frame[9] * 16777216 + frame[10] * 65536 + frame[7] * 256 + frame[8]) / 10.0), 1);
                }
                else
                {
                    Releasing_Time.data = Math.Round(((frame[7] * 16777216 + frame[8] * 65536 + frame[9] * 256 + frame[10]) / 10.0), 1);
                }

                Pulses_Count.data = frame[11] * 256 + frame[12];
                Front_Pulses_Count.data = frame[13] * 256 + frame[14];
                Back_Pulses_Count.data = frame[15] * 256 + frame[16];
                // Bytes 17..18 hold register +7. 0x0055 stores 1, 0x00AA stores 0, and anything
                // else stores -1.
                if (frame[17] == 0 && frame[18] == 0x55) Welding_Mode.data = 1;
                else if (frame[17] == 0 && frame[18] == 0xAA) Welding_Mode.data = 0;
                else Welding_Mode.data = -1;

                // Bytes 19..22 (registers +8 and +9) are skipped, and the times start at byte 23,
                // which is register +10.
                for (int i = 0; i < PointsTime.Length; i++)
                {
                    if (WaveBoard.isRegister_LowtoHigh)
                    {
                        PointsTime[i].data = Math.Round(((frame[25 + i * 4] * 16777216 + frame[26 + i * 4] * 65536 + frame[23 + i * 4] * 256 + frame[24 + i * 4]) / 10.0), 1);
                    }
                    else
                    {
                        PointsTime[i].data = Math.Round(((frame[23 + i * 4] * 16777216 + frame[24 + i * 4] * 65536 + frame[25 + i * 4] * 256 + frame[26 + i * 4]) / 10.0), 1);
                    }
                }

                for (int i = 0; i < PointsPower.Length; i++)
                {
                    // Powers start at byte 103, which is register +50. For example, 1024 gives
                    // 25.006, which rounds to 25.
                    PointsPower[i].data = Math.Round(((frame[103 + i * 2] * 256 + frame[104 + i * 2]) * 100 / 4095.0));
                }
                return true;
            }
            else if (frame.Length == 5)
            {
                if (frame[0] != Device_Addr) return null;
                if (frame[1] < 0x80) return null;
                code = (ErrorCode)frame[2];
                return false;
            }
            else return null;
        }

        /// <summary>
        /// Parses the 70-register reply to the request built by Create_Frame_Read_All.
        /// </summary>
        public bool? Split_Frame_Return_Read_All(byte[] frame, out ErrorCode? code)
        {
            code = null;
            return Split_Frame_Return_Read_All(70, frame, out code);
        }
    }
}
