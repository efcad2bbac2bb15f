// The DDT (006 iDPC2, USB PID 0x011A): a DPC2Base whose data manager holds data logger files and snapshots.
using Selbera.Comm.Core;

namespace Selbera.Comm.Devices
{
    public class DDTDevice : DPC2Base
    {
        public DDTDevice(ushort vid, ushort pid, string location)
            : base(vid, pid, location)
        {
        }

        public DDTDevice(ICommClient commInstance)
            : base(commInstance)
        {
        }
    }
}
