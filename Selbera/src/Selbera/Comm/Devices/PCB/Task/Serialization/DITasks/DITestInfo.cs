/*
 * Holds one DI test run's settings for protobuf-net serialization: the process, contact and
 * standard settings, three flags that choose which test kinds run, and the operator, time and
 * ambient conditions. Each member is a plain get/set wrapper over a backing field, and the field
 * initializers act as defaults. The member numbers skip 7 to 10.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Selbera.Comm.Devices.PCB.Task.Serialization.DITasks
{
    /// <summary>
    /// Each ProtoMember number identifies its field in serialized data, so changing a number stops
    /// older stored bytes from mapping onto the same property.
    /// </summary>
    [ProtoContract]//序列化属性
    public class DITestInfo
    {
        private DIProcessTestSettings _ProcessTestSetting;
        [ProtoMember(1)]
        public DIProcessTestSettings ProcessTestSetting
        {
            get { return _ProcessTestSetting; }
            set { _ProcessTestSetting = value; }
        }

        /// <summary>
        /// Starts as an empty list rather than null.
        /// </summary>
        private List<DIContactTestSettings> _ContactTestSettingList = new List<DIContactTestSettings>();
        /// <summary>
        /// The setter accepts any list, including null, and this replaces the empty list the field
        /// starts with.
        /// </summary>
        [ProtoMember(2)]
        public List<DIContactTestSettings> ContactTestSettingList
        {
            get { return _ContactTestSettingList; }
            set { _ContactTestSettingList = value; }
        }

        private DIStandardSettings _StandardSettings;
        [ProtoMember(3)]
        public DIStandardSettings StandardSettings
        {
            get { return _StandardSettings; }
            set { _StandardSettings = value; }
        }

        /// <summary>
        /// The three enable flags decide which test kinds run; indication and contact start false.
        /// </summary>
        private bool _indicationEnable = false;
        [ProtoMember(4)]
        public bool IndicationEnable
        {
            get { return _indicationEnable; }
            set { _indicationEnable = value; }
        }
        private bool _contactEnable = false;
        [ProtoMember(5)]
        public bool ContactEnable
        {
            get { return _contactEnable; }
            set { _contactEnable = value; }
        }

        /// <summary>
        /// This flag has no initializer, but as a bool it still starts false, like the other two
        /// flags.
        /// </summary>
        private bool _analogEnable;
        [ProtoMember(6)]
        public bool AnalogEnable
        {
            get { return _analogEnable; }
            set { _analogEnable = value; }
        }

        private string _Operator;
        [ProtoMember(11)]
        public string Operator
        {
            get { return _Operator; }
            set { _Operator = value; }
        }

        /// <summary>
        /// ExecuteDateTime stays DateTime.MinValue until a caller sets it.
        /// </summary>
        private DateTime _ExecuteDateTime;
        [ProtoMember(12)]
        public DateTime ExecuteDateTime
        {
            get { return _ExecuteDateTime; }
            set { _ExecuteDateTime = value; }
        }

        private float _Temperature = 25.0f;
        /// <summary>
        /// IsRequired makes protobuf-net write Temperature even when it is 0. A stored 0 therefore
        /// reads back as 0 and is not replaced by the 25.0 initializer.
        /// </summary>
        [ProtoMember(13, IsRequired = true)]
        public float Temperature
        {
            get { return _Temperature; }
            set { _Temperature = value; }
        }

        /// <summary>
        /// Default unit id for the 25 degree default temperature; it must match an existing DIUnit
        /// id.
        /// </summary>
        private int _TemperatureUnitId = 1001;
        [ProtoMember(14)]
        public int TemperatureUnitId
        {
            get { return _TemperatureUnitId; }
            set { _TemperatureUnitId = value; }
        }

        /// <summary>
        /// Humidity is kept as a whole number, default 60.
        /// </summary>
        private int _Humidity = 60;
        [ProtoMember(15)]
        public int Humidity
        {
            get { return _Humidity; }
            set { _Humidity = value; }
        }
    }
}
