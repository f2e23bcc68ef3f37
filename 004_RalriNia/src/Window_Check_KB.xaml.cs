/*
 * Shows the power calibration check for one laser. Init picks the module, subscribes to the
 * laser's power-AD, K and B callbacks and asks the laser for K and B. Each callback that belongs
 * to that module stores its value and redraws all four labels. Window_Closed removes the
 * subscriptions. Init must run before the window gets callbacks, and Window_Closed needs
 * FiberLaser to have been set by Init.
 */
using System;
using System.Windows;

namespace RalriNia
{
    using DradaVan = global::DradaVan.DradaVan;

    /// <summary>
    /// Window_Check_KB.xaml 的交互逻辑：功率校准的 K/B 检查。
    /// 窗口打开期间主窗口只轮询功率 AD（MySetting.isCheckKB），这里显示 AD、K、B 和 K * AD + B 算出的功率，
    /// 供与功率计读数对照。
    /// </summary>
    public partial class Window_Check_KB : Window
    {
        private DradaVan FiberLaser;
        private DradaVan.ModuleEnum mod;
        /// <summary>
        /// The three values stay null until their first callback arrives, and a null one is shown
        /// as "NaN".
        /// </summary>
        private double? ad = null;
        private double? k = null;
        private double? b = null;

        public event UserCtrl.MySetting.dLog log_CallBack;

        public Window_Check_KB()
        {
            InitializeComponent();
            if (MainWindow.isEnglish)
            {
                Title = "K/B Check";
                lb_Mod_Tip.Content = "Module";
                lb_AD_Tip.Content = "Power AD";
                lb_Power_Tip.Content = "Power (W)";
            }
            else
            {
                Title = "K/B 检查";
                lb_Mod_Tip.Content = "模块";
                lb_AD_Tip.Content = "功率 AD";
                lb_Power_Tip.Content = "功率 (W)";
            }
        }

        public void Init(DradaVan fiberLaser)
        {
            FiberLaser = fiberLaser;
            // 高功率读主控板，中功率读整机（与主窗口轮询功率 AD 的模块一致）
            mod = FiberLaser.myGroup == DradaVan.GroupEnum.High_Power_高功率 ? DradaVan.ModuleEnum.MainCtrlBoard : DradaVan.ModuleEnum.ALL;
            lb_Mod.Content = mod.ToString();

            FiberLaser.CallBack_Power_AD += FiberLaser_CallBack_Power_AD;
            FiberLaser.CallBack_K_value += FiberLaser_CallBack_K_value;
            FiberLaser.CallBack_B_value += FiberLaser_CallBack_B_value;

            if (mod == DradaVan.ModuleEnum.MainCtrlBoard)
            {
                // K and B are read once at Init, each through the reader that matches the module.
                // The AD value then keeps arriving from the polling.
                FiberLaser.Read_MB_K_Value(mod);
                FiberLaser.Read_MB_B_Value(mod);
            }
            else
            {
                FiberLaser.Read_3000B_K_Value(mod);
                FiberLaser.Read_3000B_B_Value(mod);
            }
        }

        private void FiberLaser_CallBack_Power_AD(DradaVan.ModuleEnum mod, double value)
        {
            // The laser raises these callbacks for every module it reads, so values from any other
            // module are dropped.
            if (mod != this.mod)
                return;
            ad = value;
            Refresh();
        }

        private void FiberLaser_CallBack_K_value(DradaVan.ModuleEnum mod, double value)
        {
            if (mod != this.mod)
                return;
            k = value;
            Refresh();
        }

        private void FiberLaser_CallBack_B_value(DradaVan.ModuleEnum mod, double value)
        {
            if (mod != this.mod)
                return;
            b = value;
            Refresh();
        }

        private void Refresh()
        {
            // Dispatcher.Invoke runs the label updates on the window's thread, whichever thread
            // raised the callback.
            Dispatcher.Invoke(() =>
            {
                lb_AD.Content = ad?.ToString() ?? "NaN";
                lb_K.Content = k?.ToString() ?? "NaN";
                lb_B.Content = b?.ToString() ?? "NaN";
                // Power is K * AD + B, rounded to two decimals. For example, K = 0.0123, AD = 1000
                // and B = 1.5 give 12.3 + 1.5, which shows as "13.8". Until all three values are
                // known, the label shows "NaN".
                if (ad != null && k != null && b != null)
                    lb_Power.Content = Math.Round(k.Value * ad.Value + b.Value, 2).ToString();
                else
                    lb_Power.Content = "NaN";
            });
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // Unsubscribing stops the laser from calling Refresh on a window that has already
            // closed.
            FiberLaser.CallBack_Power_AD -= FiberLaser_CallBack_Power_AD;
            FiberLaser.CallBack_K_value -= FiberLaser_CallBack_K_value;
            FiberLaser.CallBack_B_value -= FiberLaser_CallBack_B_value;
        }
    }
}
