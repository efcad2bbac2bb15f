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
    /// 阀位计 的摘要说明
    /// 编写日：2013-05-30 11:28:00   修改日：2013-07-09 14:17:00
    /// </summary>
    [ProtoContract]
    public class DIValveOpeningMeter : DIPressureInstrument
    {
        /// <summary>
        /// 无参构造函数
        /// </summary>
        public DIValveOpeningMeter()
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
        /// <param name="updateTime">最近修改时间</param>
        /// <param name="pType">压力量程类型</param>
        public DIValveOpeningMeter(Guid id, string name, string sn, string note,
                string owner, string location, string model,
                CreationFlag creationFlag, InstrumentCategory category,
                DITRange input, DITRange output, DIXferFunction xferFunction, DITError error, DITTestInfo testInfo,
                Guid groupID, int resultCount, DITaskFuzzySearchKey searchKey, DateTime createTime, DateTime updateTime, DIPressureType pType)
            : base(id, name, sn, note,
                         owner, location, model,
                        creationFlag, category, input, output, xferFunction, error, testInfo,
                         groupID, resultCount, searchKey, createTime, updateTime, pType)
        {
            
        }
    }
}
