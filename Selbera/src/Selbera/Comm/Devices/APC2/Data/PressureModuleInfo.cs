/*
 * Describes one pressure module as plain settable values. RangeIndex starts at 1 and IsAuto at
 * false; every other member keeps its type default until set, and none is validated.
 */
using Common = Selbera.Comm.Data.Common;
using Mechanics = Selbera.Domain.Mechanics;
using Request = Selbera.Comm.Devices.APC2.Core.Request;
using Response = Selbera.Comm.Devices.APC2.Core.Response;

namespace Selbera.Comm.Devices.APC2.Data
{
    public class PressureModuleInfo
    {
        public Mechanics.PressureRange PressureRange
        { 
            get; 
            set; 
        }

        public Comm.Data.Common.PressureType PressureType
        {
            get; 
            set; 
        }

        public PressureModel Position
        {
            get;
            set;
        }

        private int _RangeIndex = 1;
        public int RangeIndex
        {
            get { return _RangeIndex; }
            set { _RangeIndex = value; }  
        }

        private bool _IsAuto = false;
        public bool IsAuto
        {
            get { return _IsAuto; }
            set { _IsAuto = value; } 
        }

        public float K
        {
            get;
            set;
        }

        public float B
        {
            get;
            set;
        }

        /// <summary>
        /// The date is split into three integers that start at 0, with no check that together they
        /// form a real date.
        /// </summary>
        public int Year
        { 
            get; 
            set; 
        }

        public int Month
        {
            get; 
            set; 
        }

        public int Day
        {
            get; 
            set;
        }
    }
}
