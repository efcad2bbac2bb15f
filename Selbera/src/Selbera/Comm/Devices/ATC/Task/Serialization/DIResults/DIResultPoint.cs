using ProtoBuf;

namespace Selbera.Comm.Devices.ATC.Task.Serialization.DIResults
{
    /// <summary>
    /// A result point: the subtype of DIPoint that DIPoint includes under tag 500.
    /// </summary>
    [ProtoContract]
    public class DIResultPoint : DIPoint
    {
    }
}
