/*
 * Declares StdCall bindings to LaserSocketList.dll for adding, deleting and messaging lasers by
 * numeric ID, reading connection status and registering a receive callback. Only the start call is
 * wrapped, turning the native result into a bool; the other externs are public and return raw
 * codes.
 */
using System;
using System.Runtime.InteropServices;

namespace RalriNia.MyClass
{
    class MyLaserSocketList
    {

        //成功返回1，否则返回相应的出错编号
        [DllImport("LaserSocketList.dll", EntryPoint = "LASERMNG_Start", CallingConvention = CallingConvention.StdCall)]
        private static extern Int32 LASERMNG_StartNative();

        public static bool LASERMNG_Start()
        {
            // Native 1 gives true; any error number gives false and is discarded.
            return LASERMNG_StartNative() == 1;
        }

        //关闭通讯管理
        [DllImport("LaserSocketList.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern void LASERMNG_Stop();

        //返回1则正常，否则返回相应的出错编号
        [DllImport("LaserSocketList.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 LASERMNG_AddLaser([MarshalAs(UnmanagedType.LPStr)] String pLaserName, [MarshalAs(UnmanagedType.LPStr)] String ip, Int32 port, bool bEnable);

        //返回1则正常，否则返回相应的出错编号
        [DllImport("LaserSocketList.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 LASERMNG_DelLaser(Int32 iLaserID);

        /// <summary>
        /// Passing ref buffer[0] sends the buffer's address; msgLen sets the byte count.
        /// </summary>
        [DllImport("LaserSocketList.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 LASERMNG_SendMsg(Int32 iLaserID, ref byte pMsg, Int32 msgLen);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void PFRcvMsgCallback(Int32 nLaserID, String pMsg, int nLen);

        /// <summary>
        /// No length is passed, so the native side decides how many bytes it writes.
        /// </summary>
        [DllImport("LaserSocketList.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern void LASERMNG_GetAllConnectStatus(
           ref byte pMsg
           );

        /// <summary>
        /// The passed delegate must stay referenced while native code can call it.
        /// </summary>
        [DllImport("LaserSocketList.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern void LASERMNG_SetRcvMsgCallback(PFRcvMsgCallback pfCallBack);

        /// <summary>
        /// Its signature matches PFRcvMsgCallback, so it can be registered here.
        /// </summary>
        public static void RcvMsgCallback(Int32 nLaserID, String pMsg, int nLen)
        {
            //CMD命令处理：此处收到的pMsg对象其实是byte，区别是遇到0字符会截掉其后所有数据，使用时pMsg通过Length属性获取整个信息长度进行显示
            int p = nLen;
        }
    }
}
