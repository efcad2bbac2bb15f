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
    /// 压力变送器 的摘要说明
    /// 编写日：2013-05-30 11:10:00   修改日：2013-07-23 09:30:00
    /// </summary>
    [ProtoContract]
    public class DIPressureTransmitter : DIPressureInstrument
    {
        /// <summary>
        /// 无参构造函数
        /// </summary>
        public DIPressureTransmitter()
            : base()
        {

        }

        /// <summary>
        /// 有参构造函数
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
        /// <param name="groupID">小组ID</param>
        /// <param name="resultCount">完成结果次数</param>
        /// <param name="searchKey">快速搜索关键字</param>
        /// <param name="createTime">创建时间</param>
        /// <param name="updateTime">更新时间</param>
        /// <param name="pType">压力量程类型</param>
        /// <param name="transmitterType">总线类型</param>
        /// <param name="hartProcessType">HART协议量的类型</param>
        public DIPressureTransmitter(Guid id, string name, string sn, string note,
                string owner, string location, string model,
                CreationFlag creationFlag, InstrumentCategory category,
                DITRange input, DITRange output, DIXferFunction xferFunction, DITError error, DITTestInfo testInfo,
                Guid groupID, int resultCount, DITaskFuzzySearchKey searchKey, DateTime createTime, DateTime updateTime, DIPressureType pType, TransmitterType transmitterType, HARTProcessType hartProcessType)
            : this(id, name, sn, note,
                        owner, location, model,
                        creationFlag, category, input, output, xferFunction, error, testInfo,
                        groupID, resultCount, searchKey, createTime, updateTime, pType, transmitterType, hartProcessType, ErrorCalculatedForm.Output)
        {
        }

        /// <summary>
        /// 有参构造函数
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
        /// <param name="groupID">小组ID</param>
        /// <param name="resultCount">完成结果次数</param>
        /// <param name="searchKey">快速搜索关键字</param>
        /// <param name="createTime">创建时间</param>
        /// <param name="updateTime">更新时间</param>
        /// <param name="pType">压力量程类型</param>
        /// <param name="transmitterType">总线类型</param>
        /// <param name="hartProcessType">HART协议量的类型</param>
        /// <param name="errorCalculated">计算参考形式</param>
        public DIPressureTransmitter(Guid id, string name, string sn, string note,
                string owner, string location, string model,
                CreationFlag creationFlag, InstrumentCategory category,
                DITRange input, DITRange output, DIXferFunction xferFunction, DITError error, DITTestInfo testInfo,
                Guid groupID, int resultCount, DITaskFuzzySearchKey searchKey, DateTime createTime, DateTime updateTime, DIPressureType pType, TransmitterType transmitterType, HARTProcessType hartProcessType
            , ErrorCalculatedForm errorCalculated)
            : base(id, name, sn, note,
                        owner, location, model,
                        creationFlag, category, input, output, xferFunction, error, testInfo,
                        groupID, resultCount, searchKey, createTime, updateTime, pType)
        {
            // Assigned after the base constructor, so the field initializers below are overwritten
            // by the caller's values.
            TransmitterType = transmitterType;
            HartProcessType = hartProcessType;
            ErrorCalculated = errorCalculated;
        }

        #region Properties

        /// <summary>
        /// Defaults used when the parameterless constructor is called, as during deserialization:
        /// an analog transmitter reading PV.
        /// </summary>
        TransmitterType _transmitterType = TransmitterType.Analog;

        /// <summary>
        /// 总线类型
        /// </summary>
        [ProtoMember(1)]
        public TransmitterType TransmitterType
        {
            get { return _transmitterType; }
            set { _transmitterType = value; }
        }

        HARTProcessType _hartProcessType = HARTProcessType.PV;

        /// <summary>
        /// HART协议量的类型(四个值)
        /// </summary>
        [ProtoMember(2)]
        public HARTProcessType HartProcessType
        {
            get { return _hartProcessType; }
            set { _hartProcessType = value; }
        }

        /// <summary>
        /// Output is both the field default and the value the shorter constructor passes, so both
        /// creation paths agree when no form is given.
        /// </summary>
        ErrorCalculatedForm _errorCalculated = ErrorCalculatedForm.Output;

        /// <summary>
        /// 计算参考形式（选项：输入，输出）
        /// </summary>
        [ProtoMember(3, IsRequired = true)]
        public ErrorCalculatedForm ErrorCalculated
        {
            // Tagged IsRequired so the chosen form is always written, even when it equals the
            // default, and a reader never has to rely on its own default.
            get { return _errorCalculated; }
            set { _errorCalculated = value; }
        }

        #endregion
    }
}
