/*
 * Decodes device replies into typed values through TryParse-style methods. Each takes the reply as
 * a string array, writes a fallback or partial value to its out parameter, and returns whether the
 * reply matched. Most read only returnValue[0], split it on commas and pick fields by position;
 * only TryParseDateAndTime reads a second element, and only TryParseValueAndUnit checks that an
 * element exists. Numbers parsed through iAnalyzer.ICStringToDouble report failure, while the
 * Convert.To... calls throw on bad text instead of returning false.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Devices.PCB.Data;
using Selbera.Domain;
using Selbera.Domain.Electricity;
using Selbera.Domain.Thermology;
using HartProcessItem = Selbera.Comm.Devices.PCB.Data.HartProcessItem;

namespace Selbera.Comm.Devices
{
    public partial class PCBBase
    {
        /// <summary>
        /// 仪表返回值的解析
        /// </summary>
        private sealed partial class ReplyParsers
        {
            /// <summary>
            /// Expects "unitCode,value": field 0 is an integer unit code for Unit.Parse and field 1
            /// is the number. Returns true only when both parse, and fields after the second are
            /// ignored. This order is the reverse of TryParseValueAndUnit, which puts the value
            /// first.
            /// </summary>
            internal bool TryParseValueUnitData(string[] returnValue, out ValueUnitData result)
            {
                result = ValueUnitData.Empty;
                string[] a = returnValue[0].Split(',');
                // A reply with no comma has a single field and is rejected here.
                if (a.Length > 1)
                {
                    bool parseSuccess = true;
                    double doubleTemp;
                    if (iAnalyzer.ICStringToDouble(a[1], out doubleTemp))
                    {
                        result.Value = doubleTemp;
                    }
                    else
                    {
                        parseSuccess = false;
                    }
                    int intTemp;
                    if (int.TryParse(a[0], out intTemp))
                    {
                        result.ValueUnit = Unit.Parse(intTemp);
                    }
                    else
                    {
                        parseSuccess = false;
                    }
                    if (parseSuccess)
                    {
                        return true;
                    }
                }
                return false;
            }

            internal bool TryParseVoltageRange(string[] returnValue, out VoltageRange result)
            {
                string[] a = returnValue[0].Split(',');
                result = new VoltageRange();
                if (a.Length < 3)
                {
                    return false;
                }
                result.LowerValue = Convert.ToDouble(a[0]);
                result.UpperValue = Convert.ToDouble(a[1]);
                result.Unit = Unit.Parse(a[2]);
                return true;
            }

            /// <summary>
            /// Enum.TryParse here is case-sensitive and also accepts numeric text such as "3", even
            /// one matching no named member. An empty reply leaves None, but a non-empty reply that
            /// fails Enum.TryParse leaves the enum's zero value in result.
            /// </summary>
            internal bool TryParseVoltageType(string[] returnValue, out VoltageType result)
            {
                result = VoltageType.None;
                if (returnValue[0].Length > 0)
                {
                    if (Enum.TryParse(returnValue[0], out result))
                    {
                        return true;
                    }
                }
                return false;
            }

            /// <summary>
            /// Only the first comma field is matched against TemperatureSwitchType names or
            /// numbers; the rest is ignored.
            /// </summary>
            internal bool TryParseTemperatureSwitch(string[] returnValue, out TemperatureSwitchType result)
            {
                result = default(TemperatureSwitchType);
                string[] a = returnValue[0].Split(',');
                if (a.Length > 0)
                {
                    TemperatureSwitchType switchType;
                    if (Enum.TryParse(a[0], out switchType))
                    {
                        result = switchType;
                        return true;
                    }
                }
                return false;
            }

            /// <summary>
            /// RWAD, RWA, RWBD and RWB each read a reply of at least four fields and pick field 0,
            /// 1, 2 and 3 respectively, always in ohms. On failure, Value is NaN and Unit is
            /// unknown, so a caller that ignores the return value still sees an unusable reading.
            /// </summary>
            internal bool TryParseRWAD(string[] returnValue, out Resistance result)
            {
                string[] a = returnValue[0].Split(',');
                result = new Resistance();
                double doubleTemp;
                if (a.Length >= 4 && iAnalyzer.ICStringToDouble(a[0], out doubleTemp))
                {
                    result.Value = doubleTemp;
                    result.Unit = ResistanceUnit.Ohm;
                    return true;
                }
                result.Value = double.NaN;
                result.Unit = ResistanceUnit.unknown;
                return false;
            }

            /// <summary>
            /// Field 1 of the same four-field reply.
            /// </summary>
            internal bool TryParseRWA(string[] returnValue, out Resistance result)
            {
                string[] a = returnValue[0].Split(',');
                result = new Resistance();
                double doubleTemp;
                if (a.Length >= 4 && iAnalyzer.ICStringToDouble(a[1], out doubleTemp))
                {
                    result.Value = doubleTemp;
                    result.Unit = ResistanceUnit.Ohm;
                    return true;
                }
                result.Value = double.NaN;
                result.Unit = ResistanceUnit.unknown;
                return false;
            }

            /// <summary>
            /// Field 2 of the same four-field reply.
            /// </summary>
            internal bool TryParseRWBD(string[] returnValue, out Resistance result)
            {
                string[] a = returnValue[0].Split(',');
                result = new Resistance();
                double doubleTemp;
                if (a.Length >= 4 && iAnalyzer.ICStringToDouble(a[2], out doubleTemp))
                {
                    result.Value = doubleTemp;
                    result.Unit = ResistanceUnit.Ohm;
                    return true;
                }
                result.Value = double.NaN;
                result.Unit = ResistanceUnit.unknown;
                return false;
            }

            /// <summary>
            /// Field 3 of the same four-field reply.
            /// </summary>
            internal bool TryParseRWB(string[] returnValue, out Resistance result)
            {
                string[] a = returnValue[0].Split(',');
                result = new Resistance();
                double doubleTemp;
                if (a.Length >= 4 && iAnalyzer.ICStringToDouble(a[3], out doubleTemp))
                {
                    result.Value = doubleTemp;
                    result.Unit = ResistanceUnit.Ohm;
                    return true;
                }
                result.Value = double.NaN;
                result.Unit = ResistanceUnit.unknown;
                return false;
            }

            /// <summary>
            /// Returns the first two fields as a two-element array. Any failure leaves result null
            /// rather than a partial array.
            /// </summary>
            internal bool TryParseSPT(string[] returnValue, out double[] result)
            {
                result = null;
                string[] a = returnValue[0].Split(',');
                if (a.Length > 1)
                {
                    double firstNum, secondNum;
                    if (iAnalyzer.ICStringToDouble(a[0], out firstNum) && iAnalyzer.ICStringToDouble(a[1], out secondNum))
                    {
                        result = new double[] { firstNum, secondNum };
                        return true;
                    }
                }
                return false;
            }

            /// <summary>
            /// Only the exact strings "1" and "0" are accepted; " 1" or "01" gives Unknown and
            /// false.
            /// </summary>
            internal bool TryParseRelation(string[] returnValue, out Relation result)
            {
                if (returnValue[0] == "1")
                {
                    result = Relation.Relation;
                    return true;
                }
                if (returnValue[0] == "0")
                {
                    result = Relation.UnRelation;
                    return true;
                }
                result = Relation.Unknown;
                return false;
            }

            /// <summary>
            /// Requires at least nine fields although it reads only fields 0–7. Each field is
            /// parsed independently: one that fails leaves its property as a new
            /// TemperatureDataValue holds it, and the method still returns true. Fields 0–4 and 6
            /// are Celsius temperatures, field 5 a resistance in ohms and field 7 a voltage in
            /// millivolts.
            /// </summary>
            internal bool TryParseTemperatureData(string[] returnValue, out TemperatureDataValue result)
            {
                string[] a = returnValue[0].Split(',');
                result = new TemperatureDataValue();
                if (a.Length <= 8)
                {
                    return false;
                }
                double doubleTemp;
                if (iAnalyzer.ICStringToDouble(a[0], out doubleTemp))
                    result.CurrentTemperature = new Temperature(doubleTemp, TemperatureUnit.C);
                if (iAnalyzer.ICStringToDouble(a[1], out doubleTemp))
                    result.InsideTemperature = new Temperature(doubleTemp, TemperatureUnit.C);
                if (iAnalyzer.ICStringToDouble(a[2], out doubleTemp))
                    result.ExternalTemperature = new Temperature(doubleTemp, TemperatureUnit.C);
                if (iAnalyzer.ICStringToDouble(a[3], out doubleTemp))
                    result.ExternalCH1TemperatureDifference = new Temperature(doubleTemp, TemperatureUnit.C);
                if (iAnalyzer.ICStringToDouble(a[4], out doubleTemp))
                    result.InsideOriginalTemperature = new Temperature(doubleTemp, TemperatureUnit.C);
                if (iAnalyzer.ICStringToDouble(a[5], out doubleTemp))
                    result.OriginalResistanceValue = new Resistance(doubleTemp, ResistanceUnit.Ohm);
                if (iAnalyzer.ICStringToDouble(a[6], out doubleTemp))
                    result.TemperatureDifference = new Temperature(doubleTemp, TemperatureUnit.C);
                if (iAnalyzer.ICStringToDouble(a[7], out doubleTemp))
                    result.VoltageDifference = new Voltage(doubleTemp, VoltageUnit.mV);
                return true;
            }

            internal bool TryParseInsideTemperature(string[] returnValue, out double result)
            {
                string[] a = returnValue[0].Split(',');
                if (a.Length < 8)
                {
                    result = 0d;
                    return false;
                }
                result = Convert.ToDouble(a[4]);
                return true;
            }

            /// <summary>
            /// Follows the same pattern as TryParseVoltageType: an empty reply keeps Unknown, while
            /// a non-empty reply that fails Enum.TryParse leaves the enum's zero value.
            /// </summary>
            internal bool TryParseControllingMode(string[] returnValue, out ControllingTemperatureState result)
            {
                result = ControllingTemperatureState.Unknown;
                if (returnValue[0].Length > 0)
                {
                    if (Enum.TryParse(returnValue[0], out result))
                    {
                        return true;
                    }
                }
                return false;
            }

            /// <summary>
            /// "1" maps to HignPower and "0" to Normal; any other text gives UnKnown and false.
            /// </summary>
            internal bool TryParseHeatPower(string[] returnValue, out Power24VState result)
            {
                if (returnValue[0].ToUpper().Equals("1"))
                {
                    result = Power24VState.HignPower;
                    return true;
                }
                if (returnValue[0].ToUpper().Equals("0"))
                {
                    result = Power24VState.Normal;
                    return true;
                }
                result = Power24VState.UnKnown;
                return false;
            }

            /// <summary>
            /// result starts at 1, so a false return still carries 1. Only "0", "1" and "2" are
            /// accepted.
            /// </summary>
            internal bool TryParseTemperatureState(string[] returnValue, out byte result)
            {
                result = 1;
                if (returnValue[0] == "2")
                {
                    result = 2;
                    return true;
                }
                if (returnValue[0] == "1")
                {
                    result = 1;
                    return true;
                }
                if (returnValue[0] == "0")
                {
                    result = 0;
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Needs at least seven fields and reads field 5 as Celsius. Failure gives NaN with an
            /// unknown unit.
            /// </summary>
            internal bool TryParseEmbeddedTemperature(string[] returnValue, out Temperature result)
            {
                string[] a = returnValue[0].Split(',');
                result = new Temperature();
                double doubleTemp;
                if (a.Length >= 7 && iAnalyzer.ICStringToDouble(a[5], out doubleTemp))
                {
                    result.Value = doubleTemp;
                    result.Unit = TemperatureUnit.C;
                    return true;
                }
                result.Value = double.NaN;
                result.Unit = TemperatureUnit.unknown;
                return false;
            }

            /// <summary>
            /// Reads the same field 5 of a seven-field reply as TryParseEmbeddedTemperature.
            /// </summary>
            internal bool TryParseOutsideTemperature(string[] returnValue, out Temperature result)
            {
                string[] a = returnValue[0].Split(',');
                result = new Temperature();
                double doubleTemp;
                if (a.Length >= 7 && iAnalyzer.ICStringToDouble(a[5], out doubleTemp))
                {
                    result.Value = doubleTemp;
                    result.Unit = TemperatureUnit.C;
                    return true;
                }
                result.Value = double.NaN;
                result.Unit = TemperatureUnit.unknown;
                return false;
            }

            /// <summary>
            /// Uses the same layout as GetStandardTemperature: unit code, count N, N points, N
            /// values, and year, month, day as the last three fields. Unlike that descriptor, it
            /// hands back the filled record even when a field failed, with false as the signal.
            /// </summary>
            internal bool TryParseManufacturerCalibrationData(string[] returnValue, out ManufacturerElectricityCalibrationData result)
            {
                string[] source = returnValue[0].Split(',');
                result = new ManufacturerElectricityCalibrationData();
                if (source.Length == 0)
                {
                    return false;
                }
                bool parseSuccess = true;
                int intTemp;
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
                List<StandardCalibration> standardCalibrations = new List<StandardCalibration>();
                // For N = 2 the loop visits i = 2 and 3, pairing point fields 2 and 3 with value
                // fields 4 and 5. Every pass adds an entry, whether its fields parsed or not.
                for (int i = 2; i < result.CalibrationCount + 2; i++)
                {
                    StandardCalibration sc = new StandardCalibration();
                    double pointTemp, valueTemp;
                    if (iAnalyzer.ICStringToDouble(source[i], out pointTemp))
                    {
                        sc.point = pointTemp;
                    }
                    else
                    {
                        parseSuccess = false;
                    }
                    if (iAnalyzer.ICStringToDouble(source[i + result.CalibrationCount], out valueTemp))
                    {
                        sc.value = valueTemp;
                    }
                    else
                    {
                        parseSuccess = false;
                    }
                    standardCalibrations.Add(sc);
                }
                result.StandardCalibrations = standardCalibrations;

                int yearTemp, monthTemp, dayTemp;
                // The date parts come from the last three fields, so they stay in place however
                // many points precede them.
                if (!int.TryParse(source[source.Length - 3], out yearTemp))
                    parseSuccess = false;
                if (!int.TryParse(source[source.Length - 2], out monthTemp))
                    parseSuccess = false;
                if (!int.TryParse(source[source.Length - 1], out dayTemp))
                    parseSuccess = false;
                result.Date = new DateTime(yearTemp, monthTemp, dayTemp);

                return parseSuccess;
            }

            /// <summary>
            /// Uses the same layout as GetElectricityCalibrationData. Apart from an empty split it
            /// returns true whichever fields failed. A count that does not parse leaves
            /// CalibrationCount as the new record holds it.
            /// </summary>
            internal bool TryParseElectricityCalibrationData(string[] returnValue, out CalibrationElectricityData result)
            {
                string[] source = returnValue[0].Split(',');
                result = new CalibrationElectricityData();
                if (source.Length == 0)
                {
                    return false;
                }
                int intTemp;
                if (int.TryParse(source[1], out intTemp))
                    result.CalibrationCount = intTemp;
                List<StandardCalibration> standardCalibrations = new List<StandardCalibration>();
                // Makes five passes regardless of N; with N = 5, point fields 2–6 pair with value
                // fields 8–12. Pairs where either side fails are skipped, so list positions need
                // not match field positions.
                for (int i = 2; i <= 6; i++)
                {
                    double pointTemp, valueTemp;
                    if (!iAnalyzer.ICStringToDouble(source[i], out pointTemp) || !iAnalyzer.ICStringToDouble(source[i + result.CalibrationCount + 1], out valueTemp))
                    {
                        continue;
                    }
                    StandardCalibration sc = new StandardCalibration();
                    sc.point = pointTemp;
                    sc.value = valueTemp;
                    standardCalibrations.Add(sc);
                }
                result.StandardCalibrations = standardCalibrations;

                int d, m, y;
                // The date fields come from positions -6, -5 and -4 counted from the end, in day,
                // month, year order. They are joined with "/" in month, day, year order and parsed
                // with the invariant culture, so the result does not depend on the machine culture.
                if (int.TryParse(source[source.Length - 6], out d) && int.TryParse(source[source.Length - 5], out m) && int.TryParse(source[source.Length - 4], out y))
                    result.Date = Convert.ToDateTime(Math.Abs(m).ToString() + "/" + Math.Abs(d).ToString() + "/" + Math.Abs(y).ToString(), CultureInfo.InvariantCulture);
                double doubleTemp;
                // Temp, OptHeight and Kh come from the last three fields, and each is left unset
                // when it fails to parse.
                if (iAnalyzer.ICStringToDouble(source[source.Length - 3], out doubleTemp))
                    result.Temp = doubleTemp;
                if (iAnalyzer.ICStringToDouble(source[source.Length - 2], out doubleTemp))
                    result.OptHeight = doubleTemp;
                if (iAnalyzer.ICStringToDouble(source[source.Length - 1], out doubleTemp))
                    result.Kh = doubleTemp;
                return true;
            }

            /// <summary>
            /// Turns "a,b,c" into "a/b/c" and parses it with the current culture, so the accepted
            /// order of year, month and day follows the machine's culture settings.
            /// </summary>
            internal bool TryParseDate(string[] returnValue, out DateTime result)
            {
                string date = returnValue[0].Replace(",", "/");
                return DateTime.TryParse(date, out result);
            }

            /// <summary>
            /// Commas become colons, so "14,05" parses as 14:05 on the current date.
            /// </summary>
            internal bool TryParseTime(string[] returnValue, out DateTime result)
            {
                string time = returnValue[0].Replace(",", ":");
                return DateTime.TryParse(time, out result);
            }

            /// <summary>
            /// Expects the first element to hold a complete date-and-time text already.
            /// </summary>
            internal bool TryParseDateTime(string[] returnValue, out DateTime result)
            {
                return DateTime.TryParse(returnValue[0], out result);
            }

            /// <summary>
            /// Needs two reply elements: the comma-separated date in the first and the
            /// comma-separated time in the second. They are joined with a space after the commas
            /// become slashes and colons.
            /// </summary>
            internal bool TryParseDateAndTime(string[] returnValue, out DateTime result)
            {
                string dateTime = returnValue[0].Replace(",", "/") + " " + returnValue[1].Replace(",", ":");
                return DateTime.TryParse(dateTime, out result);
            }

            /// <summary>
            /// Plain integer read of the first element, with no range check.
            /// </summary>
            internal bool TryParseInt(string[] returnValue, out int result)
            {
                return int.TryParse(returnValue[0], out result);
            }

            /// <summary>
            /// Any integer other than 1, including 0 and 2, maps to Open; only non-numeric text
            /// gives Unknown. TryParseCloseContactState and TryParseSpeakerContactState repeat this
            /// exactly.
            /// </summary>
            internal bool TryParseContactState(string[] returnValue, out OpenCloseState result)
            {
                int state;
                if (int.TryParse(returnValue[0], out state))
                {
                    result = (state == 1) ? OpenCloseState.Close : OpenCloseState.Open;
                    return true;
                }
                result = OpenCloseState.Unknown;
                return false;
            }

            internal bool TryParseCloseContactState(string[] returnValue, out OpenCloseState result)
            {
                int state;
                if (int.TryParse(returnValue[0], out state))
                {
                    result = (state == 1) ? OpenCloseState.Close : OpenCloseState.Open;
                    return true;
                }
                result = OpenCloseState.Unknown;
                return false;
            }

            internal bool TryParseSpeakerContactState(string[] returnValue, out OpenCloseState result)
            {
                int state;
                if (int.TryParse(returnValue[0], out state))
                {
                    result = (state == 1) ? OpenCloseState.Close : OpenCloseState.Open;
                    return true;
                }
                result = OpenCloseState.Unknown;
                return false;
            }

            /// <summary>
            /// Stricter than the contact parsers: only "1" and "0" are accepted, so "2" gives
            /// Unknown and false.
            /// </summary>
            internal bool TryParseOpenCloseFlag(string[] returnValue, out OpenCloseState result)
            {
                string state = returnValue[0];
                if (state == "1")
                {
                    result = OpenCloseState.Close;
                    return true;
                }
                if (state == "0")
                {
                    result = OpenCloseState.Open;
                    return true;
                }
                result = OpenCloseState.Unknown;
                return false;
            }

            /// <summary>
            /// Any integer is cast to ScreenSaverTime, whether or not a member has that value.
            /// Non-numeric text gives M60 with false.
            /// </summary>
            internal bool TryParseScreenSaverTime(string[] returnValue, out ScreenSaverTime result)
            {
                int time;
                if (int.TryParse(returnValue[0], out time))
                {
                    result = (ScreenSaverTime)time;
                    return true;
                }
                result = ScreenSaverTime.M60;
                return false;
            }

            /// <summary>
            /// Matching ignores letter case through ToUpper, so "Running" and "running" both give
            /// true.
            /// </summary>
            internal bool TryParseRunningState(string[] returnValue, out bool result)
            {
                if (returnValue[0].ToUpper().Equals("EXITED"))
                {
                    result = false;
                    return true;
                }
                if (returnValue[0].ToUpper().Equals("RUNNING"))
                {
                    result = true;
                    return true;
                }
                result = false;
                return false;
            }

            /// <summary>
            /// A non-empty first element is split into task names. An empty one gives null, whereas
            /// the GetTestTask descriptor returns an empty array instead.
            /// </summary>
            internal bool TryParseTestTasks(string[] returnValue, out string[] result)
            {
                if (returnValue[0] != string.Empty)
                {
                    result = returnValue[0].Split(',');
                    return true;
                }
                result = null;
                return false;
            }

            /// <summary>
            /// Backlight time, measure period and neural-network input each read the first element
            /// as a plain integer, like TryParseInt.
            /// </summary>
            internal bool TryParseBacklightTime(string[] returnValue, out int result)
            {
                return int.TryParse(returnValue[0], out result);
            }

            internal bool TryParseMeasurePeriod(string[] returnValue, out int result)
            {
                return int.TryParse(returnValue[0], out result);
            }

            internal bool TryParseNeuralNetworkInput(string[] returnValue, out int result)
            {
                return int.TryParse(returnValue[0], out result);
            }

            /// <summary>
            /// Only the exact "0" and "1" are accepted. Anything else returns false with result
            /// false, so only the return value tells "unlocked" apart from "unreadable".
            /// </summary>
            internal bool TryParseKeyLock(string[] returnValue, out bool result)
            {
                if (returnValue[0].Equals("0"))
                {
                    result = false;
                    return true;
                }
                if (returnValue[0].Equals("1"))
                {
                    result = true;
                    return true;
                }
                result = false;
                return false;
            }

            /// <summary>
            /// Matching is case-sensitive: "dark" is rejected and gives Unknow.
            /// </summary>
            internal bool TryParseSystemTheme(string[] returnValue, out SystemThemeModel result)
            {
                if (returnValue[0] == "Dark")
                {
                    result = SystemThemeModel.Dark;
                    return true;
                }
                if (returnValue[0] == "Light")
                {
                    result = SystemThemeModel.Light;
                    return true;
                }
                result = SystemThemeModel.Unknow;
                return false;
            }

            /// <summary>
            /// Entries are separated by ';' and fields within an entry by ','. Entries with fewer
            /// than five fields are skipped, so an empty reply yields an empty list and true. The
            /// field order here is id, name, serial, type, smart, which differs from the order in
            /// TryParseSensor.
            /// </summary>
            internal bool TryParseSensorList(string[] returnValue, out List<Sensor> result)
            {
                result = new List<Sensor>();
                string[] items = returnValue[0].Split(';');
                if (items.Length == 0)
                {
                    return false;
                }
                foreach (string item in items)
                {
                    string[] fields = item.Split(',');
                    if (fields.Length < 5)
                    {
                        continue;
                    }
                    Sensor sensor = new Sensor();
                    // Convert.ToInt32 throws on a non-numeric id or smart field instead of
                    // skipping the entry.
                    sensor.SensorId = Convert.ToInt32(fields[0]);
                    sensor.SensorName = fields[1];
                    sensor.SensorSN = fields[2];
                    sensor.SensorType = fields[3];
                    sensor.SensorSmart = Convert.ToInt32(fields[4]);
                    result.Add(sensor);
                }
                return true;
            }

            /// <summary>
            /// Seven fields in the order type, id, name, serial, smart flag, Base64 text and CRC16;
            /// the Base64 text is stored undecoded. TryParseCurrentSensor reads the identical
            /// layout.
            /// </summary>
            internal bool TryParseSensor(string[] returnValue, out Sensor result)
            {
                result = new Sensor();
                string[] a = returnValue[0].Split(',');
                if (a.Length < 7)
                {
                    return false;
                }
                result.SensorType = a[0];
                result.SensorId = Convert.ToInt32(a[1]);
                result.SensorName = a[2];
                result.SensorSN = a[3];
                result.SensorSmart = Convert.ToInt32(a[4]);
                result.SensorBase64 = a[5];
                result.SensorCRC16 = a[6];
                return true;
            }

            internal bool TryParseCurrentSensor(string[] returnValue, out Sensor result)
            {
                result = new Sensor();
                string[] a = returnValue[0].Split(',');
                if (a.Length < 7)
                {
                    return false;
                }
                result.SensorType = a[0];
                result.SensorId = Convert.ToInt32(a[1]);
                result.SensorName = a[2];
                result.SensorSN = a[3];
                result.SensorSmart = Convert.ToInt32(a[4]);
                result.SensorBase64 = a[5];
                result.SensorCRC16 = a[6];
                return true;
            }

            /// <summary>
            /// Each of the three flags is true only for the exact text "1".
            /// </summary>
            internal bool TryParseExternalSensorState(string[] returnValue, out ExternalSensorState state)
            {
                state = new ExternalSensorState();
                string[] a = returnValue[0].Split(',');
                if (a.Length < 3)
                {
                    return false;
                }
                state.Online = a[0].Equals("1");
                state.IsSmart = a[1].Equals("1");
                state.Enable = a[2].Equals("1");
                return true;
            }

            /// <summary>
            /// Uses the same seven-field order as TryParseSensor, but field 5 is decoded:
            /// Convert.FromBase64String throws on invalid Base64, and the bytes are deserialized
            /// into TemperatureSensorInfo. MeasureRange is built from that decoded data, so it has
            /// to come after the Base64Data assignment.
            /// </summary>
            internal bool TryParseTemperatureSensorInfo(string[] returnValue, out TemperatureSensorInfoData sensor)
            {
                sensor = new TemperatureSensorInfoData();
                string[] a = returnValue[0].Split(',');
                if (a.Length < 7)
                {
                    return false;
                }
                sensor.TypeName = a[0];
                sensor.ID = a[1];
                sensor.Name = a[2];
                sensor.SerialNumber = a[3];
                sensor.IsSmart = a[4] == "1";
                byte[] base64 = Convert.FromBase64String(a[5]);
                sensor.Base64Data = TemperatureSensorInfo.DeserializeTemperatureSensorInfo("TemperatureSensorInfo", base64);
                sensor.CRC16 = a[6];
                sensor.MeasureRange = new TemperatureRange(sensor.Base64Data.TMin, sensor.Base64Data.TMax, Unit.Parse(sensor.Base64Data.TemperatureUnitId));
                return true;
            }

            /// <summary>
            /// TS and EXT values send non-empty text to Convert.ToInt32, which throws on
            /// non-numeric text rather than returning false.
            /// </summary>
            internal bool TryParseTSValue(string[] returnValue, out int result)
            {
                if (returnValue[0].Length > 0)
                {
                    result = Convert.ToInt32(returnValue[0]);
                    return true;
                }
                result = 0;
                return false;
            }

            internal bool TryParseEXTValue(string[] returnValue, out int result)
            {
                if (returnValue[0].Length > 0)
                {
                    result = Convert.ToInt32(returnValue[0]);
                    return true;
                }
                result = 0;
                return false;
            }

            /// <summary>
            /// Two fields, the Base64 certificate text and the CRC16, both kept as strings.
            /// </summary>
            internal bool TryParseSensorCertificate(string[] returnValue, out Sensor result)
            {
                string[] a = returnValue[0].Split(',');
                result = new Sensor();
                if (a.Length < 2)
                {
                    return false;
                }
                result.SensorBase64 = a[0];
                result.SensorCRC16 = a[1];
                return true;
            }

            /// <summary>
            /// Any non-empty reply returns true. The flag is true only for "1", so "0" and "yes"
            /// both read as false.
            /// </summary>
            internal bool TryParseFlag(string[] returnValue, out bool result)
            {
                if (returnValue[0].Length > 0)
                {
                    result = returnValue[0].Equals("1");
                    return true;
                }
                result = false;
                return false;
            }

            /// <summary>
            /// Matching is exact and case-sensitive; "%" maps to Percent.
            /// </summary>
            internal bool TryParseHartProcessItem(string[] returnValue, out HartProcessItem result)
            {
                switch (returnValue[0])
                {
                    case "PV": result = HartProcessItem.PV; return true;
                    case "AO": result = HartProcessItem.AO; return true;
                    case "%": result = HartProcessItem.Percent; return true;
                    case "SV": result = HartProcessItem.SV; return true;
                    case "TV": result = HartProcessItem.TV; return true;
                    case "FV": result = HartProcessItem.FV; return true;
                    case "LoopCurrent": result = HartProcessItem.LoopCurrent; return true;
                    default: result = HartProcessItem.UnKnown; return false;
                }
            }

            /// <summary>
            /// Value first and unit text second, kept verbatim. This is the only method that guards
            /// against an empty reply array, and it falls back to ValueAndUnit.Empty.
            /// </summary>
            internal bool TryParseValueAndUnit(string[] returnValue, out ValueAndUnit result)
            {
                if (returnValue.Length > 0)
                {
                    string[] a = returnValue[0].Split(',');
                    if (a.Length > 1)
                    {
                        double doubleTemp = double.NaN;
                        if (iAnalyzer.ICStringToDouble(a[0], out doubleTemp))
                        {
                            result = new ValueAndUnit(doubleTemp, a[1]);
                            return true;
                        }
                    }
                }
                result = ValueAndUnit.Empty;
                return false;
            }

            /// <summary>
            /// The first, second and third int-pair parsers share one body: the first two fields as
            /// Int32, with extra fields ignored. result is a two-element array in every case,
            /// holding zeros on a false return, and Convert.ToInt32 throws on non-numeric text.
            /// </summary>
            internal bool TryParseFirstIntPair(string[] returnValue, out int[] result)
            {
                string[] a = returnValue[0].Split(',');
                result = new int[2];
                if (a.Length < 2)
                {
                    return false;
                }
                result[0] = Convert.ToInt32(a[0]);
                result[1] = Convert.ToInt32(a[1]);
                return true;
            }

            internal bool TryParseSecondIntPair(string[] returnValue, out int[] result)
            {
                string[] a = returnValue[0].Split(',');
                result = new int[2];
                if (a.Length < 2)
                {
                    return false;
                }
                result[0] = Convert.ToInt32(a[0]);
                result[1] = Convert.ToInt32(a[1]);
                return true;
            }

            internal bool TryParseThirdIntPair(string[] returnValue, out int[] result)
            {
                string[] a = returnValue[0].Split(',');
                result = new int[2];
                if (a.Length < 2)
                {
                    return false;
                }
                result[0] = Convert.ToInt32(a[0]);
                result[1] = Convert.ToInt32(a[1]);
                return true;
            }

            /// <summary>
            /// Convert.ToBoolean accepts only "True" or "False" in any letter case, surrounding
            /// whitespace allowed, and throws on "1" or "0". The second and third variants behave
            /// the same.
            /// </summary>
            internal bool TryParseFirstBoolean(string[] returnValue, out bool result)
            {
                if (returnValue[0].Length > 0)
                {
                    result = Convert.ToBoolean(returnValue[0]);
                    return true;
                }
                result = false;
                return false;
            }

            internal bool TryParseSecondBoolean(string[] returnValue, out bool result)
            {
                if (returnValue[0].Length > 0)
                {
                    result = Convert.ToBoolean(returnValue[0]);
                    return true;
                }
                result = false;
                return false;
            }

            /// <summary>
            /// Unlike the Convert.ToBoolean variants, only the exact "TRUE" is true. Any other
            /// non-empty text returns false without throwing.
            /// </summary>
            internal bool TryParseUpperCaseTrue(string[] returnValue, out bool result)
            {
                if (returnValue[0].Length > 0)
                {
                    result = returnValue[0] == "TRUE";
                    return true;
                }
                result = false;
                return false;
            }

            internal bool TryParseThirdBoolean(string[] returnValue, out bool result)
            {
                if (returnValue[0].Length > 0)
                {
                    result = Convert.ToBoolean(returnValue[0]);
                    return true;
                }
                result = false;
                return false;
            }

            /// <summary>
            /// Takes the first comma field, removes single quotes and trims, so "'ABC ',x" gives
            /// "ABC".
            /// </summary>
            internal bool TryParseQuotedString(string[] returnValue, out string result)
            {
                string[] a = returnValue[0].Split(',');
                if (a.Length < 1)
                {
                    result = string.Empty;
                    return false;
                }
                result = a[0].Replace("'", "").Trim();
                return true;
            }
        }
    }
}
