/*
 * Turns control requests for the main control board and the numbered modules into commands sent
 * through CombineCmd. Each call gives CombineCmd a target module, a read or write direction, a
 * CmmdEnum code and a payload. Reads pass a null payload and return nothing. Writes clamp their
 * inputs and pack them into byte arrays, low byte first. Many methods first test _myGroup, the
 * target module or a device check such as IsFPGA_P24, and send nothing when the test fails. Switch
 * writes that change a single bit start from the Mod_Switch or Pump_Switch state cached in
 * dic_Module, and they return without sending while that state is still empty.
 */
using System;

namespace DradaVan
{
    public partial class DradaVan
    {
        public void Write_Simulation_Ctrl(ModuleEnum mod, SwitchEnum ctrlMode)
        {
            // Sends only for the mid-power group addressed as ALL or the high-power group
            // addressed as MainCtrlBoard; any other pairing is dropped silently, with no error.
            // The switch value is cast to a single byte.
            if ((this._myGroup == GroupEnum.Mid_Power_中功率 && mod == ModuleEnum.ALL) ||
                (this._myGroup == GroupEnum.High_Power_高功率 && mod == ModuleEnum.MainCtrlBoard))
                this.CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_SIM_Ctrl, new byte[] { (byte)ctrlMode });
        }

        public void Read_915nm_Switch(ModuleEnum mod)
        {
            // Uses the same group-and-target gate as Write_Simulation_Ctrl, so a read aimed at the
            // wrong target sends nothing.
            if ((this._myGroup == GroupEnum.Mid_Power_中功率 && mod == ModuleEnum.ALL) ||
                (this._myGroup == GroupEnum.High_Power_高功率 && mod == ModuleEnum.MainCtrlBoard))
                this.CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_915nm_Switch, null);
        }

        public void Write_915nm_Switch(ModuleEnum mod, SwitchEnum ctrlMode)
        {
            // Same gate as the read; the switch value again travels as one byte.
            if ((this._myGroup == GroupEnum.Mid_Power_中功率 && mod == ModuleEnum.ALL) ||
                (this._myGroup == GroupEnum.High_Power_高功率 && mod == ModuleEnum.MainCtrlBoard))
                this.CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_915nm_Switch, new byte[] { (byte)ctrlMode });
        }

        public void Read_Mode_Switch(ModuleEnum mod)
        {
            // This read and the simulation-enable pair below carry no group or module check and go
            // to whichever module is passed.
            this.CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_Mode_Switch, null);
        }

        public void Read_Red_Switch(ModuleEnum mod)
        {
            this.CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_Red_Switch, null);
        }

        public void Read_Simulation_EN(ModuleEnum mod)
        {
            this.CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_SIM_EN, null);
        }

        public void Write_Simulation_EN(ModuleEnum mod, SwitchEnum ctrlMode)
        {
            this.CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_SIM_EN, new byte[] { (byte)ctrlMode });
        }

        public void Read_FREQ(ModuleEnum mod)
        {
            this.CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_SIM_MOD_FREQ, null);
        }

        public void Write_FREQ(ModuleEnum mod, int freq)
        {
            // Clamps the value to 1..20000 before packing, so 0 and negatives become 1 and the
            // two-byte field never exceeds 20000.
            if (freq < 1)
            {
                freq = 1;
            }
            else if (freq > 20000)
            {
                freq = 20000;
            }

            // Splits the value into two bytes, low first: 20000 is 0x4E20 and goes out as 0x20
            // then 0x4E, and 1000 goes out as 232 then 3.
            var low = (byte)freq;
            var high = (byte)(freq / 256);
            this.CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_SIM_MOD_FREQ, new byte[] { low, high });
        }

        public void Read_PW(ModuleEnum mod)
        {
            this.CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_SIM_MOD_PW, null);
        }

        public void Write_PW(ModuleEnum mod, int pw)
        {
            // Clamps the value to 0..100, so it always fits the first byte; the second byte is
            // always sent as 0.
            if (pw < 0)
            {
                pw = 0;
            }
            else if (pw > 100)
            {
                pw = 100;
            }

            this.CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_SIM_MOD_PW, new byte[] { (byte)pw, 0 });
        }

        #region 20171214添加 模块开光

        public void Read_ModSwitch()
        {
            // Module switch state is read from MainCtrlBoard only, whatever module or group is in
            // use.
            this.CombineCmd(ModuleEnum.MainCtrlBoard, ReadWriteEnum.Read, CmmdEnum.CMD_Switch_Modules, null);
        }

        /// <summary>
        /// 单个模块开关
        /// </summary>
        public void Write_ModSwitch(ModuleEnum mod, bool isOn)
        {
            // ALL and MainCtrlBoard are refused with NotSupportedException instead of being
            // skipped quietly as in the gated methods.
            if (mod == ModuleEnum.ALL || mod == ModuleEnum.MainCtrlBoard)
            {
                throw new NotSupportedException("模块开关只能指向模块！");
            }

            // The new mask is built from the cached board state, so nothing is sent until
            // Mod_Switch on MainCtrlBoard holds a value.
            if (!this.dic_Module[ModuleEnum.MainCtrlBoard].Mod_Switch.HasValue) return;
            // Relies on the module values following Module_1 one after another; Module_3 gives a =
            // 2.
            var a = (int)mod - (int)ModuleEnum.Module_1; //当mod为每个模块时，需要将之转变为0,1,2...11的顺序
            // XOR flips the bit whatever its current state, so calling twice with the same module
            // restores the mask: Mod_Switch 0x05 with Module_3 (mask 0x04) becomes 0x01.
            var temp = (this.dic_Module[ModuleEnum.MainCtrlBoard].Mod_Switch.Value) ^ (0x01 << a); //异或翻转该模块的开关位

            // The mask goes out as four bytes, lowest first, so 0x01 is sent as 01 00 00 00.
            var low = (byte)(temp);
            var mlow = (byte)(temp / 256);
            var mhigh = (byte)(temp / 65536);
            var high = (byte)(temp / 16777216);
            this.CombineCmd(ModuleEnum.MainCtrlBoard, ReadWriteEnum.Write, CmmdEnum.CMD_Switch_Modules, new byte[] { low, mlow, mhigh, high });
        }

        /// <summary>
        /// 高功率模块开关
        /// </summary>
        public void Write_ModSwitch(bool[] isOn)
        {
            // Acts only when the high-power group has MainCtrlBoard selected; otherwise the call
            // does nothing.
            if (this.selectedMod != null
                && this.myGroup == GroupEnum.High_Power_高功率 && this.selectedMod == ModuleEnum.MainCtrlBoard)
            {
                // The cached state plays no part in building this mask, but an empty Mod_Switch
                // still blocks the write.
                if (!this.dic_Module[ModuleEnum.MainCtrlBoard].Mod_Switch.HasValue) return;
                // isOn must have at least 12 entries or indexing throws IndexOutOfRangeException.
                // Entry i becomes bit i, so true only at indexes 0 and 2 gives 0x005.
                long temp = 0; //一个node一位，一共12位，所以是12个
                for (int i = 0; i < 12; i++)
                {
                    if (isOn[i])
                    {
                        temp += (0x01 << i);
                    }
                }

                var low = (byte)(temp);
                var mlow = (byte)(temp / 256);
                var mhigh = (byte)(temp / 65536);
                var high = (byte)(temp / 16777216);
                this.CombineCmd(ModuleEnum.MainCtrlBoard, ReadWriteEnum.Write, CmmdEnum.CMD_Switch_Modules, new byte[] { low, mlow, mhigh, high });
            }
        }

        /// <summary>
        /// 开启单个模块的pump
        /// </summary>
        public void Open_SingleMod(ModuleEnum mod)
        {
            if (mod == ModuleEnum.ALL || mod == ModuleEnum.MainCtrlBoard)
            {
                throw new NotSupportedException("模块开关只能指向模块！");
            }

            // Same offset rule as Write_ModSwitch, but the cached state is neither checked nor
            // used.
            var a = (int)mod - (int)ModuleEnum.Module_1; //当mod为每个模块时，需要将之转变为0,1,2...11的顺序
            // Only this module's bit is set, so every other module's bit is written as 0: Module_1
            // sends 01 00 00 00.
            long temp = (0x01 << a); //只置该模块的开关位

            var low = (byte)(temp);
            var mlow = (byte)(temp / 256);
            var mhigh = (byte)(temp / 65536);
            var high = (byte)(temp / 16777216);
            this.CombineCmd(ModuleEnum.MainCtrlBoard, ReadWriteEnum.Write, CmmdEnum.CMD_Switch_Modules, new byte[] { low, mlow, mhigh, high });
        }

        /// <summary>
        /// 高功率关闭所有模块的pump
        /// </summary>
        public void Close_AllMod()
        {
            // Only the high-power group sends the all-zero mask; other groups get nothing.
            if (this._myGroup == GroupEnum.High_Power_高功率)
            {
                this.CombineCmd(ModuleEnum.MainCtrlBoard, ReadWriteEnum.Write, CmmdEnum.CMD_Switch_Modules, new byte[] { 0, 0, 0, 0 });
            }
        }
        #endregion

        #region P24 CMD_Pump_Select
        /// <summary>
        /// 读pump选择信号
        /// </summary>
        public void Read_Pump_Select(ModuleEnum mod)
        {
            // Accepts any target except MainCtrlBoard, ALL included.
            if (mod != ModuleEnum.MainCtrlBoard)
            {
                this.CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_Pump_Select, null);
            }
        }

        /// <summary>
        /// 写pump选择信号
        /// </summary>
        public void Write_Pump_Select(ModuleEnum mod, PumpEnum pump, bool isON)
        {
            if (mod != ModuleEnum.MainCtrlBoard)
            {
                // The module's cached Pump_Switch is required, because only one bit of it is
                // changed and the rest are sent back unchanged.
                if (!this.dic_Module[mod].Pump_Switch.HasValue)
                {
                    return;
                }

                int num = (int)pump - 1;
                // PumpEnum values are taken as 1-based (pump_1 maps to bit 0). Only that pump's
                // bit in the last-read Pump_Switch is changed: set when isON is true, cleared
                // otherwise.
                var temp = isON
                    ? (this.dic_Module[mod].Pump_Switch.Value) | (0x01 << num)
                    : (this.dic_Module[mod].Pump_Switch.Value) & ~(0x01 << num);
                // FPGA_P24 modules take a four-byte mask and others take two bytes. For example,
                // Pump_Switch 0x0003 with pump_2 switched off becomes 0x0001, which a two-byte
                // module receives as 01 00.
                if (IsFPGA_P24(mod))
                {
                    var low = (byte)(temp);
                    var mlow = (byte)(temp / 256);
                    var mhigh = (byte)(temp / 65536);
                    var high = (byte)(temp / 16777216);
                    this.CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_Pump_Select, new byte[] { low, mlow, mhigh, high });
                }
                else
                {
                    var low = (byte)(temp);
                    var high = (byte)(temp / 256);
                    this.CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_Pump_Select, new byte[] { low, high });
                }
            }
        }


        /// <summary>
        /// 写pump选择信号，针对一个模块写入，用于独立模块开启
        /// </summary>
        public void Write_Pump_Select(ModuleEnum mod, bool[] isON)
        {
            if (mod != ModuleEnum.MainCtrlBoard)
            {
                // The cached value is not used to build this mask, yet an empty Pump_Switch still
                // suppresses the write.
                if (!this.dic_Module[mod].Pump_Switch.HasValue)
                {
                    return;
                }

                if (IsFPGA_P24(mod))
                {
                    // isON needs at least 24 entries here. Entry i sets bit i, so the fourth byte
                    // sent is always 0.
                    long temp = 0; //一个pump一位，一共24位，所以是24个
                    for (int i = 0; i < 24; i++)
                    {
                        if (isON[i])
                        {
                            temp += (0x01 << i);
                        }
                    }

                    var low = (byte)(temp);
                    var mlow = (byte)(temp / 256);
                    var mhigh = (byte)(temp / 65536);
                    var high = (byte)(temp / 16777216);
                    this.CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_Pump_Select, new byte[] { low, mlow, mhigh, high });
                }
                else
                {
                    // Only 12 entries are read and two bytes are sent: all twelve true gives
                    // 0x0FFF, sent as FF 0F.
                    long temp = 0; //一个pump一位，一共12位，所以是12个
                    for (int i = 0; i < 12; i++)
                    {
                        if (isON[i])
                        {
                            temp += (0x01 << i);
                        }
                    }

                    var low = (byte)(temp);
                    var high = (byte)(temp / 256);
                    this.CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_Pump_Select, new byte[] { low, high });
                }
            }
        }
        #endregion

        #region P24 CMD_Test_20us
        public void Read_Test_20us(ModuleEnum mod)
        {
            // Uses the same group-and-target gate as the simulation and 915nm methods.
            if ((this._myGroup == GroupEnum.Mid_Power_中功率 && mod == ModuleEnum.ALL) ||
                (this._myGroup == GroupEnum.High_Power_高功率 && mod == ModuleEnum.MainCtrlBoard))
                this.CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_Test_20us, null);
        }

        public void Write_Test_20us(ModuleEnum mod, int time_ms)
        {
            if ((this._myGroup == GroupEnum.Mid_Power_中功率 && mod == ModuleEnum.ALL) ||
                (this._myGroup == GroupEnum.High_Power_高功率 && mod == ModuleEnum.MainCtrlBoard))
            {
                // Only negatives are clamped and there is no upper bound, so just the low 16 bits
                // reach the payload: 300 ms goes out as 44 then 1.
                if (time_ms < 0)
                {
                    time_ms = 0;
                }
                var low = (byte)(time_ms);
                var high = (byte)(time_ms / 256);
                this.CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_Test_20us, new byte[] { low, high });
            }
        }

        public void Write_Test_Shot_Constant(ModuleEnum mod, UInt32 time_us)
        {
            // Requires the mid-power group, mod ALL, and IsFPGA_P24(ALL) to hold. All three shot
            // methods reuse CMD_Test_20us with a four-byte word instead of the two bytes
            // Write_Test_20us sends.
            if ((this._myGroup == GroupEnum.Mid_Power_中功率 && mod == ModuleEnum.ALL))
            {
                if (IsFPGA_P24(mod))
                {
                    if (time_us < 0)
                    {
                        time_us = 0;
                    }
                    else if (time_us > 1000000)
                    {
                        time_us = 1000000;
                    }

                    // With time_us at most 1,000,000 (0x000F4240), the top two bits of the word
                    // stay 00. This keeps it apart from the 0x40000000 and 0xC0000000 forms built
                    // below. 1,000,000 goes out as 40 42 0F 00.
                    UInt32 temp = time_us;
                    var f = (byte)(temp);
                    var e = (byte)(temp / 256);
                    var c = (byte)(temp / 65536);
                    var b = (byte)(temp / 16777216);
                    this.CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_Test_20us, new byte[] { f, e, c, b });
                }
            }
        }

        public void Write_Test_Shot_Pulse_Singel(ModuleEnum mod, UInt32 time_us)
        {
            if ((this._myGroup == GroupEnum.Mid_Power_中功率 && mod == ModuleEnum.ALL))
            {
                if (IsFPGA_P24(mod))
                {
                    if (time_us < 0)
                    {
                        time_us = 0;
                    }
                    else if (time_us > 1000000)
                    {
                        time_us = 1000000;
                    }

                    // Adding 0x40000000 sets bit 30 without disturbing the time, which stays below
                    // 2^20: 500 µs becomes 0x400001F4, sent as F4 01 00 40.
                    UInt32 temp = time_us + 0x40000000;
                    var f = (byte)(temp);
                    var e = (byte)(temp / 256);
                    var c = (byte)(temp / 65536);
                    var b = (byte)(temp / 16777216);
                    this.CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_Test_20us, new byte[] { f, e, c, b });
                }
            }
        }

        public void Write_Test_Shot_Pulse_Multiple(ModuleEnum mod, uint count, uint PWM, uint time_us)
        {
            if ((this._myGroup == GroupEnum.Mid_Power_中功率 && mod == ModuleEnum.ALL))
            {
                if (IsFPGA_P24(mod))
                {
                    if (count < 0)
                    {
                        count = 0;
                    }
                    else if (count > 1000)
                    {
                        count = 1000;
                    }

                    if (PWM < 0)
                    {
                        PWM = 0;
                    }
                    else if (PWM > 1000)
                    {
                        PWM = 1000;
                    }

                    if (time_us < 0)
                    {
                        time_us = 0;
                    }
                    else if (time_us > 1000)
                    {
                        time_us = 1000;
                    }

                    // Packs three 10-bit fields: time_us in bits 0-9, PWM in bits 10-19 and count
                    // in bits 20-29. Each is clamped to 1000 so it fits in 1023, and 0xC0000000
                    // sets bits 30 and 31. count 2, PWM 3 and time 4 give 0xC0200C04, sent as 04
                    // 0C 20 C0.
                    UInt32 temp = (time_us + (PWM << 10) + (count << 20) + 0xC0000000);
                    var f = (byte)(temp);
                    var e = (byte)(temp / 256);
                    var c = (byte)(temp / 65536);
                    var b = (byte)(temp / 16777216);
                    this.CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_Test_20us, new byte[] { f, e, c, b });
                }
            }
        }
        #endregion

        #region read/write PowerMonitor

        public void Read_K_Value(ModuleEnum mod)
        {
            // Sent only to modules for which one of the two IsG3 power-monitor checks passes;
            // others are skipped silently.
            if (this.IsG3_25W_Simplify_PowerMonitor(mod) || IsG3_35W_Simplify_PowerMonitor(mod))
            {
                this.CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_K, null);
            }
        }

        public void Write_K_Value(ModuleEnum mod, double value)
        {
            if (this.IsG3_25W_Simplify_PowerMonitor(mod) || IsG3_35W_Simplify_PowerMonitor(mod))
            {
                // The double is narrowed to a four-byte float, and BitConverter lays it out in the
                // machine's byte order (see BitConverter.IsLittleEndian).
                var data = BitConverter.GetBytes((float)value);
                this.CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_K, data);
            }
        }

        public void Read_B_Value(ModuleEnum mod)
        {
            if (this.IsG3_25W_Simplify_PowerMonitor(mod) || IsG3_35W_Simplify_PowerMonitor(mod))
            {
                this.CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_B, null);
            }
        }

        public void Write_B_Value(ModuleEnum mod, double value)
        {
            if (this.IsG3_25W_Simplify_PowerMonitor(mod) || IsG3_35W_Simplify_PowerMonitor(mod))
            {
                // Uses the same float encoding and module gate as Write_K_Value.
                var data = BitConverter.GetBytes((float)value);
                this.CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_B, data);
            }
        }

        public void Read_MB_K_Value(ModuleEnum mod)
        {
            // These board-level coefficients are read and written on MainCtrlBoard only.
            if (mod == ModuleEnum.MainCtrlBoard)
            {
                this.CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_MB_K, null);
            }
        }

        public void Write_MB_K_Value(ModuleEnum mod, double value)
        {
            // Scales the value by 100, rounds it through ALG.Round, and sends it as two bytes, low
            // first: 1.5 becomes 150, sent as 150 then 0. The payload is built before the module
            // check, but only MainCtrlBoard receives it.
            value = ALG.Round(value * 100);
            var low = (byte)value;
            var high = (byte)(value / 256);
            var data = new byte[2] { low, high };
            if (mod == ModuleEnum.MainCtrlBoard)
            {
                this.CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_MB_K, data);
            }
        }

        public void Read_MB_B_Value(ModuleEnum mod)
        {
            if (mod == ModuleEnum.MainCtrlBoard)
            {
                this.CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_MB_B, null);
            }
        }

        public void Write_MB_B_Value(ModuleEnum mod, double value)
        {
            // The sign travels in a separate third byte: 0xAA for a positive value and 0x55 for
            // zero or negative. The first two bytes hold the magnitude times 100, so -0.25 gives
            // 25, 0, 0x55.
            int flag = value > 0 ? 0xAA : 0x55;
            value = ALG.Round(value * 100);
            value = Math.Abs(value);
            var low = (byte)value;
            var high = (byte)(value / 256);
            var ahead = (byte)flag;
            var data = new byte[3] { low, high, ahead };
            if (mod == ModuleEnum.MainCtrlBoard)
            {
                this.CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_MB_B, data);
            }
        }

        public void Read_PowerA(ModuleEnum mod)
        {

            if (mod == ModuleEnum.MainCtrlBoard)
            {
                // CMD_ILD1 to CMD_ILD3 are the same codes Read_Current sends to modules for pump
                // currents; here they target MainCtrlBoard, and the matching writes carry a
                // four-byte float.
                this.CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_ILD1, null);
            }
        }

        public void Write_PowerA(ModuleEnum mod, float value)
        {
            if (mod == ModuleEnum.MainCtrlBoard)
            {
                var data = BitConverter.GetBytes(value);
                this.CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_ILD1, data);
            }
        }

        public void Read_PowerB(ModuleEnum mod)
        {

            if (mod == ModuleEnum.MainCtrlBoard)
            {
                this.CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_ILD2, null);
            }
        }

        public void Write_PowerB(ModuleEnum mod, float value)
        {
            if (mod == ModuleEnum.MainCtrlBoard)
            {
                var data = BitConverter.GetBytes(value);
                this.CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_ILD2, data);
            }
        }

        public void Read_PowerC(ModuleEnum mod)
        {

            if (mod == ModuleEnum.MainCtrlBoard)
            {
                this.CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_ILD3, null);
            }
        }

        public void Write_PowerC(ModuleEnum mod, float value)
        {
            if (mod == ModuleEnum.MainCtrlBoard)
            {
                var data = BitConverter.GetBytes(value);
                this.CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_ILD3, data);
            }
        }
        #endregion

        #region read current
        /// <summary>
        /// 读取指定模块指定pump的电流值
        /// </summary>
        private void Read_Current(ModuleEnum mod, PumpEnum pump)
        {
            if (mod != ModuleEnum.MainCtrlBoard)
            {
                // Each pump_n selects CMD_ILDn; a PumpEnum value outside pump_1..pump_24 keeps
                // this CMD_ILD1 default.
                CmmdEnum pumpCmd = CmmdEnum.CMD_ILD1;
                switch (pump)
                {
                    case PumpEnum.pump_1:
                        pumpCmd = CmmdEnum.CMD_ILD1;
                        break;
                    case PumpEnum.pump_2:
                        pumpCmd = CmmdEnum.CMD_ILD2;
                        break;
                    case PumpEnum.pump_3:
                        pumpCmd = CmmdEnum.CMD_ILD3;
                        break;
                    case PumpEnum.pump_4:
                        pumpCmd = CmmdEnum.CMD_ILD4;
                        break;
                    case PumpEnum.pump_5:
                        pumpCmd = CmmdEnum.CMD_ILD5;
                        break;
                    case PumpEnum.pump_6:
                        pumpCmd = CmmdEnum.CMD_ILD6;
                        break;
                    case PumpEnum.pump_7:
                        pumpCmd = CmmdEnum.CMD_ILD7;
                        break;
                    case PumpEnum.pump_8:
                        pumpCmd = CmmdEnum.CMD_ILD8;
                        break;
                    case PumpEnum.pump_9:
                        pumpCmd = CmmdEnum.CMD_ILD9;
                        break;
                    case PumpEnum.pump_10:
                        pumpCmd = CmmdEnum.CMD_ILD10;
                        break;
                    case PumpEnum.pump_11:
                        pumpCmd = CmmdEnum.CMD_ILD11;
                        break;
                    case PumpEnum.pump_12:
                        pumpCmd = CmmdEnum.CMD_ILD12;
                        break;
                    case PumpEnum.pump_13:
                        pumpCmd = CmmdEnum.CMD_ILD13;
                        break;
                    case PumpEnum.pump_14:
                        pumpCmd = CmmdEnum.CMD_ILD14;
                        break;
                    case PumpEnum.pump_15:
                        pumpCmd = CmmdEnum.CMD_ILD15;
                        break;
                    case PumpEnum.pump_16:
                        pumpCmd = CmmdEnum.CMD_ILD16;
                        break;
                    case PumpEnum.pump_17:
                        pumpCmd = CmmdEnum.CMD_ILD17;
                        break;
                    case PumpEnum.pump_18:
                        pumpCmd = CmmdEnum.CMD_ILD18;
                        break;
                    case PumpEnum.pump_19:
                        pumpCmd = CmmdEnum.CMD_ILD19;
                        break;
                    case PumpEnum.pump_20:
                        pumpCmd = CmmdEnum.CMD_ILD20;
                        break;
                    case PumpEnum.pump_21:
                        pumpCmd = CmmdEnum.CMD_ILD21;
                        break;
                    case PumpEnum.pump_22:
                        pumpCmd = CmmdEnum.CMD_ILD22;
                        break;
                    case PumpEnum.pump_23:
                        pumpCmd = CmmdEnum.CMD_ILD23;
                        break;
                    case PumpEnum.pump_24:
                        pumpCmd = CmmdEnum.CMD_ILD24;
                        break;
                }

                this.CombineCmd(mod, ReadWriteEnum.Read, pumpCmd, null);
            }
        }

        /// <summary>
        /// 读取指定模块指定pump的温度值
        /// </summary>
        private void Read_Temp(ModuleEnum mod, PumpEnum pump)
        {
            if (mod != ModuleEnum.MainCtrlBoard)
            {
                // Only pump_1 to pump_12 have temperature codes; any other pump keeps this
                // CMD_TLD1 default.
                CmmdEnum pumpCmd = CmmdEnum.CMD_TLD1;
                switch (pump)
                {
                    case PumpEnum.pump_1:
                        pumpCmd = CmmdEnum.CMD_TLD1;
                        break;
                    case PumpEnum.pump_2:
                        pumpCmd = CmmdEnum.CMD_TLD2;
                        break;
                    case PumpEnum.pump_3:
                        pumpCmd = CmmdEnum.CMD_TLD3;
                        break;
                    case PumpEnum.pump_4:
                        pumpCmd = CmmdEnum.CMD_TLD4;
                        break;
                    case PumpEnum.pump_5:
                        pumpCmd = CmmdEnum.CMD_TLD5;
                        break;
                    case PumpEnum.pump_6:
                        pumpCmd = CmmdEnum.CMD_TLD6;
                        break;
                    case PumpEnum.pump_7:
                        pumpCmd = CmmdEnum.CMD_TLD7;
                        break;
                    case PumpEnum.pump_8:
                        pumpCmd = CmmdEnum.CMD_TLD8;
                        break;
                    case PumpEnum.pump_9:
                        pumpCmd = CmmdEnum.CMD_TLD9;
                        break;
                    case PumpEnum.pump_10:
                        pumpCmd = CmmdEnum.CMD_TLD10;
                        break;
                    case PumpEnum.pump_11:
                        pumpCmd = CmmdEnum.CMD_TLD11;
                        break;
                    case PumpEnum.pump_12:
                        pumpCmd = CmmdEnum.CMD_TLD12;
                        break;
                }

                this.CombineCmd(mod, ReadWriteEnum.Read, pumpCmd, null);
            }
        }

        /// <summary>
        /// 读取指定模块所有pump的电流值
        /// </summary>
        public void Read_Current(ModuleEnum mod)
        {
            if (mod != ModuleEnum.MainCtrlBoard)
            {
                // Issues one request per pump: 12 normally and 24 on FPGA_P24 modules. Names are
                // built as pump_1, pump_2 and so on, so PumpEnum must define each of them or
                // Enum.Parse throws ArgumentException.
                int no = 12;
                if (IsFPGA_P24(mod))
                {
                    no = 24;
                }
                for (int i = 1; i <= no; i++)
                {
                    PumpEnum temMod = (PumpEnum)Enum.Parse(typeof(PumpEnum), "pump_" + (i));
                    this.Read_Current(mod, temMod);
                }
            }
        }

        /// <summary>
        /// 读取指定模块指定所有pump的温度值
        /// </summary>
        public void Read_Temp(ModuleEnum mod)
        {
            if (mod != ModuleEnum.MainCtrlBoard)
            {
                // Always makes twelve temperature reads, FPGA_P24 modules included, matching the
                // twelve codes the per-pump overload maps.
                for (int i = 1; i <= 12; i++)
                {
                    PumpEnum temMod = (PumpEnum)Enum.Parse(typeof(PumpEnum), "pump_" + (i));
                    this.Read_Temp(mod, temMod);
                }
            }
        }

        /// <summary>
        /// 读取所有模块所有pump的电流值
        /// </summary>
        public void Read_Current()
        {
            // Walks every ModuleEnum name and skips MainCtrlBoard and ALL, so each remaining
            // module gets its full run of 12 or 24 current requests.
            foreach (var m in Enum.GetNames(typeof(ModuleEnum)))
            {
                ModuleEnum mod = (ModuleEnum)Enum.Parse(typeof(ModuleEnum), m);
                if (mod != ModuleEnum.MainCtrlBoard && mod != ModuleEnum.ALL)
                {
                    this.Read_Current(mod);
                }
            }
        }

        /// <summary>
        /// 读取所有模块所有pump的温度值
        /// </summary>
        public void Read_Temp()
        {
            // Same walk as the current sweep, with twelve temperature requests per module.
            foreach (var m in Enum.GetNames(typeof(ModuleEnum)))
            {
                ModuleEnum mod = (ModuleEnum)Enum.Parse(typeof(ModuleEnum), m);
                if (mod != ModuleEnum.MainCtrlBoard && mod != ModuleEnum.ALL)
                {
                    this.Read_Temp(mod);
                }
            }
        }

        /// <summary>
        /// 读取指定模块仅pump9的温度值
        /// </summary>
        public void Read_Temp_Single(ModuleEnum mod)
        {
            if (mod != ModuleEnum.MainCtrlBoard)
            {
                // Requests only the CMD_TLD9 temperature, which is the code mapped to pump_9.
                this.Read_Temp(mod, PumpEnum.pump_9);
            }
        }

        public void Read_PumpT2(ModuleEnum mod)
        {
            if (mod != ModuleEnum.MainCtrlBoard)
            {
                // Requests only the CMD_TLD8 temperature, which is the code mapped to pump_8.
                this.Read_Temp(mod, PumpEnum.pump_8);
            }
        }
        #endregion
    }
}
