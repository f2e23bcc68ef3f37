/*
 * Tests for three RalriNia helpers, each working on files in a temporary directory that Dispose
 * deletes. MyConfig's run-time check and its ManuIP reading use a Config.ini under that directory.
 * MyReport writes a workbook in both .xlsx and .xls form, which NPOI then reads back by row label.
 * ScanCode looks up a model and PN for an SN in a CSV file. The tests set the static file paths
 * themselves before using each helper.
 */
using NPOI.SS.UserModel;
using RalriNia.MyClass;
using Xunit;

namespace Tests
{
    using DradaVan = global::DradaVan.DradaVan;

    public class RalriNiaHelperTests : IDisposable
    {
        private readonly string dir = Directory.CreateTempSubdirectory("ralrinia").FullName;

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        [Fact]
        public void RunTimeNormal_RefusesAClockSetBeforeTheLastRun()
        {
            // The folder does not exist yet. The first call returns null and the second returns
            // true, so the first call leaves a recorded run time behind.
            MyConfig.file_Config = Path.Combine(dir, "cfg", "Config.ini");
            MyConfig config = new MyConfig();
            Assert.Null(config.RunTimeNormal());
            Assert.True(config.RunTimeNormal());

            // A time one day ahead stands for a clock that has been set back before the last run.
            string future = DateTime.Now.AddDays(1).ToString("yyyy/MM/dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
            // Replacing the whole file also supplies the ManuIP value read at the end.
            File.WriteAllText(MyConfig.file_Config, "ManuIP=127.0.0.1\nRunTime=" + future + "\n");
            Assert.False(config.RunTimeNormal());
            // the recorded time is kept, so the check keeps refusing
            Assert.False(config.RunTimeNormal());
            Assert.Equal("127.0.0.1", config.GetManuIP());
        }

        [Theory]
        [InlineData("Report.xlsx")]
        [InlineData("Report.xls")]
        public void MyReport_WritesAWorkbookWithResultsAndStatistics(string name)
        {
            string file = Path.Combine(dir, name);
            DradaVan.ModuleEnum mod = DradaVan.ModuleEnum.Module_1;
            MyReport report = new MyReport(file);
            report.Add_File_Header(mod, "SN:", "SN001");
            report.Add_Sort(mod, "Monitor");
            // A false flag gives Pass and a true flag gives Fail, as the result column checks
            // below show.
            report.Add_Row(mod, "Pump 1", "A", 5.5, false);
            report.Add_Row(mod, "Pump 2", "A", 7.0, true);
            // The non-fatal variant reports its flagged row as Warn, not Fail.
            report.Add_Row_NonFatal(mod, "Supply", "V", 220.0, true);
            report.Add_Row(mod, "Model", "MFSC", "MFSC", true);
            // Without a value or a flag, the result cell holds "-".
            report.Add_Row(mod, "Pump 3", "A", null, (bool?)null);
            report.Add_Row(mod, "WBT", "℃", 45.0, 50.0, 44.5);      // a settings row with a range
            report.Add_Row(mod, "Power A", "", -1.5, null, -1.5);  // and one without
            report.Error_Statistics(mod);
            report.Save();

            using FileStream fs = File.OpenRead(file);
            IWorkbook book = WorkbookFactory.Create(fs);
            ISheet sheet = book.GetSheet("Module_1");
            // Rows are indexed by the text in their first column, so the checks look up rows by
            // label; a later row with the same label replaces an earlier one.
            Dictionary<string, IRow> rows = new Dictionary<string, IRow>();
            for (int i = 0; i <= sheet.LastRowNum; i++)
            {
                IRow row = sheet.GetRow(i);
                if (row != null && row.GetCell(0) != null)
                {
                    rows[row.GetCell(0).StringCellValue] = row;
                }
            }
            Assert.Equal("SN001", rows["SN:"].GetCell(1).StringCellValue);
            Assert.Equal(5.5, rows["Pump 1"].GetCell(2).NumericCellValue);
            Assert.Equal(MyReport.Result_Pass, rows["Pump 1"].GetCell(5).StringCellValue);
            Assert.Equal(MyReport.Result_Fail, rows["Pump 2"].GetCell(5).StringCellValue);
            Assert.Equal(MyReport.Result_Warn, rows["Supply"].GetCell(5).StringCellValue);
            Assert.Equal("-", rows["Pump 3"].GetCell(5).StringCellValue);
            // For a settings row, columns 3 and 4 take its first two numbers: WBT's 50.0 lands in
            // column 4, and Power A's null upper limit leaves column 4 blank.
            Assert.Equal(50.0, rows["WBT"].GetCell(4).NumericCellValue);
            Assert.Equal(-1.5, rows["Power A"].GetCell(3).NumericCellValue);
            Assert.Equal(CellType.Blank, rows["Power A"].GetCell(4).CellType);
            // The statistics rows keep their counts in column 2: one fatal (Pump 2) and one
            // non-fatal (Supply), which makes the conclusion Fail.
            Assert.Equal(1, rows["致命错误 Fatal"].GetCell(2).NumericCellValue);
            Assert.Equal(1, rows["非致命错误 Non-fatal"].GetCell(2).NumericCellValue);
            Assert.Equal(MyReport.Result_Fail, rows["结论 Conclusion"].GetCell(5).StringCellValue);
        }

        [Fact]
        public void ScanCode_LooksUpModelAndPNBySN()
        {
            ScanCode.file_Making_Machine = Path.Combine(dir, "none.csv");
            // A missing file gives null, not false.
            Assert.Null(ScanCode.Get_Model_PN_Making_Machine("SN001", out _, out _));

            ScanCode.file_Making_Machine = Path.Combine(dir, "machine.csv");
            File.WriteAllLines(ScanCode.file_Making_Machine, new[] { "SN001,MFSC-3000W,PN-004", "SN002,MFMC-6000W,PN-012" });
            Assert.True(ScanCode.Get_Model_PN_Making_Machine("SN002", out string model, out string pn));
            Assert.Equal("MFMC-6000W", model);
            Assert.Equal("PN-012", pn);
            // An SN not in the file gives false and leaves model as an empty string.
            Assert.False(ScanCode.Get_Model_PN_Making_Machine("SN003", out model, out pn));
            Assert.Equal("", model);
        }
    }
}
