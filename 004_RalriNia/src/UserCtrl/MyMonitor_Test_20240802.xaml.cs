/*
 * Detaches this control's handler methods from the events of the object held in FiberLaser, one
 * event per line. After Unbind runs, those events stop calling into this control. The removals are
 * grouped by event family: start-up and state events, alarm events, identity and readout events,
 * module-level readings, and finally the selected-module change. For each line to have any effect,
 * the handler named on the right must be the same method that was added to that event.
 */
using DradaVan;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace RalriNia.UserCtrl
{
    public partial class MyMonitor_TestB : UserControl, System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// Each delegate removed here points at this instance. While a delegate stays attached, the
        /// FiberLaser object keeps this control reachable and keeps invoking its methods whenever
        /// that event fires. With default event accessors, removing a handler that is not attached
        /// leaves the event unchanged. So calling Unbind more than once, or before anything was
        /// added, does nothing further.
        /// </summary>
        public void Unbind()
        {
            // When FiberLaser is null there is nothing to detach, and the method returns without
            // touching any event. Without this check, the first -= would throw a
            // NullReferenceException.
            if (FiberLaser != null)
            {
                // A -= removes only one occurrence of a matching delegate. If a handler had been
                // added twice to the same event, this single removal would leave one copy attached
                // and still firing.
                FiberLaser.Init_FPGA_MB_CallBack -= FiberLaser_Init_FPGA_MB_CallBack;
                FiberLaser.CallBack_PowerRun -= FiberLaser_CallBack_PowerRun;
                FiberLaser.CallBack_LaserOn -= FiberLaser_CallBack_LaserOn;
                FiberLaser.CallBack_Red_Switch -= FiberLaser_CallBack_Red_Switch;
                // Here and in the next line, the event name and the handler name differ. Removal
                // matches on the delegate's target and method, so only the handler on the right
                // has to equal the one that was added; the event name on the left sets which
                // invocation list is changed.
                FiberLaser.CallBack_Alarm_E_Stop -= FiberLaser_CallBack_E_Stop;
                FiberLaser.CallBack_Alarm_Fwd_Lock -= FiberLaser_CallBack_Alarm_Lock;
                FiberLaser.CallBack_Alarm_Bwd_Lock -= FiberLaser_CallBack_Alarm_Bwd_Lock;
                FiberLaser.CallBack_Alarm_QBHT_Lock -= FiberLaser_CallBack_Alarm_QBHT_Lock;
                FiberLaser.CallBack_Due_Agent -= FiberLaser_CallBack_Due_Agent;
                FiberLaser.CallBack_Due_Manufacturer -= FiberLaser_CallBack_Due_Manufacturer;
                FiberLaser.CallBack_OuterLine_10Vol -= FiberLaser_CallBack_OuterLine_10Vol;
                FiberLaser.CallBack_OuterLine_Ctrl -= FiberLaser_CallBack_OuterLine_Ctrl;
                FiberLaser.CallBack_OuterLine_EN -= FiberLaser_CallBack_OuterLine_EN;
                FiberLaser.CallBack_OuterLine_PWM -= FiberLaser_CallBack_OuterLine_PWM;
                FiberLaser.CallBack_Alarm_OverVoltage -= FiberLaser_CallBack_Alarm_OverVoltage;
                FiberLaser.CallBack_Alarm_WaterFlow -= FiberLaser_CallBack_Alarm_WaterFlow;
                FiberLaser.CallBack_Alarm_QBH_Miss -= FiberLaser_CallBack_Alarm_QBH_Miss;
                FiberLaser.CallBack_Alarm_QBH_Temp_Over -= FiberLaser_CallBack_Alarm_QBH_Temp_Over;
                FiberLaser.CallBack_Alarm_QBH_Continuous_High_Temp -= FiberLaser_CallBack_Alarm_QBH_Continuous_High_Temp;
                FiberLaser.CallBack_Alarm_EWBT_Over -= FiberLaser_CallBack_Alarm_EWBT_Over;
                FiberLaser.CallBack_Alarm_OWBT_Over -= FiberLaser_CallBack_Alarm_OWBT_Over;
                // CallBack_Alarm_I and CallBack_Alarm_I_Single further down are separate events
                // with separate handlers. Each needs its own removal.
                FiberLaser.CallBack_Alarm_I -= FiberLaser_CallBack_Alarm_I;
                FiberLaser.CallBack_Alarm_T -= FiberLaser_CallBack_Alarm_T;
                FiberLaser.CallBack_Alarm_OMH_Over -= FiberLaser_CallBack_Alarm_OMH_Over;
                FiberLaser.CallBack_Alarm_OMT_Over -= FiberLaser_CallBack_Alarm_OMT_Over;
                FiberLaser.CallBack_Alarm_RedCurr -= FiberLaser_CallBack_Alarm_RedCurr;
                FiberLaser.CallBack_Alarm_ReturnLight -= FiberLaser_CallBack_Alarm_ReturnLight;
                FiberLaser.CallBack_Alarm_ForwardLight -= FiberLaser_CallBack_Alarm_ForwardLight;
                FiberLaser.CallBack_Alarm_MB_Temp -= FiberLaser_CallBack_Alarm_MB_Temp;
                FiberLaser.CallBack_Alarm_MB_Humi -= FiberLaser_CallBack_Alarm_MB_Humi;
                FiberLaser.CallBack_Alarm_Combiner_OMT -= FiberLaser_CallBack_Alarm_Combiner_OMT;
                FiberLaser.CallBack_Alarm_Combiner_OMH -= FiberLaser_CallBack_Alarm_Combiner_OMH;
                FiberLaser.CallBack_Alarm_Combiner_WBT -= FiberLaser_CallBack_Alarm_Combiner_WBT;
                FiberLaser.CallBack_Alarm_Laser_Error -= FiberLaser_CallBack_Alarm_Laser_Error;
                FiberLaser.CallBack_Alarm_Communication_Mod -= FiberLaser_CallBack_Alarm_Communication_Mod;
                FiberLaser.CallBack_Alarm_Combiner_PD -= FiberLaser_CallBack_Alarm_Combiner_PD;
                FiberLaser.CallBack_Alarm_CombinerForwardLight -= FiberLaser_CallBack_Alarm_CombinerForwardLight;
                FiberLaser.CallBack_Alarm_CombinerReturnLightWarning -= FiberLaser_CallBack_Alarm_CombinerReturnLightWarning;
                FiberLaser.CallBack_Alarm_QBHT65warn -= FiberLaser_CallBack_Alarm_QBHT65warn;
                FiberLaser.CallBack_Alarm_CombinerUltraStrongReturnLightAlarm -= FiberLaser_CallBack_Alarm_CombinerUltraStrongReturnLightAlarm;

                // CallBack_Alarm_CouplerT here and CallBack_CouplerT in the readout group are two
                // different events, each with its own handler.
                FiberLaser.CallBack_Alarm_CouplerT -= FiberLaser_CallBack_Alarm_CouplerT;
                FiberLaser.CallBack_Alarm_WBT_Inlet -= FiberLaser_CallBack_Alarm_WBT_Inlet;
                FiberLaser.CallBack_Alarm_WBT_Outlet -= FiberLaser_CallBack_Alarm_WBT_Outlet;
                FiberLaser.CallBack_Alarm_SeedWBT_Inlet -= FiberLaser_CallBack_Alarm_SeedWBT_Inlet;
                FiberLaser.CallBack_Alarm_SeedWBT_Outlet -= FiberLaser_CallBack_Alarm_SeedWBT_Outlet;
                FiberLaser.CallBack_Alarm_Outage -= FiberLaser_CallBack_Alarm_Outage;
                FiberLaser.CallBack_Alarm_FPGA_HandShakeFailed -= FiberLaser_CallBack_Alarm_FPGA_HandShakeFailed;
                FiberLaser.CallBack_Alarm_FPGA_LoadFailed -= FiberLaser_CallBack_Alarm_FPGA_LoadFailed;
                FiberLaser.CallBack_Alarm_PD -= FiberLaser_CallBack_Alarm_PD;
                // The power alarms span ten events: one AC, one DC, four numbered AC and four
                // numbered DC. Each has its own handler of the same suffix.
                FiberLaser.CallBack_Alarm_Power_AC -= FiberLaser_CallBack_Alarm_Power_AC;
                FiberLaser.CallBack_Alarm_Power_DC -= FiberLaser_CallBack_Alarm_Power_DC;
                FiberLaser.CallBack_Alarm_Power_AC1 -= FiberLaser_CallBack_Alarm_Power_AC1;
                FiberLaser.CallBack_Alarm_Power_AC2 -= FiberLaser_CallBack_Alarm_Power_AC2;
                FiberLaser.CallBack_Alarm_Power_AC3 -= FiberLaser_CallBack_Alarm_Power_AC3;
                FiberLaser.CallBack_Alarm_Power_AC4 -= FiberLaser_CallBack_Alarm_Power_AC4;
                FiberLaser.CallBack_Alarm_Power_DC1 -= FiberLaser_CallBack_Alarm_Power_DC1;
                FiberLaser.CallBack_Alarm_Power_DC2 -= FiberLaser_CallBack_Alarm_Power_DC2;
                FiberLaser.CallBack_Alarm_Power_DC3 -= FiberLaser_CallBack_Alarm_Power_DC3;
                FiberLaser.CallBack_Alarm_Power_DC4 -= FiberLaser_CallBack_Alarm_Power_DC4;
                FiberLaser.CallBack_Alarm_I_Single -= FiberLaser_CallBack_Alarm_I_Single;
                FiberLaser.CallBack_Alarm_CPST1 -= FiberLaser_CallBack_Alarm_CPST1;
                FiberLaser.CallBack_Alarm_CPST2 -= FiberLaser_CallBack_Alarm_CPST2;
                FiberLaser.CallBack_Alarm_PumpT_Second -= FiberLaser_CallBack_Alarm_PumpT_Second;
                FiberLaser.CallBack_Alarm_WBT_First -= FiberLaser_CallBack_Alarm_WBT_First;
                FiberLaser.CallBack_Alarm_WBT_Second -= FiberLaser_CallBack_Alarm_WBT_Second;
                FiberLaser.CallBack_Alarm_BoxT -= FiberLaser_CallBack_Alarm_BoxT;
                FiberLaser.CallBack_Alarm_BoxH -= FiberLaser_CallBack_Alarm_BoxH;



                // From here to the end, the lines remove handlers from identification, readout and
                // module events rather than alarm events. Most pair an event with the handler of
                // the same suffix; the exceptions are noted where they occur.
                FiberLaser.CallBack_ModuleID -= FiberLaser_CallBack_ModuleID;
                FiberLaser.CallBack_PN -= FiberLaser_CallBack_PN;
                FiberLaser.CallBack_SN -= FiberLaser_CallBack_SN;
                FiberLaser.CallBack_Type -= FiberLaser_CallBack_Type;
                FiberLaser.CallBack_Firmware_Version -= FiberLaser_CallBack_Firmware_Version;
                FiberLaser.CallBack_FPGA_Version -= FiberLaser_CallBack_FPGA_Version;
                FiberLaser.CallBack_Hardware_Version -= FiberLaser_CallBack_Hardware_Version;
                FiberLaser.CallBack_Production_Date -= FiberLaser_CallBack_Production_Date;
                FiberLaser.CallBack_Machine_Date -= FiberLaser_CallBack_Machine_Date;
                FiberLaser.CallBack_Machine_Time -= FiberLaser_CallBack_Machine_Time;
                FiberLaser.CallBack_Expiry_Date -= FiberLaser_CallBack_Expiry_Date;
                FiberLaser.CallBack_Red_Current -= FiberLaser_CallBack_Red_Current;
                FiberLaser.CallBack_Water_Flow -= FiberLaser_CallBack_Water_Flow;
                FiberLaser.CallBack_Fwd_PD -= FiberLaser_CallBack_Fwd_PD;
                FiberLaser.CallBack_Bwd_PD -= FiberLaser_CallBack_Bwd_PD;
                // The handler for CallBack_CouplerT is FiberLaser_CallBack_Coupler_Temp, not
                // FiberLaser_CallBack_Alarm_CouplerT. If the two were swapped, neither removal
                // would match, and both delegates would stay attached.
                FiberLaser.CallBack_CouplerT -= FiberLaser_CallBack_Coupler_Temp;
                FiberLaser.CallBack_WBT_Inlet -= FiberLaser_CallBack_WBT_Inlet;
                FiberLaser.CallBack_WBT_Outlet -= FiberLaser_CallBack_WBT_Outlet;
                FiberLaser.CallBack_SeedWBT_Inlet -= FiberLaser_CallBack_SeedWBT_Inlet;
                FiberLaser.CallBack_SeedWBT_Outlet -= FiberLaser_CallBack_SeedWBT_Outlet;
                FiberLaser.CallBack_PD -= FiberLaser_CallBack_PD;

                // The BoxT and BoxH readout events are removed from handlers with a 3000C prefix.
                // The alarm events of similar name above use FiberLaser_CallBack_Alarm_BoxT and
                // FiberLaser_CallBack_Alarm_BoxH, so each pair has to stay matched to its own
                // event.
                FiberLaser.CallBack_BoxT -= FiberLaser_CallBack_3000C_BoxT;
                FiberLaser.CallBack_BoxH -= FiberLaser_CallBack_3000C_BoxH;

                FiberLaser.CallBack_CPST1 -= FiberLaser_CallBack_CPST1;
                FiberLaser.CallBack_CPST2 -= FiberLaser_CallBack_CPST2;
                FiberLaser.CallBack_WBT_First -= FiberLaser_CallBack_WBT_First;
                FiberLaser.CallBack_WBT_Second -= FiberLaser_CallBack_WBT_Second;
                FiberLaser.CallBack_PumpT_Second -= FiberLaser_CallBack_PumpT_Second;
                FiberLaser.CallBack_QBH_Temp -= FiberLaser_CallBack_QBH_Temp;
                FiberLaser.CallBack_CombinerTemp1 -= FiberLaser_CallBack_CombinerTemp1;
                FiberLaser.CallBack_CombinerTemp2 -= FiberLaser_CallBack_CombinerTemp2;
                FiberLaser.CallBack_EWBT -= FiberLaser_CallBack_EWBT;
                FiberLaser.CallBack_OWBT -= FiberLaser_CallBack_OWBT;
                FiberLaser.CallBack_OMT -= FiberLaser_CallBack_OMT;
                FiberLaser.CallBack_OMH -= FiberLaser_CallBack_OMH;


                // The four Drive events each have a handler with the matching number from 1 to 4.
                FiberLaser.CallBack_MainBoard_Temp -= FiberLaser_CallBack_MainBoard_Temp;
                FiberLaser.CallBack_MainBoard_Humi -= FiberLaser_CallBack_MainBoard_Humi;
                FiberLaser.CallBack_Drive1_43V -= FiberLaser_CallBack_Drive1_43V;
                FiberLaser.CallBack_Drive2_43V -= FiberLaser_CallBack_Drive2_43V;
                FiberLaser.CallBack_Drive3_43V -= FiberLaser_CallBack_Drive3_43V;
                FiberLaser.CallBack_Drive4_43V -= FiberLaser_CallBack_Drive4_43V;
                FiberLaser.CallBack_TLD -= FiberLaser_CallBack_TLD;
                FiberLaser.CallBack_ILD -= FiberLaser_CallBack_ILD;
                // The Avg and Max events share handlers. FiberLaser_CallBack_TLD_Mod is removed
                // from both TLD events, and FiberLaser_CallBack_ILD_Mod from both ILD events. Each
                // event keeps its own invocation list, so both removals are needed.
                FiberLaser.CallBack_TLD_Avg -= FiberLaser_CallBack_TLD_Mod;
                FiberLaser.CallBack_ILD_Avg -= FiberLaser_CallBack_ILD_Mod;
                // For example, if only the Avg removal ran, a later CallBack_TLD_Max would still
                // invoke FiberLaser_CallBack_TLD_Mod on this control. The same holds for the ILD
                // pair on the next line.
                FiberLaser.CallBack_TLD_Max -= FiberLaser_CallBack_TLD_Mod;
                FiberLaser.CallBack_ILD_Max -= FiberLaser_CallBack_ILD_Mod;
                FiberLaser.CallBack_SIM_Ctrl -= FiberLaser_CallBack_SIM_Ctrl;
                FiberLaser.CallBack_Pump_Select -= FiberLaser_CallBack_Pump_Select;
                FiberLaser.CallBack_ModSwitches -= FiberLaser_CallBack_ModSwitches;


                // SelectedModChanged is detached last. Once this line runs, every handler named in
                // this method is off FiberLaser, provided each was added only once.
                FiberLaser.SelectedModChanged -= FiberLaser_SelectedModChanged;
            }
        }
    }
}
