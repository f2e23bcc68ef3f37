/*
 * Builds an Excel report in memory, with one sheet per ModuleEnum named after the enum value and
 * created on first use. Every write appends a row after the last one. Result rows put PASS, FAIL
 * or WARN in column F and count FAIL and WARN per module. Error_Statistics then writes those
 * counts and a conclusion. Nothing reaches disk until Save writes the whole workbook to fileName.
 */
using System;
using System.Collections.Generic;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace RalriNia.MyClass
{
    using DradaVan = global::DradaVan.DradaVan;

    /// <summary>
    /// 一键检测报告 (Excel): 每个模块一页, 先文件头, 再按分类 (Add_Sort*) 逐行 (Add_Row*) 写入,
    /// 结果列为 PASS / FAIL (致命) / WARN (非致命), Error_Statistics 写出该模块的统计.
    /// 文件名以 .xls 结尾存为 Excel 2003, 否则存为 2007 (.xlsx).
    /// </summary>
    public partial class MyReport
    {
        public const string Result_Pass = "PASS";
        public const string Result_Fail = "FAIL";
        public const string Result_Warn = "WARN";

        private string fileName = null;
        private IWorkbook workbook;
        private ICellStyle style_Sort;
        private ICellStyle style_Title;
        private ICellStyle style_Pass;
        private ICellStyle style_Fail;
        private ICellStyle style_Warn;
        /// <summary>
        /// Per-module counts of FAIL and WARN results; a module's entries are set to zero when its
        /// sheet is first created in GetSheet.
        /// </summary>
        private Dictionary<DradaVan.ModuleEnum, int> dic_Fatal = new Dictionary<DradaVan.ModuleEnum, int>();
        private Dictionary<DradaVan.ModuleEnum, int> dic_NonFatal = new Dictionary<DradaVan.ModuleEnum, int>();

        /// <summary>
        /// With no file name the workbook is created in the 2007 (.xlsx) format.
        /// </summary>
        public MyReport()
            : this(null)
        {
        }

        public MyReport(string file)
        {
            fileName = file;
            // The suffix test ignores case, and "report.xlsx" does not end with ".xls", so it gets
            // an XSSF workbook.
            if (file != null && file.EndsWith(".xls", StringComparison.OrdinalIgnoreCase))
            {
                workbook = new HSSFWorkbook();
            }
            else
            {
                workbook = new XSSFWorkbook();
            }
            // The five styles are created once per workbook and shared by every cell that uses
            // them.
            style_Sort = CreateStyle(HSSFColor.LightCornflowerBlue.Index, true);
            style_Title = CreateStyle(HSSFColor.Grey25Percent.Index, true);
            style_Pass = CreateStyle(HSSFColor.LightGreen.Index, false);
            style_Fail = CreateStyle(HSSFColor.Red.Index, false);
            style_Warn = CreateStyle(HSSFColor.LightOrange.Index, false);
        }

        /// <summary>
        /// Builds a solid fill in the given palette colour; a bold style also gets its own new
        /// font.
        /// </summary>
        private ICellStyle CreateStyle(short color, bool bold)
        {
            ICellStyle style = workbook.CreateCellStyle();
            style.FillForegroundColor = color;
            style.FillPattern = FillPattern.SolidForeground;
            if (bold)
            {
                IFont font = workbook.CreateFont();
                font.IsBold = true;
                style.SetFont(font);
            }
            return style;
        }

        private ISheet GetSheet(DradaVan.ModuleEnum mod)
        {
            // Looking the sheet up by name means every call for the same module lands on the same
            // sheet.
            ISheet sheet = workbook.GetSheet(mod.ToString());
            if (sheet == null)
            {
                sheet = workbook.CreateSheet(mod.ToString());
                // Column width is in 1/256 of a character, so column A is about 40 characters
                // wide.
                sheet.SetColumnWidth(0, 40 * 256);
                dic_Fatal[mod] = 0;
                dic_NonFatal[mod] = 0;
            }
            return sheet;
        }

        private IRow NewRow(DradaVan.ModuleEnum mod)
        {
            ISheet sheet = GetSheet(mod);
            // 空表 LastRowNum 也是 0
            int index = sheet.PhysicalNumberOfRows == 0 ? 0 : sheet.LastRowNum + 1;
            // For example, with rows 0 to 4 present LastRowNum is 4, so the new row gets index 5.
            return sheet.CreateRow(index);
        }

        private IRow WriteRow(DradaVan.ModuleEnum mod, ICellStyle style, params object[] values)
        {
            IRow row = NewRow(mod);
            for (int i = 0; i < values.Length; i++)
            {
                ICell cell = row.CreateCell(i);
                // A double? with a value arrives boxed as a double and becomes a numeric cell; a
                // null value leaves the cell empty but still created and styled.
                if (values[i] is double)
                {
                    cell.SetCellValue((double)values[i]);
                }
                else if (values[i] != null)
                {
                    // Other types, including int, are stored as text, which is why
                    // Error_Statistics converts its counts to double first.
                    cell.SetCellValue(values[i].ToString());
                }
                if (style != null)
                {
                    cell.CellStyle = style;
                }
            }
            return row;
        }

        /// <summary>
        /// 结果写在第 6 列 (F); null 表示没有数据, 不计数
        /// </summary>
        private void WriteResult(DradaVan.ModuleEnum mod, IRow row, bool? pass, bool isFatal)
        {
            // Index 5 is column F, under the "Result" title written by Add_Sort.
            ICell cell = row.CreateCell(5);
            if (pass == null)
            {
                cell.SetCellValue("-");
            }
            else if (pass == true)
            {
                cell.SetCellValue(Result_Pass);
                cell.CellStyle = style_Pass;
            }
            else if (isFatal)
            {
                cell.SetCellValue(Result_Fail);
                cell.CellStyle = style_Fail;
                // The counter entry exists because the row came from NewRow, which created the
                // sheet and its counters.
                dic_Fatal[mod]++;
            }
            else
            {
                cell.SetCellValue(Result_Warn);
                cell.CellStyle = style_Warn;
                dic_NonFatal[mod]++;
            }
        }

        #region --文件头, 分类--
        public void Add_File_Header(DradaVan.ModuleEnum mod, string key, string value)
        {
            WriteRow(mod, null, key, value);
        }

        /// <summary>
        /// 带结果的分类
        /// </summary>
        public void Add_Sort(DradaVan.ModuleEnum mod, string sort)
        {
            // The empty row separates this section from the one above; the section name and column
            // titles follow it.
            NewRow(mod);
            WriteRow(mod, style_Sort, sort);
            WriteRow(mod, style_Title, "项目 Item", "单位 Unit", "数值 Value", "设定/期望 Set", "报警点 Alarm", "结果 Result");
        }

        /// <summary>
        /// 开关状态的分类
        /// </summary>
        public void Add_Sort_Status(DradaVan.ModuleEnum mod, string sort)
        {
            NewRow(mod);
            WriteRow(mod, style_Sort, sort);
            WriteRow(mod, style_Title, "项目 Item", "状态 Status");
        }

        /// <summary>
        /// 只有内容, 不判断结果的分类
        /// </summary>
        public void Add_Sort_noResult(DradaVan.ModuleEnum mod, string sort)
        {
            NewRow(mod);
            WriteRow(mod, style_Sort, sort);
            WriteRow(mod, style_Title, "项目 Item", "内容 Content");
        }
        #endregion

        #region --行--
        /// <summary>
        /// 文字内容, 不判断
        /// </summary>
        public void Add_Row(DradaVan.ModuleEnum mod, string item, string value)
        {
            // The unit column B stays empty and the text goes to column C, under "Value".
            WriteRow(mod, null, item, null, value);
        }

        /// <summary>
        /// 文字内容与期望值比较的结果
        /// </summary>
        public void Add_Row(DradaVan.ModuleEnum mod, string item, string value, string hopingData, bool compareResult)
        {
            IRow row = WriteRow(mod, null, item, null, value, hopingData);
            WriteResult(mod, row, compareResult, true);
        }

        /// <summary>
        /// 设定值, 报警点和实际值, 不判断
        /// </summary>
        public void Add_Row(DradaVan.ModuleEnum mod, string item, string unit, double? setPoint, double? warning, double? realPoint)
        {
            // Column order is actual value C, set value D and alarm point E, matching the titles
            // from Add_Sort.
            WriteRow(mod, null, item, unit, realPoint, setPoint, warning);
        }

        /// <summary>
        /// 数值和是否报警 (null: 未知), 报警为致命错误
        /// </summary>
        public void Add_Row(DradaVan.ModuleEnum mod, string item, string unit, double? value, bool? isAlarm)
        {
            IRow row = WriteRow(mod, null, item, unit, value);
            // The alarm flag is inverted into pass: true gives FAIL and a fatal count, false gives
            // PASS, and null gives "-" with no count.
            WriteResult(mod, row, isAlarm.HasValue ? !isAlarm.Value : (bool?)null, true);
        }

        /// <summary>
        /// 数值和是否报警, 报警为非致命
        /// </summary>
        public void Add_Row_NonFatal(DradaVan.ModuleEnum mod, string item, string unit, double? value, bool? isAlarm)
        {
            IRow row = WriteRow(mod, null, item, unit, value);
            // Same mapping as the fatal version, but an alarm gives WARN and a non-fatal count.
            WriteResult(mod, row, isAlarm.HasValue ? !isAlarm.Value : (bool?)null, false);
        }

        /// <summary>
        /// 只有数值, 不判断
        /// </summary>
        public void Add_Row_noResult(DradaVan.ModuleEnum mod, string item, string unit, double? value)
        {
            WriteRow(mod, null, item, unit, value);
        }

        public void Add_Row_Status(DradaVan.ModuleEnum mod, string item, string status)
        {
            WriteRow(mod, null, item, status);
        }

        public void Add_Row_Status(DradaVan.ModuleEnum mod, string item, bool isOn)
        {
            WriteRow(mod, null, item, isOn ? "ON" : "OFF");
        }
        #endregion

        /// <summary>
        /// 该模块的致命错误数, 非致命错误数和结论 (有致命错误为 FAIL)
        /// </summary>
        public void Error_Statistics(DradaVan.ModuleEnum mod)
        {
            // Creates the sheet and zeroed counters if this module got no rows, so the dictionary
            // lookups below cannot miss; such a module gets a sheet holding only the statistics.
            GetSheet(mod);
            NewRow(mod);
            WriteRow(mod, style_Sort, "统计 Statistics");
            WriteRow(mod, null, "致命错误 Fatal", null, (double)dic_Fatal[mod]);
            WriteRow(mod, null, "非致命错误 Non-fatal", null, (double)dic_NonFatal[mod]);
            // Only fatal errors decide the conclusion; for example, 0 FAIL and 3 WARN still give
            // PASS.
            bool pass = dic_Fatal[mod] == 0;
            IRow row = WriteRow(mod, null, "结论 Conclusion");
            ICell cell = row.CreateCell(5);
            cell.SetCellValue(pass ? Result_Pass : Result_Fail);
            cell.CellStyle = pass ? style_Pass : style_Fail;
        }

        public void Save()
        {
            // FileMode.Create replaces any existing file with the whole workbook.
            using (FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                workbook.Write(fs);
            }
        }
    }
}
