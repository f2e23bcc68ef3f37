/*
 * Rearranges the monitor control's panels when the selected laser model changes. It shows or hides
 * whole grids, sets row heights and column widths to fixed sizes or to zero, and restyles the ID,
 * expiration date, machine date and machine time fields. The model is read from
 * FiberLaser.selectedMod, and the layout is chosen by the enum case (Normal, Moudle, or any other
 * value including null), then by IsFPGA, the dic_MFSC_3000W type (C, Q or Wuhan), IsFPGA_P24 and
 * dic_G4_Flag. The two switch arrays are replaced on every call, the layout work runs only when
 * similarType is false, and the column and IT grid pair is picked after the switch. The alarm
 * refresh runs last, only when a model is selected, and any exception it throws is discarded.
 */
using DradaVan;
using LiveCharts;
using LiveCharts.Wpf;
using System.Management;
using System.Windows;
using System.Windows.Controls;
using static RalriNia.MainWindow;

namespace RalriNia.UserCtrl
{
    /// <summary>
    /// MyMonitor_TestB.xaml 的交互逻辑
    /// </summary>
    public partial class MyMonitor_TestB : UserControl
    {
        /// <summary>
        /// similarType only gates the layout block. Callers must store the new model in
        /// FiberLaser.selectedMod before calling, because every branch reads the model from there
        /// and none takes it as a parameter.
        /// </summary>
        void FiberLaser_SelectedModChanged(bool similarType)
        {//similar是FALSE，表示机器類型有變化，需要刷新
         //導入數據之后，要對 异常开关 列表初始化
            second_PumpSwitch = new bool[24];
            // Sized 12, while the pump switch array holds 24. Both are reset before any layout
            // decision, so they do not depend on which model branch runs below.
            second_ModSwitch = new bool[12];
            // When similarType is true the whole layout block is skipped. Sizes and visibilities
            // set by an earlier call stay on screen, and only the alarm refresh at the end runs.
            if (!similarType)
            {
                // selectedMod is nullable. A null value matches neither named case and falls to
                // default, which is why only the default branch tests for null before the model
                // lookups. The Normal and Moudle cases can read .Value directly, because matching
                // them proves a value is present.
                switch (FiberLaser.selectedMod)
                {
                    // Normal shows grid_Single and hides the three main grids that Moudle uses.
                    // All four identity and date fields get the enabled brushes here; Moudle greys
                    // only the ID field, and default greys all four.
                    case DradaVan.ModuleEnum.Normal:
                        #region  标准机器 SET
                        // Hidden keeps the element's layout slot but does not draw it. Collapsed,
                        // which the LED indicators use in the other cases, also frees the space.
                        this.grid_Main_Column.Visibility = Visibility.Hidden;
                        this.grid_Main_Row.Visibility = Visibility.Hidden;
                        this.grid_MainCtrl.Visibility = Visibility.Hidden;
                        this.grid_Single.Visibility = Visibility.Visible;

                        // Each of the four field groups gets a label brush, a text brush and a
                        // border brush. The enabled set is brush_Black, brush_Fg and
                        // brush_Border_En.
                        this.lb_ID.Foreground = brush_Black;
                        this.txt_ID.Foreground = brush_Fg;
                        this.txt_ID.BorderBrush = brush_Border_En;

                        this.lb_Expiration_Date.Foreground = brush_Black;
                        this.txt_Expiration_Date.Foreground = brush_Fg;
                        this.txt_Expiration_Date.BorderBrush = brush_Border_En;

                        this.lb_Machine_Date.Foreground = brush_Black;
                        this.txt_Machine_Date.Foreground = brush_Fg;
                        this.txt_Machine_Date.BorderBrush = brush_Border_En;

                        this.lb_Machine_Time.Foreground = brush_Black;
                        this.txt_Machine_Time.Foreground = brush_Fg;
                        this.txt_Machine_Time.BorderBrush = brush_Border_En;

                        // FPGA models get the photodiode and temperature panels sized by their
                        // dic_MFSC_3000W type. Other models take the else branch, which resizes
                        // the driver rows and pump columns only when their dic_G4_Flag entry is
                        // true.
                        if (FiberLaser.IsFPGA(FiberLaser.selectedMod))
                        {
                            #region LED RECT

                            // A GridLength of 0 gives the row zero height, which hides its
                            // contents without changing their Visibility. The pump temperature LED
                            // and value rows are removed for every FPGA type in this case.
                            row_PumpT_LED.Height = new GridLength(0);
                            row_PumpT_Value.Height = new GridLength(0);

                            //3000 C 系列 12000W 系列
                            if (FiberLaser.dic_MFSC_3000W[(DradaVan.ModuleEnum)FiberLaser.selectedMod] == DradaVan.MFSC_3000W_Type.C)
                            {
                                // For type C the 3000C pump border is always hidden and the 6000
                                // MO border follows IsFPGA_P24. A C model that is not P24
                                // therefore shows neither border.
                                this.border_3000C_Pump_First.Visibility = Visibility.Hidden;

                                if (FiberLaser.IsFPGA_P24(FiberLaser.selectedMod))
                                {
                                    border_6000_Pump_MO.Visibility = Visibility.Visible;
                                }
                                else
                                {
                                    border_6000_Pump_MO.Visibility = Visibility.Hidden;
                                }
                                // Type C uses four 30-high rows (RedCurr, Ford, Back and
                                // WaterFlow), 120 in all, and zeroes the eight PD rows. The Q
                                // block does the reverse: it shows PD1 to PD8 and zeroes Ford and
                                // Back.
                                int Single_Height = 30;
                                row_RedCurr_Single.Height = new GridLength(Single_Height);
                                row_Ford_Single.Height = new GridLength(Single_Height);
                                row_Back_Single.Height = new GridLength(Single_Height);
                                row_WaterFlow_Single.Height = new GridLength(Single_Height);

                                row_PD1_Single.Height = new GridLength(0);
                                row_PD2_Single.Height = new GridLength(0);
                                row_PD3_Single.Height = new GridLength(0);
                                row_PD4_Single.Height = new GridLength(0);
                                row_PD5_Single.Height = new GridLength(0);
                                row_PD6_Single.Height = new GridLength(0);
                                row_PD7_Single.Height = new GridLength(0);
                                row_PD8_Single.Height = new GridLength(0);

                                // LED_Size 16, plus the 2 above and 2 below from the margin set
                                // next, adds up to 20. That is the height given below to each
                                // temperature row that stays visible.
                                int LED_Size = 16;
                                myLED_QBHT_Single.LED_Size = LED_Size;
                                myLED_EWBT_Single.LED_Size = LED_Size;
                                myLED_OMT_Single.LED_Size = LED_Size;
                                myLED_OMH_Single.LED_Size = LED_Size;
                                myLED_CombinerT_Single.LED_Size = LED_Size;
                                myLED_WBT_Inlet.LED_Size = LED_Size;
                                myLED_WBT_Outlet.LED_Size = LED_Size;
                                myLED_SeedWBT_Inlet.LED_Size=LED_Size;
                                myLED_SeedWBT_Outlet.LED_Size = LED_Size;
                                // Thickness takes left, top, right and bottom, so this gives 2
                                // units above and below and no horizontal margin. Thickness is a
                                // value type, so each of the nine assignments stores its own copy
                                // of this one value.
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

                                // Label font 14 goes with LED size 16 in this branch. The Q and
                                // Wuhan branches shrink these to 11.5 and 15 to fit more rows into
                                // the panel.
                                int LB_Size = 14;
                                lb_QBHT_Single.FontSize = LB_Size;
                                lb_EWBT_Single.FontSize = LB_Size;
                                lb_OMT_Single.FontSize = LB_Size;
                                lb_OMH_Single.FontSize = LB_Size;
                                lb_CombinerT_Single.FontSize = LB_Size;
                                lb_WBT_Inlet.FontSize = LB_Size;
                                lb_WBT_Outlet.FontSize = LB_Size;
                                lb_SeedWBT_Inlet.FontSize = LB_Size;
                                lb_SeedWBT_Outlet.FontSize = LB_Size;

                                // The nine rows of 20 set below total 180, which fits in this
                                // 200-high panel. The margin places the panel 715 from the left
                                // and 140 from the top.
                                grid_TempHumi_Single.Height = 200.0;
                                grid_TempHumi_Single.Margin = new Thickness(715, 140, 0, 0);
                                // English labels get a wider LED column, here 200 instead of 175.
                                // Each type has its own pair of widths: 160 and 140 for Q and
                                // Wuhan, 145 and 130 for non-FPGA models.
                                if (MainWindow.isEnglish) column_TH_LED.Width = new GridLength(200);
                                else column_TH_LED.Width = new GridLength(175);
                                // The visible rows are QBHT, EWBT, OMT, OMH, CombinerT and the two
                                // WBT and two SeedWBT rows, nine rows at 20 each. OWBT and the
                                // Box, CPST, WBT_First, WBT_Second and PumpT_Second rows are
                                // zeroed, so only this type's readings take space.
                                int LEDSingle_Height = 20;
                                row_QBHT_Single.Height = new GridLength(LEDSingle_Height);
                                row_EWBT_Single.Height = new GridLength(LEDSingle_Height);
                                row_OWBT_Single.Height = new GridLength(0);
                                row_OMT_Single.Height = new GridLength(LEDSingle_Height);
                                row_OMH_Single.Height = new GridLength(LEDSingle_Height);
                                row_CombinerT_Single.Height = new GridLength(LEDSingle_Height);
                                row_WBT_Inlet.Height = new GridLength(LEDSingle_Height);
                                row_WBT_Outlet.Height = new GridLength(LEDSingle_Height);
                                row_SeedWBT_Inlet.Height = new GridLength(LEDSingle_Height);
                                row_SeedWBT_Outlet.Height = new GridLength(LEDSingle_Height);
                                row_BoxT.Height = new GridLength(0);
                                row_BoxH.Height = new GridLength(0);
                                row_CPST1.Height = new GridLength(0);
                                row_CPST2.Height = new GridLength(0);
                                row_WBT_First.Height = new GridLength(0);
                                row_WBT_Second.Height = new GridLength(0);
                                row_PumpT_Second.Height = new GridLength(0);
                            }
                            else if (FiberLaser.dic_MFSC_3000W[FiberLaser.selectedMod.Value] == DradaVan.MFSC_3000W_Type.Q)
                            {
                                // For Q exactly one of the two pump borders is visible: the 6000
                                // MO border on P24 models, the 3000C first border otherwise.
                                if (FiberLaser.IsFPGA_P24(FiberLaser.selectedMod))
                                {
                                    this.border_3000C_Pump_First.Visibility = Visibility.Hidden;
                                    border_6000_Pump_MO.Visibility = Visibility.Visible;
                                }
                                else
                                {
                                    this.border_3000C_Pump_First.Visibility = Visibility.Visible;
                                    border_6000_Pump_MO.Visibility = Visibility.Hidden;
                                }
                                // The ten rows of 19 set below (RedCurr, PD1 to PD8 and WaterFlow)
                                // total 190 inside this 265-high panel. Its top margin of 130 is
                                // smaller than the 185 that the 30-row layouts use in the default
                                // case.
                                grid_PD_Single.Height = 265;
                                grid_PD_Single.Margin = new Thickness(414, 130, 0, 0);
                                GridLength single_Height = new GridLength(19);
                                row_RedCurr_Single.Height = single_Height;
                                row_PD1_Single.Height = single_Height;
                                row_PD2_Single.Height = single_Height;
                                row_PD3_Single.Height = single_Height;
                                row_PD4_Single.Height = single_Height;
                                row_PD5_Single.Height = single_Height;
                                row_PD6_Single.Height = single_Height;
                                row_PD7_Single.Height = single_Height;
                                row_PD8_Single.Height = single_Height;
                                row_WaterFlow_Single.Height = single_Height;

                                // Ford and Back are shown only in the 30-row layouts. In Q the PD
                                // rows take their place.
                                row_Ford_Single.Height = new GridLength(0);
                                row_Back_Single.Height = new GridLength(0);

                                // The RedCurr and WaterFlow LEDs are 15 with 1 above and 1 below,
                                // 17 in all, which fits inside the 19-high rows set above.
                                Thickness LED_Thickness = new Thickness(0, 1, 0, 1);
                                myLED_RedCurr_Single.Margin = LED_Thickness;
                                myLED_WaterFlow_Single.Margin = LED_Thickness;

                                int LED_Size = 15;
                                myLED_RedCurr_Single.LED_Size = LED_Size;
                                myLED_WaterFlow_Single.LED_Size = LED_Size;

                                // Text margin is 1 at the bottom only, and font size drops to 11.5
                                // for the 19-high rows. The 30-row layouts use zero margin and
                                // size 14.
                                Thickness txt_Thickness = new Thickness(0, 0, 0, 1);
                                txt_Red_Single.Margin = txt_Thickness;
                                txt_WaterFlow_Single.Margin = txt_Thickness;

                                double txt_Size = 11.5;
                                txt_Red_Single.FontSize = txt_Size;
                                txt_WaterFlow_Single.FontSize = txt_Size;

                                lb_Red_Single.FontSize = txt_Size;
                                lb_WaterFlow_Single.FontSize = txt_Size;

                                // The top margin of -3 lifts each label 3 units within its row,
                                // which goes with the smaller 11.5 font in these 19-high rows.
                                Thickness lb_Thickness = new Thickness(5, -3, 0, 0);
                                lb_Red_Single.Margin = lb_Thickness;
                                lb_WaterFlow_Single.Margin = lb_Thickness;

                                #region　如果是原来的外界涌入
                                // In the Normal Q layout the WaterFlow line text is hidden. The
                                // default case only shifts it with a margin and does not set its
                                // Visibility.
                                txt_WaterFlow_Single_Line.Visibility = Visibility.Hidden;
                                #endregion


                                // 15 plus the 1 and 1 margin set below gives 17, the height of
                                // every visible temperature row in this block.
                                int LED_Size1 = 15;
                                myLED_QBHT_Single.LED_Size = LED_Size1;
                                myLED_EWBT_Single.LED_Size = LED_Size1;
                                myLED_OMT_Single.LED_Size = LED_Size1;
                                myLED_OMH_Single.LED_Size = LED_Size1;
                                myLED_CombinerT_Single.LED_Size = LED_Size1;

                                // The Box, CPST, WBT_First, WBT_Second and PumpT_Second LEDs are
                                // sized here because this type shows those rows, which type C
                                // zeroes.
                                myLED_BoxT.LED_Size = LED_Size1;
                                myLED_BoxH.LED_Size = LED_Size1;
                                myLED_CPST1.LED_Size = LED_Size1;
                                myLED_CPST2.LED_Size = LED_Size1;
                                myLED_WBT_First.LED_Size = LED_Size1;
                                myLED_WBT_Second.LED_Size = LED_Size1;
                                myLED_PumpT_Second.LED_Size = LED_Size1;

                                Thickness thickness = new Thickness(0, 1, 0, 1);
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

                                // The labels use 11.5, the same size as the RedCurr and WaterFlow
                                // text in this block.
                                lb_QBHT_Single.FontSize = 11.5;
                                lb_EWBT_Single.FontSize = 11.5;
                                lb_OMT_Single.FontSize = 11.5;
                                lb_OMH_Single.FontSize = 11.5;
                                lb_CombinerT_Single.FontSize = 11.5;

                                lb_BoxT.FontSize = 11.5;
                                lb_BoxH.FontSize = 11.5;
                                lb_CPST1.FontSize = 11.5;
                                lb_CPST2.FontSize = 11.5;
                                lb_WBT_First.FontSize = 11.5;
                                lb_WBT_Second.FontSize = 11.5;
                                lb_PumpT_Second.FontSize = 11.5;

                                // The twelve rows of 17 set below total 204 inside this 220-high
                                // panel, which is placed 124 from the top, 16 higher than type C's
                                // 140.
                                grid_TempHumi_Single.Height = 220.0;
                                grid_TempHumi_Single.Margin = new Thickness(715, 124, 0, 0);
                                if (MainWindow.isEnglish) column_TH_LED.Width = new GridLength(160);
                                else column_TH_LED.Width = new GridLength(140);
                                // One GridLength value is reused for every visible row. QBHT,
                                // EWBT, OMT, OMH, CombinerT and the seven Box, CPST, WBT_First,
                                // WBT_Second and PumpT_Second rows are shown; OWBT and the WBT and
                                // SeedWBT inlet and outlet rows are zeroed.
                                GridLength LEDSingle_Height = new GridLength(17);
                                row_QBHT_Single.Height = LEDSingle_Height;
                                row_EWBT_Single.Height = LEDSingle_Height;
                                row_OWBT_Single.Height = new GridLength(0);
                                row_OMT_Single.Height = LEDSingle_Height;
                                row_OMH_Single.Height = LEDSingle_Height;
                                row_CombinerT_Single.Height = LEDSingle_Height;
                                row_WBT_Inlet.Height = new GridLength(0);
                                row_WBT_Outlet.Height = new GridLength(0);
                                row_SeedWBT_Inlet.Height = new GridLength(0);
                                row_SeedWBT_Outlet.Height = new GridLength(0);
                                row_BoxT.Height = LEDSingle_Height;
                                row_BoxH.Height = LEDSingle_Height;
                                row_CPST1.Height = LEDSingle_Height;
                                row_CPST2.Height = LEDSingle_Height;
                                row_WBT_First.Height = LEDSingle_Height;
                                row_WBT_Second.Height = LEDSingle_Height;
                                row_PumpT_Second.Height = LEDSingle_Height;
                            }
                            else if (FiberLaser.dic_MFSC_3000W[FiberLaser.selectedMod.Value] == DradaVan.MFSC_3000W_Type.Wuhan)
                            {
                                #region 武汉泵浦
                                // Same border rule as Q: the 6000 MO border on P24 models, the
                                // 3000C first border otherwise.
                                if (FiberLaser.IsFPGA_P24(FiberLaser.selectedMod))
                                {
                                    this.border_3000C_Pump_First.Visibility = Visibility.Hidden;
                                    border_6000_Pump_MO.Visibility = Visibility.Visible;
                                }
                                else
                                {
                                    this.border_3000C_Pump_First.Visibility = Visibility.Visible;
                                    border_6000_Pump_MO.Visibility = Visibility.Hidden;
                                }

                                // The photodiode area uses four 30-high rows and hides PD1 to PD8,
                                // as type C does. This block does not set grid_PD_Single's height
                                // or margin.
                                int Single_Height = 30;
                                row_RedCurr_Single.Height = new GridLength(Single_Height);
                                row_Ford_Single.Height = new GridLength(Single_Height);
                                row_Back_Single.Height = new GridLength(Single_Height);
                                row_WaterFlow_Single.Height = new GridLength(Single_Height);

                                row_PD1_Single.Height = new GridLength(0);
                                row_PD2_Single.Height = new GridLength(0);
                                row_PD3_Single.Height = new GridLength(0);
                                row_PD4_Single.Height = new GridLength(0);
                                row_PD5_Single.Height = new GridLength(0);
                                row_PD6_Single.Height = new GridLength(0);
                                row_PD7_Single.Height = new GridLength(0);
                                row_PD8_Single.Height = new GridLength(0);

                                // CombinerT is left out of this list and its row is zeroed below,
                                // so eleven LEDs are sized. 15 plus the 1 and 1 margin fits the
                                // 17-high rows.
                                int LED_Size = 15;
                                myLED_QBHT_Single.LED_Size = LED_Size;
                                myLED_EWBT_Single.LED_Size = LED_Size;
                                myLED_OMT_Single.LED_Size = LED_Size;
                                myLED_OMH_Single.LED_Size = LED_Size;
                                myLED_BoxT.LED_Size = LED_Size;
                                myLED_BoxH.LED_Size = LED_Size;
                                myLED_CPST1.LED_Size = LED_Size;
                                myLED_CPST2.LED_Size = LED_Size;
                                myLED_WBT_First.LED_Size = LED_Size;
                                myLED_WBT_Second.LED_Size = LED_Size;
                                myLED_PumpT_Second.LED_Size = LED_Size;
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

                                lb_QBHT_Single.FontSize = 11.5;
                                lb_EWBT_Single.FontSize = 11.5;
                                lb_OMT_Single.FontSize = 11.5;
                                lb_OMH_Single.FontSize = 11.5;
                                lb_BoxT.FontSize = 11.5;
                                lb_BoxH.FontSize = 11.5;
                                lb_CPST1.FontSize = 11.5;
                                lb_CPST2.FontSize = 11.5;
                                lb_WBT_First.FontSize = 11.5;
                                lb_WBT_Second.FontSize = 11.5;
                                lb_PumpT_Second.FontSize = 11.5;

                                // The eleven rows of 17 total 187 inside the 220-high panel,
                                // placed 130 from the top, between Q's 124 and C's 140.
                                grid_TempHumi_Single.Height = 220.0;
                                grid_TempHumi_Single.Margin = new Thickness(715, 130, 0, 0);
                                if (MainWindow.isEnglish) column_TH_LED.Width = new GridLength(160);
                                else column_TH_LED.Width = new GridLength(140);
                                GridLength LEDSingle_Height = new GridLength(17);
                                row_QBHT_Single.Height = LEDSingle_Height;
                                row_EWBT_Single.Height = LEDSingle_Height;
                                row_OWBT_Single.Height = new GridLength(0);
                                row_OMT_Single.Height = LEDSingle_Height;
                                row_OMH_Single.Height = LEDSingle_Height;
                                // Wuhan zeroes CombinerT while Q shows it. That is the only
                                // temperature row in which the two Normal layouts differ.
                                row_CombinerT_Single.Height = new GridLength(0);
                                row_WBT_Inlet.Height = new GridLength(0);
                                row_WBT_Outlet.Height = new GridLength(0);
                                row_SeedWBT_Inlet.Height = new GridLength(0);
                                row_SeedWBT_Outlet.Height = new GridLength(0);
                                row_BoxT.Height = LEDSingle_Height;
                                row_BoxH.Height = LEDSingle_Height;
                                row_CPST1.Height = LEDSingle_Height;
                                row_CPST2.Height = LEDSingle_Height;
                                row_WBT_First.Height = LEDSingle_Height;
                                row_WBT_Second.Height = LEDSingle_Height;
                                row_PumpT_Second.Height = LEDSingle_Height;
                                #endregion
                            }
                            #endregion

                        }
                        else
                        {
                            // dic_G4_Flag is read only for non-FPGA models, and .Value cannot be
                            // null here because Normal was matched. A true flag gives two 60-high
                            // driver rows and six pump columns.
                            if (FiberLaser.dic_G4_Flag[FiberLaser.selectedMod.Value] == true)
                            {
                                // Two rows of 60 give the same 120 total as the four rows of 30 in
                                // the other layouts, so the driver area keeps its height with rows
                                // three and four removed.
                                row_Driver1.Height = new GridLength(60);
                                row_Driver2.Height = new GridLength(60);
                                row_Driver3.Height = new GridLength(0);
                                row_Driver4.Height = new GridLength(0);
                                // txt_V3 is hidden in this layout; the four-row driver layouts in
                                // the default case show it.
                                txt_V3.Visibility = Visibility.Hidden;

                                // Six header columns of 155 total 930, against 936 for twelve
                                // columns of 78. Columns 7 to 12 are zeroed so they take no space.
                                column_Head_Pump1.Width = new GridLength(155);
                                column_Head_Pump2.Width = new GridLength(155);
                                column_Head_Pump3.Width = new GridLength(155);
                                column_Head_Pump4.Width = new GridLength(155);
                                column_Head_Pump5.Width = new GridLength(155);
                                column_Head_Pump6.Width = new GridLength(155);
                                column_Head_Pump7.Width = new GridLength(0);
                                column_Head_Pump8.Width = new GridLength(0);
                                column_Head_Pump9.Width = new GridLength(0);
                                column_Head_Pump10.Width = new GridLength(0);
                                column_Head_Pump11.Width = new GridLength(0);
                                column_Head_Pump12.Width = new GridLength(0);


                                // The body columns get the same widths as the header columns
                                // above, column for column.
                                column_Pump1.Width = new GridLength(155);
                                column_Pump2.Width = new GridLength(155);
                                column_Pump3.Width = new GridLength(155);
                                column_Pump4.Width = new GridLength(155);
                                column_Pump5.Width = new GridLength(155);
                                column_Pump6.Width = new GridLength(155);
                                column_Pump7.Width = new GridLength(0);
                                column_Pump8.Width = new GridLength(0);
                                column_Pump9.Width = new GridLength(0);
                                column_Pump10.Width = new GridLength(0);
                                column_Pump11.Width = new GridLength(0);
                                column_Pump12.Width = new GridLength(0);


                                // The pump temperature rows are zeroed here as well. Only the
                                // default case's four-driver non-FPGA layout gives them a height.
                                row_PumpT_LED.Height = new GridLength(0);
                                row_PumpT_Value.Height = new GridLength(0);

                                // The top margin is 45 here, against 30 in the four-driver
                                // layouts.
                                grid_IT_Single.Margin = new Thickness(25, 45, 25, 0);
                            }


                            // Both pump borders are hidden for every non-FPGA model, whatever the
                            // G4 flag, because no IsFPGA_P24 check is made on this path.
                            border_3000C_Pump_First.Visibility = Visibility.Hidden;
                            border_6000_Pump_MO.Visibility = Visibility.Hidden;


                            // These are the same four 30-high rows and zeroed PD rows as type C.
                            // Across this case, only Q shows the PD rows.
                            int Single_Height = 30;
                            row_RedCurr_Single.Height = new GridLength(Single_Height);
                            row_Ford_Single.Height = new GridLength(Single_Height);
                            row_Back_Single.Height = new GridLength(Single_Height);
                            row_WaterFlow_Single.Height = new GridLength(Single_Height);

                            row_PD1_Single.Height = new GridLength(0);
                            row_PD2_Single.Height = new GridLength(0);
                            row_PD3_Single.Height = new GridLength(0);
                            row_PD4_Single.Height = new GridLength(0);
                            row_PD5_Single.Height = new GridLength(0);
                            row_PD6_Single.Height = new GridLength(0);
                            row_PD7_Single.Height = new GridLength(0);
                            row_PD8_Single.Height = new GridLength(0);

                            // OWBT is sized in place of the CombinerT and WBT groups. 16 plus 2
                            // and 2 of margin is 20, which fits the 28-high rows set below.
                            int LED_Size = 16;
                            myLED_QBHT_Single.LED_Size = LED_Size;
                            myLED_EWBT_Single.LED_Size = LED_Size;
                            myLED_OWBT_Single.LED_Size = LED_Size;
                            myLED_OMT_Single.LED_Size = LED_Size;
                            myLED_OMH_Single.LED_Size = LED_Size;

                            Thickness thickness = new Thickness(0, 2, 0, 2);
                            myLED_QBHT_Single.Margin = thickness;
                            myLED_EWBT_Single.Margin = thickness;
                            myLED_OWBT_Single.Margin = thickness;
                            myLED_OMT_Single.Margin = thickness;
                            myLED_OMH_Single.Margin = thickness;

                            int LB_Size = 14;
                            lb_QBHT_Single.FontSize = LB_Size;
                            lb_EWBT_Single.FontSize = LB_Size;
                            lb_OWBT_Single.FontSize = LB_Size;
                            lb_OMT_Single.FontSize = LB_Size;
                            lb_OMH_Single.FontSize = LB_Size;

                            // Five rows of 28 (QBHT, EWBT, OWBT, OMT and OMH) total 140 inside
                            // this 200-high panel, placed 175 from the top.
                            grid_TempHumi_Single.Height = 200.0;
                            grid_TempHumi_Single.Margin = new Thickness(715, 175, 0, 0);

                            // 145 for English and 130 otherwise is the narrowest width pair used
                            // in this method.
                            if (MainWindow.isEnglish) column_TH_LED.Width = new GridLength(145);
                            else column_TH_LED.Width = new GridLength(130);
                            int LEDSingle_Height = 28;
                            row_QBHT_Single.Height = new GridLength(LEDSingle_Height);
                            row_EWBT_Single.Height = new GridLength(LEDSingle_Height);
                            row_OWBT_Single.Height = new GridLength(LEDSingle_Height);
                            row_OMT_Single.Height = new GridLength(LEDSingle_Height);
                            row_OMH_Single.Height = new GridLength(LEDSingle_Height);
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
                        #endregion
                        // Normal ends without calling Refresh_Version, which only the default
                        // branch calls.
                        break;
                    // This branch switches to the main grids and hides grid_Single. It reads none
                    // of the model lookups and sets no per-type panel rows.
                    case DradaVan.ModuleEnum.Moudle:
                        #region 模块机 SET
                        //第一次的初始化
                        myLED_PowerRun.Visibility = Visibility.Collapsed;
                        // Moudle collapses the run and red LEDs and shows the E-stop, lock and
                        // expiry LEDs. The default case does the opposite, and Normal sets none of
                        // these five.
                        myLED_Red.Visibility = Visibility.Collapsed;
                        myLED_E_Stop.Visibility = Visibility.Visible;
                        myLED_Locked.Visibility = Visibility.Visible;
                        myLED_Expire.Visibility = Visibility.Visible;
                        // column_Lock is set to 180 only in this branch.
                        column_Lock.Width = new GridLength(180);
                        this.grid_Main_Column.Visibility = Visibility.Visible;
                        this.grid_Main_Row.Visibility = Visibility.Visible;
                        this.grid_MainCtrl.Visibility = Visibility.Visible;
                        this.grid_Single.Visibility = Visibility.Hidden;

                        // Zeroing row_RedCurr removes that row from the main panel. grid_MB_PD is
                        // then given height 120 at 362 from the left and 185 from the top.
                        this.row_RedCurr.Height = new GridLength(0);
                        this.grid_MB_PD.Height = 120;
                        this.grid_MB_PD.Margin = new Thickness(362, 185, 0, 0);

                        // Only the ID field gets the disabled brushes. Expiration date, machine
                        // date and machine time keep the enabled set, as in Normal.
                        this.lb_ID.Foreground = brush_Border_DisEn;
                        this.txt_ID.Foreground = brush_Gainsboro;
                        this.txt_ID.BorderBrush = brush_Gainsboro;

                        this.lb_Expiration_Date.Foreground = brush_Black;
                        this.txt_Expiration_Date.Foreground = brush_Fg;
                        this.txt_Expiration_Date.BorderBrush = brush_Border_En;

                        this.lb_Machine_Date.Foreground = brush_Black;
                        this.txt_Machine_Date.Foreground = brush_Fg;
                        this.txt_Machine_Date.BorderBrush = brush_Border_En;

                        this.lb_Machine_Time.Foreground = brush_Black;
                        this.txt_Machine_Time.Foreground = brush_Fg;
                        this.txt_Machine_Time.BorderBrush = brush_Border_En;
                        // The break comes before #endregion; the region marker does not affect
                        // control flow.
                        break;
                        #endregion
                    // Default covers every model other than Normal and Moudle, and also a null
                    // selectedMod. It shows grid_Single like Normal, but greys all four identity
                    // and date fields.
                    default: //和模块一样的设定
                             //第一次的初始化
                        myLED_PowerRun.Visibility = Visibility.Visible;
                        // The run and red LEDs are shown, and the E-stop, lock and expiry LEDs are
                        // collapsed so they take no space.
                        myLED_Red.Visibility = Visibility.Visible;
                        myLED_E_Stop.Visibility = Visibility.Collapsed;
                        myLED_Locked.Visibility = Visibility.Collapsed;
                        myLED_Expire.Visibility = Visibility.Collapsed;

                        this.grid_Main_Column.Visibility = Visibility.Hidden;
                        this.grid_Main_Row.Visibility = Visibility.Hidden;
                        this.grid_MainCtrl.Visibility = Visibility.Hidden;
                        this.grid_Single.Visibility = Visibility.Visible;

                        // All four field groups get brush_Border_DisEn labels and brush_Gainsboro
                        // text and borders. Moudle gives this set only to the ID field.
                        this.lb_ID.Foreground = brush_Border_DisEn;
                        this.txt_ID.Foreground = brush_Gainsboro;
                        this.txt_ID.BorderBrush = brush_Gainsboro;

                        this.lb_Expiration_Date.Foreground = brush_Border_DisEn;
                        this.txt_Expiration_Date.Foreground = brush_Gainsboro;
                        this.txt_Expiration_Date.BorderBrush = brush_Gainsboro;

                        this.lb_Machine_Date.Foreground = brush_Border_DisEn;
                        this.txt_Machine_Date.Foreground = brush_Gainsboro;
                        this.txt_Machine_Date.BorderBrush = brush_Gainsboro;

                        this.lb_Machine_Time.Foreground = brush_Border_DisEn;
                        this.txt_Machine_Time.Foreground = brush_Gainsboro;
                        this.txt_Machine_Time.BorderBrush = brush_Gainsboro;

                        // This null check guards every lookup below. With null, the branch stops
                        // after the styling above and still calls Refresh_Version.
                        if (FiberLaser.selectedMod != null)
                        {
                            // Unlike the FPGA path in Normal, this path first sets the four-row
                            // driver layout and all twelve pump columns, then sizes the panels by
                            // dic_MFSC_3000W type.
                            if (FiberLaser.IsFPGA(FiberLaser.selectedMod))
                            {
                                #region LED RECT
                                // Four driver rows of 30 total 120, the same height the G4 layouts
                                // reach with two rows of 60.
                                row_Driver1.Height = new GridLength(30);
                                row_Driver2.Height = new GridLength(30);
                                row_Driver3.Height = new GridLength(30);
                                row_Driver4.Height = new GridLength(30);
                                txt_V3.Visibility = Visibility.Visible;

                                // Twelve header columns of 78 total 936. FPGA models here always
                                // show every pump column, because dic_G4_Flag is not read on this
                                // path.
                                column_Head_Pump1.Width = new GridLength(78);
                                column_Head_Pump2.Width = new GridLength(78);
                                column_Head_Pump3.Width = new GridLength(78);
                                column_Head_Pump4.Width = new GridLength(78);
                                column_Head_Pump5.Width = new GridLength(78);
                                column_Head_Pump6.Width = new GridLength(78);
                                column_Head_Pump7.Width = new GridLength(78);
                                column_Head_Pump8.Width = new GridLength(78);
                                column_Head_Pump9.Width = new GridLength(78);
                                column_Head_Pump10.Width = new GridLength(78);
                                column_Head_Pump11.Width = new GridLength(78);
                                column_Head_Pump12.Width = new GridLength(78);


                                // The body columns repeat the header widths, column for column.
                                column_Pump1.Width = new GridLength(78);
                                column_Pump2.Width = new GridLength(78);
                                column_Pump3.Width = new GridLength(78);
                                column_Pump4.Width = new GridLength(78);
                                column_Pump5.Width = new GridLength(78);
                                column_Pump6.Width = new GridLength(78);
                                column_Pump7.Width = new GridLength(78);
                                column_Pump8.Width = new GridLength(78);
                                column_Pump9.Width = new GridLength(78);
                                column_Pump10.Width = new GridLength(78);
                                column_Pump11.Width = new GridLength(78);
                                column_Pump12.Width = new GridLength(78);

                                // FPGA models hide the pump temperature rows as in Normal. Only
                                // the non-G4 branch further down gives them 30.
                                row_PumpT_LED.Height = new GridLength(0);
                                row_PumpT_Value.Height = new GridLength(0);

                                // The top margin of 30 goes with the four-driver layout; the G4
                                // layouts use 45.
                                grid_IT_Single.Margin = new Thickness(25, 30, 25, 0);

                                //3000 C 系列 12000W 系列
                                if (FiberLaser.dic_MFSC_3000W[(DradaVan.ModuleEnum)FiberLaser.selectedMod] == DradaVan.MFSC_3000W_Type.C)
                                {
                                    this.border_3000C_Pump_First.Visibility = Visibility.Hidden;
                                    if (FiberLaser.IsFPGA_P24(FiberLaser.selectedMod))
                                    {
                                        border_6000_Pump_MO.Visibility = Visibility.Visible;
                                    }
                                    else
                                    {
                                        border_6000_Pump_MO.Visibility = Visibility.Hidden;
                                    }

                                    // A top margin of 185 is used with the four 30-high rows. Q
                                    // uses 130 for its ten 19-high rows.
                                    grid_PD_Single.Margin = new Thickness(414, 185, 0, 0);
                                    int Single_Height = 30;
                                    row_RedCurr_Single.Height = new GridLength(Single_Height);
                                    row_Ford_Single.Height = new GridLength(Single_Height);
                                    row_Back_Single.Height = new GridLength(Single_Height);
                                    row_WaterFlow_Single.Height = new GridLength(Single_Height);

                                    row_PD1_Single.Height = new GridLength(0);
                                    row_PD2_Single.Height = new GridLength(0);
                                    row_PD3_Single.Height = new GridLength(0);
                                    row_PD4_Single.Height = new GridLength(0);
                                    row_PD5_Single.Height = new GridLength(0);
                                    row_PD6_Single.Height = new GridLength(0);
                                    row_PD7_Single.Height = new GridLength(0);
                                    row_PD8_Single.Height = new GridLength(0);

                                    // LED 16 plus 4 above and 4 below gives 24 in each 30-high
                                    // row. Q uses 15 plus 1 and 1 in 19-high rows.
                                    Thickness LED_Thickness = new Thickness(0, 4, 0, 4);
                                    myLED_RedCurr_Single.Margin = LED_Thickness;
                                    myLED_WaterFlow_Single.Margin = LED_Thickness;

                                    int LED_Size = 16;
                                    myLED_RedCurr_Single.LED_Size = LED_Size;
                                    myLED_WaterFlow_Single.LED_Size = LED_Size;

                                    // Zero text margin and font 14 are used for the 30-high rows.
                                    // Q uses a bottom margin of 1 and size 11.5.
                                    Thickness txt_Thickness = new Thickness(0, 0, 0, 0);
                                    txt_Red_Single.Margin = txt_Thickness;
                                    txt_WaterFlow_Single.Margin = txt_Thickness;

                                    int txt_Size = 14;
                                    txt_Red_Single.FontSize = txt_Size;
                                    txt_WaterFlow_Single.FontSize = txt_Size;

                                    lb_Red_Single.FontSize = txt_Size;
                                    lb_WaterFlow_Single.FontSize = txt_Size;

                                    // The label margin is 5 at the left only; Q adds -3 at the top
                                    // for its smaller rows.
                                    Thickness lb_Thickness = new Thickness(5, 0, 0, 0);
                                    lb_Red_Single.Margin = lb_Thickness;
                                    lb_WaterFlow_Single.Margin = lb_Thickness;

                                    // The WaterFlow line text gets a top margin of -1. Its
                                    // Visibility is not set in this case.
                                    txt_WaterFlow_Single_Line.Margin = new Thickness(0, -1, 0, 0);



                                    // QBHT is not resized because its row is zeroed below. 16 plus
                                    // 2 and 2 of margin is 20, which fits the 22-high rows.
                                    int LED_Size1 = 16;
                                    myLED_EWBT_Single.LED_Size = LED_Size1;
                                    myLED_OMT_Single.LED_Size = LED_Size1;
                                    myLED_OMH_Single.LED_Size = LED_Size1;
                                    myLED_CombinerT_Single.LED_Size = LED_Size1;

                                    myLED_WBT_Inlet.LED_Size = LED_Size1;
                                    myLED_WBT_Outlet.LED_Size = LED_Size1;
                                    myLED_SeedWBT_Inlet.LED_Size = LED_Size1;
                                    myLED_SeedWBT_Outlet.LED_Size = LED_Size1;

                                    Thickness thickness = new Thickness(0, 2, 0, 2);
                                    myLED_EWBT_Single.Margin = thickness;
                                    myLED_OMT_Single.Margin = thickness;
                                    myLED_OMH_Single.Margin = thickness;
                                    myLED_CombinerT_Single.Margin = thickness;

                                    myLED_WBT_Inlet.Margin = thickness;
                                    myLED_WBT_Outlet.Margin = thickness;
                                    myLED_SeedWBT_Inlet.Margin = thickness;
                                    myLED_SeedWBT_Outlet.Margin = thickness;

                                    // LB_Size is 14, but the first six labels use the literal 14,
                                    // so both give the same size. Changing LB_Size alone affects
                                    // only the two SeedWBT labels.
                                    int LB_Size = 14;
                                    lb_EWBT_Single.FontSize = 14;
                                    lb_OMT_Single.FontSize = 14;
                                    lb_OMH_Single.FontSize = 14;
                                    lb_CombinerT_Single.FontSize = 14;
                                    lb_WBT_Inlet.FontSize = 14;
                                    lb_WBT_Outlet.FontSize = 14;
                                    lb_SeedWBT_Inlet.FontSize = LB_Size;
                                    lb_SeedWBT_Outlet.FontSize = LB_Size;

                                    // Eight rows of 22 (EWBT, OMT, OMH, CombinerT and the two WBT
                                    // and two SeedWBT rows) total 176 inside the 200-high panel.
                                    grid_TempHumi_Single.Height = 200.0;
                                    grid_TempHumi_Single.Margin = new Thickness(715, 140, 0, 0);
                                    if (MainWindow.isEnglish) column_TH_LED.Width = new GridLength(200);
                                    else column_TH_LED.Width = new GridLength(175);
                                    // QBHT is zeroed here, while Normal's C layout shows it at 20.
                                    int LEDSingle_Height = 22;
                                    row_QBHT_Single.Height = new GridLength(0);
                                    row_EWBT_Single.Height = new GridLength(LEDSingle_Height);
                                    row_OWBT_Single.Height = new GridLength(0);
                                    row_OMT_Single.Height = new GridLength(LEDSingle_Height);
                                    row_OMH_Single.Height = new GridLength(LEDSingle_Height);
                                    row_CombinerT_Single.Height = new GridLength(LEDSingle_Height);
                                    row_WBT_Inlet.Height = new GridLength(LEDSingle_Height);
                                    row_WBT_Outlet.Height = new GridLength(LEDSingle_Height);
                                    row_SeedWBT_Inlet.Height = new GridLength(LEDSingle_Height);
                                    row_SeedWBT_Outlet.Height = new GridLength(LEDSingle_Height);
                                    row_BoxT.Height = new GridLength(0);
                                    row_BoxH.Height = new GridLength(0);
                                    row_CPST1.Height = new GridLength(0);
                                    row_CPST2.Height = new GridLength(0);
                                    row_WBT_First.Height = new GridLength(0);
                                    row_WBT_Second.Height = new GridLength(0);
                                    row_PumpT_Second.Height = new GridLength(0);
                                }
                                else if (FiberLaser.dic_MFSC_3000W[FiberLaser.selectedMod.Value] == DradaVan.MFSC_3000W_Type.Q)
                                {
                                    if (FiberLaser.IsFPGA_P24(FiberLaser.selectedMod))
                                    {
                                        this.border_3000C_Pump_First.Visibility = Visibility.Hidden;
                                        border_6000_Pump_MO.Visibility = Visibility.Visible;
                                    }
                                    else
                                    {
                                        this.border_3000C_Pump_First.Visibility = Visibility.Visible;
                                        border_6000_Pump_MO.Visibility = Visibility.Hidden;
                                    }
                                    // Ten rows of 19 total 190 inside the 265-high panel, as in
                                    // Normal's Q layout.
                                    grid_PD_Single.Height = 265;
                                    grid_PD_Single.Margin = new Thickness(414, 130, 0, 0);
                                    GridLength single_Height = new GridLength(19);
                                    row_RedCurr_Single.Height = single_Height;
                                    row_PD1_Single.Height = single_Height;
                                    row_PD2_Single.Height = single_Height;
                                    row_PD3_Single.Height = single_Height;
                                    row_PD4_Single.Height = single_Height;
                                    row_PD5_Single.Height = single_Height;
                                    row_PD6_Single.Height = single_Height;
                                    row_PD7_Single.Height = single_Height;
                                    row_PD8_Single.Height = single_Height;
                                    row_WaterFlow_Single.Height = single_Height;

                                    row_Ford_Single.Height = new GridLength(0);
                                    row_Back_Single.Height = new GridLength(0);

                                    Thickness LED_Thickness = new Thickness(0, 1, 0, 1);
                                    myLED_RedCurr_Single.Margin = LED_Thickness;
                                    myLED_WaterFlow_Single.Margin = LED_Thickness;

                                    int LED_Size = 15;
                                    myLED_RedCurr_Single.LED_Size = LED_Size;
                                    myLED_WaterFlow_Single.LED_Size = LED_Size;

                                    Thickness txt_Thickness = new Thickness(0, 0, 0, 1);
                                    txt_Red_Single.Margin = txt_Thickness;
                                    txt_WaterFlow_Single.Margin = txt_Thickness;

                                    double txt_Size = 11.5;
                                    txt_Red_Single.FontSize = txt_Size;
                                    txt_WaterFlow_Single.FontSize = txt_Size;

                                    lb_Red_Single.FontSize = txt_Size;
                                    lb_WaterFlow_Single.FontSize = txt_Size;

                                    Thickness lb_Thickness = new Thickness(5, -3, 0, 0);
                                    lb_Red_Single.Margin = lb_Thickness;
                                    lb_WaterFlow_Single.Margin = lb_Thickness;

                                    #region　如果是原来的外界涌入
                                    // A top margin of -4 moves the WaterFlow line text further
                                    // than the -1 used in the 30-row layouts.
                                    txt_WaterFlow_Single_Line.Margin = new Thickness(0, -4, 0, 0);
                                    #endregion


                                    // 15 plus the 1 and 1 margin gives 17, the height of the
                                    // temperature rows in this block.
                                    int LED_Size1 = 15;
                                    myLED_EWBT_Single.LED_Size = LED_Size1;
                                    myLED_OMT_Single.LED_Size = LED_Size1;
                                    myLED_OMH_Single.LED_Size = LED_Size1;
                                    myLED_CombinerT_Single.LED_Size = LED_Size1;

                                    myLED_BoxT.LED_Size = LED_Size1;
                                    myLED_BoxH.LED_Size = LED_Size1;
                                    myLED_CPST1.LED_Size = LED_Size1;
                                    myLED_CPST2.LED_Size = LED_Size1;
                                    myLED_WBT_First.LED_Size = LED_Size1;
                                    myLED_WBT_Second.LED_Size = LED_Size1;
                                    myLED_PumpT_Second.LED_Size = LED_Size1;

                                    Thickness thickness = new Thickness(0, 1, 0, 1);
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

                                    lb_EWBT_Single.FontSize = 11.5;
                                    lb_OMT_Single.FontSize = 11.5;
                                    lb_OMH_Single.FontSize = 11.5;
                                    lb_CombinerT_Single.FontSize = 11.5;

                                    lb_BoxT.FontSize = 11.5;
                                    lb_BoxH.FontSize = 11.5;
                                    lb_CPST1.FontSize = 11.5;
                                    lb_CPST2.FontSize = 11.5;
                                    lb_WBT_First.FontSize = 11.5;
                                    lb_WBT_Second.FontSize = 11.5;
                                    lb_PumpT_Second.FontSize = 11.5;

                                    // Eleven rows of 17 total 187 inside the 220-high panel,
                                    // placed 132 from the top, 8 lower than Normal's Q at 124.
                                    grid_TempHumi_Single.Height = 220.0;
                                    grid_TempHumi_Single.Margin = new Thickness(715, 132, 0, 0);
                                    if (MainWindow.isEnglish) column_TH_LED.Width = new GridLength(160);
                                    else column_TH_LED.Width = new GridLength(140);
                                    // QBHT and OWBT are zeroed. CombinerT stays visible, which is
                                    // what separates Q from Wuhan below.
                                    GridLength LEDSingle_Height = new GridLength(17);
                                    row_QBHT_Single.Height = new GridLength(0);
                                    row_EWBT_Single.Height = LEDSingle_Height;
                                    row_OWBT_Single.Height = new GridLength(0);
                                    row_OMT_Single.Height = LEDSingle_Height;
                                    row_OMH_Single.Height = LEDSingle_Height;
                                    row_CombinerT_Single.Height = LEDSingle_Height;
                                    row_WBT_Inlet.Height = new GridLength(0);
                                    row_WBT_Outlet.Height = new GridLength(0);
                                    row_SeedWBT_Inlet.Height = new GridLength(0);
                                    row_SeedWBT_Outlet.Height = new GridLength(0);
                                    row_BoxT.Height = LEDSingle_Height;
                                    row_BoxH.Height = LEDSingle_Height;
                                    row_CPST1.Height = LEDSingle_Height;
                                    row_CPST2.Height = LEDSingle_Height;
                                    row_WBT_First.Height = LEDSingle_Height;
                                    row_WBT_Second.Height = LEDSingle_Height;
                                    row_PumpT_Second.Height = LEDSingle_Height;
                                }
                                else if (FiberLaser.dic_MFSC_3000W[FiberLaser.selectedMod.Value] == DradaVan.MFSC_3000W_Type.Wuhan)
                                {
                                    #region 武汉泵浦
                                    // Same border rule as Q: the 6000 MO border on P24 models, the
                                    // 3000C first border otherwise.
                                    if (FiberLaser.IsFPGA_P24(FiberLaser.selectedMod))
                                    {
                                        this.border_3000C_Pump_First.Visibility = Visibility.Hidden;
                                        border_6000_Pump_MO.Visibility = Visibility.Visible;
                                    }
                                    else
                                    {
                                        this.border_3000C_Pump_First.Visibility = Visibility.Visible;
                                        border_6000_Pump_MO.Visibility = Visibility.Hidden;
                                    }

                                    // The same 185 top margin and four 30-high rows as type C.
                                    grid_PD_Single.Margin = new Thickness(414, 185, 0, 0);
                                    int Single_Height = 30;
                                    row_RedCurr_Single.Height = new GridLength(Single_Height);
                                    row_Ford_Single.Height = new GridLength(Single_Height);
                                    row_Back_Single.Height = new GridLength(Single_Height);
                                    row_WaterFlow_Single.Height = new GridLength(Single_Height);

                                    row_PD1_Single.Height = new GridLength(0);
                                    row_PD2_Single.Height = new GridLength(0);
                                    row_PD3_Single.Height = new GridLength(0);
                                    row_PD4_Single.Height = new GridLength(0);
                                    row_PD5_Single.Height = new GridLength(0);
                                    row_PD6_Single.Height = new GridLength(0);
                                    row_PD7_Single.Height = new GridLength(0);
                                    row_PD8_Single.Height = new GridLength(0);

                                    Thickness LED_Thickness = new Thickness(0, 4, 0, 4);
                                    myLED_RedCurr_Single.Margin = LED_Thickness;
                                    myLED_WaterFlow_Single.Margin = LED_Thickness;

                                    int LED_Size = 16;
                                    myLED_RedCurr_Single.LED_Size = LED_Size;
                                    myLED_WaterFlow_Single.LED_Size = LED_Size;

                                    Thickness txt_Thickness = new Thickness(0, 0, 0, 0);
                                    txt_Red_Single.Margin = txt_Thickness;
                                    txt_WaterFlow_Single.Margin = txt_Thickness;

                                    int txt_Size = 14;
                                    txt_Red_Single.FontSize = txt_Size;
                                    txt_WaterFlow_Single.FontSize = txt_Size;

                                    lb_Red_Single.FontSize = txt_Size;
                                    lb_WaterFlow_Single.FontSize = txt_Size;

                                    Thickness lb_Thickness = new Thickness(5, 0, 0, 0);
                                    lb_Red_Single.Margin = lb_Thickness;
                                    lb_WaterFlow_Single.Margin = lb_Thickness;

                                    txt_WaterFlow_Single_Line.Margin = new Thickness(0, -1, 0, 0);

                                    // These LEDs get 15, not the 16 given to the RedCurr and
                                    // WaterFlow LEDs above, so temperature rows and photodiode
                                    // rows are sized separately.
                                    int LED_Size1 = 15;
                                    myLED_EWBT_Single.LED_Size = LED_Size1;
                                    myLED_OMT_Single.LED_Size = LED_Size1;
                                    myLED_OMH_Single.LED_Size = LED_Size1;


                                    myLED_BoxT.LED_Size = LED_Size1;
                                    myLED_BoxH.LED_Size = LED_Size1;
                                    myLED_CPST1.LED_Size = LED_Size1;
                                    myLED_CPST2.LED_Size = LED_Size1;
                                    myLED_WBT_First.LED_Size = LED_Size1;
                                    myLED_WBT_Second.LED_Size = LED_Size1;
                                    myLED_PumpT_Second.LED_Size = LED_Size1;

                                    Thickness thickness = new Thickness(0, 1, 0, 1);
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

                                    // LB_Size is a double because 11.5 is not a whole number. The
                                    // int sizes in other blocks convert implicitly when assigned
                                    // to the double FontSize.
                                    double LB_Size = 11.5;
                                    lb_EWBT_Single.FontSize = LB_Size;
                                    lb_OMT_Single.FontSize = LB_Size;
                                    lb_OMH_Single.FontSize = LB_Size;


                                    lb_BoxT.FontSize = LB_Size;
                                    lb_BoxH.FontSize = LB_Size;
                                    lb_CPST1.FontSize = LB_Size;
                                    lb_CPST2.FontSize = LB_Size;
                                    lb_WBT_First.FontSize = LB_Size;
                                    lb_WBT_Second.FontSize = LB_Size;
                                    lb_PumpT_Second.FontSize = LB_Size;

                                    // Ten rows of 18.5 total 185 inside the 220-high panel. An LED
                                    // of 15 plus 1 and 1 of margin leaves 1.5 spare per row.
                                    grid_TempHumi_Single.Height = 220.0;
                                    grid_TempHumi_Single.Margin = new Thickness(715, 135, 0, 0);
                                    if (MainWindow.isEnglish) column_TH_LED.Width = new GridLength(160);
                                    else column_TH_LED.Width = new GridLength(140);
                                    // GridLength accepts fractional values. 18.5 is the only row
                                    // height in this method that is not a whole number.
                                    GridLength LEDSingle_Height = new GridLength(18.5);
                                    row_QBHT_Single.Height = new GridLength(0);
                                    row_EWBT_Single.Height = LEDSingle_Height;
                                    row_OWBT_Single.Height = new GridLength(0);
                                    row_OMT_Single.Height = LEDSingle_Height;
                                    row_OMH_Single.Height = LEDSingle_Height;
                                    row_CombinerT_Single.Height = new GridLength(0);
                                    row_WBT_Inlet.Height = new GridLength(0);
                                    row_WBT_Outlet.Height = new GridLength(0);
                                    row_SeedWBT_Inlet.Height = new GridLength(0);
                                    row_SeedWBT_Outlet.Height = new GridLength(0);
                                    row_BoxT.Height = LEDSingle_Height;
                                    row_BoxH.Height = LEDSingle_Height;
                                    row_CPST1.Height = LEDSingle_Height;
                                    row_CPST2.Height = LEDSingle_Height;
                                    row_WBT_First.Height = LEDSingle_Height;
                                    row_WBT_Second.Height = LEDSingle_Height;
                                    row_PumpT_Second.Height = LEDSingle_Height;
                                    #endregion
                                }


                                #endregion

                            }
                            else
                            {
                                // Non-FPGA models choose the driver layout by dic_G4_Flag. True
                                // gives two 60-high driver rows and six pump columns; false gives
                                // four 30-high rows, twelve columns and visible pump temperature
                                // rows.
                                if (FiberLaser.dic_G4_Flag[FiberLaser.selectedMod.Value] == true)
                                {
                                    #region 信道元的半稳态为1驱动板模式
                                    row_Driver1.Height = new GridLength(60);
                                    row_Driver2.Height = new GridLength(60);
                                    row_Driver3.Height = new GridLength(0);
                                    row_Driver4.Height = new GridLength(0);
                                    txt_V3.Visibility = Visibility.Hidden;

                                    // Six columns of 158 total 948, slightly wider than Normal's
                                    // six columns of 155 (930).
                                    column_Head_Pump1.Width = new GridLength(158);
                                    column_Head_Pump2.Width = new GridLength(158);
                                    column_Head_Pump3.Width = new GridLength(158);
                                    column_Head_Pump4.Width = new GridLength(158);
                                    column_Head_Pump5.Width = new GridLength(158);
                                    column_Head_Pump6.Width = new GridLength(158);
                                    column_Head_Pump7.Width = new GridLength(0);
                                    column_Head_Pump8.Width = new GridLength(0);
                                    column_Head_Pump9.Width = new GridLength(0);
                                    column_Head_Pump10.Width = new GridLength(0);
                                    column_Head_Pump11.Width = new GridLength(0);
                                    column_Head_Pump12.Width = new GridLength(0);


                                    column_Pump1.Width = new GridLength(158);
                                    column_Pump2.Width = new GridLength(158);
                                    column_Pump3.Width = new GridLength(158);
                                    column_Pump4.Width = new GridLength(158);
                                    column_Pump5.Width = new GridLength(158);
                                    column_Pump6.Width = new GridLength(158);
                                    column_Pump7.Width = new GridLength(0);
                                    column_Pump8.Width = new GridLength(0);
                                    column_Pump9.Width = new GridLength(0);
                                    column_Pump10.Width = new GridLength(0);
                                    column_Pump11.Width = new GridLength(0);
                                    column_Pump12.Width = new GridLength(0);

                                    row_PumpT_LED.Height = new GridLength(0);
                                    row_PumpT_Value.Height = new GridLength(0);

                                    grid_IT_Single.Margin = new Thickness(25, 45, 25, 0);
                                    #endregion
                                }
                                else
                                {
                                    #region 守稳态是1的为2驱动板模式
                                    // Four rows of 30 total 120, the same as the two 60-high rows
                                    // of the true branch.
                                    row_Driver1.Height = new GridLength(30);
                                    row_Driver2.Height = new GridLength(30);
                                    row_Driver3.Height = new GridLength(30);
                                    row_Driver4.Height = new GridLength(30);
                                    txt_V3.Visibility = Visibility.Visible;

                                    // Twelve columns of 78 total 936, as in the FPGA layout above.
                                    column_Head_Pump1.Width = new GridLength(78);
                                    column_Head_Pump2.Width = new GridLength(78);
                                    column_Head_Pump3.Width = new GridLength(78);
                                    column_Head_Pump4.Width = new GridLength(78);
                                    column_Head_Pump5.Width = new GridLength(78);
                                    column_Head_Pump6.Width = new GridLength(78);
                                    column_Head_Pump7.Width = new GridLength(78);
                                    column_Head_Pump8.Width = new GridLength(78);
                                    column_Head_Pump9.Width = new GridLength(78);
                                    column_Head_Pump10.Width = new GridLength(78);
                                    column_Head_Pump11.Width = new GridLength(78);
                                    column_Head_Pump12.Width = new GridLength(78);


                                    column_Pump1.Width = new GridLength(78);
                                    column_Pump2.Width = new GridLength(78);
                                    column_Pump3.Width = new GridLength(78);
                                    column_Pump4.Width = new GridLength(78);
                                    column_Pump5.Width = new GridLength(78);
                                    column_Pump6.Width = new GridLength(78);
                                    column_Pump7.Width = new GridLength(78);
                                    column_Pump8.Width = new GridLength(78);
                                    column_Pump9.Width = new GridLength(78);
                                    column_Pump10.Width = new GridLength(78);
                                    column_Pump11.Width = new GridLength(78);
                                    column_Pump12.Width = new GridLength(78);

                                    // Only this layout gives the pump temperature LED and value
                                    // rows a height, 30 each. Every other layout in this method
                                    // that sets them uses zero.
                                    row_PumpT_LED.Height = new GridLength(30);
                                    row_PumpT_Value.Height = new GridLength(30);

                                    grid_IT_Single.Margin = new Thickness(25, 30, 25, 0);
                                    #endregion
                                }


                                // Both pump borders are hidden for non-FPGA models, as in Normal.
                                border_3000C_Pump_First.Visibility = Visibility.Hidden;
                                border_6000_Pump_MO.Visibility = Visibility.Hidden;

                                // The photodiode panel uses the same 185 top margin and four
                                // 30-high rows as the C and Wuhan blocks above.
                                grid_PD_Single.Margin = new Thickness(414, 185, 0, 0);
                                int Single_Height = 30;
                                row_RedCurr_Single.Height = new GridLength(Single_Height);
                                row_Ford_Single.Height = new GridLength(Single_Height);
                                row_Back_Single.Height = new GridLength(Single_Height);
                                row_WaterFlow_Single.Height = new GridLength(Single_Height);

                                row_PD1_Single.Height = new GridLength(0);
                                row_PD2_Single.Height = new GridLength(0);
                                row_PD3_Single.Height = new GridLength(0);
                                row_PD4_Single.Height = new GridLength(0);
                                row_PD5_Single.Height = new GridLength(0);
                                row_PD6_Single.Height = new GridLength(0);
                                row_PD7_Single.Height = new GridLength(0);
                                row_PD8_Single.Height = new GridLength(0);

                                Thickness LED_Thickness = new Thickness(0, 4, 0, 4);
                                myLED_RedCurr_Single.Margin = LED_Thickness;
                                myLED_WaterFlow_Single.Margin = LED_Thickness;

                                int LED_Size = 16;
                                myLED_RedCurr_Single.LED_Size = LED_Size;
                                myLED_WaterFlow_Single.LED_Size = LED_Size;

                                Thickness txt_Thickness = new Thickness(0, 0, 0, 0);
                                txt_Red_Single.Margin = txt_Thickness;
                                txt_WaterFlow_Single.Margin = txt_Thickness;

                                int txt_Size = 14;
                                txt_Red_Single.FontSize = txt_Size;
                                txt_WaterFlow_Single.FontSize = txt_Size;

                                lb_Red_Single.FontSize = txt_Size;
                                lb_WaterFlow_Single.FontSize = txt_Size;

                                Thickness lb_Thickness = new Thickness(5, 0, 0, 0);
                                lb_Red_Single.Margin = lb_Thickness;
                                lb_WaterFlow_Single.Margin = lb_Thickness;

                                txt_WaterFlow_Single_Line.Margin = new Thickness(0, -1, 0, 0);

                                // QBHT is not sized here; its row is zeroed below, as in the other
                                // default-case layouts.
                                int LED_Size1 = 16;
                                myLED_EWBT_Single.LED_Size = LED_Size1;
                                myLED_OWBT_Single.LED_Size = LED_Size1;
                                myLED_OMT_Single.LED_Size = LED_Size1;
                                myLED_OMH_Single.LED_Size = LED_Size1;

                                Thickness thickness = new Thickness(0, 2, 0, 2);
                                myLED_EWBT_Single.Margin = thickness;
                                myLED_OWBT_Single.Margin = thickness;
                                myLED_OMT_Single.Margin = thickness;
                                myLED_OMH_Single.Margin = thickness;

                                int LB_Size = 14;
                                lb_EWBT_Single.FontSize = LB_Size;
                                lb_OWBT_Single.FontSize = LB_Size;
                                lb_OMT_Single.FontSize = LB_Size;
                                lb_OMH_Single.FontSize = LB_Size;

                                // Four rows of 30 (EWBT, OWBT, OMT and OMH) total exactly 120, the
                                // panel height set here, so the rows leave no spare space.
                                grid_TempHumi_Single.Height = 120.0;
                                grid_TempHumi_Single.Margin = new Thickness(715, 185, 0, 0);

                                if (MainWindow.isEnglish) column_TH_LED.Width = new GridLength(145);
                                else column_TH_LED.Width = new GridLength(130);
                                int LEDSingle_Height = 30;
                                row_QBHT_Single.Height = new GridLength(0);
                                row_EWBT_Single.Height = new GridLength(LEDSingle_Height);
                                row_OWBT_Single.Height = new GridLength(LEDSingle_Height);
                                row_OMT_Single.Height = new GridLength(LEDSingle_Height);
                                row_OMH_Single.Height = new GridLength(LEDSingle_Height);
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
                        // Refresh_Version runs on every default path, including a null
                        // selectedMod, after the styling and any layout above. Normal and Moudle
                        // do not call it.
                        Refresh_Version();
                        break;
                }
                // This step runs after the switch for every model family. P24 models show the 6000
                // column and IT grids in place of the standard pair, so exactly one pair is
                // visible. With no selected model, the standard pair is shown.
                if (FiberLaser.selectedMod != null && FiberLaser.IsFPGA_P24(FiberLaser.selectedMod.Value))
                {
                    // The && stops at the null test, so IsFPGA_P24 and .Value are reached only
                    // when a model is selected.
                    this.grid_Column.Visibility = Visibility.Hidden;
                    this.grid_IT.Visibility = Visibility.Hidden;
                    this.grid_6000_Column.Visibility = Visibility.Visible;
                    this.grid_6000_IT.Visibility = Visibility.Visible;
                }
                else
                {
                    this.grid_Column.Visibility = Visibility.Visible;
                    this.grid_IT.Visibility = Visibility.Visible;
                    this.grid_6000_Column.Visibility = Visibility.Hidden;
                    this.grid_6000_IT.Visibility = Visibility.Hidden;
                }

            }
            // The try wraps only the alarm refresh, and the empty catch discards anything it
            // throws, so the method returns normally after the layout work. This block runs
            // whether or not similarType was true.
            try
            {
                // With no selected model Refresh_Alarm is skipped, so alarms are refreshed only
                // once a model is chosen.
                if (FiberLaser.selectedMod != null)
                {
                    // Called last, after the switch arrays were reset and any layout change was
                    // applied.
                    Refresh_Alarm();
                }

            }
            catch
            {
            }

        }

    }
}
