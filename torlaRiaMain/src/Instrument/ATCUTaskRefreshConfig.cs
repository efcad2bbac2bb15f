namespace torlaRia.Main.Instrument
{
    /// <summary>
    /// The refresh filter of the RTC and UTC consoles: their devices (ATCUBase) are the PCB family's, and so are
    /// their results and search conditions.
    /// </summary>
    public class ATCUTaskRefreshConfig : PCBTaskRefreshConfig
    {
    }
}
