/*
 * Describes one error specification as a protobuf-net contract. It holds an identity (Id, Name,
 * Level, Mark, Category, Removable), a split of the range into segments with an error string per
 * segment, the error mode and result error type, and a DITErrorTolerances block. Every property is
 * a plain wrapper over its backing field with no checks. The short constructor fills only the
 * identity and leaves segmentation at its field defaults, while the long one sets everything. Tags
 * 1 to 6 hold the error data and 20 to 25 the identity; these numbers fix the wire format, so
 * changing one stops data already written from reading back correctly.
 */
using Selbera.Comm.Data.Common;

namespace Selbera.Comm.Devices.PCB.Task.Serialization.DIErrors
{
	using ProtoBuf;
	using System;
	using System.ComponentModel;
	using Selbera.Comm.Devices.PCB.Task.Types;

	[Serializable, ProtoContract]
	public class DITErrorDataInfo
	{
		/// <summary>
		/// These defaults are what the parameterless and short constructors leave in place: no
		/// segmentation, Output mode and an absolute result error.
		/// </summary>
		private ErrorSegmentMethod _segmentMethod = ErrorSegmentMethod.None;
		private ErrorMode _errorMode = ErrorMode.Output;
		private double[] _segmentPoints;
		private string[] _segmentErrorStrs;
		private DITErrorTolerances _errorTolerances;
		private ErrorType _ResultErrorType = ErrorType.ABSOLUTE;
		private Guid _id;
		private InstrumentCategory _category;
		private string _level;
		private string _mark;
		private string _name;
		private bool _removable;
		/// <summary>
		/// Leaves every member at its field default; protobuf-net can use it to create the object
		/// before it fills the members.
		/// </summary>
		public DITErrorDataInfo() { }

		public DITErrorDataInfo(Guid id, string name, string level, string mark, InstrumentCategory category, bool removable)
		{
			Id = id;
			Name = name;
			Mark = mark;
			Removable = removable;
			Level = level;
			Category = category;
		}

		public DITErrorDataInfo(Guid id, string name, string level, string mark, InstrumentCategory category, bool removable, ErrorSegmentMethod segmentMethod, ErrorMode errorMode, double[] segmentPoints, string[] segmentErrorStrs, ErrorType resultErrorType, DITErrorTolerances errorTolerances)
		{
			Id = id;
			Name = name;
			Mark = mark;
			Removable = removable;
			Level = level;
			Category = category;
			SegmentMethod = segmentMethod;
			ErrorMode = errorMode;
			SegmentPoints = segmentPoints;
			SegmentErrorStrs = segmentErrorStrs;
			ErrorTolerances = errorTolerances;
			ResultErrorType = resultErrorType;
		}

		/// <summary>
		/// 段数类型
		/// </summary>
		[ProtoMember(1, IsRequired = true)]
		public ErrorSegmentMethod SegmentMethod
		{
			get { return _segmentMethod; }
			set { _segmentMethod = value; }
		}

		/// <summary>
		/// 误差模式
		/// </summary>
		[ProtoMember(2, IsRequired = true)]
		public ErrorMode ErrorMode
		{
			get { return _errorMode; }
			set { _errorMode = value; }
		}

		/// <summary>
		/// 段数 百分比
		/// </summary>
		[ProtoMember(3, IsRequired = true, OverwriteList = true)]
		public double[] SegmentPoints
		{
			get { return _segmentPoints; }
			set { _segmentPoints = value; }
		}

		/// <summary>
		/// 误差字符串集合
		/// </summary>
		[ProtoMember(4, IsRequired = true, OverwriteList = true)]
		public string[] SegmentErrorStrs
		{
			get { return _segmentErrorStrs; }
			set { _segmentErrorStrs = value; }
		}

		/// <summary>
		/// 允差信息
		/// </summary>
		[ProtoMember(5)]
		public DITErrorTolerances ErrorTolerances
		{
			get { return _errorTolerances; }
			set { _errorTolerances = value; }
		}

		/// <summary>
		/// 计算结果的误差类型
		/// </summary>
		[ProtoMember(6, IsRequired = true)]
		public ErrorType ResultErrorType
		{
			get { return _ResultErrorType; }
			set { _ResultErrorType = value; }
		}

		[ProtoMember(20, IsRequired = true)]
		public Guid Id
		{
			get { return _id; }
			set { _id = value; }
		}

		[ProtoMember(21, IsRequired = true)]
		public InstrumentCategory Category
		{
			get { return _category; }
			set { _category = value; }
		}

		[ProtoMember(22, IsRequired = true)]
		public String Level
		{
			get { return _level; }
			set { _level = value; }
		}

		[ProtoMember(23, IsRequired = true)]
		public String Mark
		{
			get { return _mark; }
			set { _mark = value; }
		}

		[ProtoMember(24, IsRequired = true)]
		public String Name
		{
			get { return _name; }
			set { _name = value; }
		}

		[ProtoMember(25, IsRequired = true)]
		public bool Removable
		{
			get { return _removable; }
			set { _removable = value; }
		}
	}
}
