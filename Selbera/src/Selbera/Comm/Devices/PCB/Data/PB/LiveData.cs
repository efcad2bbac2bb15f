/*
 * Describes, as a protobuf-net contract, one live status message from a device: version and device
 * id strings, a TemperatureController, two Channel objects that may be absent, and two on/off
 * flags, under tags 1 to 7.
 */
using System;
using ProtoBuf;

namespace Selbera.Comm.Devices.PCB.Data.PB
{
    [ProtoContract]
    public class LiveData
    {
        [ProtoMember(1)]
        public string Version { get; set; }
        [ProtoMember(2)]
        public string DeviceId { get; set; }
        
        [ProtoMember(3)]
        public TemperatureController Controller { get; set; }
        [ProtoMember(4, IsRequired = false)]
        public Channel Channel1 { get; set; }
        [ProtoMember(5, IsRequired = false)]
        public Channel Channel2 { get; set; }
        
        [ProtoMember(6)]
        public bool Supply24vEnabled { get; set; }
        [ProtoMember(7)]
        public bool ScreenLocked { get; set; }
    }
}
