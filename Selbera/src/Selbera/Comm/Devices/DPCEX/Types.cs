// The data of the DPCEX calibrators, data loggers and documentors (DPC-EX, PGC-EX, PTR-EX), written from their
// callers in 006 (iDPCEX, DPCEXInstrument). The records travel as JSON (file catalogues, tasks, quick-test
// records; see stubs/devices/README.md, "DPCEX"), the stored files' data as Base64 blocks.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Selbera.Comm.Devices.DPCEX
{
    /// <summary>What the instrument is (DIAGnostic:CATegory?): the device class iDPCEX opens, and the console's tabs.</summary>
    public enum CategoryEnum
    {
        Calibrator = 0,
        PTR = 1,
        Documentor = 2,
        Standard = 3,
        Stability = 4,
        High = 5
    }

    /// <summary>
    /// The task classes of the documentor: a task's Category is one of the numbers 1-18 (1-6 pressure, 4 the
    /// pressure switch; 7-10 loop, 10 the loop switch; 11-14 temperature, 13 and 14 the switches; 15-18 flow, 17
    /// the volume totalizer); ALL and DPCEX stand for every task the documentor keeps.
    /// </summary>
    public enum InstrumentCategory
    {
        ALL = 0,
        PressureSwitch = 4,
        LoopTest = 10,
        DPCEX = 100
    }

    public enum PressureModelType
    {
        Gauge = 0
    }

    public enum RangeType
    {
        Full = 0
    }

    public enum TestOutputType
    {
        PressureGuage = 0,
        PressureTransmitterV = 1,
        PressureTransmittermA = 2,
        PressureTransmitterHART = 3,
        PressureSwitch = 4,
        AbsoluteSwitch = 5,
        DP = 6,
        Level = 7
    }

    /// <summary>The quick test's transfer function; the console names it Linear/SqRoot, iDPCEX Linear1/Sqrt1.</summary>
    public enum QuickTestTransformMethod
    {
        Linear = 0,
        SqRoot = 1,
        Linear1 = Linear,
        Sqrt1 = SqRoot
    }

    public enum TransferFunction
    {
        Linear = 0,
        SqrtRoot = 1
    }

    /// <summary>Whether an error is read on the output side (the output against the ideal output) or on the input side.</summary>
    public enum ErrorCalType
    {
        DivideByOutput = 0,
        DivideByInput = 1
    }

    /// <summary>How SegmentError's FLower/FUpper divide the range: in percent of the input span.</summary>
    public enum ErrorDivideType
    {
        DivideBySegment = 0
    }

    /// <summary>The form of a segment's error: percent of the span, or absolute in the unit of the side read.</summary>
    public enum ErrorType
    {
        RelativeToSpan = 0,
        Absolute = 1
    }

    #region Files of the data manager

    public class Range
    {
        public string Lrv { get; set; }
        public string Urv { get; set; }
        public string UnitId { get; set; }
    }

    public class ConfigItems
    {
        public string ChannelName { get; set; }
        public Range Range { get; set; }
    }

    public class UserConfig
    {
        public string RecordFileName { get; set; }
        public string OperatorName { get; set; }
        public string Date { get; set; }
        public string Time { get; set; }
        public string Remarks { get; set; }
    }

    public class RecordConfig
    {
        /// <summary>Seconds between two records.</summary>
        public string DataRecordInterval { get; set; }
        public string TotalTime { get; set; }
        public string TotalRecordNum { get; set; }
    }

    public class ChannelConfig
    {
        public List<ConfigItems> ConfigItems { get; set; }
    }

    /// <summary>A data logger file: its data is one little-endian single a channel a record.</summary>
    public class DataLoggerFileInfo
    {
        public UserConfig UserConfig { get; set; }
        public RecordConfig RecordConfig { get; set; }
        public ChannelConfig ChannelConfig { get; set; }
    }

    public class DataLoggerHeader
    {
        public List<string> DataHeaders { get; set; }
    }

    public class DataLoggerFileData
    {
        public string ChannelTime { get; set; }
        public List<double> ChnnelDatas { get; set; }
    }

    public class DataLoggerStruct
    {
        public DataLoggerFileInfo DataLoggerFileInfo { get; set; }
        public DataLoggerHeader DataLoggerHeader { get; set; }
        public List<DataLoggerFileData> DataLoggerFileData { get; set; }
    }

    /// <summary>A leak test: its data file (named Name) is one little-endian single a sample.</summary>
    public class LeakTestFileInfo
    {
        public string Name { get; set; }
        public string Guid { get; set; }
        public string Sn { get; set; }
        public string Operator { get; set; }
        public string Remarks { get; set; }
        public string WaitTimeSeconds { get; set; }
        public string TestTimeSeconds { get; set; }
        public string ActualCount { get; set; }
        public string UnitID { get; set; }
        public string TUnitId { get; set; }
        public string PType { get; set; }
        public string Decimals { get; set; }
        public string TDecimals { get; set; }
        public string DecimalSymbolIndex { get; set; }
        public string DateFormat { get; set; }
        public string TimeFormat { get; set; }
        public string StartP { get; set; }
        public string StartT { get; set; }
        public string StartPTime { get; set; }
        public string EndP { get; set; }
        public string EndT { get; set; }
        public string EndPTime { get; set; }
        public string MinP { get; set; }
        public string MinT { get; set; }
        public string MinPTime { get; set; }
        public string MaxP { get; set; }
        public string MaxT { get; set; }
        public string MaxPTime { get; set; }
        public string LeakAge { get; set; }
        public string LeakRate { get; set; }
        public string LeakRateUnit { get; set; }
    }

    public class LeakTestHeader
    {
    }

    public class LeakTestData
    {
        public List<double> ChnnelDatas { get; set; }
    }

    public class LeakTestStruct
    {
        public LeakTestFileInfo LeakTestFileInfo { get; set; }
        public LeakTestHeader LeakTestHeader { get; set; }
        public List<LeakTestData> LeakTestDatas { get; set; }
    }

    /// <summary>
    /// A PSV (safety valve) test: its data file (RecordFileName) holds six little-endian singles (max time, min
    /// time, max pressure, min pressure, blasting point and its time), then one a sample.
    /// </summary>
    public class PSVTestFileInfo
    {
        public string RecordFileName { get; set; }
        public string ModuleSN { get; set; }
        public string OperatorName { get; set; }
        public string Date { get; set; }
        public string Time { get; set; }
        public string Remarks { get; set; }
        public string testTimeSeconds { get; set; }
        public string maxPressureValue { get; set; }
        public string pressureUnit { get; set; }
    }

    public class PSVTestData
    {
        public string MaxTime { get; set; }
        public string MinTime { get; set; }
        public string MaxP { get; set; }
        public string MinP { get; set; }
        public string BlastingPoint { get; set; }
        public string BlastingPointTime { get; set; }
        public List<float> Datas { get; set; }
    }

    public class PSVTestStruct
    {
        public PSVTestFileInfo PSVTestFileInfo { get; set; }
        public List<string> PSVTestHeader { get; set; }
        public PSVTestData LeakTestDatas { get; set; }
    }

    /// <summary>A snapshot of the screen: its file (Name) holds Width x Height pixels, RGB565 little-endian, row by row.</summary>
    public class SnapShotFileInfo
    {
        public string Name { get; set; }
        public string Guid { get; set; }
        public string Time { get; set; }
        public string Width { get; set; }
        public string Height { get; set; }
    }

    public class SnapShotStruct
    {
        public SnapShotFileInfo SnapShotFileInfo { get; set; }
        public Image SnapShotImage { get; set; }
    }

    /// <summary>A point of an ATT (air-tightness) test: hours since the start, pressure and atmosphere in MPa, °C, leakage.</summary>
    public class ATTNodeData
    {
        public double Hours { get; set; }
        public double Pressure { get; set; }
        public double Atm { get; set; }
        public double Temp { get; set; }
        public double? Leakage { get; set; }
    }

    /// <summary>An ATT test: the record holds its points (NodeData).</summary>
    public class ATTTestFileInfo
    {
        public string RecordFileName { get; set; }
        public string ModuleSN { get; set; }
        public string OperatorName { get; set; }
        public string Date { get; set; }
        public string Time { get; set; }
        public string Remarks { get; set; }
        public double Volume { get; set; }
        public double ExpTime { get; set; }
        public List<ATTNodeData> NodeData { get; set; }
    }

    /// <summary>A quick-test record: the file named ID holds its QuickTestData as JSON.</summary>
    public class QuickTestFileInfo
    {
        public string ID { get; set; }
        public string Name { get; set; }
        public string CreateDate { get; set; }
        public string UpdateDate { get; set; }
    }

    public class QuickTestSetting
    {
        public string TestType { get; set; }
        public TestOutputType OutputType { get; set; }
        public QuickTestTransformMethod TransformMethod { get; set; }
        /// <summary>0 gauge, 1 absolute, 2 differential.</summary>
        public int PressType { get; set; }
        public string InputModuleSN { get; set; }
        public TRange InputRange { get; set; }
        public TRange OutputRange { get; set; }
        /// <summary>The tolerance, in the unit of the input.</summary>
        public double Accuracy { get; set; }
        public bool ActionType { get; set; }
        public double SetPoint { get; set; }
    }

    public class QuickTestSaveInfo
    {
        public string Name { get; set; }
        public string Operator { get; set; }
        public string Date { get; set; }
        public string Time { get; set; }
        public string Note { get; set; }
    }

    public class QuickTestPoint
    {
        public double Input { get; set; }
        public double Output { get; set; }
    }

    public class QuickTestData
    {
        public QuickTestSetting Setting { get; set; }
        public QuickTestSaveInfo SaveInfo { get; set; }
        public List<QuickTestPoint> DataLists { get; set; }
    }

    #endregion

    #region Tasks of the documentor

    /// <summary>What DPCEXInstrument keeps of the task list it reads.</summary>
    public class TaskStruct
    {
        public InstrumentCategory InstrumentCategory { get; set; }
        public int ReadTaskStart { get; set; }
        public int RealTaskCount { get; set; }
        public int ReadTaskCount { get; set; }
    }

    /// <summary>A task's header (the catalogue entry).</summary>
    public class TTask
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Sn { get; set; }
        public uint Category { get; set; }
        public string createDate { get; set; }
        public string updateDate { get; set; }
    }

    /// <summary>A range: lower and upper range value in the unit of id Unit, shown with Decimals decimals.</summary>
    public class TRange
    {
        public float lRV { get; set; }
        public float uRV { get; set; }
        public int Unit { get; set; }
        public int Decimals { get; set; }
    }

    public class Tolerance
    {
        public float Value { get; set; }
        public int Count { get; set; }
        public int Decimals { get; set; }
        public ErrorType ErrorType { get; set; }
    }

    /// <summary>The tolerance between FLower and FUpper (percent of the input span).</summary>
    public class SegmentError
    {
        public float FLower { get; set; }
        public float FUpper { get; set; }
        public Tolerance Tolerance { get; set; }
    }

    public class TError
    {
        public TError()
        {
            Errors = new List<SegmentError>();
        }

        public ErrorCalType CalType { get; set; }
        public ErrorDivideType DivideType { get; set; }
        public List<SegmentError> Errors { get; set; }
    }

    public class Instrument
    {
        public string Model { get; set; }
        public string Manufacturer { get; set; }
        public string Owner { get; set; }
        public string Position { get; set; }
        public string Memo { get; set; }
        public TRange inputRange { get; set; }
        public TRange outputRange { get; set; }
        public TransferFunction Transformation { get; set; }
        public TError Error { get; set; }
    }

    /// <summary>The switch settings of a task (pressure, loop and temperature switches).</summary>
    public class PressureInstrument
    {
        /// <summary>0 gauge, 1 absolute, 2 differential.</summary>
        public int pressureType { get; set; }
        public double Resolution { get; set; }
        public float setPoint { get; set; }
        public string actionType { get; set; }
        public TRange deadZone { get; set; }
    }

    public class LoopInstrument
    {
        public float setPoint { get; set; }
        public string actionType { get; set; }
        public TRange deadZone { get; set; }
    }

    public class TempInstrument
    {
        public float setPoint { get; set; }
        public string actionType { get; set; }
        public TRange deadZone { get; set; }
        public string Sensor { get; set; }
        public string Wires { get; set; }
        public string coldCompensateType { get; set; }
        public double coldCompensateVal { get; set; }
    }

    public class FlowInstrument
    {
        public string totalFlowUnitName { get; set; }
        public double totalFlow { get; set; }
        public double kParameter { get; set; }
        public string Edge { get; set; }
        public double Amplitude { get; set; }
        public double Frequency { get; set; }
    }

    public class TPoint
    {
        public float Input { get; set; }
        public float Output { get; set; }
    }

    /// <summary>One cycle of a test: the points going up, then those coming down (highest first).</summary>
    public class TProcessPoints
    {
        public TProcessPoints()
        {
            Ups = new List<TPoint>();
            Downs = new List<TPoint>();
        }

        public List<TPoint> Ups { get; set; }
        public List<TPoint> Downs { get; set; }
    }

    /// <summary>How a test ran: the cycles (loopNum) and its test points in percent of the input span (Lists).</summary>
    public class RunInfo
    {
        public int loopNum { get; set; }
        public float[] Lists { get; set; }
    }

    public class UserMsg
    {
        public string Name { get; set; }
        public string Date { get; set; }
        public string Time { get; set; }
        public string Temperature { get; set; }
        public string Humidity { get; set; }
    }

    /// <summary>An as-found or as-left result: one TProcessPoints a cycle.</summary>
    public class Result
    {
        public List<TProcessPoints> Datas { get; set; }
        public RunInfo runInfo { get; set; }
        public UserMsg userMsg { get; set; }
        public int inputDecimals { get; set; }
        public int outputDecimals { get; set; }
    }

    public class TaskInstrument
    {
        public TTask TTask { get; set; }
        public Instrument Instrument { get; set; }
        public PressureInstrument PressureInstrument { get; set; }
        public LoopInstrument LoopInstrument { get; set; }
        public TempInstrument TempInstrument { get; set; }
        public FlowInstrument FlowInstrument { get; set; }
        public Result AsFoudResult { get; set; }
        public Result AsLeftResult { get; set; }
    }

    #endregion

    #region Results of the error calculations

    public class ErrorResult
    {
        /// <summary>The error with its sign, in the form of its segment's tolerance.</summary>
        public double DisplayError { get; set; }
        public double AbsoluteError { get; set; }
    }

    public class SwtichErrorResult
    {
        public double SetpointAbsoluteError { get; set; }
        public double SetpointErrorOfSpan { get; set; }
        public double RepeatErrorOfSpan { get; set; }
        public double Deadband { get; set; }
        public double DeadbandError { get; set; }
    }

    public class TaskCalculate
    {
        public double MaxError { get; set; }
        public double MaxHysteresis { get; set; }
        public double ZeroError { get; set; }
        public double FullError { get; set; }
        public double SetpointError { get; set; }
        public double RepeatError { get; set; }
        public double Deadband { get; set; }
        public double DeadbandError { get; set; }
    }

    #endregion
}
