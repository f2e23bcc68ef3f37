using System;
using System.Data;
using System.IO;
using System.Linq;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace RalriNia
{
    /// <summary>
    /// Wraps one spreadsheet path. The format comes from the file extension. The stream opened by
    /// DataTableToExcel stays in a field until Dispose closes it.
    /// </summary>
    class ExcelHelper: IDisposable
    {
        #region --Initialization--

        private bool disposed;				// To track whether Dispose has been called.
        private string fileName = null;		// File path
        private IWorkbook workbook = null;  // 工作薄
        private FileStream fs = null;		// File stream

        /// <summary>
        /// Constructor, initialize a file path.
        /// </summary>
        /// <param name="fileName"></param>
        public ExcelHelper(string fileName)
        {
            this.fileName = fileName;
            disposed = false;
        }
        #endregion


        #region --DataTable to Excel--

        /// <summary>
        /// Export the information of DataTable to an Excel file.
        /// </summary>
        /// <param name="data">Data source</param>
        /// <param name="isColumnWritten">Whether to use the column name of DataTable as the header.</param>
        /// <returns>Returns the number of rows exported</returns>
        public int DataTableToExcel(DataTable data, string sheetName, bool isColumnWritten)
        {
            int i = 0;
            int j = 0;
            int count = 0;
            ISheet sheet = null;
            // The file is opened or created before the extension is checked, so an unrecognised
            // extension still leaves a file behind and the method returns -1. The stream is not
            // closed here.
            fs = new FileStream(fileName, FileMode.Create, FileAccess.ReadWrite);
            // ".xlsx" must be tested first because ".xls" is also found inside ".xlsx". IndexOf
            // matches anywhere in the path, not only at the end.
            if (fileName.IndexOf(".xlsx") > 0) // 2007 Version
                workbook = new XSSFWorkbook();
            else if (fileName.IndexOf(".xls") > 0) // 2003 Version
                workbook = new HSSFWorkbook();

            try
            {
                if (workbook != null)
                {
                    sheet = workbook.CreateSheet(sheetName);
                }
                else
                {
                    // -1 means the extension was neither ".xlsx" nor ".xls".
                    return -1;
                }

                if (isColumnWritten == true) //Write column name with information
                {
                    IRow row = sheet.CreateRow(0);
                    for (j = 0; j < data.Columns.Count; ++j)
                    {
                        row.CreateCell(j).SetCellValue(data.Columns[j].ColumnName);
                    }
                    // count is the next sheet row to write. The header uses row 0, so the returned
                    // count includes it: 3 data rows plus a header returns 4.
                    count = 1;
                }
                else
                {
                    count = 0;
                }

                for (i = 0; i < data.Rows.Count; ++i)
                {
                    IRow row = sheet.CreateRow(count);
                    for (j = 0; j < data.Columns.Count; ++j)
                    {
                        // Every value is written as text through ToString, so numbers and dates
                        // lose their cell type.
                        row.CreateCell(j).SetCellValue(data.Rows[i][j].ToString());
                    }
                    ++count;
                }
                workbook.Write(fs); // Write to excel
                return count;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception: " + ex.Message);
                // Any failure also returns -1, the same as an unrecognised extension.
                return -1;
            }
        }
        #endregion
        #region --Excel to DataTable--

        /// <summary>
        /// Read data from Excel to a DataTable.
        /// </summary>
        /// <param name="sheetName">Excel worksheet name</param>
        /// <param name="isFirstRowColumn">Whether to read the first line as head.</param>
        /// <returns></returns>
        public DataTable ExcelToDataTable(string sheetName, bool isFirstRowColumn)
        {
            ISheet sheet = null;
            IWorkbook workbook = null;
            DataTable data = new DataTable();
            int startRow = 0;
            FileStream fs = null;
            try
            {
                fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                // With any other extension the workbook stays null, GetSheet throws, and the
                // method returns null.
                if (fileName.IndexOf(".xlsx") > 0) // 2007 Version
                    workbook = new XSSFWorkbook(fs);
                else if (fileName.IndexOf(".xls") > 0) // 2003 Version
                    workbook = new HSSFWorkbook(fs);

                if (sheetName != null)
                {
                    sheet = workbook.GetSheet(sheetName);
                    // An unknown sheet name silently falls back to the first sheet.
                    if (sheet == null) //If there is no definition for sheetName, then read the data from the first sheet.
                    {
                        sheet = workbook.GetSheetAt(0);
                    }
                }
                else
                {
                    sheet = workbook.GetSheetAt(0);
                }
                if (sheet != null)
                {
                    IRow firstRow = sheet.GetRow(0);
                    // LastCellNum is one past the last cell index, so it is used as an exclusive
                    // bound. The header row's width limits every data row.
                    int cellCount = firstRow.LastCellNum; //一行最后一个cell的编号 即总的列数

                    if (isFirstRowColumn)//Whether if the first line of the field name
                    {
                        for (int j = firstRow.FirstCellNum; j < cellCount; ++j)
                        {
                            ICell cell = firstRow.GetCell(j);
                            if (cell != null)
                            {
                                // A header cell that does not hold text can throw here, and the
                                // whole read then returns null.
                                string cellValue = cell.StringCellValue;
                                if (cellValue != null)
                                {
                                    DataColumn column = new DataColumn(cellValue);
                                    data.Columns.Add(column);
                                }
                            }
                        }
                        startRow = sheet.FirstRowNum + 1;
                    }
                    else
                    {
                        for (int j = 0; j < cellCount; ++j)
                            data.Columns.Add(new DataColumn());
                        startRow = sheet.FirstRowNum;
                    }

                    //Last line number of labeled rows
                    int rowCount = sheet.LastRowNum;

                    //Fill content
                    for (int i = startRow; i <= rowCount; ++i)
                    {
                        IRow row = sheet.GetRow(i);
                        // Missing rows produce no DataRow, so the row numbers in the table can
                        // differ from the sheet's.
                        if (row == null) continue; //For blank line then skip.

                        DataRow dataRow = data.NewRow();
                        // Cell j is stored in column j, so a column must exist for every position
                        // below cellCount.
                        for (int j = row.FirstCellNum; j < cellCount; ++j)
                        {
                            if (row.GetCell(j) != null) //if there is null then skip.
                                dataRow[j] = row.GetCell(j).ToString();
                        }
                        data.Rows.Add(dataRow);
                    }
                }

                return data;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception: " + ex.Message);
                // Any failure returns null, never a partly filled table.
                return null;
            }
            finally
            {
                if (fs != null)
                    fs.Close();
            }
        }
        #endregion
        #region --Release Ocuppied--

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The disposed flag makes repeated calls do nothing. Only the field stream is closed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    if (fs != null)
                        fs.Close();
                }
                fs = null;
                disposed = true;
            }
        }
        #endregion
    }
}
