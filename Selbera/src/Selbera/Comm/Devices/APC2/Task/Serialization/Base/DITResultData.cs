/*
 * Groups the results of a test: one list of process points under tag 1 and an array of contact
 * point lists under tag 2. Both start null, and nothing here creates them.
 */
using ProtoBuf;

namespace Selbera.Comm.Devices.APC2.Task.Serialization.Base
{
    /// <summary>
    /// 检定数据类 的摘要说明
    /// 编写日：2013-05-08 18:30:00   修改日：2013-07-08 14:20:00
    /// </summary>
    [ProtoContract]
    public class DITResultData
    {
        DITResultProcessPointList _processPointList;

        /// <summary>
        /// 压力（指示）值检定点列表
        /// </summary>
        [ProtoMember(1)]
        public DITResultProcessPointList ProcessPointList
        {
            get { return _processPointList; }
            set { _processPointList = value; }
        }

        /// <summary>
        /// OverwriteList makes protobuf-net replace this array when reading into an existing
        /// object, instead of adding to what it already holds.
        /// </summary>
        DITResultContactPointList[] _contactPointLists;

        /// <summary>
        /// 压力（开关）检定点列表
        /// </summary>
        [ProtoMember(2, OverwriteList = true)]
        public DITResultContactPointList[] ContactPointLists
        {
            get { return _contactPointLists; }
            set { _contactPointLists = value; }
        }

        /// <summary>
        /// 无参构造函数
        /// </summary>
        public DITResultData()
        {

        }
    }
}
