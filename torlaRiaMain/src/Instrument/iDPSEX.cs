/*
 * Adapts a DPSEX pressure module to the instrument layer. A serial-port constructor creates the
 * device object and applies timeout and retry settings from global parameters. Update then reads
 * model, serial number, version, range, unit and pressure type into properties, and always closes
 * the device afterwards. The public query and command methods take a per-instance lock. Most of
 * them forward one device call and log failures, but they differ on failure: some throw, some
 * return a default or the failed result. Unit changes go through a hand-built write command whose
 * colon-separated reply is parsed and retried here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selbera.Comm.Devices.DPSEX;
using Selbera.Comm.Commander;
using Selbera.Comm.Core;
using Selbera.Comm.Devices;
using Selbera.Comm.Commander.ConST;
using Selbera.Domain;
using Selbera.Domain.Mechanics;
using Selbera.Comm.Devices.Data;
using Selbera.Comm.Devices.Consts;
using Selbera.Comm.Data.CDP;
using DPSEXBase = Selbera.Comm.Data.CDP.DPSEX;
using Selbera.Comm.Data.Common;
using Selbera.Core.Extensions;

namespace torlaRia.Main.Instrument
{
    public class iDPSEX : iInstrument, IBuildinXmasCommObject
    {
        #region  Properties

        /// <summary>
        /// Index into PRESUnit.Items for the device's range unit. It is set only when Update finds
        /// a matching unit, otherwise it keeps its previous value, starting at 0.
        /// </summary>
        public int UnitIndex
        { get; set; }

        /// <summary>
        /// Stays at PressureType.Not until Update reads a valid pressure type from the device.
        /// </summary>
        private PressureType pressureType = PressureType.Not;
        /// <summary>
        /// 压力类型
        /// </summary>
        public PressureType PressureType
        {
            get { return pressureType; }
            set { pressureType = value; }
        }

        /// <summary>
        /// Each of these four getters reads GlobalParameters on every access, so they reflect the
        /// current global values rather than a copy taken at construction.
        /// </summary>
        public int TryCount
        {
            get { return GlobalParameters.GetTryCount(); }
        }

        public int RequestDelauMs
        {
            get { return GlobalParameters.GetRequestDelauMs(); }
        }

        public int ReceiveDelayMs
        {
            get { return GlobalParameters.GetReceiveDelayMs(); }
        }

        public int ResponseDelayMs
        {
            get { return GlobalParameters.GetResponseDelayMs(); }
        }

        #region - 附加区属性 -

        /// <summary>
        /// 下限范围
        /// </summary>
        public double LRV
        {
            get;
            set;
        }

        /// <summary>
        /// 上限范围
        /// </summary>
        public double URV
        {
            get;
            set;
        }

        /// <summary>
        /// 生产日期
        /// </summary>
        public string Birthday
        {
            get;
            set;
        }

        /// <summary>
        /// 匀速-SET  手动-SAVE
        /// </summary>
        public string FunOfSave
        {
            get;
            set;
        }

        /// <summary>
        /// 压力测量范围
        /// </summary>
        public PressureRange PressureModelRange
        {
            get;
            set;
        }

        #endregion

        #endregion

        #region  Override Properties

        /// <summary>
        /// Tells the host which console type to open for this instrument.
        /// </summary>
        public override Type InstrumentType
        {
            get { return typeof(DPSEXInstrumentConsole); }
        }

        public override System.Drawing.Image Image
        {
            get
            {
                return Properties.Resources.iDPSEX;
            }
        }

        /// <summary>
        /// Set once in the constructor. Every method here dereferences it without a null check.
        /// </summary>
        public DPSEXBase DeviceInstance
        {
            get;
            set;
        }

        #endregion

        /// <summary>
        /// Guards the query and command methods below. Update, Open, Close and Dispose do not take
        /// it.
        /// </summary>
        private object locker = new object();

        #region  Constructor & Destructor

        public iDPSEX(
            string portName,
            int baudRate,
            System.IO.Ports.Parity parity,
            int dataBits,
            System.IO.Ports.StopBits stopBits)
        {
            // The device object is created before SetConfiguration, which writes its policy and
            // would fail on a null instance.
            if (DeviceInstance == null)
            {
                DeviceInstance = new DPSEXBase(
                    portName,
                    baudRate,
                    dataBits,
                    stopBits,
                    parity);
            }

            SetConfiguration();
            IsAvailable = true;
        }

        #endregion        

        #region  IBuildinXmasCommObject implement

        /// <summary>
        /// Explicit interface members, so they are reachable only through an IBuildinXmasCommObject
        /// reference. Any exception is logged, and Open then reports false.
        /// </summary>
        bool IBuildinXmasCommObject.Open()
        {
            try
            {
                return DeviceInstance.Open();
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);

                return false;
            }
        }

        void IBuildinXmasCommObject.Close()
        {
            try
            {
                DeviceInstance.Close();
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
            }
        }

        #endregion

        #region  Override Method

        /// <summary>
        /// Returns false only when an exception escapes. A failed range or pressure-type reply
        /// still yields true, with the related properties left as they were.
        /// </summary>
        public override bool Update()
        {
            try
            {
                // GetDevType may substitute a fallback model name, so Model can differ from the
                // raw device reply.
                Model = GetDevType();
                SerialNumber = DeviceInstance.GetSN();
                // Takes Result without checking IsCorrect, so a failed version reply puts whatever
                // Result holds into Version.Text.
                Version.Text = DeviceInstance.GetVersion().Result;

                iResponse<PressureRange> prangeRes = DeviceInstance.GetPressureRange();
                if (prangeRes.IsCorrect)
                {
                    this.LRV = prangeRes.Result.LowerValue;
                    this.URV = prangeRes.Result.UpperValue;

                    // 设置单位索引
                    string unit = prangeRes.Result.Unit.Symbol;
                    // Case-insensitive match of the range unit symbol against each unit's Name or
                    // Alias; the first hit wins. For example, a symbol "kpa" matches an item named
                    // "KPA".
                    for (int i = 0; i < PRESUnit.Items.Length; i++)
                    {
                        if (unit.ToUpper().Equals(PRESUnit.Items[i].Name.ToUpper()) ||
                            unit.ToUpper().Equals(PRESUnit.Items[i].Alias.ToUpper()))
                        {
                            this.UnitIndex = i; break;
                        }
                    }

                    // Read only when the range read succeeded, so a failed range reply also skips
                    // the pressure type.
                    iResponse<PressureType> checkResult = DeviceInstance.GetPressureType();
                    if (checkResult.IsCorrect)
                        this.PressureType = checkResult.Result;

                    this.PressureModelRange = prangeRes.Result;
                }

                return true;
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);

                return false;
            }
            finally
            {
                // Runs whether Update succeeded or threw, so the device is always closed when
                // Update returns. Close errors are logged and swallowed so they cannot replace the
                // return value.
                try
                {
                    DeviceInstance.Close();
                }
                catch (Exception ex)
                {
                    LogWrapper.Exception(ex);
                }
            }
        }

        /// <summary>
        /// Closes the device and calls the base Dispose only on explicit disposal; a
        /// finalizer-driven call does neither.
        /// </summary>
        protected override void Dispose(bool isDisposing)
        {
            if (isDisposing)
            {
                DeviceInstance.Close();
                base.Dispose(isDisposing);
            }
        }
        #endregion

        #region  Custom Method

        /// <summary>
        /// 获得单位
        /// </summary>
        /// <returns></returns>
        public Pressure GetPressureStruct()
        {
            // Unlike GetPressureUnit, a failed read here is logged and then thrown as a bare
            // Exception, so callers must catch it.
            lock (locker)
            {
                iResponse<Pressure> response = DeviceInstance.GetPressure();

                if (!response.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(response.GetContent()));
                    throw new Exception();
                }

                return response.Result;
            }
        }

        public Selbera.Domain.Thermology.Temperature GetTemperature()
        {
            lock (locker)
            {
                iResponse<Selbera.Domain.Thermology.Temperature> response = DeviceInstance.GetTemperature();

                if (!response.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(response.GetContent()));
                    throw new Exception();
                }

                return response.Result;
            }
        }

        /// <summary>
        /// Returns ranges converted to the requested unit and never returns null; on total failure
        /// the list is empty.
        /// </summary>
        public List<PressureRange> GetPressureRange(Selbera.Domain.Unit unit)
        {
            lock (locker)
            {
                List<PressureRange> rangeList = new List<PressureRange>();

                iResponse<int> countResponse = DeviceInstance.GetManyRangeCount();
                // The per-ID path is used only when the device reports more than one range. IDs
                // run from 1 to the count inclusive, and failed IDs are skipped. For example, a
                // count of 3 with ID 2 failing gives a two-item list.
                if (countResponse.IsCorrect && countResponse.Result > 1)
                {
                    for (int i = 1; i <= countResponse.Result; i++)
                    {
                        iResponse<PressureRangeDetailedInfo> rangeDetailResponse = DeviceInstance.GetManyRangeInfoByID(i);
                        if (rangeDetailResponse.IsCorrect)
                        {
                            rangeList.Add(rangeDetailResponse.Result.Range.ToUnit(unit));
                        }
                    }

                    return rangeList;
                }

                // Fallback when the count query fails or reports at most one range: a single range
                // from the plain range query.
                iResponse<PressureRange> response = DeviceInstance.GetPressureRange();

                if (!response.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(response.GetContent()));

                    return rangeList;
                }

                rangeList.Add(response.Result.ToUnit(unit));

                return rangeList;
            }
        }

        /// <summary>
        /// 获得单位
        /// </summary>
        /// <returns></returns>
        public string GetPressureUnit()
        {
            lock (locker)
            {
                iResponse<Selbera.Domain.Unit> response = DeviceInstance.GetPressureUnit();

                // On failure it logs and still reads response.Result.Symbol, so the outcome
                // depends on what the failed response holds.
                if (!response.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(response.GetContent()));
                }

                return response.Result.Symbol;
            }
        }

        /// <summary>
        /// 设置单位
        /// </summary>
        /// <param name="unit">单位symbol Pa,KPA,MPA,BAR,PSI</param>
        /// <returns></returns>
        public bool SetCurrentUnit(string unit)
        {
            lock (locker)
            {

                // Unit.Parse turns the symbol into a Unit, and the private SetPressureUnit below
                // sends the raw command instead of a device-library setter.
                iResponse response = SetPressureUnit(Unit.Parse(unit));

                if (!response.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(response.GetContent()));
                }

                return response.IsCorrect;
            }
        }

        /// <summary>
        /// True only when the version query succeeds and the version text passes isModule. Any
        /// exception, such as a closed port, yields false rather than propagating.
        /// </summary>
        public bool IsExist()
        {
            lock (locker)
            {
                try
                {
                    iResponse<string> response = DeviceInstance.GetVersion();
                    return response.IsCorrect && isModule(response.Result);
                }
                catch
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Case-insensitive substring test against four markers. For example, "xdsy" uppercases to
        /// "XDSY", which contains "DS", so it counts as a module.
        /// </summary>
        private bool isModule(string result)
        {
            return result.ToUpper().Contains("DPS") || result.ToUpper().Contains("CDP") 
                 || result.ToUpper().Contains("PMK") || result.ToUpper().Contains("DS");
        }

        public int GetDisplayDigit()
        {
            lock (locker)
            {

                    iResponse<int> response = DeviceInstance.GetDisplayDigit();

                    // Failure is logged but not signalled; the method returns response.Result
                    // either way.
                    if (!response.IsCorrect)
                    {
                        LogWrapper.Exception(new Exception(response.GetContent()));
                    }

                    return response.Result;
                    
            }
        }

        /// <summary>
        /// 设置分辨率
        /// </summary>
        /// <param name="databit">可选4、5</param>
        /// <returns></returns>
        public bool SetDisplayDigit(int databit)
        {
            lock (locker)
            {
                // Only 4 and 5 are sent; any other value, such as 0 or 6, is replaced with 5
                // before the command goes out.
                if (databit != 4 && databit != 5)
                {
                    databit = 5;
                }

                iResponse response = DeviceInstance.SetDisplayDigit(databit);

                if (!response.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(response.GetContent()));
                }

                return response.IsCorrect;
            }
        }

        /// <summary>
        /// 真空调零
        /// </summary>
        /// <returns></returns>
        public bool SetZeroFunction()
        {
            lock (locker)
            {

                    // Sends the zero command and reports success as a bool; a failure is logged,
                    // not thrown.
                    Selbera.Comm.Devices.iResponse response = DeviceInstance.PressureZero();

                    if (!response.IsCorrect)
                    {
                        LogWrapper.Exception(new Exception(response.GetContent()));
                    }

                    return response.IsCorrect;

            }
        }

        public bool ResetZeroFunction()
        {
            lock (locker)
            {

                    // Sends the library's cancel-zero command, with the same log-and-return-bool
                    // handling as SetZeroFunction.
                    Selbera.Comm.Devices.iResponse response = DeviceInstance.CanclePressureZero();

                    if (!response.IsCorrect)
                    {
                        LogWrapper.Exception(new Exception(response.GetContent()));
                    }

                    return response.IsCorrect;

            }
        }

        public bool GetCalDataState()
        {
            lock (locker)
            {
                Selbera.Comm.Devices.iResponse<PressureCalState> response = DeviceInstance.PCAL_GetState();

                if (!response.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(response.GetContent()));
                }

                // Returns IsCal from the response even after a logged failure.
                return response.Result.IsCal;
            }
        }

        #region 生产日期和出厂日期相同

        public string GetManufactureDate()
        {

            lock (locker)
            {
                // Returns an empty string on failure. On success the DateTime is formatted with
                // the current culture's default pattern, so the text varies by machine.
                Selbera.Comm.Devices.iResponse<DateTime> response = DeviceInstance.GetManufactureDate();

                if (!response.IsCorrect)
                {
                    LogWrapper.Exception(new Exception(response.GetContent()));
                    return string.Empty;
                }
                else
                {
                    return response.Result.ToString();
                }
            }
        }

        #endregion

        #endregion



        #region Private Method

        private void SetConfiguration()
        {
            // new char[1] holds a single NUL character, which the policy uses as its end-of-frame
            // marker.
            DeviceInstance.Policy.Eof = new char[1];
            DeviceInstance.Policy.RequestTimeOut = this.RequestDelauMs;
            DeviceInstance.Policy.ReceiveIdleTimeOut = this.ReceiveDelayMs;
            DeviceInstance.Policy.TryCount = this.TryCount;
        }

        #region - DeviceInstance Private Method -

        private iResponse SetPressureUnit(Unit unit)
        {
            string command = "OUNIT";
            List<iResult> retResult = new List<iResult>();
            string retString = string.Empty;
            iErrorCode retErr = new iErrorCode();
            string param = ":";
            // Units missing from the code dictionary get Fault4000 with an empty result list and
            // nothing sent to the device.
            if (UnitIDConverter.UnitCodeDictionary.ContainsKey(unit))
            {
                param += UnitIDConverter.UnitCodeDictionary[unit];


                int tryCount = 0;
                // Every attempt's raw result is appended to retResult, so the returned response
                // carries the whole history. The error code is that of the last attempt.
                do
                {
                    iResult result = DeviceInstance.Execute(RWMark.WRITE, command + param);
                    retResult.Add(result);

                    // A reply counts as success only if it parses with at least 4 fields and field
                    // 3 contains "OK". A well-formed reply without "OK" becomes Fault3002.
                    if (AnalyseResult(out retString, out retErr, result, command, 4, 3))
                    {
                        if (retString.Contains("OK"))
                        {
                            return new iResponse(retResult);
                        }
                        retErr = iErrorCode.Fault3002;
                    }
                    else
                    {
                        // Rebuilds the error from its code so that it picks up the description
                        // from the fault dictionary.
                        retErr = GetDeviceErrorCode(retErr.Code);
                    }

                    tryCount++;

                    // The loop breaks once tryCount exceeds RetryCount, so there are RetryCount +
                    // 1 attempts. For example, RetryCount 2 gives 3 attempts, with a sleep after
                    // the first two only.
                    if (tryCount > DeviceInstance.RetryCount)
                    {
                        break;
                    }

                    System.Threading.Thread.Sleep(DeviceInstance.RetryTimeSpan);
                } while (true);

                return new iResponse(retResult, retErr);
            }
            else
                return new iResponse(retResult, iErrorCode.Fault4000);
        }

        /// <summary>
        /// Parses a colon-separated reply. Field 0 is ignored, field 1 is the status, field 2 must
        /// echo the command, and the value is taken from field 'index'. For example,
        /// ":F:OUNIT:OK\r\n" splits into "", "F", "OUNIT" and "OK", which yields "OK" for arraySize
        /// 4 and index 3.
        /// </summary>
        protected bool AnalyseResult(out string returnValue, out iErrorCode errCode, iResult result, string command, int arraySize, int index)
        {
            returnValue = string.Empty;
            errCode = new iErrorCode();

            if (result != null && result.IsCorrect)
            {
                // NUL, CR and LF are removed before splitting so trailing terminators do not stick
                // to the last field.
                string[] arry = result.GetResultString().Replace("\0", "").Replace("\r", "").Replace("\n", "").Split(':');

                // The error status is checked before the length rule, so short error replies are
                // still recognised. Field 3, when present, is looked up as a device fault code.
                if (arry.Length > 1 && arry[1] == "E")
                {
                    if (arry.Length > 3)
                    {
                        errCode = GetDeviceErrorCode(arry[3]);
                    }
                    else
                    {
                        errCode = iErrorCode.Fault2001;
                    }
                    return false;
                }



                if (arry.Length < arraySize)
                {
                    errCode = iErrorCode.Fault2001;
                    return false;
                }

                if (!arry[2].Equals(command))
                {
                    errCode = iErrorCode.Fault2002;
                    return false;
                }

                if (arry[1] == "F")
                {
                    // Clamps an out-of-range index to the last required field, so with arraySize 4
                    // an index of 9 reads field 3.
                    if (index >= arraySize)
                    {
                        index = arraySize - 1;
                    }

                    if (string.IsNullOrEmpty(arry[index]))
                    {
                        errCode = iErrorCode.Fault2003;
                        return false;
                    }
                    else
                    {
                        returnValue = arry[index].Trim();
                        return true;
                    }
                }
                else
                {
                    // Any status other than "F" or "E" is treated as Fault2005.
                    errCode = iErrorCode.Fault2005;
                    return false;
                }
            }
            else
            {
                errCode = iErrorCode.Fault0000;
                return false;
            }
        }

        /// <summary>
        /// Unknown codes still produce an error carrying the code, just with an empty description.
        /// </summary>
        protected iErrorCode GetDeviceErrorCode(string code)
        {

            if (FaultIDConverter.FaultDictionary.ContainsKey(code))
            {
                return new iErrorCode(code, FaultIDConverter.FaultDictionary[code]);
            }

            return new iErrorCode(code, string.Empty);
        }

        /// <summary>
        /// 获得仪器型号
        /// </summary>
        /// <returns>型号</returns>
        private string GetDevType()
        {
            string Name = DeviceInstance.GetDevType().Result;

            // Outside the ADT app type, a name is kept only if it starts with the fixed prefix and
            // is otherwise replaced by that prefix alone. Under ADT, names starting with "A" are
            // kept; others map to one of two fixed model strings depending on whether they contain
            // "DPS" or "DS".
            if (!GlobalParameters.SoftwareAppType.Equals("ADT"))
            {
                return Name.StartsWith("CDP") ? Name : "CDP";
            }
            else
            {
                return Name.StartsWith("A") ? Name : (Name.Contains("DPS") || Name.Contains("DS") ? "Telveria161" : "Telveria160A");
            }
        }

        #endregion

        #endregion
    }
}
