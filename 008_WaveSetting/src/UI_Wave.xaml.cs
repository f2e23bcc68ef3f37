/*
 * A WPF control for viewing and editing one of 32 waveform slots on a WaveBoard: base parameters
 * (frequency, releasing time, start power, welding mode, pulse counts) and ten time/power points
 * drawn on myChart1. Choosing a slot in combo_WaveNo sets index_Wave and runs Refresh, which
 * copies the board's register values into the boxes unless an edit is in progress. Each text
 * change revalidates its box, colours it, and stores the parsed value in the nullable fields and
 * the chart arrays. btn_Edit switches between viewing and editing; on apply it rechecks every
 * input and writes to the board only the groups that differ from its registers. Without Init every
 * board access is skipped, so apply only validates and save does nothing.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using WaveBoard_Lib;

namespace WaveSetting
{
    /// <summary>
    /// UI_Wave.xaml 的交互逻辑
    /// </summary>
    public partial class UI_Wave : UserControl
    {
        /// <summary>
        /// Board supplied by Init; every use is behind a null check, so before Init the control
        /// validates input but reads and writes nothing.
        /// </summary>
        WaveBoard waveBoard;

        /// <summary>
        /// True from pressing edit until apply or cancel; the Refresh_* methods skip while it is
        /// set, so incoming board values cannot overwrite text being typed.
        /// </summary>
        bool edit = false;
        /// <summary>
        /// Shared brush instances: the single-box NumericalFormatOK and NumericalFormatOK_Border
        /// checks compare by reference against brush_White and brush_Gray, so a box counts as valid
        /// only if a validator assigned exactly these objects.
        /// </summary>
        SolidColorBrush brush_Red = new SolidColorBrush(Colors.Red);
        SolidColorBrush brush_Black = new SolidColorBrush(Colors.Black);
        SolidColorBrush brush_White = new SolidColorBrush(Colors.White);
        /// <summary>
        /// A gray border marks a base-parameter box that passed its range check; red marks a
        /// failure.
        /// </summary>
        SolidColorBrush brush_Gray = new SolidColorBrush(Color.FromArgb(255,171,173,179));
        /// <summary>
        /// Selected wave slot, copied from combo_WaveNo; -1 means none, and Refresh does nothing
        /// then.
        /// </summary>
        int index_Wave = -1;
        /// <summary>
        /// Last values parsed by the TextChanged handlers, null when the text did not parse; a
        /// value can be stored even if it is out of range, because the validators assign the parsed
        /// number before checking bounds.
        /// </summary>
        int? freq = null;
        /// <summary>
        /// Upper limit for the releasing time, derived from the frequency in tb_Freq_TextChanged;
        /// it stays null until a frequency has parsed once.
        /// </summary>
        double? releasing_Time_Max = null;
        double? releasing_Time = null;
        int? start_Power = null;
        int? pulses_Count = null;
        int? front_Pulses_Count = null;
        int? back_Pulses_Count = null;
        /// <summary>
        /// Chart data for the ten points: slot i holds the parsed value of tb_T(i+1) or tb_P(i+1)
        /// and is passed to myChart1.InitData on every change; zero times at the end count as
        /// unused points.
        /// </summary>
        double[] data_Chart_X = new double[10];
        int[] data_Chart_Y = new int[10];

        public UI_Wave()
        {
            InitializeComponent();
            // Offer slots 0 to 31; the selected index is used directly as the wave index on the
            // board.
            for (int i = 0; i < 32; i++)
            {
                combo_WaveNo.Items.Add(i);
            }
            // Attach the shared point handler to each TextBox that is a direct child of
            // grid_Points; boxes nested deeper are not reached by this loop.
            foreach (UIElement tb in grid_Points.Children)
            {
                if (tb is TextBox)
                {
                    TextBox t = tb as TextBox;
                    t.TextChanged += Tb_Point_TextChanged;
                }
            }
        }
        /// <summary>
        /// Must be called with the board before Refresh, Read, apply or save can reach any board
        /// data.
        /// </summary>
        public void Init(WaveBoard board)
        {
            waveBoard = board;
        }
        #region 外观层次如下
        /// <summary>
        /// The button caption selects the action: "应用" means validate and apply the current edit,
        /// and any other caption means enter edit mode for the selected wave.
        /// </summary>
        private void btn_Edit_Click(object sender, RoutedEventArgs e)
        {
            if (btn_Edit.Content.ToString() == "应用")
            {
                bool check = true;
                if (check)
                {
                    //栅格1
                    if (NumericalFormatOK_Border(tb_Freq, 0, 10000, out freq) != true)
                    {
                        // Frequency must be 0 to 10000; the out parameter refreshes freq, which
                        // the write below uses.
                        MessageBox.Show("频率输入错误！");
                        return;
                    }
                    // Releasing time is bounded by the frequency-derived limit when one exists,
                    // otherwise by the fixed ceiling 429496729.5; the out parameter refreshes
                    // releasing_Time, which then bounds every point time below.
                    if (releasing_Time_Max == null)
                    {
                        if (NumericalFormatOK_Border(tb_Releasing_Time, 0, 429496729.5, out releasing_Time) != true)
                        {
                            MessageBox.Show("释放时间输入错误！");
                            return;
                        }
                    }
                    else
                    {
                        if (NumericalFormatOK_Border(tb_Releasing_Time, 0, (double)releasing_Time_Max, out releasing_Time) != true)
                        {
                            MessageBox.Show("释放时间输入错误！");
                            return;
                        }
                    }
                    if (NumericalFormatOK_Border(tb_Start_Power, 0, 100, out start_Power) != true)
                    {
                        MessageBox.Show("起始功率输入错误！");
                        return;
                    }
                    // A welding mode must be chosen; index 0 is single-point and index 1 is seam
                    // mode.
                    if (combo_Welding_Mode.SelectedIndex < 0)
                    {
                        MessageBox.Show("请设定脉冲缝焊模式是否启用！");
                        return;
                    }
                    // Pulse counts are validated only in seam mode; in single-point mode their
                    // boxes are disabled and their content is not checked here.
                    if (combo_Welding_Mode.SelectedIndex == 1)
                    {
                        if (NumericalFormatOK_Border(tb_Pulses_Count, 1, 65535, out pulses_Count) != true)
                        {
                            MessageBox.Show("总脉冲个数输入错误！");
                            return;
                        }
                        if (NumericalFormatOK_Border(tb_Front_Pulses_Count, 1, 65535, out front_Pulses_Count) != true)
                        {
                            MessageBox.Show("前段脉冲个数输入错误！");
                            return;
                        }
                        if (NumericalFormatOK_Border(tb_Back_Pulses_Count, 1, 65535, out back_Pulses_Count) != true)
                        {
                            MessageBox.Show("后段脉冲个数输入错误！");
                            return;
                        }
                    }
                    //栅格2、3
                    for (int i = 1; i <= 10; i++)
                    {
                        // Each point is rechecked: times against 0 to the just-validated releasing
                        // time, powers against 0 to 100; FindName relies on boxes named
                        // tb_T1..tb_T10 and tb_P1..tb_P10, and a name that is not found is skipped
                        // rather than reported.
                        object obj_T = grid_Points.FindName("tb_T" + i);
                        if (obj_T is TextBox)
                        {
                            TextBox tb = obj_T as TextBox;
                            if (NumericalFormatOK(tb, 0, releasing_Time, out var d) != true)
                            {
                                MessageBox.Show("波段"+i+"时刻输入错误！");
                                return;
                            }
                        }
                        object obj_P = grid_Points.FindName("tb_P" + i);
                        if (obj_P is TextBox)
                        {
                            TextBox tb = obj_P as TextBox;
                            if (NumericalFormatOK(tb, 0, 100, out var d) != true)
                            {
                                MessageBox.Show("波段" + i + "功率输入错误！");
                                return;
                            }
                        }
                    }
                    // Find the last nonzero time among slots 9 down to 1; trailing zero slots
                    // count as unused, slot 0 is never inspected, and the result stays -1 when
                    // only tb_T1 or nothing is set.
                    int Last_Useful_Index = -1;
                    for (int i = 9; i > 0; i--)
                    {
                        if (data_Chart_X[i] != 0)
                        {
                            Last_Useful_Index = i;
                            break;
                        }
                    }

                    // Times must not decrease up to that last used slot; the array holds values
                    // parsed by Tb_Point_TextChanged, not a fresh read of the boxes. Example:
                    // times {0, 5, 3, 0, ...} give last slot 2; at i = 1 the test 3 < 5 fails and
                    // the message reports i+1 = 2.
                    for (int i = 0; i < Last_Useful_Index; i++)
                    {
                        if (data_Chart_X[i + 1] < data_Chart_X[i])
                        {
                            MessageBox.Show("单个波段时刻不可小于上一个波段时刻！\n非法波段：" + (i+1));
                            return;
                        }
                    }
                }
                else
                {
                    if (combo_Welding_Mode.SelectedIndex < 0)
                    {
                        MessageBox.Show("请设定脉冲缝焊模式是否启用！");
                        return;
                    }
                    if (NumericalFormatOK_Border(tb_Freq, tb_Releasing_Time, tb_Start_Power,
                        tb_Pulses_Count, tb_Front_Pulses_Count, tb_Back_Pulses_Count)!=true)
                    {
                        MessageBox.Show("波形基本信息输入有误！");
                        return;
                    }

                    if (NumericalFormatOK(tb_T1, tb_T2, tb_T3, tb_T4, tb_T5, tb_T6, tb_T7, tb_T8, tb_T9, tb_T10) != true)
                    {
                        MessageBox.Show("波段时刻输入有误！");
                        return;
                    }
                    if (NumericalFormatOK(tb_P1, tb_P2, tb_P3, tb_P4, tb_P5, tb_P6, tb_P7, tb_P8, tb_P9, tb_P10) != true)
                    {
                        MessageBox.Show("波段功率输入有误！");
                        return;
                    }
                }
                // Write only the groups that differ from the board's registers. NoChange returns
                // null for unparsable text and only an explicit false counts as a change, so the
                // base block is rewritten when at least one field parses to a different value.
                if (waveBoard != null)
                {
                    //编辑波形信息
                    if (NoChange(tb_Releasing_Time, waveBoard.waves[index_Wave].Releasing_Time.data) == false ||
                        NoChange(tb_Freq, waveBoard.waves[index_Wave].Freq.data) == false ||
                        NoChange(tb_Start_Power, waveBoard.waves[index_Wave].Start_Power.data) == false ||
                        NoChange(tb_Pulses_Count, waveBoard.waves[index_Wave].Pulses_Count.data) == false ||
                        NoChange(tb_Front_Pulses_Count, waveBoard.waves[index_Wave].Front_Pulses_Count.data) == false ||
                        NoChange(tb_Back_Pulses_Count, waveBoard.waves[index_Wave].Back_Pulses_Count.data) == false ||
                        NoChange(combo_Welding_Mode, waveBoard.waves[index_Wave].Welding_Mode.data) == false)
                    {
                        // In single-point mode the pulse counts are still sent: the last parsed
                        // value is used, or the board's current register value when the field is
                        // null, so stored counts are kept while seam mode is off.
                        if (combo_Welding_Mode.SelectedIndex == 0)
                        {
                            //单点
                            waveBoard.Write_Wave_Base(index_Wave, (int)start_Power, (int)freq, (double)releasing_Time, false,
                                pulses_Count ?? Convert.ToInt32(waveBoard.waves[index_Wave].Pulses_Count.data),
                                front_Pulses_Count ?? Convert.ToInt32(waveBoard.waves[index_Wave].Front_Pulses_Count.data),
                                back_Pulses_Count ?? Convert.ToInt32(waveBoard.waves[index_Wave].Back_Pulses_Count.data));
                        }
                        else if (combo_Welding_Mode.SelectedIndex == 1)
                        {
                            //缝焊
                            waveBoard.Write_Wave_Base(index_Wave, (int)start_Power, (int)freq, (double)releasing_Time, true, (int)pulses_Count, (int)front_Pulses_Count, (int)back_Pulses_Count);
                        }
                        else
                        {
                            
                        }
                    }
                    // Point times and powers are written as whole arrays from the chart buffers
                    // when any single box differs from its register.
                    if (NoChange("tb_T", waveBoard.waves[index_Wave].PointsTime) != true)
                    {
                        waveBoard.Write_Wave_PointsTime(index_Wave, data_Chart_X);
                    }
                    if (NoChange("tb_P", waveBoard.waves[index_Wave].PointsPower) != true)
                    {
                        waveBoard.Write_Wave_PointsPower(index_Wave, data_Chart_Y);
                    }
                }
                // Return to view mode; with edit cleared, later Refresh calls again copy board
                // values into the boxes.
                btn_Edit.Content = "编辑";
                combo_WaveNo.IsEnabled = true;
                btn_Cancel.IsEnabled = false;
                btn_Cancel.Opacity = 0.4;
                grid_Param.IsEnabled = false;
                grid_Points.IsEnabled = false;
                edit = false;
            }
            else
            {
                // Editing needs a selected wave, because index_Wave indexes waveBoard.waves when
                // the edit is applied.
                if (combo_WaveNo.SelectedIndex < 0)
                {
                    MessageBox.Show("请选择需要编辑的波形！");
                    return;
                }
                // Lock the wave selector so index_Wave cannot change during the edit, and enable
                // the parameter and point grids.
                btn_Edit.Content = "应用";
                combo_WaveNo.IsEnabled = false;
                btn_Cancel.IsEnabled = true;
                btn_Cancel.Opacity = 1.0;
                grid_Param.IsEnabled = true;
                grid_Points.IsEnabled = true;
                edit = true;
            }
        }
        /// <summary>
        /// Compares a box's text, parsed as double, with a register value: null when the text does
        /// not parse, true on exact equality, false when they differ or when the register value
        /// cannot be converted. Example: text "50" against register 50 gives true, and "50.5" gives
        /// false.
        /// </summary>
        private bool? NoChange(TextBox tb,object oldObj)
        {
            double newObj;
            try
            {
                newObj = Convert.ToDouble(tb.Text);

            }
            catch(Exception ex)
            {
                return null;
            }
            bool output = false;
            try
            {
                double o = Convert.ToDouble(oldObj);
                if (newObj == o) output = true;
            }
            catch(Exception ex) { }
            return output;
        }
        /// <summary>
        /// ComboBox variant: compares the selected index with the register value converted to int,
        /// and returns null when nothing is selected.
        /// </summary>
        private bool? NoChange(ComboBox tb, object oldObj)
        {
            int newObj;
            if (tb.SelectedIndex < 0)
                return null;
            else
            {
                newObj = tb.SelectedIndex;
            }
            bool output = false;
            try
            {
                int o = Convert.ToInt32(oldObj);
                if (newObj == o) output = true;
            }
            catch (Exception ex) { }
            return output;
        }
        /// <summary>
        /// Checks boxes header+1 .. header+N against registers 0 .. N-1, where N is the register
        /// array length. It returns false at the first box that parses to a different value;
        /// unparsable text (null) and names that are not found count as unchanged.
        /// </summary>
        private bool NoChange(string header, WaveBoard_Lib.Register[] register)
        {
            for (int i = 1; i <= register.Length; i++)
            {
                object obj_Point = grid_Points.FindName(header + i);
                if (obj_Point is TextBox)
                {
                    TextBox t = obj_Point as TextBox;
                    bool? state = NoChange(t, register[i - 1].data);
                    if (state == false)//===false表示有值错误
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Discards the edit: restores view mode, then reloads the selected wave through the
        /// selection handler. edit must be false before that call, otherwise every Refresh_* step
        /// would skip and the typed values would stay on screen.
        /// </summary>
        private void btn_Cancel_Click(object sender, RoutedEventArgs e)
        {
            btn_Edit.Content = "编辑";
            combo_WaveNo.IsEnabled = true;
            btn_Cancel.IsEnabled = false;
            btn_Cancel.Opacity = 0.4;
            grid_Param.IsEnabled = false;
            grid_Points.IsEnabled = false;
            edit = false;
            combo_WaveNo_SelectionChanged(null, null);
        }
        /// <summary>
        /// Forwards a save request to the board; text in the boxes that has not been applied is not
        /// written first.
        /// </summary>
        private void btn_Save_Click(object sender, RoutedEventArgs e)
        {
            if (waveBoard != null)
            {
                waveBoard.Write_Work_Mode_ParamSaving();
            }
        }

        //外观层次结束


        //实体层次

        public void Read()
        {
            // Requests a read of the current wave from the board; this method does not update the
            // boxes itself, which happens only when Refresh runs.
            if (waveBoard != null)
            {
                waveBoard.Read_WaveInfo(index_Wave);
            }
        }
        /// <summary>
        /// Pushes the board's register values for index_Wave into the controls. Frequency comes
        /// before releasing time, so its TextChanged handler sets releasing_Time_Max first; the
        /// points come after releasing time, so their range checks use the new releasing_Time.
        /// </summary>
        public void Refresh()
        {
            if (index_Wave >= 0)
            {
                Refresh_Start_Power();
                Refresh_Freq();
                Refresh_Releasing_Time();
                Refresh_Pulses_Count();
                Refresh_Front_Pulses_Count();
                Refresh_Back_Pulses_Count();
                Refresh_Welding_Mode();
                Refresh_PointsTime();
                Refresh_PointsPower();
            }
        }
        /// <summary>
        /// Each scalar Refresh_* method follows one pattern: skip when there is no board or an edit
        /// is in progress, convert the register value, then set the text on the UI thread via
        /// Dispatcher.Invoke only when it differs, so the box's handler and the chart update run
        /// only on real changes. Failures are caught and leave the box as it was.
        /// </summary>
        private void Refresh_Start_Power()
        {
            if (waveBoard != null)
                if (edit != true)
                    try
                    {
                        int value = Convert.ToInt32(waveBoard.waves[index_Wave].Start_Power.data);
                        this.Dispatcher.Invoke(delegate ()
                        {
                            if (tb_Start_Power.Text != value.ToString())
                                tb_Start_Power.Text = value.ToString();
                        });
                    }
                    catch (Exception ex) { }
        }
        /// <summary>
        /// Setting this text runs tb_Freq_TextChanged, which recomputes releasing_Time_Max.
        /// </summary>
        private void Refresh_Freq()
        {
            if (waveBoard != null)
                if (edit != true)
                    try
                    {
                        int value = Convert.ToInt32(waveBoard.waves[index_Wave].Freq.data);
                        this.Dispatcher.Invoke(delegate ()
                        {
                            if (tb_Freq.Text != value.ToString())
                                tb_Freq.Text = value.ToString();
                        });
                    }
                    catch (Exception ex) { }
        }
        /// <summary>
        /// Setting this text runs tb_Releasing_Time_TextChanged, which rescales the chart and
        /// rechecks every point time.
        /// </summary>
        private void Refresh_Releasing_Time()
        {
            if (waveBoard != null)
                if (edit != true)
                    try
                    {
                        double value = Convert.ToDouble(waveBoard.waves[index_Wave].Releasing_Time.data);
                        this.Dispatcher.Invoke(delegate ()
                        {
                            if (tb_Releasing_Time.Text != value.ToString())
                                tb_Releasing_Time.Text = value.ToString();
                        });
                    }
                    catch (Exception ex) { }
        }
        /// <summary>
        /// The three pulse-count refreshes share the pattern; their handlers only revalidate and
        /// store the counts.
        /// </summary>
        private void Refresh_Pulses_Count()
        {
            if (waveBoard != null)
                if (edit != true)
                    try
                    {
                        int value = Convert.ToInt32(waveBoard.waves[index_Wave].Pulses_Count.data);
                        this.Dispatcher.Invoke(delegate ()
                        {
                            if (tb_Pulses_Count.Text != value.ToString())
                                tb_Pulses_Count.Text = value.ToString();
                        });
                    }
                    catch (Exception ex) { }
        }
        private void Refresh_Front_Pulses_Count()
        {
            if (waveBoard != null)
                if (edit != true)
                    try
                    {
                        int value = Convert.ToInt32(waveBoard.waves[index_Wave].Front_Pulses_Count.data);
                        this.Dispatcher.Invoke(delegate ()
                        {
                            if (tb_Front_Pulses_Count.Text != value.ToString())
                                tb_Front_Pulses_Count.Text = value.ToString();
                        });
                    }
                    catch (Exception ex) { }
        }
        private void Refresh_Back_Pulses_Count()
        {
            if (waveBoard != null)
                if (edit != true)
                    try
                    {
                        int value = Convert.ToInt32(waveBoard.waves[index_Wave].Back_Pulses_Count.data);
                        this.Dispatcher.Invoke(delegate ()
                        {
                            if (tb_Back_Pulses_Count.Text != value.ToString())
                                tb_Back_Pulses_Count.Text = value.ToString();
                        });
                    }
                    catch (Exception ex) { }
        }
        /// <summary>
        /// The register value is used directly as the combo index (0 single-point, 1 seam); if it
        /// cannot be converted, the selection is cleared to -1, which enables the pulse boxes via
        /// combo_Welding_Mode_SelectionChanged.
        /// </summary>
        private void Refresh_Welding_Mode()
        {
            if (waveBoard != null)
                if (edit != true)
                    try
                    {
                        int value = Convert.ToInt32(waveBoard.waves[index_Wave].Welding_Mode.data);
                        this.Dispatcher.Invoke(delegate ()
                        {
                            if (combo_Welding_Mode.SelectedIndex != value)
                                combo_Welding_Mode.SelectedIndex = value;
                        });
                    }
                    catch (Exception ex)
                    {
                        this.Dispatcher.Invoke(delegate ()
                        {
                            if (combo_Welding_Mode.SelectedIndex != -1)
                                combo_Welding_Mode.SelectedIndex = -1;
                        });
                    }
        }
        /// <summary>
        /// Unlike the scalar refreshes, the whole loop runs inside one Dispatcher.Invoke and each
        /// point has its own try, so one bad register does not stop the others; the length of the
        /// register array decides how many tb_T boxes are visited.
        /// </summary>
        private void Refresh_PointsTime()
        {
            if (waveBoard != null)
                if (edit != true)
                    this.Dispatcher.Invoke(delegate ()
                    {
                        for (int i = 1; i <= waveBoard.waves[index_Wave].PointsTime.Length; i++)
                        {
                            object obj_Point = grid_Points.FindName("tb_T" + i);
                            if (obj_Point is TextBox)
                            {
                                TextBox t = obj_Point as TextBox;
                                try
                                {
                                    // Setting the text runs Tb_Point_TextChanged, which updates
                                    // data_Chart_X and the ordering marks.
                                    double value = Convert.ToDouble(waveBoard.waves[index_Wave].PointsTime[i - 1].data);
                                    if (t.Text != value.ToString())
                                        t.Text = value.ToString();
                                }
                                catch (Exception ex) { }
                            }
                        }
                    });
        }
        /// <summary>
        /// Same as Refresh_PointsTime for the tb_P boxes, converting to int; each change reaches
        /// data_Chart_Y through Tb_Point_TextChanged.
        /// </summary>
        private void Refresh_PointsPower()
        {
            if (waveBoard != null)
                if (edit != true)
                    this.Dispatcher.Invoke(delegate ()
                    {
                        for (int i = 1; i <= waveBoard.waves[index_Wave].PointsPower.Length; i++)
                        {
                            object obj_Point = grid_Points.FindName("tb_P" + i);
                            if (obj_Point is TextBox)
                            {
                                TextBox t = obj_Point as TextBox;
                                try
                                {
                                    int value = Convert.ToInt32(waveBoard.waves[index_Wave].PointsPower[i - 1].data);
                                    if (t.Text != value.ToString())
                                        t.Text = value.ToString();
                                }
                                catch (Exception ex) { }
                            }
                        }
                    });
        }
        #endregion
        #region 实现数字输入格式保护功能
        /// <summary>
        /// Object-typed wrappers let event handlers pass sender directly; a sender that is not a
        /// TextBox gives null, a null result and no styling.
        /// </summary>
        private bool? NumericalFormatOK(object sender, double? min, double? max,out double? result)
        {
            result = null;
            if (sender is TextBox)
            {
                TextBox tb = sender as TextBox;
                return NumericalFormatOK(tb, min, max, out result);
            }
            return null;
        }
        private bool? NumericalFormatOK(object sender, int? min, int? max, out int? result)
        {
            result = null;
            if (sender is TextBox)
            {
                TextBox tb = sender as TextBox;
                return NumericalFormatOK(tb, min, max, out result);
            }
            return null;
        }
        /// <summary>
        /// Background-style validator for point boxes. The text is parsed and assigned to result
        /// before any range check. It returns true with white, normal styling when min &lt;= value
        /// &lt;= max. It returns false with red, bold styling when the value is out of range or
        /// either bound is null. It returns null, red and bold with a null result when the text
        /// does not parse. Example: "150" with 0..100 gives result 150 and false.
        /// </summary>
        private bool? NumericalFormatOK(TextBox tb, double? min, double? max, out double? result)
        {
            result = null;
            try
            {
                result = Convert.ToDouble(tb.Text);
                if (min == null || max == null)
                {
                    tb.Background = brush_Red;
                    tb.FontWeight = FontWeights.Bold;
                }
                else if (result < min || result > max)
                {
                    tb.Background = brush_Red;
                    tb.FontWeight = FontWeights.Bold;
                }
                else
                {
                    tb.Background = brush_White;
                    tb.FontWeight = FontWeights.Normal;
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                tb.Background = brush_Red;
                tb.FontWeight = FontWeights.Bold;
                return null;
            }
        }
        /// <summary>
        /// Integer twin of the method above; text with a fractional part, such as "1.5", fails
        /// Convert.ToInt32 and returns null.
        /// </summary>
        private bool? NumericalFormatOK(TextBox tb, int? min, int? max, out int? result)
        {
            result = null;
            try
            {
                result = Convert.ToInt32(tb.Text);
                if (min == null || max == null)
                {
                    tb.Background = brush_Red;
                    tb.FontWeight = FontWeights.Bold;
                }
                else if (result < min || result > max)
                {
                    tb.Background = brush_Red;
                    tb.FontWeight = FontWeights.Bold;
                }
                else
                {
                    tb.Background = brush_White;
                    tb.FontWeight = FontWeights.Normal;
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                tb.Background = brush_Red;
                tb.FontWeight = FontWeights.Bold;
                return null;
            }
        }
        /// <summary>
        /// Border-style wrappers for event senders, with the same non-TextBox rule as above.
        /// </summary>
        private bool? NumericalFormatOK_Border(object sender, double? min, double? max, out double? result)
        {
            result = null;
            if (sender is TextBox)
            {
                TextBox tb = sender as TextBox;
                return NumericalFormatOK_Border(tb, min, max, out result);
            }
            return null;
        }
        private bool? NumericalFormatOK_Border(object sender, int? min, int? max, out int? result)
        {
            result = null;
            if (sender is TextBox)
            {
                TextBox tb = sender as TextBox;
                return NumericalFormatOK_Border(tb, min, max, out result);
            }
            return null;
        }
        /// <summary>
        /// Border-style validator for the base parameters: same result rules, but only the border
        /// changes, to the brush_Gray instance when valid and red otherwise, which
        /// NumericalFormatOK_Border(TextBox) later reads back.
        /// </summary>
        private bool? NumericalFormatOK_Border(TextBox tb, double? min, double? max, out double? result)
        {
            result = null;
            try
            {
                result = Convert.ToDouble(tb.Text);
                if (min == null || max == null)
                {
                    tb.BorderBrush = brush_Red;
                }
                else if (result < min || result > max)
                {
                    tb.BorderBrush = brush_Red;
                }
                else
                {
                    tb.BorderBrush = brush_Gray;
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                tb.BorderBrush = brush_Red;
                return null;
            }
        }
        private bool? NumericalFormatOK_Border(TextBox tb, int? min, int? max, out int? result)
        {
            result = null;
            try
            {
                result = Convert.ToInt32(tb.Text);
                if (min == null || max == null)
                {
                    tb.BorderBrush = brush_Red;
                }
                else if (result < min || result > max)
                {
                    tb.BorderBrush = brush_Red;
                }
                else
                {
                    tb.BorderBrush = brush_Gray;
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                tb.BorderBrush = brush_Red;
                return null;
            }
        }
        /// <summary>
        /// Reads back the last background verdict instead of parsing again: true only when the
        /// background is the brush_White instance set by a successful check, so a box never
        /// validated, or last marked red by a range check or CheckTimeAdd, reports false.
        /// </summary>
        private bool NumericalFormatOK(TextBox tb)
        {
            if (tb.Background == brush_White)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Same read-back for borders: true only for the brush_Gray instance.
        /// </summary>
        private bool NumericalFormatOK_Border(TextBox tb)
        {
            if (tb.BorderBrush == brush_Gray)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// True when every box passes the background read-back; an empty list gives true.
        /// </summary>
        private bool NumericalFormatOK(params TextBox[] tbs)
        {
            for (int i = 0; i < tbs.Length; i++)
            {
                if (NumericalFormatOK(tbs[i]) == false)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Border counterpart of the list check, used for the base-parameter boxes.
        /// </summary>
        private bool NumericalFormatOK_Border(params TextBox[] tbs)
        {
            for (int i = 0; i < tbs.Length; i++)
            {
                if (NumericalFormatOK_Border(tbs[i]) == false)
                {
                    return false;
                }
            }
            return true;
        }
        #endregion
        #region 数字输入格式保护控件注册
        /// <summary>
        /// Choosing another wave updates index_Wave and reloads the controls; btn_Cancel_Click also
        /// calls this with null arguments, which the body does not use.
        /// </summary>
        private void combo_WaveNo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            index_Wave = combo_WaveNo.SelectedIndex;
            Refresh();
        }
        /// <summary>
        /// Validates the frequency (0 to 10000) and derives the releasing-time limit as 1000 /
        /// frequency, e.g. 50 gives 20 and 400 gives 2.5; a frequency of 0 falls back to the
        /// ceiling 429496729.5. When the text does not parse, freq becomes null and the previous
        /// limit is kept.
        /// </summary>
        private void tb_Freq_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                NumericalFormatOK_Border(sender, 0, 10000, out freq);
                if (freq != null)
                    if (freq > 0)
                    {
                        releasing_Time_Max = 1000.0 / (double)freq;
                    }
                    else
                    {
                        releasing_Time_Max = 429496729.5;
                    }
                // Recheck the releasing-time box against the new limit and show the range as its
                // tooltip; this updates only releasing_Time and the border, while the chart range
                // and point checks wait for the next change to the releasing-time text.
                if (releasing_Time_Max == null)
                {
                    tb_Releasing_Time.ToolTip = null;
                    NumericalFormatOK_Border(tb_Releasing_Time, 0, 429496729.5, out releasing_Time);
                }
                else
                {
                    tb_Releasing_Time.ToolTip = "0 - " + (double)releasing_Time_Max;
                    NumericalFormatOK_Border(tb_Releasing_Time, 0, (double)releasing_Time_Max, out releasing_Time);
                }
            }
            catch { };
        }
        /// <summary>
        /// Validates the releasing time against the current limit; any parsed value, even one
        /// beyond the limit, becomes the chart's X range and the upper bound for all ten point
        /// times.
        /// </summary>
        private void tb_Releasing_Time_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (releasing_Time_Max == null)
                {
                    NumericalFormatOK_Border(sender, 0, 429496729.5, out releasing_Time);
                }
                else
                {
                    NumericalFormatOK_Border(sender, 0, (double)releasing_Time_Max, out releasing_Time);
                }
                if (releasing_Time != null)
                {
                    if (myChart1.Max_X != (double)releasing_Time)
                    {
                        myChart1.Max_X = (double)releasing_Time;
                    }
                    // Rechecking the ten time boxes resets their backgrounds to the range verdict,
                    // so CheckTimeAdd must run afterwards to put the ordering marks on top.
                    myChart1.InitData(data_Chart_X, data_Chart_Y);
                    double? pointTime;
                    NumericalFormatOK(tb_T1, 0, releasing_Time, out pointTime);
                    NumericalFormatOK(tb_T2, 0, releasing_Time, out pointTime);
                    NumericalFormatOK(tb_T3, 0, releasing_Time, out pointTime);
                    NumericalFormatOK(tb_T4, 0, releasing_Time, out pointTime);
                    NumericalFormatOK(tb_T5, 0, releasing_Time, out pointTime);
                    NumericalFormatOK(tb_T6, 0, releasing_Time, out pointTime);
                    NumericalFormatOK(tb_T7, 0, releasing_Time, out pointTime);
                    NumericalFormatOK(tb_T8, 0, releasing_Time, out pointTime);
                    NumericalFormatOK(tb_T9, 0, releasing_Time, out pointTime);
                    NumericalFormatOK(tb_T10, 0, releasing_Time, out pointTime);
                    CheckTimeAdd();
                }
            }
            catch { };
        }
        /// <summary>
        /// A parsed start power, even one outside 0..100, becomes the chart's starting Y value.
        /// </summary>
        private void tb_Start_Power_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                NumericalFormatOK_Border(sender, 0, 100, out start_Power);
                if (start_Power != null)
                {
                    myChart1.Start_Y = (int)start_Power;
                    myChart1.InitData(data_Chart_X, data_Chart_Y);
                }
            }
            catch { };
        }
        /// <summary>
        /// The pulse-count handlers only validate 1 to 65535 and keep the parsed value for apply.
        /// </summary>
        private void tb_Pulses_Count_TextChanged(object sender, TextChangedEventArgs e)
        {
            NumericalFormatOK_Border(sender, 1, 65535, out pulses_Count);
        }
        private void tb_Front_Pulses_Count_TextChanged(object sender, TextChangedEventArgs e)
        {
            NumericalFormatOK_Border(sender, 1, 65535, out front_Pulses_Count);
        }
        private void tb_Back_Pulses_Count_TextChanged(object sender, TextChangedEventArgs e)
        {
            NumericalFormatOK_Border(sender, 1, 65535, out back_Pulses_Count);
        }
        /// <summary>
        /// Index 0 (single-point) disables the pulse-count boxes; any other index, including -1 for
        /// no selection, enables them.
        /// </summary>
        private void combo_Welding_Mode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (combo_Welding_Mode.SelectedIndex == 0)
            {
                //单点模式
                tb_Pulses_Count.IsEnabled = false;
                tb_Front_Pulses_Count.IsEnabled = false;
                tb_Back_Pulses_Count.IsEnabled = false;
            }
            else
            {
                //缝焊模式
                tb_Pulses_Count.IsEnabled = true;
                tb_Front_Pulses_Count.IsEnabled = true;
                tb_Back_Pulses_Count.IsEnabled = true;
            }
        }
        #endregion
        #region 实现曲线编辑区逻辑
        /// <summary>
        /// Shared handler for the point boxes: the number after the prefix picks the array slot,
        /// e.g. tb_T10 maps to data_Chart_X[9]. The name must be the prefix plus 1..10, otherwise
        /// the conversion or the array index throws.
        /// </summary>
        private void Tb_Point_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (sender is TextBox)
            {
                TextBox t = sender as TextBox;
                if (t.Name.Contains("tb_T"))
                {
                    int num = Convert.ToInt32(t.Name.Replace("tb_T", "")) - 1;
                    // Times are checked against releasing_Time; while that is null the box is
                    // marked red, yet any parsed value is still stored in the chart data.
                    NumericalFormatOK(t, 0, releasing_Time, out double? result);
                    if (result != null)
                    {
                        data_Chart_X[num] = (double)result;
                        myChart1.InitData(data_Chart_X, data_Chart_Y);
                    }
                    // Ordering is evaluated again after every time change, even when the text did
                    // not parse.
                    CheckTimeAdd();
                }
                else if (t.Name.Contains("tb_P"))
                {
                    int num = Convert.ToInt32(t.Name.Replace("tb_P", "")) - 1;
                    // Power boxes are checked against 0..100 and stored as int; they do not affect
                    // ordering.
                    NumericalFormatOK(t, 0, 100, out int? result);
                    if (result != null)
                    {
                        data_Chart_Y[num] = (int)result;
                        myChart1.InitData(data_Chart_X, data_Chart_Y);
                    }
                }
            }
        }
        /// <summary>
        /// Marks time boxes that break the non-decreasing order, using the same last-nonzero scan
        /// as apply. For each adjacent pair up to that slot, a smaller later time turns the later
        /// box red, an equal time copies the earlier box's style, and a larger time keeps the range
        /// verdict. Example: times {2, 5, 5, 4, 0, ...} give last slot 3, so tb_T3 copies tb_T2's
        /// style and tb_T4 turns red.
        /// </summary>
        private void CheckTimeAdd()
        {
            int Last_Useful_Index = -1;
            for (int i = 9; i > 0; i--)
            {
                if (data_Chart_X[i] != 0)
                {
                    Last_Useful_Index = i;
                    break;
                }
            }

            for (int i = 0; i < Last_Useful_Index; i++)
            {
                object obj1 = grid_Points.FindName("tb_T" + (i + 1));
                object obj2 = grid_Points.FindName("tb_T" + (i + 2));
                TextBox tb1 = null, tb2 = null;
                if (obj1 is TextBox && obj2 is TextBox)
                {
                    tb1 = obj1 as TextBox;
                    tb2 = obj2 as TextBox;
                }
                if (tb1 != null && tb2 != null)
                {
                    // Red set here is never cleared by this method; only a range validator run
                    // restores white.
                    if (data_Chart_X[i + 1] < data_Chart_X[i])
                    {
                        tb2.Background = brush_Red;
                        tb2.FontWeight = FontWeights.Bold;
                    }
                    else if (data_Chart_X[i + 1] == data_Chart_X[i])
                    {
                        tb2.Background = tb1.Background;
                        tb2.FontWeight = tb1.FontWeight;
                    }
                    else
                    {

                    }
                }
                
            }
        }
        #endregion
    }
}
