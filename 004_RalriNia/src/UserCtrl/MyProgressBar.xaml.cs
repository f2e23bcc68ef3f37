/*
 * Draws a striped, skewed progress strip that is rebuilt from rectangles on every change. A
 * System.Timers.Timer drives it in two modes chosen by isWaiting. While waiting, each tick shifts
 * the strip sideways and redraws it fully filled. After Start, each tick fills one more block
 * until maxValue is reached, then raises Finished_CallBack and collapses the control. Step
 * advances one block without the timer. maxValue comes from the control's width in
 * UserControl_SizeChanged, so the strip has no blocks before the first size change.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.ComponentModel;
using System.Timers;

namespace RalriNia.UserCtrl
{
    /// <summary>
    /// MyProgressBar.xaml 的交互逻辑
    /// </summary>
    public partial class MyProgressBar : UserControl
    {
        public delegate void dFinished();
        /// <summary>
        /// The setter only stores the value; it becomes the timer interval the next time IsWaiting
        /// is assigned, which Start also does.
        /// </summary>
        [Description("间隔时间(ms)"), DefaultValue(50)]
        public int GapTime
        {
            get { return gapTime; }
            set
            {
                gapTime = value;
            }
        }
        #region---变量声明---
        #region---私有变量---
        private int gapTime = 50;
        /// <summary>
        /// Elapsed fires on a thread-pool thread, so every UI change the handlers make goes through
        /// Dispatcher.Invoke.
        /// </summary>
        private Timer timer = new Timer();
        private bool shake = false;
        /// <summary>
        /// Starts true, but the timer does not run until IsWaiting is assigned or Start is called.
        /// </summary>
        private bool isWaiting = true;

        private Brush foreBrush = new SolidColorBrush(System.Windows.Media.Colors.Cyan);
        private Brush backBrush = new SolidColorBrush(System.Windows.Media.Colors.Gray);
        private Brush biasBrush = new SolidColorBrush(System.Windows.Media.Colors.Black);
        private Brush borderBrush = new SolidColorBrush(System.Windows.Media.Colors.Black);
        private Thickness borderThickness = new Thickness(3);

        /// <summary>
        /// Value counts drawn blocks, stripes included, that are already filled; maxValue is the
        /// total block count derived from the width.
        /// </summary>
        private int Value = 0;
        private int maxValue = 0;
        #endregion
        public event dFinished Finished_CallBack;   // 进度完成后的回调函数
        #endregion
        #region---初始化---
        #region---构造初始化---
        public MyProgressBar()
        {
            InitializeComponent();
            #region---Event add---
            timer.Elapsed += timer_Elapsed;
            #endregion
        }
        #endregion
        #endregion
        #region---事件---
        #region---定时器---
        #region---启动进度条---
        public void Start()
        {
            // Assigning false stops the timer, resets Value to 0 and sets the interval to gapTime,
            // so the restart below counts up from an empty strip.
            IsWaiting = false;
            this.Visibility = System.Windows.Visibility.Visible;
            timer.Start();
        }
        #endregion
        private void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // The waiting branch leaves the timer running, and with the timer's default auto-reset
            // it keeps ticking until IsWaiting is set to false.
            if (isWaiting)
            {
                timer_Elapsed_Waitting();
                return;
            }
            // The timer stops before the UI work and restarts only after the redraw, so at most
            // one progress tick is handled at a time.
            timer.Stop();
            this.Dispatcher.Invoke(new Action(() =>
            {
                try
                {
                    // When maxValue is still 0 (no size change yet), nothing happens here and the
                    // timer stays stopped, so neither the callback nor the collapse ever runs.
                    if (Value < maxValue)
                    {
                        Value++;
                        CreatBlock();
                        if (Value < maxValue)
                        {
                            timer.Start();
                        }
                        else
                        {
                            if (Finished_CallBack != null)
                            {
                                Finished_CallBack();
                            }
                            // The control hides itself after finishing; Start makes it visible
                            // again.
                            this.Visibility = System.Windows.Visibility.Collapsed;
                        }
                    }
                }
                catch (Exception)
                {
                }
            }));
        }

        private void timer_Elapsed_Waitting()
        {
            // Flipping shake each tick moves the strip between a -5 px and a 0 left margin, which
            // makes the full strip jitter while waiting.
            shake = !shake;
            this.Dispatcher.Invoke(new Action(() =>
            {
                try
                {
                    if (shake)
                    {
                        stackPanel.Margin = new Thickness(-5, 0, 0, 0);
                    }
                    else
                    {
                        stackPanel.Margin = new Thickness(0, 0, 0, 0);
                    }
                    CreatBlock();
                }
                catch (Exception)
                {
                }
            }));
        }
        #endregion

        #region---按步进度条---
        /// <summary>
        /// Step neither raises Finished_CallBack nor collapses the control, and it does nothing
        /// once Value reaches maxValue. It calls CreatBlock directly, so it has to run on the UI
        /// thread.
        /// </summary>
        public void Step()
        {
            if (Value < maxValue)
            {
                Value++;
                CreatBlock();
            }
        }
        #endregion
        #endregion

        #region---对外暴露属性---
        #region---是否等待状态---
        [Description("是否处于等待状态"), DefaultValue(typeof(bool), "True")]
        public bool IsWaiting
        {
            get
            {
                return isWaiting;
            }

            set
            {
                isWaiting = value;
                // GapTime changes become the interval here.
                timer.Interval = gapTime;
                if (isWaiting)
                {
                    // While waiting, Value equals maxValue, so the redraws show every odd block in
                    // the foreground brush.
                    Value = maxValue;
                    timer.Start();
                }
                else
                {
                    timer.Stop();
                    Value = 0;
                }
            }
        }
        #endregion
        #region---前景色---
        [Description("前景色(已加载部分)"), DefaultValue(typeof(Brush), "Cyan")]
        public Brush ForeBrush
        {
            get
            {
                return foreBrush;
            }

            set
            {
                // Each brush setter redraws at once so the new colour appears without waiting for
                // a tick.
                foreBrush = value;
                CreatBlock();
            }
        }
        #endregion
        #region---背景色---
        [Description("背景色(未加载部分)"), DefaultValue(typeof(Brush), "Gray")]
        public Brush BackBrush
        {
            get
            {
                return backBrush;
            }

            set
            {
                backBrush = value;
                CreatBlock();
            }
        }
        #endregion
        #region---斜纹色---
        [Description("斜纹色"), DefaultValue(typeof(Brush), "Black")]
        public Brush BiasBrush
        {
            get
            {
                return biasBrush;
            }

            set
            {
                biasBrush = value;
                CreatBlock();
            }
        }
        #endregion
        #region---边框色---
        [Description("边框色"), DefaultValue(typeof(Brush), "Black")]
        public Brush BorderColor
        {
            get
            {
                return borderBrush;
            }
            set
            {
                borderBrush = value;
                // Border colour and thickness go straight to myBorder and need no redraw.
                myBorder.BorderBrush = borderBrush;
            }
        }
        #endregion
        #region---边框宽度---
        [Description("边框宽度"), DefaultValue(typeof(Thickness), "3")]
        public Thickness Border_Thickness
        {
            get { return borderThickness; }
            set
            {
                borderThickness = value;
                myBorder.BorderThickness = borderThickness;
            }
        }
        #endregion
        #endregion
        #region---方法---
        private void CreatBlock()
        {
            // All blocks are discarded and rebuilt on each call, so the cost grows with maxValue.
            stackPanel.Children.Clear();
            for (int i = 0; i < maxValue; i++)
            {
                // Even indexes are 6 px stripes in BiasBrush. Odd indexes are 12 px blocks,
                // ForeBrush when i < Value and BackBrush otherwise. With maxValue 43 and Value 10,
                // blocks 1, 3, 5, 7 and 9 are foreground, and every block is skewed by -35
                // degrees.
                Rectangle block = new Rectangle()
                {
                    Width = i % 2 == 0 ? 6 : 12,
                    VerticalAlignment = System.Windows.VerticalAlignment.Stretch,
                    Fill = i % 2 == 0 ? BiasBrush : i < Value ? ForeBrush : BackBrush,
                    RenderTransform = new SkewTransform() { AngleX = -35 }
                };
                stackPanel.Children.Add(block);
            }
        }
        #endregion

        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Example: an ActualWidth of 200 gives 200 / 5 + 3 = 43 blocks, so a full run takes 43
            // ticks of gapTime.
            maxValue = (int)(this.ActualWidth / 5 + 3);
            CreatBlock();
        }
    }
}
