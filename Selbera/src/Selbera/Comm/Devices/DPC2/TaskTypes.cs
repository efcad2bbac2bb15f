// The DPC2 task types that the APC2 task schema (011, Selbera.Comm.Devices.APC2.Task) does not hold, and the
// device model code; written from their callers (006 iDPC2, DPC2Instrument). The limit switch and the
// totalizer are DIInstrument subtypes 102 and 103 on the wire (stubs/devices/README.md, DPC2).
using ProtoBuf;
using Selbera.Comm.Devices.APC2.Task.Serialization.Instruments;
using Selbera.Comm.Devices.APC2.Task.Types;
using Category = Selbera.Comm.Devices.APC2.Task.Types.InstrumentCategory;

namespace Selbera.Comm.Devices.DPC2
{
    /// <summary>The model code the DPC2 reports (DIAGnostic:MODel:ID?).</summary>
    public enum DeviceModel
    {
        UnKnown = 0,
        ConST326E = 1,
        ConST326FC = 2
    }

    /// <summary>
    /// The DPC2 console's names for the categories of its tasks (the codes of 006's
    /// InstrumentCategorys.dicDPC2Instruments) as values of the APC2 task schema's category, kept
    /// out of that enum so that each APC2 category keeps its one name (the APC2 console picks its
    /// templates by it). The switch-heading names hold the categories whose rows the console writes
    /// as switch rows (pressure, limit and temperature switches), GI202 the volume totalizer's.
    /// </summary>
    public static class DPC2InstrumentCategory
    {
        public const Category DialGauge = Category.PressureDialGauge;
        public const Category DialGauges = Category.PressureDialGauge;
        public const Category Pressure = Category.PressureDialGauge;
        public const Category PressureSensor = (Category)4;
        public const Category ElectricMeter = (Category)13;
        public const Category GI202 = (Category)32;
        public const Category ProcessCalibrator = (Category)12;
        public const Category TemperatureSensor = (Category)22;
        public const Category FlowMeter = (Category)23;
    }

    /// <summary>The figures of one task result that the console shows and exports.</summary>
    public class TaskCalculate
    {
        public double MaxError { get; set; }
        public double MaxHysteresis { get; set; }
        public double ZeroError { get; set; }
        public double FullError { get; set; }
        public double TappingTolerance { get; set; }
        public double MaxTappingShift { get; set; }
        public double SetpointError { get; set; }
        public double RepeatError { get; set; }
        public double Deadband { get; set; }
        public double DeadbandError { get; set; }
    }

    public class DITemperatureInstrument : DIInstrument
    {
        public string Wire { get; set; }
        public string CJCType { get; set; }
        public string CjcFixedValue { get; set; }
    }

    public class DITemperatureSwitch : DIInstrument
    {
        public double SetPoint { get; set; }
        public SwitchSetActionType SetActionType { get; set; }
    }

    public class DITemperatureSwitchWithSensor : DIInstrument
    {
        public double SetPoint { get; set; }
        public SwitchSetActionType SetActionType { get; set; }
        public double DeadbandMin { get; set; }
        public double DeadbandMax { get; set; }
    }

    [ProtoContract]
    public class DILimitSwitch : DIInstrument
    {
        [ProtoMember(1)]
        public double SetPoint { get; set; }
        [ProtoMember(2)]
        public SwitchSetActionType SetActionType { get; set; }
        [ProtoMember(3)]
        public double DeadbandMin { get; set; }
        [ProtoMember(4)]
        public double DeadbandMax { get; set; }
    }

    /// <summary>A volume totalizer: output = KParam x input.</summary>
    [ProtoContract]
    public class DIFlowIntegrator : DIInstrument
    {
        [ProtoMember(1)]
        public double KParam { get; set; }
        [ProtoMember(2)]
        public double TotalFlow { get; set; }
    }
}
