/*
 * Loads saved settings into the controls, connects by COM or IP, and reads a file from the device
 * over TFTP. Received data comes back through gComm events into ShowLog, which fills the grid. The
 * export writes the last grid shown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows;
using NLog;

namespace G6SeriesInfoReader
{
    /// <summary>
    /// Settings from Config.ini, connect by COM or IP, read a file from the device over TFTP into
    /// the grid, export the grid to Excel.
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// The static field refers to the window built most recently.
        /// </summary>
        public static MainWindow gMain;
        public Logger logger = LogManager.GetCurrentClassLogger();
        public gCommunication gComm = new gCommunication();
        private DataTable dtLog = new DataTable();

        public MainWindow()
        {
            InitializeComponent();
            gMain = this;
            Title += DataValue.strVersion;
            // The settings are loaded before the controls are filled from DataPra.
            RWFile.GetPra();
            cbMode.ItemsSource = Enum.GetNames(typeof(gCommunication.Mode));
            // nIPCOM is used as an index into the Mode names shown in cbMode.
            cbMode.SelectedIndex = DataPra.nIPCOM;
            txtName.Text = DataPra.strIP;
            m_selectLog.cbType.SelectedIndex = DataPra.nReadType;
            // All three read events share ShowLog, and readFlashType tells them apart.
            gComm.mUpdateLog += ShowLog;
            gComm.mUpdateHighLog += ShowLog;
            gComm.mUpdateLowLog += ShowLog;
        }

        private void btnConnect_Click(object sender, RoutedEventArgs e)
        {
            // The settings are saved before connecting, so even a failed attempt keeps the entered
            // address.
            DataPra.nIPCOM = cbMode.SelectedIndex;
            DataPra.strIP = txtName.Text;
            RWFile.SavePra();
            gComm.strPort = txtPort.Text;
            string strErr = gComm.ConnectToServer((gCommunication.Mode)DataPra.nIPCOM, DataPra.strIP, gComm.strPort);
            // A null result from ConnectToServer is shown as "OK".
            txtState.Text = strErr ?? "OK";
            logger.Info("Connect " + DataPra.strIP + ": " + txtState.Text);
        }

        /// <summary>
        /// 通过TFTP读取设备上的文件，读完后由ShowLog显示
        /// </summary>
        public void ReadLog(DataPra.ReadFlashType type, string strName)
        {
            // ShowLog adds to DataValue's buffers, so they are cleared first, or the old file's
            // lines would repeat.
            DataValue.Clear();
            gComm.closeTFTP();//结束上一次读取的接收任务
            if (!gComm.ConTFTP(DataPra.strIP))
            {
                //COM方式没有IP，文件只能通过TFTP按IP读取
                txtState.Text = "Read failed: " + DataPra.strIP + " is not an IP address (files are read by TFTP over IP)";
                return;
            }
            gComm.readFlashType = type;
            // CurDateTime is set at the start of the read and later names the export file.
            gComm.CurDateTime = DateTime.Now;
            gComm.bStartSendRead = true;//设备先发文件大小
            gComm.SendTFTP(strName);
        }

        /// <summary>
        /// Raised on the TFTP receive thread: each line of the file becomes a row (date, time, text).
        /// </summary>
        private void ShowLog(DateTime time, List<byte[]> byDataT, bool bEnableFile)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("Date");
            dt.Columns.Add("Time");
            dt.Columns.Add("Log");
            if (bEnableFile)
            {
                foreach (byte[] by in byDataT)
                    DataValue.byData.AddRange(by);
                DataValue.strLOGContent = Encoding.Default.GetString(DataValue.byData.ToArray());
                // Splitting on both CR and LF with empty entries removed treats CRLF as a single
                // line break.
                DataValue.strLogData.AddRange(DataValue.strLOGContent.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries));
                foreach (string strLine in DataValue.strLogData)
                {
                    // At most three parts are made, so "A B C D" gives "A", "B" and "C D". A line
                    // with fewer parts goes wholly into the Log column.
                    string[] str = strLine.Split(' ', 3);
                    if (str.Length == 3)
                        dt.Rows.Add(str);
                    else
                        dt.Rows.Add("", "", strLine);
                }
            }
            logger.Info(gComm.readFlashType + (bEnableFile ? ": " + dt.Rows.Count + " lines" : ": " + DataValue.strLogNo));
            // The controls can only be updated on the UI thread.
            Dispatcher.Invoke(() =>
            {
                dtLog = dt;
                logDg.LogDg.ItemsSource = dtLog.DefaultView;
                txtState.Text = bEnableFile ? dt.Rows.Count + " lines" : DataValue.strLogNo;
            });
        }

        private void btnExport_Click(object sender, RoutedEventArgs e)
        {
            string strPath;
            new SaveFile().ExportDataToExcel(dtLog, gComm.readFlashType.ToString() + gComm.CurDateTime.ToString("yyyyMMddHHmmss"), out strPath);
        }
    }
}
