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
            if (pkg != null)
            {
                pkg.time_Last = DateTime.Now;
                pkg.miss_Times = 0;
            }
            // TCP服务器模式: 只处理选中用户的应答, 并确认重发队列
            if (port != null)
            {
                Receive_TCP_User(port, cmd, data);
                if (port != SelectedUser)
                    return;
                CheckCmdNo(cmd);
            }
            Connected = true;
            if (cmd < times_Receive.Length)
                times_Receive[cmd]++;
            last_TimeStr_Receive_Checked = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "\t" + (data.Length + 6).ToString() + " bytes";

            // 主控板后面的外部设备（空调、冷水机、除湿机）: 指令码与模块指令重叠, 先按地址分派
            if (addr == (byte)External_Device_Addr.Device1)
            {
                if (data.Length > 0)
                    Receive_External_Device(cmd, data);
                return;
            }
            if (!Enum.IsDefined(typeof(ModuleEnum), (int)addr))
                return;
            ModuleEnum mod = (ModuleEnum)addr;

            // 首次应答决定机型分组: 255 应答 => 中功率, 254 应答 => 高功率 (同时设置 selectedMod)
            if (selectedMod == null)
            {
                if (mod == ModuleEnum.ALL)
                    myGroup = GroupEnum.Mid_Power_中功率;
                else if (mod == ModuleEnum.MainCtrlBoard)
                    myGroup = GroupEnum.High_Power_高功率;
            }
            if (dic_InitMod.ContainsKey(mod))
                dic_InitMod[mod] = true;

            if (data.Length == 0)
                return;

            // 同一指令码在不同板上含义不同：主控板的 0x41 是 FPGA 版本（模块上是泵选择），FPGA 模块的 0x2e 是 FPGA 版本（主控板上是背光锁光标志）
            if ((mod == ModuleEnum.MainCtrlBoard && cmd == (byte)CmmdEnum.CMD_MB_FPGA_Ver) ||
                (mod != ModuleEnum.MainCtrlBoard && cmd == (byte)CmmdEnum.CMD_3000B_FPGA_Ver && IsFPGA(mod)))
            {
                VersionInfo ver = new VersionInfo(data);
                dic_Ver_FPGA[mod] = ver;
                Receive_Version(mod, 1, ver);
                if (mod == ModuleEnum.MainCtrlBoard && !init_FPGA_MB)
                {
                    init_FPGA_MB = true;
                    if (Init_FPGA_MB_CallBack != null)
                        Init_FPGA_MB_CallBack();
                }
                if (CallBack_FPGA_VersionStr != null)
                    CallBack_FPGA_VersionStr(mod, ver.ToString());
                return;
            }

            if (Receive_Members(mod, cmd, data))
                return;

            // FPGA 模块的 PD1..PD8 与 CombinerTemp/TLD1..4 共用 0x5c..0x63
            if (mod != ModuleEnum.MainCtrlBoard && cmd >= (byte)CmmdEnum.CMD_3000B_PD1 && cmd < (byte)CmmdEnum.CMD_3000B_PD1 + 8 && IsFPGA(mod))
            {
                Do_PD(mod, cmd - (byte)CmmdEnum.CMD_3000B_PD1 + 1, ArrayToInt(data));
                return;
            }
            // 泵浦电流 ILD1..12 (0x50..0x5b), ILD13..24 (0xa0..0xab); 主控板上 0x50..0x58 是其他设置
            if (mod != ModuleEnum.MainCtrlBoard && cmd >= (byte)CmmdEnum.CMD_ILD1 && cmd <= (byte)CmmdEnum.CMD_ILD12)
            {
                Do_Current_Pump(mod, cmd - (byte)CmmdEnum.CMD_ILD1 + 1, ArrayToInt(data));
                return;
            }
            if (mod != ModuleEnum.MainCtrlBoard && cmd >= (byte)CmmdEnum.CMD_ILD13 && cmd <= (byte)CmmdEnum.CMD_ILD24)
            {
                Do_Current_Pump(mod, cmd - (byte)CmmdEnum.CMD_ILD13 + 13, ArrayToInt(data));
                return;
            }
            // 泵浦温度 TLD1..12 (0x60..0x6b)
            if (mod != ModuleEnum.MainCtrlBoard && cmd >= (byte)CmmdEnum.CMD_TLD1 && cmd <= (byte)CmmdEnum.CMD_TLD12)
            {
                Do_Temp_Pump(mod, cmd - (byte)CmmdEnum.CMD_TLD1 + 1, ArrayToInt(data));
                return;
            }

            // 期限 1..6 行 (厂家: 月, 1字节; 代理: 月1字节 或 天2字节) 与密码 1..6 行 (6个ASCII)
            if (cmd >= (byte)CmmdEnum.CMD_Manufacturer_TimeLimit1 && cmd < (byte)CmmdEnum.CMD_Manufacturer_TimeLimit1 + 6)
            {
                int row = cmd - (byte)CmmdEnum.CMD_Manufacturer_TimeLimit1;
                time_Limit_Manf[row] = ArrayToTimeLimit_Months(data);
                if (CallBack_TimeLimit_Manf != null)
                    CallBack_TimeLimit_Manf(mod, row + 1, time_Limit_Manf[row].Value);
                return;
            }
            if (cmd >= (byte)CmmdEnum.CMD_Agent_TimeLimit1 && cmd < (byte)CmmdEnum.CMD_Agent_TimeLimit1 + 6)
            {
                int row = cmd - (byte)CmmdEnum.CMD_Agent_TimeLimit1;
                accuracy_Agent = data.Length == 2;
                time_Limit_Agent[row] = data.Length == 2 ? ArrayToTimeLimit_Days(data) : ArrayToTimeLimit_Months(data);
                if (CallBack_TimeLimit_Agent != null)
                    CallBack_TimeLimit_Agent(mod, row + 1, time_Limit_Agent[row].Value);
                return;
            }
            if (cmd >= (byte)CmmdEnum.CMD_Manufacturer_Password1 && cmd < (byte)CmmdEnum.CMD_Manufacturer_Password1 + 6)
            {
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

            switch ((CmmdEnum)cmd)
            {
                #region 基本信息 期限
                case CmmdEnum.CMD_ModuleID:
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
                        int manf = data[0], agent = data.Length > 1 ? data[1] : 0;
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
                    dic_Module[mod].Output_Time_Total_Seconds = (uint)ArrayToInt(data, 4, 4);
                    if (CallBack_Run_Time_Total != null)
                        CallBack_Run_Time_Total(mod, dic_Module[mod].Run_Time_Total_Seconds.Value);
                    if (CallBack_Output_Time_Total != null)
                        CallBack_Output_Time_Total(mod, dic_Module[mod].Output_Time_Total_Seconds.Value);
                    break;
                case CmmdEnum.CMD_Time_Summary_ThisTime:
                    dic_Module[mod].Run_Time_ThisTime_Seconds = (uint)ArrayToInt(data, 0, 4);
                    dic_Module[mod].Output_Time_ThisTime_Seconds = (uint)ArrayToInt(data, 4, 4);
                    if (CallBack_Run_Time_ThisTime != null)
                        CallBack_Run_Time_ThisTime(mod, dic_Module[mod].Run_Time_ThisTime_Seconds.Value);
                    if (CallBack_Output_Time_ThisTime != null)
                        CallBack_Output_Time_ThisTime(mod, dic_Module[mod].Output_Time_ThisTime_Seconds.Value);
                    break;
                case CmmdEnum.CMD_First_Leave_Factory_Lock:
                    dic_Module[mod].First_Leave_Factory_Lock = data[0] == 0x5A;
                    if (CallBack_First_Leave_Factory_Lock != null)
                        CallBack_First_Leave_Factory_Lock(mod, data[0] == 0x5A);
                    break;
                case CmmdEnum.CMD_Enable_BaseInfo:
                    dic_Module[mod].Enable_BaseInfo = data[0] == 0xAA;
                    if (CallBack_Enable_BaseInfo != null)
                        CallBack_Enable_BaseInfo(mod, data[0] == 0xAA);
                    break;
                #endregion

                #region 阈值 (值×100, 2字节小端)
                case CmmdEnum.CMD_QBHT_Thr:
                    dic_Module[mod].QBHT_Thr = ArrayToInt(data) / 100.0;
                    if (CallBack_QBHT_Thr != null)
                        CallBack_QBHT_Thr(mod, dic_Module[mod].QBHT_Thr.Value);
                    break;
                case CmmdEnum.CMD_WBT_Thr:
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
                case CmmdEnum.CMD_3000B_CouplerT_Thr:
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
                    if (CallBack_Mode != null)
                        CallBack_Mode(mod, (SwitchEnum)data[0]);
                    // ON = 内控（Write_Mode_Switch）
                    if (CallBack_InnerCtrl != null)
                        CallBack_InnerCtrl(mod, data[0] == (byte)SwitchEnum.ON);
                    break;
                case CmmdEnum.CMD_Red_Switch:
                    if (CallBack_Red_Switch != null)
                        CallBack_Red_Switch(mod, data[0] == (byte)SwitchEnum.ON);
                    break;
                case CmmdEnum.CMD_SIM_Ctrl:
                    if (CallBack_SIM_Ctrl != null)
                        CallBack_SIM_Ctrl(mod, data[0] == (byte)SwitchEnum.ON);
                    break;
                case CmmdEnum.CMD_SIM_EN:
                    dic_Module[mod].Enable = data[0] == (byte)SwitchEnum.ON;
                    if (CallBack_SIM_EN != null)
                        CallBack_SIM_EN(mod, data[0] == (byte)SwitchEnum.ON);
                    break;
                case CmmdEnum.CMD_SIM_MOD_FREQ:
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
                    if (!IsFPGA(mod))
                    {
                        dic_Module[mod].Mod_Switch = (uint)ArrayToInt(data);
                        if (CallBack_ModSwitches != null)
                            CallBack_ModSwitches(mod, dic_Module[mod].Mod_Switch.Value);
                    }
                    break;
                case CmmdEnum.CMD_PowerADC:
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

                #region 报警 状态
                case CmmdEnum.CMD_Alarm:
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
                case CmmdEnum.CMD_Water_Flow:
                    Do_Water_Flow(mod, ArrayToInt(data));
                    break;
                case CmmdEnum.CMD_EWBT:
                    dic_Module[mod].EWBT = Do_WBT(mod, CallBack_EWBT, ArrayToInt(data));
                    break;
                case CmmdEnum.CMD_OWBT:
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
                    dic_Module[mod].PN = ArrayToText(data);
                    if (CallBack_PN != null)
                        CallBack_PN(mod, dic_Module[mod].PN);
                    break;
                case CmmdEnum.CMD_SN:
                    dic_Module[mod].SN_Old = dic_Module[mod].SN;
                    dic_Module[mod].SN_Array = data;
                    dic_Module[mod].SN = ArrayToText(data);
                    if (CallBack_SN != null)
                        CallBack_SN(mod, dic_Module[mod].SN);
                    break;
                case CmmdEnum.CMD_Type:
                    {
                        TypeEnum? type = null;
                        if (Enum.IsDefined(typeof(TypeEnum), (int)data[0]))
                            type = (TypeEnum)data[0];
                        dic_MachineType[mod] = type;
                        if (CallBack_Type != null)
                            CallBack_Type(mod, type);
                    }
                    break;
                case CmmdEnum.CMD_Firmware_Version:
                    {
                        VersionInfo ver = new VersionInfo(data);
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
        /// 外部设备的应答 (温度/湿度/流量 ×10, 2字节小端; 空调目标值为整数), 事件的模块为主控板
        /// </summary>
        void Receive_External_Device(byte cmd, byte[] data)
        {
            ModuleEnum mod = ModuleEnum.MainCtrlBoard;
            double tenth = ArrayToInt(data, 0, 2) / 10.0;
            switch (cmd)
            {
                case 0x01:
                    if (CallBack_Air_Target_Temp != null) CallBack_Air_Target_Temp(mod, data[0]);
                    break;
                case 0x02:
                    if (CallBack_Air_Target_Humi != null) CallBack_Air_Target_Humi(mod, data[0]);
                    break;
                case 0x03:
                    if (CallBack_Air_Current_Temp != null) CallBack_Air_Current_Temp(mod, tenth);
                    break;
                case 0x04:
                    if (CallBack_Air_Current_Humi != null) CallBack_Air_Current_Humi(mod, tenth);
                    break;
                case 0x06:
                    if (CallBack_Chiller_High_Temp != null) CallBack_Chiller_High_Temp(mod, tenth);
                    break;
                case 0x07:
                    if (CallBack_Chiller_Low_Temp != null) CallBack_Chiller_Low_Temp(mod, tenth);
                    break;
                case 0x08:
                    // 低温回路流量, 高温回路流量
                    if (CallBack_Chiller_Flow_Low != null) CallBack_Chiller_Flow_Low(mod, tenth);
                    if (data.Length >= 4 && CallBack_Chiller_Flow_High != null) CallBack_Chiller_Flow_High(mod, ArrayToInt(data, 2, 2) / 10.0);
                    break;
                case 0x0a:
                    if (CallBack_Chiller_Thr_Flow != null) CallBack_Chiller_Thr_Flow(mod, tenth);
                    break;
                case 0x0b:
                    if (CallBack_Chiller_Thr_Temp != null) CallBack_Chiller_Thr_Temp(mod, tenth);
                    break;
                case 0x0c:
                    if (CallBack_Chiller_Target_High_Temp != null) CallBack_Chiller_Target_High_Temp(mod, tenth);
                    break;
                case 0x0d:
                    if (CallBack_Chiller_Target_Low_Temp != null) CallBack_Chiller_Target_Low_Temp(mod, tenth);
                    break;
                case 0x0e:
                    dic_Module[mod].Dehumidifier_Working = data[0] == (byte)SwitchEnum.ON;
                    if (CallBack_Dehumidifier_RunState != null) CallBack_Dehumidifier_RunState(mod, data[0] == (byte)SwitchEnum.ON);
                    break;
                case 0x0f:
                    if (CallBack_Dehumidifier_Current_Temp != null) CallBack_Dehumidifier_Current_Temp(mod, tenth);
                    break;
                case 0x10:
                    if (CallBack_Dehumidifier_Current_Humi != null) CallBack_Dehumidifier_Current_Humi(mod, tenth);
                    break;
                case 0x11:
                    if (CallBack_Dehumidifier_Current_DewTemp != null) CallBack_Dehumidifier_Current_DewTemp(mod, tenth);
                    break;
                case 0x12:
                    if (CallBack_Alarm_Dehumidifier != null) CallBack_Alarm_Dehumidifier(mod, data[0] != 0);
                    break;
                case 0x13:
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
            for (int i = Math.Min(start + count, data.Length) - 1; i >= start; i--)
                value = (value << 8) | data[i];
            return value;
        }

        /// <summary>
        /// 日期: 年(低,高) 月 日, 全 0xFF 为未设置
        /// </summary>
        private DateTime? ArrayToDate(byte[] data)
        {
            if (data.Length < 4 || IsNullValue(data))
                return null;
            return GetDateTime(data[0] + data[1] * 256, data[2], data[3]);
        }

        /// <summary>
        /// PN/SN 等 ASCII 字段（写入时不足位补 '#'）
        /// </summary>
        private static string ArrayToText(byte[] data)
        {
            return Encoding.ASCII.GetString(data).TrimEnd('#', '\0', ' ');
        }
    }
}
