/*
 * Runs a timed self-check of a laser and shows each stage's result both as a coloured
 * Detection_Item and as text lines in listBox1. A click clears the captured values, attaches
 * handlers to the laser's report callbacks and starts a 3-second timer. On each tick a step
 * counter advances, and a handler marshalled to the dispatcher rates the values captured for the
 * stage that just ran, then starts the next stage and sends its read requests. The stages run in a
 * fixed order: communication, main power, external control line, signal line, QBH, coin cell,
 * water flow and red light. The ninth tick stops the timer and detaches the handlers. Most
 * callbacks latch only the first value reported into a shared DetectionClass instance, which the
 * tick handler reads one step later.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DradaVan;
using System.Windows.Threading;
using System.Timers;
using RalriNia.UserCtrl;

namespace RalriNia.AppCtrl
{
    using DradaVan = global::DradaVan.DradaVan;
    public partial class MyDetection : UserControl
    {
        /// <summary>
        /// Per-run record of the values the laser reports. A null field means no report has been
        /// captured, and the tick handler treats that as a failed or NaN result. The start handler
        /// replaces the whole instance, so readings from an earlier run are not carried over.
        /// </summary>
        class DetectionClass
        {
            #region 检测：红光
            public double? Red_VRef = null;                   //检测：红光参考电流
            public bool? Red_Switch = null;                   //检测：红光开关
            public double? Red_Current = null;                //检测：红光采样值
            public bool? Alarm_RedCurr = null;                //检测：红光报警
            public bool isTestRed = false;                    //是否正在测试红光
            public bool firstDoRed = true;                    //是否已经被测试过
            #endregion

            #region 检测：水流量
            public bool? Alarm_WaterFlow = null;  //是否超过水流量限制
            #endregion

            #region 检测：信号线
            public double? OMH = null;  //检测：高发模块状态
            public double? OMT = null;  //检测：透射模块状态
            public bool firstDoSignal = true; //是否被测试过
            #endregion

            #region 检测：QBH
            public DateTime? Machine_Date = null;  //检测：机器运行时间
            public double? QBHT_Alarm_Value = null;  //检测：QBH允许的最大温度值
            public double? QBH_Temp = null;  //检测：QBH温度值（采样值）
            public bool? Alarm_QBH_Temp_Over = null;  //检测：QBH温度过高
            public bool? Alarm_QBH_Miss = null;  //检测：QBH缺失
            #endregion

            #region 检测：外控线
            public bool? OuterLine_PWM = null;      //外控线：调制信号
            public bool? OuterLine_EN = null;       //外控线：激光使能       
            public bool? OuterLine_Ctrl = null;  //检测：外控信号
            public bool? OuterLine_10Vol = null;    //外控线：0-10V电压
            #endregion

            #region 检测：主电源
            public double? Drive1_43V = null;       //检测：主电源 No.1
            public double? Drive2_43V = null;       //检测：主电源 No.2
            public double? Drive3_43V = null;       //检测：主电源 No.3
            public double? Drive4_43V = null;       //检测：主电源 No.4
            #endregion           
        }

        /// <summary>
        /// Laser connection supplied by Init. Every read, write and callback subscription goes
        /// through it, and the start handler returns at once while it is null.
        /// </summary>
        DradaVan FiberLaser;
        /// <summary>
        /// Tick counter that selects the stage in timer_Elapsed. It is reset to 0 just before the
        /// timer starts, so the first Elapsed event sees 1.
        /// </summary>
        private int times = 0;
        private DetectionClass detectionClass = new DetectionClass();
        /// <summary>
        /// Raises Elapsed every 3000 ms on a thread-pool thread, which gives each stage about three
        /// seconds for the laser's replies to arrive before they are rated.
        /// </summary>
        System.Timers.Timer timer = new System.Timers.Timer(3000);

        /// <summary>
        /// Set when a run starts and cleared when it ends, either after a communication failure on
        /// tick 1 or on tick 9. While it is set, further clicks cannot start an overlapping run.
        /// </summary>
        private bool testing = false;  //是否正在检测

        public MyDetection()
        {
            InitializeComponent();
            // In English mode only the button caption changes; every status line written to
            // listBox1 stays in Chinese.
            if (MainWindow.isEnglish)
            {
                 myBarButton2.Text = "Testting";
            }
        }

        /// <summary>
        /// Must be called before a test can start, because the click handler does nothing while
        /// FiberLaser is null. It only attaches the tick handler; the timer itself is started by
        /// the button click.
        /// </summary>
        public void Init(DradaVan fiberLaser)
        {
            this.FiberLaser = fiberLaser;
            timer.Elapsed += timer_Elapsed;
        }

        /// <summary>
        /// Loads an image file into a System.Drawing bitmap and converts it through
        /// Algorithm.BitmapToImageSource so a Detection_Item can display it.
        /// </summary>
        private void InitBarButton(Detection_Item btn, string path)
        {
            System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(path);
            btn.Source = Algorithm.BitmapToImageSource(bitmap);
        }





        /// <summary>
        /// Each tick finishes the stage that the previous tick started and then starts the next
        /// one, so a stage's replies are read about 3 s after its requests were sent. Example: tick
        /// 1 confirms communication and requests the four drive voltages, tick 2 rates those
        /// voltages, and tick 9 ends the run.
        /// </summary>
        void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Incremented on the timer thread before marshalling, so the branch taken below
            // depends only on how many ticks have elapsed since the click.
            times++;
            // Every read, write and alarm-counter reset in this sequence is aimed at the whole
            // (single-module) laser.
            DradaVan.ModuleEnum myMod = DradaVan.ModuleEnum.ALL;
            #region
            // Elapsed is raised off the UI thread, and the list box and detection items may only
            // be touched on the dispatcher thread. Invoke runs the block there and waits until it
            // has finished.
            this.Dispatcher.Invoke(() =>
            {
                if (times == 1)
                {
                    // Without a connection no later stage can receive replies. The run therefore
                    // ends here: the timer stops, the callbacks are detached and the button offers
                    // a retry.
                    if (FiberLaser.Connected)
                    {
                        listBox1.Items.Add("通讯：正常");
                        listBox1.Items.Add("");
                        detection_COM.Stop();
                        detection_COM.ResultLevel = Detection_Item.Level.Green;

                        //开始检测主电源
                        detection_MainPower.Visibility = System.Windows.Visibility.Visible;
                        detection_MainPower.Start();
                        // These calls only send requests. The replies come back through the Drive
                        // callbacks bound at the click, and tick 2 reads the stored values.
                        FiberLaser.Read_Drive1_Power_43V(myMod);
                        FiberLaser.Read_Drive2_Power_43V(myMod);
                        FiberLaser.Read_Drive3_Power_43V(myMod);
                        FiberLaser.Read_Drive4_Power_43V(myMod);
                    }
                    else
                    {
                        listBox1.Items.Add("通讯：异常");
                        listBox1.Items.Add("");
                        detection_COM.Stop();
                        detection_COM.ResultLevel = Detection_Item.Level.Red;
                        timer.Stop();
                        Unbind();
                        myBarButton2.Text = "重新检测";
                        testing = false;
                    }
                }
                else if (times == 2)
                {
                    // IsOverVol returns null for a reading that never arrived, and null is not
                    // equal to 0, so a missing voltage turns the item red. Example: 40, 41, 44.9
                    // and 35 all give 0 and the item is green; 46 on any board gives 1 and the
                    // item is red.
                    int? is1 = IsOverVol(detectionClass.Drive1_43V);
                    int? is2 = IsOverVol(detectionClass.Drive2_43V);
                    int? is3 = IsOverVol(detectionClass.Drive3_43V);
                    int? is4 = IsOverVol(detectionClass.Drive4_43V);



                    if (is1 == 0 && is2 == 0 && is3 == 0 && is4 == 0)
                    {
                        detection_MainPower.ResultLevel = Detection_Item.Level.Green;
                    }
                    else
                    {
                        detection_MainPower.ResultLevel = Detection_Item.Level.Red;
                    }
                    // The text uses the same 35–45 band as IsOverVol, so the words match the
                    // colour: above 45 reads over-voltage, below 35 reads under-voltage, and null
                    // reads NaN.
                    string result1 = GetMainPowerResult(detectionClass.Drive1_43V);
                    string result2 = GetMainPowerResult(detectionClass.Drive2_43V);

                    string result3 = GetMainPowerResult(detectionClass.Drive3_43V);
                    string result4 = GetMainPowerResult(detectionClass.Drive4_43V);

                    listBox1.Items.Add("主电源 NO.1：" + result1);
                    listBox1.Items.Add("主电源 NO.2：" + result2);
                    listBox1.Items.Add("主电源 NO.3：" + result3);
                    listBox1.Items.Add("主电源 NO.4：" + result4);
                    listBox1.Items.Add("");

                    detection_MainPower.Stop();

                    //开始检测 外控线
                    detection_OuterLine.Visibility = System.Windows.Visibility.Visible;
                    // No read is sent for the external control line. Tick 3 rates whatever
                    // OuterLine reports the bound callbacks have captured in the meantime.
                    detection_OuterLine.Start();
                }
                else if (times == 3)
                {
                    // This checks only that reports exist, not their levels. Four captured reports
                    // give orange and any missing one gives red; the levels are listed as text
                    // below.
                    if (detectionClass.OuterLine_10Vol != null &&
                        detectionClass.OuterLine_PWM != null &&
                        detectionClass.OuterLine_EN != null &&
                        detectionClass.OuterLine_Ctrl != null)
                    {
                        detection_OuterLine.ResultLevel = Detection_Item.Level.Orange;
                    }
                    else
                    {
                        detection_OuterLine.ResultLevel = Detection_Item.Level.Red;
                    }


                    string out10Vol = GetOuterLineResult(detectionClass.OuterLine_10Vol);
                    string outMod = GetOuterLineResult(detectionClass.OuterLine_PWM);
                    string outED = GetOuterLineResult(detectionClass.OuterLine_EN);
                    string outCtrl = GetOuterLineResult(detectionClass.OuterLine_Ctrl);


                    listBox1.Items.Add("外控线 0-10V：" + out10Vol);
                    listBox1.Items.Add("外控线 调制：" + outMod);
                    listBox1.Items.Add("外控线 使能：" + outED);
                    listBox1.Items.Add("外控线 Ctrl：" + outCtrl);
                    listBox1.Items.Add("");

                    detection_OuterLine.Stop();

                    //开始检测 信号线
                    detection_Signal.Visibility = System.Windows.Visibility.Visible;
                    detection_Signal.Start();
                }
                else if (times == 4)
                {
                    // The signal test reuses the drive voltages captured for tick 2 but applies
                    // the wider 25–55 band. A board reading 50 therefore shows as connected here
                    // even though the main power stage rated it over-voltage.
                    bool isLink1 = IsLinkDriver(detectionClass.Drive1_43V);
                    bool isLink2 = IsLinkDriver(detectionClass.Drive2_43V);
                    bool isLink3 = IsLinkDriver(detectionClass.Drive3_43V);
                    bool isLink4 = IsLinkDriver(detectionClass.Drive4_43V);
                    // The optical module counts as linked only when both OMT and OMH were captured
                    // and each lies within 10–99.
                    bool isLinkOM = IsLinkOM(detectionClass.OMT, detectionClass.OMH);

                    if (detectionClass.Drive4_43V != null && detectionClass.Drive3_43V != null &&
                        detectionClass.Drive2_43V != null && detectionClass.Drive1_43V != null)
                    {
                        if (isLink1 && isLink2 && isLink3 && isLink4 && isLinkOM)
                        {
                            detection_Signal.ResultLevel = Detection_Item.Level.Green;
                        }
                        else
                        {
                            detection_Signal.ResultLevel = Detection_Item.Level.Red;
                        }
                    }
                    else
                    {
                        detection_Signal.ResultLevel = Detection_Item.Level.Red;
                    }

                    // GetLinkResult receives plain bools here, so its NaN branch is not reached
                    // from this stage; a missing reading is shown as not connected.
                    string ResultLink1 = GetLinkResult(isLink1);
                    string ResultLink2 = GetLinkResult(isLink2);
                    string ResultLink3 = GetLinkResult(isLink3);
                    string ResultLink4 = GetLinkResult(isLink4);
                    string ResultLinkOM = GetLinkResult(isLinkOM);




                    listBox1.Items.Add("驱动板 NO.1：" + ResultLink1);
                    listBox1.Items.Add("驱动板 NO.2：" + ResultLink2);
                    listBox1.Items.Add("驱动板 NO.3：" + ResultLink3);
                    listBox1.Items.Add("驱动板 NO.4：" + ResultLink4);
                    listBox1.Items.Add("光模块：" + ResultLinkOM);
                    listBox1.Items.Add("");

                    detection_Signal.Stop();

                    //开始检测 QBH
                    detection_QBH.Visibility = System.Windows.Visibility.Visible;
                    detection_QBH.Start();
                    // Only the alarm threshold is requested. Temperature and the alarm flags come
                    // through the QBH callbacks, which accept reports only from MainCtrlBoard or
                    // ALL.
                    FiberLaser.Read_QBHT_Thr(myMod);
                    // The laser keeps alarm counters per module. The QBH counters are zeroed for
                    // ALL as this stage starts, and the water-flow and red-current counters are
                    // zeroed the same way when their stages start.
                    FiberLaser.alarmTimes[myMod].QBH_Miss_Times = 0;
                    FiberLaser.alarmTimes[myMod].QBH_Temp_Over_Times = 0;
                }
                else if (times == 5)
                {
                    // Starts as the abnormal label and keeps it when any of the four QBH values is
                    // missing.
                    string out1 = "（异常）";
                    if (detectionClass.Alarm_QBH_Temp_Over != null &&
                        detectionClass.Alarm_QBH_Miss != null &&
                        detectionClass.QBHT_Alarm_Value != null &&
                        detectionClass.QBH_Temp != null)
                    {
                        // Over-temperature is checked before a missing QBH, so when both flags are
                        // set the line reads as over-temperature.
                        if (detectionClass.Alarm_QBH_Temp_Over.Value)
                        {
                            //温度过高
                            detection_QBH.ResultLevel = Detection_Item.Level.Red;
                            out1 = "（温度过高）";
                        }
                        else if (detectionClass.Alarm_QBH_Miss.Value)
                        {
                            //缺失
                            detection_QBH.ResultLevel = Detection_Item.Level.Red;
                            out1 = "（缺失）";
                        }
                        else
                        {
                            detection_QBH.ResultLevel = Detection_Item.Level.Green;
                            out1 = "（正常）";
                        }
                    }
                    else
                    {
                        detection_QBH.ResultLevel = Detection_Item.Level.Red; 
                    }

                    // Concatenating a null double? adds an empty string, so a missing threshold or
                    // temperature leaves only the label followed by ℃.
                    listBox1.Items.Add("QBH温度 报警门限：" + detectionClass.QBHT_Alarm_Value + "℃");
                    listBox1.Items.Add("QBH温度 采集值：" + detectionClass.QBH_Temp + "℃" + out1);
                    listBox1.Items.Add("");

                    detection_QBH.Stop();

                    //开始检测 纽扣电池
                    detection_Battery.Visibility = System.Windows.Visibility.Visible;
                    detection_Battery.Start();
                    // The machine date requested here is rated on tick 6 as the coin-cell check.
                    FiberLaser.Read_Machine_Date(myMod);

                }
                else if (times == 6)
                {
                    if (detectionClass.Machine_Date == null)
                    {
                        detection_Battery.ResultLevel = Detection_Item.Level.Red;
                        listBox1.Items.Add("纽扣电池：NaN");
                    }
                    else
                    {
                        // A clock year before 2017 is reported as a battery fault. Example: a date
                        // in 2000 gives red, and a date in 2019 gives green.
                        if (detectionClass.Machine_Date.Value.Year < 2017)
                        {
                            detection_Battery.ResultLevel = Detection_Item.Level.Red;
                            listBox1.Items.Add("纽扣电池：运行异常（可能原因：电池被拔出；电池被拔出后重新装入；电量不足；）");
                        }
                        else
                        {
                            detection_Battery.ResultLevel = Detection_Item.Level.Green;
                            listBox1.Items.Add("纽扣电池：运行正常");
                        }
                    }
                    listBox1.Items.Add("");
                    detection_Battery.Stop();

                    //开始检测 水流量
                    detection_WaterFlow.Visibility = System.Windows.Visibility.Visible;
                    detection_WaterFlow.Start();
                    // Water flow is not read here; this stage only clears the laser's water-flow
                    // alarm count and relies on the bound alarm callback.
                    FiberLaser.alarmTimes[myMod].WaterFlow_Times = 0;
                }
                else if (times == 7)
                {
                    // Only an explicit false alarm passes. A missing report is rated abnormal in
                    // the same way as an alarm.
                    if (detectionClass.Alarm_WaterFlow != null && detectionClass.Alarm_WaterFlow == false)
                    {
                        detection_WaterFlow.ResultLevel = Detection_Item.Level.Green;
                        listBox1.Items.Add("水流量：正常");
                    }
                    else
                    {
                        detection_WaterFlow.ResultLevel = Detection_Item.Level.Red;
                        listBox1.Items.Add("水流量：异常");
                    }
                    listBox1.Items.Add("");
                    detection_WaterFlow.Stop();

                    //开始检测 红光
                    detection_RedCurr.Visibility = System.Windows.Visibility.Visible;
                    detection_RedCurr.Start();
                    // Requests the reference current. The switch state, current and alarm arrive
                    // through their own callbacks, and a switch report of false makes that
                    // callback turn the red light on.
                    FiberLaser.Read_Red_VRef(myMod);
                    FiberLaser.alarmTimes[myMod].RedCurr_Times = 0;
                }
                else if (times == 8)
                {

                    // Green needs all four red-light values present and the alarm false.
                    // Red_Switch is filled only by a true switch report, so if the light never
                    // reports on, the item stays red.
                    if (detectionClass.Red_VRef != null && detectionClass.Red_Switch != null && detectionClass.Red_Current != null
                        && detectionClass.Alarm_RedCurr != null)
                    {
                        if (detectionClass.Alarm_RedCurr == false)
                        {
                            detection_RedCurr.ResultLevel = Detection_Item.Level.Green;
                        }
                        else
                        {
                            detection_RedCurr.ResultLevel = Detection_Item.Level.Red;
                        }
                    }
                    else
                    {
                        detection_RedCurr.ResultLevel = Detection_Item.Level.Red;
                    }

                    string str5 = "（异常）";
                    // The text label depends only on the alarm flag; a null alarm counts as
                    // abnormal.
                    if (detectionClass.Alarm_RedCurr == false)
                    {
                        str5 = "（正常）";
                    }

                    listBox1.Items.Add("红光 参考值：" + detectionClass.Red_VRef + "mA");
                    listBox1.Items.Add("红光 采集值：" + detectionClass.Red_Current + "mA" + str5);
                    listBox1.Items.Add("");

                    detection_RedCurr.Stop();
                    // The light is switched back off only if this run turned it on, so a light
                    // that was already on before the test stays on.
                    if (detectionClass.isTestRed)
                    {
                        FiberLaser.Write_Red_Switch(myMod, DradaVan.SwitchEnum.OFF);
                    }
                }
                else if (times == 9)
                {
                    // The run ends one tick after the red-light stage. The callbacks are detached,
                    // so later reports no longer write into detectionClass, and the button is
                    // relabelled for a repeat test.
                    timer.Stop();
                    Unbind();
                    myBarButton2.Text = "重新检测";
                    testing = false;
                }
            });
            #endregion
        }





        //执行开始检测
        private void myBarButton2_Click(object sender, RoutedEventArgs e)
        {
            // Ignored until Init has supplied a laser, and ignored while a run is in progress.
            if (FiberLaser == null) return;
            if (testing == true) return;

            // The high-power group is refused with a message before any state is reset.
            if (FiberLaser.myGroup == DradaVan.GroupEnum.High_Power_高功率)
            {
                MessageBox.Show("多模自检功能暂未开放！", "未开放", MessageBoxButton.OK);
                return;
            }

            // The operator must confirm that the external control cable is connected. Any answer
            // other than OK returns and leaves the previous results on screen.
            MessageBoxResult result = MessageBox.Show("开始机器自检之前，请确认外控线连接正常！", "外控线", MessageBoxButton.OKCancel, MessageBoxImage.Exclamation, MessageBoxResult.OK);
            if (result != MessageBoxResult.OK)
            {
                return;
            }

            testing = true;

            // All stage items are hidden here and revealed one at a time as their stages start.
            listBox1.Items.Clear();
            detection_COM.Visibility = System.Windows.Visibility.Hidden;
            detection_MainPower.Visibility = System.Windows.Visibility.Hidden;
            detection_OuterLine.Visibility = System.Windows.Visibility.Hidden;
            detection_QBH.Visibility = System.Windows.Visibility.Hidden;
            detection_Battery.Visibility = System.Windows.Visibility.Hidden;
            detection_Signal.Visibility = System.Windows.Visibility.Hidden;
            detection_WaterFlow.Visibility = System.Windows.Visibility.Hidden;
            detection_RedCurr.Visibility = System.Windows.Visibility.Hidden;

            // A fresh record clears every first-value latch from the previous run; otherwise the
            // callbacks would keep the old readings and ignore new ones.
            detectionClass = new DetectionClass();

            myBarButton2.Text = "检测中...";

            detection_COM.Visibility = System.Windows.Visibility.Visible;
            detection_COM.Start();

            // Callbacks are attached before the timer starts so they are in place for the requests
            // sent on tick 1.
            Bind();

            // Reset so that the next Elapsed event is tick 1, the communication check, about 3 s
            // from now.
            times = 0;
            timer.Start();
        }




        /// <summary>
        /// 绑定事件
        /// </summary>
        private void Bind()
        {
            // This attaches 21 report events, and Unbind detaches the same 21. The two lists must
            // stay matched, or a handler left attached would keep writing into detectionClass
            // after the run.
            if (this.FiberLaser != null)
            {
                this.FiberLaser.CallBack_OuterLine_10Vol += FiberLaser_CallBack_OuterLine_10Vol;
                this.FiberLaser.CallBack_OuterLine_Ctrl += FiberLaser_CallBack_OuterLine_Ctrl;
                this.FiberLaser.CallBack_OuterLine_EN += FiberLaser_CallBack_OuterLine_EN;
                this.FiberLaser.CallBack_OuterLine_PWM += FiberLaser_CallBack_OuterLine_PWM;
                this.FiberLaser.CallBack_Alarm_QBH_Temp_Over += FiberLaser_CallBack_Alarm_QBH_Temp_Over;
                this.FiberLaser.CallBack_Alarm_QBH_Miss += FiberLaser_CallBack_Alarm_QBH_Miss;
                this.FiberLaser.CallBack_QBH_Temp += FiberLaser_CallBack_QBH_Temp;
                this.FiberLaser.CallBack_QBHT_Thr += FiberLaser_CallBack_QBHT_Alarm_Value;
                this.FiberLaser.CallBack_Machine_Date += FiberLaser_CallBack_Machine_Date;
                this.FiberLaser.CallBack_Alarm_OverVoltage += FiberLaser_CallBack_Alarm_OverVoltage;
                this.FiberLaser.CallBack_Drive1_43V += FiberLaser_CallBack_Drive1_43V;
                this.FiberLaser.CallBack_Drive2_43V += FiberLaser_CallBack_Drive2_43V;
                this.FiberLaser.CallBack_Drive3_43V += FiberLaser_CallBack_Drive3_43V;
                this.FiberLaser.CallBack_Drive4_43V += FiberLaser_CallBack_Drive4_43V;
                this.FiberLaser.CallBack_OMT += FiberLaser_CallBack_OMT;
                this.FiberLaser.CallBack_OMH += FiberLaser_CallBack_OMH;
                this.FiberLaser.CallBack_Alarm_WaterFlow += FiberLaser_CallBack_Alarm_WaterFlow;
                this.FiberLaser.CallBack_Alarm_RedCurr += FiberLaser_CallBack_Alarm_RedCurr;
                this.FiberLaser.CallBack_Red_Current += FiberLaser_CallBack_Red_Current;
                this.FiberLaser.CallBack_Red_Switch += FiberLaser_CallBack_Red_Switch;
                this.FiberLaser.CallBack_Red_VRef += FiberLaser_CallBack_Red_VRef;
            }
        }

        /// <summary>
        /// 取消绑定
        /// </summary>
        public void Unbind()
        {
            // Removes the handlers Bind added, using the same method groups. The tick handler
            // calls it both on a communication failure and at the end of a run.
            if (this.FiberLaser != null)
            {
                this.FiberLaser.CallBack_OuterLine_10Vol -= FiberLaser_CallBack_OuterLine_10Vol;
                this.FiberLaser.CallBack_OuterLine_Ctrl -= FiberLaser_CallBack_OuterLine_Ctrl;
                this.FiberLaser.CallBack_OuterLine_EN -= FiberLaser_CallBack_OuterLine_EN;
                this.FiberLaser.CallBack_OuterLine_PWM -= FiberLaser_CallBack_OuterLine_PWM;
                this.FiberLaser.CallBack_Alarm_QBH_Temp_Over -= FiberLaser_CallBack_Alarm_QBH_Temp_Over;
                this.FiberLaser.CallBack_Alarm_QBH_Miss -= FiberLaser_CallBack_Alarm_QBH_Miss;
                this.FiberLaser.CallBack_QBH_Temp -= FiberLaser_CallBack_QBH_Temp;
                this.FiberLaser.CallBack_QBHT_Thr -= FiberLaser_CallBack_QBHT_Alarm_Value;
                this.FiberLaser.CallBack_Machine_Date -= FiberLaser_CallBack_Machine_Date;
                this.FiberLaser.CallBack_Alarm_OverVoltage -= FiberLaser_CallBack_Alarm_OverVoltage;
                this.FiberLaser.CallBack_Drive1_43V -= FiberLaser_CallBack_Drive1_43V;
                this.FiberLaser.CallBack_Drive2_43V -= FiberLaser_CallBack_Drive2_43V;
                this.FiberLaser.CallBack_Drive3_43V -= FiberLaser_CallBack_Drive3_43V;
                this.FiberLaser.CallBack_Drive4_43V -= FiberLaser_CallBack_Drive4_43V;
                this.FiberLaser.CallBack_OMT -= FiberLaser_CallBack_OMT;
                this.FiberLaser.CallBack_OMH -= FiberLaser_CallBack_OMH;
                this.FiberLaser.CallBack_Alarm_WaterFlow -= FiberLaser_CallBack_Alarm_WaterFlow;
                this.FiberLaser.CallBack_Alarm_RedCurr -= FiberLaser_CallBack_Alarm_RedCurr;
                this.FiberLaser.CallBack_Red_Current -= FiberLaser_CallBack_Red_Current;
                this.FiberLaser.CallBack_Red_Switch -= FiberLaser_CallBack_Red_Switch;
                this.FiberLaser.CallBack_Red_VRef -= FiberLaser_CallBack_Red_VRef;
            }
        }


        #region 激光器回调事件（只截取第一帧数据）
        //检测：红光
        void FiberLaser_CallBack_Red_VRef(DradaVan.ModuleEnum module, double value)
        {
            // First-frame latch: only the first reference current reported after the run starts is
            // kept.
            if (detectionClass.Red_VRef == null)
            {
                detectionClass.Red_VRef = value;
            }
        }

        /// <summary>
        /// The first false report does not record the state: it opens the light and waits for a
        /// later true report, so Red_Switch stays null until the light is seen on. From the MainCtrlBoard
        /// module the report is ignored.
        /// </summary>
        void FiberLaser_CallBack_Red_Switch(DradaVan.ModuleEnum module, bool value)
        {
            if (module != DradaVan.ModuleEnum.MainCtrlBoard)
            {
                if (detectionClass.Red_Switch == null)
                {
                    if (value == false)
                    {
                        if (detectionClass.isTestRed == false)//打开红光以便检测
                        {
                            detectionClass.isTestRed = true;
                            // isTestRed makes this ON write happen at most once per run, and it
                            // tells tick 8 to switch the light back off.
                            FiberLaser.Write_Red_Switch(DradaVan.ModuleEnum.ALL, DradaVan.SwitchEnum.ON);
                        }
                    }
                    else
                    {
                        detectionClass.Red_Switch = value;
                    }
                }
            }
        }

        void FiberLaser_CallBack_Red_Current(DradaVan.ModuleEnum module, double value)
        {
            // Unlike the latched fields, the current and its alarm are overwritten by every
            // report, so tick 8 rates the most recent values received.
            detectionClass.Red_Current = value;
        }

        void FiberLaser_CallBack_Alarm_RedCurr(DradaVan.ModuleEnum module, bool value)
        {
            detectionClass.Alarm_RedCurr = value;
        }

        //水流量
        void FiberLaser_CallBack_Alarm_WaterFlow(DradaVan.ModuleEnum module, bool value)
        {
            // Keeps the first alarm report after the run starts; later reports are ignored even if
            // the state changes.
            if (detectionClass.Alarm_WaterFlow == null)
            {
                detectionClass.Alarm_WaterFlow = value;
            }
        }

        //纽扣电池、QBH
        void FiberLaser_CallBack_Machine_Date(DradaVan.ModuleEnum module, DateTime? time)
        {
            // Only reports from the main control board or the whole laser count. A null date is
            // skipped so that a later valid date can still be latched.
            if (module == DradaVan.ModuleEnum.MainCtrlBoard || module == DradaVan.ModuleEnum.ALL)
            {
                if (time != null)
                {
                    if (detectionClass.Machine_Date == null)
                    {
                        detectionClass.Machine_Date = time;
                    }
                }
            }
        }

        void FiberLaser_CallBack_QBHT_Alarm_Value(DradaVan.ModuleEnum module, double value)
        {
            if (module == DradaVan.ModuleEnum.MainCtrlBoard || module == DradaVan.ModuleEnum.ALL)
            {
                if (detectionClass.QBHT_Alarm_Value == null)
                {
                    // Latches the first threshold from MainCtrlBoard or ALL; tick 5 shows it in
                    // the list.
                    detectionClass.QBHT_Alarm_Value = value;
                }
            }
        }

        void FiberLaser_CallBack_QBH_Temp(DradaVan.ModuleEnum module, bool? isNormal, double? value)
        {
            if (module == DradaVan.ModuleEnum.MainCtrlBoard || module == DradaVan.ModuleEnum.ALL)
            {
                if (detectionClass.QBH_Temp == null)
                {
                    // The temperature is latched only from a report flagged normal. Other reports
                    // leave the field null so a later valid one can fill it; a QBH that never
                    // reports normally leaves tick 5 red.
                    if (isNormal == true)
                    {
                        detectionClass.QBH_Temp = value;
                    }
                }
            }
        }

        void FiberLaser_CallBack_Alarm_QBH_Temp_Over(DradaVan.ModuleEnum module, bool value)
        {
            if (module == DradaVan.ModuleEnum.MainCtrlBoard || module == DradaVan.ModuleEnum.ALL)
            {
                if (detectionClass.Alarm_QBH_Temp_Over == null)
                {
                    // First over-temperature flag from MainCtrlBoard or ALL; tick 5 checks this
                    // flag before the missing-QBH flag.
                    detectionClass.Alarm_QBH_Temp_Over = value;
                }
            }
        }

        void FiberLaser_CallBack_Alarm_QBH_Miss(DradaVan.ModuleEnum mod, bool value)
        {
            if (mod == DradaVan.ModuleEnum.MainCtrlBoard || mod == DradaVan.ModuleEnum.ALL)
            {
                if (detectionClass.Alarm_QBH_Miss == null)
                {
                    detectionClass.Alarm_QBH_Miss = value;
                }
            }
        }

        //外控线
        void FiberLaser_CallBack_OuterLine_PWM(DradaVan.ModuleEnum module, bool value)
        {
            // Each of the four external-line handlers keeps the first level reported for its
            // signal, from any module.
            if (detectionClass.OuterLine_PWM == null)
            {
                detectionClass.OuterLine_PWM = value;
            }
        }

        void FiberLaser_CallBack_OuterLine_EN(DradaVan.ModuleEnum module, bool value)
        {
            if (detectionClass.OuterLine_EN == null)
            {
                detectionClass.OuterLine_EN = value;
            }
        }

        void FiberLaser_CallBack_OuterLine_Ctrl(DradaVan.ModuleEnum module, bool value)
        {
            if (detectionClass.OuterLine_Ctrl == null)
            {
                detectionClass.OuterLine_Ctrl = value;
            }
        }

        void FiberLaser_CallBack_OuterLine_10Vol(DradaVan.ModuleEnum module, bool value)
        {
            if (detectionClass.OuterLine_10Vol == null)
            {
                detectionClass.OuterLine_10Vol = value;
            }
        }

        /// <summary>
        /// Maps a captured level to display text: null gives NaN, true gives high level and false
        /// gives low level.
        /// </summary>
        string GetOuterLineResult(bool? isHigh)
        {
            if (isHigh == null)
            {
                return "NaN";
            }
            else if (isHigh == true)
            {
                return "高电平";
            }
            else
            {
                return "低电平";
            }
        }

        void FiberLaser_CallBack_Alarm_OverVoltage(DradaVan.ModuleEnum module, bool value)
        {
            //do no thing
        }

        //主电源
        void FiberLaser_CallBack_Drive4_43V(DradaVan.ModuleEnum module, double value)
        {
            // Drive voltages from MainCtrlBoard are dropped before the latch, so the first report
            // from any other module fills the field.
            if (module == DradaVan.ModuleEnum.MainCtrlBoard)
            {
                return;
            }
            if (detectionClass.Drive4_43V == null)
            {
                detectionClass.Drive4_43V = value;
            }
        }

        void FiberLaser_CallBack_Drive3_43V(DradaVan.ModuleEnum module, double value)
        {
            if (module == DradaVan.ModuleEnum.MainCtrlBoard)
            {
                return;
            }
            if (detectionClass.Drive3_43V == null)
            {
                detectionClass.Drive3_43V = value;
            }
        }

        void FiberLaser_CallBack_Drive2_43V(DradaVan.ModuleEnum module, double value)
        {
            if (module == DradaVan.ModuleEnum.MainCtrlBoard)
            {
                return;
            }
            if (detectionClass.Drive2_43V == null)
            {
                detectionClass.Drive2_43V = value;
            }
        }

        void FiberLaser_CallBack_Drive1_43V(DradaVan.ModuleEnum module, double value)
        {
            if (module == DradaVan.ModuleEnum.MainCtrlBoard)
            {
                return;
            }
            if (detectionClass.Drive1_43V == null)
            {
                detectionClass.Drive1_43V = value;
            }
        }

        /// <summary>
        /// Main power pass band, 35 to 45 inclusive, used by IsOverVol and GetMainPowerResult.
        /// </summary>
        double maxPower_Thr = 45d;
        double minPower_Thr = 35d;
        /// <summary>
        /// Wider band, 25 to 55 inclusive, used by IsLinkDriver to decide whether a drive board is
        /// connected.
        /// </summary>
        double maxPower = 55d;
        double minPower = 25d;

        /// <summary>
        /// Accepted range, 10 to 99 inclusive, for each optical module reading in IsLinkOM.
        /// </summary>
        double maxOM = 99d;
        double minOM = 10d;

        /// <summary>
        /// Returns 1 above 45, -1 below 35, 0 within the band and null when there is no reading.
        /// Comparisons with a null double? are false, so without the explicit null check a missing
        /// reading would come out as 0, meaning normal.
        /// </summary>
        int? IsOverVol(double? value)
        {
            if (value == null)
            {
                return null;
            }
            if (value > this.maxPower_Thr)
            {
                return 1;
            }
            else if (value < this.minPower_Thr)
            {
                return -1;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Uses the same band and null handling as IsOverVol, expressed as the text shown in the
        /// list.
        /// </summary>
        string GetMainPowerResult(double? value)
        {
            if (value == null)
            {
                return "NaN";
            }
            if (value > this.maxPower_Thr)
            {
                return "过压";
            }
            else if (value < this.minPower_Thr)
            {
                return "欠压";
            }
            else
            {
                return "正常";
            }
        }

        /// <summary>
        /// A missing reading counts as not connected. The bounds are inclusive: 25 and 55 count as
        /// connected, 24.9 does not.
        /// </summary>
        bool IsLinkDriver(double? value)
        {
            if (value == null)
            {
                return false;
            }
            if (value > this.maxPower || value < this.minPower)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        bool IsLinkOM(double? value)
        {
            if (value == null)
            {
                return false;
            }
            // A null value would fail both comparisons and pass as linked, which is why the null
            // check comes first.
            if (value > this.maxOM || value < this.minOM)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Both module readings must pass. Example: OMT 50 with OMH 5 gives false.
        /// </summary>
        bool IsLinkOM(double? omt, double? omh)
        {
            if (IsLinkOM(omt) && IsLinkOM(omh))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns NaN for null, connected for true and not connected for false.
        /// </summary>
        string GetLinkResult(bool? isLinked)
        {
            if (isLinked == null)
            {
                return "NaN";
            }
            else if (isLinked == true)
            {
                return "已连接";
            }
            else
            {
                return "未连接";
            }
        }

        void FiberLaser_CallBack_OMH(DradaVan.ModuleEnum module, double value)
        {
            // OMH and OMT latch the first report from any module, with no module filter.
            if (detectionClass.OMH == null)
            {
                detectionClass.OMH = value;
            }
        }

        void FiberLaser_CallBack_OMT(DradaVan.ModuleEnum module, double value)
        {
            if (detectionClass.OMT == null)
            {
                detectionClass.OMT = value;
            }
        }
        #endregion


    }
}
