/*
 * Holds the readings of one cycle as two maps from channel name to ReadingData_ETF, one for
 * temperature and one for humidity; GetPBTable looks entries up by the keys of the save model's
 * channel-name maps.
 */
using System.Collections.Generic;


namespace Selbera.Comm.Data.LANTAFEN
{
	using ProtoBuf;
	

	/// <summary>
	/// 在一个测试点上的所有测试数据
	/// </summary>
	[ProtoContract()]
	public class PBData_ETF
	{
		//每路温度的所有数据，外部索引为通道名
		[ProtoMember( 1 )]
		public Dictionary<string,ReadingData_ETF> TemperatureTestData { get; set; }

		//每路温度或湿度的所有数据，外部索引为通道名
		[ProtoMember( 2 )]
		public Dictionary<string,ReadingData_ETF> HumiTestData { get; set; }

		public PBData_ETF()
		{
			TemperatureTestData = new Dictionary<string,ReadingData_ETF>();
			HumiTestData = new Dictionary<string,ReadingData_ETF>();

		}

		public PBData_ETF(Dictionary<string,ReadingData_ETF> temperatureData,Dictionary<string,ReadingData_ETF> humiData)
		{
			TemperatureTestData = temperatureData;
			HumiTestData = humiData;

		}
	}
}
