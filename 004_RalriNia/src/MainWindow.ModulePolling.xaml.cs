/*
 * Runs one polling pass for one laser module. It picks which readings to request from the
 * FiberLaser object by transport (TCP server or serial), by product group, by module kind and by
 * hardware family (FPGA MFSC_V2, G3/G4, dual-wave MFMC). Read_Info holds the shared locker for the
 * whole pass, so calls never interleave their reads, and it swallows any exception, so a failed
 * read just ends the pass. Shared fields shape each pass: gap and first decide when identity and
 * settings reads happen, selectedMod and update_Unchecked_Samples decide which modules get the
 * extra live readings, and readLanguage makes the language read a one-off. Several paths stop
 * early until missing identity data is present (type, serial number, G3/G4 flag, ready flag), so a
 * module is brought up over successive passes. A pass that is not cut short ends by asking
 * win_Running to check the version charts for the module.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using DradaVan;
using static DradaVan.DradaVan;

using System.Threading;
using System.Timers;
using System.Windows.Threading;



 

namespace RalriNia
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
    

        /// <summary>
        /// Polls one target: a concrete module, the main board MainCtrlBoard, or the combined ALL
        /// address. Each branch below first decides whether that target is polled at all on this
        /// transport and group. Nothing is returned. The only effects are the reads requested on
        /// FiberLaser, a few flag updates such as readLanguage, and the chart check at the end.
        /// </summary>
        private void Read_Info(ModuleEnum mod)
        {
            // Backs off while FiberLaser reports a module switch in progress, unless the current
            // thread is the one named ReadInfoThread, which keeps polling through the switch. An
            // unnamed thread has a null Name, so it also backs off. The test runs before the lock,
            // so a caller that backs off never waits on locker. A null FiberLaser skips this guard
            // and is handled inside the lock.
            if (Thread.CurrentThread.Name != "ReadInfoThread"&& FiberLaser != null && FiberLaser.SwitchingMod)
            {
                return;
            }
 
             // The whole pass runs under locker, so two calls of Read_Info never interleave their
             // reads. The many early returns below leave the lock normally, as any return inside a
             // lock statement does.
             lock (locker)
            {
                // The matching catch takes every exception and does nothing. One failing read
                // therefore drops the rest of this pass, including the chart check, and the caller
                // still sees a normal return.
                try
                {
                    // With no FiberLaser object the pass does nothing, not even the final chart
                    // check.
                    if (FiberLaser != null)
                    {
                        // isTCP_Server selects the TCP path, otherwise the serial path further
                        // down runs. Both paths fall through to the same chart check unless an
                        // early return fires first.
                        if (isTCP_Server)
                        {
                            // Reads are requested over TCP only when FiberLaser has no pending
                            // send buffer. While one exists, this pass issues no reads but still
                            // falls through to the chart check, so polling simply skips a round
                            // instead of piling up requests.
                            if (!FiberLaser.isExistSendBuf())
                            {
                                if (FiberLaser.myGroup == GroupEnum.Mid_Power_中功率)
                                { //查询所有    
                                    
                                    // In the laser group all readings come from the combined
                                    // ALL address, so passes for individual modules are
                                    // dropped here.
                                    if (mod != ModuleEnum.ALL)
                                    {
                                        return;
                                    }
                                    // Signal strength is read through tcpList rather than
                                    // FiberLaser, and only when a list exists. It runs on every
                                    // TCP pass for ALL, independent of the window and monitor
                                    // checks that follow.
                                    if(tcpList!= null)
                                    tcpList.Read_Signal_Strength(); 

                                    // Every FiberLaser reading in this group needs both a non-null
                                    // win_Running and monitor_Show. With either missing, the only
                                    // request of the pass is the signal strength read.
                                    if (win_Running != null)
                                    {
                                        if (monitor_Show )
                                        {
                                            // mod is always ALL at this point because of the
                                            // return above, so every read in this block is
                                            // addressed to the combined address.
                                            FiberLaser.Read_Alarm_Value(mod);

                                            

                                            // In this group, identity, due-date and limit fields
                                            // are requested on every monitored pass. The other
                                            // paths limit identity reads to passes where gap is 0.
                                            FiberLaser.Read_PN(mod);
                                            FiberLaser.Read_SN(mod);
                                            FiberLaser.Read_Type(mod);
                                            FiberLaser.Read_FirmwareVersion(mod); 
                                            FiberLaser.Read_HardwareVersion(mod); 
                                            FiberLaser.Read_ProductionDate(mod);
                                            FiberLaser.Read_DueInfo(mod); 
                                            FiberLaser.Read_LimitFlag(mod);
                                            FiberLaser.Read_Expiry_Date(mod);
                                            // Read_TimeLimit is a MainWindow method, not a
                                            // FiberLaser read, and takes no module argument. It is
                                            // called on every path that reaches the status reads.
                                            Read_TimeLimit();
                                            

                                            // Live values follow the identity block in the same
                                            // pass. Nothing here depends on gap, first or
                                            // selectedMod.
                                            FiberLaser.Read_Current(mod);
                                            FiberLaser.Read_Temp(mod);
                                            FiberLaser.Read_WaterFlow(mod);
                                            FiberLaser.Read_E_WBT(mod);
                                            FiberLaser.Read_O_WBT(mod);
                                            FiberLaser.Read_OMT(mod);
                                            FiberLaser.Read_OMH(mod);
                                            FiberLaser.Read_QBHT(mod);

                                            FiberLaser.Read_Drive1_Power_43V(mod);
                                            FiberLaser.Read_Drive2_Power_43V(mod);
                                            FiberLaser.Read_Drive3_Power_43V(mod);
                                            FiberLaser.Read_Drive4_Power_43V(mod);
                                                                                            
                                        }
                                    }

                                }
                                else
                                {
                                    // Outside the laser group the opposite rule holds: ALL is
                                    // never polled, only concrete modules and the MainCtrlBoard main
                                    // board.
                                    if (mod == ModuleEnum.ALL)
                                    {
                                        return;
                                    }
                                    // The main board has its own TCP read list. Every other
                                    // concrete module falls to the else branch, which relies on
                                    // Read_All for its bulk values.
                                    if (mod == ModuleEnum.MainCtrlBoard)
                                    {
                                        // gap is tested only against 0 here. Frequency, pulse
                                        // width and, for the selected board, identity and settings
                                        // are requested only on passes where gap is 0. On other
                                        // passes the board gets only the reads after this block.
                                        if (gap == 0)
                                        {
                                            FiberLaser.Read_FREQ(mod);
                                            FiberLaser.Read_PW(mod);

                                            // Identity fields are requested only while the board
                                            // is the selected module, so an unselected board adds
                                            // no identity traffic even on gap 0 passes.
                                            if (FiberLaser.selectedMod == mod)
                                            {
                                                FiberLaser.Read_PN(mod);
                                                FiberLaser.Read_SN(mod);
                                                FiberLaser.Read_Type(mod);
                                                FiberLaser.Read_FirmwareVersion(mod);
                                                FiberLaser.Read_HardwareVersion(mod);
                                                FiberLaser.Read_ProductionDate(mod);
                                                FiberLaser.Read_Machine_Date(mod);
                                                // readLanguage makes the language read a one-off.
                                                // After the first request it is set true, and later
                                                // passes skip the read while it stays true. The
                                                // serial main board and serial ALL paths share the
                                                // same flag, so whichever path runs first does the
                                                // read.
                                                if (readLanguage == false)
                                                {
                                                    FiberLaser.Read_Language(mod);
                                                    readLanguage = true;
                                                }


                                                // Settings and live monitor readings are
                                                // alternatives on this path. When
                                                // Enable_Read_Setting() returns true the pass reads
                                                // settings only, and the monitor block below is
                                                // skipped even if the Monitor header button is
                                                // checked.
                                                if (Enable_Read_Setting())
                                                {
                                                 
                                                    // Forward reference channels 1 to 5 are read in
                                                    // turn, five calls in all. The serial main board
                                                    // path instead reads only channel 1 on newer
                                                    // firmware.
                                                    for (int i = 1; i <= 5; i++)
                                                    {
                                                        FiberLaser.Read_Forward_VRef(mod, i);
                                                    }
                                                    FiberLaser.Read_Back_VRef(mod);
                                                    FiberLaser.Read_Red_VRef(mod);

                                                    // Calibration, K and B coefficients and the
                                                    // temperature and water flow thresholds all belong
                                                    // to the same settings round. Get_WaterFlow_Thr is
                                                    // named differently from its neighbours but is
                                                    // called the same way, with the module.
                                                    FiberLaser.Read_Ex_Pwr_Calibration(mod);
                                                    FiberLaser.Read_In_Pwr_Calibration(mod);

                                                    FiberLaser.Read_K_Value(mod);
                                                    FiberLaser.Read_B_Value(mod);

                                                    FiberLaser.Read_WBT_Thr(mod);
                                                    FiberLaser.Read_OMT_Thr(mod);
                                                    FiberLaser.Read_OMH_Thr(mod);
                                                    FiberLaser.Read_QBHT_Thr(mod);
                                                    FiberLaser.Get_WaterFlow_Thr(mod);

                                                }

                                                else if (win_Running.myHeader1.myHeaderButton_Monitor.IsChecked)
                                                {
                                                    // Reached only when settings are not due and the
                                                    // Monitor header button is checked. This is the only
                                                    // place on the TCP main board path that requests
                                                    // water flow, the module and QBH temperatures, and
                                                    // the board's own temperature and humidity.
                                                    FiberLaser.Read_WaterFlow(mod);

                                                    {
                                                        FiberLaser.Read_O_WBT(mod);
                                                        FiberLaser.Read_OMT(mod);
                                                        FiberLaser.Read_OMH(mod);

                                                        // On dual-wave MFMC units the QBH temperature sits
                                                        // on module Module_2, not on the main board.
                                                        if (FiberLaser.IsMFMC_DW())
                                                        {
                                                            FiberLaser.Read_QBHT(ModuleEnum.Module_2);
                                                        }
                                                        else
                                                        {
                                                            FiberLaser.Read_QBHT(mod);
                                                        }
                                                    }
                                                    FiberLaser.Read_MainBoard_Temp(mod);
                                                    FiberLaser.Read_MainBoard_Humi(mod);
                                                }



                                            }

                                        }
                                      
                                        // From here on, main board reads run on every TCP pass for
                                        // MainCtrlBoard, whatever the gap, selection or settings
                                        // state.
                                        FiberLaser.Read_Red_Switch(mod);
                                        FiberLaser.Read_Switch_Flag(mod);
                                        
                                        FiberLaser.Read_Machine_Time(mod);
                                        FiberLaser.Read_Expiry_Date(mod);
                                        FiberLaser.Read_DueInfo(mod);
                                        FiberLaser.Read_LimitFlag(mod);

                                        {
                                            // Simulation enable and output power are read from the
                                            // board itself on TCP. The serial path splits these
                                            // across Module_1 and Module_2 on dual-wave units.
                                            FiberLaser.Read_Simulation_EN(mod);
                                            FiberLaser.Read_Pout(mod);
                                        }

                                 
                                        {
                                            // Read_ModSwitch, and further down Read_MST and
                                            // Read_Alarm_Value, take no module argument, unlike
                                            // the reads around them.
                                            FiberLaser.Read_ModSwitch();
                                        }

                                        // Backward PD, red current and power AD are read on every
                                        // TCP board pass. On serial, the first two depend on
                                        // freq_pw.
                                        FiberLaser.Read_Bwd_PD(mod);
                                        FiberLaser.Read_Red_Curr(mod);
                                        FiberLaser.Read_Power_AD(mod);

                                        {
                                            FiberLaser.Read_MST();
                                          
                                            FiberLaser.Read_Alarm_Value();


                                            Read_TimeLimit();
                                        }
                                    }
                                    else
                                    {



                                        // For other concrete modules, identity and settings are
                                        // read only when gap is 0 and the module is the selected
                                        // one. The bulk of their values comes from Read_All, which
                                        // runs on every pass.
                                        if (gap == 0)
                                        {
                                            if (FiberLaser.selectedMod == mod)
                                            {
                                                FiberLaser.Read_PN(mod);
                                                FiberLaser.Read_SN(mod);
                                                FiberLaser.Read_Type(mod);
                                                FiberLaser.Read_FirmwareVersion(mod);
                                                FiberLaser.Read_HardwareVersion(mod);
                                                FiberLaser.Read_ProductionDate(mod);

                                                // Unlike the main board list, a module reads one
                                                // forward reference with no channel argument, adds
                                                // the 10Percent and Iover references, and reads a
                                                // PumpT threshold instead of the QBHT one.
                                                if (Enable_Read_Setting())
                                                {
                                                    FiberLaser.Read_Forward_VRef(mod);
                                                    FiberLaser.Read_Red_VRef(mod);

                                                    FiberLaser.Read_10Percent_VRef(mod);
                                                    FiberLaser.Read_Iover_VRef(mod);

                                                    FiberLaser.Read_Ex_Pwr_Calibration(mod);
                                                    FiberLaser.Read_In_Pwr_Calibration(mod);

                                                    FiberLaser.Read_WBT_Thr(mod);
                                                    FiberLaser.Read_OMT_Thr(mod);
                                                    FiberLaser.Read_OMH_Thr(mod);
                                                    FiberLaser.Read_PumpT_Thr(mod);

                                                }

                                            }
                                        }
                                        // Read_All and the reads after it run on every TCP pass
                                        // for a non-board module once the send buffer is empty.
                                        // Selection and gap do not matter here.
                                        FiberLaser.Read_All(mod);

                                        FiberLaser.Read_Alarm_Value(mod);


                                        FiberLaser.Read_Red_Switch(mod);
                                        FiberLaser.Read_Switch_Flag(mod);

                                        

                                        // Pump selection and the four drive power readings are
                                        // requested for each non-board module on every such pass.
                                        // On the TCP main board path they are not read at all.
                                        FiberLaser.Read_Pump_Select(mod);


                                        FiberLaser.Read_Drive1_Power_43V(mod);
                                        FiberLaser.Read_Drive2_Power_43V(mod);
                                        FiberLaser.Read_Drive3_Power_43V(mod);
                                        FiberLaser.Read_Drive4_Power_43V(mod);
                                    }
                                }
                            }

                                
                        }
                        else
                        {

                            // Serial path. The firmware version is requested on the first pass,
                            // and again on any pass while slot 2 of dic_Version for this module is
                            // still null; that slot is later read as the firmware number. The
                            // request comes before any group or module filtering, so targets that
                            // the checks below reject still get it.
                            if (first || FiberLaser.dic_Version[mod][2] == null)
                            {
                                FiberLaser.Read_FirmwareVersion(mod);
                            }
                           
                            if (FiberLaser.myGroup == GroupEnum.Mid_Power_中功率)
                            { //查询所有
                                  
                                // In serial mode the laser group also polls only the combined
                                // ALL address.
                                if (mod != ModuleEnum.ALL)
                                {
                                    return;
                                }

                                // The ALL path is staged. While the machine type is unknown, the
                                // pass only asks for it and stops. Nothing below runs until a
                                // later pass finds dic_MachineType filled.
                                if (FiberLaser.dic_MachineType[mod] == null)
                                {
                                    FiberLaser.Read_Type(mod);
                                    return;
                                }

                               
                                // Same one-off language rule as on the TCP board path, sharing the
                                // readLanguage flag.
                                if (readLanguage == false)
                                {
                                    FiberLaser.Read_Language(mod);
                                    readLanguage = true;
                                }


                                // Serial number and the base info enable are requested on every
                                // ALL pass once the type is known. This happens before the
                                // hardware family split, so all families get them.
                                FiberLaser.Read_SN(mod);

                                FiberLaser.Read_Enable_BaseInfo(mod);

                                {
                                    // The hardware family decides the rest of the pass. FPGA units
                                    // of the MFSC_V2 variant get the 3000B reads. FPGA units of
                                    // any other variant get nothing more here and go straight to
                                    // the chart check. Non-FPGA units go to the G3/G4 path.
                                    if (FiberLaser.IsFPGA(mod))
                                    {
                                        if (FiberLaser.dic_MFSC_3000W[mod] == MFSC_3000W_Type.MFSC_V2)
                                        {

                                            // The ready flag is requested on every V2 pass. Its
                                            // stored value in dic_ReadyFlag gates the temperature
                                            // reads below and, after Machine_Time, the whole live
                                            // section.
                                            FiberLaser.Read_3000B_ReadyFlag(mod);

                                            if (gap == 0)
                                            {
                                                // Identity, time summaries and the maintenance flag
                                                // are read on gap 0 passes without a selectedMod
                                                // test, because ALL is the only target this group
                                                // polls.
                                                FiberLaser.Read_PN(mod);
                                                FiberLaser.Read_SN(mod);
                                                FiberLaser.Read_Type(mod);
                                                FiberLaser.Read_ModuleID(mod);
                                                FiberLaser.Read_FirmwareVersion(mod);
                                                FiberLaser.Read_3000B_FPGA_Ver(mod);
                                                FiberLaser.Read_HardwareVersion(mod);
                                                FiberLaser.Read_ProductionDate(mod);
                                                FiberLaser.Read_Machine_Date(mod);
                                                FiberLaser.Read_Time_Summary_Total(mod);
                                                FiberLaser.Read_Time_Summary_ThisTime(mod);


                                                FiberLaser.Read_3000B_Regular_Maintenance_Flag(mod);




                                                // Only a ready flag equal to true admits these
                                                // reads; false and null both skip them. The test
                                                // uses whatever dic_ReadyFlag holds at this moment.
                                                if (FiberLaser.dic_ReadyFlag[mod] == true)
                                                {
                                                    FiberLaser.Read_3000B_BoxT(mod);
                                                    FiberLaser.Read_3000B_BoxH(mod);
                                                    FiberLaser.Read_OMT(mod);
                                                    FiberLaser.Read_OMH(mod);
                                                    FiberLaser.Read_E_WBT(mod);
                                                    FiberLaser.Read_3000B_WBT_First(mod);



                                                    // Abridged S units take a narrower path. When the
                                                    // selected module is an FPGA_S and isS_Abridged is
                                                    // set, only type MFSC_3000X_W_G4_8 reads a QBH
                                                    // temperature, and the second thermal, pump, coupler
                                                    // and Cps readings in the else branch are skipped.
                                                    // The tests look at selectedMod, not mod.
                                                    if (FiberLaser.IsFPGA_S(FiberLaser.selectedMod) && isS_Abridged)
                                                    {
                                                        if (FiberLaser.dic_MachineType[FiberLaser.selectedMod.Value] == TypeEnum.MFSC_3000X_W_G4_8)
                                                        {
                                                            FiberLaser.Read_QBHT(mod);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        FiberLaser.Read_3000B_WBT_Second(mod);//第二路热敏测试

                                                        FiberLaser.Read_QBHT(mod);


                                                        FiberLaser.Read_3000B_PumpT(mod);
                                                        FiberLaser.Read_3000B_CouplerTemp(mod);
                                                        FiberLaser.Read_3000B_CpsTemp(mod);
                                                    }

                                                }


                                                // The settings block for the FPGA ALL path. Like the
                                                // other settings blocks it runs only inside a gap 0
                                                // pass, and only when Enable_Read_Setting() returns
                                                // true.
                                                if (Enable_Read_Setting())
                                                {
                                                    FiberLaser.Read_Forward_VRef(mod);
                                                    FiberLaser.Read_10Percent_VRef(mod);


                                                    FiberLaser.Read_Red_VRef(mod);

                                                    FiberLaser.Read_3000B_Source_Delay(mod);

                                                    FiberLaser.Read_3000B_PD_Gain(mod);
                                                    FiberLaser.Read_3000B_K_Value(mod);
                                                    FiberLaser.Read_3000B_B_Value(mod);

                                                    FiberLaser.Read_FPGA_Pwd_PD_Volt(mod);
                                                    FiberLaser.Read_3000B_Bwd_no_load_Volt(mod);
                                                    FiberLaser.Read_3000B_Back_VRef(mod);


                                                    // Backward alarm time and enable, backward lock
                                                    // control, the power calibration triple and the
                                                    // maintenance interval are read in this fixed order.
                                                    // The thresholds follow.
                                                    FiberLaser.Read_3000B_Back_AlarmTime(mod);
                                                    FiberLaser.Read_3000B_Back_Alarm_Enable(mod);
                                                    FiberLaser.Read_3000B_Bwd_Lock_Ctrl(mod);  

                                                    FiberLaser.Read_3000B_Power_Calibration_Coefficient(mod);
                                                    FiberLaser.Read_3000B_Power_Calibration_Range(mod);
                                                    FiberLaser.Read_3000B_Power_Calibration_Enable(mod);
                                                    FiberLaser.Read_3000B_Regular_Maintenance_Interval(mod);  

                                                    FiberLaser.Read_3000B_PumpI_Thr(mod);
                                                    FiberLaser.Read_OMH_Thr(mod);
                                                    FiberLaser.Read_OMT_Thr(mod);

                                                    FiberLaser.Read_3000B_WaterFlow_Thr(mod);

                                                    FiberLaser.Read_3000B_BoxT_Alarm_Enable_and_Thr(mod);
                                                    FiberLaser.Read_3000B_BoxH_Alarm_Enable_and_Thr(mod);
                                                    FiberLaser.Read_FPGA_Thr_LowTemp(mod);



                                                    // The water temperature thresholds depend on
                                                    // firmware. A firmware number of 0.2 or more, or any
                                                    // string in dic_VersionStr, selects
                                                    // Read_3000B_EWBT_Thr and Read_3000B_OWBT_Thr. A
                                                    // lower number with no string selects Read_WBT_Thr.
                                                    // For example, 0.1 with no string reads one
                                                    // threshold, while 0.2 reads two. While the number
                                                    // is still null, neither is read.
                                                    if (FiberLaser.dic_Version[mod] != null && FiberLaser.dic_Version[mod][2] != null)
                                                    {
                                                        Double firmware = (Double)FiberLaser.dic_Version[mod][2];
                                                        if (firmware >= 0.2 || FiberLaser.dic_VersionStr[mod][2] != null)
                                                        {
                                                            FiberLaser.Read_3000B_EWBT_Thr(mod);
                                                            FiberLaser.Read_3000B_OWBT_Thr(mod);
                                                        }
                                                        else
                                                        {
                                                            FiberLaser.Read_WBT_Thr(mod); //改版前
                                                        }
                                                    }

                                                    // Alarm switch and current enable switch are read
                                                    // for every FPGA ALL settings pass, independent of
                                                    // the firmware choice above.
                                                    FiberLaser.Read_Alarm_Switch(mod);
                                                    FiberLaser.Read_Electric_Enable_Switch(mod);

                                                    // The pump idle current is read only for PN20 units,
                                                    // and only while isDebug is set.
                                                    if (FiberLaser.IsPN20(mod))
                                                    {
                                                        if (isDebug)
                                                        {
                                                            FiberLaser.Read_3000B_Pump_Idle_Current(mod);
                                                        }
                                                    }

                                                   

                                                    // The abridged S rule for the temperatures applies
                                                    // to thresholds too. Abridged units read the QBH
                                                    // threshold and QBH lock control only for
                                                    // MFSC_3000X_W_G4_8. Full units read the MO and PA
                                                    // calibrations, the MO output, and the QBH, pump,
                                                    // coupler and Cps thresholds.
                                                    if (FiberLaser.IsFPGA_S(FiberLaser.selectedMod) && isS_Abridged)
                                                    {
                                                        if (FiberLaser.dic_MachineType[FiberLaser.selectedMod.Value] == TypeEnum.MFSC_3000X_W_G4_8)
                                                        {
                                                            FiberLaser.Read_QBHT_Thr(mod);
                                                            FiberLaser.Read_MFSC_QBHT_Lock_Ctrl(mod);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Iover_VRef_PA is read only when IsFPGA_P24 holds
                                                        // for this module.
                                                        if (FiberLaser.IsFPGA_P24(mod))
                                                        {
                                                            FiberLaser.Read_Iover_VRef_PA(mod);
                                                        }

                                                        FiberLaser.Read_3000B_Pwr_Calibration_MO(mod);

                                                        FiberLaser.Read_3000B_Pwr_Calibration_PA(mod);

                                                        FiberLaser.Read_3000B_Pout_MO(mod);

                                                        FiberLaser.Read_QBHT_Thr(mod);
                                                        FiberLaser.Read_MFSC_QBHT_Lock_Ctrl(mod);  

                                                        FiberLaser.Read_PumpT_Thr(mod);
                                                        FiberLaser.Read_3000B_CouplerT_Thr(mod);
                                                        FiberLaser.Read_3000B_CpsT_Thr(mod);
                                                    }


                                                    // These FPGA_S correction and current-beforehand
                                                    // reads run on every FPGA ALL settings pass,
                                                    // abridged or not.
                                                    FiberLaser.Read_FPGA_S_External_Control_Power_Correction(mod);
                                                    FiberLaser.Read_FPGA_S_Current_Beforehand_1(mod);
                                                    FiberLaser.Read_FPGA_S_Current_Beforehand_2(mod);
                                                    FiberLaser.Read_FPGA_S_Current_Beforehand_TIM(mod);


                                                }

                                                // isOptical_Damage_Test adds the Test_20us read on
                                                // gap 0 passes, even when settings are not due,
                                                // since it sits outside the settings block.
                                                if (isOptical_Damage_Test)
                                                {
                                                    FiberLaser.Read_Test_20us(mod);
                                                }

                                            }

                                            // Machine time is read before the ready gate, so it is
                                            // requested even while the unit is not ready.
                                            FiberLaser.Read_Machine_Time(mod);

                                            
                                            // A unit that is not ready stops here. Everything
                                            // after this point is skipped until dic_ReadyFlag
                                            // holds true, including the chart check.
                                            if (FiberLaser.dic_ReadyFlag[mod] != true)
                                            {
                                                return;
                                            }
                                            

                                            // Past the ready gate, the live section runs on every
                                            // pass for ALL. Nothing below is limited by gap or
                                            // selection.
                                            FiberLaser.Read_Expiry_Date(mod);

                                            FiberLaser.Read_Pout(mod);

                                            // isDualWave adds two output readings,
                                            // Read_3000B_Pout_MO_1080nm and
                                            // Read_3000B_Pout_MO_915nm, after the general output
                                            // read.
                                            if (isDualWave)
                                            {
                                                FiberLaser.Read_3000B_Pout_MO_1080nm(mod);
                                                FiberLaser.Read_3000B_Pout_MO_915nm(mod);
                                            }

                                            FiberLaser.Read_FREQ(mod);
                                            FiberLaser.Read_PW(mod);

                                            FiberLaser.Read_Simulation_EN(mod);

                                            FiberLaser.Read_Red_Switch(mod);
                                            FiberLaser.Read_Switch_Flag(mod);
                                            // Power is requested both as the AD value and as watts
                                            // on this path. Current, pump selection and drive
                                            // voltages follow.
                                            FiberLaser.Read_3000B_Power_AD(mod);
                                            FiberLaser.Read_3000B_Power_W(mod);
                                            FiberLaser.Read_Current(mod);
                                            
                                            FiberLaser.Read_Pump_Select(mod);
                                            FiberLaser.Read_Drives_Voltage(mod);
                                            FiberLaser.Read_Red_Curr(mod);
                                            FiberLaser.Read_3000B_PD(mod);
                                           
                                            FiberLaser.Read_WaterFlow(mod);

                                            Read_TimeLimit();
                                            FiberLaser.Read_DueInfo(mod);
                                            FiberLaser.Read_LimitFlag(mod);

                                            // Alarm and status words are read in this order: OCLD,
                                            // power supply alarm, MST, 3000B alarm, MST2.
                                            FiberLaser.Read_3000B_OCLD(mod);
                                            FiberLaser.Read_3000B_PS_Alarm(mod);
                                            FiberLaser.Read_MST(mod);
                                            FiberLaser.Read_3000B_Alarm(mod);
                                            FiberLaser.Read_MST2(mod);

                                            
                                            // Early warning and the second alarm set need only
                                            // isEnable_Smart. The signal source also needs
                                            // mixedSignal. The risk values and slope thresholds
                                            // also need Enable_Read_Smart() to return true.
                                            if (isEnable_Smart)
                                            {
                                                FiberLaser.Read_FPGA_Early_Warning(mod);
                                                FiberLaser.Read_Alarm2(mod);

                                                if (mixedSignal)
                                                {
                                                    FiberLaser.Read_FPGA_Signal_Source(mod);
                                                }

                                                if (Enable_Read_Smart())
                                                {
                                                    FiberLaser.Read_FPGA_Risk_Value_Burning_Fiber(mod);
                                                    FiberLaser.Read_FPGA_Risk_Value_PD_SD1(mod);
                                                    FiberLaser.Read_FPGA_Risk_Value_PD1(mod);
                                                    FiberLaser.Read_FPGA_Risk_Value_PD2(mod);
                                                    FiberLaser.Read_FPGA_Risk_Value_Bwd(mod);
                                                    FiberLaser.Read_FPGA_Ratio_Power_Attenuation(mod);

                                                    FiberLaser.Read_FPGA_Thr_Condensation_Time(mod);
                                                    FiberLaser.Read_FPGA_Thr_OMH_Slope(mod);
                                                    FiberLaser.Read_FPGA_Thr_EMH_Slope(mod);
                                                }
                                            }


                                        }
                                    }
                                    else
                                    {
                                        // A non-FPGA ALL unit must first be identified as G3 or
                                        // G4. While dic_G4_Flag is null, the pass only runs
                                        // Get_G3_or_G4 and stops, leaving every other read to a
                                        // later pass.
                                        if (FiberLaser.dic_G4_Flag[mod] == null)
                                        {
                                            FiberLaser.Get_G3_or_G4(mod);
                                            return;
                                        }


                                        // On this path the identity and settings reads depend only
                                        // on gap, not on selectedMod.
                                        if (gap == 0)
                                        {
                                            FiberLaser.Read_PN(mod);
                                            FiberLaser.Read_SN(mod);
                                            FiberLaser.Read_Type(mod);
                                            FiberLaser.Read_ModuleID(mod);
                                            FiberLaser.Read_FirmwareVersion(mod);
                                            FiberLaser.Read_HardwareVersion(mod);
                                            FiberLaser.Read_ProductionDate(mod);

                                            FiberLaser.Read_Machine_Date(mod);

                                            if (Enable_Read_Setting())
                                            {
                                                FiberLaser.Read_Iover_VRef(mod);
                                                FiberLaser.Read_Forward_VRef(mod);


                                                FiberLaser.Read_10Percent_VRef(mod);
                                                FiberLaser.Read_Red_VRef(mod);


                                                // Both external and internal power calibration are
                                                // read here, plus the display calibration, which no
                                                // other path reads.
                                                FiberLaser.Read_Ex_Pwr_Calibration(mod);
                                                FiberLaser.Read_In_Pwr_Calibration(mod); 
                                                FiberLaser.Read_EX_Pwr_Display_Calibration(mod);
                                                
                                                FiberLaser.Read_PumpT_Thr(mod);

                                                FiberLaser.Read_WBT_Thr(mod);
                                                FiberLaser.Read_QBHT_Thr(mod);  //QBHT阈值
                                                FiberLaser.Read_OMH_Thr(mod);
                                                FiberLaser.Read_OMT_Thr(mod);

                                                {
                                                    // The 1000X water thresholds and the low temperature
                                                    // threshold belong to the same settings round.
                                                    FiberLaser.Read_1000X_EWBT_Thr(mod);
                                                    FiberLaser.Read_1000X_WaterTemp_Thr(mod);
                                                    FiberLaser.Read_1000X_WaterTemp_Thr2(mod); 
                                                    FiberLaser.Read_Thr_LowTemp(mod);
                                                }


                                                FiberLaser.Read_Electric_Enable_Switch(mod);     // 电流使能报警状态

                                                // Lock count ends the settings round on this path.
                                                // Here it does not depend on
                                                // IsEnable_Bwd_and_QBHT_Lock, unlike on the serial
                                                // main board.
                                                FiberLaser.Read_Lock_Count(mod);  
                                            }

                                        }

                                        


                                        // Machine time, expiry, frequency, pulse width, simulation
                                        // state and switches are read on every pass once the G3/G4
                                        // flag is known.
                                        FiberLaser.Read_Machine_Time(mod);
                                        FiberLaser.Read_Expiry_Date(mod);

                                        FiberLaser.Read_FREQ(mod);
                                        FiberLaser.Read_PW(mod);

                                        FiberLaser.Read_Simulation_EN(mod);

                                        FiberLaser.Read_Red_Switch(mod);
                                        FiberLaser.Read_Switch_Flag(mod);


                                        // Pump selection and the four drive power readings are
                                        // requested only while the Monitor header button is
                                        // checked.
                                        if (win_Running.myHeader1.myHeaderButton_Monitor.IsChecked)
                                        {
                                            {
                                                FiberLaser.Read_Pump_Select(mod);

                                            }
                                            FiberLaser.Read_Drive1_Power_43V(mod);
                                            FiberLaser.Read_Drive2_Power_43V(mod);
                                            FiberLaser.Read_Drive3_Power_43V(mod);
                                            FiberLaser.Read_Drive4_Power_43V(mod);
                                        }

                                        Read_TimeLimit();
                                        FiberLaser.Read_DueInfo(mod);
                                        FiberLaser.Read_LimitFlag(mod);


                                        // Only a G4 flag equal to true reads the G4 power supply
                                        // alarm; G3 units, whose flag is false, skip it.
                                        if (FiberLaser.dic_G4_Flag[mod] == true)
                                        {
                                            FiberLaser.Read_G4_PS_Alarm(mod);
                                        }


                                        FiberLaser.Read_MST2(mod);
                                        
                                        // Read_All comes last on the non-FPGA ALL path, after the
                                        // explicit reads.
                                        FiberLaser.Read_All(mod);

                                    }

                                }
                            
                                        
                            }
                            else
                            {
                                // In serial mode outside the laser group, ALL is never polled.
                                if (mod == ModuleEnum.ALL)
                                {
                                    return;
                                }

                                // Two flags decide how much live data this module gets. With
                                // update_Unchecked_Samples set, every module gets freq_pw, and
                                // gets monitor on gap 0 or the first pass; otherwise only the
                                // selected module does. Example: update_Unchecked_Samples false,
                                // mod selected, gap 3, first false gives freq_pw true and monitor
                                // false. An unselected module gets both false.
                                bool freq_pw = false;
                                bool monitor = false;
                                if (update_Unchecked_Samples)
                                {
                                    freq_pw = true;
                                    if (gap == 0 || first)
                                    {
                                        monitor = true;
                                    }
                                }
                                else
                                {
                                    if (FiberLaser.selectedMod == mod)
                                    {
                                        freq_pw = true;
                                        if (gap == 0 || first)
                                        {
                                            monitor = true;
                                        }
                                    }
                                }

                                // MainCtrlBoard is the main board. Its path reads the board, the
                                // environment units (air, chiller, dehumidifier) and unit-wide
                                // alarms.
                                if (mod == ModuleEnum.MainCtrlBoard)
                                {                                   

                                    try
                                    {
                                        // If the main board's firmware number is still unknown,
                                        // three firmware reads are issued back to back, followed
                                        // by a 100 ms sleep. All of this happens while locker is
                                        // held, so any other caller of Read_Info waits too. Any
                                        // exception from this block is swallowed here, so unlike
                                        // the outer catch it does not end the pass.
                                        if (FiberLaser.dic_Version[ModuleEnum.MainCtrlBoard][2] == null)
                                        {
                                            for (int i=0;i<3;i++)
                                            {
                                                FiberLaser.Read_FirmwareVersion(mod);
                                            }
                                        
                                            Thread.Sleep(100);
                                        }
                                    }
                                    catch
                                    {

                                    }
                                    // SN and Enable_BaseInfo_MB are requested on every board pass,
                                    // not only on gap 0 or first passes.
                                    FiberLaser.Read_SN(mod);

                                    FiberLaser.Read_Enable_BaseInfo_MB(mod);

                                    // Board identity and settings reads run on gap 0 or on the
                                    // first pass. Factory lock and total time are read on those
                                    // passes whether or not the board is selected; the rest only
                                    // when it is.
                                    if (gap == 0 || first)
                                    {

                                        FiberLaser.Read_First_Leave_Factory_Lock(mod);
                                        FiberLaser.Read_Time_Summary_Total(mod);
                                        if (FiberLaser.selectedMod == mod)
                                        {                                              

                                            FiberLaser.Read_PN(mod);
                                            FiberLaser.Read_SN(mod);
                                            FiberLaser.Read_Type(mod);
                                            FiberLaser.Read_FirmwareVersion(mod);
                                            FiberLaser.Read_HardwareVersion(mod);
                                            FiberLaser.Read_ProductionDate(mod);
                                            FiberLaser.Read_Machine_Date(mod);

                                            // Field bus and the regular maintenance flag are read
                                            // only here, with the other identity fields of the
                                            // selected board.
                                            FiberLaser.Read_Field_Bus(mod);


                                            FiberLaser.Read_MB_Regular_Maintenance_Flag(mod);

                                            if (readLanguage == false)
                                            {
                                                FiberLaser.Read_Language(mod);
                                                readLanguage = true;
                                            }

                                            if(Enable_Read_Setting())
                                            { 
                                           
                                                // The number of forward reference channels depends
                                                // on board firmware. A number of 10.01 or higher, or
                                                // any firmware string, reads only channel 1; a lower
                                                // number reads channels 1 to 5. Example: 10.0 with
                                                // no string gives five reads, 10.01 gives one. While
                                                // the number is null, no forward reference is read.
                                                if (FiberLaser.dic_Version[mod] != null && FiberLaser.dic_Version[mod][2] != null)
                                                {
                                                    Double firmware = (Double)FiberLaser.dic_Version[mod][2];
                                                    if (firmware >= 10.01 || FiberLaser.dic_VersionStr[mod][2] != null)
                                                    {
                                                        FiberLaser.Read_Forward_VRef(mod, 1);
                                                    }
                                                    else
                                                    {
                                                        for (int i = 1; i <= 5; i++)
                                                        {
                                                            FiberLaser.Read_Forward_VRef(mod, i);
                                                        }
                                                    }
                                                }

                                                // On dual-wave units the QBH threshold, alarm
                                                // switch, current enable and QBH lock settings are
                                                // read from Module_2, where that sensor sits.
                                                if (FiberLaser.IsMFMC_DW())
                                                {
                                                    FiberLaser.Read_QBHT_Thr(ModuleEnum.Module_2);
                                                    FiberLaser.Read_Alarm_Switch(ModuleEnum.Module_2);
                                                    FiberLaser.Read_Electric_Enable_Switch(ModuleEnum.Module_2);
                                                    FiberLaser.Read_MFSC_QBHT_Lock_Ctrl(ModuleEnum.Module_2);

                                                    FiberLaser.Read_MFSC_QBHT_Lock_Ctrl(ModuleEnum.Module_2);

                                                }

                                                // Backward reference, no-load voltage and red
                                                // reference are read for every board, dual-wave or
                                                // not, after the Module_2 reads above.
                                                FiberLaser.Read_Back_VRef(mod);
                                                FiberLaser.Read_Bwd_no_load_Volt(mod);
                                                
                                                FiberLaser.Read_Red_VRef(mod);

                                                {
                                                    FiberLaser.Read_Ex_Pwr_Calibration(mod);
                                                    FiberLaser.Read_In_Pwr_Calibration(mod);

                                                    // These thresholds are read for the main board
                                                    // itself, even on dual-wave units where the QBH
                                                    // threshold was also read from Module_2.
                                                    FiberLaser.Read_WBT_Thr(mod);
                                                    FiberLaser.Read_OMT_Thr(mod);
                                                    FiberLaser.Read_OMH_Thr(mod);

                                                    FiberLaser.Get_WaterFlow_Thr(mod);

                                                    FiberLaser.Read_QBHT_Thr(mod);

                                                    FiberLaser.Read_QBHT_BackLight_Alarm_Enable(mod);

                                                    FiberLaser.Read_MB_Regular_Maintenance_Interval(mod);

                                                    FiberLaser.Read_MB_Thr_LowTemp(mod);
                                                    FiberLaser.Read_MB_CouplerT_Thr(mod);

                                                    // The coupler threshold is read for every board, the
                                                    // Cps threshold only when IsMFMC_10K_MFSC() returns
                                                    // true.
                                                    if (FiberLaser.IsMFMC_10K_MFSC())
                                                    {
                                                        FiberLaser.Read_MB_CpsT_Thr(mod);
                                                    }


                                                    // The light leak enable time and reference voltage
                                                    // are read on every board settings pass.
                                                    FiberLaser.Read_MB_Light_Leak_Enable_Time(mod);   
                                                    FiberLaser.Read_MB_Light_Leak_RefVolt(mod);

                                                    // IsNewPowerALG returns a nullable bool with three
                                                    // outcomes. False reads the K and B coefficients.
                                                    // True reads PowerA to PowerC plus the case
                                                    // temperature and humidity thresholds. Null reads
                                                    // neither set.
                                                    bool? newPowerALG = FiberLaser.IsNewPowerALG(mod);
                                                    if (newPowerALG == false)
                                                    {
                                                        FiberLaser.Read_K_Value(mod);
                                                        FiberLaser.Read_B_Value(mod);
                                                    }
                                                    else if (newPowerALG == true)
                                                    {
                                                        FiberLaser.Read_PowerA(mod);
                                                        FiberLaser.Read_PowerB(mod);
                                                        FiberLaser.Read_PowerC(mod);

                                                        FiberLaser.Read_Case_Temp_Thr(mod);
                                                        FiberLaser.Read_Case_Humi_Thr(mod);
                                                    }
                                                }

                                                

                                                
                                                // Lock count, the backward and QBHT lock cycles and
                                                // the QBH install alarm enable are read only when
                                                // IsEnable_Bwd_and_QBHT_Lock() returns true.
                                                if (FiberLaser.IsEnable_Bwd_and_QBHT_Lock())
                                                {
                                                    FiberLaser.Read_Lock_Count(mod);
                                                   
                                                    FiberLaser.Read_Bwd_Lock_Cycle(mod);
                                                    FiberLaser.Read_QBHT_Lock_Cycle(mod);

                                                    FiberLaser.Read_QBH_Install_Alarm_Enable(mod);
                                                }

                                                // Alarm switch and the air, chiller and dehumidifier
                                                // set points are read on every board settings pass,
                                                // inside the selected board block.
                                                FiberLaser.Read_Alarm_Switch(mod);
                                                FiberLaser.Read_Air_Target_Temp(mod);
                                                FiberLaser.Read_Air_Target_Humi(mod);
                                                FiberLaser.Read_Chiller_Thr_Flow(mod);
                                                FiberLaser.Read_Chiller_Thr_Temp(mod);
                                                FiberLaser.Read_Chiller_Target_High_Temp(mod);
                                                FiberLaser.Read_Chiller_Target_Low_Temp(mod);
                                                FiberLaser.Read_Dehumidifier_Thr_DewTemp(mod);

                                            }

                                           
                                        }

                                        // FPGA version and PD gain are read for the selected board
                                        // on gap 0 or first passes only. PD gain also needs
                                        // Enable_Read_Setting().
                                        if (FiberLaser.selectedMod == mod)
                                        {
                                            FiberLaser.Read_MB_FPGA_Ver(mod);
                                            if (Enable_Read_Setting())
                                            {
                                                FiberLaser.Read_MB_PD_Gain(mod);
                                            }
                                        }
                                        
                                    }

                                   

                                    // Forward and board PD readings run on every main board pass,
                                    // regardless of the freq_pw and monitor flags.
                                    FiberLaser.Read_Fwd_PD(mod);
                                    FiberLaser.Read_MB_PD(mod); 



                                    // monitor gates the board's environment snapshot. Without it,
                                    // none of these temperature, humidity, flow or dew readings
                                    // are requested on this pass.
                                    if (monitor)
                                    {
                                        FiberLaser.Read_WaterFlow(mod);
                                        FiberLaser.Read_O_WBT(mod);
                                        FiberLaser.Read_OMT(mod);
                                        FiberLaser.Read_OMH(mod);
                                        // The same dual-wave rule applies to the live value: the
                                        // QBH temperature comes from Module_2.
                                        if (FiberLaser.IsMFMC_DW())
                                        {
                                            FiberLaser.Read_QBHT(ModuleEnum.Module_2);
                                        }
                                        else
                                        {
                                            FiberLaser.Read_QBHT(mod);
                                        }


                                        FiberLaser.Read_MainBoard_Temp(mod);
                                        FiberLaser.Read_MainBoard_Humi(mod);

                                        // Combiner temperatures 1 and 2 and the board CPS
                                        // temperature are part of the same monitored snapshot.
                                        FiberLaser.Read_CombinerTemp1(mod); 
                                        FiberLaser.Read_CombinerTemp2(mod); 

                                       FiberLaser.Read_MB_CPST(mod); 
                                        
                                        // Current air, chiller and dehumidifier values are read
                                        // here, matching the set points read on settings passes.
                                        FiberLaser.Read_Air_Current_Temp(mod);
                                        FiberLaser.Read_Air_Current_Humi(mod);
                                        FiberLaser.Read_DewTemp(mod);

                                        FiberLaser.Read_Chiller_High_Temp(mod);
                                        FiberLaser.Read_Chiller_Low_Temp(mod);
                                        FiberLaser.Read_Chiller_Flow(mod);
                                        
                                        FiberLaser.Read_Dehumidifier_Current_Temp(mod);
                                        FiberLaser.Read_Dehumidifier_Current_Humi(mod);
                                    }

                                    // From here on, board reads run on every serial pass for
                                    // MainCtrlBoard.
                                    FiberLaser.Read_Red_Switch(mod);
                                    FiberLaser.Read_Switch_Flag(mod);

                                    FiberLaser.Read_Machine_Time(mod);
                                    FiberLaser.Read_Expiry_Date(mod);

                                    FiberLaser.Read_DueInfo(mod);
                                    FiberLaser.Read_LimitFlag(mod);

                                    {
                                        // On dual-wave units the output, frequency, pulse width
                                        // and simulation state are read for both modules, Module_1
                                        // and Module_2. Otherwise they are read from the board
                                        // itself.
                                        if (FiberLaser.IsMFMC_DW())
                                        {
                                            FiberLaser.Read_Simulation_EN(ModuleEnum.Module_1);
                                            FiberLaser.Read_Pout(ModuleEnum.Module_1);
                                            FiberLaser.Read_FREQ(ModuleEnum.Module_1);
                                            FiberLaser.Read_PW(ModuleEnum.Module_1);

                                            FiberLaser.Read_Simulation_EN(ModuleEnum.Module_2);
                                            FiberLaser.Read_Pout(ModuleEnum.Module_2);
                                            FiberLaser.Read_FREQ(ModuleEnum.Module_2);
                                            FiberLaser.Read_PW(ModuleEnum.Module_2);
                                        }
                                        else
                                        {
                                            FiberLaser.Read_Simulation_EN(mod);
                                            FiberLaser.Read_Pout(mod);
                                            FiberLaser.Read_FREQ(mod);
                                            FiberLaser.Read_PW(mod);
                                        }

                                        // Read_ModSwitch runs once per board pass in either case,
                                        // without a module argument.
                                        FiberLaser.Read_ModSwitch();
                                    }

                                 

                                    // This-time summary is read on every board pass; the total is
                                    // read only on gap 0 or first passes.
                                    FiberLaser.Read_Time_Summary_ThisTime(mod);
                                    
                                    // freq_pw gates only the backward PD and red current reads on
                                    // the board. Power AD always runs.
                                    if(freq_pw)
                                    {
                                        FiberLaser.Read_Bwd_PD(mod);
                                        FiberLaser.Read_Red_Curr(mod);
                                        
                                    }
                                    FiberLaser.Read_Power_AD(mod);


                                    // Power in watts is read only when IsNewPowerALG(mod) returns
                                    // true. False and null both add nothing here.
                                    bool? newPower = FiberLaser.IsNewPowerALG(mod);
                                    if (newPower == false)
                                    {
                                        
                                    }
                                    else if (newPower == true)
                                    {
                                        FiberLaser.Read_Power_W(mod);
                                    }



                                    {
                                        // Unit-wide status follows: MST and the alarm value
                                        // without a module, then MST2, the dehumidifier run state
                                        // and alarm, and the time limit.
                                        FiberLaser.Read_MST();

                                        FiberLaser.Read_Alarm_Value();

                                        FiberLaser.Read_MST2(mod);


                                        FiberLaser.Read_Dehumidifier_Run_State(mod);
                                        FiberLaser.Read_Dehumidifier_Alarm(mod);
                                        Read_TimeLimit();

                                    }



                                    // With isEnable_Smart, the board reads its condensation time
                                    // and humidity slope thresholds on every pass, not just on
                                    // settings passes. mixedSignal adds the signal source.
                                    if (isEnable_Smart)
                                    {
                                        FiberLaser.Read_MB_Thr_Condensation_Time(mod);
                                        FiberLaser.Read_MB_Thr_Humi_Slope(mod);

                                        if (mixedSignal)
                                        {
                                            FiberLaser.Read_MB_Signal_Source(mod);
                                        }
                                    }
                                    
                                }
                                else
                                {
                                    
                                    // Concrete modules are brought up in stages, one missing item
                                    // per pass. A module whose dic_InitMod entry is false only
                                    // gets the red switch read. Then a null machine type is read,
                                    // and then a null SN, each ending the pass. Example: a module
                                    // with InitMod true, no type and no SN needs at least three
                                    // passes. The first requests the type, the next, once the type
                                    // is stored, the SN, and only then is the full poll reached.
                                    if (FiberLaser.dic_InitMod[mod] == false)
                                    {
                                       FiberLaser.Read_Red_Switch(mod); //初始化关闭开关
                                        return;
                                    }

                                    if (FiberLaser.dic_MachineType[mod] == null)
                                    {
                                        FiberLaser.Read_Type(mod);
                                        return;
                                    }
                                    if (FiberLaser.dic_Module[mod].SN == null)
                                    {
                                        FiberLaser.Read_SN(mod);
                                        return;
                                    }
                                    
                                    // As on the ALL path, FPGA units of a variant other than
                                    // MFSC_V2 get no further reads and go straight to the chart
                                    // check.
                                    if (FiberLaser.IsFPGA(mod))
                                    {
                                        if (FiberLaser.dic_MFSC_3000W[mod] == MFSC_3000W_Type.MFSC_V2)
                                        {

                                            // The ready flag is requested on every pass. On the
                                            // first pass, firmware, FPGA and hardware versions
                                            // follow for every V2 module, selected or not.
                                            FiberLaser.Read_3000B_ReadyFlag(mod);
                                            if (first)
                                            {
                                                FiberLaser.Read_FirmwareVersion(mod);
                                                FiberLaser.Read_3000B_FPGA_Ver(mod);
                                                FiberLaser.Read_HardwareVersion(mod);
                                            }

                                            if (gap == 0 )
                                            {
                                                // Identity and settings are read only for the
                                                // selected module, and only on gap 0 passes.
                                                if (FiberLaser.selectedMod == mod)
                                                {
                                                    FiberLaser.Read_PN(mod);
                                                    FiberLaser.Read_SN(mod);
                                                  
                                                    FiberLaser.Read_Type(mod);
                                                    FiberLaser.Read_FirmwareVersion(mod);
                                                    FiberLaser.Read_3000B_FPGA_Ver(mod);
                                                    FiberLaser.Read_HardwareVersion(mod);
                                                   
                                                    FiberLaser.Read_ProductionDate(mod);

                                                    if (Enable_Read_Setting())
                                                    {
                                                        // On dual-wave units Module_2 also reports its
                                                        // current enable switch.
                                                        if (FiberLaser.IsMFMC_DW() && mod == ModuleEnum.Module_2)
                                                        {
                                                            FiberLaser.Read_Electric_Enable_Switch(ModuleEnum.Module_2);   
                                                        }

                                                        
                                                        FiberLaser.Read_Forward_VRef(mod);
                                                        FiberLaser.Read_10Percent_VRef(mod);


                                                        FiberLaser.Read_Red_VRef(mod);

                                                        FiberLaser.Read_3000B_Pwr_Calibration_MO(mod);
                                                        FiberLaser.Read_3000B_Pwr_Calibration_PA(mod);

                                                        FiberLaser.Read_3000B_Pout_MO(mod);

                                                        FiberLaser.Read_3000B_Source_Delay(mod);

                                                        FiberLaser.Read_FPGA_Pwd_PD_Volt(mod);

                                                        FiberLaser.Read_PumpT_Thr(mod);
                                                        FiberLaser.Read_3000B_PumpI_Thr(mod);

                                                        FiberLaser.Read_FPGA_Thr_LowTemp(mod);

                                                        FiberLaser.Read_OMH_Thr(mod);
                                                        FiberLaser.Read_OMT_Thr(mod);

                                                        FiberLaser.Read_3000B_BoxT_Alarm_Enable_and_Thr(mod);
                                                        FiberLaser.Read_3000B_BoxH_Alarm_Enable_and_Thr(mod);

                                                        // 10K MFSC configurations skip PD gain and the
                                                        // coupler and Cps thresholds. The same test skips
                                                        // their live coupler, Cps and PD readings below.
                                                        if(FiberLaser.IsMFMC_10K_MFSC() == false)
                                                        {
                                                            FiberLaser.Read_3000B_PD_Gain(mod);

                                                            FiberLaser.Read_3000B_CouplerT_Thr(mod);

                                                            FiberLaser.Read_3000B_CpsT_Thr(mod);
                                                        }


                                                        // Same threshold choice as the FPGA ALL path, but
                                                        // the cut-off here is 6.2. For example, 6.1 with no
                                                        // firmware string reads Read_WBT_Thr, while 6.2
                                                        // reads both 3000B thresholds.
                                                        if (FiberLaser.dic_Version[mod] != null && FiberLaser.dic_Version[mod][2] != null)
                                                        {
                                                            Double firmware = (Double)FiberLaser.dic_Version[mod][2];
                                                            if (firmware >= 6.2 || FiberLaser.dic_VersionStr[mod][2] != null)
                                                            {
                                                                FiberLaser.Read_3000B_EWBT_Thr(mod);
                                                                FiberLaser.Read_3000B_OWBT_Thr(mod);
                                                            }
                                                            else
                                                            {
                                                                FiberLaser.Read_WBT_Thr(mod); //改版前
                                                            }
                                                        }


                                                        FiberLaser.Read_Alarm_Switch(mod);

                                                        if (FiberLaser.IsFPGA_P24(mod))
                                                        {
                                                            FiberLaser.Read_Iover_VRef_PA(mod);
                                                        }

                                                        if (FiberLaser.IsPN20(mod))
                                                        {
                                                            if (isDebug)
                                                            {
                                                                FiberLaser.Read_3000B_Pump_Idle_Current(mod);
                                                            }
                                                        }

                                                        // Dual-wave MFMC units also read the MO DAC enable
                                                        // for each V2 module on settings passes.
                                                        if (FiberLaser.IsMFMC_DW())
                                                        {
                                                            FiberLaser.Read_3000B_MO_DAC_Enable(mod);
                                                        }

                                                        

                                                    }
                                                   
                                                }

                                                // Pump temperature and both time summaries are read
                                                // on every gap 0 pass for all V2 modules, not only
                                                // the selected one.
                                                FiberLaser.Read_3000B_PumpT(mod); 

                                                FiberLaser.Read_Time_Summary_Total(mod);
                                                FiberLaser.Read_Time_Summary_ThisTime(mod);

                                            }


                                            // The temperature readings need both a ready flag of
                                            // true and the monitor flag computed above.
                                            if (FiberLaser.dic_ReadyFlag[mod] == true)
                                            {
                                                if (monitor)
                                                {
                                                    FiberLaser.Read_E_WBT(mod);
                                                    FiberLaser.Read_OMT(mod);
                                                    FiberLaser.Read_OMH(mod);

                                                    FiberLaser.Read_3000B_WBT_First(mod);

                                                    FiberLaser.Read_3000B_WBT_Second(mod);//第二路热敏测试

                                                    FiberLaser.Read_3000B_BoxT(mod);
                                                    FiberLaser.Read_3000B_BoxH(mod);




                                                    if (FiberLaser.IsMFMC_10K_MFSC() == false)
                                                    {
                                                        FiberLaser.Read_3000B_CouplerTemp(mod);

                                                        FiberLaser.Read_3000B_CpsTemp(mod);

                                                        
                                                    }
                                                   
                                                    
                                                }
                                            }

                                            // As on the ALL path, a module that is not ready stops
                                            // here and skips the chart check.
                                            if (FiberLaser.dic_ReadyFlag[mod] != true)
                                            {
                                                return;
                                            }

                                            
                                            {
                                                // The red switch is read only for the selected
                                                // module once it is ready.
                                                if (FiberLaser.selectedMod == mod)
                                                {
                                                    FiberLaser.Read_Red_Switch(mod);
                                                }
                                            }


                                            // freq_pw adds drive voltages, red current, water flow
                                            // and, outside 10K MFSC configurations, the PD
                                            // reading.
                                            if (freq_pw)
                                            {
                                                FiberLaser.Read_Drives_Voltage(mod);

                                                FiberLaser.Read_Red_Curr(mod);

                                                FiberLaser.Read_WaterFlow(mod);
                                                if(FiberLaser.IsMFMC_10K_MFSC() == false)
                                                {
                                                    FiberLaser.Read_3000B_PD(mod);
                                                }
                                            }


                                            // Pump selection, current, due info and the alarm and
                                            // status words run on every ready pass, whatever
                                            // freq_pw or monitor say.
                                            FiberLaser.Read_Pump_Select(mod);
                                            FiberLaser.Read_Current(mod);


                                            FiberLaser.Read_DueInfo(mod);


                                            FiberLaser.Read_3000B_OCLD(mod);
                                            FiberLaser.Read_3000B_PS_Alarm(mod);
                                            FiberLaser.Read_MST(mod);
                                            FiberLaser.Read_3000B_Alarm(mod);
                                            FiberLaser.Read_MST2(mod);

                                            // Smart reads follow the ALL path's rule, except that
                                            // concrete modules never read the signal source.
                                            if (isEnable_Smart)
                                            {
                                                FiberLaser.Read_FPGA_Early_Warning(mod);
                                                FiberLaser.Read_Alarm2(mod);

                                                if (Enable_Read_Smart())
                                                {
                                                    FiberLaser.Read_FPGA_Risk_Value_Burning_Fiber(mod);
                                                    FiberLaser.Read_FPGA_Risk_Value_PD_SD1(mod);
                                                    FiberLaser.Read_FPGA_Risk_Value_PD1(mod);
                                                    FiberLaser.Read_FPGA_Risk_Value_PD2(mod);
                                                    FiberLaser.Read_FPGA_Risk_Value_Bwd(mod);
                                                    FiberLaser.Read_FPGA_Ratio_Power_Attenuation(mod);

                                                    FiberLaser.Read_FPGA_Thr_Condensation_Time(mod);
                                                    FiberLaser.Read_FPGA_Thr_OMH_Slope(mod);
                                                    FiberLaser.Read_FPGA_Thr_EMH_Slope(mod);
                                                }
                                            }


                                        }
                                    }
                                    else
                                    {                                      

                                        // As on the ALL path, a module not yet known as G3 or G4
                                        // only gets the detection request on this pass.
                                        if (FiberLaser.dic_G4_Flag[mod] == null)
                                        {
                                            FiberLaser.Get_G3_or_G4(mod);
                                            return;
                                        }

                                        // On the first pass, firmware and hardware versions are
                                        // read for every G3/G4 module, selected or not.
                                        if (first)
                                        {
                                            FiberLaser.Read_FirmwareVersion(mod);
                                            FiberLaser.Read_HardwareVersion(mod);
                                        }

                                        if (gap == 0)
                                        {
                                            if (FiberLaser.selectedMod == mod)
                                            {
                                                FiberLaser.Read_PN(mod);
                                                FiberLaser.Read_SN(mod);
                                                FiberLaser.Read_Type(mod);
                                                FiberLaser.Read_FirmwareVersion(mod);
                                                FiberLaser.Read_HardwareVersion(mod);
                                                FiberLaser.Read_ProductionDate(mod);

                                                // The G3/G4 module settings list is shorter than the
                                                // non-FPGA ALL one. It has no internal calibration,
                                                // QBH, 1000X or lock count reads.
                                                if (Enable_Read_Setting())
                                                {
                                                    FiberLaser.Read_Iover_VRef(mod);
                                                    FiberLaser.Read_Forward_VRef(mod);


                                                    FiberLaser.Read_10Percent_VRef(mod);
                                                    FiberLaser.Read_Red_VRef(mod);


                                                    FiberLaser.Read_Ex_Pwr_Calibration(mod);

                                                    FiberLaser.Read_PumpT_Thr(mod);
                                                    FiberLaser.Read_WBT_Thr(mod);
                                                    FiberLaser.Read_OMH_Thr(mod);
                                                    FiberLaser.Read_OMT_Thr(mod);


                                                }
                                            }
                                        }
                                        // The red switch is read for the selected module on every
                                        // pass, not only when gap is 0.
                                        if (FiberLaser.selectedMod == mod)
                                        {
                                            FiberLaser.Read_Red_Switch(mod);
                                        }

                                        // freq_pw decides whether the four drive power readings
                                        // are requested for this module.
                                        if (freq_pw)
                                        {
                                            FiberLaser.Read_Drive1_Power_43V(mod);
                                            FiberLaser.Read_Drive2_Power_43V(mod);
                                            FiberLaser.Read_Drive3_Power_43V(mod);
                                            FiberLaser.Read_Drive4_Power_43V(mod);
                                        }

                                       



                                        FiberLaser.Read_Pump_Select(mod);

                                        FiberLaser.Read_DueInfo(mod);


                                        // The G4 power supply alarm is read only when the flag is
                                        // true, as on the ALL path.
                                        if (FiberLaser.dic_G4_Flag[mod] == true)
                                        {
                                            FiberLaser.Read_G4_PS_Alarm(mod);
                                        }

                                        // Read_All runs on every pass once the G3/G4 flag is
                                        // known, after the explicit reads.
                                        FiberLaser.Read_All(mod);
                                    }

                                }
                                
                            }                 
                        }

                            
                        // Reached by every pass that is not cut short, on both transports,
                        // including TCP passes that skipped all reads because of a pending send
                        // buffer.
                        win_Running.Check_Version_Charts(mod);
                    }
                }
                catch
                {
                 
                
                }
                    
                  
            }

            return;
        }
    }
}
