/*
 * Adds a sensor-type filter to ApplicationDataSearchCondition; protobuf-net numbers a subtype's
 * members separately, so tags 1 and 2 here do not clash with the base's tags.
 */
using ProtoBuf;
using Selbera.Comm.Core;

namespace Selbera.Comm.Data.LANTAFEN
{
    [ProtoContract]
    public class SensorSearchCondition : ApplicationDataSearchCondition
    {
        public SensorSearchCondition()
        {
            ClassName = "SensorSearchCondition";
        }

        [ProtoMember(1)]
        public bool IsSearchType
        {
            get;
            set;
        }



        [ProtoMember(2)]
        public string SearchingType
        {
            get;
            set;
        }

    }
}
