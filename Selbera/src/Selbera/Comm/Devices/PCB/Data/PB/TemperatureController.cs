/*
 * Defines a protobuf-net message for a temperature controller's status, with eighteen properties
 * tagged 1 to 18. The tags, not the names or order of the properties, fix the wire format, so
 * changing a tag breaks reading data written with the old one.
 */
using ProtoBuf;
using Selbera.Comm.Common;

namespace Selbera.Comm.Devices.PCB.Data.PB
{
  [ProtoContract]
  public class TemperatureController
  {
    [ProtoMember(1)] public double TargetNumber { get; set; }

    [ProtoMember(2)] public int UnitId { get; set; }

    [ProtoMember(3)] public bool IsControlling { get; set; }

    [ProtoMember(4)] public bool IsStable { get; set; }

    [ProtoMember(5)] public bool IsControlledByInternal { get; set; }

    /// <summary>
    /// Internal and external readings each carry their own fraction-digit count and overflow flag,
    /// while TargetNumber, Minimum and Maximum have none.
    /// </summary>
    [ProtoMember(6)] public double InternalNumber { get; set; }

    [ProtoMember(7)] public int InternalFractionDigits { get; set; }

    [ProtoMember(8)] public double ExternalNumber { get; set; }

    [ProtoMember(9)] public int ExternalFractionDigits { get; set; }

    [ProtoMember(10)] public bool IsInternalOverflow { get; set; }

    [ProtoMember(11)] public bool IsExternalOverflow { get; set; }

    [ProtoMember(12)] public double Power { get; set; }

    [ProtoMember(13)] public double Rps { get; set; }

    [ProtoMember(14)] public bool IsExternalAvailable { get; set; }

    [ProtoMember(15)] public double Minimum { get; set; }

    [ProtoMember(16)] public double Maximum { get; set; }

    [ProtoMember(17)] public bool SlewRateLimited { get; set; }

    [ProtoMember(18)] public bool SetpointLimitEnabled { get; set; }
  }
}
