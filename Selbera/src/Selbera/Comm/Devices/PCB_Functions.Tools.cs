/*
 * Provides the clock commands: resetting the RTC, reading and setting the date and time through
 * TOOLS DATE and TOOLS TIME, and reading the combined value through SYSTEM TIME. The device
 * exchanges dates and times as comma-separated parts. The readers rejoin those parts with "/" and
 * ":" and return strings, except Gettime, which returns a DateTime. The setters format a DateTime
 * argument with the invariant culture and replace its separators with commas.
 */
using Newtonsoft.Json;
using System;
using System.Resources;
using Selbera.Comm.Core;
using Selbera.Comm.Data;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Device.Definition.PCB;
using Selbera.Comm.Devices.Data;
using Selbera.Comm.Devices.Data.PCB;
using Selbera.Comm.Devices.Interface;
using Selbera.Comm.Devices.PCB.Data;
using Selbera.Comm.Diagnostics;
using Selbera.Domain;
using Selbera.Domain.Electricity;
using Selbera.Domain.Thermology;
using Selbera.IO.USB;
using Selbera.Linq;
using Selbera.Resources;

namespace Selbera.Comm.Devices
{
    public partial class PCBBase
    {
        #region Tools
        /// <summary>
        /// 工具组
        /// </summary>
        public class CommandTools : ICommands
        {
            /// <summary>
            /// 设置RTC的时间为现在时间
            /// </summary>
            public CommandDescriptor Resettime
            {
                get
                {
                    // The argument is appended to "TOOLS RESETTIME"; inputConvert formats its
                    // one-element result with Tools.DateTimeConvertString.
                    return new CommandDescriptor(
            commandString: "TOOLS RESETTIME " + Parameters[0],
            outputConvert: (returnValue =>
            {
                return true;
            }),
                        expectedParameterCount: 1,
                        inputConvert: (time =>
                        {
                            var r = new string[1];
                            if (time[0].GetType().Name == String.Empty)
                            {

                                r[0] = Tools.DateTimeConvertString((String)time[0]);
                            }
                            else
                            {
                                r[0] = Tools.DateTimeConvertString(System.DateTime.Now);
                            }

                            return r;
                        }));
                }
            }

            /// <summary>
            /// 从仪表中查询时间
            /// </summary>
            public CommandDescriptor Gettime
            {
                get
                {
                    return new CommandDescriptor("TOOLS GETTIME?",
                        returnValue =>
                        {
                            // Expects the date in the first element and the time in the second.
                            // They are joined with a space and converted by Convert.ToDateTime
                            // using the current culture, which throws on text it cannot read. An
                            // empty first element returns null.
                            if (returnValue[0] != string.Empty)
                            {
                                string times = returnValue[0] + " " + returnValue[1];
                                DateTime time = Convert.ToDateTime(times);
                                return time;
                            }
                            else
                            {
                                return null;
                            }
                        });
                }
            }

            /// <summary>
            ///  获取日期(YYYMMDD)
            /// </summary>
            public CommandDescriptor GetDataTime
            {
                get
                {
                    return new CommandDescriptor("TOOLS DATE?",
                        returnValue =>
                        {
                            // The commas of the first element become slashes, and the string is
                            // returned without conversion to DateTime.
                            return returnValue[0].Replace(",", "/");
                        });
                }
            }

            /// <summary>
            ///  设置日期(YYYMMDD)
            /// </summary>
            public CommandDescriptor SetDataTime
            {
                get
                {
                    return new CommandDescriptor(
                        commandString: "TOOLS DATE " + Parameters[0],
                        outputConvert: (returnValue =>
                        {
                            return true;
                        }),
                        expectedParameterCount: 1,
                        inputConvert: (time =>
                        {
                            var r = new string[1];
                            DateTime start;
                            // A DateTime argument is used as given; any other type falls back to
                            // the current local time.
                            if (time[0].GetType().Name == "DateTime")
                            {
                                start = (DateTime)(time[0]);
                            }
                            else
                            {
                                start = System.DateTime.Now;
                            }
                            // The invariant short date pattern "d" is MM/dd/yyyy, so once the
                            // slashes become commas the device receives month,day,year with
                            // two-digit month and day.
                            r[0] = start.ToString("d", System.Globalization.DateTimeFormatInfo.InvariantInfo).ToString().Replace("/", ",");

                            return r;
                        }));
                }
            }

            /// <summary>
            ///  从仪指中读取时间(HH：MM)
            /// </summary>
            public CommandDescriptor GetTime
            {
                get
                {
                    return new CommandDescriptor("TOOLS TIME?",
                        returnValue =>
                        {
                            // An empty reply gives null. Otherwise the commas of the first element
                            // become colons, turning "14,05" into "14:05".
                            if (returnValue.Length == 0)
                            {
                                return null;
                            }

                            return returnValue[0].Replace(",", ":");
                        });
                }
            }

            /// <summary>
            ///  设置时间(HH：MM)
            /// </summary>
            public CommandDescriptor SetTime
            {
                get
                {
                    return new CommandDescriptor(
                        commandString: "TOOLS TIME " + Parameters[0],
                        outputConvert: (returnValue =>
                        {
                            return true;
                        }),
                        expectedParameterCount: 1,
                        inputConvert: (time =>
                        {
                            var r = new string[1];
                            DateTime start;
                            if (time[0].GetType().Name == "DateTime")
                            {
                                start = (DateTime)(time[0]);
                            }
                            else
                            {
                                start = System.DateTime.Now;
                            }
                            // "HH:mm" is a 24-hour pattern, so 2:05 PM is sent as "14,05".
                            r[0] = start.ToString("HH:mm", System.Globalization.DateTimeFormatInfo.InvariantInfo).ToString().Replace(":", ",");

                            return r;

                        }));
                }
            }


            /// <summary>
            ///   从仪器中读取日期和时间(YYYMMDD HH:MM)
            /// </summary>
            public CommandDescriptor GetDataTimeAndTime
            {
                get
                {
                    return new CommandDescriptor("SYSTEM TIME?",
                        returnValue =>
                        {
                            // Needs two elements, date then time. The result is one string with
                            // slashes in the date and colons in the time.
                            if (returnValue.Length == 0)
                            {
                                return null;
                            }

                            string a = returnValue[0];
                            string b = returnValue[1];
                            a = a.Replace(",", "/");
                            b = b.Replace(",", ":");
                            a = a + " " + b;
                            return a;
                        });
                }
            }

            /// <summary>
            ///   设置日期和时间 (YYYMMDD HH:MM)
            /// </summary>
            public CommandDescriptor SetDataTimeAndTime
            {
                get
                {
                    return new CommandDescriptor("SYSTEM TIME",
                        returnValue =>
                        {
                            // The command takes no arguments. The converter splits the first
                            // element on commas and returns its first field, a space, and the
                            // second element with commas turned into colons.
                            string[] a = returnValue[0].Split(',');
                            string b = returnValue[1];
                            a[0] = a[0].Replace(",", "/");
                            b = b.Replace(",", ":");
                            a[0] = a[0] + " " + b;
                            return a[0];
                        });
                }
            }
        }
        #endregion
    }
}
