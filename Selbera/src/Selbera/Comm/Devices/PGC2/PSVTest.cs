// The PGC2's safety valve (PSV) test files, written from their callers (006: iPGC2, iPGC2Instrument).
// Formats: stubs/devices/README.md, section "PGC2".
using System.Collections.Generic;
using System.Drawing;

namespace Selbera.Comm.Devices.PGC2.PSVTest
{
    /// <summary>
    /// A PSV test file's info: the test's settings and its result, the highest pressure (the valve's set
    /// pressure, in the unit UnitID; PType 0 gauge, 1 absolute) and when it was reached.
    /// </summary>
    public class PSVTestFileInfo
    {
        public string Guid { get; set; }
        public string Name { get; set; }
        public string Operator { get; set; }
        public int TestTimeSeconds { get; set; }
        public int UnitID { get; set; }
        public int PType { get; set; }
        public int Decimals { get; set; }
        public int ActualCount { get; set; }
        public string DecimalSymbolIndex { get; set; }
        public string StartPTime { get; set; }
        public double MaxP { get; set; }
        public string MaxPTime { get; set; }
        public string DateFormat { get; set; }
        public string TimeFormat { get; set; }
    }

    /// <summary>
    /// A PSV test file read back: header line (time, pressure range), columns and image.
    /// </summary>
    public class PSVTestStruct
    {
        public class Header
        {
            public string DataDate { get; set; }
            public string PressureRange { get; set; }
        }

        public class Columns
        {
            public List<string> DataDate { get; set; } = new List<string>();
            public List<double> PressureValue { get; set; } = new List<double>();
        }

        public PSVTestFileInfo PSVTestFileInfo { get; set; }
        public Header PSVTestHeader { get; set; } = new Header();
        public Columns PSVTestData { get; set; } = new Columns();
        public Image PSVTestImage { get; set; }
    }
}
