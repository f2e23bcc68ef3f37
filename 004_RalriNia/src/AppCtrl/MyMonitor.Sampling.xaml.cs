/*
 * Builds comma-separated sample rows from the laser's module data and from values shown in this
 * monitor's text boxes and labels, and writes them to a timestamped CSV file.
 * Recording_Sampled_Data appends one row per call to the shared data_Buf. Save_Sampled_Data_Action
 * chooses the writer for the laser's group. Each writer writes a header, then the buffered rows,
 * then clears data_Buf. The header's column order must match the order in which the recorder
 * appends fields, so a change to one needs the same change in the other.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using RalriNia.UserCtrl;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using RalriNia.MyClass;
using static DradaVan.DradaVan;

namespace RalriNia.AppCtrl
{
    using DradaVan = global::DradaVan.DradaVan;

    /// <summary>
    /// MyMonitor.xaml 的交互逻辑
    /// </summary>
    public partial class MyMonitor : UserControl
    {
        /// <summary>
        /// Each row starts with six fields: date, time, module, SN, Power_AD and Power_W. The
        /// laser's group and the module decide which extra fields follow. Only a row that reaches
        /// the end gets its "\r\n".
        /// </summary>
        public void Recording_Sampled_Data(ModuleEnum mod)
        {
            // Users who are not Manufacturer record nothing, and data_Buf is left unchanged.
            if (MainWindow.userType != UserType.Manufacturer) return;
            // The row's start offset is kept so the catch block can cut the buffer back to it.
            int rowStart = data_Buf.Length;
            try
            {
                // With no laser, or one that is not connected, the method returns before appending
                // anything.
                if (FiberLaser == null) return;
                if (!FiberLaser.Connected) return;

                // The date and the time come from two separate reads of the clock.
                data_Buf.Append(DateTime.Now.ToString("yyyy/MM/dd") + ",");
                data_Buf.Append(DateTime.Now.ToString("HH:mm:ss") + ",");
                data_Buf.Append(mod + ",");
                // If dic_Module has no entry for mod, the indexer throws, and the catch removes
                // the fields already appended.
                data_Buf.Append(FiberLaser.dic_Module[mod].SN + ",");
                data_Buf.Append(FiberLaser.dic_Module[mod].Power_AD + ",");
                data_Buf.Append(FiberLaser.dic_Module[mod].Power_W + ",");

                // In this group, only FPGA modules of type MFSC_3000W_D get extra fields. Any
                // other module gets just the six common fields and the line break.
                if (FiberLaser.myGroup == GroupEnum.Mid_Power_中功率)
                {
                    if (FiberLaser.IsFPGA(mod))
                    {
                        if (FiberLaser.dic_MFSC_3000W[mod] == MFSC_3000W_Type.MFSC_3000W_D)
                        {
                            // Invoke runs the delegate on the UI thread, which owns the controls,
                            // and waits for it. Its fields are therefore in data_Buf before the
                            // line break is added. An exception inside it reaches the catch below.
                            this.Dispatcher.Invoke(() =>
                            {
                                if (FiberLaser.IsFPGA_P24(mod))
                                {
                                    for (int j = 1; j <= 24; j++)
                                    {
                                        // Builds the names txt_6000_I1 to txt_6000_I24. If a name
                                        // is not found, tb_I is null, and the Text read throws
                                        // into the catch.
                                        TextBox tb_I = grid_6000_IT.FindName("txt_6000_I" + j) as TextBox;
                                        data_Buf.Append(tb_I.Text + ",");
                                    }
                                }
                                else
                                {
                                    for (int j = 1; j <= 12; j++)
                                    {
                                        TextBox tb_I = grid_IT.FindName("txt_I" + j) as TextBox;
                                        data_Buf.Append(tb_I.Text + ",");
                                    }
                                }

                                // The four voltages fill the V1 to V4 columns in one append.
                                data_Buf.Append(txt_V1.Text + "," + txt_V2.Text + "," + txt_V3.Text + "," + txt_V4.Text + ",");

                                data_Buf.Append(txt_WaterFlow_Single.Text + ",");
                                data_Buf.Append(txt_Red_Single.Text + ",");

                                for (int j = 1; j <= 8; j++)
                                {
                                    // Builds the names txt_PD1_Single to txt_PD8_Single, which
                                    // fill the PD1 to PD8 columns.
                                    TextBox tb_I = grid_PD_Single.FindName("txt_PD" + j + "_Single") as TextBox;
                                    data_Buf.Append(tb_I.Text + ",");
                                }

                                // These twelve labels, in this order, fill the twelve temperature
                                // and humidity columns from "E-Mod Temp" to "CPS Temp2" in the
                                // header.
                                data_Buf.Append(GetLabelValue(lb_BoxT) + ",");
                                data_Buf.Append(GetLabelValue(lb_BoxH) + ",");
                                data_Buf.Append(GetLabelValue(lb_OMT_Single) + ",");
                                data_Buf.Append(GetLabelValue(lb_OMH_Single) + ",");
                                data_Buf.Append(GetLabelValue(lb_EWBT_Single) + ",");
                                data_Buf.Append(GetLabelValue(lb_WBT_First) + ",");
                                data_Buf.Append(GetLabelValue(lb_WBT_Second) + ",");
                                data_Buf.Append(GetLabelValue(lb_QBHT_Single) + ",");
                                data_Buf.Append(GetLabelValue(lb_PumpT_Second) + ",");
                                data_Buf.Append(GetLabelValue(lb_CombinerT_Single) + ",");
                                data_Buf.Append(GetLabelValue(lb_CPST1) + ",");
                                data_Buf.Append(GetLabelValue(lb_CPST2) + ",");
                            });
                        }
                    }
                }
                else
                {
                    // Outside the Mid_Power_中功率 group, the Max module adds nothing here and returns before
                    // the line break is appended.
                    if (mod == ModuleEnum.ALL) return;
                    // In the other groups, only MainCtrlBoard gets extra fields: 12 currents, 12
                    // temperatures, back voltage, water flow and 8 labels. With the six common
                    // fields that makes 40, the column count of the High_Power header.
                    if (mod == ModuleEnum.MainCtrlBoard)
                    {
                        this.Dispatcher.Invoke(() =>
                        {
                            for (int j = 1; j <= 12; j++)
                            {
                                // The averaged boxes txt_I1_Avg to txt_I12_Avg fill the columns
                                // headed MaxI(mod1) to MaxI(mod12).
                                TextBox tb_I = grid_IT_Avg.FindName("txt_I" + j + "_Avg") as TextBox;
                                data_Buf.Append(tb_I.Text + ",");
                            }
                            for (int j = 1; j <= 12; j++)
                            {
                                TextBox tb_T = grid_IT_Avg.FindName("txt_T" + j + "_Avg") as TextBox;
                                data_Buf.Append(tb_T.Text + ",");
                            }
                            data_Buf.Append(txt_Back.Text + ",");
                            data_Buf.Append(txt_WaterFlow.Text + ",");
                            data_Buf.Append(GetLabelValue(lb_QBHT) + ",");
                            data_Buf.Append(GetLabelValue(lb_MBT) + ",");
                            data_Buf.Append(GetLabelValue(lb_MBH) + ",");
                            data_Buf.Append(GetLabelValue(lb_CombinerT) + ",");
                            data_Buf.Append(GetLabelValue(lb_CombinerH) + ",");
                            data_Buf.Append(GetLabelValue(lb_CombinerWBT) + ",");
                            data_Buf.Append(GetLabelValue(lb_CombinerTemp1) + ",");
                            data_Buf.Append(GetLabelValue(lb_CombinerTemp2) + ",");
                        });
                    }
                }

                // Appended only when no early return or exception came first, so each complete row
                // ends with CRLF.
                data_Buf.Append("\r\n");
            }
            catch (Exception)
            {
                // A row cut short by an exception is removed, so the next row starts on its own line.
                if (data_Buf.Length > rowStart) data_Buf.Length = rowStart;
            }
        }

        /// <summary>
        /// 停止采样
        /// </summary>
        public void Save_Sampled_Data_Action()
        {
            // A group other than these two starts no save, and data_Buf keeps its rows.
            if (FiberLaser.myGroup == GroupEnum.Mid_Power_中功率)
            {
                // The save runs on a thread-pool thread, so the file I/O does not block the
                // caller. The method returns before the file is written.
                Task.Run(Save_Sampled_Data_MFSC_FPGA);
            }
            else if (FiberLaser.myGroup == GroupEnum.High_Power_高功率)
            {
                // The High_Power group uses the writer with the MainCtrlBoard column layout.
                Task.Run(Save_Sampled_Data_MFMC);
            }
        }

        /// <summary>
        /// 获取lb值
        /// </summary>
        /// <param name="lb"></param>
        /// <returns></returns>
        private string GetLabelValue(Label lb)
        {
            // A null label gives an empty field, so the row keeps its column count.
            if (lb != null)
            {
                string _v = lb.Content.ToString();
                // The placeholders "NaN" and "N/A" are written unchanged.
                if (_v == "NaN" || _v == "N/A")
                {
                    return _v;
                }
                // Unit signs are removed, so "36.5℃" becomes "36.5" and "45%" becomes "45".
                return _v.Replace("℃", "").Replace("%", "");
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// 保存CSV
        /// </summary>
        public void Save_Sampled_Data_MFSC_FPGA()
        {
            // Without a laser, the buffered rows are discarded and no file is written.
            if (FiberLaser == null)
            {
                data_Buf.Clear(); return;
            }

            // An empty buffer writes no file and creates no folders.
            if (data_Buf.Length > 0)
            {
                // Each level of the folder tree on drive C is created only if it is missing.
                string myPath = "C://Teldedor";
                if (!Directory.Exists(myPath)) Directory.CreateDirectory(myPath);
                myPath += "//G3-Series";
                if (!Directory.Exists(myPath)) Directory.CreateDirectory(myPath);
                myPath += "//Sample";
                if (!Directory.Exists(myPath)) Directory.CreateDirectory(myPath);

                // A group other than these two leaves sn null.
                string sn = null;
                if (FiberLaser.myGroup == GroupEnum.Mid_Power_中功率)
                {
                    // In the Mid_Power_中功率 group, the Max entry's SN serves as the laser's serial number
                    // and names the folder.
                    sn = FiberLaser.dic_Module[ModuleEnum.ALL].SN;
                }
                else if (FiberLaser.myGroup == GroupEnum.High_Power_高功率)
                {
                    sn = FiberLaser.dic_Module[ModuleEnum.MainCtrlBoard].SN;
                }

                // With no SN, nothing is written and data_Buf keeps its rows for a later save.
                if (sn != null)
                {

                    myPath += "//" + sn;
                    if (!Directory.Exists(myPath)) Directory.CreateDirectory(myPath);

                    // The file name is the current time to the second as 14 digits, and it goes in
                    // a folder named after the SN.
                    string csvFullPath = myPath + "//" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".csv";
                    // StreamWriter(path) creates the file, or overwrites one of the same name.
                    using (StreamWriter sw = new StreamWriter(csvFullPath))
                    {
                        {
                            string str = "Date,Time,Mod,SN,Power_AD,Power_W,";
                            if (FiberLaser.IsFPGA_P24(FiberLaser.selectedMod.Value))
                            {
                                for (int i = 1; i <= 24; i++)
                                {
                                    str += "I" + i + ",";
                                }
                            }
                            else
                            {
                                for (int i = 1; i <= 12; i++)
                                {
                                    str += "I" + i + ",";
                                }
                            }
                            for (int i = 1; i <= 4; i++)
                            {
                                str += "V" + i + ",";
                            }

                            str += "WaterFlow,RedCurr,";

                            for (int i = 1; i <= 8; i++)
                            {
                                str += "PD" + i + ",";
                            }

                            // The interpolation only inserts string literals, giving twelve fixed
                            // column names that each end with a comma.
                            str += $"{"E-Mod Temp"},{"E-Mod Humi"},{"O-Mod Temp"},{"O-Mod Humi"},{"E-Cooling Temp"},{"O-Cooling Temp1"},{"O-Cooling Temp2"},{"QBH Temp"},{"Pump Temp"},{"Combiner Temp"},{"CPS Temp1"},{"CPS Temp2"},";

                            sw.WriteLine(str);
                        }

                        // Writes the buffered rows. Because the last row already ends in CRLF,
                        // WriteLine leaves an empty last line.
                        sw.WriteLine(data_Buf);
                    }

                    // The buffer is cleared only after the file is closed, so a failed write keeps
                    // the rows.
                    data_Buf.Clear();
                }
            }
        }

        /// <summary>
        /// 保存CSV
        /// </summary>
        public void Save_Sampled_Data_MFMC()
        {
            // Makes the same checks as the Mid_Power writer. Only the header differs.
            if (FiberLaser == null)
            {
                data_Buf.Clear(); return;
            }

            if (data_Buf.Length > 0)
            {
                string myPath = "C://Teldedor";
                if (!Directory.Exists(myPath)) Directory.CreateDirectory(myPath);
                myPath += "//G3-Series";
                if (!Directory.Exists(myPath)) Directory.CreateDirectory(myPath);
                myPath += "//Sample";
                if (!Directory.Exists(myPath)) Directory.CreateDirectory(myPath);

                string sn = null;
                if (FiberLaser.myGroup == GroupEnum.Mid_Power_中功率)
                {
                    sn = FiberLaser.dic_Module[ModuleEnum.ALL].SN;
                }
                else if (FiberLaser.myGroup == GroupEnum.High_Power_高功率)
                {
                    sn = FiberLaser.dic_Module[ModuleEnum.MainCtrlBoard].SN;
                }

                if (sn != null)
                {
                    myPath += "//" + sn;
                    if (!Directory.Exists(myPath)) Directory.CreateDirectory(myPath);

                    string csvFullPath = myPath + "//" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".csv";
                    using (StreamWriter sw = new StreamWriter(csvFullPath))
                    {
                        {
                            // The header has 6 + 12 + 12 + 10 = 40 column names, matching the 40
                            // fields of a MainCtrlBoard row.
                            string str = "Date,Time,Mod,SN,Power_AD,Power_W,";
                            for (int i = 1; i <= 12; i++)
                            {
                                str += "MaxI(mod" + i + "),";
                            }
                            for (int i = 1; i <= 12; i++)
                            {
                                str += "MaxT(mod" + i + "),";
                            }
                            // This line has no trailing comma, unlike the Mid_Power_中功率 header, while each
                            // data row ends its last field with a comma.
                            str += "BackVolt,WaterFlow,QBH Temp,E-Mod Temp, E-Mod Humi,Combiner Temp,Combiner Humi,Cooling Temp,Combiner T1,Combiner T2";
                            sw.WriteLine(str);
                        }

                        // The whole buffer goes under the header. Rows from modules other than
                        // MainCtrlBoard have only their six common fields.
                        sw.WriteLine(data_Buf);
                    }

                    // Cleared after the file is closed, so the next save starts a new file with
                    // new rows.
                    data_Buf.Clear();
                }
            }
        }
    }
}
