/*
 * Defines two statistics panels. One serves a given laser module, and the other is pinned to the
 * main control board. Each row's value is pulled from the laser object by a selector lambda. Time
 * counters are stored in seconds and shown in hours. Alarm-count rows are generated from a type
 * through Add_Rows_Times. Each panel overrides Read to request only the time summaries for its
 * module, and the main-board panel also requests temperature and humidity.
 */
namespace RalriNia.AppCtrl
{
    using DradaVan = global::DradaVan.DradaVan;

    /// <summary>
    /// 智能页（模块）：运行/出光时间、FPGA 风险值、功率衰减、定期维护和报警次数统计
    /// </summary>
    public class MySmart : MyValuePanel
    {
        public MySmart()
        {
            header_CN = "智能";
            header_EN = "Smart";
            // Dividing by the double 3600.0 keeps fractional hours. For example, 5400 s gives 1.5
            // h, where integer division would give 1.
            Add_Row("本次运行时间", "Run time (this time)", "h", (f, m) => f.dic_Module[m].Run_Time_ThisTime_Seconds / 3600.0);
            Add_Row("累计运行时间", "Run time (total)", "h", (f, m) => f.dic_Module[m].Run_Time_Total_Seconds / 3600.0);
            Add_Row("本次出光时间", "Output time (this time)", "h", (f, m) => f.dic_Module[m].Output_Time_ThisTime_Seconds / 3600.0);
            Add_Row("累计出光时间", "Output time (total)", "h", (f, m) => f.dic_Module[m].Output_Time_Total_Seconds / 3600.0);
            Add_Row("烧纤风险值", "Risk: burning fiber", "", (f, m) => f.dic_Module[m].FPGA_Risk_Value_Burning_Fiber);
            Add_Row("回光风险值", "Risk: back light", "", (f, m) => f.dic_Module[m].FPGA_Risk_Value_Bwd);
            Add_Row("强回光风险值", "Risk: strong back light", "", (f, m) => f.dic_Module[m].FPGA_Risk_Value_Bwd_Strong);
            Add_Row("PD1风险值（开）", "Risk: PD1 (open)", "", (f, m) => f.dic_Module[m].FPGA_Risk_Value_PD1_Open);
            Add_Row("PD1风险值（关）", "Risk: PD1 (close)", "", (f, m) => f.dic_Module[m].FPGA_Risk_Value_PD1_Close);
            Add_Row("PD2风险值（开）", "Risk: PD2 (open)", "", (f, m) => f.dic_Module[m].FPGA_Risk_Value_PD2_Open);
            Add_Row("PD2风险值（关）", "Risk: PD2 (close)", "", (f, m) => f.dic_Module[m].FPGA_Risk_Value_PD2_Close);
            Add_Row("功率衰减比例", "Power attenuation ratio", "%", (f, m) => f.dic_Module[m].FPGA_Ratio_Power_Attenuation);
            Add_Row("定期维护间隔", "Maintenance interval", "h", (f, m) => f.dic_Module[m].Regular_Maintenance_Interval);
            Add_Row("需要维护", "Maintenance due", "", (f, m) => f.dic_Module[m].Regular_Maintenance_Flag);
            // Alarm counts are looked up per module by indexing alarmTimes with m.
            Add_Rows_Times(typeof(DradaVan.AlarmTimes), (f, m) => f.alarmTimes[m]);
        }

        /// <summary>
        /// Only the this-time and total time summaries are requested here. The risk, attenuation,
        /// maintenance and alarm rows show whatever values the module entry already holds.
        /// </summary>
        protected override void Read(DradaVan.ModuleEnum mod)
        {
            FiberLaser.Read_Time_Summary_ThisTime(mod);
            FiberLaser.Read_Time_Summary_Total(mod);
        }
    }

    /// <summary>
    /// 智能页（主控板）：主控板温湿度、运行/出光时间、结露与湿度阈值和主控板报警统计
    /// </summary>
    public class MySmart_MB : MyValuePanel
    {
        public MySmart_MB()
        {
            header_CN = "智能（主控板）";
            header_EN = "Smart (main board)";
            Add_Row("主控板温度", "Main board temperature", "℃", (f, m) => f.dic_Module[m].MB_Temp);
            Add_Row("主控板湿度", "Main board humidity", "%", (f, m) => f.dic_Module[m].MB_Humi);
            Add_Row("合束器温度1", "Combiner temperature 1", "℃", (f, m) => f.dic_Module[m].MB_CombinerT1);
            Add_Row("合束器温度2", "Combiner temperature 2", "℃", (f, m) => f.dic_Module[m].MB_CombinerT2);
            Add_Row("本次运行时间", "Run time (this time)", "h", (f, m) => f.dic_Module[m].Run_Time_ThisTime_Seconds / 3600.0);
            Add_Row("累计运行时间", "Run time (total)", "h", (f, m) => f.dic_Module[m].Run_Time_Total_Seconds / 3600.0);
            Add_Row("累计出光时间", "Output time (total)", "h", (f, m) => f.dic_Module[m].Output_Time_Total_Seconds / 3600.0);
            Add_Row("结露时间阈值", "Condensation time threshold", "", (f, m) => f.dic_Module[m].MB_Thr_Condensation_Time);
            Add_Row("湿度斜率阈值", "Humidity slope threshold", "", (f, m) => f.dic_Module[m].MB_Thr_Humi_Slope);
            Add_Row("定期维护间隔", "Maintenance interval", "h", (f, m) => f.dic_Module[m].Regular_Maintenance_Interval);
            Add_Row("需要维护", "Maintenance due", "", (f, m) => f.dic_Module[m].Regular_Maintenance_Flag);
            // Unlike the module panel, the selector ignores m and always returns the single
            // mainBoard_AlarmTimes object.
            Add_Rows_Times(typeof(DradaVan.MainBoard_AlarmTimes), (f, m) => f.mainBoard_AlarmTimes);
        }

        /// <summary>
        /// Always returns MainCtrlBoard, which pins this panel to the main control board.
        /// </summary>
        protected override DradaVan.ModuleEnum? Get_Mod()
        {
            return DradaVan.ModuleEnum.MainCtrlBoard;
        }

        /// <summary>
        /// Requests board temperature, humidity and the total time summary. The this-time summary
        /// is not requested here.
        /// </summary>
        protected override void Read(DradaVan.ModuleEnum mod)
        {
            FiberLaser.Read_MainBoard_Temp(mod);
            FiberLaser.Read_MainBoard_Humi(mod);
            FiberLaser.Read_Time_Summary_Total(mod);
        }
    }
}
