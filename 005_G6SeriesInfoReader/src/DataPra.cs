namespace G6SeriesInfoReader
{
    /// <summary>
    /// The settings RWFile keeps in Config\Config.ini [Info], the UI language flag and the kinds
    /// of file read over TFTP. An instance is one row of DataValue.mDgValue.
    /// </summary>
    public class DataPra
    {
        public static string strIP = "";//IP地址或串口名
        public static int nIPCOM = 0;//连接方式，gCommunication.Mode的值
        public static string strStartTime = "";//开始时间
        public static string strEndTime = "";//结束时间
        public static int nReadType = 0;//读取类型，ReadFlashType的值
        public static string strMacType = "";//机型
        public static string strSN = "";//序列号
        public static bool bLOG = false;
        public static bool bChinese = false;//界面语言是否为中文

        public enum ReadFlashType
        {
            LogFile,
            HighFrequencyFile,
            LowFrequencyFile
        }
    }
}
