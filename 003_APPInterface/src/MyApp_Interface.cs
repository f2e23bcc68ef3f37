/*
 * Implements a framed TCP command protocol for reading and setting laser module selection, module
 * configuration, a laser enable flag and SD card clearing. It can run as a server that accepts
 * many clients or as a client connected to one server. Incoming bytes from each connection go to a
 * per-connection packageBreaker, whose PkgOut event calls Receive with a command byte and payload.
 * Receive checks the payload length and raises the matching CallBack_ event. Replies go through
 * the Respond_ methods, which build a frame in CombineCmd_Now under a shared lock and route it by
 * the port string: null means the client socket, and any other value is a connected client's
 * remote endpoint text. Server connections live in two parallel lists, socketList and
 * list_pkgBreaker, paired by that endpoint string, and Close tears down both modes.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

using System.Collections.Generic;
using System.Linq;

namespace APP_Interface
{
    /// <summary>
    /// The server and client paths share Connected, the lock object and list_pkgBreaker, and a null
    /// port is always served by whichever breaker sits at index 0 of that list.
    /// </summary>
    public class MyApp_Interface
    {
        #region 变量定义

        #region 公用变量

        // 通讯端口
        private List<packageBreaker> list_pkgBreaker = new List<packageBreaker>();
        /// <summary>
        /// 是否已经连接
        /// </summary>
        public bool Connected = false;
        /// <summary>
        /// 主机循环用
        /// </summary>
        public bool roundSend = false;

        /// <summary>
        /// 锁对象
        /// </summary>
        private object obj = new object();
        /// <summary>
        /// 是否有报文遍历过程中
        /// </summary>
        public bool Listening = false;
        // 是否正在关闭，true情况下，无法进入数据Receive
        private bool closing = false;

        /// <summary>
        /// 服务程序里定义的端口
        /// </summary>
        private const int port = 2018;

        #region 命令码
        /// <summary>
        /// 命令码
        /// </summary>
        private enum CmmdEnum : int
        {
            /// <summary>
            /// 获取当前编组选择
            /// </summary>
            CMD_Get_Group = 0x01,
            /// <summary>
            /// 获取当前模块选择
            /// </summary>
            CMD_Get_SelectedMod = 0x02,
            /// <summary>
            /// 获取选定模块的信息
            /// </summary>
            CMD_Get_ModInfo = 0x03,
            /// <summary>
            /// 获取激光开启使能信号
            /// </summary>
            CMD_Get_Enable_UI = 0x04,
            /// <summary>
            /// 设置当前模块位置
            /// </summary>
            CMD_Set_SelectedMod = 0x80,
            /// <summary>
            /// 设置当前模块配置参数
            /// </summary>
            CMD_Set_ModConfig = 0x81,
            /// <summary>
            /// 设置激光开启使能信号
            /// </summary>
            CMD_Set_Enable_UI = 0x82,
            /// <summary>
            /// 清空SD卡存储的数据
            /// </summary>
            CMD_Clear_SD = 0xFE,
            /// <summary>
            /// 错误消息
            /// </summary>
            CMD_Error = 0xFF,
        }
        #endregion

        #region 枚举通知编号
        /// <summary>
        /// 编组选择
        /// </summary>
        public enum GroupEnum : int
        {
            /// <summary>
            /// 中
            /// </summary>
            Mid_Power_中功率 = 0,
            /// <summary>
            /// 高
            /// </summary>
            High_Power_高功率 = 1,
        }
        #endregion

        #region 枚举结果
        /// <summary>
        /// 结果
        /// </summary>
        public enum ResultEnum : int
        {
            /// <summary>
            /// 标记失败
            /// </summary>
            Fail = 0x00,
            /// <summary>
            /// 标记成功
            /// </summary>
            Success = 0x01,
        }

        #endregion
        #region 枚举模块状态
        /// <summary>
        /// 模块状态
        /// </summary>
        public enum ModuleEnum : int
        {
            /// <summary>
            /// Is_Mod_Undefined rejects Loading and Undefined as targets, and Undefined is also the
            /// value Receive sends back when a set command names an unknown module.
            /// </summary>
            Loading = 0,
            /// <summary>
            /// 模块未定义
            /// </summary>
            Undefined = 1,
            /// <summary>
            /// Module_1 to Module_12 occupy byte values 101 to 112, so a payload byte of 0x65 (101)
            /// casts to Module_1. Every value here fits in one byte, which the Respond_ overloads
            /// rely on when they cast the enum with (byte).
            /// </summary>
            Module_1 = 101,
            Module_2 = 102,
            Module_3 = 103,
            Module_4 = 104,
            Module_5 = 105,
            Module_6 = 106,
            Module_7 = 107,
            Module_8 = 108,
            Module_9 = 109,
            Module_10 = 110,
            Module_11 = 111,
            Module_12 = 112,
            /// <summary>
            /// MainCtrlBoard (254) and ALL (255) are accepted as targets alongside the twelve
            /// modules.
            /// </summary>
            MainCtrlBoard = 254,
            ALL = 255,
        }

        /// <summary>
        /// 判断所选模块是否未定义
        /// </summary>
        /// <param name="mod">判断对象</param>
        /// <returns>未定义返回真，否则返回假</returns>
        private bool Is_Mod_Undefined(ModuleEnum mod)
        {
            // Only the fourteen listed values count as defined, while Loading, Undefined and every
            // other byte value, for example 0 or 113, fall to default and return true. Because
            // Receive casts a raw byte straight to ModuleEnum, this check is what keeps unnamed
            // numbers away from the set callbacks.
            switch (mod)
            {
                case ModuleEnum.ALL:
                case ModuleEnum.MainCtrlBoard:
                case ModuleEnum.Module_1:
                case ModuleEnum.Module_2:
                case ModuleEnum.Module_3:
                case ModuleEnum.Module_4:
                case ModuleEnum.Module_5:
                case ModuleEnum.Module_6:
                case ModuleEnum.Module_7:
                case ModuleEnum.Module_8:
                case ModuleEnum.Module_9:
                case ModuleEnum.Module_10:
                case ModuleEnum.Module_11:
                case ModuleEnum.Module_12:
                    return false;
                default:
                    return true;
            }
        }
        #endregion

        #endregion

        #region Socket数据传递

        #region 打包解包数据

        /// <summary>
        /// Called through a breaker's PkgOut event with one unpacked frame. It first copies that
        /// breaker's time_Now into time_Last. Send and SendToSocket set time_Now before each send
        /// when roundSend is on, so their elapsed-time check measures from the send that preceded
        /// the latest reply to the current send. A null port selects the breaker at index 0, and a
        /// non-null port must match some breaker, because ElementAt(0) throws on an empty sequence.
        /// </summary>
        private void Receive(string port, byte cmd, byte[] data)
        {
            if (port == null)
            {
                list_pkgBreaker[0].time_Last = list_pkgBreaker[0].time_Now;
            }
            else
            {
                var subBreaker = from x in list_pkgBreaker where x.Port == port select x;
                subBreaker.ElementAt(0).time_Last = subBreaker.ElementAt(0).time_Now;
            }
            // Command bytes outside the enum match no case, and payloads that fail a case's length
            // test are dropped, in both cases without any reply.
            switch ((CmmdEnum)cmd)
            {
                #region 读取命令
                // The Get commands carry no payload, so a non-empty payload is ignored rather than
                // answered.
                case CmmdEnum.CMD_Get_Group:
                    if (data.Length == 0)
                    {
                        CallBack_Get_Group?.Invoke(port);
                    }
                    break;
                case CmmdEnum.CMD_Get_SelectedMod:
                    if (data.Length == 0)
                    {
                        CallBack_Get_SelectedMod?.Invoke(port);
                    }
                    break;
                case CmmdEnum.CMD_Get_ModInfo:
                    if (data.Length == 0)
                    {
                        CallBack_Get_ModInfo?.Invoke(port);
                    }
                    break;
                case CmmdEnum.CMD_Get_Enable_UI:
                    if (data.Length == 0)
                    {
                        CallBack_Get_Enable_UI?.Invoke(port);
                    }
                    break;
                #endregion
                #region 设置命令
                // Expects exactly one module byte. An undefined module is answered here with
                // Undefined instead of being passed on, so subscribers only ever see values that
                // Is_Mod_Undefined accepts.
                case CmmdEnum.CMD_Set_SelectedMod:
                    if (data.Length == 1)
                    {
                        ModuleEnum mod = (ModuleEnum)data[0];
                        if (Is_Mod_Undefined(mod))
                        {
                            Respond_Set_SelectedMod(port, ModuleEnum.Undefined);
                        }
                        else
                        {
                            CallBack_Set_SelectedMod?.Invoke(port, mod);
                        }
                    }
                    break;
                // The first byte names the module and the remaining bytes are its configuration.
                // For data {0x66, 0x10, 0x20}, mod becomes Module_2 (102) and info becomes {0x10,
                // 0x20}, while a single-byte payload yields an empty info array. An undefined
                // module gets a failure reply through Respond_Set_ModInfo.
                case CmmdEnum.CMD_Set_ModConfig:
                    if (data.Length > 0)
                    {
                        ModuleEnum mod = (ModuleEnum)data[0];
                        if (Is_Mod_Undefined(mod))
                        {
                            Respond_Set_ModInfo(port, ModuleEnum.Undefined, false);
                        }
                        else
                        {
                            byte[] info = new byte[data.Length - 1];
                            for (int i = 1; i < data.Length; i++)
                            {
                                info[i - 1] = data[i];
                            }
                            CallBack_Set_ModConfig?.Invoke(port, mod, info);
                        }
                    }
                    break;
                // On the wire, 0x00 means enabled and 0x01 means disabled, the same encoding
                // Respond_Get_Enable_UI and Respond_Set_Enable_UI write. Any other byte leaves the
                // switch without raising the event.
                case CmmdEnum.CMD_Set_Enable_UI:
                    if (data.Length == 1)
                    {
                        bool enable;
                        if (data[0] == 0x00)
                        {
                            enable = true;
                        }
                        else if (data[0] == 0x01)
                        {
                            enable = false;
                        }
                        else
                        {
                            break;
                        }
                        CallBack_Set_Enable_UI?.Invoke(port, enable);
                    }
                    break;
                case CmmdEnum.CMD_Clear_SD:
                    if (data.Length == 0)
                    {
                        CallBack_Clear_SD?.Invoke(port);
                    }
                    break;
                #endregion

                // Error frames arriving from the peer are accepted and produce no action.
                case CmmdEnum.CMD_Error:
                    break;
            }
        }
        #endregion

        #region Delegate公开的方法

        /// <summary>
        /// Walks list_pkgBreaker by index and passes each breaker's Port to the per-port overload,
        /// so every connection that has a breaker gets a heartbeat.
        /// </summary>
        public void HeartBeat()
        {
            for (int i = 0; i < list_pkgBreaker.Count; i++)
            {
                HeartBeat(list_pkgBreaker[i].Port);
            }
        }

        /// <summary>
        /// The heartbeat is a single raw 0x00 byte, sent without the EF EF framing of
        /// CombineCmd_Now and under the same lock that CombineCmd takes.
        /// </summary>
        public void HeartBeat(string port)
        {
            lock (obj)
            {
                Send(port, new byte[] { 0x00 });
            }
        }

        /// <summary>
        /// 回复组选择，成功
        /// </summary>
        /// <param name="port">响应端口</param>
        /// <param name="group">选择编组</param>
        public void Respond_Get_Group(string port, GroupEnum group)
        {
            Respond_Get_Group(port, (byte)group);
        }

        /// <summary>
        /// 回复组选择，成功
        /// </summary>
        /// <param name="port">响应端口</param>
        /// <param name="group">选择编组</param>
        public void Respond_Get_Group(string port, byte group)
        {
            // The reply payload is the single group byte, which is 0 for middle power and 1 for
            // high power when the GroupEnum overload is used.
            byte[] data = new byte[] { group };
            CombineCmd(port, CmmdEnum.CMD_Get_Group, data);
        }

        /// <summary>
        /// 回复当前模块选择
        /// </summary>
        /// <param name="port">响应端口</param>
        /// <param name="mod">模块</param>
        public void Respond_Get_SelectedMod(string port, ModuleEnum mod)
        {
            Respond_Get_SelectedMod(port, (byte)mod);
        }

        /// <summary>
        /// 回复当前模块选择
        /// </summary>
        /// <param name="port">响应端口</param>
        /// <param name="mod">模块</param>
        public void Respond_Get_SelectedMod(string port, byte mod)
        {
            byte[] data = new byte[] { mod };
            CombineCmd(port, CmmdEnum.CMD_Get_SelectedMod, data);
        }

        /// <summary>
        /// 回复选定模块的信息
        /// </summary>
        /// <param name="port">响应端口</param>
        /// <param name="mod">模块</param>
        /// <param name="info">模块信息</param>
        public void Respond_Get_ModInfo(string port, ModuleEnum mod, byte[] info)
        {
            Respond_Get_ModInfo(port, (byte)mod, info);
        }

        /// <summary>
        /// 回复选定模块的信息
        /// </summary>
        /// <param name="port">响应端口</param>
        /// <param name="mod">模块</param>
        /// <param name="info">模块信息</param>
        public void Respond_Get_ModInfo(string port, byte mod, byte[] info)
        {
            // A null info sends only the module byte. Otherwise the payload is the module byte
            // followed by info, so mod 101 with info {7, 8} gives {101, 7, 8}.
            byte[] data;
            if (info == null)
            {
                data = new byte[] { mod };
            }
            else
            {
                data = new byte[info.Length + 1];
                data[0] = mod;
                info.CopyTo(data, 1);
            }
            CombineCmd(port, CmmdEnum.CMD_Get_ModInfo, data);
        }

        /// <summary>
        /// 回复激光开关状态
        /// </summary>
        /// <param name="port">响应端口</param>
        /// <param name="enable">开启与否</param>
        public void Respond_Get_Enable_UI(string port, bool enable)
        {
            // The new array starts at 0x00, the enabled value, and is set to 0x01 only when the
            // laser is disabled.
            byte[] data = new byte[1];
            if (!enable)
                data[0] = 0x01;
            CombineCmd(port, CmmdEnum.CMD_Get_Enable_UI, data);
        }

        /// <summary>
        /// 标记编辑的模块
        /// </summary>
        /// <param name="port">响应端口</param>
        /// <param name="mod">模块编号</param>
        public void Respond_Set_SelectedMod(string port, ModuleEnum mod)
        {
            Respond_Set_SelectedMod(port, (byte)mod);
        }

        /// <summary>
        /// 标记编辑的模块
        /// </summary>
        /// <param name="port">响应端口</param>
        /// <param name="mod">模块编号</param>
        public void Respond_Set_SelectedMod(string port, byte mod)
        {
            byte[] data = new byte[] { mod };
            CombineCmd(port, CmmdEnum.CMD_Set_SelectedMod, data);
        }

        /// <summary>
        /// 标记模块参数成功状态
        /// </summary>
        /// <param name="port">响应端口</param>
        /// <param name="mod">要标记的模块</param>
        /// <param name="success">成功与否</param>
        public void Respond_Set_ModInfo(string port, ModuleEnum mod, bool success)
        {
            Respond_Set_ModInfo(port, (byte)mod, success);
        }

        /// <summary>
        /// 标记模块参数成功状态
        /// </summary>
        /// <param name="port">响应端口</param>
        /// <param name="mod">要标记的模块</param>
        /// <param name="success">成功与否</param>
        public void Respond_Set_ModInfo(string port, byte mod, bool success)
        {
            // The payload is two bytes, the module and then the result (1 on success, 0 on
            // failure), sent under the same CMD_Set_ModConfig code that the request used.
            ResultEnum result = ResultEnum.Fail;
            if (success)
                result = ResultEnum.Success;
            byte[] data = new byte[] { mod, (byte)result };
            CombineCmd(port, CmmdEnum.CMD_Set_ModConfig, data);
        }

        /// <summary>
        /// 发送激光开启/关闭使能标志
        /// </summary>
        /// <param name="port">响应端口</param>
        /// <param name="enable">使能开关</param>
        public void Respond_Set_Enable_UI(string port, bool enable)
        {
            // Uses the same encoding that Receive expects for this command: 0x00 for enabled and
            // 0x01 for disabled.
            byte[] data = new byte[1];
            if (!enable)
                data[0] = 0x01;
            CombineCmd(port, CmmdEnum.CMD_Set_Enable_UI, data);
        }

        /// <summary>
        /// 清空数据是否成功
        /// </summary>
        /// <param name="port">响应端口</param>
        /// <param name="success">操作是否成功</param>
        public void Respond_Set_Clear_SD(string port, bool success)
        {
            // The payload is one result byte: 0x01 on success and 0x00 on failure.
            ResultEnum result = ResultEnum.Fail;
            if (success)
                result = ResultEnum.Success;
            byte[] data = new byte[] { (byte)result };
            CombineCmd(port, CmmdEnum.CMD_Clear_SD, data);
        }

        /// <summary>
        /// 回复激光状态/客户端与激光的通信故障状态
        /// </summary>
        /// <param name="port">响应端口</param>
        public void Respond_Error_Laser_NotConnected(string port)
        {
            // The payload is a single zero byte sent with the CMD_Error code (0xFF).
            byte[] data = new byte[1];
            CombineCmd(port, CmmdEnum.CMD_Error, data);
        }

        /// <summary>
        /// 报文池内数据量
        /// </summary>
        /// <param name="port">响应端口</param>
        /// <returns></returns>
        public int bufLen(string port)
        {
            // A null port reads the breaker at index 0, and a port with no matching breaker
            // returns 0.
            if (port == null)
            {
                return list_pkgBreaker[0].bufLen;
            }
            else
            {
                var subBreaker = from x in list_pkgBreaker where x.Port == port select x;
                if (subBreaker.Count() > 0)
                {
                    return subBreaker.ElementAt(0).bufLen;
                }
                else
                {
                    return 0;
                }
            }
        }
        #endregion

        #region Delegate私有方法

        /// <summary>
        /// 数组是否有意义
        /// </summary>
        /// <param name="buf">判定数组</param>
        /// <returns></returns>
        private bool NullArray(byte[] buf)
        {
            // Null and all-zero buffers both count as empty, and so does a zero-length array,
            // because the loop never runs. The receive paths use this result to count consecutive
            // zero-filled reads in miss_Times.
            if (buf == null)
            {
                return true;
            }
            else
            {
                for (int i = 0; i < buf.Length; i++)
                {
                    if (buf[i] != 0)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Every framed reply passes through this lock on obj, so building a frame and handing it
        /// to Send happen for one caller at a time. On the client path, Send's 150 ms pause is also
        /// held inside the lock.
        /// </summary>
        private void CombineCmd(string port, CmmdEnum cmd, byte[] dataToWrite)
        {
            lock (obj)
            {
                CombineCmd_Now(port, cmd, dataToWrite);
            }
        }

        private void CombineCmd_Now(string port, CmmdEnum cmd, byte[] dataToWrite)
        {
            // An n-byte payload gives a frame of 8 + n bytes: two 0xEF marker bytes, a four-byte
            // little-endian length equal to n + 2, the command byte, the payload, and a checksum
            // byte.
            int cmdDataLength = 0;
            if (dataToWrite != null)
            {
                cmdDataLength = dataToWrite.Length;
            }
            byte[] data = new byte[8 + cmdDataLength];

            #region 头文件填充
            data[0] = 0xef;
            data[1] = 0xef;
            // Each byte cast keeps only the low eight bits, so dividing by 0x100, 0x10000 and
            // 0x1000000 yields bytes 1 to 3 of the length. For n = 1 the length is 3 and is stored
            // as 03 00 00 00.
            data[2] = (byte)(2 + cmdDataLength);
            data[3] = (byte)((2 + cmdDataLength) / 0x100);
            data[4] = (byte)((2 + cmdDataLength) / 0x10000);
            data[5] = (byte)((2 + cmdDataLength) / 0x1000000);
            data[6] = Convert.ToByte(cmd);
            #endregion

            #region 数据填充
            if (dataToWrite != null)
            {
                for (int i = 0; i < dataToWrite.Length; i++)
                {
                    data[7 + i] = dataToWrite[i];
                }
            }
            #endregion

            #region 校验位域填充
            // The checksum is the sum of every earlier byte, truncated to its low byte. For
            // Respond_Get_Group with group 1 the frame begins EF EF 03 00 00 00 01 01, which sums
            // to 483 (0x1E3), so the last byte is 0xE3.
            UInt32 sumbit = 0;
            for (int i = 0; i < data.Length - 1; i++)
            {
                sumbit += data[i];
            }
            data[data.Length - 1] = (byte)sumbit;
            #endregion

            Send(port, data);
        }

        /// <summary>
        /// 客户端发送之用
        /// </summary>
        /// <param name="dataWrite">编译后的数据</param>
        private void Send(string port, byte[] dataWrite)
        {
            // Nothing is sent once Closing is set. A non-null port goes to the server-side path,
            // and null uses the client socket.
            if (Closing)
                return;
            if (port != null)
            {
                SendToSocket(port, dataWrite);
            }
            else
            {
                try
                {
                    // With roundSend on, the client connection is marked lost when more than 2000
                    // ms have passed since time_Last or more than 500 consecutive zero-filled
                    // reads have been counted. The send is still attempted afterwards.
                    if (roundSend)
                    {
                        list_pkgBreaker[0].time_Now = DateTime.Now;
                        if ((list_pkgBreaker[0].time_Now - list_pkgBreaker[0].time_Last).TotalMilliseconds > 2000 || list_pkgBreaker[0].miss_Times > 500)
                        {
                            Connected = false;
                        }
                    }
                    clientScoket.Send(dataWrite);
                }
                catch (Exception)
                {
                    // A failed send clears Connected and, unless shutdown is under way, rebuilds
                    // the client socket through ReconnectToServer, whose returned message is not
                    // checked here.
                    Connected = false;
                    if (!Closing)
                    {
                        ReconnectToServer();
                    }
                }
                // Every client send, successful or not, is followed by a 150 ms pause. When
                // reached through CombineCmd or HeartBeat this pause runs inside the lock, so
                // consecutive client frames go out at least 150 ms apart.
                Thread.Sleep(150);
            }
        }

        private void SendToSocket(string port, byte[] dataWrite)
        {
            if (Closing)
                return;
            // Server connections use a 10000 ms window instead of the client's 2000 ms, with the
            // same limit of 500 zero-filled reads. The breaker lookup requires that this port has
            // a breaker.
            if (roundSend)
            {
                var subBreaker = from x in list_pkgBreaker where x.Port == port select x;
                packageBreaker breaker = subBreaker.ElementAt(0);

                breaker.time_Now = DateTime.Now;
                if ((breaker.time_Now - breaker.time_Last).TotalMilliseconds > 10000 || breaker.miss_Times > 500)
                {
                    Connected = false;
                }
            }
            try
            {
                // The target is the socket whose remote endpoint text equals port. If none
                // matches, ElementAt throws and the catch clears Connected. The write itself runs
                // on a separate task, so its failures are handled in SendToClient, not here.
                var subSock = from x in socketList where x.client.Client.RemoteEndPoint.ToString() == port select x;
                AsyncSendToClient(subSock.ElementAt(0), dataWrite);
            }
            catch (Exception)
            {
                Connected = false;
            }
        }
        #endregion
        #endregion

        #region 程序退出处理

        /// <summary>
        /// 关闭发送与接收
        /// </summary>
        public void Close()
        {
            // The order of steps matters. Detaching Receive first stops frames from raising
            // callbacks, and the 500 ms pause gives running work time to finish. Only then does
            // Closing block further sends and imports, before both the client socket and the
            // server are stopped. Any exception is swallowed.
            try
            {
                Unbind();
                Thread.Sleep(500);

                // 关闭接收
                Closing = true;

                Stop_Socket();
                Stop_Server();
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// 接触事件
        /// </summary>
        private void Unbind()
        {
            // Removes Receive from every non-null breaker, so frames completed after this point
            // are no longer dispatched.
            foreach (var item in list_pkgBreaker)
            {
                if (item != null)
                {
                    item.PkgOut -= Receive;
                }
            }
        }

        // 是否进入关闭状态
        private bool Closing
        {
            get
            {
                return closing;
            }
            // Setting the flag also copies the value into every breaker currently in
            // list_pkgBreaker. Breakers added later are not touched by this setter.
            set
            {
                closing = value;
                foreach (var item in list_pkgBreaker)
                {
                    if (item != null)
                    {
                        item.Closing = value;
                    }
                }
            }
        }
        #endregion

        #region Delegate公开的方法

        /// <summary>
        /// TCP打开失败回调
        /// </summary>
        public event dMsg CallBack_OpenTcpFail;
        #endregion

        #region Server

        #region 变量
        /// <summary>
        /// 客户端连接列表
        /// </summary>
        private List<MySocket> socketList = new List<MySocket>();
        /// <summary>
        /// 是否退出线程
        /// </summary>
        private bool isExit = false;
        /// <summary>
        /// 监听对象
        /// </summary>
        private TcpListener myListener;
        #endregion

        #region 开启与关闭Server
        /// <summary>
        /// 开启服务
        /// </summary>
        public void Start_TCP_Server()
        {
            // Listens on port 2018 at an address built from a fixed long value and runs the accept
            // loop on its own thread. Any failure, such as the port already being in use, is
            // reported through CallBack_OpenTcpFail instead of being thrown.
            try
            {
                IPAddress localAddress = IPAddress.Any;
                localAddress = new IPAddress((long)1343492268);  //IP倒过来
                myListener = new TcpListener(localAddress, port);
                myListener.Start();
                AddTcpLog(string.Format("开始在{0}:{1}监听客户端", localAddress, port));
                Thread myThread = new Thread(ListenClientConnect);
                myThread.Start();
            }
            catch (Exception ex)
            {
                CallBack_OpenTcpFail?.Invoke(ex.Message);
            }
        }

        /// <summary>
        /// Close first stops any previous listener and sockets. isExit and Closing are then reset
        /// so the new receive threads and later sends are allowed to run.
        /// </summary>
        public void Start_TCP_Server(string adapterName)
        {
            Close();
            isExit = false;
            Closing = false;
            try
            {
                IPAddress localAddress = IPAddress.Any;
                string adapterIP = TCP_Helper.GetIPv4AddressByAdapterName(adapterName);
                string[] buf = adapterIP.Split(new char[] { '.' });
                long addr = 0;
                // IPAddress(long) takes the first octet in its lowest byte, so the octets are
                // folded from last to first. For an adapter address a.b.c.d, addr = ((d*256 +
                // c)*256 + b)*256 + a, which places a in bits 0 to 7 and d in bits 24 to 31.
                for (int i = buf.Length - 1; i >= 0; i--)
                {
                    addr = addr * 256 + Convert.ToInt32(buf[i]);
                }
                localAddress = new IPAddress(addr);
                myListener = new TcpListener(localAddress, port);
                myListener.Start();
                AddTcpLog(string.Format("开始在{0}:{1}监听客户端", localAddress, port));
                Thread myThread = new Thread(ListenClientConnect);
                myThread.Start();
            }
            catch (Exception ex)
            {
                CallBack_OpenTcpFail?.Invoke(ex.Message);
            }
        }

        #region 监听客户端连接
        /// <summary>
        /// 监听客户端请求的方法
        /// </summary>
        private void ListenClientConnect()
        {
            TcpClient newClient = null;

            while (true)
            {
                // 阻塞等待；Stop_Server停止监听时返回null
                ListenClient(out newClient);

                if (newClient != null)
                {
                    // Each client gets a MySocket and a packageBreaker keyed by the same remote
                    // endpoint string. That string is the port value that Receive, the Respond_
                    // methods, SendToSocket and RemoveSocket use to pair the two lists.
                    MySocket my = new MySocket(newClient);

                    socketList.Add(my);
                    packageBreaker breaker = new packageBreaker(newClient.Client.RemoteEndPoint.ToString());
                    breaker.PkgOut += Receive;
                    list_pkgBreaker.Add(breaker);
                    // Connected becomes true on any accepted client and is cleared only by the
                    // roundSend checks or by failed sends.
                    Connected = true;

                    // 封包切割器就绪后再开始接收，连接后立即发来的报文不会丢失
                    Thread receiveThread = new Thread(ReceiveData);
                    receiveThread.Start(my);
                    AddTcpLog(string.Format("[{0}]进入", newClient.Client.RemoteEndPoint));
                    AddTcpLog(string.Format("当前连接用户数：{0}", socketList.Count));
                    // The endpoint string raised here is the value to pass as port when replying
                    // to this client.
                    CallBack_Add_Socket?.Invoke(newClient.Client.RemoteEndPoint.ToString());
                }
                else
                {
                    break;
                }
            }

        }

        /// <summary>
        /// 监听客户端请求的方法
        /// </summary>
        private void ListenClient(out TcpClient newClient)
        {
            try
            {
                // AcceptTcpClient blocks until a client arrives. Any exception, including the one
                // raised when the listener is stopped, is turned into a null result.
                newClient = myListener.AcceptTcpClient();
            }
            catch
            {
                newClient = null;
            }
        }
        #endregion

        /// <summary>
        /// 接收客户端发送过来数据
        /// </summary>
        /// <param name="socket"></param>
        private void ReceiveData(object socketState)
        {
            MySocket mySocket = (MySocket)socketState;
            TcpClient socket = mySocket.client;

            // Runs on one thread per client until isExit is set. A null read means the connection
            // is gone: the thread removes the client itself unless shutdown is under way, in which
            // case Stop_Server does the removal, and then it exits.
            while (!isExit)
            {
                try
                {
                    byte[] receiveMessage = null;
                    ReceiveMessage(mySocket, out receiveMessage);

                    if (receiveMessage == null)
                    {
                        if (!isExit)
                        {
                            AddTcpLog(string.Format("与{0}失去联系，已终止接收该用户信息", socket.Client.RemoteEndPoint));
                            RemoveSocket(mySocket);
                        }
                        return;
                    }

                    if (receiveMessage.Length > 0)
                    {
                        // The payload is logged as UTF-8 text and then handed to the breaker for
                        // this endpoint.
                        AddTcpLog(string.Format("来自[{0}]:{1}", mySocket.client.Client.RemoteEndPoint, Encoding.UTF8.GetString(receiveMessage)));
                        ImportTcpData(mySocket.client.Client.RemoteEndPoint.ToString(), receiveMessage);
                    }
                    else
                    {
                        // An empty read means no bytes were waiting, and the 1 ms sleep keeps this
                        // polling loop from spinning.
                        Thread.Sleep(1);
                    }
                }
                catch (Exception)
                {

                }
            }

        }

        /// <summary>
        /// 接收客户端发来的信息
        /// </summary>
        /// <param name="socket"></param>
        /// <param name="receiveMessage"></param>
        private void ReceiveMessage(MySocket socket, out byte[] receiveData)
        {

            try
            {
                // Returns null when the client is disconnected or a socket call fails, and an
                // empty array when no data is waiting. ReceiveData treats the empty array as a cue
                // to poll again.
                if (socket.client.Connected)
                {
                    // 可读却无数据：对方已关闭连接
                    if (socket.client.Client.Poll(0, SelectMode.SelectRead) && socket.client.Available == 0)
                    {
                        receiveData = null;
                        return;
                    }
                    // Reads exactly the bytes already buffered, so one call can return part of a
                    // frame or more than one frame. ImportTcpData passes those bytes on unchanged.
                    int recv = socket.client.Available;
                    receiveData = new byte[recv];
                    socket.client.Client.Receive(receiveData);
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

        /// <summary>
        /// 导入数据
        /// </summary>
        /// <param name="buf"></param>
        private void ImportTcpData(string port, byte[] data)
        {
            // Skipped entirely while Closing is set. Listening stays true only for the length of
            // one import and is reset in finally even when the breaker throws.
            if (Closing)
                return;
            try
            {
                Listening = true;
                var subBreaker = from x in list_pkgBreaker where x.Port == port select x;
                if (subBreaker.Count() > 0)
                {
                    subBreaker.ElementAt(0).dataInport(data);
                    // Each zero-filled chunk increments miss_Times and any chunk with a non-zero
                    // byte resets it, so the roundSend checks see only consecutive zero reads.
                    // Data from an endpoint with no breaker is dropped.
                    if (NullArray(data))
                    {
                        subBreaker.ElementAt(0).miss_Times++;
                    }
                    else
                    {
                        subBreaker.ElementAt(0).miss_Times = 0;
                    }
                }
            }
            catch (Exception)
            {

            }
            finally
            {
                Listening = false;
            }
        }

        #region 向特定客户端发送数据
        /// <summary>
        /// 异步向一个指定的客户端发送消息
        /// </summary>
        /// <param name="socketWrap"></param>
        /// <param name="message"></param>
        private void AsyncSendToClient1(MySocket socket, byte[] data)
        {
            if (socket != null)
            {
                //异步调用向单个客户端发送消息
                Task task = Task.Run(() => SendToClient(socket, data));

                while (!task.IsCompleted)
                {
                    if (isExit)
                    {
                        break;
                    }
                    Thread.Sleep(250);
                }
                task.Wait();
            }
        }

        /// <summary>
        /// 异步向一个指定的客户端发送消息
        /// </summary>
        /// <param name="socketWrap"></param>
        /// <param name="message"></param>
        private void AsyncSendToClient(MySocket socket, byte[] data)
        {
            // Starts the write on the thread pool and returns at once, so a caller holding the
            // lock in CombineCmd does not wait for the network.
            if (socket != null)
            {
                //异步调用向单个客户端发送消息
                Task.Run(() => SendToClient(socket, data));
            }
        }

        /// <summary>
        /// 向一个指定的客户端发送消息
        /// </summary>
        /// <param name="socketWrap"></param>
        /// <param name="message"></param>
        private void SendToClient(MySocket socket, byte[] message)
        {
            // A failed write or flush removes the client, which also drops its breaker and closes
            // the socket.
            if (socket != null)
            {
                try
                {
                    socket.bw.Write(message);
                    socket.bw.Flush();
                    AddTcpLog(string.Format("向[{0}]发送：{1}", socket.client.Client.RemoteEndPoint, Encoding.UTF8.GetString(message)));
                }
                catch (Exception)
                {
                    AddTcpLog(string.Format("向[{0}]发送信息失败", socket.client.Client.RemoteEndPoint));
                    RemoveSocket(socket);
                }
            }
        }
        #endregion


        #region TCP连接回调事件
        public delegate void Str_Delegate(string str);
        /// <summary>
        /// 打印
        /// </summary>
        public event Str_Delegate CallBack_TCP_Log;
        /// <summary>
        /// 新增套接口
        /// </summary>
        public event Str_Delegate CallBack_Add_Socket;
        /// <summary>
        /// 移除套接口
        /// </summary>
        public event Str_Delegate CallBack_Remove_Socket;
        #endregion
        /// <summary>
        /// 添加关键字
        /// </summary>
        /// <param name="str">关键字</param>
        private void AddTcpLog(string str)
        {
            // All diagnostic text goes through CallBack_TCP_Log and is discarded when nothing
            // subscribes.
            CallBack_TCP_Log?.Invoke(str);
        }
        /// <summary>
        /// 将一个客户端连接从连接列表中移除
        /// </summary>
        /// <param name="socketWrap">要移除的客户端连接</param>
        private void RemoveSocket(MySocket socket)
        {
            // The callback and the breaker lookup both read RemoteEndPoint before socket.Close,
            // because the endpoint string is the key that identifies this client. The lookup
            // requires a breaker with that key.
            CallBack_Remove_Socket?.Invoke(socket.client.Client.RemoteEndPoint.ToString());
            socketList.Remove(socket);
            var subBreaker = from x in list_pkgBreaker where x.Port == socket.client.Client.RemoteEndPoint.ToString() select x;
            list_pkgBreaker.Remove(subBreaker.ElementAt(0));
            socket.Close();
            AddTcpLog(string.Format("当前连接用户数：{0}", socketList.Count));
        }
        /// <summary>
        /// 停止监听客户端请求
        /// </summary>
        private void Stop_Server()
        {
            AddTcpLog("开始停止服务，并依次使用户退出！");
            // isExit is set first, so receive threads that see their sockets close will exit
            // without calling RemoveSocket themselves. The list is walked backwards because each
            // RemoveSocket call shrinks it.
            isExit = true;
            if (socketList != null)
            {
                if (socketList.Count > 0)
                {
                    for (int i = socketList.Count - 1; i >= 0; i--)
                    {
                        RemoveSocket(socketList[i]);
                    }
                }
            }
            if (myListener != null)
            {
                // Stopping the listener makes the blocked AcceptTcpClient fail, which ends
                // ListenClientConnect.
                myListener.Stop();
                myListener = null;
            }
        }
        #endregion

        #endregion

        #region Client

        #region 变量与常量定义
        private Thread thread_Client;
        private Socket clientScoket;
        private string remoteTcpServerIP;
        /// <summary>
        /// CallBackMethod signals timeoutObject when a connect attempt finishes, and isConn carries
        /// the outcome back to Connectttt.
        /// </summary>
        private ManualResetEvent timeoutObject;
        bool isConn;
        /// <summary>
        /// 最近一次接收的时间与字节数
        /// </summary>
        public string last_TimeStr_Receive_Unchecked = "";
        #endregion

        #region 关闭
        /// <summary>
        /// 停止
        /// </summary>
        private void Stop_Socket()
        {
            if (thread_Client != null)
            {
                // 下面关闭套接字即结束接收线程
                thread_Client = null;
            }
            if (clientScoket != null)
            {
                clientScoket.Close();
                clientScoket.Dispose();
                clientScoket = null;
            }
        }
        #endregion

        #region 重连
        /// <summary>
        /// 用户连接
        /// </summary>
        /// <param name="ip">服务器IP</param>
        public string ConnectToServer(string ip)
        {
            // Returns null on success and an error text otherwise. Each attempt creates a new
            // socket and event and waits up to 3000 ms. Only on success does it start the receive
            // thread, clear Closing and add a breaker created with a null port.
            try
            {
                remoteTcpServerIP = ip;
                clientScoket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                isConn = false;
                timeoutObject = new ManualResetEvent(false);
                if (Connectttt(3000))
                {
                    Connected = true;
                    thread_Client = new Thread(ReceiveMessage);
                    thread_Client.Start();
                    Closing = false;
                    packageBreaker breaker = new packageBreaker(null);
                    breaker.PkgOut += Receive;
                    list_pkgBreaker.Add(breaker);
                    return null;
                }
                else
                {
                    return "Timeout!\n连接超时！";
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// 连接
        /// </summary>
        /// <param name="timeout"></param>
        /// <returns></returns>
        private bool Connectttt(int timeout)
        {
            //开始一个对远程主机连接的异步请求
            clientScoket.BeginConnect(new IPEndPoint(IPAddress.Parse(remoteTcpServerIP), port), new AsyncCallback(CallBackMethod), clientScoket);
            //设置连接超时
            if (!timeoutObject.WaitOne(timeout, false))
            {
                // On timeout the socket is closed. The result is whatever isConn holds, which
                // stays false unless CallBackMethod has already set it.
                clientScoket.Close();
            }
            return isConn;
        }

        /// <summary>
        /// 异步连接回调函数
        /// </summary>
        /// <param name="asyncresult"></param>
        private void CallBackMethod(IAsyncResult asyncresult)
        {
            // Runs when BeginConnect completes. EndConnect throws if the attempt failed or the
            // timeout closed the socket, leaving isConn false. The finally always signals
            // timeoutObject, so the waiting thread wakes on success and on failure alike.
            try
            {
                //用异步状态还原套接字对象
                clientScoket = asyncresult.AsyncState as System.Net.Sockets.Socket;
                if (clientScoket != null)
                {
                    //结束挂起的异步连接请求
                    clientScoket.EndConnect(asyncresult);
                    //线程通信，通知主线程连接成功
                    isConn = true;
                }
            }
            catch (Exception)
            {
                isConn = false;//连接状态，由回调函数的连接是否正常决定
            }
            finally
            {
                timeoutObject.Set();
            }
        }

        /// <summary>
        /// 重连
        /// </summary>
        private string ReconnectToServer()
        {
            // Tears down the current client socket, ignoring any errors, then connects again to
            // the last IP passed to ConnectToServer.
            try
            {
                if (thread_Client != null)
                {
                    // 下面关闭套接字即结束接收线程
                    thread_Client = null;
                }
                if (clientScoket != null)
                {
                    clientScoket.Close();
                    clientScoket.Dispose();
                    clientScoket = null;
                }
            }
            catch (Exception)
            {
            }
            return ConnectToServer(remoteTcpServerIP);
        }
        #endregion

        /// <summary>
        /// 接收来自服务端的信息
        /// </summary>
        private void ReceiveMessage()
        {
            // 本线程只读自己的套接字，套接字关闭后退出
            Socket socket = clientScoket;
            try
            {
                while (true)
                {
                    // Drains whatever is available and feeds it to the breaker at index 0. It also
                    // records a timestamp and byte count in last_TimeStr_Receive_Unchecked, so a
                    // 12-byte read produces a string ending in a tab and "12 bytes".
                    if (socket.Connected)
                    {
                        int recv = socket.Available;
                        if (recv > 0)
                        {
                            last_TimeStr_Receive_Unchecked = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "\t" + recv.ToString() + " bytes";
                            byte[] data = new byte[recv];
                            socket.Receive(data);
                            list_pkgBreaker[0].dataInport(data);
                            if (NullArray(data))
                            {
                                list_pkgBreaker[0].miss_Times++;
                            }
                            else
                            {
                                list_pkgBreaker[0].miss_Times = 0;
                            }
                        }
                        else
                        {
                            Thread.Sleep(1);
                        }
                    }
                    else
                    {
                        break;
                    }
                }
            }
            catch (Exception)
            {
                try
                {
                    // Only the socket this thread started with is closed. If ReconnectToServer has
                    // already installed a new clientScoket, that socket is left alone.
                    if (clientScoket == socket)
                    {
                        clientScoket.Close();
                        clientScoket.Dispose();
                        clientScoket = null;
                    }
                }
                catch (Exception)
                {
                }
            }
        }
        #endregion

        #endregion

        #region Delegate定义
        /// <summary>
        /// 客户端发送数据
        /// </summary>
        /// <param name="socket"></param>
        /// <param name="message"></param>
        private delegate void SendToClientDelegate(MySocket socket, byte[] message);

        /// <summary>
        /// 监听客户端请求
        /// </summary>
        /// <param name="client"></param>
        private delegate void ListenClientDelegate(out TcpClient client);

        /// <summary>
        /// 接收客户端信息
        /// </summary>
        /// <param name="socket"></param>
        /// <param name="receiveMessage"></param>
        private delegate void ReceiveMessageDelegate(MySocket socket, out byte[] receiveMessage);

        /// <summary>
        /// 报文传递
        /// </summary>
        /// <param name="port"></param>
        /// <param name="mod"></param>
        public delegate void dReceive_Mod(string port, ModuleEnum mod);
        /// <summary>
        /// Carries the module and its configuration bytes, with the module byte already removed
        /// from the array.
        /// </summary>
        public delegate void dReceive_Mod_Array(string port, ModuleEnum mod, byte[] data);
        public delegate void dReceive_NoParam(string port);
        public delegate void dReceive_bool(string port, bool enable);
        public delegate void dMsg(string msg);

        /// <summary>
        /// Receive raises these with the port of the breaker that delivered the frame, and the
        /// matching Respond_ method takes that same port to send the reply.
        /// </summary>
        public event dReceive_NoParam CallBack_Get_Group;
        public event dReceive_NoParam CallBack_Get_SelectedMod;
        public event dReceive_NoParam CallBack_Get_ModInfo;
        public event dReceive_NoParam CallBack_Get_Enable_UI;
        public event dReceive_Mod CallBack_Set_SelectedMod;
        public event dReceive_Mod_Array CallBack_Set_ModConfig;
        public event dReceive_bool CallBack_Set_Enable_UI;
        public event dReceive_NoParam CallBack_Clear_SD;
        #endregion
    }
}
