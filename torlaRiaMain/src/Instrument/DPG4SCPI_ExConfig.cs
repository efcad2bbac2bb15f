/*
 * Plain data holders for the instrument layer. DataLogState carries a data logger's state text,
 * interval, memory usage and record count. PressureStruct carries one pressure reading with a
 * factor, the sensor's lower and upper range limits and a unit symbol. Neither type checks what it
 * is given, so callers must keep the values consistent.
 */
using Selbera.Comm.Devices.DPG2;
using Selbera.Comm.Commander;
using Selbera.Comm.Commander.ConST;
using Selbera.Comm.Core;
using Selbera.Comm.Devices;
using Selbera.Comm.Devices.GenericCommand.SCPIBase.Type;
using Selbera.Comm.Devices.DPG2.Data.Enums;
using Selbera.Comm.Devices.DPG2.Extended;
using Selbera.Core.Extensions;
using Selbera.Domain;
using Selbera.Comm.Devices.Consts;


namespace torlaRia.Main.Instrument
{
    /// <summary>
    /// Mutable snapshot of data-logger status, filled in by callers one property at a time; no
    /// field is linked to any other.
    /// </summary>
    public class DataLogState
    {
        /// <summary>
        /// Starts as an empty string rather than null, so readers can call string methods on
        /// LogState before it is ever set.
        /// </summary>
        private string logState = string.Empty;
        /// <summary>
        /// 数据记录器状态
        /// </summary>
        public string LogState
        {
            get
            {
                return logState;
            }

            set
            {
                logState = value;
            }
        }

        /// <summary>
        /// Zero until set; the setter accepts any int, including negatives, without checks.
        /// </summary>
        private int interval = 0;
        /// <summary>
        /// 数据记录器记录时间间隔
        /// </summary>
        public int Interval
        {
            get
            {
                return interval;
            }

            set
            {
                interval = value;
            }
        }

        /// <summary>
        /// Memory usage is held as text, not a number, so any parsing or percent formatting is the
        /// caller's job; it starts as an empty string.
        /// </summary>
        private string capacity = string.Empty;
        /// <summary>
        /// 数据记录器内存所占百分百
        /// </summary>
        public string Capacity
        {
            get
            {
                return capacity;
            }

            set
            {
                capacity = value;
            }
        }

        /// <summary>
        /// Record count starts at zero and is not tied to Capacity; updating one does not change
        /// the other.
        /// </summary>
        private int dataCounts = 0;
        /// <summary>
        /// 数据记录器记录数据的数量
        /// </summary>
        public int DataCounts
        {
            get
            {
                return dataCounts;
            }

            set
            {
                dataCounts = value;
            }
        }
    }




    /// <summary>
    /// This holds a pressure reading together with its sensor range and unit. It is separate from
    /// the Selbera PressureStruct that iDPG4 returns.
    /// </summary>
    public class PressureStruct
    {
        /// <summary>
        /// Every numeric field of this class starts at 0 until a caller sets it.
        /// </summary>
        private float pressure = 0;
        /// <summary>
        /// 目前原始压力
        /// </summary>
        public float PressureValue
        {
            get
            {
                return pressure;
            }

            set
            {
                pressure = value;
            }
        }


        /// <summary>
        /// Stored and returned as given; nothing in this class applies it to PressureValue.
        /// </summary>
        private float factor = 0;
        /// <summary>
        /// 目前漂移,但是在控件上暂时没有看到该值
        /// </summary>
        public float Factor
        {
            get
            {
                return factor;
            }

            set
            {
                factor = value;
            }
        }


        /// <summary>
        /// No check keeps PressureLower at or below PressureUpper; a caller can set them in either
        /// order or reversed.
        /// </summary>
        private float pressureLower = 0;
        /// <summary>
        /// 目前传感器量程下限
        /// </summary>
        public float PressureLower
        {
            get
            {
                return pressureLower;
            }

            set
            {
                pressureLower = value;
            }
        }


        private float pressureUpper = 0;
        /// <summary>
        /// 目前传感器量程上限
        /// </summary>
        public float PressureUpper
        {
            get
            {
                return pressureUpper;
            }

            set
            {
                pressureUpper = value;
            }
        }


        /// <summary>
        /// Starts as an empty string, not null; the setter does not check the symbol against the
        /// unit database.
        /// </summary>
        private string unit = string.Empty;
        /// <summary>
        /// 单位,对应Unit.DataBase中的Unit
        /// </summary>
        public string PressureUnit
        {
            get
            {
                return unit;
            }

            set
            {
                unit = value;
            }
        }
    }
}
