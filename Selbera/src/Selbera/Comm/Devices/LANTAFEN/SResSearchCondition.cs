/*
 * Carries the filters of a standard resistance search between client and server, encoded with
 * protobuf. These are a search-all switch, a fuzzy text query split into terms, and optional
 * bounds on the calibration date and the next calibration date, each with its own enable flag. The
 * static pair turns a condition into bytes, a Base64 string and a 16-bit sum, and turns bytes back
 * into a condition.
 */
using System;
using System.IO;
using System.Linq;
using ProtoBuf;
using Selbera.Comm.Commander;

namespace Selbera.Comm.Devices.LANTAFEN
{
    [ProtoContract]
    public class SResSearchCondition
    {
        /// <summary>
        /// IsRequired makes protobuf-net write this flag even when it is false, so the receiver
        /// always gets an explicit value.
        /// </summary>
        private bool _SearchAll;
        /// <summary>
        /// 是否查询全部，如果查询全部，则只需要传送此命令即可，其他的设置都不起作用
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        public bool SearchAll
        {
            set { _SearchAll = value; }
            get { return _SearchAll; }
        }

        /// <summary>
        /// Assigning a non-null string also replaces Likestrings; assigning null leaves the
        /// previous split terms in place.
        /// </summary>
        private string _searchString;
        /// <summary>
        /// 模糊查询字符串，传送后服务端将按照Like查询进行多值查询，在标准器名称，SN处进行搜索。
        /// 多值采用空格或者逗号进行隔开
        /// </summary>
        [ProtoMember(3)]
        public string SearchString
        {
            get { return _searchString; }
            set
            {
                _searchString = value;
                if (_searchString != null)
                {
                    // Splits on ASCII comma, full-width comma and space without dropping empty
                    // entries; "PT100, SN01" yields "PT100", "" and "SN01".
                    likestrings = _searchString.Split(new[] { ',', '，', ' ' });
                }
            }
        }

        /// <summary>
        /// Serialized under its own tag 4 next to SearchString, so the split terms go over the wire
        /// as well as the raw text.
        /// </summary>
        private string[] likestrings;
        /// <summary>
        /// 反解析之后的模糊查询传入字符串
        /// </summary>
        [ProtoMember(4)]
        public string[] Likestrings
        {
            get { return likestrings; }
            set { likestrings = value; }
        }
        /// <summary>
        /// Each date bound has its own enable flag; a bound whose flag is false still goes on the
        /// wire but carries no meaning.
        /// </summary>
        private bool _CalibrateDateStartEnable;
        /// <summary>
        /// 是否判断校准日期范围，如果选择True，服务端应判断
        /// </summary>
        [ProtoMember(5)]
        public bool CalibrateDateStartEnable
        {
            get { return _CalibrateDateStartEnable; }
            set { _CalibrateDateStartEnable = value; }
        }
        private DateTime _calibrateDateStart;
        /// <summary>
        /// 校准日期范围的下限
        /// </summary>
        [ProtoMember(6)]
        public DateTime CalibrateDateStart
        {
            get { return _calibrateDateStart; }
            set { _calibrateDateStart = value; }
        }
        private bool _CalibrateDateEndEnable;
        /// <summary>
        /// 是否判断校准日期范围，如果选择True，服务端应判断
        /// </summary>
        [ProtoMember(7)]
        public bool CalibrateDateEndEnable
        {
            get { return _CalibrateDateEndEnable; }
            set { _CalibrateDateEndEnable = value; }
        }
        private DateTime _calibrateDateEnd;
        /// <summary>
        /// 校准日期范围的上限
        /// </summary>
        [ProtoMember(8)]
        public DateTime CalibrateDateEnd
        {
            get { return _calibrateDateEnd; }
            set { _calibrateDateEnd = value; }
        }
        private bool _NextCalDateStartEnable;
        /// <summary>
        /// 是否判断下次校准时间的范围，如果选择True，服务端应判断
        /// </summary>
        [ProtoMember(9)]
        public bool NextCalDateStartEnable
        {
            get { return _NextCalDateStartEnable; }
            set { _NextCalDateStartEnable = value; }
        }
        private DateTime _nextCalDateStart;
        /// <summary>
        /// 下次校准时间的下限值
        /// </summary>
        [ProtoMember(10)]
        public DateTime NextCalDateStart
        {
            get { return _nextCalDateStart; }
            set { _nextCalDateStart = value; }
        }
        private bool _NextCalDateEndEnable;
        /// <summary>
        /// 是否判断下次校准时间的范围，如果选择True，服务端应判断
        /// </summary>
        [ProtoMember(11)]
        public bool NextCalDateEndEnable
        {
            get { return _NextCalDateEndEnable; }
            set { _NextCalDateEndEnable = value; }
        }
        private DateTime _nextCalDateEnd;
        /// <summary>
        /// 下次校准时间的上限值
        /// </summary>
        [ProtoMember(12)]
        public DateTime NextCalDateEnd
        {
            get { return _nextCalDateEnd; }
            set { _nextCalDateEnd = value; }
        }

        /// <summary>
        /// 反序列化查询条件
        /// </summary>
        /// <param name="data">查询条件资料流</param>
        /// <returns>返回查询条件结构</returns>
        public static SResSearchCondition DeserializeSearchCondition(Byte[] data)
        {
            // Returns null when deserialization throws, because the catch below swallows the
            // exception; a null data array throws from the MemoryStream constructor, outside the
            // try.
            SResSearchCondition sresCondition = null;
            Stream stream = new MemoryStream(data);
            Type type = typeof(SResSearchCondition);
            if (type != null)
            {
                try
                {
                    sresCondition = ProtoBuf.Serializer.Deserialize(type, stream) as SResSearchCondition;
                }
                catch (Exception) { }
            }
            // The stream is closed on both the success path and the caught-exception path, since
            // the try block's exceptions never escape.
            stream.Close();
            stream.Dispose();
            return sresCondition;
        }

        /// <summary>
        /// 序列化查询条件
        /// </summary>
        /// <param name="sresCondition">查询条件结构</param>
        /// <param name="dataStr">查询条件结果字节流的64进制字符串</param>
        /// <param name="crc">查询条件的CRC值</param>
        /// <returns>返回排插查询条件资料流结果</returns>
        public static byte[] SerializeSearchCondition(SResSearchCondition sresCondition, out string dataStr, out ushort crc)
        {
            // Serializes to a fresh MemoryStream, rewinds it to 0 and copies all of its bytes into
            // an array of exactly ms.Length.
            MemoryStream ms = new MemoryStream();
            ProtoBuf.Serializer.Serialize<SResSearchCondition>(ms, sresCondition);
            ms.Position = 0;
            byte[] data = new byte[ms.Length];
            ms.Read(data, 0, data.Length);

            // dataStr and crc are both computed from the same data array that is returned, so the
            // three outputs always describe the same encoding.
            dataStr = Convert.ToBase64String(data);
            CRCEntity crcEntity = new CRCEntity(CRCCoding.SUM_COMPLEMENT);
            // The value from CRCEntity.Sum with SUM_COMPLEMENT coding is cast to ushort for the
            // out parameter.
            crc = (ushort)crcEntity.Sum(data);
            ms.Close();
            ms.Dispose();
            return data;
        }
    }
}
