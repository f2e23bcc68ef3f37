/*
 * Runs a timed aging program for one laser row. Load_Age_Config copies a list of steps and totals
 * their seconds, and Continue, Suspend and Abort switch the running state. Do_Age is called by a
 * timer: it adds elapsed wall time and sends power, frequency and pulse width whenever the current
 * step changes. These methods share age_UsedSecond, age_Step, dt_Age_Last and age_Running, and
 * setting age_Step to -1 makes the next Do_Age resend the parameters. Refresh_Age redraws the
 * total, remaining and progress labels from the same fields.
 */
using RalriNia.MultiAge;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace RalriNia.UserCtrl
{
    /// <summary>
    /// MyLaserItem 的老化部分：Window_AgeManage 的一行（网络模块 ID、老化方案、开始/暂停/终止、剩余时间与进度）
    /// </summary>
    public partial class MyLaserItem : UserControl
    {
        public delegate void dZLAN_Module(string ID, string name);
        /// <summary>
        /// 在行内修改名称后回调（网络模块 ID，新名称）
        /// </summary>
        public event dZLAN_Module CallBack_ChangeName;

        /// <summary>
        /// 网络模块 ID（老化时才有）
        /// </summary>
        private string devID = null;
        /// <summary>
        /// 老化方案（每行一份拷贝）
        /// </summary>
        private List<AgeClass> list_Age = null;
        /// <summary>
        /// Sum of all step durations; only Load_Age_Config sets it.
        /// </summary>
        private double age_TotalSecond = 0;
        /// <summary>
        /// Seconds aged so far, clamped to age_TotalSecond when the program finishes; Suspend keeps
        /// it, and Abort and Load_Age_Config reset it to 0.
        /// </summary>
        private double age_UsedSecond = 0;
        /// <summary>
        /// Time of the previous counted tick. Null means the next tick only starts the clock, so
        /// time spent paused or disconnected is not counted.
        /// </summary>
        private DateTime? dt_Age_Last = null;
        private bool age_Running = false;
        /// <summary>
        /// 已下发参数的步骤号，-1 表示需要重新下发（开始或继续时）
        /// </summary>
        private int age_Step = -1;

        /// <summary>
        /// 老化用：网络模块 ID、名称、IP，列宽与 Window_AgeManage 的表头一致（可选列由 Show_* 设置）
        /// </summary>
        public void Init(string devID, string name, string ip)
        {
            this.devID = devID;
            lb_ID.Content = devID;
            // The red switch is placed in column 16 while column_Red is collapsed to zero width
            // and column_Red_Age gets a width of 50.
            Grid.SetColumn(mySwitch_Red, 16);
            column_Red.Width = new GridLength(0);
            column_Red_Age.Width = new GridLength(50);
            column_COMM.Width = new GridLength(60);
            column_Alarm.Width = new GridLength(60);
            column_Laser.Width = new GridLength(60);
            column_CtrlMode.Width = new GridLength(80);
            column_Start_or_Stop.Width = new GridLength(80);
            column_Abort.Width = new GridLength(60);
            // This runs before any program is loaded, so the labels first show 0天 00:00:00 and
            // 0.0%; the IP and name are then set by the two-argument Init.
            Refresh_Age();
            Init(ip, name);
        }

        public bool Show_ID
        {
            set { column_ID.Width = new GridLength(value ? 100 : 0); }
        }
        public bool Show_Name
        {
            set { column_Name.Width = new GridLength(value ? 100 : 0); }
        }
        /// <summary>
        /// 功率、频率、脉宽三列
        /// </summary>
        public bool Show_CtrlSignal
        {
            set
            {
                column_Power.Width = new GridLength(value ? 70 : 0);
                column_Freq.Width = new GridLength(value ? 80 : 0);
                column_PW.Width = new GridLength(value ? 70 : 0);
            }
        }
        public bool Show_TotalTime
        {
            set { column_TotalTime.Width = new GridLength(value ? 145 : 0); }
        }
        public bool Show_RemainTime
        {
            set { column_RemainTime.Width = new GridLength(value ? 145 : 0); }
        }
        public bool Show_Progress
        {
            set { column_Progress.Width = new GridLength(value ? 65 : 0); }
        }
        public bool Show_SN
        {
            set { column_SN.Width = new GridLength(value ? 120 : 0); }
        }

        /// <summary>
        /// 导入老化方案：从头开始，未开始老化
        /// </summary>
        public void Load_Age_Config(List<AgeClass> list)
        {
            // The laser is switched off first, because loading restarts the program at its
            // beginning and leaves it stopped.
            Stop_Laser();
            // The row builds its own list from item.Copy(), so the list is not shared with the
            // caller or with other rows.
            list_Age = list.Select(item => item.Copy()).ToList();
            age_TotalSecond = list_Age.Sum(item => item.TotalSecond);
            age_UsedSecond = 0;
            age_Running = false;
            age_Step = -1;
            Refresh_Age();
        }

        /// <summary>
        /// 进入内控
        /// </summary>
        public void InnerCtrl()
        {
            if (FiberLaser != null)
            {
                FiberLaser.Write_Mode_Switch(myMod, DradaVan.DradaVan.SwitchEnum.ON);
            }
        }

        /// <summary>
        /// 开始或继续老化
        /// </summary>
        public void Continue()
        {
            // Nothing happens without a loaded program or once it has finished; after finishing,
            // only Abort or a new load lets it start again.
            if (list_Age == null || age_UsedSecond >= age_TotalSecond)
            {
                return;
            }
            age_Running = true;
            // age_Step = -1 makes the next tick resend the current step's parameters, and a null
            // dt_Age_Last starts timing from that tick rather than from the pause.
            age_Step = -1;
            dt_Age_Last = null;
            Refresh_Age();
        }

        /// <summary>
        /// 暂停老化：关光，保留已老化时间
        /// </summary>
        public void Suspend()
        {
            // Calling this while stopped does nothing, so Exit sends no off command for an idle
            // row.
            if (!age_Running)
            {
                return;
            }
            age_Running = false;
            Stop_Laser();
            Refresh_Age();
        }

        /// <summary>
        /// 终止老化：关光，回到方案开头
        /// </summary>
        public void Abort()
        {
            // Unlike Suspend, this always sends the off command when connected and keeps the
            // loaded program for a fresh start.
            age_Running = false;
            age_UsedSecond = 0;
            age_Step = -1;
            Stop_Laser();
            Refresh_Age();
        }

        /// <summary>
        /// 退出：关光并断开
        /// </summary>
        public void Exit()
        {
            Suspend();
            Close();
        }

        private void Stop_Laser()
        {
            // Only the simulation control is switched off; the power, frequency, pulse width and
            // enable values written by Do_Age are left unchanged.
            if (FiberLaser != null && FiberLaser.Connected)
            {
                FiberLaser.Write_Simulation_Ctrl(myMod, DradaVan.DradaVan.SwitchEnum.OFF);
            }
        }

        /// <summary>
        /// 定时器每次调用：只在运行且通讯正常时计时，进入新步骤时下发功率、频率、脉宽并出光，到时关光
        /// </summary>
        private void Do_Age()
        {
            // Being stopped or losing the connection clears the clock, so the gap until
            // communication returns is not counted as aged time.
            if (!age_Running || FiberLaser == null || !FiberLaser.Connected)
            {
                dt_Age_Last = null;
                return;
            }
            DateTime now = DateTime.Now;
            if (dt_Age_Last != null)
            {
                // Only the wall time between two counted ticks is added, whatever the timer
                // interval: ticks at 10:00:00 and 10:00:01.5 add 1.5 s.
                age_UsedSecond += (now - dt_Age_Last.Value).TotalSeconds;
            }
            dt_Age_Last = now;

            // On finishing, the used time is clamped so that progress shows exactly 100.0% and
            // remaining time shows 0, and the laser is switched off.
            if (age_UsedSecond >= age_TotalSecond)
            {
                age_UsedSecond = age_TotalSecond;
                age_Running = false;
                Stop_Laser();
            }
            else
            {
                // Finds the step whose running end time passes the used time. With steps of 60 s
                // and 120 s and 90 s used, end goes from 60 to 180 and step becomes 1. Because
                // used time is below the total here, the loop always stops at the last step or
                // earlier.
                int step = 0;
                double end = list_Age[0].TotalSecond;
                while (age_UsedSecond >= end)
                {
                    step++;
                    end += list_Age[step].TotalSecond;
                }
                // Parameters are written only when the step changes, or once after Continue
                // because age_Step is -1. Power, frequency and pulse width are written before
                // enable and control are switched on.
                if (step != age_Step)
                {
                    age_Step = step;
                    FiberLaser.Write_Pout(myMod, list_Age[step].Power);
                    FiberLaser.Write_FREQ(myMod, list_Age[step].Freq);
                    FiberLaser.Write_PW(myMod, list_Age[step].PW);
                    FiberLaser.Write_Simulation_EN(myMod, DradaVan.DradaVan.SwitchEnum.ON);
                    FiberLaser.Write_Simulation_Ctrl(myMod, DradaVan.DradaVan.SwitchEnum.ON);
                }
            }
            // Dispatcher.Invoke runs the label update on the UI thread, so Do_Age may be called
            // from another thread. The early return above skips this refresh.
            this.Dispatcher.Invoke(Refresh_Age);
        }

        private void Refresh_Age()
        {
            lb_TotalTime.Content = TimeText(age_TotalSecond);
            lb_RemainTime.Content = TimeText(age_TotalSecond - age_UsedSecond);
            // Progress is used divided by total, times 100, with one decimal: 90 of 180 s shows
            // 50.0%. With no program the total is 0, and 0.0% is shown instead of dividing by
            // zero.
            lb_Progress.Content = (age_TotalSecond > 0 ? age_UsedSecond / age_TotalSecond * 100 : 0).ToString("0.0") + "%";
            btn_Start_or_Stop.Content = age_Running ? "暂停" : "开始";
        }

        private static string TimeText(double second)
        {
            // Fractions are dropped before formatting: 90061.7 s becomes 1天 01:01:01.
            TimeSpan ts = TimeSpan.FromSeconds(Math.Floor(second));
            return string.Format("{0}天 {1:00}:{2:00}:{3:00}", ts.Days, ts.Hours, ts.Minutes, ts.Seconds);
        }

        private void btn_Start_or_Stop_Click(object sender, RoutedEventArgs e)
        {
            // Without a loaded program the button only shows a message; otherwise it calls Suspend
            // or Continue depending on age_Running.
            if (list_Age == null)
            {
                MessageBox.Show("未导入设置！");
            }
            else if (age_Running)
            {
                Suspend();
            }
            else
            {
                Continue();
            }
        }

        private void btn_Abort_Click(object sender, RoutedEventArgs e)
        {
            Abort();
        }

        /// <summary>
        /// 老化时双击名称改名
        /// </summary>
        private void Edit_Name()
        {
            // The box starts from the current name with all of it selected, so typing replaces the
            // name.
            tb_Name.Text = LaserName;
            tb_Name.Visibility = Visibility.Visible;
            tb_Name.Focus();
            tb_Name.SelectAll();
        }

        private void tb_Name_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Enter moves focus to tb_Focus, which raises LostFocus on tb_Name and commits the
                // name there.
                tb_Focus.Focus();
            }
        }

        private void tb_Name_LostFocus(object sender, RoutedEventArgs e)
        {
            tb_Name.Visibility = Visibility.Collapsed;
            // Blank or unchanged names are dropped; only a real change updates LaserName and calls
            // back with devID and the new name.
            string name = tb_Name.Text.Trim();
            if (name.Length > 0 && name != LaserName)
            {
                LaserName = name;
                if (CallBack_ChangeName != null)
                {
                    CallBack_ChangeName(devID, name);
                }
            }
        }
    }
}
