namespace torlaRia.Main.Instrument.iPGCLogging
{
    /// <summary>
    /// What the second reading of a PGC logging record holds, told from its text.
    /// </summary>
    public enum SecondaryVarType
    {
        LimitSwitch,
        mA,
        Volts,
        Leakage,
        Temperature,
    }
}
