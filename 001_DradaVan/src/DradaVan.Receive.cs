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

            switch ((CmmdEnum)cmd)
            {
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
        /// PN/SN 等 ASCII 字段（写入时不足位补 '#'）
        /// </summary>
        private static string ArrayToText(byte[] data)
        {
            return Encoding.ASCII.GetString(data).TrimEnd('#', '\0', ' ');
        }
    }
}
