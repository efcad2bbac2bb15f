/*
 * Abstract base for pressure instruments; it adds a pressure type, G by default, to what
 * DIInstrument holds. The twelve ProtoInclude attributes let protobuf-net write and read each
 * listed instrument type through a reference of this type, each under a fixed tag from 200 to 211.
 * Those tags must stay unchanged for stored data to read back, and a new subtype needs a new,
 * unused tag here. The full constructor passes nineteen values to DIInstrument and only then sets
 * PType.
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
    /// 压力(检定)仪器 的摘要说明
    /// 编写日：2013-05-09 09:20:00   修改日：2013-05-11 09:37:00
    /// </summary>
    [ProtoContract]
    [ProtoInclude(200, typeof(DIPressureDialGauge))]
    [ProtoInclude(201, typeof(DIPressureTransmitter))]
    [ProtoInclude(202, typeof(DIPressureDigitalGauge))]
    [ProtoInclude(203, typeof(DIPressureSwitch))]
    [ProtoInclude(204, typeof(DIIPConverter))]
    [ProtoInclude(205, typeof(DIValveOpeningMeter))]
    [ProtoInclude(206, typeof(DIPressureContactGauge))]
    [ProtoInclude(207, typeof(DIPressureTransducer))]
    [ProtoInclude(208, typeof(DIDigitalBarometer))]
    [ProtoInclude(209, typeof(DIAneroidBarometer))]
    [ProtoInclude(210, typeof(DIBarometricAltimeter))]
    [ProtoInclude(211, typeof(DIMercuialBarometer))]
    public abstract class DIPressureInstrument : DIInstrument
    {
        /// <summary>
        /// 仪器压力类型 
        /// 取值 G,A
        /// </summary>
        [ProtoMember(1)]
        public DIPressureType PType
        {
            get { return _pType; }
            set { _pType = value; }
        }

        /// <summary>
        /// Declared after its property but initialized like any field. Objects built by the
        /// parameterless constructor, including those protobuf-net creates when reading, therefore
        /// start as G.
        /// </summary>
        DIPressureType _pType = DIPressureType.G;

        /// <summary>
        /// 无参构造函数
        /// </summary>
        public DIPressureInstrument()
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
        /// <param name="pType">压力类型</param>
        public DIPressureInstrument(Guid id, string name, string sn, string note,
                string owner, string location, string model,
                CreationFlag creationFlag, InstrumentCategory category,
                DITRange input, DITRange output, DIXferFunction xferFunction, DITError error, DITTestInfo testInfo,
                Guid groupID, int resultCount, DITaskFuzzySearchKey searchKey, DateTime createTime, DateTime updateTime, DIPressureType pType)
            : base(id, name, sn, note,
                        owner, location, model,
                        creationFlag, category, input, output, xferFunction, error, testInfo,
                        groupID, resultCount, searchKey, createTime, updateTime)
        {
            // Runs after DIInstrument's constructor has taken the other nineteen values. Tag 1
            // here is numbered separately from DIInstrument's members and must not reuse any of
            // the subtype tags 200 to 211.
            PType = pType;
        }
    }
}
