/*
 * Talks to a board over either a serial port or a TCP socket by sending request frames and reading
 * back whatever reply has arrived. Init_COM or Init_IP picks the transport by setting IsTcpClient,
 * and Send and Receivd route every byte array by that flag. Each public Read_ or Write_ method
 * asks baseInfo or one of the 32 waves entries to build a frame. It then passes that frame, with
 * the same object's reply parser, to Query. Query sends the frame, sleeps a fixed delay, reads
 * what is buffered, and sets connected from whether the parser returned a value. While reduceShake
 * is true, most setting writes are followed by the matching read of that setting.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace WaveBoard_Lib
{
    public class WaveBoard
    {
        /// <summary>
        /// 发送记录.
        /// </summary>
        private static List<string> data_trans = new List<string>();

        /// <summary>
        /// 默认的设备地址，ALL = 0x01.
        /// </summary>
        private static byte device_Addr = 0x01;

        /// <summary>
        /// Milliseconds Query sleeps between sending a read frame and collecting the reply. The
        /// receive methods take only bytes already buffered, so a reply arriving later than this is
        /// not seen by that query.
        /// </summary>
        private const int delay_Read = 30;
        /// <summary>
        /// Same post-send wait, used for write frames through Query_Write.
        /// </summary>
        private const int delay_Write = 30;

        /// <summary>
        /// Replaced by Init_IP, by CallBackMethod from the async state, and by ReconnectToServer.
        /// It is set to null when a TCP receive throws; the next Send_to_IP then fails inside its
        /// try, and its catch calls ReconnectToServer.
        /// </summary>
        private Socket clientScoket;

        /// <summary>
        /// Dotted IPv4 text kept from Init_IP so ReconnectToServer can reach the same host.
        /// IPAddress.Parse throws on other formats, and both callers turn that into a returned
        /// message.
        /// </summary>
        private string remoteTcpServerIP;

        /// <summary>
        /// Signalled by CallBackMethod when the async connect finishes, whether it succeeded or
        /// not. Connectttt waits on it to bound the connect time.
        /// </summary>
        private ManualResetEvent timeoutObject;

        /// <summary>
        /// Written by the connect callback on a pool thread and read by Connectttt after its wait
        /// returns.
        /// </summary>
        private bool isConn;
        #region 端口初始化
        /// <summary>
        /// 初始化串口.
        /// </summary>
        public string Init_COM(string portName)
        {
            // Set before anything can fail, so Send and Receivd take the serial path even if
            // opening the port throws.
            IsTcpClient = false;
            try
            {
                // A name without the COM prefix skips the setup, leaves the port closed and still
                // returns null. Send_to_COM later tries to open the port as then configured and
                // swallows any failure.
                if (portName.ToUpper().StartsWith("COM"))
                {
                    sp.PortName = portName;
                    sp.BaudRate = 115200;
                    sp.DataBits = 8;
                    sp.Parity = Parity.None;
                    sp.StopBits = StopBits.One;
                    // Timeouts in milliseconds bound a blocked Read or Write. The receive path
                    // reads only BytesToRead, so it normally does not block.
                    sp.ReadTimeout = 1000;
                    sp.WriteTimeout = 1000;
                    // Opening a missing or already open port throws, and the catch returns the
                    // exception text instead.
                    sp.Open();
                }
                // Null means success; callers tell success from failure by checking for a non-null
                // message.
                return null;
            }
            catch (Exception e)
            {
                return e.Message;
            }
        }

        /// <summary>
        /// 初始化网口.
        /// </summary>
        public string Init_IP(string ip)
        {
            // Marked before connecting so later traffic goes to the socket even if the connect
            // fails.
            IsTcpClient = true;
            try
            {
                remoteTcpServerIP = ip;
                // IPv4 TCP only, which matches the InterNetwork family that IPAddress.Parse of a
                // dotted address yields.
                clientScoket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                // Reset before Connectttt so a true left from an earlier connect cannot report
                // success for this attempt.
                isConn = false;
                // A new unsignalled event for each attempt, so the wait in Connectttt blocks until
                // this attempt's callback sets it.
                timeoutObject = new ManualResetEvent(false);
                // 3000 ms limit. A false result from either a timeout or a refused connect yields
                // the same timeout message.
                if (Connectttt(3000))
                {
                    return null;
                }
                return "Timeout!\n连接超时！";
            }
            catch (Exception e)
            {
                return e.Message;
            }
        }

        /// <summary>
        /// 连接超时.
        /// </summary>
        private bool Connectttt(int timeout)
        {
            // Starts a non-blocking connect to fixed port 4196. The socket is passed as async
            // state so the callback can finish the connect on it.
            clientScoket.BeginConnect(new IPEndPoint(IPAddress.Parse(remoteTcpServerIP), 4196), new AsyncCallback(CallBackMethod), clientScoket);
            // WaitOne returns false when the callback has not signalled within timeout ms. Closing
            // the socket then ends the pending attempt, and isConn is returned as it stands.
            if (!timeoutObject.WaitOne(timeout, false))
            {
                clientScoket.Close();
            }
            // Read after the wait, so it is true only if EndConnect succeeded before then. For
            // example, a connect done in 50 ms lets the callback set true and signal, so this
            // returns true.
            return isConn;
        }

        /// <summary>
        /// Completes the async connect on a pool thread and records the outcome in isConn. Its
        /// finally block signals timeoutObject on success and on failure, so Connectttt always
        /// wakes.
        /// </summary>
        private void CallBackMethod(IAsyncResult asyncresult)
        {
            try
            {
                // The socket passed to BeginConnect comes back as the async state and replaces the
                // field.
                clientScoket = asyncresult.AsyncState as Socket;
                if (clientScoket != null)
                {
                    // EndConnect throws if the connect was refused or the timeout path closed the
                    // socket; the catch then records false.
                    clientScoket.EndConnect(asyncresult);
                    isConn = true;
                }
            }
            catch (Exception)
            {
                isConn = false; // 端口被拒绝.
            }
            finally
            {
                timeoutObject.Set();
            }
        }

        /// <summary>
        /// Synchronous reconnect to the stored IP on port 4196, used by Send_to_IP after a send
        /// error. It blocks until Connect returns or throws, and returns the error text or null.
        /// </summary>
        public string ReconnectToServer()
        {
            try
            {
                clientScoket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                clientScoket.Connect(new IPEndPoint(IPAddress.Parse(remoteTcpServerIP), 4196));
                return null;
            }
            catch (Exception e)
            {
                return e.Message;
            }
        }

        #endregion

        #region 数据接收和发送

        /// <summary>
        /// Disposes both transports whichever one is in use. Each has its own try, so a failure on
        /// one still lets the other be released, and errors are discarded.
        /// </summary>
        public void Close()
        {
            try
            {
                if (sp != null)
                {
                    sp.Dispose();
                }
            }
            catch (Exception)
            {
            }
            try
            {
                if (clientScoket != null)
                {
                    clientScoket.Dispose();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 测试是否能连接成功.
        /// </summary>
        public bool Test_Connect()
        {
            try
            {
                // Performs a real work-mode query. Success is judged from the value left in
                // baseInfo.Work_Mode.data, not from the connected flag.
                Read_Work_Mode();
                // A null value gives false. A value Convert.ToInt32 cannot convert throws, and the
                // catch gives false.
                if (baseInfo.Work_Mode.data != null)
                {
                    int i = Convert.ToInt32(baseInfo.Work_Mode.data);
                    // Any non-negative number counts as a live board: 0 or 2 gives true, -1 gives
                    // false.
                    if (i >= 0)
                    {
                        return true;
                    }
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Routes by IsTcpClient, which the two Init methods set.
        /// </summary>
        private void Send(byte[] dataWrite)
        {
            if (IsTcpClient)
            {
                Send_to_IP(dataWrite);
            }
            else
            {
                Send_to_COM(dataWrite);
            }
        }

        private void Send_to_COM(byte[] dataWrite)
        {
            try
            {
                // Reopens a port found closed, for example after Close, before each write.
                if (!sp.IsOpen)
                {
                    sp.Open();
                }
                // Both buffers are emptied before writing so leftover bytes from an earlier reply
                // are not read as this query's answer.
                sp.DiscardInBuffer();
                sp.DiscardOutBuffer();
                sp.Write(dataWrite, 0, dataWrite.Length);
                // Each byte becomes two uppercase hex digits, so {0x01, 0x03} gives "0103". The
                // line is logged with a timestamp and an outgoing arrow; an empty array logs only
                // the prefix.
                if (isRecord)
                {
                    string data = null;
                    for (int i = 0; i < dataWrite.Length; i++)
                    {
                        data += dataWrite[i].ToString("X2");
                    }

                    data_trans.Add(DateTime.Now.ToString("HH:mm:ss:ffff-->>: ") + data);
                }
            }
            catch (Exception)
            {
            }
        }

        private void Send_to_IP(byte[] dataWrite)
        {
            try
            {
                // Blocking send of the whole array. On any error, including a null socket after a
                // failed receive, the catch opens a new connection, but this frame is not sent
                // again.
                clientScoket.Send(dataWrite);
                if (isRecord)
                {
                    string data = null;
                    for (int i = 0; i < dataWrite.Length; i++)
                    {
                        data += dataWrite[i].ToString("X2");
                    }

                    data_trans.Add(DateTime.Now.ToString("HH:mm:ss:ffff-->>: ") + data);
                }
            }
            catch (Exception)
            {
                try
                {
                    // The returned message is ignored, so a failed reconnect shows up only as a
                    // missing reply on the next receive.
                    ReconnectToServer();
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Routes on the same flag as Send, so a query reads from the transport it wrote to.
        /// </summary>
        private byte[] Receivd()
        {
            if (IsTcpClient)
            {
                return Receivd_from_IP();
            }
            else
            {
                return Receivd_from_COM();
            }
        }

        private byte[] Receivd_from_COM()
        {
            try
            {
                // Takes only what arrived during Query's sleep and does not wait for a full frame,
                // so a reply split across reads is seen in part. With nothing received, count is
                // zero and the array is empty.
                int count = sp.BytesToRead;
                Byte[] dataRead = new Byte[count];
                sp.Read(dataRead, 0, count);
                if (isRecord)
                {
                    string data = null;
                    for (int i = 0; i < count; i++)
                    {
                        data += dataRead[i].ToString("X2");
                    }

                    // Incoming lines use the reverse arrow so the log shows direction.
                    data_trans.Add(DateTime.Now.ToString("HH:mm:ss:ffff<<--: ") + data);
                }
                return dataRead;
            }
            catch (Exception)
            {
                // Null on a closed or failed port; Query passes this null straight to the reply
                // parser.
                return null;
            }
        }

        private byte[] Receivd_from_IP()
        {
            try
            {
                // Unlike the serial path, this returns null when the socket is not connected or
                // nothing is waiting. Parsers can therefore receive null from TCP but an empty
                // array from serial when no reply came.
                if (clientScoket.Connected)
                {
                    // Available counts bytes already received and buffered, so like the serial
                    // path this reads only what arrived during Query's sleep.
                    int count = clientScoket.Available;

                    if (count > 0)
                    {
                        byte[] dataRead = new byte[count];
                        clientScoket.Receive(dataRead);
                        if (isRecord)
                        {
                            string data = null;
                            for (int i = 0; i < count; i++)
                            {
                                data += dataRead[i].ToString("X2");
                            }

                            data_trans.Add(DateTime.Now.ToString("HH:mm:ss:ffff<<--: ") + data);
                        }
                        return dataRead;
                    }
                }
            }
            catch (Exception)
            {
                try
                {
                    // A receive error drops the socket entirely; the reconnect in Send_to_IP on
                    // the next query is what restores it.
                    clientScoket.Close();
                    clientScoket.Dispose();
                    clientScoket = null;
                }
                catch (Exception)
                {
                }
            }
            return null;
        }

        /// <summary>
        /// Reply parser contract. Query treats a null result as lost contact and either true or
        /// false as contact; Query never uses the ErrorCode out value.
        /// </summary>
        public delegate bool? Split_Frame_Return_Delegate(byte[] frame, out ErrorCode? code);

        /// <summary>
        /// Read and write frames share Query and differ only in the post-send wait, both defined as
        /// 30 ms.
        /// </summary>
        private void Query_Read(byte[] data, Split_Frame_Return_Delegate receiveFunc)
        {
            Query(data, delay_Read, receiveFunc);
        }

        private void Query_Write(byte[] data, Split_Frame_Return_Delegate receiveFunc)
        {
            Query(data, delay_Write, receiveFunc);
        }

        /// <summary>
        /// One request/response exchange under a lock on this instance, so concurrent calls on the
        /// same object run one after another and cannot interleave send and receive.
        /// </summary>
        private void Query(byte[] data, int delay, Split_Frame_Return_Delegate receiveFunc)
        {
            lock (this)
            {
                try
                {
                    // The shared log is cleared at the start of every query, so afterwards it
                    // holds only the lines written since the latest query began.
                    data_trans.Clear();
                    Send(data);
                    // Fixed sleep instead of waiting for a reply length, so the board must answer
                    // within delay ms. At 115200 baud with 8N1 framing (10 bits a byte), 30 ms
                    // allows about 345 bytes on the serial line.
                    Thread.Sleep(delay);
                    byte[] data_Read = Receivd();
                    ErrorCode? code;
                    // The parser sees whatever Receivd returned, null included, and its code
                    // output is discarded.
                    bool? isOk = receiveFunc(data_Read, out code);
                    // connected tracks only whether the parser got an answer. A null result gives
                    // false, while true or false (even a rejected write) gives true.
                    if (!isOk.HasValue)
                    {
                        connected = false;
                    }
                    else
                    {
                        connected = true;
                    }
                }
                catch (Exception)
                {
                    connected = false;
                }
            }
        }

        #endregion

        /// <summary>
        /// When true, each transport method appends a timestamped hex line to data_trans; it is
        /// initialized true.
        /// </summary>
        private bool isRecord = true;

        /// <summary>
        /// Result of the latest Query: false after a thrown exception or a null parser result. It
        /// starts false until the first exchange.
        /// </summary>
        public bool connected = false;
        /// <summary>
        /// Chooses the transport for Send and Receivd. It is set by Init_COM and Init_IP and is
        /// also public and settable.
        /// </summary>
        public bool IsTcpClient = false;

        /// <summary>
        /// Built here and again in the constructor with the same address; the constructor's
        /// instance is the one that remains.
        /// </summary>
        public BaseInfo baseInfo = new BaseInfo(device_Addr);

        /// <summary>
        /// 32 fixed slots, matching the 0..31 index checks in the wave methods; the constructor
        /// fills each one.
        /// </summary>
        public Wave[] waves = new Wave[32];

        /// <summary>
        /// PLC内存中，低字节在前.
        /// </summary>
        public static bool isRegister_LowtoHigh = true;

        /// <summary>
        /// Created with the object but left unconfigured until Init_COM. Close disposes it, and
        /// Send_to_COM opens it whenever it is found closed.
        /// </summary>
        private SerialPort sp = new SerialPort();

        /// <summary>
        /// 构造函数.
        /// </summary>
        public WaveBoard()
        {
            baseInfo = new BaseInfo(device_Addr);
            for (int i = 0; i < waves.Length; i++)
            {
                // Every wave shares device address 0x01 and gets its slot number as a UInt32, so
                // waves[5] is built with 5.
                waves[i] = new Wave(device_Addr, (UInt32)i);
            }
        }

        /// <summary>
        /// 规避读写数据时手抖的影响.
        /// </summary>
        private bool reduceShake = true;

        #region 对象属性

        /// <summary>
        /// 读机工作模式.
        /// </summary>
        public void Read_Work_Mode()
        {
            // Builds a request from baseInfo, then hands the matching parser to Query. Each read
            // method below follows this pattern with its own frame and parser.
            byte[] data = baseInfo.Create_Frame_Read_Work_Mode();
            Query_Read(data, baseInfo.Split_Frame_Return_Read_Work_Mode);
        }

        /// <summary>
        /// 读工作状态.
        /// </summary>
        public void Read_Work_State()
        {
            byte[] data = baseInfo.Create_Frame_Read_Work_State();
            Query_Read(data, baseInfo.Split_Frame_Return_Read_Work_State);
        }

        /// <summary>
        /// 读工作真实功率.
        /// </summary>
        public void Read_Real_Power()
        {
            byte[] data = baseInfo.Create_Frame_Read_Real_Power();
            Query_Read(data, baseInfo.Split_Frame_Return_Read_Real_Power);
        }

        /// <summary>
        /// 读功放版本.
        /// </summary>
        public void Read_Version()
        {
            byte[] data = baseInfo.Create_Frame_Read_Version();
            Query_Read(data, baseInfo.Split_Frame_Return_Read_Version);
        }

        /// <summary>
        /// 读选择波形序号.
        /// </summary>
        public void Read_Wave_Number()
        {
            byte[] data = baseInfo.Create_Frame_Read_Wave_Number();
            Query_Read(data, baseInfo.Split_Frame_Return_Read_Wave_Number);
        }

        /// <summary>
        /// 读输入.
        /// </summary>
        public void Read_Input_State()
        {
            byte[] data = baseInfo.Create_Frame_Read_Input_State();
            Query_Read(data, baseInfo.Split_Frame_Return_Read_Input_State);
        }

        /// <summary>
        /// 读输出.
        /// </summary>
        public void Read_Output_State()
        {
            byte[] data = baseInfo.Create_Frame_Read_Output_State();
            Query_Read(data, baseInfo.Split_Frame_Return_Read_Output_State);
        }

        /// <summary>
        /// 触发时方式.
        /// </summary>
        public void Read_Trigger_Time()
        {
            byte[] data = baseInfo.Create_Frame_Read_Trigger_Time();
            Query_Read(data, baseInfo.Split_Frame_Return_Read_Trigger_Time);
        }

        /// <summary>
        /// 读触发计数.
        /// </summary>
        public void Read_Trigger_Count()
        {
            byte[] data = baseInfo.Create_Frame_Read_Trigger_Count();
            Query_Read(data, baseInfo.Split_Frame_Return_Read_Trigger_Count);
        }

        /// <summary>
        /// 读手动时长.
        /// </summary>
        public void Read_Manual_Time()
        {
            byte[] data = baseInfo.Create_Frame_Read_Manual_Time();
            Query_Read(data, baseInfo.Split_Frame_Return_Read_Manual_Time);
        }

        /// <summary>
        /// 读机满功率.
        /// </summary>
        public void Read_Full_Power()
        {
            byte[] data = baseInfo.Create_Frame_Read_Full_Power();
            Query_Read(data, baseInfo.Split_Frame_Return_Read_Full_Power);
        }

        /// <summary>
        /// 读保持功能.
        /// </summary>
        public void Read_Power_Hold()
        {
            byte[] data = baseInfo.Create_Frame_Read_Power_Hold();
            Query_Read(data, baseInfo.Split_Frame_Return_Read_Power_Hold);
        }

        /// <summary>
        /// 读写控制方式.
        /// </summary>
        public void Read_Ctrl_Mode()
        {
            byte[] data = baseInfo.Create_Frame_Read_Ctrl_Mode();
            Query_Read(data, baseInfo.Split_Frame_Return_Read_Ctrl_Mode);
        }

        /// <summary>
        /// 读单个波形的信息.
        /// </summary>
        /// <param name="index">波形号(0~31).</param>
        public void Read_WaveInfo(int index)
        {
            // Out-of-range indexes return without any traffic, and connected keeps its previous
            // value.
            if (index < 0 || 31 < index)
            {
                return;
            }
            // Uses the wave's own builder and parser, so the reply is decoded by the same slot
            // that asked.
            byte[] data = waves[index].Create_Frame_Read_All();
            Query_Read(data, waves[index].Split_Frame_Return_Read_All);
        }

        /// <summary>
        /// 读所有波形信息.
        /// </summary>
        public void Read_WaveInfo()
        {
            // 32 separate queries, each with its own 30 ms wait, so a full refresh takes at least
            // about 0.96 s. Afterwards connected reflects only the last query.
            for (int i = 0; i < 32; i++)
            {
                Read_WaveInfo(i);
            }
        }

        #endregion

        #region 对象写入

        /// <summary>
        /// 写入工作方式为手动测试.
        /// </summary>
        public void Write_Work_Mode_ManualTest()
        {
            // Both work-mode writes share one reply parser, and neither is followed by a
            // read-back.
            byte[] data = baseInfo.Create_Frame_Write_Work_Mode_ManualTest();
            Query_Write(data, baseInfo.Split_Frame_Return_Write_Work_Mode);
        }

        /// <summary>
        /// 写入工作方式为参数保存.
        /// </summary>
        public void Write_Work_Mode_ParamSaving()
        {
            byte[] data = baseInfo.Create_Frame_Write_Work_Mode_ParamSaving();
            Query_Write(data, baseInfo.Split_Frame_Return_Write_Work_Mode);
        }

        /// <summary>
        /// 写波形序号.
        /// </summary>
        /// <param name="index">波形索引（0~31）.</param>
        public void Write_Wave_Number(int index)
        {
            // index goes straight to the builder without the 0..31 check used by the wave methods.
            byte[] data = baseInfo.Create_Frame_Write_Wave_Number(index);
            Query_Write(data, baseInfo.Split_Frame_Return_Write_Wave_Number);
            // With reduceShake on, the write is followed by a read of the same setting, which adds
            // a second query and wait. connected then reflects that read, not the write.
            if (reduceShake)
            {
                Read_Wave_Number();
            }
        }

        /// <summary>
        /// 清零触发计数.
        /// </summary>
        public void Write_Trigger_Count_Clear()
        {
            byte[] data = baseInfo.Create_Frame_Write_Trigger_Count_Clear();
            // No read-back follows the clear.
            Query_Write(data, baseInfo.Split_Frame_Return_Write_Trigger_Count);
        }

        /// <summary>
        /// 写入手动时长.
        /// </summary>
        /// <param name="time">时长（5ms~30000ms）.</param>
        public void Write_Manual_Time(int time)
        {
            // The 5 to 30000 ms range in the doc is not checked here; the value goes straight to
            // the builder.
            byte[] data = baseInfo.Create_Frame_Write_Manual_Time(time);
            Query_Write(data, baseInfo.Split_Frame_Return_Write_Manual_Time);
            if (reduceShake)
            {
                Read_Manual_Time();
            }
        }

        /// <summary>
        /// 软件复位.
        /// </summary>
        public void Write_Reset()
        {
            byte[] data = baseInfo.Create_Frame_Write_Reset();
            // No read-back follows the reset.
            Query_Write(data, baseInfo.Split_Frame_Return_Write_Reset);
        }

        /// <summary>
        /// 写入满功率.
        /// </summary>
        /// <param name="power">功率设置（20kW~120kW）.</param>
        public void Write_Full_Power(int power)
        {
            // The 20 to 120 kW range in the doc is not checked here; the value goes straight to
            // the builder.
            byte[] data = baseInfo.Create_Frame_Write_Full_Power(power);
            Query_Write(data, baseInfo.Split_Frame_Return_Write_Full_Power);
            if (reduceShake)
            {
                Read_Full_Power();
            }
        }

        /// <summary>
        /// 保持功能.
        /// </summary>
        /// <param name="index">1为保持，0为不保持.</param>
        public void Write_Power_Hold(int index)
        {
            // Only 1 and 0 send a write. Any other value skips it but still does the read-back
            // below.
            if (index == 0x01)
            {
                // The parameterless overload already reads back, so with reduceShake on this path
                // makes one write and two reads of the hold state.
                Write_Power_Hold();
            }
            else if (index == 0x00)
            {
                Write_Power_Unhold();
            }
            if (reduceShake)
            {
                Read_Power_Hold();
            }
        }

        /// <summary>
        /// 保持功能.
        /// </summary>
        /// <param name="enable">true为保持，false为不保持.</param>
        public void Write_Power_Hold(bool enable)
        {
            // Same as the int overload, except every input sends a write, then two reads follow.
            if (enable)
            {
                Write_Power_Hold();
            }
            else
            {
                Write_Power_Unhold();
            }
            if (reduceShake)
            {
                Read_Power_Hold();
            }
        }

        /// <summary>
        /// 写保持功能.
        /// </summary>
        public void Write_Power_Hold()
        {
            // Both hold directions use the same reply parser, Split_Frame_Return_Write_Power_Hold.
            byte[] data = baseInfo.Create_Frame_Write_Power_Hold();
            Query_Write(data, baseInfo.Split_Frame_Return_Write_Power_Hold);
            if (reduceShake)
            {
                Read_Power_Hold();
            }
        }

        /// <summary>
        /// 写不保持功能.
        /// </summary>
        public void Write_Power_Unhold()
        {
            byte[] data = baseInfo.Create_Frame_Write_Power_Unhold();
            Query_Write(data, baseInfo.Split_Frame_Return_Write_Power_Hold);
            if (reduceShake)
            {
                Read_Power_Hold();
            }
        }

        /// <summary>
        /// 写入控制方式.
        /// </summary>
        /// <param name="index">1==内部控制,0==外部控制.</param>
        public void Write_Ctrl_Mode_Inner(int index)
        {
            // 1 selects inner and 0 selects outer control. Other values send nothing but still
            // trigger the read-back.
            if (index == 0x01)
            {
                Write_Ctrl_Mode_Inner();
            }
            else if (index == 0x00)
            {
                Write_Ctrl_Mode_Outer();
            }
            if (reduceShake)
            {
                Read_Ctrl_Mode();
            }
        }

        /// <summary>
        /// 写入控制方式.
        /// </summary>
        /// <param name="enable">true==内部控制,false==外部控制.</param>
        public void Write_Ctrl_Mode_Inner(bool enable)
        {
            // As with the hold overloads, the called method reads back once and this one reads
            // again.
            if (enable)
            {
                Write_Ctrl_Mode_Inner();
            }
            else
            {
                Write_Ctrl_Mode_Outer();
            }
            if (reduceShake)
            {
                Read_Ctrl_Mode();
            }
        }

        /// <summary>
        /// 写入控制方式为内部控制.
        /// </summary>
        public void Write_Ctrl_Mode_Inner()
        {
            byte[] data = baseInfo.Create_Frame_Write_Ctrl_Mode_Inner();
            // Inner and outer writes share one reply parser.
            Query_Write(data, baseInfo.Split_Frame_Return_Write_Ctrl_Mode);
            if (reduceShake)
            {
                Read_Ctrl_Mode();
            }
        }

        /// <summary>
        /// 写入控制方式为外部控制.
        /// </summary>
        public void Write_Ctrl_Mode_Outer()
        {
            byte[] data = baseInfo.Create_Frame_Write_Ctrl_Mode_Outer();
            Query_Write(data, baseInfo.Split_Frame_Return_Write_Ctrl_Mode);
            if (reduceShake)
            {
                Read_Ctrl_Mode();
            }
        }

        /// <summary>
        /// 写入单个波形的基本信息.
        /// </summary>
        /// <param name="index">波形号(0~31).</param>
        /// <param name="startPower">起始功率（0~1000）.</param>
        /// <param name="freq">波形频率（10KHz~500KHz）.</param>
        /// <param name="releasing_Time">释放时长（1ms~200ms）.</param>
        /// <param name="welding_Mode">电源设置（0=焊接模式/1=切割模式）.</param>
        /// <param name="pulses_Count">本波形中脉冲数（6~10）.</param>
        /// <param name="front_Pulses_Count">在本波形中关闭脉冲数（0~本波形脉冲数）.</param>
        /// <param name="back_Pulses_Count">在本波形后关闭脉冲数（0~10）.</param>
        public void Write_Wave_Base(int index, int startPower, int freq, double releasing_Time
            , bool welding_Mode, int pulses_Count, int front_Pulses_Count, int back_Pulses_Count)
        {
            // Every wave method checks 0..31 and returns on anything else, so no frame is sent and
            // connected is unchanged.
            if (index < 0 || 31 < index)
            {
                return;
            }
            // The read-back below fetches all of this wave's information, not just the base
            // fields.
            byte[] data = waves[index].Create_Frame_Write_Base(startPower, freq, releasing_Time, welding_Mode, pulses_Count, front_Pulses_Count, back_Pulses_Count);
            Query_Write(data, waves[index].Split_Frame_Return_Write_Base);
            if (reduceShake)
            {
                Read_WaveInfo(index);
            }
        }

        /// <summary>
        /// 写入单个波形的脉冲时间.
        /// </summary>
        /// <param name="index">波形号(0~31).</param>
        /// <param name="t1">时间点1（1ms~500ms）,按照顺序来排列的.</param>
        public void Write_Wave_PointsTime(int index, double t1, double t2, double t3, double t4, double t5
            , double t6, double t7, double t8, double t9, double t10)
        {
            if (index < 0 || 31 < index)
            {
                return;
            }
            // The ten time points are passed in order; the wave builder handles their unit and
            // range.
            byte[] data = waves[index].Create_Frame_Write_PointsTime(t1, t2, t3, t4, t5
            , t6, t7, t8, t9, t10);
            Query_Write(data, waves[index].Split_Frame_Return_Write_PointsTime);
            if (reduceShake)
            {
                Read_WaveInfo(index);
            }
        }

        /// <summary>
        /// 写入单个波形的脉冲时间.
        /// </summary>
        /// <param name="index">波形号(0~31).</param>
        /// <param name="times">需要十个时间点，按照顺序来排列的.</param>
        public void Write_Wave_PointsTime(int index, double[] times)
        {
            if (index < 0 || 31 < index)
            {
                return;
            }
            // The array form stands in for the ten separate values; Create_Frame_Write_PointsTime
            // decides how other lengths are handled.
            byte[] data = waves[index].Create_Frame_Write_PointsTime(times);
            Query_Write(data, waves[index].Split_Frame_Return_Write_PointsTime);
            if (reduceShake)
            {
                Read_WaveInfo(index);
            }
        }

        /// <summary>
        /// 写入单个波形的功率值(0~1000).
        /// </summary>
        /// <param name="index">波形号(0~31).</param>
        /// <param name="p1">功率值（0~1000）.</param>
        public void Write_Wave_PointsPower(int index, int p1, int p2, int p3, int p4, int p5
            , int p6, int p7, int p8, int p9, int p10)
        {
            if (index < 0 || 31 < index)
            {
                return;
            }
            // The ten power values are passed in order to the wave builder.
            byte[] data = waves[index].Create_Frame_Write_PointsPower(p1, p2, p3, p4, p5
            , p6, p7, p8, p9, p10);
            Query_Write(data, waves[index].Split_Frame_Return_Write_PointsPower);
            if (reduceShake)
            {
                Read_WaveInfo(index);
            }
        }

        /// <summary>
        /// 写入单个波形的功率值(0~1000).
        /// </summary>
        /// <param name="index">波形号(0~31).</param>
        /// <param name="power">需要十个数的数组，分别是功率值（0~1000）.</param>
        public void Write_Wave_PointsPower(int index, int[] power)
        {
            if (index < 0 || 31 < index)
            {
                return;
            }
            // The array form is the ten-value counterpart of the overload above.
            byte[] data = waves[index].Create_Frame_Write_PointsPower(power);
            Query_Write(data, waves[index].Split_Frame_Return_Write_PointsPower);
            if (reduceShake)
            {
                Read_WaveInfo(index);
            }
        }

        /// <summary>
        /// 写入单个波形的总信息.
        /// </summary>
        public void Write_Wave_All(int index, int startPower, int freq, double releasing_Time
            , bool welding_Mode, int pulses_Count, int front_Pulses_Count, int back_Pulses_Count
            , double t1, double t2, double t3, double t4, double t5, double t6, double t7, double t8, double t9, double t10
            , int p1, int p2, int p3, int p4, int p5, int p6, int p7, int p8, int p9, int p10)
        {
            if (index < 0 || 31 < index)
            {
                return;
            }
            // Base values, times and powers go in one frame with one parser, so this is one write
            // query rather than three.
            byte[] data = waves[index].Create_Frame_Write_All(startPower, freq, releasing_Time
            , welding_Mode, pulses_Count, front_Pulses_Count, back_Pulses_Count,
            t1, t2, t3, t4, t5, t6, t7, t8, t9, t10, p1, p2, p3, p4, p5, p6, p7, p8, p9, p10);
            Query_Write(data, waves[index].Split_Frame_Return_Write_All);
            if (reduceShake)
            {
                Read_WaveInfo(index);
            }
        }

        /// <summary>
        /// 写入单个波形的总信息.
        /// </summary>
        public void Write_Wave_All(int index, int startPower, int freq, double releasing_Time
            , bool welding_Mode, int pulses_Count, int front_Pulses_Count, int back_Pulses_Count
            , double[] times, int p1, int p2, int p3, int p4, int p5, int p6, int p7, int p8, int p9, int p10)
        {
            if (index < 0 || 31 < index)
            {
                return;
            }
            // Same single-frame write, with times given as an array and powers as ten values.
            byte[] data = waves[index].Create_Frame_Write_All(startPower, freq, releasing_Time
            , welding_Mode, pulses_Count, front_Pulses_Count, back_Pulses_Count,
            times, p1, p2, p3, p4, p5, p6, p7, p8, p9, p10);
            Query_Write(data, waves[index].Split_Frame_Return_Write_All);
            if (reduceShake)
            {
                Read_WaveInfo(index);
            }
        }

        /// <summary>
        /// 写入单个波形的总信息.
        /// </summary>
        public void Write_Wave_All(int index, int startPower, int freq, double releasing_Time
            , bool welding_Mode, int pulses_Count, int front_Pulses_Count, int back_Pulses_Count
            , double t1, double t2, double t3, double t4, double t5, double t6, double t7, double t8, double t9, double t10
            , int[] power)
        {
            if (index < 0 || 31 < index)
            {
                return;
            }
            // Same single-frame write, with ten separate times and powers given as an array.
            byte[] data = waves[index].Create_Frame_Write_All(startPower, freq, releasing_Time
            , welding_Mode, pulses_Count, front_Pulses_Count, back_Pulses_Count,
            t1, t2, t3, t4, t5, t6, t7, t8, t9, t10, power);
            Query_Write(data, waves[index].Split_Frame_Return_Write_All);
            if (reduceShake)
            {
                Read_WaveInfo(index);
            }
        }

        /// <summary>
        /// 写入单个波形的总信息.
        /// </summary>
        public void Write_Wave_All(int index, int startPower, int freq, double releasing_Time
            , bool welding_Mode, int pulses_Count, int front_Pulses_Count, int back_Pulses_Count
            , double[] times, int[] power)
        {
            if (index < 0 || 31 < index)
            {
                return;
            }
            // Same single-frame write with both times and powers as arrays, followed by one full
            // read-back of the wave.
            byte[] data = waves[index].Create_Frame_Write_All(startPower, freq, releasing_Time
            , welding_Mode, pulses_Count, front_Pulses_Count, back_Pulses_Count,
            times, power);
            Query_Write(data, waves[index].Split_Frame_Return_Write_All);
            if (reduceShake)
            {
                Read_WaveInfo(index);
            }
        }
        #endregion
    }
}
