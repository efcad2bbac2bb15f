/*
 * Protobuf base contract that carries a class name and registers DIReading as its subtype under
 * tag 100.
 */
using System;
using ProtoBuf;

namespace Selbera.Comm.Data.LANTAFEN
{
    [ProtoContract]
    [ProtoInclude(100, typeof(DIReading))]
    public class DIClassName
    {
        [ProtoMember(1)]
        public String ClassName { get; set; }
    }
}
