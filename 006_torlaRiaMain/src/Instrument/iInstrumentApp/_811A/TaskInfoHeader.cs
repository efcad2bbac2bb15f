using System.Collections.Generic;
using Selbera.Comm.Devices.APC2.Task.Serialization.Instruments;
using Selbera.Comm.Devices.APC2.Task.Serialization.Base;
using Selbera.Comm.Devices.APC2.Task.Types;

namespace torlaRia.Main.Instrument.iInstrumentApp._811A
{
    /// <summary>
    /// Groups one instrument with the results recorded for it.
    /// </summary>
    public class TaskInfoHeader
    {
        public TaskInfoHeader()
        { }
        public DIInstrument Instrument { get; set; }
        public List<ResultInfo> ResultInfos { get; set; }

        /// <summary>
        /// The category under APC2's own name, which picks the console's templates and texts:
        /// InstrumentCategory also names the same values for other families (DPC2's DialGauge is 1,
        /// its PressureSensor 6), and Enum.ToString may give any name of a value.
        /// </summary>
        public static string CategoryName(InstrumentCategory category)
        {
            string[] names = { nameof(InstrumentCategory.Unkown), nameof(InstrumentCategory.PressureDialGauge),
                nameof(InstrumentCategory.PressureDigitalGauge), nameof(InstrumentCategory.PressureTransmitter),
                nameof(InstrumentCategory.PressureSwitch), nameof(InstrumentCategory.IPConverter),
                nameof(InstrumentCategory.ValveOpeningMeter), nameof(InstrumentCategory.ElectricContactPressureGauge),
                nameof(InstrumentCategory.IIConverter), nameof(InstrumentCategory.PressureTransducer) };
            int index = (int)category;
            return index >= 0 && index < names.Length ? names[index] : category.ToString();
        }
    }
}
