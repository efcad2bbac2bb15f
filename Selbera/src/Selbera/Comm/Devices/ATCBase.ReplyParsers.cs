/*
 * Static reply parsers of the ATCBase partial class turn the text a device returns for a query
 * into typed values. Each takes the reply as a string array and works mainly on its first element.
 * Each reports through its bool result whether the reply had the expected shape, and sets the out
 * value to a default or empty value when it did not. Most split the text on commas and read fields
 * by position. The datagram parsers instead Base64-decode the text, wrap it in CDatagram and read
 * bits or floats at fixed offsets of its Block. Malformed numbers passed to Convert methods raise
 * exceptions instead of returning false.
 */
#region using

using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using ProtoBuf;
using Selbera.Comm.Commander;
using Selbera.Comm.Commander.CPPI;
using Selbera.Comm.Commander.ICF;
using Selbera.Comm.Commander.WJ;
using Selbera.Comm.Core;
using Selbera.Comm.Core.Exceptions;
using Selbera.Comm.Core.UsbService;
using Selbera.Comm.Data.ATC;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Devices.Attributes;
using Selbera.Comm.Devices.ATC.Data;
using Selbera.Comm.Devices.Interface;
using Selbera.Comm.Utils;
using Selbera.Domain;
using Selbera.Domain.DataProcessing;
using Selbera.Domain.Electricity;
using Selbera.Domain.LengthUnit;
using Selbera.Domain.Thermology;
using Selbera.Domain.TimeManagement;
using Selbera.IO.USB;
using Newtonsoft.Json;
using Selbera.Comm.Devices.PCB.Data;
using CheckStata = Selbera.Comm.Data.PCB.CheckStata;
using VoltagePlusMinus = Selbera.Comm.Devices.ATC.Data.VoltagePlusMinus;
using HartProcessItem = Selbera.Comm.Data.Common.HartProcessItem;

#endregion

namespace Selbera.Comm.Devices
{
    [Serializable]
    public partial class ATCBase : SCPI_ECHO_BaseDevice, IResettable, IVersionStringReadable, ISerialNumberModifiable,
        IDevTypeModifiable, IKeyboardLockable, ISystemDateTimeModifiable
    {
        private static bool ParseReadingValue(string[] returnValue, out double result)
        {
            string[] parts = returnValue[0].Split(',');
            if (parts.Length < 4)
            {
                result = 0d;
                return false;
            }
            result = Convert.ToDouble(parts[0]);
            return true;
        }

        /// <summary>
        /// Expects the lower bound, the upper bound and the unit text in that order, so "0,10,V"
        /// sets LowerValue 0 and UpperValue 10 and passes "V" to Unit.Parse. Any further fields are
        /// ignored.
        /// </summary>
        private static bool ParseVoltageRange(string[] returnValue, out VoltageRange result)
        {
            string[] parts = returnValue[0].Split(',');
            result = default(VoltageRange);
            if (parts.Length < 3)
            {
                return false;
            }
            result.LowerValue = Convert.ToDouble(parts[0]);
            result.UpperValue = Convert.ToDouble(parts[1]);
            result.Unit = Unit.Parse(parts[2]);
            return true;
        }

        /// <summary>
        /// Reads a calibration count from parts[1] and up to five calibration points from parts[2]
        /// to parts[6]. Each point is paired with the field count + 1 positions further on, so with
        /// a count of 5 the point in parts[2] is matched with parts[8], and parts[6] with
        /// parts[12]. Date, temperature, OptHeight and Kh are counted from the end of the list, so
        /// the total field count decides where they sit.
        /// </summary>
        private static bool ParseCalibrationElectricityData(string[] returnValue, out CalibrationElectricityData result)
        {
            string[] parts = returnValue[0].Split(',');
            result = new CalibrationElectricityData();
            if (parts.Length == 0)
            {
                return false;
            }

            // If the count does not parse, CalibrationCount keeps whatever the new object holds,
            // and the value offsets in the loop below follow that value.
            int count;
            if (int.TryParse(parts[1], out count))
            {
                result.CalibrationCount = count;
            }

            List<StandardCalibration> calibrations = new List<StandardCalibration>();
            for (int index = 2; index <= 6; index++)
            {
                double point, value;
                // A pair is kept only when both the point and its value parse, so the list can
                // hold fewer than five entries.
                if (iAnalyzer.ICStringToDouble(parts[index], out point)
                    && iAnalyzer.ICStringToDouble(parts[index + result.CalibrationCount + 1], out value))
                {
                    StandardCalibration calibration = new StandardCalibration();
                    calibration.point = point;
                    calibration.value = value;
                    calibrations.Add(calibration);
                }
            }
            result.StandardCalibrations = calibrations;

            // The date is set only when all three fields parse as integers. The absolute values
            // are joined with slashes and passed to Convert.ToDateTime, so a sign on any component
            // is dropped.
            int year, month, day;
            if (int.TryParse(parts[parts.Length - 6], out year)
                && int.TryParse(parts[parts.Length - 5], out month)
                && int.TryParse(parts[parts.Length - 4], out day))
            {
                result.Date = Convert.ToDateTime(string.Concat(Math.Abs(year), "/", Math.Abs(month), "/", Math.Abs(day)));
            }

            // Each of the last three fields is applied only when it parses and otherwise leaves
            // its property untouched. The method returns true either way.
            double temp, optHeight, kh;
            if (iAnalyzer.ICStringToDouble(parts[parts.Length - 3], out temp))
            {
                result.Temp = temp;
            }
            if (iAnalyzer.ICStringToDouble(parts[parts.Length - 2], out optHeight))
            {
                result.OptHeight = optHeight;
            }
            if (iAnalyzer.ICStringToDouble(parts[parts.Length - 1], out kh))
            {
                result.Kh = kh;
            }
            return true;
        }

        /// <summary>
        /// Uses TryParse, so non-numeric text returns false with result 0 instead of throwing,
        /// unlike ParseIntValue.
        /// </summary>
        private static bool ParseInt(string[] returnValue, out int result)
        {
            return int.TryParse(returnValue[0], out result);
        }

        /// <summary>
        /// An empty reply gives null and false. Otherwise the raw split is returned, so "a,,b"
        /// yields three entries, one of them empty.
        /// </summary>
        private static bool ParseCommaList(string[] returnValue, out string[] result)
        {
            if (returnValue[0] == string.Empty)
            {
                result = null;
                return false;
            }
            result = returnValue[0].Split(',');
            return true;
        }

        /// <summary>
        /// Entries are separated by semicolons and fields by commas, in the order id, name, serial,
        /// type, smart flag. Entries with fewer than five fields are skipped, so "1,n,s,t,0;x"
        /// yields one sensor. The method returns true even when no entry qualifies.
        /// </summary>
        private static bool ParseSensorList(string[] returnValue, out List<Sensor> result)
        {
            List<Sensor> sensors = new List<Sensor>();
            string[] entries = returnValue[0].Split(';');
            result = sensors;
            if (entries.Length == 0)
            {
                return false;
            }
            foreach (string entry in entries)
            {
                string[] fields = entry.Split(',');
                if (fields.Length < 5)
                {
                    continue;
                }
                Sensor sensor = new Sensor();
                sensor.SensorId = Convert.ToInt32(fields[0]);
                sensor.SensorName = fields[1];
                sensor.SensorSN = fields[2];
                sensor.SensorType = fields[3];
                sensor.SensorSmart = Convert.ToInt32(fields[4]);
                sensors.Add(sensor);
            }
            return true;
        }

        /// <summary>
        /// Uses a different field order from ParseSensorList: type comes first, then id, name,
        /// serial and smart flag, followed by the Base64 payload and its CRC16 text. Both are
        /// stored as strings without being checked.
        /// </summary>
        private static bool ParseSensorInfo(string[] returnValue, out Sensor result)
        {
            result = new Sensor();
            string[] parts = returnValue[0].Split(',');
            if (parts.Length < 7)
            {
                return false;
            }
            result.SensorType = parts[0];
            result.SensorId = Convert.ToInt32(parts[1]);
            result.SensorName = parts[2];
            result.SensorSN = parts[3];
            result.SensorSmart = Convert.ToInt32(parts[4]);
            result.SensorBase64 = parts[5];
            result.SensorCRC16 = parts[6];
            return true;
        }

        /// <summary>
        /// Non-empty text goes straight to Convert.ToInt32, which throws on non-numeric input. Only
        /// an empty reply returns false.
        /// </summary>
        private static bool ParseIntValue(string[] returnValue, out int result)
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
        /// Expects the Base64 payload followed by its CRC16 text and stores both without checking
        /// them. Only the first two fields are read.
        /// </summary>
        private static bool ParseSensorData(string[] returnValue, out Sensor result)
        {
            string[] parts = returnValue[0].Split(',');
            result = new Sensor();
            if (parts.Length < 2)
            {
                return false;
            }
            result.SensorBase64 = parts[0];
            result.SensorCRC16 = parts[1];
            return true;
        }

        /// <summary>
        /// Returns a two-element array in every case; it is left as zeros when the reply has fewer
        /// than two fields.
        /// </summary>
        private static bool ParseIntPair(string[] returnValue, out int[] result)
        {
            string[] parts = returnValue[0].Split(',');
            result = new int[2];
            if (parts.Length < 2)
            {
                return false;
            }
            result[0] = Convert.ToInt32(parts[0]);
            result[1] = Convert.ToInt32(parts[1]);
            return true;
        }

        /// <summary>
        /// Convert.ToBoolean accepts only "True" or "False" in any casing and throws on "1" or "0".
        /// ParseFlag handles the numeric form.
        /// </summary>
        private static bool ParseBoolean(string[] returnValue, out bool result)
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
        /// Empty fields are dropped, and only an exact "1" counts as true, so "1,0,,1" gives true,
        /// false, true, and "yes" gives false.
        /// </summary>
        private static bool ParseBoolList(string[] returnValue, out List<bool> result)
        {
            string text = returnValue[0];
            if (text.Length == 0)
            {
                result = null;
                return false;
            }
            result = new List<bool>();
            foreach (string item in text.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                result.Add(item.Equals("1"));
            }
            return true;
        }

        /// <summary>
        /// Reads the numeric value and the unit text. A reply with fewer than two fields returns
        /// the default Temperature and false.
        /// </summary>
        private static bool ParseTemperature(string[] returnValue, out Temperature result)
        {
            string[] parts = returnValue[0].Split(',');
            result = default(Temperature);
            if (parts.Length < 2)
            {
                return false;
            }
            result.Value = Convert.ToDouble(parts[0]);
            result.Unit = Unit.Parse(parts[1]);
            return true;
        }

        /// <summary>
        /// Needs at least two comma fields. Each field is matched by substring, with Telveria
        /// checked before ConST, and unrecognised fields are ignored. "Telveria,ConST" yields both
        /// models, while a reply naming neither returns false with an empty list.
        /// </summary>
        private static bool ParseStartupLogos(string[] returnValue, out List<StartupLogosModel> result)
        {
            string[] parts = returnValue[0].Split(',');
            result = new List<StartupLogosModel>();
            if (parts.Length <= 1)
            {
                return false;
            }
            foreach (string part in parts)
            {
                if (part.Contains("Telveria"))
                {
                    result.Add(StartupLogosModel.Telveria);
                }
                else if (part.Contains("ConST"))
                {
                    result.Add(StartupLogosModel.ConST);
                }
            }
            return result.Count != 0;
        }

        /// <summary>
        /// Fields are control board, channel A, channel B and external PRT, in that order. A field
        /// that fails to parse leaves its property as a new MEASureData holds it, and the method
        /// still returns true once four fields exist.
        /// </summary>
        private static bool ParseMeasureData(string[] returnValue, out MEASureData result)
        {
            string[] parts = returnValue[0].Split(',');
            result = new MEASureData();
            if (parts.Length < 4)
            {
                return false;
            }
            double controlBoard, channelA, channelB, externalPrt;
            if (iAnalyzer.ICStringToDouble(parts[0], out controlBoard))
            {
                result.ControlBoard = controlBoard;
            }
            if (iAnalyzer.ICStringToDouble(parts[1], out channelA))
            {
                result.ChannelA = channelA;
            }
            if (iAnalyzer.ICStringToDouble(parts[2], out channelB))
            {
                result.ChannelB = channelB;
            }
            if (iAnalyzer.ICStringToDouble(parts[3], out externalPrt))
            {
                result.ExternalPRT = externalPrt;
            }
            return true;
        }

        /// <summary>
        /// Succeeds only when the first field is exactly "0", and returns just the second field, so
        /// "0,a,b" gives "a" while "1,a" fails.
        /// </summary>
        private static bool ParseStatusMessage(string[] returnValue, out string result)
        {
            string[] parts = returnValue[0].Split(',');
            result = string.Empty;
            if (parts.Length > 1 && parts[0].Equals("0"))
            {
                result = parts[1];
                return true;
            }
            return false;
        }

        /// <summary>
        /// Decodes the Base64 reply, wraps it in CDatagram and returns its Block as ASCII text. An
        /// empty Block gives an empty string and false, and invalid Base64 throws FormatException
        /// from Convert.FromBase64String.
        /// </summary>
        private static bool ParseDatagramText(string[] returnValue, out string result)
        {
            CDatagram datagram = new CDatagram(Convert.FromBase64String(returnValue[0]));
            if (datagram.Block.Length == 0)
            {
                result = string.Empty;
                return false;
            }
            result = Encoding.ASCII.GetString(datagram.Block);
            return true;
        }

        /// <summary>
        /// Commas become slashes before Convert.ToDateTime, so the reply's fields must follow a
        /// date order the current culture accepts. An empty reply gives DateTime.MinValue and
        /// false.
        /// </summary>
        private static bool ParseDate(string[] returnValue, out DateTime result)
        {
            if (returnValue[0].Length > 0)
            {
                result = Convert.ToDateTime(returnValue[0].Replace(",", "/"));
                return true;
            }
            result = DateTime.MinValue;
            return false;
        }

        /// <summary>
        /// Fields that fail to parse are dropped, so list positions need not match field positions.
        /// Any non-empty reply returns true, even if no field parsed.
        /// </summary>
        private static bool ParseDoubleList(string[] returnValue, out List<double> result)
        {
            List<double> values = new List<double>();
            result = values;
            if (returnValue[0].Length == 0)
            {
                return false;
            }
            foreach (string item in returnValue[0].Split(','))
            {
                double value;
                if (iAnalyzer.ICStringToDouble(item, out value))
                {
                    values.Add(value);
                }
            }
            return true;
        }

        /// <summary>
        /// The return value of DataConverter.ICStringToDouble is not checked, so non-empty text
        /// always reports success with whatever result that call leaves.
        /// </summary>
        private static bool ParseDouble(string[] returnValue, out double result)
        {
            if (returnValue[0].Length > 0)
            {
                DataConverter.ICStringToDouble(returnValue[0], out result);
                return true;
            }
            result = 0d;
            return false;
        }

        /// <summary>
        /// Unlike ParseBoolean, only an exact "1" means true. "0", "true" or any other non-empty
        /// text gives false but still reports success.
        /// </summary>
        private static bool ParseFlag(string[] returnValue, out bool result)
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
        /// "1" and "0" are compared exactly, and the words without regard to case. "1", ON and
        /// RUNNING mean Open, while "0", OFF and EXITED mean Close. Anything else is Unknown and
        /// returns false.
        /// </summary>
        private static bool ParseOpenCloseState(string[] returnValue, out OpenCloseState result)
        {
            string upper = returnValue[0].ToUpper();
            if (returnValue[0].Equals("1") || upper.Equals("ON") || upper.Equals("RUNNING"))
            {
                result = OpenCloseState.Open;
                return true;
            }
            if (returnValue[0].Equals("0") || upper.Equals("OFF") || upper.Equals("EXITED"))
            {
                result = OpenCloseState.Close;
                return true;
            }
            result = OpenCloseState.Unknown;
            return false;
        }

        /// <summary>
        /// Only an exact "1" or "0" is recognised, giving OK or Fault. Other text, including " 1",
        /// is UnKnown and returns false.
        /// </summary>
        private static bool ParseCheckState(string[] returnValue, out CheckStata result)
        {
            if (returnValue[0].Equals("1"))
            {
                result = CheckStata.OK;
                return true;
            }
            if (returnValue[0].Equals("0"))
            {
                result = CheckStata.Fault;
                return true;
            }
            result = CheckStata.UnKnown;
            return false;
        }

        /// <summary>
        /// Selects a bit of the first Block byte, counted from the most significant bit. A byte of
        /// 5 becomes "00000101", so index 5 and 7 are true and index 0 is false. The index must lie
        /// in 0 to 7.
        /// </summary>
        private static bool ParseStatusBit(string[] returnValue, int index, out bool result)
        {
            CDatagram datagram = new CDatagram(Convert.FromBase64String(returnValue[0]));
            if (datagram.Block.Length == 0)
            {
                result = false;
                return false;
            }
            char[] bits = Convert.ToString(datagram.Block[0], 2).PadLeft(8, '0').ToCharArray();
            result = bits[index] != '0';
            return true;
        }

        /// <summary>
        /// Builds a 32-bit BitArray from the four bytes DataConverter.ByteReverse returns for
        /// offset 45. The bits are then written last to first, so bits[0] is the top bit of the
        /// last returned byte and bits[31] the lowest bit of the first. The result is true when the
        /// selected bit is 0, so a set bit yields false.
        /// </summary>
        private static bool ParseAlarmBit(string[] returnValue, int index, out bool result)
        {
            CDatagram datagram = new CDatagram(Convert.FromBase64String(returnValue[0]));
            if (datagram.Block.Length < 45)
            {
                result = false;
                return false;
            }
            byte[] bytes = DataConverter.ByteReverse(datagram.Block, 45, 4);
            BitArray bitArray = new BitArray(bytes);
            char[] bits = new char[bitArray.Length];
            for (int position = 0; position < bitArray.Length; position++)
            {
                bits[position] = bitArray[bitArray.Length - position - 1] ? '1' : '0';
            }
            result = bits[index] == '0';
            return true;
        }

        /// <summary>
        /// Reads a single-precision float from the decoded Block, at offset 65 for Positive and
        /// offset 69 for any other VoltagePlusMinus value, passing false to DataConverter.ToSingle.
        /// The float is widened to double.
        /// </summary>
        private static bool ParsePrimaryVoltage(string[] returnValue, VoltagePlusMinus value, out double result)
        {
            CDatagram datagram = new CDatagram(Convert.FromBase64String(returnValue[0]));
            if (datagram.Block.Length <= 45)
            {
                result = 0d;
                return false;
            }
            result = value == VoltagePlusMinus.Positive
                ? DataConverter.ToSingle(datagram.Block, 65, false)
                : DataConverter.ToSingle(datagram.Block, 69, false);
            return true;
        }

        /// <summary>
        /// Uses the same decoding as ParsePrimaryVoltage, with offset 73 for Positive and offset 77
        /// otherwise.
        /// </summary>
        private static bool ParseSecondaryVoltage(string[] returnValue, VoltagePlusMinus value, out double result)
        {
            CDatagram datagram = new CDatagram(Convert.FromBase64String(returnValue[0]));
            if (datagram.Block.Length <= 45)
            {
                result = 0d;
                return false;
            }
            result = value == VoltagePlusMinus.Positive
                ? DataConverter.ToSingle(datagram.Block, 73, false)
                : DataConverter.ToSingle(datagram.Block, 77, false);
            return true;
        }

        /// <summary>
        /// AO and LoopCurrent readings are always labelled mA, and Percent readings %, whatever the
        /// device sends. Any other item needs the unit as the second array element, so {"4.2",
        /// "kPa"} gives 4.2 kPa. A missing unit, an empty array or an unparsable number gives
        /// ValueAndUnit.Empty and false.
        /// </summary>
        private static bool ParseHartValue(string[] returnValue, HartProcessItem item, out ValueAndUnit result)
        {
            if (returnValue.Length != 0)
            {
                double value;
                if (iAnalyzer.ICStringToDouble(returnValue[0], out value))
                {
                    if (item == HartProcessItem.AO || item == HartProcessItem.LoopCurrent)
                    {
                        result = new ValueAndUnit(value, "mA");
                        return true;
                    }
                    if (item == HartProcessItem.Percent)
                    {
                        result = new ValueAndUnit(value, "%");
                        return true;
                    }
                    if (returnValue.Length > 1)
                    {
                        result = new ValueAndUnit(value, returnValue[1]);
                        return true;
                    }
                }
            }
            result = ValueAndUnit.Empty;
            return false;
        }

        /// <summary>
        /// Expects at least three comma fields: the first is not read, the second is Base64
        /// protobuf data and the third its CRC-CCITT checksum as a decimal integer. The payload is
        /// deserialized with protobuf-net only when the CRCEntity sum matches. A mismatch returns
        /// null and false, and a non-numeric checksum throws.
        /// </summary>
        private static bool ParseProtoBuf<T>(string[] returnValue, out T result) where T : class
        {
            result = default(T);
            string[] parts = returnValue[0].Split(',');
            if (parts.Length > 2)
            {
                char[] chars = parts[1].ToCharArray();
                byte[] data = Convert.FromBase64CharArray(chars, 0, chars.Length);
                int checksum = Convert.ToInt32(parts[2]);
                CRCEntity crc = new CRCEntity(CRCCoding.CCITT);
                if (crc.SumCcitt(data) == checksum)
                {
                    Stream stream = new MemoryStream(data);
                    // The as cast yields null when the deserialized object is not a T, yet the
                    // method still returns true.
                    result = Serializer.Deserialize(typeof(T), stream) as T;
                    return true;
                }
            }
            return false;
        }
    }
}
