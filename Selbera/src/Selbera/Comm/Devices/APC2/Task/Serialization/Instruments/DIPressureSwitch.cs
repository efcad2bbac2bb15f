/*
 * Describes a pressure switch under test: its set point and decimals, a set action type, a switch
 * category, a deadband range, and whether the tolerance is an absolute error or an accuracy. These
 * seven values are protobuf-net tags 1 to 7 inside the subtype message that DIPressureInstrument
 * declares with tag 203. The constructor without the flag chains to the full one, passing
 * isAbsNotAccuracy as false. The full constructor passes the twenty shared values to
 * DIPressureInstrument and then copies the switch values into the properties.
 */
using System;
using System.Xml.Serialization;
using Selbera.Comm.Devices.APC2.Task.Serialization.Base;
using Selbera.Comm.Devices.APC2.Task.Serialization.Error;
using Selbera.Comm.Devices.APC2.Task.Serialization.Search;
using Selbera.Comm.Devices.APC2.Task.Serialization.XFerFunction;
using Selbera.Comm.Devices.APC2.Task.Types;
using ProtoBuf;

namespace Selbera.Comm.Devices.APC2.Task.Serialization.Instruments
{
    /// <summary>
    /// 压力开关 的摘要说明
    /// 编写日：2013-05-30 10:40:00   修改日：2013-07-22 10:06:00
    /// </summary>
    [ProtoContract]
    public class DIPressureSwitch : DIPressureInstrument
    {
        /// <summary>
        /// Stored as a raw double. Its display precision is SetpointDecimals under tag 2.
        /// </summary>
        double _setPoint;

        /// <summary>
        /// 设定值
        /// </summary>
        [ProtoMember(1)]
        public double SetPoint
        {
            get { return _setPoint; }
            set { _setPoint = value; }
        }

        /// <summary>
        /// Decimal count for SetPoint. Nothing here checks it against SetPoint or keeps it
        /// non-negative.
        /// </summary>
        int _setpointDecimals;

        /// <summary>
        /// 设定值小数位
        /// </summary>
        [ProtoMember(2)]
        public int SetpointDecimals
        {
            get { return _setpointDecimals; }
            set { _setpointDecimals = value; }
        }

        /// <summary>
        /// SetActionType and SwitchCategory are tags 3 and 4. Like the other members not marked
        /// IsRequired, they are left out of the stream when equal to their enum's zero value.
        /// </summary>
        SwitchSetActionType _setActionType;

        /// <summary>
        /// 设定值类型
        /// </summary>
        [ProtoMember(3)]
        public SwitchSetActionType SetActionType
        {
            get { return _setActionType; }
            set { _setActionType = value; }
        }

        SwitchCategory _switchCategory;

        /// <summary>
        /// 开关类型
        /// </summary>
        [ProtoMember(4)]
        public SwitchCategory SwitchCategory
        {
            get { return _switchCategory; }
            set { _switchCategory = value; }
        }

        /// <summary>
        /// The deadband bounds start at 0 and are plain doubles. The constructor does not check
        /// that DeadbandMin is at most DeadbandMax.
        /// </summary>
        double _deadbandMin = 0;
        /// <summary>
        /// 死区范围_下限
        /// </summary>
        [ProtoMember(5)]
        public double DeadbandMin
        {
            get { return _deadbandMin; }
            set { _deadbandMin = value; }
        }

        double _deadbandMax = 0;
        /// <summary>
        /// 死区范围_上限
        /// </summary>
        [ProtoMember(6)]
        public double DeadbandMax
        {
            get { return _deadbandMax; }
            set { _deadbandMax = value; }
        }

        /// <summary>
        /// Marked IsRequired, so false is still written to the stream. Without it, protobuf-net
        /// would skip false as the default and rely on this initializer when reading.
        /// </summary>
        private bool _isAbsNotAccuracy = false;
        /// <summary>
        /// IsAbsNotAccuracy 设定值
        /// true 绝对误差 false 精度
        /// </summary>
        [ProtoMember(7, IsRequired = true)]
        public bool IsAbsNotAccuracy
        {
            get { return _isAbsNotAccuracy; }
            set { _isAbsNotAccuracy = value; }
        }


        /// <summary>
        /// 无参构造函数
        /// </summary>
        public DIPressureSwitch()
            : base()
        {

        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="id">仪器ID</param>
        /// <param name="name">仪器型号</param>
        /// <param name="sn">仪器序列号</param>
        /// <param name="note">仪器备注</param>
        /// <param name="owner">仪器所有人</param>
        /// <param name="location">仪器存放地点</param>
        /// <param name="model">仪器模型</param>
        /// <param name="creationFlag">创建标记</param>
        /// <param name="category">仪器分类</param>
        /// <param name="input">仪器输入量程</param>
        /// <param name="output">仪器输出量程</param>
        /// <param name="xferFunction">仪器传递函数</param>
        /// <param name="error">仪器误差</param>
        /// <param name="testInfo">检定信息</param>
        /// <param name="groupID">组ID</param>
        /// <param name="resultCount">检定完成次数</param>
        /// <param name="searchKey">快速搜索关键字</param>
        /// <param name="createTime">创建时间</param>
        /// <param name="updateTime">修改时间</param>
        /// <param name="pType">压力量程类型</param>
        /// <param name="setpoint">压力开关的设定值</param>
        /// <param name="setpointDecimals">压力开关的设定值10进制小数位数</param>
        /// <param name="setActionType">压力开关动作方式:正向动作、负向动作</param>
        /// <param name="switchCategory">压力开关的类型:非自恢复式、自恢复式</param>
        /// <param name="dbMin">死区-下限</param>
        /// <param name="dbMax">死区-上限</param>
        public DIPressureSwitch(Guid id, string name, string sn, string note,
                string owner, string location, string model,
                CreationFlag creationFlag, InstrumentCategory category,
                DITRange input, DITRange output, DIXferFunction xferFunction, DITError error, DITTestInfo testInfo,
                Guid groupID, int resultCount, DITaskFuzzySearchKey searchKey, DateTime createTime, DateTime updateTime, DIPressureType pType,
                double setpoint, int setpointDecimals, SwitchSetActionType setActionType, SwitchCategory switchCategory
            , double dbMin, double dbMax)
            : this(id, name, sn, note,
                        owner, location, model,
                        creationFlag, category, input, output, xferFunction, error, testInfo,
                    groupID, resultCount, searchKey, createTime, updateTime, pType,
                     setpoint, setpointDecimals, setActionType, switchCategory
            , dbMin, dbMax, false)
        {

        }

        /// <summary>
        /// Full constructor that every parameterized path reaches. The shorter overload calls it
        /// with isAbsNotAccuracy false, so callers that omit the flag get the accuracy form
        /// described in the property's doc comment.
        /// </summary>
        public DIPressureSwitch(Guid id, string name, string sn, string note,
                string owner, string location, string model,
                CreationFlag creationFlag, InstrumentCategory category,
                DITRange input, DITRange output, DIXferFunction xferFunction, DITError error, DITTestInfo testInfo,
                Guid groupID, int resultCount, DITaskFuzzySearchKey searchKey, DateTime createTime, DateTime updateTime, DIPressureType pType,
                double setpoint, int setpointDecimals, SwitchSetActionType setActionType, SwitchCategory switchCategory
            , double dbMin, double dbMax, bool isAbsNotAccuracy)
            : base(id, name, sn, note,
                        owner, location, model,
                        creationFlag, category, input, output, xferFunction, error, testInfo,
                        groupID, resultCount, searchKey, createTime, updateTime, pType)
        {
            // Each setter only stores its value, so these seven assignments can run in any order.
            // The twenty shared values are already set by DIPressureInstrument when they run.
            IsAbsNotAccuracy = isAbsNotAccuracy;
            SetPoint = setpoint;
            SetpointDecimals = setpointDecimals;
            SetActionType = setActionType;
            SwitchCategory = switchCategory;
            // dbMin and dbMax are stored as passed, for example 0.2 and 0.5, and are not swapped
            // if given in reverse.
            DeadbandMin = dbMin;
            DeadbandMax = dbMax;
        }


    }
}
