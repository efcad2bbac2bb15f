/*
 * Wraps a list of process result points in its own protobuf-net message so the whole list can be
 * stored as one object; the list starts null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Selbera.Comm.Devices.APC2.Task.Serialization.Base
{
    [ProtoContract]
    public class DITResultProcessPointList
    {
        private List<DITResultProcessPoint> _ResultPoints;

        [ProtoMember(1)]
        public List<DITResultProcessPoint> ResultPoints
        {
            get { return _ResultPoints; }
            set { _ResultPoints = value; }
        }
    }
}
