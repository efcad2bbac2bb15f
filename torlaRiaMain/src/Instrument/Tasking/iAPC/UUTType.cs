namespace torlaRia.Main.Instrument.Tasking.iAPC
{
    /// <summary>
    /// Task type of an APC's text task files (the number sent in OTASKCOUNT/OTASKFILE/ODELTASK).
    /// </summary>
    public enum UUTType
    {
        Gauges = 1,
        DigitalGauges = 2,
        Transmitters = 3,
        Switches = 4,
        IPConverters = 5,
    }

    /// <summary>
    /// BP task type as the console groups them; the numbers are those of the device's BPTaskType (1-6).
    /// </summary>
    public enum BPTType
    {
        Digital = 1,
        Mercury = 2,
        Aneroid = 3,
        Altimeter = 4,
        Transmitters = 5,
        Switch = 6,
    }

    /// <summary>
    /// HART use of a transmitter task: none, or a HART transmitter read digitally.
    /// </summary>
    public enum HART
    {
        None = 0,
        Digital = 1,
    }
}
