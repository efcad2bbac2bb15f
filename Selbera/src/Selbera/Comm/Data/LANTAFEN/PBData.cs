/*
 * Holds protobuf-net contracts for saved measurement records and turns each record into
 * tab-separated text for export. PBDataSaveModel_SE and PBDataSaveModel_SW both derive from
 * PBDataSaveModelBase and override GetCsvFromPB. The SE model picks between two layouts by
 * SaveType, while the SW model writes close and open readings per channel and test cycle. Readings
 * are captured as DataCell objects, copied into DataCellPB by the PBData constructor, and kept per
 * set point in PBData lists that the export methods walk by index. Coefficient and error results
 * are stored as CoefficientResult and TestError members, and exporting reads the model without
 * changing it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ProtoBuf;

namespace Selbera.Comm.Data.LANTAFEN
{
    #region 数据存取对象

    /// <summary>
    /// Saved record for one run, grouped by set point: SetPointCount set points, each with up to
    /// ReadingCount readings in DataRef and DataTest, plus DataRefRoot and DataTestRoot where
    /// IsRoot2TestEnable is set. The ProtoMember numbers are the wire tags protobuf-net writes, so
    /// changing or reusing one makes earlier saved files load into the wrong member or be skipped;
    /// new members need fresh numbers.
    /// </summary>
    [ProtoContract]
    public class PBDataSaveModel_SE : PBDataSaveModelBase
    {
        /// <summary>
        /// Backing strings start as string.Empty rather than null, so a record built in code has
        /// defined header text.
        /// </summary>
        private String testName = string.Empty;

        [ProtoMember(1)]
        public override string TestName
        {
            get { return testName; }
            set { testName = value; }
        }

        private String _operator = string.Empty;
        [ProtoMember(2)]
        public override string Operator
        {
            get { return _operator; }
            set { _operator = value; }
        }

        /// <summary>
        /// Set from the local clock when the object is constructed; deserialization replaces it
        /// only when tag 3 is in the stream. Export prints it as yyyy-MM-dd HH:mm:ss.
        /// </summary>
        private DateTime lastUpdateTime = System.DateTime.Now;
        [ProtoMember(3)]
        public override DateTime LastUpdateTime
        {
            get { return lastUpdateTime; }
            set { lastUpdateTime = value; }
        }

        private String note = string.Empty;
        [ProtoMember(4)]
        public override string Note
        {
            get { return note; }
            set { note = value; }
        }

        [ProtoMember(5)]
        public int SetPointCount { get; set; }

        [ProtoMember(6)]
        public int ReadingCount { get; set; }

        [ProtoMember(7)]
        public Boolean IsRef1Online { get; set; }

        [ProtoMember(8)]
        public String Ref1SensorName { get; set; }

        [ProtoMember(9)]
        public String Ref1SensorSN { get; set; }

        [ProtoMember(10)]
        public Boolean IsRef2Online { get; set; }

        [ProtoMember(11)]
        public String Ref2SensorName { get; set; }

        [ProtoMember(12)]
        public String Ref2SensorSN { get; set; }

        [ProtoMember(13)]
        public Boolean IsRefWithCjc { get; set; }

        [ProtoMember(14)]
        public Boolean IsControllerOnline { get; set; }

        [ProtoMember(15)]
        public String ControllerSN { get; set; }

        [ProtoMember(16)]
        public String UUTSensorName { get; set; }

        [ProtoMember(17)]
        public String UUTSensorSN { get; set; }

        [ProtoMember(18)]
        public Boolean IsUUTWithCjc { get; set; }

        [ProtoMember(19)]
        public Boolean IsUUTWithRawValue { get; set; }

        /// <summary>
        /// One flag per set point, read by index in GetSPRTCsv, so it needs at least SetPointCount
        /// entries when that layout is used.
        /// </summary>
        [ProtoMember(20)]
        public List<bool> IsRoot2TestEnable { get; set; }

        [ProtoMember(21)]
        public Boolean EnableSelfHeat { get; set; }

        [ProtoMember(22)]
        public Boolean EnableZeroPower { get; set; }

        /// <summary>
        /// Parsed by TemperatureUnit.Parse in both layouts; each stored Celsius value, set point
        /// and error is converted from TemperatureUnit.C into this unit before it is printed.
        /// </summary>
        [ProtoMember(23)]
        public String SystemTEMPUnitName { get; set; }

        [ProtoMember(24)]
        public String RefElecUnitName { get; set; }

        [ProtoMember(25)]
        public String UUTUnitName { get; set; }

        [ProtoMember(26)]
        public String UUTElecUnitName { get; set; }

        /// <summary>
        /// Set points in Celsius, one per set point index; both layouts index this list directly up
        /// to SetPointCount.
        /// </summary>
        [ProtoMember(27)]
        public List<double> SetPointsValue { get; set; }

        /// <summary>
        /// Index n holds the readings taken at set point n; GetCsv accepts a list shorter than
        /// SetPointCount, GetSPRTCsv indexes it directly.
        /// </summary>
        [ProtoMember(28)]
        public List<PBData> DataRef { get; set; }

        [ProtoMember(29)]
        public List<PBData> DataTest { get; set; }

        [ProtoMember(30)]
        public List<PBData> DataRefRoot { get; set; }

        [ProtoMember(31)]
        public List<PBData> DataTestRoot { get; set; }

        [ProtoMember(32)]
        public Boolean IsWithTolerance { get; set; }

        [ProtoMember(33)]
        public List<TestError> ErrorTemp { get; set; }

        [ProtoMember(34)]
        public Double SelfHeat { get; set; }

        [ProtoMember(35)]
        public CoefficientResult BaseCoe { get; set; }

        [ProtoMember(36)]
        public CoefficientResult ZeroCoefficient { get; set; }

        public ApplicationTypes _SaveType;
        /// <summary>
        /// Chooses the export layout in GetCsvFromPB; the tag is on this property, and the public
        /// field is only its storage.
        /// </summary>
        [ProtoMember(37)]
        public ApplicationTypes SaveType
        {
            get { return _SaveType; }
            set { _SaveType = value; }
        }


        [ProtoMember(38)]
        public override Guid FileGuid { get; set; }

        public PBDataSaveModel_SE()
        {
        }

        /// <summary>
        /// Dispatches on SaveType: SPRT records get the single-reference layout of GetSPRTCsv,
        /// every other value the multi-column layout of GetCsv. Both return tab-separated text with
        /// \n line ends.
        /// </summary>
        public override string GetCsvFromPB()
        {
            if (SaveType == ApplicationTypes.SPRT)
            {
                return GetSPRTCsv(this);
            }
            else
            {
                return GetCsv(this);
            }
        }

        /// <summary>
        /// Writes a header block, sensor lines, then one row per reading with set point, REF
        /// temperature and UUT electrical value, followed by optional root-2 rows, reference
        /// coefficients, self-heat and zero-power coefficients. Only reference 1 is written; the
        /// Ref2 members are not read in this layout.
        /// </summary>
        private static String GetSPRTCsv(PBDataSaveModel_SE readingData)
        {
            var unit = Domain.Thermology.TemperatureUnit.Parse(readingData.SystemTEMPUnitName);
            var sb = new StringBuilder();
            sb.Append(string.Format("{0}\t", "Documenting_Name"));
            sb.Append(string.Format("{0}\t", "Operator"));
            sb.Append(string.Format("{0}\t", "EndTime"));
            sb.Append(string.Format("{0}\t", "LANTAFEN_Note"));
            sb.Append("\n");
            sb.Append(readingData.TestName + "\t");
            sb.Append(readingData.Operator + "\t");
            sb.Append(readingData.LastUpdateTime.ToString("yyyy-MM-dd HH:mm:ss") + "\t");
            sb.Append(readingData.Note + "\t");
            sb.Append("\n\n");
            // The REF line appears only when reference 1 is online; the UUT line below is written
            // in every case.
            if (readingData.IsRef1Online)
            {
                sb.Append("Task_REF");
                sb.Append("\t");
                sb.Append("LANTAFEN_Sensor_Name");//传感器名字
                sb.Append("\t");
                sb.Append(readingData.Ref1SensorName);
                sb.Append("\t");
                sb.Append("LANTAFEN_SN");//传感器SN
                sb.Append("\t");
                sb.Append(readingData.Ref1SensorSN);
                sb.Append("\t");
            }
            // The controller serial starts with its own \n, so when the controller is offline no
            // extra blank line is left.
            if (readingData.IsControllerOnline)
            {
                sb.Append("\n");
                sb.Append(string.Format("{0}:\t", "Temperature_Sources"));//温度源序列号
                sb.Append(readingData.ControllerSN);
            }
            sb.Append("\n");
            sb.Append("UUT\t");
            sb.Append("LANTAFEN_Sensor_Name");//传感器名字
            sb.Append("\t");
            sb.Append(readingData.UUTSensorName);
            sb.Append("\t");
            sb.Append("LANTAFEN_SN");//传感器SN
            sb.Append("\t");
            sb.Append(readingData.UUTSensorSN);
            sb.Append("\n");
            sb.Append("\n");
            sb.Append(string.Format("{0}({1})\t", "LANTAFEN_Setpoint", unit.Display));
            sb.Append(string.Format("REF({0})\t", unit.Display));
            // The UUT column header carries a fixed Ω label rather than UUTElecUnitName, and the
            // cells below hold the raw ElectricalValue.
            sb.Append(string.Format("UUT({0})\t", "Ω"));
            sb.Append("\n");
            // Each set point yields ReadingCount rows even if fewer readings were stored: a
            // missing reading leaves its cell empty but keeps its tab, so columns stay aligned. A
            // null Data array counts as empty. DataRef, DataTest, SetPointsValue and
            // IsRoot2TestEnable are indexed directly, so each needs SetPointCount entries.
            for (int spIndex = 0; spIndex < readingData.SetPointCount; spIndex++)
            {
                var dataRef = readingData.DataRef[spIndex].Data ?? new DataCellPB[0];
                var dataTest = readingData.DataTest[spIndex].Data ?? new DataCellPB[0];

                for (int i = 0; i < readingData.ReadingCount; i++)
                {
                    // The set point is repeated on every reading row with 4 digits, while readings
                    // get 6, so each row can be read on its own.
                    sb.Append(
                            Comm.Data.Common.iAnalyzer.Round(
                                Domain.UnitConverter.Transfer(readingData.SetPointsValue[spIndex],
                                    Domain.Thermology.TemperatureUnit.C, unit), 4));
                    sb.Append("\t");
                    if (dataRef.Length > i)
                    {
                        sb.Append(
                            Comm.Data.Common.iAnalyzer.Round(
                                Domain.UnitConverter.Transfer(dataRef[i].TempValueCelsius,
                                    Domain.Thermology.TemperatureUnit.C, unit), 6));
                    }
                    sb.Append("\t");
                    if (dataTest.Length > i)
                    {
                        sb.Append(Comm.Data.Common.iAnalyzer.Round(dataTest[i].ElectricalValue, 6));
                    }
                    sb.Append("\n");
                }

                // Extra block for set points whose flag is set: ReadingCount more rows from
                // DataRefRoot and DataTestRoot, with the set point text suffixed by (√2mA) to tell
                // them from the rows above.
                if (readingData.IsRoot2TestEnable[spIndex])
                {
                    for (int i = 0; i < readingData.ReadingCount; i++)
                    {
                        // Fetched on every row, but it is the same array for all rows of this set
                        // point; a null Data array counts as empty.
                        var _dataRefRoot = readingData.DataRefRoot[spIndex].Data ?? new DataCellPB[0];
                        var _dataTestRoot = readingData.DataTestRoot[spIndex].Data ?? new DataCellPB[0];

                        sb.Append(string.Format("{0}(√2mA)",
                                Comm.Data.Common.iAnalyzer.Round(
                                    Domain.UnitConverter.Transfer(readingData.SetPointsValue[spIndex],
                                        Domain.Thermology.TemperatureUnit.C, unit), 4)));
                        sb.Append("\t");
                        if (_dataRefRoot.Length > i)
                        {
                            sb.Append(
                                Comm.Data.Common.iAnalyzer.Round(
                                    Domain.UnitConverter.Transfer(_dataRefRoot[i].TempValueCelsius,
                                        Domain.Thermology.TemperatureUnit.C, unit), 6));
                        }
                        sb.Append("\t");
                        if (_dataTestRoot.Length > i)
                        {
                            sb.Append(Comm.Data.Common.iAnalyzer.Round(_dataTestRoot[i].ElectricalValue, 6));
                        }
                        sb.Append("\n");
                    }
                }
            }
            // Coefficient table with one row per ParamDescription entry; a Param array shorter
            // than the descriptions leaves the value cells blank, and extra Param entries are not
            // printed. Both arrays must be non-null once BaseCoe is set.
            if (readingData.BaseCoe != null)
            {
                sb.Append("\n");
                sb.Append("LANTAFEN_Apps_ReferenceIndex");
                sb.Append("\n");
                sb.Append("LANTAFEN_Apps_SPRT_Item");
                sb.Append("\t");
                sb.Append("LANTAFEN_Apps_SPRT_Value");
                sb.Append("\n");
                for (int i = 0; i < readingData.BaseCoe.ParamDescription.Length; i++)
                {
                    sb.Append(readingData.BaseCoe.ParamDescription[i]);
                    sb.Append("\t");
                    if (readingData.BaseCoe.Param.Length > i)
                    {
                        sb.Append(Comm.Data.Common.iAnalyzer.Round(readingData.BaseCoe.Param[i], 5));
                    }
                    sb.Append("\n");
                }
            }
            // Skipped when SelfHeat is NaN. The value is multiplied by 1000 to match the (mK)
            // label, so 0.0023 prints as 2.3 after rounding to 2 digits.
            if (readingData.EnableSelfHeat && !double.IsNaN(readingData.SelfHeat))
            {
                sb.Append(string.Format("{0}(mK)", "LANTAFEN_Apps_SelfHeatEffect"));
                sb.Append("\t");
                sb.Append(Comm.Data.Common.iAnalyzer.Round(readingData.SelfHeat * 1000, 2));
                sb.Append("\n");
            }
            // Same table shape as the base coefficients, written only when the zero-power option
            // is on and a result exists.
            if (readingData.EnableZeroPower && readingData.ZeroCoefficient != null)
            {
                sb.Append("\n");
                sb.Append("LANTAFEN_Apps_SensorTest_ZeroPowerIndex");
                sb.Append("\n");
                sb.Append("LANTAFEN_Apps_SPRT_Item");
                sb.Append("\t");
                sb.Append("LANTAFEN_Apps_SPRT_Value");
                sb.Append("\n");
                for (int i = 0; i < readingData.ZeroCoefficient.ParamDescription.Length; i++)
                {
                    sb.Append(readingData.ZeroCoefficient.ParamDescription[i]);
                    sb.Append("\t");
                    if (readingData.ZeroCoefficient.Param.Length > i)
                    {
                        sb.Append(Comm.Data.Common.iAnalyzer.Round(readingData.ZeroCoefficient.Param[i], 5));
                    }
                    sb.Append("\n");
                }
            }
            return sb.ToString();
        }
        /// <summary>
        /// Multi-column layout: header block, up to two reference sensors, controller and UUT
        /// lines, then a reading table whose columns depend on IsRefWithCjc, IsUUTWithRawValue and
        /// IsUUTWithCjc, an optional tolerance table and the base coefficients.
        /// </summary>
        private static String GetCsv(PBDataSaveModel_SE readingData)
        {
            var unit = Domain.Thermology.TemperatureUnit.Parse(readingData.SystemTEMPUnitName);
            var sb = new StringBuilder();
            sb.Append(string.Format("{0}\t", "Documenting_Name"));
            sb.Append(string.Format("{0}\t", "Operator"));
            sb.Append(string.Format("{0}\t", "EndTime"));
            sb.Append(string.Format("{0}\t", "LANTAFEN_Note"));
            sb.Append("\n");
            sb.Append(readingData.TestName + "\t");
            sb.Append(readingData.Operator + "\t");
            sb.Append(readingData.LastUpdateTime.ToString("yyyy-MM-dd HH:mm:ss") + "\t");
            sb.Append(readingData.Note + "\t");
            sb.Append("\n\n");
            sb.Append("Task_REF");
            sb.Append("\n");
            if (readingData.IsRef1Online)
            {
                sb.Append("Ref-1\t");
                sb.Append("LANTAFEN_Sensor_Name");//传感器名字
                sb.Append("\t");
                sb.Append(readingData.Ref1SensorName);
                sb.Append("\t");
                sb.Append("LANTAFEN_SN");//传感器SN
                sb.Append("\t");
                sb.Append(readingData.Ref1SensorSN);
                sb.Append("\t");
            }
            // Reference 2 opens with its own \n so it sits under reference 1; if only reference 2
            // is online, a blank line follows Task_REF.
            if (readingData.IsRef2Online)
            {
                sb.Append("\n");
                sb.Append("Ref-2\t");
                sb.Append("LANTAFEN_Sensor_Name");//传感器名字
                sb.Append("\t");
                sb.Append(readingData.Ref2SensorName);
                sb.Append("\t");
                sb.Append("LANTAFEN_SN");//传感器SN
                sb.Append("\t");
                sb.Append(readingData.Ref2SensorSN);
                sb.Append("\t");
            }
            if (readingData.IsControllerOnline)
            {
                sb.Append("\n");
                sb.Append(string.Format("{0}:\t", "Temperature_Sources"));//温度源序列号
                sb.Append(readingData.ControllerSN);
            }
            sb.Append("\n");
            sb.Append("UUT\t");
            sb.Append("LANTAFEN_Sensor_Name");//传感器名字
            sb.Append("\t");
            sb.Append(readingData.UUTSensorName);
            sb.Append("\t");
            sb.Append("LANTAFEN_SN");//传感器SN
            sb.Append("\t");
            sb.Append(readingData.UUTSensorSN);
            sb.Append("\n");
            sb.Append("\n");
            sb.Append(string.Format("{0}({1})\t", "LANTAFEN_Setpoint", unit.Display));
            sb.Append(string.Format("REF({0})\t", unit.Display));
            // The REF electrical column is written unconditionally; only the CJC columns and the
            // UUT raw column are optional, and the row code below must add the same optional
            // columns in the same order.
            sb.Append(string.Format("REF({0})\t", readingData.RefElecUnitName));
            if (readingData.IsRefWithCjc)
            {
                sb.Append(string.Format("REF CJC({0})\t", unit.Display));
            }
            sb.Append(string.Format("UUT({0})\t", readingData.UUTUnitName));
            if (readingData.IsUUTWithRawValue)
            {
                sb.Append(string.Format("UUT({0})\t", readingData.UUTElecUnitName));
            }
            if (readingData.IsUUTWithCjc)
            {
                sb.Append(string.Format("UUT CJC({0})\t", unit.Display));
            }
            sb.Append("\n");

            // DataRef and DataTest may be shorter than SetPointCount: a missing entry becomes an
            // empty array, so its rows are padded with tabs. SetPointsValue is still indexed
            // directly.
            for (int spIndex = 0; spIndex < readingData.SetPointCount; spIndex++)
            {
                var dataRef = readingData.DataRef.Count > spIndex ? readingData.DataRef[spIndex].Data : new DataCellPB[0];
                var dataTest = readingData.DataTest.Count > spIndex ? readingData.DataTest[spIndex].Data : new DataCellPB[0];
                for (int i = 0; i < readingData.ReadingCount; i++)
                {
                    sb.Append(
                            Comm.Data.Common.iAnalyzer.Round(
                                Domain.UnitConverter.Transfer(readingData.SetPointsValue[spIndex],
                                    Domain.Thermology.TemperatureUnit.C, unit), 4));
                    sb.Append("\t");

                    // A stored entry whose Data is null leaves only the set point on each row,
                    // unlike a missing entry, which is padded with tabs.
                    if (dataRef == null || dataTest == null)//没有仪表数据
                    {
                        sb.Append(("\n"));
                        continue;
                    }                    

                    // REF cells in header order: converted temperature, electrical value, then the
                    // CJC temperature when enabled.
                    if (dataRef.Length > i)
                    {
                        sb.Append(
                            Comm.Data.Common.iAnalyzer.Round(
                                Domain.UnitConverter.Transfer(dataRef[i].TempValueCelsius, Domain.Thermology.TemperatureUnit.C,
                                    unit), 6));
                        sb.Append("\t");
                        sb.Append(Comm.Data.Common.iAnalyzer.Round(dataRef[i].ElectricalValue, 6));
                        if (readingData.IsRefWithCjc)
                        {
                            sb.Append("\t");
                            sb.Append(
                                Comm.Data.Common.iAnalyzer.Round(
                                    Domain.UnitConverter.Transfer(dataRef[i].CJCValueCelsius,
                                        Domain.Thermology.TemperatureUnit.C, unit), 6));
                        }

                    }
                    else
                    {
                        // Padding for a missing REF reading. With data the text after the set
                        // point is T, tab, E, optional tab and C, then the tab below; without data
                        // it is a tab, an optional tab, then the tab below. Either way the UUT
                        // value starts after 2 tabs, or 3 with REF CJC.
                        sb.Append("\t");
                        if (readingData.IsRefWithCjc)
                        {
                            sb.Append("\t");
                        }
                    }
                    sb.Append("\t");
                    // UUT cells in header order: converted temperature, then raw electrical value
                    // and CJC temperature when their flags are set.
                    if (dataTest.Length > i)
                    {
                        sb.Append(
                            Comm.Data.Common.iAnalyzer.Round(
                                Domain.UnitConverter.Transfer(dataTest[i].TempValueCelsius, Domain.Thermology.TemperatureUnit.C,
                                    unit), 6));
                        if (readingData.IsUUTWithRawValue)
                        {
                            sb.Append("\t");
                            sb.Append(Comm.Data.Common.iAnalyzer.Round(dataTest[i].ElectricalValue,6));
                        }
                        if (readingData.IsUUTWithCjc)
                        {
                            sb.Append("\t");
                            sb.Append(Comm.Data.Common.iAnalyzer.Round(
                                Domain.UnitConverter.Transfer(dataTest[i].CJCValueCelsius,
                                    Domain.Thermology.TemperatureUnit.C, unit),6));
                        }
                    }
                    else
                    {
                        // Padding for a missing UUT reading; nothing else follows on the row, so
                        // these tabs only fill trailing cells.
                        sb.Append("\t");
                        if (readingData.IsUUTWithCjc)
                        {
                            sb.Append("\t");
                        }
                    }

                    sb.Append("\n");
                }
            }
            // Tolerance table with one row per set point and its indication error; a set point
            // beyond ErrorTemp.Count gets an empty error cell.
            if (readingData.IsWithTolerance)
            {
                sb.Append("\n");
                sb.Append(string.Format("{0}({1})\t", "LANTAFEN_Setpoint", unit.Display));
                sb.Append(string.Format("∆t({0})", unit.Display));
                sb.Append("\n");
                for (int spIndex = 0; spIndex < readingData.SetPointCount; spIndex++)
                {
                    sb.Append(
                            Comm.Data.Common.iAnalyzer.Round(
                                Domain.UnitConverter.Transfer(readingData.SetPointsValue[spIndex],
                                    Domain.Thermology.TemperatureUnit.C, unit), 4));
                    sb.Append("\t");

                    if (readingData.ErrorTemp.Count > spIndex)
                    {
                        // The error is a difference, so Transfer(0.0) is subtracted to remove the
                        // zero offset of the target scale. With Fahrenheit output and the usual
                        // conversion, an error of 0.5 becomes 32.9 - 32 = 0.9.
                        sb.Append(
                            Comm.Data.Common.iAnalyzer.Round(
                                Domain.UnitConverter.Transfer(readingData.ErrorTemp[spIndex].IndicationError,
                                    Domain.Thermology.TemperatureUnit.C, unit)
                                - Domain.UnitConverter.Transfer(0.0,
                                    Domain.Thermology.TemperatureUnit.C, unit), 4));
                    }
                    sb.Append("\n");
                }
            }
            // Base coefficient table in the same shape as in GetSPRTCsv; this layout writes no
            // self-heat or zero-power sections.
            if (readingData.BaseCoe != null)
            {
                sb.Append("\n");
                sb.Append("LANTAFEN_Apps_ReferenceIndex");
                sb.Append("\n");
                sb.Append("LANTAFEN_Apps_SPRT_Item");
                sb.Append("\t");
                sb.Append("LANTAFEN_Apps_SPRT_Value");
                sb.Append("\n");
                for (int i = 0; i < readingData.BaseCoe.ParamDescription.Length; i++)
                {
                    sb.Append(readingData.BaseCoe.ParamDescription[i]);
                    sb.Append("\t");
                    if (readingData.BaseCoe.Param.Length > i)
                    {
                        sb.Append(Comm.Data.Common.iAnalyzer.Round(readingData.BaseCoe.Param[i], 5));
                    }
                    sb.Append("\n");
                }
            }
            return sb.ToString();
        }
    }

    /// <summary>
    /// Wraps one set point's readings in a single array so a list of them can be stored; the
    /// parameterless constructor leaves Data null, which the export methods treat as no readings.
    /// </summary>
    [ProtoContract]
    public class PBData
    {
        public PBData() { }

        /// <summary>
        /// Copies each DataCell into a new DataCellPB, keeping the order; data must be non-null,
        /// and an empty array gives an empty Data array, not null.
        /// </summary>
        public PBData(DataCell[] data)
        {
            var len = data.Count();
            Data = new DataCellPB[len];
            for (int i = 0; i < len; i++)
                Data[i] = new DataCellPB(data[i]);
        }

        [ProtoMember(1)]
        public DataCellPB[] Data { get; set; }
    }

    /// <summary>
    /// Stored form of one reading as three plain doubles; unlike DataCell, its values start at 0
    /// rather than NaN when built with the parameterless constructor.
    /// </summary>
    [ProtoContract]
    public class DataCellPB
    {
        public DataCellPB() { }

        /// <summary>
        /// Copies the three values, so a DataCell value that was never set carries NaN into the
        /// stored record.
        /// </summary>
        public DataCellPB(DataCell data)
        {
            TempValueCelsius = data.TempValueCelsius;
            ElectricalValue = data.ElectricalValue;
            CJCValueCelsius = data.CJCValueCelsius;
        }

        [ProtoMember(1)]
        public double TempValueCelsius { get; set; }

        [ProtoMember(2)]
        public double ElectricalValue { get; set; }

        [ProtoMember(3)]
        public double CJCValueCelsius { get; set; }
    }

    /// <summary>
    /// Live reading whose three values start as NaN, so a value never measured can be told apart
    /// from a real zero.
    /// </summary>
    [ProtoContract]
    public class DataCell
    {
        private double _tempValueCelsius = double.NaN;
        [ProtoMember(1)]
        public double TempValueCelsius
        {
            get { return _tempValueCelsius; }
            set { _tempValueCelsius = value; }
        }

        private double _electricalValue = double.NaN;
        [ProtoMember(2)]
        public double ElectricalValue
        {
            get { return _electricalValue; }
            set { _electricalValue = value; }
        }

        private double _cjcValueCelsius = double.NaN;
        [ProtoMember(3)]
        public double CJCValueCelsius
        {
            get { return _cjcValueCelsius; }
            set { _cjcValueCelsius = value; }
        }
    }

    /// <summary>
    /// Result for one set point; GetCsv prints only IndicationError, read as Celsius and converted
    /// as a temperature difference.
    /// </summary>
    [ProtoContract]
    public class TestError
    {
        [ProtoMember(1)]
        public double IndicationError { get; set; }

        [ProtoMember(2)]
        public bool IsPassed { get; set; }

        public TestError()
        {
        }
    }

    /// <summary>
    /// Pairs coefficient values with their labels by index; export walks the labels and prints a
    /// value only where Param has the same index.
    /// </summary>
    [ProtoContract]
    public class CoefficientResult
    {
        private double[] _param;
        private string[] _paramDescription;

        [ProtoMember(1)]
        public double[] Param
        {
            get { return _param; }
            set { _param = value; }
        }

        [ProtoMember(2)]
        public string[] ParamDescription
        {
            get { return _paramDescription; }
            set { _paramDescription = value; }
        }
    }


    /// <summary>
    /// 采切换单元数据存储
    /// </summary>
    [ProtoContract]
    public class PBDataSaveModel_SW:PBDataSaveModelBase
    {
        private String testName = string.Empty;

        [ProtoMember(1)]
        public override string TestName
        {
            get { return testName; }
            set { testName = value; }
        }

        private String _operator = string.Empty;
        [ProtoMember(2)]
        public override string Operator
        {
            get { return _operator; }
            set { _operator = value; }
        }

        private DateTime startTime = System.DateTime.Now;
        /// <summary>
        /// This record stores a start time under tag 3 and LastUpdateTime under tag 4, unlike the
        /// SE model, so the tag numbers of the two models differ.
        /// </summary>
        [ProtoMember(3)]
        public override DateTime StartTime
        {
            get { return startTime; }
            set { startTime = value; }
        }

        private DateTime lastUpdateTime = System.DateTime.Now;
        [ProtoMember(4)]
        public override DateTime LastUpdateTime
        {
            get { return lastUpdateTime; }
            set { lastUpdateTime = value; }
        }

        private String note = string.Empty;
        [ProtoMember(5)]
        public String Note
        {
            get { return note; }
            set { note = value; }
        }

        private String _refName = string.Empty;
        [ProtoMember(6)]
        public String RefName
        {
            get { return _refName; }
            set { _refName = value; }
        }

        [ProtoMember(7)]
        public String RefMeasureItem { get; set; }

        /// <summary>
        /// Digit count passed to iAnalyzer.Round for every reading value in the export.
        /// </summary>
        [ProtoMember(8)]
        public Int32 Decimals { get; set; }

        [ProtoMember(9)]
        public SwitchCategory SwCategory { get; set; }

        /// <summary>
        /// Number of test cycles; it defaults to 8 and sets how many Close and Open row pairs the
        /// export writes.
        /// </summary>
        private int _testCount = 8;
        [ProtoMember(10)]
        public int TestCount
        {
            get { return _testCount; }
            set { _testCount = value; }
        }

        private bool controllerEnable = false;
        [ProtoMember(11)]
        public bool ControllerEnable
        {
            get { return controllerEnable; }
            set { controllerEnable = value; }
        }

        [ProtoMember(12)]
        public String ControllerSN { get; set; }

        [ProtoMember(13)]
        public String RefSensorInfo { get; set; }

        private NPLCType _nplc = NPLCType.Fast;
        [ProtoMember(14)]
        public NPLCType Nplc
        {
            get { return _nplc; }
            set { _nplc = value; }
        }

        [ProtoMember(15)]
        public Byte ModuleIndex { get; set; }

        /// <summary>
        /// Readings keyed first by channel name, then by 0-based test index; an absent channel or
        /// index exports as NaN cells.
        /// </summary>
        [ProtoMember(16)]
        public Dictionary<String, Dictionary<Int32, SwActionInfo>> Data { get; set; }

        [ProtoMember(17)]
        public String Unit { get; set; }

        /// <summary>
        /// The order of this list fixes the column order of the export; channels present in Data
        /// but not named here are not written.
        /// </summary>
        [ProtoMember(18)]
        public List<String> ChannelName { get; set; }

        [ProtoMember(19)]
        public override Guid FileGuid { get; set; }

        /// <summary>
        /// Writes header, reference and settings lines, then a table of 2 × TestCount rows. With
        /// TestCount 2 and channels A and B the rows are 1 Close, 1 Open, 2 Close, 2 Open, each
        /// with one value for A and one for B. ChannelName and Data must be non-null.
        /// </summary>
        public override string GetCsvFromPB()
        {
            var sb = new StringBuilder();

            sb.Append(string.Format("{0}\t", "Documenting_Name"));
            sb.Append(string.Format("{0}\t", "Operator"));
            sb.Append(string.Format("{0}\t", "LANTAFEN_Note"));
            sb.Append(string.Format("{0}\t", "StartTime"));
            sb.Append(string.Format("{0}\t", "EndTime"));
            sb.Append("\n");
            
            sb.Append(TestName + "\t");
            sb.Append(Operator + "\t");
            sb.Append(Note + "\t");
            sb.Append(StartTime.ToString("yyyy-MM-dd HH:mm:ss") + "\t");
            sb.Append(LastUpdateTime.ToString("yyyy-MM-dd HH:mm:ss") + "\t");
            sb.Append("\n\n");

            
            sb.Append("Ref:\t");
            sb.Append(RefName);
            sb.Append("\t");
            sb.Append(RefMeasureItem);
            sb.Append("\t");

            if (ControllerEnable)
            {
                sb.Append("\n");
                sb.Append(string.Format("{0}:\t", "Temperature_Sources"));
                sb.Append(ControllerSN);
            }
            sb.Append("\n");
            sb.Append("SwitchCategory_Category");
            sb.Append("\t");
            sb.Append(SwCategory.ToString());
            sb.Append("\t");
            sb.Append("DisplayNPLC");
            sb.Append("\t");
            sb.Append(Nplc.ToString());
            sb.Append("\t");
            sb.Append("LANTAFEN_Apps_SwitchTestCount");
            sb.Append("\t");
            sb.Append(TestCount.ToString());
            sb.Append("\n");


            // Unit is parsed as a temperature unit only for its Display text in the column
            // headers; readings are printed as stored, with no conversion.
            var dispUnit = Domain.Thermology.TemperatureUnit.Parse(Unit);

            sb.Append("\n");
            sb.Append("Count");
            sb.Append('\t');
            sb.Append("Status");
            foreach (var _channelName in ChannelName)
            {
                sb.Append('\t');
                sb.Append(string.Format("{0}({1})", _channelName, dispUnit.Display));
            }
            sb.Append('\n');
            // Row labels are 1-based while Data is looked up with the 0-based i.
            for (int i = 0; i < TestCount; i++)
            {
                sb.Append((i + 1).ToString());
                sb.Append('\t');
                sb.Append("Close");

                // Each list gets exactly one entry per channel, in ChannelName order, so the Close
                // and Open rows line up with the header columns.
                List<double> close = new List<double>();
                List<double> open = new List<double>();
                foreach (var _chanelName in ChannelName)
                {
                    if (Data.ContainsKey(_chanelName))
                    {
                        if (Data[_chanelName].ContainsKey(i))
                        {
                            var actionInfo = Data[_chanelName][i];
                            // A false flag yields NaN for that action even if a value was stored.
                            if (actionInfo.IsCloseActioned)
                            {
                                close.Add(actionInfo.CloseActionValue);
                            }
                            else
                            {
                                close.Add(double.NaN);
                            }
                            if (actionInfo.IsOpenActioned)
                            {
                                open.Add(actionInfo.OpenActionValue);
                            }
                            else
                            {
                                open.Add(double.NaN);
                            }
                            // Skips the NaN pair below, which is reached only when the channel or
                            // the test index is absent.
                            continue;
                        }
                    }
                    close.Add(double.NaN);
                    open.Add(double.NaN);
                }
                for(int j = 0;j<close.Count;j++)
                {
                    sb.Append('\t');
                    sb.Append(Comm.Data.Common.iAnalyzer.Round(close[j], Decimals));
                }

                sb.Append('\n');
                sb.Append((i + 1).ToString());
                sb.Append('\t');
                sb.Append("Open");
                for (int j = 0; j < open.Count; j++)
                {
                    sb.Append('\t');
                    sb.Append(Comm.Data.Common.iAnalyzer.Round(open[j], Decimals));
                }
                sb.Append('\n');
            }

            return sb.ToString();
        }
    }

    /// <summary>
    /// Result of one test cycle on one channel; each action's value is exported only when its flag
    /// is set.
    /// </summary>
    [ProtoContract]
    public class SwActionInfo
    {
        [ProtoMember(1)]
        public Boolean IsCloseActioned { get; set; }

        [ProtoMember(2)]
        public Double CloseActionValue { get; set; }

        [ProtoMember(3)]
        public Boolean IsOpenActioned { get; set; }

        [ProtoMember(4)]
        public Double OpenActionValue { get; set; }
    }

    #endregion
}
