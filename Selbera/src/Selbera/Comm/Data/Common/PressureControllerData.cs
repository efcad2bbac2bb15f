using System;
using Selbera.Domain;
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

        /// <summary>The further fields of a P27 reading (DIAGnostic:MAChine:PRESsure?), in reply order.</summary>
        public string Status;
        public string Mode;
        public Pressure[] Pressures;
        public double Vacuum;
        public double Atmosphere;
        public Unit Unit;
        public double Resolution;
        public int[] Parameters;

        /// <summary>
        /// A P27 reading: the status text, the pressures of the reply (the first is the current pressure, the
        /// second the target), the mode text, the vacuum and atmosphere values, the error flag, then the unit,
        /// resolution and further parameters of the reading.
        /// </summary>
        public PressureControllerData_AllData(string status, Pressure currentPressure, Pressure targetPressure, Pressure pressure3,
            Pressure pressure4, Pressure pressure5, string mode, Pressure pressure6, Pressure pressure7, double vacuum,
            double atmosphere, Pressure pressure8, bool isError, Unit unit, double resolution, int parameter1, int parameter2,
            int parameter3)
            : this()
        {
            Status = status;
            CurrentPressure = currentPressure;
            TargetPressure = targetPressure;
            Pressures = new Pressure[] { currentPressure, targetPressure, pressure3, pressure4, pressure5, pressure6, pressure7, pressure8 };
            Mode = mode;
            Vacuum = vacuum;
            Atmosphere = atmosphere;
            IsError = isError;
            Unit = unit;
            Resolution = resolution;
            Parameters = new int[] { parameter1, parameter2, parameter3 };
            ElectricalUnit = string.Empty;
            ElectricalValue = double.NaN;
            SwitchValue = SwitchValue.Empty;
            StableState = PressureStableState.UnKnown;
            ControlMode = PressureControlMode.Unknown;
        }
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
