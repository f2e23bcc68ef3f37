/*
 * Takes a timestamped snapshot of one module's readings from a DradaVan instance and stores them
 * in flat double properties. Either constructor sets SampleTime and then calls CopySample.
 * CopySample reads the module's dic_Module entry through GetSampleValue, which turns a null
 * reading into 0. It reads pump temperatures and currents from buf_Temp and buf_Current at the
 * slot GetModIndex returns. The module's type checks decide which properties get filled: G3_45W
 * modules skip three readings, and pump temperature goes either to Temp_PumpT and Temp_PumpT_2 or
 * to Temp_PumpT1 through Temp_PumpT12. Any property that is not assigned keeps its default of 0.
 */
using System;

namespace DradaVan
{
    /// <summary>
    /// MFSC_PPT
    /// </summary>
    public class Sample_MFSC_1500W
    {
        /// <summary>
        /// Stamps the snapshot with the local clock at construction, so SampleTime records when the
        /// copy was taken rather than when the device measured the values.
        /// </summary>
        public Sample_MFSC_1500W(DradaVan solravio, DradaVan.ModuleEnum mod)
        {
            // SampleTime is set before CopySample runs, and CopySample never writes it, so the
            // time survives any later CopySample call on this instance.
            SampleTime = DateTime.Now;
            CopySample(solravio, mod);
        }

        /// <summary>
        /// Works like the other constructor but takes the timestamp from the caller, so several
        /// snapshots can carry one shared time.
        /// </summary>
        public Sample_MFSC_1500W(DradaVan solravio, DradaVan.ModuleEnum mod, DateTime dt)
        {
            SampleTime = dt;
            CopySample(solravio, mod);
        }

        /// <summary>
        /// 复制数据
        /// </summary>
        public void CopySample(DradaVan solravio, DradaVan.ModuleEnum mod)
        {
            // The index addresses buf_Temp and buf_Current. MainCtrlBoard maps to -1: the main
            // board has no pump buffers, so its snapshot skips them.
            int modIndex = GetModIndex(mod);

            // The casts route every reading through GetSampleValue's double? parameter, so a
            // missing value is stored as 0 and cannot be told apart from a real zero reading.
            Power_AD = GetSampleValue((double?)solravio.dic_Module[mod].Power_AD);
            Power_W = GetSampleValue((double?)solravio.dic_Module[mod].Power_W);
            // G3_45W modules leave Temp_OMT and Temp_EWBT unassigned. On a fresh instance they
            // read 0, but if CopySample is called again on an instance already filled from another
            // module, they keep that module's old values.
            if (!solravio.IsG3_45W(mod))
            {
                Temp_OMT = GetSampleValue(solravio.dic_Module[mod].OMT);
                Temp_EWBT = GetSampleValue(solravio.dic_Module[mod].EWBT);
            }
            // These two temperatures are copied for every module type, unlike the pair just above.
            Temp_OWBT = GetSampleValue(solravio.dic_Module[mod].OWBT);
            Temp_QBHT = GetSampleValue(solravio.dic_Module[mod].QBHT);

            // A negative index or a null buffer for this slot leaves every pump temperature at
            // whatever it held before, which is 0 on a new instance.
            if (modIndex >= 0 && solravio.buf_Temp[modIndex] != null)
            {
                //G3_25 G3_35 G6_0
                if ((solravio.IsG3_25W(mod) || solravio.IsG3_35W(mod)) || solravio.IsG3_45W(mod))
                {
                    // This branch uses only the ninth buffer entry, the same slot that feeds
                    // Temp_PumpT9 in the other branch, so the buffer needs at least nine entries
                    // here.
                    Temp_PumpT = solravio.buf_Temp[modIndex][8];
                    // This tests the machine type of mod itself, whichever module is selected.
                    if (solravio.dic_MachineType[mod] == DradaVan.TypeEnum.MFSC_6000C_G6_0 || solravio.dic_MachineType[mod] == DradaVan.TypeEnum.MFSC_6000C_G6_1)
                    {
                        // The eighth entry becomes the second pump temperature. For the other
                        // types in this branch, Temp_PumpT_2 stays unassigned.
                        Temp_PumpT_2 = solravio.buf_Temp[modIndex][7];
                    }
                }
                //G4_70 G4_P
                else
                {
                    // Entries 0 to 11 map one to one onto Temp_PumpT1 to Temp_PumpT12, so this
                    // branch needs a buffer of at least 12 values. Temp_PumpT and Temp_PumpT_2 are
                    // not assigned here.
                    Temp_PumpT1 = solravio.buf_Temp[modIndex][0];
                    Temp_PumpT2 = solravio.buf_Temp[modIndex][1];
                    Temp_PumpT3 = solravio.buf_Temp[modIndex][2];
                    Temp_PumpT4 = solravio.buf_Temp[modIndex][3];
                    Temp_PumpT5 = solravio.buf_Temp[modIndex][4];
                    Temp_PumpT6 = solravio.buf_Temp[modIndex][5];
                    Temp_PumpT7 = solravio.buf_Temp[modIndex][6];
                    Temp_PumpT8 = solravio.buf_Temp[modIndex][7];
                    Temp_PumpT9 = solravio.buf_Temp[modIndex][8];
                    Temp_PumpT10 = solravio.buf_Temp[modIndex][9];
                    Temp_PumpT11 = solravio.buf_Temp[modIndex][10];
                    Temp_PumpT12 = solravio.buf_Temp[modIndex][11];
                }
            }

            // Humidity is skipped for G3_45W by the same test that skips the optical and
            // electrical temperatures above.
            if (!solravio.IsG3_45W(mod))
            {
                Humi_OMH = GetSampleValue(solravio.dic_Module[mod].OMH);
            }
            // Red current comes from the module entry for every type, including G3_45W and
            // MainCtrlBoard.
            Curr_Red_Curr = GetSampleValue(solravio.dic_Module[mod].Red_Curr);
            // The current buffer is checked separately from the temperature buffer, so a snapshot
            // can hold pump currents without pump temperatures, or the reverse.
            if (modIndex >= 0 && solravio.buf_Current[modIndex] != null)
            {
                // Currents are copied the same way for every module type: entry 0 becomes
                // Curr_PumpA1 and entry 11 becomes Curr_PumpA12, so the buffer must hold at least
                // 12 values.
                Curr_PumpA1 = solravio.buf_Current[modIndex][0];
                Curr_PumpA2 = solravio.buf_Current[modIndex][1];
                Curr_PumpA3 = solravio.buf_Current[modIndex][2];
                Curr_PumpA4 = solravio.buf_Current[modIndex][3];
                Curr_PumpA5 = solravio.buf_Current[modIndex][4];
                Curr_PumpA6 = solravio.buf_Current[modIndex][5];
                Curr_PumpA7 = solravio.buf_Current[modIndex][6];
                Curr_PumpA8 = solravio.buf_Current[modIndex][7];
                Curr_PumpA9 = solravio.buf_Current[modIndex][8];
                Curr_PumpA10 = solravio.buf_Current[modIndex][9];
                Curr_PumpA11 = solravio.buf_Current[modIndex][10];
                Curr_PumpA12 = solravio.buf_Current[modIndex][11];
            }

            // The forward and backward PD readings are cast like the power values, so a null still
            // becomes 0.
            Volt_Fwd_PD = GetSampleValue((double?)solravio.dic_Module[mod].Fwd_PD);
            Volt_Bwd_PD = GetSampleValue((double?)solravio.dic_Module[mod].Bwd_PD);
            // The four drive voltages are read as they stand and also pass through the
            // null-to-zero rule.
            Volt_Drive1_Volt = GetSampleValue(solravio.dic_Module[mod].Drive1_Volt);
            Volt_Drive2_Volt = GetSampleValue(solravio.dic_Module[mod].Drive2_Volt);
            Volt_Drive3_Volt = GetSampleValue(solravio.dic_Module[mod].Drive3_Volt);
            Volt_Drive4_Volt = GetSampleValue(solravio.dic_Module[mod].Drive4_Volt);
        }

        /// <summary>
        /// 数据记录时间
        /// </summary>
        public DateTime SampleTime
        {
            // This is an auto-property with a public setter, so callers can restamp the snapshot
            // after construction.
            get;
            set;
        }

        /// <summary>
        /// Maps null to 0 and passes any other value through unchanged, with no range check, so
        /// negative or NaN readings are kept as they are.
        /// </summary>
        private double GetSampleValue(double? value)
        {
            return value == null ? 0 : value.Value;
        }

        /// <summary>
        /// Turns a module into the slot used for buf_Temp and buf_Current. MainCtrlBoard gives -1,
        /// which CopySample treats as having no buffers.
        /// </summary>
        private int GetModIndex(DradaVan.ModuleEnum mod)
        {
            if (mod == DradaVan.ModuleEnum.MainCtrlBoard)
            {
                return -1;
            }
            else if (mod == DradaVan.ModuleEnum.ALL)
            {
                // ALL shares slot 0, the same slot a module whose enum value is 100 would get, so
                // both read the same buffer entries.
                return 0;
            }
            else
            {
                // Other modules take their enum value as a byte and subtract 100, so a value of
                // 103 gives slot 3. A value below 100 gives a negative slot, which CopySample
                // skips just as it skips MainCtrlBoard.
                return (byte)mod - 100;
            }
        }

        #region 40个

        /// <summary>
        /// 功率AD:AD
        /// </summary>
        [System.ComponentModel.Description("Power_AD:功率AD")]
        public double Power_AD { get; set; }
        /// <summary>
        /// 功率W:Watt
        /// </summary>
        [System.ComponentModel.Description("Power_W:功率W")]
        public double Power_W { get; set; }

        /// <summary>
        /// 光模块温度:℃
        /// </summary>
        [System.ComponentModel.Description("OMT:光模块温度")]
        public double Temp_OMT { get; set; }
        /// <summary>
        /// 电水冷板温度:℃
        /// </summary>
        [System.ComponentModel.Description("E-Cooling Temp:电水冷板温度")]
        public double Temp_EWBT { get; set; }
        /// <summary>
        /// 光水冷板温度:℃
        /// </summary>
        [System.ComponentModel.Description("O-Cooling Temp:光水冷板温度")]
        public double Temp_OWBT { get; set; }
        /// <summary>
        /// QBH温度:℃
        /// </summary>
        [System.ComponentModel.Description("QBH Temp:QBH温度")]
        public double Temp_QBHT { get; set; }
        /// <summary>
        /// 泵源T:℃
        /// </summary>
        [System.ComponentModel.Description("Pump Temp:泵源温度")]
        public double Temp_PumpT { get; set; }
        /// <summary>
        /// 泵源T_2:℃
        /// </summary>
        [System.ComponentModel.Description("Pump Temp2:泵源温度2")]
        public double Temp_PumpT_2 { get; set; }


        /// <summary>
        /// 泵源1T:℃
        /// </summary>
        [System.ComponentModel.Description("Temp Pump1:泵源温度1")]
        public double Temp_PumpT1 { get; set; }
        /// <summary>
        /// 泵源2T:℃
        /// </summary>
        [System.ComponentModel.Description("Temp Pump2:泵源温度2")]
        public double Temp_PumpT2 { get; set; }
        /// <summary>
        /// 泵源3T:℃
        /// </summary>
        [System.ComponentModel.Description("Temp Pump3:泵源温度3")]
        public double Temp_PumpT3 { get; set; }
        /// <summary>
        /// 泵源4T:℃
        /// </summary>
        [System.ComponentModel.Description("Temp Pump4:泵源温度4")]
        public double Temp_PumpT4 { get; set; }
        /// <summary>
        /// 泵源5T:℃
        /// </summary>
        [System.ComponentModel.Description("Temp Pump5:泵源温度5")]
        public double Temp_PumpT5 { get; set; }
        /// <summary>
        /// 泵源6T:℃
        /// </summary>
        [System.ComponentModel.Description("Temp Pump6:泵源温度6")]
        public double Temp_PumpT6 { get; set; }
        /// <summary>
        /// 泵源7T:℃
        /// </summary>
        [System.ComponentModel.Description("Temp Pump7:泵源温度7")]
        public double Temp_PumpT7 { get; set; }
        /// <summary>
        /// 泵源8T:℃
        /// </summary>
        [System.ComponentModel.Description("Temp Pump8:泵源温度8")]
        public double Temp_PumpT8 { get; set; }
        /// <summary>
        /// 泵源9T:℃
        /// </summary>
        [System.ComponentModel.Description("Temp Pump9:泵源温度9")]
        public double Temp_PumpT9 { get; set; }
        /// <summary>
        /// 泵源10T:℃
        /// </summary>
        [System.ComponentModel.Description("Temp Pump10:泵源温度10")]
        public double Temp_PumpT10 { get; set; }
        /// <summary>
        /// 泵源11T:℃
        /// </summary>
        [System.ComponentModel.Description("Temp Pump11:泵源温度11")]
        public double Temp_PumpT11 { get; set; }
        /// <summary>
        /// 泵源12T:℃
        /// </summary>
        [System.ComponentModel.Description("Temp Pump12:泵源温度12")]
        public double Temp_PumpT12 { get; set; }

        /// <summary>
        /// 光模块湿度:%
        /// </summary>
        [System.ComponentModel.Description("OMH:光模块湿度")]
        public double Humi_OMH { get; set; }

        /// <summary>
        /// 红光红光电流:
        /// </summary>
        [System.ComponentModel.Description("Red LD:红光电流")]
        public double Curr_Red_Curr { get; set; }
        /// <summary>
        /// 泵源1A:A
        /// </summary>
        [System.ComponentModel.Description("Curr Pump1:泵源电流1")]
        public double Curr_PumpA1 { get; set; }
        /// <summary>
        /// 泵源2A:A
        /// </summary>
        [System.ComponentModel.Description("Curr Pump2:泵源电流2")]
        public double Curr_PumpA2 { get; set; }
        /// <summary>
        /// 泵源3A:A
        /// </summary>
        [System.ComponentModel.Description("Curr Pump3:泵源电流3")]
        public double Curr_PumpA3 { get; set; }
        /// <summary>
        /// 泵源4A:A
        /// </summary>
        [System.ComponentModel.Description("Curr Pump4:泵源电流4")]
        public double Curr_PumpA4 { get; set; }
        /// <summary>
        /// 泵源5A:A
        /// </summary>
        [System.ComponentModel.Description("Curr Pump5:泵源电流5")]
        public double Curr_PumpA5 { get; set; }
        /// <summary>
        /// 泵源6A:A
        /// </summary>
        [System.ComponentModel.Description("Curr Pump6:泵源电流6")]
        public double Curr_PumpA6 { get; set; }
        /// <summary>
        /// 泵源7A:A
        /// </summary>
        [System.ComponentModel.Description("Curr Pump7:泵源电流7")]
        public double Curr_PumpA7 { get; set; }
        /// <summary>
        /// 泵源8A:A
        /// </summary>
        [System.ComponentModel.Description("Curr Pump8:泵源电流8")]
        public double Curr_PumpA8 { get; set; }
        /// <summary>
        /// 泵源9A:A
        /// </summary>
        [System.ComponentModel.Description("Curr Pump9:泵源电流9")]
        public double Curr_PumpA9 { get; set; }
        /// <summary>
        /// 泵源10A:A
        /// </summary>
        [System.ComponentModel.Description("Curr Pump10:泵源电流10")]
        public double Curr_PumpA10 { get; set; }
        /// <summary>
        /// 泵源11A:A
        /// </summary>
        [System.ComponentModel.Description("Curr Pump11:泵源电流11")]
        public double Curr_PumpA11 { get; set; }
        /// <summary>
        /// 泵源12A:A
        /// </summary>
        [System.ComponentModel.Description("Curr Pump12:泵源电流12")]
        public double Curr_PumpA12 { get; set; }

        /// <summary>
        /// 前向光PD:V
        /// </summary>
        [System.ComponentModel.Description("Forward Volt:前向光PD电压")]
        public double Volt_Fwd_PD { get; set; }
        /// <summary>
        /// 回光PD:V
        /// </summary>
        [System.ComponentModel.Description("Reflected Volt:回光PD电压")]
        public double Volt_Bwd_PD { get; set; }
        /// <summary>
        /// 驱动器1:V
        /// </summary>
        [System.ComponentModel.Description("Driver NO.1:1号驱动板电压")]
        public double Volt_Drive1_Volt { get; set; }
        /// <summary>
        /// 驱动器2:V
        /// </summary>
        [System.ComponentModel.Description("Driver NO.2:2号驱动板电压")]
        public double Volt_Drive2_Volt { get; set; }
        /// <summary>
        /// 驱动器3:V
        /// </summary>
        [System.ComponentModel.Description("Driver NO.3:3号驱动板电压")]
        public double Volt_Drive3_Volt { get; set; }
        /// <summary>
        /// 驱动器4:V
        /// </summary>
        [System.ComponentModel.Description("Driver NO.4:4号驱动板电压")]
        public double Volt_Drive4_Volt { get; set; }
        #endregion
    }
}
