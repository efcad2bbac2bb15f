/*
 * Ties one error segment to its tolerance: an error type, the range the segment covers, and a
 * DITolerance of any subtype. protobuf-net writes that tolerance with the subtype tag declared on
 * DITolerance. An array of these makes up the Errors of DITError.
 */
using System.Xml.Serialization;
using Selbera.Comm.Devices.APC2.Task.Types;
using ProtoBuf;

namespace Selbera.Comm.Devices.APC2.Task.Serialization.Error
{
    /// <summary>
    /// 分段误差 的摘要说明
    /// 编写日：2013-05-08 17:40:00   修改日：2013-05-08 17:40:00
    /// </summary>
    [ProtoContract]
    public class DISegmentError
    {
        /// <summary>
        /// The initializer gives RELATIVETOSPAN to objects built by the parameterless constructor,
        /// which protobuf-net calls before filling in the fields it reads.
        /// </summary>
        ErrorType _errorType = ErrorType.RELATIVETOSPAN;

        /// <summary>
        /// 误差类型
        /// </summary>
        [ProtoMember(1)]
        public ErrorType ErrorType
        {
            get { return _errorType; }
            set { _errorType = value; }
        }

        DISegmentInfo _segmentInfo;
        /// <summary>
        /// 误差各段信息
        /// </summary>
        [ProtoMember(2)]
        public DISegmentInfo SegmentInfo
        {
            get { return _segmentInfo; }
            set { _segmentInfo = value; }
        }

        /// <summary>
        /// Declared as the abstract base so any of the four tolerance subtypes can be stored. A new
        /// subtype must be listed with ProtoInclude on DITolerance to round-trip through this
        /// member.
        /// </summary>
        DITolerance _tolerace;
        /// <summary>
        /// 误差范围
        /// </summary>
        [ProtoMember(3)]
        public DITolerance Tolerace
        {
            get { return _tolerace; }
            set { _tolerace = value; }
        }

        /// <summary>
        /// 无参构造函数
        /// </summary>
        public DISegmentError()
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="errorType">误差类型</param>
        /// <param name="segmentInfo">分段信息</param>
        /// <param name="tolerance">容差</param>
        public DISegmentError(ErrorType errorType, DISegmentInfo segmentInfo, DITolerance tolerance)
        {
            ErrorType = errorType;
            SegmentInfo = segmentInfo;
            Tolerace = tolerance;
        }


    }
}
