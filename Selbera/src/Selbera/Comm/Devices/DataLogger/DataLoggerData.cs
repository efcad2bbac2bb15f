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
        [ProtoMember(1)]
        public string Guid { get; set; }
        [ProtoMember(2)]
        public string Name { get; set; }
        [ProtoMember(3)]
        public int DataCount { get; set; }
    }

    /// <summary>The configuration of a logged curve.</summary>
    [ProtoContract]
    public class LoggerInfo
    {
        [ProtoMember(1)]
        public string Guid { get; set; }
        [ProtoMember(2)]
        public string Name { get; set; }
        [ProtoMember(3)]
        public int IntervalMs { get; set; }
    }

    /// <summary>The statistics of a logged curve.</summary>
    [ProtoContract]
    public class StatisticsDataToSave
    {
        [ProtoMember(1)]
        public double Max { get; set; }
        [ProtoMember(2)]
        public double Min { get; set; }
        [ProtoMember(3)]
        public double Average { get; set; }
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
        [ProtoMember(1)]
        public string Guid { get; set; }
        [ProtoMember(2)]
        public string Name { get; set; }
    }

    /// <summary>The result header of a leak test.</summary>
    [ProtoContract]
    public class LeakTestInfo
    {
        [ProtoMember(1)]
        public string Guid { get; set; }
        [ProtoMember(2)]
        public double StartPressure { get; set; }
        [ProtoMember(3)]
        public double EndPressure { get; set; }
    }
}
