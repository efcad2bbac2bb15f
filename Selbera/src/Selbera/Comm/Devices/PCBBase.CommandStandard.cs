/*
 * Defines the descriptors for the identity and range queries: serial number and device type (each
 * readable and writable), firmware and hardware version strings, the *IDN? identification and the
 * temperature range. Read commands take the first reply field and fall back to an empty string or
 * null when there is none. The write commands insert Parameters[0] into the text when the property
 * is read. They also supply an inputConvert lambda that reduces the first argument to one string.
 */
using System;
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
    /// <summary>
    /// 电炉的命令部分
    /// </summary>
    public partial class PCBBase
    {
        #region Standard
        /// <summary>
        /// 识别码      (只读)
        /// 固件版本号  (只读)
        /// 硬件版本号  (只读)
        /// 序列号      (读写)
        /// 最大、最小温度值
        /// </summary>
        public class CommandStandard : ICommands
        {
            #region ISerialNumberModifiable members
            /// <summary>
            /// 获取仪表的序列号（可读写）
            /// </summary>
            public CommandDescriptor GetSerialNumber
            {
                get
                {
                    return new CommandDescriptor("SERIAL?",
                        returnValue =>
                        {
                            // Only the first reply field is used; any further fields are ignored.
                            if (returnValue.Length > 0)
                            {
                                return returnValue[0];
                            }

                            // An empty reply yields string.Empty rather than null.
                            return string.Empty;
                        });
                }
            }

            /// <summary>
            /// 设置仪表的序列号（可读写）
            /// </summary>
            public CommandDescriptor SetSerailNumber
            {
                get
                {
                    return new CommandDescriptor(
                        commandString: "SERIAL " + Parameters[0],
            outputConvert: (returnValue =>
                        {
                            if (returnValue.Length > 0)
                            {
                                // The reply is read as an Int32. An empty first field and no reply
                                // at all both give 0, and a non-numeric field makes
                                // Convert.ToInt32 throw.
                                return string.IsNullOrEmpty(returnValue[0]) ? 0 : System.Convert.ToInt32(returnValue[0]);
                            }
                            else
                            {
                                return 0;
                            }
                        }),
                        expectedParameterCount: 1,
                        inputConvert: (time =>
                        {
                            var r = new string[1];

                            // A string argument passes through unchanged. Any other type is
                            // replaced by DateTime.Now rendered in the current culture's default
                            // format.
                            if (time[0].GetType().Name == "String")
                            {
                                r[0] = (time[0] as string);
                            }
                            else
                            {
                                r[0] = System.DateTime.Now.ToString();
                            }

                            return r;
                        }));
                }
            }
            #endregion

            #region IDevTypeModifiable members
            /// <summary>
            /// 获取设备类型（可读写）
            /// </summary>
            public CommandDescriptor GetDevType
            {
                get
                {
                    return new CommandDescriptor("DEVTYPE?",
                        ((returnValue) =>
                        {
                            // Single quotes are removed from the first field, so a quoted reply
                            // such as 'ABC' becomes ABC. No reply gives an empty string.
                            return (returnValue.Length > 0) ? returnValue[0].Replace("'", "") : string.Empty;
                        }));
                }
            }

            /// <summary>
            /// 设置设备类型（可读写）
            /// </summary>
            public CommandDescriptor SetDevType
            {
                get
                {
                    return new CommandDescriptor(
                        commandString: "DEVTYPE " + Parameters[0],
            outputConvert: (returnValue =>
                        {
                            if (returnValue.Length > 0)
                            {
                                // Returns the first reply field as text, or null when the device
                                // sends nothing.
                                return returnValue[0];
                            }
                            else
                            {
                                return null;
                            }
                        }),
                        expectedParameterCount: 1,
                        inputConvert: (time =>
                        {
                            var r = new string[1];
                            // With no argument or a null one, r[0] stays null while the array
                            // still has one element.
                            if (time.Length > 0 && null != (time[0]))
                            {
                                if (time[0].GetType().Name == "String")
                                {
                                    r[0] = (String)time[0];
                                }
                                else
                                {
                                    r[0] = System.DateTime.Now.ToString();
                                }
                            }
                            return r;
                        }));
                }
            }
            #endregion

            #region IVersionStringReadable members

            /// <summary>
            /// 获得固件版本号
            /// </summary>

            public CommandDescriptor GetFirmwareVersionString
            {
                get
                {
                    // The firmware, hardware and identity queries share one converter shape: the
                    // first field, or an empty string when the reply is empty.
                    return new CommandDescriptor("FWVER?",
                        returnValue =>
                        {
                            return (returnValue.Length > 0) ? returnValue[0] : string.Empty;
                        });
                }
            }

            /// <summary>
            /// 获得硬件版本号
            /// </summary>

            public CommandDescriptor GetHardwareVersionString
            {
                get
                {

                    return new CommandDescriptor("HWVER?",
                        returnValue =>
                        {

                            return (returnValue.Length > 0) ? returnValue[0] : string.Empty;
                        });
                }
            }

            /// <summary>
            /// 获得仪表的识别码
            /// </summary>
            public CommandDescriptor GetDeviceModel
            {
                get
                {
                    return new CommandDescriptor("*IDN?",
                        returnValue =>
                        {
                            return (returnValue.Length > 0) ? returnValue[0] : string.Empty;
                        });
                }
            }

            /// <summary>
            /// 获得电炉的测温范围
            /// </summary>
            public CommandDescriptor GetTemperatureRange
            {
                get
                {
                    // Reads "lower,upper,unit" from the first reply element; at least three fields
                    // are required.
                    return new CommandDescriptor("TRANGE?",
                        returnValue =>
                        {
                            string[] a = returnValue[0].Split(',');
                            TemperatureRange result = new TemperatureRange();
                            if (a.Length > 2)
                            {
                                result.LowerValue = Convert.ToDouble(a[0]);
                                result.UpperValue = Convert.ToDouble(a[1]);
                                result.Unit = Domain.Unit.Parse(a[2]);
                                return result;
                            }
                            else
                            {
                                // Fewer than three fields returns null, not an empty range.
                                return null;
                            }
                        });
                }
            }
            #endregion
        }
        #endregion


    }
}
