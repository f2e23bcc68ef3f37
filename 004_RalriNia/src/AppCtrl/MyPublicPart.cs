/*
 * Builds the shared laser information panel: rows for serial number, part number, machine type,
 * output power, enable and water flow, plus an expander whose content is a nested value panel for
 * mixed-mode settings. Both panels take selector lambdas over the laser object and a module key.
 * Init, Unbind and ClearUI each run on the base first and are then forwarded to the nested panel,
 * so the expander rows stay in step with the outer rows. The dual-wavelength variant only appends
 * rows to the nested panel through the overridable mode-row hook.
 */
using System.Windows.Controls;

namespace RalriNia.AppCtrl
{
    using DradaVan = global::DradaVan.DradaVan;

    /// <summary>
    /// 各页共用的激光器信息：SN、PN、机型、功率、使能；展开“混合模式”显示功率设定、频率、占空比
    /// </summary>
    public class MyPublicPart : MyValuePanel
    {
        public Expander expander_Mode_Mixed = new Expander();
        protected MyValuePanel myMode_Mixed = new MyValuePanel();

        public MyPublicPart()
        {
            header_CN = "激光器";
            header_EN = "Laser";
            Add_Row("SN", "SN", "", (f, m) => f.dic_Module[m].SN);
            Add_Row("PN", "PN", "", (f, m) => f.dic_Module[m].PN);
            Add_Row("机型", "Model", "", (f, m) => f.dic_MachineType[m]);
            Add_Row("输出功率", "Output power", "W", (f, m) => f.dic_Module[m].Power_W);
            Add_Row("使能", "Enable", "", (f, m) => f.dic_Module[m].Enable);
            Add_Row("水流量", "Water flow", "L/min", (f, m) => f.dic_Module[m].Water_Flow);
            expander_Mode_Mixed.Header = Title("混合模式", "Mixed mode");
            expander_Mode_Mixed.Content = myMode_Mixed;
            stackPanel.Children.Add(expander_Mode_Mixed);
            // This is a virtual call from the constructor, so a subclass override runs before that
            // subclass's constructor body. myMode_Mixed is already set by its field initializer at
            // that point.
            Add_Mode_Rows();
        }

        protected virtual void Add_Mode_Rows()
        {
            myMode_Mixed.Add_Row("功率设定", "Power setting", "%", (f, m) => f.dic_Module[m].Pout);
            myMode_Mixed.Add_Row("频率", "Frequency", "Hz", (f, m) => f.dic_Module[m].Freq);
            myMode_Mixed.Add_Row("占空比", "Duty cycle", "%", (f, m) => f.dic_Module[m].PWM);
            myMode_Mixed.Add_Row("功率闭环", "Power closed loop", "", (f, m) => f.dic_Module[m].Power_Closed_Loop_Enable);
        }

        public override void Init(DradaVan fiberLaser)
        {
            base.Init(fiberLaser);
            myMode_Mixed.Init(fiberLaser);
        }

        public override void Unbind()
        {
            base.Unbind();
            myMode_Mixed.Unbind();
        }

        public override void ClearUI()
        {
            base.ClearUI();
            myMode_Mixed.ClearUI();
        }

        protected override void Read(DradaVan.ModuleEnum mod)
        {
            FiberLaser.Read_Power_W(mod);
            // Frequency and pulse width are requested only while the mixed-mode section is open,
            // so a collapsed expander issues no reads for its hidden rows.
            if (expander_Mode_Mixed.IsExpanded)
            {
                FiberLaser.Read_FREQ(mod);
                FiberLaser.Read_PW(mod);
            }
        }
    }

    /// <summary>
    /// 双波长激光器的共用信息：另显示 1080nm / 915nm 两路的功率设定和 915nm 开关
    /// </summary>
    public class MyPublicPart_DW : MyPublicPart
    {
        public MyPublicPart_DW()
        {
            // The base constructor has already set the single-wavelength header, and these
            // assignments replace it.
            header_CN = "激光器（双波长）";
            header_EN = "Laser (dual wavelength)";
        }

        protected override void Add_Mode_Rows()
        {
            // The shared mode rows are added first, so the dual-wavelength rows appear below them.
            base.Add_Mode_Rows();
            myMode_Mixed.Add_Row("MO功率设定 1080nm", "MO power 1080nm", "%", (f, m) => f.dic_Module[m].Pout_MO_1080nm);
            myMode_Mixed.Add_Row("MO功率设定 915nm", "MO power 915nm", "%", (f, m) => f.dic_Module[m].Pout_MO_915nm);
            myMode_Mixed.Add_Row("功率设定 915nm", "Power setting 915nm", "%", (f, m) => f.dic_Module[m].Pout_915nm);
            myMode_Mixed.Add_Row("915nm开关", "915nm switch", "", (f, m) => f.dic_Module[m]._915nm_Switch);
        }
    }
}
