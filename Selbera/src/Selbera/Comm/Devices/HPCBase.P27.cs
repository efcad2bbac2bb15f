/*
 * Sends P27-specific SCPI queries and commands through the inherited execute helpers and turns the
 * text replies into typed values. The two identity methods read the comma-separated "*IDN?" reply,
 * taking the product type from the first field and the serial number from the third. SetLanguages
 * reads the device's current language list first, edits it and writes the whole list back, so it
 * depends on GetLanguages succeeding. GetP27PressureControllerData_AllData runs its own retry loop
 * while holding the base class's ExecuteLock and parses a semicolon-separated reply into one
 * PressureControllerData_AllData snapshot.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Selbera.IO.USB;
using Selbera.Domain.DataProcessing;
using Selbera.Domain.Electricity;
using Selbera.Domain.Measuring;
using Selbera.Domain.Mechanics;
using Selbera.Comm.Commander;
using Selbera.Comm.CommUtil;
using Selbera.Comm.Data;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Data.HPC;
using Selbera.Comm.Devices.Data;
using Selbera.Comm.Devices.Data.DrawingObject;
using Selbera.Comm.Devices.Data.HPS;
using Selbera.Comm.Devices.Data.OILHourMeter;
using Selbera.Comm.Devices.DataLogger;
using Selbera.Comm.Devices.HPCTask;
using Selbera.Comm.Devices.HPS;
using Selbera.Comm.Devices.Interface;
using Selbera.Comm.Devices.Interface.HPC;
using Selbera.Comm.Devices.Interface.HPS;
using Selbera.Comm.Devices.Moduel;
using Selbera.Comm.HartProtocal;
using Selbera.Comm.HartProtocal.Utility;
using Selbera.Comm.Devices.Interface.CDP;

namespace Selbera.Comm.Devices
{
    public partial class HPCBase :
        SCPI_ECHO_BaseDevice,
        IResettable,//系统
        IVersionStringReadable,
        ISerialNumberModifiable,
        IDevTypeModifiable,
        IKeyboardLockable,
        ISystemDateTimeModifiable,
        IBuzzerSettable,

        IPressureControllerDataReadable_AllData,
        ISupplyPressureMeasurementReadable,
        IVacuumPressureMeasurementReadable,
        IAtmosReadable,

        IPressureControlRangeModifiable,
        IPressureSetValueModifiable,
        IPressureControlModeModifiable,
        IMeasureValueReadable_Switch,
        IPressureStableStateReadable,
        IVentPressureModifiable,

        IMeasureItemChangable_mA, IMeasureItemChangable_V, IMeasureItemChangable_Switch,
        IMeasureValueReadable
        , I24VStateChangable
    {
        private static int _vid = 11801;
        private static int _pid = 760;

        /// <summary>
        /// 由于以前的设计中还有Model810A，所以采用SCPI_ECHO_BaseDevice之后，这里要使用P27独有的指令定义
        /// </summary>
        public iResponse<P27DeviceType> GetP27DeviceProductKey()
        {
            string cmd = "*IDN?";
            AnalyseReturnValueHandler<P27DeviceType> ars =
                (string[] returnValue, out P27DeviceType result) =>
                {
                    // The reply fields are separated by commas. The first field, with single
                    // quotes and surrounding spaces removed, must match a P27DeviceType name
                    // exactly, because Enum.Parse throws instead of returning false when it does
                    // not.
                    string[] datas = returnValue[0].Split(',');
                    if (datas.Length >= 1) { result = (P27DeviceType)Enum.Parse(typeof(P27DeviceType), datas[0].Replace("'", "").Trim()); return true; }
                    result = P27DeviceType.Unknow; return false;
                };
            return OnExecute(ars, cmd);
        }
        public iResponse<string> GetP27SerialNumber()
        {
            string cmd = "*IDN?";
            AnalyseReturnValueHandler<string> ars =
                (string[] returnValue, out string result) =>
                {
                    string[] datas = returnValue[0].Split(',');
                    // The serial number is the third field. For a reply "A,B,C" the result is "C",
                    // and a reply with fewer than three fields falls back to its first field, so
                    // "A" gives "A".
                    if (datas.Length >= 3) { result = datas[2].Replace("'", "").Trim(); return true; }
                    if (datas.Length >= 1) { result = datas[0].Replace("'", "").Trim(); return true; }
                    result = string.Empty; return false;
                };
            return OnExecute(ars, cmd);
        }
        public iResponse SetLanguages(OpenCloseState state, MachineLanguages810A language)
        {
            List<iResult> results = new List<iResult>();
            var lresponse = GetLanguages();
            // The new list is built from the old one, so a failed read stops here with Fault2003
            // and an empty result list, and nothing is sent to the device.
            if (!lresponse.IsCorrect) { return new iResponse(results, iErrorCode.Fault2003); }
            var olds = lresponse.Result.Replace('-', '_');
            string[] languages = olds.Split(',');
            List<string> llist = new List<string>(languages);
            switch (state)
            {
                case OpenCloseState.Open:
                    // Adding only when the name is absent and removing only when it is present
                    // keeps the list free of duplicates. Opening a language that is already on is
                    // still sent as an unchanged list.
                    if (!llist.Contains(language.ToString()))
                    {
                        llist.Add(language.ToString());
                    }
                    break;
                case OpenCloseState.Close:
                    if (llist.Contains(language.ToString()))
                    {
                        llist.Remove(language.ToString());
                    }
                    break;
                default:
                    return new iResponse(results, iErrorCode.Fault4000);
            }
            languages = llist.ToArray();
            // Builds DIAGnostic:LANGuage followed by a space and the quoted list, for example
            // DIAGnostic:LANGuage "a,b". The header has no underscores, so the replace on the next
            // line only changes the language names.
            string cmd = string.Format("DIAGnostic:LANGuage{0}\"{1}\"", " ", string.Join(",", languages));
            cmd = cmd.Replace("_", "-");
            return OnExecuteCheckError(cmd);
        }

        /// <summary>
        /// 获取P27压力的信息
        /// </summary>
        public iResponse<PressureControllerData_AllData> GetP27PressureControllerData_AllData(bool isReadElectic)
        {
            bool ParseAllData(string[] returnValue, out PressureControllerData_AllData result)
            {
                string[] values = returnValue[0].Split(';');
                for (int i = 0; i < values.Length; i++) { double.TryParse(values[i], System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out double v); }
                // Field 21 is a flag. "Lo" gives 0.0 and any other text gives 1.0.
                var vacuum = values[21].Equals("Lo") ? 0.0 : 1.0;
                // Field 22 may be text or a number. "Low" gives 0.0, "Hi" gives 1.0, a number
                // parsed with the invariant culture is used as it is, and anything else gives NaN.
                var atmos = values[22].Equals("Low") ? 0.0 : values[22].Equals("Hi") ? 1.0 :
                    double.TryParse(values[22], System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out double atmosValue) ? atmosValue : double.NaN;
                // Each Pressure pairs a number with the unit in the next field: (1,2), (3,4),
                // (5,6), (7,8), (9,10), (14,15), (16,17) and (23,24). Fields 0 and 13 are passed
                // as text, and field 25 is false only when it is exactly "0". A short reply or a
                // non-numeric value throws from indexing or double.Parse.
                result = new PressureControllerData_AllData(
                    values[0],
                    new Pressure(double.Parse(values[1], System.Globalization.CultureInfo.InvariantCulture), Selbera.Domain.Mechanics.PressureUnit.FromString(values[2])),
                    new Pressure(double.Parse(values[3], System.Globalization.CultureInfo.InvariantCulture), Selbera.Domain.Mechanics.PressureUnit.FromString(values[4])),
                    new Pressure(double.Parse(values[5], System.Globalization.CultureInfo.InvariantCulture), Selbera.Domain.Mechanics.PressureUnit.FromString(values[6])),
                    new Pressure(double.Parse(values[7], System.Globalization.CultureInfo.InvariantCulture), Selbera.Domain.Mechanics.PressureUnit.FromString(values[8])),
                    new Pressure(double.Parse(values[9], System.Globalization.CultureInfo.InvariantCulture), Selbera.Domain.Mechanics.PressureUnit.FromString(values[10])),
                    values[13],
                    new Pressure(double.Parse(values[14], System.Globalization.CultureInfo.InvariantCulture), Selbera.Domain.Mechanics.PressureUnit.FromString(values[15])),
                    new Pressure(double.Parse(values[16], System.Globalization.CultureInfo.InvariantCulture), Selbera.Domain.Mechanics.PressureUnit.FromString(values[17])), vacuum,
                    atmos, new Pressure(double.Parse(values[23], System.Globalization.CultureInfo.InvariantCulture), Selbera.Domain.Mechanics.PressureUnit.FromString(values[24])),
                    values[25].Equals("0") ? false : true, PressureUnit.psi, 0.000001, 0, 20,0);
                return true;
            };
            string cmd = "DIAGnostic:MAChine:PRESsure?";
            AnalyseReturnValueHandler<PressureControllerData_AllData> ars = ParseAllData;
            // Holding ExecuteLock across every attempt keeps other commands that take this lock
            // from running between the retries of this query.
            lock (base.ExecuteLock)
            {
                List<iResult> errorList = new List<iResult>();
                iErrorCode ec = new iErrorCode();
                int i = 0;
                // The loop makes at most RetryCount + 1 attempts, with a sleep between them. For
                // example, a RetryCount of 2 gives three attempts and two sleeps of RetryTimeSpan.
                // Every raw result is added to errorList and returned on success and on failure.
                while (true)
                {
                    iResult result = Execute(Policy, cmd);
                    errorList.Add(result);
                    string errorCode;
                    if (AnalyseResult(out errorCode, out ec, result))
                    {
                        // A successful reply that parses is returned at once. A parse that returns
                        // false records Fault3001 and moves on to the next retry.
                        if (ars(errorCode.Split(';'), out PressureControllerData_AllData data))
                            return new iResponse<PressureControllerData_AllData>(errorList, data);
                        else ec = iErrorCode.Fault3001;
                    }
                    i++;
                    if (i > RetryCount) break;
                    System.Threading.Thread.Sleep(RetryTimeSpan);
                }
                // When all attempts fail, the response carries the last error code and an empty
                // data object, not null.
                return new iResponse<PressureControllerData_AllData>(errorList, false, ec, new PressureControllerData_AllData());
            }
        }

        #region 

        private bool ParseHPCVersion(string[] returnValue, out iVersion result)
        {
            // The result is set before the prefix check, so a caller gets the parsed version even
            // when this method returns false because isHPC rejects the prefix.
            result = iAnalyzer.CSTVersionToiVersion(returnValue[0]);
            if (isHPC(result.Prefix))
                return true;
            return false;
        }

        #endregion
    }
}
