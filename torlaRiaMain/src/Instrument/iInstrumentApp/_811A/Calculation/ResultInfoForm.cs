/*
 * Exports one instrument test result as a comma-separated text file: an identity block, the input
 * and output standards, then sections chosen by instrument type and test settings. WriteToCSV is
 * the only entry point that writes a file. It builds every row in a single StringBuilder, and the
 * private Write*ToCSV helpers append their sections to it in a fixed order. The helpers read the
 * Instrument and ResultInfo properties and call TErrorCalculation for tolerances and errors. The
 * public Get* helpers reduce contact point lists to set points, averages, deviations and gaps. Set
 * both properties before calling WriteToCSV, because every helper dereferences them without
 * checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using torlaRia.Main.Resource;
using Selbera.Domain;
using Selbera.Comm.Devices.APC2.Data.ApplicationData;
using Selbera.Comm.Devices.APC2.Task.Serialization.Base;
using Selbera.Comm.Devices.APC2.Task.Serialization.Instruments;
using Selbera.Comm.Devices.APC2.Task.Types;
using System.IO;

namespace torlaRia.Main.Instrument.iInstrumentApp._811A.Calculation
{
    /// <summary>
    /// Pairs one instrument with one of its results. Instrument supplies units, ranges, tolerances
    /// and the switch settings, and ResultInfo supplies the measured data.
    /// </summary>
    public class ResultInfoForm
    {
        /// <summary>
        /// Unit names for the column headers come from this object's input, output and tolerance
        /// ranges. If it is a DIPressureSwitch, WriteToCSV uses the switch layout.
        /// </summary>
        public DIInstrument Instrument { get; set; }
        /// <summary>
        /// Holds the operator, conditions, standards, test flags, and the process and contact point
        /// lists that the sections below turn into rows.
        /// </summary>
        public DITResultInfo ResultInfo { get; set; }

        /// <summary>
        /// Stores both references as given, with no null checks. Each export reads them again
        /// through the properties.
        /// </summary>
        public ResultInfoForm(DIInstrument instrument, DITResultInfo resultInfo)
        {
            this.Instrument = instrument;
            this.ResultInfo = resultInfo;
        }

        /// <summary>
        /// Writes the whole report to filePath, replacing any existing file. The UTF8Encoding(true)
        /// writer emits a byte order mark, so localized header text is read back as UTF-8. Rows are
        /// built in memory and written in one call.
        /// </summary>
        public void WriteToCSV(String filePath)
        {
            StreamWriter writer = new StreamWriter(filePath, false, new UTF8Encoding(true));
            writer.AutoFlush = true;
            StringBuilder sb = new StringBuilder();
            // The header row holds localized labels for serial number, category, operator,
            // execution time, temperature and humidity. The next row fills the same six columns.
            sb.AppendFormat("{0},{1},{2},{3},{4},{5}\r\n",
                iResource.GetString("XLH"), iResource.GetString("TaskCategory"), iResource.GetString("Operator"), iResource.GetString("ExecuteTime"),
                iResource.GetString("AmbientTemperature"), iResource.GetString("Humidity"));
            // Temperature and its unit are joined with no separator, so a value of 23.5 with a
            // Celsius unit ID fills a single cell. Humidity gets a literal %RH suffix.
            sb.AppendFormat("{0},{1},{2},{3},{4}{5},{6}%RH\r\n", 
                this.Instrument.SN, this.Instrument.Category, this.ResultInfo.Operator, this.ResultInfo.ExecuteDateTime,
                this.ResultInfo.Temperature,Unit.Parse(this.ResultInfo.TempUnitID).ToString(), this.ResultInfo.Humidity);
            // A standards block is written only when the array has at least one entry. For a null
            // or empty array, neither the header nor any rows appear.
            if (this.ResultInfo.InputStandards!=null && this.ResultInfo.InputStandards.Length>0)
            {
                sb.AppendFormat("{0},{1},{2},{3},{4},{5}\r\n",
                iResource.GetString("InputStandard"), iResource.GetString("Model"), iResource.GetString("XLH"),iResource.GetString("Version"),
                iResource.GetString("Range"), iResource.GetString("TheAccuracyOf"));
                for (int i = 0; i < this.ResultInfo.InputStandards.Length; i++)
                {
                    // The first column of each standard row is a dash, so the rows line up under
                    // the InputStandard label column. The model, serial number, version, range and
                    // accuracy fill the other five columns.
                    sb.AppendFormat("{0},{1},{2},{3},{4},{5}\r\n", "-",
                       this.ResultInfo.InputStandards[i].ModuleModel, this.ResultInfo.InputStandards[i].ModuleSN, this.ResultInfo.InputStandards[i].ModuleVersion,
                       this.ResultInfo.InputStandards[i].ModuleRange, this.ResultInfo.InputStandards[i].ModuleAccuracy);

                }
            }
            // Same layout as the input standards block, headed by the OutputStandard label
            // instead.
            if (this.ResultInfo.OutputStandards != null && this.ResultInfo.OutputStandards.Length > 0)
            {
                sb.AppendFormat("{0},{1},{2},{3},{4},{5}\r\n",
                iResource.GetString("OutputStandard"), iResource.GetString("Model"), iResource.GetString("XLH"), iResource.GetString("Version"),
                iResource.GetString("Range"), iResource.GetString("TheAccuracyOf"));
                for (int i = 0; i < this.ResultInfo.OutputStandards.Length; i++)
                {
                    sb.AppendFormat("{0},{1},{2},{3},{4},{5}\r\n", "-",
                       this.ResultInfo.OutputStandards[i].ModuleModel, this.ResultInfo.OutputStandards[i].ModuleSN, this.ResultInfo.OutputStandards[i].ModuleVersion,
                       this.ResultInfo.OutputStandards[i].ModuleRange, this.ResultInfo.OutputStandards[i].ModuleAccuracy);

                }
            }

            // Pressure switches skip the indication and contact branches entirely and get only the
            // switch summary and cycle table.
            if (this.Instrument is DIPressureSwitch)
            {
                this.WriteSwitchToCSV(sb);
            }
            else
            {
                // With indication testing on, a general summary and a per-point data table are
                // written. Contact results are added after them when ContactEnable is set. With
                // indication off, only the contact table is written.
                if (this.ResultInfo.TestInfo.IndicationEnable)
                {
                    if (this.ResultInfo.TestInfo.ContactEnable)//有电接点
                    {
                        // The tapping layout applies only when the process settings are dial gauge
                        // settings with TapEnable set. Any other settings object falls back to the
                        // typical layout.
                        if (this.ResultInfo.TestInfo.ProcessSetting is DITDialGaugeProcessTestSettings && ((DITDialGaugeProcessTestSettings)this.ResultInfo.TestInfo.ProcessSetting).TapEnable)
                        {
                            //有点击功能 指示测试 接点测试
                            this.WriteTappingGeneralToCSV(sb);
                            this.WriteTappingDataToCSV(sb);
                            this.WriteContactToCSV(sb);
                        }
                        else
                        {
                            this.WriteTypicalGeneralToCSV(sb);
                            this.WriteTypicalDataToCSV(sb);
                            this.WriteContactToCSV(sb);
                        }
                    }
                    else //无电接点
                    {
                        // Without contacts there are three layouts: tapping for dial gauges with
                        // tapping on, barometer for barometer settings with TempCoeffEnable set,
                        // and typical for everything else. The barometer case is checked only in
                        // this branch.
                        if (this.ResultInfo.TestInfo.ProcessSetting is DITDialGaugeProcessTestSettings && ((DITDialGaugeProcessTestSettings)this.ResultInfo.TestInfo.ProcessSetting).TapEnable)
                        {
                            //有点击功能 指示测试
                            this.WriteTappingGeneralToCSV(sb);
                            this.WriteTappingDataToCSV(sb);
                        }
                        else if(this.ResultInfo.TestInfo.ProcessSetting is DITBarometerProcessTestSettings && ((DITBarometerProcessTestSettings)this.ResultInfo.TestInfo.ProcessSetting).TempCoeffEnable)
                        {
                            this.WriteTypicalGeneralToCSV(sb);
                            this.WriteBarometerDataToCSV(sb);
                        }
                        else
                        {
                            this.WriteTypicalGeneralToCSV(sb);
                            this.WriteTypicalDataToCSV(sb);
                        }
                    }
                }
                else
                {
                    this.WriteContactToCSV(sb);
                }
            }

            // WriteLine adds one more line break after the last row, which already ends in CRLF,
            // so the file ends with an empty line. Flush and Close run only when nothing above
            // throws.
            writer.WriteLine(sb.ToString());
            writer.Flush();
            writer.Close();
        }

        #region Barometer data to excel

        /// <summary>
        /// Writes the barometer data table: set point, input, temperature, output and error. The
        /// temperature header always says °C and does not use an instrument unit.
        /// </summary>
        private void WriteBarometerDataToCSV(StringBuilder sb)
        {
            // Each header cell is a label followed by its unit in parentheses, for example
            // SetPoint(kPa) when the input range unit is named kPa.
            sb.AppendFormat("{0}({1}),{2}({3}),{4}({5}),{6}({7}),{8}({9})\r\n",
                            iResource.GetString("SetPoint"), this.Instrument.InputRange.Unit.Name,
                            iResource.GetString("Input"), this.Instrument.InputRange.Unit.Name,
                            iResource.GetString("Temperature"), "°C",
                            iResource.GetString("Output"), this.Instrument.OutputRange.Unit.Name,
                            iResource.GetString("Error"), this.Instrument.OutputRange.Unit.Name);

            DITResultProcessPointList processPointList = this.ResultInfo.ResultData.ProcessPointList;
            foreach (DITResultProcessPoint resultPoint in processPointList.ResultPoints)
            {
                // The error is computed once per point and printed only on that point's first row.
                ErrorResult errorResult = TErrorCalculation.GetErrorResult(resultPoint, this.Instrument);
                // A point with several readings and both reading arrays present gets one row per
                // reading. Any other point gets a single row built from its scalar values.
                if (resultPoint.ReadingCount > 1 && resultPoint.InputProcessValue != null && resultPoint.OutputProcessValue != null)
                {
                    // The temperature column is filled from OutputSecondProcessValue, the
                    // secondary output reading of the point.
                    sb.AppendFormat("{0},{1},{2},{3},{4}\r\n",
                                     resultPoint.SetValue.ToString(),
                                     resultPoint.InputProcessValue[0].ToString(),
                                     resultPoint.OutputSecondProcessValue[0].ToString(),
                                     resultPoint.OutputProcessValue[0].ToString(),
                                     errorResult.RealErrorTextWithoutUnit);

                    // Follow-up rows leave the set point and error columns blank. A reading index
                    // past the end of an array gives an empty cell. For example, with ReadingCount
                    // 3 and only 2 input readings, the third row has a blank input cell.
                    for (int i = 1; i < resultPoint.ReadingCount; i++)
                    {
                        sb.AppendFormat("{0},{1},{2},{3},{4}\r\n",
                                         string.Empty,
                                         i < resultPoint.InputProcessValue.Count() ? resultPoint.InputProcessValue[i].ToString() : string.Empty,
                                         i < resultPoint.OutputSecondProcessValue.Count() ? resultPoint.OutputSecondProcessValue[i].ToString() : string.Empty,
                                         i < resultPoint.OutputProcessValue.Count() ? resultPoint.OutputProcessValue[i].ToString() : string.Empty,
                                         string.Empty);

                    }
                }
                else
                {
                    // The single-row case uses the point's InputValue, OutputSecondValue and
                    // OutputValue, in the same column order as the multi-reading header.
                    sb.AppendFormat("{0},{1},{2},{3},{4}\r\n",
                                     resultPoint.SetValue.ToString(),
                                     resultPoint.InputValue.ToString(),
                                     resultPoint.OutputSecondValue.ToString(),
                                     resultPoint.OutputValue.ToString(),
                                     errorResult.RealErrorTextWithoutUnit);
                }
            }
        }

        #endregion

        #region Typical data to excel

        /// <summary>
        /// Writes the standard indication table with four columns: set point, input, output and
        /// error. It uses the same one-row-or-many-rows rule as the barometer table, without the
        /// temperature column.
        /// </summary>
        private void WriteTypicalDataToCSV(StringBuilder sb)
        {
            // The error column's unit comes from the first entry of TError.Errors, so that list
            // must not be empty.
            sb.AppendFormat("{0}({1}),{2}({3}),{4}({5}),{6}({7})\r\n",
                            iResource.GetString("SetPoint"), this.Instrument.InputRange.Unit.Name,
                            iResource.GetString("Input"), this.Instrument.InputRange.Unit.Name,
                            iResource.GetString("Output"), this.Instrument.OutputRange.Unit.Name,
                            iResource.GetString("Error"), this.Instrument.TError.Errors[0].Tolerace.ToleranceUnit.Name);

            DITResultProcessPointList processPointList = this.ResultInfo.ResultData.ProcessPointList;
            foreach (DITResultProcessPoint resultPoint in processPointList.ResultPoints)
            {
                ErrorResult errorResult = TErrorCalculation.GetErrorResult(resultPoint, this.Instrument);
                // Several readings with both arrays present expand into several rows. Otherwise
                // the scalar InputValue and OutputValue are used.
                if (resultPoint.ReadingCount > 1 && resultPoint.InputProcessValue != null && resultPoint.OutputProcessValue != null)
                {
                    sb.AppendFormat("{0},{1},{2},{3}\r\n",
                                     resultPoint.SetValue.ToString(),
                                     resultPoint.InputProcessValue[0].ToString(),
                                     resultPoint.OutputProcessValue[0].ToString(),
                                     errorResult.RealErrorTextWithoutUnit);

                    for (int i = 1; i < resultPoint.ReadingCount; i++)
                    {
                        // Continuation rows carry only the readings. The set point and error cells
                        // stay blank, and a missing reading at index i is written as an empty
                        // cell.
                        sb.AppendFormat("{0},{1},{2},{3}\r\n",
                                         string.Empty,
                                         i < resultPoint.InputProcessValue.Count() ? resultPoint.InputProcessValue[i].ToString() : string.Empty,
                                         i < resultPoint.OutputProcessValue.Count() ? resultPoint.OutputProcessValue[i].ToString() : string.Empty,
                                         string.Empty);

                    }
                }
                else
                {
                    sb.AppendFormat("{0},{1},{2},{3}\r\n",
                                     resultPoint.SetValue.ToString(),
                                     resultPoint.InputValue.ToString(),
                                     resultPoint.OutputValue.ToString(),
                                     errorResult.RealErrorTextWithoutUnit);
                }
            }
        }

        #endregion

        #region Typical General to excel

        /// <summary>
        /// Writes a two-row summary: tolerance, maximum error, maximum hysteresis, zero error and
        /// span error, all computed by TErrorCalculation from the process point list.
        /// </summary>
        private void WriteTypicalGeneralToCSV(StringBuilder sb)
        {
            sb.AppendFormat("{0},{1},{2},{3},{4}\r\n", iResource.GetString("Tolerance"), iResource.GetString("MaxError"), iResource.GetString("MaxHysteresis"), iResource.GetString("ZeroError"), iResource.GetString("SpanError"));
            DITResultProcessPointList pointList = this.ResultInfo.ResultData.ProcessPointList;
            ErrorResult maxError = TErrorCalculation.CalculateMaxError(this.Instrument, pointList);
            ErrorResult maxHysteresis = TErrorCalculation.CalcMaxHysteresis(this.Instrument, pointList);
            ErrorResult[] zeroSpan = TErrorCalculation.CalcZeroSpanError(this.Instrument, pointList);
            // The tolerance and maximum error are read from maxError without a null check. The
            // hysteresis, zero and span cells are left blank when their result is null.
            // zeroSpan[0] fills the zero column and zeroSpan[1] the span column.
            sb.AppendFormat("{0},{1},{2},{3},{4}\r\n", maxError.ToleranceText, maxError.RealErrorText, maxHysteresis == null ? "" : maxHysteresis.RealErrorText, zeroSpan[0] == null ? "" : zeroSpan[0].RealErrorText, zeroSpan[1] == null ? "" : zeroSpan[1].RealErrorText);
        }
        #endregion

        #region Switch to excel

        /// <summary>
        /// Returns the SetValue of the first non-null point in the list. It returns null when the
        /// list, its points or every entry is null. Callers treat this value as the nominal set
        /// point for the whole list.
        /// </summary>
        public TValue GetSetpointValue(DITResultContactPointList pointList)
        {
            if (pointList != null && pointList.ResultPoints != null)
            {
                foreach (DITResultContactPoint point in pointList.ResultPoints)
                {
                    if (point != null)
                    {
                        return point.SetValue;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Finds, among points whose SwStatus matches status, the deviation ActionValue − setPoint
        /// with the largest magnitude, and keeps its sign. For example, action values 10.2 and 9.7
        /// against a set point of 10 give +0.2 and −0.3, so −0.3 is returned. It returns null when
        /// no point matches.
        /// </summary>
        public TValue GetMaxSetPointDiviation(DITResultContactPointList pointList, TValue setPoint, DISwitchStatus status)
        {
            TValue maxDiv = null;
            if (pointList != null && pointList.ResultPoints != null)
            {
                foreach (DITResultContactPoint point in pointList.ResultPoints)
                {
                    if (point.SwStatus == status)
                    {
                        // The deviation keeps the point's SetValueDecimals, so the printed
                        // precision follows the set point's precision.
                        TValue div = new TValue(point.ActionValue - setPoint, point.SetValueDecimals);
						if (maxDiv == null) maxDiv = div;
                        // The strict less-than comparison keeps the earlier deviation on a tie in
                        // magnitude.
                        if (Math.Abs(maxDiv) < Math.Abs(div)) maxDiv = div;
                    }
                }
            }
            return maxDiv;
        }

        /// <summary>
        /// For each point, pairs the first Action point and the first Reset point that share its
        /// SetValue and computes action − reset. It returns the gap with the largest magnitude, or
        /// null when no such pair exists.
        /// </summary>
        public TValue GetMaxDifferentialGap(DITResultContactPointList pointList)
        {
            TValue maxDifferentialGap = null;
            if (pointList != null && pointList.ResultPoints != null)
            {
                foreach (DITResultContactPoint resultPoint in pointList.ResultPoints)
                {
                    // The search runs over the whole list once per point, so the same pair is
                    // evaluated several times. The maximum is unchanged by this.
                    DITResultContactPoint actionPoint = pointList.ResultPoints.Where(t => t.SwStatus == DISwitchStatus.Action && t.SetValue == resultPoint.SetValue).FirstOrDefault();
                    DITResultContactPoint resetPoint = pointList.ResultPoints.Where(t => t.SwStatus == DISwitchStatus.Reset && t.SetValue == resultPoint.SetValue).FirstOrDefault();

                    if (actionPoint != null && resetPoint != null)
                    {
                        // The gap takes its decimals from the action point's ActionValueDecimal.
                        // For example, action 5.30 and reset 4.85 give 0.45.
                        TValue gap = new TValue(actionPoint.ActionValue - resetPoint.ActionValue, actionPoint.ActionValueDecimal);
						if (maxDifferentialGap == null) maxDifferentialGap = gap;
                        if (Math.Abs(maxDifferentialGap) < Math.Abs(gap)) maxDifferentialGap = gap;
                    }
                }
            }
            return maxDifferentialGap;
        }


        /// <summary>
        /// Writes the contact table: set points, then one row per cycle with closed and opened
        /// values for each contact list, then deviation and differential gap rows. Each contact
        /// list adds two columns to every row.
        /// </summary>
        private void WriteContactToCSV(StringBuilder sb)
        {
            List<DITResultContactPointList> pointLists = ResultInfo.ResultData.ContactPointLists.ToList();
            int listCount = pointLists.Count;
            string unitName = this.Instrument.InputRange.Unit.Name;
            string sp1Text = string.Empty, sp2Text = string.Empty;
            // The set point labels come from the first point of the first two lists, so each of
            // those lists must contain at least one point.
            if (listCount >= 1) sp1Text = pointLists[0].ResultPoints[0].SetValue.ToString();
            if (listCount >= 2) sp2Text = pointLists[1].ResultPoints[0].SetValue.ToString();

            // A single list gets a three-column header. Any other count, including zero, gets the
            // five-column header for two set points.
            if (listCount == 1)
            {
                sb.AppendFormat("{0},{1},{2}\r\n", iResource.GetString("SetPoint"), sp1Text, unitName);
                sb.AppendFormat("{0},{1},{2}\r\n", iResource.GetString("GICycle"), iResource.GetString("ClosedValue"), iResource.GetString("OpenedValue"));
            }
            else
            {
                sb.AppendFormat("{0},{1},{2},{3},{4}\r\n", iResource.GetString("SetPoint"), sp1Text, unitName, sp2Text, unitName);
                sb.AppendFormat("{0},{1},{2},{3},{4}\r\n", iResource.GetString("GICycle"), iResource.GetString("ClosedValue"), iResource.GetString("OpenedValue"), iResource.GetString("ClosedValue"), iResource.GetString("OpenedValue"));
            }

            // pointCount is the largest ResultPoints.Count across all lists, and it sets the
            // number of cycle rows. A row whose index matches no point's RepeatIndex gets empty
            // cells.
            int pointCount = 1;
            foreach (DITResultContactPointList pointList in pointLists)
            {
                //点的个数
                if (pointCount < pointList.ResultPoints.Count) pointCount = pointList.ResultPoints.Count;
            }
            // Each cycle row is built in its own builder, because the lists are processed one at a
            // time and each one appends a column pair to every row.
            StringBuilder[] sbr_circles = new StringBuilder[pointCount];

            StringBuilder sbr_deviation = new StringBuilder();
            // The label and unit are joined without a separator, so the label cell also holds the
            // unit name.
            sbr_deviation.AppendFormat("{0}{1}", iResource.GetString("SetPointDeviation"), unitName);

            StringBuilder sbr_differentialGap = new StringBuilder();
            sbr_differentialGap.AppendFormat("{0}{1}", iResource.GetString("DifferentialGap"), unitName);
            for (int i = 0; i < pointCount; i++)
            {
                if (sbr_circles[i] == null) sbr_circles[i] = new StringBuilder();
                sbr_circles[i].AppendFormat("{0}", (i + 1).ToString());
            }
            foreach (DITResultContactPointList pointList in pointLists)
            {
                //设定点
                for (int i = 0; i < pointCount; i++)
                {
                    // The action value is placed in the ClosedValue column and the reset value in
                    // the OpenedValue column. A missing status for that cycle leaves its cell
                    // blank.
                    DITResultContactPoint actionPoint = pointList.ResultPoints.Where(t => t.RepeatIndex == i && t.SwStatus == DISwitchStatus.Action).FirstOrDefault();
                    DITResultContactPoint resetPoint = pointList.ResultPoints.Where(t => t.RepeatIndex == i && t.SwStatus == DISwitchStatus.Reset).FirstOrDefault();
                    sbr_circles[i].AppendFormat(",{0},{1}", actionPoint != null ? actionPoint.ActionValue.ToString() : string.Empty, resetPoint != null ? resetPoint.ActionValue.ToString() : string.Empty);
                }
                //点偏差
                TValue setpoint = GetSetpointValue(pointList);
                TValue maxDiv_Reset = GetMaxSetPointDiviation(pointList, setpoint, DISwitchStatus.Reset);
                TValue maxDiv_Action = GetMaxSetPointDiviation(pointList, setpoint, DISwitchStatus.Action);
                ErrorResult error_Action = null, error_Reset = null;
                // An error is computed only for a side that has at least one point. The other
                // side's cell is left blank.
                if (maxDiv_Action != null)
                    error_Action = TErrorCalculation.CalculateSetPointDiviationError(this.Instrument, setpoint, maxDiv_Action);
                if (maxDiv_Reset != null)
                    error_Reset = TErrorCalculation.CalculateSetPointDiviationError(this.Instrument, setpoint, maxDiv_Reset);

                sbr_deviation.AppendFormat(",{0},{1}", error_Action != null ? error_Action.AbsoluteError.ToString() : string.Empty, error_Reset != null ? error_Reset.AbsoluteError.ToString() : string.Empty);

                //差值
                if (maxDiv_Reset != null && maxDiv_Action != null)
                {
                    ErrorResult differentialGapError = TErrorCalculation.CalculateDifferentialGapError(this.Instrument, setpoint, this.GetMaxDifferentialGap(pointList));
                    sbr_differentialGap.AppendFormat(",{0},{1}",differentialGapError.AbsoluteError.ToString(),string.Empty);
                }
            }
            // All cycle rows are written first, then the deviation row and the gap row, so the
            // summary rows sit under the full table.
            for (int i = 0; i < pointCount; i++)
            {
                sb.AppendFormat("{0}\r\n", sbr_circles[i].ToString());
            }
            sb.AppendFormat("{0}\r\n", sbr_deviation.ToString());
            sb.AppendFormat("{0}\r\n", sbr_differentialGap.ToString());
            
        }
        #endregion

        #region Tapped data to excel

        /// <summary>
        /// Writes the tapping table: set point, input, untapped value, tapped value, tapped change
        /// and error. The untapped value comes from OutputProcessValue and the tapped value from
        /// OutputSecondProcessValue.
        /// </summary>
        private void WriteTappingDataToCSV(StringBuilder sb)
        {
            sb.AppendFormat("{0}({1}),{2}({3}),{4}({5}),{6}({7}),{8}({9}),{10}({11})\r\n",
                            iResource.GetString("SetPoint"), this.Instrument.InputRange.Unit.Name,
                            iResource.GetString("Input"), this.Instrument.InputRange.Unit.Name,
                            iResource.GetString("NotTappedValue"), this.Instrument.OutputRange.Unit.Name,
                            iResource.GetString("TappedValue"), this.Instrument.OutputRange.Unit.Name,
                            iResource.GetString("TappedChanges"), this.Instrument.OutputRange.Unit.Name,
                            iResource.GetString("Error"), this.Instrument.TError.Errors[0].Tolerace.ToleranceUnit.Name);

            DITResultProcessPointList processPointList = this.ResultInfo.ResultData.ProcessPointList;
            // A null process list or point collection writes only the header row.
            if (processPointList != null && processPointList.ResultPoints != null)
            {
                foreach (DITResultProcessPoint resultPoint in processPointList.ResultPoints)
                {
                    // The tapped change and the error are computed per point and printed only on
                    // the point's first row. GetErrorResult is called here with a third argument
                    // of true.
                    TValue tappedDisplacement = TErrorCalculation.GetTappedDisplacement(resultPoint);
                    ErrorResult errorResult = TErrorCalculation.GetErrorResult(resultPoint, this.Instrument, true);

                    if (resultPoint.ReadingCount > 1 && resultPoint.InputProcessValue != null && resultPoint.OutputProcessValue != null)
                    {
                        sb.AppendFormat("{0},{1},{2},{3},{4},{5}\r\n",
                                         resultPoint.SetValue.ToString(),
                                         resultPoint.InputProcessValue[0].ToString(),
                                         resultPoint.OutputProcessValue[0].ToString(),
                                         resultPoint.OutputSecondProcessValue[0].ToString(),
                                         tappedDisplacement.ToString(),
                                         errorResult.RealErrorTextWithoutUnit);

                        // Continuation rows hold the three readings at index i and leave the set
                        // point, change and error columns blank. Indexes past an array's length
                        // give blank cells.
                        for (int i = 1; i < resultPoint.ReadingCount; i++)
                            sb.AppendFormat("{0},{1},{2},{3},{4},{5}\r\n",
                                         string.Empty,
                                         i < resultPoint.InputProcessValue.Count() ? resultPoint.InputProcessValue[i].ToString() : string.Empty,
                                         i < resultPoint.OutputProcessValue.Count() ? resultPoint.OutputProcessValue[i].ToString() : string.Empty,
                                         i < resultPoint.OutputSecondProcessValue.Count() ? resultPoint.OutputSecondProcessValue[i].ToString() : string.Empty,
                                         string.Empty, string.Empty);
                    }
                    else
                    {
                        // For single readings, OutputValue fills the untapped column and
                        // OutputSecondValue the tapped column.
                        sb.AppendFormat("{0},{1},{2},{3},{4},{5}\r\n",
                                         resultPoint.SetValue.ToString(),
                                         resultPoint.InputValue.ToString(),
                                         resultPoint.OutputValue.ToString(),
                                         resultPoint.OutputSecondValue.ToString(),
                                         tappedDisplacement.ToString(),
                                         errorResult.RealErrorTextWithoutUnit);
                    }
                }
            }
        }
        /// <summary>
        /// Writes the tapping summary. It has the same five columns as the typical summary,
        /// computed with the tapped variants, plus the tapping tolerance and the largest tapped
        /// change.
        /// </summary>
        private void WriteTappingGeneralToCSV(StringBuilder sb)
        {
            sb.AppendFormat("{0},{1},{2},{3},{4},{5},{6}\r\n", iResource.GetString("Tolerance"), iResource.GetString("MaxError"), iResource.GetString("MaxHysteresis"), iResource.GetString("ZeroError"), iResource.GetString("SpanError"), iResource.GetString("TappingTolerance"), iResource.GetString("TappedChanges"));
            DITResultProcessPointList pointList = this.ResultInfo.ResultData.ProcessPointList;
            ErrorResult maxError = TErrorCalculation.CalculateMaxTappedError(this.Instrument, pointList);
            ErrorResult maxHysteresis = TErrorCalculation.CalcMaxTappedHysteresis(this.Instrument, pointList);
            ErrorResult[] zeroSpan = TErrorCalculation.CalcTappedZeroSpanError(this.Instrument, pointList);
            TValue displaceTolerance = TErrorCalculation.GetTappingDisplacementTolerance(this.Instrument);
            TValue maxTappingDisplacement = TErrorCalculation.GetMaxTappingDisplacement(this.Instrument, pointList);
            // The two tapping values get the output unit appended. Either one is blank when its
            // TValue reports IsIllegalValue.
            sb.AppendFormat("{0},{1},{2},{3},{4},{5},{6}\r\n", maxError.ToleranceText, maxError.RealErrorText, maxHysteresis == null ? "" : maxHysteresis.RealErrorText, zeroSpan[0] == null ? "" : zeroSpan[0].RealErrorText, zeroSpan[1] == null ? "" : zeroSpan[1].RealErrorText
                                , displaceTolerance.IsIllegalValue ? "" : string.Format("{0}{1}", displaceTolerance.ToString(),this.Instrument.OutputRange.Unit.Name), maxTappingDisplacement.IsIllegalValue ? "" : string.Format("{0}{1}",maxTappingDisplacement.ToString(),this.Instrument.OutputRange.Unit.Name));
        }

        #endregion

        #region Switch to excel

        /// <summary>
        /// Averages ActionValue over points with the given status and reports their spread in
        /// maxDiff. For example, 5.0, 5.2 and 5.1 give an average of 5.1 and maxDiff 0.2. It
        /// returns null, with maxDiff left at 0, when nothing matches.
        /// </summary>
        public TValue GetSwitchingValueAvg(DITResultContactPointList pointList, DISwitchStatus status, out double maxDiff)
        {
            maxDiff = 0;
            if (pointList != null && pointList.ResultPoints != null)
            {
                double sum = 0;
                int count = 0;
                int decimals = 0;
                double max = 0, min = 0;
                foreach (DITResultContactPoint point in pointList.ResultPoints)
                {
                    if (point.SwStatus == status)
                    {
                        // The first matching value sets both max and min, so the spread is correct
                        // for negative values too.
                        if (count == 0) max = min = point.ActionValue;
                        else
                        {
                            if (max < point.ActionValue) max = point.ActionValue;
                            if (min > point.ActionValue) min = point.ActionValue;
                        }

                        sum += point.ActionValue;
                        count++;
                        // The decimals come from the last matching point and set the precision of
                        // the returned average.
                        decimals = point.ActionValueDecimal;
                    }
                }
                if (count > 0)
                {
                    maxDiff = Math.Abs(max - min);
                    return new TValue(sum / count, decimals);
                }
            }
            return null;
        }
        /// <summary>
        /// Writes the pressure switch summary and cycle table from the first contact list. Set
        /// point, averages and spread all come from pointLists[0], so at least one list must exist.
        /// </summary>
        private void WriteSwitchToCSV(StringBuilder sb)
        {
            List<DITResultContactPointList> pointLists = ResultInfo.ResultData.ContactPointLists.ToList();
            string unitName = this.Instrument.InputRange.Unit.Name;
            TValue setpoint = this.GetSetpointValue(pointLists[0]);
            // For a Rising switch, Action points are switching events and Reset points are resets.
            // Otherwise the two roles are swapped.
            SwitchSetActionType switchType = (this.Instrument as DIPressureSwitch).SetActionType;


            int pointCount = 1;
            foreach (DITResultContactPointList pointList in pointLists)
            {
                //点的个数
                if (pointCount < pointList.ResultPoints.Count) pointCount = pointList.ResultPoints.Count;
            }
            // rt and rm are the lower and upper deadband limits used to judge the differential gap
            // D.
            double rt = (this.Instrument as DIPressureSwitch).DeadbandMin;
            double rm = (this.Instrument as DIPressureSwitch).DeadbandMax;
            double maxDiff;
            TValue averageSwitchingValue = this.GetSwitchingValueAvg(pointLists[0], switchType == SwitchSetActionType.Rising ? DISwitchStatus.Action : DISwitchStatus.Reset, out maxDiff);
            // Both calls write maxDiff, so after this line it holds the spread of the reset-side
            // values. That spread is what the repeatability calculation receives.
            TValue averageResetValue = this.GetSwitchingValueAvg(pointLists[0], switchType == SwitchSetActionType.Rising ? DISwitchStatus.Reset : DISwitchStatus.Action, out maxDiff);
            // The set point deviation error compares the average reset value against the set
            // point.
            ErrorResult error = TErrorCalculation.CalculateSwitchSetPointDiviationError(this.Instrument, setpoint, averageResetValue);
            ErrorResult repeatError = null;
            // Repeatability is computed only when there is more than one point. Otherwise its cell
            // is left blank.
            if (pointCount > 1) repeatError = TErrorCalculation.CalculateSwitchRepeatability(this.Instrument, setpoint, maxDiff);
            // D is the absolute difference between the two averages, at the reset average's
            // precision. The call needs both averages to be non-null.
            TValue D = new TValue(Math.Abs(averageResetValue - averageSwitchingValue), averageResetValue.Decimals);
            double bt = 0;
            // bt is how far D falls outside the deadband. With rt 0.5 and rm 1.0: D 0.3 gives 0.2,
            // D 1.4 gives 0.4, and D 0.8 gives 0.
            if (D < rt) bt = Math.Abs(rt - D);
            else if (D > rm) bt = Math.Abs((D - rm));

            sb.AppendFormat("{0},{1},{2},{3},{4}\r\n", iResource.GetString("Tolerance"), iResource.GetString("SetPointDeviation"), iResource.GetString("Repeatability"), iResource.GetString("DifferentialGap"), iResource.GetString("DifferentialGapError"));
            // The deadband error is formatted with D's decimals, so both cells show the same
            // precision.
            sb.AppendFormat("{0},{1},{2},{3},{4}\r\n", error.ToleranceText, error.RealErrorText, repeatError == null ? "" : repeatError.RealErrorText, D.ToString(), TextConverter.Format(bt, D.Decimals, false));

            sb.AppendFormat("{0},{1},{2}\r\n", iResource.GetString("GICycle"), iResource.GetString("ActionPoint"), iResource.GetString("ResetPoint"));
            // Cycle rows follow the same scheme as the contact table, with one builder per row
            // index up to pointCount.
            StringBuilder[] sbrs = new StringBuilder[pointCount];
            for (int i = 0; i < pointCount; i++)
            {
                if (sbrs[i] == null) sbrs[i] = new StringBuilder();
                sbrs[i].AppendFormat("{0}", (i + 1).ToString());
            }
            foreach (DITResultContactPointList pointList in pointLists)
            {
                //设定点
                for (int i = 0; i < pointCount; i++)
                {
                    // Columns are ordered by switch role rather than by raw status. The action
                    // column always shows the switching event, whichever way the switch is set.
                    DITResultContactPoint actionPoint = pointList.ResultPoints.Where(t => t.RepeatIndex == i && t.SwStatus == (switchType == SwitchSetActionType.Rising ? DISwitchStatus.Action : DISwitchStatus.Reset)).FirstOrDefault();
                    DITResultContactPoint resetPoint = pointList.ResultPoints.Where(t => t.RepeatIndex == i && t.SwStatus == (switchType == SwitchSetActionType.Rising ? DISwitchStatus.Reset : DISwitchStatus.Action)).FirstOrDefault();
                    sbrs[i].AppendFormat(",{0},{1}", actionPoint != null ? actionPoint.ActionValue.ToString() : string.Empty, resetPoint != null ? resetPoint.ActionValue.ToString() : string.Empty);
                }
            }
            // The cycle rows are written after the summary rows, one line per index.
            for (int i = 0; i < pointCount; i++)
            {
                sb.AppendFormat("{0}\r\n", sbrs[i].ToString());
            }
        }


        #endregion
    }
}
