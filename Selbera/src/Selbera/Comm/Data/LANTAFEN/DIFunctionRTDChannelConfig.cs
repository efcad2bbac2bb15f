/*
 * Holds the settings of an RTD temperature channel and of a front-panel variant.
 * GetChannelOtherParams turns these settings into the comma-separated extra-parameter string that
 * each channel config overrides. RTD adds a wire count, a compensation interval and two current
 * flags to the sensor name, serial and id it inherits. The front-panel subclass adds only a menu
 * flag and reuses its parent's string unchanged.
 */
using System.Collections.Generic;

namespace Selbera.Comm.Data.LANTAFEN
{
    public class DIFunctionRTDChannelConfig : DIFunctionTemperatureChannelConfig
    {
        private byte wire = 0;

        public byte Wire
        {
            get { return wire; }
            set { wire = value; }
        }

        private ushort compensateInterval;

        public ushort CompensateInterval
        {
            get { return compensateInterval; }
            set { compensateInterval = value; }
        }

        private bool isSquareRooting2Current = false;
        /// <summary>
        ///   是否开方正电流
        /// </summary>
        public bool IsSquareRooting2Current
        {
            get { return isSquareRooting2Current; }
            set { isSquareRooting2Current = value; }
        }

        private bool isBothWaysCurrent = false;
        /// <summary>
        /// 是否双向电流
        /// </summary>
        public bool IsBothWaysCurrent
        {
            get { return isBothWaysCurrent; }
            set { isBothWaysCurrent = value; }
        }

        public DIFunctionRTDChannelConfig()
        {
            ClassName = "DIFunctionRTDChannelConfig";
            // Stores the byte 3 taken from DIElectricalFunctionType.RTD; the front-panel subclass
            // keeps this value because its constructor does not change it.
            ElectricalFunctionType = (byte)Data.LANTAFEN.DIElectricalFunctionType.RTD;
        }

        public override string GetChannelOtherParams()
        {
            // The order is fixed: wire, sensor name, serial, id, square-root flag as 1 or 0,
            // compensation interval. IsBothWaysCurrent does not appear. For example, wire 4, "PT",
            // "S1", "7", flag set and interval 30 give "4,PT,S1,7,1,30". A null name, serial or id
            // becomes an empty field, so there are always six fields.
            List<string> ss = new List<string>();
            ss.Add(Wire.ToString());
            ss.Add(SensorName);
            ss.Add(SensorSN);
            ss.Add(Id);
            ss.Add(IsSquareRooting2Current ? "1" : "0");
            ss.Add(CompensateInterval.ToString());
            return string.Join(",", ss);
        }
    }

    /// <summary>
    ///前面板PRT参数
    /// </summary>
    public class DIFunctionFrontRTDChannelConfig : DIFunctionRTDChannelConfig
    {
        /// <summary>
        /// Starts as true for every new front-panel config.
        /// </summary>
        private bool _isSuperThermometer = true;

        /// <summary>
        /// 是不是超温功能菜单项
        /// </summary>
        public bool IsSuperThermometer
        {
            get { return _isSuperThermometer; }
            set { _isSuperThermometer = value; }
        }

        public DIFunctionFrontRTDChannelConfig()
        {
            ClassName = "DIFunctionFrontRTDChannelConfig";
        }
    }
}
