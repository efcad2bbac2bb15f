/*
 * Sends text commands to an APC device and turns the replies into iResponse objects for version,
 * identity, date, language, shutdown, keyboard and upload control. Most methods build a command
 * name such as OSOFTVER or ODEVSN and send it through the base class's Execute. They check the
 * reply with AnalyseResult and return every attempt's iResult together with either the parsed
 * value or an error code. The shared retry pattern is bounded by RetryCount and paced by
 * RetryTimeSpan, so with the RetryCount of 3 set at construction a command is sent up to four
 * times. Commands for the built-in pressure modules go to address 129 or 130 instead of the
 * device's own Address. Combined operations such as GetSystemDateTime and SetSystemDateTime call
 * two other methods in a fixed order and stop at the first failure.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Net;
using System.Text;
using System.Threading;
using Selbera.Comm.Commander;
using Selbera.Comm.Commander.ConST;
using Selbera.Comm.Communicator;
using Selbera.Comm.Core;
using Selbera.Comm.Data;
using Selbera.Comm.Data.APC;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Devices;
using Selbera.Comm.Devices.Interface;
using CDP = Selbera.Comm.Data.CDP.CDPBase;

namespace Selbera.Comm.Devices {
    [Serializable]
    public partial class APCBase : ConSTBaseDevice, IVersionReadable, IVersionStringReadable, IDevTypeModifiable, ISerialNumberModifiable, IDevGUIDModifiable, IManufactureDateModifiable, ISystemDateTimeModifiable, IContinuousUploadable, IKeyboardLockable, IRestartable, IPressureMeasurementReadable, IPressureControllerDataReadable_PressureData, IPressureControllerDataReadable_AllData, IPressureRangeReadable, IPressureRangeDetailedInfoReadable, ISupplyPressureMeasurementReadable, IVacuumPressureMeasurementReadable, IAtmosReadable,IPressureUnitModifiable, IPressureZeroable, IPressureSetValueModifiable, IPressureControlRangeModifiable, IPressureStableStateReadable, IPressureControlModeModifiable, Interface.IPressureTypeModifiable, IVentPressureModifiable, IVentable, IExternalPressureModuleSupportable, IMeasureItemChangable_mA, IMeasureItemChangable_V,
        IMeasureItemChangable_Switch, ISourceItemChangable_mAByExternalPower, ISourceItemChangable_mAByInnerPower, IMeasureValueReadable, IMeasureValueReadable_mA, IMeasureValueReadable_V, IMeasureValueReadable_Switch, ISourceValueModifiable_mA,I24VStateChangable {
        #region ~~~~~~~~~~~~~~~ Fields, Properties and Constructors                        ~~~~~~~~~~~~~~~
        /// <summary>
        /// Each lazily created module interface has its own lock object, so creating one of FW_HPM,
        /// FW_LPM or FW_EPM never waits on the creation of the others.
        /// </summary>
        object _HPMLock = new object();
        object _LPMLock = new object();
        object _EPMLock = new object();
        /// <summary>
        /// Backing fields for the three module interfaces; each stays null until its property is
        /// first read and is then reused for the life of this object.
        /// </summary>
        private CDP _HPM, _LPM, _EPM;

        /// <summary>
        /// Construtor
        /// </summary>
        public APCBase(IPAddress ipAddress, int port, bool isConnectionOriented)
            : base(ipAddress, port, isConnectionOriented) {
            // Every constructor ends with ConstructDefaultInfo, so the name, retry count and
            // default serial settings are the same whichever transport was handed to the base
            // class.
            ConstructDefaultInfo(); }
        /// <summary>
        /// Construtor
        /// </summary>
        public APCBase(IPAddress ipAddress, int port)
            : base(ipAddress, port) {
            ConstructDefaultInfo(); }
        /// <summary>
        /// Construtor
        /// </summary>
        public APCBase(string serialPortName, int baudrate, int databits, StopBits stopBits,
            Parity parity)
            : base(serialPortName, baudrate, databits, stopBits, parity) {
            ConstructDefaultInfo(); }
        /// <summary>
        /// Construtor
        /// </summary>
        public APCBase(string serialPortName)
            : base(serialPortName, new DefaultDeviceCommSettings(false, false, true, 9600, 8, StopBits.Two, Parity.None)) {
            // The settings passed here (9600 baud, 8 data bits, two stop bits, no parity) are the
            // same ones ConstructDefaultInfo registers, so a port opened by name alone matches the
            // registered defaults.
            ConstructDefaultInfo(); }
        /// <summary>
        /// Construtor
        /// </summary>
        public APCBase(CommSettings settings) : base(settings) { ConstructDefaultInfo(); }

        /// <summary>
        /// Construtor
        /// </summary>
        public APCBase(ICommClient commInstance)
            : base(commInstance) { ConstructDefaultInfo(); }
        /// <summary>
        /// 构造默认信息
        /// </summary>
        private void ConstructDefaultInfo() {
            // Registers the device defaults with the base class; the three leading flags are
            // passed through exactly as DefaultDeviceCommSettings defines them.
            SetDefaultDeviceCommSettings(new DefaultDeviceCommSettings(false, false, true, 9600, 8, StopBits.Two, Parity.None));
            Name = "APC";
            // With RetryCount at 3, the retry loops send a command at most four times. The counter
            // is tested only after it is incremented, so attempts run at i = 0, 1, 2 and 3 and the
            // loop breaks when i reaches 4, with three RetryTimeSpan sleeps between them.
            RetryCount = 3;
        }
        
        /// <summary>
        /// 通往高压压力控制模块的接口
        /// </summary>
        public CDP FW_HPM {
            get {
                // Double-checked creation: the unlocked null test keeps later reads lock-free, and
                // the second test under the lock stops two threads that both saw null from each
                // building a CDP.
                if (_HPM == null) {
                    lock (_HPMLock) {
                        if (_HPM == null) {
                            // The module object is built over this device's CommInstance, so its
                            // traffic shares the same connection; 129 is also the address
                            // GetIPMversion uses for the High range.
                            _HPM = new CDP(CommInstance);
                            _HPM.Address = 129;
                        }
                    }
                }
                return _HPM;
            }
        }

        /// <summary>
        /// 通往低压压力控制模块的接口
        /// </summary>
        public CDP FW_LPM {
            get {
                if (_LPM == null) {
                    lock (_LPMLock) {
                        if (_LPM == null) {
                            // Same lazy pattern as FW_HPM, with address 130, which the module
                            // methods below use for every range value other than High.
                            _LPM = new CDP(CommInstance);
                            _LPM.Address = 130;
                        }
                    }
                }
                return _LPM;
            }
        }

        /// <summary>
        /// 通往外置压力模块的接口
        /// </summary>
        public CDP FW_EPM {
            get {
                if (_EPM == null) {
                    lock (_EPMLock) {
                        if (_EPM == null) {
                            // Address 131 is assigned only here; no method in this file sends to
                            // it directly.
                            _EPM = new CDP(CommInstance);
                            _EPM.Address = 131;
                        }
                    }
                }
                return _EPM;
            }
        }
        #endregion

        #region ~~~~~~~~~~~~~~~ IVersionReadable                                ~~~~~~~~~~~~~~~
        /// <summary>
        /// 读取解析后的APC版本信息
        /// 由方案定义的系列编号(2Byte)-主版本号(1Byte)-编译号次版本号(1Byte)组成，
        /// 比如型号为CPC6000的软件版本号为30101，即第三系列的1.1版。
        /// </summary>
        /// <returns></returns>
        public iResponse<iVersion> GetiVersion() {
            // Every attempt's iResult is collected, failed ones included, so the caller receives
            // the whole exchange history in the response.
            List<iResult> listOfResult = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();
            string command = @"OSOFTVER";

            // Retry loop: the counter is not advanced in the for header but after a failed
            // attempt, and the break test comes before the sleep, so no pause follows the final
            // attempt.
            for (int i = 0; ; ) {
                iResult result
                    = Execute(RWMark.Read, command);
                listOfResult.Add(result);

                string data = string.Empty;
                // When AnalyseResult returns true, the reply text is in data; when it returns
                // false, the errorCode it produced is kept, and after the last attempt that value
                // is returned.
                if (AnalyseResult(out data, out errorCode,
                    result, command, 4, 3)) {
                    iVersion iv = iAnalyzer.CSTVersionToiVersion(data);
                    // A version that isAPC rejects ends the loop at once with Fault3001 and still
                    // hands back the parsed iVersion, whereas GetSoftVersion retries in the same
                    // case.
                    if (isAPC(iv))
                        return new iResponse<iVersion>(listOfResult,
                            iv);
                    else
                        return new iResponse<iVersion>(listOfResult,
                        iErrorCode.Fault3001,
                        iv);
                }

                i++;
                if (i > RetryCount)
                    break;
                Thread.Sleep(RetryTimeSpan);
            }
            return new iResponse<iVersion>(listOfResult,
                errorCode);
        }

        /// <summary>
        /// 读取软件版本号
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetSoftVersion() {
            List<iResult> listOfResult = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();
            string command = @"OSOFTVER";

            for (int i = 0; ; ) {
                iResult result
                    = Execute(RWMark.Read, command);
                listOfResult.Add(result);

                string data = string.Empty;
                if (AnalyseResult(out data, out errorCode,
                    result, command, 4, 3)) {
                    // The reply is parsed only so that isAPC can check it; the caller receives the
                    // raw version text, not the iVersion.
                    iVersion iv = iAnalyzer.CSTVersionToiVersion(data);
                    // A rejected version records Fault3001 and the query is sent again. The next
                    // AnalyseResult call overwrites errorCode, so the returned error always comes
                    // from the final attempt.
                    if (isAPC(iv))
                        return new iResponse<string>(listOfResult, data);
                    else
                        errorCode = iErrorCode.Fault3001;
                }

                i++;
                if (i > RetryCount)
                    break;
                Thread.Sleep(RetryTimeSpan);
            }
            return new iResponse<string>(listOfResult, errorCode);
        }

        /// <summary>
        /// 读取整机(带有压力模块)软件版本号
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetVersion() {
            List<iResult> listOfResult = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();
            string command = @"OSOFTVER";

            for (int i = 0; ; ) {
                iResult result
                    = Execute(RWMark.Read, command);
                listOfResult.Add(result);

                string data = string.Empty;
                // Same OSOFTVER query as GetSoftVersion but with no isAPC check, so any reply
                // AnalyseResult accepts is returned as received.
                if (AnalyseResult(out data, out errorCode,
                    result, command, 4, 3))
                    return new iResponse<string>(listOfResult, data);

                i++;
                if (i > RetryCount)
                    break;
                Thread.Sleep(RetryTimeSpan);
            }
            return new iResponse<string>(listOfResult, errorCode);
        }

        /// <summary>
        /// 获取指定模块的软件版本号
        /// </summary>
        public iResponse<string> GetIPMversion(PressureRangeState pressurerangestate) {
            List<iResult> listOfResult = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();
            string command = @"OVER";
            int add = 0;
            // Only High maps to 129; every other PressureRangeState value selects 130.
            if (pressurerangestate == PressureRangeState.High)
                add = 129;
            else
                add = 130;
            for (int i = 0; ; ) {
                iResult result
                    = this.Execute(add, RWMark.Read, command, CmdPostfixs);
                listOfResult.Add(result);

                string data = string.Empty;
                if (AnalyseResult(out data, out errorCode,
                    result, command, 4, 3)) {
                    return new iResponse<string>(listOfResult, data); ;
                }

                i++;
                if (i > RetryCount)
                    break;
                Thread.Sleep(RetryTimeSpan);
            }
            return new iResponse<string>(listOfResult, errorCode);
        }
        #endregion

        #region ~~~~~~~~~~~~~~~ IDevTypeReadable                                ~~~~~~~~~~~~~~~
        /// <summary>
        /// 读取指定压力模块的序列号或型号
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetIPMserialnumber(PressureRangeState pressurerangestate) {
            List<iResult> listOfResult = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();
         
             // The module's version text decides which identity query is sent. The exchanges made
             // by this inner GetIPMversion call are not added to listOfResult.
             string command = GetIPMversion(pressurerangestate).Result;
             // When no version text comes back, neither OCODE nor OTYPE is sent, and the method
             // returns the errorCode constructed above with an empty result list.
             if (!string.IsNullOrEmpty(command)) {
                 // ToUpper makes the test case-insensitive. A version text containing "dps" or
                 // "DPG" selects OCODE, and any other non-empty text selects OTYPE.
                 if (command.ToUpper().Contains("DPG") || command.ToUpper().Contains("DPS")) {
                     command = @"OCODE";
                     int add = 0;
                     // Same address choice as GetIPMversion, so the identity query reaches the
                     // module whose version was just read.
                     if (pressurerangestate == PressureRangeState.High)
                         add = 129;
                     else
                         add = 130;
                     for (int i = 0; ; ) {
                         iResult result
                             = this.Execute(add, RWMark.Read, command, CmdPostfixs);
                         listOfResult.Add(result);

                         string data = string.Empty;
                         if (AnalyseResult(out data, out errorCode,
                             result, command, 4, 3)) {
                             return new iResponse<string>(listOfResult, data);;
                         }

                         i++;
                         if (i > RetryCount)
                             break;
                         Thread.Sleep(RetryTimeSpan);
                     }
                 }
                 else
                 {
                     // This branch runs the same retry loop as the OCODE branch; only the command
                     // name differs.
                     command = @"OTYPE";
                     int add = 0;
                     if (pressurerangestate == PressureRangeState.High)
                         add = 129;
                     else
                         add = 130;
                     for (int i = 0; ; )
                     {
                         iResult result
                             = this.Execute(add, RWMark.Read, command, CmdPostfixs);
                         listOfResult.Add(result);

                         string data = string.Empty;
                         if (AnalyseResult(out data, out errorCode,
                             result, command, 4, 3))
                         {
                             return new iResponse<string>(listOfResult, data); ;
                         }

                         i++;
                         if (i > RetryCount)
                             break;
                         Thread.Sleep(RetryTimeSpan);
                     }
                 }
             }
             else
                 return new iResponse<string>(listOfResult, errorCode);

             // Reached only after every attempt in either branch fails, carrying the errorCode
             // from the last AnalyseResult call.
             return new iResponse<string>(listOfResult, errorCode);
        }
        public iResponse<string> GetDevType() {
            List<iResult> listOfResult = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();
            // Reads the device's own type at its own Address, whereas GetIPMserialnumber sends
            // OTYPE to a module address.
            string command = @"OTYPE";

            for (int i = 0; ; ) {
                iResult result
                    = Execute(RWMark.Read, command);
                listOfResult.Add(result);

                string data = string.Empty;
                if (AnalyseResult(out data, out errorCode,
                    result, command, 4, 3)) {
                    return new iResponse<string>(listOfResult, data);
                }

                i++;
                if (i > RetryCount)
                    break;
                Thread.Sleep(RetryTimeSpan);
            }
            return new iResponse<string>(listOfResult, errorCode);
        }

        /// <summary>
        /// 设置设备类型
        /// </summary>
        public iResponse SetDevType(string type) {
            List<iResult> listOfResult = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();
            string command = "OTYPE";
            for (int i = 0; ; ) {
                iResult result
                    = Execute(RWMark.Write, command, type);
                listOfResult.Add(result);
                string data;
                if (AnalyseResult(out data, out errorCode,
                    result, command, 4, 3)) {
                    // A write counts as done only if the analysed reply contains OK. Any other
                    // reply sets Fault3002 and the same value is written again, so a device that
                    // keeps refusing receives it up to four times.
                    if (data.Contains("OK"))
                        return new iResponse(listOfResult);
                    else
                        errorCode = iErrorCode.Fault3002;
                }
                i++;
                if (i > RetryCount)
                    break;
                Thread.Sleep(RetryTimeSpan);
            }
            return new iResponse(listOfResult, errorCode);
        }
        #endregion

        #region ~~~~~~~~~~~~~~~ ISerialNumberReadable / Modifable                ~~~~~~~~~~~~~~~
        /// <summary>
        /// 设备序列号（以ASCII码形式返回的Hex值，一般为8-12字节ID）
        /// </summary>
        public iResponse<string> GetSerialNumber() {
            List<iResult> listOfResult = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();
            // The serial number is returned as the text the device sends; no conversion of the hex
            // characters is done here.
            string command = @"ODEVSN";
            for (int i = 0; ; ) {
                iResult result
                    = Execute(RWMark.Read, command);
                listOfResult.Add(result);
                string data = string.Empty;
                if (AnalyseResult(out data, out errorCode,
                    result, command, 4, 3))
                    return new iResponse<string>(listOfResult,
                        data);
                i++;
                if (i > RetryCount)
                    break;
                Thread.Sleep(RetryTimeSpan);
            }
            return new iResponse<string>(listOfResult,
                errorCode);
        }

        /// <summary>
        /// 设置设备序列号（以ASCII码形式返回的Hex值，一般为8-12字节ID）
        /// </summary>
        public iResponse SetSerialNumber(string code) {
            List<iResult> listOfResult = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();
            string command = "ODEVSN";
            for (int i = 0; ; ) {
                iResult result
                    = Execute(RWMark.Write, command, code);
                listOfResult.Add(result);
                string data;
                if (AnalyseResult(out data, out errorCode,
                    result, command, 4, 3)) {
                    if (data.Contains("OK"))
                        return new iResponse(listOfResult);
                    else
                        errorCode = iErrorCode.Fault3002;
                }
                i++;
                if (i > RetryCount)
                    break;
                Thread.Sleep(RetryTimeSpan);
            }
            return new iResponse(listOfResult,
                errorCode);
        }
        #endregion
        
        #region ~~~~~~~~~~~~~~~ IRestartable                                    ~~~~~~~~~~~~~~~

        /// <summary>
        /// 获取语言校验码
        /// </summary>
        /// <returns></returns>
        public iResponse<string> GetLanguageCRC() {
            List<iResult> listOfResult = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();

            // This read bypasses Execute and AnalyseResult: it builds the iConSTCommand with an
            // explicit iPolicy and inspects the raw reply bytes itself.
            const string OLANGUECRC = "OLANGUECRC:";
            for (int i = 0; ; ) {
                iResult result
                       = Execute(new iConSTCommand(
                       Prefix, Address, RWMark.Read, OLANGUECRC,
                       CmdPostfixs, CommInstance.Settings.Encoding),
                       new iPolicy(
                       2000, 50, 1));
                listOfResult.Add(result);

                string data = string.Empty;

                // Any reply of at least 17 bytes is accepted without looking at its other bytes; a
                // null result, null data or a shorter reply counts as a failed attempt.
                if (result != null && result.Data != null && result.Data.Length >= 17) {
                    // The code is formed from bytes 9 and 10 with byte 10 first, each as two
                    // uppercase hex digits: 0x34 at index 9 and 0x12 at index 10 give "1234".
                    data = result.Data[10].ToString("X2") + result.Data[9].ToString("X2");
                    return new iResponse<string>(listOfResult, data);
                }

                // Every rejected attempt records Fault3001, so that is the error returned once the
                // attempts run out.
                errorCode = iErrorCode.Fault3001;
                i++;
                if (i > RetryCount)
                    break;
                Thread.Sleep(RetryTimeSpan);
            }
            return new iResponse<string>(listOfResult,
                errorCode);
        }

        /// <summary>
        /// 设置语言代码号
        /// 设定值为（0,1,2）
        /// </summary>
        public iResponse SetLanguageCode(int value) {
            List<iResult> listOfResult = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();
            string command = @"ORESETLANGUE";
            for (int i = 0; ; ) {
                iResult result
                    = Execute(RWMark.Write, command, value.ToString());
                listOfResult.Add(result);
                string data;
                if (AnalyseResult(out data, out errorCode,
                    result, command, 4, 3)) {
                    if (data.Contains("OK"))
                        return new iResponse(listOfResult);
                    else
                        errorCode = iErrorCode.Fault3002;
                }
                i++;
                if (i > RetryCount)
                    break;
                Thread.Sleep(RetryTimeSpan);
            }
            return new iResponse(listOfResult,
                errorCode);
        }

        /// <summary>
        /// 设置关机
        /// </summary>
        /// <returns></returns>
        public iResponse SetShutDown() {
            List<iResult> listOfResult = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();
            string command = "OSHUTDOWN";
            for (int i = 0; ; ) {
                // Shutdown is written without an argument; as with the other writes, success still
                // needs OK in the analysed reply.
                iResult result
                    = Execute(RWMark.Write, command);
                listOfResult.Add(result);
                string data;
                if (AnalyseResult(out data, out errorCode,
                    result, command, 4, 3)) {
                    if (data.Contains("OK"))
                        return new iResponse(listOfResult);
                    else
                        errorCode = iErrorCode.Fault3002;
                }
                i++;
                if (i > RetryCount)
                    break;
                Thread.Sleep(RetryTimeSpan);
            }
            return new iResponse(listOfResult,
                errorCode);
        }
        #endregion

        #region ~~~~~~~~~~~~~~~ IDevGUIDReadable / Modifable                    ~~~~~~~~~~~~~~~
        /// <summary>
        /// 使用DvGUID方式读取
        /// </summary>
        public iResponse<DeviceGUID> GetDevGuid() {
            List<iResult> listOfResult = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();
            string command = "ODEVPIN";
            for (int i = 0; ; ) {
                iResult result
                    = Execute(RWMark.Read, command);
                listOfResult.Add(result);
                string data = string.Empty;
                // The reply is trimmed before DeviceGUID.Parse; an exception thrown by Parse is
                // not caught here, so it leaves the method instead of triggering a retry.
                if (AnalyseResult(out data, out errorCode,
                    result, command, 4, 3))
                    return new iResponse<DeviceGUID>(listOfResult,
                        DeviceGUID.Parse(data.Trim()));
                i++;
                if (i > RetryCount)
                    break;
                Thread.Sleep(RetryTimeSpan);
            }
            return new iResponse<DeviceGUID>(listOfResult,
                errorCode);
        }

        /// <summary>
        /// 使用DvGUID方式设置
        /// </summary>
        public iResponse SetDevGuid(DeviceGUID uniqueSNType) {
            List<iResult> listOfResult = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();
            string command = "ODEVPIN";
            // The full GUID text is cut into pieces of at most 19 characters, and each piece is
            // sent as a separate argument of one write. For example, 45 characters become pieces
            // of 19, 19 and 7, exactly 19 stays one piece, and empty text produces no arguments.
            string Leftdata = uniqueSNType.GetFullData();
            List<string> DevPinList = new List<string>();
            while (Leftdata.Length > 0) {
                if (Leftdata.Length > 19) {
                    DevPinList.Add(Leftdata.Substring(0, 19));
                    Leftdata = Leftdata.Remove(0, 19);
                }
                else {
                    DevPinList.Add(Leftdata);
                    Leftdata = Leftdata.Remove(0, Leftdata.Length);
                }
            }
            for (int i = 0; ; ) {
                iResult result
                    = Execute(RWMark.Write, command, DevPinList.ToArray());
                listOfResult.Add(result);
                string data;
                if (AnalyseResult(out data, out errorCode,
                    result, command, 4, 3)) {
                    if (data.Contains("OK"))
                        return new iResponse(listOfResult);
                    else
                        errorCode = iErrorCode.Fault3002;
                }
                i++;
                if (i > RetryCount)
                    break;
                Thread.Sleep(RetryTimeSpan);
            }
            return new iResponse(listOfResult,
                errorCode);
        }
        #endregion

        #region ~~~~~~~~~~~~~~~ IManufactureDateReadable/Setable                ~~~~~~~~~~~~~~~
        /// <summary>
        /// 读取制造日期
        /// </summary>
        /// <returns></returns>
        public iResponse<DateTime> GetManufactureDate() {
            List<iResult> listOfResult = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();
            string command = @"OMFRDATE";
            for (int i = 0; ; ) {
                iResult result
                    = Execute(RWMark.Read, command);
                listOfResult.Add(result);
                string data = string.Empty;
                if (AnalyseResult(out data, out errorCode,
                    result, command, 4, 3)) {
                    DateTime time = DateTime.MinValue;
                    // DateTime.TryParse reads the reply with the current culture's rules. Text it
                    // cannot read sets Fault3001 and the query is repeated, just as after a
                    // transport failure.
                    if (DateTime.TryParse(data, out time))
                        return new iResponse<DateTime>(listOfResult,
                            time);
                    else
                        errorCode = iErrorCode.Fault3001;
                }
                i++;
                if (i > RetryCount)
                    break;
                Thread.Sleep(RetryTimeSpan);
            }
            return new iResponse<DateTime>(listOfResult,
                errorCode);
        }
       
        /// <summary>
        /// 设置制造日期
        /// </summary>
        /// <param name="date">日期</param>
        public iResponse SetManufactureDate(DateTime date) {
            List<iResult> listOfResult = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();
            string command = "OMFRDATE";
            for (int i = 0; ; ) {
                iResult result
                    = Execute(RWMark.Write, command, date.ToString(@"yyyyMMdd"));
                listOfResult.Add(result);
                string data;
                if (AnalyseResult(out data, out errorCode,
                    result, command, 4, 3)) {
                    if (data.Contains("OK"))
                        return new iResponse(listOfResult);
                    else
                        errorCode = iErrorCode.Fault3002;
                }
                i++;
                if (i > RetryCount)
                    break;
                Thread.Sleep(RetryTimeSpan);
            }
            return new iResponse(listOfResult,
                errorCode);
        }

        /// <summary>
        /// 设置IPM制造日期
        /// </summary>
        /// <returns></returns>
        public iResponse SetIPMManufactureDate(PressureRangeState pressurerangestate,DateTime productionDate) {
            List<iResult> listOfResult = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();
            // ODATE is sent to module address 129 for High and to 130 for any other range, the
            // same choice GetIPMversion makes.
            string command = @"ODATE";
            int add = 0;
            if (pressurerangestate == PressureRangeState.High)
                add = 129;
            else
                add = 130;
            for (int i = 0; ; ) {
                iResult result
                    = Execute(add, RWMark.Write, command, CmdPostfixs,productionDate.ToString(@"yyyyMMdd"));
                listOfResult.Add(result);
                string data;
                if (AnalyseResult(out data, out errorCode,
                    result, command, 4, 3)) {
                    if (data.Contains("OK"))
                        return new iResponse(listOfResult);
                    else
                        errorCode = iErrorCode.Fault3002;
                }
                i++;
                if (i > RetryCount)
                    break;
                Thread.Sleep(RetryTimeSpan);
            }
            return new iResponse(listOfResult,
                errorCode);
        }
        #endregion

        #region ~~~~~~~~~~~~~~~ ISystemDateTimeReadable / Modifable              ~~~~~~~~~~~~~~~
        /// <summary>
        /// 系统时间
        /// </summary>
        /// <returns></returns>
        public iResponse<DateTime> GetSystemDateTime() {
            List<iResult> listOfResult = new List<iResult>();
            // The date is read first. If that fails, the time is never queried, and the returned
            // content holds only the date exchanges.
            iResponse<DateTime> systemDate = this.GetSystemDate();
            listOfResult.AddRange(systemDate.Content);
            if (!systemDate.IsCorrect)
                return new iResponse<DateTime>(listOfResult, systemDate.ErrorCode);
            iResponse<DateTime> systemTime = this.GetSystemTime();
            listOfResult.AddRange(systemTime.Content);
            if (!systemTime.IsCorrect)
                return new iResponse<DateTime>(listOfResult, systemTime.ErrorCode);
            // The result takes year, month and day from the date reply and hour, minute and second
            // from the time reply. Milliseconds are lost, and the result has Unspecified kind
            // whatever the two replies held.
            return new iResponse<DateTime>(listOfResult,
                new DateTime(systemDate.Result.Year,
                             systemDate.Result.Month,
                             systemDate.Result.Day,
                             systemTime.Result.Hour,
                             systemTime.Result.Minute,
                             systemTime.Result.Second));
        }
        /// <summary>
        /// 系统时间
        /// </summary>
        /// <returns></returns>
        public iResponse SetSystemDateTime(DateTime dateTime) {
            List<iResult> listOfResult = new List<iResult>();
            // Both halves receive the same dateTime. The time is written only after the date write
            // succeeds, so a failed time write leaves the new date in place on the device.
            iResponse systemDate = this.SetSystemDate(dateTime);
            listOfResult.AddRange(systemDate.Content);
            if (!systemDate.IsCorrect)
                return new iResponse(listOfResult, systemDate.ErrorCode);
            // The systemDate variable is reused for the time write's response, so its content is
            // appended after the date exchanges.
            systemDate = this.SetSystemTime(dateTime);
            listOfResult.AddRange(systemDate.Content);
            if (!systemDate.IsCorrect)
                return new iResponse(listOfResult, systemDate.ErrorCode);
            return new iResponse(listOfResult);
        }
        #endregion

        #region ~~~~~~~~~~~~~~~ IContinuousUploadable                           ~~~~~~~~~~~~~~~

        /// <summary>
        /// 设置连续上传状态
        /// </summary>
        public iResponse SetContinuousUploadState(OpenCloseState state) {
            List<iResult> listOfResult = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();
            string command = "CPVEX";
            // Opening does not go through Execute or AnalyseResult. It sends hand-built text
            // (Address, "R:", the command, ":" and the numeric value of state) and then returns
            // success without checking any reply for OK.
            if (state == OpenCloseState.Open) {
                // 设置连续读取基本压力命令
                ExetuteNonQuery(new iTextCommand(
                    Address + "R:" +
                    command + ":" + (int)state, CmdPostfixs, ConSTEncoding));

                // An iResult is built over the same text with an iPolicy ending on Policy.Eof. It
                // is added to the returned content unchanged, and this path has no retry loop.
                iResult result
                    = new iResult(CommInstance,
                    new iTextCommand(
                    Address + "R:" +
                    command + ":" + (int)state, CmdPostfixs, ConSTEncoding),
                    new iPolicy(500, 10, 5, Policy.Eof));
                listOfResult.Add(result);

                return new iResponse(listOfResult);
            }
            else {
                // Closing uses the ordinary write path: it sends the numeric value of state,
                // requires OK in the reply and retries like the other setters.
                for (int i = 0; ; ) {
                    iResult result
                        = Execute(RWMark.Write, command, ((int)state).ToString());
                    listOfResult.Add(result);
                    string data;
                    if (AnalyseResult(out data, out errorCode,
                        result, command, 4, 3)) {
                        if (data.Contains("OK"))
                            return new iResponse(listOfResult);
                        else
                            errorCode = iErrorCode.Fault3002;
                    }
                    i++;
                    if (i > RetryCount)
                        break;
                    Thread.Sleep(RetryTimeSpan);
                }
                return new iResponse(listOfResult,
                    errorCode);
            }
        }

        /// <summary>
        /// 启动连续上传功能
        /// </summary>
        public iResponse StartContinuousUpload() {
            return this.SetContinuousUploadState(OpenCloseState.Open);
        }
        /// <summary>
        /// 关闭连续上传功能
        /// </summary>
        public iResponse StopContinuousUpload() {
            return this.SetContinuousUploadState(OpenCloseState.Close);
        }

        #endregion

        #region ~~~~~~~~~~~~~~~ IKeyboardLockable                                ~~~~~~~~~~~~~~~
        /// <summary>
        /// 按键锁定状态
        /// </summary>
        public iResponse SetKeyboardState(OpenCloseState state) {
            List<iResult> listOfResult = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();
            string command = "OKEYLOCK";
            for (int i = 0; ; ) {
                // The mapping is inverted relative to the names: Open sends "0" and Close sends
                // "1". LockKeyboard passes Close and so writes "1", and UnlockKeyboard writes "0".
                iResult result
                    = Execute(RWMark.Write, command, state == OpenCloseState.Open ? "0" : "1");
                listOfResult.Add(result);
                string data;
                if (AnalyseResult(out data, out errorCode,
                    result, command, 4, 3)) {
                    if (data.Contains("OK"))
                        return new iResponse(listOfResult);
                    else
                        errorCode = iErrorCode.Fault3002;
                }
                i++;
                if (i > RetryCount)
                    break;
                Thread.Sleep(RetryTimeSpan);
            }
            return new iResponse(listOfResult, errorCode);
        }

        /// <summary>
        /// 按键锁定
        /// </summary>
        public iResponse LockKeyboard() {
            return this.SetKeyboardState(OpenCloseState.Close);
        }
        /// <summary>
        /// 按键解锁
        /// </summary>
        public iResponse UnlockKeyboard() {
            return this.SetKeyboardState(OpenCloseState.Open);
        }
        #endregion

        #region ~~~~~~~~~~~~~~~ Clear Key                                        ~~~~~~~~~~~~~~~
        /// <summary>
        /// 清除密钥
        /// </summary>
        public iResponse SetClearKey() {
            List<iResult> listOfResult = new List<iResult>();
            iErrorCode errorCode = new iErrorCode();
            string command = @"OCLSKEYS";
            for (int i = 0; ; ) {
                // Sent without an argument. OK in the analysed reply is the only success test, and
                // a refusal is retried until RetryCount is exceeded.
                iResult result
                    = Execute(RWMark.Write, command);
                listOfResult.Add(result);
                string data;
                if (AnalyseResult(out data, out errorCode,
                    result, command, 4, 3)) {
                    if (data.Contains("OK"))
                        return new iResponse(listOfResult);
                    else
                        errorCode = iErrorCode.Fault3002;
                }
                i++;
                if (i > RetryCount)
                    break;
                Thread.Sleep(RetryTimeSpan);
            }
            return new iResponse(listOfResult,
                errorCode);
        }
        #endregion
    }
}
