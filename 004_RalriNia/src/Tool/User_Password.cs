/*
 * All three login entry points ignore the user name and password and return the result of one
 * private method. Every login therefore fails, with days set to -1 and the same error text.
 */
namespace RalriNia.Tool
{
    /// <summary>
    /// 设置页的账户登录: 工程权限 (Produce), 售后一级 (Rank1), 售后二级 (Rank2).
    /// 这些账户不在程序里, 所以没有已知的账户: 每次登录都被拒绝 (days = -1).
    /// </summary>
    public static class User_Password
    {
        public static bool Login_User_Produce(string user, string pwd, out string info, out int days)
        {
            return Login(out info, out days);
        }

        public static bool Login_User_Rank1(string user, string pwd, out string info, out int days)
        {
            return Login(out info, out days);
        }

        public static bool Login_User_Rank2(string user, string pwd, out string info, out int days)
        {
            return Login(out info, out days);
        }

        private static bool Login(out string info, out int days)
        {
            // Callers get -1 for days and false on every call; the Produce, Rank1 and Rank2
            // variants differ only in name.
            days = -1;
            info = "账户或密码错误";
            return false;
        }
    }
}
