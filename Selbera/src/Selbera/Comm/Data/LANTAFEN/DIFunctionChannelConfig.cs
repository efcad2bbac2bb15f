/*
 * Holds the settings of one sampled channel and carries its type name in the inherited ClassName.
 * The constructor sets ClassName to "DIFunctionChannelConfig" and ElectricalFunctionType to 0xFF.
 * Field initializers make Enabled true and Label empty. Other fields keep their type defaults.
 * GetChannelOtherParams is a virtual hook that returns an empty string here, so derived types can
 * supply extra channel parameters.
 */
using System;

namespace Selbera.Comm.Data.LANTAFEN
{
    public class DIFunctionChannelConfig:DIClassName
    {
        private string name;
        /// <summary>
        /// 通道名称
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Starts true, so a new channel is sampled unless it is switched off.
        /// </summary>
        private bool enabled = true;
        /// <summary>
        /// 通道是否采样
        /// </summary>
        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }

        private string label = String.Empty;
        /// <summary>
        /// 标识符
        /// </summary>
        public string Label
        {
            get { return label; }
            set { label = value; }
        }

        private byte electricalFunctionType;
        /// <summary>
        /// 电工程类型
        /// </summary>
        public byte ElectricalFunctionType
        {
            get { return electricalFunctionType; }
            set { electricalFunctionType = value; }
        }

        private byte range;
        /// <summary>
        /// 通道量程
        /// </summary>
        public byte Range
        {
            get { return range; }
            set { range = value; }
        }

        private bool _IsAutoRange;
        /// <summary>
        /// 对于支持自动量程的通道是否启用自动量程（仅对DI6通道有效）
        /// </summary>
        public bool IsAutoRange
        {
            get { return _IsAutoRange; }
            set { _IsAutoRange = value; }
        }

        private uint delay;
        /// <summary>
        /// 延时
        /// </summary>
        public uint Delay
        {
            get { return delay; }
            set { delay = value; }
        }

        /// <summary>
        /// The constructor does not set this, so it starts at 0, not -1.
        /// </summary>
        private int filteringCount;
        /// <summary>
        /// 校滤波数（-1: Not Set, 0-10: Filter counter）
        /// </summary>
        public int FilteringCount
        {
            get { return filteringCount; }
            set { filteringCount = value; }
        }

        private string channelInfo1;
        /// <summary>
        /// 公共信息1
        /// </summary>
        public string ChannelInfo1
        {
            get { return channelInfo1; }
            set { channelInfo1 = value; }
        }

        private string channelInfo2;
        /// <summary>
        /// 公共信息2
        /// </summary>
        public string ChannelInfo2
        {
            get { return channelInfo2; }
            set { channelInfo2 = value; }
        }

        private string channelInfo3;
        /// <summary>
        /// 公共信息3
        /// </summary>
        public string ChannelInfo3
        {
            get { return channelInfo3; }
            set { channelInfo3 = value; }
        }

        public DIFunctionChannelConfig()
        {
            ClassName = "DIFunctionChannelConfig";
            // Starts at 0xFF instead of the byte default 0.
            ElectricalFunctionType = 0xFF;
        }

        /// <summary>
        /// Derived configs may override this to return their own parameter text; callers get an
        /// empty string by default.
        /// </summary>
        public virtual string GetChannelOtherParams()
        {
            return String.Empty;
        }
    }
}
