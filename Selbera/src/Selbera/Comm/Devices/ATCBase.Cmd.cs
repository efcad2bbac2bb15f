/*
 * Builds text commands for an instrument and sends them through the shared OnExecute and
 * OnExecuteCheckError helpers. Each query is paired with an analyser delegate that turns the reply
 * into a typed value such as Resistance, Voltage, a list or a string. Many getters send the same
 * query and differ only in which analyser reads their field from the reply. The 24 V supply
 * setters read the current state first and send a switch command only when it differs. HART
 * methods search for, list and connect to field devices and read their process values, switching
 * the device's process item and waiting when the ECHO feature is off. Task methods count, page
 * through, search, add and delete stored instruments and tests, sending search conditions as JSON
 * and new instruments as Base64 protobuf.
 */
namespace Selbera.Comm.Devices
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Threading;
    using global::ATC.Documenting.Serialization.DITasks;
    using Selbera.Comm.Callback.ReturnValueHandler;
    using Selbera.Comm.Commander;
    using Selbera.Comm.Data.Common;
    using Selbera.Comm.Devices.ATC.Data;
    using Selbera.Comm.Devices.ATC.Task.Serialization;
    using Selbera.Comm.Devices.ATC.Task.Serialization.SearchCandition;
    using Selbera.Domain.Electricity;
    using Selbera.Domain.Physical;
    using Selbera.Domain.Thermology;
    using Serialization = Selbera.Comm.Devices.PCB.Task.Serialization;
    using Selbera.Comm.Devices.PCB.Data;
    using DITaskSearchCandition = Selbera.Comm.Devices.PCB.Task.Serialization.SearchCandition.DITaskSearchCandition;
    using TypeOfUse = Selbera.Comm.Devices.ATC.Data.TypeOfUse;
    using TestProjectCode = Selbera.Comm.Devices.ATC.Data.TestProjectCode;
    using HartProcessItem = Selbera.Comm.Data.Common.HartProcessItem;
    using AllElectricityData = Selbera.Comm.Devices.ATC.Data.AllElectricityData;

    public partial class ATCBase
    {
        #region getr0

        /// <summary>
        /// The four R0 getters below all send the same CJC R0 query; what each returns depends only
        /// on the analyser delegate given to its handler.
        /// </summary>
        public iResponse<Resistance> GetManufactor_ChBR0()
        {
            string commandContent = "SENSe:ELECtricity:CJC:R0_?";/// 获取参考端通道电阻制造商B1参数
            var analyhandler = new AnalyseReturnValueHandler<Resistance>(ResistanceAnalyse_ChBR0);
            return OnExecute(analyhandler, commandContent);
        }

        public iResponse<Resistance> GetUser_ChAR0()
        {
            string commandContent = "SENSe:ELECtricity:CJC:R0_?";/// 获取参考端通道电阻用户A2参数
            var analyhandler = new AnalyseReturnValueHandler<Resistance>(ResistanceAnalyse_ChAR0);
            return OnExecute(analyhandler, commandContent);
        }

        public iResponse<Resistance> GetUser_ChBR0()
        {
            string commandContent = "SENSe:ELECtricity:CJC:R0_?";/// 获取参考端通道电阻用户B2参数
            var analyhandler = new AnalyseReturnValueHandler<Resistance>(ResistanceAnalyse_ChBR0);
            return OnExecute(analyhandler, commandContent);
        }

        /// <summary>
        /// Unlike the other R0 getters, this returns the channel values as a raw double array
        /// parsed by R0Analyse instead of a single Resistance.
        /// </summary>
        public iResponse<double[]> GetCoolendChannelR0()
        {
            string commandContent = "SENSe:ELECtricity:CJC:R0_?";/// 获取参考端通道电阻
            var analyhandler = new AnalyseReturnValueHandler<double[]>(R0Analyse);
            return OnExecute(analyhandler, commandContent);
        }

        #endregion

        /// <summary>
        /// GetRefResistanceValue, GetRefResistanceOriginalValue, GetChA24V and GetChB24V send this
        /// same aggregate query and only apply different analysers to the reply.
        /// </summary>
        public iResponse<AllElectricityData> GetAllElectricityData()
        {
            var commandContent = "MEASure:SCALar:AELectricity?";
            var handler = new AnalyseReturnValueHandler<AllElectricityData>(AnalyseAllElectricityData);
            return OnExecute(handler, commandContent);
        }

        public iResponse<ChannelData> GetChannelData(int channel)
        {
            // The channel number is appended directly to the query, so channel 2 gives
            // MEASure:SCALar:ELECtricity2?; no range check is done here.
            var commandContent = string.Format("MEASure:SCALar:ELECtricity{0}?", channel);
            var handler = new AnalyseReturnValueHandler<ChannelData>(AnalyseChannelData);
            return OnExecute(handler, commandContent);
        }

       
        /// <summary>
        /// Read-before-write: the current supply state is checked through Is24VOpen or Is24VClose,
        /// and OUTPut:24V:STATe is sent only when the supply is not already in the requested state.
        /// </summary>
        public iResponse Set24VState(Power24VState state)
        {
            List<iResult> results = new List<iResult>();
            string p = string.Empty;
            if (state == Power24VState.Open)
            {
                // If the supply is already open, the successful check response is returned as the
                // result and no switch command goes out.
                iResponse re = Is24VOpen();
                if (re.IsCorrect)
                    return re;
                // The command argument is 1 to switch the supply on and 0 to switch it off.
                p = "1";
                results.AddRange(re.Content);
            }
            else if (state == Power24VState.Close)
            {
                iResponse re = Is24VClose();
                if (re.IsCorrect)
                    return re;
                p = "0";
                results.AddRange(re.Content);
            }
            else
            {
                // Any state other than Open or Close is rejected with Fault4000 before any command
                // reaches the device.
                return new iResponse(results, iErrorCode.Fault4000);
            }

            var content = "OUTPut:24V:STATe " + p;
            return OnExecuteCheckError(content);
        }

        /// <summary>
        /// Thin wrapper; Set24VState does the state check and skips the command if the supply is
        /// already open.
        /// </summary>
        public iResponse Open24V()
        {
            return Set24VState(Power24VState.Open);
        }
       
        public iResponse Close24V()
        {
            return Set24VState(Power24VState.Close);
        }

        public iResponse<Power24VState> Get24VState()
        {
            var content = "OUTPut:24V:STATe?";
            var handler = new AnalyseReturnValueHandler<Power24VState>(Get24VStateAnalyse);
            return OnExecute(handler, content);
        }


        /// <summary>
        /// Turns the typed state read into pass or fail: success when the supply reads Open,
        /// Fault3003 when the read worked but showed another state, and the read's own error code
        /// when the query itself failed.
        /// </summary>
        public iResponse Is24VOpen()
        {
            var re = Get24VState();
            if (re.IsCorrect)
            {
                if (re.Result == Power24VState.Open)
                    return new iResponse(re.Content);
                return new iResponse(re.Content, iErrorCode.Fault3003);
            }
            else
            {
                return new iResponse(re.Content, re.ErrorCode);
            }
        }

        /// <summary>
        /// Counterpart of Is24VOpen for the Close state; Set24VState uses it to decide whether a
        /// close command is needed.
        /// </summary>
        public iResponse Is24VClose()
        {
            var re = Get24VState();
            if (re.IsCorrect)
            {
                if (re.Result == Power24VState.Close)
                    return new iResponse(re.Content);
                return new iResponse(re.Content, iErrorCode.Fault3003);
            }
            else
            {
                return new iResponse(re.Content, re.ErrorCode);
            }
        }

        public iResponse SetChannelClearZero(int channel, ClearZeroState state)
        {
            // The enum member name of state is written into the command as text, so channel 1 and
            // a member named X give SENSe:ELECtricity:ZERo1 X.
            var commandContent = string.Format("SENSe:ELECtricity:ZERo{0} {1}", channel, state.ToString());
            return OnExecuteCheckError(commandContent);
        }

        public iResponse<ManufacturerElectricityCalibrationData> GetElectricalCalibrationData(TypeOfUse type, string passWord, TestProjectCode itemID)
        {
            // type is formatted by its enum name and itemID by its integer value, with the
            // password placed between them as plain text.
            var commandContent = string.Format("CALibration:ELECtricity:DATA? {0},{1},{2}", type, passWord, Convert.ToInt32(itemID));
            var handler = new AnalyseReturnValueHandler<ManufacturerElectricityCalibrationData>(ManufacturerElectricityCalibrationDataAnalyse);
            return OnExecute(handler, commandContent);
        }

        /// <summary>
        /// Puts the whole calibration table into one command: standard points and measured values
        /// become two separate quoted comma lists in the same entry order, followed by the unit,
        /// the count and the date as year, month and day numbers.
        /// </summary>
        public iResponse SetElectricalCalibrationData(TypeOfUse type, string passWord, ManufacturerElectricityCalibrationData data)
        {
            StringBuilder point = new StringBuilder();
            foreach (var item in data.StandardCalibrations)//标准点集合
            {
                point.Append(iAnalyzer.DoubleToICString(item.point)+",");
            }
            // Drops the trailing comma. StandardCalibrations must hold at least one entry, or
            // Remove is called with index -1 and throws.
            point.Remove(point.Length - 1, 1);
            StringBuilder value = new StringBuilder();
            foreach (var item in data.StandardCalibrations)//实测值集合
            {
                value.Append(iAnalyzer.DoubleToICString(item.value)+",");
            }
            value.Remove(value.Length - 1, 1);
            // Any type other than Manufactor is sent as User. The point and value lists are quoted
            // so their inner commas are not read as command field separators; two entries give two
            // quoted lists of two numbers each.
            string commandContent = string.Format("CALibration:ElECtricity:DATA {0},{1},{2},{3},{4},\"{5}\",\"{6}\",{7},{8},{9}", type == TypeOfUse.Manufactor ? "Manufactor" : "User", passWord, Convert.ToInt32(data.ProjectID), data.NowProjectUnit.Value, data.CalibrationCount, point, value, data.Date.Year, data.Date.Month,data.Date.Day);
            return OnExecuteCheckError(commandContent);
        }
        /// <summary>
        /// 读A通道实测值
        /// </summary>
        public iResponse<ValueUnitData> GetChAMeasureValue()
        {
            // Same ELECtricity1 query as GetChAElectricSignalOldValue and GetChATCTemperature;
            // ChAMeasureAnalyse takes the measured value from the reply.
            var content = "MEASure:SCALar:ELECtricity1?";
            var handler = new AnalyseReturnValueHandler<ValueUnitData>(ChAMeasureAnalyse);
            return OnExecute(handler, content);
        }
        /// <summary>
        /// 读A通道原始电信号
        /// </summary>
        public iResponse<ValueUnitData> GetChAElectricSignalOldValue()
        {
            // Same query as GetChAMeasureValue; only the analyser differs, reading the raw
            // electrical signal instead.
            var content = "MEASure:SCALar:ELECtricity1?";
            AnalyseReturnValueHandler<ValueUnitData> handler = new AnalyseReturnValueHandler<ValueUnitData>(ChAElectricSignalOldValueAnalyse);
            return OnExecute(handler, content);
        }
        /// <summary>
        /// 读B通道实测值
        /// </summary>
        public iResponse<ValueUnitData> GetChBMeasureValue()
        {
            // Channel B counterpart of GetChAMeasureValue, using the ELECtricity2 query.
            var content = "MEASure:SCALar:ELECtricity2?";
            var handler = new AnalyseReturnValueHandler<ValueUnitData>(ChBMeasureAnalyse);
            return OnExecute(handler, content);
        }
        /// <summary>
        /// 读B通道原始电信号
        /// </summary>
        public iResponse<ValueUnitData> GetChBElectricSignalOldValue()
        {
            var content = "MEASure:SCALar:ELECtricity2?";
            var handler = new AnalyseReturnValueHandler<ValueUnitData>(ChBElectricSignalOldValueAnalyse);
            return OnExecute(handler, content);
        }
        /// <summary>
        /// 获取冷结点温度
        /// </summary>
        public iResponse<ValueUnitData> GetRefTemperatureValue()
        {
            // Scalar channel 3 is read for the reference-junction temperature.
            var content = "MEASure:SCALar:ELECtricity3?";
            var handler = new AnalyseReturnValueHandler<ValueUnitData>(RefTemperatureValueAnalyse);
            return OnExecute(handler, content);
        }
        /// <summary>
        /// 获取参考端电阻制造值
        /// </summary>
        public iResponse<ValueUnitData> GetRefResistanceValue()
        {
            // Shares the aggregate AELectricity query with GetAllElectricityData;
            // RefResistanceValueAnalyse picks the resistance from it.
            var content = "MEASure:SCALar:AELectricity?";
            var handler = new AnalyseReturnValueHandler<ValueUnitData>(RefResistanceValueAnalyse);
            return OnExecute(handler, content);
        }
        /// <summary>
        /// 获取参考端电阻制造原始电阻值
        /// </summary>
        public iResponse<ValueUnitData> GetRefResistanceOriginalValue()
        {
            var content = "MEASure:SCALar:AELectricity?";
            var handler = new AnalyseReturnValueHandler<ValueUnitData>(RefResistanceOriginalValueAnalyse);
            return OnExecute(handler, content);
        }
        /// <summary>
        /// 获取制造校对值（20150811）
        /// </summary>
        public iResponse<Voltage> GetChA24V()
        {
            var commandContent = "MEASure:SCALar:AELectricity?";
            var handler = new AnalyseReturnValueHandler<Voltage>(ChA24VAnalyse);
            return OnExecute(handler, commandContent);
        }
        /// <summary>
        /// 获取主机制造标准值（20150811）
        /// </summary>
        public iResponse<Voltage> GetChB24V()
        {
            var commandContent = "MEASure:SCALar:AELectricity?";
            var handler = new AnalyseReturnValueHandler<Voltage>(ChB24VAnalyse);
            return OnExecute(handler, commandContent);
        }
        /// <summary>
        /// 获取电偶温度（20150811）
        /// </summary>
        public iResponse<Temperature> GetChATCTemperature()
        {
            var commandContent = "MEASure:SCALar:ELECtricity1?";
            var handler = new AnalyseReturnValueHandler<Temperature>(ChATCTemperatureAnalyse);
            return OnExecute(handler, commandContent);
        }
        /// <summary>
        /// 获取主机电偶温度（20150811）
        /// </summary>
        public iResponse<Temperature> GetChBTCTemperature()
        {
            var commandContent = "MEASure:SCALar:ELECtricity2?";
            var handler = new AnalyseReturnValueHandler<Temperature>(ChBTCTemperatureAnalyse);
            return OnExecute(handler, commandContent);
        }
        /// <summary>
        /// 读A通道毫伏量
        /// </summary>
        public iResponse<Voltage> GetChATCmV()
        {
            // The AEINfo query is shared by the two millivolt getters and the two resistance
            // getters below; each analyser extracts its own field.
            var content = "MEASure:SCALar:AEINfo?";
            var handler = new AnalyseReturnValueHandler<Voltage>(ChATCmVAnalyse);
            return OnExecute(handler, content);
        }
        /// <summary>
        /// 读B通道毫伏量
        /// </summary>
        public iResponse<Voltage> GetChBTCmV()
        {
            var content = "MEASure:SCALar:AEINfo?";
            AnalyseReturnValueHandler<Voltage> handler = new AnalyseReturnValueHandler<Voltage>(ChBTCmVAnalyse);
            return OnExecute(handler, content);
        }

        /// <summary>
        /// 获取制造输出（20150812）
        /// </summary>
        public iResponse<Resistance> GetChATCResistance()
        {
            // Same AEINfo reply as the millivolt getters, parsed here as a Resistance.
            var commandContent = "MEASure:SCALar:AEINfo?";
            AnalyseReturnValueHandler<Resistance> handler = new AnalyseReturnValueHandler<Resistance>(ChATCResistanceAnalyse);
            return OnExecute(handler, commandContent);
        }
        /// <summary>
        /// 获取主机输出（20150812）
        /// </summary>
        public iResponse<Resistance> GetChBTCResistance()
        {
            var commandContent = "MEASure:SCALar:AEINfo?";
            AnalyseReturnValueHandler<Resistance> handler = new AnalyseReturnValueHandler<Resistance>(ChBTCResistanceAnalyse);
            return OnExecute(handler, commandContent);
        }

        #region HART扫描挂接

        /// <summary>
        /// Starts or stops the HART device search with the enum name as argument; the raw result is
        /// wrapped without parsing, and the found devices are read afterwards with GetHartDevices.
        /// </summary>
        public iResponse SearchHart(SearchState state)
        {
            var ls = new List<iResult>();
            var hr = ExetuteNonQuery("HART:SEARCH " + state.ToString());
            ls.Add(hr);
            return new iResponse(ls);
        }
        /// <summary>
        /// Polls the device list and returns the polling addresses, retrying until a full,
        /// well-formed reply arrives or the retry budget runs out.
        /// </summary>
        public iResponse<List<int>> GetHartDevices()
        {
            var ls = new List<iResult>();
            // Holds the error of the latest failed attempt; only that error is reported if every
            // attempt fails.
            iErrorCode e = new iErrorCode();

            string[] ss = new string[0];
            string cmd = "HART:DEVICES?";
            int retryCount = 0;
            while (true)
            {
                var hr = Execute(cmd);
                ls.Add(hr);
                // NUL, CR and LF are stripped before splitting on ';' so the line ending does not
                // stick to the last entry. The expected reply is a device count followed by one
                // entry per device, for example 2;5,x;7,y.
                ss = hr.GetResultString().Replace("\0", "").Replace("\r", "").Replace("\n", "").Split(';');
                if (ss.Length < 1)
                    e = iErrorCode.Fault2001;

                double v = double.NaN;
                // The first field is the device count; a count of 0 returns an empty list at once,
                // with no retry.
                if (iAnalyzer.ICStringToDouble(ss[0], out v))
                {
                    if (v.Equals(0))
                        return new iResponse<List<int>>(ls, new List<int>());


                    // Fewer entries than the stated count, for example count 3 with only two
                    // entries, fails this attempt and leads to a retry.
                    if (ss.Length - 1 < v)
                        e = iErrorCode.Fault2001;
                    else
                    {
                        List<int> addresses = new List<int>();

                        bool isOk = true;
                        // Every entry after the count is parsed, including any beyond the stated
                        // count. Each entry needs at least two comma fields with an integer
                        // address first; for 2;5,x;7,y the result is [5, 7].
                        for (int i = 1; i < ss.Length; i++)
                        {
                            string[] sss = ss[i].Split(',');

                            if (sss.Length < 2)
                            {
                                isOk = false;
                                e = iErrorCode.Fault2001;
                                continue;
                            }

                            int address = -1;
                            if (!int.TryParse(sss[0], out address))
                            {
                                isOk = false;
                                e = iErrorCode.Fault3001;
                                continue;
                            }

                            addresses.Add(address);
                        }

                        // One bad entry fails the whole attempt; the rest are still scanned, but
                        // the partial address list is discarded.
                        if (isOk)
                            return new iResponse<List<int>>(ls, addresses);
                    }

                }
                else
                    e = iErrorCode.Fault3001;

                // Allows RetryCount + 1 attempts in total with RetryTimeSpan between them. The raw
                // result of every attempt stays in ls and is returned in Content.
                ++retryCount;
                if (retryCount > RetryCount)
                    break;

                Thread.Sleep(RetryTimeSpan);
            }
            return new iResponse<List<int>>(ls, e);
        }
        /// <summary>
        /// Sends the address as a decimal number; the raw result is wrapped without parsing.
        /// </summary>
        public iResponse ConnectHartDevice(int address)
        {
            var ls = new List<iResult>();
            var hr = ExetuteNonQuery("HART:CONnect " + address.ToString());
            ls.Add(hr);
            return new iResponse(ls);
        }

        /// <summary>
        /// Uses the same iPolicy settings as every other HART online-device query in this region.
        /// </summary>
        public iResponse<bool> IsHartDeviceConnected()
        {
            var handle = new AnalyseReturnValueHandler<bool>(HartConnectedInfoAnalyse);
            var policy = new iPolicy(4000, 50, 1, Policy.Eof);
            return OnExecute(handle, policy, "HART:ONLDEVice:CONNected?");
        }

        public iResponse<string> GetHartDeviceInfo()
        {
            string cmd = "HART:ONLDEVice:INFO?";
            var policy = new iPolicy(4000, 50, 1, Policy.Eof);
            return OnExecute(policy,cmd);
        }
        public iResponse<string> GetHartDeviceSensorInfo()
        {
            string cmd = "HART:ONLDEVice:SENSor?";
            var policy = new iPolicy(4000, 50, 1, Policy.Eof);
            return OnExecute(policy, cmd);
        }
        public iResponse<string> GetHartDeviceOutputInfo()
        {
            string cmd = "HART:ONLDEVice:OUTput?";
            var policy = new iPolicy(4000, 50, 1, Policy.Eof);
            return OnExecute(policy, cmd);
        }
        /// <summary>
        /// Sends the three queries used by the info, sensor and output getters in one OnExecute
        /// call with a shared policy.
        /// </summary>
        public iResponse<string> GetHartDeviceAllInfo()
        {
            string cmd = "HART:ONLDEVice:INFO?";
            string cmd1 = "HART:ONLDEVice:SENSor?";
            string cmd2 = "HART:ONLDEVice:OUTput?";
            var policy = new iPolicy(4000, 50, 1, Policy.Eof);
            return OnExecute(policy, cmd,cmd1,cmd2);
        }
        public iResponse<HartProcessItem> GetHartDeviceProcess()
        {
            string cmd = "HART:ONLDEVice:PROCess?";
            AnalyseReturnValueHandler<HartProcessItem> handle = new AnalyseReturnValueHandler<HartProcessItem>(HartProcessAnalyse);
            var policy = new iPolicy(4000, 50, 1, Policy.Eof);
            return OnExecute(handle, policy, cmd);
        }
        /// <summary>
        /// UnKnown is rejected with Fault4000 without contacting the device. Percent is sent as the
        /// % symbol and every other item by its enum name.
        /// </summary>
        public iResponse SetHartDeviceProcess(HartProcessItem item)
        {
            if (item == HartProcessItem.UnKnown)
                return new iResponse<HartProcessItem>(new List<iResult>(), iErrorCode.Fault4000);

            string processName = "";
            if (item == HartProcessItem.Percent)
                processName = "%";
            else
                processName = item.ToString();

            string cmd = "HART:ONLDEVice:PROCess " + processName;
            var policy = new iPolicy(4000, 50, 1, Policy.Eof);
            return OnExecuteCheckError(policy, cmd);
        }
        /// <summary>
        /// Reads the value and unit of one process item. UnKnown fails with Fault4000; otherwise
        /// the path depends on whether the instrument supports ECHO.
        /// </summary>
        public iResponse<ValueAndUnit> GetHartDeviceProcessInfo(HartProcessItem item)
        {
            if (item == HartProcessItem.UnKnown)
                return new iResponse<ValueAndUnit>(new List<iResult>(), iErrorCode.Fault4000);



            // With ECHO, one query names the wanted item, and the device's selected process item
            // is not changed.
            if (IsSupportECHO)
            {
                AnalyseReturnValueHandler<ValueAndUnit> hander = new AnalyseReturnValueHandler<ValueAndUnit>(HartPVInfoAnalyse);
                string processName = "";
                if (item == HartProcessItem.Percent)
                    processName = "%";
                else
                    processName = item.ToString();
                string cmd = "HART:ONLDEVice:PROCess:VALue? "+processName;
                var policy = new iPolicy(4000, 50, 1, Policy.Eof);
                return OnExecute(hander, policy, cmd);
            }
            else
            {
                // Without ECHO the value query carries no item, so the selected item is read first
                // and switched if it differs; any error along the way is returned with the
                // responses gathered so far.
                iResponse<HartProcessItem> ires = GetHartDeviceProcess();
                if (!ires.IsCorrect)
                {
                    return new iResponse<ValueAndUnit>(ires.Content, ires.ErrorCode);
                }
                else
                {
                    if (ires.Result != item)
                    {
                        iResponse ire = SetHartDeviceProcess(item);
                        if (!ire.IsCorrect)
                            return new iResponse<ValueAndUnit>(ire.Content, ire.ErrorCode);

                        // Blocks the calling thread for two seconds after a switch before reading;
                        // there is no wait when the item already matched.
                        Thread.Sleep(2000);
                    }


                    AnalyseReturnValueHandler<ValueAndUnit> hander = new AnalyseReturnValueHandler<ValueAndUnit>(HartPVInfoInMaunualAnaly);
                    string cmd1 = "HART:ONLDEVice:PROCess:VALue?";
                    // AO, LoopCurrent and Percent are read with the value query alone. Other items
                    // also query a parameter named after the item plus Unit, so item X gives
                    // HART:ONLDEVice:PARameter? "XUnit", and both replies go to the same analyser.
                    if (item == HartProcessItem.AO
                        || item == HartProcessItem.LoopCurrent
                        || item == HartProcessItem.Percent)
                    {
                        var policy1 = new iPolicy(4000, 50, 1, Policy.Eof);
                        return OnExecute(hander, policy1, cmd1);
                    }
                    else
                    {
                        string unitName = "\"" + item.ToString() + "Unit\"";
                        string cmd2 = "HART:ONLDEVice:PARameter? " + unitName;
                        var policy3 = new iPolicy(4000, 50, 1, Policy.Eof);
                        return OnExecute(hander, policy3, 2, new string[] { cmd1, cmd2 });
                    }
                }
            }
        }

        #endregion

        #region 任务命令



        //文档结构常用命令
        public iResponse<int> GetInstrumentCount()
        {
            // InnerGetInt32 parses the count from the reply; the search overload below counts only
            // matching instruments.
            string cmd = "TASK:INSTrument:COUNt?";
            return InnerGetInt32(cmd);
        }
        public iResponse<int> GetInstrumentCount(DIInstrumentSearchCandition condition)
        {
            // The search condition is serialised to JSON and sent inside double quotes as a single
            // argument.
            var json = ObjectToJson(condition);
            string cmd = string.Format("TASK:INSTrument:SEARch:COUNt? \"{0}\"", json);
            return InnerGetInt32(cmd);
        }
        public iResponse<List<Serialization.DIInstruments.DIInstrumentHeader>> GetInstrumentHeaders(int startIndex, int count)
        {
            // Pages through the catalogue: startIndex and count choose the window, so 20,10 asks
            // for ten headers starting at index 20. GetT01TaskData decodes the reply.
            string cmd = string.Format("TASK:INSTrument:CATalog? {0},{1}", startIndex, count);
            return GetT01TaskData<List<Serialization.DIInstruments.DIInstrumentHeader>>(cmd);
        }
        public iResponse<List<Serialization.DIInstruments.DIInstrumentHeader>> GetInstrumentHeaders(DIInstrumentSearchCandition condition, int startIndex, int count)
        {
            var json = ObjectToJson(condition);
            string cmd = string.Format("TASK:INSTrument:SEARch:CATalog?  \"{0}\",{1},{2}", json, startIndex, count);
            return GetT01TaskData<List<Serialization.DIInstruments.DIInstrumentHeader>>(cmd);
        }
        /// <summary>
        /// The guid is inserted into the command without quotes.
        /// </summary>
        public iResponse<Serialization.DIInstruments.DIInstrument> GetInstrument(string guid)
        {
            string cmd = string.Format("TASK:INSTrument:INFo? {0}", guid);
            return GetT01TaskData<Serialization.DIInstruments.DIInstrument>(cmd);
        }

        public iResponse DeleteAllInstruments()
        {
            // The ALL argument deletes every stored instrument in one command.
            string cmd = string.Format("TASK:DELete INSTrument,ALL");
            return OnExecuteCheckError(cmd);
        }
        public iResponse DeleteInstruments(string[] guids)
        {
            // The GUIDs are joined by commas into one quoted argument, so a and b give TASK:DELete
            // INSTrument,"a,b".
            string cmd = string.Format("TASK:DELete INSTrument,\"{0}\"", string.Join(",", guids));
            return OnExecuteCheckError(cmd);
        }

        public iResponse AddInstrument(Serialization.DIInstruments.DIInstrument instrument)
        {
            // The instrument is encoded as protobuf bytes, then as Base64 text for the command
            // line. Its runtime type name is sent first, so a derived instrument type is named as
            // itself.
            var data = ObjectToProtobufBytes(instrument);
            var str = Convert.ToBase64String(data);
            string cmd = "TASK:ADD:INSTrument " + instrument.GetType().Name + "," + str;
            return OnExecuteCheckError(cmd);
        }

        /// <summary>
        /// Results are looked up per instrument guid; the count here and the paged catalogue below
        /// follow the same pattern as the instrument list.
        /// </summary>
        public iResponse<int> GetInstrumentResultCount(string guid)
        {
            string cmd = string.Format("TASK:INSTrument:RESult:COUNt? {0}", guid);
            return InnerGetInt32(cmd);
        }

        public iResponse<List<global::ATC.Documenting.Serialization.DIResults.DIResult>> GetInstrumentResultHeaders(string guid, int startIndex, int count)
        {
            string cmd = string.Format("TASK:INSTrument:RESult:CATalog? {0},{1},{2}", guid, startIndex, count);
            return GetT01TaskData<List<global::ATC.Documenting.Serialization.DIResults.DIResult>>(cmd);
        }
        public iResponse DeleteInstrumentAllResult(string guid)
        {
            // Clears all results of the one instrument named by guid.
            string cmd = string.Format("TASK:INSTrument:RESult:CLEAr {0}", guid);
            return OnExecuteCheckError(cmd);
        }

        /// <summary>
        /// Task counts mirror the instrument counts: all tests here, and only tests matching a JSON
        /// condition in the overload.
        /// </summary>
        public iResponse<int> GetTaskCount()
        {
            string cmd = "TASK:TEST:COUNt?";
            return InnerGetInt32(cmd);
        }
        public iResponse<int> GetTaskCount(DITaskSearchCandition condition)
        {
            var json = ObjectToJson(condition);
            string cmd = string.Format("TASK:TEST:SEARch:COUNt? \"{0}\"", json);
            return InnerGetInt32(cmd);
        }
        /// <summary>
        /// Returns full DITestInfo for one guid, while GetTaskHeaders returns a window of DITask
        /// headers chosen by startIndex and count.
        /// </summary>
        public iResponse<DITestInfo> GetTask(string guid)
        {
            string cmd = string.Format("TASK:TEST:INFo? {0}", guid);
            return GetT01TaskData<DITestInfo>(cmd);
        }
        public iResponse<List<DITask>> GetTaskHeaders(int startIndex, int count)
        {
            string cmd = string.Format("TASK:TEST:CATalog? {0},{1}", startIndex, count);
            return GetT01TaskData<List<DITask>>(cmd);
        }
        #endregion


    }

}
