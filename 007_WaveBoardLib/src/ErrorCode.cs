namespace WaveBoard_Lib
{
    /// <summary>
    /// Error codes a board reply can report; the numeric values match the codes carried in frames,
    /// so they must not be renumbered.
    /// </summary>
    public enum ErrorCode
    {
        /// <summary>
        /// 非法功能码
        /// </summary>
        illegal_Func = 0x01,

        /// <summary>
        /// 非法CMD
        /// </summary>
        illegal_CMD = 0x02,

        /// <summary>
        /// 非法数据地址
        /// </summary>
        illegal_Data = 0x03,
    }
}
