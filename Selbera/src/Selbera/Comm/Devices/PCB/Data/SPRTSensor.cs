/*
 * Extends TemperatureSensorInfo with eight doubles (Rtp, W660_323, a, b, c, d, a4, b4), a CRCValue
 * and two byte-sized type codes, serialized under tags 1 to 11 of its own nested protobuf-net
 * message. The constructors take the two type codes as SPRT_LR_Type and SRPT_HR_Type enums but
 * store them as bytes, so the serialized form holds only their numeric values.
 */
using System;
using ProtoBuf;
using System.Xml.Serialization;
namespace Selbera.Comm.Devices.PCB.Data
{
    [ProtoContract]
    public class SPRTSensor : TemperatureSensorInfo
    {
        /// <summary>
        /// Parameterless form for protobuf-net: all doubles, CRCValue and both type bytes start at
        /// 0.
        /// </summary>
        public SPRTSensor()
        {
        }

        public SPRTSensor(Guid id, string name, int electricalUnitId, int temperatureUnitId, double tmin, double tmax
            , DateTime calibrateDate, int indateDays, string sn, string note
            , double rtp, double w660_323, double a, double b, double c, double d, double a4, double b4
            , SPRT_LR_Type lrType,SRPT_HR_Type hrType)
            : base(id, name, SensorType.SPRTSensor, electricalUnitId, temperatureUnitId, tmin, tmax, calibrateDate, indateDays, sn, note)
        {
            Rtp = rtp;
            W660_323 = w660_323;
            this.a = a;
            this.b = b;
            this.c = c;
            this.d = d;
            this.a4 = a4;
            this.b4 = b4;
            // Convert.ToInt32 reads the enum's underlying number and the byte cast keeps only its
            // low 8 bits, so an enum value of 256 would be stored as 0 and 300 as 44.
            LRType = (byte)Convert.ToInt32(lrType);
            HRType = (byte)Convert.ToInt32(hrType);
        }

        /// <summary>
        /// Chains to the constructor above, which passes no read-only flag and so lets the base set
        /// IsReadOnly to false. The body then overwrites that value, so the flag given here only
        /// takes effect after the chained constructor has run.
        /// </summary>
        public SPRTSensor(Guid id, string name, int electricalUnitId, int temperatureUnitId, double tmin, double tmax
            , DateTime calibrateDate, int indateDays, string sn, string note
            , double rtp, double w660_323, double a, double b, double c, double d, double a4, double b4,bool isReadonly
            , SPRT_LR_Type lrType, SRPT_HR_Type hrType)
            : this(id,name,electricalUnitId,temperatureUnitId,tmin,tmax,calibrateDate,indateDays,sn,note,rtp,w660_323,a,b,c,d,a4,b4,lrType,hrType)
        {
            IsReadOnly = isReadonly;
        }

        private double _Rtp;
        [ProtoMember(1)]
        public double Rtp
        {
            get { return _Rtp; }
            set { _Rtp = value; }
        }

        private double _W660_323 = 0;
        [ProtoMember(2)]
        public double W660_323
        {
            get { return _W660_323; }
            set { _W660_323 = value; }
        }

        private double _a = 0;
        [ProtoMember(3)]
        public double a
        {
            get { return _a; }
            set { _a = value; }
        }

        private double _b = 0;
        [ProtoMember(4)]
        public double b
        {
            get { return _b; }
            set { _b = value; }
        }

        private double _c = 0;
        [ProtoMember(5)]
        public double c
        {
            get { return _c; }
            set { _c = value; }
        }

        private double _d = 0;
        [ProtoMember(6)]
        public double d
        {
            get { return _d; }
            set { _d = value; }
        }

        private double _a4 = 0;
        [ProtoMember(7)]
        public double a4
        {
            get { return _a4; }
            set { _a4 = value; }
        }

        private double _b4 = 0;
        [ProtoMember(8)]
        public double b4
        {
            get { return _b4; }
            set { _b4 = value; }
        }
        /// <summary>
        /// CRC value in device
        /// used for check data coorect or not
        /// </summary>
        [ProtoMember(9)]
        public UInt64 CRCValue
        {
            get { return crcValue; }
            set { crcValue = value; }
        }

        [ProtoMember(10)]
        public Byte LRType
        {
            get { return _LRType; }
            // The value is already a Byte, so Convert.ToByte returns it unchanged; HRType behaves
            // the same way.
            set { _LRType = Convert.ToByte(value); }
        }

        [ProtoMember(11)]
        public Byte HRType
        {
            get { return _HRType; }
            set { _HRType = Convert.ToByte(value); }
        }

        private UInt64 crcValue;
        private Byte _LRType;
        private Byte _HRType;

    }
}
