/*
 * Wraps device commands for module base information and account data as calls to CombineCmd, each
 * naming a target module, a read or write direction, a command code and an optional payload. Reads
 * send the command with no payload. Writes first turn their arguments into fixed byte layouts:
 * strings padded with '#' or cut to a set length, numbers split low byte first, and one-byte flags
 * where 0xAA enables and 0x55 disables. Some commands are sent only for a given pairing of the
 * instance's group and target module; other pairings send nothing. A tri-state check compares an
 * agent name and password with cached module values that earlier reads are expected to have
 * filled.
 */
using System;
using System.IO.Ports;
using System.Collections.Generic;
using System.Threading;
using System.Management;
using System.Linq;

namespace DradaVan
{
    public partial class DradaVan
    {
        #region G3、G4、G5专用
        #region 读
        /// <summary>
        /// Queues a read of the G3 settings for one module as a single batch, then separately
        /// requests the lease-mode flag. Modules that fail IsG3 get no command at all.
        /// </summary>
        public void Read_Multiple_Instructions_G3_Setting(ModuleEnum mod)
        {
            if (IsG3(mod))
            {
                // The list's order is the order the commands are passed to
                // Read_Multiple_Instructions; the first entry reads the parameter-permission flag
                // before the other values.
                var cmds = new List<CmmdEnum>();

                cmds.Add(CmmdEnum.CMD_Enable_BaseInfo);//参数权限读取
                cmds.Add(CmmdEnum.CMD_Pwr_Calibration_Outer);
                cmds.Add(CmmdEnum.CMD_Pwr_Calibration_Inner);
                cmds.Add(CmmdEnum.CMD_EX_Pwr_Display_Calibration);
                cmds.Add(CmmdEnum.CMD_G3_PowerPD_Gain);

                //power参数
                cmds.Add(CmmdEnum.CMD_K);
                cmds.Add(CmmdEnum.CMD_B);
                cmds.Add(CmmdEnum.CMD_Iover_VRef);
                cmds.Add(CmmdEnum.CMD_Forward_VRef);
                cmds.Add(CmmdEnum.CMD_10Percent_VRef);
                cmds.Add(CmmdEnum.CMD_Red_VRef);
                cmds.Add(CmmdEnum.CMD_PumpT_Thr);
                cmds.Add(CmmdEnum.CMD_WBT_Thr);
                cmds.Add(CmmdEnum.CMD_QBHT_Thr);

                //报警关断温度值
                if (!IsG3_45W(mod))
                {
                    // These three shutdown thresholds are requested only when the module is not
                    // the 45W variant.
                    cmds.Add(CmmdEnum.CMD_OMT_Thr);
                    cmds.Add(CmmdEnum.CMD_OMH_Thr);
                    cmds.Add(CmmdEnum.CMD_3000B_OWBT_Thr);
                }
                cmds.Add(CmmdEnum.CMD_3000B_WaterTemp_Thr);
                cmds.Add(CmmdEnum.CMD_1000X_WaterTemp_Thr2);
                cmds.Add(CmmdEnum.CMD_Thr_LowTemp);
                cmds.Add(CmmdEnum.CMD_MB_Lock_Count);
                cmds.Add(CmmdEnum.CMD_Pout_915nm);

                cmds.Add(CmmdEnum.CMD_Alarm_Switch);
                // The 45W variant instead gets preset current and the two ramp times, after the
                // alarm switch. A 45W module therefore has the three thresholds above swapped for
                // these three values.
                if (IsG3_45W(mod))
                {
                    cmds.Add(CmmdEnum.CMD_Preset_Current);
                    cmds.Add(CmmdEnum.CMD_Power_Ramp_Up_Time);
                    cmds.Add(CmmdEnum.CMD_Power_Ramp_Down_Time);
                }
                var cmmds = cmds.ToArray();
                // All collected commands go out in one call. Read_Lease_Mode_Enable runs only
                // after this call returns and applies its own version gate.
                Read_Multiple_Instructions(mod, cmmds);

                //只读取授权
                Read_Lease_Mode_Enable(mod);
            }
        }


        #region 功能读取参数值

        public void Read_Enable_BaseInfo(ModuleEnum mod)
        {

            // A read sends a null payload; only the command code and direction tell the device
            // what is wanted.
            CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_Enable_BaseInfo, null);
        }

        /// <summary>
        /// Writes the one-byte flag 0xAA to enable parameter access; Write_Disable_BaseInfo sends
        /// 0x55 to the same command.
        /// </summary>
        public void Write_Enable_BaseInfo(ModuleEnum mod)
        {
            CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_Enable_BaseInfo, 0xAA);
        }

        public void Write_Disable_BaseInfo(ModuleEnum mod)
        {
            CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_Enable_BaseInfo, 0x55);
        }
        /// <summary>
        /// Same 0xAA/0x55 flag scheme as the methods above, sent under the separate main-board
        /// command code.
        /// </summary>
        public void Read_Enable_BaseInfo_MB(ModuleEnum mod)
        {

            CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_Enable_BaseInfo_MB, null);
        }

        public void Write_Enable_BaseInfo_MB(ModuleEnum mod)
        {
            CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_Enable_BaseInfo_MB, 0xAA);
        }

        public void Write_Disable_BaseInfo_MB(ModuleEnum mod)
        {
            CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_Enable_BaseInfo_MB, 0x55);
        }



        public void Read_ModuleID(ModuleEnum mod)
        {

            // Requests the stored module ID; the reply is handled inside CombineCmd or beyond it,
            // not here.
            CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_ModuleID, null);
        }

        public void Write_ModuleID(ModuleEnum mod, ModuleEnum ID)
        {
            // The ID is written only when the target is ModuleEnum.ALL; any other target makes
            // this method do nothing.
            if (mod == ModuleEnum.ALL)
            {
                // A negative enum value is clamped to 0 before the cast, so the payload is always
                // one byte holding the enum's value.
                if (ID < 0) { ID = 0; }
                var ds = new byte[] { (byte)ID };

                CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_ModuleID, ds);
            }
        }
        #region PN对应指令
        public void Read_PN(ModuleEnum mod)
        {

            CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_PN, null);
        }

        /// <summary>
        /// Sends the part number as exactly 14 bytes, one byte per char. Each char keeps only its
        /// low 8 bits, so non-ASCII text is altered. A null pn throws on .Length.
        /// </summary>
        public void Write_PN(ModuleEnum mod, string pn)
        {
            //14个字节
            var bufLength = 14;
            var buf = new byte[bufLength];
            // Shorter input is padded with '#'. For example, "AB12" becomes 'A','B','1','2'
            // followed by ten '#' bytes.
            if (pn.Length < bufLength)
            {
                for (int i = 0; i < pn.Length; i++)
                {
                    buf[i] = (byte)pn[i];
                }
                for (int i = pn.Length; i < bufLength; i++)
                {
                    buf[i] = (byte)'#';
                }
            }
            else
            {
                // Input of 14 chars or more is cut, and only the first 14 chars are sent.
                for (int i = 0; i < bufLength; i++)
                {
                    buf[i] = (byte)pn[i];
                }
            }
            CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_PN, buf);
        }
        #endregion
        #region SN对应指令
        public void Read_SN(ModuleEnum mod)
        {

            CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_SN, null);
        }

        /// <summary>
        /// Same 14-byte layout as Write_PN ('#' padding, cut at 14), sent under the serial-number
        /// command.
        /// </summary>
        public void Write_SN(ModuleEnum mod, string sn)
        {
            //14个字节
            var bufLength = 14;
            var buf = new byte[bufLength];
            if (sn.Length < bufLength)
            {
                for (int i = 0; i < sn.Length; i++)
                {
                    buf[i] = (byte)sn[i];
                }
                for (int i = sn.Length; i < bufLength; i++)
                {
                    buf[i] = (byte)'#';
                }
            }
            else
            {
                for (int i = 0; i < bufLength; i++)
                {
                    buf[i] = (byte)sn[i];
                }
            }
            CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_SN, buf);
        }
        #endregion

        public void Read_Type(ModuleEnum mod)
        {
            CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_Type, null);
        }

        public void Write_Type(ModuleEnum mod, TypeEnum type)
        {
            // The enum value is cast straight to one byte, so only values 0 to 255 reach the
            // device unchanged.
            CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_Type, (byte)type);
        }

        //读取Firmware版本信息
        public void Read_FirmwareVersion(ModuleEnum mod)
        {
            CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_Firmware_Version, null);
        }
        public void Read_HardwareVersion(ModuleEnum mod)
        {
            CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_Hardware_Version, null);
        }
        //两个字节
        public void Write_HardwareVersion(ModuleEnum mod, double ver)
        {
            // A negative version is clamped to 0 before scaling.
            if (ver < 0) { ver = 0; }
            // The version is scaled by 100 so that two decimal places fit in an integer; digits
            // past the second decimal are dropped by the rounding step.
            var real = ALG.Round(ver * 100);
            // Sent low byte first. For example, 1.5 gives 150, which is low 150 and high 0; a
            // scaled value of 300 would give low 44 and high 1.
            byte lowHex = (byte)real; byte heightHex = (byte)(real / 256); //2位后小数点后舍弃
            CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_Hardware_Version, lowHex, heightHex);
        }
        //产品生产日期
        public void Read_ProductionDate(ModuleEnum mod)
        {
            CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_Production_Date, null);
        }
        public void Write_Production_Date(ModuleEnum mod, DateTime time)
        {
            // The year is split into low and high bytes (year % 256, year / 256). Month and day
            // follow as one byte each, for a 4-byte payload.
            byte lowHex = (byte)(time.Year % 256); byte heightHex = (byte)(time.Year / 256);
            CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_Production_Date, lowHex, heightHex, (byte)time.Month, (byte)time.Day);
        }


        public void Read_Machine_Date(ModuleEnum mod)
        {
            // Sent only for a mid-power group targeting ALL or a high-power group targeting
            // MainCtrlBoard. Every other pairing sends nothing and reports nothing. The same gate
            // guards all the machine date, time, expiry, language and reset methods below.
            if ((_myGroup == GroupEnum.Mid_Power_中功率 && mod == ModuleEnum.ALL) || (_myGroup == GroupEnum.High_Power_高功率 && mod == ModuleEnum.MainCtrlBoard))
            {
                CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_Machine_Date, null);
            }
        }
        public void Write_Machine_Date(ModuleEnum mod, DateTime time)
        {
            if ((_myGroup == GroupEnum.Mid_Power_中功率 && mod == ModuleEnum.ALL) || (_myGroup == GroupEnum.High_Power_高功率 && mod == ModuleEnum.MainCtrlBoard))
            {
                // Same 4-byte date layout as Write_Production_Date: year low, year high, month,
                // day.
                byte lowHex = (byte)(time.Year % 256); byte heightHex = (byte)(time.Year / 256);
                CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_Machine_Date, lowHex, heightHex, (byte)time.Month, (byte)time.Day);
            }
        }

        public void Read_Machine_Time(ModuleEnum mod)
        {
            if ((_myGroup == GroupEnum.Mid_Power_中功率 && mod == ModuleEnum.ALL) || (_myGroup == GroupEnum.High_Power_高功率 && mod == ModuleEnum.MainCtrlBoard))
            {
                CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_Machine_Time, null);
            }
        }
        public void Write_Machine_Time(ModuleEnum mod, DateTime time)
        {
            if ((_myGroup == GroupEnum.Mid_Power_中功率 && mod == ModuleEnum.ALL) || (_myGroup == GroupEnum.High_Power_高功率 && mod == ModuleEnum.MainCtrlBoard))
            {
                // Hour, minute and second take one byte each; the trailing 0x00 fills the payload
                // to four bytes, matching the date command's size.
                CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_Machine_Time, (byte)time.Hour, (byte)time.Minute, (byte)time.Second, 0x00);
            }
        }

        public void Read_Expiry_Date(ModuleEnum mod)
        {
            if ((_myGroup == GroupEnum.Mid_Power_中功率 && mod == ModuleEnum.ALL) || (_myGroup == GroupEnum.High_Power_高功率 && mod == ModuleEnum.MainCtrlBoard))
            {
                // Read-only; this group has no matching write for the expiry date.
                CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_ExpiryDate, null);

            }
        }

        public void Read_Language(ModuleEnum mod)
        {
            if ((_myGroup == GroupEnum.Mid_Power_中功率 && mod == ModuleEnum.ALL) || (_myGroup == GroupEnum.High_Power_高功率 && mod == ModuleEnum.MainCtrlBoard))
            {
                CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_Language, null);
            }
        }


        public void Write_Language(ModuleEnum mod, LanguageEnum language)
        {
            if ((_myGroup == GroupEnum.Mid_Power_中功率 && mod == ModuleEnum.ALL) || (_myGroup == GroupEnum.High_Power_高功率 && mod == ModuleEnum.MainCtrlBoard))
            {
                // The language enum is cast to a single byte.
                CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_Language, (byte)language);
            }
        }

        public void Write_Reset(ModuleEnum mod)
        {
            if ((_myGroup == GroupEnum.Mid_Power_中功率 && mod == ModuleEnum.ALL) || (_myGroup == GroupEnum.High_Power_高功率 && mod == ModuleEnum.MainCtrlBoard))
            {
                // Always sends reset code 0x5A and returns at once, with no wait.
                CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_Reset, 0x5A);
            }
        }

        /// <summary>
        /// Reset code 0x5A when all is true, 0x55 otherwise. Unlike the one-argument overload, this
        /// one then blocks the calling thread for 5 seconds.
        /// </summary>
        public void Write_Reset(ModuleEnum mod, bool all)
        {
            if ((_myGroup == GroupEnum.Mid_Power_中功率 && mod == ModuleEnum.ALL) || (_myGroup == GroupEnum.High_Power_高功率 && mod == ModuleEnum.MainCtrlBoard))
            {
                if (all)
                {
                    CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_Reset, 0x5A);
                }
                else
                {
                    CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_Reset, 0x55);
                }
                // The 5-second pause runs on the caller's thread, so calling this from a UI thread
                // freezes it for that time.
                Thread.Sleep(5000);
            }
        }
        //读取运行时间信息
        public void Read_Time_Summary_ThisTime(ModuleEnum mod)
        {
            CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_Time_Summary_ThisTime, null);
        }
        //读取运行时间信息
        public void Read_Time_Summary_Total(ModuleEnum mod)
        {
            CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_Time_Summary_Total, null);
        }

        public void Write_Time_Summary_Total_Clear(ModuleEnum mod)
        {
            // Clearing is just a write of zero for both counters.
            Write_Time_Summary_Total(mod, 0, 0);
        }

        /// <summary>
        /// Packs two 32-bit counters into 8 bytes, each little-endian: runTime in bytes 0 to 3,
        /// then outputTime in bytes 4 to 7.
        /// </summary>
        public void Write_Time_Summary_Total(ModuleEnum mod, UInt32 runTime, UInt32 outputTime)
        {
            byte[] buf = new byte[8];
            // Each shift takes the next byte up. For example, runTime 0x01020304 becomes 04, 03,
            // 02, 01.
            buf[0] = (byte)runTime;
            buf[1] = (byte)(runTime >> 8);
            buf[2] = (byte)(runTime >> 16);
            buf[3] = (byte)(runTime >> 24);

            buf[4] = (byte)outputTime;
            buf[5] = (byte)(outputTime >> 8);
            buf[6] = (byte)(outputTime >> 16);
            buf[7] = (byte)(outputTime >> 24);

            CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_Time_Summary_Total, buf);
        }

        /// <summary>
        /// The lease-mode flag is requested only when the cached firmware version for this module
        /// is in the new format and its build date is not earlier than the cutoff in the code.
        /// Otherwise the method returns silently.
        /// </summary>
        public void Read_Lease_Mode_Enable(ModuleEnum mod)
        {
            //只有新格式版本才能读
            if (dic_Ver_MCU != null)
            {
                if (dic_Ver_MCU[mod] != null)
                {
                    if (dic_Ver_MCU[mod].IsNewFormat())
                    {
                        // The date string from the version object is parsed with
                        // Convert.ToDateTime, which throws FormatException if the text is not a
                        // valid date in the current culture.
                        string dt = dic_Ver_MCU[mod].Get_DateStr();
                        //2022年7月以后
                        var date = Convert.ToDateTime(dt);
                        DateTime t2022_07_01 = new DateTime(2022, 7, 1);
                        // The comparison includes the cutoff day itself.
                        if (date >= t2022_07_01)
                        {
                            CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_Lease_Mode_Enable, null);
                        }
                    }
                }
            }
        }


        public void Write_Enable_Lease_Mode_Enable(ModuleEnum mod)
        {
            // Same 0xAA enable / 0x55 disable flag scheme as the other enable commands.
            CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_Lease_Mode_Enable, 0xAA);
        }

        public void Write_Disable_Lease_Mode_Enable(ModuleEnum mod)
        {
            CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_Lease_Mode_Enable, 0x55);
        }

        //User账号管理
        #region 生产厂家账号密码
        public void Read_Manufacturer_User_Account(ModuleEnum mod)
        {

            // Requests the stored manufacturer account name.
            CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_Manufacturer_User_Account, null);
        }

        /// <summary>
        /// Builds a 14-byte payload: the register marker 0x55 in byte 0, then the name in bytes 1
        /// to 13, padded with '#' or cut to 13 chars.
        /// </summary>
        public void Write_Manufacturer_User_Account_Regist(ModuleEnum mod, string name)
        {

            //13个字节+0x55注册标识
            var bufLength = 13;
            var buf = new byte[bufLength + 1];
            buf[0] = 0x55;
            // For example, "abc" gives 0x55, 'a', 'b', 'c' and then ten '#' bytes.
            if (name.Length < bufLength)
            {
                for (int i = 0; i < name.Length; i++)
                {
                    buf[i + 1] = (byte)name[i];
                }
                for (int i = name.Length; i < bufLength; i++)
                {
                    buf[i + 1] = (byte)'#';
                }
            }
            else
            {
                for (int i = 0; i < bufLength; i++)
                {
                    buf[i + 1] = (byte)name[i];
                }
            }
            CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_Manufacturer_User_Account, buf);
        }
        /// <summary>
        /// Same layout as the register form, but byte 0 is the verify marker 0xAA. The marker alone
        /// tells the device whether to store the name or to check it.
        /// </summary>
        public void Write_Manufacturer_User_Account_Verify(ModuleEnum mod, string name)
        {
            //13个字节+0xAA验证标识
            var bufLength = 13;
            var buf = new byte[bufLength + 1];
            buf[0] = 0xAA;
            if (name.Length < bufLength)
            {
                for (int i = 0; i < name.Length; i++)
                {
                    buf[i + 1] = (byte)name[i];
                }
                for (int i = name.Length; i < bufLength; i++)
                {
                    buf[i + 1] = (byte)'#';
                }
            }
            else
            {
                for (int i = 0; i < bufLength; i++)
                {
                    buf[i + 1] = (byte)name[i];
                }
            }
            CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_Manufacturer_User_Account, buf);
        }
        public void Read_Manufacturer_User_Password(ModuleEnum mod)
        {

            CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_Manufacturer_User_Password, null);
        }
        /// <summary>
        /// Password counterpart of the account register: 0x55 marker, then 13 chars padded with '#'
        /// or cut.
        /// </summary>
        public void Write_Manufacturer_User_Password_Regist(ModuleEnum mod, string pwd)
        {

            //13个字节+0x55注册标识
            var bufLength = 13;
            var buf = new byte[bufLength + 1];
            buf[0] = 0x55;
            if (pwd.Length < bufLength)
            {
                for (int i = 0; i < pwd.Length; i++)
                {
                    buf[i + 1] = (byte)pwd[i];
                }
                for (int i = pwd.Length; i < bufLength; i++)
                {
                    buf[i + 1] = (byte)'#';
                }
            }
            else
            {
                for (int i = 0; i < bufLength; i++)
                {
                    buf[i + 1] = (byte)pwd[i];
                }
            }
            CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_Manufacturer_User_Password, buf);
        }

        /// <summary>
        /// Password verify: 0xAA marker, then the same 13-char field.
        /// </summary>
        public void Write_Manufacturer_User_Password_Verify(ModuleEnum mod, string pwd)
        {

            //13个字节+0xAA验证标识
            var bufLength = 13;
            var buf = new byte[bufLength + 1];
            buf[0] = 0xAA;
            if (pwd.Length < bufLength)
            {
                for (int i = 0; i < pwd.Length; i++)
                {
                    buf[i + 1] = (byte)pwd[i];
                }
                for (int i = pwd.Length; i < bufLength; i++)
                {
                    buf[i + 1] = (byte)'#';
                }
            }
            else
            {
                for (int i = 0; i < bufLength; i++)
                {
                    buf[i + 1] = (byte)pwd[i];
                }
            }
            CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_Manufacturer_User_Password, buf);
        }
        #endregion

        #region 代理账号密码
        public void Read_Agent_User_Account(ModuleEnum mod)
        {

            // Requests the agent account name.
            CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_Agent_User_Account, null);
        }

        /// <summary>
        /// Same 14-byte marker-plus-13-char layout as the manufacturer methods, with 0x55 to
        /// register, under the agent account command.
        /// </summary>
        public void Write_Agent_User_Account_Regist(ModuleEnum mod, string name)
        {

            //13个字节+0x55注册标识
            var bufLength = 13;
            var buf = new byte[bufLength + 1];
            buf[0] = 0x55;
            if (name.Length < bufLength)
            {
                for (int i = 0; i < name.Length; i++)
                {
                    buf[i + 1] = (byte)name[i];
                }
                for (int i = name.Length; i < bufLength; i++)
                {
                    buf[i + 1] = (byte)'#';
                }
            }
            else
            {
                for (int i = 0; i < bufLength; i++)
                {
                    buf[i + 1] = (byte)name[i];
                }
            }
            CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_Agent_User_Account, buf);
        }
        /// <summary>
        /// Agent account verify: 0xAA marker, then 13 chars padded or cut.
        /// </summary>
        public void Write_Agent_User_Account_Verify(ModuleEnum mod, string name)
        {
            //13个字节+0xAA验证标识
            var bufLength = 13;
            var buf = new byte[bufLength + 1];
            buf[0] = 0xAA;
            if (name.Length < bufLength)
            {
                for (int i = 0; i < name.Length; i++)
                {
                    buf[i + 1] = (byte)name[i];
                }
                for (int i = name.Length; i < bufLength; i++)
                {
                    buf[i + 1] = (byte)'#';
                }
            }
            else
            {
                for (int i = 0; i < bufLength; i++)
                {
                    buf[i + 1] = (byte)name[i];
                }
            }
            CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_Agent_User_Account, buf);
        }
        public void Read_Agent_User_Password(ModuleEnum mod)
        {

            CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_Agent_User_Password, null);
        }
        /// <summary>
        /// Agent password register: 0x55 marker, then 13 chars padded or cut.
        /// </summary>
        public void Write_Agent_User_Password_Regist(ModuleEnum mod, string pwd)
        {

            //13个字节+0x55注册标识
            var bufLength = 13;
            var buf = new byte[bufLength + 1];
            buf[0] = 0x55;
            if (pwd.Length < bufLength)
            {
                for (int i = 0; i < pwd.Length; i++)
                {
                    buf[i + 1] = (byte)pwd[i];
                }
                for (int i = pwd.Length; i < bufLength; i++)
                {
                    buf[i + 1] = (byte)'#';
                }
            }
            else
            {
                for (int i = 0; i < bufLength; i++)
                {
                    buf[i + 1] = (byte)pwd[i];
                }
            }
            CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_Agent_User_Password, buf);
        }

        /// <summary>
        /// Agent password verify: 0xAA marker, then 13 chars padded or cut.
        /// </summary>
        public void Write_Agent_User_Password_Verify(ModuleEnum mod, string pwd)
        {

            //13个字节+0xAA验证标识
            var bufLength = 13;
            var buf = new byte[bufLength + 1];
            buf[0] = 0xAA;
            if (pwd.Length < bufLength)
            {
                for (int i = 0; i < pwd.Length; i++)
                {
                    buf[i + 1] = (byte)pwd[i];
                }
                for (int i = pwd.Length; i < bufLength; i++)
                {
                    buf[i + 1] = (byte)'#';
                }
            }
            else
            {
                for (int i = 0; i < bufLength; i++)
                {
                    buf[i + 1] = (byte)pwd[i];
                }
            }
            CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_Agent_User_Password, buf);
        }
        #endregion
        #region 代理账号密码<用于验证代理输入密码是否合法>
        public void Read_Agent_User_Account_Day(ModuleEnum mod)
        {
            // Reads the date-bound agent account; Verify_User_Agent later compares against the
            // cached value of this field.
            CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_Agent_User_Account_Day, null);
        }

        /// <summary>
        /// 14个字符
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="name"></param>
        public void Write_Agent_User_Account_Day(ModuleEnum mod, string name)
        {

            //14个字节
            var bufLength = 14;
            // Unlike the agent account commands above, there is no marker byte here: all 14 bytes
            // are the name, padded with '#' or cut at 14.
            var buf = new byte[bufLength];
            if (name.Length < bufLength)
            {
                for (int i = 0; i < name.Length; i++)
                {
                    buf[i] = (byte)name[i];
                }
                for (int i = name.Length; i < bufLength; i++)
                {
                    buf[i] = (byte)'#';
                }
            }
            else
            {
                for (int i = 0; i < bufLength; i++)
                {
                    buf[i] = (byte)name[i];
                }
            }
            CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_Agent_User_Account_Day, buf);
        }


        public void Read_Agent_User_Password_Day(ModuleEnum mod)
        {
            CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_Agent_User_Password_Day, null);
        }


        /// <summary>
        /// Same 14-byte, no-marker layout as Write_Agent_User_Account_Day, used for the date-bound
        /// password.
        /// </summary>
        public void Write_Agent_User_Password_Day(ModuleEnum mod, string pwd)
        {

            //14个字节
            var bufLength = 14;
            var buf = new byte[bufLength];
            if (pwd.Length < bufLength)
            {
                for (int i = 0; i < pwd.Length; i++)
                {
                    buf[i] = (byte)pwd[i];
                }
                for (int i = pwd.Length; i < bufLength; i++)
                {
                    buf[i] = (byte)'#';
                }
            }
            else
            {
                for (int i = 0; i < bufLength; i++)
                {
                    buf[i] = (byte)pwd[i];
                }
            }
            CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_Agent_User_Password_Day, buf);
        }
        public void Read_Agent_User_Enable_Day(ModuleEnum mod)
        {
            // Reads the flag whose cached value decides whether Verify_User_Agent checks anything
            // at all.
            CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_Agent_User_Enable_Day, null);
        }
        /// <summary>
        /// 0xAA enables the date-bound agent account; Write_Disable_Agent_User_Enable_Day sends
        /// 0x55.
        /// </summary>
        public void Write_Enable_Agent_User_Enable_Day(ModuleEnum mod)
        {
            CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_Agent_User_Enable_Day, 0xAA);
        }
        public void Write_Disable_Agent_User_Enable_Day(ModuleEnum mod)
        {
            CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_Agent_User_Enable_Day, 0x55);
        }

        #endregion





        #region 验证代理账号密码
        /// <summary>
        /// 验证密码是否匹配用户名格式
        /// </summary>
        /// <param name="name"></param>
        /// <param name="pwd"></param>
        /// <returns></returns>
        public static bool Verify_User_PwdFormat_Agent(string name, string pwd)
        {
            // Needs no device or cached state: the password is valid exactly when it equals the
            // value Gen_User_Password_Agent derives from the name. The comparison uses string
            // equality, so case and length must match.
            var pwd2 = Gen_User_Password_Agent(name);
            if (pwd == pwd2)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Gives a tri-state result. null means the check was not run; false means a rule failed;
        /// true means the input matches the cached agent account and password. The cached values
        /// must have been read beforehand for the answer to reflect the device.
        /// </summary>
        public bool? Verify_User_Agent(string name, string pwd)
        {
            ModuleEnum mod;
            if (myGroup == GroupEnum.Mid_Power_中功率)
            {
                mod = ModuleEnum.ALL;
            }
            else if (myGroup == GroupEnum.Mid_Power_中功率)
            {
                mod = ModuleEnum.MainCtrlBoard;
            }
            else
            {
                // Any group not matched above returns null without looking at cached data.
                return null;
            }

            //如果授权假期无效的情况，那么不进行判断
            if (dic_Module[mod].Agent_User_Enable_Day == null)
            {
                // If the enable flag was never read or is unset in the cache, the result is null
                // rather than false.
                return null;
            }

            #region 代理账户开关使能标志位
            // First rule: the password must be the one derived from the name given. If not, the
            // result is false and the cache is not consulted further.
            if (Verify_User_PwdFormat_Agent(name, pwd) == false)
            {
                //如果密码格式不对 -- 不通过
                return false;
            }
            else
            {
                //密码格式匹配用户名
                var buf_pwd_bak = Gen_User_Password_Agent(dic_Module[mod].Agent_User_Account_Day);
                //若是当前授权出货日期对应的密码
                if (dic_Module[mod].Agent_User_Password_Day == buf_pwd_bak)
                {

                    // Even when the stored pair is consistent, the result is true only when both
                    // the name and the password typed equal the cached ones. A correctly derived
                    // password for a different name gives false.
                    if (dic_Module[mod].Agent_User_Account_Day == name && dic_Module[mod].Agent_User_Password_Day == pwd)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            #endregion
        }

        #endregion

        #endregion
        #endregion

        #region 写

        #endregion
        #endregion

    }
}
