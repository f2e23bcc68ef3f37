/*
 * Builds CSV rows of sampled module data in the shared data_Buf and later writes the buffer to a
 * timestamped file. Recording_Sampled_Data appends six base fields from the module, then reads
 * extra values from the control's text boxes and labels on the UI thread through
 * Dispatcher.Invoke, and trims the buffer back to where the row began on any exception.
 * Save_Sampled_Data_Action picks the MFSC or MFMC writer by group and starts it asynchronously.
 * Each writer emits a header matching its row layout, then the buffered rows, then clears
 * data_Buf.
 */
using DradaVan;
using System;
using System.IO;
using System.Windows.Controls;

namespace RalriNia.UserCtrl
{
	public partial class MyMonitor_TestB : UserControl
	{
		public void Recording_Sampled_Data(DradaVan.ModuleEnum mod)
		{
			// Only userType 0 records; any other user type returns before the buffer is touched.
			if (MainWindow.userType != 0)
			{
				return;
			}
			// Marks where this row starts so a failed or dropped row can be cut off. For example,
			// with 500 buffered characters and a failure after 40 more, the length goes back to
			// 500.
			int rowStart = data_Buf.Length;
			try
			{
				if (FiberLaser == null || !FiberLaser.Connected)
				{
					return;
				}
				data_Buf.Append(DateTime.Now.ToString("yyyy/MM/dd") + ",");
				data_Buf.Append(DateTime.Now.ToString("HH:mm:ss") + ",");
				data_Buf.Append(mod + ",");
				data_Buf.Append(FiberLaser.dic_Module[mod].SN + ",");
				data_Buf.Append(FiberLaser.dic_Module[mod].Power_AD + ",");
				data_Buf.Append(FiberLaser.dic_Module[mod].Power_W + ",");
				if (FiberLaser.myGroup == DradaVan.GroupEnum.MFSC)
				{
					// Only FPGA modules of the TestB type get the extended fields here; other MFSC
					// modules end with just the six base fields.
					if (FiberLaser.IsFPGA(mod) && FiberLaser.dic_MFSC_3000W[mod] == DradaVan.MFSC_3000W_Type.TestB)
					{
						// Invoke runs the block synchronously on the UI thread, so the controls
						// can be read and every field lands before the row ending below.
						Dispatcher.Invoke(new Action(() =>
						{
							// P24 modules read 24 current boxes and others 12, the same choice the
							// MFSC header makes from Broadcast's P24 flag.
							if (FiberLaser.IsFPGA_P24(mod))
							{
								for (int i = 1; i <= 24; i++)
								{
									TextBox txt = grid_6000_IT.FindName("txt_6000_I" + i) as TextBox;
									// A missing named box makes txt null, and the exception is
									// swallowed by the outer catch, which removes the partial row.
									data_Buf.Append(txt.Text + ",");
								}
							}
							else
							{
								for (int i = 1; i <= 12; i++)
								{
									TextBox txt = grid_IT.FindName("txt_I" + i) as TextBox;
									data_Buf.Append(txt.Text + ",");
								}
							}
							data_Buf.Append(txt_V1.Text + "," + txt_V2.Text + "," + txt_V3.Text + "," + txt_V4.Text + ",");
							data_Buf.Append(txt_WaterFlow_Single.Text + ",");
							data_Buf.Append(txt_Red_Single.Text + ",");
							for (int i = 1; i <= 8; i++)
							{
								TextBox txt = grid_PD_Single.FindName("txt_PD" + i + "_Single") as TextBox;
								data_Buf.Append(txt.Text + ",");
							}
							// The twelve labels are appended in the order of the MFSC header's
							// names, from E-Mod Temp through CPS Temp2.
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
						}));
					}
				}
				else
				{
					// Broadcast rows are dropped entirely in non-MFSC groups, including the base
					// fields already appended.
					if (mod == DradaVan.ModuleEnum.Broadcast)
					{
						if (data_Buf.Length > rowStart) data_Buf.Length = rowStart;
						return;
					}
					// In non-MFSC groups only Master gets extended fields; other modules keep the
					// six base fields.
					if (mod == DradaVan.ModuleEnum.Master)
					{
						Dispatcher.Invoke(new Action(() =>
						{
							// Twelve current averages come first, then twelve temperature
							// averages, matching the MaxI and MaxT columns of the MFMC header.
							for (int i = 1; i <= 12; i++)
							{
								TextBox txt = grid_IT_Avg.FindName("txt_I" + i + "_Avg") as TextBox;
								data_Buf.Append(txt.Text + ",");
							}
							for (int i = 1; i <= 12; i++)
							{
								TextBox txt = grid_IT_Avg.FindName("txt_T" + i + "_Avg") as TextBox;
								data_Buf.Append(txt.Text + ",");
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
						}));
					}
				}
				// Ends the row; any exception above skips this, and the catch removes the partial
				// row.
				data_Buf.Append("\r\n");
			}
			catch (Exception)
			{
				if (data_Buf.Length > rowStart) data_Buf.Length = rowStart;
			}
		}

		/// <summary>
		/// A null FiberLaser goes to the MFSC writer, which only clears the buffer. Groups other
		/// than MFSC and MFMC write nothing and keep the buffer. BeginInvoke returns without
		/// waiting for the write.
		/// </summary>
		public void Save_Sampled_Data_Action()
		{
			if (FiberLaser == null || FiberLaser.myGroup == DradaVan.GroupEnum.MFSC)
			{
				Action save = new Action(Save_Sampled_Data_MFSC_FPGA);
				save.BeginInvoke(null, null);
			}
			else if (FiberLaser.myGroup == DradaVan.GroupEnum.MFMC)
			{
				Action save = new Action(Save_Sampled_Data_MFMC);
				save.BeginInvoke(null, null);
			}
		}

		/// <summary>
		/// Returns an empty string for a null label and passes "NaN" and "N/A" through unchanged.
		/// Any other content loses its ℃ and % signs, so "35.2℃" becomes "35.2".
		/// </summary>
		private string GetLabelValue(Label lb)
		{
			if (lb == null)
			{
				return "";
			}
			string value = lb.Content.ToString();
			if (value == "NaN" || value == "N/A")
			{
				return value;
			}
			return value.Replace("℃", "").Replace("%", "");
		}

		public void Save_Sampled_Data_MFSC_FPGA()
		{
			if (FiberLaser == null)
			{
				data_Buf.Clear();
				return;
			}
			// An empty buffer produces no file.
			if (data_Buf.Length <= 0)
			{
				return;
			}
			// The path is built level by level under a fixed root, then Sample, then one folder
			// per serial number.
			string folder = "C://Teldedor";
			if (!Directory.Exists(folder))
			{
				Directory.CreateDirectory(folder);
			}
			folder += "//G3-Series";
			if (!Directory.Exists(folder))
			{
				Directory.CreateDirectory(folder);
			}
			folder += "//Sample";
			if (!Directory.Exists(folder))
			{
				Directory.CreateDirectory(folder);
			}
			string sn = null;
			// The serial number comes from Broadcast for MFSC and from Master for MFMC. Any other
			// group leaves sn null and returns without writing, and the buffer is kept.
			if (FiberLaser.myGroup == DradaVan.GroupEnum.MFSC)
			{
				sn = FiberLaser.dic_Module[DradaVan.ModuleEnum.Broadcast].SN;
			}
			else if (FiberLaser.myGroup == DradaVan.GroupEnum.MFMC)
			{
				sn = FiberLaser.dic_Module[DradaVan.ModuleEnum.Master].SN;
			}
			if (sn == null)
			{
				return;
			}
			folder = folder + "//" + sn;
			if (!Directory.Exists(folder))
			{
				Directory.CreateDirectory(folder);
			}
			string fileName = folder + "//" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".csv";
			using (StreamWriter writer = new StreamWriter(fileName))
			{
				string header = "Date,Time,Mod,SN,Power_AD,Power_W,";
				// The header's current count follows Broadcast, the module the MFSC rows are sampled
				// from and whose SN names the folder.
				int currentCount = FiberLaser.IsFPGA_P24(DradaVan.ModuleEnum.Broadcast) ? 24 : 12;
				for (int i = 1; i <= currentCount; i++)
				{
					header += "I" + i + ",";
				}
				for (int i = 1; i <= 4; i++)
				{
					header += "V" + i + ",";
				}
				header += "WaterFlow,RedCurr,";
				for (int i = 1; i <= 8; i++)
				{
					header += "PD" + i + ",";
				}
				header += "E-Mod Temp,E-Mod Humi,O-Mod Temp,O-Mod Humi,E-Cooling Temp,O-Cooling Temp1,O-Cooling Temp2,QBH Temp,Pump Temp,Combiner Temp,CPS Temp1,CPS Temp2,";
				writer.WriteLine(header);
				// Each buffered row already ends in "\r\n", so the file ends with an extra empty
				// line.
				writer.WriteLine(data_Buf);
			}
			// The buffer is cleared only after the file is written. An exception while writing
			// leaves the rows buffered.
			data_Buf.Clear();
		}

		/// <summary>
		/// Same folder, serial number and file steps as the MFSC writer. Only the header differs,
		/// matching the Master row layout.
		/// </summary>
		public void Save_Sampled_Data_MFMC()
		{
			if (FiberLaser == null)
			{
				data_Buf.Clear();
				return;
			}
			if (data_Buf.Length <= 0)
			{
				return;
			}
			string folder = "C://Teldedor";
			if (!Directory.Exists(folder))
			{
				Directory.CreateDirectory(folder);
			}
			folder += "//G3-Series";
			if (!Directory.Exists(folder))
			{
				Directory.CreateDirectory(folder);
			}
			folder += "//Sample";
			if (!Directory.Exists(folder))
			{
				Directory.CreateDirectory(folder);
			}
			string sn = null;
			if (FiberLaser.myGroup == DradaVan.GroupEnum.MFSC)
			{
				sn = FiberLaser.dic_Module[DradaVan.ModuleEnum.Broadcast].SN;
			}
			else if (FiberLaser.myGroup == DradaVan.GroupEnum.MFMC)
			{
				sn = FiberLaser.dic_Module[DradaVan.ModuleEnum.Master].SN;
			}
			if (sn == null)
			{
				return;
			}
			folder = folder + "//" + sn;
			if (!Directory.Exists(folder))
			{
				Directory.CreateDirectory(folder);
			}
			string fileName = folder + "//" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".csv";
			using (StreamWriter writer = new StreamWriter(fileName))
			{
				string header = "Date,Time,Mod,SN,Power_AD,Power_W,";
				for (int i = 1; i <= 12; i++)
				{
					header += "MaxI(mod" + i + "),";
				}
				for (int i = 1; i <= 12; i++)
				{
					header += "MaxT(mod" + i + "),";
				}
				// Ten names follow: Back and WaterFlow from text boxes, then the eight labels in
				// the order Recording_Sampled_Data appends them.
				header += "BackVolt,WaterFlow,QBH Temp,E-Mod Temp, E-Mod Humi,Combiner Temp,Combiner Humi,Cooling Temp,Combiner T1,Combiner T2";
				writer.WriteLine(header);
				writer.WriteLine(data_Buf);
			}
			data_Buf.Clear();
		}
	}
}
