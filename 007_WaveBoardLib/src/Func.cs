namespace WaveBoard_Lib
{
    /// <summary>
    /// 功能码
    /// </summary>
    public enum Func
    {
        /// <summary>
        /// 读取.
        /// </summary>
        Read = 0x03,

        /// <summary>
        /// 写入单个根据关键字.
        /// </summary>
        Write_Single = 0x06,

        /// <summary>
        /// 写入多个根据关键字.
        /// </summary>
        Write_Mult = 0x10
    }
}
