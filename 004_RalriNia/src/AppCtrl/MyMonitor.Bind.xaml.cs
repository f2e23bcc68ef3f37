/*
 * Connects a laser-control object to this monitor control so that the object's status, alarm,
 * warning, identity and measurement callbacks each reach a handler in this partial class. Init is
 * the single entry point: it stores the object, prepares the UI and three sub-windows, and then
 * subscribes the handlers. It subscribes the two dual-wavelength power callbacks, and shows their
 * grids, only when enable_DualWaveSet is true at that moment. Finally it subscribes to
 * mod-selection changes, runs that handler once by hand, and starts demo setup when the
 * application is in demo mode. Every call adds another subscription to each event, so a second
 * Init would make each handler run twice per event.
 */
using DradaVan;
using System.Windows.Controls;

namespace RalriNia.AppCtrl {
    using DradaVan = global::DradaVan.DradaVan;



    public partial class MyMonitor : UserControl {
        /// <summary>
        /// Holds the object handed to Init and stays null until Init runs. Every subscription below
        /// goes through this field, so handlers in other parts of the class can reach the same
        /// instance through it.
        /// </summary>
        private DradaVan FiberLaser;
        /// <summary>
        /// The caller must pass a non-null object, because its events are dereferenced right away.
        /// Init subscribes but never unsubscribes, so this control stays referenced by the object's
        /// event lists for as long as that object lives.
        /// </summary>
        public void Init(DradaVan fiberLaser) {
            // Assigned before anything else, so the field is already set when the Init_* helpers
            // and the subscriptions below run.
            FiberLaser = fiberLaser;
            // UI and sub-window setup runs before any handler is attached. Controls are therefore
            // prepared before a callback raised after subscription can reach them.
            Init_UI();
            InitLockWindow();
            InitLaserTipWindow();
            InitSDWindow();

            // Notification about the FPGA and main-board initialisation, kept separate from the
            // FPGA failure alarms subscribed further down.
            FiberLaser.Init_FPGA_MB_CallBack += FiberLaser_Init_FPGA_MB_CallBack;

            // Run and emission state callbacks.
            FiberLaser.CallBack_PowerRun += FiberLaser_CallBack_PowerRun;
            FiberLaser.CallBack_LaserOn += FiberLaser_CallBack_LaserOn;

            FiberLaser.CallBack_Red_Switch += FiberLaser_CallBack_Red_Switch;

            // Lock and stop conditions. The forward-lock event feeds a handler named plainly
            // Alarm_Lock, while the backward and QBHT locks each have their own handler.
            FiberLaser.CallBack_Alarm_E_Stop += FiberLaser_CallBack_E_Stop;
            FiberLaser.CallBack_Alarm_Fwd_Lock += FiberLaser_CallBack_Alarm_Lock;
            FiberLaser.CallBack_Alarm_Bwd_Lock += FiberLaser_CallBack_Alarm_Bwd_Lock;
            FiberLaser.CallBack_Alarm_QBHT_Lock += FiberLaser_CallBack_Alarm_QBHT_Lock;
            FiberLaser.CallBack_Dewed += FiberLaser_CallBack_Dewed;

            // The air conditioner, dehumidifier and chiller each send a communication-status event
            // and an alarm event, with separate handlers. The dehumidifier also reports its run
            // state.
            FiberLaser.CallBack_COMM_AirConditioner += FiberLaser_CallBack_Alarm_Air_COMM;
            FiberLaser.CallBack_Alarm_Air_Alarm += FiberLaser_CallBack_Alarm_Air_Alarm;

            FiberLaser.CallBack_COMM_Dehumidifier += FiberLaser_CallBack_COMM_Dehumidifier;
            FiberLaser.CallBack_Alarm_Dehumidifier += FiberLaser_CallBack_Alarm_Dehumidifier;
            FiberLaser.CallBack_Dehumidifier_RunState += FiberLaser_CallBack_Dehumidifier_RunState;

            FiberLaser.CallBack_COMM_Chiller += FiberLaser_CallBack_COMM_Chiller;
            FiberLaser.CallBack_Alarm_Chiller += FiberLaser_CallBack_Alarm_Chiller;

            FiberLaser.CallBack_Alarm_SafeLock += FiberLaser_CallBack_Alarm_SafeLock;
            // The event name (MST_SafeLock2) and the handler name (Alarm_SafeLock2) differ. When
            // tracing where this data goes, search by the event on the left.
            FiberLaser.CallBack_MST_SafeLock2 += FiberLaser_CallBack_Alarm_SafeLock2;

            // SD-card communication and the two real-time-clock callbacks, one a warning and one a
            // lock. They sit next to the due-date callbacks below.
            FiberLaser.CallBack_COMM_SD_Card += FiberLaser_CallBack_COMM_SD_Card;
            FiberLaser.CallBack_Warning_RTC += FiberLaser_CallBack_Warning_RTC;
            FiberLaser.CallBack_Lock_RTC += FiberLaser_CallBack_Lock_RTC;

            FiberLaser.CallBack_Due_Agent += FiberLaser_CallBack_Due_Agent;
            FiberLaser.CallBack_Due_Manufacturer += FiberLaser_CallBack_Due_Manufacturer;

            // Four external-line signal callbacks: the 10 V input, control, enable and PWM.
            FiberLaser.CallBack_OuterLine_10Vol += FiberLaser_CallBack_OuterLine_10Vol;
            FiberLaser.CallBack_OuterLine_Ctrl += FiberLaser_CallBack_OuterLine_Ctrl;
            FiberLaser.CallBack_OuterLine_EN += FiberLaser_CallBack_OuterLine_EN;
            FiberLaser.CallBack_OuterLine_PWM += FiberLaser_CallBack_OuterLine_PWM;

            // enable_DualWaveSet is read only here, once. Setting it after Init neither subscribes
            // the two power callbacks nor changes grid visibility. When it is false, both grids
            // keep whatever visibility they had before Init.
            if (enable_DualWaveSet == true) {
                FiberLaser.CallBack_Pout_MO_1080nm += FiberLaser_CallBack_Pout_MO_1080nm;
                FiberLaser.CallBack_Pout_MO_915nm += FiberLaser_CallBack_Pout_MO_915nm;

                // Each grid is shown together with its subscription, so a visible power grid
                // always has a callback feeding it.
                grid_Power_1080.Visibility = System.Windows.Visibility.Visible;
                grid_Power_915.Visibility = System.Windows.Visibility.Visible;
            }

            // This block and the next few cover hard alarms: voltage, chiller temperature, water
            // flow, QBH presence and temperature, water and module temperatures, current, and
            // red-light current.
            FiberLaser.CallBack_Alarm_OverVoltage += FiberLaser_CallBack_Alarm_OverVoltage;
            FiberLaser.CallBack_Alarm_Chiller_High_Temp += FiberLaser_CallBack_Alarm_Chiller_High_Temp;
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

            // Optical-path alarms (return and forward light), main-board climate alarms, then
            // combiner-specific alarms and module communication.
            FiberLaser.CallBack_Alarm_ReturnLight += FiberLaser_CallBack_Alarm_ReturnLight;
            FiberLaser.CallBack_Alarm_ForwardLight += FiberLaser_CallBack_Alarm_ForwardLight;
            FiberLaser.CallBack_Alarm_MB_Temp += FiberLaser_CallBack_Alarm_MB_Temp;
            FiberLaser.CallBack_Alarm_MB_Humi += FiberLaser_CallBack_Alarm_MB_Humi;
            FiberLaser.CallBack_Alarm_Combiner_OMT += FiberLaser_CallBack_Alarm_Combiner_OMT;
            FiberLaser.CallBack_Alarm_Combiner_OMH += FiberLaser_CallBack_Alarm_Combiner_OMH;
            FiberLaser.CallBack_Alarm_Combiner_WBT += FiberLaser_CallBack_Alarm_Combiner_WBT;
            FiberLaser.CallBack_Alarm_CombinerT1 += FiberLaser_CallBack_Alarm_CombinerT1;
            FiberLaser.CallBack_Alarm_CombinerT2 += FiberLaser_CallBack_Alarm_CombinerT2;
            FiberLaser.CallBack_Alarm_Laser_Error += FiberLaser_CallBack_Alarm_Laser_Error;
            FiberLaser.CallBack_Alarm_Communication_Mod += FiberLaser_CallBack_Alarm_Communication_Mod;
            FiberLaser.CallBack_Alarm_Combiner_PD += FiberLaser_CallBack_Alarm_Combiner_PD;


            // Combiner light alarms come in graded levels: forward light, a return-light warning,
            // and an ultra-strong return-light alarm. The 65 QBHT warning sits among them.
            FiberLaser.CallBack_Alarm_CombinerForwardLight += FiberLaser_CallBack_Alarm_CombinerForwardLight;
            FiberLaser.CallBack_Alarm_CombinerReturnLightWarning += FiberLaser_CallBack_Alarm_CombinerReturnLightWarning;
            FiberLaser.CallBack_Alarm_QBHT65warn += FiberLaser_CallBack_Alarm_QBHT65warn;
            FiberLaser.CallBack_Alarm_CombinerUltraStrongReturnLightAlarm += FiberLaser_CallBack_Alarm_CombinerUltraStrongReturnLightAlarm;

            // Temperature alarms for the coupler and for the main and seed cooling-water inlets
            // and outlets, followed by outage, FPGA handshake and load failures, and the PD alarm.
            FiberLaser.CallBack_Alarm_CouplerT += FiberLaser_CallBack_Alarm_CouplerT;
            FiberLaser.CallBack_Alarm_WBT_Inlet += FiberLaser_CallBack_Alarm_WBT_Inlet;
            FiberLaser.CallBack_Alarm_WBT_Outlet += FiberLaser_CallBack_Alarm_WBT_Outlet;
            FiberLaser.CallBack_Alarm_SeedWBT_Inlet += FiberLaser_CallBack_Alarm_SeedWBT_Inlet;
            FiberLaser.CallBack_Alarm_SeedWBT_Outlet += FiberLaser_CallBack_Alarm_SeedWBT_Outlet;
            FiberLaser.CallBack_Alarm_Outage += FiberLaser_CallBack_Alarm_Outage;
            FiberLaser.CallBack_Alarm_FPGA_HandShakeFailed += FiberLaser_CallBack_Alarm_FPGA_HandShakeFailed;
            FiberLaser.CallBack_Alarm_FPGA_LoadFailed += FiberLaser_CallBack_Alarm_FPGA_LoadFailed;
            FiberLaser.CallBack_Alarm_PD += FiberLaser_CallBack_Alarm_PD;


            // Power supplies report one combined AC alarm and one combined DC alarm, plus four
            // numbered channels for each. Every channel has its own handler.
            FiberLaser.CallBack_Alarm_Power_AC += FiberLaser_CallBack_Alarm_Power_AC;
            FiberLaser.CallBack_Alarm_Power_DC += FiberLaser_CallBack_Alarm_Power_DC;

            FiberLaser.CallBack_Alarm_Power_AC1 += FiberLaser_CallBack_Alarm_Power_AC1;
            FiberLaser.CallBack_Alarm_Power_AC2 += FiberLaser_CallBack_Alarm_Power_AC2;
            FiberLaser.CallBack_Alarm_Power_AC3 += FiberLaser_CallBack_Alarm_Power_AC3;
            FiberLaser.CallBack_Alarm_Power_AC4 += FiberLaser_CallBack_Alarm_Power_AC4;

            FiberLaser.CallBack_Alarm_Power_DC1 += FiberLaser_CallBack_Alarm_Power_DC1;
            FiberLaser.CallBack_Alarm_Power_DC2 += FiberLaser_CallBack_Alarm_Power_DC2;
            FiberLaser.CallBack_Alarm_Power_DC3 += FiberLaser_CallBack_Alarm_Power_DC3;
            FiberLaser.CallBack_Alarm_Power_DC4 += FiberLaser_CallBack_Alarm_Power_DC4;

            // Single-current and second-stage alarms, along with the box temperature and humidity
            // alarms.
            FiberLaser.CallBack_Alarm_I_Single += FiberLaser_CallBack_Alarm_I_Single;
            FiberLaser.CallBack_Alarm_CPST1 += FiberLaser_CallBack_Alarm_CPST1;
            FiberLaser.CallBack_Alarm_CPST2 += FiberLaser_CallBack_Alarm_CPST2;
            FiberLaser.CallBack_Alarm_PumpT_Second += FiberLaser_CallBack_Alarm_PumpT_Second;
            FiberLaser.CallBack_Alarm_WBT_First += FiberLaser_CallBack_Alarm_WBT_First;
            FiberLaser.CallBack_Alarm_WBT_Second += FiberLaser_CallBack_Alarm_WBT_Second;
            FiberLaser.CallBack_Alarm_BoxT += FiberLaser_CallBack_Alarm_BoxT;
            FiberLaser.CallBack_Alarm_BoxH += FiberLaser_CallBack_Alarm_BoxH;


            // Early warnings are separate events from the alarms for the same quantities, with
            // separate handlers. A change to a warning handler therefore does not affect the
            // matching alarm handler.
            FiberLaser.CallBack_Early_Warning_BoxT += FiberLaser_CallBack_Early_Warning_BoxT;
            FiberLaser.CallBack_Early_Warning_BoxH += FiberLaser_CallBack_Early_Warning_BoxH;
            FiberLaser.CallBack_Early_Warning_OMT += FiberLaser_CallBack_Early_Warning_OMT;
            FiberLaser.CallBack_Early_Warning_OMH += FiberLaser_CallBack_Early_Warning_OMH;
            FiberLaser.CallBack_Early_Warning_EWBT += FiberLaser_CallBack_Early_Warning_EWBT;
            FiberLaser.CallBack_Early_Warning_OWBT1 += FiberLaser_CallBack_Early_Warning_OWBT1;
            FiberLaser.CallBack_Early_Warning_OWBT2 += FiberLaser_CallBack_Early_Warning_OWBT2;
            FiberLaser.CallBack_Early_Warning_QBHT += FiberLaser_CallBack_Early_Warning_QBHT;

            FiberLaser.CallBack_Early_Warning_PumpT += FiberLaser_CallBack_Early_Warning_PumpT;
            FiberLaser.CallBack_Early_Warning_CouplerT += FiberLaser_CallBack_Early_Warning_CouplerT;
            FiberLaser.CallBack_Early_Warning_CPST1 += FiberLaser_CallBack_Early_Warning_CPST1;
            FiberLaser.CallBack_Early_Warning_CPST2 += FiberLaser_CallBack_Early_Warning_CPST2;

            // Identity, version, date and run-time callbacks. Both the numeric version and the
            // string version of the firmware and the FPGA are subscribed.
            FiberLaser.CallBack_ModuleID += FiberLaser_CallBack_ModuleID;
            FiberLaser.CallBack_PN += FiberLaser_CallBack_PN;
            FiberLaser.CallBack_SN += FiberLaser_CallBack_SN;
            FiberLaser.CallBack_Type += FiberLaser_CallBack_Type;
            FiberLaser.CallBack_Firmware_Version += FiberLaser_CallBack_Firmware_Version;
            // The MCU version-string event is routed to the handler named Firmware_VersionStr.
            FiberLaser.CallBack_MCU_VersionStr += FiberLaser_CallBack_Firmware_VersionStr;
            FiberLaser.CallBack_FPGA_Version += FiberLaser_CallBack_FPGA_Version;
            FiberLaser.CallBack_FPGA_VersionStr += FiberLaser_CallBack_FPGA_VersionStr;
            FiberLaser.CallBack_Hardware_Version += FiberLaser_CallBack_Hardware_Version;
            FiberLaser.CallBack_Production_Date += FiberLaser_CallBack_Production_Date;
            FiberLaser.CallBack_Machine_Date += FiberLaser_CallBack_Machine_Date;
            FiberLaser.CallBack_Machine_Time += FiberLaser_CallBack_Machine_Time;
            FiberLaser.CallBack_Expiry_Date += FiberLaser_CallBack_Expiry_Date;
            FiberLaser.CallBack_Run_Time_Total += FiberLaser_CallBack_Run_Time_Total;
            FiberLaser.CallBack_Run_Time_ThisTime += FiberLaser_CallBack_Run_Time_ThisTime;
            FiberLaser.CallBack_Output_Time_Total += FiberLaser_CallBack_Output_Time_Total;
            FiberLaser.CallBack_Output_Time_ThisTime += FiberLaser_CallBack_Output_Time_ThisTime;
            // Fieldbus communication status, then the bus system, mode and state readings.
            FiberLaser.CallBack_COMM_FieldBus += FiberLaser_CallBack_COMM_FieldBus;
            FiberLaser.CallBack_Bus_System += FiberLaser_CallBack_Bus_System;
            FiberLaser.CallBack_Bus_Mode += FiberLaser_CallBack_Bus_Mode;
            FiberLaser.CallBack_Bus_State += FiberLaser_CallBack_Bus_State;

            // From here on the callbacks carry measured values rather than alarm flags: currents,
            // flow, photodiodes and temperatures.
            FiberLaser.CallBack_Red_Current += FiberLaser_CallBack_Red_Current;
            FiberLaser.CallBack_Water_Flow += FiberLaser_CallBack_Water_Flow;
            FiberLaser.CallBack_Fwd_PD += FiberLaser_CallBack_Fwd_PD;
            FiberLaser.CallBack_Bwd_PD += FiberLaser_CallBack_Bwd_PD;

            // The CouplerT event feeds the Coupler_Temp handler. The alarm with a similar name,
            // subscribed above, uses a different handler.
            FiberLaser.CallBack_CouplerT += FiberLaser_CallBack_Coupler_Temp;

            FiberLaser.CallBack_WBT_Inlet += FiberLaser_CallBack_WBT_Inlet;
            FiberLaser.CallBack_WBT_Outlet += FiberLaser_CallBack_WBT_Outlet;
            FiberLaser.CallBack_SeedWBT_Inlet += FiberLaser_CallBack_SeedWBT_Inlet;
            FiberLaser.CallBack_SeedWBT_Outlet += FiberLaser_CallBack_SeedWBT_Outlet;
            FiberLaser.CallBack_PD += FiberLaser_CallBack_PD;
            // The box readings go to the handlers prefixed 3000C, not to the BoxT/BoxH alarm or
            // early-warning handlers.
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
            // One 43 V reading per drive, numbered 1 to 4, each with its own handler.
            FiberLaser.CallBack_Drive1_43V += FiberLaser_CallBack_Drive1_43V;
            FiberLaser.CallBack_Drive2_43V += FiberLaser_CallBack_Drive2_43V;
            FiberLaser.CallBack_Drive3_43V += FiberLaser_CallBack_Drive3_43V;
            FiberLaser.CallBack_Drive4_43V += FiberLaser_CallBack_Drive4_43V;

            // Instantaneous TLD and ILD readings have dedicated handlers. Their averaged and
            // maximum forms are handled below.
            FiberLaser.CallBack_TLD += FiberLaser_CallBack_TLD;
            FiberLaser.CallBack_ILD += FiberLaser_CallBack_ILD;

            // Both the Avg and the Max event feed the single TLD_Mod handler, and the next pair
            // does the same for ILD_Mod. An edit to either Mod handler affects both statistics.
            FiberLaser.CallBack_TLD_Avg += FiberLaser_CallBack_TLD_Mod;
            FiberLaser.CallBack_ILD_Avg += FiberLaser_CallBack_ILD_Mod;
            FiberLaser.CallBack_TLD_Max += FiberLaser_CallBack_TLD_Mod;
            FiberLaser.CallBack_ILD_Max += FiberLaser_CallBack_ILD_Mod;

            // Ambient, dew-point, dehumidifier and chiller readings follow. The chiller reports
            // high and low temperature, plus low and high flow.
            FiberLaser.CallBack_Air_Current_Temp += FiberLaser_CallBack_Air_Current_Temp;
            FiberLaser.CallBack_Air_Current_Humi += FiberLaser_CallBack_Air_Current_Humi;
            FiberLaser.CallBack_DewTemp += FiberLaser_CallBack_DewTemp;
            FiberLaser.CallBack_Dehumidifier_Current_Temp += FiberLaser_CallBack_Dehumidifier_Current_Temp;
            FiberLaser.CallBack_Dehumidifier_Current_Humi += FiberLaser_CallBack_Dehumidifier_Current_Humi;
            FiberLaser.CallBack_Chiller_High_Temp += FiberLaser_CallBack_Chiller_High_Temp;
            FiberLaser.CallBack_Chiller_Low_Temp += FiberLaser_CallBack_Chiller_Low_Temp;
            FiberLaser.CallBack_Chiller_Flow_Low += FiberLaser_CallBack_Chiller_Flow_Low;
            FiberLaser.CallBack_Chiller_Flow_High += FiberLaser_CallBack_Chiller_Flow_High;

            // Separate _Normal events for the chiller flow limits, each with its own handler.
            FiberLaser.CallBack_Chiller_Flow_Low_Normal += FiberLaser_CallBack_Chiller_Flow_Low_Normal;
            FiberLaser.CallBack_Chiller_Flow_High_Normal += FiberLaser_CallBack_Chiller_Flow_High_Normal;

            // SIM control, pump selection and module-switch callbacks.
            FiberLaser.CallBack_SIM_Ctrl += FiberLaser_CallBack_SIM_Ctrl;

            FiberLaser.CallBack_Pump_Select += FiberLaser_CallBack_Pump_Select;
            FiberLaser.CallBack_ModSwitches += FiberLaser_CallBack_ModSwitches;

            // After subscribing, the handler is also called once directly. The view then reflects
            // the current selection without waiting for the first change event. The meaning of the
            // false argument is defined by that handler.
            FiberLaser.SelectedModChanged += FiberLaser_SelectedModChanged;
            FiberLaser_SelectedModChanged(false);

            // MainWindow.isDemo is a static flag. Demo setup runs last, after every subscription
            // and the initial selection refresh are already in place.
            if (MainWindow.isDemo) {
                Init_Demo();
            }
        }
    }
}
