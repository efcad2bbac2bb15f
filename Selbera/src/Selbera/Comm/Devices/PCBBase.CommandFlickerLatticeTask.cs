using Selbera.Linq;
using Selbera.Comm.Core;
using Selbera.Comm.Data;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Device.Definition.PCB;
using Selbera.Comm.Devices.PCB.Data;
using Selbera.Comm.Diagnostics;
using Selbera.Comm.Devices.Data;
using Selbera.Comm.Devices.Data.PCB;
using Selbera.Comm.Devices.Interface;
using Selbera.Domain;
using Selbera.Domain.Electricity;
using Selbera.Domain.Thermology;
using Selbera.Resources;
using Newtonsoft.Json;
using System.Resources;
using Selbera.IO.USB;

namespace Selbera.Comm.Devices
{
    public partial class PCBBase
    {
        /// <summary>
        /// --- 不支持； 炉筒内温度波动的本任务
        /// </summary>
        public class CommandFlickerLatticeTask : ICommands
        {
        }
    }
}
