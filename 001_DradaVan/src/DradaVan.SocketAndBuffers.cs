/*
 * Manages a TCP client connection to a remote device and stops a TCP server's users and listener,
 * and also declares plain data holders for wave records, module readings and alarm state.
 * ConnectToServer opens an IPv4 socket and starts an asynchronous connect. It blocks up to three
 * seconds on timeoutObject until CallBackMethod reports the outcome through isConn. On success it
 * starts a polling thread that feeds every received chunk into list_pkgBreaker[0]. Stop_Socket and
 * ReconnectToServer end that thread by closing and clearing the shared clientScoket field, so it
 * must not be replaced while the thread runs. WAVE, buf_Module and AlarmTimes hold no logic;
 * callers fill and read their members.
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.IO;
using System.Net.Sockets;
using System.Net;
using System.Threading;

namespace DradaVan
{
    public partial class DradaVan
    {
        /// <summary>
        /// Forwards the text to CallBack_TCP_Log only when a handler is attached; with none it is
        /// dropped, so callers can log without checking first.
        /// </summary>
        private void AddTcpLog(string str)
        {
            if (CallBack_TCP_Log != null)  { CallBack_TCP_Log(str); }
        }          

        /// <summary>
        /// TCP_Stop Service
        /// </summary>
        public void Stop_TCP()
        {
            AddTcpLog("开始停止服务，并依次使用户退出！");
            // isExit is raised before any user is removed, so it already reads true while
            // RemoveUser runs for each one.
            isExit = true;
            if (userList != null)
            {
                if (userList.Count > 0)
                {
                    // Walks userList from the last index down to 0, so removing an entry inside
                    // RemoveUser does not shift the indices still to visit; with three users it
                    // visits 2, 1, then 0.
                    for (int i = userList.Count - 1; i >= 0; i--)
                    {
                        RemoveUser(userList[i]);
                    }
                }
            }
            // The listener is stopped only after the user loop; a null listener, as when the
            // server was never started, is skipped.
            if (myListener != null)
            {
                myListener.Stop();
            }
        }        
        /// <summary>
        /// Stop Socket
        /// </summary>
        public void Stop_Socket()
        {
            // Any exception while ending the thread or closing the socket is swallowed, so
            // Stop_Socket returns normally even when the socket is already closed.
            try
            {
                if(thread_Client != null)
                {
                    // End_Thread_Client closes the socket and clears clientScoket itself, so when
                    // a thread existed the next block finds null and does nothing; that block only
                    // acts when no receive thread was started.
                    End_Thread_Client();
                    thread_Client = null;
                }
                if (clientScoket != null)
                {
                    clientScoket.Close();
                    clientScoket.Dispose();
                    clientScoket = null;
                }
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Connect Remote Server
        /// </summary>
        public string ConnectToServer(string ip)
        {
            // IsTcpClient is set before the attempt and stays true even if the connect times out
            // or throws.
            IsTcpClient = true;
            try
            {
                // The address is stored before connecting so ReconnectToServer can reuse it; a
                // malformed address is still stored.
                remoteTcpServerIP = ip;
                clientScoket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                // isConn and timeoutObject are fresh for each attempt: CallBackMethod sets them
                // for this connect and Connectttt reads them, so a leftover signal from an earlier
                // attempt cannot end the wait early.
                isConn = false;
                timeoutObject = new ManualResetEvent(false);
                // Waits at most 3000 ms. The method returns null on success and a text on failure,
                // so callers test for null rather than catch exceptions.
                if(Connectttt(3000))
                {

                    // The receive thread starts only after the connect succeeded and reads
                    // whatever socket clientScoket holds at that moment.
                    thread_Client = new Thread(ReceiveMessage);//开启一个线程监听接收到的消息
                    thread_Client.Start();
                    Closing = false;
                    // A new breaker is built with a null argument, its PkgOut event wired to
                    // Receive, and appended to list_pkgBreaker; ReceiveMessage always feeds
                    // element 0 of that list.
                    packageBreaker breaker = new packageBreaker(null);
                    breaker.PkgOut += Receive; 
                    list_pkgBreaker.Add(breaker);
                    return null;
                }
                else
                {
                    // Returned when Connectttt reports no connection, whether the wait ran out or
                    // the connect failed.
                    return "Timeout!\n连接超时！";
                }

            }
            catch (Exception ex)
            {
                // Any exception is turned into its message. This includes the FormatException that
                // IPAddress.Parse throws inside Connectttt for a malformed address, and
                // ArgumentNullException for a null one.
                return ex.Message;
            }
        }

        /// <summary>
        /// Starts an asynchronous connect to port 4196 at remoteTcpServerIP and blocks the calling
        /// thread on timeoutObject for up to timeout milliseconds. If the wait runs out, closing
        /// the socket makes the pending connect finish with an error. CallBackMethod then leaves
        /// isConn false. The result is isConn as read when the wait ends.
        /// </summary>
        private bool Connectttt(int timeout)
        {
            clientScoket.BeginConnect(new IPEndPoint(IPAddress.Parse(remoteTcpServerIP), 4196), new AsyncCallback(CallBackMethod), clientScoket);
            // WaitOne returns false only when the time elapsed without timeoutObject being set.
            if (timeoutObject.WaitOne(timeout, false) == false)
            {
                //如果超时后此线程依然还未收到通知，则关闭套接字
                clientScoket.Close();
            }
            return isConn;
        }

        /// <summary>
        /// Call Back Method
        /// </summary>
        /// <param name="asyncresult"></param>
        private void CallBackMethod(IAsyncResult asyncresult)
        {
            try
            {
                // The state object is the socket passed to BeginConnect, so this stores the same
                // instance back into the field; a null cast skips EndConnect, leaving isConn
                // false.
                clientScoket = asyncresult.AsyncState as Socket;
                if (clientScoket != null)
                {
                    // EndConnect throws when the remote end refused, the host was unreachable, or
                    // Connectttt closed the socket on timeout; the catch then records failure.
                    clientScoket.EndConnect(asyncresult);//结束异步连接
                    isConn = true;
                }
            }
            catch (Exception ex)
            {
                isConn = false;
            }
            finally
            {
                // Setting the event in finally wakes Connectttt on success and on failure alike,
                // so it never waits the full timeout after a quick failure.
                timeoutObject.Set();//将此线程的状态设定为收到通知状态, 这样Connect中阻塞的线程得以继续执行
            }
        }

        /// <summary>
        /// Reconnect Remote Server
        /// </summary>
        public string ReconnectToServer()
        {
            // Teardown errors are ignored; the method always goes on to connect again with the
            // address from the last ConnectToServer call and returns that call's null-or-message
            // result. If no address was ever stored, the connect fails with a returned message.
            try
            {
                // The receive thread is stopped before a new socket is made so it does not
                // poll the new one.
                if(thread_Client != null) 
                {
                    End_Thread_Client();
                    thread_Client = null;
                }
                if (clientScoket != null)
                {
                    clientScoket.Close();
                    clientScoket.Dispose();
                    clientScoket = null;
                }
            }
            catch (Exception ex)
            {

            }
            return ConnectToServer(remoteTcpServerIP);
        }
        /// <summary>
        /// 结束接收线程：关闭并清空 clientScoket 后 ReceiveMessage 抛出异常而退出（.NET 10 不支持 Thread.Abort）
        /// </summary>
        private void End_Thread_Client()
        {
            // The field is copied and cleared before Close. ReceiveMessage's next read of
            // clientScoket then throws NullReferenceException and leaves its loop, and a Receive
            // already in progress on the closed socket fails as well.
            Socket s = clientScoket;
            clientScoket = null;
            if (s != null)
                s.Close();
            // Join is skipped when the receive thread itself calls this, because a thread cannot
            // wait for its own end. Otherwise the caller waits at most 1000 ms and returns even if
            // the thread is still running.
            if (Thread.CurrentThread != thread_Client)
                thread_Client.Join(1000);
        }
        /// <summary>
        /// Receive Message
        /// </summary>
        private void ReceiveMessage()
        {
            // Holds the socket this thread started with, so cleanup closes that instance even
            // after the field has been cleared or pointed at a new socket.
            Socket sock = clientScoket;
            try
            {

                // Polls the socket with no blocking read. The loop has no exit of its own; it ends
                // when an exception is thrown, for example when Stop_Socket or ReconnectToServer
                // closes and clears clientScoket, or when a socket call fails.
                while (true)
                {

                    // When the socket reports not connected, nothing is read and the loop goes
                    // straight round again.
                    if (clientScoket.Connected)
                    {
                        // Available counts bytes already received and waiting, so a buffer of
                        // exactly that size lets Receive return without blocking for more.
                        int avi = clientScoket.Available;
                        if (avi > 0)
                        {
                            // Records the latest read as text: local time, a tab, then the byte
                            // count; a 64-byte read ends with a tab followed by "64 bytes".
                            last_TimeStr_Receive_Unchecked = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "\t" + avi.ToString() + " bytes";

                            byte[] buf = new byte[avi];
                            clientScoket.Receive(buf);
                            // Chunks are handed over in arrival order with no framing here. If
                            // list_pkgBreaker is empty, the indexer throws
                            // ArgumentOutOfRangeException and the thread ends through the catch
                            // below.
                            list_pkgBreaker[0].dataInport(buf);
                            // miss_Times counts consecutive reads that NullArray flags, and any
                            // other read resets it; flagged, flagged, unflagged gives 1, 2, 0.
                            if (NullArray(buf)) { list_pkgBreaker[0].miss_Times++; }
                            else { list_pkgBreaker[0].miss_Times = 0; }
                        }
                        else
                        {
                            // Sleeping 1 ms when no bytes are waiting keeps the connected loop
                            // from running the processor at full speed.
                            Thread.Sleep(1);
                        }
                    }

                }
            }
            catch (Exception ex)
            {

                // On any failure this thread's socket is closed and the field set to null if it
                // still refers to that socket. Later calls to
                // Send_To_Socket then throw NullReferenceException until a reconnect is made.
                try
                {
                    // A null sock, meaning the field was already cleared before the thread began,
                    // skips cleanup entirely.
                    if (sock != null)
                    {
                        sock.Close();
                        sock.Dispose();
                        // The identity check leaves alone a socket that a newer ConnectToServer
                        // already installed.
                        if (clientScoket == sock) { clientScoket = null; }
                    }
                }
                catch (Exception exx)
                {

                }
            }

        }       
        /// <summary>
        /// Send To Client
        /// </summary>
        /// <param name="data"></param>
        public void Send_To_Socket(byte[] data)
        {
            // Unlike connect errors, which ConnectToServer turns into strings, any exception from
            // Send reaches the caller.
            clientScoket.Send(data);
        }

        /// <summary>
        /// Holds a route byte, a ushort waveNo and a payload; the constructor stores the array
        /// reference it is given, so later changes to that array show through.
        /// </summary>
        public class WAVE
        {
            public byte route;
            public ushort waveNo;
            public byte[] data;
            public WAVE() { }
            public WAVE(byte route, ushort waveNo, byte[] data)
            {
                this.route = route;
                this.waveNo = waveNo;
                this.data = data;
            }
        }
        /// <summary>
        /// Nearly every member is nullable and starts null, so a consumer can tell a value never
        /// assigned from one set to zero or false. The exceptions are the four non-nullable
        /// Enable_* flags, which start false, and isEnable_Smart_Alarm_Red, which starts true. The
        /// fixed-length arrays and alarmSummary are also exceptions.
        /// </summary>
        public class buf_Module
        {
            /// <summary>
            /// SN, Fwd_Ref1 to Fwd_Ref5 and the PD gain members are auto-properties while the rest
            /// are fields, so reflection through GetProperties or property-based binding sees only
            /// those.
            /// </summary>
            public string SN { get; set; } = null;
            public Boolean? Lease_Mode_Enable = null;
            public string Agent_User_Account_Day = null;
            public string Agent_User_Password_Day = null;
            public Boolean? Agent_User_Enable_Day = null;
            public Boolean Enable_Manufacturer_User_Account = false;
            public Boolean Enable_Manufacturer_User_Password = false;
            public Boolean Enable_Agent_User_Account = false;
            public Boolean Enable_Agent_User_Password = false;
            public Boolean? Manufacturer_User_Account = null;
            public Boolean? Manufacturer_User_Password = null; 
            public Boolean? Agent_User_Account = null;
            public Boolean? Agent_User_Password = null;
            public Boolean? Enable_BaseInfo = null;
            public ModuleEnum? Module_ID = null;
            public string PN = null;
            public string SN_Old = null;
            public Byte[] SN_Array = null;
            public DateTime? Production_Date = null;
            public DateTime? Machine_Date = null;
            public DateTime? Machine_Time = null;
            public DateTime? Expiry_Time = null;
            public DateTime? Run_Time_ThisTime = null;
            public uint? Run_Time_ThisTime_Seconds = null;
            public uint? Output_Time_ThisTime_Seconds = null;
            public uint? Run_Time_Total_Seconds = null;
            public uint? Output_Time_Total_Seconds = null;
            public Boolean? Flag_Encryption = null;
            public Boolean? First_Leave_Factory_Lock = null;
            public int? times_Multiple_Instructions = null;
            public Boolean? Enable_Multiple_Instructions = null;
            public List<WAVE> list_Wave = null;
            public double? WaterTemp_Thr = null;
            public double? WaterTemp_Thr2 = null;
            public int? Power_Calibration_Coefficient = null;
            public int? Power_Calibration_Range = null;
            public Boolean? Power_Calibration_Enable = null;
            /// <summary>
            /// Starts true rather than null, so it reads as enabled before any value is assigned.
            /// </summary>
            public Boolean? isEnable_Smart_Alarm_Red = true;
            public int? Regular_Maintenance_Interval = null;
            public Boolean? Regular_Maintenance_Flag = null;
            public int? Pump_Brand = null;
            /// <summary>
            /// The array always exists with 8 slots whose elements start null; an index outside 0
            /// to 7 throws IndexOutOfRangeException.
            /// </summary>
            public double?[] PDs_Volt = new double?[8];
            public double? Pump_Idle_Current = null;
            /// <summary>
            /// Both arrays hold 12 elements starting null; the class does not keep them the same
            /// length if either is reassigned.
            /// </summary>
            public double?[] Mod_TLD_Max = new double?[12];
            public double?[] Mod_ILD_Max = new double?[12];
            public double? Bwd_no_load_Volt = null;
            public double? Bwd_Ref = null;
            public double? Red_Ref = null;
            public double? Curr_Ref = null;
            public double? Curr_Ref_PA = null;
            public double? Fwd_Ref1 { get; set; } = null;
            public double? Fwd_Ref2 { get; set; } = null;
            public double? Fwd_Ref3 { get; set; } = null;
            public double? Fwd_Ref4 { get; set; } = null;
            public double? Fwd_Ref5 { get; set; } = null;
            public double? _10Percent_Ref = null;
            public double? Water_Thr = null;
            public double? QBHT_Thr = null;
            public double? WBT_Thr = null;
            public double? OWBT_Thr = null;
            public double? EWBT_Thr = null;
            public double? OMT_Thr = null;
            public double? OMH_Thr = null;
            public double? PumpI_Thr = null;
            public double? PumpT_Thr = null;
            public double? BoxT_Thr = null;
            public double? BoxH_Thr = null;
            public double? CPST_Thr = null;
            public double? CombinerT_Thr = null;
            public double? Thr_LowTemp = null;
            public double? FPGA_Risk_Value_Burning_Fiber = null;
            public double? FPGA_Risk_Value_PD_SD1_Open = null;
            public double? FPGA_Risk_Value_PD_SD1_Close = null;
            public double? FPGA_Risk_Value_PD1_Open = null;
            public double? FPGA_Risk_Value_PD1_Close = null;
            public double? FPGA_Risk_Value_PD2_Open = null;
            public double? FPGA_Risk_Value_PD2_Close = null;
            public double? FPGA_Risk_Value_Bwd = null;
            public double? FPGA_Risk_Value_Bwd_Strong = null;
            public double? FPGA_Ratio_Power_Attenuation = null;
            public double? FPGA_Pwd_PD_Volt = null;
            public double? FPGA_Thr_Condensation_Time = null;
            public double? FPGA_Thr_OMH_Slope = null;
            public double? FPGA_Thr_EMH_Slope = null;
            public double? MB_Thr_Condensation_Time = null;
            public double? MB_Thr_Humi_Slope = null;
            public Boolean? MO_DAC_Enable = null;
            public double? FPGA_S_External_Control_Power_Correction = null;
            public double? FPGA_S_Current_Beforehand_1 = null;
            public double? FPGA_S_Current_Beforehand_2 = null;
            public double? FPGA_S_Current_Beforehand_TIM = null;
            public double? Light_Leak_RefVolt = null;
            public double? Light_Leak_Time = null;
            public Boolean? Light_Leak_Alarm_Enable = null;
            public byte? Source_Open_Delay = null;
            public byte? Source_Close_Delay = null;
            public byte? PowerPD_Gain { get; set; } = null;
            public byte? PD1_Gain { get; set; } = null;
            public byte? PD2_Gain { get; set; } = null;
            public byte? PD3_Gain { get; set; } = null;
            public byte? PD4_Gain { get; set; } = null;
            public byte? PD5_Gain { get; set; } = null;
            public byte? PD6_Gain { get; set; } = null;
            public byte? PD7_Gain { get; set; } = null;
            public byte? PD8_Gain { get; set; } = null;
            /// <summary>
            /// Holds 10 elements starting null, separate from the nine single PD gain properties
            /// above.
            /// </summary>
            public byte?[] PDs_Gain_MB = new byte?[10];
            public Boolean? BoxT_Alarm_Enable = null;
            public Boolean? BoxH_Alarm_Enable = null;
            public Boolean? QBH_Install_Alarm_Enable = null;
            public Boolean? QBH_Temp_Alarm_Enable = null;
            public Boolean? Bwd_Alarm_Enable = null;
            public int? Bwd_Alarm_Delay = null;
            public byte? Lock_Hour_QBHT = null;
            public byte? Lock_Count_QBHT = null;
            public byte? Lock_Hour_Bwd = null;
            public byte? Lock_Count_Fwd = null;
            public byte? Lock_Count_Bwd = null;
            public Boolean? Dehumidifier_Working = null;
            public byte? EX_Pwr_Display_Calibration = null;
            public byte? Pwr_Calibration_Outer = null;
            public byte? Pwr_Calibration_Inter = null;
            public int? Pwr_Calibration_MO = null;
            public int? Pwr_Calibration_PA = null;
            public byte? Pout_MO = null;
            public byte? Pout_MO_1080nm = null;
            public byte? Pout_MO_915nm = null;
            public byte? PD1_Open_Delay = null;
            public byte? PD1_Close_Delay = null;
            public byte? PD3_Open_Delay = null;
            public byte? PD3_Close_Delay = null;
            public long? Pump_Switch = null;
            public long? Mod_Switch = null;
            public byte? Pout = null;
            public byte? Pout_915nm = null;
            public int? Freq = null;
            public int? PWM = null;
            public Boolean? Enable = null;
            public Boolean? StartKey = null;
            public Boolean? _915nm_Switch = null;
            public Boolean? Power_Closed_Loop_Enable = null;
            public double? Line_K = null;
            public double? Line_B = null;
            public float? Curve_A = null;
            public float? Curve_B = null;
            public float? Curve_C = null;
            public int? Power_AD = null;
            public double? Power_PD = null;
            public int? Power_W = null;
            public Boolean? Power_W_MCU = null;        
            public double? MB_Temp = null;
            public double? MB_Humi = null;
            public double? MB_CombinerT1 = null;
            public double? MB_CombinerT2 = null;
            public double? CombinerT = null;
            public double? WBT_Inlet = null;
            public double? WBT_Outlet = null;
            public double? SeedWBT_Inlet = null;
            public double? SeedWBT_Outlet = null;
            public double? WBT_First = null;
            public double? WBT_Second = null;
            public double? PumpT_Second = null;
            public double? PumpT2_Second = null;
            public double? CPST1 = null;
            public double? CPST2 = null;
            public double? QBHT = null;
            public double? EWBT = null;
            public double? OWBT = null;
            public double? OMT = null;
            public double? OMH = null;
            public double? BoxT = null;
            public double? BoxH = null;
            public double? Water_Flow = null;
            public double? Fwd_PD = null;
            public double? Bwd_PD = null;
            public double? Red_Curr = null;
            public double? Drive1_Volt = null;
            public double? Drive2_Volt = null;
            public double? Drive3_Volt = null;
            public double? Drive4_Volt = null;
            public long? Register_State = null;
            /// <summary>
            /// The int alarm_Switch and the alarm_Switch_* flags below are independent fields;
            /// nothing in this class keeps them in step, so whoever fills one must fill the others.
            /// </summary>
            public int? alarm_Switch = null;

            public Boolean? alarm_Switch_WBT = null;
            public Boolean? alarm_Switch_Dew = null;
            public Boolean? alarm_Switch_LowTemp = null;
            public Boolean? alarm_Switch_QBHT = null;
            public Boolean? alarm_Switch_EWBT = null;
            public Boolean? alarm_Switch_PumpT_Second = null;
            public Boolean? alarm_Switch_CPST1 = null;
            public Boolean? alarm_Switch_CPST2 = null;
            public Boolean? alarm_Switch_WBT_First = null;
            public Boolean? alarm_Switch_WBT_Second = null;
            public Boolean? alarm_Switch_CombinerT = null;

            /// <summary>
            /// As with alarm_Switch, the int and the electric_Enable_Switch_* flags are not linked
            /// by this class.
            /// </summary>
            public int? electric_Enable_Switch = null;
            public Boolean? electric_Enable_Switch_QBH_Install = null;
            public Boolean? electric_Enable_Switch_Lock2 = null;
            public Boolean? electric_Enable_Switch_Lock = null;
            public Boolean? electric_Enable_Switch_OWBT = null;
            public Boolean? electric_Enable_Switch_EWBT = null;
            public Boolean? electric_Enable_Switch_WaterFlow = null;
            public Boolean? electric_Enable_Switch_LowTemp = null;
            public Boolean? electric_Enable_Switch_PumpT = null;
            /// <summary>
            /// Each buf_Module creates its own AlarmSummary, so it is never null unless reassigned
            /// and is not shared between instances.
            /// </summary>
            public AlarmSummary alarmSummary = new AlarmSummary();
        }
        /// <summary>
        /// Pairs int counters starting at zero with nullable flags starting null. Names such as
        /// OverVoltage_Times and OverVoltage match, but the class does not link them, so callers
        /// must increment a counter and set its flag themselves.
        /// </summary>
        public class AlarmTimes
        {
            public int OverVoltage_Times = 0;
            public int UnderVoltage_Times = 0;
            public int PowerSupply_Times = 0;
            public int WaterFlow_Times = 0;
            public int E_Stop_Times = 0;
            public int QBH_Miss_Times = 0;
            public int QBH_Temp_Over_Times = 0;
            public int EWBT_Over_Times = 0;
            public int OWBT_Over_Times = 0;
            public int Pump_I_Times = 0;
            public int Pump_T_Times = 0;
            public int ForwardLight_Times = 0;
            public int ReturnLight_Times = 0;
            public int UltraStrongReturnLight_Times = 0;
            public int OMT_Over_Times = 0;
            public int OMH_Over_Times = 0;
            public int RedCurr_Times = 0;
            public int PMOS_Times = 0;
            public int LowTemp_Times = 0;
            public int CouplerT_3000A_Times = 0;
            public int Outage_3000B_Times = 0;
            public int FPGA_LoadFailed_3000B_Times = 0;
            public int FPGA_HandShakeFailed_3000B_Times = 0;
            public int RTC_Warning_Times = 0;
            public int RTC_Lock_Times = 0;
            public int Power_AC_3000B_Times = 0;
            public int Power_DC_3000B_Times = 0;
            public int Power_AC1_3000B_Times = 0;
            public int Power_AC2_3000B_Times = 0;
            public int Power_AC3_3000B_Times = 0;
            public int Power_AC4_3000B_Times = 0;
            public int Power_DC1_3000B_Times = 0;
            public int Power_DC2_3000B_Times = 0;
            public int Power_DC3_3000B_Times = 0;
            public int Power_DC4_3000B_Times = 0;
            /// <summary>
            /// These 8 and 24 counter slots line up with the PD_3000B and Pump_I_Single flag arrays
            /// of the same lengths.
            /// </summary>
            public int[] PD_3000B_Times = new int[8];
            public int[] Pump_I_Single_Times = new int[24];
            public int CPST1_3000C_Times = 0;
            public int CPST2_3000C_Times = 0;
            public int PumpT_Second_3000C_Times = 0;
            public int WBT_First_3000C_Times = 0;
            public int WBT_Second_3000C_Times = 0;
            public int BoxT_3000C_Times = 0;
            public int BoxH_3000C_Times = 0;
            public int Fwd_LockFlag_Times = 0;
            public int PMOS_Lockout_Times = 0;
            public int Bwd_LockFlag_Times = 0;
            public int QBHT_LockFlag_Times = 0;
            public int Dewed_Times = 0;
            public int SafeLock1_MST_Times = 0;
            public int SafeLock2_MST_Times = 0;
            public int SafeLock_Alarm_Times = 0;
            public int Due_Agent_Times = 0;
            public int Due_Manufacturer_Times = 0;            
            public bool? OverVoltage = null;
            public bool? UnderVoltage = null;
            public bool? PowerSupply = null;
            public bool? Constant_Power = null;
            public bool? Output_OverVoltage = null;
            public bool? Output_ShortCircuit = null;
            public bool? OverTemp = null;
            public bool? Input_OverVoltage = null;
            public bool? Input_UnderVoltage = null;
            public bool? WaterFlow = null;
            public bool? E_Stop = null;
            public bool? QBH_Miss = null;
            public bool? QBH_Temp_Over = null;
            public bool? EWBT_Over = null;
            public bool? OWBT_Over = null;
            public bool? Pump_I = null;
            public bool? Pump_T = null;
            public bool? ForwardLight = null;
            public bool? bPST_1_slope_alarm = null;
            public bool? bPST_2_slope_alarm = null;
            public bool? ALE_alarm = null;
            public bool? Spatial_Light_alarm = null;
            public bool? ReturnLight = null;
            public bool? UltraStrongReturnLight = null;
            public bool? OMT_Over = null;
            public bool? OMH_Over = null;
            public bool? RedCurr = null;
            public bool? PMOS = null;
            public bool? LowTemp = null;
            public bool? CouplerT_3000A = null;
            public bool? Outage_3000B = null;
            public bool? FPGA_LoadFailed_3000B = null;
            public bool? FPGA_HandShakeFailed_3000B = null;
            public bool? RTC_Warning = null;
            public bool? RTC_Lock = null;
            public bool? Power_AC_3000B = null;
            public bool? Power_DC_3000B = null;
            public bool? Power_AC1_3000B = null;
            public bool? Power_AC2_3000B = null;
            public bool? Power_AC3_3000B = null;
            public bool? Power_AC4_3000B = null;
            public bool? Power_DC1_3000B = null;
            public bool? Power_DC2_3000B = null;
            public bool? Power_DC3_3000B = null;
            public bool? Power_DC4_3000B = null;
            /// <summary>
            /// Mirrors PD_3000B_Times and Pump_I_Single_Times element for element; every element
            /// starts null.
            /// </summary>
            public bool?[] PD_3000B = new bool?[8];
            public bool?[] Pump_I_Single = new bool?[24];
            public bool? CPST1_3000C = null;
            public bool? CPST2_3000C = null;
            public bool? PumpT_Second_3000C = null;
            public bool? WBT_First_3000C = null;
            public bool? WBT_Second_3000C = null;
            public bool? WBT_Inlet_3000A = null;
            public bool? WBT_Outlet_3000A = null;
            public bool? SeedWBT_Inlet_3000A = null;
            public bool? SeedWBT_Outlet_3000A = null;
            public bool? BoxT_3000C = null;
            public bool? BoxH_3000C = null;
            public bool? Fwd_LockFlag = null;
            public bool? Bwd_LockFlag = null;
            public bool? QBHT_LockFlag = null;
            public bool? PMOS_Alarm_Lock_Flag = null;            
            public bool? Dewed = null;
            public bool? MST_SafeLock1 = null;
            public bool? MST_SafeLock2 = null;
            public bool? Due_Agent = null;
            public bool? Due_Manufacturer = null;
            public bool? Alarm_SafeLock = null;
            public bool? RedSwitch = null;
            public bool? Laser = null;
            public bool? SD_Card = null;
            public bool? PowerRun = null;
            public bool? bModeLock = null;
            public bool? Alarm2_Burning_Fiber = null;
            public bool? Alarm2_PD_SD1_Open = null;
            public bool? Alarm2_PD_SD1_Close = null;
            public bool? Alarm2_PD1_Open = null;
            public bool? Alarm2_PD1_Close = null;
            public bool? Alarm2_PD2_Open = null;
            public bool? Alarm2_PD2_Close = null;
            public bool? Alarm2_Pump_Powered = null;
            public bool? Alarm2_MO_MOS = null;
            public bool? Alarm2_PA_MOS = null;
            public bool? Alarm2_WBT = null;
            public bool? Alarm2_Power_Attenuation = null;
            public bool? Alarm2_PowerSupply = null;
            public bool? Alarm2_Signal = null;
            public bool? Alarm2_OMH_Slope = null;
            public bool? Alarm2_EMH_Slope = null;
            public bool? Alarm2_OMH_Condensation = null;
            public bool? Alarm2_EMH_Condensation = null;
            /// <summary>
            /// These counters start at zero alongside the Alarm2 flags above; each is a separate
            /// field the caller updates.
            /// </summary>
            public int Alarm2_Burning_Fiber_Times = 0;
            public int Alarm2_PD_SD1_Open_Times = 0;
            public int Alarm2_PD_SD1_Close_Times = 0;
            public int Alarm2_PD1_Open_Times = 0;
            public int Alarm2_PD1_Close_Times = 0;
            public int Alarm2_PD2_Open_Times = 0;
            public int Alarm2_PD2_Close_Times = 0;
            public int Alarm2_Pump_Powered_Times = 0;
            public int Alarm2_MO_MOS_Times = 0;
            public int Alarm2_PA_MOS_Times = 0;
            public int Alarm2_WBT_Times = 0;
            public int Alarm2_PST_1_slope_alarm_Times = 0;
            public int Alarm2_PST_2_slope_alarm_Times = 0;
            public int Alarm2_Spatial_Light_alarm_Times = 0;
            public int ALE_alarm_Times = 0;
            public int Alarm2_Power_Attenuation_Times = 0;
            public int Alarm2_PowerSupply_Times = 0;
            public int Alarm2_Signal_Times = 0;
            public int Alarm2_OMH_Slope_Times = 0;
            public int Alarm2_EMH_Slope_Times = 0;
            public int Alarm2_OMH_Condensation_Times = 0;
            public int Alarm2_EMH_Condensation_Times = 0;
            /// <summary>
            /// Early warning counters come first and their matching nullable flags follow.
            /// </summary>
            public int Early_Warning_BoxT_Times = 0;
            public int Early_Warning_BoxH_Times = 0;
            public int Early_Warning_OMT_Times = 0;
            public int Early_Warning_OMH_Times = 0;
            public int Early_Warning_EWBT_Times = 0;
            public int Early_Warning_OWBT1_Times = 0;
            public int Early_Warning_OWBT2_Times = 0;
            public int Early_Warning_QBHT_Times = 0;
            public int Early_Warning_PumpT_Times = 0;
            public int Early_Warning_CouplerT_Times = 0;
            public int Early_Warning_CPST1_Times = 0;
            public int Early_Warning_CPST2_Times = 0;
            public int Early_Warning_PD_SD1_Open_Times = 0;
            public int Early_Warning_PD_SD1_Close_Times = 0;
            public int Early_Warning_PD1_Open_Times = 0;
            public int Early_Warning_PD1_Close_Times = 0;
            public int Early_Warning_PD2_Open_Times = 0;
            public int Early_Warning_PD2_Close_Times = 0;
            public int Early_Warning_Strong_Bwd_Light_Times = 0;
            public int Early_Warning_Bwd_Light_Times = 0;
            public bool? Early_Warning_BoxT = null;
            public bool? Early_Warning_BoxH = null;
            public bool? Early_Warning_OMT = null;
            public bool? Early_Warning_OMH = null;
            public bool? Early_Warning_EWBT = null;
            public bool? Early_Warning_OWBT1 = null;
            public bool? Early_Warning_OWBT2 = null;
            public bool? Early_Warning_QBHT = null;
            public bool? Early_Warning_PumpT = null;
            public bool? Early_Warning_CouplerT = null;
            public bool? Early_Warning_CPST1 = null;
            public bool? Early_Warning_CPST2 = null;
            public bool? Early_Warning_PD_SD1_Open = null;
            public bool? Early_Warning_PD_SD1_Close = null;
            public bool? Early_Warning_PD1_Open = null;
            public bool? Early_Warning_PD1_Close = null;
            public bool? Early_Warning_PD2_Open = null;
            public bool? Early_Warning_PD2_Close = null;
            public bool? Early_Warning_Strong_Bwd_Light = null;
            public bool? Early_Warning_Bwd_Light = null;
            /// <summary>
            /// The power supply group follows the same layout: flags first, then the matching
            /// counters.
            /// </summary>
            public bool? PS_Statue_Input_AC = null;
            public bool? PS_Statue_Output_DC = null;
            public bool? PS_Alarm_Input_UnderVoltage = null;
            public bool? PS_Alarm_Input_OverVoltage = null;
            public bool? PS_Alarm_OverTemp = null;
            public bool? PS_Alarm_Output_ShortCircuit = null;
            public bool? PS_Alarm_Output_OverVoltage = null;
            public bool? PS_Alarm_Output_OverCurrent = null;
            public int PS_Statue_Input_AC_Times = 0;
            public int PS_Statue_Output_DC_Times = 0;
            public int PS_Alarm_Input_UnderVoltage_Times = 0;
            public int PS_Alarm_Input_OverVoltage_Times = 0;
            public int PS_Alarm_OverTemp_Times = 0;
            public int PS_Alarm_Output_ShortCircuit_Times = 0;
            public int PS_Alarm_Output_OverVoltage_Times = 0;
            public int PS_Alarm_Output_OverCurrent_Times = 0;
            public int PS_Alarm_Constant_Power_Times = 0;
        }
    }
    
}
