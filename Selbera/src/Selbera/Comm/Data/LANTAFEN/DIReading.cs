/*
 * Defines the reading records kept for external-probe temperature history, their protobuf-net
 * contracts, and helpers that turn a list of readings into bytes and back. DIReading is the root
 * type. Tags 201 and 205 let a serialized list carry temperature and transmitter readings, and
 * tags 302, 303 and 404 extend the tree to thermocouple and switched readings. The serializer
 * returns the raw bytes together with their Base64 text and a CRC-16 over the same bytes; the
 * deserializer reads such bytes back into a list. TimeTick wraps each timestamp, and JSON writes
 * it with a custom millisecond format.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using Selbera.Comm.Commander;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Selbera.Comm.Data.LANTAFEN
{
    /// <summary>
    /// Each ProtoInclude tag is written into the stream to recover the concrete type. The tags must
    /// stay unique and unchanged, and must not collide with this type's member numbers 1 to 6.
    /// </summary>
    [ProtoContract]
    [ProtoInclude(201, typeof(DITemperatureReading))]
    [ProtoInclude(205, typeof(DITransmitterReading))]
    public class DIReading : DIClassName
    {
        private string channelName;
        /// <summary>
        /// 所属通道
        /// </summary>
        [ProtoMember(1)]
        public string ChannelName
        {
            get { return channelName; }
            set { channelName = value; }
        }

        private List<double> values;

        /// <summary>
        /// 数值
        /// </summary>
        [ProtoMember(2)]
        public List<double> Values
        {
            get { return values; }
            set { values = value; }
        }

        private List<double> valuesFiltered;
        [ProtoMember(3)]
        public List<double> ValuesFiltered
        {
            get { return valuesFiltered; }
            set { valuesFiltered = value; }
        }

        private List<TimeTick> dateTimeTicks;
        [ProtoMember(4)]
        public List<TimeTick> DateTimeTicks
        {
            get { return dateTimeTicks; }
            set { dateTimeTicks = value; }
        }

        private ushort unit;
        [ProtoMember(5)]
        public ushort Unit
        {
            get { return unit; }
            set { unit = value; }
        }

        private int valueDecimals;
        [ProtoMember(6)]
        public int ValueDecimals
        {
            get { return valueDecimals; }
            set { valueDecimals = value; }
        }

        public DIReading()
        {
            this.ClassName = "DIReading";
        }

        #region 外置探头测温历史延迟功能添加2023-02-13
        /// <summary>
        /// 序列化/反序列化
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static List<DIReading> DeserializeTemperatureSensorInfo(byte[] data)
        {
            // The empty list is returned as it stands when parsing throws, because the catch
            // discards the exception. Callers therefore cannot tell corrupt data from an empty
            // history.
            List<DIReading> resList = new List<DIReading>();
            // A null array makes the MemoryStream constructor throw, and that call sits outside
            // the try.
            System.IO.Stream ms = new System.IO.MemoryStream(data);
            try
            {
                // The as cast gives null instead of throwing when the result is not a
                // List<DIReading>, so callers may also receive null.
                resList = ProtoBuf.Serializer.Deserialize(typeof(List<DIReading>), ms) as List<DIReading>;
            }
            catch (Exception)
            {

            }
            ms.Close();
            ms.Dispose();
            return resList;
        }

        /// <summary>
        /// The three outputs describe the same bytes: the returned array, their Base64 text in
        /// dataStr and a 16-bit CRC in crc. The out values are assigned only when serialization
        /// succeeds.
        /// </summary>
        public static byte[] SerializeTemperatureSensorInfo(List<DIClassName> readingInfo, out string dataStr, out ushort crc)
        {
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            try
            {
                // A failure here is passed on to the caller, so partly written bytes never go
                // into the returned data, the Base64 string or the CRC.
                ProtoBuf.Serializer.Serialize<List<DIClassName>>(ms, readingInfo);
            }
            catch (Exception)
            {
                ms.Dispose();
                throw;
            }
            // Serialize leaves the position at the end of the stream; without this rewind, Read
            // would copy no bytes and data would stay all zeros.
            ms.Position = 0;
            byte[] data = new byte[ms.Length];
            // One Read call is enough here, because a MemoryStream returns every requested byte
            // that remains in its buffer.
            ms.Read(data, 0, data.Length);
            dataStr = Convert.ToBase64String(data);
            // The CRC covers the raw bytes, not the Base64 text, so a receiver must decode the
            // text before checking it. The result of Sum is cast down to ushort.
            CRCEntity crcEntity = new CRCEntity(CRCCoding.Crc16);
            crc = (ushort)crcEntity.Sum(data);
            ms.Close();
            ms.Dispose();
            return data;
        }
        #endregion
    }

    #region 外置探头测温历史延迟功能添加2023-02-13
    /// <summary>
    /// Tags 302 and 303 belong to this level of the hierarchy, so they only have to avoid this
    /// type's own member numbers 1 to 3.
    /// </summary>
    [ProtoContract]
    [ProtoInclude(302, typeof(DITCReading))]
    [ProtoInclude(303, typeof(DISwitchRTDReading))]
    public class DITemperatureReading : DIReading
    {
        /// <summary>
        /// 温度数值,新协议是外置探头的温差
        /// </summary>
        private List<double> tempValues;
        /// <summary>
        /// Field number 1 can repeat the base class's number because protobuf-net writes each level
        /// of an inheritance tree as its own nested message.
        /// </summary>
        [ProtoMember(1)]
        public List<double> TempValues
        {
            get { return tempValues; }
            set { tempValues = value; }
        }

        private ushort tempUnit;
        /// <summary>
        /// 温度单位
        /// </summary>
        [ProtoMember(2)]
        public ushort TempUnit
        {
            get { return tempUnit; }
            set { tempUnit = value; }
        }

        private int tempDecimals;
        [ProtoMember(3)]
        public int TempDecimals
        {
            get { return tempDecimals; }
            set { tempDecimals = value; }
        }

        public DITemperatureReading()
        {
            this.ClassName = "DITemperatureReading";
        }
    }

    /// <summary>
    /// Adds cold-junction data on top of the temperature fields. Tag 404 routes switched
    /// thermocouple readings through this level, so they carry both the temperature and the CJC
    /// values.
    /// </summary>
    [ProtoContract]
    [ProtoInclude(404, typeof(DISwitchTCReading))]
    public class DITCReading : DITemperatureReading
    {
        /// <summary>
        /// 补偿电压
        /// </summary>
        private List<double> cjcs;
        [ProtoMember(1)]
        public List<double> CJCs
        {
            get { return cjcs; }
            set { cjcs = value; }
        }

        private ushort cjcUnit;
        /// <summary>
        /// 补偿电压单位
        /// </summary>
        [ProtoMember(2)]
        public ushort CJCUnit
        {
            get { return cjcUnit; }
            set { cjcUnit = value; }
        }

        private List<double> cjcRaws;
        /// <summary>
        /// 冷端补偿原始数据
        /// </summary>
        [ProtoMember(3)]
        public List<double> CjcRaws
        {
            get { return cjcRaws; }
            set { cjcRaws = value; }
        }

        private ushort cjcRawsUnit;
        /// <summary>
        /// 热电偶冷端补偿原始数据单位
        /// </summary>
        [ProtoMember(4)]
        public ushort CJCRawsUnit
        {
            get { return cjcRawsUnit; }
            set { cjcRawsUnit = value; }
        }

        private int cjcDecimals;
        [ProtoMember(5)]
        public int CJCDecimals
        {
            get { return cjcDecimals; }
            set { cjcDecimals = value; }
        }

        public DITCReading()
        {
            this.ClassName = "DITCReading";
        }
    }

    [ProtoContract]
    public class DISwitchRTDReading : DITemperatureReading
    {
        /// <summary>
        /// Starts as an empty list, so a new reading can collect switch states without a null
        /// check.
        /// </summary>
        private List<ushort> switchValues = new List<ushort>();
        [ProtoMember(1)]
        public List<ushort> SwitchValues
        {
            get { return switchValues; }
            set { switchValues = value; }
        }

        public DISwitchRTDReading()
        {
            this.ClassName = "DISwitchRTDReading";
        }
    }

    [ProtoContract]
    public class DISwitchTCReading : DITCReading
    {
        /// <summary>
        /// DISwitchRTDReading and this type each declare their own SwitchValues because they sit on
        /// different branches of the tree.
        /// </summary>
        private List<ushort> switchValues = new List<ushort>();
        [ProtoMember(1)]
        public List<ushort> SwitchValues
        {
            get { return switchValues; }
            set { switchValues = value; }
        }

        public DISwitchTCReading()
        {
            this.ClassName = "DISwitchTCReading";
        }
    }

    /// <summary>
    /// 变送器示值
    /// </summary>
    [ProtoContract]
    public class DITransmitterReading : DIReading
    {
        private List<double> inputValues;
        /// <summary>
        /// 输出信号
        /// </summary>
        [ProtoMember(1)]
        public List<double> InputValues
        {
            get { return inputValues; }
            set { inputValues = value; }
        }

        private ushort inputUnit;
        /// <summary>
        /// 输出信号单位
        /// </summary>
        [ProtoMember(2)]
        public ushort InputUnit
        {
            get { return inputUnit; }
            set { inputUnit = value; }
        }

        private string inputUnitName;
        [ProtoMember(3)]
        public string InputUnitName
        {
            get { return inputUnitName; }
            set { inputUnitName = value; }
        }

        private int inputDecimals;
        [ProtoMember(4)]
        public int InputDecimals
        {
            get { return inputDecimals; }
            set { inputDecimals = value; }
        }

        public DITransmitterReading()
        {
            this.ClassName = "DITransmitterReading";
        }
    }

    [ProtoContract]
    public class TimeTick
    {
        /// <summary>
        /// A tick made with the parameterless constructor holds the local time of its creation
        /// until TickTime is set. protobuf-net uses that constructor when reading and then
        /// overwrites the time with the stored value.
        /// </summary>
        private DateTime _tickTime = DateTime.Now;

        /// <summary>
        /// 时间
        /// </summary>
        [JsonConverter(typeof(DataDateTimeConverter))]
        [ProtoMember(1)]
        public DateTime TickTime
        {
            get { return _tickTime; }
            set { _tickTime = value; }
        }

        public TimeTick()
        {
        }

        public TimeTick(DateTime dt)
        {
            _tickTime = dt;
        }
    }

    /// <summary>
    /// Passes both JSON directions to one shared IsoDateTimeConverter. Times therefore appear with
    /// a space before the milliseconds; for example, 14:05:09 and 42 ms become "14:05:09 042" after
    /// the date part.
    /// </summary>
    public class DataDateTimeConverter : DateTimeConverterBase
    {
        /// <summary>
        /// A static field, so every TimeTick property that uses this converter shares the same
        /// instance and format.
        /// </summary>
        static IsoDateTimeConverter dtConverter = new IsoDateTimeConverter()
        {
            DateTimeFormat = "yyyy-MM-dd HH:mm:ss fff"//设置返回的时间的格式  注意这里用的是大写的MM 小写的mm是代表分钟
        };

        /// <summary>
        /// Reading uses the same configured converter, so the same format string applies when
        /// incoming date text is parsed.
        /// </summary>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            return dtConverter.ReadJson(reader, objectType, existingValue, serializer);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            dtConverter.WriteJson(writer, value, serializer);
        }
    }

    #endregion
}
