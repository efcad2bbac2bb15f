/*
 * Builds, for each SETGET query or setting of the board and for the PHEAT heating-power pair, a
 * CommandDescriptor. Each descriptor pairs the command text sent to the device with a converter
 * that turns the reply array into a typed value. Every property getter creates a new descriptor
 * each time it is read, so nothing is cached or shared between reads. The setters build their
 * command text from Parameters[0] while the getter runs, so Parameters must be filled before the
 * property is read. Converters read the first element of the reply, split it on commas where it
 * carries several fields, and either report a failure as null, NaN, Empty, Unknown or false, or
 * let a conversion exception escape.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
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
using HartProcessItem = Selbera.Comm.Devices.PCB.Data.HartProcessItem;

namespace Selbera.Comm.Devices
{
    public partial class PCBBase
    {
        #region SetGet
        /// <summary>
        /// 设置获取
        /// </summary>
        public class CommandSetGet : ICommands
        {
            /// <summary>
            /// 电测模式下目标设置对应的电压范围（只读）。
            /// 功能：依据设置的电压量程，查询对应的目标值设置或返回值取值范围。
            ///       对应测温模式获取目标的取值范围。
            /// </summary>
            public CommandDescriptor GetMeasureRangeVoltage
            {
                get
                {
                    return new CommandDescriptor("SETGET MEAVRANGE?",
                        returnValue =>
                        {
                            // For a reply such as 0,10,V the first two fields become the lower and
                            // upper bound and the third is handed to Unit.Parse; any fields after
                            // the third are ignored.
                            string[] a = returnValue[0].Split(',');
                            VoltageRange result = new VoltageRange();
                            // A reply with fewer than three fields, including one with no comma at
                            // all, gives null, and the VoltageRange created above is simply
                            // discarded.
                            if (a.Length < 3)
                            {
                                return null;
                            }
                            else
                            {
                                result.LowerValue = Convert.ToDouble(a[0]);
                                result.UpperValue = Convert.ToDouble(a[1]);
                                result.Unit = Unit.Parse(a[2]);
                                return result;
                            }
                        });
                }
            }
            /// <summary>
            /// 获取设参测电类型(只读)
            /// </summary>
            public CommandDescriptor GetAndSetVoltageType
            {
                get
                {
                    return new CommandDescriptor("SETGET MEAVTYPE?",
                        returnValue =>
                        {
                            VoltageType result = VoltageType.None;
                            // An empty reply skips parsing and falls through to null. result
                            // starts as None, but None is returned only when the reply itself
                            // parses to it, never as the failure value.
                            if (returnValue[0].Length > 0)
                            {
                                // The reply must be a VoltageType name or number, otherwise null.
                                if (Enum.TryParse(returnValue[0], out result))
                                {
                                    return result;
                                }
                            }

                            return null;
                        });
                }
            }
            /// <summary>
            /// 获取电测模式电压测试量程
            /// </summary>
            public CommandDescriptor GetElectricityMeasureRange
            {
                get
                {
                    return new CommandDescriptor("SETGET MEAVUNIT?",
                        returnValue =>
                        {
                            // Fields are not trimmed, so in a reply like V, mV the second field
                            // reaches Unit.Parse with its leading space.
                            string[] a = returnValue[0].Split(',');
                            List<Selbera.Domain.Unit> meaVunit = new List<Domain.Unit>();
                            // Every field is parsed as a unit, so the list has one entry per
                            // comma-separated field.
                            foreach (string unit in a)
                            {
                                meaVunit.Add(Domain.Unit.Parse(unit));
                            }
                            // An empty reply still yields a one-entry list, because splitting an
                            // empty string returns a single empty field, which is passed to
                            // Unit.Parse.
                            return meaVunit;
                        });
                }
            }
            /// <summary>
            /// 获取温度冷端开关值
            /// </summary>
            public CommandDescriptor GetTemperatureColdEndSwitch
            {
                get
                {
                    // Only the first comma-separated field is parsed, and generic Enum.TryParse
                    // matches names case-sensitively. A numeric field succeeds even when no member
                    // has that number.
                    return new CommandDescriptor("SETGET TSWITCH?",
                     returnValue =>
                     {
                         string[] a = returnValue[0].Split(',');
                         TemperatureSwitchType result;
                         // a[0] always exists because Split never returns an empty array.
                         if (Enum.TryParse(a[0], out result))
                         {
                             return result;
                         }

                         return null;
                     });

                }
            }
            /// <summary>
            /// 获取RWAD值 
            /// </summary>
            public CommandDescriptor GetRWAD
            {
                get
                {
                    // RWAD, RWA, RWBD and RWB all read one four-field reply, at indices 0, 1, 2
                    // and 3 respectively.
                    return new CommandDescriptor("SETGET RWAD?",
                         returnValue =>
                         {
                             string[] a = returnValue[0].Split(',');
                             // The Resistance is filled in on every path, so the caller always
                             // gets an instance; Ohm marks success and unknown marks failure.
                             Resistance Result = new Resistance();
                             // Failures return a NaN resistance, never null, so callers must test
                             // for NaN.
                             if (a.Length < 4)
                             {
                                 // All four fields must be present even though only the first is
                                 // read, so a reply carrying a single number is rejected.
                                 Result.Value = double.NaN;
                                 Result.Unit = Domain.Electricity.ResistanceUnit.unknown;
                                 return Result;
                             }
                             double doubleTemp;
                             // For the reply 12.5,3.1,0,0 this reads the first field and returns
                             // 12.5 Ohm.
                             if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(a[0], out doubleTemp))
                             {
                                 Result.Value = doubleTemp;
                                 Result.Unit = ResistanceUnit.Ohm;
                                 return Result;
                             }
                             else
                             {
                                 Result.Value = double.NaN;
                                 Result.Unit = Domain.Electricity.ResistanceUnit.unknown;
                                 return Result;
                             }
                         });
                }
            }
            /// <summary>
            /// 非设备
            /// </summary>
            public CommandDescriptor GetRWA
            {
                get
                {
                    return new CommandDescriptor("SETGET RWA?",
                         returnValue =>
                         {
                             string[] a = returnValue[0].Split(',');
                             Resistance Result = new Resistance();
                             // This is the same four-field check as GetRWAD, so the reply must
                             // carry all four values even though only the second is used.
                             if (a.Length < 4)
                             {
                                 Result.Value = double.NaN;
                                 Result.Unit = Domain.Electricity.ResistanceUnit.unknown;
                                 return Result;
                             }
                             double doubleTemp;
                             // Index 1 is the second field: for 12.5,3.1,0,0 the result is 3.1
                             // Ohm.
                             if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(a[1], out doubleTemp))
                             {
                                 Result.Value = doubleTemp;
                                 Result.Unit = ResistanceUnit.Ohm;
                                 return Result;
                             }
                             else
                             {
                                 Result.Value = double.NaN;
                                 Result.Unit = Domain.Electricity.ResistanceUnit.unknown;
                                 return Result;
                             }

                         });
                }
            }

            /// <summary>
            /// 获取RWBD值  非设备--》此值应为零
            /// </summary>
            public CommandDescriptor GetRWBD
            {
                get
                {
                    return new CommandDescriptor("SETGET RWBD?",
                         returnValue =>
                         {
                             string[] a = returnValue[0].Split(',');
                             Resistance Result = new Resistance();
                             if (a.Length < 4)
                             {
                                 Result.Value = double.NaN;
                                 Result.Unit = Domain.Electricity.ResistanceUnit.unknown;
                                 return Result;
                             }
                             double doubleTemp;
                             // Index 2 is the third field: for 12.5,3.1,0.2,0 the result is 0.2
                             // Ohm.
                             if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(a[2], out doubleTemp))
                             {
                                 Result.Value = doubleTemp;
                                 Result.Unit = ResistanceUnit.Ohm;
                                 return Result;
                             }
                             else
                             {
                                 Result.Value = double.NaN;
                                 Result.Unit = Domain.Electricity.ResistanceUnit.unknown;
                                 return Result;
                             }

                         });
                }
            }
            /// <summary>
            /// 获取RWB值 非设备--》此值应为零
            /// </summary>
            public CommandDescriptor GetRWB
            {
                get
                {
                    return new CommandDescriptor("SETGET RWB?",
                         returnValue =>
                         {
                             string[] a = returnValue[0].Split(',');
                             Resistance Result = new Resistance();
                             if (a.Length < 4)
                             {
                                 Result.Value = double.NaN;
                                 Result.Unit = Domain.Electricity.ResistanceUnit.unknown;
                                 return Result;
                             }
                             double doubleTemp;
                             // Index 3 is the last of the four required fields: for
                             // 12.5,3.1,0.2,0.4 the result is 0.4 Ohm.
                             if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(a[3], out doubleTemp))
                             {
                                 Result.Value = doubleTemp;
                                 Result.Unit = ResistanceUnit.Ohm;
                                 return Result;
                             }
                             else
                             {
                                 Result.Value = double.NaN;
                                 Result.Unit = Domain.Electricity.ResistanceUnit.unknown;
                                 return Result;
                             }

                         });
                }
            }

            /// <summary>
            /// 获取SPT Volt,Hs值
            /// </summary>
            public CommandDescriptor GetSPT
            {
                get
                {
                    return new CommandDescriptor("SETGET SPT?",
                       returnValue =>
                       {
                           string[] a = returnValue[0].Split(',');
                           double[] result;
                           // Needs two numeric fields; otherwise null.
                           if (a.Length > 1)
                           {
                               double firstNum, secondNum;
                               // The && short-circuits, so the second field is parsed only when
                               // the first succeeds. For the reply 1.5,2 the result is the
                               // two-element array {1.5, 2}, and any third field is ignored.
                               if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(a[0], out firstNum) && Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(a[1], out secondNum))
                               {
                                   result = new double[] { firstNum, secondNum };
                                   return result;
                               }
                           }
                           return null;
                       });
                }
            }
            /// <summary>
            /// 获取设参是否关联
            /// </summary>
            public CommandDescriptor GetRelation
            {
                get
                {
                    // Only "1" and "0" are recognised; other text gives Unknown rather than null.
                    return new CommandDescriptor("SETGET RELATION?",
                        returnValue =>
                        {
                            // The == comparison is exact and ordinal, so a reply with surrounding
                            // spaces or a trailing line ending falls through to Unknown.
                            if (returnValue[0] == "1")
                            {
                                return Relation.Relation;
                            }
                            else if (returnValue[0] == "0")
                            {
                                return Relation.UnRelation;
                            }
                            else
                            {
                                return Relation.Unknown;
                            }
                        });
                }
            }
            /// <summary>
            /// 设置设参是否关联
            /// </summary>
            public CommandDescriptor SetRelation
            {
                get
                {
                    // Parameters[0] is unboxed to bool while this getter runs, so a null or
                    // non-bool parameter throws before a descriptor exists. true becomes RELATION
                    // 1 and false becomes RELATION 0.
                    return new CommandDescriptor(
                        commandString: "SETGET RELATION " + ((bool)(Parameters[0]) ? "1" : "0"),
                        outputConvert:
                        returnValue =>
                        {
                            // Convert.ToInt16 throws on a reply that is empty or not numeric.
                            if (Convert.ToInt16(returnValue[0]) == 1)
                            {
                                return true;
                            }
                            // Any numeric reply other than 1, such as 0 or 2, reads as false.
                            return false;
                        },
                        expectedParameterCount: 1,
                        inputConvert: (time =>
                        {
                            // The input converter produces a one-element array. A Boolean becomes
                            // its ToString text, True or False, and any other type becomes an
                            // empty string. This form differs from the 1 or 0 written into the
                            // command string.
                            var r = new string[1];

                            // The test compares the runtime type name, so time[0] must not be
                            // null, or GetType throws.
                            if (time[0].GetType().Name == "Boolean")
                            {
                                r[0] = (time[0] as Boolean?).ToString();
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
            /// 温度HT\HC新参数设置查询集合
            /// </summary>
            public CommandDescriptor GetTemperatureData
            {
                get
                {
                    return new CommandDescriptor("SETGET VALUE?",
                        returnValue =>
                        {
                            string[] a = returnValue[0].Split(',');
                            TemperatureDataValue result = new TemperatureDataValue();
                            // More than eight fields are needed; parseSuccess is never cleared, so
                            // any reply that long returns a result.
                            if (a.Length > 8)
                            {
                                // Field layout: 0 current, 1 inside, 2 external, 3 external-CH1
                                // difference, 4 inside original and 6 difference, all in Celsius.
                                // Field 5 is a resistance in Ohm and field 7 a voltage difference
                                // in mV. A ninth field must exist but is not read.
                                bool parseSuccess = true;
                                double doubleTemp;
                                // Each field is parsed on its own. A field that fails to parse
                                // leaves its property unassigned here while the others are still
                                // filled, so one result can mix parsed and unset values.
                                if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(a[0], out doubleTemp))//左侧的判断作用是判断参数是否属于double 
                                    result.CurrentTemperature = new Temperature(doubleTemp, TemperatureUnit.C);
                                if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(a[1], out doubleTemp))
                                    result.InsideTemperature = new Selbera.Domain.Thermology.Temperature(doubleTemp, TemperatureUnit.C);
                                if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(a[2], out doubleTemp))
                                    result.ExternalTemperature = new Temperature(doubleTemp, TemperatureUnit.C);
                                if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(a[3], out doubleTemp))
                                    result.ExternalCH1TemperatureDifference = new Temperature(doubleTemp, TemperatureUnit.C);
                                if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(a[4], out doubleTemp))
                                    result.InsideOriginalTemperature = new Temperature(doubleTemp, TemperatureUnit.C);
                                if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(a[5], out doubleTemp))
                                    result.OriginalResistanceValue = new Resistance(doubleTemp, ResistanceUnit.Ohm);
                                if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(a[6], out doubleTemp))
                                    result.TemperatureDifference = new Temperature(doubleTemp, TemperatureUnit.C);
                                if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(a[7], out doubleTemp))
                                    result.VoltageDifference = new Voltage(doubleTemp, VoltageUnit.mV);
                                if (parseSuccess)
                                {
                                    return result;
                                }
                            }

                            return null;
                        });
                }
            }
            /// <summary>
            /// 设置HS参数值    
            /// </summary>
            public CommandDescriptor SetTemperatureHS
            {
                get
                {
                    // The HS value is sent as Parameters[0] formats itself, with no conversion to
                    // an invariant culture.
                    return new CommandDescriptor(
                        commandString: "SETGET HS " + Parameters[0],
                        outputConvert: (returnValue =>
                        {
                            // The reply is not inspected; whatever comes back, this converter
                            // returns true.
                            return true;
                        }),
                        expectedParameterCount: 1);
                }
            }
            /// <summary>
            /// 获取炉筒内温度--实时温度:4 
            /// </summary>
            public CommandDescriptor GetInsideTemperature
            {
                get
                {
                    return new CommandDescriptor("SETGET INT?",
                        returnValue =>
                        {
                            // For an eight-field reply whose fifth field is 25.3, the result is
                            // 25.3 °C; every field other than index 4 is ignored.
                            string[] a = returnValue[0].Split(',');
                            // More than seven fields are needed; the value is taken from index 4.
                            if (a.Length > 7)
                            {
                                double doubleTemp;
                                if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(a[4], out doubleTemp))
                                {
                                    Temperature result = new Temperature(doubleTemp, TemperatureUnit.C);
                                    return result;
                                }
                            }
                            // Both a reply that is too short and a non-numeric fifth field end
                            // here with null.
                            return null;

                        });
                }
            }
            /// <summary>
            /// 获取温度测试模式：TS\EXT\DIF 
            /// </summary>
            public CommandDescriptor GetMode
            {
                get
                {
                    return new CommandDescriptor("SETGET MODE?",
                        returnValue =>
                        {
                            ControllingTemperatureState result;
                            // An empty reply returns null. A non-empty reply must match a
                            // ControllingTemperatureState name case-sensitively, or be a number,
                            // which TryParse accepts even when no member has that value.
                            if (returnValue[0].Length > 0)
                            {
                                if (Enum.TryParse(returnValue[0], out result))
                                {
                                    return result;
                                }
                            }

                            return null;
                        });
                }
            }
            /// <summary>
            /// 获取加热的整形功率
            /// </summary>
            public CommandDescriptor GetHeatPower
            {
                get
                {
                    // Unlike the rest of this group, this query is the bare PHEAT? and not a
                    // SETGET command.
                    return new CommandDescriptor("PHEAT?",
                        returnValue =>
                        {
                            // Only "0" and "1" are mapped; everything else is UnKnown.
                            if (returnValue[0] == "0")
                            {
                                return Power24VState.Normal;
                            }
                            else if (returnValue[0] == "1")
                            {
                                return Power24VState.HignPower;
                            }

                            return Power24VState.UnKnown;
                        });
                }
            }
            /// <summary>
            /// 设置加热功率
            /// </summary>
            public CommandDescriptor SetHeatPower
            {
                get
                {
                    // Parameters[0] is appended through its own ToString, so an int 1 gives PHEAT
                    // 1. Its type and range are not checked at this point.
                    return new CommandDescriptor(
                    commandString: "PHEAT " + Parameters[0],
            outputConvert:
                    returnValue =>
                    {
                        // Convert.ToInt16 throws on an empty or non-numeric reply; any number
                        // other than 1 gives false.
                        if (Convert.ToInt16(returnValue[0]) == 1)
                        {
                            return true;
                        }
                        return false;
                    },
                    expectedParameterCount: 1,
                    inputConvert: (time =>
                    {
                        var r = new string[1];
                        // Only a boxed Int32 is converted. A long, byte or string gives an empty
                        // string, and a null element throws on GetType.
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
            /// 获取温度控温状态
            /// </summary>
            public CommandDescriptor GetTemperatureState
            {
                get
                {
                    return new CommandDescriptor("SETGET STATUS?",
                       returnValue =>
                       {
                           // Unrecognised replies fall back to 1.
                           byte result = 1;
                           if (returnValue[0] == "2")
                           {
                               result = 2;
                           }
                           else if (returnValue[0] == "1")
                           {
                               result = 1;
                           }
                           else if (returnValue[0] == "0")
                           {
                               result = 0;
                           }

                           // The value comes back boxed as a byte, so callers must unbox it as
                           // byte; unboxing it directly to int throws InvalidCastException.
                           return result;
                       });
                }
            }
            /// <summary>
            /// 获取嵌入式温度（非设备）:4
            /// </summary>
            public CommandDescriptor GetEmbeddedTemperature
            {
                get
                {
                    // Uses the same query as GetTemperatureData and takes index 5, which that
                    // parser treats as the original resistance.
                    return new CommandDescriptor("SETGET VALUE?",
                     returnValue =>
                     {
                         // At least seven fields are required, a lower minimum than
                         // GetTemperatureData sets for the same reply. If the sixth field is
                         // 101.2, the result is 101.2 °C.
                         string[] a = returnValue[0].Split(',');
                         // A failure returns a Temperature with NaN value and unknown unit, never
                         // null, so callers have to test the value.
                         Temperature Result = new Temperature();
                         if (a.Length < 7)
                         {
                             Result.Value = double.NaN;
                             Result.Unit = Domain.Thermology.TemperatureUnit.unknown;
                             return Result;
                         }
                         double doubleTemp;
                         if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(a[5], out doubleTemp))
                         {
                             Result.Value = doubleTemp;
                             Result.Unit = Domain.Thermology.TemperatureUnit.C;
                             return Result;
                         }
                         else
                         {
                             Result.Value = double.NaN;
                             Result.Unit = Domain.Thermology.TemperatureUnit.unknown;
                             return Result;
                         }

                     });
                }
            }
            /// <summary>
            /// 获取炉筒外温度（）
            /// </summary>
            public CommandDescriptor GetOutsideTemperature
            {
                get
                {
                    // Same query, same index and same threshold as GetEmbeddedTemperature, so the
                    // two return the same value.
                    return new CommandDescriptor("SETGET VALUE?",
                     returnValue =>
                     {
                         string[] a = returnValue[0].Split(',');
                         Temperature Result = new Temperature();
                         // A short reply gives NaN with unknown unit, the same as in the
                         // embedded-temperature parser above.
                         if (a.Length < 7)
                         {
                             Result.Value = double.NaN;
                             Result.Unit = Domain.Thermology.TemperatureUnit.unknown;
                             return Result;
                         }
                         double doubleTemp;
                         if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(a[5], out doubleTemp))
                         {
                             Result.Value = doubleTemp;
                             Result.Unit = Domain.Thermology.TemperatureUnit.C;
                             return Result;
                         }
                         else
                         {
                             Result.Value = double.NaN;
                             Result.Unit = Domain.Thermology.TemperatureUnit.unknown;
                             return Result;
                         }

                     });
                }
            }
            /// <summary>
            /// 获取电炉厂家电测量程高低量程校准值 
            /// </summary>
            public CommandDescriptor GetManufacturerElectricityCalibrationData
            {
                get
                {
                    return new CommandDescriptor(
                        commandString: "SETGET CALVMENU?",
                        outputConvert: (returnValue =>
                        {
                            // The layout matches CAL2PT MANUF?, and a bad date part throws the
                            // same way.
                            string[] source = returnValue[0].Split(',');
                            Selbera.Comm.Devices.PCB.Data.ManufacturerElectricityCalibrationData result = new Selbera.Comm.Devices.PCB.Data.ManufacturerElectricityCalibrationData();
                            // Layout: field 0 is an integer unit code and field 1 the calibration
                            // count N. N points follow at fields 2 to N+1, then N values at fields
                            // N+2 to 2N+1, and the last three fields are year, month and day. For
                            // N = 2 the points are fields 2 and 3, the values fields 4 and 5, and
                            // the reply has 9 fields.
                            if (source.Length > 0)
                            {
                                int intTemp;
                                bool parseSuccess = true;
                                if (int.TryParse(source[0], out intTemp))
                                {
                                    // The unit comes from the integer overload of Unit.Parse, not
                                    // from unit text.
                                    result.NowProjectUnit = Selbera.Domain.Unit.Parse(intTemp);
                                }
                                else
                                {
                                    parseSuccess = false;
                                }
                                // If the count fails to parse, CalibrationCount keeps its initial
                                // value and the loop below runs with that value.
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
                                // A count of zero or less runs the loop no times and leaves an
                                // empty list.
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
                                    // The value for a point sits exactly CalibrationCount fields
                                    // after it, so the first half of the block pairs with the
                                    // second half.
                                    if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(source[i + result.CalibrationCount], out doubleTemp))
                                    {
                                        sc.value = doubleTemp;
                                    }
                                    else
                                    {
                                        parseSuccess = false;
                                    }
                                    // An entry is added even when its point or value failed to
                                    // parse; the failure only clears parseSuccess, and the whole
                                    // result is then dropped.
                                    StandardCalibrations.Add(sc);
                                }
                                result.StandardCalibrations = StandardCalibrations;


                                int YearTemp, MonthTemp, DayTemp;

                                // The date is indexed from the end of the array, so its position
                                // follows the count and does not sit at a fixed index.
                                if (!int.TryParse(source[source.Length - 3], out YearTemp))
                                    parseSuccess = false;
                                if (!int.TryParse(source[source.Length - 2], out MonthTemp))
                                    parseSuccess = false;
                                if (!int.TryParse(source[source.Length - 1], out DayTemp))
                                    parseSuccess = false;
                                result.Date = new DateTime(YearTemp, MonthTemp, DayTemp);

                                // A single failed field makes the whole reply null, so this
                                // converter never hands out a partial result.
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
            /// 获取是否触发过压保护
            /// -- 查询是否是电测量程保护模式-》5.7.7
            /// </summary>
            public CommandDescriptor GetIsTriggerOverPressureProtection
            {
                get
                {
                    return new CommandDescriptor("SETGET ESTATUS?",
                       returnValue =>
                       {
                           // Anything other than "1" reads as false.
                           if (returnValue[0].Equals("1"))
                           {
                               return true;
                           }
                           else if (returnValue[0].Equals("0"))
                           {
                               return false;
                           }
                           return false;
                       });
                }
            }
            /// <summary>
            /// 获取外部温度传感器接入状态
            /// </summary>
            public CommandDescriptor GetExternalSwitch
            {
                get
                {
                    return new CommandDescriptor("SETGET EXTERNAL?",
                        returnValue =>
                        {
                            // The three fields are flags, in order online, smart and enabled. Each
                            // is true only for the exact text 1, so 0, an empty field or 2 all
                            // read as false.
                            string[] a = returnValue[0].Split(',');
                            PCB.Data.ExternalSensorState state = new PCB.Data.ExternalSensorState();
                            // Fewer than three fields gives null; any fields after the third are
                            // ignored.
                            if (a.Length < 3)
                            {
                                return null;
                            }

                            state.Online = a[0].Equals("1");
                            state.IsSmart = a[1].Equals("1");
                            state.Enable = a[2].Equals("1");

                            return state;
                        });
                }
            }
            /// <summary>
            /// 设置外部温度传感器接入状态
            /// </summary>
            public CommandDescriptor SetExternalSwitch
            {
                get
                {
                    // Convert.ToInt32 of the unboxed bool gives 1 or 0, so the command ends in
                    // EXTERNAL 1 or EXTERNAL 0. A parameter that is not a bool throws on the cast
                    // while the getter runs.
                    return new CommandDescriptor(
                        commandString: "SETGET EXTERNAL " + Convert.ToInt32((bool)(Parameters[0])),
            outputConvert:
                        returnValue =>
                        {
                            // The reply is read as an Int16 and only 1 means success.
                            if (Convert.ToInt16(returnValue[0]) == 1)
                            {
                                return true;
                            }
                            return false;
                        },
                        expectedParameterCount: 1,
                        inputConvert: (time =>
                        {
                            var r = new string[1];

                            // This is the same type-name test as in SetRelation: a Boolean becomes
                            // True or False text and anything else an empty string.
                            if (time[0].GetType().Name == "Boolean")
                            {
                                r[0] = (time[0] as Boolean?).ToString();
                            }
                            else
                            {
                                r[0] = string.Empty;
                            }

                            return r;
                        }));
                }
            }
            /// <summary>
            /// 获取外接温度传感器信息   
            /// </summary>
            public CommandDescriptor GetExternalSensorInformation
            {
                get
                {
                    return new CommandDescriptor("SETGET SENSORINFO?",
                        returnValue =>
                        {
                            // Layout: type name, ID, name, serial number, smart flag, Base64
                            // payload and CRC16, at indices 0 to 6; extra fields are ignored.
                            string[] a = returnValue[0].Split(',');
                            TemperatureSensorInfoData sensor = new TemperatureSensorInfoData();
                            if (a.Length < 7)
                            {
                                return null;
                            }

                            sensor.TypeName = a[0];
                            sensor.ID = a[1];
                            sensor.Name = a[2];
                            sensor.SerialNumber = a[3];
                            // Only the exact text 1 marks the sensor as smart.
                            if (a[4] == "1")
                                sensor.IsSmart = true;
                            else
                                sensor.IsSmart = false;
                            // FromBase64String throws on malformed Base64, and deserialisation
                            // runs before the measure range is built from it.
                            byte[] base64 = System.Convert.FromBase64String(a[5]);
                            sensor.Base64Data = TemperatureSensorInfo.DeserializeTemperatureSensorInfo("TemperatureSensorInfo", base64);
                            // The CRC16 field is stored as text and is not checked against the
                            // payload here.
                            sensor.CRC16 = a[6];
                            // The measure range is built from the decoded payload's TMin, TMax and
                            // unit id, not from any plain-text field of the reply.
                            sensor.MeasureRange = new TemperatureRange(sensor.Base64Data.TMin, sensor.Base64Data.TMax, Unit.Parse(sensor.Base64Data.TemperatureUnitId));
                            return sensor;
                        });
                }
            }

            /// <summary>
            /// 读取专用下的传感器序列号    
            /// </summary>
            public CommandDescriptor GetExternalSensorSN
            {
                get
                {
                    return new CommandDescriptor("SETGET SENSORSN?",
                        returnValue =>
                        {
                            // Returns the reply as it stands, with no check on length or content.
                            return returnValue[0];
                        });
                }
            }


            /// <summary>
            /// 获取HART进程值
            /// </summary>
            public CommandDescriptor GetHARTProcessItem
            {
                get
                {
                    return new CommandDescriptor("SETGET HARTAOSEL?",
                          returnValue =>
                          {
                              // Names are matched case-sensitively; "%" maps to Percent.
                              switch (returnValue[0])
                              {
                                  case "PV": return HartProcessItem.PV;
                                  case "AO": return HartProcessItem.AO;
                                  case "%": return HartProcessItem.Percent;
                                  case "SV": return HartProcessItem.SV;
                                  case "TV": return HartProcessItem.TV;
                                  case "FV": return HartProcessItem.FV;
                                  case "LoopCurrent": return HartProcessItem.LoopCurrent;
                                  // A reply with added whitespace or a trailing line ending also
                                  // lands here, as UnKnown rather than null.
                                  default: return HartProcessItem.UnKnown;
                              }

                          });
                }
            }

            /// <summary>
            ///  获取电炉当前测量值
            /// </summary>
            public CommandDescriptor GetCurrentMeasuredValue
            {
                get
                {
                    return new CommandDescriptor("SETGET MEA?",
                        returnValue =>
                        {
                            // Both an empty reply and an unparsable value give ValueAndUnit.Empty
                            // rather than null.
                            if (returnValue.Length == 0)
                            {
                                return Selbera.Comm.Data.Common.ValueAndUnit.Empty;
                            }

                            // The unit is kept as the raw second field: the reply 12.5,mV becomes
                            // a ValueAndUnit of 12.5 with the unparsed text mV.
                            string[] a = returnValue[0].Split(',');
                            // A single field with no comma is not enough, even when it is a valid
                            // number.
                            if (a.Length > 1)
                            {
                                double doubleTemp = double.NaN;
                                if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(a[0], out doubleTemp))
                                {
                                    return new ValueAndUnit(doubleTemp, a[1]);
                                }
                            }

                            return Selbera.Comm.Data.Common.ValueAndUnit.Empty;
                        });
                }
            }
            /// <summary>
            /// 获取智能传感器证书信息
            /// </summary>
            public CommandDescriptor GetSensorCertificate
            {
                get
                {
                    return new CommandDescriptor("SETGET SENSORCERT?",
                        returnValue =>
                        {
                            // The certificate is kept as Base64 text plus CRC16 text, without
                            // decoding, unlike SENSORINFO, whose payload is decoded. The Base64
                            // alphabet has no comma, so splitting cannot cut the payload apart.
                            string[] a = returnValue[0].Split(',');
                            PCB.Data.Sensor sensor = new PCB.Data.Sensor();
                            // Fewer than two fields gives null; any further fields are ignored.
                            if (a.Length < 2)
                            {
                                return null;
                            }
                            else
                            {
                                sensor.SensorBase64 = a[0].ToString();
                                sensor.SensorCRC16 = a[1].ToString();
                                return sensor;
                            }
                        });
                }
            }
            /// <summary>
            /// 设置智能传感器证书信息     
            /// </summary>
            public CommandDescriptor SetSensorCertificate
            {
                get
                {
                    // The command mirrors the SENSORCERT? layout, with the Base64 text and the
                    // CRC16 joined by one comma. Parameters[0] must be a PCB.Data.Sensor, or the
                    // cast throws while the getter runs.
                    return new CommandDescriptor(
                        commandString: "SETGET SENSORCERT " + ((PCB.Data.Sensor)(Parameters[0])).SensorBase64 + ',' + ((PCB.Data.Sensor)(Parameters[0])).SensorCRC16,
            outputConvert:
                        returnValue =>
                        {
                            // As in the other setters, only a numeric reply of 1 counts as
                            // success, and a non-numeric reply throws in Convert.ToInt16.
                            if (Convert.ToInt16(returnValue[0]) == 1)
                            {
                                return true;
                            }
                            return false;
                        },
                        expectedParameterCount: 1);
                }
            }
            /// <summary>
            /// 是否设置可更新(检测智能传感器类型初始化系统)
            /// </summary>
            public CommandDescriptor GetCurrentTemperatureMeasuredValue
            {
                get
                {
                    // This descriptor sends SENSORCHECK? and yields a bool, not a measured
                    // temperature.
                    return new CommandDescriptor("SETGET SENSORCHECK?",
                        returnValue =>
                        {
                            // Anything other than "1" reads as false.
                            if (returnValue[0].Equals("1"))
                            {
                                return true;
                            }
                            else if (returnValue[0].Equals("0"))
                            {
                                return false;
                            }
                            return false;

                        });
                }
            }
            /// <summary>
            /// 读取TS值     
            /// </summary>
            public CommandDescriptor GetTSValue
            {
                get
                {
                    return new CommandDescriptor("SETGET TSVALUE?",
                        returnValue =>
                        {
                            // The length check covers only an empty reply array, and the 0 it then
                            // returns cannot be told apart from a real reply of 0.
                            if (returnValue.Length > 0)
                            {
                                // Convert.ToInt32 throws on text that is not numeric.
                                return Convert.ToInt32(returnValue[0]);
                            }
                            else
                            {
                                return 0;
                            }
                        });
                }
            }

            /// <summary>
            /// 读取EXT值     
            /// </summary>
            public CommandDescriptor GetEXTValue
            {
                get
                {
                    return new CommandDescriptor("SETGET EXTVALUE?",
                        returnValue =>
                        {
                            // This works like GetTSValue: an empty reply array gives 0, and
                            // otherwise the first element goes through Convert.ToInt32, which
                            // throws on non-numeric text.
                            if (returnValue.Length > 0)
                            {
                                return Convert.ToInt32(returnValue[0]);
                            }
                            else
                            {
                                return 0;
                            }
                        });
                }
            }

            /// <summary>
            /// 是否设置电测状态查询兼量程保护
            /// </summary>
            public CommandDescriptor GetIsSetElectricityStateQueryRangeProtectionStatus
            {
                get
                {
                    // Sends the same query as GetIsTriggerOverPressureProtection and maps it the
                    // same way.
                    return new CommandDescriptor("SETGET ESTATUS?",
                        returnValue =>
                        {
                            if (returnValue[0].Equals("1"))
                            {
                                return true;
                            }
                            else if (returnValue[0].Equals("0"))
                            {
                                return false;
                            }
                            return false;
                        });
                }
            }

        }

        #endregion
    }
}
