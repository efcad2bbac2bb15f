/*
 * Extends the result point with a contact's switch state, the value at which it acted and the
 * decimals for that value. protobuf-net numbers each inheritance level separately, so tags 1 to 3
 * here do not collide with tags 1 and 2 of DITPoint.
 */
using Selbera.Comm.Devices.APC2.Task.Types;
using ProtoBuf;

namespace Selbera.Comm.Devices.APC2.Task.Serialization.Base
{
    /// <summary>
    /// 压力开关检定点 的摘要说明
    /// 编写日：2013-05-10 09:47:00   修改日：2013-07-08 14:07:00
    /// </summary>
    [ProtoContract]
    public class DITResultContactPoint : DITResultPoint
    {
        DISwitchStatus _swStatus;

        /// <summary>
        /// 触点开关状态
        /// </summary>
        [ProtoMember(1)]
        public DISwitchStatus SwStatus
        {
            get { return _swStatus; }
            set { _swStatus = value; }
        }

        double _actionValue;

        /// <summary>
        /// 动作值
        /// </summary>
        [ProtoMember(2)]
        public double ActionValue
        {
            get { return _actionValue; }
            set { _actionValue = value; }
        }

        /// <summary>
        /// Decimals for ActionValue, kept beside it because the double itself carries no display
        /// precision.
        /// </summary>
        int _actionValueDecimal;

        /// <summary>
        /// 动作值小数位数
        /// </summary>
        [ProtoMember(3)]
        public int ActionValueDecimal
        {
            get { return _actionValueDecimal; }
            set { _actionValueDecimal = value; }
        }


        /// <summary>
        /// 无参构造函数
        /// </summary>
        public DITResultContactPoint()
        {

        }
    }
}
