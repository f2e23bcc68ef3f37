using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Management;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace DradaVan
{
    public partial class DradaVan
    {
        /// <summary>
        /// Probes the device: four alarm reads, then three rounds each of firmware version, type
        /// and PN addressed to ALL. Only if Connected is still false afterwards are the same reads
        /// repeated to MainCtrlBoard, so the fallback depends on Connected having been set while
        /// replies were handled. Unlike TestConnect and TestConnect2 it never sleeps between reads,
        /// so pacing comes only from Send's own delay.
        /// </summary>
        public void TestConnect1()
        /// <summary>
        /// 获取机型信息, *20171223  ★★★测试机型获取
        /// </summary>
        {
            int times;

            for (int i = 0; i < 4; i++)
            {
                Read_Alarm_Value(ModuleEnum.MainCtrlBoard);
            }

            times = 3;
            for (int i = 0; i < times; i++)
            {
                Read_FirmwareVersion(ModuleEnum.ALL);
            }
            for (int i = 0; i < times; i++)
            {
                Read_Type(ModuleEnum.ALL);
            }
            for (int i = 0; i < times; i++)
            {
                Read_PN(ModuleEnum.ALL);
            }


            if (!Connected)
            //未读到ALL, 再读到具体模块
            {
                for (int i = 0; i < times; i++)
                {
                    Read_FirmwareVersion(ModuleEnum.MainCtrlBoard);
                }
                for (int i = 0; i < times; i++)
                {
                    Read_Type(ModuleEnum.MainCtrlBoard);
                }
                for (int i = 0; i < times; i++)
                {
                    Read_PN(ModuleEnum.MainCtrlBoard);
                }
            }
        }

        /// <summary>
        /// Same probe as TestConnect1 with the order reversed: MainCtrlBoard first, ALL only as the
        /// fallback. Only as a TCP client does each read add a pause, 100 ms or 500 ms when isAge
        /// is set; e.g. isAge over TCP, the first pass makes 4 + 9 = 13 reads and so waits 13 × 500
        /// = 6.5 s on top of Send's 10 ms per frame.
        /// </summary>
        public void TestConnect2()
        {
            int delay = 100;
            if (isAge)
                delay = 500;
            for (int i = 0; i < 4; i++)
            {
                Read_Alarm_Value(ModuleEnum.MainCtrlBoard);
                if (IsTcpClient)
                    Thread.Sleep(delay);
            }
            int times = 3;
            for (int i = 0; i < times; i++)
            {
                Read_FirmwareVersion(ModuleEnum.MainCtrlBoard);
                if (IsTcpClient)
                    Thread.Sleep(delay);
            }

            for (int i = 0; i < times; i++)
            {
                Read_Type(ModuleEnum.MainCtrlBoard);
                if (IsTcpClient)
                    Thread.Sleep(delay);
            }
            for (int i = 0; i < times; i++)
            {
                Read_PN(ModuleEnum.MainCtrlBoard);
                if (IsTcpClient)
                    Thread.Sleep(delay);
            }

            if (!Connected)
            {
                for (int i = 0; i < times; i++)
                {
                    Read_FirmwareVersion(ModuleEnum.ALL);
                    if (IsTcpClient)
                        Thread.Sleep(delay);
                }
                for (int i = 0; i < times; i++)
                {
                    Read_Type(ModuleEnum.ALL);
                    if (IsTcpClient)
                        Thread.Sleep(delay);
                }
                for (int i = 0; i < times; i++)
                {
                    Read_PN(ModuleEnum.ALL);
                    if (IsTcpClient)
                        Thread.Sleep(delay);
                }

            }

        }




        /// <summary>
        /// Like TestConnect2 but each pass also reads the red switch three times before the
        /// firmware version, so the first pass makes 4 + 12 = 16 reads and the fallback another 12,
        /// with the same TCP-only pause of 100 ms, or 500 ms under isAge.
        /// </summary>
        public void TestConnect()
        /// <summary>
        /// 获取机型信息, *20171223  ★★★测试机型获取
        /// </summary>
        {
            int delay = 100;
            if (isAge)
                delay = 500;
            for (int i = 0; i < 4; i++)
            {
                Read_Alarm_Value(ModuleEnum.MainCtrlBoard);
                if (IsTcpClient)
                    Thread.Sleep(delay);
            }
            int times = 3;
            for (int i = 0; i < times; i++)
            {
                Read_Red_Switch(ModuleEnum.MainCtrlBoard);
                if (IsTcpClient)
                    Thread.Sleep(delay);
            }
            for (int i = 0; i < times; i++)
            {
                Read_FirmwareVersion(ModuleEnum.MainCtrlBoard);
                if (IsTcpClient)
                    Thread.Sleep(delay);
            }

            for (int i = 0; i < times; i++)
            {
                Read_Type(ModuleEnum.MainCtrlBoard);
                if (IsTcpClient)
                    Thread.Sleep(delay);
            }
            for (int i = 0; i < times; i++)
            {
                Read_PN(ModuleEnum.MainCtrlBoard);
                if (IsTcpClient)
                    Thread.Sleep(delay);
            }

            if (!Connected)
            {
                for (int i = 0; i < times; i++)
                {
                    Read_Red_Switch(ModuleEnum.ALL);
                    if (IsTcpClient)
                        Thread.Sleep(delay);
                }
                for (int i = 0; i < times; i++)
                {
                    Read_FirmwareVersion(ModuleEnum.ALL);
                    if (IsTcpClient)
                        Thread.Sleep(delay);
                }
                for (int i = 0; i < times; i++)
                {
                    Read_Type(ModuleEnum.ALL);
                    if (IsTcpClient)
                        Thread.Sleep(delay);
                }
                for (int i = 0; i < times; i++)
                {
                    Read_PN(ModuleEnum.ALL);
                    if (IsTcpClient)
                        Thread.Sleep(delay);
                }

            }

        }

        public event dBool SelectedModChanged;

        /// <summary>
        /// Raised by Send before every write frame goes out, on the sending thread and inside
        /// CombineCmd's lock.
        /// </summary>
        public event dNoParam Write_CallBack;
        /// <summary>
        /// 选中的调试模块
        /// </summary>
        public ModuleEnum? selectedMod
        {
            get
            {
                return _selectedMod;
            }
            set
            {
                // changed is what SelectedModChanged receives: true when the selection is cleared
                // to null, false when coming from null, otherwise the result of
                // Similar_MachineType on the old and new modules' machine types. dic_MachineType
                // must hold both keys, or the lookup throws before the value is stored.
                bool changed = false;
                if (value == null)
                    changed = true;
                else
                {
                    if (_selectedMod == null)
                        changed = false;
                    else
                        changed = Similar_MachineType(dic_MachineType[(ModuleEnum)_selectedMod], dic_MachineType[(ModuleEnum)value]);
                }

                _selectedMod = value;
                // The time of the switch is stamped, and the event is raised even when the new
                // value equals the old one.
                dt_SelectedMod = DateTime.Now; 
                if (SelectedModChanged != null)
                    SelectedModChanged(changed);
            }
        }

        /// <summary>
        /// 母模块, 用于硬件迭代中,使预消界面与某一确定的模块交互
        /// 不同模块有不同的预消界面,
        /// 由于预消界面可能在使保存模块性能参数等操作之后开启,所以selectedMod还未来得及切回为母模块, 会出现设备模块对应不上的现象(例如读写的是RF板,界面对应的却是PD板)
        /// eg: 中功率: 预消界面对应RF板, 高功率: 预消界面对应主控板
        /// </summary>
        public ModuleEnum? MainMod
        {
            get
            {

                if (selectedMod == null)
                {
                    return null;
                }

                // Any group gives null while nothing is selected; with a selection, mid power
                // follows it, high power is pinned to the main board, and any other group gives
                // null.
                switch (myGroup)
                {
                    case GroupEnum.Mid_Power_中功率:
                        return (ModuleEnum)selectedMod;
                    case GroupEnum.High_Power_高功率:
                        return ModuleEnum.MainCtrlBoard;

                    default:
                        return null;
                }

            }
        }

        /// <summary>
        /// 母模块1
        /// 主要用于不同的模块 ON-OFF 开关枚举值不一样, 切换模块时也需要先开关再切换, OFF (0xf000000)
        /// eg: HSP: 对应主控板, RF: 对应射频板, MOPA: 对应PD板.
        /// </summary>
        public ModuleEnum? MainMod1
        {
            get
            {

                if (selectedMod == null)
                {
                    return null;
                }

                // The selection only decides null or not: mid power always maps to ALL and high
                // power to MainCtrlBoard, whatever module is selected.
                switch (myGroup)
                {
                    case GroupEnum.Mid_Power_中功率:
                        return ModuleEnum.ALL;
                    case GroupEnum.High_Power_高功率:
                        return ModuleEnum.MainCtrlBoard;

                    default:
                        return null;
                }

            }
        }


        /// <summary>
        /// my group
        /// </summary>
        public GroupEnum myGroup
        {
            get
            {
                return _myGroup;
            }
            set
            {
                _myGroup = value;
                // Setting the group also resets the selection, which raises SelectedModChanged; a
                // group other than these two keeps the previous selection.
                switch (_myGroup)
                {
                    case GroupEnum.Mid_Power_中功率:
                        this.selectedMod = ModuleEnum.ALL;
                        break;
                    case GroupEnum.High_Power_高功率:
                        this.selectedMod = ModuleEnum.MainCtrlBoard;
                        break;
                }

            }
        }

        public bool Open(string portName)
        {
            // Open handles serial only: IsTcpClient is cleared first, even when the name is then
            // rejected.
            IsTcpClient = false;
            // The COM prefix is matched after ToUpper, so "com3" passes while any other name
            // returns false without touching the current port.
            if (portName.ToUpper().StartsWith("COM"))
            {
                //串口通信
                try
                {
                    // Any previous port is closed first; the empty catch covers a port that was
                    // never created or is already closed.
                    sp.Close();
                }
                catch
                {
                }
                try
                {
                    // Closing is cleared before the new port opens so that comm_DataReceived and
                    // Send stop dropping traffic; the Closing setter also passes the flag to every
                    // breaker.
                    Closing = false;
                    sp = new SerialPort();
                    sp.PortName = portName;

                    // The link runs at 115200 baud, 8 data bits, no parity, one stop bit.
                    sp.BaudRate = 115200;//串口通信波特率

                    sp.DataBits = 8;//串口数据传输位
                    sp.Parity = System.IO.Ports.Parity.None;//串口校验位
                    sp.StopBits = System.IO.Ports.StopBits.One;
                    sp.Open();
                    // The handler is attached only after Open succeeds, so a failed open leaves no
                    // subscription and returns false.
                    sp.DataReceived += new SerialDataReceivedEventHandler(comm_DataReceived);
                    // A breaker with a null Port is appended; comm_DataReceived always feeds
                    // list_pkgBreaker[0], so serial data goes to whichever breaker sits first in
                    // the list.
                    packageBreaker b = new packageBreaker(null);
                    // Each package the breaker emits through PkgOut is handed to Receive.
                    b.PkgOut += Receive;
                    list_pkgBreaker.Add(b);

                    return true;
                }
                catch (Exception ex) { return false; }

            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Detaches the serial handler and every breaker's Receive subscription without closing
        /// anything; removing a newly built delegate works because delegate equality compares
        /// target and method.
        /// </summary>
        public void Unbind()
        {
            if (sp != null)
                sp.DataReceived -= new SerialDataReceivedEventHandler(comm_DataReceived);
            foreach (var item in list_pkgBreaker)
            {
                if (item != null)
                    item.PkgOut -= Receive;
            }

        }



        /// <summary>
        /// Runs on the SerialPort event thread whenever bytes arrive; while Closing is set it
        /// returns at once without reading.
        /// </summary>
        void comm_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            if (Closing)
                return;
            try
            {
                // Listening stays true while bytes are being read, and Close spins on it before
                // closing the port.
                Listening = true;
                int num = sp.BytesToRead;
                last_TimeStr_Receive_Unchecked = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "\t" + num.ToString() + " bytes";
                // Only the count available at that moment is read, so a frame may arrive split
                // over several events; each chunk goes to the breaker as it was read.
                byte[] readBuffer = new byte[num];
                sp.Read(readBuffer, 0, num);

                list_pkgBreaker[0].dataInport(readBuffer);
                // The miss counter drives the watchdog in Send: an empty or all-zero chunk adds
                // one miss, any non-zero byte resets it, and more than 500 consecutive misses mark
                // the link down.
                if (NullArray(readBuffer))
                    list_pkgBreaker[0].miss_Times++;
                else
                    list_pkgBreaker[0].miss_Times = 0;

            }
            catch (Exception ex) { }
            finally
            {
                Listening = false;
            }
        }

        /// <summary>
        /// 传送的数据 全部时0, 则返回true
        /// </summary>
        /// <param name="buf"></param>
        /// <returns></returns>
        bool NullArray(byte[] buf)
        {
            // Null and an empty array both count as all zero; e.g. a zero-length read returns
            // true.
            if (buf == null)
            {
                return true;
            }
            else
            {
                for (int i = 0; i < buf.Length; i++)
                {

                    if (buf[i] != 0)
                        return false;
                }
                return true;
            }

        }

        void CombineCmd(ModuleEnum mod, ReadWriteEnum cmdType, CmmdEnum cmd, params byte[] dataToWrite)
        {
            // Drops the command silently when its code is above the highest code the connected
            // firmware version accepts; e.g. with dMucVersion 0.18, command 0x9C returns here and
            // nothing is sent, while 0x9B goes through. A version not listed lets every command
            // through.
            if (dMucVersion == 0.17 && (int)cmd > 0x98)
                return;
            else if ((dMucVersion == 0.18 || dMucVersion == 6.18) && (int)cmd > 0x9B)
                return;
            else if ((dMucVersion == 0.19 || dMucVersion == 6.19) && (int)cmd > 0x9E)
                return;
            else if ((dMucVersion == 0.23 || dMucVersion == 6.23) && (int)cmd > 0xB7)
                return;
            else if ((dMucVersion == 0.25 || dMucVersion == 6.25) && (int)cmd > 0xBC)
                return;
            else if ((dMucVersion == 0.26 || dMucVersion == 6.26) && (int)cmd > 0xBC)
                return;
            else if ((dMucVersion == 0.27 || dMucVersion == 6.27) && (int)cmd > 0xC1)
                return;
            else if ((dMucVersion == 0.3 || dMucVersion == 6.3) && (int)cmd > 0xC5)
                return;
            else if ((dMucVersion == 0.31 || dMucVersion == 6.31) && (int)cmd > 0xC5)
                return;
            else if ((dMucVersion == 0.32 || dMucVersion == 6.32) && (int)cmd > 0xCB)
                return;
            else if ((dMucVersion == 0.33 || dMucVersion == 6.33) && (int)cmd > 0xCB)
                return;
            else if (dMucVersion == 7.01 && (int)cmd > 0xB8)
                return;
            else if (dMucVersion == 7.02 && (int)cmd > 0xBC)
                return;
            else if (dMucVersion == 7.03 && (int)cmd > 0xC4)
                return;
            else if (dMucVersion == 7.04 && (int)cmd > 0xC4)
                return;
            else if (dMucVersion == 7.05 && (int)cmd > 0xC4)
                return;
            else if (dMucVersion == 7.06 && (int)cmd > 0xC4)
                return;
            else if ((dMucVersion == 7.07 || dMucVersion == 7.08 || dMucVersion == 7.09 || dMucVersion == 7.10 || dMucVersion == 7.11 || dMucVersion == 7.12 || dMucVersion == 7.13 || dMucVersion == 7.14 || dMucVersion == 7.15) && (int)cmd > 0xCB)
                return;

            // The module enum is narrowed to a byte for the address field of the frame.
            CombineCmd((byte)mod, cmdType, cmd, dataToWrite);

        }

        /// <summary>
        /// External device addresses bypass the firmware version check and go straight to framing.
        /// </summary>
        void CombineCmd(External_Device_Addr mod, ReadWriteEnum cmdType, CmmdEnum cmd, byte[] dataToWrite)
        {
            CombineCmd((byte)mod, cmdType, cmd, dataToWrite);

        }
        void CombineCmd(byte mod, ReadWriteEnum cmdType, CmmdEnum cmd, byte[] dataToWrite)
        {

            string port = null;
            // A null port makes Send use the selected TCP user if any, otherwise the serial port
            // or TCP client.
            CombineCmd(port, mod, cmdType, cmd, dataToWrite);

        }

        void CombineCmd(string port, byte mod, ReadWriteEnum cmdType, CmmdEnum cmd, byte[] dataToWrite)
        {

            // The lock keeps framing and sending of one command, Send's pacing sleep included,
            // from interleaving with another thread's; a long sleep here therefore holds up every
            // other caller.
            lock (obj)
            {
                CombineCmd_Now(port, mod, cmdType, cmd, dataToWrite);
            }

        }

        private void CombineCmd_Now(string port, byte mod, ReadWriteEnum cmdType, CmmdEnum cmd, byte[] dataToWrite)
        {
            int len = 0;
            if (dataToWrite != null)
            {
                len = dataToWrite.Length;//字段3:数据大小
            }
            // Frame layout: AB CD, a length byte equal to data length + 4, module, command type,
            // command, data, checksum, so 7 + n bytes in all.
            byte[] writeBytes = new byte[7 + len];
            writeBytes[0] = (byte)0xAB;//字段1: 帧头

            writeBytes[1] = (byte)0xCD;

            // The length byte wraps for large payloads: 252 data bytes give 256, stored as 0.
            writeBytes[2] = (byte)(len + 4);//字段3:数据大小
            writeBytes[3] = (byte)mod;
            // Convert.ToByte throws on values above 255, whereas the module byte above is a plain
            // cast.
            writeBytes[4] = Convert.ToByte((int)cmdType);//字段4:指令类型
            writeBytes[5] = Convert.ToByte((int)cmd);//字段5:具体指令序号

            if (dataToWrite != null)
            {
                for (int i = 0; i < dataToWrite.Length; i++)
                {
                    writeBytes[6 + i] = dataToWrite[i];//字段6:Data
                }
            }
            // The checksum is the low byte of the plain sum of every byte before it, header
            // included; e.g. AB CD 04 01 00 10 sums to 397 = 0x18D, so the last byte is 0x8D.
            int checksum = 0;
            for (int i = 0; i < writeBytes.Length - 1; i++)
            {
                checksum = checksum + writeBytes[i];
            }
            writeBytes[writeBytes.Length - 1] = (byte)checksum;//字段7:校验和


            // Pacing after the frame: 50 ms for CMD_All, 30 ms for CMD_Multiple_Instructions, 10
            // ms otherwise; Send raises any write to 150 ms.
            int delays = 10;
            if (cmd == CmmdEnum.CMD_All)
                delays = 50;
            else if (cmd == CmmdEnum.CMD_Multiple_Instructions)
                delays = 30;
            Send(port, cmdType, writeBytes, delays);
        }

        /// <summary>
        /// 正在切换模块
        /// *20180903
        /// * 会设置轮询的停止和重新开始.
        /// </summary>
        public bool SwitchingMod
        {
            get
            {
                return switchingMod;
            }
            set
            {
                // Each change of this flag, and of the two below, restarts the watchdog so the
                // paused period is not counted as a loss; while switchingMod is true, Send drops
                // frames from any thread not named ReadInfoThread.
                switchingMod = value;
                Reset_COMM_Counter();

            }
        }

        /// <summary>
        /// 正在导入/导出配置参数
        /// *20180903
        /// * 会设置轮询的停止和重新开始.
        /// </summary>
        public bool Importing_and_Exporting
        {
            get
            {
                return importing_and_Exporting;
            }
            set
            {
                importing_and_Exporting = value;
                Reset_COMM_Counter();

            }
        }

        /// <summary>
        /// 正在加载窗口.
        /// </summary>
        public bool Window_Loading
        {
            get
            {
                return window_Loading;
            }
            set
            {
                window_Loading = value;
                Reset_COMM_Counter();
            }
        }

        /// <summary>
        /// 重置通讯成功判断的计时器/miss计数器.(只考虑串口和UDP, 不考虑TCP)
        /// </summary>
        void Reset_COMM_Counter()
        {
            // time_Now is copied rather than read from the clock, so the window restarts at the
            // moment Send last sampled it; list_pkgBreaker must already hold an entry or the index
            // throws.
            this.list_pkgBreaker[0].time_Last = list_pkgBreaker[0].time_Now;
            this.list_pkgBreaker[0].miss_Times = 0;

        }



        /// <summary>
        /// 面向指令类或报警值类的发送
        /// *20180525 --> 串口通讯和TCP添加
        /// * Multiple_Instructions --> 30ms
        /// * others --> 10ms
        /// </summary>
        /// <param name="port"></param>
        /// <param name="cmdType"></param>
        /// <param name="dataWrite"></param>
        /// <param name="delay_Special"></param>
        void Send(string port, ReadWriteEnum cmdType, byte[] dataWrite, int? delay_Special = null)
        {
            // Frames are dropped while shutting down, and no pacing sleep follows.
            if (Closing)
                return;
            // TCP服务器: 没有指定端口也没有选中的用户时不发送（也不落到串口）
            if (myListener != null && port == null && selectedUser == null)
                return;


            // Only the thread named ReadInfoThread may send during a module switch; frames from
            // other threads are dropped, not queued.
            if (System.Threading.Thread.CurrentThread.Name != "ReadInfoThread")
            {
                if (switchingMod)
                    return;
            }

            // Link watchdog. The link is marked down if more than 5000 ms pass since time_Last, or
            // after more than 500 misses. While a window is loading, a module is switching or data
            // is importing or exporting, the counters are reset instead, so those pauses do not
            // count as a loss. It watches breaker 0 (serial or TCP client); the TCP server's
            // users are not watched (see Reset_COMM_Counter).
            if (roundSend && myListener == null)
            {
                // time_Now is sampled on every frame that reaches the watchdog, and
                // Reset_COMM_Counter copies it into time_Last.
                list_pkgBreaker[0].time_Now = DateTime.Now;//*20180911
                if (window_Loading || switchingMod || importing_and_Exporting)
                {
                    Reset_COMM_Counter();
                }
                else
                {
                    if ((list_pkgBreaker[0].time_Now - list_pkgBreaker[0].time_Last).TotalMilliseconds > 5000 || list_pkgBreaker[0].miss_Times > 500)//*5s 
                        Connected = false;
                }
            }

            int delay = 10;

            // Delay precedence: 10 ms by default, replaced by delay_Special, and any write always
            // waits 150 ms.
            if (delay_Special != null)
                delay = (int)delay_Special;

            

            //*write
            if (cmdType == ReadWriteEnum.Write)
            {
                delay = 150;
                if (Write_CallBack != null)
                    Write_CallBack();
            }
            //*
            if (port != null || selectedUser != null) //TCP服务器: 发给指定端口的用户, 否则发给选中的用户
            {
                // With an explicit port the user is found by userName, the endpoint text, and an
                // unknown port sends nothing. The selected user goes through AsyncSendToClient,
                // which also queues the frame for resending, while any other user gets a single
                // direct write of the hex text.
                User user = port == null ? selectedUser : userList.FirstOrDefault(u => u.userName == port);
                if (user == selectedUser)
                    AsyncSendToClient(user, dataWrite);
                else if (user != null)
                    SendToClient(user, Instr_To_GPRS(dataWrite));
            }
            else if (!IsTcpClient) //串口
            {
                try
                {
                    // A closed serial port is reopened on demand; any failure, a null port
                    // included, marks the link down and drops the frame.
                    if (!sp.IsOpen)
                    {
                        sp.Open();
                    }
                    sp.Write(dataWrite, 0, dataWrite.Length);
                }
                catch (Exception ex) { Connected = false; }
            }
            else //TCP
            {
                try
                {
                    // Without a client socket the frame is dropped and ReconnectToServer is
                    // called; a failed send does the same after marking the link down, unless
                    // shutdown is in progress.
                    if (clientScoket != null)
                        clientScoket.Send(dataWrite);
                    else
                    {
                        if (!Closing)
                            ReconnectToServer();
                    }
                }
                catch (Exception ex)
                {
                    Connected = false;
                    if (!Closing)
                        ReconnectToServer();

                }

            }
            // Every frame that passes the early returns waits here, whether or not it was sent,
            // which spaces out consecutive commands.
            Thread.Sleep(delay);
        }

        /// <summary>
        /// 关闭当前窗口
        /// </summary>
        public void Close()
        {
            // Closing is raised before the port closes so new data events return at once, and the
            // spin waits for a handler that is still reading to clear Listening. TCP shutdown
            // follows whether or not the port was open; any exception ends the method quietly and
            // skips the remaining steps, e.g. a null port skips Stop_TCP.
            try
            {
                if (sp.IsOpen)
                {
                    Closing = true;
                    while (Listening) { }
                    sp.Close();

                    Thread.Sleep(1000);
                    sp.Dispose();

                }
                Stop_TCP();//TCP关闭                
                if (thread_Client != null)
                    Stop_Socket();//强制关闭监听客户端线程
            }
            catch (Exception ex) { }



        }



        /// <summary>
        /// Keeps only the names that can be opened at this moment, so a port held by another
        /// program throws on Open and is left out; each probed port is closed again.
        /// </summary>
        public static List<string> Get_Available_PortNames()
        {
            List<string> l = new List<string>();
            SerialPort s;
            string[] portNames = SerialPort.GetPortNames();
            foreach (var item in portNames)
            {
                try
                {
                    s = new SerialPort(item);
                    s.Open();
                    if (s.IsOpen)
                    {
                        l.Add(item);
                        s.Close();
                    }
                }
                catch (Exception ex)
                {

                }
            }

            return l;
        }
        /// <summary>
        /// Setting Closing copies the flag to every non-null breaker, so they see the shutdown as
        /// well.
        /// </summary>
        public bool Closing { get { return closing; } set { closing = value; foreach (var item in list_pkgBreaker) { if (item != null) item.Closing = value; } } }


        public event dMsg CallBack_OpenTcpFail;


        /// <summary>
        /// Picks the first IPv4 address of the host; when there is none, First throws, the catch
        /// swallows it and loopback is returned.
        /// </summary>
        public static string GetLocalIp()
        {
            IPAddress myAddress = null;
            try
            {
                IPAddress[] ips = Dns.GetHostAddresses(Dns.GetHostName());
                myAddress = ips.First(ip => ip.AddressFamily == AddressFamily.InterNetwork);
            }
            catch (Exception ex) { }

            if (myAddress == null)
                myAddress = IPAddress.Parse("127.0.0.1");
            return myAddress.ToString();
        }

        public void Start_TCP()
        {
            try
            {
                IPAddress myAddress = IPAddress.Any;
                // With singleServer the listener binds to a fixed address given as a number.
                if (singleServer)
                {
                    myAddress = new IPAddress((long)Convert.ToInt32(0x501410AC));
                }
                else
                {
                    string myIp = GetLocalIp();//机器网卡IP
                    string[] ipCollection = myIp.Split('.');
                    long ipLong = 0;
                    for (int i = ipCollection.Length - 1; i >= 0; i--)
                    {
                        ipLong = (ipLong * 256) + Convert.ToInt32(ipCollection[i]);
                    }
                    myAddress = new IPAddress(ipLong);
                }
                maxAlarmTimes = 1;
                // isExit is cleared so that the accept and receive loops keep running.
                isExit = false;
                myListener = new TcpListener(myAddress, port);//注意这里IP地址应该使用本机地址
                myListener.Start();

                AddTcpLog(String.Format("开始在{0}:{1}监听客户端", myAddress, port));

                //新建一个线程专门监听客户端的连接
                Thread thread_Client = new Thread(ListenClientConnect);
                // Accepting runs on its own thread; any failure above, such as the port already
                // being in use, goes to CallBack_OpenTcpFail instead of being thrown.
                thread_Client.Start();

            }
            catch (Exception ex)
            {
                if (CallBack_OpenTcpFail != null)
                    CallBack_OpenTcpFail(ex.Message);
            }
        }

        /// <summary>
        /// 当前连接的用户的唯一标识: 设备名称->端口
        /// * 赋值为null 时, 解除选中状态.
        /// </summary>
        public string SelectedUser
        {
            get
            {
                // Users are identified by their remote endpoint text, address and port.
                if (selectedUser == null)
                    return null;
                else
                    return selectedUser.client.Client.RemoteEndPoint.ToString();
            }
            set
            {
                // An endpoint that no connected user has, null included, clears the selection
                // without raising CallBack_UserSelected; a match selects the first such user,
                // raises the callback and resets the counters and the resend queue.
                IEnumerable<User> x = userList.Where(p => p.client.Client.RemoteEndPoint.ToString() == value);
                if (x.Count() > 0)
                {
                    selectedUser = x.ElementAt(0);

                    if (CallBack_UserSelected != null)
                        CallBack_UserSelected(true);
                    ClearTcpTimes();
                }
                else
                {
                    selectedUser = null;
                }

            }

        }

        /// <summary>
        /// TCP中，收存/发送个数清零
        /// *20180311
        /// </summary>
        void ClearTcpTimes()
        {
            // New arrays zero the per-command counters for indexes 0 to 0xFE, and dropping
            // singleByte discards any half hex pair held from earlier traffic.
            times_Receive = new int[0xff];
            times_Send = new int[0xff];
            singleByte = null;
            reSendTimes = 0;
            queue_Pkg.Clear();
        }

        /// <summary>
        /// 比较接收和发送的次数是否相等
        /// *20180311
        /// </summary>
        public void Compare_RS_Times()
        {
            bool[] b = new bool[0xff];
            for (int i = 0; i < 0xff; i++)
            {

                if (times_Receive[i] == times_Send[i])
                    b[i] = true;
                else
                {
                    b[i] = false;
                }
            }
        }


        private void ImportTcpData(string port, byte[] data)
        {
            if (Closing)
                return;
            try
            {
                Listening = true;
                // The breaker whose Port equals the sender's endpoint text gets the decoded bytes,
                // and data from an endpoint without one is dropped; the miss counter checks the
                // undecoded text.
                IEnumerable<packageBreaker> x = list_pkgBreaker.Where(p => p.Port == port);
                if (x.Count() > 0)
                {
                    x.ElementAt(0).dataInport(GPRS_To_Instr(data));
                    if (NullArray(data))
                        x.ElementAt(0).miss_Times++;
                    else
                        x.ElementAt(0).miss_Times = 0;
                }


            }
            catch (Exception ex) { }
            finally
            {
                Listening = false;
            }
        }
        /// <summary>
        /// GPRS模块传送数据, 和共他模块类型不同, ascii->hex
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        byte[] GPRS_To_Instr(byte[] data)
        {
            if (data == null)
                return null;
            // Two ASCII hex digits make one byte, and an odd digit left over is held in singleByte
            // and put in front of the next chunk; e.g. "ABC" yields 0xAB and holds 'C', then "D04"
            // becomes "CD04" and yields 0xCD 0x04. Text that is not hex makes Convert.ToByte
            // throw, and ImportTcpData's catch drops that chunk.
            string s = "";
            if (singleByte != null)
            {
                s = Encoding.ASCII.GetString(new byte[] { (byte)singleByte });
                singleByte = null;
            }
            s += Encoding.ASCII.GetString(data);
            if (s.Length % 2 != 0)
            {
                s = s.Substring(0, s.Length - 1);
                singleByte = data[data.Length - 1];
            }
            byte[] ret = new byte[s.Length / 2];
            for (int i = 0; i < ret.Length; i++)
            {

                string str = s.Substring(i * 2, 2);
                ret[i] = Convert.ToByte(str, 16);
            }
            return ret;
        }

        byte[] Instr_To_GPRS(byte[] data)
        {
            if (data == null)
                return null;
            string s = "";
            // Each byte becomes two uppercase hex digits, so the text is twice as long as the
            // frame; e.g. AB CD 04 gives "ABCD04".
            for (int i = 0; i < data.Length; i++)
            {
                s += data[i].ToString("X2").ToUpper(); ;
            }
            return Encoding.ASCII.GetBytes(s);
        }

        /// <summary>
        /// 监听客户端连接
        /// </summary>
        private void ListenClientConnect()
        {
            TcpClient newClient = null;
            while (true)
            {

                // Each accept runs in a long-running task so the loop can check isExit every 250
                // ms; on exit the wait loop stops, but iar.Result still blocks until the accept
                // ends, and a stopped listener makes it throw, which ListenClient turns into null.
                Task<TcpClient> iar = Task.Factory.StartNew(() => { TcpClient c; ListenClient(out c); return c; }, TaskCreationOptions.LongRunning); //开始监听客户端的连接请求  
                while (!iar.IsCompleted)//监听等待过程中, 可主动取消....
                {
                    if (isExit)
                    {
                        break;
                    }
                    Thread.Sleep(250);
                }
                newClient = iar.Result;

                // A null client ends the thread, so no further connections are accepted until
                // Start_TCP is called again.
                if (newClient != null)
                {
                    User user = new User(newClient);


                    userList.Add(user);//用户登陆

                    // The breaker's Port is the remote endpoint text, the same key that
                    // ImportTcpData and RemoveUser look it up by.
                    packageBreaker p = new packageBreaker(newClient.Client.RemoteEndPoint.ToString());
                    System.Threading.Thread.Sleep(1000);
                    p.PkgOut += Receive;
                    list_pkgBreaker.Add(p);
                    // The user's name is its endpoint string; the socket may already be closed
                    // after the pause (Stop_TCP), so it is not read again here.
                    AddTcpLog(String.Format("[{0}]进入", user.userName));
                    AddTcpLog(String.Format("当前连接用户数：{0}", userList.Count));
                    if (CallBack_Add_User != null)
                        CallBack_Add_User(user.userName);
                    // Receiving starts once the breaker is ready and the user announced: what the
                    // laser sent meanwhile waits in the socket, and a hang-up comes after the entry.
                    Thread thread_receive = new Thread(ReceiveData);
                    thread_receive.Start(user); //开始接收客户端信息  
                }
                else
                {
                    return;
                }

            }
        }

        /// <summary>
        /// 接收客户端发来的信息
        /// </summary>
        /// <param name="userState"></param>
        private void ReceiveData(object userState)
        {
            User user = (User)userState;
            TcpClient myTcpClient = user.client;

            // Each read runs in a task that is checked every 250 ms until isExit is set.
            // ReceiveMessage returns null when the peer is gone and an empty array when nothing is
            // buffered yet, in which case the loop simply reads again; exceptions in the body are
            // swallowed and the loop goes on.
            while (!isExit)
            {
                try
                {
                    //这里准备用一个回调的方法处理接收，而主线程继续监听其他客户端的连接

                    byte[] receiveData = null;
                    Task<byte[]> iar = Task.Run(() => { byte[] d; ReceiveMessage(user, out d); return d; });
                    while (!iar.IsCompleted)//监听等待过程中, 可主动取消....
                    {
                        if (isExit)
                            break;
                        Thread.Sleep(250);
                    }
                    receiveData = iar.Result;

                    if (receiveData == null)//user 退出(本地无网络, 对方连接突然断开)
                    {
                        // A user already removed (Stop_TCP) ends here too, even when the server
                        // has been started again since.
                        if (!isExit && userList.Contains(user))
                        {
                            AddTcpLog(string.Format("与{0}失去联系，已终止接收该用户信息", user.userName));
                            RemoveUser(user);
                        }
                        return;
                    }
                    else if (receiveData.Length > 0)
                    {

                        // The Encoding.Default text is only logged; the raw bytes go to
                        // ImportTcpData, keyed by the endpoint text.
                        string usermessage = Encoding.Default.GetString(receiveData);
                        if (user == selectedUser)
                            AddTcpLog(string.Format("来自[{0}](选定):{1}", user.client.Client.RemoteEndPoint, usermessage));
                        else
                            AddTcpLog(string.Format("来自[{0}](其他):{1}", user.client.Client.RemoteEndPoint, usermessage));

                        ImportTcpData(user.client.Client.RemoteEndPoint.ToString(), receiveData);
                    }

                }
                catch (Exception ex)
                {
                }
            }
        }


        void AsyncSendToClient(User user, byte[] message)
        {
            if (user != null)//用户已经退出
            {
                // The hex text is queued before it is sent and stays at the head of queue_Pkg for
                // resending until CheckCmdNo sees a matching command code or isExistSendBuf gives
                // up. The caller still waits for the send: with isExit set the check loop stops,
                // but iar.Wait blocks until SendToClient returns.
                byte[] sData = Instr_To_GPRS(message);
                queue_Pkg.Enqueue(sData);
                Task iar = Task.Run(() => SendToClient(user, sData));
                while (!iar.IsCompleted)//监听等待过程中, 可主动取消....
                {
                    if (isExit)
                    {
                        break;
                    }
                    Thread.Sleep(250);
                }
                iar.Wait();



            }
        }

        /// <summary>
        /// 发送缓冲区中是否有信息
        /// </summary>
        /// <returns></returns>
        public bool isExistSendBuf()
        {
            if (queue_Pkg.Count > 0)
            {
                // On each call with frames queued, reSendTimes counts 1 to 10 and the head is
                // resent at 3, 6 and 9; on the next call after 10 the head is dropped and the
                // count restarts at 0, which also sends the new head if there is one. It returns
                // true even when that drop emptied the queue.
                if (reSendTimes < 10)
                    reSendTimes++;
                else
                {
                    reSendTimes = 0;
                    queue_Pkg.Dequeue();
                }
                //10次一循环.

                if (reSendTimes % 3 == 0)
                    AsyncSendToClient();
                return true;
            }
            else
            {
                return false;
            }

        }

        void CheckCmdNo(byte cmd)
        {
            if (queue_Pkg.Count > 0)
            {
                // Characters 10 and 11 of the queued hex text encode frame byte 5, the command
                // code; only the head is compared, e.g. cmd 0x2A matches a head whose characters
                // 10 and 11 are "2A", which removes it and resets the resend count.
                string s = cmd.ToString("X2").ToUpper();
                byte[] tmp = Encoding.ASCII.GetBytes(s);
                if (tmp[0] == queue_Pkg.ElementAt(0)[10] && tmp[1] == queue_Pkg.ElementAt(0)[11])
                {
                    reSendTimes = 0;
                    queue_Pkg.Dequeue();//成功收到, 去掉

                }
            }
        }
        void AsyncSendToClient()
        {
            // Resends the head of queue_Pkg to the selected user without removing it; with no
            // selection, nothing is sent and the queue is kept.
            if (selectedUser != null)
            {
                if (queue_Pkg.Count > 0)
                {
                    byte[] message = queue_Pkg.ElementAt(0);
                    User user = selectedUser;
                    Task iar = Task.Run(() => SendToClient(user, message));
                    while (!iar.IsCompleted)//监听等待过程中, 可主动取消....
                    {
                        if (isExit)
                        {
                            break;
                        }
                        Thread.Sleep(250);
                    }
                    iar.Wait();



                }

            }
        }
        /// <summary>
        /// 通过网络向客户端发送信息
        /// </summary>
        /// <param name="user"></param>
        /// <param name="message"></param>
        private void SendToClient(User user, byte[] message)
        {
            if (user == null)
            { }//没有选定服务器用户
            else
            {
                try
                {
                    // Characters 10 and 11 of the hex text are frame byte 5, the command code,
                    // whose send count goes up before the write; a message shorter than 12
                    // characters or with non-hex text there throws and is handled like a failed
                    // write.
                    string hexnobyte = Encoding.ASCII.GetString(new byte[] { message[10], message[11] });

                    byte tmp = Convert.ToByte(hexnobyte, 16);
                    times_Send[tmp]++;

                    user.bw.Write(message);
                    user.bw.Flush();
                    AddTcpLog(String.Format("向[{0}]发送：{1}", user.client.Client.RemoteEndPoint, Encoding.ASCII.GetString(message)));

                }
                catch (Exception ex)
                {
                    // A failure clears the whole resend queue, not just this message, and
                    // disconnects the user.
                    reSendTimes = 0;
                    queue_Pkg.Clear();
                    AddTcpLog(String.Format("向[{0}]发送信息失败", user.userName));
                    RemoveUser(user);
                }
            }

        }
        private void RemoveUser(User user)
        {
            // Listeners hear of the removal before the selection is cleared, and removing the
            // selected user also raises CallBack_UserSelected(false).
            if (CallBack_Remove_User != null)
                CallBack_Remove_User(user.client.Client.RemoteEndPoint.ToString());
            if (user == selectedUser)
            {
                if (CallBack_UserSelected != null)
                    CallBack_UserSelected(false);
                selectedUser = null;
            }
            user.Close();
            userList.Remove(user);

            // The breaker to remove is found by endpoint string, the user's name (the socket's
            // endpoint can no longer be read after user.Close()).
            var n = list_pkgBreaker.Where(x => x.Port == user.userName);
            // ElementAt(0) throws when no breaker has that Port, and by then the user is already
            // closed and out of userList.
            list_pkgBreaker.Remove(n.ElementAt(0));
            AddTcpLog(String.Format("当前连接用户数：{0}", userList.Count));
        }
        /// <summary>
        /// 接收指定用户发来的消息
        /// </summary>
        /// <param name="userState"></param>
        private void ReceiveMessage(User user, out byte[] receiveData)
        {
            try
            {
                if (user.client.Connected)
                {
                    // Readable with nothing to read: the laser has closed the connection.
                    if (user.client.Client.Poll(0, SelectMode.SelectRead) && user.client.Available == 0)
                    {
                        receiveData = null;
                        return;
                    }
                    // Only what is buffered now is taken, so zero available bytes give an empty
                    // array; any exception is logged and returned as null, which ReceiveData
                    // treats as a lost user.
                    int available = user.client.Available;
                    receiveData = new byte[available];
                    user.client.Client.Receive(receiveData);
                }
                else
                {
                    receiveData = null;
                }
            }
            catch (Exception ex)
            {
                AddTcpLog(ex.Message);
                receiveData = null;
            }
        }
        private void ListenClient(out TcpClient newClient)
        {
            try
            {
                // Blocks until a connection arrives; any exception, such as from a stopped
                // listener, yields null, which ends ListenClientConnect.
                newClient = myListener.AcceptTcpClient();
            }
            catch
            {
                newClient = null;
            }
        }

        public event Str_Delegate CallBack_TCP_Log;
        public event Str_Delegate CallBack_Add_User;
        public event Str_Delegate CallBack_Remove_User;
        public event Bool_Delegate CallBack_UserSelected;
    }



}
