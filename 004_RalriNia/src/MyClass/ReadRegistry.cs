/*
 * Reads one named value from the current user's Software\RalriNia registry key. Each call opens
 * the key, reads the value and closes the key, so no handle is kept between calls.
 */
using Microsoft.Win32;

namespace RalriNia.MyClass
{
    /// <summary>
    /// 读取本机登记的机器信息 (HKEY_CURRENT_USER\Software\RalriNia 下的字符串值)
    /// </summary>
    public static class ReadRegistry
    {
        public static string key_Machine = @"Software\RalriNia";

        /// <summary>
        /// 值不存在返回空串
        /// </summary>
        public static string GetRegistry(string name)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(key_Machine))
            {
                if (key == null)
                {
                    return "";
                }
                object value = key.GetValue(name);
                // A value of a non-string registry type comes back through ToString, so a DWORD is
                // returned as its decimal text.
                return value == null ? "" : value.ToString();
            }
        }
    }
}
