using ProtoBuf;
using System;
using Selbera.Domain;

namespace Selbera.Comm.Devices.PCB.Data.PB
{
  /// <summary>
  /// Which of ElectricityStub or SwitchStub is filled depends on the channel; either may be absent
  /// on the wire and then deserializes as null, so check before reading.
  /// </summary>
  [ProtoContract]
  public class Channel
  {
    /// <summary>
    /// 通道类型
    /// </summary>
    [ProtoMember(1)] public int Type { get; set; }

    /// <summary>
    /// 通道名称
    /// </summary>
    [ProtoMember(2)] public string Name { get; set; }

    /// <summary>
    /// 电信号实体
    /// </summary>
    [ProtoMember(3)] public Electricity ElectricityStub { get; set; }

    /// <summary>
    /// 开关实体
    /// </summary>
    [ProtoMember(4)] public Switch SwitchStub { get; set; }
  }




  /// <summary>
  /// PrimaryValue is the electrical reading; SensorStub carries the reading after conversion to the
  /// sensor's quantity.
  /// </summary>
  [ProtoContract]
  public class Electricity
  {
    /// <summary>
    /// 电信号测量值
    /// </summary>
    [ProtoMember(1)] public MeasuredValue PrimaryValue { get; set; }

    /// <summary>
    /// 传感器实体
    /// </summary>
    [ProtoMember(2)] public Sensor SensorStub { get; set; }
  }




  /// <summary>
  /// TcStub and HartStub apply only to thermocouple and HART sensors and may be null for others.
  /// </summary>
  [ProtoContract]
  public class Sensor
  {
    /// <summary>
    /// 测量值
    /// </summary>
    [ProtoMember(1)] public MeasuredValue SecondaryValue { get; set; }

    /// <summary>
    /// 测量值是否可见
    /// </summary>
    [ProtoMember(2)] public bool IsSecondaryValueVisible { get; set; }

    /// <summary>
    /// 是否已稳定
    /// </summary>
    [ProtoMember(3)] public bool IsStable { get; set; }

    /// <summary>
    /// 热电偶实体
    /// </summary>
    [ProtoMember(4)] public TC TcStub { get; set; }

    /// <summary>
    /// Hart实体
    /// </summary>
    [ProtoMember(5)] public HART HartStub { get; set; }
  }




  /// <summary>
  /// CjcType is sent as a plain int, so its values must match the board's numbering rather than any
  /// enum here.
  /// </summary>
  [ProtoContract]
  public class TC
  {
    /// <summary>
    /// 冷端类型
    /// </summary>
    [ProtoMember(1)] public int CjcType { get; set; }

    /// <summary>
    /// 冷端温度值
    /// </summary>
    [ProtoMember(2)] public MeasuredValue CjcValue { get; set; }
  }




  [ProtoContract]
  public class HART
  {
    /// <summary>
    /// 是否已连接
    /// </summary>
    [ProtoMember(1)] public bool IsConnected { get; set; }

    /// <summary>
    /// 单位名称
    /// </summary>
    [ProtoMember(2)] public string PrimaryValueUnitName { get; set; }
  }




  /// <summary>
  /// History1 holds the reading captured in the closed state and History2 the one captured in the
  /// open state; either may be missing.
  /// </summary>
  [ProtoContract]
  public class Switch
  {
    /// <summary>
    /// 状态
    /// 0 闭合 1 断开
    /// </summary>
    [ProtoMember(1)] public int State { get; set; }

    /// <summary>
    /// 闭合状态记录
    /// </summary>
    [ProtoMember(2, IsRequired=false)] public SwitchHistory History1 { get; set; }

    /// <summary>
    /// 断开状态记录
    /// </summary>
    [ProtoMember(3, IsRequired=false)] public SwitchHistory History2 { get; set; }
  }
}
