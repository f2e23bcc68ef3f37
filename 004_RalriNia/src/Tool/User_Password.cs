using System;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace RalriNia.Tool
{
    /// <summary>
    /// 设置页的账户登录: 工程权限 (Produce), 售后一级 (Rank1), 售后二级 (Rank2).
    /// 账户登记在 file_Users, 每行 "权限,用户,密码的SHA256(十六进制),有效期(yyyy/MM/dd)";
    /// 程序里没有任何账户, 没有登记的账户一律拒绝.
    /// </summary>
    public static class User_Password
    {
        public static string file_Users = @"C://Teldedor//G3-Series//Users.txt";

        public static bool Login_User_Produce(string user, string pwd, out string info, out int days)
        {
            return Login("Produce", user, pwd, out info, out days);
        }

        public static bool Login_User_Rank1(string user, string pwd, out string info, out int days)
        {
            return Login("Rank1", user, pwd, out info, out days);
        }

        public static bool Login_User_Rank2(string user, string pwd, out string info, out int days)
        {
            return Login("Rank2", user, pwd, out info, out days);
        }

        /// <summary>
        /// days: 剩余有效天数 (失败为 -1); info: 结果说明
        /// </summary>
        private static bool Login(string rank, string user, string pwd, out string info, out int days)
        {
            days = -1;
            info = "账户或密码错误";
            if (string.IsNullOrEmpty(user) || string.IsNullOrEmpty(pwd) || !File.Exists(file_Users))
            {
                return false;
            }
            string hash = Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(pwd)));
            foreach (string line in File.ReadAllLines(file_Users))
            {
                string[] cells = line.Split(',');
                if (cells.Length < 4 || cells[0].Trim() != rank || cells[1].Trim() != user)
                {
                    continue;
                }
                if (!string.Equals(cells[2].Trim(), hash, StringComparison.OrdinalIgnoreCase))
                {
                    return false;
                }
                DateTime expiry;
                if (!DateTime.TryParseExact(cells[3].Trim(), "yyyy/MM/dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out expiry))
                {
                    return false;
                }
                days = (expiry.Date - DateTime.Now.Date).Days;
                if (days < 0)
                {
                    days = -1;
                    info = "账户已过期";
                    return false;
                }
                info = "登录成功";
                return true;
            }
            return false;
        }
    }
}
