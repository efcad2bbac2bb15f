/*
 * Carries a lightweight summary of a sensor (id, name, serial number, type, read-only flag,
 * calibration date and valid-days count) as its own protobuf-net contract. Its tag numbers differ
 * from TemperatureSensorInfo's: SN is 3 here but 20 there, and CalibrateDate is 6 here but 10
 * there. Bytes written for one type therefore do not map onto the other's properties. Unlike
 * TemperatureSensorInfo, it derives no next calibration date.
 */
using System;
using System.Xml.Serialization;
using ProtoBuf;
namespace Selbera.Comm.Devices.PCB.Data
{
    [ProtoContract]
    public class SensorHeader
    {
        private Guid _Id;
        [ProtoMember(1)]
        public Guid Id
        {
            get { return _Id; }
            set { _Id = value; }
        }
        private string _name=string.Empty;
        [ProtoMember(2)]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        private string _sn=string.Empty;
        [ProtoMember(3)]
        public string SN
        {
            get { return _sn; }
            set { _sn = value; }
        }
        private SensorType _SensorType = SensorType.Unkown;
        [ProtoMember(4)]
         public SensorType Type
        {
            get { return _SensorType; }
            set { _SensorType = value; }
        }
        private bool isReadOnly = false;
        [ProtoMember(5)]
        public bool IsReadOnly
        {
            get
            {
                return isReadOnly;
            }
            set
            {
                isReadOnly = value;
            }
        }
        private DateTime _CalibrateDate;
        [ProtoMember(6)]
        public DateTime CalibrateDate
        {
            get { return _CalibrateDate; }
            set { _CalibrateDate = value; }
        }
        private int _indateDays=0;
        [ProtoMember(7)]
        public int IndateDays
        {
            get { return _indateDays; }
            set { _indateDays = value; }
        }
    }
}
