/*
 * Shows a progress bar that fills one step per timer tick and then hides itself. Start makes the
 * control visible and starts a System.Timers.Timer. Each Elapsed tick moves to the UI thread and
 * adds 1 to progressBar1 until Maximum is reached. At that point Finished_CallBack is raised, the
 * control hides and the value resets to 0.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace RalriNia
{
    /// <summary>
    /// MyProgressBar_Old.xaml 的交互逻辑
    /// </summary>
    public partial class MyProgressBar_Old : UserControl
    {
        private System.Timers.Timer timer = new System.Timers.Timer();
        /// <summary>
        /// Tick interval in milliseconds. It is read only in Start, so a change applies to the next
        /// run. With Maximum 100 and 5 ms, a full run from 0 takes at least 500 ms.
        /// </summary>
        private int gapTime = 5;

        public MyProgressBar_Old()
        {
            InitializeComponent();
            this.Visibility = Visibility.Hidden;
            timer.Elapsed += timer_Elapsed;
        }

        [System.ComponentModel.Description("间隔时间(ms)"), System.ComponentModel.DefaultValue(typeof(Int32), "5")]
        public int GapTime
        {
            get { return gapTime; }
            set { gapTime = value; }
        }

        public delegate void dFinished();
        public event dFinished Finished_CallBack;

        public void Start()
        {
            this.Visibility = Visibility.Visible;
            timer.Interval = gapTime;
            timer.Start();
        }

        void timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Stopping first keeps ticks from piling up while the UI thread is busy. The timer
            // restarts only after an increment, so a run ends simply by not restarting.
            timer.Stop();
            this.Dispatcher.Invoke(new Action(delegate
                {
                    if (progressBar1.Value < progressBar1.Maximum)
                    {
                        progressBar1.Value += 1;
                        timer.Start();
                    }
                    else
                    {
                        // The callback runs on the UI thread before the reset, so handlers still
                        // see the full bar.
                        if (Finished_CallBack != null)
                        {
                            Finished_CallBack();
                        }
                        this.Visibility = Visibility.Hidden;
                        progressBar1.Value = 0;
                    }
                }));
        }




    }
}
