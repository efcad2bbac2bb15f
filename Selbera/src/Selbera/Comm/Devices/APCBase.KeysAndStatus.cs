/*
 * Sends text commands to the device through Execute and turns the replies into typed results: key
 * presses, restart, battery and charging readings, two memory self-tests, a flash page read-back
 * and pressure readings. Most methods follow one pattern: send a command, keep the raw iResult in
 * a list, pass it to AnalyseResult, then map the reply text to a value or a fault code. A reply
 * that cannot be used is retried after sleeping RetryTimeSpan, for RetryCount + 1 attempts in all.
 * Every return hands the caller the list of all attempts, with either the value or the latest
 * error code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO.Ports;
using Selbera.Comm.Devices.Interface;
using Selbera.Comm.Commander;
using Selbera.Comm.Commander.Attributes;
using Selbera.Comm.Commander.Resource;
using Selbera.Comm.Commander.ConST;
using Selbera.Domain.Common;
using Selbera.Domain.DataProcessing;
using Selbera.Domain.Mechanics;

using Selbera.Comm.Data.Common;
using Selbera.Comm.Data.APC;

namespace Selbera.Comm.Devices
{
    public partial class APCBase : ConSTBaseDevice,
        IVersionReadable, IVersionStringReadable,
        IDevTypeModifiable, ISerialNumberModifiable, IDevGUIDModifiable, IManufactureDateModifiable, ISystemDateTimeModifiable,
        IContinuousUploadable, IKeyboardLockable, IRestartable,
        IPressureMeasurementReadable,
        IPressureControllerDataReadable_PressureData, IPressureControllerDataReadable_AllData,
        IPressureRangeReadable, IPressureRangeDetailedInfoReadable, ISupplyPressureMeasurementReadable,
        IVacuumPressureMeasurementReadable, IAtmosReadable,IPressureUnitModifiable, IPressureZeroable,
        IPressureSetValueModifiable, IPressureControlRangeModifiable, IPressureStableStateReadable,
        IPressureControlModeModifiable, IPressureTypeModifiable, IVentPressureModifiable,IVentable,
        IExternalPressureModuleSupportable,
        IMeasureItemChangable_mA,IMeasureItemChangable_V,IMeasureItemChangable_Switch,
        ISourceItemChangable_mAByExternalPower,ISourceItemChangable_mAByInnerPower,
        IMeasureValueReadable,IMeasureValueReadable_mA,IMeasureValueReadable_V,IMeasureValueReadable_Switch,
        ISourceValueModifiable_mA,
        I24VStateChangable
    {
        /// <summary>
        /// Maps the key code the device reports to a KeyValues member: "0" to "9" give the digits,
        /// "10" to "31" give the named keys, and "NULL" gives KeyValues.NULL. A reply with no case,
        /// such as "20", matches nothing, so the loop retries. When the attempts run out, it
        /// returns whatever error code the last AnalyseResult call left, because no fault is set
        /// for an unknown code here.
        /// </summary>
        public iResponse<KeyValues> GetKeyValue()
        {
            // Collects the raw result of every attempt, so the caller can inspect each exchange
            // whether or not it succeeded.
            List<iResult> results = new List<iResult>();
            // Each AnalyseResult call overwrites this, so the value returned after the loop
            // reflects the final attempt unless a later line replaces it.
            iErrorCode errorCode = new iErrorCode();
            string cmd = "OKEYVALUE";
            // The loop has no condition and ends only by returning or by the break below. With
            // RetryCount 2, attempts run at i = 0, 1 and 2 with two sleeps between them, and then
            // 3 > 2 breaks.
            for (int i = 0; true;i++ )
            {
                iResult result = Execute(RWMark.Read, cmd);
                results.Add(result);

                string response = string.Empty;
                // AnalyseResult puts the reply text for cmd into response and reports whether it
                // succeeded. The same numeric arguments recur in every single-value read in this
                // file.
                if (AnalyseResult(out response, out errorCode, result, cmd, 4, 3))
                {
                    switch (response)
                    {
                        case "0": return new iResponse<KeyValues>(results, KeyValues.NUM0);
                        case "1": return new iResponse<KeyValues>(results, KeyValues.NUM1);
                        case "2": return new iResponse<KeyValues>(results, KeyValues.NUM2);
                        case "3": return new iResponse<KeyValues>(results, KeyValues.NUM3);
                        case "4": return new iResponse<KeyValues>(results, KeyValues.NUM4);
                        case "5": return new iResponse<KeyValues>(results, KeyValues.NUM5);
                        case "6": return new iResponse<KeyValues>(results, KeyValues.NUM6);
                        case "7": return new iResponse<KeyValues>(results, KeyValues.NUM7);
                        case "8": return new iResponse<KeyValues>(results, KeyValues.NUM8);
                        case "9": return new iResponse<KeyValues>(results, KeyValues.NUM9);
                        case "10": return new iResponse<KeyValues>(results, KeyValues.NEG);
                        case "11": return new iResponse<KeyValues>(results, KeyValues.DOT);
                        case "12": return new iResponse<KeyValues>(results, KeyValues.F1);
                        case "13": return new iResponse<KeyValues>(results, KeyValues.F2);
                        case "14": return new iResponse<KeyValues>(results, KeyValues.F3);
                        case "15": return new iResponse<KeyValues>(results, KeyValues.F4);
                        case "16": return new iResponse<KeyValues>(results, KeyValues.UP);
                        case "17": return new iResponse<KeyValues>(results, KeyValues.DOWN);
                        case "18": return new iResponse<KeyValues>(results, KeyValues.LEFT);
                        case "19": return new iResponse<KeyValues>(results, KeyValues.RIGHT);
                        case "24": return new iResponse<KeyValues>(results, KeyValues.HART);
                        case "25": return new iResponse<KeyValues>(results, KeyValues.STANDBY);
                        case "26": return new iResponse<KeyValues>(results, KeyValues.SETUP);
                        case "27": return new iResponse<KeyValues>(results, KeyValues.SAVE);
                        case "28": return new iResponse<KeyValues>(results, KeyValues.TASK);
                        case "29": return new iResponse<KeyValues>(results, KeyValues.VENT);
                        case "30": return new iResponse<KeyValues>(results, KeyValues.ENTER);
                        case "31": return new iResponse<KeyValues>(results, KeyValues.ESC);
                        case "NULL": return new iResponse<KeyValues>(results, KeyValues.NULL);
                    }
                }

                // i + 1 is the number of attempts made so far. Breaking once it exceeds RetryCount
                // gives RetryCount + 1 attempts, or one attempt when RetryCount is zero or
                // negative.
                if (i + 1 > RetryCount)
                {
                    break;
                }
                else
                {
                    // Blocks the calling thread between attempts; no sleep follows the final
                    // attempt.
                    System.Threading.Thread.Sleep(RetryTimeSpan);
                }
            }

            // Reached only after every attempt failed, so the response carries no key value.
            return new iResponse<KeyValues>(results, errorCode);
        }

        /// <summary>
        /// Writes a key code to the device by sending the KeyValues member's underlying integer as
        /// text. The code the device receives therefore depends on the numeric values declared in
        /// KeyValues. A reply containing "OK" is success; any other analysed reply is marked
        /// Fault3002 and retried.
        /// </summary>
        public iResponse SetKeyValue(KeyValues keyValue)
        {
            List<iResult> results = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();
            string cmd = "OKEYVALUE";
            for (int i = 0; true; i++)
            {
                iResult result = Execute(RWMark.Write, cmd, ((int)keyValue).ToString() );
                results.Add(result);

                string response = string.Empty;
                if (AnalyseResult(out response, out errorCode, result, cmd, 4, 3))
                {
                    // This is a substring test, so any reply text that includes "OK" counts as
                    // success.
                    if (response.Contains("OK")) 
                        return new iResponse(results);
                    else
                        errorCode = iErrorCode.Fault3002;
                }

                if (i + 1 > RetryCount)
                {
                    break;
                }
                else
                {
                    System.Threading.Thread.Sleep(RetryTimeSpan);
                }
            }

            return new iResponse(results, errorCode);
        }

        /// <summary>
        /// Sends ORESET as a write with no arguments and treats a reply containing "OK" as success.
        /// Other analysed replies become Fault3002, and the command is sent again on each retry.
        /// </summary>
        public iResponse Restart()
        {
            List<iResult> results = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();
            string cmd = "ORESET";
            for (int i = 0; true; i++)
            {
                iResult result = Execute(RWMark.Write, cmd);
                results.Add(result);

                string response = string.Empty;
                if (AnalyseResult(out response, out errorCode, result, cmd, 4, 3))
                {
                    if (response.Contains("OK")) 
                        return new iResponse(results);
                    else
                        errorCode = iErrorCode.Fault3002;
                }

                if (i + 1 > RetryCount)
                {
                    break;
                }
                else
                {
                    System.Threading.Thread.Sleep(RetryTimeSpan);
                }
            }

            return new iResponse(results, errorCode);
        }

        /// <summary>
        /// Maps reply "1" to Online and "0" to Offline; any other text sets Fault3001 and retries.
        /// </summary>
        public iResponse<OnOFFLineState> ReadBatteryOnlineStatus()
        {
            List<iResult> results = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();
            string cmd = "OBATSTAT";
            for (int i = 0; true; i++)
            {
                iResult result = Execute(RWMark.Read, cmd);
                results.Add(result);

                string response = string.Empty;
                if (AnalyseResult(out response, out errorCode, result, cmd, 4, 3))
                {
                    switch (response)
                    {
                        case "1": return new iResponse<OnOFFLineState>(results, OnOFFLineState.Online);
                        case "0": return new iResponse<OnOFFLineState>(results, OnOFFLineState.Offline);
                        // Replaces the code from AnalyseResult, so the caller can tell an
                        // unexpected value apart from a failure that AnalyseResult itself
                        // reported.
                        default: errorCode = iErrorCode.Fault3001;
                            break;
                    }
                }

                if (i + 1 > RetryCount)
                {
                    break;
                }
                else
                {
                    System.Threading.Thread.Sleep(RetryTimeSpan);
                }
            }

            return new iResponse<OnOFFLineState>(results, errorCode);
        }

        /// <summary>
        /// Reads several voltages from one reply and returns them as a list in the order the fields
        /// arrive.
        /// </summary>
        public iResponse<List<double>> GetBatteryVoltage()
        {
            List<iResult> results = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();
            string cmd = "MBATVOLTAGE";
            for (int i = 0; true; i++)
            {
                iResult result = Execute(RWMark.Read, cmd);
                results.Add(result);

                string[] response = new string[] { };
                // The array overload of AnalyseResult fills response with separate fields; its
                // arguments differ from those of the single-value reads.
                if (AnalyseResult(out response, out errorCode, result, cmd, 11, 3, 7))
                {
                    List<double> voltages = new List<double>();
                    foreach (string res in response)
                    {
                        double value = 0;
                        // The first field that fails to parse ends the call at once with
                        // Fault3001, without retrying, and returns the values parsed so far. For
                        // example, fields "3.7", "x", "3.8" return a list holding only 3.7.
                        if (DataConverter.ICStringToDouble(res, out value)) voltages.Add(value);
                        else return new iResponse<List<double>>(results, iErrorCode.Fault3001, voltages);
                    }
                    // If the analysis succeeds with no fields, the foreach does nothing and an
                    // empty list is returned as a success.
                    return new iResponse<List<double>>(results, voltages);
                }

                if (i + 1 > RetryCount)
                {
                    break;
                }
                else
                {
                    System.Threading.Thread.Sleep(RetryTimeSpan);
                }
            }

            return new iResponse<List<double>>(results, errorCode);
        }

        /// <summary>
        /// Uses the same mapping as the battery status: "1" is Charging, "0" is NotCharging, and
        /// anything else sets Fault3001 and retries.
        /// </summary>
        public iResponse<BatteryChartingState> GetBatteryChargingState()
        {
            List<iResult> results = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();
            string cmd = "OCHARGSTAT";
            for (int i = 0; true; i++)
            {
                iResult result = Execute(RWMark.Read, cmd);
                results.Add(result);

                string response = string.Empty;
                if (AnalyseResult(out response, out errorCode, result, cmd, 4, 3))
                {
                    switch (response)
                    {
                        case "1": return new iResponse<BatteryChartingState>(results, BatteryChartingState.Charging);
                        case "0": return new iResponse<BatteryChartingState>(results, BatteryChartingState.NotCharging);
                        default: errorCode = iErrorCode.Fault3001;
                            break;
                    }
                }

                if (i + 1 > RetryCount)
                {
                    break;
                }
                else
                {
                    System.Threading.Thread.Sleep(RetryTimeSpan);
                }
            }

            return new iResponse<BatteryChartingState>(results, errorCode);
        }

        /// <summary>
        /// Parses the single reply field as a double. Text that does not parse sets Fault3001 and
        /// is retried rather than returned.
        /// </summary>
        public iResponse<double> GetChargeCurrent()
        {
            List<iResult> results = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();
            string cmd = "MCHARGCURRENT";
            for (int i = 0; true; i++)
            {
                iResult result = Execute(RWMark.Read, cmd);
                results.Add(result);

                string response = string.Empty;
                if (AnalyseResult(out response, out errorCode, result, cmd, 4, 3))
                {
                    double value = 0;
                    if (DataConverter.ICStringToDouble(response, out value)) return new iResponse<double>(results, value);
                    else errorCode = iErrorCode.Fault3001;
                }

                if (i + 1 > RetryCount)
                {
                    break;
                }
                else
                {
                    System.Threading.Thread.Sleep(RetryTimeSpan);
                }
            }

            return new iResponse<double>(results, errorCode);
        }

        /// <summary>
        /// Writes OFM24V10TEST with the argument "88" and treats a reply containing "OK" as
        /// success. No status value is returned: the caller learns only success, Fault3002, or the
        /// code from AnalyseResult.
        /// </summary>
        public iResponse GetFerroelectricStatus()
        {
            List<iResult> results = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();
            string cmd = "OFM24V10TEST";
            for (int i = 0; true; i++)
            {
                iResult result = Execute(RWMark.Write, cmd ,"88");
                results.Add(result);

                string response = string.Empty;
                if (AnalyseResult(out response, out errorCode, result, cmd, 4, 3))
                {
                    if (response.Contains("OK")) 
                        return new iResponse(results);
                    else
                        errorCode = iErrorCode.Fault3002;
                }

                if (i + 1 > RetryCount)
                {
                    break;
                }
                else
                {
                    System.Threading.Thread.Sleep(RetryTimeSpan);
                }
            }

            return new iResponse(results, errorCode);
        }
        /// <summary>
        /// Follows the same write-and-check pattern as GetFerroelectricStatus, using OFLASHTEST
        /// with the same "88" argument.
        /// </summary>
        public iResponse GetFlashMemoryStatus()
        {
            List<iResult> results = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();
            string cmd = "OFLASHTEST";
            for (int i = 0; true; i++)
            {
                iResult result = Execute(RWMark.Write, cmd, "88");
                results.Add(result);

                string response = string.Empty;
                if (AnalyseResult(out response, out errorCode, result, cmd, 4, 3))
                {
                    if (response.Contains("OK")) 
                        return new iResponse(results);
                    else
                        errorCode = iErrorCode.Fault3002;
                }

                if (i + 1 > RetryCount)
                {
                    break;
                }
                else
                {
                    System.Threading.Thread.Sleep(RetryTimeSpan);
                }
            }

            return new iResponse(results, errorCode);
        }
        /// <summary>
        /// Writes a page request and reads the reply back, without using AnalyseResult. The page
        /// number is sent Base64-encoded, and success requires the read reply to echo the same four
        /// bytes at offsets 10 to 13.
        /// </summary>
        public iResponse GetFlashMemoryState()
        {
            List<iResult> results = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();

            int page = 1601;
            // BitConverter uses the machine's byte order. On a little-endian machine, 1601 becomes
            // bytes 41 06 00 00 hex, which encode to "QQYAAA==". The comparison below uses this
            // same array, so both sides share that order.
            byte[] pageBytes = BitConverter.GetBytes(page);
            string strPageBytes = Convert.ToBase64String(pageBytes, 0, pageBytes.Length, Base64FormattingOptions.None);
            string cmd = "ONANDPAGE";
            string cmdRes = "ONANDPAGE";
            for (int i = 0; true; i++)
            {
                // Both exchanges pass their own iPolicy to Execute. The write carries "10", "0"
                // and the encoded page.
                iResult result = Execute(new iPolicy(2000,300,1), RWMark.Write, cmd, "10", "0", strPageBytes);
                results.Add(result);
                // The read runs only when the write result is correct. Otherwise Fault3001 is set
                // and the next attempt starts again from the write.
                if (result.IsCorrect)
                {
                    iResult nandResult = Execute(new iPolicy(2000, 300, 1), RWMark.Read, cmdRes, "10");
                    results.Add(nandResult);
                    byte[] bufRead = nandResult.GetResultBytes();
                    // A null reply, or one shorter than 14 bytes, yields an empty array. That
                    // fails the length check below and sets Fault3001 rather than Fault3002.
                    byte[] pageBytesRead = (bufRead != null && bufRead.Length >= 14) ? new byte[] { bufRead[10], bufRead[11], bufRead[12], bufRead[13] } : new byte[0];
                    bool isEqual = true;
                    // pageBytes always has four elements, so this check fails only when the read
                    // reply was too short.
                    if (pageBytes.Length > 0 && pageBytes.Length == pageBytesRead.Length)
                    {
                        for (int k = 0; k < pageBytes.Length; k++)
                        {
                            // The first differing byte sets Fault3002 and stops the comparison.
                            // The loop then repeats both the write and the read.
                            if (pageBytes[k] != pageBytesRead[k])
                            {
                                errorCode = iErrorCode.Fault3002;
                                isEqual = false;
                                break;
                            }
                        }
                        if (isEqual) return new iResponse(results);
                    }
                    else errorCode = iErrorCode.Fault3001;
                }
                else errorCode = iErrorCode.Fault3001;

                if (i + 1 > RetryCount)
                {
                    break;
                }
                else
                {
                    System.Threading.Thread.Sleep(RetryTimeSpan);
                }
            }

            return new iResponse(results, errorCode);
        }

        /// <summary>
        /// Reads a pressure value and its unit from two reply fields. A unit string that
        /// PressureUnit does not recognise is not treated as an error: the value is returned tagged
        /// as kPa.
        /// </summary>
        public iResponse<Pressure> GetPressure()
        {
            List<iResult> results = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();
            string cmd = "CPV";
            for (int i = 0; true; i++)
            {
                iResult result = Execute(RWMark.Read, cmd);
                results.Add(result);

                string[] response = new string[] { };
                if (AnalyseResult(out response, out errorCode, result, cmd, 5, 3, 2))
                {
                    double value = double.NaN;
                    // Only field 0 is checked as a number. An unparsable value sets Fault3001 and
                    // retries.
                    if (iAnalyzer.ICStringToDouble(response[0], out value))
                    {
                        if (PressureUnit.IsUnit(response[1]))
                            return new iResponse<Pressure>(results, new Pressure(value, PressureUnit.Parse(response[1])));
                        else
                            return new iResponse<Pressure>(results, new Pressure(value, PressureUnit.kPa));
                    }
                    else errorCode = iErrorCode.Fault3001;
                }

                if (i + 1 > RetryCount)
                {
                    break;
                }
                else
                {
                    System.Threading.Thread.Sleep(RetryTimeSpan);
                }
            }

            return new iResponse<Pressure>(results, errorCode);
        }

        /// <summary>
        /// Differs from GetPressure in two ways: it sends the argument "1" with CPV, and it treats
        /// an unrecognised unit as Fault3001, retried like a bad number, instead of defaulting to
        /// kPa.
        /// </summary>
        public iResponse<Pressure> GetPressure_CurrentUnit()
        {
            List<iResult> results = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();
            string cmd = "CPV";
            for (int i = 0; true; i++)
            {
                iResult result = Execute(RWMark.Read, cmd, "1");
                results.Add(result);

                string[] response = new string[] { };
                if (AnalyseResult(out response, out errorCode, result, cmd, 5, 3, 2))
                {
                    double value = double.NaN;
                    if (iAnalyzer.ICStringToDouble(response[0], out value))
                    {
                        if (PressureUnit.IsUnit(response[1]))
                            return new iResponse<Pressure>(results, new Pressure(value, PressureUnit.Parse(response[1])));
                        else
                            errorCode = iErrorCode.Fault3001;
                    }
                    else
                    {
                        errorCode = iErrorCode.Fault3001;
                    }
                }

                if (i + 1 > RetryCount)
                {
                    break;
                }
                else
                {
                    System.Threading.Thread.Sleep(RetryTimeSpan);
                }
            }

            return new iResponse<Pressure>(results, errorCode);
        }

        
        /// <summary>
        /// Reads controller data and extracts current pressure, target pressure and stability. It
        /// accepts two reply layouts from a single exchange. The first is tried with arguments 11,
        /// 3, 8; only when that analysis reports Fault2001 is the same result analysed again with
        /// 9, 3, 6. Both pressures are always tagged kPa, whatever the device sends.
        /// </summary>
        public iResponse<PressureControllerData_PressureData> GetPressureControllerData_PressureData()
        {
            List<iResult> results = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();
            string cmd = "OALLCTRLDATA";
            for (int i = 0; true; i++)
            {
                iResult result = Execute(RWMark.Read, cmd);
                results.Add(result);

                string[] response = new string[] { };
                // In the first layout, field 0 is current pressure, field 3 is target pressure and
                // field 4 is the stable flag; the other fields are not read.
                if (AnalyseResult(out response, out errorCode, result, cmd, 11, 3, 8))
                {
                    bool parsed = true;
                    // Starts from Empty, so a pressure that fails to parse keeps its empty value
                    // while the other fields are still read. The whole result is discarded if
                    // parsed ends up false.
                    PressureControllerData_PressureData pressureData = PressureControllerData_PressureData.Empty;

                    double currentPressure = double.NaN;
                    if (!iAnalyzer.ICStringToDouble(response[0], out currentPressure)) parsed = false;
                    else pressureData.CurrentPressure = new Pressure(currentPressure, PressureUnit.kPa);

                    double targetPressure = double.NaN;
                    if (!iAnalyzer.ICStringToDouble(response[3], out targetPressure)) parsed = false;
                    else pressureData.TargetPressure = new Pressure(targetPressure, PressureUnit.kPa);

                    // The stable flag never causes a failure: "0" and "1" map to Unstable and
                    // Stable, and any other text maps to Unknown.
                    if (response[4] == "0") pressureData.StableState = PressureStableState.Unstable;
                    else if (response[4] == "1") pressureData.StableState = PressureStableState.Stable;
                    else pressureData.StableState = PressureStableState.Unknown;

                    if (parsed) return new iResponse<PressureControllerData_PressureData>(results, pressureData);
                    else errorCode = iErrorCode.Fault3001;
                }
                else if (errorCode == iErrorCode.Fault2001)
                {
                    // Reuses the same iResult instead of sending the command again. This call
                    // overwrites errorCode, so if it fails, its code is the one returned after the
                    // last attempt.
                    if (AnalyseResult(out response, out errorCode, result, cmd, 9, 3, 6))
                    {
                        bool parsed = true;
                        PressureControllerData_PressureData pressureData = PressureControllerData_PressureData.Empty;

                        double currentPressure = double.NaN;
                        if (!iAnalyzer.ICStringToDouble(response[0], out currentPressure)) parsed = false;
                        else pressureData.CurrentPressure = new Pressure(currentPressure, PressureUnit.kPa);

                        double targetPressure = double.NaN;
                        // In the second layout, target pressure is field 1 and the stable flag is
                        // field 2.
                        if (!iAnalyzer.ICStringToDouble(response[1], out targetPressure)) parsed = false;
                        else pressureData.TargetPressure = new Pressure(targetPressure, PressureUnit.kPa);

                        if (response[2] == "0") pressureData.StableState = PressureStableState.Unstable;
                        else if (response[2] == "1") pressureData.StableState = PressureStableState.Stable;
                        else pressureData.StableState = PressureStableState.Unknown;

                        if (parsed)
                            return new iResponse<PressureControllerData_PressureData>(results, pressureData);
                        else
                            errorCode = iErrorCode.Fault3001;
                    }
                }

                if (i + 1 > RetryCount)
                {
                    break;
                }
                else
                {
                    System.Threading.Thread.Sleep(RetryTimeSpan);
                }
            }

            // Returns the code from the last attempt, which may come from either layout's analysis
            // or from a parse failure.
            return new iResponse<PressureControllerData_PressureData>(results, errorCode);
        }
    }
}
