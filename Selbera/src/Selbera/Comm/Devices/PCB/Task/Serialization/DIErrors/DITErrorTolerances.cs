/*
 * Holds the tolerance limits that DITErrorDataInfo carries in its ErrorTolerances member:
 * indication, hysteresis, repeatability and setpoint tolerances, low and high deadband limits with
 * their repeatability, and a decimal count. Each property only wraps its field.
 */
using Selbera.Comm.Data.Common;

namespace Selbera.Comm.Devices.PCB.Task.Serialization.DIErrors
{
	using ProtoBuf;
	using System;
	using Selbera.Comm.Devices.PCB.Task.Types;

	[Serializable, ProtoContract]
	public class DITErrorTolerances
	{
		double _maxIndicationTolerance;
		double _hysteresisTolerance;
		double _repeatabilityTolerance;
		double _setpointTolerance;

		double _deadbandToleranceLow;
		double _deadbandToleranceHigh;
		double _deadbandRepeatabilityTolerance;

		/// <summary>
		/// A decimal count, not a tolerance; like every field here it starts at 0 since none has an
		/// initializer.
		/// </summary>
		int _toleranceDecimals;

		/// <summary>
		/// 最大示值误差
		/// </summary>
		[ProtoMember(1)]
		public double MaxIndicationTolerance
		{
			get { return _maxIndicationTolerance; }
			set { _maxIndicationTolerance = value; }
		}

		/// <summary>
		/// 回程误差
		/// </summary>
		[ProtoMember(2)]
		public double HysteresisTolerance
		{
			get { return _hysteresisTolerance; }
			set { _hysteresisTolerance = value; }
		}

		/// <summary>
		/// 重复性
		/// </summary>
		[ProtoMember(3)]
		public double RepeatabilityTolerance
		{
			get { return _repeatabilityTolerance; }
			set { _repeatabilityTolerance = value; }
		}

		/// <summary>
		/// 设定值允差
		/// </summary>
		[ProtoMember(4)]
		public double SetpointTolerance
		{
			get { return _setpointTolerance; }
			set { _setpointTolerance = value; }
		}

		/// <summary>
		/// 死区低差
		/// </summary>
		[ProtoMember(5)]
		public double DeadbandToleranceLow
		{
			get { return _deadbandToleranceLow; }
			set { _deadbandToleranceLow = value; }
		}

		/// <summary>
		/// 死区高差
		/// </summary>
		[ProtoMember(6)]
		public double DeadbandToleranceHigh
		{
			get { return _deadbandToleranceHigh; }
			set { _deadbandToleranceHigh = value; }
		}

		/// <summary>
		/// 死区重复差
		/// </summary>
		[ProtoMember(7)]
		public double DeadbandRepeatabilityTolerance
		{
			get { return _deadbandRepeatabilityTolerance; }
			set { _deadbandRepeatabilityTolerance = value; }
		}

		/// <summary>
		/// 精度
		/// </summary>
		[ProtoMember(8)]
		public int ToleranceDecimals
		{
			get { return _toleranceDecimals; }
			set { _toleranceDecimals = value; }
		}

	}
}
