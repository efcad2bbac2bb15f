/*
 * Stores one channel's reading for one cycle: the process value, the sensor trimmed value and, for
 * some readings, a CJC value. The doubles start as NaN and are tagged IsRequired, so protobuf-net
 * writes them even when they are zero, and a stored 0 reads back as 0 rather than as the NaN
 * initializer. The three-argument constructor sets IsCJCExist along with CJC. The two-argument
 * constructor leaves CJC as NaN and the flag false.
 */
using ProtoBuf;

using Selbera.Comm.Core;
using Selbera.Domain;



namespace Selbera.Comm.Data.LANTAFEN
{
	/// <summary>
	/// 用于存储的温度或湿度测试数据
	/// 每个tes点内，每个通道的每次测试数据
	/// </summary>
	[ProtoContract()]
	public class ReadingData_ETF
	{
		private double _pv = double.NaN;

		[ProtoMember( 1, IsRequired = true )]
		public double PV
		{
			get
			{
				return this._pv;
			}

			set
			{
				this._pv = value;
			}
		}

		private double _sensorTrimmedValue = double.NaN;

		[ProtoMember( 2, IsRequired = true )]
		public double SensorTrimmedValue
		{
			get
			{
				return this._sensorTrimmedValue;
			}

			set
			{
				this._sensorTrimmedValue = value;
			}
		}

		/// <summary>
		/// 此数据是否存在CJC
		/// 只有电压和热点表才存在CJC
		/// </summary>
		private bool _isCJCExist = false;

		[ProtoMember( 3 )]
		public bool IsCJCExist
		{
			get
			{
				return this._isCJCExist;
			}

			set
			{
				this._isCJCExist = value;
			}
		}

		/// <summary>
		/// 原始CJC数据值，存储用
		/// 在电压和热电偶等存在CJC时，此CJC数值存在，否则为 nan
		/// </summary>
		private double _cjc = double.NaN;

		[ProtoMember( 4, IsRequired = true )]
		public double CJC
		{
			get
			{
				return this._cjc;
			}

			set
			{
				this._cjc = value;
			}
		}

		public ReadingData_ETF()
		{
		}

		public ReadingData_ETF(double pv,double sensorTrimmedValue)
		{
			this._pv = pv;
			this._sensorTrimmedValue = sensorTrimmedValue;
		}

		public ReadingData_ETF(double pv,double sensorTrimmedValue,double cjc)
		{
			this._pv = pv;
			this._sensorTrimmedValue = sensorTrimmedValue;

			this.IsCJCExist = true;
			this.CJC = cjc;
		}
	}
}
