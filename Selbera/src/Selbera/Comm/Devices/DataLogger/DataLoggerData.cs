using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Selbera.Comm.Devices.DataLogger
{
    // The data logger records of the instruments. They travel as protobuf (Base64 with a CRC, see
    // stubs/devices/README.md).

    /// <summary>One logged curve in the device's list (the members 006's HPC console reads).</summary>
    [ProtoContract]
    public class LoggerSqliteBriefInfo
    {
        [ProtoMember(1)]
        public Guid Guid { get; set; }
        [ProtoMember(2)]
        public string Name { get; set; }
        [ProtoMember(3)]
        public string Operator { get; set; }
        [ProtoMember(4)]
        public string Note { get; set; }
        [ProtoMember(5)]
        public DateTime StartTime { get; set; }
        [ProtoMember(6)]
        public DateTime EndTime { get; set; }
        /// <summary>The logged values' size in bytes (four a value), as GetDataLoggerDatas takes it.</summary>
        [ProtoMember(7)]
        public int DataLength { get; set; }
    }

    /// <summary>The configuration of a logged curve.</summary>
    [ProtoContract]
    public class LoggerInfo
    {
        /// <summary>Milliseconds between two logged values.</summary>
        [ProtoMember(1)]
        public int Interval { get; set; }
        /// <summary>The unit id of the logged values.</summary>
        [ProtoMember(2)]
        public int UnitId { get; set; }
    }

    /// <summary>The statistics of a logged curve.</summary>
    [ProtoContract]
    public class StatisticsDataToSave
    {
        [ProtoMember(1)]
        public float Max { get; set; }
        [ProtoMember(2)]
        public float Min { get; set; }
        [ProtoMember(3)]
        public float Average { get; set; }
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
