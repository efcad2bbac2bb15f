/*
 * Groups a result's process point lists and contact point lists, each list of lists serialized
 * under its own tag.
 */
using System.Collections.Generic;
using Selbera.Comm.Devices.PCB.Task.Serialization.DIInstruments;

namespace Selbera.Comm.Devices.PCB.Task.Serialization.DIResults
{
    [global::ProtoBuf.ProtoContract]
    public class DIResultData
    {
        /// <summary>
        /// The property ProcessResultPointLists reads this field despite its shorter name. Neither
        /// list has an initializer, so each is null until assigned or filled from data.
        /// </summary>
        private List<DIProcessResultPointList> _ResultPointLists;
        private List<DIContactResultPointList> _ContactResultPointLists;

        [global::ProtoBuf.ProtoMember(1)]
        public List<DIProcessResultPointList> ProcessResultPointLists
        {
            get { return _ResultPointLists; }
            set { _ResultPointLists = value; }
        }

        [global::ProtoBuf.ProtoMember(2)]
        public List<DIContactResultPointList> ContactResultPointLists
        {
            get { return _ContactResultPointLists; }
            set { _ContactResultPointLists = value; }
        }
    }
}
