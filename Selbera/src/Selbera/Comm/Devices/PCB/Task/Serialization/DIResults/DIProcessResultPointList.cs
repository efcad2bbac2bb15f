/*
 * Wraps one list of process result points as a message so that lists of such lists can be
 * serialized; the list has no initializer and is null until assigned or read.
 */
using System.Collections.Generic;
using Selbera.Comm.Devices.PCB.Task.Serialization.DIInstruments;

namespace Selbera.Comm.Devices.PCB.Task.Serialization.DIResults
{
    [global::ProtoBuf.ProtoContract]
    public class DIProcessResultPointList
    {
        private System.Collections.Generic.List<DIProcessResultPoint> _ResultPoints;

        [global::ProtoBuf.ProtoMember(1)]
        public System.Collections.Generic.List<DIProcessResultPoint> ResultPoints
        {
            get { return _ResultPoints; }
            set { _ResultPoints = value; }
        }
    }
}
