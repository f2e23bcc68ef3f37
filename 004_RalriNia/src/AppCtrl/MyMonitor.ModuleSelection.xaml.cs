/*
 * Rebuilds the MyMonitor status panels whenever the selected module changes, by swapping whole
 * grids between visible and hidden and by setting row heights, column widths, LED sizes, fonts and
 * margins. FiberLaser_SelectedModChanged reads shared state: FiberLaser.selectedMod, the
 * per-module dictionaries indexed by its value, and the MainWindow language, dual-wave and
 * abridged flags. A switch picks the ALL, MainCtrlBoard or default family. Nested tests on module
 * type, P24, S, PN20, 10K, G4 flag and firmware version then pick the exact layout. Many branches
 * set only the elements they use, so the screen also depends on earlier calls.
 */
using DradaVan;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using static DradaVan.DradaVan;

namespace RalriNia.AppCtrl
{
    using DradaVan = global::DradaVan.DradaVan;

    /// <summary>
    /// MyMonitor.xaml 的交互逻辑
    /// </summary>
    public partial class MyMonitor : UserControl
    {
        #region FiberLaser
        /// <summary>
        /// Rebuilds the status panel for the selected module. The layout is rebuilt only when
        /// similarType is false. The version and alarm refresh at the end runs on every call, so a
        /// switch between modules of the same family still updates those details without reflowing
        /// the grids.
        /// </summary>
        private void FiberLaser_SelectedModChanged(bool similarType)
        {
            // Both switch arrays are replaced on every call, so no switch state from the previous
            // module survives. That is 24 entries for pumps and 12 for modules.
            second_PumpSwitch = new bool[24];
            // Both arrays are replaced rather than cleared in place. Any code that kept a
            // reference to the previous arrays still sees the old switch values, so anything
            // reading switch state has to read these two fields again after this call.
            second_ModSwitch = new bool[12];

            // When similarType is true, every row height, size and visibility set by the previous
            // call stays exactly as it was.
            if (similarType == false)
            {
                // The switch tests the nullable selectedMod itself. A null selection matches
                // neither the ALL label nor the MainCtrlBoard label and lands in the default case,
                // which guards all of its module-specific work with its own null check.
                switch (FiberLaser.selectedMod)
                {
                    // Single-module family. It hides the main column and row grids and shows the
                    // single-module grid instead.
                    case ModuleEnum.ALL:
                        //Adapt
                        grid_Main_Column.Visibility = Visibility.Hidden;
                        // This case never touches the power-run, red, emergency-stop, lock and
                        // expiry LEDs, so they keep the visibility that the last MainCtrlBoard or
                        // default call gave them. Hidden, unlike Collapsed, keeps each hidden
                        // grid's layout space.
                        grid_Main_Row.Visibility = Visibility.Hidden;
                        grid_MainCtrl.Visibility = Visibility.Hidden;
                        // grid_Single is the panel that all the row, column and LED settings below
                        // act on. The MainCtrlBoard case hides it and works on grid_MB_PD and
                        // row_RedCurr instead.
                        grid_Single.Visibility = Visibility.Visible;

                        // In this family all four info fields use the enabled brushes. MainCtrlBoard
                        // greys out only the ID, and the default case greys out all four.
                        lb_ID.Foreground = brush_Black;
                        // brush_Fg with brush_Border_En is the enabled text-and-border pair. The
                        // disabled look used by the other cases swaps both for brush_Gainsboro and
                        // switches the label to brush_Border_DisEn.
                        txt_ID.Foreground = brush_Fg;
                        txt_ID.BorderBrush = brush_Border_En;
                        lb_Expiration_Date.Foreground = brush_Black;
                        txt_Expiration_Date.Foreground = brush_Fg;
                        txt_Expiration_Date.BorderBrush = brush_Border_En;
                        lb_Machine_Date.Foreground = brush_Black;
                        txt_Machine_Date.Foreground = brush_Fg;
                        txt_Machine_Date.BorderBrush = brush_Border_En;
                        lb_Machine_Time.Foreground = brush_Black;
                        txt_Machine_Time.Foreground = brush_Fg;
                        txt_Machine_Time.BorderBrush = brush_Border_En;

                        // This overload receives the nullable selectedMod directly, while the
                        // branches below read selectedMod.Value. This case is reached only with a
                        // matching non-null value.
                        if (FiberLaser.IsFPGA(FiberLaser.selectedMod))
                        {
                            //Painting
                            row_PumpT_LED.Height = new GridLength(0);
                            // Both pump-temperature rows are collapsed for every FPGA module
                            // before the type is read. They therefore stay at 0 even when the type
                            // matches none of the three branches below.
                            row_PumpT_Value.Height = new GridLength(0);

                            // t is nullable. If it matches none of the three types below, none of
                            // the row heights in this block are touched, and the values from the
                            // previous module stay.
                            MFSC_3000W_Type? t = FiberLaser.dic_MFSC_3000W[FiberLaser.selectedMod.Value];
                            // Comparing a nullable enum with == gives false when it is null, so a
                            // null entry falls past all three tests. The lookup above sits outside
                            // any try/catch. If it throws, the method ends before the version and
                            // alarm refreshes and before the P24 grid swap.
                            if (t == MFSC_3000W_Type.MFSC_3000W_C)
                            {
                                // The C type hides both the first pump border and the dual-wave
                                // tip grid whatever MainWindow.isDualWave says. Only the D and
                                // 6000W C branches consult that flag.
                                border_3000C_Pump_First.Visibility = Visibility.Hidden;
                                grid_3000W_Dw_Tip.Visibility = Visibility.Hidden;

                                // The P24 variant shows the MO pump border. The plain C type hides
                                // it.
                                if (FiberLaser.IsFPGA_P24(FiberLaser.selectedMod.Value))
                                {
                                    // For the C type the MO pump border depends on P24 alone. The
                                    // S test that the D branch applies to P24 modules is not made
                                    // here, so an S module of this type still shows the border.
                                    border_6000_Pump_MO.Visibility = Visibility.Visible;
                                }
                                else
                                {
                                    border_6000_Pump_MO.Visibility = Visibility.Hidden;
                                }

                                // Red current, forward, back and water flow rows at 30 each take 4
                                // × 30 = 120, and all eight PD rows are collapsed.
                                double height_1_3 = 30;
                                // This branch does not set grid_PD_Single's height or margin. If a
                                // D layout ran before, the grid stays 265 high at top 130, and
                                // these four 30-high rows fill 120 of it.
                                row_RedCurr_Single.Height = new GridLength(height_1_3);
                                row_Ford_Single.Height = new GridLength(height_1_3);
                                row_Back_Single.Height = new GridLength(height_1_3);
                                row_WaterFlow_Single.Height = new GridLength(height_1_3);

                                // Collapsing all eight PD rows to 0 gives their cells no height.
                                // The controls inside keep their own Visibility, which this branch
                                // does not change.
                                row_PD1_Single.Height = new GridLength(0);
                                row_PD2_Single.Height = new GridLength(0);
                                row_PD3_Single.Height = new GridLength(0);
                                row_PD4_Single.Height = new GridLength(0);
                                row_PD5_Single.Height = new GridLength(0);
                                row_PD6_Single.Height = new GridLength(0);
                                row_PD7_Single.Height = new GridLength(0);
                                row_PD8_Single.Height = new GridLength(0);

                                // Only the nine indicators whose rows stay open below are resized.
                                // OWBT, BoxT, BoxH, the CPST pair, WBT_First/Second and
                                // PumpT_Second keep their earlier sizes because their rows are
                                // collapsed.
                                double ledsize = 16;
                                myLED_QBHT_Single.LED_Size = ledsize;
                                myLED_EWBT_Single.LED_Size = ledsize;
                                myLED_OMT_Single.LED_Size = ledsize;
                                myLED_OMH_Single.LED_Size = ledsize;
                                myLED_CombinerT_Single.LED_Size = ledsize;
                                myLED_WBT_Inlet.LED_Size = ledsize;
                                myLED_WBT_Outlet.LED_Size = ledsize;
                                myLED_SeedWBT_Inlet.LED_Size = ledsize;
                                myLED_SeedWBT_Outlet.LED_Size = ledsize;

                                // 16 LED plus 2 + 2 margin gives 20, which equals the row height
                                // set below, so each LED exactly fills its row.
                                Thickness led_Thickness = new Thickness(0, 2, 0, 2);
                                myLED_QBHT_Single.Margin = led_Thickness;
                                myLED_EWBT_Single.Margin = led_Thickness;
                                myLED_OMT_Single.Margin = led_Thickness;
                                myLED_OMH_Single.Margin = led_Thickness;
                                myLED_CombinerT_Single.Margin = led_Thickness;
                                myLED_WBT_Inlet.Margin = led_Thickness;
                                myLED_WBT_Outlet.Margin = led_Thickness;
                                myLED_SeedWBT_Inlet.Margin = led_Thickness;
                                myLED_SeedWBT_Outlet.Margin = led_Thickness;

                                // Font 14 goes with the 20-high rows. The 17-high layouts use
                                // 11.5, and the 25-high abridged S layout uses 12.5. Each branch
                                // sets the font of every label whose row it leaves open, so a
                                // label in an open row never keeps a size meant for another row
                                // height.
                                double fsize = 14;
                                lb_QBHT_Single.FontSize = fsize;
                                lb_EWBT_Single.FontSize = fsize;
                                lb_OMT_Single.FontSize = fsize;
                                lb_OMH_Single.FontSize = fsize;
                                lb_CombinerT_Single.FontSize = fsize;
                                lb_WBT_Inlet.FontSize = fsize;
                                lb_WBT_Outlet.FontSize = fsize;
                                lb_SeedWBT_Inlet.FontSize = fsize;
                                lb_SeedWBT_Outlet.FontSize = fsize;

                                // The two widths are language-dependent because English labels
                                // need a wider LED column: 200 against 175 here.
                                grid_TempHumi_Single.Height = 200;
                                // Every temperature/humidity layout keeps the left offset at 715.
                                // It varies only the height (120, 200 or 220) and the top offset
                                // (124 to 185), so the position is reset on each rebuild rather
                                // than inherited from the previous module.
                                grid_TempHumi_Single.Margin = new Thickness(715, 140, 0, 0);
                                // MainWindow.isEnglish is read only here, when the layout is
                                // built. A later language switch does not widen or narrow the LED
                                // column until this method runs again with similarType false.
                                if (MainWindow.isEnglish)
                                {
                                    column_TH_LED.Width = new GridLength(200);
                                }
                                else
                                {
                                    column_TH_LED.Width = new GridLength(175);
                                }

                                // Nine visible rows × 20 = 180, which fits inside the 200-high
                                // temperature/humidity grid. OWBT is the only collapsed row in
                                // this list.
                                double height = 20;
                                // Each visible row gets a fresh GridLength of 20. Adding a row to
                                // this list means adding 20 to the 180 total, which must stay
                                // within the 200-high grid or the last rows will not fit.
                                row_QBHT_Single.Height = new GridLength(height);
                                row_EWBT_Single.Height = new GridLength(height);
                                row_OWBT_Single.Height = new GridLength(0);
                                row_OMT_Single.Height = new GridLength(height);
                                row_OMH_Single.Height = new GridLength(height);
                                row_CombinerT_Single.Height = new GridLength(height);
                                row_WBT_Inlet.Height = new GridLength(height);
                                row_WBT_Outlet.Height = new GridLength(height);
                                row_SeedWBT_Inlet.Height = new GridLength(height);
                                row_SeedWBT_Outlet.Height = new GridLength(height);

                                //Grid_TempHumi
                                row_BoxT.Height = new GridLength(0);
                                // With every second-block row at 0, the C type shows no box, CPST,
                                // second WBT or second pump readings, even though those controls
                                // still exist in the grid.
                                row_BoxH.Height = new GridLength(0);
                                row_CPST1.Height = new GridLength(0);
                                row_CPST2.Height = new GridLength(0);
                                row_WBT_First.Height = new GridLength(0);
                                row_WBT_Second.Height = new GridLength(0);
                                row_PumpT_Second.Height = new GridLength(0);
                            }
                            else if (t == MFSC_3000W_Type.MFSC_3000W_D || t == MFSC_3000W_Type.MFSC_V2)
                            {
                                // MFSC_V2 (any FPGA module) is polled for the values of this layout.
                                // In the P24 variant of the D type, the S version hides the MO
                                // pump border and the others show it.
                                if (FiberLaser.IsFPGA_P24(FiberLaser.selectedMod.Value))
                                {
                                    // IsFPGA_P24 takes selectedMod.Value, while IsFPGA_S two lines
                                    // down takes the nullable selectedMod. Both are reached only
                                    // with a non-null selection, because this block sits under the
                                    // FPGA test.
                                    border_3000C_Pump_First.Visibility = Visibility.Hidden;
                                    grid_3000W_Dw_Tip.Visibility = Visibility.Hidden;

                                    if (FiberLaser.IsFPGA_S(FiberLaser.selectedMod))
                                    {
                                        border_6000_Pump_MO.Visibility = Visibility.Hidden;
                                    }
                                    else
                                    {
                                        border_6000_Pump_MO.Visibility = Visibility.Visible;
                                    }
                                }
                                else
                                {
                                    // In dual-wave mode the tip grid takes the place of the first
                                    // pump border. The two are always set opposite to each other
                                    // here.
                                    if (MainWindow.isDualWave)
                                    {
                                        // In dual-wave mode the tip grid takes the first pump
                                        // border's place. For non-P24 modules the MO border is
                                        // hidden in both modes, so only P24 modules can show it in
                                        // this branch.
                                        border_3000C_Pump_First.Visibility = Visibility.Hidden;
                                        grid_3000W_Dw_Tip.Visibility = Visibility.Visible;
                                    }
                                    else
                                    {
                                        border_3000C_Pump_First.Visibility = Visibility.Visible;
                                        grid_3000W_Dw_Tip.Visibility = Visibility.Hidden;
                                    }

                                    border_6000_Pump_MO.Visibility = Visibility.Hidden;
                                }

                                // Red current, eight PD rows and water flow at 19 each give 10 ×
                                // 19 = 190, which fits in the 265-high PD grid. Forward and back
                                // are collapsed to make room.
                                grid_PD_Single.Height = 265;
                                // Top 130 pairs with the 265 height. The default case's 30-row
                                // layouts move the grid to top 185 or 200, but no branch in this
                                // method gives it any height other than 265.
                                grid_PD_Single.Margin = new Thickness(414, 130, 0, 0);

                                // One GridLength of 19 is copied into ten rows. Because GridLength
                                // is a struct, a later assignment to any one of these rows does
                                // not change the others.
                                GridLength g_height = new GridLength(19);
                                row_RedCurr_Single.Height = g_height;
                                row_PD1_Single.Height = g_height;
                                row_PD2_Single.Height = g_height;
                                row_PD3_Single.Height = g_height;
                                row_PD4_Single.Height = g_height;
                                row_PD5_Single.Height = g_height;
                                row_PD6_Single.Height = g_height;
                                row_PD7_Single.Height = g_height;
                                row_PD8_Single.Height = g_height;
                                row_WaterFlow_Single.Height = g_height;
                                row_Ford_Single.Height = new GridLength(0);
                                row_Back_Single.Height = new GridLength(0);

                                // 15 LED plus 1 + 1 margin gives 17, inside the 19 row.
                                Thickness led_Margin = new Thickness(0, 1, 0, 1);
                                // Only the red current and water flow indicators are resized here.
                                // The indicators inside the PD rows keep whatever size and margin
                                // they already have.
                                myLED_RedCurr_Single.Margin = led_Margin;
                                myLED_WaterFlow_Single.Margin = led_Margin;

                                double ledsize = 15;
                                myLED_RedCurr_Single.LED_Size = ledsize;
                                myLED_WaterFlow_Single.LED_Size = ledsize;

                                // A 1-pixel bottom margin lifts both text boxes inside the 19-high
                                // rows. The default case's 30-row layouts set it back to 0, but
                                // the 30-row layouts of this ALL case leave it unchanged.
                                Thickness txt_Margin = new Thickness(0, 0, 0, 1);
                                txt_Red_Single.Margin = txt_Margin;
                                txt_WaterFlow_Single.Margin = txt_Margin;

                                // The 11.5 font and the negative top label margin below keep the
                                // text inside the 19-high rows.
                                double txt_FontSize = 11.5;
                                txt_Red_Single.FontSize = txt_FontSize;
                                txt_WaterFlow_Single.FontSize = txt_FontSize;
                                lb_Red_Single.FontSize = txt_FontSize;
                                lb_WaterFlow_Single.FontSize = txt_FontSize;

                                // A top margin of -3 pulls both labels up by 3 pixels. The default
                                // case's 30-row layouts restore the top to 0, while the ALL case's
                                // own 30-row layouts keep -3 if this branch ran first.
                                Thickness lb_Margin = new Thickness(5, -3, 0, 0);
                                lb_Red_Single.Margin = lb_Margin;
                                lb_WaterFlow_Single.Margin = lb_Margin;

                                // The water flow underline is shown only for PN20 modules. Its
                                // negative top margin lifts it toward the compressed text row.
                                if(FiberLaser.IsPN20(FiberLaser.selectedMod.Value))
                                {
                                    // Only the D branch of the ALL case sets the underline's
                                    // visibility. The default case changes only its margin, so
                                    // whatever this branch chose carries over to every later
                                    // layout until this branch runs again.
                                    txt_WaterFlow_Single_Line.Visibility = Visibility.Visible;
                                    txt_WaterFlow_Single_Line.Margin = new Thickness(0, -5, 0, 0);
                                }
                                else
                                {
                                    txt_WaterFlow_Single_Line.Visibility = Visibility.Hidden;
                                }

                                // Abridged S layout: seven larger rows replace the full
                                // temperature list.
                                if (FiberLaser.IsFPGA_S(FiberLaser.selectedMod)
                                    && MainWindow.isS_Abridged)
                                {
                                    // Seven indicators are sized for the abridged rows.
                                    // WBT_Second, CombinerT, CPST and the inlet/outlet indicators
                                    // are left alone because their rows are collapsed below.
                                    double mainsize = 15;
                                    myLED_BoxT.LED_Size = mainsize;
                                    myLED_BoxH.LED_Size = mainsize;
                                    myLED_OMT_Single.LED_Size = mainsize;
                                    myLED_OMH_Single.LED_Size = mainsize;
                                    myLED_EWBT_Single.LED_Size = mainsize;
                                    myLED_WBT_First.LED_Size = mainsize;
                                    myLED_QBHT_Single.LED_Size = mainsize;

                                    // 15 LED plus 3 + 3 margin gives 21, inside the 25 rows set
                                    // below.
                                    Thickness led_Thickness = new Thickness(0, 3, 0, 3);
                                    myLED_BoxT.Margin = led_Thickness;
                                    myLED_BoxH.Margin = led_Thickness;
                                    myLED_OMT_Single.Margin = led_Thickness;
                                    myLED_OMH_Single.Margin = led_Thickness;
                                    myLED_EWBT_Single.Margin = led_Thickness;
                                    myLED_WBT_First.Margin = led_Thickness;
                                    myLED_QBHT_Single.Margin = led_Thickness;

                                    // Font 12.5 sits between the 11.5 of the dense 17-high layout
                                    // and the 14 of the 20-high layouts. It matches the 25-high
                                    // rows used here.
                                    double fsize = 12.5;
                                    lb_BoxT.FontSize = fsize;
                                    lb_BoxH.FontSize = fsize;
                                    lb_OMT_Single.FontSize = fsize;
                                    lb_OMH_Single.FontSize = fsize;
                                    lb_EWBT_Single.FontSize = fsize;
                                    lb_WBT_First.FontSize = fsize;
                                    lb_QBHT_Single.FontSize = fsize;

                                    // The abridged grid is 220 high at top 145, against top 124
                                    // for the full D layout. The seven rows of 25 therefore start
                                    // 21 pixels lower on screen.
                                    grid_TempHumi_Single.Height = 220;
                                    grid_TempHumi_Single.Margin = new Thickness(715, 145, 0, 0);
                                    if (MainWindow.isEnglish)
                                    {
                                        column_TH_LED.Width = new GridLength(160);
                                    }
                                    else
                                    {
                                        column_TH_LED.Width = new GridLength(140);
                                    }
                                    // OWBT and all four inlet/outlet rows are collapsed before the
                                    // seven visible rows are sized. None of the 20-high rows that
                                    // a C-type layout may have opened survive into this one.
                                    row_OWBT_Single.Height = new GridLength(0);
                                    row_WBT_Inlet.Height = new GridLength(0);
                                    row_WBT_Outlet.Height = new GridLength(0);
                                    row_SeedWBT_Inlet.Height = new GridLength(0);
                                    row_SeedWBT_Outlet.Height = new GridLength(0);

                                    // Seven visible rows × 25 = 175 in the 220-high grid.
                                    // Inlet/outlet, seed, CPST, second WBT, second pump and
                                    // combiner rows are all 0.
                                    double height2 = 25;
                                    // BoxT and BoxH lead the list at 25. Unlike the full D layout,
                                    // this one opens only WBT_First of the two WBT rows.
                                    row_BoxT.Height = new GridLength(height2);
                                    row_BoxH.Height = new GridLength(height2);
                                    row_OMT_Single.Height = new GridLength(height2);
                                    row_OMH_Single.Height = new GridLength(height2);
                                    row_EWBT_Single.Height = new GridLength(height2);
                                    row_WBT_First.Height = new GridLength(height2);
                                    row_WBT_Second.Height = new GridLength(0);
                                    row_QBHT_Single.Height = new GridLength(height2);

                                    // Indexed by selectedMod.Value, so the dictionary must hold an
                                    // entry for every module that reaches this branch.
                                    TypeEnum? machineType = FiberLaser.dic_MachineType[FiberLaser.selectedMod.Value];
                                    // DradaVan here resolves through the alias at the top of the
                                    // namespace to global::DradaVan.DradaVan, which is the class,
                                    // not the namespace of the same name. The machine type is
                                    // nullable and is passed on as is.
                                    if(DradaVan.IsG3_35W_C2(machineType))
                                    {//猛牛的合束器温度就是QBHT
                                        // These two elements are only ever hidden in this method.
                                        // Nothing here makes them visible again for a later
                                        // module.
                                        bar_QBHT_Single.Visibility = Visibility.Hidden;
                                        lb_QBHT_Single.Visibility = Visibility.Hidden;
                                    }

                                    // These four rows are already collapsed by the full list above
                                    // or by earlier layouts. Setting them again guarantees they
                                    // are 0 whichever layout ran before.
                                    row_PumpT_Second.Height = new GridLength(0);
                                    row_CombinerT_Single.Height = new GridLength(0);
                                    row_CPST1.Height = new GridLength(0);
                                    row_CPST2.Height = new GridLength(0);
                                }
                                else
                                {
                                    // Full D layout. Every indicator gets 15 plus 1 + 1 margin =
                                    // 17, matching the 17 row height below.
                                    double mainsize = 15;
                                    // Twelve indicators, one per open row, share size 15. OWBT and
                                    // the inlet/outlet indicators keep their earlier sizes because
                                    // their rows are collapsed.
                                    myLED_QBHT_Single.LED_Size = mainsize;
                                    myLED_EWBT_Single.LED_Size = mainsize;
                                    myLED_OMT_Single.LED_Size = mainsize;
                                    myLED_OMH_Single.LED_Size = mainsize;
                                    myLED_CombinerT_Single.LED_Size = mainsize;
                                    myLED_BoxT.LED_Size = mainsize;
                                    myLED_BoxH.LED_Size = mainsize;
                                    myLED_CPST1.LED_Size = mainsize;
                                    myLED_CPST2.LED_Size = mainsize;
                                    myLED_WBT_First.LED_Size = mainsize;
                                    myLED_WBT_Second.LED_Size = mainsize;
                                    myLED_PumpT_Second.LED_Size = mainsize;

                                    Thickness led_Thickness = new Thickness(0, 1, 0, 1);
                                    myLED_QBHT_Single.Margin = led_Thickness;
                                    myLED_EWBT_Single.Margin = led_Thickness;
                                    myLED_OMT_Single.Margin = led_Thickness;
                                    myLED_OMH_Single.Margin = led_Thickness;
                                    myLED_CombinerT_Single.Margin = led_Thickness;
                                    myLED_BoxT.Margin = led_Thickness;
                                    myLED_BoxH.Margin = led_Thickness;
                                    myLED_CPST1.Margin = led_Thickness;
                                    myLED_CPST2.Margin = led_Thickness;
                                    myLED_WBT_First.Margin = led_Thickness;
                                    myLED_WBT_Second.Margin = led_Thickness;
                                    myLED_PumpT_Second.Margin = led_Thickness;

                                    // Font 11.5 is shared by all twelve labels so each one fits
                                    // its 17-high row together with a 17-high indicator.
                                    double fsize = 11.5;
                                    lb_QBHT_Single.FontSize = fsize;
                                    lb_EWBT_Single.FontSize = fsize;
                                    lb_OMT_Single.FontSize = fsize;
                                    lb_OMH_Single.FontSize = fsize;
                                    lb_CombinerT_Single.FontSize = fsize;
                                    lb_BoxT.FontSize = fsize;
                                    lb_BoxH.FontSize = fsize;
                                    lb_CPST1.FontSize = fsize;
                                    lb_CPST2.FontSize = fsize;
                                    lb_WBT_First.FontSize = fsize;
                                    lb_WBT_Second.FontSize = fsize;
                                    lb_PumpT_Second.FontSize = fsize;

                                    // Top 124 is the smallest top offset that any layout gives
                                    // this grid. The full D list, at twelve rows, is the longest
                                    // in the ALL case.
                                    grid_TempHumi_Single.Height = 220;
                                    grid_TempHumi_Single.Margin = new Thickness(715, 124, 0, 0);
                                    if (MainWindow.isEnglish)
                                    {
                                        column_TH_LED.Width = new GridLength(160);
                                    }
                                    else
                                    {
                                        column_TH_LED.Width = new GridLength(140);
                                    }

                                    // Five panel rows plus seven temperature/humidity rows at 17
                                    // give 12 × 17 = 204, inside the 220 grid.
                                    double height2 = 17;
                                    row_QBHT_Single.Height = new GridLength(height2);
                                    row_EWBT_Single.Height = new GridLength(height2);
                                    row_OWBT_Single.Height = new GridLength(0);
                                    row_OMT_Single.Height = new GridLength(height2);
                                    row_OMH_Single.Height = new GridLength(height2);
                                    row_CombinerT_Single.Height = new GridLength(height2);
                                    row_WBT_Inlet.Height = new GridLength(0);
                                    row_WBT_Outlet.Height = new GridLength(0);
                                    row_SeedWBT_Inlet.Height = new GridLength(0);
                                    row_SeedWBT_Outlet.Height = new GridLength(0);

                                    //Grid_TempHumi
                                    row_BoxT.Height = new GridLength(height2);
                                    // All seven second-block rows open at 17. Only this layout and
                                    // the 6000W C layout of the ALL case do so, while the abridged
                                    // S layout opens just BoxT, BoxH and WBT_First.
                                    row_BoxH.Height = new GridLength(height2);
                                    row_CPST1.Height = new GridLength(height2);
                                    row_CPST2.Height = new GridLength(height2);
                                    row_WBT_First.Height = new GridLength(height2);
                                    row_WBT_Second.Height = new GridLength(height2);
                                    row_PumpT_Second.Height = new GridLength(height2);
                                }
                            }
                            else if (t == MFSC_3000W_Type.MFSC_6000W_C)
                            {
                                // Same visibility rules as the D type. The P24 variant always
                                // shows the MO pump border, with no S exception.
                                if (FiberLaser.IsFPGA_P24(FiberLaser.selectedMod.Value))
                                {
                                    border_3000C_Pump_First.Visibility = Visibility.Hidden;
                                    grid_3000W_Dw_Tip.Visibility = Visibility.Hidden;
                                    border_6000_Pump_MO.Visibility = Visibility.Visible;
                                }
                                else
                                {
                                    if (MainWindow.isDualWave)
                                    {
                                        border_3000C_Pump_First.Visibility = Visibility.Hidden;
                                        grid_3000W_Dw_Tip.Visibility = Visibility.Visible;
                                    }
                                    else
                                    {
                                        border_3000C_Pump_First.Visibility = Visibility.Visible;
                                        grid_3000W_Dw_Tip.Visibility = Visibility.Hidden;
                                    }

                                    border_6000_Pump_MO.Visibility = Visibility.Hidden;
                                }

                                // Same 4 × 30 = 120 arrangement as the C type, with all PD rows
                                // collapsed.
                                double height_1_3 = 30;
                                // As with the C type, grid_PD_Single's height and margin are not
                                // set here. They stay at whatever the previous layout gave them.
                                row_RedCurr_Single.Height = new GridLength(height_1_3);
                                row_Ford_Single.Height = new GridLength(height_1_3);
                                row_Back_Single.Height = new GridLength(height_1_3);
                                row_WaterFlow_Single.Height = new GridLength(height_1_3);

                                row_PD1_Single.Height = new GridLength(0);
                                row_PD2_Single.Height = new GridLength(0);
                                row_PD3_Single.Height = new GridLength(0);
                                row_PD4_Single.Height = new GridLength(0);
                                row_PD5_Single.Height = new GridLength(0);
                                row_PD6_Single.Height = new GridLength(0);
                                row_PD7_Single.Height = new GridLength(0);
                                row_PD8_Single.Height = new GridLength(0);

                                // Eleven indicators are resized. CombinerT, OWBT and the
                                // inlet/outlet indicators are skipped because their rows are 0 in
                                // this type.
                                double ledsize = 15;
                                myLED_QBHT_Single.LED_Size = ledsize;
                                myLED_EWBT_Single.LED_Size = ledsize;
                                myLED_OMT_Single.LED_Size = ledsize;
                                myLED_OMH_Single.LED_Size = ledsize;
                                myLED_BoxT.LED_Size = ledsize;
                                myLED_BoxH.LED_Size = ledsize;
                                myLED_CPST1.LED_Size = ledsize;
                                myLED_CPST2.LED_Size = ledsize;
                                myLED_WBT_First.LED_Size = ledsize;
                                myLED_WBT_Second.LED_Size = ledsize;
                                myLED_PumpT_Second.LED_Size = ledsize;

                                // 15 LED plus 1 + 1 margin gives 17, matching the row height
                                // below.
                                Thickness led_Thickness = new Thickness(0, 1, 0, 1);
                                myLED_QBHT_Single.Margin = led_Thickness;
                                myLED_EWBT_Single.Margin = led_Thickness;
                                myLED_OMT_Single.Margin = led_Thickness;
                                myLED_OMH_Single.Margin = led_Thickness;
                                myLED_BoxT.Margin = led_Thickness;
                                myLED_BoxH.Margin = led_Thickness;
                                myLED_CPST1.Margin = led_Thickness;
                                myLED_CPST2.Margin = led_Thickness;
                                myLED_WBT_First.Margin = led_Thickness;
                                myLED_WBT_Second.Margin = led_Thickness;
                                myLED_PumpT_Second.Margin = led_Thickness;

                                // The labels match the eleven resized indicators one for one.
                                // Adding a row here means adding its LED size, margin and label
                                // font too.
                                double fsize = 11.5;
                                lb_QBHT_Single.FontSize = fsize;
                                lb_EWBT_Single.FontSize = fsize;
                                lb_OMT_Single.FontSize = fsize;
                                lb_OMH_Single.FontSize = fsize;
                                lb_BoxT.FontSize = fsize;
                                lb_BoxH.FontSize = fsize;
                                lb_CPST1.FontSize = fsize;
                                lb_CPST2.FontSize = fsize;
                                lb_WBT_First.FontSize = fsize;
                                lb_WBT_Second.FontSize = fsize;
                                lb_PumpT_Second.FontSize = fsize;


                                // This layout uses top 130 against 124 for the full D layout. Both
                                // grids are 220 high, and this one has one fewer row because the
                                // combiner is dropped.
                                grid_TempHumi_Single.Height = 220;
                                grid_TempHumi_Single.Margin = new Thickness(715, 130, 0, 0);
                                if (MainWindow.isEnglish)
                                {
                                    column_TH_LED.Width = new GridLength(160);
                                }
                                else
                                {
                                    column_TH_LED.Width = new GridLength(140);
                                }

                                // Four panel rows plus seven temperature/humidity rows at 17 give
                                // 11 × 17 = 187 in the 220 grid. The combiner row is not used for
                                // this type.
                                double height2 = 17;
                                row_QBHT_Single.Height = new GridLength(height2);
                                row_EWBT_Single.Height = new GridLength(height2);
                                row_OWBT_Single.Height = new GridLength(0);
                                row_OMT_Single.Height = new GridLength(height2);
                                row_OMH_Single.Height = new GridLength(height2);
                                row_CombinerT_Single.Height = new GridLength(0);
                                row_WBT_Inlet.Height = new GridLength(0);
                                row_WBT_Outlet.Height = new GridLength(0);
                                row_SeedWBT_Inlet.Height = new GridLength(0);
                                row_SeedWBT_Outlet.Height = new GridLength(0);

                                //Grid_TempHumi
                                row_BoxT.Height = new GridLength(height2);
                                row_BoxH.Height = new GridLength(height2);
                                row_CPST1.Height = new GridLength(height2);
                                row_CPST2.Height = new GridLength(height2);
                                row_WBT_First.Height = new GridLength(height2);
                                row_WBT_Second.Height = new GridLength(height2);
                                row_PumpT_Second.Height = new GridLength(height2);
                            }
                        }
                        else
                        {
                            // Non-FPGA branch of the 3000W case. Indexed by selectedMod.Value, so
                            // the flag dictionary must contain the module.
                            if (FiberLaser.dic_G4_Flag[FiberLaser.selectedMod.Value] == true)
                            {
                                // Two driver rows of 60 occupy the same 120 as four rows of 30 in
                                // the other layouts.
                                row_Driver1.Height = new GridLength(60);
                                // The pump table narrows to two driver rows of 60. Driver3 and
                                // Driver4 collapse to 0 rather than being hidden, so they take no
                                // space.
                                row_Driver2.Height = new GridLength(60);
                                row_Driver3.Height = new GridLength(0);
                                row_Driver4.Height = new GridLength(0);

                                // Within the ALL case this text is only ever hidden. Only the
                                // default case's FPGA and non-G4 layouts make it visible again.
                                txt_V3.Visibility = Visibility.Hidden;

                                //行列数目变更 20201127
                                double height2 = 155;
                                // Six visible columns × 155 = 930, close to the 936 that twelve
                                // columns of 78 take in the default case. The table keeps about
                                // the same width while showing half the pumps. The default case's
                                // G4 layout uses 158, giving 948.
                                column_Head_Pump1.Width = new GridLength(height2);
                                column_Head_Pump2.Width = new GridLength(height2);
                                column_Head_Pump3.Width = new GridLength(height2);
                                column_Head_Pump4.Width = new GridLength(height2);
                                column_Head_Pump5.Width = new GridLength(height2);
                                column_Head_Pump6.Width = new GridLength(height2);
                                column_Head_Pump7.Width = new GridLength(0);
                                column_Head_Pump8.Width = new GridLength(0);
                                column_Head_Pump9.Width = new GridLength(0);
                                column_Head_Pump10.Width = new GridLength(0);
                                column_Head_Pump11.Width = new GridLength(0);
                                column_Head_Pump12.Width = new GridLength(0);

                                // Header and value columns must match one for one. The same
                                // pattern of six columns at 155 and six at 0 is therefore repeated
                                // for the value columns.
                                column_Pump1.Width = new GridLength(height2);
                                column_Pump2.Width = new GridLength(height2);
                                column_Pump3.Width = new GridLength(height2);
                                column_Pump4.Width = new GridLength(height2);
                                column_Pump5.Width = new GridLength(height2);
                                column_Pump6.Width = new GridLength(height2);
                                column_Pump7.Width = new GridLength(0);
                                column_Pump8.Width = new GridLength(0);
                                column_Pump9.Width = new GridLength(0);
                                column_Pump10.Width = new GridLength(0);
                                column_Pump11.Width = new GridLength(0);
                                column_Pump12.Width = new GridLength(0);

                                // These rows are zeroed here, but the version check below can also
                                // zero them. With the G4 flag off they keep whatever height they
                                // had before this call.
                                row_PumpT_LED.Height = new GridLength(0);
                                row_PumpT_Value.Height = new GridLength(0);
                                // Top 45 against 30 for the four-row driver layouts of the default
                                // case. The two taller driver rows change where the table's
                                // contents start.
                                grid_IT_Single.Margin = new Thickness(25, 45, 25, 0);
                            }

                            //MFSC_6000W 3000W D
                            border_3000C_Pump_First.Visibility = Visibility.Hidden;
                            // The non-FPGA layout hides all three pump borders regardless of
                            // dual-wave mode or G4 flag. Neither the MO border nor the tip grid
                            // can show for these modules.
                            grid_3000W_Dw_Tip.Visibility = Visibility.Hidden;
                            border_6000_Pump_MO.Visibility = Visibility.Hidden;

                            // Both the version array and its third element may be null. The
                            // pump-temperature rows and link lines are then left as they were.
                            if (FiberLaser.dic_Version[FiberLaser.selectedMod.Value] != null)
                            {
                                // The version array is indexed twice by the same key. The third
                                // element must be non-null before the cast below, which reads it a
                                // second time.
                                if (FiberLaser.dic_Version[FiberLaser.selectedMod.Value][2] != null)
                                {
                                    // The third element is cast to double. A firmware value of 6
                                    // or more, or any non-null version string in the same slot,
                                    // counts as a newer firmware.
                                    double ver = (double)FiberLaser.dic_Version[FiberLaser.selectedMod.Value][2];
                                    // The || short-circuits. When ver is 6 or more, the version
                                    // string array is not read at all.
                                    if (ver >= 6 || FiberLaser.dic_VersionStr[FiberLaser.selectedMod.Value][2] != null)
                                    {
                                        // For example, ver 5.9 with no version string leaves both
                                        // rows and the link lines as they were. Ver 6.0 collapses
                                        // the rows but is below 6.02, so the link lines stay as
                                        // they were. Ver 6.02 or higher does both.
                                        row_PumpT_LED.Height = new GridLength(0);
                                        row_PumpT_Value.Height = new GridLength(0);
                                    }
                                    // The link lines need 6.02 or a version string. They are only
                                    // ever made visible in this method, never hidden again.
                                    if (ver >= 6.02 || FiberLaser.dic_VersionStr[FiberLaser.selectedMod.Value][2] != null)
                                    {
                                        //此线为连接泵温 LD温度的连接线
                                        lb_Line_bar_QBHT_Single.Visibility = Visibility.Visible;
                                        // Both link elements are switched together, so the bar
                                        // line and the value line always appear as a pair.
                                        lb_Line_Value_QBHT_Single.Visibility = Visibility.Visible;
                                    }
                                }
                            }

                            // Forward/back layout with all PD rows collapsed, as in the C type.
                            row_RedCurr_Single.Height = new GridLength(30);
                            // Unlike the default case, no grid_PD_Single margin is set here. The
                            // red and water text margins and fonts from any earlier D layout are
                            // also kept.
                            row_Ford_Single.Height = new GridLength(30);
                            row_Back_Single.Height = new GridLength(30);
                            row_WaterFlow_Single.Height = new GridLength(30);

                            row_PD1_Single.Height = new GridLength(0);
                            row_PD2_Single.Height = new GridLength(0);
                            row_PD3_Single.Height = new GridLength(0);
                            row_PD4_Single.Height = new GridLength(0);
                            row_PD5_Single.Height = new GridLength(0);
                            row_PD6_Single.Height = new GridLength(0);
                            row_PD7_Single.Height = new GridLength(0);
                            row_PD8_Single.Height = new GridLength(0);

                            // 16 LED plus 2 + 2 margin gives 20 inside the 28 rows below.
                            double ledsize = 16;
                            // Five indicators are resized, OWBT included. This is the only
                            // ALL-case layout that opens the OWBT row.
                            myLED_QBHT_Single.LED_Size = ledsize;
                            myLED_EWBT_Single.LED_Size = ledsize;
                            myLED_OWBT_Single.LED_Size = ledsize;
                            myLED_OMT_Single.LED_Size = ledsize;
                            myLED_OMH_Single.LED_Size = ledsize;

                            Thickness led_Thickness = new Thickness(0, 2, 0, 2);
                            myLED_QBHT_Single.Margin = led_Thickness;
                            myLED_EWBT_Single.Margin = led_Thickness;
                            myLED_OWBT_Single.Margin = led_Thickness;
                            myLED_OMT_Single.Margin = led_Thickness;
                            myLED_OMH_Single.Margin = led_Thickness;

                            double fsize = 14;
                            lb_QBHT_Single.FontSize = fsize;
                            lb_EWBT_Single.FontSize = fsize;
                            lb_OWBT_Single.FontSize = fsize;
                            lb_OMT_Single.FontSize = fsize;
                            lb_OMH_Single.FontSize = fsize;

                            // The language-dependent LED column is narrower here: 145 or 130.
                            grid_TempHumi_Single.Height = 200;
                            // Top 175 with height 200 places this five-row list lower than the
                            // other ALL-case layouts, which use top offsets from 124 to 145.
                            grid_TempHumi_Single.Margin = new Thickness(715, 175, 0, 0);
                            if (MainWindow.isEnglish)
                            {
                                column_TH_LED.Width = new GridLength(145);
                            }
                            else
                            {
                                column_TH_LED.Width = new GridLength(130);
                            }

                            // Five rows × 28 = 140 inside the 200-high grid. All other temperature
                            // rows are collapsed.
                            double height = 28;
                            row_QBHT_Single.Height = new GridLength(height);
                            row_EWBT_Single.Height = new GridLength(height);
                            row_OWBT_Single.Height = new GridLength(height);
                            row_OMT_Single.Height = new GridLength(height);
                            row_OMH_Single.Height = new GridLength(height);

                            // The combiner and inlet/outlet rows are collapsed here. No row opened
                            // by the C or D layouts survives into this one.
                            row_CombinerT_Single.Height = new GridLength(0);
                            row_WBT_Inlet.Height = new GridLength(0);
                            row_WBT_Outlet.Height = new GridLength(0);
                            row_SeedWBT_Inlet.Height = new GridLength(0);
                            row_SeedWBT_Outlet.Height = new GridLength(0);

                            //Grid_TempHumi
                            row_BoxT.Height = new GridLength(0);
                            row_BoxH.Height = new GridLength(0);
                            row_CPST1.Height = new GridLength(0);
                            row_CPST2.Height = new GridLength(0);
                            row_WBT_First.Height = new GridLength(0);
                            row_WBT_Second.Height = new GridLength(0);
                            row_PumpT_Second.Height = new GridLength(0);
                        }
                        // After the break, the P24 grid swap below still runs. It sits outside the
                        // switch but inside the similarType test.
                        break;
                    // Multi-module view. The power-run and red-light LEDs are collapsed, and the
                    // emergency-stop, lock and expiry LEDs take their place. The default case
                    // reverses this.
                    case ModuleEnum.MainCtrlBoard:
                        ///////////////////////////////////////////
                        //下方板子通讯异常，不显示激光器状态
                        ///////////////////////////////////////////
                        myLED_PowerRun.Visibility = Visibility.Collapsed;
                        myLED_Red.Visibility = Visibility.Collapsed;
                        myLED_E_Stop.Visibility = Visibility.Visible;
                        myLED_Locked.Visibility = Visibility.Visible;
                        // These three LEDs appear only in this view. The lock column set just
                        // below to 180 is not narrowed by any other case, so it stays at 180 after
                        // switching away.
                        myLED_Expire.Visibility = Visibility.Visible;

                        //Locked 样式
                        column_Lock.Width = new GridLength(180);

                        //Adapt
                        grid_Main_Column.Visibility = Visibility.Visible;
                        // The main column and row grids and grid_MainCtrl are shown together, and
                        // grid_Single is hidden. The ALL and default cases flip all four back.
                        grid_Main_Row.Visibility = Visibility.Visible;
                        grid_MainCtrl.Visibility = Visibility.Visible;
                        grid_Single.Visibility = Visibility.Hidden;

                        // Runs once for the lifetime of this control. Later selections of MainCtrlBoard
                        // keep the collapsed red row and the PD grid size, even if another case
                        // changed them in between.
                        if (!loaded)
                        {
                            // The flag is set first, and nothing in this method clears it. The
                            // rest of this block therefore runs at most once per instance of the
                            // control.
                            loaded = true;
                            //折叠红光 速度热点样式
                            row_RedCurr.Height = new GridLength(0);

                            // grid_MB_PD gets a fixed height of 120 at left 362, top 185. No other
                            // branch in this method touches it.
                            grid_MB_PD.Height = 120;
                            grid_MB_PD.Margin = new Thickness(362, 185, 0, 0);
                        }

                        // Only the ID field is greyed out in this view. The three date/time fields
                        // use the enabled brushes.
                        lb_ID.Foreground = brush_Border_DisEn;
                        txt_ID.Foreground = brush_Gainsboro;
                        txt_ID.BorderBrush = brush_Gainsboro;
                        lb_Expiration_Date.Foreground = brush_Black;
                        txt_Expiration_Date.Foreground = brush_Fg;
                        txt_Expiration_Date.BorderBrush = brush_Border_En;
                        lb_Machine_Date.Foreground = brush_Black;
                        txt_Machine_Date.Foreground = brush_Fg;
                        txt_Machine_Date.BorderBrush = brush_Border_En;
                        lb_Machine_Time.Foreground = brush_Black;
                        txt_Machine_Time.Foreground = brush_Fg;
                        txt_Machine_Time.BorderBrush = brush_Border_En;

                        // A non-zero extra-line row means the expanded alarm layout is active. It
                        // is merged into one 66 row, which is 33 + 33 as restored by the default
                        // case.
                        if (FiberLaser.IsMFMC_DW())
                        {
                            // This check makes the change idempotent: a second call finds the row
                            // already at 0 and does nothing.
                            if (row_Ex_Line.Height.Value != 0)
                            {
                                // 33 + 33 = 66. The alarm row absorbs the extra line's height, so
                                // the two rows together still take 66.
                                row_Alarm.Height = new GridLength(66);
                                row_Ex_Line.Height = new GridLength(0);
                            }
                        }

                        break;
                    // Every other module, including a null selection. With null, only the LED
                    // visibility, grid swap and disabled brushes below are applied.
                    default:
                        myLED_PowerRun.Visibility = Visibility.Visible;
                        myLED_Red.Visibility = Visibility.Visible;
                        myLED_E_Stop.Visibility = Visibility.Collapsed;
                        myLED_Locked.Visibility = Visibility.Collapsed;
                        myLED_Expire.Visibility = Visibility.Collapsed;

                        //Adapt
                        grid_Main_Column.Visibility = Visibility.Hidden;
                        grid_Main_Row.Visibility = Visibility.Hidden;
                        grid_MainCtrl.Visibility = Visibility.Hidden;
                        grid_Single.Visibility = Visibility.Visible;

                        // All four info fields use the disabled brushes in this view.
                        lb_ID.Foreground = brush_Border_DisEn;
                        txt_ID.Foreground = brush_Gainsboro;
                        txt_ID.BorderBrush = brush_Gainsboro;
                        lb_Expiration_Date.Foreground = brush_Border_DisEn;
                        txt_Expiration_Date.Foreground = brush_Gainsboro;
                        txt_Expiration_Date.BorderBrush = brush_Gainsboro;
                        lb_Machine_Date.Foreground = brush_Border_DisEn;
                        txt_Machine_Date.Foreground = brush_Gainsboro;
                        txt_Machine_Date.BorderBrush = brush_Gainsboro;
                        lb_Machine_Time.Foreground = brush_Border_DisEn;
                        txt_Machine_Time.Foreground = brush_Gainsboro;
                        txt_Machine_Time.BorderBrush = brush_Gainsboro;

                        // The LED, grid and brush settings above run even for a null selection.
                        // Everything keyed by selectedMod.Value is inside this check, so a null
                        // selection never reaches a dictionary lookup.
                        if (FiberLaser.selectedMod != null)
                        {
                            // Same module-specific layout as the 3000W case, but the FPGA layout
                            // here always resets drivers to four rows of 30 and twelve pump
                            // columns of 78.
                            if (FiberLaser.IsFPGA(FiberLaser.selectedMod.Value))
                            {
                                // Four driver rows of 30 make 120, the same as the two rows of 60
                                // in the G4 layouts. Switching between the two keeps the driver
                                // block's total height.
                                row_Driver1.Height = new GridLength(30);
                                row_Driver2.Height = new GridLength(30);
                                row_Driver3.Height = new GridLength(30);
                                row_Driver4.Height = new GridLength(30);

                                // txt_V3 is made visible for every FPGA module in this case,
                                // undoing the hide done by any G4 layout.
                                txt_V3.Visibility = Visibility.Visible;

                                // Twelve columns × 78 = 936 for both the header and the value
                                // columns.
                                double height2 = 78;
                                column_Head_Pump1.Width = new GridLength(height2);
                                column_Head_Pump2.Width = new GridLength(height2);
                                column_Head_Pump3.Width = new GridLength(height2);
                                column_Head_Pump4.Width = new GridLength(height2);
                                column_Head_Pump5.Width = new GridLength(height2);
                                column_Head_Pump6.Width = new GridLength(height2);
                                column_Head_Pump7.Width = new GridLength(height2);
                                column_Head_Pump8.Width = new GridLength(height2);
                                column_Head_Pump9.Width = new GridLength(height2);
                                column_Head_Pump10.Width = new GridLength(height2);
                                column_Head_Pump11.Width = new GridLength(height2);
                                column_Head_Pump12.Width = new GridLength(height2);

                                // The value columns repeat the header widths so headers and values
                                // stay aligned over all twelve pumps.
                                column_Pump1.Width = new GridLength(height2);
                                column_Pump2.Width = new GridLength(height2);
                                column_Pump3.Width = new GridLength(height2);
                                column_Pump4.Width = new GridLength(height2);
                                column_Pump5.Width = new GridLength(height2);
                                column_Pump6.Width = new GridLength(height2);
                                column_Pump7.Width = new GridLength(height2);
                                column_Pump8.Width = new GridLength(height2);
                                column_Pump9.Width = new GridLength(height2);
                                column_Pump10.Width = new GridLength(height2);
                                column_Pump11.Width = new GridLength(height2);
                                column_Pump12.Width = new GridLength(height2);

                                // Every FPGA layout collapses the pump-temperature rows, so the
                                // firmware check used for non-FPGA modules is not needed on this
                                // path.
                                row_PumpT_LED.Height = new GridLength(0);
                                row_PumpT_Value.Height = new GridLength(0);

                                // Top 30 pairs with the four-row driver table. The G4 layouts move
                                // the table to top 45.
                                grid_IT_Single.Margin = new Thickness(25, 30, 25, 0);

                                // This is the same lookup as in the ALL case. A null or unlisted
                                // type matches none of the branches below. It leaves the PD and
                                // temperature rows as they were, while the drivers and pump
                                // columns above are already set.
                                MFSC_3000W_Type? t = FiberLaser.dic_MFSC_3000W[FiberLaser.selectedMod.Value];
                                // Per the existing note, this covers the 2000W and the C type. The
                                // QBHT row is collapsed here, unlike the 3000W case.
                                if (t == MFSC_3000W_Type.MFSC_3000W_C)
                                {
                                    //MFSC 2000W、MFSC 3000W C
                                    border_3000C_Pump_First.Visibility = Visibility.Hidden;
                                    // As in the ALL case, the C type hides both first-pump
                                    // elements regardless of dual-wave mode.
                                    grid_3000W_Dw_Tip.Visibility = Visibility.Hidden;

                                    if (FiberLaser.IsFPGA_P24(FiberLaser.selectedMod.Value))
                                    {
                                        border_6000_Pump_MO.Visibility = Visibility.Visible;
                                    }
                                    else
                                    {
                                        border_6000_Pump_MO.Visibility = Visibility.Hidden;
                                    }

                                    //Grid_PD
                                    grid_PD_Single.Margin = new Thickness(414, 185, 0, 0);

                                    //Row_RedCurr\Ford\Back\PD1_8
                                    double height_1_3 = 30;
                                    // grid_PD_Single moves to top 185 but keeps its height, which
                                    // is 265 if a D layout ran before. The four rows of 30 use 120
                                    // of that height.
                                    row_RedCurr_Single.Height = new GridLength(height_1_3);
                                    row_Ford_Single.Height = new GridLength(height_1_3);
                                    row_Back_Single.Height = new GridLength(height_1_3);
                                    row_WaterFlow_Single.Height = new GridLength(height_1_3);

                                    row_PD1_Single.Height = new GridLength(0);
                                    row_PD2_Single.Height = new GridLength(0);
                                    row_PD3_Single.Height = new GridLength(0);
                                    row_PD4_Single.Height = new GridLength(0);
                                    row_PD5_Single.Height = new GridLength(0);
                                    row_PD6_Single.Height = new GridLength(0);
                                    row_PD7_Single.Height = new GridLength(0);
                                    row_PD8_Single.Height = new GridLength(0);

                                    // 16 LED plus 4 + 4 margin gives 24 inside the 30 rows.
                                    Thickness led_Margin = new Thickness(0, 4, 0, 4);
                                    myLED_RedCurr_Single.Margin = led_Margin;
                                    myLED_WaterFlow_Single.Margin = led_Margin;

                                    double ledsize = 16;
                                    myLED_RedCurr_Single.LED_Size = ledsize;
                                    myLED_WaterFlow_Single.LED_Size = ledsize;

                                    // The zero text margins, font 14 and a label top margin of 0
                                    // below undo the compressed settings that a D layout may have
                                    // left on these same elements.
                                    Thickness txt_Margin = new Thickness(0, 0, 0, 0);
                                    txt_Red_Single.Margin = txt_Margin;
                                    txt_WaterFlow_Single.Margin = txt_Margin;

                                    double txt_FontSize = 14;
                                    txt_Red_Single.FontSize = txt_FontSize;
                                    txt_WaterFlow_Single.FontSize = txt_FontSize;
                                    lb_Red_Single.FontSize = txt_FontSize;
                                    lb_WaterFlow_Single.FontSize = txt_FontSize;

                                    Thickness lb_Margin = new Thickness(5, 0, 0, 0);
                                    lb_Red_Single.Margin = lb_Margin;
                                    lb_WaterFlow_Single.Margin = lb_Margin;

                                    // An underline margin of -1 replaces the -4 or -5 of the
                                    // compressed layouts. Its visibility is not touched here.
                                    txt_WaterFlow_Single_Line.Margin = new Thickness(0, -1, 0, 0);



                                    // 16 LED plus 2 + 2 margin gives 20 inside the 22 rows below.
                                    double mainsize = 16;
                                    // QBHT is not resized because this layout collapses its row,
                                    // unlike the C layout of the ALL case, which opens it.
                                    myLED_EWBT_Single.LED_Size = mainsize;
                                    myLED_OMT_Single.LED_Size = mainsize;
                                    myLED_OMH_Single.LED_Size = mainsize;
                                    myLED_CombinerT_Single.LED_Size = mainsize;
                                    myLED_WBT_Inlet.LED_Size = mainsize;
                                    myLED_WBT_Outlet.LED_Size = mainsize;
                                    myLED_SeedWBT_Inlet.LED_Size = mainsize;
                                    myLED_SeedWBT_Outlet.LED_Size = mainsize;

                                    Thickness led_Thickness = new Thickness(0, 2, 0, 2);
                                    myLED_EWBT_Single.Margin = led_Thickness;
                                    myLED_OMT_Single.Margin = led_Thickness;
                                    myLED_OMH_Single.Margin = led_Thickness;
                                    myLED_CombinerT_Single.Margin = led_Thickness;
                                    myLED_WBT_Inlet.Margin = led_Thickness;
                                    myLED_WBT_Outlet.Margin = led_Thickness;
                                    myLED_SeedWBT_Inlet.Margin = led_Thickness;
                                    myLED_SeedWBT_Outlet.Margin = led_Thickness;

                                    double fsize = 14;
                                    lb_EWBT_Single.FontSize = fsize;
                                    lb_OMT_Single.FontSize = fsize;
                                    lb_OMH_Single.FontSize = fsize;
                                    lb_CombinerT_Single.FontSize = fsize;
                                    lb_WBT_Inlet.FontSize = fsize;
                                    lb_WBT_Outlet.FontSize = fsize;
                                    lb_SeedWBT_Inlet.FontSize = fsize;
                                    lb_SeedWBT_Outlet.FontSize = fsize;

                                    // This is the same 200-high grid at top 140 as the ALL case's
                                    // C layout. The rows are 22 instead of 20 because QBHT is
                                    // dropped: 8 × 22 = 176.
                                    grid_TempHumi_Single.Height = 200;
                                    grid_TempHumi_Single.Margin = new Thickness(715, 140, 0, 0);
                                    if (MainWindow.isEnglish)
                                    {
                                        column_TH_LED.Width = new GridLength(200);
                                    }
                                    else
                                    {
                                        column_TH_LED.Width = new GridLength(175);
                                    }

                                    // Eight visible rows × 22 = 176 inside the 200 grid. QBHT and
                                    // OWBT are 0.
                                    double height = 22;
                                    row_QBHT_Single.Height = new GridLength(0);
                                    row_EWBT_Single.Height = new GridLength(height);
                                    row_OWBT_Single.Height = new GridLength(0);
                                    row_OMT_Single.Height = new GridLength(height);
                                    row_OMH_Single.Height = new GridLength(height);
                                    row_CombinerT_Single.Height = new GridLength(height);
                                    row_WBT_Inlet.Height = new GridLength(height);
                                    row_WBT_Outlet.Height = new GridLength(height);
                                    row_SeedWBT_Inlet.Height = new GridLength(height);
                                    row_SeedWBT_Outlet.Height = new GridLength(height);

                                    //Grid_TempHumi
                                    row_BoxT.Height = new GridLength(0);
                                    row_BoxH.Height = new GridLength(0);
                                    row_CPST1.Height = new GridLength(0);
                                    row_CPST2.Height = new GridLength(0);
                                    row_WBT_First.Height = new GridLength(0);
                                    row_WBT_Second.Height = new GridLength(0);
                                    row_PumpT_Second.Height = new GridLength(0);
                                }
                                else if (t == MFSC_3000W_Type.MFSC_3000W_D || t == MFSC_3000W_Type.MFSC_V2)
                                {
                                    //MFSC 3000W D, MFSC_V2
                                    if (FiberLaser.IsFPGA_P24(FiberLaser.selectedMod.Value))
                                    {
                                        border_3000C_Pump_First.Visibility = Visibility.Hidden;
                                        grid_3000W_Dw_Tip.Visibility = Visibility.Hidden;

                                        if (FiberLaser.IsFPGA_S(FiberLaser.selectedMod))
                                        {
                                            border_6000_Pump_MO.Visibility = Visibility.Hidden;
                                        }
                                        else
                                        {
                                            border_6000_Pump_MO.Visibility = Visibility.Visible;
                                        }
                                    }
                                    else
                                    {
                                        if (MainWindow.isDualWave)
                                        {
                                            border_3000C_Pump_First.Visibility = Visibility.Hidden;
                                            grid_3000W_Dw_Tip.Visibility = Visibility.Visible;
                                        }
                                        else
                                        {
                                            border_3000C_Pump_First.Visibility = Visibility.Visible;
                                            grid_3000W_Dw_Tip.Visibility = Visibility.Hidden;
                                        }

                                        border_6000_Pump_MO.Visibility = Visibility.Hidden;
                                    }

                                    // 10K variant: water flow, PD, combiner and CPST rows use the
                                    // shared disabled length, leaving only the red current row at
                                    // 40.
                                    if (FiberLaser.IsMFMC_10K_MFSC())
                                    {
                                        // gridLen_Dis is a field, not a literal, so these rows
                                        // take whatever length it holds. The water flow and PD
                                        // rows keep it. The combiner and CPST rows are overwritten
                                        // with 0 later in this branch.
                                        row_WaterFlow_Single.Height = gridLen_Dis;

                                        row_PD1_Single.Height = gridLen_Dis;
                                        row_PD2_Single.Height = gridLen_Dis;
                                        row_PD3_Single.Height = gridLen_Dis;
                                        row_PD4_Single.Height = gridLen_Dis;
                                        row_PD5_Single.Height = gridLen_Dis;
                                        row_PD6_Single.Height = gridLen_Dis;
                                        row_PD7_Single.Height = gridLen_Dis;
                                        row_PD8_Single.Height = gridLen_Dis;

                                        row_CombinerT_Single.Height = gridLen_Dis;

                                        row_CPST1.Height = gridLen_Dis;
                                        row_CPST2.Height = gridLen_Dis;

                                        // Height 265 at top 200 is the lowest placement of the PD
                                        // grid in this method. The red row takes 40, and the other
                                        // rows take whatever gridLen_Dis holds.
                                        grid_PD_Single.Height = 265;
                                        grid_PD_Single.Margin = new Thickness(414, 200, 0, 0);

                                        // With forward and back at 0, the red current row alone
                                        // takes 40 of the red/forward/back block.
                                        row_RedCurr_Single.Height = new GridLength(40);
                                        row_Ford_Single.Height = new GridLength(0);
                                        row_Back_Single.Height = new GridLength(0);

                                        // 16 LED plus 2 top margin gives 18 inside the 40-high red
                                        // row. The text boxes are fixed at 26 high.
                                        Thickness led_Margin = new Thickness(0, 2, 0, 0);
                                        myLED_RedCurr_Single.Margin = led_Margin;
                                        myLED_WaterFlow_Single.Margin = led_Margin;

                                        double ledsize = 16;
                                        myLED_RedCurr_Single.LED_Size = ledsize;
                                        myLED_WaterFlow_Single.LED_Size = ledsize;

                                        double txt_FontSize = 14;
                                        txt_Red_Single.FontSize = txt_FontSize;
                                        txt_WaterFlow_Single.FontSize = txt_FontSize;
                                        lb_Red_Single.FontSize = txt_FontSize;
                                        lb_WaterFlow_Single.FontSize = txt_FontSize;

                                        // Only this branch sets a fixed text height of 26. No
                                        // other layout in this method resets it, so 26 carries
                                        // into any later layout.
                                        txt_Red_Single.Height = 26;
                                        txt_WaterFlow_Single.Height = 26;

                                        // A top margin of 0 restores the label position that the
                                        // compressed layouts shift up by 3.
                                        Thickness lb_Margin = new Thickness(5, 0, 0, 0);
                                        lb_Red_Single.Margin = lb_Margin;
                                        lb_WaterFlow_Single.Margin = lb_Margin;

                                        txt_WaterFlow_Single_Line.Margin = new Thickness(0, -1, 0, 0);


                                        // Eight indicators match the eight rows opened below.
                                        // QBHT, CombinerT and the CPST indicators are skipped.
                                        double mainsize = 16;
                                        myLED_BoxT.LED_Size = mainsize;
                                        myLED_BoxH.LED_Size = mainsize;
                                        myLED_OMT_Single.LED_Size = mainsize;
                                        myLED_OMH_Single.LED_Size = mainsize;
                                        myLED_EWBT_Single.LED_Size = mainsize;
                                        myLED_WBT_First.LED_Size = mainsize;
                                        myLED_WBT_Second.LED_Size = mainsize;
                                        myLED_PumpT_Second.LED_Size = mainsize;

                                        // 16 LED plus 2 + 2 margin gives 20 inside the 24 rows
                                        // below.
                                        Thickness led_Thickness = new Thickness(0, 2, 0, 2);
                                        myLED_BoxT.Margin = led_Thickness;
                                        myLED_BoxH.Margin = led_Thickness;
                                        myLED_OMT_Single.Margin = led_Thickness;
                                        myLED_OMH_Single.Margin = led_Thickness;
                                        myLED_EWBT_Single.Margin = led_Thickness;
                                        myLED_WBT_First.Margin = led_Thickness;
                                        myLED_WBT_Second.Margin = led_Thickness;
                                        myLED_PumpT_Second.Margin = led_Thickness;

                                        double fsize = 14;
                                        lb_BoxT.FontSize = fsize;
                                        lb_BoxH.FontSize = fsize;
                                        lb_OMT_Single.FontSize = fsize;
                                        lb_OMH_Single.FontSize = fsize;
                                        lb_EWBT_Single.FontSize = fsize;
                                        lb_WBT_First.FontSize = fsize;
                                        lb_WBT_Second.FontSize = fsize;
                                        lb_PumpT_Second.FontSize = fsize;

                                        // Top 132 with height 220. The non-10K D layout below uses
                                        // the same placement.
                                        grid_TempHumi_Single.Height = 220;
                                        grid_TempHumi_Single.Margin = new Thickness(715, 132, 0, 0);
                                        if (MainWindow.isEnglish)
                                        {
                                            column_TH_LED.Width = new GridLength(160);
                                        }
                                        else
                                        {
                                            column_TH_LED.Width = new GridLength(140);
                                        }

                                        // Eight visible rows × 24 = 192 in the 220 grid.
                                        double height = 24;
                                        row_QBHT_Single.Height = new GridLength(0);
                                        row_EWBT_Single.Height = new GridLength(height);
                                        row_OWBT_Single.Height = new GridLength(0);
                                        row_OMT_Single.Height = new GridLength(height);
                                        row_OMH_Single.Height = new GridLength(height);
                                        // These later assignments run after the disabled length
                                        // set earlier in this branch, so the combiner and CPST
                                        // rows end up at 0.
                                        row_CombinerT_Single.Height = new GridLength(0);
                                        row_WBT_Inlet.Height = new GridLength(0);
                                        row_WBT_Outlet.Height = new GridLength(0);
                                        row_SeedWBT_Inlet.Height = new GridLength(0);
                                        row_SeedWBT_Outlet.Height = new GridLength(0);

                                        //Grid_Temphumi
                                        row_BoxT.Height = new GridLength(height);
                                        // BoxT, BoxH, both WBT rows and the second pump row open
                                        // at 24, while both CPST rows close. The 8 × 24 = 192
                                        // total counts these five with EWBT, OMT and OMH.
                                        row_BoxH.Height = new GridLength(height);
                                        row_CPST1.Height = new GridLength(0);
                                        row_CPST2.Height = new GridLength(0);
                                        row_WBT_First.Height = new GridLength(height);
                                        row_WBT_Second.Height = new GridLength(height);
                                        row_PumpT_Second.Height = new GridLength(height);
                                    }
                                    else
                                    {
                                        // Non-10K D layout: 10 rows × 19 = 190 in the 265 PD grid,
                                        // as in the 3000W case.
                                        grid_PD_Single.Height = 265;
                                        grid_PD_Single.Margin = new Thickness(414, 130, 0, 0);

                                        GridLength g_height = new GridLength(19);
                                        row_RedCurr_Single.Height = g_height;
                                        row_PD1_Single.Height = g_height;
                                        row_PD2_Single.Height = g_height;
                                        row_PD3_Single.Height = g_height;
                                        row_PD4_Single.Height = g_height;
                                        row_PD5_Single.Height = g_height;
                                        row_PD6_Single.Height = g_height;
                                        row_PD7_Single.Height = g_height;
                                        row_PD8_Single.Height = g_height;
                                        row_WaterFlow_Single.Height = g_height;
                                        row_Ford_Single.Height = new GridLength(0);
                                        row_Back_Single.Height = new GridLength(0);

                                        // The red current and water flow indicators get 15 plus 1
                                        // + 1 = 17 inside the 19 rows, as in the ALL case's D
                                        // layout.
                                        Thickness led_Margin = new Thickness(0, 1, 0, 1);
                                        myLED_RedCurr_Single.Margin = led_Margin;
                                        myLED_WaterFlow_Single.Margin = led_Margin;

                                        double ledsize = 15;
                                        myLED_RedCurr_Single.LED_Size = ledsize;
                                        myLED_WaterFlow_Single.LED_Size = ledsize;

                                        Thickness txt_Margin = new Thickness(0, 0, 0, 1);
                                        txt_Red_Single.Margin = txt_Margin;
                                        txt_WaterFlow_Single.Margin = txt_Margin;

                                        double txt_FontSize = 11.5;
                                        txt_Red_Single.FontSize = txt_FontSize;
                                        txt_WaterFlow_Single.FontSize = txt_FontSize;
                                        lb_Red_Single.FontSize = txt_FontSize;
                                        lb_WaterFlow_Single.FontSize = txt_FontSize;

                                        Thickness lb_Margin = new Thickness(5, -3, 0, 0);
                                        lb_Red_Single.Margin = lb_Margin;
                                        lb_WaterFlow_Single.Margin = lb_Margin;

                                        // The underline margin here is -4, against -5 in the 3000W
                                        // case and -1 in the 30-row layouts.
                                        txt_WaterFlow_Single_Line.Margin = new Thickness(0, -4, 0, 0);


                                        // Eleven indicators match the eleven open rows. QBHT and
                                        // OWBT are left alone because their rows are 0.
                                        double mainsize = 15;
                                        myLED_EWBT_Single.LED_Size = mainsize;
                                        myLED_OMT_Single.LED_Size = mainsize;
                                        myLED_OMH_Single.LED_Size = mainsize;
                                        myLED_CombinerT_Single.LED_Size = mainsize;
                                        myLED_BoxT.LED_Size = mainsize;
                                        myLED_BoxH.LED_Size = mainsize;
                                        myLED_CPST1.LED_Size = mainsize;
                                        myLED_CPST2.LED_Size = mainsize;
                                        myLED_WBT_First.LED_Size = mainsize;
                                        myLED_WBT_Second.LED_Size = mainsize;
                                        myLED_PumpT_Second.LED_Size = mainsize;

                                        // 15 LED plus 1 + 1 margin gives 17, matching the row
                                        // height below.
                                        Thickness led_Thickness = new Thickness(0, 1, 0, 1);
                                        myLED_EWBT_Single.Margin = led_Thickness;
                                        myLED_OMT_Single.Margin = led_Thickness;
                                        myLED_OMH_Single.Margin = led_Thickness;
                                        myLED_CombinerT_Single.Margin = led_Thickness;
                                        myLED_BoxT.Margin = led_Thickness;
                                        myLED_BoxH.Margin = led_Thickness;
                                        myLED_CPST1.Margin = led_Thickness;
                                        myLED_CPST2.Margin = led_Thickness;
                                        myLED_WBT_First.Margin = led_Thickness;
                                        myLED_WBT_Second.Margin = led_Thickness;
                                        myLED_PumpT_Second.Margin = led_Thickness;

                                        double fsize = 11.5;
                                        lb_EWBT_Single.FontSize = fsize;
                                        lb_OMT_Single.FontSize = fsize;
                                        lb_OMH_Single.FontSize = fsize;
                                        lb_CombinerT_Single.FontSize = fsize;
                                        lb_BoxT.FontSize = fsize;
                                        lb_BoxH.FontSize = fsize;
                                        lb_CPST1.FontSize = fsize;
                                        lb_CPST2.FontSize = fsize;
                                        lb_WBT_First.FontSize = fsize;
                                        lb_WBT_Second.FontSize = fsize;
                                        lb_PumpT_Second.FontSize = fsize;

                                        // Top 132 here against 124 in the ALL case's full D
                                        // layout, which also opens the QBHT row.
                                        grid_TempHumi_Single.Height = 220;
                                        grid_TempHumi_Single.Margin = new Thickness(715, 132, 0, 0);
                                        if (MainWindow.isEnglish)
                                        {
                                            column_TH_LED.Width = new GridLength(160);
                                        }
                                        else
                                        {
                                            column_TH_LED.Width = new GridLength(140);
                                        }

                                        // Four panel rows plus seven temperature/humidity rows
                                        // give 11 × 17 = 187 in the 220 grid.
                                        double height = 17;
                                        row_QBHT_Single.Height = new GridLength(0);
                                        row_EWBT_Single.Height = new GridLength(height);
                                        row_OWBT_Single.Height = new GridLength(0);
                                        row_OMT_Single.Height = new GridLength(height);
                                        row_OMH_Single.Height = new GridLength(height);
                                        row_CombinerT_Single.Height = new GridLength(height);
                                        row_WBT_Inlet.Height = new GridLength(0);
                                        row_WBT_Outlet.Height = new GridLength(0);
                                        row_SeedWBT_Inlet.Height = new GridLength(0);
                                        row_SeedWBT_Outlet.Height = new GridLength(0);

                                        //Grid_TempHumi
                                        row_BoxT.Height = new GridLength(height);
                                        row_BoxH.Height = new GridLength(height);
                                        row_CPST1.Height = new GridLength(height);
                                        row_CPST2.Height = new GridLength(height);
                                        row_WBT_First.Height = new GridLength(height);
                                        row_WBT_Second.Height = new GridLength(height);
                                        row_PumpT_Second.Height = new GridLength(height);
                                    }
                                }
                                else if (t == MFSC_3000W_Type.MFSC_6000W_C)
                                {
                                    //准备作为6000W 猛牛C
                                    if (FiberLaser.IsFPGA_P24(FiberLaser.selectedMod.Value))
                                    {
                                        // P24 always shows the MO border here. It uses the same
                                        // non-P24 dual-wave swap as the D branch.
                                        border_3000C_Pump_First.Visibility = Visibility.Hidden;
                                        grid_3000W_Dw_Tip.Visibility = Visibility.Hidden;
                                        border_6000_Pump_MO.Visibility = Visibility.Visible;
                                    }
                                    else
                                    {
                                        if (MainWindow.isDualWave)
                                        {
                                            border_3000C_Pump_First.Visibility = Visibility.Hidden;
                                            grid_3000W_Dw_Tip.Visibility = Visibility.Visible;
                                        }
                                        else
                                        {
                                            border_3000C_Pump_First.Visibility = Visibility.Visible;
                                            grid_3000W_Dw_Tip.Visibility = Visibility.Hidden;
                                        }

                                        border_6000_Pump_MO.Visibility = Visibility.Hidden;
                                    }

                                    //Grid_PD
                                    grid_PD_Single.Margin = new Thickness(414, 185, 0, 0);

                                    //Row_RedCurr\Ford\Back\PD1_8
                                    double height_1_3 = 30;
                                    // This is the same 30-row forward/back block and PD collapse
                                    // as the C branch of this case, with the PD grid at top 185.
                                    row_RedCurr_Single.Height = new GridLength(height_1_3);
                                    row_Ford_Single.Height = new GridLength(height_1_3);
                                    row_Back_Single.Height = new GridLength(height_1_3);
                                    row_WaterFlow_Single.Height = new GridLength(height_1_3);

                                    row_PD1_Single.Height = new GridLength(0);
                                    row_PD2_Single.Height = new GridLength(0);
                                    row_PD3_Single.Height = new GridLength(0);
                                    row_PD4_Single.Height = new GridLength(0);
                                    row_PD5_Single.Height = new GridLength(0);
                                    row_PD6_Single.Height = new GridLength(0);
                                    row_PD7_Single.Height = new GridLength(0);
                                    row_PD8_Single.Height = new GridLength(0);

                                    // 16 LED plus 4 + 4 margin gives 24 inside the 30 rows,
                                    // matching the C branch.
                                    Thickness led_Margin = new Thickness(0, 4, 0, 4);
                                    myLED_RedCurr_Single.Margin = led_Margin;
                                    myLED_WaterFlow_Single.Margin = led_Margin;

                                    double ledsize = 16;
                                    myLED_RedCurr_Single.LED_Size = ledsize;
                                    myLED_WaterFlow_Single.LED_Size = ledsize;

                                    // These resets repeat the C branch, so the 6000W C look does
                                    // not depend on a previous D layout's compressed margins and
                                    // fonts.
                                    Thickness txt_Margin = new Thickness(0, 0, 0, 0);
                                    txt_Red_Single.Margin = txt_Margin;
                                    txt_WaterFlow_Single.Margin = txt_Margin;

                                    double txt_FontSize = 14;
                                    txt_Red_Single.FontSize = txt_FontSize;
                                    txt_WaterFlow_Single.FontSize = txt_FontSize;
                                    lb_Red_Single.FontSize = txt_FontSize;
                                    lb_WaterFlow_Single.FontSize = txt_FontSize;

                                    Thickness lb_Margin = new Thickness(5, 0, 0, 0);
                                    lb_Red_Single.Margin = lb_Margin;
                                    lb_WaterFlow_Single.Margin = lb_Margin;

                                    txt_WaterFlow_Single_Line.Margin = new Thickness(0, -1, 0, 0);



                                    // 15 LED plus 1 + 1 margin gives 17 inside the 18.5 rows
                                    // below.
                                    double mainsize = 15;
                                    myLED_EWBT_Single.LED_Size = mainsize;
                                    myLED_OMT_Single.LED_Size = mainsize;
                                    myLED_OMH_Single.LED_Size = mainsize;
                                    myLED_BoxT.LED_Size = mainsize;
                                    myLED_BoxH.LED_Size = mainsize;
                                    myLED_CPST1.LED_Size = mainsize;
                                    myLED_CPST2.LED_Size = mainsize;
                                    myLED_WBT_First.LED_Size = mainsize;
                                    myLED_WBT_Second.LED_Size = mainsize;
                                    myLED_PumpT_Second.LED_Size = mainsize;

                                    Thickness led_Thickness = new Thickness(0, 1, 0, 1);
                                    myLED_EWBT_Single.Margin = led_Thickness;
                                    myLED_OMT_Single.Margin = led_Thickness;
                                    myLED_OMH_Single.Margin = led_Thickness;
                                    myLED_BoxT.Margin = led_Thickness;
                                    myLED_BoxH.Margin = led_Thickness;
                                    myLED_CPST1.Margin = led_Thickness;
                                    myLED_CPST2.Margin = led_Thickness;
                                    myLED_WBT_First.Margin = led_Thickness;
                                    myLED_WBT_Second.Margin = led_Thickness;
                                    myLED_PumpT_Second.Margin = led_Thickness;

                                    double fsize = 11.5;
                                    lb_EWBT_Single.FontSize = fsize;
                                    lb_OMT_Single.FontSize = fsize;
                                    lb_OMH_Single.FontSize = fsize;
                                    lb_BoxT.FontSize = fsize;
                                    lb_BoxH.FontSize = fsize;
                                    lb_CPST1.FontSize = fsize;
                                    lb_CPST2.FontSize = fsize;
                                    lb_WBT_First.FontSize = fsize;
                                    lb_WBT_Second.FontSize = fsize;
                                    lb_PumpT_Second.FontSize = fsize;


                                    // Top 135 with height 220 falls between the 132 of the D
                                    // layouts and the 140 of the C layout.
                                    grid_TempHumi_Single.Height = 220;
                                    grid_TempHumi_Single.Margin = new Thickness(715, 135, 0, 0);
                                    if (MainWindow.isEnglish)
                                    {
                                        column_TH_LED.Width = new GridLength(160);
                                    }
                                    else
                                    {
                                        column_TH_LED.Width = new GridLength(140);
                                    }

                                    // Three panel rows plus seven temperature/humidity rows give
                                    // 10 × 18.5 = 185 in the 220 grid.
                                    double height = 18.5;
                                    row_QBHT_Single.Height = new GridLength(0);
                                    row_EWBT_Single.Height = new GridLength(height);
                                    row_OWBT_Single.Height = new GridLength(0);
                                    row_OMT_Single.Height = new GridLength(height);
                                    row_OMH_Single.Height = new GridLength(height);
                                    row_CombinerT_Single.Height = new GridLength(0);
                                    row_WBT_Inlet.Height = new GridLength(0);
                                    row_WBT_Outlet.Height = new GridLength(0);
                                    row_SeedWBT_Inlet.Height = new GridLength(0);
                                    row_SeedWBT_Outlet.Height = new GridLength(0);

                                    //Grid_TempHumi
                                    row_BoxT.Height = new GridLength(height);
                                    // All seven second-block rows open at 18.5. The fractional
                                    // height keeps ten rows at 185 rather than the 190 that rows
                                    // of 19 would take.
                                    row_BoxH.Height = new GridLength(height);
                                    row_CPST1.Height = new GridLength(height);
                                    row_CPST2.Height = new GridLength(height);
                                    row_WBT_First.Height = new GridLength(height);
                                    row_WBT_Second.Height = new GridLength(height);
                                    row_PumpT_Second.Height = new GridLength(height);
                                }
                            }
                            else
                            {
                                //G4_Simple
                                if (FiberLaser.dic_G4_Flag[FiberLaser.selectedMod.Value] == true)
                                {
                                    // Unlike the ALL case, this G4 test has an else branch. The
                                    // driver rows, pump columns, txt_V3 and pump-temperature rows
                                    // are therefore set for every non-FPGA module, whatever the
                                    // previous layout was.
                                    row_Driver1.Height = new GridLength(60);
                                    row_Driver2.Height = new GridLength(60);
                                    row_Driver3.Height = new GridLength(0);
                                    row_Driver4.Height = new GridLength(0);

                                    txt_V3.Visibility = Visibility.Hidden;

                                    //行列数目变更 20201127 
                                    double height2 = 158;
                                    // Six × 158 = 948, against 930 in the ALL case's G4 layout and
                                    // 936 for twelve columns of 78.
                                    column_Head_Pump1.Width = new GridLength(height2);
                                    column_Head_Pump2.Width = new GridLength(height2);
                                    column_Head_Pump3.Width = new GridLength(height2);
                                    column_Head_Pump4.Width = new GridLength(height2);
                                    column_Head_Pump5.Width = new GridLength(height2);
                                    column_Head_Pump6.Width = new GridLength(height2);
                                    column_Head_Pump7.Width = new GridLength(0);
                                    column_Head_Pump8.Width = new GridLength(0);
                                    column_Head_Pump9.Width = new GridLength(0);
                                    column_Head_Pump10.Width = new GridLength(0);
                                    column_Head_Pump11.Width = new GridLength(0);
                                    column_Head_Pump12.Width = new GridLength(0);

                                    column_Pump1.Width = new GridLength(height2);
                                    column_Pump2.Width = new GridLength(height2);
                                    column_Pump3.Width = new GridLength(height2);
                                    column_Pump4.Width = new GridLength(height2);
                                    column_Pump5.Width = new GridLength(height2);
                                    column_Pump6.Width = new GridLength(height2);
                                    column_Pump7.Width = new GridLength(0);
                                    column_Pump8.Width = new GridLength(0);
                                    column_Pump9.Width = new GridLength(0);
                                    column_Pump10.Width = new GridLength(0);
                                    column_Pump11.Width = new GridLength(0);
                                    column_Pump12.Width = new GridLength(0);

                                    // Here the rows are collapsed before the version check. For G4
                                    // modules that check can only set them to 0 again.
                                    row_PumpT_LED.Height = new GridLength(0);
                                    row_PumpT_Value.Height = new GridLength(0);
                                    grid_IT_Single.Margin = new Thickness(25, 45, 25, 0);
                                }
                                else
                                {
                                    // Non-G4 layout shows the pump-temperature rows at 30. The
                                    // version check below may still collapse them.
                                    row_Driver1.Height = new GridLength(30);
                                    row_Driver2.Height = new GridLength(30);
                                    row_Driver3.Height = new GridLength(30);
                                    row_Driver4.Height = new GridLength(30);

                                    // txt_V3 is shown again for non-G4 modules, undoing any G4
                                    // hide.
                                    txt_V3.Visibility = Visibility.Visible;

                                    double height2 = 78;
                                    // Twelve × 78 = 936 restores the full pump table after any
                                    // six-column G4 layout.
                                    column_Head_Pump1.Width = new GridLength(height2);
                                    column_Head_Pump2.Width = new GridLength(height2);
                                    column_Head_Pump3.Width = new GridLength(height2);
                                    column_Head_Pump4.Width = new GridLength(height2);
                                    column_Head_Pump5.Width = new GridLength(height2);
                                    column_Head_Pump6.Width = new GridLength(height2);
                                    column_Head_Pump7.Width = new GridLength(height2);
                                    column_Head_Pump8.Width = new GridLength(height2);
                                    column_Head_Pump9.Width = new GridLength(height2);
                                    column_Head_Pump10.Width = new GridLength(height2);
                                    column_Head_Pump11.Width = new GridLength(height2);
                                    column_Head_Pump12.Width = new GridLength(height2);

                                    column_Pump1.Width = new GridLength(height2);
                                    column_Pump2.Width = new GridLength(height2);
                                    column_Pump3.Width = new GridLength(height2);
                                    column_Pump4.Width = new GridLength(height2);
                                    column_Pump5.Width = new GridLength(height2);
                                    column_Pump6.Width = new GridLength(height2);
                                    column_Pump7.Width = new GridLength(height2);
                                    column_Pump8.Width = new GridLength(height2);
                                    column_Pump9.Width = new GridLength(height2);
                                    column_Pump10.Width = new GridLength(height2);
                                    column_Pump11.Width = new GridLength(height2);
                                    column_Pump12.Width = new GridLength(height2);

                                    // 30-high pump-temperature rows are the non-G4 default. The
                                    // version check below overrides them for version 6 or higher,
                                    // or when a version string is present.
                                    row_PumpT_LED.Height = new GridLength(30);
                                    row_PumpT_Value.Height = new GridLength(30);
                                    grid_IT_Single.Margin = new Thickness(25, 30, 25, 0);
                                }

                                //MFSC_6000W 3000W D
                                border_3000C_Pump_First.Visibility = Visibility.Hidden;
                                grid_3000W_Dw_Tip.Visibility = Visibility.Hidden;
                                border_6000_Pump_MO.Visibility = Visibility.Hidden;

                                // Unlike the 3000W case, no link-line visibility depends on the
                                // version here.
                                if (FiberLaser.dic_Version[FiberLaser.selectedMod.Value] != null)
                                {
                                    // A null version array or third element leaves the rows at the
                                    // height chosen above: 0 for G4 and 30 otherwise. For example,
                                    // a non-G4 module reporting 5.5 with no string keeps 30, while
                                    // one reporting 6.1 collapses both to 0.
                                    if (FiberLaser.dic_Version[FiberLaser.selectedMod.Value][2] != null)
                                    {
                                        double ver = (double)FiberLaser.dic_Version[FiberLaser.selectedMod.Value][2];
                                        // A version of 6 or more, or a non-null version string,
                                        // collapses the pump-temperature rows, overriding the 30
                                        // set above.
                                        if (ver >= 6 || FiberLaser.dic_VersionStr[FiberLaser.selectedMod.Value][2] != null)
                                        {
                                            row_PumpT_LED.Height = new GridLength(0);
                                            row_PumpT_Value.Height = new GridLength(0);
                                        }
                                    }
                                }

                                //Grid_PD
                                grid_PD_Single.Margin = new Thickness(414, 185, 0, 0);

                                //Row_RedCurr\Ford\Back\PD1_8
                                double height_1_3 = 30;
                                row_RedCurr_Single.Height = new GridLength(height_1_3);
                                row_Ford_Single.Height = new GridLength(height_1_3);
                                row_Back_Single.Height = new GridLength(height_1_3);
                                row_WaterFlow_Single.Height = new GridLength(height_1_3);

                                row_PD1_Single.Height = new GridLength(0);
                                row_PD2_Single.Height = new GridLength(0);
                                row_PD3_Single.Height = new GridLength(0);
                                row_PD4_Single.Height = new GridLength(0);
                                row_PD5_Single.Height = new GridLength(0);
                                row_PD6_Single.Height = new GridLength(0);
                                row_PD7_Single.Height = new GridLength(0);
                                row_PD8_Single.Height = new GridLength(0);

                                Thickness led_Margin = new Thickness(0, 4, 0, 4);
                                myLED_RedCurr_Single.Margin = led_Margin;
                                myLED_WaterFlow_Single.Margin = led_Margin;

                                double ledsize = 16;
                                myLED_RedCurr_Single.LED_Size = ledsize;
                                myLED_WaterFlow_Single.LED_Size = ledsize;

                                Thickness txt_Margin = new Thickness(0, 0, 0, 0);
                                txt_Red_Single.Margin = txt_Margin;
                                txt_WaterFlow_Single.Margin = txt_Margin;

                                double txt_FontSize = 14;
                                txt_Red_Single.FontSize = txt_FontSize;
                                txt_WaterFlow_Single.FontSize = txt_FontSize;
                                lb_Red_Single.FontSize = txt_FontSize;
                                lb_WaterFlow_Single.FontSize = txt_FontSize;

                                Thickness lb_Margin = new Thickness(5, 0, 0, 0);
                                lb_Red_Single.Margin = lb_Margin;
                                lb_WaterFlow_Single.Margin = lb_Margin;

                                txt_WaterFlow_Single_Line.Margin = new Thickness(0, -1, 0, 0);



                                // 16 LED plus 2 + 2 margin gives 20 inside the 30 rows below.
                                double mainsize = 16;
                                // QBHT is not resized because its row is 0 below. OWBT is resized
                                // because this layout opens it.
                                myLED_EWBT_Single.LED_Size = mainsize;
                                myLED_OWBT_Single.LED_Size = mainsize;
                                myLED_OMT_Single.LED_Size = mainsize;
                                myLED_OMH_Single.LED_Size = mainsize;

                                Thickness led_Thickness = new Thickness(0, 2, 0, 2);
                                myLED_EWBT_Single.Margin = led_Thickness;
                                myLED_OWBT_Single.Margin = led_Thickness;
                                myLED_OMT_Single.Margin = led_Thickness;
                                myLED_OMH_Single.Margin = led_Thickness;

                                double fsize = 14;
                                lb_EWBT_Single.FontSize = fsize;
                                lb_OWBT_Single.FontSize = fsize;
                                lb_OMT_Single.FontSize = fsize;
                                lb_OMH_Single.FontSize = fsize;


                                // Four visible rows × 30 = 120, exactly the grid height set here.
                                grid_TempHumi_Single.Height = 120;
                                grid_TempHumi_Single.Margin = new Thickness(715, 185, 0, 0);
                                if (MainWindow.isEnglish)
                                {
                                    column_TH_LED.Width = new GridLength(145);
                                }
                                else
                                {
                                    column_TH_LED.Width = new GridLength(130);
                                }

                                //Grid_Temphumi
                                double height = 30;
                                // QBHT stays closed here, unlike the ALL case's non-FPGA layout,
                                // which opens it alongside OWBT at 28.
                                row_QBHT_Single.Height = new GridLength(0);
                                row_EWBT_Single.Height = new GridLength(height);
                                row_OWBT_Single.Height = new GridLength(height);
                                row_OMT_Single.Height = new GridLength(height);
                                row_OMH_Single.Height = new GridLength(height);
                                row_CombinerT_Single.Height = new GridLength(0);
                                row_WBT_Inlet.Height = new GridLength(0);
                                row_WBT_Outlet.Height = new GridLength(0);
                                row_SeedWBT_Inlet.Height = new GridLength(0);
                                row_SeedWBT_Outlet.Height = new GridLength(0);

                                row_BoxT.Height = new GridLength(0);
                                row_BoxH.Height = new GridLength(0);
                                row_CPST1.Height = new GridLength(0);
                                row_CPST2.Height = new GridLength(0);
                                row_WBT_First.Height = new GridLength(0);
                                row_WBT_Second.Height = new GridLength(0);
                                row_PumpT_Second.Height = new GridLength(0);
                            }
                        }

                        // Restores the split alarm layout of 33 + 33 only if MainCtrlBoard had
                        // collapsed the extra line to 0, so repeated calls do not reset it.
                        if (FiberLaser.IsMFMC_DW())
                        {
                            // GridLength.Value is the numeric part of the height. A 0 left by the
                            // MainCtrlBoard branch is the signal that the split alarm layout needs
                            // restoring.
                            if (row_Ex_Line.Height.Value == 0)
                            {
                                row_Alarm.Height = new GridLength(33);
                                row_Ex_Line.Height = new GridLength(33);
                            }
                        }
                        break;
                }

                // Applied after every case. P24 modules swap to the 6000 column and IT grids, and
                // all others use the standard pair. With a null selection the grids stay as they
                // were.
                if (FiberLaser.selectedMod != null)
                {
                    // This P24 test is separate from the tests inside the cases, so it also
                    // applies to MainCtrlBoard, whose case body never checks P24.
                    if (FiberLaser.IsFPGA_P24(FiberLaser.selectedMod.Value))
                    {
                        // Hidden is used for all four grids, so the standard and 6000 pairs keep
                        // their layout slots while only one pair shows.
                        grid_Column.Visibility = Visibility.Hidden;
                        grid_IT.Visibility = Visibility.Hidden;
                        grid_6000_Column.Visibility = Visibility.Visible;
                        grid_6000_IT.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        grid_Column.Visibility = Visibility.Visible;
                        grid_IT.Visibility = Visibility.Visible;
                        grid_6000_Column.Visibility = Visibility.Hidden;
                        grid_6000_IT.Visibility = Visibility.Hidden;
                    }
                }
            }

            // Runs whether or not the layout was rebuilt.
            Refresh_Version_FPGA();
            // Any exception from the alarm refresh is discarded, so the layout applied above stays
            // in place. Alarms are refreshed only when a module is selected.
            try
            {
                if (FiberLaser.selectedMod != null)
                {
                    Refresh_Alarm();
                }
            }
            catch
            {
            }
        }
        #endregion
    }
}
