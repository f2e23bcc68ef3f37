/*
 * Keeps program settings as "key=value" lines in file_Config. Nothing is cached: every getter
 * reads the whole file again, and every setter reads it, changes its key or keys and rewrites the
 * whole file. Because of this, keys written by other methods survive each save. Missing or
 * unparsable values are reported as empty, null or first run instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace RalriNia.MyClass
{
    /// <summary>
    /// 程序配置: 手动输入的 IP, 上次运行时间 (时钟回拨检查), 开机自启, 记住的用户.
    /// 保存在 file_Config (每行 "键=值").
    /// </summary>
    public class MyConfig
    {
        /// <summary>
        /// 日志根目录 (ExcelClass 在其下按 SN/年/月 建日志)
        /// </summary>
        public static string folder_Log = @"C://Teldedor//G3-Series//Log";
        /// <summary>
        /// 配置文件
        /// </summary>
        public static string file_Config = @"C://Teldedor//G3-Series//Config.ini";

        private const string key_ManuIP = "ManuIP";
        private const string key_RunTime = "RunTime";
        private const string key_Autoboot = "Autoboot";
        private const string key_User = "User";
        private const string key_Pwd = "Pwd";
        private const string key_Enable_First = "Enable_First";
        private const string key_Enable_Second = "Enable_Second";

        /// <summary>
        /// 上次手动输入的 IP, 没有则为空串
        /// </summary>
        public string GetManuIP()
        {
            string ip;
            // When the key is missing the result is an empty string, never null.
            if (Read().TryGetValue(key_ManuIP, out ip))
            {
                return ip;
            }
            return "";
        }

        public void SaveManuIP(string ip)
        {
            Save(key_ManuIP, ip);
        }

        /// <summary>
        /// 时钟回拨检查: 现在早于上次记录的运行时间返回 false (时间不变);
        /// 没有记录 (首次运行) 返回 null; 正常返回 true. null 和 true 都记录现在的时间.
        /// </summary>
        public bool? RunTimeNormal()
        {
            DateTime now = DateTime.Now;
            string str;
            bool? result = null;
            DateTime last;
            // An unparsable stored value counts like no record: the result is null and the value
            // is overwritten with the current time.
            if (Read().TryGetValue(key_RunTime, out str) &&
                DateTime.TryParseExact(str, "yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out last))
            {
                // For example, if the stored time is an hour after now, the result is false and
                // nothing is saved; if it is an hour before, the result is true and now is saved.
                if (now < last)
                {
                    return false;
                }
                result = true;
            }
            // The fixed format and invariant culture make the stored text readable by
            // TryParseExact on any locale; precision is whole seconds.
            Save(key_RunTime, now.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture));
            return result;
        }

        /// <summary>
        /// 开机自启设置, 从未保存过为 null
        /// </summary>
        public bool? GetAutoboot()
        {
            string str;
            bool value;
            // bool.TryParse accepts "True" or "False" in any case, which matches what SaveAutoboot
            // writes with ToString.
            if (Read().TryGetValue(key_Autoboot, out str) && bool.TryParse(str, out value))
            {
                return value;
            }
            return null;
        }

        public void SaveAutoboot(bool value)
        {
            Save(key_Autoboot, value.ToString());
        }

        /// <summary>
        /// 记住登录的用户 (一级, 二级权限, 用户名, 密码)
        /// </summary>
        public void Save_UserInfo(bool enable_First, bool enable_Second, string user, string pwd)
        {
            // All four keys are changed in one read and one write, so the file is rewritten once
            // instead of four times.
            Dictionary<string, string> dic = Read();
            dic[key_Enable_First] = enable_First.ToString();
            dic[key_Enable_Second] = enable_Second.ToString();
            dic[key_User] = user;
            dic[key_Pwd] = pwd;
            Write(dic);
        }

        public void Clear_UserInfo()
        {
            Dictionary<string, string> dic = Read();
            // Keys that are not present are ignored by Remove, so clearing twice is harmless.
            dic.Remove(key_Enable_First);
            dic.Remove(key_Enable_Second);
            dic.Remove(key_User);
            dic.Remove(key_Pwd);
            Write(dic);
        }

        private Dictionary<string, string> Read()
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            if (File.Exists(file_Config))
            {
                foreach (string line in File.ReadAllLines(file_Config))
                {
                    int index = line.IndexOf('=');
                    // A line with no '=' or with '=' as its first character is dropped; when a key
                    // repeats, the last line wins.
                    if (index > 0)
                    {
                        // Only the first '=' splits the line, so a value may itself contain '='.
                        dic[line.Substring(0, index)] = line.Substring(index + 1);
                    }
                }
            }
            return dic;
        }

        private void Save(string key, string value)
        {
            Dictionary<string, string> dic = Read();
            dic[key] = value;
            Write(dic);
        }

        private void Write(Dictionary<string, string> dic)
        {
            string dir = Path.GetDirectoryName(file_Config);
            // The folder is created on first save; the file itself is created or replaced by
            // WriteAllLines.
            if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> item in dic)
            {
                lines.Add(item.Key + "=" + item.Value);
            }
            // The whole file is replaced, in the dictionary's enumeration order.
            File.WriteAllLines(file_Config, lines);
        }
    }
}
