using ProtoBuf;
using Selbera.Domain;

namespace Selbera.Comm.Devices.PCB.Data.PB
{

  /// <summary>
  /// A value of 0 in any field is not written to the wire by protobuf, so a zero reading and an
  /// absent reading decode the same way.
  /// </summary>
  [ProtoContract]
  public class MeasuredValue
  {
    /// <summary>
    /// 数值
    /// </summary>
    [ProtoMember(1)] public double Number { get; set; }

    /// <summary>
    /// 单位id
    /// </summary>
    [ProtoMember(2)] public int UnitId { get; set; }

    /// <summary>
    /// 小数点位数
    /// </summary>
    [ProtoMember(3)] public int FractionDigits { get; set; }

    /// <summary>
    /// 状态
    /// 0 待机 1 发生中断
    /// </summary>
    [ProtoMember(4)] public int State { get; set; }
  }
}
