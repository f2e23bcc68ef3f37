/*
 * Connects this control to one DradaVan device object. Init stores the device, runs three setup
 * routines, then attaches a handler from this class to each of the device's callback events:
 * status, alarms, identity data, measured values and module selection. It ends by calling the
 * selection handler once by hand. The handlers themselves live in other parts of this partial
 * class, and they run only when the device raises the matching event.
 */
using DradaVan;
using System.Windows;
using System.Windows.Controls;

namespace RalriNia.UserCtrl {
    #region 模块状态 数据绑定
    public partial class MyMonitor_TestB : UserControl {

        /// <summary>
        /// The device this control listens to. It stays null until Init is called, and Init is the
        /// only place shown that sets it.
        /// </summary>
        private DradaVan FiberLaser = null;

        /// <summary>
        /// Subscribes with +=, so each call to Init adds every handler again. After a second call,
        /// each event would run its handler twice. The argument is used without a null check, so
        /// passing null would throw at the first subscription.
        /// </summary>
        public void Init(DradaVan fiberLaser) {
            FiberLaser = fiberLaser;
            // The three setup calls come before any event is attached, so they are finished before
            // the device can call any of the handlers attached below.
            Init_UI();
            InitLockWindow();
            InitSDWindow();

            // This initialisation callback is attached first. Its name does not follow the
            // CallBack_ pattern of the others, but it is wired the same way.
            FiberLaser.Init_FPGA_MB_CallBack += FiberLaser_Init_FPGA_MB_CallBack;

            // These are run, emission and red-switch status callbacks. Each event gets its own
            // handler.
            FiberLaser.CallBack_PowerRun += FiberLaser_CallBack_PowerRun;
            FiberLaser.CallBack_LaserOn += FiberLaser_CallBack_LaserOn;
            FiberLaser.CallBack_Red_Switch += FiberLaser_CallBack_Red_Switch;

            FiberLaser.CallBack_Alarm_E_Stop += FiberLaser_CallBack_E_Stop;

            // The Fwd lock alarm goes to a handler named only Alarm_Lock, while the Bwd and QBHT
            // locks have handlers named after them. Look for the forward-lock logic under that
            // shorter name.
            FiberLaser.CallBack_Alarm_Fwd_Lock += FiberLaser_CallBack_Alarm_Lock;
            FiberLaser.CallBack_Alarm_Bwd_Lock += FiberLaser_CallBack_Alarm_Bwd_Lock;
            FiberLaser.CallBack_Alarm_QBHT_Lock += FiberLaser_CallBack_Alarm_QBHT_Lock;

            // These are the due-date and outer-line (10Vol, Ctrl, EN, PWM) callbacks, with one
            // handler per event.
            FiberLaser.CallBack_Due_Agent += FiberLaser_CallBack_Due_Agent;
            FiberLaser.CallBack_Due_Manufacturer += FiberLaser_CallBack_Due_Manufacturer;
            FiberLaser.CallBack_OuterLine_10Vol += FiberLaser_CallBack_OuterLine_10Vol;
            FiberLaser.CallBack_OuterLine_Ctrl += FiberLaser_CallBack_OuterLine_Ctrl;
            FiberLaser.CallBack_OuterLine_EN += FiberLaser_CallBack_OuterLine_EN;
            FiberLaser.CallBack_OuterLine_PWM += FiberLaser_CallBack_OuterLine_PWM;

            // From here on, each CallBack_Alarm_ event is paired with the handler of the same
            // suffix, with no sharing between them.
            FiberLaser.CallBack_Alarm_OverVoltage += FiberLaser_CallBack_Alarm_OverVoltage;
            FiberLaser.CallBack_Alarm_WaterFlow += FiberLaser_CallBack_Alarm_WaterFlow;
            FiberLaser.CallBack_Alarm_QBH_Miss += FiberLaser_CallBack_Alarm_QBH_Miss;
            FiberLaser.CallBack_Alarm_QBH_Temp_Over += FiberLaser_CallBack_Alarm_QBH_Temp_Over;
            FiberLaser.CallBack_Alarm_QBH_Continuous_High_Temp += FiberLaser_CallBack_Alarm_QBH_Continuous_High_Temp;
            FiberLaser.CallBack_Alarm_EWBT_Over += FiberLaser_CallBack_Alarm_EWBT_Over;
            FiberLaser.CallBack_Alarm_OWBT_Over += FiberLaser_CallBack_Alarm_OWBT_Over;

            FiberLaser.CallBack_Alarm_I += FiberLaser_CallBack_Alarm_I;
            FiberLaser.CallBack_Alarm_T += FiberLaser_CallBack_Alarm_T;

            FiberLaser.CallBack_Alarm_OMH_Over += FiberLaser_CallBack_Alarm_OMH_Over;
            FiberLaser.CallBack_Alarm_OMT_Over += FiberLaser_CallBack_Alarm_OMT_Over;

            FiberLaser.CallBack_Alarm_RedCurr += FiberLaser_CallBack_Alarm_RedCurr;
            FiberLaser.CallBack_Alarm_ReturnLight += FiberLaser_CallBack_Alarm_ReturnLight;
            FiberLaser.CallBack_Alarm_ForwardLight += FiberLaser_CallBack_Alarm_ForwardLight;

            // These are the main-board temperature and humidity alarms. The measured values for
            // the same board are attached separately, through the MainBoard_ callbacks below.
            FiberLaser.CallBack_Alarm_MB_Temp += FiberLaser_CallBack_Alarm_MB_Temp;
            FiberLaser.CallBack_Alarm_MB_Humi += FiberLaser_CallBack_Alarm_MB_Humi;

            FiberLaser.CallBack_Alarm_Combiner_OMT += FiberLaser_CallBack_Alarm_Combiner_OMT;
            FiberLaser.CallBack_Alarm_Combiner_OMH += FiberLaser_CallBack_Alarm_Combiner_OMH;
            FiberLaser.CallBack_Alarm_Combiner_WBT += FiberLaser_CallBack_Alarm_Combiner_WBT;
            FiberLaser.CallBack_Alarm_Laser_Error += FiberLaser_CallBack_Alarm_Laser_Error;
            FiberLaser.CallBack_Alarm_Communication_Mod += FiberLaser_CallBack_Alarm_Communication_Mod;
            FiberLaser.CallBack_Alarm_Combiner_PD += FiberLaser_CallBack_Alarm_Combiner_PD;
            FiberLaser.CallBack_Alarm_CombinerForwardLight += FiberLaser_CallBack_Alarm_CombinerForwardLight;
            FiberLaser.CallBack_Alarm_CombinerReturnLightWarning += FiberLaser_CallBack_Alarm_CombinerReturnLightWarning;
            FiberLaser.CallBack_Alarm_QBHT65warn += FiberLaser_CallBack_Alarm_QBHT65warn;
            FiberLaser.CallBack_Alarm_CombinerUltraStrongReturnLightAlarm += FiberLaser_CallBack_Alarm_CombinerUltraStrongReturnLightAlarm;

            FiberLaser.CallBack_Alarm_CouplerT += FiberLaser_CallBack_Alarm_CouplerT;

            FiberLaser.CallBack_Alarm_WBT_Inlet += FiberLaser_CallBack_Alarm_WBT_Inlet;
            FiberLaser.CallBack_Alarm_WBT_Outlet += FiberLaser_CallBack_Alarm_WBT_Outlet;
            FiberLaser.CallBack_Alarm_SeedWBT_Inlet += FiberLaser_CallBack_Alarm_SeedWBT_Inlet;
            FiberLaser.CallBack_Alarm_SeedWBT_Outlet += FiberLaser_CallBack_Alarm_SeedWBT_Outlet;
            FiberLaser.CallBack_Alarm_Outage += FiberLaser_CallBack_Alarm_Outage;
            FiberLaser.CallBack_Alarm_FPGA_HandShakeFailed += FiberLaser_CallBack_Alarm_FPGA_HandShakeFailed;
            FiberLaser.CallBack_Alarm_FPGA_LoadFailed += FiberLaser_CallBack_Alarm_FPGA_LoadFailed;

            FiberLaser.CallBack_Alarm_PD += FiberLaser_CallBack_Alarm_PD;

            // The combined AC and DC alarms each have their own handler, apart from the numbered
            // ones that follow.
            FiberLaser.CallBack_Alarm_Power_AC += FiberLaser_CallBack_Alarm_Power_AC;
            FiberLaser.CallBack_Alarm_Power_DC += FiberLaser_CallBack_Alarm_Power_DC;

            // The numbered supply alarms, 1 to 4 for AC and then for DC, each go to their own
            // handler. Adding a fifth supply would need its own event and handler pair here.
            FiberLaser.CallBack_Alarm_Power_AC1 += FiberLaser_CallBack_Alarm_Power_AC1;
            FiberLaser.CallBack_Alarm_Power_AC2 += FiberLaser_CallBack_Alarm_Power_AC2;
            FiberLaser.CallBack_Alarm_Power_AC3 += FiberLaser_CallBack_Alarm_Power_AC3;
            FiberLaser.CallBack_Alarm_Power_AC4 += FiberLaser_CallBack_Alarm_Power_AC4;

            FiberLaser.CallBack_Alarm_Power_DC1 += FiberLaser_CallBack_Alarm_Power_DC1;
            FiberLaser.CallBack_Alarm_Power_DC2 += FiberLaser_CallBack_Alarm_Power_DC2;
            FiberLaser.CallBack_Alarm_Power_DC3 += FiberLaser_CallBack_Alarm_Power_DC3;
            FiberLaser.CallBack_Alarm_Power_DC4 += FiberLaser_CallBack_Alarm_Power_DC4;

            FiberLaser.CallBack_Alarm_I_Single += FiberLaser_CallBack_Alarm_I_Single;

            FiberLaser.CallBack_Alarm_CPST1 += FiberLaser_CallBack_Alarm_CPST1;
            FiberLaser.CallBack_Alarm_CPST2 += FiberLaser_CallBack_Alarm_CPST2;

            FiberLaser.CallBack_Alarm_PumpT_Second += FiberLaser_CallBack_Alarm_PumpT_Second;

            FiberLaser.CallBack_Alarm_WBT_First += FiberLaser_CallBack_Alarm_WBT_First;
            FiberLaser.CallBack_Alarm_WBT_Second += FiberLaser_CallBack_Alarm_WBT_Second;

            FiberLaser.CallBack_Alarm_BoxT += FiberLaser_CallBack_Alarm_BoxT;
            FiberLaser.CallBack_Alarm_BoxH += FiberLaser_CallBack_Alarm_BoxH;

            // From here, the callbacks deliver identity data (ID, PN, SN, type, versions, dates
            // and times) and measured values instead of alarms.
            FiberLaser.CallBack_ModuleID += FiberLaser_CallBack_ModuleID;
            FiberLaser.CallBack_PN += FiberLaser_CallBack_PN;
            FiberLaser.CallBack_SN += FiberLaser_CallBack_SN;
            FiberLaser.CallBack_Type += FiberLaser_CallBack_Type;
            FiberLaser.CallBack_Firmware_Version += FiberLaser_CallBack_Firmware_Version;
            FiberLaser.CallBack_FPGA_Version += FiberLaser_CallBack_FPGA_Version;
            FiberLaser.CallBack_Hardware_Version += FiberLaser_CallBack_Hardware_Version;
            FiberLaser.CallBack_Production_Date += FiberLaser_CallBack_Production_Date;
            FiberLaser.CallBack_Machine_Date += FiberLaser_CallBack_Machine_Date;
            FiberLaser.CallBack_Machine_Time += FiberLaser_CallBack_Machine_Time;
            FiberLaser.CallBack_Expiry_Date += FiberLaser_CallBack_Expiry_Date;
            FiberLaser.CallBack_Red_Current += FiberLaser_CallBack_Red_Current;
            FiberLaser.CallBack_Water_Flow += FiberLaser_CallBack_Water_Flow;
            FiberLaser.CallBack_Fwd_PD += FiberLaser_CallBack_Fwd_PD;
            FiberLaser.CallBack_Bwd_PD += FiberLaser_CallBack_Bwd_PD;

            // The value event CouplerT goes to a handler named Coupler_Temp. It is a different
            // event from CallBack_Alarm_CouplerT above, and the two must not be confused when
            // adding handlers.
            FiberLaser.CallBack_CouplerT += FiberLaser_CallBack_Coupler_Temp;

            FiberLaser.CallBack_WBT_Inlet += FiberLaser_CallBack_WBT_Inlet;
            FiberLaser.CallBack_WBT_Outlet += FiberLaser_CallBack_WBT_Outlet;
            FiberLaser.CallBack_SeedWBT_Inlet += FiberLaser_CallBack_SeedWBT_Inlet;
            FiberLaser.CallBack_SeedWBT_Outlet += FiberLaser_CallBack_SeedWBT_Outlet;

            FiberLaser.CallBack_PD += FiberLaser_CallBack_PD;

            // The BoxT and BoxH value events go to the 3000C_ handlers. These are separate from
            // the alarm handlers for BoxT and BoxH that were attached earlier.
            FiberLaser.CallBack_BoxT += FiberLaser_CallBack_3000C_BoxT;
            FiberLaser.CallBack_BoxH += FiberLaser_CallBack_3000C_BoxH;

            FiberLaser.CallBack_CPST1 += FiberLaser_CallBack_CPST1;
            FiberLaser.CallBack_CPST2 += FiberLaser_CallBack_CPST2;

            FiberLaser.CallBack_WBT_First += FiberLaser_CallBack_WBT_First;
            FiberLaser.CallBack_WBT_Second += FiberLaser_CallBack_WBT_Second;

            FiberLaser.CallBack_PumpT_Second += FiberLaser_CallBack_PumpT_Second;

            FiberLaser.CallBack_QBH_Temp += FiberLaser_CallBack_QBH_Temp;

            FiberLaser.CallBack_CombinerTemp1 += FiberLaser_CallBack_CombinerTemp1;
            FiberLaser.CallBack_CombinerTemp2 += FiberLaser_CallBack_CombinerTemp2;

            FiberLaser.CallBack_EWBT += FiberLaser_CallBack_EWBT;
            FiberLaser.CallBack_OWBT += FiberLaser_CallBack_OWBT;

            FiberLaser.CallBack_OMT += FiberLaser_CallBack_OMT;
            FiberLaser.CallBack_OMH += FiberLaser_CallBack_OMH;

            FiberLaser.CallBack_MainBoard_Temp += FiberLaser_CallBack_MainBoard_Temp;
            FiberLaser.CallBack_MainBoard_Humi += FiberLaser_CallBack_MainBoard_Humi;

            // Each of the four drive voltages has its own handler.
            FiberLaser.CallBack_Drive1_43V += FiberLaser_CallBack_Drive1_43V;
            FiberLaser.CallBack_Drive2_43V += FiberLaser_CallBack_Drive2_43V;
            FiberLaser.CallBack_Drive3_43V += FiberLaser_CallBack_Drive3_43V;
            FiberLaser.CallBack_Drive4_43V += FiberLaser_CallBack_Drive4_43V;

            // The plain TLD and ILD events have their own handlers, separate from the _Mod
            // handlers below.
            FiberLaser.CallBack_TLD += FiberLaser_CallBack_TLD;
            FiberLaser.CallBack_ILD += FiberLaser_CallBack_ILD;

            // Avg and Max share one handler: both TLD events go to TLD_Mod and both ILD events go
            // to ILD_Mod. Inside the handler only its arguments can tell which event fired, so a
            // change made there affects both readings.
            FiberLaser.CallBack_TLD_Avg += FiberLaser_CallBack_TLD_Mod;
            FiberLaser.CallBack_ILD_Avg += FiberLaser_CallBack_ILD_Mod;
            FiberLaser.CallBack_TLD_Max += FiberLaser_CallBack_TLD_Mod;
            FiberLaser.CallBack_ILD_Max += FiberLaser_CallBack_ILD_Mod;


            FiberLaser.CallBack_SIM_Ctrl += FiberLaser_CallBack_SIM_Ctrl;

            // These are the pump-selection and module-switch callbacks.
            FiberLaser.CallBack_Pump_Select += FiberLaser_CallBack_Pump_Select;
            FiberLaser.CallBack_ModSwitches += FiberLaser_CallBack_ModSwitches;

            // When the device's selected module changes, this control is notified through this
            // event.
            FiberLaser.SelectedModChanged += FiberLaser_SelectedModChanged;

            // The selection handler is called directly once, after every subscription is in place.
            // This applies its effect at start-up instead of waiting for the first
            // SelectedModChanged event. The handler decides what the false argument means.
            FiberLaser_SelectedModChanged(false);

        }
    }
    #endregion
}
