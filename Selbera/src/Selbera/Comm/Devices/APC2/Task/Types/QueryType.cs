namespace Selbera.Comm.Devices.APC2.Task.Types
{
    /// <summary>
    /// The keys of an APC2 task or result query's conditions (APC2Base.GetQueryResultHeader): TotalCount carries the
    /// number of results the caller pages through.
    /// </summary>
    public enum QueryType
    {
        TotalCount = 4
    }
}
