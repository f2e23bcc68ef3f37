/*
 * Lays out the MyMonitor_Test panel to match the module held in FiberLaser.selectedMod, then
 * refreshes its alarm display. The two pump and module flag arrays are replaced on every call.
 * When similarType is false, a switch picks a layout for ModuleEnum.All, for ModuleEnum.UC600W, or
 * for any other value including null. Inside it, FiberLaser.IsFPGA, the dic_MFSC_3000W entry,
 * IsFPGA_P24 and dic_G4_Flag choose row heights, column widths, margins, LED sizes, font sizes and
 * brushes, and MainWindow.isEnglish widens one column. After the switch, IsFPGA_P24 chooses
 * between two pairs of grids. Refresh_Alarm runs last, after the layout has been applied, and only
 * when a module is selected.
 */
using System.Windows;
using static DradaVan.DradaVan;

namespace RalriNia.UserCtrl
{
    /// <summary>
    /// MyMonitor_Test.xaml 的互動邏輯
    /// </summary>
    public partial class MyMonitor_Test : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Flags for the latter 24 pumps. FiberLaser_SelectedModChanged replaces this array on
        /// every call, so every entry reads false until other code sets it again.
        /// </summary>
        bool[] second_PumpSwitch = new bool[24];
        /// <summary>
        /// Flags for the latter 12 modules. Like second_PumpSwitch, it is replaced with a fresh
        /// all-false array at the start of each FiberLaser_SelectedModChanged call.
        /// </summary>
        bool[] second_ModSwitch = new bool[12];

        /// <summary>
        /// Applies the layout for FiberLaser.selectedMod. similarType set to true skips all layout
        /// work. In that case the call only resets the two flag arrays and, if a module is
        /// selected, calls Refresh_Alarm. The method returns nothing and writes only control
        /// properties and the two fields.
        /// </summary>
        private void FiberLaser_SelectedModChanged(bool similarType)
        {
            // 後24顆Pump
            second_PumpSwitch = new bool[24];

            // 後12個Mod
            second_ModSwitch = new bool[12];

            // Only a call with similarType false changes the layout. Example: with similarType
            // true, every row, column, brush and visibility keeps the value set by the previous
            // call.
            if (similarType == false)
            {
                // selectedMod is nullable, because the code reads .Value and compares it with
                // null. A null value matches neither case label, so in C# it falls to default.
                // That is why the default branch checks for null before it reads .Value.
                switch (FiberLaser.selectedMod)
                {
                    // The All case can read selectedMod.Value directly, because matching
                    // ModuleEnum.All means a value is present.
                    case ModuleEnum.All:
                        // Hidden keeps the space of the three main grids in the layout but does
                        // not draw them. grid_Single becomes the visible area, and the rest of
                        // this case lays it out.
                        grid_Main_Column.Visibility = Visibility.Hidden;
                        grid_Main_Row.Visibility = Visibility.Hidden;
                        grid_MainCtrl.Visibility = Visibility.Hidden;
                        grid_Single.Visibility = Visibility.Visible;

                        // Under All, the ID, expiration date, machine date and machine time fields
                        // all get the enabled brushes. UC600W enables all but ID, and the default
                        // branch dims all four with brush_Border_DisEn and brush_Gainsboro.
                        lb_ID.Foreground = brush_Black;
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

                        // The FPGA path chooses among three dic_MFSC_3000W types. Non-FPGA modules
                        // go to the else branch, which depends on dic_G4_Flag instead.
                        if (FiberLaser.IsFPGA(FiberLaser.selectedMod.Value))
                        {
                            // A GridLength of 0 collapses both pump temperature rows. Their
                            // contents stay in the tree but take no height.
                            row_PumpT_LED.Height = new GridLength(0);
                            row_PumpT_Value.Height = new GridLength(0);

                            // cnt holds this module's MFSC_3000W_Type from dic_MFSC_3000W. The
                            // else-if chain below has no final else, so a type other than First,
                            // Second or Both changes none of the controls in those branches.
                            var cnt = FiberLaser.dic_MFSC_3000W[FiberLaser.selectedMod.Value];

                            // First layout: four 30-high rows, with PD1 to PD8 collapsed, and a
                            // temperature and humidity grid that shows the inlet and outlet rows
                            // and hides the Box, CPST and Second rows.
                            if (cnt == MFSC_3000W_Type.MFSC_3000W_First)
                            {
                                // The First layout always hides border_3000C_Pump_First. Only
                                // border_6000_Pump_MO depends on IsFPGA_P24.
                                border_3000C_Pump_First.Visibility = Visibility.Hidden;

                                // border_6000_Pump_MO shows only for P24 modules. This is the same
                                // test that later chooses grid_Column over grid_6000_Column.
                                if (FiberLaser.IsFPGA_P24(FiberLaser.selectedMod.Value))
                                    border_6000_Pump_MO.Visibility = Visibility.Visible;
                                else
                                    border_6000_Pump_MO.Visibility = Visibility.Hidden;

                                // RedCurr, Ford, Back and WaterFlow share one 30 height, so these
                                // four rows take 4 × 30 = 120 in grid_PD_Single.
                                double rowHeight = 30;
                                row_RedCurr_Single.Height = new GridLength(rowHeight);
                                row_Ford_Single.Height = new GridLength(rowHeight);
                                row_Back_Single.Height = new GridLength(rowHeight);
                                row_WaterFlow_Single.Height = new GridLength(rowHeight);

                                // The eight PD rows are collapsed here. Only the Second layout
                                // gives them height (19 each).
                                row_PD1_Single.Height = new GridLength(0);
                                row_PD2_Single.Height = new GridLength(0);
                                row_PD3_Single.Height = new GridLength(0);
                                row_PD4_Single.Height = new GridLength(0);
                                row_PD5_Single.Height = new GridLength(0);
                                row_PD6_Single.Height = new GridLength(0);
                                row_PD7_Single.Height = new GridLength(0);
                                row_PD8_Single.Height = new GridLength(0);

                                // Nine LEDs of the temperature and humidity block are set to size
                                // 16. The Second and Both layouts use 15 to fit their smaller
                                // rows.
                                double ledSize = 16;
                                myLED_QBHT_Single.LED_Size = ledSize;
                                myLED_EWBT_Single.LED_Size = ledSize;
                                myLED_OMT_Single.LED_Size = ledSize;
                                myLED_OMH_Single.LED_Size = ledSize;
                                myLED_CombinerT_Single.LED_Size = ledSize;
                                myLED_WBT_Inlet.LED_Size = ledSize;
                                myLED_WBT_Outlet.LED_Size = ledSize;
                                myLED_SeedWBT_Inlet.LED_Size = ledSize;
                                myLED_SeedWBT_Outlet.LED_Size = ledSize;

                                // A 2 top and 2 bottom margin around a 16 LED needs 20. That
                                // matches the 20 row height set below, so each LED fills its row.
                                Thickness thickness = new Thickness(0, 2, 0, 2);
                                myLED_QBHT_Single.Margin = thickness;
                                myLED_EWBT_Single.Margin = thickness;
                                myLED_OMT_Single.Margin = thickness;
                                myLED_OMH_Single.Margin = thickness;
                                myLED_CombinerT_Single.Margin = thickness;
                                myLED_WBT_Inlet.Margin = thickness;
                                myLED_WBT_Outlet.Margin = thickness;
                                myLED_SeedWBT_Inlet.Margin = thickness;
                                myLED_SeedWBT_Outlet.Margin = thickness;

                                // Labels use font size 14 here. Layouts with more rows drop to
                                // 11.5.
                                double fontSize = 14;
                                lb_QBHT_Single.FontSize = fontSize;
                                lb_EWBT_Single.FontSize = fontSize;
                                lb_OMT_Single.FontSize = fontSize;
                                lb_OMH_Single.FontSize = fontSize;
                                lb_CombinerT_Single.FontSize = fontSize;
                                lb_WBT_Inlet.FontSize = fontSize;
                                lb_WBT_Outlet.FontSize = fontSize;
                                lb_SeedWBT_Inlet.FontSize = fontSize;
                                lb_SeedWBT_Outlet.FontSize = fontSize;

                                // The grid is 200 high with left and top margins of 715 and 140.
                                // Nine rows at 20 use 180 of it.
                                grid_TempHumi_Single.Height = 200;
                                grid_TempHumi_Single.Margin = new Thickness(715, 140, 0, 0);

                                // English labels get the wider LED column: 200 against 175 for the
                                // other language.
                                if (MainWindow.isEnglish)
                                    column_TH_LED.Width = new GridLength(200);
                                else
                                    column_TH_LED.Width = new GridLength(175);

                                // Nine rows get 20: QBHT, EWBT, OMT, OMH, CombinerT and the four
                                // inlet and outlet rows. OWBT is collapsed. Total 9 × 20 = 180
                                // within the grid's 200.
                                double rowHeight_small = 20;
                                row_QBHT_Single.Height = new GridLength(rowHeight_small);
                                row_EWBT_Single.Height = new GridLength(rowHeight_small);
                                row_OWBT_Single.Height = new GridLength(0);
                                row_OMT_Single.Height = new GridLength(rowHeight_small);
                                row_OMH_Single.Height = new GridLength(rowHeight_small);
                                row_CombinerT_Single.Height = new GridLength(rowHeight_small);
                                row_WBT_Inlet.Height = new GridLength(rowHeight_small);
                                row_WBT_Outlet.Height = new GridLength(rowHeight_small);
                                row_SeedWBT_Inlet.Height = new GridLength(rowHeight_small);
                                row_SeedWBT_Outlet.Height = new GridLength(rowHeight_small);

                                // The Box, CPST, WBT_First, WBT_Second and PumpT_Second rows are
                                // collapsed for First, because this layout shows the inlet and
                                // outlet rows in their place.
                                row_BoxT.Height = new GridLength(0);
                                row_BoxH.Height = new GridLength(0);
                                row_CPST1.Height = new GridLength(0);
                                row_CPST2.Height = new GridLength(0);
                                row_WBT_First.Height = new GridLength(0);
                                row_WBT_Second.Height = new GridLength(0);
                                row_PumpT_Second.Height = new GridLength(0);
                            }
                            else if (cnt == MFSC_3000W_Type.MFSC_3000W_Second)
                            {
                                // Second and Both choose the borders the same way. A P24 module
                                // shows border_6000_Pump_MO; any other shows
                                // border_3000C_Pump_First. Exactly one of the two is Visible.
                                if (FiberLaser.IsFPGA_P24(FiberLaser.selectedMod.Value))
                                {
                                    border_3000C_Pump_First.Visibility = Visibility.Hidden;
                                    border_6000_Pump_MO.Visibility = Visibility.Visible;
                                }
                                else
                                {
                                    border_3000C_Pump_First.Visibility = Visibility.Visible;
                                    border_6000_Pump_MO.Visibility = Visibility.Hidden;
                                }

                                // The Second layout makes grid_PD_Single 265 high and moves it up
                                // to a top margin of 130, so that the eight PD rows fit.
                                grid_PD_Single.Height = 265;
                                grid_PD_Single.Margin = new Thickness(414, 130, 0, 0);

                                // One GridLength of 19 is shared by ten rows: RedCurr, PD1 to PD8
                                // and WaterFlow. They take 10 × 19 = 190 of the 265. GridLength is
                                // a struct, so each assignment stores its own copy.
                                GridLength gridLength = new GridLength(19);
                                row_RedCurr_Single.Height = gridLength;
                                row_PD1_Single.Height = gridLength;
                                row_PD2_Single.Height = gridLength;
                                row_PD3_Single.Height = gridLength;
                                row_PD4_Single.Height = gridLength;
                                row_PD5_Single.Height = gridLength;
                                row_PD6_Single.Height = gridLength;
                                row_PD7_Single.Height = gridLength;
                                row_PD8_Single.Height = gridLength;
                                row_WaterFlow_Single.Height = gridLength;
                                // Ford and Back are collapsed in the Second layout. The PD rows
                                // are shown in their place.
                                row_Ford_Single.Height = new GridLength(0);
                                row_Back_Single.Height = new GridLength(0);

                                // A 1 top and 1 bottom margin plus an LED size of 15 adds up to
                                // 17. That stays within the 19 rows set above.
                                Thickness thickness = new Thickness(0, 1, 0, 1);
                                myLED_RedCurr_Single.Margin = thickness;
                                myLED_WaterFlow_Single.Margin = thickness;
                                double ledSize = 15;
                                myLED_RedCurr_Single.LED_Size = ledSize;
                                myLED_WaterFlow_Single.LED_Size = ledSize;

                                // thickness is reused for each group. Each new Thickness replaces
                                // the value, and controls set earlier keep the copy they were
                                // given.
                                thickness = new Thickness(0, 0, 0, 1);
                                txt_Red_Single.Margin = thickness;
                                txt_WaterFlow_Single.Margin = thickness;
                                // 11.5 is used for both the text boxes and the labels of RedCurr
                                // and WaterFlow, so they fit the 19 rows.
                                double fontSize = 11.5;
                                txt_Red_Single.FontSize = fontSize;
                                txt_WaterFlow_Single.FontSize = fontSize;
                                lb_Red_Single.FontSize = fontSize;
                                lb_WaterFlow_Single.FontSize = fontSize;


                                // A top margin of -3 moves the RedCurr and WaterFlow labels up by
                                // 3, which keeps 11.5 text within the 19 rows.
                                thickness = new Thickness(5, -3, 0, 0);
                                lb_Red_Single.Margin = thickness;
                                lb_WaterFlow_Single.Margin = thickness;

                                // In this layout the separator line under WaterFlow is hidden.
                                // Hidden keeps its layout space.
                                txt_WaterFlow_Single_Line.Visibility = Visibility.Hidden;

                                // Twelve LEDs of the temperature block go to 15. This includes the
                                // Box, CPST, WBT and PumpT_Second LEDs that First leaves alone.
                                ledSize = 15;
                                myLED_QBHT_Single.LED_Size = ledSize;
                                myLED_EWBT_Single.LED_Size = ledSize;
                                myLED_OMT_Single.LED_Size = ledSize;
                                myLED_OMH_Single.LED_Size = ledSize;
                                myLED_CombinerT_Single.LED_Size = ledSize;
                                myLED_BoxT.LED_Size = ledSize;
                                myLED_BoxH.LED_Size = ledSize;
                                myLED_CPST1.LED_Size = ledSize;
                                myLED_CPST2.LED_Size = ledSize;
                                myLED_WBT_First.LED_Size = ledSize;
                                myLED_WBT_Second.LED_Size = ledSize;
                                myLED_PumpT_Second.LED_Size = ledSize;

                                // A 1 top and 1 bottom margin with 15 LEDs needs 17, which matches
                                // the 17 rows set below.
                                thickness = new Thickness(0, 1, 0, 1);
                                myLED_QBHT_Single.Margin = thickness;
                                myLED_EWBT_Single.Margin = thickness;
                                myLED_OMT_Single.Margin = thickness;
                                myLED_OMH_Single.Margin = thickness;
                                myLED_CombinerT_Single.Margin = thickness;
                                myLED_BoxT.Margin = thickness;
                                myLED_BoxH.Margin = thickness;
                                myLED_CPST1.Margin = thickness;
                                myLED_CPST2.Margin = thickness;
                                myLED_WBT_First.Margin = thickness;
                                myLED_WBT_Second.Margin = thickness;
                                myLED_PumpT_Second.Margin = thickness;

                                // All twelve matching labels use 11.5, the same size as the
                                // RedCurr and WaterFlow labels above.
                                fontSize = 11.5;
                                lb_QBHT_Single.FontSize = fontSize;
                                lb_EWBT_Single.FontSize = fontSize;
                                lb_OMT_Single.FontSize = fontSize;
                                lb_OMH_Single.FontSize = fontSize;
                                lb_CombinerT_Single.FontSize = fontSize;
                                lb_BoxT.FontSize = fontSize;
                                lb_BoxH.FontSize = fontSize;
                                lb_CPST1.FontSize = fontSize;
                                lb_CPST2.FontSize = fontSize;
                                lb_WBT_First.FontSize = fontSize;
                                lb_WBT_Second.FontSize = fontSize;
                                lb_PumpT_Second.FontSize = fontSize;


                                // The grid grows to 220 and rises to a top margin of 124, which
                                // makes room for twelve rows.
                                grid_TempHumi_Single.Height = 220;
                                grid_TempHumi_Single.Margin = new Thickness(715, 124, 0, 0);

                                // With more rows shown, the LED column narrows: 160 for English
                                // and 140 otherwise, against 200 and 175 in First.
                                if (MainWindow.isEnglish)
                                    column_TH_LED.Width = new GridLength(160);
                                else
                                    column_TH_LED.Width = new GridLength(140);

                                // Twelve rows at 17 use 204 of the 220 height. They are QBHT,
                                // EWBT, OMT, OMH, CombinerT, BoxT, BoxH, CPST1, CPST2, WBT_First,
                                // WBT_Second and PumpT_Second. OWBT and the four inlet and outlet
                                // rows are collapsed.
                                double rowHeight_small = 17;
                                row_QBHT_Single.Height = new GridLength(rowHeight_small);
                                row_EWBT_Single.Height = new GridLength(rowHeight_small);
                                row_OWBT_Single.Height = new GridLength(0);
                                row_OMT_Single.Height = new GridLength(rowHeight_small);
                                row_OMH_Single.Height = new GridLength(rowHeight_small);
                                row_CombinerT_Single.Height = new GridLength(rowHeight_small);
                                row_WBT_Inlet.Height = new GridLength(0);
                                row_WBT_Outlet.Height = new GridLength(0);
                                row_SeedWBT_Inlet.Height = new GridLength(0);
                                row_SeedWBT_Outlet.Height = new GridLength(0);
                                row_BoxT.Height = new GridLength(rowHeight_small);
                                row_BoxH.Height = new GridLength(rowHeight_small);
                                row_CPST1.Height = new GridLength(rowHeight_small);
                                row_CPST2.Height = new GridLength(rowHeight_small);
                                row_WBT_First.Height = new GridLength(rowHeight_small);
                                row_WBT_Second.Height = new GridLength(rowHeight_small);
                                row_PumpT_Second.Height = new GridLength(rowHeight_small);
                            }
                            else if (cnt == MFSC_3000W_Type.MFSC_3000W_Both)
                            {
                                // Both matches First in the PD grid (four 30 rows, PD rows
                                // collapsed) and matches Second in the temperature block, except
                                // that CombinerT is collapsed.
                                if (FiberLaser.IsFPGA_P24(FiberLaser.selectedMod.Value))
                                {
                                    border_3000C_Pump_First.Visibility = Visibility.Hidden;
                                    border_6000_Pump_MO.Visibility = Visibility.Visible;
                                }
                                else
                                {
                                    border_3000C_Pump_First.Visibility = Visibility.Visible;
                                    border_6000_Pump_MO.Visibility = Visibility.Hidden;
                                }

                                // 4 × 30 = 120, as in First. grid_PD_Single height and margin are
                                // not set on this path.
                                double rowHeight = 30;
                                row_RedCurr_Single.Height = new GridLength(rowHeight);
                                row_Ford_Single.Height = new GridLength(rowHeight);
                                row_Back_Single.Height = new GridLength(rowHeight);
                                row_WaterFlow_Single.Height = new GridLength(rowHeight);

                                row_PD1_Single.Height = new GridLength(0);
                                row_PD2_Single.Height = new GridLength(0);
                                row_PD3_Single.Height = new GridLength(0);
                                row_PD4_Single.Height = new GridLength(0);
                                row_PD5_Single.Height = new GridLength(0);
                                row_PD6_Single.Height = new GridLength(0);
                                row_PD7_Single.Height = new GridLength(0);
                                row_PD8_Single.Height = new GridLength(0);

                                // Eleven LEDs are set to 15. CombinerT is left out because its row
                                // is collapsed below.
                                double ledSize = 15;
                                myLED_QBHT_Single.LED_Size = ledSize;
                                myLED_EWBT_Single.LED_Size = ledSize;
                                myLED_OMT_Single.LED_Size = ledSize;
                                myLED_OMH_Single.LED_Size = ledSize;
                                myLED_BoxT.LED_Size = ledSize;
                                myLED_BoxH.LED_Size = ledSize;
                                myLED_CPST1.LED_Size = ledSize;
                                myLED_CPST2.LED_Size = ledSize;
                                myLED_WBT_First.LED_Size = ledSize;
                                myLED_WBT_Second.LED_Size = ledSize;
                                myLED_PumpT_Second.LED_Size = ledSize;

                                // 1 + 15 + 1 = 17, which equals the 17 row height below.
                                Thickness thickness = new Thickness(0, 1, 0, 1);
                                myLED_QBHT_Single.Margin = thickness;
                                myLED_EWBT_Single.Margin = thickness;
                                myLED_OMT_Single.Margin = thickness;
                                myLED_OMH_Single.Margin = thickness;
                                myLED_BoxT.Margin = thickness;
                                myLED_BoxH.Margin = thickness;
                                myLED_CPST1.Margin = thickness;
                                myLED_CPST2.Margin = thickness;
                                myLED_WBT_First.Margin = thickness;
                                myLED_WBT_Second.Margin = thickness;
                                myLED_PumpT_Second.Margin = thickness;

                                // Eleven labels at 11.5, matching the LEDs above.
                                double fontSize = 11.5;
                                lb_QBHT_Single.FontSize = fontSize;
                                lb_EWBT_Single.FontSize = fontSize;
                                lb_OMT_Single.FontSize = fontSize;
                                lb_OMH_Single.FontSize = fontSize;
                                lb_BoxT.FontSize = fontSize;
                                lb_BoxH.FontSize = fontSize;
                                lb_CPST1.FontSize = fontSize;
                                lb_CPST2.FontSize = fontSize;
                                lb_WBT_First.FontSize = fontSize;
                                lb_WBT_Second.FontSize = fontSize;
                                lb_PumpT_Second.FontSize = fontSize;

                                // The grid is 220 high with a top margin of 130, 6 lower than in
                                // Second, because one row fewer is shown.
                                grid_TempHumi_Single.Height = 220;
                                grid_TempHumi_Single.Margin = new Thickness(715, 130, 0, 0);

                                // As in Second: 160 for English, 140 otherwise.
                                if (MainWindow.isEnglish)
                                    column_TH_LED.Width = new GridLength(160);
                                else
                                    column_TH_LED.Width = new GridLength(140);

                                // Eleven rows at 17 use 187 of the 220 height: QBHT, EWBT, OMT,
                                // OMH and the seven Box, CPST, WBT and PumpT_Second rows.
                                double rowHeight_small = 17;
                                row_QBHT_Single.Height = new GridLength(rowHeight_small);
                                row_EWBT_Single.Height = new GridLength(rowHeight_small);
                                row_OWBT_Single.Height = new GridLength(0);
                                row_OMT_Single.Height = new GridLength(rowHeight_small);
                                row_OMH_Single.Height = new GridLength(rowHeight_small);
                                // CombinerT is collapsed only in Both. First and Second give it
                                // height.
                                row_CombinerT_Single.Height = new GridLength(0);
                                row_WBT_Inlet.Height = new GridLength(0);
                                row_WBT_Outlet.Height = new GridLength(0);
                                row_SeedWBT_Inlet.Height = new GridLength(0);
                                row_SeedWBT_Outlet.Height = new GridLength(0);

                                row_BoxT.Height = new GridLength(rowHeight_small);
                                row_BoxH.Height = new GridLength(rowHeight_small);
                                row_CPST1.Height = new GridLength(rowHeight_small);
                                row_CPST2.Height = new GridLength(rowHeight_small);
                                row_WBT_First.Height = new GridLength(rowHeight_small);
                                row_WBT_Second.Height = new GridLength(rowHeight_small);
                                row_PumpT_Second.Height = new GridLength(rowHeight_small);
                            }
                        }
                        else
                        {
                            // The indexer reads this module's flag from dic_G4_Flag. true means a
                            // two-driver, six-pump layout.
                            if (FiberLaser.dic_G4_Flag[FiberLaser.selectedMod.Value] == true)
                            {
                                // Two drivers at 60 give the same total as four at 30: 2 × 60 = 4
                                // × 30 = 120. The driver area keeps its height in either layout.
                                row_Driver1.Height = new GridLength(60);
                                row_Driver2.Height = new GridLength(60);
                                row_Driver3.Height = new GridLength(0);
                                row_Driver4.Height = new GridLength(0);
                                // txt_V3 is hidden in the two-driver layout.
                                txt_V3.Visibility = Visibility.Hidden;

                                // Six columns at 155 take 930, close to the 12 × 78 = 936 of the
                                // twelve-column layout. The pump area keeps about the same width.
                                // Columns 7 to 12 are collapsed with width 0.
                                var width = 155.0;
                                column_Head_Pump1.Width = new GridLength(width);
                                column_Head_Pump2.Width = new GridLength(width);
                                column_Head_Pump3.Width = new GridLength(width);
                                column_Head_Pump4.Width = new GridLength(width);
                                column_Head_Pump5.Width = new GridLength(width);
                                column_Head_Pump6.Width = new GridLength(width);
                                column_Head_Pump7.Width = new GridLength(0);
                                column_Head_Pump8.Width = new GridLength(0);
                                column_Head_Pump9.Width = new GridLength(0);
                                column_Head_Pump10.Width = new GridLength(0);
                                column_Head_Pump11.Width = new GridLength(0);
                                column_Head_Pump12.Width = new GridLength(0);

                                // The header columns and body columns get the same widths, so each
                                // pump header lines up with its column.
                                column_Pump1.Width = new GridLength(width);
                                column_Pump2.Width = new GridLength(width);
                                column_Pump3.Width = new GridLength(width);
                                column_Pump4.Width = new GridLength(width);
                                column_Pump5.Width = new GridLength(width);
                                column_Pump6.Width = new GridLength(width);
                                column_Pump7.Width = new GridLength(0);
                                column_Pump8.Width = new GridLength(0);
                                column_Pump9.Width = new GridLength(0);
                                column_Pump10.Width = new GridLength(0);
                                column_Pump11.Width = new GridLength(0);
                                column_Pump12.Width = new GridLength(0);

                                // Pump temperature rows are collapsed in the G4 layout.
                                row_PumpT_LED.Height = new GridLength(0);
                                row_PumpT_Value.Height = new GridLength(0);

                                // A top margin of 45 moves grid_IT_Single down. The twelve-pump
                                // layout in the default branch uses 30.
                                grid_IT_Single.Margin = new Thickness(25, 45, 25, 0);
                            }

                            // Non-FPGA modules show neither pump border, whatever dic_G4_Flag
                            // holds.
                            border_3000C_Pump_First.Visibility = Visibility.Hidden;
                            border_6000_Pump_MO.Visibility = Visibility.Hidden;

                            // As in the FPGA First layout: four 30 rows and eight collapsed PD
                            // rows.
                            double rowHeight = 30;
                            row_RedCurr_Single.Height = new GridLength(rowHeight);
                            row_Ford_Single.Height = new GridLength(rowHeight);
                            row_Back_Single.Height = new GridLength(rowHeight);
                            row_WaterFlow_Single.Height = new GridLength(rowHeight);

                            row_PD1_Single.Height = new GridLength(0);
                            row_PD2_Single.Height = new GridLength(0);
                            row_PD3_Single.Height = new GridLength(0);
                            row_PD4_Single.Height = new GridLength(0);
                            row_PD5_Single.Height = new GridLength(0);
                            row_PD6_Single.Height = new GridLength(0);
                            row_PD7_Single.Height = new GridLength(0);
                            row_PD8_Single.Height = new GridLength(0);

                            // These five LEDs include OWBT, which is visible only in non-FPGA
                            // layouts.
                            double ledSize = 16;
                            myLED_QBHT_Single.LED_Size = ledSize;
                            myLED_EWBT_Single.LED_Size = ledSize;
                            myLED_OWBT_Single.LED_Size = ledSize;
                            myLED_OMT_Single.LED_Size = ledSize;
                            myLED_OMH_Single.LED_Size = ledSize;

                            // 2 + 16 + 2 = 20, which fits within the 28 rows below.
                            Thickness thickness = new Thickness(0, 2, 0, 2);
                            myLED_QBHT_Single.Margin = thickness;
                            myLED_EWBT_Single.Margin = thickness;
                            myLED_OWBT_Single.Margin = thickness;
                            myLED_OMT_Single.Margin = thickness;
                            myLED_OMH_Single.Margin = thickness;

                            double fontSize = 14;
                            lb_QBHT_Single.FontSize = fontSize;
                            lb_EWBT_Single.FontSize = fontSize;
                            lb_OWBT_Single.FontSize = fontSize;
                            lb_OMT_Single.FontSize = fontSize;
                            lb_OMH_Single.FontSize = fontSize;

                            // The grid is 200 high with a top margin of 175, lower than the FPGA
                            // layouts because fewer rows are shown.
                            grid_TempHumi_Single.Height = 200;
                            grid_TempHumi_Single.Margin = new Thickness(715, 175, 0, 0);

                            // Non-FPGA layouts use the narrowest LED column: 145 for English and
                            // 130 otherwise.
                            if (MainWindow.isEnglish)
                                column_TH_LED.Width = new GridLength(145);
                            else
                                column_TH_LED.Width = new GridLength(130);

                            // Five rows at 28 use 140 of the 200 height: QBHT, EWBT, OWBT, OMT and
                            // OMH. All other temperature rows are collapsed.
                            double rowHeight_small = 28;
                            row_QBHT_Single.Height = new GridLength(rowHeight_small);
                            row_EWBT_Single.Height = new GridLength(rowHeight_small);
                            row_OWBT_Single.Height = new GridLength(rowHeight_small);
                            row_OMT_Single.Height = new GridLength(rowHeight_small);
                            row_OMH_Single.Height = new GridLength(rowHeight_small);
                            row_CombinerT_Single.Height = new GridLength(0);
                            row_WBT_Inlet.Height = new GridLength(0);
                            row_WBT_Outlet.Height = new GridLength(0);
                            row_SeedWBT_Inlet.Height = new GridLength(0);
                            row_SeedWBT_Outlet.Height = new GridLength(0);

                            // The Box, CPST and WBT rows and PumpT_Second are collapsed.
                            row_BoxT.Height = new GridLength(0);
                            row_BoxH.Height = new GridLength(0);
                            row_CPST1.Height = new GridLength(0);
                            row_CPST2.Height = new GridLength(0);
                            row_WBT_First.Height = new GridLength(0);
                            row_WBT_Second.Height = new GridLength(0);
                            row_PumpT_Second.Height = new GridLength(0);
                        }

                        // Unlike the default branch, this case does not call Refresh_Version.
                        break;
                    // UC600W shows the three main grids instead of grid_Single and swaps which
                    // status LEDs appear.
                    case ModuleEnum.UC600W:
                        // Collapsed removes PowerRun and Red from layout entirely, so the E_Stop,
                        // Locked and Expire LEDs close the gap. The default branch reverses all
                        // five.
                        myLED_PowerRun.Visibility = Visibility.Collapsed;
                        myLED_Red.Visibility = Visibility.Collapsed;
                        myLED_E_Stop.Visibility = Visibility.Visible;
                        myLED_Locked.Visibility = Visibility.Visible;
                        myLED_Expire.Visibility = Visibility.Visible;
                        // column_Lock gets a fixed width of 180 in this case only.
                        column_Lock.Width = new GridLength(180);

                        // The three main grids become visible and grid_Single is hidden, the
                        // reverse of the All and default branches.
                        grid_Main_Column.Visibility = Visibility.Visible;
                        grid_Main_Row.Visibility = Visibility.Visible;
                        grid_MainCtrl.Visibility = Visibility.Visible;
                        grid_Single.Visibility = Visibility.Hidden;

                        // The RedCurr row of the main grid is collapsed.
                        row_RedCurr.Height = new GridLength(0);

                        // grid_MB_PD is sized 120 high with left and top margins of 362 and 185.
                        grid_MB_PD.Height = 120;
                        grid_MB_PD.Margin = new Thickness(362, 185, 0, 0);

                        // In this case only the ID field uses the dimmed brushes. The three date
                        // and time fields below keep the enabled ones.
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
                        break;
                    // This branch handles every value other than All and UC600W, and also the null
                    // case.
                    default:                        
                        // The status LEDs are set back to PowerRun and Red, and E_Stop, Locked and
                        // Expire are collapsed.
                        myLED_PowerRun.Visibility = Visibility.Visible;
                        myLED_Red.Visibility = Visibility.Visible;
                        myLED_E_Stop.Visibility = Visibility.Collapsed;
                        myLED_Locked.Visibility = Visibility.Collapsed;
                        myLED_Expire.Visibility = Visibility.Collapsed;

                        // As under All, grid_Single is the visible area and the main grids are
                        // hidden.
                        grid_Main_Column.Visibility = Visibility.Hidden;
                        grid_Main_Row.Visibility = Visibility.Hidden;
                        grid_MainCtrl.Visibility = Visibility.Hidden;
                        grid_Single.Visibility = Visibility.Visible;

                        // The ID, expiration date, machine date and machine time fields all use
                        // the dimmed brushes.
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

                        // This check is needed because a null selectedMod reaches default. Null
                        // skips all the layout below but still calls Refresh_Version.
                        if (FiberLaser.selectedMod != null)
                        {
                            // The FPGA path first sets the twelve-pump, four-driver layout and
                            // then applies the dic_MFSC_3000W type. The All case instead leaves
                            // drivers and pump columns alone for FPGA modules.
                            if (FiberLaser.IsFPGA(FiberLaser.selectedMod.Value))
                            {
                                // Four drivers at 30 each, with txt_V3 shown.
                                row_Driver1.Height = new GridLength(30);
                                row_Driver2.Height = new GridLength(30);
                                row_Driver3.Height = new GridLength(30);
                                row_Driver4.Height = new GridLength(30);
                                txt_V3.Visibility = Visibility.Visible;

                                // Twelve columns at 78 use 936.
                                var width = 78.0;
                                column_Head_Pump1.Width = new GridLength(width);
                                column_Head_Pump2.Width = new GridLength(width);
                                column_Head_Pump3.Width = new GridLength(width);
                                column_Head_Pump4.Width = new GridLength(width);
                                column_Head_Pump5.Width = new GridLength(width);
                                column_Head_Pump6.Width = new GridLength(width);
                                column_Head_Pump7.Width = new GridLength(width);
                                column_Head_Pump8.Width = new GridLength(width);
                                column_Head_Pump9.Width = new GridLength(width);
                                column_Head_Pump10.Width = new GridLength(width);
                                column_Head_Pump11.Width = new GridLength(width);
                                column_Head_Pump12.Width = new GridLength(width);

                                column_Pump1.Width = new GridLength(width);
                                column_Pump2.Width = new GridLength(width);
                                column_Pump3.Width = new GridLength(width);
                                column_Pump4.Width = new GridLength(width);
                                column_Pump5.Width = new GridLength(width);
                                column_Pump6.Width = new GridLength(width);
                                column_Pump7.Width = new GridLength(width);
                                column_Pump8.Width = new GridLength(width);
                                column_Pump9.Width = new GridLength(width);
                                column_Pump10.Width = new GridLength(width);
                                column_Pump11.Width = new GridLength(width);
                                column_Pump12.Width = new GridLength(width);

                                // Pump temperature rows are collapsed for FPGA modules, as under
                                // All.
                                row_PumpT_LED.Height = new GridLength(0);
                                row_PumpT_Value.Height = new GridLength(0);

                                // A top margin of 30 for the twelve-pump layout, against 45 for
                                // the G4 layouts.
                                grid_IT_Single.Margin = new Thickness(25, 30, 25, 0);

                                // Same lookup as under All. A type outside the three values
                                // changes only the settings already made above.
                                var cnt = FiberLaser.dic_MFSC_3000W[FiberLaser.selectedMod.Value];
                                // Default First layout. It differs from All First by moving
                                // grid_PD_Single to top margin 185, by setting the RedCurr and
                                // WaterFlow controls, and by collapsing QBHT.
                                if (cnt == MFSC_3000W_Type.MFSC_3000W_First)
                                {
                                    border_3000C_Pump_First.Visibility = Visibility.Hidden;

                                    if (FiberLaser.IsFPGA_P24(FiberLaser.selectedMod.Value))
                                        border_6000_Pump_MO.Visibility = Visibility.Visible;
                                    else
                                        border_6000_Pump_MO.Visibility = Visibility.Hidden;

                                    // Only the top margin of grid_PD_Single is set here. Its
                                    // height keeps whatever an earlier call gave it, such as 265
                                    // from a Second layout.
                                    grid_PD_Single.Margin = new Thickness(414, 185, 0, 0);

                                    double rowHeight = 30;
                                    row_RedCurr_Single.Height = new GridLength(rowHeight);
                                    row_Ford_Single.Height = new GridLength(rowHeight);
                                    row_Back_Single.Height = new GridLength(rowHeight);
                                    row_WaterFlow_Single.Height = new GridLength(rowHeight);

                                    row_PD1_Single.Height = new GridLength(0);
                                    row_PD2_Single.Height = new GridLength(0);
                                    row_PD3_Single.Height = new GridLength(0);
                                    row_PD4_Single.Height = new GridLength(0);
                                    row_PD5_Single.Height = new GridLength(0);
                                    row_PD6_Single.Height = new GridLength(0);
                                    row_PD7_Single.Height = new GridLength(0);
                                    row_PD8_Single.Height = new GridLength(0);

                                    // A 4 top and 4 bottom margin plus a 16 LED adds up to 24
                                    // within the 30 rows. Second instead uses 1 + 15 + 1 in 19
                                    // rows.
                                    Thickness thickness = new Thickness(0, 4, 0, 4);
                                    myLED_RedCurr_Single.Margin = thickness;
                                    myLED_WaterFlow_Single.Margin = thickness;
                                    double ledSize = 16;
                                    myLED_RedCurr_Single.LED_Size = ledSize;
                                    myLED_WaterFlow_Single.LED_Size = ledSize;

                                    // Zero margins and font size 14 undo the smaller Second
                                    // settings (margin 0,0,0,1 and 11.5) for these text boxes and
                                    // labels.
                                    thickness = new Thickness(0, 0, 0, 0);
                                    txt_Red_Single.Margin = thickness;
                                    txt_WaterFlow_Single.Margin = thickness;
                                    double fontSize = 14;
                                    txt_Red_Single.FontSize = fontSize;
                                    txt_WaterFlow_Single.FontSize = fontSize;
                                    lb_Red_Single.FontSize = fontSize;
                                    lb_WaterFlow_Single.FontSize = fontSize;

                                    // Left 5 and top 0 reverse the -3 top offset that Second uses
                                    // on these labels.
                                    thickness = new Thickness(5, 0, 0, 0);
                                    lb_Red_Single.Margin = thickness;
                                    lb_WaterFlow_Single.Margin = thickness;

                                    // The separator line under WaterFlow gets a top margin of -1.
                                    // Second uses -4.
                                    txt_WaterFlow_Single_Line.Margin = new Thickness(0, -1, 0, 0);

                                    // QBHT is not resized on this path because its row is
                                    // collapsed below.
                                    ledSize = 16;
                                    myLED_EWBT_Single.LED_Size = ledSize;
                                    myLED_OMT_Single.LED_Size = ledSize;
                                    myLED_OMH_Single.LED_Size = ledSize;
                                    myLED_CombinerT_Single.LED_Size = ledSize;
                                    myLED_WBT_Inlet.LED_Size = ledSize;
                                    myLED_WBT_Outlet.LED_Size = ledSize;
                                    myLED_SeedWBT_Inlet.LED_Size = ledSize;
                                    myLED_SeedWBT_Outlet.LED_Size = ledSize;

                                    thickness = new Thickness(0, 2, 0, 2);
                                    myLED_EWBT_Single.Margin = thickness;
                                    myLED_OMT_Single.Margin = thickness;
                                    myLED_OMH_Single.Margin = thickness;
                                    myLED_CombinerT_Single.Margin = thickness;
                                    myLED_WBT_Inlet.Margin = thickness;
                                    myLED_WBT_Outlet.Margin = thickness;
                                    myLED_SeedWBT_Inlet.Margin = thickness;
                                    myLED_SeedWBT_Outlet.Margin = thickness;

                                    fontSize = 14;
                                    lb_EWBT_Single.FontSize = fontSize;
                                    lb_OMT_Single.FontSize = fontSize;
                                    lb_OMH_Single.FontSize = fontSize;
                                    lb_CombinerT_Single.FontSize = fontSize;
                                    lb_WBT_Inlet.FontSize = fontSize;
                                    lb_WBT_Outlet.FontSize = fontSize;
                                    lb_SeedWBT_Inlet.FontSize = fontSize;
                                    lb_SeedWBT_Outlet.FontSize = fontSize;

                                    grid_TempHumi_Single.Height = 200;
                                    grid_TempHumi_Single.Margin = new Thickness(715, 140, 0, 0);

                                    if (MainWindow.isEnglish)
                                        column_TH_LED.Width = new GridLength(200);
                                    else
                                        column_TH_LED.Width = new GridLength(175);

                                    // QBHT is collapsed throughout the default branch. Under All
                                    // it is visible in every layout.
                                    double rowHeight_small = 22;
                                    // Eight rows at 22 use 176 of the 200 height: EWBT, OMT, OMH,
                                    // CombinerT and the four inlet and outlet rows.
                                    row_QBHT_Single.Height = new GridLength(0);
                                    row_EWBT_Single.Height = new GridLength(rowHeight_small);
                                    row_OWBT_Single.Height = new GridLength(0);
                                    row_OMT_Single.Height = new GridLength(rowHeight_small);
                                    row_OMH_Single.Height = new GridLength(rowHeight_small);
                                    row_CombinerT_Single.Height = new GridLength(rowHeight_small);
                                    row_WBT_Inlet.Height = new GridLength(rowHeight_small);
                                    row_WBT_Outlet.Height = new GridLength(rowHeight_small);
                                    row_SeedWBT_Inlet.Height = new GridLength(rowHeight_small);
                                    row_SeedWBT_Outlet.Height = new GridLength(rowHeight_small);

                                    row_BoxT.Height = new GridLength(0);
                                    row_BoxH.Height = new GridLength(0);
                                    row_CPST1.Height = new GridLength(0);
                                    row_CPST2.Height = new GridLength(0);
                                    row_WBT_First.Height = new GridLength(0);
                                    row_WBT_Second.Height = new GridLength(0);
                                    row_PumpT_Second.Height = new GridLength(0);
                                }
                                else if (cnt == MFSC_3000W_Type.MFSC_3000W_Second)
                                {
                                    // As under All: a P24 module shows border_6000_Pump_MO;
                                    // otherwise border_3000C_Pump_First is shown.
                                    if (FiberLaser.IsFPGA_P24(FiberLaser.selectedMod.Value))
                                    {
                                        border_3000C_Pump_First.Visibility = Visibility.Hidden;
                                        border_6000_Pump_MO.Visibility = Visibility.Visible;
                                    }
                                    else
                                    {
                                        border_3000C_Pump_First.Visibility = Visibility.Visible;
                                        border_6000_Pump_MO.Visibility = Visibility.Hidden;
                                    }

                                    // Same PD grid as All Second: 265 high at top margin 130, with
                                    // ten 19 rows using 190.
                                    grid_PD_Single.Height = 265;
                                    grid_PD_Single.Margin = new Thickness(414, 130, 0, 0);

                                    GridLength gridLength = new GridLength(19);
                                    row_RedCurr_Single.Height = gridLength;
                                    row_PD1_Single.Height = gridLength;
                                    row_PD2_Single.Height = gridLength;
                                    row_PD3_Single.Height = gridLength;
                                    row_PD4_Single.Height = gridLength;
                                    row_PD5_Single.Height = gridLength;
                                    row_PD6_Single.Height = gridLength;
                                    row_PD7_Single.Height = gridLength;
                                    row_PD8_Single.Height = gridLength;
                                    row_WaterFlow_Single.Height = gridLength;
                                    row_Ford_Single.Height = new GridLength(0);
                                    row_Back_Single.Height = new GridLength(0);

                                    // 1 + 15 + 1 = 17 within the 19 rows.
                                    Thickness thickness = new Thickness(0, 1, 0, 1);
                                    myLED_RedCurr_Single.Margin = thickness;
                                    myLED_WaterFlow_Single.Margin = thickness;
                                    double ledSize = 15;
                                    myLED_RedCurr_Single.LED_Size = ledSize;
                                    myLED_WaterFlow_Single.LED_Size = ledSize;

                                    thickness = new Thickness(0, 0, 0, 1);
                                    txt_Red_Single.Margin = thickness;
                                    txt_WaterFlow_Single.Margin = thickness;
                                    double fontSize = 11.5;
                                    txt_Red_Single.FontSize = fontSize;
                                    txt_WaterFlow_Single.FontSize = fontSize;
                                    lb_Red_Single.FontSize = fontSize;
                                    lb_WaterFlow_Single.FontSize = fontSize;


                                    // The same -3 label offset as All Second, so 11.5 text fits a
                                    // 19 row.
                                    thickness = new Thickness(5, -3, 0, 0);
                                    lb_Red_Single.Margin = thickness;
                                    lb_WaterFlow_Single.Margin = thickness;

                                    // A top margin of -4 pulls the separator line up under the
                                    // smaller WaterFlow row.
                                    txt_WaterFlow_Single_Line.Margin = new Thickness(0, -4, 0, 0);

                                    // Eleven LEDs at 15. QBHT is left out because its row is
                                    // collapsed.
                                    ledSize = 15;
                                    myLED_EWBT_Single.LED_Size = ledSize;
                                    myLED_OMT_Single.LED_Size = ledSize;
                                    myLED_OMH_Single.LED_Size = ledSize;
                                    myLED_CombinerT_Single.LED_Size = ledSize;
                                    myLED_BoxT.LED_Size = ledSize;
                                    myLED_BoxH.LED_Size = ledSize;
                                    myLED_CPST1.LED_Size = ledSize;
                                    myLED_CPST2.LED_Size = ledSize;
                                    myLED_WBT_First.LED_Size = ledSize;
                                    myLED_WBT_Second.LED_Size = ledSize;
                                    myLED_PumpT_Second.LED_Size = ledSize;

                                    thickness = new Thickness(0, 1, 0, 1);
                                    myLED_EWBT_Single.Margin = thickness;
                                    myLED_OMT_Single.Margin = thickness;
                                    myLED_OMH_Single.Margin = thickness;
                                    myLED_CombinerT_Single.Margin = thickness;
                                    myLED_BoxT.Margin = thickness;
                                    myLED_BoxH.Margin = thickness;
                                    myLED_CPST1.Margin = thickness;
                                    myLED_CPST2.Margin = thickness;
                                    myLED_WBT_First.Margin = thickness;
                                    myLED_WBT_Second.Margin = thickness;
                                    myLED_PumpT_Second.Margin = thickness;

                                    fontSize = 11.5;
                                    lb_EWBT_Single.FontSize = fontSize;
                                    lb_OMT_Single.FontSize = fontSize;
                                    lb_OMH_Single.FontSize = fontSize;
                                    lb_CombinerT_Single.FontSize = fontSize;
                                    lb_BoxT.FontSize = fontSize;
                                    lb_BoxH.FontSize = fontSize;
                                    lb_CPST1.FontSize = fontSize;
                                    lb_CPST2.FontSize = fontSize;
                                    lb_WBT_First.FontSize = fontSize;
                                    lb_WBT_Second.FontSize = fontSize;
                                    lb_PumpT_Second.FontSize = fontSize;


                                    // 220 high at top margin 132, 8 lower than All Second's 124.
                                    grid_TempHumi_Single.Height = 220;
                                    grid_TempHumi_Single.Margin = new Thickness(715, 132, 0, 0);

                                    if (MainWindow.isEnglish)
                                        column_TH_LED.Width = new GridLength(160);
                                    else
                                        column_TH_LED.Width = new GridLength(140);

                                    // Eleven rows at 17 use 187 of the 220 height. QBHT, OWBT and
                                    // the four inlet and outlet rows are collapsed.
                                    double rowHeight_small = 17;
                                    row_QBHT_Single.Height = new GridLength(0);
                                    row_EWBT_Single.Height = new GridLength(rowHeight_small);
                                    row_OWBT_Single.Height = new GridLength(0);
                                    row_OMT_Single.Height = new GridLength(rowHeight_small);
                                    row_OMH_Single.Height = new GridLength(rowHeight_small);
                                    row_CombinerT_Single.Height = new GridLength(rowHeight_small);
                                    row_WBT_Inlet.Height = new GridLength(0);
                                    row_WBT_Outlet.Height = new GridLength(0);
                                    row_SeedWBT_Inlet.Height = new GridLength(0);
                                    row_SeedWBT_Outlet.Height = new GridLength(0);
                                    row_BoxT.Height = new GridLength(rowHeight_small);
                                    row_BoxH.Height = new GridLength(rowHeight_small);
                                    row_CPST1.Height = new GridLength(rowHeight_small);
                                    row_CPST2.Height = new GridLength(rowHeight_small);
                                    row_WBT_First.Height = new GridLength(rowHeight_small);
                                    row_WBT_Second.Height = new GridLength(rowHeight_small);
                                    row_PumpT_Second.Height = new GridLength(rowHeight_small);
                                }
                                else if (cnt == MFSC_3000W_Type.MFSC_3000W_Both)
                                {
                                    // Border choice is the same as in Second.
                                    if (FiberLaser.IsFPGA_P24(FiberLaser.selectedMod.Value))
                                    {
                                        border_3000C_Pump_First.Visibility = Visibility.Hidden;
                                        border_6000_Pump_MO.Visibility = Visibility.Visible;
                                    }
                                    else
                                    {
                                        border_3000C_Pump_First.Visibility = Visibility.Visible;
                                        border_6000_Pump_MO.Visibility = Visibility.Hidden;
                                    }

                                    // Both uses the same PD grid position as First: top margin
                                    // 185, with four 30 rows.
                                    grid_PD_Single.Margin = new Thickness(414, 185, 0, 0);

                                    double rowHeight = 30;
                                    row_RedCurr_Single.Height = new GridLength(rowHeight);
                                    row_Ford_Single.Height = new GridLength(rowHeight);
                                    row_Back_Single.Height = new GridLength(rowHeight);
                                    row_WaterFlow_Single.Height = new GridLength(rowHeight);

                                    row_PD1_Single.Height = new GridLength(0);
                                    row_PD2_Single.Height = new GridLength(0);
                                    row_PD3_Single.Height = new GridLength(0);
                                    row_PD4_Single.Height = new GridLength(0);
                                    row_PD5_Single.Height = new GridLength(0);
                                    row_PD6_Single.Height = new GridLength(0);
                                    row_PD7_Single.Height = new GridLength(0);
                                    row_PD8_Single.Height = new GridLength(0);

                                    // The RedCurr and WaterFlow controls are set the same way as
                                    // in First: 4 + 16 + 4 = 24 in a 30 row.
                                    Thickness thickness = new Thickness(0, 4, 0, 4);
                                    myLED_RedCurr_Single.Margin = thickness;
                                    myLED_WaterFlow_Single.Margin = thickness;
                                    double ledSize = 16;
                                    myLED_RedCurr_Single.LED_Size = ledSize;
                                    myLED_WaterFlow_Single.LED_Size = ledSize;

                                    thickness = new Thickness(0, 0, 0, 0);
                                    txt_Red_Single.Margin = thickness;
                                    txt_WaterFlow_Single.Margin = thickness;
                                    double fontSize = 14;
                                    txt_Red_Single.FontSize = fontSize;
                                    txt_WaterFlow_Single.FontSize = fontSize;
                                    lb_Red_Single.FontSize = fontSize;
                                    lb_WaterFlow_Single.FontSize = fontSize;

                                    thickness = new Thickness(5, 0, 0, 0);
                                    lb_Red_Single.Margin = thickness;
                                    lb_WaterFlow_Single.Margin = thickness;

                                    txt_WaterFlow_Single_Line.Margin = new Thickness(0, -1, 0, 0);

                                    // The temperature LEDs drop back to 15 even though RedCurr and
                                    // WaterFlow above use 16, because these rows are smaller.
                                    ledSize = 15;
                                    myLED_EWBT_Single.LED_Size = ledSize;
                                    myLED_OMT_Single.LED_Size = ledSize;
                                    myLED_OMH_Single.LED_Size = ledSize;
                                    myLED_BoxT.LED_Size = ledSize;
                                    myLED_BoxH.LED_Size = ledSize;
                                    myLED_CPST1.LED_Size = ledSize;
                                    myLED_CPST2.LED_Size = ledSize;
                                    myLED_WBT_First.LED_Size = ledSize;
                                    myLED_WBT_Second.LED_Size = ledSize;
                                    myLED_PumpT_Second.LED_Size = ledSize;

                                    thickness = new Thickness(0, 1, 0, 1);
                                    myLED_EWBT_Single.Margin = thickness;
                                    myLED_OMT_Single.Margin = thickness;
                                    myLED_OMH_Single.Margin = thickness;
                                    myLED_BoxT.Margin = thickness;
                                    myLED_BoxH.Margin = thickness;
                                    myLED_CPST1.Margin = thickness;
                                    myLED_CPST2.Margin = thickness;
                                    myLED_WBT_First.Margin = thickness;
                                    myLED_WBT_Second.Margin = thickness;
                                    myLED_PumpT_Second.Margin = thickness;

                                    // Ten labels at 11.5, matching the ten LEDs above.
                                    fontSize = 11.5;
                                    lb_EWBT_Single.FontSize = fontSize;
                                    lb_OMT_Single.FontSize = fontSize;
                                    lb_OMH_Single.FontSize = fontSize;
                                    lb_BoxT.FontSize = fontSize;
                                    lb_BoxH.FontSize = fontSize;
                                    lb_CPST1.FontSize = fontSize;
                                    lb_CPST2.FontSize = fontSize;
                                    lb_WBT_First.FontSize = fontSize;
                                    lb_WBT_Second.FontSize = fontSize;
                                    lb_PumpT_Second.FontSize = fontSize;

                                    // 220 high at top margin 135.
                                    grid_TempHumi_Single.Height = 220;
                                    grid_TempHumi_Single.Margin = new Thickness(715, 135, 0, 0);

                                    if (MainWindow.isEnglish)
                                        column_TH_LED.Width = new GridLength(160);
                                    else
                                        column_TH_LED.Width = new GridLength(140);

                                    // Ten rows at 18.5 give 185 of the 220 height: EWBT, OMT, OMH,
                                    // BoxT, BoxH, CPST1, CPST2, WBT_First, WBT_Second and
                                    // PumpT_Second. The other Both layout and both Second layouts
                                    // use 17.
                                    double rowHeight_small = 18.5;
                                    row_QBHT_Single.Height = new GridLength(0);
                                    row_EWBT_Single.Height = new GridLength(rowHeight_small);
                                    row_OWBT_Single.Height = new GridLength(0);
                                    row_OMT_Single.Height = new GridLength(rowHeight_small);
                                    row_OMH_Single.Height = new GridLength(rowHeight_small);
                                    row_CombinerT_Single.Height = new GridLength(0);
                                    row_WBT_Inlet.Height = new GridLength(0);
                                    row_WBT_Outlet.Height = new GridLength(0);
                                    row_SeedWBT_Inlet.Height = new GridLength(0);
                                    row_SeedWBT_Outlet.Height = new GridLength(0);

                                    row_BoxT.Height = new GridLength(rowHeight_small);
                                    row_BoxH.Height = new GridLength(rowHeight_small);
                                    row_CPST1.Height = new GridLength(rowHeight_small);
                                    row_CPST2.Height = new GridLength(rowHeight_small);
                                    row_WBT_First.Height = new GridLength(rowHeight_small);
                                    row_WBT_Second.Height = new GridLength(rowHeight_small);
                                    row_PumpT_Second.Height = new GridLength(rowHeight_small);
                                }
                            }
                            else
                            {
                                // Non-FPGA modules pick a six-pump or twelve-pump layout from
                                // dic_G4_Flag. Both results set the drivers, pump columns and pump
                                // temperature rows, so no earlier value remains.
                                if (FiberLaser.dic_G4_Flag[FiberLaser.selectedMod.Value] == true)
                                {
                                    // Two 60 drivers, with the third and fourth collapsed and
                                    // txt_V3 hidden, as in the All G4 layout.
                                    row_Driver1.Height = new GridLength(60);
                                    row_Driver2.Height = new GridLength(60);
                                    row_Driver3.Height = new GridLength(0);
                                    row_Driver4.Height = new GridLength(0);
                                    txt_V3.Visibility = Visibility.Hidden;

                                    // 158 each gives 6 × 158 = 948. The All branch uses 155 for
                                    // the same six columns.
                                    var width = 158.0;
                                    column_Head_Pump1.Width = new GridLength(width);
                                    column_Head_Pump2.Width = new GridLength(width);
                                    column_Head_Pump3.Width = new GridLength(width);
                                    column_Head_Pump4.Width = new GridLength(width);
                                    column_Head_Pump5.Width = new GridLength(width);
                                    column_Head_Pump6.Width = new GridLength(width);
                                    column_Head_Pump7.Width = new GridLength(0);
                                    column_Head_Pump8.Width = new GridLength(0);
                                    column_Head_Pump9.Width = new GridLength(0);
                                    column_Head_Pump10.Width = new GridLength(0);
                                    column_Head_Pump11.Width = new GridLength(0);
                                    column_Head_Pump12.Width = new GridLength(0);

                                    column_Pump1.Width = new GridLength(width);
                                    column_Pump2.Width = new GridLength(width);
                                    column_Pump3.Width = new GridLength(width);
                                    column_Pump4.Width = new GridLength(width);
                                    column_Pump5.Width = new GridLength(width);
                                    column_Pump6.Width = new GridLength(width);
                                    column_Pump7.Width = new GridLength(0);
                                    column_Pump8.Width = new GridLength(0);
                                    column_Pump9.Width = new GridLength(0);
                                    column_Pump10.Width = new GridLength(0);
                                    column_Pump11.Width = new GridLength(0);
                                    column_Pump12.Width = new GridLength(0);

                                    row_PumpT_LED.Height = new GridLength(0);
                                    row_PumpT_Value.Height = new GridLength(0);

                                    grid_IT_Single.Margin = new Thickness(25, 45, 25, 0);
                                }
                                else
                                {
                                    // Without the G4 flag, the panel shows four 30 drivers and all
                                    // twelve pumps.
                                    row_Driver1.Height = new GridLength(30);
                                    row_Driver2.Height = new GridLength(30);
                                    row_Driver3.Height = new GridLength(30);
                                    row_Driver4.Height = new GridLength(30);
                                    txt_V3.Visibility = Visibility.Visible;

                                    // 12 × 78 = 936, the same as the FPGA path above.
                                    var width = 78.0;
                                    column_Head_Pump1.Width = new GridLength(width);
                                    column_Head_Pump2.Width = new GridLength(width);
                                    column_Head_Pump3.Width = new GridLength(width);
                                    column_Head_Pump4.Width = new GridLength(width);
                                    column_Head_Pump5.Width = new GridLength(width);
                                    column_Head_Pump6.Width = new GridLength(width);
                                    column_Head_Pump7.Width = new GridLength(width);
                                    column_Head_Pump8.Width = new GridLength(width);
                                    column_Head_Pump9.Width = new GridLength(width);
                                    column_Head_Pump10.Width = new GridLength(width);
                                    column_Head_Pump11.Width = new GridLength(width);
                                    column_Head_Pump12.Width = new GridLength(width);

                                    column_Pump1.Width = new GridLength(width);
                                    column_Pump2.Width = new GridLength(width);
                                    column_Pump3.Width = new GridLength(width);
                                    column_Pump4.Width = new GridLength(width);
                                    column_Pump5.Width = new GridLength(width);
                                    column_Pump6.Width = new GridLength(width);
                                    column_Pump7.Width = new GridLength(width);
                                    column_Pump8.Width = new GridLength(width);
                                    column_Pump9.Width = new GridLength(width);
                                    column_Pump10.Width = new GridLength(width);
                                    column_Pump11.Width = new GridLength(width);
                                    column_Pump12.Width = new GridLength(width);

                                    // This is the only path in this method that shows the pump
                                    // temperature rows, at 30 each.
                                    row_PumpT_LED.Height = new GridLength(30);
                                    row_PumpT_Value.Height = new GridLength(30);

                                    // The twelve-pump layout uses top margin 30 for
                                    // grid_IT_Single. The G4 layout above uses 45.
                                    grid_IT_Single.Margin = new Thickness(25, 30, 25, 0);
                                }

                                // Both pump borders are hidden for non-FPGA modules, matching the
                                // All branch.
                                border_3000C_Pump_First.Visibility = Visibility.Hidden;
                                border_6000_Pump_MO.Visibility = Visibility.Hidden;

                                // The PD grid goes back to top margin 185.
                                grid_PD_Single.Margin = new Thickness(414, 185, 0, 0);

                                // Four 30 rows and eight collapsed PD rows, as on the other
                                // non-Second paths.
                                double rowHeight = 30;
                                row_RedCurr_Single.Height = new GridLength(rowHeight);
                                row_Ford_Single.Height = new GridLength(rowHeight);
                                row_Back_Single.Height = new GridLength(rowHeight);
                                row_WaterFlow_Single.Height = new GridLength(rowHeight);

                                row_PD1_Single.Height = new GridLength(0);
                                row_PD2_Single.Height = new GridLength(0);
                                row_PD3_Single.Height = new GridLength(0);
                                row_PD4_Single.Height = new GridLength(0);
                                row_PD5_Single.Height = new GridLength(0);
                                row_PD6_Single.Height = new GridLength(0);
                                row_PD7_Single.Height = new GridLength(0);
                                row_PD8_Single.Height = new GridLength(0);

                                // The RedCurr and WaterFlow controls get the same 16 size, 4
                                // margins and font 14 as the FPGA First and Both layouts.
                                Thickness thickness = new Thickness(0, 4, 0, 4);
                                myLED_RedCurr_Single.Margin = thickness;
                                myLED_WaterFlow_Single.Margin = thickness;
                                double ledSize = 16;
                                myLED_RedCurr_Single.LED_Size = ledSize;
                                myLED_WaterFlow_Single.LED_Size = ledSize;

                                thickness = new Thickness(0, 0, 0, 0);
                                txt_Red_Single.Margin = thickness;
                                txt_WaterFlow_Single.Margin = thickness;
                                double fontSize = 14;
                                txt_Red_Single.FontSize = fontSize;
                                txt_WaterFlow_Single.FontSize = fontSize;
                                lb_Red_Single.FontSize = fontSize;
                                lb_WaterFlow_Single.FontSize = fontSize;

                                thickness = new Thickness(5, 0, 0, 0);
                                lb_Red_Single.Margin = thickness;
                                lb_WaterFlow_Single.Margin = thickness;

                                txt_WaterFlow_Single_Line.Margin = new Thickness(0, -1, 0, 0);

                                // OWBT is sized here because this path shows its row. QBHT is not
                                // sized because its row is collapsed.
                                ledSize = 16;
                                myLED_EWBT_Single.LED_Size = ledSize;
                                myLED_OWBT_Single.LED_Size = ledSize;
                                myLED_OMT_Single.LED_Size = ledSize;
                                myLED_OMH_Single.LED_Size = ledSize;

                                thickness = new Thickness(0, 2, 0, 2);
                                myLED_EWBT_Single.Margin = thickness;
                                myLED_OWBT_Single.Margin = thickness;
                                myLED_OMT_Single.Margin = thickness;
                                myLED_OMH_Single.Margin = thickness;

                                fontSize = 14;
                                lb_EWBT_Single.FontSize = fontSize;
                                lb_OWBT_Single.FontSize = fontSize;
                                lb_OMT_Single.FontSize = fontSize;
                                lb_OMH_Single.FontSize = fontSize;

                                // The grid shrinks to 120 at top margin 185. Four rows at 30 fill
                                // it exactly: 4 × 30 = 120.
                                grid_TempHumi_Single.Height = 120;
                                grid_TempHumi_Single.Margin = new Thickness(715, 185, 0, 0);

                                // As in the All non-FPGA layout: 145 for English, 130 otherwise.
                                if (MainWindow.isEnglish)
                                    column_TH_LED.Width = new GridLength(145);
                                else
                                    column_TH_LED.Width = new GridLength(130);

                                // Four rows get 30: EWBT, OWBT, OMT and OMH. QBHT and all inlet,
                                // outlet, Box, CPST, WBT and PumpT_Second rows are collapsed.
                                double rowHeight_small = 30;
                                row_QBHT_Single.Height = new GridLength(0);
                                row_EWBT_Single.Height = new GridLength(rowHeight_small);
                                row_OWBT_Single.Height = new GridLength(rowHeight_small);
                                row_OMT_Single.Height = new GridLength(rowHeight_small);
                                row_OMH_Single.Height = new GridLength(rowHeight_small);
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

                        // In this method, only the default branch calls Refresh_Version, and it
                        // does so even when selectedMod is null.
                        Refresh_Version();
                        break;
                }

                // This runs after every switch branch, but only when similarType is false. A null
                // selectedMod leaves both grid pairs as they were.
                if (FiberLaser.selectedMod != null)
                {
                    // IsFPGA_P24 chooses exactly one visible pair: grid_Column with grid_IT, or
                    // grid_6000_Column with grid_6000_IT.
                    if (FiberLaser.IsFPGA_P24(FiberLaser.selectedMod.Value))
                    {
                        grid_Column.Visibility = Visibility.Visible;
                        grid_IT.Visibility = Visibility.Visible;
                        grid_6000_Column.Visibility = Visibility.Hidden;
                        grid_6000_IT.Visibility = Visibility.Hidden;
                    }
                    else
                    {
                        // Every module that is not P24 shows the 6000 pair, including non-FPGA
                        // modules.
                        grid_Column.Visibility = Visibility.Hidden;
                        grid_IT.Visibility = Visibility.Hidden;
                        grid_6000_Column.Visibility = Visibility.Visible;
                        grid_6000_IT.Visibility = Visibility.Visible;
                    }
                }
            }

            // This step runs whether or not the layout above was applied. Any exception thrown
            // inside the try, including one from Refresh_Alarm, is caught and discarded, so the
            // method still returns normally.
            try
            {
                // With no module selected, Refresh_Alarm is not called.
                if (FiberLaser.selectedMod != null)
                {
                    Refresh_Alarm();
                }
            }
            catch { }
        }
    }
}
