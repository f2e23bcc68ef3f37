/*
 * Turns boolean alarm reports from the fiber-laser device into state changes, history records and
 * refreshed indicators on the monitor control. Every handler applies the same edge detection to a
 * nullable flag: the flags for the whole main board live in FiberLaser.mainBoard_AlarmTimes, and
 * per-module flags live in FiberLaser.alarmTimes[mod]. A null flag means nothing has been reported
 * yet. The first report is logged only if it is true, and after that a report is logged only when
 * it differs from the stored flag. Records go through SaveRecord_Alarm, SaveRecord_Warning or
 * log_CallBack, and most handlers then call a Refresh_Alarm_* method so the display matches the
 * stored flags.
 */
using System.Windows;
using System.Windows.Controls;
using DradaVan;

namespace RalriNia.UserCtrl
{
	/// <summary>
	/// MyMonitor_Test.xaml 的交互逻辑
	/// </summary>
	public partial class MyMonitor_Test : UserControl
	{
		/// <summary>
		/// Handles communication alarms for modules 模块1 to 模块12, each with its own
		/// Communication_ModN flag. Any other module value changes no state but still triggers the
		/// refresh. Example for one module: flag null, report false: false is stored silently.
		/// Report true: it differs, so it is logged and stored. Report true again: nothing happens.
		/// Report false: it is logged as the clearing of the alarm and stored.
		/// </summary>
		private void FiberLaser_CallBack_Alarm_Communication_Mod(DradaVan.ModuleEnum mod, bool value)
		{
			// The record text follows the interface language at the time of the call.
			// MainWindow.isEnglish picks English, otherwise the default text is kept.
			string log_str = "通讯异常";
			if (MainWindow.isEnglish)
			{
				log_str = "Communication exception";
			}
			// The twelve branches are identical apart from the flag they touch. A new module needs
			// both its own branch and its own Communication_Mod property.
			if (mod == DradaVan.ModuleEnum.模块1)
			{
				
				// On the first report, a false value is only remembered. Without this, every
				// module that starts healthy would log a spurious cleared alarm.
				if (!FiberLaser.mainBoard_AlarmTimes.Communication_Mod1.HasValue)
				{
					if (value)
					{
						SaveRecord_Alarm(mod, log_str, value);
					}
					// The value is stored whether it was logged or not, so the next report is
					// compared against it rather than against null.
					FiberLaser.mainBoard_AlarmTimes.Communication_Mod1 = value;
				}
				else
				{
					// Repeated identical reports are dropped here. The device can resend the same
					// state many times, and each one would otherwise add a duplicate record.
					if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod1.Value != value)
					{
						SaveRecord_Alarm(mod, log_str, value);
						FiberLaser.mainBoard_AlarmTimes.Communication_Mod1 = value;
					}
				}
			}
			else if (mod == DradaVan.ModuleEnum.模块2)
			{
				
				if (!FiberLaser.mainBoard_AlarmTimes.Communication_Mod2.HasValue)
				{
					if (value)
					{
						SaveRecord_Alarm(mod, log_str, value);
					}
					FiberLaser.mainBoard_AlarmTimes.Communication_Mod2 = value;
				}
				else
				{
					if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod2.Value != value)
					{
						SaveRecord_Alarm(mod, log_str, value);
						FiberLaser.mainBoard_AlarmTimes.Communication_Mod2 = value;
					}
				}
			}
			else if (mod == DradaVan.ModuleEnum.模块3)
			{
					if (!FiberLaser.mainBoard_AlarmTimes.Communication_Mod3.HasValue)
					{
						if (value)
						{
							SaveRecord_Alarm(mod, log_str, value);
						}
						FiberLaser.mainBoard_AlarmTimes.Communication_Mod3 = value;
					}
					else
					{
						if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod3.Value != value)
						{
							SaveRecord_Alarm(mod, log_str, value);
							FiberLaser.mainBoard_AlarmTimes.Communication_Mod3 = value;
						}
					}
			}
			else if (mod == DradaVan.ModuleEnum.模块4)
			{
				
				if (!FiberLaser.mainBoard_AlarmTimes.Communication_Mod4.HasValue)
				{
					if (value)
					{
						SaveRecord_Alarm(mod, log_str, value);
					}
					FiberLaser.mainBoard_AlarmTimes.Communication_Mod4 = value;
				}
				else
				{
					if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod4.Value != value)
					{
						SaveRecord_Alarm(mod, log_str, value);
						FiberLaser.mainBoard_AlarmTimes.Communication_Mod4 = value;
					}
				}
			}
			else if (mod == DradaVan.ModuleEnum.模块5)
			{
				
				if (!FiberLaser.mainBoard_AlarmTimes.Communication_Mod5.HasValue)
				{
					if (value)
					{
						SaveRecord_Alarm(mod, log_str, value);
					}
					FiberLaser.mainBoard_AlarmTimes.Communication_Mod5 = value;
				}
				else
				{
					if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod5.Value != value)
					{
						SaveRecord_Alarm(mod, log_str, value);
						FiberLaser.mainBoard_AlarmTimes.Communication_Mod5 = value;
					}
				}
			}
			else if (mod == DradaVan.ModuleEnum.模块6)
			{
				
				if (!FiberLaser.mainBoard_AlarmTimes.Communication_Mod6.HasValue)
				{
					if (value)
					{
						SaveRecord_Alarm(mod, log_str, value);
					}
					FiberLaser.mainBoard_AlarmTimes.Communication_Mod6 = value;
				}
				else
				{
					if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod6.Value != value)
					{
						SaveRecord_Alarm(mod, log_str, value);
						FiberLaser.mainBoard_AlarmTimes.Communication_Mod6 = value;
					}
				}
			}
			else if (mod == DradaVan.ModuleEnum.模块7)
			{
				
				if (!FiberLaser.mainBoard_AlarmTimes.Communication_Mod7.HasValue)
				{
					if (value)
					{
						SaveRecord_Alarm(mod, log_str, value);
					}
					FiberLaser.mainBoard_AlarmTimes.Communication_Mod7 = value;
				}
				else
				{
					if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod7.Value != value)
					{
						SaveRecord_Alarm(mod, log_str, value);
						FiberLaser.mainBoard_AlarmTimes.Communication_Mod7 = value;
					}
				}
			}
			else if (mod == DradaVan.ModuleEnum.模块8)
			{
				
				if (!FiberLaser.mainBoard_AlarmTimes.Communication_Mod8.HasValue)
				{
					if (value)
					{
						SaveRecord_Alarm(mod, log_str, value);
					}
					FiberLaser.mainBoard_AlarmTimes.Communication_Mod8 = value;
				}
				else
				{
					if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod8.Value != value)
					{
						SaveRecord_Alarm(mod, log_str, value);
						FiberLaser.mainBoard_AlarmTimes.Communication_Mod8 = value;
					}
				}
			}
			else if (mod == DradaVan.ModuleEnum.模块9)
			{
				
				if (!FiberLaser.mainBoard_AlarmTimes.Communication_Mod9.HasValue)
				{
					if (value)
					{
						SaveRecord_Alarm(mod, log_str, value);
					}
					FiberLaser.mainBoard_AlarmTimes.Communication_Mod9 = value;
				}
				else
				{
					if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod9.Value != value)
					{
						SaveRecord_Alarm(mod, log_str, value);
						FiberLaser.mainBoard_AlarmTimes.Communication_Mod9 = value;
					}
				}
			}
			else if (mod == DradaVan.ModuleEnum.模块10)
			{
				
				if (!FiberLaser.mainBoard_AlarmTimes.Communication_Mod10.HasValue)
				{
					if (value)
					{
						SaveRecord_Alarm(mod, log_str, value);
					}
					FiberLaser.mainBoard_AlarmTimes.Communication_Mod10 = value;
				}
				else
				{
					if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod10.Value != value)
					{
						SaveRecord_Alarm(mod, log_str, value);
						FiberLaser.mainBoard_AlarmTimes.Communication_Mod10 = value;
					}
				}
			}
			else if (mod == DradaVan.ModuleEnum.模块11)
			{
				
				if (!FiberLaser.mainBoard_AlarmTimes.Communication_Mod11.HasValue)
				{
					if (value)
					{
						SaveRecord_Alarm(mod, log_str, value);
					}
					FiberLaser.mainBoard_AlarmTimes.Communication_Mod11 = value;
				}
				else
				{
					if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod11.Value != value)
					{
						SaveRecord_Alarm(mod, log_str, value);
						FiberLaser.mainBoard_AlarmTimes.Communication_Mod11 = value;
					}
				}
			}
			else if (mod == DradaVan.ModuleEnum.模块12)
			{
				
				if (!FiberLaser.mainBoard_AlarmTimes.Communication_Mod12.HasValue)
				{
					if (value)
					{
						SaveRecord_Alarm(mod, log_str, value);
					}
					FiberLaser.mainBoard_AlarmTimes.Communication_Mod12 = value;
				}
				else
				{
					if (FiberLaser.mainBoard_AlarmTimes.Communication_Mod12.Value != value)
					{
						SaveRecord_Alarm(mod, log_str, value);
						FiberLaser.mainBoard_AlarmTimes.Communication_Mod12 = value;
					}
				}
			}
			// Runs after whichever branch was taken, including when no branch matched. It redraws
			// the communication indicator from the stored flags.
			Refresh_Alarm_Communication();
		}
		/// <summary>
		/// Same edge-detected logging as the communication handler, but for the Laser_Error_ModN
		/// flags. It covers only 模块1 to 模块7, so reports for higher modules change no state and only
		/// cause the refresh.
		/// </summary>
		private void FiberLaser_CallBack_Alarm_Laser_Error(DradaVan.ModuleEnum mod, bool value)
		{
			string log_str = "出光异常";
			if (MainWindow.isEnglish)
			{
				log_str = "Abnormal light emission";
			}
			// Each branch reads and writes only its own module's flag. Reports from different
			// modules therefore never suppress one another.
			if (mod == DradaVan.ModuleEnum.模块1)
			{
				
				if (!FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod1.HasValue)
				{
					if (value)
					{
						SaveRecord_Alarm(mod, log_str, value);
					}
					FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod1 = value;
				}
				else
				{
					if (FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod1.Value != value)
					{
						SaveRecord_Alarm(mod, log_str, value);
						FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod1 = value;
					}
				}
			}
			else if (mod == DradaVan.ModuleEnum.模块2)
			{
				
				if (!FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod2.HasValue)
				{
					if (value)
					{
						SaveRecord_Alarm(mod, log_str, value);
					}
					FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod2 = value;
				}
				else
				{
					if (FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod2.Value != value)
					{
						SaveRecord_Alarm(mod, log_str, value);
						FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod2 = value;
					}
				}
			}
			else if (mod == DradaVan.ModuleEnum.模块3)
			{
				
				if (!FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod3.HasValue)
				{
					if (value)
					{
						SaveRecord_Alarm(mod, log_str, value);
					}
					FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod3 = value;
				}
				else
				{
					if (FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod3.Value != value)
					{
						SaveRecord_Alarm(mod, log_str, value);
						FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod3 = value;
					}
				}
			}
			else if (mod == DradaVan.ModuleEnum.模块4)
			{
				
				if (!FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod4.HasValue)
				{
					if (value)
					{
						SaveRecord_Alarm(mod, log_str, value);
					}
					FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod4 = value;
				}
				else
				{
					if (FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod4.Value != value)
					{
						SaveRecord_Alarm(mod, log_str, value);
						FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod4 = value;
					}
				}
			}
			else if (mod == DradaVan.ModuleEnum.模块5)
			{
				
				if (!FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod5.HasValue)
				{
					if (value)
					{
						SaveRecord_Alarm(mod, log_str, value);
					}
					FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod5 = value;
				}
				else
				{
					if (FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod5.Value != value)
					{
						SaveRecord_Alarm(mod, log_str, value);
						FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod5 = value;
					}
				}
			}
			else if (mod == DradaVan.ModuleEnum.模块6)
			{
				
				if (!FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod6.HasValue)
				{
					if (value)
					{
						SaveRecord_Alarm(mod, log_str, value);
					}
					FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod6 = value;
				}
				else
				{
					if (FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod6.Value != value)
					{
						SaveRecord_Alarm(mod, log_str, value);
						FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod6 = value;
					}
				}
			}
			else if (mod == DradaVan.ModuleEnum.模块7)
			{
				
				if (!FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod7.HasValue)
				{
					if (value)
					{
						SaveRecord_Alarm(mod, log_str, value);
					}
					FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod7 = value;
				}
				else
				{
					if (FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod7.Value != value)
					{
						SaveRecord_Alarm(mod, log_str, value);
						FiberLaser.mainBoard_AlarmTimes.Laser_Error_Mod7 = value;
					}
				}
			}
			// Always called, even for unmatched modules, so the laser-error indicator is redrawn
			// from the current flags.
			Refresh_Alarm_LaserError();
		}
		/// <summary>
		/// Board-level combiner WBT alarm, accepted only for 粒子场; all other modules are ignored
		/// entirely. It sets the LED to red for alarm or green for clear, records through
		/// SaveRecord_Alarm with the LED itself as the source, and calls no refresh method.
		/// </summary>
		private void FiberLaser_CallBack_Alarm_Combiner_WBT(DradaVan.ModuleEnum mod, bool value)
		{
			if (mod == DradaVan.ModuleEnum.粒子场)
			{
				// Dispatcher.Invoke runs the LED change on the UI thread and waits for it to
				// finish. Because of that, the LED is updated before the flag comparison, and it
				// is set on every report, not only on changes.
				this.Dispatcher.Invoke(() => {
					if (value)
					{
						myLED_CombinerWBT.Red();
					}
					else
					{
						myLED_CombinerWBT.Green();
					}
				});
				// The LED shows every report, but only state changes reach the record. This is the
				// same null-then-compare rule used by the other handlers.
				if (!FiberLaser.mainBoard_AlarmTimes.Combiner_WBT.HasValue)
				{
					if (value)
					{
						SaveRecord_Alarm(mod, myLED_CombinerWBT, value);
					}
					FiberLaser.mainBoard_AlarmTimes.Combiner_WBT = value;
				}
				else
				{
					if (FiberLaser.mainBoard_AlarmTimes.Combiner_WBT.Value != value)
					{
						SaveRecord_Alarm(mod, myLED_CombinerWBT, value);
						FiberLaser.mainBoard_AlarmTimes.Combiner_WBT = value;
					}
				}
			}
		}
		/// <summary>
		/// Differs from the WBT handler in two ways: an active condition turns the LED orange, and
		/// it is recorded through SaveRecord_Warning rather than as an alarm. Like the WBT handler,
		/// it reacts only to 粒子场.
		/// </summary>
		private void FiberLaser_CallBack_Alarm_Combiner_OMH(DradaVan.ModuleEnum mod, bool value)
		{
			if (mod == DradaVan.ModuleEnum.粒子场)
			{
				this.Dispatcher.Invoke(() => {
					if (value)
					{
						myLED_CombinerH.Orange();
					}
					else
					{
						myLED_CombinerH.Green();
					}
				});
				if (!FiberLaser.mainBoard_AlarmTimes.Combiner_OMH.HasValue)
				{
					if (value)
					{
						SaveRecord_Warning(mod, myLED_CombinerH, value);
					}
					FiberLaser.mainBoard_AlarmTimes.Combiner_OMH = value;
				}
				else
				{
					if (FiberLaser.mainBoard_AlarmTimes.Combiner_OMH.Value != value)
					{
						SaveRecord_Warning(mod, myLED_CombinerH, value);
						FiberLaser.mainBoard_AlarmTimes.Combiner_OMH = value;
					}
				}
			}
		}
		/// <summary>
		/// Same warning-level pattern as the combiner H handler, applied to myLED_CombinerT and the
		/// Combiner_OMT flag.
		/// </summary>
		private void FiberLaser_CallBack_Alarm_Combiner_OMT(DradaVan.ModuleEnum mod, bool value)
		{
			if (mod == DradaVan.ModuleEnum.粒子场)
			{
				this.Dispatcher.Invoke(() => {
					if (value)
					{
						myLED_CombinerT.Orange();
					}
					else
					{
						myLED_CombinerT.Green();
					}
				});
				if (!FiberLaser.mainBoard_AlarmTimes.Combiner_OMT.HasValue)
				{
					if (value)
					{
						SaveRecord_Warning(mod, myLED_CombinerT, value);
					}
					FiberLaser.mainBoard_AlarmTimes.Combiner_OMT = value;
				}
				else
				{
					if (FiberLaser.mainBoard_AlarmTimes.Combiner_OMT.Value != value)
					{
						SaveRecord_Warning(mod, myLED_CombinerT, value);
						FiberLaser.mainBoard_AlarmTimes.Combiner_OMT = value;
					}
				}
			}
		}
		/// <summary>
		/// Same warning-level pattern, applied to myLED_MBT and the board-level MB_Temp flag. Only
		/// 粒子场 reports are accepted.
		/// </summary>
		private void FiberLaser_CallBack_Alarm_MB_Temp(DradaVan.ModuleEnum mod, bool value)
		{
			if (mod == DradaVan.ModuleEnum.粒子场)
			{
				this.Dispatcher.Invoke(() => {
					if (value)
					{
						myLED_MBT.Orange();
					}
					else
					{
						myLED_MBT.Green();
					}
				});
				if (!FiberLaser.mainBoard_AlarmTimes.MB_Temp.HasValue)
				{
					if (value)
					{
						SaveRecord_Warning(mod, myLED_MBT, value);
					}
					FiberLaser.mainBoard_AlarmTimes.MB_Temp = value;
				}
				else
				{
					if (FiberLaser.mainBoard_AlarmTimes.MB_Temp.Value != value)
					{
						SaveRecord_Warning(mod, myLED_MBT, value);
						FiberLaser.mainBoard_AlarmTimes.MB_Temp = value;
					}
				}
			}
		}
		/// <summary>
		/// Same warning-level pattern, applied to myLED_MBH and the MB_Humi flag. Only 粒子场 reports
		/// are accepted.
		/// </summary>
		private void FiberLaser_CallBack_Alarm_MB_Humi(DradaVan.ModuleEnum mod, bool value)
		{
			if (mod == DradaVan.ModuleEnum.粒子场)
			{
				this.Dispatcher.Invoke(() => {
					if (value)
					{
						myLED_MBH.Orange();
					}
					else
					{
						myLED_MBH.Green();
					}
				});
				if (!FiberLaser.mainBoard_AlarmTimes.MB_Humi.HasValue)
				{
					if (value)
					{
						SaveRecord_Warning(mod, myLED_MBH, value);
					}
					FiberLaser.mainBoard_AlarmTimes.MB_Humi = value;
				}
				else
				{
					if (FiberLaser.mainBoard_AlarmTimes.MB_Humi.Value != value)
					{
						SaveRecord_Warning(mod, myLED_MBH, value);
						FiberLaser.mainBoard_AlarmTimes.MB_Humi = value;
					}
				}
			}
		}
		/// <summary>
		/// The first of the per-module handlers. Unlike the board-level ones, it skips 粒子场 and
		/// keeps a separate flag for each module in FiberLaser.alarmTimes[mod]. The record uses
		/// myLED_CombinerT_Single as its source.
		/// </summary>
		private void FiberLaser_CallBack_Alarm_CouplerT(DradaVan.ModuleEnum mod, bool isOn)
		{
			if (mod != DradaVan.ModuleEnum.粒子场)
			{
				// Indexing alarmTimes by mod means the entry for this module must already exist
				// before reports arrive.
				if (!FiberLaser.alarmTimes[mod].CouplerT_3000A.HasValue)
				{
					if (isOn)
					{
						SaveRecord_Alarm(mod, myLED_CombinerT_Single, isOn);
					}
					FiberLaser.alarmTimes[mod].CouplerT_3000A = isOn;
				}
				else
				{
					if (FiberLaser.alarmTimes[mod].CouplerT_3000A.Value != isOn)
					{
						SaveRecord_Alarm(mod, myLED_CombinerT_Single, isOn);
						FiberLaser.alarmTimes[mod].CouplerT_3000A = isOn;
					}
				}
			}
			// Placed outside the module check, so a 粒子场 report still redraws the coupler indicator
			// even though it changes no flag.
			Refresh_Alarm_CouplerT();
		}
		/// <summary>
		/// Same per-module edge detection, applied to the WBT_Inlet_3000A flag and myLED_WBT_Inlet,
		/// followed by a refresh on every call.
		/// </summary>
		private void FiberLaser_CallBack_Alarm_WBT_Inlet(DradaVan.ModuleEnum mod, bool isOn)
		{
			if (mod != DradaVan.ModuleEnum.粒子场)
			{
				if (!FiberLaser.alarmTimes[mod].WBT_Inlet_3000A.HasValue)
				{
					if (isOn)
					{
						SaveRecord_Alarm(mod, myLED_WBT_Inlet, isOn);
					}
					FiberLaser.alarmTimes[mod].WBT_Inlet_3000A = isOn;
				}
				else
				{
					if (FiberLaser.alarmTimes[mod].WBT_Inlet_3000A.Value != isOn)
					{
						SaveRecord_Alarm(mod, myLED_WBT_Inlet, isOn);
						FiberLaser.alarmTimes[mod].WBT_Inlet_3000A = isOn;
					}
				}
			}
			Refresh_Alarm_WBT_Inlet();
		}
		/// <summary>
		/// Same per-module edge detection, applied to the WBT_Outlet_3000A flag and
		/// myLED_WBT_Outlet.
		/// </summary>
		private void FiberLaser_CallBack_Alarm_WBT_Outlet(DradaVan.ModuleEnum mod, bool isOn)
		{
			if (mod != DradaVan.ModuleEnum.粒子场)
			{
				if (!FiberLaser.alarmTimes[mod].WBT_Outlet_3000A.HasValue)
				{
					if (isOn)
					{
						SaveRecord_Alarm(mod, myLED_WBT_Outlet, isOn);
					}
					FiberLaser.alarmTimes[mod].WBT_Outlet_3000A = isOn;
				}
				else
				{
					if (FiberLaser.alarmTimes[mod].WBT_Outlet_3000A.Value != isOn)
					{
						SaveRecord_Alarm(mod, myLED_WBT_Outlet, isOn);
						FiberLaser.alarmTimes[mod].WBT_Outlet_3000A = isOn;
					}
				}
			}
			Refresh_Alarm_WBT_Outlet();
		}
		/// <summary>
		/// Same per-module edge detection, applied to the SeedWBT_Inlet_3000A flag and
		/// myLED_SeedWBT_Inlet.
		/// </summary>
		private void FiberLaser_CallBack_Alarm_SeedWBT_Inlet(DradaVan.ModuleEnum mod, bool isOn)
		{
			if (mod != DradaVan.ModuleEnum.粒子场)
			{
				if (!FiberLaser.alarmTimes[mod].SeedWBT_Inlet_3000A.HasValue)
				{
					if (isOn)
					{
						SaveRecord_Alarm(mod, myLED_SeedWBT_Inlet, isOn);
					}
					FiberLaser.alarmTimes[mod].SeedWBT_Inlet_3000A = isOn;
				}
				else
				{
					if (FiberLaser.alarmTimes[mod].SeedWBT_Inlet_3000A.Value != isOn)
					{
						SaveRecord_Alarm(mod, myLED_SeedWBT_Inlet, isOn);
						FiberLaser.alarmTimes[mod].SeedWBT_Inlet_3000A = isOn;
					}
				}
			}
			Refresh_Alarm_SeedWBT_Inlet();
		}
		/// <summary>
		/// Same per-module edge detection, applied to the SeedWBT_Outlet_3000A flag and
		/// myLED_SeedWBT_Outlet.
		/// </summary>
		private void FiberLaser_CallBack_Alarm_SeedWBT_Outlet(DradaVan.ModuleEnum mod, bool isOn)
		{
			if (mod != DradaVan.ModuleEnum.粒子场)
			{
				if (!FiberLaser.alarmTimes[mod].SeedWBT_Outlet_3000A.HasValue)
				{
					if (isOn)
					{
						SaveRecord_Alarm(mod, myLED_SeedWBT_Outlet, isOn);
					}
					FiberLaser.alarmTimes[mod].SeedWBT_Outlet_3000A = isOn;
				}
				else
				{
					if (FiberLaser.alarmTimes[mod].SeedWBT_Outlet_3000A.Value != isOn)
					{
						SaveRecord_Alarm(mod, myLED_SeedWBT_Outlet, isOn);
						FiberLaser.alarmTimes[mod].SeedWBT_Outlet_3000A = isOn;
					}
				}
			}
			Refresh_Alarm_SeedWBT_Outlet();
		}
		/// <summary>
		/// Per-module FPGA load alarm. It records a localized text instead of an LED, and shares
		/// its refresh method with the handshake handler below. Both FPGA conditions therefore feed
		/// one indicator.
		/// </summary>
		private void FiberLaser_CallBack_Alarm_FPGA_LoadFailed(DradaVan.ModuleEnum mod, bool isOn)
		{
			if (mod != DradaVan.ModuleEnum.粒子场)
			{
				if (!FiberLaser.alarmTimes[mod].FPGA_LoadFailed_3000B.HasValue)
				{
					if (isOn)
					{
						// The text is built only when a record is actually written, which is why
						// the same lines appear again in the change branch.
						string log_str = "FPGA加载";
						if (MainWindow.isEnglish)
						{
							log_str = "FPGA loading";
						}
						SaveRecord_Alarm(mod, log_str, isOn);
					}
					FiberLaser.alarmTimes[mod].FPGA_LoadFailed_3000B = isOn;
				}
				else
				{
					if (FiberLaser.alarmTimes[mod].FPGA_LoadFailed_3000B.Value != isOn)
					{
						string log_str = "FPGA加载";
						if (MainWindow.isEnglish)
						{
							log_str = "FPGA loading";
						}
						SaveRecord_Alarm(mod, log_str, isOn);
						FiberLaser.alarmTimes[mod].FPGA_LoadFailed_3000B = isOn;
					}
				}
			}
			Refresh_Alarm_FPGA_Load_or_HandShake();
		}
		/// <summary>
		/// Mirrors the FPGA load handler for the handshake flag, and calls the same combined
		/// refresh.
		/// </summary>
		private void FiberLaser_CallBack_Alarm_FPGA_HandShakeFailed(DradaVan.ModuleEnum mod, bool isOn)
		{
			if (mod != DradaVan.ModuleEnum.粒子场)
			{
				if (!FiberLaser.alarmTimes[mod].FPGA_HandShakeFailed_3000B.HasValue)
				{
					if (isOn)
					{
						string log_str = "FPGA握手";
						if (MainWindow.isEnglish)
						{
							log_str = "FPGA handshake";
						}
						SaveRecord_Alarm(mod, log_str, isOn);
					}
					FiberLaser.alarmTimes[mod].FPGA_HandShakeFailed_3000B = isOn;
				}
				else
				{
					if (FiberLaser.alarmTimes[mod].FPGA_HandShakeFailed_3000B.Value != isOn)
					{
						string log_str = "FPGA握手";
						if (MainWindow.isEnglish)
						{
							log_str = "FPGA handshake";
						}
						SaveRecord_Alarm(mod, log_str, isOn);
						FiberLaser.alarmTimes[mod].FPGA_HandShakeFailed_3000B = isOn;
					}
				}
			}
			Refresh_Alarm_FPGA_Load_or_HandShake();
		}
		/// <summary>
		/// Has an empty body, so any report routed here is discarded without changing state or
		/// display.
		/// </summary>
		private void FiberLaser_CallBack_Alarm_PD1(DradaVan.ModuleEnum mod, int num, bool isAlarm)
		{
			
		}
		/// <summary>
		/// Per-module photodiode alarms. num is 1-based: channel num maps to PD_3000B[num - 1]. The
		/// decision whether to log is made first, and the text is then built on the UI thread,
		/// because some channels take their label from an LED control.
		/// </summary>
		private void FiberLaser_CallBack_Alarm_PD(DradaVan.ModuleEnum mod, int num, bool isAlarm)
		{
			if (mod != DradaVan.ModuleEnum.粒子场)
			{
				// Records whether this report is a new state. The logging itself happens later,
				// inside the dispatcher call.
				bool is_write = false;
				// Same first-report rule as elsewhere. A channel whose first report is clear is
				// stored without producing a record.
				if (!FiberLaser.alarmTimes[mod].PD_3000B[num - 1].HasValue)
				{
					if (isAlarm)
					{
						is_write = true;
					}
					FiberLaser.alarmTimes[mod].PD_3000B[num - 1] = isAlarm;
				}
				else
				{
					// Only a change of state for this channel sets is_write. Flags of other
					// channels in the same array are untouched.
					if (FiberLaser.alarmTimes[mod].PD_3000B[num - 1].Value != isAlarm) 
					{
						is_write = true;
                        FiberLaser.alarmTimes[mod].PD_3000B[num - 1] = isAlarm;
					}
				}
				// When the state is unchanged, no text is built and nothing is logged. The refresh
				// calls at the end still run.
				if (is_write)
				{
					// Invoke is synchronous and runs on the UI thread, which the FindName lookup
					// below needs in order to reach the control.
					this.Dispatcher.Invoke(() =>
					{
						string str = "回光";
						if (MainWindow.isEnglish)
						{
							str = "Backlight";
						}
						string errorCode;
						// Channels 8, 5 and 6 carry fixed error descriptions. Example: num 6
						// yields the early-warning text, and below it is logged as a warning
						// rather than an alarm.
						if (num == 8)
						{
							errorCode = "超强回光报警";
							if (MainWindow.isEnglish)
							{
								errorCode = "Super-Intensity Backlight Alarm";
							}
						}
						else if (num == 5)
						{
							errorCode = "回光报警";
							if (MainWindow.isEnglish)
							{
								errorCode = "Backlight Alarm";
							}
						}
						else if (num == 6)
						{

							errorCode = "回光过强预警";
							if (MainWindow.isEnglish)
							{
								errorCode = "Early Warning of Backlight";
							}
						}
						else
						{
							// Every other channel uses the Text of the LED named "myLED_PD" + num
							// + "_Single" inside grid_PD_Single, with an empty error code. For
							// example, num 3 looks up myLED_PD3_Single.
							MyLED myLED = grid_PD_Single.FindName("myLED_PD" + num + "_Single") as MyLED;
							str = myLED.Text;
							errorCode = "";
						}
						if (isAlarm)
						{
							// If no log_CallBack is attached, the change is still stored in the
							// flag but leaves no record.
							if (log_CallBack != null)
							{
								// Channel 6 is the only warning-level channel. Its raise and clear
								// go out as Warning and Remove_Warning; every other channel uses
								// Alarm and Remove_Alarm.
								if (num == 6)
								{
									log_CallBack(mod, ExcelClass.logType.Warning, str, errorCode);
								}
								else
								{
									log_CallBack(mod, ExcelClass.logType.Alarm, str, errorCode);
								}
							}
						}
						else
						{
							if (log_CallBack != null)
							{
								if (num == 6)
								{
									log_CallBack(mod, ExcelClass.logType.Remove_Warning, str, errorCode);
								}
								else
								{
									log_CallBack(mod, ExcelClass.logType.Remove_Alarm, str, errorCode);
								}
							}
						}

					});
				}
			}
			// Called for every report, including 粒子场 reports and unchanged states. The
			// forward-light indicator is refreshed together with the channel's own indicator.
			Refresh_Alarm_PD(num);
			Refresh_Alarm_ForwardLight();
		}
		/// <summary>
		/// Tracks the per-module Power_DC_3000B flag, but writes no record in either branch. Only
		/// the flag and the over-voltage display change.
		/// </summary>
		private void FiberLaser_CallBack_Alarm_Power_DC(DradaVan.ModuleEnum mod, bool isOn)
		{
			if (mod != DradaVan.ModuleEnum.粒子场)
			{
				// A first report is stored as it is, and a later one is stored only when it
				// differs. Either way, the flag ends up holding the latest value.
				if (!FiberLaser.alarmTimes[mod].Power_DC_3000B.HasValue)
				{
					FiberLaser.alarmTimes[mod].Power_DC_3000B = isOn;
				}
				else
				{
					if (FiberLaser.alarmTimes[mod].Power_DC_3000B.Value != isOn)
					{   
						FiberLaser.alarmTimes[mod].Power_DC_3000B = isOn;
					}
				}
			}
			Refresh_Alarm_OverVoltage();
		}
		/// <summary>
		/// Records changes of the per-module DC1 supply flag using localized text, with the usual
		/// rule that a first report is logged only when it is true.
		/// </summary>
		private void FiberLaser_CallBack_Alarm_Power_DC1(DradaVan.ModuleEnum mod, bool isOn)
		{
			if (mod != DradaVan.ModuleEnum.粒子场)
			{
				string log_str = "主电源电压DC1";
				if (MainWindow.isEnglish)
				{
					log_str = "Main supply voltage DC1";
				}
				if (!FiberLaser.alarmTimes[mod].Power_DC1_3000B.HasValue)
				{
					if (isOn)
					{
						SaveRecord_Alarm(mod, log_str, isOn);
					}
					FiberLaser.alarmTimes[mod].Power_DC1_3000B = isOn;
				}
				else
				{
					if (FiberLaser.alarmTimes[mod].Power_DC1_3000B.Value != isOn)
					{
						SaveRecord_Alarm(mod, log_str, isOn);
						FiberLaser.alarmTimes[mod].Power_DC1_3000B = isOn;
					}
				}
				// Unlike the other per-module handlers, the refresh is inside the module check. A
				// 粒子场 report therefore leaves the single-module over-voltage display untouched.
				Refresh_Alarm_OverVoltage_Single();
			}
		}
	}
}
