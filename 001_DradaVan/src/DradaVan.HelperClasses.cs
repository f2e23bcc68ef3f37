/*
 * Helper types for a device-control program. DES turns strings into hex-encoded DES ciphertext and
 * back. Instr_XModem is a timer-driven XModem receiver: it answers incoming packets and reports
 * results through events. packageBreaker buffers raw bytes from one port, finds frames that start
 * with two 239 bytes, checks each frame's byte-sum and raises PkgOut with the address, command and
 * payload. TestLogClass appends timestamped counts to a text file, and the Sample_MFMC types copy
 * one module's current readings into plain double properties, with missing values stored as zero.
 */
using System.Management;
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Threading;
using System.Collections;
using System.Globalization;
using System.Diagnostics.Contracts;
using System.Timers;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.IO;
using System.Diagnostics;
using System.Runtime.Remoting;

namespace DradaVan
{
    public partial class DradaVan
    {
        /// <summary>
        /// Callback signatures for values decoded from a module; nullable parameters let a handler
        /// receive null where a value is absent.
        /// </summary>
        public delegate void dReceive_Int32_BOOL_Int32_Int32(ModuleEnum mod, int num, bool? inited, int value1, int value2);
        public delegate void dReceive_Int32_Num(ModuleEnum mod, int num, int value);
        public delegate void dReceive_Int64(ModuleEnum mod, Int64 value);
        public delegate void dReceive_Language(LanguageEnum language);
        public delegate void dReceive_Mode(ModuleEnum mod, SwitchEnum value);
        public delegate void dReceive_Module(ModuleEnum mod, ModuleEnum? moduleID);
        public delegate void dReceive_NoParam(ModuleEnum mod);
        public delegate void dReceive_Num_Value(ModuleEnum mod, int num, double value);
        public delegate void dReceive_Optical_Damage_Test(bool? pulse_Multiple, uint? count, uint? PWM, uint? cycle);
        public delegate void dReceive_Queue(ModuleEnum mod, Queue<byte> data);
        public delegate void dReceive_Str(ModuleEnum mod, string value);
        public delegate void dReceive_Str_Num(ModuleEnum mod, int num, string value);
        public delegate void dReceive_TIME(ModuleEnum mod, DateTime? time);
        public delegate void dReceive_Type(ModuleEnum mod, TypeEnum? type);
        public delegate void dReceive_WBT(ModuleEnum mod, bool? isNormal, double? value);
    }
    /// <summary>
    /// Static DES helpers. One overload pair produces text, either hyphen-separated hex or
    /// continuous hex. Another overload set returns raw ciphertext bytes. Every method builds a new
    /// provider per call and uses the 8-byte key as the IV as well.
    /// </summary>
    public class DES
    {
        // 生成密钥
        public static byte[] GenerateKey()
        {
            // The provider creates a random key on construction, so each call returns fresh 8
            // bytes suitable for the 8-byte key checks below.
            var Des = (DESCryptoServiceProvider)System.Security.Cryptography.DES.Create();
            return Des.Key;
        }

        // 加密字符串，true=带-分隔的HEX
        public static string EncryptString(string strInput, byte[] key, bool showGap)
        {
            // Invalid arguments give null instead of throwing; an empty input is still encrypted
            // and yields one full padding block.
            if (strInput == null) { return null; }
            if (key == null) { return null; }
            if (key.Length != 8) { return null; }
            // For the same input and key, true gives text like "3F-A0-...", and false gives
            // "3FA0...", with the same bytes.
            if (showGap)
            {
                return EncryptString_Gap(strInput, key);
            }
            else
            {
                return EncryptString_NoGap(strInput, key);
            }
        }
        private static string EncryptString_Gap(string strInput, byte[] key)
        {
            // Encoding.Default makes the byte form depend on the machine's default code page, so
            // decryption has to run with the same default to get the text back.
            byte[] inputByteArray = Encoding.Default.GetBytes(strInput);
            var des = new DESCryptoServiceProvider();
            des.Key = key;
            // The key bytes also act as the IV, so DecryptString must set the same IV or the first
            // block will not match.
            des.IV = key;
            ICryptoTransform transform = des.CreateEncryptor();
            // With the provider's default padding, output is rounded up to whole 8-byte blocks: an
            // 8-byte input gives 16 bytes, hence 47 characters with gaps or 32 without.
            byte[] result = transform.TransformFinalBlock(inputByteArray, 0, inputByteArray.Length);
            // BitConverter.ToString writes two upper-case hex digits per byte joined by '-', which
            // is the exact format DecryptString_Gap splits on.
            return BitConverter.ToString(result);
        }
        private static string EncryptString_NoGap(string strInput, byte[] key)
        {
            byte[] inputByteArray = Encoding.Default.GetBytes(strInput);
            var des = new DESCryptoServiceProvider();
            des.Key = key;
            des.IV = key;
            var ms = new MemoryStream();
            var cs = new CryptoStream(ms, des.CreateEncryptor(), CryptoStreamMode.Write);
            cs.Write(inputByteArray, 0, inputByteArray.Length);
            cs.FlushFinalBlock();
            var ret = new StringBuilder();
            foreach (byte b in ms.ToArray())
            {
                // Two upper-case digits per byte with no separator; DecryptString_NoGap reads the
                // text back in 2-character steps.
                ret.AppendFormat("{0:X2}", b);
            }
            return ret.ToString();
        }

        public static string DecryptString(string strInput, byte[] key, bool showGap)
        {
            if (strInput == null) { return null; }
            // Unlike encryption, an empty string is rejected here because it cannot hold even one
            // cipher block.
            if (strInput.Length == 0) { return null; }
            if (key == null) { return null; }
            if (key.Length != 8) { return null; }
            if (showGap)
            {
                return DecryptString_Gap(strInput, key);
            }
            else
            {
                return DecryptString_NoGap(strInput, key);
            }
        }
        private static string DecryptString_Gap(string strInput, byte[] key)
        {
            // Each hyphen-separated token becomes one byte, so "3F-A0" gives two bytes.
            string[] sInput = strInput.Split("-".ToCharArray());
            byte[] data = new byte[sInput.Length];

            for (int i = 0; i < sInput.Length; i++)
            {
                // A token that is not hex makes byte.Parse throw here, before the try, so only
                // failures inside the cipher step are turned into null.
                data[i] = byte.Parse(sInput[i], NumberStyles.HexNumber);
            }
            var des = new DESCryptoServiceProvider();
            des.Key = key;
            des.IV = key;
            ICryptoTransform transform = des.CreateDecryptor();
            try
            {
                // A wrong key or corrupted data usually fails the padding check and lands in the
                // catch, which returns null.
                byte[] result = transform.TransformFinalBlock(data, 0, data.Length);
                return Encoding.Default.GetString(result);
            }
            catch (Exception ex)
            {
                return null;
            }
        }
        private static string DecryptString_NoGap(string strInput, byte[] key)
        {
            // The string is read in pairs; an odd trailing character is ignored, so "3FA0C"
            // decodes to two bytes.
            byte[] buffer = new byte[strInput.Length / 2];
            for (int i = 0; i < (strInput.Length / 2); i++)
            {
                // Convert.ToInt32 with base 16 throws on non-hex characters; this is not caught.
                int num2 = Convert.ToInt32(strInput.Substring(i * 2, 2), 16);
                buffer[i] = (byte)num2;
            }
            var des = new DESCryptoServiceProvider();
            des.Key = key;
            des.IV = key;
            var ms = new MemoryStream();
            var cs = new CryptoStream(ms, des.CreateDecryptor(), CryptoStreamMode.Write);
            cs.Write(buffer, 0, buffer.Length);
            try
            {
                // Padding is checked only when the final block is flushed, so a bad key or
                // truncated input surfaces here and becomes null.
                cs.FlushFinalBlock();
            }
            catch (Exception ex)
            {
                return null;
            }
            var ret = new StringBuilder();
            // The decrypted bytes are decoded with the same Encoding.Default used when encrypting.
            return Encoding.Default.GetString(ms.ToArray());
        }

        // 用keyStr做密匙加密字符串
        public static byte[] EncryptString(string strInput, string keyStr)
        {
            // The key string is taken as ASCII bytes, so it must be exactly 8 characters for DES;
            // any other length makes the key assignment in the byte[] overload throw.
            var bytesKey = Encoding.ASCII.GetBytes(keyStr);
            Type typeCipherMode = typeof(CipherMode);
            Type typePaddingMode = typeof(PaddingMode);

            var names = Enum.GetNames(typeCipherMode);
            foreach (var nameCipherMode in names)
            {
                var names_1 = Enum.GetNames(typePaddingMode);
                foreach (var namePaddingMode in names_1)
                {
                    try
                    {
                        var aaa = EncryptString(strInput,
                            bytesKey,
                            (CipherMode)Enum.Parse(typeof(CipherMode), nameCipherMode),
                            (PaddingMode)Enum.Parse(typeof(PaddingMode), namePaddingMode));
                    }
                    catch (Exception ex)
                    {
                    }
                }
            }

            // The returned ciphertext comes from the byte[] overload below, with its '#' padding
            // and default cipher settings.
            return EncryptString(strInput, bytesKey);
        }
        /// <summary>
        /// 加密变长字符串，数据长度小于8的在后面补#
        /// </summary>
        /// <param name="strInput"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static byte[] EncryptString(string strInput, byte[] key)
        {
            // Inputs shorter than 8 characters are filled with '#' to 8, e.g. "abc" becomes
            // "abc#####"; longer inputs are left as they are. A null input throws at .Length.
            if (strInput.Length < 8)
            {
                var lenEx = 8 - strInput.Length;
                for (int i = 0; i < lenEx; i++)
                {
                    strInput = strInput + "#";
                }
            }
            var inputByteArray = Encoding.Default.GetBytes(strInput);
            var des = new DESCryptoServiceProvider();
            var blockSize = des.BlockSize;
            var feedbackSize = des.FeedbackSize;
            var keySize = des.KeySize;
            var mode = des.Mode;
            var padding = des.Padding;
            var legalBlockSizes = des.LegalBlockSizes;
            var legalKeySizes = des.LegalKeySizes;

            // DES accepts only an 8-byte key; another length makes this assignment throw, and
            // there is no null or length check in this overload.
            des.Key = key;
            des.IV = key;
            var ms = new MemoryStream();
            var cs = new CryptoStream(ms, des.CreateEncryptor(), CryptoStreamMode.Write);

            cs.Write(inputByteArray, 0, inputByteArray.Length);
            // FlushFinalBlock writes the padded last block, so an 8-character input returns 16
            // ciphertext bytes.
            cs.FlushFinalBlock();
            var ret = ms.ToArray();

            return ret;
        }
        private static byte[] EncryptString(string strInput, byte[] key, CipherMode mode, PaddingMode pad)
        {
            byte[] inputByteArray = Encoding.Default.GetBytes(strInput);
            var des = new DESCryptoServiceProvider();
            // Mode and padding are set before the key and the encryptor are created, so the
            // encryptor uses these settings; some combinations throw, e.g. PaddingMode.None with
            // input that is not a multiple of 8 bytes.
            des.Mode = mode;
            des.Padding = pad;

            var blockSize = des.BlockSize;
            var feedbackSize = des.FeedbackSize;
            var keySize = des.KeySize;
            var legalBlockSizes = des.LegalBlockSizes;
            var legalKeySizes = des.LegalKeySizes;

            des.Key = key;
            des.IV = key;
            var ms = new MemoryStream();
            var cs = new CryptoStream(ms, des.CreateEncryptor(), CryptoStreamMode.Write);

            cs.Write(inputByteArray, 0, inputByteArray.Length);
            cs.FlushFinalBlock();
            var ret = ms.ToArray();

            return ret;
        }
    }

    /// <summary>
    /// XModem receiver. Start sends the opening byte, and Input judges each received packet and
    /// answers ACK, NAK or CAN through CallBack_Send. A one-second timer counts missed answers and
    /// either falls back from CRC16 to checksum mode or reports a lost connection.
    /// </summary>
    class Instr_XModem
    {
        public delegate void dSend(byte[] data);
        public delegate void dStatus();

        /// <summary>
        /// Restarted by every Send and stopped when a packet arrives, so it measures how long the
        /// peer has been silent since our last byte.
        /// </summary>
        System.Timers.Timer timer;
        public Instr_XModem()
        {
            timer = new System.Timers.Timer();
            // With a 1000 ms interval, three silent ticks take about three seconds.
            timer.Interval = 1000;
            timer.Elapsed += timer_Elapsed;

        }

        public event dSend CallBack_Send;
        public event dStatus CallBack_Connection_Miss;
        public event dStatus CallBack_Data_Error;

        /// <summary>
        /// The block number the last data block must carry; EOT is accepted only after lastPkgNo
        /// has reached it, so the owner sets it before starting.
        /// </summary>
        private byte maxPkgNo = 0;
        public byte MaxPkgNo
        {
            get { return maxPkgNo; }
            set { maxPkgNo = value; }
        }
        /// <summary>
        /// Starts at 0, so the first block accepted must carry number 1; it is never reset in this
        /// class.
        /// </summary>
        byte lastPkgNo = 0;
        byte missTimes = 0;
        /// <summary>
        /// Payload bytes per block, which fixes the expected packet length in Input.
        /// </summary>
        private byte dataLen = 32;
        /// <summary>
        /// Chooses both the opening byte sent by Start and the packet layout Input expects; the
        /// timer switches it when the peer stays silent.
        /// </summary>
        private CheckMode checkMode = CheckMode.CRC16;
        private bool in_Transmitting = false;   // 数据块传输中，丢包计数不能超过3次
        private void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Every tick counts one miss; Input resets the count whenever an SOH or EOT packet
            // arrives.
            missTimes++;
            if (!in_Transmitting)
            {
                switch (checkMode)
                {
                    case CheckMode.CRC16:
                        // After three silent ticks in CRC16 mode, e.g. 'C' sent at 0 s and ticks
                        // at 1, 2 and 3 s, the receiver switches to checksum mode and Start sends
                        // NAK instead.
                        if (missTimes >= 3)
                        {
                            missTimes = 0;
                            checkMode = CheckMode.CheckSum;
                            Start();
                        }
                        break;
                    case CheckMode.CheckSum:
                        if (missTimes >= 3)
                        {
                            missTimes = 0;
                            timer.Stop();
                            // Mode returns to CRC16 so that a later Start begins with 'C' again.
                            checkMode = CheckMode.CRC16;
                            if (CallBack_Connection_Miss != null)
                            {
                                CallBack_Connection_Miss();
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
            else
            {
                // During a block transfer, three misses end the session without changing mode.
                if (missTimes >= 3)
                {
                    missTimes = 0;
                    timer.Stop();
                    if (CallBack_Connection_Miss != null)
                    {
                        CallBack_Connection_Miss();
                    }
                }
            }
        }

        /// <summary>
        /// Sends 'C' to ask for CRC16 blocks or NAK to ask for checksum blocks, matching checkMode;
        /// the timer then waits for the first packet.
        /// </summary>
        public void Start()
        {
            byte[] A = new byte[] { 0x43 };     //'C'
            if (checkMode == CheckMode.CheckSum)
            {
                A = new byte[] { 0x15 };        //'NAK'
            }
            Send(A);
        }

        private void Retry()
        {
            byte[] A = new byte[] { 0x15 };     //'NAK'
            Send(A);
        }
        private void ACK()
        {
            byte[] A = new byte[] { 0x06 };     //'ACK'
            Send(A);
        }


        public void Stop()
        {
            byte[] A = new byte[] { 0x18 };     //'CAN'
            Send(A);
            timer.Stop();
        }

        /// <summary>
        /// Every outgoing byte starts the timer, so each reply begins a new wait for the peer.
        /// </summary>
        private void Send(byte[] data)
        {
            if (CallBack_Send != null)
            {
                CallBack_Send(data);
            }
            timer.Start();
        }

        public void Input(byte[] pkg)
        {
            if (pkg == null) { return; }
            // The first byte selects the packet type; only null is filtered above, so an empty
            // array throws here, and other leading bytes are ignored.
            switch ((Field)pkg[0])
            {
                case Field.SOH:
                    // Any SOH packet counts as a sign of life: the timer stops and the miss count
                    // is cleared before the packet is judged.
                    timer.Stop();
                    missTimes = 0;
                    // SOH, block number, its complement, 32 data bytes and a 2-byte CRC make 37
                    // bytes; checksum mode has a single check byte, so 36.
                    var len_0 = dataLen + 5;
                    if (checkMode == CheckMode.CheckSum)
                    {
                        len_0 = dataLen + 4;
                    }
                    if (pkg.Length == len_0)
                    {
                        // Passes only when pkg[2] is the bitwise complement of pkg[1], e.g. block
                        // 0x01 with 0xFE; a mismatch asks for the block again.
                        if (((byte)~pkg[1] ^ pkg[2]) == 0)
                        {
                            // Only the next block in sequence is checked and stored as lastPkgNo;
                            // e.g. after block 3, only block 4 is taken.
                            if (pkg[1] == ((lastPkgNo + 1)))
                            {

                                byte[] data = new byte[dataLen];

                                for (int i = 0; i < dataLen; i++)
                                {
                                    data[i] = pkg[i + 3];
                                }

                                if (checkMode == CheckMode.CheckSum)
                                {
                                    // The one-byte sum from ALG.Get_CheckSum over the 32 data
                                    // bytes is compared with the packet's last byte.
                                    byte checkSum = ALG.Get_CheckSum(data);
                                    if (checkSum == pkg[len_0 - 1])
                                    {
                                        lastPkgNo = pkg[1];
                                        ACK();
                                    }
                                    else
                                    {
                                        Retry();
                                    }
                                }
                                else
                                {
                                    byte crch = new byte();
                                    byte crcl = new byte();
                                    ALG.Get_CRC16(data, out crch, out crcl);
                                    // The CRC is taken as high byte then low byte, in the last two
                                    // positions of the packet.
                                    if (crch == pkg[len_0 - 2] && crcl == pkg[len_0 - 1])
                                    {
                                        lastPkgNo = pkg[1];
                                        ACK();
                                    }
                                    else
                                    {
                                        Retry();
                                    }
                                }
                            }
                            else if (pkg[1] == lastPkgNo)
                            {
                                ACK();
                            }
                            else
                            {
                                // Any other block number breaks the sequence; the transfer is
                                // cancelled with CAN and CallBack_Data_Error is raised.
                                Stop();
                                if (CallBack_Data_Error != null)
                                {
                                    CallBack_Data_Error();
                                }
                            }
                        }
                        else
                        {
                            Retry();
                        }
                    }
                    else
                    {
                        Retry();
                    }
                    break;
                case Field.EOT:
                    timer.Stop();
                    missTimes = 0;
                    // A valid EOT is a single byte; it ends the transfer only if the last block
                    // received is the expected final block.
                    if (pkg.Length == 1)
                    {
                        if (lastPkgNo == maxPkgNo)
                        {
                            ACK();
                            // ACK went through Send, which restarted the timer, so the timer is
                            // stopped again or the finished transfer would time out.
                            timer.Stop();
                        }
                        else
                        {
                            Stop();
                            if (CallBack_Data_Error != null)
                            {
                                CallBack_Data_Error();
                            }
                        }
                    }
                    else
                    {
                        Retry();
                    }
                    break;
                default:
                    break;
            }
        }

    }

    /// <summary>
    /// Frame splitter for one port's byte stream. A frame is two 239 bytes, a length byte n, an
    /// address, a command, n-3 payload bytes and a sum byte, n+3 bytes in all. Bytes come in
    /// through dataInport, which runs cut_Pkg; cut_Pkg uses searchHead to skip to a header, takes
    /// out every complete frame whose sum matches and raises PkgOut for each one.
    /// </summary>
    class packageBreaker //分包判断
    {
        public delegate void dPkgOut(string port, byte addr, byte cmd, byte[] data);
        public event dPkgOut PkgOut;

        /// <summary>
        /// Holds bytes that are not yet framed; complete frames are dequeued from the front, and a
        /// partial frame stays until its remaining bytes arrive.
        /// </summary>
        private Queue<byte> queue_Byte_Input = new Queue<byte>();//缓冲区队列
        public int bufLen
        {
            get { return queue_Byte_Input.Count; }
        }

        private string port;
        public string Port
        {
            get { return port; }
        }

        public int miss_Times = 0;
        public DateTime time_Last = DateTime.Now;
        public DateTime time_Now = DateTime.Now;

        /// <summary>
        /// The minimum buffered count before cutting is tried; it equals the smallest frame with a
        /// one-byte payload (n = 4), so a frame with an empty payload (n = 3, 6 bytes) waits until
        /// one more byte arrives.
        /// </summary>
        int pkgLen = 7;

        DateTime time_Run = DateTime.Now;
        private bool isOverMaxLen = false;
        /// <summary>
        /// Set while cut_Pkg is looping, so a nested call returns at once and leaves the bytes to
        /// the loop already running.
        /// </summary>
        private bool cutting = false;
        public bool Closing = false;
        /// <summary>
        /// Start of the current 5-minute counting window for ErrorByteSum; set when the first
        /// header is found.
        /// </summary>
        private DateTime? dt_Start_Cut = null;
        /// <summary>
        /// True until the first header is found, so the noise before the first frame is not counted
        /// as error bytes.
        /// </summary>
        private bool firstCut = true;
        public packageBreaker(string port)
        { this.port = port; }
        public void Clear()
        {
            queue_Byte_Input.Clear();
        }

        /// <summary>
        /// Appends a chunk from the port and, once enough bytes are buffered, cuts frames in the
        /// same call; null input and calls after Closing is set are ignored.
        /// </summary>
        public void dataInport(byte[] data)
        {
            if (data == null)
                return;
            if (Closing)
                return;

            // The 5000 limit is checked before appending, so one chunk can push the count past it;
            // while the buffer is at or above the limit, new chunks are dropped.
            if (queue_Byte_Input.Count < 5000)
            {
                try
                {
                    foreach (var dataByte in data)
                    {
                        queue_Byte_Input.Enqueue(dataByte);
                    }
                }
                catch 
                {
                }
            }
            else
            {
                if (!isOverMaxLen)
                {
                }
            }

            if (queue_Byte_Input.Count >= pkgLen)
            {
                Action action = () =>
                {
                    cut_Pkg();
                };
                action();
            }
        }
        private void cut_Pkg()
        {
            if (!cutting)
            {
                cutting = true;
                try
                {
                    #region 具体实现

                    // Each pass either removes a frame, drops one bad byte or stops, so the loop
                    // always ends; it stops early when the rest of a frame has not arrived yet.
                    while (queue_Byte_Input.Count >= pkgLen)
                    {//长度判断,保证后面的有序性
                        // Closing set during a pass discards everything buffered, including
                        // partial frames.
                        if (Closing)
                        {
                            queue_Byte_Input.Clear();
                            return;
                        }
                        if (searchHead())
                        {
                            if (queue_Byte_Input.Count >= pkgLen)
                            {
                                // Index 2 is the length byte n; the full frame, sum byte included,
                                // spans n+3 bytes.
                                UInt16 data_len = queue_Byte_Input.ElementAt<byte>(2);    //第2表示数组的下标，队列长度

                                #region 校验判断
                                // With n = 10, cutting waits for 13 buffered bytes; the header
                                // stays at the front for the next call.
                                if (queue_Byte_Input.Count < data_len + 3)
                                {
                                    break;
                                }

                                //求校验和
                                UInt16 sum = 0;
                                // Sums every frame byte except the last. Example: EF EF 04 01 02
                                // 05 sums to 490 (0x1EA), so the sum byte must be 0xEA. A 16-bit
                                // wrap leaves the low byte unchanged.
                                for (int i = 0; i < data_len + 3 - 1; i++)
                                {
                                    sum += queue_Byte_Input.ElementAt<byte>(i);
                                }

                                if (queue_Byte_Input.ElementAt<byte>(data_len + 3 - 1) == (sum & 0xff))
                                {
                                    //校验成功，取出一个数据包
                                    queue_Byte_Input.Dequeue();//包头
                                    queue_Byte_Input.Dequeue();//包头
                                    queue_Byte_Input.Dequeue();//包头
                                    byte addr = queue_Byte_Input.Dequeue();//设备地址
                                    byte cmd = queue_Byte_Input.Dequeue();//设备回复指令

                                    // The payload is the frame less the header, length, address,
                                    // command and sum bytes: n-3 bytes, e.g. one byte for n = 4.
                                    byte[] packet = new byte[data_len - 3];
                                    for (int i = 0; i < packet.Length; i++)
                                    {
                                        packet[i] = queue_Byte_Input.Dequeue();
                                    }
                                    //校验和是整个数据包进行计算的，最后把字节丢掉就可以了
                                    queue_Byte_Input.Dequeue();//RS232校验和1字节

                                    // Every frame is taken out of the buffer, but it is raised
                                    // only if a handler is attached and Closing has not been set
                                    // in the meantime.
                                    if (PkgOut != null && Closing == false)
                                    {
                                        PkgOut(port, addr, cmd, packet);
                                    }
                                }
                                else
                                {
                                    // On a sum mismatch only the first header byte is dropped, so
                                    // searchHead can resync on a later 239 pair, including one
                                    // inside the rejected bytes.
                                    queue_Byte_Input.Dequeue();
                                    if (!firstCut)
                                    {
                                        ErrorByteSum++;
                                    }
                                }
                                #endregion
                            }
                            else
                            {
                                break;
                            }

                        }
                        else
                        {
                            break;
                        }
                    }

                    #endregion
                }
                catch (Exception ex)
                {
                }
                finally
                {
                    // The flag is cleared even after an exception, so later calls can cut again.
                    cutting = false;
                }
            }
            else
            {
                var time_Now = DateTime.Now;
                var time_Span = time_Now - time_Run;
            }
        }

        /// <summary>
        /// Count of discarded bytes within a 5-minute window; each write after the window has
        /// passed zeroes the count, including the value just written, and starts a new window.
        /// </summary>
        private int ErrorByteSum
        {
            get { return errorbyteSum; }
            set
            {
                errorbyteSum = value;
                if (dt_Start_Cut != null)
                {
                    // The window is measured from dt_Start_Cut; before the first header,
                    // dt_Start_Cut is null and the count is never reset.
                    if ((DateTime.Now - (DateTime)dt_Start_Cut).TotalMinutes > 5)
                    {
                        dt_Start_Cut = DateTime.Now;
                        errorbyteSum = 0;
                    }
                }
            }
        }
        private int errorbyteSum = 0;
        /// <summary>
        /// 搜索起始字节
        /// </summary>
        /// <returns></returns>
        private bool searchHead()
        {
            // Writing the property to itself runs the setter, so an expired window is cleared even
            // when no byte is discarded.
            ErrorByteSum = ErrorByteSum;//强制调用set方法
            while (queue_Byte_Input.Count >= pkgLen)
            {
                // A header is two 239 bytes at the front; on the first one found, the error window
                // starts.
                if (queue_Byte_Input.ElementAt<byte>(0) == 239 && queue_Byte_Input.ElementAt<byte>(1) == 239)
                {
                    if (firstCut)
                    {
                        firstCut = false;
                        dt_Start_Cut = DateTime.Now;
                    }
                    return true;
                }
                // Bytes before a header are discarded one at a time and counted after the first
                // frame; the search stops with false when fewer than pkgLen bytes remain.
                queue_Byte_Input.Dequeue();
                if (!firstCut)
                {
                    ErrorByteSum++;
                }
            }

            return false;
        }
    }

    /// <summary>
    /// Keeps a tab-separated log file, Log/errorBytesCount.txt, of discarded-byte counts; the
    /// constructor makes sure the folder and file exist, and Save appends a line for each call.
    /// </summary>
    public class TestLogClass
    {
        #region log文件管理

        private string fileName;									//定义文件名字

        string strProcessName = Process.GetCurrentProcess().ProcessName;	//获取当前进程名，这里简单使用该方式  

        string folder_Log = "Log";

        public TestLogClass()
        {
            Init_Log();
        }
        private void Init_Log()
        {
            var dt = DateTime.Now;
            // The folder path is relative, so it resolves against the process's current working
            // directory.
            if (!System.IO.Directory.Exists(folder_Log))
                System.IO.Directory.CreateDirectory(folder_Log);
            fileName = folder_Log + "//errorBytesCount.txt";

            CheckFile();
        }
        private void CheckFile()
        {
            bool fileIsExisted = System.IO.File.Exists(fileName);
            if (fileIsExisted)
            {
                try
                {
                    // An existing file is only opened and closed to check that it can be read; a
                    // failure is rethrown from the constructor.
                    var ffs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                    ffs.Close();
                }
                catch (Exception ex)
                { throw ex; }
            }
            else
            {						//检查文件是够存在，不存在则创建
                // A new file gets a header row, time and error-byte count, before any data line.
                System.IO.File.Create(fileName).Close();
                var fnew = new System.IO.StreamWriter(fileName);
                fnew.WriteLine("时间" + "\t" + "错误字节数");
                fnew.Close();
            }
        }
        public void Save(int num)
        {		//定义一个保存方法

            try
            {
                // Opens in append mode for every call; a line looks like "14:05:09\t12", and I/O
                // failures are silently ignored.
                var fs = new System.IO.StreamWriter(fileName, true);	//定义创建文档流，开始保存文中标签内容
                fs.WriteLine(DateTime.Now.ToString("HH:mm:ss") + "\t" + num.ToString());									//录入数据
                fs.Close();															//关闭文档
            }
            catch (Exception ex)
            {						//抓取保存失败的异常
            }
        }
        #endregion log文件管理
    }

    /// <summary>
    ///  采集的数据类型
    /// </summary>
    public class Sample_MFMC
    {
        /// <summary>
        /// Snapshot of one module's readings taken from the DradaVan instance at construction;
        /// every property is a plain double, so null readings become 0.
        /// </summary>
        public DateTime SampleTime { get; set; }

        public Sample_MFMC(DradaVan solravio, DradaVan.ModuleEnum mod)
        {
            SampleTime = DateTime.Now;
            CopySample(solravio, mod);
        }
        public Sample_MFMC(DradaVan solravio, DradaVan.ModuleEnum mod, DateTime dt)
        {
            SampleTime = dt;
            CopySample(solravio, mod);
        }
        public void CopySample(DradaVan solravio, DradaVan.ModuleEnum mod)
        {
            // Null power readings become 0 through GetSampleValue; other values are cast to int
            // and then to double.
            this.Power_AD = GetSampleValue(solravio.dic_Module[mod].Power_AD == null ? (double?)null : (double)(int)solravio.dic_Module[mod].Power_AD);
            this.Power_W = GetSampleValue(solravio.dic_Module[mod].Power_W == null ? (double?)null : (double)(int)solravio.dic_Module[mod].Power_W);
            this.Temp_QBHT = GetSampleValue(solravio.dic_Module[mod].QBHT);
            this.Temp_MB_Temp = GetSampleValue(solravio.dic_Module[mod].MB_Temp);
            this.Temp_OMT = GetSampleValue(solravio.dic_Module[mod].OMT);
            this.Temp_OWBT = GetSampleValue(solravio.dic_Module[mod].OWBT);

            this.Temp_MB_CombinerT1 = GetSampleValue(solravio.dic_Module[mod].MB_CombinerT1);
            this.Temp_MB_CombinerT2 = GetSampleValue(solravio.dic_Module[mod].MB_CombinerT2);
            // The CPS temperature is taken from the module's CPST1 reading.
            this.Temp_MB_CPST = GetSampleValue(solravio.dic_Module[mod].CPST1);

            this.Humi_MB_Humi = GetSampleValue(solravio.dic_Module[mod].MB_Humi);
            this.Humi_OMH = GetSampleValue(solravio.dic_Module[mod].OMH);

            this.Volt_Bwd_PD = GetSampleValue(solravio.dic_Module[mod].Bwd_PD);

            // The PD0 to PD7 voltages are copied only for MCU versions that pass one of these two
            // checks; otherwise they keep their default value of 0.
            if (solravio.dic_Ver_MCU[mod].IsNewFormat() || solravio.Is_Version_Valid(solravio.dic_Ver_MCU[mod], 10, 1))
            {
                this.Volt_PD0 = GetSampleValue(solravio.dic_Module[mod].Fwd_PD);
                this.Volt_PD1 = GetSampleValue(solravio.dic_Module[mod].PDs_Volt[1]);
                this.Volt_PD2 = GetSampleValue(solravio.dic_Module[mod].PDs_Volt[2]);
                this.Volt_PD3 = GetSampleValue(solravio.dic_Module[mod].PDs_Volt[3]);
                this.Volt_PD4 = GetSampleValue(solravio.dic_Module[mod].PDs_Volt[4]);
                this.Volt_PD5 = GetSampleValue(solravio.dic_Module[mod].PDs_Volt[5]);
                this.Volt_PD6 = GetSampleValue(solravio.dic_Module[mod].PDs_Volt[6]);
                this.Volt_PD7 = GetSampleValue(solravio.dic_Module[mod].PDs_Volt[7]);
            }
        }

        /// <summary>
        /// A missing value becomes 0, so a real zero reading and an absent one look the same in a
        /// sample.
        /// </summary>
        private double GetSampleValue(double? value)
        {
            if (value == null)
            {
                return 0;
            }
            else
            {
                return (double)value;
            }
        }

        [Description("Power_AD:功率AD")]
        public double Power_AD
        {
            get;
            set;
        }

        [Description("Power_W:功率W")]
        public double Power_W
        {
            get;
            set;
        }

        [Description("QBH Temp:QBH温度")]
        public double Temp_QBHT
        {
            get;
            set;
        }

        [Description("EMT:电模块温度")]
        public double Temp_MB_Temp
        {
            get;
            set;
        }

        [Description("OMT:光模块温度")]
        public double Temp_OMT
        {
            get;
            set;
        }

        [Description("BC-Cooling Temp:水冷板温度")]
        public double Temp_OWBT
        {
            get;
            set;
        }


        [Description("BC-Temp:合束器温度")]
        public double Temp_MB_CombinerT1
        {
            get;
            set;
        }

        [Description("BC-Temp2:合束器温度2")]
        public double Temp_MB_CombinerT2
        {
            get;
            set;
        }

        [Description("CPS-Temp:剥模器温度")]
        public double Temp_MB_CPST
        {
            get;
            set;
        }

        [Description("EMH:电模块湿度")]
        public double Humi_MB_Humi
        {
            get;
            set;
        }

        [Description("OMH:光模块湿度")]
        public double Humi_OMH
        {
            get;
            set;
        }

        [Description("Reflected Volt:回光PD电压")]
        public double Volt_Bwd_PD
        {
            get;
            set;
        }

        [Description("Combiner Volt:合束器PD电压")]
        public double Volt_PD0
        {
            get;
            set;
        }

        [Description("PD1:PD1电压")]
        public double Volt_PD1
        {
            get;
            set;
        }

        [Description("PD2:PD2电压")]
        public double Volt_PD2
        {
            get;
            set;
        }

        [Description("PD3:PD3电压")]
        public double Volt_PD3
        {
            get;
            set;
        }

        [Description("PD4:PD4电压")]
        public double Volt_PD4
        {
            get;
            set;
        }

        [Description("PD5:PD5电压")]
        public double Volt_PD5
        {
            get;
            set;
        }

        [Description("PD6:PD6电压")]
        public double Volt_PD6
        {
            get;
            set;
        }

        [Description("PD7:PD7电压")]
        public double Volt_PD7
        {
            get;
            set;
        }
    }

    /// <summary>
    ///  采集的数据类型
    /// </summary>
    public class Sample_MFMC2
    {
        /// <summary>
        /// Smaller snapshot holding only the two humidity readings of a module, copied the same way
        /// with null stored as 0.
        /// </summary>
        public DateTime SampleTime { get; set; }

        public Sample_MFMC2(DradaVan solravio, DradaVan.ModuleEnum mod)
        {
            SampleTime = DateTime.Now;
            CopySample(solravio, mod);
        }

        public Sample_MFMC2(DradaVan solravio, DradaVan.ModuleEnum mod, DateTime dt)
        {
            SampleTime = dt;
            CopySample(solravio, mod);
        }

        public void CopySample(DradaVan solravio, DradaVan.ModuleEnum mod)
        {
            this.Humi_MB_Humi = GetSampleValue(solravio.dic_Module[mod].MB_Humi);
            this.Humi_OMH = GetSampleValue(solravio.dic_Module[mod].OMH);
        }

        private double GetSampleValue(double? value)
        {
            if (value == null)
            {
                return 0;
            }
            else
            {
                return (double)value;
            }
        }

        [Description("电模块湿度")]
        public double Humi_MB_Humi
        {
            get;
            set;
        }

        [Description("合束器湿度")]
        public double Humi_OMH
        {
            get;
            set;
        }
    }
}
