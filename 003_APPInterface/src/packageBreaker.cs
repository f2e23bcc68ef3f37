/*
 * Rebuilds framed packets from a byte stream for one port. dataInport appends bytes to a queue,
 * and once a minimum frame is buffered, cut_Pkg takes out each complete frame and raises PkgOut
 * with the port, command byte and payload. A frame is two head bytes 171 and 205, a four-byte
 * little-endian length, a command byte, the payload and a one-byte checksum; the length counts
 * command, payload and checksum. Stray bytes and frames that fail a test are dropped one byte at a
 * time until the next head. Setting Closing stops intake and extraction.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace APP_Interface
{
    /// <summary>
    /// 封包切割器
    /// </summary>
    class packageBreaker
    {
        /// <summary>
        /// 端口标识
        /// </summary>
        private string port;

        /// <summary>
        /// 多个线程的客户端的端口
        /// </summary>
        public string Port
        {
            get
            {
                return port;
            }
        }

        /// <summary>
        /// 缓冲区
        /// </summary>
        private Queue<byte> queue_Byte_Input = new Queue<byte>();

        /// <summary>
        /// 丢弃的包
        /// </summary>
        public int miss_Times = 0;

        /// <summary>
        /// 上次处理时间
        /// </summary>
        public DateTime time_Last = DateTime.Now;

        /// <summary>
        /// 本次处理时间
        /// </summary>
        public DateTime time_Now = DateTime.Now;

        /// <summary>
        /// 包头标志字节数
        /// </summary>
        private int byte_Head = 2;
        /// <summary>
        /// 长度标志字节数
        /// </summary>
        private int byte_Len = 4;
        /// <summary>
        /// 包头长度（使用时赋值）
        /// </summary>
        private int pkgLen = 8;

        /// <summary>
        /// cut锁
        /// </summary>
        private bool cutting = false;

        /// <summary>
        /// 服务器关闭标志
        /// </summary>
        public bool Closing = false;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="port"></param>
        public packageBreaker(string port)
        {
            this.port = port;

            // 2 head bytes + 4 length bytes + command + checksum = 8, the smallest frame, which
            // has an empty payload.
            pkgLen = byte_Head + byte_Len + 2;
        }

        /// <summary>
        /// 开包结果输出委托
        /// </summary>
        /// <param name="port"></param>
        /// <param name="cmd"></param>
        /// <param name="data"></param>
        public delegate void dPkgOut(string port, byte cmd, byte[] data);

        /// <summary>
        /// 触发事件
        /// </summary>
        public event dPkgOut PkgOut;

        /// <summary>
        /// 缓存总长度（只读）
        /// </summary>
        public int bufLen
        {
            get
            {
                return queue_Byte_Input.Count;
            }
        }

        /// <summary>
        /// 把数据放入缓冲队列
        /// </summary>
        /// <param name="data"></param>
        public void dataInport(byte[] data)
        {
            // A null array is ignored and triggers no extraction.
            if (data == null)
            {
            }
            else
            {
                if (Closing)
                {
                    return;
                }

                try
                {
                    foreach (var item in data)
                    {
                        queue_Byte_Input.Enqueue(item);
                    }
                }
                catch
                {
                }


                // cut_Pkg runs synchronously on the caller's thread, so PkgOut handlers run inside
                // this dataInport call.
                if (queue_Byte_Input.Count >= pkgLen)
                {
                    Action s = () =>
                  {
                      cut_Pkg();
                  };


                    s();
                }
            }
        }


        /// <summary>
        /// 开包(临界段)
        /// </summary>
        private void cut_Pkg()
        {
            // If cut_Pkg is already running, for example when a PkgOut handler calls dataInport,
            // this call returns at once. The running loop then picks up the newly queued bytes.
            if (cutting)
            {

            }
            else
            {
                cutting = true;
                try
                {

                    while (queue_Byte_Input.Count >= pkgLen)
                    {
                        if (Closing)
                        {
                            queue_Byte_Input.Clear();
                            return;
                        }
                        //检查包头
                        if (searchHead() && queue_Byte_Input.Count >= pkgLen)
                        {
                            //取出2-5字节的4字节的长度标志位
                            byte byte2 = queue_Byte_Input.ElementAt(2);
                            byte byte3 = queue_Byte_Input.ElementAt(3);
                            byte byte4 = queue_Byte_Input.ElementAt(4);
                            byte byte5 = queue_Byte_Input.ElementAt(5);
                            //转换为长度值
                            long len = ((long)byte2 + (long)byte3 * 256L + (long)byte4 * 65536L + (long)byte5 * 16777216L);
                            //长度至少包含命令字节和校验字节，且总长度不能超出int范围
                            if (len < 2 || len > int.MaxValue - byte_Head - byte_Len)
                            {
                                //弃用
                                queue_Byte_Input.Dequeue();
                                continue;
                            }
                            int bodyLen = (int)len;
                            //检查长度
                            if (queue_Byte_Input.Count < bodyLen + byte_Head + byte_Len)//数据不完整
                            {
                                break;
                            }
                            else
                            {
                                //取校验和CheckSum
                                int check = 0;
                                // The checksum is the sum of every frame byte from the first head
                                // byte through the last payload byte, truncated to its low 8 bits
                                // and compared with the final byte. For sums 300 and 44, the byte
                                // matches, since 300 mod 256 = 44.
                                for (int i = 0; i < (bodyLen + byte_Head + byte_Len - 1); i++)
                                {
                                    check += queue_Byte_Input.ElementAt(i);
                                }
                                // On a mismatch only the first byte is dropped, so a real head
                                // that starts inside the bad frame can still be found.
                                if (!(queue_Byte_Input.ElementAt(bodyLen + byte_Head + byte_Len - 1) == (byte)check))//校验失败
                                {
                                    //弃用
                                    queue_Byte_Input.Dequeue();
                                }
                                else
                                {
                                    //开包
                                    queue_Byte_Input.Dequeue();
                                    queue_Byte_Input.Dequeue();
                                    queue_Byte_Input.Dequeue();
                                    queue_Byte_Input.Dequeue();
                                    queue_Byte_Input.Dequeue();
                                    queue_Byte_Input.Dequeue();

                                    // The six head and length bytes are gone by now. Next come the
                                    // command, bodyLen - 2 payload bytes, then the checksum byte,
                                    // which is dequeued and discarded.
                                    byte cmd = queue_Byte_Input.Dequeue();
                                    byte[] data = new byte[bodyLen - 2];
                                    for (int i = 0; i < data.Length; i++)
                                    {
                                        data[i] = queue_Byte_Input.Dequeue();
                                    }
                                    queue_Byte_Input.Dequeue();

                                    // The frame is removed from the queue even when there is no
                                    // subscriber or Closing is set; it is simply not delivered.
                                    if (PkgOut != null && (!Closing))
                                    {

                                        PkgOut(this.port, cmd, data);
                                    }
                                }

                            }//校验失败和成功

                        }
                        else//包头非法
                        {
                            break;
                        }


                    }

                }
                catch (Exception)
                {

                }
                finally
                {
                    // Clears the flag even after an exception, so later dataInport calls can
                    // extract frames again.
                    cutting = false;
                }
            }

        }

        /// <summary>
        /// 搜索头部匹配，删除头部不匹配数据
        /// </summary>
        private bool searchHead()
        {
            while (queue_Byte_Input.Count >= pkgLen)
            {
                // A frame must start with byte 171 followed by byte 205. Anything else in front is
                // discarded one byte at a time.
                if (queue_Byte_Input.ElementAt(0) == 171 && queue_Byte_Input.ElementAt(1) == 205)
                {
                    return true;
                }
                else
                {
                    queue_Byte_Input.Dequeue();
                }
            }
            return false;
        }
    }
}
