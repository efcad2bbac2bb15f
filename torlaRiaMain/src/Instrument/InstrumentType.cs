namespace torlaRia.Main.Instrument
{
    /// <summary>
    /// Kind of the instrument under test in a DPC task: the high nibble is the main type and the
    /// low nibble the sub type, as rows and columns of AsCalCategoryText.Categories
    /// (0 RTD, 1 TC, 2 flow, 3 loop, 4 pressure).
    /// </summary>
    public enum InstrumentType : byte
    {
        FlowTotalizer = 0x22,
        FlowVortexmeter = 0x23,
        LoopIndicator = 0x30,
        LoopSignal = 0x31,
        PSwitch = 0x43,
    }
}
