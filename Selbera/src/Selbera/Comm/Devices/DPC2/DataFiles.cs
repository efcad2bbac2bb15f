// The DPC2/DDT data manager's file records and their read-back data, written from their callers (006
// DPC2Instrument, iDPC2). A file list arrives as JSON (stubs/devices/README.md, section DPC2); a file's data
// part is text: a header line, then one line per record, time first.
using System.Collections.Generic;
using System.Drawing;

namespace Selbera.Comm.Devices.DPC2
{
    /// <summary>A data logger file: its record (as the device stores it in JSON) and its channels.</summary>
    public class DataLoggerFileInfo
    {
        /// <summary>
        /// The record keeps the JSON field text as it was listed, numbers included, so readers
        /// parse each value themselves.
        /// </summary>
        public JsonLoggerInfo JsonLoggerInfo { get; set; }
        /// <summary>
        /// No constructor fills this list, so it stays null until a caller assigns it.
        /// </summary>
        public List<string> Channels { get; set; }
    }

    public class JsonLoggerInfo
    {
        /// <summary>
        /// Every property of this record is a string, so counts and times such as Samples or
        /// IntervalMilliSeconds arrive as text and must be parsed before use.
        /// </summary>
        public string Guid { get; set; }
        public string Name { get; set; }
        public string Operator { get; set; }
        public string StartTime { get; set; }
        public string TriggerMode { get; set; }
        public string IntervalMilliSeconds { get; set; }
        public string TotalSeconds { get; set; }
        public string Samples { get; set; }
        public string ActualCount { get; set; }
        /// <summary>"44": the data part is UTF-16 text with tab-separated columns and decimal commas.</summary>
        public string DecimalSymbolIndex { get; set; }
        public string EFuncType { get; set; }
        public string DateFormat { get; set; }
        public string TimeFormat { get; set; }
    }

    public class LeakTestFileInfo
    {
        /// <summary>
        /// As in JsonLoggerInfo, all values are strings, even pressure, temperature and time
        /// figures such as StartP or TestTimeSeconds.
        /// </summary>
        public string Guid { get; set; }
        public string Name { get; set; }
        public string Model { get; set; }
        public string Sn { get; set; }
        public string Operator { get; set; }
        public string TestNotes { get; set; }
        public string WaitTimeSeconds { get; set; }
        public string TestTimeSeconds { get; set; }
        public string UnitID { get; set; }
        public string PType { get; set; }
        public string Decimals { get; set; }
        public string TUnitId { get; set; }
        public string TDecimals { get; set; }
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
        public string ActualCount { get; set; }
        public string DecimalSymbolIndex { get; set; }
        public string DateFormat { get; set; }
        public string TimeFormat { get; set; }
    }

    public class PSVTestFileInfo
    {
        public string Guid { get; set; }
        public string Name { get; set; }
        public string Model { get; set; }
        public string Sn { get; set; }
        public string Operator { get; set; }
        public string TestNotes { get; set; }
        public string TestTimeSeconds { get; set; }
        public string UnitID { get; set; }
        public string PType { get; set; }
        public string Decimals { get; set; }
        public string StartPTime { get; set; }
        public string MaxP { get; set; }
        public string MaxPTime { get; set; }
        public string ActualCount { get; set; }
        /// <summary>
        /// Unlike the string DecimalSymbolIndex of the logger and leak-test records, this one is an
        /// int, so it holds a number and not text.
        /// </summary>
        public int DecimalSymbolIndex { get; set; }
    }

    public class SnapShotFileInfo
    {
        /// <summary>
        /// The record names the snapshot and its time only; the picture itself is carried by
        /// SnapShotStruct.
        /// </summary>
        public string Guid { get; set; }
        public string Name { get; set; }
        public string Time { get; set; }
    }

    public class DataLoggerHeader
    {
        /// <summary>
        /// One column heading made of its text, its range and its unit, each kept as text.
        /// </summary>
        public string HeaderText { get; set; }
        public string HeaderRange { get; set; }
        public string HeaderUnit { get; set; }
    }

    /// <summary>One record of a data file: its time and a value per channel.</summary>
    public class DataLoggerFileData
    {
        /// <summary>
        /// The time is kept as text and is not parsed into a DateTime.
        /// </summary>
        public string ChannelTime { get; set; }
        /// <summary>
        /// There is one value per channel, in the same order as the channel list.
        /// </summary>
        public List<double> ChnnelDatas { get; set; }
    }

    /// <summary>
    /// This adds no members; the separate type only marks rows read from a leak-test file.
    /// </summary>
    public class LeakTestData : DataLoggerFileData
    {
    }

    /// <summary>
    /// This adds no members; it marks rows of a PSV test file.
    /// </summary>
    public class PSVTestData : DataLoggerFileData
    {
    }

    public class LeakTestHeader
    {
        public LeakTestHeader()
        {
            // The list starts empty so that headings can be added without a null check.
            LeakHeaders = new List<string>();
        }

        public List<string> LeakHeaders { get; set; }
    }

    public class DataLoggerStruct
    {
        /// <summary>
        /// This groups one file's record, its headings and its rows; no member is created by
        /// default.
        /// </summary>
        public DataLoggerFileInfo DataLoggerFileInfo { get; set; }
        public List<DataLoggerHeader> DataLoggerHeader { get; set; }
        public List<DataLoggerFileData> DataLoggerFileData { get; set; }
    }

    public class LeakTestStruct
    {
        public LeakTestStruct()
        {
            // The header starts empty; the record, rows and image stay null until set.
            LeakTestHeader = new LeakTestHeader();
        }

        public LeakTestFileInfo LeakTestFileInfo { get; set; }
        public LeakTestHeader LeakTestHeader { get; set; }
        public List<LeakTestData> LeakTestDatas { get; set; }
        /// <summary>
        /// The Image is disposable, so whoever holds this struct must dispose it.
        /// </summary>
        public Image LeakTestImage { get; set; }
    }

    public class PSVTestStruct
    {
        /// <summary>
        /// Here the headings are plain strings rather than DataLoggerHeader entries.
        /// </summary>
        public PSVTestFileInfo PSVTestFileInfo { get; set; }
        public List<string> PSVTestHeader { get; set; }
        public List<PSVTestData> PSVTestDatas { get; set; }
    }

    public class SnapShotStruct
    {
        public SnapShotFileInfo SnapShotFileInfo { get; set; }
        /// <summary>
        /// A disposable Image, like LeakTestImage.
        /// </summary>
        public Image SnapShotImage { get; set; }
    }
}
