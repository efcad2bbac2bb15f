using System;
using Selbera.Comm.Core;
using Selbera.Comm.Devices;

namespace Selbera.Comm.Data.CDP
{
    /// <summary>
    /// A DPS100 external pressure module, spoken to in ConST through the transport it is given.
    /// </summary>
    public class DPS100 : ConSTBaseDevice
    {
        public DPS100(ICommClient commInstance)
            : base(commInstance)
        {
        }
    }
}
