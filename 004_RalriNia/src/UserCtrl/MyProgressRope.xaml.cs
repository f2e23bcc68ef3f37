/*
 * Animates a rope-like line whose bend point slides from left to right across column_Mid, one
 * pixel per timer tick. The bend point sinks to row2's height at the middle and rises again, while
 * a percentage label follows it. Start shows the control and starts the timer. Each tick stops the
 * timer, moves the point on the UI thread and restarts it. At the right edge the control raises
 * Finished_CallBack, collapses and resets the point and label to 0.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Timers;

namespace RalriNia.UserCtrl
{
    /// <summary>
    /// MyProgressRope.xaml 的交互逻辑
    /// </summary>
    public partial class MyProgressRope : UserControl
    {
        public delegate void dFinished();
        /// <summary>
        /// Only read by Start, so a new value applies from the next run.
        /// </summary>
        [Description("间隔时间(ms)"), DefaultValue(typeof(int), "5")]
        public int GapTime
        {
            get { return gapTime; }
            set { gapTime = value; }
        }

        #region---变量声明---
        #region---私有变量---
        private Timer timer = new Timer();
        int gapTime = 5;
        #endregion
        #region---对外暴露变量---
        public event dFinished Finished_CallBack;   // 进度完成后的回调函数
        #endregion
        #endregion
        #region---初始化---
        #region---构造初始化---
        public MyProgressRope()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The timer handler is attached on Loaded, so Start before load runs the timer with
        /// nothing listening; a further Loaded leaves a single handler attached.
        /// </summary>
        void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            this.Visibility = System.Windows.Visibility.Collapsed;
            turningPoint.Point = new Point(0, 0);
            // The end point is fixed from column_Mid's width at load time; later width changes are
            // not applied to it.
            endPoint.Point = new Point(column_Mid.ActualWidth, 0);
            #region---Event add---
            timer.Elapsed -= timer_Elapsed;
            timer.Elapsed += timer_Elapsed;
            #endregion
        }
        #endregion
        #endregion
        #region---方法---
        #region---启动进度条---
        public void Start()
        {
            this.Visibility = System.Windows.Visibility.Visible;
            timer.Interval = gapTime;
            timer.Start();
        }
        #endregion
        #endregion
        #region---事件---
        #region---定时器---
        void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // The timer stops before dispatching and restarts only inside the UI callback, so
            // ticks never overlap.
            timer.Stop();
            this.Dispatcher.Invoke(new Action(() =>
            {
                if (turningPoint.Point.X < column_Mid.ActualWidth)
                {
                    double new_x = turningPoint.Point.X + 1;
                    double new_y;
                    // The side is chosen from the old X and the height from new_x. The two halves
                    // form a V whose depth is row2.ActualHeight at the midpoint: with width 200
                    // and height 10, x = 50 gives y = 5, x = 100 gives 10, and x = 150 gives 5.
                    if (turningPoint.Point.X < column_Mid.ActualWidth / 2)
                    {
                        new_y = Get_Y_Left(new_x);
                    }
                    else
                    {
                        new_y = Get_Y_Right(new_x);
                    }
                    turningPoint.Point = new Point(new_x, new_y - 2);
                    myToolTip1.Margin = new Thickness(new_x, new_y - 3, 0, 0);
                    // Example: new_x 50 of width 200 shows "25%".
                    myToolTip1.Text = Math.Round((new_x * 100 / column_Mid.ActualWidth)) + "%";
                    // The sleep blocks the UI thread, so each step takes about gapTime plus 10 ms.
                    System.Threading.Thread.Sleep(10);
                    timer.Start();
                }
                else
                {
                    // Pauses the UI thread 100 ms at 100% before the callback runs and the control
                    // resets.
                    System.Threading.Thread.Sleep(100);
                    if (Finished_CallBack != null)
                    {
                        Finished_CallBack();
                    }
                    this.Visibility = System.Windows.Visibility.Collapsed;
                    turningPoint.Point = new Point(0, 0);
                    myToolTip1.Margin = new Thickness(0, -3, 0, 0);
                    myToolTip1.Text = "0%";
                }
            }));
        }
        private double Get_Y_Left(double x)
        {
            return 2 * row2.ActualHeight * x / column_Mid.ActualWidth;
        }
        private double Get_Y_Right(double x)
        {
            return -2 * row2.ActualHeight * x / column_Mid.ActualWidth + 2 * row2.ActualHeight;
        }
        #endregion
        #endregion
    }
}
