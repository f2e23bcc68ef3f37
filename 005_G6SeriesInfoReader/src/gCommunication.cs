/*
 * Hides whether the device link is a serial port or a TCP socket behind one Send/ReceiveMessage
 * pair, and separately reads files from the device over TFTP on UDP. ConnectToServer must run
 * first: it sets mode, which every later Send and ReceiveMessage branches on, and it wires the
 * transport callbacks to this class's own events. For TFTP, ConTFTP opens the UDP client, the
 * caller sets readFlashType and CurDateTime, and SendTFTP issues a read request and starts a
 * background loop. That loop acknowledges packets, appends payloads to the shared
 * DataValue.byLogData and raises the event chosen by readFlashType when the last packet arrives.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Threading.Tasks;
using System.IO.Ports;

using System.Net;
using System.Net.Sockets;
using static G6SeriesInfoReader.DataValue;

namespace G6SeriesInfoReader
{
    public class gCommunication
    {
        public SocketClass socket;
        public SerialClass serial;
        /// <summary>
        /// Null until ConnectToServer runs; while it is null, Send does nothing and ReceiveMessage
        /// returns null.
        /// </summary>
        private Mode? mode = null;
        public enum Mode
        {
            COM,
            IP
        }
        //-------------------------------------------------------
        //this part is part for client; send message to opposite side
        public string strPort;//端口号
        /// <summary>
        /// The strPort parameter hides the field of the same name, so this method leaves the field
        /// unchanged, and Send later passes the field to ReconnectToServer.
        /// </summary>
        public string ConnectToServer(Mode setMode, string name, string strPort)
        {
            try
            {
                string strReturn = "";
                mode = setMode;
                if (mode == Mode.COM)
                {
                    // The serial object is reused across calls, so its callbacks are hooked only
                    // when it is first created.
                    if (serial == null)
                    {
                        serial = new SerialClass();
                        serial.CallBack_Receive += Record_Receive;
                        serial.CallBack_Send += Record_Send;
                    }
                    strReturn = serial.Open(name);
                    SocketClass.nProgress = 50;
                }
                else if (mode == Mode.IP)
                {
                    // Each IP connect builds a fresh SocketClass, and its callbacks are hooked
                    // after its ConnectToServer returns.
                    socket = new SocketClass();
                    strReturn = socket.ConnectToServer(name, strPort);
                    socket.CallBack_Receive += Record_Receive;
                    socket.CallBack_Send += Record_Send;

                }
                return strReturn;


            }
            catch (Exception ex)
            {
                // A failure comes back as the exception text, through the same string as the
                // normal status, rather than being thrown.
                return ex.Message;
            }
        }

        //--------------------------------------------------------------------------------------------
        //send事件
        public event dDataFlow CallBack_Send;
        //receive
        public event dDataFlow CallBack_Receive;
        private void Record_Receive(DateTime dt, byte[] data)
        {
            // Forwards transport data to subscribers of this class; with none attached the data
            // goes nowhere.
            if (CallBack_Receive != null)
                CallBack_Receive(dt, data);
        }
        private void Record_Send(DateTime dt, byte[] data)
        {
            if (CallBack_Send != null)
                CallBack_Send(dt, data);
        }
        public delegate void dDataFlow(DateTime dt, byte[] data);

        //--------------------------------------------
        //Send 发送命令
        public void Send(byte[] data)
        {
            try
            {
                bool bSendSucess = false;
                if (mode == Mode.COM)
                {
                    if (serial != null)
                    {
                        if (serial.Send(data))
                        {
                            bSendSucess = true;
                        }
                    }
                }
                else if (mode == Mode.IP)
                {
                    if (socket != null)
                    {
                        // On TCP, a failed send or a socket found disconnected leads to one
                        // reconnect and one retry of the same data.
                        if (socket.clientScoket != null)
                        {
                            if (socket.clientScoket.Connected)
                            {
                                if (socket.Send(data))
                                {
                                    bSendSucess = true;
                                }
                                else
                                {
                                    if (MainWindow.gMain != null)
                                    {
                                        MainWindow.gMain.logger.Info("连接异常，正在尝试重连！-----------");
                                    }
                                    socket.ReconnectToServer(strPort);
                                    if (socket.Send(data))
                                    {
                                        bSendSucess = true;
                                    }
                                }
                            }
                            else
                            {
                                if (MainWindow.gMain != null)
                                {
                                    MainWindow.gMain.logger.Info("连接异常，正在尝试重连！-----------");
                                }
                                socket.ReconnectToServer(strPort);
                                if (socket.Send(data))
                                {
                                    bSendSucess = true;
                                }
                            }
                        }
                    }
                }
                if (!bSendSucess)
                {
                }

            }
            catch (Exception ex)
            {
                // The exception text is shown in English unless DataPra.bChinese is set.
                if (!DataPra.bChinese)
                {
                    MessageBox.Show("Upgrade failed!\n\ndetails:\n" + ex.Message);
                }
                else
                {
                    MessageBox.Show("发送失败！\n\n详细信息：\n" + ex.Message);
                }

            }
        }

        //Receive 接收命令
        public Byte[] ReceiveMessage()
        {
            // Returns null when no mode is set, the serial port is closed or the socket is not
            // connected, so callers must check for null.
            if (mode == Mode.COM)
            {
                if (serial != null)
                {
                    if (serial.sp.IsOpen)
                        return serial.Receive();
                }
            }
            else if (mode == Mode.IP)
            {
                if (socket != null)
                {
                    if (socket.clientScoket.Connected)
                        return socket.ReceiveMessage();
                }
            }
            return null;
        }


        /// <summary>
        /// The three update events share one signature; bEnableFile is true when the transfer ended
        /// with a data packet and false when it ended with a TFTP error packet.
        /// </summary>
        public delegate void UpdateLog(DateTime time, List<byte[]> byDataT, bool bEnableFile);
        public event UpdateLog mUpdateLog;
        public delegate void UpdateHighLog(DateTime time, List<byte[]> byDataT, bool bEnableFile);
        public event UpdateHighLog mUpdateHighLog;
        public delegate void UpdateLowLog(DateTime time, List<byte[]> byDataT, bool bEnableFile);
        public event UpdateLowLog mUpdateLowLog;

        UdpClient udpClient = null;
        /// <summary>
        /// 69 is the well-known TFTP port. Connect fixes the default target for Send, and
        /// remotelpEnd is the endpoint Receive fills in; failures are logged and reported as false.
        /// </summary>
        public bool ConTFTP(string strIP, int nPort = 69)
        {
            try
            {
                udpClient = new UdpClient();
                udpClient.Connect(strIP, nPort);
                remo = IPAddress.Parse(strIP);
                remotelpEnd = new IPEndPoint(remo, nPort);
                return true;
            }
            catch (Exception ex)
            {
                MainWindow.gMain.logger.Info(ex.Message);
                return false;
            }
        }
        public bool bTFTPRecev = false;
        /// <summary>
        /// Set by the caller before SendTFTP so the first packet is read as a size header instead
        /// of log data.
        /// </summary>
        public bool bStartSendRead = false;
        /// <summary>
        /// Expected number of data packets, derived from the size header and used for the progress
        /// display.
        /// </summary>
        public int nMaxPack = 0;
        public void SendTFTP(string strName)
        {
            // Builds a TFTP read request: opcode 1 in two bytes, the file name, a 0 byte, the mode
            // octet, then a 0 byte. For a.log the array is 5+4+5 = 14 bytes: 00 01, a.log, 00,
            // octet, 00.
            byte[] strByte = Encoding.Default.GetBytes(strName);
            byte[] bS = Encoding.Default.GetBytes("octet");

            byte[] sendBytes = new byte[strByte.Length + 4 + bS.Length];
            sendBytes[1] = 0x01;
            sendBytes[0] = 0x00;
            Array.Copy(strByte, 0, sendBytes, 2, strByte.Length);
            sendBytes[strByte.Length + 2] = 0x00;
            Array.Copy(bS, 0, sendBytes, strByte.Length + 3, bS.Length);
            sendBytes[sendBytes.Length - 1] = 0x00;
            udpClient.Send(sendBytes, sendBytes.Length);

            TaskTFTP();
        }
        IPAddress remo;
        IPEndPoint remotelpEnd;
        public void TaskTFTP()
        {
            // Runs on a thread-pool thread; Receive blocks until a packet arrives, and the loop
            // keeps waiting after a transfer completes.
            Task task = Task.Run(async () =>
            {
                while (true)
                {
                    if (udpClient != null)
                    {
                        if (udpClient.Client != null)
                        {
                            var recData = udpClient.Receive(ref remotelpEnd);
                            // Packets shorter than the 4-byte header (opcode and block number) are
                            // skipped without an acknowledgement.
                            if (recData == null || recData.Length < 4)
                                continue;
                            byte[] byteD = new byte[recData.Length - 4];
                            Array.Copy(recData, 4, byteD, 0, byteD.Length);

                            // The ACK is opcode 4, with byte 0 left at 0, and it echoes the
                            // received block number in bytes 2 and 3.
                            byte[] Send4BytrsAck = new byte[4];
                            Send4BytrsAck[1] = 0x04;
                            Send4BytrsAck[2] = recData[2];
                            Send4BytrsAck[3] = recData[3];
                            // Only the low opcode byte is checked; 5 marks a TFTP error packet,
                            // whose payload still goes into byLogData but which gets no ACK or
                            // progress update.
                            if (bStartSendRead && recData[1] != 0x05)
                            {
                                bStartSendRead = false;
                                // Bytes 4 to 6 are read as a little-endian 24-bit total size, and
                                // the packet count is size/512+1, so 1500 bytes gives 2+1 = 3;
                                // with 6 bytes or fewer the previous nMaxPack is divided instead.
                                if (recData.Length > 6)
                                    nMaxPack = recData[4] + (recData[5] << 8) + (recData[6] << 16);
                                nMaxPack = nMaxPack / 512+1;
                            }
                            else
                                DataValue.byLogData.Add(byteD);
                            // Progress compares the number of stored payloads with nMaxPack, and
                            // the call runs on the background thread.
                            if (recData[1] != 0x05)
                                MainWindow.gMain.m_selectLog.UpdateTFTPReadPro(DataValue.byLogData.Count, nMaxPack);
                            if (recData[1] != 0x05)
                                udpClient.Send(Send4BytrsAck, Send4BytrsAck.Length);
                            
                            
                            // A packet under 516 bytes (4 header plus 512 data) is the last block
                            // of a TFTP transfer, and an error packet of that size also ends it
                            // here.
                            if (recData.Length < 516)
                            {
                                // readFlashType picks which event receives the accumulated
                                // byLogData; any other value raises nothing.
                                switch (readFlashType)
                                {
                                    case DataPra.ReadFlashType.LogFile:
                                        if (recData[1] != 0x05)
                                            mUpdateLog(CurDateTime, DataValue.byLogData, true);
                                        else
                                            mUpdateLog(CurDateTime, DataValue.byLogData, false);
                                        break;
                                    case DataPra.ReadFlashType.HighFrequencyFile:
                                        if (recData[1] != 0x05)
                                            mUpdateHighLog(CurDateTime, DataValue.byLogData, true);
                                        else
                                            mUpdateHighLog(CurDateTime, DataValue.byLogData, false);
                                        break;
                                    case DataPra.ReadFlashType.LowFrequencyFile:
                                        if (recData[1] != 0x05)
                                            mUpdateLowLog(CurDateTime, DataValue.byLogData, true);
                                        else
                                            mUpdateLowLog(CurDateTime, DataValue.byLogData, false);
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                    }
                }

            });
        }
        public void closeTFTP()
        {
            if (udpClient != null)
            {
                // A Receive still blocked in the TaskTFTP loop then throws, which ends that task.
                udpClient.Close();
            }
        }

        /// <summary>
        /// Set before SendTFTP; it is read only when the final packet arrives.
        /// </summary>
        public DataPra.ReadFlashType readFlashType;
        /// <summary>
        /// Passed unchanged to the update event as the transfer's timestamp.
        /// </summary>
        public DateTime CurDateTime;
    }

}
