/*
 * Fills the task result list view for a DPC2 instrument and filters stored task headers for
 * queries. SetTypicalGeneralData picks a layout by instrument type. Switch types pair low and high
 * contact points for each repeat. The flow integrator shows one totalizer error per repeat. Other
 * instruments, with a separate tapped dial gauge layout, split process points into cycles of
 * testCount rows. Each cycle gets a list view group keyed "GICycle" plus its one-based number, and
 * its rows are attached to that group. The query helpers read filter strings from
 * TaskQueryCommon.ConditionList, and they log and swallow exceptions, returning zero or an empty
 * list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;

using Selbera.Comm.Devices.DPC2;
using Selbera.Comm.Devices.APC2.Data.ApplicationData;
using Selbera.Comm.Devices.APC2.Task.Serialization;
using Selbera.Comm.Devices.APC2.Task.Serialization.Base;
using Selbera.Comm.Devices.APC2.Task.Serialization.Instruments;
using Selbera.Comm.Devices.APC2.Task.Types;
using InstrumentCategory = Selbera.Comm.Devices.DPC2.DPC2InstrumentCategory;

using torlaRia.Main.HelperClasses;

using MessageBox = System.Windows.MessageBox;
using torlaRia.Main.Resource;

namespace torlaRia.Main.Instrument
{
	public partial class DPC2Instrument : Form
	{
		#region 數據轉換並在Listview內根據數據種類進行介面展現

		/// <summary>
		/// 當錶類別為氣壓開關，溫度開關，溫度開關(反映管路測試)時，將數據轉換並在Listview展現
		/// </summary>
		/// <param name="instrument">泛用型或函數功能</param>
		/// <param name="resultInfo">任務相關資訊</param>
		private void SetTypicalGeneralData(DIInstrument instrument, DITResultInfo resultInfo)
		{
			// The three switch types share one layout, but each exposes SetActionType on its own
			// type, so each cast below is tried and whichever one succeeds supplies the value.
			if ((instrument is DIPressureSwitch) || (instrument is DITemperatureSwitch) || (instrument is DITemperatureSwitchWithSensor))
			{
				SwitchSetActionType setActionType = 0;

				DIPressureSwitch pressureSwitch = instrument as DIPressureSwitch;

				if (pressureSwitch != null)
				{
					setActionType = pressureSwitch.SetActionType;
				}

				DITemperatureSwitch temperatureSwitch = instrument as DITemperatureSwitch;

				if (temperatureSwitch != null)
				{
					setActionType = temperatureSwitch.SetActionType;
				}

				DITemperatureSwitchWithSensor temperatureSwitchWithSensor = instrument as DITemperatureSwitchWithSensor;

				if (temperatureSwitchWithSensor != null)
				{
					setActionType = temperatureSwitchWithSensor.SetActionType;
				}

				// Only the first contact point list is read. Its points are split by switch status
				// and ordered by RepeatIndex, so index i in each list lines up with repeat i.
				DITResultContactPointList[] resultDate = resultInfo.ResultData.ContactPointLists;

				ushort repeat = resultInfo.TestInfo.ProcessSetting.Repeats;

				List<DITResultContactPoint> resultLowSwStatus = resultDate[0].ResultPoints.Where(x => x.SwStatus == DISwitchStatus.Low)
														.OrderBy(x => x.RepeatIndex).ToList();
				List<DITResultContactPoint> resultHighSwStatus = resultDate[0].ResultPoints.Where(x => x.SwStatus == DISwitchStatus.High)
														 .OrderBy(x => x.RepeatIndex).ToList();

				// For ResetPoint the roles swap: the set value and second column come from
				// High-status points and the last column from Low-status points.
				if (setActionType == SwitchSetActionType.ResetPoint)
				{
					resultLowSwStatus = resultDate[0].ResultPoints.Where(x => x.SwStatus == DISwitchStatus.High)
														.OrderBy(x => x.RepeatIndex).ToList();
					resultHighSwStatus = resultDate[0].ResultPoints.Where(x => x.SwStatus == DISwitchStatus.Low)
															 .OrderBy(x => x.RepeatIndex).ToList();
				}

				// Both lists are indexed by repeat, so each must hold at least Repeats points;
				// with Repeats 3 and only two Low points, the third pass throws
				// ArgumentOutOfRangeException.
				for (int i = 0; i < repeat; i++)
				{
					lstTaskDataResult.Groups.Add(string.Format("GICycle{0}", i + 1), string.Format("{0} {1}", iResource.GetString("GICycle"), i + 1));

					// The columns are a fixed "01", then SetValue with four decimals, then the low
					// and high action values, each formatted with its own decimal count;
					// ActionValueDecimal 2 gives format "F2".
					string[] lvItemTemp = { string.Format("{0:00}", 1), resultLowSwStatus[i].SetValue.ToString("F4"), resultLowSwStatus[i].ActionValue.ToString(string.Format("F{0}", resultLowSwStatus[i].ActionValueDecimal)), resultHighSwStatus[i].ActionValue.ToString(string.Format("F{0}", resultHighSwStatus[i].ActionValueDecimal)) };
					ListViewItem lv = new ListViewItem(lvItemTemp, lstTaskDataResult.Groups[string.Format("GICycle{0}", i + 1)]);
					lstTaskDataResult.Items.Add(lv);
				}
			}
			else
			{
				DILimitSwitch limitSwitch = instrument as DILimitSwitch;

				if (limitSwitch != null)
				{
					DITResultContactPointList[] resultDate = resultInfo.ResultData.ContactPointLists;

					ushort repeat = resultInfo.TestInfo.ProcessSetting.Repeats;

					List<DITResultContactPoint> resultLowSwStatus = resultDate[0].ResultPoints.Where(x => x.SwStatus == DISwitchStatus.Low)
															.OrderBy(x => x.RepeatIndex).ToList();
					List<DITResultContactPoint> resultHighSwStatus = resultDate[0].ResultPoints.Where(x => x.SwStatus == DISwitchStatus.High)
															 .OrderBy(x => x.RepeatIndex).ToList();

					// This is the same low/high pairing and ResetPoint swap as the pressure and
					// temperature switches, with SetActionType read from the limit switch.
					if (limitSwitch.SetActionType == SwitchSetActionType.ResetPoint)
					{
						resultLowSwStatus = resultDate[0].ResultPoints.Where(x => x.SwStatus == DISwitchStatus.High)
															.OrderBy(x => x.RepeatIndex).ToList();
						resultHighSwStatus = resultDate[0].ResultPoints.Where(x => x.SwStatus == DISwitchStatus.Low)
																 .OrderBy(x => x.RepeatIndex).ToList();
					}

					for (int i = 0; i < repeat; i++)
					{
						lstTaskDataResult.Groups.Add(string.Format("GICycle{0}", i + 1), string.Format("{0} {1}", iResource.GetString("GICycle"), i + 1));

						string[] lvItemTemp = { string.Format("{0:00}", 1), resultLowSwStatus[i].SetValue.ToString("F4"), resultLowSwStatus[i].ActionValue.ToString(string.Format("F{0}", resultLowSwStatus[i].ActionValueDecimal)), resultHighSwStatus[i].ActionValue.ToString(string.Format("F{0}", resultHighSwStatus[i].ActionValueDecimal)) };
						ListViewItem lv = new ListViewItem(lvItemTemp, lstTaskDataResult.Groups[string.Format("GICycle{0}", i + 1)]);
						lstTaskDataResult.Items.Add(lv);
					}
				}
				else if (instrument is DIFlowIntegrator)
				{
					// Flow integrator results come from the process point list, one point per
					// repeat, indexed directly by i.
					DITResultProcessPointList resultDate = resultInfo.ResultData.ProcessPointList;

					ushort repeat = resultInfo.TestInfo.ProcessSetting.Repeats;

					for (int i = 0; i < repeat; i++)
					{
						lstTaskDataResult.Groups.Add(string.Format("GICycle{0}", i + 1), string.Format("{0} {1}", iResource.GetString("GICycle"), i + 1));
						var standard = new TValue(resultDate.ResultPoints[i].InputValue, resultDate.ResultPoints[i].SetValueDecimals);
						var result = new TValue(resultDate.ResultPoints[i].OutputValue, resultDate.ResultPoints[i].OutputValueDecimals);
						// The error uses the instrument's KParam and TotalFlow with the input
						// value as standard and the output value as result, each wrapped with its
						// own decimal count.
						var taskCalculate = InstrumentInstance.CalculateError_VolumeTotalizers((instrument as DIFlowIntegrator).KParam, (instrument as DIFlowIntegrator).TotalFlow, standard, result);

						// Unlike the switch rows, the first column numbers the repeat, so repeat 0
						// shows "01".
						string[] lvItemTemp = { string.Format("{0:00}", i + 1), standard.Value.ToString(string.Format("F{0}", resultDate.ResultPoints[i].SetValueDecimals)), result.Value.ToString(string.Format("F{0}", resultDate.ResultPoints[i].OutputValueDecimals)), taskCalculate.SetpointError.ToString("F4") };
						ListViewItem lv = new ListViewItem(lvItemTemp, lstTaskDataResult.Groups[string.Format("GICycle{0}", i + 1)]);
						lstTaskDataResult.Items.Add(lv);
					}
				}
				else if (instrument.Category == InstrumentCategory.DialGauge && resultInfo.TestInfo.ProcessSetting is DITDialGaugeProcessTestSettings && ((DITDialGaugeProcessTestSettings)resultInfo.TestInfo.ProcessSetting).TapEnable)
				{
					// This branch is reached only for dial gauges whose process settings are
					// DITDialGaugeProcessTestSettings with TapEnable set; these rows add the
					// second output value and tapped displacement columns.
					DITResultProcessPointList resultDate = resultInfo.ResultData.ProcessPointList;

					if (resultInfo.TestInfo == null || resultInfo.TestInfo.ProcessSetting == null)
					{
						return;
					}

					ushort repeat = resultInfo.TestInfo.ProcessSetting.Repeats;

					// testCount is the number of result points per cycle: the test point count in
					// Stroke mode, doubled otherwise, so 5 test points give 10 rows per cycle
					// outside Stroke mode.
					bool processMode = resultInfo.TestInfo.ProcessSetting.ProcessMode == DIStroke.Stroke;
					int testCount = resultInfo.TestInfo.ProcessSetting.TestPointList.Count;
					if (!processMode)
					{
						testCount = testCount * 2;
					}

					//循環次數
					for (int i = 0; i <= repeat; i++)
					{
						// Counts results left from cycle i onward. When a full cycle's worth
						// remains, show is testCount; otherwise it is the points left, and none
						// skips the rows for that cycle while its group header is still added.
						int show = (resultDate.ResultPoints.Count - i * testCount) / testCount > 0 ? testCount : (resultDate.ResultPoints.Count - i * testCount) % testCount;

						// The group is added before show is checked, so a cycle with no remaining
						// points still gets an empty header; the loop runs Repeats + 1 times.
						lstTaskDataResult.Groups.Add(string.Format("GICycle{0}", i + 1), string.Format("{0} {1}", iResource.GetString("GICycle"), i + 1));

						// A negative show, left when i * testCount passes the point count, fails
						// this check, and no rows are read for that cycle.
						if (show >= 1 && show <= testCount)
						{
							String[] lvItemTemp = null;

							// The upper bound is the end of cycle i's show points.
							for (int j = i * testCount; j < i * testCount + show; j++)
							{
								DITResultProcessPoint point = resultDate.ResultPoints[j];

								TValue standard = new TValue(point.InputProcessValue[0], point.InputValueDecimals);
								TValue result = new TValue(point.OutputProcessValue[0], point.OutputValueDecimals);

								ErrorResult error = InstrumentInstance.CalculateError(instrument, standard, result);
								// Tapped displacement is always shown with four decimals, while
								// the other columns use the point's own decimal counts.
								TValue tapValue = InstrumentInstance.GetTappedDisplacement(point);
								lvItemTemp = new String[]{	point.SetValue.ToString(string.Format("F{0}", point.SetValueDecimals)),point.InputProcessValue[0].ToString(string.Format("F{0}", point.InputValueDecimals)), 
																point.OutputProcessValue[0].ToString(string.Format("F{0}", point.OutputValueDecimals)),
																point.OutputSecondProcessValue[0].ToString(string.Format("F{0}", point.OutputValueDecimals)),
																tapValue.Value.ToString(string.Format("F4")),
																error.RealErrorTextWithoutUnit};

								ListViewItem lv = new ListViewItem(lvItemTemp, lstTaskDataResult.Groups[string.Format("GICycle{0}", i + 1)]);
								lstTaskDataResult.Items.Add(lv);
							}

						}
					}
				}
				else
				{
					// This general layout covers all remaining instruments and shows the set
					// value, standard, result and error text.
					DITResultProcessPointList resultDate = resultInfo.ResultData.ProcessPointList;

					if (resultInfo.TestInfo == null || resultInfo.TestInfo.ProcessSetting == null)
					{
						return;
					}

					ushort repeat = resultInfo.TestInfo.ProcessSetting.Repeats;

					bool processMode = resultInfo.TestInfo.ProcessSetting.ProcessMode == DIStroke.Stroke;
					// If TestPointList is empty, testCount stays 0, and the division used to
					// compute show throws DivideByZeroException.
					int testCount = resultInfo.TestInfo.ProcessSetting.TestPointList.Count;
					if (!processMode)
					{
						testCount = testCount * 2;
					}

					//循環次數
					for (int i = 0; i <= repeat; i++)
					{
						// With 10 points and testCount 4: i=0 gives 10/4=2, so show is 4; i=1
						// gives 6/4=1, so show is 4; i=2 gives 2/4=0, so show is 2%4=2; i=3 gives
						// -2/4=0 and -2%4=-2, so only the header is added.
						int show = (resultDate.ResultPoints.Count - i * testCount) / testCount > 0 ? testCount : (resultDate.ResultPoints.Count - i * testCount) % testCount;

						lstTaskDataResult.Groups.Add(string.Format("GICycle{0}", i + 1), string.Format("{0} {1}", iResource.GetString("GICycle"), i + 1));

						if (show >= 1 && show <= testCount)
						{
							String[] lvItemTemp = null;
							//實際結果 
							int j = 0;
							// k walks cycle i's slice of the flat ResultPoints list, from i *
							// testCount up to show points later.
							for (int k = i * testCount; k < i * testCount + show; k++)
							{
								DITResultProcessPoint point = resultDate.ResultPoints[k];

								TValue standard = new TValue(point.InputProcessValue[0], point.InputValueDecimals);
								TValue result = new TValue(point.OutputProcessValue[0], point.OutputValueDecimals);

								ErrorResult error = InstrumentInstance.CalculateError(instrument, standard, result);

								// Standard and result are written through TValue.ToString, unlike
								// the tapped layout, which formats the raw process values with
								// explicit decimal counts.
								lvItemTemp = new String[]{	point.SetValue.ToString(string.Format("F{0}", point.SetValueDecimals)),
																standard.ToString(), result.ToString(), error.RealErrorTextWithoutUnit};


								ListViewItem lv = new ListViewItem(lvItemTemp, lstTaskDataResult.Groups[string.Format("GICycle{0}", i + 1)]);
								lstTaskDataResult.Items.Add(lv);
								j++;
							}
						}
					}
				}
			}
		}
		#endregion

		/// <summary>
		/// 根據類別獲取查詢任務筆數
		/// </summary>
		private int GetFolderDirectTaskCount(DITGroup group)
		{
			Dictionary<Int32, String> condition = new Dictionary<int, string>();

			// Key 5 of the query condition carries the group ID as a string.
			condition.Add(5, group.ID.ToString());

			try
			{
				return InstrumentInstance.GetQueryTaskCount(condition);
			}
			catch (Exception ex)
			{
				LogWrapper.Exception(ex);
				// Any failure in the count query is logged and reported as zero tasks.
				return 0;
			}
		}

		#region
		
		/// <summary>
		/// 獲取查詢任務Header表
		/// </summary>
		private List<DITTaskHeader> GetQueryTaskHeader(List<DITTaskHeader> taskHeaderOfFolder)
		{
			try
			{
				// An empty input returns a new empty list rather than the caller's instance.
				if (taskHeaderOfFolder.Count > 0)
				{
					// Condition 1 holds "start,end" as two date strings; both bounds are inclusive
					// when compared with CreateTime.
					if (TaskQueryCommon.ConditionList.ContainsKey(1) && !string.IsNullOrEmpty(TaskQueryCommon.ConditionList[1]))
					{
						//任務創建時間篩選
						List<String> createTime = TaskQueryCommon.ConditionList[1].Split(',').ToList();
						taskHeaderOfFolder = taskHeaderOfFolder.FindAll(t => t.CreateTime.CompareTo(Convert.ToDateTime(createTime[0])) >= 0
							  && t.CreateTime.CompareTo(Convert.ToDateTime(createTime[1])) <= 0);
					}

					if (TaskQueryCommon.ConditionList.ContainsKey(2) && !string.IsNullOrEmpty(TaskQueryCommon.ConditionList[2]))
					{
						//最後修改時間篩選
						List<String> updateTime = TaskQueryCommon.ConditionList[2].Split(',').ToList();
						// Condition 2 applies the same inclusive range to UpdateTime; a string
						// without a comma makes updateTime[1] throw, and the catch turns that into
						// an empty result.
						taskHeaderOfFolder = taskHeaderOfFolder.FindAll(t => t.UpdateTime.CompareTo(Convert.ToDateTime(updateTime[0])) >= 0
																			&& t.UpdateTime.CompareTo(Convert.ToDateTime(updateTime[1])) <= 0);
					}

					if (TaskQueryCommon.ConditionList.ContainsKey(0) && !string.IsNullOrEmpty(TaskQueryCommon.ConditionList[0]))
					{
						//任務類別篩選
						List<Int32> instrumentCategoryType = TaskQueryCommon.ConditionList[0].Split(',').ToList().Select(t => Convert.ToInt32(t)).ToList();
						// Condition 0 is a comma-separated list of category numbers; a task is
						// kept when its Category, cast to Int32, is in that list.
						taskHeaderOfFolder = taskHeaderOfFolder.FindAll(t => instrumentCategoryType.Contains((Int32)t.Category));
					}

					if (TaskQueryCommon.ConditionList.ContainsKey(3) && !string.IsNullOrEmpty(TaskQueryCommon.ConditionList[3]))
					{
						//最近任務數量
						string count = TaskQueryCommon.ConditionList[3];
						// The count limit runs after every other filter, so it keeps the N newest
						// remaining matches by CreateTime; "3" keeps the three most recent.
						taskHeaderOfFolder = taskHeaderOfFolder.OrderByDescending(t => t.CreateTime).Take(Convert.ToInt32(count)).ToList();
					}
				}
				else
				{
					return new List<DITTaskHeader>();
				}
				return taskHeaderOfFolder;
			}
			catch (Exception ex)
			{
				// Parse or conversion errors in any condition are logged and yield an empty list,
				// not a partly filtered one.
				LogWrapper.Exception(ex);
				return new List<DITTaskHeader>();
			}
		}
		#endregion
	}
}
