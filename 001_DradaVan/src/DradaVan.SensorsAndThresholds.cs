/*
 * Builds read and write requests for the sensor readings and alarm thresholds of a laser's main
 * control board and its modules. Each method checks the device group (myGroup or _myGroup), the
 * target module and model tests such as IsG3_45W, then hands a command code and any payload bytes
 * to CombineCmd. When a request does not apply, the method returns without sending anything.
 * Threshold writers clamp the value, scale it (mostly to hundredths) and pack it low byte first.
 * The QBH backlight alarm and QBH temperature alarm share one command, so each of their writers
 * depends on values the other has cached in dic_Module.
 */
using System.Management;
using System.Threading;
using System.IO.Ports;

namespace DradaVan
{
    public partial class DradaVan
    {
        #region Get指令
        /// <summary>
        /// 请求读取 CMD_Water_Flow (流量绑定到Module)
        /// </summary>
        public void Read_WaterFlow(ModuleEnum mod)
        {
            // Flow is requested from any target, including ALL and the main board, with no group
            // or model check.
            CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_Water_Flow);
        }

        /// <summary>
        /// 请求读取 CMD_EWBT (输出水温 绑定到Module)
        /// </summary>
        public void Read_E_WBT(ModuleEnum mod)
        {
            // The main board gets no outlet water temperature request, and neither does a module
            // that IsG3_45W accepts; either case returns before anything is sent.
            if (mod == ModuleEnum.MainCtrlBoard)
                return;
            if (IsG3_45W(mod))
                return;
            CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_EWBT);
        }

        /// <summary>
        /// 请求读取 CMD_OWBT (进水水温 绑定到Module)
        /// </summary>
        public void Read_O_WBT(ModuleEnum mod)
        {
            // Unlike the outlet temperature, the inlet temperature is requested from any target
            // without a check.
            CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_OWBT);
        }

        /// <summary>
        /// 请求读取 CMD_OMT (OMT 绑定到Module)
        /// </summary>
        public void Read_OMT(ModuleEnum mod)
        {
            // G3_45W modules are skipped; the same check guards OMH and the OMT and OMH threshold
            // methods below.
            if (IsG3_45W(mod))
                return;
            CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_OMT);
        }

        /// <summary>
        /// 请求读取 CMD_OMH (OMH 绑定到Module)
        /// </summary>
        public void Read_OMH(ModuleEnum mod)
        {
            if (IsG3_45W(mod))
                return;
            CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_OMH);
        }

        /// <summary>
        /// 请求读取 CMD_Fwd_PD (Fwd_PD 绑定到Module)   
        /// </summary>
        public void Read_Fwd_PD(ModuleEnum mod)
        {
            // The main board's forward PD request goes through Send_MB_FPGA rather than
            // CombineCmd; every other target uses CombineCmd.
            if (mod == ModuleEnum.MainCtrlBoard)
            {
                Send_MB_FPGA(mod, ReadWriteEnum.Read, CmmdEnum.CMD_Fwd_PD);
            }
            else
            {
                // A module that IsFPGA accepts is sent CMD_CombinerTemp1 in place of CMD_Fwd_PD,
                // so a forward PD request to such a module goes out under that code.
                if (IsFPGA(mod))
                    CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_CombinerTemp1);
                else
                    CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_Fwd_PD);
            }
        }

        /// <summary>
        /// 请求读取 CMD_Bwd_PD (Bwd_PD 绑定到Module)
        /// </summary>
        public void Read_Bwd_PD(ModuleEnum mod)
        {
            // Backward PD, and red current below, are requested from any target with no check.
            CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_Bwd_PD);
        }

        /// <summary>
        /// 请求读取 CMD_Red_Curr (红光电流 绑定到Module)
        /// </summary>
        public void Read_Red_Curr(ModuleEnum mod)
        {
            CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_Red_Curr);
        }

        /// <summary>
        /// 请求读取 CMD_QBH_Temp (QBH温度 绑定到Module)
        /// </summary>
        public void Read_QBHT(ModuleEnum mod)
        {
            // Four cases qualify: a mid-power group addressed as ALL, a high-power group addressed
            // at the main board, or a module that IsMFMC_DW_QBH1 or IsMFMC_DW_QBH2 accepts,
            // whatever the group. Any other target sends nothing, and Read_QBHT_Thr and
            // Write_QBHT_Thr use the same test.
            if ((myGroup == GroupEnum.Mid_Power_中功率 && mod == ModuleEnum.ALL) ||
                (myGroup == GroupEnum.High_Power_高功率 && mod == ModuleEnum.MainCtrlBoard) ||
                IsMFMC_DW_QBH1(mod) ||
                IsMFMC_DW_QBH2(mod))
            {
                CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_QBH_Temp);
            }
        }

        /// <summary>
        /// 请求读取 CMD_Drive1_Power_43V (Drive1 电源 绑定到Module)
        /// </summary>
        public void Read_Drive1_Power_43V(ModuleEnum mod)
        {
            // The main board is skipped here and in the Drive2 to Drive4 methods; every other
            // target, ALL included, gets the request.
            if (mod == ModuleEnum.MainCtrlBoard)
                return;
            CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_Drive1_Power_43V);
        }

        /// <summary>
        /// 请求读取 CMD_Drive2_Power_43V (Drive2 电源 绑定到Module)
        /// </summary>
        public void Read_Drive2_Power_43V(ModuleEnum mod)
        {
            if (mod == ModuleEnum.MainCtrlBoard)
                return;
            CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_Drive2_Power_43V);
        }

        /// <summary>
        /// 请求读取 CMD_Drive3_Power_43V (Drive3 电源 绑定到Module)
        /// </summary>
        public void Read_Drive3_Power_43V(ModuleEnum mod)
        {
            if (mod == ModuleEnum.MainCtrlBoard)
                return;
            CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_Drive3_Power_43V);
        }

        /// <summary>
        /// 请求读取 CMD_Drive4_Power_43V (Drive4 电源 绑定到Module)
        /// </summary>
        public void Read_Drive4_Power_43V(ModuleEnum mod)
        {
            if (mod == ModuleEnum.MainCtrlBoard)
                return;
            CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_Drive4_Power_43V);
        }

        /// <summary>
        /// 请求读取 CMD_Temp_MainCtrlBoard (主控板温度 绑定到Module)
        /// </summary>
        public void Read_MainBoard_Temp(ModuleEnum mod)
        {
            // Only the main board is queried and a module target sends nothing; humidity and both
            // combiner temperatures below follow the same rule.
            if (mod == ModuleEnum.MainCtrlBoard)
                CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_Temp_MainCtrlBoard);
        }

        /// <summary>
        /// 请求读取 CMD_Humi_MainCtrlBoard (主控板湿度 绑定到Module)
        /// </summary>
        public void Read_MainBoard_Humi(ModuleEnum mod)
        {
            if (mod == ModuleEnum.MainCtrlBoard)
                CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_Humi_MainCtrlBoard);
        }

        /// <summary>
        /// 请求读取 CMD_CombinerTemp1 温度1
        /// </summary>
        public void Read_CombinerTemp1(ModuleEnum mod)
        {
            if (mod == ModuleEnum.MainCtrlBoard)
                CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_CombinerTemp1);
        }

        /// <summary>
        /// 请求读取 CMD_CombinerTemp2 温度2
        /// </summary>
        public void Read_CombinerTemp2(ModuleEnum mod)
        {
            if (mod == ModuleEnum.MainCtrlBoard)
                CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_CombinerTemp2);
        }

        /// <summary>
        /// 请求读取 CMD_MB_CPST 合束电源温度
        /// </summary>
        public void Read_MB_CPST(ModuleEnum mod)
        {
            // Available_CPST_MB alone decides whether the CPST reading is requested; a false
            // result sends nothing.
            if (Available_CPST_MB(mod) == true)
                CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_MB_CPST);
        }

        /// <summary>
        /// 请求读取 CMD_PowerADC (主控板和模块都有) 绑定到Module
        /// </summary>
        public void Read_Power_AD(ModuleEnum mod)
        {
            // The power ADC is requested from the main board and from modules that
            // IsG3_25W_Simplify_PowerMonitor or IsG3_35W_Simplify_PowerMonitor accepts; other
            // modules get nothing.
            if (mod == ModuleEnum.MainCtrlBoard || IsG3_25W_Simplify_PowerMonitor(mod) || IsG3_35W_Simplify_PowerMonitor(mod))
                CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_PowerADC);
        }

        /// <summary>
        /// 请求读取 CMD_Power_W (模块专有) 绑定到Module
        /// </summary>
        public void Read_Power_W(ModuleEnum mod)
        {
            // Power in watts is requested from any target without a check.
            CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_Power_W);
        }

        /// <summary>
        /// 请求读取 CMD_MST 模块状态字节
        /// </summary>
        public void Read_MST()
        {
            // A mid-power group broadcasts the status request to ALL and a high-power group asks
            // the main board; any other group value sends nothing.
            switch (myGroup)
            {
                case GroupEnum.Mid_Power_中功率:
                    CombineCmd(ModuleEnum.ALL, ReadWriteEnum.Read, CmmdEnum.CMD_MST);
                    break;
                case GroupEnum.High_Power_高功率:
                    CombineCmd(ModuleEnum.MainCtrlBoard, ReadWriteEnum.Read, CmmdEnum.CMD_MST);
                    break;
            }
        }

        /// <summary>
        /// 请求读取 CMD_MST 模块状态字节
        /// </summary>
        public void Read_MST(ModuleEnum mod)
        {
            // In the mid-power case mod is ignored and the request goes to ALL. In the high-power
            // case the main board and a single module are each asked directly, while ALL sends
            // nothing.
            switch (myGroup)
            {
                case GroupEnum.Mid_Power_中功率:
                    CombineCmd(ModuleEnum.ALL, ReadWriteEnum.Read, CmmdEnum.CMD_MST);
                    break;
                case GroupEnum.High_Power_高功率:
                    if (mod == ModuleEnum.MainCtrlBoard)
                        CombineCmd(ModuleEnum.MainCtrlBoard, ReadWriteEnum.Read, CmmdEnum.CMD_MST);
                    else if (mod != ModuleEnum.ALL)
                        CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_MST);
                    break;
            }
        }

        /// <summary>
        /// 请求读取 CMD_Alarm 报警
        /// </summary>
        public void Read_Alarm_Value()
        {
            // Same group split as Read_MST, but a high-power main board is asked for
            // CMD_MainCtrlBoard_Alarm instead of CMD_Alarm.
            switch (myGroup)
            {
                case GroupEnum.Mid_Power_中功率:
                    CombineCmd(ModuleEnum.ALL, ReadWriteEnum.Read, CmmdEnum.CMD_Alarm);
                    break;
                case GroupEnum.High_Power_高功率:
                    CombineCmd(ModuleEnum.MainCtrlBoard, ReadWriteEnum.Read, CmmdEnum.CMD_MainCtrlBoard_Alarm);
                    break;
            }
        }

        /// <summary>
        /// 请求读取 CMD_Alarm 报警
        /// </summary>
        public void Read_Alarm_Value(ModuleEnum mod)
        {
            switch (myGroup)
            {
                case GroupEnum.Mid_Power_中功率:
                    CombineCmd(ModuleEnum.ALL, ReadWriteEnum.Read, CmmdEnum.CMD_Alarm);
                    break;
                // High power: the main board uses its own alarm command, a single module gets
                // CMD_Alarm, and ALL sends nothing.
                case GroupEnum.High_Power_高功率:
                    if (mod == ModuleEnum.MainCtrlBoard)
                        CombineCmd(ModuleEnum.MainCtrlBoard, ReadWriteEnum.Read, CmmdEnum.CMD_MainCtrlBoard_Alarm);
                    else if (mod != ModuleEnum.ALL)
                        CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_Alarm);
                    break;
            }
        }

        /// <summary>
        /// 请求读取 CMD_Iover_VRef 获得现场总线激光器开关
        /// </summary>
        public void Read_Field_Bus(ModuleEnum mod)
        {
            // The field bus state is read only from the main board of a high-power group, and it
            // goes out under the CMD_Iover_VRef code.
            if (_myGroup == GroupEnum.High_Power_高功率 && mod == ModuleEnum.MainCtrlBoard)
                CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_Iover_VRef);
        }

        /// <summary>
        /// 请求读取 CMD_MB_QBH_Install_Alarm_Enable 获得 QBH安装　报警　使能
        /// </summary>
        public void Read_QBH_Install_Alarm_Enable(ModuleEnum mod)
        {
            // Like the write below, this applies only to the main board of a high-power group.
            if (_myGroup == GroupEnum.High_Power_高功率 && mod == ModuleEnum.MainCtrlBoard)
                CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_MB_QBH_Install_Alarm_Enable);
        }

        /// <summary>
        /// 请求写入 CMD_MB_QBH_Install_Alarm_Enable 得 QBH安装　报警　使能
        /// </summary>
        public void Write_QBH_Install_Alarm_Enable(ModuleEnum mod, bool isEnable)
        {
            if (_myGroup == GroupEnum.High_Power_高功率 && mod == ModuleEnum.MainCtrlBoard)
            {
                // The payload has two bytes: the first is 0xAA to enable or 0x55 to disable, and
                // the second stays zero.
                byte[] buf = new byte[2];
                if (isEnable)
                    buf[0] = 0xAA;
                else
                    buf[0] = 0x55;
                CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_MB_QBH_Install_Alarm_Enable, buf);
            }
        }

        /// <summary>
        /// 请求读取 CMD_QBHT_BackLight_Alarm_Enable 获得 QBH背光温度　报警　使能　延时时间
        /// </summary>
        public void Read_QBHT_BackLight_Alarm_Enable(ModuleEnum mod)
        {
            if (_myGroup == GroupEnum.High_Power_高功率 && mod == ModuleEnum.MainCtrlBoard)
                CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_QBHT_BackLight_Alarm_Enable);
        }

        /// <summary>
        /// 请求写入 CMD_QBHT_BackLight_Alarm_Enable 得 QBH背光温度　报警　使能　延时时间
        /// </summary>
        public void Write_BackLight_Alarm_Enable_Delay(ModuleEnum mod, bool isEnable, int delay)
        {
            // Only the main board of a high-power group takes this write.
            if (_myGroup == GroupEnum.High_Power_高功率 && mod == ModuleEnum.MainCtrlBoard)
            {
                // CMD_QBHT_BackLight_Alarm_Enable carries the backlight flag and the QBH
                // temperature flag together, so the cached QBH flag must be resent unchanged.
                // While that cache is null, nothing is sent and no cached value changes.
                if (dic_Module[mod].QBH_Temp_Alarm_Enable == null)
                    return;
                // IsMFMC_10K_MFSC chooses the layout: four bytes with a two-byte delay clamped to
                // 100 to 1000, otherwise three bytes with a one-byte delay clamped to 1 to 10.
                if (IsMFMC_10K_MFSC())
                {
                    byte[] buf = new byte[4];
                    if (isEnable)
                        buf[0] = 0xAA;
                    else
                        buf[0] = 0x55;
                    // Byte 1 restates the cached QBH temperature flag; the null check above
                    // guarantees that one of the two branches sets it.
                    if (dic_Module[mod].QBH_Temp_Alarm_Enable == true)
                        buf[1] = 0xAA;
                    else if (dic_Module[mod].QBH_Temp_Alarm_Enable == false)
                        buf[1] = 0x55;
                    // Example: 1500 clamps to 1000 and is sent low byte first as 0xE8 then 0x03;
                    // 50 clamps to 100 and is sent as 100 then 0.
                    if (delay < 100)
                        delay = 100;
                    else if (delay > 1000)
                        delay = 1000;
                    buf[2] = (byte)(delay);
                    buf[3] = (byte)(delay / 256);
                    CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_QBHT_BackLight_Alarm_Enable, buf);
                }
                else
                {
                    byte[] buf = new byte[3];
                    if (isEnable)
                        buf[0] = 0xAA;
                    else
                        buf[0] = 0x55;
                    if (dic_Module[mod].QBH_Temp_Alarm_Enable == true)
                        buf[1] = 0xAA;
                    else if (dic_Module[mod].QBH_Temp_Alarm_Enable == false)
                        buf[1] = 0x55;
                    // Example: 0 becomes 1 and 25 becomes 10, so the delay always fits the single
                    // delay byte.
                    if (delay < 1)
                        delay = 1;
                    else if (delay > 10)
                        delay = 10;
                    buf[2] = (byte)(delay);
                    CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_QBHT_BackLight_Alarm_Enable, buf);
                }

                // The clamped delay and the new flag are cached after the send, so
                // Write_QBHT_Alarm_Enable can rebuild the shared payload. Without this it would
                // send stale values, or send nothing while the cache is null.
                dic_Module[mod].Bwd_Alarm_Delay = delay;
                dic_Module[mod].Bwd_Alarm_Enable = isEnable;

                // Blocks the calling thread for 100 ms after the write.
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// 请求写入 CMD_QBHT_BackLight_Alarm_Enable 得 QBH背光温度　报警　使能　延时时间
        /// (写入描述：如果当前检测温度大于温度阈值，会报警)
        /// </summary>
        public void Write_QBHT_Alarm_Enable(ModuleEnum mod, bool isEnable)
        {
            if (_myGroup == GroupEnum.High_Power_高功率 && mod == ModuleEnum.MainCtrlBoard)
            {
                // This mirrors Write_BackLight_Alarm_Enable_Delay: the backlight flag and delay
                // are resent from the dic_Module cache, so both must be known or nothing is sent.
                if (dic_Module[mod].Bwd_Alarm_Enable == null || dic_Module[mod].Bwd_Alarm_Delay == null)
                    return;

                if (IsMFMC_10K_MFSC())
                {
                    byte[] buf = new byte[4];
                    // Byte 0 restates the cached backlight flag and byte 1 carries the new QBH
                    // temperature flag, the reverse of the roles in the other writer.
                    if (dic_Module[mod].Bwd_Alarm_Enable == true)
                        buf[0] = 0xAA;
                    else if (dic_Module[mod].Bwd_Alarm_Enable == false)
                        buf[0] = 0x55;
                    if (isEnable)
                        buf[1] = 0xAA;
                    else
                        buf[1] = 0x55;
                    // The cached delay is sent as stored, with no clamp here, split into a low
                    // byte and then a high byte.
                    buf[2] = (byte)(dic_Module[mod].Bwd_Alarm_Delay);
                    buf[3] = (byte)(dic_Module[mod].Bwd_Alarm_Delay / 256);
                    CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_QBHT_BackLight_Alarm_Enable, buf);
                }
                else
                {
                    byte[] buf = new byte[3];
                    if (dic_Module[mod].Bwd_Alarm_Enable == true)
                        buf[0] = 0xAA;
                    else if (dic_Module[mod].Bwd_Alarm_Enable == false)
                        buf[0] = 0x55;
                    if (isEnable)
                        buf[1] = 0xAA;
                    else
                        buf[1] = 0x55;
                    // In the three-byte layout the cached delay takes the single delay byte.
                    buf[2] = (byte)dic_Module[mod].Bwd_Alarm_Delay;
                    CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_QBHT_BackLight_Alarm_Enable, buf);
                }

                // Only the QBH temperature flag is cached here; the backlight flag and delay keep
                // their values.
                dic_Module[mod].QBH_Temp_Alarm_Enable = isEnable;

                // Blocks the calling thread for 100 ms, as the other writer of this command does.
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// 请求读取 CMD_WATER_FLOW_THR 可调节流量阈值
        /// </summary>
        public void Get_WaterFlow_Thr(ModuleEnum mod)
        {
            // The flow threshold is read and written only on the main board; other targets send
            // nothing.
            if (mod == ModuleEnum.MainCtrlBoard)
                CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_WATER_FLOW_THR);
        }

        /// <summary>
        /// 请求设置 CMD_WATER_FLOW_THR 可调节流量阈值
        /// </summary>
        public void Set_WaterFlow_Thr(ModuleEnum mod, double value)
        {
            if (mod == ModuleEnum.MainCtrlBoard)
            {
                // The limit is clamped to 5 to 16 and scaled by ten, so the value passed to
                // ALG.Round lies between 50 and 160 and fits the single payload byte.
                double minValue = 5;
                double maxValue = 16;
                if (value < minValue)
                    value = minValue;
                else if (value > maxValue)
                    value = maxValue;
                value = ALG.Round(value * 10);
                CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_WATER_FLOW_THR, new byte[] { (byte)(value) });
            }
        }

        /// <summary>
        /// 通过设备管理器 激光调试工具設備－－－请求设置 CMD_WATER_FLOW_THR 可调节流量阈值
        /// </summary>
        public void Set_WaterFlow_Thr_Tool(ModuleEnum mod, double value)
        {
            if (mod == ModuleEnum.MainCtrlBoard)
            {
                // Unlike Set_WaterFlow_Thr, no clamp is applied here; the value is scaled by ten
                // as given and cast to the single payload byte.
                value = ALG.Round(value * 10);
                CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_WATER_FLOW_THR, new byte[] { (byte)(value) });
            }
        }

        /// <summary>
        /// 请求读取 CMD_QBHT_Thr 读取Backlight的温度报警閥值
        /// </summary>
        public void Read_QBHT_Thr(ModuleEnum mod)
        {
            if ((myGroup == GroupEnum.Mid_Power_中功率 && mod == ModuleEnum.ALL) ||
                (myGroup == GroupEnum.High_Power_高功率 && mod == ModuleEnum.MainCtrlBoard) ||
                IsMFMC_DW_QBH1(mod) ||
                IsMFMC_DW_QBH2(mod))
            {
                CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_QBHT_Thr);
            }
        }

        /// <summary>
        /// Writes the QBH temperature threshold to the same targets Read_QBHT_Thr accepts.
        /// </summary>
        public void Write_QBHT_Thr(ModuleEnum mod, double value)
        {
            if ((myGroup == GroupEnum.Mid_Power_中功率 && mod == ModuleEnum.ALL) ||
                (myGroup == GroupEnum.High_Power_高功率 && mod == ModuleEnum.MainCtrlBoard) ||
                IsMFMC_DW_QBH1(mod) ||
                IsMFMC_DW_QBH2(mod))
            {
                // Negative thresholds become 0; there is no upper clamp.
                if (value < 0)
                    value = 0;
                // The threshold is sent in hundredths as two bytes, low byte first, with the
                // second byte taken from the hundredths value divided by 256; for example, 1.5
                // gives 150 then 0.
                double buf1 = ALG.Round(value * 100);
                byte byte1 = (byte)(buf1);
                byte byte2 = (byte)(buf1 / 256);
                CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_QBHT_Thr, new byte[] { byte1, byte2 });
            }
        }

        /// <summary>
        /// 请求读取 CMD_WBT_Thr 读取输出水温温度报警閥值
        /// </summary>
        public void Read_WBT_Thr(ModuleEnum mod)
        {
            CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_WBT_Thr);
        }

        /// <summary>
        /// 请求写入 CMD_WBT_Thr 读取输出水温温度报警閥值
        /// </summary>
        public void Write_WBT_Thr(ModuleEnum mod, double value)
        {
            // The outlet water temperature threshold is clamped to 0 to 100 and sent to any target
            // without a module check.
            double minV = 0;
            double maxV = 100;
            if (value < minV)
                value = minV;
            else if (value > maxV)
                value = maxV;
            // Same hundredths encoding as the QBH threshold; 2 is sent as 200 then 0.
            double buf1 = ALG.Round(value * 100);
            byte byte1 = (byte)(buf1);
            byte byte2 = (byte)(buf1 / 256);
            CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_WBT_Thr, new byte[] { byte1, byte2 });
        }

        /// <summary>
        /// 请求读取 CMD_OMT_Thr 读取OMT温度报警閥值
        /// </summary>
        public void Read_OMT_Thr(ModuleEnum mod)
        {
            if (IsG3_45W(mod))
                return;
            CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_OMT_Thr);
        }

        /// <summary>
        /// 请求写入 CMD_OMT_Thr 读取OMT温度报警閥值
        /// </summary>
        public void Write_OMT_Thr(ModuleEnum mod, double value)
        {
            // G3_45W modules get neither the OMT threshold read nor the write.
            if (IsG3_45W(mod))
                return;
            if (value < 0)
                value = 0;
            double buf1 = ALG.Round(value * 100);
            byte byte1 = (byte)(buf1);
            byte byte2 = (byte)(buf1 / 256);
            CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_OMT_Thr, new byte[] { byte1, byte2 });
        }

        /// <summary>
        /// 请求读取 CMD_OMH_Thr 
        /// </summary>
        public void Read_OMH_Thr(ModuleEnum mod)
        {
            if (IsG3_45W(mod))
                return;
            CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_OMH_Thr);
        }

        /// <summary>
        /// 请求写入 CMD_OMH_Thr 
        /// </summary>
        public void Write_OMH_Thr(ModuleEnum mod, double value)
        {
            if (IsG3_45W(mod))
                return;
            // Same encoding as Write_OMT_Thr: negative values become 0, then the hundredths value
            // is split into two bytes.
            if (value < 0)
                value = 0;
            double buf1 = ALG.Round(value * 100);
            byte byte1 = (byte)(buf1);
            byte byte2 = (byte)(buf1 / 256);
            CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_OMH_Thr, new byte[] { byte1, byte2 });
        }

        /// <summary>
        /// 请求读取 CMD_Case_Temp_Thr 读取主控板温度报警阀值
        /// </summary>
        public void Read_Case_Temp_Thr(ModuleEnum mod)
        {
            if (mod == ModuleEnum.MainCtrlBoard)
                CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_Case_Temp_Thr);
        }

        /// <summary>
        /// 请求写入 CMD_Case_Temp_Thr 读取主控板温度报警阀值
        /// </summary>
        public void Write_Case_Temp_Thr(ModuleEnum mod, double value)
        {
            // Main board only; the case temperature threshold uses the same two-byte hundredths
            // encoding, clamped only at 0 from below.
            if (mod == ModuleEnum.MainCtrlBoard)
            {
                if (value < 0)
                    value = 0;
                double buf1 = ALG.Round(value * 100);
                byte byte1 = (byte)(buf1);
                byte byte2 = (byte)(buf1 / 256);
                CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_Case_Temp_Thr, new byte[] { byte1, byte2 });
            }
        }

        /// <summary>
        /// 请求读取 读取主控板湿度报警阀值
        /// </summary>
        public void Read_Case_Humi_Thr(ModuleEnum mod)
        {
            // The main-board humidity threshold travels under the CMD_PumpT_Thr code. The pump
            // temperature methods below use the same code for modules, so the two method pairs
            // differ only by target.
            if (mod == ModuleEnum.MainCtrlBoard)
                CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_PumpT_Thr);
        }

        /// <summary>
        /// 请求写入 读取主控板湿度报警阀值
        /// </summary>
        public void Write_Case_Humi_Thr(ModuleEnum mod, double value)
        {
            if (mod == ModuleEnum.MainCtrlBoard)
            {
                // Same lower clamp at 0 and two-byte hundredths encoding as the case temperature
                // threshold.
                if (value < 0)
                    value = 0;
                double buf1 = ALG.Round(value * 100);
                byte byte1 = (byte)(buf1);
                byte byte2 = (byte)(buf1 / 256);
                CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_PumpT_Thr, new byte[] { byte1, byte2 });
            }
        }

        /// <summary>
        /// 请求读取 读取主控板结露时间
        /// </summary>
        public void Read_MB_Thr_Condensation_Time(ModuleEnum mod)
        {
            // The condensation time is read and written under CMD_ILD6, on the main board only.
            if (mod == ModuleEnum.MainCtrlBoard)
                CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_ILD6);
        }

        /// <summary>
        /// 请求写入 读取主控板结露时间
        /// </summary>
        public void Write_MB_Thr_Condensation_Time(ModuleEnum mod, double value)
        {
            if (mod == ModuleEnum.MainCtrlBoard)
            {
                // Clamped to 1 to 8 and sent unscaled in one byte, so the cast drops any fraction:
                // 2.7 goes out as 2.
                if (value > 8)
                    value = 8;
                else if (value < 1)
                    value = 1;
                CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_ILD6, new byte[] { (byte)(value) });
            }
        }

        /// <summary>
        /// 请求读取 读取主控板湿度升温速率
        /// </summary>
        public void Read_MB_Thr_Humi_Slope(ModuleEnum mod)
        {
            // The humidity slope uses CMD_ILD5, on the main board only.
            if (mod == ModuleEnum.MainCtrlBoard)
                CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_ILD5);
        }

        /// <summary>
        /// 请求写入 读取主控板湿度升温速率
        /// </summary>
        public void Write_MB_Thr_Humi_Slope(ModuleEnum mod, double value)
        {
            if (mod == ModuleEnum.MainCtrlBoard)
            {
                // The 0 to 2.5 clamp keeps the hundredths value at or below 250, so one byte holds
                // it; 1.25 is sent as 125.
                double maxValue = 2.5;
                if (value > maxValue)
                    value = maxValue;
                else if (value < 0)
                    value = 0;

                double buf1 = ALG.Round(value * 100);
                byte byte1 = (byte)(buf1);
                CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_ILD5, new byte[] { byte1 });
            }
        }
        /// <summary>
        /// 请求读取 CMD_PumpT_Thr 读取泵浦温度阀值
        /// </summary>
        public void Read_PumpT_Thr(ModuleEnum mod)
        {
            // The pump temperature threshold is read from modules and ALL; the main board is
            // skipped, because on the main board this code belongs to the humidity methods above.
            if (mod == ModuleEnum.MainCtrlBoard)
                return;
            CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_PumpT_Thr);
        }

        /// <summary>
        /// 请求写入 CMD_PumpT_Thr 读取泵浦温度阀值
        /// </summary>
        public void Write_PumpT_Thr(ModuleEnum mod, double value)
        {
            if (mod == ModuleEnum.MainCtrlBoard)
                return;
            // Negative values become 0, with no upper clamp, and then the usual two-byte
            // hundredths encoding follows.
            if (value < 0)
                value = 0;
            double buf1 = ALG.Round(value * 100);
            byte byte1 = (byte)(buf1);
            byte byte2 = (byte)(buf1 / 256);
            CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_PumpT_Thr, new byte[] { byte1, byte2 });
        }
        /// <summary>
        /// 请求读取 CMD_Thr_LowTemp 低温报警阀值
        /// </summary>
        public void Read_G3_Thr_LowTemp(ModuleEnum mod)
        {
            // Both low-temperature methods run only when G3_Version_Enable accepts the module for
            // these arguments; otherwise nothing is sent.
            if (G3_Version_Enable(mod, 7, 7, 7, int.MaxValue))
                CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_Thr_LowTemp);

        }
        /// <summary>
        /// 请求写入 CMD_Thr_LowTemp 低温报警阀值
        /// </summary>
        public void Write_G3_Thr_LowTemp(ModuleEnum mod, double value)
        {
            if (G3_Version_Enable(mod, 7, 7, 7, int.MaxValue))
            {
                // Clamped to 0 to 30, so the hundredths value stays within 0 to 3000 across the
                // two bytes; 2 is sent as 200 then 0.
                int minValue = 0;
                int maxValue = 30;
                if (value > maxValue)
                    value = maxValue;
                else if (value < minValue)
                    value = minValue;
                double buf1 = ALG.Round(value * 100);
                byte byte1 = (byte)(buf1);
                byte byte2 = (byte)(buf1 / 256);
                CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_Thr_LowTemp, new byte[] { byte1, byte2 });

            }
        }

        #endregion
    }
}
