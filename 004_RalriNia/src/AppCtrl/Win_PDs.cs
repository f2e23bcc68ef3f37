/*
 * Gives one window per module-indexed data set. A combo box picks Module_1 to Module_12. A nested
 * panel overrides Get_Mod to follow that combo and overrides Read to run a supplied request
 * delegate. Win_PDs and Win_Register only supply that delegate and their rows. Closing hides the
 * window, so the same instance and its rows survive for later display and report writes.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace RalriNia.AppCtrl
{
    using DradaVan = global::DradaVan.DradaVan;

    /// <summary>
    /// 按 combo_Mod 选择的模块（Module_1..Module_12）显示数值的窗口；关闭时只隐藏
    /// </summary>
    public class Win_Mod_Values : Window
    {
        public ComboBox combo_Mod = new ComboBox() { Width = 130, Margin = new Thickness(5), HorizontalAlignment = HorizontalAlignment.Left };
        protected MyModPanel myPanel;

        protected class MyModPanel : MyValuePanel
        {
            public ComboBox combo_Mod;
            public Action<DradaVan, DradaVan.ModuleEnum> read;

            /// <summary>
            /// The combo index maps directly to the enum name: index 0 gives Module_1 and index 11
            /// gives Module_12. An index of -1 gives null, so the rows show "--".
            /// </summary>
            protected override DradaVan.ModuleEnum? Get_Mod()
            {
                if (combo_Mod.SelectedIndex < 0) return null;
                return (DradaVan.ModuleEnum)Enum.Parse(typeof(DradaVan.ModuleEnum), "Module_" + (combo_Mod.SelectedIndex + 1));
            }

            protected override void Read(DradaVan.ModuleEnum mod)
            {
                // The delegate uses the bound laser, so it runs only after Init. Timer_Tick
                // guarantees this by checking FiberLaser first.
                read(FiberLaser, mod);
            }
        }

        public Win_Mod_Values(string cn, string en, Action<DradaVan, DradaVan.ModuleEnum> read)
        {
            myPanel = new MyModPanel() { combo_Mod = combo_Mod, read = read };
            Title = MainWindow.isEnglish ? en : cn;
            Width = 420;
            Height = 480;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            for (int i = 1; i <= 12; i++)
            {
                combo_Mod.Items.Add(new ComboBoxItem() { Content = "Module_" + i });
            }
            // Selecting index 0 before the handler is attached means the initial selection
            // triggers no Refresh.
            combo_Mod.SelectedIndex = 0;
            // A new selection redraws at once from cached values instead of waiting up to one
            // second for the next tick.
            combo_Mod.SelectionChanged += (s, e) => myPanel.Refresh();
            DockPanel dock = new DockPanel();
            DockPanel.SetDock(combo_Mod, Dock.Top);
            dock.Children.Add(combo_Mod);
            dock.Children.Add(myPanel);
            Content = dock;
        }

        public void Init(DradaVan fiberLaser)
        {
            myPanel.Init(fiberLaser);
        }

        public void Unbind()
        {
            myPanel.Unbind();
        }

        public void Write_Report(MyClass.MyReport myReport)
        {
            myPanel.Write_Report(myReport);
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // Cancelling the close keeps the window object alive, so callers can Show it again.
            // Its timer keeps ticking but does nothing while hidden.
            e.Cancel = true;
            Hide();
        }
    }

    /// <summary>
    /// 各 PD 的电压和增益
    /// </summary>
    public class Win_PDs : Win_Mod_Values
    {
        /// <summary>
        /// Each visible tick sends two requests: PD voltages, then PD gains.
        /// </summary>
        public Win_PDs() : base("PD电压", "PDs", (f, mod) => { f.Read_3000B_PD(mod); f.Read_3000B_PD_Gain(mod); })
        {
            for (int i = 0; i < 8; i++)
            {
                // The copy is needed because a for loop shares one variable across iterations.
                // Without it, every lambda would read PDs_Volt[8].
                int n = i;
                myPanel.Add_Row("PD" + (n + 1) + "电压", "PD" + (n + 1) + " voltage", "V", (f, m) => f.dic_Module[m].PDs_Volt[n]);
            }
            myPanel.Add_Row("功率PD增益", "Power PD gain", "", (f, m) => f.dic_Module[m].PowerPD_Gain);
            myPanel.Add_Row("PD1增益", "PD1 gain", "", (f, m) => f.dic_Module[m].PD1_Gain);
            myPanel.Add_Row("PD2增益", "PD2 gain", "", (f, m) => f.dic_Module[m].PD2_Gain);
            myPanel.Add_Row("PD3增益", "PD3 gain", "", (f, m) => f.dic_Module[m].PD3_Gain);
            myPanel.Add_Row("PD4增益", "PD4 gain", "", (f, m) => f.dic_Module[m].PD4_Gain);
            myPanel.Add_Row("PD5增益", "PD5 gain", "", (f, m) => f.dic_Module[m].PD5_Gain);
            myPanel.Add_Row("PD6增益", "PD6 gain", "", (f, m) => f.dic_Module[m].PD6_Gain);
            myPanel.Add_Row("PD7增益", "PD7 gain", "", (f, m) => f.dic_Module[m].PD7_Gain);
            myPanel.Add_Row("PD8增益", "PD8 gain", "", (f, m) => f.dic_Module[m].PD8_Gain);
        }
    }

    /// <summary>
    /// FPGA 状态寄存器（十六进制和各位）
    /// </summary>
    public class Win_Register : Win_Mod_Values
    {
        public Win_Register() : base("寄存器", "Register", (f, mod) => f.Read_Register_State(mod))
        {
            // X8 pads to eight hex digits, so a state of 5 shows as "0x00000005".
            myPanel.Add_Row("状态寄存器", "State register", "", (f, m) => f.dic_Module[m].Register_State == null ? null : "0x" + f.dic_Module[m].Register_State.Value.ToString("X8"));
            for (int i = 0; i < 32; i++)
            {
                int bit = i;
                // Each bit row shifts and masks one bit. A state of 5 gives Bit0 = 1, Bit1 = 0 and
                // Bit2 = 1. While no state has been read, every row returns null and shows "--".
                myPanel.Add_Row("Bit" + bit, "Bit" + bit, "", (f, m) => f.dic_Module[m].Register_State == null ? (object)null : (f.dic_Module[m].Register_State.Value >> bit) & 1);
            }
        }
    }
}
