/*
 * Copies one module's readings from a DradaVan instance into a timestamped set of double
 * properties. Both constructors set SampleTime and then call CopySample. CopySample reads the
 * module's dic_Module entry, turning each null into 0 through GetSampleValue, and takes twelve
 * pump currents from buf_Current at the slot GetModIndex computes. Unlike the 1500W snapshot, it
 * copies every reading for all module types with no type checks, and its pump temperature comes
 * from dic_Module rather than a buffer. Only the pump currents can be left unassigned, when the
 * slot is negative or its buffer is null.
 */
using System;

namespace DradaVan
{
    /// <summary>
    /// MFSC_PPT
    /// </summary>
    public class Sample_MFSC_3000W
    {
        /// <summary>
        /// Uses the local clock at construction as the snapshot time.
        /// </summary>
        public Sample_MFSC_3000W(DradaVan solravio, DradaVan.ModuleEnum mod)
        {
            // SampleTime is set first, and CopySample never writes it, so copying again keeps the
            // original time.
            SampleTime = DateTime.Now;
            CopySample(solravio, mod);
        }

        /// <summary>
        /// Lets the caller supply the timestamp, for example to give snapshots of several modules
        /// one shared time.
        /// </summary>
        public Sample_MFSC_3000W(DradaVan solravio, DradaVan.ModuleEnum mod, DateTime dt)
        {
            SampleTime = dt;
            CopySample(solravio, mod);
        }

        /// <summary>
        /// 复制数据
        /// </summary>
        public void CopySample(DradaVan solravio, DradaVan.ModuleEnum mod)
        {
            // MainCtrlBoard yields -1: it has no pump buffer, so its snapshot skips the currents.
            int modIndex = GetModIndex(mod);

            // The casts route these readings through GetSampleValue's double? parameter, so a null
            // becomes 0 like every other field.
            Power_AD = GetSampleValue((double?)solravio.dic_Module[mod].Power_AD);
            Power_W = GetSampleValue((double?)solravio.dic_Module[mod].Power_W);

            // All ten temperatures are read from the module entry for every module type, so each
            // call overwrites all of them. Nothing is kept from a previous copy.
            Temp_BoxT = GetSampleValue(solravio.dic_Module[mod].BoxT);
            Temp_OMT = GetSampleValue(solravio.dic_Module[mod].OMT);
            Temp_EWBT = GetSampleValue(solravio.dic_Module[mod].EWBT);
            Temp_WBT_First = GetSampleValue(solravio.dic_Module[mod].WBT_First);
            Temp_WBT_Second = GetSampleValue(solravio.dic_Module[mod].WBT_Second);
            Temp_QBHT = GetSampleValue(solravio.dic_Module[mod].QBHT);
            Temp_PumpT_Second = GetSampleValue(solravio.dic_Module[mod].PumpT_Second);
            Temp_CombinerT = GetSampleValue(solravio.dic_Module[mod].CombinerT);
            Temp_CPST1 = GetSampleValue(solravio.dic_Module[mod].CPST1);
            Temp_CPST2 = GetSampleValue(solravio.dic_Module[mod].CPST2);

            // The box and optical-module humidities follow the same null-to-zero rule.
            Humi_BoxH = GetSampleValue(solravio.dic_Module[mod].BoxH);
            Humi_OMH = GetSampleValue(solravio.dic_Module[mod].OMH);

            // Red current comes from the module entry, not the current buffer, so it is filled
            // even for MainCtrlBoard.
            Curr_Red_Curr = GetSampleValue(solravio.dic_Module[mod].Red_Curr);
            // As in the 1500W snapshot, the pump currents are taken only once the module's
            // current buffer exists; until then they stay 0.
            if (modIndex >= 0 && solravio.buf_Current[modIndex] != null)
            {
                // Entry 0 becomes Curr_PumpA1 and entry 11 becomes Curr_PumpA12, so the buffer
                // needs at least 12 values. If CopySample runs again and this block is skipped,
                // the currents from the previous call remain.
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

            // PDs_Volt is read by position: slot 0 goes to Volt_PD_SD1 and slots 1 to 7 go to
            // Volt_PD1 to Volt_PD7. The collection must therefore hold at least eight entries,
            // each passing through GetSampleValue.
            Volt_PD_SD1 = GetSampleValue(solravio.dic_Module[mod].PDs_Volt[0]);
            Volt_PD1 = GetSampleValue(solravio.dic_Module[mod].PDs_Volt[1]);
            Volt_PD2 = GetSampleValue(solravio.dic_Module[mod].PDs_Volt[2]);
            Volt_PD3 = GetSampleValue(solravio.dic_Module[mod].PDs_Volt[3]);
            Volt_PD4 = GetSampleValue(solravio.dic_Module[mod].PDs_Volt[4]);
            Volt_PD5 = GetSampleValue(solravio.dic_Module[mod].PDs_Volt[5]);
            Volt_PD6 = GetSampleValue(solravio.dic_Module[mod].PDs_Volt[6]);
            Volt_PD7 = GetSampleValue(solravio.dic_Module[mod].PDs_Volt[7]);
            // Drive voltages 1 to 4 are taken as they stand, with a null stored as 0.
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
            // The public setter lets callers change the timestamp after the copy.
            get;
            set;
        }

        /// <summary>
        /// Returns 0 for null and the value itself otherwise. It does no range check, so any
        /// reading, including a negative one, is kept.
        /// </summary>
        private double GetSampleValue(double? value)
        {
            return value == null ? 0 : value.Value;
        }

        /// <summary>
        /// Returns the buf_Current slot for a module. A result of -1 for MainCtrlBoard means there
        /// is no current buffer to read.
        /// </summary>
        private int GetModIndex(DradaVan.ModuleEnum mod)
        {
            if (mod == DradaVan.ModuleEnum.MainCtrlBoard)
            {
                return -1;
            }
            else if (mod == DradaVan.ModuleEnum.ALL)
            {
                // ALL reads from slot 0, the same slot a module whose enum value is 100 would get.
                return 0;
            }
            else
            {
                // Other modules take their enum value as a byte and subtract 100, so a value of
                // 105 gives slot 5. A value under 100 gives a negative slot, and the pump currents
                // are skipped.
                return (byte)mod - 100;
            }
        }

        #region 39个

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
        /// 电模块温度:℃
        /// </summary>
        [System.ComponentModel.Description("EMT:电模块温度")]
        public double Temp_BoxT { get; set; }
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
        /// 光水冷板温度1:℃
        /// </summary>
        [System.ComponentModel.Description("O-Cooling Temp1:光水冷板温度1")]
        public double Temp_WBT_First { get; set; }
        /// <summary>
        /// 光水冷板温度2:℃
        /// </summary>
        [System.ComponentModel.Description("O-Cooling Temp2:光水冷板温度2")]
        public double Temp_WBT_Second { get; set; }
        /// <summary>
        /// QBH温度:℃
        /// </summary>
        [System.ComponentModel.Description("QBH Temp:QBH温度")]
        public double Temp_QBHT { get; set; }
        /// <summary>
        /// 泵源T:℃
        /// </summary>
        [System.ComponentModel.Description("Pump Temp:泵源温度")]
        public double Temp_PumpT_Second { get; set; }
        /// <summary>
        /// 合束器温度:℃
        /// </summary>
        [System.ComponentModel.Description("BC-Temp:合束器温度")]
        public double Temp_CombinerT { get; set; }
        /// <summary>
        /// 剥模器1温度:℃
        /// </summary>
        [System.ComponentModel.Description("CPS Temp:剥模器温度")]
        public double Temp_CPST1 { get; set; }
        /// <summary>
        /// 剥模器2温度:℃
        /// </summary>
        [System.ComponentModel.Description("CPS Temp2:剥模器温度2")]
        public double Temp_CPST2 { get; set; }

        /// <summary>
        /// 电模块湿度:%
        /// </summary>
        [System.ComponentModel.Description("EMH:电模块湿度")]
        public double Humi_BoxH { get; set; }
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
        /// PD-SD1:V
        /// </summary>
        [System.ComponentModel.Description("PD-SD1:PD-SD1电压")]
        public double Volt_PD_SD1 { get; set; }
        /// <summary>
        /// PD1:V
        /// </summary>
        [System.ComponentModel.Description("PD1:PD1电压")]
        public double Volt_PD1 { get; set; }
        /// <summary>
        /// PD2:V
        /// </summary>
        [System.ComponentModel.Description("PD2:PD2电压")]
        public double Volt_PD2 { get; set; }
        /// <summary>
        /// PD3:V
        /// </summary>
        [System.ComponentModel.Description("PD3:PD3电压")]
        public double Volt_PD3 { get; set; }
        /// <summary>
        /// PD4:V
        /// </summary>
        [System.ComponentModel.Description("PD4:PD4电压")]
        public double Volt_PD4 { get; set; }
        /// <summary>
        /// PD5:V
        /// </summary>
        [System.ComponentModel.Description("PD5:PD5电压")]
        public double Volt_PD5 { get; set; }
        /// <summary>
        /// PD6:V
        /// </summary>
        [System.ComponentModel.Description("PD6:PD6电压")]
        public double Volt_PD6 { get; set; }
        /// <summary>
        /// PD7:V
        /// </summary>
        [System.ComponentModel.Description("PD7:PD7电压")]
        public double Volt_PD7 { get; set; }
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
