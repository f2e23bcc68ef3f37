/*
 * Builds read and write requests for a module and passes each one to CombineCmd, which takes the
 * module, the direction, a command code and an optional payload. The wave-program methods send
 * only when one of four firmware-version checks passes. The 3000B methods go through Send_3000B,
 * which drops any request for the main control board or for a module that IsFPGA rejects. Write
 * methods clamp or reject the value, then scale it and send it as one byte or as two bytes with
 * the low byte first. The two voltage-reference writers check each other through Bwd_Ref and
 * Bwd_no_load_Volt in dic_Module and store what they send there.
 */
using System.Threading;

namespace DradaVan
{
    public partial class DradaVan
    {
        /// <summary>
        /// Every wave-program method uses the same gate: MB_Version_Enable for versions 9, 10 and
        /// 11, or IsMFMC_35W. If none of these passes, the method sends nothing and reports nothing
        /// to the caller.
        /// </summary>
        public void Write_MB_WaveProgram_Run(ModuleEnum mod)
        {
            if (MB_Version_Enable(mod, 9, 0, 9, int.MaxValue) || MB_Version_Enable(mod, 10, 1, 10, int.MaxValue) || MB_Version_Enable(mod, 11, 0, 11, int.MaxValue) || IsMFMC_35W(mod))
            {
                // Run and Stop use the same command code. 0xAA starts the program here, and
                // Write_MB_WaveProgram_Stop sends 0x55.
                CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_MB_WaveProgram_Statue, new byte[] { 0xAA });
            }
        }

        public void Write_MB_WaveProgram_Stop(ModuleEnum mod)
        {
            if (MB_Version_Enable(mod, 9, 0, 9, int.MaxValue) || MB_Version_Enable(mod, 10, 1, 10, int.MaxValue) || MB_Version_Enable(mod, 11, 0, 11, int.MaxValue) || IsMFMC_35W(mod))
            {
                CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_MB_WaveProgram_Statue, new byte[] { 0x55 });
            }
        }

        public void Read_MB_WaveProgram_No(ModuleEnum mod)
        {
            if (MB_Version_Enable(mod, 9, 0, 9, int.MaxValue) || MB_Version_Enable(mod, 10, 1, 10, int.MaxValue) || MB_Version_Enable(mod, 11, 0, 11, int.MaxValue) || IsMFMC_35W(mod))
            {
                // A read request carries no payload, so it passes null.
                CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_MB_WaveProgram_No, null);
            }
        }

        public void Write_MB_WaveProgram_No(ModuleEnum mod, byte no)
        {
            if (MB_Version_Enable(mod, 9, 0, 9, int.MaxValue) || MB_Version_Enable(mod, 10, 1, 10, int.MaxValue) || MB_Version_Enable(mod, 11, 0, 11, int.MaxValue) || IsMFMC_35W(mod))
            {
                // The program number is limited to 0..0x1F (31), or to 0..0x7F (127) when bWaveNew
                // is set. For example, no = 50 is sent as 31 when bWaveNew is false and as 50 when
                // it is true.
                byte x = 0x00;

                byte ad = 0x1f;

                if (bWaveNew) ad = 0x7f;

                if (no < x)
                {
                    no = x;
                }
                else if (no > ad)
                {
                    no = ad;
                }

                CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_MB_WaveProgram_No, new byte[] { no });
            }
        }

        public void Read_MB_WaveProgram_Param(ModuleEnum mod)
        {
            if (MB_Version_Enable(mod, 9, 0, 9, int.MaxValue) || MB_Version_Enable(mod, 10, 1, 10, int.MaxValue) || MB_Version_Enable(mod, 11, 0, 11, int.MaxValue) || IsMFMC_35W(mod))
            {
                CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_MB_WaveProgram_Param, null);
                // After CombineCmd returns, the calling thread blocks for 90 ms. No other read in
                // this file waits like this.
                Thread.Sleep(90);
            }
        }
        public void Read_MB_WaveProgram_Save(ModuleEnum mod)
        {
            if (MB_Version_Enable(mod, 9, 0, 9, int.MaxValue) || MB_Version_Enable(mod, 10, 1, 10, int.MaxValue)|| MB_Version_Enable(mod, 11, 0, 11, int.MaxValue)|| IsMFMC_35W(mod))
            {
                CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_MB_WaveProgram_Save, null);
            }
        }
        public void Write_MB_WaveProgram_Save(ModuleEnum mod)
        {
            if (MB_Version_Enable(mod, 9, 0, 9, int.MaxValue) || MB_Version_Enable(mod, 10, 1, 10, int.MaxValue) || MB_Version_Enable(mod, 11, 0, 11, int.MaxValue) || IsMFMC_35W(mod))
            {
                // Writing 0xAA to the save command saves the wave program.
                // Write_MB_WaveProgram_Read below sends 0x55 to the same command.
                CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_MB_WaveProgram_Save, new byte[] { 0xAA });
            }
        }

        public void Write_MB_WaveProgram_Read(ModuleEnum mod)
        {
            if (MB_Version_Enable(mod, 9, 0, 9, int.MaxValue) || MB_Version_Enable(mod, 10, 1, 10, int.MaxValue) || MB_Version_Enable(mod, 11, 0, 11, int.MaxValue) || IsMFMC_35W(mod))
            {
                // Despite the method name, this sends CMD_MB_WaveProgram_Save, not a read command.
                // The only thing that sets it apart from Write_MB_WaveProgram_Save is the 0x55
                // payload.
                CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_MB_WaveProgram_Save, new byte[] { 0x55 });
            }
        }

        /// <summary>
        /// Every 3000B method passes through this one gate. It checks the main control board first
        /// and returns before IsFPGA is called for it.
        /// </summary>
        private void Send_3000B(ModuleEnum mod, ReadWriteEnum rw, CmmdEnum cmd, byte[] data)
        {
            if (mod == ModuleEnum.MainCtrlBoard) { return; }
            if (!IsFPGA(mod)) { return; }
            CombineCmd(mod, rw, cmd, data);
        }

        public void Read_3000B_All(ModuleEnum mod) =>
            Send_3000B(mod, ReadWriteEnum.Read, CmmdEnum.CMD_All, null);

        public void Read_Register_State(ModuleEnum mod) =>
            Send_3000B(mod, ReadWriteEnum.Read, CmmdEnum.CMD_3000B_Register_State, null);

        /// <summary>
        /// The ready flag is read with the command code named CMD_MB_QBHT_Lock_Flag. Several
        /// methods below also reuse command codes whose names differ from the quantity the method
        /// handles.
        /// </summary>
        public void Read_3000B_ReadyFlag(ModuleEnum mod) =>
            Send_3000B(mod, ReadWriteEnum.Read, CmmdEnum.CMD_MB_QBHT_Lock_Flag, null);

        //读fpga的版本
        public void Read_3000B_FPGA_Ver(ModuleEnum mod) =>
             Send_3000B(mod, ReadWriteEnum.Read, CmmdEnum.CMD_MB_Backlight_Lock_Flag, null);


        /// <summary>
        /// The FPGA version read above uses CMD_MB_Backlight_Lock_Flag. This read uses the
        /// dedicated no-load voltage code.
        /// </summary>
        public void Read_3000B_Bwd_no_load_Volt(ModuleEnum mod) =>
            Send_3000B(mod, ReadWriteEnum.Read, CmmdEnum.CMD_3000B_Bwd_no_load_Volt, null);

        public void Write_3000B_Bwd_no_load_Volt(ModuleEnum mod, double value)
        {
            // The public 3000B writer always takes the FPGA path, so the request still reaches
            // Send_3000B and its module checks.
            Write_Bwd_no_load_Volt(mod, value, true);
        }

        // isFPGA: FPGA 模块走 3000B 指令，否则主控/模块指令 CMD_Bwd_no_load_Volt
        void Write_Bwd_no_load_Volt(ModuleEnum mod, double value, bool isFPGA)
        {
            // The no-load voltage depends on the back reference voltage. Until Bwd_Ref has a
            // value, for example from Write_Back_VRef, this write does nothing.
            if (dic_Module[mod].Bwd_Ref == null) { return; }

            double max = 4.5;

            // A value outside 0..4.5 is rejected silently, not clamped, and dic_Module stays
            // unchanged.
            if (value < 0) { return; }
            if (value > max) { return; }

            // These pairing rules are skipped while a file is being imported or exported. At other
            // times the value must be strictly below Bwd_Ref, and the two together must not exceed
            // 4.5. With Bwd_Ref 3.0, a value of 2.0 is rejected (sum 5.0) and 1.5 is accepted (sum
            // 4.5).
            if (!Importing_and_Exporting) //是否在导入导出文件
            {
                if (value >= (double)dic_Module[mod].Bwd_Ref) { return; }

                if (value + (double)dic_Module[mod].Bwd_Ref > max) { return; }
            }

            // Maps 0..5 V onto a 12-bit code with full scale 4095. For example, 1.0 V gives 1.0 *
            // 4095 / 5 = 819, and the high byte is then 819 / 256 = 3.
            double value_2 = ALG.Round((value * 4095) / 5);

            byte lbyte = (byte)value_2;

            byte hbyte = (byte)(value_2 / 256);

            if (isFPGA)
                Send_3000B(mod, ReadWriteEnum.Write, CmmdEnum.CMD_3000B_Bwd_no_load_Volt, new byte[] { lbyte, hbyte });
            else
                CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_Bwd_no_load_Volt, lbyte, hbyte);

            // The value is stored only after the command has been issued. Write_Back_VRef reads it
            // back to check its own limits.
            dic_Module[mod].Bwd_no_load_Volt = value;

            // A fixed 100 ms pause follows each accepted write. Rejected values return earlier and
            // skip the pause.
            Thread.Sleep(100);
        }
    


        public void Read_3000B_Back_VRef(ModuleEnum mod) =>
            Send_3000B(mod, ReadWriteEnum.Read, CmmdEnum.CMD_TLD5, null);

        public void Write_3000B_Back_VRef(ModuleEnum mod, double value)
        {
            // Like the no-load writer, this always takes the FPGA path through Send_3000B with
            // CMD_TLD5.
            Write_Back_VRef(mod, value, true);
        }

        // isFPGA: FPGA 模块走 3000B 指令 CMD_TLD5，否则 CMD_BackLight_VRef
        void Write_Back_VRef(ModuleEnum mod, double value, bool isFPGA)
        {
            double max = 4.5;

            if (value < 0) { return; }
            if (value > max) { return; }

            // If no no-load voltage is recorded, only the 0..4.5 range applies. Otherwise, outside
            // import and export, the reference must be strictly above the no-load voltage, and
            // their sum must be at most 4.5. With a no-load voltage of 1.5, a reference of 3.0 is
            // accepted and 3.1 is rejected.
            if (dic_Module[mod].Bwd_no_load_Volt != null)
            {
                if (!Importing_and_Exporting)
                {
                    if (value <= dic_Module[mod].Bwd_no_load_Volt) { return; }

                    if (value + (double)dic_Module[mod].Bwd_no_load_Volt > max) { return; }
                }
            }

            // Uses the same 0..5 V to 0..4095 scaling as Write_Bwd_no_load_Volt.
            double value_2 = ALG.Round((value * 4095) / 5);

            byte lbyte = (byte)value_2;

            byte hbyte = (byte)(value_2 / 256);

            if (isFPGA)
                Send_3000B(mod, ReadWriteEnum.Write, CmmdEnum.CMD_TLD5, new byte[] { lbyte, hbyte });
            else
                CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_BackLight_VRef, lbyte, hbyte);

            // Stored as Bwd_Ref, which is what allows Write_Bwd_no_load_Volt to run at all.
            dic_Module[mod].Bwd_Ref = value;

            Thread.Sleep(100);
        }

        public void Read_3000B_Back_AlarmTime(ModuleEnum mod) =>
            Send_3000B(mod, ReadWriteEnum.Read, CmmdEnum.CMD_TLD6, null);

        public void Write_3000B_Back_AlarmTime(ModuleEnum mod, int value)
        {
            // Alarm time is clamped to 100..1000, then split into two bytes. For example, 1000 = 3
            // * 256 + 232 is sent as 232 then 3.
            if (value < 100) { value = 100; }
            else if (value > 1000) { value = 1000; }

            byte lbyte = (byte)value;

            byte hbyte = (byte)(value / 256);

            Send_3000B(mod, ReadWriteEnum.Write, CmmdEnum.CMD_TLD6, new byte[] { lbyte, hbyte });
        }

        public void Read_3000B_Back_Alarm_Enable(ModuleEnum mod) =>
             Send_3000B(mod, ReadWriteEnum.Read, CmmdEnum.CMD_TLD7, null);

        public void Write_3000B_Back_Alarm_Enable(ModuleEnum mod, bool enable)
        {
            // Disabled is sent as 0x55 and enabled as 0xAA, the same pair of values the
            // wave-program commands use.
            byte value = 0x55;

            if (enable) { value = 0xAA; }

            Send_3000B(mod, ReadWriteEnum.Write, CmmdEnum.CMD_TLD7, new byte[] { value });
        }

        public void Read_3000B_WaterFlow_Thr(ModuleEnum mod) =>
            Send_3000B(mod, ReadWriteEnum.Read, CmmdEnum.CMD_WATER_FLOW_THR, null);

        public void Write_3000B_WaterFlow_Thr(ModuleEnum mod, double value)
        {
            // The threshold is clamped to 5..16, then sent in tenths as a single byte. For
            // example, 12.34 becomes 123, and the largest value, 160, still fits in one byte.
            double min = 5;

            double max = 16;

            if (value < min) { value = min; }
            else if (value > max) { value = max; }

            value = ALG.Round(value * 10);

            Send_3000B(mod, ReadWriteEnum.Write, CmmdEnum.CMD_WATER_FLOW_THR, new byte[] { (byte)value });
        }


        public void Read_3000B_Pwr_Calibration_MO(ModuleEnum mod) =>
            Send_3000B(mod, ReadWriteEnum.Read, CmmdEnum.CMD_Pwr_Calibration_Outer, null);

        public void Write_3000B_Pwr_Calibration_MO(ModuleEnum mod, int value, bool isOptical_Damage_Test = false)
        {
            // The default range is 1600..2470. An optical damage test widens it to 0..65535. P12
            // modules use 2130..3000, P24 25W and 35W modules use 2130..4000, and other P24
            // modules use 2130..3000.
            int min = 1600;

            int max = 2470;

            if (isOptical_Damage_Test)
            {
                min = 0;

                max = ushort.MaxValue;
            }
            else
            {
                if (IsFPGA_P12(mod))
                {
                    min = 2130;

                    max = 3000;
                }
                else if (IsFPGA_P24(mod))
                {
                    if (IsFPGA_P24_25W(mod) || IsFPGA_P24_35W(mod))
                    {
                        min = 2130;

                        max = 4000;
                    }
                    else
                    {
                        min = 2130;

                        max = 3000;
                    }
                }
            }

            if (value < min) { value = min; }
            else if (value > max) { value = max; }

            // Sent low byte first. For example, 4000 = 15 * 256 + 160 goes out as 160 then 15.
            Send_3000B(mod, ReadWriteEnum.Write, CmmdEnum.CMD_Pwr_Calibration_Outer, new byte[] { (byte)value, (byte)(value / 256) });
        }

        public void Read_3000B_Pwr_Calibration_PA(ModuleEnum mod) =>
            Send_3000B(mod, ReadWriteEnum.Read, CmmdEnum.CMD_Pwr_Calibration_Inner, null);

        public void Write_3000B_Pwr_Calibration_PA(ModuleEnum mod, int value, bool isOptical_Damage_Test = false)
        {
            // Same structure as the MO calibration, except that every case other than the damage
            // test keeps a lower bound of 1600. Only the upper bound changes with the module type.
            int min = 1600;

            int max = 2470;

            if (isOptical_Damage_Test)
            {
                min = 0;

                max = ushort.MaxValue;
            }
            else
            {
                if (IsFPGA_P12(mod))
                {
                    min = 1600;

                    max = 3000;
                }
                else if (IsFPGA_P24(mod))
                {
                    if (IsFPGA_P24_25W(mod) || IsFPGA_P24_35W(mod))
                    {
                        min = 1600;

                        max = 4000;
                    }
                    else
                    {
                        min = 1600;

                        max = 3000;
                    }
                }
            }

            if (value < min) { value = min; }
            else if (value > max) { value = max; }

            Send_3000B(mod, ReadWriteEnum.Write, CmmdEnum.CMD_Pwr_Calibration_Inner, new byte[] { (byte)value, (byte)(value / 256) });
        }

        public void Read_3000B_Pout_MO(ModuleEnum mod) =>
            Send_3000B(mod, ReadWriteEnum.Read, CmmdEnum.CMD_MB_QBHT_Lock_Cycle, null);

        /// <summary>
        /// Pout_MO and Pout_MO_1080nm share the command CMD_MB_QBHT_Lock_Cycle but clamp
        /// differently. This method limits the value to 65..100, while the 1080nm variant allows
        /// 0..100.
        /// </summary>
        public void Write_3000B_Pout_MO(ModuleEnum mod, int value)
        {
            if (value < 65) { value = 65; }
            if (value > 100) { value = 100; }

            Send_3000B(mod, ReadWriteEnum.Write, CmmdEnum.CMD_MB_QBHT_Lock_Cycle, new byte[] { (byte)value });
        }

        /// <summary>
        /// This reads the same command code as Read_3000B_Pout_MO.
        /// </summary>
        public void Read_3000B_Pout_MO_1080nm(ModuleEnum mod) =>
            Send_3000B(mod, ReadWriteEnum.Read, CmmdEnum.CMD_MB_QBHT_Lock_Cycle, null);

        public void Write_3000B_Pout_MO_1080nm(ModuleEnum mod, int value)
        {
            if (value < 0) { value = 0; }
            if (value > 100) { value = 100; }

            Send_3000B(mod, ReadWriteEnum.Write, CmmdEnum.CMD_MB_QBHT_Lock_Cycle, new byte[] { (byte)value });
        }

        public void Read_3000B_Pout_MO_915nm(ModuleEnum mod) =>
            Send_3000B(mod, ReadWriteEnum.Read, CmmdEnum.CMD_Pout_915nm, null);

        public void Write_3000B_Pout_MO_915nm(ModuleEnum mod, int value)
        {
            if (value < 0) { value = 0; }
            if (value > 100) { value = 100; }

            Send_3000B(mod, ReadWriteEnum.Write, CmmdEnum.CMD_Pout_915nm, new byte[] { (byte)value });
        }


        public void Read_3000B_Pout_PA(ModuleEnum mod) =>
            Send_3000B(mod, ReadWriteEnum.Read, CmmdEnum.CMD_Pout, null);

        public void Write_3000B_Pout_PA(ModuleEnum mod, int value)
        {
            if (value < 0) { value = 0; }
            if (value > 100) { value = 100; }

            Send_3000B(mod, ReadWriteEnum.Write, CmmdEnum.CMD_Pout, new byte[] { (byte)value });
        }

        public void Read_3000B_Source_Delay(ModuleEnum mod) =>
            Send_3000B(mod, ReadWriteEnum.Read, CmmdEnum.CMD_MB_QBH_Install_Alarm_Enable, null);

        /// <summary>
        /// Neither delay is clamped. Each int is cast to a single byte, so only its low 8 bits are
        /// sent.
        /// </summary>
        public void Write_3000B_Source_Delay(ModuleEnum mod, int openDelay, int closeDelay) =>
            Send_3000B(mod, ReadWriteEnum.Write, CmmdEnum.CMD_MB_QBH_Install_Alarm_Enable, new byte[] { (byte)openDelay, (byte)closeDelay });



        /// <summary>
        /// Issues eight separate reads, PD1 through PD8, in order.
        /// </summary>
        public void Read_3000B_PD_Gain(ModuleEnum mod) {
            for (int i = 1; i <= 8; i++) Read_3000B_PD_Gain(mod, i);
        }

        public void Read_3000B_PD_Gain(ModuleEnum mod, int pdNum)
        {
            // The command code is an offset from CMD_3000B_PD1_Gain, so the eight gain codes must
            // be consecutive in CmmdEnum. For example, pdNum 3 gives CMD_3000B_PD1_Gain + 2. This
            // read does not check the range of pdNum.
            var cmd = (CmmdEnum)((int)CmmdEnum.CMD_3000B_PD1_Gain + (pdNum - 1));

            Send_3000B(mod, ReadWriteEnum.Read, cmd, null);
        }

        public void Write_3000B_PD_Gain(ModuleEnum mod, int pdNum, int value)
        {
            // The write rejects any pdNum outside 1..8 and sends nothing. The gain itself is not
            // clamped and is cast to a single byte.
            if (pdNum < 1) {
                return;
            }

            if (pdNum > 8) {
                return ;
            }

            var cmd = (CmmdEnum)((int)CmmdEnum.CMD_3000B_PD1_Gain + (pdNum - 1));
            Send_3000B(mod, ReadWriteEnum.Write, cmd, new byte[] { (byte)value });
        }


        /// <summary>
        /// The PD1 open time uses the command code named CMD_Temp_MainCtrlBoard.
        /// </summary>
        public void Read_3000B_PD1_Open_Time(ModuleEnum mod) =>
            Send_3000B(mod, ReadWriteEnum.Read, CmmdEnum.CMD_Temp_MainCtrlBoard, null);

        public void Write_3000B_PD1_Open_Time(ModuleEnum mod, int openDelay) 
        {
            // Open delays are clamped to 20..100, the same range used for PD3.
            if (openDelay < 20)
            {
                openDelay = 20;
            }
            else if (openDelay > 100)
            {
                openDelay = 100;
            }

            Send_3000B(mod, ReadWriteEnum.Write, CmmdEnum.CMD_Temp_MainCtrlBoard, new byte[] { (byte)openDelay });
        }
           

        public void Read_3000B_PD1_Close_Time(ModuleEnum mod) =>
             Send_3000B(mod, ReadWriteEnum.Read, CmmdEnum.CMD_Humi_MainCtrlBoard, null);

        public void Write_3000B_PD1_Close_Time(ModuleEnum mod, int closeDelay)
        {
            // Close delays are clamped to 2..50, the same range used for PD3.
            if (closeDelay < 2)
            {
                closeDelay = 2;
            }
            else if (closeDelay > 50)
            {
                closeDelay = 50;
            }

            Send_3000B(mod, ReadWriteEnum.Write, CmmdEnum.CMD_Humi_MainCtrlBoard, new byte[] { (byte)closeDelay });
        }

        /// <summary>
        /// PD3 open and close times use the codes named CMD_MB_K and CMD_MB_B.
        /// </summary>
        public void Read_3000B_PD3_Open_Time(ModuleEnum mod) =>
             Send_3000B(mod, ReadWriteEnum.Read, CmmdEnum.CMD_MB_K, null);

        public void Write_3000B_PD3_Open_Time(ModuleEnum mod, int openDelay) 
        {
            if (openDelay < 20) {
                openDelay = 20;
            }
            else if (openDelay > 100) {
                openDelay = 100;
            }

            Send_3000B(mod, ReadWriteEnum.Write, CmmdEnum.CMD_MB_K, new byte[] { (byte)openDelay });
        }
           

        public void Read_3000B_PD3_Close_Time(ModuleEnum mod) =>
            Send_3000B(mod, ReadWriteEnum.Read, CmmdEnum.CMD_MB_B, null);

        public void Write_3000B_PD3_Close_Time(ModuleEnum mod, int closeDelay) 
        {
            if (closeDelay < 2)
            {
                closeDelay = 2;
            }
            else if (closeDelay > 50)
            {
                closeDelay = 50;
            }

            Send_3000B(mod, ReadWriteEnum.Write, CmmdEnum.CMD_MB_B, new byte[] { (byte)closeDelay });
        }
           


        /// <summary>
        /// These pdNum dispatchers handle only PD1 and PD3. Any other number does nothing.
        /// </summary>
        public void Read_3000B_PD_Open_Time(ModuleEnum mod, int pdNum)
        {
            if (pdNum == 1)
            {
                Read_3000B_PD1_Open_Time(mod);
            }
            else if (pdNum == 3)
            {
                Read_3000B_PD3_Open_Time(mod);
            }
        }

        public void Read_3000B_PD_Close_Time(ModuleEnum mod, int pdNum)
        {
            if (pdNum == 1)
            {
                Read_3000B_PD1_Close_Time(mod);
            }
            else if (pdNum == 3)
            {
                Read_3000B_PD3_Close_Time(mod);
            }
        }

        public void Write_3000B_PD_Open_Time(ModuleEnum mod, int pdNum, int openDelay)
        {
            if (pdNum == 1)
            {
                Write_3000B_PD1_Open_Time(mod, openDelay);
            }
            else if (pdNum == 3)
            {
                Write_3000B_PD3_Open_Time(mod, openDelay);
            }
        }

        public void Write_3000B_PD_Close_Time(ModuleEnum mod, int pdNum, int closeDelay)
        {
             if (pdNum == 1)
            {
                Write_3000B_PD1_Close_Time(mod, closeDelay);
            }
            else if (pdNum == 3)
            {
                Write_3000B_PD3_Close_Time(mod, closeDelay);
            }
        }


        /// <summary>
        /// Reads the eight PD values by offset from CMD_3000B_PD1, in the same way as the gain
        /// reads.
        /// </summary>
        public void Read_3000B_PD(ModuleEnum mod) 
        {
            for (int i = 1; i <= 8; i++) Read_3000B_PD(mod, i);
        }

        private void Read_3000B_PD(ModuleEnum mod, int pdNum)
        {
            var cmd = (CmmdEnum)((int)CmmdEnum.CMD_3000B_PD1 + (pdNum - 1));

            Send_3000B(mod, ReadWriteEnum.Read, cmd, null);
        }


        public void Read_3000B_PumpT(ModuleEnum mod) =>
            Send_3000B(mod, ReadWriteEnum.Read, CmmdEnum.CMD_TLD9, null);

        public void Read_3000B_PumpT2(ModuleEnum mod) =>
            Send_3000B(mod, ReadWriteEnum.Read, CmmdEnum.CMD_TLD8, null);

        public void Read_3000B_WBT_First(ModuleEnum mod) =>
            Send_3000B(mod, ReadWriteEnum.Read, CmmdEnum.CMD_TLD10, null);

        public void Read_3000B_WBT_Second(ModuleEnum mod) =>
            Send_3000B(mod, ReadWriteEnum.Read, CmmdEnum.CMD_TLD11, null);

        public void Read_3000B_OCLD(ModuleEnum mod) =>
            Send_3000B(mod, ReadWriteEnum.Read, CmmdEnum.CMD_TLD12, null);

        public void Read_3000B_CouplerTemp(ModuleEnum mod) =>
            Send_3000B(mod, ReadWriteEnum.Read, CmmdEnum.CMD_OWBT, null);

        /// <summary>
        /// One call issues two reads, first CMD_Fwd_PD and then CMD_Bwd_PD.
        /// </summary>
        public void Read_3000B_CpsTemp(ModuleEnum mod)
        {
            Send_3000B(mod, ReadWriteEnum.Read, CmmdEnum.CMD_Fwd_PD, null);
            Send_3000B(mod, ReadWriteEnum.Read, CmmdEnum.CMD_Bwd_PD, null);
        }

        /// <summary>
        /// Issues four reads, drives 1 through 4, each passing through the Send_3000B gate.
        /// </summary>
        public void Read_Drives_Voltage(ModuleEnum mod) 
        {
            Send_3000B(mod, ReadWriteEnum.Read, CmmdEnum.CMD_Drive1_Power_43V, null);
            Send_3000B(mod, ReadWriteEnum.Read, CmmdEnum.CMD_Drive2_Power_43V, null);
            Send_3000B(mod, ReadWriteEnum.Read, CmmdEnum.CMD_Drive3_Power_43V, null);
            Send_3000B(mod, ReadWriteEnum.Read, CmmdEnum.CMD_Drive4_Power_43V, null);
        }
        public void Read_3000B_PS_Alarm(ModuleEnum mod) =>
            Send_3000B(mod, ReadWriteEnum.Read, CmmdEnum.CMD_MB_PD5, null);

        public void Read_3000B_BoxT(ModuleEnum mod) =>
            Send_3000B(mod, ReadWriteEnum.Read, CmmdEnum.CMD_MB_PD7, null);

        public void Read_3000B_BoxH(ModuleEnum mod) =>
            Send_3000B(mod, ReadWriteEnum.Read, CmmdEnum.CMD_3000B_BoxH, null);

        public void Read_3000B_Alarm(ModuleEnum mod) =>
             Send_3000B(mod, ReadWriteEnum.Read, CmmdEnum.CMD_Alarm, null);

        public void Read_3000B_PumpI_Thr(ModuleEnum mod) =>
            Send_3000B(mod, ReadWriteEnum.Read, CmmdEnum.CMD_Case_Temp_Thr, null);

        public void Write_3000B_PumpI_Thr(ModuleEnum mod, double value)
        {
            // The default maximum is 25. It is 30 for P24 25W modules and 34 for P24 35W modules.
            // The separate IsFPGA_P24_36 check runs afterwards and, when it passes, raises the
            // maximum to 36 whatever was chosen before.
            double min = 0;

            double max = 25;

            if (IsFPGA_P24_25W(mod))
            {
                max = 30;
            }
            else if (IsFPGA_P24_35W(mod))
            {
                max = 34;
            }

            if (IsFPGA_P24_36(mod))
            {
                max = 36;
            }

            if (value < min) { value = min; }
            else if (value > max) { value = max; }

            // Sent in hundredths as two bytes. For example, 30 becomes 3000, whose high byte is
            // 3000 / 256 = 11.
            double value_2 = ALG.Round(value * 100);

            byte lbyte = (byte)value_2;

            byte hbyte = (byte)(value_2 / 256);

            Send_3000B(mod, ReadWriteEnum.Write, CmmdEnum.CMD_Case_Temp_Thr, new byte[] { lbyte, hbyte });
        }
        public void Read_3000B_CouplerT_Thr(ModuleEnum mod) =>
            Send_3000B(mod, ReadWriteEnum.Read, CmmdEnum.CMD_3000B_CouplerT_Thr, null);

        public void Write_3000B_CouplerT_Thr(ModuleEnum mod, double value)
        {
            // Only negative values are clamped here, and there is no upper bound. The scaling to
            // hundredths and the two-byte split match Write_3000B_PumpI_Thr.
            if (value < 0) value = 0;

            double value_2 = ALG.Round(value * 100);

            byte lbyte = (byte)value_2;

            byte hbyte = (byte)(value_2 / 256);

            Send_3000B(mod, ReadWriteEnum.Write, CmmdEnum.CMD_3000B_CouplerT_Thr, new byte[] { lbyte, hbyte });
        }

        public void Read_3000B_CpsT_Thr(ModuleEnum mod) =>
            Send_3000B(mod, ReadWriteEnum.Read, CmmdEnum.CMD_3000B_CpsT_Thr, null);

        public void Write_3000B_CpsT_Thr(ModuleEnum mod, double value)
        {
            // Same handling as the coupler threshold: negative values become 0, and the rest is
            // scaled by 100 and sent low byte first.
            if (value < 0) value = 0;

            double value_2 = ALG.Round(value * 100);

            byte lbyte = (byte)value_2;

            byte hbyte = (byte)(value_2 / 256);

            Send_3000B(mod, ReadWriteEnum.Write, CmmdEnum.CMD_3000B_CpsT_Thr, new byte[] { lbyte, hbyte });
        }

        /// <summary>
        /// This threshold is only read in this file, through CMD_WBT_Thr.
        /// </summary>
        public void Read_3000B_EWBT_Thr(ModuleEnum mod) =>
            Send_3000B(mod, ReadWriteEnum.Read, CmmdEnum.CMD_WBT_Thr, null);
    }
}
