/*
 * Window that connects to a wave board by COM port or network address, then hands the open board
 * to a waveform control. The control reads and redraws the selected waveform when the connection
 * is made and whenever its wave-number combo changes, and the board is closed when the window
 * closes.
 */
using System;
using System.IO.Ports;
using System.Windows;
using System.Windows.Controls;
using WaveBoard_Lib;

namespace RalriNia
{
    /// <summary>
    /// Window2.xaml 的交互逻辑
    /// </summary>
    public partial class Window2 : Window
    {
        WaveBoard waveBoard = new WaveBoard();

        /// <summary>
        /// Hosts the waveform control; the wave board is connected by its IP or COM port first.
        /// </summary>
        public Window2()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 连接波形板后交给波形控件
        /// </summary>
        private void btn_Connect_Click(object sender, RoutedEventArgs e)
        {
            string address = txt_Address.Text.Trim();
            // Closes any earlier connection first, so pressing Connect again starts fresh.
            waveBoard.Close();
            // The prefix test ignores case: "com3" becomes "COM3" and goes to Init_COM, and
            // anything else is treated as a network address.
            string err = address.ToUpper().StartsWith("COM") ? waveBoard.Init_COM(address) : waveBoard.Init_IP(address);
            if (err != null || !waveBoard.Test_Connect())
            {
                MessageBox.Show(err ?? (MainWindow.isEnglish ? "Connection failed" : "链接失败"));
                return;
            }
            myWaveProgram1.Init(waveBoard);
            myWaveProgram1.IsEnabled = true;
            Read_Wave();
        }

        /// <summary>
        /// 选中波形后读取该波形（控件自己的处理先记下序号）
        /// </summary>
        private void myWaveProgram1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged bubbles up from any selector inside the control, so only the
            // wave-number combo is allowed to trigger a read.
            if ((e.OriginalSource as FrameworkElement)?.Name == "combo_WaveNo")
            {
                Read_Wave();
            }
        }

        /// <summary>
        /// 从波形板读出选中的波形并刷新控件，未选波形时不读
        /// </summary>
        private void Read_Wave()
        {
            myWaveProgram1.Read();
            myWaveProgram1.Refresh();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            waveBoard.Close();
        }
    }
}
