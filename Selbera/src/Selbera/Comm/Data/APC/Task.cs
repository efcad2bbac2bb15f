/*
 * Decodes one task record held as a fixed-layout struct, turning its raw bytes, codes and fixed
 * buffers into typed properties and export text. Each property decodes the stored fields again on
 * every read and caches nothing, so the struct holds no state beyond its fields. Small code tables
 * turn bytes into enums, unit names and digit counts, and the two-element buffers keep the
 * as-found value at index 0 and the as-left value at index 1. The calibration readers split the
 * as-found and as-left result tables into six series for each cycle. TaskToString then combines
 * all of these into one colon-separated line whose layout depends on the task type and the test
 * status.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Selbera.Comm.Data.Common;
using Selbera.Domain.Mechanics;
using Selbera.Comm.Common.Data;
using TransferFunction = Selbera.Comm.Common.Data.DataEnumeration.TransferFunction;
using TestDataType = Selbera.Comm.Common.Data.DataEnumeration.TestDataType;

namespace Selbera.Comm.Data.APC
{
	[Serializable]
	public unsafe partial struct Task
	{
		/// <summary>
		/// Reads one task record laid out as a fixed-size struct. The field order and the
		/// fixed-buffer sizes set the struct's layout, so reordering, resizing or inserting a field
		/// shifts every field after it. Most two-byte buffers hold the as-found value at index 0
		/// and the as-left value at index 1.
		/// </summary>
		public const int MAX_CAL_POINT_COUNT = 17;
		/// <summary>
		/// Raw type code of the task. TaskingType decodes it, and TaskToString picks its line
		/// layout from the decoded value.
		/// </summary>
		private byte _taskType;
		/// <summary>
		/// Task name bytes. A name shorter than 16 bytes ends with a zero byte; a name of exactly
		/// 16 bytes has no terminator, and TaskName stops at the end of the buffer instead.
		/// </summary>
		unsafe private fixed byte _fileName[16];
		/// <summary>
		/// Pressure form code, decoded by PressureType. Only 0, 1 and 2 have names.
		/// </summary>
		private byte _pressureForm;
		/// <summary>
		/// Output kind code. It chooses the unit rule in OutputingUnit and GetOutputingUnit: 0
		/// always means "mA", and 1 and 2 take a pressure unit from _outputUnit. OutputingType
		/// casts it straight to TaskOutputingType.
		/// </summary>
		private byte _outputType;
		/// <summary>
		/// Lower end of the output range. Switch and transmitter export lines write this pair where
		/// the other task types write the input range.
		/// </summary>
		private double _outputLowerValue;
		private double _outputUpperValue;
		/// <summary>
		/// Index into a pressure unit table. The unit it names depends on the firmware version,
		/// because GetOutputingUnit switches between a 12-entry table and a 14-entry table.
		/// </summary>
		private byte _outputUnit;
		/// <summary>
		/// Input kind code: 0 is current, 1 is voltage, and 2 to 5 are pressure kinds that take
		/// their unit from _inputUnit.
		/// </summary>
		private byte _inputType;
		/// <summary>
		/// Lower end of the input range. Switch tasks read this field and _inputUpperValue again as
		/// the deadband minimum and maximum, so one stored pair has two meanings that depend on the
		/// task type.
		/// </summary>
		private double _inputLowerValue;
		private double _inputUpperValue;
		private byte _inputUnit;
		/// <summary>
		/// Stored as a byte and exposed by CheckedVeracityItem as a float, so it only ever holds
		/// whole numbers from 0 to 255.
		/// </summary>
		private byte _checkedVeracityItem;
		private byte _rdErrorItem;
		/// <summary>
		/// Range error value. Besides being exported, it takes part in the pressure format flag,
		/// which TaskToString writes as 1 only when this value is below 1.
		/// </summary>
		private float _rangeErrorValue;
		private float _readErrorValue;
		/// <summary>
		/// Full-scale percentage as a whole-number byte that FSPercent widens to float.
		/// </summary>
		private byte _fsPercent;
		/// <summary>
		/// Number of test points in use. It sizes CalibrationPointValue (capped at 17), sets how
		/// many points the calibration readers return, and sets the length of every point loop in
		/// TaskToString.
		/// </summary>
		private byte _calibrationPointNum;
		/// <summary>
		/// Up to 17 nominal test point values. Only the first _calibrationPointNum entries are
		/// returned by CalibrationPointValue.
		/// </summary>
		unsafe private fixed double _calibrationPointValue[MAX_CAL_POINT_COUNT];
		/// <summary>
		/// Configured number of cycles, exposed as Cycles. The export loops run once per cycle from
		/// this value.
		/// </summary>
		private byte _runTimes;
		/// <summary>
		/// Resolution value, exposed as Resolution. _checkedDiagraphBit beside it is exposed as
		/// ResolutionBit.
		/// </summary>
		private float _checkedDiagraphValue;
		private byte _checkedDiagraphBit;
		/// <summary>
		/// Tapped flag. Any nonzero byte reads as tapped. When it is zero, the untapped difference
		/// columns of a pressure export are written as 0.
		/// </summary>
		private byte _isKnock;
		/// <summary>
		/// Signal code exposed as Signal. The transmitter export swaps codes 5 and 6 before writing
		/// it.
		/// </summary>
		private byte _signal;

		/// <summary>
		/// Transfer function code. Stored 0 and 1 decode to enum members whose values are one
		/// higher, as XmittransferFuncion shows.
		/// </summary>
		private byte _convertFunction;
		/// <summary>
		/// HART flag; any nonzero byte makes IsHARTXmit true.
		/// </summary>
		private byte _isHART;
		/// <summary>
		/// Code for the HART variable in use, decoded by HARTXmitVType.
		/// </summary>
		private byte _whichHARTMeasure;
		/// <summary>
		/// HART tag bytes, zero-terminated when shorter than 9, read by HARTXmitTag.
		/// </summary>
		unsafe private fixed byte _hartTag[9];
		/// <summary>
		/// Switch trip kind code, decoded by TripType.
		/// </summary>
		private byte _switchType;
		/// <summary>
		/// Switch tolerance and trip value as doubles, exposed as STTolerance and STSetpoint. The
		/// switch export writes only the setpoint.
		/// </summary>
		private double _switchTolerance;
		private double _switchTripValue;

		/// <summary>
		/// Its 22 bytes fix the offset of every field after it, including both timestamps, so it
		/// must keep this size even though no decoding member reads it.
		/// </summary>
		unsafe private fixed byte _runDate[22];
		/// <summary>
		/// Date and time of the as-found test. AsFoundTime builds a DateTime from its Year, Month,
		/// Day, Hour, Minute and Second parts.
		/// </summary>
		private aDateTime _asFoundeTime;
		private aDateTime _asLeftTime;
		/// <summary>
		/// Data format per stage. The pressure export turns format 1 into its format flag together
		/// with the range error test.
		/// </summary>
		unsafe private fixed byte _dataFormate[2];
		/// <summary>
		/// Ambient temperature per stage as floats.
		/// </summary>
		unsafe private fixed float _temperatureValue[2];
		/// <summary>
		/// Ambient humidity per stage as whole-number bytes.
		/// </summary>
		unsafe private fixed byte _humidityValue[2];
		/// <summary>
		/// Performed code. Status decodes 1 to 3, while the export writes "1" for any nonzero byte.
		/// </summary>
		private byte _isPerformed;
		/// <summary>
		/// Four codes rather than two, because high and low ranges each keep an as-found and an
		/// as-left code. The getters turn each code into a digit count.
		/// </summary>
		unsafe private fixed byte _pressureIBitNum[4];
		/// <summary>
		/// Two codes per stage, each turned into a digit count by its getter. The same holds for
		/// _couloMBitNum and _couloSBitNum below.
		/// </summary>
		unsafe private fixed byte _pressureEBitNum[2];
		unsafe private fixed byte _couloMBitNum[2];
		unsafe private fixed byte _couloSBitNum[2];
		/// <summary>
		/// Process mode code per stage, decoded by AsFoundProcessMode and AsLeftProcessMode.
		/// </summary>
		unsafe private fixed byte _strockMode[2];
		/// <summary>
		/// Standard digit setting per stage, written in every export that has test data.
		/// </summary>
		unsafe private fixed byte _standardBit[2];
		/// <summary>
		/// Cycles recorded for each stage. The export does not use these counts; it takes the
		/// configured Cycles.
		/// </summary>
		unsafe private fixed byte _taskReportRunTimesCount[2];
		/// <summary>
		/// Test point counts recorded for each stage, exposed as AsFoundCalPointCount and
		/// AsLeftCalPointCount.
		/// </summary>
		unsafe private fixed byte _taskReportCheckPointCount[2];
		unsafe private fixed byte _taskReportUpOrDown[2];
		/// <summary>
		/// Sized for 17 points × 6 series × 3 cycles × 2 (as-found and as-left), which is 612
		/// floats. The calibration-data readers walk the series in blocks of 17.
		/// </summary>
		unsafe private fixed float _calibrationPointResultValue[MAX_CAL_POINT_COUNT*6*3*2];

		/// <summary>
		/// Type codes 0 to 6 are mapped. Any other code is treated as None.
		/// </summary>
		public PressureGaugeType TaskingType
		{
			// Each case returns the member with the same number, so for codes 0 to 6 this matches
			// a plain cast. The only effect of the switch is to clamp codes 7 to 255 to None.
			get { 
				switch (_taskType)
				{
					case 0:
						return PressureGaugeType.None;
					case 1:
						return PressureGaugeType.Pressure;
					case 2:
						return PressureGaugeType.Temperature;
					case 3:
						return PressureGaugeType.RPTTransmission;
					case 4:
						return PressureGaugeType.Switch;
					case 5:
						return PressureGaugeType.APG;
					case 6:
						return PressureGaugeType.Multiple;
					default:
						return PressureGaugeType.None;
				}
			}
		}

		/// <summary>
		/// Reads up to 16 bytes and stops at the first zero. Each byte becomes one char, so
		/// non-ASCII bytes map to code points 128–255.
		/// </summary>
		public string TaskName
		{
			get 
			{
				// A fixed statement pins the buffer, because a fixed-size buffer inside a struct
				// can only be reached through a pointer while its storage cannot move.
				StringBuilder sb = new StringBuilder();
				fixed(byte* pByte = _fileName)
				{
					for (int i = 0; i < 16; i++)
					{
						if (pByte[i] == 0)
						{
							break;
						}

						sb.Append((char)pByte[i]);
					}
				}

				return sb.ToString();
			}
		}

		/// <summary>
		/// Codes 0 to 2 are mapped. Anything else gives None.
		/// </summary>
		public PressureType PressureType
		{
			// Maps code 0 to Guage, 1 to ABS and 2 to Sealed.
			get { 
				switch (_pressureForm)
				{ 
					case 0:
						return PressureType.Guage;
					case 1:
						return PressureType.ABS;
					case 2:
						return PressureType.Sealed;
					default:
						return PressureType.None; 
				}
			}
		}

		public TaskOutputingType OutputingType
		{
			// A plain cast with no range check, so a code with no named TaskOutputingType member
			// comes out as an unnamed enum value rather than a default.
			get { return (TaskOutputingType)_outputType; }
		}

		public double OutputingLow
		{
			get { return _outputLowerValue; }
		}

		public double OutputingHigh
		{
			get { return _outputUpperValue; }
		}

		/// <summary>
		/// Uses the 12-entry unit table whatever the firmware version. GetOutputingUnit picks the
		/// table by version.
		/// </summary>
		public string OutputingUnit
		{
			// Worked cases: output type 1 with unit code 3 gives "psi"; output type 0 gives "mA"
			// whatever the unit code; output type 2 with unit code 12 matches no case and gives an
			// empty string. TaskToString uses this form for the switch and transmitter lines.
			get { 
				string result = string.Empty;
				switch (_outputType)
				{
					case 1:
					case 2:
						switch (_outputUnit)
						{
							case 0:
								// Enum ToString gives the member name, so the text matches the
								// identifier exactly, including kg_cm2 with its underscore.
								result = PressureUnit.Pa.ToString();
								break;
							case 1:
								result = PressureUnit.kPa.ToString();
								break;
							case 2:
								result = PressureUnit.MPa.ToString();
								break;
							case 3:
								result = PressureUnit.psi.ToString();
								break;
							case 4:
								result = PressureUnit.bar.ToString();
								break;
							case 5:
								result = PressureUnit.mbar.ToString();
								break;
							case 6:
								result = PressureUnit.inHg.ToString();
								break;
							case 7:
								result = PressureUnit.mmHg.ToString();
								break;
							case 8:
								result = PressureUnit.inH2O.ToString();
								break;
							case 9:
								result = PressureUnit.mmH2O.ToString();
								break;
							case 10:
								result = PressureUnit.kg_cm2.ToString();
								break;
							case 11:
								result = PressureUnit.hPa.ToString();
								break;
						}
						break;
					case 0:
						result = "mA";
						break;
				}

                return result; 
			}
		}

        /// <summary>
        /// Version-aware form of OutputingUnit. Output types 1 and 2 map the unit code to a
        /// pressure unit, and type 0 is always "mA". Any unlisted type or unit code yields an empty
        /// string.
        /// </summary>
        public string GetOutputingUnit(iVersion iv)
        {
            // These firmware versions use the 12-entry unit table, where code 11 is hPa. All other
            // versions use the 14-entry table, where codes 11 and 12 are the 20 °C water-column
            // units and 13 is hPa. The same stored code can therefore name different units
            // depending on the version.
            if ((iv.MajorVersion == 1 && iv.MinorVersion < 27) || (iv.MajorVersion == 2 && iv.MinorVersion < 21) || (iv.MajorVersion == 3) || (iv.MajorVersion == 5 && iv.MinorVersion < 26))
            {
                // Worked cases for the test above: 1.26 and 2.20 take this branch, 1.27 and 2.21
                // do not; every 3.x takes it; 5.25 takes it but 5.26 does not; majors 4, 6 and
                // above and 0 always take the other branch.
                string result = string.Empty;
                switch (_outputType)
                {
                    case 1:
                    case 2:
                        switch (_outputUnit)
                        {
                            case 0:
                                result = PressureUnit.Pa.ToString();
                                break;
                            case 1:
                                result = PressureUnit.kPa.ToString();
                                break;
                            case 2:
                                result = PressureUnit.MPa.ToString();
                                break;
                            case 3:
                                result = PressureUnit.psi.ToString();
                                break;
                            case 4:
                                result = PressureUnit.bar.ToString();
                                break;
                            case 5:
                                result = PressureUnit.mbar.ToString();
                                break;
                            case 6:
                                result = PressureUnit.inHg.ToString();
                                break;
                            case 7:
                                result = PressureUnit.mmHg.ToString();
                                break;
                            case 8:
                                result = PressureUnit.inH2O.ToString();
                                break;
                            case 9:
                                result = PressureUnit.mmH2O.ToString();
                                break;
                            case 10:
                                result = PressureUnit.kg_cm2.ToString();
                                break;
                            case 11:
                                result = PressureUnit.hPa.ToString();
                                break;
                        }
                        break;
                    case 0:
                        result = "mA";
                        break;
                }

                return result;
            }
            else
            {
                // In this table, unit code 11 names inH2O_20C. The same stored 11 reads as hPa
                // under the older firmware above, so a record must be decoded with the version it
                // was written under.
                string result = string.Empty;
                switch (_outputType)
                {
                    case 1:
                    case 2:
                        switch (_outputUnit)
                        {
                            case 0:
                                result = PressureUnit.Pa.ToString();
                                break;
                            case 1:
                                result = PressureUnit.kPa.ToString();
                                break;
                            case 2:
                                result = PressureUnit.MPa.ToString();
                                break;
                            case 3:
                                result = PressureUnit.psi.ToString();
                                break;
                            case 4:
                                result = PressureUnit.bar.ToString();
                                break;
                            case 5:
                                result = PressureUnit.mbar.ToString();
                                break;
                            case 6:
                                result = PressureUnit.inHg.ToString();
                                break;
                            case 7:
                                result = PressureUnit.mmHg.ToString();
                                break;
                            case 8:
                                result = PressureUnit.inH2O.ToString();
                                break;
                            case 9:
                                result = PressureUnit.mmH2O.ToString();
                                break;
                            case 10:
                                result = PressureUnit.kg_cm2.ToString();
                                break;
                            case 11:
                                result = PressureUnit.inH2O_20C.ToString();
                                break;
                            case 12:
                                result = PressureUnit.mmH2O_20C.ToString();
                                break;
                            case 13:
                                result = PressureUnit.hPa.ToString();
                                break;
                        }
                        break;
                    case 0:
                        result = "mA";
                        break;
                }

                return result;
            }
        }

		/// <summary>
		/// Plain cast with no range check, the same as OutputingType.
		/// </summary>
		public TaskInputingType InputingType
		{
			get { return (TaskInputingType)_inputType; }
		}

		public double InputingLow
		{
			get { return _inputLowerValue; }
		}

		public double InputingHigh
		{
			get { return _inputUpperValue; }
		}

		/// <summary>
		/// Types 2 to 5 map _inputUnit through the 12-entry unit table. An unlisted type or unit
		/// code yields an empty string.
		/// </summary>
		public string InputingUnit
		{
			get
			{
				// Worked cases: input type 1 gives "V" whatever the unit code; input type 4 with
				// unit code 2 gives "MPa"; input type 6 gives an empty string. Types 4 and 5 get a
				// unit here, unlike in GetInputingUnit.
				string result = string.Empty;
				switch (_inputType)
				{
					case 0:
						result = "mA";
						break;
					case 1:
						result = "V";
						break;
					case 2:
					case 3:
					case 4:
					case 5:
						switch (_inputUnit)
						{
							case 0:
								result = PressureUnit.Pa.ToString();
								break;
							case 1:
								result = PressureUnit.kPa.ToString();
								break;
							case 2:
								result = PressureUnit.MPa.ToString();
								break;
							case 3:
								result = PressureUnit.psi.ToString();
								break;
							case 4:
								result = PressureUnit.bar.ToString();
								break;
							case 5:
								result = PressureUnit.mbar.ToString();
								break;
							case 6:
								result = PressureUnit.inHg.ToString();
								break;
							case 7:
								result = PressureUnit.mmHg.ToString();
								break;
							case 8:
								result = PressureUnit.inH2O.ToString();
								break;
							case 9:
								result = PressureUnit.mmH2O.ToString();
								break;
							case 10:
								result = PressureUnit.kg_cm2.ToString();
								break;
							case 11:
								result = PressureUnit.hPa.ToString();
								break;
						}
						break;
				}

                return result;
			}
		}

        /// <summary>
        /// Version-aware unit lookup for the input side. Input type 1 is "V", and types 2 and 3 take
        /// their pressure unit from the _inputUnit code. Types 4 and 5, like any unlisted type, give an empty
        /// string.
        /// </summary>
        public string GetInputingUnit(iVersion iv)
        {
            if ((iv.MajorVersion == 1 && iv.MinorVersion < 27) || (iv.MajorVersion == 2 && iv.MinorVersion < 21) || (iv.MajorVersion == 3) || (iv.MajorVersion == 5 && iv.MinorVersion < 26))
            {
                // Uses the same firmware test as GetOutputingUnit, so the input and output sides
                // always pick the same unit table for one version.
                string result = string.Empty;
                switch (_inputType)
                {
                    case 0:
                        result = "mA";
                        break;
                    case 1:
                        result = "V";
                        break;
                    case 2:
                    case 3:
                        // The switch is on _inputUnit, so the result follows the input unit code.
                        switch (_inputUnit)
                        {
                            case 0:
                                result = PressureUnit.Pa.ToString();
                                break;
                            case 1:
                                result = PressureUnit.kPa.ToString();
                                break;
                            case 2:
                                result = PressureUnit.MPa.ToString();
                                break;
                            case 3:
                                result = PressureUnit.psi.ToString();
                                break;
                            case 4:
                                result = PressureUnit.bar.ToString();
                                break;
                            case 5:
                                result = PressureUnit.mbar.ToString();
                                break;
                            case 6:
                                result = PressureUnit.inHg.ToString();
                                break;
                            case 7:
                                result = PressureUnit.mmHg.ToString();
                                break;
                            case 8:
                                result = PressureUnit.inH2O.ToString();
                                break;
                            case 9:
                                result = PressureUnit.mmH2O.ToString();
                                break;
                            case 10:
                                result = PressureUnit.kg_cm2.ToString();
                                break;
                            case 11:
                                result = PressureUnit.hPa.ToString();
                                break;
                        }
                        break;
                    // Types 4 and 5 leave the result empty under both tables.
                    case 4:
                    case 5:
                        break;
                }

                return result;
            }
            else
            {
                // Newer firmware: unit codes 11 to 13 follow the 14-entry table, as in the
                // output-side lookup.
                string result = string.Empty;
                switch (_inputType)
                {
                    case 0:
                        result = "mA";
                        break;
                    case 1:
                        result = "V";
                        break;
                    case 2:
                    case 3:
                        switch (_inputUnit)
                        {
                            case 0:
                                result = PressureUnit.Pa.ToString();
                                break;
                            case 1:
                                result = PressureUnit.kPa.ToString();
                                break;
                            case 2:
                                result = PressureUnit.MPa.ToString();
                                break;
                            case 3:
                                result = PressureUnit.psi.ToString();
                                break;
                            case 4:
                                result = PressureUnit.bar.ToString();
                                break;
                            case 5:
                                result = PressureUnit.mbar.ToString();
                                break;
                            case 6:
                                result = PressureUnit.inHg.ToString();
                                break;
                            case 7:
                                result = PressureUnit.mmHg.ToString();
                                break;
                            case 8:
                                result = PressureUnit.inH2O.ToString();
                                break;
                            case 9:
                                result = PressureUnit.mmH2O.ToString();
                                break;
                            case 10:
                                result = PressureUnit.kg_cm2.ToString();
                                break;
                            case 11:
                                result = PressureUnit.inH2O_20C.ToString();
                                break;
                            case 12:
                                result = PressureUnit.mmH2O_20C.ToString();
                                break;
                            case 13:
                                result = PressureUnit.hPa.ToString();
                                break;
                        }
                        break;
                    case 4:
                    case 5:
                        break;
                }

                return result;
            }
        }

		public float CheckedVeracityItem
		{
			// Widens the stored byte to float, so the value is always a whole number from 0 to
			// 255.
			get { return _checkedVeracityItem; }
		}

        public float RangeErrorValue 
        {
			get { return _rangeErrorValue; }
		}

		public float ReadErrorValue
		{
			get { return _readErrorValue; }
		}

		public float FSPercent
		{
			// Stored as a byte, so the percentage has no fractional part.
			get { return _fsPercent; }
		}

		public Int32 CalibrationPointNum
		{
			get { return _calibrationPointNum; }
		}

		public List<double> CalibrationPointValue
		{
			get 
			{ 
				// A new list is built on every read. Callers that index this property inside a
				// loop therefore rebuild and copy the list once per index.
				List<double> result = new List<double>();
				// Copies at most 17 doubles even if the stored count is larger. A count of 0 gives
				// an empty list.
				double[] values = new double[Math.Min(CalibrationPointNum, Task.MAX_CAL_POINT_COUNT)];
				fixed(double *p = values,pp = _calibrationPointValue)
				{
					// Both the destination array and the fixed buffer are pinned so that the
					// pointers stay valid while values.Length × 8 bytes are passed to
					// Win32.memcpy. With 5 points, that is 40 bytes.
					Win32.memcpy(p,pp,values.Length * sizeof(double));
				}
				result.AddRange(values);

				return result; 
			}
		}

		public Int32 Cycles
		{
			// Widens the stored byte, so the configured cycle count is 0 to 255.
			get { return _runTimes; }
		}

		public float Resolution
		{
			get { return _checkedDiagraphValue; }
		}

		public Int32 ResolutionBit
		{
			get { return _checkedDiagraphBit; }
		}

		public bool IsTapped
		{
			// Any nonzero byte means tapped. Only 0 reads as not tapped.
			get { return _isKnock != 0; }
		}

		public Int32 Signal
		{
			get { return _signal; }
		}

		public TransferFunction XmittransferFuncion
		{
			get 
			{ 
				// Stored 0 gives Linear, whose value is 1, and stored 1 gives Square, whose value
				// is 2. Any other code gives None, 0. The decoded value is therefore the stored
				// code plus one, which the transmitter export reverses.
				switch (_convertFunction)
				{ 
					case 0:
						return TransferFunction.Linear;
					case 1:
						return TransferFunction.Square;
					default:
						return TransferFunction.None;
				}
			}
		}

		public bool IsHARTXmit
		{
			get { return _isHART != 0; }
		}

		/// <summary>
		/// Codes 0 to 3 are mapped. Any other code falls back to PercentRange, not PV.
		/// </summary>
		public HartProcessItem HARTXmitVType
		{
			get
			{
				// The initial PV is always overwritten, because the switch has a default branch.
				HartProcessItem measureItem = HartProcessItem.PV;
				switch (_whichHARTMeasure)
				{
					case 0:
						measureItem = HartProcessItem.PV;
						break;
					case 1:
						measureItem = HartProcessItem.PercentRange;
						break;
					case 2:
						measureItem = HartProcessItem.SV;
						break;
					case 3:
						measureItem = HartProcessItem.TV;
						break;
					default:
						measureItem = HartProcessItem.PercentRange;
						break;
				}

				return measureItem;
			}
		}

		/// <summary>
		/// Same rule as TaskName over the 9-byte tag buffer.
		/// </summary>
		public string HARTXmitTag
		{
			get 
			{
				StringBuilder sb = new StringBuilder();
				// Pins the tag buffer for pointer access, as TaskName does.
				fixed(byte* pByte = _hartTag)
				{
					for (int i = 0; i < 9; i++)
					{
						if (pByte[i] == 0)
						{
							break;
						}

						sb.Append((char)pByte[i]);
					}
				}

				return sb.ToString();
			}
		}

		//0 代表switch； 1代表range
		public PressureSwitchTripType TripType
		{
			get 
			{
				// Starts as Switch, and only code 1 changes it. Every code other than 1, not just
				// 0, therefore reads as Switch.
				PressureSwitchTripType type = PressureSwitchTripType.Switch;
				switch (_switchType)
				{ 
					case 0:
						type = PressureSwitchTripType.Switch;
						break;
					case 1:
						type = PressureSwitchTripType.Range;
						break;
				}

				return type;
			}
		}

        public double STTolerance
        {
			 // Switch tolerance, stored as a double. It is not part of the export line.
			 get { return _switchTolerance; }
		}

        public double STSetpoint
        {
			 // Switch trip value, written as the setpoint field of the switch export.
			 get { return _switchTripValue; }
		}

		/// <summary>
		/// Switch tasks reuse the input range fields as the deadband limits.
		/// </summary>
		public double STDeadbandMin
		{
			get { return _inputLowerValue; }
		}

        public double STDeadbandMax
        {
			 // The export writes this value minus STDeadbandMin as one deadband field.
			 get { return _inputUpperValue; }
		}

        /// <summary>
        /// If the stored fields do not form a valid date, for example month 0, the current time is
        /// returned instead. Two reads can then differ.
        /// </summary>
        public DateTime AsFoundTime
        {
			 get 
			{
                DateTime t = new DateTime();
                try
                {
                    // The DateTime constructor throws for any out-of-range part, such as hour 24,
                    // minute 60 or day 31 in a 30-day month. The catch turns each such case into
                    // the fallback.
                    t = new DateTime(_asFoundeTime.Year, _asFoundeTime.Month, _asFoundeTime.Day, _asFoundeTime.Hour, _asFoundeTime.Minute, _asFoundeTime.Second);
                }
                catch
                {
                    // The fallback is the local current time, so the export then writes today's
                    // date for an invalid stored date.
                    t = DateTime.Now;
                }
				return t; 
			}
		}

        /// <summary>
        /// Same fallback to the current time as AsFoundTime.
        /// </summary>
        public DateTime AsLeftTime
        {
			 get { 
                DateTime t = new DateTime();
                try
                {
                    // Same construction and fallback as the as-found time, using the as-left
                    // fields.
                    t = new DateTime(_asLeftTime.Year, _asLeftTime.Month, _asLeftTime.Day, _asLeftTime.Hour, _asLeftTime.Minute, _asLeftTime.Second);
                }
                catch
                {
                    t = DateTime.Now;
                }
                return t;
			}
		}

		public float AsFoundTemperature
		{
			get
			{
				// Index 0 of the two floats is the as-found temperature.
				fixed (float* p1=_temperatureValue) { return *p1; }
			}
		}

		public float AsLeftTemperature
		{
			get
			{
				// p1 + 1 moves by one float, 4 bytes, to the as-left temperature.
				fixed (float* p1 = _temperatureValue) { return *(p1+1); }
			}
		}

        /// <summary>
        /// Humidity is stored as a whole-number byte, 0 to 255, and widened to float.
        /// </summary>
        public float AsFoundHumidity
        {
			 get {
				 // The byte is widened to float, so the value never has a fraction.
				 fixed (byte* p1 = _humidityValue) { return *p1; }
			}
		}

		public float AsLeftHumidity
		{
			get
			{
				fixed (byte* p1 = _humidityValue) {return *(p1+1); }
			}
		}

		public Int32 AsFoundDataFormat
		{
			get
			{
				// Returns the as-found format byte as 0 to 255. TaskToString treats only 1 as
				// special.
				fixed (byte* p1 = _dataFormate) { return *p1; }
			}
		}

		public Int32 AsLeftDataFormat
		{
			get
			{
				fixed (byte* p1 = _dataFormate) { return *(p1+1); }
			}
		}

		/// <summary>
		/// 1 means as-found only, 2 means as-left only and 3 means both. Any other value means no
		/// test data.
		/// </summary>
		public TestDataType Status
		{
			get 
			{
				// Because the TestDataType aliases share these values, a result of AsFound also
				// equals Found, Normal, UnQualified and the other aliases of 1, and likewise for
				// AsLeft and Both.
				switch (_isPerformed)
				{
					case 1:
						return TestDataType.AsFound;
					case 2:
						return TestDataType.AsLeft;
					case 3:
						return TestDataType.Both;
					default:
						return TestDataType.None;
				}
					 
			}
		}

        /// <summary>
        /// Code 0 maps to 6, 1 to 5 and 2 to 4. Any other code gives 0. Index 0 is high as-found, 1
        /// high as-left, 2 low as-found and 3 low as-left.
        /// </summary>
        public Int32 HighAsFoundPressureIBitNum
        {
			 get {
				 // iNum starts at 0, so any code other than 0, 1 or 2 yields 0. For example, code
				 // 1 gives 5 digits and code 3 gives 0.
				 int i = 0;
				 int iNum = 0;
				 fixed (byte* p1 = _pressureIBitNum) { i = p1[0]; }
				 switch (i)
				 {
					 case 0:
						 iNum = 6;
						 break;
					 case 1:
						 iNum = 5;
						 break;
					 case 2:
						 iNum = 4;
						 break;
				 }

				 return iNum;
			}
		}

		public Int32 HighAsLeftPressureIBitNum
		{
			get
			{
				int i = 0;
				int iNum = 0;
				// Index 1 holds the high-range as-left code and uses the same 0→6, 1→5, 2→4 table.
				fixed (byte* p1 = _pressureIBitNum) { i = p1[1]; }
				switch (i)
				{
					case 0:
						iNum = 6;
						break;
					case 1:
						iNum = 5;
						break;
					case 2:
						iNum = 4;
						break;
				}

				return iNum;
			}
		}
		public Int32 LowAsFoundPressureIBitNum
		{
			get
			{
				int i = 0;
				int iNum = 0;
				// Index 2 holds the low-range as-found code.
				fixed (byte* p1 = _pressureIBitNum) { i = p1[2]; }
				switch (i)
				{
					case 0:
						iNum = 6;
						break;
					case 1:
						iNum = 5;
						break;
					case 2:
						iNum = 4;
						break;
				}

				return iNum;
			}
		}

		public Int32 LowAsLeftPressureIBitNum
		{
			get
			{
				int i = 0;
				int iNum = 0;
				// Index 3 holds the low-range as-left code.
				fixed (byte* p1 = _pressureIBitNum) { i = p1[3]; }
				switch (i)
				{
					case 0:
						iNum = 6;
						break;
					case 1:
						iNum = 5;
						break;
					case 2:
						iNum = 4;
						break;
				}

				return iNum;
			}
		}

		/// <summary>
		/// Code 0 maps to 5 and 1 to 4. Any other code gives 0.
		/// </summary>
		public Int32 AsFoundPressureEBitNum
		{
			get
			{
				int i = 0;
				int iNum = 0;
				// This table has only two entries. For example, code 1 gives 4, and code 2, which
				// maps to 4 in the other tables, gives 0 here.
				fixed (byte* p1 = _pressureEBitNum) { i = p1[0]; }
				switch (i)
				{
					case 0:
						iNum = 5;
						break;
					case 1:
						iNum = 4;
						break;
				}

				return iNum;
			}
		}

		public Int32 AsLeftPressureEBitNum
		{
			get
			{
				int i = 0;
				int iNum = 0;
				// As-left code at index 1, same two-entry table.
				fixed (byte* p1 = _pressureEBitNum) { i = p1[1]; }
				switch (i)
				{
					case 0:
						iNum = 5;
						break;
					case 1:
						iNum = 4;
						break;
				}

				return iNum;
			}
		}

		/// <summary>
		/// Code 0 maps to 6, 1 to 5 and 2 to 4. Any other code gives 0.
		/// </summary>
		public Int32 AsFoundCouloMBitNum
		{
			get
			{
				int i = 0;
				int iNum = 0;
				// Uses the three-entry table. For example, code 2 gives 4.
				fixed (byte* p1 = _couloMBitNum) { i = p1[0]; }
				switch (i)
				{
					case 0:
						iNum = 6;
						break;
					case 1:
						iNum = 5;
						break;
					case 2:
						iNum = 4;
						break;
				}

				return iNum;
			}
		}

		public Int32 AsLeftCouloMBitNum
		{
			get
			{
				int i = 0;
				int iNum = 0;
				// As-left code at index 1, same three-entry table.
				fixed (byte* p1 = _couloMBitNum) { i = p1[1]; }
				switch (i)
				{
					case 0:
						iNum = 6;
						break;
					case 1:
						iNum = 5;
						break;
					case 2:
						iNum = 4;
						break;
				}

				return iNum;
			}
		}

		/// <summary>
		/// Code 0 maps to 5 and 1 to 4. Any other code gives 0.
		/// </summary>
		public Int32 AsFoundCouloSBitNum
		{
			get
			{
				int i = 0;
				int iNum = 0;
				// Two-entry table, as for the pressure E digits.
				fixed (byte* p1 = _couloSBitNum) { i = p1[0]; }
				switch (i)
				{
					case 0:
						iNum = 5;
						break;
					case 1:
						iNum = 4;
						break;
				}

				return iNum;
			}
		}

		public Int32 AsLeftCouloSBitNum
		{
			get
			{
				int i = 0;
				int iNum = 0;
				// As-left code at index 1, same two-entry table.
				fixed (byte* p1 = _couloSBitNum) { i = p1[1]; }
				switch (i)
				{
					case 0:
						iNum = 5;
						break;
					case 1:
						iNum = 4;
						break;
				}

				return iNum;
			}
		}

		public Int32 AsFoundStandardBit
		{
			get
			{
				// Returns the raw as-found byte without any mapping.
				fixed (byte* p1 = _standardBit) { return *p1; }
			}
		}

		public Int32 AsLeftStandardBit
		{
			get
			{
				fixed (byte* p1 = _standardBit) { return *(p1 + 1); }
			}
		}

		/// <summary>
		/// Any stored value other than 0 or 1 reads as RoundTrip.
		/// </summary>
		public TaskProcessMode AsFoundProcessMode
		{
			get
			{
				// The initial value is always overwritten, because the if chain ends in an else.
				TaskProcessMode mode = TaskProcessMode.Symmetric;
				fixed (byte* p1 = _strockMode) 
				{
					if (*p1 == 0)
						mode = TaskProcessMode.Symmetric;
					else if (*p1 == 1)
						mode = TaskProcessMode.OneWay;
					else
						mode = TaskProcessMode.RoundTrip;
				}

				return mode; 
			}
		}

		public TaskProcessMode AsLeftProcessMode
		{
			get
			{
				TaskProcessMode mode = TaskProcessMode.Symmetric;
				fixed (byte* p1 = _strockMode)
				{
					// Reads index 1 with the same 0, 1, other mapping as the as-found mode.
					if (*(p1 + 1) == 0)
						mode = TaskProcessMode.Symmetric;
					else if (*(p1 + 1) == 1)
						mode = TaskProcessMode.OneWay;
					else
						mode = TaskProcessMode.RoundTrip;
				}

				return mode;
			}
		}

		public Int32 AsFoundCycles
		{
			get
			{
				// Raw recorded cycle count for the as-found stage, 0 to 255.
				fixed (byte* p1 = _taskReportRunTimesCount) { return *p1; }
			}
		}

		public Int32 AsLeftCycles
		{
			get
			{
				fixed (byte* p1 = _taskReportRunTimesCount) { return *(p1 + 1); }
			}
		}

		public Int32 AsFoundCalPointCount
		{
			get
			{
				// Raw recorded point count for the as-found stage, which can differ from the
				// configured CalibrationPointNum.
				fixed (byte* p1 = _taskReportCheckPointCount) { return *p1; }
			}
		}

		public Int32 AsLeftCalPointCount
		{
			get
			{
				fixed (byte* p1 = _taskReportCheckPointCount) { return *(p1 + 1); }
			}
		}

		public List<ProcessCalibrationData> AsFoundCalDataCycleOne
		{
			// Passes the configured point count, so a count of 0, 1 or above 17 makes every cycle
			// property below return an empty list.
			get { return this.GetAsFoundCalibrationData(this.CalibrationPointNum,0); }
		}

		public List<ProcessCalibrationData> AsFoundCalDataCycleTwo
		{
			get { return this.GetAsFoundCalibrationData(this.CalibrationPointNum, 1); }
		}

		public List<ProcessCalibrationData> AsFoundCalDataCycleThree
		{
			get { return this.GetAsFoundCalibrationData(this.CalibrationPointNum, 2); }
		}

		public List<ProcessCalibrationData> AsLeftCalDataCycleOne
		{
			// The as-left cycle properties take cycle rows 0 to 2 of the as-left table in the same
			// way.
			get { return this.GetAsLeftCalibrationData(this.CalibrationPointNum, 0); }
		}

		public List<ProcessCalibrationData> AsLeftCalDataCycleTwo
		{
			get { return this.GetAsLeftCalibrationData(this.CalibrationPointNum, 1); }
		}

		public List<ProcessCalibrationData> AsLeftCalDataCycleThree
		{
			get { return this.GetAsLeftCalibrationData(this.CalibrationPointNum, 2); }
		}

		/// <summary>
		/// Returns one cycle of as-found readings, with one entry per test point. It returns an
		/// empty list when calPointCount is below 2 or above 17, or when cycles is outside 0..2.
		/// Six series are stored back to back in blocks of MAX_CAL_POINT_COUNT. Only the first
		/// calPointCount slots of each block are read; the rest of each block is skipped.
		/// </summary>
		public List<ProcessCalibrationData> GetAsFoundCalibrationData(int calPointCount, int cycles)
		{
			// A new list on every call, so callers may change it without affecting the record.
			List<ProcessCalibrationData> lst = new List<ProcessCalibrationData>();
			if (calPointCount < 2 || calPointCount > Task.MAX_CAL_POINT_COUNT || cycles < 0 || cycles > 2)
			{
				return lst;
			}

			// The blocks start at 0, 17, 34, 51, 68 and 85. With calPointCount = 5, the indices
			// read are 0..4, 17..21, 34..38, 51..55, 68..72 and 85..89. The later starts are
			// written as literals, so changing MAX_CAL_POINT_COUNT alone would not move them.
			int be1 = 0;
			int ee1 = calPointCount;

			int be2 = Task.MAX_CAL_POINT_COUNT;
			int ee2 = Task.MAX_CAL_POINT_COUNT + calPointCount;

			int be3 = 34;
			int ee3 = 34 + calPointCount;

			int be4 = 51;
			int ee4 = 51 + calPointCount;

			int be5 = 68;
			int ee5 = 68 + calPointCount;

			int be6 = 85;
			int ee6 = 85 + calPointCount;

			List<float> lstOne = new List<float>();
			for (int i = be1; i < ee1; i ++)
			{
				// Every read in one call uses the same row, cycles, so one call never mixes values
				// from different cycles.
				lstOne.Add((float)this.AsFoundCalibrationData.GetValue(cycles, i));
			}

			List<float> lstTwo = new List<float>();
			for (int i = be2; i < ee2; i ++)
			{
				lstTwo.Add((float)this.AsFoundCalibrationData.GetValue(cycles, i));
			}

			List<float> lstThree = new List<float>();
			for (int i = be3; i < ee3; i ++)
			{
				lstThree.Add((float)this.AsFoundCalibrationData.GetValue(cycles, i));
			}

			List<float> lstFour = new List<float>();
			for (int i = be4; i < ee4; i ++)
			{
				lstFour.Add((float)this.AsFoundCalibrationData.GetValue(cycles, i));
			}

			List<float> lstFive = new List<float>();
			for (int i = be5; i < ee5; i ++)
			{
				lstFive.Add((float)this.AsFoundCalibrationData.GetValue(cycles, i));
			}

			List<float> lstSix = new List<float>();
			for (int i = be6; i < ee6; i ++)
			{
				lstSix.Add((float)this.AsFoundCalibrationData.GetValue(cycles, i));
			}

			// Point j takes element j of each series. The order of the blocks is up reading, down
			// reading, up and down untapped, then up and down standard.
			for (int j = 0; j < calPointCount; j ++)
			{
				// Point j takes the same offset j inside each of the six blocks. With 5 points,
				// point 2 reads indices 2, 19, 36, 53, 70 and 87.
				ProcessCalibrationData data = new ProcessCalibrationData();
				data.ReadingValueUp = lstOne[j];
				data.ReadingValueDown = lstTwo[j];
				data.ReadingValueNoTappedUp = lstThree[j];
				data.ReadingValueNoTappedDown = lstFour[j];
				data.StandardValueUp = lstFive[j];
				data.StandardValueDown = lstSix[j];
				lst.Add(data);
			}

			return lst;
		}

		/// <summary>
		/// Mirrors GetAsFoundCalibrationData over the as-left table, with the same bounds, block
		/// starts and empty-list result.
		/// </summary>
		public List<ProcessCalibrationData> GetAsLeftCalibrationData(int calPointCount, int cycles)
		{
			// Same layout and bounds as the as-found reader, applied to AsLeftCalibrationData.
			List<ProcessCalibrationData> lst = new List<ProcessCalibrationData>();
			if (calPointCount < 2 || calPointCount > Task.MAX_CAL_POINT_COUNT || cycles < 0 || cycles > 2)
			{
				return lst;
			}

			int be1 = 0;
			int ee1 = calPointCount;

			int be2 = Task.MAX_CAL_POINT_COUNT;
			int ee2 = Task.MAX_CAL_POINT_COUNT + calPointCount;

			int be3 = 34;
			int ee3 = 34 + calPointCount;

			int be4 = 51;
			int ee4 = 51 + calPointCount;

			int be5 = 68;
			int ee5 = 68 + calPointCount;

			int be6 = 85;
			int ee6 = 85 + calPointCount;

			List<float> lstOne = new List<float>();
			for (int i = be1; i < ee1; i++)
			{
				// Row cycles and column i of the as-left table, with the same block offsets as the
				// as-found reader.
				lstOne.Add((float)this.AsLeftCalibrationData.GetValue(cycles, i));
			}

			List<float> lstTwo = new List<float>();
			for (int i = be2; i < ee2; i++)
			{
				lstTwo.Add((float)this.AsLeftCalibrationData.GetValue(cycles, i));
			}

			List<float> lstThree = new List<float>();
			for (int i = be3; i < ee3; i++)
			{
				lstThree.Add((float)this.AsLeftCalibrationData.GetValue(cycles, i));
			}

			List<float> lstFour = new List<float>();
			for (int i = be4; i < ee4; i++)
			{
				lstFour.Add((float)this.AsLeftCalibrationData.GetValue(cycles, i));
			}

			List<float> lstFive = new List<float>();
			for (int i = be5; i < ee5; i++)
			{
				lstFive.Add((float)this.AsLeftCalibrationData.GetValue(cycles, i));
			}

			List<float> lstSix = new List<float>();
			for (int i = be6; i < ee6; i++)
			{
				lstSix.Add((float)this.AsLeftCalibrationData.GetValue(cycles, i));
			}

			for (int j = 0; j < calPointCount; j++)
			{
				// The fields are assigned in the same series order as in the as-found reader.
				ProcessCalibrationData data = new ProcessCalibrationData();
				data.ReadingValueUp = lstOne[j];
				data.ReadingValueDown = lstTwo[j];
				data.ReadingValueNoTappedUp = lstThree[j];
				data.ReadingValueNoTappedDown = lstFour[j];
				data.StandardValueUp = lstFive[j];
				data.StandardValueDown = lstSix[j];
				lst.Add(data);
			}

			return lst;
		}

		/// <summary>
		/// Builds exactly three entries, one per cycle, from row 0, 1 and 2 of the as-found table.
		/// Columns 0 and 2 hold switch types stored as floats, which are truncated to int before
		/// the enum cast. Columns 1 and 3 hold the matching switch values.
		/// </summary>
		public List<PressureSwitchCalibrationData> AsFoundPressureSwitchCalData
		{
			get 
			{ 
				List<PressureSwitchCalibrationData> lst = new List<PressureSwitchCalibrationData>();
				PressureSwitchCalibrationData dataOne = new PressureSwitchCalibrationData();
				// Row 0 is cycle one. The float is truncated toward zero before the enum cast, so
				// a stored 1.9 becomes type 1 and a stored -0.5 becomes 0.
				float fSwtichTypeOne = (float)AsFoundCalibrationData.GetValue(0, 0);
				dataOne.SwitchTypeI = (SwitchTypeMode)((int)fSwtichTypeOne);
				dataOne.SwitchValueI = (float)AsFoundCalibrationData.GetValue(0, 1);
				float fSwtichTypeTwo = (float)AsFoundCalibrationData.GetValue(0,2);
				dataOne.SwitchTypeII = (SwitchTypeMode)((int)fSwtichTypeTwo);
				dataOne.SwitchValueII = (float)AsFoundCalibrationData.GetValue(0,3);
				lst.Add(dataOne);

				PressureSwitchCalibrationData dataTwo = new PressureSwitchCalibrationData();
				// Row 1, the second cycle, with the same four columns.
				float fSwitchTypeOneT = (float)AsFoundCalibrationData.GetValue(1, 0);
				dataTwo.SwitchTypeI = (SwitchTypeMode)((int)fSwitchTypeOneT);
				dataTwo.SwitchValueI = (float)AsFoundCalibrationData.GetValue(1, 1);
				float fSwitchTypeTwoT = (float)AsFoundCalibrationData.GetValue(1, 2);
				dataTwo.SwitchTypeII = (SwitchTypeMode)((int)fSwitchTypeTwoT);
				dataTwo.SwitchValueII = (float)AsFoundCalibrationData.GetValue(1, 3);
				lst.Add(dataTwo);

				PressureSwitchCalibrationData dataThree = new PressureSwitchCalibrationData();
				// Row 2, the third cycle.
				float fSwitchTypeOneTh = (float)AsFoundCalibrationData.GetValue(2, 0);
				dataThree.SwitchTypeI = (SwitchTypeMode)((int)fSwitchTypeOneTh);
				dataThree.SwitchValueI = (float)AsFoundCalibrationData.GetValue(2, 1);
				float fSwitchTypeTwoTh = (float)AsFoundCalibrationData.GetValue(2, 2);
				dataThree.SwitchTypeII = (SwitchTypeMode)((int)fSwitchTypeTwoTh);
				dataThree.SwitchValueII = (float)AsFoundCalibrationData.GetValue(2, 3);
				lst.Add(dataThree);
 
				return lst; 
			}
		}

		/// <summary>
		/// Same layout as AsFoundPressureSwitchCalData, read from the as-left table.
		/// </summary>
		public List<PressureSwitchCalibrationData> AsLeftPressureSwitchCalData
		{
			get
			{
				List<PressureSwitchCalibrationData> lst = new List<PressureSwitchCalibrationData>();
				PressureSwitchCalibrationData dataOne = new PressureSwitchCalibrationData();
				// Row 0 of the as-left table, decoded the same way as the as-found entries.
				float fSwtichTypeOne = (float)AsLeftCalibrationData.GetValue(0, 0);
				dataOne.SwitchTypeI = (SwitchTypeMode)((int)fSwtichTypeOne);
				dataOne.SwitchValueI = (float)AsLeftCalibrationData.GetValue(0, 1);
				float fSwtichTypeTwo = (float)AsLeftCalibrationData.GetValue(0, 2);
				dataOne.SwitchTypeII = (SwitchTypeMode)((int)fSwtichTypeTwo);
				dataOne.SwitchValueII = (float)AsLeftCalibrationData.GetValue(0, 3);
				lst.Add(dataOne);

				PressureSwitchCalibrationData dataTwo = new PressureSwitchCalibrationData();
				float fSwitchTypeOneT = (float)AsLeftCalibrationData.GetValue(1, 0);
				dataTwo.SwitchTypeI = (SwitchTypeMode)((int)fSwitchTypeOneT);
				dataTwo.SwitchValueI = (float)AsLeftCalibrationData.GetValue(1, 1);
				float fSwitchTypeTwoT = (float)AsLeftCalibrationData.GetValue(1, 2);
				dataTwo.SwitchTypeII = (SwitchTypeMode)((int)fSwitchTypeTwoT);
				dataTwo.SwitchValueII = (float)AsLeftCalibrationData.GetValue(1, 3);
				lst.Add(dataTwo);

				PressureSwitchCalibrationData dataThree = new PressureSwitchCalibrationData();
				float fSwitchTypeOneTh = (float)AsLeftCalibrationData.GetValue(2, 0);
				dataThree.SwitchTypeI = (SwitchTypeMode)((int)fSwitchTypeOneTh);
				dataThree.SwitchValueI = (float)AsLeftCalibrationData.GetValue(2, 1);
				float fSwitchTypeTwoTh = (float)AsLeftCalibrationData.GetValue(2, 2);
				dataThree.SwitchTypeII = (SwitchTypeMode)((int)fSwitchTypeTwoTh);
				dataThree.SwitchValueII = (float)AsLeftCalibrationData.GetValue(2, 3);
				lst.Add(dataThree);

				return lst;
			}
		}

        /// <summary>
        /// Builds one colon-separated export line. Every field, including the last, is followed by
        /// ':'. Decimal separators and the date come from the current culture, except for the fixed
        /// yyyy-MM-dd date format.
        /// </summary>
        public string TaskToString()
        {
            // The builder is local to this call, so every call produces an independent line from
            // the current field values.
            StringBuilder sb = new StringBuilder();
            sb.Append(TaskName).Append(":");
            sb.Append(PressureType).Append(":");
            // Floats and doubles go through StringBuilder.Append, which formats them with the
            // current culture. In a culture that uses a decimal comma, 0.5 is written as "0,5".
            sb.Append(RangeErrorValue).Append(":");
            sb.Append(InputingLow).Append(":");
            sb.Append(InputingHigh).Append(":");
            sb.Append(InputingUnit).Append(":");
            sb.Append(Cycles).Append(":");

            // Shared by the Pressure, Temperature and RPTTransmission branches to build the comma
            // list of point values. Each branch resets it before use.
            string temp = string.Empty;
            // APG, None and Multiple add nothing here, so their line is only the seven common
            // fields written above.
            switch (this.TaskingType)
            {
                case PressureGaugeType.Pressure:
                    sb.Append(Resolution).Append(":");
                    // The tapped flag is written as 1 or 0 rather than as a boolean word.
                    sb.Append(IsTapped ? 1 : 0).Append(":");
                    // A status of Both takes the as-left branch, so as-found results are exported
                    // only when the status is AsFound alone.
                    if (this.Status == TestDataType.AsLeft || this.Status == TestDataType.Both)
                    {
                        // Writes 1 only when the data format is 1 and the range error is below 1.
                        // Otherwise it writes 0, and it also writes 0 when no test was performed.
                        sb.Append((this.AsLeftDataFormat == 1 && this.RangeErrorValue < 1 ? 1 : 0)).Append(":");
                    }
                    else if (this.Status == TestDataType.AsFound)
                    {
                        // The as-found case applies the same test as the as-left case, using the
                        // as-found format byte.
                        sb.Append((this.AsFoundDataFormat == 1 && this.RangeErrorValue < 1 ? 1 : 0)).Append(":");
                    }
                    else
                        sb.Append(0).Append(":");

                    // The point count is written before the list so that a reader knows how many
                    // comma-separated values follow.
                    sb.Append(CalibrationPointNum).Append(":");
                    temp = string.Empty;
                    // Loops CalibrationPointNum times. The CalibrationPointValue list holds at
                    // most 17 values.
                    for (int i = 0; i < CalibrationPointNum; i++)
                    {
                        // For points 0, 50 and 100, the field becomes "0,50,100" with no trailing
                        // comma. A count of 0 leaves the field empty, so only ":" is added.
                        temp += CalibrationPointValue[i].ToString();
                        if (i != CalibrationPointNum - 1)
                            temp += ",";
                    }

                    sb.Append(temp).Append(":");
                    // Writes 1 for any nonzero performed flag, including values that Status maps
                    // to None.
                    sb.Append(_isPerformed == 0 ? "0" : "1").Append(":");

                    if (this.Status == TestDataType.AsLeft || this.Status == TestDataType.Both)
                    {
                        // The date uses a fixed format, so only the day part of the as-left time
                        // is exported, and the time of day is dropped.
                        sb.Append(AsLeftTime.ToString("yyyy-MM-dd")).Append(":");
                        sb.Append(AsLeftHumidity).Append(":");
                        sb.Append(AsLeftTemperature).Append(":");
                        // The standard digit byte is written raw, with no mapping.
                        sb.Append(AsLeftStandardBit).Append(":");
                        // Writes four comma lists per cycle: up, down, up untapped and down
                        // untapped. Cycles comes from the task setup, not from AsLeftCycles.
                        for (int j = 0; j < Cycles; j ++)
                        {
                            // The four lists restart for each cycle, so each cycle adds its own
                            // four fields.
                            string upline = string.Empty;
                            string downline = string.Empty;
							string upNotTapline = string.Empty;
							string downNotTapline = string.Empty; 

                            for (int i = 0; i < CalibrationPointNum; i ++)
                            {
                                // Each GetAsLeftCalibrationData call rebuilds all six series, so
                                // one point costs four full reads.
                                float up = this.GetAsLeftCalibrationData(CalibrationPointNum, j)[i].ReadingValueUp;
                                float down = this.GetAsLeftCalibrationData(CalibrationPointNum, j)[i].ReadingValueDown;
								// The untapped field is exported as the difference between the
								// reading and the untapped reading, not as the raw value. It is
								// forced to 0 when the task is not tapped, so the column is still
								// present.
								float upNotTap = up - this.GetAsLeftCalibrationData(CalibrationPointNum, j)[i].ReadingValueNoTappedUp;
								float downNotTap = down - this.GetAsLeftCalibrationData(CalibrationPointNum, j)[i].ReadingValueNoTappedDown;
								// Subtraction happens before the tapped check, but the check then
								// overwrites both differences, so the raw untapped readings never
								// reach the line when the task is not tapped.
								if (!this.IsTapped)
								{
									upNotTap = 0.0f;
									downNotTap = 0.0f;
								}

                                // The first point starts each list without a leading comma. Later
                                // points are appended after one.
                                if (i == 0)
                                {
                                    // Going through decimal prints the float without exponent
                                    // notation and rounded to about 7 significant digits. For
                                    // example, 0.1f is printed as 0.1.
                                    upline = ((decimal)up).ToString();
                                    downline = ((decimal)down).ToString();
									upNotTapline = ((decimal)upNotTap).ToString();
									downNotTapline = ((decimal)downNotTap).ToString();
                                }
                                else
                                {
                                    upline = upline + "," + ((decimal)up).ToString();
                                    downline = downline + "," + ((decimal)down).ToString();
									upNotTapline = upNotTapline + "," + ((decimal)upNotTap).ToString();
									downNotTapline = downNotTapline + "," + ((decimal)downNotTap).ToString();
                                }
                            }

                            // For 2 cycles of 3 points, this writes 8 fields in cycle order, each
                            // holding 3 comma-separated values.
                            sb.Append(upline).Append(":");
                            sb.Append(downline).Append(":");
							sb.Append(upNotTapline).Append(":");
							sb.Append(downNotTapline).Append(":");
                        }
                    }
                    else if(this.Status == TestDataType.AsFound)
                    {
                        // As-found branch: the same fields in the same order, so a reader cannot
                        // tell from the layout which stage was exported.
                        sb.Append(AsFoundTime.ToString("yyyy-MM-dd")).Append(":");
                        sb.Append(AsFoundHumidity).Append(":");
                        sb.Append(AsFoundTemperature).Append(":");
                        sb.Append(AsFoundStandardBit).Append(":");
                        // Same layout as the as-left block, using the as-found date, conditions
                        // and table.
                        for (int j = 0; j < Cycles; j++)
                        {
                            string upline = string.Empty;
                            string downline = string.Empty;
							string upNotTapline = string.Empty;
							string downNotTapline = string.Empty;

                            for (int i = 0; i < CalibrationPointNum; i++)
                            {
                                // As in the as-left block, each of the four reads rebuilds all six
                                // as-found series.
                                float up = this.GetAsFoundCalibrationData(CalibrationPointNum, j)[i].ReadingValueUp;
                                float down = this.GetAsFoundCalibrationData(CalibrationPointNum, j)[i].ReadingValueDown;
								float upNotTap = up - this.GetAsFoundCalibrationData(CalibrationPointNum, j)[i].ReadingValueNoTappedUp;
								float downNotTap = down - this.GetAsFoundCalibrationData(CalibrationPointNum, j)[i].ReadingValueNoTappedDown;
								if (!this.IsTapped)
								{
									upNotTap = 0.0f;
									downNotTap = 0.0f;
								}

                                if (i == 0)
                                {
                                    upline = ((decimal)up).ToString();
                                    downline = ((decimal)down).ToString();
									upNotTapline = ((decimal)upNotTap).ToString();
									downNotTapline = ((decimal)downNotTap).ToString();
                                }
                                else
                                {
                                    upline = upline + "," + ((decimal)up).ToString();
                                    downline = downline + "," + ((decimal)down).ToString();
									upNotTapline = upNotTapline + "," + ((decimal)upNotTap).ToString();
									downNotTapline = downNotTapline + "," + ((decimal)downNotTap).ToString();
                                }
                            }

                            sb.Append(upline).Append(":");
                            sb.Append(downline).Append(":");
							sb.Append(upNotTapline).Append(":");
							sb.Append(downNotTapline).Append(":");
                        }
                    }
                    break;
                case PressureGaugeType.Temperature:
                    sb.Append(Resolution).Append(":");
                    // Temperature lines write neither the tapped flag nor the format flag, so the
                    // point count directly follows the resolution.
                    sb.Append(CalibrationPointNum).Append(":");
                    temp = string.Empty;
                    for (int i = 0; i < CalibrationPointNum; i++)
                    {
                        temp += CalibrationPointValue[i].ToString();
                        if (i != CalibrationPointNum - 1)
                            temp += ",";
                    }

                    sb.Append(temp).Append(":");
                    // The same performed flag as the pressure line, so any nonzero code writes
                    // "1".
                    sb.Append(_isPerformed == 0 ? "0" : "1").Append(":");

                    // Temperature tasks export only the up and down lists per cycle. There are no
                    // untapped columns and no tapped or format flags.
                    if (this.Status == TestDataType.AsLeft || this.Status == TestDataType.Both)
                    {
                        // Only the date, conditions and standard digit come before the per-cycle
                        // lists, as in the pressure branch.
                        sb.Append(AsLeftTime.ToString("yyyy-MM-dd")).Append(":");
                        sb.Append(AsLeftHumidity).Append(":");
                        sb.Append(AsLeftTemperature).Append(":");
                        sb.Append(AsLeftStandardBit).Append(":");
                        for (int j = 0; j < Cycles; j++)
                        {
                            string upline = string.Empty;
                            string downline = string.Empty;

                            for (int i = 0; i < CalibrationPointNum; i++)
                            {
                                // Only the up and down readings are read here. The untapped and
                                // standard series are never used for temperature lines.
                                float up = this.GetAsLeftCalibrationData(CalibrationPointNum, j)[i].ReadingValueUp;
                                float down = this.GetAsLeftCalibrationData(CalibrationPointNum, j)[i].ReadingValueDown;

                                if (i == 0)
                                {
                                    upline = ((decimal)up).ToString();
                                    downline = ((decimal)down).ToString();
                                }
                                else
                                {
                                    upline = upline + "," + ((decimal)up).ToString();
                                    downline = downline + "," + ((decimal)down).ToString();
                                }
                            }

                            // Each cycle adds two fields, so 3 cycles produce 6 list fields.
                            sb.Append(upline).Append(":");
                            sb.Append(downline).Append(":");
                        }
                    }
                    else if (this.Status == TestDataType.AsFound)
                    {
                        // Same as the as-left block, but read from the as-found date, conditions
                        // and table.
                        sb.Append(AsFoundTime.ToString("yyyy-MM-dd")).Append(":");
                        sb.Append(AsFoundHumidity).Append(":");
                        sb.Append(AsFoundTemperature).Append(":");
                        sb.Append(AsFoundStandardBit).Append(":");
                        for (int j = 0; j < Cycles; j++)
                        {
                            string upline = string.Empty;
                            string downline = string.Empty;

                            for (int i = 0; i < CalibrationPointNum; i++)
                            {
                                // As-found readings for cycle j, rebuilt by every call.
                                float up = this.GetAsFoundCalibrationData(CalibrationPointNum, j)[i].ReadingValueUp;
                                float down = this.GetAsFoundCalibrationData(CalibrationPointNum, j)[i].ReadingValueDown;

                                if (i == 0)
                                {
                                    upline = ((decimal)up).ToString();
                                    downline = ((decimal)down).ToString();
                                }
                                else
                                {
                                    upline = upline + "," + ((decimal)up).ToString();
                                    downline = downline + "," + ((decimal)down).ToString();
                                }
                            }

                            sb.Append(upline).Append(":");
                            sb.Append(downline).Append(":");
                        }
                    }
                    break;
                case PressureGaugeType.Switch:
                    // Switch lines discard the common prefix and restart with their own field
                    // order.
                    sb.Remove(0, sb.Length);
                    sb.Append(TaskName).Append(":");
                    sb.Append(PressureType).Append(":");
                    // Keeps an empty third field so later fields stay at the same positions.
                    sb.Append("").Append(":");
                    // The switch line writes the output range and unit where other lines write the
                    // input range and unit. It also uses the version-free unit table.
                    sb.Append(OutputingLow).Append(":");
                    sb.Append(OutputingHigh).Append(":");
                    sb.Append(OutputingUnit).Append(":");
                    // Cycles sets both this field and the number of per-cycle groups written
                    // below.
                    sb.Append(Cycles).Append(":");
                    sb.Append(STSetpoint).Append(":");
                    // The deadband field is max minus min. For example, 2.5 − 1.0 gives 1.5.
                    sb.Append(STDeadbandMax - STDeadbandMin).Append(":");
                    // The same nonzero test on the performed byte as the other branches.
                    sb.Append(_isPerformed == 0 ? "0" : "1").Append(":");

                    if (this.Status == TestDataType.AsLeft || this.Status == TestDataType.Both)
                    {
                        // As-left branch: date, humidity, temperature and standard digit, then
                        // four fields per cycle.
                        sb.Append(AsLeftTime.ToString("yyyy-MM-dd")).Append(":");
                        sb.Append(AsLeftHumidity).Append(":");
                        sb.Append(AsLeftTemperature).Append(":");
                        sb.Append(AsLeftStandardBit).Append(":");
                        for (int j = 0; j < Cycles; j++)
                        {
                            // Each access rebuilds the three-entry list. The index j comes from
                            // Cycles, while the list always has three entries.
                            float valueone = this.AsLeftPressureSwitchCalData[j].SwitchValueI;
                            int valueTypeone = (int)this.AsLeftPressureSwitchCalData[j].SwitchTypeI;
                            float valueTwo = this.AsLeftPressureSwitchCalData[j].SwitchValueII;
                            int valueTypeTwo = (int)this.AsLeftPressureSwitchCalData[j].SwitchTypeII;

                            // Each cycle writes value, type, value, type in that order. The types
                            // are written as integers, after the float-to-int truncation done when
                            // the list was built.
                            sb.Append(((decimal)valueone).ToString()).Append(":");
                            sb.Append(valueTypeone).Append(":");
                            sb.Append(((decimal)valueTwo).ToString()).Append(":");
                            sb.Append(valueTypeTwo).Append(":");
                        }
                    }
                    else if (this.Status == TestDataType.AsFound)
                    {
                        // Same four-field groups from the as-found switch list.
                        sb.Append(AsFoundTime.ToString("yyyy-MM-dd")).Append(":");
                        sb.Append(AsFoundHumidity).Append(":");
                        sb.Append(AsFoundTemperature).Append(":");
                        sb.Append(AsFoundStandardBit).Append(":");
                        for (int j = 0; j < Cycles; j++)
                        {
                            // Reads the as-found switch list four times per cycle, and each read
                            // rebuilds all three entries.
                            float valueone = this.AsFoundPressureSwitchCalData[j].SwitchValueI;
                            int valueTypeone = (int)this.AsFoundPressureSwitchCalData[j].SwitchTypeI;
                            float valueTwo = this.AsFoundPressureSwitchCalData[j].SwitchValueII;
                            int valueTypeTwo = (int)this.AsFoundPressureSwitchCalData[j].SwitchTypeII;

                            sb.Append(((decimal)valueone).ToString()).Append(":");
                            sb.Append(valueTypeone).Append(":");
                            sb.Append(((decimal)valueTwo).ToString()).Append(":");
                            sb.Append(valueTypeTwo).Append(":");
                        }
                    }
                    break;
                case PressureGaugeType.RPTTransmission:
                    // Transmitter lines also discard the common prefix. They use the output range
                    // and unit first, and the input range and unit after the signal field.
                    sb.Remove(0, sb.Length);
                    sb.Append(TaskName).Append(":");
                    sb.Append(PressureType).Append(":");
                    // Unlike the switch line, this keeps the range error as its third field.
                    sb.Append(RangeErrorValue).Append(":");
                    sb.Append(OutputingLow).Append(":");
                    sb.Append(OutputingHigh).Append(":");
                    sb.Append(OutputingUnit).Append(":");
                    // The signal field is written after the cycle count.
                    sb.Append(Cycles).Append(":");

                    // Signal codes 5 and 6 are swapped for export, and every other code passes
                    // through unchanged. For example, a stored 6 is written as 5.
                    int measureItem = this.Signal;
                    if (this.Signal == 6)
                        measureItem = 5;
                    else if (this.Signal == 5)
                        measureItem = 6;

                    sb.Append(measureItem).Append(":");
                    // The input range and unit come after the signal, from the version-free table,
                    // so for input types 4 and 5 they may differ from GetInputingUnit.
                    sb.Append(InputingLow).Append(":");
                    sb.Append(InputingHigh).Append(":");
                    sb.Append(InputingUnit).Append(":");
                    // Exports the enum member one below the decoded transfer function rather than
                    // the decoded value itself.
                    sb.Append((TransferFunction)((int)XmittransferFuncion - 1)).Append(":");
                    // Enum members are written by name, for example "PV" or "PercentRange".
                    sb.Append(HARTXmitVType).Append(":");
                    // The point count and point list follow the same rules as in the pressure
                    // line.
                    sb.Append(CalibrationPointNum).Append(":");
                    temp = string.Empty;
                    for (int i = 0; i < CalibrationPointNum; i++)
                    {
                        temp += CalibrationPointValue[i].ToString();
                        if (i != CalibrationPointNum - 1)
                            temp += ",";
                    }

                    sb.Append(temp).Append(":");
                    // The performed flag is followed by the stage block, which has only up and
                    // down lists per cycle.
                    sb.Append(_isPerformed == 0 ? "0" : "1").Append(":");

                    if (this.Status == TestDataType.AsLeft || this.Status == TestDataType.Both)
                    {
                        // As-left branch, chosen for status AsLeft or Both as in every other
                        // branch.
                        sb.Append(AsLeftTime.ToString("yyyy-MM-dd")).Append(":");
                        sb.Append(AsLeftHumidity).Append(":");
                        sb.Append(AsLeftTemperature).Append(":");
                        sb.Append(AsLeftStandardBit).Append(":");
                        for (int j = 0; j < Cycles; j++)
                        {
                            string upline = string.Empty;
                            string downline = string.Empty;

                            for (int i = 0; i < CalibrationPointNum; i++)
                            {
                                // Up and down readings for cycle j. The untapped and standard
                                // series are not exported for transmitters.
                                float up = this.GetAsLeftCalibrationData(CalibrationPointNum, j)[i].ReadingValueUp;
                                float down = this.GetAsLeftCalibrationData(CalibrationPointNum, j)[i].ReadingValueDown;

                                if (i == 0)
                                {
                                    upline = ((decimal)up).ToString();
                                    downline = ((decimal)down).ToString();
                                }
                                else
                                {
                                    upline = upline + "," + ((decimal)up).ToString();
                                    downline = downline + "," + ((decimal)down).ToString();
                                }
                            }

                            sb.Append(upline).Append(":");
                            sb.Append(downline).Append(":");
                        }
                    }
                    else if (this.Status == TestDataType.AsFound)
                    {
                        // As-found branch with the same field order.
                        sb.Append(AsFoundTime.ToString("yyyy-MM-dd")).Append(":");
                        sb.Append(AsFoundHumidity).Append(":");
                        sb.Append(AsFoundTemperature).Append(":");
                        sb.Append(AsFoundStandardBit).Append(":");
                        for (int j = 0; j < Cycles; j++)
                        {
                            string upline = string.Empty;
                            string downline = string.Empty;

                            for (int i = 0; i < CalibrationPointNum; i++)
                            {
                                // As-found readings for cycle j, one list rebuild per read.
                                float up = this.GetAsFoundCalibrationData(CalibrationPointNum, j)[i].ReadingValueUp;
                                float down = this.GetAsFoundCalibrationData(CalibrationPointNum, j)[i].ReadingValueDown;

                                if (i == 0)
                                {
                                    upline = ((decimal)up).ToString();
                                    downline = ((decimal)down).ToString();
                                }
                                else
                                {
                                    upline = upline + "," + ((decimal)up).ToString();
                                    downline = downline + "," + ((decimal)down).ToString();
                                }
                            }

                            sb.Append(upline).Append(":");
                            sb.Append(downline).Append(":");
                        }
                    }
                    break;
				case PressureGaugeType.APG:
					// APG writes nothing beyond the common prefix, so its line has exactly seven
					// fields.
					break;
            }

            // The branches never remove the trailing ":" of the last field, so the line ends with
            // ":" whichever branch ran.
            return sb.ToString();
        }
	}
}
