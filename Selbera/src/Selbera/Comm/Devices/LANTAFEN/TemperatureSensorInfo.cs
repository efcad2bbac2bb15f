/*
 * Describes a calibrated temperature sensor as a protobuf-net contract whose concrete kind is one
 * of ten registered subtypes. It carries identity, units, temperature range, calibration schedule,
 * serial number, note and a read-only flag. Code outside the assembly gets instances only by
 * deserializing, since the constructors are internal. SerializeTemperatureSensorInfo returns the
 * encoded bytes plus a Base64 copy and a CRCEntity checksum over those bytes.
 * DeserializeTemperatureSensorInfo resolves a concrete type from a class name before decoding, and
 * NextCalDate is derived on each read rather than serialized.
 */
using System;
using System.Linq;
using Selbera.Comm.Core;
using ProtoBuf;
using System.ComponentModel.Design;
using Selbera.Comm.Commander;
using System.IO;


namespace Selbera.Comm.Devices.LANTAFEN
{
    [ProtoContract]
    [ProtoInclude(201, typeof(NTCSensor))]
    [ProtoInclude(202, typeof(NTC_SH1Sensor))]
    [ProtoInclude(203, typeof(NTC_SH2Sensor))]
    [ProtoInclude(204, typeof(PTCSensor))]
    [ProtoInclude(205, typeof(RTDCVDSensor))]
    [ProtoInclude(206, typeof(SPRTSensor))]
    [ProtoInclude(207, typeof(ITS_SR5Sensor))]
    [ProtoInclude(208, typeof(RTDSensor))]
    [ProtoInclude(209, typeof(StandardTCSensor))]
    [ProtoInclude(210, typeof(TCStandardSensor))]
    public class TemperatureSensorInfo
    {
        private Guid _Id;
        private String _name = String.Empty;
        private SensorType _SensorType = SensorType.Unkown;
        private int _ElectricalUnitId;
        /// <summary>
        /// A new instance carries unit 1001 unless a constructor or the deserializer sets another
        /// value.
        /// </summary>
        private int _TemperatureUnitId = 1001;
        private double _TMin;
        private double _TMax;
        private DateTime _CalibrateDate;
        private int _indateDays;
        private DateTime _nextCalDate;
        private String _sn = String.Empty;
        private String _note = String.Empty;
        private bool _isReadOnly = false;

        internal TemperatureSensorInfo()
        {

        }


        /// <summary>
        /// Chains to the full constructor with isReadOnly set to false.
        /// </summary>
        internal TemperatureSensorInfo(Guid id, String name, SensorType type, int electricalUnitId, int temperatureUnitId, double tmin, double tmax, DateTime calibrateDate, int indateDays, String sn, String note) :
            this(id, name, type, electricalUnitId, temperatureUnitId, tmin, tmax, calibrateDate, indateDays, sn, note, false)
        {
        }
        internal TemperatureSensorInfo(Guid id, String name, SensorType type, int electricalUnitId, int temperatureUnitId, double tmin, double tmax, DateTime calibrateDate, int indateDays, String sn, String note, bool isReadOnly)
        {
            this.Id = id;
            this.Name = name;
            this.Type = type;
            this.ElectricalUnitId = electricalUnitId;
            this.TemperatureUnitId = temperatureUnitId;
            this.TMin = tmin;
            this.TMax = tmax;
            this.CalibrateDate = calibrateDate;
            this.IndateDays = indateDays;
            this.SN = sn;
            this.Note = note;
            this.IsReadOnly = isReadOnly;
        }

        [ProtoMember(1)]
        public Guid Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        [ProtoMember(2)]
        public String Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// IsRequired makes protobuf-net write Type even when it equals its default, so a sensor of
        /// type Unkown still emits the field.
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
            set { _CalibrateDate = value; }
        }

        [ProtoMember(11)]
        public int IndateDays
        {
            get { return _indateDays; }
            set { _indateDays = value; }
        }

        /// <summary>
        /// Recomputed from CalibrateDate plus IndateDays on every read, overwriting the cached
        /// field, so a value given to the internal setter is lost at the next get. For example,
        /// IndateDays of 365 gives the calibration date moved 365 days forward. AddDays throws
        /// ArgumentOutOfRangeException if the sum leaves the DateTime range, as with a default
        /// CalibrateDate and a negative IndateDays.
        /// </summary>
        public DateTime NextCalDate
        {
            get
            {
                _nextCalDate = _CalibrateDate.AddDays(IndateDays);
                return _nextCalDate;
            }
            internal set { _nextCalDate = value; }
        }

        [ProtoMember(20)]
        public String SN
        {
            get { return _sn; }
            set { _sn = value; }
        }

        [ProtoMember(21)]
        public String Note
        {
            get { return _note; }
            set { _note = value; }
        }

        [ProtoMember(30)]
        public bool IsReadOnly
        {
            get { return _isReadOnly; }
            set { _isReadOnly = value; }
        }

        /// <summary>
        /// className is appended to the Selbera.Comm.Devices.ATC.Data namespace and resolved
        /// without an assembly name, so Type.GetType searches only the calling assembly and
        /// mscorlib. An unknown name, a parse failure or a result that is not a
        /// TemperatureSensorInfo all give null. A null data array throws from the MemoryStream
        /// constructor instead.
        /// </summary>
        public static TemperatureSensorInfo DeserializeTemperatureSensorInfo(string className, byte[] data)
        {
            TemperatureSensorInfo result = null;
            Stream stream = new MemoryStream(data);
            Type t = System.Type.GetType("Selbera.Comm.Devices.ATC.Data." + className, false);
            if (t != null)
            {
                try
                {
                    result = ProtoBuf.Serializer.Deserialize(t, stream) as TemperatureSensorInfo;
                }
                catch (Exception)
                {
                }

            }
            // The stream is closed on every path, including when no type was found.
            stream.Close(); stream.Dispose();
            return result;
        }

        public static byte[] SerializeTemperatureSensorInfo(TemperatureSensorInfo sensorInfo, out string dataStr, out ushort crc)
        {
            MemoryStream ms = new MemoryStream();
            // Serializing through the base type makes protobuf-net record the runtime subtype by
            // its ProtoInclude tag, so decoding can rebuild the same subtype.
            Serializer.Serialize<TemperatureSensorInfo>(ms, sensorInfo);
            ms.Position = 0;
            byte[] data = new byte[ms.Length];
            ms.Read(data, 0, data.Length);
            dataStr = Convert.ToBase64String(data);
            CRCEntity crcCal = new CRCEntity(CRCCoding.XOR);
            // The checksum covers exactly the returned bytes, so a receiver can recompute it over
            // the same array.
            crc = (ushort)crcCal.Sum(data);
            ms.Close(); ms.Dispose();
            return data;
        }
    }
}
