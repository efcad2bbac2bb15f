/*
 * Models a test-mode state of the pump, the valves and the intake/bleed control as three raw
 * values with boolean views over them. PumpState is a byte treated as on when nonzero, SwitchState
 * is a bit mask with one bit per valve, and ControlValue is a signed number whose sign selects VIN
 * or VOUT. Each boolean setter rewrites only its own part of the raw value, and each getter
 * derives from the raw value, so the two views always agree.
 */
using Selbera.Comm.Data.Common;
using Request = Selbera.Comm.Devices.APC2.Core.Request;
using Response = Selbera.Comm.Devices.APC2.Core.Response;

namespace Selbera.Comm.Devices.APC2.Data
{
    public class TestFunctionState
    {
        public byte PumpState
        {
            get;
            set; 
        }

        public bool PumpIsOpen
        {
            get
            {
                // Any nonzero byte reads as open, but the setter only ever writes 1 or 0; a stored
                // 0x02 reads true and becomes 0x01 if written back.
                return PumpState > 0;
            }
            set
            {
                PumpState = value ? (byte)0x01 : (byte)0x00;
            }
        }

        public byte SwitchState
        {
            get;
            set;
        }

        /// <summary>
        /// V1
        /// </summary>
        public bool V1IsOpen
        {
            get
            {
                // Bits used by the valve properties: 0x01 V1, 0x02 V2, 0x04 V3, 0x08 V4, 0x10 V5,
                // 0x20 V6 and 0x80 V8. No property reads or writes bit 0x40, so every setter keeps
                // it as it was.
                return (SwitchState & 0x01) > 0;
            }
            set
            {
                // Each setter sets or clears only its own bit. For example, SwitchState 0x05 with
                // V1IsOpen = false becomes 0x04, and V2IsOpen = true then makes it 0x06.
                if (value)
                {
                    SwitchState |= 0x01;
                }
                else
                {
                    // The ~ operator promotes to int, so the result is cast back to byte; the
                    // masked value always fits.
                    SwitchState = (byte)(SwitchState & ~(0x01));
                }
            }
        }

        /// <summary>
        /// V2
        /// </summary>
        public bool V2IsOpen
        {
            get
            {
                return (SwitchState & 0x02) > 0;
            }
            set
            {
                if (value)
                {
                    SwitchState |= 0x02;
                }
                else
                {
                    SwitchState = (byte)(SwitchState & ~(0x02));
                }
            }
        }

        /// <summary>
        /// V3
        /// </summary>
        public bool V3IsOpen
        {
            get
            {
                return (SwitchState & 0x04) > 0;
            }
            set
            {
                if (value)
                {
                    SwitchState |= 0x04;
                }
                else
                {
                    SwitchState = (byte)(SwitchState & ~(0x04));
                }
            }
        }

        /// <summary>
        /// V4
        /// </summary>
        public bool V4IsOpen
        {
            get
            {
                return (SwitchState & 0x08) > 0;
            }
            set
            {
                if (value)
                {
                    SwitchState |= 0x08;
                }
                else
                {
                    SwitchState = (byte)(SwitchState & ~(0x08));
                }
            }
        }

        /// <summary>
        /// V5
        /// </summary>
        public bool V5IsOpen
        {
            get
            {
                return (SwitchState & 0x10) > 0;
            }
            set
            {
                if (value)
                {
                    SwitchState |= 0x10;
                }
                else
                {
                    SwitchState = (byte)(SwitchState & ~(0x10));
                }
            }
        }

        /// <summary>
        /// V6
        /// </summary>
        public bool V6IsOpen
        {
            get
            {
                return (SwitchState & 0x20) > 0;
            }
            set
            {
                if (value)
                {
                    SwitchState |= 0x20;
                }
                else
                {
                    SwitchState = (byte)(SwitchState & ~(0x20));
                }
            }
        }

        /// <summary>
        /// V8
        /// </summary>
        public bool V8IsOpen
        {
            get
            {
                return (SwitchState & 0x80) > 0;
            }
            set
            {
                if (value)
                {
                    SwitchState |= 0x80;
                }
                else
                {
                    SwitchState = (byte)(SwitchState & ~(0x80));
                }
            }
        }

        /// <summary>
        /// VIN和VOUT
        /// </summary>
        public float ControlValue
        {
            get;
            set;
        }

        /// <summary>
        /// VIN
        /// </summary>
        public bool VINIsOpen
        {
            get
            {
                // VIN and VOUT share one signed value, so at most one of them reads open; 0 and
                // NaN leave both closed.
                return ControlValue > 0;
            }
            set
            {
                if (value)
                {
                    // Writing 1 also closes VOUT if ControlValue was negative.
                    ControlValue = 1;
                }
                else
                {
                    // Closing only zeroes a positive value, so with VOUT open (-1), setting
                    // VINIsOpen false leaves -1 unchanged.
                    ControlValue = ControlValue > 0 ? 0 : ControlValue;
                }
            }
        }

        /// <summary>
        /// VOUT
        /// </summary>
        public bool VOUTIsOpen
        {
            get
            {
                return ControlValue < 0;
            }
            set
            {
                if (value)
                {
                    // Writing -1 overrides an open VIN, since the single value cannot hold both
                    // states.
                    ControlValue = -1;
                }
                else
                {
                    // Mirrors VIN: only a negative value is reset to 0, and a positive one is
                    // kept.
                    ControlValue = ControlValue < 0 ? 0 : ControlValue;
                }
            }
        }
    
    }

}
