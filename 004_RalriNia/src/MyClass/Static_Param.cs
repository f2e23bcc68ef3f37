using System;

namespace RalriNia.MyClass
{
    /// <summary>
    /// 程序的固定参数
    /// </summary>
    public static class Static_Param
    {
        /// <summary>
        /// 程序所在目录（Report.dll 等接口文件放在这里）
        /// </summary>
        public static string strExePath = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', '/');
    }
}
