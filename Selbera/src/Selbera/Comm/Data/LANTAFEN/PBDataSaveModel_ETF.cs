/*
 * Holds one saved temperature and humidity test as a protobuf-net contract (task and configuration
 * details, summary results and every reading) and turns it into tab-separated text. Readings live
 * in Data, keyed by cycle index. Each reading is a PBData_ETF whose per-channel maps hold
 * ReadingData_ETF values. The two channel-name maps in this class decide which sections and
 * columns are written. GetCsvFromPB builds the header blocks and result lines itself, then calls
 * GetPBTable once for each test kind that is present to emit its reading grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ProtoBuf;


namespace Selbera.Comm.Data.LANTAFEN
{
	[ProtoContract()]
	public class PBDataSaveModel_ETF : PBDataSaveModelBase
	{
		[ProtoMember( 1 )]
		public override string Operator { get; set; }

		[ProtoMember( 2 )]
		public override string TestName { get; set; }

		[ProtoMember( 3 )]
		public override string Note { get; set; }

		/// <summary>
		/// Both times start at construction time, and a message that lacks tag 4 or 5 leaves the
		/// construction time in place, because protobuf-net only calls the setter for members
		/// present in the data.
		/// </summary>
		private DateTime startTime = DateTime.Now;

		[ProtoMember( 4 )]
		public override DateTime StartTime
		{
			get
			{
				return this.startTime;
			}
			set
			{
				this.startTime = value;
			}
		}

		private DateTime lastUpdateTime = DateTime.Now;

		[ProtoMember( 5 )]
		public override DateTime LastUpdateTime
		{
			get
			{
				return this.lastUpdateTime;
			}
			set
			{
				this.lastUpdateTime = value;
			}
		}

		[ProtoMember( 6 )]
		public string ConfigName { get; set; }

		[ProtoMember( 7 )]
		public string Creator { get; set; }

		[ProtoMember( 8 )]
		public string ConfigNote { get; set; }

		/// <summary>
		/// The defaults of 30 minutes and 120 seconds apply to new objects and to messages that
		/// carry no value for tags 9 or 10; GetCsvFromPB prints them with " min" and " s" suffixes.
		/// </summary>
		private int testTimeMinutes = 30;
		[ProtoMember( 9 )]
		public int TestTimeMinutes
		{
			get
			{
				return this.testTimeMinutes;
			}
			set
			{
				this.testTimeMinutes = value;
			}
		}

		private int readingIntervalSecond = 120;
		[ProtoMember( 10 )]
		public int ReadingIntervalSecond
		{
			get
			{
				return this.readingIntervalSecond;
			}
			set
			{
				this.readingIntervalSecond = value;
			}
		}

		/// <summary>
		/// ReadCount bounds the row loop in GetPBTable, which expects Data to hold every key from 0
		/// to ReadCount - 1.
		/// </summary>
		[ProtoMember( 11 )]
		public int ReadCount { get; set; }

		/// <summary>
		/// Keys are channel names; a non-empty map switches on every temperature section of
		/// GetCsvFromPB, and the grid header takes its columns from these keys in enumeration
		/// order.
		/// </summary>
		[ProtoMember( 12 )]
		public Dictionary<string,string> TemperatureChannelName { get; set; }
		
		[ProtoMember( 13 )]
		public string TemperatureTestFunctionType { get; set; }

		[ProtoMember( 14 )]
		public string TemperatureTestRangeText { get; set; }

		[ProtoMember( 15 )]
		public string HumidityTestTransducerName { get; set; }

		[ProtoMember( 16 )]
		public string HumidityTestTransducerSN { get; set; }

		/// <summary>
		/// Plays the same role for humidity as TemperatureChannelName does for temperature: its
		/// keys gate the humidity sections and name the humidity grid columns.
		/// </summary>
		[ProtoMember( 17 )]
		public Dictionary<string,string> HumidityChannelName { get; set; }
		
		[ProtoMember( 18 )]
		public string SysUnitName { get; set; }

		[ProtoMember( 19 )]
		public double TemperatureEvenness { get; set; }

		[ProtoMember( 20 )]
		public double TemperatureVolatility { get; set; }
				
		[ProtoMember( 21 )]
		public double TemperatureAverage { get; set; }

		[ProtoMember( 22 )]
		public string HumiTestInputUnitName { get; set; }
		
		[ProtoMember( 23 )]
		public double HumidityEvenness { get; set; }

		[ProtoMember( 24 )]
		public double HumidityVolatility { get; set; }

		[ProtoMember( 25 )]
		public double HumidityAverage { get; set; }

		/// <summary>
		/// Defaults to true; the member is always written, so a false value survives a round
		/// trip despite the field initializer.
		/// </summary>
		private bool saveOriginalSingal = true ;
		[ProtoMember( 26, IsRequired = true )]
		public bool SaveOriginalSingal
		{
			get
			{
				return this.saveOriginalSingal;
			}
			set
			{
				this.saveOriginalSingal = value;
			}
		}

		[ProtoMember( 27 )]
		public string TemperatureRangeUnitName { get; set; }

		[ProtoMember( 28 )]
		public string HumiTestOutputUnitName { get; set; }

		/// <summary>
		/// TemperatureDecimals and HumidityDecimals carry no ProtoMember, so they are not stored;
		/// an object read back gets 3 and 1 again from these initializers.
		/// </summary>
		private int temperatureDecimals = 3;

		public int TemperatureDecimals
		{
			get
			{
				return this.temperatureDecimals;
			}
			set
			{
				this.temperatureDecimals = value;
			}
		}

		private int humidityDecimals = 1;

		public int HumidityDecimals
		{
			get
			{
				return this.humidityDecimals;
			}
			set
			{
				this.humidityDecimals = value;
			}
		}

		/// <summary>
		/// Keyed by zero-based cycle index; the row numbered i + 1 in each grid comes from Data[i].
		/// </summary>
		[ProtoMember( 29 )]
		public Dictionary<int, PBData_ETF> Data { get; set; }

		[ProtoMember( 30 )]
		public double Tlrv { get; set; }

		[ProtoMember( 31 )]
		public double Turv { get; set; }

		[ProtoMember( 32 )]
		public double Hlrv { get; set; }

		[ProtoMember( 33 )]
		public double Hurv { get; set; }

		[ProtoMember( 34 )]
		public double TEMPSetPoint { get; set; }

		[ProtoMember( 35 )]
		public double HumiSetpoint { get; set;}

		#region fileGuid逻辑

		[ProtoMember( 36 )]
		public override Guid FileGuid { get; set; }

		#endregion fileGuid逻辑

		/// <summary>
		/// Creating the three maps here gives a fresh object, or one read from a message with no
		/// entries for them, empty maps rather than null, so the Count checks in GetCsvFromPB do
		/// not throw.
		/// </summary>
		public PBDataSaveModel_ETF()
		{
			//创建通道名称列表
			TemperatureChannelName = new Dictionary<string, string>();
			HumidityChannelName = new Dictionary<string, string>();

			//创建测量数据表格
			Data = new Dictionary<int, PBData_ETF>();
		}

		/// <summary>
		/// Sections are written in this order: task header and values, configuration header and
		/// values followed by the sensor descriptions, a blank line, result lines, a blank line,
		/// then the temperature grid and the humidity grid.
		/// </summary>
		public override string GetCsvFromPB()
		{
			StringBuilder sb = new StringBuilder();

			#region 任务信息

			sb.Append(string.Format("{0}\t", "TaskName"));
			sb.Append(string.Format("{0}\t", "Operator"));
			sb.Append(string.Format("{0}\t", "TaskNote"));
			sb.Append(string.Format("{0}\t", "StartTime"));
			sb.Append(string.Format("{0}\t", "EndTime"));
			sb.Append("\n");

			sb.Append(TestName + "\t");
			sb.Append(Operator + "\t");
			sb.Append(Note + "\t");
			sb.Append(StartTime.ToString("yyyy-MM-dd HH:mm:ss") + "\t");
			sb.Append(LastUpdateTime.ToString("yyyy-MM-dd HH:mm:ss") + "\t");
			sb.Append("\n");

			#endregion
			#region 测试配置信息

			sb.Append(string.Format("{0}\t", "ConfigName"));
			sb.Append(string.Format("{0}\t", "Creator"));
			sb.Append(string.Format("{0}\t", "ConfigNote"));
			sb.Append(string.Format("{0}\t", "TestDuration"));
			sb.Append(string.Format("{0}\t", "ReadingInterval"));
			sb.Append(string.Format("{0}\t", "Cycles"));
			sb.Append("\n");
			sb.Append(ConfigName + "\t");
			sb.Append(Creator + "\t");
			sb.Append(ConfigNote + "\t");
			sb.Append(string.Format("{0} min", TestTimeMinutes) + "\t");
			sb.Append(string.Format("{0} s", ReadingIntervalSecond) + "\t");
			sb.Append(string.Format("{0}\t", ReadCount));

			// A test kind counts as present only when its channel map has entries; the same flag
			// gates that kind's sensor line, result line and data grid.
			bool isTemperatureTestExist = this.TemperatureChannelName.Count > 0;
			bool isHumidityTestExist = this.HumidityChannelName.Count > 0;

			#region 温度

			if (isTemperatureTestExist)
			{
				sb.Append(string.Format("{0}:\t", "TemperatureSensor"));
				sb.Append(string.Format("{0},{1}",this.TemperatureTestFunctionType,this.TemperatureTestRangeText));
				sb.Append("\n");
			}

			#endregion
			#region 湿度

			if (isHumidityTestExist)
			{
				sb.Append(string.Format("{0}:\t", "HumidityTransducer"));
				sb.Append(string.Format("{0},{1}",  this.HumidityTestTransducerName, this.HumidityTestTransducerSN));
				sb.Append("\n");
			}
			#endregion
			#endregion
			sb.Append("\n");
			#region 测试结果

			//温度测试结果
			if (isTemperatureTestExist)
			{
				// Temperature results are labelled with SysUnitName and rounded with 6 digits,
				// while the humidity results below use a fixed "%" label and 1 digit.
				sb.Append(string.Format("{0}({1}):\t", "TemperatureTestResult", this.SysUnitName));
				sb.Append(string.Format("{0}:\t", "TemperatureEvenness"));
                sb.Append(Selbera.Comm.Data.Common.iAnalyzer.Round(TemperatureEvenness, 6));
				sb.Append("\t");
				sb.Append(string.Format("{0}:\t", "TemperatureVolatility"));
				sb.Append(Selbera.Comm.Data.Common.iAnalyzer.Round(TemperatureVolatility, 6));
				sb.Append("\t");
				sb.Append(string.Format("{0}:\t", "TemperatureAverage"));
				sb.Append(Selbera.Comm.Data.Common.iAnalyzer.Round(TemperatureAverage, 6));
				sb.Append("\t");
				sb.Append("\n");
			}

			//湿度测试结果
			if (isHumidityTestExist)
			{
				sb.Append(string.Format("{0}({1}):\t", "HumidityTestResult", "%"));
				sb.Append(string.Format("{0}:\t", "HumidityEvenness"));
				sb.Append(Selbera.Comm.Data.Common.iAnalyzer.Round(HumidityEvenness, 1));
				sb.Append("\t");
                sb.Append(string.Format("{0}:\t", "HumidityVolatility"));
				sb.Append(Selbera.Comm.Data.Common.iAnalyzer.Round(HumidityVolatility, 1));
				sb.Append("\t");
                sb.Append(string.Format("{0}:\t", "HumidityAverage"));
				sb.Append(Selbera.Comm.Data.Common.iAnalyzer.Round(HumidityAverage, 1));
				sb.Append("\t");
				sb.Append("\n");
			}

			#endregion
			sb.Append("\n");
			#region 温度数据

			if (isTemperatureTestExist)
			{
				// Passing false for isElecTable makes the grid show PV values, rounded with 6
				// digits for temperature and 1 for humidity.
				sb.Append(string.Format("{0}({1}):", "TemperatureData", this.SysUnitName));
				sb.Append("\n");

				//获得数据列表
				sb.Append(GetPBTable(true,false,this));
			}

			#endregion
			#region 湿度数据

			if (isHumidityTestExist)
			{
				sb.Append(string.Format("{0}({1}):", "HumidityData", "%"));
				sb.Append("\n");

				//获得数据列表
				sb.Append(GetPBTable(false,false,this));
			}

			#endregion

			return sb.ToString();
		}

		/// <summary>
		/// 获得文本
		/// </summary>
		private static string GetPBTable(bool isTempTable,bool isElecTable,PBDataSaveModel_ETF readingData)
		{
			// Builds one grid: a header of "Cycles" plus "Point <key>" for each channel, then one
			// row per cycle. For example, channels "1" and "2" with ReadCount 2 give the header
			// "Cycles\tPoint 1\tPoint 2" followed by rows that start with "1" and "2".
			StringBuilder sb = new StringBuilder();

			//表头
			sb.Append("Cycles");
			// Channel keys are captured in header order so that every row writes its values in the
			// same column order.
			List<string> channels = new List<string>();
			var dic =  isTempTable ? readingData.TemperatureChannelName : readingData.HumidityChannelName;
			foreach (var item in dic)
			{
				sb.Append("\t");
				channels.Add(item.Key);
				sb.Append(string.Format("Point {0}", item.Key));
			}
			sb.Append("\n");
			//数据
			for (int i = 0; i < readingData.ReadCount;  i++)
			{
				sb.Append((i + 1).ToString());

				// Data[i] must exist for every i below ReadCount; a missing key makes the
				// dictionary indexer throw KeyNotFoundException.
				var cDataItem =  isTempTable ? readingData.Data[i].TemperatureTestData : readingData.Data[i].HumiTestData;
				foreach (var c in channels)
				{
					// The tab is written before the membership check, so a channel with no reading
					// in this cycle leaves an empty cell and the later columns stay aligned.
					sb.Append("\t");
					if (cDataItem.ContainsKey(c))
					{
						var cSingleData = cDataItem[c];

						// The electrical layout shows SensorTrimmedValue (6 digits for
						// temperature, 3 for humidity), followed by the CJC value and ℃ in
						// parentheses when IsCJCExist is set.
						if (isElecTable)
						{
                            if (cSingleData.IsCJCExist)
                            {
                                sb.Append(string.Format("{0}({1}℃)", Selbera.Comm.Data.Common.iAnalyzer.Round(cSingleData.SensorTrimmedValue, isTempTable ? 6 : 3), Selbera.Comm.Data.Common.iAnalyzer.Round(cSingleData.CJC, 3)));
                            }
                            else
                            {
                                sb.Append(Selbera.Comm.Data.Common.iAnalyzer.Round(cSingleData.SensorTrimmedValue, isTempTable ? 6 : 3));
                            }
						}
						else
						{
							sb.Append(Selbera.Comm.Data.Common.iAnalyzer.Round(cSingleData.PV, isTempTable ? 6 : 1));
						}
					}
				}

				sb.Append("\n");
			}
			// A trailing blank line separates this grid from the next section.
			sb.Append("\n");
			return sb.ToString();
		}
	}
}
