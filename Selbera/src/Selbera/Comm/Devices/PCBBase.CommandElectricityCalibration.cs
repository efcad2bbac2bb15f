/*
 * Builds the command descriptors for the two-point electricity calibration commands of the
 * "CAL2PT" family: clearing and adding standard points, forcing a calibration, reading and writing
 * a status flag, and reading or writing the manufacturer and result data sets. Each property
 * getter creates a new CommandDescriptor on every read. It pairs the command text with a lambda
 * that turns the reply array into a typed value. Commands that take arguments concatenate
 * Parameters into the text inside the getter, so the arguments have to be in place before the
 * property is read. The two reading converters follow the same field layouts that ReplyParsers
 * decodes in TryParseManufacturerCalibrationData and TryParseElectricityCalibrationData, but they
 * report failure by returning null instead of false.
 */
using System;
using System.Collections.Generic;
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
        /// Declares no fields, so every value it produces comes only from Parameters and the device
        /// reply handed to each converter.
        /// </summary>
        public class CommandElectricityCalibration : ICommands
        {
            /// <summary>
            /// 清除所有的标准温度点
            /// </summary>
            public CommandDescriptor ClearStandardTemperatures
            {
                get
                {
                    // The converter returns true whatever the device answers, so the result
                    // carries no information from the reply.
                    return new CommandDescriptor(
                        commandString: "CAL2PT RESET",
                        outputConvert: (returnValue =>
                        {
                            return true;
                        }));
                }
            }

            /// <summary>
            /// 添加标准温度点
            /// </summary>
            public CommandDescriptor AddStandardTemperature
            {
                get
                {
                    return new CommandDescriptor(
                        commandString: "CAL2PT ADDPOINT " + Parameters[0] + " " + Selbera.Comm.Data.Common.iAnalyzer.ICDoubleToString(Convert.ToDouble(Parameters[1])),
                        outputConvert: (returnValue =>
                        {
                            if (returnValue.Length > 0)
                            {
                                // The first reply field is read as an integer. int.Parse throws on
                                // a non-numeric field rather than falling back.
                                return int.Parse(returnValue[0]);
                            }

                            // int.MinValue marks an empty reply, so it can be told apart from a
                            // parsed value such as zero.
                            return int.MinValue;
                        }),
                        expectedParameterCount: 2);
                }
            }

            /// <summary>
            /// 获取标准温度点     
            /// </summary>
            public CommandDescriptor GetStandardTemperature
            {
                get
                {
                    // Reads the manufacturer calibration record, which arrives as one
                    // comma-separated line. Field 0 is an integer unit code and field 1 the point
                    // count N. The next N fields are the standard points, the N after that their
                    // values, and the last three fields are year, month and day.
                    return new CommandDescriptor(
                        commandString: "CAL2PT MANUF?",
                        outputConvert:
                        (returnValue =>
                        {
                            string[] source = returnValue[0].Split(',');
                            Selbera.Comm.Devices.PCB.Data.ManufacturerElectricityCalibrationData result = new Selbera.Comm.Devices.PCB.Data.ManufacturerElectricityCalibrationData();
                            if (source.Length > 0)
                            {
                                int intTemp;
                                bool parseSuccess = true;
                                // A failed field clears parseSuccess but parsing goes on, so later
                                // fields are still read. Only the check at the end decides whether
                                // the record is returned.
                                if (int.TryParse(source[0], out intTemp))
                                {
                                    result.NowProjectUnit = Unit.Parse(intTemp);
                                }
                                else
                                {
                                    parseSuccess = false;
                                }
                                if (int.TryParse(source[1], out intTemp))
                                {
                                    result.CalibrationCount = intTemp;
                                }
                                else
                                {
                                    parseSuccess = false;
                                }
                                double doubleTemp;
                                List<StandardCalibration> StandardCalibrations = new List<StandardCalibration>();
                                // With N = 3, i runs 2, 3, 4, and point i pairs with field i + N,
                                // so fields 2/5, 3/6 and 4/7 form the three pairs. A failed parse
                                // leaves that member at its default, but the pair is still added
                                // on every pass.
                                for (int i = 2; i < result.CalibrationCount + 2; i++)
                                {
                                    StandardCalibration sc = new StandardCalibration();
                                    if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(source[i], out doubleTemp))
                                    {
                                        sc.point = doubleTemp;
                                    }
                                    else
                                    {
                                        parseSuccess = false;
                                    }
                                    if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(source[i + result.CalibrationCount], out doubleTemp))
                                    {
                                        sc.value = doubleTemp;
                                    }
                                    else
                                    {
                                        parseSuccess = false;
                                    }
                                    StandardCalibrations.Add(sc);
                                }
                                result.StandardCalibrations = StandardCalibrations;

                                int YearTemp, MonthTemp, DayTemp;

                                // The date is taken from the end of the line rather than after the
                                // value block, so extra fields between the values and the last
                                // three do not shift it.
                                if (!int.TryParse(source[source.Length - 3], out YearTemp))
                                    parseSuccess = false;
                                if (!int.TryParse(source[source.Length - 2], out MonthTemp))
                                    parseSuccess = false;
                                if (!int.TryParse(source[source.Length - 1], out DayTemp))
                                    parseSuccess = false;
                                result.Date = new DateTime(YearTemp, MonthTemp, DayTemp);

                                // Any failed field above turns the whole record into null, even
                                // though the list and date were already filled.
                                if (parseSuccess)
                                {
                                    return result;
                                }
                            }

                            return null;
                        }));
                }
            }


            /// <summary>
            /// 校准
            /// </summary>
            public CommandDescriptor Calibration
            {
                get
                {
                    // The first argument is appended unchanged to "CAL2PT FORCE". The reply is
                    // ignored and true is returned.
                    return new CommandDescriptor(
                        commandString: "CAL2PT FORCE " + Parameters[0],
                        outputConvert: (returnValue =>
                        {
                            return true;
                        }),
                        expectedParameterCount: 1);
                }
            }

            /// <summary>
            ///  获取校准标记
            /// </summary>
            public CommandDescriptor GetCalibrationFlag
            {
                get
                {
                    // Reads the calibration status flag. The first reply field is parsed as an
                    // integer, and int.MinValue stands for an empty reply, as in
                    // AddStandardTemperature.
                    return new CommandDescriptor(
                        commandString: "CAL2PT STATUS?",
                        outputConvert: (returnValue =>
                        {
                            if (returnValue.Length > 0)
                            {
                                return int.Parse(returnValue[0]);
                            }

                            return int.MinValue;
                        }));
                }
            }

            /// <summary>
            /// 设置校准标记
            /// </summary>
            public CommandDescriptor SetCalibrationFlag
            {
                get
                {
                    // The command text carries Parameters[0] as given, while inputConvert
                    // separately renders the first argument as a single string.
                    return new CommandDescriptor(
                        commandString: "CAL2PT STATUS " + Parameters[0],
                        outputConvert: (returnValue =>
                        {
                            return true;
                        }),
                        expectedParameterCount: 1,
                        inputConvert: (time =>
                        {
                            // The converter returns a one-element array holding the decimal text
                            // of an Int32 argument. Any other runtime type, including a long or a
                            // string such as "1", gives an empty string.
                            var r = new string[1];

                            if (time[0].GetType().Name == "Int32")
                            {
                                r[0] = (time[0] as Int32?).ToString();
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
            /// 获取校准数据
            /// </summary>
            public CommandDescriptor GetElectricityCalibrationData
            {
                get
                {
                    // Reads the calibration result record. Field 1 is the point count N, five
                    // point fields follow at positions 2–6, and each value sits N + 1 fields after
                    // its point. Counting from the end, day, month and year are at −6 to −4, then
                    // Temp, OptHeight and Kh fill the last three.
                    return new CommandDescriptor(
                        commandString: "CAL2PT RESULT?",
                        outputConvert: (returnValue =>
                        {
                            string[] source = returnValue[0].Split(',');
                            Selbera.Comm.Devices.PCB.Data.CalibrationElectricityData result = new Selbera.Comm.Devices.PCB.Data.CalibrationElectricityData();
                            if (source.Length > 0)
                            {
                                int intTemp;
                                // A count that fails to parse becomes 0, which makes each value
                                // index i + 1, the field right after its point.
                                result.CalibrationCount = int.TryParse(source[1], out intTemp) ? intTemp : 0;
                                double doubleTemp;
                                double pointTemp;
                                List<StandardCalibration> StandardCalibrations = new List<StandardCalibration>();

                                // The loop always makes five passes regardless of N. With N = 5,
                                // point fields 2–6 pair with value fields 8–12, leaving field 7
                                // between the two blocks.
                                for (int i = 2; i <= 6; i++)
                                {
                                    StandardCalibration sc = new StandardCalibration();
                                    // A pair is added only when both its point and its value
                                    // parse; otherwise it is skipped. The list can therefore hold
                                    // fewer than five entries, and list positions need not match
                                    // field positions.
                                    if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(source[i], out pointTemp) && Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(source[i + result.CalibrationCount + 1], out doubleTemp))
                                    {
                                        sc.point = pointTemp;
                                        sc.value = doubleTemp;
                                        StandardCalibrations.Add(sc);
                                    }
                                    else
                                    {
                                        continue;
                                    }
                                }
                                result.StandardCalibrations = StandardCalibrations;

                                int d, m, y;
                                // Unlike the parser, this does not apply Math.Abs to the date
                                // parts, and it builds the date from the day, month and year
                                // fields directly.
                                if (int.TryParse(source[source.Length - 6], out d) && int.TryParse(source[source.Length - 5], out m) && int.TryParse(source[source.Length - 4], out y))
                                    result.Date = new DateTime(y, m, d);
                                // The three trailing numbers are set independently. Any that fail
                                // to parse leave their property untouched, and the record is
                                // returned anyway.
                                if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(source[source.Length - 3], out doubleTemp))
                                    result.Temp = doubleTemp;
                                if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(source[source.Length - 2], out doubleTemp))
                                    result.OptHeight = doubleTemp;
                                if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(source[source.Length - 1], out doubleTemp))
                                    result.Kh = doubleTemp;

                                // Unlike GetStandardTemperature, field failures never turn the
                                // result into null here; only the outer length check leads to
                                // null.
                                return result;
                            }

                            return null;
                        }));
                }
            }

            /// <summary>
            /// 设置校准数据     
            /// </summary>
            public CommandDescriptor SetElectricityCalibrationData
            {
                get
                {
                    // The record in Parameters[0] is turned into command text by
                    // CalibrationCalculationHelper.ElectricityCalibrationDataToString. An argument
                    // of another type reaches that helper as null through the as cast. The reply
                    // is ignored.
                    return new CommandDescriptor(
                        commandString: "CAL2PT RESULT " + CalibrationCalculationHelper.ElectricityCalibrationDataToString((Parameters[0] as Selbera.Comm.Devices.PCB.Data.CalibrationElectricityData)),
                        outputConvert: (returnValue =>
                        {
                            return true;
                        }));
                }
            }
        }
    }
}
