using ProtoBuf;
using Selbera.Domain;

namespace Selbera.Comm.Devices.PCB.Data.PB
{
  /// <summary>
  /// One snapshot of the measured value taken when the switch changed to State.
  /// </summary>
  [ProtoContract]
  public class SwitchHistory
  {
    /// <summary>
    /// 状态
    /// 0 闭合 1 断开
    /// </summary>
    [ProtoMember(1)] public int State { get; set; }
    /// <summary>
    /// 被测量值
    /// </summary>
    [ProtoMember(2)] public double Number { get; set; }
    /// <summary>
    /// 单位
    /// </summary>
    [ProtoMember(3)] public int UnitId { get; set; }
    /// <summary>
    /// 小数点位数
    /// </summary>
    [ProtoMember(4)] public int FractionDigits { get; set; }
  }
}
