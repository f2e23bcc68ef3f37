/*
 * Wraps the wave-program serial commands: each method passes a read or write request, a CmmdEnum
 * and payload bytes to CombineCmd. Several writes clamp their route byte into 101..102, and the
 * program number into 0..31 (0..127 when bWaveNew is set), before building the payload. The reads
 * of parameters, power, signal and mode pause 90 ms after each request. Read_WaveProgram_Param
 * goes through every program number and requests only those missing from the selected module's
 * list_Wave. The power methods send CMD_LOCK_Mode, the mode methods CMD_Power_Ramp_Up_Time, and
 * the signal read CMD_Preset_Current.
 */
using System.Threading;

namespace DradaVan
{
    public partial class DradaVan
    {
        #region LP/NP Standard Serial Port Command

        //1.53. Wave Entry Operation

        /// <summary>
        /// 写波形程序保存 ，47
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="by"></param>
        /// <returns></returns>
        public void Write_MB_WaveProgram_Save(ModuleEnum mod, byte[] by)
        {
            // The payload is passed as given; there is no length check here, unlike
            // Write_MB_WaveProgram_Param.
            CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_MB_WaveProgram_Save, by);
        }

        /// <summary>
        /// 读波形程序编号，9
        /// </summary>
        /// <param name="mod"></param>
        /// <returns></returns>
        public void Read_MB_WaveProgram_No(ModuleEnum mod, byte[] byRote)
        {
            // byRote is sent as is, with no clamping of its route or number bytes.
            CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_MB_WaveProgram_No, byRote);
        }

        /// <summary>
        /// 写波形程序编号
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="route"></param>
        /// <param name="no"></param>
        public void Write_MB_WaveProgram_No(ModuleEnum mod, byte route, byte no)
        {
            byte min = (byte)0;
            // The upper bound is 31 unless bWaveNew is set, in which case it is 127. For example,
            // no = 50 is sent as 31 when bWaveNew is false and stays 50 when it is true.
            byte max = 31;
            if (bWaveNew) max = 127;
            if (no < min)
            {
                no = min;
            }
            else if (no > max)
            {
                no = max;
            }
            // The route is forced into 101..102. For example, route 0 becomes 101 and route 200
            // becomes 102.
            byte min_route = 101;
            byte max_route = 102;
            if (route < min_route)
            {
                route = min_route;
            }
            else if (route > max_route)
            {
                route = max_route;
            }
            // The payload is two bytes: the clamped route, then the clamped program number.
            CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_MB_WaveProgram_No, new byte[] { route, no });
        }

        /// <summary>
        /// 读指定波形程序参数
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="data"></param>
        public void Read_MB_WaveProgram_Param(ModuleEnum mod, byte[] data)
        {
            CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_MB_WaveProgram_Param, data);//丢包严重，多次删除延时
            // The 90 ms pause follows each request. Read_WaveProgram_Param calls this once per
            // missing program, so a scan of all 128 programs waits at least 128 × 90 = 11 520 ms,
            // and one of 32 programs at least 2 880 ms.
            Thread.Sleep(90);
        }

        /// <summary>
        /// 写参数设置
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="data"></param>
        public void Write_MB_WaveProgram_Param(ModuleEnum mod, byte[] data)
        {
            // Nothing is sent unless data is non-null and exactly 152 bytes long; any other input
            // returns silently.
            if (data != null)
            {
                if (data.Length == 152)
                {
                    CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_MB_WaveProgram_Param, data);
                }
            }
        }

        /// <summary>
        /// route is an offset that is added to 101, so route 0 sends 101 and route 1 sends 102. The
        /// cache that is checked belongs to selectedMod, while the requests are addressed to mod.
        /// </summary>
        public void Read_WaveProgram_Param(ModuleEnum mod, byte route)
        {
            ushort minwave = 0;
            ushort maxwave = 31;
            if (bWaveNew) maxwave = 127;
            for (ushort waveNo = minwave; waveNo <= maxwave; waveNo++)
            {
                bool bAdd = false;
                // When the selected module has no wave list yet, every program number in the range
                // is requested.
                if (dic_Module[(ModuleEnum)selectedMod].list_Wave == null)
                {
                    bAdd = true;
                }
                else
                {
                    // Find returns null when no cached WAVE has this waveNo, and only then is the
                    // program requested; programs already cached are skipped.
                    WAVE wv = dic_Module[(ModuleEnum)selectedMod].list_Wave.Find(wave => wave.waveNo == waveNo);
                    if (wv == null)
                    {
                        bAdd = true;
                    }
                }

                if (bAdd)
                {
                    // Each request is two bytes, route byte then program number, and each one
                    // incurs the 90 ms pause in Read_MB_WaveProgram_Param.
                    Read_MB_WaveProgram_Param(mod, new byte[] { (byte)(route + 101), (byte)waveNo });
                }
            }
        }

        /// <summary>
        /// 读波形程序开关状态
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="byData"></param>
        public void Read_MB_WaveProgram_Statue(ModuleEnum mod, byte[] byData)
        {
            // The stop and run writes below use this same command; the payload alone selects the
            // state.
            CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_MB_WaveProgram_Statue, byData);
        }

        /// <summary>
        /// 写波形程序停止
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="byData"></param>
        /// <returns></returns>
        public void Write_MB_WaveProgram_Stop(ModuleEnum mod, byte[] byData)
        {
            // Stop and run send the identical command, so the caller's byData is the only thing
            // that tells them apart. It is passed unchecked.
            CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_MB_WaveProgram_Statue, byData);
        }

        /// <summary>
        /// 写波形程序启动
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="byData"></param>
        /// <returns></returns>
        public void Write_MB_WaveProgram_Run(ModuleEnum mod, byte[] byData)
        {
            CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_MB_WaveProgram_Statue, byData);
        }

        /// <summary>
        /// 读波形功率
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="data"></param>
        public void Read_MB_WaveProgram_Power(ModuleEnum mod, byte[] data)
        {
            // The power read goes out as CMD_LOCK_Mode with the caller's data, followed by the
            // same 90 ms pause as the other reads.
            CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_LOCK_Mode, data);
            Thread.Sleep(90);
        }

        /// <summary>
        /// 写波形功率
        /// </summary>
        public void Write_MB_WaveProgram_Power(ModuleEnum mod, byte route, int Power)
        {
            // The route is clamped into 101..102 here as well.
            byte min_mod_num = 101;
            byte max_mod_num = 102;
            if (route < min_mod_num)
            {
                route = min_mod_num;
            }
            else if (route > max_mod_num)
            {
                route = max_mod_num;
            }
            byte[] ret = new byte[2];

            // Power is split into low byte then high byte. For example, 1000 = 0x03E8 gives 0xE8,
            // 0x03 and the payload {route, 0xE8, 0x03}. Bits above 16 are lost: 70000 is sent as
            // 0x1170 = 4464.
            ret[0] = (byte)(Power & 0xFF);//CMD value LSB
            ret[1] = (byte)(Power >> 8);//CMD value MSB
            CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_LOCK_Mode, new byte[] { route, ret[0], ret[1] });
        }

        /// <summary>
        /// 读取发光信号
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="data"></param>
        public void Read_Light_Emitting_Signal(ModuleEnum mod, byte[] data)
        {
            // The signal read is sent as CMD_Preset_Current, then pauses 90 ms.
            CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_Preset_Current, data);
            Thread.Sleep(90);
        }

        /// <summary>
        /// 写波形模式
        /// </summary>
        /// <param name="mod"></param>
        public void Write_MB_WaveProgram_Mode(ModuleEnum mod, byte[] mode)
        {
            byte min_route = 101;
            byte max_route = 102;
            // mode[0] is clamped in place, so the caller's array is changed. A null array throws
            // NullReferenceException and an empty one throws IndexOutOfRangeException.
            if (mode[0] < min_route)
            {
                mode[0] = min_route;
            }
            else if (mode[0] > max_route)
            {
                mode[0] = max_route;
            }
            // Bytes after mode[0] are sent unchanged under CMD_Power_Ramp_Up_Time.
            CombineCmd(mod, ReadWriteEnum.Write, CmmdEnum.CMD_Power_Ramp_Up_Time, mode);
        }

        /// <summary>
        /// 读波形模式
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="data"></param>
        public void Read_MB_WaveProgram_Mode(ModuleEnum mod, byte[] data)
        {
            // The mode read uses the same command as the mode write, with the caller's data, and
            // pauses 90 ms like the other reads.
            CombineCmd(mod, ReadWriteEnum.Read, CmmdEnum.CMD_Power_Ramp_Up_Time, data);
            Thread.Sleep(90);
        }




        #endregion LP/NP Standard Serial Port Command
    }
}
