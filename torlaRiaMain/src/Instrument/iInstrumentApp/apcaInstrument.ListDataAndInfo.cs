using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using torlaRia.Main.Resource;
using Selbera.Comm.Devices.APC2;
using Selbera.Comm.Devices.APC2.Data.ApplicationData;
using Selbera.Comm.Devices.APC2.Task.Serialization.Base;
using Selbera.Comm.Devices.APC2.Task.Serialization.Instruments;
using Selbera.Comm.Devices.APC2.Task.Types;
 

 

/* Used in the pressure switch */
 

namespace torlaRia.Main.Instrument.iInstrumentApp
{
	public partial class apcaInstrument : Form
	{
#region Sub function
 

		/// <summary>
		///  Set the necessary fields in pressure gauge switch calibration and submits it to the UI
		///  
		/// </summary>
		/// <param name="taskInfoHeader">The task information header</param>
		/// <param name="ResultInfo">The result information</param>
		private void SetPressureSwitchData(_811A.TaskInfoHeader taskInfoHeader, _811A.ResultInfo ResultInfo)
		{
			// 1.The result contact points is used to obtain the setting value
			List<DITResultContactPointList> resultContactPoints = ResultInfo.Result.ResultData.ContactPointLists.ToList();
 

			// 2. total row
			string[] subItems = null;
 

			// 3. Cycles
			//     Sets the total count of cycles
			ushort cycles = ResultInfo.Result.TestInfo.ProcessSetting.Repeats;
 

			// 4. Points are total count of points used
			bool isInter5 = ResultInfo.Result.TestInfo.ProcessSetting.ProcessMode == DIStroke.Inter5;
			int points = ResultInfo.Result.TestInfo.ProcessSetting.TestPointList.Count;
			if (!isInter5)
			{
				points = points * 2;
			}
 

			// The cast needs a DIPressureSwitch; any other instrument type gives null and the
			// member access throws.
			SwitchSetActionType switchType = (taskInfoHeader.Instrument as DIPressureSwitch).SetActionType;
			// 5.Circulation cycle
			for (int cycleIndex = 0; cycleIndex < cycles; cycleIndex++)
			{
				// 5.1. Add circulating ListViewGroup sets
				lstTaskDataResult.Groups.Add(string.Format("Cycle{0}", cycleIndex + 1), string.Format("{0} {1}", Resource.iResource.GetString("GICycle"), cycleIndex + 1));
				// 5.2.Get the Contact Point of the current cycle
				/*5.2.1.
				 * For the break, the contact slot = Close and the switch = break Contact point
				 * or slot Contact = Open and the switch = Short Contact point
				 * 
				 * */
				DITResultContactPoint closedSwPt = resultContactPoints[0].ResultPoints
					.Where(t => t.RepeatIndex == cycleIndex && t.SwStatus == (switchType == SwitchSetActionType.Break ? DISwitchStatus.Closed : DISwitchStatus.Opened)).FirstOrDefault();
				// 5.2.2.
				//			For breaks, the contact Groove = Opened and Switching = Short Contact point
				//			or Contact slot = Closed and the switch = break Contact point
				DITResultContactPoint OpenedSwPt = resultContactPoints[0].ResultPoints
					.Where(t => t.RepeatIndex == cycleIndex && t.SwStatus == (switchType == SwitchSetActionType.Break ? DISwitchStatus.Opened : DISwitchStatus.Closed)).FirstOrDefault();
 

				// 5.3.
				string closed = closedSwPt != null ? closedSwPt.ActionValue.ToString() : DEFAULT_STRING;
				// For a Break switch "closed" is the Closed status point and "opened" is the
				// Opened one. For the other action type the two statuses swap, so the columns
				// always show the same kind of point.
				string opened = OpenedSwPt != null ? OpenedSwPt.ActionValue.ToString() : DEFAULT_STRING;
				// 5.4. Gets the setpoint value
				string setPointValue = OpenedSwPt != null ? OpenedSwPt.SetValue.ToString() : DEFAULT_STRING;
 

				// Column order is empty, setpoint, cycle number, closed, opened. Cycle numbers are
				// zero-padded to two digits, for example 01.
				subItems = new[] { string.Empty, setPointValue, string.Format("{0:00}", cycleIndex + 1), closed, opened};
				// 5.5.Add Contact Slot Items
				ListViewItem viewItem = new ListViewItem(subItems, lstTaskDataResult.Groups[string.Format("Cycle{0}", cycleIndex + 1)]);
				// Only the first contact point list is read; each cycle gets one row in its own
				// group.
				lstTaskDataResult.Items.Add(viewItem);
			}
		}
 

		/// <summary>
		///  Set the values obtained in Contact digital pressure switch task
		/// </summary>
		/// <param name="taskInfoHeader">The task information header</param>
		/// <param name="ResultInfo">The result information</param>
		private void SetContactData(_811A.TaskInfoHeader taskInfoHeader, _811A.ResultInfo ResultInfo)
		{
			List<DITResultContactPointList> resultContactPoints = ResultInfo.Result.ResultData.ContactPointLists.ToList();
 

			// 1. Cycles
			// Sets the total count of Cycles
			ushort cycles = ResultInfo.Result.TestInfo.ProcessSetting.Repeats;
 

			// 2. Points
			// Sets the total count of points which is used at the time of test
			bool isInter5 = ResultInfo.Result.TestInfo.ProcessSetting.ProcessMode == DIStroke.Inter5;
			int points = ResultInfo.Result.TestInfo.ProcessSetting.TestPointList.Count;
			if (!isInter5)
			{
				points *= 2;
			}
 

			// 3. The error result for setpoint deviation
			ErrorResult maxCloseError = null;
			ErrorResult maxOpenError = null;
			// Rows are cycles and columns are contacts. This layout matches the display loop,
			// which reads [repeatIndex, contact].
			arrClosedResultPoint = new string[cycles, Math.Max(2, resultContactPoints.Count)];
			arrOpenResultPoint = new string[cycles, Math.Max(2, resultContactPoints.Count)];
 

			arrCloseError = new string[Math.Max(2, resultContactPoints.Count)];
			arrOpenError = new string[Math.Max(2, resultContactPoints.Count)];
			arrAbsoluteError = new string[Math.Max(2, resultContactPoints.Count)];
 

			// 3. Enter required information
			//    Inter5. The result contact point contains the points from some cycles. 
			//          So it does not know how many cycle has been used in the test
			//          In another case, the result contact point contains all points of the cycle
			for (int index = 0; index < resultContactPoints.Count; index++)
			{
				for (int repeatIndex = 0; repeatIndex < cycles; repeatIndex++)
				{
					DITResultContactPoint closedSwPt = resultContactPoints[index].ResultPoints
						.Where(t => t.RepeatIndex == repeatIndex && t.SwStatus == DISwitchStatus.Closed).FirstOrDefault();
					DITResultContactPoint OpenSwPt = resultContactPoints[index].ResultPoints
						.Where(t => t.RepeatIndex == repeatIndex && t.SwStatus == DISwitchStatus.Opened).FirstOrDefault();
 

					// A missing switching point in a cycle is shown as an empty cell, so gaps in
					// the data do not shift the columns.
					arrClosedResultPoint[repeatIndex, index] = closedSwPt != null ? closedSwPt.ActionValue.ToString() : string.Empty;
					arrOpenResultPoint[repeatIndex, index] = OpenSwPt != null ? OpenSwPt.ActionValue.ToString() : string.Empty;
				}
 

				TValue setpoint = GetSetpointValue(resultContactPoints[index]);
 

				maxOpenSetPointDiviation = GetMaxSetPointDiviation(resultContactPoints[index], setpoint, DISwitchStatus.Opened);
				maxCloseSetPointDiviation = GetMaxSetPointDiviation(resultContactPoints[index], setpoint, DISwitchStatus.Closed);
				// maxCloseError and maxOpenError are declared outside the loop and reset for each
				// contact, so a contact with no deviation shows an empty error.
				maxCloseError = null;
				maxOpenError = null;
				if (maxCloseSetPointDiviation != (string)null)
				{
					maxCloseError = TErrorCalculation.CalculateSetPointDiviationError(taskInfoHeader.Instrument, setpoint, maxCloseSetPointDiviation);
				}
				if (maxOpenSetPointDiviation != (string)null)
				{
					maxOpenError = TErrorCalculation.CalculateSetPointDiviationError(taskInfoHeader.Instrument, setpoint, maxOpenSetPointDiviation);
				}
				/*
				 * Calculates the setpoint Deviation errors
				 * 
				 * */
				arrCloseError[index] = maxCloseError != null ? maxCloseError.AbsoluteError.ToString() : string.Empty;
				arrOpenError[index] = maxOpenError != null ? maxOpenError.AbsoluteError.ToString() : string.Empty;
				/*
				 *  Calculates the Differential Gap 
				 * */
				if (maxOpenSetPointDiviation != (string)null && maxCloseSetPointDiviation != (string)null)
				{
					// The gap is computed only when both switching directions have a deviation;
					// otherwise arrAbsoluteError keeps a null entry for that contact.
					ErrorResult error = TErrorCalculation.CalculateDifferentialGapError(taskInfoHeader.Instrument, setpoint, GetMaxDifferentialGap(resultContactPoints[index]));
					arrAbsoluteError[index] = error.AbsoluteError.ToString();
				}
			}
 

			// 4.Display the result to Listview
			for (int repeatIndex = 0; repeatIndex < cycles; repeatIndex++)
			{
				// 4.1. Circulation cycle
				string[] subItems = new []{string.Empty, string.Format("{0}",repeatIndex + 1), arrClosedResultPoint[repeatIndex,0], arrOpenResultPoint[repeatIndex,0],
										arrClosedResultPoint[repeatIndex,1],arrOpenResultPoint[repeatIndex,1] };
				// Only the first two contact point lists (columns 0 and 1) are shown. The arrays
				// hold at least two columns, so a missing second list shows empty cells.
				ListViewItem viewItem = new ListViewItem(subItems, lstTaskDataContact.Groups[DEFAULT_STRING]);
				lstTaskDataContact.Items.Add(viewItem);
			}
			//  4.2.setpoint Deviation
			string[] subItems1 = new string[]{string.Empty, string.Format("{0}({1})",Resource.iResource.GetString("SetPointDeviation"),InputingUnit),arrCloseError[0],arrOpenError[0],
												arrCloseError[1],arrOpenError[1]};
			ListViewItem viewItem1 = new ListViewItem(subItems1, lstTaskDataContact.Groups[DEFAULT_STRING]);
			lstTaskDataContact.Items.Add(viewItem1);
			// 4.3.Differential Gap
			if (maxOpenSetPointDiviation != (string)null && maxCloseSetPointDiviation != (string)null)
			{
				// The gap value is repeated in the closed and opened columns of each contact
				// because there is one gap per contact.
				string[] subItems2 = new string[]{string.Empty, string.Format("{0}({1})",Resource.iResource.GetString("DifferentialGap"),InputingUnit),arrAbsoluteError[0],arrAbsoluteError[0],
												arrAbsoluteError[1],arrAbsoluteError[1]};
				ListViewItem viewItem2 = new ListViewItem(subItems2, lstTaskDataContact.Groups[DEFAULT_STRING]);
				lstTaskDataContact.Items.Add(viewItem2);
			}
		}
 

		/// <summary>
		///  Creates the task details of pressure switch like the following
		///			1.Create the header structure
		///			2.Create a corresponding set of data
		/// </summary>
		/// <param name="taskInfoHeader">The task information header</param>
		/// <param name="ResultInfo">The result information</param>
		private Dictionary<string, string[]> GetTypicalDataInfo(_811A.TaskInfoHeader taskInfoHeader, _811A.ResultInfo ResultInfo)
		{

			Dictionary<string, string[]> dicPressure = new Dictionary<string, string[]>();
			string outputUnitName = taskInfoHeader.Instrument.OutputRange.Unit.Name;
			string inputUnitName = taskInfoHeader.Instrument.InputRange.Unit.Name;
			// The error column takes its unit from the first tolerance entry, so Errors must not
			// be empty.
			string inputUnitName1 = taskInfoHeader.Instrument.TError.Errors[0].Tolerace.ToleranceUnit.Name;

			string[] digital;
			string[] measuring;
			string[] dimsHeader = new[] { string.Format("{0} ({1})",  Resource.iResource.GetString("SetPoint") ,inputUnitName),string.Format("{0} ({1})", Resource.iResource.GetString("Input") ,inputUnitName),
										string.Format("{0} ({1})",Resource.iResource.GetString("Output") ,outputUnitName),string.Format("{0} ({1})", Resource.iResource.GetString("Error") ,inputUnitName1)};
			dicPressure.Add("header", dimsHeader);

			// 1.The result contact points is used to obtain the setting value
			DITResultProcessPointList processPointList = ResultInfo.Result.ResultData.ProcessPointList;
			// 2.The test point and the intentimeter begin to set the error of the point
			int setpoint = ResultInfo.Result.TestInfo.ProcessSetting.TestPointList.Count * (ResultInfo.Result.TestInfo.ProcessSetting.ProcessMode == DIStroke.Inter5 ? 1 : 2);

			// 3.Circulation number of points
			int cycles = processPointList.ResultPoints.Count / setpoint;
         
			for(int cycleIndex = 0; cycleIndex <cycles;cycleIndex ++)
			{				
				// For a cycle contains a test point of the total number of
				int buildcount = ((processPointList.ResultPoints.Count - cycleIndex * setpoint) / setpoint) > 0 ? setpoint :(cycles + 1 - cycleIndex * setpoint) % setpoint;
            
              if (buildcount >=1 && buildcount <= setpoint)
              {
					// Rows come from the flat result list: cycle k starts at k * setpoint and the
					// last cycle runs to the end of the list. For example, 23 points with 5 set
					// points in Inter5 mode give cycles = 4 and ranges 0-4, 5-9, 10-14 and 15-22,
					// so the last cycle also takes the 3 leftover points.
					for (int index = cycleIndex * setpoint; index < (cycleIndex == cycles - 1 ? processPointList.ResultPoints.Count : (cycleIndex + 1) * setpoint); index++)
					{
						DITResultProcessPoint ndt = processPointList.ResultPoints[index] as DITResultProcessPoint;
 
						ErrorResult errorResult = TErrorCalculation.GetErrorResult(ndt, taskInfoHeader.Instrument);
 

						// 4.	Set a single point information
						if (ndt.ReadingCount > 1 && ndt.InputProcessValue != null && ndt.OutputProcessValue != null)
						{
							digital = new string[] { string.Empty, ndt.SetValue.ToString(), ndt.InputValue.ToString(), ndt.OutputValue.ToString(), errorResult.RealErrorTextWithoutUnit};
							// Keys must stay unique; Dictionary.Add throws on a duplicate
							// cycle/index pair.
							dicPressure.Add(string.Format("point{0}-{1}", cycleIndex, index), digital);
							for (int count_index = 1; count_index < ndt.ReadingCount; count_index++)
							{
								string inputprocessvalue = count_index < ndt.InputProcessValue.Count() ? ndt.InputProcessValue[count_index].ToString() : string.Empty;
								string outputprocessvalue = count_index < ndt.OutputProcessValue.Count() ? ndt.OutputProcessValue[count_index].ToString() : string.Empty;
								measuring = new string[] { string.Empty, string.Empty, inputprocessvalue, outputprocessvalue, string.Empty };
								dicPressure.Add(string.Format("items{0}-{1}-{2}", cycleIndex, index, count_index), measuring);
							}
						}
						// 5.	Set a single point information does not contain intratime survey
						else
						{
							digital = new string[] { string.Empty, ndt.SetValue.ToString(), ndt.InputValue.ToString(), ndt.OutputValue.ToString(),errorResult.RealErrorTextWithoutUnit };
							dicPressure.Add(string.Format("point{0}-{1}", cycleIndex, index), digital);
			 
						}
             
					}
              }
			}
			return dicPressure;
		}
 

        /// <summary>
		///  According to the incoming structure, display the pressure switch the task side resulting in data
		/// </summary>
		/// <param name="taskInfoHeader">The task information header</param>
		/// <param name="ResultInfo">The result information</param>
		private Dictionary<string, string[]> SetPressureResultInfo(_811A.TaskInfoHeader taskInfoHeader, _811A.ResultInfo ResultInfo)
		{
			string outputUnitName = taskInfoHeader.Instrument.OutputRange.Unit.Name;
			string inputUnitName = taskInfoHeader.Instrument.InputRange.Unit.Name;
			string inputUnitName1 = taskInfoHeader.Instrument.TError.Errors[0].Tolerace.ToleranceUnit.Name;
 

			// 1.The result contact points is used to obtain the setting value
			DITResultProcessPointList processPointList = ResultInfo.Result.ResultData.ProcessPointList;

			// Cycle 
			//  Sets the total count of cycles
			ushort cycles = ResultInfo.Result.TestInfo.ProcessSetting.Repeats;

			// Points
			// Sets the total count of points that is used at the time of testing
			bool isInter5 = ResultInfo.Result.TestInfo.ProcessSetting.ProcessMode == DIStroke.Inter5;
			int points = ResultInfo.Result.TestInfo.ProcessSetting.TestPointList.Count;
			if (!isInter5)
			{
				points *= 2;
			}
			// The dictionary holds the "header" entry plus one entry per point and per extra
			// reading. The rows below are looked up from it by the key formats
			// "point{cycle}-{index}" and "items{cycle}-{index}-{reading}".
			Dictionary<string, string[]> dicPressure = GetTypicalDataInfo(taskInfoHeader, ResultInfo);
 

			string[] dimsHeader = dicPressure.Where(t => t.Key == "header").FirstOrDefault().Value;
 

			// Clear removes columns as well as items, so the headers are added again on each call.
			lstTaskDataResult.Clear();
			// 1.Set the column header
			lstTaskDataResult.Columns.Add(string.Empty, 30, HorizontalAlignment.Center);
			lstTaskDataResult.Columns.Add(string.Format("{0}  ({1})", Resource.iResource.GetString("SetPoint"), inputUnitName), 100, HorizontalAlignment.Center);
			lstTaskDataResult.Columns.Add(string.Format("{0}  ({1})", Resource.iResource.GetString("Input"), inputUnitName), 150, HorizontalAlignment.Center);
			lstTaskDataResult.Columns.Add(string.Format("{0}  ({1})", Resource.iResource.GetString("Output"), outputUnitName), 150, HorizontalAlignment.Center);
			lstTaskDataResult.Columns.Add(string.Format("{0}  ({1})", Resource.iResource.GetString("Error"), inputUnitName1), 150, HorizontalAlignment.Center);



			//2.Circulation cycle
			int cycles1 = 0;
			for(int	cycleIndex = 0;cycleIndex < cycles;cycleIndex++)
			{
				// cycles1 is always cycleIndex + 1 inside the loop body; the index bound below
				// depends on it.
				cycles1 ++;
				// For a cycle contains a test point of the total number of
				int buildcount = ((processPointList.ResultPoints.Count - cycleIndex * points) / points) > 0 ? points :(cycles + 1 - cycleIndex * points) % points;
				
				/*  It is used for grouping data */
				lstTaskDataResult.Groups.Add(string.Format("Cycle{0}", cycleIndex + 1), string.Format("{0} {1}", Resource.iResource.GetString("GICycle"), cycleIndex + 1));
 

				// In order to prevent the singularity, wrote a build group condition
				//cycleIndex 1 of 15，index：a. 15  b.30
				//cycleIndex_2 of 30， index: a.15  b.15 
				//cycleIndex_3 of 45， index: a.15  b.15
				if (buildcount >=1 && buildcount <= points)
				{
					/* Generate a list of the total number of cycles */
                     
					for (int index = cycleIndex * points; index < (cycles1 == cycles ? processPointList.ResultPoints.Count : cycles1 * points); index++)
					{
						DITResultProcessPoint ndt = processPointList.ResultPoints[index] as DITResultProcessPoint;
						ErrorResult errorResult = TErrorCalculation.GetErrorResult(ndt, taskInfoHeader.Instrument);
						// Gets the data from a collection of pointing point
						var digitalPoint = dicPressure.Where(t => t.Key.Contains(string.Format("point{0}-", cycleIndex))).ToList<KeyValuePair<string, string[]>>();
 

						//1. collection of records containing test points
						if (ndt.ReadingCount > 1 && ndt.InputProcessValue != null && ndt.OutputProcessValue != null)
						{
							// The lookup returns null Value when GetTypicalDataInfo built no
							// "point{cycle}-{index}" key for this index. That happens when Repeats
							// gives a different split than the count of result points over the
							// points per cycle used there.
							ListViewItem viewItem = new ListViewItem(digitalPoint.Where(t=>t.Key == string.Format("point{0}-{1}",cycleIndex,index)).FirstOrDefault().Value, lstTaskDataResult.Groups[string.Format("Cycle{0}", cycleIndex + 1)]);
							lstTaskDataResult.Items.Add(viewItem);
							// This prefix can also pick up keys of a two-digit cycle such as
							// "items11-..." when cycleIndex is 1. Rows for other indices are
							// filtered only by the trailing "-" after index.
							var measurePoint = dicPressure.Where(t => t.Key.Contains(string.Format("items{0}-{1}-", cycleIndex, index))).ToList<KeyValuePair<string, string[]>>();
							foreach (KeyValuePair<string, string[]> mPoint in measurePoint)
							{
								ListViewItem measureviewItem = new ListViewItem(mPoint.Value, lstTaskDataResult.Groups[string.Format("Cycle{0}", cycleIndex + 1)]);
								lstTaskDataResult.Items.Add(measureviewItem);
							}
						}
						//2. The test point data are displayed directly
						else
						{
							ListViewItem viewItem = new ListViewItem(digitalPoint.Where(t=>t.Key == string.Format("point{0}-{1}",cycleIndex,index)).FirstOrDefault().Value, lstTaskDataResult.Groups[string.Format("Cycle{0}", cycleIndex + 1)]);
							lstTaskDataResult.Items.Add(viewItem);
						}
					}
				}
			}
             
			return dicPressure;
		}
 

		/// <summary>
		///  Gets the general task information of pressure gauge switch calibration
		/// </summary>
		/// <param name="taskInfoHeader">The task information header</param>
		/// <param name="ResultInfo">The result information</param>
		private string[] GetTypicalGeneralInfo(_811A.TaskInfoHeader taskInfoHeader, _811A.ResultInfo ResultInfo)
		{
			// Only slots 0-4 are filled; the rest stay null.
			string[] dims = new string[10];

			// Gets all the test points
			DITResultProcessPointList ndtResult = ResultInfo.Result.ResultData.ProcessPointList;

		    // Gets the maximum deviation and tolerance errors
			ErrorResult maxRes = TErrorCalculation.CalculateMaxError(taskInfoHeader.Instrument, ndtResult);
			// The maximum gets the hystersis error
			ErrorResult maxHysteresisRes = TErrorCalculation.CalcMaxHysteresis(taskInfoHeader.Instrument, ndtResult);

			// Calculated zero span error test point
			ErrorResult[] zeroSpanResult = TErrorCalculation.CalcZeroSpanError(taskInfoHeader.Instrument, ndtResult);
 

			// If the value is error or tolerance error, sets the error
			dims[0] = maxRes.ToleranceText;
			// If the value is error, sets the error
			dims[1] = maxRes.RealErrorText;
			// If the value is error, sets the Maximum Hysteresis Error
			dims[2] = maxHysteresisRes == null ? string.Empty : maxHysteresisRes.RealErrorText;
			// If the value is error, sets it into the Zero point error
			dims[3] = zeroSpanResult[0] == null ? string.Empty : zeroSpanResult[0].RealErrorText;
			// If the value is error, sets it into the estimated range error.
			dims[4] = zeroSpanResult[1] == null ? string.Empty : zeroSpanResult[1].RealErrorText;

			return dims;
		}
 

		/// <summary>
		/// Gets the general information of the pressure gauge switch tapping task.
		/// </summary>
		/// <param name="taskInfoHeader">The task information header</param>
		/// <param name="ResultInfo">The result information</param>
		private string[] GetTappingGeneralInfo(_811A.TaskInfoHeader taskInfoHeader, _811A.ResultInfo ResultInfo)
		{
			// Slots 0-6 are filled; the rest stay null. Slots 5 and 6 are empty when the value is
			// illegal and are otherwise suffixed with the output unit.
			string[] dims = new string[10];

			// All result for test point
			DITResultProcessPointList ndtResult = ResultInfo.Result.ResultData.ProcessPointList;

			// Gets the maximum error and tolerance error
			ErrorResult maxRes = TErrorCalculation.CalculateMaxTappedError(taskInfoHeader.Instrument, ndtResult);
			// The maximun hysteresis error

			ErrorResult maxHysteresisRes = TErrorCalculation.CalcMaxTappedHysteresis(taskInfoHeader.Instrument, ndtResult);

			// The zero span error
			ErrorResult[] zeroSpanResult = TErrorCalculation.CalcTappedZeroSpanError(taskInfoHeader.Instrument, ndtResult);

			// Tapping Displacement Tolerance
			TValue tappingResult = TErrorCalculation.GetTappingDisplacementTolerance(taskInfoHeader.Instrument);

			// Max Displacement
			TValue maxTappingResult = TErrorCalculation.GetMaxTappingDisplacement(taskInfoHeader.Instrument, ndtResult);

 

			// The maximum deviation and tolerance errors are obtained, and the error is displayed.
			dims[0] = maxRes.ToleranceText;
			// If the value is error, display the maximum error
			dims[1] = maxRes.RealErrorText;
			// If the value is error, display the Maximum Hysteresis error
			dims[2] = maxHysteresisRes == null ? string.Empty : maxHysteresisRes.RealErrorText;
			// If error, display the Zero point error
			dims[3] = zeroSpanResult[0] == null ? string.Empty : zeroSpanResult[0].RealErrorText;
			// If error, diplays the estimated range errors.
			dims[4] = zeroSpanResult[1] == null ? string.Empty : zeroSpanResult[1].RealErrorText;

			// The tapping displacement tolerance
			dims[5] = tappingResult.IsIllegalValue ? "" : string.Format("{0}{1}", tappingResult.ToString(), taskInfoHeader.Instrument.OutputRange.Unit.Name);
			// The maximum tapping displacement
			dims[6] = maxTappingResult.IsIllegalValue ? "" : string.Format("{0}{1}", maxTappingResult.ToString(), taskInfoHeader.Instrument.OutputRange.Unit.Name);

			return dims;
		}
 

#endregion
	}
}
