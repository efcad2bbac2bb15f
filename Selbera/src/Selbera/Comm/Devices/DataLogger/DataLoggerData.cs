using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Selbera.Comm.Devices.DataLogger
{
    // The data logger records of the instruments. They travel as protobuf (Base64 with a CRC, see
    // stubs/devices/README.md).

    /// <summary>One logged curve in the device's list.</summary>
    [ProtoContract]
    public class LoggerSqliteBriefInfo
    {
    }

    /// <summary>The configuration of a logged curve.</summary>
    [ProtoContract]
    public class LoggerInfo
    {
    }

    /// <summary>The statistics of a logged curve.</summary>
    [ProtoContract]
    public class StatisticsDataToSave
    {
    }

    /// <summary>
    /// A search of the logged curves; fields left null are not searched on.
    /// </summary>
    public class LoggerQueryConditions
    {
        public string Name { get; set; }
        public string Operator { get; set; }
        public string Note { get; set; }
        public string StartTime { get; set; }
        public string EndTime { get; set; }
    }

    /// <summary>One leak test in the device's list.</summary>
    [ProtoContract]
    public class LeakTestInfoHeader
    {
    }

    /// <summary>The result header of a leak test.</summary>
    [ProtoContract]
    public class LeakTestInfo
    {
    }
}
