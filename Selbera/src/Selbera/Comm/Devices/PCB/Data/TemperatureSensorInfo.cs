/*
 * Defines the shared sensor record (id, name, type, unit ids, temperature range, calibration date
 * and validity days, serial number, note and read-only flag) and the protobuf-net hierarchy under
 * which every concrete sensor type is serialized. SerializeTemperatureSensorInfo turns a sensor
 * into bytes, a Base64 string and a CRC-16/MODBUS checksum. DeserializeTemperatureSensorInfo
 * rebuilds a sensor from bytes and a class name, returning null on failure. NextCalDate is derived
 * on each read. TemperatureSensorInfoData is a separate holder that pairs a sensor object with its
 * type name, id, name, serial number, range and CRC text.
 */
using System;
using System.IO;
using System.Linq;
using ProtoBuf;
using System.Xml.Serialization;
using Selbera.Comm.Commander;

namespace Selbera.Comm.Devices.PCB.Data
{
    /// <summary>
    /// Each ProtoInclude tag marks one subtype in the serialized data. The tags must stay unique
    /// and unchanged, and must not reuse the base's member tags (1 to 7, 10, 11, 20, 21, 30), or
    /// stored data would be read as the wrong type. TCStandardSensor at 210 brings its own three
    /// subtypes.
    /// </summary>
    [ProtoContract]
    [ProtoInclude(201, typeof(NTCSensor))]
    [ProtoInclude(202, typeof(NTC_SH1Sensor))]
    [ProtoInclude(203, typeof(NTC_SH2Sensor))]
    [ProtoInclude(204, typeof(PTCSensor))]
    [ProtoInclude(205, typeof(RTDCVDSensor))]
    [ProtoInclude(206, typeof(SPRTSensor))]
    [ProtoInclude(207, typeof(ITS_SR5Sensor))]
    [ProtoInclude(208, typeof(RTDSensor))]
    [ProtoInclude(210, typeof(TCStandardSensor))]
    public class TemperatureSensorInfo
    {
        private Guid _Id;
        private int _ElectricalUnitId;
        private double _TMin, _TMax;
        private DateTime _CalibrateDate;
        private int _indateDays;
        private DateTime _nextCalDate;

        private string _name = string.Empty;
        private SensorType _SensorType = SensorType.Unkown;
        private int _TemperatureUnitId = 1001;
        private string _sn = string.Empty;
        private string _note = string.Empty;
        private bool _isReadOnly = false;

        [ProtoMember(1)]
        public Guid Id
        {
            get { return _Id; }
            set { _Id = value; }
        }
        [ProtoMember(2)]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        /// <summary>
        /// IsRequired writes Type even when it equals the enum default, so a deserialized sensor
        /// receives the sender's value rather than keeping the Unkown initializer.
        /// </summary>
        [ProtoMember(3, IsRequired = true)]
        public SensorType Type
        {
            get { return _SensorType; }
            set { _SensorType = value; }
        }
        [ProtoMember(4)]
        public int ElectricalUnitId
        {
            get { return _ElectricalUnitId; }
            set { _ElectricalUnitId = value; }
        }
        [ProtoMember(5)]
        public int TemperatureUnitId
        {
            get { return _TemperatureUnitId; }
            set { _TemperatureUnitId = value; }
        }
        [ProtoMember(6)]
        public double TMin
        {
            get { return _TMin; }
            set { _TMin = value; }
        }
        [ProtoMember(7)]
        public double TMax
        {
            get { return _TMax; }
            set { _TMax = value; }
        }

        [ProtoMember(10)]
        public DateTime CalibrateDate
        {
            get { return _CalibrateDate; }
            set
            {
                _CalibrateDate = value;
            }
        }
        [ProtoMember(11)]
        public int IndateDays
        {
            get { return _indateDays; }
            set
            {
                _indateDays = value;
            }
        }
       

        /// <summary>
        /// CalibrateDate+IndateDays
        /// cannot be serialized and store
        /// only valid in local memory
        /// </summary>
        public DateTime NextCalDate
        {
            get
            {
                // Recomputed on every read from the current CalibrateDate and IndateDays,
                // overwriting whatever the internal setter stored. With IndateDays 365 the result
                // is 365 days after CalibrateDate. A result outside DateTime's range makes AddDays
                // throw.
                _nextCalDate = _CalibrateDate.AddDays(IndateDays);
                return _nextCalDate;
            }
            internal set { _nextCalDate = value; }
        }

        #region other properties
        [ProtoMember(20)]
        public string SN
        {
            get { return _sn; }
            set { _sn = value; }
        }
        [ProtoMember(21)]
        public string Note
        {
            get { return _note; }
            set { _note = value; }
        }

        /// <summary>
        /// read only sensor?
        /// 1: read only
        /// 0: can be modified
        /// </summary>
        [ProtoMember(30)]
        public bool IsReadOnly
        {
            get { return _isReadOnly; }
            set { _isReadOnly = value; }
        }
        #endregion

        /// <summary>
        /// Internal, so code outside this assembly can only create sensors through the public
        /// subclass constructors.
        /// </summary>
        internal TemperatureSensorInfo() { }

        /// <summary>
        /// Chains to the full constructor with isReadOnly set to false.
        /// </summary>
        internal TemperatureSensorInfo(Guid id, string name,SensorType type, int electricalUnitId, int temperatureUnitId
            , double tmin, double tmax, DateTime calibrateDate, int indateDays, string sn, string note)
            : this(id, name, type, electricalUnitId, temperatureUnitId, tmin, tmax, calibrateDate, indateDays, sn, note, false)
        {
        }
        internal TemperatureSensorInfo(Guid id, string name, SensorType type, int electricalUnitId, int temperatureUnitId
            , double tmin, double tmax, DateTime calibrateDate, int indateDays, string sn, string note, bool isReadOnly)
        {
            Id = id;
            Name = name;
            Type = type;
            ElectricalUnitId = electricalUnitId;
            TemperatureUnitId = temperatureUnitId;
            TMin = tmin;
            TMax = tmax;
            CalibrateDate = calibrateDate;
            IndateDays = indateDays;
            SN = sn;
            Note = note;
            IsReadOnly = isReadOnly;
        }

        /// <summary>
        /// Builds the full type name by prefixing this namespace to className, so "RTDSensor"
        /// becomes "Selbera.Comm.Devices.PCB.Data.RTDSensor", and looks it up case-sensitively
        /// without throwing. The method returns null when no such type is found, when
        /// deserialization throws (the exception is swallowed), or when the result is not a
        /// TemperatureSensorInfo. The stream is closed on each of these paths.
        /// </summary>
        public static TemperatureSensorInfo DeserializeTemperatureSensorInfo(string className, byte[] data)
        {
            TemperatureSensorInfo info=null;
            Stream ms = new MemoryStream(data);
            Type type = System.Type.GetType("Selbera.Comm.Devices.PCB.Data." + className, false, false);
            if (type != null)
            {
                try
                {
                    info = Serializer.Deserialize(type, ms) as TemperatureSensorInfo;
                }
                catch (Exception)
                {
                }
            }
            ms.Close(); ms.Dispose();
            return info;
        }



        /// <summary>
        /// the sensor data and crc16
        /// used for PC control, can be controled by PC,can be modified
        /// </summary>
        /// <param name="sensorInfo"></param>
        /// <param name="dataStr"></param>
        /// <param name="crc"></param>
        /// <returns></returns>
        public static byte[] SerializeTemperatureSensorInfo(TemperatureSensorInfo sensorInfo, out string dataStr, out ushort crc)
        {
            // Works like SearchCondition.Serialize: it writes the sensor to a MemoryStream and
            // copies the bytes out. Those bytes are Base64-encoded into dataStr and checksummed
            // with CRC-16/MODBUS, and the checksum is narrowed to ushort for crc.
            MemoryStream ms = new MemoryStream();
            Serializer.Serialize(ms,sensorInfo);
            ms.Position = 0;
            var data = new byte[ms.Length];
            ms.Read(data, 0, data.Length);
            dataStr = Convert.ToBase64String(data);
            CRCEntity entity = new CRCEntity(CRCCoding.CRC16MODBUS);
            crc = (ushort)entity.Sum(data);
            ms.Close(); ms.Dispose();
            return data;
        }
    }
    /// <summary>
    /// Plain holder, not a protobuf-net contract. Despite its name, Base64Data holds a
    /// TemperatureSensorInfo object, while CRC16 is kept as a string.
    /// </summary>
    public class TemperatureSensorInfoData
    {
        public string TypeName { get; set; }
        public string ID { get; set; }
        public string Name { get; set; }
        public string SerialNumber { get; set; }
        public bool IsSmart { get; set; }
        public TemperatureSensorInfo Base64Data { get; set; }
        public Domain.Thermology.TemperatureRange MeasureRange { get; set; }
        public string CRC16 { get; set; }
    }
}
