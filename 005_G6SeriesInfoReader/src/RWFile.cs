/*
 * Persists the DataPra connection and read settings to Config\Config.ini under the current
 * directory through the Win32 profile-string functions. SavePra writes eight keys in section Info
 * and GetPra reads the same keys back, so both must stay in step when a setting is added.
 * getString and writeString create the Config folder first if it is missing.
 */
using System;
using System.Text;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Runtime.InteropServices;

namespace G6SeriesInfoReader
{
    class RWFile
    {
        [DllImport("kernel32.dll")]
        private static extern int GetPrivateProfileString(string section, string key, string defval, System.Text.StringBuilder retval, int size, string filepath);    //返回0表示失败，非0为成功
        [DllImport("kernel32.dll")]
        private static extern int WritePrivateProfileString(string section, string key, string val, string filepath);

        /// <summary>
        /// Fixed when the class is first used, while the folder checks below read the current
        /// directory at each call.
        /// </summary>
        public static string strPath = Environment.CurrentDirectory.ToString() + "\\Config\\Config.ini";
        //********************************************************************
        public static string getString(string section, string key, string def, string filename)
        {
            // Checked on every call, so a deleted folder is recreated before the file is touched.
            if (!Directory.Exists(Environment.CurrentDirectory.ToString() + "\\Config"))//文件夹不存在
            {
                Directory.CreateDirectory(Environment.CurrentDirectory.ToString() + "\\Config");//文件夹创建
            }
            // Values longer than the 1024-character buffer come back truncated, and a missing key
            // yields def.
            StringBuilder temp = new StringBuilder(1024); //建立缓冲区，用来存取temp值
            GetPrivateProfileString(section, key, def, temp, 1024, filename);
            return temp.ToString();
        }

        //********************************************************************
        static public void writeString(string section, string key, string val, string filename)
        {
            if (!Directory.Exists(Environment.CurrentDirectory.ToString() + "\\Config"))//文件夹不存在
            {
                Directory.CreateDirectory(Environment.CurrentDirectory.ToString() + "\\Config");//文件夹创建
            }
            WritePrivateProfileString(section, key, val, filename);
        }

        public static void SavePra()
        {
            writeString("Info", "IP", DataPra.strIP, strPath);
            writeString("Info", "nIPCOM", DataPra.nIPCOM.ToString(), strPath);
            writeString("Info", "strStartTime", DataPra.strStartTime, strPath);
            writeString("Info", "strEndTime", DataPra.strEndTime, strPath);
            writeString("Info", "nReadType", DataPra.nReadType.ToString(), strPath);
            writeString("Info", "strMacType", DataPra.strMacType, strPath);
            writeString("Info", "strSN", DataPra.strSN, strPath);
            // bool.ToString writes True or False, which Convert.ToBoolean in GetPra reads back.
            writeString("Info", "bLOG", DataPra.bLOG.ToString(), strPath);
        }
        public static void GetPra()
        {
            string strT = "";
            // String settings are always overwritten and become empty when the key is missing.
            DataPra.strIP = getString("Info", "IP", "", strPath);
            strT = getString("Info", "nIPCOM", "", strPath);
            // Numeric and boolean keys are parsed only when present, so a missing key keeps the
            // current DataPra value; non-numeric text throws FormatException.
            if (strT != "")
                DataPra.nIPCOM = Convert.ToInt32(strT);

            DataPra.strStartTime = getString("Info", "strStartTime", "", strPath);
            DataPra.strEndTime = getString("Info", "strEndTime", "", strPath);
            strT = getString("Info", "nReadType", "", strPath);
            if (strT != "")
                DataPra.nReadType = Convert.ToInt32(strT);
            DataPra.strMacType = getString("Info", "strMacType", "", strPath);
            DataPra.strSN = getString("Info", "strSN", "", strPath);
            strT = getString("Info", "bLOG", "", strPath);
            if (strT != "")
                DataPra.bLOG = Convert.ToBoolean(strT);
        }
    }
}
