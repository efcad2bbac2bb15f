/*
 * Holds the calibration data of a standard platinum resistance thermometer for protobuf transfer:
 * the triple point resistance, W(660.323 °C), the a, b, c, d, a4 and b4 deviation coefficients, a
 * check value and two bytes that select the low and high range curves. The enum arguments for the
 * curves are stored as bytes.
 */
using System;
using ProtoBuf;

namespace Selbera.Comm.Devices.LANTAFEN
{
    /// <summary>
    /// 标准铂电阻温度计   
    /// </summary>
    [ProtoContract]
    public class SPRTSensor : TemperatureSensorInfo
    {
        private double _Rtp;
        /// <summary>
        /// 三相点阻值
        /// </summary>
        [ProtoMember(1)]
        public double Rtp
        {
            get { return _Rtp; }
            set { _Rtp = value; }
        }
        /// <summary>
        /// W660_323 and the a to b4 coefficients start at 0.0, so coefficients a caller does not
        /// set read as zero.
        /// </summary>
        private double _W660_323 = 0.0;
        /// <summary>
        /// W(660.323 ℃)（仅T型需要）
        /// </summary>
        [ProtoMember(2)]
        public double W660_323
        {
            get { return _W660_323; }
            set { _W660_323 = value; }
        }
        private double _a = 0.0;
        /// <summary>
        /// a
        /// </summary>
        [ProtoMember(3)]
        public double a
        {
            get { return _a; }
            set { _a = value; }
        }
        private double _b = 0.0;
        /// <summary>
        /// b
        /// </summary>
        [ProtoMember(4)]
        public double b
        {
            get { return _b; }
            set { _b = value; }
        }
        private double _c = 0.0;
        /// <summary>
        /// c
        /// </summary>
        [ProtoMember(5)]
        public double c
        {
            get { return _c; }
            set { _c = value; }
        }
        private double _d = 0.0;
        /// <summary>
        /// d
        /// </summary>
        [ProtoMember(6)]
        public double d
        {
            get { return _d; }
            set { _d = value; }
        }
        private double _a4 = 0.0;
        /// <summary>
        /// a4
        /// </summary>
        [ProtoMember(7)]
        public double a4
        {
            get { return _a4; }
            set { _a4 = value; }
        }
        private double _b4 = 0.0;
        /// <summary>
        /// b4
        /// </summary>
        [ProtoMember(8)]
        public double b4
        {
            get { return _b4; }
            set { _b4 = value; }
        }
        /// <summary>
        /// The constructors never assign CRCValue, so it stays 0 unless it is set afterwards or
        /// read from tag 9.
        /// </summary>
        private ulong crcValue;
        /// <summary>
        /// 校验值
        /// </summary>
        [ProtoMember(9)]
        public ulong CRCValue
        {
            get { return crcValue; }
            set { crcValue = value; }
        }
        /// <summary>
        /// Kept as a byte rather than as SPRT_LR_Type, so the serialized tag 10 holds the raw
        /// number of the enum value.
        /// </summary>
        private byte _LRType;
        /// <summary>
        /// 低温度区曲线计算方式；。0为EIT90，1为ITS90
        /// </summary>
        [ProtoMember(10)]
        public byte LRType
        {
            get { return _LRType; }
            set { _LRType = value; }
        }
        /// <summary>
        /// Filled from an SRPT_HR_Type value by the constructors and serialized as tag 11 in the
        /// same raw byte form.
        /// </summary>
        private byte _HRType;
        /// <summary>
        /// 高温度区曲线计算方式
        /// </summary>
        [ProtoMember(11)]
        public byte HRType
        {
            get { return _HRType; }
            set { _HRType = value; }
        }

        /// <summary>
        /// Leaves all coefficients at zero and both curve bytes at 0 for filling later.
        /// </summary>
        public SPRTSensor()
            : base()
        {
        }
        public SPRTSensor(Guid id, string name,
            int electricalUnitId, int temperatureUnitId,
            double tmin, double tmax,
            DateTime calibrateDate, int indateDays, String sn, String note, 
            double rtp, double w660_323, double a, double b, double c, double d, double a4, double b4, SPRT_LR_Type lrType, SRPT_HR_Type hrType)
            : base(id, name, SensorType.SPRTSensor, electricalUnitId, temperatureUnitId, tmin, tmax, calibrateDate, indateDays, sn, note)
        {
            this.Rtp = rtp;
            this.W660_323 = w660_323;
            this.a = a;
            this.b = b;
            this.c = c;
            this.d = d;
            this.a4 = a4;
            this.b4 = b4;

            // Convert.ToInt32 takes the enum's numeric value, and the byte cast keeps only its low
            // 8 bits; an enum value of 1 is stored as 1.
            LRType = (byte)(Convert.ToInt32(lrType));
            HRType = (byte)(Convert.ToInt32(hrType));
        }
        /// <summary>
        /// Chains to the constructor above first, so every coefficient and both curve bytes are set
        /// before IsReadOnly is assigned here instead of through the base constructor.
        /// </summary>
        public SPRTSensor(Guid id, string name,
            int electricalUnitId, int temperatureUnitId,
            double tmin, double tmax,
            DateTime calibrateDate, int indateDays, String sn, String note,
            double rtp, double w660_323, double a, double b, double c, double d, double a4, double b4, bool isReadonly, SPRT_LR_Type lrType, SRPT_HR_Type hrType)
            : this(id, name, electricalUnitId, temperatureUnitId, tmin, tmax, calibrateDate, indateDays, sn, note, rtp, w660_323, a, b, c, d, a4, b4, lrType, hrType)
        {
            this.IsReadOnly = isReadonly;
        }
    }
}
