namespace torlaRia.Main.Instrument
{
    /// <summary>
    /// Pressure reference of an APC task: gauge, absolute or differential.
    /// </summary>
    public enum PressureForm
    {
        Gauge = 0,
        Absolute = 1,
        Differential = 2,
    }
}
