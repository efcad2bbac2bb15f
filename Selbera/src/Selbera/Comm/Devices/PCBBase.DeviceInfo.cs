using System;
using System.Collections.Generic;
using System.Text;
using Selbera.Comm.Commander;
using Selbera.Comm.Commander.CPPI;
using Selbera.Comm.Core;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Devices.Assistant;
using Selbera.Comm.Devices.PCB.Data;
using Selbera.Domain;
using Selbera.Domain.DataProcessing;
using Selbera.Domain.Thermology;
using HartProcessItem = Selbera.Comm.Devices.PCB.Data.HartProcessItem;

namespace Selbera.Comm.Devices
{
    public partial class PCBBase : SCPI_ECHO_BaseDevice
    {
        /// <summary>
        /// Reads the calibration table from "CALI:SET?" and returns false if any field fails to
        /// parse, though Result still holds every item parsed so far.
        /// </summary>
        public iResponse<CalibrationInterfaceData> GetCalibrationParameter()
        {
            AnalyseReturnValueHandler<CalibrationInterfaceData> analyser = (string[] returnValue, out CalibrationInterfaceData Result) => 
            {
                // The reply may arrive quoted, so the quote marks are stripped before the comma
                // split.
                string calibrationDataString = returnValue[0].Replace("\"", string.Empty);

                // Layout: datas[0] is the point count p, datas[1] the temperature unit code, then
                // twelve blocks of p values each, one block per field.
                string[] datas = calibrationDataString.Split(new char[] { ',' });

                Result = new CalibrationInterfaceData();
                if (datas.Length > 0)
                {
                    bool b = true;
                    int p = 0;
                    int t = 0;
                    if (int.TryParse(datas[0], out p))
                    {
                        Result.PointCount = p;
                    }
                    else
                        b = false;
                    // datas[1] is read without a length check, so a reply with only one field
                    // throws here and does not return false.
                    if (int.TryParse(datas[1], out t))
                    {
                        Result.TemUnit = Unit.Parse(t);
                    }
                    else
                        b = false;

                    Result.CalibrationDataList = new List<CalibrationInterfaceDataItem>();
                    // If the count fails to parse, p stays 0 and no items are built, but b is
                    // already false so the call still fails.
                    for (int i = 0; i < p; i++)
                    {
                        double setpoint = 0;
                        double diffVlaue = 0;
                        double refTemper = 0;
                        double tgrdTemper = 0;
                        double internalTemper = 0;
                        double diffTemper = 0;
                        double ambientTemper = 0;
                        double uppPower = 0;
                        double lowPower = 0;
                        double fanPower = 0;
                        double volt = 0;
                        double curr = 0;

                        CalibrationInterfaceDataItem item = new CalibrationInterfaceDataItem();
                        
                        // Field k of point i sits at p * k + i + 2. With p = 3, point 1's
                        // reference temperature (k = 2) is at 3 * 2 + 1 + 2 = 9.
                        if (iAnalyzer.ICStringToDouble(datas[i + 2], out setpoint))
                            item.SetPoint = setpoint;
                        else
                            b = false;
                        
                        // Every index is read without a bound check, so a reply shorter than 12 *
                        // p + 2 fields throws rather than returning false.
                        if (iAnalyzer.ICStringToDouble(datas[p + i + 2], out diffVlaue))
                            item.DifferenceValue = diffVlaue;
                        else
                            b = false;

                        if (iAnalyzer.ICStringToDouble(datas[p * 2 + i + 2], out refTemper))
                            item.RefTemperature = refTemper;
                        else
                            b = false;

                        if (iAnalyzer.ICStringToDouble(datas[p * 3 + i + 2], out tgrdTemper))
                            item.TgrdTemperature = tgrdTemper;
                        else
                            b = false;

                        if (iAnalyzer.ICStringToDouble(datas[p * 4 + i + 2], out internalTemper))
                            item.InternalTemperature = internalTemper;
                        else
                            b = false;

                        if (iAnalyzer.ICStringToDouble(datas[p * 5 + i + 2], out diffTemper))
                            item.DifferenceTemperature = diffTemper;
                        else
                            b = false;

                        if (iAnalyzer.ICStringToDouble(datas[p * 6 + i + 2], out ambientTemper))
                            item.AmbientTemperature = ambientTemper;
                        else
                            b = false;

                        if (iAnalyzer.ICStringToDouble(datas[p * 7 + i + 2], out uppPower))
                            item.UpperPower = uppPower;
                        else
                            b = false;

                        if (iAnalyzer.ICStringToDouble(datas[p * 8 + i + 2], out lowPower))
                            item.LowerPower = lowPower;
                        else
                            b = false;

                        if (iAnalyzer.ICStringToDouble(datas[p * 9 + i + 2], out fanPower))
                            item.FanPower = fanPower;
                        else
                            b = false;

                        if (iAnalyzer.ICStringToDouble(datas[p * 10 + i + 2], out volt))
                            item.Voltage = volt;
                        else
                            b = false;

                        if (iAnalyzer.ICStringToDouble(datas[p * 11 + i + 2], out curr))
                            item.ElectricCurrent = curr;
                        else
                            b = false;

                        Result.CalibrationDataList.Add(item);
                    }

                    if (b)
                    {
                        return true;
                    }
                }
                return false;
            };
            return Execute(analyser, "CALI:SET?");
        }
        
#if PCB_SYS_DIALECT // GetSystemTime: the same method stands in PCBBase.ControlAndElectricity with the DIAGnostic/SYSTem command that PCBBase.CppiAndHelpers (GetName/GetSN) and 006 use; this SYS: copy stays out of the build.
        public iResponse<DateTime> GetSystemTime()
        {
            AnalyseReturnValueHandler<DateTime> analyse = (string[] returnValue, out DateTime result) =>
            {
                if (returnValue[0].Length > 0)
                {
                    // Skips the first comma-separated field and its comma, so for "x,2020-01-01
                    // 10:00" the clock text starts at index 2.
                    int sign = (returnValue[0].Split(',')[0] + ",").Length;

                    string clockString = returnValue[0].Substring(sign);

                    // A bare "?" in place of the clock yields MaxValue, and unparsable text yields
                    // MinValue. Both still count as success, so check for these sentinels.
                    if (clockString == "?")
                        result = DateTime.MaxValue;
                    else
                    {
                        if (!DateTime.TryParse(clockString, out result))
                        {
                            result = DateTime.MinValue;
                        }
                    }
                    return true;
                }
                result = DateTime.MinValue;
                return false;
            };
            return Execute(analyse, "SYS:TIME?");
        }
#endif


#if PCB_SYS_DIALECT // KeyboardLocked: its fallback (FunctionMethodHandler, KeyboardLock(out bool).Success) belongs to an older device layer that is not in the repository; left out of the build.
        public iResponse KeyboardLocked
        {
            get
            {
                // The fallback path asks KeyboardLock directly and returns null when that call
                // fails.
                FunctionMethodHandler function = (externlDevice) =>
                {
                    bool result;
                    if (KeyboardLock(out result).Success)
                    {
                        return result;
                    }
                    return null;
                };

                AnalyseReturnValueHandler<bool> analyse = (string[] returnValue, out bool result) =>
                {
                    if (returnValue[0].Length > 0)
                    {
                        // Only the first comma field is converted. Convert.ToBoolean accepts
                        // "True" or "False" in any case and throws on anything else, such as "1".
                        result = Convert.ToBoolean(returnValue[0].Split(',')[0]);
                        return true;
                    }
                    result = false;
                    return false;
                };

                return OnExecute(analyse, function, "SYS:LOCK?");
            }
        }
#endif

        public virtual iResponse<Dictionary<string, string>> GetSysDebugInfo()
        {
            // The reply has the form "key:value#key:value". An entry without exactly one colon
            // fails the whole parse.
            AnalyseReturnValueHandler<Dictionary<string, string>> analyser = (string[] returnValue, out Dictionary<string, string> result) =>
            {
                result = new Dictionary<string, string>();
                if (returnValue[0].Length > 0)
                {
                    string[] equations = returnValue[0].Split(new char[] { '#' });
                    foreach (string item in equations)
                    {
                        string[] pair = item.Split(new char[] { ':' });
                        if (pair.Length != 2)
                            return false;

                        // A repeated key makes Dictionary.Add throw rather than return false.
                        result.Add(pair[0], pair[1]);
                    }
                    return true;
                }

                return false;
            };

            return OnExecute(analyser, "SYS:DEBUG?");
        }

#if PCB_SYS_DIALECT // GetSerialNumber, GetDevType: the same method stands in PCBBase.FilesAndMaintenance with the DIAGnostic/SYSTem command that PCBBase.CppiAndHelpers (GetName/GetSN) and 006 use; this SYS: copy stays out of the build.
        public virtual iResponse<string> GetSerialNumber()
        {
            AnalyseReturnValueHandler<string> analyser = (string[] returnValue, out string result) =>
            {
                // The reply is Base64 text that wraps a CDatagram, and its Block holds the ASCII
                // serial number. Invalid Base64 throws from FromBase64String.
                CDatagram cResult = new CDatagram(Convert.FromBase64String(returnValue[0]));
                if (cResult.Block.Length > 0)
                {
                    result = Encoding.ASCII.GetString(cResult.Block);
                    return true;
                }
                else
                {
                    result = string.Empty;
                    return false;
                }
            };
            // This command string ends with a NUL character, unlike the other commands here.
            return OnExecute(analyser, "SYS:SERI?\0");
        }

        public virtual iResponse<string> GetDevType()
        {
            AnalyseReturnValueHandler<string> analyser = (string[] returnValue, out string result) =>
            {
                CDatagram cResult = new CDatagram(Convert.FromBase64String(returnValue[0]));
                if (cResult.Block.Length > 0)
                {
                    result = Encoding.ASCII.GetString(cResult.Block);
                    return true;
                }
                else
                {
                    result = string.Empty;
                    return false;
                }
            };
            return OnExecute(analyser, "SYS:TYPE?");
        }
#endif

        public iResponse<byte> GetSystemMode()
        {
            AnalyseReturnValueHandler<byte> analyser = (string[] returnValue, out byte result) =>
            {
                result = 0;
                CDatagram cResult = new CDatagram(Convert.FromBase64String(returnValue[0]));
                if (cResult.Block.Length > 0)
                {
                    result = cResult.Block[0];
                    return true;
                }
                else
                    return false;
            };
            return Execute(analyser, "SYS:MODE?");
        }

        public iResponse<byte> GetHardwareState()
        {
            AnalyseReturnValueHandler<byte> analyser = (string[] returnValue, out byte result) =>
            {
                CDatagram cResult = new CDatagram(Convert.FromBase64String(returnValue[0]));
                if (cResult.Block.Length > 0)
                {
                    result = cResult.Block[0];
                    return true;
                }
                else
                {
                    result = 0;
                    return false;
                }
            };

            return OnExecute(analyser, "SYS:HARD?");
        }

        public virtual iResponse<string> GetVersionString()
        {
            AnalyseReturnValueHandler<string> analyser = (string[] returnValue, out string result) =>
            {
                // The first reply field is returned as the version as-is, with no trimming or
                // parsing.
                if (returnValue.Length > 0)
                {
                    result = returnValue[0];
                    return true;
                }
                result = string.Empty;
                return false;
            };
            return OnExecute(analyser, "SYS:VERS?");
        }

        public virtual iResponse<ValueAndUnit> GetHartValue(HartProcessItem item)
        {
            AnalyseReturnValueHandler<ValueAndUnit> analyse = (string[] returnValue, out ValueAndUnit result) =>
            {
                if (returnValue.Length > 0)
                {
                    double value = double.NaN;
                    if (iAnalyzer.ICStringToDouble(returnValue[0], out value))
                    {
                        // AO and LoopCurrent are always reported in mA, and Percent in %. Any
                        // other item takes its unit from the second reply field and fails without
                        // one.
                        if (item == HartProcessItem.AO || item == HartProcessItem.LoopCurrent)
                        {
                            result = new ValueAndUnit(value, "mA");
                            return true;
                        }
                        else if (item == HartProcessItem.Percent)
                        {
                            result = new ValueAndUnit(value, "%");
                            return true;
                        }
                        else
                        {
                            if (returnValue.Length > 1)
                            {
                                result = new ValueAndUnit(value, returnValue[1]);
                                return true;
                            }
                        }
                    }
                }
                result = ValueAndUnit.Empty;
                return false;
            };
            // The command argument is the enum member name, so renaming a HartProcessItem member
            // changes what is sent.
            return Execute(analyse, "HART:PV? " + item.ToString());
        }

        #region 数采通道信息
        /// <summary>
        /// The query asks for six fields in a fixed order. The returnValue indices below depend on
        /// that order and must change with it.
        /// </summary>
        public virtual iResponse<LogIIT01ChannelInfoData> ReadDeviceChannelInformation(int channelCount)
        {
            AnalyseReturnValueHandler<LogIIT01ChannelInfoData> analyser = (returnValue, out result) =>
            {
                result = new LogIIT01ChannelInfoData();

                int iDecimal;
                int ch12Decimal;
                int extDecimal;
                ExternalSensorState extChannelState;
                ElectricityItemType[] itemTypes;
                Unit tunit = TemperatureUnit.C;
                if (
                    ValidDecimalString(returnValue[0], out ch12Decimal)
                    && ValidDecimalString(returnValue[1], out iDecimal)
                    && ValidDecimalString(returnValue[2], out extDecimal)
                    && ValidItemString(returnValue[3], channelCount, out itemTypes)
                    && ValidExtChannel(returnValue[4], out extChannelState)
                    && ValidUnitString(returnValue[5], out tunit)
                    )
                {
                    result.CH1CH2Decimal = ch12Decimal;
                    result.CH1Item = itemTypes[0];
                    result.CH2Item = itemTypes[1];
                    // The reply carries either 2 or 4 channel items. Channels 3 and 4 are set only
                    // when more than two are present.
                    if (itemTypes.Length > 2)
                    {
                        result.CH3Item = itemTypes[2];
                        result.CH4Item = itemTypes[3];
                    }

                    result.EXTDecimal = extDecimal;
                    result.INIDecimal = iDecimal;
                    result.IsContactedEXT = extChannelState.Enable;
                    result.TUnit = tunit.Display;
                    return true;
                }
                return false;
            };
            return Execute(analyser, "MEAS:SET? \"Decimal,CH1CH2\",\"Decimal,IN\",\"Decimal\",\"Item\",\"External,Enable\",\"TUnit\"");
        }
        #endregion
    }
}
