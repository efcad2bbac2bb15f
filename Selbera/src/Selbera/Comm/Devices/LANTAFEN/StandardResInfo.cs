/*
 * Describes a standard resistor for protobuf transfer, with its GUID, name, calibration date,
 * validity in days, serial number, note and resistance value, and derives the next calibration
 * date from these. The static pair serializes a record into bytes, a Base64 string and a 16-bit
 * sum, and deserializes bytes back, returning null on failure.
 */
using System;
using System.IO;
using ProtoBuf;
using Selbera.Comm.Commander;

namespace Selbera.Comm.Devices.LANTAFEN
{
    /// <summary>
    /// 标准电阻数据结构
    /// </summary>
    [ProtoContract]
    public class StandardResInfo
    {
        /// <summary>
        /// Tag 1 identifies which stored resistor an update targets; it is Guid.Empty until
        /// assigned.
        /// </summary>
        private Guid _Id;
        /// <summary>
        /// 标准电阻的ID，由系统产生，全局唯一GUID，
        /// 修改标准电阻时，本字段用于定位哪条记录将会被修改
        /// </summary>
        [ProtoMember(1)]
        public Guid Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        private String _name = String.Empty;
        /// <summary>
        /// 标准电阻名称
        /// </summary>
        [ProtoMember(2)]
        public String Name
        {
            get { return _name; }
            set { _name = value; }
        }
        private DateTime _CalibrateDate;
        /// <summary>
        /// 校准日期
        /// </summary>
        [ProtoMember(3)]
        public DateTime CalibrateDate
        {
            get { return _CalibrateDate; }
            set { _CalibrateDate = value; }
        }
        private int _indateDays;
        /// <summary>
        /// 校准过期时间
        /// </summary>
        [ProtoMember(4)]
        public int IndateDays
        {
            get { return _indateDays; }
            set { _indateDays = value; }
        }
        private string _sn = String.Empty;
        /// <summary>
        /// 标准电阻编号
        /// </summary>
        [ProtoMember(5)]
        public String SN
        {
            get { return _sn; }
            set { _sn = value; }
        }
        private string _note = String.Empty;
        /// <summary>
        /// 备注
        /// </summary>
        [ProtoMember(6)]
        public String Note
        {
            get { return _note; }
            set { _note = value; }
        }
        /// <summary>
        /// Has no ProtoMember attribute, so the next calibration date is never sent; the receiver
        /// recomputes it from CalibrateDate and IndateDays.
        /// </summary>
        private DateTime _nextCalDate;
        /// <summary>
        /// 下次校准时间
        /// </summary>
        public DateTime NextCalDate
        {
            get
            {
                // Recomputed on every read: an IndateDays of 365 gives CalibrateDate plus 365
                // days, and a negative count moves the date backward.
                _nextCalDate = _CalibrateDate.AddDays(IndateDays);
                return _nextCalDate;
            }
            // Any value stored through this setter is overwritten by the next get, because the
            // getter always recomputes from CalibrateDate and IndateDays.
            internal set
            {
                _nextCalDate = value;
            }
        }	
        private double resistanceValue;
        /// <summary>
        /// 标准电阻值
        /// </summary>
        [ProtoMember(7)]
        public double ResistanceValue
        {
            get { return resistanceValue; }
            set { resistanceValue = value; }
        }
        public StandardResInfo() { }
        /// <summary>
        /// Copies each argument into its property; NextCalDate needs no assignment because it is
        /// derived on read.
        /// </summary>
        public StandardResInfo(Guid id, string name, 
            DateTime calibrateDate, int indateDays,  String sn, String note,
            double resValue)
        {
            Id = id;
            Name = name;
            CalibrateDate = calibrateDate;
            IndateDays = indateDays;
            SN = sn;
            Note = note;
            ResistanceValue = resValue;
         }           

        /// <summary>
        /// 反序列化标准电阻
        /// </summary>
        /// <param name="data">标准电阻资料流</param>
        /// <returns>返回标准电阻结构</returns>
        public static StandardResInfo DeserializeStandardResInfo(Byte[] data)
        {
            // Returns null when protobuf deserialization throws, since the empty catch discards
            // the exception; a null array throws earlier, from the MemoryStream constructor.
            StandardResInfo resInfo = null;
            Stream stream = new MemoryStream(data);
            Type type = typeof(StandardResInfo);
            if (type != null)
            {
                try
                {
                    resInfo = ProtoBuf.Serializer.Deserialize(type, stream) as StandardResInfo;
                }
                catch (Exception) { }
            }
            // Runs after both a successful read and a caught failure, so the stream is always
            // closed before returning.
            stream.Close();
            stream.Dispose();
            return resInfo;
        }
        /// <summary>
        /// 序列化标准电阻
        /// </summary>
        /// <param name="resInfo">标准电阻结构</param>
        /// <param name="dataStr">标准电阻结果字节流的64进制字符串</param>
        /// <param name="crc">返回标准电阻的CRC值</param>
        /// <returns>返回标准电阻资料流结果</returns>
        public static byte[] SerializeStandardResInfo(StandardResInfo resInfo, out string dataStr, out ushort crc)
        {
            // Serializes into a fresh MemoryStream, rewinds it and copies exactly ms.Length bytes
            // out as the record's encoding.
            MemoryStream ms = new MemoryStream();
            ProtoBuf.Serializer.Serialize<StandardResInfo>(ms, resInfo);
            ms.Position = 0;
            byte[] data = new byte[ms.Length];
            ms.Read(data, 0, data.Length);

            // The Base64 string and the sum are both taken from the returned array; the sum from
            // CRCEntity with SUM_COMPLEMENT coding is cast to ushort.
            dataStr = Convert.ToBase64String(data);
            CRCEntity crcEntity = new CRCEntity(CRCCoding.SUM_COMPLEMENT);
            crc = (ushort)crcEntity.Sum(data);
            ms.Close();
            ms.Dispose();
            return data;
        }
    }
}
