/*
 * Builds read and write requests for each module's alarm switches, its electric enable switches
 * and several main-board settings. Each request is gated on the module kind and on its firmware
 * version in dic_Ver_MCU before it is handed to CombineCmd. Switch writes are read-modify-write:
 * they start from the mask cached in dic_Module[mod], set or clear one enum bit, send the mask as
 * a low and a high byte, then store it back. A mask must therefore already be cached for a write
 * to send anything. Numeric thresholds are clamped, scaled where needed and split into the same
 * low/high byte pair. Main-board FPGA-side reads go through Send_MB_FPGA, which adds its own
 * version gate.
 */
using System.IO.Ports;
using System.Threading;

namespace DradaVan
{
    public partial class DradaVan
    {
        /// <summary>
        /// Dispatches the low-temperature threshold read by module family, testing main board, then
        /// FPGA, then G3 in that order. A module that matches none of them sends nothing.
        /// </summary>
        public void Read_Thr_LowTemp(ModuleEnum mod)
        {
            if (mod == ModuleEnum.MainCtrlBoard)
            {
                Read_MB_Thr_LowTemp(mod);
            }
            else if (IsFPGA(mod))
            {
                Read_FPGA_Thr_LowTemp(mod);
            }
            else if (IsG3(mod))
            {
                Read_G3_Thr_LowTemp(mod);
            }
        }

        /// <summary>
        /// Queues a read of the alarm switch mask only when the module's firmware supports it. chk
        /// stays false unless a branch below proves support, so a missing version entry or an
        /// unmatched machine type skips the read without notice.
        /// </summary>
        public void Read_Alarm_Switch(ModuleEnum mod)
        {
            bool chk = false;
            if (this.dic_Ver_MCU != null)
            {
                if (this.dic_Ver_MCU[mod] != null)
                {
                    // A new-format version is accepted for any module without a number check.
                    if (this.dic_Ver_MCU[mod].IsNewFormat())
                    {
                        chk = true;
                    }
                    else
                    {
                        if (mod == ModuleEnum.MainCtrlBoard)
                        {
                            // On the main board the version must pass Is_Version_Valid with the
                            // pair (6, 19).
                            if (Is_Version_Valid(this.dic_Ver_MCU[mod], 6, 19))
                            {
                                chk = true;
                            }
                        }
                        else if (IsG3_45W(mod))
                        {
                            // G3 45W modules are accepted whatever their version number.
                            chk = true;
                        }
                        else
                        {
                            // By De Morgan this reads as mod == ALL, or a QBH1 module, or a QBH2
                            // module. That group is checked against the (0, x) pairs below, and
                            // every other module against the (6, x) pairs.
                            if (!(mod != ModuleEnum.ALL && !IsMFMC_DW_QBH1(mod)) ||
                                IsMFMC_DW_QBH2(mod))
                            {
                                // Only the P12 and P24 FPGA machine types can pass; any other
                                // machine type leaves chk false.
                                if (this.dic_MachineType[mod] != null)
                                {
                                    if (IsFPGA_P12(mod))
                                    {
                                        // In this group P12 needs the pair (0, 17) and P24 needs
                                        // (0, 10).
                                        if (Is_Version_Valid(this.dic_Ver_MCU[mod], 0, 17))
                                        {
                                            chk = true;
                                        }
                                    }
                                    else if (IsFPGA_P24(mod))
                                    {
                                        if (Is_Version_Valid(this.dic_Ver_MCU[mod], 0, 10))
                                        {
                                            chk = true;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Outside the QBH group the same two machine types are checked
                                // against (6, 17) and (6, 10) instead.
                                if (this.dic_MachineType[mod] != null)
                                {
                                    if (IsFPGA_P12(mod))
                                    {
                                        if (Is_Version_Valid(this.dic_Ver_MCU[mod], 6, 17))
                                        {
                                            chk = true;
                                        }
                                    }
                                    else if (IsFPGA_P24(mod))
                                    {
                                        if (Is_Version_Valid(this.dic_Ver_MCU[mod], 6, 10))
                                        {
                                            chk = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            if (chk)
            {
                // The read carries no payload. The reply handling is outside this method.
                this.CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_Alarm_Switch, null);
            }
        }

        /// <summary>
        /// Sets or clears one bit in the module's cached alarm mask and writes the whole mask back.
        /// It returns at once when no mask is cached, so nothing is sent until a value has been
        /// stored in dic_Module[mod].alarm_Switch.
        /// </summary>
        void Write_Alarm_Switch(ModuleEnum mod, Alarm_Switch_Enum bit_Switch, bool isOn)
        {
            if (this.dic_Module[mod].alarm_Switch == null)
            {
                return;
            }

            int switch_status = this.dic_Module[mod].alarm_Switch.Value;
            if (isOn)
            {
                // OR sets only the chosen bit and keeps the other cached bits. For example, mask
                // 0x0005 with bit 0x0100 becomes 0x0105.
                switch_status = switch_status | (int)bit_Switch;
            }
            else
            {
                // AND with the complement clears only this bit. For example, 0x0105 with bit
                // 0x0004 becomes 0x0101.
                switch_status = switch_status & ~(int)bit_Switch;
            }

            // Low byte first, then high byte: 0x0105 goes out as L = 0x05, H = 0x01.
            byte L = (byte)switch_status;
            byte H = (byte)(switch_status / 256);

            this.CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_Alarm_Switch, L, H);
            // The cache is updated after CombineCmd returns, so later bit writes build on this
            // mask without reading the device again.
            this.dic_Module[mod].alarm_Switch = switch_status;
            // Blocks the calling thread for 100 ms after each switch write, which paces a series
            // of wrapper calls.
            Thread.Sleep(100);
        }

        /// <summary>
        /// Main-board-only wrapper; other modules return without sending. The Dew and MB_CPST
        /// wrappers below use the same test.
        /// </summary>
        public void Write_Alarm_Switch_WBT(ModuleEnum mod, bool isOn)
        {
            if (mod != ModuleEnum.MainCtrlBoard)
            {
                return;
            }

            Write_Alarm_Switch(mod, Alarm_Switch_Enum.bit_MB_WBT, isOn);
        }
        public void Write_Alarm_Switch_Dew(ModuleEnum mod, bool isOn)
        {
            if (mod != ModuleEnum.MainCtrlBoard)
            {
                return;
            }

            Write_Alarm_Switch(mod, Alarm_Switch_Enum.bit_MB_Dew, isOn);
        }

        public void Write_Alarm_Switch_MB_CPST(ModuleEnum mod, bool isOn)
        {
            if (mod != ModuleEnum.MainCtrlBoard)
            {
                return;
            }

            // Available_CPST_MB returns a nullable bool, and both null and false skip the write.
            bool? bOk = Available_CPST_MB(mod);
            if (bOk == true)
            {
                Write_Alarm_Switch(mod, Alarm_Switch_Enum.bit_MB_CPST, isOn);
            }
        }
        /// <summary>
        /// The main board uses bit_MB_LowTemp and every other module uses bit_LowTemp.
        /// </summary>
        public void Write_Alarm_Switch_LowTemp(ModuleEnum mod, bool isOn)
        {
            if (mod == ModuleEnum.MainCtrlBoard)
            {
                Write_Alarm_Switch(mod, Alarm_Switch_Enum.bit_MB_LowTemp, isOn);
            }
            else
            {
                Write_Alarm_Switch(mod, Alarm_Switch_Enum.bit_LowTemp, isOn);
            }
        }
        /// <summary>
        /// Uses the same ALL-or-QBH1-or-QBH2 test as Read_Alarm_Switch. Within that group the QBH
        /// temperature alarm uses the bit_MB_WBT position.
        /// </summary>
        public void Write_Alarm_Switch_QBHT(ModuleEnum mod, bool isOn)
        {
            if (!(mod != ModuleEnum.ALL && !IsMFMC_DW_QBH1(mod)) ||
                IsMFMC_DW_QBH2(mod))
            {
                Write_Alarm_Switch(mod, Alarm_Switch_Enum.bit_MB_WBT, isOn);
            }
        }
        /// <summary>
        /// Has no module check and writes the bit_MB_Dew position for whatever module is given.
        /// </summary>
        public void Write_Alarm_Switch_EWBT(ModuleEnum mod, bool isOn)
        {
            Write_Alarm_Switch(mod, Alarm_Switch_Enum.bit_MB_Dew, isOn);
        }


        /// <summary>
        /// Uses the bit_MB_LowTemp position, with no module check.
        /// </summary>
        public void Write_Alarm_Switch_PumpT_Second(ModuleEnum mod, bool isOn)
        {
            Write_Alarm_Switch(mod, Alarm_Switch_Enum.bit_MB_LowTemp, isOn);
        }

        /// <summary>
        /// CPST1 maps to bit_MB_CombinerT and CPST2 to bit_MB_CPST. Unlike
        /// Write_Alarm_Switch_MB_CPST, neither checks the module or CPST availability.
        /// </summary>
        public void Write_Alarm_Switch_CPST1(ModuleEnum mod, bool isOn)
        {
            Write_Alarm_Switch(mod, Alarm_Switch_Enum.bit_MB_CombinerT, isOn);
        }
        public void Write_Alarm_Switch_CPST2(ModuleEnum mod, bool isOn)
        {
            Write_Alarm_Switch(mod, Alarm_Switch_Enum.bit_MB_CPST, isOn);
        }
        /// <summary>
        /// WBT_First and WBT_Second each have their own bit and no module check.
        /// </summary>
        public void Write_Alarm_Switch_WBT_First(ModuleEnum mod, bool isOn)
        {
            Write_Alarm_Switch(mod, Alarm_Switch_Enum.bit_WBT_First, isOn);
        }
        public void Write_Alarm_Switch_WBT_Second(ModuleEnum mod, bool isOn)
        {
            Write_Alarm_Switch(mod, Alarm_Switch_Enum.bit_WBT_Second, isOn);
        }
        /// <summary>
        /// The main board uses bit_MB_CombinerT and other modules use bit_CombinerT.
        /// </summary>
        public void Write_Alarm_Switch_CombinerT(ModuleEnum mod, bool isOn)
        {
            if (mod == ModuleEnum.MainCtrlBoard)
            {
                Write_Alarm_Switch(mod, Alarm_Switch_Enum.bit_MB_CombinerT, isOn);
            }
            else
            {
                Write_Alarm_Switch(mod, Alarm_Switch_Enum.bit_CombinerT, isOn);
            }
        }


        /// <summary>
        /// Queues a read of the electric enable mask, which is sent under the CMD_Pout_915nm
        /// command code, when the firmware allows it. chk starts false and only the branches below
        /// set it.
        /// </summary>
        public void Read_Electric_Enable_Switch(ModuleEnum mod)
        {
            bool chk = false;
            if (this.dic_Ver_MCU != null)
            {
                if (this.dic_Ver_MCU[mod] != null)
                {
                    if (mod == ModuleEnum.MainCtrlBoard)
                    {
                        // The main board needs Is_Version_Valid with the pair (9, 21).
                        if (Is_Version_Valid(this.dic_Ver_MCU[mod], 9, 21))
                        {
                            chk = true;
                        }
                    }
                    else
                    {
                        // Outside the main board, only this ALL-or-QBH1-or-QBH2 group can set chk.
                        if (!(mod != ModuleEnum.ALL && !IsMFMC_DW_QBH1(mod)) ||
                            IsMFMC_DW_QBH2(mod))
                        {
                            if (this.dic_MachineType[mod] != null)
                            {
                                // A new-format version is accepted here only after the machine
                                // type entry has been found non-null.
                                if (this.dic_Ver_MCU[mod].IsNewFormat())
                                {
                                    chk = true;
                                }
                                else
                                {
                                    if (IsFPGA_P12(mod))
                                    {
                                        // P12 needs (0, 27) and P24 needs (0, 6).
                                        if (Is_Version_Valid(this.dic_Ver_MCU[mod], 0, 27))
                                        {
                                            chk = true;
                                        }
                                    }
                                    else if (IsFPGA_P24(mod))
                                    {
                                        if (Is_Version_Valid(this.dic_Ver_MCU[mod], 0, 6))
                                        {
                                            chk = true;
                                        }
                                    }
                                    else
                                    {
                                        // Other machine types pass either the five-argument check
                                        // on (6, 10, 6, int.MaxValue) or the pair (7, 3).
                                        if (Is_Version_Valid(this.dic_Ver_MCU[mod], 6, 10, 6, int.MaxValue))
                                        {
                                            chk = true;
                                        }
                                        else if(Is_Version_Valid(this.dic_Ver_MCU[mod], 7, 3))
                                        {
                                            chk = true;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (this.dic_MachineType[mod] != null)
                            {
                                if (IsFPGA_P12(mod))
                                {
                                }
                                else if (IsFPGA_P24(mod))
                                {
                                }
                            }
                        }
                    }
                }
            }

            if (chk)
            {
                this.CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_Pout_915nm, null);
            }
        }

        /// <summary>
        /// Uses the same read-modify-write pattern as Write_Alarm_Switch, applied to the cached
        /// electric enable mask and sent with CMD_Pout_915nm. With no cached mask nothing is sent,
        /// and each write is followed by a 100 ms pause.
        /// </summary>
        void Write_Electric_Enable_Switch(ModuleEnum mod, Electric_Enable_Switch_Enum bit_Switch, bool isOn)
        {
            if (this.dic_Module[mod].electric_Enable_Switch == null)
            {
                return;
            }

            int switch_status = this.dic_Module[mod].electric_Enable_Switch.Value;
            if (isOn)
            {
                switch_status = switch_status | (int)bit_Switch;
            }
            else
            {
                switch_status = switch_status & ~(int)bit_Switch;
            }

            // For example, mask 0x0203 goes out as L = 0x03, H = 0x02.
            byte L = (byte)switch_status;
            byte H = (byte)(switch_status / 256);

            this.CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_Pout_915nm, L, H);
            this.dic_Module[mod].electric_Enable_Switch = switch_status;
            Thread.Sleep(100);
        }

        /// <summary>
        /// Each wrapper below limits which module may change which bit. A module that fails the
        /// test is skipped without notice.
        /// </summary>
        public void Write_Electric_Enable_Switch_QBH_Install(ModuleEnum mod, bool isOn)
        {
            if (!(mod != ModuleEnum.ALL && !IsMFMC_DW_QBH1(mod)) ||
                IsMFMC_DW_QBH2(mod))
            {
                Write_Electric_Enable_Switch(mod, Electric_Enable_Switch_Enum.bit_QBH_Install, isOn);
            }
        }
        /// <summary>
        /// Only the main board may change bit_Lock2.
        /// </summary>
        public void Write_Electric_Enable_Switch_Lock2(ModuleEnum mod, bool isOn)
        {
            if (mod != ModuleEnum.MainCtrlBoard)
            {
                return;
            }

            Write_Electric_Enable_Switch(mod, Electric_Enable_Switch_Enum.bit_Lock2, isOn);
        }

        public void Write_Electric_Enable_Switch_Lock(ModuleEnum mod, bool isOn)
        {
            // Only ModuleEnum.ALL may change bit_Lock; the OWBT, WaterFlow and LowTemp wrappers
            // below follow the same rule.
            if (mod != ModuleEnum.ALL)
            {
                return;
            }

            Write_Electric_Enable_Switch(mod, Electric_Enable_Switch_Enum.bit_Lock, isOn);
        }

        public void Write_Electric_Enable_Switch_OWBT(ModuleEnum mod, bool isOn)
        {
            if (mod != ModuleEnum.ALL)
            {
                return;
            }

            Write_Electric_Enable_Switch(mod, Electric_Enable_Switch_Enum.bit_OWBT, isOn);
        }

        public void Write_Electric_Enable_Switch_EWBT(ModuleEnum mod, bool isOn)
        {
            // G3 45W modules are rejected first, then anything other than ALL.
            if (IsG3_45W(mod))
            {
                return;
            }

            if (mod != ModuleEnum.ALL)
            {
                return;
            }

            Write_Electric_Enable_Switch(mod, Electric_Enable_Switch_Enum.bit_EWBT, isOn);
        }

        public void Write_Electric_Enable_Switch_WaterFlow(ModuleEnum mod, bool isOn)
        {
            if (mod != ModuleEnum.ALL)
            {
                return;
            }

            Write_Electric_Enable_Switch(mod, Electric_Enable_Switch_Enum.bit_WaterFlow, isOn);
        }

        public void Write_Electric_Enable_Switch_LowTemp(ModuleEnum mod, bool isOn)
        {
            if (mod != ModuleEnum.ALL)
            {
                return;
            }

            Write_Electric_Enable_Switch(mod, Electric_Enable_Switch_Enum.bit_LowTemp, isOn);
        }

        public void Write_Electric_Enable_Switch_Dew(ModuleEnum mod, bool isOn)
        {
            // Needs both mod == ALL and IsG3_25W(mod) before bit_Dew is written.
            if (mod != ModuleEnum.ALL)
            {
                return;
            }

            if (IsG3_25W(mod))
            {
                Write_Electric_Enable_Switch(mod, Electric_Enable_Switch_Enum.bit_Dew, isOn);
            }
        }

        public void Write_Electric_Enable_Switch_PumpT(ModuleEnum mod, bool isOn)
        {
            // Only G3 45W modules may change bit_PumpT.
            if (IsG3_45W(mod))
            {
                Write_Electric_Enable_Switch(mod, Electric_Enable_Switch_Enum.bit_PumpT, isOn);
            }
        }

        #region 版本判断

        /// <summary>
        /// Returns true only for a module that is neither the main board nor FPGA and whose version
        /// entry passes Is_Version_Valid with both bound pairs. A null version entry gives false.
        /// </summary>
        public bool G3_Version_Enable(ModuleEnum mod, int Ver_Major_Left, int Ver_Minor_Left, int Ver_Major_Right, int Ver_Minor_Right)
        {
            bool chk = false;
            if (mod != ModuleEnum.MainCtrlBoard)
            {
                if (!IsFPGA(mod))
                {
                    if (this.dic_Ver_MCU[mod] != null)
                    {
                        if (Is_Version_Valid(this.dic_Ver_MCU[mod], Ver_Major_Left, Ver_Minor_Left, Ver_Major_Right, Ver_Minor_Right))
                        {
                            chk = true;
                        }
                    }
                }
            }

            return chk;
        }

        /// <summary>
        /// Counterpart for the main board alone. Ver_Minor_Right defaults to int.MaxValue, which
        /// the callers below also pass explicitly.
        /// </summary>
        public bool MB_Version_Enable(ModuleEnum mod, int Ver_Major_Left, int Ver_Minor_Left, int Ver_Major_Right, int Ver_Minor_Right = int.MaxValue)
        {
            bool chk = false;
            if (mod == ModuleEnum.MainCtrlBoard)
            {
                if (this.dic_Ver_MCU[mod] != null)
                {
                    if (Is_Version_Valid(this.dic_Ver_MCU[mod], Ver_Major_Left, Ver_Minor_Left, Ver_Major_Right, Ver_Minor_Right))
                    {
                        chk = true;
                    }
                }
            }

            return chk;
        }


        #endregion

        /// <summary>
        /// The maintenance methods accept the main board when its version passes any of the five
        /// windows listed, or when IsMFMC_35W holds. The first window starts at (6, 30) here and at
        /// (6, 31) for the coupler threshold further down.
        /// </summary>
        public void Read_MB_Regular_Maintenance_Interval(ModuleEnum mod)
        {
            // MB_Version_Enable() 不包含 IsMFMC_35W
            if (MB_Version_Enable(mod, 6, 30, 6, int.MaxValue) ||
                MB_Version_Enable(mod, 7, 4, 7, int.MaxValue) ||
                MB_Version_Enable(mod, 9, 0, 9, int.MaxValue) ||
                MB_Version_Enable(mod, 10, 1, 10, int.MaxValue) ||
                MB_Version_Enable(mod, 11, 0, 11, int.MaxValue) ||
                IsMFMC_35W(mod))
            {
                this.CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_MB_Regular_Maintenance_Interval, null);
            }
        }

        public void Write_MB_Regular_Maintenance_Interval(ModuleEnum mod, int value)
        {
            // MB_Version_Enable() 不包含 IsMFMC_35W
            if (MB_Version_Enable(mod, 6, 30, 6, int.MaxValue) ||
                MB_Version_Enable(mod, 7, 4, 7, int.MaxValue) ||
                MB_Version_Enable(mod, 9, 0, 9, int.MaxValue) ||
                MB_Version_Enable(mod, 10, 1, 10, int.MaxValue) ||
                MB_Version_Enable(mod, 11, 0, 11, int.MaxValue) ||
                IsMFMC_35W(mod))
            {
                // The interval is clamped to 1..65535 so it fits two bytes. For example, 300 is
                // sent as L = 44, H = 1, and 0 or a negative value becomes 1.
                const int MIN_value = 1;
                const int MAX_value = ushort.MaxValue;
                if (value > MAX_value)
                {
                    value = MAX_value;
                }
                else if (value < MIN_value)
                {
                    value = MIN_value;
                }

                byte L = (byte)value;
                byte H = (byte)(value / 256);

                this.CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_MB_Regular_Maintenance_Interval, L, H);
            }
        }

        public void Read_MB_Regular_Maintenance_Flag(ModuleEnum mod)
        {
            // MB_Version_Enable() 不包含 IsMFMC_35W
            if (MB_Version_Enable(mod, 6, 30, 6, int.MaxValue) ||
                MB_Version_Enable(mod, 7, 4, 7, int.MaxValue) ||
                MB_Version_Enable(mod, 9, 0, 9, int.MaxValue) ||
                MB_Version_Enable(mod, 10, 1, 10, int.MaxValue) ||
                MB_Version_Enable(mod, 11, 0, 11, int.MaxValue) ||
                IsMFMC_35W(mod))
            {
                // Reads the maintenance flag under the CMD_EX_Pwr_Display_Calibration command
                // code, with no payload.
                this.CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_EX_Pwr_Display_Calibration, null);
            }
        }

        public void Write_MB_Regular_Maintenance_Flag_Clear(ModuleEnum mod)
        {
            // MB_Version_Enable() 不包含 IsMFMC_35W
            if (MB_Version_Enable(mod, 6, 30, 6, int.MaxValue) ||
                MB_Version_Enable(mod, 7, 4, 7, int.MaxValue) ||
                MB_Version_Enable(mod, 9, 0, 9, int.MaxValue) ||
                MB_Version_Enable(mod, 10, 1, 10, int.MaxValue) ||
                MB_Version_Enable(mod, 11, 0, 11, int.MaxValue) ||
                IsMFMC_35W(mod))
            {
                // Clearing sends a single zero byte with the same command code that the flag read
                // uses.
                byte[] data = new byte[1];
                data[0] = 0;
                this.CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_EX_Pwr_Display_Calibration, data);
            }
        }

        public void Read_MB_Thr_LowTemp(ModuleEnum mod)
        {
            // Sends the read only when Is_Func_Valid_LowTemp passes for this module.
            if (Is_Func_Valid_LowTemp(mod))
            {
                this.CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_ILD7, null);
            }
        }

        public void Write_MB_Thr_LowTemp(ModuleEnum mod, double value) // ILD7
        {
            if (Is_Func_Valid_LowTemp(mod))
            {
                // The threshold is clamped to 0..30, then multiplied by 100 and rounded through
                // ALG.Round before splitting. For example, 12.5 becomes 1250 and goes out with
                // high byte 4.
                const double MIN_value = 0;
                const double MAX_value = 30;

                if (value > MAX_value)
                {
                    value = MAX_value;
                }
                else if (value < MIN_value)
                {
                    value = MIN_value;
                }

                double shift = ALG.Round(value * 100);
                byte L = (byte)shift;
                byte H = (byte)(shift / 256);

                this.CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_ILD7, L, H);
            }
        }

        public void Read_MB_CouplerT_Thr(ModuleEnum mod)
        {
            // MB_Version_Enable() 不包含 IsMFMC_35W
            if (MB_Version_Enable(mod, 6, 31, 6, int.MaxValue) ||
                MB_Version_Enable(mod, 7, 4, 7, int.MaxValue) ||
                MB_Version_Enable(mod, 9, 0, 9, int.MaxValue) ||
                MB_Version_Enable(mod, 10, 1, 10, int.MaxValue) ||
                MB_Version_Enable(mod, 11, 0, 11, int.MaxValue) ||
                IsMFMC_35W(mod))
            {
                this.CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_3000B_CouplerT_Thr, null);
            }
        }
        public void Write_MB_CouplerT_Thr(ModuleEnum mod, double value)
        {
            // MB_Version_Enable() 不包含 IsMFMC_35W
            if (MB_Version_Enable(mod, 6, 31, 6, int.MaxValue) ||
                MB_Version_Enable(mod, 7, 4, 7, int.MaxValue) ||
                MB_Version_Enable(mod, 9, 0, 9, int.MaxValue) ||
                MB_Version_Enable(mod, 10, 1, 10, int.MaxValue) ||
                MB_Version_Enable(mod, 11, 0, 11, int.MaxValue) ||
                IsMFMC_35W(mod))
            {
                // A negative threshold becomes 0 before the same ×100 scaling. For example, 45.2
                // is sent as 4520 split into low and high byte.
                if (value < 0)
                {
                    value = 0;
                }

                double shift = ALG.Round(value * 100);
                byte L = (byte)shift;
                byte H = (byte)(shift / 256);
                this.CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_3000B_CouplerT_Thr, L, H);
            }
        }

        #region CpsT

        public void Read_MB_CpsT_Thr(ModuleEnum mod)
        {
            // Sends the read only when Available_CPST_MB returns true; null counts as unavailable.
            bool? bOk = Available_CPST_MB(mod);
            if (bOk == true)
            {
                this.CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_3000B_CpsT_Thr, null);
            }
        }

        public void Write_MB_CpsT_Thr(ModuleEnum mod, double value) // 值
        {
            bool? bOk = Available_CPST_MB(mod);
            if (bOk == true)
            {
                // Uses the same clamp-at-zero and ×100 rounding as the coupler threshold.
                if (value < 0)
                {
                    value = 0;
                }

                double shift = ALG.Round(value * 100);
                byte L = (byte)shift;
                byte H = (byte)(shift / 256);
                this.CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_3000B_CpsT_Thr, L, H);
            }
        }

        #endregion

        #region MB FPGA

        /// <summary>
        /// Shared gate for main-board FPGA commands. It forwards rw, cmd and data to CombineCmd
        /// only for the main board, and only when its version is new-format or passes
        /// Is_Version_Valid with (10, 1). Anything else is dropped without notice.
        /// </summary>
        void Send_MB_FPGA(ModuleEnum mod, ReadWriteEnum rw, CmmdEnum cmd, params byte[] data)
        {
            if (mod == ModuleEnum.MainCtrlBoard)
            {
                if (this.dic_Ver_MCU[mod] != null)
                {
                    if (this.dic_Ver_MCU[mod].IsNewFormat() ||
                        Is_Version_Valid(this.dic_Ver_MCU[mod], 10, 1))
                    {
                        this.CombineCmd(mod, rw, cmd, data);
                    }
                }
            }
        }

        public void Read_MB_FPGA_Ver(ModuleEnum mod)
        {
            // The FPGA version read is sent with the CMD_Pump_Select command code and no payload.
            Send_MB_FPGA(mod, ReadWriteEnum.Read, CmmdEnum.CMD_Pump_Select, null);
        }

        public void Read_MB_PD_Gain(ModuleEnum mod)
        {
            // Reads gains 1 through 10 in ascending order, one command each, and each read passes
            // through the FPGA gate.
            for (int i = 1; i <= 10; i++)
            {
                Read_MB_PD_Gain(mod, i);
            }
        }

        public void Read_MB_PD_Gain(ModuleEnum mod, int pdNum)
        {
            // The command codes are consecutive enum values starting at CMD_MB_PD1_Gain, so pdNum
            // 3 maps to CMD_MB_PD1_Gain + 2.
            CmmdEnum cmd = (CmmdEnum)((int)CmmdEnum.CMD_MB_PD1_Gain + (pdNum - 1));
            Send_MB_FPGA(mod, ReadWriteEnum.Read, cmd, null);
        }

        public void Write_MB_PD_Gain(ModuleEnum mod, int pdNum, int value) // 值
        {
            // Only pdNum 1..10 is sent, and the gain is cast to a single byte before it goes
            // through the FPGA gate.
            if (pdNum >= 1 && pdNum <= 10)
            {
                CmmdEnum cmd = (CmmdEnum)((int)CmmdEnum.CMD_MB_PD1_Gain + (pdNum - 1));
                Send_MB_FPGA(mod, ReadWriteEnum.Write, cmd, (byte)value);
            }
        }

        public void Read_MB_PD(ModuleEnum mod)
        {
            // Requests seven PD readings, each mapped to its command by the switch below.
            for (int i = 1; i <= 7; i++)
            {
                Read_MB_PD(mod, i);
            }
        }

        void Read_MB_PD(ModuleEnum mod, int pdNum)
        {
            CmmdEnum cmd;
            // Each PD number has its own command; numbers outside 1..7 return without sending.
            switch (pdNum)
            {
                case 1:
                    cmd = CmmdEnum.CMD_Drive1_Power_43V;
                    break;
                case 2:
                    cmd = CmmdEnum.CMD_Drive2_Power_43V;
                    break;
                case 3:
                    cmd = CmmdEnum.CMD_Drive3_Power_43V;
                    break;
                case 4:
                    cmd = CmmdEnum.CMD_Drive4_Power_43V;
                    break;
                case 5:
                    cmd = CmmdEnum.CMD_MB_PD5;
                    break;
                case 6:
                    cmd = CmmdEnum.CMD_K;
                    break;
                case 7:
                    cmd = CmmdEnum.CMD_MB_PD7;
                    break;
                default:
                    return;
            }
            Send_MB_FPGA(mod, ReadWriteEnum.Read, cmd, null);
        }

        public void Read_MB_Light_Leak_Enable_Time(ModuleEnum mod)
        {
            // IsMFMC_10K_MFSC takes no module argument, so that half of the test does not depend
            // on mod.
            if (IsMFMC_10K_MFSC() || IsMFMC_35W_10000_ECAT(mod))
            {
                this.CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_ILD8, null);
            }
        }

        public void Write_MB_Light_Leak_Enable_Time(ModuleEnum mod, bool enable, double value)
        {
            if (IsMFMC_10K_MFSC() || IsMFMC_35W_10000_ECAT(mod))
            {
                // The payload is three bytes: an enable marker (0xAA for enable, 0x55 for
                // disable), then the time as low and high byte.
                byte[] data = new byte[3];
                if (enable)
                {
                    data[0] = 0xAA;
                }
                else
                {
                    data[0] = 0x55;
                }

                // The time is clamped to 1..1000 before splitting; a fractional value is truncated
                // by the byte casts.
                const int MIN_value = 1;
                const int MAX_value = 1000;
                if (value < MIN_value)
                {
                    value = MIN_value;
                }
                else if (value > MAX_value)
                {
                    value = MAX_value;
                }

                byte L = (byte)value;
                byte H = (byte)(value / 256);
                data[1] = L;
                data[2] = H;

                this.CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_ILD8, data);
            }
        }

        public void Read_MB_Light_Leak_RefVolt(ModuleEnum mod)
        {
            if (IsMFMC_10K_MFSC() || IsMFMC_35W_10000_ECAT(mod))
            {
                this.CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_ILD9, null);
            }
        }

        public void Write_MB_Light_Leak_RefVolt(ModuleEnum mod, double value)
        {
            if (IsMFMC_10K_MFSC() || IsMFMC_35W_10000_ECAT(mod))
            {
                // The reference voltage is clamped to 0..5000 before it is split into low and high
                // byte.
                const int MIN_value = 0;
                const int MAX_value = 5000;
                if (value < MIN_value)
                {
                    value = MIN_value;
                }
                else if (value > MAX_value)
                {
                    value = MAX_value;
                }

                byte L = (byte)value;
                byte H = (byte)(value / 256);

                this.CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_ILD9, L, H);
            }
        }

        public void Read_MB_Signal_Source(ModuleEnum mod)
        {
            if (MB_Version_Enable(mod, 9, 0, 9, int.MaxValue) ||
                MB_Version_Enable(mod, 10, 1, 10, int.MaxValue) ||
                MB_Version_Enable(mod, 11, 0, 11, int.MaxValue) ||
                IsMFMC_35W(mod))
            {
                this.CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_MB_Signal_Source, null);
            }
        }

        public void Write_MB_Signal_Source(ModuleEnum mod, bool inner_Power, bool inner_PWM, bool inner_Enable)
        {
            // The source flags are packed as bit 0 for power, bit 1 for PWM and bit 2 for enable.
            // For example, inner power plus inner enable gives 5. The packing happens before the
            // version gate, so a rejected call packs flags and sends nothing.
            byte value = 0;
            if (inner_Power)
            {
                value += 0x1;
            }
            if (inner_PWM)
            {
                value += 0x2;
            }
            if (inner_Enable)
            {
                value += 0x4;
            }

            // The gate accepts main-board windows from major 9 upward, or IsMFMC_35W; the
            // signal-source read and the wave-program status read use the same test.
            if (MB_Version_Enable(mod, 9, 0, 9, int.MaxValue) ||
                MB_Version_Enable(mod, 10, 1, 10, int.MaxValue) ||
                MB_Version_Enable(mod, 11, 0, 11, int.MaxValue) ||
                IsMFMC_35W(mod))
            {
                this.CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_MB_Signal_Source, value);
            }
        }

        public void Read_MB_WaveProgram_Statue(ModuleEnum mod)
        {
            if (MB_Version_Enable(mod, 9, 0, 9, int.MaxValue) ||
                MB_Version_Enable(mod, 10, 1, 10, int.MaxValue) ||
                MB_Version_Enable(mod, 11, 0, 11, int.MaxValue) ||
                IsMFMC_35W(mod))
            {
                // The status read goes out with no payload.
                this.CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_MB_WaveProgram_Statue, null);
            }
        }

        #endregion
    }
}
