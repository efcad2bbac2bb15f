/*
 * Describes the SYSSETGET settings commands (power-on behavior, auto shutdown, screensaver switch
 * and time, LCD backlight time, measure period, key lock and the test task list), plus the
 * neural-network input query and the MIO MEA measurement and contact queries. Get descriptors
 * convert the first reply element themselves. Set descriptors build the command text from
 * Parameters[0] when the property is read, ignore the reply and return true. Most Set descriptors
 * also carry an inputConvert lambda that renders the first argument as one string. That string and
 * the value in the command text are computed separately and need not match, for example "True"
 * against 1.
 */
using Newtonsoft.Json;
using System;
using System.Linq;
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
        #region SysSetGet
        /// <summary>
        /// 设备功能（读写）
        /// </summary>
        public class CommandSysSetGet : ICommands
        {
            /// <summary>
            /// 获取仪表电源开关状态：接通电源时自动开机/接通电源时需要开机。（可读写）
            /// </summary>
            public CommandDescriptor GetOpenStatus
            {
                get
                {
                    return new CommandDescriptor("SYSSETGET OPENSTATUS?",
                        returnValue =>
                        {
                            // Only the exact text "1" means true; "0", an empty string or anything
                            // else reads as false.
                            return (returnValue[0] == "1") ? true : false;
                        });
                }
            }
            /// <summary>
            /// 设置仪表电源开关状态：接通电源时自动开机/接通电源时需要开机
            /// </summary>
            public CommandDescriptor SetOpenStatus
            {
                get
                {
                    // The cast (bool)Parameters[0] unboxes the argument, so it must be a bool.
                    // true is sent as 1 and false as 0.
                    return new CommandDescriptor(
                        commandString: "SYSSETGET OPENSTATUS " + ((bool)Parameters[0] ? 1 : 0),
            outputConvert:
                        returnValue =>
                        {
                            return true;
                        },
                        expectedParameterCount: 1,
                        inputConvert: (time =>
                        {
                            var r = new string[1];
                            // For a Boolean argument the converter yields bool.ToString(), that is
                            // "True" or "False", not the 1/0 used in the command text. Other types
                            // give an empty string.
                            if (time[0].GetType().Name == "Boolean")
                            {
                                r[0] = (time[0] as bool?).ToString();
                            }
                            else
                            {
                                r[0] = String.Empty;
                            }
                            return r;
                        }));
                }
            }

            /// <summary>
            /// 获取自动关机使能状态
            /// </summary>
            public CommandDescriptor GetAutoShutdownEnableState
            {
                get
                {
                    return new CommandDescriptor("SYSSETGET AUTOSHUTDOWN?",
                        returnValue =>
                        {
                            // Reads the reply the same way as GetOpenStatus.
                            return (returnValue[0] == "1") ? true : false;
                        });
                }
            }
            /// <summary>
            /// 设置自动关机使能状态
            /// </summary>
            public CommandDescriptor SetAutoShutdownEnableState
            {
                get
                {
                    // Uses the same 1/0 encoding and Boolean inputConvert as SetOpenStatus.
                    return new CommandDescriptor(
                        commandString: "SYSSETGET AUTOSHUTDOWN " + ((bool)Parameters[0] ? 1 : 0),
                        outputConvert:
                        returnValue =>
                        {
                            return true;
                        },
                        expectedParameterCount: 1,
                        inputConvert: (time =>
                        {
                            var r = new string[1];
                            if (time[0].GetType().Name == "Boolean")
                            {
                                r[0] = (time[0] as bool?).ToString();
                            }
                            else
                            {
                                r[0] = String.Empty;
                            }
                            return r;
                        }));
                }
            }

            /// <summary>
            /// 获取screensaver
            /// </summary>
            public CommandDescriptor GetScreensaver
            {
                get
                {
                    return new CommandDescriptor("SYSSETGET SCREENSAVER?",
                        returnValue =>
                        {
                            // Any nonzero integer counts as enabled, unlike the "1"-only checks
                            // above. Convert.ToInt32 throws on non-numeric text.
                            if (Convert.ToInt32(returnValue[0]) == 0)
                            {
                                return false;
                            }
                            return true;
                        });
                }
            }
            /// <summary>
            /// 设置screensaver
            /// </summary>
            public CommandDescriptor SetScreensaver
            {
                get
                {
                    // Uses the same encoding as SetOpenStatus.
                    return new CommandDescriptor(
                       commandString: "SYSSETGET SCREENSAVER " + ((bool)Parameters[0] ? 1 : 0),
                       outputConvert:
                       returnValue =>
                       {
                           return true;
                       },
                       expectedParameterCount: 1,
                       inputConvert: (time =>
                       {
                           var r = new string[1];
                           if (time[0].GetType().Name == "Boolean")
                           {
                               r[0] = (time[0] as bool?).ToString();
                           }
                           else
                           {
                               r[0] = String.Empty;
                           }
                           return r;
                       }));
                }
            }
            /// <summary>
            /// 获取屏幕保护时间（4）
            /// </summary>
            public CommandDescriptor GetScreenSaverTime
            {
                get
                {
                    return new CommandDescriptor("SYSSETGET SCREENSAVERTIME?",
                        returnValue =>
                        {
                            ScreenSaverTime result;
                            // Returns the boxed ScreenSaverTime on success, or null otherwise.
                            // Enum.TryParse also accepts numeric text, even one without a named
                            // member.
                            if (Enum.TryParse(returnValue[0], out result))
                            {
                                return result;
                            }
                            return null;
                        });
                }
            }
            /// <summary>
            /// 设置屏保时间
            /// </summary>
            public CommandDescriptor SetScreenSaverTime
            {
                get
                {
                    // The command text carries Convert.ToInt32 of the argument unchanged, while
                    // inputConvert multiplies an Int32 argument by 5, so 3 becomes "15". Any other
                    // argument type gives an empty string.
                    return new CommandDescriptor(
                       commandString: "SYSSETGET SCREENSAVERTIME " + Convert.ToInt32(Parameters[0]),
                       outputConvert:
                       returnValue =>
                       {
                           return true;
                       },
                       expectedParameterCount: 1,
                       inputConvert: (time =>
                       {
                           var r = new string[1];

                           if (time[0].GetType().Name == "Int32")
                           {
                               r[0] = ((((int?)(time[0])) * 5).ToString());
                           }
                           else
                           {
                               r[0] = String.Empty;
                           }
                           return r;
                       }));
                }
            }

            /// <summary>
            /// 获取LCD背光时间
            /// </summary>
            public CommandDescriptor GetScreensaverTime
            {
                get
                {
                    // Shares its name with GetScreenSaverTime apart from letter case, yet queries
                    // LCDBACKLIGHT. The reply is returned as a boxed integer, or null when it does
                    // not parse.
                    return new CommandDescriptor("SYSSETGET LCDBACKLIGHT?",
                        returnValue =>
                        {
                            int result;
                            if (int.TryParse(returnValue[0], out result))
                            {
                                return result;
                            }
                            return null;
                        });
                }
            }

            /// <summary>
            /// 设置LCD背光时间
            /// </summary>
            public CommandDescriptor SetScreensaverTime
            {
                get
                {
                    // Sends the argument as given. inputConvert accepts a boxed int through the
                    // "is int?" test and renders it with Convert.ToString.
                    return new CommandDescriptor(
                        commandString: "SYSSETGET LCDBACKLIGHT " + Parameters[0],
                        outputConvert: returnValue =>
                        {
                            return true;
                        },
                        expectedParameterCount: 1,
                        inputConvert: (time =>
                         {
                             var r = new string[1];

                             if (time[0] is int?)
                             {
                                 r[0] = Convert.ToString((int)time[0]);
                             }
                             else
                             {
                                 r[0] = String.Empty;
                             }
                             return r;
                         }));
                }
            }

            /// <summary>
            /// 获取测量period
            /// </summary>
            public CommandDescriptor GetMeasurePeriod
            {
                get
                {
                    // Returns an integer, or null when the reply does not parse, as for the
                    // backlight time.
                    return new CommandDescriptor("SYSSETGET PERIOD?",
                        returnValue =>
                        {
                            int result;
                            if (int.TryParse(returnValue[0], out result))
                            {
                                return result;
                            }
                            return null;
                        });
                }
            }

            /// <summary>
            /// 设置测量period
            /// </summary>
            public CommandDescriptor SetMeasurePeriod
            {
                get
                {
                    // Follows the same pattern as SetScreensaverTime: the argument goes into the
                    // text unchanged and inputConvert renders a boxed int.
                    return new CommandDescriptor(
                        commandString: "SYSSETGET PERIOD " + (Parameters[0]),
                        outputConvert: returnValue =>
                        {
                            return true;
                        },
                        expectedParameterCount: 1,
                        inputConvert: (time =>
                        {
                            var r = new string[1];

                            if (time[0] is int?)
                            {
                                r[0] = Convert.ToString((int)time[0]);
                            }
                            else
                            {
                                r[0] = String.Empty;
                            }
                            return r;
                        }));
                }
            }
            /// <summary>
            /// 获取键盘锁开关置
            /// </summary>
            public CommandDescriptor GetKey
            {
                get
                {
                    return new CommandDescriptor("SYSSETGET KEYLOCK?",
                        returnValue =>
                        {

                            // Only "1" reads as locked. "0" and any unexpected text both give
                            // false, so an unreadable reply looks the same as an unlocked
                            // keyboard.
                            if (returnValue[0].Equals("0"))
                            {
                                return false;
                            }
                            else if (returnValue[0].Equals("1"))
                            {
                                return true;
                            }
                            else
                            {
                                return false;
                            }

                        });
                }
            }

            /// <summary>
            /// 设置键盘锁开关置
            /// </summary>
            public CommandDescriptor SetKey
            {
                get
                {
                    // Sends 1 or 0 in the command text. inputConvert uses the is bool? test and
                    // yields "True" or "False".
                    return new CommandDescriptor(
                        commandString: "SYSSETGET KEYLOCK " + ((bool)Parameters[0] ? 1 : 0),
                        outputConvert: returnValue =>
                        {
                            return true;
                        },
                        expectedParameterCount: 1,
                        inputConvert: (time =>
                        {
                            var r = new string[1];

                            if (time[0] is bool?)
                            {
                                r[0] = (time[0] as bool?).ToString();
                            }
                            else
                            {
                                r[0] = String.Empty;
                            }
                            return r;
                        }));
                }
            }

            /// <summary>
            /// 获取测试任务
            /// </summary>
            public CommandDescriptor GetTestTask
            {
                get
                {
                    return new CommandDescriptor("SYSSETGET TEST?",
                        returnValue =>
                        {
                            string[] strTest = null;
                            // An empty first element returns an empty array rather than null, so
                            // the result can be enumerated directly.
                            if (returnValue[0] != string.Empty)
                            {
                                strTest = returnValue[0].Split(',');
                                return strTest;
                            }
                            else
                            {
                                return new string[0];
                            }
                        });
                }
            }

            /// <summary>
            /// 设置测试任务
            /// </summary>
            public CommandDescriptor SetTestTask
            {
                get
                {
                    // Parameters[0] must be a string array, and its items are joined with commas.
                    // An empty array sends "SYSSETGET TEST " with nothing after the space.
                    return new CommandDescriptor(
                        commandString: "SYSSETGET TEST " + string.Join(",", (string[])Parameters[0]),
                        outputConvert: returnValue =>
                        {
                            return true;
                        },
                        expectedParameterCount: 1);
                }
            }


            /// <summary>
            /// 读神经网络
            /// </summary>
            public CommandDescriptor GetNeuralNetworks
            {
                get
                {
                    return new CommandDescriptor(
                        commandString: "COMPENSATION INPUT?",
                        outputConvert: returnValue =>
                        {
                            // int.Parse throws on a non-numeric reply instead of returning null.
                            return int.Parse(returnValue[0]);
                        });
                }
            }
            /// <summary>
            /// 炉筒温度最小值 
            /// </summary>

            public CommandDescriptor GetFurnaceTubeMinTemperature
            {
                get
                {
                    // MEA1 to MEA5 return the raw first field as text, or null when there is no
                    // reply; no number conversion is done here.
                    return new CommandDescriptor("MIO MEA1?",
                        returnValue =>
                        {
                            if (returnValue.Length > 0)
                            {
                                return returnValue[0];
                            }

                            return null;
                        });
                }
            }
            /// <summary>
            /// 炉筒温度最大值 
            /// </summary>
            public CommandDescriptor GetFurnaceTubeMaxTemperature
            {
                get
                {
                    return new CommandDescriptor("MIO MEA2?",
                        returnValue =>
                        {
                            if (returnValue.Length > 0)
                            {
                                return returnValue[0];
                            }

                            return null;
                        });
                }
            }
            /// <summary>
            /// 线极值偏差
            /// </summary>
            public CommandDescriptor GetMaximumDeviationValue
            {
                get
                {
                    return new CommandDescriptor("MIO MEA3?",
                        returnValue =>
                        {
                            if (returnValue.Length > 0)
                            {
                                return returnValue[0];
                            }

                            return null;
                        });
                }
            }
            /// <summary>
            /// 炉筒梯度极值差
            /// </summary>
            public CommandDescriptor GetFurnaceTubeGradientExtremeValueDifference
            {
                get
                {
                    return new CommandDescriptor("MIO MEA4?",
                        returnValue =>
                        {
                            if (returnValue.Length > 0)
                            {
                                return returnValue[0];
                            }

                            return null;
                        });
                }
            }
            /// <summary>
            /// 炉筒偏差
            /// </summary>
            public CommandDescriptor GetMaximumDeviationValue1
            {
                get
                {
                    return new CommandDescriptor("MIO MEA5?",
                        returnValue =>
                        {
                            if (returnValue.Length > 0)
                            {
                                return returnValue[0];
                            }

                            return null;
                        });
                }
            }
            /// <summary>
            /// Close开关量
            /// 设备方为MIO MEA6？
            /// </summary>
            public CommandDescriptor GetCloseContactTrigger
            {
                get
                {
                    return new CommandDescriptor("MIO MEA8?",
                        returnValue =>
                        {
                            // Integer 1 maps to Close and every other integer to Open, and
                            // int.Parse throws on non-numeric text. TryParseCloseContactState uses
                            // the same mapping but reports Unknown instead of throwing.
                            if (int.Parse(returnValue[0]) == 1)
                            {
                                return OpenCloseState.Close;
                            }
                            else
                            {
                                return OpenCloseState.Open;
                            }
                        });
                }
            }

            /// <summary>
            /// SpeakerOne开关量
            /// 设备方为MIO MEA7？
            /// </summary>
            public CommandDescriptor GetSpeakerContactTrigger
            {
                get
                {
                    // Same mapping as GetCloseContactTrigger, applied to the MEA9 reply.
                    return new CommandDescriptor("MIO MEA9?",
                        returnValue =>
                        {
                            if (int.Parse(returnValue[0]) == 1)
                            {
                                return OpenCloseState.Close;
                            }
                            else
                            {
                                return OpenCloseState.Open;
                            }
                        });
                }
            }
        }
        #endregion
    }
}
