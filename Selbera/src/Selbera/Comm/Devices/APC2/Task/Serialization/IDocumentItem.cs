namespace Selbera.Comm.Devices.APC2.Task.Serialization
{
    using System;
    using Selbera.Comm.Devices.APC2.Task.Types;

    /// <summary>
    /// 文档项目
    /// </summary>
    public interface IDocumentItem
    {
        /// <summary>
        /// 项目UUID
        /// </summary>
        Guid ItemID { get; }

        /// <summary>
        /// 项目名称
        /// </summary>
        string ItemName { get; }

        /// <summary>
        /// 项目类型
        /// </summary>
        InstrumentCategory ItemCategory { get; }

        /// <summary>
        /// 项目创建时间
        /// </summary>
        DateTime ItemCreationTime { get; }

        /// <summary>
        /// 项目编号,仪表有用
        /// </summary>
        string ItemSN { get; }

        /// <summary>
        /// 子项目数量
        /// </summary>
        int ItemChildTaskCount { get; }
        /// <summary>
        /// 子组册数量
        /// </summary>
        int ItemChildGroupCount { get; }
    }
}
