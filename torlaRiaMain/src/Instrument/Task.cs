/*
 * Declares value types that mirror a fixed record for a calibration task, keeping each field in
 * its raw packed form. Properties turn those raw fields into usable values: nibbles and bit ranges
 * become flags and enum values, 13-byte zero-terminated buffers become strings, three date fields
 * become a DateTime, and a one-way list of calibration points is expanded into a full up-and-down
 * run with its expected outputs. TaskCPPICalInfoStruct holds the header data and nests Date,
 * SpecialParameter and SpecialSwitchOption; the last two lay alternative parameter sets over the
 * same bytes. Because these are structs, a copy read through a property must be assigned back for
 * a change to stick.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using Common;
using System.Windows.Interop;
using Selbera.Comm.Devices;
using System.Windows.Controls;
using Selbera.Comm.Request;
using System.Windows;
using Selbera.Drivers.DriverInstaller;
using Selbera.Comm.ATCInfo;
using Selbera.Comm.HPC;
using System.Xml.Serialization;
using Selbera.Log;
using Common.Utility;
using Selbera.Comm.Common;

namespace torlaRia.Main.Instrument
{
    #region Task
    /// <summary>
    /// Pairs the info header with the calibration data; both properties return copies, so to change
    /// the header, read TaskCalInfo, change the copy and assign it back.
    /// </summary>
    public struct TaskCPPI_DPC2				  // Allocation
    {
        /// TaskCPPICalInfoStruct
        TaskCPPICalInfoStruct CalInfo;
        /// TaskCPPICalDataStruct
        TaskCPPICalDataStruct CalData;

        public TaskCPPICalInfoStruct TaskCalInfo
        {
            get { return CalInfo; }
            set { CalInfo = value; }
        }

        public TaskCPPICalDataStruct TaskCalData
        {
            get { return CalData; }
            set { CalData = value; }
        }
    }

    /// <summary>
    /// Fields use the sequential layout that C# gives structs by default, so their order and sizes
    /// set the byte position of every field after them.
    /// </summary>
    public struct TaskCPPICalInfoStruct
    {
        UInt32 Version;  // 4 (Fix 20101108)
        UInt16 Size;     // 2 (Fix 20101108)

        byte IsCalibrated;
        byte InstrumentType;        // b[4-7] TaskPT b[0-3] TaskSubType

        public bool IsCalibratedAsFound
        {
            // The high nibble holds the as-found flag and the low nibble the as-left flag; for
            // example, 0x10 gives as-found true and as-left false, and 0x11 gives both true.
            get { return (IsCalibrated & 0xF0) != 0 ? true : false; }
        }

        public bool IsCalibratedAsLeft
        {
            get { return (IsCalibrated & 0x0F) != 0 ? true : false; }
        }

        public InstrumentType UUTType
        {
            // UUTType uses the whole byte, while InstrumentMainType and InstrumentSubType split
            // the same byte into its two halves.
            get { return (InstrumentType)InstrumentType; }
            set { InstrumentType = (byte)value; }
        }

        public byte InstrumentMainType
        {
            // Example: a stored byte 0x23 gives main type 2 here and subtype 3 below.
            get { return (byte)((InstrumentType & 0xF0) >> 4); }
        }

        public byte InstrumentSubType
        {
            get { return (byte)(InstrumentType & 0x0F); }
        }

        /// <summary>
        /// Thirteen bytes, one per character, ended by the first zero byte when the text is
        /// shorter.
        /// </summary>
        private unsafe fixed byte UUT_Id[13];
        public unsafe string UUTID
        {
            get
            {
                System.Text.StringBuilder ret = new System.Text.StringBuilder();

                // fixed pins the buffer so the pointer stays valid while the loop runs; reading
                // stops at the first zero byte or after all 13 bytes, so a 13-character value
                // needs no terminator.
                fixed (byte* rudeBytes = this.UUT_Id)
                {
                    for (int k = 0; k < 13; k++)
                    {
                        if (rudeBytes[k] == 0)
                            break;
                        // Each byte becomes the char with the same code, in the range 0 to 255.
                        ret.Append((char)rudeBytes[k]);
                    }
                }

                return ret.ToString();
            }
            // A shorter value sets the remaining trailing bytes to 0; values are cut off at 13
            // characters.
            set
            {
                // A null value throws NullReferenceException here; each char is cut to its low 8
                // bits, so characters above 255 do not survive a round trip.
                char[] chars = value.ToCharArray();
                fixed (byte* rudeBytes = this.UUT_Id)
                {
                    for (int k = 0; k < 13; k++)
                    {
                        if (k >= 13)
                            break;

                        rudeBytes[k] = k < chars.Length ? (byte)chars[k] : (byte)0;
                    }
                }
            }
        }

        /// <summary>
        /// The UpdateDateTime setter changes this in place, which works because UpdateDate is a
        /// field, not a property.
        /// </summary>
        Date UpdateDate;

        public DateTime UpdateDateTime
        {
            get
            {
                // Zero parts are replaced by 1, so an unset date reads as 1 January of year 1
                // instead of throwing; nonzero values out of range, such as month 13, still throw
                // ArgumentOutOfRangeException.
                return new DateTime(this.UpdateDate.DateYear == 0 ? 1 : this.UpdateDate.DateYear,
                                    this.UpdateDate.DateMonth == 0 ? 1 : this.UpdateDate.DateMonth,
                                    this.UpdateDate.DateDay == 0 ? 1 : this.UpdateDate.DateDay);
            }
            set
            {
                // Only the date is kept; the time of day in value is dropped.
                UpdateDate.DateYear = value.Year;
                UpdateDate.DateMonth = value.Month;
                UpdateDate.DateDay = value.Day;
            }
        }


        byte Status;             // Update by User (TaskStatus)

        public int TaskStatus
        {
            set { Status = (byte)0; }
        }

        byte AsCalCategory;      // Update by User

        public AsCalCategory UUTAsCalCategory
        {
            get
            {
                // The raw byte is cast without a range check, so an undefined value gives an enum
                // value that has no name.
                return (AsCalCategory)AsCalCategory;
            }
            set
            {
                AsCalCategory = (byte)value;
            }
        }

        private unsafe fixed byte UUT_Name[13];
        public unsafe string UUTName
        {
            get
            {
                System.Text.StringBuilder ret = new System.Text.StringBuilder();

                fixed (byte* rudeBytes = this.UUT_Name)
                {
                    // Reading stops at the first zero byte or after 13 bytes.
                    for (int k = 0; k < 13; k++)
                    {
                        if (rudeBytes[k] == 0)
                            break;
                        ret.Append((char)rudeBytes[k]);
                    }
                }

                return ret.ToString();
            }
            set
            {
                // Each char is cut to its low 8 bits, and at most 13 are written.
                char[] chars = value.ToCharArray();
                fixed (byte* rudeBytes = this.UUT_Name)
                {
                    for (int k = 0; k < chars.Length; k++)
                    {
                        if (k >= 13)
                            break;

                        rudeBytes[k] = (byte)chars[k];
                    }
                }
            }
        }

        private unsafe fixed byte UUT_Customer[13];
        public unsafe string UUTCustomer
        {
            get
            {
                System.Text.StringBuilder ret = new System.Text.StringBuilder();

                fixed (byte* rudeBytes = this.UUT_Customer)
                {
                    // Reading stops at the first zero byte or after 13 bytes.
                    for (int k = 0; k < 13; k++)
                    {
                        if (rudeBytes[k] == 0)
                            break;
                        ret.Append((char)rudeBytes[k]);
                    }
                }

                return ret.ToString();
            }
            set
            {
                // Each char is cut to its low 8 bits, and at most 13 are written; a null value
                // throws.
                char[] chars = value.ToCharArray();
                fixed (byte* rudeBytes = this.UUT_Customer)
                {
                    for (int k = 0; k < chars.Length; k++)
                    {
                        if (k >= 13)
                            break;

                        rudeBytes[k] = (byte)chars[k];
                    }
                }
            }
        }

        private unsafe fixed byte Operator[13];
        public unsafe string TaskOperator
        {
            get
            {
                System.Text.StringBuilder ret = new System.Text.StringBuilder();

                fixed (byte* rudeBytes = this.Operator)
                {
                    for (int k = 0; k < 13; k++)
                    {
                        if (rudeBytes[k] == 0)
                            break;
                        ret.Append((char)rudeBytes[k]);
                    }
                }

                return ret.ToString();
            }
            set
            {
                // Each char is cut to its low 8 bits, and at most 13 are written; a null value
                // throws.
                char[] chars = value.ToCharArray();
                fixed (byte* rudeBytes = this.Operator)
                {
                    for (int k = 0; k < chars.Length; k++)
                    {
                        if (k >= 13)
                            break;

                        rudeBytes[k] = (byte)chars[k];
                    }
                }
            }
        }

        float Temperature;       // Update by User

        public float TaskTemperature
        {
            get { return Temperature; }
            set { Temperature = value; }
        }

        float Humidity;          // Update by User

        public float TaskHumidity
        {
            get { return Humidity; }
            set { Humidity = value; }
        }

        UInt32 UUT_InputAppNumber;
        public AppSourceNumber UUTInputAppNumber
        {
            // Only bits 16 to 23 carry the source number; for example, a raw value of 0x00050000
            // gives 5. There is no setter.
            get { return (AppSourceNumber)((UUT_InputAppNumber & 0x00FF0000u) >> 16); }
        }

        float UUT_InputMin;
        public float UUTInputMin
        {
            get { return UUT_InputMin; }
            set { UUT_InputMin = value; }
        }

        float UUT_InputMax;
        public float UUTInputMax
        {
            get { return UUT_InputMax; }
            set { UUT_InputMax = value; }
        }

        byte UUT_InputDataBits;
        public int UUTInputDataBits
        {
            get { return UUT_InputDataBits; }
            set { UUT_InputDataBits = (byte)value; }
        }

        byte UUT_InputDecimals;
        public int UUTInputDecimals
        {
            get { return UUT_InputDecimals; }
            set { UUT_InputDecimals = (byte)value; }
        }

        UInt16 UUT_InputUnitId;
        public string UUTInputUnit
        {
            // The stored code goes through ConvertUnit, so the text is an ADT22XUnit name or one
            // of its symbol replacements.
            get { return CommonMethod.ConvertUnit(UUT_InputUnitId); }
        }

        UInt32 UUT_OutputAppNumber;
        public AppMEANumber UUTOutputAppNumber
        {
            // Bits 16 to 23 give the measure number, and bits 24 to 31 give the output type below;
            // a raw value of 0x02030000 gives number 3 and type 2.
            get { return (AppMEANumber)((UUT_OutputAppNumber & 0x00FF0000u) >> 16); }
        }
        public AppType OutputAppType
        {
            get { return (AppType)((UUT_OutputAppNumber & 0xFF000000u) >> 24); }
        }

        float UUT_OutputMin;
        public float UUTOutputMin
        {
            get { return UUT_OutputMin; }
            set { UUT_OutputMin = value; }
        }

        float UUT_OutputMax;
        public float UUTOutputMax
        {
            get { return UUT_OutputMax; }
            set { UUT_OutputMax = value; }
        }

        byte UUT_OutputDataBits;
        public int UUTOutputDataBits
        {
            get { return UUT_OutputDataBits; }
            set { UUT_OutputDataBits = (byte)value; }
        }

        byte UUT_OutputDecimals;
        public int UUTOutputDecimals
        {
            get { return UUT_OutputDecimals; }
            set { UUT_OutputDecimals = (byte)value; }
        }

        UInt16 UUT_OutputUnitId;
        public string UUTOutputUnit
        {
            get { return CommonMethod.ConvertUnit(UUT_OutputUnitId); }
        }

        byte UUT_TransFunc;
        public TransferFunction UUTTransferFunc
        {
            get { return (TransferFunction)UUT_TransFunc; }
            set { UUT_TransFunc = (byte)value; }
        }

        float FSError;
        public float UUTFSError
        {
            get { return FSError; }
            set { FSError = value; }
        }

        float RDError;
        public float UUTRDError
        {
            get { return RDError; }
            set { RDError = value; }
        }

        byte ErrorDecimals;      // Update by User
        public int UUTErrorDecimals
        {
            get { return ErrorDecimals; }
            set { ErrorDecimals = (byte)value; }
        }

        float FSPercent;         // Update by User
        public float UUTFSPercent
        {
            get { return FSPercent; }
            set { FSPercent = value; }
        }

        byte CalPointMode;

        public TaskCalPointMode TaskPointMode
        {
            get { return (TaskCalPointMode)CalPointMode; }
            set { CalPointMode = (byte)value; }
        }
        /// <summary>
        /// Number of points in one direction; TaskCalPoints derives the length of the full
        /// up-and-down run from it.
        /// </summary>
        byte CalPoints;

        public int TaskCalPoints
        {
            get
            {
                int calPoints = 0;
                // Dissymmetric runs share the turning point, so 5 points give 9; other modes
                // repeat it, so 5 points give 10.
                if (TaskPointMode == TaskCalPointMode.Dissymmetric)
                {
                    calPoints = CalPoints * 2 - 1;
                }
                else
                {
                    calPoints = CalPoints * 2;
                }

                return calPoints;
            }
        }

        /// <summary>
        /// Holds only the ascending points; at most 11 are read back.
        /// </summary>
        private unsafe fixed float CalPointList[11];
        public unsafe List<float> TaskCalPointList
        {
            get
            {
                List<float> list = new List<float>();

                // The copy is capped at 11 so it stays inside the fixed buffer.
                float[] ff = new float[Math.Min((int)CalPoints, 11)];
                fixed (float* ptr = ff, src = this.CalPointList)
                {
                    // The byte count is the number of floats times 4, the size of a float.
                    Win32.memcpy(ptr, src, ff.Length * 4);
                }
                list.AddRange(ff);
                int count = list.Count;
                // Mirrors the points back down. With 5 points and 9 in total, i starts at min(3,
                // 4) = 3 and appends p3, p2, p1 and p0, giving p0..p4 then p3..p0; with 10 in
                // total, i starts at 4, so p4 appears twice.
                for (int i = Math.Min(TaskCalPoints - count - 1, count - 1); i >= 0; i--)
                {
                    list.Add(list[i]);
                }

                return list;
            }
        }

        /// <summary>
        /// 期望值
        /// </summary>
        public List<float> TaskCalPointExpectList
        {
            get
            {
                List<float> list = new List<float>();

                // Each expected value maps one point from the input range onto the output range.
                for (int i = 0; i < TaskCalPoints; i++)
                {
                    float xx = 0;
                    // Square-root transfer takes the root of the input fraction before scaling,
                    // except for loop indicators, which always scale linearly; with input 0 to 100
                    // and output 4 to 20, point 25 gives 12 with the square root and 8 linearly.
                    if (UUTTransferFunc == TransferFunction.SqRoot && UUTType != torlaRia.Main.Instrument.InstrumentType.LoopIndicator)
                    {
                        // If UUTInputMax equals UUTInputMin, the float division gives NaN or
                        // infinity instead of throwing; a point below UUTInputMin gives a negative
                        // fraction, whose square root is NaN.
                        xx = (float)(Math.Sqrt((TaskCalPointList[i] - UUTInputMin) / (UUTInputMax - UUTInputMin))
                        * (UUTOutputMax - UUTOutputMin) + UUTOutputMin);
                    }
                    else
                    {
                        xx = (TaskCalPointList[i] - UUTInputMin) / (UUTInputMax - UUTInputMin)
                        * (UUTOutputMax - UUTOutputMin) + UUTOutputMin;
                    }

                    list.Add(xx);
                }

                return list;
            }
        }

        float CalPointMin;
        public float TaskCalPointMin
        {
            get { return CalPointMin; }
            set { CalPointMin = value; }
        }

        float CalPointMax;
        public float TaskCalPointMax
        {
            get { return CalPointMax; }
            set { CalPointMax = value; }
        }

        SpecialParameter SpecialParam;
        public SpecialParameter TaskSpecialParameter
        {
            get { return SpecialParam; }
            set { SpecialParam = value; }
        }

        SpecialSwitchOption SpecialOption;
        public SpecialSwitchOption TaskSpecialOption
        {
            get { return SpecialOption; }
            set { SpecialOption = value; }
        }
    }


    /// <summary>
    /// Explicit layout puts both parameter sets at offset 0, so they share bytes: writing one
    /// overwrites the start of the other, and only the set that fits the task's kind gives
    /// meaningful values.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit)]
    public struct SpecialParameter
    {
        [System.Runtime.InteropServices.FieldOffset(0)]
        ThermoParameter ThermoParam;
        public ThermoParameter Special_ThermoParam
        {
            get { return ThermoParam; }
            set { ThermoParam = value; }
        }
        [System.Runtime.InteropServices.FieldOffset(0)]
        FlowParameter FlowParam;
        public FlowParameter Special_FlowParam
        {
            get { return FlowParam; }
            set { FlowParam = value; }
        }
    }

    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit)]
    public struct SpecialSwitchOption
    {
        /// <summary>
        /// HartProcessVariable lies over the first byte of SwitchOptions, which is TripType, so
        /// HartProcessValue and Special_SwitchOpt.SwitchTripType read and write the same byte.
        /// </summary>
        [System.Runtime.InteropServices.FieldOffset(0)]
        byte HartProcessVariable;
        public TaskHARTType HartProcessValue
        {
            get
            {
                return (TaskHARTType)HartProcessVariable;
            }
            set
            {
                HartProcessVariable = (byte)value;
            }
        }
        [System.Runtime.InteropServices.FieldOffset(0)]
        SwitchOptions SwitchOpt;
        public SwitchOptions Special_SwitchOpt
        {
            get { return SwitchOpt; }
            set { SwitchOpt = value; }
        }
    }

    /// <summary>
    /// Year, month and day take 2, 1 and 1 bytes; the setters cast without checks, so larger values
    /// are truncated, for example month 300 is stored as 44.
    /// </summary>
    internal struct Date
    {
        ushort Year; // Update by User (TaskDateTime)
        public int DateYear
        {
            get { return (int)Year; }
            set
            {
                Year = (ushort)value;
            }
        }
        byte Month;
        public int DateMonth
        {
            get { return (int)Month; }
            set
            {
                Month = (byte)value;
            }
        }
        byte Day;
        public int DateDay
        {
            get { return (int)Day; }
            set
            {
                Day = (byte)value;
            }
        }
    }
    /// <summary>
    /// Content of the special area for thermocouple tasks: the TCCJC mode byte and its value.
    /// </summary>
    public struct ThermoParameter
    {
        private byte TCCJCMode;     //CJCModeDefine
        public CJCModeEnum TCCJC_Mode
        {
            get { return (CJCModeEnum)TCCJCMode; }
            set
            {
                TCCJCMode = (byte)value;
            }
        }

        private float TCCJCValue;
        public float TCCJC_Value
        {
            get { return TCCJCValue; }
            set { TCCJCValue = value; }
        }
    }
    /// <summary>
    /// Content of the same special area for flow tasks: PulseFreq, K and a custom unit text kept in
    /// a 13-byte zero-terminated buffer.
    /// </summary>
    public struct FlowParameter
    {
        float PulseFreq;
        public float FlowPulse
        {
            get { return PulseFreq; }
            set { PulseFreq = value; }
        }

        float K;
        public float FlowK
        {
            get { return K; }
            set { K = value; }
        }

        private unsafe fixed byte FlowUnit[13];
        public unsafe string FlowCustomUnit
        {
            get
            {
                System.Text.StringBuilder ret = new System.Text.StringBuilder();

                // Reading stops at the first zero byte or after 13 bytes.
                fixed (byte* rudeBytes = this.FlowUnit)
                {
                    for (int k = 0; k < 13; k++)
                    {
                        if (rudeBytes[k] == 0)
                            break;
                        ret.Append((char)rudeBytes[k]);
                    }
                }

                return ret.ToString();
            }
            set
            {
                // Same conversion as the other text setters: each char is cut to 8 bits, and at
                // most 13 are written.
                char[] chars = value.ToCharArray();
                fixed (byte* rudeBytes = this.FlowUnit)
                {
                    for (int k = 0; k < chars.Length; k++)
                    {
                        if (k >= 13)
                            break;

                        rudeBytes[k] = (byte)chars[k];
                    }
                }
            }
        }

    }
    /// <summary>
    /// The switch layout of the option area; its first byte, TripType, is shared with the HART
    /// process variable.
    /// </summary>
    public struct SwitchOptions
    {
        private byte TripType;      // 0:SW_Trip_Both, 1:SW_Trip_Lower, 2:SW_Trip_Upper
        public STActionType SwitchTripType
        {
            get { return (STActionType)TripType; }
            set
            {
                TripType = (byte)value;
            }
        }

        private byte SetState;
        public SwitchState SwitchSetState
        {
            // Cast to SwitchState without a range check.
            get { return (SwitchState)SetState; }
            set
            {
                SetState = (byte)value;
            }
        }

        private float DeadbandMin;
        public float SwitchDeadbandMin
        {
            get { return DeadbandMin; }
            set { DeadbandMin = value; }
        }

        private float DeadbandMax;
        public float SwitchDeadbandMax
        {
            get { return DeadbandMax; }
            set { DeadbandMax = value; }
        }
    }
    #endregion
}
