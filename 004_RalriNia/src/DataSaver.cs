/*
 * Appends text lines to CSV logs under C:\Teldedor\G3-Series, in the Power folder when the MFMC
 * flag is set and in the Data folder otherwise. One field holds the current file path. The first
 * Save, and any Save when that file has grown past 1 MiB, starts a new timestamp-named file with a
 * header row. The flag only matters when a file is created; later lines go to the current file
 * whatever flag is passed.
 */
using DradaVan;
using System;
using System.IO;

namespace RalriNia
{
    /// <summary>
    /// 数据存储器
    /// </summary>
    public class DataSaver
    {
        /// <summary>
        /// Full path of the file being appended to; it stays null until the first Save.
        /// </summary>
        private string fileName = null;

        public void Save(bool isMFMC, string info)
        {
            if (fileName == null)
            {
                CreateFile(isMFMC);
            }
            else
            {
                FileInfo file = new FileInfo(fileName);
                // 1024 * 1024 = 1,048,576 bytes, and a new file starts only when the size is
                // strictly larger. The size is checked before writing, so a file can end up one
                // line over the limit.
                if (file.Length > (1024 * 1024))
                {
                    CreateFile(isMFMC);
                }
            }
            using (StreamWriter sw = new StreamWriter(fileName, true))
            {
                sw.WriteLine(info);
            }
        }

        private void CreateFile(bool isMFMC)
        {
            if (isMFMC)
            {
                CreateFile_MFMC();
            }
            else
            {
                string dirPath = @"C://Teldedor";
                if (!Directory.Exists(dirPath))
                {
                    Directory.CreateDirectory(dirPath);
                }
                dirPath = dirPath + "//G3-Series";
                if (!Directory.Exists(dirPath))
                {
                    Directory.CreateDirectory(dirPath);
                }
                dirPath = dirPath + "//Data";
                if (!Directory.Exists(dirPath))
                {
                    Directory.CreateDirectory(dirPath);
                }

                // The name has one-second resolution, so two new files in the same second share a
                // name, and this non-append writer truncates the existing one.
                fileName = dirPath + @"//" + System.DateTime.Now.ToString("yyyyMMddHHmmss") + @".csv";
                using (StreamWriter sw = new StreamWriter(fileName))
                {
                    // The header is Time, I1–I12, V1–V4 and 13 named fields, which is 30 columns,
                    // each followed by a comma, so the row ends in a trailing comma.
                    string info = @"Time,";
                    for (int i = 1; i <= 12; i++)
                    {
                        info += @"I" + i + @",";
                    }
                    for (int i = 1; i <= 4; i++)
                    {
                        info += @"V" + i + @",";
                    }
                    // The thirteen placeholders {0}–{12} match the thirteen names below one to
                    // one.
                    info += string.Format(@"{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11},{12},",
                        "RedCurr",
                        "ForwardVolt",
                        "BackVolt",
                        "WaterFlow",
                        "QBHT",
                        "EWBT",
                        "OMT",
                        "OMH",
                        "CombinerT",
                        "WBT_Inlet",
                        "WBT_Outlet",
                        "SWBT_Inlet",
                        "SWBT_Outlet");
                    sw.WriteLine(info);
                }
            }
        }

        private void CreateFile_MFMC()
        {
            string dirPath = @"C://Teldedor";
            if (!Directory.Exists(dirPath))
            {
                Directory.CreateDirectory(dirPath);
            }
            dirPath = dirPath + "//G3-Series";
            if (!Directory.Exists(dirPath))
            {
                Directory.CreateDirectory(dirPath);
            }
            dirPath = dirPath + "//Power";
            if (!Directory.Exists(dirPath))
            {
                Directory.CreateDirectory(dirPath);
            }

            fileName = dirPath + @"//" + System.DateTime.Now.ToString("yyyyMMddHHmmss") + @".csv";
            using (StreamWriter sw = new StreamWriter(fileName))
            {
                // The power log has five columns, and its header also ends in a comma.
                string info = @"Time,Internal Contro,Laser ON,Power_AD,Power_W,";
                sw.WriteLine(info);
            }
        }
    }
}
