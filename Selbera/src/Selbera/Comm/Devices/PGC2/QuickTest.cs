// The PGC2's quick test files (a short check of a gauge, transmitter or switch), written from their
// callers (006: iPGC2, iPGC2Instrument). Formats: stubs/devices/README.md, section "PGC2".
using System.Collections.Generic;

namespace Selbera.Comm.Devices.PGC2.QuickTest
{
    /// <summary>
    /// The DUT's category, the number QuickTestFileInfo.Category holds: 2 pressure gauge, 3 transmitter,
    /// 4 switch. A switch's result is its set-point and repeatability deviation, the others' their largest
    /// error; 006 names the switch Ratio (data view) and Picker (export).
    /// </summary>
    public enum QuickTestDUTType
    {
        Ratio = 4,
        Picker = Ratio
    }

    /// <summary>
    /// A quick test file's info: its ID (the file's guid), the DUT's name, serial number and category
    /// ("2", "3", "4"), the operator and when it ran (yyyy-MM-ddTHH:mm:ss).
    /// </summary>
    public class QuickTestFileInfo
    {
        public string ID { get; set; }
        public string Name { get; set; }
        public string SN { get; set; }
        public string Category { get; set; }
        public string Operator { get; set; }
        public string ExecuteDateTime { get; set; }
    }

    /// <summary>
    /// A quick test file read back. Each part of the file is a title row and a value row: the task (DUT
    /// name, serial number, operator, time, ambient temperature and humidity), the DUT's result (category,
    /// tolerance and the result values), then the titles and rows of the test points (input, output, error).
    /// </summary>
    public class QuickTestStruct
    {
        public class TaskRow
        {
            public string Name { get; set; }
            public string SN { get; set; }
            public string Operator { get; set; }
            public string ExecuteDateTime { get; set; }
            public string Temperature { get; set; }
            public string Humidity { get; set; }
        }

        public class TaskInfo
        {
            public TaskRow QuickTestTaskHeader { get; set; } = new TaskRow();
            public TaskRow QuickTestTaskData { get; set; } = new TaskRow();
        }

        public class DUTRow
        {
            public QuickTestDUTType Category { get; set; }
            public string Tolerance { get; set; }
            public string MaxError { get; set; }
            public string SetpointDeviation { get; set; }
            public string RepeatabilityDeviation { get; set; }
        }

        public class DUTInfo
        {
            public DUTRow QuickTestDUTHeader { get; set; } = new DUTRow();
            public DUTRow QuickTestDUTData { get; set; } = new DUTRow();
        }

        public class PointTitles
        {
            public string Input { get; set; }
            public string Output { get; set; }
            public string Error { get; set; }
        }

        public class Points
        {
            public List<double> Input { get; set; } = new List<double>();
            public List<double> Output { get; set; } = new List<double>();
            public List<double> Error { get; set; } = new List<double>();
        }

        public TaskInfo QuickTestTaskInfo { get; set; } = new TaskInfo();
        public DUTInfo QuickTestDUTInfo { get; set; } = new DUTInfo();
        public PointTitles QuickTestHeader { get; set; } = new PointTitles();
        public Points QuickTestData { get; set; } = new Points();
    }
}
