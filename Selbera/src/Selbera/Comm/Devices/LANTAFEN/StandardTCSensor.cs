/*
 * Holds a standard thermocouple record for protobuf transfer: the name of the reference
 * thermometer it was calibrated against, the format of its parameters and up to three values
 * ParamA, ParamB and ParamC. These sit on top of the shared TemperatureSensorInfo fields. Both
 * full constructors fix SensorType.StandardTCSensor and differ only in passing a read-only flag to
 * the base.
 */
using System;
using ProtoBuf;

namespace Selbera.Comm.Devices.LANTAFEN
{
    [ProtoContract]
    public class StandardTCSensor : TemperatureSensorInfo
    {
        /// <summary>
        /// Has no initializer, so BaseTCName stays null unless a constructor or deserialization
        /// sets it.
        /// </summary>
        private String _baseTCName;
        /// <summary>
        /// 基准温度计名称， 热电偶需要安装温度计一起校准才能得到参数，需要指定温度计，一般都使用SPRT作为热电偶的标准
        /// </summary>
        [ProtoMember(1)]
        public String BaseTCName
        {
            get { return _baseTCName; }
            set { _baseTCName = value; }
        }

        /// <summary>
        /// Starts as StandardTCType.A_B_C, and IsRequired makes protobuf-net write it on every
        /// serialization so the receiver never falls back to its own default.
        /// </summary>
        private StandardTCType paramType = StandardTCType.A_B_C;
        /// <summary>
        /// 热电偶参数格式
        /// </summary>
        [ProtoMember(2, IsRequired = true)]
        public StandardTCType ParamType
        {
            get { return paramType; }
            set { paramType = value; }
        }

        /// <summary>
        /// ParamA, ParamB and ParamC start at 0.0; how they are read depends on ParamType.
        /// </summary>
        private double _paramA = 0.0;
        /// <summary>
        /// 参数1
        /// </summary>
        [ProtoMember(3)]
        public double ParamA
        {
            get { return _paramA; }
            set { _paramA = value; }
        }
        private double _paramB = 0.0;
        /// <summary>
        /// 参数2
        /// </summary>
        [ProtoMember(4)]
        public double ParamB
        {
            get { return _paramB; }
            set { _paramB = value; }
        }
        private double _paramC = 0.0;
        /// <summary>
        /// 参数3
        /// </summary>
        [ProtoMember(5)]
        public double ParamC
        {
            get { return _paramC; }
            set { _paramC = value; }
        }

        /// <summary>
        /// Keeps ParamType at A_B_C and every parameter at zero until they are set.
        /// </summary>
        public StandardTCSensor()
            : base()
        {
        }
        /// <summary>
        /// Does not pass a read-only flag, so the base constructor chosen here decides IsReadOnly.
        /// </summary>
        public StandardTCSensor(Guid id, string name,
            int electricalUnitId, int temperatureUnitId,
            double tmin, double tmax,
            DateTime calibrateDate, int indateDays, String sn, String note, 
            String baseTCName, StandardTCType paramType, double paramA, double paramB, double paramC)
            : base(id, name, SensorType.StandardTCSensor,
            electricalUnitId, temperatureUnitId, tmin, tmax,
            calibrateDate, indateDays, sn, note)
        {
            this.BaseTCName = baseTCName;
            this.ParamType = paramType;
            this.ParamA = paramA;
            this.ParamB = paramB;
            this.ParamC = paramC;
        }

        /// <summary>
        /// Same assignments as the constructor above, with isReadOnly handed to the base so the
        /// record can be created already marked read-only.
        /// </summary>
        public StandardTCSensor(Guid id, string name,
            int electricalUnitId, int temperatureUnitId,
            double tmin, double tmax,
            DateTime calibrateDate, int indateDays, String sn, String note,
            String baseTCName, StandardTCType paramType, double paramA, double paramB, double paramC, bool isReadOnly)
            : base(id, name, SensorType.StandardTCSensor,
            electricalUnitId, temperatureUnitId, tmin, tmax,
            calibrateDate, indateDays, sn, note, isReadOnly)
        {
            this.BaseTCName = baseTCName;
            this.ParamType = paramType;
            this.ParamA = paramA;
            this.ParamB = paramB;
            this.ParamC = paramC;
        }
    }
}
