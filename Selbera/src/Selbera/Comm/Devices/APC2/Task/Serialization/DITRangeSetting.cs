/*
 * Holds a pair of limits and a pair of digit counts that a DITRange keeps as its Setting,
 * serialized with protobuf-net tags 1 to 4.
 */
using System.Runtime.Serialization.Formatters.Binary;
using ProtoBuf;
using CommonUnits = Selbera.Comm.Data.Common;

namespace Selbera.Comm.Devices.APC2.Task.Serialization
{
    [ProtoContract]
    public class DITRangeSetting
    {
        #region 字段

        private double _lowerLimit;
        /// <summary>
        /// Both limits are stored as given; nothing requires LowerLimit to be below UpperLimit.
        /// </summary>
        [ProtoMember(1)]
        public double LowerLimit
        {
            get { return _lowerLimit; }
            set { _lowerLimit = value; }
        }

        private double _upperLimit;
        [ProtoMember(2)]
        public double UpperLimit
        {
            get { return _upperLimit; }
            set { _upperLimit = value; }
        }

        private int _digitsLower;
        /// <summary>
        /// The digit counts are plain ints with no range check, so zero or negative values pass
        /// through.
        /// </summary>
        [ProtoMember(3)]
        public int DigitsLower
        {
            get { return _digitsLower; }
            set { _digitsLower = value; }
        }

        private int _digitsUpper;
        [ProtoMember(4)]
        public int DigitsUpper
        {
            get { return _digitsUpper; }
            set { _digitsUpper = value; }
        }

        #endregion

        #region 构造函数

        /// <summary>
        /// The parameterless constructor leaves every member 0 for protobuf-net to fill.
        /// </summary>
        public DITRangeSetting() { }

        public DITRangeSetting(double lowerLimit, double upperLimit, int digitsLower, int digitsUpper)
        {
            this.LowerLimit = lowerLimit;
            this.UpperLimit = upperLimit;
            this.DigitsLower = digitsLower;
            this.DigitsUpper = digitsUpper;
        }

        #endregion        
    }
}
