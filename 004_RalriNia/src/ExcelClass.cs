/*
 * Writes timestamped log entries to daily Excel workbooks kept in a folder tree per serial, year
 * and month. Update_Log is the only public entry point. It calls Init_Log, which builds the
 * folders and calls CheckFile; CheckFile makes sure the file has a "Log" sheet with a header row
 * and saves it. Update_Log then reopens the file, appends one colour-filled row and saves the
 * whole workbook again. The columns and labels depend on MainWindow.isEnglish and
 * MainWindow.isRecordUser. Most exceptions are swallowed silently, but an existing file that
 * cannot be opened shows a message and shuts the application down.
 */
using System;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace RalriNia
{
    public class ExcelClass
    {
        #region --Initialization--
        /// <summary>
        /// Static, so all instances share it, and it is only set while null. Once chosen, the path
        /// stays in use for later calls, even when MainSN or the date changes; only
        /// fileName_Default follows those changes.
        /// </summary>
        private static string fileName = null;  //檔案路徑
        /// <summary>
        /// Today's path built by Init_Log. CheckFile falls back to it, with a time suffix, when the
        /// current file cannot be parsed.
        /// </summary>
        private string fileName_Default = null;  //檔案
        private string strProcessName = System.Diagnostics.Process.GetCurrentProcess().ProcessName;

        /// <summary>
        /// Sheet name used both by CheckFile and by Update_Log, so the two must match.
        /// </summary>
        private string table_English = "Log";

        /// <summary>
        /// When MainWindow.isEnglish is set, the member name itself becomes the text in the Type
        /// column, so renaming a member changes what gets logged.
        /// </summary>
        public enum logType
        {
            Setting=0,
            State_Feedback=1,
            Alarm = 2,
            Warning = 3,
            Early_Warning=4,
            Remove_Alarm=5,
            Remove_Warning=6,
            Remove_Early_Warning=7
        }

        #endregion
        #region --Layout--
        /// <summary>
        /// Creates folder_Log//MainSN//year//month one level at a time and names the file after
        /// today as "yyyy MM dd.xls". Month is not zero-padded, so May gives folder "5". Any
        /// exception, including one from CheckFile, is swallowed, and Update_Log still goes on to
        /// open fileName.
        /// </summary>
        private void Init_Log(string MainSN)
        {
            try
            {
                DateTime now = DateTime.Now;
                //初始化資訊
                string directory_MainSN = MyClass.MyConfig.folder_Log+@"//" + MainSN;

                if (!System.IO.Directory.Exists(directory_MainSN))
                {
                    System.IO.Directory.CreateDirectory(directory_MainSN);
                }
                string directory_Year = directory_MainSN + @"//" + now.Year + "";
                if (!System.IO.Directory.Exists(directory_Year))
                {
                    System.IO.Directory.CreateDirectory(directory_Year);
                }
                string directory_Month = directory_Year + @"//" + now.Month + "";
                if (!System.IO.Directory.Exists(directory_Month))
                {
                    System.IO.Directory.CreateDirectory(directory_Month);
                }
                fileName_Default = directory_Month + @"//" + now.ToString("yyyy MM dd") + ".xls";
                if (fileName == null)
                {
                    fileName = fileName_Default;
                }
                CheckFile();

                return;

            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Makes sure the workbook at fileName exists and is readable, has the "Log" sheet, and has
        /// a header row if that sheet is empty. The result is saved back over the file.
        /// </summary>
        private void CheckFile()
        {
            bool isFileExist = System.IO.File.Exists(fileName);
            IWorkbook work_book = null;
            if (isFileExist)
            {
                FileStream fs;
                try
                {
                    // If an existing file cannot be opened for reading, the whole application is
                    // closed rather than logging into another file.
                    fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                }
                catch (Exception ex)
                {
                    System.Windows.MessageBox.Show(ex.Message);
                    System.Windows.Application.Current.Shutdown();
                    return;
                }
                try
                {
                    // The format is chosen only from the extension; ".xlsx" must be tested first,
                    // because ".xls" also matches inside ".xlsx". An unknown extension leaves
                    // work_book null, and the later GetSheet throws inside the swallowed try.
                    if (fileName.IndexOf(".xlsx") > 0) // 2007 Version
                        work_book = new XSSFWorkbook(fs);
                    else if (fileName.IndexOf(".xls") > 0) // 2003 Version
                        work_book = new HSSFWorkbook(fs);

                }
                catch (Exception)
                {
                    // An unreadable workbook is not overwritten. A new name is taken from today's
                    // default with " HH mm ss" inserted before the extension, giving "yyyy MM dd
                    // HH mm ss.xls". Because fileName is static, all later entries go to that new
                    // file.
                    fileName = fileName_Default;

                    int temp_c0 = fileName.Length;
                    int temp_c1 = fileName.LastIndexOf('.');

                    string temp_c2 = fileName.Substring(temp_c1);

                    string temp_s = System.DateTime.Now.ToString(" HH mm ss");
                    fileName = fileName.Substring(0, temp_c1) + temp_s + temp_c2;

                    if (fileName.IndexOf(".xlsx") > 0) // 2007 Version
                        work_book = new XSSFWorkbook();
                    else if (fileName.IndexOf(".xls") > 0) // 2003 Version
                        work_book = new HSSFWorkbook();
                }
                finally
                {
                    // Runs on both the success and the fallback path. The parsed workbook is
                    // already held in memory, so the read stream can be closed before the file is
                    // rewritten below.
                    fs.Close();
                }
            }
            else
            {
                if (fileName.IndexOf(".xlsx") > 0) // 2007 Version
                    work_book = new XSSFWorkbook();
                else if (fileName.IndexOf(".xls") > 0) // 2003 Version
                    work_book = new HSSFWorkbook();
            }

            try
            {
                ISheet sheet_Log = work_book.GetSheet(table_English);
                if (sheet_Log == null)
                {
                    sheet_Log = work_book.CreateSheet(table_English);
                }

                // Zero only for a newly created or empty sheet, so the header and the layout are
                // applied once per file.
                int row_count = sheet_Log.PhysicalNumberOfRows;

                ICellStyle cellStyle = work_book.CreateCellStyle();
                IFont font = work_book.CreateFont();
                font.Boldweight = short.MaxValue;
                // FontHeight is in twentieths of a point, so 12 * 20 = 240 gives a 12-point
                // header.
                font.FontHeight = 12 * 20;

                cellStyle.SetFont(font);

                if (row_count == 0)
                {
                    if (MainWindow.isEnglish)
                    {
                        if(!MainWindow.isRecordUser)
                            Add_Row(sheet_Log, cellStyle, "Local Date", "Local Time", "Mod", "Type", "Key", "Value");
                        else
                            Add_Row(sheet_Log, cellStyle, "Local Date", "Local Time", "User","Mod", "Type", "Key", "Value");
                    }
                    else
                    {
                        if (!MainWindow.isRecordUser)
                            Add_Row(sheet_Log, cellStyle, "本地日期", "本地时间", "模块", "类型", "键", "值");
                        else
                            Add_Row(sheet_Log, cellStyle, "本地日期", "本地时间", "用户", "模块", "类型", "键", "值");
                    }
                    // Widths are in 1/256 of a character, so 15 * 256 is about 15 characters. With
                    // user recording on, the extra User column at index 2 shifts the other widths
                    // one place to the right.
                    if (!MainWindow.isRecordUser)
                    {
                        sheet_Log.SetColumnWidth(0, 15 * 256);
                        sheet_Log.SetColumnWidth(1, 15 * 256);
                        sheet_Log.SetColumnWidth(2, 15 * 256);
                        sheet_Log.SetColumnWidth(3, 20 * 256);
                        sheet_Log.SetColumnWidth(4, 30 * 256);
                        sheet_Log.SetColumnWidth(5, 40 * 256);

                    }
                    else
                    {
                        sheet_Log.SetColumnWidth(0, 15 * 256);
                        sheet_Log.SetColumnWidth(1, 15 * 256);
                        sheet_Log.SetColumnWidth(2, 25 * 256);
                        sheet_Log.SetColumnWidth(3, 15 * 256);
                        sheet_Log.SetColumnWidth(4, 20 * 256);
                        sheet_Log.SetColumnWidth(5, 30 * 256);
                        sheet_Log.SetColumnWidth(6, 40 * 256);
                    }
                    //设置首行冻结
                    sheet_Log.CreateFreezePane(0, 1);
                }
                // FileMode.Create truncates the file and rewrites the whole workbook from memory.
                using (FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write))
                {
                    work_book.Write(fs); //写入excel
                }
                return;

            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Writes each value's ToString() into a new row, one cell per value from column 0. A null
        /// element throws, and the caller's catch swallows it, so that row is not saved.
        /// </summary>
        private void Add_Row(ISheet sheet, ICellStyle style, params object[] values)
        {
            if (values != null)
            {
                // The new row index is the count of existing physical rows. This is the next free
                // index only while rows have no gaps from row 0 upward; with a gap it lands on an
                // index already in use.
                int ii = sheet.PhysicalNumberOfRows;
                IRow row = sheet.CreateRow(ii);

                for (int i = 0; i < values.Length; i++)
                {
                    row.CreateCell(i).SetCellValue(values[i].ToString());
                    if (style != null)
                    {
                        row.Cells[i].CellStyle = style;
                    }
                }
            }

        }
        #endregion

        #region --Update Log--
        /// <summary>
        /// Silently does nothing for a null or empty MainSN. Each call reads the whole file,
        /// appends one row and writes the whole file back, so every entry costs a full load and
        /// save.
        /// </summary>
        public void Update_Log(string MainSN,string mod, logType type,object key, object value)
        {
            if (MainSN == null || MainSN.Length <= 0)
            {
                return;
            }
            // Must run first: it picks fileName and makes sure the file and its "Log" sheet exist
            // before the read below.
            Init_Log(MainSN);
            try
            {

                IWorkbook work_book = null;
                //读出DATA
                using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                {
                    try
                    {
                                    if (fileName.IndexOf(".xlsx") > 0) // 2007 Version
                        work_book = new XSSFWorkbook(fs);
                    else if (fileName.IndexOf(".xls") > 0) // 2003 Version
                        work_book = new HSSFWorkbook(fs);
                    }
                    catch (Exception)
                    {
                        // An unparseable file drops this entry without an error. CheckFile has
                        // already moved fileName on only if it hit the same failure first.
                        return;
                    }
                }
                ISheet sheet_Log = work_book.GetSheet(table_English);
                DateTime now = DateTime.Now;

                string temp_type = type.ToString();
                // The Chinese labels replace the enum name only when isEnglish is false. A value
                // outside the enum keeps its numeric ToString() text.
                if (!MainWindow.isEnglish)
                {
                    switch (type)
                    {
                        case logType.Setting:
                            temp_type= "设置";
                            break;
                        case logType.State_Feedback:
                            temp_type = "状态反馈";
                            break;
                        case logType.Alarm:
                            temp_type = "致命报警";
                            break;
                        case logType.Warning:
                            temp_type = "非致命报警";
                            break;
                        case logType.Early_Warning:
                            temp_type = "预警";
                            break;
                        case logType.Remove_Alarm:
                            temp_type = "移除-致命报警";
                            break;
                        case logType.Remove_Warning:
                            temp_type = "移除-非致命报警";
                            break;
                        case logType.Remove_Early_Warning:
                            temp_type = "移除-预警";
                            break;
                    }
                }

                ICellStyle cellStyle = work_book.CreateCellStyle();
                // Casting the nullable result throws for a value outside the enum, and the outer
                // catch then drops the entry. Every named member has a colour.
                cellStyle.FillForegroundColor = (short)GetColor(type);
                cellStyle.FillPattern = FillPattern.SolidForeground;
                // The cell order must match the header row CheckFile wrote: the optional User
                // column comes third, after date and time.
                if (!MainWindow.isRecordUser)
                {
                    Add_Row(sheet_Log, cellStyle, now.ToString("yyyy/MM/dd"), now.ToString("HH:mm:ss"), mod, temp_type, key, value);
                }
                else
                {
                    Add_Row(sheet_Log, cellStyle, now.ToString("yyyy/MM/dd"), now.ToString("HH:mm:ss"), MainWindow.userInfo, mod, temp_type, key, value);
                }

                    using (FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write))
                {
                    work_book.Write(fs); //写入excel
                }

            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Maps each log type to a palette colour index for the row fill. The three Remove_* types
        /// share one index, and Alarm uses the library's red.
        /// </summary>
        private short? GetColor(logType type)
        {
            short? temp_color = null;
            switch (type)
            {
                case logType.Setting:
                    temp_color = 44;
                    break;
                case logType.State_Feedback:
                    temp_color = 31;
                    break;
                case logType.Alarm:
                    temp_color = (short)NPOI.HSSF.Util.HSSFColor.Red.Index;
                    break;
                case logType.Warning:
                    temp_color = 52;
                    break;
                case logType.Early_Warning:
                    temp_color = 24;
                    break;
                case logType.Remove_Alarm:
                case logType.Remove_Warning:
                case logType.Remove_Early_Warning:
                    temp_color = 17;
                    break;
            }
            return temp_color;
        }
        #endregion

    }
}
