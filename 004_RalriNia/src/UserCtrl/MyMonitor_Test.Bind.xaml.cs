/*
 * Connects a monitoring user control to a laser instance. Init stores the instance, runs the
 * interface, lock-window and SD-window setup, and then subscribes a handler of this class to each
 * status, alarm, identity and measurement event that the instance raises. After that, the laser
 * instance drives the control by raising those events, and each handler receives the new value
 * through the parameters of its event's delegate. Init ends by calling the selected-module handler
 * directly with false, so that handler's work runs once during start-up.
 */
using System.Windows;
using System.Windows.Controls;

namespace RalriNia.UserCtrl
{
    /// <summary>
    /// MyMonitor_Test.xaml 的交互逻辑
    /// </summary>
    public partial class MyMonitor_Test : UserControl
    {
        /// <summary>
        /// Set only by Init. Until Init runs it is null, and no handler of this control is attached
        /// to any laser event.
        /// </summary>
        DradaVan.DradaVan FiberLaser;//laser 实例
        /// <summary>
        /// Call once per control instance, with a non-null argument. A null fiberLaser makes the
        /// first event subscription throw NullReferenceException, after the three setup calls have
        /// already run. A second call adds every handler again, because a C# event keeps one
        /// invocation per +=, so each callback would then run twice per event.
        /// </summary>
        public void Init(DradaVan.DradaVan fiberLaser)
        {
            //界面初始化
            FiberLaser = fiberLaser;
            // The field is assigned before the setup calls, so any of them that reads FiberLaser
            // sees the new instance rather than null or a previous one.
            Init_UI();
            //锁定界面
            InitLockWindow();
            InitSDWindow();
            // This event uses the parameterless dNoParam delegate, unlike the value-carrying
            // events below, so its handler takes no arguments.
            FiberLaser.Init_FPGA_MB_CallBack += new DradaVan.DradaVan.dNoParam(FiberLaser_Init_FPGA_MB_CallBack);
            // Each subscription wraps the handler in the event's own delegate type nested in
            // DradaVan.DradaVan, so every handler's parameter list must match that delegate.
            // Changing a delegate there stops this method compiling until the matching handler is
            // changed too.
            FiberLaser.CallBack_PowerRun += new DradaVan.DradaVan.dReceive_Bool(FiberLaser_CallBack_PowerRun);
            FiberLaser.CallBack_LaserOn += new DradaVan.DradaVan.dReceive_Bool(FiberLaser_CallBack_LaserOn);
            FiberLaser.CallBack_Red_Switch += new DradaVan.DradaVan.dReceive_Bool(FiberLaser_CallBack_Red_Switch);
            // Event and handler names do not always match, as here and on the next line
            // (Alarm_Fwd_Lock goes to FiberLaser_CallBack_Alarm_Lock). To find the code that runs,
            // search for the handler named inside the delegate constructor, not for the event
            // name.
            FiberLaser.CallBack_Alarm_E_Stop += new DradaVan.DradaVan.dReceive_Bool(FiberLaser_CallBack_E_Stop);
            FiberLaser.CallBack_Alarm_Fwd_Lock += new DradaVan.DradaVan.dReceive_Bool(FiberLaser_CallBack_Alarm_Lock);
            FiberLaser.CallBack_Alarm_Bwd_Lock += new DradaVan.DradaVan.dReceive_Bool(FiberLaser_CallBack_Alarm_Bwd_Lock);
            FiberLaser.CallBack_Alarm_QBHT_Lock += new DradaVan.DradaVan.dReceive_Bool(FiberLaser_CallBack_Alarm_QBHT_Lock);
            // The two Due events use dReceive_Int32, so their handlers receive a number rather
            // than the on/off flag that the surrounding bool events deliver.
            FiberLaser.CallBack_Due_Agent += new DradaVan.DradaVan.dReceive_Int32(FiberLaser_CallBack_Due_Agent);
            FiberLaser.CallBack_Due_Manufacturer += new DradaVan.DradaVan.dReceive_Int32(FiberLaser_CallBack_Due_Manufacturer);
            // The four OuterLine events are plain bool notifications, each with its own handler,
            // so one can be changed without affecting the others.
            FiberLaser.CallBack_OuterLine_10Vol += new DradaVan.DradaVan.dReceive_Bool(FiberLaser_CallBack_OuterLine_10Vol);
            FiberLaser.CallBack_OuterLine_Ctrl += new DradaVan.DradaVan.dReceive_Bool(FiberLaser_CallBack_OuterLine_Ctrl);
            FiberLaser.CallBack_OuterLine_EN += new DradaVan.DradaVan.dReceive_Bool(FiberLaser_CallBack_OuterLine_EN);
            FiberLaser.CallBack_OuterLine_PWM += new DradaVan.DradaVan.dReceive_Bool(FiberLaser_CallBack_OuterLine_PWM);
            FiberLaser.CallBack_Alarm_OverVoltage += new DradaVan.DradaVan.dReceive_Bool(FiberLaser_CallBack_Alarm_OverVoltage);
            FiberLaser.CallBack_Alarm_WaterFlow += new DradaVan.DradaVan.dReceive_Bool(FiberLaser_CallBack_Alarm_WaterFlow);
            FiberLaser.CallBack_Alarm_QBH_Miss += new DradaVan.DradaVan.dReceive_Bool(FiberLaser_CallBack_Alarm_QBH_Miss);
            FiberLaser.CallBack_Alarm_QBH_Temp_Over += new DradaVan.DradaVan.dReceive_Bool(FiberLaser_CallBack_Alarm_QBH_Temp_Over);
            FiberLaser.CallBack_Alarm_QBH_Continuous_High_Temp += new DradaVan.DradaVan.dReceive_Bool(FiberLaser_CallBack_Alarm_QBH_Continuous_High_Temp);
            FiberLaser.CallBack_Alarm_EWBT_Over += new DradaVan.DradaVan.dReceive_Bool(FiberLaser_CallBack_Alarm_EWBT_Over);
            FiberLaser.CallBack_Alarm_OWBT_Over += new DradaVan.DradaVan.dReceive_Bool(FiberLaser_CallBack_Alarm_OWBT_Over);
            // These alarms all use dReceive_Bool, so their handlers share a single parameter
            // shape. A new bool alarm only needs a handler with that same shape and one more line
            // in this list.
            FiberLaser.CallBack_Alarm_I += new DradaVan.DradaVan.dReceive_Bool(FiberLaser_CallBack_Alarm_I);
            FiberLaser.CallBack_Alarm_T += new DradaVan.DradaVan.dReceive_Bool(FiberLaser_CallBack_Alarm_T);
            FiberLaser.CallBack_Alarm_OMH_Over += new DradaVan.DradaVan.dReceive_Bool(FiberLaser_CallBack_Alarm_OMH_Over);
            FiberLaser.CallBack_Alarm_OMT_Over += new DradaVan.DradaVan.dReceive_Bool(FiberLaser_CallBack_Alarm_OMT_Over);
            FiberLaser.CallBack_Alarm_RedCurr += new DradaVan.DradaVan.dReceive_Bool(FiberLaser_CallBack_Alarm_RedCurr);
            FiberLaser.CallBack_Alarm_ReturnLight += new DradaVan.DradaVan.dReceive_Bool(FiberLaser_CallBack_Alarm_ReturnLight);
            FiberLaser.CallBack_Alarm_ForwardLight += new DradaVan.DradaVan.dReceive_Bool(FiberLaser_CallBack_Alarm_ForwardLight);
            FiberLaser.CallBack_Alarm_MB_Temp += new DradaVan.DradaVan.dReceive_Bool(FiberLaser_CallBack_Alarm_MB_Temp);
            FiberLaser.CallBack_Alarm_MB_Humi += new DradaVan.DradaVan.dReceive_Bool(FiberLaser_CallBack_Alarm_MB_Humi);
            FiberLaser.CallBack_Alarm_Combiner_OMT += new DradaVan.DradaVan.dReceive_Bool(FiberLaser_CallBack_Alarm_Combiner_OMT);
            FiberLaser.CallBack_Alarm_Combiner_OMH += new DradaVan.DradaVan.dReceive_Bool(FiberLaser_CallBack_Alarm_Combiner_OMH);
            FiberLaser.CallBack_Alarm_Combiner_WBT += new DradaVan.DradaVan.dReceive_Bool(FiberLaser_CallBack_Alarm_Combiner_WBT);
            FiberLaser.CallBack_Alarm_Laser_Error += new DradaVan.DradaVan.dReceive_Bool(FiberLaser_CallBack_Alarm_Laser_Error);
            FiberLaser.CallBack_Alarm_Communication_Mod += new DradaVan.DradaVan.dReceive_Bool(FiberLaser_CallBack_Alarm_Communication_Mod);
            FiberLaser.CallBack_Alarm_Combiner_PD += new DradaVan.DradaVan.dReceive_Bool(FiberLaser_CallBack_Alarm_Combiner_PD);
            FiberLaser.CallBack_Alarm_CombinerForwardLight += new DradaVan.DradaVan.dReceive_Bool(FiberLaser_CallBack_Alarm_CombinerForwardLight);
            FiberLaser.CallBack_Alarm_CombinerReturnLightWarning += new DradaVan.DradaVan.dReceive_Bool(FiberLaser_CallBack_Alarm_CombinerReturnLightWarning);
            FiberLaser.CallBack_Alarm_QBHT65warn += new DradaVan.DradaVan.dReceive_Bool(FiberLaser_CallBack_Alarm_QBHT65warn);
            FiberLaser.CallBack_Alarm_CombinerUltraStrongReturnLightAlarm += new DradaVan.DradaVan.dReceive_Bool(FiberLaser_CallBack_Alarm_CombinerUltraStrongReturnLightAlarm);
            FiberLaser.CallBack_Alarm_CouplerT += new DradaVan.DradaVan.dReceive_Bool(FiberLaser_CallBack_Alarm_CouplerT);
            FiberLaser.CallBack_Alarm_WBT_Inlet += new DradaVan.DradaVan.dReceive_Bool(FiberLaser_CallBack_Alarm_WBT_Inlet);
            FiberLaser.CallBack_Alarm_WBT_Outlet += new DradaVan.DradaVan.dReceive_Bool(FiberLaser_CallBack_Alarm_WBT_Outlet);
            FiberLaser.CallBack_Alarm_SeedWBT_Inlet += new DradaVan.DradaVan.dReceive_Bool(FiberLaser_CallBack_Alarm_SeedWBT_Inlet);
            FiberLaser.CallBack_Alarm_SeedWBT_Outlet += new DradaVan.DradaVan.dReceive_Bool(FiberLaser_CallBack_Alarm_SeedWBT_Outlet);
            FiberLaser.CallBack_Alarm_Outage += new DradaVan.DradaVan.dReceive_Bool(FiberLaser_CallBack_Alarm_Outage);
            FiberLaser.CallBack_Alarm_FPGA_HandShakeFailed += new DradaVan.DradaVan.dReceive_Bool(FiberLaser_CallBack_Alarm_FPGA_HandShakeFailed);
            FiberLaser.CallBack_Alarm_FPGA_LoadFailed += new DradaVan.DradaVan.dReceive_Bool(FiberLaser_CallBack_Alarm_FPGA_LoadFailed);
            // Alarm_PD uses dReceive_Bool_Num, and Alarm_I_Single further down uses
            // dReceive_Bool_Pump. Their handlers therefore take a different parameter list from
            // the plain bool alarm handlers around them, and copying a neighbouring handler's
            // signature for them will not compile.
            FiberLaser.CallBack_Alarm_PD += new DradaVan.DradaVan.dReceive_Bool_Num(FiberLaser_CallBack_Alarm_PD);
            FiberLaser.CallBack_Alarm_Power_AC += new DradaVan.DradaVan.dReceive_Bool(FiberLaser_CallBack_Alarm_Power_AC);
            FiberLaser.CallBack_Alarm_Power_DC += new DradaVan.DradaVan.dReceive_Bool(FiberLaser_CallBack_Alarm_Power_DC);
            FiberLaser.CallBack_Alarm_Power_AC1 += new DradaVan.DradaVan.dReceive_Bool(FiberLaser_CallBack_Alarm_Power_AC1);
            FiberLaser.CallBack_Alarm_Power_AC2 += new DradaVan.DradaVan.dReceive_Bool(FiberLaser_CallBack_Alarm_Power_AC2);
            FiberLaser.CallBack_Alarm_Power_AC3 += new DradaVan.DradaVan.dReceive_Bool(FiberLaser_CallBack_Alarm_Power_AC3);
            FiberLaser.CallBack_Alarm_Power_AC4 += new DradaVan.DradaVan.dReceive_Bool(FiberLaser_CallBack_Alarm_Power_AC4);
            FiberLaser.CallBack_Alarm_Power_DC1 += new DradaVan.DradaVan.dReceive_Bool(FiberLaser_CallBack_Alarm_Power_DC1);
            FiberLaser.CallBack_Alarm_Power_DC2 += new DradaVan.DradaVan.dReceive_Bool(FiberLaser_CallBack_Alarm_Power_DC2);
            FiberLaser.CallBack_Alarm_Power_DC3 += new DradaVan.DradaVan.dReceive_Bool(FiberLaser_CallBack_Alarm_Power_DC3);
            FiberLaser.CallBack_Alarm_Power_DC4 += new DradaVan.DradaVan.dReceive_Bool(FiberLaser_CallBack_Alarm_Power_DC4);
            // Single alarm delivered through the pump-specific delegate; see the note on Alarm_PD
            // above.
            FiberLaser.CallBack_Alarm_I_Single += new DradaVan.DradaVan.dReceive_Bool_Pump(FiberLaser_CallBack_Alarm_I_Single);
            FiberLaser.CallBack_Alarm_CPST1 += new DradaVan.DradaVan.dReceive_Bool(FiberLaser_CallBack_Alarm_CPST1);
            FiberLaser.CallBack_Alarm_CPST2 += new DradaVan.DradaVan.dReceive_Bool(FiberLaser_CallBack_Alarm_CPST2);
            FiberLaser.CallBack_Alarm_PumpT_Second += new DradaVan.DradaVan.dReceive_Bool(FiberLaser_CallBack_Alarm_PumpT_Second);
            FiberLaser.CallBack_Alarm_WBT_First += new DradaVan.DradaVan.dReceive_Bool(FiberLaser_CallBack_Alarm_WBT_First);
            FiberLaser.CallBack_Alarm_WBT_Second += new DradaVan.DradaVan.dReceive_Bool(FiberLaser_CallBack_Alarm_WBT_Second);
            FiberLaser.CallBack_Alarm_BoxT += new DradaVan.DradaVan.dReceive_Bool(FiberLaser_CallBack_Alarm_BoxT);
            FiberLaser.CallBack_Alarm_BoxH += new DradaVan.DradaVan.dReceive_Bool(FiberLaser_CallBack_Alarm_BoxH);
            // The identity events use their own delegate kinds (dReceive_Module, dReceive_Str and
            // dReceive_Type). These handlers receive those values instead of a bool.
            FiberLaser.CallBack_ModuleID += new DradaVan.DradaVan.dReceive_Module(FiberLaser_CallBack_ModuleID);
            FiberLaser.CallBack_PN +=new DradaVan.DradaVan.dReceive_Str(FiberLaser_CallBack_PN);
            FiberLaser.CallBack_SN += new DradaVan.DradaVan.dReceive_Str(FiberLaser_CallBack_SN);
            FiberLaser.CallBack_Type += new DradaVan.DradaVan.dReceive_Type(FiberLaser_CallBack_Type);
            // The three version events all use dReceive_Double, so each version arrives as a
            // double.
            FiberLaser.CallBack_Firmware_Version += new DradaVan.DradaVan.dReceive_Double(FiberLaser_CallBack_Firmware_Version);
            FiberLaser.CallBack_FPGA_Version += new DradaVan.DradaVan.dReceive_Double(FiberLaser_CallBack_FPGA_Version);
            FiberLaser.CallBack_Hardware_Version += new DradaVan.DradaVan.dReceive_Double(FiberLaser_CallBack_Hardware_Version);
            // The four date and time events share dReceive_TIME. Machine_Date and Machine_Time are
            // separate events with separate handlers, so each handler receives only its own value.
            FiberLaser.CallBack_Production_Date += new DradaVan.DradaVan.dReceive_TIME(FiberLaser_CallBack_Production_Date);
            FiberLaser.CallBack_Machine_Date += new DradaVan.DradaVan.dReceive_TIME(FiberLaser_CallBack_Machine_Date);
            FiberLaser.CallBack_Machine_Time += new DradaVan.DradaVan.dReceive_TIME(FiberLaser_CallBack_Machine_Time);
            FiberLaser.CallBack_Expiry_Date += new DradaVan.DradaVan.dReceive_TIME(FiberLaser_CallBack_Expiry_Date);
            // From here the events carry readings rather than alarm flags. The plain values use
            // dReceive_Double, and the temperature-style values further down use dReceive_WBT.
            FiberLaser.CallBack_Red_Current += new DradaVan.DradaVan.dReceive_Double(FiberLaser_CallBack_Red_Current);
            FiberLaser.CallBack_Water_Flow += new DradaVan.DradaVan.dReceive_Double(FiberLaser_CallBack_Water_Flow);
            FiberLaser.CallBack_Fwd_PD += new DradaVan.DradaVan.dReceive_Double(FiberLaser_CallBack_Fwd_PD);
            FiberLaser.CallBack_Bwd_PD += new DradaVan.DradaVan.dReceive_Double(FiberLaser_CallBack_Bwd_PD);
            // CouplerT is handled by FiberLaser_CallBack_Coupler_Temp. The handler name differs
            // from the event name, which matters when searching.
            FiberLaser.CallBack_CouplerT += new DradaVan.DradaVan.dReceive_WBT(FiberLaser_CallBack_Coupler_Temp);
            FiberLaser.CallBack_WBT_Inlet += new DradaVan.DradaVan.dReceive_WBT(FiberLaser_CallBack_WBT_Inlet);
            FiberLaser.CallBack_WBT_Outlet += new DradaVan.DradaVan.dReceive_WBT(FiberLaser_CallBack_WBT_Outlet);
            FiberLaser.CallBack_SeedWBT_Inlet += new DradaVan.DradaVan.dReceive_WBT(FiberLaser_CallBack_SeedWBT_Inlet);
            FiberLaser.CallBack_SeedWBT_Outlet += new DradaVan.DradaVan.dReceive_WBT(FiberLaser_CallBack_SeedWBT_Outlet);
            // PD uses dReceive_Double_Mod_IT, as do TLD and ILD further down. Their handlers take
            // that delegate's parameters rather than the single double of the readings around
            // them.
            FiberLaser.CallBack_PD +=new DradaVan.DradaVan.dReceive_Double_Mod_IT(FiberLaser_CallBack_PD);
            // BoxT and BoxH are handled by FiberLaser_CallBack_3000C_BoxT and
            // FiberLaser_CallBack_3000C_BoxH. Search by those handler names, because the event
            // names carry no such prefix.
            FiberLaser.CallBack_BoxT += new DradaVan.DradaVan.dReceive_Double(FiberLaser_CallBack_3000C_BoxT);
            FiberLaser.CallBack_BoxH +=new DradaVan.DradaVan.dReceive_Double(FiberLaser_CallBack_3000C_BoxH);
            // CPST1 and CPST2 readings arrive through dReceive_WBT. They are separate from the
            // CPST1 and CPST2 alarm events subscribed above, which use dReceive_Bool.
            FiberLaser.CallBack_CPST1 += new DradaVan.DradaVan.dReceive_WBT(FiberLaser_CallBack_CPST1);
            FiberLaser.CallBack_CPST2 += new DradaVan.DradaVan.dReceive_WBT(FiberLaser_CallBack_CPST2);
            FiberLaser.CallBack_WBT_First += new DradaVan.DradaVan.dReceive_WBT(FiberLaser_CallBack_WBT_First);
            FiberLaser.CallBack_WBT_Second += new DradaVan.DradaVan.dReceive_WBT(FiberLaser_CallBack_WBT_Second);
            FiberLaser.CallBack_PumpT_Second += new DradaVan.DradaVan.dReceive_WBT(FiberLaser_CallBack_PumpT_Second);
            FiberLaser.CallBack_QBH_Temp += new DradaVan.DradaVan.dReceive_WBT(FiberLaser_CallBack_QBH_Temp);
            FiberLaser.CallBack_CombinerTemp1 += new DradaVan.DradaVan.dReceive_WBT(FiberLaser_CallBack_CombinerTemp1);
            FiberLaser.CallBack_CombinerTemp2 += new DradaVan.DradaVan.dReceive_WBT(FiberLaser_CallBack_CombinerTemp2);
            FiberLaser.CallBack_EWBT += new DradaVan.DradaVan.dReceive_WBT(FiberLaser_CallBack_EWBT);
            FiberLaser.CallBack_OWBT += new DradaVan.DradaVan.dReceive_WBT(FiberLaser_CallBack_OWBT);
            // These four environment readings use dReceive_Double, not dReceive_WBT, so their
            // handlers take a different parameter list from the temperature handlers just above.
            FiberLaser.CallBack_OMT += new DradaVan.DradaVan.dReceive_Double(FiberLaser_CallBack_OMT);
            FiberLaser.CallBack_OMH += new DradaVan.DradaVan.dReceive_Double(FiberLaser_CallBack_OMH);
            FiberLaser.CallBack_MainBoard_Temp += new DradaVan.DradaVan.dReceive_Double(FiberLaser_CallBack_MainBoard_Temp);
            FiberLaser.CallBack_MainBoard_Humi += new DradaVan.DradaVan.dReceive_Double(FiberLaser_CallBack_MainBoard_Humi);
            // The four Drive events each have their own handler, all with the dReceive_Double
            // shape.
            FiberLaser.CallBack_Drive1_43V += new DradaVan.DradaVan.dReceive_Double(FiberLaser_CallBack_Drive1_43V);
            FiberLaser.CallBack_Drive2_43V += new DradaVan.DradaVan.dReceive_Double(FiberLaser_CallBack_Drive2_43V);
            FiberLaser.CallBack_Drive3_43V += new DradaVan.DradaVan.dReceive_Double(FiberLaser_CallBack_Drive3_43V);
            FiberLaser.CallBack_Drive4_43V += new DradaVan.DradaVan.dReceive_Double(FiberLaser_CallBack_Drive4_43V);
            // The TLD and ILD events use the Mod_IT delegate, while the Avg and Max events below
            // carry a plain dReceive_Double. The two kinds therefore need differently shaped
            // handlers.
            FiberLaser.CallBack_TLD += new DradaVan.DradaVan.dReceive_Double_Mod_IT(FiberLaser_CallBack_TLD);
            FiberLaser.CallBack_ILD += new DradaVan.DradaVan.dReceive_Double_Mod_IT(FiberLaser_CallBack_ILD);
            // TLD_Avg here and TLD_Max two lines down both subscribe FiberLaser_CallBack_TLD_Mod,
            // just as ILD_Avg and ILD_Max both subscribe FiberLaser_CallBack_ILD_Mod. Each pair
            // shares the dReceive_Double delegate, so the delegate type does not tell the handler
            // which of the two events fired.
            FiberLaser.CallBack_TLD_Avg += new DradaVan.DradaVan.dReceive_Double(FiberLaser_CallBack_TLD_Mod);
            FiberLaser.CallBack_ILD_Avg += new DradaVan.DradaVan.dReceive_Double(FiberLaser_CallBack_ILD_Mod);
            // The same handlers as for the Avg events two lines up, now attached to the Max
            // events, so each handler runs for both events.
            FiberLaser.CallBack_TLD_Max += new DradaVan.DradaVan.dReceive_Double(FiberLaser_CallBack_TLD_Mod);
            FiberLaser.CallBack_ILD_Max += new DradaVan.DradaVan.dReceive_Double(FiberLaser_CallBack_ILD_Mod);
            // SIM_Ctrl is a bool event. Pump_Select and ModSwitches below arrive as Int64 values
            // through dReceive_Int64.
            FiberLaser.CallBack_SIM_Ctrl += new DradaVan.DradaVan.dReceive_Bool(FiberLaser_CallBack_SIM_Ctrl);
            FiberLaser.CallBack_Pump_Select +=new DradaVan.DradaVan.dReceive_Int64(FiberLaser_CallBack_Pump_Select);
            FiberLaser.CallBack_ModSwitches +=new DradaVan.DradaVan.dReceive_Int64(FiberLaser_CallBack_ModSwitches);
            // Subscribed last, through the dBool delegate, so it is attached before the direct
            // call on the next line.
            FiberLaser.SelectedModChanged +=new DradaVan.DradaVan.dBool(FiberLaser_SelectedModChanged);
            // Calls the handler directly with false, so its work runs once during Init even if the
            // laser never raises SelectedModChanged. The subscription is already in place, so any
            // later SelectedModChanged event still reaches the same handler.
            FiberLaser_SelectedModChanged(false);

        }
    }
}
