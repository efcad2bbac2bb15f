/*
 * Provides the single TASK STOPALL command descriptor, whose converter ignores the reply and
 * returns true.
 */
using Selbera.Comm.Core;
using Selbera.Comm.Data;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Device.Definition.PCB;
using Selbera.Comm.Devices.PCB.Data;
using Selbera.Comm.Diagnostics;
using Selbera.Comm.Devices.Data;
using Selbera.Comm.Devices.Data.PCB;
using Selbera.Comm.Devices.Interface;
using Selbera.Resources;
using Selbera.Domain.Electricity;
using Selbera.Domain.Thermology;
using Selbera.Domain;

namespace Selbera.Comm.Devices
{
    public partial class PCBBase
    {
        /// <summary>
        /// 测试任务
        /// </summary>
        public class CommandTask : ICommands
        {
            /// <summary>
            /// 停止所有的测试
            /// </summary>
            public CommandDescriptor StopAllTasks {
                get
                {
                    // Takes no arguments, so the command text is fixed and no
                    // expectedParameterCount is given.
                    return new CommandDescriptor(
                        commandString: "TASK STOPALL",
                        outputConvert:(returnValue =>
                        {
                            return true;
                        }));
                }
            }

        }
    }
}
