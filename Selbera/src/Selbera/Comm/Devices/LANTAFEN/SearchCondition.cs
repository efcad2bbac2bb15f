/*
 * Carries the filters of a temperature sensor search between client and server, encoded with
 * protobuf. These are a search-all switch, a set of sensor types, a read-only filter, a fuzzy text
 * query split into terms, temperature bounds with their comparison operators, and calibration and
 * next-calibration date bounds. Most filters come as a value plus an enable flag, and the flag
 * decides whether the value counts. Serialize produces the bytes together with their Base64 form
 * and a 16-bit sum.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ProtoBuf;
using Selbera.Comm.Commander;

namespace Selbera.Comm.Devices.LANTAFEN
{
    [ProtoContract]
    public class SearchCondition
    {
        /// <summary>
        /// IsRequired makes protobuf-net write SearchAll even when it is false.
        /// </summary>
        private bool _SearchAll;
        /// <summary>
        /// 是否查询全部，如果查询全部，则只需要传送此命令即可，其他的设置都不起作用
        /// </summary>
        [ProtoMember(1,IsRequired=true)]
        public bool SearchAll
        {
            set { _SearchAll = value; }
            get { return _SearchAll; }
        }
        /// <summary>
        /// Starts as an empty list rather than null, so callers can Add types at once; assigning
        /// null through the setter removes that guarantee.
        /// </summary>
        private List<SensorType> _Type = new List<SensorType>();
        /// <summary>
        /// 标准器类型，标准器类型为多选，只要记录标准器类型为选择的任何一类就算符合条件
        /// 为空不参与搜索。标准器类型详见XmResBaseType详细说明
        /// </summary>
        [ProtoMember(2)]
        public List<SensorType> Types
        {
            get { return _Type; }
            set { _Type = value; }
        }

        /// <summary>
        /// Has an effect only together with IsReadOnlyEnable; when that flag is false the value is
        /// still sent but should not be used.
        /// </summary>
        private bool _isReadOnly;
        /// <summary>
        /// 是否只读，如果选择True，不区分类型，查询表中是否只读字段为选择值的记录
        /// </summary>
        [ProtoMember(3)]
        public bool IsReadOnly
        {
            get { return _isReadOnly; }
            set { _isReadOnly = value; }
        }
        private string _sensorString;
        /// <summary>
        /// 模糊查询字符串，传送后服务端将按照Like查询进行多值查询，在标准器名称，SN处进行搜索。
        /// 多值采用空格或者逗号进行隔开
        /// </summary>
        [ProtoMember(4)]
        public string SensorString
        {
            get { return _sensorString; }
            set 
            { 
                _sensorString = value;
                // Only a non-null assignment refreshes Likestrings; setting null keeps the earlier
                // split terms.
                if (_sensorString != null)
                {
                    // Splits on ASCII comma, full-width comma and space and keeps empty entries,
                    // so "a  b" with two spaces gives "a", "" and "b".
                    likestrings = _sensorString.Split(new[] { ',', '，', ' ' });
                }
            }
        }

        /// <summary>
        /// Sent as tag 5 alongside SensorString, so the receiver gets both the raw text and the
        /// split terms.
        /// </summary>
        private string[] likestrings;
        /// <summary>
        /// 反解析之后的模糊查询传入字符串
        /// </summary>
        [ProtoMember(5)]
        public string[] Likestrings
        {
            get { return likestrings; }
            set { likestrings = value; }
        }
        private bool isReadOnlyEnable;
        /// <summary>
        /// 是否只读查询与，如果传值True，服务端应判断IsReadOnly字段值，如果IsReadOnlyEnable为false则应不判断只读字段
        /// </summary>
        [ProtoMember(6)]
        public bool IsReadOnlyEnable
        {
            get { return isReadOnlyEnable; }
            set { isReadOnlyEnable = value; }
        }

        /// <summary>
        /// TminEnable and TmaxEnable default to false, so a fresh condition applies no temperature
        /// bound until one of them is set.
        /// </summary>
        private bool _TminEnable = false;
        /// <summary>
        /// 是否判断温度范围之与，如果False与传值True，服务端应判断温度范围传值
        /// </summary>
        [ProtoMember(7)]
        public bool TminEnable
        {
            get { return _TminEnable; }
            set { _TminEnable = value; }
        }

        private bool _TmaxEnable = false;
        /// <summary>
        /// 是否判断温度范围之与，如果False与传值True，服务端应判断温度范围传值
        /// </summary>
        [ProtoMember(8)]
        public bool TmaxEnable
        {
            get { return _TmaxEnable; }
            set { _TmaxEnable = value; }
        }

        /// <summary>
        /// Tmin is a float while Tmax is a double, so the lower bound keeps less precision on the
        /// wire than the upper bound.
        /// </summary>
        private float _Tmin;
        /// <summary>
        /// 温度范围，服务端应判断，查询记录中的温度范围是否符合传入值，
        /// 传入值应使用TminAs所传入的类型表达式进行比较
        /// </summary>
        [ProtoMember(9)]
        public float Tmin
        {
            get { return _Tmin; }
            set { _Tmin = value; }
        }
        private double _Tmax;
        /// <summary>
        /// 温度范围，服务端应判断，查询记录中的温度范围是否符合传入值，
        /// 传入值应使用TmaxAs所传入的类型表达式进行比较
        /// </summary>
        [ProtoMember(10)]
        public double Tmax
        {
            get { return _Tmax; }
            set { _Tmax = value; }
        }
        /// <summary>
        /// Defaults to GreaterOrEqual, and IsRequired forces the operator onto the wire even when
        /// it holds that initial value.
        /// </summary>
        private MathCompare _TminAs = MathCompare.GreaterOrEqual;
        /// <summary>
        /// 与温度范围下限比较的符号，服务端应讲此值替换的使用温度下限为左侧，表达为
        /// 如：Tmin &gt; 10 比较方法枚举中含有&lt;,&gt;,=,&lt;=,&gt;=五个选项
        /// </summary>
        [ProtoMember(11,IsRequired=true)]
        public MathCompare TminAs
        {
            get { return _TminAs; }
            set { _TminAs = value; }
        }
        /// <summary>
        /// Defaults to LessOrEqual, so with both bounds enabled and the initial operators the pair
        /// reads as Tmin ≥ value and Tmax ≤ value.
        /// </summary>
        private MathCompare _TmaxAs = MathCompare.LessOrEqual;
        /// <summary>
        /// 与温度范围下限比较的符号，服务端应讲此值替换的使用温度下限为左侧，表达为
        ///  如：Tmax &gt; 10 比较方法枚举中含有&lt;,&gt;,=,&lt;=,&gt;=五个选项
        /// </summary>
        [ProtoMember(12, IsRequired = true)]
        public MathCompare TmaxAs
        {
            get { return _TmaxAs; }
            set { _TmaxAs = value; }
        }

        /// <summary>
        /// Each date bound pairs with its own enable flag, so a range can be open on either side,
        /// for example only CalibrateDateEnd enabled.
        /// </summary>
        private bool _CalibrateDateStartEnable;
        /// <summary>
        /// 是否判断校准日期范围，如果选择True，服务端应判断
        /// </summary>
        [ProtoMember(13)]
        public bool CalibrateDateStartEnable
        {
            get { return _CalibrateDateStartEnable; }
            set { _CalibrateDateStartEnable = value; }
        }
        private DateTime _calibrateDateStart;
        /// <summary>
        /// 校准日期范围的下限
        /// </summary>
        [ProtoMember(14)]
        public DateTime CalibrateDateStart
        {
            get { return _calibrateDateStart; }
            set { _calibrateDateStart = value; }
        }
        private bool _CalibrateDateEndEnable;
        /// <summary>
        /// 是否判断校准日期范围，如果选择True，服务端应判断
        /// </summary>
        [ProtoMember(15)]
        public bool CalibrateDateEndEnable
        {
            get { return _CalibrateDateEndEnable; }
            set { _CalibrateDateEndEnable = value; }
        }
        private DateTime _calibrateDateEnd;
        /// <summary>
        /// 校准日期范围的上限
        /// </summary>
        [ProtoMember(16)]
        public DateTime CalibrateDateEnd
        {
            get { return _calibrateDateEnd; }
            set { _calibrateDateEnd = value; }
        }
        private bool _NextCalDateStartEnable;
        /// <summary>
        /// 是否判断下次校准时间的范围，如果选择True，服务端应判断
        /// </summary>
        [ProtoMember(17)]
        public bool NextCalDateStartEnable
        {
            get { return _NextCalDateStartEnable; }
            set { _NextCalDateStartEnable = value; }
        }
        private DateTime _nextCalDateStart;
        /// <summary>
        /// 下次校准时间的下限值
        /// </summary>
        [ProtoMember(18)]
        public DateTime NextCalDateStart
        {
            get { return _nextCalDateStart; }
            set { _nextCalDateStart = value; }
        }
        private bool _NextCalDateEndEnable; 
        /// <summary>
        /// 是否判断下次校准时间的范围，如果选择True，服务端应判断
        /// </summary>
        [ProtoMember(19)]
        public bool NextCalDateEndEnable
        {
            get { return _NextCalDateEndEnable; }
            set { _NextCalDateEndEnable = value; }
        }
        private DateTime _nextCalDateEnd;
        /// <summary>
        /// 下次校准时间的上限值
        /// </summary>
        [ProtoMember(20)]
        public DateTime NextCalDateEnd
        {
            get { return _nextCalDateEnd; }
            set { _nextCalDateEnd = value; }
        }

        public static byte[] Serialize(SearchCondition condition, out string dataStr, out ushort crc)
        {
            // Writes the whole condition to a fresh MemoryStream, rewinds it and copies exactly
            // ms.Length bytes into data.
            MemoryStream ms = new MemoryStream();
            ProtoBuf.Serializer.Serialize(ms, condition);
            ms.Position = 0;
            byte[] data = new byte[ms.Length];
            ms.Read(data, 0, data.Length);

            // dataStr is the Base64 form of the same bytes that are returned.
            dataStr = Convert.ToBase64String(data);
            CRCEntity crcEntity = new CRCEntity(CRCCoding.SUM_COMPLEMENT);
            // crc is the CRCEntity.Sum result for data under SUM_COMPLEMENT coding, cast to
            // ushort.
            crc = (ushort)crcEntity.Sum(data);
            ms.Close();
            ms.Dispose();
            return data;
        }
    }
}
