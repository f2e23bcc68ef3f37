using System;
using System.Windows;
using System.Windows.Controls;

namespace G6SeriesInfoReader
{
    /// <summary>
    /// Picks the kind and name of the file to read from the device and shows the read progress.
    /// </summary>
    public partial class SelectLog : UserControl
    {
        public SelectLog()
        {
            InitializeComponent();
            cbType.ItemsSource = Enum.GetNames(typeof(DataPra.ReadFlashType));
        }

        private void cbType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            txtFile.Text = cbType.SelectedItem.ToString();
        }

        private void btnRead_Click(object sender, RoutedEventArgs e)
        {
            DataPra.nReadType = cbType.SelectedIndex;
            RWFile.SavePra();
            pbRead.Value = 0;
            MainWindow.gMain.ReadLog((DataPra.ReadFlashType)DataPra.nReadType, txtFile.Text);
        }

        /// <summary>
        /// 更新TFTP读取进度，在gCommunication的接收线程上调用
        /// </summary>
        public void UpdateTFTPReadPro(int nCount, int nMax)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                pbRead.Maximum = nMax;
                pbRead.Value = nCount;
            }));
        }
    }
}
