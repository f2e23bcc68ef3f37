/*
 * Reconfigures the MySetting settings grid whenever a different laser module is picked, by writing
 * row heights, column widths, label texts and spinner ranges on named controls. Control runs from
 * the type list and name label, through a block of resets that apply to every module, and into a
 * switch on FiberLaser.selectedMod. The switch has a branch for ModuleEnum.ALL, one for
 * MainCtrlBoard and a default for every other value, including no selection. It ends in
 * Refresh_Enable_BaseInfo(false) and RecoverEdit. Each branch decides from FiberLaser helper
 * predicates, MainWindow flags and the main-board entry at index 2 of dic_Version and
 * dic_VersionStr. Grid state persists between calls, so a row that the chosen branch never assigns
 * keeps the height an earlier selection gave it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
using System.Management;

using DradaVan;
using System.Windows.Threading;
using System.Windows.Media.Effects;
using Microsoft.Win32;

using static DradaVan.DradaVan;

namespace RalriNia.UserCtrl
{
    using DradaVan = global::DradaVan.DradaVan;
    public partial class MySetting : UserControl
    {
        /// <summary>
        /// Rebuilds the settings layout for the newly selected module. A row is hidden by setting
        /// its height to gridLen_Dis and shown by giving it a fixed pixel height. Every visible
        /// parameter row is paired with a row_Gap_* spacer, and both are set together so no stray
        /// gaps are left. When similarType is true, none of the layout below runs: only the type
        /// list, the module name, and the final refresh and edit-recovery calls happen. The
        /// previous row heights, labels and ranges stay as they are.
        /// </summary>
        private void FiberLaser_SelectedModChanged(bool similarType)
        {
            // The type list is refreshed before anything else, even for a similar type, so the
            // list matches the selected module whether or not the layout is rebuilt.
            Init_TypeList();
            // selectedMod is nullable. Calling ToString on an empty nullable gives an empty string
            // rather than throwing, so the label is simply blanked when no module is selected.
            lb_ModName.Content = FiberLaser.selectedMod.ToString();

            // The whole re-layout is skipped for a similar module type. Every row height, label
            // text and numeric range set below therefore only changes when the module family
            // changes.
            if (similarType == false)
            {
                // These rows are hidden here and never shown again in this method. Every module
                // type therefore starts with them collapsed.
                row_FirstFlag.Height = gridLen_Dis;
                // The acceleration-time row is cleared together with the first-flag row. Neither
                // has a gap row assigned anywhere in this method, so only the content row itself
                // is collapsed. A maintainer adding a spacer for either would also need to clear
                // it here, or it would stay at whatever height the grid was built with.
                row_AccTime.Height = gridLen_Dis;

                // -----------------------------------

                row_Ref_Fwd_Lock_Count.Height = gridLen_Dis;
                // This block resets rows that only some variants show. It runs before the switch,
                // so any case below can re-show a row and its value wins, because the later
                // assignment overrides this one.
                row_Gap_Fwd_Lock_Count.Height = gridLen_Dis;
                // The main-board PD gain pair starts hidden for every module. Only the
                // MainCtrlBoard branch reopens it, at 38 px with a 2 px gap, and only when the
                // main-board version reaches 10.01 or a version string exists. Every other
                // selection therefore drops it on the next rebuild.
                row_PD_Gain_MB.Height = gridLen_Dis;
                row_Gap_PD_Gain_MB.Height = gridLen_Dis;
                // The MO DAC enable row and its gap are collapsed here, and no branch below
                // assigns either one. After any non-similar rebuild both stay hidden, whichever
                // module is selected.
                row_Ref_MO_DAC_Enable.Height = gridLen_Dis;
                row_Gap_MO_DAC_Enable.Height = gridLen_Dis;
                // The power calibration coefficient row and its gap are hidden for every module
                // here. No branch below shows them again.
                row_Power_Calibration_Coefficient.Height = gridLen_Dis;              
                row_Gap_Power_Calibration_Coefficient.Height = gridLen_Dis;

                // The maintenance interval and low-temperature rows are collapsed for all types.
                // Nothing later in this method re-shows them.
                row_Regular_Maintenance_Interval.Height = gridLen_Dis;
                row_Gap_Regular_Maintenance_Interval.Height = gridLen_Dis;
                row_Thr_LowTemp.Height = gridLen_Dis;
                row_Gap_LowTemp.Height = gridLen_Dis;
                row_Thr_Switch_LowTemp.Height = gridLen_Dis;
                row_Gap_Switch_LowTemp.Height = gridLen_Dis;

                // The 3000W coupler temperature rows start hidden. The MC branch later shows them
                // only while their height is still zero, so this reset also makes that check work.
                row_Thr_CouplerT_3000W.Height = gridLen_Dis;
                row_Gap_CouplerT_3000W.Height = gridLen_Dis;
                // The coupler switch row is reset as well. The ALL and default FPGA layouts reopen
                // it only when their alarm-switch gate is open. MainCtrlBoard reopens it only
                // inside the same version windows that show the coupler threshold row.
                row_Thr_Switch_CouplerT.Height = gridLen_Dis;
                row_Gap_Switch_CouplerT.Height = gridLen_Dis;

                // Default forward-value range. The MC branch narrows it to 0–2 for main-board
                // version 10.01 and newer, or when a version string is present.
                myNumericUpDown_Forward.SetRange(0, 2.5);

                // This resets the label to its default text before each rebuild. Only the MC
                // branch, for version 7.01 and newer or when a version string is present, renames
                // it.
                label_OWBT.Content = "光水冷板温度";

                // The external-control and pre-current rows are collapsed only if they are
                // currently shown, meaning their height is non-zero. Nothing in this method shows
                // them, so once collapsed they stay collapsed until some other code changes them.
                if (row_External_Control_Power_Correction.Height.Value != 0)
                {
                    // Collapsing is skipped when the external-control row already has a zero
                    // Value, so these eight assignments only do work if something outside this
                    // method gave that row a height. Only the external-control row is tested. The
                    // three pre-current rows follow its state rather than being checked on their
                    // own.
                    row_External_Control_Power_Correction.Height = gridLen_Dis;
                    row_Gap_External_Control_Power_Correction.Height = gridLen_Dis;
                    // Pre-current rows 1 and 2 and the TIM row each have their own gap row. All
                    // six are cleared as one group with the external-control pair, so none of them
                    // can be left visible while the others are hidden.
                    row_Current_Beforehand_1.Height = gridLen_Dis;
                    row_Gap_Current_Beforehand_1.Height = gridLen_Dis;
                    row_Current_Beforehand_2.Height = gridLen_Dis;
                    row_Gap_Current_Beforehand_2.Height = gridLen_Dis;
                    row_Current_Beforehand_TIM.Height = gridLen_Dis;
                    row_Gap_Current_Beforehand_TIM.Height = gridLen_Dis;
                }

                // The over-current upper limit depends on the variant. The G3 25W variant allows
                // up to 5, and every other module allows up to 2.5.
                if (FiberLaser.IsG3_25W(FiberLaser.selectedMod))
                {
                    // Example: a G3 25W module accepts over-current values from 0 to 5, so 3.2
                    // lies inside the range. On any other module the same 3.2 lies above the 2.5
                    // cap that the else branch sets.
                    myNumericUpDown_OverCurr.SetRange(0, 5);
                }
                else
                {
                    // This range is written on every non-similar rebuild before the switch. No
                    // branch below changes it, so the G3 25W test is the only thing that decides
                    // the over-current limit.
                    myNumericUpDown_OverCurr.SetRange(0, 2.5);
                }

                // -----------------------------------

                switch (FiberLaser.selectedMod)
                {
                    //--------------------------------------------------------

                    case DradaVan.ModuleEnum.ALL:
                        {
                            // ModName
                            row_ModName.Height = gridLen_Dis;
                            // PN ~ Info
                            {
                                // Header rows (PN through machine time) for the MFSC case use a 36
                                // px height with 4 px gaps. This case is the only one that also
                                // shows the ID row.
                                GridLength rowSize1 = new GridLength(36);
                                // The ID gap uses the same 4 px size as the others, so ID appears
                                // as a full header entry in this branch. MainCtrlBoard and default
                                // collapse ID and its gap.
                                GridLength rowSize2 = new GridLength(4);

                                row_PN.Height = rowSize1;
                                row_SN.Height = rowSize1;
                                row_ID.Height = rowSize1;
                                row_Type.Height = rowSize1;
                                row_HardVer.Height = rowSize1;
                                row_MakeDate.Height = rowSize1;
                                row_MachineDate.Height = rowSize1;
                                row_MachineTime.Height = rowSize1;
                                // The machine-time picker is made visible together with its row.
                                // The default case collapses both, so the two must be switched in
                                // step.
                                myTimeSpanPicker_MachineTime.Visibility = Visibility.Visible;

                                // The flag row uses its own shared height, gridLen_Flag, rather
                                // than the local 36 px size.
                                row_Flag.Height = gridLen_Flag;

                                // Gap rows pair with header rows in list order. row_Gap_Ver
                                // belongs to row_HardVer and row_Gap_Time to row_MachineTime,
                                // which is why the FPGA check below clears HardVer and Gap_Ver
                                // together. With all eight pairs shown, the header takes 8 × (36 +
                                // 4) = 320 px, plus the flag row.
                                row_Gap_PN.Height = rowSize2;
                                row_Gap_SN.Height = rowSize2;
                                row_Gap_ID.Height = rowSize2;
                                row_Gap_Type.Height = rowSize2;
                                row_Gap_Ver.Height = rowSize2;
                                row_Gap_MakeDate.Height = rowSize2;
                                row_Gap_MachineDate.Height = rowSize2;
                                row_Gap_Time.Height = rowSize2;

                                // FPGA_B hardware hides the hardware-version row and its gap,
                                // overriding the 36 px height set just above. This check must stay
                                // after the header heights are assigned.
                                if (FiberLaser.IsFPGA(FiberLaser.selectedMod))
                                {
                                    // IsFPGA receives the nullable selectedMod itself. In this
                                    // case the switch has already matched ALL, so a value is
                                    // always present and the helper never sees an empty selection
                                    // here.
                                    row_HardVer.Height = gridLen_Dis;
                                    row_Gap_Ver.Height = gridLen_Dis;
                                }
                            }

                            // FPGA modules get the detailed reference and threshold layout.
                            // Non-FPGA MFSC modules use the simpler layout in the else branch.
                            // Both layouts cover the same row set, so switching between them
                            // leaves no row in a stale state.
                            if (FiberLaser.IsFPGA(FiberLaser.selectedMod))
                            {
                                // dic_MFSC_3000W holds a nullable type per module. A null entry
                                // fails the test below, and the whole FPGA layout block is then
                                // skipped, leaving those rows as they were.
                                DradaVan.MFSC_3000W_Type? type;

                                // ------- MFSC_3000W_25W

                                type = FiberLaser.dic_MFSC_3000W[FiberLaser.selectedMod.Value];
                                // The FPGA layout only applies to the 25W sub-type of the 3000W
                                // MFSC. Any other sub-type skips every row assignment in this
                                // block.
                                if (type != null && type == DradaVan.MFSC_3000W_Type.MFSC_3000W_25W)
                                {
                                    // The P24 25W variant allows a higher full-power scaling
                                    // ceiling (3600) and a higher pump-current limit (30). The
                                    // other 25W variants are capped at 3000 and 25.
                                    if (FiberLaser.IsFPGA_P24_25W(FiberLaser.selectedMod) == true)
                                    {
                                        // MO scaling keeps a floor of 2130 and PA scaling a floor
                                        // of 1600 in both variants. Only the upper bounds and the
                                        // pump-current cap differ. Example: a P24 25W module
                                        // accepts MO 3500 and pump current 28, while a non-P24 25W
                                        // module is limited to 3000 and 25.
                                        myNumericUpDown_FullPwrScaling_MO.SetRange(2130, 3600);
                                        myNumericUpDown_FullPwrScaling_PA.SetRange(1600, 3600);
                                        myNumericUpDown_PumpI.SetRange(0, 30);
                                    }
                                    else
                                    {
                                        // The non-P24 branch uses one shared ceiling of 3000 for
                                        // MO and PA alike. The MO and PA ranges differ only at
                                        // their lower ends, 2130 against 1600.
                                        myNumericUpDown_FullPwrScaling_MO.SetRange(2130, 3000);
                                        myNumericUpDown_FullPwrScaling_PA.SetRange(1600, 3000);
                                        myNumericUpDown_PumpI.SetRange(0, 25);
                                    }
                                    
                                    // In optical-damage-test mode, both scaling limits are widened
                                    // to the full unsigned 16-bit range, 0 to 65535. This
                                    // overrides the variant limits set just above, so it must come
                                    // after them.
                                    if (MainWindow.isOptical_Damage_Test)
                                    {
                                        // The cast turns 65535 into an int. The lower bounds drop
                                        // to 0 at the same time, so test mode lifts both the
                                        // 2130/1600 floors and the 3000/3600 ceilings. Pump
                                        // current keeps its variant cap, because it is not reset
                                        // here.
                                        myNumericUpDown_FullPwrScaling_MO.SetRange(0, (int)ushort.MaxValue);
                                        myNumericUpDown_FullPwrScaling_PA.SetRange(0, (int)ushort.MaxValue);
                                    }

                                    // IO
                                    {
                                        // These narrower column widths (67.5 and 49.5 px) leave
                                        // room for the longer FPGA reference list.
                                        column_RefNo.Width = new GridLength(67.5);
                                        // The FPGA layout gives the two reference columns 67.5 +
                                        // 49.5 = 117 px. The non-FPGA layout instead collapses the
                                        // number column and gives the value column gridLen_80. The
                                        // MainCtrlBoard layouts use 72 + 60 = 132 px.
                                        column_RefValue.Width = new GridLength(49.5);

                                        // Each visible IO parameter here takes 36 + 2 = 38 px.
                                        // Fourteen rows are shown before the PA check, so the
                                        // block is 14 × 38 = 532 px. With the P24 PA row it
                                        // becomes 570 px.
                                        GridLength rowSize = new GridLength(36);
                                        GridLength rowGap = new GridLength(2);

                                        // --------------------

                                        myNumericUpDown_Back.Maximum = 4.5;

                                        // K and B are shown with four decimal places. B's range is
                                        // the signed 32-bit integer range scaled by 10^4:
                                        // −2147483648 / 10000 = −214748.3648 and 2147483647 /
                                        // 10000 = 214748.3647.
                                        myNumericUpDown_K.DecimalPlaces = 4;
                                        myNumericUpDown_B.DecimalPlaces = 4;
                                        // Only K's upper bound is raised here, to 100. Its lower
                                        // bound is left as set elsewhere, whereas B receives both
                                        // ends through SetRange.
                                        myNumericUpDown_K.Maximum = 100;
                                        // The limit is ±214748.364x, so that B, once multiplied by
                                        // 10000, stays inside a signed 32-bit value.
                                        myNumericUpDown_B.SetRange(-214748.3648, 214748.3647);

                                        // --------------------

                                        row_Ref_Ford.Height = rowSize;
                                        // This layout shows the backward reference, time and
                                        // points as three separate rows and keeps the backward
                                        // enable row hidden. The MainCtrlBoard layouts do the
                                        // reverse: they show Back with Back_Enable and hide Time
                                        // and Points.
                                        row_Ref_Back.Height = rowSize;
                                        row_Ref_Back_Time.Height = rowSize;
                                        row_Ref_Back_Points.Height = rowSize;
                                        row_Ref_10Percent.Height = rowSize;

                                        // RedCurr is given a height here with no version
                                        // condition. The default case always shows it too. In
                                        // MainCtrlBoard it appears only in the 9.x MFMC block at
                                        // the end of that case.
                                        row_RedCurr.Height = rowSize;
                                        row_Scaling_MO.Height = rowSize;
                                        row_Scaling_PA.Height = rowSize;
                                        row_Pout_MO.Height = rowSize;
                                        row_Source_OpenDelay.Height = rowSize;
                                        row_Source_CloseDelay.Height = rowSize;
                                        // PD_Gain is the FPGA-side gain row. The separate
                                        // main-board PD_Gain_MB row was cleared before the switch
                                        // and stays hidden in this case.
                                        row_PD_Gain.Height = rowSize;
                                        row_K.Height = rowSize;
                                        row_B.Height = rowSize;

                                        // Rows that only non-FPGA or MC layouts use are collapsed
                                        // here. Switching from those layouts then leaves no
                                        // leftover rows.
                                        row_Ref_Bwd_no_load_Volt.Height = gridLen_Dis;
                                        // PowerA, PowerB and PowerC appear only in the two
                                        // new-power-algorithm MainCtrlBoard layouts, so every FPGA
                                        // rebuild clears them. The no-load backward voltage row is
                                        // also main-board territory and is hidden here.
                                        row_PowerA.Height = gridLen_Dis;
                                        row_PowerB.Height = gridLen_Dis;
                                        row_PowerC.Height = gridLen_Dis;
                                        row_OuterScaling.Height = gridLen_Dis;
                                        // The plain over-current row is separate from
                                        // row_Ref_OverCurr_PA. The plain row is hidden for this
                                        // FPGA layout, while the PA row is decided by the P12/P24
                                        // check further down.
                                        row_Ref_OverCurr.Height = gridLen_Dis;
                                        row_Ref_CombinerFord.Height = gridLen_Dis;
                                        row_Ref_Back_Enable.Height = gridLen_Dis;
                                        row_InterScaling.Height = gridLen_Dis;

                                        // The gap rows are listed apart from their content rows
                                        // but cover the same fourteen parameters. So the 2 px
                                        // spacing appears only under rows that are visible in this
                                        // layout.
                                        row_Gap_Ford.Height = rowGap;
                                        row_Gap_Back.Height = rowGap;
                                        row_Gap_Back_Time.Height = rowGap;
                                        row_Gap_Back_Points.Height = rowGap;
                                        row_Gap_10Percent.Height = rowGap;
                                        row_Gap_RedCurr.Height = rowGap;
                                        row_Gap_Scaling_MO.Height = rowGap;
                                        row_Gap_Scaling_PA.Height = rowGap;
                                        row_Gap_Pout_MO.Height = rowGap;
                                        row_Gap_Source_OpenDelay.Height = rowGap;
                                        row_Gap_Source_CloseDelay.Height = rowGap;
                                        row_Gap_K.Height = rowGap;
                                        row_Gap_B.Height = rowGap;
                                        row_Gap_PD_Gain.Height = rowGap;

                                        // Each content row collapsed above has its gap collapsed
                                        // here as well. If one of these lines were dropped, a gap
                                        // left from a previous layout, 9, 8, 5 or 2 px tall, would
                                        // remain as an empty strip between visible rows.
                                        row_Gap_Bwd_no_load_Volt.Height = gridLen_Dis;
                                        row_Gap_PowerA.Height = gridLen_Dis;
                                        row_Gap_PowerB.Height = gridLen_Dis;
                                        row_Gap_PowerC.Height = gridLen_Dis;
                                        row_Gap_OuterScaling.Height = gridLen_Dis;
                                        row_Gap_OverCurr.Height = gridLen_Dis;
                                        row_Gap_CombinerFord.Height = gridLen_Dis;
                                        row_Gap_Back_Enable.Height = gridLen_Dis;
                                        row_Gap_InterScaling.Height = gridLen_Dis;

                                        // The FPGA backward PD voltage and pump idle current rows
                                        // are hidden in every layout in this method.
                                        row_Ref_FPGA_Pwd_PD_Volt.Height = gridLen_Dis;
                                        row_Gap_FPGA_Pwd_PD_Volt.Height = gridLen_Dis;
                                        row_Ref_Pump_Idle_Current.Height = gridLen_Dis;
                                        row_Gap_Pump_Idle_Current.Height = gridLen_Dis;

                                        // The PA over-current row is shown only for P24 hardware
                                        // and hidden for P12. If neither P12 nor P24 matches, the
                                        // row keeps whatever height it had before.
                                        if (FiberLaser.IsFPGA_P12(FiberLaser.selectedMod))
                                        {
                                            // P12 is tested first. A module for which both
                                            // predicates were true would take this path and hide
                                            // the PA row.
                                            row_Ref_OverCurr_PA.Height = gridLen_Dis;
                                            row_Gap_OverCurr_PA.Height = gridLen_Dis;
                                        }
                                        else if (FiberLaser.IsFPGA_P24(FiberLaser.selectedMod))
                                        {
                                            {
                                                // The PA row reuses the IO block's 36 px size and 2
                                                // px gap, so it lines up with its neighbours. The
                                                // extra braces add a scope but no condition.
                                                row_Ref_OverCurr_PA.Height = rowSize;
                                                row_Gap_OverCurr_PA.Height = rowGap;
                                            }
                                        }

                                    }

                                    // State
                                    {
                                        // The State section reuses the 36 px row and 2 px gap
                                        // sizes from the IO section, but declares them separately
                                        // in its own block scope.
                                        GridLength rowSize = new GridLength(36);
                                        GridLength rowGap = new GridLength(2);

                                        {
                                            // Pump temperature and pump current lead the State
                                            // block for FPGA 25W modules. Every non-FPGA and
                                            // MainCtrlBoard layout hides PumpI, so this and the
                                            // default FPGA path are the only places it appears.
                                            row_Thr_PumpT.Height = rowSize;
                                            row_Thr_PumpI.Height = rowSize;

                                            // ------

                                            row_Thr_WBT.Height = rowSize;
                                            // Default label text. It is replaced below when the
                                            // main-board version supports a separate water-cooled
                                            // plate row.
                                            label_WBT.Content = "水冷板温度";

                                            // QBH temperature is shown for every FPGA 25W module
                                            // at this point. Only the S-abridged block below takes
                                            // it away again, and only for the MFSC_S1500W machine
                                            // type.
                                            row_Thr_QBHT.Height = rowSize;

                                            // ------

                                            row_Thr_OMT.Height = rowSize;
                                            // OMT and OMH are relabelled on each rebuild because
                                            // the MainCtrlBoard layouts write combiner texts into
                                            // the same two labels. Whichever layout runs last
                                            // decides their text.
                                            label_OMT.Content = "光模块温度";

                                            row_Thr_OMH.Height = rowSize;
                                            label_OMH.Content = "光模块湿度";

                                            row_Thr_CouplerT_3000W.Height = rowSize;
                                            // The coupler temperature row is re-shown here after
                                            // the reset at the top of the method. The label gets
                                            // the plain single-coupler text, which the MC branch
                                            // otherwise replaces with the 1/2 variant.
                                            label_CouplerT_3000W.Content = "合束器温度";

                                            // CPST, box temperature and box humidity all come from
                                            // the 3000W row set. Only CPST and BoxT get gap rows
                                            // below. No gap row for BoxH is assigned anywhere in
                                            // this method.
                                            row_Thr_CPST_3000W.Height = rowSize;
                                            row_Thr_BoxT_3000W.Height = rowSize;
                                            row_Thr_BoxH_3000W.Height = rowSize;

                                            // Water flow is shown by default in this layout. It is
                                            // then removed for PN20 modules and again by the
                                            // S-abridged block, so the later assignments decide
                                            // the final state.
                                            row_Thr_WaterFlow.Height = rowSize;

                                            // dic_Version holds a per-module version array, and
                                            // index 2 is the main-board version. A null array or a
                                            // null entry skips the check, so the OWBT row and the
                                            // WBT label keep their previous state.
                                            if (FiberLaser.dic_Version[FiberLaser.selectedMod.Value] != null)
                                            {
                                                if (FiberLaser.dic_Version[FiberLaser.selectedMod.Value][2] != null)
                                                {
                                                    // Example: a stored main-board version of 0.15 with
                                                    // no version string fails the 0.2 test and keeps the
                                                    // single-plate label with OWBT hidden. A version of
                                                    // 0.25 passes, switches to the electric-plate label
                                                    // and shows OWBT at 36 + 2 px.
                                                    double ver = Convert.ToDouble(FiberLaser.dic_Version[FiberLaser.selectedMod.Value][2]);

                                                    // A non-null version string counts as new enough,
                                                    // whatever the numeric value. From 0.2 up, the plate
                                                    // is split into electric and optical rows, and the
                                                    // OWBT row is shown.
                                                    if (ver >= 0.2 || FiberLaser.dic_VersionStr[FiberLaser.selectedMod.Value][2] != null)
                                                    {
                                                        // Only the WBT label text changes here. The WBT row
                                                        // keeps the height set a few lines earlier, and the
                                                        // OWBT row with its gap is opened beside it.
                                                        label_WBT.Content = "电水冷板温度";
                                                        row_Thr_OWBT.Height = rowSize;
                                                        row_Gap_OWBT.Height = rowGap;
                                                    }
                                                    else
                                                    {
                                                        // The else branch writes the single-plate state
                                                        // explicitly. Moving from a newer board to an older
                                                        // board of the same family therefore does not leave
                                                        // the OWBT row visible or the electric label in
                                                        // place.
                                                        label_WBT.Content = "水冷板温度";
                                                        row_Thr_OWBT.Height = gridLen_Dis;
                                                        row_Gap_OWBT.Height = gridLen_Dis;
                                                    }
                                                }
                                            }

                                            // Water temperature and QBH enable rows are hidden by
                                            // default. QBHT_Enable is re-shown below when the
                                            // version gate allows alarm switches.
                                            row_Thr_WaterTemp.Height = gridLen_Dis;

                                            // QBH install enable has no way back in this FPGA
                                            // layout. It is visible only in the three
                                            // MainCtrlBoard layouts that use the lock option, the
                                            // new power algorithm, or both.
                                            row_Thr_QBHT_Enable.Height = gridLen_Dis;
                                            row_Thr_QBH_Install_Enable.Height = gridLen_Dis;

                                            // ------

                                            row_Gap_PumpT.Height = rowGap;
                                            row_Gap_PumpI.Height = rowGap;

                                            row_Gap_WBT.Height = rowGap;
                                            row_Gap_QBHT.Height = rowGap;

                                            row_Gap_OMT.Height = rowGap;
                                            row_Gap_OMH.Height = rowGap;

                                            // Coupler and CPST gaps get 2 px even though the
                                            // S-abridged block below may collapse them again. That
                                            // block always clears the content row and its gap
                                            // together, so the pairs stay consistent.
                                            row_Gap_CouplerT_3000W.Height = rowGap;
                                            row_Gap_CPST_3000W.Height = rowGap;
                                            row_Gap_BoxT_3000W.Height = rowGap;

                                            row_Gap_WaterFlow.Height = rowGap;

                                            row_Gap_WaterTemp.Height = gridLen_Dis;

                                            row_Gap_QBHT_Enable.Height = gridLen_Dis;
                                            row_Gap_QBH_Install_Enable.Height = gridLen_Dis;

                                            // ------                                                            

                                            if (FiberLaser.IsPN20(FiberLaser.selectedMod.Value))
                                            {
                                                // PN20 modules have no water-flow threshold, so this
                                                // overrides the visible height set a few lines
                                                // above.
                                                row_Thr_WaterFlow.Height = gridLen_Dis;
                                                // IsPN20 takes the unwrapped module value, while the
                                                // IsFPGA helpers take the nullable. The case has
                                                // already matched ALL, so Value is present.
                                                row_Gap_WaterFlow.Height = gridLen_Dis;
                                            }

                                            // ------

                                            row_Thr_Switch_WBT.Height = gridLen_Dis;
                                            // The WBT and dew switch rows belong to the main
                                            // board. This layout hides both pairs, whatever the
                                            // enable gate decides.
                                            row_Gap_Switch_WBT.Height = gridLen_Dis;

                                            row_Thr_Switch_Dew.Height = gridLen_Dis;
                                            row_Gap_Switch_Dew.Height = gridLen_Dis;

                                            // enable gates the alarm-switch rows. It stays false
                                            // when the version is unknown or the hardware is
                                            // neither P12 nor P24, and in that case all the switch
                                            // rows are hidden.
                                            bool enable = false;

                                            // The version is read again instead of reusing the
                                            // earlier ver, because each ver variable exists only
                                            // inside its own if block. The same null guards apply,
                                            // so a missing array or slot leaves enable false.
                                            if (FiberLaser.dic_Version[FiberLaser.selectedMod.Value] != null)
                                            {
                                                if (FiberLaser.dic_Version[FiberLaser.selectedMod.Value][2] != null)
                                                {
                                                    double ver = Convert.ToDouble(FiberLaser.dic_Version[FiberLaser.selectedMod.Value][2]);

                                                    // Example: a P12 board at version 0.15 without a
                                                    // version string leaves enable false and hides the
                                                    // switch set. A P24 board at the same 0.15 passes
                                                    // the 0.1 test and shows it.
                                                    if (FiberLaser.IsFPGA_P12(FiberLaser.selectedMod))
                                                    {
                                                        // P12 hardware needs version 0.17 or newer, while
                                                        // P24 needs only 0.1. A version string enables the
                                                        // switches on either.
                                                        if (ver >= 0.17 || FiberLaser.dic_VersionStr[FiberLaser.selectedMod.Value][2] != null)
                                                        {
                                                            enable = true;
                                                        }
                                                    }
                                                    else if (FiberLaser.IsFPGA_P24(FiberLaser.selectedMod))
                                                    {
                                                        if (ver >= 0.1 || FiberLaser.dic_VersionStr[FiberLaser.selectedMod.Value][2] != null)
                                                        {
                                                            enable = true;
                                                        }
                                                    }
                                                }
                                            }

                                            // The QBHT enable row is also shown here, on top of
                                            // its default hidden state set above.
                                            if (enable)
                                            {
                                                // The QBHT enable row and the coupler switch row can
                                                // only be reopened through this branch in this
                                                // layout. The switch label is set back to the
                                                // single-coupler text because the MainCtrlBoard path
                                                // writes the 1/2 variant into the same label.
                                                row_Thr_QBHT_Enable.Height = rowSize;
                                                label_Switch_CouplerT.Content = "合束器温度报警使能";
                                                row_Thr_Switch_CouplerT.Height = rowSize;
                                                row_Thr_Switch_CPST1.Height = rowSize;
                                                row_Thr_Switch_CPST2.Height = rowSize;

                                                // Pump, electric-plate and MO/PA plate switches
                                                // complete the gated set. In total eight rows become
                                                // 36 px when enable is true: QBHT enable, the
                                                // coupler switch, two CPST switches and these four.
                                                row_Thr_Switch_EWBT.Height = rowSize;
                                                row_Thr_Switch_PumpT.Height = rowSize;
                                                row_Thr_Switch_WBT_MO.Height = rowSize;
                                                row_Thr_Switch_WBT_PA.Height = rowSize;

                                                // ------

                                                row_Gap_QBHT_Enable.Height = rowGap;
                                                row_Gap_Switch_CouplerT.Height = rowGap;
                                                row_Gap_Switch_CPST1.Height = rowGap;
                                                row_Gap_Switch_CPST2.Height = rowGap;

                                                row_Gap_Switch_EWBT.Height = rowGap;
                                                row_Gap_Switch_PumpT.Height = rowGap;
                                                row_Gap_Switch_WBT_MO.Height = rowGap;
                                                row_Gap_Switch_WBT_PA.Height = rowGap;
                                            }
                                            else
                                            {
                                                // This branch does not touch the coupler switch row.
                                                // It stays hidden from the reset at the top of the
                                                // method.
                                                row_Thr_Switch_CPST1.Height = gridLen_Dis;
                                                row_Thr_Switch_CPST2.Height = gridLen_Dis;

                                                // Six switch rows and their six gaps are cleared in
                                                // this branch. The QBHT enable pair is not in this
                                                // list because it was already cleared before the
                                                // gate was worked out.
                                                row_Thr_Switch_EWBT.Height = gridLen_Dis;
                                                row_Thr_Switch_PumpT.Height = gridLen_Dis;
                                                row_Thr_Switch_WBT_MO.Height = gridLen_Dis;
                                                row_Thr_Switch_WBT_PA.Height = gridLen_Dis;

                                                row_Gap_Switch_CPST1.Height = gridLen_Dis;
                                                row_Gap_Switch_CPST2.Height = gridLen_Dis;

                                                row_Gap_Switch_EWBT.Height = gridLen_Dis;
                                                row_Gap_Switch_PumpT.Height = gridLen_Dis;
                                                row_Gap_Switch_WBT_MO.Height = gridLen_Dis;
                                                row_Gap_Switch_WBT_PA.Height = gridLen_Dis;
                                            }

                                            // ---------------------------------------

                                            if (FiberLaser.IsEnable_Bwd_and_QBHT_Lock())
                                            {
                                                // IsEnable_Bwd_and_QBHT_Lock is called without a
                                                // module argument, and its single answer drives both
                                                // lock groups. That means two backward-lock rows in
                                                // IO and two QBHT-lock rows in State, with their
                                                // four gaps.
                                                row_Ref_Bwd_Lock_Count.Height = rowSize;
                                                row_Ref_Bwd_Lock_Cycle.Height = rowSize;
                                                row_Gap_Bwd_Lock_Count.Height = rowGap;
                                                row_Gap_Bwd_Lock_Cycle.Height = rowGap;

                                                row_Thr_QBHT_Lock_Count.Height = rowSize;
                                                row_Thr_QBHT_Lock_Cycle.Height = rowSize;
                                                row_Gap_QBHT_Lock_Count.Height = rowGap;
                                                row_Gap_QBHT_Lock_Cycle.Height = rowGap;
                                            }
                                            else
                                            {
                                                // The hidden branch clears all eight lock rows and
                                                // gaps. A layout that showed them therefore never
                                                // leaves them behind when the lock check turns
                                                // false.
                                                row_Ref_Bwd_Lock_Count.Height = gridLen_Dis;
                                                row_Ref_Bwd_Lock_Cycle.Height = gridLen_Dis;
                                                row_Gap_Bwd_Lock_Count.Height = gridLen_Dis;
                                                row_Gap_Bwd_Lock_Cycle.Height = gridLen_Dis;

                                                row_Thr_QBHT_Lock_Count.Height = gridLen_Dis;
                                                row_Thr_QBHT_Lock_Cycle.Height = gridLen_Dis;
                                                row_Gap_QBHT_Lock_Count.Height = gridLen_Dis;
                                                row_Gap_QBHT_Lock_Cycle.Height = gridLen_Dis;
                                            }

                                            // ---------------------------------------

                                            if (FiberLaser.IsFPGA_S(FiberLaser.selectedMod) && MainWindow.isS_Abridged)
                                            {
                                                // This block runs after every show above, so each
                                                // assignment here wins over the version, enable and
                                                // lock gates. It applies only when the module passes
                                                // IsFPGA_S and MainWindow.isS_Abridged is set.
                                                row_Ref_OverCurr_PA.Height = gridLen_Dis;
                                                row_Gap_OverCurr_PA.Height = gridLen_Dis;

                                                // MO scaling and MO output power are removed
                                                // together with PA scaling, so none of the three
                                                // scaling-related rows from the IO block stays
                                                // visible in abridged mode.
                                                row_Scaling_MO.Height = gridLen_Dis;
                                                row_Gap_Scaling_MO.Height = gridLen_Dis;

                                                row_Pout_MO.Height = gridLen_Dis;
                                                row_Gap_Pout_MO.Height = gridLen_Dis;

                                                row_Scaling_PA.Height = gridLen_Dis;
                                                row_Gap_Scaling_PA.Height = gridLen_Dis;

                                                row_Thr_Switch_WBT_PA.Height = gridLen_Dis;
                                                row_Gap_Switch_WBT_PA.Height = gridLen_Dis;

                                                // Removing the coupler threshold also removes its
                                                // switch row. If the enable branch opened the
                                                // switch, this still hides it, because both the
                                                // content pair and the switch pair are listed.
                                                row_Thr_CouplerT_3000W.Height = gridLen_Dis;
                                                row_Gap_CouplerT_3000W.Height = gridLen_Dis;
                                                row_Thr_Switch_CouplerT.Height = gridLen_Dis;
                                                row_Gap_Switch_CouplerT.Height = gridLen_Dis;

                                                row_Thr_WaterFlow.Height = gridLen_Dis;
                                                row_Gap_WaterFlow.Height = gridLen_Dis;

                                                row_Thr_WaterTemp.Height = gridLen_Dis;
                                                row_Gap_WaterTemp.Height = gridLen_Dis;

                                                // QBH rows are dropped only for the MFSC_S1500W machine
                                                // type. Other machine types keep the QBH rows chosen
                                                // above.
                                                if (FiberLaser.dic_MachineType[FiberLaser.selectedMod.Value] == TypeEnum.MFSC_S1500W)
                                                {
                                                    // dic_MachineType is indexed with the module value
                                                    // and compared with TypeEnum.MFSC_S1500W. Other
                                                    // machine types in abridged mode keep QBHT, its
                                                    // enable row and both QBHT lock rows exactly as the
                                                    // earlier gates set them.
                                                    row_Thr_QBHT.Height = gridLen_Dis;
                                                    row_Gap_QBHT.Height = gridLen_Dis;
                                                    row_Thr_QBHT_Enable.Height = gridLen_Dis;
                                                    row_Gap_QBHT_Enable.Height = gridLen_Dis;
                                                    row_Thr_QBHT_Lock_Count.Height = gridLen_Dis;
                                                    row_Gap_QBHT_Lock_Count.Height = gridLen_Dis;
                                                    row_Thr_QBHT_Lock_Cycle.Height = gridLen_Dis;
                                                    row_Gap_QBHT_Lock_Cycle.Height = gridLen_Dis;
                                                }

                                                // Pump temperature and its alarm switch go for every
                                                // abridged module, not only MFSC_S1500W. Pump
                                                // current is not in this list and stays visible.
                                                row_Thr_PumpT.Height = gridLen_Dis;
                                                row_Gap_PumpT.Height = gridLen_Dis;
                                                row_Thr_Switch_PumpT.Height = gridLen_Dis;
                                                row_Gap_Switch_PumpT.Height = gridLen_Dis;

                                                // CPST and both CPST switches are the last rows
                                                // removed. Abridged mode therefore shows no CPST
                                                // entry, even when the version gate opened the
                                                // switch set.
                                                row_Thr_CPST_3000W.Height = gridLen_Dis;
                                                row_Gap_CPST_3000W.Height = gridLen_Dis;
                                                row_Thr_Switch_CPST1.Height = gridLen_Dis;
                                                row_Gap_Switch_CPST1.Height = gridLen_Dis;
                                                row_Thr_Switch_CPST2.Height = gridLen_Dis;
                                                row_Gap_Switch_CPST2.Height = gridLen_Dis;
                                            }
                                        }                              
                                    }
                                }
                            }
                            else
                            {
                                // Non-FPGA MFSC layout: the reference-number column is collapsed
                                // and the value column takes the shared 80 width.
                                column_RefNo.Width = gridLen_Dis;
                                // gridLen_Dis is used for a column width here as well as for row
                                // heights, so the same value collapses either dimension of the
                                // grid.
                                column_RefValue.Width = gridLen_80;

                                // IO
                                {
                                    // Rows here are taller (38 px) with wider gaps (9 px in IO, 8
                                    // px in State) than in the FPGA layout, because fewer rows are
                                    // listed.
                                    GridLength rowSize = new GridLength(38);
                                    GridLength rowGap = new GridLength(9);

                                    // Six IO rows stay visible: over-current, forward, 10 percent,
                                    // reduced current, outer scaling and inner scaling. At 38 + 9
                                    // = 47 px each they take 6 × 47 = 282 px. The forward row may
                                    // still be hidden by the showFord check later in this branch.
                                    row_Ref_OverCurr.Height = rowSize;
                                    row_Ref_Ford.Height = rowSize;
                                    row_Ref_10Percent.Height = rowSize;
                                    row_RedCurr.Height = rowSize;
                                    row_OuterScaling.Height = rowSize;
                                    row_InterScaling.Height = rowSize;

                                    //------------------------------
                                    row_Ref_OverCurr_PA.Height = gridLen_Dis;
                                    // Everything the FPGA and MainCtrlBoard layouts add beyond
                                    // those six is collapsed here. The non-FPGA view therefore
                                    // never inherits PA, backward, lock, K/B or power rows from an
                                    // earlier selection.
                                    row_Ref_CombinerFord.Height = gridLen_Dis;
                                    row_Ref_Bwd_no_load_Volt.Height = gridLen_Dis;
                                    row_Ref_Back.Height = gridLen_Dis;
                                    row_Ref_Back_Enable.Height = gridLen_Dis;
                                    row_Ref_Back_Time.Height = gridLen_Dis;
                                    row_Ref_Back_Points.Height = gridLen_Dis;
                                    row_Ref_Bwd_Lock_Count.Height = gridLen_Dis;
                                    row_Ref_Bwd_Lock_Cycle.Height = gridLen_Dis;
                                    // K and B are cleared here. In this method they are visible
                                    // only in the FPGA 25W layout of the ALL case and in the two
                                    // old-algorithm MainCtrlBoard layouts.
                                    row_K.Height = gridLen_Dis;
                                    row_B.Height = gridLen_Dis;
                                    row_PowerA.Height = gridLen_Dis;
                                    row_PowerB.Height = gridLen_Dis;
                                    row_PowerC.Height = gridLen_Dis;
                                    //----------
                                    row_Scaling_MO.Height = gridLen_Dis;
                                    row_Scaling_PA.Height = gridLen_Dis;
                                    row_Pout_MO.Height = gridLen_Dis;
                                    row_Source_OpenDelay.Height = gridLen_Dis;
                                    row_Source_CloseDelay.Height = gridLen_Dis;
                                    row_PD_Gain.Height = gridLen_Dis;
                                    //---------------------------------
                                    row_Gap_OverCurr.Height = rowGap;
                                    row_Gap_Ford.Height = rowGap;
                                    row_Gap_10Percent.Height = rowGap;
                                    row_Gap_RedCurr.Height = rowGap;
                                    row_Gap_OuterScaling.Height = rowGap;
                                    row_Gap_InterScaling.Height = rowGap;

                                    //---------------------------------
                                    row_Gap_OverCurr_PA.Height = gridLen_Dis;
                                    row_Gap_CombinerFord.Height = gridLen_Dis;
                                    row_Gap_Bwd_no_load_Volt.Height = gridLen_Dis;
                                    row_Gap_Back.Height = gridLen_Dis;
                                    row_Gap_Back_Enable.Height = gridLen_Dis;
                                    row_Gap_Back_Time.Height = gridLen_Dis;
                                    row_Gap_Back_Points.Height = gridLen_Dis;
                                    row_Gap_Bwd_Lock_Count.Height = gridLen_Dis;
                                    row_Gap_Bwd_Lock_Cycle.Height = gridLen_Dis;
                                    row_Gap_K.Height = gridLen_Dis;
                                    row_Gap_B.Height = gridLen_Dis;
                                    row_Gap_PowerA.Height = gridLen_Dis;
                                    row_Gap_PowerB.Height = gridLen_Dis;
                                    row_Gap_PowerC.Height = gridLen_Dis;
                                    //-----
                                    row_Gap_Scaling_MO.Height = gridLen_Dis;
                                    row_Gap_Scaling_PA.Height = gridLen_Dis;
                                    row_Gap_Pout_MO.Height = gridLen_Dis;
                                    row_Gap_Source_OpenDelay.Height = gridLen_Dis;
                                    row_Gap_Source_CloseDelay.Height = gridLen_Dis;
                                    row_Gap_PD_Gain.Height = gridLen_Dis;
                                    //--------------
                                    row_Ref_FPGA_Pwd_PD_Volt.Height = gridLen_Dis;
                                    row_Gap_FPGA_Pwd_PD_Volt.Height = gridLen_Dis;
                                    row_Ref_Pump_Idle_Current.Height = gridLen_Dis;
                                    row_Gap_Pump_Idle_Current.Height = gridLen_Dis;
                                }

                                // State
                                {
                                    // State rows keep the 38 px height of the IO block but use an
                                    // 8 px gap instead of 9, so each visible state row takes 46
                                    // px.
                                    GridLength rowSize = new GridLength(38);
                                    GridLength rowGap = new GridLength(8);

                                    // The version checks below may hide PumpT and QBHT again after
                                    // they are shown here, so these are only the pre-version
                                    // defaults.
                                    row_Thr_PumpT.Height = rowSize;

                                    // WBT first gets the plain plate label. The version block
                                    // below may then switch it to the optical text, so this line
                                    // gives the default for boards below 6.04.
                                    row_Thr_WBT.Height = rowSize;
                                    label_WBT.Content = "水冷板温度";

                                    row_Thr_QBHT.Height = rowSize;

                                    row_Thr_OMT.Height = rowSize;
                                    label_OMT.Content = "光模块温度";

                                    row_Thr_OMH.Height = rowSize;
                                    label_OMH.Content = "光模块湿度";

                                    // Eleven state rows that belong to the FPGA or MainCtrlBoard
                                    // layouts are cleared here. OWBT and WaterTemp among them may
                                    // be reopened by the 7.01 gate below.
                                    row_Thr_PumpI.Height = gridLen_Dis;
                                    row_Thr_OWBT.Height = gridLen_Dis;
                                    row_Thr_QBHT_Enable.Height = gridLen_Dis;
                                    row_Thr_QBH_Install_Enable.Height = gridLen_Dis;
                                    row_Thr_QBHT_Lock_Count.Height = gridLen_Dis;
                                    row_Thr_QBHT_Lock_Cycle.Height = gridLen_Dis;
                                    row_Thr_WaterFlow.Height = gridLen_Dis;
                                    row_Thr_WaterTemp.Height = gridLen_Dis;
                                    row_Thr_CPST_3000W.Height = gridLen_Dis;
                                    row_Thr_BoxT_3000W.Height = gridLen_Dis;
                                    row_Thr_BoxH_3000W.Height = gridLen_Dis;

                                    // ------

                                    row_Gap_PumpT.Height = rowGap;
                                    row_Gap_WBT.Height = rowGap;
                                    row_Gap_QBHT.Height = rowGap;
                                    row_Gap_OMT.Height = rowGap;
                                    row_Gap_OMH.Height = rowGap;

                                    // Ten gap rows are cleared, one fewer than the eleven content
                                    // rows above, because BoxH has no gap row.
                                    row_Gap_PumpI.Height = gridLen_Dis;
                                    row_Gap_OWBT.Height = gridLen_Dis;
                                    row_Gap_QBHT_Enable.Height = gridLen_Dis;
                                    row_Gap_QBH_Install_Enable.Height = gridLen_Dis;
                                    row_Gap_QBHT_Lock_Count.Height = gridLen_Dis;
                                    row_Gap_QBHT_Lock_Cycle.Height = gridLen_Dis;
                                    row_Gap_WaterFlow.Height = gridLen_Dis;
                                    row_Gap_WaterTemp.Height = gridLen_Dis;
                                    row_Gap_CPST_3000W.Height = gridLen_Dis;
                                    row_Gap_BoxT_3000W.Height = gridLen_Dis;

                                    // Version gates for non-FPGA MFSC. From 6 up, pump and QBH
                                    // temperature rows are removed. The relabel to an optical
                                    // plate applies only to 6.04–6.06 or 7 and above. For example,
                                    // 6.03 hides the rows but keeps the plain label.
                                    if (FiberLaser.dic_Version[FiberLaser.selectedMod.Value] != null)
                                    {
                                        if (FiberLaser.dic_Version[FiberLaser.selectedMod.Value][2] != null)
                                        {
                                            // Example: version 6.05 without a version string hides
                                            // pump and QBH temperature and, being inside
                                            // 6.04–6.06, also switches WBT to the optical label.
                                            // Version 7.01 hides the same rows, relabels WBT, and
                                            // then opens the OWBT and water-temperature rows.
                                            double ver = Convert.ToDouble(FiberLaser.dic_Version[FiberLaser.selectedMod.Value][2]);

                                            // A non-null version string also satisfies every later
                                            // test in this block. Such a module goes through all
                                            // of the version steps: rows removed, optical label,
                                            // OWBT and water temperature, and the second
                                            // water-temperature row.
                                            if (ver >= 6 || FiberLaser.dic_VersionStr[FiberLaser.selectedMod.Value][2] != null)
                                            {
                                                row_Thr_PumpT.Height = gridLen_Dis;
                                                row_Thr_QBHT.Height = gridLen_Dis;
                                                row_Gap_PumpT.Height = gridLen_Dis;
                                                row_Gap_QBHT.Height = gridLen_Dis;

                                                // The window 6.04–6.06 is closed on both ends, so
                                                // 6.07 through 6.99 keep the default label.
                                                if ((ver >= 6.04 && ver <= 6.06) || ver >= 7 || FiberLaser.dic_VersionStr[FiberLaser.selectedMod.Value][2] != null)
                                                {
                                                    label_WBT.Content = "光水冷板温度";
                                                }
                                            }

                                            // From 7.01 up, a separate electric-plate row appears,
                                            // limited to 0–100, along with a water-temperature row
                                            // limited to 4–9.
                                            if (ver >= 7.01 || FiberLaser.dic_VersionStr[FiberLaser.selectedMod.Value][2] != null)
                                            {
                                                // The OWBT label gets the electric-plate text here.
                                                // The label was reset to its default text before the
                                                // switch, so an older board selected afterwards does
                                                // not keep this wording.
                                                label_OWBT.Content = "电水冷板温度";
                                                myNumericUpDown_OWBT.SetRange(0, 100);
                                                row_Thr_OWBT.Height = rowSize;
                                                row_Gap_OWBT.Height = rowGap;

                                                // The 4–9 limit for the water-temperature spinner is
                                                // set only on this path. No other branch in this
                                                // method gives that spinner a range.
                                                myNumericUpDown_WaterTemp.SetRange(4, 9);
                                                row_Thr_WaterTemp.Height = rowSize;
                                                row_Gap_WaterTemp.Height = rowGap;

                                                // From 7.03 up, a second
                                                // water-temperature-difference row is added. The two
                                                // labels then name the direction of each difference,
                                                // electric minus optical and the reverse.
                                                if (ver >= 7.03 || FiberLaser.dic_VersionStr[FiberLaser.selectedMod.Value][2] != null)
                                                {
                                                    // Example: version 7.02 shows one water-temperature
                                                    // row with whatever label text it already had.
                                                    // Version 7.03 adds the second row and writes
                                                    // direction labels to both.
                                                    row_Thr_WaterTemp2.Height = rowSize;
                                                    row_Gap_WaterTemp2.Height = rowGap;
                                                    label_WaterTemp.Content = "水流量温差阈值(电-光)";
                                                    label_WaterTemp2.Content = "水流量温差阈值(光-电)";
                                                }
                                            }
                                        }
                                    }

                                    // ------

                                    row_Thr_Switch_CPST1.Height = gridLen_Dis;
                                    row_Thr_Switch_CPST2.Height = gridLen_Dis;
                                    row_Thr_Switch_EWBT.Height = gridLen_Dis;
                                    row_Thr_Switch_PumpT.Height = gridLen_Dis;
                                    row_Thr_Switch_WBT.Height = gridLen_Dis;
                                    row_Thr_Switch_WBT_MO.Height = gridLen_Dis;
                                    row_Thr_Switch_WBT_PA.Height = gridLen_Dis;
                                    row_Thr_Switch_Dew.Height = gridLen_Dis;

                                    row_Gap_Switch_Dew.Height = gridLen_Dis;
                                    row_Gap_Switch_CPST1.Height = gridLen_Dis;
                                    row_Gap_Switch_CPST2.Height = gridLen_Dis;
                                    row_Gap_Switch_EWBT.Height = gridLen_Dis;
                                    row_Gap_Switch_PumpT.Height = gridLen_Dis;
                                    row_Gap_Switch_WBT.Height = gridLen_Dis;
                                    row_Gap_Switch_WBT_MO.Height = gridLen_Dis;
                                    row_Gap_Switch_WBT_PA.Height = gridLen_Dis;

                                    // enable2 is set only when the module is neither P12 nor P24.
                                    // With a version string, any version qualifies. Without one,
                                    // the version must fall in 6.1–6.99 or 7.03–7.99, so 7.00–7.02
                                    // and anything from 8 up leave the rows hidden.
                                    bool enable2 = false;

                                    // Example: versions 6.5 and 7.5 both set enable2. Version 7.01
                                    // does not, even though it already has the OWBT row from the
                                    // gate above, and 6.05 does not either because it is below
                                    // 6.1.
                                    if (FiberLaser.dic_Version[FiberLaser.selectedMod.Value] != null)
                                    {
                                        if (FiberLaser.dic_Version[FiberLaser.selectedMod.Value][2] != null)
                                        {
                                            double ver = Convert.ToDouble(FiberLaser.dic_Version[FiberLaser.selectedMod.Value][2]);

                                            if (!FiberLaser.IsFPGA_P12(FiberLaser.selectedMod) && !FiberLaser.IsFPGA_P24(FiberLaser.selectedMod))
                                            {
                                                if (FiberLaser.dic_VersionStr[FiberLaser.selectedMod.Value][2] != null)
                                                    enable2 = true;
                                                else if (ver >= 6.1 && ver <= 6.99)
                                                    enable2 = true;
                                                else if (ver >= 7.03 && ver <= 7.99)
                                                    enable2 = true;
                                            }
                                        }
                                    }

                                    if (enable2)
                                    {
                                        // The second switch set has four rows: lock, optical
                                        // plate, electric plate and water flow. Each has a gap at
                                        // this block's 8 px, so enable2 adds 4 × 46 = 184 px.
                                        row_Thr_Switch2_Lock.Height = rowSize;
                                        row_Thr_Switch2_OWBT.Height = rowSize;
                                        row_Thr_Switch2_EWBT.Height = rowSize;
                                        row_Thr_Switch2_WaterFlow.Height = rowSize;

                                        row_Gap_Switch2_Lock.Height = rowGap;
                                        row_Gap_Switch2_OWBT.Height = rowGap;
                                        row_Gap_Switch2_EWBT.Height = rowGap;
                                        row_Gap_Switch2_WaterFlow.Height = rowGap;
                                    }
                                    else
                                    {
                                        row_Thr_Switch2_Lock.Height = gridLen_Dis;
                                        row_Thr_Switch2_OWBT.Height = gridLen_Dis;
                                        row_Thr_Switch2_EWBT.Height = gridLen_Dis;
                                        row_Thr_Switch2_WaterFlow.Height = gridLen_Dis;

                                        row_Gap_Switch2_Lock.Height = gridLen_Dis;
                                        row_Gap_Switch2_OWBT.Height = gridLen_Dis;
                                        row_Gap_Switch2_EWBT.Height = gridLen_Dis;
                                        row_Gap_Switch2_WaterFlow.Height = gridLen_Dis;
                                    }

                                    // showFord starts true, so an unknown version keeps the
                                    // forward reference row visible.
                                    bool showFord = true;

                                    // The version is fetched a third time in this branch, because
                                    // each block's ver is scoped to its own if. Unknown versions
                                    // skip the block and keep showFord true.
                                    if (FiberLaser.dic_Version[FiberLaser.selectedMod.Value] != null)
                                    {
                                        if (FiberLaser.dic_Version[FiberLaser.selectedMod.Value][2] != null)
                                        {
                                            double ver = Convert.ToDouble(FiberLaser.dic_Version[FiberLaser.selectedMod.Value][2]);

                                            // The forward row is removed when a version string is
                                            // present, for 6.04–6.06, or for 7 and above. For
                                            // example, 6.05 hides it and 6.10 keeps it.
                                            if (FiberLaser.dic_VersionStr[FiberLaser.selectedMod.Value][2] != null)
                                                showFord = false;
                                            else if (ver >= 6.04 && ver <= 6.06)
                                                showFord = false;
                                            else if (ver >= 7)
                                                showFord = false;
                                        }
                                    }

                                    // Only the hide direction is written. If showFord stays true,
                                    // the forward row keeps the 38 px it got at the top of the IO
                                    // block, and its gap keeps 9 px.
                                    if (showFord == false)
                                    {
                                        row_Ref_Ford.Height = gridLen_Dis;
                                        row_Gap_Ford.Height = gridLen_Dis;
                                    }
                                }
                            }

                            // ------

                            row_Air_Temp.Height = gridLen_Dis;
                            // The air, dehumidifier and chiller rows belong to the main board.
                            // These twelve content and gap assignments run after the FPGA/non-FPGA
                            // choice, so they apply even when the 3000W sub-type check skipped the
                            // FPGA layout.
                            row_Gap_Air_Temp.Height = gridLen_Dis;
                            row_Air_Humi.Height = gridLen_Dis;
                            row_Gap_Air_Humi.Height = gridLen_Dis;

                            row_Dehumidifier_Run_DewTemp.Height = gridLen_Dis;
                            row_Gap_Dehumidifier_Run_DewTemp.Height = gridLen_Dis;

                            row_Chiller_Target_High_Temp.Height = gridLen_Dis;
                            row_Gap_Chiller_Target_High_Temp.Height = gridLen_Dis;

                            row_Chiller_Target_Low_Temp.Height = gridLen_Dis;
                            row_Gap_Chiller_Target_Low_Temp.Height = gridLen_Dis;

                            row_Gap_Chiller_Thr_Flow.Height = gridLen_Dis;
                            row_Thr_Chiller_Thr_Flow.Height = gridLen_Dis;

                            row_Gap_Chiller_Thr_Temp.Height = gridLen_Dis;
                            row_Thr_Chiller_Thr_Temp.Height = gridLen_Dis;

                            // On MFSC, the no-load backward voltage is limited to 0–4.5. The
                            // tooltip states the rule that the reference voltage must be above the
                            // base voltage and at most 4.5.
                            myNumericUpDown_Bwd_no_load_Volt.SetRange(0, 4.5);
                            // The tooltip is replaced together with the range. A MainCtrlBoard
                            // tooltip that quotes the 3.0 limit is therefore not left on the
                            // control after the selection moves to this module.
                            myNumericUpDown_Bwd_no_load_Volt.ToolTip = "0 - 4.5，回光基准电压 < 回光参考电压 <= 4.5";
                        }
                        break;
                    //--------------------------------------------------------
                    case DradaVan.ModuleEnum.MainCtrlBoard:
                        {
                            // ModName
                            row_ModName.Height = gridLen_ModName;
                            // PN ~ Info
                            {
                                // The MC header uses slightly smaller rows (32 px with 3 px gaps)
                                // and hides the ID row.
                                GridLength rowSize1 = new GridLength(32);
                                // The MC header spacing is 32 + 3 = 35 px per row, against 36 + 4
                                // = 40 px in the other cases. With seven header rows shown this
                                // comes to 245 px, instead of the 280 px the same seven would take
                                // there.
                                GridLength rowSize2 = new GridLength(3);

                                row_PN.Height = rowSize1;
                                row_SN.Height = rowSize1;
                                // ID and its gap are collapsed for the main board. Unlike the
                                // other two cases there is no FPGA check in this header, so the
                                // hardware-version row always stays at 32 px.
                                row_ID.Height = gridLen_Dis;
                                row_Type.Height = rowSize1;
                                row_HardVer.Height = rowSize1;
                                row_MakeDate.Height = rowSize1;
                                row_MachineDate.Height = rowSize1;
                                row_MachineTime.Height = rowSize1;
                                myTimeSpanPicker_MachineTime.Visibility = Visibility.Visible;

                                row_Flag.Height = gridLen_Flag;

                                row_Gap_PN.Height = rowSize2;
                                row_Gap_SN.Height = rowSize2;
                                row_Gap_ID.Height = gridLen_Dis;
                                row_Gap_Type.Height = rowSize2;
                                row_Gap_Ver.Height = rowSize2;
                                row_Gap_MakeDate.Height = rowSize2;
                                row_Gap_MachineDate.Height = rowSize2;
                                row_Gap_Time.Height = rowSize2;
                            }
                            // ----
                            {
                                // These two flags choose one of four IO/Status layouts.
                                // newPowerALG is nullable. If it is null and demo mode is off,
                                // none of the four branches match, and those rows keep their
                                // previous heights.
                                bool lock2 = FiberLaser.IsEnable_Bwd_and_QBHT_Lock();
                                // Comparing a bool? with == false or == true gives false when it
                                // holds null. That is what lets a null answer skip all four
                                // layouts below without an exception.
                                bool? newPowerALG = FiberLaser.IsNewPowerALG(FiberLaser.selectedMod.Value);
                                // Demo mode forces both flags on, so it always shows the fullest
                                // layout: lock rows plus the A/B/C power rows.
                                if (MainWindow.isDemo)
                                {
                                    lock2 = true;
                                    newPowerALG = true;
                                }


                                // Old algorithm without lock: K and B are shown, power A/B/C are
                                // hidden, and the lock rows are hidden.
                                if (lock2 == false && newPowerALG == false)
                                {
                                    // The MainCtrlBoard layouts use 72 + 60 = 132 px for the
                                    // reference columns. That is wider than the 117 px FPGA split,
                                    // and here the number column is kept visible, unlike in the
                                    // non-FPGA view.
                                    column_RefNo.Width = new GridLength(72);
                                    column_RefValue.Width = new GridLength(60);

                                    // Seven IO rows are visible in this layout, each 38 + 9 = 47
                                    // px, so the block is 329 px in total.
                                    GridLength rowSize = new GridLength(38);
                                    GridLength rowGap = new GridLength(9);

                                    // IO
                                    {
                                        // Combiner forward, backward reference and backward enable
                                        // make up the main-board reflection group. The 10.01
                                        // version override later replaces combiner forward with
                                        // the plain forward row.
                                        row_Ref_CombinerFord.Height = rowSize;
                                        row_Ref_Back.Height = rowSize;
                                        row_Ref_Back_Enable.Height = rowSize;

                                        row_OuterScaling.Height = rowSize;
                                        row_InterScaling.Height = rowSize;
                                        
                                        // K and B are tied to the old power algorithm. The
                                        // new-algorithm layouts clear them and show PowerA/B/C
                                        // instead.
                                        row_K.Height = rowSize;
                                        row_B.Height = rowSize;

                                        //------------------------------
                                        row_PowerA.Height = gridLen_Dis;
                                        row_PowerB.Height = gridLen_Dis;
                                        row_PowerC.Height = gridLen_Dis;
                                        row_Ref_OverCurr_PA.Height = gridLen_Dis;
                                        row_Ref_Bwd_no_load_Volt.Height = gridLen_Dis;
                                        row_Ref_Back_Time.Height = gridLen_Dis;
                                        row_Ref_Back_Points.Height = gridLen_Dis;
                                        row_Ref_Bwd_Lock_Count.Height = gridLen_Dis;
                                        row_Ref_Bwd_Lock_Cycle.Height = gridLen_Dis;
                                        // The plain over-current, forward and 10 percent rows are
                                        // hidden on the main board. Only the 10.01 override near
                                        // the end of this case brings the forward row back.
                                        row_Ref_OverCurr.Height = gridLen_Dis;
                                        row_Ref_Ford.Height = gridLen_Dis;
                                        row_Ref_10Percent.Height = gridLen_Dis;
                                        //----------
                                        row_Scaling_MO.Height = gridLen_Dis;
                                        row_Scaling_PA.Height = gridLen_Dis;
                                        row_Pout_MO.Height = gridLen_Dis;
                                        row_Source_OpenDelay.Height = gridLen_Dis;
                                        row_Source_CloseDelay.Height = gridLen_Dis;
                                        row_PD_Gain.Height = gridLen_Dis;
                                        //---------------------------------
                                        row_Gap_CombinerFord.Height = rowGap;
                                        row_Gap_Back.Height = rowGap;
                                        row_Gap_Back_Enable.Height = rowGap;

                                        row_Gap_OuterScaling.Height = rowGap;
                                        row_Gap_InterScaling.Height = rowGap;

                                        row_Gap_K.Height = rowGap;
                                        row_Gap_B.Height = rowGap;

                                        //---------------------
                                        row_Gap_OverCurr_PA.Height = gridLen_Dis;
                                        row_Gap_PowerA.Height = gridLen_Dis;
                                        row_Gap_PowerB.Height = gridLen_Dis;
                                        row_Gap_PowerC.Height = gridLen_Dis;
                                        row_Gap_Bwd_no_load_Volt.Height = gridLen_Dis;
                                        row_Gap_Back_Time.Height = gridLen_Dis;
                                        row_Gap_Back_Points.Height = gridLen_Dis;
                                        row_Gap_Bwd_Lock_Count.Height = gridLen_Dis;
                                        row_Gap_Bwd_Lock_Cycle.Height = gridLen_Dis;
                                        row_Gap_OverCurr.Height = gridLen_Dis;
                                        row_Gap_Ford.Height = gridLen_Dis;
                                        row_Gap_10Percent.Height = gridLen_Dis;
                                        //-----
                                        row_Gap_Scaling_MO.Height = gridLen_Dis;
                                        row_Gap_Scaling_PA.Height = gridLen_Dis;
                                        row_Gap_Pout_MO.Height = gridLen_Dis;
                                        row_Gap_Source_OpenDelay.Height = gridLen_Dis;
                                        row_Gap_Source_CloseDelay.Height = gridLen_Dis;
                                        row_Gap_PD_Gain.Height = gridLen_Dis;
                                        //------------
                                        row_Ref_FPGA_Pwd_PD_Volt.Height = gridLen_Dis;
                                        row_Gap_FPGA_Pwd_PD_Volt.Height = gridLen_Dis;
                                        row_Ref_Pump_Idle_Current.Height = gridLen_Dis;
                                        row_Gap_Pump_Idle_Current.Height = gridLen_Dis;
                                    }

                                    // Status
                                    {
                                        // Status rows share the 38 px height with IO but take an 8
                                        // px gap. The environment and chiller rows further down
                                        // use the IO rowSize and rowGap instead, so their gap
                                        // changes with the layout: 9, 5, 8 or 2 px.
                                        GridLength stateSize = new GridLength(38);
                                        GridLength stateGap = new GridLength(8);

                                        {
                                            row_Thr_WBT.Height = stateSize;
                                            // These three labels get combiner texts here. The FPGA
                                            // and non-FPGA layouts write module texts into the
                                            // same controls, so whichever layout runs last decides
                                            // what they say.
                                            label_WBT.Content = "合束器水冷板温度";

                                            row_Thr_QBHT.Height = stateSize;
                                            // QBHT enable is visible in all four main-board
                                            // layouts. The install-enable row is hidden only in
                                            // this first one.
                                            row_Thr_QBHT_Enable.Height = stateSize;

                                            row_Thr_OMT.Height = stateSize;
                                            label_OMT.Content = "合束器温度";

                                            row_Thr_OMH.Height = stateSize;
                                            label_OMH.Content = "合束器湿度";

                                            // Water flow is shown on the main board with no PN20
                                            // or abridged exception, unlike the FPGA path of the
                                            // ALL case.
                                            row_Thr_WaterFlow.Height = stateSize;

                                            row_Thr_WaterTemp.Height = gridLen_Dis;
                                            row_Thr_PumpT.Height = gridLen_Dis;
                                            row_Thr_PumpI.Height = gridLen_Dis;
                                            row_Thr_OWBT.Height = gridLen_Dis;
                                            row_Thr_QBH_Install_Enable.Height = gridLen_Dis;
                                            row_Thr_QBHT_Lock_Count.Height = gridLen_Dis;
                                            row_Thr_QBHT_Lock_Cycle.Height = gridLen_Dis;
                                            row_Thr_CPST_3000W.Height = gridLen_Dis;
                                            row_Thr_BoxT_3000W.Height = gridLen_Dis;
                                            row_Thr_BoxH_3000W.Height = gridLen_Dis;

                                            // ------

                                            row_Gap_WBT.Height = stateGap;
                                            row_Gap_QBHT.Height = stateGap;
                                            row_Gap_QBHT_Enable.Height = stateGap;
                                            row_Gap_OMT.Height = stateGap;
                                            row_Gap_OMH.Height = stateGap;
                                            row_Gap_WaterFlow.Height = stateGap;

                                            row_Gap_WaterTemp.Height = gridLen_Dis;
                                            row_Gap_PumpT.Height = gridLen_Dis;
                                            row_Gap_PumpI.Height = gridLen_Dis;
                                            row_Gap_OWBT.Height = gridLen_Dis;
                                            row_Gap_QBH_Install_Enable.Height = gridLen_Dis;
                                            row_Gap_QBHT_Lock_Count.Height = gridLen_Dis;
                                            row_Gap_QBHT_Lock_Cycle.Height = gridLen_Dis;
                                            row_Gap_CPST_3000W.Height = gridLen_Dis;
                                            row_Gap_BoxT_3000W.Height = gridLen_Dis;

                                            // baseA turns on the environment, WBT switch and
                                            // chiller rows. baseB turns on the dew switch row.
                                            // Both stay false when the version is unknown, which
                                            // hides those rows.
                                            bool baseA = false;
                                            bool baseB = false;

                                            if (FiberLaser.dic_Version[FiberLaser.selectedMod.Value] != null)
                                            {
                                                if (FiberLaser.dic_Version[FiberLaser.selectedMod.Value][2] != null)
                                                {
                                                    // Example: version 6.20 opens the air or
                                                    // dehumidifier rows and the WBT switch, but the dew
                                                    // switch waits for 6.28. Version 6.10 opens neither,
                                                    // and a version string opens both at once.
                                                    double MB_Version = Convert.ToDouble(FiberLaser.dic_Version[FiberLaser.selectedMod.Value][2]);

                                                    // A version string enables both features. Otherwise
                                                    // baseA needs 6.19 or newer and baseB needs 6.28 or
                                                    // newer. For example, 6.20 gives baseA only.
                                                    if (FiberLaser.dic_VersionStr[FiberLaser.selectedMod.Value][2] != null)
                                                    {
                                                        baseA = true;
                                                        baseB = true;
                                                    }
                                                    else
                                                    {
                                                        if (MB_Version >= 6.19)
                                                            baseA = true;

                                                        if (MB_Version >= 6.28)
                                                            baseB = true;
                                                    }
                                                }
                                            }

                                            if (baseA == true )
                                            {
                                                // For main-board versions 9.00–9.99, the air
                                                // temperature and humidity rows give way to a single
                                                // dehumidifier dew-point row. Other versions show
                                                // the air rows instead.
                                                if (FiberLaser.MB_Version_Enable(DradaVan.ModuleEnum.MainCtrlBoard, 9.00, 9.99))
                                                {
                                                    {
                                                        row_Air_Temp.Height = gridLen_Dis;
                                                        row_Gap_Air_Temp.Height = gridLen_Dis;
                                                        row_Air_Humi.Height = gridLen_Dis;
                                                        row_Gap_Air_Humi.Height = gridLen_Dis;

                                                        // The dew-point row uses the IO sizes, 38 px with
                                                        // this layout's 9 px gap, not the 38 + 8 px status
                                                        // sizes used by the switch rows nearby.
                                                        row_Dehumidifier_Run_DewTemp.Height = rowSize;
                                                        row_Gap_Dehumidifier_Run_DewTemp.Height = rowGap;
                                                    }
                                                }
                                                else
                                                {
                                                    // Outside the 9.x window the air temperature and
                                                    // humidity pair is shown and the dew-point row is
                                                    // cleared. Whenever baseA holds, exactly one of the
                                                    // two groups is visible.
                                                    row_Air_Temp.Height = rowSize;
                                                    row_Gap_Air_Temp.Height = rowGap;
                                                    row_Air_Humi.Height = rowSize;
                                                    row_Gap_Air_Humi.Height = rowGap;

                                                    row_Dehumidifier_Run_DewTemp.Height = gridLen_Dis;
                                                    row_Gap_Dehumidifier_Run_DewTemp.Height = gridLen_Dis;
                                                }

                                                {
                                                    // The WBT alarm switch joins the environment rows
                                                    // whenever baseA holds, whether or not the chiller
                                                    // flag is set.
                                                    row_Thr_Switch_WBT.Height = stateSize;
                                                    row_Gap_Switch_WBT.Height = stateGap;
                                                }

                                                // The chiller rows are shown only when chiller
                                                // support is enabled. When baseA is true but the
                                                // chiller is disabled, this branch leaves those rows
                                                // untouched, so they keep the hidden state set by
                                                // the MFSC/default cases or by an earlier run.
                                                if (MainWindow.isEnable_Chiller)
                                                {
                                                    // The chiller targets use the IO sizes, while the
                                                    // chiller flow and temperature thresholds use the
                                                    // status sizes. In this layout that means 9 px gaps
                                                    // for the targets and 8 px gaps for the thresholds.
                                                    row_Chiller_Target_High_Temp.Height = rowSize;
                                                    row_Gap_Chiller_Target_High_Temp.Height = rowGap;

                                                    row_Chiller_Target_Low_Temp.Height = rowSize;
                                                    row_Gap_Chiller_Target_Low_Temp.Height = rowGap;

                                                    row_Gap_Chiller_Thr_Flow.Height = stateGap;
                                                    row_Thr_Chiller_Thr_Flow.Height = stateSize;

                                                    row_Gap_Chiller_Thr_Temp.Height = stateGap;
                                                    row_Thr_Chiller_Thr_Temp.Height = stateSize;
                                                }
                                            }
                                            else
                                            {
                                                // When baseA is false, every environment, WBT-switch
                                                // and chiller row is cleared. This includes the
                                                // chiller rows that baseA true with the chiller
                                                // disabled would leave untouched.
                                                row_Air_Temp.Height = gridLen_Dis;
                                                row_Gap_Air_Temp.Height = gridLen_Dis;
                                                row_Air_Humi.Height = gridLen_Dis;
                                                row_Gap_Air_Humi.Height = gridLen_Dis;

                                                row_Dehumidifier_Run_DewTemp.Height = gridLen_Dis;
                                                row_Gap_Dehumidifier_Run_DewTemp.Height = gridLen_Dis;

                                                row_Thr_Switch_WBT.Height = gridLen_Dis;
                                                row_Gap_Switch_WBT.Height = gridLen_Dis;

                                                row_Chiller_Target_High_Temp.Height = gridLen_Dis;
                                                row_Gap_Chiller_Target_High_Temp.Height = gridLen_Dis;

                                                row_Chiller_Target_Low_Temp.Height = gridLen_Dis;
                                                row_Gap_Chiller_Target_Low_Temp.Height = gridLen_Dis;

                                                row_Gap_Chiller_Thr_Flow.Height = gridLen_Dis;
                                                row_Thr_Chiller_Thr_Flow.Height = gridLen_Dis;

                                                row_Gap_Chiller_Thr_Temp.Height = gridLen_Dis;
                                                row_Thr_Chiller_Thr_Temp.Height = gridLen_Dis;
                                            }

                                            if (baseB == true)
                                            {
                                                // The dew switch is set apart from baseA in code.
                                                // With numeric versions alone, baseB implies baseA,
                                                // because 6.28 lies above 6.19.
                                                row_Thr_Switch_Dew.Height = stateSize;
                                                row_Gap_Switch_Dew.Height = stateGap;
                                            }
                                            else
                                            {
                                                row_Thr_Switch_Dew.Height = gridLen_Dis;
                                                row_Gap_Switch_Dew.Height = gridLen_Dis;
                                            }

                                            // ------

                                            row_Thr_Switch_CPST1.Height = gridLen_Dis;
                                            // The FPGA switch group (CPST1/2, EWBT, PumpT, WBT_MO,
                                            // WBT_PA) is not used on the main board, so all six
                                            // rows and their gaps are cleared in every
                                            // MainCtrlBoard layout.
                                            row_Thr_Switch_CPST2.Height = gridLen_Dis;

                                            row_Thr_Switch_EWBT.Height = gridLen_Dis;
                                            row_Thr_Switch_PumpT.Height = gridLen_Dis;
                                            row_Thr_Switch_WBT_MO.Height = gridLen_Dis;
                                            row_Thr_Switch_WBT_PA.Height = gridLen_Dis;

                                            row_Gap_Switch_CPST1.Height = gridLen_Dis;
                                            row_Gap_Switch_CPST2.Height = gridLen_Dis;

                                            row_Gap_Switch_EWBT.Height = gridLen_Dis;
                                            row_Gap_Switch_PumpT.Height = gridLen_Dis;
                                            row_Gap_Switch_WBT_MO.Height = gridLen_Dis;
                                            row_Gap_Switch_WBT_PA.Height = gridLen_Dis;
                                        }
                                    }
                                }
                                else if (lock2 == true && newPowerALG == false)
                                {
                                    // Lock without the new algorithm shows nine IO rows: the seven
                                    // of the first layout plus two backward-lock rows. At 38 + 5 =
                                    // 43 px each, that is 387 px in total.
                                    column_RefNo.Width = new GridLength(72);
                                    column_RefValue.Width = new GridLength(60);

                                    GridLength rowSize = new GridLength(38);
                                    GridLength rowGap = new GridLength(5);

                                    // IO
                                    {
                                        row_Ref_CombinerFord.Height = rowSize;
                                        row_Ref_Back.Height = rowSize;
                                        row_Ref_Back_Enable.Height = rowSize;
                                        // The backward-lock count and cycle appear only in lock
                                        // layouts. Their QBHT counterparts are added in the Status
                                        // block of the same layout.
                                        row_Ref_Bwd_Lock_Count.Height = rowSize;
                                        row_Ref_Bwd_Lock_Cycle.Height = rowSize;

                                        row_OuterScaling.Height = rowSize;
                                        row_InterScaling.Height = rowSize;

                                        row_K.Height = rowSize;
                                        row_B.Height = rowSize;

                                        //------------------------------
                                        row_PowerA.Height = gridLen_Dis;
                                        row_PowerB.Height = gridLen_Dis;
                                        row_PowerC.Height = gridLen_Dis;
                                        row_Ref_OverCurr_PA.Height = gridLen_Dis;
                                        row_Ref_Bwd_no_load_Volt.Height = gridLen_Dis;
                                        row_Ref_Back_Time.Height = gridLen_Dis;
                                        row_Ref_Back_Points.Height = gridLen_Dis;
                                        row_Ref_OverCurr.Height = gridLen_Dis;
                                        row_Ref_Ford.Height = gridLen_Dis;
                                        row_Ref_10Percent.Height = gridLen_Dis;
                                        //----------
                                        row_Scaling_MO.Height = gridLen_Dis;
                                        row_Scaling_PA.Height = gridLen_Dis;
                                        row_Pout_MO.Height = gridLen_Dis;
                                        row_Source_OpenDelay.Height = gridLen_Dis;
                                        row_Source_CloseDelay.Height = gridLen_Dis;
                                        row_PD_Gain.Height = gridLen_Dis;
                                        //---------------------------------
                                        row_Gap_CombinerFord.Height = rowGap;
                                        row_Gap_Back.Height = rowGap;
                                        row_Gap_Back_Enable.Height = rowGap;
                                        row_Gap_Bwd_Lock_Count.Height = rowGap;
                                        row_Gap_Bwd_Lock_Cycle.Height = rowGap;

                                        row_Gap_OuterScaling.Height = rowGap;
                                        row_Gap_InterScaling.Height = rowGap;

                                        row_Gap_K.Height = rowGap;
                                        row_Gap_B.Height = rowGap;

                                        //---------------------
                                        row_Gap_OverCurr_PA.Height = gridLen_Dis;
                                        row_Gap_PowerA.Height = gridLen_Dis;
                                        row_Gap_PowerB.Height = gridLen_Dis;
                                        row_Gap_PowerC.Height = gridLen_Dis;
                                        row_Gap_Bwd_no_load_Volt.Height = gridLen_Dis;
                                        row_Gap_Back_Time.Height = gridLen_Dis;
                                        row_Gap_Back_Points.Height = gridLen_Dis;
                                        row_Gap_OverCurr.Height = gridLen_Dis;
                                        row_Gap_Ford.Height = gridLen_Dis;
                                        row_Gap_10Percent.Height = gridLen_Dis;
                                        //-----
                                        row_Gap_Scaling_MO.Height = gridLen_Dis;
                                        row_Gap_Scaling_PA.Height = gridLen_Dis;
                                        row_Gap_Pout_MO.Height = gridLen_Dis;
                                        row_Gap_Source_OpenDelay.Height = gridLen_Dis;
                                        row_Gap_Source_CloseDelay.Height = gridLen_Dis;
                                        row_Gap_PD_Gain.Height = gridLen_Dis;
                                        //------------
                                        row_Ref_FPGA_Pwd_PD_Volt.Height = gridLen_Dis;
                                        row_Gap_FPGA_Pwd_PD_Volt.Height = gridLen_Dis;
                                        row_Ref_Pump_Idle_Current.Height = gridLen_Dis;
                                        row_Gap_Pump_Idle_Current.Height = gridLen_Dis;
                                    }

                                    // Status
                                    {
                                        GridLength stateSize = new GridLength(38);
                                        GridLength stateGap = new GridLength(8);

                                        {
                                            row_Thr_WBT.Height = stateSize;
                                            label_WBT.Content = "合束器水冷板温度";

                                            row_Thr_QBHT.Height = stateSize;
                                            row_Thr_QBHT_Enable.Height = stateSize;

                                            // This layout adds the QBH install and lock rows to
                                            // the Status block.
                                            row_Thr_QBH_Install_Enable.Height = stateSize;
                                            row_Thr_QBHT_Lock_Count.Height = stateSize;
                                            row_Thr_QBHT_Lock_Cycle.Height = stateSize;

                                            row_Thr_OMT.Height = stateSize;
                                            label_OMT.Content = "合束器温度";

                                            row_Thr_OMH.Height = stateSize;
                                            label_OMH.Content = "合束器湿度";

                                            row_Thr_WaterFlow.Height = stateSize;

                                            row_Thr_WaterTemp.Height = gridLen_Dis;
                                            row_Thr_PumpT.Height = gridLen_Dis;
                                            row_Thr_PumpI.Height = gridLen_Dis;
                                            row_Thr_OWBT.Height = gridLen_Dis;
                                            row_Thr_CPST_3000W.Height = gridLen_Dis;
                                            row_Thr_BoxT_3000W.Height = gridLen_Dis;
                                            row_Thr_BoxH_3000W.Height = gridLen_Dis;

                                            // ------

                                            row_Gap_WBT.Height = stateGap;
                                            row_Gap_QBHT.Height = stateGap;
                                            row_Gap_QBHT_Enable.Height = stateGap;
                                            row_Gap_QBH_Install_Enable.Height = stateGap;
                                            row_Gap_QBHT_Lock_Count.Height = stateGap;
                                            row_Gap_QBHT_Lock_Cycle.Height = stateGap;
                                            row_Gap_OMT.Height = stateGap;
                                            row_Gap_OMH.Height = stateGap;
                                            row_Gap_WaterFlow.Height = stateGap;

                                            row_Gap_WaterTemp.Height = gridLen_Dis;
                                            row_Gap_PumpT.Height = gridLen_Dis;
                                            row_Gap_PumpI.Height = gridLen_Dis;
                                            row_Gap_OWBT.Height = gridLen_Dis;
                                            row_Gap_CPST_3000W.Height = gridLen_Dis;
                                            row_Gap_BoxT_3000W.Height = gridLen_Dis;

                                            // baseA and baseB follow the same 6.19 and 6.28
                                            // thresholds as the first layout. The same derivation
                                            // is written out separately in each of the four
                                            // layouts, so changing a threshold means editing all
                                            // four.
                                            bool baseA = false;
                                            bool baseB = false;

                                            if (FiberLaser.dic_Version[FiberLaser.selectedMod.Value] != null)
                                            {
                                                if (FiberLaser.dic_Version[FiberLaser.selectedMod.Value][2] != null)
                                                {
                                                    double MB_Version = Convert.ToDouble(FiberLaser.dic_Version[FiberLaser.selectedMod.Value][2]);

                                                    if (FiberLaser.dic_VersionStr[FiberLaser.selectedMod.Value][2] != null)
                                                    {
                                                        baseA = true;
                                                        baseB = true;
                                                    }
                                                    else
                                                    {
                                                        if (MB_Version >= 6.19)
                                                            baseA = true;

                                                        if (MB_Version >= 6.28)
                                                            baseB = true;
                                                    }
                                                }
                                            }

                                            if (baseA == true)
                                            {
                                                if (FiberLaser.MB_Version_Enable(DradaVan.ModuleEnum.MainCtrlBoard, 9.00, 9.99))
                                                {
                                                    row_Air_Temp.Height = gridLen_Dis;
                                                    row_Gap_Air_Temp.Height = gridLen_Dis;
                                                    row_Air_Humi.Height = gridLen_Dis;
                                                    row_Gap_Air_Humi.Height = gridLen_Dis;

                                                    // Here rowGap is 5 px, so the dew-point row and the
                                                    // air rows sit closer together than in the first
                                                    // layout.
                                                    row_Dehumidifier_Run_DewTemp.Height = rowSize;
                                                    row_Gap_Dehumidifier_Run_DewTemp.Height = rowGap;
                                                }
                                                else
                                                {
                                                    row_Air_Temp.Height = rowSize;
                                                    row_Gap_Air_Temp.Height = rowGap;
                                                    row_Air_Humi.Height = rowSize;
                                                    row_Gap_Air_Humi.Height = rowGap;

                                                    row_Dehumidifier_Run_DewTemp.Height = gridLen_Dis;
                                                    row_Gap_Dehumidifier_Run_DewTemp.Height = gridLen_Dis;
                                                }

                                                {
                                                    row_Thr_Switch_WBT.Height = stateSize;
                                                    row_Gap_Switch_WBT.Height = stateGap;
                                                }

                                                // MainWindow.isEnable_Chiller is read only while
                                                // this method runs. A change to the flag shows up in
                                                // the grid only after the next non-similar rebuild.
                                                if (MainWindow.isEnable_Chiller)
                                                {
                                                    row_Chiller_Target_High_Temp.Height = rowSize;
                                                    row_Gap_Chiller_Target_High_Temp.Height = rowGap;

                                                    row_Chiller_Target_Low_Temp.Height = rowSize;
                                                    row_Gap_Chiller_Target_Low_Temp.Height = rowGap;

                                                    row_Gap_Chiller_Thr_Flow.Height = stateGap;
                                                    row_Thr_Chiller_Thr_Flow.Height = stateSize;

                                                    row_Gap_Chiller_Thr_Temp.Height = stateGap;
                                                    row_Thr_Chiller_Thr_Temp.Height = stateSize;
                                                }
                                            }
                                            else
                                            {
                                                row_Air_Temp.Height = gridLen_Dis;
                                                row_Gap_Air_Temp.Height = gridLen_Dis;
                                                row_Air_Humi.Height = gridLen_Dis;
                                                row_Gap_Air_Humi.Height = gridLen_Dis;

                                                row_Dehumidifier_Run_DewTemp.Height = gridLen_Dis;
                                                row_Gap_Dehumidifier_Run_DewTemp.Height = gridLen_Dis;

                                                row_Thr_Switch_WBT.Height = gridLen_Dis;
                                                row_Gap_Switch_WBT.Height = gridLen_Dis;

                                                row_Chiller_Target_High_Temp.Height = gridLen_Dis;
                                                row_Gap_Chiller_Target_High_Temp.Height = gridLen_Dis;

                                                row_Chiller_Target_Low_Temp.Height = gridLen_Dis;
                                                row_Gap_Chiller_Target_Low_Temp.Height = gridLen_Dis;

                                                row_Gap_Chiller_Thr_Flow.Height = gridLen_Dis;
                                                row_Thr_Chiller_Thr_Flow.Height = gridLen_Dis;

                                                row_Gap_Chiller_Thr_Temp.Height = gridLen_Dis;
                                                row_Thr_Chiller_Thr_Temp.Height = gridLen_Dis;
                                            }

                                            if (baseB == true)
                                            {
                                                row_Thr_Switch_Dew.Height = stateSize;
                                                row_Gap_Switch_Dew.Height = stateGap;
                                            }
                                            else
                                            {
                                                row_Thr_Switch_Dew.Height = gridLen_Dis;
                                                row_Gap_Switch_Dew.Height = gridLen_Dis;
                                            }

                                            // ------

                                            row_Thr_Switch_CPST1.Height = gridLen_Dis;
                                            row_Thr_Switch_CPST2.Height = gridLen_Dis;

                                            row_Thr_Switch_EWBT.Height = gridLen_Dis;
                                            row_Thr_Switch_PumpT.Height = gridLen_Dis;
                                            row_Thr_Switch_WBT_MO.Height = gridLen_Dis;
                                            row_Thr_Switch_WBT_PA.Height = gridLen_Dis;

                                            row_Gap_Switch_CPST1.Height = gridLen_Dis;
                                            row_Gap_Switch_CPST2.Height = gridLen_Dis;

                                            row_Gap_Switch_EWBT.Height = gridLen_Dis;
                                            row_Gap_Switch_PumpT.Height = gridLen_Dis;
                                            row_Gap_Switch_WBT_MO.Height = gridLen_Dis;
                                            row_Gap_Switch_WBT_PA.Height = gridLen_Dis;
                                        }
                                    }
                                }
                                else if (lock2 == false && newPowerALG == true)
                                {
                                    // The new algorithm without lock shows eight IO rows: the
                                    // reflection group, two scalings and PowerA/B/C. At 38 + 8 =
                                    // 46 px each, that is 368 px in total.
                                    column_RefNo.Width = new GridLength(72);
                                    column_RefValue.Width = new GridLength(60);

                                    GridLength rowSize = new GridLength(38);
                                    GridLength rowGap = new GridLength(8);

                                    // IO
                                    {
                                        row_Ref_CombinerFord.Height = rowSize;
                                        row_Ref_Back.Height = rowSize;
                                        row_Ref_Back_Enable.Height = rowSize;

                                        row_OuterScaling.Height = rowSize;
                                        row_InterScaling.Height = rowSize;

                                        // PowerA, PowerB and PowerC take the place of K and B,
                                        // which are cleared just below in the hidden group.
                                        row_PowerA.Height = rowSize;
                                        row_PowerB.Height = rowSize;
                                        row_PowerC.Height = rowSize;

                                        //------------------------------
                                        row_K.Height = gridLen_Dis;
                                        row_B.Height = gridLen_Dis;
                                        row_Ref_OverCurr_PA.Height = gridLen_Dis;
                                        row_Ref_Bwd_no_load_Volt.Height = gridLen_Dis;
                                        row_Ref_Back_Time.Height = gridLen_Dis;
                                        row_Ref_Back_Points.Height = gridLen_Dis;
                                        row_Ref_Bwd_Lock_Count.Height = gridLen_Dis;
                                        row_Ref_Bwd_Lock_Cycle.Height = gridLen_Dis;
                                        row_Ref_OverCurr.Height = gridLen_Dis;
                                        row_Ref_Ford.Height = gridLen_Dis;
                                        row_Ref_10Percent.Height = gridLen_Dis;
                                        //----------
                                        row_Scaling_MO.Height = gridLen_Dis;
                                        row_Scaling_PA.Height = gridLen_Dis;
                                        row_Pout_MO.Height = gridLen_Dis;
                                        row_Source_OpenDelay.Height = gridLen_Dis;
                                        row_Source_CloseDelay.Height = gridLen_Dis;
                                        row_PD_Gain.Height = gridLen_Dis;
                                        //---------------------------------
                                        row_Gap_CombinerFord.Height = rowGap;
                                        row_Gap_Back.Height = rowGap;
                                        row_Gap_Back_Enable.Height = rowGap;

                                        row_Gap_OuterScaling.Height = rowGap;
                                        row_Gap_InterScaling.Height = rowGap;

                                        row_Gap_PowerA.Height = rowGap;
                                        row_Gap_PowerB.Height = rowGap;
                                        row_Gap_PowerC.Height = rowGap;

                                        //---------------------
                                        row_Gap_OverCurr_PA.Height = gridLen_Dis;
                                        row_Gap_K.Height = gridLen_Dis;
                                        row_Gap_B.Height = gridLen_Dis;
                                        row_Gap_Bwd_no_load_Volt.Height = gridLen_Dis;
                                        row_Gap_Back_Time.Height = gridLen_Dis;
                                        row_Gap_Back_Points.Height = gridLen_Dis;
                                        row_Gap_Bwd_Lock_Count.Height = gridLen_Dis;
                                        row_Gap_Bwd_Lock_Cycle.Height = gridLen_Dis;
                                        row_Gap_OverCurr.Height = gridLen_Dis;
                                        row_Gap_Ford.Height = gridLen_Dis;
                                        row_Gap_10Percent.Height = gridLen_Dis;
                                        //-----
                                        row_Gap_Scaling_MO.Height = gridLen_Dis;
                                        row_Gap_Scaling_PA.Height = gridLen_Dis;
                                        row_Gap_Pout_MO.Height = gridLen_Dis;
                                        row_Gap_Source_OpenDelay.Height = gridLen_Dis;
                                        row_Gap_Source_CloseDelay.Height = gridLen_Dis;
                                        row_Gap_PD_Gain.Height = gridLen_Dis;
                                        //------------
                                        row_Ref_FPGA_Pwd_PD_Volt.Height = gridLen_Dis;
                                        row_Gap_FPGA_Pwd_PD_Volt.Height = gridLen_Dis;
                                        row_Ref_Pump_Idle_Current.Height = gridLen_Dis;
                                        row_Gap_Pump_Idle_Current.Height = gridLen_Dis;
                                    }

                                    // Status
                                    {
                                        GridLength stateSize = new GridLength(38);
                                        GridLength stateGap = new GridLength(8);

                                        {
                                            row_Thr_WBT.Height = stateSize;
                                            label_WBT.Content = "合束器水冷板温度";

                                            row_Thr_QBHT.Height = stateSize;
                                            row_Thr_QBHT_Enable.Height = stateSize;

                                            // The install-enable row is shown here without the
                                            // QBHT lock rows. Those stay tied to lock2 and are
                                            // hidden in this layout.
                                            row_Thr_QBH_Install_Enable.Height = stateSize;

                                            row_Thr_OMT.Height = stateSize;
                                            label_OMT.Content = "合束器温度";

                                            row_Thr_OMH.Height = stateSize;
                                            label_OMH.Content = "合束器湿度";

                                            row_Thr_WaterFlow.Height = stateSize;

                                            // Box temperature and humidity appear only in the
                                            // new-algorithm layouts.
                                            row_Thr_BoxT_3000W.Height = stateSize;
                                            row_Thr_BoxH_3000W.Height = stateSize;

                                            row_Thr_WaterTemp.Height = gridLen_Dis;
                                            row_Thr_PumpT.Height = gridLen_Dis;
                                            row_Thr_PumpI.Height = gridLen_Dis;
                                            row_Thr_OWBT.Height = gridLen_Dis;
                                            row_Thr_QBHT_Lock_Count.Height = gridLen_Dis;
                                            row_Thr_QBHT_Lock_Cycle.Height = gridLen_Dis;
                                            row_Thr_CPST_3000W.Height = gridLen_Dis;

                                            // ------

                                            row_Gap_WBT.Height = stateGap;
                                            row_Gap_QBHT.Height = stateGap;
                                            row_Gap_QBHT_Enable.Height = stateGap;
                                            row_Gap_QBH_Install_Enable.Height = stateGap;
                                            row_Gap_OMT.Height = stateGap;
                                            row_Gap_OMH.Height = stateGap;
                                            row_Gap_WaterFlow.Height = stateGap;
                                            // BoxH has no gap row of its own, so only the BoxT gap
                                            // is set for the two box rows.
                                            row_Gap_BoxT_3000W.Height = stateGap;

                                            row_Gap_WaterTemp.Height = gridLen_Dis;
                                            row_Gap_PumpT.Height = gridLen_Dis;
                                            row_Gap_PumpI.Height = gridLen_Dis;
                                            row_Gap_OWBT.Height = gridLen_Dis;
                                            row_Gap_QBHT_Lock_Count.Height = gridLen_Dis;
                                            row_Gap_QBHT_Lock_Cycle.Height = gridLen_Dis;
                                            row_Gap_CPST_3000W.Height = gridLen_Dis;

                                            bool baseA = false;
                                            bool baseB = false;

                                            if (FiberLaser.dic_Version[FiberLaser.selectedMod.Value] != null)
                                            {
                                                if (FiberLaser.dic_Version[FiberLaser.selectedMod.Value][2] != null)
                                                {
                                                    double MB_Version = Convert.ToDouble(FiberLaser.dic_Version[FiberLaser.selectedMod.Value][2]);

                                                    if (FiberLaser.dic_VersionStr[FiberLaser.selectedMod.Value][2] != null)
                                                    {
                                                        baseA = true;
                                                        baseB = true;
                                                    }
                                                    else
                                                    {
                                                        if (MB_Version >= 6.19)
                                                            baseA = true;

                                                        if (MB_Version >= 6.28)
                                                            baseB = true;
                                                    }
                                                }
                                            }

                                            if (baseA == true)
                                            {
                                                if (FiberLaser.MB_Version_Enable(DradaVan.ModuleEnum.MainCtrlBoard, 9.00, 9.99))
                                                {
                                                    row_Air_Temp.Height = gridLen_Dis;
                                                    row_Gap_Air_Temp.Height = gridLen_Dis;
                                                    row_Air_Humi.Height = gridLen_Dis;
                                                    row_Gap_Air_Humi.Height = gridLen_Dis;

                                                    // In this layout the dew-point and air rows take the
                                                    // 8 px rowGap, the same as the status gap.
                                                    row_Dehumidifier_Run_DewTemp.Height = rowSize;
                                                    row_Gap_Dehumidifier_Run_DewTemp.Height = rowGap;
                                                }
                                                else
                                                {
                                                    row_Air_Temp.Height = rowSize;
                                                    row_Gap_Air_Temp.Height = rowGap;
                                                    row_Air_Humi.Height = rowSize;
                                                    row_Gap_Air_Humi.Height = rowGap;

                                                    row_Dehumidifier_Run_DewTemp.Height = gridLen_Dis;
                                                    row_Gap_Dehumidifier_Run_DewTemp.Height = gridLen_Dis;
                                                }

                                                {
                                                    row_Thr_Switch_WBT.Height = stateSize;
                                                    row_Gap_Switch_WBT.Height = stateGap;
                                                }

                                                if (MainWindow.isEnable_Chiller)
                                                {
                                                    row_Chiller_Target_High_Temp.Height = rowSize;
                                                    row_Gap_Chiller_Target_High_Temp.Height = rowGap;

                                                    row_Chiller_Target_Low_Temp.Height = rowSize;
                                                    row_Gap_Chiller_Target_Low_Temp.Height = rowGap;

                                                    row_Gap_Chiller_Thr_Flow.Height = stateGap;
                                                    row_Thr_Chiller_Thr_Flow.Height = stateSize;

                                                    row_Gap_Chiller_Thr_Temp.Height = stateGap;
                                                    row_Thr_Chiller_Thr_Temp.Height = stateSize;
                                                }
                                            }
                                            else
                                            {
                                                row_Air_Temp.Height = gridLen_Dis;
                                                row_Gap_Air_Temp.Height = gridLen_Dis;
                                                row_Air_Humi.Height = gridLen_Dis;
                                                row_Gap_Air_Humi.Height = gridLen_Dis;

                                                row_Dehumidifier_Run_DewTemp.Height = gridLen_Dis;
                                                row_Gap_Dehumidifier_Run_DewTemp.Height = gridLen_Dis;

                                                row_Thr_Switch_WBT.Height = gridLen_Dis;
                                                row_Gap_Switch_WBT.Height = gridLen_Dis;

                                                row_Chiller_Target_High_Temp.Height = gridLen_Dis;
                                                row_Gap_Chiller_Target_High_Temp.Height = gridLen_Dis;

                                                row_Chiller_Target_Low_Temp.Height = gridLen_Dis;
                                                row_Gap_Chiller_Target_Low_Temp.Height = gridLen_Dis;

                                                row_Gap_Chiller_Thr_Flow.Height = gridLen_Dis;
                                                row_Thr_Chiller_Thr_Flow.Height = gridLen_Dis;

                                                row_Gap_Chiller_Thr_Temp.Height = gridLen_Dis;
                                                row_Thr_Chiller_Thr_Temp.Height = gridLen_Dis;
                                            }

                                            if (baseB == true)
                                            {
                                                row_Thr_Switch_Dew.Height = stateSize;
                                                row_Gap_Switch_Dew.Height = stateGap;
                                            }
                                            else
                                            {
                                                row_Thr_Switch_Dew.Height = gridLen_Dis;
                                                row_Gap_Switch_Dew.Height = gridLen_Dis;
                                            }

                                            // ------

                                            row_Thr_Switch_CPST1.Height = gridLen_Dis;
                                            row_Thr_Switch_CPST2.Height = gridLen_Dis;

                                            row_Thr_Switch_EWBT.Height = gridLen_Dis;
                                            row_Thr_Switch_PumpT.Height = gridLen_Dis;
                                            row_Thr_Switch_WBT_MO.Height = gridLen_Dis;
                                            row_Thr_Switch_WBT_PA.Height = gridLen_Dis;

                                            row_Gap_Switch_CPST1.Height = gridLen_Dis;
                                            row_Gap_Switch_CPST2.Height = gridLen_Dis;

                                            row_Gap_Switch_EWBT.Height = gridLen_Dis;
                                            row_Gap_Switch_PumpT.Height = gridLen_Dis;
                                            row_Gap_Switch_WBT_MO.Height = gridLen_Dis;
                                            row_Gap_Switch_WBT_PA.Height = gridLen_Dis;
                                        }
                                    }
                                }
                                else if (lock2 == true && newPowerALG == true)
                                {
                                    // Lock plus the new algorithm gives the largest IO list: ten
                                    // rows at 38 + 2 = 40 px, 400 px in total. Demo mode always
                                    // lands in this layout.
                                    column_RefNo.Width = new GridLength(72);
                                    column_RefValue.Width = new GridLength(60);

                                    GridLength rowSize = new GridLength(38);
                                    GridLength rowGap = new GridLength(2);

                                    // IO
                                    {
                                        row_Ref_CombinerFord.Height = rowSize;
                                        row_Ref_Back.Height = rowSize;
                                        row_Ref_Back_Enable.Height = rowSize;
                                        row_Ref_Bwd_Lock_Count.Height = rowSize;
                                        row_Ref_Bwd_Lock_Cycle.Height = rowSize;

                                        row_OuterScaling.Height = rowSize;
                                        row_InterScaling.Height = rowSize;

                                        row_PowerA.Height = rowSize;
                                        row_PowerB.Height = rowSize;
                                        row_PowerC.Height = rowSize;

                                        //------------------------------
                                        row_K.Height = gridLen_Dis;
                                        row_B.Height = gridLen_Dis;
                                        row_Ref_OverCurr_PA.Height = gridLen_Dis;
                                        row_Ref_Bwd_no_load_Volt.Height = gridLen_Dis;
                                        row_Ref_Back_Time.Height = gridLen_Dis;
                                        row_Ref_Back_Points.Height = gridLen_Dis;
                                        row_Ref_OverCurr.Height = gridLen_Dis;
                                        row_Ref_Ford.Height = gridLen_Dis;
                                        row_Ref_10Percent.Height = gridLen_Dis;
                                        //----------
                                        row_Scaling_MO.Height = gridLen_Dis;
                                        row_Scaling_PA.Height = gridLen_Dis;
                                        row_Pout_MO.Height = gridLen_Dis;
                                        row_Source_OpenDelay.Height = gridLen_Dis;
                                        row_Source_CloseDelay.Height = gridLen_Dis;
                                        row_PD_Gain.Height = gridLen_Dis;
                                        //---------------------------------
                                        row_Gap_CombinerFord.Height = rowGap;
                                        row_Gap_Back.Height = rowGap;
                                        row_Gap_Back_Enable.Height = rowGap;
                                        row_Gap_Bwd_Lock_Count.Height = rowGap;
                                        row_Gap_Bwd_Lock_Cycle.Height = rowGap;

                                        row_Gap_OuterScaling.Height = rowGap;
                                        row_Gap_InterScaling.Height = rowGap;

                                        row_Gap_PowerA.Height = rowGap;
                                        row_Gap_PowerB.Height = rowGap;
                                        row_Gap_PowerC.Height = rowGap;

                                        //---------------------
                                        row_Gap_OverCurr_PA.Height = gridLen_Dis;
                                        row_Gap_K.Height = gridLen_Dis;
                                        row_Gap_B.Height = gridLen_Dis;
                                        row_Gap_Bwd_no_load_Volt.Height = gridLen_Dis;
                                        row_Gap_Back_Time.Height = gridLen_Dis;
                                        row_Gap_Back_Points.Height = gridLen_Dis;
                                        row_Gap_OverCurr.Height = gridLen_Dis;
                                        row_Gap_Ford.Height = gridLen_Dis;
                                        row_Gap_10Percent.Height = gridLen_Dis;
                                        //-----
                                        row_Gap_Scaling_MO.Height = gridLen_Dis;
                                        row_Gap_Scaling_PA.Height = gridLen_Dis;
                                        row_Gap_Pout_MO.Height = gridLen_Dis;
                                        row_Gap_Source_OpenDelay.Height = gridLen_Dis;
                                        row_Gap_Source_CloseDelay.Height = gridLen_Dis;
                                        row_Gap_PD_Gain.Height = gridLen_Dis;
                                        //------------
                                        row_Ref_FPGA_Pwd_PD_Volt.Height = gridLen_Dis;
                                        row_Gap_FPGA_Pwd_PD_Volt.Height = gridLen_Dis;
                                        row_Ref_Pump_Idle_Current.Height = gridLen_Dis;
                                        row_Gap_Pump_Idle_Current.Height = gridLen_Dis;
                                    }

                                    // Status
                                    {
                                        GridLength stateSize = new GridLength(38);
                                        // Status gaps shrink to 3 px only in this layout. The
                                        // other three main-board layouts use 8 px.
                                        GridLength stateGap = new GridLength(3);

                                        {
                                            row_Thr_WBT.Height = stateSize;
                                            label_WBT.Content = "合束器水冷板温度";

                                            row_Thr_QBHT.Height = stateSize;
                                            row_Thr_QBHT_Enable.Height = stateSize;

                                            // Every QBH-related row is on in this layout:
                                            // temperature, enable, install enable and both lock
                                            // rows.
                                            row_Thr_QBH_Install_Enable.Height = stateSize;
                                            row_Thr_QBHT_Lock_Count.Height = stateSize;
                                            row_Thr_QBHT_Lock_Cycle.Height = stateSize;

                                            row_Thr_OMT.Height = stateSize;
                                            label_OMT.Content = "合束器温度";

                                            row_Thr_OMH.Height = stateSize;
                                            label_OMH.Content = "合束器湿度";

                                            row_Thr_WaterFlow.Height = stateSize;

                                            row_Thr_BoxT_3000W.Height = stateSize;
                                            row_Thr_BoxH_3000W.Height = stateSize;

                                            row_Thr_WaterTemp.Height = gridLen_Dis;
                                            row_Thr_PumpT.Height = gridLen_Dis;
                                            row_Thr_PumpI.Height = gridLen_Dis;
                                            row_Thr_OWBT.Height = gridLen_Dis;
                                            row_Thr_CPST_3000W.Height = gridLen_Dis;

                                            // ------

                                            row_Gap_WBT.Height = stateGap;
                                            row_Gap_QBHT.Height = stateGap;
                                            row_Gap_QBHT_Enable.Height = stateGap;
                                            row_Gap_QBH_Install_Enable.Height = stateGap;
                                            row_Gap_QBHT_Lock_Count.Height = stateGap;
                                            row_Gap_QBHT_Lock_Cycle.Height = stateGap;
                                            row_Gap_OMT.Height = stateGap;
                                            row_Gap_OMH.Height = stateGap;
                                            row_Gap_WaterFlow.Height = stateGap;
                                            row_Gap_BoxT_3000W.Height = stateGap;

                                            row_Gap_WaterTemp.Height = gridLen_Dis;
                                            row_Gap_PumpT.Height = gridLen_Dis;
                                            row_Gap_PumpI.Height = gridLen_Dis;
                                            row_Gap_OWBT.Height = gridLen_Dis;
                                            row_Gap_CPST_3000W.Height = gridLen_Dis;

                                            bool baseA = false;
                                            bool baseB = false;

                                            if (FiberLaser.dic_Version[FiberLaser.selectedMod.Value] != null)
                                            {
                                                if (FiberLaser.dic_Version[FiberLaser.selectedMod.Value][2] != null)
                                                {
                                                    double MB_Version = Convert.ToDouble(FiberLaser.dic_Version[FiberLaser.selectedMod.Value][2]);

                                                    if (FiberLaser.dic_VersionStr[FiberLaser.selectedMod.Value][2] != null)
                                                    {
                                                        baseA = true;
                                                        baseB = true;
                                                    }
                                                    else
                                                    {
                                                        if (MB_Version >= 6.19)
                                                            baseA = true;

                                                        if (MB_Version >= 6.28)
                                                            baseB = true;
                                                    }
                                                }
                                            }

                                            if (baseA == true)
                                            {
                                                if (FiberLaser.MB_Version_Enable(DradaVan.ModuleEnum.MainCtrlBoard, 9.00, 9.99))
                                                {
                                                    row_Air_Temp.Height = gridLen_Dis;
                                                    row_Gap_Air_Temp.Height = gridLen_Dis;
                                                    row_Air_Humi.Height = gridLen_Dis;
                                                    row_Gap_Air_Humi.Height = gridLen_Dis;

                                                    // With rowGap at 2 px, the dew-point and air rows
                                                    // are packed more tightly here than in any of the
                                                    // other three layouts.
                                                    row_Dehumidifier_Run_DewTemp.Height = rowSize;
                                                    row_Gap_Dehumidifier_Run_DewTemp.Height = rowGap;
                                                }
                                                else
                                                {
                                                    row_Air_Temp.Height = rowSize;
                                                    row_Gap_Air_Temp.Height = rowGap;
                                                    row_Air_Humi.Height = rowSize;
                                                    row_Gap_Air_Humi.Height = rowGap;

                                                    row_Dehumidifier_Run_DewTemp.Height = gridLen_Dis;
                                                    row_Gap_Dehumidifier_Run_DewTemp.Height = gridLen_Dis;
                                                }

                                                {
                                                    row_Thr_Switch_WBT.Height = stateSize;
                                                    row_Gap_Switch_WBT.Height = stateGap;
                                                }

                                                if (MainWindow.isEnable_Chiller)
                                                {
                                                    row_Chiller_Target_High_Temp.Height = rowSize;
                                                    row_Gap_Chiller_Target_High_Temp.Height = rowGap;

                                                    row_Chiller_Target_Low_Temp.Height = rowSize;
                                                    row_Gap_Chiller_Target_Low_Temp.Height = rowGap;

                                                    row_Gap_Chiller_Thr_Flow.Height = stateGap;
                                                    row_Thr_Chiller_Thr_Flow.Height = stateSize;

                                                    row_Gap_Chiller_Thr_Temp.Height = stateGap;
                                                    row_Thr_Chiller_Thr_Temp.Height = stateSize;
                                                }
                                            }
                                            else
                                            {
                                                row_Air_Temp.Height = gridLen_Dis;
                                                row_Gap_Air_Temp.Height = gridLen_Dis;
                                                row_Air_Humi.Height = gridLen_Dis;
                                                row_Gap_Air_Humi.Height = gridLen_Dis;

                                                row_Dehumidifier_Run_DewTemp.Height = gridLen_Dis;
                                                row_Gap_Dehumidifier_Run_DewTemp.Height = gridLen_Dis;

                                                row_Thr_Switch_WBT.Height = gridLen_Dis;
                                                row_Gap_Switch_WBT.Height = gridLen_Dis;

                                                row_Chiller_Target_High_Temp.Height = gridLen_Dis;
                                                row_Gap_Chiller_Target_High_Temp.Height = gridLen_Dis;

                                                row_Chiller_Target_Low_Temp.Height = gridLen_Dis;
                                                row_Gap_Chiller_Target_Low_Temp.Height = gridLen_Dis;

                                                row_Gap_Chiller_Thr_Flow.Height = gridLen_Dis;
                                                row_Thr_Chiller_Thr_Flow.Height = gridLen_Dis;

                                                row_Gap_Chiller_Thr_Temp.Height = gridLen_Dis;
                                                row_Thr_Chiller_Thr_Temp.Height = gridLen_Dis;
                                            }

                                            if (baseB == true)
                                            {
                                                row_Thr_Switch_Dew.Height = stateSize;
                                                row_Gap_Switch_Dew.Height = stateGap;
                                            }
                                            else
                                            {
                                                row_Thr_Switch_Dew.Height = gridLen_Dis;
                                                row_Gap_Switch_Dew.Height = gridLen_Dis;
                                            }

                                            // ------

                                            row_Thr_Switch_CPST1.Height = gridLen_Dis;
                                            row_Thr_Switch_CPST2.Height = gridLen_Dis;

                                            row_Thr_Switch_EWBT.Height = gridLen_Dis;
                                            row_Thr_Switch_PumpT.Height = gridLen_Dis;
                                            row_Thr_Switch_WBT_MO.Height = gridLen_Dis;
                                            row_Thr_Switch_WBT_PA.Height = gridLen_Dis;

                                            row_Gap_Switch_CPST1.Height = gridLen_Dis;
                                            row_Gap_Switch_CPST2.Height = gridLen_Dis;

                                            row_Gap_Switch_EWBT.Height = gridLen_Dis;
                                            row_Gap_Switch_PumpT.Height = gridLen_Dis;
                                            row_Gap_Switch_WBT_MO.Height = gridLen_Dis;
                                            row_Gap_Switch_WBT_PA.Height = gridLen_Dis;
                                        }
                                    }
                                }

                                // ------

                                if (FiberLaser.IsMFMC_10K_MFSC() && FiberLaser.MB_Version_Enable(DradaVan.ModuleEnum.MainCtrlBoard, 9.00, 9.99))
                                {
                                    // IsMFMC_10K_MFSC takes no argument. Together with the 9.x
                                    // window it raises the backward maximum from 3 to 5 and moves
                                    // the delay range from 1–10 up to 100–1000.
                                    myNumericUpDown_Back.Maximum = 5;

                                    // The no-load voltage range is 0–3 on both paths. Only the
                                    // ceiling quoted in the tooltip differs, 5.0 here and 3.0
                                    // below, matching the backward maximum set just above.
                                    myNumericUpDown_Bwd_no_load_Volt.SetRange(0, 3);
                                    myNumericUpDown_Bwd_no_load_Volt.ToolTip = "0 - 3.0，回光基准电压 < 回光参考电压 <= 5.0";

                                    myNumericUpDown_Back_Delay.SetRange(100, 1000);

                                    // RedCurr is set here for every MC layout, because none of the
                                    // four branches above assign it.
                                    row_RedCurr.Height = new GridLength(38);
                                    row_Gap_RedCurr.Height = new GridLength(2);
                                }
                                else
                                {
                                    // Every other main-board combination gets the narrower limits
                                    // and hides RedCurr. On the main board, RedCurr is therefore
                                    // visible only in the 9.x MFMC case.
                                    myNumericUpDown_Back.Maximum = 3;

                                    myNumericUpDown_Bwd_no_load_Volt.SetRange(0, 3);
                                    myNumericUpDown_Bwd_no_load_Volt.ToolTip = "0 - 3.0，回光基准电压 < 回光参考电压 <= 3.0";

                                    // The two Back_Delay ranges, 1–10 and 100–1000, do not
                                    // overlap, so a delay stored under one lies outside the
                                    // other's range.
                                    myNumericUpDown_Back_Delay.SetRange(1, 10);

                                    row_RedCurr.Height = gridLen_Dis;
                                    row_Gap_RedCurr.Height = gridLen_Dis;
                                }

                                // These version-based overrides run last, so they win over the
                                // four layout branches and the block just above.
                                if (FiberLaser.dic_Version[FiberLaser.selectedMod.Value] != null)
                                {
                                    if (FiberLaser.dic_Version[FiberLaser.selectedMod.Value][2] != null)
                                    {
                                        double MB_Version = Convert.ToDouble(FiberLaser.dic_Version[FiberLaser.selectedMod.Value][2]);
                                        // From 10.01 up, or with a version string, the main-board
                                        // PD gain row replaces the combiner forward row. The
                                        // forward row is forced visible, and the forward range
                                        // narrows to 0–2.
                                        if (MB_Version >= 10.01 || FiberLaser.dic_VersionStr[FiberLaser.selectedMod.Value][2] != null)
                                        {
                                            // PD_Gain_MB is first shown here. It was cleared
                                            // before the switch, so boards below 10.01 without a
                                            // version string never show it.
                                            row_PD_Gain_MB.Height = new GridLength(38);
                                            row_Gap_PD_Gain_MB.Height = new GridLength(2);

                                            row_Ref_CombinerFord.Height = gridLen_Dis;
                                            row_Gap_CombinerFord.Height = gridLen_Dis;

                                            // Forward is shown at 38 + 2 px whichever of the four
                                            // layouts ran, since all of them hid it.
                                            row_Ref_Ford.Height = new GridLength(38);
                                            row_Gap_Ford.Height = new GridLength(2);

                                            // Example: on a 10.01 board the forward spinner is
                                            // limited to 0–2. On a 9.50 board it keeps the 0–2.5
                                            // range set before the switch.
                                            myNumericUpDown_Forward.SetRange(0, 2);
                                        }

                                        // The coupler 1/2 rows are shown for the listed version
                                        // windows, for example 6.31–6.99 and 7.04–7.99. So
                                        // 7.00–7.03 and 8.x do not qualify.
                                        if (FiberLaser.MB_Version_Enable(DradaVan.ModuleEnum.MainCtrlBoard, 6.31, 6.99) == true ||
                                            FiberLaser.MB_Version_Enable(DradaVan.ModuleEnum.MainCtrlBoard, 7.04, 7.99) == true ||
                                            FiberLaser.MB_Version_Enable(DradaVan.ModuleEnum.MainCtrlBoard, 9.00, 9.99) == true ||
                                            FiberLaser.MB_Version_Enable(DradaVan.ModuleEnum.MainCtrlBoard, 10.01, 10.99) == true
                                        )
                                        {
                                            // The row is shown only while its height is zero. The
                                            // reset at the top of the method always leaves it zero
                                            // here, so in practice this works as a "not yet shown"
                                            // guard.
                                            if (row_Thr_CouplerT_3000W.Height.Value == 0)
                                            {
                                                // The threshold and switch labels both get the 1/2
                                                // text, so the two rows read consistently.
                                                label_CouplerT_3000W.Content = "合束器温度1/2";
                                                // These rows use 36 px with a 2 px gap, not the 38
                                                // px of the surrounding main-board layout.
                                                row_Thr_CouplerT_3000W.Height = new GridLength(36);
                                                row_Gap_CouplerT_3000W.Height = new GridLength(2);

                                                label_Switch_CouplerT.Content = "合束器温度1/2报警使能";
                                                row_Thr_Switch_CouplerT.Height = new GridLength(36);
                                                row_Gap_Switch_CouplerT.Height = new GridLength(2);
                                            }
                                        }

                                        // The 9.x window is checked again here on its own, apart
                                        // from the coupler window list above, which also includes
                                        // 9.00–9.99.
                                        if (FiberLaser.MB_Version_Enable(DradaVan.ModuleEnum.MainCtrlBoard, 9.00, 9.99))
                                        {
                                            // Light-leak rows are shown only on 9.x boards, and
                                            // only if they are currently collapsed. The default
                                            // case hides them again, so switching away to a non-MC
                                            // module clears them.
                                            if (row_Ref_Light_Leak_RefVolt.Height.Value == 0)
                                            {
                                                // The Height.Value == 0 guard means that a
                                                // light-leak row which already has a height keeps
                                                // it. Only collapsed rows are opened, to 36 px.
                                                row_Ref_Light_Leak_RefVolt.Height = new GridLength(36);
                                                row_Gap_Light_Leak_RefVolt.Height = new GridLength(2);

                                                row_Ref_Light_Leak_Enable_Time.Height = new GridLength(36);
                                                row_Gap_Light_Leak_Enable_Time.Height = new GridLength(2);
                                            }

                                            // CPST is added only when the MFSC check also passes,
                                            // on top of the 9.x board condition.
                                            if (FiberLaser.IsMFMC_10K_MFSC())
                                            {
                                                // CPST was cleared in all four layouts, so on a 9.x
                                                // MFMC board this guard passes and CPST appears at
                                                // 36 + 2 px.
                                                if (row_Thr_CPST_3000W.Height.Value == 0)
                                                {
                                                    row_Thr_CPST_3000W.Height = new GridLength(36);
                                                    row_Gap_CPST_3000W.Height = new GridLength(2);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    //--------------------------------------------------------
                    default:
                        {
                            // ModName
                            row_ModName.Height = gridLen_ModName;
                            // PN ~ Info
                            {
                                // The default case covers every other module, including no
                                // selection. The ID, machine date/time, flag rows and the time
                                // picker are collapsed here.
                                GridLength rowSize1 = new GridLength(36);
                                // ID, machine date, machine time and flag are off in this case, so
                                // five header rows remain: PN, SN, Type, HardVer and MakeDate.
                                // With their gaps that is 5 × (36 + 4) = 200 px.
                                GridLength rowSize2 = new GridLength(4);

                                row_PN.Height = rowSize1;
                                row_SN.Height = rowSize1;
                                row_ID.Height = gridLen_Dis;
                                row_Type.Height = rowSize1;
                                row_HardVer.Height = rowSize1;
                                row_MakeDate.Height = rowSize1;
                                row_MachineDate.Height = gridLen_Dis;
                                row_MachineTime.Height = gridLen_Dis;
                                myTimeSpanPicker_MachineTime.Visibility = Visibility.Collapsed;

                                // The flag row is hidden only in this case. The ALL and
                                // MainCtrlBoard cases give it gridLen_Flag.
                                row_Flag.Height = gridLen_Dis;

                                row_Gap_PN.Height = rowSize2;
                                row_Gap_SN.Height = rowSize2;
                                row_Gap_ID.Height = gridLen_Dis;
                                row_Gap_Type.Height = rowSize2;
                                row_Gap_Ver.Height = rowSize2;
                                row_Gap_MakeDate.Height = rowSize2;
                                row_Gap_MachineDate.Height = gridLen_Dis;
                                row_Gap_Time.Height = gridLen_Dis;

                                // HasValue is checked because the default case can run with no
                                // module selected. The checks below then skip cleanly instead of
                                // reading the value of an empty nullable.
                                if (FiberLaser.selectedMod.HasValue && FiberLaser.IsFPGA(FiberLaser.selectedMod))
                                {
                                    row_HardVer.Height = gridLen_Dis;
                                    row_Gap_Ver.Height = gridLen_Dis;
                                }
                            }

                            // With no module selected, every module-specific row keeps its
                            // previous height. Only the header rows above change.
                            if (FiberLaser.selectedMod.HasValue)
                            {
                                if (FiberLaser.IsFPGA(FiberLaser.selectedMod))
                                {
                                    DradaVan.MFSC_3000W_Type? type;

                                    // ------- MFSC_3000W_25W

                                    type = FiberLaser.dic_MFSC_3000W[FiberLaser.selectedMod.Value];
                                    // As in the MFSC case, only the 25W sub-type of the 3000W MFSC
                                    // gets the FPGA layout. Other sub-types skip it entirely.
                                    if (type != null && type == DradaVan.MFSC_3000W_Type.MFSC_3000W_25W)
                                    {
                                        // The limits match the ALL case exactly: P24 25W gets 3600
                                        // and 30, the other 25W variants 3000 and 25.
                                        if (FiberLaser.IsFPGA_P24_25W(FiberLaser.selectedMod) == true)
                                        {
                                            myNumericUpDown_FullPwrScaling_MO.SetRange(2130, 3600);
                                            myNumericUpDown_FullPwrScaling_PA.SetRange(1600, 3600);
                                            myNumericUpDown_PumpI.SetRange(0, 30);
                                        }
                                        else
                                        {
                                            myNumericUpDown_FullPwrScaling_MO.SetRange(2130, 3000);
                                            myNumericUpDown_FullPwrScaling_PA.SetRange(1600, 3000);
                                            myNumericUpDown_PumpI.SetRange(0, 25);
                                        }

                                        // In optical-damage-test mode, the limits widen to
                                        // 0–65535, overriding the variant caps above.
                                        if (MainWindow.isOptical_Damage_Test)
                                        {
                                            myNumericUpDown_FullPwrScaling_MO.SetRange(0, (int)ushort.MaxValue);
                                            myNumericUpDown_FullPwrScaling_PA.SetRange(0, (int)ushort.MaxValue);
                                        }

                                        // IO
                                        {
                                            column_RefNo.Width = new GridLength(67.5);
                                            column_RefValue.Width = new GridLength(49.5);

                                            // Unlike the ALL-case FPGA layout (36 + 2 px), these
                                            // rows are 38 px with 8 px gaps, and the list is
                                            // shorter. Eight rows take 8 × 46 = 368 px before the
                                            // PA check.
                                            GridLength rowSize = new GridLength(38);
                                            GridLength rowGap = new GridLength(8);

                                            // Back, Back_Time, Back_Points, K and B are not shown
                                            // in this FPGA view. RedCurr is not set in this block
                                            // and is given a height separately at the end of the
                                            // case.
                                            row_Ref_Ford.Height = rowSize;
                                            row_Ref_10Percent.Height = rowSize;
                                            row_Scaling_MO.Height = rowSize;
                                            row_Scaling_PA.Height = rowSize;
                                            row_Pout_MO.Height = rowSize;
                                            row_Source_OpenDelay.Height = rowSize;
                                            row_Source_CloseDelay.Height = rowSize;
                                            row_PD_Gain.Height = rowSize;

                                            row_OuterScaling.Height = gridLen_Dis;
                                            row_Ref_OverCurr.Height = gridLen_Dis;
                                            row_Ref_CombinerFord.Height = gridLen_Dis;
                                            row_Ref_Bwd_no_load_Volt.Height = gridLen_Dis;
                                            row_Ref_Back.Height = gridLen_Dis;
                                            row_Ref_Back_Enable.Height = gridLen_Dis;
                                            row_Ref_Back_Time.Height = gridLen_Dis;
                                            row_Ref_Back_Points.Height = gridLen_Dis;
                                            row_Ref_Bwd_Lock_Count.Height = gridLen_Dis;
                                            row_Ref_Bwd_Lock_Cycle.Height = gridLen_Dis;
                                            row_InterScaling.Height = gridLen_Dis;
                                            row_K.Height = gridLen_Dis;
                                            row_B.Height = gridLen_Dis;
                                            row_PowerA.Height = gridLen_Dis;
                                            row_PowerB.Height = gridLen_Dis;
                                            row_PowerC.Height = gridLen_Dis;

                                            row_Gap_Ford.Height = rowGap;
                                            row_Gap_10Percent.Height = rowGap;
                                            row_Gap_Scaling_MO.Height = rowGap;
                                            row_Gap_Scaling_PA.Height = rowGap;
                                            row_Gap_Pout_MO.Height = rowGap;
                                            row_Gap_Source_OpenDelay.Height = rowGap;
                                            row_Gap_Source_CloseDelay.Height = rowGap;
                                            row_Gap_PD_Gain.Height = rowGap;

                                            row_Gap_OuterScaling.Height = gridLen_Dis;
                                            row_Gap_OverCurr.Height = gridLen_Dis;
                                            row_Gap_CombinerFord.Height = gridLen_Dis;
                                            row_Gap_Bwd_no_load_Volt.Height = gridLen_Dis;
                                            row_Gap_Back.Height = gridLen_Dis;
                                            row_Gap_Back_Enable.Height = gridLen_Dis;
                                            row_Gap_Back_Time.Height = gridLen_Dis;
                                            row_Gap_Back_Points.Height = gridLen_Dis;
                                            row_Gap_Bwd_Lock_Count.Height = gridLen_Dis;
                                            row_Gap_Bwd_Lock_Cycle.Height = gridLen_Dis;
                                            row_Gap_InterScaling.Height = gridLen_Dis;
                                            row_Gap_K.Height = gridLen_Dis;
                                            row_Gap_B.Height = gridLen_Dis;
                                            row_Gap_PowerA.Height = gridLen_Dis;
                                            row_Gap_PowerB.Height = gridLen_Dis;
                                            row_Gap_PowerC.Height = gridLen_Dis;

                                            // The PA over-current row depends on hardware: shown
                                            // for P24, hidden for P12, and unchanged for anything
                                            // else.
                                            if (FiberLaser.IsFPGA_P12(FiberLaser.selectedMod))
                                            {
                                                row_Ref_OverCurr_PA.Height = gridLen_Dis;
                                                row_Gap_OverCurr_PA.Height = gridLen_Dis;
                                            }
                                            else if (FiberLaser.IsFPGA_P24(FiberLaser.selectedMod))
                                            {
                                                row_Ref_OverCurr_PA.Height = rowSize;
                                                row_Gap_OverCurr_PA.Height = rowGap;
                                            }

                                            row_Ref_FPGA_Pwd_PD_Volt.Height = gridLen_Dis;
                                            row_Gap_FPGA_Pwd_PD_Volt.Height = gridLen_Dis;
                                            row_Ref_Pump_Idle_Current.Height = gridLen_Dis;
                                            row_Gap_Pump_Idle_Current.Height = gridLen_Dis;

                                            // When the MFSC check passes, the PD gain row that was
                                            // just shown is hidden again, so this must follow the
                                            // IO row assignments.
                                            if (FiberLaser.IsMFMC_10K_MFSC())
                                            {
                                                // Example: a module for which IsMFMC_10K_MFSC holds
                                                // ends this block with seven visible rows plus any
                                                // P24 PA row, because PD gain is removed.
                                                row_PD_Gain.Height = gridLen_Dis;
                                                row_Gap_PD_Gain.Height = gridLen_Dis;
                                            }
                                        }

                                        // State
                                        {
                                            GridLength rowSize = new GridLength(38);
                                            GridLength rowGap = new GridLength(8);

                                            // Pump temperature and pump current are both shown
                                            // here, as in the ALL-case FPGA layout. The QBH and
                                            // water rows are cleared further down rather than
                                            // shown.
                                            row_Thr_PumpT.Height = rowSize;
                                            row_Thr_PumpI.Height = rowSize;

                                            row_Thr_WBT.Height = rowSize;
                                            label_WBT.Content = "水冷板温度";

                                            row_Thr_OMT.Height = rowSize;
                                            label_OMT.Content = "光模块温度";

                                            row_Thr_OMH.Height = rowSize;
                                            label_OMH.Content = "光模块湿度";

                                            row_Thr_CouplerT_3000W.Height = rowSize;
                                            label_CouplerT_3000W.Content = "合束器温度";

                                            row_Thr_CPST_3000W.Height = rowSize;
                                            row_Thr_BoxT_3000W.Height = rowSize;
                                            row_Thr_BoxH_3000W.Height = rowSize;

                                            // The OWBT row and the electric-plate label depend on
                                            // the version gate. With no version entry, both keep
                                            // their previous state.
                                            if (FiberLaser.dic_Version[FiberLaser.selectedMod.Value] != null)
                                            {
                                                if (FiberLaser.dic_Version[FiberLaser.selectedMod.Value][2] != null)
                                                {
                                                    if (FiberLaser.dic_Version[FiberLaser.selectedMod.Value][2].Value >= 6.24 || FiberLaser.dic_VersionStr[FiberLaser.selectedMod.Value][2] != null)
                                                    {
                                                        label_WBT.Content = "电水冷板温度";
                                                        row_Thr_OWBT.Height = rowSize;
                                                        row_Gap_OWBT.Height = rowGap;
                                                    }
                                                    else
                                                    {
                                                        label_WBT.Content = "水冷板温度";
                                                        row_Thr_OWBT.Height = gridLen_Dis;
                                                        row_Gap_OWBT.Height = gridLen_Dis;
                                                    }
                                                }
                                            }

                                            // Water flow, water temperature and the whole QBH
                                            // group are hidden for these modules. None of them is
                                            // reopened later in this case.
                                            row_Thr_WaterFlow.Height = gridLen_Dis;
                                            row_Thr_WaterTemp.Height = gridLen_Dis;
                                            row_Thr_QBHT.Height = gridLen_Dis;
                                            row_Thr_QBHT_Enable.Height = gridLen_Dis;
                                            row_Thr_QBH_Install_Enable.Height = gridLen_Dis;
                                            row_Thr_QBHT_Lock_Count.Height = gridLen_Dis;
                                            row_Thr_QBHT_Lock_Cycle.Height = gridLen_Dis;

                                            // ------

                                            row_Gap_PumpT.Height = rowGap;
                                            row_Gap_PumpI.Height = rowGap;
                                            row_Gap_WBT.Height = rowGap;
                                            row_Gap_OMT.Height = rowGap;
                                            row_Gap_OMH.Height = rowGap;
                                            row_Gap_CouplerT_3000W.Height = rowGap;
                                            row_Gap_CPST_3000W.Height = rowGap;
                                            row_Gap_BoxT_3000W.Height = rowGap;

                                            row_Gap_WaterFlow.Height = gridLen_Dis;
                                            row_Gap_WaterTemp.Height = gridLen_Dis;
                                            row_Gap_QBHT.Height = gridLen_Dis;
                                            row_Gap_QBHT_Enable.Height = gridLen_Dis;
                                            row_Gap_QBH_Install_Enable.Height = gridLen_Dis;
                                            row_Gap_QBHT_Lock_Count.Height = gridLen_Dis;
                                            row_Gap_QBHT_Lock_Cycle.Height = gridLen_Dis;

                                            // ------

                                            row_Thr_Switch_WBT.Height = gridLen_Dis;
                                            row_Gap_Switch_WBT.Height = gridLen_Dis;

                                            row_Thr_Switch_Dew.Height = gridLen_Dis;
                                            row_Gap_Switch_Dew.Height = gridLen_Dis;

                                            // The switch-gate thresholds here are 6.17 for P12 and
                                            // 6.1 for P24, higher than the 0.17 and 0.1 used in
                                            // the MFSC case. A version string enables either.
                                            bool enable = false;

                                            if (FiberLaser.dic_Version[FiberLaser.selectedMod.Value] != null)
                                            {
                                                if (FiberLaser.dic_Version[FiberLaser.selectedMod.Value][2] != null)
                                                {
                                                    // Example: P12 at 6.15 leaves enable false, while
                                                    // P12 at 6.17 and P24 at 6.10 both set it.
                                                    double ver = Convert.ToDouble(FiberLaser.dic_Version[FiberLaser.selectedMod.Value][2]);

                                                    if (FiberLaser.IsFPGA_P12(FiberLaser.selectedMod))
                                                    {
                                                        if (ver >= 6.17 || FiberLaser.dic_VersionStr[FiberLaser.selectedMod.Value][2] != null)
                                                        {
                                                            enable = true;
                                                        }
                                                    }
                                                    else if (FiberLaser.IsFPGA_P24(FiberLaser.selectedMod))
                                                    {
                                                        if (ver >= 6.1 || FiberLaser.dic_VersionStr[FiberLaser.selectedMod.Value][2] != null)
                                                        {
                                                            enable = true;
                                                        }
                                                    }
                                                }
                                            }

                                            // Unlike the MFSC case, this branch does not show the
                                            // QBHT enable row, which stays hidden from the
                                            // assignments above.
                                            if (enable)
                                            {
                                                label_Switch_CouplerT.Content = "合束器温度报警使能";
                                                row_Thr_Switch_CouplerT.Height = rowSize;
                                                row_Thr_Switch_CPST1.Height = rowSize;
                                                row_Thr_Switch_CPST2.Height = rowSize;

                                                row_Thr_Switch_EWBT.Height = rowSize;
                                                row_Thr_Switch_PumpT.Height = rowSize;
                                                row_Thr_Switch_WBT_MO.Height = rowSize;
                                                row_Thr_Switch_WBT_PA.Height = rowSize;

                                                // ------

                                                row_Gap_Switch_CouplerT.Height = rowGap;
                                                row_Gap_Switch_CPST1.Height = rowGap;
                                                row_Gap_Switch_CPST2.Height = rowGap;

                                                row_Gap_Switch_EWBT.Height = rowGap;
                                                row_Gap_Switch_PumpT.Height = rowGap;
                                                row_Gap_Switch_WBT_MO.Height = rowGap;
                                                row_Gap_Switch_WBT_PA.Height = rowGap;
                                            }
                                            else
                                            {
                                                row_Thr_Switch_CPST1.Height = gridLen_Dis;
                                                row_Thr_Switch_CPST2.Height = gridLen_Dis;

                                                row_Thr_Switch_EWBT.Height = gridLen_Dis;
                                                row_Thr_Switch_PumpT.Height = gridLen_Dis;
                                                row_Thr_Switch_WBT_MO.Height = gridLen_Dis;
                                                row_Thr_Switch_WBT_PA.Height = gridLen_Dis;

                                                row_Gap_Switch_CPST1.Height = gridLen_Dis;
                                                row_Gap_Switch_CPST2.Height = gridLen_Dis;

                                                row_Gap_Switch_EWBT.Height = gridLen_Dis;
                                                row_Gap_Switch_PumpT.Height = gridLen_Dis;
                                                row_Gap_Switch_WBT_MO.Height = gridLen_Dis;
                                                row_Gap_Switch_WBT_PA.Height = gridLen_Dis;
                                            }

                                            // When the MFSC check passes, the coupler and CPST
                                            // rows and their switches are removed. This must come
                                            // after the enable branch so these hides win.
                                            if (FiberLaser.IsMFMC_10K_MFSC())
                                            {
                                                // Both the coupler and CPST content rows go,
                                                // together with the three switch rows tied to them.
                                                // If enable opened the switches, only EWBT, PumpT
                                                // and the MO/PA plate switches remain.
                                                row_Thr_CouplerT_3000W.Height = gridLen_Dis;
                                                row_Thr_CPST_3000W.Height = gridLen_Dis;
                                                row_Gap_CouplerT_3000W.Height = gridLen_Dis;
                                                row_Gap_CPST_3000W.Height = gridLen_Dis;

                                                row_Thr_Switch_CouplerT.Height = gridLen_Dis;
                                                row_Thr_Switch_CPST1.Height = gridLen_Dis;
                                                row_Thr_Switch_CPST2.Height = gridLen_Dis;
                                                row_Gap_Switch_CouplerT.Height = gridLen_Dis;
                                                row_Gap_Switch_CPST1.Height = gridLen_Dis;
                                                row_Gap_Switch_CPST2.Height = gridLen_Dis;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Non-FPGA modules in the default case use the reduced IO
                                    // list, with the reference column collapsed.
                                    column_RefNo.Width = gridLen_Dis;
                                    column_RefValue.Width = gridLen_80;

                                    // IO
                                    {
                                        // Four IO rows remain: over-current, forward, 10 percent
                                        // and outer scaling, each 38 + 8 px. Inner scaling, which
                                        // the ALL non-FPGA view shows, is cleared here.
                                        GridLength rowSize = new GridLength(38);
                                        GridLength rowGap = new GridLength(8);

                                        row_Ref_OverCurr.Height = rowSize;
                                        row_Ref_Ford.Height = rowSize;
                                        row_Ref_10Percent.Height = rowSize;
                                        row_OuterScaling.Height = rowSize;

                                        //------------------------------
                                        row_Ref_OverCurr_PA.Height = gridLen_Dis;
                                        row_InterScaling.Height = gridLen_Dis;
                                        row_Ref_CombinerFord.Height = gridLen_Dis;
                                        row_Ref_Bwd_no_load_Volt.Height = gridLen_Dis;
                                        row_Ref_Back.Height = gridLen_Dis;
                                        row_Ref_Back_Enable.Height = gridLen_Dis;
                                        row_Ref_Back_Time.Height = gridLen_Dis;
                                        row_Ref_Back_Points.Height = gridLen_Dis;
                                        row_Ref_Bwd_Lock_Count.Height = gridLen_Dis;
                                        row_Ref_Bwd_Lock_Cycle.Height = gridLen_Dis;
                                        row_K.Height = gridLen_Dis;
                                        row_B.Height = gridLen_Dis;
                                        row_PowerA.Height = gridLen_Dis;
                                        row_PowerB.Height = gridLen_Dis;
                                        row_PowerC.Height = gridLen_Dis;
                                        //----------
                                        row_Scaling_MO.Height = gridLen_Dis;
                                        row_Scaling_PA.Height = gridLen_Dis;
                                        row_Pout_MO.Height = gridLen_Dis;
                                        row_Source_OpenDelay.Height = gridLen_Dis;
                                        row_Source_CloseDelay.Height = gridLen_Dis;
                                        row_PD_Gain.Height = gridLen_Dis;
                                        //---------------------------------
                                        row_Gap_OverCurr.Height = rowGap;
                                        row_Gap_Ford.Height = rowGap;
                                        row_Gap_10Percent.Height = rowGap;
                                        row_Gap_OuterScaling.Height = rowGap;

                                        //---------------------------------
                                        row_Gap_OverCurr_PA.Height = gridLen_Dis;
                                        row_Gap_InterScaling.Height = gridLen_Dis;
                                        row_Gap_CombinerFord.Height = gridLen_Dis;
                                        row_Gap_Bwd_no_load_Volt.Height = gridLen_Dis;
                                        row_Gap_Back.Height = gridLen_Dis;
                                        row_Gap_Back_Enable.Height = gridLen_Dis;
                                        row_Gap_Back_Time.Height = gridLen_Dis;
                                        row_Gap_Back_Points.Height = gridLen_Dis;
                                        row_Gap_Bwd_Lock_Count.Height = gridLen_Dis;
                                        row_Gap_Bwd_Lock_Cycle.Height = gridLen_Dis;
                                        row_Gap_K.Height = gridLen_Dis;
                                        row_Gap_B.Height = gridLen_Dis;
                                        row_Gap_PowerA.Height = gridLen_Dis;
                                        row_Gap_PowerB.Height = gridLen_Dis;
                                        row_Gap_PowerC.Height = gridLen_Dis;
                                        //-----
                                        row_Gap_Scaling_MO.Height = gridLen_Dis;
                                        row_Gap_Scaling_PA.Height = gridLen_Dis;
                                        row_Gap_Pout_MO.Height = gridLen_Dis;
                                        row_Gap_Source_OpenDelay.Height = gridLen_Dis;
                                        row_Gap_Source_CloseDelay.Height = gridLen_Dis;
                                        row_Gap_PD_Gain.Height = gridLen_Dis;
                                        //--------------
                                        row_Ref_FPGA_Pwd_PD_Volt.Height = gridLen_Dis;
                                        row_Gap_FPGA_Pwd_PD_Volt.Height = gridLen_Dis;
                                        row_Ref_Pump_Idle_Current.Height = gridLen_Dis;
                                        row_Gap_Pump_Idle_Current.Height = gridLen_Dis;
                                    }

                                    // State
                                    {
                                        GridLength rowSize = new GridLength(38);
                                        GridLength rowGap = new GridLength(8);

                                        // Pump temperature is shown by default and may be removed
                                        // by the version-6 step below. QBHT starts hidden on this
                                        // path, unlike in the ALL non-FPGA view.
                                        row_Thr_PumpT.Height = rowSize;

                                        row_Thr_WBT.Height = rowSize;
                                        label_WBT.Content = "水冷板温度";

                                        row_Thr_OMT.Height = rowSize;
                                        label_OMT.Content = "光模块温度";

                                        row_Thr_OMH.Height = rowSize;
                                        label_OMH.Content = "光模块湿度";

                                        row_Thr_PumpI.Height = gridLen_Dis;
                                        row_Thr_OWBT.Height = gridLen_Dis;
                                        row_Thr_QBHT.Height = gridLen_Dis;
                                        row_Thr_QBHT_Enable.Height = gridLen_Dis;
                                        row_Thr_QBH_Install_Enable.Height = gridLen_Dis;
                                        row_Thr_QBHT_Lock_Count.Height = gridLen_Dis;
                                        row_Thr_QBHT_Lock_Cycle.Height = gridLen_Dis;
                                        row_Thr_WaterFlow.Height = gridLen_Dis;
                                        row_Thr_WaterTemp.Height = gridLen_Dis;
                                        row_Thr_CPST_3000W.Height = gridLen_Dis;
                                        row_Thr_BoxT_3000W.Height = gridLen_Dis;
                                        row_Thr_BoxH_3000W.Height = gridLen_Dis;

                                        // ------

                                        row_Gap_PumpT.Height = rowGap;
                                        row_Gap_WBT.Height = rowGap;
                                        row_Gap_OMT.Height = rowGap;
                                        row_Gap_OMH.Height = rowGap;

                                        row_Gap_PumpI.Height = gridLen_Dis;
                                        row_Gap_OWBT.Height = gridLen_Dis;
                                        row_Gap_QBHT.Height = gridLen_Dis;
                                        row_Gap_QBHT_Enable.Height = gridLen_Dis;
                                        row_Gap_QBH_Install_Enable.Height = gridLen_Dis;
                                        row_Gap_QBHT_Lock_Count.Height = gridLen_Dis;
                                        row_Gap_QBHT_Lock_Cycle.Height = gridLen_Dis;
                                        row_Gap_WaterFlow.Height = gridLen_Dis;
                                        row_Gap_WaterTemp.Height = gridLen_Dis;
                                        row_Gap_CPST_3000W.Height = gridLen_Dis;
                                        row_Gap_BoxT_3000W.Height = gridLen_Dis;

                                        if (FiberLaser.dic_Version[FiberLaser.selectedMod.Value] != null)
                                        {
                                            if (FiberLaser.dic_Version[FiberLaser.selectedMod.Value][2] != null)
                                            {
                                                // Unlike the ALL non-FPGA view there is no 7.01 or
                                                // 7.03 step here, so OWBT and WaterTemp stay hidden
                                                // on this path.
                                                double ver = Convert.ToDouble(FiberLaser.dic_Version[FiberLaser.selectedMod.Value][2]);

                                                // The same version rules as the non-FPGA MFSC layout
                                                // apply: pump and QBH rows go from 6 up, and the
                                                // optical-plate relabel applies for 6.04–6.06 or 7
                                                // and above.
                                                if (ver >= 6 || FiberLaser.dic_VersionStr[FiberLaser.selectedMod.Value][2] != null)
                                                {
                                                    // QBHT was already hidden on this path, so when the
                                                    // step fires only the pump pair actually changes.
                                                    row_Thr_PumpT.Height = gridLen_Dis;
                                                    row_Thr_QBHT.Height = gridLen_Dis;
                                                    row_Gap_PumpT.Height = gridLen_Dis;
                                                    row_Gap_QBHT.Height = gridLen_Dis;

                                                    if ((ver >= 6.04 && ver <= 6.06) || ver >= 7 || FiberLaser.dic_VersionStr[FiberLaser.selectedMod.Value][2] != null)
                                                    {
                                                        label_WBT.Content = "光水冷板温度";
                                                    }
                                                }
                                            }
                                        }

                                        // ------

                                        row_Thr_Switch_CPST1.Height = gridLen_Dis;
                                        row_Thr_Switch_CPST2.Height = gridLen_Dis;
                                        row_Thr_Switch_EWBT.Height = gridLen_Dis;
                                        row_Thr_Switch_PumpT.Height = gridLen_Dis;
                                        row_Thr_Switch_WBT.Height = gridLen_Dis;
                                        row_Thr_Switch_WBT_MO.Height = gridLen_Dis;
                                        row_Thr_Switch_WBT_PA.Height = gridLen_Dis;
                                        row_Thr_Switch_Dew.Height = gridLen_Dis;

                                        row_Gap_Switch_Dew.Height = gridLen_Dis;
                                        row_Gap_Switch_CPST1.Height = gridLen_Dis;
                                        row_Gap_Switch_CPST2.Height = gridLen_Dis;
                                        row_Gap_Switch_EWBT.Height = gridLen_Dis;
                                        row_Gap_Switch_PumpT.Height = gridLen_Dis;
                                        row_Gap_Switch_WBT.Height = gridLen_Dis;
                                        row_Gap_Switch_WBT_MO.Height = gridLen_Dis;
                                        row_Gap_Switch_WBT_PA.Height = gridLen_Dis;
                                    }
                                }

                                // ------

                                row_Air_Temp.Height = gridLen_Dis;
                                // These twelve assignments run for FPGA and non-FPGA modules
                                // alike. They also run when the FPGA 3000W sub-type check failed,
                                // because they sit after the if/else.
                                row_Gap_Air_Temp.Height = gridLen_Dis;
                                row_Air_Humi.Height = gridLen_Dis;
                                row_Gap_Air_Humi.Height = gridLen_Dis;

                                row_Dehumidifier_Run_DewTemp.Height = gridLen_Dis;
                                row_Gap_Dehumidifier_Run_DewTemp.Height = gridLen_Dis;

                                row_Chiller_Target_High_Temp.Height = gridLen_Dis;
                                row_Gap_Chiller_Target_High_Temp.Height = gridLen_Dis;

                                row_Chiller_Target_Low_Temp.Height = gridLen_Dis;
                                row_Gap_Chiller_Target_Low_Temp.Height = gridLen_Dis;

                                row_Gap_Chiller_Thr_Flow.Height = gridLen_Dis;
                                row_Thr_Chiller_Thr_Flow.Height = gridLen_Dis;

                                row_Gap_Chiller_Thr_Temp.Height = gridLen_Dis;
                                row_Thr_Chiller_Thr_Temp.Height = gridLen_Dis;

                                // The no-load backward voltage range matches the MFSC case
                                // (0–4.5), replacing any MC limits left over from a previous
                                // selection.
                                myNumericUpDown_Bwd_no_load_Volt.SetRange(0, 4.5);
                                myNumericUpDown_Bwd_no_load_Volt.ToolTip = "0 - 4.5，回光基准电压 < 回光参考电压 <= 4.5";

                                // RedCurr is always visible here, so switching from an MC layout
                                // that hid it restores the row.
                                row_RedCurr.Height = new GridLength(38);
                                // The gap is 8 px here, while the MainCtrlBoard 9.x block gives
                                // RedCurr a 2 px gap.
                                row_Gap_RedCurr.Height = new GridLength(8);

                                // Light-leak rows are hidden so the 9.x MC rows do not carry over
                                // to other modules.
                                row_Ref_Light_Leak_RefVolt.Height = gridLen_Dis;
                                row_Gap_Light_Leak_RefVolt.Height = gridLen_Dis;
                                row_Ref_Light_Leak_Enable_Time.Height = gridLen_Dis;
                                row_Gap_Light_Leak_Enable_Time.Height = gridLen_Dis;
                            }
                        }
                        break;
                        //--------------------------------------------------------

                }
            }

            // ------

            Refresh_Enable_BaseInfo(false);
            // This runs for both similar and non-similar types, after the base-info enable state
            // has been refreshed, so edits are restored against the final layout.
            RecoverEdit();
        }
    }
}
