/*
 * Wraps a list of contact result points under tag 1 so it can be stored as one protobuf-net
 * message, as in the array held by DITResultData.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Selbera.Comm.Devices.APC2.Task.Serialization.Base
{
    /// <summary>
    /// 压力开关检定点列表 的摘要说明
    /// 编写日：2013-05-10 09:49:00   修改日：2013-07-08 14:09:00
    /// </summary>
    [ProtoContract]
    public class DITResultContactPointList
    {
        /// <summary>
        /// The constructor does not create the list, so it stays null until assigned.
        /// </summary>
        List<DITResultContactPoint> _ResultPoints;

        /// <summary>
        /// 检定点的集合
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        public List<DITResultContactPoint> ResultPoints
        {
            get { return _ResultPoints; }
            set { _ResultPoints = value; }
        }

        /// <summary>
        /// 无参构造函数
        /// </summary>
        public DITResultContactPointList()
        {

        }
    }
}
