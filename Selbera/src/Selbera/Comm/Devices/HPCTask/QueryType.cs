namespace Selbera.Comm.Devices.HPCTask
{
    /// <summary>
    /// What the task refresh dialog (006 TaskRefreshConfig) queries by: the instruments' conditions.
    /// </summary>
    public enum QueryType
    {
        Instrument
    }
}
