/*
 * Pairs a pressure value with its pressure type. The parameterless constructor leaves both at
 * their defaults so they can be set one by one, while the other constructor sets both at once.
 */
using Selbera.Comm.Data.Common;
using Core = Selbera.Comm.Devices.APC2.Core;


namespace Selbera.Comm.Devices.APC2.Data
{
    public class RoundedPressure
    {
        public RoundedPressure()
        { 
        }

        public RoundedPressure(Selbera.Domain.Mechanics.Pressure pressure, PressureType pressureType)
        {
            this.pressure = pressure;
            this.pressureType = pressureType;
        }

        public Selbera.Domain.Mechanics.Pressure pressure { get; set; }

        public PressureType pressureType { get; set; }

    }
}
