using System;
using Selbera.Comm.Core;
using Selbera.Comm.Devices;

namespace Selbera.Comm.Data.CDP
{
    /// <summary>
    /// A CDP pressure module (the HPC's internal module and CDP/PMK external modules), spoken to in ConST
    /// through the transport it is given.
    /// </summary>
    public class CDPBase : ConSTBaseDevice
    {
        public CDPBase(ICommClient commInstance)
            : base(commInstance)
        {
        }
    }
}
