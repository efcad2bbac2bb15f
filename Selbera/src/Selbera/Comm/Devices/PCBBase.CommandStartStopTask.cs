/*
 * Wraps the STARTSTOP task commands: starting the task with a temperature type, and reading the
 * task status, the test state and the chip temperature. Starting ignores the reply and returns
 * true. The two status queries hand back the first reply field unchanged, and the temperature
 * query converts it to a Celsius Temperature.
 */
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
        /// （--- WD不支持)芯片使用温度因子的未知漂移参数的本任务
        /// </summary> 
        public class CommandStartStopTask : ICommands
        {
            /// <summary>
            /// 开启测试(--- WD不支持)
            /// </summary>
            public CommandDescriptor StartTask
            {
                get
                {
                    // Parameters[0] is cast with as to a nullable TemperatureType, so an argument
                    // of any other type reaches Tools.EnumToString as null. The resulting text
                    // follows "TASK START STARTSTOP".
                    return new CommandDescriptor(
                        commandString: "TASK START STARTSTOP " + Tools.EnumToString(Parameters[0] as TemperatureType?),
                        outputConvert: (returnValue =>
                        {
                            return true;
                        }));
                }
            }

            /// <summary>
            /// 获取任务状态
            /// </summary>
            public CommandDescriptor GetTaskState
            {
                get
                {
                    return new CommandDescriptor(
                        commandString: "TASK STATUS STARTSTOP?",
                        outputConvert: (returnValue =>
                        {
                            // Both status queries return the raw first field, or null when the
                            // reply is empty; the text is not interpreted here.
                            if (returnValue.Length > 0)
                            {
                                return returnValue[0];
                            }

                            return null;
                        }));
                }
            }

            /// <summary>
            /// 获取task当前测试状态（只读）
            /// </summary>
            public CommandDescriptor GetState
            {
                get
                {
                    return new CommandDescriptor(
                        commandString: "TESTSTATE? STARTSTOP",
                        outputConvert: (returnValue =>
                        {
                            if (returnValue.Length > 0)
                            {
                                return returnValue[0];
                            }

                            return null;
                        }));
                }
            }

            /// <summary>
            /// 获取芯片温度
            /// </summary>
            public CommandDescriptor GetChipTemperature
            {
                get
                {
                    return new CommandDescriptor(
                        commandString: "STARTSTOP DATA?",
                        outputConvert: (returnValue =>
                        {
                            // An empty reply array and an empty first field both fall through to
                            // null before any number parsing.
                            if (returnValue.Length > 0 && returnValue[0].Length > 0)
                            {
                                double chipTemperature;
                                if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(returnValue[0], out chipTemperature))
                                {
                                    // The value is labeled Celsius in every case; no unit field is
                                    // read from the reply.
                                    return new Temperature(chipTemperature, TemperatureUnit.C);
                                }
                            }

                            // null also covers a first field that iAnalyzer.ICStringToDouble
                            // cannot parse.
                            return null;
                        }));
                }
            }
        }
    }
}
