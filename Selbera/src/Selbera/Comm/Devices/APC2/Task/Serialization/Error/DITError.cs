/*
 * Holds an instrument's error specification: a divide type and a calculation type, both enums with
 * defaults, plus an array of segment errors. Each DISegmentError in Errors pairs a range with its
 * own tolerance.
 */
using System.Xml.Serialization;
using Selbera.Comm.Devices.APC2.Task.Types;
using ProtoBuf;

namespace Selbera.Comm.Devices.APC2.Task.Serialization.Error
{
    /// <summary>
    /// 仪器误差类 的摘要说明
    /// 编写日：2013-05-08 18:05:00   修改日：2013-05-10 13:45:00
    /// </summary>
    [ProtoContract]
    public class DITError
    {
        ErrorDivideType _divideType = ErrorDivideType.Value;

        /// <summary>
        /// 分度类型
        /// </summary>
        [ProtoMember(1)]
        public ErrorDivideType DivideType
        {
            get { return _divideType; }
            set { _divideType = value; }
        }

        /// <summary>
        /// Defaults to Output for objects made by the parameterless constructor. The three-argument
        /// constructor overwrites it with the caller's value.
        /// </summary>
        ErrorCalType _calType = ErrorCalType.Output;

        /// <summary>
        /// 计算参数
        /// </summary>
        [ProtoMember(2)]
        public ErrorCalType CalType
        {
            get { return _calType; }
            set { _calType = value; }
        }

        /// <summary>
        /// Null on a new object. OverwriteList makes protobuf-net replace an existing array, rather
        /// than append to it, when reading into an existing instance.
        /// </summary>
        DISegmentError[] _errors;

        /// <summary>
        /// 误差信息，分段误差数组
        /// </summary>
         [ProtoMember(3, OverwriteList = true)]
        public DISegmentError[] Errors
        {
            get { return _errors; }
            set { _errors = value; }
        }

        /// <summary>
        /// 无参构造函数
        /// </summary>
        public DITError()
        {

        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="divideType">分度类型</param>
        /// <param name="calType">计算参数</param>
        /// <param name="errors">分段误差</param>
        public DITError(ErrorDivideType divideType, ErrorCalType calType, DISegmentError[] errors)
        {
            DivideType = divideType;
            CalType = calType;
            Errors = errors;
        }
    }
}
