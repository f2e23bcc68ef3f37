/*
 * Decodes reply frames from the main control board, its modules, power units and the external
 * devices behind the board, and turns each one into cached state plus callback events. Receive
 * first refreshes link timing, drops TCP replies from clients other than the selected user, and
 * counts the reply. It then dispatches by address and command code. The same code means different
 * things on different boards, so a fixed chain of checks runs before the main switch and takes
 * priority: FPGA version, Receive_Members, Receive_FPGA, the PD/ILD/TLD ranges, time limits,
 * passwords, then Receive_PS. Decoded values are written into shared per-module stores
 * (dic_Module, dic_Ver_*, alarmTimes) before the matching callback fires, and composite replies
 * are split and fed back into Receive one segment at a time.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace DradaVan
{
    public partial class DradaVan
    {
        /// <summary>
        /// 应答处理：packageBreaker 切出一帧 EF EF LEN ADDR CMD DATA SUM 后调用
        /// port: 串口/TCP客户端为 null，TCP服务器模式为客户端的 endpoint
        /// 应答数据的格式与对应指令的写入格式相同（小端，同样的缩放）
        /// </summary>
        void Receive(string port, byte addr, byte cmd, byte[] data)
        {
            // 通讯计时：收到应答即为连接正常
            packageBreaker pkg = list_pkgBreaker.FirstOrDefault(p => p != null && p.Port == port);
            // The match is on Port equality, so when port is null (serial or TCP client) the
            // breaker whose Port is null is the one refreshed.
            if (pkg != null)
            {
                // Any reply, whatever its command, restarts the silence timer and clears the
                // missed-reply count for that link.
                pkg.time_Last = DateTime.Now;
                pkg.miss_Times = 0;
            }
            // TCP服务器模式: 只处理选中用户的应答, 并确认重发队列
            if (port != null)
            {
                // Receive_TCP_User sees every client's reply, including clients that are not
                // selected; everything after this point is only for the selected user.
                Receive_TCP_User(port, cmd, data);
                // Replies from other TCP clients stop here, so they never change Connected, the
                // counters or any module state.
                if (port != SelectedUser)
                    return;
                // CheckCmdNo runs only for the selected user and only after the user filter.
                CheckCmdNo(cmd);
            }
            // Connected is raised for every reply that passes the filter, even one whose address
            // is rejected just below.
            Connected = true;
            // times_Receive is indexed by command code, and the bound check keeps a table shorter
            // than 256 entries from being overrun by a high code.
            if (cmd < times_Receive.Length)
                times_Receive[cmd]++;
            // The byte count adds the six framing bytes (two EF, LEN, ADDR, CMD, SUM) to the
            // payload, so a 4-byte payload is logged as 10 bytes.
            last_TimeStr_Receive_Checked = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "\t" + (data.Length + 6).ToString() + " bytes";

            // 主控板后面的外部设备（空调、冷水机、除湿机）: 指令码与模块指令重叠, 先按地址分派
            if (addr == (byte)External_Device_Addr.Device1)
            {
                // External-device replies with no payload are ignored; a non-empty one goes to
                // Receive_External_Device, which assumes at least one byte.
                if (data.Length > 0)
                    Receive_External_Device(cmd, data);
                // This path returns before any module bookkeeping, so external devices never touch
                // dic_InitMod, myGroup or dic_Module keys other than the main board's.
                return;
            }
            // Addresses outside ModuleEnum are dropped silently, after the connection bookkeeping
            // above has already run.
            if (!Enum.IsDefined(typeof(ModuleEnum), (int)addr))
                return;
            // Past this point mod is always a defined ModuleEnum value, which every dictionary
            // lookup below relies on.
            ModuleEnum mod = (ModuleEnum)addr;

            // 首次应答决定机型分组: 255 应答 => 中功率, 254 应答 => 高功率 (同时设置 selectedMod)
            if (selectedMod == null)
            {
                // The group is chosen only while selectedMod is still null; a reply from any other
                // module in that window leaves myGroup unchanged.
                if (mod == ModuleEnum.ALL)
                    myGroup = GroupEnum.Mid_Power_中功率;
                else if (mod == ModuleEnum.MainCtrlBoard)
                    myGroup = GroupEnum.High_Power_高功率;
            }
            // Only modules already present in dic_InitMod are flagged; an unlisted module is never
            // added.
            if (dic_InitMod.ContainsKey(mod))
                dic_InitMod[mod] = true;

            // Every branch below reads data[0] or more, and this early return guarantees at least
            // one payload byte.
            if (data.Length == 0)
                return;

            // 同一指令码在不同板上含义不同：主控板的 0x41 是 FPGA 版本（模块上是泵选择），FPGA 模块的 0x2e 是 FPGA 版本（主控板上是背光锁光标志）
            if ((mod == ModuleEnum.MainCtrlBoard && cmd == (byte)CmmdEnum.CMD_MB_FPGA_Ver) ||
                (mod != ModuleEnum.MainCtrlBoard && cmd == (byte)CmmdEnum.CMD_3000B_FPGA_Ver && IsFPGA(mod)))
            {
                // The version is stored in dic_Ver_FPGA before Receive_Version and the callbacks
                // run, so handlers can read the new value from the dictionary.
                VersionInfo ver = new VersionInfo(data);
                dic_Ver_FPGA[mod] = ver;
                Receive_Version(mod, 1, ver);
                // init_FPGA_MB makes the main-board FPGA initialisation callback a one-shot: later
                // version replies skip it.
                if (mod == ModuleEnum.MainCtrlBoard && !init_FPGA_MB)
                {
                    init_FPGA_MB = true;
                    if (Init_FPGA_MB_CallBack != null)
                        Init_FPGA_MB_CallBack();
                }
                if (CallBack_FPGA_VersionStr != null)
                    CallBack_FPGA_VersionStr(mod, ver.ToString());
                // Returning here keeps these two codes away from Receive_Members and the switch
                // for the boards where they mean FPGA version.
                return;
            }

            // Receive_Members returning true means the reply is fully handled; false lets the
            // board-specific checks below try the same code.
            if (Receive_Members(mod, cmd, data))
                return;

            // FPGA 模块 (3000B) 的采样与功率另有一套指令码含义 (Control.cs)
            if (mod != ModuleEnum.MainCtrlBoard && IsFPGA(mod) && Receive_FPGA(mod, cmd, data))
                return;
            // 主控板 (FPGA 主控) 的 PD1..PD7 与 PD 增益 1..10 (0x60..0x69)
            if (mod == ModuleEnum.MainCtrlBoard)
            {
                // The PD number is the index in MB_PD_Cmds plus one, so CMD_K, at index 5, is read
                // as PD6 on the main board and never reaches the K case of the switch there.
                int pd = Array.IndexOf(MB_PD_Cmds, cmd);
                if (pd >= 0)
                {
                    // ArrayToInt reads up to four little-endian bytes, so a 2-byte reading
                    // {0x34,0x12} arrives as 4660.
                    Do_PD(mod, pd + 1, ArrayToInt(data));
                    return;
                }
                // Ten consecutive codes starting at CMD_MB_PD1_Gain are PD gains 1..10 on the main
                // board.
                if (cmd >= (byte)CmmdEnum.CMD_MB_PD1_Gain && cmd < (byte)CmmdEnum.CMD_MB_PD1_Gain + 10)
                {
                    // The gain number is the offset plus one, so CMD_MB_PD1_Gain + 3 becomes gain
                    // 4, taken from the first payload byte.
                    Do_PD_Gain_MB(cmd - (byte)CmmdEnum.CMD_MB_PD1_Gain + 1, data[0]);
                    return;
                }
            }
            // FPGA 模块的 PD1..PD8 与 CombinerTemp/TLD1..4 共用 0x5c..0x63
            if (mod != ModuleEnum.MainCtrlBoard && cmd >= (byte)CmmdEnum.CMD_3000B_PD1 && cmd < (byte)CmmdEnum.CMD_3000B_PD1 + 8 && IsFPGA(mod))
            {
                // PD1..PD8 map from offset 0..7, so CMD_3000B_PD1 + 7 is PD8; IsFPGA is checked
                // last, so non-FPGA modules fall through to the ILD/TLD ranges.
                Do_PD(mod, cmd - (byte)CmmdEnum.CMD_3000B_PD1 + 1, ArrayToInt(data));
                return;
            }
            // 泵浦电流 ILD1..12 (0x50..0x5b), ILD13..24 (0xa0..0xab); 主控板上 0x50..0x58 是其他设置
            if (mod != ModuleEnum.MainCtrlBoard && cmd >= (byte)CmmdEnum.CMD_ILD1 && cmd <= (byte)CmmdEnum.CMD_ILD12)
            {
                // The pump number is the offset from CMD_ILD1 plus one, so CMD_ILD1 + 4 is pump 5.
                Do_Current_Pump(mod, cmd - (byte)CmmdEnum.CMD_ILD1 + 1, ArrayToInt(data));
                // Do_Alarm_I_Single compares the current held in buf_Current for this pump against
                // PumpI_Thr, so it is called after Do_Current_Pump has processed the new reading.
                Do_Alarm_I_Single(mod, cmd - (byte)CmmdEnum.CMD_ILD1 + 1);
                return;
            }
            if (mod != ModuleEnum.MainCtrlBoard && cmd >= (byte)CmmdEnum.CMD_ILD13 && cmd <= (byte)CmmdEnum.CMD_ILD24)
            {
                // The second bank starts at pump 13, so CMD_ILD13 + 2 is pump 15; the same
                // single-pump alarm check follows.
                Do_Current_Pump(mod, cmd - (byte)CmmdEnum.CMD_ILD13 + 13, ArrayToInt(data));
                Do_Alarm_I_Single(mod, cmd - (byte)CmmdEnum.CMD_ILD13 + 13);
                return;
            }
            // 泵浦温度 TLD1..12 (0x60..0x6b)
            if (mod != ModuleEnum.MainCtrlBoard && cmd >= (byte)CmmdEnum.CMD_TLD1 && cmd <= (byte)CmmdEnum.CMD_TLD12)
            {
                // For FPGA modules the higher TLD codes have already been taken by Receive_FPGA,
                // so this mapping serves them only for codes that Receive_FPGA returns false on.
                Do_Temp_Pump(mod, cmd - (byte)CmmdEnum.CMD_TLD1 + 1, ArrayToInt(data));
                return;
            }

            // 期限 1..6 行 (厂家: 月, 1字节; 代理: 月1字节 或 天2字节) 与密码 1..6 行 (6个ASCII)
            if (cmd >= (byte)CmmdEnum.CMD_Manufacturer_TimeLimit1 && cmd < (byte)CmmdEnum.CMD_Manufacturer_TimeLimit1 + 6)
            {
                // row is 0..5 and indexes time_Limit_Manf directly, while the callback reports
                // rows 1..6.
                int row = cmd - (byte)CmmdEnum.CMD_Manufacturer_TimeLimit1;
                time_Limit_Manf[row] = ArrayToTimeLimit_Months(data);
                if (CallBack_TimeLimit_Manf != null)
                    CallBack_TimeLimit_Manf(mod, row + 1, time_Limit_Manf[row].Value);
                return;
            }
            if (cmd >= (byte)CmmdEnum.CMD_Agent_TimeLimit1 && cmd < (byte)CmmdEnum.CMD_Agent_TimeLimit1 + 6)
            {
                int row = cmd - (byte)CmmdEnum.CMD_Agent_TimeLimit1;
                // The precision flag is taken from the latest agent row that arrives: 2 bytes
                // means days, anything else means months, so rows of mixed length overwrite each
                // other's setting.
                accuracy_Agent = data.Length == 2;
                // The same payload length decides the decoder, so a 2-byte reply is days and a
                // 1-byte reply is months.
                time_Limit_Agent[row] = data.Length == 2 ? ArrayToTimeLimit_Days(data) : ArrayToTimeLimit_Months(data);
                if (CallBack_TimeLimit_Agent != null)
                    CallBack_TimeLimit_Agent(mod, row + 1, time_Limit_Agent[row].Value);
                return;
            }
            if (cmd >= (byte)CmmdEnum.CMD_Manufacturer_Password1 && cmd < (byte)CmmdEnum.CMD_Manufacturer_Password1 + 6)
            {
                // Password rows are reported 1..6 with the decoded text and are not cached here.
                if (CallBack_Password_Manf != null)
                    CallBack_Password_Manf(mod, cmd - (byte)CmmdEnum.CMD_Manufacturer_Password1 + 1, ArrayToPassword(data));
                return;
            }
            if (cmd >= (byte)CmmdEnum.CMD_Agent_Password1 && cmd < (byte)CmmdEnum.CMD_Agent_Password1 + 6)
            {
                if (CallBack_Password_Agent != null)
                    CallBack_Password_Agent(mod, cmd - (byte)CmmdEnum.CMD_Agent_Password1 + 1, ArrayToPassword(data));
                return;
            }

            // Power-unit codes start at CMD_PS_SN; Receive_PS returns false for codes it does not
            // know, so those still reach the switch.
            if (cmd >= (byte)CmmdEnum.CMD_PS_SN && Receive_PS(mod, cmd, data))
                return;

            // Only codes not consumed above get here, so some cases run only for particular
            // boards; for example, the ILD cases only ever see the main board.
            switch ((CmmdEnum)cmd)
            {
                #region 基本信息 期限
                case CmmdEnum.CMD_ModuleID:
                    // An ID byte outside ModuleEnum is stored and reported as null instead of an
                    // undefined enum value.
                    dic_Module[mod].Module_ID = Enum.IsDefined(typeof(ModuleEnum), (int)data[0]) ? (ModuleEnum?)data[0] : null;
                    if (CallBack_ModuleID != null)
                        CallBack_ModuleID(mod, dic_Module[mod].Module_ID);
                    break;
                case CmmdEnum.CMD_Production_Date:
                    // 年(低,高) 月 日
                    dic_Module[mod].Production_Date = ArrayToDate(data);
                    if (CallBack_Production_Date != null)
                        CallBack_Production_Date(mod, dic_Module[mod].Production_Date);
                    break;
                case CmmdEnum.CMD_Machine_Date:
                    // The machine date is kept separately so that a later time reply can be
                    // combined with it.
                    dic_Module[mod].Machine_Date = ArrayToDate(data);
                    if (CallBack_Machine_Date != null)
                        CallBack_Machine_Date(mod, dic_Module[mod].Machine_Date);
                    break;
                case CmmdEnum.CMD_Machine_Time:
                    // 时 分 秒
                    dic_Module[mod].Machine_Time = data.Length >= 3 && data[0] < 24 && data[1] < 60 && data[2] < 60 ? DateTime.Today.Add(new TimeSpan(data[0], data[1], data[2])) : (DateTime?)null;
                    if (dic_Module[mod].Machine_Date != null && dic_Module[mod].Machine_Time != null)
                        DateTimeMCU = dic_Module[mod].Machine_Date.Value.Date + dic_Module[mod].Machine_Time.Value.TimeOfDay;
                    if (CallBack_Machine_Time != null)
                        CallBack_Machine_Time(mod, dic_Module[mod].Machine_Time);
                    break;
                case CmmdEnum.CMD_ExpiryDate:
                    // ASCII yyyyMMdd
                    dic_Module[mod].Expiry_Time = IsNullValue(data) || data.Length < 8 ? (DateTime?)null : ArrayToDateTime(data);
                    if (CallBack_Expiry_Date != null)
                        CallBack_Expiry_Date(mod, dic_Module[mod].Expiry_Time);
                    break;
                case CmmdEnum.CMD_Language:
                    // The byte is cast to LanguageEnum without a range check, so an unknown byte
                    // reaches the handler as an undefined enum value.
                    if (CallBack_Language != null)
                        CallBack_Language((LanguageEnum)data[0]);
                    break;
                case CmmdEnum.CMD_Manufacturer_Super_Password:
                    if (CallBack_Super_Password_Manf != null)
                        CallBack_Super_Password_Manf(mod, ArrayToPassword(data));
                    break;
                case CmmdEnum.CMD_Agent_Super_Password:
                    if (CallBack_Super_Password_Agent != null)
                        CallBack_Super_Password_Agent(mod, ArrayToPassword(data));
                    break;
                case CmmdEnum.CMD_DueInfo:
                    // 到期的行号 (0 = 未到期): 厂家, 代理
                    {
                        // A one-byte reply has no agent byte, so agent defaults to 0, meaning not
                        // due.
                        int manf = data[0], agent = data.Length > 1 ? data[1] : 0;
                        // Main-board due flags live in mainBoard_AlarmTimes, while module flags
                        // live in the per-module alarmTimes entry.
                        if (mod == ModuleEnum.MainCtrlBoard)
                        {
                            mainBoard_AlarmTimes.Due_Manufacturer = manf > 0;
                            mainBoard_AlarmTimes.Due_Agent = agent > 0;
                        }
                        else
                        {
                            alarmTimes[mod].Due_Manufacturer = manf > 0;
                            alarmTimes[mod].Due_Agent = agent > 0;
                        }
                        // The callbacks get the raw row number, not the flag; 0 means not due, and
                        // 3 would mean row 3 has expired.
                        if (CallBack_Due_Manufacturer != null)
                            CallBack_Due_Manufacturer(mod, manf);
                        if (CallBack_Due_Agent != null)
                            CallBack_Due_Agent(mod, agent);
                    }
                    break;
                case CmmdEnum.CMD_LimitFlag:
                    // 0x55 加密使能, 0x00 未使能
                    if (CallBack_LimitFlag != null)
                        CallBack_LimitFlag(mod, data[0] == 0x55 ? true : data[0] == 0x00 ? false : (bool?)null);
                    break;
                case CmmdEnum.CMD_Time_Summary_Total:
                    // 运行秒数, 出光秒数 (各4字节)
                    dic_Module[mod].Run_Time_Total_Seconds = (uint)ArrayToInt(data, 0, 4);
                    // If the reply has only 4 bytes, the read from offset 4 finds no bytes and
                    // yields 0.
                    dic_Module[mod].Output_Time_Total_Seconds = (uint)ArrayToInt(data, 4, 4);
                    if (CallBack_Run_Time_Total != null)
                        CallBack_Run_Time_Total(mod, dic_Module[mod].Run_Time_Total_Seconds.Value);
                    if (CallBack_Output_Time_Total != null)
                        CallBack_Output_Time_Total(mod, dic_Module[mod].Output_Time_Total_Seconds.Value);
                    break;
                case CmmdEnum.CMD_Time_Summary_ThisTime:
                    // This uses the same layout as the total counters, for the current session.
                    dic_Module[mod].Run_Time_ThisTime_Seconds = (uint)ArrayToInt(data, 0, 4);
                    dic_Module[mod].Output_Time_ThisTime_Seconds = (uint)ArrayToInt(data, 4, 4);
                    if (CallBack_Run_Time_ThisTime != null)
                        CallBack_Run_Time_ThisTime(mod, dic_Module[mod].Run_Time_ThisTime_Seconds.Value);
                    if (CallBack_Output_Time_ThisTime != null)
                        CallBack_Output_Time_ThisTime(mod, dic_Module[mod].Output_Time_ThisTime_Seconds.Value);
                    break;
                case CmmdEnum.CMD_First_Leave_Factory_Lock:
                    // This flag has only two states: 0x5A is locked and any other byte is
                    // unlocked.
                    dic_Module[mod].First_Leave_Factory_Lock = data[0] == 0x5A;
                    if (CallBack_First_Leave_Factory_Lock != null)
                        CallBack_First_Leave_Factory_Lock(mod, data[0] == 0x5A);
                    break;
                // The module and main-board variants of this command share one handler and one
                // cache field.
                case CmmdEnum.CMD_Enable_BaseInfo:
                case CmmdEnum.CMD_Enable_BaseInfo_MB:
                    dic_Module[mod].Enable_BaseInfo = data[0] == 0xAA;
                    if (CallBack_Enable_BaseInfo != null)
                        CallBack_Enable_BaseInfo(mod, data[0] == 0xAA);
                    break;
                case CmmdEnum.CMD_Lease_Mode_Enable:
                    // 0xAA enables, 0x55 disables, and any other byte is stored as null.
                    dic_Module[mod].Lease_Mode_Enable = data[0] == 0xAA ? true : data[0] == 0x55 ? false : (bool?)null;
                    if (CallBack_Lease_Mode_Enable != null)
                        CallBack_Lease_Mode_Enable(mod, dic_Module[mod].Lease_Mode_Enable);
                    break;
                case CmmdEnum.CMD_Agent_User_Account_Day:
                case CmmdEnum.CMD_Agent_User_Password_Day:
                    // 代理账号/密码 (天数): 14个ASCII, '#' 补齐, 全 0xFF 为未设置
                    {
                        // Unset fields become null instead of a string of filler characters;
                        // otherwise the padding is trimmed by ArrayToText.
                        string text = IsNullValue(data) ? null : ArrayToText(data);
                        // The same decoding serves both commands, and only the destination field
                        // and callback differ.
                        if (cmd == (byte)CmmdEnum.CMD_Agent_User_Account_Day)
                        {
                            dic_Module[mod].Agent_User_Account_Day = text;
                            if (CallBack_Agent_User_Account_Day != null)
                                CallBack_Agent_User_Account_Day(mod, text);
                        }
                        else
                        {
                            dic_Module[mod].Agent_User_Password_Day = text;
                            if (CallBack_Agent_User_Password_Day != null)
                                CallBack_Agent_User_Password_Day(mod, text);
                        }
                    }
                    break;
                case CmmdEnum.CMD_Agent_User_Enable_Day:
                    // Same three-state encoding as lease mode.
                    dic_Module[mod].Agent_User_Enable_Day = data[0] == 0xAA ? true : data[0] == 0x55 ? false : (bool?)null;
                    if (CallBack_Agent_User_Enable_Day != null)
                        CallBack_Agent_User_Enable_Day(mod, dic_Module[mod].Agent_User_Enable_Day);
                    break;
                case CmmdEnum.CMD_Manufacturer_User_Account:
                case CmmdEnum.CMD_Manufacturer_User_Password:
                case CmmdEnum.CMD_Agent_User_Account:
                case CmmdEnum.CMD_Agent_User_Password:
                    // 账号/密码 注册或验证的结果: 0xAA 通过, 0x55 未通过; 有应答即表示该板支持此指令
                    {
                        // The verdict keeps a third state: a byte other than 0xAA or 0x55 gives
                        // null.
                        bool? ok = data[0] == 0xAA ? true : data[0] == 0x55 ? false : (bool?)null;
                        // b refers to the cached entry itself, so the writes below change
                        // dic_Module[mod] in place.
                        buf_Module b = dic_Module[mod];
                        switch ((CmmdEnum)cmd)
                        {
                            case CmmdEnum.CMD_Manufacturer_User_Account:
                                // The Enable_* flag records that the board answered this command
                                // at all, separately from whether the check passed.
                                b.Enable_Manufacturer_User_Account = true;
                                b.Manufacturer_User_Account = ok;
                                if (CallBack_Manufacturer_User_Account != null) CallBack_Manufacturer_User_Account(mod, ok);
                                break;
                            case CmmdEnum.CMD_Manufacturer_User_Password:
                                b.Enable_Manufacturer_User_Password = true;
                                b.Manufacturer_User_Password = ok;
                                if (CallBack_Manufacturer_User_Password != null) CallBack_Manufacturer_User_Password(mod, ok);
                                break;
                            case CmmdEnum.CMD_Agent_User_Account:
                                b.Enable_Agent_User_Account = true;
                                b.Agent_User_Account = ok;
                                if (CallBack_Agent_User_Account != null) CallBack_Agent_User_Account(mod, ok);
                                break;
                            // The outer case list admits only four codes, so default here is
                            // always CMD_Agent_User_Password.
                            default:
                                b.Enable_Agent_User_Password = true;
                                b.Agent_User_Password = ok;
                                if (CallBack_Agent_User_Password != null) CallBack_Agent_User_Password(mod, ok);
                                break;
                        }
                    }
                    break;
                case CmmdEnum.CMD_Reset:
                    if (CallBack_Reset != null)
                        CallBack_Reset(mod, data[0] == 0x5A || data[0] == 0x55);
                    break;
                #endregion

                #region 阈值 (值×100, 2字节小端)
                case CmmdEnum.CMD_Thr_LowTemp:
                    // The short cast sign-extends the 2-byte value, so bytes {0x0C,0xFE} read as
                    // 0xFE0C = -500, which gives -5.00.
                    dic_Module[mod].Thr_LowTemp = (short)ArrayToInt(data, 0, 2) / 100.0;
                    if (CallBack_Thr_LowTemp != null)
                        CallBack_Thr_LowTemp(mod, dic_Module[mod].Thr_LowTemp.Value);
                    break;
                case CmmdEnum.CMD_MB_Regular_Maintenance_Interval:
                    // This value is stored as the raw integer, without any scaling.
                    dic_Module[mod].Regular_Maintenance_Interval = ArrayToInt(data, 0, 2);
                    if (CallBack_Regular_Maintenance_Interval != null)
                        CallBack_Regular_Maintenance_Interval(mod, dic_Module[mod].Regular_Maintenance_Interval.Value);
                    break;
                #region 主控板设置 (与泵浦电流共用指令码) 与 K/B
                // Only the main board reaches these ILD cases, where the codes carry power-curve
                // coefficients instead of pump currents.
                case CmmdEnum.CMD_ILD1:
                case CmmdEnum.CMD_ILD2:
                case CmmdEnum.CMD_ILD3:
                    // 功率曲线系数 A/B/C (float)
                    if (data.Length >= 4)
                    {
                        // BitConverter reads the float in the host's byte order starting at the
                        // first payload byte.
                        float f = BitConverter.ToSingle(data, 0);
                        // ILD1, ILD2 and ILD3 select the A, B and C handlers respectively.
                        dReceive_Float power = cmd == (byte)CmmdEnum.CMD_ILD1 ? CallBack_PowerA : cmd == (byte)CmmdEnum.CMD_ILD2 ? CallBack_PowerB : CallBack_PowerC;
                        if (power != null)
                            power(mod, f);
                    }
                    break;
                case CmmdEnum.CMD_ILD5:
                    // One byte in hundredths, so 25 becomes 0.25.
                    dic_Module[mod].MB_Thr_Humi_Slope = data[0] / 100.0;
                    if (CallBack_MB_Thr_Humi_Slope != null)
                        CallBack_MB_Thr_Humi_Slope(mod, data[0] / 100.0);
                    break;
                case CmmdEnum.CMD_ILD6:
                    // This is a single raw byte with no scaling.
                    dic_Module[mod].MB_Thr_Condensation_Time = data[0];
                    if (CallBack_MB_Thr_Condensation_Time != null)
                        CallBack_MB_Thr_Condensation_Time(mod, data[0]);
                    break;
                case CmmdEnum.CMD_ILD7:
                    // This uses the same signed ×100 decoding and field as CMD_Thr_LowTemp, so
                    // either code updates Thr_LowTemp.
                    dic_Module[mod].Thr_LowTemp = (short)ArrayToInt(data, 0, 2) / 100.0;
                    if (CallBack_Thr_LowTemp != null)
                        CallBack_Thr_LowTemp(mod, dic_Module[mod].Thr_LowTemp.Value);
                    break;
                case CmmdEnum.CMD_K:
                case CmmdEnum.CMD_B:
                case CmmdEnum.CMD_MB_K:
                case CmmdEnum.CMD_MB_B:
                    // K/B 按各自的写入格式: 主控板 0x4e/0x4f ×100 (2字节, B 的第3字节 0xAA 为正, 0x55 为零或负);
                    // FPGA 模块 ×10000 (4字节有符号); G3 为 float. FPGA 模块上的 0x4e/0x4f 是 PD3 开/关时间 (Receive_FPGA)
                    {
                        // K and B are told apart by command, whichever of the two encodings is
                        // used.
                        bool isK = cmd == (byte)CmmdEnum.CMD_K || cmd == (byte)CmmdEnum.CMD_MB_K;
                        double? kb = null;
                        // The MB codes are decoded only for the main board; for any other board kb
                        // stays null and the reply is ignored.
                        if (cmd == (byte)CmmdEnum.CMD_MB_K || cmd == (byte)CmmdEnum.CMD_MB_B)
                        {
                            if (mod == ModuleEnum.MainCtrlBoard)
                                kb = ArrayToInt(data, 0, 2) / 100.0;
                            // For B, a third byte other than 0xAA negates the value, so
                            // {0xF4,0x01,0x55} gives -5.00; a 2-byte reply stays positive.
                            if (kb != null && !isK && data.Length > 2 && data[2] != 0xAA)
                                kb = 0 - kb;
                        }
                        else if (data.Length >= 4)
                            kb = IsFPGA(mod) ? BitConverter.ToInt32(data, 0) / 10000.0 : BitConverter.ToSingle(data, 0);
                        // A null kb leaves Line_K and Line_B untouched and fires no callback.
                        if (kb == null)
                            break;
                        if (isK) { dic_Module[mod].Line_K = kb; if (CallBack_K_value != null) CallBack_K_value(mod, kb.Value); }
                        else { dic_Module[mod].Line_B = kb; if (CallBack_B_value != null) CallBack_B_value(mod, kb.Value); }
                    }
                    break;
                case CmmdEnum.CMD_EX_Pwr_Display_Calibration:
                    // 维保标志 (Read_MB/3000B_Regular_Maintenance_Flag 共用此指令码; 外控显示校准由 Receive_Members 处理): 0 = 已清除
                    dic_Module[mod].Regular_Maintenance_Flag = data[0] != 0;
                    if (CallBack_Regular_Maintenance_Flag != null)
                        CallBack_Regular_Maintenance_Flag(mod, data[0] != 0);
                    break;
                case CmmdEnum.CMD_G3_PowerPD_Gain:
                    // 功率 PD 增益 (复合指令读取; FPGA 模块上是 PD2 增益)
                    dic_Module[mod].PowerPD_Gain = data[0];
                    if (CallBack_PowerPD_Gain != null)
                        CallBack_PowerPD_Gain(mod, data[0]);
                    break;
                case CmmdEnum.CMD_ILD8:
                    // 主控板漏光报警: 使能 0xAA/0x55, 时间 ms (2字节)
                    Do_Light_Leak(mod, data[0], null, data.Length >= 3 ? ArrayToInt(data, 1, 2) : (int?)null);
                    break;
                case CmmdEnum.CMD_ILD9:
                    // 主控板漏光参考电压 mV (2字节)
                    Do_Light_Leak(mod, null, ArrayToInt(data, 0, 2), null);
                    break;
                #endregion
                case CmmdEnum.CMD_Mod_Light_Leak_Enable_VRef_TimeThr:
                    // 模块防漏光: 使能, 参考电压 mV (2字节), 时间 ms (2字节)
                    Do_Light_Leak(mod, data[0], data.Length >= 3 ? ArrayToInt(data, 1, 2) : (int?)null, data.Length >= 5 ? ArrayToInt(data, 3, 2) : (int?)null);
                    break;
                case CmmdEnum.CMD_10Percent_VRef:
                    // 高功率主控板上是背向锁光周期 (小时, Write_Bwd_Lock_Cycle); 其他板的 10% 参考电压由 Receive_Members 处理
                    if (mod == ModuleEnum.MainCtrlBoard)
                    {
                        dic_Module[mod].Lock_Hour_Bwd = data[0];
                        if (CallBack_Bwd_Lock_Cycle != null)
                            CallBack_Bwd_Lock_Cycle(mod, data[0]);
                    }
                    break;
                case CmmdEnum.CMD_Iover_VRef:
                    // 高功率主控板上是现场总线 (Read_Field_Bus): 系统/模式/状态各一字节, 码段互不重叠
                    if (mod == ModuleEnum.MainCtrlBoard)
                    {
                        // Each byte is classified on its own, so one reply can report system, mode
                        // and state in any order.
                        foreach (byte b in data)
                        {
                            // Each test includes the callback null check, so a byte whose own
                            // handler is unset goes on to be tested against the next enum.
                            if (Enum.IsDefined(typeof(Bus_System), (int)b) && CallBack_Bus_System != null)
                                CallBack_Bus_System(mod, ((Bus_System)b).ToString());
                            else if (Enum.IsDefined(typeof(Bus_Mode), (int)b) && CallBack_Bus_Mode != null)
                                CallBack_Bus_Mode(mod, ((Bus_Mode)b).ToString());
                            else if (Enum.IsDefined(typeof(Bus_State), (int)b) && CallBack_Bus_State != null)
                                CallBack_Bus_State(mod, ((Bus_State)b).ToString());
                        }
                    }
                    break;
                case CmmdEnum.CMD_MB_Lock_Count:
                    // 高功率主控板: QBHT 次数, 背向次数; 中功率: 前向次数, 背向次数
                    if (mod == ModuleEnum.MainCtrlBoard && IsEnable_Bwd_and_QBHT_Lock())
                    {
                        dic_Module[mod].Lock_Count_QBHT = data[0];
                        if (CallBack_QBHT_Lock_Count != null)
                            CallBack_QBHT_Lock_Count(mod, data[0]);
                    }
                    else
                    {
                        dic_Module[mod].Lock_Count_Fwd = data[0];
                        if (CallBack_Fwd_Lock_Count != null)
                            CallBack_Fwd_Lock_Count(mod, data[0]);
                    }
                    // The backward count is optional and is only stored when a second byte is
                    // present.
                    if (data.Length > 1)
                    {
                        dic_Module[mod].Lock_Count_Bwd = data[1];
                        if (CallBack_Bwd_Lock_Count != null)
                            CallBack_Bwd_Lock_Count(mod, data[1]);
                    }
                    break;
                case CmmdEnum.CMD_MB_QBHT_Lock_Cycle:
                    // This is a single raw byte in hours.
                    dic_Module[mod].Lock_Hour_QBHT = data[0];
                    if (CallBack_QBHT_Lock_Cycle != null)
                        CallBack_QBHT_Lock_Cycle(mod, data[0]);
                    break;
                case CmmdEnum.CMD_3000B_Backlight_Lock_Ctrl:
                case CmmdEnum.CMD_MFSC_QBHT_Lock_Ctrl:
                    // {标志, 次数, 小时}, 同 Write_3000B_Bwd_Lock_* / Write_MFSC_QBHT_Lock_*
                    {
                        // Byte 0 is the flag and is not stored; byte 1 is the count and byte 2 the
                        // hours, so this reply is read as at least 3 bytes.
                        bool bwd = cmd == (byte)CmmdEnum.CMD_3000B_Backlight_Lock_Ctrl;
                        if (bwd) { dic_Module[mod].Lock_Count_Bwd = data[1]; dic_Module[mod].Lock_Hour_Bwd = data[2]; }
                        else { dic_Module[mod].Lock_Count_QBHT = data[1]; dic_Module[mod].Lock_Hour_QBHT = data[2]; }
                        // The two commands share one body and pick backward or QBHT fields and
                        // handlers by bwd.
                        dReceive_Int32 count = bwd ? CallBack_Bwd_Lock_Count : CallBack_QBHT_Lock_Count;
                        dReceive_Int32 hour = bwd ? CallBack_Bwd_Lock_Cycle : CallBack_QBHT_Lock_Cycle;
                        if (count != null)
                            count(mod, data[1]);
                        if (hour != null)
                            hour(mod, data[2]);
                    }
                    break;
                case CmmdEnum.CMD_MB_QBH_Install_Alarm_Enable:
                    // Same three-state 0xAA/0x55 encoding as the other enables.
                    dic_Module[mod].QBH_Install_Alarm_Enable = data[0] == 0xAA ? true : data[0] == 0x55 ? false : (bool?)null;
                    if (CallBack_QBH_Install_Alarm_Enable != null)
                        CallBack_QBH_Install_Alarm_Enable(mod, dic_Module[mod].QBH_Install_Alarm_Enable);
                    break;
                case CmmdEnum.CMD_QBHT_BackLight_Alarm_Enable:
                    // 背向报警使能, QBHT报警使能, 背向报警延时(2字节)
                    dic_Module[mod].Bwd_Alarm_Enable = data[0] == 0xAA ? true : data[0] == 0x55 ? false : (bool?)null;
                    if (CallBack_BackLight_Alarm_Enable != null)
                        CallBack_BackLight_Alarm_Enable(mod, dic_Module[mod].Bwd_Alarm_Enable);
                    // The QBHT enable is optional and needs a second byte.
                    if (data.Length > 1)
                    {
                        dic_Module[mod].QBH_Temp_Alarm_Enable = data[1] == 0xAA ? true : data[1] == 0x55 ? false : (bool?)null;
                        if (CallBack_QBHT_Alarm_Enable != null)
                            CallBack_QBHT_Alarm_Enable(mod, dic_Module[mod].QBH_Temp_Alarm_Enable);
                    }
                    // The delay is a 2-byte value starting at byte 2; with exactly 3 bytes,
                    // ArrayToInt reads just that one byte.
                    if (data.Length > 2)
                    {
                        dic_Module[mod].Bwd_Alarm_Delay = ArrayToInt(data, 2, 2);
                        if (CallBack_BackLight_Alarm_Delay != null)
                            CallBack_BackLight_Alarm_Delay(mod, ArrayToInt(data, 2, 2));
                    }
                    break;
                case CmmdEnum.CMD_MB_Signal_Source:
                    // bit0 内部功率, bit1 内部PWM, bit2 内部使能
                    inner_Power = (data[0] & 0x1) != 0;
                    inner_PWM = (data[0] & 0x2) != 0;
                    inner_Enable = (data[0] & 0x4) != 0;
                    if (CallBack_Inner_Power != null)
                        CallBack_Inner_Power(mod, inner_Power.Value);
                    if (CallBack_Inner_PWM != null)
                        CallBack_Inner_PWM(mod, inner_PWM.Value);
                    if (CallBack_Inner_Enable != null)
                        CallBack_Inner_Enable(mod, inner_Enable.Value);
                    break;
                case CmmdEnum.CMD_Power_Closed_Loop_Enable:
                    // Only SwitchEnum.ON counts as enabled; every other byte reads as disabled.
                    dic_Module[mod].Power_Closed_Loop_Enable = data[0] == (byte)SwitchEnum.ON;
                    if (CallBack_Power_Closed_Loop_Enable != null)
                        CallBack_Power_Closed_Loop_Enable(mod, data[0] == (byte)SwitchEnum.ON);
                    break;
                case CmmdEnum.CMD_QBHT_Thr:
                    // These thresholds are ×100 and read with up to 4 bytes, unsigned unless the
                    // top byte has its high bit set; 4500 gives 45.00.
                    dic_Module[mod].QBHT_Thr = ArrayToInt(data) / 100.0;
                    if (CallBack_QBHT_Thr != null)
                        CallBack_QBHT_Thr(mod, dic_Module[mod].QBHT_Thr.Value);
                    break;
                case CmmdEnum.CMD_WBT_Thr:
                    // FPGA modules report this code as the EWBT threshold and other modules as
                    // WBT, so the two caches never mix.
                    if (IsFPGA(mod))
                    {
                        dic_Module[mod].EWBT_Thr = ArrayToInt(data) / 100.0;
                        if (CallBack_EWBT_Thr != null)
                            CallBack_EWBT_Thr(mod, dic_Module[mod].EWBT_Thr.Value);
                    }
                    else
                    {
                        dic_Module[mod].WBT_Thr = ArrayToInt(data) / 100.0;
                        if (CallBack_WBT_Thr != null)
                            CallBack_WBT_Thr(mod, dic_Module[mod].WBT_Thr.Value);
                    }
                    break;
                case CmmdEnum.CMD_OMT_Thr:
                    dic_Module[mod].OMT_Thr = ArrayToInt(data) / 100.0;
                    if (CallBack_OMT_Thr != null)
                        CallBack_OMT_Thr(mod, dic_Module[mod].OMT_Thr.Value);
                    break;
                case CmmdEnum.CMD_OMH_Thr:
                    dic_Module[mod].OMH_Thr = ArrayToInt(data) / 100.0;
                    if (CallBack_OMH_Thr != null)
                        CallBack_OMH_Thr(mod, dic_Module[mod].OMH_Thr.Value);
                    break;
                case CmmdEnum.CMD_PumpT_Thr:
                    dic_Module[mod].PumpT_Thr = ArrayToInt(data) / 100.0;
                    if (CallBack_PumpT_Thr != null)
                        CallBack_PumpT_Thr(mod, dic_Module[mod].PumpT_Thr.Value);
                    break;
                case CmmdEnum.CMD_3000B_CpsT_Thr:
                    dic_Module[mod].CPST_Thr = ArrayToInt(data) / 100.0;
                    if (CallBack_CpsT_Thr != null)
                        CallBack_CpsT_Thr(mod, dic_Module[mod].CPST_Thr.Value);
                    break;
                case CmmdEnum.CMD_1000X_EWBT_Thr:
                    // 1000X/1500X (非 FPGA) 模块: EWBT 报警阈值 ×100 (2字节); FPGA 模块在 Receive_FPGA 中为 OWBT 阈值
                    dic_Module[mod].EWBT_Thr = ArrayToInt(data, 0, 2) / 100.0;
                    if (CallBack_EWBT_Thr != null)
                        CallBack_EWBT_Thr(mod, dic_Module[mod].EWBT_Thr.Value);
                    break;
                case CmmdEnum.CMD_1000X_WaterTemp_Thr:
                    // 光源工作温度警告临界值 ×10 (1字节)
                    dic_Module[mod].WaterTemp_Thr = data[0] / 10.0;
                    if (CallBack_WaterTemp_Thr != null)
                        CallBack_WaterTemp_Thr(mod, data[0] / 10.0);
                    break;
                case CmmdEnum.CMD_1000X_WaterTemp_Thr2:
                    // 反激源温度阈值 ×10 (1字节)
                    dic_Module[mod].WaterTemp_Thr2 = data[0] / 10.0;
                    if (CallBack_WaterTemp_Thr2 != null)
                        CallBack_WaterTemp_Thr2(mod, data[0] / 10.0);
                    break;
                case CmmdEnum.CMD_3000B_CouplerT_Thr:
                    // This is stored as CombinerT_Thr but reported through the coupler callback.
                    dic_Module[mod].CombinerT_Thr = ArrayToInt(data) / 100.0;
                    if (CallBack_CouplerT_Thr != null)
                        CallBack_CouplerT_Thr(mod, dic_Module[mod].CombinerT_Thr.Value);
                    break;
                #endregion

                #region 功率 开关
                case CmmdEnum.CMD_Pout:
                    // 0..100 %
                    dic_Module[mod].Pout = data[0];
                    if (CallBack_Pout != null)
                        CallBack_Pout(mod, data[0]);
                    break;
                case CmmdEnum.CMD_Mode_Switch:
                    // The raw byte goes out as SwitchEnum, and a second handler gets the same
                    // reply as a bool.
                    if (CallBack_Mode != null)
                        CallBack_Mode(mod, (SwitchEnum)data[0]);
                    // ON = 内控（Write_Mode_Switch）
                    if (CallBack_InnerCtrl != null)
                        CallBack_InnerCtrl(mod, data[0] == (byte)SwitchEnum.ON);
                    break;
                case CmmdEnum.CMD_Red_Switch:
                    // 红光开关状态 (监控页红光指示灯读取), 主控板与模块分开记录, 同 Do_MST 的 Laser
                    if (mod == ModuleEnum.MainCtrlBoard)
                        mainBoard_AlarmTimes.RedSwitch = data[0] == (byte)SwitchEnum.ON;
                    else
                        alarmTimes[mod].RedSwitch = data[0] == (byte)SwitchEnum.ON;
                    if (CallBack_Red_Switch != null)
                        CallBack_Red_Switch(mod, data[0] == (byte)SwitchEnum.ON);
                    break;
                case CmmdEnum.CMD_SIM_Ctrl:
                    // Only reported, not cached.
                    if (CallBack_SIM_Ctrl != null)
                        CallBack_SIM_Ctrl(mod, data[0] == (byte)SwitchEnum.ON);
                    break;
                case CmmdEnum.CMD_SIM_EN:
                    // The SIM enable is cached in the general Enable field of the module entry.
                    dic_Module[mod].Enable = data[0] == (byte)SwitchEnum.ON;
                    if (CallBack_SIM_EN != null)
                        CallBack_SIM_EN(mod, data[0] == (byte)SwitchEnum.ON);
                    break;
                case CmmdEnum.CMD_SIM_MOD_FREQ:
                    // The frequency and pulse width are raw little-endian integers with no
                    // scaling.
                    dic_Module[mod].Freq = ArrayToInt(data);
                    if (CallBack_SIM_MOD_FREQ != null)
                        CallBack_SIM_MOD_FREQ(mod, dic_Module[mod].Freq.Value);
                    break;
                case CmmdEnum.CMD_SIM_MOD_PW:
                    dic_Module[mod].PWM = ArrayToInt(data);
                    if (CallBack_SIM_MOD_PW != null)
                        CallBack_SIM_MOD_PW(mod, dic_Module[mod].PWM.Value);
                    break;
                case CmmdEnum.CMD_915nm_Switch:
                    dic_Module[mod]._915nm_Switch = data[0] == (byte)SwitchEnum.ON;
                    if (CallBack_915nm_Switch != null)
                        CallBack_915nm_Switch(mod, data[0] == (byte)SwitchEnum.ON);
                    break;
                case CmmdEnum.CMD_Pump_Select:
                    // 每个泵一位 (2 或 4 字节)
                    dic_Module[mod].Pump_Switch = (uint)ArrayToInt(data);
                    if (CallBack_Pump_Select != null)
                        CallBack_Pump_Select(mod, dic_Module[mod].Pump_Switch.Value);
                    break;
                case CmmdEnum.CMD_Switch_Modules:
                    // FPGA modules ignore this code and neither cache nor report it.
                    if (!IsFPGA(mod))
                    {
                        dic_Module[mod].Mod_Switch = (uint)ArrayToInt(data);
                        if (CallBack_ModSwitches != null)
                            CallBack_ModSwitches(mod, dic_Module[mod].Mod_Switch.Value);
                    }
                    break;
                case CmmdEnum.CMD_PowerADC:
                    // Raw ADC count and watt values are stored unscaled.
                    dic_Module[mod].Power_AD = ArrayToInt(data);
                    if (CallBack_Power_AD != null)
                        CallBack_Power_AD(mod, dic_Module[mod].Power_AD.Value);
                    break;
                case CmmdEnum.CMD_Power_W:
                    dic_Module[mod].Power_W = ArrayToInt(data);
                    if (CallBack_Power_W != null)
                        CallBack_Power_W(mod, dic_Module[mod].Power_W.Value);
                    break;
                #endregion

                #region 复合指令 波形程序
                case CmmdEnum.CMD_All:
                case CmmdEnum.CMD_Multiple_Instructions:
                    // 应答即表示支持复合指令; 数据为若干段 [指令, 长度, 数据], 每段按单条应答处理
                    // 参数查询 (Read_All, 0x01) 的应答格式代码中没有, 假定与复合指令相同 (README)
                    if (cmd == (byte)CmmdEnum.CMD_Multiple_Instructions)
                        dic_Module[mod].Enable_Multiple_Instructions = true;
                    // Each segment is [cmd, len, payload]; the loop stops at the first header or
                    // payload that would run past the end. {A,2,x,y,B,1,z} becomes (A,[x,y]) then
                    // (B,[z]).
                    for (int i = 0; i + 2 <= data.Length && i + 2 + data[i + 1] <= data.Length; i += 2 + data[i + 1])
                    {
                        if (data[i + 1] > 0)
                            Receive(port, addr, data[i], data.Skip(i + 2).Take(data[i + 1]).ToArray());
                    }
                    break;
                case CmmdEnum.CMD_MB_WaveProgram_Statue:
                    // 最后一个字节: 0xAA 运行, 0x55 停止
                    if (CallBack_WaveProgram_Statue != null)
                        CallBack_WaveProgram_Statue(mod, data[data.Length - 1] == 0xAA ? true : data[data.Length - 1] == 0x55 ? false : (bool?)null);
                    break;
                case CmmdEnum.CMD_MB_WaveProgram_No:
                    if (CallBack_WaveProgram_No != null)
                        CallBack_WaveProgram_No(mod, data);
                    break;
                case CmmdEnum.CMD_MB_WaveProgram_Param:
                    // 路(101起) 波形号 参数...
                    if (data.Length >= 2)
                    {
                        // The wave list is created lazily on the first parameter reply.
                        if (dic_Module[mod].list_Wave == null)
                            dic_Module[mod].list_Wave = new List<WAVE>();
                        // Routes arrive numbered from 101 and are stored from 0, so byte 103
                        // becomes route 2; an existing entry with the same route and wave number
                        // is removed first, keeping one entry per pair.
                        dic_Module[mod].list_Wave.RemoveAll(w => w.route == (byte)(data[0] - 101) && w.waveNo == data[1]);
                        // The replacement is appended at the end, so the list order follows
                        // arrival order, not route order; the whole payload, header included, goes
                        // into WAVE.
                        dic_Module[mod].list_Wave.Add(new WAVE((byte)(data[0] - 101), data[1], data));
                    }
                    if (CallBack_WaveProgram_Param != null)
                        CallBack_WaveProgram_Param(mod, data);
                    break;
                #endregion

                #region 报警 状态
                case CmmdEnum.CMD_Alarm:
                    // The uint cast keeps a 4-byte bitmask with bit 31 set intact.
                    Do_Alarm(mod, (uint)ArrayToInt(data));
                    break;
                case CmmdEnum.CMD_MainCtrlBoard_Alarm:
                    // 低4字节 + 高4字节
                    Do_MainBoard_Alarm(mod, (uint)ArrayToInt(data, 0, 4), (uint)ArrayToInt(data, 4, 4));
                    break;
                case CmmdEnum.CMD_Alarm2:
                    Do_Alarm2(mod, (uint)ArrayToInt(data));
                    break;
                case CmmdEnum.CMD_FPGA_Early_Warning:
                    Do_Early_Warning(mod, (uint)ArrayToInt(data));
                    break;
                case CmmdEnum.CMD_MST:
                    // Status words are passed to the Do_* handlers as plain ints.
                    Do_MST(mod, ArrayToInt(data));
                    break;
                case CmmdEnum.CMD_MST2:
                    Do_MST2(mod, ArrayToInt(data));
                    break;
                case CmmdEnum.CMD_Alarm_Switch:
                    Do_Alarm_Switch(mod, ArrayToInt(data));
                    break;
                case CmmdEnum.CMD_Pout_915nm:
                    Do_Electric_Enable_Switch(mod, ArrayToInt(data));
                    break;
                #endregion

                #region 采样
                case CmmdEnum.CMD_Temp_MainCtrlBoard:
                    // 主控板温湿度 ×100
                    dic_Module[mod].MB_Temp = (short)ArrayToInt(data, 0, 2) / 100.0;
                    if (CallBack_MainBoard_Temp != null)
                        CallBack_MainBoard_Temp(mod, dic_Module[mod].MB_Temp.Value);
                    break;
                case CmmdEnum.CMD_Humi_MainCtrlBoard:
                    dic_Module[mod].MB_Humi = ArrayToInt(data) / 100.0;
                    if (CallBack_MainBoard_Humi != null)
                        CallBack_MainBoard_Humi(mod, dic_Module[mod].MB_Humi.Value);
                    break;
                case CmmdEnum.CMD_MB_CPST:
                    // 两路 CPS 温度 AD (各2字节)
                    dic_Module[mod].CPST1 = Do_WBT(mod, CallBack_CPST1, ArrayToInt(data, 0, 2));
                    if (data.Length >= 4)
                        dic_Module[mod].CPST2 = Do_WBT(mod, CallBack_CPST2, ArrayToInt(data, 2, 2));
                    break;
                case CmmdEnum.CMD_FPGA_Risk_Value_PD1:
                    // 主控板与 G3 25W 上为露点(仓内)温度 ×100 (Read_DewTemp)
                    if (CallBack_DewTemp != null)
                        CallBack_DewTemp(mod, (short)ArrayToInt(data, 0, 2) / 100.0);
                    break;
                case CmmdEnum.CMD_Drive1_Power_43V:
                case CmmdEnum.CMD_Drive2_Power_43V:
                case CmmdEnum.CMD_Drive3_Power_43V:
                case CmmdEnum.CMD_Drive4_Power_43V:
                    // On the main board these four codes are PD readings via MB_PD_Cmds, so only
                    // other boards arrive here.
                    Do_Drive_Volt(mod, cmd, data);
                    break;
                case CmmdEnum.CMD_Water_Flow:
                    Do_Water_Flow(mod, ArrayToInt(data));
                    break;
                case CmmdEnum.CMD_EWBT:
                    // Do_WBT returns the converted value, which is cached here; the handler to
                    // raise is passed in.
                    dic_Module[mod].EWBT = Do_WBT(mod, CallBack_EWBT, ArrayToInt(data));
                    break;
                case CmmdEnum.CMD_OWBT:
                    // On FPGA modules OWBT, Fwd_PD and Bwd_PD are taken first by Receive_FPGA as
                    // combiner and CPS temperatures.
                    dic_Module[mod].OWBT = Do_WBT(mod, CallBack_OWBT, ArrayToInt(data));
                    break;
                case CmmdEnum.CMD_QBH_Temp:
                    dic_Module[mod].QBHT = Do_WBT(mod, CallBack_QBH_Temp, ArrayToInt(data));
                    break;
                case CmmdEnum.CMD_CombinerTemp1:
                    dic_Module[mod].MB_CombinerT1 = Do_WBT(mod, CallBack_CombinerTemp1, ArrayToInt(data));
                    break;
                case CmmdEnum.CMD_CombinerTemp2:
                    dic_Module[mod].MB_CombinerT2 = Do_WBT(mod, CallBack_CombinerTemp2, ArrayToInt(data));
                    break;
                case CmmdEnum.CMD_OMT:
                    // The short cast lets a 2-byte reading below zero stay negative.
                    Do_OMT(mod, (short)ArrayToInt(data));
                    break;
                case CmmdEnum.CMD_OMH:
                    Do_OMH(mod, ArrayToInt(data));
                    break;
                case CmmdEnum.CMD_Fwd_PD:
                    Do_Fwd_PD(mod, ArrayToInt(data));
                    break;
                case CmmdEnum.CMD_Bwd_PD:
                    Do_Bwd_PD(mod, ArrayToInt(data));
                    break;
                case CmmdEnum.CMD_Red_Curr:
                    Do_Red_Current(mod, ArrayToInt(data));
                    break;
                #endregion

                case CmmdEnum.CMD_PN:
                    // Text fields are decoded as ASCII with trailing padding trimmed.
                    dic_Module[mod].PN = ArrayToText(data);
                    if (CallBack_PN != null)
                        CallBack_PN(mod, dic_Module[mod].PN);
                    break;
                case CmmdEnum.CMD_SN:
                    // The previous SN is saved before the overwrite so the comparison below can
                    // tell whether a different unit answered.
                    dic_Module[mod].SN_Old = dic_Module[mod].SN;
                    dic_Module[mod].SN_Array = data;
                    dic_Module[mod].SN = ArrayToText(data);
                    if (CallBack_SN != null)
                        CallBack_SN(mod, dic_Module[mod].SN);
                    // 主控板或整机的 SN 与之前读到的不同: 连接的是另一台激光器
                    if ((mod == ModuleEnum.MainCtrlBoard || mod == ModuleEnum.ALL) && dic_Module[mod].SN_Old != null
                        && dic_Module[mod].SN_Old != dic_Module[mod].SN && ChangeMachine_CallBack != null)
                        ChangeMachine_CallBack();
                    break;
                case CmmdEnum.CMD_Type:
                    {
                        TypeEnum? type = null;
                        // An undefined type byte is stored as null instead of a bogus enum value.
                        if (Enum.IsDefined(typeof(TypeEnum), (int)data[0]))
                            type = (TypeEnum)data[0];
                        dic_MachineType[mod] = type;
                        // 机型决定变体与代数: FPGA 模块为 MFSC_V2 (主程序轮询的变体, 其他变体没有应答能区分), G4 见 Get_G3_or_G4
                        if (type != null)
                        {
                            // The variant and generation are derived only when the type is
                            // recognised; a null type leaves earlier values in place.
                            dic_MFSC_3000W[mod] = IsFPGA(mod) ? MFSC_3000W_Type.MFSC_V2 : (MFSC_3000W_Type?)null;
                            Get_G3_or_G4(mod);
                        }
                        if (CallBack_Type != null)
                            CallBack_Type(mod, type);
                    }
                    break;
                case CmmdEnum.CMD_Firmware_Version:
                    {
                        VersionInfo ver = new VersionInfo(data);
                        // The change test compares version strings and counts the first version
                        // ever seen as a change.
                        bool changed = dic_Ver_MCU[mod] == null || dic_Ver_MCU[mod].ToString() != ver.ToString();
                        dic_Ver_MCU[mod] = ver;
                        Receive_Version(mod, 2, ver);
                        // 指令上限按主控/整机的版本判断（CombineCmd）
                        if (mod == ModuleEnum.ALL || mod == ModuleEnum.MainCtrlBoard)
                            dMucVersion = Convert.ToDouble(ver.Ver_Major + "." + ver.Ver_Minor.ToString("00"), CultureInfo.InvariantCulture);
                        if (changed && CallBack_MCU_VersionChange != null)
                            CallBack_MCU_VersionChange(mod);
                        if (CallBack_MCU_VersionStr != null)
                            CallBack_MCU_VersionStr(mod, ver.ToString());
                    }
                    break;
                case CmmdEnum.CMD_Hardware_Version:
                    dic_Ver_Hardware[mod] = new VersionInfo(data);
                    // The hardware version is cached as VersionInfo and reported as a double
                    // through Ver_Double.
                    if (CallBack_Hardware_Version != null)
                        CallBack_Hardware_Version(mod, Ver_Double(dic_Ver_Hardware[mod]));
                    break;

                #region SD卡
                case CmmdEnum.cmd_Request_Read_SD_Card:
                    // 0xAA: 进入读SD卡模式; 其他: 正在出光, 拒绝
                    if (CallBack_Request_Read_SD_Card != null)
                        CallBack_Request_Read_SD_Card(mod, data[0] == 0xAA);
                    break;
                case CmmdEnum.cmd_Read_SD_File:
                    // 数据块个数: -1 = SD卡忙, 0 = 当天无日志
                    if (CallBack_Read_SD_File != null)
                        CallBack_Read_SD_File(mod, (sbyte)data[0]);
                    break;
                case CmmdEnum.cmd_Read_SD_File_Big:
                    if (CallBack_Read_SD_File != null)
                        CallBack_Read_SD_File(mod, data.Length > 1 ? BitConverter.ToInt16(data, 0) : (sbyte)data[0]);
                    break;
                case CmmdEnum.cmd_Read_Data_Block:
                    // 包号(1字节) + 数据; 只有包号 = 出错
                    if (CallBack_Read_Data_Block != null)
                        CallBack_Read_Data_Block(mod, data.Length > 1 ? new Queue<byte>(data.Skip(1)) : null);
                    break;
                case CmmdEnum.cmd_Read_Data_Block_Big:
                    // 包号(2字节, 低位在前) + 数据
                    if (CallBack_Read_Data_Block != null)
                        CallBack_Read_Data_Block(mod, data.Length > 2 ? new Queue<byte>(data.Skip(2)) : null);
                    break;
                case CmmdEnum.cmd_Send_EOT:
                    if (CallBack_Send_EOT != null)
                        CallBack_Send_EOT(mod, data[0] == 0xAA);
                    break;
                #endregion
            }
        }

        /// <summary>
        /// 主控板 PD1..PD7 的读取指令码 (Read_MB_PD)
        /// </summary>
        private static readonly byte[] MB_PD_Cmds = { (byte)CmmdEnum.CMD_Drive1_Power_43V, (byte)CmmdEnum.CMD_Drive2_Power_43V, (byte)CmmdEnum.CMD_Drive3_Power_43V,
            (byte)CmmdEnum.CMD_Drive4_Power_43V, (byte)CmmdEnum.CMD_MB_PD5, (byte)CmmdEnum.CMD_K, (byte)CmmdEnum.CMD_MB_PD7 };

        /// <summary>
        /// FPGA 模块 (3000B) 上含义不同的应答; 返回 false 时按通用含义处理
        /// </summary>
        bool Receive_FPGA(ModuleEnum mod, byte cmd, byte[] data)
        {
            // value is read up front as up to four little-endian bytes and shared by most cases
            // below.
            int value = ArrayToInt(data);
            // PD1..PD8 增益 (0x44..0x4b, 1字节)
            if (cmd >= (byte)CmmdEnum.CMD_3000B_PD1_Gain && cmd < (byte)CmmdEnum.CMD_3000B_PD1_Gain + 8)
            {
                // Gains 1..8 map from offset 0..7, so CMD_3000B_PD1_Gain + 2 is PD3.
                int num = cmd - (byte)CmmdEnum.CMD_3000B_PD1_Gain + 1;
                buf_Module b = dic_Module[mod];
                switch (num)
                {
                    case 1: b.PD1_Gain = data[0]; break;
                    case 2: b.PD2_Gain = data[0]; break;
                    case 3: b.PD3_Gain = data[0]; break;
                    case 4: b.PD4_Gain = data[0]; break;
                    case 5: b.PD5_Gain = data[0]; break;
                    case 6: b.PD6_Gain = data[0]; break;
                    case 7: b.PD7_Gain = data[0]; break;
                    case 8: b.PD8_Gain = data[0]; break;
                }
                if (CallBack_PD_Gain != null)
                    CallBack_PD_Gain(mod, num, data[0]);
                // Returning true stops Receive from trying the same code as a PD, ILD or TLD
                // value.
                return true;
            }
            switch ((CmmdEnum)cmd)
            {
                case CmmdEnum.CMD_915nm_Switch:
                    // 功率校准使能 0xAA/0x55
                    dic_Module[mod].Power_Calibration_Enable = data[0] == 0xAA ? true : data[0] == 0x55 ? false : (bool?)null;
                    if (CallBack_Power_Calibration_Enable != null)
                        CallBack_Power_Calibration_Enable(mod, dic_Module[mod].Power_Calibration_Enable);
                    return true;
                case CmmdEnum.CMD_3000B_Power_Calibration_Range:
                    // 0x55 = 5, 0x88 = 8, 0xAA = 10
                    dic_Module[mod].Power_Calibration_Range = data[0] == 0x55 ? 5 : data[0] == 0x88 ? 8 : data[0] == 0xAA ? 10 : 0;
                    if (CallBack_Power_Calibration_Range != null)
                        CallBack_Power_Calibration_Range(mod, dic_Module[mod].Power_Calibration_Range.Value);
                    return true;
                case CmmdEnum.CMD_TLD8:
                    // Temperature codes on FPGA modules are converted by DoTemp_Punctate or
                    // Do_WBT, which also raise the callback handed to them.
                    dic_Module[mod].PumpT2_Second = DoTemp_Punctate(mod, false, CallBack_PumpT2_35W, value);
                    return true;
                case CmmdEnum.CMD_TLD9:
                    // 泵浦温度; 泵浦温度平均值/最大值 (Refresh_PumpT_Avg/Max) 读取 FPGA 模块 buf_Temp 的第9个
                    dic_Module[mod].PumpT_Second = DoTemp_Punctate(mod, false, CallBack_PumpT_Second, value);
                    {
                        // The buffer slot is 0 for ALL and otherwise the module value minus 100,
                        // so a module valued 102 uses slot 2.
                        int i = mod == ModuleEnum.ALL ? 0 : (int)mod - 100;
                        // The 12-entry temperature buffer is created on first use for that module.
                        if (buf_Temp[i] == null)
                            buf_Temp[i] = new double[12];
                        // The value goes into the ninth entry, and an unconverted (null) reading
                        // is stored as 0.
                        buf_Temp[i][8] = dic_Module[mod].PumpT_Second ?? 0;
                    }
                    return true;
                case CmmdEnum.CMD_TLD10:
                    dic_Module[mod].WBT_First = Do_WBT(mod, CallBack_WBT_First, value);
                    return true;
                case CmmdEnum.CMD_TLD11:
                    dic_Module[mod].WBT_Second = Do_WBT(mod, CallBack_WBT_Second, value);
                    return true;
                case CmmdEnum.CMD_TLD12:
                    // OCLD: 没有对应的事件
                    return true;
                case CmmdEnum.CMD_OWBT:
                    dic_Module[mod].CombinerT = Do_WBT(mod, CallBack_CouplerT, value);
                    return true;
                case CmmdEnum.CMD_Fwd_PD:
                    dic_Module[mod].CPST1 = Do_WBT(mod, CallBack_CPST1, value);
                    return true;
                case CmmdEnum.CMD_Bwd_PD:
                    dic_Module[mod].CPST2 = Do_WBT(mod, CallBack_CPST2, value);
                    return true;
                case CmmdEnum.CMD_MB_PD7:
                    // 箱体温湿度 ×100
                    dic_Module[mod].BoxT = (short)value / 100.0;
                    if (CallBack_BoxT != null)
                        CallBack_BoxT(mod, dic_Module[mod].BoxT.Value);
                    return true;
                case CmmdEnum.CMD_3000B_BoxH:
                    dic_Module[mod].BoxH = value / 100.0;
                    if (CallBack_BoxH != null)
                        CallBack_BoxH(mod, dic_Module[mod].BoxH.Value);
                    return true;
                case CmmdEnum.CMD_MB_QBHT_Lock_Cycle:
                    // MO 功率 (1080nm) 0..100
                    dic_Module[mod].Pout_MO = data[0];
                    dic_Module[mod].Pout_MO_1080nm = data[0];
                    if (CallBack_Pout_MO != null)
                        CallBack_Pout_MO(mod, data[0]);
                    if (CallBack_Pout_MO_1080nm != null)
                        CallBack_Pout_MO_1080nm(mod, data[0]);
                    return true;
                case CmmdEnum.CMD_Pout_915nm:
                    dic_Module[mod].Pout_MO_915nm = data[0];
                    if (CallBack_Pout_MO_915nm != null)
                        CallBack_Pout_MO_915nm(mod, data[0]);
                    return true;
                case CmmdEnum.CMD_MB_QBHT_Lock_Flag:
                    // 就绪标志 (绿灯)
                    dic_ReadyFlag[mod] = data[0] == (byte)SwitchEnum.ON;
                    if (CallBack_Ready != null)
                        CallBack_Ready(mod, data[0] == (byte)SwitchEnum.ON);
                    return true;
                case CmmdEnum.CMD_MB_PD5:
                    // 电源报警: bit0..3 AC1..4, bit4..7 DC1..4
                    dReceive_Bool[] ps = { CallBack_Alarm_Power_AC1, CallBack_Alarm_Power_AC2, CallBack_Alarm_Power_AC3, CallBack_Alarm_Power_AC4,
                                           CallBack_Alarm_Power_DC1, CallBack_Alarm_Power_DC2, CallBack_Alarm_Power_DC3, CallBack_Alarm_Power_DC4 };
                    // Bit i goes to the i-th handler: value 0x11 raises AC1 and DC1 as true and
                    // the rest as false.
                    for (int i = 0; i < ps.Length; i++)
                    {
                        if (ps[i] != null)
                            ps[i](mod, (value & (1 << i)) != 0);
                    }
                    return true;
                case CmmdEnum.CMD_MB_QBH_Install_Alarm_Enable:
                    // 光源开/关延时
                    dic_Module[mod].Source_Open_Delay = data[0];
                    if (CallBack_Source_Open_Delay != null)
                        CallBack_Source_Open_Delay(mod, data[0]);
                    if (data.Length > 1)
                    {
                        dic_Module[mod].Source_Close_Delay = data[1];
                        if (CallBack_Source_Close_Delay != null)
                            CallBack_Source_Close_Delay(mod, data[1]);
                    }
                    return true;
                case CmmdEnum.CMD_TLD5:
                    // 背向参考电压 = AD × 5 / 4095
                    dic_Module[mod].Bwd_Ref = ALG.Round(value * 5.0 / 4095, 3);
                    if (CallBack_Back_VRef != null)
                        CallBack_Back_VRef(mod, dic_Module[mod].Bwd_Ref.Value);
                    return true;
                case CmmdEnum.CMD_TLD6:
                    if (CallBack_BackLight_AlarmTime != null)
                        CallBack_BackLight_AlarmTime(mod, value);
                    return true;
                case CmmdEnum.CMD_TLD7:
                    // This enable has only two states: 0xAA is on and anything else off.
                    dic_Module[mod].Bwd_Alarm_Enable = data[0] == 0xAA;
                    if (CallBack_BackLight_Alarm_Enable != null)
                        CallBack_BackLight_Alarm_Enable(mod, data[0] == 0xAA);
                    return true;
                case CmmdEnum.CMD_WATER_FLOW_THR:
                    // One byte in tenths, so 35 gives 3.5.
                    dic_Module[mod].Water_Thr = data[0] / 10.0;
                    if (CallBack_Water_Thr != null)
                        CallBack_Water_Thr(mod, data[0] / 10.0);
                    return true;
                case CmmdEnum.CMD_Temp_MainCtrlBoard:
                    dic_Module[mod].PD1_Open_Delay = data[0];
                    if (CallBack_PD1_Open_Delay != null)
                        CallBack_PD1_Open_Delay(mod, data[0]);
                    return true;
                case CmmdEnum.CMD_Humi_MainCtrlBoard:
                    dic_Module[mod].PD1_Close_Delay = data[0];
                    if (CallBack_PD1_Close_Delay != null)
                        CallBack_PD1_Close_Delay(mod, data[0]);
                    return true;
                case CmmdEnum.CMD_3000B_PD3_Open_Time:
                    dic_Module[mod].PD3_Open_Delay = data[0];
                    if (CallBack_PD3_Open_Delay != null)
                        CallBack_PD3_Open_Delay(mod, data[0]);
                    return true;
                case CmmdEnum.CMD_3000B_PD3_Close_Time:
                    dic_Module[mod].PD3_Close_Delay = data[0];
                    if (CallBack_PD3_Close_Delay != null)
                        CallBack_PD3_Close_Delay(mod, data[0]);
                    return true;
                case CmmdEnum.CMD_3000B_BoxT_Alarm_Enable_and_Thr:
                case CmmdEnum.CMD_3000B_BoxH_Alarm_Enable_and_Thr:
                    {
                        // [使能,] 阈值×100 (2字节)
                        bool boxT = cmd == (byte)CmmdEnum.CMD_3000B_BoxT_Alarm_Enable_and_Thr;
                        // With 3 or more bytes, byte 0 is the enable and the threshold follows;
                        // shorter replies hold only the threshold and give no enable.
                        bool? enable = data.Length >= 3 ? data[0] == 0xAA : (bool?)null;
                        // {0xAA,0x10,0x27} gives enable true and threshold 0x2710 = 10000, which
                        // is 100.00.
                        double thr = ArrayToInt(data, data.Length >= 3 ? 1 : 0, 2) / 100.0;
                        // A reply without an enable byte keeps the previously cached enable.
                        if (boxT) { dic_Module[mod].BoxT_Thr = thr; dic_Module[mod].BoxT_Alarm_Enable = enable ?? dic_Module[mod].BoxT_Alarm_Enable; }
                        else { dic_Module[mod].BoxH_Thr = thr; dic_Module[mod].BoxH_Alarm_Enable = enable ?? dic_Module[mod].BoxH_Alarm_Enable; }
                        dReceive_Bool en = boxT ? CallBack_BoxT_Alarm_Enable : CallBack_BoxH_Alarm_Enable;
                        dReceive_Double th = boxT ? CallBack_BoxT_Thr : CallBack_BoxH_Thr;
                        // The enable callback fires only when this reply carried the enable byte.
                        if (enable != null && en != null)
                            en(mod, enable.Value);
                        if (th != null)
                            th(mod, thr);
                    }
                    return true;
                case CmmdEnum.CMD_Pwr_Calibration_Outer:
                    // The outer value is cached and reported, while the inner value below is only
                    // reported.
                    dic_Module[mod].Pwr_Calibration_MO = value;
                    if (CallBack_Pwr_Calibration_MO != null)
                        CallBack_Pwr_Calibration_MO(mod, value);
                    return true;
                case CmmdEnum.CMD_Pwr_Calibration_Inner:
                    if (CallBack_Pwr_Calibration_PA != null)
                        CallBack_Pwr_Calibration_PA(mod, value);
                    return true;
                case CmmdEnum.CMD_3000B_Pump_Idle_Current:
                    // 电流 = AD × 25 / 4095, 第3字节为泵浦品牌
                    dic_Module[mod].Pump_Idle_Current = ALG.Round(ArrayToInt(data, 0, 2) * 25.0 / 4095, 3);
                    // The brand byte is optional; the callback receives 0 when it is absent.
                    dic_Module[mod].Pump_Brand = data.Length > 2 ? data[2] : (int?)null;
                    if (CallBack_Pump_Idle_Current != null)
                        CallBack_Pump_Idle_Current(mod, dic_Module[mod].Pump_Brand ?? 0, dic_Module[mod].Pump_Idle_Current.Value);
                    return true;
                case CmmdEnum.CMD_FPGA_Pwd_PD_Volt:
                    // 0..5V = AD × 5 / 4095
                    dic_Module[mod].FPGA_Pwd_PD_Volt = ALG.Round(value * 5.0 / 4095, 3);
                    if (CallBack_FPGA_Pwd_PD_Volt != null)
                        CallBack_FPGA_Pwd_PD_Volt(mod, dic_Module[mod].FPGA_Pwd_PD_Volt.Value);
                    return true;
                case CmmdEnum.CMD_FPGA_Thr_Condensation_Time:
                    dic_Module[mod].FPGA_Thr_Condensation_Time = data[0];
                    if (CallBack_FPGA_Thr_Condensation_Time != null)
                        CallBack_FPGA_Thr_Condensation_Time(mod, data[0]);
                    return true;
                case CmmdEnum.CMD_FPGA_Thr_OMH_Slope:
                    // Both slopes are one byte in hundredths, so 150 gives 1.50.
                    dic_Module[mod].FPGA_Thr_OMH_Slope = data[0] / 100.0;
                    if (CallBack_FPGA_Thr_OMH_Slope != null)
                        CallBack_FPGA_Thr_OMH_Slope(mod, data[0] / 100.0);
                    return true;
                case CmmdEnum.CMD_FPGA_Thr_EMH_Slope:
                    dic_Module[mod].FPGA_Thr_EMH_Slope = data[0] / 100.0;
                    if (CallBack_FPGA_Thr_EMH_Slope != null)
                        CallBack_FPGA_Thr_EMH_Slope(mod, data[0] / 100.0);
                    return true;
                case CmmdEnum.CMD_FPGA_MO_DAC_Enable:
                    // Only 0xAA enables.
                    dic_Module[mod].MO_DAC_Enable = data[0] == 0xAA;
                    if (CallBack_MO_DAC_Enable != null)
                        CallBack_MO_DAC_Enable(mod, data[0] == 0xAA);
                    return true;
                case CmmdEnum.CMD_S_External_Control_Power_Correction:
                    dic_Module[mod].FPGA_S_External_Control_Power_Correction = value;
                    if (CallBack_FPGA_S_External_Control_Power_Correction != null)
                        CallBack_FPGA_S_External_Control_Power_Correction(mod, value);
                    return true;
                case CmmdEnum.CMD_S_Current_Beforehand_1:
                    // The beforehand currents are in tenths, so 123 gives 12.3.
                    dic_Module[mod].FPGA_S_Current_Beforehand_1 = value / 10.0;
                    if (CallBack_FPGA_S_Current_Beforehand_1 != null)
                        CallBack_FPGA_S_Current_Beforehand_1(mod, value / 10.0);
                    return true;
                case CmmdEnum.CMD_S_Current_Beforehand_2:
                    dic_Module[mod].FPGA_S_Current_Beforehand_2 = value / 10.0;
                    if (CallBack_FPGA_S_Current_Beforehand_2 != null)
                        CallBack_FPGA_S_Current_Beforehand_2(mod, value / 10.0);
                    return true;
                case CmmdEnum.CMD_S_Current_Beforehand_TIM:
                    dic_Module[mod].FPGA_S_Current_Beforehand_TIM = data[0];
                    if (CallBack_FPGA_S_Current_Beforehand_TIM != null)
                        CallBack_FPGA_S_Current_Beforehand_TIM(mod, data[0]);
                    return true;
                case CmmdEnum.CMD_3000B_OWBT_Thr:
                    dic_Module[mod].OWBT_Thr = value / 100.0;
                    if (CallBack_OWBT_Thr != null)
                        CallBack_OWBT_Thr(mod, value / 100.0);
                    return true;
                case CmmdEnum.CMD_3000B_WaterTemp_Thr:
                    dic_Module[mod].WaterTemp_Thr = data[0] / 10.0;
                    if (CallBack_WaterTemp_Thr != null)
                        CallBack_WaterTemp_Thr(mod, data[0] / 10.0);
                    return true;
                case CmmdEnum.CMD_3000B_Power_Calibration_Coefficient:
                    dic_Module[mod].Power_Calibration_Coefficient = data[0];
                    if (CallBack_Power_Calibration_Coefficient != null)
                        CallBack_Power_Calibration_Coefficient(mod, data[0]);
                    return true;
                case CmmdEnum.CMD_3000B_Register_State:
                    // The register bits are kept as uint so bit 31 is not read as a sign.
                    dic_Module[mod].Register_State = (uint)value;
                    if (CallBack_Register_State != null)
                        CallBack_Register_State(mod, (uint)value);
                    return true;
                case CmmdEnum.CMD_FPGA_Risk_Value_Burning_Fiber:
                    dic_Module[mod].FPGA_Risk_Value_Burning_Fiber = value;
                    if (CallBack_FPGA_Risk_Value_Burning_Fiber != null)
                        CallBack_FPGA_Risk_Value_Burning_Fiber(mod, value);
                    return true;
                case CmmdEnum.CMD_FPGA_Risk_Value_PD_SD1:
                    // 风险值 (各2字节): 开, 关
                    Do_Risk_Value(mod, data, ref dic_Module[mod].FPGA_Risk_Value_PD_SD1_Open, ref dic_Module[mod].FPGA_Risk_Value_PD_SD1_Close, CallBack_FPGA_Risk_Value_PD_SD1_Open, CallBack_FPGA_Risk_Value_PD_SD1_Close);
                    return true;
                case CmmdEnum.CMD_FPGA_Risk_Value_PD1:
                    Do_Risk_Value(mod, data, ref dic_Module[mod].FPGA_Risk_Value_PD1_Open, ref dic_Module[mod].FPGA_Risk_Value_PD1_Close, CallBack_FPGA_Risk_Value_PD1_Open, CallBack_FPGA_Risk_Value_PD1_Close);
                    return true;
                case CmmdEnum.CMD_FPGA_Risk_Value_PD2:
                    Do_Risk_Value(mod, data, ref dic_Module[mod].FPGA_Risk_Value_PD2_Open, ref dic_Module[mod].FPGA_Risk_Value_PD2_Close, CallBack_FPGA_Risk_Value_PD2_Open, CallBack_FPGA_Risk_Value_PD2_Close);
                    return true;
                case CmmdEnum.CMD_FPGA_Risk_Value_Bwd:
                    Do_Risk_Value(mod, data, ref dic_Module[mod].FPGA_Risk_Value_Bwd, ref dic_Module[mod].FPGA_Risk_Value_Bwd_Strong, CallBack_FPGA_Risk_Value_Bwd, CallBack_FPGA_Risk_Value_Bwd_Strong);
                    return true;
                case CmmdEnum.CMD_FPGA_Ratio_Power_Attenuation:
                    dic_Module[mod].FPGA_Ratio_Power_Attenuation = value;
                    if (CallBack_FPGA_Ratio_Power_Attenuation != null)
                        CallBack_FPGA_Ratio_Power_Attenuation(mod, value);
                    return true;
                case CmmdEnum.CMD_Case_Temp_Thr:
                    // This is the threshold that Do_Alarm_I_Single compares against; until this
                    // reply arrives, PumpI_Thr is null and the single-pump alarm check does
                    // nothing.
                    dic_Module[mod].PumpI_Thr = value / 100.0;
                    if (CallBack_PumpI_Thr != null)
                        CallBack_PumpI_Thr(mod, dic_Module[mod].PumpI_Thr.Value);
                    return true;
            }
            // false sends the code on to Receive's generic PD, ILD, TLD and switch handling.
            return false;
        }

        /// <summary>
        /// 电源单元 (0xE0..0xFC): SN/型号为 ASCII, 版本 ×100, 电压/电流/温度 ×100 (2字节小端)
        /// </summary>
        bool Receive_PS(ModuleEnum mod, byte cmd, byte[] data)
        {
            // The first two bytes ×100 are read up front for the scalar cases at the end; cases
            // with other layouts ignore this.
            double hundredth = ArrayToInt(data, 0, 2) / 100.0;
            // Scalar cases only pick the handler here, and the call is made once after the switch.
            dReceive_Double value = null;
            switch ((CmmdEnum)cmd)
            {
                case CmmdEnum.CMD_PS_SN:
                    if (CallBack_PS_SN != null) CallBack_PS_SN(mod, ArrayToText(data));
                    return true;
                case CmmdEnum.CMD_PS_Addr:
                    // An undefined address byte is reported as null.
                    if (CallBack_PS_Addr != null) CallBack_PS_Addr(mod, Enum.IsDefined(typeof(ModuleEnum), (int)data[0]) ? (ModuleEnum?)data[0] : null);
                    return true;
                case CmmdEnum.CMD_PS_Type:
                    if (CallBack_PS_Type != null) CallBack_PS_Type(mod, ArrayToText(data));
                    return true;
                case CmmdEnum.CMD_PS_Version:
                    if (CallBack_PS_Version != null) CallBack_PS_Version(mod, new VersionInfo(data).ToString());
                    return true;
                case CmmdEnum.CMD_PS_Production_Date:
                    if (CallBack_PS_Production_Date != null) CallBack_PS_Production_Date(mod, ArrayToDate(data));
                    return true;
                case CmmdEnum.CMD_PS_Output_Voltage_Range:
                    // The range is min then max, two bytes each ×100, so {0x10,0x27,0x20,0x4E}
                    // gives 100.00 to 200.00.
                    if (CallBack_PS_Output_Voltage_Range != null) CallBack_PS_Output_Voltage_Range(mod, hundredth, ArrayToInt(data, 2, 2) / 100.0);
                    return true;
                case CmmdEnum.CMD_PS_Output_Switch:
                    if (CallBack_PS_Output_Switch != null) CallBack_PS_Output_Switch(mod, data[0] == (byte)SwitchEnum.ON);
                    return true;
                case CmmdEnum.CMD_PMOS_Alarm_Lock_Flag_Position:
                    if (CallBack_PMOS_Alarm_Lock_Flag_Position != null) CallBack_PMOS_Alarm_Lock_Flag_Position(mod, data[0] == (byte)SwitchEnum.ON);
                    return true;
                case CmmdEnum.CMD_PS_Statue:
                    // bit0 交流输入正常, bit1 直流输出正常
                    if (CallBack_PS_Statue_Input_AC != null) CallBack_PS_Statue_Input_AC(mod, (data[0] & 0x01) != 0);
                    if (CallBack_PS_Statue_Output_DC != null) CallBack_PS_Statue_Output_DC(mod, (data[0] & 0x02) != 0);
                    return true;
                case CmmdEnum.CMD_PS_Alarm:
                    {
                        // Bit i raises the i-th handler in this order, so bit 2 is
                        // over-temperature; only bits 0..6 are examined.
                        dReceive_Bool[] alarms = { CallBack_PS_Alarm_Input_UnderVoltage, CallBack_PS_Alarm_Input_OverVoltage, CallBack_PS_Alarm_OverTemp,
                                                   CallBack_PS_Alarm_Output_ShortCircuit, CallBack_PS_Alarm_Output_OverVoltage, CallBack_PS_Alarm_Output_OverCurrent, CallBack_PS_Alarm_Constant_Power };
                        int bits = ArrayToInt(data);
                        for (int i = 0; i < alarms.Length; i++)
                        {
                            if (alarms[i] != null)
                                alarms[i](mod, (bits & (1 << i)) != 0);
                        }
                    }
                    return true;
                case CmmdEnum.CMD_PS_Nominal_Output_Voltage: value = CallBack_PS_Nominal_Output_Voltage; break;
                case CmmdEnum.CMD_PS_Nominal_Output_Current: value = CallBack_PS_Nominal_Output_Current; break;
                case CmmdEnum.CMD_PS_Thr_Temp: value = CallBack_PS_Thr_Temp; break;
                case CmmdEnum.CMD_PS_Thr_Output_OverVoltage: value = CallBack_PS_Thr_Output_OverVoltage; break;
                case CmmdEnum.CMD_PS_Preset_Output_Voltage: value = CallBack_PS_Preset_Output_Voltage; break;
                case CmmdEnum.CMD_PS_Input_Voltage: value = CallBack_PS_Input_Voltage; break;
                case CmmdEnum.CMD_PS_Output_Voltage: value = CallBack_PS_Output_Voltage; break;
                case CmmdEnum.CMD_PS_Output_Current: value = CallBack_PS_Output_Current; break;
                case CmmdEnum.CMD_PS_Floor_Temp: value = CallBack_PS_Floor_Temp; break;
                case CmmdEnum.CMD_PMOS_Alarm_Time: value = CallBack_PMOS_Alarm_Time; break;
                case CmmdEnum.CMD_PMOS_Lockout_Times: value = CallBack_PMOS_Lockout_Times; break;
                default:
                    // Returning false lets Receive fall through to its main switch for an unknown
                    // code at or above CMD_PS_SN.
                    return false;
            }
            // A matched case with no subscriber still counts as handled.
            if (value != null)
                value(mod, hundredth);
            return true;
        }

        /// <summary>
        /// FPGA 风险值: 两个值各2字节小端, 存入 dic_Module (智能页读取)
        /// </summary>
        void Do_Risk_Value(ModuleEnum mod, byte[] data, ref double? first, ref double? second, dReceive_Double firstCallBack, dReceive_Double secondCallBack)
        {
            // The first value is always read; a 1-byte payload yields that single byte.
            first = ArrayToInt(data, 0, 2);
            if (firstCallBack != null)
                firstCallBack(mod, first.Value);
            // Without a full second pair, the second field keeps its cached value and its callback
            // does not fire.
            if (data.Length < 4)
                return;
            second = ArrayToInt(data, 2, 2);
            if (secondCallBack != null)
                secondCallBack(mod, second.Value);
        }

        /// <summary>
        /// FPGA 模块单泵电流报警: 电流超过泵浦电流阈值 (Read_3000B_PumpI_Thr) 连续 maxAlarmTimes 次报警, 连续 maxAlarmTimes 次未超过解除
        /// </summary>
        void Do_Alarm_I_Single(ModuleEnum mod, int pumpNum)
        {
            // Checking is skipped for ALL, for non-FPGA modules, before PumpI_Thr is known, and
            // before the module's current buffer exists.
            if (mod == ModuleEnum.ALL || !IsFPGA(mod) || dic_Module[mod].PumpI_Thr == null || buf_Current[(int)mod - 100] == null)
                return;
            // buf_Current is indexed by module value minus 100 and by pump number minus one, for
            // pumps 1..24.
            bool flag = buf_Current[(int)mod - 100][pumpNum - 1] > dic_Module[mod].PumpI_Thr.Value;
            int[] times = alarmTimes[mod].Pump_I_Single_Times;
            int i = pumpNum - 1;
            // A positive count tracks consecutive over-threshold readings and a negative count
            // consecutive normal ones; a change of direction restarts at 1 or -1.
            if (flag)
                times[i] = times[i] <= 0 ? 1 : times[i] <= maxAlarmTimes ? times[i] + 1 : times[i];
            else
                times[i] = times[i] >= 0 ? -1 : times[i] * -1 <= maxAlarmTimes ? times[i] - 1 : times[i];
            // The event fires exactly once per streak, when the magnitude equals maxAlarmTimes,
            // carrying true for alarm and false for clear.
            if ((flag ? times[i] : -times[i]) == maxAlarmTimes && CallBack_Alarm_I_Single != null)
                CallBack_Alarm_I_Single(mod, (PumpEnum)pumpNum, flag);
        }

        /// <summary>
        /// 漏光报警: 使能 (0xAA/0x55), 参考电压 mV, 时间 ms; null = 该应答不含此项
        /// </summary>
        void Do_Light_Leak(ModuleEnum mod, byte? enable, int? refVolt, int? time)
        {
            // Each parameter is applied only when present, so partial replies never wipe cached
            // values they do not carry.
            if (enable != null)
            {
                // 0xAA enables, 0x55 disables, and any other byte is stored as null.
                dic_Module[mod].Light_Leak_Alarm_Enable = enable == 0xAA ? true : enable == 0x55 ? false : (bool?)null;
                if (CallBack_Light_Leak_Alarm_Enable != null)
                    CallBack_Light_Leak_Alarm_Enable(mod, dic_Module[mod].Light_Leak_Alarm_Enable);
            }
            if (refVolt != null)
            {
                dic_Module[mod].Light_Leak_RefVolt = refVolt;
                if (CallBack_Light_Leak_RefVolt != null)
                    CallBack_Light_Leak_RefVolt(mod, refVolt.Value);
            }
            if (time != null)
            {
                dic_Module[mod].Light_Leak_Time = time;
                if (CallBack_Light_Leak_Time != null)
                    CallBack_Light_Leak_Time(mod, time.Value);
            }
        }

        /// <summary>
        /// 驱动 43V 电压 ×100
        /// </summary>
        void Do_Drive_Volt(ModuleEnum mod, byte cmd, byte[] data)
        {
            // Up to four bytes in hundredths, so 4300 gives 43.00.
            double v = ArrayToInt(data) / 100.0;
            switch ((CmmdEnum)cmd)
            {
                case CmmdEnum.CMD_Drive1_Power_43V:
                    dic_Module[mod].Drive1_Volt = v;
                    if (CallBack_Drive1_43V != null) CallBack_Drive1_43V(mod, v);
                    break;
                case CmmdEnum.CMD_Drive2_Power_43V:
                    dic_Module[mod].Drive2_Volt = v;
                    if (CallBack_Drive2_43V != null) CallBack_Drive2_43V(mod, v);
                    break;
                case CmmdEnum.CMD_Drive3_Power_43V:
                    dic_Module[mod].Drive3_Volt = v;
                    if (CallBack_Drive3_43V != null) CallBack_Drive3_43V(mod, v);
                    break;
                case CmmdEnum.CMD_Drive4_Power_43V:
                    dic_Module[mod].Drive4_Volt = v;
                    if (CallBack_Drive4_43V != null) CallBack_Drive4_43V(mod, v);
                    break;
            }
        }

        /// <summary>
        /// 冷水机流量阈值 L/min (最近一次 0x0a 应答)
        /// </summary>
        double? chiller_Thr_Flow;

        /// <summary>
        /// 外部设备的应答 (温度/湿度/流量 ×10, 2字节小端; 空调目标值为整数), 事件的模块为主控板
        /// </summary>
        void Receive_External_Device(byte cmd, byte[] data)
        {
            // External devices have no module of their own, so their events are raised on behalf
            // of the main control board.
            ModuleEnum mod = ModuleEnum.MainCtrlBoard;
            // Most external values are 2 bytes in tenths, so 255 gives 25.5; the target
            // temperature and humidity instead use the raw first byte.
            double tenth = ArrayToInt(data, 0, 2) / 10.0;
            switch (cmd)
            {
                case (byte)CmmdEnum.CMD_Air_Target_Temp:
                    if (CallBack_Air_Target_Temp != null) CallBack_Air_Target_Temp(mod, data[0]);
                    break;
                case (byte)CmmdEnum.CMD_Air_Target_Humi:
                    if (CallBack_Air_Target_Humi != null) CallBack_Air_Target_Humi(mod, data[0]);
                    break;
                case (byte)CmmdEnum.CMD_Air_Current_Temp:
                    if (CallBack_Air_Current_Temp != null) CallBack_Air_Current_Temp(mod, tenth);
                    break;
                case (byte)CmmdEnum.CMD_Air_Current_Humi:
                    if (CallBack_Air_Current_Humi != null) CallBack_Air_Current_Humi(mod, tenth);
                    break;
                case (byte)CmmdEnum.CMD_Chiller_High_Temp:
                    if (CallBack_Chiller_High_Temp != null) CallBack_Chiller_High_Temp(mod, tenth);
                    break;
                case (byte)CmmdEnum.CMD_Chiller_Low_Temp:
                    if (CallBack_Chiller_Low_Temp != null) CallBack_Chiller_Low_Temp(mod, tenth);
                    break;
                case (byte)CmmdEnum.CMD_Chiller_Flow:
                    // 低温回路流量, 高温回路流量; 不低于流量阈值为正常 (阈值未读到时未知)
                    if (CallBack_Chiller_Flow_Low != null) CallBack_Chiller_Flow_Low(mod, tenth);
                    // The normal flag is null until a flow threshold reply has been received, and
                    // otherwise true when the flow is at or above it.
                    if (CallBack_Chiller_Flow_Low_Normal != null) CallBack_Chiller_Flow_Low_Normal(mod, chiller_Thr_Flow == null ? null : tenth >= chiller_Thr_Flow);
                    // The high-temperature loop flow is optional and is read from bytes 2..3.
                    if (data.Length >= 4)
                    {
                        double high = ArrayToInt(data, 2, 2) / 10.0;
                        if (CallBack_Chiller_Flow_High != null) CallBack_Chiller_Flow_High(mod, high);
                        if (CallBack_Chiller_Flow_High_Normal != null) CallBack_Chiller_Flow_High_Normal(mod, chiller_Thr_Flow == null ? null : high >= chiller_Thr_Flow);
                    }
                    break;
                case (byte)CmmdEnum.CMD_Chiller_Thr_Flow:
                    // The threshold is kept so that later flow replies can be judged against it.
                    chiller_Thr_Flow = tenth;
                    if (CallBack_Chiller_Thr_Flow != null) CallBack_Chiller_Thr_Flow(mod, tenth);
                    break;
                case (byte)CmmdEnum.CMD_Chiller_Thr_Temp:
                    if (CallBack_Chiller_Thr_Temp != null) CallBack_Chiller_Thr_Temp(mod, tenth);
                    break;
                case (byte)CmmdEnum.CMD_Chiller_Target_High_Temp:
                    if (CallBack_Chiller_Target_High_Temp != null) CallBack_Chiller_Target_High_Temp(mod, tenth);
                    break;
                case (byte)CmmdEnum.CMD_Chiller_Target_Low_Temp:
                    if (CallBack_Chiller_Target_Low_Temp != null) CallBack_Chiller_Target_Low_Temp(mod, tenth);
                    break;
                case (byte)CmmdEnum.CMD_Dehumidifier_Run_State:
                    // The dehumidifier running state is the only external value cached in
                    // dic_Module.
                    dic_Module[mod].Dehumidifier_Working = data[0] == (byte)SwitchEnum.ON;
                    if (CallBack_Dehumidifier_RunState != null) CallBack_Dehumidifier_RunState(mod, data[0] == (byte)SwitchEnum.ON);
                    break;
                case (byte)CmmdEnum.CMD_Dehumidifier_Current_Temp:
                    if (CallBack_Dehumidifier_Current_Temp != null) CallBack_Dehumidifier_Current_Temp(mod, tenth);
                    break;
                case (byte)CmmdEnum.CMD_Dehumidifier_Current_Humi:
                    if (CallBack_Dehumidifier_Current_Humi != null) CallBack_Dehumidifier_Current_Humi(mod, tenth);
                    break;
                case (byte)CmmdEnum.CMD_Dehumidifier_Current_DewTemp:
                    if (CallBack_Dehumidifier_Current_DewTemp != null) CallBack_Dehumidifier_Current_DewTemp(mod, tenth);
                    break;
                case (byte)CmmdEnum.CMD_Dehumidifier_Alarm:
                    // Any nonzero byte counts as an alarm.
                    if (CallBack_Alarm_Dehumidifier != null) CallBack_Alarm_Dehumidifier(mod, data[0] != 0);
                    break;
                case (byte)CmmdEnum.CMD_Dehumidifier_Thr_DewTemp:
                    if (CallBack_Dehumidifier_Thr_DewTemp != null) CallBack_Dehumidifier_Thr_DewTemp(mod, tenth);
                    break;
            }
        }

        /// <summary>
        /// 小端整数: 从 start 起最多 count 个字节（应答数据可为 1~4 字节）
        /// </summary>
        private static int ArrayToInt(byte[] data, int start = 0, int count = 4)
        {
            int value = 0;
            // Bytes are read from the last to the first so the earliest byte ends up lowest:
            // {0x34,0x12} gives 0x1234 = 4660. The read stops at the array end, so a start beyond
            // the length gives 0.
            for (int i = Math.Min(start + count, data.Length) - 1; i >= start; i--)
                value = (value << 8) | data[i];
            return value;
        }

        /// <summary>
        /// 日期: 年(低,高) 月 日, 全 0xFF 为未设置
        /// </summary>
        private DateTime? ArrayToDate(byte[] data)
        {
            // Fewer than 4 bytes or an unset field gives null instead of an exception.
            if (data.Length < 4 || IsNullValue(data))
                return null;
            // The year is the little-endian pair data[0] + data[1] × 256, followed by the month
            // and day bytes.
            return GetDateTime(data[0] + data[1] * 256, data[2], data[3]);
        }

        /// <summary>
        /// PN/SN 等 ASCII 字段（写入时不足位补 '#'）
        /// </summary>
        private static string ArrayToText(byte[] data)
        {
            // Bytes above 0x7F decode as '?' under ASCII; trailing '#', NUL and space padding is
            // removed, so "AB12##" becomes "AB12".
            return Encoding.ASCII.GetString(data).TrimEnd('#', '\0', ' ');
        }
    }
}
