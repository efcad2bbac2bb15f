using System;

namespace Selbera.Comm.Devices.HPCTask
{
    // The HPC task-document types, written from their callers (003 HPCTask, 006); the sibling families keep
    // their own copies (APC2/PCB/ATC .Task.Types), whose values these follow.

    public enum DIPressureType
    {
        G,
        A,
        D,
        S
    }

    public enum InstrumentCategory
    {
        Unkown = 0,
        PressureDialGauge = 1,
        PressureDigitalGauge,
        PressureTransmitter,
        PressureSwitch,
        IPConverter,
        ValveOpening,
        Gauge = PressureDialGauge,
        DigitalGauge = PressureDigitalGauge,
        // the names 006's task refresh dialog (TaskRefreshConfig) lists them under
        Gauges = PressureDialGauge,
        DigitalGauges = PressureDigitalGauge,
        Transmitter = PressureTransmitter,
        Switches = PressureSwitch,
        IPConverters = IPConverter,
        ValveOpeningMeter = ValveOpening
    }

    public enum ProcessMode
    {
        NUpNDown = 0,
        NUp = 1,
        NUpN1Down = 2
    }

    public enum SwitchType
    {
        NC, NO, Unknown
    }

    public enum ReadoutFormatType
    {
        Value = 0,
        Scale
    }

    public enum DIUnitType
    {
        Undefined = 0,
        Pressure = 1,
        Temperature = 2,
        Current = 11,
        Voltage = 12,
        Resistance = 13,
        Textual = 100,
    }

    public enum IOType
    {
        None = 0,
        Electrical = 10,
        Temperature = 20
    }
}
