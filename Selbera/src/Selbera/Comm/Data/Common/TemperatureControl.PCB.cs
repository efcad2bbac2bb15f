using System;
using Selbera.Domain.Thermology;

// Types of the temperature calibrators (PCB, its ATC sibling and UTC) written from their callers.
namespace Selbera.Comm.Data.Common
{
    /// <summary>
    /// Which temperature runs a switch (thermostat) test allows; sent and read by name.
    /// </summary>
    public enum TemperatureSwitchType
    {
        NormallyOpen = 0,
        NormallyClosed = 1
    }

    /// <summary>
    /// The controller's process value (MEASure:SCALar:CONTrol?): measured temperature, deviation
    /// from the set point, control state, heater and fan power, stable and arrived flags.
    /// </summary>
    public class TemperatureControllerProcessValue
    {
        public Temperature MeasureTemperature { get; set; }
        public Temperature DiffTemperature { get; set; }
        public ControllingTemperatureState ControlState { get; set; }
        public double HeatingPower { get; set; }
        public double FanPower { get; set; }
        public bool IsStable { get; set; }
        public bool IsArrivedSetPoint { get; set; }
    }

    /// <summary>
    /// The fault state of an electrical measuring channel as the channel reply reports it (its
    /// code text, "0" when there is none).
    /// </summary>
    public class ElectricException
    {
        public ElectricException(string code)
        {
            Code = code == null ? string.Empty : code.Trim();
        }

        public string Code { get; private set; }

        public override string ToString()
        {
            return Code;
        }
    }
}

namespace Selbera.Domain.Thermology
{
    /// <summary>
    /// The temperature controller's state as the status query reports it (a number).
    /// </summary>
    public enum ControllingTemperatureState
    {
        unknown = -1,
        Unknown = unknown,
        TEMPERATURE_STOP = 0,
        TEMPERATURE_HEATING = 1,
        TEMPERATURE_COOLING = 2,
        TEMPERATURE_STABILITY = 3,
        TEMPERATURE_STABILITY_FAIL = 4
    }
}
