/*
 * Shows one laser module's values as rows of title, value and unit, and feeds the same rows into
 * the one-click detection report. Callers build the rows with Add_Row or Add_Rows_Times, bind a
 * laser with Init, and can release it with Unbind. While the panel is visible, a one-second timer
 * calls the virtual Read to request fresh data. It then calls Refresh, which evaluates each row's
 * accessor against the module chosen by the virtual Get_Mod. Write_Report reuses the same
 * accessors. Subclasses change which module is shown by overriding Get_Mod, and what is requested
 * each tick by overriding Read.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace RalriNia.AppCtrl
{
    using DradaVan = global::DradaVan.DradaVan;

    /// <summary>
    /// 监控窗口各数值面板的公共部分：按行显示激光器某个模块的数值（可见时每秒请求读取并刷新），
    /// 清空显示、解除绑定、写入一键检测报告
    /// </summary>
    public class MyValuePanel : UserControl
    {
        /// <summary>
        /// A row keeps both language titles so Refresh can re-apply the current language. Its two
        /// labels are created once in Add_Row and then only updated.
        /// </summary>
        protected class Row
        {
            public string Title_CN;
            public string Title_EN;
            public string Unit;
            /// <summary>
            /// The accessor reads the cached value for a laser and module. If it returns null or
            /// throws, the row shows "--".
            /// </summary>
            public Func<DradaVan, DradaVan.ModuleEnum, object> Value;
            /// <summary>
            /// Only rows built by Add_Rows_Times set this flag, so only those values are cast to
            /// int when the alarm colour is decided.
            /// </summary>
            public bool IsAlarm;
            public Label lb_Title;
            public Label lb_Value;
        }

        protected DradaVan FiberLaser;
        protected List<Row> list_Rows = new List<Row>();
        protected Label lb_Header = new Label();
        protected string header_CN = "";
        protected string header_EN = "";
        protected StackPanel stackPanel = new StackPanel();
        private Grid grid_Values = new Grid();
        /// <summary>
        /// The timer starts in Init and stops in Unbind. Ticks still fire while the panel is
        /// hidden, but Timer_Tick returns at once.
        /// </summary>
        private DispatcherTimer timer = new DispatcherTimer() { Interval = TimeSpan.FromSeconds(1) };
        private SolidColorBrush brush_Alarm = new SolidColorBrush(Colors.Red);

        public MyValuePanel()
        {
            // Titles go in a fixed 220-pixel first column. Values go in a second column that sizes
            // to its content.
            grid_Values.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(220) });
            grid_Values.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });
            lb_Header.FontWeight = FontWeights.Bold;
            stackPanel.Children.Add(lb_Header);
            stackPanel.Children.Add(grid_Values);
            this.Content = new ScrollViewer() { Content = stackPanel, VerticalScrollBarVisibility = ScrollBarVisibility.Auto };
            timer.Tick += Timer_Tick;
        }

        protected string Title(string cn, string en)
        {
            return MainWindow.isEnglish ? en : cn;
        }

        public void Add_Row(string cn, string en, string unit, Func<DradaVan, DradaVan.ModuleEnum, object> value)
        {
            Row row = new Row() { Title_CN = cn, Title_EN = en, Unit = unit, Value = value };
            // The title label starts in the language active when the row is added. Refresh
            // replaces it on every pass.
            row.lb_Title = new Label() { Content = Title(cn, en) };
            row.lb_Value = new Label() { Content = "--" };
            grid_Values.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
            // The row index is the list count before the add, so the first row lands in grid row
            // 0, the second in row 1, and so on. The grid rows and list_Rows must therefore only
            // ever grow together.
            Grid.SetRow(row.lb_Title, list_Rows.Count);
            Grid.SetRow(row.lb_Value, list_Rows.Count);
            Grid.SetColumn(row.lb_Value, 1);
            grid_Values.Children.Add(row.lb_Title);
            grid_Values.Children.Add(row.lb_Value);
            list_Rows.Add(row);
        }

        /// <summary>
        /// 每个 int 计数字段一行（报警次数统计）
        /// </summary>
        protected void Add_Rows_Times(Type t, Func<DradaVan, DradaVan.ModuleEnum, object> obj)
        {
            // Only public fields of type int get a row; fields of other types are skipped. Each
            // lambda captures its own field, because foreach gives every iteration a fresh
            // variable.
            foreach (FieldInfo field in t.GetFields())
            {
                if (field.FieldType == typeof(int))
                {
                    Add_Row(field.Name, field.Name, "", (f, mod) => field.GetValue(obj(f, mod)));
                    list_Rows[list_Rows.Count - 1].IsAlarm = true;
                }
            }
        }

        /// <summary>
        /// 面板显示的模块（默认为选中的模块）
        /// </summary>
        protected virtual DradaVan.ModuleEnum? Get_Mod()
        {
            return FiberLaser == null ? null : FiberLaser.selectedMod;
        }

        /// <summary>
        /// 面板可见时每秒请求读取的数据
        /// </summary>
        protected virtual void Read(DradaVan.ModuleEnum mod)
        {
        }

        public virtual void Init(DradaVan fiberLaser)
        {
            FiberLaser = fiberLaser;
            // Init only starts polling. Values stay "--" until Get_Mod returns a module and the
            // next tick or Refresh runs.
            timer.Start();
        }

        public virtual void Unbind()
        {
            timer.Stop();
            // After Unbind, Value_Text returns null for every row, so the next Refresh shows "--".
            FiberLaser = null;
        }

        public virtual void ClearUI()
        {
            foreach (Row row in list_Rows)
            {
                row.lb_Value.Content = "--";
                row.lb_Value.ClearValue(Label.ForegroundProperty);
            }
        }

        public void Refresh_Alarm()
        {
            // The call is marshalled to the UI thread, so it can be made from another thread.
            // Hidden panels are skipped.
            Dispatcher.Invoke(() =>
            {
                if (IsVisible)
                {
                    Refresh();
                }
            });
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            if (!IsVisible)
            {
                return;
            }
            DradaVan.ModuleEnum? mod = Get_Mod();
            // A read is requested only when connected. Exceptions from Read are swallowed so one
            // failed request does not stop the timer.
            if (mod != null && FiberLaser != null && FiberLaser.Connected)
            {
                try
                {
                    Read(mod.Value);
                }
                catch (Exception)
                {
                }
            }
            // Refresh runs even when no read was sent, so the cached values and the language stay
            // current.
            Refresh();
        }

        /// <summary>
        /// 非零的报警计数显示为红色
        /// </summary>
        public void Refresh()
        {
            DradaVan.ModuleEnum? mod = Get_Mod();
            if (header_CN != "")
            {
                // With mod Module_3 the header reads, for example, "PDs - Module_3". With no
                // module it shows the title alone. An empty header_CN leaves the header label
                // untouched.
                lb_Header.Content = Title(header_CN, header_EN) + (mod == null ? "" : " - " + mod);
            }
            foreach (Row row in list_Rows)
            {
                row.lb_Title.Content = Title(row.Title_CN, row.Title_EN);
                string text = Value_Text(row, mod, out bool alarm);
                // For example, the value 12.5 with unit "V" shows as "12.5 V". A row with an empty
                // unit gets no trailing space.
                row.lb_Value.Content = text == null ? "--" : text + (row.Unit == "" ? "" : " " + row.Unit);
                if (alarm)
                {
                    row.lb_Value.Foreground = brush_Alarm;
                }
                else
                {
                    row.lb_Value.ClearValue(Label.ForegroundProperty);
                }
            }
        }

        private string Value_Text(Row row, DradaVan.ModuleEnum? mod, out bool alarm)
        {
            alarm = false;
            if (FiberLaser == null || mod == null)
            {
                return null;
            }
            object value;
            try
            {
                value = row.Value(FiberLaser, mod.Value);
            }
            catch (Exception)
            {
                return null;
            }
            if (value == null)
            {
                return null;
            }
            // The && short-circuits, so the int cast only happens for alarm rows. Any count above
            // zero turns the row red.
            alarm = row.IsAlarm && (int)value > 0;
            if (value is double)
            {
                // Doubles are rounded to 3 decimals, so 1.23456 shows as 1.235. Other types use
                // their own ToString.
                return Math.Round((double)value, 3).ToString();
            }
            return value.ToString();
        }

        /// <summary>
        /// 一键检测报告：面板标题一节，每行数值一行
        /// </summary>
        public void Write_Report(MyClass.MyReport myReport)
        {
            DradaVan.ModuleEnum? mod = Get_Mod();
            if (mod == null)
            {
                return;
            }
            // Refresh runs on the UI thread first, so the labels match what is written to the
            // report.
            Dispatcher.Invoke(Refresh);
            myReport.Add_Sort(mod.Value, Title(header_CN, header_EN));
            foreach (Row row in list_Rows)
            {
                string text = Value_Text(row, mod, out bool alarm);
                // The accessor is called again to get the raw value. When Value_Text already
                // failed, the value is treated as null.
                object value = text == null ? null : row.Value(FiberLaser, mod.Value);
                if (value is IConvertible && !(value is string) && !(value is bool) && !(value is Enum))
                {
                    myReport.Add_Row_noResult(mod.Value, Title(row.Title_CN, row.Title_EN), row.Unit, Convert.ToDouble(value));
                }
                else
                {
                    myReport.Add_Row_Status(mod.Value, Title(row.Title_CN, row.Title_EN), text ?? "--");
                }
            }
        }
    }
}
