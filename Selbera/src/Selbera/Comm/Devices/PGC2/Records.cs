// The PGC2 data manager's data logger and leak test files, written from their callers (006: iPGC2,
// iPGC2Instrument): a file's info (the header the instrument keeps with the file, sent as JSON) and its
// content read back (PGC2Device: the text data file parsed into its header line and columns, and the
// chart image). Formats: stubs/devices/README.md, section "PGC2".
using System.Collections.Generic;
using System.Drawing;

namespace Selbera.Comm.Devices.PGC2
{
    /// <summary>
    /// A data logger file's info. The texts are as the instrument keeps them: times as yyyy-MM-ddTHH:mm:ss,
    /// numbers in the invariant culture; DecimalSymbolIndex is the character code of the data file's decimal
    /// symbol ("46" '.': UTF-8 with ',' between fields, else UTF-16 with tabs).
    /// </summary>
    public class DataLoggerFileInfo
    {
        public string Guid { get; set; }
        public string Name { get; set; }
        public string Operator { get; set; }
        public string StartTime { get; set; }
        public string TriggerMode { get; set; }
        public string IntervalMilliSeconds { get; set; }
        public string TotalSeconds { get; set; }
        public string Samples { get; set; }
        public string ActualCount { get; set; }
        public string DecimalSymbolIndex { get; set; }
        public string EFuncType { get; set; }
        public string DateFormat { get; set; }
        public string TimeFormat { get; set; }
    }

    /// <summary>
    /// A data logger file read back: its header line (column titles: the pressure range "(&lt;lower&gt;~&lt;upper&gt;)&lt;unit&gt;",
    /// the temperature "Temperature &lt;unit&gt;", the electrical range or "ATM &lt;unit&gt;"), its columns and its image.
    /// </summary>
    public class DataLoggerStruct
    {
        public class Header
        {
            public string DataDate { get; set; }
            public string PressureRange { get; set; }
            public string Temperature { get; set; }
            public string ElectricRange { get; set; }
        }

        public class Columns
        {
            public List<string> DataDate { get; set; } = new List<string>();
            public List<double> PressureValue { get; set; } = new List<double>();
            public List<double> TempratureValue { get; set; } = new List<double>();
            public List<double> ElectricValue { get; set; } = new List<double>();
            public List<double> Atmosphere { get; set; } = new List<double>();
        }

        public DataLoggerFileInfo DataLoggerFileInfo { get; set; }
        public Header DataLoggerHeader { get; set; } = new Header();
        public Columns DataLoggerData { get; set; } = new Columns();
        public Image DataLoggerImage { get; set; }
    }

    /// <summary>
    /// A leak test file's info: the test's settings and its result, the start, end, lowest and highest
    /// pressure (in the unit UnitID, PType 0 gauge / 1 absolute) with the temperature (unit TUnitId) and the
    /// time of each. Texts as in DataLoggerFileInfo.
    /// </summary>
    public class LeakTestFileInfo
    {
        public string Guid { get; set; }
        public string Name { get; set; }
        public string Operator { get; set; }
        public string WaitTimeSeconds { get; set; }
        public string TestTimeSeconds { get; set; }
        public string UnitID { get; set; }
        public string PType { get; set; }
        public string Decimals { get; set; }
        public string TUnitId { get; set; }
        public string TDecimals { get; set; }
        public string ActualCount { get; set; }
        public string DecimalSymbolIndex { get; set; }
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
        public string DateFormat { get; set; }
        public string TimeFormat { get; set; }
    }

    /// <summary>
    /// A leak test file read back: header line (time, pressure range, temperature), columns and image.
    /// </summary>
    public class LeakTestStruct
    {
        public class Header
        {
            public string DataDate { get; set; }
            public string PressureRange { get; set; }
            public string Temperature { get; set; }
        }

        public class Columns
        {
            public List<string> DataDate { get; set; } = new List<string>();
            public List<double> PressureValue { get; set; } = new List<double>();
            public List<double> TemperatureValue { get; set; } = new List<double>();
        }

        public LeakTestFileInfo LeakTestFileInfo { get; set; }
        public Header LeakTestHeader { get; set; } = new Header();
        public Columns LeakTestData { get; set; } = new Columns();
        public Image LeakTestImage { get; set; }
    }
}
