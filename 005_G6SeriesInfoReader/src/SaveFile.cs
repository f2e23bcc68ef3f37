/*
 * Writes a DataTable to an Excel workbook with NPOI, either through a save dialog or straight to a
 * given path. Both methods build the sheet the same way: row 0 holds the column captions, each
 * table row i goes to sheet row i+1, and every cell holds the value's text. The workbook is
 * serialized to memory first and then written to the file, replacing any existing one.
 * ExportDataToExcel reports its outcome as an ExportExcelStatus cast to int, while
 * AuotExportDataToExcel returns nothing and shows a message box when it fails.
 */
using System;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using System.Windows.Controls;
using System.IO;
using System.Diagnostics;
using NPOI.XSSF.UserModel;
using NPOI.HSSF.UserModel;

namespace G6SeriesInfoReader
{
    class SaveFile
    {
        /// <summary>
        /// 导出Excel后的情况
        /// </summary>
        public enum ExportExcelStatus
        {
            /// <summary>
            /// 导出成功
            /// </summary>  
            ExportOK = 1,
            /// <summary>
            /// 导出异常
            /// </summary>
            ExportException = 2,
            /// <summary>
            /// 取消导出
            /// </summary>
            CancleExport = 3,
            /// <summary>
            /// 其他异常
            /// </summary>
            OtherError = 4
        }
        /// <summary>
        /// 导出到为Excel文件.
        /// </summary>
        /// <param name="TableName">数据表对象</param>
        /// <param name="FileName">导出的文件名</param>
        public int ExportDataToExcel(DataTable TableName, string FileName,out string strPath)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Title = "导出Excel文件";
            saveFileDialog.Filter = "Excel 97-2003 工作簿(*.xls)|*.xls";
            saveFileDialog.FilterIndex = 1;
            saveFileDialog.AddExtension = true;
            saveFileDialog.RestoreDirectory = true;
            saveFileDialog.FileName = FileName;
            if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string savePath = saveFileDialog.FileName.ToString();//文件路径  
                // Set before any work, so the caller gets the chosen path even when the export
                // later fails.
                strPath = savePath;
                int n;
                int nDT = 0;
                int nPersent = 0;
                Stopwatch stopwatch = new Stopwatch();
                stopwatch.Start();
                try
                {
                    // An empty table skips the row loop, so n is never used as a divisor.
                    n = TableName.Rows.Count;//获取总行数用于计算进度条

                    //--
                    NPOI.SS.UserModel.IWorkbook workbook;//文件对象
                    // The workbook type follows the chosen extension: .xlsx gives XSSF, .xls gives
                    // HSSF, and anything else returns OtherError (4) before any file is written.
                    string fileExt = Path.GetExtension(savePath).ToLower();//获取文件后缀
                    if (fileExt == ".xlsx")//如果是.xlsx的xml文件
                    {
                        workbook = new XSSFWorkbook();
                    }
                    else if (fileExt == ".xls")//如果是.xls的xml文件
                    {
                        workbook = new HSSFWorkbook();
                    }
                    else//以上文件格式都不是
                    {
                        workbook = null;
                    }
                    if (workbook == null)
                    {
                        return (int)ExportExcelStatus.OtherError;
                    }
                    // The sheet takes FileName as its name, or Sheet1 when FileName is null or
                    // empty.
                    NPOI.SS.UserModel.ISheet sheet = string.IsNullOrEmpty(FileName) ? workbook.CreateSheet("Sheet1") : workbook.CreateSheet(FileName);

                    NPOI.SS.UserModel.IRow headerRow = sheet.CreateRow(0);//表头  

                    //生成表头
                    for (int i = 0; i < TableName.Columns.Count; i++)
                    {
                        NPOI.SS.UserModel.ICell cell = headerRow.CreateCell(i);
                        cell.SetCellValue(TableName.Columns[i].Caption);
                    }

                    for (int i = 0; i < TableName.Rows.Count; i++)
                    {
                        NPOI.SS.UserModel.IRow row = sheet.CreateRow(i + 1);
                        for (int j = 0; j < TableName.Columns.Count; j++)
                        {
                            NPOI.SS.UserModel.ICell cell = row.CreateCell(j);
                            // ToString turns every value into text, so numbers land as text cells
                            // and DBNull as an empty string.
                            cell.SetCellValue(TableName.Rows[i][j].ToString());
                        }
                        nDT += 1;
                        // Integer percentage of rows done: with 200 rows, after row 50 this is 25.
                        nPersent = (100 * nDT) / n;
                        // Lets the WinForms message loop run between rows so the window stays
                        // responsive during a long export.
                        Application.DoEvents();//处理事件
                    }
                    Application.DoEvents();//处理事件
                    // The whole workbook is built in memory first; FileMode.Create then replaces
                    // any file already at that path.
                    MemoryStream ms = new MemoryStream();
                    workbook.Write(ms);
                    byte[] buffer = ms.ToArray();
                    using (FileStream fs = new FileStream(savePath, FileMode.Create, FileAccess.Write))
                    {
                        fs.Write(buffer, 0, buffer.Length);
                        fs.Flush();
                        fs.Close();
                    }

                    Application.DoEvents();//处理事件
                    stopwatch.Reset();
                    stopwatch.Stop();

                    // The user is offered to open the file only after it has been written and
                    // closed.
                    if (System.Windows.Forms.MessageBox.Show("导出成功，是否立即打开？", "提示",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Information) == System.Windows.Forms.DialogResult.Yes)
                    {
                        // Through the shell, so the file opens in the program associated with its
                        // extension.
                        Process.Start(new ProcessStartInfo(savePath) { UseShellExecute = true });
                    }

                    return (int)ExportExcelStatus.ExportOK;
                }
                catch (Exception exi)
                {
                    // Any failure while building or writing the workbook is shown to the user and
                    // reported as ExportException (2).
                    MessageBox.Show(exi.Message, "提示",
                         MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return (int)ExportExcelStatus.ExportException;
                }
                finally
                {
                    stopwatch.Reset();
                    stopwatch.Stop();
                }
            }
            else
            {
                // Cancelling leaves strPath empty and returns CancleExport (3).
                strPath = "";
                return (int)ExportExcelStatus.CancleExport;
            }
        }

        /// <summary>
        /// 自动导出到为Excel文件.
        /// </summary>
        /// <param name="TableName">数据表对象</param>
        /// <param name="FileName">导出的文件名</param>
        public void AuotExportDataToExcel(DataTable TableName, string strAutoPath, string FileName, out string strPath)
        {
            // strPath reports FileName as passed, not strAutoPath with the extension appended
            // below.
            strPath = FileName;
            int n;
            int nDT = 0;
            int nPersent = 0;
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();
            try
            {
                n = TableName.Rows.Count;//获取总行数用于计算进度条

                //--
                NPOI.SS.UserModel.IWorkbook workbook;//文件对象

                // The .xls format holds at most 65536 rows per sheet; 65535 data rows plus the
                // header fill exactly that, so 65536 or more data rows switch to .xlsx.
                if (TableName.Rows.Count < 65536)//行数未超出.xls上限
                {
                    // strAutoPath is expected without an extension, since one is appended here.
                    strAutoPath = strAutoPath + ".xls";
                    workbook = new HSSFWorkbook();

                }
                else//行数超出.xls上限，使用.xlsx
                {
                    strAutoPath = strAutoPath + ".xlsx";
                    workbook = new XSSFWorkbook();

                }

                NPOI.SS.UserModel.ISheet sheet = string.IsNullOrEmpty(FileName) ? workbook.CreateSheet("Sheet1") : workbook.CreateSheet(FileName);

                NPOI.SS.UserModel.IRow headerRow = sheet.CreateRow(0);//表头  

                //生成表头
                for (int i = 0; i < TableName.Columns.Count; i++)
                {
                    NPOI.SS.UserModel.ICell cell = headerRow.CreateCell(i);
                    cell.SetCellValue(TableName.Columns[i].Caption);
                }

                for (int i = 0; i < TableName.Rows.Count; i++)
                {
                    NPOI.SS.UserModel.IRow row = sheet.CreateRow(i + 1);
                    for (int j = 0; j < TableName.Columns.Count; j++)
                    {
                        NPOI.SS.UserModel.ICell cell = row.CreateCell(j);
                        cell.SetCellValue(TableName.Rows[i][j].ToString());
                    }
                    nDT += 1;
                    nPersent = (100 * nDT) / n;
                    Application.DoEvents();//处理事件
                }
                Application.DoEvents();//处理事件
                MemoryStream ms = new MemoryStream();
                workbook.Write(ms);
                byte[] buffer = ms.ToArray();
                // The target path now carries the extension chosen above, and an existing file is
                // overwritten.
                using (FileStream fs = new FileStream(strAutoPath, FileMode.Create, FileAccess.Write))
                {
                    fs.Write(buffer, 0, buffer.Length);
                    fs.Flush();
                    fs.Close();
                }

                Application.DoEvents();//处理事件
                stopwatch.Reset();
                stopwatch.Stop();
            }
            catch (Exception exi)
            {
                // The caller gets no status back, so a failure shows only through this message
                // box.
                MessageBox.Show(exi.Message, "提示",
                     MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
                stopwatch.Reset();
                stopwatch.Stop();
            }
        }

    }
}
