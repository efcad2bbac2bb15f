using System;
using Selbera.Domain.Mechanics;

namespace Selbera.Comm.Data.Common
{
    /// <summary>
    /// The whole state a pressure controller reports in one reading.
    /// </summary>
    [Serializable]
    public struct PressureControllerData_AllData
    {
        public static readonly PressureControllerData_AllData Empty = new PressureControllerData_AllData
        {
            CurrentPressure = Pressure.Empty,
            TargetPressure = Pressure.Empty,
            ElectricalUnit = string.Empty,
            ElectricalValue = double.NaN,
            SwitchValue = SwitchValue.Empty,
            StableState = PressureStableState.UnKnown,
            ControlMode = PressureControlMode.Unknown
        };

        public Pressure CurrentPressure;
        public Pressure TargetPressure;
        /// <summary>Unit text of the electrical reading ("mA", "V", "SW" for a pressure switch).</summary>
        public string ElectricalUnit;
        public double ElectricalValue;
        public SwitchValue SwitchValue;
        public PressureStableState StableState;
        public PressureControlMode ControlMode;
        public bool IsBusy;
        public bool IsError;
    }

    /// <summary>
    /// State of a pressure switch under test and the pressures at which it acted.
    /// </summary>
    [Serializable]
    public struct SwitchValue
    {
        public static readonly SwitchValue Empty = new SwitchValue
        {
            CurrentStatus = OpenCloseState.Unknown,
            FitstActionValue = SwitchActionValue.Empty,
            SecondActionValue = SwitchActionValue.Empty
        };

        public OpenCloseState CurrentStatus;
        public SwitchActionValue FitstActionValue;
        public SwitchActionValue SecondActionValue;
    }

    /// <summary>
    /// One action of a pressure switch: the state it went to and the pressure at which it did.
    /// </summary>
    [Serializable]
    public struct SwitchActionValue
    {
        public static readonly SwitchActionValue Empty = new SwitchActionValue(OpenCloseState.Unknown, Pressure.Empty);

        public OpenCloseState SwitchStatus;
        public Pressure ActionPressure;

        public SwitchActionValue(OpenCloseState switchStatus, Pressure actionPressure)
        {
            SwitchStatus = switchStatus;
            ActionPressure = actionPressure;
        }
    }
}
