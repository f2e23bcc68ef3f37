/*
 * Sends licensing, password and lock-related read and write commands to the laser modules through
 * CombineCmd, and keeps the local caches (dic_Module, the alarm counters) in step with what was
 * written. Nearly every method first checks the group and module pairing: the mid-power group only
 * addresses ModuleEnum.ALL and the high-power group only MainCtrlBoard, so any other call does
 * nothing. Per-row commands are found by adding the LimitRowEnum value to the first command code
 * of a block, so the six rows map to consecutive command codes. Many writes then pause the calling
 * thread (monthDelay, pwdDelay or 100 ms) before returning. Clearing a lock flag resets the
 * matching local counters and then usually sends Write_Restart to MainMod1.
 */
using System;
using System.Management;
using System.Threading;
using System.Text;

namespace DradaVan
{
    public partial class DradaVan
    {
        #region
        /// <summary>
        /// 输入代理用户名，用户密码
        /// </summary>
        /// <param name="Name">用户名</param>
        /// <param name="pwd">密码</param>
        /// <param name="AutoRegister">true: 用户名，密码可以自动添加入列表，false：用户名，密码无效时， 不添加入合法列表</param>
        /// <returns>未知：操作异常 false:添加失败，密码错误 true:添加成功</returns>
        public bool? Logon_User_Agent(string name, string pwd, bool autoRegister)
        {
            // The cached agent record comes from ALL in the mid-power group and from MainCtrlBoard
            // in the high-power group; any other group returns null, the "unknown" result.
            ModuleEnum mod;
            if (myGroup == GroupEnum.Mid_Power_中功率)
            {
                mod = ModuleEnum.ALL;
            }
            else if (myGroup == GroupEnum.High_Power_高功率)
            {
                mod = ModuleEnum.MainCtrlBoard;
            }
            else
            {
                return null;
            }
            // A null enable flag means the agent record has not been read from the module yet, so
            // the answer is null rather than false.
            if (dic_Module[mod].Agent_User_Enable_Day == null)
            {
                return null;
            }
            // The result of Verify_User_PwdFormat_Agent is used as it stands: when it is false,
            // that false is returned at once, before the cache is consulted.
            bool isIllegal = Verify_User_PwdFormat_Agent(name, pwd);
            if (!isIllegal)
            {
                return isIllegal;
            }

            // Derives the expected password from the cached account name. If the cached password
            // equals it, the cache holds a consistent registered account and the input is only
            // compared against that account.
            string pwd_current = Gen_User_Password_Agent(dic_Module[mod].Agent_User_Account_Day);
            if (dic_Module[mod].Agent_User_Password_Day == pwd_current)
            {
                // Both name and password must equal the cached values exactly. On a match the
                // enable flag is also switched on if it was off.
                if (dic_Module[mod].Agent_User_Account_Day == name && dic_Module[mod].Agent_User_Password_Day == pwd)
                {
                    if (dic_Module[mod].Agent_User_Enable_Day == false)
                    {
                        Write_Enable_Agent_User_Enable_Day(mod);
                    }
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // The cache is not self-consistent. With autoRegister set, the given name and
                // password are written to the module and enabled, then checked with
                // Verify_User_Agent; a failed check writes the disable flag again.
                if (autoRegister)
                {
                    Write_Agent_User_Account_Day(mod, name);
                    Write_Agent_User_Password_Day(mod, pwd);

                    if (dic_Module[mod].Agent_User_Enable_Day == false)
                    {
                        Write_Enable_Agent_User_Enable_Day(mod);
                    }

                    var b = Verify_User_Agent(name, pwd);
                    if (b == false)
                    {
                        Write_Disable_Agent_User_Enable_Day(mod);
                    }
                    // The caller receives Verify_User_Agent's result after the writes. A false
                    // result has already cleared the enable flag above.
                    return Verify_User_Agent(name, pwd);
                }

                // Without autoRegister, an inconsistent cache always leads to rejection.
                return false;
            }
        }

        /// <summary>
        /// 通过用户名，生成密码
        /// </summary>
        /// <param name="Name"></param>
        /// <returns></returns>
        public static string Gen_User_Password_Agent(string name)
        {
            // A null or empty name returns null instead of a password string.
            if (name == null || name.Length == 0)
            {
                return null;
            }
            // Password_Length sets both the output length and the index where scanning starts, so
            // the first 8 bytes of the encrypted output are never used.
            int Password_Length = 8;

            string key = "KEY_HERE";

            // The digits of the password come from the encrypted bytes of the name under the fixed
            // key. The same name therefore always gives the same password.
            byte[] decipher = DES.EncryptString(name, key);

            string pwd = "";

            // Each nonzero byte is appended as its decimal text, and zero bytes are skipped.
            // Example: bytes 12, 250, 3, 99 give "12", "12250", "122503", then "12250399", which
            // reaches 8 characters and stops. If the bytes run out first, the result is shorter
            // than 8 characters or empty.
            for (int i = ((int)Password_Length); i < decipher.Length; i++)
            {
                if (decipher[i] != 0)
                {
                    pwd = pwd + decipher[i];
                    if (pwd.Length >= Password_Length)
                    {
                        // A byte can add up to three digits, so the string may pass 8 characters;
                        // it is cut back to exactly 8.
                        pwd = pwd.Substring(0, Password_Length);
                        break;
                    }
                }
            }
            return pwd;
        }
        #endregion

        #region    -- 读写 LimitRow  --  制造商校准天数/剩余时间
        /// <summary>
        /// Reads all six rows after a 10 ms pause. Each row call applies its own group check, so a
        /// wrong pairing sends nothing.
        /// </summary>
        public void Read_Manufacturer_TimeLimit(ModuleEnum mod)
        {
            var dly = 10;
            Thread.Sleep(dly);
            Read_Manufacturer_TimeLimit(mod, DradaVan.LimitRowEnum.Row_1);
            Read_Manufacturer_TimeLimit(mod, DradaVan.LimitRowEnum.Row_2);
            Read_Manufacturer_TimeLimit(mod, DradaVan.LimitRowEnum.Row_3);
            Read_Manufacturer_TimeLimit(mod, DradaVan.LimitRowEnum.Row_4);
            Read_Manufacturer_TimeLimit(mod, DradaVan.LimitRowEnum.Row_5);
            Read_Manufacturer_TimeLimit(mod, DradaVan.LimitRowEnum.Row_6);
        }
        public void Read_Manufacturer_TimeLimit(ModuleEnum mod, LimitRowEnum row)
        {
            // Only two pairings are accepted: mid-power with ModuleEnum.ALL and high-power with
            // MainCtrlBoard. All other combinations fall through without sending.
            if (_myGroup == DradaVan.GroupEnum.Mid_Power_中功率 && mod == DradaVan.ModuleEnum.ALL || _myGroup == DradaVan.GroupEnum.High_Power_高功率 && mod == DradaVan.ModuleEnum.MainCtrlBoard)
            {
                // The row's numeric value offsets the block's first command, so the six row
                // commands must stay consecutive in CmmdEnum.
                CmmdEnum cmd = CmmdEnum.CMD_Manufacturer_TimeLimit1 + (byte)row;
                CombineCmd(mod, ReadWriteEnum.Read, cmd);
            }
        }
        /// <summary>
        /// 设置月 <see cref="Write_Agent_TimeLimit_Months"/>
        /// 设置天 <see cref="Write_Manufacturer_TimeLimit_Days"/>
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="row"></param>
        /// <param name="months"></param>
        public void Write_Manufacturer_TimeLimit(ModuleEnum mod, LimitRowEnum row, byte months)
        {
            if (_myGroup == DradaVan.GroupEnum.Mid_Power_中功率 && mod == DradaVan.ModuleEnum.ALL || _myGroup == DradaVan.GroupEnum.High_Power_高功率 && mod == DradaVan.ModuleEnum.MainCtrlBoard)
            {
                // A month count of zero is never sent. It is replaced by 255, the largest
                // single-byte value.
                if (months == 0)
                {
                    months = 255;
                }
                CmmdEnum cmd = CmmdEnum.CMD_Manufacturer_TimeLimit1 + (byte)row;
                CombineCmd(mod, ReadWriteEnum.Write, cmd, new byte[] { months });
                // Pauses the calling thread for monthDelay after each row write.
                Thread.Sleep(monthDelay);
            }
        }

        #endregion

        #region    -- 读写 代理剩余天数 --
        /// <summary>
        /// Same six-row read as the manufacturer limits, but on the agent command block.
        /// </summary>
        public void Read_Agent_TimeLimit(ModuleEnum mod)
        {
            var dly = 10;
            Thread.Sleep(dly);
            Read_Agent_TimeLimit(mod, DradaVan.LimitRowEnum.Row_1);
            Read_Agent_TimeLimit(mod, DradaVan.LimitRowEnum.Row_2);
            Read_Agent_TimeLimit(mod, DradaVan.LimitRowEnum.Row_3);
            Read_Agent_TimeLimit(mod, DradaVan.LimitRowEnum.Row_4);
            Read_Agent_TimeLimit(mod, DradaVan.LimitRowEnum.Row_5);
            Read_Agent_TimeLimit(mod, DradaVan.LimitRowEnum.Row_6);
        }

        public void Read_Agent_TimeLimit(ModuleEnum mod, LimitRowEnum row)
        {
            if (_myGroup == DradaVan.GroupEnum.Mid_Power_中功率 && mod == DradaVan.ModuleEnum.ALL || _myGroup == DradaVan.GroupEnum.High_Power_高功率 && mod == DradaVan.ModuleEnum.MainCtrlBoard)
            {
                CmmdEnum cmd = CmmdEnum.CMD_Agent_TimeLimit1 + (byte)row;
                CombineCmd(mod, ReadWriteEnum.Read, cmd);
            }
        }

        // "代理剩余时间的[X个月] VS [XXX天]"
        /// <summary>
        /// 精度：tru：天  false：月 null：没有初始化
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="row"></param>
        /// <param name="timeLimit">Agent天数/月数</param>
        public void Write_Agent_TimeLimit(ModuleEnum mod, LimitRowEnum row, uint timeLimit)
        {
            // accuracy_Agent picks the encoding. True sends a two-byte day count, false sends a
            // one-byte month count, and null sends nothing.
            if (accuracy_Agent == true)
            {
                // 天
                Write_Agent_TimeLimit_Days(mod, row, timeLimit);
            }
            else if (accuracy_Agent == false)
            {
                // 月
                Write_Agent_TimeLimit_Months(mod, row, timeLimit);
            }
            else
            {
                // 没有初始化
            }
        }

        // "代理剩余时间的[X个月]"
        public void Write_Agent_TimeLimit_Months(ModuleEnum mod, LimitRowEnum row, uint months)
        {
            if (_myGroup == DradaVan.GroupEnum.Mid_Power_中功率 && mod == DradaVan.ModuleEnum.ALL || _myGroup == DradaVan.GroupEnum.High_Power_高功率 && mod == DradaVan.ModuleEnum.MainCtrlBoard)
            {
                // Zero becomes 255 here too. Values above 255 are cut by the byte cast below, so
                // 300 months is sent as 44.
                if (months == 0)
                {
                    months = 255;
                }
                CmmdEnum cmd = CmmdEnum.CMD_Agent_TimeLimit1 + (byte)row;
                CombineCmd(mod, ReadWriteEnum.Write, cmd, new byte[] { (byte)months });
                Thread.Sleep(monthDelay);
            }
        }

        // "代理剩余时间[XXX天]" 适配FPGA 板卡，传输数据格式[LOW byte][HIGH byte]
        public void Write_Agent_TimeLimit_Days(ModuleEnum mod, LimitRowEnum row, uint days)
        {
            if (_myGroup == DradaVan.GroupEnum.Mid_Power_中功率 && mod == DradaVan.ModuleEnum.ALL || _myGroup == DradaVan.GroupEnum.High_Power_高功率 && mod == DradaVan.ModuleEnum.MainCtrlBoard)
            {
                if (days == 0)
                {
                    // Zero days is replaced by 65535, the largest two-byte value.
                    days = 65535;
                }
                CmmdEnum cmd = CmmdEnum.CMD_Agent_TimeLimit1 + (byte)row;
                // The low byte goes first. Example: 400 days gives (byte)400 = 144 and 400/256 =
                // 1, so the payload is {144, 1}. Bits above 16 are lost in both bytes.
                CombineCmd(mod, ReadWriteEnum.Write, cmd, new byte[] { (byte)(days), (byte)(days / 256) });
                Thread.Sleep(monthDelay);
            }
        }

        #endregion

        #region    -- 获取/设置制造商板卡的密码 --
        /// <summary>
        /// Reads all six password rows without the initial pause used by the time-limit reads.
        /// </summary>
        public void Read_Manufacturer_Password(ModuleEnum mod)
        {
            Read_Manufacturer_Password(mod, DradaVan.LimitRowEnum.Row_1);
            Read_Manufacturer_Password(mod, DradaVan.LimitRowEnum.Row_2);
            Read_Manufacturer_Password(mod, DradaVan.LimitRowEnum.Row_3);
            Read_Manufacturer_Password(mod, DradaVan.LimitRowEnum.Row_4);
            Read_Manufacturer_Password(mod, DradaVan.LimitRowEnum.Row_5);
            Read_Manufacturer_Password(mod, DradaVan.LimitRowEnum.Row_6);
        }

        public void Read_Manufacturer_Password(ModuleEnum mod, LimitRowEnum row)
        {
            if (_myGroup == DradaVan.GroupEnum.Mid_Power_中功率 && mod == DradaVan.ModuleEnum.ALL || _myGroup == DradaVan.GroupEnum.High_Power_高功率 && mod == DradaVan.ModuleEnum.MainCtrlBoard)
            {
                CmmdEnum cmd = CmmdEnum.CMD_Manufacturer_Password1 + (byte)row;
                CombineCmd(mod, ReadWriteEnum.Read, cmd);
            }
        }

        public void Write_Manufacturer_Password(ModuleEnum mod, LimitRowEnum row, string password)
        {
            if (_myGroup == DradaVan.GroupEnum.Mid_Power_中功率 && mod == DradaVan.ModuleEnum.ALL || _myGroup == DradaVan.GroupEnum.High_Power_高功率 && mod == DradaVan.ModuleEnum.MainCtrlBoard)
            {
                // A null password is ignored without sending anything.
                if (password == null)
                {
                    return;
                }

                byte[] buf;
                // An empty string or "0" is sent as six 0xFF bytes instead of text.
                if (password == "" || password == "0")
                {
                    buf = new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF };
                }
                else
                {
                    // ASCII encoding gives one byte per character, and characters outside ASCII
                    // become '?'.
                    buf = System.Text.Encoding.ASCII.GetBytes(password);
                }
                // Only a payload of exactly six bytes is sent. Any other length is dropped without
                // an error, e.g. "12345" or "1234567".
                if (buf.Length != 6)
                {
                    return;
                }

                CmmdEnum cmd = CmmdEnum.CMD_Manufacturer_Password1 + (byte)row;
                CombineCmd(mod, ReadWriteEnum.Write, cmd, buf);
                Thread.Sleep(pwdDelay);
            }
        }
        #endregion

        #region    -- 获取/设置代理板卡的密码 --
        public void Read_Agent_Password(ModuleEnum mod)
        {
            Read_Agent_Password(mod, DradaVan.LimitRowEnum.Row_1);
            Read_Agent_Password(mod, DradaVan.LimitRowEnum.Row_2);
            Read_Agent_Password(mod, DradaVan.LimitRowEnum.Row_3);
            Read_Agent_Password(mod, DradaVan.LimitRowEnum.Row_4);
            Read_Agent_Password(mod, DradaVan.LimitRowEnum.Row_5);
            Read_Agent_Password(mod, DradaVan.LimitRowEnum.Row_6);
        }

        public void Read_Agent_Password(ModuleEnum mod, LimitRowEnum row)
        {
            if (_myGroup == DradaVan.GroupEnum.Mid_Power_中功率 && mod == DradaVan.ModuleEnum.ALL || _myGroup == DradaVan.GroupEnum.High_Power_高功率 && mod == DradaVan.ModuleEnum.MainCtrlBoard)
            {
                CmmdEnum cmd = CmmdEnum.CMD_Agent_Password1 + (byte)row;
                CombineCmd(mod, ReadWriteEnum.Read, cmd);
            }
        }

        /// <summary>
        /// Same rules as the manufacturer password write (null ignored, "" or "0" sent as 0xFF,
        /// exactly six bytes), but on the agent command block.
        /// </summary>
        public void Write_Agent_Password(ModuleEnum mod, LimitRowEnum row, string password)
        {
            if (_myGroup == DradaVan.GroupEnum.Mid_Power_中功率 && mod == DradaVan.ModuleEnum.ALL || _myGroup == DradaVan.GroupEnum.High_Power_高功率 && mod == DradaVan.ModuleEnum.MainCtrlBoard)
            {
                if (password == null)
                {
                    return;
                }

                byte[] buf;
                if (password == "" || password == "0")
                {
                    buf = new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF };
                }
                else
                {
                    buf = System.Text.Encoding.ASCII.GetBytes(password);
                }
                if (buf.Length != 6)
                {
                    return;
                }
                CmmdEnum cmd = CmmdEnum.CMD_Agent_Password1 + (byte)row;
                CombineCmd(mod, ReadWriteEnum.Write, cmd, buf);
                Thread.Sleep(pwdDelay);
            }
        }
        #endregion


        #region   -- 获取/设置制造商超级密码--

        public void Read_Manufacturer_Super_Password(ModuleEnum mod)
        {
            if (_myGroup == DradaVan.GroupEnum.Mid_Power_中功率 && mod == DradaVan.ModuleEnum.ALL || _myGroup == DradaVan.GroupEnum.High_Power_高功率 && mod == DradaVan.ModuleEnum.MainCtrlBoard)
            {
                CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_Manufacturer_Super_Password);
            }
        }


        public void Write_Manufacturer_Super_Password(ModuleEnum mod, string password)
        {
            if (_myGroup == DradaVan.GroupEnum.Mid_Power_中功率 && mod == DradaVan.ModuleEnum.ALL || _myGroup == DradaVan.GroupEnum.High_Power_高功率 && mod == DradaVan.ModuleEnum.MainCtrlBoard)
            {
                // Unlike the row passwords, there is no 0xFF path here. Only a string of exactly
                // six characters is sent.
                if (password == null || password.Length != 6)
                {
                    return;
                }

                byte[] buf = System.Text.Encoding.ASCII.GetBytes(password);
                CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_Manufacturer_Super_Password, buf);
                Thread.Sleep(pwdDelay);
            }
        }
        #endregion

        #region   -- 获取获取代理超级密码--
        public void Read_Agent_Super_Password(ModuleEnum mod)
        {
            if (_myGroup == DradaVan.GroupEnum.Mid_Power_中功率 && mod == DradaVan.ModuleEnum.ALL || _myGroup == DradaVan.GroupEnum.High_Power_高功率 && mod == DradaVan.ModuleEnum.MainCtrlBoard)
            {
                CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_Agent_Super_Password);
            }
        }


        public void Write_Agent_Super_Password(ModuleEnum mod, string password)
        {
            if (_myGroup == DradaVan.GroupEnum.Mid_Power_中功率 && mod == DradaVan.ModuleEnum.ALL || _myGroup == DradaVan.GroupEnum.High_Power_高功率 && mod == DradaVan.ModuleEnum.MainCtrlBoard)
            {
                // Same six-character rule as the manufacturer super password.
                if (password == null || password.Length != 6)
                {
                    return;
                }

                byte[] buf = System.Text.Encoding.ASCII.GetBytes(password);
                CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_Agent_Super_Password, buf);
                Thread.Sleep(pwdDelay);
            }
        }
        #endregion

        #region   -- 获取获取解密密码--

        public void Write_Manufacturer_Decode_Password(ModuleEnum mod, string password)
        {
            // The same six-character check applies. No pause follows this write, unlike the other
            // password writes.
            if (_myGroup == DradaVan.GroupEnum.Mid_Power_中功率 && mod == DradaVan.ModuleEnum.ALL || _myGroup == DradaVan.GroupEnum.High_Power_高功率 && mod == DradaVan.ModuleEnum.MainCtrlBoard)
            {
                if (password == null || password.Length != 6)
                {
                    return;
                }

                byte[] buf = System.Text.Encoding.ASCII.GetBytes(password);
                CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_Manufacturer_Decode_Password, buf);
            }
        }

        public void Write_Agent_Decode_Password(ModuleEnum mod, string password)
        {
            if (_myGroup == DradaVan.GroupEnum.Mid_Power_中功率 && mod == DradaVan.ModuleEnum.ALL || _myGroup == DradaVan.GroupEnum.High_Power_高功率 && mod == DradaVan.ModuleEnum.MainCtrlBoard)
            {
                if (password == null || password.Length != 6)
                {
                    return;
                }

                byte[] buf = System.Text.Encoding.ASCII.GetBytes(password);
                CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_Agent_Decode_Password, buf);
            }
        }
        #endregion

        #region    -- 读写 到期日期  --

        /// <summary>
        /// No group check is made, so the due-info read is sent for any module passed in.
        /// </summary>
        public void Read_DueInfo(ModuleEnum mod)
        {
            CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_DueInfo);
        }

        #endregion

        #region    -- 读写 LimitFlag  --
        public void Read_LimitFlag(ModuleEnum mod)
        {
            if (_myGroup == DradaVan.GroupEnum.Mid_Power_中功率 && mod == DradaVan.ModuleEnum.ALL || _myGroup == DradaVan.GroupEnum.High_Power_高功率 && mod == DradaVan.ModuleEnum.MainCtrlBoard)
            {
                CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_LimitFlag);
            }
        }

        public void Write_LimitFlag(ModuleEnum mod)
        {
            if (_myGroup == DradaVan.GroupEnum.Mid_Power_中功率 && mod == DradaVan.ModuleEnum.ALL || _myGroup == DradaVan.GroupEnum.High_Power_高功率 && mod == DradaVan.ModuleEnum.MainCtrlBoard)
            {
                // 0x55 sets the limit flag, and Clear_LimitFlag writes 0x00 on the same command.
                CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_LimitFlag, new byte[] { 0x55 });
            }
        }

        public void Clear_LimitFlag(ModuleEnum mod)
        {
            if (_myGroup == DradaVan.GroupEnum.Mid_Power_中功率 && mod == DradaVan.ModuleEnum.ALL || _myGroup == DradaVan.GroupEnum.High_Power_高功率 && mod == DradaVan.ModuleEnum.MainCtrlBoard)
            {
                CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_LimitFlag, new byte[] { 0x00 });
            }
        }
        #endregion

        #region    -- 清除 前向光 Fwd_LockFlag  --
        /// <summary>
        /// Sends the clear for any group, with no pairing check. The main board keeps its own
        /// counter, separate from the per-module alarmTimes entries.
        /// </summary>
        public void Write_Fwd_LockFlag(ModuleEnum mod)
        {
            CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_Fwd_LockFlag, new byte[] { 0x00 });
            if (mod == ModuleEnum.MainCtrlBoard)
            {
                mainBoard_AlarmTimes.Fwd_LockFlag_Times = 0;
            }
            else
            {
                alarmTimes[mod].Fwd_LockFlag_Times = 0;
            }

            // The restart is skipped when the selected module, not mod, is a G3_45W module.
            // selectedMod must have a value here, or .Value throws InvalidOperationException.
            if(!IsG3_45W(selectedMod.Value))
                Write_Restart();
        }
        #endregion
        #region    -- 清除 背向光 Bwd_LockFlag  --
        public void Write_Bwd_LockFlag(ModuleEnum mod)
        {
            // The main board and non-FPGA modules are cleared by writing 0 to
            // CMD_MB_Backlight_Lock_Flag. FPGA modules go through Write_3000B_Bwd_Lock_Clear
            // instead.
            if (mod == ModuleEnum.MainCtrlBoard)
            {
                CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_MB_Backlight_Lock_Flag, new byte[] { 0x00 });
            }
            else
            {
                // FPGA 需要发送密码解锁
                if (IsFPGA(mod))
                {
                    Write_3000B_Bwd_Lock_Clear(mod);
                }
                else
                {
                    CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_MB_Backlight_Lock_Flag, new byte[] { 0x00 });
                }
            }
            
            // Resets the local alarm count and sets the flag to null, so it reads as unknown until
            // the module reports it again.
            if (mod == ModuleEnum.MainCtrlBoard)
            {
                mainBoard_AlarmTimes.Bwd_LockFlag_Times = 0;
                mainBoard_AlarmTimes.Bwd_LockFlag = null;

            }
            else
            {
                alarmTimes[mod].Bwd_LockFlag_Times = 0;
                alarmTimes[mod].Bwd_LockFlag = null;
            }

            // A restart is always sent after a backward-light clear, unlike the forward clear.
            Write_Restart();
        }
        #endregion
        #region    -- 清除 异常热 QBHT_LockFlag  --
        public void Write_QBHT_LockFlag(ModuleEnum mod)
        {
            // 清除异常热指令
            if (mod == ModuleEnum.MainCtrlBoard)
            {
                CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_MB_QBHT_Lock_Flag, new byte[] { 0x00 });
            }
            else
            {
                Write_MFSC_QBHT_Lock_Clear(mod);
            }

            // The same counter reset as for the backward flag, with the flag set to null.
            if (mod == ModuleEnum.MainCtrlBoard)
            {
                mainBoard_AlarmTimes.QBHT_LockFlag_Times = 0;
                mainBoard_AlarmTimes.QBHT_LockFlag = null;

            }
            else
            {
                alarmTimes[mod].QBHT_LockFlag_Times = 0;
                alarmTimes[mod].QBHT_LockFlag = null;
            }

            Write_Restart();
        }
        #endregion
        #region    -- 读写 锁光 锁光计数 CMD_MB_Lock_Count --
        public void Read_Lock_Count(ModuleEnum mod)
        {
            // In the high-power group, the count is read only from the main board and only when
            // IsEnable_Bwd_and_QBHT_Lock is true. In the mid-power group it is read for any
            // module.
            if (_myGroup == DradaVan.GroupEnum.High_Power_高功率 && mod == DradaVan.ModuleEnum.MainCtrlBoard)
            {
                if (IsEnable_Bwd_and_QBHT_Lock())
                {
                    CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_MB_Lock_Count);
                }
            }
            else if (_myGroup == DradaVan.GroupEnum.Mid_Power_中功率)
            {
                CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_MB_Lock_Count);
            }

        }

        #region 前向光
        public void Write_Fwd_Lock_Count(ModuleEnum mod, int count)
        {
            if (_myGroup == DradaVan.GroupEnum.Mid_Power_中功率)
            {
                // FPGA modules are skipped. The two-byte command always carries both counts, so
                // the write waits until the cached backward count is known.
                if(!IsFPGA(mod))
                { 
                    if (dic_Module[mod].Lock_Count_Bwd != null)
                    {

                        // The count is clamped to 1..20, e.g. 0 becomes 1 and 35 becomes 20.
                        if (count < 1)
                        {
                            count = 1;
                        }
                        else if (count > 20)
                        {
                            count = 20;
                        }
                        // Mid-power payload order is {forward, backward}. The cached backward
                        // count is resent unchanged, and the cache is updated after the send.
                        CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_MB_Lock_Count, new byte[] { (byte)count, (byte)dic_Module[mod].Lock_Count_Bwd });
                        dic_Module[mod].Lock_Count_Fwd = (byte)count;
                        Thread.Sleep(100);
                    }
                }
            }
        }

        #endregion

        #region 背向光
        public void Write_Bwd_Lock_Count(ModuleEnum mod, int count)
        {
            // In the high-power group the payload is {QBHT, backward}, so the cached QBHT count
            // must be known first.
            if (_myGroup == DradaVan.GroupEnum.High_Power_高功率 && mod == DradaVan.ModuleEnum.MainCtrlBoard)
            {
                if (IsEnable_Bwd_and_QBHT_Lock())
                {
                    if (dic_Module[mod].Lock_Count_QBHT != null)
                    {
                        if (count < 1)
                        {
                            count = 1;
                        }
                        else if (count > 20)
                        {
                            count = 20;
                        }
                        // The second byte always carries the backward count in both groups, and
                        // the cache is updated after the send.
                        CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_MB_Lock_Count, new byte[] { (byte)dic_Module[mod].Lock_Count_QBHT, (byte)count });
                        dic_Module[mod].Lock_Count_Bwd = (byte)count;
                        Thread.Sleep(100);
                    }
                }

            }
            else if (_myGroup == DradaVan.GroupEnum.Mid_Power_中功率)
            {
                // In the mid-power group the cached forward count fills the first byte; FPGA
                // modules are skipped.
                if (!IsFPGA(mod))
                {
                    if (dic_Module[mod].Lock_Count_Fwd != null)
                    {
                        if (count < 1)
                        {
                            count = 1;
                        }
                        else if (count > 20)
                        {
                            count = 20;
                        }
                        CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_MB_Lock_Count, new byte[] { (byte)dic_Module[mod].Lock_Count_Fwd, (byte)count });
                        dic_Module[mod].Lock_Count_Bwd = (byte)count;
                        Thread.Sleep(100);
                    }
                }
            }
        }

        public void Write_QBHT_Lock_Count(ModuleEnum mod, int count)
        {

            // Only in the high-power group on the main board. The new QBHT count goes first and
            // the cached backward count second, matching Write_Bwd_Lock_Count's order.
            if (_myGroup == DradaVan.GroupEnum.High_Power_高功率 && mod == DradaVan.ModuleEnum.MainCtrlBoard)
            {
                if (IsEnable_Bwd_and_QBHT_Lock())
                {
                    if (dic_Module[mod].Lock_Count_Bwd != null)
                    {
                        // The same 1..20 clamp as the other lock counts.
                        if (count < 1)
                        {
                            count = 1;
                        }
                        else if (count > 20)
                        {
                            count = 20;
                        }
                        CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_MB_Lock_Count, new byte[] { (byte)count, dic_Module[mod].Lock_Count_Bwd.Value });
                        dic_Module[mod].Lock_Count_QBHT = (byte)count;
                        Thread.Sleep(100);
                    }
                }
            }
        }

        #endregion
        #endregion

        #region    -- 读写 锁光的电压值(光功率的阈值)  CMD_10Percent_VRef --
        // 命令值在80Hz 和2000 相同，故适用
        public void Read_Bwd_Lock_Cycle(ModuleEnum mod)
        {
            // Read only on the high-power main board and only when IsEnable_Bwd_and_QBHT_Lock is
            // true.
            if (_myGroup == DradaVan.GroupEnum.High_Power_高功率 && mod == DradaVan.ModuleEnum.MainCtrlBoard)
            {
                if (IsEnable_Bwd_and_QBHT_Lock())
                {
                    CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_10Percent_VRef);
                }
            }
        }

        public void Write_Bwd_Lock_Cycle(ModuleEnum mod, int cycle)
        {
            if (_myGroup == DradaVan.GroupEnum.High_Power_高功率 && mod == DradaVan.ModuleEnum.MainCtrlBoard)
            {
                if (IsEnable_Bwd_and_QBHT_Lock())
                {
                    // The cycle is clamped to 0..72 and sent as {cycle, 0}, e.g. 100 is sent as
                    // {72, 0} and -5 as {0, 0}.
                    if (cycle < 0)
                    {
                        cycle = 0;
                    }
                    else if (cycle > 72)
                    {
                        cycle = 72;
                    }
                    CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_10Percent_VRef, new byte[] { (byte)cycle, 0 });
                }
            }
        }
        #endregion

        #region    -- 读写 锁光 异常热 MB 持续时间 --
        /// <summary>
        /// Read under the same conditions as the backward lock cycle.
        /// </summary>
        public void Read_QBHT_Lock_Cycle(ModuleEnum mod)
        {
            if (_myGroup == DradaVan.GroupEnum.High_Power_高功率 && mod == DradaVan.ModuleEnum.MainCtrlBoard)
            {
                if (IsEnable_Bwd_and_QBHT_Lock())
                {
                    CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_MB_QBHT_Lock_Cycle);
                }
            }
        }

        public void Write_QBHT_Lock_Cycle(ModuleEnum mod, int cycle)
        {
            if (_myGroup == DradaVan.GroupEnum.High_Power_高功率 && mod == DradaVan.ModuleEnum.MainCtrlBoard)
            {
                if (IsEnable_Bwd_and_QBHT_Lock())
                {
                    // The same 0..72 clamp and two-byte payload as the backward lock cycle.
                    if (cycle < 0)
                    {
                        cycle = 0;
                    }
                    else if (cycle > 72)
                    {
                        cycle = 72;
                    }
                    CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_MB_QBHT_Lock_Cycle, new byte[] { (byte)cycle, 0 });
                }
            }
        }

        #endregion

        #region    -- MB 出厂锁定 --
        public void Read_First_Leave_Factory_Lock(ModuleEnum mod)
        {
            // Accepts high-power with MainCtrlBoard or mid-power with ALL.
            if ((_myGroup == DradaVan.GroupEnum.High_Power_高功率 && mod == DradaVan.ModuleEnum.MainCtrlBoard) ||
                (_myGroup == DradaVan.GroupEnum.Mid_Power_中功率 && mod == DradaVan.ModuleEnum.ALL))
            {
                CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_First_Leave_Factory_Lock);
            }

        }

        public void Write_First_Leave_Factory_Lock(ModuleEnum mod)
        {
            // 设置出厂锁定
            if ((_myGroup == DradaVan.GroupEnum.High_Power_高功率 && mod == DradaVan.ModuleEnum.MainCtrlBoard) ||
                (_myGroup == DradaVan.GroupEnum.Mid_Power_中功率 && mod == DradaVan.ModuleEnum.ALL))
            {
                // 0x5A is the payload that sets the factory lock.
                byte[] data = new byte[] { 0x5A };
                CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_First_Leave_Factory_Lock, data);
            }

        }

        public void Write_First_Leave_Factory_Unlock(ModuleEnum mod, string pwd)
        {
            // Convert.ToInt32 returns 0 for a null string and throws FormatException for
            // non-numeric text or OverflowException for values outside the int range.
            Write_First_Leave_Factory_Unlock(mod, Convert.ToInt32(pwd));
        }

        public void Write_First_Leave_Factory_Unlock(ModuleEnum mod, int pwd)
        {
            // 解除出厂锁定：数字密码，4 字节小端
            if ((_myGroup == DradaVan.GroupEnum.High_Power_高功率 && mod == DradaVan.ModuleEnum.MainCtrlBoard) ||
                (_myGroup == DradaVan.GroupEnum.Mid_Power_中功率 && mod == DradaVan.ModuleEnum.ALL))
            {
                // BitConverter.GetBytes gives four bytes in machine order, which is little-endian
                // on common platforms: 123456 (0x0001E240) is sent as 40 E2 01 00.
                CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_First_Leave_Factory_Unlock, BitConverter.GetBytes(pwd));
            }
        }

        /// <summary>
        /// 重启（清除锁光标志后），发往母模块1
        /// </summary>
        public void Write_Restart()
        {
            // With no MainMod1 set, no restart is sent and the call returns quietly.
            if (MainMod1 != null)
            {
                // The restart always goes to MainMod1 with payload 0x5A, whatever module was
                // cleared.
                CombineCmd(MainMod1.Value, ReadWriteEnum.Write, CmmdEnum.CMD_Restart, 0x5A);
            }
        }

        #endregion

    }
}
