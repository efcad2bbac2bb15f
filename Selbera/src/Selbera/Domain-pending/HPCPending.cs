// Pending for the domain helper (branch dom): types 003 (HPC) uses that Selbera.Domain / Selbera.Comm.Data.Common
// did not have yet when 003 was brought in; written here from their callers (003 HPCTask, HPCBase.4/.7, 006
// DITaskExportParam, 011 APC2Base.11) so that 003 builds. Move them into their namespaces' folders, or drop them
// when the domain branch has its own.
using System;
using System.Collections.Generic;

namespace Selbera.Comm.Data.Common
{
    /// <summary>Where a task or instrument record was made.</summary>
    public enum TaskCreationFlags
    {
        Local = 0,
        Remote = 1
    }

    /// <summary>The transfer function of an instrument's output.</summary>
    public enum XferFunTypes
    {
        Linear = 0,
        Square = 1,
        SqRoot = 2
    }

    /// <summary>The kind of a test result.</summary>
    public enum TaskResultTypes
    {
        Unkown = 0,
        AsFound = 1,
        AsLeft = 2
    }

    public enum IsPassedType
    {
        Unknown = 0,
        Passed = 1,
        Failed = 2
    }

    public enum TransmitterTypes
    {
        Analog = 0,
        Hart = 1
    }

    public enum TransmitterProcessTypes
    {
        AO = 0,
        PV = 1
    }

    /// <summary>The sensor a sensor calibration runs on.</summary>
    public enum SensorCalibrationItem
    {
        SupplySensorCali = 1,
        VacuumSensorCali = 2
    }

    /// <summary>The state of a sensor calibration: atmospheric and sensor pressure read by it.</summary>
    public class SensorCaliMessage
    {
        public double AtmosphericValue { get; set; }
        public double SensorPressureValue { get; set; }
    }

    /// <summary>The pressure unit codes of the HPC's automatic stepping.</summary>
    public enum HPCPressureUnit
    {
        kPa = 0,
        MPa = 1,
        bar = 2,
        mbar = 3,
        psi = 4
    }

    public enum PressurizeMode
    {
        Up = 0,
        Down = 1,
        UpDown = 2
    }

    public enum PressurizeRunType
    {
        Once = 0,
        Loop = 1
    }

    /// <summary>The automatic stepping program of the controller.</summary>
    public class AutoStepInfo
    {
        public double Low { get; set; }
        public double Up { get; set; }
        public HPCPressureUnit Unit { get; set; }
        public PressurizeMode StepMode { get; set; }
        public int StepPoint { get; set; }
        public double StepValue { get; set; }
        public PressurizeRunType StepRunType { get; set; }
        public int StopTime { get; set; }
        public int LoopSum { get; set; }
    }

    /// <summary>A pressure module fitted to the instrument.</summary>
    public class ModuleDetails
    {
        public int Index { get; set; }
        public string Name { get; set; }
        public string SerialNumber { get; set; }
        public Selbera.Domain.Mechanics.PressureRange Range { get; set; }
    }

    /// <summary>The range limits of a module type, in kPa.</summary>
    public class ModuleRangeLimits
    {
        public string Name { get; set; }
        public double Lower { get; set; }
        public double Upper { get; set; }
    }

    /// <summary>The range limits of a module type with their unit.</summary>
    public class ModuleRangeLimitsNew
    {
        public string Name { get; set; }
        public Selbera.Domain.Mechanics.PressureRange Range { get; set; }
    }
}

namespace Selbera.Domain.Mechanics
{
    /// <summary>Calibration points (standards and readings) and the calibration date.</summary>
    public struct CalibrationDataStruct
    {
        public int PointCount;
        public List<double> ListStands;
        public List<double> ListPoints;
        public ushort Year;
        public ushort Month;
        public ushort Day;
    }
}
