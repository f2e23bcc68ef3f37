/*
 * Fills an in-memory DataTable with abbreviations and their English and Chinese meanings and binds
 * it to a data grid for display. The constructor must call InitSource before InsertData:
 * InitSource creates the four read-only columns, binds the table to the grid and sets alternating
 * row colours, and InsertData adds nothing while the table is still null. The shared index counter
 * numbers the rows from 1 in the order they are added.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace RalriNia.Tool
{
    /// <summary>
    /// Window_Tip.xaml 的交互逻辑
    /// </summary>
    public partial class Window_Tip : System.Windows.Window
    {
        /// <summary>
        /// Created by InitSource; InsertData checks for null to know whether that has happened.
        /// </summary>
        private System.Data.DataTable table = null;
        /// <summary>
        /// Running row number, incremented before each row is added, so the first row gets 1 and
        /// the last of the 36 rows gets 36; it is never reset, so a second call to InsertData would
        /// continue from 37.
        /// </summary>
        private int index = 0;

        public Window_Tip()
        {
            InitializeComponent();
            InitSource();
            InsertData();
        }

        /// <summary>
        /// 初始化从数据表
        /// </summary>
        private void InitSource()
        {
            //构造列
            System.Data.DataColumn column1 = new System.Data.DataColumn();
            // Marking every column read-only means that once a row is in the table its cells
            // cannot be changed through the table; Caption carries the heading text while
            // ColumnName is the name values are stored under.
            column1.ReadOnly = true;
            column1.Caption = "NO.";
            column1.ColumnName = "Index";
            // Typed as Int32 so the numbers compare and sort as numbers, not as text.
            column1.DataType = typeof(Int32);

            System.Data.DataColumn column2 = new System.Data.DataColumn();
            column2.ReadOnly = true;
            column2.Caption = "Abbreviation";
            column2.ColumnName = "Abbreviation";
            column2.DataType = typeof(String);

            System.Data.DataColumn column3 = new System.Data.DataColumn();
            column3.ReadOnly = true;
            column3.Caption = "English";
            column3.ColumnName = "English";
            column3.DataType = typeof(String);

            System.Data.DataColumn column4 = new System.Data.DataColumn();
            column4.ReadOnly = true;
            column4.Caption = "中文";
            column4.ColumnName = "Chinese";
            column4.DataType = typeof(String);
            
            //告诉这次定义的列属于那个表
            table = new System.Data.DataTable();
            // The add order fixes column positions, and Rows.Add in InsertData supplies values by
            // position in this same order: index, abbreviation, English, Chinese.
            table.Columns.Add(column1);
            table.Columns.Add(column2);
            table.Columns.Add(column3);
            table.Columns.Add(column4);

            //绑定数据表到界面上 
            dataGrid1.DataContext = table;
            //改变颜色
            dataGrid1.AlternatingRowBackground = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 213, 213, 213));
            
        }

        /// <summary>
        /// 添加对应文字
        /// </summary>
        private void InsertData()
        {
            // Without this guard Rows.Add would be called on a null table if InitSource had not
            // run first.
            if (table == null)
                return;

            // The pre-increment runs before the row is built, so with index starting at 0 this
            // first entry is numbered 1.
            table.Rows.Add(++index, "Freq", "frequency", "频率");

            table.Rows.Add(++index, "Red LD", "red laser diode", "红光");
            table.Rows.Add(++index, "cont.", "continuous", "持续输出");
            table.Rows.Add(++index, "COMM", "communication", "通讯");
            table.Rows.Add(++index, "PS", "power supply", "主电源");
            table.Rows.Add(++index, "I", "Current", "电流");
            table.Rows.Add(++index, "T", "temperature", "温度");
            table.Rows.Add(++index, "Forward Volt", "forward pd voltage", "前向光PD电压");
            table.Rows.Add(++index, "Reflected Volt", "reflected voltage", "回光PD电压");
            table.Rows.Add(++index, "QBH Temp", "QBH temperature", "QBH温度");
            table.Rows.Add(++index, "E-Cooling Temp", "electrical water cooling plate temperature", "电水冷板温度");
            table.Rows.Add(++index, "O-Cooling Temp", "optical water cooling plate temperature", "光水冷板温度");
            table.Rows.Add(++index, "OMT", "optical module temperature", "光模块温度");
            table.Rows.Add(++index, "OMH", "optical module humidity", "光模块湿度");
            table.Rows.Add(++index, "FW Ver", "firmware version", "固件版本");
            table.Rows.Add(++index, "HW Ver", "hardware version", "硬件版本");
            table.Rows.Add(++index, "MFG", "manufacturing date", "生产日期");
            table.Rows.Add(++index, "Exp", "expiry date", "到期日期");
            table.Rows.Add(++index, "MaxI", "average current", "最大电流");
            table.Rows.Add(++index, "MaxT", "average temperature", "最高温度");
            table.Rows.Add(++index, "BC-Forward Volt", "beam combiner forward pd voltage", "合束器前向光PD电压");
            table.Rows.Add(++index, "EMT", "electrical module temperature", "电模块温度");
            table.Rows.Add(++index, "EMH", "electrical module humidity", "电模块湿度");
            table.Rows.Add(++index, "BC-Temp", "beam combiner temperature", "合束器温度");
            table.Rows.Add(++index, "BC-Humi", "beam combiner humidity", "合束器湿度");
            table.Rows.Add(++index, "BC-Cooling Temp", "beam combiner water cooling plate temperature", "合束器水冷板温度");
            table.Rows.Add(++index, "CPS Temp", "cladding power stripper temperature", "剥模器温度");
            table.Rows.Add(++index, "MB", "Main-board", "主控板");
            table.Rows.Add(++index, "mod", "module", "模块");
            table.Rows.Add(++index, "BCSIRA", "Beam Combiner Super-Intensity Backlight Alarm", "合束器超强回光报警");
            table.Rows.Add(++index, "BCEW", "Early Warning of Over-Reflected Beam Combiner", "合束器回光过强预警");
            table.Rows.Add(++index, "ALE", "Abnormal light emission\t", "出光异常");
            table.Rows.Add(++index, "AccRun", "Accumulative running hours", "累计运行时间");
            table.Rows.Add(++index, "AccEmit", "Accumulative emitting hours", "累计出光时间");
            table.Rows.Add(++index, "Run", "This running time", "本次运行时间");
            // Final entry, numbered 36, leaving index at 36.
            table.Rows.Add(++index, "Emit", "This emitting hours", "本次出光时间");
        }
    }
}
