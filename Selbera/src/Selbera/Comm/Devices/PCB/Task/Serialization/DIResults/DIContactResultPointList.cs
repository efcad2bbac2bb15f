/*
 * Wraps contact result points in one protobuf-net message; the list starts null, and a list sent
 * empty may read back as null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Selbera.Comm.Devices.PCB.Task.Serialization.DIResults
{
    [ProtoContract]
    public class DIContactResultPointList
    {
        private List<DIContactResultPoint> _ResultPoints; 
        [ProtoMember(1, IsRequired = true)]
        public List<DIContactResultPoint> ResultPoints
        {
            get { return _ResultPoints; }
            set { _ResultPoints = value; }
        }
    }
}
